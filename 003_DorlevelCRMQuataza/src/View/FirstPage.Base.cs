namespace Dorlevel.CRM.Quataza.View
{
    /// <summary>
    /// Quataza's toolbar on the base CRM's start page.
    /// </summary>
    public partial class FirstPage : Dorlevel.CRM.Web.Models.PageExtension
    {
    }
}
