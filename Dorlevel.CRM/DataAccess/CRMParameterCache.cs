using System;
using System.Collections.Generic;
using Dorlevel.CRM.Entity;
using Dorlevel.CRM.Lib;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    /// <summary>
    /// The accounts' parameter values, read from the database once per process.
    /// </summary>
    public static class CRMParameterCache
    {
        private static readonly Dictionary<Tuple<int, ParameterTypeEnum>, object> values = new Dictionary<Tuple<int, ParameterTypeEnum>, object>();

        /// <summary>
        /// The signed-in account's value of the parameter as a boxed byte; 0 (the first option)
        /// where the account has none.
        /// </summary>
        public static object FetchAccountParameterValue(ParameterTypeEnum parameterType)
        {
            var key = Tuple.Create(LogonDetail.Current.AccountId, parameterType);
            lock (values)
            {
                object value;
                if (!values.TryGetValue(key, out value))
                {
                    using (var persister = new NPersister())
                    {
                        var parameter = persister.CreateQuery("from AccountParameterEntity p where p.AccountId = :accountId and p.ParameterTypeByte = :parameterType")
                            .SetParameter("accountId", key.Item1)
                            .SetParameter("parameterType", (byte)parameterType)
                            .SetMaxResults(1)
                            .UniqueResult<AccountParameterEntity>();
                        value = parameter == null ? default(byte) : parameter.Value;
                    }
                    values[key] = value;
                }
                return value;
            }
        }
    }
}
