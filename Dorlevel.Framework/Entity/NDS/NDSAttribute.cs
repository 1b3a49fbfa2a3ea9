using System;

namespace Dorlevel.Framework.Entity.NDS
{
    /// <summary>
    /// Number display styles.
    /// </summary>
    public enum NDSType
    {
        Price
    }

    /// <summary>
    /// How a numeric property is shown.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NDSAttribute : Attribute
    {
        public NDSAttribute(NDSType type)
        {
            Type = type;
        }

        public NDSType Type { get; private set; }
    }
}
