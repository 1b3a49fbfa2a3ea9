using System;

namespace Dorlevel.Framework.Entity.Attributes
{
    /// <summary>
    /// On an enum property that is not mapped itself: names the mapped property that holds its
    /// stored value, which filters and sorts use instead.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EnumFilterDescriptorAttribute : Attribute
    {
        public EnumFilterDescriptorAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; private set; }
    }
}
