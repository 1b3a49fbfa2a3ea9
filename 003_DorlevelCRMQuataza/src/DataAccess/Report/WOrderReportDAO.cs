/*
 * Builds and runs order report queries: filtered row lists for delivered, open, pending, today's
 * and invoiced orders, one order header with its items, per-customer summaries, and totals for a
 * dashboard. The instance methods assemble SQL through the inherited builder calls (Top, Sql,
 * AppendWhereSql, AddParameter, AppendGroupSql, AppendOrderSql). They then run it with Query on a
 * new NPersister, and each method makes these calls in that order. In the list methods the
 * logged-in user decides row visibility: an external node sees only its own dealer code, and
 * otherwise the party group list adds a PLASIYER_KODU filter, a PARENTID filter, both or none. The
 * static Calculate methods skip the builder: they put raw SQL and named parameters on a data
 * adapter, pass the result table to WCommonReportDAO.CreateNumericDictionary, and return null on
 * any exception.
 */
using System;
using System.Linq;
using NHibernate;
using Dorlevel.Framework.Core;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Persister.Database.Provider;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.DataAccess.Report.Model;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Dorlevel.Framework.Resource;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Lib;
using Dorlevel.CRM.DataAccess;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    /// <summary>
    /// Query text, parameters, TOP, grouping and ordering build up on this instance through calls
    /// into WReportBaseDAO, so each public list method builds and runs one query within a single
    /// call.
    /// </summary>
    public class WOrderReportDAO : WReportBaseDAO
    {
        /// <summary>
        /// Lists rows of BELRORA_SIPARIS_OZET that match the filter, ordered by BELGE_TARIHI; top
        /// is passed to Top as is.
        /// </summary>
        public IList GetDeliveredOrderData(RIDeliveredOrder filter, int? top = null)
        {
            // Assigned only on the branch for users who are neither external nor filtering by
            // customer.
            List<string> partyGroupList;
            IList list;
            // The persister lives only for this query; List() reads all rows into memory before
            // the using block disposes it, so the returned list does not depend on it.
            using (var persister = new NPersister())
            {
                // Called before Sql, in the same order as every other list method here.
                Top(top);
                Sql("SELECT * FROM BELRORA_SIPARIS_OZET OZET WITH(NOLOCK)");

                // An external node can never widen its scope: the dealer-code condition takes
                // precedence over filter.CustomerId and the party groups. IsExternal is a nullable
                // bool, and .Value throws InvalidOperationException when it holds no value;
                // GetOrderDetail checks for null first, but this code does not.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    // An internal user who picked a customer sees that customer's rows, and the
                    // party group filters are then skipped.
                    AppendWhereSql("BAYI_KODU = :customerCode");
                    // The filter holds a CRM customer id, but the view is keyed by dealer code, so
                    // WCustomerDAO.GetExternalRef turns the id into the code that BAYI_KODU
                    // stores.
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }
                else
                {
                    // With no customer chosen, visibility depends on the user's party groups; a
                    // user in neither group gets no scope condition here.
                    partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                    // The two checks are independent ifs, so a user in both groups gets both the
                    // PLASIYER_KODU and the PARENTID condition.
                    if (partyGroupList.Contains("Satış Temsilcisi"))
                    {
                        AppendWhereSql("PLASIYER_KODU = :partyExternalRef");
                        AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                    }
                    if (partyGroupList.Contains("Satış Bölge Müdürü"))
                    {
                        // PARENTID is compared with the logged-in user's NodeId, so only rows
                        // whose parent node is that node are kept.
                        AppendWhereSql("PARENTID = :nodeId");
                        AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                    }
                }

                // The text filters below use substring matching: the value is wrapped in % on both
                // sides and bound as a parameter.
                if (filter.DeliveryCustomerName.Assigned())
                {
                    AppendWhereSql("TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    // For example, a DeliveryCustomerName of "abc" binds "%abc%", which matches
                    // any TESLIM_ALAN_ADI containing "abc" anywhere.
                    AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }

                // A partial order number matches as well: "123" binds "%123%" and finds every
                // SAS_NO that contains it.
                if (filter.OrderNo.Assigned())
                {
                    AppendWhereSql("SAS_NO LIKE :orderNo");
                    AddParameter("orderNo", "%" + filter.OrderNo + "%");
                }
                
                // Product names are matched in BELRORA_SIPARIS_TUMOZET, not in the summary view.
                // The EXISTS subquery keeps an OZET row when at least one TUM row with the same
                // SAS_NO has a MALZEME_ADI containing the text, so the result still has one row
                // per summary row.
                if (filter.ProductName.Assigned())
                {
                    AppendWhereSql("EXISTS (SELECT MALZEME_ADI FROM BELRORA_SIPARIS_TUMOZET TUM  WITH(NOLOCK) WHERE OZET.SAS_NO = TUM.SAS_NO " +
                        "AND TUM.MALZEME_ADI LIKE :productName)");
                    AddParameter("productName", "%" + filter.ProductName + "%");
                }

                // Both date bounds are inclusive and independent; either one can be given alone.
                if (filter.DocumentDateLowerBound.Assigned())
                {
                    // The date is put into the SQL text rather than bound. SQL Server style 104
                    // parses day.month.year, so WriteDate must produce that layout or CONVERT
                    // fails when the query runs.
                    AppendWhereSql("BELGE_TARIHI >= CONVERT(DATE, '" + filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    AppendWhereSql("BELGE_TARIHI <= CONVERT(DATE, '" + filter.DocumentDateUpperBound.WriteDate() + "', 104)");
                }

                // Sorts by document date; the direction is left to AppendOrderSql.
                AppendOrderSql("BELGE_TARIHI");
                list = Query(persister).List();
            }
            
            return list;
        }

        /// <summary>
        /// Same scope and filter steps as GetDeliveredOrderData, run against
        /// BELRORA_ACIKSIPARISLER, with an extra option that keeps only rows with a positive open
        /// quantity.
        /// </summary>
        public IList GetOpenOrderData(RIOpenOrder filter, int? top = null)
        {
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);
                Sql("SELECT * FROM BELRORA_ACIKSIPARISLER ACIK WITH(NOLOCK)");

                // The visibility rules here match GetDeliveredOrderData step for step: dealer code
                // for external nodes, then a chosen customer, then party groups.
                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("BAYI_KODU = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }
                else
                {
                    List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                    if (partyGroupList.Contains("Satış Temsilcisi"))
                    {
                        AppendWhereSql("PLASIYER_KODU = :partyExternalRef");
                        AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                    }
                    if (partyGroupList.Contains("Satış Bölge Müdürü"))
                    {
                        AppendWhereSql("PARENTID = :nodeId");
                        AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                    }
                }

                if (filter.DeliveryCustomerName.Assigned())
                {
                    AppendWhereSql("TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }

                if (filter.OrderNo.Assigned())
                {
                    AppendWhereSql("SAS_NO LIKE :orderNo");
                    AddParameter("orderNo", "%" + filter.OrderNo + "%");
                }

                if (filter.ProductName.Assigned())
                {
                    // Unlike the delivered report, this view carries MALZEME_ADI itself, so the
                    // product filter applies to each row directly.
                    AppendWhereSql("MALZEME_ADI LIKE :productName");
                    AddParameter("productName", "%" + filter.ProductName + "%");
                }

                if (filter.DocumentDateLowerBound.Assigned())
                {
                    AppendWhereSql("BELGE_TARIHI >= CONVERT(DATE, '" +
                        filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    AppendWhereSql("BELGE_TARIHI <= CONVERT(DATE, '" +
                        filter.DocumentDateUpperBound.WriteDate() + "', 104)");
                }

                // OnlyWaiting is a plain bool. When false, rows with zero or negative ACIK_MIKTAR
                // stay in the result.
                if (filter.OnlyWaiting)
                {
                    AppendWhereSql("ACIK_MIKTAR > 0");
                }

                AppendOrderSql("BELGE_TARIHI");
                list = Query(persister).List();
            }

            return list;
        }

        /// <summary>
        /// Same scope, text and inclusive date filters as the delivered report, reading
        /// BELRORA_BEKLEYEN_SIPARISLER and ordering by BELGE_TARIHI.
        /// </summary>
        public IList GetPendingOrderData(RIPendingOrder filter, int? top = null)
        {
            List<string> partyGroupList;
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);
                this.Sql("SELECT * FROM BELRORA_BEKLEYEN_SIPARISLER BEKLEYEN WITH(NOLOCK)");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("BAYI_KODU = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }
                else
                {
                    partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                    if (partyGroupList.Contains("Satış Temsilcisi"))
                    {
                        AppendWhereSql("PLASIYER_KODU = :partyExternalRef");
                        AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                    }
                    if (partyGroupList.Contains("Satış Bölge Müdürü"))
                    {
                        AppendWhereSql("PARENTID = :nodeId");
                        AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                    }
                }

                if (filter.DeliveryCustomerName.Assigned())
                {
                    AppendWhereSql("TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }

                if (filter.OrderNo.Assigned())
                {
                    AppendWhereSql("SAS_NO LIKE :orderNo");
                    AddParameter("orderNo", "%" + filter.OrderNo + "%");
                }

                if (filter.ProductName.Assigned())
                {
                    AppendWhereSql("MALZEME_ADI LIKE :productName");
                    AddParameter("productName", "%" + filter.ProductName + "%");
                }

                if (filter.DocumentDateLowerBound.Assigned())
                {
                    AppendWhereSql("BELGE_TARIHI >= CONVERT(DATE, '" + filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    AppendWhereSql("BELGE_TARIHI <= CONVERT(DATE, '" + filter.DocumentDateUpperBound.WriteDate() + "', 104)");
                }

                this.AppendOrderSql("BELGE_TARIHI");
                list = Query(persister).List();
            }

            return list;
        }

        /// <summary>
        /// Lists rows from BELRORA_BUGUN_GIRILEN_SIPARISLER with the usual scope and text filters.
        /// It applies no document date bounds and no ordering, so row order is whatever the
        /// database returns.
        /// </summary>
        public IList GetTodayOrderData(RITodayOrder filter, int? top = null)
        {
            List<string> partyGroupList;
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);
                Sql("SELECT * FROM BELRORA_BUGUN_GIRILEN_SIPARISLER BUGUN WITH(NOLOCK)");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("BAYI_KODU = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }
                else
                {
                    partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                    if (partyGroupList.Contains("Satış Temsilcisi"))
                    {
                        AppendWhereSql("PLASIYER_KODU = :partyExternalRef");
                        AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                    }
                    if (partyGroupList.Contains("Satış Bölge Müdürü"))
                    {
                        AppendWhereSql("PARENTID = :nodeId");
                        AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                    }
                }

                if (filter.DeliveryCustomerName.Assigned())
                {
                    AppendWhereSql("TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }

                if (filter.OrderNo.Assigned())
                {
                    AppendWhereSql("SAS_NO LIKE :orderNo");
                    AddParameter("orderNo", "%" + filter.OrderNo + "%");
                }

                if (filter.ProductName.Assigned())
                {
                    AppendWhereSql("MALZEME_ADI LIKE :productName");
                    AddParameter("productName", "%" + filter.ProductName + "%");
                }

                // No AppendOrderSql call comes before this, unlike the other list methods.
                list = Query(persister).List();
            }

            return list;
        }

        /// <summary>
        /// Same steps as GetPendingOrderData against BELRORA_FATURALASAN_SIPARISLER: scope,
        /// substring filters on name, order number and product, inclusive date bounds, ordered by
        /// BELGE_TARIHI.
        /// </summary>
        public IList GetInvoicedOrderData(RIInvoicedOrder filter, int? top = null)
        {
            List<string> partyGroupList;
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);
                Sql("SELECT * FROM BELRORA_FATURALASAN_SIPARISLER FATURA WITH(NOLOCK)");

                if (LogonDetail.Current.Node.IsExternal.Value)
                {
                    AppendWhereSql("BAYI_KODU = :dealerCode");
                    AddParameter("dealerCode", LogonDetail.Current.Node.Customer.ExternalRef);
                }
                else if (filter.CustomerId.Assigned())
                {
                    AppendWhereSql("BAYI_KODU = :customerCode");
                    AddParameter("customerCode", WCustomerDAO.GetExternalRef(filter.CustomerId.GetValueOrDefault()));
                }
                else
                {
                    partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                    if (partyGroupList.Contains("Satış Temsilcisi"))
                    {
                        AppendWhereSql("PLASIYER_KODU = :partyExternalRef");
                        AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                    }
                    if (partyGroupList.Contains("Satış Bölge Müdürü"))
                    {
                        AppendWhereSql("PARENTID = :nodeId");
                        AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                    }
                }

                if (filter.DeliveryCustomerName.Assigned())
                {
                    AppendWhereSql("TESLIM_ALAN_ADI LIKE :deliveryCustomerCode");
                    AddParameter("deliveryCustomerCode", "%" + filter.DeliveryCustomerName + "%");
                }

                if (filter.OrderNo.Assigned())
                {
                    AppendWhereSql("SAS_NO LIKE :orderNo");
                    AddParameter("orderNo", "%" + filter.OrderNo + "%");
                }

                if (filter.ProductName.Assigned())
                {
                    AppendWhereSql("MALZEME_ADI LIKE :productName");
                    AddParameter("productName", "%" + filter.ProductName + "%");
                }

                if (filter.DocumentDateLowerBound.Assigned())
                {
                    AppendWhereSql("BELGE_TARIHI >= CONVERT(DATE, '" + filter.DocumentDateLowerBound.WriteDate() + "', 104)");
                }

                if (filter.DocumentDateUpperBound.Assigned())
                {
                    AppendWhereSql("BELGE_TARIHI <= CONVERT(DATE, '" + filter.DocumentDateUpperBound.WriteDate() + "', 104)");
                }

                AppendOrderSql("BELGE_TARIHI");
                list = Query(persister).List();
            }

            return list;
        }

        /// <summary>
        /// Returns the detail entity for one order number, or null when nothing matches. It runs an
        /// NHibernate query through CRMCommonDAO.PageOf and needs no instance state.
        /// </summary>
        public static BELRORA_OrderDetailEntity GetOrderDetail(string orderNo)
        {
            // The order number goes into the query text, and single quotes are doubled first:
            // "O'B" becomes 'O''B'. A null orderNo becomes an empty string, which gives a
            // comparison with ''.
            string item = "from BELRORA_OrderDetailEntity where SasNo = '" + (orderNo ?? "").Replace("'", "''") + "'";
            // Here a null IsExternal is treated as internal, so no dealer restriction is added.
            if (LogonDetail.Current.Node.IsExternal != null && LogonDetail.Current.Node.IsExternal.Value)
            {
                // External users only find orders that carry their own dealer code; any other
                // order number returns null.
                item += " and DealerCode = '" + LogonDetail.Current.Node.Customer.ExternalRef + "'";
            }
            // Only the first page of results is read, and only its first entry is returned.
            List<BELRORA_OrderDetailEntity> list = CRMCommonDAO.PageOf<BELRORA_OrderDetailEntity>(item, null, 1, 1).PageOfResults.ToList();
            // Assigned() together with the Count check covers both a null list and an empty one,
            // and either case falls through to null.
            if (list.Assigned() && list.Count > 0)
            {
                return list.First();
            }

            return null;
        }

        /// <summary>
        /// Returns the item rows of one order from BELRORA_SIPARIS_KALEM. SAS_NO must match
        /// exactly, unlike the LIKE filters of the list methods. It applies no Top and no
        /// user-based scope.
        /// </summary>
        public IList GetOrderItem(string orderNo)
        {
            IList list;
            using (var persister = new NPersister())
            {
                Sql("SELECT * FROM BELRORA_SIPARIS_KALEM KALEM WITH(NOLOCK)");
                AppendWhereSql("SAS_NO = :orderNo");
                AddParameter("orderNo", orderNo);
                list = Query(persister).List();
            }

            return list;
        }

        /// <summary>
        /// Returns today's order total and tonnage for the user's scope as a dictionary built by
        /// WCommonReportDAO.CreateNumericDictionary, or null if anything in the try block throws.
        /// </summary>
        public static Dictionary<String, String> CalculateTotalTodayOrders()
        {
            using (var persister = new NPersister())
            {
                // The adapter's SelectCommand gets the parameters first and its CommandText later.
                // This works because names are matched, not positions, and the text is only read
                // at LoadTable.
                using (var pCommand = persister.CreateDbDataAdapter())
                {
                    try
                    {
                        // Neither the group list nor the query is tied to the adapter, so an empty
                        // group list leaves query as "" and goes on to LoadTable.
                        List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                        DataTable dt = new DataTable();
                        string query = "";
                        if (partyGroupList.Contains("Satış Temsilcisi"))
                        {
                            // TOPLAM is stored as text with a comma decimal: REPLACE turns
                            // "1234,5" into "1234.5" so the FLOAT cast works, and the sum is
                            // divided by 1000. For example, summed totals of 2500000 give an
                            // AMOUNT of 2500. With no GROUP BY the aggregate returns exactly one
                            // row.
                            query = "SELECT (SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) / 1000) AMOUNT, SUM(TONE) TONE FROM " +
                                "BELRORA_TODAYORDERSWITHTONE Y WITH(NOLOCK) " +
                                "LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) " +
                                "LEFT OUTER JOIN BELRORA_CUSTOMEREXT CE  WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) " +
                                "WHERE CE.PLASIYER_KODU = " + NDbUtil.GetParam("PLACODE");
                            // The name given to NDbUtil.GetParam in the SQL text must match the
                            // name added here, or the placeholder stays unbound.
                            pCommand.SelectCommand.AddParameter("PLACODE", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.PartyExternalRef, DbType.String);
                        }
                        // This block runs after the representative block and reassigns query, so
                        // for a user in both groups this query is the one executed.
                        if (partyGroupList.Contains("Satış Bölge Müdürü"))
                        {
                            query = "SELECT (SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) / 1000) AMOUNT, SUM(TONE) TONE FROM " +
                                "BELRORA_TODAYORDERSWITHTONE Y WITH(NOLOCK) " +
                                "LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) " +
                                "LEFT OUTER JOIN NODE N  WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) " +
                                "WHERE N.PARENTID =" + NDbUtil.GetParam("NODEID");
                            pCommand.SelectCommand.AddParameter("NODEID", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.NodeId, DbType.String);
                        }
                        // The command text is set only after the branches, so only the last branch
                        // that ran counts.
                        pCommand.SelectCommand.CommandText = query;
                        dt = pCommand.LoadTable(false);
                        // The DataTable created above is replaced by the loaded one; its first
                        // instance is never read.
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        // Every exception is caught, so callers must treat null as "could not
                        // compute", as distinct from a total of zero.
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Like CalculateTotalTodayOrders but over BELRORA_PENDINGORDERSWITHTONE, limited to
        /// documents whose BELGE_TARIHI falls in the database server's current month and year.
        /// </summary>
        public static Dictionary<String, String> CalculateTotalPendingOrders()
        {
            using (var persister = new NPersister())
            {
                using (var pCommand = persister.CreateDbDataAdapter())
                {
                    try
                    {
                        List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                        DataTable dt = new DataTable();
                        string query = "";
                        if (partyGroupList.Contains("Satış Temsilcisi"))
                        {
                            // The WHERE test on CE.PLASIYER_KODU drops every row where the outer
                            // joins found no match, so these LEFT joins return the same rows an
                            // inner join would.
                            query = "SELECT (SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) / 1000) AMOUNT, SUM(TONE) TONE FROM " +
                                "BELRORA_PENDINGORDERSWITHTONE Y WITH(NOLOCK) " +
                                "LEFT OUTER JOIN CUSTOMER C WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) " +
                                "LEFT OUTER JOIN BELRORA_CUSTOMEREXT CE WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) " +
                                "WHERE DATEPART(month, BELGE_TARIHI) = MONTH(GETDATE()) AND DATEPART(year, BELGE_TARIHI) = YEAR(GETDATE()) AND CE.PLASIYER_KODU =" + NDbUtil.GetParam("PLACODE");
                            pCommand.SelectCommand.AddParameter("PLACODE", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.PartyExternalRef, DbType.String);
                        }
                        if (partyGroupList.Contains("Satış Bölge Müdürü"))
                        {
                            // The manager variant uses inner joins and filters on the node's
                            // PARENTID. It also replaces the representative query when the user is
                            // in both groups.
                            query = "SELECT (SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) / 1000) AMOUNT, SUM(TONE) TONE FROM " +
                                "BELRORA_PENDINGORDERSWITHTONE Y WITH(NOLOCK) " +
                                "INNER JOIN CUSTOMER C WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) " +
                                "INNER JOIN NODE N WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) " +
                                "WHERE DATEPART(month, BELGE_TARIHI) = MONTH(GETDATE()) AND DATEPART(year, BELGE_TARIHI) = YEAR(GETDATE()) AND N.PARENTID=" + NDbUtil.GetParam("NODEID");
                            pCommand.SelectCommand.AddParameter("NODEID", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.NodeId, DbType.String);
                        }
                        // Both month tests compare parts of BELGE_TARIHI with GETDATE(), so
                        // "current month" follows the database server's clock, not the web
                        // server's.
                        pCommand.SelectCommand.CommandText = query;
                        dt = pCommand.LoadTable(false);
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as CalculateTotalPendingOrders, reading BELRORA_INVOICEDORDERSWITHTONE:
        /// current-month total in thousands plus summed TONE, null on any exception.
        /// </summary>
        public static Dictionary<String, String> CalculateTotalInvoicedOrders()
        {
            using (var persister = new NPersister())
            {
                using (var pCommand = persister.CreateDbDataAdapter())
                {
                    try
                    {
                        List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                        DataTable dt = new DataTable();
                        string query = "";
                        if (partyGroupList.Contains("Satış Temsilcisi"))
                        {
                            // The same comma-to-dot conversion and division by 1000 as in the
                            // other totals, so AMOUNT values from the three Calculate totals are
                            // on the same scale.
                            query = "SELECT (SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) / 1000) AMOUNT, SUM(TONE) TONE FROM " +
                                "BELRORA_INVOICEDORDERSWITHTONE Y WITH(NOLOCK) " +
                                "LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) " +
                                "LEFT OUTER JOIN BELRORA_CUSTOMEREXT CE  WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) " +
                                "WHERE DATEPART(month, BELGE_TARIHI) = MONTH(GETDATE()) AND DATEPART(year, BELGE_TARIHI) = YEAR(GETDATE()) AND CE.PLASIYER_KODU =" + NDbUtil.GetParam("PLACODE");
                            pCommand.SelectCommand.AddParameter("PLACODE", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.PartyExternalRef, DbType.String);
                        }
                        if (partyGroupList.Contains("Satış Bölge Müdürü"))
                        {
                            query = "SELECT (SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) / 1000) AMOUNT, SUM(TONE) TONE FROM " +
                                "BELRORA_INVOICEDORDERSWITHTONE Y WITH(NOLOCK) " +
                                "INNER JOIN CUSTOMER C  WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) " +
                                "INNER JOIN NODE N  WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) " + 
                                 "WHERE DATEPART(month, BELGE_TARIHI) = MONTH(GETDATE()) AND DATEPART(year, BELGE_TARIHI) = YEAR(GETDATE()) AND N.PARENTID=" + NDbUtil.GetParam("NODEID");
                            pCommand.SelectCommand.AddParameter("NODEID", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.NodeId, DbType.String);
                        }
                        pCommand.SelectCommand.CommandText = query;
                        dt = pCommand.LoadTable(false);
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the AMOUNT and TONE row for the user's node from BELRORA_MONTHLY_REGIONAL_SALE.
        /// Both sales groups use the same NODEID query, and other users leave query empty.
        /// </summary>
        public static Dictionary<String, String> CalculateRegionalSale()
        {
            using (var persister = new NPersister())
            {
                using (var pCommand = persister.CreateDbDataAdapter())
                {
                    try
                    {
                        List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                        DataTable dt = new DataTable();
                        string query = "";
                        // Membership in either group is enough here, and unlike the totals methods
                        // there is no per-group query choice.
                        if (partyGroupList.Contains("Satış Bölge Müdürü") || partyGroupList.Contains("Satış Temsilcisi"))
                        {
                            query = "SELECT AMOUNT, TONE " +
                                    "FROM BELRORA_MONTHLY_REGIONAL_SALE WITH(NOLOCK) " +
                                    "WHERE NODEID =" + NDbUtil.GetParam("NODEID");
                            // NodeId is bound as DbType.String, the same as in the other Calculate
                            // methods.
                            pCommand.SelectCommand.AddParameter("NODEID", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.NodeId, DbType.String);
                        }
                        pCommand.SelectCommand.CommandText = query;
                        dt = pCommand.LoadTable(false);
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Same as CalculateRegionalSale, but reads BELRORA_PERSONELACTUALTARGET; the two are
        /// presumably used side by side as planned and actual figures for one node.
        /// </summary>
        public static Dictionary<String, String> CalculateActualRegionalSale()
        {
            using (var persister = new NPersister())
            {
                using (var pCommand = persister.CreateDbDataAdapter())
                {
                    try
                    {
                        List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                        DataTable dt = new DataTable();
                        string query = "";
                        if (partyGroupList.Contains("Satış Temsilcisi") || partyGroupList.Contains("Satış Bölge Müdürü"))
                        {
                            // Unlike the totals methods, this query does not aggregate, so
                            // CreateNumericDictionary gets as many rows as the view holds for this
                            // NODEID.
                            query = "SELECT AMOUNT, TONE " +
                                    "FROM BELRORA_PERSONELACTUALTARGET WITH(NOLOCK) " +
                                    "WHERE NODEID =" + NDbUtil.GetParam("NODEID");
                            pCommand.SelectCommand.AddParameter("NODEID", Dorlevel.CRM.Quataza.Web.WLogonDetail.Current.NodeId, DbType.String);
                        }
                        pCommand.SelectCommand.CommandText = query;
                        dt = pCommand.LoadTable(false);
                        return WCommonReportDAO.CreateNumericDictionary(dt);
                    }
                    catch
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Returns one row per dealer with today's summed TOPLAM, limited by Top and scoped by the
        /// user's party group.
        /// </summary>
        public IList GetTodayOrderSummaryData(int? top = null)
        {
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);

                List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                // The representative variant writes its whole filter inside Sql as an IN subquery
                // over customers whose PLASIYER_KODU matches, so it makes no AppendWhereSql call.
                if (partyGroupList.Contains("Satış Temsilcisi"))
                {
                    // The comma in TOPLAM is turned into a dot before the FLOAT cast, so "1234,5"
                    // sums as 1234.5. Unlike the Calculate totals, this is not divided by 1000.
                    Sql("SELECT BAYI_KODU, BAYI_ADI, SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) TOPLAM " +
                        "FROM BELRORA_BUGUN_GIRILEN_SIPARISLER Y WITH(NOLOCK) WHERE Y.BAYI_KODU IN " +
                        " (SELECT DISTINCT EXTERNALREF FROM CUSTOMER C " +
                        " WITH(NOLOCK) " +
                        " INNER JOIN BELRORA_CUSTOMEREXT CE " +
                        " WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) AND CE.PLASIYER_KODU = :partyExternalRef)");
                    AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                }
                // For a user in both groups this block calls Sql a second time, after the
                // representative parameter has been added, and then adds its own WHERE through the
                // builder.
                if (partyGroupList.Contains("Satış Bölge Müdürü"))
                {
                    Sql("SELECT BAYI_KODU, BAYI_ADI, SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) TOPLAM " +
                        "FROM BELRORA_BUGUN_GIRILEN_SIPARISLER Y WITH(NOLOCK) " +
                        "LEFT OUTER JOIN CUSTOMER C  WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) " +
                        "LEFT OUTER JOIN NODE N  WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) ");
                    // The condition goes through AppendWhereSql because the Sql text above ends
                    // after the joins and has no WHERE of its own.
                    AppendWhereSql("N.PARENTID = :nodeId");
                    AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                }
                
                // Grouping by both BAYI_ADI and BAYI_KODU is required because both are selected
                // next to the SUM. The order of the two only affects how the GROUP BY is written.
                this.AppendGroupSql("BAYI_ADI");
                this.AppendGroupSql("BAYI_KODU");
                // ORDER BY can use the TOPLAM alias, so the sort is on the summed value; the
                // direction is left to AppendOrderSql.
                this.AppendOrderSql("TOPLAM");
                list = Query(persister).List();
            }
            return list;
        }

        /// <summary>
        /// Returns per-account values from BELRORA_RAPOR_RISK_ZF075 as ACIK_SIPARIS, scoped by
        /// party group. The query does not group, so each view row stays a row.
        /// </summary>
        public IList GetPendingOrderSummaryData(int? top = null)
        {
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);

                List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                if (partyGroupList.Contains("Satış Temsilcisi"))
                {
                    // ODEME_TUTARI is text with dot thousands separators and a comma decimal. This
                    // variant also removes '-': "-1.234,50" becomes "1234.50" and then 1234.5.
                    // Dots are removed before commas become dots; otherwise the new decimal point
                    // would be stripped as well.
                    Sql("SELECT CARI_KOD, CARI_ISIM, CAST(REPLACE(REPLACE(REPLACE(ODEME_TUTARI,'-',''),'.',''),',','.') AS FLOAT) ACIK_SIPARIS " +
                        "FROM BELRORA_RAPOR_RISK_ZF075 WITH(NOLOCK) WHERE CARI_KOD IN " +
                        "(SELECT DISTINCT EXTERNALREF FROM CUSTOMER C  " +
                        "WITH(NOLOCK)  " +
                        "INNER JOIN BELRORA_CUSTOMEREXT CE  " +
                        "WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) AND CE.PLASIYER_KODU = :partyExternalRef)");
                    AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                }
                if (partyGroupList.Contains("Satış Bölge Müdürü"))
                {
                    // The manager variant keeps the sign: "-1.234,50" becomes "-1234.50", that is
                    // -1234.5. The same account can therefore show opposite signs depending on the
                    // caller's group.
                    Sql("SELECT CARI_KOD, CARI_ISIM, CAST(REPLACE(REPLACE(ODEME_TUTARI,'.',''),',','.') AS FLOAT) ACIK_SIPARIS " +
                        "FROM BELRORA_RAPOR_RISK_ZF075 WITH(NOLOCK) WHERE CARI_KOD IN " +
                        "(SELECT DISTINCT C.EXTERNALREF FROM CUSTOMER C  WITH(NOLOCK) " +
                        "INNER JOIN NODE N  WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) " +
                        "WHERE N.PARENTID=:nodeId)");
                    AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                }
                
                // Sorting uses the ACIK_SIPARIS alias, which is the converted numeric amount, not
                // the raw text.
                this.AppendOrderSql("ACIK_SIPARIS");
                list = Query(persister).List();
            }
            return list;
        }

        /// <summary>
        /// Same shape as GetTodayOrderSummaryData over BELRORA_FATURALASAN_SIPARISLER, with
        /// per-dealer sums of TOPLAM. Here the manager variant uses inner joins.
        /// </summary>
        public IList GetInvoicedOrderSummaryData(int? top = null)
        {
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);

                List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                if (partyGroupList.Contains("Satış Temsilcisi"))
                {
                    Sql("SELECT BAYI_KODU, BAYI_ADI, SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) TOPLAM " +
                        "FROM BELRORA_FATURALASAN_SIPARISLER Y " +
                        " WITH(NOLOCK) WHERE Y.BAYI_KODU IN (SELECT DISTINCT EXTERNALREF FROM CUSTOMER C " +
                        " WITH(NOLOCK) " +
                        " INNER JOIN BELRORA_CUSTOMEREXT CE " +
                        " WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) AND CE.PLASIYER_KODU = :partyExternalRef)");
                    AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                }
                if (partyGroupList.Contains("Satış Bölge Müdürü"))
                {
                    // The inner joins drop invoice rows whose BAYI_KODU has no customer or node.
                    // The PARENTID condition is then added through AppendWhereSql.
                    Sql("SELECT BAYI_KODU, BAYI_ADI, SUM(CAST(REPLACE(TOPLAM,',','.') AS FLOAT)) TOPLAM " +
                        "FROM BELRORA_FATURALASAN_SIPARISLER Y " +
                        " WITH(NOLOCK) INNER JOIN CUSTOMER C " +
                        " WITH(NOLOCK) ON (Y.BAYI_KODU = C.EXTERNALREF) INNER JOIN NODE N " +
                        " WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) ");
                    AppendWhereSql("N.PARENTID = :nodeId");
                    AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                }
                
                this.AppendGroupSql("BAYI_KODU");
                this.AppendGroupSql("BAYI_ADI");
                this.AppendOrderSql("TOPLAM");
                list = Query(persister).List();
            }
            return list;
        }

        /// <summary>
        /// Returns per-account sums of TUTAR from BELRORA_YASLANDIRMA. It uses else-if, so a user
        /// in both groups gets only the representative scope, and a user in neither group gets
        /// every row unscoped.
        /// </summary>
        public IList GetOpenInvoiceSummaryData(int? top = null)
        {
            IList list;
            using (var persister = new NPersister())
            {
                Top(top);

                List<string> partyGroupList = AccessConfigurator.GetStrPartyGroupList();
                if (partyGroupList.Contains("Satış Temsilcisi"))
                {
                    // CARI_KODU is stored with leading zeros. PATINDEX('%[^0]%') finds the first
                    // non-zero character, and SUBSTRING starts there: "0000123" gives position 5
                    // and "123", which can then equal CUSTOMER.EXTERNALREF.
                    Sql("SELECT SUBSTRING(CARI_KODU, PATINDEX('%[^0]%', CARI_KODU), LEN(CARI_KODU)) CARI_KODU, " +
                        "CARI_ADI, SUM(CAST(REPLACE(REPLACE(TUTAR, '.', ''),',','.') AS FLOAT)) TUTAR FROM BELRORA_YASLANDIRMA " +
                        " WITH(NOLOCK) WHERE SUBSTRING(CARI_KODU, PATINDEX('%[^0]%', CARI_KODU), LEN(CARI_KODU)) IN " +
                        " (SELECT DISTINCT EXTERNALREF FROM CUSTOMER C " +
                        " WITH(NOLOCK) " +
                        " INNER JOIN BELRORA_CUSTOMEREXT CE " +
                        " WITH(NOLOCK) ON (C.CUSTOMERID = CE.CUSTOMERID) AND CE.PLASIYER_KODU = :partyExternalRef)");
                    AddParameter("partyExternalRef", Dorlevel.CRM.Lib.LogonDetail.Current.PartyExternalRef);
                }
                else if (partyGroupList.Contains("Satış Bölge Müdürü"))
                {
                    // The manager variant applies the same zero-stripping inside the join
                    // condition instead of an IN subquery, so accounts without a matching customer
                    // and node are dropped.
                    Sql("SELECT SUBSTRING(CARI_KODU, PATINDEX('%[^0]%', CARI_KODU), LEN(CARI_KODU)) CARI_KODU, " +
                        "CARI_ADI, SUM(CAST(REPLACE(REPLACE(TUTAR, '.', ''),',','.') AS FLOAT)) TUTAR FROM BELRORA_YASLANDIRMA " +
                        " WITH(NOLOCK) INNER JOIN CUSTOMER C " +
                        " WITH(NOLOCK) ON (C.EXTERNALREF = SUBSTRING(CARI_KODU, PATINDEX('%[^0]%', CARI_KODU), LEN(CARI_KODU))) " +
                        " INNER JOIN NODE N " +
                        " WITH(NOLOCK) ON (C.CUSTOMERID = N.CUSTOMERID) ");
                    // Only the manager branch adds its condition through the builder; the
                    // representative branch carries its filter inside the Sql text.
                    AppendWhereSql("N.PARENTID = :nodeId");
                    AddParameter("nodeId", Dorlevel.CRM.Lib.LogonDetail.Current.NodeId);
                }
                else
                {
                    // With no sales group there is no WHERE at all, so totals cover every account
                    // in BELRORA_YASLANDIRMA.
                    Sql("SELECT SUBSTRING(CARI_KODU, PATINDEX('%[^0]%', CARI_KODU), LEN(CARI_KODU)) CARI_KODU, " +
                        "CARI_ADI, SUM(CAST(REPLACE(REPLACE(TUTAR, '.', ''),',','.') AS FLOAT)) TUTAR FROM BELRORA_YASLANDIRMA " +
                        " WITH(NOLOCK) ");
                }

                // SQL Server resolves CARI_KODU in GROUP BY to the stored column, not the trimmed
                // alias. The trimmed value can still be selected because it depends only on that
                // grouped column.
                this.AppendGroupSql("CARI_KODU");
                this.AppendGroupSql("CARI_ADI");
                // TUTAR here is the summed FLOAT alias, so rows are ordered by their numeric
                // total.
                this.AppendOrderSql("TUTAR");
                list = Query(persister).List();
            }
            return list;
        }
    }
}
