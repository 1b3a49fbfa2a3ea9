using System.Web.Mvc;

namespace Dorlevel.CRM.Web.Models.Dashboard
{
    public class DashboardFieldSettings
    {
        public DashboardReports DashboardReportType { get; set; }
    }

    /// <summary>
    /// A report on the dashboard. DataChange tells it what the user changed (a DataChangeStates
    /// and the new value); it puts what its view needs into ViewData.
    /// </summary>
    public abstract class DashboardField
    {
        protected DashboardField()
        {
            Settings = new DashboardFieldSettings();
            ViewData = new ViewDataDictionary();
        }

        public DashboardFieldSettings Settings { get; set; }

        public ViewDataDictionary ViewData { get; set; }

        public virtual void DataChange(params object[] dataChanged)
        {
        }
    }
}
