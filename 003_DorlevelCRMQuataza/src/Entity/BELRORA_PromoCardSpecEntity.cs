/*
 * Describes one spec of a promo card. SpecId is the key and, as text, the entity id; TypeId ties
 * the spec to a card type, and SpecDesc holds its text.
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
    public class BELRORA_PromoCardSpecEntity : NEntity
    {
        public BELRORA_PromoCardSpecEntity()
        {}

        public override string EID
        {
            get { return SpecId.ToString(); }
        }

        public virtual int SpecId { get; set; }
        public virtual int TypeId { get; set; }
        public virtual string SpecDesc { get; set; }
        /// <summary>
        /// Nullable, so the flag can be unset as well as true or false.
        /// </summary>
        public virtual Nullable<bool> VisibleForCustomerSupport { get; set; }  

        /// <summary>
        /// The promo card types that have specs; TypeId holds the type's id.
        /// </summary>
        public enum PromoSpecTypeEnum
        {
            /// <summary>
            /// Lists three of the five type ids in BELRORA_PromoCardEntity.PromoCardType; COLOURING
            /// and PLATE have no member here.
            /// </summary>
            PROMOTION = Catalog.QuatazaCatalogs.Constants.PromoCardTypePromotion,
            NUMBERED = Catalog.QuatazaCatalogs.Constants.PromoCardTypeNumberedCard,
            CANVAS = Catalog.QuatazaCatalogs.Constants.PromoCardTypeCanvas,
        }
    }
}
