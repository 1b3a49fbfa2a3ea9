/*
 * Validates an announcement before it is saved, adding localized errors with AddError and
 * returning base.IsValid, so all failed checks are reported together. It checks the end date,
 * same-day time order, URL format and type-specific rules. For last-minute announcements it reads
 * a document count from the database. Entity-level rules run last through DtoValidator.
 */
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Dto;
using System.Text.RegularExpressions;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Constants;
using Dorlevel.Framework.Persister;
using NHibernate;

namespace Dorlevel.CRM.Quataza.Dto
{
	public class BELRORA_AnnouncementDto : ModelDto
	{
        public virtual BELRORA_AnnouncementEntity Announcement { get; set; }

        public override bool Validate()
        {
            // A non-continuous announcement must have an end date.
            if (Announcement.IsContinuous == false && Announcement.EndDate.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Finish_Date_Required));
            }

            // Times are compared only when start and end fall on the same calendar day: start
            // 14:00 and end 09:00 on one day fails, while dates on different days are not compared
            // here.
            if (Announcement.EndDate.Assigned() && Announcement.EndDate.Assigned() && Announcement.StartDate.Assigned() &&
                Announcement.EndDate.Value.Date == Announcement.StartDate.Value.Date)
            {
                System.TimeSpan start = Announcement.StartDate.Value.TimeOfDay;
                System.TimeSpan end = Announcement.EndDate.Value.TimeOfDay;

                if (System.TimeSpan.Compare(start, end) > 0)
                {
                    AddError(LangTranslator.CrmLangTranslate(LangCRM.ANNOUNCEMENTDATE));
                }
            }
            
            if (Announcement.Url.Assigned())
            {
                Match m = Regex.Match(Announcement.Url,
                                @"^http(s)?://([\w-]+.)+[\w-]+(/[\w- ./?%&=]*)?$",
                                RegexOptions.IgnoreCase);

                if (!m.Success)
                {
                    AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Url_NotValid));
                }
            }

            if (Announcement.Type == (int)AnnouncementTypeEnum.LastMinute)
            {
                long annDocs = 0;
                using (NPersister persister = new NPersister())
                {
                    string countAnnDocHql = "select count(Id) from BELRORA_AnnouncementDocumentsEntity ade where ade.Id = :annId";
                    annDocs = persister.CreateQuery(countAnnDocHql).SetParameter("annId", Announcement.AnnouncementId).UniqueResult<long>();
                }

                // A last-minute announcement may carry a URL or a document but not both, and at
                // most one document.
                if (annDocs > 0 && Announcement.Url.Assigned())
                {
                    AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Url_Data_Exists));
                }

                if (annDocs > 1)
                {
                    AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Announcement_Multiple_Upload_Error));
                }
            }
            else if (Announcement.Type == (int)AnnouncementTypeEnum.Announcement && Announcement.ImagePath.NotAssigned())
            {
                AddError(LangTranslator.CrmLangTranslate(LangCRMCustomization.Image_File_Requiredfor_Type));
            }
            DtoValidator.Validate(this.Announcement, this);
            return base.IsValid;
        }
    }
}
