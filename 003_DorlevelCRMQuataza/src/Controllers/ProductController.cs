/*
 * Serves product detail pages, the filtered product search grid, and the product group and unit
 * lists. Detail decodes the stored image and document paths with CRMHelper.DecodeFrom64 before
 * rendering. The list actions turn DAO results into select lists and return them as JSON that GET
 * requests may read.
 */
using System.Web;
using System.Web.Mvc;
using Dorlevel.Framework.Web.Mvc;
using Telerik.Web.Mvc;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.DataAccess;
using Dorlevel.Framework.Core.DataAccess;
using NHibernate.Criterion;
using Dorlevel.CRM.Quataza.DataAccess;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class ProductController : QuatazaBaseController
    {
        public ActionResult Detail(int productId)
        {
            MProductDetail model = WProductBL.GetDetail(productId);

            if (model.Assigned())
            { 
                // The image path is decoded only when both the product and its path are assigned;
                // otherwise it reaches the view as loaded.
                if (model.Product.Assigned() && model.Product.ImagePath.Assigned())
                    model.Product.ImagePath = model.Product.Assigned() ? CRMHelper.DecodeFrom64(model.Product.ImagePath) : "~/Content/quataza/img/nophoto.gif";

                // The document path follows the same rule, so an unassigned document or path
                // reaches the view unchanged.
                if (model.Document.Assigned() && model.Document.DocumentPath.Assigned())
                {
                    model.Document.DocumentPath = model.Document.Assigned() ? CRMHelper.DecodeFrom64(model.Document.DocumentPath) : "~/Content/quataza/img/nophoto.gif";
                }
            }
            return View(model);
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult GetFilteredProducts(GridCommand command, string _keyword = null, bool _isFavorite = false, bool _isEtic = false, int? _projectId = null, bool _filterByGroup = false, bool _filterByProduct = false)
        {
            // All filter arguments pass unchanged to WProductBL.GetFilteredProducts, and the
            // underscore names are the parameter names a request must use to bind them.
            return GridViewModel(new NGridData<BELRORA_ProductListEntity>("quatazaProductSearchResultsGrid", WProductBL.GetFilteredProducts(command, _keyword, _isFavorite, _isEtic, _projectId, _filterByGroup, _filterByProduct)));
        }

        public ActionResult GetProductGroup1List(string productType)
        {
            // Level 1 is filtered only by product type and uses Code as value and Description as
            // text. Levels 2 and 3 also take the parent group code.
            var result = WProductDAO.GetProductGroup1List(productType).ToSelectList("Code", "Description");

            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult GetProductGroup2List(int groupCode, string productType)
        {
            var result = WProductDAO.GetProductGroup2List(groupCode, productType).ToSelectList("Code", "Description");

            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult GetProductGroup3List(int groupCode, string productType)
        {
            // Level 3 binds SelectionValue and SelectionText instead of Code and Description.
            var result = WProductDAO.GetProductGroup3List(groupCode, productType).ToSelectList("SelectionValue", "SelectionText");

            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult GetProductGroup4List(string stockCode)
        {
            // Level 4 is keyed by stock code and binds ExternalRef as value and ProductShortName
            // as text.
            var result = WProductDAO.GetProductGroup4List(stockCode).ToSelectList("ExternalRef", "ProductShortName");

            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult GetProductUnit(int productId)
        {
            // The unit is returned as its ToString text inside the JSON body, not as a number or
            // object.
            var result = WProductDAO.GetProductUnit(productId).ToString();

            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }
}
