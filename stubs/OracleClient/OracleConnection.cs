// Stands in for System.Data.OracleClient.OracleConnection: hands on to a MySqlConnector
// connection to MariaDB (sql_mode=ORACLE). The connection string is given to MySqlConnector as it
// is, e.g. "Data Source=127.0.0.1;Port=3307;Database=netanalysis;User Id=netanalysis;Password=...".
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Forwards every call to one MySqlConnection; only Open turns a MySqlException into an
    /// OracleException, and each command it creates is already bound to this connection.
    /// </summary>
    public sealed class OracleConnection : DbConnection
    {
        internal readonly MySqlConnection Inner = new MySqlConnection();

        public OracleConnection() { }
        public OracleConnection(string connectionString) { Inner.ConnectionString = connectionString; }

        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;

        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner.Close();
        public override void Open() => OracleException.Wrap(() => { Inner.Open(); return 0; });
        public new OracleTransaction BeginTransaction() => BeginTransaction(IsolationLevel.Unspecified);
        public new OracleTransaction BeginTransaction(IsolationLevel il) => (OracleTransaction)BeginDbTransaction(il);
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new OracleTransaction(this, Inner.BeginTransaction(isolationLevel));
        protected override DbCommand CreateDbCommand() => new OracleCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
