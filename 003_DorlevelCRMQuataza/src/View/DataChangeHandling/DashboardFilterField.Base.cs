namespace Dorlevel.CRM.Quataza.View.DataChangeHandling
{
    /// <summary>
    /// The date filter of Quataza's sales and collection reports on the base CRM's dashboard.
    /// </summary>
    public partial class DashboardFilterField : Dorlevel.CRM.Web.Models.Dashboard.DashboardField
    {
    }
}
