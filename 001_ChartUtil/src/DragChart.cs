/*
 * A Windows Forms control that shows a chart under a row of fixed-width time cells, one cell per
 * hour, day, week, month or year. It lets the user pick a run of whole cells with a movable
 * selection box and reports the chosen time range. GetSpanNum rounds the requested range outward
 * to period boundaries and counts the periods, and GetWidth picks the pixel width of one cell. The
 * Create methods then lay out a scrolling panel holding the chart, one label per cell, group
 * header labels and the selection box, all on that cell grid. A label click or the release of the
 * box snaps the box to whole cells, and GetSelectTime turns its pixel position back into
 * SelectFrom and SelectTo and raises DragQueryEvent. The chart is built once, by reflection from
 * an embedded XML description. SetChart, or a span change through the radio buttons, rebuilds the
 * grid over the stored range and keeps the same chart object and its data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Reflection;

namespace ChartUtil
{
    /// <summary>
    /// All layout state lives in fields shared by the build methods, so they must run in the order
    /// CreateContent uses. Each step reads what the previous one wrote: span and spanNum first,
    /// then oneWidth and chartWidth, then the content panel that the others add their controls to.
    /// </summary>
    public class DragChart : UserControl
    {
        /// <summary>
        /// Builds the control in a fixed order. The time panel must exist before CreateContent,
        /// because GetSpanNum reads the checked radio button from it. CreateContent must run before
        /// InitData, because InitData uses the range CreateContent copied into dataTimeFrom and
        /// dataTimeTo, and it needs the chart and series that CreateLongerChart made. With the
        /// default range and the month span this gives 21 cells of 59 pixels.
        /// </summary>
        public DragChart()
        {
            // Left false, so a change of span rebuilds the grid inside the control. Once a host
            // sets it true and subscribes to RangeChange, Rb_CheckedChanged passes the change on
            // instead of rebuilding.
            HasRangeInit = false;
            // The field initialisers have already run, so the working range starts as the default
            // range parsed into initStartTime and initEndTime.
            this.splitStart = initStartTime;
            this.splitEnd = initEndTime;
            CreateDragPanel();
            CreateTimePanel();
            CreateContent();
            InitData();
            this.Dock = DockStyle.Fill;
            dragPanel.Controls.Add(timePanel);
            dragPanel.Controls.Add(contentPanel);
            this.Controls.Add(dragPanel);
        }

        /// <summary>
        /// Twenty pixels. It is the starting cell width in CreateContent and also the height of the
        /// radio-button bar and the group header row, and the base of several vertical offsets.
        /// </summary>
        private const int minWidth = 20;
        /// <summary>
        /// The grid is built only when chartWidth is at most this many pixels. Above it,
        /// CreateContent creates no new panel, chart, box or labels.
        /// </summary>
        private const int chartMaxWidth = 32000;
        /// <summary>
        /// Pixel width of one period cell, set by GetWidth. Cell labels, header widths, the chart
        /// width, scroll steps and every snap of the selection box are multiples of it.
        /// </summary>
        private int oneWidth;
        /// <summary>
        /// The requested range before rounding. GetSpanNum starts from these values on every call,
        /// so switching span never compounds earlier rounding.
        /// </summary>
        private DateTime dataTimeFrom;
        private DateTime dataTimeTo;
        /// <summary>
        /// The range rounded outward to whole periods of the current span; cell 0 starts at
        /// splitStart and the last cell ends at splitEnd.
        /// </summary>
        private DateTime splitStart;
        private DateTime splitEnd;
        /// <summary>
        /// Total width of all cells, spanNum times oneWidth. It is also the chart width, so the
        /// chart's X axis lines up with the cells.
        /// </summary>
        private int chartWidth;
        private Panel dragPanel;
        private Panel timePanel;
        private PanelEx contentPanel;
        private Chart _Chart;
        /// <summary>
        /// The selection box. It is a child of contentPanel, and selectPanel_MouseUp and lb_Click
        /// keep its left edge and width on cell boundaries.
        /// </summary>
        private OpaqueLayer selectPanel;
        /// <summary>
        /// Start and end of the selection, end exclusive: GetSelectTime sets the end to the start
        /// of the period after the last selected cell.
        /// </summary>
        private DateTime selectFrom;
        private DateTime selectTo;
        /// <summary>
        /// Text of the radio button most recently checked by the user, such as Day. It stays null
        /// until the first change, because the initial button is checked before its handler is
        /// attached.
        /// </summary>
        private string _Range;

        /// <summary>
        /// 选择的开始时间
        /// </summary>
        public DateTime SelectFrom
        {
            // Start of the first selected cell. Each rebuild resets it to the cell holding the
            // requested end, and each label click or box release moves it.
            get { return selectFrom; }
        }

        /// <summary>
        /// 选择的结束时间
        /// </summary>
        public DateTime SelectTo
        {
            // Start of the period after the last selected cell, so the selected range excludes
            // this instant.
            get { return selectTo; }
        }

        /// <summary>
        /// 当前时频
        /// </summary>
        public string Range
        {
            get { return _Range; }
        }

        /// <summary>
        /// Gate for RangeChange: a span change is handed to the host only when this is true and a
        /// handler is subscribed.
        /// </summary>
        public bool HasRangeInit { get; set; }

        /// <summary>
        /// Default range used by the constructor, and the range the grid returns to when the span
        /// changes without a RangeChange handler. SetChart replaces both values.
        /// </summary>
        private DateTime initStartTime = DateTime.Parse("2010-06-05");
        private DateTime initEndTime = DateTime.Parse("2012-02-12");

        /// <summary>
        /// Current span. SetChart may store the capitalised radio-button text here, and GetSpanNum
        /// then overwrites it with the lower-case text of the checked button, which is the form
        /// every switch in this class compares against.
        /// </summary>
        private string span = "month";
        /// <summary>
        /// Overwritten from the ChartHeight entry of ConfigXML in CreateContent, and every vertical
        /// size is derived from it. With 200, the content panel is 180 high and the chart is 121
        /// high, or 141 for the year span.
        /// </summary>
        private int contentPanelHeight = 200;
        /// <summary>
        /// Visible width of the grid. When all cells fit, GetWidth shrinks it to a whole number of
        /// cells, and the next rebuild starts from that shrunk value.
        /// </summary>
        private int contentpanelWidth = 1250;

        /// <summary>
        /// Number of period cells between splitStart and splitEnd, counted by GetSpanNum.
        /// </summary>
        private int spanNum = 0;
        private List<OpaqueLayer> spList = new List<OpaqueLayer>();

        /// <summary>
        /// Labels of the radio buttons and the only span values SetChart accepts. The check in
        /// SetChart is case-sensitive, while the match against span in CreateTimePanel ignores
        /// case.
        /// </summary>
        private List<string> tyList = new List<string> { "Day", "Month", "Year" };
        private bool isInit = true;

        /// <summary>
        /// 拖拽图的配置文件
        /// </summary>
        private XElement ConfigXML = XElement.Parse(@" <DragConfig>
                                <ChartHeight Value='200' Note='chart高度' />
                                <BackColor Value='0,255,0' Note='背景颜色' />
                                <TimeFontSize Value='10' Note='时频字体大小' />
                                <TimeFont Value='宋体' Note='时频字体' />
                                <TimeFontColor Value='0,0,0' Note='时频字体颜色' />
                                <SplitPanelColor Value='100,100,100,100' Note='分割面板颜色' />
                                <SplitPanelBorderColor Value='100,10,10,10' Note='分割面板边框颜色' />
                                <SelectPanelColor Value='100,125,0,125' Note='选择面板颜色' />
                                <SelectPanelBorderColor Value='0,0,255' Note='选择面板边框颜色' />
                                <TopPanelColor Value='255,0,0' Note='顶部面板颜色' />
                                <TopPanelBorderColor Value='100,10,10,10' Note='顶部面板边框颜色' />
                                <TopPanelFontSize Value='11' Note='顶部面板字体大小' />
                                <TopPanelFont Value='宋体' Note='顶部面板字体' />
                                <TopPanelFontColor Value='0,255,0' Note='顶部面板字体颜色' />
                                <BottomBackColor Value='255,0,0' Note='底部颜色' />
                                <BottomFontSize Value='9' Note='底部字体大小' />
                                <BottomFont Value='宋体' Note='底部字体' />
                                <BottomFontColor Value='255,0,0' Note='底部字体颜色' />
                              </DragConfig>");
        /// <summary>
        /// 图属性设置
        /// </summary>
        public XElement ChartXML = null;
        #region 初始化


        /// <summary>
        /// 创建拖拽面板
        /// </summary>
        private void CreateDragPanel()
        {
            // Outer panel holding the radio-button bar and the content panel. It is created once
            // and fills the control; SetChart only clears and refills its children.
            dragPanel = new Panel();
            dragPanel.Location = new System.Drawing.Point(0, 0);
            dragPanel.Dock = DockStyle.Fill;
        }

        /// <summary>
        /// 创建拖拽面板中的时间面板
        /// </summary>
        private void CreateTimePanel()
        {
            // Creates a new bar on each call. SetChart calls this after clearing dragPanel, so the
            // old bar and its buttons are removed from the control rather than reused.
            timePanel = new Panel();
            timePanel.BackColor = FamtStringColor(ConfigXML.Element("BackColor").Attribute("Value").Value);
            // Right-aligns the bar within the visible width. With three spans the bar is 320
            // pixels wide and starts at 1250 - 320 = 930 for the default width.
            timePanel.Location = new System.Drawing.Point(contentpanelWidth - (tyList.Count + 1) * 80, 0);
            // The bar is minWidth high, which is why the content panel below it is placed at y =
            // minWidth.
            timePanel.Height = minWidth;
            timePanel.Width = (tyList.Count + 1) * 80;
            for (int i = 0; i < tyList.Count; i++)
            {
                RadioButton rb = new RadioButton();
                // Buttons are 100 pixels apart, so three of them occupy 300 of the 320-pixel bar.
                rb.Location = new System.Drawing.Point(i * 100, 0);
                rb.Size = new System.Drawing.Size(100, minWidth);
                rb.Text = tyList[i];
                // Font face and point size come from ConfigXML. The size goes through
                // Convert.ToInt32, so a value with a fractional part throws here.
                rb.Font = new System.Drawing.Font(new FontFamily(ConfigXML.Element("TimeFont").Attribute("Value").Value), Convert.ToInt32(ConfigXML.Element("TimeFontSize").Attribute("Value").Value), FontStyle.Bold);
                rb.ForeColor = FamtStringColor(ConfigXML.Element("TimeFontColor").Attribute("Value").Value);
                // Checks the button that matches span, ignoring case. This happens before
                // CheckedChanged is attached below, so building the bar neither triggers a rebuild
                // nor sets _Range.
                if (rb.Text.ToLower() == span.ToLower())
                {
                    rb.Checked = true;
                }
                rb.UseVisualStyleBackColor = true;
                // The handler fires for the button losing its check as well as the one gaining it;
                // Rb_CheckedChanged acts only on the latter.
                rb.CheckedChanged += new System.EventHandler(Rb_CheckedChanged);
                timePanel.Controls.Add(rb);
            }
        }

        /// <summary>
        /// 创建拖动面板中的内容面板
        /// </summary>
        private void CreateContent()
        {
            // Rebuild sequence shared by the constructor, SetChart and Rb_CheckedChanged. The
            // height is read first because every layout step after this derives vertical sizes
            // from contentPanelHeight.
            contentPanelHeight = Convert.ToInt32(ConfigXML.Element("ChartHeight").Attribute("Value").Value);

            // The current split range becomes the requested range. Callers reset splitStart and
            // splitEnd to the stored range beforehand, so GetSpanNum rounds unrounded dates.
            dataTimeFrom = splitStart;
            dataTimeTo = splitEnd;

            spList = new List<OpaqueLayer>();
            // GetWidth starts from a 20-pixel cell each time, so its result does not depend on the
            // previous span's cell width.
            oneWidth = minWidth;
            // GetSpanNum must come first, because GetWidth divides and multiplies by the spanNum
            // it sets.
            GetSpanNum();
            GetWidth();
            #region 拖动栏宽度小于32000
            // The chart is added before the selection box and the cell labels. The box is then
            // raised to the top and the chart pushed to the bottom of the panel's z-order, so the
            // labels and the box are drawn over the chart.
            if (chartWidth <= chartMaxWidth)
            {
                CreateContentPanel();
                CreateLongerChart();
                CreateSelectPanel();
                CreateSplitPanel();
                contentPanel.InitMouse();
                selectPanel.BringToFront();
                _Chart.SendToBack();
            }
            #endregion
        }
        #endregion
        #region 时间span的数量/拖动栏宽度及一份的宽度

        /// <summary>
        /// 判断span为多少
        /// </summary>
        private void GetSpanNum()
        {
            // Starts again from the requested range, so repeated calls with different spans each
            // round the original dates.
            splitStart = dataTimeFrom;
            splitEnd = dataTimeTo;
            spanNum = 0;
            // Every child of timePanel is a RadioButton. The checked one decides the span,
            // lower-cased to match the case labels below; if none is checked, span keeps its
            // earlier value.
            foreach (Control ctr in timePanel.Controls)
            {
                RadioButton rb = ctr as RadioButton;
                if (rb.Checked)
                {
                    span = rb.Text.ToLower();
                    break;
                }
            }

            // Each case floors splitStart to the start of its period, raises splitEnd to the next
            // boundary unless it already lies on one, and counts whole periods. Month example with
            // the default range 2010-06-05 to 2012-02-12: splitStart becomes 2010-06-01, splitEnd
            // becomes 2012-03-01, and the loop counts 21 months.
            switch (span)
            {
                case "hour":
                    // Formatting with fixed zero minutes and seconds and parsing the text back
                    // drops everything below the hour.
                    splitStart = DateTime.Parse(splitStart.ToString("yyyy-MM-dd HH:00:00"));
                    DateTime ss = DateTime.Parse(splitEnd.ToString("yyyy-MM-dd HH:00:00"));
                    // An end that is already on the hour stays; any later time moves to the next
                    // hour, so 10:15 becomes 11:00 and 10:00 stays 10:00.
                    if (splitEnd > ss)
                    {
                        splitEnd = ss.AddHours(1);
                    }
                    else
                    {
                        splitEnd = ss;
                    }
                    TimeSpan ts = splitEnd - splitStart;
                    // The rounded ends are a whole number of hours apart, so the floor only turns
                    // that count into an int.
                    spanNum = (int)Math.Floor(ts.TotalHours);
                    break;

                case "day":
                    // Day example: 2011-03-30 08:00 to 2011-04-02 12:00 gives splitStart
                    // 2011-03-30, splitEnd 2011-04-03 and four cells.
                    splitStart = DateTime.Parse(splitStart.ToString("yyyy-MM-dd"));
                    ss = DateTime.Parse(splitEnd.ToString("yyyy-MM-dd"));
                    if (splitEnd > ss)
                    {
                        splitEnd = ss.AddDays(1);
                    }
                    else
                    {
                        splitEnd = ss;
                    }

                    ts = splitEnd - splitStart;
                    spanNum = (int)Math.Floor(ts.TotalDays);
                    break;

                case "week":

                    // Reads DayOfWeek as its number, moves Sunday from 0 to 7, and steps
                    // splitStart back to Monday. Unlike the other cases, the time of day is kept.
                    int wek = Convert.ToInt32(splitStart.DayOfWeek.ToString("d"));
                    if (wek == 0) wek = 7;
                    splitStart = splitStart.AddDays(1 - wek);
                    wek = Convert.ToInt32(splitEnd.DayOfWeek.ToString("d"));
                    if (wek == 0) wek = 7;
                    // Moves splitEnd forward to the Sunday of its week and then one more day, to
                    // the next Monday. Wednesday 2011-03-09 and Friday 2011-03-18 give Monday
                    // 2011-03-07 and Monday 2011-03-21, two weeks. An end that falls on a Monday
                    // still gains a full week.
                    splitEnd = splitEnd.AddDays(7 - wek).AddDays(1);
                    for (DateTime temp = splitStart; temp < splitEnd; temp = temp.AddDays(7))
                    {
                        this.spanNum++;
                    }
                    break;

                case "month":
                    splitStart = DateTime.Parse(splitStart.ToString("yyyy-MM-01"));
                    ss = DateTime.Parse(splitEnd.ToString("yyyy-MM-01"));
                    if (splitEnd > ss)
                    {
                        splitEnd = ss.AddMonths(1);
                    }
                    else
                    {
                        splitEnd = ss;
                    }

                    // Months differ in length, so they are counted by stepping a month at a time
                    // rather than from a TimeSpan.
                    for (DateTime temp = splitStart; temp < splitEnd; temp = temp.AddMonths(1))
                    {
                        this.spanNum++;
                    }
                    break;

                case "year":
                    // Year example with the default range: 2010-01-01 to 2013-01-01, three cells.
                    splitStart = DateTime.Parse(splitStart.ToString("yyyy-01-01"));
                    ss = DateTime.Parse(splitEnd.ToString("yyyy-01-01"));
                    if (splitEnd > ss)
                    {
                        splitEnd = ss.AddYears(1);
                    }
                    else
                    {
                        splitEnd = ss;
                    }

                    for (DateTime temp = splitStart; temp < splitEnd; temp = temp.AddYears(1))
                    {
                        this.spanNum++;
                    }
                    break;
            }
        }

        /// <summary>
        /// 获取拖拽栏的宽度，尽量为2的整数次幂
        /// </summary>
        private void GetWidth()
        {
            // Chooses the cell width. When spanNum cells of 20 pixels would be narrower than the
            // visible width, the cells are widened to fill it. Otherwise the width is doubled
            // while the total stays below 24000, and the last doubling is undone. Expects spanNum
            // to be above zero.
            int width = oneWidth * spanNum;
            if (width < contentpanelWidth)
            {
                // Integer division gives the widest whole cell that fits. Month example: 1250 / 21
                // = 59, a total of 1239.
                oneWidth = contentpanelWidth / spanNum;
                while (oneWidth * spanNum > contentpanelWidth)
                {
                    oneWidth--;
                }
                // The visible width is cut to the exact grid width, 1239 in the example, and the
                // chart gets the same width, so all cells are visible without scrolling.
                contentpanelWidth = oneWidth * spanNum;
                chartWidth = contentpanelWidth;
            }
            else
            {
                // With the default range by day, 617 cells give 12340 pixels; one doubling makes
                // 24680, which ends the loop, and halving returns to 20, a 12340-pixel chart. With
                // 1300 cells the first product, 26000, is already past 24000, so the loop never
                // runs and halving leaves 10-pixel cells.
                while (oneWidth * spanNum < 24000)
                {
                    oneWidth *= 2;
                }
                oneWidth /= 2;
                // This branch leaves contentpanelWidth as it was, so the chart is wider than the
                // visible panel and the panel scrolls.
                chartWidth = oneWidth * spanNum;
            }
        }


        #endregion
        #region 图表面板

        /// <summary>
        /// 创建内容面板
        /// </summary>
        private void CreateContentPanel()
        {
            // The panel is created once and reused on rebuilds. Reuse disposes all its children but
            // the chart, and the chart, a new selection box and new labels are added by the steps
            // that follow in CreateContent.
            if (contentPanel == null)
            {
                contentPanel = new PanelEx();
                try
                {
                    // A missing or malformed BottomBackColor entry is ignored, and the panel keeps
                    // its current colour.
                    contentPanel.BackColor = FamtStringColor(ConfigXML.Element("BottomBackColor").Attribute("Value").Value);
                }
                catch { }
                // Sits directly under the radio-button bar, which is minWidth high.
                contentPanel.Location = new System.Drawing.Point(0, minWidth);
                contentPanel.AutoScroll = true;
                contentPanel.Height = contentPanelHeight - minWidth;
                // Trims the panel to whole cells. With the default width and 20-pixel cells, 1250
                // % 20 = 10, so the panel is 1240 wide; after the month branch of GetWidth, the
                // 1239-pixel width already divides by 59.
                if (contentpanelWidth % oneWidth == 0)
                {
                    contentPanel.Width = contentpanelWidth;
                }
                else
                {
                    contentPanel.Width = contentpanelWidth - contentpanelWidth % oneWidth;
                }
                // One arrow click or one page click scrolls by exactly one cell.
                contentPanel.HorizontalScroll.SmallChange = oneWidth;
                contentPanel.HorizontalScroll.LargeChange = oneWidth;
                // Hooked only in this first-build branch, so reusing the panel never adds a second
                // handler.
                contentPanel.Scroll += new ScrollEventHandler(contentPanel_Scroll);
            }
            else
            {
                try
                {
                    contentPanel.BackColor = FamtStringColor(ConfigXML.Element("BottomBackColor").Attribute("Value").Value);
                }
                catch { }
                contentPanel.Location = new System.Drawing.Point(0, minWidth);
                contentPanel.AutoScroll = true;
                contentPanel.Height = contentPanelHeight - minWidth;
                if (contentpanelWidth % oneWidth == 0)
                {
                    contentPanel.Width = contentpanelWidth;
                }
                else
                {
                    contentPanel.Width = contentpanelWidth - contentpanelWidth % oneWidth;
                }
                contentPanel.HorizontalScroll.SmallChange = oneWidth;
                contentPanel.HorizontalScroll.LargeChange = oneWidth;
                // The old labels and selection box are disposed; only the chart is reused.
                foreach (Control c in contentPanel.Controls.Cast<Control>().Where(c => c != _Chart).ToList()) c.Dispose();
                // Clear also removes the chart from the panel; CreateLongerChart adds it back
                // right after this method.
                contentPanel.Controls.Clear();
            }

        }

        /// <summary>
        /// 拖拽面板滚动对齐
        /// </summary>
        private void contentPanel_Scroll(object sender, ScrollEventArgs e)
        {
            // Snaps the horizontal scroll position to the nearest whole cell, with halves rounding
            // up. With 20-pixel cells, 47 goes to 40 and both 50 and 55 go to 60.
            PanelEx pe = sender as PanelEx;
            if (pe.HorizontalScroll.Value % oneWidth < oneWidth / 2)
            {
                pe.HorizontalScroll.Value -= pe.HorizontalScroll.Value % oneWidth;
            }
            else
            {
                pe.HorizontalScroll.Value += oneWidth - pe.HorizontalScroll.Value % oneWidth;
            }

        }


        /// <summary>
        /// 创建选择面板
        /// </summary>
        private void CreateSelectPanel()
        {
            selectPanel = new OpaqueLayer(ConfigXML, "", "", false);
            // Heights for the default 200: 200 - 20 - 19 - 40 = 121 for spans with a header row,
            // and 141 for years, which have none. The y set here is replaced by minWidth when
            // CreateSplitPanel places the box.
            if (span != "year")
            {
                selectPanel.Height = contentPanelHeight - minWidth - 19 - 40;
                selectPanel.Location = new System.Drawing.Point(0, 29);
            }
            else
            {
                selectPanel.Height = contentPanelHeight - minWidth - 19 - minWidth;
                selectPanel.Location = new System.Drawing.Point(0, minWidth);
            }
            // One cell wide, matching the one-period selection that CreateSplitPanel sets as the
            // default.
            selectPanel.Width = oneWidth;
            selectPanel.Tag = "true";
            // Releasing the mouse on the box snaps it to the grid and recomputes the selected
            // times.
            selectPanel.MouseUp += new MouseEventHandler(selectPanel_MouseUp);
            contentPanel.Controls.Add(selectPanel);
        }

        /// <summary>
        /// 创建时间面板轴
        /// </summary>
        private void CreateSplitPanel()
        {
            // Walks the cells from left to right and adds one label per cell. For hour, day and
            // month spans it also adds a header label over each group of cells sharing a day,
            // month or year. dgt is the first date of the open group, num counts its cells, and
            // res stays true until the first group has been added.
            int sp = 0;
            DateTime dt = splitStart;
            DateTime dgt = splitStart;
            int num = 0;
            bool res = true;
            for (int i = 0; i < spanNum; i++)
            {
                if (i != 0)
                {
                    switch (span)
                    {
                        case "hour":
                            dt = dt.AddHours(1);
                            break;
                        case "day":
                            dt = dt.AddDays(1);
                            break;
                        case "week":
                            dt = dt.AddDays(1);
                            break;
                        case "month":
                            dt = dt.AddMonths(1);
                            break;
                        case "year":
                            dt = dt.AddYears(1);
                            break;
                    }
                }
                // A group closes when dt reaches a new day, month or year. Month example from
                // 2010-06: cells 0 to 6 raise num to 7, and at cell 7 (2011-01) the first group is
                // added with 7 cells at x 0. num then restarts, so at cell 19 (2012-01) num is 11
                // and the second group gets 12 cells starting at cell 19 - 11 - 1 = 7.
                switch (span)
                {
                    case "hour":
                        if (dt.Day != dgt.Day)
                        {
                            if (res)
                            {
                                // For the first group num already includes cell 0, which took the
                                // else branch, so num is its full cell count.
                                AddGroup(dgt, num, (i - num) * oneWidth);
                                res = false;
                            }
                            else
                            {
                                // The cell that opened this group reset num to 0 instead of
                                // counting itself, hence the extra one.
                                AddGroup(dgt, num + 1, (i - num - 1) * oneWidth);
                            }
                            dgt = dt;
                            num = 0;
                        }
                        else
                        {
                            num++;
                        }
                        break;

                    case "day":
                        if (dt.Month != dgt.Month)
                        {
                            if (res)
                            {
                                AddGroup(dgt, num, (i - num) * oneWidth);
                                res = false;
                            }
                            else
                            {
                                AddGroup(dgt, num + 1, (i - num - 1) * oneWidth);
                            }
                            dgt = dt;
                            num = 0;
                        }
                        else
                        {
                            num++;
                        }
                        break;

                    case "month":
                        if (dt.Year != dgt.Year)
                        {
                            if (res)
                            {
                                AddGroup(dgt, num, (i - num) * oneWidth);
                                res = false;
                            }
                            else
                            {
                                AddGroup(dgt, num + 1, (i - num - 1) * oneWidth);
                            }
                            dgt = dt;
                            num = 0;
                        }
                        else
                        {
                            num++;
                        }
                        break;
                }
                // One label per cell, carrying its start time and the span; header labels from
                // AddGroup pass true as the last argument instead.
                OpaqueLayer lb = new OpaqueLayer(ConfigXML, dt.ToString(), span, false);
                // With a header row, cell labels start below it at y = minWidth and are 141 high
                // for the default height; for years they start at 0 and are 161 high.
                if (span != "year")
                {
                    lb.Location = new System.Drawing.Point(i * oneWidth, minWidth);
                    lb.Height = contentPanelHeight - 19 - minWidth - minWidth;
                }
                else
                {
                    lb.Location = new System.Drawing.Point(i * oneWidth, 0);
                    lb.Height = contentPanelHeight - 19 - minWidth;
                }
                lb.Width = oneWidth;
                lb.Click += new System.EventHandler(lb_Click);
                contentPanel.Controls.Add(lb);
                // Remembers the last cell whose start is not after the requested end, so the
                // default selection is the cell that contains dataTimeTo. Month example: cell 20
                // starts 2012-02-01, which is not after 2012-02-12, so the box starts at 20 × 59 =
                // 1180.
                if (dt <= dataTimeTo)
                {
                    sp = i * oneWidth;
                    this.selectFrom = dt;
                }
            }

            // Both branches put the box at y = minWidth, replacing the y set in CreateSelectPanel.
            if (span != "year")
            {
                selectPanel.Location = new System.Drawing.Point(sp, minWidth);
            }
            else
            {
                selectPanel.Location = new System.Drawing.Point(sp, minWidth);
            }

            // The default selection is exactly one period, 2012-02-01 to 2012-03-01 in the month
            // example.
            switch (span)
            {
                case "hour":
                    this.selectTo = this.selectFrom.AddHours(1);
                    break;

                case "day":
                    this.selectTo = this.selectFrom.AddDays(1);
                    break;

                case "week":
                    this.selectTo = this.selectFrom.AddDays(1);
                    break;
                case "month":
                    this.selectTo = this.selectFrom.AddMonths(1);
                    break;

                case "year":
                    this.selectTo = this.selectFrom.AddYears(1);
                    break;
            }

            // The loop only emits a group when the next period begins, so the last group is
            // emitted here, with num cells when it is also the first. Year span has no header
            // row, so nothing is added for it.
            if (span != "year")
            {
                int cells = res ? num : num + 1;
                AddGroup(dgt, cells, (spanNum - cells) * oneWidth);
            }

        }

        /// <summary>
        /// 增加每个span放到时间轴中。
        /// </summary>
        private void AddGroup(DateTime dt, int num, int left)
        {
            // Header label over num cells starting at pixel left, in the top minWidth row. Its
            // click goes to lb_Click like a cell's, so clicking a header selects every cell of
            // that group.
            OpaqueLayer lb = new OpaqueLayer(ConfigXML, dt.ToString(), span, true);
            lb.Height = minWidth;
            lb.Width = oneWidth * num;
            lb.Location = new System.Drawing.Point(left, 0);
            lb.Click += new System.EventHandler(lb_Click);
            contentPanel.Controls.Add(lb);
        }

        #endregion
        #region 图表面板
        private void CreateLongerChart()
        {
            // The chart, its areas and its series are created only while _Chart is null, that is
            // on the first call. Later rebuilds reuse them, so points already loaded stay in the
            // series, and only size, position and X range change.
            if (_Chart == null)
            {
                _Chart = new Chart();

                // Embedded chart description. CreateByXML reads only its Chart.Style,
                // Chart.BorderSkin, Chart.ChartArea and Chart.Series sections, and element names
                // inside them must match the names CreateByXML looks up exactly. It defines one
                // area named Area1 with four axes, all marked disabled, and one FastLine series
                // named Series1 in that area, which is the series InitData fills.
                TextReader tr = new StringReader(@"<?xml version='1.0' encoding='gb2312'?>
<Chart Note='图表'>
  <Chart.Style Note='样式'>
    <Setter Property='BorderlineDashStyle' Value='Solid' Note='图标边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]' />
    <Setter Property='BorderWidth' Value='1' Note='边框宽度' />
    <Setter Property='BorderColor' Value='0,220,220,220' Note='边框颜色' />
    <Setter Property='BackColor' Value='255,255,255,255' Note='背景颜色' />
    <Setter Property='BackGradientStyle' Value='None' Note='背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用; HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]' />
    <Setter Property='BackSecondaryColor' Value='255,255,249,254' Note='背景辅助颜色' />
  </Chart.Style>
  <Chart.BorderSkin Note='边框样式'>
    <Setter Property='SkinStyle' Value='None' Note='边框外观样式[None:不使用;Emboss:浮雕;Raised:凸起;Sunken:凹陷;FrameThin1:圆角1;FrameTitle1:圆角2]' />
    <Setter Property='PageColor' Value='255,255,255,255' Note='页面背景颜色' />
  </Chart.BorderSkin>
  <Chart.Title Enabled='false' Note='标题'>
    <Setter Property='Text' Value='XML线形Demo' Note='标题文字' />
    <Setter Property='Docking' Value='Top' Note='停靠位置[Top;Bttom;Left;Right]' />
    <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色' />
    <Setter Property='TextOrientation' Value='Horizontal' Note='文本方向[Horizontal:水平;Rotated90:文本旋转:90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]' />
    <Font Note='标题文字样式'>
      <Setter Property='Name' Value='黑体' Note='字体' />
      <Setter Property='Size' Value='12' Note='字体大小' />
      <Setter Property='Bold' Value='false' Note='是否采用粗体' />
    </Font>
  </Chart.Title>
  <Chart.ChartArea Note='区域集合' Menu='Add' AddType='ChartArea'>
    <ChartArea Note='区域1' ItemName='Item1' Menu='Delete'>
      <CahwtArea.Attribute Note='属性'>
        <Setter Property='Name' Value='Area1' Note='名称' />
        <Setter Property='AlignWithChartArea' Value='Area1' Note='该区域要对齐的区域名称' />
        <Setter Property='BorderDashStyle' Value='Solid' Note='图标边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]' />
        <Setter Property='BorderWidth' Value='1' Note='边框宽度' />
        <Setter Property='BorderColor' Value='220,241,244,233' Note='边框颜色' />
        <Setter Property='BackColor' Value='255,255,255,255' Note='背景颜色' />
        <Setter Property='BackGradientStyle' Value='None' Note='背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用;HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]' />
        <Setter Property='BackSecondaryColor' Value='220,220,220,220' Note='背景辅助颜色' />
      </CahwtArea.Attribute>
      <ChartArea.Position Note='位置'>
        <Setter Property='X' Value='0' Note='原点X(%)' />
        <Setter Property='Y' Value='0' Note='原点Y(%)' />
        <Setter Property='Width' Value='100' Note='宽度(%)' />
        <Setter Property='Height' Value='100' Note='高度(%)' />
      </ChartArea.Position>
      <ChartArea.Axis Note='坐标轴'>
        <Axis Name='AxisX' Enabled='False' Note='AxisX' ItemName='Item1'>
          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色' />
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            <Setter Property='LineWidth' Value='1' Note='线宽' />
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]' />
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标' />
            <Setter Property='LogarithmBase' Value='10' Note='对数基数' />
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线' />
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色' />
            <Setter Property='Minimum' Value='2010-06-05' Note='最小值' />
            <Setter Property='Maximum' Value='2011-12-12' Note='最大值' />
            <Setter Property='Interval' Value='' Note='间隔值' />
            <Setter Property='IsLabelAutoFit' Value='True' Note='是否自动调整轴标签' />
            <Setter Property='IntervalAutoMode' Value='FixedCount' Note='间隔标志[FixedCount:始终在轴上创建固定的间隔数;VariableCount:轴间隔数取决于轴长度]' />
            <Setter Property='IsMarginVisible' Value='True' Note='是否向轴添加边距' />
          </Axis.Attribute>
          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容' />
            <Setter Property='TitleForeColor' Value='255,100,100,100' Note='坐标轴文字颜色' />
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]' />
            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='16' Note='字体大小' />
              <Setter Property='Bold' Value='True' Note='是否采用粗体' />
            </TitleFont>
          </Axis.Title>
          <Axis.Grid Note='网格线'>
            <Grid Name='MajorGrid' Enabled='True' Note='主要网格线' ItemName='Item1'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='210,210,210,210' Note='线颜色' />
            </Grid>
            <Grid Name='MinorGrid' Enabled='True' Note='次要网格线' ItemName='Item2'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色' />
            </Grid>
          </Axis.Grid>
          <Axis.LabelStyle Enabled='False' Note='标签'>
            <Setter Property='ForeColor' Value='195,0,0,0' Note='字体颜色' />
            <Setter Property='Angle' Value='0' Note='绘制字体所用角度' />
            <Setter Property='Format' Value='MM-dd' Note='文字格式' />
            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标' />
            <Setter Property='IsStaggered' Value='True' Note='是否显示为带有偏移量' />
            <Setter Property='IntervalOffset' Value='0' Note='间隔的偏移量' />
            <Font Note='字体'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='6' Note='字体大小' />
              <Setter Property='Bold' Value='False' Note='是否采用粗体' />
            </Font>
          </Axis.LabelStyle>
          <Axis.TickMark Note='刻度线属性'>
            <TickMark Name='MajorTickMark' Enabled='False' Note='主要刻度线属性' ItemName='Item1'>
              <Setter Property='Size' Value='0' Note='相对长度' />
              <Setter Property='LineColor' Value='200,200,200' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性' ItemName='Item2'>
              <Setter Property='Size' Value='5' Note='相对长度' />
              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
          </Axis.TickMark>
          <Axis.ScaleView Note='视图'>
            <Setter Property='Zoomable' Value='False' Note='是否启用了缩放用户界面' />
            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸' />
            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸' />
          </Axis.ScaleView>
        </Axis>
        <Axis Name='AxisX2' Enabled='False' Note='AxisX2' ItemName='Item2'>
          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色[255,255,255,255]' />
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            <Setter Property='LineWidth' Value='1' Note='线宽' />
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]' />
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标' />
            <Setter Property='LogarithmBase' Value='10' Note='对数基数' />
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线' />
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色' />
            <Setter Property='Minimum' Value='' Note='最小值' />
            <Setter Property='Maximum' Value='' Note='最大值' />
            <Setter Property='Interval' Value='' Note='间隔值' />
            <Setter Property='IsLabelAutoFit' Value='True' Note='是否自动调整轴标签' />
            <Setter Property='IntervalAutoMode' Value='FixedCount' Note='间隔标志[FixedCount:始终在轴上创建固定的间隔数;VariableCount:轴间隔数取决于轴长度]' />
            <Setter Property='IsMarginVisible' Value='True' Note='是否向轴添加边距' />
          </Axis.Attribute>
          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容' />
            <Setter Property='TitleForeColor' Value='100,100,100' Note='坐标轴文字颜色' />
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]' />
            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='16' Note='字体大小' />
              <Setter Property='Bold' Value='True' Note='是否采用粗体' />
            </TitleFont>
          </Axis.Title>
          <Axis.Grid Note='网格线'>
            <Grid Name='MajorGrid' Enabled='False' Note='主要网格线' ItemName='Item1'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色' />
            </Grid>
            <Grid Name='MinorGrid' Enabled='False' Note='次要网格线' ItemName='Item2'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色' />
            </Grid>
          </Axis.Grid>
          <Axis.LabelStyle Enabled='False' Note='标签'>
            <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色' />
            <Setter Property='Angle' Value='0' Note='绘制字体所用角度' />
            <Setter Property='Format' Value='MM月dd日 HH时' Note='文字格式' />
            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标' />
            <Setter Property='IsStaggered' Value='True' Note='是否显示为带有偏移量' />
            <Setter Property='IntervalOffset' Value='0' Note='间隔的偏移量' />
            <Font Note='字体'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='6' Note='字体大小' />
              <Setter Property='Bold' Value='False' Note='是否采用粗体' />
            </Font>
          </Axis.LabelStyle>
          <Axis.TickMark Note='刻度线属性'>
            <TickMark Name='MajorTickMark' Enabled='False' Note='主要刻度线属性' ItemName='Item1'>
              <Setter Property='Size' Value='0' Note='相对长度' />
              <Setter Property='LineColor' Value='200,200,200' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性' ItemName='Item2'>
              <Setter Property='Size' Value='5' Note='相对长度' />
              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
          </Axis.TickMark>
          <Axis.ScaleView Note='视图'>
            <Setter Property='Zoomable' Value='False' Note='是否启用了缩放用户界面' />
            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸' />
            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸' />
          </Axis.ScaleView>
        </Axis>
        <Axis Name='AxisY' Enabled='False' Note='AxisY' ItemName='Item3'>
          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色' />
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            <Setter Property='LineWidth' Value='1' Note='线宽' />
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]' />
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标' />
            <Setter Property='LogarithmBase' Value='10' Note='对数基数' />
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线' />
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色' />
            <Setter Property='Minimum' Value='' Note='最小值' />
            <Setter Property='Maximum' Value='' Note='最大值' />
            <Setter Property='Interval' Value='' Note='间隔值' />
            <Setter Property='IsLabelAutoFit' Value='True' Note='是否自动调整轴标签' />
            <Setter Property='IntervalAutoMode' Value='FixedCount' Note='间隔标志[FixedCount:始终在轴上创建固定的间隔数;VariableCount:轴间隔数取决于轴长度]' />
            <Setter Property='IsMarginVisible' Value='True' Note='是否向轴添加边距' />
          </Axis.Attribute>
          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容' />
            <Setter Property='TitleForeColor' Value='100,100,100' Note='坐标轴文字颜色' />
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]' />
            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='16' Note='字体大小' />
              <Setter Property='Bold' Value='True' Note='是否采用粗体' />
            </TitleFont>
          </Axis.Title>
          <Axis.Grid Note='网格线'>
            <Grid Name='MajorGrid' Enabled='False' Note='主要网格线' ItemName='Item1'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='200,200,200,200' Note='线颜色' />
            </Grid>
            <Grid Name='MinorGrid' Enabled='False' Note='次要网格线' ItemName='Item2'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='255,190,190,190' Note='线颜色' />
            </Grid>
          </Axis.Grid>
          <Axis.LabelStyle Enabled='False' Note='标签'>
            <Setter Property='ForeColor' Value='195,0,0,0' Note='字体颜色' />
            <Setter Property='Angle' Value='0' Note='绘制字体所用角度' />
            <Setter Property='Format' Value='' Note='文字格式' />
            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标' />
            <Setter Property='IsStaggered' Value='True' Note='是否显示为带有偏移量' />
            <Setter Property='IntervalOffset' Value='0' Note='间隔的偏移量' />
            <Font Note='字体'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='6' Note='字体大小' />
              <Setter Property='Bold' Value='False' Note='是否采用粗体' />
            </Font>
          </Axis.LabelStyle>
          <Axis.TickMark Note='刻度线属性'>
            <TickMark Name='MajorTickMark' Enabled='True' Note='主要刻度线属性' ItemName='Item1'>
              <Setter Property='Size' Value='0' Note='相对长度' />
              <Setter Property='LineColor' Value='255,240,222,242' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性' ItemName='Item2'>
              <Setter Property='Size' Value='5' Note='相对长度' />
              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
          </Axis.TickMark>
          <Axis.ScaleView Note='视图'>
            <Setter Property='Zoomable' Value='false' Note='是否启用了缩放用户界面' />
            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸' />
            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸' />
          </Axis.ScaleView>
        </Axis>
        <Axis Name='AxisY2' Enabled='False' Note='AxisY2' ItemName='Item4'>
          <Axis.Attribute Note='坐标轴属性'>
            <Setter Property='LineColor' Value='118,118,118' Note='线颜色' />
            <Setter Property='LineDashStyle' Value='Solid' Note='线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            <Setter Property='LineWidth' Value='1' Note='线宽' />
            <Setter Property='ArrowStyle' Value='None' Note='箭头样式[None:没有用于相关轴的箭头;Triangle:三角形状的箭头用于相关轴;SharpTriangle:尖三角形状的箭头用于相关轴;Lines:线条形箭头用于相关轴]' />
            <Setter Property='IsLogarithmic' Value='False' Note='是否对数坐标' />
            <Setter Property='LogarithmBase' Value='10' Note='对数基数' />
            <Setter Property='IsInterlaced' Value='False' Note='是否启用带状线' />
            <Setter Property='InterlacedColor' Value='100,100,100' Note='带状线间隔颜色' />
            <Setter Property='Minimum' Value='' Note='最小值' />
            <Setter Property='Maximum' Value='' Note='最大值' />
            <Setter Property='Interval' Value='' Note='间隔值' />
            <Setter Property='IsLabelAutoFit' Value='True' Note='是否自动调整轴标签' />
            <Setter Property='IntervalAutoMode' Value='FixedCount' Note='间隔标志[FixedCount:始终在轴上创建固定的间隔数;VariableCount:轴间隔数取决于轴长度]' />
            <Setter Property='IsMarginVisible' Value='True' Note='是否向轴添加边距' />
          </Axis.Attribute>
          <Axis.Title Enabled='False' Note='坐标轴文字'>
            <Setter Property='Title' Value='坐标轴说明' Note='坐标轴文字内容' />
            <Setter Property='TitleForeColor' Value='100,100,100' Note='坐标轴文字颜色' />
            <Setter Property='TextOrientation' Value='Rotated90' Note='文本方向[Horizontal:水平;Rotated90:文本旋转 90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]' />
            <TitleFont Note='标题文字样式'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='16' Note='字体大小' />
              <Setter Property='Bold' Value='True' Note='是否采用粗体' />
            </TitleFont>
          </Axis.Title>
          <Axis.Grid Note='网格线'>
            <Grid Name='MajorGrid' Enabled='False' Note='主要网格线' ItemName='Item1'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色' />
            </Grid>
            <Grid Name='MinorGrid' Enabled='False' Note='次要网格线' ItemName='Item2'>
              <Setter Property='LineDashStyle' Value='Solid' Note='网格线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
              <Setter Property='LineWidth' Value='1' Note='线宽度' />
              <Setter Property='LineColor' Value='64,64,64' Note='线颜色' />
            </Grid>
          </Axis.Grid>
          <Axis.LabelStyle Enabled='False' Note='标签'>
            <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色' />
            <Setter Property='Angle' Value='0' Note='绘制字体所用角度' />
            <Setter Property='Format' Value='MM月dd日 HH时' Note='文字格式' />
            <Setter Property='IsEndLabelVisible' Value='True' Note='是否显示最后一个坐标' />
            <Setter Property='IsStaggered' Value='True' Note='是否显示为带有偏移量' />
            <Setter Property='IntervalOffset' Value='0' Note='间隔的偏移量' />
            <Font Note='字体'>
              <Setter Property='Name' Value='黑体' Note='字体' />
              <Setter Property='Size' Value='6' Note='字体大小' />
              <Setter Property='Bold' Value='False' Note='是否采用粗体' />
            </Font>
          </Axis.LabelStyle>
          <Axis.TickMark Note='刻度线属性'>
            <TickMark Name='MajorTickMark' Enabled='False' Note='主要刻度线属性' ItemName='Item1'>
              <Setter Property='Size' Value='0' Note='相对长度' />
              <Setter Property='LineColor' Value='200,200,200' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
            <TickMark Name='MinorTickMark' Enabled='False' Note='次要刻度线属性' ItemName='Item2'>
              <Setter Property='Size' Value='5' Note='相对长度' />
              <Setter Property='LineColor' Value='100,100,100' Note='网格线颜色' />
              <Setter Property='TickMarkStyle' Value='OutsideArea' Note='刻度线位置[None:刻度线被禁用;OutsideArea:刻度线是在图表区域外部绘制的;InsideArea:刻度线是在图表区域内部绘制的;AcrossAxis:刻度线是跨相关轴线绘制的]' />
              <Setter Property='LineDashStyle' Value='Solid' Note='刻度线样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
            </TickMark>
          </Axis.TickMark>
          <Axis.ScaleView Note='视图'>
            <Setter Property='Zoomable' Value='false' Note='是否启用了缩放用户界面' />
            <Setter Property='SmallScrollSizeType' Value='Days' Note='点击度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollSize' Value='1' Note='拖动小滚动尺寸' />
            <Setter Property='SmallScrollMinSizeType' Value='Hours' Note='拖动度量单位[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
            <Setter Property='SmallScrollMinSize' Value='1' Note='拖动小滚动尺寸' />
          </Axis.ScaleView>
        </Axis>
      </ChartArea.Axis>
      <ChartArea.Area3DStyle Enabled='False' Note='三维效果' />
      <ChartArea.Cursor Note='光标'>
        <Cursor Name='CursorX' Note='x轴方向光标' ItemName='Item1'>
          <Setter Property='AxisType' Value='Primary' Note='光标附加到的轴的类型[Primary:主轴;Secondary:辅助轴]' />
          <Setter Property='IsUserEnabled' Value='False' Note='标志启用或禁用光标用户界面' />
          <Setter Property='LineColor' Value='100,100,100' Note='光标线条颜色' />
          <Setter Property='LineWidth' Value='1' Note='光标的线条宽度' />
          <Setter Property='LineDashStyle' Value='Solid' Note='光标线条的样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
          <Setter Property='IsUserSelectionEnabled' Value='False' Note='启用或禁用范围选择用户界面' />
          <Setter Property='SelectionColor' Value='100,0,0,0' Note='突出显示某一范围数据的半透明颜色' />
          <Setter Property='IntervalType' Value='Hours' Note='轴的光标和所选范围的间隔类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
          <Setter Property='Interval' Value='1' Note='光标间隔' />
          <Setter Property='IntervalOffset' Value='1' Note='光标和所选范围的间隔偏移量类型' />
          <Setter Property='IntervalOffsetType' Value='Hours' Note='光标和所选范围的间隔偏移量类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
        </Cursor>
        <Cursor Name='CursorY' Note='y轴方向光标' ItemName='Item2'>
          <Setter Property='AxisType' Value='Primary' Note='光标附加到的轴的类型[Primary:主轴;Secondary:辅助轴]' />
          <Setter Property='IsUserEnabled' Value='False' Note='标志启用或禁用光标用户界面' />
          <Setter Property='LineColor' Value='100,100,100' Note='光标线条颜色' />
          <Setter Property='LineWidth' Value='1' Note='光标的线条宽度' />
          <Setter Property='LineDashStyle' Value='Solid' Note='光标线条的样式[NotSet:不设置线型;Dash:虚线;DashDot:由重复的点划线图案构成的直线;DashDotDot:由重复的双点划线图案构成的直线;Dot:由重复的点图案构成的直线;Solid:实线]' />
          <Setter Property='IsUserSelectionEnabled' Value='False' Note='启用或禁用范围选择用户界面' />
          <Setter Property='SelectionColor' Value='100,0,0,0' Note='突出显示某一范围数据的半透明颜色' />
          <Setter Property='IntervalType' Value='Hours' Note='轴的光标和所选范围的间隔类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
          <Setter Property='Interval' Value='1' Note='光标间隔' />
          <Setter Property='IntervalOffset' Value='1' Note='光标和所选范围的间隔偏移量类型' />
          <Setter Property='IntervalOffsetType' Value='Hours' Note='光标和所选范围的间隔偏移量类型[Auto:自动确定;Number:数字形式;Years:以年为单位;Months:以月为单位;Weeks:以周为单位;Days:以天为单位;Hours:小时为单位;Minutes:以分钟为单位;Seconds:以秒为单位;Milliseconds:以毫秒为单位;NotSet:不会产生任何效果]' />
        </Cursor>
      </ChartArea.Cursor>
    </ChartArea>
  </Chart.ChartArea>
  <Chart.Series Note='序列集合' Menu='Add' AddType='Series'>
    <Series Note='序列1' ItemName='Item1' Menu='Delete'>
      <Series.Attribute Note='属性'>
        <Setter Property='Name' Value='Series1' Note='名称' />
        <Setter Property='ChartArea' Value='Area1' Note='所在区域名称' />
        <Setter Property='Legend' Value='Default' Note='所在图例名称/提示分组' />
        <Setter Property='ChartType' Value='FastLine' Note='序列类型[Line:折线图;Spline:平滑线;StepLine:阶梯线;FastLine:快速扫描线;Column:柱子;Area:面积图;Point:散点;RangeColumn:范围柱]' />
        <Setter Property='BorderWidth' Value='1' Note='数据点边框宽度' />
        <Setter Property='BorderColor' Value='33,237,244' Note='数据点边框颜色' />
        <Setter Property='Color' Value='33,237,244' Note='数据点颜色' />
        <Setter Property='BackGradientStyle' Value='TopBottom' Note='数据点背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用;HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]' />
        <Setter Property='BackSecondaryColor' Value='100,100,100' Note='辅助背景颜色' />
        <Setter Property='ShadowColor' Value='10,10,10' Note='数据点阴影颜色' />
        <Setter Property='ShadowOffset' Value='1' Note='数据点阴影偏离量' />
        <Setter Property='IsValueShownAsLabel' Value='False' Note='是否使用标签显示数据点值' />
        <Setter Property='XAxisType' Value='Primary' Note='x值轴类型[Primary:主轴;Secondary:辅轴]' />
        <Setter Property='YAxisType' Value='Primary' Note='y值轴类型[Primary:主轴;Secondary:辅轴]' />
        <Setter Property='XValueType' Value='DateTime' Note='x轴数据类型[Double;Single;Int32;String;DateTime]' />
        <Setter Property='YValueType' Value='Double' Note='y轴数据类型[Double;Single;Int32;String;DateTime]' />
      </Series.Attribute>
      <Series.Custom Note='自定义'>
        <Setter Property='DrawingStyle' Value='Cylinder' Note='数据点绘制方式，一般为柱子和范围柱时添加[Default:默认;Emboss:修饰边框;Cylinder:圆柱]' />
        <Setter Property='PointWidth' Value='2' Note='柱子和范围柱宽度占柱子可分配宽度的百分比' />
        <Setter Property='PixelPointWidth' Value='20' Note='柱子和范围柱宽度' />
      </Series.Custom>
      <Series.Marker Enabled='False' Note='标记'>
        <Setter Property='MarkerStyle' Value='Circle' Note='标记样式[Square:正方形标记;Circle:圆形标记;Diamond:菱形标记;Triangle:三角形标记;Cross:十字形标记;Star4:五角星形标记;Star6:六角星形;Star10:十角星形标记]' />
        <Setter Property='MarkerSize' Value='5' Note='标记大小' />
        <Setter Property='MarkerColor' Value='255,255,255' Note='标记填充颜色' />
        <Setter Property='MarkerBorderColor' Value='0,110,152' Note='标记边框颜色' />
        <Setter Property='MarkerBorderWidth' Value='2' Note='标记边框宽度' />
      </Series.Marker>
    </Series>
  </Chart.Series>
  <Chart.ToopTip Note='提示信息'>
    <Setter Property='TipWidth' Value='150' Note='宽度' />
    <Setter Property='TipBackColor' Value='150,0,0,0' Note='背景颜色' />
    <Setter Property='xFontName' Value='黑体' Note='x值字体名称' />
    <Setter Property='xFontSize' Value='8' Note='x值字体大小' />
    <Setter Property='xFontColor' Value='255,200,10' Note='x值字体颜色' />
    <Setter Property='xFontBold' Value='False' Note='x值字体是否粗体' />
    <Setter Property='xFontFormat' Value='MM月dd日 HH时mm分' Note='x值格式化字符串' />
    <Setter Property='hLineColor' Value='255,255,255' Note='横线颜色' />
    <Setter Property='hLineWidth' Value='1' Note='横线宽度' />
    <Setter Property='yFontName' Value='黑体' Note='y值字体名称' />
    <Setter Property='yFontSize' Value='10' Note='y值字体大小' />
    <Setter Property='yFontColor' Value='255,255,255' Note='y值字体颜色' />
    <Setter Property='yFontBold' Value='False' Note='y值字体是否粗体' />
    <Setter Property='TitleColor' Value='255,0,0' Note='标题头部颜色' />
  </Chart.ToopTip>
  <Chart.Custom Note='自定义'>
    <Lines Note='线集合' Menu='Add' AddType='Line'></Lines>
    <Images Note='图片集合' Menu='Add' AddType='Image'></Images>
    <Letters Note='停靠多彩文字'>
      <Letter Docking='Top' Note='上面' ItemName='Item1' Menu='Add' AddType='String' />
      <Letter Docking='Bttom' Note='下面' ItemName='Item2' Menu='Add' AddType='String' />
      <Letter Docking='Left' Note='左侧' ItemName='Item3' Menu='Add' AddType='String' />
      <Letter Docking='Right' Note='右侧' ItemName='Item4' Menu='Add' AddType='String'></Letter>
    </Letters>
    <MultiColorsBars Note='彩色指示条' Menu='Add' AddType='ColorBar' />
    <SeriesColors Note='多彩序列' Menu='Add' AddType='SeriesColor' />
  </Chart.Custom>
</Chart>");
                // Kept in the public ChartXML field, which CreateByXML builds from and which
                // set_data_series_XML checks before loading data.
                ChartXML = XElement.Parse(tr.ReadToEnd());
                CreateByXML();
            }
            // Same width as the cell grid, so each period on the X axis falls under its own cell.
            _Chart.Width = chartWidth;
            // The year span has no header row, so the chart can be 20 pixels taller: 141 against
            // 121 for the default height of 200.
            if (span.ToLower() == "year")
            {
                _Chart.Location = new System.Drawing.Point(0, minWidth);
                _Chart.Height = contentPanelHeight - minWidth - 19 - minWidth;
            }
            else
            {
                _Chart.Location = new System.Drawing.Point(0, minWidth);
                _Chart.Height = contentPanelHeight - minWidth - 19 - 40;
            }
            // Pins the X axis to the rounded range, so the chart's left and right edges correspond
            // to splitStart and splitEnd, the edges of the first and last cell.
            set_axis_labelRange("x_bottom", splitStart.ToString(), splitEnd.ToString());
            contentPanel.Controls.Add(_Chart);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            
            // Fills Series1 with a random walk: one point every 15 minutes from dataTimeFrom to
            // dataTimeTo inclusive, starting near 100. For the default range this is 617 × 96 + 1
            // = 59233 points.
            List<String> xv = new List<string>();
            List<double> yv = new List<double>();
            double i = 100;
            Random rnd = new Random();
            for (DateTime dt = dataTimeFrom; dt <= dataTimeTo; dt = dt.AddMinutes(15))
            {
                // Each step adds a value in [-5, 5), computed as a float, to the running level i.
                i += (float)(rnd.NextDouble() * 10 - 5);
                // Times are passed as strings in the current culture's format; set_data_series_XML
                // parses them back in the same culture and recognises them as dates.
                xv.Add(dt.ToString());
                yv.Add(i);
            }
            // The empty fourth array is read only for Point and RangeColumn series; the FastLine
            // series described in ChartXML binds just the x and y arrays.
            set_data_series_XML("Series1", xv.ToArray(), yv.ToArray(), new List<double>().ToArray());
            
            
        }
        #endregion 创建
        /// <summary>
        /// 设置选择面板对应的开始时间和结束时间
        /// </summary>
        private void GetSelectTime()
        {
            // Turns the box's pixel position into a cell index. Left is relative to the visible
            // part of the scrolled panel, so the scroll offset is added. Example with 59-pixel
            // cells, no scroll, and a box at 118 that is 177 wide: cells 2 up to 5, which in the
            // month example is 2010-08-01 to 2010-11-01.
            int temp = (contentPanel.HorizontalScroll.Value + selectPanel.Location.X) / oneWidth;
            // The box width in whole cells; after snapping or a label click the width is a
            // multiple of oneWidth, so the division is exact.
            int temp2 = temp + selectPanel.Width / oneWidth;
            switch (span)
            {
                case "hour":
                    selectFrom = splitStart.AddHours(temp);
                    selectTo = splitStart.AddHours(temp2);
                    break;

                case "day":
                    selectFrom = splitStart.AddDays(temp);
                    selectTo = splitStart.AddDays(temp2);
                    break;

                case "week":
                    selectFrom = splitStart.AddDays(temp);
                    selectTo = splitStart.AddDays(temp2);
                    break;
                case "month":
                    selectFrom = splitStart.AddMonths(temp);
                    selectTo = splitStart.AddMonths(temp2);
                    break;

                case "year":
                    selectFrom = splitStart.AddYears(temp);
                    selectTo = splitStart.AddYears(temp2);
                    break;
            }
            // Raised after SelectFrom and SelectTo have been updated, so handlers read the new
            // values.
            if (DragQueryEvent != null)
            {
                DragQueryEvent(this, new EventArgs());
            }
        }
        /// <summary>
        /// Rebuilds the control for a new width, range, span and configuration. initSpan must be
        /// one of the tyList labels exactly as written, otherwise a message box is shown and
        /// nothing changes. Series data are not reloaded: points loaded earlier remain until
        /// set_data_series_XML or set_data_series_Point is called.
        /// </summary>
        public void SetChart(int width, DateTime dtStart, DateTime dtEnd, string initSpan, XElement configXml)
        {
            if (!tyList.Contains(initSpan))
            {
                MessageBox.Show("时频设置错误！");
                return;
            }
            // The new configuration must contain the entries this class reads by name without a
            // catch: BackColor, TimeFont, TimeFontSize, TimeFontColor and ChartHeight. A missing
            // one makes its lookup throw.
            ConfigXML = configXml;
            this.span = initSpan;
            this.contentpanelWidth = width;
            // Stored as the range that later span changes return to.
            this.initStartTime = dtStart;
            this.initEndTime = dtEnd;
            this.splitStart = initStartTime;
            this.splitEnd = initEndTime;
            // Removes the old bar and content panel from dragPanel. CreateContentPanel reuses the
            // same content panel object, while the bar is replaced by a new one.
            this.dragPanel.Controls.Clear();
            dragPanel.BackColor = FamtStringColor(ConfigXML.Element("BackColor").Attribute("Value").Value);
            // A fresh bar is needed before CreateContent, because GetSpanNum reads the span from
            // its checked button.
            CreateTimePanel();
            CreateContent();
            dragPanel.Controls.Add(timePanel);
            dragPanel.Controls.Add(contentPanel);

            GC.Collect();

        }
        #region 事件
        /// <summary>
        /// Raised by GetSelectTime each time the selection is recomputed; handlers read SelectFrom
        /// and SelectTo.
        /// </summary>
        public event EventHandler DragQueryEvent;
        private void lb_Click(object sender, System.EventArgs e)
        {
            // The sender is a cell or header label. The box takes its left edge and width, so it
            // covers exactly that label's cells, and GetSelectTime then converts the new position
            // into times.
            OpaqueLayer lb = sender as OpaqueLayer;
            selectPanel.Left = lb.Left;
            selectPanel.Width = lb.Width;
            selectPanel.Left = lb.Left;
            // Repaints the box at once, before the DragQueryEvent handlers run inside
            // GetSelectTime.
            selectPanel.Update();
            GetSelectTime();
        }

        /// <summary>
        /// 改变span时触发的函数
        /// </summary>
        public event EventHandler RangeChange;
        private void Rb_CheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // Only the newly checked button acts; the button losing its check raises the same
            // event and is ignored here.
            if (rb.Checked)
            {
                _Range = rb.Text;
                // With a handler subscribed and HasRangeInit true, the change is passed on and
                // nothing is rebuilt here, so the grid keeps the old span until the host rebuilds
                // it.
                if (RangeChange != null && HasRangeInit)
                {
                    RangeChange(sender, e);
                }
                else
                {
                    // Otherwise the grid is rebuilt over the stored range, and GetSpanNum reads
                    // the new span from the button just checked.
                    this.splitStart = initStartTime;
                    this.splitEnd = initEndTime;
                    CreateContent();
                }
            }
        }

        /// <summary>
        /// 选择面版鼠标放开触发
        /// </summary>
        private void selectPanel_MouseUp(object sender, MouseEventArgs e)
        {
            // Normalises the box after the mouse is released: at least one cell wide, no wider
            // than the visible width, width rounded to whole cells, and left edge rounded to a
            // cell boundary.
            if (selectPanel.Width < oneWidth)
            {
                selectPanel.Width = oneWidth;
            }
            // A box wider than the visible width is cut to one cell fewer than fit: with 1239
            // pixels and 59-pixel cells that is 20 cells, or 1180 pixels.
            if (selectPanel.Width > contentpanelWidth)
            {
                selectPanel.Width = (contentpanelWidth / oneWidth - 1) * oneWidth;
            }
            // Rounds the width to the nearest cell, with halves rounding up: with 20-pixel cells,
            // 47 becomes 40 and 55 becomes 60.
            if (selectPanel.Width % oneWidth < oneWidth / 2)
            {
                selectPanel.Width -= selectPanel.Width % oneWidth;
            }
            else
            {
                selectPanel.Width += oneWidth - selectPanel.Width % oneWidth;
            }
            // Without scrolling, Left is also the position in the grid, so it is rounded directly.
            if (contentPanel.HorizontalScroll.Value == 0)
            {
                // A box dragged past the left edge is pinned to x 0.
                if (selectPanel.Left < 0)
                {
                    selectPanel.Left = 0;
                }
                else if (selectPanel.Left % oneWidth > oneWidth / 2)
                {
                    // Here a remainder of exactly half a cell rounds down: with 20-pixel cells,
                    // Left 30 becomes 20 and 33 becomes 40.
                    selectPanel.Left += oneWidth - selectPanel.Left % oneWidth;
                }
                else
                {
                    selectPanel.Left -= selectPanel.Left % oneWidth;
                }
                // A box that runs past the end of the grid is pulled back so its right edge is at
                // chartWidth.
                if (selectPanel.Left + selectPanel.Width > chartWidth)
                {
                    selectPanel.Left = chartWidth - selectPanel.Width;
                }
            }
            else
            {
                // When scrolled, a negative Left means the box starts in the part scrolled out of
                // view, so rounding is done on the grid position, Left plus the scroll value.
                if (selectPanel.Left < 0)
                {
                    // A box before the grid's left end is pinned to grid position 0, which is
                    // minus the scroll value in visible coordinates.
                    if (selectPanel.Left + contentPanel.HorizontalScroll.Value <= 0)
                    {
                        selectPanel.Left = -contentPanel.HorizontalScroll.Value;
                    }
                    else if (Math.Abs(selectPanel.Left + contentPanel.HorizontalScroll.Value) % oneWidth > oneWidth / 2)
                    {
                        // A remainder above half a cell moves the box right to the next boundary.
                        selectPanel.Left += oneWidth - Math.Abs(selectPanel.Left + contentPanel.HorizontalScroll.Value) % oneWidth;
                    }
                    else
                    {
                        // Example: scroll 100 and Left -35 give grid position 65 and remainder 5,
                        // so Left becomes -40, grid position 60.
                        selectPanel.Left -= Math.Abs(selectPanel.Left + contentPanel.HorizontalScroll.Value) % oneWidth;
                    }
                }
                else if (selectPanel.Left % oneWidth > oneWidth / 2)
                {
                    // With Left at or right of the visible edge, rounding Left alone also aligns
                    // the grid position, as long as the scroll value is a whole number of cells,
                    // as contentPanel_Scroll leaves it.
                    selectPanel.Left += oneWidth - selectPanel.Left % oneWidth;
                }
                else
                {
                    selectPanel.Left -= selectPanel.Left % oneWidth;
                }
            }

            // Recomputes the times and raises DragQueryEvent even when snapping left the box where
            // it was.
            GetSelectTime();
        }
        #endregion



        #region 创建并且初始化图表
        /// <summary>
        /// 通过XML绘制图表
        /// </summary>
        public void CreateByXML()
        {
            // Each Setter element names a property and gives a string value, which myConvert turns
            // into that property's type. Sections read inside try blocks may be missing. The area
            // attribute section, and the Title, Grid, LabelStyle and TickMark sections of an
            // enabled axis, are read without one, so they must be present.
            if (object.Equals(ChartXML, null))
            {
                return;
            }

            //Chart
            try
            {
                // A missing Chart.Style or Chart.BorderSkin section is skipped through these catch
                // blocks.
                mySet(ChartXML.Element("Chart.Style").Elements("Setter"), _Chart, typeof(System.Windows.Forms.DataVisualization.Charting.Chart));
            }
            catch { }
            try
            {
                mySet(ChartXML.Element("Chart.BorderSkin").Elements("Setter"), _Chart.BorderSkin, typeof(System.Windows.Forms.DataVisualization.Charting.BorderSkin));
            }
            catch { }
            //Chart.ChartArea
            int kk = 0; int lkk = ChartXML.Element("Chart.ChartArea").Elements("ChartArea").Count();
            // kk counts the areas that fall back to an automatic position, and lkk is the number
            // of area elements, used to stack those areas vertically.
            foreach (XElement css in ChartXML.Element("Chart.ChartArea").Elements("ChartArea"))
            {
                ChartArea ca = new ChartArea();
                mySet(css.Element("CahwtArea.Attribute").Elements("Setter"), ca, typeof(System.Windows.Forms.DataVisualization.Charting.ChartArea));
                try
                {
                    mySet(css.Element("ChartArea.Position").Elements("Setter"), ca.Position, typeof(System.Windows.Forms.DataVisualization.Charting.ElementPosition));
                }
                catch
                {
                    // Runs when the Position section is missing or one of its Setter elements
                    // lacks an attribute, because mySet itself swallows failures of single
                    // properties. Areas are stacked in a 92 percent band: with two areas, the
                    // first is at y 4 and the second at 50, each 46 percent high.
                    ca.Position = new ElementPosition(4, 4 + kk * 92 / lkk, 92, 92 / lkk);
                    kk++;
                }
                //ChartArea.Axis
                Axis aj;
                XElement xref;
                Grid grid;
                TickMark tick;
                foreach (XElement cas in css.Element("ChartArea.Axis").Elements("Axis"))
                {
                    // The Name attribute, compared in lower case, selects one of the area's four
                    // axes.
                    switch (cas.Attribute("Name").Value.ToString().ToLower())
                    {
                        default:
                            aj = null;
                            break;
                        case "axisx":
                            aj = ca.AxisX;
                            break;
                        case "axisx2":
                            aj = ca.AxisX2;
                            break;
                        case "axisy":
                            aj = ca.AxisY;
                            break;
                        case "axisy2":
                            aj = ca.AxisY2;
                            break;
                    }
                    // A disabled axis gets only Enabled set, and the rest of its section is
                    // skipped. In the embedded description all four axes are disabled.
                    if (cas.Attribute("Enabled").Value.ToString().ToLower() == "false")
                    {
                        aj.Enabled = AxisEnabled.False;
                        continue;
                    }
                    aj.Enabled = AxisEnabled.True;
                    // Attribute setters go through mySetIsTime, so a date string such as a Minimum
                    // of 2010-06-05 becomes an OLE Automation number that the double properties
                    // accept.
                    mySetIsTime(cas.Element("Axis.Attribute").Elements("Setter"), aj, typeof(System.Windows.Forms.DataVisualization.Charting.Axis));

                    xref = cas.Element("Axis.Title");
                    // Title setters are applied to the axis itself, whose title properties they
                    // name; the title font is built separately by FontSet.
                    if (xref.Attribute("Enabled").Value.ToString().ToLower() == "true")
                    {
                        mySet(xref.Elements("Setter"), aj, typeof(System.Windows.Forms.DataVisualization.Charting.Axis));
                        aj.TitleFont = FontSet(xref.Element("TitleFont").Elements("Setter"));
                    }
                    xref = cas.Element("Axis.Grid");
                    foreach (XElement xcb in xref.Elements("Grid"))
                    {
                        // Any grid name other than MajorGrid, in any case, configures the minor
                        // grid.
                        if (xcb.Attribute("Name").Value.ToString().ToLower() == "majorgrid")
                        {
                            grid = aj.MajorGrid;
                        }
                        else
                        {
                            grid = aj.MinorGrid;
                        }
                        if (xcb.Attribute("Enabled").Value.ToString().ToLower() == "false")
                        {
                            grid.Enabled = false;
                        }
                        else
                        {
                            // Only the setters are applied; Enabled is not set here, so an enabled
                            // grid keeps whatever Enabled state it already had.
                            mySet(xcb.Elements("Setter"), grid, typeof(System.Windows.Forms.DataVisualization.Charting.Grid));
                        }
                    }
                    xref = cas.Element("Axis.LabelStyle");
                    // A disabled label style turns the labels off rather than just skipping its
                    // setters.
                    if (xref.Attribute("Enabled").Value.ToString().ToLower() == "true")
                    {
                        mySet(xref.Elements("Setter"), aj.LabelStyle, typeof(System.Windows.Forms.DataVisualization.Charting.LabelStyle));
                        // The label font is always rebuilt from the Font child, with FontSet's
                        // defaults for any entry left out.
                        aj.LabelStyle.Font = FontSet(xref.Element("Font").Elements("Setter"));
                    }
                    else
                    {
                        aj.LabelStyle.Enabled = false;
                    }

                    xref = cas.Element("Axis.TickMark");
                    foreach (XElement xtk in xref.Elements("TickMark"))
                    {
                        if (xtk.Attribute("Name").Value.ToString().ToLower() == "majortickmark")
                        {
                            tick = aj.MajorTickMark;
                        }
                        else
                        {
                            tick = aj.MinorTickMark;
                        }
                        if (xtk.Attribute("Enabled").Value.ToString().ToLower() == "false")
                        {
                            tick.Enabled = false;
                        }
                        else
                        {
                            mySet(xtk.Elements("Setter"), tick, typeof(System.Windows.Forms.DataVisualization.Charting.TickMark));
                        }
                    }
                    try
                    {
                        mySet(cas.Element("Axis.ScaleView").Elements("Setter"), aj.ScaleView, typeof(System.Windows.Forms.DataVisualization.Charting.AxisScaleView));
                    }
                    catch { }
                }
                _Chart.ChartAreas.Add(ca);
            }
            // Series are added only when at least one ChartArea element exists.
            if (ChartXML.Element("Chart.ChartArea").Element("ChartArea") != null)
            {
                //Chart.Series
                foreach (XElement cse in ChartXML.Element("Chart.Series").Elements("Series"))
                {
                    Series s1 = new Series();
                    // The Name set here is the name set_data_series_XML and set_data_series_Point
                    // look the series up by.
                    mySet(cse.Element("Series.Attribute").Elements("Setter"), s1, typeof(System.Windows.Forms.DataVisualization.Charting.Series));
                    // Custom setters are written through the series' string indexer as custom
                    // properties, with no conversion.
                    foreach (XElement cseUdf in cse.Element("Series.Custom").Elements("Setter"))
                        s1[cseUdf.Attribute("Property").Value.ToString()] = cseUdf.Attribute("Value").Value.ToString();
                    // Marker setters are applied to the series object itself, and only when the
                    // Marker section is enabled.
                    if (cse.Element("Series.Marker").Attribute("Enabled").Value.ToString().ToLower() == "true")
                        mySet(cse.Element("Series.Marker").Elements("Setter"), s1, typeof(System.Windows.Forms.DataVisualization.Charting.Series));
                    _Chart.Series.Add(s1);
                }
            }
        }
        /// <summary>
        /// 定义数据点（提供字符串数组和双精度数组）数据将自动判断是否为时间类型自适应图表
        /// </summary>
        /// <param name="name">要设置数据的序列名</param>
        /// <param name="xValue">X坐标的数据，可以是数字，也可以是时间类型字符串（程序会自动判断）</param>
        /// <param name="yValue1">y坐标的数据</param>
        /// <param name="yValue2">y坐标数据点宽度</param>
        public void set_data_series_XML(string name, string[] xValue, double[] yValue1, double[] yValue2)
        {
            // Loads data into the named series. It returns without change when there is no
            // ChartXML, when the x and y arrays differ in length or are empty, or when the chart
            // has no area.
            if (ChartXML == null) { return; }
            if (xValue.Length != yValue1.Length) { return; }
            if (xValue.Length == 0) { return; }
            if (_Chart.ChartAreas.Count == 0) { return; }
            // An unknown series name makes the lookup throw, which ends the method before any
            // points are cleared.
            Series tempSeries; try { tempSeries = _Chart.Series[name]; }
            catch { return; }
            // From here on the old points are gone, even if the x values are then rejected below.
            tempSeries.Points.Clear();//清除之前的数据 
            bool isTime = true;
            bool isNum = true;
            List<double> ddTime = new List<double>();
            List<double> ddNum = new List<double>();
            DateTime dt = DateTime.Now;
            double p = 0;
            // Tests every x value both as a date and as a number. Once a test fails for one value
            // its flag stays false and that test is not tried again, so a flag that survives means
            // every value passed. Dates win when both flags hold.
            for (int i = 0; i < xValue.Length; i++)
            {
                if (isTime && DateTime.TryParse(xValue[i], out dt))
                {
                    // Dates are stored as OLE Automation numbers, so both lists hand the chart
                    // plain doubles.
                    ddTime.Add(dt.ToOADate());
                }
                else
                {
                    isTime = false;
                }
                if (isNum && Double.TryParse(xValue[i], out p))
                {
                    ddNum.Add(p);
                }
                else
                {
                    isNum = false;
                }
            }
            List<double> dd = new List<double>();
            if (isTime)
            {
                dd = ddTime;
                // Only the date case changes XValueType; the numeric case leaves it as configured.
                tempSeries.XValueType = ChartValueType.DateTime;
            }
            else if (isNum)
            {
                dd = ddNum;
            }
            else
            {
                return;//不是时间也不是数字，数据格式错误
            }
            ChartArea tempChartArea = _Chart.ChartAreas[tempSeries.ChartArea];
            DataPoint d; DataPoint db;
            // Line-like types and any type not listed bind x and y directly; a binding failure is
            // swallowed.
            switch (tempSeries.ChartType)
            {
                case SeriesChartType.Line:
                case SeriesChartType.Spline:
                case SeriesChartType.StepLine:
                case SeriesChartType.FastLine:
                case SeriesChartType.Column:
                case SeriesChartType.Area:
                case SeriesChartType.SplineArea:
                    try { tempSeries.Points.DataBindXY(dd, yValue1); }
                    catch { }
                    break;
                // Point series take each marker size from yValue2, truncated to an int, so yValue2
                // must be at least as long as the x values.
                case SeriesChartType.Point:
                    for (int i = 0; i < dd.Count; i++)
                    {
                        d = new DataPoint();
                        d.XValue = dd[i];
                        d.YValues[0] = yValue1[i];
                        d.MarkerSize = (int)yValue2[i];
                        tempSeries.Points.Add(d);
                    }
                    break;
                // Range columns pass the low and high values as one comma-separated string. A
                // point that fails, for example because yValue2 is shorter, is skipped and the
                // rest are still added.
                case SeriesChartType.RangeColumn:
                    for (int i = 0; i < xValue.Length; i++)
                    {
                        try
                        {
                            db = new DataPoint(dd[i], yValue1[i].ToString() + "," + yValue2[i].ToString());
                            tempSeries.Points.Add(db);
                        }
                        catch { }
                    }
                    break;
                default:
                    try { tempSeries.Points.DataBindXY(dd, yValue1); }
                    catch { }
                    break;
            }
        }
        /// <summary>
        /// 定义数据点（提供字符串数组和双精度数组）数据将自动判断是否为时间类型自适应图表
        /// </summary>
        /// <param name="name">数据系列名称</param>
        /// <param name="xValue">X坐标抽的数据</param>
        /// <param name="yValue">y轴坐标的数据</param>
        /// <param name="size">数据点大小</param>
        /// <param name="color">数据点颜色</param>
        public void set_data_series_Point(string name, string[] xValue, double[] yValue, int[] size, string[] color)
        {
            // Loads points, each with its own marker size and colour. All four arrays must have
            // the same length, otherwise nothing changes; with empty arrays the series is just
            // cleared.
            if (xValue.Length != yValue.Length || xValue.Length != size.Length || xValue.Length != color.Length) { return; }
            //检验数据是否时间格式数据
            bool isTime = true;
            // Dates are detected by trying each value with Convert.ToDateTime, stopping at the
            // first failure.
            for (int i = 0; i < xValue.Length; i++)
            {
                try
                {
                    Convert.ToDateTime(xValue[i]);
                }
                catch
                {
                    isTime = false; break;
                }
            }
            // An unknown series name ends the method here, before the points are cleared.
            Series tempSeries = null; try { tempSeries = _Chart.Series[name]; }
            catch { return; }
            tempSeries.Points.Clear(); //清除之前的数据

            List<double> dd = new List<double>();
            if (isTime)//如果是时间类型的字符串就转换成double类型，能比较和计算
            {
                tempSeries.XValueType = ChartValueType.DateTime;
                for (int i = 0; i < xValue.Length; i++)
                {
                    dd.Add(Convert.ToDateTime(xValue[i].ToString()).ToOADate());
                }
            }
            else
            {
                // Non-date values are read as numbers after removing spaces, so 1 000 becomes
                // 1000. Any value that still fails leaves the series cleared and empty.
                try
                {
                    for (int i = 0; i < xValue.Length; i++)
                    {
                        dd.Add(Convert.ToDouble(xValue[i].Replace(" ", "")));
                    }
                }
                catch { return; }
            }
            for (int i = 0; i < dd.Count; i++)
            {
                DataPoint d = new DataPoint();
                d.XValue = dd[i];
                d.YValues[0] = yValue[i];
                d.MarkerSize = size[i];
                // Colour strings use the FamtStringColor forms, and the same colour both fills and
                // outlines the marker.
                d.MarkerColor = FamtStringColor(color[i]);
                d.MarkerBorderColor = FamtStringColor(color[i]);
                tempSeries.Points.Add(d);
            }
        }
        /// <summary>
        /// Turns a Setter value into a property's type. Int32, Color, Double, Single, String and
        /// Boolean are handled directly, and any other type is parsed as an enum name,
        /// case-sensitively. An empty value for a number, or a type that is neither listed nor an
        /// enum, throws, and mySet catches that so the property keeps its value.
        /// </summary>
        private object myConvert(Type t, String value)
        {
            object v = null;
            if (t == typeof(System.Int32))//(int)
            {
                v = Convert.ToInt32(value);
            }
            else if (t == typeof(System.Drawing.Color))//color
            {
                v = FamtStringColor(value);
            }
            else if (t == typeof(Double))//实数
            {
                v = Convert.ToDouble(value);
            }
            else if (t == typeof(Single))//小数
            {
                v = Convert.ToSingle(value);
            }
            else if (t == typeof(String))//字符
            {
                v = value;
            }
            else if (t == typeof(Boolean))//布尔
            {
                // Convert.ToBoolean ignores case, so both False and false in the XML work.
                v = Convert.ToBoolean(value);
            }
            else//反射枚举类型
            {
                v = Enum.Parse(t, value);
            }
            return v;
        }
        /// <summary>
        /// Sets the property named p on ob. GetMember also matches methods and fields of that name;
        /// GetProperty finds no property for those, so they are skipped. Conversion and assignment
        /// failures are caught and discarded, so one bad setter never stops the others.
        /// </summary>
        private void mySet(object ob, Type t, String p, String v)
        {
            MemberInfo objMemberInfo;
            PropertyInfo key;
            String error;
            MemberInfo[] objMemberInfoList = t.GetMember(p);
            for (int i = 0; i < objMemberInfoList.Length; i++)
            {
                objMemberInfo = objMemberInfoList[i];
                key = t.GetProperty(objMemberInfo.Name);
                if (!object.Equals(key, null))
                {
                    try
                    {
                        key.SetValue(ob, myConvert(key.PropertyType, v), null);
                    }
                    catch (Exception ee)
                    {
                        error = ee.Message;
                    }
                }
            }
        }
        /// <summary>
        /// 字体样式设置
        /// </summary>
        /// <param name="xeSetters">“Font”节点下“Setter”节点的xlinq集合</param>
        /// <returns>字体样式</returns>
        private Font FontSet(IEnumerable<XElement> xeSetters)
        {
            // Builds a font from Name, Size and Bold setters, starting from the face written here,
            // size 6 and regular style. Other properties are ignored, and Bold is turned on only
            // by the value true, in any case.
            string nfontname = "黑体";
            float nfontsize = 6;
            FontStyle nfontstyle = FontStyle.Regular;
            foreach (XElement xe in xeSetters)
            {
                string p = xe.Attribute("Property").Value;
                string v = xe.Attribute("Value").Value;
                switch (p)
                {
                    case "Name":
                        nfontname = v;
                        break;
                    case "Size":
                        // A size that is not a number throws out of FontSet; it is not caught
                        // here.
                        nfontsize = Convert.ToSingle(v);
                        break;
                    case "Bold":
                        if (v.ToLower() == "true")
                        {
                            nfontstyle = FontStyle.Bold;
                        }
                        break;
                }
            }
            return new Font(nfontname, nfontsize, nfontstyle);
        }
        /// <summary>
        /// 根据配置XML文件中节点的集合循环赋属性值
        /// </summary>
        /// <param name="ob">配置的对象</param>
        /// <param name="t">配置种类</param>
        private void mySet(IEnumerable<XElement> xeSetters, object ob, Type t)
        {
            // Applies each Setter in document order, so a later setter for the same property wins.
            // A Setter without a Property or Value attribute throws here, outside the per-property
            // catch in mySet.
            if (object.Equals(xeSetters, null))
            {
                return;
            }
            string p;
            string v;
            foreach (XElement xe in xeSetters)
            {
                p = xe.Attribute("Property").Value;
                v = xe.Attribute("Value").Value;
                mySet(ob, t, p, v);
            }
        }
        private void mySetIsTime(IEnumerable<XElement> xeSetters, object ob, Type t)
        {
            if (object.Equals(xeSetters, null))
            {
                return;
            }
            string p;
            string v;
            foreach (XElement xe in xeSetters)
            {
                p = xe.Attribute("Property").Value;
                v = xe.Attribute("Value").Value;
                // A value that parses as a date is replaced by its OLE Automation number as text,
                // which myConvert then reads back as a double. Values that do not parse pass
                // through unchanged.
                try
                {
                    Convert.ToDateTime(v);
                    v = Convert.ToDateTime(v).ToOADate().ToString();
                }
                catch { }
                mySet(ob, t, p, v);
            }
        }

        #endregion
        #region 绘图辅助方法
        private Color FamtStringColor(String strColor)
        {
            // Accepts r,g,b for an opaque colour, a,r,g,b with alpha first, or a colour name. For
            // example, 100,125,0,125 is alpha 100, red 125, green 0 and blue 125, and 0,255,0 is
            // opaque green. Any list with more than one part that is not three parts is read as
            // four.
            String[] colorARGB = strColor.Split(',');
            if (colorARGB.Length > 1)
            {
                if (colorARGB.Length == 3)
                {
                    return Color.FromArgb(Convert.ToInt32(colorARGB[0]), Convert.ToInt32(colorARGB[1]), Convert.ToInt32(colorARGB[2]));
                }
                else
                {
                    return Color.FromArgb(Convert.ToInt32(colorARGB[0]), Convert.ToInt32(colorARGB[1]), Convert.ToInt32(colorARGB[2]), Convert.ToInt32(colorARGB[3]));
                }
            }
            // Text without commas is taken as a colour name.
            return Color.FromName(strColor);
        }
        /// <summary>
        /// 设置某轴的范围
        /// </summary>
        /// <param name="axis">轴的名称</param>
        /// <param name="minValue">最小值</param>
        /// <param name="maxValue">最大值</param>
        public void set_axis_labelRange(String axis, string minValue, string maxValue)
        {
            //下面的double也可能是时间类型，需要判断，是时间类型就转换一次
            double minV = 0; double maxV = 0;
            // Two numbers such as "12.5" are taken as numbers; otherwise both limits must parse
            // as dates to be treated as time. If either fails, the axis is left as it is.
            bool isdatetime = false;
            try
            {
                Convert.ToDateTime(minValue);
                Convert.ToDateTime(maxValue);
                double number;
                isdatetime = !(double.TryParse(minValue, out number) && double.TryParse(maxValue, out number));
            }
            catch { }
            if (isdatetime)
            {
                // Example: 2010-06-01 and 2012-03-01 become 40330 and 40969, the limits
                // CreateLongerChart sets for the month example.
                minV = Convert.ToDateTime(minValue).ToOADate();
                maxV = Convert.ToDateTime(maxValue).ToOADate();
            }
            else
            {
                try
                {
                    minV = Convert.ToDouble(minValue);
                    maxV = Convert.ToDouble(maxValue);
                }
                catch
                {
                    return;
                }
            }
            ChartArea chartArea;
            try
            {
                // Always the first area. With no areas the lookup throws and the call does
                // nothing.
                chartArea = _Chart.ChartAreas[0];
            }
            catch
            {
                return;
            }
            Axis axisTemp = null;
            // Axis names ignore spaces and case: x_bottom, x_top, y_left and y_right. Any other
            // name leaves the axes unchanged.
            switch (axis.Replace(" ", "").ToLower())
            {
                case "x_bottom":
                    axisTemp = chartArea.AxisX;
                    break;
                case "x_top":
                    axisTemp = chartArea.AxisX2;
                    break;
                case "y_left":
                    axisTemp = chartArea.AxisY;
                    break;
                case "y_right":
                    axisTemp = chartArea.AxisY2;
                    break;
                default:
                    return;
            }
            axisTemp.Minimum = minV;
            axisTemp.Maximum = maxV;
        }
        /// <summary>
        /// 清空图表
        /// </summary>
        public void clear()
        {
            // Removes all titles, legends, series and areas. After this, set_data_series_XML and
            // set_axis_labelRange return without effect, and CreateLongerChart does not rebuild
            // them because the chart object still exists; calling CreateByXML adds the areas and
            // series described in ChartXML again.
            _Chart.Titles.Clear();
            _Chart.Legends.Clear();
            _Chart.Series.Clear();
            _Chart.ChartAreas.Clear();
        }
        #endregion
    }

}
