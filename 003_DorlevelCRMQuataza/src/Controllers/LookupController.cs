/*
 * Answers autocomplete and lookup requests for projects and customers with JSON built from
 * data-access calls. It also renders the delivery-customer lookup page, whose grid data comes from
 * _GetLookUpDeliveryCustomer. The catalog key and customer id reach that page through ViewBag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Dorlevel.Framework.Web.Mvc;
using Telerik.Web.Mvc;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class LookupController : QuatazaBaseController
    {
        private void SetCatalogKey(string catalogKey)
        {
            ViewBag.CatalogKey = catalogKey;
        }

        public ActionResult GetProjects(string text, int? id = null)
        {
            if (id.HasValue)
            {
                // With an id, this returns projects whose Code equals it; without one, it returns
                // projects ordered by Name. Either way, the result is only the first page of 10.
                NHibernate.Criterion.ICriterion criteria = NHibernate.Criterion.Restrictions.Eq("Code", id);
                var projects = BaseDAO.GetPageOfEntitiesByCriteria<Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectEntity>(criteria, 1, 10);
                return new NJsonResult<Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectEntity>(projects, null, false);
            }
            else
            {
                var hql = string.Format("from BELRORA_ProjectEntity order by Name");
                var projects = CRMCommonDAO.PageOf<Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectEntity>(hql, null, 1, 10);
                return new Dorlevel.Framework.Web.Mvc.NJsonResult<Dorlevel.CRM.Quataza.Entity.BELRORA_ProjectEntity>(projects, null, false);
            }
        }

        public ActionResult GetCustomers(string text)
        {
            var result = WCustomerDAO.GetCustomers(text, 1, 15, false);
            return new NJsonResult<CustomerLookupEntity>(result, null, false);
        }

        public ActionResult GetDeliveryCustomers(int? parentValue, string text)
        {
            // A missing parent is sent as -1, so the DAO never receives the 0 that
            // GetValueOrDefault would give for a null.
            if (parentValue.NotAssigned())
                parentValue = -1;

            var result = WCustomerDAO.GetDeliveryCustomers(parentValue.GetValueOrDefault(), text, 1, 15);
            return new NJsonResult<CustomerLookupEntity>(result, null, false);
        }

        public ActionResult GetDefaultDeliveryCondition(int customerId)
        {
            var defaultDeliveryCondition = WCustomerDAO.GetDefaultDeliveryCondition(customerId);
            
            // The DAO result is converted with ToDeliveryCondition and wrapped in an object with a
            // single defaultDeliveryCondition property, and AllowGet lets GET requests read it.
            return Json(new { defaultDeliveryCondition = defaultDeliveryCondition.ToDeliveryCondition() }, JsonRequestBehavior.AllowGet);
        }

        #region LookUp sayfa metodları
        public ActionResult LookUpDeliveryCustomer(string parentValue, string catalogKey)
        {            
            // parentValue arrives as a string and is converted with ToInt before being stored for
            // the view.
            ViewBag.CustomerId = parentValue.ToInt();
            SetCatalogKey(catalogKey);
            return View();
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult _GetLookUpDeliveryCustomer(string keyword, int? customerId, GridCommand command)
        {
            // customerId must be present, since Value throws on null. The results are the first
            // page of 15 delivery customers matching the keyword.
            PageOf<Dorlevel.CRM.Entity.CustomerLookupEntity> deliveryCustomerList = WCustomerDAO.GetDeliveryCustomers(customerId.Value, keyword, 1, 15);
            return GridViewModel(new NGridData<Dorlevel.CRM.Entity.CustomerLookupEntity>("GridLookUp", deliveryCustomerList));
        }
        #endregion
    }
}
