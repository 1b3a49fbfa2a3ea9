/*
 * Puts a report's two subclass hooks behind public calls: GetDataTable hands the parameters
 * straight to DoGetDataTable, and GetReportFields gives DoFillRCFieldsList a new, empty
 * RCReportFields to add columns to and returns it.
 */
using System.Data;
using Dorlevel.Reporting.Engine.Entity.Common;
using Dorlevel.Reporting.Engine.RDL.Common;

namespace Dorlevel.Reporting.Engine.RDL.Reporting
{
    /// <summary>
    /// A report whose rows a subclass reads (DoGetDataTable) and whose columns it names
    /// (DoFillRCFieldsList).
    /// </summary>
    public abstract class CustomRDLReport
    {
        protected ReportInputData fReportInputData;
        protected int fReportId;

        protected CustomRDLReport(ReportInputData reportInput, int id)
        {
            fReportInputData = reportInput;
            fReportId = id;
        }

        public DataTable GetDataTable(RCDataParameterCollection dataParams)
        {
            return DoGetDataTable(dataParams);
        }

        public RCReportFields GetReportFields()
        {
            var fields = new RCReportFields();
            // Each call builds its own list; a subclass that does not override the hook gets an
            // empty one back.
            DoFillRCFieldsList(fields);
            return fields;
        }

        protected abstract DataTable DoGetDataTable(RCDataParameterCollection dataParams);

        protected virtual void DoFillRCFieldsList(RCReportFields rFields)
        {
        }
    }
}
