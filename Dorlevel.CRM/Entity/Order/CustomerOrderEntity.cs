/*
 * Holds an order head as plain properties. OrderId and OrderTypeId are views over Code and
 * OrderTypeByte, so each pair always reads the same stored value.
 */
using System;
using Dorlevel.Framework.Entity;

namespace Dorlevel.CRM.Entity.Order
{
    /// <summary>
    /// The head of a customer's order; its lines are OrderProductEntity rows. Code is the order id.
    /// </summary>
    public class CustomerOrderEntity : NEntity
    {
        public virtual int Code { get; set; }

        /// <summary>
        /// Reads and writes Code itself, so setting OrderId to 7 makes Code 7 and EID "7".
        /// </summary>
        public virtual int OrderId
        {
            get { return Code; }
            set { Code = value; }
        }

        public virtual string Name { get; set; }
        public virtual string OrderNum { get; set; }
        public virtual string Description { get; set; }
        public virtual DateTime? OrderDate { get; set; }
        public virtual DateTime? DeliveryDate { get; set; }
        public virtual int? PartyId { get; set; }
        public virtual int? CustomerId { get; set; }
        /// <summary>
        /// CustomerId and Customer are separate auto-properties, and setting one leaves the other
        /// unchanged; the same holds for DeliveryCustomerId and DeliveryCustomer.
        /// </summary>
        public virtual CustomerLookupEntity Customer { get; set; }
        public virtual int? DeliveryCustomerId { get; set; }
        public virtual CustomerLookupEntity DeliveryCustomer { get; set; }
        public virtual int? OrderStatusId { get; set; }
        public virtual byte OrderTypeByte { get; set; }

        /// <summary>
        /// Casts the byte both ways without a check. A new entity's OrderTypeByte of 0 reads back
        /// as (OrderTypeEnum)0, which is not Order.
        /// </summary>
        public virtual OrderTypeEnum OrderTypeId
        {
            get { return (OrderTypeEnum)OrderTypeByte; }
            set { OrderTypeByte = (byte)value; }
        }

        public virtual bool? IsVATAdded { get; set; }
        public virtual int? CurrencyId { get; set; }

        public override string EID { get { return Code.ToString(); } }
    }
}
