using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DataViewClient.UtilControl
{
    /// <summary>
    /// The drawing software's image view: the images of one image series for a time range,
    /// fetched through the data server (Remote.RemoteData.GetImages) into the program's
    /// ImageDatas folder and paged with the two buttons. The relative of VelteTix.ImageShow,
    /// which reads its images through the table index instead.
    /// </summary>
    public class ImageShow : UserControl
    {
        private PictureBox pb;
        private Button pre_btn;
        private Button next_btn;
        private Label time_lb;

        /// <summary>
        /// [i, 0] the local file, [i, 1] its time; null slots for images that failed.
        /// </summary>
        private string[,] m_images = new string[0, 2];
        private int m_index = -1;

        public ImageShow()
        {
            pb = new PictureBox() { Name = "pb", Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            Panel bar = new Panel() { Dock = DockStyle.Top, Height = 28 };
            pre_btn = new Button() { Name = "pre_btn", Text = "<", Location = new Point(2, 2), Size = new Size(40, 23) };
            next_btn = new Button() { Name = "next_btn", Text = ">", Location = new Point(46, 2), Size = new Size(40, 23) };
            time_lb = new Label() { Name = "time_lb", Location = new Point(95, 7), AutoSize = true };
            pre_btn.Click += (s, e) => ShowImage(m_index - 1);
            next_btn.Click += (s, e) => ShowImage(m_index + 1);
            bar.Controls.Add(pre_btn);
            bar.Controls.Add(next_btn);
            bar.Controls.Add(time_lb);
            Controls.Add(pb);
            Controls.Add(bar);
        }

        /// <summary>
        /// The file of the image shown, or null.
        /// </summary>
        private string CurImgPath
        {
            get
            {
                if (m_index >= 0 && m_index < m_images.GetLength(0) && File.Exists(m_images[m_index, 0]))
                {
                    return m_images[m_index, 0];
                }
                return null;
            }
        }

        /// <summary>
        /// Fetches the images of series code between start and end (the series' compact time
        /// format) into path + "ImageDatas/" and shows the first.
        /// </summary>
        public void SetData(string start, string end, string code, string path)
        {
            m_images = Remote.RemoteData.GetImages(code, start, end, path + "ImageDatas/", "", true);
            ShowImage(0);
        }

        private void ShowImage(int index)
        {
            int count = m_images.GetLength(0);
            if (index < 0 || index >= count)
            {
                return;
            }
            m_index = index;
            Image old = pb.Image;
            pb.Image = null;
            if (null != old)
            {
                old.Dispose();
            }
            string file = m_images[index, 0];
            if (File.Exists(file))
            {
                // Loaded from a copy in memory so the file stays free to be saved or deleted.
                pb.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(file)));
            }
            time_lb.Text = (m_images[index, 1] ?? "") + "  (" + (index + 1) + "/" + count + ")";
        }

        /// <summary>
        /// Copies the shown image's file to a place the user picks. False when there is no image
        /// or the copy was not made.
        /// </summary>
        public bool SaveImage()
        {
            string cur = CurImgPath;
            if (null == cur)
            {
                return false;
            }
            string ext = Path.GetExtension(cur);
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = (ext.Length > 1 ? ext.Substring(1) : "jpg") + "(*" + ext + ")|*" + ext;
            if (DialogResult.OK == sfd.ShowDialog())
            {
                try
                {
                    File.Copy(cur, sfd.FileName, true);
                    return true;
                }
                catch (Exception e)
                {
                    MessageBox.Show("ImageShow\r\n" + e.Message);
                }
            }
            return false;
        }
    }
}
