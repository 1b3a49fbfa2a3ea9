/*
 * Serves a set of customer reports (delivered and open orders, invoices, waybills, bonus payments,
 * campaigns, dealer sales) as filter pages and downloadable files. Each report follows one
 * pattern: a GET action shows an empty filter model, a POST action runs the matching report DAO
 * and puts the rows in ViewBag.ReportData, and an Export action renders the report's partial view
 * to HTML and sends it as an attachment. Users who are not responsible for other customers always
 * have the filter's CustomerId replaced by their own logon customer before any query runs. Every
 * query is capped by the MaxRow setting.
 */
#region

#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web.Mvc;
using System.Web.Routing;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Types;
using Telerik.Web.Mvc;

#endregion
#endregion

namespace Dorlevel.CRM.Quataza.Controllers.Report
{
  /// <summary>
  /// Report actions share the per-request ViewBag keys ReportData, ReportData2 and ReportExport,
  /// which the report views read.
  /// </summary>
  public class ReportController : QuatazaBaseController
  {
    /// <summary>
    /// Seeds defaults before any action runs, so a GET render sees an empty list instead of a null
    /// ReportData and renders in normal page mode.
    /// </summary>
    protected override void Initialize(RequestContext requestContext)
    {
      base.Initialize(requestContext);
      ViewBag.ReportData = new List<object>();
      // Export actions set this to true before rendering a partial, so the same partial can tell
      // file output from page output.
      ViewBag.ReportExport = false;
    }

    /// <summary>
    /// Reads the setting on every access with -1 as the fallback value passed to ReadSetting, and
    /// hands it unchanged to each DAO call as the row cap.
    /// </summary>
    protected int? MaxRow
    {
      get { return NAppSettings.ReadSetting<int>("crm.customization.quataza.report_max_row", -1); }
    }

    #region Teslim edilen siparişler

    /// <summary>
    /// Customer users get the filter pre-filled with their own customer and its lookup entity for
    /// display; a null CustomerId is looked up as 0.
    /// </summary>
    public ActionResult DeliveredOrder()
    {
      if (!WLogonDetail.IsResponsible)
      {
        return WView(new RIDeliveredOrder()
                       {
                         CustomerId = WLogonDetail.CustomerId,
                         Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? 0)
                       });
      }
      else
      {
        // Responsible users start with a blank filter and may choose any customer.
        return WView(new RIDeliveredOrder());
      }
    }

    /// <summary>
    /// Runs the query and redisplays the same filter model, so the user's criteria stay on the page
    /// above the results.
    /// </summary>
    [HttpPost]
    public ActionResult DeliveredOrder(RIDeliveredOrder model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        // Overwrites whatever CustomerId was posted, which confines customer users to their own
        // data whatever the form sent.
        model.CustomerId = WLogonDetail.CustomerId;
      }
      ViewBag.ReportData = new WOrderReportDAO().GetDeliveredOrderData(model, MaxRow);
      return WView(model);
    }

    /// <summary>
    /// Applies the same customer rule as the POST action, then renders the rows through the partial
    /// view and returns them as a file in the format ExcelFileContent picks.
    /// </summary>
    [HttpPost]
    public ActionResult ExportDeliveredOrder(RIDeliveredOrder model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
      ViewBag.ReportExport = true;
      // The partial's output HTML string is the whole file body.
      return ExcelFileContent(RenderPartialViewToString("_ReportDeliveredOrder",
                                                        new WOrderReportDAO().GetDeliveredOrderData(model, MaxRow)));
    }

    /// <summary>
    /// No data is loaded here; the view receives an entity holding only the order number.
    /// </summary>
    public ActionResult DeliveredOrderDetail(string orderNo)
    {
      BELRORA_OrderDetailCompEntity result = new BELRORA_OrderDetailCompEntity();
      result.orderNo = orderNo;
      return WView(result);
    }

    #endregion

    #region Açık Siparişler

    /// <summary>
    /// Same GET, POST and Export pattern as delivered orders, using the open-order query and
    /// partial.
    /// </summary>
    public ActionResult OpenOrder()
    {
      if (!WLogonDetail.IsResponsible)
      {
        return WView(new RIOpenOrder()
                       {
                         CustomerId = WLogonDetail.CustomerId,
                         Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? 0)
                       });
      }
      else
      {
        return WView(new RIOpenOrder());
      }
    }

    [HttpPost]
    public ActionResult OpenOrder(RIOpenOrder model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
      ViewBag.ReportData = new WOrderReportDAO().GetOpenOrderData(model, MaxRow);
      return WView(model);
    }

    /// <summary>
    /// Sets ReportExport before rendering, since the partial reads it during
    /// RenderPartialViewToString.
    /// </summary>
    [HttpPost]
    public ActionResult ExportOpenOrder(RIOpenOrder model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
      ViewBag.ReportExport = true;
      return ExcelFileContent(RenderPartialViewToString("_ReportOpenOrder", new WOrderReportDAO().GetOpenOrderData(model, MaxRow)));
    }

    #endregion

    #region Faturalar

    /// <summary>
    /// Invoice report: same customer rule and flow, backed by WInvoiceReportDAO.
    /// </summary>
    public ActionResult Invoice()
    {
      if (!WLogonDetail.IsResponsible)
      {
        return WView(new RIInvoice()
                       {
                         CustomerId = WLogonDetail.CustomerId,
                         Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? 0)
                       });
      }
      else
      {
        return WView(new RIInvoice());
      }
    }

    [HttpPost]
    public ActionResult Invoice(RIInvoice model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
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
      return ExcelFileContent(RenderPartialViewToString("_ReportInvoice", new WInvoiceReportDAO().GetInvoiceData(model, MaxRow)));
    }

    /// <summary>
    /// Loads the invoice by number through a static DAO call and passes the result straight to the
    /// view.
    /// </summary>
    public ActionResult InvoiceDetail(string invoiceNo)
    {
      BELRORA_InvoiceDetailEntity result = WInvoiceReportDAO.GetInvoice(invoiceNo);
      return WView(result);
    }

    #endregion

    #region İrsaliyeler

    /// <summary>
    /// Waybill report: same customer rule and flow, backed by WWaybillReportDAO.
    /// </summary>
    public ActionResult Waybill()
    {
      if (!WLogonDetail.IsResponsible)
      {
        return WView(new RIWaybill()
                       {
                         CustomerId = WLogonDetail.CustomerId,
                         Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? 0)
                       });
      }
      else
      {
        return WView(new RIWaybill());
      }
    }

    [HttpPost]
    public ActionResult Waybill(RIWaybill model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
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
      return ExcelFileContent(RenderPartialViewToString("_ReportWaybill", new WWaybillReportDAO().GetWaybillData(model, MaxRow)));
    }

    /// <summary>
    /// Loads the waybill by number through a static DAO call and passes the result straight to the
    /// view.
    /// </summary>
    public ActionResult WaybillDetail(string waybillNo)
    {
      BELRORA_WaybillDetailEntity result = WWaybillReportDAO.GetWaybill(waybillNo);
      return WView(result);
    }

    #endregion

    #region Bonus

    /// <summary>
    /// Bonus report; unlike the others it shows two result sets.
    /// </summary>
    public ActionResult ProgressPayment()
    {
      if (!WLogonDetail.IsResponsible)
      {
        return WView(new RIProgressPayment()
                       {
                         CustomerId = WLogonDetail.CustomerId,
                         Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? 0)
                       });
      }
      else
      {
        return WView(new RIProgressPayment());
      }
    }

    [HttpPost]
    public ActionResult ProgressPayment(RIProgressPayment model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
      // Both queries get the same filter and row cap; the second result set travels in
      // ReportData2.
      ViewBag.ReportData = new WProgressPaymentReportDAO().GetBonusData(model, MaxRow);
      ViewBag.ReportData2 = new WProgressPaymentReportDAO().GetBonus2Data(model, MaxRow);
      return WView(model);
    }

    /// <summary>
    /// The partial receives the first bonus set as its model and must read the second from
    /// ViewBag.ReportData2, so that assignment has to come before the render.
    /// </summary>
    [HttpPost]
    public ActionResult ExportProgressPayment(RIProgressPayment model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
      ViewBag.ReportExport = true;
      ViewBag.ReportData2 = new WProgressPaymentReportDAO().GetBonus2Data(model, MaxRow);
      return
          ExcelFileContent(RenderPartialViewToString("_ReportProgressPayment",
                                                     new WProgressPaymentReportDAO().GetBonusData(model, MaxRow)));
    }

    #endregion

    #region Kampanyalar

    /// <summary>
    /// Campaign report: same customer rule and flow, backed by WCampaignReportDAO.
    /// </summary>
    public ActionResult Campaign()
    {
      if (!WLogonDetail.IsResponsible)
      {
        return WView(new RICampaign()
                       {
                         CustomerId = WLogonDetail.CustomerId,
                         Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? 0)
                       });
      }
      else
      {
        return WView(new RICampaign());
      }
    }

    [HttpPost]
    public ActionResult Campaign(RICampaign model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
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
      return ExcelFileContent(RenderPartialViewToString("_ReportCampaign", new WCampaignReportDAO().GetCampaignData(model, MaxRow)));
    }

    #endregion

    #region Bayi Ciro

    /// <summary>
    /// Dealer sales report: same customer rule and flow, backed by WDealerSaleReportDAO.
    /// </summary>
    public ActionResult DealerSale()
    {
      if (!WLogonDetail.IsResponsible)
      {
        return WView(new RIDealerSale()
                       {
                         CustomerId = WLogonDetail.CustomerId,
                         Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? 0)
                       });
      }
      else
      {
        return WView(new RIDealerSale());
      }
    }

    [HttpPost]
    public ActionResult DealerSale(RIDealerSale model)
    {
      if (!WLogonDetail.IsResponsible)
      {
        model.CustomerId = WLogonDetail.CustomerId;
      }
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
      return ExcelFileContent(RenderPartialViewToString("_ReportDealerSale", new WDealerSaleReportDAO().GetSalesData(model, MaxRow)));
    }

    #endregion

    #region Test

    /// <summary>
    /// Calls each report query once with fixed filters and a row cap of 5, ignores the results and
    /// the incoming filter, and returns JSON true whenever no call throws.
    /// </summary>
    public ActionResult Test(RIDeliveredOrder filter)
    {
      WOrderReportDAO dao1 = new WOrderReportDAO();
      RIDeliveredOrder filter1 = new RIDeliveredOrder();
      filter1.CustomerId = 8912;
      filter1.DeliveryCustomerName = "JAN";
      filter1.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
      filter1.DocumentDateUpperBound = DateTime.Now.AddYears(1);
      filter1.OrderNo = "111";
      filter1.ProductName = "wb";
      dao1.GetDeliveredOrderData(filter1, 5);

      RIOpenOrder filter2 = new RIOpenOrder();
      filter2.CustomerId = 8912;
      filter1.DeliveryCustomerName = "JAN";
      filter2.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
      filter2.DocumentDateUpperBound = DateTime.Now.AddYears(1);
      filter2.OrderNo = "111";
      filter2.ProductName = "wb";
      dao1.GetOpenOrderData(filter2, 5);

      WInvoiceReportDAO dao2 = new WInvoiceReportDAO();
      RIInvoice filter3 = new RIInvoice();
      filter3.CustomerId = 8912;
      filter1.DeliveryCustomerName = "JAN";
      filter3.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
      filter3.DocumentDateUpperBound = DateTime.Now.AddYears(1);
      filter3.InvoiceNo = "111";
      filter3.ProductName = "wb";
      dao2.GetInvoiceData(filter3, 5);

      WWaybillReportDAO dao3 = new WWaybillReportDAO();
      RIWaybill filter4 = new RIWaybill();
      filter4.CustomerId = 8912;
      filter1.DeliveryCustomerName = "JAN";
      filter4.DocumentDateLowerBound = DateTime.Now.AddYears(-1);
      filter4.DocumentDateUpperBound = DateTime.Now.AddYears(1);
      filter4.InvoiceNo = "111";
      filter4.StatusDescription = "bek";
      dao3.GetWaybillData(filter4, 5);

      WCampaignReportDAO dao4 = new WCampaignReportDAO();
      RICampaign filter5 = new RICampaign();
      filter5.CustomerId = 8912;
      dao4.GetCampaignData(filter5, 5);

      WProgressPaymentReportDAO dao5 = new WProgressPaymentReportDAO();
      RIProgressPayment filter6 = new RIProgressPayment();
      filter6.CustomerId = 8912;
      dao5.GetBonusData(filter6, 5);
      dao5.GetBonus2Data(filter6, 5);

      WDealerSaleReportDAO dao6 = new WDealerSaleReportDAO();
      RIDealerSale filter7 = new RIDealerSale();
      filter7.CustomerId = 8912;
      dao6.GetSalesData(filter7, 5);

      // AllowGet is needed because MVC rejects JSON for GET requests by default.
      return Json(true, JsonRequestBehavior.AllowGet);
    }

    #endregion

    #region Export To Excel, Word

    /// <summary>
    /// Turns class attributes into inline styles so the markup keeps its look outside the site's
    /// stylesheet.
    /// </summary>
    private string RenderReport(string html)
    {
      // Replace is ordinal and global, so every occurrence of the substring, text included,
      // becomes "style"; this runs first so the attribute names change before the class values are
      // swapped.
      var result = html.Replace("class", "style");
      // For example class="rlabel" has become style="rlabel" and now ends as style=" padding: 4px;
      // background-color: rgb(252, 238, 53);".
      result = result.Replace("rlabel", " padding: 4px; background-color: rgb(252, 238, 53);");
      result = result.Replace("bleft", " border-left: 1px solid gray;");
      // Class names that have no inline style here are removed, leaving an empty style value.
      result = result.Replace("quataza-report-table", "");
      result = result.Replace("quataza-sales-report-partner", "");
      result = result.Replace("quataza-sales-report-partner", "");
      result = result.Replace("quataza-sales-report-partner", "");
      result = result.Replace("quataza-sales-report-partner", "");
      result = result.Replace("quataza-sales-report-partner", "");
      return result;
    }

    /// <summary>
    /// Wraps report HTML as a download; the bytes are HTML whatever the chosen type, and the Office
    /// types rely on the receiving program opening HTML.
    /// </summary>
    private ActionResult ExcelFileContent(string htmlContent)
    {
      // Clears anything already buffered or set on the response before the file headers are added.
      Response.Clear();
      Response.ClearHeaders();
      Response.ClearContent();
      Response.ContentEncoding = Encoding.GetEncoding("utf-8");
      Response.Charset = "utf-8";

      // The format comes from the query string, not the posted form, so an export request must
      // carry rtype in its URL.
      var rtype = Request.QueryString["rtype"];
      var type = "";
      // The file name is "Rapor." plus the current server date as day.month.year and an extension
      // for the format.
      switch (rtype)
      {
        case "xls":
          type = "application/vnd.xls";
          Response.AddHeader("Content-Type", "application/vnd.xls; charset=utf-8");
          Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".xls");
          break;
        case "word":
          type = "application/msword";
          Response.AddHeader("Content-Type", "application/msword; charset=utf-8");
          Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".doc");
          break;
        case "html":
        // Any missing or unrecognised rtype, null included, falls through to HTML.
        default:
          type = "text/html";
          Response.AddHeader("Content-Type", "text/html; charset=utf-8");
          Response.AddHeader("Content-Disposition", "attachment; filename=Rapor." + DateTime.Now.ToString("dd.MM.yyyy") + ".htm");
          break;
      }

      // Encodes with UTF-8 to match the charset declared in the headers above; type becomes the
      // content type of the returned file.
      return File(Encoding.UTF8.GetBytes(htmlContent), type);
    }

    #endregion
  }
}
