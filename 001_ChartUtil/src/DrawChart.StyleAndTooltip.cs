/*
 * Hosts a Chart inside the user control, configures its titles, axes, grid and border from
 * semicolon-separated key:value strings, and shows a hover tooltip panel over data points. The
 * constructor creates the chart and attaches the click, double-click, size, paint and mouse-move
 * handlers. On mouse move the code hit-tests the pointer, resets and refills the shared tooltip
 * fields (isTime, PointNote, NoteList, ColorList, MovePoint), then sizes, places and refreshes the
 * NoteInfo panel. NoteInfo_Paint reads only those fields, so they must be filled before Refresh;
 * it draws either one value or a grid of per-series values.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.ComponentModel.Design;

using System.Linq;
using System.Xml.Linq;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        System.ComponentModel.IContainer components = null;
        /// <summary>
        /// NoteLine is only hidden in the code here, when the pointer leaves a data point; NoteInfo
        /// is created on the first hover and then reused, being moved, resized, shown or hidden on
        /// later moves.
        /// </summary>
        Panel NoteLine = null;
        Panel NoteInfo = null;
        /// <summary>
        /// Both start at (-100, -100); in the tooltip flip tests pfStart is subtracted from the
        /// candidate position and pfEend.X is the right-hand bound, so placement depends on what
        /// these hold at hover time.
        /// </summary>
        PointF pfStart = new PointF(-100, -100);
        PointF pfEend = new PointF(-100, -100);
        /// <summary>
        /// Each entry is "seriesName|formattedY", built in myChart_MouseMove; ColorList holds the
        /// matching series colour at the same index, so both lists must keep the same length and
        /// order.
        /// </summary>
        List<string> NoteList = null;
        List<System.Drawing.Color> ColorList = null;
        /// <summary>
        /// A non-empty PointNote puts NoteInfo_Paint into single-value mode and the grid list is
        /// ignored; myChart_MouseMove clears it to empty before each rebuild.
        /// </summary>
        string PointNote = "";
        /// <summary>
        /// True when the hovered series has DateTime X values; the header then treats
        /// MovePoint.XValue as an OLE Automation date.
        /// </summary>
        bool isTime = false;
        List<LetterInfo> LetterList = new List<LetterInfo>();
        List<ImageInfo> InsertImageInfo = new List<ImageInfo>();
        List<FontInfo> InsertFontInfo = new List<FontInfo>();
        List<VlineInfo> InsertVlineInfo = new List<VlineInfo>();
        List<HlineInfo> InsertHlineInfo = new List<HlineInfo>();
        List<ColorsBarInfo> InsertColorsBarInfo = new List<ColorsBarInfo>();
        List<SeriesColorInfo> InsertSeriesColorInfo = new List<SeriesColorInfo>();
        /// <summary>
        /// Fonts, colours, title colour and TipWidth used by the tooltip; the x settings style the
        /// header line and the y settings style the value rows.
        /// </summary>
        TipInfo tipInfo = new TipInfo();
        List<Dalta> Daltas = new List<Dalta>();

        bool _removeSameLabel = false;
        string version = "1.0";//版本控制 目前就两个版本1.0和1.1其中1.0是老版本，1.1为重写后的版本
        bool isGdiDrawString = false;
        List<LogInfo> LogInfos = new List<LogInfo>();
        /// <summary>
        /// Draws the tooltip from the fields myChart_MouseMove filled: a header built from the
        /// hovered X value, then either the single PointNote text or one coloured marker and value
        /// per NoteList entry. Each brush is created and disposed in its own try block, so one
        /// failed draw leaves the others running.
        /// </summary>
        void NoteInfo_Paint(object sender, PaintEventArgs e)
        {

            Graphics g = NoteInfo.CreateGraphics();
            string header = "";

            // For DateTime series XValue is an OADate, where the fraction is the time of day (x.5
            // is noon), formatted with xFontFormat when that is non-empty and with the default
            // DateTime format otherwise.
            if (isTime)
            {
                if (tipInfo.xFontFormat != "")
                {
                    header = DateTime.FromOADate(MovePoint.XValue).ToString(tipInfo.xFontFormat);
                }
                else
                {
                    header = DateTime.FromOADate(MovePoint.XValue).ToString();
                }
            }
            else
            {
                // In single-value mode NoteList is null, so a Tag never reaches the header there;
                // the Tag is appended, after three spaces, only in grid mode.
                if (MovePoint.Tag != null && !object.Equals(NoteList, null))
                {
                    header = MovePoint.XValue.ToString()+"   "+MovePoint.Tag.ToString();
                }
                else
                {
                    header = MovePoint.XValue.ToString();
                }
            }

            // The header font comes from the x settings; in grid mode it is replaced by the y font
            // inside the row loop, after the header has been drawn.
            Font f;
            if (tipInfo.xFontBold)
            {
                f = new System.Drawing.Font(tipInfo.xFontName, tipInfo.xFontSize, System.Drawing.FontStyle.Bold);
            }
            else
            {
                f = new System.Drawing.Font(tipInfo.xFontName, tipInfo.xFontSize, System.Drawing.FontStyle.Regular);
            }
            // Single-value mode: the box is sized from the measured PointNote text, widths under
            // 100 are raised to 120, then 20 is added to the width and 30 to the height; a
            // measured 80 by 14 text gives a 140 by 44 box, inside a 165 by 54 panel when mouse
            // move measured the same size.
            if (!string.IsNullOrEmpty(PointNote))
            {
                float width = 0;
                float height = 0;

                LetterInfo li = new LetterInfo();
                li.Name = tipInfo.xFontName;
                li.Size = tipInfo.xFontSize;
                li.Bold = tipInfo.xFontBold.ToString();
                li.Text = PointNote;
                SumLetterWidthHeight(g, new List<LetterInfo> { li }, out width, out height);
                if (width < 100) width = 120;
                Rectangle rect = new Rectangle(0, 0, (int)width + 20, (int)height + 30);
                Brush brush = null;
                try
                {
                    brush = new SolidBrush(tipInfo.TipBackColor);
                    // The whole box is filled with rounded corners first, then its top 20 pixels
                    // are repainted in TitleColor with only the upper corners rounded, forming a
                    // title strip behind the header.
                    g.FillRoundedRectangle(brush, rect, 10, RectangleEdgeFilter.All);
                    if (null != brush)
                 {
                        brush.Dispose();
                        brush = null;
                    } 
                    Rectangle r1 = new Rectangle(rect.Location, rect.Size);
                    r1.Height = 20;
                    brush = new SolidBrush(tipInfo.TitleColor);
                    g.FillRoundedRectangle(brush, r1, 10,RectangleEdgeFilter.Top | RectangleEdgeFilter.Left | RectangleEdgeFilter.Right);
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (null != brush)
                    {
                        brush.Dispose();
                        brush = null;
                    }
                }
                Brush textBrush = null;
                try
                {
                    textBrush = new SolidBrush(tipInfo.xFontColor);
                    // The header sits in the title strip at (5, 5) and the note text goes below it
                    // at (25, 25).
                    g.DrawString(header, f, textBrush, new PointF(5, 5));
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (null != textBrush)
                    {
                        textBrush.Dispose();
                        textBrush = null;
                    }
                }
                try
                {
                    textBrush = new SolidBrush(tipInfo.xFontColor);
                    g.DrawString(PointNote, f, textBrush, new PointF(25, 25));
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (null != textBrush)
                    {
                        textBrush.Dispose();
                        textBrush = null;
                    }
                }
                // Returning here keeps the grid drawing below from running in single-value mode.
                return;
            }
            // Grid mode without entries draws nothing, leaving the panel transparent.
            if (NoteList == null || NoteList.Count == 0)
            {
                return;
            }
            int x1 = 0, y1 = 0,w=tipInfo.TipWidth, h = 0;

            // Height is 20 pixels per row plus 26 for the title strip and margin; above four
            // entries the rows are paired into two columns, so 5 entries give 3 rows and 3 * 20 +
            // 26 = 86 pixels, two fewer than the 88 pixel panel set on mouse move.
            h = NoteList.Count * 20 + 26;

            if (NoteList.Count > 4)
            {
                h = (NoteList.Count/2 + NoteList.Count%2) * 20 + 26;
            }
            int innerLeft = 6;
            int innerTop = 6;
            Rectangle rec = new Rectangle(x1, y1, w, h);
            Brush v = null;
            try
            {
                v = new SolidBrush(tipInfo.TipBackColor);
                g.FillRoundedRectangle(v, rec, 10, RectangleEdgeFilter.All);
                if (null != v)
                {
                    v.Dispose();
                    v = null;
                }
                Rectangle r1 = new Rectangle(rec.Location, rec.Size);
                r1.Height = 20;
                v = new SolidBrush(tipInfo.TitleColor);
                g.FillRoundedRectangle(v, r1, 10,RectangleEdgeFilter.Top | RectangleEdgeFilter.Left | RectangleEdgeFilter.Right);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (null != v)
                {
                    v.Dispose();
                    v = null;
                }
            }
            Brush z = null;
            try
            {
                z = new SolidBrush(tipInfo.xFontColor);
                // In grid mode the header is drawn at (16, 6), inside the 20 pixel title strip.
                g.DrawString(header, f, z, new PointF(innerLeft + 10, innerTop));
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (null != z)
                {
                    z.Dispose();
                    z = null;
                }
            }
            for (int i = 0; i < NoteList.Count; i++)
            {
                // Only fields 0 and 1 are read, so each entry is expected to hold exactly one '|'
                // separator between series name and value.
                string[] data = NoteList[i].Split('|');
                string name = data[0];
                string yValue = data[1];
                // A name containing '*' has its asterisks stripped and is shown after the value;
                // otherwise only the value appears, identified by its colour marker.
                if (name.IndexOf("*") != -1)
                {
                    yValue += "  " + name.Replace("*", "");
                }
                // The font is rebuilt from the y settings on every row, disposing the previous one
                // first.
                if (tipInfo.yFontBold)
                {
                    if (null != f)
                    {
                        f.Dispose();
                        f = null;
                    }
                    f = new System.Drawing.Font(tipInfo.yFontName, tipInfo.yFontSize, System.Drawing.FontStyle.Bold);
                }
                else
                {
                    if (null != f)
                    {
                        f.Dispose();
                        f = null;
                    }
                    f = new System.Drawing.Font(tipInfo.yFontName, tipInfo.yFontSize, System.Drawing.FontStyle.Regular);
                }
                Brush b1 = null;
                Brush b2 = null;
                try
                {
                    // ColorList is read at the same index as NoteList, so entry i gets the colour
                    // of the series that produced it.
                    b1 = new SolidBrush(ColorList[i]);
                    b2 = new SolidBrush(tipInfo.yFontColor);
                    // Under four entries rows stack in one column at 20 pixel steps below the
                    // title: entry i has its 5 by 15 colour bar at y = 6 + 20 + i * 20 + 5 and its
                    // text one pixel lower, 30 pixels from the left edge.
                    if (NoteList.Count < 4)
                    {
                        g.FillRectangle(b1, new Rectangle(innerLeft + 15, innerTop + 20 + i * 20 + 5, 5, 15));
                        g.DrawString(yValue, f, b2, new PointF(innerLeft + 30, innerTop + 20 + i * 20 + 6));
                    }
                    else
                    {
                        // Otherwise entries alternate between columns, even indexes on the left
                        // and odd ones starting at half of TipWidth, both on row i / 2, so entries
                        // 4 and 5 share the third row.
                        if (i % 2 == 0)
                        {
                            g.FillRectangle(b1, new Rectangle(innerLeft + 15, innerTop + 20 + (i / 2) * 20 + 5, 5, 15));
                            g.DrawString(yValue, f, b2, new PointF(innerLeft + 30, innerTop + 20 + (i / 2) * 20 + 6));
                        }
                        else
                        {
                            g.FillRectangle(b1, new Rectangle(tipInfo.TipWidth / 2 + (innerLeft + 5), innerTop + 20 + (i / 2) * 20 + 5, 5, 15));
                            g.DrawString(yValue, f, b2, new PointF(tipInfo.TipWidth / 2 + (innerLeft + 5) + 15, innerTop + 20 + (i / 2) * 20 + 6));
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    if (null != b1)
                    {
                        b1.Dispose();
                        b1 = null;
                    }
                    if (null != b2)
                    {
                        b2.Dispose();
                        b2 = null;
                    }
                }
            }
        }
        /// <summary>
        /// Reports the same fixed values for pdwSupportedOptions and pdwEnabledOptions whatever
        /// riid is passed.
        /// </summary>
        public void GetInterfaceSafetyOptions(int riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = 1;
            pdwEnabledOptions = 2;
        }
        public void SetInterfaceSafetyOptions(int riid, int dwOptionsSetMask, int dwEnabledOptions)
        {
        }
        bool _isDrag = false;
        Rectangle _rect = new Rectangle();
        bool _hasMove = false;
        Point _origin = new Point();

        /// <summary>
        /// Builds the chart that fills the control and routes its paint, mouse-move, click,
        /// double-click and size events to the handlers in this class; every set_* method works on
        /// _Chart, so they depend on this having run.
        /// </summary>
        public DrawChart()
        {
            InitializeComponent();
            this._Chart = new Chart();
            this._Chart.Location = new System.Drawing.Point(0, 0);
            this._Chart.Name = "myChart";
            this._Chart.PostPaint += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.ChartPaintEventArgs>(this.Chart_PostPaint);
            this._Chart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.myChart_MouseMove);
            this._Chart.MouseClick += new MouseEventHandler(Chart_MouseClick);
            this._Chart.DoubleClick += new System.EventHandler(Chart_DoubleClick);
            this._Chart.SizeChanged += new System.EventHandler(Chart_SizeChanged);
            _Chart.TabIndex = 1;
            _Chart.Dock = DockStyle.Fill;
            this.Dock = DockStyle.Fill;
            this.Controls.Add(_Chart);

            this.Name = "Chart";
            this.Size = new System.Drawing.Size(this.Width, this.Height);
        }
        /// <summary>
        /// Runs only when a ChartMouseClick handler is attached. A hit on an axis whose name
        /// contains 'Y' (AxisY or AxisY2) records that area and axis as the selection; any other
        /// hit clears both names. The event is raised only when the hit lands on a series, so
        /// clicking an axis changes the selection without notifying handlers.
        /// </summary>
        private void Chart_MouseClick(object sender, MouseEventArgs e)
        {
            if (ChartMouseClick != null)
            {
                HitTestResult ht = _Chart.HitTest(e.X, e.Y);
                if (ht != null && ht.Axis != null)
                {
                    if (ht.Axis.AxisName.ToString().IndexOf('Y') != -1)
                    {
                        _SelectAreaName = ht.ChartArea.Name;
                        _SelectAxisName = ht.Axis.AxisName.ToString();
                    }
                    else
                    {
                        _SelectAreaName = "";
                        _SelectAxisName = "";
                    }
                }
                else
                {
                    _SelectAreaName = "";
                    _SelectAxisName = "";
                }
                if (ht.Series != null)
                {
                    ChartMouseClick(sender, e);
                }
            }
        }
        private void Chart_DoubleClick(object sender, EventArgs e)
        {
            if (ChartMouseDoubleClick != null)
            {
                ChartMouseDoubleClick(sender, e);
            }
        }
        /// <summary>
        /// Selection written by Chart_MouseClick; empty strings mean no Y axis is selected.
        /// </summary>
        string _SelectAreaName = "";
        string _SelectAxisName = "";
        #region 其他图表参数的设置 所有图表都进行方法的私有化
        /// <summary>
        /// Applies a grid spec such as "Style:Dash;Width:2;Interval:10;". Keys are matched ignoring
        /// case and all spaces are removed from keys and values; each assignment has its own try,
        /// so a bad value leaves that setting unchanged and the other keys still apply.
        /// </summary>
        private void set_axis(Grid gr, string strTyle)
        {
            string[] axisParam = null; string[] tem = null;
            string key = ""; string value = "";
            string _value = strTyle;
            axisParam = _value.Split(';');
            // The loop stops before the last segment, so the spec must end with ';':
            // "Width:2;Interval:5" applies only Width. Every read segment needs a ':' because
            // tem[1] is read outside the try.
            for (int i = 0; i < axisParam.Length - 1; i++)
            {
                tem = axisParam[i].Split(':');//变成了多个
                key = tem[0].Replace(" ", "");
                value = tem[1].Replace(" ", "");
                switch (key.ToLower())
                {
                    case "style":
                        try
                        {
                            gr.LineDashStyle = (ChartDashStyle)Enum.Parse(typeof(ChartDashStyle), value);
                        }
                        catch { }
                        break;
                    case "width":
                        try
                        {
                            gr.LineWidth = Convert.ToInt32(value);
                        }
                        catch { }
                        break;
                    case "color":
                        try
                        {
                            gr.LineColor = FamtStringColor(value);
                        }
                        catch { }
                        break;
                    case "interval":
                        try
                        {
                            gr.Interval = Convert.ToDouble(value);
                        }
                        catch { }
                        break;
                }
            }
        }
        #endregion
        #region 2017年3月28日 设置图表大小
        /// <summary>
        /// Makes the control 10 pixels larger than the chart in each direction, so 400 by 300 gives
        /// a 410 by 310 control; any exception is swallowed.
        /// </summary>
        public void set_chart_size(int width, int height)
        {
            try
            {
                this.Size = new System.Drawing.Size(width + 10, height + 10);
                try
                {
                    _Chart.Size = new System.Drawing.Size(width, height);
                    _Chart.ResumeLayout();
                }
                catch { }
            }
            catch { }
        }
        #endregion
        #region 2017年3月28日 1 设置图表标题对象的 文字和样式

        /*
        要求设置的内容有：文本，名称，大小，颜色，居民，排列方式， 方向
        参数解析格式：
        Content:图表;Name:宋体;Size:10;Color:#FF0000，Bold:false;Border:holid;Arraystyle:H;Dirction: ;
        */
        public void set_chart_name(string font)
        {
            // Builds a new Title from a spec like "Content:Sales;Size:12;Bold:true;" and adds it,
            // so each call adds another title instead of replacing one. The font is created after
            // the loop from defaults of 9 point regular, so key order does not matter.
            string[] param = font.Split(';'); string key = "", value = "";
            Title t = new Title();
            string strName = "宋体"; float strSize = 9f; bool strBold = false;
            // Same trailing ';' rule as set_axis; spaces are stripped from values, so content
            // "Monthly Sales" is shown as "MonthlySales".
            for (int i = 0; i < param.Length - 1; i++)
            {
                key = param[i].Split(':')[0].Replace(" ", "");
                value = param[i].Split(':')[1].Replace(" ", "");
                switch (key.ToLower())
                {
                    case "content":
                        t.Text = value;
                        break;
                    case "name":
                        strName = value;
                        break;
                    case "size":
                        try
                        {
                            strSize = Convert.ToSingle(value);
                        }
                        catch { }
                        break;
                    case "color":
                        t.ForeColor = FamtStringColor(value);
                        break;
                    case "bold":
                        try
                        {
                            strBold = bool.Parse(value);
                        }
                        catch { }
                        break;
                    case "arraystyle":
                        // Any value other than "h" rotates the title 90 degrees; without this key
                        // the default orientation stays.
                        if (value.ToLower() != "h")
                        {
                            t.TextOrientation = TextOrientation.Rotated90;
                        }
                        break;
                    case "direction":
                        // Only up, down and left are recognised; any other value, an empty one
                        // included, docks the title on the right.
                        switch (value.ToLower())
                        {
                            case "up":
                                t.Docking = Docking.Top;
                                break;
                            case "down":
                                t.Docking = Docking.Bottom;
                                break;
                            case "left":
                                t.Docking = Docking.Left;
                                break;
                            default:
                                t.Docking = Docking.Right;
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
            if (strBold)
            {
                t.Font = new Font(strName, strSize, FontStyle.Bold);
            }
            else
            {
                t.Font = new Font(strName, strSize, FontStyle.Regular);
            }
            _Chart.Titles.Add(t);
        }
        #endregion
        #region 2017年3月28日 2 设置图表相对位置
        /// <summary>
        /// 图表相对位置调整
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void set_chart_location(int x, int y)
        {
            // Moves the chart within the control; exceptions are ignored.
            try
            {
                _Chart.Location = new System.Drawing.Point(x, y);
            }
            catch { }
        }
        #endregion
        #region 2017年3月28日 3 修饰图表
        /// <summary>
        /// 修饰图表
        /// </summary>
        /// <param name="style"></param>
        public void set_chart_style(string style)
        {
            // Parses a chart appearance spec with keys matched in lower case; unlike the other
            // parsers, values keep their spaces. The Enum.Parse cases have no try, so an unknown
            // enum name throws ArgumentException out of the method after earlier keys were already
            // applied, while a bad border width is simply ignored.
            string[] param = style.Split(';'); string key = "", value = "";
            for (int i = 0; i < param.Length - 1; i++)
            {
                key = param[i].Split(':')[0].Replace(" ", "").ToLower();
                value = param[i].Split(':')[1];
                switch (key.ToLower())
                {
                    case "backcolor":
                        _Chart.BackColor = FamtStringColor(value);////背景色
                        break;
                    case "gradientstyle":
                        _Chart.BackGradientStyle = (GradientStyle)Enum.Parse(typeof(GradientStyle), value);////背景色的类型
                        break;
                    case "secondarycolor":
                        _Chart.BackSecondaryColor = FamtStringColor(value);////背景二号色
                        break;
                    case "bordercolor":
                        _Chart.BorderlineColor = FamtStringColor(value);////边框色
                        break;
                    case "borderdashstyle":
                        _Chart.BorderlineDashStyle = (ChartDashStyle)Enum.Parse(typeof(ChartDashStyle), value);////边框风格
                        break;
                    case "borderwidth":
                        try
                        {
                            _Chart.BorderlineWidth = Convert.ToInt32(value);////边框宽度
                        }
                        catch { }
                        break;
                    case "borderskin":
                        // The value must be a BorderSkinStyle name such as Emboss.
                        _Chart.BorderSkin.SkinStyle = (BorderSkinStyle)Enum.Parse(typeof(BorderSkinStyle), value);////边框皮肤
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

        #region 2017年3月28日 5 坐标轴标记设置
        /*
         参数说明：
        1:输入axis，可选值为x_top,x_bottom,y_left,y_right
        2:输入areaName,可选值为chart中命名的chartarea中的value值，一下参数方法相同
        3:设置font，参数范例：Content:曲线图X轴;Name:宋体;Size:10;Color:#FF0000，Bold:false;Border:holid;ArrayStyle:H;可选参数
          Content代表显示的内容，Name代表显示的字体名称，Size显示的字体大小，Color显示的颜色，bold是否加粗，暂时舍弃border,ArrayStyle代表数据显示的排列方式H为水平，V为垂直
        4:text，显示的具体文本值,可选参数
        */
        public void set_axis_note(string axis, string areaName, string font = "", object text = null)
        {
            // Applies the note to the chosen axis of every chart area whose name matches areaName
            // ignoring case, with spaces stripped only from the argument. An unrecognised axis
            // string returns at once without touching any area.
            Axis ax;
            foreach (ChartArea y in _Chart.ChartAreas)
            {
                if (y.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    ax = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case "x_top":
                            ax = y.AxisX2;
                            break;
                        case "x_bottom":
                            ax = y.AxisX;
                            break;
                        case "y_left":
                            ax = y.AxisY;
                            break;
                        case "y_right":
                            ax = y.AxisY2;
                            break;
                        default:
                            return;
                    }
                    // The axis is enabled before the text checks, so even a call with no font and
                    // no text turns it on.
                    ax.Enabled = AxisEnabled.True;
                    // A non-null text wins: only the title text is set and font is ignored;
                    // otherwise the font spec supplies content, colour, orientation and font.
                    if (text == null)
                    {
                        if (font.Trim() == "")
                        {
                            return;
                        }
                        string[] param = font.Split(';'); string key = "", value = "";
                        //默认设置
                        string strName = "宋体"; float strSize = 9f; bool strBold = false;
                        for (int i = 0; i < param.Length - 1; i++)
                        {
                            key = param[i].Split(':')[0].Replace(" ", "");
                            value = param[i].Split(':')[1].Replace(" ", "");
                            switch (key.ToLower())
                            {
                                case "content":
                                    ax.Title = value;
                                    break;
                                case "name":
                                    strName = value;
                                    break;
                                case "size":
                                    try
                                    {
                                        strSize = Convert.ToSingle(value);
                                    }
                                    catch { }
                                    break;
                                case "color":
                                    ax.TitleForeColor = FamtStringColor(value);
                                    break;
                                case "bold":
                                    try
                                    {
                                        strBold = bool.Parse(value);
                                    }
                                    catch { }
                                    break;
                                case "arraystyle":
                                    try
                                    {
                                        // Here the value must be a TextOrientation name such as
                                        // Rotated90 or Horizontal; anything else is caught and
                                        // leaves the orientation unchanged.
                                        ax.TextOrientation = (TextOrientation)Enum.Parse(typeof(TextOrientation), value);
                                    }
                                    catch { }
                                    break;
                                default:
                                    break;
                            }
                        }
                        // The title font is always replaced, so keys left out fall back to 9 point
                        // regular rather than keeping the previous font.
                        if (strBold)
                        {
                            ax.TitleFont = new Font(strName, strSize, FontStyle.Bold);
                        }
                        else
                        {
                            ax.TitleFont = new Font(strName, strSize, FontStyle.Regular);
                        }
                    }
                    else
                    {
                        ax.Title = text.ToString();
                    }
                }
            }
        }
        #endregion
        #region 2017年3月28日 5坐标刻度 显示或者隐藏
        /// <summary>
        /// Shows or hides one axis in each matching area: only "true", in any case and spacing,
        /// enables it; every other flag, such as "yes" or "1", disables it.
        /// </summary>
        public void set_axis_show(string axis, string showFlag, string areaName)
        {
            showFlag = showFlag.Replace(" ", "").ToLower();
            Axis ax;
            foreach (ChartArea y in _Chart.ChartAreas)
            {
                if (y.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    ax = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case "x_top":
                            ax = y.AxisX2;
                            break;
                        case "x_bottom":
                            ax = y.AxisX;
                            break;
                        case "y_left":
                            ax = y.AxisY;
                            break;
                        case "y_right":
                            ax = y.AxisY2;
                            break;
                        default:
                            return;
                    }
                    if (showFlag == "true")
                    {
                        ax.Enabled = AxisEnabled.True;
                    }
                    else
                    {
                        ax.Enabled = AxisEnabled.False;
                    }
                }
            }
        }
        #endregion



        /// <summary>
        /// Setting the property stores the element and then calls LoadChartXml, so every assignment
        /// reruns it, even with the same element; the getter has no side effects.
        /// </summary>
        public System.Xml.Linq.XElement ChartXML { get { return _chartXML; } set { _chartXML = value; LoadChartXml(); } }
        #region 数据一定值鼠标移动弹出提示信息
        /// <summary>
        /// Decides whether the pointer is on a data point, fills the shared tooltip fields and
        /// positions NoteInfo, whose Paint handler then draws them.
        /// </summary>
        void myChart_MouseMove(object sender, MouseEventArgs e)
        {
            bool getPointValue = true;//是否显示悬停时数据点的值
            // Any series above 50000 points turns tooltips off for the whole chart, not only for
            // that series.
            foreach (Series S in _Chart.Series)
            {
                if (S.Points.Count > 50000)
                {
                    getPointValue = false;//50000以上数据关闭显示悬停时数据点的值提示
                }
            }
            if (!getPointValue)//关闭显示就退出
            {
                return;
            }
            HitTestResult test;
            try
            {
                // A failing hit test drops this move event silently.
                test = _Chart.HitTest(e.X, e.Y);
            }
            catch { return; }
            Series series = test.Series;
            if (!object.Equals(series, null) && test.PointIndex >= 0)
            {
                // Rebuild only when the hovered point changed or the panel does not exist yet;
                // staying on the same point just reshows the panel.
                if (series.Points[test.PointIndex] != MovePoint || object.Equals(NoteInfo, null))
                {
                    // Mode fields are cleared before rebuilding so nothing from the previous point
                    // leaks into NoteInfo_Paint.
                    isTime = false;
                    NoteList = null;
                    ColorList = null;
                    PointNote = "";
                    if (series.XValueType == ChartValueType.DateTime)
                    {
                        isTime = true;
                    }
                    this.Cursor = Cursors.Hand;
                    MovePoint = series.Points[test.PointIndex];
                    //气泡图
                    List<SeriesChartType> noMuilt = new List<SeriesChartType> { SeriesChartType.Point, SeriesChartType.RangeColumn, SeriesChartType.Column, SeriesChartType.Bubble };
                    // Point, RangeColumn, Column and Bubble series show just the hovered point:
                    // its Tag if set, otherwise its first Y value.
                    if (noMuilt.Contains(series.ChartType))
                    {
                        if (object.Equals(MovePoint.Tag, null))
                        {
                            if (double.IsNaN(MovePoint.YValues[0]))
                            {
                                // Returning here keeps MovePoint set to this point, so further
                                // moves over it skip the rebuild while NoteInfo exists.
                                return;
                            }
                            PointNote = MovePoint.YValues[0].ToString();
                        }
                        else
                        {
                            PointNote = MovePoint.Tag.ToString();
                        }
                        // The tooltip starts 20 pixels right of and below the pointer and flips to
                        // the other side when it would pass the right bound or the control height.
                        int x = e.X + 20, y = e.Y + 20;
                        float width = 0; float height = 0;
                        LetterInfo li = new LetterInfo();
                        li.Name = tipInfo.yFontName;
                        li.Size = tipInfo.yFontSize;
                        li.Bold = tipInfo.yFontBold.ToString();
                        li.Text = PointNote;
                        SumLetterWidthHeight(this.CreateGraphics(), new List<LetterInfo> { li }, out width, out height);
                        // Text under 100 pixels wide is given 120, so a 60 pixel value still gets
                        // a 120 pixel box.
                        if (width < 100) width = 120;
                        if (x + width + 10 - pfStart.X > pfEend.X)
                        {
                            x = x - (int)width - 15;
                        }
                        if (y + (int)height + 10 + 20 - pfStart.Y > this.Height)
                        {
                            y = y - (int)height - 15;
                        }
                        if (!object.Equals(NoteInfo, null))
                        {
                            NoteInfo.Visible = true;
                            NoteInfo.Location = new System.Drawing.Point(x, y);
                            NoteInfo.BackColor = System.Drawing.Color.Transparent;
                            // The panel is 45 pixels wider and 40 taller than the text so the box
                            // NoteInfo_Paint draws, which adds 20 and 30, fits inside it.
                            NoteInfo.Width = (int)width + 45;
                            NoteInfo.Height = (int)height + 40;
                            NoteInfo.Refresh();
                        }
                        else
                        {
                            NoteInfo = new Panel();
                            NoteInfo.Location = new System.Drawing.Point(x, y);
                            NoteInfo.BackColor = System.Drawing.Color.Transparent;
                            NoteInfo.Width = (int)width + 45;
                            NoteInfo.Height = (int)height + 40;
                            // The Paint handler is attached only when the panel is created; later
                            // hovers reuse the same panel and handler.
                            NoteInfo.Paint += new PaintEventHandler(this.NoteInfo_Paint);
                            NoteInfo.Refresh();
                            _Chart.Controls.Add(NoteInfo);
                        }
                    }
                    else//不是气泡图
                    {
                        NoteList = new List<string>();
                        ColorList = new List<System.Drawing.Color>();
                        //获取当次显示各系列的x值对应的y值
                        foreach (Series s in _Chart.Series)
                        {
                            // Collects values from series drawn like the hovered one: single-point
                            // chart types, series with another X value type and series bound to
                            // another legend are skipped.
                            if (noMuilt.Contains(s.ChartType) || s.XValueType != series.XValueType || s.Legend != series.Legend)
                            {
                                continue; //气泡图不显示
                            }
                            foreach (DataPoint dp in s.Points)
                            {
                                if (double.IsNaN(dp.YValues[0]))
                                {
                                    continue;
                                }
                                // Only the first point with exactly the hovered X counts per
                                // series; an empty point there adds nothing but still ends the
                                // search for that series.
                                if (dp.XValue == MovePoint.XValue)
                                {
                                    // If the hovered point's own Y is NaN every match is skipped,
                                    // NoteList stays empty and the method returns below.
                                    if (double.IsNaN(MovePoint.YValues[0]))
                                    {
                                        continue;
                                    }
                                    if (dp.IsEmpty == false)
                                    {
                                        // The value is formatted with the Y axis label format of
                                        // the series' own chart area, so a format of "N2" turns
                                        // 3.14159 into "3.14".
                                        NoteList.Add(s.Name + "|" + dp.YValues[0].ToString(_Chart.ChartAreas[s.ChartArea].AxisY.LabelStyle.Format));
                                        ColorList.Add(s.Color);
                                    }
                                    break;
                                }
                            }
                        }
                        if (NoteList.Count == 0)
                        {
                            return;
                        }
                        int x = e.X + 20, y = e.Y + 20;
                        // Shift left by TipWidth plus 25 when the fixed-width tooltip would cross
                        // pfEend.X.
                        if (x + tipInfo.TipWidth + 5 - pfStart.X > pfEend.X)
                        {
                            x = x - tipInfo.TipWidth - 25;
                        }
                        // The vertical fit test counts 32 pixels per row while the shift uses 20;
                        // with 5 entries there are 3 rows, and if y + 3 * 32 + 31 - pfStart.Y
                        // exceeds the control height the tooltip moves up by 3 * 20 + 51 = 111
                        // pixels.
                        if (NoteList.Count > 4)
                        {
                            if (y + (NoteList.Count/2 + NoteList.Count%2) * 32 + 26 + 5 - pfStart.Y > this.Height)
                            {
                                y = y - (NoteList.Count / 2 + NoteList.Count % 2) * 20 - 26 - 5 - 20;
                            }
                        }
                        else
                        {
                            if (y + (NoteList.Count) * 32 + 26 + 5 - pfStart.Y > this.Height)
                            {
                                y = y - NoteList.Count * 20 - 26 - 5 - 20;
                            }
                        }
                        
                        if (!object.Equals(NoteInfo, null))
                        {
                            NoteInfo.Visible = true;
                            NoteInfo.Location = new System.Drawing.Point(x, y);
                            NoteInfo.BackColor = System.Drawing.Color.Transparent;
                            NoteInfo.Width = tipInfo.TipWidth;
                            // Panel height is 20 per row plus 28, two more than the box drawn in
                            // NoteInfo_Paint; 3 entries give 88, and 6 entries pair into 3 rows
                            // and also give 88.
                            if (NoteList.Count > 4)
                            {
                                NoteInfo.Height = (NoteList.Count/2 + NoteList.Count%2) * 20 + 28;
                            }
                            else
                            {
                                NoteInfo.Height = (NoteList.Count) * 20 + 28;
                            }
                            NoteInfo.Refresh();
                        }
                        else
                        {
                            NoteInfo = new Panel();
                            NoteInfo.Location = new System.Drawing.Point(x, y);
                            NoteInfo.BackColor = System.Drawing.Color.Transparent;
                            NoteInfo.Width = tipInfo.TipWidth;
                            if (NoteList.Count > 4)
                            {
                                NoteInfo.Height = (NoteList.Count / 2 + NoteList.Count % 2 ) * 20 + 28;
                            }
                            else
                            {
                                NoteInfo.Height = (NoteList.Count) * 20 + 28;
                            }
                            NoteInfo.Paint += new PaintEventHandler(this.NoteInfo_Paint);
                            NoteInfo.Refresh();
                            _Chart.Controls.Add(NoteInfo);
                        }
                    }
                }
                else
                {
                    // Same point as before: the panel is only made visible again.
                    if (!object.Equals(NoteInfo, null))
                    {
                        NoteInfo.Visible = true;
                    }
                }
            }
            else
            {
                // The pointer is off any point: both panels are hidden and the default cursor is
                // restored.
                if (!object.Equals(NoteInfo, null))
                {
                    NoteInfo.Visible = false;
                }
                if (!object.Equals(NoteLine, null))
                {
                    NoteLine.Visible = false;
                }
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Reacts to resizing only when version is not "1.0"; with "1.0" a size change does nothing
        /// here.
        /// </summary>
        void Chart_SizeChanged(object sender, EventArgs e)
        {
            if (!version.Equals("1.0"))
            {
                CategroyAndCreateLetters(true);
            }
        }
    }
}
