using System;

namespace Dorlevel.Framework.Entity.Attributes.EnumAnnotations
{
    public enum EnumDisplayStyleTypes
    {
        /// <summary>
        /// The member's name as written in code.
        /// </summary>
        EnumNameOnly
    }

    /// <summary>
    /// How the members of an enum are shown in lists and grids.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public class EnumDisplayStyleAttribute : Attribute
    {
        public EnumDisplayStyleAttribute(EnumDisplayStyleTypes style)
        {
            Style = style;
        }

        public EnumDisplayStyleTypes Style { get; private set; }
    }
}
