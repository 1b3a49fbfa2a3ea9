using System;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace Dorlevel.Framework.Persister.Database.Provider
{
    /// <summary>
    /// Runs raw SQL on the connection and in the transaction of the persister that created it.
    /// </summary>
    public class NDbDataAdapter : IDisposable
    {
        internal NDbDataAdapter(DbCommand command)
        {
            SelectCommand = new NDbCommand(command);
        }

        public NDbCommand SelectCommand { get; private set; }

        /// <summary>
        /// The result's columns without running the query for rows.
        /// </summary>
        public DataTable LoadSchema()
        {
            return Load(CommandBehavior.SchemaOnly);
        }

        public DataTable LoadTable()
        {
            return LoadTable(false);
        }

        /// <summary>
        /// The result's rows; withKeyInfo also reads the source tables' primary keys.
        /// </summary>
        public DataTable LoadTable(bool withKeyInfo)
        {
            return Load(withKeyInfo ? CommandBehavior.KeyInfo : CommandBehavior.Default);
        }

        private DataTable Load(CommandBehavior behavior)
        {
            // Columns are found by name without regard to case; the invariant culture keeps
            // "TARIHI" and "tarihi" the same column under Turkish, where I and i differ.
            var table = new DataTable { Locale = CultureInfo.InvariantCulture };
            using (var reader = SelectCommand.Command.ExecuteReader(behavior))
                table.Load(reader);
            return table;
        }

        public void Dispose()
        {
            SelectCommand.Command.Dispose();
        }
    }

    public class NDbCommand
    {
        internal NDbCommand(DbCommand command)
        {
            Command = command;
        }

        internal DbCommand Command { get; private set; }

        public string CommandText
        {
            get { return Command.CommandText; }
            set { Command.CommandText = value; }
        }

        /// <summary>
        /// A named parameter; the SQL refers to it as NDbUtil.GetParam(name).
        /// </summary>
        public void AddParameter(string name, object value, DbType dbType)
        {
            var parameter = Command.CreateParameter();
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Value = value ?? DBNull.Value;
            Command.Parameters.Add(parameter);
        }
    }
}
