/*
 * Provides a shared base for the CRM's controllers. After base initialization, each request copies
 * responsibility and customer id from WLogonDetail into ViewBag. It exposes the basket through
 * WBasket. Its WView overloads copy a model's error notifications into ModelState before
 * rendering.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Web.Mvc;
using Dorlevel.CRM.Quataza.Resource;
using Dorlevel.CRM.Quataza.Web;
using System.Web.Routing;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public abstract class QuatazaBaseController : CRMController
    {
        protected override void Initialize(RequestContext requestContext)
        {
            base.Initialize(requestContext);
            ViewBag.IsResponsible = WLogonDetail.IsResponsible;
            ViewBag.CustomerId = WLogonDetail.CustomerId;
        }

        protected void AddValidationToModelState(MBase model)
        {
            if (model.Assigned())
            {
                var errNotifications = model.Notifications.Where(x => x.Type == NotificationTypes.Error);
                foreach (var item in errNotifications)
                {
                    // The empty key makes each message a model-wide error that is not tied to a
                    // property, and only Error-type notifications reach here.
                    ModelState.AddModelError("", item.Message);
                }
            }
        }

        public BasketContainer BasketContainer
        {
            get
            {
                // Each read calls TryGetOrCreate again, because this property keeps no cached
                // copy.
                return WBasket.TryGetOrCreate();
            }
        }

        #region WView
        protected ActionResult WView()
        {
            return base.View();
        }

        protected ActionResult WView(object model)
        {
            // A model that is not an MBase, including null, skips validation and is rendered
            // unchanged.
            if (model is MBase)
            {
                AddValidationToModelState(model as MBase);
            }

            return base.View(model);
        }

        protected ActionResult WView(String viewName, object model)
        {
            if (model is MBase)
            {
                AddValidationToModelState(model as MBase);
            }

            return base.View(viewName, model);
        }
        #endregion
    }
}
