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
        public RectangleF ToRectangleF() { return new RectangleF(_x, _y, _width, _height); }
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
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
    }

    /// <summary>The visible part of an axis: the whole scale unless Zoom sets a view.</summary>
    public class AxisScaleView
    {
        public AxisScaleView() { Zoomable = true; SmallScrollSize = double.NaN; SmallScrollMinSize = 1.0; Size = double.NaN; SmallScrollSizeType = DateTimeIntervalType.Auto; SmallScrollMinSizeType = DateTimeIntervalType.Auto; }
        public bool Zoomable { get; set; }
        public double SmallScrollSize { get; set; }
        public DateTimeIntervalType SmallScrollSizeType { get; set; }
        public double SmallScrollMinSize { get; set; }
        public DateTimeIntervalType SmallScrollMinSizeType { get; set; }
        public double Size { get; set; }
    }

    public class StripLine : ChartElement
    {
        public StripLine() { BackColor = Color.Empty; BorderColor = Color.Empty; BorderWidth = 1; BorderDashStyle = ChartDashStyle.Solid; ForeColor = Color.Black; Font = new Font("Microsoft Sans Serif", 8F); Text = ""; IntervalType = DateTimeIntervalType.Auto; IntervalOffsetType = DateTimeIntervalType.Auto; }
        public string Name { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        /// <summary>The band's width in axis values; 0 draws a line.</summary>
        public double StripWidth { get; set; }
        public Color BackColor { get; set; }
        public Color BackSecondaryColor { get; set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public ChartDashStyle BorderDashStyle { get; set; }
        public string Text { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public TextOrientation TextOrientation { get; set; }
    }

    public class CustomLabel : ChartNamedElement
    {
        public CustomLabel() { ForeColor = Color.Empty; Text = ""; }
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public string Text { get; set; }
        public Color ForeColor { get; set; }
    }

    public class Title : ChartNamedElement
    {
        public Title() { Text = ""; Font = new Font("Microsoft Sans Serif", 8F); ForeColor = Color.Black; BackColor = Color.Empty; BorderColor = Color.Empty; Docking = Docking.Top; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public Docking Docking { get; set; }
        public TextOrientation TextOrientation { get; set; }
    }

    public class Legend : ChartNamedElement
    {
        public Legend() { Enabled = true; Docking = Docking.Right; Alignment = StringAlignment.Near; BackColor = Color.Empty; ForeColor = Color.Black; Title = ""; }
        public bool Enabled { get; set; }
        public Docking Docking { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public string Title { get; set; }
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
        /// <summary>
        /// Of MS Chart's 3D settings only Enable3D exists here; Rotation, Inclination, PointDepth
        /// and the rest are absent.
        /// </summary>
        public bool Enable3D { get; set; }
    }

    /// <summary>An area's cursor: a line at Position on its axis, drawn by the chart.</summary>
    public class Cursor
    {
        internal ChartArea area;
        internal bool isX;
        public Cursor() { LineColor = Color.Red; LineWidth = 1; LineDashStyle = ChartDashStyle.Solid; SelectionColor = Color.LightGray; Position = double.NaN; Interval = 1; IntervalType = DateTimeIntervalType.Auto; IntervalOffsetType = DateTimeIntervalType.Auto; }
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
        public double Position { get; set; }
        internal Axis Axis { get { return area == null ? null : (isX ? (AxisType == AxisType.Primary ? area.AxisX : area.AxisX2) : (AxisType == AxisType.Primary ? area.AxisY : area.AxisY2)); } }
    }
}
