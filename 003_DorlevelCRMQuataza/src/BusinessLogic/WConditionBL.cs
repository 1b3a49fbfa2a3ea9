/*
 * Looks up pricing condition rows for a customer, product and delivery setup, and resolves
 * currency ids and exchange rates. Each public Get method passes a fixed condition name to GetZX.
 * GetZX picks a named query by that name, binds the shared parameters and maps the result columns
 * onto WCondition by alias. The single-row getters keep only the first row, while GetZL62 returns
 * every row and also sends a weight. The rate methods combine GetCurrencyId, the cached
 * conversion-type parameter and CurrencyDAO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Utils.Extensions;
using Dorlevel.Framework.Core.DataAccess;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.DataAccess;
using Dorlevel.CRM.Quataza.Entity;
using Dorlevel.CRM.Quataza.Entity.Enumeration;


namespace Dorlevel.CRM.Quataza.BusinessLogic
{
    public class WConditionBL
    {
        /// <summary>
        /// Take(1) keeps SingleOrDefault from throwing when the query returns several rows: with
        /// three rows the first is returned, and with none the result is null. GetZD61 through
        /// GetZD67 follow the same pattern with their own condition names.
        /// </summary>
        public static WCondition GetZP61(string customerCode, string productCode, string deliveryCustomerCode, bool isEtic, Entity.Enumeration.DeliveryCondition deliveryCondition, string projectCode = null)
        {
            return GetZX("ZP61", customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode: projectCode).Take(1).SingleOrDefault();
        }

        public static WCondition GetZD61(string customerCode, string productCode, string deliveryCustomerCode, bool isEtic, Entity.Enumeration.DeliveryCondition deliveryCondition, string projectCode = null)
        {
            return GetZX("ZD61", customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode: projectCode).Take(1).SingleOrDefault();
        }

        public static WCondition GetZD63(string customerCode, string productCode, string deliveryCustomerCode, bool isEtic, Entity.Enumeration.DeliveryCondition deliveryCondition, string projectCode = null)
        {
            return GetZX("ZD63", customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode: projectCode).Take(1).SingleOrDefault();
        }

        public static WCondition GetZD65(string customerCode, string productCode, string deliveryCustomerCode, bool isEtic, Entity.Enumeration.DeliveryCondition deliveryCondition, string projectCode = null)
        {
            return GetZX("ZD65", customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode: projectCode).Take(1).SingleOrDefault();
        }

        public static WCondition GetZD67(string customerCode, string productCode, string deliveryCustomerCode, bool isEtic, Entity.Enumeration.DeliveryCondition deliveryCondition, string projectCode = null)
        {
            return GetZX("ZD67", customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, projectCode: projectCode).Take(1).SingleOrDefault();
        }

        /// <summary>
        /// Unlike the single-row getters, this returns the full list and binds a weight. It takes
        /// no project code, which matches GetZX skipping that parameter for this condition name.
        /// </summary>
        public static IList<WCondition> GetZL62(string customerCode, string productCode, string deliveryCustomerCode, bool isEtic, Entity.Enumeration.DeliveryCondition deliveryCondition, double weight)
        {
            return GetZX("ZL62", customerCode, productCode, deliveryCustomerCode, isEtic, deliveryCondition, weight);
        }

        /// <summary>
        /// Runs the named query "BELRORA_GET" + conditionName, so a new condition name needs a named
        /// query with that exact name and the same parameter names.
        /// </summary>
        internal static IList<WCondition> GetZX(string conditionName, string customerCode, string productCode, string deliveryCustomerCode, bool isEtic, Entity.Enumeration.DeliveryCondition deliveryCondition, double? weight = null, string projectCode = null)
        {
            using (NPersister persister = new NPersister())
            {
                var query = persister.GetNamedQuery("BELRORA_GET" + conditionName)
                    .SetParameter("customerCode", customerCode)
                    .SetParameter("productCode", productCode)
                    .SetParameter("deliveryCustomerCode", deliveryCustomerCode)
                    .SetParameter("isEtic", isEtic)
                    .SetParameter("deliveryCondition", deliveryCondition.ToDeliveryCondition());
                // The weight parameter is bound only when a value is given, so callers that pass
                // no weight leave it unbound on the query.
                if (weight.Assigned())
                {
                    query.SetParameter("weight", weight);
                }
                // The ZL62 query runs without a projectCode parameter; every other condition name
                // gets it bound, even when the value is null.
                if (conditionName != "ZL62")
                {
                    query.SetParameter("projectCode", projectCode);
                }
                // AliasToBean fills the WCondition properties whose names equal the query's column
                // aliases, so renaming a property means renaming the alias in each named query.
                return query.SetResultTransformer(NHibernate.Transform.Transformers.AliasToBean<WCondition>())
                    .List<WCondition>();
            }
        }

        /// <summary>
        /// Looks up a currency by exact name and returns its id; when no currency matches, it
        /// returns 1 rather than failing.
        /// </summary>
        public static int GetCurrencyId(string currencyName)
        {
            var found = BaseDAO.GetByExpression<CurrencyEntity>(x => x.Name == currencyName).Take(1).SingleOrDefault();
            if (!found.Assigned())
            {
                return 1;
            }
            return found.CurrencyId;
        }

        /// <summary>
        /// Reads the account-level conversion type from the CRM parameter cache and casts it
        /// through byte to the enum.
        /// </summary>
        public static FxConversionTypeEnum GetFxConvertionType()
        {
            return (FxConversionTypeEnum)(byte)CRMParameterCache.FetchAccountParameterValue(ParameterTypeEnum.CRM_ParaBirimi_KurOlcutBirimi);
        }

        /// <summary>
        /// Resolves the name with GetCurrencyId and puts that id in the entity's Code, so an
        /// unknown name gives the rate for id 1. The conversion type comes from the account
        /// setting.
        /// </summary>
        public static double GetFxRate(string currencyName)
        {            
            return CurrencyDAO.GetFxRateFor(new CurrencyEntity { Code = GetCurrencyId(currencyName) }, GetFxConvertionType());
        }

        /// <summary>
        /// Takes the id directly and always uses FxConversionTypeEnum.ExchangeRate, not the account
        /// setting that the name-based overload reads.
        /// </summary>
        public static double GetFxRate(int currencyId)
        {
            return CurrencyDAO.GetFxRateFor(new CurrencyEntity { Code = currencyId }, FxConversionTypeEnum.ExchangeRate);
        }
    }

    /// <summary>
    /// Result row of the condition queries; property names must match the column aliases the named
    /// queries return. The nullable properties accept null columns, while TURU is not nullable.
    /// </summary>
    public class WCondition
    {
        public double? TUTAR { get; set; }
        public string PARA_BIRIMI { get; set; }
        public short TURU { get; set; }
        public double? OLCU_MIKTARI { get; set; }
        public DateTime? VADE_TARIHI { get; set; }
    }
}
