/*
 * StringLengthAttribute under the framework's name; maximumLength passes unchanged to the base.
 */
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.Framework.Entity.Attributes
{
    public class NStringLengthAttribute : StringLengthAttribute
    {
        public NStringLengthAttribute(int maximumLength)
            : base(maximumLength)
        {
        }
    }
}
