using System.Collections;
using System.Collections.Generic;

namespace Dorlevel.Common.Products.Mvc
{
    /// <summary>
    /// A page of a grid's rows as the grid receives them: the rows, the page's number (from 1),
    /// the page size and the row count of the whole query.
    /// </summary>
    public class DataOf
    {
        public IEnumerable Items { get; set; }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }
    }

    /// <summary>
    /// DataOf with rows of T.
    /// </summary>
    public class DataOf<T>
    {
        public IEnumerable<T> Items { get; set; }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }
    }
}
