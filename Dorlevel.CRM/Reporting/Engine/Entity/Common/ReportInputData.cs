namespace Dorlevel.Reporting.Engine.Entity.Common
{
    /// <summary>
    /// Base of what a report is run with: the filter values of its form.
    /// </summary>
    public class ReportInputData
    {
    }
}
