/*
 * MVC controller for customer complaints: it lists them in a paged grid, creates and edits them,
 * changes their status singly or in bulk, and sends notification mail. A user's first party group
 * decides what they see in the grid and whether they may add records, via CheckRole. NewComplaint
 * and EditComplaint save the complaint row first and then its product row, both inside one
 * NTransaction. SetStatusOfComplaint and ProductResultOfComplaint map a complaint's Result to
 * follow-up records. SendMail builds the HTML notice and sends it over the logged-on account's
 * SMTP settings.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Resource;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Business;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Framework.Web.Configuration;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.BLL;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Business;
using Dorlevel.Framework.Mail.Common;
using Dorlevel.Framework.Mail;
using Dorlevel.Framework.Core.Web.Mvc;
using Dorlevel.CRM.Dto;
using Dorlevel.Framework.Core.DataAccess.Result;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class CustomerComplaint2Controller : Dorlevel.CRM.Web.Mvc.CRM2Controller
    {
        // GET: /CustomerComplaint2/
        public ActionResult Index()
        {
            // The view uses this flag to decide whether the new-record action is offered. The flag
            // is true only for the three group names listed in CheckRole.
            ViewBag.NewRecordPermission = CheckRole();

            // The product manager list is left null on the index page. It is filled only by
            // NewComplaint, which renders the editing form.
            ViewBag.ProductManagers = null;

            return View();
        }

        public ActionResult ListComplaints()
        {
            return NView();
        }

        public ActionResult _GetComplaints(NGridCommand command)
        {
            // The bound command is replaced by one parsed from the raw query string, so paging,
            // sorting and filtering come only from the grid's URL parameters.
            command = NGridCommand.Parse(Request.QueryString);
            int userId = WLogonDetail.Current.PartyId;  
            var groups = AccessConfigurator.GetStrPartyGroupList();

            // Only the first group of the user is considered, so the list must not be empty. A
            // user in several groups is judged by whichever group comes first.
            string groupName = groups[0];
            
            // Members of the group that GetProductManagers lists see only complaints assigned to
            // them. Members of the group that SendMail always notifies see every complaint.
            // Everyone else sees only the complaints they inserted.
            if (groupName == "Ürün Yöneticisi")
            {
                command.AddFilter("ProductManagerId", NFilterOperator.IsEqualTo, userId);
            }
            else if (groupName != "Pazarlama")
            {
                command.AddFilter("InsertUserId", NFilterOperator.IsEqualTo, userId);
            }   

            // A default newest-first order is added only when the grid sent no sort, so a
            // user-chosen sort is kept.
            if (command.SortDescriptors.Count == 0)
            {
                command.AddSort("InsertDate", NSortDirection.Descending);
            }

            NCriteriaHqlString query = command.GetHqlString<BELRORA_ComplaintWithProductEntity>();
            // The HQL criteria and parameters built from the command are paged with the grid's
            // page number and page size.
            PageOf<BELRORA_ComplaintWithProductEntity> vehicle = CRMCommonDAO.PageOf<BELRORA_ComplaintWithProductEntity>(query.Criteria,
             query.Parameters, command.Page, command.PageSize);
            return NJson(vehicle.ToDataOf(false));
        }

        public ActionResult NewComplaint()
        {
            BELRORA_CompositeComplaintEntity comp = new BELRORA_CompositeComplaintEntity();
            BELRORA_ComplaintEntity complaint = new BELRORA_ComplaintEntity();
          
            // The new complaint starts out owned by the logged-on party and in the New status. The
            // view therefore shows the sender already filled in.
            PartyEntity user = BaseDAO.Get<PartyEntity>(LogonDetail.Current.PartyId);
            complaint.PartyId = LogonDetail.Current.PartyId;
            complaint.Party = user;
            complaint.Status = BELRORA_ComplaintStatusEnum.BELRORANew;
            comp.BELRORA_Complaint = complaint;

            var groups = AccessConfigurator.GetStrPartyGroupList();

            string groupName = groups[0];
            // The first group name is stored on the complaint as its Role. The form can then adapt
            // to the creator's group.
            comp.BELRORA_Complaint.Role = groupName;
            
            ViewBag.ProductManagers = GetProductManagers();
            ViewBag.NewRecordPermission = CheckRole();
            return NView(comp);
        }

        [HttpPost]
        public ActionResult NewComplaint(BELRORA_CompositeComplaintEntity model)
        {
            BELRORA_CompositeComplaintDto dto = new BELRORA_CompositeComplaintDto() { CompositeComplaint = model };

            // Nothing is saved when validation fails. The model goes back as JSON with the
            // validation notifications.
            if (dto.Validate())
            {
                using (NTransaction tran = NTransaction.BeginTransaction())
                {

                    try
                    {
                        // The complaint date is set on the server at save time, so any value
                        // posted by the client is overwritten.
                        model.BELRORA_Complaint.ComplaintDate = DateTime.Now;
                        BELRORA_ComplaintEntity savedComplaint = WCustomerComplaintDAO.SaveComplaint(model.BELRORA_Complaint);
                        // The complaint must be saved first, because its generated ComplaintId is
                        // needed to link the product row. ProductId is copied from the selected
                        // product's Code.
                        model.BELRORA_CompProd.ComplaintId = savedComplaint.ComplaintId;
                        model.BELRORA_CompProd.ProductId = model.BELRORA_CompProd.Product.Code;

                        BELRORA_ComplaintProductEntity savedCompProd = WCustomerComplaintDAO.SaveProductOfComplaint(model.BELRORA_CompProd);
                        model.BELRORA_CompProd = savedCompProd;
                       
                        // Mail is sent before the commit, so an exception while sending rolls back
                        // both saved rows. The error message then reaches the client. Passing
                        // false selects the "new complaint" wording in SendMail.
                        SendMail(model, null, string.Empty, false);

                        tran.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/CustomerComplaint2"), dto.Notifications);
                    }
                    catch (Exception ex)
                    {
                        tran.Rollback();
                        // The exception message is returned as a notification, and the model is
                        // echoed back through the JSON response further down.
                        dto.AddError(ex.Message);
                    }
                }
            }



            ViewBag.NewRecordPermission = CheckRole();
            return NJson(model, dto.Notifications);
        }

        public ActionResult EditComplaint(int id)
        {
            // The same access check guards both the GET and the POST edit. A complaint the user
            // may not access answers with 404 rather than a permission error.
            if (!CustomerComplaintController.CanAccessComplaint(id))
                return HttpNotFound();
            BELRORA_CompositeComplaintEntity comp = new BELRORA_CompositeComplaintEntity();
            BELRORA_ComplaintEntity complaint = BaseDAO.Get<BELRORA_ComplaintEntity>(id);
            comp.BELRORA_Complaint = complaint;
            
            // The complaint and its product row are loaded separately and joined into the
            // composite model that the edit view binds to.
            BELRORA_ComplaintProductEntity compProd = WCustomerComplaintDAO.GetProductOfComplaint(id);
            comp.BELRORA_CompProd = compProd;
            
            ViewBag.NewRecordPermission = CheckRole();
            return NView(comp);
        }

        [HttpPost]
        public ActionResult EditComplaint(BELRORA_CompositeComplaintEntity model, string mode = "")
        {
            if (!CustomerComplaintController.CanAccessComplaint(model.BELRORA_Complaint.ComplaintId))
                return HttpNotFound();
            BELRORA_CompositeComplaintDto dto = new BELRORA_CompositeComplaintDto() { CompositeComplaint = model };

            using (NTransaction tran = NTransaction.BeginTransaction())
            {
                // Delete mode skips validation. Any failure during delete is reported with one
                // fixed message, whatever the actual exception was.
                if (mode == "delete")
                    try
                    {
                        WCustomerComplaintDAO.DeleteComplaint(model);
                        tran.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/CustomerComplaint2"), dto.Notifications);
                    }
                    catch (Exception)
                    {
                        tran.Rollback();
                        dto.AddError("Bağlı kayıt bulunduğundan silinemiyor.");
                    }
                else
                {
                    if (dto.Validate())
                    {
                        try
                        {
                            // The mode picks the new status: "toQualitySW" sets Examining, "close"
                            // sets Closed and "reject" sets Rejected. Any other mode, including
                            // the empty default, saves the edits with the posted status unchanged.
                            if (mode == "toQualitySW")
                                model.BELRORA_Complaint.Status = BELRORA_ComplaintStatusEnum.BELRORAExamining;
                            else if (mode == "close")
                                model.BELRORA_Complaint.Status = BELRORA_ComplaintStatusEnum.BELRORAClosed;
                            else if (mode == "reject")
                                model.BELRORA_Complaint.Status = BELRORA_ComplaintStatusEnum.BELRORARejected;
                            
                            WCustomerComplaintDAO.UpdateCustomerComplaint(model);
                            tran.Commit();
                            return NRedirect(Url.Action("Index", "../Quataza/CustomerComplaint2"), dto.Notifications);
                        }
                        catch (Exception ex)
                        {
                            tran.Rollback();
                            dto.AddError(ex.Message);
                        }
                    }
                }
            }

            // This point is reached only after a failure or a failed validation. The permission
            // flag is recomputed and the model is returned with its notifications.
            ViewBag.NewRecordPermission = CheckRole();
            return NJson(model, dto.Notifications);
        }

        public ActionResult SetCustomerInformation(int? customerId)
        {
           // A customer is looked up only for a positive id. A missing or non-positive id returns
           // empty fields with Reset false, so the client keeps what it has.
           if (customerId.Assigned())
           {
                if (customerId > 0)
                {
                    CustomerSimpleEntity customer = BaseDAO.Get<CustomerSimpleEntity>(customerId);
                    string telefon = "";
                    string adres1 = "";
                    if (customer.Phone.Assigned())
                        telefon = customer.Phone.TrimStart(new char[] { '0' });
                    if (customer.Address1.Assigned())
                        adres1 = customer.Address1.Line1;

                    return Json(new { Phone = telefon, Address1 = adres1, Reset = true }, JsonRequestBehavior.AllowGet);
                }
            }
           return Json(new { Phone = "", Address1 = "", Reset = false }, JsonRequestBehavior.AllowGet);
        }
        
        /// <summary>
        /// Closes a complaint according to its Result and may create a follow-up record.
        /// NoProblemWithProduct2 sets the complaint to Rejected; every other result sets it to
        /// Ended. Result 3 also creates a product extermination record, and results 4 and 5 create
        /// a product return with one product line. Each new follow-up record is mailed through its
        /// own controller.
        /// </summary>
        public BELRORA_CompositeComplaintEntity SetStatusOfComplaint(int complaintId, string decision, HttpRequest request)
        {
            BELRORA_ComplaintEntity complaint = BaseDAO.Get<BELRORA_ComplaintEntity>(complaintId);
            BELRORA_CompositeComplaintEntity comp = new BELRORA_CompositeComplaintEntity();
            comp.BELRORA_Complaint = complaint;

            BELRORA_ComplaintProductEntity compProd = WCustomerComplaintDAO.GetProductOfComplaint(complaintId);
            comp.BELRORA_CompProd = compProd;

            if (complaint.Result == BELRORA_ComplaintResultEnum.BELRORANoProblemWithProduct2)
            {
                complaint.Status = BELRORA_ComplaintStatusEnum.BELRORARejected;
            }
            else
            {
                complaint.Status = BELRORA_ComplaintStatusEnum.BELRORAEnded;

                if (complaint.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct3)
                {
                    BELRORA_ProductExterminationEntity ent = new BELRORA_ProductExterminationEntity();
                    ent.CustomerId = complaint.CustomerId;

                    // The product row is fetched again here. The extermination record gets a
                    // ProductId only when a product row exists.
                    BELRORA_ComplaintProductEntity compProd2 = WCustomerComplaintDAO.GetProductOfComplaint(complaint.ComplaintId);
                    if (compProd2.Assigned())
                       ent.ProductId = compProd2.ProductId;
                        
                    ent.Status = BELRORA_ProductExterminationEntity.StatusEnum.New;
                    BaseDAO.Save(ent);
                    
                    ProductExtermination2Controller confirmationControllerPExtermination = new ProductExtermination2Controller();
                    confirmationControllerPExtermination.SendMail(ent, request, null, true);
                }
                else if (complaint.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct4 ||
                        complaint.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct5)
                {
                    BELRORA_ProductReturnEntity ent = new BELRORA_ProductReturnEntity();
                    ent.ResellerCustomerId = complaint.CustomerId;
                    ent.Status = BELRORA_ProductReturnEntity.StatusEnum.New;
                    // The return header is saved first because its generated Code becomes the
                    // ProductReturnId of the product line saved next.
                    BaseDAO.Save(ent);

                    
                    BELRORA_ProductReturnProductEntity entProd = new BELRORA_ProductReturnProductEntity();
                    BELRORA_ComplaintProductEntity compProd2 = WCustomerComplaintDAO.GetProductOfComplaint(complaint.ComplaintId);
                    entProd.ProductId = compProd2.ProductId;
                    entProd.Product = compProd2.Product;
                    entProd.ProductReturnId = ent.Code;
                    BaseDAO.Save(entProd);

                    // The composite holds the header and its single product line, which is what
                    // the return controller's SendMail takes.
                    BELRORA_ProductReturnCompositeEntity comp2 = new BELRORA_ProductReturnCompositeEntity();
                    comp2.ProductReturn = ent;
                    comp2.ProductReturnProductList.Add(entProd);

                    ProductReturn2Controller confirmationControllerProdReturn = new ProductReturn2Controller();
                    confirmationControllerProdReturn.SendMail(comp2, request, null, true);
                }
            }

            // The close date and decision are set whatever the result was. The complaint together
            // with its product row is then written back in one update.
            complaint.ComplaintCloseDate = DateTime.Now;
            complaint.Decision = decision;
            WCustomerComplaintDAO.UpdateCustomerComplaint(comp);

            return comp;
        }

        /// <summary>
        /// Creates the follow-up record for a complaint's Result and returns a fixed label for it.
        /// Result 3 creates an extermination and results 4 and 5 create a return. Any other result
        /// creates nothing and returns an empty string.
        /// </summary>
        public string ProductResultOfComplaint(int compId)
        {
            BELRORA_ComplaintWithProductEntity ent = BaseDAO.Get<BELRORA_ComplaintWithProductEntity>(compId);
            string str = string.Empty;
            if (ent.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct3)
            {
                ProductExterminationReturnDAO.CreateNewProductExtermination(compId, ent.CustomerId.ToInt(), ent.Product.ProductId);

                str = "Üründe Sorun Var - İmha Edilecek";
                return str;
            }
            else if (ent.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct4 ||
                ent.Result == BELRORA_ComplaintResultEnum.BELRORAProblemWithProduct5)
            {
                // The complaint's product row is found by complaint id and product id. Its Color
                // and ProductionDate are then copied into the new return record.
                String hql = @"from BELRORA_ComplaintProductEntity where ComplaintId = :ComplaintId and ProductId = :ProductId ";
                Object obj = new Object();
                using (NPersister persister = new NPersister())
                {
                    obj = persister.CreateQuery(hql)
                        .SetParameter("ComplaintId", compId)
                        .SetParameter("ProductId", ent.ProductId)
                        .UniqueResult();
                }
                // UniqueResult returns a single row, and the cast assumes it is a complaint
                // product entity.
                BELRORA_ComplaintProductEntity pro = (BELRORA_ComplaintProductEntity)obj;

                ProductExterminationReturnDAO.CreateNewProductReturn(compId, ent.CustomerId.ToInt(), ent.ProductId, pro.Color, pro.ProductionDate);
                str = "Üründe Sorun Var - İade Alınacak";
                return str;
            }
            return str; 
        }

        public ActionResult ApproveComplaints(string idList)
        {
            #region Update
            // The status byte and the id list are concatenated into HQL, and the update changes
            // every listed complaint to Examining in one statement. The id list first passes
            // through ToSafeIdList, so only integer tokens reach the query.
            String hqlUpdate = @"update BELRORA_ComplaintEntity set StatusByte = " + 
                CommonExtension.ToByte(BELRORA_ComplaintStatusEnum.BELRORAExamining) +
                " where ComplaintId in (" + ToSafeIdList(idList) + ")";

            using (NPersister persister = new NPersister())
            {
                persister.CreateQuery(hqlUpdate)
                    .ExecuteUpdate();
                persister.Commit();
            }
            #endregion
            // The response reports success unconditionally. An exception from the update
            // propagates instead of producing this JSON.
            return new JsonResult() { Data = new { TransactionSuccess = true }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult RejectComplaints(string idList)
        {
            #region Update
            // This mirrors ApproveComplaints but sets the Rejected status. The same id filtering
            // applies.
            String hqlUpdate = @"update BELRORA_ComplaintEntity set StatusByte = " +
                CommonExtension.ToByte(BELRORA_ComplaintStatusEnum.BELRORARejected) +
                " where ComplaintId in (" + ToSafeIdList(idList) + ")";

            using (NPersister persister = new NPersister())
            {
                persister.CreateQuery(hqlUpdate)
                    .ExecuteUpdate();
                persister.Commit();
            }
            #endregion
            return new JsonResult() { Data = new { TransactionSuccess = true }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        /// <summary>
        /// Keeps only the comma-separated tokens that parse as integers and rejoins them. For
        /// example, " 3, x ,7" becomes "3,7". A null, empty or wholly non-numeric list becomes an
        /// empty string, which leaves the IN list empty.
        /// </summary>
        private static string ToSafeIdList(string idList)
        {
            if (idList == null)
                return string.Empty;

            return string.Join(",", idList.Split(',')
                .Select(s => { int id; return int.TryParse(s.Trim(), out id) ? id.ToString() : null; })
                .Where(s => s != null));
        }

        /// <summary>
        /// Static, so other views can use it too. It returns true only when the user's first group
        /// is one of the three listed sales or application roles.
        /// </summary>
        public static bool CheckRole()
        {
            var groups = AccessConfigurator.GetStrPartyGroupList();

            string groupName = groups[0];

            if (groupName == "Satış Temsilcisi" || groupName == "Uygulama Ustası" ||
                groupName == "Satış Bölge Müdürü")
                return true;
            else
                return false;
        }

        public static SelectList GetProductManagers(int? userId = null, bool fromEdit = false)
        {
            // Members of this group are offered in the product manager drop-down, with UserId as
            // the value and Username as the text.
            var productManagerList = AccessConfigurator.GetGroupParties("Ürün Yöneticisi");

            return productManagerList.ToNullableSelectList<PartyUserEntity>("UserId", "Username", null, null, true);
        }

        /// <summary>
        /// Sends the HTML complaint notice from the logged-on user's mailbox. The wording depends
        /// on fromWebServer and returnVal. ProductManagerId, PartyId, the product and the sender
        /// must resolve to entities, because their fields are read without checks.
        /// </summary>
        public void SendMail(BELRORA_CompositeComplaintEntity complaint, HttpRequest request,
            string returnVal, bool fromWebServer = true, Uri otherUri = null)
        {
            MailInfo mailInfo = new MailInfo();
            mailInfo.IsHtml = true;
            mailInfo.From = LogonDetail.Current.EmailForMailBox;

            // The To list holds every member of the group whose complaints are all visible in the
            // grid, plus the complaint's product manager and its sender. Blank addresses are
            // dropped only at send time.
            var productManagerList = AccessConfigurator.GetGroupParties("Pazarlama")
                .Select(m => m.User.EmailForMailBox).ToList();

            PartyEntity productManager = BaseDAO.Get<PartyEntity>(complaint.BELRORA_Complaint.ProductManagerId);
            PartyEntity sender = PartyDAO.GetPartyById(complaint.BELRORA_Complaint.PartyId.ToInt());

            productManagerList.Add(productManager.EmailForMailBox);
            productManagerList.Add(sender.EmailForMailBox);
            
            mailInfo.ToRecipients = productManagerList;

            CCMailEntity ccMail = CCMailDAO.GetCCMail(sender.Code, ObjectTypeCCMailEnum.ComplaintFollowUp);
            // CC addresses come from the sender's follow-up setting and are split on ';'. Blank
            // entries are again removed at send time.
            if (ccMail.Assigned() && ccMail.CCMails.Assigned())
            {
                mailInfo.CcRecipients = ccMail.CCMails.Split(';').ToList();
            }

            mailInfo.Subject = "Müşteri Şikayeti";

            String mailBody = String.Empty;
            
            string editUrl = string.Empty;
           
            ProductSimpleEntity product = complaint.BELRORA_CompProd.Product;
            CustomerSimpleEntity customer = complaint.BELRORA_Complaint.Customer;

            // The detail link is built from the configured static domain plus the edit action and
            // the complaint id.
            editUrl = NWebConfiguration.StaticDomainName + "/Quataza/CustomerComplaint2/EditComplaint?id="+complaint.BELRORA_Complaint.ComplaintId;

            String link = editUrl;

            // With fromWebServer true, the text says a result came back from the quality software
            // and includes returnVal when one is given. With false, as from NewComplaint, it
            // announces a new complaint.
            if (fromWebServer)
            {
                if (returnVal.Assigned())
                {
                    mailBody =
                        @"<html><body>" + sender.NameSurname + ", girmiş olduğunuz müşteri şikayetinin sonucu Kalite Yazılımdan " + returnVal + " olarak dönmüştür. <br> <br>";
                }
                else
                {
                    mailBody =
                        @"<html><body>" + sender.NameSurname + ", girmiş olduğunuz müşteri şikayetinin sonucu Kalite Yazılımdan dönmüştür. <br> <br>";
                }
            }
            else
            {
                mailBody =
                    @"<html><body>" + sender.NameSurname + ", yeni bir müşteri şikayeti girmiştir<br> <br>";
            }

            // A complaint without a customer still prints the customer label, with an empty value.
            if (customer.NotAssigned())
                mailBody += LangTranslator.CrmLangTranslate(LangCRM.Customer) + ": <br>";
            else
                mailBody += LangTranslator.CrmLangTranslate(LangCRM.Customer) + ": " + customer.Name + "<br>";

            // Status and Result are enum values that pass through the translator. Decision is
            // inserted as stored.
            mailBody += 
                LangTranslator.CrmLangTranslate(LangCRM.Product) + ": " + product.Description + " <br>" +
                LangTranslator.CrmLangTranslate(LangCRMCustomization.ComplaintSender) + ": " + sender.Name + "<br>" +
                LangTranslator.CrmLangTranslate(LangCRMCustomization.ComplaintStatus) + ": " +
                LangTranslator.CrmLangTranslate(complaint.BELRORA_Complaint.Status) + "<br>" +
                LangTranslator.CrmLangTranslate(LangCRMCustomization.ComplaintResult) + ": " +
                LangTranslator.CrmLangTranslate(complaint.BELRORA_Complaint.Result) + "<br>" +
                LangTranslator.CrmLangTranslate(LangCRMCustomization.Decision) + ": " +
                complaint.BELRORA_Complaint.Decision + "<br>" +
                LangTranslator.CrmLangTranslate(LangCRMCustomization.ProductManager) + ": " + 
                productManager.Name + "<br>" +
                "<a href=\"" + link + "\">" + LangTranslator.CrmLangTranslate(LangCRM.ClickForDetail) + "</a>" +
            "</body></html>";

            mailInfo.Body = mailBody;

            // The SMTP settings come from the logged-on account. A missing port falls back to 0
            // and a missing SSL flag to false. The stored password is decrypted with
            // CRMSecurity.GetAes before use.
            using (var smtpClient = Dorlevel.CRM.Quataza.Lib.WSmtpClient.New(
               WLogonDetail.Current.Account.SmtpHost,
               WLogonDetail.Current.Account.SmtpPort ?? 0,
               WLogonDetail.Current.Account.SmtpUser,
               CRMSecurity.GetAes(WLogonDetail.Current.Account.SmtpPass, false),
               WLogonDetail.Current.Account.SmtpSsl ?? false))
            {
                // CC is null-conditional, so when no CC setting was found a null array is passed.
                smtpClient.Send(mailInfo.From, mailInfo.ToRecipients.Where(m => m.Assigned()).ToArray(),
                        mailInfo.Subject, mailInfo.Body, null, mailInfo.CcRecipients?.Where(m => m.Assigned()).ToArray());
            }
        }


        /// <summary>
        /// Builds an absolute link from the current request's URL or from otherUri, followed by
        /// editUrl.
        /// </summary>
        public static string CreateDetailAddress(HttpRequest request, string editUrl, bool fromWebServer = true, Uri otherUri=null)
        {
            string url = string.Empty;
           Uri uri = null;
         if (fromWebServer)
         {
             uri = request.Url;
         }
         else
         {
             uri = otherUri;
         }
         url =
             string.Format(@"{0}://{1}{2}{3}", uri.Scheme, uri.Authority,
             uri.IsDefaultPort ? ":" + request.UrlReferrer.Port : "", editUrl);
        return url;
        }

    }
}
