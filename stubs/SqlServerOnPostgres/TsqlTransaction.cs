// A stand-in that lets PostgreSQL answer the T-SQL forms of the given SQL, because SQL Server can't be had.
using System.Data;
using System.Data.Common;

namespace SqlServerOnPostgres
{
    /// <summary>
    /// An Npgsql transaction that reports the wrapping connection as its own.
    /// </summary>
    public class TsqlTransaction : DbTransaction
    {
        readonly TsqlConnection connection;

        public TsqlTransaction(DbTransaction inner, TsqlConnection connection)
        {
            Inner = inner;
            this.connection = connection;
        }

        internal DbTransaction Inner { get; private set; }

        public override IsolationLevel IsolationLevel
        {
            get { return Inner.IsolationLevel; }
        }

        protected override DbConnection DbConnection
        {
            get { return Inner.Connection == null ? null : connection; }
        }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
