using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace DataViewClient
{
    /// <summary>
    /// Shows a series' data (time, value, original time, original value) in a grid for editing.
    /// Save raises SaveDataEvent with the edited table as sender.
    /// </summary>
    public class DataWindow : Form
    {
        public event EventHandler SaveDataEvent;

        private DataTable m_data;
        private DataGridView data_dgv;
        private Button save_btn;
        private Button close_btn;

        public DataWindow(DataTable data, string title)
        {
            m_data = data;
            Text = title;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 420);

            data_dgv = new DataGridView()
            {
                Name = "data_dgv",
                Location = new Point(0, 0),
                Size = new Size(520, 380),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false,
                DataSource = m_data
            };
            save_btn = new Button() { Name = "save_btn", Text = "Save", Location = new Point(354, 388), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            close_btn = new Button() { Name = "close_btn", Text = "Close", Location = new Point(435, 388), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            save_btn.Click += new EventHandler(save_btn_Click);
            Controls.Add(data_dgv);
            Controls.Add(save_btn);
            Controls.Add(close_btn);
            CancelButton = close_btn;
        }

        private void save_btn_Click(object sender, EventArgs e)
        {
            // Ends a cell edit still in progress so the table holds what the grid shows.
            data_dgv.EndEdit();
            BindingContext[m_data].EndCurrentEdit();
            if (null != SaveDataEvent)
            {
                SaveDataEvent(m_data, EventArgs.Empty);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Reads a text file of "time,value" lines (a tab or the last space also separates them)
        /// into data: columns 0 and 2 get the time, 1 and 3 the value. Blank lines and lines whose
        /// value is not a number (a header, say) are skipped.
        /// </summary>
        public static void ReadDataToDataTable(string path, DataTable data)
        {
            foreach (string rawLine in File.ReadAllLines(path))
            {
                string line = rawLine.Trim();
                int split = line.LastIndexOfAny(new char[] { ',', '\t', ';' });
                if (split < 0)
                {
                    split = line.LastIndexOf(' ');
                }
                if (split <= 0)
                {
                    continue;
                }
                string time = line.Substring(0, split).Trim();
                string value = line.Substring(split + 1).Trim();
                double d;
                if (string.IsNullOrEmpty(time) || !double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    continue;
                }
                DataRow dr = data.NewRow();
                dr[0] = time;
                dr[1] = value;
                dr[2] = time;
                dr[3] = value;
                data.Rows.Add(dr);
            }
        }
    }
}
