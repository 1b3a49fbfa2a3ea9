using System;
using Dorlevel.CRM.Common.Enumerator;

namespace Dorlevel.CRM.Common.Business
{
    /// <summary>
    /// A date range whose ends are moved to the start of their Interval unit (day, Monday of the
    /// week, first of the month, first of the year).
    /// </summary>
    public class DateRangeUtility
    {
        public DateGroupingEnum Interval { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }

        public void Init(DateGroupingEnum interval, DateTime start, DateTime end)
        {
            Interval = interval;
            Start = StartOfUnit(interval, start);
            End = StartOfUnit(interval, end);
        }

        private static DateTime StartOfUnit(DateGroupingEnum interval, DateTime date)
        {
            switch (interval)
            {
                case DateGroupingEnum.Week:
                    return date.Date.AddDays(-(((int)date.DayOfWeek + 6) % 7));
                case DateGroupingEnum.Month:
                    return new DateTime(date.Year, date.Month, 1);
                case DateGroupingEnum.Year:
                    return new DateTime(date.Year, 1, 1);
                default:
                    return date.Date;
            }
        }
    }
}
