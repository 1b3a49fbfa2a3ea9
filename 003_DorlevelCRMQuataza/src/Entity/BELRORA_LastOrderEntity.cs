using System;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Entity.Enumeration;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Flat order row for the last-orders grids: the order, its Quataza status and the people and
    /// node it belongs to.
    /// </summary>
    public class BELRORA_LastOrderEntity : NEntity
    {
        public override string EID
        {
            get { return OrderId.ToString(); }
        }

        public virtual int OrderId { get; set; }

        public virtual string OrderNum { get; set; }

        public virtual DateTime? OrderDate { get; set; }

        [CRMDisplayName(LangCRMCustomization.Order_OrderStatus)]
        public virtual OrderStatus? Status { get; set; }
        [CRMDisplayName(LangCRMCustomization.Order_OrderStatus)]
        public virtual string StatusDisplay { get { return NLanguageResource.Translate(Status); } }

        public virtual int? CustomerId { get; set; }

        public virtual string CustomerName { get; set; }

        /// <summary>
        /// The sales representative responsible for the customer.
        /// </summary>
        public virtual int? ResponsiblePartyId { get; set; }

        /// <summary>
        /// The user who entered the order.
        /// </summary>
        public virtual int? PartyId { get; set; }

        public virtual int? NodeId { get; set; }
    }
}
