namespace Dorlevel.Reporting.Engine.Entity.Common
{
    /// <summary>
    /// The input of a report that is rendered from an RDL definition.
    /// </summary>
    public class RDLReportInput : ReportInputData
    {
    }
}
