using System.Collections.Generic;

namespace Dorlevel.Framework.Core.DataAccess.Result
{
    /// <summary>
    /// One page of a query's results and the total count of the query.
    /// </summary>
    public class PageOf<T>
    {
        public int Total { get; set; }

        /// <summary>
        /// The page's number, counted from 1.
        /// </summary>
        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public IEnumerable<T> PageOfResults { get; set; }

        /// <summary>
        /// PageOfResults typed as object.
        /// </summary>
        public object PageOfResultsO
        {
            get { return PageOfResults; }
        }
    }
}
