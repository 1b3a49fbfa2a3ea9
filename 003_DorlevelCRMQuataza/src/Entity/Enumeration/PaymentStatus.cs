/*
 * Payment states from waiting through paid or failed, int-backed from zero. Each member carries an
 * NDBValue written as a byte cast of its own number, plus a display-name entry.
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
    /// Waiting is zero, so an unset field of this type reads as Waiting until it is assigned.
    /// </summary>
    public enum PaymentStatus : int
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Waiting)]
        [NDBValue((byte)0)]
        Waiting = 0,

        [NDBValue((byte)1)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Paid)]
        Paid = 1,

        [NDBValue((byte)2)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Failed)]
        Failed = 2,

    }
}
