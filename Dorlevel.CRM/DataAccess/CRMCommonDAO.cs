using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Persister;

namespace Dorlevel.CRM.DataAccess
{
    public static class CRMCommonDAO
    {
        private static readonly Regex OrderBy = new Regex(@"\s+order\s+by\s+.*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex JoinFetch = new Regex(@"\bjoin\s+fetch\b", RegexOptions.IgnoreCase);
        private static readonly Regex Select = new Regex(@"^\s*select\s+(.+?)\s+from\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Every result of the HQL.
        /// </summary>
        public static PageOf<T> PageOf<T>(string hql)
        {
            return PageOf<T>(hql, null, 1, int.MaxValue);
        }

        /// <summary>
        /// Page page (counted from 1) of pageSize results of the HQL, and the count of all its
        /// results. parameters (may be null) binds the named parameters: an IDictionary (a Hashtable,
        /// a Dictionary) or an IDictionary&lt;string, object&gt;; a collection value binds a parameter
        /// list.
        /// </summary>
        public static PageOf<T> PageOf<T>(string hql, IEnumerable parameters, int page, int pageSize)
        {
            using (var persister = new NPersister())
            {
                var countQuery = persister.CreateQuery(CountHql(hql));
                var query = persister.CreateQuery(hql);
                foreach (var parameter in Parameters(parameters))
                {
                    countQuery.SetParameterOrList(parameter.Key, parameter.Value);
                    query.SetParameterOrList(parameter.Key, parameter.Value);
                }
                var total = Convert.ToInt32(countQuery.UniqueResult());
                var results = query
                    .SetFirstResult((page - 1) * pageSize)
                    .SetMaxResults(pageSize)
                    .List<T>();
                return new PageOf<T> { Total = total, PageNumber = page, PageSize = pageSize, PageOfResults = results };
            }
        }

        /// <summary>
        /// The count query of an HQL: its order by dropped, fetch joins made plain joins, and its
        /// select list ("select c from ...") or none ("from ...") counted.
        /// </summary>
        private static string CountHql(string hql)
        {
            var from = JoinFetch.Replace(OrderBy.Replace(hql, ""), "join");
            var select = Select.Match(from);
            if (select.Success)
                return "select count(" + select.Groups[1].Value + ") " + from.Substring(select.Groups[1].Index + select.Groups[1].Length).TrimStart();
            return "select count(*) " + from.TrimStart();
        }

        private static IEnumerable<KeyValuePair<string, object>> Parameters(IEnumerable parameters)
        {
            var pairs = parameters as IEnumerable<KeyValuePair<string, object>>;
            if (pairs != null)
                return pairs;
            var dictionary = parameters as IDictionary;
            if (dictionary != null)
                return dictionary.Keys.Cast<object>().Select(key => new KeyValuePair<string, object>((string)key, dictionary[key]));
            return (IEnumerable<KeyValuePair<string, object>>)parameters ?? Enumerable.Empty<KeyValuePair<string, object>>();
        }
    }
}
