using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace PlotChart
{
    /// <summary>
    /// 配置数据: reads the rows one Data entry of a chart's DataConfig describes, for SpeedPlot's
    /// chart (DrawChart.DataLoader). Type 'Table' names a T_TABLE_INDEX index; Type 'Sql' holds
    /// its SQL in Content, index names written between “ and ” as in SetData. Either way the rows
    /// are those whose X field lies in BeginTime..EndTime, compared in the X field's Format, in
    /// time order; the connection is the app setting the index row's DB_NAME names.
    /// </summary>
    public static class ConfigData
    {
        public static DataTable Load(XElement data)
        {
            DataTable tableIndex = DbFactory.GetOperator(DbType.Oracle, ConfigurationManager.AppSettings["usesmdb"]).ExecuteDataTable("SELECT * FROM T_TABLE_INDEX T");
            XElement xField = data.Elements("Field").First(el => el.Attribute("Axis").Value.Trim().ToLower() == "x");
            string xName = xField.Attribute("Name").Value;
            string format = xField.Attribute("Format").Value;
            string connKey = "";
            string source;
            if (data.Attribute("Type").Value.ToLower() == "sql")
            {
                StringBuilder sb = new StringBuilder();
                string[] parts = data.Element("Content").Value.Replace("‘", "'").Replace("’", "'").Trim().Split('“', '”');
                for (int i = 0; i < parts.Length; i++)
                {
                    sb.Append(" " + (i % 2 == 0 ? parts[i] : TableOf(tableIndex, parts[i], ref connKey)) + " ");
                }
                source = "(" + sb + ")";
            }
            else
            {
                string fields = string.Join(",", data.Elements("Field").Select(el => el.Attribute("Name").Value));
                source = "(SELECT " + fields + " FROM " + TableOf(tableIndex, data.Attribute("Table").Value, ref connKey) + ")";
            }
            string sql = "SELECT * FROM " + source + " T WHERE " + xName + " >= :BEGINTIME AND " + xName + " <= :ENDTIME ORDER BY " + xName;
            IDataParameter[] paras =
            {
                new OracleParameter("BEGINTIME", ChartUtil.DrawChart.GetStartByTimeRange(data.Attribute("BeginTime").Value).Value.ToString(format)),
                new OracleParameter("ENDTIME", ChartUtil.DrawChart.GetStartByTimeRange(data.Attribute("EndTime").Value).Value.ToString(format))
            };
            return DbFactory.GetOperator(DbType.Oracle, ConfigurationManager.AppSettings[connKey]).ExecuteDataTable(sql, paras);
        }

        /// <summary>
        /// The table of an index name (spaces dropped, upper case) and, in connKey, the app
        /// setting of its database. An unknown index name throws.
        /// </summary>
        static string TableOf(DataTable tableIndex, string indexName, ref string connKey)
        {
            DataRow row = tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper().Replace("'", "''") + "'")[0];
            connKey = row["DB_NAME"].ToString();
            return row["TABLE_NAME"].ToString();
        }
    }
}
