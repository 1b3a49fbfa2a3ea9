/*
 * Records one product in a most-ordered list, linking an optional ProductId to an optional PartyId
 * and CustomerId.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;

namespace Dorlevel.CRM.Quataza.Entity
{
    /// <summary>
    /// En çok sipariş verilen malzemeler listesi
    /// Quataza - CRM_BELRORA_MOSTORDEREDPRODUCTS
    /// TableCode : 51601101
    /// DefaultCode (Default Deger : ) :
    /// </summary>
    public class BELRORA_MostOrderedProductsEntity : NEntity
    {
        public BELRORA_MostOrderedProductsEntity() { }

        /// <summary>
        /// EID uses only ProductId, so the same product listed for two customers yields the same
        /// EID, and a missing ProductId gives an empty string.
        /// </summary>
        public override string EID
        {
            get
            {
                return ProductId.ToString();
            }

        }

        public virtual Nullable<int> ProductId { get; set; }
        public virtual Nullable<int> PartyId { get; set; }
        public virtual Nullable<int> CustomerId { get; set; }
    }
}
