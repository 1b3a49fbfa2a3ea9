using System.Collections.Generic;
using System.IO;
using System.Web.Mvc;
using System.Web.Security;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Web.Mvc;
using Telerik.Web.Mvc;

namespace Dorlevel.CRM.Web.Mvc
{
    /// <summary>
    /// Base of the CRM's server-rendered pages.
    /// </summary>
    public abstract class CRMController : Controller
    {
        /// <summary>
        /// The TempData key of the warnings (a List&lt;string&gt;) that the next rendered page shows.
        /// </summary>
        public const string WarningNotificationsKey = "WarningNotifications";

        /// <summary>
        /// A sign-in lives in the session (LogonDetail): once the session is gone, the forms cookie alone signs
        /// nobody in, and the user is sent to sign in again.
        /// </summary>
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            if (Request.IsAuthenticated && !LogonDetail.Current.IsAuthenticated)
            {
                FormsAuthentication.SignOut();
                filterContext.Result = new RedirectResult(FormsAuthentication.LoginUrl + "?ReturnUrl=" + Url.Encode(Request.RawUrl));
            }
        }

        /// <summary>
        /// Adds a warning for the user; it is kept until a page shows it, also across a redirect.
        /// </summary>
        protected void AddWarningNotification(string message)
        {
            var warnings = TempData[WarningNotificationsKey] as List<string> ?? new List<string>();
            warnings.Add(message);
            TempData[WarningNotificationsKey] = warnings;
        }

        /// <summary>
        /// The grid's rows as the model of the action's view; GridActionAttribute answers it as JSON.
        /// </summary>
        protected ActionResult GridViewModel<T>(NGridData<T> gridData)
        {
            return View(new GridModel(gridData.Data, gridData.Total));
        }

        /// <summary>
        /// The HTML of the partial view rendered with the model.
        /// </summary>
        protected string RenderPartialViewToString(string viewName, object model)
        {
            ViewData.Model = model;
            using (var writer = new StringWriter())
            {
                ViewEngineResult viewResult = ViewEngines.Engines.FindPartialView(ControllerContext, viewName);
                var viewContext = new ViewContext(ControllerContext, viewResult.View, ViewData, TempData, writer);
                viewResult.View.Render(viewContext, writer);
                viewResult.ViewEngine.ReleaseView(ControllerContext, viewResult.View);
                return writer.ToString();
            }
        }
    }
}
