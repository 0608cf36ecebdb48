using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;



namespace DbRealize
{
  /// <summary>
  /// The provider-independent contract handed out by DbFactory. Except for TranExecuteNonQuery,
  /// each call opens and closes its own connection. TranExecuteNonQuery runs its whole list on one
  /// connection and one transaction, and reports failure as false rather than throwing.
  /// </summary>
  public  interface IDbOperate
    {
        #region 公共方法
      /// <summary>
      /// 执行sql字符串返回数据读取器
      /// </summary>
      /// <param name="sql">命令串</param>
      /// <param name="paraList">参数列表</param>
      /// <returns></returns>
      IDataReader ExecuteReader(string sqlText, System.Data.IDataParameter[] paraList);

      /// <summary>
      /// 执行sql字符串返回数据集
      /// </summary>
      /// <param name="sql">命令串</param>
      /// <param name="paraList">参数列表</param>
      /// <returns></returns>
      DataSet ExecuteDataSet(string sqlText, System.Data.IDataParameter[] paraList);
      
      /// <summary>
      /// 执行sql字符串返回数据表
      /// </summary>
      /// <param name="sql">命令串</param>
      /// <returns></returns>
      DataTable ExecuteDataTable(string sqlText, params System.Data.IDataParameter[] paraList);
      
      /// <summary>
      /// 执行sql字符串返回首行首列的值
      /// </summary>
      /// <param name="sql">命令串</param>
      /// <returns></returns>
      string ExecuteString(string sqlText, params System.Data.IDataParameter[] paraList);
      
      
      /// <summary>
      /// 执行sql字符串返回影响的行数
      /// </summary>
      /// <param name="sql">命令串</param>
      /// <returns></returns>
      int ExecuteNonQuery(string sqlText, params System.Data.IDataParameter[] paraList);

      /// <summary>
      /// 执行sql字符串返回哈西表
      /// </summary>
      /// <param name="sql">命令串</param>
      /// <returns></returns>
      NameValueCollection ExecuteNameValueCollection(string sqlText, System.Data.IDataParameter[] paraList);


      /// <summary>
      /// 执行字符串事务
      /// </summary>
      /// <param name="sqlList">命令串列表</param>
      /// <param name="paraList">相应的参数列表</param>
      /// <returns></returns>
      bool TranExecuteNonQuery(List<string> sqlList, List<IDataParameter[]> paraList);

      /// <summary>
      /// 执行插入操作
      /// </summary>
      /// <param name="tableName"> 表名 </param>
      /// <param name="fieldsName"> 字段名列表</param>
      /// <param name="values"> 值列表</param>
      int DataInsert(string tableName, List<string> fieldsName, List<string> values);
      
      
      /// <summary>
      /// 执行更新记录操作
      /// </summary>
      /// <param name="tableName"> 表名 </param>
      /// <param name="fieldsName"> 字段名列表</param>
      /// <param name="values"> 值列表</param>
      /// <param name="style"> 条件 </param>
      int DataUpdate(string tableName, List<string> fieldsName, List<string> values, List<string> conditions);


      /// <summary>
      /// 执行删除记录操作
      /// </summary>
      /// <param name="tableName"> 表名 </param>
      /// <param name="style"> 条件 </param>
      int DataDelete(string tableName, List<string> conditions);

      /// <summary>
      /// Access和SQLSERVER数据库使用，获取下一个自增字段到的值
      /// </summary>
      /// <param name="tableName"></param>
      /// <param name="idName"></param>
      /// <returns></returns>
      int GetNextId(string tableName, string idName);

      /// <summary>
      /// 执行SEQUENCE产生下一个ID，本功能用于Oracle数据库
      /// </summary>
      /// <param name="sequenceName"> SEQUENCE的名字 </param>
      /// <returns></returns>
      int GetNextId(string sequenceName);

      /// <summary>
      /// Oracle only. Writes the LOB in column 0 of the first row to filePath and replaces any
      /// existing file. With no rows, the file is left alone. The implementation uses OracleClient
      /// whatever provider was chosen.
      /// </summary>
      void OracleExecuteReaderToFile(string sqlText, string filePath);

        #endregion
    }
}
