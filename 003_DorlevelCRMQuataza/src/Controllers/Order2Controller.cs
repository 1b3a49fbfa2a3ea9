/*
 * Drives the order screens: it loads, creates and edits orders through WOrderBL, keeps the WBasket
 * helper pointed at the order being worked on, and feeds grids with completed, saved and
 * uncompleted orders. An order is opened or created in Form, which redirects to Edit after a valid
 * save. Save, Complete, Cancel and Pay each flush the basket for the order before calling the
 * business layer, then redirect on success or return the result as JSON. Pay hands off to
 * PaymentOrder on Payment2Controller.
 */
using Dorlevel.CRM.Quataza.BusinessLogic;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Quataza.Models;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.CRM.Quataza.Helpers;
using Dorlevel.CRM.Quataza.BusinessLogic.Repository;
using System.Web.Mvc;
using System;
using System.Linq;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Web.Mvc;
using Dorlevel.CRM.Quataza.Web.Reporter.DataSources;
using Dorlevel.CRM.Quataza.Setting;
using System.Collections.Generic;

namespace Dorlevel.CRM.Quataza.Controllers
{
    public class Order2Controller : QuatazaBase2Controller
    {
        // GET: /Order2/
        public ActionResult Index()
        {
            return WView();
        }

        /// <summary>
        /// An orderId with a matching order activates the basket for it; a missing id, or an id
        /// with no order, falls back to an empty model and leaves the basket as it was.
        /// </summary>
        public ActionResult Form(int? orderId)
        {
            if (orderId.Assigned())
            {
                MOrder model = WOrderBL.Get(orderId.GetValueOrDefault());

                if (model.Assigned())
                {
                    WBasket.Activate(model);
                }
                else
                {
                    model = WOrderBL.EmptyModel();
                }
                return WView(model);
            }
            return WView(WOrderBL.EmptyModel());
        }

        [HttpPost]
        public ActionResult Form(MOrder model)
        {
            // An existing order (Code above zero) flagged IsEtic that is not yet approved is not
            // saved on this pass: IsApproved is set to true and the model goes to the FormApprove
            // view instead.
            if(model.Order.Code > 0)
            {
                if(model.OrderExt.IsEtic == YesNo.Yes && !model.IsApproved)
                {
                    model.IsApproved = true;
                    return this.WView("FormApprove", model);
                }
            }
            // OrderId above zero means the order is already stored, so it is updated; zero or less
            // saves a new one.
            MOrder result = model.Order.OrderId > 0 ? WOrderBL.Update(model) : WOrderBL.Save(model);
            // Only a valid result activates and validates the basket before redirecting to Edit;
            // an invalid result returns as JSON and the basket is not touched.
            if (result.IsValid)
            {
                WBasket.Activate(result);
                WBasket.Validate(result);

                return NRedirect(Url.Action("Edit", "../Quataza/Order2", new
                {
                    orderId = result.Order.OrderId
                }));
            }
            return WJson(result);
        }

        public ActionResult Edit(int orderId)
        {
            MOrder model = WOrderBL.Get(orderId);
            if (model.Assigned())
            {
                // Completed or Transfered orders open read-only in the Locked view, and the basket
                // is not activated for them.
                if (model.OrderExt.Status.GetValueOrDefault().isInList(OrderStatus.Completed, OrderStatus.Transfered))
                {
                    return WView("Locked", model);
                }
                WBasket.Activate(model);
                return WView(model);
            }
            // An unknown orderId sends the user back to the order list.
            return Redirect(Url.Action("Index", "../Quataza/Order2"));
        }

        public ActionResult OrderSaved(String orderNo)
        {
            ViewBag.OrderNo = orderNo;
            return WView();
        }

        [HttpPost]
        public ActionResult Save(int orderId)
        {
            WBasket.Flush(orderId);
            MBase result = WOrderBL.Persist(orderId);
            if (result.IsValid)
            {
                return NRedirect(Url.Action("Index", "../Quataza/Order2"));
            }
            return WJson(result);
        }

        [HttpPost]
        public ActionResult Complete(int orderId)
        {
            WBasket.Flush(orderId);
            // Completion gets the current basket and a null operation id, while
            // Payment2Controller.Pay makes the same call with the payment's operation id. On
            // success the user lands on OrderSaved with the returned order number.
            WOrderBL.MOrderCompleted result = WOrderBL.Complete(orderId, WBasket.Get(), null);
            if (result.IsValid)
            {
                return NRedirect(Url.Action("OrderSaved", "../Quataza/Order2", new
                {
                    orderNo = result.OrderNo
                }));
            }
            return WJson(result);
        }

        [HttpPost]
        public ActionResult Cancel(int orderId)
        {
            // Cancel flushes the basket and redirects, whereas Delete below clears the basket and
            // answers with a JSON success flag and notifications.
            WBasket.Flush(orderId);
            MBase result = WOrderBL.Delete(orderId);
            if (result.IsValid)
            {
                return NRedirect(Url.Action("Index", "../Quataza/Order2"));
            }
            return WJson(result);
        }

        [HttpPost]
        public ActionResult Pay(int orderId)
        {
            WBasket.Flush(orderId);
            // No payment happens here: a valid basket only redirects to PaymentOrder, which
            // recalculates the amount from the order itself.
            MBase result = WOrderBL.Validate(WBasket.Get());
            if (result.IsValid)
            {
                return NRedirect(Url.Action("PaymentOrder", "../Quataza/Payment2", new
                {
                    orderId = orderId
                }));
            }
            return WJson(result);
        }

        /// <summary>
        /// The products of the original orderId are added to the renewed order's basket with
        /// quantity 1 each, so a line of 5 units comes back as 1. The client gets success with the
        /// renewed OrderId, or success false with orderId 0 when Renew returns nothing or an
        /// invalid result.
        /// </summary>
        public ActionResult RenewOrder(int orderId)
        {
            MOrder result = WOrderBL.Renew(orderId);
            if (result.Assigned() && result.IsValid)
            {
                IList<BELRORA_OrderProductExtEntity> productList = WOrderDAO.GetOrderProductList(orderId);

                List<SelectedSearchItem> items = productList.Select(i => new SelectedSearchItem
                     {
                         ProductId = i.ProductId,
                         Quantity = 1d
                     }).ToList();

                WBasket.Activate(result);
                WBasket.AddItems(items);

                return Json(new
                {
                    success = true,
                    orderId = result.Order.OrderId
                });
            }
            return Json(new
            {
                success = false,
                orderId = 0
            });
        }

        [HttpPost]
        public ActionResult Delete(int orderId)
        {
            WBasket.Clear(orderId);
            MBase result = WOrderBL.Delete(orderId);
            return Json(new
            {
                success = result.IsValid,
                notifications = result.Notifications
            });
        }

        public ActionResult Header(int orderID)
        {
            return WView(WOrderBL.Get(orderID));
        }

        public ActionResult Totals(int orderID)
        {
            // Totals are copied from whatever basket WBasket holds, or a newly created one, and
            // WeightTotal maps to TotalWeight.
            BasketContainer basket = WBasket.TryGetOrCreate();
            MOrderTotal model = new MOrderTotal
            {
                GrossTotal = basket.Totals.GrossTotal,
                DiscountTotal = basket.Totals.DiscountTotal,
                VatTotal = basket.Totals.VatTotal,
                GeneralTotal = basket.Totals.GeneralTotal,
                TotalWeight = basket.Totals.WeightTotal,
                ShippingTotal = basket.Totals.ShippingTotal,
                Subtotal = basket.Totals.Subtotal
            };
            return WView(model);
        }

        public ActionResult GetFxValues(NGridCommand command)
        {
            // The grid command is rebuilt from the query string, replacing the bound parameter;
            // the three order grids below do the same and differ only in the status they pass to
            // GetLastOrders.
            command = NGridCommand.Parse(this.Request.QueryString);
            DataOf<FxRateEntity> Data = WFxDAO.GetFxValues(command).ToDataOf<FxRateEntity>();
            return NJson(Data);
        }

        public ActionResult GetLastOrders(NGridCommand command)
        {
            command = NGridCommand.Parse(this.Request.QueryString);
            PageOf<BELRORA_LastOrderEntity> orders = WOrderDAO.GetLastOrders(command, OrderStatus.Completed);
            return NJson(orders.ToDataOf<BELRORA_LastOrderEntity>());
        }

        public ActionResult GetSavedOrders(NGridCommand command)
        {
            command = NGridCommand.Parse(this.Request.QueryString);
            PageOf<BELRORA_LastOrderEntity> orders = WOrderDAO.GetLastOrders(command, OrderStatus.Saved);
            return NJson(orders.ToDataOf<BELRORA_LastOrderEntity>());
        }

        public ActionResult GetUncompletedOrders(NGridCommand command)
        {
            command = NGridCommand.Parse(this.Request.QueryString);
            PageOf<BELRORA_LastOrderEntity> orders = WOrderDAO.GetLastOrders(command, OrderStatus.Uncompleted);
            return NJson(orders.ToDataOf<BELRORA_LastOrderEntity>());
        }

        public JsonResult GetDeliveryCustomerFromProject(int? projectId)
        {
            // The delivery customer id may be null, and AllowGet lets a GET request receive the
            // JSON.
            int? deliveryCustomerId = ProjectDAO.GetDeliveryCustomerId(projectId);

            return new JsonResult
            {
                Data = new
                {
                    deliveryCustomerId = deliveryCustomerId
                },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }
    }
}
