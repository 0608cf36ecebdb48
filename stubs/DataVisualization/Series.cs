// Plain stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting): Series, DataPoint
// and the point collection. A point's appearance falls back to its series' unless set on it.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>Appearance shared by series and points; values not set on a point come from its series.</summary>
    public class DataPointCustomProperties : ChartNamedElement
    {
        Dictionary<string, object> values = new Dictionary<string, object>();
        Dictionary<string, string> custom = new Dictionary<string, string>();
        internal void CopyValues() { values = new Dictionary<string, object>(values); custom = new Dictionary<string, string>(custom); }
        internal virtual DataPointCustomProperties Parent { get { return null; } }

        protected T Get<T>(string name, T defaultValue)
        {
            object v;
            if (values.TryGetValue(name, out v)) return (T)v;
            DataPointCustomProperties p = Parent;
            return p != null ? p.Get(name, defaultValue) : defaultValue;
        }
        protected void Set(string name, object value) { values[name] = value; }

        public Color Color { get { return Get("Color", Color.Empty); } set { Set("Color", value); } }
        public Color BorderColor { get { return Get("BorderColor", Color.Empty); } set { Set("BorderColor", value); } }
        public int BorderWidth { get { return Get("BorderWidth", 1); } set { Set("BorderWidth", value); } }
        public ChartDashStyle BorderDashStyle { get { return Get("BorderDashStyle", ChartDashStyle.Solid); } set { Set("BorderDashStyle", value); } }
        public GradientStyle BackGradientStyle { get { return Get("BackGradientStyle", GradientStyle.None); } set { Set("BackGradientStyle", value); } }
        public Color BackSecondaryColor { get { return Get("BackSecondaryColor", Color.Empty); } set { Set("BackSecondaryColor", value); } }
        public MarkerStyle MarkerStyle { get { return Get("MarkerStyle", MarkerStyle.None); } set { Set("MarkerStyle", value); } }
        public int MarkerSize { get { return Get("MarkerSize", 5); } set { Set("MarkerSize", value); } }
        public Color MarkerColor { get { return Get("MarkerColor", Color.Empty); } set { Set("MarkerColor", value); } }
        public Color MarkerBorderColor { get { return Get("MarkerBorderColor", Color.Empty); } set { Set("MarkerBorderColor", value); } }
        public int MarkerBorderWidth { get { return Get("MarkerBorderWidth", 1); } set { Set("MarkerBorderWidth", value); } }
        internal static readonly Font DefaultFont = new Font("Microsoft Sans Serif", 8F);
        public string ToolTip { get { return Get("ToolTip", ""); } set { Set("ToolTip", value ?? ""); } }
        internal string AxisLabel { get { return Get("AxisLabel", ""); } set { Set("AxisLabel", value ?? ""); } }
        public bool IsValueShownAsLabel { get { return Get("IsValueShownAsLabel", false); } set { Set("IsValueShownAsLabel", value); } }
        /// <summary>An image file drawn at the point instead of the marker shape.</summary>
        public string MarkerImage { get { return Get("MarkerImage", ""); } set { Set("MarkerImage", value ?? ""); } }
        public Color MarkerImageTransparentColor { get { return Get("MarkerImageTransparentColor", Color.Empty); } set { Set("MarkerImageTransparentColor", value); } }
        public Color BackImageTransparentColor { get { return Get("BackImageTransparentColor", Color.Empty); } set { Set("BackImageTransparentColor", value); } }

        /// <summary>Custom properties as MS Chart writes them: "Name=Value, Name2=Value2".</summary>
        public string CustomProperties
        {
            get
            {
                List<string> parts = new List<string>();
                foreach (KeyValuePair<string, string> kv in custom) parts.Add(kv.Key + "=" + kv.Value);
                return string.Join(", ", parts.ToArray());
            }
            set
            {
                custom.Clear();
                if (string.IsNullOrEmpty(value)) return;
                foreach (string part in value.Split(','))
                {
                    int eq = part.IndexOf('=');
                    if (eq <= 0) continue;
                    custom[part.Substring(0, eq).Trim()] = part.Substring(eq + 1).Trim();
                }
            }
        }

        /// <summary>A custom property by name (null when not set here nor on the series).</summary>
        public string this[string name]
        {
            get
            {
                string v;
                if (custom.TryGetValue(name, out v)) return v;
                DataPointCustomProperties p = Parent;
                return p != null ? p[name] : null;
            }
            set { if (value == null) custom.Remove(name); else custom[name] = value; }
        }

    }

    public class DataPoint : DataPointCustomProperties
    {
        internal Series series;
        double[] yValues;

        public DataPoint() { yValues = new double[] { 0 }; }
        public DataPoint(Series series) { this.series = series; yValues = new double[1]; }
        public DataPoint(double xValue, string yValues) { XValue = xValue; this.yValues = Array.ConvertAll(yValues.Split(','), s => double.Parse(s, CultureInfo.CurrentCulture)); }

        internal override DataPointCustomProperties Parent { get { return series; } }

        public double XValue { get; set; }
        public double[] YValues { get { return yValues; } set { yValues = value ?? new double[] { 0 }; } }
        public bool IsEmpty { get; set; }
        public override string Name { get { return "DataPoint"; } set { } }

        internal void SetValueY(params object[] yValue)
        {
            double[] y = new double[yValue.Length];
            for (int i = 0; i < y.Length; i++) y[i] = DataPointCollection.ToDouble(yValue[i], series, false);
            yValues = y;
        }

        public DataPoint Clone()
        {
            DataPoint p = (DataPoint)MemberwiseClone();
            p.series = null;
            p.yValues = (double[])yValues.Clone();
            p.CopyValues();
            return p;
        }
    }

    public class DataPointCollection : ChartElementCollection<DataPoint>
    {
        internal Series series;
        /// <summary>
        /// The base gets no chart, so only InsertItem and ClearItems below invalidate the series'
        /// chart; removing or replacing a point does not redraw it, unlike MS Chart, which redraws
        /// on any change to a series' points.
        /// </summary>
        internal DataPointCollection(Series owner) : base(null) { series = owner; }

        protected override void InsertItem(int index, DataPoint item)
        {
            item.series = series;
            base.InsertItem(index, item);
            if (series != null && series.chart != null) series.chart.InvalidateChart();
        }
        protected override void ClearItems()
        {
            base.ClearItems();
            if (series != null && series.chart != null) series.chart.InvalidateChart();
        }

        /// <summary>A value as the chart holds it: dates as OLE Automation dates (setting the
        /// series' value type when it is Auto), numbers as doubles, null/DBNull as NaN.</summary>
        internal static double ToDouble(object v, Series s, bool isX)
        {
            if (v == null || v is DBNull) return double.NaN;
            if (v is DateTime)
            {
                if (s != null)
                {
                    if (isX && s.XValueType == ChartValueType.Auto) s.XValueType = ChartValueType.DateTime;
                    if (!isX && s.YValueType == ChartValueType.Auto) s.YValueType = ChartValueType.DateTime;
                }
                return ((DateTime)v).ToOADate();
            }
            if (v is DateTimeOffset) return ((DateTimeOffset)v).DateTime.ToOADate();
            if (v is string)
            {
                double d;
                if (double.TryParse((string)v, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) return d;
                DateTime t;
                if (DateTime.TryParse((string)v, out t)) return ToDouble(t, s, isX);
                return double.NaN;
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        public int AddY(double yValue) { return AddY(new object[] { yValue }); }

        public int AddY(params object[] yValue)
        {
            DataPoint p = new DataPoint(series);
            p.SetValueY(yValue);
            p.XValue = 0;
            Add(p);
            return Count - 1;
        }

        static bool IsNumberOrDate(string s)
        {
            double d; DateTime t;
            return double.TryParse(s, NumberStyles.Float, CultureInfo.CurrentCulture, out d) || DateTime.TryParse(s, out t);
        }

        static List<object> Items(IEnumerable source)
        {
            List<object> list = new List<object>();
            if (source == null) return list;
            IListSource ls = source as IListSource;
            IEnumerable e = ls != null ? ls.GetList() : source;
            foreach (object o in e) list.Add(o);
            return list;
        }

        static object Field(object item, string field)
        {
            if (string.IsNullOrEmpty(field)) return item;
            DataRow row = item as DataRow;
            if (row != null) return row[field];
            DataRowView view = item as DataRowView;
            if (view != null) return view[field];
            IDataRecord rec = item as IDataRecord;
            if (rec != null) return rec[field];
            PropertyInfo pi = item.GetType().GetProperty(field);
            if (pi != null) return pi.GetValue(item, null);
            FieldInfo fi = item.GetType().GetField(field);
            if (fi != null) return fi.GetValue(item);
            throw new ArgumentException("Data source item has no field named '" + field + "'.");
        }

        /// <summary>Replaces the points with one per item of the y sources, x from xValue
        /// (or 1, 2, 3 ... when xValue is null).</summary>
        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            List<object> xs = Items(xValue);
            List<List<object>> ys = new List<List<object>>();
            foreach (IEnumerable y in yValues) ys.Add(Items(y));
            Bind(xs, null, ys, null);
        }

        public void DataBindXY(IEnumerable xValue, string xField, IEnumerable yValue, string yFields)
        {
            List<List<object>> ys = new List<List<object>> { Items(yValue) };
            Bind(Items(xValue), xField, ys, yFields.Split(','));
        }

        void Bind(List<object> xs, string xField, List<List<object>> ys, string[] yFields)
        {
            Clear();
            int n = ys.Count == 0 ? 0 : ys[0].Count;
            for (int i = 0; i < n; i++)
            {
                DataPoint p = new DataPoint(series);
                object[] y;
                if (yFields != null)
                {
                    y = new object[yFields.Length];
                    for (int k = 0; k < y.Length; k++) y[k] = Field(ys[0][i], yFields[k].Trim());
                }
                else
                {
                    y = new object[ys.Count];
                    for (int k = 0; k < y.Length; k++) y[k] = ys[k][i];
                }
                p.SetValueY(y);
                if (i < xs.Count)
                {
                    object x = Field(xs[i], xField);
                    if (x is string && !IsNumberOrDate((string)x)) { p.AxisLabel = (string)x; p.XValue = i + 1; }
                    else p.XValue = ToDouble(x, series, true);
                }
                else p.XValue = xs.Count == 0 ? i + 1 : 0;
                if (IsNaNAll(p.YValues)) p.IsEmpty = true;
                Add(p);
            }
        }

        static bool IsNaNAll(double[] v)
        {
            foreach (double d in v) if (!double.IsNaN(d)) return false;
            return true;
        }
    }

    public class Series : DataPointCustomProperties
    {
        internal Chart chart;
        string chartArea = "";

        public Series() { Points = new DataPointCollection(this); ChartType = SeriesChartType.Column; Enabled = true; Legend = ""; EmptyPointStyle = new DataPointCustomProperties(); ShadowColor = Color.FromArgb(128, 0, 0, 0); }

        /// <summary>The chart area by name; empty means the chart's first area.</summary>
        public string ChartArea { get { return chartArea; } set { chartArea = value ?? ""; } }
        public SeriesChartType ChartType { get; set; }
        public DataPointCollection Points { get; private set; }
        public bool Enabled { get; set; }
        public string Legend { get; set; }
        public ChartValueType XValueType { get; set; }
        public ChartValueType YValueType { get; set; }
        public AxisType XAxisType { get; set; }
        public AxisType YAxisType { get; set; }
        public Color ShadowColor { get; set; }
        public int ShadowOffset { get; set; }
        /// <summary>How empty points look (held; the stand-in leaves empty points out).</summary>
        public DataPointCustomProperties EmptyPointStyle { get; set; }

        /// <summary>The colour the series is drawn with: its own, or the palette's for its index.</summary>
        internal Color DrawColor
        {
            get
            {
                if (!Color.IsEmpty) return Color;
                int i = chart == null ? 0 : Math.Max(0, chart.Series.IndexOf(this));
                return Chart.DefaultColors[i % Chart.DefaultColors.Length];
            }
        }
    }
}
