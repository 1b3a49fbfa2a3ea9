/*
 * Serves the MVC actions for customer complaints: a role-filtered list, create and edit forms,
 * deletion, status changes, a customer lookup for the form, and the notification e-mail. The
 * caller's role is always the first entry of
 * Configurator.AccessConfigurator.GetStrPartyGroupList(). That one string drives list filtering in
 * GetComplaintsForDifferentRoles, record access in CanAccessComplaint and create permission in
 * CheckRole. A complaint is stored as a pair: the complaint row is saved first, and the product
 * row is then keyed by the ComplaintId that save returns. Most actions that take a complaint id
 * call CanAccessComplaint first and answer 404 when it fails. Mail text and recipients are built
 * by the static SendEMail, which SendEmailToParty reaches after working out the edit link.
 */
namespace Dorlevel.CRM.Quataza.Controllers
{
    using Dorlevel.CRM.DataAccess;
    using Dorlevel.CRM.Entity;
    using Dorlevel.CRM.Resource;
    using Dorlevel.CRM.Web.Mvc;
    using Dorlevel.CRM.Quataza.BLL;
    using Dorlevel.CRM.Quataza.DataAccess;
    using Dorlevel.CRM.Quataza.Entity;
    using Dorlevel.CRM.Quataza.Web;
    using Dorlevel.Framework.Core.DataAccess.Criteria;
    using Dorlevel.Framework.Core.DataAccess.Result;
    using Dorlevel.Framework.Persister;
    using Dorlevel.Framework.Types;
    using Dorlevel.Framework.Utils.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;

    /// <summary>
    /// Holds no instance state; each action reads the current user through LogonDetail or
    /// WLogonDetail and reloads what it needs through the DAOs.
    /// </summary>
    public class CustomerComplaintController : CRMController
    {
        #region Complaint
        /// <summary>
        /// Only fills ViewBag for the page: the create flag from CheckRole and the raw role string.
        /// ProductManagers is set to null because this view gets no dropdown.
        /// </summary>
        public ActionResult Index()
        {
            // Naming Of Complaint Constants
            var partyGroupList = Configurator.AccessConfigurator.GetStrPartyGroupList();
            // Indexing [0] throws if the user belongs to no group. A user in several groups is
            // judged only by whichever group comes first.
            var role = partyGroupList[0];

            ViewBag.NewRecordPermission = CheckRole();
            ViewBag.RoleOfUser = role;

            ViewBag.ProductManagers = null;

            return View();
        }

        /// <summary>
        /// Builds the HQL text by hand and pages it. For a "Ürün Yöneticisi" user it becomes "from
        /// BELRORA_ComplaintWithProductEntity where &lt;ProductManagerId = param&gt; order by
        /// InsertDate desc". A "Pazarlama" user gets no where clause and so sees every complaint.
        /// Every other role is limited to rows whose InsertUserId is its own party.
        /// </summary>
        public ActionResult GetComplaintsForDifferentRoles(int page = 1, int pageSize = 10)
        {
            var partyId = WLogonDetail.Current.PartyId;

            // Naming Of Complaint Constants
            var partyGroupList = Configurator.AccessConfigurator.GetStrPartyGroupList();
            var role = partyGroupList[0];

            var condition = "from BELRORA_ComplaintWithProductEntity ";

            NCriteria criteria = new NCriteria();
            // The new instance is thrown away at once. criteria stays null unless a role branch
            // sets it, and the Assigned() check below is what tells the filtered case from the
            // unfiltered one.
            criteria = null;
            NOrder order = new NOrder("InsertDate", NOrderDir.Desc);

            NCriteriaHqlString hqlString = new NCriteriaHqlString();
            // Same pattern: hqlString stays null unless a criteria exists, and the later
            // NotAssigned() branch picks the overload on that.
            hqlString = null;

            if (role == "Ürün Yöneticisi")
            {
                condition += "where ";
                criteria = new NCriteria("ProductManagerId", NCrType.Equal, partyId);
            }
            else if (role != "Pazarlama")
            {
                condition += " where ";
                criteria = new NCriteria("InsertUserId", NCrType.Equal, partyId);
            }

            if (criteria.Assigned())
            {
                // GetHqlString returns both the HQL fragment and its parameter set. The party id
                // is therefore bound as a parameter, not pasted into the string.
                hqlString = criteria.GetHqlString();
            }

            if (hqlString.Assigned())
                condition += hqlString.Criteria;

            // The ordering is appended after any where clause, so newest complaints come first in
            // every role.
            condition += " order by " + order.ToString();

            PageOf<BELRORA_ComplaintWithProductEntity> records = null;
            // With no filter there are no parameters, so null is passed instead of a parameter
            // set.
            if (hqlString.NotAssigned())
            {
                records = Dorlevel.CRM.DataAccess.CRMCommonDAO.PageOf<BELRORA_ComplaintWithProductEntity>(condition, null,
                                                                                                    page, pageSize);
            }
            else
            {
                records = Dorlevel.CRM.DataAccess.CRMCommonDAO.PageOf<BELRORA_ComplaintWithProductEntity>(
                                                                                    condition,
                                                                                    hqlString.Parameters,
                                                                                    page, pageSize);
            }

            // Returns only the partial view holding one page of records, not the full page.
            return View("_CustomerComplaintRecords", records);
        }

        #region New Complaint

        /// <summary>
        /// Prefills a blank composite for the create form: the current user's party becomes the
        /// complaint's party, status starts as new, and the role string is stored on the complaint.
        /// </summary>
        public ActionResult NewCustomerComplaint()
        {
            BELRORA_CompositeComplaintEntity complaint = new BELRORA_CompositeComplaintEntity();
            BELRORA_ComplaintEntity comp = new BELRORA_ComplaintEntity();
            var currentParty = Dorlevel.Framework.Core.DataAccess.BaseDAO.
                Get<PartyEntity>(Dorlevel.CRM.Lib.LogonDetail.Current.PartyId);
            comp.PartyId = Dorlevel.CRM.Lib.LogonDetail.Current.PartyId;
            comp.Party = currentParty;
            comp.Status = BELRORA_ComplaintStatusEnum.BELRORANew;
            complaint.BELRORA_Complaint = comp;

            // Naming Of Complaint Constants
            var partyGroupList = Configurator.AccessConfigurator.GetStrPartyGroupList();
            var role = partyGroupList[0];
            complaint.BELRORA_Complaint.Role = role;
            
            // The list built here starts with a placeholder whose UserId is -1; the POST action
            // rejects that value.
            var productManagers = GetProductManagers();
            ViewBag.ProductManagers = productManagers;

            ViewBag.NewRecordPermission = CheckRole();

            return View(complaint);
        }

        [HttpPost]
        public ActionResult NewCustomerComplaint(BELRORA_CompositeComplaintEntity complaint)
        {
            // These keys are dropped from ModelState so the product row's server-filled fields
            // cannot block validation. ComplaintId and ProductId are assigned further down, after
            // the complaint is saved.
            ModelState.Remove("BELRORA_CompProd.ProductId");
            ModelState.Remove("BELRORA_CompProd.Product.ProductShortName");
            ModelState.Remove("BELRORA_CompProd.ComplaintId");

            // -1 is the UserId of the placeholder entry that GetProductManagers inserts when
            // fromEdit is false. It means no product manager was chosen.
            if (complaint.BELRORA_Complaint.ProductManagerId == -1)
            {
                ModelState.AddModelError("", "Lütfen ürün yöneticisini seçiniz.");
            }

            // A Code of 0 and an unassigned Code both count as "no product selected".
            if (complaint.BELRORA_CompProd.Product.Code == 0 || complaint.BELRORA_CompProd.Product.Code.NotAssigned())
            {
                ModelState.AddModelError("", "Lütfen ürün seçiniz.");
            }

            BELRORA_ComplaintEntity belroraComplaintEntity;
            BELRORA_ComplaintProductEntity belroraComplaintProductEntity;

            // The order below matters. SaveComplaint must run first because its returned
            // ComplaintId is what links the product row to the complaint.
            if (ModelState.IsValid)
            {
                complaint.BELRORA_Complaint.ComplaintDate = DateTime.Now;

                belroraComplaintEntity = WCustomerComplaintDAO.SaveComplaint(complaint.BELRORA_Complaint);

                complaint.BELRORA_CompProd.ComplaintId = belroraComplaintEntity.ComplaintId;
                complaint.BELRORA_CompProd.ProductId = complaint.BELRORA_CompProd.Product.Code;
                belroraComplaintProductEntity = WCustomerComplaintDAO.SaveProductOfComplaint(complaint.BELRORA_CompProd);
                // The saved product entity replaces the posted one, so the mail is built from what
                // was persisted.
                complaint.BELRORA_CompProd = belroraComplaintProductEntity;

                // Passing a null request with fromWebServer false makes SendEMail build the link
                // from this controller's Url helper. It also selects the "new complaint" wording.
                // The empty returnVal is not read in that branch.
                SendEmailToParty(complaint, null, string.Empty, false);

                return RedirectToAction("Index", "../Quataza/CustomerComplaint");
            }
                // If one of the models is not valid, it will return back to the view.
            else
            {
                // On a failed post the dropdown, create flag and Party are rebuilt here rather
                // than taken from the posted form, so the view can render again.
                var productManagers = GetProductManagers();
                ViewBag.ProductManagers = productManagers;

                ViewBag.NewRecordPermission = CheckRole();
                var currentParty = Dorlevel.Framework.Core.DataAccess.BaseDAO.
                                Get<PartyEntity>(Dorlevel.CRM.Lib.LogonDetail.Current.PartyId);
                complaint.BELRORA_Complaint.Party = currentParty;

                return View(complaint);
            }
        }

        #endregion
        #region Edit Complaint

        /// <summary>
        /// Answers 404 both for a missing record and for one the caller may not see, so the two
        /// cases look alike. It then loads the complaint and its single product row into a
        /// composite.
        /// </summary>
        public ActionResult EditCustomerComplaint(int complaintId)
        {
            if (!CanAccessComplaint(complaintId))
                return HttpNotFound();
            BELRORA_CompositeComplaintEntity complaint = new BELRORA_CompositeComplaintEntity();
            BELRORA_ComplaintEntity comp = Dorlevel.Framework.Core.DataAccess.BaseDAO.Get<BELRORA_ComplaintEntity>(complaintId);
            complaint.BELRORA_Complaint = comp;
            BELRORA_ComplaintProductEntity compProd = WCustomerComplaintDAO.GetProductOfComplaint(complaintId);
            complaint.BELRORA_CompProd = compProd;

            // fromEdit true leaves out the -1 placeholder, so the list holds only real product
            // managers.
            var productManagers = GetProductManagers(complaint.BELRORA_Complaint.ProductManagerId, true);
            ViewBag.ProductManagers = productManagers;

            // Naming Of Complaint Constants
            var partyGroupList = Configurator.AccessConfigurator.GetStrPartyGroupList();
            var role = partyGroupList[0];
            // Here the role goes to ViewBag.Role, while Index stores it as ViewBag.RoleOfUser.
            ViewBag.Role = role;

            ViewBag.NewRecordPermission = CheckRole();

            return View(complaint);
        }

        [HttpPost]
        public ActionResult EditCustomerComplaint(BELRORA_CompositeComplaintEntity complaint, string mode = "")
        {
            // Access is decided from the stored record found by the posted ComplaintId, not from
            // other posted fields.
            if (!CanAccessComplaint(complaint.BELRORA_Complaint.ComplaintId))
                return HttpNotFound();
            if (ModelState.IsValid)
            {
                if (mode == "delete")
                {
                    // A false result is turned into a model error and the edit form is shown again
                    // with its ViewBag data rebuilt.
                    bool deleted = WCustomerComplaintDAO.DeleteComplaint(complaint);
                    if (deleted == true)
                    {
                        AddWarningNotification("Silme işlemi başarılı");

                        return RedirectToAction("Index", "../Quataza/CustomerComplaint");
                    }
                    else
                    {
                        ModelState.AddModelError("", "Bağlı kayıt bulunduğundan silinemiyor.");

                        ViewBag.ProductManagers = GetProductManagers();
                        ViewBag.NewRecordPermission = CheckRole();
                        var currentParty = Dorlevel.Framework.Core.DataAccess.BaseDAO.
                                            Get<PartyEntity>(Dorlevel.CRM.Lib.LogonDetail.Current.PartyId);
                        complaint.BELRORA_Complaint.Party = currentParty;

                        return View(complaint);
                    }
                }
                else
                {
                    // The posted composite is saved as sent, with the complaint and product row
                    // together.
                    WCustomerComplaintDAO.UpdateCustomerComplaint(complaint);

                    return RedirectToAction("Index", "../Quataza/CustomerComplaint");
                }
            }
            else
            {
                // Validation failure rebuilds the same ViewBag data and Party as the failed-delete
                // path above.
                ViewBag.ProductManagers = GetProductManagers();
                ViewBag.NewRecordPermission = CheckRole();
                var currentParty = Dorlevel.Framework.Core.DataAccess.BaseDAO.
                                            Get<PartyEntity>(Dorlevel.CRM.Lib.LogonDetail.Current.PartyId);
                complaint.BELRORA_Complaint.Party = currentParty;
                return View(complaint);
            }
        }
        #endregion
        #region Delete Complaint

        /// <summary>
        /// Does the same deletion as the "delete" mode of EditCustomerComplaint. On failure it
        /// redirects back to the edit action with the complaint id as a route value.
        /// </summary>
        [HttpPost]
        public ActionResult DeleteComplaint(BELRORA_CompositeComplaintEntity complaint)
        {
            if (!CanAccessComplaint(complaint.BELRORA_Complaint.ComplaintId))
                return HttpNotFound();
            bool deleted = WCustomerComplaintDAO.DeleteComplaint(complaint);
            if (deleted == true)
            {
                AddWarningNotification("Silme işlemi başarılı.");
                return RedirectToAction("Index", "../Quataza/CustomerComplaint");
            }
            else
            {
                ModelState.AddModelError("", "Bağlı kayıt bulunduğundan silinemiyor.");
                return RedirectToAction("EditCustomerComplaint?", "../Quataza/CustomerComplaint",
                    new { complaintId = complaint.BELRORA_Complaint.ComplaintId });
            }
        }

        [HttpPost]
        public ActionResult CancelComplaint(BELRORA_CompositeComplaintEntity contact)
        {
            // Ignores the posted model and returns a script that calls the client-side
            // ContactOperationCompleted function.
            return JavaScript("ContactOperationCompleted();");
        }
        
        #endregion
        #region New Controllers

        #region Set Mobile and Address

        /// <summary>
        /// JSON lookup for the complaint form, allowed over GET. A known positive id yields the
        /// customer's phone and first address line, with Found true. A null or non-positive id
        /// yields empty strings with Found false.
        /// </summary>
        public ActionResult SetCustomerInformation(int?customerId)
        {
            if (customerId.Assigned())
            { 
                // The customerId > 0 comparison is already false for a null nullable int, so
                // HasValue adds nothing to the outcome.
                if(customerId > 0 && customerId.HasValue)
                {
                    var customer = Dorlevel.Framework.Core.DataAccess.BaseDAO
                                    .Get<CustomerSimpleEntity>(customerId);

                    string mobile = "";
                    string address = "";

                    if (customer.Phone.Assigned())
                    {
                        // Phone and address default to empty strings when the customer has none,
                        // so the JSON fields are never null.
                        mobile = customer.Phone;
                    }

                    if (customer.Address1.Assigned())
                    {
                        address = customer.Address1.Line1;
                    }

                    return Json(new { Mobile = mobile, Address = address, Found = true }, JsonRequestBehavior.AllowGet);
                }
            }

            return Json(new { Mobile = "", Address = "", Found = false }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region Send To QualitySW

        /// <summary>
        /// Sets the posted complaint to the examining status and saves the posted composite as is,
        /// then redirects to the list.
        /// </summary>
        public ActionResult SendComplaintToQualitySW(BELRORA_CompositeComplaintEntity complaint)
        {
            if (!CanAccessComplaint(complaint.BELRORA_Complaint.ComplaintId))
                return HttpNotFound();
            complaint.BELRORA_Complaint.Status = BELRORA_ComplaintStatusEnum.BELRORAExamining;
            WCustomerComplaintDAO.UpdateCustomerComplaint(complaint);
            AddWarningNotification("Şikayet kalite yazılıma gönderildi.");

            return RedirectToAction("Index", "../Quataza/CustomerComplaint");
        }

        #endregion

        #region Set Ended Or Rejected Status

        /// <summary>
        /// Reloads the complaint and its product row by id and closes it. A Result of
        /// BELRORANoProblemWithProduct2 becomes Rejected, and any other Result,
        /// BELRORAProblemWithProduct3 for example, becomes Ended. In both cases the close date is
        /// set to now and the given decision text is stored before saving. The updated composite is
        /// returned to the caller.
        /// </summary>
        public BELRORA_CompositeComplaintEntity SetStatusOfComplaint(int complaintId, string decision)
        {
            BELRORA_ComplaintEntity complaintEntity = Dorlevel.Framework.Core.DataAccess.BaseDAO
                                                    .Get<BELRORA_ComplaintEntity>(complaintId);

            BELRORA_CompositeComplaintEntity complaint = new BELRORA_CompositeComplaintEntity();
            complaint.BELRORA_Complaint = complaintEntity;

            BELRORA_ComplaintProductEntity compProd = WCustomerComplaintDAO.GetProductOfComplaint(complaintId);
            complaint.BELRORA_CompProd = compProd;

            if (complaintEntity.Result == BELRORA_ComplaintResultEnum.BELRORANoProblemWithProduct2)
            {
                complaintEntity.Status = BELRORA_ComplaintStatusEnum.BELRORARejected;
            }
            else
            {
                complaintEntity.Status = BELRORA_ComplaintStatusEnum.BELRORAEnded;
            }
            complaintEntity.ComplaintCloseDate = DateTime.Now;
            complaintEntity.Decision = decision;

            WCustomerComplaintDAO.UpdateCustomerComplaint(complaint);

            return complaint;
        }

        #endregion

        #region Create New ProductExterminationReturn

        /// <summary>
        /// Starts the follow-up that the complaint's Result calls for and returns a fixed label for
        /// it. BELRORAProblemWithProduct3 creates an extermination record.
        /// BELRORAProblemWithProduct4 or 5 creates a return record that carries the product row's
        /// color and production date. Any other result creates nothing and returns an empty string.
        /// </summary>
        public string ProductResultOfComplaint(int compId)
        {
            BELRORA_ComplaintWithProductEntity complaint = Dorlevel.Framework.Core.DataAccess.BaseDAO
                        .Get<BELRORA_ComplaintWithProductEntity>(compId);
            var returnVal = string.Empty;

            if (complaint.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct3)
            {
                ProductExterminationReturnDAO.CreateNewProductExtermination(compId, complaint.CustomerId.ToInt(),
                                                                            complaint.Product.ProductId);
                returnVal = "Üründe Sorun Var - İmha Edilecek";
                return returnVal;
            }
            else if (complaint.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct4
                        || complaint.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct5)
            {
                // The query finds the single product row for this complaint and product pair; both
                // values are bound as named parameters.
                string hql = @"from BELRORA_ComplaintProductEntity where ComplaintId = :ComplaintId and ProductId = :ProductId ";

                var unique = new object();
                // The persister is disposed as soon as the query has run; only the loaded entity
                // is used afterwards.
                using (var persister = new NPersister())
                {
                    unique = persister.CreateQuery(hql)
                                      .SetParameter("ComplaintId", compId)
                                      .SetParameter("ProductId", complaint.ProductId)
                                      .UniqueResult();
                }

                BELRORA_ComplaintProductEntity compProd = (BELRORA_ComplaintProductEntity)unique;
                ProductExterminationReturnDAO.CreateNewProductReturn(compId, complaint.CustomerId.ToInt(),
                                                                     complaint.ProductId,
                                                                     compProd.Color, compProd.ProductionDate);

                returnVal = "Üründe Sorun Var - İade Alınacak";
                return returnVal;
            }
            return returnVal;
        }

        #endregion

        #region Send E-Mail To The Party Which Has The Complaint

        /// <summary>
        /// Builds the relative edit link and hands off to SendEMail with this controller's Url
        /// helper. With application name "App" and complaint id 57, editUrl becomes
        /// "/App/Quataza/CustomerComplaint/EditCustomerComplaint?complaintId=57". With no setting
        /// it is the same path without the "/App" prefix.
        /// </summary>
        public void SendEmailToParty(BELRORA_CompositeComplaintEntity complaint, HttpRequest request, string returnVal, bool fromWebServer = true)
        {
            PartyEntity party = PartyDAO.GetPartyById(complaint.BELRORA_Complaint.PartyId.ToInt());
            var editUrl = string.Empty;
            var applicationName = NAppSettings.ReadSetting<string>("NetCRMApplicationName", null);
            
            if (applicationName.Assigned())
                editUrl += "/" + applicationName;

            editUrl += "/Quataza/CustomerComplaint/EditCustomerComplaint?complaintId=" + complaint.BELRORA_Complaint.ComplaintId;

            SendEMail(complaint, request, party, editUrl, returnVal, fromWebServer, Url);
        }

        /// <summary>
        /// Recipients are the given party, the product manager and every member of the "Pazarlama"
        /// group. Cc is the product manager plus any configured CC list for the party. The HTML
        /// body gives the complaint fields and an absolute link to the edit page, and sending is
        /// delegated to HomeController.SendMail, whose result is returned.
        /// </summary>
        public static Dorlevel.CRM.Lib.CRMNotificationResult SendEMail(BELRORA_CompositeComplaintEntity complaint, HttpRequest request, 
            PartyEntity sentParty, string editUrl, string returnVal, 
            bool fromWebServer = true, UrlHelper urlHelper = null)
        {
            ProductSimpleEntity product = complaint.BELRORA_CompProd.Product;
            CustomerSimpleEntity customer = complaint.BELRORA_Complaint.Customer;
            PartyEntity productManager = Dorlevel.Framework.Core.DataAccess.BaseDAO.
                                          Get<PartyEntity>(complaint.BELRORA_Complaint.ProductManagerId);

            // The two addresses are joined with ";". TrimEndOfSentence only strips trailing
            // commas, so it changes this string only when the last address itself ends with ",".
            string recepientMail = sentParty.EmailForMailBox + ";" + productManager.EmailForMailBox;
            recepientMail = TrimEndOfSentence(recepientMail);

            // Get parties from Pazarlama group
            // and send mail to them, too.
            var emailProps = 
                Configurator.AccessConfigurator.GetGroupParties
                             ("Pazarlama")
                             .Select(p => p.User).ToList();
            // Each marketing member's address is appended with ";". Duplicates are not removed, so
            // a person in both lists is listed twice.
            foreach (var user in emailProps)
            {
                recepientMail += ";" + user.EmailForMailBox;
            }
            recepientMail = TrimEndOfSentence(recepientMail);

            var account = CRM.Lib.LogonDetail.Current.Account;
            MailMessageEntity message = new MailMessageEntity();
            message.Header = @"Müşteri Şikayet";
            message.PartyId = CRM.Lib.LogonDetail.Current.PartyId;
            message.SenderMail = account.EmailForMailBox;
            message.RecepientMail = recepientMail;

            // The cc list starts with the product manager's address, so the manager appears as
            // both recipient and cc. With configured CC text "A;B;", cc becomes "<manager>;A;B;"
            // and the TrimEnd below turns it into "<manager>;A;B".
            var cc = productManager.EmailForMailBox;
            var ccMail = new CCMailEntity();
            var tempCCMail = CCMailDAO.GetCCMail(sentParty.Code, ObjectTypeCCMailEnum.ComplaintParty);
            if (tempCCMail != null)
            {
                if (tempCCMail.CCMails.Assigned())
                {
                    ccMail.CCMails = tempCCMail.CCMails;
                    cc += ";" + ccMail.CCMails;
                    if (cc.EndsWith(";"))
                        cc = cc.TrimEnd(';');
                }
                message.Cc = cc;
            }
            else
            {
                message.Cc = cc;
            }

            var url = string.Empty;
            if (fromWebServer)
            {
                var uriAddress = request.Url;
                url = string.Format("{0}://{1}{2}{3}",
                          uriAddress.Scheme, uriAddress.Authority,
                          uriAddress.IsDefaultPort && request.UrlReferrer != null ? ":" + request.UrlReferrer.Port : null, editUrl);
            }
            else 
            {
                var currentRequest = urlHelper.RequestContext.HttpContext.Request;
                var uriAddress = currentRequest.Url;
                url = string.Format("{0}://{1}{2}{3}",
                          uriAddress.Scheme, uriAddress.Authority,
                          uriAddress.IsDefaultPort && currentRequest.UrlReferrer != null ? ":" + currentRequest.UrlReferrer.Port : null, editUrl);
            }

            // fromWebServer true selects the "result returned" wording, with returnVal included
            // only when it is set. False selects the "new complaint entered" wording used by
            // NewCustomerComplaint.
            if (fromWebServer)
            {
                if (returnVal.Assigned())
                {
                    message.Context = "<html><body>" + sentParty.NameSurname + ", girmiş olduğunuz müşteri şikayetinin sonucu Kalite" +
                            " Yazılımdan " + returnVal + " olarak dönmüştür." + " <br> " + " <br>";
                }
                else
                {
                    message.Context = "<html><body>" + sentParty.NameSurname + ", girmiş olduğunuz müşteri şikayetinin sonucu Kalite" +
                            " Yazılımdan dönmüştür." + " <br> " + " <br>";
                }
            }
            else
            {
                message.Context = "<html><body>" + sentParty.NameSurname + ", yeni bir müşteri şikayeti girmiştir" + "<br> " + " <br>";
            }

            // Without a customer the company line is still written, only with an empty value.
            if (customer.NotAssigned())
            {
                message.Context +=  LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRM.CompanyCode) + @": " + "<br>";
            }
            else
            {
                message.Context +=  LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRM.CompanyCode) + @": " + customer.Name +
                                    "<br>";
            }
            // The remaining lines always follow in this order: product description, assigned
            // party, translated status, translated result, decision, product manager name, and
            // finally the link. The link also closes the html and body tags opened above.
            message.Context +=  LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRM.ProductCode) + @": " + product.Description + " <br>" +
                                LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRMCustomization.AssignedPartyHeader) + @": " + sentParty.Name + "<br>" +
                                LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRMCustomization.Status) + @": " + LangTranslator.CrmLangTranslate(complaint.BELRORA_Complaint.Status)
                                + "<br>" + LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRMCustomization.ResultOfComplaint) + @": "
                                + LangTranslator.CrmLangTranslate(complaint.BELRORA_Complaint.Result) + "<br>" +
                                LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRMCustomization.Decision) + @": " + complaint.BELRORA_Complaint.Decision + "<br>" +
                                LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRMCustomization.ProductManagerHeader) + @": " + productManager.Name + "<br>" +
                                "<a href=\"" + url + "\">" +  LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRM.ClickHere) + "</a></body></html>";

            // A HomeController is created only to reuse its SendMail method; the sender account is
            // the logged-on user's account.
            var homeController = new Dorlevel.CRM.Common.Controllers.HomeController();

            return homeController.SendMail(
                         LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRM.ComplaintOfCustomer),
                         message, null, account, null);
        }
        #endregion
        #region Get Product Managers

        /// <summary>
        /// Builds the dropdown from the members of the "Ürün Yöneticisi" group, using UserId as the
        /// value and User.Name as the text. Unless fromEdit is true, a translated default entry
        /// with UserId -1 is put first. NewCustomerComplaint's POST rejects that -1 entry.
        /// </summary>
        public SelectList GetProductManagers(int? userId = null, bool fromEdit = false)
        {
            var productManagers = 
                Configurator.AccessConfigurator.GetGroupParties
                             ("Ürün Yöneticisi");

            if (!fromEdit)
                productManagers.Insert(0, new CRM.Entity.PartyUserEntity { UserId = -1, 
                    User = new PartyEntity { Name = LangTranslator.CrmLangTranslate(Dorlevel.CRM.Resource.LangCRM.DefaultCode) } });

            var listOfProductManagers = new SelectList(productManagers, "UserId", "User.Name");

            return listOfProductManagers;
        }
        #endregion
        #region Trimming Last Zero-Comma

        /// <summary>
        /// TrimEnd removes every trailing comma, not just one: "a,b,," becomes "a,b". Other
        /// trailing characters are left alone, and a null sentence throws on EndsWith.
        /// </summary>
        public static string TrimEndOfSentence(string sentence)
        {
            if (sentence.EndsWith(","))
            {
                sentence = sentence.TrimEnd(',');
            }
            return sentence;
        }
        #endregion
        #region Reject Or Close Complaint
        /// <summary>
        /// Only the posted ComplaintId is used. The record is reloaded so that no other posted
        /// field overwrites stored data, then set to Rejected and saved.
        /// </summary>
        public ActionResult RejectComplaint(BELRORA_ComplaintEntity complaint)
        {
            if (!CanAccessComplaint(complaint.ComplaintId))
                return HttpNotFound();
            complaint = Dorlevel.Framework.Core.DataAccess.BaseDAO.Get<BELRORA_ComplaintEntity>(complaint.ComplaintId);
            complaint.Status = BELRORA_ComplaintStatusEnum.BELRORARejected;
            Dorlevel.Framework.Core.DataAccess.BaseDAO.Update(complaint);
            AddWarningNotification("Müşteri şikayeti reddedildi.");
            return RedirectToAction("Index", "../Quataza/CustomerComplaint");
        }
        
        /// <summary>
        /// Same reload-and-save pattern as RejectComplaint, but the status becomes Closed.
        /// </summary>
        public ActionResult CloseCustomerComplaint(BELRORA_ComplaintEntity complaint)
        {
            if (!CanAccessComplaint(complaint.ComplaintId))
                return HttpNotFound();
            complaint = Dorlevel.Framework.Core.DataAccess.BaseDAO.Get<BELRORA_ComplaintEntity>(complaint.ComplaintId);
            complaint.Status = BELRORA_ComplaintStatusEnum.BELRORAClosed;
            Dorlevel.Framework.Core.DataAccess.BaseDAO.Update(complaint);
            AddWarningNotification("Müşteri şikayeti kapatıldı.");
            return RedirectToAction("Index", "../Quataza/CustomerComplaint");
        }
        #endregion

        #region Approve or Reject Multi Complaints

        
        /// <summary>
        /// Each entry flagged Selected is reloaded by id, set to the examining status and saved.
        /// The success notice appears only if at least one entry was selected. An empty list or no
        /// selection simply redirects.
        /// </summary>
        [HttpPost]
        public ActionResult ApproveSelectedComplaints(List<BELRORA_ComplaintWithProductEntity> entities)
        {
            var allNotSelected = true;

            foreach (var complaint in entities)
            {
                if (complaint.Selected == true)
                {
                    var complaintEntity = Dorlevel.Framework.Core.DataAccess.BaseDAO.
                                          Get<BELRORA_ComplaintEntity>(complaint.ComplaintId);

                    complaintEntity.Status = BELRORA_ComplaintStatusEnum.BELRORAExamining;
                    Dorlevel.Framework.Core.DataAccess.BaseDAO.Update(complaintEntity);

                    allNotSelected = false;
                }
            }

            if (!allNotSelected)
            {
                AddWarningNotification("Seçilen şikayetler onaylandı.");
            }

            return RedirectToAction("Index", "../Quataza/CustomerComplaint");
        }

        /// <summary>
        /// Mirrors ApproveSelectedComplaints but sets each selected complaint to Rejected.
        /// </summary>
        [HttpPost]
        public ActionResult RejectSelectedComplaints(List<BELRORA_ComplaintWithProductEntity> entities)
        {
            var allNotSelected = true;

            foreach (var complaint in entities)
            {
                if (complaint.Selected == true)
                {
                    var complaintEntity = Dorlevel.Framework.Core.DataAccess.BaseDAO.
                                          Get<BELRORA_ComplaintEntity>(complaint.ComplaintId);

                    complaintEntity.Status = BELRORA_ComplaintStatusEnum.BELRORARejected;
                    Dorlevel.Framework.Core.DataAccess.BaseDAO.Update(complaintEntity);

                    allNotSelected = false;
                }
            }

            if (!allNotSelected)
            {
                AddWarningNotification("Seçilen şikayetler reddedildi.");
            }

            return RedirectToAction("Index", "../Quataza/CustomerComplaint");
        }
        #endregion
        /// <summary>
        /// Returns false when no record exists for the id. "Pazarlama" may open any complaint,
        /// "Ürün Yöneticisi" only those where it is the ProductManagerId, and every other role only
        /// those it inserted. These are the same three rules GetComplaintsForDifferentRoles uses to
        /// filter the list.
        /// </summary>
        internal static bool CanAccessComplaint(int? complaintId)
        {
            var record = Dorlevel.Framework.Core.DataAccess.BaseDAO.Get<BELRORA_ComplaintWithProductEntity>(complaintId);
            if (record == null)
                return false;
            var role = Configurator.AccessConfigurator.GetStrPartyGroupList()[0];
            var partyId = WLogonDetail.Current.PartyId;
            if (role == "Pazarlama")
                return true;
            if (role == "Ürün Yöneticisi")
                return record.ProductManagerId == partyId;
            return record.InsertUserId == partyId;
        }
        /// <summary>
        /// Any role string outside the three listed below also yields false, so a new group name
        /// must be added here before its members can create complaints.
        /// </summary>
        public static bool CheckRole()
        {
            // If the role is not "Ürün Yöneticisi" or "Pazarlama" means is valid to create new record
            // Naming Of Complaint Constants
            var partyGroupList = Configurator.AccessConfigurator.GetStrPartyGroupList();
            var role = partyGroupList[0];

            if (role == "Satış Temsilcisi"
                        || role == "Uygulama Ustası"
                        || role == "Satış Bölge Müdürü")
            {
                return true;
            }
            else
                return false;
        }
        #endregion

        #endregion

    }
}
