/*
 * Serves visit, project and invoice reports, both as on-screen views and as Excel downloads. Each
 * POST action first normalizes the posted filter model: lookups with Code 0 become null and some
 * fields are cleared outright. It then narrows the model by the logged-in user's party groups or
 * responsibility flag and hands it, with MaxRow, to a report DAO. Export actions set
 * ViewBag.ReportExport, render a partial view of the DAO result to a string and return it through
 * ExcelFileContent. The three project actions carry near-identical region and sales-rep logic, so
 * a change to one usually has to be mirrored in the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Collections;
using Dorlevel.Reporting.Engine;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Common.Controllers;
using Dorlevel.CRM.Web.Controllers;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using WProjectDAO = Dorlevel.CRM.Quataza.DataAccess.ProjectDAO;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.Framework.Entity;
using Dorlevel.CRM.Entity.Channel;
using Dorlevel.CRM.Entity.Project;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Web.Controllers;
using Dorlevel.CRM.Lib;
using System.Web.Mvc;
using SaleUtility.Helpers;
using Dorlevel.Common.DataExchange.DataProvider;
using Dorlevel.Framework.Common;
using Dorlevel.CRM.Common.Classes;
using Dorlevel.Framework.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Report2Controller : MSExcelExportController
    {
        #region Export Visits
        /// <summary>
        /// Ziyaret excel kayıtlarının çıkartılmasını sağlar.
        /// </summary>
        /// <param name="model">Report Index</param>
        /// <returns>Action Result</returns>
        [HttpPost]
        public ActionResult ExportVisits(RIVisit model)
        {
            // Set before the partial view is rendered, so the view can tell it is producing export
            // output rather than the on-screen report.
            ViewBag.ReportExport = true;

            //Girilen isimler null kontrolü
            if (model.Customer.Code == 0) { model.Customer = null; }
            // A lookup whose Code is 0 counts as no selection and is replaced with null. The model
            // binder must supply these objects, because a null lookup would throw on the Code
            // check.
            if (model.SubReseller.Code == 0) { model.SubReseller = null; }
            if (model.SEventDef.Code == 0) { model.SEventDef = null; }

            // VisitReason is always cleared, so any reason posted from the form never reaches the
            // query.
            model.VisitReason = null;

            //Proje seçili gelmiyorsa nulla atmak
            if (model.Project.Code == 0) { model.Project = null; }

            //EYS13 için model temsilcileri barındırıyorsa seçimi sabitlemek(hepsini)
            List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
            // Members of these groups get their own party forced onto the model, overwriting
            // whatever party was posted. For example, a sales rep who posts another party's code
            // still receives only rows for LogonDetail.Current.PartyId.
            if (partyGroupList.Contains("Satış Temsilcisi") || partyGroupList.Contains("Uygulama Ustası"))
            {
                ViewBag.isSalesRep = "true";
                model.Party = PartyDAO.GetPartyById(LogonDetail.Current.PartyId);
                model.PartyId = LogonDetail.Current.PartyId;
            }
            else if (model.Party.Code == 0) { model.Party = null; }

            // The DAO result is rendered through the same partial view the report uses, then
            // wrapped as an Excel file response.
            return ExcelFileContent(RenderPartialViewToString("_ReportVisits", new WVisitReportDAO().GetVisitData(model, MaxRow)));
        }
        #endregion

        #region Export Projects
        /// <summary>
        /// Proje raporlarını çıkartmayı sağlar.
        /// </summary>
        /// <returns>Raporu döndürür</returns>
        public ActionResult Projects()
        {
            #region Bölge Temsilcisi İse Bölgesini Sabit Olarak Ata (Excel)
            List<String> partyGroup = AccessConfigurator.GetStrPartyGroupList();
            // Regional users get only the regions for their own node, stored as returned rather
            // than converted to a select list, and the view is flagged as regional.
            if (partyGroup.Contains("Satış Temsilcisi") || partyGroup.Contains("Satış Bölge Müdürü"))
            {
                //list box satış temsilcisi oluğu için sabit yaptık.
                ViewBag.RegionList = WExcelReportDAO.GetRegions(WLogonDetail.Current.NodeId);
                ViewBag.isRegional = "true";
            }
            // Broader groups get every region as a nullable select list. A user in groups from
            // both checks ends up with this list, because it overwrites the one set above. A user
            // in neither gets no RegionList at all.
            if (partyGroup.Contains("Satış Destek") || partyGroup.Contains("Pazarlama") || partyGroup.Contains("Satış Müdürü") || partyGroup.Contains("Admin"))
            {
                IList<NodeEntity> regionList = WExcelReportDAO.GetRegions();
                ViewBag.RegionList = regionList.ToNullableSelectList("Code", "Name", null, null, true);
            }
            if (partyGroup.Contains("Satış Temsilcisi"))
            {
                // Sales reps see the form prefilled with their own party, so the first report is
                // already restricted to them.
                ViewBag.isSalesRep = "true";
                RIProject model = new RIProject
                {
                    PartyId = LogonDetail.Current.PartyId,
                    Party = PartyDAO.GetPartyById(LogonDetail.Current.PartyId)
                };
                return NView(model);
            }
            #endregion
            return NView(new RIProject());
        }

        [HttpPost]
        public ActionResult Projects(RIProject model)
        {
            //Girilen isimler null kontrolü
            if (model.Reseller.Code == 0) { model.Reseller = null; }
            if (model.SubReseller.Code == 0) { model.SubReseller = null; }

            // ProjectType is always cleared, so a posted project type never filters the report.
            model.ProjectType = null;

            #region Bölge Temsilcisi İse Bölgesini Sabit Olarak Ata (Excel)
            List<String> partyGroup = AccessConfigurator.GetStrPartyGroupList();
            // Unlike the GET action, every user who is not regional falls into the else branch and
            // receives the full region list, whatever their group.
            if (partyGroup.Contains("Satış Temsilcisi") || partyGroup.Contains("Satış Bölge Müdürü"))
            {
                //list box satış temsilcisi olduğu için sabit yaptık.
                ViewBag.RegionList = WExcelReportDAO.GetRegions(WLogonDetail.Current.NodeId);
                ViewBag.isRegional = "true";
            }
            else
            {
                IList<NodeEntity> regionList = WExcelReportDAO.GetRegions();
                ViewBag.RegionList = regionList.ToNullableSelectList("Code", "Name", null, null, true);
            }
            if (partyGroup.Contains("Satış Temsilcisi"))
            {
                ViewBag.isSalesRep = "true";
                model.Party = PartyDAO.GetPartyById(LogonDetail.Current.PartyId);
                model.PartyId = LogonDetail.Current.PartyId;
            }
            else if (model.Party.Code == 0) { model.Party = null; }
            #endregion
            // The results go into ViewBag and the same model is returned, so the form redisplays
            // with the filters that produced the data.
            ViewBag.ReportData = new WProjectReportDAO().GetProjectData(model, MaxRow);
            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportProjects(RIProject model)
        {
            // Apart from the export flag and the response type, this follows the POST action step
            // by step; region lists are still placed in ViewBag before the partial is rendered.
            ViewBag.ReportExport = true;

            //Girilen isimler null kontrolü
            if (model.Reseller.Code == 0) { model.Reseller = null; }
            if (model.SubReseller.Code == 0) { model.SubReseller = null; }

            model.ProjectType = null;

            #region Bölge Temsilcisi İse Bölgesini Sabit Olarak Ata (Excel)
            List<String> partyGroup = AccessConfigurator.GetStrPartyGroupList();
            if (partyGroup.Contains("Satış Temsilcisi") || partyGroup.Contains("Satış Bölge Müdürü"))
            {
                //list box satış temsilcisi olduğu için sabit yaptık.
                ViewBag.RegionList = WExcelReportDAO.GetRegions(WLogonDetail.Current.NodeId);
                ViewBag.isRegional = "true";
            }
            else
            {
                IList<NodeEntity> regionList = WExcelReportDAO.GetRegions();
                ViewBag.RegionList = regionList.ToNullableSelectList("Code", "Name", null, null, true);
            }
            if (partyGroup.Contains("Satış Temsilcisi"))
            {
                ViewBag.isSalesRep = "true";
                model.Party = PartyDAO.GetPartyById(LogonDetail.Current.PartyId);
                model.PartyId = LogonDetail.Current.PartyId;
            }
            else if (model.Party.Code == 0) { model.Party = null; }
            #endregion
            return ExcelFileContent(RenderPartialViewToString("_ReportProjects", new WProjectReportDAO().GetProjectData(model, MaxRow)));
        }
        #endregion

        #region Faturalar
        /// <summary>
        /// Cari faturalarını çıkartmayı sağlar
        /// </summary>
        /// <returns>Rapor</returns>
        public ActionResult Invoice()
        {
            #region Eğer sorumluluk durumu varsa
            // Users without the responsibility flag get the form prefilled with their own
            // customer. A null CustomerId is looked up as 0.
            if (!WLogonDetail.IsResponsible)
            {
                RIInvoice invoice = new RIInvoice
                {
                    CustomerId = WLogonDetail.CustomerId,
                    Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId ?? default(int)),
                };
                return NView(invoice);
            }
            #endregion
            return NView(new RIInvoice());
        }


        [HttpPost]
        public ActionResult Invoice(RIInvoice model)
        {
            // The customer is forced for users without the responsibility flag, so a posted
            // CustomerId cannot widen their report.
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }

            #region Eğer sorumluluk durumu yoksa
            // For users on an internal node, a customer is mandatory. For example, a null
            // CustomerId becomes 0 through GetValueOrDefault, an error is added and the view
            // returns with no ReportData. IsExternal must hold a value here, since .Value is read
            // directly.
            if (!Web.WLogonDetail.Current.Node.IsExternal.Value)
            {
                if (model.CustomerId.GetValueOrDefault() == 0)
                {
                    string str = "Cari Kodu : Bu sahanın değeri boş geçilemez.";
                    ModelValidation.AddError(str);
                    return NView(model);
                }
            }
            #endregion

            // The query runs first; the Customer lookup is then rebuilt from the id so the
            // redisplayed form shows the selected customer.
            ViewBag.ReportData = new WInvoiceReportDAO().GetInvoiceData(model, MaxRow);
            model.Customer = WCustomerDAO.GetLookupEntity(model.CustomerId ?? default(int));

            return NView(model);
        }

        [HttpPost]
        public ActionResult ExportInvoice(RIInvoice model)
        {
            ViewBag.ReportExport = true;

            // Unlike the Invoice POST, the export applies no required-customer check, only the
            // same customer override for users without the responsibility flag.
            if (!WLogonDetail.IsResponsible)
            {
                model.CustomerId = WLogonDetail.CustomerId;
            }

            return ExcelFileContent(RenderPartialViewToString("_ReportInvoice", new WInvoiceReportDAO().GetInvoiceData(model, MaxRow)));
        }
        #endregion
    }
}
