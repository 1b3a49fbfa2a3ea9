/*
 * Adds per-product material groups, a shipping point, a measurement text and an optional unit
 * weight, keyed by ProductId.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// Ürün
    /// Quataza - CRM_BELRORA_PRODUCTEXT
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_ProductExtEntity : NEntity
    {
        public BELRORA_ProductExtEntity() { }
        /// <summary>
        /// EID is ProductId as text, and an unset ProductId yields an empty string.
        /// </summary>
        public override string EID
        {
            get
            {
                return ProductId.ToString();
            }
        }
        public virtual Nullable<int> ProductId { get; set; }
        public virtual string MaterialGroup { get; set; }
        public virtual string MaterialGroup2 { get; set; }
        public virtual string MaterialGroup5 { get; set; }
        public virtual string ShippingPoint { get; set; }
        public virtual string Measurement { get; set; }
        /// <summary>
        /// UnitWeight is nullable, so a product with no weight recorded is kept apart from one
        /// weighing 0.
        /// </summary>
        public virtual double? UnitWeight { get; set; }
    }
}
