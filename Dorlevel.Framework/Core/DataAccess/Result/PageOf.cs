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

        public IList<T> PageOfResults { get; set; }

        /// <summary>
        /// PageOfResults untyped.
        /// </summary>
        public System.Collections.IEnumerable PageOfResultsO
        {
            get { return PageOfResults; }
        }
    }
}
