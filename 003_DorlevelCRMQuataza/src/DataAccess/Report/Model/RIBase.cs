/*
 * Shared base for the report filter classes; adds no members.
 */
namespace Dorlevel.CRM.Quataza.DataAccess.Report.Model
{
    public class RIBase : Dorlevel.Reporting.Engine.Entity.Common.RDLReportInput
    {
        public RIBase()
            : base()
        { }
    }
}
