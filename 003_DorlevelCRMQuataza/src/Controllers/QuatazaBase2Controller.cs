/*
 * Abstract base for Quataza controllers that adds per-request view data and validation reporting.
 * After base initialization it puts the logged-on user's responsible flag and customer id into
 * ViewBag, so every derived controller's views receive them. The WJson and WView overloads hide
 * the inherited members; when the model is an MBase, its error notifications are copied into
 * ModelState and ModelValidation before the result is built. BasketContainer gives derived
 * controllers the current basket through WBasket.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Models;
using Dorlevel.CRM.Quataza.Resource;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Persister.Transaction;
using Dorlevel.Framework.SharedViews.Resource;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Mvc;
using System.Web.Routing;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public abstract class QuatazaBase2Controller : CRM2Controller
    {
        protected override void Initialize(RequestContext requestContext)
        {
            base.Initialize(requestContext);
            
            ViewBag.IsResponsible = WLogonDetail.IsResponsible;
            ViewBag.CustomerId = WLogonDetail.CustomerId;
        }

        protected void AddValidationToModelState(MBase model)
        {
            // Models for which Assigned() is false are skipped, and only Error notifications are
            // copied, so other notification types never reach ModelState.
            if (model.Assigned())
            {
                foreach (Notification notification in model.Notifications.Where(x => x.Type == NotificationTypes.Error))
                {
                    // An empty key makes this a model-level error that is not tied to any field.
                    ModelState.AddModelError("", notification.Message);
                    ModelValidation.AddError(notification.Message);
                }
            }
        }

        public BasketContainer BasketContainer
        {
            // Every read calls TryGetOrCreate, so accessing the property may create a basket.
            get { return WBasket.TryGetOrCreate(); }
        }

        /// <summary>
        /// Because these members use new rather than override, a call made through a base-class
        /// reference reaches the base version and skips this validation copy.
        /// </summary>
        protected new ActionResult WJson(object model)
        {
            if (model is MBase)
            {
                AddValidationToModelState(model as MBase);
            }

            return NJson(model);
        }

        protected new ActionResult WView()
        {
            // This overload does no validation copy and calls View rather than NView.
            return View();
        }

        protected new ActionResult WView(object model)
        {
            if (model is MBase)
            {
                AddValidationToModelState(model as MBase);
            }

            return NView(model);
        }

        protected new ActionResult WView(string viewName, object model)
        {
            if (model is MBase)
            {
                AddValidationToModelState(model as MBase);
            }

            // Unlike the single-model overload, this renders with View and the given view name
            // rather than NView.
            return View(viewName, model);
        }
    }
}
