/*
 * Serves a product detail page and JSON data for product grids, cascading product-group dropdowns
 * and product units. Detail loads a product model from WProductBL and rewrites its image path, or
 * failing that its document path, by cutting the encoded part out of a link-style path and
 * decoding it with CRMHelper.DecodeFrom64 before rendering. The other actions pass their arguments
 * to WProductBL or WProductDAO and return the result as JSON, with GET requests allowed.
 */
using System.Web.Mvc;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Common.Products.Mvc;
using System.Web;

using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.BusinessLogic;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Product2Controller : QuatazaBase2Controller
    {
        public ActionResult Detail(int productId)
        {
            MProductDetail mProduct = WProductBL.GetDetail(productId);

            if (mProduct.Assigned())
            {
                // The document path is decoded only when the product has no image path, so at most
                // one of the two is rewritten.
                if (mProduct.Product.Assigned() && mProduct.Product.ImagePath.Assigned())
                {
                    mProduct.Product.ImagePath = CRMHelper.DecodeFrom64(GetBase64Path(mProduct.Product.ImagePath));
                }
                else if (mProduct.Document.Assigned() && mProduct.Document.DocumentPath.Assigned())
                {
                    mProduct.Document.DocumentPath = CRMHelper.DecodeFrom64(GetBase64Path(mProduct.Document.DocumentPath));
                }

                // Set only when a model was found.
                ViewBag.NoPhoto = Url.Content("~/Content/quataza/img/nophoto.gif");
            }

            return NView(mProduct);
        }

        /// <summary>
        /// Cuts everything from "&amp;fileName" onward, then keeps what follows "?path=". For
        /// example, "x?path=ABC&amp;fileName=y" becomes "x?path=ABC" and then "ABC". A marker found
        /// at index 0 is not treated as a match, and a path with neither marker is returned
        /// unchanged.
        /// </summary>
        private string GetBase64Path(string path)
        {
            int i = path.IndexOf("&fileName");
            if (i > 0)
            {
                path = path.Remove(i);
            }
            int j = path.IndexOf("?path=");
            if (j > 0)
            {
                path = path.Substring(j + 6);
            }
            return path;
        }

        public ActionResult GetFilteredProducts(NGridCommand command, string _keyword = null, bool _isFavorite = false, bool _isEtic = false, int? _projectId = default, bool _filterByGroup = false, bool _filterByProduct = false)
        {
            // The bound command is replaced by one parsed from the raw query string, so only the
            // query string's grid settings are used.
            command = NGridCommand.Parse(Request.QueryString);
            var data = WProductBL.GetFilteredProducts(command, _keyword, _isFavorite, _isEtic, _projectId, _filterByGroup, _filterByProduct).ToDataOf(false);

            return NJson(data);
        }

        public ActionResult GetProductGroup1List(string productType)
        {
            // AllowGet is needed because JsonResult refuses GET requests by default.
            return new JsonResult { Data = WProductDAO.GetProductGroup1List(productType).ToNullableSelectList("Code", "Description"), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        public ActionResult GetProductGroup2List(int groupCode, string productType)
        {
            return new JsonResult { Data = WProductDAO.GetProductGroup2List(groupCode, productType).ToNullableSelectList("Code", "Description"), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        public ActionResult GetProductGroup3List(int groupCode, string productType)
        {
            // Level 3 uses SelectionValue as the option value and passes extra arguments that
            // levels 1 and 2 leave out.
            return new JsonResult { Data = WProductDAO.GetProductGroup3List(groupCode, productType).ToNullableSelectList("SelectionValue", "Description", null, null, false), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
        public ActionResult GetProductGroup4List(string stockCode)
        {
            return new JsonResult { Data = WProductDAO.GetProductGroup4List(stockCode).ToNullableSelectList("ExternalRef", "ProductShortName", null, null, false), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public ActionResult GetProductUnit(int productId)
        {
            // The unit is sent as its string form.
            return new JsonResult { Data = WProductDAO.GetProductUnit(productId).ToString(), JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }
    }
}
