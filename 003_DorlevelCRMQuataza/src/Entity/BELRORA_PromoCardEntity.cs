/*
 * Holds a promo card request: its type and spec, delivery name, phone and address, quantity,
 * measurements and free-text notes, plus a status and insert and last-change stamps. The status is
 * stored as StatusByte and exposed through StatusId as StatusPromoCardEnum, whose four members
 * each carry a display name and a matching database value. Required and length attributes on the
 * contact fields drive validation. AllowHtml on the text fields lets MVC bind input that contains
 * markup. Two SelectListItem lists travel on the entity for drop-downs, and PromoCardType gives
 * the card type ids as constants.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_PromoCardEntity : NEntity, IOnlyHaveLastStamp
    {
        public BELRORA_PromoCardEntity()
        { }

        public override string EID
        {
            // PromoCardId as text is the entity id.
            get { return PromoCardId.ToString(); }
        }

        public virtual int PromoCardId { get; set; }
        public virtual int PromoCardTypeId { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Special)]
        public virtual int? PromoCardSpecId { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Special_Other)]
        public virtual string PromoCardSpecOther { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_DeliveryName)]
        [NRequired]
        [AllowHtml]
        public virtual string DeliveryName { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_PromoQuantity)]
        public virtual int? PromoQuantity { get; set; }
        /// <summary>
        /// Required, at most 20 characters and typed as a phone number for the validation
        /// attributes.
        /// </summary>
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Telephone)]
        [NStringLength(20)]
        [NRequired]
        [NDataType(DataType.PhoneNumber)]
        public virtual string Telephone { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Address)]
        [NRequired]
        [AllowHtml]
        public virtual string Address { get; set; }
        [AllowHtml]
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Explanation)]
        public virtual string Explanation { get; set; }
        [CRMDisplayName(LangCRM.Preference_Info)]
        [AllowHtml]
        public virtual string Information { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Measurement)]
        public virtual string Measurement { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Width)]
        public virtual Double? Width { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Height)]
        public virtual Double? Height { get; set; }
        /// <summary>
        /// State is a plain byte separate from StatusByte; neither property sets the other.
        /// </summary>
        public virtual byte State { get; set; } 
        public virtual int? LastUserId { get; set; } 
        public virtual DateTime? LastDate { get; set; } 
        public virtual int? InsertUserId { get; set; } 
        public virtual DateTime? InsertDate { get; set; } 
        public virtual bool NoAutoStamp { get; set; } 
        [NLookup]
        [SkipValidation]
        public virtual PartyEntity LastUser { get; set; } 
        [SkipValidation]
        [NLookup]
        public virtual PartyEntity InsertUser { get; set; } 
        /// <summary>
        /// Lists of MVC SelectListItem; the entity only holds them and never fills them itself.
        /// </summary>
        public virtual List<SelectListItem> selectListPromoCardSpec { get; set; }
        public virtual List<SelectListItem> selectListPromoCardQuantity { get; set; }
        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_StatusId)]
        [EnumFilterDescriptor("StatusByte")]
        public virtual StatusPromoCardEnum StatusId
        {
            // StatusByte is 0 on a new card, which is not one of the four members, so StatusId
            // reads as (StatusPromoCardEnum)0 until a status is set.
            get { return (StatusPromoCardEnum)Enum.ToObject(typeof(StatusPromoCardEnum), StatusByte); }
            // The cast is lossless because the enum's underlying type is byte.
            set { StatusByte = (byte)value; }
        }
        public virtual byte StatusByte { get; set; }
        /// <summary>
        /// Translated from StatusId on every read.
        /// </summary>
        public virtual string StrStatusId { get { return LangTranslator.CrmLangTranslate(StatusId); } }

        /// <summary>
        /// Byte-based so StatusByte casts directly; each member's NDBValue equals its own number, 1
        /// to 4.
        /// </summary>
        public enum StatusPromoCardEnum : byte
        {
            [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Status_Started)]
            [NDBValueAttribute((byte)1)]
            Started = 1,

            [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Status_Sent)]
            [NDBValueAttribute((byte)2)]
            Sent = 2,

            [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Status_Rejected)]
            [NDBValueAttribute((byte)3)]
            Rejected = 3,

            [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Status_OrderCreated)]
            [NDBValueAttribute((byte)4)]
            OrderCreated = 4,
        }
        /// <summary>
        /// String-type wrapper over StatusPromoCardEnum, like the other NEnum classes.
        /// </summary>
        public class NEnumStatusPromoCard : NEnumStringType<StatusPromoCardEnum>
        {
            public NEnumStatusPromoCard()
            {}
        }

        /// <summary>
        /// The values of PromoCardTypeId, the same ids as QuatazaCatalogs.Constants.
        /// </summary>
        public class PromoCardType
        {
            /// <summary>
            /// These const fields take the catalog constants at compile time, so PROMOTION and the
            /// catalog constant are always the same number.
            /// </summary>
            public const int PROMOTION = Catalog.QuatazaCatalogs.Constants.PromoCardTypePromotion;
            public const int NUMBERED = Catalog.QuatazaCatalogs.Constants.PromoCardTypeNumberedCard;
            public const int CANVAS = Catalog.QuatazaCatalogs.Constants.PromoCardTypeCanvas;
            public const int COLOURING = Catalog.QuatazaCatalogs.Constants.PromoCardTypeColouring;
            public const int PLATE = Catalog.QuatazaCatalogs.Constants.PromoCardTypePlate;
        }
    }
}
