using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using ChartUtil.UtilControl;
using DataViewClient.UtilControl;
using NetAnalysis.UtilControl;

namespace DataViewClient
{
    /// <summary>
    /// The property page of a chart element, hosted by PropertyWindowWPF / PropertyWindowWrap. The
    /// type names the element: "序列" a Series (a SeriesPropertySet over XmlTempletes/Series.xml),
    /// "区域" a ChartArea (its letter font: the Font/Size/Bold entries handed in as extra, and the
    /// axes whose current values are kept in its XML), "文字"
    /// a RotateLabel (its LetterInfo in a property grid). Apply writes the page to the element and
    /// raises ApplyPropertiesEvent: with the series name, the edited font entries then the chosen
    /// axis names (string[]), or the LetterInfo.
    /// </summary>
    public class PropertyWindow : Form
    {
        public event EventHandler ApplyPropertiesEvent;

        public Panel base_panel;
        private Button btn_apply;

        private IPropertiesSet m_propertiesSet = null;
        private Dictionary<string, string> m_areaValues = null;
        private Dictionary<string, TextBox> m_areaBoxes = new Dictionary<string, TextBox>();
        private List<CheckBox> m_axisBoxes = new List<CheckBox>();
        private object m_letterInfo = null;

        public PropertyWindow(string type, ref object sender, object extra)
        {
            Text = type;
            base_panel = new Panel() { Name = "base_panel", Location = new Point(0, 0), Size = new Size(611, 322), AutoScroll = true };
            btn_apply = new Button() { Name = "btn_apply", Text = "Apply", Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            btn_apply.Click += new EventHandler(btn_apply_Click);
            ClientSize = new Size(base_panel.Width, base_panel.Height + 35);
            btn_apply.Location = new Point(ClientSize.Width - 85, ClientSize.Height - 30);
            Controls.Add(base_panel);
            Controls.Add(btn_apply);

            if (type.Contains("序列") && sender is Series)
            {
                XElement templete = XDocument.Load(MainForm.GetProgramPath() + "XmlTempletes/Series.xml").Element("Series");
                SeriesPropertySet sps = new SeriesPropertySet(ref sender, templete);
                sps.ApplySeriesPropertiesEvent += (seriesName) => RaiseApply(seriesName);
                m_propertiesSet = sps;
                base_panel.Controls.Add(sps);
            }
            else if (type.Contains("区域"))
            {
                m_areaValues = extra as Dictionary<string, string> ?? new Dictionary<string, string>();
                int y = 10;
                foreach (string key in new string[] { "Font", "Size", "Bold" })
                {
                    string value;
                    m_areaValues.TryGetValue(key, out value);
                    base_panel.Controls.Add(new Label() { Text = key + ":", Location = new Point(20, y + 3), AutoSize = true });
                    TextBox tb = new TextBox() { Name = key, Text = value, Location = new Point(90, y), Size = new Size(200, 21) };
                    m_areaBoxes.Add(key, tb);
                    base_panel.Controls.Add(tb);
                    y += 30;
                }
                foreach (string axis in new string[] { "X", "Y", "X2", "Y2" })
                {
                    CheckBox cb = new CheckBox() { Text = "Axis" + axis, Tag = axis, Location = new Point(20 + 80 * m_axisBoxes.Count, y), AutoSize = true };
                    m_axisBoxes.Add(cb);
                    base_panel.Controls.Add(cb);
                }
            }
            else if (type.Contains("文字") && sender is RotateLabel)
            {
                m_letterInfo = ((RotateLabel)sender).Info;
                base_panel.Controls.Add(new PropertyGrid() { Dock = DockStyle.Fill, SelectedObject = m_letterInfo });
            }
        }

        /// <summary>
        /// Applies the page. A series page raises the event itself once its values pass its
        /// checks; the area page hands on only the entries that have a value, then the ticked axes.
        /// </summary>
        public void btn_apply_Click(object sender, EventArgs e)
        {
            if (null != m_propertiesSet)
            {
                m_propertiesSet.ApplyProperties();
            }
            else if (null != m_areaValues)
            {
                foreach (KeyValuePair<string, TextBox> kv in m_areaBoxes)
                {
                    if (!string.IsNullOrEmpty(kv.Value.Text.Trim()))
                    {
                        m_areaValues[kv.Key] = kv.Value.Text.Trim();
                    }
                }
                RaiseApply(m_areaValues);
                RaiseApply(m_axisBoxes.Where(cb => cb.Checked).Select(cb => (string)cb.Tag).ToArray());
            }
            else if (null != m_letterInfo)
            {
                RaiseApply(m_letterInfo);
            }
        }

        private void RaiseApply(object payload)
        {
            if (null != ApplyPropertiesEvent)
            {
                ApplyPropertiesEvent(payload, EventArgs.Empty);
            }
        }
    }
}
