/*
 * Two row shapes for announcements. The list row repeats the announcement's fields and adds a
 * document id and a creator name. It works out a translated Status from the dates on each read,
 * against the current local time. The document row links an object id to a document id, and that
 * pair alone decides equality and hashing.
 */
using System;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Attributes;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Entity.Attributes;


namespace Dorlevel.CRM.Quataza.Entity
{
    public class BELRORA_AnnouncementListEntity : NEntity, IOnlyHaveLastStamp
    {
        public override string EID
        {
            get { return AnnouncementId.ToString(); }
        }

        public virtual int AnnouncementId { get; set; }
        public virtual int DocumentId { get; set; }

        [CRMDisplayName(LangCRMCustomization.AnnouncementUrl)]      //Duyuru Url'si
        public virtual string Url { get; set; }

        [NRequired]
        [CRMDisplayName(LangCRM.Description)]                       //Açýklama
        public virtual string Description { get; set; }
        
        [CRMDisplayName(LangCRMCustomization.IsContinued)]          //Devam Ediyor Mu?
        public virtual bool IsContinuous { get; set; }

        [NRequired]
        [CRMDisplayName(LangCRM.StartDate)]                         //Baþlama Tarihi
        public virtual DateTime? StartDate { get; set; }
        [CRMDisplayName(LangCRM.EndDate)]                           //Bitiþ Tarihi
        public virtual DateTime? EndDate { get; set; }

        public virtual byte State { get; set; }

        /// <summary>
        /// Status is worked out again on every read, so the same row can move from one label to the
        /// next as the clock passes its dates.
        /// </summary>
        public virtual string Status
        {
            get
            {
                string durum = string.Empty;

                // A null StartDate compares false here, so it falls through to the end-date
                // checks. Example: a StartDate of tomorrow gives the passive label whatever
                // EndDate holds.
                if (StartDate > DateTime.Now)
                {
                    durum = LangCRMCustomization.Announcement_Passive.CrmLangTranslate();
                }
                else if (EndDate > DateTime.Now || EndDate == null)
                {
                    // Reached when the start is not in the future. A null EndDate counts as
                    // open-ended, so StartDate yesterday with no EndDate is active.
                    durum = LangCRMCustomization.Announcement_Active.CrmLangTranslate(); ;
                }
                else
                {
                    // Only a non-null EndDate at or before now lands here. For example, StartDate
                    // last month and EndDate yesterday give the finished label.
                    durum = LangCRMCustomization.Announcement_Finished.CrmLangTranslate();
                }
                return durum;
            }
        }

        public virtual string InsertUserName { get; set; }

        public virtual string ImagePath { get; set; }

        /// <summary>
        /// Type is nullable here, while the announcement entity's Type is a plain int.
        /// </summary>
        public virtual int? Type { get; set; }

        public virtual int? LastUserId { get; set; }
        public virtual DateTime? LastDate { get; set; }
        public virtual int? InsertUserId { get; set; }
        public virtual DateTime? InsertDate { get; set; }
        public virtual bool NoAutoStamp { get; set; }
        [SkipValidation]
        public virtual Dorlevel.CRM.Entity.PartyEntity LastUser { get; set; }
        [SkipValidation]
        public virtual Dorlevel.CRM.Entity.PartyEntity InsertUser { get; set; }
    }

    public class BELRORA_AnnouncementDocumentsEntity : NDocumentMatchEntity
    {
        public override int Id { get; set; }
        public override int DocumentId { get; set; }
        public override NDocumentEntity Document { get; set; }

        /// <summary>
        /// A row is one document of one object: Id (the object) and DocumentId together are the
        /// key, so two rows are equal when both match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as BELRORA_AnnouncementDocumentsEntity;
            return other != null && other.Id == Id && other.DocumentId == DocumentId;
        }

        /// <summary>
        /// XOR of the two key parts keeps the hash consistent with Equals; for example, Id 6 and
        /// DocumentId 3 hash to 5.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode() ^ DocumentId.GetHashCode();
        }
    }
}
