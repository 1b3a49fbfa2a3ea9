using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using Dorlevel.Framework.Core.Cfg;

namespace Dorlevel.Framework.Web.Mvc
{
    /// <summary>
    /// The HttpApplication of the MVC applications (the class that Global.asax names derives
    /// from it). At start it configures the framework (NPersister reads bin/hibernate.cfg.xml) and
    /// registers the routes: {controller}/{action}/{id}, Home/Index by default, looking first in the namespace
    /// of the application's own class (the one Global.asax inherits) and below it, since the libraries it
    /// references may hold controllers of the same name.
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
            var application = GetType();
            while (application.BaseType != typeof(NMvcApplication))
                application = application.BaseType;
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new[] { application.Namespace + ".*" });
        }
    }
}
