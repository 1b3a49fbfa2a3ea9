/*
 * Serves the screens for recording customer visits. Each visit is stored as two records: a simple
 * event and an extension that shares its id. The create and edit actions first check the form with
 * ValidateVisitEntity. They then work out the end time from a chosen duration record and save both
 * records in one transaction, which is rolled back if any step throws. The "save and new" path
 * passes the saved visit through TempData to PrepareVisitEntity, which reuses it as the starting
 * point for the next form. The two list actions return paged past or upcoming visits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dorlevel.CRM.Main.Controllers;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess;
using System.Web;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.CRM.Business;

namespace Dorlevel.CRM.Quataza.Controllers
{
	public class VisitController : CRMController
	{
		// GET: /Visit/
		public ActionResult Index()
		{
			return View();
		}

		/// <summary>
		/// Starts a blank visit form in its compact layout; given a project id, the form is
		/// prefilled from that project.
		/// </summary>
		public ActionResult NewSimpleVisit(int? projectId = null)
		{
			BELRORA_EventCompositeEntity compositeEntity = PrepareVisitEntity(projectId);
			return View(compositeEntity);
		}
		public ActionResult NewVisit(int? projectId = null)
		{
			BELRORA_EventCompositeEntity compositeEntity = PrepareVisitEntity(projectId);
			return View(compositeEntity);
		}

		/// <summary>
		/// On success the response depends on the caller. A project screen gets a script call back,
		/// while the standalone page gets a redirect.
		/// </summary>
		[HttpPost]
		public ActionResult NewVisit(BELRORA_EventCompositeEntity compositeEntity, String mode, bool fromProject = false)
		{
			SimpleEventEntity simpleEvent = compositeEntity.Event;
			BELRORA_EventExtEntity eventExt = compositeEntity.EventExt;
			// Validation runs before OtherReSeller fills SCustomerId below, so a free-text
			// reseller passes the "customer or other reseller" rule.
			ValidateVisitEntity(compositeEntity);
			if (ModelState.IsValid)
			{
				using (NTransaction transaction = NTransaction.BeginTransaction())
				{
					try
					{
						// When the visit is with a reseller typed as free text, the event is tied
						// to the logged-on account's own customer instead.
						if (compositeEntity.EventExt.OtherReSeller.Assigned())
						{
							simpleEvent.SCustomerId =LogonDetail.Current.Account.CustomerId;
						}
						// The duration choice is a key into the duration table, and its minutes
						// are added to the start time. For example, a 10:00 start with
						// DurationValue 30 gives an end of 10:30.
						BELRORA_VisitDurationEntity durationEntity = BaseDAO.Get<BELRORA_VisitDurationEntity>(eventExt.VisitDurationByte.ToInt());
						simpleEvent.SEndDateTime = compositeEntity.Event.SStartDateTime.GetValueOrDefault().AddMinutes(durationEntity.DurationValue);
						EventDAO.SaveEvent(simpleEvent);
						// The extension takes the id of the event just saved, so SaveEvent must
						// run before this line.
						eventExt.EventId = simpleEvent.Code;
						BaseDAO.Save(eventExt);

						Dorlevel.CRM.Main.Controllers.HomeController homeController = new Dorlevel.CRM.Main.Controllers.HomeController();
						// A reminder is only created for a positive number of minutes; null or 0
						// means no notification.
						if (compositeEntity.Event.NotificationBeforeMinutes != null && compositeEntity.Event.NotificationBeforeMinutes.Value > 0)
						{
							int beforeMinutes = compositeEntity.Event.NotificationBeforeMinutes.Value;
							// The reminder fires that many minutes before the start. For example,
							// a 10:00 start with 15 minutes gives 09:45.
							DateTime notificationDate =
								compositeEntity.Event.SStartDateTime.Value.Subtract(new TimeSpan(0, beforeMinutes, 0));
							int partyId = LogonDetail.Current.PartyId;
							int customerId = LogonDetail.Current.Account.CustomerId;
							// If the event carries the account's own customer id, the free-text
							// reseller was used, so its text becomes the title; otherwise the
							// customer's name is used.
							string notificationTitle = compositeEntity.Event.SCustomerId == customerId ? compositeEntity.EventExt.OtherReSeller : compositeEntity.Event.SCustomer.Name;
							homeController.AddNewSystemNotification(notificationTitle, Url.Action("EditVisit", "../Quataza/Visit", new
							                                                                                                    	{
							                                                                                                    		eventId = compositeEntity.Event.SEventId
							                                                                                                    	}), beforeMinutes, notificationDate, LogonDetail.Current.AccountId, partyId, ObjectTypeEnum.Event_Simple, compositeEntity.Event.Code);
						}

						// Both records and the reminder are committed together; on any exception
						// the catch rolls back and rethrows.
						transaction.Commit();
					}
					catch { transaction.Rollback(); throw; }
				}
				if (fromProject)
				{
					if (mode != "saveAndNew")
					{
						return JavaScript("LoadResellerCustomerVisit(false);");
					}
					else
					{
						return JavaScript("LoadResellerCustomerVisit(true);");
					}
				}
				else
				{
					// The saved composite is handed to the next GET through TempData, where
					// PrepareVisitEntity clears its ids so the next save creates a new visit.
					if (mode == "saveAndNew")
					{
						TempData["eventComp"] = compositeEntity;
						return RedirectToAction("NewVisit", "../Quataza/Visit");
					}
					return RedirectToAction("Index", "../Quataza/Visit");
				}
			}
			else
			{
				// On validation failure the form is shown again with its errors, in the layout
				// that matches where it was opened.
				ViewBag.FromProject = fromProject;
				if (!fromProject)
				{
					return View("NewVisit",compositeEntity);
				}
				return View("NewSimpleVisit",compositeEntity);
			}
		}

		/// <summary>
		/// Loads the event and its extension by the same id. It then fills in the customer and
		/// sub-reseller objects so the form can show their names, not just their ids.
		/// </summary>
		public ActionResult EditVisit(int eventId)
		{
			BELRORA_EventCompositeEntity compositeEntity = new BELRORA_EventCompositeEntity();
			SimpleEventEntity simpleEvent = BaseDAO.Get<SimpleEventEntity>(eventId);
			BELRORA_EventExtEntity eventExt=BaseDAO.Get<BELRORA_EventExtEntity>(eventId);
			compositeEntity.Event = simpleEvent;
			compositeEntity.EventExt = eventExt;
			
			BELRORA_EventExtEntity extEntity = BaseDAO.Get<BELRORA_EventExtEntity>(eventId);
				// The lookup entity is copied into a simple customer object, using its name as
				// both name and description.
				if (simpleEvent.SCustomerId.Assigned())
				{
					CustomerLookupEntity entity = BaseDAO.Get<CustomerLookupEntity>(simpleEvent.SCustomerId);
					compositeEntity.Event.SCustomer = new CustomerSimpleEntity{Code = entity.Code,Name=entity.Name,Description=entity.Name};
					compositeEntity.Event.SCustomerId = entity.Code;
				}
				if (eventExt.SubResellerId.Assigned())
				{
					CustomerLookupEntity entity = BaseDAO.Get<CustomerLookupEntity>(eventExt.SubResellerId);
					compositeEntity.EventExt.SubReseller = entity;
					compositeEntity.EventExt.SubResellerId = entity.Code;
				}

			return View(compositeEntity);
		}

		/// <summary>
		/// Applies the same checks, owner rule and end-time calculation as creation, but updates
		/// the existing records and creates no reminder.
		/// </summary>
		[HttpPost]
		public ActionResult EditVisit(BELRORA_EventCompositeEntity compositeEntity)
		{
			SimpleEventEntity e = compositeEntity.Event;
			BELRORA_EventExtEntity extEntity = compositeEntity.EventExt;
			ValidateVisitEntity(compositeEntity);
			if (ModelState.IsValid)
			{
				using (NTransaction transaction = NTransaction.BeginTransaction())
				{

					try
					{
						if (compositeEntity.EventExt.OtherReSeller.Assigned())
						{
							e.SCustomerId = LogonDetail.Current.Account.CustomerId;
						}

						BELRORA_VisitDurationEntity durationEntity =
							BaseDAO.Get<BELRORA_VisitDurationEntity>(extEntity.VisitDurationByte.ToInt());
						e.SEndDateTime = compositeEntity.Event.SStartDateTime.GetValueOrDefault().AddMinutes(durationEntity.DurationValue);
						BaseDAO.Update(e);
						// A project code of 0 means no project was picked, so ProjectId is stored
						// as null rather than 0.
						extEntity.ProjectId = extEntity.Project.Code != 0 ? extEntity.Project.Code : (int?)null;
						BaseDAO.Update(extEntity);
						transaction.Commit();
					}
					catch { transaction.Rollback(); throw; }
				}
				return RedirectToAction("Index", "../Quataza/Visit");

			}
			return View(compositeEntity);
		}

		/// <summary>
		/// Lists only visits that the logged-on party inserted. Type 1 gives past visits and any
		/// other value gives upcoming ones, newest insert first, one page at a time.
		/// </summary>
		public ActionResult GetPartyVisitRecords(int type, int page = 1, int pageSize = 10)
		{
			String hql = type == 1
			             	? "from BELRORA_ResellerCustomerVisitListEntity where "
			             	: "from BELRORA_ResellerCustomerVisitListEntity where ";
			// Past means EventDate is at or before now, and upcoming means at or after now, so a
			// visit at exactly now matches both.
			NCriteria criteria = new NCriteria("EventDate", type == 1 ? NCrType.LessThanOrEqual : NCrType.GreaterThanOrEqual, DateTime.Now);
			NOrder order = new NOrder("InsertDate", NOrderDir.Descending);
			criteria &= new NCriteria("InsertUserId", LogonDetail.Current.PartyId);
			NCriteriaHqlString criteriaHqlString = criteria.GetHqlString();

			// The criteria text is appended after "where" and its values travel as separate query
			// parameters.
			hql = hql + criteriaHqlString.Criteria;
			hql = hql + " order by " + order;

			PageOf<BELRORA_ResellerCustomerVisitListEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_ResellerCustomerVisitListEntity>(hql, criteriaHqlString.Parameters, page, pageSize);
			// The partial view is chosen with the same type test as the date filter, so type 1
			// renders the past list.
			if (type != 1)
			{
				return View("_UpcomingVisitRecords", pageOf);
			}
			return View("_PastVisitRecords", pageOf);

		}
		/// <summary>
		/// Same query as GetPartyVisitRecords but without the inserting-party filter, so it pages
		/// all visits.
		/// </summary>
		public ActionResult GetVisitRecords(int type, int page = 1, int pageSize = 10)
		{
			String hql = type == 1
							? "from BELRORA_ResellerCustomerVisitListEntity where "
							: "from BELRORA_ResellerCustomerVisitListEntity where ";
			NCriteria criteria = new NCriteria("EventDate", type == 1 ? NCrType.LessThanOrEqual : NCrType.GreaterThanOrEqual, DateTime.Now);
			NOrder order = new NOrder("InsertDate", NOrderDir.Descending);
			NCriteriaHqlString criteriaHqlString = criteria.GetHqlString();

			hql = hql + criteriaHqlString.Criteria;
			hql = hql + " order by " + order;

			PageOf<BELRORA_ResellerCustomerVisitListEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_ResellerCustomerVisitListEntity>(hql, criteriaHqlString.Parameters, page, pageSize);
			if (type != 1)
			{
				return View("_UpcomingVisitRecords", pageOf);
			}
			return View("_PastVisitRecords", pageOf);
		}

		/// <summary>
		/// Removes both records of a visit inside one transaction, so either both are deleted or
		/// neither is.
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		public ActionResult DeleteVisit(int eventId)
		{
			using (NTransaction transaction = NTransaction.BeginTransaction())
			{

				try
				{
					// The extension is deleted before the event whose id it shares.
					BELRORA_EventExtEntity eventExt = BaseDAO.Get<BELRORA_EventExtEntity>(eventId);
					BaseDAO.Delete(eventExt);
					SimpleEventEntity simpleEvent = BaseDAO.Get<SimpleEventEntity>(eventId);
					BaseDAO.Delete(simpleEvent);
					transaction.Commit();
				}
				catch { transaction.Rollback(); throw; }
			}
			return RedirectToAction("Index", "../Quataza/Visit");
		}

		/// <summary>
		/// Collects every failed rule as a model-level error, so the form can show several messages
		/// at once.
		/// </summary>
		private void ValidateVisitEntity(BELRORA_EventCompositeEntity compositeEntity, bool fromProject = false)
		{
			// Clearing first drops any binding errors, so only the rules below decide whether the
			// form is valid.
			ModelState.Clear();
			// A free-text reseller cannot be combined with a selected customer or sub-reseller.
			bool error = (compositeEntity.Event.SCustomerId.Assigned() || compositeEntity.EventExt.SubResellerId.Assigned()) && compositeEntity.EventExt.OtherReSeller.Assigned();
			if (error)
			{
				ModelState.AddModelError("",LangTranslator.CrmLangTranslate(LangCRMCustomization.VisitProductGroupError));
			}
			if (compositeEntity.Event.SEventDefId.NotAssigned())
			{
				ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.EventDefInfo));
			}
			if (compositeEntity.Event.SStartDateTime.NotAssigned())
			{
				ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.EventStartTimeInfo));
			}
			if (compositeEntity.Event.Description.NotAssigned())
			{
				ModelState.AddModelError("", LangTranslator.CrmLangTranslate(LangCRMCustomization.EventDetailInfo));
			}

		}

		/// <summary>
		/// Builds the composite for a new visit form and sets ViewBag.FromProject for the view.
		/// </summary>
		private BELRORA_EventCompositeEntity PrepareVisitEntity(int? projectId)
		{
			BELRORA_EventCompositeEntity compositeEntity = new BELRORA_EventCompositeEntity();
			// Data carried over by "save and new" is reused, but identity, project, description,
			// status, product group and event type are reset.
			if (TempData["eventComp"].Assigned())
			{
				compositeEntity = (BELRORA_EventCompositeEntity)TempData["eventComp"];
				compositeEntity.Event.Code = 0;
				compositeEntity.Event.SEventId = 0;
				compositeEntity.EventExt.EventId = 0;
				compositeEntity.EventExt.Project = null;
				compositeEntity.EventExt.ProjectId =0;
				compositeEntity.Event.Description = "";
				compositeEntity.Event.SEventStatusId = EventStatusEnum.EventPlanned;
				compositeEntity.EventExt.ProductGroup = BELRORA_ProductGroupEnum.General;
				compositeEntity.Event.SEventDef = null;
				compositeEntity.Event.SEventDefId = "";
			}
			// With a project, its reseller becomes the visit's customer. A project without a
			// reseller gets a fixed text as the other reseller instead, and the project's
			// sub-reseller is always copied.
			if (projectId != null)
			{
				BELRORA_ProjectEntity projectEntity = BaseDAO.Get<BELRORA_ProjectEntity>(projectId.Value);
				compositeEntity.EventExt.ProjectId = projectId.Value;
				compositeEntity.EventExt.Project = BaseDAO.Get<BELRORA_ProjectMasterEntity>(projectId.Value);
				if (projectEntity.Reseller.Assigned())
				{
					compositeEntity.Event.SCustomer = new CustomerSimpleEntity{Code = projectEntity.Reseller.Code, Name = projectEntity.Reseller.Name,Description = projectEntity.Reseller.Name};
					compositeEntity.Event.SCustomerId = projectEntity.ResellerId;
				}
				else
				{
					compositeEntity.EventExt.OtherReSeller = "Proje Yeri";
				}
				compositeEntity.EventExt.SubReseller = projectEntity.SubReseller;
				compositeEntity.EventExt.SubResellerId = projectEntity.SubResellerId;
				ViewBag.FromProject = true;
			}
			else
			{
                ViewBag.FromProject = false;
			}
			// The start time defaults to the current moment, including when a carried-over visit
			// had another time.
			compositeEntity.Event.SStartDateTime = DateTime.Now;
			return compositeEntity;
		}
	}
}
