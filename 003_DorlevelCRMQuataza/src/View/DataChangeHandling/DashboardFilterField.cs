/*
 * Turns a dashboard date-filter choice into a day-grouped date range and writes its start, end and
 * interval into ViewData. It does this for the dashboard report this instance is set up for.
 * DataChange overrides a base method: callers pass a change state first and its payload second,
 * and the report type in Settings picks which case runs. Each date-filter change also stores the
 * filter in TotalSalesDateFilter, so the last chosen filter stays on the instance between calls.
 * The two collection charts also accept a single-date change, which lands in ViewData under
 * CollectionDate.
 */
#region Imports
using System;
using Enums = Dorlevel.CRM.Common.Enumerator;
using Dorlevel.CRM.Main.Models;
using Dorlevel.CRM.Web.Models;
using Dorlevel.CRM.Business;
using Enumerator = Dorlevel.CRM.Common;
using Resources = Dorlevel.CRM.Resource;
using Dorlevel.CRM.Lib;
#endregion

namespace Dorlevel.CRM.Quataza.View.DataChangeHandling
{
    public partial class DashboardFilterField
    {
        #region fields

        /// <summary>
        /// Last date filter received through a DateFilterChange, shared by every report case. Its
        /// integer value is read as a number of months to look back. It keeps its default until the
        /// first such change arrives.
        /// </summary>
        private Dorlevel.CRM.Web.Models.Dashboard.DateFilterSelectListItem TotalSalesDateFilter;

        #endregion Fields

        #region ViewData Properties
        #endregion

        #region override methods

        /// <summary>
        /// Import changing events suitable with this dashboard data
        /// </summary>
        /// <param name="dataChanged">dataChanged</param>
        public override void DataChange(params object[] dataChanged)
        {
            // Report types outside the five listed cases fall to default and leave ViewData
            // untouched; dataChanged is read only inside a matched case.
            switch (this.Settings.DashboardReportType)
            {
                case Dorlevel.CRM.Web.Models.Dashboard.DashboardReports.TotalSoldReport:

                    // Slot 0 must hold a DataChangeStates and, for a date-filter change, slot 1 a
                    // DateFilterSelectListItem. An empty array throws IndexOutOfRangeException and
                    // a wrong type throws InvalidCastException. Any other state does nothing for
                    // this report.
                    if ((DataChangeStates)dataChanged[0] == DataChangeStates.DateFilterChange)
                    {
                        this.TotalSalesDateFilter = (Dorlevel.CRM.Web.Models.Dashboard.DateFilterSelectListItem)dataChanged[1];
                        Dorlevel.CRM.Common.Business.DateRangeUtility dateRange = new Dorlevel.CRM.Common.Business.DateRangeUtility();

                        // Worked example: a filter whose integer value is 3 moves the start three
                        // calendar months back from now and drops the time, giving midnight three
                        // months earlier. From a 31st, AddMonths clamps to the last day of the
                        // shorter month. A value of 0 starts the range today.
                        var filterStart = DateTime.Now.AddMonths(-(int)this.TotalSalesDateFilter).Date;
                        // The range runs from filterStart to today, both at midnight, with Day
                        // grouping passed in. The Interval stored below is read back from the
                        // range object after Init, not taken from this argument.
                        dateRange.Init(Dorlevel.CRM.Common.Enumerator.DateGroupingEnum.Day, filterStart, DateTime.Now.Date);
                        // ToShortDateString formats with the current thread culture, so these
                        // strings vary with culture. This case writes only start, end and
                        // interval, with no FilterType or title key, and calls Init once.
                        this.ViewData["TotalSalesStartDate"] = dateRange.Start.ToShortDateString();
                        this.ViewData["TotalSalesEndDate"] = dateRange.End.ToShortDateString();
                        this.ViewData["TotalSalesInterval"] = (int)dateRange.Interval;
                    }
                    break;
                // Same date-filter handling as TotalSoldReport, plus FilterType and title keys.
                // The four chart cases from here write the same five keys; only the collection
                // charts also take a DateChange.
                case Dorlevel.CRM.Web.Models.Dashboard.DashboardReports.TotalSalesChart:
                    if ((DataChangeStates)dataChanged[0] == DataChangeStates.DateFilterChange)
                    {
                        this.TotalSalesDateFilter = (Dorlevel.CRM.Web.Models.Dashboard.DateFilterSelectListItem)dataChanged[1];
                        Dorlevel.CRM.Common.Business.DateRangeUtility dateRange = new Dorlevel.CRM.Common.Business.DateRangeUtility();

                        var filterStart = DateTime.Now.AddMonths(-(int)this.TotalSalesDateFilter).Date;
                        dateRange.Init(Dorlevel.CRM.Common.Enumerator.DateGroupingEnum.Day, filterStart, DateTime.Now.Date);
                        // Feeds the range's own Interval, Start and End back into Init, so the
                        // keys written below reflect this second pass.
                        dateRange.Init(dateRange.Interval, dateRange.Start, dateRange.End);

                        this.ViewData["TotalSalesStartDate"] = dateRange.Start.ToShortDateString();
                        this.ViewData["TotalSalesEndDate"] = dateRange.End.ToShortDateString();
                        this.ViewData["TotalSalesInterval"] = (int)dateRange.Interval;
                        // FilterType stores the same integer month count used to compute
                        // filterStart.
                        this.ViewData["FilterType"] = (int)this.TotalSalesDateFilter;
                        // A fixed key string, the same in every chart case, rather than text from
                        // a resource lookup.
                        this.ViewData["TotalSalesTitle"] = "GUNLUK_CIRO_TABLOSU";
                    }

                    break;
                // Mobile variant of TotalSalesChart; its date-filter branch writes the same five
                // keys with the same values.
                case Dorlevel.CRM.Web.Models.Dashboard.DashboardReports.TotalSalesChartforMobile:
                    if ((DataChangeStates)dataChanged[0] == DataChangeStates.DateFilterChange)
                    {
                        this.TotalSalesDateFilter = (Dorlevel.CRM.Web.Models.Dashboard.DateFilterSelectListItem)dataChanged[1];
                        Dorlevel.CRM.Common.Business.DateRangeUtility dateRange = new Dorlevel.CRM.Common.Business.DateRangeUtility();

                        var filterStart = DateTime.Now.AddMonths(-(int)this.TotalSalesDateFilter).Date;
                        dateRange.Init(Dorlevel.CRM.Common.Enumerator.DateGroupingEnum.Day, filterStart, DateTime.Now.Date);
                        dateRange.Init(dateRange.Interval, dateRange.Start, dateRange.End);

                        this.ViewData["TotalSalesStartDate"] = dateRange.Start.ToShortDateString();
                        this.ViewData["TotalSalesEndDate"] = dateRange.End.ToShortDateString();
                        this.ViewData["TotalSalesInterval"] = (int)dateRange.Interval;
                        this.ViewData["FilterType"] = (int)this.TotalSalesDateFilter;
                        this.ViewData["TotalSalesTitle"] = "GUNLUK_CIRO_TABLOSU";
                    }
                    break;
                // Besides the date filter, this chart accepts a DateChange whose payload is a
                // single date.
                case Dorlevel.CRM.Web.Models.Dashboard.DashboardReports.CollectionChart:
                    if ((DataChangeStates)dataChanged[0] == DataChangeStates.DateFilterChange)
                    {
                        this.TotalSalesDateFilter = (Dorlevel.CRM.Web.Models.Dashboard.DateFilterSelectListItem)dataChanged[1];
                        Dorlevel.CRM.Common.Business.DateRangeUtility dateRange = new Dorlevel.CRM.Common.Business.DateRangeUtility();

                        var filterStart = DateTime.Now.AddMonths(-(int)this.TotalSalesDateFilter).Date;
                        dateRange.Init(Dorlevel.CRM.Common.Enumerator.DateGroupingEnum.Day, filterStart, DateTime.Now.Date);
                        dateRange.Init(dateRange.Interval, dateRange.Start, dateRange.End);

                        this.ViewData["TotalSalesStartDate"] = dateRange.Start.ToShortDateString();
                        this.ViewData["TotalSalesEndDate"] = dateRange.End.ToShortDateString();
                        this.ViewData["TotalSalesInterval"] = (int)dateRange.Interval;
                        this.ViewData["FilterType"] = (int)this.TotalSalesDateFilter;
                        this.ViewData["TotalSalesTitle"] = "GUNLUK_CIRO_TABLOSU";
                    }
                    else if ((DataChangeStates)dataChanged[0] == DataChangeStates.DateChange)
                    {
                        // Unboxes slot 1 as DateTime, so the payload must be a boxed DateTime;
                        // null or another type throws. This branch leaves TotalSalesDateFilter and
                        // the range keys as they were.
                        this.ViewData["CollectionDate"] = (DateTime)dataChanged[1];
                    }
                    break;
                // Mobile counterpart of CollectionChart, handling both change states the same way.
                case Dorlevel.CRM.Web.Models.Dashboard.DashboardReports.CollectionChartForMobile:
                    if ((DataChangeStates)dataChanged[0] == DataChangeStates.DateFilterChange)
                    {
                        this.TotalSalesDateFilter = (Dorlevel.CRM.Web.Models.Dashboard.DateFilterSelectListItem)dataChanged[1];
                        Dorlevel.CRM.Common.Business.DateRangeUtility dateRange = new Dorlevel.CRM.Common.Business.DateRangeUtility();

                        var filterStart = DateTime.Now.AddMonths(-(int)this.TotalSalesDateFilter).Date;
                        dateRange.Init(Dorlevel.CRM.Common.Enumerator.DateGroupingEnum.Day, filterStart, DateTime.Now.Date);
                        dateRange.Init(dateRange.Interval, dateRange.Start, dateRange.End);

                        this.ViewData["TotalSalesStartDate"] = dateRange.Start.ToShortDateString();
                        this.ViewData["TotalSalesEndDate"] = dateRange.End.ToShortDateString();
                        this.ViewData["TotalSalesInterval"] = (int)dateRange.Interval;
                        this.ViewData["FilterType"] = (int)this.TotalSalesDateFilter;
                        this.ViewData["TotalSalesTitle"] = "GUNLUK_CIRO_TABLOSU";
                    }
                    else if ((DataChangeStates)dataChanged[0] == DataChangeStates.DateChange)
                    {
                        this.ViewData["CollectionDate"] = (DateTime)dataChanged[1];
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
