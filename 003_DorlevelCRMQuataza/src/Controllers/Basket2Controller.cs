/*
 * Exposes the user's basket over HTTP by delegating each call to WBasket. The add, update and
 * remove actions accept posted items, pass them on and return true as JSON once the call returns;
 * exceptions from WBasket are not caught here. Items renders the page, and GetItems returns
 * WBasket's page of ProductInfo rows as grid JSON.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.CRM.Quataza.Models;
using Telerik.Web.Mvc;
using Dorlevel.Common.Mvc.Controls;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.Framework.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Basket2Controller : QuatazaBase2Controller
    {
        public ActionResult Items()
        {
            return NView();
        }

        #region Json

        [HttpPost]
        public ActionResult AddItem(SelectedSearchItem item)
        {
            WBasket.AddItem(item);

            return Json(true);
        }

        [HttpPost]
        public ActionResult AddItems(List<SelectedSearchItem> itemList)
        {
            WBasket.AddItems(itemList);

            return Json(true);
        }

        [HttpPost]
        public ActionResult Update(UpdateBasketItemModel model)
        {
            WBasket.Update(model);

            return Json(true);
        }

        [HttpPost]
        public ActionResult RemoveItem(SelectedBasketItem item)
        {
            WBasket.RemoveItem(item);

            return Json(true);
        }

        [HttpPost]
        public ActionResult RemoveItems(List<SelectedBasketItem> itemList)
        {
            WBasket.RemoveItems(itemList);

            return Json(true);
        }

        public ActionResult GetItems(GridCommand command)
        {
            // The page is taken from WBasket.PageOfItems, called without arguments.
            DataOf<ProductInfo> dataOfItems = WBasket.PageOfItems().ToDataOf(false);
            
            return NJson(dataOfItems);
        }
        #endregion

    }
}
