/*
 * Serves small JSON lookup lists for customers, resellers, delivery customers and their addresses,
 * projects, master projects, banks and products. Each action asks a DAO or business-logic class
 * for only the first page of matches (10 or 15 rows), turns that page into a DataOf shape or an
 * anonymous object, and returns it as JSON. Where a keyword filter is built here, it becomes an
 * HQL "like" parameter wrapped in % wildcards. The actions share no state and can be called in any
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Common.Mvc.Controls;
using NHibernate.Criterion;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.Framework.Core.BusinessLogic;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.DataAccess.Report;
using System;
using Dorlevel.Common.Products.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Lookup2Controller : QuatazaBase2Controller
    {
        private void SetCatalogKey(string catalogKey)
        {
            ViewBag.CatalogKey = catalogKey;
        }       

        public ActionResult GetDeliveryCustomers(string keyword, int? parentId)
        {
            // A missing parentId is replaced by -1 so the DAO always receives an int; only page 1
            // with up to 15 rows is returned.
            if (parentId.NotAssigned()) parentId = -1;

            var teslimatmusterileri = WCustomerDAO.GetDeliveryCustomers(parentId.GetValueOrDefault(), keyword, 1, 15);

            return NJson(teslimatmusterileri.ToDataOf());
        }

        public ActionResult GetDeliveryAddressList(int customerId)
        {
            // The customer id is converted to its external reference first, because
            // GetCustomerDeliveryAddress is called with that reference, not with the id.
            var addressList = new WCompanyDAO().GetCustomerDeliveryAddress(WCustomerDAO.GetExternalRef(customerId));

            var list = new List<object>();

            foreach (var item in addressList)
            {
                // Each address becomes a Value/Text pair keyed by CustomerId; the list is wrapped
                // in a Results property, and AllowGet lets GET requests receive it.
                list.Add(new { Value = item.CustomerId, Text = item.FriendlyName });
            }

            return new JsonResult
            {
                Data = new
                {
                    Results = list,
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        public ActionResult GetProjects(string keyword, int? id = null)
        {
            // When an id is given the keyword is ignored and projects are matched exactly on Code,
            // returning up to 10 entities.
            if (id.HasValue)
            {
                var criteriaexpr = Restrictions.Eq("Code", id);
                var data = BaseDAO.GetPageOfEntitiesByCriteria<BELRORA_ProjectEntity>(criteriaexpr, 1, 10);
                return new NJsonResult<BELRORA_ProjectEntity>(data, null, false);
            }

            string hql = "from BELRORA_ProjectEntity";
            // Parameters stay null when there is no keyword, so the query lists all projects
            // ordered by Name.
            Dictionary<string, object> passingParameters = null;

            if (keyword.Assigned())
            {
                hql += " where Name like :Keyword";
                passingParameters = new Dictionary<string, object>();
                // The keyword is wrapped in %, so "abc" matches any Name containing abc.
                passingParameters.Add("Keyword", "%" + keyword + "%");
            }

            hql += " order by Name";

            var result = CRMCommonDAO.PageOf<BELRORA_ProjectEntity>(hql, passingParameters, 1, 10);
            
            return NJson(result.ToDataOf());
        }

        public ActionResult GetResellerProjects(string keyword, int? parentId = null)
        {
            Dictionary<string, object> passingParameters = new Dictionary<string, object>();

            int _parentId = parentId.HasValue ? parentId.GetValueOrDefault() : -1; // Necessary to fix ambiguous parentId problem

            // Only the reseller's projects in the Won_RetrievedContracInfoFromSAP status whose
            // date range includes today are listed; a project running from yesterday to tomorrow
            // passes, one that ended yesterday does not.
            string hql = "from BELRORA_ProjectEntity p where p.ResellerId = " + _parentId + " and p.StatusByte = " + BELRORA_ProjectStatusEnum.Won_RetrievedContracInfoFromSAP.ToByte() + " and p.StartDate <= :TodayDate and p.EndDate >= :TodayDate";
            passingParameters.Add("TodayDate", DateTime.Today);

            if (keyword.Assigned())
            {
                hql += " and p.Name like :Keyword";
                passingParameters.Add("Keyword", "%" + keyword + "%");
            }

            hql += " order by Name";

            var result = CRMCommonDAO.PageOf<BELRORA_ProjectEntity>(hql, passingParameters, 1, 10);

            return NJson(result.ToDataOf());
        }

        public ActionResult GetMasterProjects(string keyword, int? id = null)
        {
            // Same two paths as GetProjects, applied to master projects: an exact Code match, or a
            // Name keyword search.
            if (id.HasValue)
            {
                var criteriaexpr = Restrictions.Eq("Code", id);
                var data = BaseDAO.GetPageOfEntitiesByCriteria<BELRORA_ProjectMasterEntity>(criteriaexpr, 1, 10);
                return new NJsonResult<BELRORA_ProjectMasterEntity>(data, null, false);
            }

            string hql = "from BELRORA_ProjectMasterEntity";
            Dictionary<string, object> passingParameters = null;

            if (keyword.Assigned())
            {
                hql += " where Name like :Keyword";
                passingParameters = new Dictionary<string, object>();
                passingParameters.Add("Keyword", "%" + keyword + "%");
            }

            hql += " order by Name";

            var result = CRMCommonDAO.PageOf<BELRORA_ProjectMasterEntity>(hql, passingParameters, 1, 10);

            return NJson(result.ToDataOf());
        }

        public ActionResult GetCustomers(string keyword)
        {
            // The last argument is false here and true in GetResellers, which is the only
            // difference between the two lookups.
            var customers = WCustomerDAO.GetCustomers(keyword, 1, 15, false);

            return NJson(customers.ToDataOf());
        }
        
        public ActionResult GetResellers(string keyword)
        {
            var customers = WCustomerDAO.GetCustomers(keyword, 1, 15, true);

            return NJson(customers.ToDataOf());
        }

        public ActionResult GetDefaultDeliveryCondition(int customerId)
        {
            return Json(new { Value = WCustomerDAO.GetDefaultDeliveryCondition(customerId).ToDeliveryCondition() }, JsonRequestBehavior.AllowGet);
        }
        
        public ActionResult GetBanks(string keyword)
        {
            var banks = WPaymentDAO.GetBanks(keyword, 1, 15);
            // A null page gives a count of 0, so the renaming loop is skipped.
            int count = banks.PageOfResults == null ? 0 : banks.PageOfResults.Count();
            for (int i = 0; i < count; i++)
            {
                // Only names exactly equal to "GarantiNew" (a case-sensitive comparison) are
                // changed to "Garanti", in place, before the page is serialized.
                if (banks.PageOfResults.ElementAt(i).Name.Equals("GarantiNew"))
                {
                    banks.PageOfResults.ElementAt(i).Name = "Garanti";
                }
            }
            return NJson(banks.ToDataOf());
        }

        public ActionResult GetProducts(string keyword, int? parentId = null)
        {
            var command = new NGridCommand() { Page = 1, PageSize = 15 };
            // parentId is converted to a bool, so null or 0 gives false and any other value gives
            // true; it is passed as the fourth argument.
            var filteredProducts = WProductBL.GetFilteredProducts(command, keyword, false, Convert.ToBoolean(parentId.GetValueOrDefault()), null, false, false);

            // ExternalRef is used as both Id and Value, and Text joins it to the name, e.g. "P1 -
            // Widget".
            var result = filteredProducts.PageOfResults.Select(p => new { Id = p.ExternalRef, Value = p.ExternalRef, Desc = p.ProductName, Text = p.ExternalRef + " - " + p.ProductName });

            // DataOf is built by hand because the items are projected; paging values are copied
            // from the filtered result.
            var data = new DataOf { Items = result.ToList(), Page = filteredProducts.PageNumber, PageSize = filteredProducts.PageSize, Total = filteredProducts.Total };

            return NJson(data);
        }
    }
}
