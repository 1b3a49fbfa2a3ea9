using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Dorlevel.Framework.Core.Cfg;

namespace Dorlevel.Framework.Web.Mvc
{
    /// <summary>
    /// The HttpApplication of the MVC applications (the class that Global.asax names derives
    /// from it). At start it configures the framework (NPersister reads bin/hibernate.cfg.xml) and
    /// registers the routes: {controller}/{action}/{id}, Home/Index by default.
    /// </summary>
    public class NMvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            NAppConfiguration.Configure();
            RegisterRoutes(RouteTable.Routes);
        }

        protected virtual void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional });
        }
    }
}
