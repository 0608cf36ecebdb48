/*
 * Loads, recolours, clears and exports the data shown by a Windows Forms chart control, as one
 * part of a partial user control class. Series are looked up by name in _Chart, and each public
 * method returns quietly when that lookup throws. Data arrive as whole arrays
 * (set_data_series_Point, set_data_collectionsSeries) or one point at a time (AddPoint). Colour
 * bands are then applied by set_data_multiColorsSeries, or from the stored InsertSeriesColorInfo
 * list through SetSeriesColorInfo. Other methods record settings in shared lists such as Daltas
 * and InsertColorsBarInfo, reset everything through clear, and send the chart to an image file or
 * print preview.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms.DataVisualization.Charting;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        #region 方法群

        #region 資料方法

        #region set_data_series_Point
        /// <summary>
        /// 顯示 (Y) 資料
        /// </summary>
        /// <param name="name">系列名</param>
        /// <param name="xValue">X軸資料陣列</param>
        /// <param name="yValue">Y軸資料陣列</param>
        /// <param name="size">點大小</param>
        /// <param name="color">點顏色</param>
        /// <param name="image">數據影像</param>
        public void set_data_series_Point(string name, string[] xValue, double[] yValue, int[] size = null, string[] color = null, string[] image = null)
        {
            // Rebuilds the named series from parallel x and y arrays, where a NaN y marks a gap.
            // The old points are cleared before any check, so the later return on unreadable x
            // values leaves the series with no points at all.
            Series ss = null;
            #region 取得 Series
            try { ss = _Chart.Series[name]; }//取得Series
            catch { return; }
            #endregion
            ss.Points.Clear();

            #region 取得固定刻度及高頻數值
            // A Dalta entry for this series fixes the y axis symmetrically around the mean of the
            // data, with a half-width rounded up to a step.
            var isUseDalta = false;
            double movingAvg = 0;
            double movingRange = 0;
            var dalta = Daltas.Find(o => o.seriesName == name);
            if (dalta != null)
            {
                isUseDalta = true;
                // The names are crossed: maxValue starts high and ends as the smallest non-NaN y,
                // and minValue starts low and ends as the largest.
                var maxValue = double.MaxValue;
                var minValue = double.MinValue;
                var sum = 0.0;
                int cnt = 0;
                for (int i = 0; i < yValue.Length; ++i)
                {
                    if (double.IsNaN(yValue[i])) continue;
                    if (yValue[i] > minValue) minValue = yValue[i];
                    if (yValue[i] < maxValue) maxValue = yValue[i];
                    sum += yValue[i];
                    ++cnt;
                }
                // With no usable y at all, the stored AvgConst and DaltaValue serve as centre and
                // half-width.
                if (cnt == 0)//無資料
                {
                    movingAvg = dalta.AvgConst;
                    movingRange = dalta.DaltaValue;
                }
                else
                {
                    // The mean is rounded by formatting it with AvgFormat and parsing the text
                    // back, so the axis centre has the precision of that format.
                    movingAvg = Convert.ToDouble((sum / cnt).ToString(dalta.AvgFormat));
                    // The half-width is the larger distance from the mean to either extreme.
                    // Example: y = 2, 8, NaN, 5 gives mean 5 and extremes 8 and 2, both 3 away, so
                    // the half-width is 3.
                    movingRange = (minValue - movingAvg) > (movingAvg - maxValue) ? (minValue - movingAvg) : (movingAvg - maxValue);
                    var additionRange = dalta.DaltaValue;
                    // A positive step rounds the half-width up to the next multiple strictly above
                    // it. With step 2 and deviation 3 the loop goes 2, 4 and stops at 4, so the
                    // axis spans 1 to 9; a deviation of exactly 4 would give 6. A step of zero or
                    // less keeps the raw deviation.
                    if (dalta.DaltaValue > 0)
                    {
                        while (movingRange >= additionRange) additionRange += dalta.DaltaValue;
                        movingRange = additionRange;
                    }
                }
            }
            #endregion

            #region 做固定最大最小刻度及數值
            if (isUseDalta)
            {
                var yAxisType = "";
                // A primary-axis series maps to "Y_LEFT"; any other axis type maps to "Y_RIGHT".
                if (ss.YAxisType == AxisType.Primary) yAxisType = "Y_LEFT";
                else yAxisType = "Y_RIGHT";
                // The axis runs from the mean minus to the mean plus the half-width, and the same
                // half-width is passed to SetInterval for the axis, major grid, tick marks and
                // labels.
                set_axis_labelRange(yAxisType, (movingAvg - movingRange).ToString(), (movingAvg + movingRange).ToString(), ss.ChartArea);
                SetInterval(ss.ChartArea, yAxisType, "axis,majorgrid,majortickmark,labelstyle", movingRange);
            }
            #endregion

            // The axis range above is set even when the data checked here turn out to be unusable.
            var isYValueAllEmpty = true;
            for (int i = 0; i < yValue.Length; ++i)
            {
                if (!double.IsNaN(yValue[i]))
                {
                    isYValueAllEmpty = false;
                    break;
                }
            }
            // Mismatched lengths, an empty y array or an all-NaN y array all leave a single point
            // marked empty. SetSeriesColorInfo is not run in that case.
            if (xValue.Length != yValue.Length ||
                isYValueAllEmpty == true)///若X資料與Y資料不相同筆數 or Y值全部為空也會產生錯誤
            {
                ss.Points.AddY(1);
                ss.Points[0].IsEmpty = true;//給空值
            }
            else
            {
                #region 轉換X資料是否為日期格式
                // X values count as dates only when every one of them converts. A single failure
                // switches the whole array to numeric parsing.
                var isD = true;
                for (int i = 0; i < xValue.Length; i++)
                {
                    try
                    {
                        Convert.ToDateTime(xValue[i]);
                    }
                    catch { isD = false; break; }
                }
                var xValue_d = new List<double>();
                if (isD)
                {
                    // Dates are stored as OLE Automation doubles, and the series is switched to
                    // DateTime x values so they display as dates.
                    ss.XValueType = ChartValueType.DateTime;
                    for (int i = 0; i < xValue.Length; ++i)
                    {
                        xValue_d.Add(Convert.ToDateTime(xValue[i].ToString()).ToOADate());
                    }
                }
                else
                {
                    // Spaces are removed before numeric parsing, so "1 000" reads as 1000. Any
                    // value that still fails ends the method with the series empty.
                    try
                    {
                        for (int i = 0; i < xValue.Length; ++i)
                        {
                            xValue_d.Add(Convert.ToDouble(xValue[i].Replace(" ", "")));
                        }
                    }
                    catch { return; }
                }
                #endregion
                #region 資料加入series
                for (int i = 0; i < xValue_d.Count; ++i)
                {
                    // Without images each point gets one y value. A NaN y becomes an empty point
                    // with no border or marker, so nothing is drawn there.
                    if (image == null)
                    {
                        var pp = new DataPoint();
                        pp.XValue = xValue_d[i];
                        pp.YValues[0] = yValue[i];
                        if (double.IsNaN(yValue[i]))
                        {
                            pp.BorderWidth = 0;
                            pp.MarkerStyle = MarkerStyle.None;
                            pp.MarkerSize = 0;
                            pp.IsEmpty = true;
                        }
                        else
                        {
                            // Size and colour arrays are read at the same index as the point. An
                            // exception from a short array or a colour conversion is swallowed,
                            // and that point keeps its default.
                            if (size != null)
                            {
                                try { pp.MarkerSize = size[i]; }
                                catch { }
                            }
                            if (color != null)
                            {
                                try
                                {
                                    pp.MarkerColor = FamtStringColor(color[i]);
                                    pp.MarkerBorderColor = FamtStringColor(color[i]);
                                }
                                catch { }
                            }
                        }
                        ss.Points.Add(pp);
                    }
                    else
                    {
                        // With images the point is built from a "y,size" string, which gives it
                        // two y values. The size defaults to 10 when no size array is given.
                        DataPoint pp = null;
                        if(size != null)
                            pp = new DataPoint(xValue_d[i], yValue[i].ToString() + ',' + size[i].ToString());
                        else
                            pp = new DataPoint(xValue_d[i], yValue[i].ToString() + ',' + 10.ToString());
                        if (double.IsNaN(yValue[i])) pp.IsEmpty = true;
                        // Each point takes the image at its own index. A shorter image array
                        // leaves the remaining points without a marker image.
                        try { pp.MarkerImage = image[i]; }catch { }
                        ss.Points.Add(pp);
                    }
                }
                if (image != null)
                {
                    // These custom properties fix the bubble scale at 1 to 100, so sizes are
                    // measured against that range rather than against the sizes present in this
                    // data.
                    ss["BubbleScaleMin"] = "1";
                    ss["BubbleScaleMax"] = "100";
                }
                #endregion
                // Re-applies every stored colour range, because the points just created carry no
                // range colours.
                SetSeriesColorInfo();
            }
        }
        #endregion//

        #region set_data_collectionsSeries
        /// <summary>
        /// 設定多個資料系列
        /// 請在addSeries之後再設定
        /// </summary>
        /// <param name="seriesName">需要更新的Series的Name</param>
        /// <param name="xColumn">X軸的欄位名</param>
        /// <param name="yColumn">Y軸的欄位名</param>
        /// <param name="plotDataValue">要顯示的資料</param>
        public void set_data_collectionsSeries(string[] seriesName, string[] xColumn, string[] yColumn, dalrorexPlotData[] plotDataValue)
        {
            // Binds several series to the same plotDataValue array, each with its own x and y
            // property names taken from the same index. All three name arrays must be the same
            // length, or nothing is bound. Spaces are stripped from each series name before
            // lookup. A name that is not found stops the loop, and the series bound before it stay
            // bound.
            if (seriesName.Length != xColumn.Length || seriesName.Length != yColumn.Length) return;
            Series ss = null;
            for (int i = 0; i < seriesName.Length; i++)
            {
                try { ss = _Chart.Series[seriesName[i].Replace(" ", "")]; }//取得Series
                catch { return; }
                ss.Points.DataBindXY(plotDataValue, xColumn[i], plotDataValue, yColumn[i]);
            }
        }
        #endregion

        #region set_data_emptyValue
        /// <summary>
        /// 設定系列中空值繼承上一個數值
        /// </summary>
        /// <param name="seriesName">系列名</param>
        public void set_data_emptyValue(string seriesName)
        {
            Series ss = null;
            #region 取得 Series
            try { ss = _Chart.Series[seriesName]; }
            catch
            {
                return;
            }
            #endregion
            // "Average" places empty points at the average of their neighbours instead of at zero.
            // A border width of 0 and no marker mean no line segment or marker is drawn for them.
            ss["EmptyPointValue"] = "Average";
            ss.EmptyPointStyle.BorderWidth = 0;
            ss.EmptyPointStyle.MarkerStyle = MarkerStyle.None;
        }
        #endregion

        #region set_data_multiColorsSeries
        /// <summary>
        /// 多區間顏色
        /// </summary>
        /// <param name="seriesName">系列名</param>
        /// <param name="minArray">各區間高點陣列</param>
        /// <param name="maxArray">各區間低點陣列</param>
        /// <param name="colorArray">顏色陣列</param>
        public void set_data_multiColorsSeries(string seriesName, double[] minArray, double[] maxArray, string[] colorArray)
        {
            // Band i covers values from minArray[i] up to, but not including, maxArray[i] and
            // takes colorArray[i]. The three arrays must have the same length, or nothing happens.
            Series ss = null;
            #region 取得 Series
            try { ss = _Chart.Series[seriesName]; }//取得Series
            catch { return; }
            #endregion
            if (minArray.Length != maxArray.Length || minArray.Length != colorArray.Length) return;
            // Chart types missing from this list leave type empty, so the method ends without
            // change. Range columns are recognised but left uncoloured.
            var type = "";
            switch (ss.ChartType)
            {
                case SeriesChartType.Line:
                    type = "line";
                    break;
                case SeriesChartType.Spline:
                    type = "line";
                    break;
                case SeriesChartType.StepLine:
                    type = "line";
                    break;
                case SeriesChartType.FastLine:
                    type = "line";
                    break;
                case SeriesChartType.Column:
                    type = "column";
                    break;
                case SeriesChartType.Area:
                    type = "area";
                    break;
                case SeriesChartType.SplineArea:
                    type = "area";
                    break;
                case SeriesChartType.StackedArea:
                    type = "area";
                    break;
                case SeriesChartType.StackedArea100:
                    type = "area";
                    break;
                case SeriesChartType.Point:
                    type = "point";
                    break;
                case SeriesChartType.RangeColumn:
                    type = "rangecolumn";
                    break;
            }
            switch (type) 
            {
                case "area":
                case "line":

                    #region 找分割點

                    // Line and area series are split at every band edge so that each segment lies
                    // in one band and can take one colour. Edges from both arrays are merged
                    // without duplicates and sorted ascending.
                    var ssBuffer = new List<DataPoint>();
                    var splitValue = new List<double>();
                    for (int i = 0; i < minArray.Length; ++i)
                    {
                        if (!splitValue.Contains(minArray[i]))
                        {
                            splitValue.Add(minArray[i]);
                        }
                        if (!splitValue.Contains(maxArray[i]))
                        {
                            splitValue.Add(maxArray[i]);
                        }
                    }
                    splitValue.Sort();

                    #endregion

                    #region 找交叉點
                    // For each consecutive pair, the first point is copied, then a point is
                    // interpolated wherever the segment crosses an edge strictly between y1 and
                    // y2. Example: (0,0) to (10,20) with edges 5 and 15 adds (2.5,5) and (7.5,15).
                    for (int i = 0; i < ss.Points.Count - 1; ++i)
                    {
                        double x1 = ss.Points[i].XValue;
                        double y1 = ss.Points[i].YValues[0];
                        double x2 = ss.Points[i + 1].XValue;
                        double y2 = ss.Points[i + 1].YValues[0];
                        // Two zero x values in a row end the method before the points are
                        // replaced, so the series keeps its original points.
                        if (x1 == 0 && x2 == 0)
                        {
                            return;
                        }
                        ssBuffer.Add(ss.Points[i].Clone());
                        if (y2 == y1) continue;
                        else if (y2 > y1 && y1 < splitValue[splitValue.Count - 1] && y2 > splitValue[0])
                        {
                            // Rising segments visit the edges in ascending order and falling ones
                            // in descending order, so the inserted x values keep increasing along
                            // the segment. The outer tests skip segments that never reach the span
                            // between the lowest and highest edge.
                            for (int j = 0; j < splitValue.Count; ++j)
                            {
                                if (splitValue[j] > y1 && splitValue[j] < y2)
                                {
                                    var pp = new DataPoint();
                                    pp.XValue = x1 + (x2 - x1) * (splitValue[j] - y1) / (y2 - y1);//交叉點 can x
                                    pp.YValues = new double[1] { splitValue[j] };
                                    ssBuffer.Add(pp);
                                }
                            }
                        }
                        else if (y1 > y2 && y2 < splitValue[splitValue.Count - 1] && y1 > splitValue[0])
                        {
                            for (int j = splitValue.Count - 1; j >= 0; --j)
                            {
                                if (splitValue[j] > y2 && splitValue[j] < y1)
                                {
                                    var pp = new DataPoint();
                                    pp.XValue = x1 + (x2 - x1) * (y1 - splitValue[j]) / (y1 - y2);//交叉點 can x
                                    pp.YValues = new double[1] { splitValue[j] };
                                    ssBuffer.Add(pp);
                                }
                            }
                        }
                    }
                    // The last original point has no following pair, so it is copied here. Only
                    // then is the series emptied and refilled from the buffer.
                    if (ss.Points.Count > 0) ssBuffer.Add(ss.Points[ss.Points.Count - 1].Clone());
                    ss.Points.Clear();

                    #endregion

                    #region 插入固定刻度

                    // Each buffered point is coloured from the midpoint of the segment ending at
                    // it, which after the splitting lies inside a single band; the first point
                    // uses its own y. Example: a segment from 5 to 15 has midpoint 10 and takes
                    // the band holding 10. The first matching band wins, and a midpoint in no band
                    // keeps the point's current colour.
                    for (int i = 0; i < ssBuffer.Count; ++i)
                    {
                        var medValue = 0.0;
                        if (i == 0) medValue = ssBuffer[i].YValues[0];
                        else medValue = ssBuffer[i - 1].YValues[0] + ((ssBuffer[i].YValues[0] - ssBuffer[i - 1].YValues[0]) / 2);
                        for (int j = 0; j < minArray.Length; ++j)
                        {
                            if (medValue >= minArray[j] && medValue < maxArray[j])
                            {
                                ssBuffer[i].Color = FamtStringColor(colorArray[j]);
                                ssBuffer[i].BorderColor = FamtStringColor(colorArray[j]);
                                break;
                            }
                        }
                        ss.Points.Add(ssBuffer[i]);
                    }

                    #endregion
                    break;

                case "point":
                case "column":
                    // Points and columns are coloured by their own first y value. Every matching
                    // band is applied, so with overlapping bands the last match in array order
                    // wins. A colour conversion error skips only that band.
                    foreach (DataPoint pp in ss.Points)
                    {
                        #region 找色塊
                        var ss_value = pp.YValues[0];
                        for (int i = 0; i < minArray.Length; ++i)
                        {
                            if (ss_value >= minArray[i] && ss_value < maxArray[i])
                            {
                                try 
                                {
                                    pp.BorderColor = FamtStringColor(colorArray[i]);
                                    pp.Color = FamtStringColor(colorArray[i]);
                                }
                                catch { }
                            }
                        }
                        #endregion
                    }
                    break;

                case "rangecolumn":
                    break;
            }
        }
        #endregion

        #region SetSeriesColorInfo
        /// <summary>
        /// Recolours the Column and Point series named in InsertSeriesColorInfo from the bands
        /// stored there, using the same min-inclusive, max-exclusive test. A name that is not found
        /// ends the whole pass, so the entries after it are not applied. Point series get a marker
        /// colour, and columns get Color plus BackSecondaryColor. Bands are not stopped at the
        /// first match, so the last matching band wins.
        /// </summary>
        private void SetSeriesColorInfo()//每次新增資料得到系列後就套用顏色範圍
        {
            foreach (SeriesColorInfo i in InsertSeriesColorInfo)
            {
                Series ss = null;
                #region 取得 Series
                try { ss = _Chart.Series[i.seriesName]; }//取得Series
                catch { return; }
                #endregion
                if (ss.ChartType != SeriesChartType.Column && ss.ChartType != SeriesChartType.Point) continue;//只有column跟point才套用顏色範圍
                foreach (DataPoint pp in ss.Points)
                {
                    #region 找色塊
                    var ss_value = pp.YValues[0];
                    for (int j = 0; j < i.minArray.Length; ++j)
                    {
                        if (ss_value >= i.minArray[j] && ss_value < i.maxArray[j])
                        {
                            if (ss.ChartType == SeriesChartType.Point)
                            {
                                try
                                {
                                    pp.MarkerColor = i.colorArray[j].Color;
                                }
                                catch { }
                            }
                            else if (ss.ChartType == SeriesChartType.Column)
                            {
                                pp.Color = i.colorArray[j].Color;
                                pp.BackSecondaryColor = i.colorArray[j].SecondColor;
                            }
                        }
                    }
                    #endregion
                }
            }
        }
        #endregion

        #region set_data_seriesDataValueType
        /// <summary>
        /// 設置Series的X與Y軸顯示類型
        /// </summary>
        /// <param name="name">系列名</param>
        /// <param name="xy">X或Y</param>
        /// <param name="type">例：String</param>
        public void set_data_seriesDataValueType(string name, string xy, string type)
        {
            #region 取得 Series
            Series ss = null;
            try { ss = _Chart.Series[name]; }
            catch { return; }
            #endregion
            // An xy of "x", in any case or spacing, sets the X value type; any other text sets the
            // Y type. The type must be a ChartValueType member name such as "DateTime" or
            // "String". A name that does not parse leaves the series unchanged.
            try
            {
                if (xy.Replace(" ", "").ToLower() == "x")
                    ss.XValueType = (ChartValueType)Enum.Parse(typeof(ChartValueType), type);
                else
                    ss.YValueType = (ChartValueType)Enum.Parse(typeof(ChartValueType), type);
            }
            catch { }
        }
        #endregion

        #region AddPoint
        /// <summary>
        /// 新增點
        /// </summary>
        /// <param name="name">系列名</param>
        /// <param name="xValue">X資料</param>
        /// <param name="yValue1">Y1資料</param>
        /// <param name="isEmpty">是否空值</param>
        /// <param name="yValue2">Y2資料</param>
        /// <param name="pSize">點的大小</param>
        /// <param name="color">顏色 填入空值表示不設定顏色 填入透明色表示隱藏</param>
        /// <param name="toolTip">註解</param>
        public void AddPoint(string name, string xValue, double yValue1,
            bool isEmpty = false, 
            double yValue2 = double.MaxValue, double pSize = double.MaxValue,
            string color = "", string toolTip = "")
        {
            #region 取得 Series
            // Appends one point and repaints the chart. A double.MaxValue in yValue2 or pSize
            // means "not given", so that exact value cannot be passed as data.
            Series ss = null;
            try { ss = _Chart.Series[name]; }
            catch { return; }
            #endregion
            var pp = new DataPoint();
            double xIndex = double.MaxValue;
            DateTime xTime = DateTime.MaxValue;
            bool isXvalueImportSuccess = true;
            // Text that parses as a date is stored as an OLE Automation date and switches the
            // series to DateTime x values. Otherwise the text must parse as a number, and text
            // that is neither adds nothing.
            if (DateTime.TryParse(xValue, out xTime))
            {
                xIndex = xTime.ToOADate();
                if (!(ss.XValueType == ChartValueType.DateTime))
                    ss.XValueType = ChartValueType.DateTime;
            }
            else
            {
                try { xIndex = Convert.ToDouble(xValue); }
                catch
                {
                    isXvalueImportSuccess = false;
                }
            }
            if (!isXvalueImportSuccess) return;
            pp.XValue = xIndex;
            // A given yValue2 makes a point with two y values. pSize is truncated to an integer
            // marker size.
            if (yValue2 == double.MaxValue)
                pp.YValues = new double[1] { yValue1 };
            else
                pp.YValues = new double[2] { yValue1, yValue2 };
            if (pSize != double.MaxValue) pp.MarkerSize = (int)pSize;
            if (color != "")
            {
                pp.MarkerColor = FamtStringColor(color);
                pp.MarkerBorderColor = FamtStringColor(color);
            }
            // The tooltip text is kept in Tag, which GetNote returns for the point held in
            // MovePoint.
            if (toolTip != "") pp.Tag = toolTip;
            if (isEmpty) pp.IsEmpty = true;

            ss.Points.Add(pp);
            _Chart.Invalidate();
        }
        #endregion

        #region ClearSeriesData
        /// <summary>
        /// 取消系列資料
        /// </summary>
        /// <param name="name">系列名</param>
        public void ClearSeriesData(string name)
        {
            #region 取得 Series
            Series ss = null;
            try { ss = _Chart.Series[name]; }
            catch { return; }
            #endregion
            // The series keeps one point marked empty rather than none, much like the placeholder
            // set_data_series_Point leaves for unusable data.
            ss.Points.Clear();
            var pp = new DataPoint();
            pp.IsEmpty = true;
            ss.Points.Add(pp);
        }
        #endregion

        #endregion

        #region 設定方法

        #region set_ToopTip
        /// <summary>
        /// Parses "key:value;" pairs into the shared tipInfo settings, for example
        /// "tipwidth:120;xfontformat:HH:mm;". Keys are matched ignoring spaces and case. The
        /// segment after the final ';' is never read, so the string must end with ';' or its last
        /// pair is dropped.
        /// </summary>
        public void set_ToopTip(string para)
        {
            var ss_para = para;
            var paraArray = ss_para.Split(';');
            for (int i = 0; i < paraArray.Length - 1; i++)
            {
                // A value holding one ':' (such as a time format) splits into two parts and is
                // rejoined, with both halves trimmed. A two-part value is used untrimmed. A
                // segment without ':' or an unparsable number throws to the caller, and unknown
                // keys are ignored.
                var keys = paraArray[i].Split(':');
                var key = keys[0].Replace(" ", "").ToLower();
                var value = keys[1];
                if (keys.Length == 3) value = keys[1].Trim() + ":" + keys[2].Trim();
                switch (key.ToLower())
                {
                    case "tipwidth":
                        tipInfo.TipWidth = Convert.ToInt32(value);
                        break;
                    case "tipbackcolor":
                        tipInfo.TipBackColor = FamtStringColor(value);
                        break;
                    case "xfontname":
                        tipInfo.xFontName = value;
                        break;
                    case "xfontsize":
                        tipInfo.xFontSize = Convert.ToInt32(value);
                        break;
                    case "xfontcolor":
                        tipInfo.xFontColor = FamtStringColor(value);
                        break;
                    case "xfontbold":
                        // Any value other than "true", in any case, turns bold off; yfontbold
                        // below follows the same rule.
                        if (value.ToLower() == "true") tipInfo.xFontBold = true;
                        else tipInfo.xFontBold = false;
                        break;
                    case "xfontformat":
                        tipInfo.xFontFormat = value;
                        break;
                    case "hlinecolor":
                        tipInfo.hLineColor = FamtStringColor(value);
                        break;
                    case "hlinewidth":
                        tipInfo.hLineWidth = Convert.ToInt32(value);
                        break;
                    case "yfontname":
                        tipInfo.yFontName = value;
                        break;
                    case "yfontsize":
                        tipInfo.yFontSize = Convert.ToInt32(value);
                        break;
                    case "yfontcolor":
                        tipInfo.yFontColor = FamtStringColor(value);
                        break;
                    case "yfontbold":
                        if (value.ToLower() == "true") tipInfo.yFontBold = true;
                        else tipInfo.yFontBold = false;
                        break;
                    case "vlinecolor":
                        tipInfo.vLineColor = FamtStringColor(value);
                        break;
                    case "vlinewidth":
                        tipInfo.vLineWidth = Convert.ToInt32(value);
                        break;
                    case "titlecolor":
                        tipInfo.TitleColor = FamtStringColor(value);
                        break;
                    default: break;
                }
            }
        }
        #endregion

        #region add_MultiColorsBar
        public void add_MultiColorsBar(string areaName, string yName, int width, double[] minArray, double[] maxArray, string[] colorArray)
        {
            // Records a colour bar in InsertColorsBarInfo; nothing is drawn here. The area must
            // exist and the three arrays must be the same length, or nothing is stored. Area and
            // axis names are kept without spaces, and colour strings are trimmed before
            // conversion.
            if (object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            if (minArray.Length != maxArray.Length || minArray.Length != colorArray.Length) return;
            var cb = new ColorsBarInfo();
            cb.areaName = areaName.Replace(" ", "");
            cb.yName = yName.Replace(" ", "");
            cb.width = Convert.ToInt32(width);
            cb.minArray = minArray;
            cb.maxArray = maxArray;
            cb.colorArray = new List<Color>();
            for (int i = 0; i < colorArray.Length; ++i) 
            {
                cb.colorArray.Add(FamtStringColor(colorArray[i].Trim()));
            }
            InsertColorsBarInfo.Add(cb);
        }
        #endregion

        #region clear
        /// <summary>
        /// Removes the series of one chart area, or of every area when areaName is blank, but keeps
        /// the areas themselves. Titles and legends are cleared in every case. The area name is
        /// matched ignoring case and any spaces in the argument.
        /// </summary>
        public void clear(string areaName) 
        {
            _Chart.Titles.Clear();
            _Chart.Legends.Clear();
            foreach (ChartArea ca in _Chart.ChartAreas)
            {
                if (areaName.Trim() == "" || ca.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    int i = 0;
                    // The index advances only when nothing was removed, because Remove shifts the
                    // next series into the current slot.
                    while (i < _Chart.Series.Count)
                    {
                        if (_Chart.Series[i].ChartArea == ca.Name)
                        {
                            _Chart.Series.Remove(_Chart.Series[i]);
                        }
                        else ++i;
                    }
                }
            }
        }
        /// <summary>
        /// Full reset: removes all chart elements and the stored XML for areas and series, and
        /// disposes every child control and NoteInfo. Every recorded setting list listed below is
        /// then replaced with a fresh empty one.
        /// </summary>
        public void clear()
        {
            _Chart.Titles.Clear();
            _Chart.Legends.Clear();
            _Chart.Series.Clear();
            _Chart.ChartAreas.Clear();
            RemoveAllChartAreaXml();
            RemoveAllSeriesXml();

            #region 手動增加的物件
            // Controls are taken from index 0 until none remain, so removal never skips one. Each
            // control is disposed after it leaves the collection.
            while (_Chart.Controls.Count > 0)
            {
                Control tmpc = _Chart.Controls[0];
                _Chart.Controls.RemoveAt(0);
                tmpc.Dispose(); tmpc = null;
            }
            #endregion
            if (!(null == NoteInfo)) { NoteInfo.Dispose(); NoteInfo = null; }//卸載控件更新
            LetterList.Clear();
            InsertImageInfo.Clear();
            InsertFontInfo.Clear();
            InsertVlineInfo.Clear();
            InsertHlineInfo.Clear();
            InsertColorsBarInfo.Clear();
            Daltas.Clear();
            LogInfos.Clear();
            // New list instances are assigned after Clear, so code still holding an old list sees
            // it empty.
            LetterList = new List<LetterInfo>();
            InsertImageInfo = new List<ImageInfo>();
            InsertFontInfo = new List<FontInfo>();
            InsertVlineInfo = new List<VlineInfo>();
            InsertHlineInfo = new List<HlineInfo>();
            InsertColorsBarInfo = new List<ColorsBarInfo>();
            Daltas = new List<Dalta>();
            LogInfos = new List<LogInfo>();
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The new modifier hides the inherited Dispose. This version, which disposes the chart
        /// first, runs only when called through a DrawChart reference; calls through Control or
        /// IDisposable reach the base method.
        /// </summary>
        public new void Dispose() { _Chart.Dispose(); base.Dispose(true); }
        #endregion

        #region ShowChartMenu 退出儲存
        public void ShowChartMenu(ContextMenu cm) { this._Chart.ContextMenu = cm; }
        /// <summary>
        /// Lets the user pick a file, with Bitmap as the initial filter. The saved format is then
        /// decided in SavePicture from the extension of the returned name.
        /// </summary>
        public void Save()
        {
            SaveFileDialog smapleSFD = new SaveFileDialog();
            smapleSFD.Filter = "Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|EMF (*.emf)|*.emf|PNG (*.png)|*.png|GIF (*.gif)|*.gif|TIFF (*.tif)|*.tif";
            smapleSFD.FilterIndex = 1;
            smapleSFD.RestoreDirectory = true;
            if (smapleSFD.ShowDialog() == DialogResult.OK) { SavePicture(smapleSFD.FileName); }
        }
        #endregion

        #region SavePicture by path
        public void SavePicture(string filePath)
        {
            // A path without '.' saves nothing. The text after the last '.' picks the format, and
            // an unknown extension such as "jpeg" or "tiff" falls back to BMP under the given
            // name. Example: "chart.PNG" gives "png".
            if (filePath.IndexOf('.') == -1) return;
            // isGdiDrawString stays raised only while the image is written. The finally block
            // lowers it even when saving fails, and save errors are swallowed without telling the
            // caller.
            isGdiDrawString = true;
            var type = filePath.Substring(filePath.LastIndexOf('.')).Replace(".", "").Trim().ToLower();
            var expFormat = ChartImageFormat.Bmp;
            if (type == "bmp") expFormat = ChartImageFormat.Bmp; else if (type == "jpg") expFormat = ChartImageFormat.Jpeg; else if (type == "emf") expFormat = ChartImageFormat.EmfDual; else if (type == "gif") expFormat = ChartImageFormat.Gif; else if (type == "png") expFormat = ChartImageFormat.Png; else if (type == "tif") expFormat = ChartImageFormat.Tiff;
            try
            {
                try
                {
                    _Chart.SaveImage(filePath, expFormat);
                }
                catch { }
            }
            finally { isGdiDrawString = false; }
        }
        /// <summary>
        /// Draws one label rotated about the centre of _tmpRect. The origin moves to that centre
        /// and turns by rotateTransform degrees, and the text is offset by half its measured size
        /// so its middle sits on the centre. ResetTransform returns g to normal for later drawing.
        /// A font, bold flag or angle that fails to parse draws nothing.
        /// </summary>
        private void DrawString(LetterInfo li, Rectangle _tmpRect, Graphics g)
        {
            if (null == g) return;
            Brush bb = null;
            try
            {
                var n_font = new Font(li.Name, Convert.ToSingle(li.Size), bool.Parse(li.Bold) ? FontStyle.Bold : FontStyle.Regular);
                var tmpString_size = MeasuringWord(ref g, li);
                var tmp_angle = float.Parse(li.rotateTransform);
                g.TranslateTransform(_tmpRect.Location.X + _tmpRect.Size.Width / 2f, (_tmpRect.Location.Y) + _tmpRect.Size.Height / 2f);
                g.RotateTransform(tmp_angle);
                bb = new SolidBrush(li.ForeColor);
                g.DrawString(li.Text, n_font, bb, new Point(-(int)(tmpString_size.Width / 2f), -(int)(tmpString_size.Height / 2f)));
                g.ResetTransform();
            }
            catch (Exception) { }
            finally { if (!(null == bb)) { bb.Dispose(); bb = null; } }
        }
        #endregion

        #region SavePicture 印出預覽畫面
        public void PrintView() {
            // Landscape is set on the chart's PrintDocument before the preview opens, so the
            // preview already uses it.
            _Chart.Printing.PrintDocument.DefaultPageSettings.Landscape = true;
            _Chart.Printing.PrintPreview();
        }
        #endregion

        #region GetNote
        public Tuple<double, double[], string> GetNote()
        {
            // Returns the x value, y values and Tag text of MovePoint, or null when no point is
            // held.
            if (MovePoint != null)
            {
                return new Tuple<double, double[], string>(MovePoint.XValue, MovePoint.YValues, MovePoint.Tag.ToString());
            }
            else return null;
        }
        #endregion

        /// <summary>
        /// Measures a row of labels. The width adds each label's width plus a 10-unit gap, and the
        /// height is the tallest label. Example: widths 30 and 40 give 90. A label that fails to
        /// measure counts as 0 but still adds its gap.
        /// </summary>
        private void SumLetterWidthHeight(Graphics g, List<LetterInfo> list, out float width, out float height)
        {
            width = 0;
            height = 0;
            foreach (LetterInfo li in list)
            {
                var size = MeasuringWord(ref g, li);
                width += size.Width + 10;
                if (size.Height <= height) continue;
                height = size.Height;
            }
        }

        private SizeF MeasuringWord(ref Graphics g, LetterInfo li)
        {
            // The font exists only for measuring and is disposed afterwards. Any failure, such as
            // Bold text other than "true" or "false", returns a 0 by 0 size.
            var tmp_font = (Font)null;
            var tmp_size = new SizeF();
            try
            {
                var tmp_str = li.Text;
                tmp_font = new Font(li.Name, Convert.ToSingle(li.Size), bool.Parse(li.Bold) ? FontStyle.Bold : FontStyle.Regular);
                tmp_size = g.MeasureString(tmp_str, tmp_font);
            }
            catch (Exception) { }
            finally { if (!(null == tmp_font)) { tmp_font.Dispose(); tmp_font = null; } }
            return tmp_size;
        }
        #endregion
        #endregion
    }
}
