using System;
using System.Drawing;
using System.Windows.Forms;
using ChartUtil;

namespace DataViewClient
{
    /// <summary>
    /// Saves the chart's picture: a file name (bmp, jpg, emf, png, gif or tif, the forms
    /// DrawChart.SavePicture writes) chosen in the box or through Browse, then Save.
    /// </summary>
    public class ImageSaveInfo : Form
    {
        private DrawChart m_chart;
        private TextBox path_tb;
        private Button browse_btn;
        private Button save_btn;

        public ImageSaveInfo(DrawChart chart, string path)
        {
            m_chart = chart;
            Text = "Save image";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 80);

            Label label = new Label() { Text = "File:", Location = new Point(10, 14), AutoSize = true };
            path_tb = new TextBox() { Name = "path_tb", Text = path, Location = new Point(50, 10), Size = new Size(280, 21) };
            browse_btn = new Button() { Name = "browse_btn", Text = "Browse...", Location = new Point(335, 9), Size = new Size(75, 23) };
            save_btn = new Button() { Name = "save_btn", Text = "Save", Location = new Point(335, 45), Size = new Size(75, 23) };
            browse_btn.Click += new EventHandler(browse_btn_Click);
            save_btn.Click += new EventHandler(save_btn_Click);
            Controls.Add(label);
            Controls.Add(path_tb);
            Controls.Add(browse_btn);
            Controls.Add(save_btn);
            AcceptButton = save_btn;
        }

        private void browse_btn_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|Bitmap (*.bmp)|*.bmp|EMF (*.emf)|*.emf|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif";
            sfd.RestoreDirectory = true;
            if (DialogResult.OK == sfd.ShowDialog())
            {
                path_tb.Text = sfd.FileName;
            }
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            string path = path_tb.Text.Trim();
            // SavePicture picks the format from the extension and ignores a name without one.
            if (string.IsNullOrEmpty(path) || path.IndexOf('.') == -1)
            {
                MessageBox.Show("Please choose a file name with an extension!", "Info");
                return;
            }
            m_chart.SavePicture(path);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
