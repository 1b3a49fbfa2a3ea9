using System.Collections;

namespace Dorlevel.Framework.Web.Mvc
{
    /// <summary>
    /// The rows of the grid named GridName (rows of T), taken from a PageOf of a query: its page
    /// of results and its total row count.
    /// </summary>
    public class NGridData<T>
    {
        public NGridData(string gridName, object pageOf)
        {
            GridName = gridName;
            Data = (IEnumerable)pageOf.GetType().GetProperty("PageOfResults").GetValue(pageOf, null);
            Total = (int)pageOf.GetType().GetProperty("Total").GetValue(pageOf, null);
        }

        public string GridName { get; private set; }

        public IEnumerable Data { get; private set; }

        public int Total { get; private set; }
    }
}
