/*
 * Drives SpeedPlot over the 6–12 March 2012 data. Open shows the plot, calls Init, and then sets
 * the query period. Field finds a field node under its table node in Tv_Tree. The tests tick
 * fields to build areas and series, reload by time and whole days, and use the edit menus and
 * double-clicks to change styles. They also save the chart XML, image and EMF, and edit the data
 * configuration stored in ZJY_CHART. That last test restores the stored content in a finally
 * block.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using ChartUtil;
using VelteTix;
using Xunit;
using static NetAnalysis.Tests.ChartUtilTests.ChartTestHost;
using static NetAnalysis.Tests.VelteTixTests.VelteTixTestHost;

namespace NetAnalysis.Tests.VelteTixTests
{
    /// <summary>
    /// SpeedPlot hosted as KyChart hosts it (new SpeedPlot, Init), on the seeded database
    /// (stubs/db/start-db.sh): 6-12 March 2012.
    /// </summary>
    [Collection("WinForms")]
    public class SpeedPlotTests
    {
        /// <summary>
        /// The plot is shown on a form before Init is called. The start and end pickers are set
        /// only after Init, so every test starts from the same period.
        /// </summary>
        static SpeedPlot Open(out Form form)
        {
            SpeedPlot plot = new SpeedPlot();
            form = Show(plot, 1200, 800);
            plot.Init();
            Get<DateTimePicker>(plot, "Tp_Start").Value = new DateTime(2012, 3, 6);
            Get<DateTimePicker>(plot, "Tp_End").Value = new DateTime(2012, 3, 12);
            return plot;
        }

        static TreeNode Field(SpeedPlot plot, string table, string field)
        {
            TreeView tree = Get<TreeView>(plot, "Tv_Tree");
            // Single fails the test if a table or field text is missing or appears twice in the
            // tree.
            return tree.Nodes.Cast<TreeNode>().Single(n => n.Text == table).Nodes.Cast<TreeNode>().Single(n => n.Text == field);
        }

        [Fact]
        public void TickingFieldsPlotsTheirDataAndQueryByTimeReloads()
        {
            Form form;
            SpeedPlot plot = Open(out form);
            using (form)
            {
                TreeView tree = Get<TreeView>(plot, "Tv_Tree");
                Assert.Equal(new[] { "ACE太阳风", "GOES质子通量", "Kp指数" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                DrawChart chart = Get<DrawChart>(plot, "velteTix");

                // Two fields of one table go to separate areas, but they share one Data entry
                // whose fields are tm, speed and density.
                Field(plot, "ACE太阳风", "太阳风速度").Checked = true;
                Field(plot, "ACE太阳风", "质子密度").Checked = true;
                // Ticking child fields also checks their table node.
                Assert.True(tree.Nodes[0].Checked);
                Assert.Equal(new[] { "Area1", "Area2" }, chart.Areas.Select(a => a.Name));
                Series speed = chart.Series["Series1"];
                Assert.Equal("Area1", speed.ChartArea);
                // 144 hourly points are 6 days × 24, from 6 March 00:00 up to the 12 March end.
                Assert.Equal(144, speed.Points.Count);
                Assert.Equal(new DateTime(2012, 3, 6).ToOADate(), speed.Points.First().XValue, 6);
                Assert.Equal(387.7, speed.Points.First().YValues[0], 3);
                XElement data = chart.ChartXML.Element("DataConfig").Element("Datas").Elements("Data").Single();
                Assert.Equal("ACE_SWEPAM", data.Attribute("Table").Value);
                Assert.Equal(new[] { "tm", "speed", "density" }, data.Elements("Field").Select(el => el.Attribute("Name").Value));

                Get<DateTimePicker>(plot, "Tp_Start").Value = new DateTime(2012, 3, 9);
                Get<ImgButton>(plot, "Query_Btn").PerformClick();
                // With the start moved to 9 March, 3 days × 24 gives 72 points.
                Assert.Equal(72, chart.Series["Series1"].Points.Count);
                Assert.Equal(new DateTime(2012, 3, 9).ToOADate(), chart.Series["Series2"].Points.First().XValue, 6);
                // whole days: the x axis is widened to the midnights around the period
                Get<DateTimePicker>(plot, "Tp_Start").Value = new DateTime(2012, 3, 9, 6, 0, 0);
                Get<CheckBox>(plot, "holeDayCB").Checked = true;
                // A start at 06:00 drops the six hours 00:00–05:00, so 72 − 6 = 66 points. The
                // axis is still widened to midnight on 9 and 12 March.
                Assert.Equal(66, chart.Series["Series1"].Points.Count);
                Assert.Equal(new DateTime(2012, 3, 9).ToOADate(), chart.Areas["Area1"].AxisX.Minimum);
                Assert.Equal(new DateTime(2012, 3, 12).ToOADate(), chart.Areas["Area1"].AxisX.Maximum);

                // Unticking the density field removes its area, leaving only Area1.
                Field(plot, "ACE太阳风", "质子密度").Checked = false;
                Assert.Equal(new[] { "Area1" }, chart.Areas.Select(a => a.Name));
            }
        }

        [Fact]
        public void EditMenuAddsAreasAndSeriesAndDoubleClickEditsColourAndYAxis()
        {
            Form form;
            SpeedPlot plot = Open(out form);
            using (form)
            {
                DrawChart chart = Get<DrawChart>(plot, "velteTix");
                Field(plot, "Kp指数", "Kp指数").Checked = true;
                // Mi_AddArea adds an area with a linear Y axis and Mi_AddLogArea one with a
                // logarithmic Y axis, both after Kp's Area1.
                Get<ToolStripMenuItem>(plot, "Mi_AddArea").PerformClick();
                Get<ToolStripMenuItem>(plot, "Mi_AddLogArea").PerformClick();
                Assert.Equal(new[] { "Area1", "Area2", "Area3" }, chart.Areas.Select(a => a.Name));
                Assert.False(chart.Areas["Area2"].AxisY.IsLogarithmic);
                Assert.True(chart.Areas["Area3"].AxisY.IsLogarithmic);

                // add a point series to area 2, answering the InputDialog
                Dialog(d => { Find<TextBox>(d, "Tb_Input").Text = "2"; Find<Button>(d, "Bt_Confirm").PerformClick(); }, () => Get<ToolStripMenuItem>(plot, "Mi_AddPointSerie").PerformClick());
                Assert.Equal(SeriesChartType.Point, chart.Series["Series2"].ChartType);
                Assert.Equal("Area2", chart.Series["Series2"].ChartArea);
                // Kp is drawn as columns, while the series added through the menu is drawn as
                // points.
                Assert.Equal(SeriesChartType.Column, chart.Series["Series1"].ChartType);

                // double-click on a Kp bar: the colour dialog's choice goes to the series
                form.Refresh();
                // The form is repainted first, so that Where can hit-test the chart as currently
                // laid out to find a screen point on a Kp bar.
                Point bar = Where(chart, h => h.Series == chart.Series["Series1"]);
                Dialog(d => { Owner<ColorDialog>(d).Color = Color.FromArgb(255, 10, 20, 30); Ok(d); }, () => DoubleClick(chart, bar));
                Assert.Equal(Color.FromArgb(255, 10, 20, 30), chart.Series["Series1"].Color);

                // double-click on area 1's Y axis: font size, minimum and maximum
                form.Refresh();
                // Picks a point on Area1's Y axis, distinguishing it from the other areas' axes by
                // comparing ChartArea.
                Point axis = Where(chart, h => h.Axis != null && h.Axis.AxisName == AxisName.Y && h.ChartArea == chart.Areas["Area1"]);
                Dialog(d =>
                {
                    Find<TextBox>(d, "Tb_Size").Text = "11";
                    Find<TextBox>(d, "Tb_Min").Text = "1";
                    Find<TextBox>(d, "Tb_Max").Text = "8";
                    // The axis dialog has exactly one button, so Single finds the confirm button
                    // without its name.
                    d.Controls.OfType<Button>().Single().PerformClick();
                }, () => DoubleClick(chart, axis));
                Assert.Equal(1, chart.Areas["Area1"].AxisY.Minimum);
                Assert.Equal(8, chart.Areas["Area1"].AxisY.Maximum);
                // After Area1's Y axis is edited, the test checks the font size of 11 on Area3's
                // X-axis labels.
                Assert.Equal(11f, chart.Areas["Area3"].AxisX.LabelStyle.Font.Size);
            }
        }

        [Fact]
        public void SavesChartXmlAndImageAndInsertsWordWithEmfAndDataXml()
        {
            Form form;
            SpeedPlot plot = Open(out form);
            // A fresh directory named by a GUID keeps saved files from earlier runs out of the
            // checks.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (form)
            {
                Field(plot, "GOES质子通量", "质子通量>10MeV").Checked = true;

                // Mi_SaveXml asks for a folder and writes AppChartXml.xml into it; the saved Data
                // entry names the GOES_PROTON table.
                Dialog(d => { Owner<FolderBrowserDialog>(d).SelectedPath = dir; Ok(d); }, () => Get<ToolStripMenuItem>(plot, "Mi_SaveXml").PerformClick());
                XElement saved = XElement.Load(Path.Combine(dir, "AppChartXml.xml"));
                Assert.Equal("GOES_PROTON", saved.Element("DataConfig").Element("Datas").Element("Data").Attribute("Table").Value);

                string png = Path.Combine(dir, "chart.png");
                Dialog(d => { Find<TextBox>(d, "Tb_Path").Text = png; Find<Button>(d, "Bt_Save").PerformClick(); }, () => Get<ToolStripMenuItem>(plot, "Mi_SaveImage").PerformClick());
                using (Bitmap b = new Bitmap(png))
                    Assert.True(Count(b, Color.FromArgb(220, 0, 0)) > 50);

                object inserted = null;
                // The InsertWord handler receives the EMF file's path as its sender, and the test
                // keeps it for the checks below.
                plot.InsertWord += (s, e) => inserted = s;
                Dialog(d => Find<Button>(d, "Bt_Save").PerformClick(), () => Get<ToolStripMenuItem>(plot, "Mi_InsertWord").PerformClick());
                string emf = (string)inserted;
                Assert.EndsWith(".emf", emf);
                Assert.True(new FileInfo(emf).Length > 0);
                // DataXml carries the same GOES_PROTON Data entry as the saved chart XML.
                Assert.Equal("GOES_PROTON", plot.DataXml.Element("DataConfig").Element("Datas").Element("Data").Attribute("Table").Value);
                File.Delete(emf);
            }
            // The directory is removed only after the form is disposed.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void DataDialogSavesTheDataConfigurationAndTheTreesAreRebuilt()
        {
            const string select = "SELECT T.CONTENT FROM ZJY_CHART T WHERE T.TYPE='数据配置'";
            // The stored data configuration is kept so the finally block can put it back after the
            // test edits it.
            string original = PlotChart.DbFactory.dbOperate.ExecuteString(select);
            Form form;
            SpeedPlot plot = Open(out form);
            try
            {
                using (form)
                {
                    DrawChart chart = Get<DrawChart>(plot, "velteTix");
                    Field(plot, "ACE太阳风", "太阳风速度").Checked = true;
                    Assert.Single(chart.Areas);
                    System.Collections.IDictionary notes = Get<System.Collections.IDictionary>(chart, "areaNotes");
                    // After one field is ticked there is one area, while the private areaNotes
                    // dictionary holds two entries.
                    Assert.Equal(2, notes.Count);
                    Dialog(d =>
                    {
                        TextBox xml = Find<TextBox>(d, "Tb_Xml");
                        Assert.Contains("Name=\"ACE_SWEPAM\"", xml.Text);
                        // Renames the Kp table's note in the XML text. Bt_Save writes it to
                        // ZJY_CHART, and the message box it shows is closed.
                        xml.Text = xml.Text.Replace("Note=\"Kp指数\">", "Note=\"Kp指数(3h)\">");
                        Dialog(m => m.Close(), () => Find<Button>(d, "Bt_Save").PerformClick());
                        Find<Button>(d, "Bt_Close").PerformClick();
                    }, () => Get<ToolStripMenuItem>(plot, "Mi_DataConfig").PerformClick());
                    // Saving the data configuration clears the chart's areas and notes and
                    // rebuilds the tree with the renamed table.
                    Assert.Empty(chart.Areas);
                    Assert.Empty(notes);
                    Assert.Equal(new[] { "ACE太阳风", "GOES质子通量", "Kp指数(3h)" }, Get<TreeView>(plot, "Tv_Tree").Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Contains("Kp指数(3h)", PlotChart.DbFactory.dbOperate.ExecuteString(select));
                }
            }
            finally
            {
                // Writes the original content back even when an assertion failed, so the other
                // SpeedPlot tests see the usual tree.
                PlotChart.DbFactory.dbOperate.ExecuteNonQuery("UPDATE ZJY_CHART SET CONTENT=:CONTENT WHERE TYPE='数据配置'", new System.Data.OracleClient.OracleParameter("CONTENT", original));
            }
        }
    }
}
