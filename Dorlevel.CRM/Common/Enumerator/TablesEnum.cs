namespace Dorlevel.CRM.Common.Enumerator
{
    /// <summary>
    /// The CRM's tables, by number.
    /// </summary>
    public enum TablesEnum
    {
    }
}
