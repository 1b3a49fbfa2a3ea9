/*
 * Stateful SQL builder for report DAOs. A subclass sets the base SELECT, appends WHERE, GROUP BY
 * and ORDER BY pieces and parameters, then calls Query or QueryAsc. Those join the pieces, create
 * an NHibernate native SQL query, bind the parameters and row cap, and reset everything. All state
 * lives in instance fields, so one instance can build only one query at a time.
 */
using System.Collections.Generic;
using Dorlevel.Framework.Persister;
using Dorlevel.Framework.Utils.Extensions;
using NHibernate;

namespace Dorlevel.CRM.Quataza.DataAccess.Report
{
    public class WReportBaseDAO
    {
        /// <summary>
        /// A value of -1 means no row cap; Top leaves it unchanged when given null.
        /// </summary>
        int _top = -1;
        Dictionary<string, object> _params = new Dictionary<string, object>();
        string _sql, _where, _order, _group;

        protected void Sql(string sql)
        {
            _sql = sql;
        }

        protected void Top(int? top)
        {
            if (top.Assigned())
                _top = top.Value;
        }

        protected void AppendSql(string sql)
        {
            _sql += sql;
        }

        protected void AppendWhereSql(string sql)
        {
            // Pieces are joined with AND, and the first one gets no prefix. For example, "A = :a"
            // followed by "B = :b" gives "A = :a AND B = :b".
            _where += (_where.Assigned() ? " AND " : "") + sql;
        }

        protected void AppendOrderSql(string sql)
        {
            _order += (_order.Assigned() ? "," : "") + sql;
        }

        protected void AppendGroupSql(string sql)
        {
            _group += (_group.Assigned() ? "," : "") + sql;
        }

        protected void AddParameter(string name, object value)
        {
            // Dictionary.Add throws on a name already added since the last Clear, so each
            // parameter name can be used only once per query.
            _params.Add(name, value);
        }

        protected void SetParameters(ISQLQuery query)
        {
            foreach (var param in _params.Keys)
                query.SetParameter(param, _params[param]);
            // Only -1 means no cap, so Top(0) sets a limit of zero rows.
            if (_top > -1)
                query.SetMaxResults(_top);
        }

        protected ISQLQuery Query(NPersister persister)
        {
            // eğer istenirse bunların önüne extra bir şey koyulabilir
            string sql = _sql;

            if (_where.Assigned())
                sql += " WHERE " + _where;

            if (_group.Assigned())
                sql += " GROUP BY " + _group;

            // DESC binds only to the last ORDER BY piece, and earlier pieces sort ascending by
            // default in SQL. For example, the pieces "A" and "B" give "ORDER BY A,B DESC".
            if (_order.Assigned())
                sql += " ORDER BY " + _order + " DESC";

            var query = persister.CreateSQLQuery(sql);
            SetParameters(query);
            // Clear runs after the parameters are bound, so the returned query is complete while
            // the builder is ready for the next report.
            Clear();
            return query;
        }

        protected ISQLQuery QueryAsc(NPersister persister)
        {
            // eğer istenirse bunların önüne extra bir şey koyulabilir
            string sql = _sql;

            if (_where.Assigned())
                sql += " WHERE " + _where;

            if (_group.Assigned())
                sql += " GROUP BY " + _group;

            if (_order.Assigned())
                sql += " ORDER BY " + _order + " ASC";

            var query = persister.CreateSQLQuery(sql);
            SetParameters(query);
            Clear();
            return query;
        }

        /// <summary>
        /// Public, so a caller can throw away a partly built query, such as one left behind when an
        /// exception stops a report method before Query runs.
        /// </summary>
        public void Clear()
        {
            _sql = "";
            _where = "";
            _order = "";
            _group = "";
            _top = -1;
            _params.Clear();
        }
    }
}
