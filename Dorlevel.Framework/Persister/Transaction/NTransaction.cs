using System;

namespace Dorlevel.Framework.Persister.Transaction
{
    /// <summary>
    /// An ambient unit of work: persisters (and BaseDAO calls) opened on this thread until it is
    /// disposed join it, and only its Commit commits their work.
    /// </summary>
    public class NTransaction : IDisposable
    {
        private readonly NPersister persister;

        private NTransaction()
        {
            persister = new NPersister();
        }

        public static NTransaction BeginTransaction()
        {
            return new NTransaction();
        }

        /// <summary>
        /// Commits the unit's work; what runs after it in the using block (a notification set
        /// once the record is saved) commits on its own.
        /// </summary>
        public void Commit()
        {
            persister.Commit();
            persister.EndJoining();
        }

        public void Rollback()
        {
            persister.Rollback();
        }

        public void Dispose()
        {
            persister.Dispose();
        }
    }
}
