using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;

namespace ChartUtil
{
    /// <summary>
    /// What 007's SpeedPlot and ImageShow use on their chart (they name it PlotChart.VelteTix):
    /// Clear, a ChartXML whose DataConfig is plotted from the database, area notes, the series /
    /// axis / area under the last mouse press, whole-day x axes, GetStartByTimeRange.
    /// </summary>
    public partial class DrawChart
    {
        /// <summary>
        /// Returns the rows one DataConfig/Datas/Data element describes. The host that owns the
        /// database sets it (SpeedPlot: PlotChart.ConfigData.Load). While it is null, setting
        /// ChartXML only stores the XML, and CreateByXML draws it.
        /// </summary>
        public Func<XElement, DataTable> DataLoader;

        private XElement _chartXML = null;

        /// <summary>
        /// 是否取整天: the x axis of each plotted area starts at the midnight before its data's
        /// BeginTime and ends at the midnight after its EndTime.
        /// </summary>
        public bool xAxisRounding { get; set; }

        /// <summary>选中的序列: the series under the last mouse press, or null.</summary>
        public Series sSeries { get; private set; }
        /// <summary>选中的坐标轴: the axis under the last mouse press, or null.</summary>
        public Axis sAxis { get; private set; }
        /// <summary>选中的区域: the area under the last mouse press, or null.</summary>
        public ChartArea sArea { get; private set; }

        class AreaNote
        {
            public string Text, FontName, Docking, AreaName;
            public float Size;
            public Color Color;
        }
        private Dictionary<string, AreaNote> areaNotes = new Dictionary<string, AreaNote>();
        private bool velteTixHooked = false;

        /// <summary>
        /// Removes every area, series and overlay (clear()). The area notes stay: their owner
        /// deletes them by key.
        /// </summary>
        public void Clear()
        {
            clear();
            sSeries = null;
            sAxis = null;
            sArea = null;
        }

        /// <summary>
        /// Called when ChartXML is set. With a DataLoader, the chart is built from the XML and each
        /// DataConfig/Series/Serie is filled from its Data entry: X field as time, Y1 field with
        /// its BadData values and MissingFlag as gaps.
        /// </summary>
        private void LoadChartXml()
        {
            if (DataLoader == null || _chartXML == null)
            {
                return;
            }
            HookVelteTix();
            CreateByXML();
            XElement config = _chartXML.Element("DataConfig");
            if (config == null)
            {
                return;
            }
            Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>();
            foreach (XElement serie in config.Element("Series").Elements("Serie"))
            {
                string dataName = serie.Attribute("Data").Value;
                XElement data = config.Element("Datas").Elements("Data").FirstOrDefault(el => el.Attribute("Name").Value == dataName);
                Series se = _Chart.Series.FindByName(serie.Attribute("Name").Value);
                if (data == null || se == null)
                {
                    continue;
                }
                if (!tables.ContainsKey(dataName))
                {
                    try { tables[dataName] = DataLoader(data); }
                    catch { tables[dataName] = null; }
                }
                DataTable dt = tables[dataName];
                string xName = serie.Element("X").Attribute("Field").Value;
                string yName = serie.Element("Y1").Attribute("Field").Value;
                if (dt == null || !dt.Columns.Contains(xName) || !dt.Columns.Contains(yName))
                {
                    continue;
                }
                XElement xField = data.Elements("Field").FirstOrDefault(el => el.Attribute("Name").Value == xName);
                XElement yField = data.Elements("Field").FirstOrDefault(el => el.Attribute("Name").Value == yName);
                string format = xField == null || xField.Attribute("Format") == null ? "" : xField.Attribute("Format").Value;
                List<string> bad = new List<string>();
                if (yField != null && yField.Attribute("BadData") != null) bad.AddRange(yField.Attribute("BadData").Value.Split(','));
                if (yField != null && yField.Attribute("MissingFlag") != null) bad.Add(yField.Attribute("MissingFlag").Value);
                HashSet<double> badValues = new HashSet<double>();
                foreach (string s in bad)
                {
                    double d;
                    if (double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) badValues.Add(d);
                }
                string[] x = dt.Rows.Cast<DataRow>().Select(r => TimeText(r[xName], format)).ToArray();
                double[] y = dt.Rows.Cast<DataRow>().Select(r =>
                {
                    double d;
                    return r[yName] != DBNull.Value && double.TryParse(Convert.ToString(r[yName], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d) && !badValues.Contains(d) ? d : double.NaN;
                }).ToArray();
                set_data_series_XML(se.Name, x, y);

                DateTime? begin = GetStartByTimeRange(data.Attribute("BeginTime") == null ? "" : data.Attribute("BeginTime").Value);
                DateTime? end = GetStartByTimeRange(data.Attribute("EndTime") == null ? "" : data.Attribute("EndTime").Value);
                ChartArea ca = _Chart.ChartAreas.FindByName(se.ChartArea);
                if (xAxisRounding && ca != null && begin != null && end != null)
                {
                    ca.AxisX.Minimum = begin.Value.Date.ToOADate();
                    ca.AxisX.Maximum = (end.Value.Date < end.Value ? end.Value.Date.AddDays(1) : end.Value.Date).ToOADate();
                }
            }
        }

        /// <summary>
        /// A time value of the X field as text set_data_series_XML reads as a date: read with the
        /// field's Format (yyyyMMddHHmm ...), else left as it is.
        /// </summary>
        private static string TimeText(object value, string format)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
            }
            string text = Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
            DateTime t;
            if (format != "" && DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
            {
                return t.ToString("yyyy-MM-dd HH:mm:ss");
            }
            return text;
        }

        /// <summary>
        /// The mouse press that selects sSeries / sAxis / sArea, and the painting of the area notes.
        /// </summary>
        private void HookVelteTix()
        {
            if (velteTixHooked)
            {
                return;
            }
            velteTixHooked = true;
            _Chart.MouseDown += delegate (object sender, MouseEventArgs e)
            {
                HitTestResult ht = _Chart.HitTest(e.X, e.Y);
                sSeries = ht == null ? null : ht.Series;
                sAxis = ht == null ? null : ht.Axis;
                sArea = ht == null ? null : ht.ChartArea;
            };
            _Chart.PostPaint += new EventHandler<ChartPaintEventArgs>(DrawAreaNotes);
        }

        /// <summary>
        /// Adds (or replaces) the note under key: text drawn in the area's top right corner
        /// (docking "Right") or top left corner (any other docking), below the notes already there.
        /// </summary>
        public void AddAreaNote(string key, string text, string fontName, float size, Color color, string docking, string areaName)
        {
            HookVelteTix();
            areaNotes[key] = new AreaNote() { Text = text, FontName = fontName, Size = size, Color = color, Docking = docking, AreaName = areaName };
            _Chart.Invalidate();
        }

        /// <summary>
        /// Removes the note under key; an unknown key does nothing.
        /// </summary>
        public void DeleteAreaNote(string key)
        {
            if (areaNotes.Remove(key))
            {
                _Chart.Invalidate();
            }
        }

        private void DrawAreaNotes(object sender, ChartPaintEventArgs e)
        {
            if (!(e.ChartElement is Chart))
            {
                return;
            }
            Dictionary<string, float> nextTop = new Dictionary<string, float>();
            foreach (AreaNote note in areaNotes.Values)
            {
                ChartArea ca = _Chart.ChartAreas.FindByName(note.AreaName);
                if (ca == null || ca.Position.Width == 0 || ca.Position.Height == 0)
                {
                    continue;
                }
                RectangleF r = e.ChartGraphics.GetAbsoluteRectangle(ca.Position.ToRectangleF());
                bool right = note.Docking == "Right";
                string slot = note.AreaName + "|" + right;
                float top = nextTop.ContainsKey(slot) ? nextTop[slot] : r.Top + 4;
                using (Font font = new Font(note.FontName, note.Size))
                using (Brush brush = new SolidBrush(note.Color))
                {
                    SizeF ts = e.ChartGraphics.Graphics.MeasureString(note.Text, font);
                    float left = right ? r.Right - ts.Width - 8 : r.Left + r.Width * 0.08f;
                    e.ChartGraphics.Graphics.DrawString(note.Text, font, brush, left, top);
                    nextTop[slot] = top + ts.Height;
                }
            }
        }

        /// <summary>
        /// The start of a time range: a plain date ("2012-03-07 06:00", "2012/3/7", or compact
        /// yyyy[MM[dd[HH[mm[ss]]]]]) is itself; "&lt;unit&gt;&lt;signed offset&gt;" with unit year, month,
        /// week, day or hour counts from the start of the current unit, e.g. "day-2" is midnight
        /// two days ago, "month" the first of this month, "hour+1" the next whole hour (weeks
        /// start on Monday). Anything else gives null.
        /// </summary>
        public static DateTime? GetStartByTimeRange(string timeRange)
        {
            string s = (timeRange ?? "").Replace(" ", "").ToLower();
            DateTime t;
            if (Regex.IsMatch(s, @"^\d+$"))
            {
                string[] formats = { "yyyy", "yyyyMM", "yyyyMMdd", "yyyyMMddHH", "yyyyMMddHHmm", "yyyyMMddHHmmss" };
                return DateTime.TryParseExact(s, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out t) ? t : (DateTime?)null;
            }
            if (DateTime.TryParse(timeRange, CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
            {
                return t;
            }
            Match m = Regex.Match(s, @"^(year|month|week|day|hour)([+-]\d+)?$");
            if (!m.Success)
            {
                return null;
            }
            int n = m.Groups[2].Success ? Convert.ToInt32(m.Groups[2].Value) : 0;
            DateTime now = DateTime.Now;
            switch (m.Groups[1].Value)
            {
                case "year":
                    return new DateTime(now.Year, 1, 1).AddYears(n);
                case "month":
                    return new DateTime(now.Year, now.Month, 1).AddMonths(n);
                case "week":
                    return now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7) + 7 * n);
                case "day":
                    return now.Date.AddDays(n);
                default:
                    return new DateTime(now.Year, now.Month, now.Day, now.Hour, 0, 0).AddHours(n);
            }
        }
    }
}
