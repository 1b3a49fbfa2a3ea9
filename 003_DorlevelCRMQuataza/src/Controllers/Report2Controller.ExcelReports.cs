/*
 * Serves the Quataza report pages. DisplayReport turns a report type into a redirect, and the
 * other actions manage uploaded Excel reports and the delivered-order report. An upload goes from
 * ExcelReports (POST) through ValidateNewFile and a check by type and node for an existing report.
 * If none exists it goes on to SaveNewReport; otherwise the reply is a ConfirmOverride() script,
 * which leads the client to OverrideExistingReport, where the delete and the new save share one
 * transaction. SaveNewReport copies the temporary upload into the uploaded-objects folder, records
 * that permanent path and then deletes the upload, and DownloadExcelFile later opens that path
 * through WExcelReportDAO.Get. The delivered-order actions cap rows with MaxRow and export by
 * rendering the report partial to HTML for ExcelFileContent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Web.Mvc.Controllers;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;

using Dorlevel.CRM.Dto.QueryResult;
using Dorlevel.CRM.Utils;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.Web;

using Dorlevel.CRM.Quataza.Entity.Report;
using Dorlevel.CRM.Common.Controllers;
using System.IO;
using Dorlevel.CRM.Web.Configuration;
using Dorlevel.Common.Mvc.Controls.Provider;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Framework.Persister.Transaction;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Report2Controller : MSExcelExportController
    {

        /// <summary>
        /// Row cap passed to the delivered-order queries, read from the
        /// crm.customization.quataza.report_max_row app setting on every access, with -1 when the
        /// setting is absent. ReadSetting&lt;int&gt; yields a plain int, so this nullable result is
        /// never null.
        /// </summary>
        protected int? MaxRow
        {
            get
            {
                return Dorlevel.Framework.Types.NAppSettings.ReadSetting<int>("crm.customization.quataza.report_max_row", -1);
            }
        }

        /// <summary>
        /// Checks the report type against each case in turn and redirects to the first match; a
        /// null or unlisted type falls through to the open-order page. Three types send a fixed
        /// file name to Download instead of opening a report page, and the two payment types go to
        /// the Payment2 controller, the second with view=true.
        /// </summary>
        public ActionResult DisplayReport(ReportTypeEnum? reportTypeId)
        {
            if (reportTypeId == ReportTypeEnum.BELRORAAllOrders) return NRedirect(Url.Action("DeliveredOrder", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAOpenOrders) return NRedirect(Url.Action("OpenOrder", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAPendingOrders) return NRedirect(Url.Action("PendingOrder", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORATodayOrder) return NRedirect(Url.Action("TodayOrder", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAInvoicedOrders) return NRedirect(Url.Action("InvoicedOrder", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAInvoices) return NRedirect(Url.Action("Invoice", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAOpenInvoices) return NRedirect(Url.Action("OpenInvoice", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAWayBills) return NRedirect(Url.Action("Waybill", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORARisk) return NRedirect(Url.Action("Risk", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORACheque) return NRedirect(Url.Action("Cheque", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORACustomerTransaction) return NRedirect(Url.Action("CustomerTransaction", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.WBRBA_BS) return NRedirect(Url.Action("BA_BS", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORACustomerTransactionForm) return NRedirect(Url.Action("CustomerTransactionForm", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORADealerSales) return NRedirect(Url.Action("DealerSale", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORACampaign) return NRedirect(Url.Action("Campaign", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAPaymentProgress) return NRedirect(Url.Action("ProgressPayment", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORABonusAggrement) return NRedirect(Url.Action("Download", "../Quataza/Report2", new { fileName = "primsozlesmesi.xls" }));
            if (reportTypeId == ReportTypeEnum.BELRORABonusText) return NRedirect(Url.Action("Download", "../Quataza/Report2", new { fileName = "primmetni.doc" }));
            if (reportTypeId == ReportTypeEnum.BELRORAEncouragementBonus) return NRedirect(Url.Action("Download", "../Quataza/Report2", new { fileName = "teminatitesvikprimi.xls" }));
            if (reportTypeId == ReportTypeEnum.BELRORAPaymentMonitoring) return NRedirect(Url.Action("PaymentMonitoring", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAPayment1) return NRedirect(Url.Action("Payment", "../Quataza/Payment2"));
            if (reportTypeId == ReportTypeEnum.BELRORAPayment2) return NRedirect(Url.Action("Payment", "../Quataza/Payment2", new { view = true }));
            if (reportTypeId == ReportTypeEnum.BELRORAExcelReports) return NRedirect(Url.Action("ListExcelReports", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAVisitReport) return NRedirect(Url.Action("Visits", "../Quataza/Report2"));
            if (reportTypeId == ReportTypeEnum.BELRORAProjectReport) return NRedirect(Url.Action("Projects", "../Quataza/Report2"));
            
            return NRedirect(Url.Action("OpenOrder", "../Quataza/Report2"));
        }

        public ActionResult ListExcelReports()
        {
            // Group names are compared as exact strings, so the user's list must hold them spelled
            // exactly as in the checks below.
            List<string> partyGroupsOfUser = AccessConfigurator.GetStrPartyGroupList(); 
            // Users in these two groups get only the regions under their own node, stored as the
            // raw DAO result rather than as a select list.
            if (partyGroupsOfUser.Contains("Satış Temsilcisi") || 
                partyGroupsOfUser.Contains("Satış Bölge Müdürü"))
            {
                ViewBag.RegionList = WExcelReportDAO.GetRegions(WLogonDetail.Current.NodeId);
            }
            
            // This check runs after the first one, so a user in both sets ends up with the select
            // list of all regions; a user in neither set leaves RegionList unset for the view.
            if (partyGroupsOfUser.Contains("Satış Destek") ||
                partyGroupsOfUser.Contains("Pazarlama") || 
                partyGroupsOfUser.Contains("Satış Müdürü") ||
                partyGroupsOfUser.Contains("Admin"))
            {
                var regions = WExcelReportDAO.GetRegions(null);
                ViewBag.RegionList = regions.ToNullableSelectList("Code", "Name", null, null, true);
            }
            return NView();
        }

        public ActionResult GetExcelReportData(NGridCommand command, BELRORA_ExcelReportTypeEnum? reportType, int? nodeId = null)
        {
            // The model-bound command is replaced by one parsed from the raw query string, so
            // paging, sorting and filters come only from the grid's query parameters.
            command = NGridCommand.Parse(Request.QueryString);
            var data = WExcelReportDAO.GetExcelReportData(command, reportType, nodeId);
            return NJson(data.ToDataOf());
        }

        /// <summary>
        /// Sends a stored report back as an attachment, found by its id. The path saved by
        /// SaveNewReport is opened, the whole file is loaded into memory and returned as a
        /// FileResult. Any exception, such as an unknown id or a missing file, becomes a plain
        /// error text instead.
        /// </summary>
        public ActionResult DownloadExcelFile(string reportId)
        {
            MemoryStream ms = null;
            FileStream fileStream = null;

            try
            {
                BELRORA_ExcelReportsEntity report = WExcelReportDAO.Get(reportId);
                ms = new MemoryStream();
                fileStream = new FileStream(report.FilePath, FileMode.Open, FileAccess.Read);
                
                // Clearing first drops any output or headers already queued, so only the file goes
                // to the client.
                Response.Clear();
                Response.ClearHeaders();
                Response.ClearContent();
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("utf-8");
                Response.Charset = "utf-8";

                string contentType = "application/vnd.xls";
                // Only the exact lowercase .xlsx switches to the Open XML type; .xls and every
                // other extension keep application/vnd.xls. The extension comes from FileName
                // alone, since FolderName adds only a directory part.
                var extension = Path.GetExtension(FolderName + "\\" + report.FileName);

                if (extension.Equals(".xlsx"))
                {
                    contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                }
                
                string contType = contentType;
                
                Response.AddHeader("Content-Type", contentType + "; charset=utf-8");
                Response.AddHeader("Content-Disposition", "attachment; filename=" + report.FileName);

                // The file is read into one buffer of its full length and copied through the
                // memory stream. ToArray returns a copy, so closing the streams in finally leaves
                // the returned content intact.
                Byte[] bytes = new Byte[fileStream.Length];
                fileStream.Read(bytes, 0, (int)fileStream.Length);
                ms.Write(bytes, 0, (int)fileStream.Length);
                return File(ms.ToArray(), contType);
            }
            catch (Exception)
            {
                return Content("İndirme sırasında hata oluştu.");
            }
            finally
            {
                // Both streams are closed on every path, including the error one; either may still
                // be null if the failure came before it was opened.
                if (ms != null)
                {
                    ms.Close();
                }

                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads the entity first so it can be returned. A failure in the delete is caught and
        /// dropped, and the client gets the same entity JSON whether or not the row was removed.
        /// </summary>
        public ActionResult DeleteExcelReport(string reportId)
        {
            BELRORA_ExcelReportsEntity confirmation = WExcelReportDAO.Get(reportId);
            
            try
            {
                WExcelReportDAO.DeleteExcelReport(confirmation);
            }
            catch (Exception ex1)
            {
                var messg = ex1.Message;
            }
            return NJson(confirmation);
        }

        /// <summary>
        /// Opens the upload form preset to the chosen report type, offering all regions for the
        /// node choice.
        /// </summary>
        public ActionResult ExcelReports(BELRORA_ExcelReportTypeEnum reportTypeId)
        {
            var report = new BELRORA_ExcelReportsEntity();
            report.ReportType = reportTypeId;
            
            var regions = WExcelReportDAO.GetRegions(null);
            ViewBag.RegionList = regions.ToNullableSelectList("Code", "Name", null,  null, true);
            return NView(report);
        }

        /// <summary>
        /// A validation problem comes back as an alert script carrying the message. For every
        /// report type, an existing report with the same type and node stops the save and returns
        /// ConfirmOverride(); the client then has to confirm and post the same data to
        /// OverrideExistingReport. The report is saved and echoed as JSON only when none exists.
        /// </summary>
        [HttpPost]
        public ActionResult ExcelReports(BELRORA_ExcelReportsEntity excelReports)
        {
            string validationResult = ValidateNewFile(excelReports);

            if (!validationResult.Equals(string.Empty))
            {
                return JavaScript("alert('" + validationResult + "')");
            }

            if (excelReports.ReportType == BELRORA_ExcelReportTypeEnum.DealerReport)
            {
                // The count is taken per report type and node, so a report of the same type for
                // another node does not ask for confirmation.
                int sameKindOfReportCount = new WExcelReportDAO().GetCountOfExcelReports(excelReports.ReportType, excelReports.NodeId);
                if (sameKindOfReportCount > 0)
                {
                    return JavaScript("ConfirmOverride();");
                }
            }
            else if (excelReports.ReportType == BELRORA_ExcelReportTypeEnum.MonthlyResultReport)
            {
                int sameKindOfReportCount = new WExcelReportDAO().GetCountOfExcelReports(excelReports.ReportType, excelReports.NodeId);
                if (sameKindOfReportCount > 0)
                {
                    return JavaScript("ConfirmOverride();");
                }
            }
            else
            {
                int sameKindOfReportCount = new WExcelReportDAO().GetCountOfExcelReports(excelReports.ReportType, excelReports.NodeId);
                if (sameKindOfReportCount > 0)
                {
                    return JavaScript("ConfirmOverride();");
                }
            }

            SaveNewReport(excelReports);
            return NJson(excelReports);
        }

        /// <summary>
        /// Only the first attachment is stored. Its temporary upload path is resolved and the bare
        /// file name is kept. The id is set from ReportTypeByte alone, so reports of one type get
        /// the same id text.
        /// </summary>
        internal void SaveNewReport(BELRORA_ExcelReportsEntity excelReports)
        {
            var fileModel = excelReports.Attachments[0];
            excelReports.FilePath = NFileUpload.GetFilePath(fileModel.FileName);
            excelReports.FileName = Path.GetFileName(fileModel.FileName);
            excelReports.ExcelReportId = excelReports.ReportTypeByte.ToString();

            // Copying with overwrite set to true replaces any earlier file of the same name. The
            // folder setting is joined by plain concatenation, so it must end with a path
            // separator.
            System.IO.File.Copy(excelReports.FilePath, CRMWebConfiguration.UploadedObjectsPath + excelReports.FileName, true);
            // FilePath is switched to the copy before saving, so the stored record points at the
            // permanent file that DownloadExcelFile later opens.
            excelReports.FilePath = CRMWebConfiguration.UploadedObjectsPath + excelReports.FileName;

            WExcelReportDAO.SaveExcelReport(excelReports);
            // The temporary upload is removed only after the save returns; if saving throws, the
            // upload stays.
            NFileUpload.Delete(fileModel.FileName);
        }

        /// <summary>
        /// Returns the first problem found as a user message, or string.Empty when the upload may
        /// go on; the caller tests for exactly string.Empty.
        /// </summary>
        internal string ValidateNewFile(BELRORA_ExcelReportsEntity excelReports)
        {
            if (excelReports.Attachments == null)
            {
                return "Lütfen excel raporunu ekleyin.";
            }

            if (excelReports.NodeId == -1)
            {
                return "Lütfen bölge seçin.";
            }

            var file = excelReports.Attachments[0];
            // The extension is the text after the last dot, compared case-sensitively. report.xlsx
            // gives xlsx and passes, while REPORT.XLS gives XLS and fails. A name without a dot
            // yields the whole name (LastIndexOf gives -1, plus 1 is 0), which fails too.
            string fileExtension = file.FileName.Substring(file.FileName.LastIndexOf(".") + 1);
            
            if (!fileExtension.Equals("xls") && !fileExtension.Equals("xlsx"))
            {
                return "Sadece excel dosyaları yüklenebilir";
            }

            return string.Empty;
        }

        /// <summary>
        /// Deletes what is stored for this type and node and then saves the new report, both inside
        /// one NTransaction. Any exception, including a null NodeId at .Value or a failure inside
        /// SaveNewReport, rolls back and answers done=false. The transaction is disposed on every
        /// path.
        /// </summary>
        [HttpPost]
        public ActionResult OverrideExistingReport(BELRORA_ExcelReportsEntity excelReports)
        {
            // The old report goes only together with the new one's save.
            var transaction = NTransaction.BeginTransaction();
            try
            {
                WExcelReportDAO.DeleteExcelReport(excelReports.ReportType, excelReports.NodeId.Value);
                SaveNewReport(excelReports);
                transaction.Commit();
                return Json(new { done = true }, JsonRequestBehavior.AllowGet);
            }
            catch
            {
                transaction.Rollback();
                return Json(new { done = false }, JsonRequestBehavior.AllowGet);
            }
            finally
            {
                transaction.Dispose();
            }
        }

        // TESLİMATLAR
        public ActionResult DeliveredOrder()
        {
            
            // When IsResponsible is false the form opens prefilled with the logged-on user's
            // customer and its lookup entity; otherwise it starts with an empty filter.
            if (!WLogonDetail.IsResponsible)
            {
                return NView(new RIDeliveredOrder
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }

            return NView(new RIDeliveredOrder());
        }

        [HttpPost]
        public ActionResult DeliveredOrder(RIDeliveredOrder model)
        {
            // The posted customer id goes through ScopedCustomerId before the query. The scoped
            // value, not the raw form value, is then used both for the data and for the
            // redisplayed customer lookup.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // The rows go to the view through ViewBag, while the model carries the filter back
            // into the form; MaxRow caps the query.
            ViewBag.ReportData = new WOrderReportDAO().GetDeliveredOrderData(model, MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportDeliveredOrder(RIDeliveredOrder model)
        {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // Set before rendering so that it is present while the partial renders to an HTML
            // string, which ExcelFileContent then sends as the Excel download.
            ViewBag.ReportExport = true;
            var html = RenderPartialViewToString("_ReportDeliveredOrder", new WOrderReportDAO().GetDeliveredOrderData(model, MaxRow));
            return ExcelFileContent(html);
        }
    }
}
