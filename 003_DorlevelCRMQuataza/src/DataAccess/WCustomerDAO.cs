/*
 * Looks up customers and per-customer values. The two paged searches match a keyword as a prefix
 * of the name or external reference. They then narrow results by the logged-in user's party group.
 * A user in "Satış Temsilcisi" sees only unlocked customers with their own sales-rep code. A user
 * in "Satış Bölge Müdürü" sees unlocked customers directly under their node. Anyone else is not
 * narrowed. The other methods each read one value by customer id or external reference, or a
 * region's email rows, each in its own NPersister scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Persister;
using NHibernate;
using Dorlevel.CRM.Quataza.Configurator;
using Dorlevel.CRM.Lib;

namespace Dorlevel.CRM.Quataza.DataAccess
{
    public class WCustomerDAO
    {
        public static PageOf<CustomerLookupEntity> GetCustomers(string keyword, int page = 1, int pageSize = 15, bool onlyResellers = false)
        {
            // A trailing % makes LIKE a prefix match, so "Ab" becomes "Ab%". A null or empty
            // keyword becomes "%" and matches any non-null name or reference.
            Dictionary<string, object> values = new Dictionary<string, object>() { { "keyword", keyword + "%" } };

            string hql = "from CustomerLookupEntity c " +
                               "where (c.Name like :keyword or c.ExternalRef like :keyword)";

            var userGroupList = AccessConfigurator.GetStrPartyGroupList();
            // The group checks are ordered and exclusive, so a user in both groups gets only this
            // branch's filter.
            if (userGroupList.Contains("Satış Temsilcisi"))
            {
                // The subquery is left open here so the reseller condition can go inside it. The
                // closing parenthesis is added after the if.
                hql += " and Code in (select distinct CustomerId from BELRORA_CustomerExtEntity where SalRepCode = :SalRepCode and CustomerLock = :CustomerLock";
                if (onlyResellers)
                {
                    // A customer with a null ResellerGroup is kept explicitly, because an SQL
                    // comparison with null is not true. The regional-manager branch keeps such
                    // customers explicitly.
                    hql += " and (ResellerGroup is null or ResellerGroup != 'Z002')";
                }
                hql += ")";
                // Parameters are added only in the branch that put their placeholders into the
                // HQL. A user in neither group therefore binds only keyword.
                values.Add("SalRepCode", LogonDetail.Current.PartyExternalRef);
                values.Add("CustomerLock", false);
            }
            else if (userGroupList.Contains("Satış Bölge Müdürü"))
            {
                // Both IN subqueries must hold. The customer must be a direct child of the user's
                // node in NodeEntity and unlocked in BELRORA_CustomerExtEntity.
                hql += " and Code in (select distinct CustomerId from NodeEntity where CustomerId is not null and ParentId = :ParentId)";
                hql += " and Code in (select distinct CustomerId from BELRORA_CustomerExtEntity where CustomerLock = :CustomerLock";
                if (onlyResellers)
                {
                    hql += " and (ResellerGroup is null or ResellerGroup != 'Z002')";
                }
                hql += ")";
                values.Add("ParentId", LogonDetail.Current.NodeId);
                values.Add("CustomerLock", false);
            }
            hql += " order by c.ExternalRef asc";
            return CRMCommonDAO.PageOf<CustomerLookupEntity>(hql, values, page, pageSize);
        }

        public static PageOf<CustomerLookupEntity> GetDeliveryCustomers(int customerId, string keyword, int page = 1, int pageSize = 15)
        {
            // Uses the same prefix keyword as GetCustomers. Candidates are limited to delivery
            // customers linked to customerId through BELRORA_DeliveryCustomerEntity, and there is
            // no reseller option.
            Dictionary<string, object> values = new Dictionary<string, object>() { { "customerId", customerId }, { "keyword", keyword + "%" } };

            string hql = "select c from BELRORA_DeliveryCustomerEntity dc " +
                         "inner join dc.DeliveryCustomer c where dc.CustomerId = :customerId and (c.Name like :keyword or c.ExternalRef like :keyword)";

            var userGroupList = AccessConfigurator.GetStrPartyGroupList();
            if (userGroupList.Contains("Satış Temsilcisi"))
            {
                // Here the subquery is closed in the same string because no extra condition is
                // appended inside it.
                hql += " and c.Code in (select distinct CustomerId from BELRORA_CustomerExtEntity where SalRepCode = :SalRepCode and CustomerLock = :CustomerLock)";
                values.Add("SalRepCode", LogonDetail.Current.PartyExternalRef);
                values.Add("CustomerLock", false);
            }
            else if (userGroupList.Contains("Satış Bölge Müdürü"))
            {
                hql += " and c.Code in (select distinct CustomerId from NodeEntity where CustomerId is not null and ParentId = :ParentId)";
                hql += " and c.Code in (select distinct CustomerId from BELRORA_CustomerExtEntity where CustomerLock = :CustomerLock)";
                values.Add("ParentId", LogonDetail.Current.NodeId);
                values.Add("CustomerLock", false);
            }
            hql += " order by c.ExternalRef asc";
            return CRMCommonDAO.PageOf<CustomerLookupEntity>(hql, values, page, pageSize);
        }

        public static string GetDefaultDeliveryCondition(int customerId)
        {
            using (var persister = new NPersister())
            {
                // UniqueResult gives null when the customer has no extension row and fails if
                // there are several.
                string hql = "select c.ShippingCondition as ShippingCondition from BELRORA_CustomerExtEntity c where c.CustomerId = :customerId";
                return persister.CreateQuery(hql)
                                .SetParameter("customerId", customerId).UniqueResult<string>();
            }
        }

        public static string GetRegionCode(int customerId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select c.SalesOffice from BELRORA_CustomerExtEntity c where c.CustomerId = :customerId";
                return persister.CreateQuery(hql)
                                .SetParameter("customerId", customerId).UniqueResult<string>();
            }
        }

        public static IList<BELRORA_EmailEntity> GetEmailAddressListByRegionCode(string regionCode)
        {
            using (var persister = new NPersister())
            {
                string hql = "from BELRORA_EmailEntity c where c.RegionCode = :regionCode";
                // When the region has no email rows, the result is an empty list, not null.
                return persister.CreateQuery(hql)
                                .SetParameter("regionCode", regionCode)
                                .List<BELRORA_EmailEntity>();
            }


        }

        public static CustomerLookupEntity GetLookupEntity(int customerId)
        {
            using (var persister = new NPersister())
            {
                string hql = "from CustomerLookupEntity c where c.Code = :customerId";
                return persister.CreateQuery(hql)
                                .SetParameter("customerId", customerId).UniqueResult<CustomerLookupEntity>();
            }
        }

        public static string GetExternalRef(int customerId)
        {
            using (var persister = new NPersister())
            {
                string hql = "select c.ExternalRef as ExternalRef from CustomerLookupEntity c where c.Code = :code";
                return persister.CreateQuery(hql)
                                .SetParameter("code", customerId).UniqueResult<string>();
            }
        }

        public static int GetCustomerCode(int externalRef)
        {
            using (var persister = new NPersister())
            {
                // The number is matched as its decimal text, so 123 matches the stored reference
                // "123" but not one stored with leading zeros.
                string hql = "select c.Code as CustomerId from CustomerLookupEntity c where c.ExternalRef = :externalRef";
                return persister.CreateQuery(hql)
                                .SetParameter("externalRef", externalRef.ToString()).UniqueResult<int>();
            }
        }
    }
}
