/*
 * Feeds a custom RDL report with bonus data. DoGetDataTable fetches bonus rows from
 * WProgressPaymentReportDAO, using the report input seen as RIProgressPayment, and turns them into
 * a DataTable. DoFillRCFieldsList declares two text fields with display captions and then lets the
 * base class add its own fields.
 */
using System.Data;

using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Reporting.Engine;
using Dorlevel.Reporting.Engine.Common;
using Dorlevel.Reporting.Engine.Entity.Common;
using Dorlevel.Reporting.Engine.RDL.Common;
using Dorlevel.Reporting.Engine.RDL.RDLTypes.Enums;
using Dorlevel.Reporting.Engine.RDL.Reporting;

using Dorlevel.Framework.Web.SessionManager;
using Dorlevel.Framework.Core.Repositories;
using Dorlevel.Framework.Core.ApplicationVariables;
using Dorlevel.Framework.Resource.Common;
using Dorlevel.Framework.Common.CustomParameter;
using Dorlevel.Reporting.Engine.RDL;
using Dorlevel.Framework.Operation.RDLReport.GroupReport.Helper.Dto;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using Dorlevel.CRM.Quataza.DataAccess.Report;

namespace Dorlevel.CRM.Quataza.BusinessLogic.Report
{
    public class WBonusRdlReport : CustomRDLReport
    {
        public WBonusRdlReport(ReportInputData reportInput, int id)
            : base(reportInput, id)
		{
            
        }

        #region Overrides

        protected override DataTable DoGetDataTable(RCDataParameterCollection dataParams)
        {
            #region DataTable

            var bll = new WProgressPaymentReportDAO();
            // The as cast gives null when fReportInputData is not an RIProgressPayment. Null is
            // also passed as the second argument.
            var result = (bll.GetBonusData(fReportInputData as RIProgressPayment, null));
            return result.ToDataTable2();

            #endregion
        }

        protected override void DoFillRCFieldsList(RCReportFields rFields)
        {
            #region Öyle bir FIELD yapısı

            rFields.AddRCReportTextField("FIRMAADI", 0, false, "Firma Adı");
            rFields.AddRCReportTextField("SOZLESMENO", 0, false, "Sözleşme No");
            #endregion

            // Called last, so the two fields above come before any that the base class adds.
            base.DoFillRCFieldsList(rFields);
        }

        #endregion
    }
}
