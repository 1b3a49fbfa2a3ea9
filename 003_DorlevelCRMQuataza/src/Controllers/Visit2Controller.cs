using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.CRM.Business;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Core.DataAccess.Service;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Files;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Main.Controllers;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Framework.Utils;
using Dorlevel.CRM.Quataza.Configurator;

namespace Dorlevel.CRM.Quataza.Controllers
{
	/// <summary>
	/// Serves the visit list pages, their grid data and the create, edit and delete forms. Each
	/// save writes a SimpleEventEntity and its BELRORA_EventExtEntity in one NTransaction, and
	/// reminders are added or dismissed through a fresh HomeController instance.
	/// </summary>
	public class Visit2Controller : CRM2Controller
	{
		public ActionResult Index()
		{
			return NView();
		}

		/// <summary>
		/// The view keeps gridType so the grid can pass the same value back to _GetVisits.
		/// </summary>
		public ActionResult ListVisits(int gridType)
		{
			ViewBag.GridType = gridType;

			return NView();
		}

		public ActionResult _GetVisits(NGridCommand command, int gridType)
		{
			ViewBag.GridType = gridType;

			// The bound command is replaced by one parsed straight from the query string, so only
			// query-string grid settings take effect.
			command = NGridCommand.Parse(Request.QueryString);

			// A gridType of 1 keeps visits whose EventDate is before the current time. Any other
			// value keeps visits after it.
			if (gridType == 1)
			{
				command.AddFilter("EventDate", NFilterOperator.Less, DateTime.Now, false);
			}
			else
			{
				//PLANNED VISITS
				command.AddFilter("EventDate", NFilterOperator.Greater, DateTime.Now, false);
			}

			var partyGroupList = AccessConfigurator.GetStrPartyGroupList();

			// Users in either of these two party groups see only the visits they inserted
			// themselves: InsertUserId must equal their PartyId.
			if (partyGroupList.Contains("Satış Temsilcisi") || partyGroupList.Contains("Uygulama Ustası"))
				command.AddFilter("InsertUserId", NFilterOperator.Equals, LogonDetail.Current.PartyId, false);

			// When the client sends no sort, the newest inserts come first.
			if (command.SortDescriptors.Count == 0)
				command.AddSort("InsertDate", NSortDirection.Descending);

			NCriteriaHqlString s = command.GetHqlString<BELRORA_ResellerCustomerVisitListEntity>();

			// This group's filter is applied to the HQL string after it is built from the command,
			// rather than through command.AddFilter.
			if (partyGroupList.Contains("Satış Bölge Müdürü"))
				s.AddInsertUserFilter();

			// Only the page named by command.Page and command.PageSize is fetched.
			PageOf<BELRORA_ResellerCustomerVisitListEntity> p = CRMCommonDAO.PageOf<BELRORA_ResellerCustomerVisitListEntity>(s.Criteria, s.Parameters, command.Page, command.PageSize);

			return NJson(p.ToDataOf(false));
		}

		public ActionResult NewVisit(int? projectId = null)
		{
			// PrepareVisitEntity fills in the start time and any project link. The status is then
			// forced to New.
			BELRORA_EventCompositeEntity composite = PrepareVisitEntity(projectId);

			composite.Event.SEventStatusId = EventStatusEnum.New;

			return NView(composite);
		}

		/// <summary>
		/// Order of work: validate, derive the end time, save the event, save the extension, queue
		/// the reminder, then commit. Any exception rolls back the whole transaction and returns
		/// the errors as JSON.
		/// </summary>
		[HttpPost]
		public ActionResult NewVisit(BELRORA_EventCompositeEntity model, string mode, bool fromProject = false)
		{
			BELRORA_EventCompositeDto dto = new BELRORA_EventCompositeDto
			{
				EventComposite = model
			};

			if (dto.Validate())
			{
				SimpleEventEntity ev = model.Event;

				BELRORA_EventExtEntity evExt = model.EventExt;

				using (NTransaction tran = NTransaction.BeginTransaction())
				{
					try
					{
						// The visit duration row is looked up by VisitDurationByte as its key. The
						// end time is the start plus DurationValue minutes, so a 10:00 start with
						// a duration of 45 ends at 10:45. A missing start falls back to DateTime's
						// default value.
						BELRORA_VisitDurationEntity visitDurationEntity = BaseDAO.Get<BELRORA_VisitDurationEntity>(evExt.VisitDurationByte.ToInt());
						//The duration of the event
						ev.SEndDateTime = model.Event.SStartDateTime.GetValueOrDefault().AddMinutes(visitDurationEntity.DurationValue);
						// A status byte of 0 is treated as unset and becomes New.
						if (ev.SEventStatusByte == 0)
						{
							ev.SEventStatusByte = EventStatusEnum.New.ToByte();
						}
						EventDAO.SaveEvent(ev);

						// The extension row takes the event's Code, which exists only after
						// SaveEvent. The extension must therefore be saved after the event.
						evExt.EventId = ev.Code;

						BaseDAO.Save(evExt);

						//NOTIFICATION
						Dorlevel.CRM.Main.Controllers.HomeController hc = new Dorlevel.CRM.Main.Controllers.HomeController();

						if (model.Event.NotificationBeforeMinutes != null)
						{
							// A reminder is queued only for a positive number of minutes. Its time
							// is the start minus those minutes, so a 14:00 start with 30 minutes
							// gives 13:30.
							var notificationPeriod = (int)model.Event.NotificationBeforeMinutes;

							if (notificationPeriod > 0)
							{
								DateTime notificationTime = ((DateTime)model.Event.SStartDateTime).Subtract(
									new TimeSpan(0, notificationPeriod, 0));
								int notifiedPartyId = LogonDetail.Current.PartyId;

								string relatedObjectName;

								// When the visit's customer is the logged-in account's own
								// customer, the free-text OtherReSeller labels the reminder.
								// Otherwise the customer's name is used.
								if (model.Event.SCustomerId == LogonDetail.Current.Account.CustomerId)
								{
									relatedObjectName = model.EventExt.OtherReSeller;
								}
								else
								{
									relatedObjectName = model.Event.SCustomer.Name;
								}

								// The reminder link points at SEventId, while the object key
								// passed along is the event's Code.
								hc.AddNewSystemNotification(relatedObjectName, Url.Action("EditVisit", "../Quataza/Visit2", new { id = model.Event.SEventId }), notificationPeriod, notificationTime, LogonDetail.Current.AccountId, notifiedPartyId, ObjectTypeEnum.Etkinlik, model.Event.Code);
							}
						}

						// The commit comes after the reminder is added, so a failure while adding
						// it also rolls back the saved visit.
						tran.Commit();
					}
					catch (Exception ex)
					{
						tran.Rollback();
						dto.AddError(ex.Message);
						return NJson(model, dto.Notifications);
					}
				}

                // Redirect precedence: a save that started from a project returns to that project
                // first, then "saveAndNew" opens a blank form, and otherwise the saved visit is
                // opened.
                if (fromProject)
                {
                    return NRedirect(Url.Action("EditMasterProject", "../Quataza/Project2", new { id = model.EventExt.ProjectId, fromVisit = true }));
                }

                if (mode == "saveAndNew")
				{
					return NRedirect(Url.Action("NewVisit", "../Quataza/Visit2"));
				}

                return NRedirect(Url.Action("EditVisit", "../Quataza/Visit2", new { id = ev.Code }));
            }

			// This path is reached only when validation fails. The model is returned with its
			// validation notifications.
			ViewBag.FromProject = fromProject;
			return NJson(model, dto.Notifications);
		}

		public ActionResult EditVisit(int id)
		{
			BELRORA_EventCompositeEntity composite = new BELRORA_EventCompositeEntity();

			// The event and its extension share the same key, so both are loaded with the same id.
			SimpleEventEntity ev = BaseDAO.Get<SimpleEventEntity>(id);
			BELRORA_EventExtEntity evExt = BaseDAO.Get<BELRORA_EventExtEntity>(id);

			composite.Event = ev;
			composite.EventExt = evExt;

			BaseDAO.Get<BELRORA_EventExtEntity>(id);

			// For the view, the stored customer is replaced by a CustomerSimpleEntity built from
			// the lookup row, with Description set to the name.
			if (ev.SCustomerId.Assigned())
			{
				CustomerLookupEntity customer = BaseDAO.Get<CustomerLookupEntity>(ev.SCustomerId);

				composite.Event.SCustomer = new CustomerSimpleEntity
				{
					Code = customer.Code,
					Name = customer.Name,
					Description = customer.Name
				};
				composite.Event.SCustomerId = customer.Code;
			}

			// When a sub-reseller is set, its lookup entity is attached so the view can show it.
			if (evExt.SubResellerId.Assigned())
			{
				CustomerLookupEntity subReseller = BaseDAO.Get<CustomerLookupEntity>(evExt.SubResellerId);

				composite.EventExt.SubReseller = subReseller;
				composite.EventExt.SubResellerId = subReseller.Code;
			}

			return NView(composite);
		}

		[HttpPost]
		public ActionResult EditVisit(BELRORA_EventCompositeEntity model, string mode = "")
		{
			// The stored visit is read before any change is made. This lets the reminder step
			// compare the old start time and minutes against the new ones.
			var visit = BaseDAO.Get<SimpleEventEntity>(model.Event.Code);
			BELRORA_EventCompositeDto dto = new BELRORA_EventCompositeDto
			{
				EventComposite = model
			};

			// Delete mode skips validation. The extension is deleted before the event it
			// references.
			if (mode == "delete")
			{
				using (NTransaction tran = NTransaction.BeginTransaction())
				{
					try
					{
						var evExt = model.EventExt;
						var ev = model.Event;

						BaseDAO.Delete(evExt);
						BaseDAO.Delete(ev);
						tran.Commit();

						// Pending reminders for this visit are dismissed only after the commit,
						// keyed by the stored visit's SPartyId.
						Dorlevel.CRM.Main.Controllers.HomeController hc = new Dorlevel.CRM.Main.Controllers.HomeController();

						hc.DismissNotificationForObject(ObjectTypeEnum.Etkinlik, model.Event.Code,
							visit.SPartyId.ToInt());
					}
					catch (Exception ex)
					{
						tran.Rollback();
						dto.AddError(ex.Message);
						return NJson(model, dto.Notifications);
					}
				}
				return RedirectToAction("Index", "../Quataza/Visit2");
			}

			if (dto.Validate())
			{
				using (NTransaction tran = NTransaction.BeginTransaction())
				{
					try
					{
						SimpleEventEntity ev = model.Event;
						BELRORA_EventExtEntity evExt = model.EventExt;

						BELRORA_VisitDurationEntity visitDurationEntity = BaseDAO.Get<BELRORA_VisitDurationEntity>(evExt.VisitDurationByte.ToInt());
						//The duration of the event
						ev.SEndDateTime = model.Event.SStartDateTime.GetValueOrDefault().AddMinutes(visitDurationEntity.DurationValue);

						BaseDAO.Update(ev);

						// A Project Code of 0 means no project, so ProjectId is stored as null.
						evExt.ProjectId = evExt.Project.Code != 0 ? evExt.Project.Code : (int?)null;

						BaseDAO.Update(evExt);

						tran.Commit();

						#region Notification

						// The reminder is rebuilt only when the minutes or the start time changed.
						// The old reminder is dismissed first, then a new one is added by the same
						// rules as NewVisit.
						if (visit.NotificationBeforeMinutes != model.Event.NotificationBeforeMinutes ||
						    visit.SStartDateTime != model.Event.SStartDateTime)
						{
							Dorlevel.CRM.Main.Controllers.HomeController hc = new Dorlevel.CRM.Main.Controllers.HomeController();

							hc.DismissNotificationForObject(ObjectTypeEnum.Etkinlik, model.Event.Code,
								visit.SPartyId.ToInt());

							if (model.Event.NotificationBeforeMinutes != null)
							{
								var notificationPeriod = (int) model.Event.NotificationBeforeMinutes;

								if (notificationPeriod > 0)
								{
									DateTime notificationTime = ((DateTime) model.Event.SStartDateTime).Subtract(
										new TimeSpan(0, notificationPeriod, 0));
									int notifiedPartyId = LogonDetail.Current.PartyId;

									string relatedObjectName;

                                    if (model.Event.SCustomerId == LogonDetail.Current.Account.CustomerId)
                                    {
                                        relatedObjectName = model.EventExt.OtherReSeller;
                                    }
                                    else
                                    {
                                        relatedObjectName = model.Event.SCustomer.Name;
                                    }

									hc.AddNewSystemNotification(relatedObjectName, Url.Action("EditVisit", "../Quataza/Visit2", new { id = model.Event.SEventId }), notificationPeriod, notificationTime, LogonDetail.Current.AccountId,
										notifiedPartyId, ObjectTypeEnum.Etkinlik, model.Event.Code);
								}
							}
						}

						#endregion

						// On success the user returns to the edited visit. After an exception,
						// control falls through and returns the model with its error notifications
						// as JSON.
						return NRedirect(Url.Action("EditVisit", "../Quataza/Visit2", new { id = ev.Code }));
					}
					catch (Exception ex)
					{
						tran.Rollback();
						dto.AddError(ex.Message);
					}
				}
			}

			return NJson(model, dto.Notifications);
		}


		/// <summary>
		/// Builds a blank visit starting at the current time. With a project id, it links the
		/// project and uses the project's reseller as the customer, or fills in the fixed
		/// OtherReSeller text when the project has no reseller. ViewBag.FromProject records which
		/// case applied.
		/// </summary>
		private BELRORA_EventCompositeEntity PrepareVisitEntity(int? projectId)
		{
			BELRORA_EventCompositeEntity composite = new BELRORA_EventCompositeEntity();

			if (projectId != null)
			{
				BELRORA_ProjectMasterEntity project = BaseDAO.Get<BELRORA_ProjectMasterEntity>(projectId.Value);

				composite.EventExt.ProjectId = projectId;
				composite.EventExt.Project = project;

				if (project.Reseller.Assigned())
				{
					composite.Event.SCustomer = new CustomerSimpleEntity
					{
						Code = project.Reseller.Code,
						Name = project.Reseller.Name,
						Description = project.Reseller.Name
					};
					composite.Event.SCustomerId = project.ResellerId;
				}
				else
				{
					composite.EventExt.OtherReSeller = "Proje Yeri";
				}

				ViewBag.FromProject = true;
			}
			else
			{
				ViewBag.FromProject = false;
			}

			composite.Event.SStartDateTime = DateTime.Now;

			return composite;
		}
	}
}
