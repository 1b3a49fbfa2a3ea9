/*
 * Holds one announcement record: an integer id, a link, a required description, a continuing flag,
 * a start and end date, state and type codes, an image path, and who created and last changed it.
 * EID gives the id as text. The user ids sit beside party references for the same users.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Entity.Attributes;


namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_AnnouncementEntity : NEntity, IOnlyHaveLastStamp
    {
        /// <summary>
        /// EID is AnnouncementId written as text, so id 42 gives "42".
        /// </summary>
        public override string EID
        {
            get { return AnnouncementId.ToString(); }
        }

        public virtual int AnnouncementId { get; set; }

        [CRMDisplayName(LangCRMCustomization.AnnouncementUrl)]      //Duyuru Url'si
        public virtual string Url { get; set; }

        [NRequired]
        [CRMDisplayName(LangCRM.Description)]                       //Açýklama
        public virtual string Description { get; set; }

        [CRMDisplayName(LangCRMCustomization.IsContinued)]          //Devam Ediyor Mu?
        public virtual bool IsContinuous { get; set; }

        /// <summary>
        /// The nullable type lets an empty date be held; NRequired is the only thing here that
        /// marks it as mandatory.
        /// </summary>
        [NRequired]
        [CRMDisplayName(LangCRM.StartDate)]                         //Baþlama Tarihi
        public virtual DateTime? StartDate { get; set; }
        [CRMDisplayName(LangCRM.EndDate)]                           //Bitiþ Tarihi
        public virtual DateTime? EndDate { get; set; }

        public virtual byte State { get; set; }
        public virtual int Type { get; set; }

        [CRMDisplayName(LangCRMCustomization.ImagePath)]            //Görsel Yolu
        public virtual string ImagePath { get; set; }

        /// <summary>
        /// LastUserId and InsertUserId are plain ids. Nothing in this class keeps them in step with
        /// LastUser and InsertUser below.
        /// </summary>
        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }

        [NLookup]
        [SkipValidation]
        public virtual Dorlevel.CRM.Entity.PartyEntity LastUser { get; set; }
        [NLookup]
        [SkipValidation]
        public virtual Dorlevel.CRM.Entity.PartyEntity InsertUser { get; set; }
    }
}
