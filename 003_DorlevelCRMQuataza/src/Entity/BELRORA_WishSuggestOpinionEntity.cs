/*
 * Holds a wish, suggestion or opinion message. It has a reason stored as a byte and shown through
 * an enum, a required unit, subject and message, and an optional response. Insert and last-change
 * stamps come with party lookups. Code as text is the entity id, and a string-type wrapper for the
 * reason enum is declared alongside.
 */
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Attributes;
using Dorlevel.Framework.Entity.Attributes.EnumAnnotations;
using Dorlevel.Framework.Resource;
using System;
using System.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_WishSuggestOpinionEntity : NEntity, IOnlyHaveLastStamp
    {
        public BELRORA_WishSuggestOpinionEntity()
        { }

        public override string EID
        {
            get { return Code.ToString(); }
        }

        public virtual int Code { get; set; }
        
        [EnumFilterDescriptor("ReasonByte")]
        [CRMDisplayName(LangCRMCustomization.Wish_Suggest_Opinion_ReasonId)]
        public virtual ReasonWishSuggestOpinionEnum ReasonId 
        {
            // ReasonByte is 0 on a new entity and reads back as enum value 0; Enum.ToObject does
            // no range check.
            get { return (ReasonWishSuggestOpinionEnum)Enum.ToObject(typeof(ReasonWishSuggestOpinionEnum), ReasonByte); }
            // Cast to byte, so only enum values that fit in a byte round-trip through ReasonByte.
            set { ReasonByte = (byte)value; }
        }
        public virtual byte ReasonByte { get; set; }
        /// <summary>
        /// Translated from ReasonId on every read.
        /// </summary>
        public virtual string StrReasonId { get { return LangTranslator.CrmLangTranslate(ReasonId); } }

        [NRequired]
        [CRMDisplayName(LangCRMCustomization.Wish_Suggest_Opinion_UnitId)]
        public virtual int UnitId { get; set; }
        [NRequired]
        [AllowHtml]
        [CRMDisplayName(LangCRMCustomization.Wish_Suggest_Opinion_Subject)]
        public virtual string Subject { get; set; }
        [CRMDisplayName(LangCRMCustomization.Wish_Suggest_Opinion_Message)]
        [NRequired]
        [AllowHtml]
        public virtual string Message { get; set; }
        [AllowHtml]
        [CRMDisplayName(LangCRMCustomization.Wish_Suggest_Opinion_Response)]
        public virtual string Response { get; set; }

        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }
        [SkipValidation]
        [NLookup]
        public virtual PartyEntity LastUser { get; set; }
        [SkipValidation]
        [NLookup]
        public virtual PartyEntity InsertUser { get; set; }
    }

    /// <summary>
    /// String-type wrapper over ReasonWishSuggestOpinionEnum, the type of ReasonId.
    /// </summary>
    public class NEnumReasonWishSuggestOpinion : NEnumStringType<ReasonWishSuggestOpinionEnum>
    {
        public NEnumReasonWishSuggestOpinion()
        { }
    }
}
