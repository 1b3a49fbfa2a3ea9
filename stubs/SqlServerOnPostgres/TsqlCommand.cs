// A stand-in that lets PostgreSQL answer the T-SQL forms of the given SQL, because SQL Server can't be had.
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerOnPostgres
{
    /// <summary>
    /// Wraps an Npgsql command and runs its text through TsqlRewriter. CommandText reads back as
    /// it was set; the rewritten text is what runs.
    /// </summary>
    public class TsqlCommand : DbCommand
    {
        readonly DbCommand inner;
        TsqlConnection connection;
        TsqlTransaction transaction;
        string text;
        bool isTsql;

        public TsqlCommand(DbCommand inner, TsqlConnection connection)
        {
            this.inner = inner;
            this.connection = connection;
        }

        public override string CommandText
        {
            get { return text; }
            set
            {
                text = value;
                inner.CommandText = TsqlRewriter.Rewrite(value, out isTsql);
            }
        }

        public override int CommandTimeout
        {
            get { return inner.CommandTimeout; }
            set { inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return inner.CommandType; }
            set { inner.CommandType = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return inner.DesignTimeVisible; }
            set { inner.DesignTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return inner.UpdatedRowSource; }
            set { inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = (TsqlConnection)value;
                inner.Connection = connection == null ? null : connection.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return inner.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = (TsqlTransaction)value;
                inner.Transaction = transaction == null ? null : transaction.Inner;
            }
        }

        public override void Cancel()
        {
            inner.Cancel();
        }

        public override void Prepare()
        {
            BindTsqlParameters();
            inner.Prepare();
        }

        protected override DbParameter CreateDbParameter()
        {
            return inner.CreateParameter();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            BindTsqlParameters();
            return inner.ExecuteReader(behavior);
        }

        protected override Task<DbDataReader> ExecuteDbDataReaderAsync(CommandBehavior behavior, CancellationToken cancellationToken)
        {
            BindTsqlParameters();
            return inner.ExecuteReaderAsync(behavior, cancellationToken);
        }

        public override int ExecuteNonQuery()
        {
            BindTsqlParameters();
            return inner.ExecuteNonQuery();
        }

        public override Task<int> ExecuteNonQueryAsync(CancellationToken cancellationToken)
        {
            BindTsqlParameters();
            return inner.ExecuteNonQueryAsync(cancellationToken);
        }

        public override object ExecuteScalar()
        {
            BindTsqlParameters();
            return inner.ExecuteScalar();
        }

        public override Task<object> ExecuteScalarAsync(CancellationToken cancellationToken)
        {
            BindTsqlParameters();
            return inner.ExecuteScalarAsync(cancellationToken);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                inner.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// SQL Server converts a text parameter to the type it is compared with, and SqlClient
        /// sends any value as text when told DbType.String. In a T-SQL statement a text parameter
        /// therefore goes as text of unknown type, which PostgreSQL reads as the type the
        /// statement needs there, as it does an untyped literal.
        /// </summary>
        void BindTsqlParameters()
        {
            if (!isTsql)
                return;
            foreach (NpgsqlParameter parameter in inner.Parameters)
            {
                if (parameter.DbType != DbType.String && parameter.DbType != DbType.AnsiString
                    && parameter.DbType != DbType.StringFixedLength && parameter.DbType != DbType.AnsiStringFixedLength)
                    continue;
                var value = parameter.Value;
                parameter.NpgsqlDbType = NpgsqlDbType.Unknown;
                if (value != null && value != DBNull.Value && !(value is string))
                    parameter.Value = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
