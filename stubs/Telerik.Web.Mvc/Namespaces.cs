// Stand-in for Telerik Extensions for ASP.NET MVC: namespaces that 003 imports without using their types.

namespace Telerik.Web.Mvc.UI.Fluent
{
    internal class Namespace
    {
    }
}

namespace Telerik.Web.Mvc.UI
{
    internal class Namespace
    {
    }
}
