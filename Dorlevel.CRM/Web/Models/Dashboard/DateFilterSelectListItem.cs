namespace Dorlevel.CRM.Web.Models.Dashboard
{
    /// <summary>
    /// The periods a dashboard report can show; the number is the months back from today.
    /// </summary>
    public enum DateFilterSelectListItem
    {
        LastMonth = 1,
        LastThreeMonths = 3,
        LastSixMonths = 6,
        LastYear = 12
    }
}
