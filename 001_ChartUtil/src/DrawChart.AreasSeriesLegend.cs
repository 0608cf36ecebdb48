/*
 * Builds and styles the chart held in _Chart: chart areas, series of line, column, area, point and
 * range-column type, legends, and the data points bound to each series. Areas are looked up by
 * their name with spaces removed, so an area must exist before a series can be attached to it, and
 * a series must exist before the data, tooltip, alpha, order or visibility calls can find it by
 * name. Each add_serial_* method reads its styling from a "key:value;" text and attaches the new
 * series to the legend named "Default". Most setters catch and ignore exceptions, so bad input
 * usually leaves the chart as it was instead of throwing. The data setters choose date, numeric or
 * text X values by trying to convert every X string, and the point setter can also centre a Y axis
 * on the data it receives.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Timers;
using System.Xml.XPath;
using System.Windows.Forms.DataVisualization;
using System.Windows.Forms.DataVisualization.Charting;

namespace ChartUtil
{
    /// <summary>
    /// 画图控件
    /// </summary>
    public partial class DrawChart : System.Windows.Forms.UserControl, Chart_Interface, IObjectSafety
    {

        #region 成员方法

        #region 坐标系
        /// <summary>
        /// 添加坐标系
        /// </summary>
        /// <param name="strName">坐标系名称</param>
        public void add_area(string strName)
        {
            // The duplicate check compares case-sensitively against the space-free name, so "Main
            // Area" and "MainArea" count as one area, while "mainarea" would be added as a second
            // one.
            foreach (ChartArea c in _Chart.ChartAreas)
            {
                if (c.Name == strName.Replace(" ", ""))
                    return;
            }
            ChartArea ar = new ChartArea();
            // New areas get a thin solid border in dark grey whose alpha of 64 out of 255 makes it
            // roughly a quarter opaque.
            ar.BorderColor = Color.FromArgb(64, 64, 64, 64);
            ar.BorderDashStyle = ChartDashStyle.Solid;
            ar.BorderWidth = 1;
            // Because the space-free form is what gets stored, every area lookup below strips
            // spaces from the name it is given, so callers may pass either form.
            ar.Name = strName.Replace(" ", "");
            _Chart.ChartAreas.Add(ar);
        }
        /// <summary>
        /// 坐标系背景色
        /// </summary>
        /// <param name="R"></param>
        /// <param name="G"></param>
        /// <param name="B"></param>
        /// <param name="areaName">坐标系名称</param>
        public void set_area_backcolor(Int16 R, Int16 G, Int16 B, string areaName)
        {
            // Unlike add_area this match ignores case, and the loop does not stop at the first
            // hit, so every area whose name differs only in case is coloured too.
            foreach (ChartArea c in _Chart.ChartAreas)
            {
                if (c.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    try
                    {
                        // The three channels are joined as text, so 10, 20, 30 becomes "10,20,30"
                        // before FamtStringColor reads it; any exception is swallowed and the area
                        // keeps its previous back colour.
                        c.BackColor = FamtStringColor(R.ToString() + "," + G.ToString() + "," + B.ToString());
                    }
                    catch
                    { }
                }
            }
        }
        /// <summary>
        /// 渐变模式接口
        /// </summary>
        /// <param name="type">渐变模式</param>
        /// <param name="startColor">起始颜色</param>
        /// <param name="endColor">结束颜色</param>
        /// <param name="areaName">坐标系名称</param>
        public void set_area_gradientBackColor(string type, string startColor, string endColor, string areaName)
        {
            foreach (ChartArea c in _Chart.ChartAreas)
            {
                // The try sits inside the loop, so a failure on one area does not stop the
                // remaining areas from being checked.
                try
                {
                    if (c.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                    {
                        c.BackColor = FamtStringColor(startColor);
                        c.BackSecondaryColor = FamtStringColor(endColor);
                        // No ignore-case flag is passed, so type must match a GradientStyle member
                        // exactly, e.g. "TopBottom"; if parsing fails, the two colours assigned
                        // just above remain set.
                        c.BackGradientStyle = (GradientStyle)Enum.Parse(typeof(GradientStyle), type);

                    }
                }
                catch
                { }
            }
        }
        /// <summary>
        /// 与指定坐标系对齐
        /// </summary>
        /// <param name="areaName">被对齐的坐标系名称</param>
        public void set_area_alignWith(string areaName)
        {
            foreach (ChartArea c in _Chart.ChartAreas)
            {
                // Every area, the named target included, is pointed at areaName; the name is not
                // checked against the existing areas here.
                c.AlignWithChartArea = areaName.Replace(" ", "");
            }
        }
        /// <summary>
        /// 坐标系交错
        /// </summary>
        /// <param name="areaName">坐标系名称</param>
        /// <param name="axisName">坐标轴名称</param>
        /// <param name="color">颜色</param>
        public void set_area_Interlaced(string areaName, string axisName, string color)
        {
            foreach (ChartArea c in _Chart.ChartAreas)
            {
                if (c.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    // The axis name is matched without spaces and case, so "Axis X2" selects
                    // AxisX2; any other name leaves the area unchanged.
                    switch (axisName.Replace(" ", "").ToLower())
                    {
                        case "axisx2":
                            // Interlacing is only ever switched on by this method; nothing here
                            // turns it back off.
                            c.AxisX2.IsInterlaced = true;
                            c.AxisX2.InterlacedColor = FamtStringColor(color);
                            break;
                        case "axisx":
                            c.AxisX.IsInterlaced = true;
                            c.AxisX.InterlacedColor = FamtStringColor(color);
                            break;
                        case "axisy":
                            c.AxisY.IsInterlaced = true;
                            c.AxisY.InterlacedColor = FamtStringColor(color);
                            break;
                        case "axisy2":
                            c.AxisY2.IsInterlaced = true;
                            c.AxisY2.InterlacedColor = FamtStringColor(color);
                            break;
                    }
                }
            }

        }
        #endregion

        #region 序列
        /// <summary>
        /// 添加折线图数据序列
        /// </summary>
        /// <param name="serialAttr">序列属性</param>
        /// <param name="areaName">坐标系名称</param>
        public void add_serial_line(string serialAttr, string areaName)
        {
            // Area names are stored with their spaces removed (add_area), so both the lookup and the
            // series use that form.
            if (object.Equals(_Chart.ChartAreas.FindByName(areaName.Replace(" ", "")), null))
                return;

            Series se = new Series();
            se.ChartArea = areaName.Replace(" ", "");
            // Every series is tied to the legend named "Default", whatever names add_legend was
            // given.
            se.Legend = "Default";

            string[] strArray1 = null;
            string[] strArray2 = null;
            string strName = "";
            string strValue = "";
            // The attribute text is a run of "key:value" pairs each ended by ';', e.g.
            // "name:Temp;style:Spline;width:2;". Splitting leaves a trailing empty element that
            // the Length - 1 bound skips, so a last pair written without its ';' is ignored.
            strArray1 = serialAttr.Split(';');
            for (int i = 0; i < strArray1.Length - 1; i++)
            {
                // Each handled segment must contain a ':'; one without it makes strArray2[1] throw
                // IndexOutOfRangeException out of the method before the series is added. The value
                // is the text after the first colon up to any second one.
                strArray2 = strArray1[i].Split(':');
                strName = strArray2[0].Replace(" ", "");
                // Spaces are removed from the value too, so "width: 3" reads as "3" and a colour
                // name written with spaces loses them.
                strValue = strArray2[1].Replace(" ", "");

                // Keys match case-insensitively, unknown keys are ignored, and a repeated key is
                // applied again so its last value wins.
                switch (strName.ToLower())
                {
                    case "name":
                        se.Name = strValue;
                        break;
                    case "style":
                        try
                        {
                            // Parsed ignoring case, so "spline" and "Spline" both work; any other
                            // SeriesChartType name is accepted as well, and an unknown one falls
                            // back to a plain line.
                            se.ChartType = (SeriesChartType)Enum.Parse(typeof(SeriesChartType), strValue, true);
                        }
                        catch
                        {
                            se.ChartType = SeriesChartType.Line;
                        }
                        break;
                    case "width":
                        try
                        {
                            // A value that is not a whole number leaves the border width
                            // unchanged.
                            se.BorderWidth = Convert.ToInt32(strValue);
                        }
                        catch
                        { }
                        break;
                    case "color":
                        try
                        {
                            // One colour drives both the line and its border.
                            se.BorderColor = FamtStringColor(strValue);
                            se.Color = FamtStringColor(strValue);
                        }
                        catch
                        { }
                        break;
                    case "isshowmarker":
                        // This key toggles value labels on the points; any text other than "true",
                        // in any case, turns them off.
                        if (strValue.ToLower() == "true")
                            se.IsValueShownAsLabel = true;
                        else
                            se.IsValueShownAsLabel = false;
                        break;
                    case "shadowcolor":
                        try
                        {
                            se.ShadowColor = FamtStringColor(strValue);
                        }
                        catch
                        { }
                        break;
                    case "shadowoffset":
                        try
                        {
                            se.ShadowOffset = Convert.ToInt32(strValue);
                        }
                        catch
                        { }
                        break;
                    default:
                        break;
                }

            }

            // The series joins the chart only after all attributes are applied, so a failing key
            // never leaves a half-built series in the collection.
            _Chart.Series.Add(se);
        }
        /// <summary>
        /// 添加柱状图数据序列
        /// </summary>
        /// <param name="serialAttr">序列属性</param>
        /// <param name="areaName">坐标系名称</param>
        public void add_serial_column(string serialAttr, string areaName)
        {
            // Same guard as the line series: with no matching area the call does nothing.
            if (object.Equals(_Chart.ChartAreas.FindByName(areaName.Replace(" ", "")), null))
                return;

            Series se = new Series();

            se.ChartArea = areaName.Replace(" ", "");
            se.Legend = "Default";
            // The column type is fixed before parsing, so "style" and "width" here set custom
            // properties rather than the chart type and border width.
            se.ChartType = SeriesChartType.Column;

            string[] strArray1 = null;
            string[] strArray2 = null;
            string strName = "";
            string strValue = "";
            strArray1 = serialAttr.Split(';');
            // Same ';'-terminated "key:value" format and same skip of the trailing element as the
            // line series.
            for (int i = 0; i < strArray1.Length - 1; i++)
            {
                strArray2 = strArray1[i].Split(':');
                strName = strArray2[0].Replace(" ", "");
                strValue = strArray2[1].Replace(" ", "");

                switch (strName.ToLower())
                {
                    case "name":
                        se.Name = strValue;
                        break;
                    case "style":
                        try
                        {
                            // The drawing style is stored as a text custom property, e.g.
                            // "Cylinder"; the fallback applies only if the assignment itself
                            // throws.
                            se["DrawingStyle"] = strValue;
                        }
                        catch
                        {
                            se["DrawingStyle"] = "Default";
                        }
                        break;
                    case "width":
                        try
                        {
                            // PointWidth is the relative column width as text, e.g. "0.6".
                            se["PointWidth"] = strValue;
                        }
                        catch
                        {
                            se["PointWidth"] = "1";
                        }
                        break;
                    case "bordercolor":
                        try
                        {
                            se.BorderColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "gradientstyle":
                        try
                        {
                            // Parsed case-sensitively here, unlike the line series style, so
                            // "topbottom" fails and the gradient style stays as it was.
                            se.BackGradientStyle = (GradientStyle)Enum.Parse(typeof(GradientStyle), strValue, false);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        try
                        {
                            // The fill colour; with gradientstyle set it is the gradient's start
                            // colour and secondcolor its end.
                            se.Color = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "secondcolor":
                        try
                        {
                            se.BackSecondaryColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "shadowcolor":
                        try
                        {
                            se.ShadowColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "shadowoffset":
                        try
                        {
                            se.ShadowOffset = Convert.ToInt32(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "isshowmarker":
                        // As with lines, only "true" turns the value labels on.
                        if (strValue.ToLower() == "true")
                            se.IsValueShownAsLabel = true;
                        else
                            se.IsValueShownAsLabel = false;
                        break;
                    default:
                        break;
                }

            }

            _Chart.Series.Add(se);
        }
        /// <summary>
        /// 添加面积图数据序列
        /// </summary>
        /// <param name="serialAttr">序列属性</param>
        /// <param name="areaName">坐标系名称</param>
        public void add_serial_area(string serialAttr, string areaName)
        {
            // Same guard as the other series: no matching area, no series.
            if (object.Equals(_Chart.ChartAreas.FindByName(areaName.Replace(" ", "")), null))
                return;

            Series se = new Series();

            se.ChartArea = areaName.Replace(" ", "");
            // No chart type is set before parsing; the "style" key chooses it.
            se.Legend = "Default";

            string[] strArray1 = null;
            string[] strArray2 = null;
            string strName = "";
            string strValue = "";
            strArray1 = serialAttr.Split(';');
            for (int i = 0; i < strArray1.Length - 1; i++)
            {
                strArray2 = strArray1[i].Split(':');
                strName = strArray2[0].Replace(" ", "");
                strValue = strArray2[1].Replace(" ", "");
                switch (strName.ToLower())
                {
                    case "name":
                        se.Name = strValue;
                        break;
                    case "style":
                        try
                        {
                            // Any SeriesChartType name is accepted ignoring case, e.g.
                            // "SplineArea"; an unknown one falls back to Area.
                            se.ChartType = (SeriesChartType)Enum.Parse(typeof(SeriesChartType), strValue, true);
                        }
                        catch
                        {
                            se.ChartType = SeriesChartType.Area;
                        }
                        break;
                    case "width":
                        try
                        {
                            // A value that is not a whole number leaves the border width
                            // unchanged.
                            se.BorderWidth = Convert.ToInt32(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "bordercolor":
                        try
                        {
                            se.BorderColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "gradientstyle":
                        try
                        {
                            se.BackGradientStyle = (GradientStyle)Enum.Parse(typeof(GradientStyle), strValue, false);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        try
                        {
                            se.Color = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "secondcolor":
                        try
                        {
                            se.BackSecondaryColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "isshowmarker":
                        if (strValue.ToLower() == "true")
                            se.IsValueShownAsLabel = true;
                        else
                            se.IsValueShownAsLabel = false;
                        break;
                    default:
                        break;
                }
            }

            _Chart.Series.Add(se);
        }
        /// <summary>
        /// 添加点图数据序列
        /// </summary>
        /// <param name="serialAttr">序列属性</param>
        /// <param name="areaName">坐标系名称</param>
        public void add_serial_point(string serialAttr, string areaName)
        {
            if (object.Equals(_Chart.ChartAreas.FindByName(areaName.Replace(" ", "")), null))
                return;

            Series se = new Series();

            se.ChartArea = areaName.Replace(" ", "");
            se.Legend = "Default";
            // The chart type is fixed to Point, so here "style" picks the marker shape instead.
            se.ChartType = SeriesChartType.Point;

            string[] strArray1 = null;
            string[] strArray2 = null;
            string strName = "";
            string strValue = "";
            strArray1 = serialAttr.Split(';');
            for (int i = 0; i < strArray1.Length - 1; i++)
            {
                strArray2 = strArray1[i].Split(':');
                strName = strArray2[0].Replace(" ", "");
                strValue = strArray2[1].Replace(" ", "");
                switch (strName.ToLower())
                {
                    case "name":
                        se.Name = strValue;
                        break;
                    case "style":
                        try
                        {
                            // Marker names are parsed ignoring case, e.g. "diamond"; an unknown
                            // one falls back to a circle.
                            se.MarkerStyle = (MarkerStyle)Enum.Parse(typeof(MarkerStyle), strValue, true);
                        }
                        catch
                        {
                            se.MarkerStyle = MarkerStyle.Circle;
                        }
                        break;
                    case "bordercolor":
                        try
                        {
                            se.BorderColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "gradientstyle":
                        try
                        {
                            se.BackGradientStyle = (GradientStyle)Enum.Parse(typeof(GradientStyle), strValue, false);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        try
                        {
                            se.Color = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "secondcolor":
                        try
                        {
                            se.BackSecondaryColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "shadowcolor":
                        try
                        {
                            se.ShadowColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "shadowoffset":
                        try
                        {
                            se.ShadowOffset = Convert.ToInt32(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "isshowmarker":
                        if (strValue.ToLower() == "true")
                            se.IsValueShownAsLabel = true;
                        else
                            se.IsValueShownAsLabel = false;
                        break;
                    default:
                        break;
                }
            }

            _Chart.Series.Add(se);
        }
        /// <summary>
        /// 添加范围柱状图数据序列
        /// </summary>
        /// <param name="serialAttr">序列属性</param>
        /// <param name="areaName">坐标系名称</param>
        public void add_serial_rangeColumn(string serialAttr, string areaName)
        {
            if (object.Equals(_Chart.ChartAreas.FindByName(areaName.Replace(" ", "")), null))
                return;
            Series se = new Series();
            se.ChartArea = areaName.Replace(" ", "");
            se.Legend = "Default";
            // A range column needs two Y values per point, a low and a high, which
            // set_data_series_rangeColumn supplies.
            se.ChartType = SeriesChartType.RangeColumn;


            string[] strArray1 = null;
            string[] strArray2 = null;
            string strName = "";
            string strValue = "";
            strArray1 = serialAttr.Split(';');
            for (int i = 0; i < strArray1.Length - 1; i++)
            {
                strArray2 = strArray1[i].Split(':');
                strName = strArray2[0].Replace(" ", "");
                strValue = strArray2[1].Replace(" ", "");
                switch (strName.ToLower())
                {
                    case "name":
                        se.Name = strValue;
                        break;
                    case "style":
                        try
                        {
                            // As for plain columns, the drawing style and width are text custom
                            // properties.
                            se["DrawingStyle"] = strValue;
                        }
                        catch
                        {
                            se["DrawingStyle"] = "Default";
                        }
                        break;
                    case "width":
                        try
                        {
                            se["PointWidth"] = strValue;
                        }
                        catch
                        {
                            se["PointWidth"] = "1";
                        }
                        break;
                    case "bordercolor":
                        try
                        {
                            se.BorderColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "gradientstyle":
                        try
                        {
                            se.BackGradientStyle = (GradientStyle)Enum.Parse(typeof(GradientStyle), strValue, false);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        try
                        {
                            se.Color = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "secondcolor":
                        try
                        {
                            se.BackSecondaryColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "shadowcolor":
                        try
                        {
                            se.ShadowColor = FamtStringColor(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "shadowoffset":
                        try
                        {
                            se.ShadowOffset = Convert.ToInt32(strValue);
                        }
                        catch
                        {
                        }
                        break;
                    case "isshowmarker":
                        if (strValue.ToLower() == "true")
                            se.IsValueShownAsLabel = true;
                        else
                            se.IsValueShownAsLabel = false;
                        break;
                    default:
                        break;
                }
            }

            _Chart.Series.Add(se);
        }
        /// <summary>
        /// 设置透明度
        /// </summary>
        /// <param name="seriesName">数据序列名称</param>
        /// <param name="alpha">透明度0.0-1.0</param>
        public void set_series_alpha(string seriesName, double alpha)
        {
            Series s = null;
            // Looking up a series by name throws when no series has that name; the catch turns an
            // unknown name into a call that does nothing.
            try
            {
                s = _Chart.Series[seriesName];
            }
            catch
            {
                return;
            }
            // alpha is scaled to 0-255, so 1.0 is fully opaque. Values above 1.0 or below zero make
            // FromArgb throw, and each such point is left unchanged.
            int alpha1 = Convert.ToInt32(alpha * 255);

            // For example alpha 0.5 gives 127.5, which Convert.ToInt32 rounds to the even value
            // 128. Only points already in the series are changed, so this must be called after the
            // data is bound; points added later are not affected.
            foreach (DataPoint dp in s.Points)
            {
                try
                {
                    dp.Color = Color.FromArgb(alpha1, dp.Color);
                }
                catch
                { }
            }
            try
            {
                // The series border colour gets the same alpha; the series fill colour itself is
                // not changed here.
                s.BorderColor = Color.FromArgb(alpha1, s.BorderColor);
            }
            catch
            { }
        }

        /// <summary>
        /// 设置提示信息
        /// </summary>
        /// <param name="seriesName">数据序列名称</param>
        /// <param name="Tips">提示内容</param>
        public void set_series_tooltip(string seriesName, string[] Tips)
        {
            Series s = null;
            try
            {
                s = _Chart.Series[seriesName];
            }
            catch
            {
                return;
            }
            // Tip i goes to point i. Tips must not outnumber the points, since the indexer here is
            // outside any try; with fewer tips the later points keep their tooltips.
            for (int i = 0; i < Tips.Length; i++)
            {
                s.Points[i].ToolTip = Tips[i];
            }
        }

        /// <summary>
        /// 设置XML提示信息
        /// </summary>
        /// <param name="seriesName">数据序列名称</param>
        /// <param name="Tips">提示内容</param>
        public void set_series_tooltipXml(string seriesName, string[] Tips)
        {
            Series s = null;
            try
            {
                s = _Chart.Series[seriesName];
            }
            catch
            {
                return;
            }
            // The texts go into each point's Tag, not its ToolTip; the first failing index, such
            // as one past the last point, ends the loop and keeps the tags already set.
            for (int i = 0; i < Tips.Length; i++)
            {
                try
                {
                    s.Points[i].Tag = Tips[i];
                }
                catch
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 设置是否显示标志
        /// </summary>
        /// <param name="isShowTooltip">是否显示标志（false或true）</param>
        /// <param name="seriesName">数据序列名称</param>
        public void set_series_showTooltip(string isShowTooltip, string seriesName)
        {
            Series s = null;
            try
            {
                s = _Chart.Series[seriesName];
                // Only "false" acts, clearing the series-level tooltip; any other value leaves it
                // as it is, and point tooltips from set_series_tooltip are never cleared here.
                if (isShowTooltip.Replace(" ", "").ToLower() == "false")
                    s.ToolTip = "";
            }
            catch
            {
                // Reached when the name is unknown and the lookup throws: the same rule is then
                // applied to every series.
                foreach (Series s1 in _Chart.Series)
                {
                    if (isShowTooltip.Replace(" ", "").ToLower() == "false")
                        s1.ToolTip = "";
                }
            }
        }

        /// <summary>
        /// 数据序列排序
        /// </summary>
        /// <param name="seriesName">数据序列名</param>
        public void set_series_zOrder(string[] seriesName)
        {
            string[] sn = seriesName;
            List<Series> ls = new List<Series>();
            // Every name must exist, because this lookup is outside any try. The references are
            // collected before clear("Default") is called, so the series objects can be added back
            // afterwards.
            for (int i = 0; i < sn.Length; i++)
                ls.Add(_Chart.Series[sn[i]]);
            this.clear("Default");
            for (int i = 0; i < ls.Count; i++)
            {
                // The series are added back in array order, so that order becomes their order in
                // the collection; series not named in the array are not added back here.
                _Chart.Series.Add(ls[i]);
            }
        }
        /// <summary>
        /// 设置数据序列可见性
        /// </summary>
        /// <param name="seriesName">数据序列名称</param>
        /// <param name="flag">表示（true/false）</param>
        public void set_series_hidden(string seriesName, string flag)
        {
            Series s = null;
            try
            {
                s = _Chart.Series[seriesName];
            }
            catch
            {
                return;
            }
            // The flag is trimmed and lower-cased, so " TRUE " shows the series; any other text, a
            // typo included, hides it.
            if (flag.ToLower().Trim() == "true")
                s.Enabled = true;
            else
                s.Enabled = false;

        }
        #endregion

        #region 图例
        /// <summary>
        /// 添加图例
        /// </summary>
        /// <param name="strName"></param>
        public void add_legend(string strName)
        {
            Legend l = new Legend();
            // The name is kept with its spaces, but set_legend_show and set_legend_docking compare
            // against a space-free, case-sensitive name, so only names without spaces can be
            // matched later.
            l.Name = strName;
            // Legends start hidden and stay so until set_legend_show is called with "true".
            l.Enabled = false;
            _Chart.Legends.Add(l);
        }

        /// <summary>
        /// 显示图例
        /// </summary>
        /// <param name="isShowLegend">是否显示图例（true/false）</param>
        /// <param name="legName"></param>
        public void set_legend_show(string isShowLegend, string legName)
        {
            foreach (Legend l in _Chart.Legends)
            {
                if (l.Name == legName.Replace(" ", ""))
                {
                    if (isShowLegend.Replace(" ", "").ToLower() == "true")
                        l.Enabled = true;
                    else
                        l.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 图例位置
        /// </summary>
        /// <param name="docking">图例位置</param>
        /// <param name="legName"></param>
        public void set_legend_docking(string docking, string legName)
        {
            foreach (Legend l in _Chart.Legends)
            {
                if (l.Name == legName.Replace(" ", ""))
                {
                    switch (docking.Replace(" ", "").ToLower())
                    {
                        case "left":
                            l.Docking = Docking.Left;
                            break;
                        case "right":
                            l.Docking = Docking.Right;
                            break;
                        case "top":
                            l.Docking = Docking.Top;
                            break;
                        case "bottom":
                            // Only the bottom case also centres the legend; other dockings keep
                            // whatever alignment it already had.
                            l.Alignment = StringAlignment.Center;
                            l.Docking = Docking.Bottom;
                            break;
                        default:
                            // An unrecognised value docks the legend at the bottom, without the
                            // centring.
                            l.Docking = Docking.Bottom;
                            break;
                    }
                }
            }
        }

        #endregion

        #region 数据
        /// <summary>
        /// 数据设置
        /// </summary>
        /// <param name="xValue">X坐标数据</param>
        /// <param name="yValue">Y坐标数据</param>
        /// <param name="name">序列名称</param>
        public void set_data_series(string name, double[] xValue, double[] yValue)
        {
            // Mismatched lengths leave the series as it was; an unknown name also returns, and
            // binding errors are swallowed.
            if (xValue.Length != yValue.Length)
                return;

            Series s = null;
            try
            {
                s = _Chart.Series[name];
            }
            catch
            {
                return;
            }

            try
            {
                s.Points.DataBindXY(xValue, yValue);
            }
            catch
            {
            }
        }
        /// <summary>
        /// 数据设置
        /// </summary>
        /// <param name="xValue">X坐标数据</param>
        /// <param name="yValue">Y坐标数据</param>
        /// <param name="name">序列名称</param>
        public void set_data_series(string name, string[] xValue, double[] yValue)
        {
            // Mismatched X and Y lengths leave the series untouched.
            if (xValue.Length != yValue.Length)
                return;

            Series s;
            try
            {
                s = _Chart.Series[name];
            }
            catch
            {
                return;
            }
            // Existing points are cleared before any X value is parsed, so they are gone whichever
            // binding branch runs below.
            s.Points.Clear();
            bool isTime = true;
            bool isNum = true;
            List<double> timex = new List<double>();
            List<double> numx = new List<double>();
            DateTime time = DateTime.Now;
            double num = 0.0;

            // Both parses run on each value until each one fails; once a flag is false it stays
            // false and its list is ignored. For "1", "2.5", "x" both fail at "x", so the X values
            // are bound as text.
            for (int i = 0; i < xValue.Length; i++)
            {
                if (isTime && DateTime.TryParse(xValue[i], out time))
                    timex.Add(time.ToOADate());
                else
                    isTime = false;

                if (isNum && double.TryParse(xValue[i], out num))
                    numx.Add(num);
                else
                    isNum = false;
            }

            // Dates win over numbers: values that parse as both are bound as OLE Automation dates.
            // An empty xValue also takes this branch. XValueType is only set here; the other
            // branches keep whatever X type the series already has.
            if (isTime)
            {
                s.XValueType = ChartValueType.DateTime;
                s.Points.DataBindXY(timex, yValue);
            }
            else if (isNum)
                s.Points.DataBindXY(numx, yValue);
            else
                s.Points.DataBindXY(xValue, yValue);
        }
        /// <summary>
        /// 范围柱状图数据序列
        /// </summary>
        /// <param name="name">序列名称</param>
        /// <param name="xValue">X坐标数据</param>
        /// <param name="minYValue">Y坐标最小数据</param>
        /// <param name="maxYValue">Y坐标最大数据</param>
        public void set_data_series_rangeColumn(string name, string[] xValue, double[] minYValue, double[] maxYValue)
        {
            // All three arrays must have the same length, or the series is left untouched.
            if (xValue.Length != minYValue.Length || xValue.Length != maxYValue.Length)
                return;

            bool bDateTime = true;
            //判断时间是否合法
            for (int i = 0; i < xValue.Length; i++)
            {
                // Every X must convert to a date for date mode; a single failure switches all
                // values to numeric mode. Conversion uses the current culture.
                try
                {
                    Convert.ToDateTime(xValue[i]);
                }
                catch
                {
                    bDateTime = false;
                    break;
                }
            }
            Series s = null;
            try
            {
                s = _Chart.Series[name];
            }
            catch
            {
                return;
            }
            // Points are cleared only after the series is found, so an unknown name leaves every
            // series untouched.
            s.Points.Clear();
            if (bDateTime) //是时间
            {
                s.XValueType = ChartValueType.DateTime;
                List<double> daT = new List<double>();
                for (int i = 0; i < xValue.Length; i++)
                {
                    daT.Add(Convert.ToDateTime(xValue[i]).ToOADate());
                }
                for (int i = 0; i < xValue.Length; i++)
                {
                    try
                    {
                        // The two Y values are passed as comma-joined text: a minimum of 2 and a
                        // maximum of 5 give "2,5", read as the low and then the high value. A
                        // point whose construction fails is dropped and the loop goes on.
                        DataPoint dp = new DataPoint(daT[i], minYValue[i].ToString() + "," + maxYValue[i].ToString());
                        s.Points.Add(dp);
                    }
                    catch
                    {
                    }
                }
            }
            else  //是数值，line,area等
            {
                for (int i = 0; i < xValue.Length; i++)
                {
                    try
                    {
                        // A value that cannot be converted only loses that point, so a range
                        // series can end up shorter than xValue.
                        DataPoint dp = new DataPoint(Convert.ToDouble(xValue[i].Replace(" ", "")), minYValue[i].ToString() + "," + maxYValue[i].ToString());
                        s.Points.Add(dp);
                    }
                    catch
                    { }
                }
            }



        }
        /// <summary>
        /// 数据设置
        /// </summary>
        /// <param name="xValue">X坐标数据</param>
        /// <param name="yValue">Y坐标数据</param>
        /// <param name="name">序列名称</param>
        public void set_data_series_Point(string name, string[] xValue, double[] yValue, int[] size)
        {
            Series s;
            try
            {
                s = _Chart.Series[name];
            }
            catch
            {
                return;
            }
            s.Points.Clear();

            #region 点图控件数轴特殊化处理

            // Find returns the first entry whose skey equals the series name, or null; only series
            // with such an entry get the axis centring below.
            Dalta d = Daltas.Find(dd => dd.skey == name);
            bool bDal = false;
            double Avg = 0.0, Dalta = 0.0;

            if (d != null)
            {
                bDal = true;
                //计算数据平均值
                double max = double.MinValue;
                double min = double.MaxValue;
                double tot = 0.0;
                int count = 0;
                // NaN values are left out of the maximum, minimum, sum and count.
                for (int i = 0; i < yValue.Length; i++)
                {
                    if (double.IsNaN(yValue[i]))
                        continue;
                    if (yValue[i] > max)
                    {
                        max = yValue[i];
                    }
                    if (yValue[i] < min)
                    {
                        min = yValue[i];
                    }
                    tot += yValue[i];
                    count++;
                }
                // With no real values there is nothing to average, so the entry's fixed centre
                // AvgConst and half-range DaltaValue are used instead.
                if (count == 0)
                {
                    Avg = d.AvgConst;
                    Dalta = d.DaltaValue;
                }
                else
                {
                    // The mean is rounded by formatting it with d.AvgFormat and parsing it back.
                    // Dalta is the larger distance from that mean to the maximum or the minimum:
                    // values 3, 7 and 11 give a mean of 7 and distances of 4 and 4, so Dalta is 4
                    // before the stepping below.
                    Avg = Convert.ToDouble((tot / count).ToString(d.AvgFormat));
                    Dalta = (max - Avg) > (Avg - min) ? (max - Avg) : (Avg - min);
                    double m = d.DaltaValue;
                    // Dalta is rounded up to the next whole multiple of d.DaltaValue, strictly
                    // above the raw spread. With DaltaValue 5 and a spread of 7, m goes 5 to 10; a
                    // spread of exactly 10 gives 15. A DaltaValue of zero or less skips the
                    // stepping and keeps the raw spread.
                    if (d.DaltaValue > 0)
                    {
                        while (Dalta >= m)
                        {
                            m += d.DaltaValue;
                        }
                        Dalta = m;
                    }
                }
            }

            if (bDal)
            {
                string strAxisName = "";
                // The primary Y axis maps to "Y_LEFT" and the secondary one to "Y_RIGHT".
                if (s.YAxisType == AxisType.Primary)
                {
                    strAxisName = "Y_LEFT";
                }
                else
                {
                    strAxisName = "Y_RIGHT";
                }
                // The axis gets the range Avg - Dalta to Avg + Dalta on the series' own area, and
                // SetInterval gets Dalta for the listed axis parts. This happens before the data
                // checks below, so the range is set even when the series ends up with only a
                // placeholder point.
                set_axis_labelRange(strAxisName, (Avg - Dalta).ToString(), (Avg + Dalta).ToString(), s.ChartArea);
                SetInterval(s.ChartArea, strAxisName, "axis,majorgrid,majortickmark,labelstyle", Dalta);
            }

            #endregion

            bool isAllNaN = true;
            // isAllNaN stays true for an empty yValue, so an empty input also reaches the
            // placeholder branch.
            for (int k = 0; k < yValue.Length; k++)
            {
                if (!double.IsNaN(yValue[k]))
                {
                    isAllNaN = false;
                    break;
                }
            }
            //如果X,Y为null,匹配
            if (xValue.Length != yValue.Length || isAllNaN)
            {
                // Mismatched lengths or no real Y values leave one empty placeholder point with a
                // Y of 1.0 instead of any bound data.
                s.Points.AddY(1.0);
                s.Points[0].IsEmpty = true;
                return;
            }
            bool isTime = true;
            // The same all-or-nothing date test as for range columns: one X that fails the
            // conversion switches every value to numeric mode.
            for (int k = 0; k < xValue.Length; k++)
            {
                try
                {
                    Convert.ToDateTime(xValue[k]);
                }
                catch
                {
                    isTime = false;
                    break;
                }
            }
            List<double> daT = new List<double>();
            if (isTime)
            {
                s.XValueType = ChartValueType.DateTime;
                for (int k = 0; k < xValue.Length; k++)
                {
                    daT.Add(Convert.ToDateTime(xValue[k].ToString()).ToOADate());
                }
            }
            else
            {
                // A single X that cannot be converted returns here with the points already
                // cleared, so the series is left without points, not even a placeholder.
                try
                {
                    for (int k = 0; k < xValue.Length; k++)
                    {
                        daT.Add(Convert.ToDouble(xValue[k].Replace(" ", "")));
                    }
                }
                catch
                {
                    return;
                }
            }
            // daT holds one entry per X value and matches yValue in length because of the check
            // above, so yValue[k] and size[k] line up with daT[k].
            for (int k = 0; k < daT.Count; k++)
            {
                DataPoint dp = new DataPoint();
                dp.XValue = daT[k];
                dp.YValues[0] = yValue[k];

                // A NaN Y becomes an empty point drawn with no marker and no border.
                if (double.IsNaN(yValue[k]))
                {
                    dp.BorderWidth = 0;
                    dp.MarkerStyle = MarkerStyle.None;
                    dp.MarkerSize = 0;
                    dp.IsEmpty = true;
                }
                else
                {
                    // size is optional: null keeps the default marker sizes, and an array shorter
                    // than the data leaves only the later points at the default, since the index
                    // error is caught.
                    if (size != null)
                    {
                        try
                        {
                            dp.MarkerSize = size[k];
                        }
                        catch
                        { }
                    }
                }
                s.Points.Add(dp);
            }
        }
        #endregion

        #endregion

    }
}
