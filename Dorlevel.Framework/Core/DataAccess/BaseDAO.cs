using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Dorlevel.Framework.Core.DataAccess.Criteria;
using Dorlevel.Framework.Core.DataAccess.Result;
using Dorlevel.Framework.Persister;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;

namespace Dorlevel.Framework.Core.DataAccess
{
    /// <summary>
    /// Single-entity operations, each in its own unit of work (or the one already open).
    /// </summary>
    public static class BaseDAO
    {
        /// <summary>
        /// The entity with the id, or null where there is none.
        /// </summary>
        public static T Get<T>(object id)
        {
            using (var persister = new NPersister())
            {
                return persister.Get<T>(id);
            }
        }

        /// <summary>
        /// Inserts the entity; its generated id is set on it when this returns.
        /// </summary>
        public static void Save(object entity)
        {
            using (var persister = new NPersister())
            {
                persister.Save(entity);
                persister.Commit();
            }
        }

        public static void Update(object entity)
        {
            using (var persister = new NPersister())
            {
                persister.Update(entity);
                persister.Commit();
            }
        }

        public static void Delete(object entity)
        {
            using (var persister = new NPersister())
            {
                persister.Delete(entity);
                persister.Commit();
            }
        }

        public static IEnumerable<T> GetByExpression<T>(Expression<Func<T, bool>> expression)
        {
            using (var persister = new NPersister())
            {
                return persister.Query<T>().Where(expression).ToList();
            }
        }

        public static IList<T> GetEntitiesByCriteria<T>(ICriterion criterion, int maxResults) where T : class
        {
            return GetEntitiesByCriteria<T>(criterion, maxResults, false);
        }

        /// <summary>
        /// At most maxResults entities that meet the criterion; with cacheable the result may come
        /// from NHibernate's query cache.
        /// </summary>
        public static IList<T> GetEntitiesByCriteria<T>(ICriterion criterion, int maxResults, bool cacheable) where T : class
        {
            using (var persister = new NPersister())
            {
                return persister.CreateCriteria<T>()
                    .Add(criterion)
                    .SetMaxResults(maxResults)
                    .SetCacheable(cacheable)
                    .List<T>();
            }
        }

        /// <summary>
        /// One page (numbered from 1) of the entities that meet the criterion, with their total count.
        /// </summary>
        public static PageOf<T> GetPageOfEntitiesByCriteria<T>(ICriterion criterion, int pageNumber, int pageSize) where T : class
        {
            using (var persister = new NPersister())
            {
                var total = persister.CreateCriteria<T>()
                    .Add(criterion)
                    .SetProjection(Projections.RowCount())
                    .UniqueResult<int>();
                var results = persister.CreateCriteria<T>()
                    .Add(criterion)
                    .SetFirstResult((pageNumber - 1) * pageSize)
                    .SetMaxResults(pageSize)
                    .List<T>();
                return new PageOf<T> { Total = total, PageNumber = pageNumber, PageSize = pageSize, PageOfResults = results };
            }
        }

        /// <summary>
        /// The entities that meet the criterion with only the named properties read and set.
        /// </summary>
        public static IList<T> GetSelectColumnsByCriteria<T>(ICriterion criterion, string[] columns) where T : class
        {
            var projection = Projections.ProjectionList();
            foreach (var column in columns)
                projection.Add(Projections.Property(column), column);
            using (var persister = new NPersister())
            {
                return persister.CreateCriteria<T>()
                    .Add(criterion)
                    .SetProjection(projection)
                    .SetResultTransformer(Transformers.AliasToBean<T>())
                    .List<T>();
            }
        }

        /// <summary>
        /// One page (numbered from 1) of the entities that meet the criteria, in the given order
        /// (none where orders is null).
        /// </summary>
        public static IList<T> GetEntitiesByFilterAlias<T>(NCriteria criteria, int pageNumber, int pageSize, List<NOrder> orders)
        {
            var where = criteria.GetHqlString();
            var hql = "from " + typeof(T).FullName + " where " + where.Criteria;
            if (orders != null && orders.Count > 0)
                hql += " order by " + string.Join(", ", orders.Select(order => order.ToString()));
            using (var persister = new NPersister())
            {
                var query = persister.CreateQuery(hql);
                foreach (var parameter in where.Parameters)
                    query.SetParameterOrList(parameter.Key, parameter.Value);
                return query
                    .SetFirstResult((pageNumber - 1) * pageSize)
                    .SetMaxResults(pageSize)
                    .List<T>();
            }
        }
    }
}
