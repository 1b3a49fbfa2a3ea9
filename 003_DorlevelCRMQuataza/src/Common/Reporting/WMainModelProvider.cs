namespace Dorlevel.CRM.Quataza.Common.Reporting
{
    /// <summary>
    /// Named by an import alias (LibMainModelProvider) only; no code calls a member of it.
    /// </summary>
    public class WMainModelProvider
    {
    }
}
