/*
 * Two ways to pay, current account and credit card, valued 1 and 2 with matching NDBValue numbers
 * and LangCRMCustomization display-name entries; zero names neither.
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
    public enum PaymentType : int
    {
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.CurrentAccount)]
        [NDBValue(1)]
        CurrentAccount = 1,

        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.CreditCard)]
        [NDBValue(2)]
        CreditCard = 2,
    }
}
