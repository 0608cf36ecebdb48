/*
 * Configures a charting control from XML and loads series data into it. Each Setter element names
 * a Property and a string Value, and these are applied by reflection: mySet finds a public
 * property on the given type and myConvert turns the string into that property's type.
 * SetChartStyle, SetSeriesAttributes and SetChartAreaAttributes walk the XML layout that
 * GetBaseXml returns in template form. SetSeriesAttributes can register a Dalta in Daltas, which
 * set_data_series_XML later finds by series name to scale the y axis around the data's average, so
 * attributes must be applied before data is loaded for that scaling to take effect. The axis setup
 * also records LogInfo entries, and the Remove helpers prune the per-area lists of fonts, lines,
 * color bars and log info.
 */
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        /// <summary>
        /// Replaces the points of the named series with points built from the arrays. An unknown
        /// name makes the collection indexer throw, and the method then returns with nothing
        /// changed. yValue1 drives every chart type. yValue2 gives the marker size for Point and
        /// Bubble and the second y value for RangeColumn. pointColor colors Point and Bubble
        /// markers, and tagValue fills each point's Tag. The x strings must all parse as dates or
        /// all as numbers.
        /// </summary>
        public void set_data_series_XML(string name, string[] xValue, double[] yValue1, double[] yValue2 = null, Color[] pointColor = null, string[] tagValue = null)
        {
            Series se;
            try
            {
                se = _Chart.Series[name];
            }
            catch
            {
                return;
            }
            // Points are cleared before any other check, so every later early return leaves the
            // series either empty or holding only the placeholder point.
            se.Points.Clear();
            // Daltas holds the per-series scaling records added by SetSeriesAttributes. Find
            // returns the first record with this series name, so when several share the name only
            // that one is used.
            var del = Daltas.Find(item => item.SerieName.Equals(se.Name));
            bool setDelt = false;
            double avg = 0, hD = 0;
            // Each variable starts at the opposite extreme, so after the loop yMin holds the
            // largest non-NaN value and yMax the smallest.
            double yMax = double.MaxValue, yMin = double.MinValue;
            double yAvg = 0;
            int count = 0;
            if (del != null)
            {
                setDelt = true;
                // Sums and counts only the non-NaN values. Example: yValue1 = {10, NaN, 20, 27}
                // gives count 3, sum 57, largest 27 and smallest 10.
                for (int i1 = 0; i1 < yValue1.Length; i1++)
                {
                    if (double.IsNaN(yValue1[i1]))
                    {
                        continue;
                    }
                    if (yValue1[i1] > yMin)
                    {
                        yMin = yValue1[i1];
                    }
                    if (yValue1[i1] < yMax)
                    {
                        yMax = yValue1[i1];
                    }
                    yAvg += yValue1[i1];
                    count++;
                }
                // With no usable values the scale falls back to the record's fixed AvgConst as
                // centre and exactly DaltaValue as half-span. AvgConst replaces the average only
                // in this case.
                if (count == 0)
                {
                    avg = del.AvgConst;
                    hD = del.DaltaValue;
                    
                }
                else
                {
                    // The average is rounded by formatting it with the AvgFormat pattern and
                    // parsing it back. In the example with AvgFormat "0", 57 / 3 = 19 becomes "19"
                    // and so 19.
                    avg = Convert.ToDouble((yAvg / count).ToString(del.AvgFormat));
                    // The half-span is the larger distance from the average to either extreme:
                    // max(27 - 19, 19 - 10) = 9 in the example, which the stepping below turns
                    // into 10 when DaltaValue is 5.
                    hD = (yMin - avg > avg - yMax) ? yMin - avg : avg - yMax;
                    double tmp1 = del.DaltaValue;
                    // Steps the half-span up in whole multiples of DaltaValue until it is strictly
                    // greater than the data's spread. For example, with DaltaValue 5 and spread 7
                    // this gives 10, and with spread exactly 10 it gives 15. A DaltaValue of zero
                    // or less skips the stepping and keeps the data's spread as the half-span.
                    if (del.DaltaValue > 0)
                    {
                        while (hD >= tmp1)
                        {
                            tmp1 += del.DaltaValue;
                        }
                        hD = tmp1;
                    }
                }
            }
            if (setDelt)
            {

                string yaxis = "";
                // The primary y axis is passed on as "Y_LEFT" and the secondary as "Y_RIGHT", the
                // axis keys that set_axis_labelRange and SetInterval receive.
                if (se.YAxisType == AxisType.Primary)
                {
                    yaxis = "Y_LEFT";
                }
                else
                {
                    yaxis = "Y_RIGHT";
                }
                // A centred range needs both a nonzero AvgConst and a non-blank AvgFormat. The
                // axis then spans avg - hD to avg + hD, 9 to 29 in the example, and hD becomes the
                // interval for the axis, major grid and major tick marks, so the range is exactly
                // two intervals wide.
                if (del.AvgConst != 0 && del.AvgFormat.Trim() != "")
                {
                    
                    set_axis_labelRange(yaxis, (avg - hD).ToString(), (avg + hD).ToString(), se.ChartArea);
                    SetInterval(se.ChartArea, yaxis, "axis,majorgrid,majortickmark", hD);
                }
                else
                {
                    if (del.DaltaValue != 0)
                    {
                        // yMin stays at double.MinValue rather than negative infinity when there
                        // is no data, so that case is skipped by the count test. An actual
                        // -Infinity in the data also skips it.
                        if (!double.IsNegativeInfinity(yMin) && count > 0)
                        {
                            // Without a centred range, only the second bound is passed, built from
                            // the largest value. With largest 27 and DaltaValue 5 it is floor(27 /
                            // 5) * 5 * 2 + 5 = 55. The result is truncated to int, and the first
                            // bound is passed as an empty string.
                            int interval = (int)(Math.Floor(yMin / del.DaltaValue) * del.DaltaValue * 2 + del.DaltaValue);
                            set_axis_labelRange(yaxis, "", interval.ToString(), se.ChartArea);
                        }
                    }
                }
            }
            // allnoValue stays true when every y is NaN and also when yValue1 is empty.
            bool allnoValue = true;
            for (int i1 = 0; i1 < yValue1.Length; i1++)
            {
                if (!double.IsNaN(yValue1[i1]))
                {
                    allnoValue = false;
                    break;
                }
            }
            // Data that cannot be plotted is replaced by one invisible placeholder point, so the
            // series still holds a point. That covers ChartXML being null, x and y lengths
            // differing, no values, no chart areas, or only NaN y values.
            if (ChartXML == null || xValue.Length != yValue1.Length || xValue.Length == 0
                || _Chart.ChartAreas.Count == 0 || allnoValue)
            {
                ChartArea ca = _Chart.ChartAreas[se.ChartArea];
                if (ca == null)
                {
                    return;
                }
                Axis axX, axY;
                if (se.XAxisType == AxisType.Primary)
                {
                    axX = ca.AxisX;
                }
                else
                {
                    axX = ca.AxisX2;
                }
                if (se.YAxisType == AxisType.Primary)
                {
                    axY = ca.AxisY;
                }
                else
                {
                    axY = ca.AxisY2;
                }
                DataPoint point = new DataPoint();
                // The placeholder sits one unit inside each axis: Minimum + 1 when a minimum is
                // set, else Maximum - 1 when only a maximum is set, else 0.1. Example: an x axis
                // with Minimum 0 puts it at x = 1, while an axis with both bounds left NaN puts it
                // at 0.1. The y value follows the same rule.
                point.XValue = (double.IsNaN(axX.Minimum)) ? (double.IsNaN(axX.Maximum)) ? 0.1 : axX.Maximum - 1.0 : axX.Minimum + 1.0;
                point.YValues[0] = (double.IsNaN(axY.Minimum)) ? (double.IsNaN(axY.Maximum)) ? 0.1 : axY.Maximum - 1.0 : axY.Minimum + 1.0;
                // Every color is white with alpha 0 and the marker size is 0, so the point draws
                // nothing visible.
                point.BackImageTransparentColor = Color.FromArgb(0, Color.White);
                point.BorderColor = Color.FromArgb(0, Color.White);
                point.Color = Color.FromArgb(0, Color.White);
                point.MarkerBorderColor = Color.FromArgb(0, Color.White);
                point.MarkerColor = Color.FromArgb(0, Color.White);
                point.MarkerImageTransparentColor = Color.FromArgb(0, Color.White);
                point.MarkerSize = 0;
                se.Points.Add(point);
                return;
            }
            // 2014.6.6-16.27 添加日期类型数据支持
            bool isDate = true;
            bool isDouble = true;
            List<double> dValues = new List<double>();
            List<double> doubleValues = new List<double>();
            DateTime tmpDate = DateTime.Now;
            double tmpD = 0;
            // Each x string is tried as a date and as a number independently. Once one string
            // fails a kind, later strings are no longer tried as that kind. Both TryParse calls
            // use the current culture, and dates are stored as OLE Automation values.
            for (int i1 = 0; i1 < xValue.Length; i1++)
            {
                if (isDate && DateTime.TryParse(xValue[i1],out tmpDate))
                {
                    dValues.Add(tmpDate.ToOADate());
                }
                else
                {
                    isDate = false;
                }
                if (isDouble && double.TryParse(xValue[i1],out tmpD))
                {
                    doubleValues.Add(tmpD);
                }
                else
                {
                    isDouble = false;
                }
            }
            List<double> lastDValues = new List<double>();
            // When all strings parse as both kinds, dates win. Each surviving list holds one entry
            // per x string, since every string was added to it.
            if (isDate)
            {
                lastDValues = dValues;
                se.XValueType = ChartValueType.DateTime;
            }
            else if (isDouble)
            {
                lastDValues = doubleValues;
                se.XValueType = ChartValueType.Double;
            }
            else
            {
                // Mixed or unparseable x values leave the series with no points, but any axis
                // range set above stays in place.
                return;
            }
            ChartArea area = _Chart.ChartAreas[se.ChartArea];
            switch (se.ChartType)
            {
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line:
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Spline:
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.StepLine:
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine:
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column:
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Area:
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.SplineArea:
                    // The counts already match after the placeholder test; this repeats that guard
                    // for the line, area and column types.
                    if (lastDValues.Count != yValue1.Length)
                    {
                        return;
                    }
                    bool hasNaNYValue = true;
                    for (int i1 = 0; i1 < lastDValues.Count; i1++)
                    {
                        DataPoint point = new DataPoint();
                        point.XValue = lastDValues[i1];
                        
                        // Only a series named exactly "Kp" has its zero y values raised to 0.1;
                        // every other series keeps zeros.
                        if (se.Name.Equals("Kp") && yValue1[i1] == 0)
                        {
                            point.YValues[0] = 0.1;
                        }
                        else
                        {
                            point.YValues[0] = yValue1[i1];
                        }
                        // A tagValue array shorter than the data throws for the missing indices,
                        // and the empty catch leaves those points without a Tag.
                        if (tagValue != null)
                        {
                            try
                            {
                                point.Tag = tagValue[i1];
                            }
                            catch
                            {
                            }
                        }
                        // hasNaNYValue is true while the previous y was a number and false right
                        // after a NaN. A NaN point, and the first numeric point after a NaN, get
                        // zero border width and no marker. Example: y = {1, NaN, NaN, 4, 5} treats
                        // points 1, 2 and 3 this way and draws points 0 and 4 normally.
                        if (double.IsNaN(yValue1[i1]) || !hasNaNYValue)
                        {
                            point.BorderWidth = 0;
                            point.MarkerStyle = MarkerStyle.None;
                            if (double.IsNaN(yValue1[i1]))
                            {
                                hasNaNYValue = false;
                            }
                            else
                            {
                                hasNaNYValue = true;
                            }
                        }
                        se.Points.Add(point);
                    }
                    break;
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point:
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Bubble:
                    if (lastDValues.Count != yValue1.Length)
                    {
                        return;
                    }
                    for (int i1 = 0; i1 < lastDValues.Count; i1++)
                    {
                        DataPoint point = new DataPoint();
                        point.XValue = lastDValues[i1];
                        point.YValues[0] = yValue1[i1];
                        if (tagValue != null)
                        {
                            try
                            {
                                point.Tag = tagValue[i1];
                            }
                            catch
                            {
                            }
                        }
                        // NaN y values become empty points with no border, marker or marker size.
                        // Other points take their marker size from yValue2, truncated to int, and
                        // their marker fill and border color from pointColor.
                        if (double.IsNaN(yValue1[i1]))
                        {
                            point.BorderWidth = 0;
                            point.MarkerStyle = MarkerStyle.None;
                            point.MarkerSize = 0;
                            point.IsEmpty = true;
                        }
                        else
                        {
                            if (yValue2 != null)
                            {
                                try
                                {
                                    // A null or too-short yValue2, or a size the chart rejects, is
                                    // caught and leaves the default marker size. The color block
                                    // below handles pointColor the same way.
                                    point.MarkerSize = (int)yValue2[i1];
                                }
                                catch
                                {
                                }
                            }
                            if (pointColor != null)
                            {
                                try
                                {
                                    point.MarkerColor = pointColor[i1];
                                    point.MarkerBorderColor = pointColor[i1];
                                }
                                catch
                                {
                                }
                            }
                        }
                        se.Points.Add(point);
                    }
                    break;
                case System.Windows.Forms.DataVisualization.Charting.SeriesChartType.RangeColumn:
                    for (int i1 = 0; i1 < xValue.Length; i1++)
                    {
                        try
                        {
                            // Each point gets two y values, yValue1 then yValue2, joined as a
                            // comma-separated string that this DataPoint constructor splits. Any
                            // failure, including a null yValue2, skips just that point.
                            DataPoint point = new DataPoint(lastDValues[i1], yValue1[i1].ToString() + "," + yValue2[i1].ToString());
                            if(tagValue != null)
                            {
                                try
                                {
                                    point.Tag = tagValue[i1];
                                }
                                catch
                                {

                                }
                            }
                            se.Points.Add(point);
                        }
                        catch
                        {
                        }
                    }
                    break;
                default:
                    try
                    {
                        // Other chart types bind the x list and yValue1 in one call; a failure is
                        // swallowed and leaves the series empty.
                        se.Points.DataBindXY(lastDValues, yValue1);
                    }
                    catch
                    {
                    }
                    break;
            }
            // version selects which SetSeriesColorInfo overload runs: the one for this series when
            // it is "2.0", the parameterless one otherwise.
            if (version.Equals("2.0"))
            {
                SetSeriesColorInfo(se);
            }
            else
            {
                SetSeriesColorInfo();
            }
        }
        /// <summary>
        /// Returns the power of ten of dValue's decimal exponent, or ten times that when IsDown is
        /// false. The exponent is read from the "E" format text: 345 gives "3.450000E+002", so
        /// "1E+002" parses to 100, or 1000 when not down. 0.05 gives 0.01, and the sign is ignored,
        /// so -345 also gives 100. Zero returns 0.
        /// </summary>
        private double Get10Log(double dValue, bool IsDown)
        {
            if (dValue == 0)
            {
                return 0;
            }
            double tmpValue = Convert.ToDouble("1E" + dValue.ToString("E").Split('E')[1]);
            if (IsDown)
            {
                return tmpValue;
            }
            return tmpValue * 10;
        }

        /// <summary>
        /// Converts a setter's string Value to type t, returning null when the type is unsupported
        /// or parsing fails. mySet treats null as "leave the property alone". Conversions use the
        /// current culture. Colors go through FamtStringColor, and the XML template writes colors
        /// as comma-separated numbers such as "255,255,255".
        /// </summary>
        private object myConvert(Type t, string value)
        {
            object o = null;
            if (t == typeof(int))
            {
                try
                {
                    o = Convert.ToInt32(value);
                }
                catch
                {
                }
            }
            else if (t == typeof(Color))
            {
                try
                {
                    o = FamtStringColor(value);
                }
                catch
                {
                }
            }
            else if (t == typeof(double))
            {
                try
                {
                    o = Convert.ToDouble(value);
                }
                catch
                {
                    // A double that is not a plain number is tried as a date and stored as its OLE
                    // Automation value, the same form set_data_series_XML uses for date x values.
                    try
                    {
                        o = Convert.ToDateTime(value).ToOADate();
                    }
                    catch
                    {
                    }
                }
            }
            else if (t == typeof(float))
            {
                try
                {
                    o = Convert.ToSingle(value);
                }
                catch
                {
                }
            }
            else if (t == typeof(string))
            {
                o = value;
            }
            else if (t == typeof(bool))
            {
                try
                {
                    o = Convert.ToBoolean(value);
                }
                catch
                {
                }
            }
            else
            {
                // Any other type is parsed as an enum member by exact, case-sensitive name. A
                // non-enum type makes Enum.Parse throw, which yields null.
                try
                {
                    o = Enum.Parse(t, value, false);
                }
                catch
                {
                }
            }
            return o;
        }

        /// <summary>
        /// Sets the public property p of ob to v after conversion by myConvert. GetMember matches
        /// any public member named p, case-sensitively. A name that matches only a field or method
        /// finds no property and does nothing. A name with several members sets the same property
        /// once per match. Conversion failures and rejected assignments, such as a property with no
        /// setter, are swallowed, so one bad setter never stops the rest.
        /// </summary>
        private void mySet(object ob, Type t, string p, string v)
        {
            MemberInfo[] infos = t.GetMember(p);
            for (int i = 0; i < infos.Length; i++)
            {
                MemberInfo info = infos[i];
                PropertyInfo pi = t.GetProperty(info.Name);
                if (!object.Equals(pi, null))
                {
                    try
                    {
                        object value = myConvert(pi.PropertyType, v);
                        if (value != null)
                        {
                            pi.SetValue(ob, value, null);
                        }
                    }
                    catch (Exception e)
                    {
                        string strExpMsg = e.Message;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a Font from Name, Size and Bold setters, starting from the default name, size 6
        /// and Regular style. Later setters override earlier ones, and unknown properties are
        /// ignored. Bold switches to bold only when its Value is "true" in any case. Unlike mySet,
        /// a Size that does not parse throws to the caller.
        /// </summary>
        private System.Drawing.Font FontSet(IEnumerable<XElement> xeSetters)
        {
            string fontName = "黑体";
            float fontSize = 6;
            FontStyle fs = FontStyle.Regular;
            foreach (XElement xeSetter in xeSetters)
            {
                string strProName = xeSetter.Attribute("Property").Value;
                string strProValue = xeSetter.Attribute("Value").Value;
                switch (strProName)
                {
                    case "Name":
                        fontName = strProValue;
                        break;
                    case "Size":
                        fontSize = Convert.ToSingle(strProValue);
                        break;
                    case "Bold":
                        if (strProValue.ToLower() == "true")
                        {
                            fs = FontStyle.Bold;
                        }
                        break;
                }
            }
            return new Font(fontName, fontSize, fs);
        }


        /// <summary>
        /// Applies each Setter's Property and Value to ob through the per-property mySet. A null
        /// sequence does nothing, and a Setter lacking either attribute throws. Callers pass
        /// parent.Element(...).Elements(...), which throws before this runs when the parent element
        /// is absent. That is why callers wrap their optional sections in try blocks.
        /// </summary>
        private void mySet(IEnumerable<XElement> xeSetters, object ob, Type t)
        {
            if (object.Equals(xeSetters, null))
            {
                return;
            }
            foreach (XElement xeSetter in xeSetters)
            {
                string strProName = xeSetter.Attribute("Property").Value;
                string strProValue = xeSetter.Attribute("Value").Value;
                mySet(ob, t, strProName, strProValue);
            }
        }

        /// <summary>
        /// Moves the x or y cursor of a chart area to Value. An unknown area name makes the indexer
        /// throw, and the method then returns quietly. Type "y" in any case picks CursorY; every
        /// other string picks CursorX.
        /// </summary>
        public void SetCursor(string areaName, string Type, double Value)
        {
            System.Windows.Forms.DataVisualization.Charting.Cursor cs;
            ChartArea ca = null;
            try
            {
                ca = _Chart.ChartAreas[areaName];
            }
            catch
            {
                return;
            }
            if (Type.ToLower() == "y")
            {
                cs = ca.CursorY;
            }
            else
            {
                cs = ca.CursorX;
            }
            cs.Position = Value;

        }

        /// <summary>
        /// Formats a number as a mantissa and a power of ten separated by "|". 1000 formats as
        /// "1E+3", loses the plus and becomes "10|3"; 2500 gives "2.5×10|3"; 0.02 gives "2×10|-2".
        /// The mantissa keeps at most one decimal digit, and a mantissa of exactly 1 is written as
        /// plain "10".
        /// </summary>
        private string LogNumConvert(double lognum, double logbase = 10)
        {
            string result = "";
            string[] tmp = lognum.ToString("0.#E+0").Replace("+", "").Split('E');
            if (tmp[0] == "1")
            {
                result = "10";
            }
            else
            {
                result = tmp[0] + "×10";
            }
            result += "|";
            result += tmp[1];
            return result;
        }

        /// <summary>
        /// Lists values from min upward, multiplying by 10^step each time while the value stays at
        /// or below max. It then appends max unless a step landed on it exactly. Example: min 1,
        /// max 500, step 1 gives 1, 10, 100, 500. A min above max yields just max.
        /// </summary>
        private List<double> GetLogNumList(double min, double max, double step, double logBase = 10)
        {
            List<double> result = new List<double>();
            bool hasMax = false;
            for (double i = min; i <= max; i *= Math.Pow(10, step))
            {
                result.Add(i);
                if (i == max)
                {
                    hasMax = true;
                }
            }
            if (!hasMax)
            {
                result.Add(max);
            }
            return result;
        }

        /// <summary>
        /// 获取XML模块
        /// </summary>
        public XElement GetBaseXml()
        {
            // The template describes an empty chart. Chart.Style, Chart.BorderSkin and Chart.Title
            // hold Setter elements. Chart.ChartArea and Chart.Series are empty containers whose
            // Menu and AddType attributes name what can be added, and Chart.ToopTip holds tooltip
            // setters. Every Setter carries the Property and Value that mySet reads, plus a Note,
            // and colors are three or four comma-separated numbers.
            return XElement.Parse("<?xml version='1.0' encoding='utf-8'?>\r\n" +
                "<Chart Note='图表'>\r\n" +
                "  <Chart.Style Note='样式'>\r\n" +
                "    <Setter Property='BorderlineDashStyle' Value='Solid' Note='图表边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]' IsCommon='true' />\r\n" +
                "    <Setter Property='BorderWidth' Value='1' Note='边框宽度' IsCommon='true' />\r\n" +
                "    <Setter Property='BorderColor' Value='255,255,255,255' Note='边框颜色' IsCommon='true' />\r\n" +
                "    <Setter Property='BackColor' Value='255,255,255,255' Note='背景颜色' IsCommon='true' />\r\n" +
                "    <Setter Property='BackGradientStyle' Value='None' Note='背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用; HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]' IsCommon='true' />\r\n" +
                "    <Setter Property='BackSecondaryColor' Value='255,230,230,230' Note='背景辅助颜色' IsCommon='true' />\r\n" +
                "  </Chart.Style>\r\n" +
                "  <Chart.BorderSkin Note='边框样式'>\r\n" +
                "    <Setter Property='SkinStyle' Value='None' Note='边框外观样式[None:不使用;Emboss:浮雕;Raised:凸起;Sunken:凹陷;FrameThin1:圆角1;FrameTitle1:圆角2]' IsCommon='true' />\r\n" +
                "    <Setter Property='PageColor' Value='255,255,255,255' Note='页面背景颜色' IsCommon='true' />\r\n" +
                "  </Chart.BorderSkin>\r\n" +
                "  <Chart.Title Enabled='false' Note='标题'>\r\n" +
                "    <Setter Property='Text' Value='XML线形Demo' Note='标题文字' />\r\n" +
                "    <Setter Property='Docking' Value='Top' Note='停靠位置[Top;Bottom;Left;Right]' />\r\n" +
                "    <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色' />\r\n" +
                "    <Setter Property='TextOrientation' Value='Horizontal' Note='文本方向[Horizontal:水平;Rotated90:文本旋转:90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]' />\r\n" +
                "    <Font Note='标题文字样式'>\r\n" +
                "      <Setter Property='Name' Value='黑体' Note='字体' />\r\n" +
                "      <Setter Property='Size' Value='12' Note='字体大小' />\r\n" +
                "      <Setter Property='Bold' Value='false' Note='是否采用粗体[True:是;False:否]' />\r\n" +
                "    </Font>\r\n" +
                "  </Chart.Title>\r\n" +
                "  <Chart.ChartArea Note='区域集合' Menu='Add' AddType='ChartArea'>\r\n" +
                "    \r\n" +
                "  </Chart.ChartArea>\r\n" +
                "  <Chart.Series Note='序列集合' Menu='Add' AddType='Series'>\r\n" +
                "    \r\n" +
                "  </Chart.Series>\r\n" +
                "  <Chart.ToopTip Note='提示信息'>\r\n" +
                "    <Setter Property='TipWidth' Value='150' Note='宽度' IsCommon='true' />\r\n" +
                "    <Setter Property='TipBackColor' Value='150,0,0,0' Note='背景颜色' IsCommon='true' />\r\n" +
                "    <Setter Property='xFontName' Value='黑体' Note='x值字体名称' IsCommon='true' />\r\n" +
                "    <Setter Property='xFontSize' Value='9' Note='x值字体大小' IsCommon='true' />\r\n" +
                "    <Setter Property='xFontColor' Value='255,200,10' Note='x值字体颜色' IsCommon='true' />\r\n" +
                "    <Setter Property='xFontBold' Value='False' Note='x值字体是否粗体[True:是;False:否]' IsCommon='true' />\r\n" +
                "    <Setter Property='xFontFormat' Value='MM月dd日 HH时mm分' Note='x值格式化字符串' IsCommon='true' />\r\n" +
                "    <Setter Property='hLineColor' Value='255,255,255' Note='横线颜色' IsCommon='true' />\r\n" +
                "    <Setter Property='hLineWidth' Value='1' Note='横线宽度' IsCommon='true' />\r\n" +
                "    <Setter Property='yFontName' Value='黑体' Note='y值字体名称' IsCommon='true' />\r\n" +
                "    <Setter Property='yFontSize' Value='9' Note='y值字体大小' IsCommon='true' />\r\n" +
                "    <Setter Property='yFontColor' Value='255,255,255' Note='y值字体颜色' IsCommon='true' />\r\n" +
                "    <Setter Property='yFontBold' Value='False' Note='y值字体是否粗体[True:是;False:否]' IsCommon='true' />\r\n" +
                "    <Setter Property='TitleColor' Value='255,0,0' Note='标题头部颜色' IsCommon='true' />\r\n" +
                "  </Chart.ToopTip>\r\n" +
                "</Chart>");
        }

        #region 额外的一些帮助方法
        /// <summary>
        /// Removes every InsertFontInfo entry for the area in one pass. The index advances only
        /// past entries that stay, so after a RemoveAt the entry that slid into slot i is checked
        /// next and consecutive matches are all removed. A null or empty list ends the loop at
        /// once.
        /// </summary>
        private void RemoveCharactersByAreaName(string areaName)
        {
            int i = 0;
            bool go = true;
            while (go)
            {
                if (InsertFontInfo != null && InsertFontInfo.Count > 0 && InsertFontInfo.Count > i)
                {
                    if (InsertFontInfo[i].areaName.Equals(areaName))
                    {
                        InsertFontInfo.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    go = false;
                }
            }
        }

        private void RemoveLogInfoByAreaNameAxisName(string areaName, string axisName)
        {
            // Only the first LogInfo with this area and axis is removed. SetChartAreaAttributes
            // calls this before adding a fresh entry, so repeated calls there do not pile up
            // entries for the same axis.
            LogInfo info = LogInfos.Find(li => li.AreaName.Equals(areaName) && li.AxisName.Equals(axisName));
            if (null != info)
            {
                LogInfos.Remove(info);
            }
        }

        /// <summary>
        /// Uses the same in-place removal walk as the font list, first over InsertVlineInfo and
        /// then over InsertHlineInfo.
        /// </summary>
        private void RemoveLinesByAreaName(string areaName)
        {
            int i = 0;
            bool go = true;
            while (go)
            {
                if (InsertVlineInfo != null && InsertVlineInfo.Count > 0 && InsertVlineInfo.Count > i)
                {
                    if (InsertVlineInfo[i].areaName.Equals(areaName))
                    {
                        InsertVlineInfo.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    go = false;
                }
            }
            i = 0;
            go = true;
            while (go)
            {
                if (InsertHlineInfo != null && InsertHlineInfo.Count > 0 && InsertHlineInfo.Count > i)
                {
                    if (InsertHlineInfo[i].areaName.Equals(areaName))
                    {
                        InsertHlineInfo.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    go = false;
                }
            }
        }

        /// <summary>
        /// Uses the same in-place removal walk over InsertColorsBarInfo.
        /// </summary>
        private void RemoveColorBarsByAreaName(string areaName)
        {
            int i = 0;
            bool go = true;
            while (go)
            {
                if (InsertColorsBarInfo != null && InsertColorsBarInfo.Count > 0 && InsertColorsBarInfo.Count > i)
                {
                    if (InsertColorsBarInfo[i].areaName.Equals(areaName))
                    {
                        InsertColorsBarInfo.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    go = false;
                }
            }
        }

        private void CombineXmls(XElement total, XElement parten)
        {
        }

        /// <summary>
        /// Applies a series' XML in order. Series.Attribute setters go onto the Series.
        /// Series.Custom setters become custom properties through the series indexer, and empty
        /// values are skipped, so an existing custom property keeps its value. Series.Marker
        /// setters then go onto the Series again. The first three sections must exist or the call
        /// throws.
        /// </summary>
        public void SetSeriesAttributes(Series se, XElement elSeries)
        {
            mySet(elSeries.Element("Series.Attribute").Elements("Setter"), se, typeof(Series));
            foreach (XElement xe in elSeries.Element("Series.Custom").Elements("Setter"))
            {
                if (!string.IsNullOrEmpty(xe.Attribute("Value").Value))
                {
                    se[xe.Attribute("Property").Value.ToString()] = xe.Attribute("Value").Value.ToString();
                }
            }
            mySet(elSeries.Element("Series.Marker").Elements("Setter"), se, typeof(Series));
            XElement xeSeriesD = elSeries.Element("Series.Dalta");
            if (xeSeriesD != null)
            {
                // An enabled Series.Dalta appends a new Dalta named after the series to Daltas.
                // Earlier records are not removed, and set_data_series_XML uses the first match,
                // so applying this again with other values leaves the first record in effect.
                if (xeSeriesD.Attribute("Enabled").Value.ToLower() == "true")
                {
                    Dalta del = new Dalta();
                    del.SerieName = se.Name;
                    mySet(xeSeriesD.Elements("Setter"), del, typeof(Dalta));
                    Daltas.Add(del);
                }
            }
            // The series colors are refreshed once all of its attributes have been set.
            SetSeriesColorInfo(se);
        }

        /// <summary>
        /// 设置区域属性
        /// </summary>
        public void SetChartAreaAttributes(ChartArea ca, XElement elArea, bool isCreate)
        {
            // ChartArea.Attribute is required. ChartArea.Position is optional, since any failure
            // there, including its absence, is caught.
            mySet(elArea.Element("ChartArea.Attribute").Elements("Setter"), ca, typeof(ChartArea));
            try
            {
                mySet(elArea.Element("ChartArea.Position").Elements("Setter"), ca.Position, typeof(ElementPosition));
            }
            catch
            {
            }
            foreach (XElement xeAxis in elArea.Element("ChartArea.Axis").Elements("Axis"))
            {
                Axis ax;
                // Axis names are matched case-insensitively to the four axes of the area.
                switch (xeAxis.Attribute("Name").Value.ToString().ToLower())
                {
                    case "axisx":
                        ax = ca.AxisX;
                        break;
                    case "axisx2":
                        ax = ca.AxisX2;
                        break;
                    case "axisy":
                        ax = ca.AxisY;
                        break;
                    case "axisy2":
                        ax = ca.AxisY2;
                        break;
                    default:
                        ax = null;
                        break;
                }
                // Only "false" disables the axis. Any other Enabled text enables it and applies
                // the rest of its settings, so a disabled axis keeps whatever settings it had.
                if (xeAxis.Attribute("Enabled").Value.ToString().ToLower() == "false")
                {
                    ax.Enabled = AxisEnabled.False;
                }
                else
                {
                    ax.Enabled = AxisEnabled.True;
                    mySet(xeAxis.Element("Axis.Attribute").Elements("Setter"), ax, typeof(Axis));
                    XElement xeTitle = xeAxis.Element("Axis.Title");
                    // Title setters go onto the Axis itself, since the axis owns its title
                    // properties. The title font is then rebuilt from the TitleFont setters.
                    if (xeTitle.Attribute("Enabled").Value.ToString().ToLower() == "true")
                    {
                        mySet(xeTitle.Elements("Setter"), ax, typeof(Axis));
                        ax.TitleFont = FontSet(xeTitle.Element("TitleFont").Elements("Setter"));
                    }
                    XElement xeGrid = xeAxis.Element("Axis.Grid");
                    foreach (XElement xeG in xeGrid.Elements("Grid"))
                    {
                        Grid g;
                        // A Grid element not named "majorgrid" configures the minor grid.
                        if (xeG.Attribute("Name").Value.ToString().ToLower() == "majorgrid")
                        {
                            g = ax.MajorGrid;
                        }
                        else
                        {
                            g = ax.MinorGrid;
                        }
                        if (xeG.Attribute("Enabled").Value.ToString().ToLower() == "false")
                        {
                            g.Enabled = false;
                        }
                        else
                        {
                            g.Enabled = true;
                            mySet(xeG.Elements("Setter"), g, typeof(Grid));
                        }
                    }
                    XElement xeLabel = xeAxis.Element("Axis.LabelStyle");
                    // Labels are enabled only by "true"; their setters and a rebuilt font are
                    // applied after that.
                    if (xeLabel.Attribute("Enabled").Value.ToString().ToLower() == "true")
                    {
                        ax.LabelStyle.Enabled = true;
                        mySet(xeLabel.Elements("Setter"), ax.LabelStyle, typeof(LabelStyle));
                        ax.LabelStyle.Font = FontSet(xeLabel.Element("Font").Elements("Setter"));
                    }
                    else
                    {
                        ax.LabelStyle.Enabled = false;
                    }
                    XElement xeTick = xeAxis.Element("Axis.TickMark");
                    foreach (XElement xeT in xeTick.Elements("TickMark"))
                    {
                        TickMark t;
                        // A TickMark element not named "majortickmark" configures the minor tick
                        // marks.
                        if (xeT.Attribute("Name").Value.ToString().ToLower() == "majortickmark")
                        {
                            t = ax.MajorTickMark;
                        }
                        else
                        {
                            t = ax.MinorTickMark;
                        }
                        if (xeT.Attribute("Enabled").Value.ToString().ToLower() == "false")
                        {
                            t.Enabled = false;
                        }
                        else
                        {
                            t.Enabled = true;
                            mySet(xeT.Elements("Setter"), t, typeof(TickMark));
                        }
                    }
                    // Axis.ScaleView is optional; its absence or any failure is caught.
                    try
                    {
                        mySet(xeAxis.Element("Axis.ScaleView").Elements("Setter"), ax.ScaleView, typeof(AxisScaleView));
                    }
                    catch
                    {
                    }
                    // Strip lines are cleared and rebuilt on every call, so none from an earlier
                    // call remain. A strip whose setters throw is not added.
                    ax.StripLines.Clear();
                    XElement xeStrips = xeAxis.Element("Axis.StripLines");
                    if (xeStrips != null)
                    {
                        foreach (XElement xeStrip in xeStrips.Elements("StripLine"))
                        {
                            StripLine strip = new StripLine();
                            try
                            {
                                mySet(xeStrip.Elements("Setter"), strip, typeof(StripLine));
                                ax.StripLines.Add(strip);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // The axis name as text, such as "Y2", keys the LogInfo. A logarithmic axis
                    // with visible labels and a blank Format gets a new LogInfo holding its base,
                    // label color and font. Its own labels are then made transparent with alpha 0.
                    // Any earlier entry for this axis is removed first.
                    RemoveLogInfoByAreaNameAxisName(ca.Name, ax.AxisName + "");
                    if (ax.IsLogarithmic && ax.LabelStyle.Enabled)
                    {
                        if (ax.LabelStyle.Format.Trim() == "")
                        {
                            LogInfo info = new LogInfo();
                            info.AreaName = ca.Name;
                            info.AxisName = ax.AxisName + "";
                            info.LogarithmBase = ax.LogarithmBase;
                            info.FontColor = ax.LabelStyle.ForeColor;
                            info.LogFont = ax.LabelStyle.Font;
                            LogInfos.Add(info);
                            ax.LabelStyle.ForeColor = Color.FromArgb(0, Color.White);
                        }
                    }
                }
            }
            //设置3D
            XElement xe3DStyle = elArea.Element("ChartArea.Area3DStyle");
            // 3D is switched on only by "true", and the Area3DStyle element is required.
            if (xe3DStyle.Attribute("Enabled").Value.ToString().ToLower() == "true")
            {
                ca.Area3DStyle.Enable3D = true;
                mySet(xe3DStyle.Elements("Setter"), ca.Area3DStyle, typeof(ChartArea3DStyle));
            }
            else
            {
                ca.Area3DStyle.Enable3D = false;
            }
            // Cursor setup is optional. A "cursorx" element sets CursorX and any other name sets
            // CursorY. A failure stops the remaining cursors but is otherwise ignored.
            try
            {
                //设置游标
                foreach (XElement xe in elArea.Element("ChartArea.Cursor").Elements("Cursor"))
                {
                    System.Windows.Forms.DataVisualization.Charting.Cursor cs;
                    if (xe.Attribute("Name").Value.ToLower() == "cursorx")
                    {
                        cs = ca.CursorX;
                    }
                    else
                    {
                        cs = ca.CursorY;
                    }
                    mySet(xe.Elements("Setter"), cs, typeof(System.Windows.Forms.DataVisualization.Charting.Cursor));
                }
            }
            catch
            {
            }

            // SetChartAreaAttachment runs after every other section has been applied. It receives
            // the area name, isCreate, and this method's elArea parameter by reference.
            SetChartAreaAttachment(ca.Name, ref elArea , isCreate);
        }

        /// <summary>
        /// 设置图表样式
        /// </summary>
        public void SetChartStyle(XElement elChart)
        {
            // The same Setter list is applied twice, once to the Chart and once to tipInfo as a
            // TipInfo. mySet sets only properties the given type has, so each setter lands on
            // every object whose type has a property of that name and is skipped for the other.
            // Failures in each pass are swallowed.
            try
            {
                mySet(elChart.Elements("Setter"), this._Chart, typeof(Chart));
            }
            catch
            {
            }
            try
            {
                mySet(elChart.Elements("Setter"), this.tipInfo, typeof(TipInfo));
                
            }
            catch (Exception)
            {
            }
        }

        public ChartArea AddChartAreaByXml(XElement xml, bool isAuto = true)
        {
            // Forwards to the three-argument overload, passing false as its last argument.
            return AddChartAreaByXml(xml, isAuto, false);
        }
        #endregion
    }
}
