/*
 * A two-member byte flag with Yes at 1 and No at 0, so a default-initialised field reads as No;
 * each member carries a display-name entry from LangCRMCustomization.
 */
#region Imports

using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Entity.Attributes;
using System.ComponentModel.DataAnnotations;
#endregion

namespace Dorlevel.CRM.Quataza.Entity.Enumeration
{
    public enum YesNo : byte
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Yes)]
        [NDBValue((byte)0)]
        Yes = 1,
        [NDBValue((byte)0)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.No)]
        No = 0
    }
}
