/*
 * Lists an order's progress states, int-backed and starting at zero with Uncompleted, so a
 * default-initialised field reads as Uncompleted.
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
    public enum OrderStatus : int
    {
        [NDBValue(1)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Uncompleted)]
        Uncompleted = 0,
            
        [NDBValue(1)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Completed)]
        Completed = 1,

        [NDBValue(2)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Modified)]
        Modified = 2,
        /// <summary>
        /// Saved, at 3, and Transfered, at 4, carry no display-name attribute, unlike the three
        /// members above them.
        /// </summary>
        [NDBValue(2)]
        Saved = 3,
        Transfered = 4,
    }
}
