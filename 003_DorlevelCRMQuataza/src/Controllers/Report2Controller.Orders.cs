/*
 * Serves the CRM's order report screens and its visit report screen. Each report has a GET action
 * that builds a filter model, either empty or pre-filled with a customer or party. A POST action
 * then runs the query through WOrderReportDAO or WVisitReportDAO, capped at MaxRow rows, and
 * places the rows in ViewBag.ReportData. The order reports also have an export action that renders
 * a partial view into an Excel file. Every order report POST and export action passes the posted
 * customer id through ScopedCustomerId before querying, so the filter the DAO receives depends on
 * the logged-in user's role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Web;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Common.Controllers;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Report2Controller : MSExcelExportController   
    {
        /// <summary>
        /// Keeps the posted id only for responsible users and otherwise substitutes the logged-in
        /// user's CustomerId. For example, a non-responsible user with CustomerId 42 who posts 7
        /// gets 42, while a responsible user who posts 7 keeps 7, and a responsible user who posts
        /// null keeps null.
        /// </summary>
        private int? ScopedCustomerId(int? requestedCustomerId)
        {
            return WLogonDetail.IsResponsible ? requestedCustomerId : WLogonDetail.CustomerId;
        }
        #region Siparis Inceleme

        /// <summary>
        /// Uses the static GetOrderDetail for the header and an instance GetOrderItem for the
        /// lines. The lines are fetched only when a header was found for the given order number.
        /// </summary>
        public ActionResult OrderDetail(string orderNo)
        {
            BELRORA_OrderDetailCompEntity entity = new BELRORA_OrderDetailCompEntity();

            // Detay çek
            var orderDetailData = WOrderReportDAO.GetOrderDetail(orderNo);
            if (orderDetailData != null)
            {
                entity.OrderDetail = orderDetailData;
                // The item rows travel to the view through ViewBag rather than on the entity, so
                // the view reads them from there.
                ViewBag.OrderItemData = new WOrderReportDAO().GetOrderItem(orderNo);
                ViewBag.InfoMessage = string.Empty;
            }
            else
            {
                ViewBag.InfoMessage = "Detay bilgileri yoktur. ";
                // Returns the view without a model, so the view has to cope with a null model and
                // show only InfoMessage.
                return NView();
            }

            return NView(entity);
        }

        #endregion

        #region Aciktaki Siparisler Rapor

        /// <summary>
        /// Non-responsible users get the form pre-filled with their own customer. A null CustomerId
        /// becomes 0 for the lookup.
        /// </summary>
        public ActionResult OpenOrder()
        {
            if (!WLogonDetail.IsResponsible)
                return NView(new RIOpenOrder() { CustomerId = WLogonDetail.CustomerId, Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault()) });
            else
                return NView(new RIOpenOrder());
        }


        [HttpPost]
        public ActionResult OpenOrder(RIOpenOrder model)
        {
            // Scoping runs before validation, so a non-responsible user is validated against their
            // own id rather than the posted one.
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // Users whose node is not external must supply a customer. A null or 0 id adds a model
            // error and returns the form without running the query, while external users continue
            // with 0.
            if (!WLogonDetail.Current.Node.IsExternal.Value && model.CustomerId.GetValueOrDefault() == 0)
            {
                var strMessage = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                this.ModelValidation.AddError(strMessage);

                return NView(model);
            }

            RIPendingOrder parcelEntity = new RIPendingOrder();
            parcelEntity.CustomerId = model.CustomerId;

            //Cari yazilsin diye eklendi.
            model.Customer = model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());

            parcelEntity.Customer = model.Customer;

            // MaxRow limits how many rows the query returns, and the same limit applies to the
            // export below.
            ViewBag.ReportData = new WOrderReportDAO().GetOpenOrderData(model, MaxRow);
            ViewBag.GridName = "OpenOrders";
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportOpenOrder(RIOpenOrder model)
        {
            // The flag is set before rendering so that _ReportOpenOrder can tell it is producing
            // export output. The scoping is repeated here because export is a separate POST that
            // does not go through OpenOrder.
            ViewBag.ReportExport = true;
            model.CustomerId = ScopedCustomerId(model.CustomerId);

            return ExcelFileContent(RenderPartialViewToString("_ReportOpenOrder", new WOrderReportDAO().GetOpenOrderData(model, MaxRow)));
        }

        #endregion

        #region Onay Bekleyen Siparisler Raporu

        /// <summary>
        /// A positive dealerId is first converted into a customer code through GetCustomerCode, and
        /// it takes precedence over the user's own scoping on this initial form. The later POST
        /// still rescopes whatever is submitted.
        /// </summary>
        public ActionResult PendingOrder(int? dealerId = null)
        {
            if (dealerId.HasValue && dealerId > 0)
            {
                int customerId = WCustomerDAO.GetCustomerCode(dealerId.Value);
                return NView(new RIPendingOrder() { CustomerId = customerId, Customer = WCustomerDAO.GetLookupEntity(customerId) });
            }

            if (!WLogonDetail.IsResponsible)
                return NView(new RIPendingOrder() { CustomerId = WLogonDetail.CustomerId, Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault()) });
            else
                return NView(new RIPendingOrder());
        }

        [HttpPost]
        public ActionResult PendingOrder(RIPendingOrder model)
        {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // The query uses the scoped id. The Customer lookup afterwards only fills the display
            // field for the redrawn form.
            ViewBag.ReportData = new WOrderReportDAO().GetPendingOrderData(model, MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());

            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportPendingOrder(RIPendingOrder model)
        {
            ViewBag.ReportExport = true;
            model.CustomerId = ScopedCustomerId(model.CustomerId);

            return ExcelFileContent(RenderPartialViewToString("_ReportPendingOrder", new WOrderReportDAO().GetPendingOrderData(model, MaxRow)));
        }

        #endregion



        #region Bugun Girilen Siparisler

        /// <summary>
        /// Works like PendingOrder: a positive dealerId wins, then non-responsible users are pinned
        /// to their own customer, and everyone else gets an empty filter.
        /// </summary>
        public ActionResult TodayOrder(int? dealerId = null)
        {
            if (dealerId.HasValue && dealerId > 0)
            {
                int customerId = WCustomerDAO.GetCustomerCode(dealerId.Value);
                return NView(new RITodayOrder() { CustomerId = customerId, Customer = WCustomerDAO.GetLookupEntity(customerId) });
            }

            if (!WLogonDetail.IsResponsible)
                return NView(new RITodayOrder() { CustomerId = WLogonDetail.CustomerId, Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault()) });
            else
                return NView(new RITodayOrder());
        }

        [HttpPost]
        public ActionResult TodayOrder(RITodayOrder model)
        {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            // GetTodayOrderData receives the model after scoping, so a non-responsible user's
            // posted id never reaches it.
            ViewBag.ReportData = new WOrderReportDAO().GetTodayOrderData(model, MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportTodayOrder(RITodayOrder model)
        {
            ViewBag.ReportExport = true;
            model.CustomerId = ScopedCustomerId(model.CustomerId);

            return ExcelFileContent(RenderPartialViewToString("_ReportTodayOrder", new WOrderReportDAO().GetTodayOrderData(model, MaxRow)));
        }

        #endregion


        #region Faturalasan Siparisler Raporu

        /// <summary>
        /// Same pre-fill order as PendingOrder and TodayOrder, but it builds an RIInvoicedOrder for
        /// the invoiced-orders filter.
        /// </summary>
        public ActionResult InvoicedOrder(int? dealerId = null)
        {
            if (dealerId.HasValue && dealerId > 0)
            {
                int customerId = WCustomerDAO.GetCustomerCode(dealerId.Value);
                return NView(new RIInvoicedOrder() { CustomerId = customerId, Customer = WCustomerDAO.GetLookupEntity(customerId) });

            }

            if (!WLogonDetail.IsResponsible)
                return NView(new RIInvoicedOrder() { CustomerId = WLogonDetail.CustomerId, Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault()) });
            else
                return NView(new RIInvoicedOrder());


        }

        [HttpPost]
        public ActionResult InvoicedOrder(RIInvoicedOrder model)
        {
            model.CustomerId = ScopedCustomerId(model.CustomerId);
            ViewBag.ReportData = new WOrderReportDAO().GetInvoicedOrderData(model, MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportInvoicedOrder(RIInvoicedOrder model)
        {
            ViewBag.ReportExport = true;
            model.CustomerId = ScopedCustomerId(model.CustomerId);

            // Renders _ReportInvoicedOrder with the same scoped model and row cap as the screen
            // action, so the file matches what InvoicedOrder would display.
            return ExcelFileContent(RenderPartialViewToString("_ReportInvoicedOrder", new WOrderReportDAO().GetInvoicedOrderData(model, MaxRow)));
        }

        #endregion

        #region Ziyaretler

        /// <summary>
        /// Group membership is tested by the exact group name strings. Members of either group get
        /// the filter fixed to their own party, and the view receives isSalesRep as the string
        /// "true".
        /// </summary>
        public ActionResult Visits()
        {
            var partyGroupList = AccessConfigurator.GetStrPartyGroupList();
            if (partyGroupList.Contains("Satış Temsilcisi") || partyGroupList.Contains("Uygulama Ustası"))
            {   // Satiş temsilcisi veya Uygulama Ustasi
                ViewBag.isSalesRep = "true";

                RIVisit entity = new RIVisit()
                {
                    PartyId = Dorlevel.CRM.Lib.LogonDetail.Current.PartyId,
                    Party = Dorlevel.CRM.DataAccess.PartyDAO.GetPartyById(Dorlevel.CRM.Lib.LogonDetail.Current.PartyId)
                };

                return NView(entity);
            }
            else
                return NView(new RIVisit());
        }



        [HttpPost]
        public ActionResult Visits(RIVisit model)
        {
            // A lookup Code of 0 is treated as no selection, so each such lookup is set to null
            // before the model reaches GetVisitData.
            if (model.Customer.Code == 0)
                model.Customer = null;
            if (model.SubReseller.Code == 0)
                model.SubReseller = null;
            if (model.SEventDef.Code == 0)
                model.SEventDef = null;
            // VisitReason is cleared on every post, whatever the form sent.
            model.VisitReason = null;
            if (model.Project.Code == 0)
                model.Project = null;

            var partyGroupList = AccessConfigurator.GetStrPartyGroupList();

            // For the two groups, any posted party is overwritten with the logged-in user's party
            // and PartyId. isSalesRep is set again here because the flag does not carry over from
            // the GET request.
            if (partyGroupList.Contains("Satış Temsilcisi") || partyGroupList.Contains("Uygulama Ustası"))
            {   // Satiş temsilcisi veya Uygulama Ustasi
                ViewBag.isSalesRep = "true";
                model.Party = Dorlevel.CRM.DataAccess.PartyDAO.GetPartyById(Dorlevel.CRM.Lib.LogonDetail.Current.PartyId);
                model.PartyId = Dorlevel.CRM.Lib.LogonDetail.Current.PartyId;
            }
            else
            {
                // Users outside those groups may choose any party, and a Code of 0 clears the
                // party filter.
                if (model.Party.Code == 0)
                    model.Party = null;
            }
            // Runs the visit query with the cleaned model and the MaxRow cap.
            ViewBag.ReportData = new WVisitReportDAO().GetVisitData(model, MaxRow);
            return NView(model);
        }


        #endregion
    }
}
