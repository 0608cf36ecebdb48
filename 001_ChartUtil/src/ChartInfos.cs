/*
 * Plain data holders for what the chart control draws and styles: docked letters, the tooltip
 * look, inserted text, vertical and horizontal lines, images, colour bars, per-range series
 * colours, fixed-scale settings and logarithmic axis labels. Defaults are set in the property
 * initialisers, so a new instance can be stored and drawn without further setup. The overlay
 * classes carry an area name that the paint code compares with each ChartArea's Name to pick where
 * they draw. Some values stay text (X/Y positions, padding, rotateTransform), and the drawing code
 * parses them each time it paints. Parallel min/max arrays are paired with their colour list by
 * index.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ChartUtil
{
    /// <summary>
    /// 停靠文字（RotateLabel 显示的文字）。Bold、padding、rotateTransform 以字符串保存，使用时再解析。
    /// </summary>
    public class LetterInfo
    {
        public string areaName { get; set; } = "";
        public string Docking { get; set; } = "";
        public string Text { get; set; } = "";
        public string Name { get; set; } = "宋体";
        public int Size { get; set; } = 9;
        public string Bold { get; set; } = "False";
        public Color ForeColor { get; set; } = Color.Black;
        /// <summary>
        /// DrawLetters reads this with Convert.ToInt32 as the pixel gap from the docked edge, so it
        /// must hold integer text.
        /// </summary>
        public string padding { get; set; } = "0";
        /// <summary>
        /// Read with Convert.ToSingle; on a Left or Right dock, a value whose absolute value mod
        /// 180 is 90 (for example "270" or "-90") swaps the measured width and height.
        /// </summary>
        public string rotateTransform { get; set; } = "0";
        public bool CanMove { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>
    /// 鼠标悬停提示信息的样式，默认值与 GetBaseXml 中 Chart.ToopTip 的一致。
    /// </summary>
    public class TipInfo
    {
        public int TipWidth { get; set; } = 150;
        public Color TipBackColor { get; set; } = Color.FromArgb(150, 0, 0, 0);
        public Color TitleColor { get; set; } = Color.FromArgb(255, 0, 0);
        public string xFontName { get; set; } = "黑体";
        public int xFontSize { get; set; } = 9;
        public Color xFontColor { get; set; } = Color.FromArgb(255, 200, 10);
        public bool xFontBold { get; set; }
        public string xFontFormat { get; set; } = "";
        public string yFontName { get; set; } = "黑体";
        public int yFontSize { get; set; } = 9;
        public Color yFontColor { get; set; } = Color.White;
        public bool yFontBold { get; set; }
        public Color hLineColor { get; set; } = Color.White;
        public int hLineWidth { get; set; } = 1;
        public Color vLineColor { get; set; } = Color.White;
        public int vLineWidth { get; set; } = 1;
    }

    /// <summary>
    /// insert_character_* 插入的文字。IsAb 为 true 时 X、Y 是像素，否则是区域坐标轴上的值。
    /// </summary>
    public class FontInfo
    {
        public string areaName { get; set; } = "";
        /// <summary>
        /// Text because ToAxisValue accepts either a number or a date, which becomes its OLE
        /// Automation value; text that parses as neither makes DrawCharacters skip the entry.
        /// </summary>
        public string X { get; set; } = "0";
        public string Y { get; set; } = "0";
        public bool IsAb { get; set; }
        public string content { get; set; } = "";
        public string name { get; set; } = "宋体";
        public int size { get; set; } = 9;
        public Color color { get; set; } = Color.Black;
        public bool bold { get; set; }
        /// <summary>竖排文字</summary>
        public bool arrayV { get; set; }
    }

    /// <summary>
    /// 竖线。style 为 line（实线）、dotline、dashline。
    /// </summary>
    public class VlineInfo
    {
        public string areaName { get; set; } = "";
        /// <summary>
        /// A pixel position when IsAb is true, otherwise a primary X-axis value; a line that lands
        /// outside the plot area's width is not drawn.
        /// </summary>
        public double X { get; set; }
        public bool IsAb { get; set; }
        /// <summary>
        /// Compared without regard to case; any value other than dotline or dashline gives a solid
        /// pen.
        /// </summary>
        public string style { get; set; } = "line";
        public double width { get; set; } = 1;
        public Color color { get; set; } = Color.Black;
    }

    /// <summary>
    /// 横线，Y 为区域 Y 轴上的值。
    /// </summary>
    public class HlineInfo
    {
        public string areaName { get; set; } = "";
        /// <summary>
        /// Always converted through the area's primary Y axis; a line outside the plot area's
        /// height is skipped.
        /// </summary>
        public double Y { get; set; }
        public string style { get; set; } = "line";
        public double width { get; set; } = 1;
        public Color color { get; set; } = Color.Black;
    }

    /// <summary>
    /// 插入的图片，name 为所在区域名称。
    /// </summary>
    public class ImageInfo
    {
        public ImageInfo() { }
        /// <summary>
        /// The area name is stored in name, and DrawImages removes its spaces before comparing it
        /// with the area. With isAb true, x and y are the image's top-left pixel; otherwise they
        /// are axis values at the image's centre.
        /// </summary>
        public ImageInfo(double x, double y, string path, string areaName, bool isAb)
        {
            X = x;
            Y = y;
            this.path = path;
            name = areaName;
            IsAb = isAb;
        }
        public string name { get; set; } = "";
        public double X { get; set; }
        public double Y { get; set; }
        public string path { get; set; } = "";
        public bool IsAb { get; set; }
    }

    /// <summary>
    /// 彩色指示条：沿区域 Y 轴（yName）按值段 minArray[i]..maxArray[i] 画 colorArray[i]。
    /// </summary>
    public class ColorsBarInfo
    {
        public string areaName { get; set; } = "";
        public string yName { get; set; } = "";
        public int width { get; set; } = 10;
        /// <summary>
        /// Only the first n segments are drawn, where n is the shortest of the two arrays and
        /// colorArray; each segment may give min and max in either order.
        /// </summary>
        public double[] minArray { get; set; } = new double[0];
        public double[] maxArray { get; set; } = new double[0];
        public List<Color> colorArray { get; set; } = new List<Color>();
    }

    /// <summary>
    /// 多彩序列：值落在 minArray[i]..maxArray[i] 的点取 colorArray[i]。
    /// </summary>
    public class SeriesColorInfo
    {
        public string seriesName { get; set; } = "";
        public double[] minArray { get; set; } = new double[0];
        public double[] maxArray { get; set; } = new double[0];
        public List<PointColor> colorArray { get; set; } = new List<PointColor>();
    }

    public class PointColor
    {
        public Color Color { get; set; }
        public Color SecondColor { get; set; }
        public Color BorderColor { get; set; }
    }

    /// <summary>
    /// 序列 XML 中 Series.Colors 的一个颜色段。
    /// </summary>
    public class SColor
    {
        public double min;
        public double max;
        public Color color;
        public Color BorderColor;
        public Color BackSecondaryColor;

        /// <summary>min 含、max 不含，与多彩序列的取段方式一致</summary>
        public bool IsInRange(double value)
        {
            // Half-open range: with segments 0..10 and 10..20, the value 10 falls only in the
            // second. NaN fails both comparisons and so matches no segment.
            return value >= min && value < max;
        }
    }

    /// <summary>
    /// 序列的固定刻度：以平均值（按 AvgFormat 取整，无数据时用 AvgConst）为中心、DaltaValue 为步长设 Y 轴范围。
    /// </summary>
    public class Dalta
    {
        public string SerieName { get; set; } = "";
        /// <summary>
        /// All three names read and write the same SerieName value.
        /// </summary>
        public string seriesName { get { return SerieName; } set { SerieName = value; } }
        public string skey { get { return SerieName; } set { SerieName = value; } }
        public double DaltaValue { get; set; }
        public double AvgConst { get; set; }
        public string AvgFormat { get; set; } = "";
    }

    /// <summary>
    /// 对数坐标轴：其自带标签被设为透明，由 Chart_PostPaint 按这里的字体和颜色画成 10 的幂。
    /// </summary>
    public class LogInfo
    {
        /// <summary>
        /// DrawLogLabels places labels for "X", "X2" and "Y2" exactly as written; any other name is
        /// placed as a left Y axis. Names starting with "X" are treated as horizontal.
        /// </summary>
        public string AreaName { get; set; }
        public string AxisName { get; set; }
        public double LogarithmBase { get; set; } = 10;
        public Color FontColor { get; set; } = Color.Black;
        /// <summary>
        /// When null, the control's own Font is used; the exponent is drawn at 70% of this size.
        /// </summary>
        public Font LogFont { get; set; }
    }
}
