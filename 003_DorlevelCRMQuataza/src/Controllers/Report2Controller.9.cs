using System.Web.Mvc;
using Dorlevel.CRM.Common.Controllers;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public partial class Report2Controller : MSExcelExportController
    {
    }
}
