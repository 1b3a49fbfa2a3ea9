/*
 * Same as RequiredAttribute: the value must be present; nothing is added.
 */
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.Framework.Entity.Attributes
{
    public class NRequiredAttribute : RequiredAttribute
    {
    }
}
