using System;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Entity.Attributes
{
    /// <summary>
    /// The resource key whose text names a property or an enum member on screen.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class CRMDisplayNameAttribute : Attribute
    {
        public CRMDisplayNameAttribute(LangCRM key)
        {
            Key = key;
        }

        public CRMDisplayNameAttribute(LangCRMCustomization key)
        {
            Key = key;
        }

        public System.Enum Key { get; private set; }
    }
}
