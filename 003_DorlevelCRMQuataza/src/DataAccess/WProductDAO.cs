/*
 * Reads product data for ordering and selection: lot size, the last party number used, a document,
 * the unit, product group lists at three levels, and a stock-code search. Each method opens its
 * own NPersister scope and runs one HQL query. The three group-list methods share one generic
 * builder. It takes the entity name from the type and adds optional parent-group and product-type
 * filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using NHibernate.Criterion;
using NHibernate;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Utils.Extensions;

namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class WProductDAO
    {
        public static double GetLotSize(int productId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select l.Lot from BELRORA_LotEntity l where l.ProductId = :productId";
                double lot = persister.CreateQuery(hql)
                                .SetParameter("productId", productId).UniqueResult<double>();

                // A lot of zero or below is returned as 1, so a stored 0 yields 1 while 2.5 stays
                // 2.5. A read lot is therefore never zero or negative.
                if (lot <= 0) lot = 1;

                return lot;
            }
        }

        /// <summary>
        /// Without projectId, every order line of the product is searched. With it, the join to the
        /// order extension limits the search to that project. Sorting by order and then Sequence
        /// descending returns the last line of the latest order.
        /// </summary>
        public static string GetLastPartyNo(int productId, int? projectId = null)
        {
            using (var persister = new NPersister())
            {
                string hql = "select pe.PartyNo from BELRORA_OrderProductExtEntity pe" +
                             ((projectId.Assigned()) ? " inner join pe.OrderExt oe" : "") +
                             " where pe.ProductId = :productId" +
                             ((projectId.Assigned()) ? " and oe.ProjectId = :projectId" : "") +
                             " order by pe.OrderId desc, pe.Sequence desc";

                var query = persister.CreateQuery(hql)
                             .SetParameter("productId", productId);

                // projectId is bound under the same test that added :projectId to the text, so the
                // query and its parameters stay in step.
                if (projectId.Assigned())
                    query.SetParameter("projectId", projectId);
                return query
                              .SetMaxResults(1).UniqueResult<string>();

            }
        }

        public static BELRORA_ProductDocumentsEntity GetTopDocument(int productId)
        {
            using (var persister = new NPersister())
            {
                string hql = "from BELRORA_ProductDocumentsEntity where ProductId = :productId";
                // With several documents for one product, the query has no order by, so the
                // database decides which one is returned.
                return persister.CreateQuery(hql)
                                                      .SetInt32("productId", productId)
                                                      .SetMaxResults(1).UniqueResult<BELRORA_ProductDocumentsEntity>();
            }
        }

        public static List<BELRORA_ProductGroup1Entity> GetProductGroup1List(string groupType)
        {
            // Level 1 passes no parent group, so only groupType can narrow it.
            return GetProductGroupList<BELRORA_ProductGroup1Entity>(groupType: groupType);
        }

        public static List<BELRORA_ProductGroup2Entity> GetProductGroup2List(int parentGroupId, string groupType)
        {
            return GetProductGroupList<BELRORA_ProductGroup2Entity>(parentGroupId, groupType);
        }

        public static List<BELRORA_ProductGroup3Entity> GetProductGroup3List(int parentGroupId, string groupType)
        {
            return GetProductGroupList<BELRORA_ProductGroup3Entity>(parentGroupId, groupType);
        }

        /// <summary>
        /// The class name of T is used as the HQL entity name, so T must be mapped under its own
        /// class name. For example: "from BELRORA_ProductGroup2Entity grp where grp.GroupCodeId =
        /// :groupId".
        /// </summary>
        static List<T> GetProductGroupList<T>(int? parentGroupId = null, string groupType = "")
            where T : Dorlevel.Framework.Entity.NEntity
        {
            using (var persister = new NPersister())
            {
                string tableName = typeof(T).Name;
                string hql = String.Format("from {0} grp", tableName);
                string condition = "";

                // Example: for Group2 with parent 5 and groupType "1", the HQL becomes "from
                // BELRORA_ProductGroup2Entity grp where  grp.GroupCodeId = :groupId and
                // grp.ProductType = :groupType", with groupId bound to 5.
                if (parentGroupId.Assigned())
                {
                    condition += " grp.GroupCodeId = :groupId";
                }

                // Only groupType "1" adds the product-type filter. Any other value, including
                // empty, lists groups without it.
                if (groupType.Assigned() && groupType.Equals("1"))
                {
                    condition += (condition.Assigned() ? " and " : "") + " grp.ProductType = :groupType";
                }

                hql += (condition.Assigned() ? " where " + condition : "");

                var query = persister.CreateQuery(hql);
                if (parentGroupId.Assigned())
                {
                    query.SetParameter("groupId", (int)parentGroupId);
                }
                if (groupType.Assigned() && groupType.Equals("1"))
                {
                    // The bound value is the char 'M', not a string, and it is the same whenever
                    // the filter is on.
                    query.SetParameter("groupType", 'M');
                }

                return query.List<T>().ToList();
            }
        }

        public static List<BELRORA_ProductListEntity> GetProductGroup4List(string stockCode)
        {
            using (var persister = new NPersister())
            {
                // A prefix match on ExternalRef: stock code "AB" finds every product whose
                // reference starts with AB, and an empty or null code lists them all.
                string hql = "from BELRORA_ProductListEntity where ExternalRef like :stockCode";

                return persister.CreateQuery(hql).SetParameter("stockCode", stockCode + "%").List<BELRORA_ProductListEntity>().ToList();
            }
        }

        public static object GetProductUnit(int productId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select pe.Measurement from BELRORA_ProductExtEntity pe where pe.ProductId = :productId";

                var query = persister.CreateQuery(hql).SetParameter("productId", productId);

                // Returns the raw Measurement value as object, or null when the product has no
                // extension row. SetMaxResults(1) stops several rows from making UniqueResult
                // fail.
                return query.SetMaxResults(1).UniqueResult();
            }
        }
    }
}
