/*
 * Lists a delivery customer: DeliveryId identifies the row, with an optional CustomerId, the
 * customer's name, code, address and city as text, and a TempContent string.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Teslimat Müşteri Listesi (Ödeme)
    /// Quataza - CRM_BELRORA_DELIVERYCUSTOMERLIST
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_DeliveryCustomerListEntity : NEntity
    {
        public BELRORA_DeliveryCustomerListEntity() { }

        /// <summary>
        /// EID is built from DeliveryId, not CustomerId, so two rows for the same customer still
        /// get distinct identifiers as long as their DeliveryId values differ.
        /// </summary>
        public override string EID
        {
            get
            {
                return DeliveryId.ToString();
            }

        }
        public virtual Nullable<int> CustomerId { get; set; }

        public virtual int DeliveryId { get; set; }
        public virtual string CustomerName { get; set; }
        public virtual string CustomerCode { get; set; }
        public virtual string CustomerAddress { get; set; }
        public virtual string CustomerCity { get; set; }
        public virtual string TempContent { get; set; }
    }
}
