// Plain stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting): the small chart
// elements (positions, grids, tick marks, labels, scale views, strip lines, titles, legends,
// border skin, 3D style, cursors). They hold their values; Chart's painting reads them.
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class ChartElement : IDisposable
    {
        public object Tag { get; set; }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }

    public abstract class ChartNamedElement : ChartElement
    {
        string _name = "";
        public virtual string Name { get { return _name; } set { _name = value ?? ""; } }
        public override string ToString() { return GetType().Name + "-" + Name; }
    }

    /// <summary>A position in percent of the chart (or of the area, for InnerPlotPosition);
    /// Auto until one of X, Y, Width, Height is set.</summary>
    public class ElementPosition : ChartElement
    {
        float _x, _y, _width, _height;
        public ElementPosition() { Auto = true; }
        public ElementPosition(float x, float y, float width, float height) { _x = x; _y = y; _width = width; _height = height; Auto = false; }
        public bool Auto { get; set; }
        public float X { get { return _x; } set { _x = value; Auto = false; } }
        public float Y { get { return _y; } set { _y = value; Auto = false; } }
        public float Width { get { return _width; } set { _width = value; Auto = false; } }
        public float Height { get { return _height; } set { _height = value; Auto = false; } }
        public float Right { get { return _x + _width; } }
        public float Bottom { get { return _y + _height; } }
        public RectangleF ToRectangleF() { return new RectangleF(_x, _y, _width, _height); }
        public void FromRectangleF(RectangleF rect) { _x = rect.X; _y = rect.Y; _width = rect.Width; _height = rect.Height; Auto = false; }
        internal void SetComputed(RectangleF rect) { _x = rect.X; _y = rect.Y; _width = rect.Width; _height = rect.Height; }
        public override string ToString() { return Auto ? "Auto" : string.Format("X={0}, Y={1}, Width={2}, Height={3}", _x, _y, _width, _height); }
    }

    public class Grid
    {
        public Grid() { Enabled = true; LineColor = Color.Black; LineWidth = 1; LineDashStyle = ChartDashStyle.Solid; Interval = double.NaN; IntervalOffset = double.NaN; IntervalType = DateTimeIntervalType.NotSet; IntervalOffsetType = DateTimeIntervalType.NotSet; }
        public bool Enabled { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
    }

    public class TickMark : Grid
    {
        public TickMark() { Size = 1; TickMarkStyle = TickMarkStyle.OutsideArea; }
        public float Size { get; set; }
        public TickMarkStyle TickMarkStyle { get; set; }
    }

    public class LabelStyle
    {
        public LabelStyle() { Enabled = true; Font = new Font("Microsoft Sans Serif", 8F); ForeColor = Color.Black; Format = ""; IsEndLabelVisible = true; Interval = double.NaN; IntervalOffset = double.NaN; IntervalType = DateTimeIntervalType.NotSet; IntervalOffsetType = DateTimeIntervalType.NotSet; }
        public bool Enabled { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public string Format { get; set; }
        public int Angle { get; set; }
        public bool IsEndLabelVisible { get; set; }
        public bool IsStaggered { get; set; }
        public bool TruncatedLabels { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
    }

    /// <summary>The visible part of an axis: the whole scale unless Zoom sets a view.</summary>
    public class AxisScaleView
    {
        internal Axis axis;
        public AxisScaleView() { Zoomable = true; SmallScrollSize = double.NaN; SmallScrollMinSize = 1.0; MinSize = double.NaN; Position = double.NaN; Size = double.NaN; SmallScrollSizeType = DateTimeIntervalType.Auto; SmallScrollMinSizeType = DateTimeIntervalType.Auto; SizeType = DateTimeIntervalType.Auto; MinSizeType = DateTimeIntervalType.Auto; }
        public bool Zoomable { get; set; }
        public double SmallScrollSize { get; set; }
        public DateTimeIntervalType SmallScrollSizeType { get; set; }
        public double SmallScrollMinSize { get; set; }
        public DateTimeIntervalType SmallScrollMinSizeType { get; set; }
        public double MinSize { get; set; }
        public DateTimeIntervalType MinSizeType { get; set; }
        public double Position { get; set; }
        public double Size { get; set; }
        public DateTimeIntervalType SizeType { get; set; }
        public bool IsZoomed { get { return !double.IsNaN(Position) && !double.IsNaN(Size); } }
        public double ViewMinimum { get { return IsZoomed ? Position : (axis == null ? double.NaN : axis.ScaleMinimum); } }
        public double ViewMaximum { get { return IsZoomed ? Position + Size : (axis == null ? double.NaN : axis.ScaleMaximum); } }
        public void Zoom(double viewStart, double viewEnd) { Position = Math.Min(viewStart, viewEnd); Size = Math.Abs(viewEnd - viewStart); Changed(); }
        public void Zoom(double viewPosition, double viewSize, DateTimeIntervalType viewSizeType) { Position = viewPosition; Size = viewSize; SizeType = viewSizeType; Changed(); }
        public void ZoomReset() { ZoomReset(1); }
        public void ZoomReset(int numberOfViews) { Position = double.NaN; Size = double.NaN; Changed(); }
        public void Scroll(double newPosition) { if (IsZoomed) { Position = newPosition; Changed(); } }
        void Changed() { if (axis != null) axis.Invalidate(); }
    }

    public class StripLine : ChartElement
    {
        public StripLine() { BackColor = Color.Empty; BorderColor = Color.Empty; BorderWidth = 1; BorderDashStyle = ChartDashStyle.Solid; ForeColor = Color.Black; Font = new Font("Microsoft Sans Serif", 8F); Text = ""; ToolTip = ""; TextAlignment = StringAlignment.Far; TextLineAlignment = StringAlignment.Near; IntervalType = DateTimeIntervalType.Auto; IntervalOffsetType = DateTimeIntervalType.Auto; StripWidthType = DateTimeIntervalType.Auto; }
        public string Name { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public double StripWidth { get; set; }
        public DateTimeIntervalType StripWidthType { get; set; }
        public Color BackColor { get; set; }
        public Color BackSecondaryColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public string Text { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public StringAlignment TextLineAlignment { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public string ToolTip { get; set; }
    }

    public class CustomLabel : ChartNamedElement
    {
        public CustomLabel() { ForeColor = Color.Empty; Text = ""; ToolTip = ""; }
        public CustomLabel(double fromPosition, double toPosition, string text, int labelRow, LabelMarkStyle markStyle) : this()
        { FromPosition = fromPosition; ToPosition = toPosition; Text = text; RowIndex = labelRow; LabelMark = markStyle; }
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
        public Color ForeColor { get; set; }
        public int RowIndex { get; set; }
        public LabelMarkStyle LabelMark { get; set; }
        public string ToolTip { get; set; }
    }

    public class Title : ChartNamedElement
    {
        public Title() { Text = ""; Font = new Font("Microsoft Sans Serif", 8F); ForeColor = Color.Black; BackColor = Color.Empty; BorderColor = Color.Empty; Docking = Docking.Top; Alignment = ContentAlignment.MiddleCenter; Visible = true; DockedToChartArea = "NotSet"; Position = new ElementPosition(); ToolTip = ""; }
        public Title(string text) : this() { Text = text; }
        public Title(string text, Docking docking) : this(text) { Docking = docking; }
        public Title(string text, Docking docking, Font font, Color color) : this(text, docking) { Font = font; ForeColor = color; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public Docking Docking { get; set; }
        public ContentAlignment Alignment { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public TextStyle TextStyle { get; set; }
        public bool Visible { get; set; }
        public string DockedToChartArea { get; set; }
        public bool IsDockedInsideChartArea { get; set; }
        public ElementPosition Position { get; set; }
        public string ToolTip { get; set; }
    }

    public class Legend : ChartNamedElement
    {
        public Legend() { Enabled = true; Docking = Docking.Right; Alignment = StringAlignment.Near; BackColor = Color.Empty; ForeColor = Color.Black; Font = new Font("Microsoft Sans Serif", 8F); DockedToChartArea = "NotSet"; Position = new ElementPosition(); Title = ""; }
        public Legend(string name) : this() { Name = name; }
        public bool Enabled { get; set; }
        public Docking Docking { get; set; }
        public StringAlignment Alignment { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public string Title { get; set; }
        public string DockedToChartArea { get; set; }
        public bool IsDockedInsideChartArea { get; set; }
        public ElementPosition Position { get; set; }
    }

    public class BorderSkin : ChartElement
    {
        public BorderSkin() { PageColor = Color.White; BackColor = Color.Gray; BorderColor = Color.Black; BorderWidth = 1; BorderDashStyle = ChartDashStyle.NotSet; }
        public BorderSkinStyle SkinStyle { get; set; }
        public Color PageColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
    }

    /// <summary>Held only: the stand-in draws no 3D.</summary>
    public class ChartArea3DStyle
    {
        public ChartArea3DStyle() { Inclination = 30; Rotation = 30; PointDepth = 100; PointGapDepth = 100; WallWidth = 7; IsRightAngleAxes = true; LightStyle = LightStyle.Simplistic; }
        public bool Enable3D { get; set; }
        public int Inclination { get; set; }
        public int Rotation { get; set; }
        public int Perspective { get; set; }
        public int PointDepth { get; set; }
        public int PointGapDepth { get; set; }
        public int WallWidth { get; set; }
        public bool IsClustered { get; set; }
        public bool IsRightAngleAxes { get; set; }
        public LightStyle LightStyle { get; set; }
    }

    /// <summary>An area's cursor: a line at Position on its axis and a selected range, drawn
    /// by the chart; with IsUserEnabled / IsUserSelectionEnabled the mouse moves them.</summary>
    public class Cursor
    {
        internal ChartArea area;
        internal bool isX;
        public Cursor() { LineColor = Color.Red; LineWidth = 1; LineDashStyle = ChartDashStyle.Solid; SelectionColor = Color.LightGray; Position = double.NaN; SelectionStart = double.NaN; SelectionEnd = double.NaN; Interval = 1; IntervalType = DateTimeIntervalType.Auto; IntervalOffsetType = DateTimeIntervalType.Auto; AutoScroll = true; }
        public AxisType AxisType { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public Color LineColor { get; set; }
        public int LineWidth { get; set; }
        public ChartDashStyle LineDashStyle { get; set; }
        public Color SelectionColor { get; set; }
        public bool AutoScroll { get; set; }
        public double Position { get; set; }
        public double SelectionStart { get; set; }
        public double SelectionEnd { get; set; }
        public Axis Axis { get { return area == null ? null : (isX ? (AxisType == AxisType.Primary ? area.AxisX : area.AxisX2) : (AxisType == AxisType.Primary ? area.AxisY : area.AxisY2)); } }
        public void SetCursorPosition(double newPosition) { Position = newPosition; if (area != null) area.Invalidate(); }
        public void SetSelectionPosition(double newStart, double newEnd) { SelectionStart = newStart; SelectionEnd = newEnd; if (area != null) area.Invalidate(); }
        public void SetCursorPixelPosition(PointF point, bool roundToBoundary)
        {
            Axis a = Axis;
            if (a == null) return;
            double v = a.PixelPositionToValue(isX ? point.X : point.Y);
            if (roundToBoundary && Interval > 0) v = Math.Round(v / Interval) * Interval;
            SetCursorPosition(v);
        }
    }
}
