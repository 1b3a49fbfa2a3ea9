/*
 * Drives the order screens: loading and creating orders, the edit page and its save, complete,
 * cancel and pay buttons, renewal, deletion, totals and the order grids. Each action pairs a
 * WOrderBL call with the WBasket basket. An order is activated in the basket before editing, the
 * basket is flushed before each button action, and totals are read back from it. Failed button
 * actions re-render the _EditPartButtons partial with the result and ViewBag.OrderId, while
 * successes redirect to the order index or the payment page.
 */
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.Framework.Web.Mvc.Localization;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Telerik.Web.Mvc;
using Dorlevel.CRM.Quataza.Models;
using Telerik.Web.Mvc.UI;
using Dorlevel.CRM.BusinessLogic;
using Dorlevel.Framework.Statics;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class OrderController : QuatazaBaseController
    {
        public ActionResult Index()
        {
            return WView();
        }

        public ActionResult Form(int? orderId)
        {
            // An id that loads no order falls back to an empty model, so the form always gets a
            // model. Only a loaded order is activated in the basket.
            if (orderId.Assigned())
            {
                var model = WOrderBL.Get(orderId.GetValueOrDefault());
                
                if (model.Assigned())
                    WBasket.Activate(model);
                else
                    model = WOrderBL.EmptyModel();

                return WView(model);                
            }
            return WView(WOrderBL.EmptyModel());
        }

        [HttpPost]
        public ActionResult Form(MOrder model)
        {
            // ModelState is cleared so the view's HTML helpers render the model's current values
            // instead of the posted ones.
            ModelState.Clear();

            if (model.Order.Code > 0)
            {
                // For an existing order whose IsEtic is Yes, a post without approval only sets
                // IsApproved and shows FormApprove. Once a post arrives with IsApproved true, it
                // falls through to saving.
                if (model.OrderExt.IsEtic.GetValueOrDefault() == YesNo.Yes && !model.IsApproved)
                {
                    model.IsApproved = true;
                    return WView("FormApprove", model);
                }
            }

            // An OrderId above zero means the order exists and is updated; otherwise it is saved
            // as a new order.
            var result = model.Order.OrderId > 0 ? WOrderBL.Update(model) : WOrderBL.Save(model);
            if (result.IsValid)
            {
                WBasket.Activate(result);
                WBasket.Validate(result);
                return Redirect(Url.Action("Edit", "../Quataza/Order", new { orderId = result.Order.OrderId }));
            }
            return WView(result);
        }

        public ActionResult Edit(int orderId)
        {
            var model = WOrderBL.Get(orderId);

            if (model.Assigned())
            {
                var status = model.OrderExt.Status;

                // Completed and transferred orders open the Locked view instead and are not
                // activated in the basket.
                if (status.GetValueOrDefault().isInList(new object[] { OrderStatus.Completed, OrderStatus.Transfered }))
                    return WView("Locked", model);

                WBasket.Activate(model);
        
                return WView(model);
            }
            return Redirect(Url.Action("Index", "../Quataza/Order"));
        }

        [HttpPost]
        public ActionResult Save(int orderId)
        {
            // The basket is flushed for this order before Persist runs, and on success the user
            // returns to the order index.
            WBasket.Flush(orderId);

            var result = WOrderBL.Persist(orderId);
            if (result.IsValid)
                return Redirect(Url.Action("Index", "../Quataza/Order"));

            ViewBag.OrderId = orderId;
            return WView("_EditPartButtons", result);
        }

        [HttpPost]
        public ActionResult Complete(int orderId)
        {
            WBasket.Flush(orderId);

            // Complete receives the current basket contents and null for its third argument.
            var result = WOrderBL.Complete(orderId, WBasket.Get(), null);
            if (result.IsValid)            
                return Redirect(Url.Action("Index", "../Quataza/Order"));

            ViewBag.OrderId = orderId;
            return WView("_EditPartButtons", result);
        }

        [HttpPost]
        public ActionResult Cancel(int orderId)
        {
            WBasket.Flush(orderId);

            var result = WOrderBL.Delete(orderId);
            if (result.IsValid)
                return Redirect(Url.Action("Index", "../Quataza/Order"));

            ViewBag.OrderId = orderId;
            return WView("_EditPartButtons", result);
        }

        [HttpPost]
        public ActionResult Pay(int orderId)
        {
            WBasket.Flush(orderId);

            // Pay only validates the basket. On success, control moves to the payment controller's
            // PaymentOrder action with the same orderId.
            var result = WOrderBL.Validate(WBasket.Get());
            if (result.IsValid)
                return Redirect(Url.Action("PaymentOrder", "../Quataza/Payment", new { orderId = orderId }));
            
            ViewBag.OrderId = orderId;
            return WView("_EditPartButtons", result);
        }

        public ActionResult RenewOrder(int orderId)
        {
            var order = WOrderBL.Renew(orderId);
            if (order.Assigned() && order.IsValid)
            {
                // Products are read from the original orderId, not the renewed order, and each is
                // added with Quantity 1. For example, an order with three lines of quantity 5
                // yields three basket items of quantity 1.
                var orderProducts = WOrderDAO.GetOrderProductList(orderId);
                var selectedList = orderProducts.Select(i => new SelectedSearchItem { ProductId = i.ProductId, Quantity = 1 })
                                                .ToList();

                
                WBasket.Activate(order);
                WBasket.AddItems(selectedList);
                return Json(new { success = true, orderId = order.Order.OrderId });
            }
            return Json(new { success = false, orderId = 0 });
        }

        [HttpPost]
        public ActionResult Delete(int orderId)
        {
            // Unlike the button actions, this clears the basket rather than flushing it before
            // deletion. The JSON carries IsValid and the result's notifications.
            WBasket.Clear(orderId);

            var result = WOrderBL.Delete(orderId);
            return Json(new { success = result.IsValid, msg = result.Notifications });
        }

        public ActionResult Header(int orderID)
        {
            return WView(WOrderBL.Get(orderID));
        }

        public ActionResult Totals(int orderID)
        {
            // Totals come from the current basket, which is created if none exists, and are copied
            // field by field; WeightTotal becomes TotalWeight.
            var tempBasket = WBasket.TryGetOrCreate();
            return WView(new MOrderTotal
            {
                GrossTotal = tempBasket.Totals.GrossTotal,
                DiscountTotal = tempBasket.Totals.DiscountTotal,
                VatTotal = tempBasket.Totals.VatTotal,
                GeneralTotal = tempBasket.Totals.GeneralTotal,
                TotalWeight = tempBasket.Totals.WeightTotal,
                ShippingTotal = tempBasket.Totals.ShippingTotal,
                Subtotal = tempBasket.Totals.Subtotal
            });
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult GetFxValues(GridCommand command)
        {
            return GridViewModel(new NGridData<Dorlevel.CRM.Entity.FxRateEntity>("quatazaFxValuesGrid", WFxDAO.GetFxValues(command)));
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult GetLastOrders(GridCommand command)
        {
            // The three order grids share GetLastOrders and differ only in status filter and grid
            // name: Completed, Saved and Uncompleted.
            return GridViewModel(new NGridData<BELRORA_LastOrderEntity>("quatazaLasOrderGrid", WOrderDAO.GetLastOrders(command, OrderStatus.Completed)));
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult GetSavedOrders(GridCommand command)
        {
            return GridViewModel(new NGridData<BELRORA_LastOrderEntity>("quatazaSavedOrderGrid", WOrderDAO.GetLastOrders(command, OrderStatus.Saved)));
        }

        [GridAction(EnableCustomBinding = true)]
        public ActionResult GetUncompletedOrders(GridCommand command)
        {
            return GridViewModel(new NGridData<BELRORA_LastOrderEntity>("quatazaUncompletedOrderGrid", WOrderDAO.GetLastOrders(command, OrderStatus.Uncompleted)));
        }
    }
}
