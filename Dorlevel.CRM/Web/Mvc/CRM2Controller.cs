using System.Collections;
using System.Linq;
using System.Web.Mvc;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Web.Mvc;

namespace Dorlevel.CRM.Web.Mvc
{
    /// <summary>
    /// Base of the CRM's Ajax pages. A page is opened with NView (as a partial view when it is
    /// loaded by Ajax, into a window or a tab) and its forms and grids are answered with NJson and
    /// NRedirect: JSON of the form {"Model", "Notifications", "Redirect"} (NJsonResult), where the
    /// notifications are the action's own followed by the ModelValidation errors as
    /// {"Type": "Error", "Message": ...}.
    /// </summary>
    public abstract class CRM2Controller : CRMController
    {
        private readonly ModelValidation modelValidation = new ModelValidation();

        protected ModelValidation ModelValidation
        {
            get { return modelValidation; }
        }

        /// <summary>
        /// The key under which the edit page's detail lists are kept in the session
        /// (SessionManager): the "SessionGuid" value the page sends, or else the controller's name.
        /// </summary>
        protected string SessionGuid
        {
            get { return Request["SessionGuid"] ?? (string)RouteData.Values["controller"]; }
        }

        protected ActionResult NView()
        {
            return NView(null, null);
        }

        protected ActionResult NView(object model)
        {
            return NView(null, model);
        }

        protected ActionResult NView(string viewName)
        {
            return NView(viewName, null);
        }

        /// <summary>
        /// The view with the ModelValidation errors in ModelState; without its layout when the
        /// request is an Ajax one.
        /// </summary>
        protected ActionResult NView(string viewName, object model)
        {
            foreach (string error in ModelValidation.Errors)
                ModelState.AddModelError("", error);

            if (Request.IsAjaxRequest())
                return PartialView(viewName, model);
            return View(viewName, model);
        }

        protected ActionResult NJson(object model)
        {
            return NJson(model, null);
        }

        protected ActionResult NJson(object model, IEnumerable notifications)
        {
            return new NJsonResult(model, Notifications(notifications));
        }

        protected ActionResult NRedirect(string url)
        {
            return NRedirect(url, null);
        }

        /// <summary>
        /// Sends the page to url: an Ajax request is answered with the address in the JSON reply
        /// (with the notifications), any other with an HTTP redirect.
        /// </summary>
        protected ActionResult NRedirect(string url, IEnumerable notifications)
        {
            if (!Request.IsAjaxRequest())
                return Redirect(url);

            return new NJsonResult(null, Notifications(notifications)) { Redirect = url };
        }

        protected ActionResult WJson(object model)
        {
            return NJson(model);
        }

        protected ActionResult WView()
        {
            return NView();
        }

        protected ActionResult WView(object model)
        {
            return NView(model);
        }

        protected ActionResult WView(string viewName, object model)
        {
            return NView(viewName, model);
        }

        /// <summary>
        /// The HQL of the grid command for the entity T.
        /// </summary>
        protected NCriteriaHqlString GetHqlString<T>(NGridCommand command)
        {
            return command.GetHqlString<T>();
        }

        private IEnumerable Notifications(IEnumerable notifications)
        {
            var errors = ModelValidation.Errors.Select(error => (object)new { Type = "Error", Message = error });
            return notifications == null ? errors.ToList() : notifications.Cast<object>().Concat(errors).ToList();
        }
    }
}
