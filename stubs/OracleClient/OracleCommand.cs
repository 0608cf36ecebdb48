// Stands in for System.Data.OracleClient.OracleCommand: hands on to a MySqlConnector command.
// Oracle's ":NAME" bind markers (outside string literals and quoted names) are sent as "@NAME",
// and each OracleParameter goes along under the same name. Oracle's "DELETE FROM table alias WHERE"
// is sent in MariaDB's form "DELETE alias FROM table alias WHERE".
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Runs each call through one MySqlCommand: Bind copies the rewritten text and every parameter
    /// onto it just before execution, and a MySqlException thrown during execution comes out as an
    /// OracleException.
    /// </summary>
    public sealed class OracleCommand : DbCommand
    {
        private readonly MySqlCommand inner = new MySqlCommand();
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();
        private OracleConnection connection;
        private OracleTransaction transaction;

        public OracleCommand() { }
        public OracleCommand(string commandText) { CommandText = commandText; }
        public OracleCommand(string commandText, OracleConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
        public new OracleConnection Connection { get => connection; set { connection = value; inner.Connection = value?.Inner; } }
        public new OracleParameterCollection Parameters => parameters;
        public new OracleTransaction Transaction { get => transaction; set { transaction = value; inner.Transaction = value?.Inner; } }

        protected override DbConnection DbConnection { get => Connection; set => Connection = (OracleConnection)value; }
        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (OracleTransaction)value; }

        public override void Cancel() => inner.Cancel();
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => new OracleParameter();

        public override int ExecuteNonQuery() => OracleException.Wrap(() => Bind().ExecuteNonQuery());
        public override object ExecuteScalar() => OracleException.Wrap(() => OracleDataReader.AsOracleNumber(Bind().ExecuteScalar()));
        public new OracleDataReader ExecuteReader() => (OracleDataReader)ExecuteDbDataReader(CommandBehavior.Default);
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => OracleException.Wrap(() => new OracleDataReader(Bind().ExecuteReader(behavior)));

        private MySqlCommand Bind()
        {
            inner.CommandText = CommandType == CommandType.Text ? ToMySqlMarkers(AliasedDelete(CommandText)) : CommandText;
            inner.Parameters.Clear();
            foreach (OracleParameter p in parameters)
            {
                // Only the name and value are passed on; Direction, DbType and Size are dropped,
                // so an output parameter gets nothing back, unlike System.Data.OracleClient. A
                // name given as "ID", ":ID" or "@ID" is sent as "@ID".
                inner.Parameters.Add(new MySqlParameter("@" + p.ParameterName.TrimStart(':', '@'), p.Value ?? DBNull.Value));
            }
            return inner;
        }

        /// <summary>"DELETE FROM table alias WHERE ..." becomes "DELETE alias FROM table alias WHERE ...".</summary>
        internal static string AliasedDelete(string sql)
        {
            return sql == null ? null : Regex.Replace(sql, @"^(\s*DELETE\s+)FROM\s+([\w.$#]+)\s+(?!WHERE\b)(\w+)(?=\s+WHERE\b)", "$1$3 FROM $2 $3", RegexOptions.IgnoreCase);
        }

        /// <summary>":NAME" outside '...' literals and "..." names becomes "@NAME".</summary>
        internal static string ToMySqlMarkers(string sql)
        {
            if (sql == null) return null;
            StringBuilder sb = new StringBuilder(sql.Length);
            char quote = '\0';
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (quote != '\0') { if (c == quote) quote = '\0'; }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == ':' && i + 1 < sql.Length && (char.IsLetter(sql[i + 1]) || sql[i + 1] == '_')) c = '@';
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
