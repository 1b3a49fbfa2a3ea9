/*
 * Names the kinds of report a dashboard field can show, as
 * DashboardFieldSettings.DashboardReportType.
 */
namespace Dorlevel.CRM.Web.Models.Dashboard
{
    public enum DashboardReports
    {
        TotalSoldReport,
        TotalSalesChart,
        TotalSalesChartforMobile,
        CollectionChart,
        CollectionChartForMobile
    }
}
