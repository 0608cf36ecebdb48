using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DataViewClient;
using Xunit;

namespace NetAnalysis.Tests.DataView
{
    /// <summary>
    /// The drawing software's jobs through MainForm as FormsHost's dataview mode joins it, on the
    /// seeded March 2012 data (hourly ACE solar wind; -9999.9 marks a missing hour).
    /// </summary>
    [Collection("WinForms")]
    public class DrawingSoftwareTests
    {
        [Fact]
        public void CatalogueFillsTheDataTree()
        {
            using (DataViewHost h = new DataViewHost())
            {
                TreeNode speed = h.Node("Speed (km/s)");
                Assert.Equal(3, speed.Level);
                Assert.Equal("ACE_SWEPAM_1H", speed.Parent.Text.Trim());
                Assert.Equal("ACE", speed.Parent.Parent.Text.Trim());
                Assert.Equal("Solar wind", speed.Parent.Parent.Parent.Text.Trim());
                DataRow row = (DataRow)speed.Tag;
                Assert.Equal("ACE.SWEPAM.SPEED.1H", row["DataCode"]);
                // The catalogue's time code becomes a .NET pattern.
                Assert.Equal("yyyy-MM-dd HH:mm", row["TimeFormat"]);
                Assert.Equal(new[] { "mi_load_data", "mi_edit_data" }, speed.ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Name));
                // Groups arrive with "None" fields: stored as empty, and given no data menu.
                TreeNode group = h.Node("ACE_SWEPAM_1H");
                Assert.Equal("", ((DataRow)group.Tag)["DataCode"]);
                Assert.Null(group.ContextMenu);
                // Image tables ("path" rows) stay out of the data tree, and so does a group left empty.
                Assert.DoesNotContain(DataViewHost.All(h.Tree.Nodes), n => n.Text.Trim() == "SOHO EIT 304" || n.Text.Trim() == "Solar images");
            }
        }

        [Fact]
        public void CheckedSeriesArePlottedForTheDateRangeInTheirTemplatesAreas()
        {
            // The template is chosen by the name of the series' level-2 node, its product:
            // ACE_SWEPAM_1H.xml holds an area and series for Speed. GFZ_KP_3H has no template, so
            // Kp gets XmlTempletes' series in an area named after the product.
            using (DataViewHost h = new DataViewHost())
            {
                h.Plot("2012-03-07", "2012-03-08", "Speed (km/s)", "Kp");
                DrawChartNames(h, out string[] series, out string[] areas);
                Assert.Equal(new[] { "Speed (km/s)", "Kp" }, series);
                Assert.Equal(new[] { "ACE_SWEPAM_1H_A1", "GFZ_KP_3H_A1" }, areas);
                Assert.Equal("GFZ_KP_3H_A1", h.Main.fgchart.Series["Kp"].ChartArea);
                Series speed = h.Main.fgchart.Series["Speed (km/s)"];
                Assert.Equal("ACE_SWEPAM_1H_A1", speed.ChartArea);
                Assert.Equal(Color.FromArgb(200, 80, 0).ToArgb(), speed.Color.ToArgb());
                DateTime day = new DateTime(2012, 3, 7);
                // the two days asked for, hourly, and not the day after
                Assert.Equal(48, speed.Points.Count);
                Assert.All(speed.Points, p => Assert.InRange(DateTime.FromOADate(p.XValue), day, day.AddDays(2).AddMinutes(-1)));
                // 16:00 is the missing hour: a gap, not -9999.9.
                DataPoint missing = speed.Points.Single(p => DateTime.FromOADate(p.XValue) == day.AddHours(16));
                Assert.True(missing.IsEmpty || double.IsNaN(missing.YValues[0]));
                Assert.DoesNotContain(speed.Points, p => p.YValues[0] == -9999.9);
                Assert.Equal(367.2, speed.Points.Single(p => DateTime.FromOADate(p.XValue) == day).YValues[0], 3);
            }
        }

        [Fact]
        public void DailySeriesKeepTheirRangeWhenQueriedAgain()
        {
            // Daily series show one day less than they ask for; asking again asks for the same days.
            using (DataViewHost h = new DataViewHost())
            {
                h.Plot("2012-03-01", "2012-03-08", "Ap (SWPC)");
                Series ap = h.Main.fgchart.Series["Ap (SWPC)"];
                Assert.Equal(8, ap.Points.Count);
                h.Main.selectData_btn_Click(null, null, h.Tree);
                System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)typeof(MainForm).GetField("m_bwDatasList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(h.Main);
                DataViewHost.Until(() => !worker.IsBusy, "the second query");
                Assert.Equal(8, h.Main.fgchart.Series["Ap (SWPC)"].Points.Count);
            }
        }

        [Fact]
        public void CleanRemovesTheSeriesAndTheChecks()
        {
            using (DataViewHost h = new DataViewHost())
            {
                h.Plot("2012-03-07", "2012-03-07", "Speed (km/s)");
                h.Main.cancelSelected_btn_Click(null, null);
                Assert.Empty(h.Main.fgchart.Series);
                Assert.Empty(h.Main.fgchart.Areas);
                Assert.DoesNotContain(DataViewHost.All(h.Tree.Nodes), n => n.Checked);
            }
        }

        [Fact]
        public void ChangePixelSizesTheChart()
        {
            using (DataViewHost h = new DataViewHost())
            {
                Control chart = h.Main.fgchart;
                h.Main.changePixel("400*300");
                Assert.Equal(DockStyle.None, chart.Dock);
                Assert.Equal(new Size(400, 300), chart.Size);
                Assert.Equal((chart.Parent.Width - 400) / 2, chart.Left);
                // Bad text changes nothing; "Auto" fills the panel again.
                h.Main.changePixel("400x300");
                Assert.Equal(new Size(400, 300), chart.Size);
                h.Main.changePixel("Auto");
                Application.DoEvents();
                Assert.Equal(DockStyle.Fill, chart.Dock);
                Assert.Equal(chart.Parent.ClientSize, chart.Size);
            }
        }

        [Fact]
        public void SaveImageWritesTheChartPicture()
        {
            using (DataViewHost h = new DataViewHost())
            {
                h.Plot("2012-03-07", "2012-03-07", "Speed (km/s)");
                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
                DataViewHost.Answer<VelteTix.ImageInfo>(() => h.Main.saveImage_Drawing(), f =>
                {
                    DataViewHost.Child(f, "Tb_Path").Text = file;
                    ((Button)DataViewHost.Child(f, "Bt_Save")).PerformClick();
                });
                Assert.True(File.Exists(file));
                using (Bitmap b = new Bitmap(file))
                {
                    Assert.Equal(h.Main.fgchart.Size, b.Size);
                    // the speed line is drawn in its series colour
                    Assert.True(NetAnalysis.Tests.ChartUtilTests.ChartTestHost.Count(b, h.Main.fgchart.Series["Speed (km/s)"].Color) > 50);
                }
                File.Delete(file);
            }
        }

        [Fact]
        public void SeriesDataLoadedFromATextFileAndEdited()
        {
            using (DataViewHost h = new DataViewHost())
            {
                h.Plot("2012-03-07", "2012-03-07", "Speed (km/s)");
                TreeNode node = h.Node("Speed (km/s)");
                Series speed = h.Main.fgchart.Series["Speed (km/s)"];
                // A right-click on a plotted series enables its data menu.
                h.Tree.SelectedNode = node;
                Point at = new Point(node.Bounds.X + 5, node.Bounds.Y + 5);
                DataViewHost.Raise(h.Tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, at.X, at.Y, 0));
                Assert.True(node.ContextMenu.MenuItems["mi_load_data"].Enabled);
                Assert.True(node.ContextMenu.MenuItems["mi_edit_data"].Enabled);

                string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
                File.WriteAllLines(file, new[] { "time,speed", "2012-03-07 00:00:00,400", "2012-03-07 01:00:00,450.5", "2012-03-07 02:00:00,x", "2012-03-07 03:00:00,500" });
                DataViewHost.Answer<Form>(() => node.ContextMenu.MenuItems["mi_load_data"].PerformClick(), f => AnswerFileDialog(f, file), f => f.Text == "Choose the file");
                File.Delete(file);
                // The header and the line with no number are skipped.
                Assert.Equal(new[] { 400, 450.5, 500 }, speed.Points.Select(p => p.YValues[0]));

                DataViewHost.Answer<DataWindow>(() => node.ContextMenu.MenuItems["mi_edit_data"].PerformClick(), f =>
                {
                    DataGridView grid = (DataGridView)DataViewHost.Child(f, "data_dgv");
                    Assert.Equal(3, grid.Rows.Count);
                    grid.Rows[1].Cells[1].Value = "425";
                    ((Button)DataViewHost.Child(f, "save_btn")).PerformClick();
                });
                Assert.Equal(new[] { 400, 425.0, 500 }, speed.Points.Select(p => p.YValues[0]));
            }
        }

        /// <summary>
        /// Answers the open-file dialog (under Mono a form of its own: the file-name box is its editable
        /// combo box) with a file name.
        /// </summary>
        static void AnswerFileDialog(Form f, string file)
        {
            Control name = AllControls(f).First(c => c is ComboBox && c.Visible && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = file;
            Button open = AllControls(f).OfType<Button>().First(b => b.Text.Contains("Open") || b.Text.Contains("OK"));
            open.PerformClick();
        }

        static System.Collections.Generic.IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (Control y in AllControls(x)) yield return y;
            }
        }

        static void DrawChartNames(DataViewHost h, out string[] series, out string[] areas)
        {
            series = h.Main.fgchart.Series.Cast<Series>().Select(s => s.Name).ToArray();
            areas = h.Main.fgchart.Areas.Cast<ChartArea>().Select(a => a.Name).ToArray();
        }
    }
}
