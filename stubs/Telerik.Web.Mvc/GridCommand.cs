// Stand-in for Telerik Extensions for ASP.NET MVC: the grid command that an Ajax-bound grid sends.

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Telerik.Web.Mvc
{
    /// <summary>
    /// The page, page size and sort order a grid asks for. GridActionAttribute fills it from the
    /// request: "page", "size" and "orderBy" ("Member-asc~Member-desc"), each prefixed with
    /// "{GridName}-" when the action names its grid.
    /// </summary>
    public class GridCommand
    {
        public GridCommand()
        {
            Page = 1;
            SortDescriptors = new List<SortDescriptor>();
        }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public IList<SortDescriptor> SortDescriptors { get; private set; }

        public static GridCommand Parse(int page, int pageSize, string orderBy)
        {
            var command = new GridCommand { Page = page < 1 ? 1 : page, PageSize = pageSize };

            if (!String.IsNullOrEmpty(orderBy))
            {
                foreach (string part in orderBy.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    int dash = part.LastIndexOf('-');
                    string member = dash > 0 ? part.Substring(0, dash) : part;
                    bool descending = dash > 0 && part.Substring(dash + 1).Equals("desc", StringComparison.OrdinalIgnoreCase);
                    command.SortDescriptors.Add(new SortDescriptor
                    {
                        Member = member,
                        SortDirection = descending ? ListSortDirection.Descending : ListSortDirection.Ascending
                    });
                }
            }

            return command;
        }
    }

    public class SortDescriptor
    {
        public string Member { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }
}
