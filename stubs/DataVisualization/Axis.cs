// Plain stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting): an area's axis.
// It holds its settings; the scale it is drawn with (Minimum/Maximum, or the data's range when
// they are unset; logarithmic when IsLogarithmic) is worked out by ChartArea before painting and
// hit testing, and the value <-> pixel conversions below use that same scale.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Axis : ChartNamedElement
    {
        internal ChartArea area;
        internal AxisName axisName;
        double minimum = double.NaN, maximum = double.NaN;

        // The scale last worked out: in axis units (log units when logarithmic).
        internal double ScaleMinimum = double.NaN, ScaleMaximum = double.NaN, ScaleInterval = double.NaN;
        internal bool IsDateTime;
        internal bool Visible;

        public Axis()
        {
            Enabled = AxisEnabled.Auto;
            LogarithmBase = 10;
            IsMarginVisible = true;
            IsLabelAutoFit = true;
            InterlacedColor = Color.Empty;
            LineColor = Color.Black;
            LineWidth = 1;
            LineDashStyle = ChartDashStyle.Solid;
            Title = "";
            TitleForeColor = Color.Black;
            TitleFont = new Font("Microsoft Sans Serif", 8F);
            IntervalType = DateTimeIntervalType.Auto;
            IntervalOffsetType = DateTimeIntervalType.Auto;
            LabelStyle = new LabelStyle();
            MajorGrid = new Grid();
            MinorGrid = new Grid { Enabled = false };
            MajorTickMark = new TickMark();
            MinorTickMark = new TickMark { Enabled = false };
            ScaleView = new AxisScaleView();
            StripLines = new StripLinesCollection(this);
            CustomLabels = new CustomLabelsCollection(this);
        }

        internal Axis(ChartArea area, AxisName name) : this() { this.area = area; axisName = name; }

        public AxisScaleView ScaleView { get; set; }

        public AxisName AxisName { get { return axisName; } }
        public override string Name { get { return axisName + " axis"; } set { } }
        public AxisEnabled Enabled { get; set; }

        /// <summary>The set minimum; when unset, the one the chart last worked out from the data (NaN before).</summary>
        public double Minimum
        {
            get { return double.IsNaN(minimum) ? FromScale(ScaleMinimum) : minimum; }
            set { minimum = value; Invalidate(); }
        }
        public double Maximum
        {
            get { return double.IsNaN(maximum) ? FromScale(ScaleMaximum) : maximum; }
            set { maximum = value; Invalidate(); }
        }
        internal double SetMinimum { get { return minimum; } }
        internal double SetMaximum { get { return maximum; } }

        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public IntervalAutoMode IntervalAutoMode { get; set; }
        public bool IsLogarithmic { get; set; }
        public double LogarithmBase { get; set; }
        public bool IsMarginVisible { get; set; }
        public bool IsInterlaced { get; set; }
        public Color InterlacedColor { get; set; }
        public bool IsLabelAutoFit { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public AxisArrowStyle ArrowStyle { get; set; }
        public string Title { get; set; }
        public Color TitleForeColor { get; set; }
        public Font TitleFont { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public LabelStyle LabelStyle { get; set; }
        public Grid MajorGrid { get; set; }
        public Grid MinorGrid { get; set; }
        public TickMark MajorTickMark { get; set; }
        public TickMark MinorTickMark { get; set; }
        public StripLinesCollection StripLines { get; private set; }
        public CustomLabelsCollection CustomLabels { get; private set; }

        internal bool IsVertical { get { return axisName == AxisName.Y || axisName == AxisName.Y2; } }

        internal void Invalidate() { if (area != null && area.chart != null) area.chart.InvalidateChart(); }

        /// <summary>A value in axis units (its logarithm on a logarithmic axis).</summary>
        internal double ToScale(double v)
        {
            if (!IsLogarithmic) return v;
            return v > 0 ? Math.Log(v, LogarithmBase) : double.NaN;
        }
        internal double FromScale(double s)
        {
            if (double.IsNaN(s) || !IsLogarithmic) return s;
            return Math.Pow(LogarithmBase, s);
        }

        internal double ViewMin { get { return ScaleMinimum; } }
        internal double ViewMax { get { return ScaleMaximum; } }

        /// <summary>The pixel along this axis for a position in axis units.</summary>
        internal double ScaleToPixel(double s)
        {
            RectangleF r = area.PlotRectangle;
            double min = ViewMin, max = ViewMax;
            double f = max == min ? 0 : (s - min) / (max - min);
            return IsVertical ? r.Bottom - f * r.Height : r.Left + f * r.Width;
        }

        internal double PixelToScale(double p)
        {
            RectangleF r = area.PlotRectangle;
            double f = IsVertical ? (r.Bottom - p) / r.Height : (p - r.Left) / r.Width;
            return ViewMin + f * (ViewMax - ViewMin);
        }

        public double ValueToPixelPosition(double axisValue)
        {
            area.EnsureLayout();
            return ScaleToPixel(ToScale(axisValue));
        }

        public double PixelPositionToValue(double position)
        {
            area.EnsureLayout();
            return FromScale(PixelToScale(position));
        }
    }
}
