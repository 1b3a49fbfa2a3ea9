using System;

namespace Dorlevel.Framework.Entity.Attributes
{
    /// <summary>
    /// Tells the validation of an object not to go into this property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SkipValidationAttribute : Attribute
    {
    }
}
