using System.Collections;
using NHibernate;

namespace Dorlevel.Framework.Persister
{
    public static class QueryExtensions
    {
        /// <summary>
        /// Binds a named parameter; a collection (other than text) binds a parameter list, as "in (:name)" needs.
        /// </summary>
        public static IQuery SetParameterOrList(this IQuery query, string name, object value)
        {
            var list = value as IEnumerable;
            return list != null && !(value is string) ? query.SetParameterList(name, list) : query.SetParameter(name, value);
        }
    }
}
