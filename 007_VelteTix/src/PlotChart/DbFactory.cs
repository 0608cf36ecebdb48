/*
 * Reads defaultType and defaultConn from the app settings when the type is first used. The type
 * name is parsed case-insensitively into DbType, and GetOperator builds one shared IDbOperate from
 * the two settings. GetOperator maps each DbType to a DbOperate closed over the matching
 * provider's connection, command and adapter classes.
 */
using System;
using DbRealize;

namespace PlotChart
{
    /// <summary>
    /// 数据操作工厂
    /// </summary>
    public class DbFactory
    {
        /// <summary>
        /// A missing setting or a name that is not a DbType member makes Enum.Parse throw during
        /// type initialization. ORACLE and OraOdp parse to the same value as Oracle.
        /// </summary>
        private static DbType defaultType = (DbType)Enum.Parse(typeof(DbType), System.Configuration.ConfigurationManager.AppSettings["defaultType"], true);
        /// <summary>
        /// 静态的数据操作对象
        /// </summary>
        public readonly static IDbOperate dbOperate = GetOperator(defaultType, System.Configuration.ConfigurationManager.AppSettings["defaultConn"]);

        public static IDbOperate GetOperator(DbType type, string connectionString)
        {
            IDbOperate operate = null;
            // An unlisted value returns null. The aliases reach the Oracle case because they equal
            // Oracle.
            switch (type)
            {
                case DbType.Sql:
                    operate = new DbOperate<System.Data.SqlClient.SqlConnection, System.Data.SqlClient.SqlCommand, System.Data.SqlClient.SqlDataAdapter>(connectionString);
                    break;
                case DbType.Odbc:
                    operate = new DbOperate<System.Data.Odbc.OdbcConnection, System.Data.Odbc.OdbcCommand, System.Data.Odbc.OdbcDataAdapter>(connectionString);
                    break;
                case DbType.OleDb:
                    operate = new DbOperate<System.Data.OleDb.OleDbConnection, System.Data.OleDb.OleDbCommand, System.Data.OleDb.OleDbDataAdapter>(connectionString);
                    break;
                case DbType.Oracle:
                    operate = new DbOperate<System.Data.OracleClient.OracleConnection, System.Data.OracleClient.OracleCommand, System.Data.OracleClient.OracleDataAdapter>(connectionString);
                    break;
            }
            return operate;
        }
    }
}
