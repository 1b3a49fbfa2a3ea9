// A stand-in that lets PostgreSQL answer the T-SQL forms of the given SQL, because SQL Server can't be had.
using System.Data.Common;
using NHibernate.Driver;

namespace SqlServerOnPostgres
{
    /// <summary>
    /// NpgsqlDriver whose connections and commands rewrite T-SQL statement text before it runs.
    /// Named in hibernate.cfg.xml as connection.driver_class. Commands that code creates from the
    /// session's connection go through the same rewriting as NHibernate's own.
    /// </summary>
    public class TsqlNpgsqlDriver : NpgsqlDriver
    {
        public override DbConnection CreateConnection()
        {
            return new TsqlConnection(base.CreateConnection());
        }

        public override DbCommand CreateCommand()
        {
            return new TsqlCommand(base.CreateCommand(), null);
        }
    }
}
