namespace Dorlevel.CRM.Common.Enumerator
{
    /// <summary>
    /// The unit that a date range's values are grouped by.
    /// </summary>
    public enum DateGroupingEnum
    {
        Day,
        Week,
        Month,
        Year
    }
}
