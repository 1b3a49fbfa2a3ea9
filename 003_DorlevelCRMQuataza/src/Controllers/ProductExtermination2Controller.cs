/*
 * Serves a web screen for product destruction requests: it lists them in a paged grid, creates,
 * edits or deletes a request, mails people about it, and exports one request into an Excel
 * template. The three overridden properties tell the Excel export base class which template
 * folder, sheet and output file name to use, each read from app settings. The download action
 * fills the SheetItems and MergedSheetItems lists before it calls GenerateExcelSheet, so those
 * lists must be set first. Users without the "Satış Destek" role are limited to records whose
 * InsertUserId matches their logged-on party id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Business;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Lib;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Mail.Common;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Configuration;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Lib;

namespace Dorlevel.CRM.Quataza.Controllers
{
    /// <summary>
    /// Ürün İmha2 Controller
    /// </summary>
    public class ProductExtermination2Controller : MSExcelExportController
    {
        #region MSExcelExportController Overrides

        ///<Summary>
        /// Excel kaynak dosya ismi
        ///</Summary>
        protected override string SheetName
        {
            get
            {
                // The setting is read on every access, and it comes back null when the key is
                // missing.
                var sheetName = NAppSettings.ReadSetting<string>("ms-excel.productextermination.sheetname", null);
                return sheetName;
            }
        }

        ///<Summary>
        /// Excel dosya ismi
        ///</Summary>
        protected override string FileName
        {
            get
            {
                var fileName = NAppSettings.ReadSetting<string>("ms-excel.productextermination.filename", null);
                return fileName;
            }
        }

        ///<Summary>
        /// Excel kaynak dosyanın bulunduğu klasör
        ///</Summary>
        protected override string FolderName
        {
            get
            {
                var folderName = NAppSettings.ReadSetting<string>("ms-excel.template.foldername", null);
                // The configured value is a virtual path, and MapPath turns it into the physical
                // folder on the server.
                return Server.MapPath(folderName);

            }
        }

        #endregion

        /// <summary>
        /// Ana Ekran
        /// </summary>
        public ActionResult Index()
        {
            return NView();
        }

        /// <summary>
        /// Grid Ekranı..
        /// </summary>
        public ActionResult ListProductExtermination()
        {
            return NView();
        }

        /// <summary>
        /// Grid'den Veriyi çekme methodu
        /// </summary>
        public ActionResult _GetProductExtermination(NGridCommand command)
        {
            // Filters, paging and sort are parsed from the raw query string, and the restrictions
            // below are then added to that parsed command.
            var nGridCommand = NGridCommand.Parse(Request.QueryString);
            //Satış destek rolü vardır ise parti id ye göre kayıt dönemez..!
            if (!AccessConfigurator.CanAccess(new List<string>() { "Satış Destek" }))
            {
                // Limits the grid to rows the current party inserted.
                nGridCommand.AddFilter("InsertUserId", NFilterOperator.Equals, LogonDetail.Current.PartyId);
            };

            //Default Sorting..!
            if (nGridCommand.SortDescriptors.Count == 0)
            {
                // When the grid sends no sort, rows come newest first by InsertDate.
                nGridCommand.AddSort("InsertDate", NSortDirection.Descending);
            }

            var hql = nGridCommand.GetHqlString<BELRORA_ProductExterminationListEntity>();
            // Only the requested page is loaded, using the Page and PageSize carried by the
            // command.
            var entities = CRMCommonDAO.PageOf<BELRORA_ProductExterminationListEntity>(hql.Criteria, hql.Parameters, nGridCommand.Page, nGridCommand.PageSize);

            var result = entities.ToDataOf(false);
            return NJson(result);
        }

        /// <summary>
        /// Açılış Ekranı - Yeni Kayıt..!
        /// </summary>
        public ActionResult NewProductExtermination()
        {
            // The blank form starts with the current time and New status.
            var model = new BELRORA_ProductExterminationEntity();
            model.ExterminationDate = DateTime.Now;
            model.Status = BELRORA_ProductExterminationEntity.StatusEnum.New;
            return NView(model);
        }

        /// <summary>
        /// Yeni Kayıt Etme..!
        /// </summary>
        [HttpPost]
        public ActionResult NewProductExtermination(BELRORA_ProductExterminationEntity model)
        {
            var dto = new BELRORA_ProductExterminationDto { ProductExtermination = model };
            if (dto.Validate())
            {
                using (var trans = NTransaction.BeginTransaction())
                {
                    try
                    {
                        // Status is forced to New whatever value was posted.
                        model.Status = BELRORA_ProductExterminationEntity.StatusEnum.New;
                        BaseDAO.Save(model);

                        // Mails every member of the support group. This runs before Commit, so an
                        // exception while sending rolls the insert back.
                        SendMail(model, null, "Satış Destek");


                        trans.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/ProductExtermination2"), dto.Notifications);
                    }
                    catch (Exception ex)
                    {
                        trans.Rollback();
                        // The exception message becomes an error notification and is returned with
                        // the posted model as JSON.
                        dto.AddError(ex.Message);
                    }

                }
            }
            // Reached when validation fails or the transaction was rolled back.
            return NJson(model, dto.Notifications);
        }

        /// <summary>
        /// Detay Açılış Ekranı
        /// </summary>
        public ActionResult EditProductExtermination(int id)
        {
            // Expects the record to exist and to have a ProductId, because .Value throws on a null
            // product id. The product unit reaches the view through ViewBag.
            var model = BaseDAO.Get<BELRORA_ProductExterminationEntity>(id);
            ViewBag.Unit = WProductDAO.GetProductUnit(model.ProductId.Value);
            return NView(model);
        }

        /// <summary>
        /// Güncelleme
        /// </summary>
        [HttpPost]
        public ActionResult EditProductExtermination(BELRORA_ProductExterminationEntity model, string mode = "")
        {
            var dto = new BELRORA_ProductExterminationDto { ProductExtermination = model };
            //Satış destek rolü yok ise sadece kendi kaydı üzerinde işlem yapabilir..!
            if (!AccessConfigurator.CanAccess(new List<string>() { "Satış Destek" }))
            {
                // Checks the InsertUserId of the stored record, not the posted one. A missing
                // record or a record owned by another party returns 403.
                var existing = BaseDAO.Get<BELRORA_ProductExterminationEntity>(model.ExterminationId);
                if (existing == null || existing.InsertUserId != LogonDetail.Current.PartyId)
                {
                    return new HttpStatusCodeResult(403);
                }
            }
            // Delete mode runs without Validate and outside a transaction, and it removes the
            // posted entity before redirecting.
            if (mode == "delete")
            {
                BaseDAO.Delete(model);
                return NRedirect(Url.Action("Index", "../Quataza/ProductExtermination2"), dto.Notifications);
            }

            if (dto.Validate())
            {
                using (var trans = NTransaction.BeginTransaction())
                {
                    try
                    {
                        BaseDAO.Update(model);

                        // A null role sends the update notice to the record's creator only.
                        SendMail(model, null, null);


                        trans.Commit();
                        return NRedirect(Url.Action("Index", "../Quataza/ProductExtermination2"), dto.Notifications);
                    }
                    catch (Exception ex)
                    {
                        // A failed update or mail undoes the update.
                        trans.Rollback();
                        dto.AddError(ex.Message);
                    }
                }
            }
            return NJson(model, dto.Notifications);
        }

        /// <summary>
        /// E-posta gönderme methodu. 
        /// fromWebServer parametresi false ise web sayfası üzerinden bulunulan pozisyondan E-posta gönderiliyor.
        /// fromWebServer parametresi true ise web servis üzerinden E-posta gönderiliyor.
        /// </summary>
        /// <param name="productExtermination"></param>
        /// <param name="request"></param>
        /// <param name="role"></param>
        /// <param name="fromWebServer"></param>
        public void SendMail(BELRORA_ProductExterminationEntity productExtermination, HttpRequest request, string role, bool fromWebServer = false)
        {
            // The logged-on party is loaded so its name can appear in the mail for new requests.
            var currentParty = PartyDAO.GetPartyById(LogonDetail.Current.PartyId);

            var mail = new MailInfo();
            mail.IsHtml = true;
            mail.From = LogonDetail.Current.EmailForMailBox;

            List<string> emailList = new List<string>();
            // With a role, recipients are the mailbox addresses of all parties in that group.
            // Without a role, the only recipient is the party that inserted the record.
            if (!role.NotAssigned())
            {
                emailList = AccessConfigurator.GetGroupParties(role).Select(m => m.User.EmailForMailBox).ToList();
            }
            else
            {
                var party = BaseDAO.Get<PartyEntity>(productExtermination.InsertUserId);
                emailList.Add(party.EmailForMailBox);
            }

            mail.ToRecipients = emailList;

            mail.Subject = "Ürün İmha Talebi";
            string body = string.Empty;

            string showDocumentUrl = string.Empty;

            // An unassigned product leaves the product name blank in the body.
            var productName = productExtermination.Product.Assigned() ? productExtermination.Product.Name : "";

            var domainName = NWebConfiguration.StaticDomainName;

            // Builds the link to the edit screen. For example, an id of 42 gives the domain
            // followed by /Quataza/ProductExtermination2/EditProductExtermination?id=42.
            showDocumentUrl = domainName + "/Quataza/ProductExtermination2/EditProductExtermination?id=" + productExtermination.ExterminationId;

            var url = showDocumentUrl;



            // The opening sentence is chosen here. fromWebServer gives the quality software
            // message. Otherwise, no role gives the update notice to the owner, and a role gives
            // the new request message naming the current party. Every body then ends with the
            // product line and the link.
            if (fromWebServer)
            {
                body += $"<html><body>Kalite yazılımı tarafından yeni bir imha talebi oluşturulmuştur.<br> <br>";
            }
            else
            {
                if (role.NotAssigned())
                {
                    body += $"<html><body>Tarafınızdan girilmiş olan ürün imha talebi güncellenmiştir.<br> <br>";
                }
                else
                {
                    body += $"<html><body>" + currentParty.NameSurname + " tarafından yeni bir ürün imha talebi girilmiştir.<br> <br>";
                }

            }
            body += LangTranslator.CrmLangTranslate(LangCRM.ResProduct) + ": " + productName + " <br>" + $"<a href=\"{url}\">" + LangTranslator.CrmLangTranslate(LangCRM.ResShowExterminationRequest) + "</a></body></html>";

            mail.Body = body;

            // SMTP settings come from the current account. The stored password is passed through
            // GetAes first, and a missing port or SSL flag becomes 0 or false through
            // GetValueOrDefault.
            var config = WLogonDetail.Current.Account;

            using (var client = WSmtpClient.New(config.SmtpHost, config.SmtpPort.GetValueOrDefault(), config.SmtpUser, CRMSecurity.GetAes(config.SmtpPass), config.SmtpSsl.GetValueOrDefault()))
            {
                // Addresses that are not assigned are filtered out before sending.
                client.Send(mail.From, mail.ToRecipients.Where(m => m.Assigned()).ToArray(), mail.Subject, mail.Body, null);

            }

        }

        public static string CreateDetailAddress(HttpRequest request, string editUrl, UrlHelper urlHelper = null, bool fromWebServer = false)
        {
            var detAddress = string.Empty;
            Uri requestUrl = null;

            if (fromWebServer)
            {
                requestUrl = request.Url;
            }
            else
            {
                requestUrl = urlHelper.RequestContext.HttpContext.Request.Url;
            }
            //host Local address & port
            detAddress = string.Format("{0}://{1}{2}{3}", requestUrl.Scheme, requestUrl.Authority, requestUrl.IsDefaultPort ? ":" + request.UrlReferrer.Port : "", editUrl);
            return detAddress;
        }

        /// <summary>
        /// Ürün imha talebini excel olarak indirme..!
        /// </summary>
        public ActionResult DownloadProductExterminationExcel(int id)
        {

            try
            {
                // The record must exist and have a product, since both the unit lookup and the
                // product name depend on it.
                var model = BaseDAO.Get<BELRORA_ProductExterminationEntity>(id);
                var unit = WProductDAO.GetProductUnit(model.ProductId.Value);

                SheetItems = new List<ExcelSheetItem>();

                // Marks a single "X" in cell 1 of row 9, 11 or 13, according to the reason. Any
                // other reason value marks nothing.
                if (model.ExterminationReason == BELRORA_ProductExterminationEntity.ExterminationReasonEnum.Reason1)
                    SheetItems.Add(new ExcelSheetItem { Row = 9, Cell = 1, Value = "X" });
                else if (model.ExterminationReason == BELRORA_ProductExterminationEntity.ExterminationReasonEnum.Reason2)
                    SheetItems.Add(new ExcelSheetItem { Row = 11, Cell = 1, Value = "X" });
                else if (model.ExterminationReason == BELRORA_ProductExterminationEntity.ExterminationReasonEnum.Reason3)
                    SheetItems.Add(new ExcelSheetItem { Row = 13, Cell = 1, Value = "X" });

                MergedSheetItems = new List<MergedExcelSheetItem>();

                // Each merged range spans cells 4 to 7. A null or empty type or location prints as
                // "-", and a missing date prints as "-", otherwise the date prints as
                // day.month.year with 24-hour time.
                MergedSheetItems.Add(new MergedExcelSheetItem { FirstRow = 17, LastRow = 18, FirstColumn = 4, LastColumn = 7, Value = model.ExterminationType == null || model.ExterminationType.IsEmpty() ? "-" : model.ExterminationType });
                MergedSheetItems.Add(new MergedExcelSheetItem { FirstRow = 18, LastRow = 19, FirstColumn = 4, LastColumn = 7, Value = model.ExterminationLocation == null || model.ExterminationLocation.IsEmpty() ? "-" : model.ExterminationLocation });
                MergedSheetItems.Add(new MergedExcelSheetItem { FirstRow = 19, LastRow = 20, FirstColumn = 4, LastColumn = 7, Value = model.ExterminationDate == null ? "-" : model.ExterminationDate.Value.ToString("dd.MM.yyyy HH:mm:ss") });

                SheetItems.Add(new ExcelSheetItem { Row = 26, Cell = 3, Value = model.Product.Name });
                // Quantity and unit are joined by a space, so a quantity of 12 with a unit that
                // prints as kg gives "12 kg".
                SheetItems.Add(new ExcelSheetItem { Row = 26, Cell = 5, Value = model.ExterminationQuantity + " " + unit.ToString() });

                // GenerateExcelSheet works from the SheetItems and MergedSheetItems instance lists
                // assigned above.
                return GenerateExcelSheet();
            }


            catch (Exception ex)
            {
                // Any failure, such as a missing record, returns the exception message as plain
                // content instead of a file.
                return Content(ex.Message);
            }
        }
    }
}
