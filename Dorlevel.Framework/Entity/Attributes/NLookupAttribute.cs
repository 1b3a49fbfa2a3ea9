using System;

namespace Dorlevel.Framework.Entity.Attributes
{
    /// <summary>
    /// Marks a property whose value is chosen from a lookup (a picker) rather than typed in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class NLookupAttribute : Attribute
    {
    }
}
