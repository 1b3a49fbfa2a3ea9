/*
 * Builds report downloads and confirmation mails for the report controller. Report data comes from
 * the DAO classes, is rendered through partial views into HTML strings, and is then either
 * returned as a file attachment or put into an HTML mail body. The mail actions read their sender
 * and recipient from application settings, use hard-coded addresses when a setting is empty, and
 * send through the SMTP settings of the logged-on account. The other actions serve stored
 * documents by file name and show summary views chosen by report type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Quataza.Lib;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Mail.Common;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Report2Controller : MSExcelExportController
    {
        [HttpPost]
        public ActionResult ExportPaymentMonitoring(RIProgressMonitoring model)
        {
            // The customer id is replaced with the scoped value before the DAO query, so the
            // export works on that id rather than the one posted.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // This is set before rendering so the partial view can see the export flag while
            // building the HTML.
            ViewBag.ReportExport = true;
            // The query result is capped at MaxRow rows. It is rendered to an HTML string and sent
            // out as a file attachment.
            return ExcelFileContent(RenderPartialViewToString("_ReportPaymentMonitoring", new WPaymentMonitoringReportDAO().GetPaymentMonitoringData(model, MaxRow)));
        }

        /// <summary>
        /// Wraps a rendered HTML string in a downloadable file. The format comes from the
        /// "reportType" query string value, not from the posted model.
        /// </summary>
        private ActionResult ExcelFileContent(string htmlContent)
        {
            // Existing output and headers are discarded so only the headers set below go out with
            // the file.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            var reportType = Request.QueryString["reportType"];

            string contentType = "";
            // A missing or unknown value falls to the default case, which gives the same result as
            // "html". For example, "xls" gives a file named "Rapor." followed by the current date
            // as dd.MM.yyyy and then ".xls".
            switch (reportType)
            {
                case "html":
                    contentType = "text/html";
                    Response.AddHeader("Content-Type", "text/html;");
                    Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".htm");
                    break;

                case "xls":
                    contentType = "application/vnd.ms-excel";
                    Response.AddHeader("Content-Type", "application/vnd.ms-excel;");
                    Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".xls");
                    break;

                case "word":
                    contentType = "application/msword";
                    Response.AddHeader("Content-Type", "application/msword;");
                    Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".doc");
                    break;

                default:
                    contentType = "text/html";
                    Response.AddHeader("Content-Type", "text/html;");
                    Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".htm");
                    break;
            }

            // In every case the body is the same HTML bytes; only the headers and content type
            // change. The bytes use Encoding.Default, the process's default encoding.
            return File(System.Text.Encoding.Default.GetBytes(htmlContent), contentType);
        }

        /// <summary>
        /// Fills the customer transaction form model from query values and shows the printable
        /// view. The balance parsing here matches SendCustomerTransactionMail.
        /// </summary>
        public ActionResult OpenPage(string dealerCode, string customerName, string dealerAddress, string cityName, string fax,
                                     string dateOfTra, string debtBalance, string posBalance, string balance)
        {
            var model = new RICustomerTransactionForm();
            model.CustomerTransactionForm = new BELRORA_CustomerTransactionFormEntity();
            model.CustomerTransactionForm.DealerCode = dealerCode;
            model.CustomerTransactionForm.CustomerName = customerName;
            model.CustomerTransactionForm.DealerAddress = dealerAddress;
            model.CustomerTransactionForm.CityName = cityName;
            model.CustomerTransactionForm.Fax = fax;
            model.CustomerTransactionForm.DateOfTra = dateOfTra;
            model.CustomerTransactionForm.DebtBalance = debtBalance;
            model.CustomerTransactionForm.PosBalance = posBalance;
            // A null, empty or "undefined" balance becomes 0. Otherwise "TL" is removed and the
            // rest is converted with the current culture, so "150TL" gives 150. Text that is still
            // not a number throws, and nothing here catches it.
            model.CustomerTransactionForm.Balance = (balance != null && !(balance.Equals("undefined") || balance.Equals(string.Empty))) ? Convert.ToDouble(balance.Replace("TL", "")) : 0;

            return NView("_CustomerTransactionPrintableVersion", model);
        }

        /// <summary>
        /// Mails the customer transaction reconciliation form as approved or rejected. It returns a
        /// JSON result built from ("", true) when the send succeeds and ("", false) when anything
        /// inside the try block throws.
        /// </summary>
        public ActionResult SendCustomerTransactionMail(bool approved, string dealerCode, string customerName, string dealerAddress, string cityName, string fax,
                                                        string dateOfTra, string debtBalance, string posBalance, string balance)
        {
            var model = new RICustomerTransactionForm();
            model.CustomerTransactionForm = new BELRORA_CustomerTransactionFormEntity();
            model.CustomerTransactionForm.DealerCode = dealerCode;
            model.CustomerTransactionForm.CustomerName = customerName;
            model.CustomerTransactionForm.DealerAddress = dealerAddress;
            model.CustomerTransactionForm.CityName = cityName;
            model.CustomerTransactionForm.Fax = fax;
            model.CustomerTransactionForm.DateOfTra = dateOfTra;
            model.CustomerTransactionForm.DebtBalance = debtBalance;
            model.CustomerTransactionForm.PosBalance = posBalance;
            model.CustomerTransactionForm.Balance = (balance != null && !(balance.Equals("undefined") || balance.Equals(string.Empty))) ? Convert.ToDouble(balance.Replace("TL", "")) : 0;

            // Both views are rendered before the try block, so a rendering failure is not turned
            // into the false JSON result.
            var readDescription = RenderPartialViewToString("_CustomerAgreementMailForm", model);
            var cancelDescription = RenderPartialViewToString("_CustomerRejectionForm", model);

            var emailInfo = new MailInfo
                            {
                                ToRecipients = new List<string>(),
                                From = NAppSettings.ReadSetting<string>("crm.quataza.report_email_customertransaction_from", "")
                            };
            // The "to" setting is read twice. It is added only when it is not empty, which leaves
            // the list empty for the fallback check below.
            if (!(NAppSettings.ReadSetting<string>("crm.quataza.report_email_customertransaction_to", "")).Equals(""))
            {
                emailInfo.ToRecipients.Add(NAppSettings.ReadSetting<string>("crm.quataza.report_email_customertransaction_to", ""));
            }

            try
            {
                // Fallback recipient used when the setting gave nothing.
                if (emailInfo.ToRecipients.Count == 0)
                {
                    emailInfo.ToRecipients.Add("accounting@dealer-portal.example");
                }

                // Fallback sender used when the "from" setting is null or empty.
                if (emailInfo.From == null || emailInfo.From == string.Empty)
                {
                    emailInfo.From = "accounting@dealer-portal.example";
                }

                // The subject and body name the logged-on customer's external reference and name,
                // not the dealerCode argument. A rejection also appends the rendered rejection
                // form.
                if (approved)
                {
                    emailInfo.Body = "Cari hareket mutabakat formu " + DateTime.Today.ToShortDateString() + " tarihinde " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " kodlu " + WLogonDetail.Current.Name + " tarafından onaylanmıştır.";
                    emailInfo.Subject = "Cari Hareket Mutabakat Form Onayı | Bayi Kodu: " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " - Bayi Adı: " + WLogonDetail.Current.Name;
                }
                else
                {
                    emailInfo.Body = "Cari hareket mutabakat formu " + DateTime.Today.ToShortDateString() + " tarihinde " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " kodlu " + WLogonDetail.Current.Name + " tarafından reddedilmiştir." + "<br /><br /><u>Red Gerekçesi:</u><br /><br />" + cancelDescription;
                    emailInfo.Subject = "Cari Hareket Mutabakat Form Reddi | Bayi Kodu: " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " - Bayi Adı: " + WLogonDetail.Current.Name;
                }
                // The rendered agreement text is appended in both cases, so the HTML flag below is
                // needed for the markup to display.
                emailInfo.Body += "<br /><br /><u>Mutabakat Metni:</u><br /><br />" + readDescription;
                emailInfo.IsHtml = true;

                // The SMTP client is built from the logged-on account's settings. The stored
                // password goes through CRMSecurity.GetAes(..., false) first. A missing port or
                // SSL flag becomes the type default (0 / false), and the using block disposes the
                // client after the send.
                using (var smtpMail = WSmtpClient.New(WLogonDetail.Current.Account.SmtpHost,
                                                      WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(),
                                                      WLogonDetail.Current.Account.SmtpUser,
                                                      CRMSecurity.GetAes(WLogonDetail.Current.Account.SmtpPass, false),
                                                      WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault()))
                {
                    // Recipients are filtered with Assigned() before sending. The last argument is
                    // null.
                    smtpMail.Send(emailInfo.From, emailInfo.ToRecipients.Where(m => m.Assigned()).ToArray(), emailInfo.Subject, emailInfo.Body, null);
                }

                return Json(new dn<string, bool>("", true), JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return Json(new dn<string, bool>("", false), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// BA-BS counterpart of SendCustomerTransactionMail. Its data comes from the DAO by
        /// customer id, and its rejection reason is free text.
        /// </summary>
        public ActionResult SendBA_BSMail(bool approved, string customerId, string cancelText)
        {
            var model = new RICustomerTransaction();
            // Runs outside the try block. A null id converts to 0, while non-numeric text throws
            // instead of producing the false JSON result.
            model.CustomerId = Convert.ToInt32(customerId);

            // The BA-BS data for that customer is limited to MaxRow rows and rendered into the
            // mail form view below.
            var report = new WCustomerTransactionReportDAO().GetBA_BSData(model, MaxRow);

            var sb = new System.Text.StringBuilder();
            sb.Append(RenderPartialViewToString("_BA_BSMailForm", report));

            var emailInfo = new MailInfo
                            {
                                ToRecipients = new List<string>(),
                                From = NAppSettings.ReadSetting<string>("crm.quataza.report_email_ba_bs_from", "")
                            };
            // Same pattern as the customer transaction mail, using the BA-BS settings keys and a
            // different fallback address.
            if (!(NAppSettings.ReadSetting<string>("crm.quataza.report_email_ba_bs_to", "")).Equals(""))
            {
                emailInfo.ToRecipients.Add(NAppSettings.ReadSetting<string>("crm.quataza.report_email_ba_bs_to", ""));
            }

            try
            {
                if (emailInfo.ToRecipients.Count == 0)
                {
                    emailInfo.ToRecipients.Add("support@vendor-portal.example");
                }

                if (emailInfo.From == null || emailInfo.From == string.Empty)
                {
                    emailInfo.From = "support@vendor-portal.example";
                }

                if (approved)
                {
                    emailInfo.Body = "BA-BS mutabakat formu " + DateTime.Today.ToShortDateString() + " tarihinde " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " kodlu " + WLogonDetail.Current.Name + " tarafından onaylanmıştır.";
                    emailInfo.Subject = "BA-BS Mutabakat Form Onayı | Bayi Kodu: " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " - Bayi Adı: " + WLogonDetail.Current.Name;
                }
                else
                {
                    // Unlike the other mail, the rejection reason is user text. It is HTML-encoded
                    // so it appears as literal text inside the HTML body.
                    emailInfo.Body = "BA-BS mutabakat formu  " + DateTime.Today.ToShortDateString() + " tarihinde " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " kodlu " + WLogonDetail.Current.Name + " tarafından reddedilmiştir." + "<br /><br /><u>Red Gerekçesi:</u><br /><br />" + System.Web.HttpUtility.HtmlEncode(cancelText);
                    emailInfo.Subject = "BA-BS Mutabakat Form Reddi | Bayi Kodu: " + WCustomerDAO.GetExternalRef((int)WLogonDetail.CustomerId) + " - Bayi Adı: " + WLogonDetail.Current.Name;
                }

                // The StringBuilder holds only the rendered BA-BS form. Concatenation calls its
                // ToString.
                emailInfo.Body += "<br /><br /><u>Mutabakat Metni:</u><br /><br />" + sb;
                emailInfo.IsHtml = true;

                using (var smtpMail = WSmtpClient.New(WLogonDetail.Current.Account.SmtpHost,
                                                      WLogonDetail.Current.Account.SmtpPort.GetValueOrDefault(),
                                                      WLogonDetail.Current.Account.SmtpUser,
                                                      CRMSecurity.GetAes(WLogonDetail.Current.Account.SmtpPass, false),
                                                      WLogonDetail.Current.Account.SmtpSsl.GetValueOrDefault()))
                {
                    smtpMail.Send(emailInfo.From, emailInfo.ToRecipients.Where(m => m.Assigned()).ToArray(), emailInfo.Subject, emailInfo.Body, null);
                }

                return Json(new dn<string, bool>("", true), JsonRequestBehavior.AllowGet);
            }
            catch (Exception e)
            {
                return Json(new dn<string, bool>("", false), JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Serves a stored document from the folder named by the "quataza.documents" setting. Any
        /// failure, such as a missing file or setting, returns a plain text message instead of a
        /// file.
        /// </summary>
        public ActionResult Download(string fileName)
        {
            try
            {
                // Path.GetFileName keeps only the last path segment, so "sub\\a.pdf" becomes
                // "a.pdf" before the folder path is joined. The download name below still uses the
                // fileName value as passed in.
                string destDir = Server.MapPath(NAppSettings.ReadSetting<string>("quataza.documents") + "\\" + Path.GetFileName(fileName));
                byte[] pdfData = GetFile(destDir);
                
                // Sent as a generic binary stream, whatever the file type.
                return File(pdfData, "application/octet-stream", fileName);
            }
            catch
            {
                return Content("Dosya bulunamadı.");
            }
        }

        /// <summary>
        /// Reads a whole file into memory with a single Read call. If that call returns fewer bytes
        /// than the file length, it throws IOException with the path as the message.
        /// </summary>
        private byte[] GetFile(string s)
        {
            using (FileStream fs = System.IO.File.OpenRead(s))
            {
                // The buffer is sized from the stream length, so the file must fit in one byte
                // array.
                var data = new byte[fs.Length];
                int br = fs.Read(data, 0, data.Length);
                if (br != fs.Length)
                    throw new IOException(s);

                return data;
            }
        }

        /// <summary>
        /// Picks the summary query and view by report type. Each case stores the list in ViewBag
        /// and passes the same list as the view model.
        /// </summary>
        public ActionResult DisplaySummaryReport(ReportTypeEnum reportTypeId)
        {
            switch (reportTypeId)
            {
                case ReportTypeEnum.BELRORATodayOrder:
                    // If the DAO result is not an IList, "as IList" yields null and the view
                    // receives null.
                    ViewBag.ReportSummaryData = new WOrderReportDAO().GetTodayOrderSummaryData(MaxRow) as IList;
                    return NView("TodayOrderSummary", (IList)ViewBag.ReportSummaryData);

                case ReportTypeEnum.BELRORAPendingOrders:
                    ViewBag.ReportSummaryData = new WOrderReportDAO().GetPendingOrderSummaryData(MaxRow) as IList;
                    return NView("PendingOrderSummary", (IList)ViewBag.ReportSummaryData);

                case ReportTypeEnum.BELRORAOpenInvoices:
                    ViewBag.ReportSummaryData = new WOrderReportDAO().GetOpenInvoiceSummaryData(MaxRow) as IList;
                    return NView("OpenInvoiceSummary", (IList)ViewBag.ReportSummaryData);

                // Every other report type value, including ones not listed here, shows the
                // invoiced order summary.
                default:
                    ViewBag.ReportSummaryData = new WOrderReportDAO().GetInvoicedOrderSummaryData(MaxRow) as IList;
                    return NView("InvoicedOrderSummary", (IList)ViewBag.ReportSummaryData);
            }
        }
    }
}
