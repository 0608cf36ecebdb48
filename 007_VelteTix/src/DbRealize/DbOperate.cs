/*
 * Runs SQL against whichever ADO.NET provider is given as the three generic type arguments
 * (connection, command, adapter), behind the IDbOperate interface. Each public call builds a
 * command through CreateCommand, using isProc to choose Text or StoredProcedure, opens a fresh
 * connection from the stored connection string, runs the command and releases the connection.
 * ExecuteReader is the exception: its connection stays open until the reader it returns is closed.
 * DataInsert and DataUpdate build statements from ValueMarker placeholders paired with
 * CreateValueParameter parameters, then hand them to ExecuteNonQuery. Several methods rethrow
 * failures as a new Exception carrying only the inner message, while ExecuteDataTable,
 * ExecuteNameValueCollection, TranExecuteNonQuery and both GetNextId overloads catch failures in
 * their try blocks and return null, false or -1.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Collections.Specialized;

using System.IO;

namespace DbRealize
{
    /// <summary>
    /// The new() constraints are needed because every connection, command and adapter here is
    /// created with new. The class is internal, so outside code reaches it only through IDbOperate,
    /// which is what DbFactory.GetOperator returns.
    /// </summary>
    internal class DbOperate<DBConnection, DBCommand, DBDataAdapter> : IDbOperate
         where DBConnection : IDbConnection, new()
         where DBCommand : IDbCommand, new()
         where DBDataAdapter : IDbDataAdapter, new()
    {

        // 数据库连接字符串
        private string strConn = "";

        /// <summary>
        /// The string is not checked here. A bad value only shows up when a later call opens a
        /// connection with it.
        /// </summary>
        public DbOperate(string connectionString)
        {
            strConn = connectionString;
        }

        #region 私有方法
        /// <summary>
        /// 创建数据命令对象
        /// </summary>
        /// <param name="commandText">数据库命令</param>
        /// <returns></returns>
        private DBCommand CreateCommand(string commandText, CommandType type, IDataParameter[] paraList)
        {
            DBCommand cmd = default(DBCommand);
            try
            {
                // A null paraList leaves the command with no parameters. Otherwise each element is
                // added as given, in array order, which matters for the positional "?" markers
                // that ValueMarker produces.
                cmd = new DBCommand();
                cmd.CommandText = commandText;
                cmd.CommandType = type;
                //设置参数
                if (paraList != null)
                {
                    foreach (IDataParameter para in paraList)
                    {
                        cmd.Parameters.Add(para);
                    }
                }
                return cmd;
            }
            catch (Exception ex)
            {
                // The new Exception carries only the inner message, not the inner exception
                // itself.
                throw new Exception("创建数据库操作的命令对象失败！信息：" + ex.Message);
            }
        }

        /// <summary>
        /// 创建数据命令对象
        /// </summary>
        /// <returns></returns>
        private DBCommand CreateCommand()
        {
            DBCommand cmd = default(DBCommand);
            try
            {
                // TranExecuteNonQuery uses this bare command and sets its text, type and
                // parameters itself for each statement.
                cmd = new DBCommand();
                return cmd;
            }
            catch (Exception ex)
            {
                throw new Exception("创建数据库操作的命令对象失败！信息：" + ex.Message);
            }
        }

        /// <summary>
        /// 判定sql语句是否是存储过程
        /// </summary>
        /// <param name="sqlText"></param>
        /// <returns></returns>
        private bool isProc(string sqlText)
        {
            string strSub = "";
            // Returns false only when the trimmed, upper-cased first seven characters match one of
            // the listed prefixes. Anything else, including any text of seven characters or fewer,
            // is run as a stored procedure. For example, "select * from t" gives "SELECT " and
            // runs as text, while "sp_List" or "WITH x AS ..." runs as a procedure name.
            if (sqlText.Length > 7)
            {
                strSub = sqlText.Trim().Substring(0, 7).ToUpper();
                if (strSub.Equals("UPDATE ") || strSub.Equals("INSERT ") || strSub.Equals("DELETE ")
                || strSub.Equals("ALTER T") || strSub.Equals("ALTER ") || strSub.Equals("BACKUP ") || strSub.Equals("RESTORE") || strSub.Equals("SELECT "))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 取得第index个值参数在sql语句中的占位符
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private static string ValueMarker(int index)
        {
            // For index 2 this yields "@p2" with SqlClient and ":p2" with OracleClient. Every
            // other provider gets "?", which binds by position, so the order of the parameter
            // array must match the order of the markers.
            if (typeof(DBCommand) == typeof(System.Data.SqlClient.SqlCommand))
                return "@p" + index;
            if (typeof(DBCommand) == typeof(System.Data.OracleClient.OracleCommand))
                return ":p" + index;
            return "?";
        }

        /// <summary>
        /// 创建第index个值参数
        /// </summary>
        /// <param name="index"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static IDataParameter CreateValueParameter(int index, string value)
        {
            // The parameter is created by the provider's own command so that it has the matching
            // parameter type. Its name must agree with ValueMarker: "@p"+index for SqlClient, and
            // "p"+index for the others, which the Oracle ":p" marker refers to.
            IDataParameter para = new DBCommand().CreateParameter();
            if (typeof(DBCommand) == typeof(System.Data.SqlClient.SqlCommand))
                para.ParameterName = "@p" + index;
            else
                para.ParameterName = "p" + index;
            // A null value is sent as an empty string, so every value goes to the database as a
            // string.
            para.Value = value ?? "";
            return para;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 执行sql字符串返回数据读取器
        /// </summary>
        /// <param name="sql">命令串</param>
        /// <param name="paraList">参数列表</param>
        /// <returns></returns>
        public IDataReader ExecuteReader(string sqlText, System.Data.IDataParameter[] paraList)
        {
            IDataReader dataReader = null;
            // The connection is not in a using block because the returned reader still needs it.
            // The caller must close or dispose the reader, which closes the connection through
            // CommandBehavior.CloseConnection.
            DBConnection con = new DBConnection();
            try
            {
                // 是否是存储过程 创建cmd对象
                DBCommand cmd;
                if (!isProc(sqlText))
                {
                    cmd = CreateCommand(sqlText, CommandType.Text, paraList);
                }
                else
                {
                    cmd = CreateCommand(sqlText, CommandType.StoredProcedure, paraList);
                }

                cmd.Connection = con;
               
                // 打开数据连接 
                con.ConnectionString = strConn;
                // Setting the connection on the command before the connection string is set works
                // because the connection is only opened here.
                con.Open();
                dataReader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception ex)
            {
                // On failure the connection is released here, since no reader exists to close it
                // later.
                con.Dispose();
                throw new Exception("执行sql字符串返回数据读取器失败！信息：" + ex.Message);
                
            }
            return dataReader;
        }

        /// <summary>
        /// 执行sql字符串并将首行的大对象字段写入文件
        /// </summary>
        /// <param name="sqlText">命令串</param>
        /// <param name="filePath">文件路径</param>
        public void OracleExecuteReaderToFile(string sqlText, string filePath)
        {
            try
            {
                // This method always uses the Oracle client, whatever generic types the instance
                // was built with.
                using (System.Data.OracleClient.OracleConnection con = new System.Data.OracleClient.OracleConnection())
                {
                    System.Data.OracleClient.OracleCommand cmd = new System.Data.OracleClient.OracleCommand();
                    cmd.Connection = con;
                    cmd.CommandText = sqlText;
                    cmd.CommandType = CommandType.Text;

                    // 打开数据连接
                    con.ConnectionString = strConn;
                    con.Open();
                    System.Data.OracleClient.OracleDataReader dataReader = cmd.ExecuteReader();

                    // Only column 0 of the first row is read as a LOB. If the query returns no
                    // rows, no file is written.
                    if (dataReader.Read())
                    {
                        System.Data.OracleClient.OracleLob fieldsObj = dataReader.GetOracleLob(0);//读取数据库中的二进制文件
                        BlobToFile(fieldsObj, filePath);
                    }
                    con.Close();
                    con.Dispose();
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("执行sql字符串返回数据读取器失败！信息：" + ex.Message);
            }
        }
        private void BlobToFile(System.Data.OracleClient.OracleLob BLOB, string filePathName)
        {
            // The LOB length goes through a string into an Int32, so the whole LOB must fit in one
            // byte array.
            int OBJECTlength = Convert.ToInt32(BLOB.Length.ToString());
            //创建数组存放二进制文件 
            byte[] OBJECTbyte = new byte[OBJECTlength];
            //读取二进制文件放到数组中 
            BLOB.Read(OBJECTbyte, 0, OBJECTlength);
            //创建文件并且写入硬盘 
            System.IO.File.Delete(filePathName);
            // The existing file is deleted first because OpenOrCreate does not truncate, and a
            // longer old file would otherwise keep its trailing bytes. File.Delete does not throw
            // when the file is absent.
            FileStream fileStream = new FileStream(filePathName, FileMode.OpenOrCreate);
            fileStream.Write(OBJECTbyte, 0, OBJECTbyte.Length);
            fileStream.Flush();
            fileStream.Close();
        }

        /// <summary>
        /// 执行sql字符串返回数据集
        /// </summary>
        /// <param name="sql">命令串</param>
        /// <returns></returns>
        public DataSet ExecuteDataSet(string sqlText, System.Data.IDataParameter[] paraList)
        {
            DataSet set = new DataSet();
            try
            {
                // The using block disposes the connection even when Open or Fill throws. The
                // exception is then rethrown with only its message.
                using (DBConnection con = new DBConnection())
                {
                    // 是否是存储过程 创建cmd对象
                    DBCommand cmd;
                    if (!isProc(sqlText))
                    {
                        cmd = CreateCommand(sqlText, CommandType.Text, paraList);
                    }
                    else
                    {
                        cmd = CreateCommand(sqlText, CommandType.StoredProcedure, paraList);
                    }
                    
                    cmd.Connection = con;
                    con.ConnectionString = strConn;
                   
                    // 打开数据连接 
                    con.Open();
                    DBDataAdapter myAdapter = new DBDataAdapter();
                    myAdapter.SelectCommand = cmd;
                    // Fill adds one table per result set, so a batch or procedure with several
                    // SELECTs yields several tables in the returned DataSet.
                    myAdapter.Fill(set);
                    con.Close();
                    con.Dispose();
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("执行sql字符串返回数据记录集异常！信息：" + ex.Message);
            }
            finally
            {
            }
            return set;
        }

        /// <summary>
        /// 执行sql字符串返回数据表
        /// </summary>
        /// <param name="sql">命令串</param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string sqlText, System.Data.IDataParameter[] paraList)
        {
            // Same steps as ExecuteDataSet, but any failure returns null instead of throwing, so
            // callers must check for null.
            DataSet set = new DataSet();
            try
            {
                using (DBConnection con = new DBConnection())
                {
                    // 是否是存储过程 创建cmd对象
                    DBCommand cmd;
                    if (!isProc(sqlText))
                    {
                        cmd = CreateCommand(sqlText, CommandType.Text, paraList);
                    }
                    else
                    {
                        cmd = CreateCommand(sqlText, CommandType.StoredProcedure, paraList);
                    }

                    cmd.Connection = con;
                    con.ConnectionString = strConn;

                    // 打开数据连接 
                    con.Open();
                    DBDataAdapter myAdapter = new DBDataAdapter();
                    myAdapter.SelectCommand = cmd;
                    myAdapter.Fill(set);
                    con.Close();
                    con.Dispose();
                    cmd.Dispose();
                }
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
            }
            // Only the first result set is returned. Any further tables from the same batch are
            // dropped.
            return set.Tables[0];
        }

        /// <summary>
        /// 执行sql字符串返回首行首列的值
        /// </summary>
        /// <param name="sql">命令串</param>
        /// <returns></returns>
        public string ExecuteString(string sqlText, System.Data.IDataParameter[] paraList)
        {
            object obj = null;
            try
            {
                using (DBConnection con = new DBConnection())
                {
                    // 是否是存储过程 创建cmd对象
                    DBCommand cmd;
                    if (!isProc(sqlText))
                    {
                        cmd = CreateCommand(sqlText, CommandType.Text, paraList);
                    }
                    else
                    {
                        cmd = CreateCommand(sqlText, CommandType.StoredProcedure, paraList);
                    }
                    
                    cmd.Connection = con;
                    con.ConnectionString = strConn;
                    
                    // 打开数据连接 
                    con.Open();
                    // ExecuteScalar gives the first column of the first row and ignores the rest
                    // of the result.
                    obj = cmd.ExecuteScalar();
                    con.Close();
                    con.Dispose();
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("执行sql字符串返回首行首列的值失败！信息：" + ex.Message);
            }
            finally
            {
            }

            // obj is null when no row comes back, and the catch turns that into an empty string. A
            // database NULL arrives as DBNull, whose text is also empty, so callers cannot tell
            // the two apart. GetNextId relies on this empty result.
            try
            {
                return obj.ToString();
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// 执行sql字符串返回影响的行数
        /// </summary>
        /// <param name="sql">命令串</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string sqlText, System.Data.IDataParameter[] paraList)
        {
            int Retval = 0;
            try
            {
                using (DBConnection con = new DBConnection())
                {
                    // 是否是存储过程 创建cmd对象
                    DBCommand cmd;
                    if (!isProc(sqlText))
                    {
                        cmd = CreateCommand(sqlText, CommandType.Text, paraList);
                    }
                    else
                    {
                        cmd = CreateCommand(sqlText, CommandType.StoredProcedure, paraList);
                    }

                    cmd.Connection = con;
                    con.ConnectionString = strConn;
                    
                    // 打开数据连接
                    con.Open();
                    // The count is whatever the provider reports. ADO.NET providers report -1 for
                    // statements that change no rows, such as DDL.
                    Retval = cmd.ExecuteNonQuery();
                    con.Close();
                    con.Dispose();
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                Retval = -1;
                throw new Exception("执行sql字符串返回影响的行数失败！信息：" + ex.Message);
            }
            finally
            {
            }
            return Retval;
        }

        /// <summary>
        /// 执行sql字符串返回哈西表
        /// </summary>
        /// <param name="sql">命令串</param>
        /// <returns></returns>
        public NameValueCollection ExecuteNameValueCollection(string sqlText, System.Data.IDataParameter[] paraList)
        {
            DataTable set = null;
            NameValueCollection collection = null;
            try
            {
                // A null table from a failed ExecuteDataTable makes the next line throw, and the
                // catch turns that into a null return.
                set = ExecuteDataTable(sqlText, paraList);
                // With zero rows the collection is never created, so null is returned.
                if (set.Rows.Count != 0)
                {
                    collection = new NameValueCollection();
                    for (int i = 0; i < set.Columns.Count; i++)
                    {
                        // Only the first row is used. For columns ID and NAME with the row (5,
                        // "a"), the result maps ID to "5" and NAME to "a". A repeated column name
                        // keeps the later column's value.
                        collection[set.Columns[i].ColumnName] = set.Rows[0][i].ToString();
                    }
                }
                return collection;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
            }
        }

        /// <summary>
        /// 执行字符串事务
        /// </summary>
        /// <param name="sqlList">查询语句列表</param>
        /// <returns></returns>
        public bool TranExecuteNonQuery(List<string> sqlList, List<IDataParameter[]> paraList)
        {
            // An empty list counts as success without opening a connection. Lists of different
            // lengths return false before any work is done.
            if (sqlList.Count == 0)
                return true;
            if (sqlList.Count != paraList.Count)
                return false;
            //定义事务
            IDbTransaction myTrans;

            DBConnection con = new DBConnection();
            con.ConnectionString = strConn;
            try
            {
                // An open failure returns false rather than throwing, and the caller gets no
                // detail about why.
                con.Open();
            }
            catch
            {
                con.Dispose();
                return false;
            }
            myTrans = con.BeginTransaction();
            // One command is reused for every statement, all under the same transaction, with a
            // 20-second timeout per statement.
            DBCommand cmd = CreateCommand();
            cmd.CommandTimeout = 20;
            cmd.Transaction = myTrans;
            cmd.Connection = con;
            
            try
            {
                for (int i = 0; i < sqlList.Count; i++)
                {
                    cmd.CommandText = sqlList[i].ToString();
                    if (!isProc(sqlList[i].ToString()))
                    {
                        cmd.CommandType = CommandType.Text;
                    }
                    else
                    {
                        cmd.CommandType = CommandType.StoredProcedure;
                    }
                    // Clear is required because the command is reused. Without it, the previous
                    // statement's parameters would stay attached to the next one.
                    cmd.Parameters.Clear();
                    if (paraList[i] != null)
                    {
                        foreach (IDataParameter para in paraList[i])
                        {
                            cmd.Parameters.Add(para);
                        }
                    }
                    cmd.ExecuteNonQuery();
                }
                // Commit happens only after every statement has run. The first failing statement
                // sends control to the rollback, so either all statements take effect or none do.
                myTrans.Commit();
                myTrans.Dispose();
                con.Close();
                con.Dispose();
                cmd.Dispose();
                return true;
            }
            catch (Exception)
            {
                // After the rollback, the transaction, connection and command are released, and
                // false is returned without the exception.
                myTrans.Rollback();
                myTrans.Dispose();
                con.Close();
                con.Dispose();
                cmd.Dispose();
                return false;
            }
            finally
            {
            }
        }

        /// <summary>
        /// 执行插入操作
        /// </summary>
        /// <param name="tableName"> 表名 </param>
        /// <param name="fieldsName"> 字段名列表</param>
        /// <param name="values"> 值列表</param>
        public int DataInsert(string tableName, List<string> fieldsName, List<string> values)
        {
            // && binds tighter than ||. So 0 is returned without touching the database when the
            // table name is blank, when values is empty, or when both lists are non-empty but
            // differ in length. An empty fieldsName list is allowed and produces an INSERT with no
            // column list.
            if ((fieldsName.Count > 0 && values.Count > 0) && fieldsName.Count != values.Count || tableName.Trim() == "" || values.Count == 0)
            {
                return 0;
            }

            StringBuilder str = new StringBuilder();
            str.Append(" INSERT INTO ");
            str.Append(" " + tableName + " ");
            if (fieldsName.Count > 0)
            {
                str.Append(" ( ");
                for (int i = 0; i < fieldsName.Count; i++)
                {
                    if (i == fieldsName.Count - 1)
                    {
                        str.Append(fieldsName[i]);
                    }
                    else
                    {
                        str.Append(fieldsName[i] + ",");
                    }
                }
                str.Append(" ) ");
            }
            str.Append(" VALUES ");
            str.Append(" ( ");
            // For table T, fields [A, B] and values ["1", "2"] on SqlClient, this builds "INSERT
            // INTO T ( A,B ) VALUES ( @p0,@p1 )" with @p0 = "1" and @p1 = "2". Extra spaces are
            // omitted from this example.
            IDataParameter[] paras = new IDataParameter[values.Count];
            for (int i = 0; i < values.Count; i++)
            {
                paras[i] = CreateValueParameter(i, values[i]);
                if (i == values.Count - 1)
                {
                    str.Append(ValueMarker(i));
                }
                else
                {
                    str.Append(ValueMarker(i) + ",");
                }
            }
            str.Append(" ) ");
            return this.ExecuteNonQuery(str.ToString(), paras);
        }

        /// <summary>
        /// 执行更新记录操作
        /// </summary>
        /// <param name="tableName"> 表名 </param>
        /// <param name="fieldsName"> 字段名列表</param>
        /// <param name="values"> 值列表</param>
        /// <param name="style"> 条件 </param>
        public int DataUpdate(string tableName, List<string> fieldsName, List<string> values, List<string> conditions)
        {
            // Returns 0 without touching the database when the table name is blank, no fields are
            // given, or the field and value counts differ.
            if (tableName.Trim() == "" || fieldsName.Count == 0 || fieldsName.Count != values.Count)
            {
                return 0;
            }

            StringBuilder str = new StringBuilder();
            str.Append(" UPDATE ");
            str.Append(" " + tableName + " ");
            str.Append(" SET ");
            IDataParameter[] paras = new IDataParameter[values.Count];
            // For fields [A, B], values [x, y] and conditions ["ID=3"] on Oracle, this builds
            // "UPDATE T SET A = :p0, B = :p1 WHERE ID=3".
            for (int i = 0; i < fieldsName.Count; i++)
            {
                paras[i] = CreateValueParameter(i, values[i]);
                if (i != fieldsName.Count - 1)
                    str.Append(" " + fieldsName[i] + " = " + ValueMarker(i) + ",");
                else
                    str.Append(" " + fieldsName[i] + " = " + ValueMarker(i) + " ");
            }
            // Conditions are inserted as written and joined with AND. An empty list adds no WHERE
            // clause, so every row is updated.
            for (int i = 0; i < conditions.Count; i++)
            {
                if (i == 0)
                {
                    str.Append(" WHERE " + conditions[i]);
                }
                else
                {
                    str.Append(" AND " + conditions[i]);
                }
            }
            return this.ExecuteNonQuery(str.ToString(), paras);
        }

        /// <summary>
        /// 执行删除记录操作
        /// </summary>
        /// <param name="tableName"> 表名 </param>
        /// <param name="style"> 条件 </param>
        public int DataDelete(string tableName, List<string> conditions)
        {
            if (tableName.Trim() == "")
            {
                return 0;
            }

            StringBuilder str = new StringBuilder();
            str.Append(" DELETE FROM ");
            str.Append(" " + tableName + " ");
            // Conditions are inserted as written and joined with AND. An empty list deletes every
            // row of the table, and no parameters are sent.
            for (int i = 0; i < conditions.Count; i++)
            {
                if (i == 0)
                {
                    str.Append(" WHERE " + conditions[i]);
                }
                else
                {
                    str.Append(" AND " + conditions[i]);
                }
            }

            return this.ExecuteNonQuery(str.ToString(), null);
        }

        /// <summary>
        /// Access和SQLSERVER数据库使用，获取下一个自增字段到的值相当于Oracle的SEQ
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="idName"></param>
        /// <returns></returns>
        public int GetNextId(string tableName, string idName)
        {
            int id = 1;
            // Derives the next id as MAX(idName)+1. For example, a current maximum of 41 gives 42.
            string strsql = "SELECT MAX(" + idName + ") FROM " + tableName;
            try
            {
                // An empty table makes MAX return NULL, which ExecuteString turns into "", so id
                // stays 1. The query then runs a second time to read the value, and any failure
                // gives -1.
                if ("" != ExecuteString(strsql, null))
                {
                    id = Convert.ToInt32(ExecuteString(strsql, null)) + 1;
                }
            }
            catch
            {
                id = -1;
            }
            return id;
        }

        /// <summary>
        /// 执行SEQUENCE产生下一个ID，本功能用于Oracle数据库
        /// </summary>
        /// <param name="sequenceName"> SEQUENCE的名字 </param>
        /// <returns></returns>
        public int GetNextId(string sequenceName)
        {
            int id = 1;
            string strsql = "select " + sequenceName + ".Nextval from dual";
            try
            {
                // The query is sent through the shared DbFactory.dbOperate, not this instance, so
                // it uses the configured default connection. Any failure gives -1.
                id = Convert.ToInt32(PlotChart.DbFactory.dbOperate.ExecuteString(strsql, null));
            }
            catch (Exception)
            {
                id = -1;
            }

            return id;
        }

        #endregion
    }
}
