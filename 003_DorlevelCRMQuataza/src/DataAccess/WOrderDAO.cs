/*
 * Reads and writes customer orders and their extension rows. Single-order reads and the
 * last-orders list depend on the logged-in user. A user who is not responsible only reaches their
 * own customer's orders. A responsible user is narrowed by party group in the list. Saves, updates
 * and deletes each run in their own NPersister scope and commit before it closes. The amount
 * lookup resolves the order number to an id through GetOrderId first.
 */
using System;
using System.Collections.Generic;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Entity.Order;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.Quataza.Entity.Enumeration;
using Dorlevel.Common.Products.Mvc;
using Telerik.Web.Mvc;

namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class WOrderDAO
    {
        public static bool Any(int orderId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select count(*) from CustomerOrderEntity co where co.Code = :orderId";

                // For a user who is not responsible, the order must also belong to their customer.
                // The same test controls the HQL text and the parameter binding below, so the two
                // must change together.
                if (!Web.WLogonDetail.IsResponsible)
                {
                    hql += " and co.CustomerId = :customerId";
                }

                var query = persister.CreateQuery(hql).SetParameter("orderId", orderId);

                if (!Web.WLogonDetail.IsResponsible)
                {
                    // A missing customer id is bound as 0, so the :customerId placeholder is
                    // always bound whenever it is present.
                    query.SetParameter("customerId", Web.WLogonDetail.CustomerId ?? 0);
                }
                // count(*) comes back as Int64, so it is read as that type before the comparison.
                return query.UniqueResult<Int64>() > 0;
            }
        }

        public static CustomerOrderEntity Get(int orderId)
        {
            using (var persister = new NPersister())
            {
                string hql = "from CustomerOrderEntity co where co.Code = :orderId";
                if (!Web.WLogonDetail.IsResponsible)
                {
                    hql += " and co.CustomerId = :customerId";
                }

                var query = persister.CreateQuery(hql).SetParameter("orderId", orderId);

                if (!Web.WLogonDetail.IsResponsible)
                {
                    query.SetParameter("customerId", Web.WLogonDetail.CustomerId ?? 0);
                }
                // Returns null both when the order does not exist and when it belongs to another
                // customer.
                return query.UniqueResult<CustomerOrderEntity>();
            }
        }

        public static void Save(CustomerOrderEntity order)
        {
            using (var persister = new NPersister())
            {
                BaseDAO.Save(order);
                persister.Commit();
            }
        }

        public static void Update(CustomerOrderEntity order)
        {
            using (var persister = new NPersister())
            {
                BaseDAO.Update(order);
                persister.Commit();
            }
        }

        public static void Save(BELRORA_OrderExtEntity orderExt)
        {
            using (var persister = new NPersister())
            {
                BaseDAO.Save(orderExt);
                persister.Commit();
            }
        }

        public static void Update(BELRORA_OrderExtEntity orderExt)
        {
            using (var persister = new NPersister())
            {
                BaseDAO.Update(orderExt);
                persister.Commit();
            }
        }

        public static void Delete(int orderId)
        {
            using (var persister = new NPersister())
            {
                // The extension row is deleted before the order it extends. One Commit covers both
                // bulk deletes.
                string hql = "delete BELRORA_OrderExtEntity where OrderId = :orderId";
                persister.CreateQuery(hql).SetParameter("orderId", orderId)
                                                       .ExecuteUpdate();

                hql = "delete CustomerOrderEntity where OrderId = :orderId";
                persister.CreateQuery(hql).SetParameter("orderId", orderId)
                                                       .ExecuteUpdate();
                persister.Commit();
            }
        }

        public static string GetOrderNo(int orderId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select OrderNum from CustomerOrderEntity where OrderId = :orderId";
                var orderNo = persister.CreateQuery(hql).SetParameter("orderId", orderId).UniqueResult<string>();
                return orderNo;
            }
        }

        public static int GetOrderId(string orderNo)
        {
            using (var persister = new NPersister())
            {
                string hql = "select Code from CustomerOrderEntity where OrderNum = :orderNo";
                var orderId = persister.CreateQuery(hql).SetParameter("orderNo", orderNo).UniqueResult<int>();
                return orderId;
            }
        }

        public static double GetOrderAmount(string orderNo)
        {
            using (var persister = new NPersister())
            {
                string hql = "select GeneralTotal from BELRORA_OrderExtEntity where OrderId = :orderId";
                // GetOrderId opens its own persister and runs first, so the amount takes two
                // separate queries.
                var amount = persister.CreateQuery(hql).SetParameter("orderId", GetOrderId(orderNo)).UniqueResult<double>();
                return amount;
            }
        }

        public static OrderStatus GetOrderStatus(int orderId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select Status from BELRORA_OrderExtEntity where OrderId = :orderId";
                // The Status column is read straight into the OrderStatus enum.
                return persister.CreateQuery(hql).SetParameter("orderId", orderId).UniqueResult<OrderStatus>();
            }
        }

        public static IList<BELRORA_OrderProductExtEntity> GetOrderProductList(int orderId)
        {
            using (var persister = new NPersister())
            {
                string hql = "from BELRORA_OrderProductExtEntity p where p.OrderId = :orderId";
                return persister.CreateQuery(hql).SetParameter("orderId", orderId).List<BELRORA_OrderProductExtEntity>();

            }
        }

        public static PageOf<BELRORA_LastOrderEntity> GetLastOrders(GridCommand cmd, OrderStatus? status)
        {
            // Both grid overloads only forward page and page size to the private builder.
            return GetLastOrders(cmd.Page, cmd.PageSize, status);
        }

        public static PageOf<BELRORA_LastOrderEntity> GetLastOrders(NGridCommand cmd, OrderStatus? status)
        {
            return GetLastOrders(cmd.Page, cmd.PageSize, status);
        }

        static PageOf<BELRORA_LastOrderEntity> GetLastOrders(int page, int pageSize, OrderStatus? status)
        {
            string hql = "from BELRORA_LastOrderEntity lo";

            // Filters are collected in a separate string. " where " is added only if at least one
            // filter applied, so with none the query lists every row.
            string condition = "";
            var paramList = new Dictionary<string, object>();
            if (status.HasValue)
            {
                condition += "lo.Status = :status";
                paramList.Add("status", status.GetValueOrDefault());
            }

            if (!Web.WLogonDetail.IsResponsible)
            {
                // " and " is inserted only when a filter already exists. With a status and a user
                // who is not responsible, condition becomes "lo.Status = :status and lo.CustomerId
                // = :customerId".
                condition += ((condition.Assigned()) ? " and " : "") + "lo.CustomerId = :customerId";
                paramList.Add("customerId", Web.WLogonDetail.CustomerId ?? 0);
            }
            else
            {
                var partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                // A responsible sales representative sees orders where they are the responsible
                // party or the order's party. A regional manager sees the orders of their node.
                // Any other responsible user is not narrowed.
                if (partyGroupList.Contains("Satış Temsilcisi"))
                {
                    condition += ((condition.Assigned()) ? " and " : "") + "(lo.ResponsiblePartyId = :partyId or lo.PartyId = :partyId)";
                    paramList.Add("partyId", Web.WLogonDetail.Current.PartyId);
                }
                else if (partyGroupList.Contains("Satış Bölge Müdürü"))
                {
                    condition += ((condition.Assigned()) ? " and " : "") + "lo.NodeId = :nodeId";
                    paramList.Add("nodeId", Web.WLogonDetail.Current.NodeId);
                }
            }
            if (condition.Assigned())
            {
                hql += " where " + condition;
            }

            // Newest orders come first, and the paging is applied to this ordered, filtered list.
            hql += " order by lo.OrderDate desc";

            return Dorlevel.CRM.DataAccess.CRMCommonDAO.PageOf<BELRORA_LastOrderEntity>(hql, paramList, page, pageSize);
        }
    }
}
