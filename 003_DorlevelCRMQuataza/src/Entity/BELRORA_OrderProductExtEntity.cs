/*
 * Extends an order line with scale unit, several discounts, due-day terms, colour, batch and
 * production details. The line is identified by the pair OrderId and ProductId. The string id,
 * Equals and GetHashCode all use that pair, so two instances for the same order and product
 * compare equal.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Resource;
using System;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_OrderProductExtEntity : NEntity 
    {
        public BELRORA_OrderProductExtEntity()
        {}

        public override string EID
        {
            // Joins both keys with an underscore; OrderId 12 and ProductId 345 give "12_345". The
            // separator keeps order 1, product 23 apart from order 12, product 3.
            get { return OrderId + "_" + ProductId; }
        }

        public virtual int OrderId { get; set; }
        public virtual BELRORA_OrderExtEntity OrderExt { get; set; } 
        public virtual int ProductId { get; set; }
        public virtual BELRORA_ProductExtEntity ProductExt { get; set; }
        public virtual int Sequence { get; set; }
        public virtual string ScaleUnit { get; set; }
        public virtual Double? Discount1 { get; set; }
        public virtual Double? Discount2 { get; set; }
        public virtual Double? ZD64 { get; set; }
        public virtual Double? ZD66 { get; set; }
        public virtual Double? Discount2ByCondition { get; set; }
        public virtual Double? Discount3 { get; set; }
        public virtual Boolean IsFixedTerm { get; set; }
        public virtual Int32? DueDay { get; set; }
        public Boolean ZD6A { get; set; }
        public Int32 ExtraDueDay { get; set; }
        public virtual DateTime? DueDate { get; set; }
        public virtual bool IsColor { get; set; }
        public virtual string PartyNo { get; set; }
        public virtual DateTime? ProductionDate { get; set; }
        public virtual string Description { get; set; }
        public virtual int? OrderProductId { get; set; }

        /// <summary>
        /// The key is OrderId and ProductId together (the mapping's composite id), so two rows are
        /// equal when both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BELRORA_OrderProductExtEntity;
            // The as-cast yields null for null or for another type, so those are never equal; a
            // subclass instance with the same pair still matches.
            return other != null && other.OrderId == OrderId && other.ProductId == ProductId;
        }

        public override int GetHashCode()
        {
            // XOR of the two ids stays consistent with Equals, since equal pairs give equal
            // hashes. Order 5 with product 3 gives 6, as does order 3 with product 5, which only
            // costs a collision.
            return OrderId.GetHashCode() ^ ProductId.GetHashCode();
        }
    }
}
