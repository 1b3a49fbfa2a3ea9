/*
 * A flat row for a list of reseller customer visits. Employee, reseller, status, type, reason and
 * project arrive as ready strings rather than lookups, next to the event and project ids. EventId
 * as text is the entity id.
 */
using System;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity.Attributes;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_ResellerCustomerVisitListEntity : NEntity
    {
        public override string EID
        {
            get { return EventId.ToString(); }
        }

        public virtual int EventId { get; set; }
        public virtual int? ProjectId { get; set; }

        /// <summary>
        /// InsertUserId and InsertUserName are both carried; this class does not derive the name
        /// from the id.
        /// </summary>
        public virtual int? InsertUserId { get; set; }

        [CRMDisplayName(LangCRM.SalesPlan_Employee)]
        public virtual string InsertUserName { get; set; }

        [CRMDisplayName(LangCRM.Activity_ResellerCustomerVisit_InsertDate)]
        public virtual DateTime InsertDate { get; set; }

        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Reseller)]
        public virtual string ResellerName { get; set; }

        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_SubReseller)]
        public virtual string SubResellerName { get; set; }

        [CRMDisplayName(LangCRM.Activity_Date)]
        public virtual DateTime EventDate { get; set; }

        [CRMDisplayName(LangCRM.Activity_Status)]
        public virtual string EventStatus { get; set; }

        [CRMDisplayName(LangCRMCustomization.Activity_VisitType)]
        public virtual string EventType { get; set; }

        [CRMDisplayName(LangCRM.Opportunity_Reason)]
        public virtual string EventReason { get; set; }

        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Project)]
        public virtual string ProjectName { get; set; }

    }
}
