/*
 * Serves the account-related report pages of the report controller: risk, cheque, customer
 * transaction, customer transaction form, BA-BS, progress payment and payment monitoring. Most
 * reports follow the same three-action pattern: a GET that builds an empty filter model, a POST
 * that validates the filter, runs the report's DAO and puts the rows in ViewBag, and an Export
 * POST that renders a partial view to a string and returns it through ExcelFileContent. Each
 * action that takes a filter model first overwrites CustomerId with the logged-on user's customer
 * when WLogonDetail.IsResponsible is false, so those users only ever query their own customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.ComponentModel.DataAnnotations;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Main.Validations;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.CRM.Common.Entity;
using Dorlevel.Framework.Persister;
using Dorlevel.Common.Mvc.Configuration;
using Dorlevel.Framework.Core.Security.Principal;
using Dorlevel.Framework.Core.Configuration;
using Dorlevel.CRM.Resource.Properties;
using Telerik.Web.Mvc.UI.Fluent;
using System.Data.SqlClient;
using NHibernate;
using Dorlevel.CRM.Common.Controllers;

using Dorlevel.CRM.Quataza.DataAccess.Report;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Common.Data;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Report2Controller : MSExcelExportController
    {
        #region Risk Raporu

        /// <summary>
        /// Export only; no customer pinning or validation is applied here, and the filter model
        /// goes to GetRiskData unchanged along with MaxRow.
        /// </summary>
        [HttpPost]
        public ActionResult ExportRisk(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIRisk model)
        {
            // The flag is set before RenderPartialViewToString runs, so it is already in ViewBag
            // while the partial is rendered.
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportRisk", new WRiskReportDAO().GetRiskData(model, MaxRow)));
        }
        #endregion

        #region Çek Senet Raporu

        /// <summary>
        /// Builds the initial filter; a non-responsible user gets their own customer preselected,
        /// and everyone else gets an empty model.
        /// </summary>
        public ActionResult Cheque()
        {
            if (!WLogonDetail.IsResponsible)
            {
                var model = new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICheque();
                model.CustomerId = WLogonDetail.CustomerId;
                // A null logon CustomerId becomes 0 through GetValueOrDefault before the lookup.
                model.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
                return NView(model);
            }

            return NView(new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICheque());
        }

        /// <summary>
        /// Runs the cheque report and redisplays the filter page with the rows in
        /// ViewBag.ReportData.
        /// </summary>
        [HttpPost]
        public ActionResult Cheque(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICheque model)
        {
            // Overwrites whatever customer was posted, e.g. a posted CustomerId 7 becomes 42 for a
            // user whose logon customer is 42.
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            // Reading Value on a null IsExternal throws InvalidOperationException, so the node
            // must always carry a value here.
            if (!WLogonDetail.Current.Node.IsExternal.Value)
            {
                // Null and 0 both count as missing here; in that case the page is returned with a
                // model error and no query runs.
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    ModelValidation.AddError("Cari Kodu : Bu sahanın değeri boş geçilemez.");
                    return NView(model);
                }
            }
            // Runs the query before the customer lookup, so the lookup only fills the display
            // entity for the redisplayed form.
            ViewBag.ReportData = new WChequeReportDAO().GetChequeData(model, MaxRow);
            model.Customer = DataAccess.WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        /// <summary>
        /// No empty-customer check here, unlike the POST that shows the report.
        /// </summary>
        [HttpPost]
        public ActionResult ExportCheque(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICheque model)
        {
            // Same pinning as the display action, so an exported file cannot cover another
            // customer for a non-responsible user.
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportCheque", new WChequeReportDAO().GetChequeData(model, MaxRow)));
        }
        #endregion

        #region Cari Hareket Raporu

        /// <summary>
        /// Same preselection pattern as the cheque filter, using the customer transaction model.
        /// </summary>
        public ActionResult CustomerTransaction()
        {
            if (!WLogonDetail.IsResponsible)
            {
                var model = new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction();
                model.CustomerId = WLogonDetail.CustomerId;
                model.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
                return NView(model);
            }

            return NView(new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction());
        }

        /// <summary>
        /// Validates like Cheque, then reads rows from GetCustomerTransactionData into
        /// ViewBag.ReportData.
        /// </summary>
        [HttpPost]
        public ActionResult CustomerTransaction(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            if (!WLogonDetail.Current.Node.IsExternal.Value)
            {
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    ModelValidation.AddError("Cari Kodu : Bu sahanın değeri boş geçilemez.");
                    return NView(model);
                }
            }
            ViewBag.ReportData = new WCustomerTransactionReportDAO().GetCustomerTransactionData(model, MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        /// <summary>
        /// Renders _ReportCustomerTransaction with the same DAO call the display action uses.
        /// </summary>
        [HttpPost]
        public ActionResult ExportCustomerTransaction(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportCustomerTransaction", new WCustomerTransactionReportDAO().GetCustomerTransactionData(model, MaxRow)));
        }

        #endregion

        #region Cari Hareket Formu
        /// <summary>
        /// Initial filter for the single-record transaction form, prefilled for non-responsible
        /// users.
        /// </summary>
        public ActionResult CustomerTransactionForm()
        {
            if (!WLogonDetail.IsResponsible)
            {
                var model = new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransactionForm();
                model.CustomerId = WLogonDetail.CustomerId;
                model.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
                return NView(model);
            }

            return NView(new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransactionForm());
        }

        /// <summary>
        /// Unlike the other reports, the result is stored on the model itself rather than in
        /// ViewBag.
        /// </summary>
        [HttpPost]
        public ActionResult CustomerTransactionForm(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransactionForm model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            if (!WLogonDetail.Current.Node.IsExternal.Value)
            {
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    ModelValidation.AddError("Cari Kodu : Bu sahanın değeri boş geçilemez.");
                    return NView(model);
                }
            }

            // This overload takes no MaxRow and returns one entity rather than a row set.
            BELRORA_CustomerTransactionFormEntity condition = new WCustomerTransactionReportDAO().GetCustomerTransactionFormData(model);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());

            // When nothing is found, CustomerTransactionForm keeps whatever value the bound model
            // already had.
            if (condition != null)
            {
                model.CustomerTransactionForm = condition;
            }
            return NView(model);
        }

        /// <summary>
        /// Export uses the overload that also takes MaxRow.
        /// </summary>
        [HttpPost]
        public ActionResult ExportCustomerTransactionForm(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransactionForm model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            ViewBag.ReportExport = true;
            // The partial's model is whatever this overload returns, not the model property set by
            // the display action.
            return ExcelFileContent(RenderPartialViewToString("_ReportCustomerTransactionForm", new WCustomerTransactionReportDAO().GetCustomerTransactionFormData(model, MaxRow)));
        }

        #endregion

        #region (BA-BS Raporu
        /// <summary>
        ///  BA-BS Raporu
        /// </summary>
        public ActionResult BA_BS()
        {
            // Reuses the customer transaction filter model, so BA-BS shares its fields and its GET
            // pattern.
            if (!WLogonDetail.IsResponsible)
            {
                var model = new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction();
                model.CustomerId = WLogonDetail.CustomerId;
                model.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
                return NView(model);
            }

            return NView(new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction());
        }

        /// <summary>
        /// Validates the customer like the other reports, then fills ViewBag.ReportData from
        /// GetBA_BSData.
        /// </summary>
        [HttpPost]
        public ActionResult BA_BS(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            if (!WLogonDetail.Current.Node.IsExternal.Value)
            {
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    ModelValidation.AddError("Cari Kodu : Bu sahanın değeri boş geçilemez.");
                    return NView(model);
                }
            }
            // Same DAO class as the customer transaction report, but a different query method.
            ViewBag.ReportData = new WCustomerTransactionReportDAO().GetBA_BSData(model, MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportBA_BS(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RICustomerTransaction model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            ViewBag.ReportExport = true;
            return ExcelFileContent(RenderPartialViewToString("_ReportBA_BS", new WCustomerTransactionReportDAO().GetBA_BSData(model, MaxRow)));
        }

        #endregion

        #region Primden İlerletme Ödemesi
        /// <summary>
        /// Initial filter for the progress payment report, prefilled for non-responsible users.
        /// </summary>
        public ActionResult ProgressPayment()
        {
            if (!WLogonDetail.IsResponsible)
            {
                var model = new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIProgressPayment();
                model.CustomerId = WLogonDetail.CustomerId;
                model.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
                return NView(model);
            }

            return NView(new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIProgressPayment());
        }

        /// <summary>
        /// This display action has no empty-customer check, so an internal user can run it with
        /// CustomerId null or 0.
        /// </summary>
        [HttpPost]
        public ActionResult ProgressPayment(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIProgressPayment model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            // Two separate DAO instances fill two row sets; the view receives them as ReportData
            // and ReportData2.
            ViewBag.ReportData = new WProgressPaymentReportDAO().GetBonusData(model, MaxRow);
            ViewBag.ReportData2 = new WProgressPaymentReportDAO().GetBonus2Data(model, MaxRow);

            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        /// <summary>
        /// Export validates the customer, unlike the display action; on failure it returns the
        /// filter view rather than a file.
        /// </summary>
        [HttpPost]
        public ActionResult ExportProgressPayment(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIProgressPayment model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            // With IsExternal false and CustomerId null or 0, the error path returns before any
            // query runs.
            if (!WLogonDetail.Current.Node.IsExternal.Value)
            {
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    ModelValidation.AddError("Cari Kodu : Bu sahanın değeri boş geçilemez.");
                    return NView(model);
                }
            }
            ViewBag.ReportExport = true;

            // ReportData2 must be set before the partial is rendered, because only the first row
            // set is passed as the partial's model.
            ViewBag.ReportData2 = new WProgressPaymentReportDAO().GetBonus2Data(model, MaxRow);
            return ExcelFileContent(RenderPartialViewToString("_ReportProgressPayment", new WProgressPaymentReportDAO().GetBonusData(model, MaxRow)));
        }
        #endregion

        #region Tahsilat İzleme Raporu

        /// <summary>
        /// Initial filter for payment monitoring, prefilled for non-responsible users.
        /// </summary>
        public ActionResult PaymentMonitoring()
        {
            if (!WLogonDetail.IsResponsible)
            {
                var model = new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIProgressMonitoring();
                model.CustomerId = WLogonDetail.CustomerId;
                model.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
                return NView(model);
            }

            return NView(new Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIProgressMonitoring());
        }

        /// <summary>
        /// Runs the payment monitoring report; one party group is exempt from the customer
        /// requirement.
        /// </summary>
        [HttpPost]
        public ActionResult PaymentMonitoring(Dorlevel.CRM.Quataza.DataAccess.Report.Model.RIProgressMonitoring model)
        {
            if (!WLogonDetail.IsResponsible)
                model.CustomerId = WLogonDetail.CustomerId;
            // The exemption only matters on non-external nodes, where a customer is otherwise
            // required.
            if (!WLogonDetail.Current.Node.IsExternal.Value)
            {
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    // The group list comes from AccessConfigurator and is checked only when the
                    // customer is empty.
                    List<string> strPartyGroupList = AccessConfigurator.GetStrPartyGroupList();

                    // The match is exact and case-sensitive through List.Contains, so the name
                    // must equal the stored group string.
                    if (!strPartyGroupList.Contains("Satış Müdürü"))
                    {
                        ModelValidation.AddError("Cari Kodu : Bu sahanın değeri boş geçilemez.");
                        return NView(model);
                    }
                }
            }

            // For an exempted user this runs with CustomerId null or 0, and the DAO decides how an
            // empty customer filters.
            ViewBag.ReportData = new WPaymentMonitoringReportDAO().GetPaymentMonitoringData(model, MaxRow);

            // An empty customer becomes 0 through GetValueOrDefault, so the lookup is still
            // called.
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId.GetValueOrDefault());
            return NView(model);
        }

        /// <summary>
        /// Shows the payment info for one record; id is taken from the route or query without any
        /// check.
        /// </summary>
        public ActionResult PaymentMonitoringDetail(string id)
        {
            // The view gets no model; everything it shows comes from ViewBag.PaymentReportData.
            ViewBag.PaymentReportData = new WPaymentMonitoringReportDAO().GetPaymentInfo(id);

            return NView();
        }
        #endregion
    }
}
