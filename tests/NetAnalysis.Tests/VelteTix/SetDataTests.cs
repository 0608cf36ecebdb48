/*
 * Drives SpeedPlot's SQL dialog in two ways. The first test opens it from the plot's menu, tries a
 * query, marks its time column as the X axis with a date format, and saves; it then checks the Sql
 * Data entry written into the plot's AppChartXml. The second builds SetData directly over a bare
 * chart XML and calls its private RunSql by reflection, reading the result from the dtData field.
 * It checks how quoted index names are rewritten before the query runs.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using VelteTix;
using Xunit;
using static NetAnalysis.Tests.ChartUtilTests.ChartTestHost;
using static NetAnalysis.Tests.VelteTixTests.VelteTixTestHost;

namespace NetAnalysis.Tests.VelteTixTests
{
    /// <summary>
    /// SetData, SpeedPlot's SQL... dialog: SQL whose table names are T_TABLE_INDEX index names
    /// written between “ and ”, tried on the database, saved as a Data entry of the chart XML.
    /// </summary>
    [Collection("WinForms")]
    public class SetDataTests
    {
        [Fact]
        public void SqlDialogTriesTheQueryAndSavesItAsASqlDataEntry()
        {
            SpeedPlot plot = new SpeedPlot();
            using (Form form = Show(plot, 1200, 800))
            {
                plot.Init();
                // The second lambda opens the dialog from the plot's menu; the first lambda works
                // inside the opened dialog.
                Dialog(d =>
                {
                    Find<TextBox>(d, "Tb_Note").Text = "快速太阳风";
                    Find<RichTextBox>(d, "Tb_SqlContent").Text = "select tm, speed from “ace_swepam” where speed > 600";
                    // Bt_Add runs the query, and the grid lists one row per result column. The
                    // names are lower-cased before comparing because Oracle reports unquoted
                    // column names in upper case.
                    Find<Button>(d, "Bt_Add").PerformClick();
                    DataGridView grid = Find<DataGridView>(d, "Gv_Colunm");
                    Assert.Equal(new[] { "tm", "speed" }, grid.Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells[0].Value).ToLower()));
                    // Cell 1 marks the tm row as the X axis and cell 2 gives its date format. The
                    // unmarked speed row is saved as Y with the Double format, as the check on the
                    // Field elements shows.
                    grid.Rows[0].Cells[1].Value = true;
                    grid.Rows[0].Cells[2].Value = "yyyyMMddHHmm";
                    // Saving shows a message box, which is closed so the dialog can go on.
                    Dialog(m => m.Close(), () => Find<Button>(d, "Bt_Save").PerformClick());
                    Assert.Equal("快速太阳风", Find<ListBox>(d, "Lb_Datas").Items.Cast<object>().Single().ToString());
                    Find<Button>(d, "Bt_Close").PerformClick();
                }, () => Get<ToolStripMenuItem>(plot, "Mi_AddSql").PerformClick());

                XElement data = Get<XElement>(plot, "AppChartXml").Element("DataConfig").Element("Datas").Elements("Data").Single();
                Assert.Equal("Sql", data.Attribute("Type").Value);
                Assert.Equal("select tm, speed from “ace_swepam” where speed > 600", data.Element("Content").Value);
                Assert.Equal(new[] { "tm:X:yyyyMMddHHmm", "speed:Y:Double" }, data.Elements("Field").Select(f => f.Attribute("Name").Value.ToLower() + ":" + f.Attribute("Axis").Value + ":" + f.Attribute("Format").Value));
            }
        }

        [Fact]
        public void IndexNamesBetweenChineseQuotesBecomeTheirTables()
        {
            SetData dialog = new SetData(XElement.Parse("<Chart><DataConfig><Datas/></DataConfig></Chart>"), "2012-03-06 00:00", "2012-03-12 00:00");
            using (dialog)
            {
                // RunSql leaves its result in dtData. A query that fails leaves it null, which the
                // last assertion relies on.
                Func<string, DataTable> run = sql => { Call(dialog, "RunSql", sql); return Get<DataTable>(dialog, "dtData"); };
                // spaces and case do not matter; Chinese single quotes become SQL quotes
                Assert.Equal(8.0, Convert.ToDouble(run("select kp from “ k p ” where tm = ‘201203090000’").Rows[0][0]));
                // two index names in one query
                Assert.Equal(1, run("select k.kp, a.speed from “KP” k, “ACE_SWEPAM” a where k.tm = a.tm and k.tm = '201203090000'").Rows.Count);
                // an unknown index name is dropped, so the query fails
                Assert.Null(run("select * from “NO_SUCH_INDEX”"));
            }
        }
    }
}
