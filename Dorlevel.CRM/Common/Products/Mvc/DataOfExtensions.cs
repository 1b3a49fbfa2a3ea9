using System.Collections.Generic;
using System.Linq;
using Dorlevel.Common.Products.Mvc;
using Dorlevel.Framework.Core.DataAccess.Result;

// The pages' controllers reach these through Dorlevel.Framework.Web.Mvc, the namespace they all
// import for their JSON replies.
namespace Dorlevel.Framework.Web.Mvc
{
    public static class DataOfExtensions
    {
        /// <summary>
        /// The page as grid data. With deferred false the rows are copied into a list now instead
        /// of being read from PageOfResults when the reply is written.
        /// </summary>
        public static DataOf<T> ToDataOf<T>(this PageOf<T> pageOf, bool deferred = true)
        {
            return new DataOf<T>
            {
                Items = deferred ? pageOf.PageOfResults : pageOf.PageOfResults.ToList(),
                Page = pageOf.PageNumber,
                PageSize = pageOf.PageSize,
                Total = pageOf.Total
            };
        }

        /// <summary>
        /// The page of the list that the grid command asks for, in the command's sort order.
        /// </summary>
        public static DataOf<T> ToDataOf<T>(this IList<T> list, NGridCommand command)
        {
            IEnumerable<T> rows = list;
            IOrderedEnumerable<T> sorted = null;
            foreach (NSortDescriptor sort in command.SortDescriptors)
            {
                var property = typeof(T).GetProperty(sort.Member);
                bool descending = sort.SortDirection != NSortDirection.Ascending;
                if (sorted == null)
                    sorted = descending ? rows.OrderByDescending(r => property.GetValue(r, null)) : rows.OrderBy(r => property.GetValue(r, null));
                else
                    sorted = descending ? sorted.ThenByDescending(r => property.GetValue(r, null)) : sorted.ThenBy(r => property.GetValue(r, null));
            }
            if (sorted != null)
                rows = sorted;

            return new DataOf<T>
            {
                Items = rows.Skip((command.Page - 1) * command.PageSize).Take(command.PageSize).ToList(),
                Page = command.Page,
                PageSize = command.PageSize,
                Total = list.Count
            };
        }
    }
}
