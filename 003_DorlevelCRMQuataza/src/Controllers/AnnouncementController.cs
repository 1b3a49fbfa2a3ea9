/*
 * Serves the pages that create, edit, delete and list announcements, stored as
 * BELRORA_AnnouncementEntity records through BaseDAO. Two kinds share the entity and are told
 * apart by Type: 1 for announcements that may carry an attached document or a URL, and 0 for
 * visual ones that need an image path. Every POST action runs ValidateAnnouncement first, which
 * records each failure in ModelState. A valid model is saved and the user is sent back to Index,
 * while an invalid one redraws the same view with the posted entity. Listings go through
 * GetAnnouncements, which pages approved records of one Type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Entity.Enum;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Persister;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Utils.Extensions;
using System.Text.RegularExpressions;

#pragma warning disable 1591

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class AnnouncementController : CRMController
    {
        /// <summary>
        /// Action method for "Party Announcements" and "Announcement" pages.
        /// </summary>
        /// <returns>"Party Announcements" or "Announcements" page.</returns>
        public ActionResult Index()
        {
            // PartyAnnouncements is a string flag; "false" here matches GetAllAnnouncements, and
            // GetPartyAnnouncements sets "true".
            ViewBag.PartyAnnouncements = "false";
            ViewBag.FromAnnouncementController = "true";
            return View();
        }

        /// <summary>
        /// Action method for adding new announcement.
        /// </summary>
        /// <returns>"NewAnnouncement" page.</returns>
        public ActionResult NewAnnouncement()
        {
            // A blank record with State 0 is saved before the form is shown, so the POST overload
            // updates an existing row with Update rather than inserting one.
            BELRORA_AnnouncementEntity announcement = new BELRORA_AnnouncementEntity();
            announcement.StartDate = DateTime.Now;
            announcement.State = 0;
            BaseDAO.Save(announcement);
            ViewBag.AnnouncementType = 1;
            return View("NewAnnouncement", announcement);
        }

        /// <summary>
        /// Action method for adding new announcement.
        /// </summary>
        /// <param name="entity">BELRORA_AnnouncementEntity entity</param>
        /// <returns>after adding new announcement returns to "Index" page</returns>
        [HttpPost]
        public ActionResult NewAnnouncement(BELRORA_AnnouncementEntity entity)
        {
            // Type 1 makes ValidateAnnouncement count the documents stored for this announcement
            // instead of checking an image path.
            ValidateAnnouncement(entity, 1);
            if (this.ModelState.IsValid)
            {
                // A continuous announcement has no end; clearing EndDate lets GetAnnouncements
                // match it through its "EndDate is null" condition.
                if (entity.IsContinuous)
                {
                    entity.EndDate = null;
                }
                // State moves from the 0 given at GET to 1, and Type 1 matches the default type
                // that GetAnnouncements lists.
                entity.State = 1;
                entity.Type = 1;
                BaseDAO.Update(entity);
                return RedirectToAction("Index", "../Quataza/Announcement");
            }

            return View("NewAnnouncement", entity);
        }

        public ActionResult NewVisualAnnouncement()
        {
            BELRORA_AnnouncementEntity announcement = new BELRORA_AnnouncementEntity();
            announcement.StartDate = DateTime.Now;
            // Unlike NewAnnouncement, nothing is saved here; the row is first inserted by the POST
            // overload with Save.
            ViewBag.AnnouncementType = 0; //visual
            SetFilenamePrefix();
            return View("NewVisualAnnouncement", announcement);
        }

        /// <summary>
        /// Action method for adding new visual announcement.
        /// </summary>
        /// <param name="entity">BELRORA_AnnouncementEntity entity</param>
        /// <returns>after adding new announcement returns to "Index" page</returns>
        [HttpPost]
        public ActionResult NewVisualAnnouncement(BELRORA_AnnouncementEntity entity)
        {
            ValidateAnnouncement(entity, 0);
            if (this.ModelState.IsValid)
            {
                if (entity.IsContinuous)
                {
                    entity.EndDate = null;
                }
                entity.State = 1;
                entity.Type = 0;
                BaseDAO.Save(entity);
                return RedirectToAction("Index", "../Quataza/Announcement");
            }
            // ViewBag does not carry over between requests, so the prefix is set again before the
            // form is redrawn.
            SetFilenamePrefix();
            return View("NewVisualAnnouncement", entity);
        }

        /// <summary>
        /// Action method for updating an announcement.
        /// </summary>
        /// <param name="announcementId">announcement id</param>
        /// <returns>updated announcement</returns>
        public ActionResult EditAnnouncement(int announcementId)
        {
            BELRORA_AnnouncementEntity announcement = BaseDAO.Get<BELRORA_AnnouncementEntity>(announcementId);
            ViewBag.AnnouncementType = 1;
            return View("EditAnnouncement", announcement);
        }

        /// <summary>
        /// Action method for updating an announcement.
        /// </summary>
        /// <param name="entity">BELRORA_AnnouncementEntity entity</param>
        /// <returns>after update returns to "Index" page</returns>
        [HttpPost]
        public ActionResult EditAnnouncement(BELRORA_AnnouncementEntity entity)
        {
            ValidateAnnouncement(entity, 1);
            if (this.ModelState.IsValid)
            {
                if (entity.IsContinuous)
                {
                    entity.EndDate = null;
                }
                // State and Type are not touched on edit, so the values posted with the form are
                // kept.
                BaseDAO.Update(entity);
                return RedirectToAction("Index", "../Quataza/Announcement");
            }

            return View("EditAnnouncement", entity);
        }

        public ActionResult EditVisualAnnouncement(int announcementId)
        {
            BELRORA_AnnouncementEntity announcement = BaseDAO.Get<BELRORA_AnnouncementEntity>(announcementId);
            ViewBag.AnnouncementType = 0; //visual
            SetFilenamePrefix();
            return View("EditVisualAnnouncement", announcement);
        }

        /// <summary>
        /// Action method for updating a visual announcement.
        /// </summary>
        /// <param name="entity">BELRORA_AnnouncementEntity entity</param>
        /// <returns>updated announcement</returns>
        [HttpPost]
        public ActionResult EditVisualAnnouncement(BELRORA_AnnouncementEntity entity)
        {
            ValidateAnnouncement(entity, 0);
            if (this.ModelState.IsValid)
            {
                if (entity.IsContinuous)
                {
                    entity.EndDate = null;
                }
                BaseDAO.Update(entity);
                return RedirectToAction("Index", "../Quataza/Announcement");
            }
            SetFilenamePrefix();
            return View("EditVisualAnnouncement", entity);
        }

        /// <summary>
        /// Action method for deleting an announcement.
        /// </summary>
        /// <param name="announcementId">announcement id</param>
        /// <returns>after announcement deletion returns to "Index" page</returns>
        public ActionResult DeleteAnnouncement(int announcementId)
        {
            // The record is loaded first because Delete is given the entity, not its key.
            BELRORA_AnnouncementEntity entity = BaseDAO.Get<BELRORA_AnnouncementEntity>(announcementId);
            BaseDAO.Delete(entity);
            return RedirectToAction("Index", "../Quataza/Announcement");
        }

        /// <summary>
        /// Action method for getting all announcements that are not in the past.
        /// </summary>
        /// <returns>"_AnnouncementRecords" for "Announcements" page</returns>
        public ActionResult GetAllAnnouncements()
        {
            ViewBag.PartyAnnouncements = "false";
            // Uses all defaults: not party-only, Type 1, page 1, ten rows per page.
            return GetAnnouncements();
        }

        /// <summary>
        /// Action method for getting all announcements of which the one that is logged in "is created by".
        /// </summary>
        /// <returns>"AnnouncementRecords" for "Party Announcements" page</returns>
        public ActionResult GetPartyAnnouncements()
        {
            ViewBag.PartyAnnouncements = "true";
            // Lists approved Type 1 records inserted by the logged-on party, with no date filter.
            return GetAnnouncements(true);
        }

        /// <summary>
        /// Action method for getting all visual announcements that are not in the past.
        /// </summary>
        /// <returns>"_VisualAnnouncementRecords" for "Announcements" page</returns>
        public ActionResult GetVisualAnnouncements(int page = 1, int pageSize = 10)
        {
            // Not party-only with Type 0 selects the date-filtered visual list, rendered with
            // _VisualAnnouncementRecords.
            return GetAnnouncements(false, 0, page, pageSize);
        }
		
		 /// <summary>
		 /// Adds a ModelState error for each broken rule rather than stopping at the first; type 1
		 /// checks attached documents and URL together, type 0 checks the image path. Callers read
		 /// ModelState.IsValid afterwards.
		 /// </summary>
		 private void ValidateAnnouncement(BELRORA_AnnouncementEntity entity, int type)
        {
            // An end date is required unless the announcement is continuous.
            if (!entity.IsContinuous && entity.EndDate.NotAssigned())
            {
                this.ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.GIRILMESI_GEREKEN_ALANLAR_GIRILMEMIS));
            }

            // Only pairs whose end day is on or before the start day reach the inner check.
            if (entity.EndDate.Assigned() && entity.EndDate.Assigned() && entity.StartDate.Assigned() && entity.EndDate.Value.Date <= entity.StartDate.Value.Date)
            {
                DateTime dt = entity.StartDate.Value;
                var startTimeSpan = dt.TimeOfDay;
                var endTimeSpan = entity.EndDate.Value.TimeOfDay;
                // An end day before the start day always fails. On the same day the times decide:
                // start 14:00 and end 09:00 gives Compare 1 and an error, while end 15:00 gives -1
                // and equal times give 0, both passing.
                if (dt.Date > entity.EndDate.Value.Date || 0 < TimeSpan.Compare(startTimeSpan, endTimeSpan))
                {
                    this.ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRM.BASLANGIC_TARIHI_BITIS_TARIHINDEN_ONCE_OLAMAZ));
                }
            }

            if (entity.Url.Assigned())
            {
                Match m = Regex.Match(entity.Url, "^http(s)?://([\\w-]+.)+[\\w-]+(/[\\w- ./?%&=]*)?$", RegexOptions.IgnoreCase);
                if (!m.Success)
                {
                    this.ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.PLEASE_FORMAT_EXAMPLE_HTTP_SITE_COM));
                }
            }

            if (type == 1)
            {
                var docCount = 0L;
                using (var pers = new NPersister())
                {
                    // Counts rows of BELRORA_AnnouncementDocumentsEntity whose Id equals this
                    // entity's AnnouncementId, bound as a parameter.
                    var sql = "select count(Id) from BELRORA_AnnouncementDocumentsEntity ade where ade.Id = :annId";
                    var query = pers.CreateQuery(sql).SetParameter("annId", entity.AnnouncementId);
                    docCount = query.UniqueResult<long>();
                }
                // A URL is refused once a document is counted, and more than one document is
                // refused on its own, so both errors can appear together.
                if (docCount > 0 && entity.Url.Assigned())
                {
                    ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.ZATEN_BIR_DOSYA_EKLENMIS_BU_SEKILDE_EKLEME));
                }
                if (docCount > 1)
                {
                    ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.ZATEN_BIR_DOSYA_EKLENMIS_IKI_KERE_DOSYA_EKLENEMEZ));
                }
            }
            else if (type == 0)
            {
                // A visual announcement must carry an image path.
                if (entity.ImagePath.NotAssigned())
                {
                    ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.LUTFEN_GORSEL_EKLEYINIZ));
                }
            }
        }
        /// <summary>
        /// Retrieves all the announcements
        /// </summary>
        /// <param name="belongsToParty">if true returns announcements that members create</param>
        /// <returns>announcement records view</returns>
        public ActionResult GetAnnouncements(bool belongsToParty = false, int type = 1, int page = 1, int pageSize = 10)
        {
            PageOf<BELRORA_AnnouncementListEntity> announcementList = null;
            // The party listing ignores dates and keeps only rows whose InsertUserId is the
            // current PartyId.
            if (belongsToParty)
            {
                string query = "from BELRORA_AnnouncementListEntity " +
                " where InsertUserId  = " + LogonDetail.Current.PartyId + " and State = " + (byte)PersonelAccountStateEnum.Approved + " and Type = " + type + " order by InsertDate Desc";
                announcementList = CRMCommonDAO.PageOf<BELRORA_AnnouncementListEntity>(query, null, page, pageSize); ;
            }
            else
            {
                // Keeps records already started and not yet ended, or with no end: with now at
                // noon, a record running from 09:00 to 18:00 the same day is shown, one ending at
                // 11:00 is not. Both branches order newest inserts first.
                string query = "from BELRORA_AnnouncementListEntity " +
                    " where StartDate < :now " +
                    " and (EndDate > :now or EndDate is null) and State = " + (byte)PersonelAccountStateEnum.Approved + " and Type = " + type + " order by InsertDate Desc";
                var dict = new Dictionary<string, object>();
                dict.Add("now", DateTime.Now);
                announcementList = CRMCommonDAO.PageOf<BELRORA_AnnouncementListEntity>(query, dict, page, pageSize);
            }

            // Any type other than 1 renders the visual records view.
            if (type != 1)
            {
                return View("_VisualAnnouncementRecords", announcementList);
            }
            return View("_AnnouncementRecords", announcementList);
        }

        /// <summary>
        /// Hands the document list for an announcement to AnnouncementDocumentController, passing
        /// matchId through.
        /// </summary>
        public ActionResult List(int matchId)
        {
            return RedirectToAction("List", "../Quataza/AnnouncementDocument", new { matchId = matchId });
        }

        /// <summary>
        /// Static, so it can be called without a controller instance; returns every current
        /// approved Type 0 record in one unpaged list, using the same date window as
        /// GetAnnouncements.
        /// </summary>
        public static List<BELRORA_AnnouncementListEntity> GetExternalAnnouncements()
        {
            List<BELRORA_AnnouncementListEntity> announcementList;
            using (var pers = new NPersister())
            {
                string query = "from BELRORA_AnnouncementListEntity " +
                " where StartDate < :now " +
                " and (EndDate > :now or EndDate is null) and State = " + (byte)PersonelAccountStateEnum.Approved + " and Type = " + 0 + " order by InsertDate Desc";
                var query2 = pers.CreateQuery(query);
                query2.SetParameter("now", DateTime.Now);
                announcementList = query2.List<BELRORA_AnnouncementListEntity>().ToList();
            }
            return announcementList;
        }
		
		#region FilenamePrefix

        /// <summary>
        /// Sets the filename prefix for uploading.
        /// </summary>
        private void SetFilenamePrefix()
        {
            // Reads DocumentViewerFilenamePrefix with an empty string as the given default;
            // AnnouncementDocumentController.DocumentViewer compares file paths against the same
            // setting.
            string fileNamePrefix = Dorlevel.Framework.Types.NAppSettings.ReadSetting("DocumentViewerFilenamePrefix", "");
            ViewBag.FileNamePrefix = fileNamePrefix;
        }
        #endregion
    }
}

#pragma warning restore 1591
