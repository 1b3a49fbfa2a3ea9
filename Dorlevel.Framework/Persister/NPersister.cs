using System;
using System.Linq;
using System.Threading;
using Dorlevel.Framework.Core.Application.Providers;
using Dorlevel.Framework.Entity;
using Dorlevel.Framework.Persister.Database.Provider;
using Dorlevel.Framework.Utils.Extensions;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Linq;

namespace Dorlevel.Framework.Persister
{
    public delegate void OnPersisterCreatedHandler(PersisterEventArgs args);

    public class PersisterEventArgs : EventArgs
    {
        public PersisterEventArgs(NPersister persister)
        {
            Persister = persister;
        }

        public NPersister Persister { get; private set; }
    }

    /// <summary>
    /// A unit of work over an NHibernate session and its transaction. A persister created while
    /// another is open on the same thread joins that one's session: only the outermost one's
    /// Commit commits, an inner Commit flushes. Disposing the outermost one without Commit rolls
    /// back what is uncommitted. The session factory is built once per process from
    /// hibernate.cfg.xml in the program's folder.
    /// </summary>
    public class NPersister : IDisposable
    {
        private static readonly Lazy<ISessionFactory> sessionFactory =
            new Lazy<ISessionFactory>(() => new Configuration().Configure().BuildSessionFactory());

        [ThreadStatic]
        private static NPersister outermost;

        private readonly NPersister unit;
        private readonly ISession session;
        private ITransaction transaction;

        public static event OnPersisterCreatedHandler OnPersisterCreated;

        public NPersister()
        {
            if (outermost.Assigned())
            {
                unit = outermost;
                session = unit.session;
            }
            else
            {
                unit = this;
                session = SessionFactory.OpenSession();
                transaction = session.BeginTransaction();
                outermost = this;
            }

            var handler = OnPersisterCreated;
            if (handler != null)
                handler(new PersisterEventArgs(this));
        }

        internal static ISessionFactory SessionFactory
        {
            get { return sessionFactory.Value; }
        }

        public IQuery CreateQuery(string hql)
        {
            return session.CreateQuery(hql);
        }

        public ISQLQuery CreateSQLQuery(string sql)
        {
            return session.CreateSQLQuery(sql);
        }

        public IQuery GetNamedQuery(string name)
        {
            return session.GetNamedQuery(name);
        }

        public IQueryOver<T, T> QueryOver<T>() where T : class
        {
            return session.QueryOver<T>();
        }

        internal IQueryable<T> Query<T>()
        {
            return session.Query<T>();
        }

        internal ICriteria CreateCriteria<T>() where T : class
        {
            return session.CreateCriteria<T>();
        }

        public T Get<T>(object id)
        {
            return session.Get<T>(id);
        }

        public object Save(object entity)
        {
            var stamped = entity as IHaveStamp;
            if (stamped != null && !stamped.NoAutoStamp)
            {
                stamped.InsertDate = DateTime.Now;
                stamped.InsertedBy = CurrentUser;
            }
            var lastStamped = entity as IOnlyHaveLastStamp;
            if (lastStamped != null && !lastStamped.NoAutoStamp)
            {
                lastStamped.InsertDate = DateTime.Now;
                lastStamped.InsertUserId = NContext.Get<int>(NContext.UserIdKey) ?? lastStamped.InsertUserId;
            }
            return session.Save(entity);
        }

        public void Update(object entity)
        {
            StampUpdate(entity);
            session.Update(entity);
        }

        /// <summary>
        /// Fills the update stamp of an IHaveStamp or IOnlyHaveLastStamp entity unless its
        /// NoAutoStamp is set.
        /// </summary>
        public static void StampUpdate(object entity)
        {
            var stamped = entity as IHaveStamp;
            if (stamped != null && !stamped.NoAutoStamp)
            {
                stamped.UpdateDate = DateTime.Now;
                stamped.UpdatedBy = CurrentUser;
            }
            var lastStamped = entity as IOnlyHaveLastStamp;
            if (lastStamped != null && !lastStamped.NoAutoStamp)
            {
                lastStamped.LastDate = DateTime.Now;
                lastStamped.LastUserId = NContext.Get<int>(NContext.UserIdKey) ?? lastStamped.LastUserId;
            }
        }

        public void Delete(object entity)
        {
            session.Delete(entity);
        }

        public void Evict(object entity)
        {
            session.Evict(entity);
        }

        /// <summary>
        /// Writes pending changes to the database inside the open transaction.
        /// </summary>
        public void Flush()
        {
            session.Flush();
        }

        /// <summary>
        /// The outermost persister commits and goes on in a new transaction; an inner one only
        /// flushes, leaving the decision to the outermost.
        /// </summary>
        public void Commit()
        {
            if (unit != this)
            {
                session.Flush();
                return;
            }
            transaction.Commit();
            transaction = session.BeginTransaction();
        }

        /// <summary>
        /// Rolls back the whole unit (the outermost persister's transaction) and goes on in a new
        /// transaction.
        /// </summary>
        public void Rollback()
        {
            unit.transaction.Rollback();
            session.Clear();
            unit.transaction = session.BeginTransaction();
        }

        public NDbDataAdapter CreateDbDataAdapter()
        {
            var command = session.Connection.CreateCommand();
            unit.transaction.Enlist(command);
            return new NDbDataAdapter(command);
        }

        /// <summary>
        /// Persisters opened on this thread from now on start a unit of their own instead of
        /// joining this one; this one keeps its session until it is disposed.
        /// </summary>
        internal void EndJoining()
        {
            if (outermost == this)
                outermost = null;
        }

        public void Dispose()
        {
            if (unit != this)
                return;
            EndJoining();
            try
            {
                if (transaction.IsActive)
                    transaction.Rollback();
            }
            finally
            {
                session.Dispose();
            }
        }

        private static string CurrentUser
        {
            get
            {
                var principal = Thread.CurrentPrincipal;
                if (principal.Assigned() && principal.Identity.Assigned() && principal.Identity.Name.Assigned())
                    return principal.Identity.Name;
                return System.Environment.UserName;
            }
        }
    }
}
