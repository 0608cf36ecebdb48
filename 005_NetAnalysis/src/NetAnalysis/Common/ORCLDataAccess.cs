using System;
using System.Data;
using System.Configuration;
using System.Data.OracleClient;
namespace NetAnalysis.Common
{
    /// <summary>
    /// Data access class for Oracle DataBase
    /// </summary>
    class ORCLDataAccess
    {
        #region 变量及属性声明

        private OracleConnection conn = null;//定义一个connection连接对象实例
        private OracleCommand cmd = new OracleCommand();//定义一个command对象实例
        private OracleDataAdapter adapter = new OracleDataAdapter();
        private OracleParameter parameter = new OracleParameter();//定义一个parameter对象实例
        private OracleDataReader reader = null;//定义一个datareader对象实例
        private OracleTransaction trans = null;//定义一个事务对象实例

        /// <summary>
        /// The constructor always replaces this value, so it only shows the expected format.
        /// </summary>
        private string connectionString = "Data Source = <data-source>;User ID = <user-id> ;Password = <password>";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionStr"></param>
        public ORCLDataAccess(string connectionStr)
        {
            // A null connectionStr is accepted; Open then falls back to the "myConnection" app
            // setting.
            connectionString = connectionStr;
        }

        /// <summary>
        /// Provide the type of the DataBase, is a Oracle DataBase
        /// </summary>
        public DbType DatabaseType
        {
            get
            {
                return DbType.AnsiString;

            }
        }
        /// <summary>
        /// Datareader of the connection. A new OracleDataReader object..
        /// </summary>
        public IDataReader DataReader
        {
            get
            {
                return (IDataReader)reader;
            }
            set
            {
                reader = (OracleDataReader)value;
            }
        }
        /// <summary>
        /// Connection of the DataAdapter.A new OracleConnection object.
        /// </summary>
        public IDbConnection DbConnection
        {
            get
            {
                // The connection is created lazily here but not opened; Open or the Execute
                // methods open it.
                if (conn == null)
                {
                    if (connectionString == null)
                    {
                        connectionString = ConfigurationSettings.AppSettings["myConnection"];
                    }
                    conn = new OracleConnection(connectionString);
                }
                return (IDbConnection)conn;
            }
        }

        public CommandType Commandtype
        {
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }
        /// <summary>
        /// command of the connection
        /// </summary>
        public IDbCommand DataCommand
        {
            get
            {
                return (IDbCommand)cmd;
            }
            set
            {
                cmd = (OracleCommand)value;
            }
        }
        /// <summary>
        /// Require two parameters: parameterName, dbType for the OracleParameter object
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="dbType"></param>
        /// <returns></returns>
        public IDbDataParameter NewParameter(string parameterName, DbType dbType)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Require three parameters: parameterName, dbType, size for the OracleParameter object
        /// </summary>
        /// <param name="parameterName"></param>
        /// <param name="dbType"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        public IDbDataParameter NewParameter(string parameterName, DbType dbType, int size)
        {
            throw new Exception("The method or operation is not implemented.");

        }
        /// <summary>
        /// DataAdapter of the connection.  A new OracleDataAdapter object.
        /// </summary>
        public IDbDataAdapter DataAdapter
        {
            get
            {
                if (adapter != null)
                {
                    return adapter;
                }
                else
                {
                    adapter = new OracleDataAdapter();
                    return adapter;
                }
            }
        }


        #endregion
        #region 方法实现

        /// <summary>
        /// open the connection

        /// </summary>
        public void Open()
        {
            // The fallback applies only to null. An empty string is passed to OracleConnection
            // unchanged.
            if (connectionString == null)
            {
                connectionString = ConfigurationSettings.AppSettings["myConnection"];
            }
            if (conn == null)
            {
                conn = new OracleConnection(connectionString);
                conn.Open();
            }
            else
            {
                // Only a Closed connection is reopened, and any other state is left as it is. If
                // the connection is created here, it is opened immediately.
                if (conn.State == ConnectionState.Closed)
                    conn.Open();
            }
        }

        /// <summary>
        /// close the connection
        /// </summary>
        public void Close()
        {
            if (conn != null && conn.State == System.Data.ConnectionState.Open)
            {
                conn.Close();
            }
        }

        /// <summary>
        /// 开启事务
        /// </summary>
        /// <returns></returns>
        public IDbTransaction BeginTransaction()
        {
            // The transaction is kept in a single field for RollBack. A later BeginTransaction
            // replaces it.
            Open();
            trans = conn.BeginTransaction();
            return trans;
        }

        /// <summary>
        /// 开启一个指定执行级别的事务
        /// </summary>
        /// <param name="isolationLevel">执行级别</param>
        /// <returns></returns>
        public IDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            Open();
            trans = conn.BeginTransaction(isolationLevel);
            return trans;
        }

        /// <summary>
        /// 执行指定 SQL 并返回受影响的行数
        /// </summary>
        /// <param name="commandText">sql</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string commandText)
        {
            Open();
            int iRows = 0;
            // Every overload shares one command object, so CommandText, CommandType and
            // Transaction carry over between calls.
            cmd.Connection = conn;
            try
            {
                cmd.CommandText = commandText;
                cmd.CommandType = CommandType.Text;
                iRows = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return iRows;
        }

        /// <summary>
        /// 执行指定 SQL 并返回受影响的行数
        /// </summary>
        /// <returns></returns>
        public int ExecuteNonQuery()
        {
            // Runs whatever CommandText was last set on the shared command, directly or through
            // DataCommand.
            Open();
            int iRows = 0;
            cmd.Connection = conn;
            try
            {
                iRows = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return iRows;
        }

        /// <summary>
        /// 在事务中执行指定 sql 并返回受影响行数
        /// </summary>
        /// <param name="commandText">sql</param>
        /// <param name="trans">事务</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string commandText, IDbTransaction trans)
        {
            // This overload does not call Open, so the connection must already be open, e.g.
            // through BeginTransaction on this instance.
            int iRows = 0;
            cmd.Connection = conn;
            cmd.Transaction = (OracleTransaction)trans;
            try
            {
                cmd.CommandText = commandText;
                cmd.CommandType = CommandType.Text;
                iRows = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return iRows;
        }

        /// <summary>
        /// 更新数据 Function to update a data table
        /// </summary>
        /// <param name="table">数据集</param>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public int UpdateDataTable(DataTable table, string tableName)
        {
            int iRows = 0;
            try
            {
                Open();
                cmd.Connection = conn;
                // The command builder derives the UPDATE statement from this select's schema. Only
                // rows changed in table are written, and the target table needs a primary key for
                // the builder to succeed.
                cmd.CommandText = "select * from " + tableName;

                // This local adapter shadows the field, so the DataAdapter property is not
                // affected.
                OracleDataAdapter adapter = new OracleDataAdapter(cmd);
                OracleCommandBuilder commandBuilder = new OracleCommandBuilder(adapter);
                adapter.UpdateCommand = commandBuilder.GetUpdateCommand();
                iRows = adapter.Update(table);
                adapter.Dispose();
            }
            catch (OracleException ex)
            {
                throw ex;
            }

            return iRows;
        }

        /// <summary>
        /// 执行指定 SQL 并返回结果集中的第一行第一列
        /// </summary>
        /// <returns></returns>
        public object ExecuteScalar()
        {
            try
            {
                Open();
                cmd.Connection = conn;
                return cmd.ExecuteScalar();
            }
            catch (OracleException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 执行指定 sql 并返回数据集中的第一行第一列.
        /// </summary>
        /// <param name="commandText">sql</param>
        /// <returns></returns>
        public object ExecuteScalar(string commandText)
        {
            // A separate command is used, so the shared command's text and transaction stay
            // untouched. It is disposed in every case.
            OracleCommand cmd = new OracleCommand(commandText);
            object objRet = null;

            try
            {
                Open();
                cmd.Connection = conn;
                objRet = cmd.ExecuteScalar();
            }
            catch (OracleException ex)
            {
                throw ex;
            }
            finally
            {
                cmd.Dispose();
            }
            return objRet;
        }


        /// <summary>
        ///  执行指定 sql 并返回 DataSet 对象
        /// 
        /// </summary>
        /// <param name="commandText">sql</param>
        /// <returns></returns>
        public DataSet ExecuteDataSet(string commandText, string aTableName)
        {
            Open();
            DataSet result = new DataSet();
            OracleDataAdapter oraAdapter = new OracleDataAdapter(commandText, conn);
            // Fill adds the result under the given table name.
            oraAdapter.Fill(result, aTableName);

            return result;
        }

        public System.Data.DataSet ExecuteDataSet(string aTableName)
        {
            DataSet result = new DataSet();
            Open();
            // The field adapter selects with the shared command, so CommandText must be set
            // beforehand through DataCommand or another call.
            adapter.SelectCommand = cmd;
            adapter.SelectCommand.Connection = conn;
            adapter.Fill(result, aTableName);

            return result;
        }
        /// <summary>
        /// 得到一个datasetreader对象
        /// </summary>
        /// <param name="commandText"></param>
        /// <returns></returns>
        public System.Data.IDataReader ExecuteReader(string commandText)
        {
            Open();
            cmd.Connection = conn;
            cmd.CommandText = commandText;
            // The reader is kept in a field so ReaderClose can close it. The shared connection
            // cannot run other commands while the reader is open.
            reader = cmd.ExecuteReader();
            return reader;
        }

        /// <summary>
        /// 关闭datareader
        /// </summary>
        public void ReaderClose()
        {
            // ExecuteReader must have been called first, or reader is null.
            reader.Close();
        }

        /// <summary>
        /// 回滚
        /// </summary>
        public void RollBack()
        {
            // BeginTransaction must have been called first on this instance.
            trans.Rollback();
        }
        #endregion
    }
}
