/*
 * Lists, creates, edits and deletes announcement records, with text announcements (Type 1) and
 * visual announcements (Type 0) handled by separate action pairs. The grid endpoint builds a query
 * string that either shows the current user's own active announcements or every announcement whose
 * date window contains the current time, and pages it through CRMCommonDAO. Text announcements are
 * created in two steps: the GET saves a draft with State 0 so the form already has an id, and the
 * POST validates it through the DTO, sets State 1 and updates that same record. Visual
 * announcements are stored only when their POST succeeds. Each validated write runs in a
 * transaction that is rolled back on an exception, whose message becomes a DTO error. Success
 * redirects to Index, and failure returns the model with the DTO notifications as JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess;
using System.Web.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.CRM.Lib;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Announcement2Controller : CRM2Controller
    {
        #region Announcements

        public ActionResult Index()
        {
            return NView();
        }

        /// <summary>
        /// Only stores the filter flag, type and grid-name suffix in ViewBag; no announcement data
        /// is loaded by this action.
        /// </summary>
        public ActionResult ListAnnouncements(bool partyLimited, int type = 1, string gridNamePostfix = "")
        {
            this.ViewBag.PartyLimited = partyLimited;
            this.ViewBag.Type = type;
            this.ViewBag.Postfix = gridNamePostfix;
            return NView();
        }

        public ActionResult _GetAnnouncements(NGridCommand command, bool partyLimited, int type = 1)
        {
            // The bound command is replaced by one parsed from the raw query string, so page and
            // page size come from that parse rather than from model binding.
            command = NGridCommand.Parse(Request.QueryString);

            string query = string.Empty;
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            
            // With partyLimited set, dates are ignored: the user sees every active (State 1)
            // announcement of the type that they inserted, including expired or future ones.
            if (partyLimited)
            {
                query = "from BELRORA_AnnouncementListEntity " +
                    " where InsertUserId  = " + LogonDetail.Current.PartyId +
                    " and State = " + (byte)1 + 
                    " and Type = " + type +
                    " order by InsertDate Desc";
            }
            else
            {
                // A null EndDate counts as open-ended; for example StartDate yesterday with
                // EndDate null is listed, while StartDate tomorrow is not listed until that time
                // passes.
                query = "from BELRORA_AnnouncementListEntity " +
                " where StartDate < :now " +
                " and (EndDate > :now or EndDate is null) and State = " + (byte)1 +
                " and Type = " + type + 
                " order by InsertDate Desc";

                // One value binds both :now placeholders, so both bounds are compared against the
                // same server-local time.
                parameters.Add("now", DateTime.Now);
            }
            
            // Paging uses the parsed command, and rows are ordered newest insert first.
            Dorlevel.Framework.Core.DataAccess.Result.PageOf<BELRORA_AnnouncementListEntity> pageOf = Dorlevel.CRM.DataAccess.CRMCommonDAO.PageOf<BELRORA_AnnouncementListEntity>(query, parameters, command.Page, command.PageSize);
            
            return NJson(pageOf.ToDataOf(false));
        }

        public ActionResult NewAnnouncement()
        {
            // Every opening of the form stores a new draft with State 0; both list queries filter
            // on State 1, so drafts never appear in the grid.
            BELRORA_AnnouncementEntity model = new BELRORA_AnnouncementEntity();
            model.Type = 1;
            model.StartDate = DateTime.Now;
            model.State = 0;

            BaseDAO.Save(model);

            // Gives the view the document controller path and this draft's AnnouncementId as
            // MatchId, which is why the record must be saved before the view renders.
            ViewBag.Controller = "../Quataza/AnnouncementDocument";
            ViewBag.MatchId = model.AnnouncementId;

            return NView(model);
        }

        [HttpPost]
        public ActionResult NewAnnouncement(BELRORA_AnnouncementEntity model)
        {
            BELRORA_AnnouncementDto dto = new BELRORA_AnnouncementDto
            {
                Announcement = model
            };

            dto.Validate();

            if (dto.IsValid)
            {
                using (var tr = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // A continuous announcement is stored without EndDate, which the list
                        // query treats as never expiring.
                        if (model.IsContinuous)
                        {
                            model.EndDate = null;
                        }

                        // State 1 publishes the draft, and Update is used because the GET already
                        // inserted the record.
                        model.State = 1;

                        BaseDAO.Update(model);
                        tr.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/Announcement2"));
                    }
                    catch (Exception ex)
                    {
                        // The transaction is rolled back first, and then the exception message is
                        // turned into a DTO error so the JSON response can report it.
                        tr.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }

            // Reached when validation fails or the write throws; the submitted model is returned
            // with notifications instead of a redirect.
            return NJson(model, dto.Notifications);
        }

        public ActionResult NewVisualAnnouncement()
        {
            // Unlike NewAnnouncement, nothing is saved here, so no id exists until the POST
            // succeeds.
            BELRORA_AnnouncementEntity model = new BELRORA_AnnouncementEntity();
            model.Type = 0;
            model.StartDate = DateTime.Now;

            SetFilenamePrefix();

            return NView(model);
        }

        [HttpPost]
        public ActionResult NewVisualAnnouncement(BELRORA_AnnouncementEntity model)
        {
            BELRORA_AnnouncementDto dto = new BELRORA_AnnouncementDto
            {
                Announcement = model
            };

            dto.Validate();

            if (dto.IsValid)
            {
                using (var tr = NTransaction.BeginTransaction())
                {
                    try
                    {
                        if (model.IsContinuous)
                        {
                            model.EndDate = null;
                        }

                        model.State = 1;

                        // Save inserts the record, since the GET stored nothing for visual
                        // announcements.
                        BaseDAO.Save(model);
                        tr.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/Announcement2"));
                    }
                    catch (Exception ex)
                    {
                        tr.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }

            // ViewBag lives only for one request, so the prefix is read again before responding on
            // the failure path.
            SetFilenamePrefix();

            return NJson(model, dto.Notifications);
        }

        public ActionResult EditAnnouncement(int id)
        {
            // An announcement without EndDate is shown as continuous so the edit form round-trips
            // the open-ended setting.
            BELRORA_AnnouncementEntity model = BaseDAO.Get<BELRORA_AnnouncementEntity>(id);

            if (model.EndDate.NotAssigned())
            {
                model.IsContinuous = true;
            }

            return NView(model);
        }

        [HttpPost]
        public ActionResult EditAnnouncement(BELRORA_AnnouncementEntity model, string mode = "")
        {
            // The delete mode removes the posted model at once, without DTO validation or a
            // transaction, and redirects.
            if (mode == "delete")
            {
                BaseDAO.Delete(model);
                return NRedirect(Url.Action("Index", "../Quataza/Announcement2"));
            }

            BELRORA_AnnouncementDto dto = new BELRORA_AnnouncementDto
            {
                Announcement = model
            };

            dto.Validate();

            if (dto.IsValid)
            {
                using (var tr = NTransaction.BeginTransaction())
                {
                    try
                    {
                        if (model.IsContinuous)
                        {
                            model.EndDate = null;
                        }

                        // State is not changed on edit, so the record keeps whatever state it
                        // already had.
                        BaseDAO.Update(model);
                        tr.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/Announcement2"));
                    }
                    catch (Exception ex)
                    {
                        tr.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }

            return NJson(model, dto.Notifications);
        }

        public ActionResult EditVisualAnnouncement(int id)
        {
            BELRORA_AnnouncementEntity model = BaseDAO.Get<BELRORA_AnnouncementEntity>(id);

            if (model.EndDate.NotAssigned())
            {
                model.IsContinuous = true;
            }

            SetFilenamePrefix();

            return NView(model);
        }

        [HttpPost]
        public ActionResult EditVisualAnnouncement(BELRORA_AnnouncementEntity model, string mode = "")
        {
            // Same delete shortcut as EditAnnouncement: no validation, no transaction.
            if (mode == "delete")
            {
                BaseDAO.Delete(model);
                return NRedirect(Url.Action("Index", "../Quataza/Announcement2"));
            }

            BELRORA_AnnouncementDto dto = new BELRORA_AnnouncementDto
            {
                Announcement = model
            };

            dto.Validate();

            if (dto.IsValid)
            {
                using (var tr = NTransaction.BeginTransaction())
                {
                    try
                    {
                        if (model.IsContinuous)
                        {
                            model.EndDate = null;
                        }

                        BaseDAO.Update(model);
                        tr.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/Announcement2"));
                    }
                    catch (Exception ex)
                    {
                        tr.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }

            SetFilenamePrefix();

            return NJson(model, dto.Notifications);
        }

        /// <summary>
        /// Reads the DocumentViewerFilenamePrefix app setting with an empty string as fallback and
        /// exposes it to the visual announcement views.
        /// </summary>
        private void SetFilenamePrefix()
        {
            string filenamePrefix = NAppSettings.ReadSetting("DocumentViewerFilenamePrefix", "");
            ViewBag.FileNamePrefix = filenamePrefix;
        }
        #endregion
    }
}
