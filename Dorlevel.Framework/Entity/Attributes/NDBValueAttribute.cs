using System;

namespace Dorlevel.Framework.Entity.Attributes
{
    /// <summary>
    /// The value stored in the database for an enum member (see NEnumStringType).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NDBValueAttribute : Attribute
    {
        public NDBValueAttribute(byte value)
        {
            Value = value;
        }

        public NDBValueAttribute(int value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }
}
