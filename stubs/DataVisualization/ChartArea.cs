// Plain stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting): a chart area with
// its four axes. Before painting and hit testing the chart works out each area's rectangle and
// each axis' scale here: the set Minimum/Maximum, or the range of the data of the series drawn
// against that axis, rounded to a plain interval.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea : ChartNamedElement
    {
        internal Chart chart;
        Axis axisX, axisY, axisX2, axisY2;
        Cursor cursorX, cursorY;

        // Pixel rectangles of the area and of its plotting part, from the last layout.
        internal RectangleF AreaRectangle;
        internal RectangleF PlotRectangle;

        public ChartArea()
        {
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisX2 = new Axis(this, AxisName.X2);
            AxisY2 = new Axis(this, AxisName.Y2);
            Position = new ElementPosition();
            InnerPlotPosition = new ElementPosition();
            BackColor = Color.Empty;
            BackSecondaryColor = Color.Empty;
            BorderColor = Color.Black;
            BorderWidth = 1;
            BorderDashStyle = ChartDashStyle.NotSet;
            ShadowColor = Color.FromArgb(128, 0, 0, 0);
            AlignWithChartArea = "NotSet";
            Area3DStyle = new ChartArea3DStyle();
            CursorX = new Cursor();
            CursorY = new Cursor();
        }


        public Axis AxisX { get { return axisX; } set { axisX = Adopt(value, AxisName.X); } }
        public Axis AxisY { get { return axisY; } set { axisY = Adopt(value, AxisName.Y); } }
        public Axis AxisX2 { get { return axisX2; } set { axisX2 = Adopt(value, AxisName.X2); } }
        public Axis AxisY2 { get { return axisY2; } set { axisY2 = Adopt(value, AxisName.Y2); } }
        internal Axis[] Axes { get { return new Axis[] { axisX, axisY, axisX2, axisY2 }; } }

        Axis Adopt(Axis a, AxisName name)
        {
            if (a == null) a = new Axis();
            a.area = this;
            a.axisName = name;
            return a;
        }

        public Cursor CursorX { get { return cursorX; } set { cursorX = value; if (value != null) { value.area = this; value.isX = true; } } }
        public Cursor CursorY { get { return cursorY; } set { cursorY = value; if (value != null) { value.area = this; value.isX = false; } } }

        public ElementPosition Position { get; set; }
        public ElementPosition InnerPlotPosition { get; set; }
        public Color BackColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BackSecondaryColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public Color ShadowColor { get; set; }
        /// <summary>
        /// Only stored: the painting here never reads it, whereas MS Chart paints the area's shadow
        /// in ShadowColor, offset by this many pixels, when it is above 0.
        /// </summary>
        public int ShadowOffset { get; set; }
        public string AlignWithChartArea { get; set; }
        public ChartArea3DStyle Area3DStyle { get; set; }

        internal void EnsureLayout() { if (chart == null) throw new InvalidOperationException("The chart area is not in a chart."); chart.EnsureLayout(); }

        /// <summary>The enabled series of the chart that this area draws (an empty or unknown
        /// area name means the first area).</summary>
        internal List<Series> AreaSeries()
        {
            List<Series> list = new List<Series>();
            if (chart == null) return list;
            foreach (Series s in chart.Series)
            {
                if (!s.Enabled) continue;
                if (chart.AreaOf(s) == this) list.Add(s);
            }
            return list;
        }

        internal static bool IsColumnLike(SeriesChartType t)
        {
            switch (t)
            {
                case SeriesChartType.Column: case SeriesChartType.StackedColumn: case SeriesChartType.StackedColumn100:
                case SeriesChartType.RangeColumn: case SeriesChartType.Bar: case SeriesChartType.StackedBar:
                case SeriesChartType.StackedBar100: case SeriesChartType.RangeBar: case SeriesChartType.Candlestick:
                case SeriesChartType.Stock: case SeriesChartType.BoxPlot: case SeriesChartType.ErrorBar:
                case SeriesChartType.Pie: case SeriesChartType.Doughnut: case SeriesChartType.Funnel: case SeriesChartType.Pyramid:
                    return true;
            }
            return false;
        }

        internal static bool IsPointLike(SeriesChartType t)
        {
            return t == SeriesChartType.Point || t == SeriesChartType.FastPoint || t == SeriesChartType.Bubble || t == SeriesChartType.PointAndFigure;
        }

        /// <summary>The X of point i: its XValue, or 1, 2, 3 ... when the series is indexed or all its X are 0.</summary>
        internal static double X(Series s, int i, bool indexed)
        {
            return indexed ? i + 1 : s.Points[i].XValue;
        }

        internal static bool Indexed(Series s)
        {
            for (int i = 0; i < s.Points.Count; i++) if (s.Points[i].XValue != 0) return false;
            return s.Points.Count > 0;
        }

        /// <summary>Works out each axis' scale from its settings and the data.</summary>
        internal void ComputeScales(List<Series> series)
        {
            bool anyPrimaryX = false, anyPrimaryY = false, anySecX = false, anySecY = false;
            foreach (Series s in series)
            {
                if (s.XAxisType == AxisType.Primary) anyPrimaryX = true; else anySecX = true;
                if (s.YAxisType == AxisType.Primary) anyPrimaryY = true; else anySecY = true;
            }
            if (series.Count == 0) { anyPrimaryX = anyPrimaryY = true; }
            axisX.Visible = Shown(axisX, anyPrimaryX);
            axisY.Visible = Shown(axisY, anyPrimaryY);
            axisX2.Visible = Shown(axisX2, anySecX);
            axisY2.Visible = Shown(axisY2, anySecY);
            foreach (Axis a in Axes) ComputeScale(a, series);
        }

        static bool Shown(Axis a, bool used)
        {
            return a.Enabled == AxisEnabled.True || (a.Enabled == AxisEnabled.Auto && used);
        }

        void ComputeScale(Axis a, List<Series> series)
        {
            bool isX = a.axisName == AxisName.X || a.axisName == AxisName.X2;
            AxisType type = (a.axisName == AxisName.X || a.axisName == AxisName.Y) ? AxisType.Primary : AxisType.Secondary;
            double min = double.MaxValue, max = double.MinValue, minStep = double.MaxValue;
            bool columns = false, date = false;
            foreach (Series s in series)
            {
                if ((isX ? s.XAxisType : s.YAxisType) != type) continue;
                ChartValueType vt = isX ? s.XValueType : s.YValueType;
                if (vt == ChartValueType.DateTime || vt == ChartValueType.Date || vt == ChartValueType.Time || vt == ChartValueType.DateTimeOffset) date = true;
                if (IsColumnLike(s.ChartType)) columns = true;
                bool indexed = Indexed(s);
                double prev = double.NaN;
                for (int i = 0; i < s.Points.Count; i++)
                {
                    DataPoint p = s.Points[i];
                    if (p.IsEmpty) continue;
                    if (isX)
                    {
                        double x = a.ToScale(X(s, i, indexed));
                        if (double.IsNaN(x) || double.IsInfinity(x)) continue;
                        if (x < min) min = x;
                        if (x > max) max = x;
                        if (!double.IsNaN(prev) && x != prev) minStep = Math.Min(minStep, Math.Abs(x - prev));
                        prev = x;
                    }
                    else
                    {
                        // Each point adds only its first Y, or its first two for range types, so
                        // stacked types are not summed; MS Chart widens the Y scale to the stacked
                        // totals, and to 0..100 for the 100% types.
                        int n = s.ChartType == SeriesChartType.RangeColumn || s.ChartType == SeriesChartType.Range || s.ChartType == SeriesChartType.SplineRange || s.ChartType == SeriesChartType.RangeBar ? Math.Min(2, p.YValues.Length) : Math.Min(1, p.YValues.Length);
                        for (int k = 0; k < n; k++)
                        {
                            double y = a.ToScale(p.YValues[k]);
                            if (double.IsNaN(y) || double.IsInfinity(y)) continue;
                            if (y < min) min = y;
                            if (y > max) max = y;
                        }
                    }
                }
            }
            a.IsDateTime = date;
            bool haveData = min <= max;
            if (!haveData) { min = a.IsLogarithmic ? 0 : 0; max = a.IsLogarithmic ? 1 : (isX && date ? 1 : 100); }
            // Zero is always kept in range on a linear Y axis with data; MS Chart does this only
            // while Axis.IsStartedFromZero is true, which is its default.
            if (!isX && !a.IsLogarithmic && haveData)
            {
                if (min > 0) min = 0;
                if (max < 0) max = 0;
            }
            if (max == min) { double d = Math.Abs(min) > 0 ? Math.Abs(min) * 0.1 : 1; min -= d; max += d; }
            if (isX && haveData && a.IsMarginVisible && columns)
            {
                double half = minStep == double.MaxValue ? 0.5 : minStep / 2;
                min -= half; max += half;
            }

            double setMin = a.ToScale(a.SetMinimum), setMax = a.ToScale(a.SetMaximum);
            double interval;
            if (a.IsLogarithmic)
            {
                interval = a.Interval > 0 ? a.Interval : 1;
                min = Math.Floor(min); max = Math.Ceiling(max);
                if (max == min) max = min + 1;
            }
            else if (date && isX)
            {
                interval = a.Interval > 0 ? a.Interval * DaysOf(a.IntervalType) : NiceDateInterval(max - min);
            }
            else
            {
                interval = a.Interval > 0 ? a.Interval : NiceInterval(Span(setMin, setMax, min, max), isX ? 6 : 5);
                if (!(isX && date) && !(isX && columns))
                {
                    min = Math.Floor(min / interval + 1e-9) * interval;
                    max = Math.Ceiling(max / interval - 1e-9) * interval;
                }
            }
            if (!double.IsNaN(setMin)) min = setMin;
            if (!double.IsNaN(setMax)) max = setMax;
            if (max <= min) max = min + (interval > 0 ? interval : 1);
            a.ScaleMinimum = min;
            a.ScaleMaximum = max;
            a.ScaleInterval = interval;
        }

        static double Span(double setMin, double setMax, double min, double max)
        {
            return (double.IsNaN(setMax) ? max : setMax) - (double.IsNaN(setMin) ? min : setMin);
        }

        internal static double DaysOf(DateTimeIntervalType t)
        {
            switch (t)
            {
                case DateTimeIntervalType.Years: return 365.25;
                case DateTimeIntervalType.Months: return 30.4375;
                case DateTimeIntervalType.Weeks: return 7;
                case DateTimeIntervalType.Hours: return 1.0 / 24;
                case DateTimeIntervalType.Minutes: return 1.0 / 1440;
                case DateTimeIntervalType.Seconds: return 1.0 / 86400;
                case DateTimeIntervalType.Milliseconds: return 1.0 / 86400000;
                default: return 1;
            }
        }

        internal static double NiceInterval(double range, int count)
        {
            if (!(range > 0)) return 1;
            double raw = range / count;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            double nice = n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10;
            return nice * mag;
        }

        static readonly double[] DateSteps =
        {
            1.0 / 86400, 5.0 / 86400, 15.0 / 86400, 30.0 / 86400, 1.0 / 1440, 5.0 / 1440, 15.0 / 1440, 30.0 / 1440,
            1.0 / 24, 2.0 / 24, 3.0 / 24, 6.0 / 24, 12.0 / 24, 1, 2, 7, 14, 30.4375, 91.3125, 182.625, 365.25
        };

        internal static double NiceDateInterval(double days)
        {
            double raw = days / 6;
            foreach (double d in DateSteps) if (d >= raw) return d;
            return Math.Ceiling(raw / 365.25) * 365.25;
        }
    }
}
