/*
 * States an imported order can hold: open, closed or unconfirmed. Each int member is paired with
 * the matching NDBValue and a LangCRMCustomization display-name entry.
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
    /// <summary>
    /// Zero matches no member, so a default-initialised field of this type reads as none of these
    /// states.
    /// </summary>
    public enum OrderImportStatus : int
    {
        [NDBValue(1)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Open)]
        Open = 1,

        [NDBValue(2)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Closed)]
        Closed = 2,

        [NDBValue(3)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.UnConfirmed)]
        UnConfirmed = 3
    }
}
