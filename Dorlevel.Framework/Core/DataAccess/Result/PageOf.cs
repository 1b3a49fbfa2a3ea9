using System.Collections.Generic;

namespace Dorlevel.Framework.Core.DataAccess.Result
{
    /// <summary>
    /// One page of a query's results and the total count of the query.
    /// </summary>
    public class PageOf<T>
    {
        public int Total { get; set; }

        public IEnumerable<T> PageOfResults { get; set; }
    }
}
