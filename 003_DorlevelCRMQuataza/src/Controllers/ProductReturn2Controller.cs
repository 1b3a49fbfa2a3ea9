/*
 * Serves the product return screens: a paged, role-filtered list of returns, creating and editing
 * a return with its product lines, notification mail, and an Excel export of one return. Product
 * lines being edited live in a per-user session list, `ProductDetails`, until saved. Opening the
 * new or edit page resets that list, the grid and the save and delete actions change it, and the
 * header POST actions read it. Creating a return saves the header first so its Code can be stamped
 * on each line. Saves and deletes run in a transaction that also covers the mail send, so a mail
 * failure rolls the database work back.
 */
using Dorlevel.CRM.Business;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Common.Controls;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Lib;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.Framework.Common.Mail;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Mail.Common;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Configuration;
using Dorlevel.Framework.Web.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using CRMExtensions = Dorlevel.Framework.Web.Mvc.CRMExtensions;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Reporting.Engine.Contract.Adapter;
using Dorlevel.Reporting.Engine.Contract.Entity;
using LibMainModelProvider = Dorlevel.CRM.Quataza.Common.Reporting.WMainModelProvider;
using Dorlevel.CRM.Common.Data;



namespace Dorlevel.CRM.Quataza.Controllers
{
    /// <summary>
    /// Inherits the Excel export from MSExcelExportController. The SheetName, FileName and
    /// FolderName overrides and the SheetItems and MergedSheetItems lists feed GenerateExcelSheet.
    /// </summary>
    public class  ProductReturn2Controller : MSExcelExportController
    {
        public ActionResult Index()
        {
            return NView();
        }

        public ActionResult ListProductReturn()
        {
            return NView();
        }



        /// <summary>
        /// The bound command is replaced by one parsed from the query string, so only query-string
        /// grid state counts.
        /// </summary>
        public ActionResult _GetProductReturn(NGridCommand command)
        {
            var strRoles = AccessConfigurator.GetStrPartyGroupList();

            command = NGridCommand.Parse(Request.QueryString);
            // With no sort sent by the grid, the newest returns come first.
            if (command.SortDescriptors.Count == 0)
            {
                command.AddSort("InsertDate", NSortDirection.Desc);
            }
            command.AddFilter("InsertUserId", NFilterOperator.NotEqual, 0);
            // Users in the "Satış Temsilcisi" group see only returns whose InsertUserId equals
            // their own PartyId. Everyone else only has zero InsertUserIds excluded.
            if (strRoles.Contains("Satış Temsilcisi"))
            {
                command.AddFilter("InsertUserId", NFilterOperator.Equal, Dorlevel.CRM.Lib.LogonDetail.Current.PartyId);
            }
            else
            {
                command.AddFilter("InsertUserId", NFilterOperator.NotEqual, 0);
            }
            var hql = command.GetHqlString<BELRORA_ProductReturnListEntity>();
            // For the "Satış Bölge Müdürü" group, a filter is added to the generated HQL rather
            // than to the grid command. It therefore joins the criteria after the command filters
            // are turned into HQL.
            if (strRoles.Contains("Satış Bölge Müdürü"))
            {
                hql.AddInsertUserFilter();
            }

            var pageOfReturn = Dorlevel.CRM.DataAccess.CRMCommonDAO.PageOf<BELRORA_ProductReturnListEntity>(hql.Criteria, hql.Parameters, command.Page, command.PageSize);
            return NJson( pageOfReturn.ToDataOf());
        }

        #region yeni ürün iadesi

        /// <summary>
        /// Clears the session product list so lines left over from an earlier form do not leak into
        /// a new return.
        /// </summary>
        public ActionResult NewProductReturn()
        {
            ProductDetails.Clear();
            BELRORA_ProductReturnCompositeEntity returnComp = new BELRORA_ProductReturnCompositeEntity();
            returnComp.ProductReturn.Status = BELRORA_ProductReturnEntity.StatusEnum.New;
            return NView(returnComp);
        }

        [HttpPost]
        public ActionResult NewProductReturn(BELRORA_ProductReturnCompositeEntity model)
        {
            // The posted model carries only the header. The lines come from the session list built
            // through SaveProductDetail.
            model.ProductReturnProductList = ProductDetails.ToList();
            BELRORA_ProductReturnCompositeDto dto = new BELRORA_ProductReturnCompositeDto() { ProductReturnComposite = model };
            if (dto.Validate())
            {
                using (NTransaction nTransaction = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // The status is forced to New on the server, whatever the form posted.
                        model.ProductReturn.Status = BELRORA_ProductReturnEntity.StatusEnum.New;
                        // The header is saved before the lines because its generated Code becomes
                        // each line's ProductReturnId.
                        BaseDAO.Save(model.ProductReturn);
                        foreach (var product in model.ProductReturnProductList)
                        {
                            product.ProductReturnId = model.ProductReturn.Code;
                            BaseDAO.Save(product);
                        }
                        // Mails every member of the "Satış Destek" group. It runs inside the
                        // transaction, so an SMTP exception rolls back the saved header and lines,
                        // and the message is returned as an error.
                        SendMail(model, null, "Satış Destek");
                        nTransaction.Commit();
                        // The session list is cleared only after a successful commit. On failure
                        // the user keeps the entered lines and can post again.
                        ProductDetails.Clear();

                        return NRedirect(Url.Action("Index","../Quataza/ProductReturn2"),dto.Notifications);
                    }
                    catch (Exception ex)
                    {
                        nTransaction.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }
            // Reached on a validation failure or a caught exception, returning the model with its
            // notifications as JSON instead of redirecting.
            return NJson( model, dto.Notifications);
        }

        #endregion




        #region ürün iadesi güncelle

        /// <summary>
        /// Loads the return and copies its lines into the session list, numbering them 1, 2, 3… in
        /// load order. RecordPosition is what the grid actions use to find a line in the session
        /// list.
        /// </summary>
        public ActionResult EditProductReturn(int id)
        {
            BELRORA_ProductReturnCompositeEntity returnComp = GetProductReturnCompositeEntity(id);
            ProductDetails.Clear();
            if (returnComp.Assigned())
            {
                int i = 1;
                foreach (var returnProduct in returnComp.ProductReturnProductList)
                {
                    returnProduct.RecordPosition = i;
                    ProductDetails.Add(returnProduct);
                    i++;
                }
            }
            // The ProductReturnId is pre-set on the blank line template, so a line added on this
            // page takes the persisted branch in SaveProductDetail.
            returnComp.ProductReturnProduct.ProductReturnId = returnComp.ProductReturn.Code;
            return NView(returnComp);
        }

        /// <summary>
        /// Builds the composite from the header loaded by id and its lines matched on
        /// ProductReturnId = header Code. The line query asks for page 1 with a page size of 50, so
        /// at most 50 lines are returned.
        /// </summary>
        private BELRORA_ProductReturnCompositeEntity GetProductReturnCompositeEntity(int id)
        {
            BELRORA_ProductReturnCompositeEntity returnComp = new BELRORA_ProductReturnCompositeEntity();
            var productEntity = BaseDAO.Get<BELRORA_ProductReturnEntity>(id);
            returnComp.ProductReturn = productEntity;

            string hqlProduct = "from BELRORA_ProductReturnProductEntity where ";
            NCriteria criteriaProduct = new NCriteria("ProductReturnId", NCrType.Equal, productEntity.Code);
            NCriteriaHqlString nHqlStringProduct = criteriaProduct.GetHqlString();
            hqlProduct += nHqlStringProduct.Criteria;
            var productOf = CRMCommonDAO.PageOf<BELRORA_ProductReturnProductEntity>(hqlProduct, nHqlStringProduct.Parameters, 1, 50);
            returnComp.ProductReturnProductList = productOf.PageOfResults.ToList();
            return returnComp;
        }

        [HttpPost]
        public ActionResult EditProductReturn(BELRORA_ProductReturnCompositeEntity model,string mode = "")
        {
            model.ProductReturnProductList = ProductDetails.ToList();
            var dto = new BELRORA_ProductReturnCompositeDto(){ ProductReturnComposite = model };
            // Sales representatives may change or delete only returns they created. A missing
            // stored record or another creator's InsertUserId gives HTTP 403 before any
            // transaction starts.
            if (AccessConfigurator.GetStrPartyGroupList().Contains("Satış Temsilcisi"))
            {
                var storedReturn = BaseDAO.Get<BELRORA_ProductReturnEntity>(model.ProductReturn.Code);
                if (storedReturn.NotAssigned() || storedReturn.InsertUserId != Dorlevel.CRM.Lib.LogonDetail.Current.PartyId)
                {
                    return new HttpStatusCodeResult(403);
                }
            }
            using (NTransaction nTransaction = NTransaction.BeginTransaction())
            {
                // Delete mode skips validation. It removes the stored lines first and then the
                // header, all in one transaction.
                if (mode == "delete")
                {
                    try
                    {
                        string hqlProduct = "from BELRORA_ProductReturnProductEntity where ";
                        NCriteria criteriaProduct = new NCriteria("ProductReturnId", NCrType.Equal, model.ProductReturn.Code);
                        NCriteriaHqlString nHqlStringProduct = criteriaProduct.GetHqlString();
                        hqlProduct += nHqlStringProduct.Criteria;
                        // Fetches the first page of up to 50 lines for this return. Each one in
                        // that page is deleted.
                        var productOf = CRMCommonDAO.PageOf<BELRORA_ProductReturnProductEntity>(hqlProduct, nHqlStringProduct.Parameters, 1, 50);
                        
                        foreach (var item in (List<BELRORA_ProductReturnProductEntity>)productOf.PageOfResultsO)
                        {
                            BaseDAO.Delete(item);
                        }

                        BaseDAO.Delete(model.ProductReturn);
                        // With a null role, the mail goes to the return's creator, using the
                        // "updated" wording.
                        SendMail(model,null,null);
                        nTransaction.Commit();
                        return NRedirect(Url.Action("Index","../Quataza/ProductReturn2"),dto.Notifications);

                    }
                    catch (Exception)
                    {
                        nTransaction.Rollback();
                        // On any delete failure, the rollback result returns JSON without an error
                        // message added to the notifications.
                        return NJson(model, dto.Notifications);
                    }
                }
                if (dto.Validate())
                {
                    try
                    {
                       
                        // Only the header is updated here. Line changes on the edit page were
                        // already written to the database one by one by SaveProductDetail and
                        // DeleteProductDetail.
                        BaseDAO.Update(model.ProductReturn);
                        SendMail(model,null,null);
                        nTransaction.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/ProductReturn2"), dto.Notifications);
                    }
                    catch (Exception ex)
                    {
                        nTransaction.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }
            return NJson(model, dto.Notifications);
        }




     
        #endregion

        #region ürünler

        /// <summary>
        /// Per-session working list of product lines shared by every action in this controller,
        /// stored under the key "_ReturnProducts_". The getter creates and stores an empty list the
        /// first time, so callers never get null.
        /// </summary>
        IList<BELRORA_ProductReturnProductEntity> ProductDetails
        {
            get
            {
                var o = System.Web.HttpContext.Current.Session["_ReturnProducts_"];
                if (o.NotAssigned())
                    System.Web.HttpContext.Current.Session["_ReturnProducts_"] = (o = new System.Collections.Generic.List<BELRORA_ProductReturnProductEntity>());
                return o as IList<BELRORA_ProductReturnProductEntity>;
            }
            set { System.Web.HttpContext.Current.Session["_ReturnProducts_"] = value; }
        }

        /// <summary>
        /// Pages, sorts and filters the session list for the grid, using the command parsed from
        /// the query string. No database read happens here.
        /// </summary>
        public ActionResult _GetProducts(NGridCommand command)
        {
            command = NGridCommand.Parse(Request.QueryString);
            var returnOf = ProductDetails.ToDataOf(command);
            return NJson(returnOf);
        }

        /// <summary>
        /// Rebuilds the session list in its existing order, swapping in the posted entity where the
        /// RecordPosition matches. Example: positions 1,2,3 with entity position 2 give 1, new 2,
        /// 3. If no position matches, the entity is not added at all.
        /// </summary>
        public void SessionUpdateAction(BELRORA_ProductReturnProductEntity entity)
        {
            // A copy is taken first because the same session list is cleared and refilled during
            // the loop.
            var tList = ProductDetails.ToList();
            ProductDetails.Clear();
            foreach (var detail in tList)
            {
                if (detail.RecordPosition == entity.RecordPosition)
                {
                    ProductDetails.Add(entity);
                }
                else
                {
                    ProductDetails.Add(detail);
                }
            }
        }

        /// <summary>
        /// Next number is the last entry's position plus one, not the maximum. For positions 1,2,3
        /// it gives 4, and for an empty list it gives 1.
        /// </summary>
        private int GetNextRecordPosition()
        {
            return ProductDetails.Count > 0
                ? ProductDetails.Last().RecordPosition + 1
                : 1;
        }

        [HttpPost]
        public ActionResult SaveProductDetail(BELRORA_ProductReturnProductEntity entity)
        {
            var dto = new BELRORA_ProductReturnProductDto() { Product = entity };
            // Invalid lines change neither the session nor the database. The notifications are
            // returned with the entity.
            dto.Validate();
            if (dto.IsValid)
            {
                // A line with no ProductReturnId and no Code belongs to a return not yet saved, so
                // it lives only in the session. A positive RecordPosition means editing an
                // existing session entry, and zero or less means a new entry.
                if (entity.ProductReturnId.NotAssigned() && entity.Code.NotAssigned())
                {
                    if (entity.RecordPosition > 0)
                        SessionUpdateAction(entity);
                    else
                    {
                        entity.RecordPosition = GetNextRecordPosition();
                        ProductDetails.Add(entity);
                    }
                }
                else if (entity.ProductReturnId > 0 && entity.ProductReturnId != null && entity.Code.NotAssigned())
                {
                    BaseDAO.Save(entity);
                    entity.RecordPosition = GetNextRecordPosition();
                    ProductDetails.Add(entity);
                }
                else if (entity.ProductReturnId > 0 && entity.ProductReturnId != null && entity.Code > 0 && entity.Code != null)
                {
                    BaseDAO.Update(entity);
                    SessionUpdateAction(entity);
                }
            }

            return NJson(entity, dto.Notifications);
        }

        [HttpPost]
        public ActionResult DeleteProductDetail(BELRORA_ProductReturnProductEntity entity)
        {
            // A line tied to a saved return is deleted from the database. A session-only line is
            // just dropped from the list.
            if (entity.ProductReturnId.Assigned())
            {
                if (entity.ProductReturnId > 0 && entity.ProductReturnId != null)
                {
                    BaseDAO.Delete(entity);
                }
            }
            // Finds the session entry by RecordPosition. If none matches, indexing the empty
            // result throws, so a position present in the session list is required.
            var deletedEntity = ProductDetails.Where(p => p.RecordPosition == entity.RecordPosition).ToList()[0];
            ProductDetails.Remove(deletedEntity);
            return NJson(entity);
        }

        /// <summary>
        /// Recipients depend on role. A set role mails the group's members, and a null role mails
        /// the return's creator. The wording is chosen with fromWebServer checked first, then a
        /// null role for updates, otherwise a "new request" text naming the current user. The
        /// sender is always the logged-in user's mailbox address.
        /// </summary>
        public void SendMail(BELRORA_ProductReturnCompositeEntity productReturnComp, HttpRequest request,string role, bool fromWebServer = false)
        {
            var productReturn = productReturnComp.ProductReturn;
            var insertUser = PartyDAO.GetPartyById(LogonDetail.Current.PartyId);
            MailInfo mailInfo = new MailInfo();
            mailInfo.IsHtml = true;
            mailInfo.From = LogonDetail.Current.EmailForMailBox;
            var to = new List<string>();
            if (role.Assigned())
                to = AccessConfigurator.GetGroupParties(role).Select(m => m.User.EmailForMailBox).ToList();
           
            else 
            {
                var party = BaseDAO.Get<PartyEntity>(productReturn.InsertUserId);
                to.Add(party.EmailForMailBox);
            }
            mailInfo.ToRecipients = to;
            mailInfo.Subject = "Ürün İade Talebi";

            string mailBody = string.Empty;
            // Every line's Product must be loaded, since product names are joined with commas into
            // one mail field.
            var productNames = productReturnComp.ProductReturnProductList.Select(m => m.Product.Name);
            var product = string.Join(",", productNames.ToArray());
            var resellerCustomer = productReturn.ResellerCustomer;
            // Link built from the configured static domain and the return's Code, pointing at the
            // edit page.
            var editUrl = NWebConfiguration.StaticDomainName + "/Quataza/ProductReturn2/EditProductReturn?id=" + productReturn.Code;
            if (fromWebServer)
            {
                mailBody = "<html><body>Kalite yazılımı tarafından yeni bir iade talebi oluşturulmuştur." + "<br> <br>";
            }
            else if (role.NotAssigned())
            {
                mailBody = "<html><body>Tarafınızdan girilmiş olan ürün iade talebi güncellenmiştir." + "<br> <br>";
            }
            else
            {
                mailBody = "<html><body>"+ insertUser.NameSurname + " tarafından yeni bir ürün iade talebi girilmiştir." + "<br> <br>";
               

            }

        
            // A return without a reseller customer still gets the label line, with an empty value.
            if (resellerCustomer.NotAssigned())
            {
                mailBody += LangTranslator.CrmLangTranslate(LangCRM.ResellerCustomer) + ": " + "" + "<br>";

            }
            else
                mailBody += LangTranslator.CrmLangTranslate(LangCRM.ResellerCustomer) + ": " + resellerCustomer.Name + "<br>";
            
            mailBody += LangTranslator.CrmLangTranslate(LangCRM.ProductName) + ": " + product +
                       " <br>" + "<a href=\"" + editUrl + "\">" + LangTranslator.CrmLangTranslate(LangCRM.ToAccessEditPage) + "</a></body></html>";
            mailInfo.Body = mailBody;
            // SMTP settings come from the current account. The stored password goes through
            // CRMSecurity.GetAes before use, and a missing port or SSL flag defaults to 0 or
            // false.
            var smtp = WSmtpClient.New(WLogonDetail.Current.Account.SmtpHost, WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(), WLogonDetail.Current.Account.SmtpUser,
                CRMSecurity.GetAes(WLogonDetail.Current.Account.SmtpPass),
                WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault());
            using (smtp)
            {
                // Blank addresses, such as group members without a mailbox, are dropped before
                // sending.
                smtp.Send(mailInfo.From, mailInfo.ToRecipients.Where(m => m.Assigned()).ToArray(), mailInfo.Subject, mailInfo.Body, null);
            }
        }

        /// <summary>
        /// Joins scheme, authority and editUrl. With fromWebServer the given request supplies the
        /// URL, and otherwise the UrlHelper's request does. The request argument's UrlReferrer is
        /// read whenever the URL uses the scheme's default port.
        /// </summary>
        public static string CreateDetailAddress(HttpRequest request, string editUrl, UrlHelper urlHelper = null, bool fromWebServer = false)
        {
            var detailAddress = string.Empty;
            Uri reqAuthority = null;
            if (fromWebServer)
            {
                reqAuthority = request.Url;
            }
            else
            {
                reqAuthority = urlHelper.RequestContext.HttpContext.Request.Url;
            }

            detailAddress = String.Format("{0}://{1}{2}{3}", reqAuthority.Scheme, reqAuthority.Authority,
                reqAuthority.IsDefaultPort ? ":" + request.UrlReferrer.Port : "", editUrl);
            return detailAddress;
        }

        /// <summary>
        /// Sheet name, file name and template folder all come from app settings. The folder setting
        /// is a virtual path mapped to a disk path with Server.MapPath.
        /// </summary>
        protected override string SheetName
        {
            get { return NAppSettings.ReadSetting<string>("ms-excel.productreturn.sheetname"); }
        }

        protected override string FileName
        {
            get { return NAppSettings.ReadSetting<string>("ms-excel.productreturn.filename"); }
        }

        protected override string FolderName
        {
            get { return Server.MapPath(NAppSettings.ReadSetting<string>("ms-excel.template.foldername")); }
        }
        /// <summary>
        /// Fills a template with fixed header cells, then one row per product line. Any exception
        /// becomes a plain-text response with its message instead of a file.
        /// </summary>
        public ActionResult DownloadProductReturnExcel(int id)
        {
            try
            {
                var returnComp = GetProductReturnCompositeEntity(id);
                SheetItems = new List<ExcelSheetItem>();
                MergedSheetItems = new List<MergedExcelSheetItem>();

                // The creator's node name goes into a single-cell region at row 2, column 1.
                MergedSheetItems.Add(new MergedExcelSheetItem
                {
                    FirstRow = 2
                           ,LastRow = 2
                           ,FirstColumn = 1
                           ,LastColumn = 1
                           ,Value = PartyDAO.GetPartyById(returnComp.ProductReturn.InsertUserId.Value).Node.Name ?? ""
                });

                MergedSheetItems.Add(new MergedExcelSheetItem
                {
                    FirstRow = 1
                           ,LastRow = 3
                           ,FirstColumn = 9
                           ,LastColumn = 9
                           ,Value = returnComp.ProductReturn.InsertDate.ToDateTime().ToShortDateString() ?? ""
                });

                // Rows 4–5 and 6–13 across columns 0–9 hold the reseller name and the explanation
                // as labelled text.
                MergedSheetItems.Add(new MergedExcelSheetItem
                {
                    FirstRow = 4
                           ,LastRow = 5
                           ,FirstColumn = 0
                           ,LastColumn = 9
                           ,Value = "BAYİ ADI : " + returnComp.ProductReturn.ResellerCustomer.Name
                });

                MergedSheetItems.Add(new MergedExcelSheetItem
                {
                    FirstRow = 6
                           ,LastRow = 13
                           ,FirstColumn = 0
                           ,LastColumn = 9
                           ,Value = "AÇIKLAMA : " + returnComp.ProductReturn.Explanation
                });

                // Product rows start at 16 and take one row each. For example, three lines fill
                // rows 16, 17 and 18.
                var row = 16;
                foreach (var product in returnComp.ProductReturnProductList)
                {
                    MergedSheetItems.Add(new MergedExcelSheetItem
                    {
                        FirstRow = row
                               ,LastRow = row
                               ,FirstColumn = 0
                               ,LastColumn = 2
                               ,Value = product.Product.Name,
                    });

                    // Empty optional fields print as "-". The production date is formatted as
                    // dd.MM.yyyy.
                    MergedSheetItems.Add(new MergedExcelSheetItem
                    {
                        FirstRow = row
                               ,LastRow = row
                               ,FirstColumn = 3
                               ,LastColumn = 4
                               ,Value = product.ColorPackage == null ? "-" : product.ColorPackage,
                    });

                    SheetItems.Add(new ExcelSheetItem
                    {
                        Row = row
                                 ,Cell = 5
                                 ,Value = product.Quantity == null ? "-" : product.Quantity.ToString(),
                    });

                    MergedSheetItems.Add(new MergedExcelSheetItem
                    {
                        FirstRow = row
                               ,LastRow = row
                               ,FirstColumn = 6
                               ,LastColumn = 7
                               ,Value = product.ProductionDate == null ? "-" : product.ProductionDate.Value.ToString("dd.MM.yyyy"),
                    });

                    MergedSheetItems.Add(new MergedExcelSheetItem
                    {
                        FirstRow = row
                               ,LastRow = row
                               ,FirstColumn = 8
                               ,LastColumn = 9
                               ,Value = product.ParcelNo == null ? "-" : product.ParcelNo
                    });

                    row+=1;
                }
                // The cells collected in SheetItems and MergedSheetItems are written by the base
                // class into the template named by the overridden settings.
                return GenerateExcelSheet();
            }
            catch (Exception e)
            {
                return Content(e.Message);
            }
        }

        #endregion
    }
}
