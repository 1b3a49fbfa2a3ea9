using System.Collections.Generic;

namespace Dorlevel.Framework.Core.DataAccess.Criteria
{
    /// <summary>
    /// An HQL text and the values of the named parameters it refers to.
    /// </summary>
    public class NCriteriaHqlString
    {
        public NCriteriaHqlString()
        {
            Parameters = new Dictionary<string, object>();
        }

        public string Criteria { get; set; }

        public IDictionary<string, object> Parameters { get; set; }
    }
}
