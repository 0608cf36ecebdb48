using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VelteTix;
using Xunit;
using static NetAnalysis.Tests.ChartUtilTests.ChartTestHost;
using static NetAnalysis.Tests.VelteTixTests.VelteTixTestHost;

namespace NetAnalysis.Tests.VelteTixTests
{
    /// <summary>
    /// ImageShow on SpeedPlot's image tab: the images of a table found through T_TABLE_INDEX, under
    /// the file server root its FILESERVER key names (sepcdata in App.config).
    /// </summary>
    [Collection("WinForms")]
    public class ImageShowTests
    {
        [Fact]
        public void ImageTabShowsTheTablesImagesPagesThemAndSavesTheCurrentOne()
        {
            // The shipped fixtures (db/files): 2012-03-07 has images at 00, 06, 12 and 18 h.
            string root = System.Configuration.ConfigurationManager.AppSettings["sepcdata"];
            string newest = Path.Combine(root, "soho", "eit304", "20120307_1800.png");
            string saved = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");

            SpeedPlot plot = new SpeedPlot();
            using (Form form = Show(plot, 1200, 800))
            {
                plot.Init();
                Get<TabControl>(plot, "Ftc_LayOut").SelectedIndex = 1;
                Get<DateTimePicker>(plot, "Tp_Start_Image").Value = new DateTime(2012, 3, 7);
                Get<DateTimePicker>(plot, "Tp_End_Image").Value = new DateTime(2012, 3, 7);
                TreeView tree = Get<TreeView>(plot, "Tr_Tree_Image");
                tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "SOHO EIT 304");

                ImageShow show = Get<ImageShow>(plot, "Is_Image");
                PictureBox pb = Get<PictureBox>(show, "pb");
                Label time = Get<Label>(show, "timeLB");
                // the newest image of the day comes first
                Assert.Equal("201203071800", time.Text);
                Assert.Equal(newest, show.CurImgPath);

                // pointer in the left half: a click turns to the next (older) image
                Cursor.Position = pb.PointToScreen(new Point(10, pb.Height / 2));
                Raise(pb, "OnMouseMove", Mouse(10, pb.Height / 2, 0, MouseButtons.None));
                Raise(pb, "OnClick", EventArgs.Empty);
                Assert.Equal("201203071200", time.Text);
                // in the right half it turns back, and stays at the newest
                Cursor.Position = pb.PointToScreen(new Point(pb.Width - 10, pb.Height / 2));
                Raise(pb, "OnMouseMove", Mouse(pb.Width - 10, pb.Height / 2, 0, MouseButtons.None));
                Raise(Get<PictureBox>(show, "rpb"), "OnClick", EventArgs.Empty);
                Raise(Get<PictureBox>(show, "rpb"), "OnClick", EventArgs.Empty);
                Assert.Equal("201203071800", time.Text);

                Dialogs(() => Get<ToolStripMenuItem>(plot, "Mi_SaveImage").PerformClick(),
                    d =>
                    {
                        SaveFileDialog sfd = Owner<SaveFileDialog>(d);
                        Field<ComboBox>(typeof(FileDialog), sfd, "fileNameComboBox").Text = saved;
                        Field<Button>(typeof(FileDialog), sfd, "openSaveButton").PerformClick();
                    },
                    m => m.Close());
                Assert.Equal(File.ReadAllBytes(newest), File.ReadAllBytes(saved));
            }
            File.Delete(saved);
        }
    }
}
