namespace Dorlevel.CRM.DataAccess
{
    /// <summary>
    /// What a page shows a record for.
    /// </summary>
    public enum ViewModeEnum
    {
        Search,
        Update,
        View
    }
}
