/*
 * Serves seven customer reports as MVC actions: delivered orders, open orders, invoices, waybills,
 * progress payments, campaigns and dealer sales. Each report has a GET action that builds an empty
 * filter model. It also has a POST action that runs the report's DAO with that filter and the
 * MaxRow cap, then puts the rows in ViewBag.ReportData for the full view. The third action is an
 * Export that renders the report's partial view to an HTML string and hands it to ExcelFileContent
 * as a download. Whenever WLogonDetail.IsResponsible is false, every report action forces the
 * filter's CustomerId to the logged-on customer's id, replacing whatever was posted.
 */
using C = Dorlevel.CRM.Quataza.Catalog.QuatazaCatalogs.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess.Model;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Presentation;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.Dto;
using Dorlevel.CRM.Quataza.Resource;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Web;
using Dorlevel.Framework.Core;
using Dorlevel.Framework.Exceptions;
using Dorlevel.Framework.Exceptions.Service;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Types;
using Dorlevel.Framework.Utility;
using Dorlevel.Framework.Web.Extensions;
using Dorlevel.Framework.Web.Utility;
using Telerik.Web.Mvc;
using Dorlevel.Reporting.Engine;
using System.Text;
using System.Dynamic;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class ReportController : QuatazaBaseController
    {
        /// <summary>
        /// Gives every action defaults that views can read without null checks: an empty report
        /// list and a false export flag. The Export actions later set ReportExport to true.
        /// </summary>
        protected override void Initialize(RequestContext requestContext)
        {
            base.Initialize(requestContext);
            ViewBag.ReportData = new List<object>();
            ViewBag.ReportExport = false;
        }
        
        /// <summary>
        /// Reads the row cap from app settings on each access, with -1 when the setting is absent.
        /// The result comes from ReadSetting&lt;int&gt;, so as written it is never null. The value
        /// is passed unchanged to every report DAO call as its row limit.
        /// </summary>
        protected int? MaxRow
        {
            get
            {
                return NAppSettings.ReadSetting<int>("crm.customization.quataza.report_max_row", -1);
            }
        }

        #region DeliveredOrder

        public ActionResult DeliveredOrder()
        {
            // Users who are not responsible see the filter already tied to their own customer,
            // with both the id and the lookup entity for display. GetValueOrDefault turns a null
            // CustomerId into 0 for the lookup call.
            if (!WLogonDetail.IsResponsible)
            {
                return WView(new RIDeliveredOrder
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }
            // Responsible users start with a blank filter and choose the customer themselves.
            return WView(new RIDeliveredOrder());  
        }

        [HttpPost]
        public ActionResult DeliveredOrder(RIDeliveredOrder model)
        {
            // Overwrites any posted CustomerId for non-responsible users, so the query runs only
            // for the logged-on customer.
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // Creates a new DAO on each request; nothing is shared between calls.
            ViewBag.ReportData = new WOrderReportDAO().GetDeliveredOrderData(model,MaxRow);
            return WView(model);
        }

        [HttpPost]
        public ActionResult ExportDeliveredOrder(RIDeliveredOrder model)
        {
            // Repeats the customer override from the POST action, so the exported file and the
            // on-screen report use the same filter rules.
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // Must be set before RenderPartialViewToString, so the flag is already in ViewBag when
            // the partial is rendered.
            ViewBag.ReportExport = true;
            // The rows become the partial's model here rather than ViewBag.ReportData, which keeps
            // the empty list set in Initialize.
            string content = RenderPartialViewToString("_ReportDeliveredOrder",  new WOrderReportDAO().GetDeliveredOrderData(model, MaxRow));
            return ExcelFileContent(content);
        }
        /// <summary>
        /// Builds a filter entity carrying only the order number and passes it straight to the view
        /// as its model; no data is loaded here and no customer check is applied.
        /// </summary>
        public ActionResult DeliveredOrderDetail(string orderNo)
        {
            var filter = new BELRORA_OrderDetailCompEntity();
            filter.orderNo = orderNo;
            
            return WView(filter);
        }
        #endregion

        #region OpenOrder

        /// <summary>
        /// Same GET pattern as DeliveredOrder, with an RIOpenOrder filter.
        /// </summary>
        public ActionResult OpenOrder()
        {
            if (!WLogonDetail.IsResponsible)
            {
                return WView(new RIOpenOrder
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }
            
            return WView(new RIOpenOrder());
        }

        [HttpPost]
        public ActionResult OpenOrder(RIOpenOrder model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // Open orders come from the same WOrderReportDAO as delivered orders, through
            // GetOpenOrderData.
            ViewBag.ReportData = new WOrderReportDAO().GetOpenOrderData(model, MaxRow);
            return WView(model);
        }

        [HttpPost]
        public ActionResult ExportOpenOrder(RIOpenOrder model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            ViewBag.ReportExport = true;
            // The partial name must match the report; "_ReportOpenOrder" receives the open-order
            // rows as its model.
            string content = RenderPartialViewToString("_ReportOpenOrder", new WOrderReportDAO().GetOpenOrderData(model, MaxRow));
            return ExcelFileContent(content);
        }

        #endregion

        #region Invoice

        /// <summary>
        /// Same GET pattern, with an RIInvoice filter.
        /// </summary>
        public ActionResult Invoice()
        {
            if (!WLogonDetail.IsResponsible)
            {
                return WView(new RIInvoice
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }
            
            return WView(new RIInvoice());
        }

        [HttpPost]
        public ActionResult Invoice(RIInvoice model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // Invoice rows come from WInvoiceReportDAO, capped by MaxRow.
            ViewBag.ReportData = new WInvoiceReportDAO().GetInvoiceData(model, MaxRow);
            return WView(model);
        }

        [HttpPost]
        public ActionResult ExportInvoice(RIInvoice model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            ViewBag.ReportExport = true;
            string content = RenderPartialViewToString("_ReportInvoice", new WInvoiceReportDAO().GetInvoiceData(model, MaxRow));
            return ExcelFileContent(content);
        }
        /// <summary>
        /// Loads one invoice through the static GetInvoice and uses it directly as the view model.
        /// Unlike the list actions, it does not apply the customer override.
        /// </summary>
        public ActionResult InvoiceDetail(string invoiceNo)
        {
            var filter = WInvoiceReportDAO.GetInvoice(invoiceNo);
            return WView(filter);
        }

        #endregion

        #region Waybill

        /// <summary>
        /// Same GET pattern, with an RIWaybill filter.
        /// </summary>
        public ActionResult Waybill()
        {
            if (!WLogonDetail.IsResponsible)
            {
                return WView(new RIWaybill
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }
            
            return WView(new RIWaybill());
        }

        [HttpPost]
        public ActionResult Waybill(RIWaybill model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // Waybill rows come from WWaybillReportDAO, capped by MaxRow.
            ViewBag.ReportData = new WWaybillReportDAO().GetWaybillData(model, MaxRow);
            return WView(model);
        }

        [HttpPost]
        public ActionResult ExportWaybill(RIWaybill model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            ViewBag.ReportExport = true;
            string content = RenderPartialViewToString("_ReportWaybill", new WWaybillReportDAO().GetWaybillData(model, MaxRow));
            return ExcelFileContent(content);
        }
        /// <summary>
        /// Loads one waybill through the static GetWaybill and uses it as the view model, with no
        /// customer override.
        /// </summary>
        public ActionResult WaybillDetail(string waybillNo)
        {
            var filter = WWaybillReportDAO.GetWaybill(waybillNo);
            return WView(filter);
        }
        #endregion       


        #region ProgressPayment

        /// <summary>
        /// Same GET pattern, with an RIProgressPayment filter.
        /// </summary>
        public ActionResult ProgressPayment()
        {
            if (!WLogonDetail.IsResponsible)
            {
                return WView(new RIProgressPayment
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }
            
            return WView(new RIProgressPayment());
        }

        [HttpPost]
        public ActionResult ProgressPayment(RIProgressPayment model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // This report has two datasets. GetBonusData fills ReportData and GetBonus2Data fills
            // ReportData2, each from its own DAO instance but with the same filter and cap.
            ViewBag.ReportData = new WProgressPaymentReportDAO().GetBonusData(model, MaxRow);
            ViewBag.ReportData2 = new WProgressPaymentReportDAO().GetBonus2Data(model, MaxRow);
            return WView(model);
        }

        [HttpPost]
        public ActionResult ExportProgressPayment(RIProgressPayment model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            ViewBag.ReportExport = true;
            // For export, the second dataset stays in ViewBag.ReportData2, while the first becomes
            // the partial's model on the next line. Both must be ready before rendering.
            ViewBag.ReportData2 = new WProgressPaymentReportDAO().GetBonus2Data(model, MaxRow);

            string content = RenderPartialViewToString("_ReportProgressPayment", new WProgressPaymentReportDAO().GetBonusData(model, MaxRow));
            return ExcelFileContent(content);
        }
        #endregion


        #region Campaign

        /// <summary>
        /// Same GET pattern, with an RICampaign filter.
        /// </summary>
        public ActionResult Campaign()
        {
            if (!WLogonDetail.IsResponsible)
            {
                return WView(new RICampaign
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }
            
            return WView(new RICampaign());
        }

        [HttpPost]
        public ActionResult Campaign(RICampaign model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // Campaign rows come from WCampaignReportDAO, capped by MaxRow.
            ViewBag.ReportData = new WCampaignReportDAO().GetCampaignData(model, MaxRow);
            return WView(model);
        }

        [HttpPost]
        public ActionResult ExportCampaign(RICampaign model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            ViewBag.ReportExport = true;
            string content = RenderPartialViewToString("_ReportCampaign", new WCampaignReportDAO().GetCampaignData(model, MaxRow));
            return ExcelFileContent(content);
        }
        #endregion

        #region DealerSale

        /// <summary>
        /// Same GET pattern, with an RIDealerSale filter.
        /// </summary>
        public ActionResult DealerSale()
        {
            if (!WLogonDetail.IsResponsible)
            {
                return WView(new RIDealerSale
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });
            }
            
            return WView(new RIDealerSale());
        }

        [HttpPost]
        public ActionResult DealerSale(RIDealerSale model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            // Dealer sales come from WDealerSaleReportDAO.GetSalesData, capped by MaxRow.
            ViewBag.ReportData = new WDealerSaleReportDAO().GetSalesData(model, MaxRow);
            return WView(model);
        }

        [HttpPost]
        public ActionResult ExportDealerSale(RIDealerSale model)
        {
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }
            ViewBag.ReportExport = true;
            string content = RenderPartialViewToString("_ReportDealerSale", new WDealerSaleReportDAO().GetSalesData(model, MaxRow));
            return ExcelFileContent(content);
        }
        #endregion

        #region TEST
        /// <summary>
        /// Runs each report query once with fixed filters and a row limit of 5, throws the results
        /// away and returns JSON true. GET is allowed. The bound filter parameter is not used.
        /// </summary>
        public ActionResult Test(RIDeliveredOrder filter)
        {
            var report = new WOrderReportDAO();

            var filter1 = new RIDeliveredOrder();
            // In C#, 08912 is a plain decimal literal, so CustomerId becomes 8912; a leading zero
            // does not mean octal.
            filter1.CustomerId = 08912;
            filter1.DeliveryCustomerName = "JAN";
            // The date window runs from one year before the current time to one year after it, so
            // the filter's date bounds always include the present.
            filter1.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
            filter1.DocumentDateUpperBound = DateTime.Now.AddYears(+1);
            filter1.OrderNo = "111";
            filter1.ProductName = "wb";
            report.GetDeliveredOrderData(filter1, 5);


            var filter2 = new RIOpenOrder();
            filter2.CustomerId = 08912;
            filter1.DeliveryCustomerName = "JAN";
            filter2.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
            filter2.DocumentDateUpperBound = DateTime.Now.AddYears(+1);
            filter2.OrderNo = "111";
            filter2.ProductName = "wb";
            report.GetOpenOrderData(filter2, 5);


            var report3 = new WInvoiceReportDAO();

            var filter3 = new RIInvoice();
            filter3.CustomerId = 08912;
            filter1.DeliveryCustomerName = "JAN";
            filter3.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
            filter3.DocumentDateUpperBound = DateTime.Now.AddYears(+1);
            filter3.InvoiceNo = "111";
            filter3.ProductName = "wb";
            report3.GetInvoiceData(filter3, 5);



            var report4 = new WWaybillReportDAO();

            var filter4 = new RIWaybill();
            filter4.CustomerId = 08912;
            filter1.DeliveryCustomerName = "JAN";
            filter4.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
            filter4.DocumentDateUpperBound = DateTime.Now.AddYears(+1);
            filter4.InvoiceNo = "111";
            filter4.StatusDescription = "bek";
            report4.GetWaybillData(filter4, 5);

            // The campaign, progress-payment and dealer-sale filters set only CustomerId and leave
            // every other criterion at its default.
            var report5 = new WCampaignReportDAO();

            var filter5 = new RICampaign();
            filter5.CustomerId = 08912;
            report5.GetCampaignData(filter5, 5);



            var report6 = new WProgressPaymentReportDAO();

            var filter6 = new RIProgressPayment();
            filter6.CustomerId = 08912;
            report6.GetBonusData(filter6, 5);
            // Both progress-payment queries are run, matching the two datasets the ProgressPayment
            // action uses.
            report6.GetBonus2Data(filter6, 5);

            var report7 = new WDealerSaleReportDAO();

            var filter7 = new RIDealerSale();
            filter7.CustomerId = 08912;
            report7.GetSalesData(filter7, 5);


            return Json(true, JsonRequestBehavior.AllowGet);
        }
        #endregion
        #region HELPER METHODS
        /// <summary>
        /// Turns class-based markup into inline styles by plain substring replacement. Every
        /// occurrence of "class" becomes "style" first; the later steps depend on this order. Then
        /// the style names rlabel and bleft are replaced by their CSS text, and the report class
        /// names are removed. For example, class="rlabel" becomes style=" padding: 4px;
        /// background-color: rgb(252, 238, 53);". The replacements match text anywhere in the HTML,
        /// including cell contents.
        /// </summary>
        private string RenderReport(string html)
        {
            string template = html.Replace("class", "style");
            template = template.Replace("rlabel", " padding: 4px; background-color: rgb(252, 238, 53);");
            template = template.Replace("bleft", " border-left: 1px solid gray;");

            template = template.Replace("quataza-report-table", "");
            template = template.Replace("quataza-sales-report-partner", "");
            template = template.Replace("quataza-sales-report-partner", "");
            template = template.Replace("quataza-sales-report-partner", "");
            template = template.Replace("quataza-sales-report-partner", "");
            template = template.Replace("quataza-sales-report-partner", "");

            return template;   
        }

        /// <summary>
        /// Sends the rendered report HTML as a download. The format comes from the "rtype"
        /// query-string value, not from the posted model.
        /// </summary>
        private ActionResult ExcelFileContent(string htmlContent)
        {
            // Drops any headers and content already buffered, so only the encoding and file
            // headers set below go out with the file.
            Response.Clear();
            Response.ClearHeaders();
            Response.ClearContent();
            // Declares UTF-8 to match the bytes produced by Encoding.UTF8 on the last line.
            Response.ContentEncoding = Encoding.GetEncoding("utf-8");
            Response.Charset = "utf-8";
            string type = Request.QueryString["rtype"];
            string contentType = "";
            // "xls" gives a .xls file and "word" gives a .doc file. Any other value, including a
            // missing rtype (null), falls to default and gives a .htm file served as text/html.
            switch (type)
            {
                case "xls":
                    {                        
                        contentType = "application/vnd.xls";
                        Response.AddHeader("Content-Type", "application/vnd.xls; charset=utf-8");
                        // The file name is "Rapor." plus the current local date as day.month.year
                        // plus the extension, for example "Rapor.<dd>.<MM>.<yyyy>.xls".
                        Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".xls");
                        break;
                    }
                case "word":
                    {                        
                        contentType = "application/msword";
                        Response.AddHeader("Content-Type", "application/msword; charset=utf-8");
                        Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".doc");
                        break;
                    }
                default:
                    {
                        contentType = "text/html";
                        Response.AddHeader("Content-Type", "text/html; charset=utf-8");
                        Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".htm");
                        break;
                    }
            }

             
            // Whatever the chosen type, the body is the same HTML encoded as UTF-8. contentType is
            // passed to File as well as set in the Content-Type header above.
            return File(Encoding.UTF8.GetBytes(htmlContent), contentType);            
        }
        #endregion
    }
}
