/*
 * Holds extra fields for one event, keyed by EventId, which as text is also the entity's id. Visit
 * reason, visit duration and product group are stored as bytes. Enum-typed properties convert to
 * and from those bytes, so forms and filters work with enums while the stored value stays a byte.
 * The Str properties translate the current enum on every read through LangTranslator. Insert and
 * last-change user ids and dates sit alongside party lookups for the matching users.
 */
using System;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Entity.Attributes;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_EventExtEntity : NEntity, IOnlyHaveLastStamp
    {
        public BELRORA_EventExtEntity()
        { }

        public override string EID
        {
            // The event id as text is the entity id, so the extension shares its identity with the
            // event it extends; EventId 42 gives "42".
            get { return EventId.ToString(); }
        }

        public virtual int EventId { get; set; }
        public virtual int? ProjectId { get; set; }

        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_Project)]
        public virtual BELRORA_ProjectMasterEntity Project { get; set; }

        [AllowHtml]
        public virtual string OtherReSeller { get; set; }

        [CRMDisplayName(LangCRMCustomization.Activities_PromoCard_Card_SubReseller)]
        public virtual CustomerLookupEntity SubReseller { get; set; }

        public virtual int? SubResellerId { get; set; }

        [CRMDisplayName(LangCRM.Project_ProductGroup)]
        [EnumFilterDescriptor("ProductGroupByte")]
        public virtual BELRORA_ProductGroupEnum? ProductGroup
        {
            // A null byte gives a null enum. Otherwise Enum.ToObject turns the byte into the enum
            // without checking that the value is defined, so any stored byte comes back as an enum
            // of that number.
            get { return ProductGroupByte.HasValue ? (BELRORA_ProductGroupEnum?)Enum.ToObject(typeof(BELRORA_ProductGroupEnum), ProductGroupByte) : null; }
            // Setting null clears the byte; any other value is cast to byte, so only enum values
            // that fit in a byte round-trip.
            set { ProductGroupByte = value.HasValue ? (byte?)value : null; }
        }
        public virtual byte? ProductGroupByte { get; set; }

        [CRMDisplayName(LangCRMCustomization.Activity_VisitReason)]
        [EnumFilterDescriptor("VisitReasonByte")]
        public virtual VisitReasonResellerCustomerVisitEnum? VisitReason
        {
            // Same null-to-null mapping as ProductGroup, over VisitReasonByte.
            get { return VisitReasonByte.HasValue ? (VisitReasonResellerCustomerVisitEnum?)Enum.ToObject(typeof(VisitReasonResellerCustomerVisitEnum), VisitReasonByte) : null; }
            set { VisitReasonByte = value.HasValue ? (byte?)value : null; }
        }
        public virtual byte? VisitReasonByte { get; set; }
        /// <summary>
        /// Recomputed on each read from VisitReason, which may be null when no reason byte is
        /// stored.
        /// </summary>
        public virtual string StrVisitReason { get { return LangTranslator.CrmLangTranslate(VisitReason); } }

        [EnumFilterDescriptor("VisitDurationByte")]
        [CRMDisplayName(LangCRMCustomization.Activity_VisitDurationId)]
        public virtual VisitDurationResellerCustomerVisitEnum VisitDuration
        {
            // Not nullable: a new entity's VisitDurationByte is 0, so VisitDuration reads as enum
            // value 0 until set, whether or not the enum defines a member for 0.
            get { return (VisitDurationResellerCustomerVisitEnum)Enum.ToObject(typeof(VisitDurationResellerCustomerVisitEnum), VisitDurationByte); }
            set { VisitDurationByte = (byte)value; }
        }
        public virtual byte VisitDurationByte { get; set; }
        public virtual string StrVisitDuration { get { return LangTranslator.CrmLangTranslate(VisitDuration); } }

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
    }

}
