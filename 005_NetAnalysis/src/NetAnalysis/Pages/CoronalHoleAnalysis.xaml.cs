/*
 * Shows a window whose chart has four areas, each plotting daily values for one period whose start
 * date, end date and number come from RemoteData.GetKlind. getPeriodDate fills three parallel
 * four-slot arrays from a date. InitChartData reads those arrays, fetches the "chart" and
 * "Compare" series for each period, builds points and tooltips, and passes them to ct1 with one
 * shared Y range. These arrays are the state all actions share: the constructor, the now, left and
 * right buttons and the query button each call getPeriodDate first and then InitChartData.
 * InitChart must run before any data is set, because it builds the chart areas from an XML file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using Remote;
using Util;
using WpfControls;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// CoronalHoleAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class CoronalHoleAnalysis : Window
    {
        /// <summary>
        /// 当前日期
        /// </summary>
        public DateTime dtRecord = DateTime.Now;
        /// <summary>
        /// 存储的日期
        /// </summary>
        public DateTime dtCurrent = DateTime.Now;
        /// <summary>
        /// 开始时间数组
        /// </summary>
        string[] carrStartDate = new string[4];

        /// <summary>
        /// 结束时间数组
        /// </summary>
        string[] carrEndDate = new string[4];

        /// <summary>
        /// 编码数组
        /// </summary>
        string[] carrNo = new string[4];
        #region 构造函数，事件
        /// <summary>
        /// Builds the chart and loads the first periods and data through InitData before the button
        /// handlers are attached, so no click can run before the arrays have had a chance to fill.
        /// </summary>
        public CoronalHoleAnalysis()
        {
            InitializeComponent();
            // Puts the chart below the other children of its panel in z-order.
            Panel.SetZIndex(ct1, -1);

            // The date picker is set to today after InitData has run, so it shows today even when
            // InitTime chose the previous day before 8 o'clock.
            InitData();
            //查询日期默认值为当天日期
            Dp_Curr.SelectedDate = DateTime.Now;

            //往前一个周期事件
            btn_left.Click += btn_left_Click;

            //往后一个周期事件
            btn_right.Click += new RoutedEventHandler(btn_right_Click);

            //当前时间事件
            btn_now.Click += btn_now_Click;
        }
        /// <summary>
        /// 当前时间按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_now_Click(object sender, RoutedEventArgs e)
        {
            //判断是否超过早上8点
            if (Int32.Parse(DateTime.Now.ToString("yyyyMMddHHmmss").Substring(8, 2)) < 8)
            {
                // Characters 8–9 of the yyyyMMddHHmmss string are the hour, so at 07:30 the test
                // sees 7 and the view uses yesterday; from 08:00 on it uses today.
                dtCurrent = DateTime.Now.AddDays(-1);
                Dp_Curr.SelectedDate = DateTime.Now.AddDays(-1);
            }
            else
            {
                dtCurrent = DateTime.Now;
                // After 8 o'clock the picker update is queued on the dispatcher rather than set at
                // once; dtCurrent is already set, so the reload below does not depend on it.
                Dp_Curr.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Dp_Curr.SelectedDate = DateTime.Now;
                }));
            }

            // Loads the four periods for the chosen day, then redraws; if the load fails, the
            // chart is redrawn from the arrays already held.
            getPeriodDate(dtCurrent.ToString("yyyyMMdd"));

            InitChartData();
        }
        /// <summary>
        /// 往后一个周期按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_right_Click(object sender, RoutedEventArgs e)
        {
            // Before the first successful load the arrays hold nulls, so the button does nothing.
            if (carrEndDate[3] == null)
            {
                return;
            }
            dtCurrent = (Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[3]))).AddDays(1);
            // The day after the fourth period's end is the anchor; getPeriodDate adds another 28
            // days before it queries the remote source.
            DateTime nextStart = (Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[3])));
            nextStart = nextStart.AddDays(1);
            getPeriodDate(nextStart.ToString("yyyyMMdd"));
            // Read after getPeriodDate, so dtCurrent becomes the fourth end date of the newly
            // loaded set, or of the old set when the load failed; this replaces the value assigned
            // above.
            dtCurrent = Convert.ToDateTime(Util.StringOperate.ToDateTime(carrEndDate[3]));

            InitChartData();
        }
        /// <summary>
        /// 往前一个周期按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btn_left_Click(object sender, RoutedEventArgs e)
        {
            // Guards on the third end date, which stays null until a period list has loaded.
            if (carrEndDate[2] == null)
            {
                return;
            }
            dtCurrent = Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[2]));

            // The anchor is the day before the third period's end; with the 28 days getPeriodDate
            // adds, the query date becomes 27 days after that end date.
            DateTime prevStart = (Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[2])));
            prevStart = prevStart.AddDays(-1);
            getPeriodDate(prevStart.ToString("yyyyMMdd"));

            InitChartData();
        }
        /// <summary>
        /// 通过当前日期navigate查询
        /// </summary>
        /// <param name="dateTime">当前日期时间</param>
        void getPeriodDate(string dateTime)
        {
            //往后推28天
            dateTime = DateTime.ParseExact(dateTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture).AddDays(28).ToString("yyyyMMdd");

            // On any parse or remote failure an error is shown and the three arrays keep the
            // values they held before.
            string[] startDate = new string[4];
            string[] endDate = new string[4];
            string[] no = new string[4];
            try
            {
                // Each returned entry is split at ';' into a yyyyMMdd date and a number; the
                // second argument is passed through unchanged.
                string[] carr = RemoteData.GetKlind(dateTime, "5");
                int num = 0;
                for (int i = 0; i < carr.Length; i++)
                {
                    string[] carrTemp = carr[i].Split(';');
                    // The first four entries supply the start dates and numbers of the four
                    // periods.
                    if (i < 4)
                    {
                        startDate[i] = carrTemp[0];
                        no[i] = carrTemp[1];
                    }

                    // Each later entry closes the period before it: its date minus one day is that
                    // period's end, so entries 1 to 4 fill end dates 0 to 3. For example, entry 1
                    // dated 20240128 sets end date 0 to 20240127.
                    if (i > 0 && num < 4)
                    {
                        string av = carrTemp[0];
                        DateTime dsf = new DateTime(Int32.Parse(av.Substring(0, 4)), Int32.Parse(av.Substring(4, 2)), Int32.Parse(av.Substring(6, 2)), 0, 0, 0);
                        dsf = dsf.AddDays(-1);
                        endDate[num] = dsf.ToString("yyyyMMdd");
                        num++;
                    }
                }
                // Fewer than five entries leave an end date unset; this is raised as an error, so
                // the old arrays stay in place.
                if (num < 4)
                {
                    throw new FormatException("Not enough rotation periods returned.");
                }
                // The three arrays are replaced together only after every slot is filled, which
                // keeps start, end and number aligned by index.
                carrStartDate = startDate;
                carrEndDate = endDate;
                carrNo = no;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to load rotation periods: " + ex.Message);
            }
        }
        #endregion

        #region
        /// 获得开始时间包含指定字符的所有元素
        private string[] GetStarTimeArray(string[] ArrayTemp, string strFlag)
        {
            string[] strarr = null;

            List<string> list = new List<string>();
            // Keeps, in their original order, the entries that begin with strFlag, and returns an
            // empty array when none match; the match is a prefix test only.
            foreach (string s in ArrayTemp)
            {
                if (s.StartsWith(strFlag))
                {
                    list.Add(s);
                }
            }
            strarr = list.ToArray();
            return strarr;
        }
        #endregion

        #region 
        /// <summary>
        /// 绑定数据
        /// </summary>
        private void InitChartData()
        {
            // Without a loaded period list there is nothing to query, so the chart keeps what it
            // already showed.
            if (carrEndDate[3] == null)
            {
                return;
            }
            // This list is never filled, so every SetData call gets an empty fourth argument.
            List<Double> listdblArar = new List<Double>();
            listdblArar.Clear();
            // Both start at 0, and one maximum is gathered across all four periods so that every
            // area gets the same Y range.
            double minValue = 0d, maxValue = 0d;

            // Variable suffixes do not match array slots: Bf1/Bt1 use slot 2, Bf2/Bt2 slot 1,
            // Bf3/Bt3 slot 0 and Bf4/Bt4 slot 3. Later code keeps this mapping, so slot 0 is drawn
            // in Area1, slot 1 in Area2, slot 2 in Area3 and slot 3 in Area4.
            string[] carrChartBf1 = RemoteData.GetKlindDataAp(carrStartDate[2], carrEndDate[2], "chart");//AP 指数
            string[] carrChartBt1 = RemoteData.GetKlindDataAp(carrStartDate[2], carrEndDate[2], "Compare"); //KP 指数


            string[] carrChartBf2 = RemoteData.GetKlindDataAp(carrStartDate[1], carrEndDate[1], "chart");//AP 指数
            string[] carrChartBt2 = RemoteData.GetKlindDataAp(carrStartDate[1], carrEndDate[1], "Compare"); //KP 指数

            string[] carrChartBf3 = RemoteData.GetKlindDataAp(carrStartDate[0], carrEndDate[0], "chart");//AP 指数
            string[] carrChartBt3 = RemoteData.GetKlindDataAp(carrStartDate[0], carrEndDate[0], "Compare"); //KP 指数

            string[] carrChartBf4 = RemoteData.GetKlindDataAp(carrStartDate[3], carrEndDate[3], "chart");//AP 指数
            string[] carrChartBt4 = RemoteData.GetKlindDataAp(carrStartDate[3], carrEndDate[3], "Compare"); //KP 指数

            // When no period returned any points, the period arrays are reloaded from dtRecord,
            // the last date that produced data, and the chart is left unchanged; the navigation
            // buttons then move from that date instead of the empty one.
            if (carrChartBf3.Length == 0 && carrChartBf2.Length == 0 && carrChartBf1.Length == 0 && carrChartBf4.Length == 0)
            {
                getPeriodDate(dtRecord.ToString("yyyyMMdd"));
                return;
            }

            List<string> xbuilder3 = new List<string>();
            List<double> ybuilder3 = new List<double>();

            List<string> ls3 = new List<string>();

            // Reached only when at least one period has data, so dtRecord follows dtCurrent; the
            // same assignment is repeated before each later block.
            dtRecord = dtCurrent;

            // An empty period still gets one NaN point at its start date, so the series is not
            // empty even though it draws no value.
            if (carrChartBf3.Length == 0)
            {
                xbuilder3.Add(Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[0])).ToString("yyyy-MM-dd"));
                ybuilder3.Add(Double.NaN);
            }

            for (int i = 0; i < carrChartBf3.Length; i++)
            {
                // Each chart entry has the form date;value. The Compare entries that begin with
                // the same date supply the tooltip text after their last ';', each followed by a
                // space. For example, for date 20240105 the entries 20240105;00;2 and
                // 20240105;03;3 give "2 3 ".
                string[] arrTemp = carrChartBf3[i].Split(';');
                string[] arrStar = GetStarTimeArray(carrChartBt3, arrTemp[0]);
                string strkp = "";
                foreach (string s in arrStar)
                {
                    strkp = strkp + s.Substring(s.LastIndexOf(';') + 1) + " ";;
                };

                // Values below -100 become NaN, so the point is not drawn and its tooltip is null.
                if (Double.Parse(arrTemp[1].ToString()) < -100)
                {
                    // Every point is placed at 12:00 on its date, in yyyy-MM-dd HH:mm:ss form.
                    xbuilder3.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder3.Add(Double.NaN);

                    ls3.Add(null);
                }
                else if (Double.Parse(arrTemp[1].ToString()) == 0)
                {
                    // A zero is plotted at 0.2 instead of 0, while the tooltip keeps the value
                    // text as received.
                    xbuilder3.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder3.Add(0.2);

                    ls3.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
                else
                {
                    xbuilder3.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    // Only values in this branch, neither below -100 nor zero, count toward the
                    // shared maximum.
                    ybuilder3.Add(Double.Parse(arrTemp[1].ToString()));

                    //=================================
                    if (minValue > Double.Parse(arrTemp[1].ToString()))
                    {
                        minValue = Double.Parse(arrTemp[1].ToString());
                    }
                    if (maxValue < Double.Parse(arrTemp[1].ToString()))
                    {
                        maxValue = Double.Parse(arrTemp[1].ToString());
                    }
                    ls3.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
            }
            //=======================
            List<string> xbuilder2 = new List<string>();
            List<double> ybuilder2 = new List<double>();

            List<string> ls2 = new List<string>();

            dtRecord = dtCurrent;

            // Same steps as the block above, for slot 1, which feeds Area2.
            if (carrChartBf2.Length == 0)
            {
                xbuilder2.Add(Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[1])).ToString("yyyy-MM-dd"));
                ybuilder2.Add(Double.NaN);
            }

            for (int i = 0; i < carrChartBf2.Length; i++)
            {
                string[] arrTemp = carrChartBf2[i].Split(';');
                string[] arrStar = GetStarTimeArray(carrChartBt2, arrTemp[0]);
                string strkp = "";
                foreach (string s in arrStar)
                {
                    strkp = strkp + s.Substring(s.LastIndexOf(';') + 1) + " "; ;
                };

                if (Double.Parse(arrTemp[1].ToString()) < -100)
                {
                    xbuilder2.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder2.Add(Double.NaN);

                    ls2.Add(null);
                }
                else if (Double.Parse(arrTemp[1].ToString()) == 0)
                {
                    xbuilder2.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder2.Add(0.2);

                    ls2.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
                else
                {
                    xbuilder2.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder2.Add(Double.Parse(arrTemp[1].ToString()));

                    //=================================
                    if (minValue > Double.Parse(arrTemp[1].ToString()))
                    {
                        minValue = Double.Parse(arrTemp[1].ToString());
                    }
                    if (maxValue < Double.Parse(arrTemp[1].ToString()))
                    {
                        maxValue = Double.Parse(arrTemp[1].ToString());
                    }
                    ls2.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
            }
            //=======================
            List<string> xbuilder1 = new List<string>();
            List<double> ybuilder1 = new List<double>();

            List<string> ls1 = new List<string>();

            dtRecord = dtCurrent;

            // Same steps, for slot 2, which feeds Area3.
            if (carrChartBf1.Length == 0)
            {
                xbuilder1.Add(Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[2])).ToString("yyyy-MM-dd"));
                ybuilder1.Add(Double.NaN);

            }
            for (int i = 0; i < carrChartBf1.Length; i++)
            {
                string[] arrTemp = carrChartBf1[i].Split(';');
                string[] arrStar = GetStarTimeArray(carrChartBt1, arrTemp[0]);
                string strkp = "";
                foreach (string s in arrStar)
                {
                    strkp = strkp + s.Substring(s.LastIndexOf(';') + 1) + " ";
                };

                if (Double.Parse(arrTemp[1].ToString()) < -100)
                {
                    xbuilder1.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder1.Add(Double.NaN);
                    ls1.Add(null);
                }
                else if (Double.Parse(arrTemp[1].ToString()) == 0)
                {
                    xbuilder1.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder1.Add(0.2);

                    ls1.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
                else
                {
                    xbuilder1.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder1.Add(Double.Parse(arrTemp[1].ToString()));

                    //=================================
                    if (minValue > Double.Parse(arrTemp[1].ToString()))
                    {
                        minValue = Double.Parse(arrTemp[1].ToString());
                    }
                    if (maxValue < Double.Parse(arrTemp[1].ToString()))
                    {
                        maxValue = Double.Parse(arrTemp[1].ToString());
                    }
                    ls1.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
            }
            //=======================
            List<string> xbuilder4 = new List<string>();
            List<double> ybuilder4 = new List<double>();

            List<string> ls4 = new List<string>();

            dtRecord = dtCurrent;

            // Same steps, for slot 3, which feeds Area4.
            if (carrChartBf4.Length == 0)
            {
                xbuilder4.Add(Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[3])).ToString("yyyy-MM-dd"));
                ybuilder4.Add(Double.NaN);
            }

            for (int i = 0; i < carrChartBf4.Length; i++)
            {
                string[] arrTemp = carrChartBf4[i].Split(';');
                string[] arrStar = GetStarTimeArray(carrChartBt4, arrTemp[0]);
                string strkp = "";
                foreach (string s in arrStar)
                {
                    strkp = strkp + s.Substring(s.LastIndexOf(';') + 1) + " ";
                };

                if (Double.Parse(arrTemp[1].ToString()) < -100)
                {
                    xbuilder4.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder4.Add(Double.NaN);

                    ls4.Add(null);
                }
                else if (Double.Parse(arrTemp[1].ToString()) == 0)
                {
                    xbuilder4.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder4.Add(0.2);

                    ls4.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
                else
                {
                    xbuilder4.Add(new DateTime(Int32.Parse(arrTemp[0].ToString().Substring(0, 4)), Int32.Parse(arrTemp[0].ToString().Substring(4, 2)), Int32.Parse(arrTemp[0].ToString().Substring(6, 2))).AddHours(12).ToString("yyyy-MM-dd HH:mm:ss"));
                    ybuilder4.Add(Double.Parse(arrTemp[1].ToString()));

                    //=================================
                    if (minValue > Double.Parse(arrTemp[1].ToString()))
                    {
                        minValue = Double.Parse(arrTemp[1].ToString());
                    }
                    if (maxValue < Double.Parse(arrTemp[1].ToString()))
                    {
                        maxValue = Double.Parse(arrTemp[1].ToString());
                    }
                    ls4.Add("Date:" + arrTemp[0].ToString() + "\nAP:" + arrTemp[1].ToString() + "\nKP:" + strkp);
                }
            }
            // Rounds the maximum to an integer, then up to the next multiple of 20 above it: 47.6
            // becomes 48 and then 60, and exactly 80 becomes 100, so the top is never equal to the
            // rounded maximum.
            maxValue = (Convert.ToInt32(maxValue) / 20 + 1) * 20;

            // The Y axis reaches at least 60, even when all values are small, zero, missing or
            // below -100.
            if (maxValue < 60)
            {
                maxValue = 60;
            }
            // TimeSpan text begins with the day count, e.g. "27.00:00:00", so the first two
            // characters are compared with 27 below.
            TimeSpan ts3 = Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[0])) - Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[0]));

            // Every area gets the Y range from 0 to the shared maximum.
            ct1.SetRange("Area1", "Y_LEFT", "0", maxValue.ToString());
            ct1.SetData("Series1", xbuilder3, ybuilder3, listdblArar);
            ct1.SetToopTip("Series1", ls3);
            // When the period spans 27 days, the X axis ends one day after the end date; for any
            // other span it ends two days after.
            if (Double.Parse(ts3.ToString().Substring(0, 2)) == 27)
            {
                ct1.SetRange("Area1", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[0])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[0])).AddDays(1).ToString("yyyy-MM-dd"));
            }
            else
            {
                ct1.SetRange("Area1", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[0])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[0])).AddDays(2).ToString("yyyy-MM-dd"));
            }
            // The top axis label is "CR" followed by that period's number.
            ct1.SetAxisNote("X_TOP", "Area1", "CR" + carrNo[0]);
            //=======================
            TimeSpan ts2 = Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[1])) - Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[1]));

            ct1.SetRange("Area2", "Y_LEFT", "0", maxValue.ToString());
            ct1.SetData("Series2", xbuilder2, ybuilder2, listdblArar);
            ct1.SetToopTip("Series2", ls2);
            if (Double.Parse(ts2.ToString().Substring(0, 2)) == 27)
            {
                ct1.SetRange("Area2", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[1])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[1])).AddDays(1).ToString("yyyy-MM-dd"));
            }
            else
            {
                ct1.SetRange("Area2", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[1])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[1])).AddDays(2).ToString("yyyy-MM-dd"));
            }
            ct1.SetAxisNote("X_TOP", "Area2", "CR" + carrNo[1]);
            //=======================
            TimeSpan ts1 = Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[2])) - Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[2]));

            ct1.SetRange("Area3", "Y_LEFT", "0", maxValue.ToString());
            ct1.SetData("Series3", xbuilder1, ybuilder1, listdblArar);
            ct1.SetToopTip("Series3", ls1);
            if (Double.Parse(ts1.ToString().Substring(0, 2)) == 27)
            {
                ct1.SetRange("Area3", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[2])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[2])).AddDays(1).ToString("yyyy-MM-dd"));
            }
            else
            {
                ct1.SetRange("Area3", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[2])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[2])).AddDays(2).ToString("yyyy-MM-dd"));
            }
            ct1.SetAxisNote("X_TOP", "Area3", "CR" + carrNo[2]);

            //=======================
            TimeSpan ts4 = Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[3])) - Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[3]));

            ct1.SetRange("Area4", "Y_LEFT", "0", maxValue.ToString());
            ct1.SetData("Series4", xbuilder4, ybuilder4, listdblArar);
            ct1.SetToopTip("Series4", ls4);
            if (Double.Parse(ts4.ToString().Substring(0, 2)) == 27)
            {
                ct1.SetRange("Area4", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[3])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[3])).AddDays(1).ToString("yyyy-MM-dd"));
            }
            else
            {
                ct1.SetRange("Area4", "X_BOTTOM", Convert.ToDateTime(StringOperate.ToDateTime(carrStartDate[3])).ToString("yyyy-MM-dd"),
                Convert.ToDateTime(StringOperate.ToDateTime(carrEndDate[3])).AddDays(2).ToString("yyyy-MM-dd"));
            }
            ct1.SetAxisNote("X_TOP", "Area4", "CR" + carrNo[3]);
        }
        /// <summary>
        /// 初始化时间
        /// </summary>
        public void InitTime()
        {
            // Same 8 o'clock rule as the now button, but this also sets dtRecord, so the
            // empty-data fallback in InitChartData has a date from the start. It loads the periods
            // but does not redraw.
            if (Int32.Parse(DateTime.Now.ToString("yyyyMMddHHmmss").Substring(8, 2)) < 8)
            {
                dtCurrent = DateTime.Now.AddDays(-1);
                Dp_Curr.SelectedDate = DateTime.Now.AddDays(-1);
            }
            else
            {
                dtCurrent = DateTime.Now;
                Dp_Curr.Dispatcher.BeginInvoke(new Action(() =>
                {
                    Dp_Curr.SelectedDate = DateTime.Now;
                }));
            }
            dtRecord = dtCurrent;
            getPeriodDate(dtCurrent.ToString("yyyyMMdd"));
        }
        /// <summary>
        /// 初始化图形
        /// </summary>
        private void InitChart()
        {
            // 1、加载xml配置文件
            XDocument xd = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\xml\\cha.xml");
            // Load reads cha.xml from the xml folder under the application base directory; Element
            // returns the root only if it is named Chart.
            ct1.ChartXml = xd.Element("Chart");
            ct1.CreateByXml();
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // The order matters: the chart must exist before data is set, and InitTime must fill
            // the period arrays before InitChartData reads them.
            InitChart();
            InitTime();
            InitChartData();
        }
        #endregion

        #region 事件

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove lets the window be moved by dragging this border, and it is called only
                // while the left button is down.
                this.DragMove();
            }
        }
        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hides rather than closes, so the same window and its loaded periods can be shown
            // again.
            this.Hide();
        }

        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            // Shows a hand cursor over the close element; the leave handler restores the arrow.
            this.Cursor = Cursors.Hand;
        }

        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 查询事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void queryBtn_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens if no date is picked.
            if (!Dp_Curr.SelectedDate.HasValue)
            {
                return;
            }
            // The picked date is used as is, without the 8 o'clock rule that the now button
            // applies, and dtCurrent is not changed here.
            getPeriodDate(Dp_Curr.SelectedDate.Value.ToString("yyyyMMdd"));
            InitChartData();
        }

        /// <summary>
        /// 显示进度条
        /// </summary>
        private void ShowPrograssBar()
        {
            // Both visibility changes are queued on the window's dispatcher, so they run on the UI
            // thread whichever thread asks for them.
            this.Dispatcher.BeginInvoke((Action)delegate ()
            {
                this.gd_Chart.Visibility = Visibility.Collapsed;
                this.gd_Loading.Visibility = Visibility.Visible;
            });
        }
        /// <summary>
        /// 关闭进度条
        /// </summary>
        private void HiddenPrograssBar()
        {
            this.Dispatcher.BeginInvoke((Action)delegate ()
            {
                this.gd_Chart.Visibility = Visibility.Visible;
                this.gd_Loading.Visibility = Visibility.Collapsed;
            });
        }
        /// <summary>
        /// 置于顶层
        /// </summary>
        /// <param name="element"></param>
        public void BringToFront(Grid element)
        {
            // A null element, or one whose parent is not a Grid, is left unchanged.
            if (element == null)
                return;

            var panel = element.Parent as Grid;

            if (panel == null)
                return;

            // Raises the element one above the highest ZIndex among its siblings; there must be at
            // least one sibling, because Max throws on an empty sequence.
            var maxZ = panel.Children.OfType<UIElement>()
              .Where(x => x != element)
              .Select(x => Panel.GetZIndex(x))
              .Max();

            Panel.SetZIndex(element, maxZ + 1);
        }
        #endregion
    }
}
