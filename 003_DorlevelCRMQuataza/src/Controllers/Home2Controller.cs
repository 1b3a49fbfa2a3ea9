/*
 * Serves an MVC dashboard that fills ViewBag with formatted report totals based on the caller's
 * party groups. It also serves contact create and edit forms, an image path setter for
 * announcement entities, and create, edit and delete handling for contact lists whose items are
 * built from customer records. Each POST handler runs its writes inside an NTransaction and, on
 * success, returns a JavaScript snippet for the client page to run. On a failed check or a caught
 * exception, it rolls back where a transaction was opened and returns the DTO through NJson.
 * Contact list creation and editing build the same customer query and write one
 * ContactListItemEntity per customer that has a phone or an email. The two static methods build
 * SelectLists from sales area rows and customer group rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Web;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Utils;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.Business.Common.Contact;
using Dorlevel.CRM.Dto.Common.Contact;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Framework;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.CRM.Business.Common.User;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Business;
using Dorlevel.CRM.Business.Common.Party;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Entity.Criteria;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Main.Controllers;





namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Home2Controller : CRM2Controller
    {
        //
        // GET: /Home2/

        public ActionResult Index()
        {

            // The dashboard has two tiers. This block runs for either of the two party group names
            // and fills the shared totals. The block further down runs only for the first name and
            // adds personal target figures. A caller in neither group gets no ViewBag values from
            // this method.
            if (AccessConfigurator.GetStrPartyGroupList().Contains("Satış Temsilcisi") ||
            AccessConfigurator.GetStrPartyGroupList().Contains("Satış Bölge Müdürü"))
            {
                // The three scalar totals come back as strings, and an empty string is shown as
                // "-".
                string totalOpenInvoice = DataAccess.Report.WInvoiceReportDAO.CalculateTotalOpenInvoice();
                string totalRisk = DataAccess.Report.WRiskReportDAO.CalculateTotalRisk();
                string totalCheque = DataAccess.Report.WChequeReportDAO.CalculateTotalCheque();

                ViewBag.TotalOpenInvoice = !totalOpenInvoice.Equals(string.Empty) ? string.Format("{0:0,0}", Convert.ToDouble(totalOpenInvoice)) : "-";
                ViewBag.TotalRisk = !totalRisk.Equals(string.Empty) ? string.Format("{0:0,0} ", Convert.ToDouble(totalRisk)) : "-";
                ViewBag.TotalCheque = !totalCheque.Equals(string.Empty) ? string.Format("{0:0,0} ", Convert.ToDouble(totalCheque)) : "-";

                // The order reports return key/value collections that are read by position. Entry
                // 0 holds the amount shown in the plain field, and entry 1 holds the figure shown
                // in the matching Tone field. A null result, or one that is not assigned or is
                // empty, leaves both fields as "-".
                var totalTodayOrders = DataAccess.Report.WOrderReportDAO.CalculateTotalTodayOrders();
                if (totalTodayOrders != null)
                {
                    ViewBag.TotalTodayOrders = totalTodayOrders.Assigned() && totalTodayOrders.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(totalTodayOrders.ElementAt(0).Value)) : "-";
                    // Tone values keep three decimals: 1234.5 becomes 1,234.500.
                    ViewBag.TotalTodayOrdersTone = totalTodayOrders.Assigned() && totalTodayOrders.Count > 0 ? string.Format("{0:#,0.000}", Convert.ToDouble(totalTodayOrders.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalTodayOrders = "-";
                    ViewBag.TotalTodayOrdersTone = "-";
                }

                // Pending orders use the same positional layout and formatting as today's orders.
                var totalPendingOrders = DataAccess.Report.WOrderReportDAO.CalculateTotalPendingOrders();
                if (totalPendingOrders != null)
                {
                    ViewBag.TotalPendingOrders = totalPendingOrders.Assigned() && totalPendingOrders.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(totalPendingOrders.ElementAt(0).Value)) : "-";
                    ViewBag.TotalPendingOrdersTone = totalPendingOrders.Assigned() && totalPendingOrders.Count > 0 ? string.Format("{0:#,0.000}", Convert.ToDouble(totalPendingOrders.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalPendingOrders = "-";
                    ViewBag.TotalPendingOrdersTone = "-";
                }

                // Invoiced orders use the same positional layout, with entry 0 for the amount and
                // entry 1 for Tone.
                var totalInvoicedOrders = DataAccess.Report.WOrderReportDAO.CalculateTotalInvoicedOrders();
                if (totalInvoicedOrders != null)
                {
                    ViewBag.TotalInvoicedOrders = totalInvoicedOrders.Assigned() && totalInvoicedOrders.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(totalInvoicedOrders.ElementAt(0).Value)) : "-";
                    ViewBag.TotalInvoicedOrdersTone = totalInvoicedOrders.Assigned() && totalInvoicedOrders.Count > 0 ? string.Format("{0:#,0.000}", Convert.ToDouble(totalInvoicedOrders.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalInvoicedOrders = "-";
                    ViewBag.TotalInvoicedOrdersTone = "-";
                }

                // regionalSale is the monthly target and monthlyActualTarget is the achieved
                // figure for it. Both are kept in locals because the ratio step below reads them
                // again. The Tone fields here use one decimal place ({0:#,0.0}).
                var regionalSale = DataAccess.Report.WOrderReportDAO.CalculateRegionalSale();
                if (regionalSale != null)
                {
                    ViewBag.TotalMonthlyTarget = regionalSale.Assigned() && regionalSale.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(regionalSale.ElementAt(0).Value)) : "-";
                    ViewBag.TotalMonthlyTargetTone = regionalSale.Assigned() && regionalSale.Count > 0 ? string.Format("{0:#,0.0}", Convert.ToDouble(regionalSale.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalMonthlyTarget = "-";
                    ViewBag.TotalMonthlyTargetTone = "-";
                }

                var monthlyActualTarget = DataAccess.Report.WOrderReportDAO.CalculateActualRegionalSale();
                if (monthlyActualTarget != null)
                {
                    ViewBag.TotalActualMonthlyTarget = monthlyActualTarget.Assigned() && monthlyActualTarget.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(monthlyActualTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalActualMonthlyTargetTone = monthlyActualTarget.Assigned() && monthlyActualTarget.Count > 0 ? string.Format("{0:#,0.0}", Convert.ToDouble(monthlyActualTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalActualMonthlyTarget = "-";
                    ViewBag.TotalActualMonthlyTargetTone = "-";
                }

                // The ratio is computed only when both collections have entries. Each half divides
                // the actual value by the target value at the same position and multiplies by 100,
                // and a zero target yields "-" instead of a division. Example: a target of 2000
                // and an actual of 1500 give 75, shown as 75.00.
                if (regionalSale.Assigned() && monthlyActualTarget.Assigned() && regionalSale.Count > 0 && monthlyActualTarget.Count > 0)
                {
                    KeyValuePair<string, string> strategicActualTarget = regionalSale.ElementAt(0);
                    // strategicActualTarget is entry 0 of the target collection and is used only
                    // to test for a zero divisor.
                    if (strategicActualTarget.Value.ToDouble() != 0)
                    {
                        ViewBag.TotalMonthlyTargetRatio = string.Format("{0:#,0.00}", (monthlyActualTarget.ElementAt(0).Value.ToDouble() / regionalSale.ElementAt(0).Value.ToDouble()) * 100);
                    }
                    else
                    {
                        ViewBag.TotalMonthlyTargetRatio = "-";
                    }

                    // The same zero-divisor check is applied to the Tone position, entry 1.
                    KeyValuePair<string, string> toneActualTarget = regionalSale.ElementAt(1);
                    if (toneActualTarget.Value.ToDouble() != 0)
                    {
                        ViewBag.TotalMonthlyTargetRatioTone = string.Format("{0:#,0.00}", (monthlyActualTarget.ElementAt(1).Value.ToDouble() / regionalSale.ElementAt(1).Value.ToDouble()) * 100);
                    }
                    else
                    {
                        ViewBag.TotalMonthlyTargetRatioTone = "-";
                    }
                }
                else
                {
                    ViewBag.TotalMonthlyTargetRatio = "-";
                    ViewBag.TotalMonthlyTargetRatioTone = "-";
                }

                // The periodic (term) target and actual figures mirror the monthly pair above, but
                // are read from the target report rather than the order report.
                var periodicTarget = DataAccess.Report.WTargetReportDAO.CalculatePeriodicTarget();
                if (periodicTarget != null)
                {
                    ViewBag.TotalTermTarget = periodicTarget.Assigned() && periodicTarget.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(periodicTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalTermTargetTone = periodicTarget.Assigned() && periodicTarget.Count > 0 ? string.Format("{0:#,0.0}", Convert.ToDouble(periodicTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalTermTarget = "-";
                    ViewBag.TotalTermTargetTone = "-";
                }

                var periodicActualTarget = DataAccess.Report.WTargetReportDAO.CalculateActualPeriodicTarget();
                if (periodicActualTarget != null)
                {
                    ViewBag.TotalActualTermTarget = periodicActualTarget.Assigned() && periodicActualTarget.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(periodicActualTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalActualTermTargetTone = periodicActualTarget.Assigned() && periodicActualTarget.Count > 0 ? string.Format("{0:#,0.0}", Convert.ToDouble(periodicActualTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalActualTermTarget = "-";
                    ViewBag.TotalActualTermTargetTone = "-";
                }

                // The term ratios are written inline with the conditional operator but follow the
                // same rule: actual / target * 100 with two decimals. They show "-" when the
                // target at that position is zero or either collection is missing or empty.
                if (periodicTarget.Assigned() && periodicActualTarget.Assigned() && periodicTarget.Count > 0 && periodicActualTarget.Count > 0)
                {
                    ViewBag.TotalTargetRatio = periodicTarget.ElementAt(0).Value.ToDouble() != 0 ? string.Format("{0:#,0.00}", (periodicActualTarget.ElementAt(0).Value.ToDouble() / periodicTarget.ElementAt(0).Value.ToDouble()) * 100) : "-";
                    ViewBag.TotalTargetRatioTone = periodicTarget.ElementAt(1).Value.ToDouble() != 0 ? string.Format("{0:#,0.00}", (periodicActualTarget.ElementAt(1).Value.ToDouble() / periodicTarget.ElementAt(1).Value.ToDouble()) * 100) : "-";
                }
                else
                {
                    ViewBag.TotalTargetRatio = "-";
                    ViewBag.TotalTargetRatioTone = "-";
                }
            }

            // Only the first of the two group names reaches the personal figures, so the other
            // group sees only the shared totals.
            if (AccessConfigurator.GetStrPartyGroupList().Contains("Satış Temsilcisi"))
            {
                // Personal target and actual figures are read by position like the others: entry 0
                // for the amount and entry 1 for Tone.
                var personelTarget = DataAccess.Report.WTargetReportDAO.CalculateTotalPersonelTarget();
                if (personelTarget != null)
                {
                    ViewBag.TotalPersonelTarget = personelTarget.Assigned() && personelTarget.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(personelTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalPersonelTargetTone = personelTarget.Assigned() && personelTarget.Count > 0 ? string.Format("{0:#,0.0}", Convert.ToDouble(personelTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalPersonelTarget = "-";
                    ViewBag.TotalPersonelTargetTone = "-";
                }

                var personalActualTarget = DataAccess.Report.WTargetReportDAO.CalculateTotalActualPersonelTarget();
                if (personalActualTarget != null)
                {
                    ViewBag.TotalActualTarget = personalActualTarget.Assigned() && personalActualTarget.Count > 0 ? string.Format("{0:0,0}", Convert.ToDouble(personalActualTarget.ElementAt(0).Value)) : "-";
                    ViewBag.TotalActualTargetTone = personalActualTarget.Assigned() && personalActualTarget.Count > 0 ? string.Format("{0:#,0.0}", Convert.ToDouble(personalActualTarget.ElementAt(1).Value)) : "-";
                }
                else
                {
                    ViewBag.TotalActualTarget = "-";
                    ViewBag.TotalActualTargetTone = "-";
                }

                // The personal achievement ratio works the same way: a target of 400 and an actual
                // of 100 give 25.00, and a zero target shows "-".
                if (personelTarget.Assigned() && personalActualTarget.Assigned() && personelTarget.Count > 0 && personalActualTarget.Count > 0)
                {
                    ViewBag.PersonalTargetRatio = personelTarget.ElementAt(0).Value.ToDouble() != 0 ? string.Format("{0:#,0.00}", (personalActualTarget.ElementAt(0).Value.ToDouble() / personelTarget.ElementAt(0).Value.ToDouble()) * 100) : "-";
                    ViewBag.PersonalTargetRatioTone = personelTarget.ElementAt(1).Value.ToDouble() != 0 ? string.Format("{0:#,0.00}", (personalActualTarget.ElementAt(1).Value.ToDouble() / personelTarget.ElementAt(1).Value.ToDouble()) * 100) : "-";
                }
                else
                {
                    ViewBag.PersonalTargetRatio = "-";
                    ViewBag.PersonalTargetRatioTone = "-";
                }
            }

            // Every path ends here, so the view renders with whichever ViewBag fields the caller's
            // groups produced.
            return NView();
        }

        public ActionResult SurveyIndex(int? selectedIndex)
        {
            // A missing selectedIndex is stored in ViewBag.SelectedIndex as 0.
            ViewBag.SelectedIndex = selectedIndex.HasValue ? selectedIndex.Value : 0;
            return NView();
        }

        public ActionResult MyPage()
        {
            return NView();
        }

        public ActionResult AddContact()
        {
            return NView();
        }

        [HttpPost]
        public ActionResult AddContact(ContactDto contact)
        {
            // The phone format check comes from the common HomeController. A failure adds a
            // translated warning to the DTO's errors before Validate runs.
            var isPhoneValid = Dorlevel.CRM.Common.Controllers.HomeController.ControlPhoneNumber(contact.Phone);
            if (!isPhoneValid)
                contact.AddError(LangTranslator.CrmLangTranslate(LangCRM.PhoneFormatWarnning));

            if (contact.Validate())
            {
                // ContactBL.Save and the commit share one transaction. On success the client's
                // ContactAdded is called with the contact's Code and Name. Name passes through
                // JavaScriptStringEncode so that quotes in it cannot break the generated script
                // string.
                using (var ts = NTransaction.BeginTransaction())
                {
                    try
                    {
                        ContactBL.Save(contact);
                        ts.Commit();
                        return JavaScript(string.Format("ContactAdded('{0}', '{1}');", contact.Code, HttpUtility.JavaScriptStringEncode(contact.Name)));
                    }
                    catch (Exception ex)
                    {
                        // A failed save is rolled back and the exception is not rethrown, so
                        // execution falls through to return the DTO as JSON.
                        ts.Rollback();

                    }
                }
            }

            // Reached when validation fails or the save throws; the DTO goes back to the client
            // through NJson.
            return NJson(contact);
        }

        public ActionResult EditContact(int id)
        {
            // Loads the contact by id through ContactBL and passes it to the edit view.
            var contact = ContactBL.Get(id);

            return NView(contact);
        }

        [HttpPost]
        public ActionResult EditContact(ContactDto contact)
        {
            var isPhoneValid = Dorlevel.CRM.Common.Controllers.HomeController.ControlPhoneNumber(contact.Phone);
            if (!isPhoneValid)
                contact.AddError(LangTranslator.CrmLangTranslate(LangCRM.PhoneFormatWarnning));

            if (contact.Validate())
            {
                using (var ts = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // After the update, a new Project2Controller instance is used only to
                        // reach its ProjectContacts collection. If an entry there has a ContactId
                        // equal to this contact's Code, the edited DTO is mapped onto that entry's
                        // Contact entity. The entry is then passed to SessionUpdateAction with the
                        // property name "ContactId", so that collection reflects the edit as well.
                        ContactBL.Update(contact);

                        var ctrl = new Project2Controller();

                        var customers = ctrl.ProjectContacts;
                        // A null ProjectContacts collection is treated as having no matching
                        // entry.
                        var projectContact = customers != null ? customers.Where(p => p.ContactId == contact.Code).FirstOrDefault() : null;
                        if (projectContact != null)
                        {
                            projectContact.Contact = GeneralMapper.GetEntity(contact, projectContact.Contact as NEntity) as ContactEntity;

                            ctrl.SessionUpdateAction(ctrl.ProjectContacts, projectContact,"ContactId");
                        }

                        ts.Commit();

                        // On success the client runs editCompleted().
                        return JavaScript("editCompleted();");
                    }
                    catch (Exception ex)
                    {
                        // The failure is rolled back and swallowed as in AddContact, and the DTO
                        // is returned below.
                        ts.Rollback();
                    }
                }
            }
            return NJson(contact);
        }

        public ActionResult SaveImage(int objectId, string imagePath, string fileName, string entityTypeName)
        {
            // entityTypeName is resolved through Type.GetType. A name that does not resolve yields
            // null, and the method then writes nothing.
            Type type = Type.GetType(entityTypeName);

            if (imagePath.Assigned() && fileName.Assigned())
            {
                // When both values are set, fileName is appended as a query parameter: imagePath P
                // and fileName F become P&fileName=F.
                imagePath = imagePath + "&fileName=" + fileName;
            }

            // Only BELRORA_AnnouncementEntity, or a type whose immediate base class is that type,
            // is handled; a deeper subclass fails the BaseType test. The record is fetched by
            // objectId and updated only if it exists.
            if (type.Assigned() && (type == typeof(BELRORA_AnnouncementEntity) || type.BaseType == typeof(BELRORA_AnnouncementEntity)))
            {
                var ent = BaseDAO.Get<BELRORA_AnnouncementEntity>(objectId);
                if (ent != null)
                {
                    ent.ImagePath = imagePath;
                    BaseDAO.Update(ent);
                }
            }


            // The response is an empty JSON string in every case, and GET is allowed because this
            // action carries no HttpPost attribute.
            return new JsonResult { Data = "", JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult NewContactList()
        {
            // The create form starts with empty list and extension DTOs, with SaleOfficeId preset
            // to "-1".
            BELRORA_CompositeContactListDto model = new BELRORA_CompositeContactListDto();
            model.ContactList = new ContactListDto();
            model.ContactListExt = new BELRORA_ContactListExtDto();
            model.ContactListExt.SaleOfficeId = "-1";

            return NView(model);
        }

        [HttpPost]
        public ActionResult NewContactList(BELRORA_CompositeContactListDto model)
        {
            var contactList = model.ContactList;
            var contactListExt = model.ContactListExt;

            // A missing sales office adds a model error before IsValid is checked.
            if (contactListExt.SaleOfficeId.NotAssigned())
            {
                model.AddError("Satış Bürosu zorunludur.");
            }

            if (model.IsValid)
            {
                using (var ts = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // The list is saved before the extension and the items because both take
                        // its ListId. When the form gives no owner or a non-positive one, the
                        // current logon's PartyId becomes the owner.
                        var newContactList = GeneralMapper.GetEntity(contactList, new ContactListEntity()) as ContactListEntity;
                        if (newContactList.OwnerId.NotAssigned() || newContactList.OwnerId <= 0)
                        {
                            newContactList.OwnerId = LogonDetail.Current.PartyId;
                        }
                        BaseDAO.Save(newContactList);

                        var newContactListExt = GeneralMapper.GetEntity(contactListExt, new BELRORA_ContactListExtEntity()) as BELRORA_ContactListExtEntity;

                        newContactListExt.ListId = newContactList.ListId;
                        BaseDAO.Save(newContactListExt);

                        // Customer selection starts from every customer extension in the chosen
                        // sales office, with its Customer fetched in the same query. It then
                        // narrows the set by appending HQL clauses and named parameters.
                        var criterias = "from BELRORA_CustomerExtEntity CE left join fetch  CE.Customer C where CE.SalesOffice = :saleOffice";
                        var parameters = new Dictionary<string, object>();
                        parameters.Add("saleOffice", contactListExt.SaleOfficeId);
                        // controlCustomerUdf stays true unless a chosen user's party has no
                        // ExternalRef; in that case no customers are queried and the list is saved
                        // without items. A chosen user who has an ExternalRef restricts customers
                        // to those whose SalRepCode equals it.
                        bool controlCustomerUdf = true;
                        if (contactListExt.UserId.Assigned() && contactListExt.UserId > 0)
                        {
                            var saleRepInfo = PartyBL.Get(contactListExt.UserId.Value).ExternalRef;
                            if (saleRepInfo.Assigned())
                            {
                                criterias = criterias + " and CE.SalRepCode = :salRepCode";
                                parameters.Add("salRepCode", PartyBL.Get(contactListExt.UserId.Value).ExternalRef);
                            }
                            else
                                controlCustomerUdf = false;
                        }
                        if (controlCustomerUdf)
                        {
                            // A positive CityId adds a city condition. A CustomerGroupId of "-1"
                            // means no group filter is applied.
                            if (contactListExt.CityId.Assigned() && contactListExt.CityId > 0)
                                criterias += " and C.CityId = " + contactListExt.CityId;

                            if (contactListExt.CustomerGroupId.Assigned() && contactListExt.CustomerGroupId != "-1")
                            {
                                criterias = criterias + " and CE.CustomerGroup = :customerGroup";
                                parameters.Add("customerGroup", contactListExt.CustomerGroupId);
                            }

                            // Page 1 with a page size of int.MaxValue loads every matching
                            // customer in a single page.
                            PageOf<BELRORA_CustomerExtEntity> customers = CRMCommonDAO.PageOf<BELRORA_CustomerExtEntity>(criterias, parameters, 1, int.MaxValue);

                            foreach (var customer in customers.PageOfResults)
                            {
                                var contactListItem = new ContactListItemEntity();
                                contactListItem.ListId = newContactList.ListId;
                                contactListItem.CustomerId = customer.Customer.Code;
                                contactListItem.Description = customer.Customer.Name;
                                contactListItem.Phone1 = customer.Customer.Phone;
                                contactListItem.Phone2 = customer.Customer.Phone2;
                                // Email falls back from Email to Email2 and then to null. A
                                // customer gets an item only if Phone, Phone2 or the chosen email
                                // is set; for example, one with only Phone2 still gets an item.
                                contactListItem.Email = customer.Customer.Email.Assigned() == true ? customer.Customer.Email : customer.Customer.Email2.Assigned() == true ? customer.Customer.Email2 : null;
                                if (contactListItem.Phone1.Assigned() || contactListItem.Phone2.Assigned() || contactListItem.Email.Assigned())
                                    BaseDAO.Save(contactListItem);
                            }
                        }

                        // The list, its extension and all items commit together. The client then
                        // closes the dialog window and reloads the ContactLists grid.
                        ts.Commit();

                        return JavaScript("dorlevelUiWindow.close(); $net.jgrid(\"ContactLists\").load();");
                    }
                    catch (Exception e)
                    {
                        // An exception rolls back every insert above, and the model is returned as
                        // JSON below.
                        ts.Rollback();
                    }
                }
            }

            return NJson(model);
        }

        public ActionResult EditContactList(int id)
        {
            BELRORA_CompositeContactListDto model = new BELRORA_CompositeContactListDto();
            // The extension is fetched with the same id as the list, which matches how creation
            // copies the list's ListId onto it.
            var list = BaseDAO.Get<ContactListEntity>(id);
            var listExt = BaseDAO.Get<BELRORA_ContactListExtEntity>(id);

            // Both entities are mapped into the composite DTO that the edit view receives.
            model.ContactList = GeneralMapper.GetDto(list, new ContactListDto()) as ContactListDto;
            model.ContactListExt = GeneralMapper.GetDto(listExt, new BELRORA_ContactListExtDto()) as BELRORA_ContactListExtDto;

            return NView(model);
        }

        [HttpPost]
        public ActionResult EditContactlist(BELRORA_CompositeContactListDto model, string mode = "")
        {
            // Handles both the delete and the update posts of the edit form. The method name
            // differs from the GET only in letter case, and ASP.NET MVC matches action names
            // without regard to case.
            using (NTransaction ts = NTransaction.BeginTransaction())
            {
                // controlMessage holds the message that blocks a delete, so the catch block can
                // add it again if an exception occurs.
                string controlMessage = string.Empty;
                try
                {
                    if (mode == "delete")
                    {
                        // A list referenced by any survey assignment group cannot be deleted. A
                        // page size of 1 is enough because only the existence of a row matters.
                        var criterias = "from SurveyTestAssignmentGroupEntity where ContactListId = " + model.ContactList.ListId;
                        PageOf<SurveyTestAssignmentGroupEntity> surveyAssignments = CRMCommonDAO.PageOf<SurveyTestAssignmentGroupEntity>(criterias, null, 1, 1);

                        if (surveyAssignments.PageOfResults.Count() <= 0)
                        {
                            // Items are deleted first, then the list, then its extension. Each is
                            // an HQL delete run through a separate NPersister that commits before
                            // ts commits.
                            string hql = "delete from ContactListItemEntity where ListId = " + model.ContactList.ListId;
                            string hql2 = "delete from ContactListEntity where ListId = " + model.ContactList.ListId;
                            string hql3 = "delete from BELRORA_ContactListExtEntity where ListId = " + model.ContactList.ListId;

                            using (NPersister persister = new NPersister())
                            {
                                persister.CreateQuery(hql).ExecuteUpdate();
                                persister.CreateQuery(hql2).ExecuteUpdate();
                                persister.CreateQuery(hql3).ExecuteUpdate();
                                persister.Commit();
                            }

                            ts.Commit();

                            return JavaScript("dorlevelUiWindow.close(); $net.jgrid(\"ContactLists\").load();");
                        }
                        else
                        {
                            // When assignments exist nothing is deleted; the message is added to
                            // the model, which is returned as JSON.
                            controlMessage = "Bu liste üzerinden anket ataması yapıldığından silinemiyor.";
                            model.AddError(controlMessage);
                        }
                    }
                    else
                    {

                        // The update path checks the sales office the same way creation does.
                        var contactList = model.ContactList;
                        var contactListExt = model.ContactListExt;

                        if (contactListExt.SaleOfficeId.NotAssigned())
                        {
                            model.AddError("Satış Bürosu zorunludur.");
                        }

                        if (model.IsValid)
                        {
                            // The list and its extension are updated with the mapped values, and
                            // an unset or non-positive owner is again replaced by the current
                            // logon's PartyId.
                            var newContactList = GeneralMapper.GetEntity(contactList, new ContactListEntity()) as ContactListEntity;
                            if (newContactList.OwnerId.NotAssigned() || newContactList.OwnerId <= 0)
                            {
                                newContactList.OwnerId = LogonDetail.Current.PartyId;
                            }
                            BaseDAO.Update(newContactList);

                            var newContactListExt = GeneralMapper.GetEntity(contactListExt, new BELRORA_ContactListExtEntity()) as BELRORA_ContactListExtEntity;

                            newContactListExt.ListId = newContactList.ListId;
                            BaseDAO.Update(newContactListExt);

                            //delete from table
                            string hql = "delete from ContactListItemEntity where ListId = " + model.ContactList.ListId;

                            // Every existing item is removed before the customer query runs, so
                            // the list is rebuilt from the current filters rather than merged with
                            // its old items.
                            using (NPersister persister = new NPersister())
                            {
                                persister.CreateQuery(hql).ExecuteUpdate();
                                persister.Commit();
                            }

                            // From here, customer selection and item creation match
                            // NewContactList: the sales office filter, an optional sales rep code
                            // from the user's ExternalRef, city and customer group filters, and
                            // items only for customers with a phone or an email.
                            var criterias = "from BELRORA_CustomerExtEntity CE left join fetch  CE.Customer C where CE.SalesOffice = :saleOffice";
                            var parameters = new Dictionary<string, object>();
                            parameters.Add("saleOffice", contactListExt.SaleOfficeId);
                            bool controlCustomerUdf = true;
                            // As in creation, a chosen user without an ExternalRef skips item
                            // creation, so such an edit leaves the list empty after the delete
                            // above.
                            if (contactListExt.UserId.Assigned() && contactListExt.UserId > 0)
                            {
                                var saleRepInfo = PartyBL.Get(contactListExt.UserId.Value).ExternalRef;
                                if (saleRepInfo.Assigned())
                                {
                                    criterias = criterias + " and CE.SalRepCode = :salRepCode";
                                    parameters.Add("salRepCode", PartyBL.Get(contactListExt.UserId.Value).ExternalRef);
                                }
                                else
                                    controlCustomerUdf = false;
                            }
                            if (controlCustomerUdf)
                            {
                                if (contactListExt.CityId.Assigned() && contactListExt.CityId > 0)
                                    criterias += " and C.CityId = " + contactListExt.CityId;

                                if (contactListExt.CustomerGroupId.Assigned() && contactListExt.CustomerGroupId != "-1")
                                {
                                    criterias = criterias + " and CE.CustomerGroup = :customerGroup";
                                    parameters.Add("customerGroup", contactListExt.CustomerGroupId);
                                }

                                PageOf<BELRORA_CustomerExtEntity> customers = CRMCommonDAO.PageOf<BELRORA_CustomerExtEntity>(criterias, parameters, 1, int.MaxValue);

                                foreach (var customer in customers.PageOfResults)
                                {
                                    var contactListItem = new ContactListItemEntity();
                                    contactListItem.ListId = newContactList.ListId;
                                    contactListItem.CustomerId = customer.Customer.Code;
                                    contactListItem.Description = customer.Customer.Name;
                                    contactListItem.Phone1 = customer.Customer.Phone;
                                    contactListItem.Phone2 = customer.Customer.Phone2;
                                    contactListItem.Email = customer.Customer.Email.Assigned() == true ? customer.Customer.Email : customer.Customer.Email2.Assigned() == true ? customer.Customer.Email2 : null;
                                    if (contactListItem.Phone1.Assigned() || contactListItem.Phone2.Assigned() || contactListItem.Email.Assigned())
                                        BaseDAO.Save(contactListItem);
                                }
                            }

                            // On success the client closes the dialog and reloads the ContactLists
                            // grid, as after creation.
                            ts.Commit();

                            return JavaScript("dorlevelUiWindow.close(); $net.jgrid(\"ContactLists\").load();");
                        }
                    }
                }
                catch (Exception e)
                {
                    // The rollback covers the whole edit, and any stored delete message is added
                    // to the model again.
                    ts.Rollback();

                    if (controlMessage.Assigned())
                        model.AddError(controlMessage);
                }
            }

            // Reached after a blocked delete, a failed sales office check or a caught exception.
            return NJson(model);
        }

        public static SelectList GetSaleAreas()
        {
            // Sales areas are read from BELRORA_EmailEntity rows. RegionCode is the option value and
            // Description is the text.
            Dorlevel.Common.Products.Mvc.NGridCommand<Dorlevel.CRM.Quataza.Entity.BELRORA_EmailEntity> gridCommand = new Dorlevel.Common.Products.Mvc.NGridCommand<BELRORA_EmailEntity>();
            // Page 1 with a page size of int.MaxValue makes the grid command's HQL return every
            // row.
            gridCommand.Page = 1;
            gridCommand.PageSize = int.MaxValue;

            NCriteriaHqlString criteria = gridCommand.GetHqlString<BELRORA_EmailEntity>(); ;
            Dorlevel.Framework.Core.DataAccess.Result.PageOf<BELRORA_EmailEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_EmailEntity>(criteria.Criteria, criteria.Parameters, gridCommand.Page, gridCommand.PageSize);

            return Dorlevel.Framework.Web.Mvc.CRMExtensions.ToNullableSelectList<BELRORA_EmailEntity>(pageOf.PageOfResults.ToList(), "RegionCode", "Description", null, null);
        }

        public static SelectList GetCustomerGroups()
        {
            // Only groups with a non-null Name are listed, all in one page; Code becomes the
            // option value and Name the option text.
            string criteria = "from BELRORA_CustomerGroupEntity where Name is not null";
            Dorlevel.Framework.Core.DataAccess.Result.PageOf<BELRORA_CustomerGroupEntity> pageOf = CRMCommonDAO.PageOf<BELRORA_CustomerGroupEntity>(criteria, null, 1, int.MaxValue);

            return Dorlevel.Framework.Web.Mvc.CRMExtensions.ToNullableSelectList<BELRORA_CustomerGroupEntity>(pageOf.PageOfResults.ToList(), "Code", "Name", null, null);
        }
    }
}
