/*
 * Dialog that writes the given DrawChart to an image file. The path box starts with the caller's
 * path, and Browse can replace it from a save dialog filtered to the six extensions. Save hands
 * the trimmed path to chart.SavePicture and then closes with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ChartUtil;

namespace VelteTix
{
    /// <summary>
    /// 图片信息: saves the chart's picture to a file (bmp, jpg, emf, png, gif or tif: the forms
    /// DrawChart.SavePicture writes, chosen by the extension). SpeedPlot passes "" to let the
    /// user choose the file, or an .emf path to have the chart written there.
    /// </summary>
    public class ImageInfo : Form
    {
        private DrawChart chart;
        private TextBox Tb_Path;
        private Button Bt_Browse;
        private Button Bt_Save;

        public ImageInfo(DrawChart chart, string path)
        {
            this.chart = chart;
            Text = "保存图片";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(430, 80);

            Label label = new Label() { Text = "文件：", Location = new Point(10, 14), AutoSize = true };
            Tb_Path = new TextBox() { Name = "Tb_Path", Text = path, Location = new Point(55, 10), Size = new Size(280, 21) };
            Bt_Browse = new Button() { Name = "Bt_Browse", Text = "浏览...", Location = new Point(345, 9), Size = new Size(75, 23) };
            Bt_Save = new Button() { Name = "Bt_Save", Text = "保存", Location = new Point(345, 45), Size = new Size(75, 23) };
            Bt_Browse.Click += new EventHandler(Bt_Browse_Click);
            Bt_Save.Click += new EventHandler(Bt_Save_Click);
            Controls.Add(label);
            Controls.Add(Tb_Path);
            Controls.Add(Bt_Browse);
            Controls.Add(Bt_Save);
            // AcceptButton makes Enter in the path box run the same check and save as clicking
            // Save.
            AcceptButton = Bt_Save;
        }

        private void Bt_Browse_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|EMF (*.emf)|*.emf|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif";
            // RestoreDirectory puts the process's current directory back after the dialog closes,
            // so browsing does not change where relative paths resolve.
            sfd.RestoreDirectory = true;
            if (DialogResult.OK == sfd.ShowDialog())
            {
                Tb_Path.Text = sfd.FileName;
            }
        }

        private void Bt_Save_Click(object sender, EventArgs e)
        {
            string path = Tb_Path.Text.Trim();
            // The check asks only for a dot somewhere in the path, so a dot in a folder name, as
            // in "out.v1\chart", also passes. The extension itself is judged by SavePicture.
            if (path == "" || path.IndexOf('.') == -1)
            {
                MessageBox.Show("请选择带扩展名的文件！");
                return;
            }
            chart.SavePicture(path);
            // DialogResult is set only after SavePicture returns, so an exception from the save
            // never reaches this line and the dialog is not closed with OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
