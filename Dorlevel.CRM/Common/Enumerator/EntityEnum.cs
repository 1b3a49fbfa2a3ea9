namespace Dorlevel.CRM.Common.Enumerator
{
    /// <summary>
    /// The CRM's entity kinds, by number.
    /// </summary>
    public enum EntityEnum
    {
    }
}
