/*
 * Tracks a project from open, through loss or a chain of won stages. Each member carries a
 * display-name resource entry and an NDBValue equal to its own number, so the two numberings agree
 * from 1 to 10.
 */
using System.ComponentModel.DataAnnotations;

using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;


namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Int-backed, unlike the byte-backed project enums beside it. Every member from 3 up begins
    /// with Won_, while Lost sits at 2 between Open and the won stages, so a value of 3 or more
    /// always names a won stage.
    /// </summary>
    public enum BELRORA_ProjectStatusEnum : int
    {
        [NDBValue(1)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRM.Open)]
        Open = 1,
        [NDBValue(2)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRM.Lost)]
        Lost = 2,
        /// <summary>
        /// Here the display attribute precedes NDBValue, the reverse of most members; C# gives the
        /// source order of attributes no meaning.
        /// </summary>
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_TransferProcessWillStart)]
        [NDBValue(3)]
        Won_TransferProcessWillStart = 3,
        [NDBValue(4)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_DeliveryAddressWaiting)]
        Won_DeliveryAddressWaiting = 4,
        [NDBValue(5)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_SalesManagerApprovalWaiting)]
        Won_SalesManagerApprovalWaiting = 5,
        [NDBValue(6)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_Rejected)]
        Won_Rejected = 6,
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_OnSalesSupport)]
        [NDBValue(7)]
        Won_OnSalesSupport = 7,
        [NDBValue(8)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_ApprovedSAPTransferWaiting)]
        Won_ApprovedSAPTransferWaiting = 8,
        [NDBValue(9)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_TransferedToSAP)]
        Won_TransferedToSAP = 9,
        [NDBValue(10)]
        [CRMDisplayNameAttribute(Dorlevel.CRM.Resource.LangCRMCustomization.Won_RetrievedContracInfoFromSAP)]
        Won_RetrievedContracInfoFromSAP = 10
    }
}
