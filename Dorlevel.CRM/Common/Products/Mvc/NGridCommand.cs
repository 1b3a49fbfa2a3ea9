/*
 * Collects a grid request's page, size, sort order and filters and turns them into an HQL string
 * with named parameters. Parse reads a request's values, AddFilter and AddSort add more
 * conditions, and the generic subclass takes member names from lambda expressions. GetHqlString
 * then builds the from, where and order by clauses. Member names go into the text itself, and
 * filter values travel only as parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Dorlevel.Framework.Core.DataAccess.Criteria;

namespace Dorlevel.Common.Products.Mvc
{
    /// <summary>
    /// ToHqlOperator turns the first four members, and any member it has no case for, into "=".
    /// </summary>
    public enum NFilterOperator
    {
        IsEqualTo,
        Equals,
        Equal,
        Is,
        NotEqual,
        Less,
        Greater
    }

    /// <summary>
    /// Every member other than Ascending counts as descending.
    /// </summary>
    public enum NSortDirection
    {
        Ascending,
        Descending,
        Desc,
        DESC
    }

    internal class NFilterDescriptor
    {
        public string Member { get; set; }

        public NFilterOperator Operator { get; set; }

        public object Value { get; set; }

        public bool IgnoreCase { get; set; }
    }

    public class NSortDescriptor
    {
        public string Member { get; set; }

        public NSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// The page, page size, sort order and filters of a grid's request, turned into the HQL of
    /// the grid's entity by GetHqlString.
    /// </summary>
    public class NGridCommand
    {
        /// <summary>
        /// A property path starts with a letter or underscore and then holds letters, digits,
        /// underscores and dots: "Party.Name" passes, while "Name desc" or "Name;x" does not.
        /// </summary>
        private static readonly Regex memberName = new Regex(@"^[A-Za-z_][A-Za-z0-9_.]*$");

        /// <summary>
        /// A filter's index in this list gives the name of its parameter in GetHqlString.
        /// </summary>
        private readonly List<NFilterDescriptor> filters = new List<NFilterDescriptor>();

        public NGridCommand()
        {
            Page = 1;
            PageSize = 10;
            SortDescriptors = new List<NSortDescriptor>();
        }

        public int Page { get; set; }

        public int PageSize { get; set; }

        public IList<NSortDescriptor> SortDescriptors { get; private set; }

        /// <summary>
        /// Reads the grid's request: "page", "size" and "orderBy" ("Member-asc~Member-desc").
        /// </summary>
        public static NGridCommand Parse(NameValueCollection values)
        {
            var command = new NGridCommand();

            int page, size;
            // A missing, non-numeric or non-positive value keeps the defaults of page 1 and size
            // 10.
            if (Int32.TryParse(values["page"], out page) && page > 0)
                command.Page = page;
            if (Int32.TryParse(values["size"], out size) && size > 0)
                command.PageSize = size;

            string orderBy = values["orderBy"];
            if (!String.IsNullOrEmpty(orderBy))
            {
                foreach (string part in orderBy.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // "Name-desc" splits at the last dash into Name, descending. "Name" has no
                    // dash, so it is taken whole and ascending. "-desc" has its dash at 0, so the
                    // member stays "-desc" and fails the pattern.
                    int dash = part.LastIndexOf('-');
                    string member = dash > 0 ? part.Substring(0, dash) : part;
                    // The member is written into the HQL, so only a property path is taken.
                    if (!memberName.IsMatch(member))
                        continue;

                    // Only the suffix "desc", in any case, sorts descending; any other suffix
                    // sorts ascending.
                    bool descending = dash > 0 && part.Substring(dash + 1).Equals("desc", StringComparison.OrdinalIgnoreCase);
                    command.AddSort(member, descending ? NSortDirection.Descending : NSortDirection.Ascending);
                }
            }

            return command;
        }

        /// <summary>
        /// Adds the condition "member operator value". With ignoreCase a text value is compared
        /// without regard to case.
        /// </summary>
        public void AddFilter(string member, NFilterOperator filterOperator, object value, bool ignoreCase = true)
        {
            // Unlike the members from Parse, this member is written into the HQL exactly as given;
            // only the value becomes a parameter.
            filters.Add(new NFilterDescriptor { Member = member, Operator = filterOperator, Value = value, IgnoreCase = ignoreCase });
        }

        public void AddSort(string member, NSortDirection direction)
        {
            SortDescriptors.Add(new NSortDescriptor { Member = member, SortDirection = direction });
        }

        /// <summary>
        /// "from T where ... order by ..." with the filters' values as parameters; the where and
        /// order by clauses are there only when the command has filters and sorts.
        /// </summary>
        public NCriteriaHqlString GetHqlString<T>()
        {
            var result = new NCriteriaHqlString();
            var conditions = new List<string>();

            for (int i = 0; i < filters.Count; i++)
            {
                NFilterDescriptor filter = filters[i];
                // Parameters are named gp0, gp1 and so on by position, so two filters on the same
                // member do not collide.
                string parameter = "gp" + i;
                // Only string values are lowered. For example, Name equal to "ABC" gives
                // "lower(Name) = :gp0" bound to "abc"; a number is compared as it is, even with
                // IgnoreCase set.
                if (filter.IgnoreCase && filter.Value is string)
                {
                    conditions.Add("lower(" + filter.Member + ") " + ToHqlOperator(filter.Operator) + " :" + parameter);
                    result.Parameters[parameter] = ((string)filter.Value).ToLowerInvariant();
                }
                else
                {
                    conditions.Add(filter.Member + " " + ToHqlOperator(filter.Operator) + " :" + parameter);
                    result.Parameters[parameter] = filter.Value;
                }
            }

            // This uses the type's short name without its namespace, so PartyEntity gives "from
            // PartyEntity".
            string hql = "from " + typeof(T).Name;
            if (conditions.Count > 0)
                hql += " where " + String.Join(" and ", conditions);
            if (SortDescriptors.Count > 0)
                hql += " order by " + String.Join(", ", SortDescriptors.Select(s => s.Member + (IsDescending(s.SortDirection) ? " desc" : " asc")));

            result.Criteria = hql;
            return result;
        }

        private static bool IsDescending(NSortDirection direction)
        {
            return direction != NSortDirection.Ascending;
        }

        private static string ToHqlOperator(NFilterOperator filterOperator)
        {
            switch (filterOperator)
            {
                case NFilterOperator.NotEqual:
                    return "<>";
                case NFilterOperator.Less:
                    return "<";
                case NFilterOperator.Greater:
                    return ">";
                default:
                    return "=";
            }
        }
    }

    /// <summary>
    /// A grid command whose filters and sorts name T's properties by expressions.
    /// </summary>
    public class NGridCommand<T> : NGridCommand
    {
        /// <summary>
        /// This calls AddFilter with its default, so text is compared without regard to case.
        /// </summary>
        public void AddFilter<TP>(Expression<Func<T, TP>> member, NFilterOperator filterOperator, object value)
        {
            AddFilter(MemberName(member), filterOperator, value);
        }

        public void AddSort<TP>(Expression<Func<T, TP>> member, NSortDirection direction)
        {
            AddSort(MemberName(member), direction);
        }

        private static string MemberName<TP>(Expression<Func<T, TP>> member)
        {
            Expression body = member.Body;
            // A member whose type differs from TP, such as a value-type property read as object,
            // arrives wrapped in a conversion, which is stripped here.
            var conversion = body as UnaryExpression;
            if (conversion != null)
                body = conversion.Operand;
            // Only the last member is named: x => x.Party.Name gives "Name". A body that is not a
            // member access throws InvalidCastException.
            return ((MemberExpression)body).Member.Name;
        }
    }
}
