namespace Dorlevel.CRM.Web.Models
{
    /// <summary>
    /// What changed on a dashboard; the first item of the DataChange arguments, the new value the second.
    /// </summary>
    public enum DataChangeStates
    {
        DateFilterChange,
        DateChange
    }
}
