using System.Resources;
using Dorlevel.CRM.DataAccess;

namespace Dorlevel.CRM.Web.Models
{
    /// <summary>
    /// The page that a PageExtension adds to: the mode it shows its record in and its texts.
    /// </summary>
    public class PageSource
    {
        public ViewModeEnum PageViewMode { get; set; }
        public ResourceManager LocalResourceManager { get; set; }
    }
}
