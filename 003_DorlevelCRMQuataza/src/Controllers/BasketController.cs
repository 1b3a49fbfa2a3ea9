/*
 * Exposes the session basket to the browser. Each POST action forwards its payload to WBasket and
 * answers Json(true) once that call returns. Items renders the page, and GetItems feeds the
 * Telerik grid from WBasket.PageOfItems.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.Models;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Web.Mvc;
using Telerik.Web.Mvc;

namespace Dorlevel.CRM.Quataza.Controllers
{
  public class BasketController : QuatazaBaseController
  {
    public ActionResult Items()
    {
      return View();
    }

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

    /// <summary>
    /// With custom binding on, the grid receives the page that WBasket.PageOfItems returns, not one
    /// sliced by the grid.
    /// </summary>
    [GridAction(EnableCustomBinding = true)]
    public ActionResult GetItems(GridCommand command)
    {
      return GridViewModel(new NGridData<ProductInfo>("quatazaBasketItemsGrid", WBasket.PageOfItems()));

    }
  }
}
