/*
 * Same behaviour as DataTypeAttribute, under the framework's own name; it adds nothing.
 */
using System.ComponentModel.DataAnnotations;

namespace Dorlevel.Framework.Entity.Attributes
{
    public class NDataTypeAttribute : DataTypeAttribute
    {
        public NDataTypeAttribute(DataType dataType)
            : base(dataType)
        {
        }
    }
}
