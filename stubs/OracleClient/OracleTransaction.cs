// Stands in for System.Data.OracleClient.OracleTransaction and OracleException: a MySqlConnector
// transaction, and the exception the stand-in throws for a failing server call.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Wraps one MySqlTransaction; Commit and Rollback do not go through OracleException.Wrap, so
    /// their failures come out as MySqlException.
    /// </summary>
    public sealed class OracleTransaction : DbTransaction
    {
        private readonly OracleConnection connection;
        internal readonly MySqlTransaction Inner;

        internal OracleTransaction(OracleConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection => connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class OracleException : DbException
    {
        private OracleException(MySqlException inner) : base(inner.Message, inner) { }

        internal static T Wrap<T>(Func<T> call)
        {
            try { return call(); }
            catch (MySqlException ex) { throw new OracleException(ex); }
        }
    }
}
