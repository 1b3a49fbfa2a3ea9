/*
 * Keeps the current user's order basket in the web session and works out its pricing. Activate
 * binds the session basket to an order. It loads a stored copy by order number or creates and
 * saves a new one, and first flushes any basket that belongs to another order. AddItem, Update and
 * RemoveItem change the product rows, filling prices, discounts and due terms from the condition
 * lookups in WConditionBL, and Calculate then recomputes every row and the basket totals. All
 * members share one session slot whose key is built from the logon's account, party and customer,
 * so the basket is visible only within that logon context.
 */
namespace Dorlevel.CRM.Quataza.Web
{
    using System.Collections.Generic;
    using System.Linq;

    using Dorlevel.CRM.Quataza.BusinessLogic;
    using Dorlevel.CRM.Quataza.BusinessLogic.Model;
    using Dorlevel.CRM.Quataza.DataAccess;
    using Dorlevel.CRM.Quataza.Entity;
    using Dorlevel.CRM.Quataza.Entity.Enumeration;
    using Dorlevel.CRM.Quataza.Models;
    using Dorlevel.Framework.Types;
    using Dorlevel.Framework.Utils.Extensions;
    using Dorlevel.Framework.Utils.NToolkit;
    using Dorlevel.Framework.Web.Session;

    public class WBasket
    {
        /// <summary>
        /// Every Get, Set and Clear goes through this key, so changing its format would leave
        /// baskets already in the session out of reach.
        /// </summary>
        private static string GetBasketSessionKey()
        {
            return string.Format("BasketSessionKey_A{0}_P{1}_C{2}", WLogonDetail.Current.AccountId, WLogonDetail.Current.PartyId, WLogonDetail.CustomerId);
        }

        /// <summary>
        /// Only the account and party come from the logon here; Init fills every other header field
        /// from the order model.
        /// </summary>
        private static BasketContainer Create(MOrder model)
        {
            BasketContainer container = new BasketContainer
            {
                Header =
                {
                    AccountId = WLogonDetail.Current.AccountId,
                    PartyId = WLogonDetail.Current.PartyId
                }
            };

            return Init(container, model);
        }

        /// <summary>
        /// Overwrites the header from the order but leaves products and totals as they are, which
        /// lets Activate call it on an existing basket to refresh it. Missing customer ids become 0
        /// before the external reference lookups.
        /// </summary>
        private static BasketContainer Init(BasketContainer container, MOrder model)
        {
            container.Header.OrderId = model.Order.OrderId;
            container.Header.CustomerId = model.Order.CustomerId.GetValueOrDefault();
            container.Header.CustomerCode = WCustomerDAO.GetExternalRef(model.Order.CustomerId.GetValueOrDefault());
            container.Header.DeliveryCustomerId = model.Order.DeliveryCustomerId.GetValueOrDefault();
            container.Header.DeliveryCustomerCode = WCustomerDAO.GetExternalRef(model.Order.DeliveryCustomerId.GetValueOrDefault());
            container.Header.OrderNo = model.Order.OrderNum;
            container.Header.ProjectId = model.OrderExt.ProjectId;
            container.Header.OrderNote = model.Order.Description;
            container.Header.IsVatIncluded = model.Order.IsVATAdded.GetValueOrDefault();
            container.Header.IsEtic = model.OrderExt.IsEtic == YesNo.Yes;
            container.Header.DeliveryCondition = model.OrderExt.DeliveryCondition.GetValueOrDefault();
            container.Header.CreatedDate = model.Order.OrderDate;
            return container;
        }

        /// <summary>
        /// There are three paths. A session basket for a different order is persisted through Flush
        /// and then replaced. A session basket for the same order only has its header refreshed.
        /// When there is no basket, or it has no order number, it is replaced without flushing. The
        /// replacement is the stored basket for the order number when that has XML data; otherwise
        /// a new basket is created and saved before being marked active.
        /// </summary>
        public static void Activate(MOrder model)
        {
            BasketContainer basket = Get();

            if (basket.Assigned() && basket.Header.OrderNo != null)
            {
                if (!Equals(basket.Header.OrderNo, model.Order.OrderNum))
                {
                    // Flush has to run before Set, because Set overwrites the same session slot
                    // and the previous order's changes would otherwise be lost.
                    Flush();
                    BELRORA_BasketEntity stored = WBasketDAO.GetBasketByOrderNo(model.Order.OrderNum);
                    if ((stored.Assigned()) && stored.XmlData.Assigned())
                    {
                        BasketContainer loaded = stored.XmlData.XmlDeserialize<BasketContainer>();
                        Set(loaded);
                        WBasketBL.ActivateOnly(loaded.Header.OrderNo);
                    }
                    else
                    {
                        BasketContainer created = Create(model);
                        Set(created);
                        WBasketBL.Save(created);
                        WBasketBL.ActivateOnly(created.Header.OrderNo);
                    }
                }
                else
                {
                    // Keeps the rows the user has already edited and only syncs header fields such
                    // as the note, the VAT flag and the delivery condition.
                    Init(basket, model);
                }
                
            }
            else
            {
                BELRORA_BasketEntity stored = WBasketDAO.GetBasketByOrderNo(model.Order.OrderNum);
                if ((stored.Assigned()) && stored.XmlData.Assigned())
                {
                    BasketContainer loaded = stored.XmlData.XmlDeserialize<BasketContainer>();
                    Set(loaded);
                    WBasketBL.ActivateOnly(loaded.Header.OrderNo);
                }
                else
                {
                    BasketContainer created = Create(model);
                    Set(created);
                    WBasketBL.Save(created);
                    WBasketBL.ActivateOnly(created.Header.OrderNo);
                }
            }
        }
        
        /// <summary>
        /// For an Etic basket of this order, drops the rows whose material group is not in the Etic
        /// list, then recalculates. Calculate runs even when the basket belongs to another order or
        /// is absent.
        /// </summary>
        public static void Validate(MOrder model)
        {
            BasketContainer basket = Get();
            if ((basket.Assigned()) && (basket.Header.OrderNo.Equals(model.Order.OrderNum)))
            {
                if (basket.Header.IsEtic)
                {
                    basket.Products.RemoveAll(x => !WProductBL.GetEticMaterialGroupList().Contains(x.MaterialGroup));
                }
            }
            
            Calculate();
        }

        public static BasketContainer Get()
        {
            return NSession.Current.Get<BasketContainer>(GetBasketSessionKey());
        }
        
        public static void Set(BasketContainer val)
        {
            NSession.Current.Set(GetBasketSessionKey(), val);
        }

        /// <summary>
        /// Writes the session basket back through WBasketBL.Update and leaves it in the session;
        /// does nothing when no basket is held.
        /// </summary>
        public static void Flush()
        {
            BasketContainer basket = Get();
            if (basket.Assigned())
            {
                WBasketBL.Update(basket);
            }
        }

        /// <summary>
        /// Like Flush, but only for a basket whose header matches orderId, so a save for one order
        /// cannot write another order's basket.
        /// </summary>
        public static void Flush(int orderId)
        {
            BasketContainer basket = Get();
            if (basket.Assigned() && basket.Header.OrderId == orderId)
            {
                WBasketBL.Update(basket);
            }
        }

        /// <summary>
        /// Drops only the session copy; any stored basket is left as it is.
        /// </summary>
        public static void Clear()
        {
            NSession.Current.Set(GetBasketSessionKey(), null);
        }

        /// <summary>
        /// Clears only when the session basket belongs to orderId; otherwise the current basket
        /// stays in place.
        /// </summary>
        public static void Clear(int orderId)
        {
            BasketContainer basket = Get();
            if (basket.Assigned() && basket.Header.OrderId == orderId)
            {
                NSession.Current.Set(GetBasketSessionKey(), null);
            }
        }

        /// <summary>
        /// Recomputes every row and the header totals in list order and renumbers Sequence from 1,
        /// so the sequences callers hold change after a removal. Discounts are chained, each
        /// applying to what the previous one left. Example: quantity 10 at unit price 5 gives 50.
        /// Discount1 10 takes 5, leaving 45; Discount2 20 takes 9, leaving 36; Discount3 0 leaves
        /// 36. VatRate 18 gives VAT 6.48, NetPrice 3.6 and TotalPrice 36. Each step rounds to 6
        /// decimals.
        /// </summary>
        public static void Calculate()
        {
            BasketContainer basket = Get();

            if (basket.Assigned())
            {
                string customerCode = basket.Header.CustomerCode;
                string deliveryCustomerCode = basket.Header.DeliveryCustomerCode;
                bool isEtic = basket.Header.IsEtic;
                DeliveryCondition deliveryCondition = basket.Header.DeliveryCondition;

                double discountTotal = 0;
                double discount1Total = 0;
                double discount2Total = 0;
                double discount3Total = 0;
                double grossTotal = 0;
                double subTotal = 0;
                double vatTotal = 0;
                double shippingTotal = 0;
                // Computed before the loop because every row's shipping condition lookup receives
                // the weight of the whole basket.
                double weightTotal = basket.Products.Sum(x => x.UnitWeight * x.Quantity);

                int i = 1;
                foreach (ProductInfo item in basket.Products)
                {
                    item.Sequence = i;
                    double total = (item.Quantity * item.UnitPrice).Round(6);
                    grossTotal += total;
                    
                    double temp = total;

                    double discount1 = (temp * item.Discount1 / 100).Round(6);
                    temp -= discount1;
                    discount1Total += discount1;

                    double discount2 = (temp * item.Discount2 / 100).Round(6);
                    temp -= discount2;
                    discount2Total += discount2;

                    double discount3 = (temp * item.Discount3 / 100).Round(6);
                    temp -= discount3;
                    discount3Total += discount3;
                    // Iskontoların toplamı.
                    discountTotal += discount1 + discount2 + discount3;

                    double vat = ((temp * item.VatRate) / 100).Round(6);
                    vatTotal += vat;

                    item.UnitPrice = item.UnitPrice;
                    // Net price is the fully discounted total spread back over the quantity,
                    // before VAT.
                    item.NetPrice = (temp / item.Quantity).Round(6);
                    item.TotalPrice = (item.NetPrice * item.Quantity).Round(6);

                    // Shipping is added only when the first returned condition has a positive
                    // TURU. In that case every returned condition contributes in proportion to the
                    // row's weight and its TUTAR.
                    IList<WCondition> plusConditions = WConditionBL.GetZL62(customerCode, item.ProductCode, deliveryCustomerCode, isEtic, deliveryCondition, weightTotal);
                    if (plusConditions.Count > 0)
                    {
                        if (plusConditions.Take(1).SingleOrDefault().TURU > 0)
                        {
                            shippingTotal += plusConditions.Sum(c => item.Quantity * item.UnitWeight * c.TUTAR.GetValueOrDefault() / 19200).Round(6);
                        }
                    }

                    i++;
                }

                // Shipping gets its own VAT at 18 percent, whatever the rows' VAT rates are, and
                // that VAT is added into the VAT total.
                double shippingVat = (shippingTotal * 18 / 100).Round(6);
                vatTotal += shippingVat;

                basket.Totals.Discount1Total = discount1Total;
                basket.Totals.Discount2Total = discount2Total;
                basket.Totals.Discount3Total = discount3Total;
                basket.Totals.DiscountTotal = discountTotal;
                basket.Totals.GrossTotal = grossTotal;
                // Subtotal is gross minus all three discount levels. GeneralTotal adds the VAT,
                // including shipping VAT, and the shipping on top of that.
                basket.Totals.Subtotal = grossTotal - discountTotal;
                basket.Totals.VatTotal = vatTotal;
                basket.Totals.ShippingTotal = shippingTotal;
                basket.Totals.GeneralTotal = grossTotal - discountTotal + vatTotal + shippingTotal;
                basket.Totals.WeightTotal = weightTotal;
            }
        }

        /// <summary>
        /// Tries the session basket first, then the active stored basket for the logon, then an
        /// empty container. The result is always written back to the session, so later Get calls
        /// see the same instance.
        /// </summary>
        public static BasketContainer TryGetOrCreate()
        {
            BasketContainer basket = Get();
            if (!basket.Assigned())
            {
                BELRORA_BasketEntity entity = WBasketDAO.GetActiveBasket(WLogonDetail.Current.AccountId, WLogonDetail.Current.PartyId, WLogonDetail.CustomerId.GetValueOrDefault());
                basket = ((entity.Assigned() && entity.XmlData.Assigned()) ? entity.XmlData.XmlDeserialize<BasketContainer>() : null) ?? new BasketContainer();
            }

            Set(basket);
            return basket;
        }

        /// <summary>
        /// Appends one row priced from the condition lookups; when calculate is false the caller
        /// must run Calculate afterwards. A null item does nothing, while an unknown product adds
        /// no row but still recalculates when asked.
        /// </summary>
        private static void AddItem(SelectedSearchItem item, bool calculate)
        {
            if (item.Assigned())
            {
                BasketContainer basket = TryGetOrCreate();

                Dorlevel.CRM.Entity.ProductEntity product = Dorlevel.CRM.DataAccess.ProductDAO.GetByID(item.ProductId);
                if (product.Assigned())
                {
                    BELRORA_ProductExtEntity productExtEntity = Dorlevel.Framework.Core.DataAccess.BaseDAO.Get<BELRORA_ProductExtEntity>(item.ProductId);

                    string customerCode = basket.Header.CustomerCode;
                    string deliveryCustomerCode = basket.Header.DeliveryCustomerCode;
                    string productCode = product.ExternalRef;
                    bool isEtic = basket.Header.IsEtic;
                    DeliveryCondition deliveryCondition = basket.Header.DeliveryCondition;

                    ProductInfo row = new ProductInfo
                    {
                        Sequence = basket.Products.Any() ? basket.Products.Max(x => x.Sequence) + 1 : 1,
                        ProductId = item.ProductId,
                        ProductCode = product.ExternalRef,
                        ProductName = product.ProductName,
                        Description = product.Explanation,
                        ScaleUnit = productExtEntity.Assigned() ? productExtEntity.Measurement : "KL"
                    };
                    row.LotSize = WProductDAO.GetLotSize(row.ProductId);
                    // A new row starts at one lot; Update later keeps quantities at whole
                    // multiples of LotSize.
                    row.Quantity = row.LotSize;
                    if (productExtEntity.Assigned())
                    {
                        row.MaterialGroup = productExtEntity.MaterialGroup;
                    }

                    string projectCode = null;
                    if (basket.Header.ProjectId.GetValueOrDefault() > 0)
                    {
                        projectCode = ProjectDAO.GetProjectCode(basket.Header.ProjectId.Value);
                    }

                    
                    WCondition _zp61 = WConditionBL.GetZP61(customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode);
                    double fxRate = WConditionBL.GetFxRate(_zp61.PARA_BIRIMI);
                    row.FxName = _zp61.PARA_BIRIMI;
                    // The condition amount is given per OLCU_MIKTARI units, so it is divided down
                    // to a per-unit foreign price and then converted. Example: TUTAR 200 over
                    // OLCU_MIKTARI 100 gives FxPrice 2, and at rate 30 UnitPrice is 60. A missing
                    // or non-positive OLCU_MIKTARI divides by 1.
                    double divisor = (_zp61.OLCU_MIKTARI > 0) ? _zp61.OLCU_MIKTARI.GetValueOrDefault() : 1;
                    row.FxPrice = _zp61.TUTAR.GetValueOrDefault() / divisor;
                    row.UnitPrice = row.FxPrice * fxRate;
                    row.VatRate = (product.VatRate).Assigned() ? product.VatRate.RateRatio : 0;
                    if (productExtEntity.Assigned())
                    {
                        row.UnitWeight = productExtEntity.UnitWeight.GetValueOrDefault();
                    }

                    WCondition _zd67 = WConditionBL.GetZD67(customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode);
                    // A VADE_TARIHI on the condition makes the row fixed-term, with that date and
                    // no day count; otherwise TUTAR becomes the due day count. DueDayByCondition
                    // always keeps TUTAR as the baseline that Update compares against.
                    row.IsFixedTerm = _zd67.VADE_TARIHI.Assigned() ? YesNo.Yes : YesNo.No;
                    row.DueDayByCondition = _zd67.TUTAR.ToInt();
                    row.DueDay = _zd67.VADE_TARIHI.Assigned() ? null : (int?)_zd67.TUTAR.ToInt();
                    row.DueDate = _zd67.VADE_TARIHI.Assigned() ? _zd67.VADE_TARIHI.GetValueOrDefault() : (System.DateTime?)null;

                    row.Discount1 = WConditionBL.GetZD61(customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode).TUTAR.GetValueOrDefault();
                    row.Discount2ByCondition = WConditionBL.GetZD63(customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode).TUTAR.GetValueOrDefault();
                    // Discount2ByCondition keeps the condition's value so Update can measure how
                    // far a manual Discount2 goes beyond it; ZD64 and ZD66 start at zero.
                    row.Discount2 = row.Discount2ByCondition;
                    row.ZD64 = 0;
                    row.ZD66 = 0;
                    // Etic baskets get no Discount3 unless the header customer code appears in the
                    // ZD65_EXCEPT_DEALERS setting.
                    if (basket.Header.IsEtic && !Zd65ExceptDealers.Contains(basket.Header.CustomerCode))
                    {
                        row.Discount3 = 0;
                    }
                    else
                    {
                        row.Discount3 = WConditionBL.GetZD65(customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode).TUTAR.GetValueOrDefault();
                    }

                    row.IsColor = YesNo.No;

                    row.PartyNo = WProductDAO.GetLastPartyNo(row.ProductId, basket.Header.ProjectId);
                    
                    basket.Products.Add(row);
                }

                if (calculate)
                {
                    Calculate();
                }
            }
            
        }

        /// <summary>
        /// Adds a single item and recalculates at once.
        /// </summary>
        public static void AddItem(SelectedSearchItem item)
        {
            AddItem(item, true);
        }

        /// <summary>
        /// Adds all the items without recalculating, then runs one Calculate at the end; a null or
        /// empty list does nothing.
        /// </summary>
        public static void AddItems(List<SelectedSearchItem> itemList)
        {
            if (itemList.Assigned() && itemList.Count > 0)
            {
                foreach (SelectedSearchItem item in itemList)
                {
                    AddItem(item, false);
                }

                Calculate();
            }
        }

        /// <summary>
        /// Read from settings on each access, falling back to 25 when the key is absent. Update
        /// uses it to split any Discount2 overage between ZD64 and ZD66.
        /// </summary>
        public static double Discount2ControlLimit
        {
            get
            {
                return NAppSettings.ReadSetting<double>("crm.customization.quataza.discount2_limit", 25);
            }
        }

        /// <summary>
        /// Semicolon-separated customer codes, read on each access. Entries are not trimmed, so
        /// spaces around the separators stay part of a code. A missing setting yields an empty
        /// list.
        /// </summary>
        public static List<string> Zd65ExceptDealers
        {
            get
            {
                string setting = NAppSettings.ReadSetting<string>("ZD65_EXCEPT_DEALERS", null);
                if (!setting.Assigned())
                {
                    return new List<string>();
                }

                return setting.Split(';').ToList();
            }
        }

        /// <summary>
        /// Applies edits to the row matched by ProductId and Sequence, which must be the sequence
        /// from the latest Calculate; a missing model or row does nothing. SingleOrDefault throws
        /// if two rows share the same pair.
        /// </summary>
        public static void Update(UpdateBasketItemModel model)
        {
            if (model.Assigned())
            {
                BasketContainer basket = TryGetOrCreate();
                ProductInfo item = basket.Products.SingleOrDefault(x => x.ProductId == model.ProductId && x.Sequence == model.Sequence);
                if (item.Assigned())
                {
                    // Discount2 is clamped to the range 0 to 100 before use.
                    double discount2 = System.Math.Min(System.Math.Max(model.Discount2, 0), 100);
                    // Whether to recalculate is decided against the requested quantity, before the
                    // lot rounding below.
                    bool needsCalc = (item.Discount2 != discount2) || (System.Math.Abs(item.Quantity - model.Quantity)> 0);

                    item.Description = model.Description;
                    item.ProductionDate = model.ProductionDate;

                    item.Discount2 = discount2;
                    // Overage above the condition discount goes to ZD64 up to
                    // Discount2ControlLimit, and the rest goes to ZD66. Example: condition 10,
                    // requested 40 and limit 25 give an overage of 30, so ZD64 is 25 and ZD66 is
                    // 5.
                    if (item.Discount2 > item.Discount2ByCondition)
                    {
                        double iskonto = item.Discount2 - item.Discount2ByCondition;
                        item.ZD64 = iskonto;
                        item.ZD66 = 0;
                        if (iskonto > Discount2ControlLimit)
                        {
                            item.ZD64 = Discount2ControlLimit;
                            item.ZD66 = iskonto - Discount2ControlLimit;
                        }
                    }
                    else
                    {
                        item.ZD64 = 0;
                        item.ZD66 = 0;
                    }
                    

                    item.IsFixedTerm = model.IsFixedTerm;
                    if (item.IsFixedTerm == YesNo.Yes)
                    {
                        item.DueDate = model.DueDate;
                        item.DueDay = null;
                        item.ZD6A = YesNo.No;
                        item.ExtraDueDay = 0;
                    }
                    else
                    {
                        item.DueDate = null;
                        item.DueDay = model.DueDay;
                        // ExtraDueDay is the day count beyond the condition. Example: DueDay 60
                        // against 45 gives 15 and ZD6A Yes. DueDay 30 gives -15, sets ZD6A Yes and
                        // resets ExtraDueDay to 0. Equal day counts leave ZD6A No.
                        item.ExtraDueDay = item.DueDay.GetValueOrDefault() - item.DueDayByCondition;

                        item.ZD6A = YesNo.No;
                        if (item.ExtraDueDay > 0)
                        {
                            item.ZD6A = YesNo.Yes;
                        }
                        else if (item.ExtraDueDay < 0)
                        {
                            item.ZD6A = YesNo.Yes;
                            item.ExtraDueDay = 0;
                        }
                    }
                    
                    // Rounds the requested quantity down to whole lots, with one lot as the floor.
                    // Example: LotSize 12 and quantity 30 give 2 lots, so 24. Quantity 5 gives 0
                    // lots, which is reset to 12.
                    int quantity = (int)(model.Quantity / item.LotSize);
                    item.Quantity = item.LotSize * quantity;
                    if (item.Quantity <=0)
                    {
                        item.Quantity = item.LotSize;
                    }
                    
                    item.PartyNo = model.PartyNo;

                    item.IsColor = model.IsColor;
                    
                    // Changes to the description, terms, party or colour alone do not trigger
                    // Calculate, since Calculate does not read them.
                    if (needsCalc)
                    {
                        Calculate();
                    }
                }
            }
        }

        /// <summary>
        /// Removes the row matched by ProductId and Sequence if there is one. When calculate is
        /// true, Calculate runs even if no row matched.
        /// </summary>
        private static void RemoveItem(SelectedBasketItem item, bool calculate)
        {
            if (item.Assigned())
            {
                BasketContainer basket = TryGetOrCreate();
                ProductInfo row = basket.Products.SingleOrDefault(x => x.ProductId == item.ProductId && x.Sequence == item.Sequence);
                if (row.Assigned())
                {
                    basket.Products.Remove(row);
                }

                if (calculate)
                {
                    Calculate();
                }
            }
            
        }

        public static void RemoveItem(SelectedBasketItem item)
        {
            RemoveItem(item, true);
        }

        /// <summary>
        /// Removes all the rows before a single Calculate, so the sequences in the list stay valid
        /// throughout; recalculating after each removal would renumber the rows.
        /// </summary>
        public static void RemoveItems(List<SelectedBasketItem> itemList)
        {
            if (itemList.Assigned() && itemList.Count > 0)
            {
                foreach (SelectedBasketItem item in itemList)
                {
                    RemoveItem(item, false);
                }

                Calculate();
            }
        }

        /// <summary>
        /// Returns up to 1000 rows as page 1, while Total reports the full row count. With no
        /// session basket it returns Total 0 and an empty collection.
        /// </summary>
        public static Dorlevel.Framework.Core.DataAccess.Result.PageOf<ProductInfo> PageOfItems()
        {
            Dorlevel.Framework.Core.DataAccess.Result.PageOf<ProductInfo> paged = new Dorlevel.Framework.Core.DataAccess.Result.PageOf<ProductInfo>();
            paged.Total = 0;
            paged.PageOfResults = new System.Collections.ObjectModel.Collection<ProductInfo>();

            BasketContainer basket = Get();
            if (basket.Assigned())
            {
                paged.PageNumber = 1;
                paged.PageSize = 1000;
                paged.Total = basket.Products.Count;
                paged.PageOfResults = basket.Products.Take(1000).ToList();
            }
                
            return paged;
        }
    }
}
