// Stands in for System.Data.OracleClient.OracleDataAdapter and OracleCommandBuilder: the
// framework's DbDataAdapter/DbCommandBuilder over the stand-in OracleCommand, so Fill and Update
// run through MySqlConnector.
using System.Data;
using System.Data.Common;

namespace System.Data.OracleClient
{
    /// <summary>
    /// Adds only constructors that set SelectCommand.
    /// </summary>
    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter() { }
        public OracleDataAdapter(OracleCommand selectCommand) { SelectCommand = selectCommand; }
        public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection) { SelectCommand = new OracleCommand(selectCommandText, selectConnection); }
    }

    public sealed class OracleCommandBuilder : DbCommandBuilder
    {
        public OracleCommandBuilder(OracleDataAdapter adapter) { DataAdapter = adapter; }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) => "p" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => ":p" + parameterOrdinal;
        /// <summary>
        /// Unlike the real builder, nothing hooks RowUpdating, so Update generates no commands by
        /// itself.
        /// </summary>
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
    }
}
