/*
 * Lists the providers DbFactory can build. ORACLE and OraOdp are aliases equal to Oracle.
 */
namespace PlotChart
{
    /// <summary>
    /// 数据库对象
    /// </summary>
    public enum DbType
    {
        Sql,
        Odbc,
        OleDb,
        Oracle,
        ORACLE = Oracle,
        OraOdp = Oracle
    }
}
