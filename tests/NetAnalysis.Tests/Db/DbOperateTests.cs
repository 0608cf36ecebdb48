/*
 * Exercises the Oracle-backed IDbOperate in two forms: the default DbFactory.dbOperate, and one
 * built by DbFactory.GetOperator from the appSettings connection string. The tests cover
 * parameterised reads, sequence numbers, a BLOB insert exported back to a file, and
 * multi-statement transactions. Each test first deletes the rows with its own fixed chart id (9001
 * or 9002). This keeps a row left by an interrupted run from breaking the insert count or the
 * COUNT(*) checks. The transaction calls pair each SQL string with the parameter array at the same
 * index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using DbRealize;
using PlotChart;
using Xunit;

namespace NetAnalysis.Tests.Db
{
    /// <summary>
    /// The DB layer (DbFactory / IDbOperate) on the seeded database that stubs/db/start-db.sh
    /// starts; the connection strings come from the test assembly's App.config.
    /// </summary>
    public class DbOperateTests
    {
        /// <summary>
        /// Read once from the "sepcdb" appSettings key; only the transaction test uses it, to build
        /// its own Oracle operator.
        /// </summary>
        static readonly string Conn = System.Configuration.ConfigurationManager.AppSettings["sepcdb"];

        [Fact]
        public void DefaultOperatorReadsWritesPagesAndSavesBlob()
        {
            IDbOperate db = DbFactory.dbOperate;
            // Clearing chart 9001 first means the insert below can assert exactly one affected row
            // even after a failed earlier run.
            db.ExecuteNonQuery("DELETE FROM net_t_chart_style WHERE chartid = 9001");

            // The placeholder is written :NAME in the SQL, but the OracleParameter is named
            // without the colon.
            DataTable index = db.ExecuteDataTable("SELECT * FROM T_TABLE_INDEX T WHERE T.INDEX_NAME = :NAME", new OracleParameter("NAME", "ACE_SWEPAM"));
            Assert.Equal("t_ace_swepam_1h", index.Rows[0]["TABLE_NAME"]);
            Assert.Equal("sepcdb", index.Rows[0]["DB_NAME"]);

            // The second call must return exactly id + 1. This holds only while nothing else draws
            // from s_chart_style between the two calls and the sequence steps by one.
            int id = db.GetNextId("s_chart_style");
            Assert.Equal(id + 1, db.GetNextId("s_chart_style"));

            // The bytes include 0 and 255, so the round trip below checks raw binary content
            // rather than text.
            byte[] icon = { 0x89, 0x50, 0x4E, 0x47, 0, 1, 2, 255 };
            int n = db.ExecuteNonQuery(" INSERT INTO net_t_chart_style (CHARTID, STYLEXML, CHARTNAME, MEDIATYPE, ICONSOURCE) VALUES ('9001', :XMLPARA, :CHARTNAMEPARA, 'chart', :ICONPARA)",
                new IDataParameter[] { new OracleParameter("XMLPARA", "<Chart/>"), new OracleParameter("CHARTNAMEPARA", "Kp"), new OracleParameter("ICONPARA", icon) });
            Assert.Equal(1, n);
            Assert.Equal("<Chart/>", db.ExecuteString("SELECT T.STYLEXML FROM net_t_chart_style T WHERE T.CHARTID=:CHARTID", new OracleParameter("CHARTID", "9001")));

            // Pre-filling the target with 21 bytes of text makes the equality check also prove
            // that the export replaces the file. If the 8 icon bytes were written over the start
            // of it, the file would still be 21 bytes long.
            string file = Path.Combine(Path.GetTempPath(), "icon9001.png");
            File.WriteAllText(file, "an older, longer file");
            db.OracleExecuteReaderToFile("select iconsource from net_t_chart_style where chartid = 9001", file);
            Assert.Equal(icon, File.ReadAllBytes(file));

            db.ExecuteNonQuery("DELETE FROM net_t_chart_style WHERE chartid = 9001");
        }

        [Fact]
        public void FailingTransactionRollsBackEarlierStatements()
        {
            IDbOperate db = DbFactory.GetOperator(PlotChart.DbType.Oracle, Conn);
            db.ExecuteNonQuery("DELETE FROM net_t_chart_data_config WHERE chartid = 9002");
            var sqls = new List<string>
            {
                "INSERT INTO net_t_chart_data_config (seriesid, chartid, seriesname) VALUES (s_chart_data_config.Nextval, 9002, :SERIESNAME)",
                "INSERT INTO net_t_chart_data_config (seriesid, chartid, nosuchcolumn) VALUES (s_chart_data_config.Nextval, 9002, 'x')"
            };
            // The null second entry stands for a statement with no parameters; the list must stay
            // the same length as sqls.
            var paras = new List<IDataParameter[]> { new IDataParameter[] { new OracleParameter("SERIESNAME", "Series1") }, null };

            // The second statement names a column that does not exist, so the batch fails. A count
            // of 0 afterwards shows that the first, valid insert was rolled back too.
            Assert.False(db.TranExecuteNonQuery(sqls, paras));
            Assert.Equal("0", db.ExecuteString("SELECT COUNT(*) FROM net_t_chart_data_config WHERE chartid = 9002"));

            // Removing index 1 from both lists keeps each statement aligned with its parameters;
            // the single insert then commits.
            sqls.RemoveAt(1);
            paras.RemoveAt(1);
            Assert.True(db.TranExecuteNonQuery(sqls, paras));
            Assert.Equal("Series1", db.ExecuteString("SELECT seriesname FROM net_t_chart_data_config WHERE chartid = 9002"));

            // ChartConfigPage's save starts with Oracle's DELETE through a table alias.
            Assert.True(db.TranExecuteNonQuery(new List<string> { "DELETE FROM net_t_chart_data_config T WHERE T.CHARTID='9002'" }, new List<IDataParameter[]> { null }));
            // The count back at 0 shows the aliased DELETE worked, and it also leaves chart 9002
            // empty for the next run.
            Assert.Equal("0", db.ExecuteString("SELECT COUNT(*) FROM net_t_chart_data_config WHERE chartid = 9002"));
        }
    }
}
