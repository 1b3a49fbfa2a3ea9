// A stand-in that lets PostgreSQL answer the T-SQL forms of the given SQL, because SQL Server can't be had.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;

namespace SqlServerOnPostgres
{
    /// <summary>
    /// Wraps an Npgsql connection so that the commands it creates rewrite T-SQL. The first open of
    /// each connection string in a process runs tsql-functions.sql on the database.
    /// </summary>
    public class TsqlConnection : DbConnection
    {
        static readonly HashSet<string> prepared = new HashSet<string>();

        public TsqlConnection(DbConnection inner)
        {
            Inner = inner;
        }

        internal DbConnection Inner { get; private set; }

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override int ConnectionTimeout
        {
            get { return Inner.ConnectionTimeout; }
        }

        public override string Database
        {
            get { return Inner.Database; }
        }

        public override string DataSource
        {
            get { return Inner.DataSource; }
        }

        public override string ServerVersion
        {
            get { return Inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return Inner.State; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        /// <summary>
        /// Unlike SqlConnection, whose Open only connects, this Open also runs the embedded script
        /// once for each distinct connection string in the process. Two strings that differ only in
        /// spacing or key order each run it again. A script that throws leaves its string
        /// unrecorded, so the next Open tries the script again.
        /// </summary>
        public override void Open()
        {
            Inner.Open();
            // Held while the script runs, so no statement of this process meets the database
            // before the functions exist.
            lock (prepared)
            {
                if (prepared.Contains(Inner.ConnectionString))
                    return;
                using (var command = Inner.CreateCommand())
                {
                    command.CommandText = FunctionScript();
                    command.ExecuteNonQuery();
                }
                prepared.Add(Inner.ConnectionString);
            }
        }

        public override void Close()
        {
            Inner.Close();
        }

        public override DataTable GetSchema()
        {
            return Inner.GetSchema();
        }

        public override DataTable GetSchema(string collectionName)
        {
            return Inner.GetSchema(collectionName);
        }

        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            return Inner.GetSchema(collectionName, restrictionValues);
        }

        public override void EnlistTransaction(System.Transactions.Transaction transaction)
        {
            Inner.EnlistTransaction(transaction);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new TsqlTransaction(Inner.BeginTransaction(isolationLevel), this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new TsqlCommand(Inner.CreateCommand(), this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }

        static string FunctionScript()
        {
            using (var stream = typeof(TsqlConnection).Assembly.GetManifestResourceStream("SqlServerOnPostgres.tsql-functions.sql"))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
