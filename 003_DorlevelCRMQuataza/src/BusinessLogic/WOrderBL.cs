/*
 * Loads, validates and persists web orders and their extension rows, then turns a basket into
 * stored order lines when an order is completed. Save and Update each run inside one NPersister
 * scope. The order row is written and flushed first, and the extension row, which takes the
 * order's id, is written after it, before the commit. Complete reads an order that Save already
 * stored, writes one product row and one product extension row per basket line, copies the basket
 * totals onto the extension, clears the basket and marks the order Completed. Renew reuses Save by
 * clearing an existing order's ids, and Delete, Persist and UpdateStatus move orders through the
 * OrderStatus values.
 */
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Entity.Order;
using Dorlevel.CRM.Resource;
using Dorlevel.CRM.Quataza.BusinessLogic.Model;
using Dorlevel.CRM.Quataza.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.CRM.Quataza.Web;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Resource;
using Dorlevel.Framework.Utils.Extensions;
using NHibernate.Transform;

namespace Dorlevel.CRM.Quataza.BusinessLogic
{
    public class WOrderBL
    {
        #region Public methods

        /// <summary>
        /// Builds the model for a blank order form with every flag set to No and customer delivery.
        /// When the logged-on user is not responsible, the customer is fixed to the user's own
        /// customer id, or 0 when that id is null, and its lookup entity is loaded.
        /// </summary>
        public static MOrder EmptyModel()
        {
            var emptyOrder= new MOrder
            {
                Order = new CustomerOrderEntity { CustomerId = null, DeliveryCustomerId = null },
                OrderExt = new BELRORA_OrderExtEntity
                {
                    DeliveryCondition = DeliveryCondition.CustomerDelivery,
                    IsContinueWork = YesNo.No,
                    IsCompleteDelivery = YesNo.No,
                    IsReserve = YesNo.No,
                    IsEtic = YesNo.No,
                    ProjectId = null
                },
                UseAdditionalAddress = false
            };
            if (!WLogonDetail.IsResponsible)
            {
                emptyOrder.Order.CustomerId = WLogonDetail.CustomerId;
                emptyOrder.Order.Customer = WCustomerDAO.GetLookupEntity(WLogonDetail.CustomerId.GetValueOrDefault());
            }

            return emptyOrder;
        }


        public static MOrder Get(int orderId)
        {
            // The extension row shares its key with the order, so the same id loads both.
            var order = WOrderDAO.Get(orderId);
            if (order.Assigned())
            {
                var model = new MOrder { Order = order, OrderExt = BaseDAO.Get<BELRORA_OrderExtEntity>(orderId) };
                // The additional-address checkbox has no column of its own, so it is inferred as
                // ticked only when an extension exists and holds an additional address.
                model.UseAdditionalAddress = model.OrderExt.Assigned() && model.OrderExt.AdditionalAddress.Assigned();
                model.DeliveryDate = model.Order.DeliveryDate;
                return model;
            }
            return null;
        }

        /// <summary>
        /// Validation adds errors to the model, and nothing is written unless it stays valid; the
        /// model is returned either way so its notifications reach the caller.
        /// </summary>
        public static MOrder Save(MOrder model)
        {
            Validate(model);
            if (model.IsValid)
            {
                using (var persister = new NPersister())
                {
                    var now = System.DateTime.Now;
                    model.Order.PartyId = WLogonDetail.Current.PartyId;
                    model.Order.OrderDate = now;
                    // Name and order number get the same generated value, and Complete later
                    // deletes the basket by this number.
                    model.Order.Name = model.Order.OrderNum = WNumberGenerator.Unique();
                    model.Order.OrderStatusId = 3;
                    model.Order.OrderTypeId = Dorlevel.CRM.Entity.Order.OrderTypeEnum.Order;
                    model.Order.IsVATAdded = true;
                    model.Order.CurrencyId = 1;
                    // Reserved orders keep the chosen date or, if none was given, fall back to 31
                    // December. In May that is the same year's 31 December; in December it moves
                    // to next year's. Any order that is not reserved is due on today's date plus
                    // two days.
                    model.Order.DeliveryDate = model.OrderExt.IsReserve == YesNo.Yes
                                                   ? model.DeliveryDate.NotAssigned()
                                                         ? new System.DateTime(now.Year + (now.Month == 12 ? 1 : 0), 12, 31) : model.DeliveryDate.GetValueOrDefault()
                                                   : System.DateTime.Now.OnlyDate().AddDays(2);

                    WOrderDAO.Save(model.Order);
                    // The flush issues the order insert before the extension row, which copies
                    // OrderId from the order just below, is saved.
                    persister.Flush();

                    model.OrderExt.OrderId = model.Order.OrderId;
                    // When the additional address is not used, it is stored as an empty string so
                    // an earlier value does not persist.
                    model.OrderExt.AdditionalAddress = model.UseAdditionalAddress ? model.OrderExt.AdditionalAddress : string.Empty;
                    model.OrderExt.Status = OrderStatus.Uncompleted;

                    WOrderDAO.Save(model.OrderExt);
                    persister.Commit();

                    model.AddSuccessMessage();
                }
            }
            return model;
        }

        public static MOrder Update(MOrder model)
        {
            // The order is reloaded and only the fields below are copied from the posted model.
            // Numbering, order date, party and currency keep their stored values.
            Validate(model);
            if (model.IsValid)
            {
                using (var persister = new NPersister())
                {
                    var order = Get(model.Order.OrderId);

                    order.Order.CustomerId = model.Order.CustomerId;
                    order.Order.DeliveryCustomerId = model.Order.DeliveryCustomerId;
                    // Uses the same delivery-date rule as Save. The reserve case uses the posted
                    // IsReserve value, not the stored one.
                    order.Order.DeliveryDate = model.OrderExt.IsReserve == YesNo.Yes
                                                   ? model.DeliveryDate.NotAssigned()
                                                        ? new System.DateTime(System.DateTime.Now.Year + (System.DateTime.Now.Month == 12 ? 1 : 0), 12, 31) : model.DeliveryDate.GetValueOrDefault()
                                                   : System.DateTime.Now.OnlyDate().AddDays(2);
                    order.Order.OrderStatusId = 3;
                    WOrderDAO.Update(order.Order);
                    persister.Flush();

                    order.OrderExt.OrderId = model.Order.OrderId;
                    order.OrderExt.ProjectId = model.OrderExt.ProjectId;
                    order.OrderExt.DeliveryCondition = model.OrderExt.DeliveryCondition;
                    order.OrderExt.IsContinueWork = model.OrderExt.IsContinueWork;
                    order.OrderExt.IsCompleteDelivery = model.OrderExt.IsCompleteDelivery;
                    order.OrderExt.IsReserve = model.OrderExt.IsReserve;
                    order.OrderExt.IsEtic = model.OrderExt.IsEtic;
                    order.OrderExt.AdditionalAddress = model.UseAdditionalAddress ? model.OrderExt.AdditionalAddress : string.Empty;
                    order.OrderExt.OrderNote = model.OrderExt.OrderNote;
                    // Any edit puts the order back to Uncompleted, even if it had been Saved.
                    order.OrderExt.Status = OrderStatus.Uncompleted;

                    WOrderDAO.Update(order.OrderExt);
                    persister.Commit();

                    model.AddSuccessMessage();
                    // On success the reloaded order is returned, not the posted model, while the
                    // success message is added to the posted model.
                    return order;
                }
            }
            return model;
        }

        /// <summary>
        /// The basket is checked first, and any error leaves the database untouched. If the order
        /// id is unknown, a failure message is returned. If the order disappears between the check
        /// and the load, nothing is written and no message is added.
        /// </summary>
        public static MOrderCompleted Complete(int orderId, BasketContainer basket, string paymentOperationId = null)
        {
            var mOrderCompleted = new MOrderCompleted();

            if (WOrderDAO.Any(orderId))
            {
                mOrderCompleted.Notifications.AddRange(Validate(basket).Notifications);
                if (mOrderCompleted.IsValid)
                {
                    using (var persister = new NPersister())
                    {
                        var order = Get(orderId);
                        if (order.Assigned())
                        {
                            // Each basket line becomes a product row plus an extension row. The
                            // product row is saved and flushed first because its Code becomes the
                            // extension's OrderProductId.
                            foreach (var product in basket.Products)
                            {
                                var orderProduct = new OrderProductEntity
                                {
                                    OrderId = orderId,
                                    ProductId = product.ProductId,
                                    Quantity = product.Quantity,
                                    UnitPrice = product.UnitPrice,
                                    NetPrice = product.NetPrice,
                                    FxRate = product.FxPrice,
                                    TotalAmount = 0,
                                    FxTotalAmount = 0
                                };
                                persister.Save(orderProduct);
                                persister.Flush();

                                var orderProductExt = new BELRORA_OrderProductExtEntity
                                {
                                    OrderId = orderId,
                                    ProductId = product.ProductId,
                                    Sequence = product.Sequence,
                                    ScaleUnit = product.ScaleUnit,
                                    Discount1 = product.Discount1,
                                    Discount2 = product.Discount2,
                                    ZD64 = product.ZD64,
                                    ZD66 = product.ZD66,
                                    Discount2ByCondition = product.Discount2ByCondition,
                                    Discount3 = product.Discount3,
                                    DueDay = null,
                                    DueDate = null,
                                    IsFixedTerm = product.IsFixedTerm == YesNo.Yes
                                };
                                // Fixed-term lines take an explicit due date, defaulting to today
                                // plus two days, and store the day count back from it. The order
                                // date carries a time of day from Save, and TimeSpan.Days
                                // truncates, so a due date 1 day 12 hours after the order date
                                // gives DueDay 1.
                                if (orderProductExt.IsFixedTerm)
                                {
                                    orderProductExt.ZD6A = false;
                                    orderProductExt.ExtraDueDay = 0;
                                    if (product.DueDate.NotAssigned())
                                    {
                                        product.DueDate = System.DateTime.Now.OnlyDate().AddDays(2);
                                    }
                                    orderProductExt.DueDay = (product.DueDate.GetValueOrDefault() - order.Order.OrderDate.GetValueOrDefault()).Days;
                                    orderProductExt.DueDate = product.DueDate;
                                }
                                else
                                {
                                    // Other lines count forward from the order date by ExtraDueDay
                                    // plus DueDay. When ExtraDueDay is above zero, the
                                    // condition-based day count replaces DueDay. For example,
                                    // ExtraDueDay 5 and DueDayByCondition 30 give a due date 35
                                    // days after the order date.
                                    orderProductExt.ZD6A = product.ZD6A == YesNo.Yes;
                                    orderProductExt.ExtraDueDay = product.ExtraDueDay;
                                    orderProductExt.DueDay = product.ExtraDueDay > 0 ? product.DueDayByCondition : product.DueDay;
                                    orderProductExt.DueDate = order.Order.OrderDate.GetValueOrDefault().AddDays(orderProductExt.ExtraDueDay).AddDays(orderProductExt.DueDay.GetValueOrDefault());
                                }

                                // The computed values are written back onto the basket line so the
                                // order mail sent below shows what was stored.
                                product.DueDay = orderProductExt.DueDay;
                                product.DueDate = orderProductExt.DueDate;
                                product.ZD6A = orderProductExt.ZD6A ? YesNo.Yes : YesNo.No;
                                product.ExtraDueDay = orderProductExt.ExtraDueDay;

                                orderProductExt.IsColor = product.IsColor == YesNo.Yes;
                                // Batch, production date and description are kept only for colour
                                // lines and cleared otherwise, and the basket line is updated to
                                // match.
                                if (orderProductExt.IsColor)
                                {
                                    orderProductExt.PartyNo = product.PartyNo;
                                    orderProductExt.ProductionDate = product.ProductionDate;
                                    orderProductExt.Description = product.Description;
                                }
                                else
                                {
                                    orderProductExt.PartyNo = null;
                                    orderProductExt.ProductionDate = null;
                                    orderProductExt.Description = null;

                                }

                                product.PartyNo = orderProductExt.PartyNo;
                                product.ProductionDate = orderProductExt.ProductionDate;
                                product.Description = orderProductExt.Description;

                                orderProductExt.OrderProductId = orderProduct.Code;
                                persister.Save(orderProductExt);
                                persister.Flush();
                            }

                            // The order-level discount and total columns are taken from the basket
                            // totals, not recomputed from the lines saved above.
                            order.OrderExt.DisCount1 = basket.Totals.Discount1Total;
                            order.OrderExt.DisCount2 = basket.Totals.Discount2Total;
                            order.OrderExt.DisCount3 = basket.Totals.Discount3Total;
                            order.OrderExt.GeneralTotal = basket.Totals.GeneralTotal;
                            order.OrderExt.Subtotal = basket.Totals.Subtotal;
                            order.OrderExt.VatTotal = basket.Totals.VatTotal;
                            order.OrderExt.GrossTotal = basket.Totals.GrossTotal;
                            order.OrderExt.DiscountTotal = basket.Totals.DiscountTotal;
                            order.OrderExt.ShippingTotal = basket.Totals.ShippingTotal;
                            order.OrderExt.WeightTotal = basket.Totals.WeightTotal;
                            persister.Update(order.OrderExt);

                            //Basket
                            WBasketDAO.Delete(order.Order.OrderNum);

                            //Update Status
                            UpdateStatus(orderId, OrderStatus.Completed);

                            // The basket is deleted under the old order number first. The number
                            // is then replaced, and the new number is what is mailed, written to
                            // the payment log and returned.
                            order.Order.OrderNum = WNumberGenerator.GetNexOrderNumber(order.Order.CustomerId.GetValueOrDefault());

                            WMail.SendOrderMail(order, basket.Products);
                            
                            // Only payments that came with an operation id get their log entry
                            // tied to the order number.
                            if (paymentOperationId.Assigned())
                            {
                                WPaymentDAO.UpdateLog(paymentOperationId, order.Order.OrderNum);
                            }
                            
                            persister.Commit();

                            mOrderCompleted.OrderNo = order.Order.OrderNum;
                            mOrderCompleted.AddSuccessMessage();
                        }
                    }
                }
            }
            else
            {
                mOrderCompleted.AddOperationFaildMessage();
            }
            return mOrderCompleted;
        }

        public static MBase Delete(int orderId)
        {
            // The status is read before the existence check, and only existing orders that are
            // neither Completed nor Transfered can be deleted. The basket is removed by order
            // number before the order itself.
            var mBase = new MBase();
            var orderStatus = WOrderDAO.GetOrderStatus(orderId);

            if (WOrderDAO.Any(orderId) && !orderStatus.isInList(OrderStatus.Completed, OrderStatus.Transfered))
            {
                using (var persister = new NPersister())
                {
                    var orderNum = WOrderDAO.GetOrderNo(orderId);
                    WBasketDAO.Delete(orderNum);
                    WOrderDAO.Delete(orderId);
                    persister.Commit();
                    mBase.AddSuccessMessage();
                }
            }
            else
            {
                mBase.AddOperationFaildMessage();
            }
           
            return mBase;
        }


        /// <summary>
        /// Marks an existing order as Saved through UpdateStatus, or returns a failure message if
        /// the id is unknown.
        /// </summary>
        public static MBase Persist(int orderId)
        {
            var response = new MBase();

            if (WOrderDAO.Any(orderId))
            {
                UpdateStatus(orderId, OrderStatus.Saved);
                response.AddSuccessMessage();
            }
            else
            {
                response.AddOperationFaildMessage();
            }


            return response;
        }

        /// <summary>
        /// Copies an existing order into a new one. The ids are set to 0 so Save inserts fresh rows
        /// and assigns a new number, date and status. Delivery, payment and discount fields are
        /// reset here. Fields not listed, such as IsEtic, VatTotal and WeightTotal, keep the source
        /// order's values. Returns null if the source order is not found.
        /// </summary>
        public static MOrder Renew(int orderId)
        {
            var model = Get(orderId);
            if (model.Assigned())
            {
                model.Order.OrderId = 0;
                model.Order.DeliveryDate = null;
                model.OrderExt.OrderId = 0;
                model.OrderExt.ProjectId = null;
                model.OrderExt.DeliveryCondition = DeliveryCondition.CustomerDelivery;
                model.OrderExt.Status = OrderStatus.Uncompleted;
                model.OrderExt.IsCompleteDelivery = YesNo.No;
                model.OrderExt.IsContinueWork = YesNo.No;
                model.OrderExt.IsReserve = YesNo.No;
                model.OrderExt.OrderNote = "";
                model.OrderExt.PaymentDescription = null;
                model.OrderExt.PaymentRefCode = null;
                model.OrderExt.PaymentStatus = null;
                model.OrderExt.PaymentType = null;
                model.OrderExt.DisCount1 = 0.0;
                model.OrderExt.DisCount2 = 0.0;
                model.OrderExt.DisCount3 = 0.0;
                model.OrderExt.DiscountTotal = 0.0;
                model.OrderExt.GeneralTotal = 0.0;
                model.OrderExt.GrossTotal = 0.0;
                model.OrderExt.ShippingTotal = 0.0;
                model.OrderExt.Subtotal = 0.0;
                return Save(model);

            }
            return null;
        }

        /// <summary>
        /// A bulk HQL update on the extension row only, committed in its own persister scope. The
        /// returned MBase never carries messages.
        /// </summary>
        public static MBase UpdateStatus(int orderId, OrderStatus orderStatus)
        {
            using (var persister = new NPersister())
            {

                const string hql = @"update BELRORA_OrderExtEntity o set o.Status = :stat where o.OrderId = :orderId";
                persister.CreateQuery(hql).SetParameter("orderId", orderId).SetParameter("stat", orderStatus).ExecuteUpdate();
                persister.Commit();
                return new MBase();
            }
        }

        /// <summary>
        /// The customer id is turned into its external reference before the named query runs.
        /// AliasToBean fills result objects by matching column aliases to property names, so the
        /// WPayableOrder properties must match the query's aliases exactly.
        /// </summary>
        public static IList<WPayableOrder> GetPayableOrderList(int customerId)
        {
            using (var persister = new NPersister())
            {
                return persister.GetNamedQuery("BELRORA_GETORDERS")
                                .SetParameter("customerCode", WCustomerDAO.GetExternalRef(customerId))
                                .SetResultTransformer(Transformers.AliasToBean<WPayableOrder>())
                                .List<WPayableOrder>();
            }
        }

        /// <summary>
        /// Works like GetPayableOrderList but uses the invoice named query and maps rows onto
        /// WPayableInvoice.
        /// </summary>
        public static IList<WPayableInvoice> GetPayableInvoiceList(int customerId)
        {
            using (var persister = new NPersister())
            {
                return persister.GetNamedQuery("BELRORA_GETINVOICES")
                                .SetParameter("customerCode", WCustomerDAO.GetExternalRef(customerId))
                                .SetResultTransformer(Transformers.AliasToBean<WPayableInvoice>())
                                .List<WPayableInvoice>();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Collects every error instead of stopping at the first one. When the additional address
        /// is used, the delivery customer is overwritten with the ordering customer, so only the
        /// address text itself is required.
        /// </summary>
        private static MOrder Validate(MOrder model)
        {
            if (model.Order.CustomerId.NotAssigned())
            {
                model.AddError(NLanguageResource.Translate(LangCRMCustomization.CUSTOMERREQVALIDATION));
            }
           
            if (model.UseAdditionalAddress)
            {
                model.Order.DeliveryCustomerId = model.Order.CustomerId;
                model.Order.DeliveryCustomer = model.Order.Customer;
                if (model.OrderExt.AdditionalAddress.NotAssigned())
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.ORDERADDITIONALADDRESS));
                }
            }
            else
            {
                if (model.Order.DeliveryCustomerId.NotAssigned())
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.ORDERDELIVERYCUSTOMER));
                }
            }

            if (model.OrderExt.IsReserve == YesNo.Yes)
            {
                // Reserved orders need a delivery date at least two days ahead. A null
                // DeliveryDate makes this lifted comparison false, so no error is added, and Save
                // then falls back to 31 December.
                if (model.DeliveryDate < System.DateTime.Now.OnlyDate().AddDays(2))
                {
                    model.AddError(NLanguageResource.Translate(LangCRMCustomization.DELIVERYDATE_INVALID));
                }
            }
            return model;
        }

        public static MBase Validate(BasketContainer basket)
        {
            var mBase = new MBase();

            // For continued work, a colour line must carry at least one of description, batch
            // number or production date.
            if (basket.Header.IsContinueWork)
            {
                if (basket.Products.Any(p => p.IsColor == YesNo.Yes && p.Description.NotAssigned() && p.PartyNo.NotAssigned() && p.ProductionDate.NotAssigned()))
                {
                    mBase.AddError(NLanguageResource.Translate(LangCRMCustomization.ERR_PARTYNO));
                }
            }

            //Check Negative Qunatities
            if (basket.Products.Any(p => p.Quantity <= 0))
            {
                mBase.AddError(NLanguageResource.Translate(LangCRMCustomization.NEGATIVEQUANTITY));
            }

            //Check LotSize
            foreach (var p in basket.Products.Where(p => System.Math.Abs(p.Quantity % p.LotSize) > 0))
            {
                mBase.AddError(NLanguageResource.Translate(LangCRMCustomization.LOTSIZE));
            }

            return mBase;
        }


        #endregion


        /// <summary>
        /// Result of Complete, carrying the order number assigned after completion.
        /// </summary>
        public class MOrderCompleted : MBase
        {
            public string OrderNo { get; set; }
        }
    }

    /// <summary>
    /// Row shape for the payable-orders named query; property names mirror the query's column
    /// aliases.
    /// </summary>
    public class WPayableOrder
    {
        public string CARI_KODU { get; set; }
        public System.DateTime TARIH { get; set; }
        public string FATIRS_NO { get; set; }
        public System.DateTime ODEMETARIHI { get; set; }
        public double GENELTOPLAM { get; set; }
    }

    /// <summary>
    /// Row shape for the payable-invoices named query; property names mirror the query's column
    /// aliases.
    /// </summary>
    public class WPayableInvoice
    {
        public string CARI_ADI { get; set; }
        public string CARI_KODU { get; set; }
        public System.DateTime FATURA_TARIHI { get; set; }
        public string BELGE_NO { get; set; }
        public string ACIKLAMA { get; set; }
        public System.DateTime VADETARIHI { get; set; }
        public double TUTAR { get; set; }
    }
    
}
