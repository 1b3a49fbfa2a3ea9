// Stand-in for Telerik Extensions for ASP.NET MVC: the data an Ajax-bound grid receives.

using System.Collections;

namespace Telerik.Web.Mvc
{
    /// <summary>
    /// One page of a grid's rows and the row count of the whole query. An action marked with
    /// GridActionAttribute returns it as the model of a view result; the attribute answers it as
    /// JSON, {"data": [...], "total": n}.
    /// </summary>
    public class GridModel
    {
        public GridModel()
        {
        }

        public GridModel(IEnumerable data, int total)
        {
            Data = data;
            Total = total;
        }

        public IEnumerable Data { get; set; }

        public int Total { get; set; }
    }
}
