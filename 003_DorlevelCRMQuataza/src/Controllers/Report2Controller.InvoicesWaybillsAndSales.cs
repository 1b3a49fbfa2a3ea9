/*
 * Serves report pages for invoices, open invoices, waybills, dealer sales, campaigns and risk,
 * plus Excel exports of most of them. Each report has a GET action that pre-fills the filter
 * model, a POST action that runs the query and re-renders the form, and usually an export action.
 * The GET action fills in the logged-on customer when the user is not responsible. Every POST and
 * export first replaces the posted customer id with ScopedCustomerId's result, and every query is
 * capped at MaxRow. Exports render a partial view to a string with ViewBag.ReportExport set and
 * return it through ExcelFileContent.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Dorlevel.CRM.Main;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Persister.Repository;
using Dorlevel.CRM.Lookup;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Common;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Service;
using Dorlevel.CRM.Quataza.Entity;
using Telerik.Web.Mvc;
using Telerik.Web.Mvc.UI;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.Reporting.Engine;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.Common.Mvc.Controls.Reporting;
using Dorlevel.CRM.Quataza.Web.Helpers;

namespace Dorlevel.CRM.Quataza.Controllers {
    public partial class Report2Controller : MSExcelExportController {

        /// <summary>
        /// Shows one invoice's header and items. When GetInvoice returns null it sets an info
        /// message and renders the view with no model, so no item query runs. Otherwise the header
        /// goes into the entity, the items go into ViewBag, and the message is cleared to an empty
        /// string.
        /// </summary>
        public ActionResult InvoiceDetail(string invoiceNo) {
            var entity = new BELRORA_InvoiceDetailCompEntity();
            var invoice = WInvoiceReportDAO.GetInvoice(invoiceNo);
            if(invoice != null) {
                entity.InvoiceDetail = invoice;
                ViewBag.InvoiceItemData = new WInvoiceReportDAO().GetInvoiceItem(invoiceNo);
                ViewBag.InfoMessage = string.Empty;
            }
            else {
                ViewBag.InfoMessage = "Detay bilgileri yoktur. ";
                return NView();
            }

            return NView(entity);
        }

        /// <summary>
        /// A positive dealerId takes precedence over the logon check: GetCustomerCode maps it to
        /// the customer code, and that code becomes both CustomerId and the lookup key. A null or
        /// zero dealerId falls through to the logon-based defaults.
        /// </summary>
        public ActionResult OpenInvoice(int? dealerId = null) {
            if(dealerId.HasValue && dealerId > 0) {
                var customer = WCustomerDAO.GetCustomerCode(dealerId.Value);
                return NView(new RIUnpaidInvoice {
                        CustomerId = customer,
                        Customer = WCustomerDAO.GetLookupEntity(customer)
                    });
            }

            // A non-responsible user is pre-filled with their own customer. GetValueOrDefault
            // passes 0 to the lookup when that id is null. Responsible users get an empty filter
            // at the last return.
            if(!WLogonDetail.IsResponsible)
                return NView(new RIUnpaidInvoice {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });

            return NView(new RIUnpaidInvoice());
        }

        [HttpPost]
        public ActionResult OpenInvoice(RIUnpaidInvoice model) {
            // The scoped id replaces the posted one before validation, so the required-customer
            // check and both queries use the same value.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // Only non-external nodes must name a customer. For them a null or 0 id adds a model
            // error and re-renders the form with no report data. External nodes may run the query
            // with no customer.
            if(!WLogonDetail.Current.Node.IsExternal.Value && model.CustomerId.GetValueOrDefault() == 0) {
                string customError = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                ModelValidation.AddError(customError);
                return NView(model);
            }
            // The open-invoice query is built from the same filter fields as the unpaid-invoice
            // model. Only its first row is read below, as a summary.
            var openInvoice = new WInvoiceReportDAO().GetOpenInvoiceData(new RIOpenInvoice {
                CustomerId = model.CustomerId,
                Customer = model.Customer,
                DocumentDateLowerBound = model.DocumentDateLowerBound,
                DocumentDateUpperBound = model.DocumentDateUpperBound,
                DeliveryCustomerName = model.DeliveryCustomerName,
                ProductName = model.ProductName,
                InvoiceNo = model.InvoiceNo
            }, this.MaxRow);

            // The first row is treated as an object array: column 0 is the amount and column 1 is
            // a day count. The due date is the report update date plus that many days; for
            // example, an update date of the 1st and a value of 30 give the 31st. When no rows
            // come back, Amount and Vade keep their posted values.
            if(openInvoice.Count > 0) {
                var row = (object[])openInvoice[0];
                model.Amount = row[0].ToDouble();
                var vade = row[1].ToInt();
                var dueDate = WInvoiceReportDAO.GetReportUpdateDate();
                dueDate = dueDate.AddDays(vade.ToDouble());
                model.Vade = dueDate;
            }
            // The grid data comes from the unpaid-invoice query, not the open-invoice one, and is
            // capped at MaxRow rows.
            ViewBag.ReportData = new WInvoiceReportDAO().GetUnpaidInvoiceData(model, this.MaxRow);
            // The posted Customer is overwritten from the scoped id after the query, so the form
            // redisplays the customer the report actually used. The lookup key is 0 when the id is
            // null.
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportOpenInvoice(RIUnpaidInvoice model) {
            // Exports scope the customer id but skip the required-customer check, so a
            // non-external user can export with an empty customer.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // The flag is set before rendering so the partial view can detect that it is being
            // rendered for the Excel file rather than the page.
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportUnpaidInvoice", new WInvoiceReportDAO().GetUnpaidInvoiceData(model, this.MaxRow)));
        }

        public ActionResult Waybill() {
            if(!WLogonDetail.IsResponsible)
                return NView(new RIWaybill {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });

            return NView(new RIWaybill());
        }

        [HttpPost]
        public ActionResult Waybill(RIWaybill model) {
            // Same pattern as the open-invoice POST: scope the id, require a customer for
            // non-external nodes, query up to MaxRow rows, then refresh the customer lookup for
            // the form.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            if(!WLogonDetail.Current.Node.IsExternal.Value && model.CustomerId.GetValueOrDefault() == 0) {
                string customError = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                ModelValidation.AddError(customError);
                return NView(model);
            }
            ViewBag.ReportData = new WWaybillReportDAO().GetWaybillData(model, this.MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportWaybill(RIWaybill model) {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportWaybill", new WWaybillReportDAO().GetWaybillData(model, this.MaxRow)));
        }

        [HttpPost]
        public ActionResult ExportWaybillDetailed(RIWaybill model) {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            ViewBag.ReportExport = true;
            // Uses the detailed waybill query and its own partial view, so its columns differ from
            // the plain export above.
            return ExcelFileContent(RenderPartialViewToString("_ReportWaybillDetailed", new WWaybillReportDAO().GetWaybillDetailedData(model, this.MaxRow)));
        }

        public ActionResult WaybillDetail(string waybillNo) {
            // No null check here, so the view receives whatever GetWaybill returns for an unknown
            // number. The item list is loaded independently of the header.
            BELRORA_WaybillDetailEntity waybill = WWaybillReportDAO.GetWaybill(waybillNo);
            ViewBag.WaybillData = new WWaybillReportDAO().GetWaybillItem(waybillNo);
            return NView(waybill);
        }

        public ActionResult WaybillTransportDetail(string waybillNo) {
            BELRORA_WaybillTransportEntity waybillTransport = WWaybillReportDAO.GetWaybillTransport(waybillNo);
            return NView(waybillTransport);
        }

        public ActionResult DealerSale() {
            if(!WLogonDetail.IsResponsible)
                return NView(new RIDealerSale {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });

            return NView(new RIDealerSale());
        }

        [HttpPost]
        public ActionResult DealerSale(RIDealerSale model) {
            // The dealer-sales POST follows the shared sequence: scope the id, require a customer
            // for non-external nodes, fetch sales data capped at MaxRow, and re-resolve the
            // lookup.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            if(!WLogonDetail.Current.Node.IsExternal.Value && model.CustomerId.GetValueOrDefault() == 0) {
                string customError = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                ModelValidation.AddError(customError);
                return NView(model);
            }
            ViewBag.ReportData = new WDealerSaleReportDAO().GetSalesData(model, this.MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportDealerSale(RIDealerSale model) {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportDealerSale", new WDealerSaleReportDAO().GetSalesData(model, this.MaxRow)));
        }

        public ActionResult Campaign() {
            if(!WLogonDetail.IsResponsible)
                return NView(new RICampaign {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });

            return NView(new RICampaign());
        }

        [HttpPost]
        public ActionResult Campaign(RICampaign model) {
            // The campaign POST follows the same scope, validate, query and lookup sequence, using
            // the campaign DAO.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            if(!WLogonDetail.Current.Node.IsExternal.Value && model.CustomerId.GetValueOrDefault() == 0) {
                string customError = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                ModelValidation.AddError(customError);
                return NView(model);
            }
            ViewBag.ReportData = new WCampaignReportDAO().GetCampaignData(model, this.MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportCampaign(RICampaign model) {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportCampaign", new WCampaignReportDAO().GetCampaignData(model, this.MaxRow)));
        }

        /// <summary>
        /// Risk has no export action here, so its GET and POST are the only entry points.
        /// </summary>
        public ActionResult Risk() {
            if(!WLogonDetail.IsResponsible)
                return NView(new RIRisk {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault())
                });

            return NView(new RIRisk());
        }

        [HttpPost]
        public ActionResult Risk(RIRisk model) {
            // The same scope-then-validate order applies. The risk query receives the scoped
            // model, and the lookup is refreshed for the form.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            if(!WLogonDetail.Current.Node.IsExternal.Value && model.CustomerId.GetValueOrDefault() == 0) {
                string customError = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                ModelValidation.AddError(customError);
                return NView(model);
            }
            ViewBag.ReportData = new WRiskReportDAO().GetRiskData(model, this.MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }
    }
}
