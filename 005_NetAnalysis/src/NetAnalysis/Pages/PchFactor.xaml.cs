/*
 * Shows a draggable window with one image and a three-area chart: PCH per day, bulkspeed per hour
 * and KP per three-hour slot, for dates ending at the date picker's value. dtEnd and dtStart, two
 * days earlier, are the shared state. InitTime, the step buttons, btn_now and queryBtn set them,
 * then Query reloads the image and all three series from RemoteData and resets the x ranges. Areas
 * 1 and 2 reach 27 days before dtStart, while Area 3 starts at dtStart. The flag field makes the
 * first image lookup span 270 days and every later one span a single day.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Util;
using Remote;
using System.Windows.Threading;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// PchFactor.xaml 的交互逻辑
    /// </summary>
    public partial class PchFactor : Window
    {
        //图片网址
       private string path = "/NetAnalysis;component/Images/Pch.jpg";
       //页面初始时间
       public DateTime dtCurrent = System.DateTime.Now;
       //开始时间
       public DateTime dtStart = System.DateTime.Now;
       //结束时间
       public DateTime dtEnd = System.DateTime.Now;
       //日期改变时加载图片的
       private bool flag = false;
        //每次图片更新时替换的图片
       private Image img = new Image(); 

        /// <summary>
        /// Wires the navigation buttons, then loads the first view through InitPage, so the window
        /// opens already showing data.
        /// </summary>
        public PchFactor()
        {
            InitializeComponent();
            // Each step button moves the picker date through QueryPreNext and then reloads through
            // Query; only the step size differs (1, 7 or 27 days).
            this.Bt_PreDay.Click += new RoutedEventHandler(Bt_PreDay_Click);
            this.Bt_NextDay.Click += new RoutedEventHandler(Bt_NextDay_Click);
            this.Bt_PreWeek.Click += new RoutedEventHandler(Bt_PreWeek_Click);
            this.Bt_NextWeek.Click += new RoutedEventHandler(Bt_NextWeek_Click);
            this.Bt_PreSolar.Click += new RoutedEventHandler(Bt_PreSolar_Click);
            this.Bt_NextSolar1.Click += new RoutedEventHandler(Bt_NextSolar1_Click);

            this.btn_now.Click += new RoutedEventHandler(btn_now_Click); 

            // Runs after InitializeComponent because InitTime writes to Dp_End and InitChart
            // builds ct1, both of which must already exist.
            InitPage();
        }

        //跳转到当前时间函数
        void btn_now_Click(object sender, RoutedEventArgs e)
        { 
           
            // Characters 8–9 of "yyyyMMddHHmmss" are the hour, so before 08:00 the view ends on
            // yesterday. For example, at 07:30 on day D, dtEnd becomes D-1 and dtStart D-3.
            if (Int32.Parse(System.DateTime.Now.ToString("yyyyMMddHHmmss").Substring(8, 2)) < 8)
            {
                this.dtCurrent = System.DateTime.Now.AddDays(-1); 
                this.dtEnd = System.DateTime.Now.AddDays(-1);               
                Dp_End.SelectedDate = System.DateTime.Now.AddDays(-1);
            }
            else 
            {
                this.dtCurrent = System.DateTime.Now;
                this.dtEnd = System.DateTime.Now;
                Dp_End.SelectedDate = System.DateTime.Now;
            }

            // Keeps the three-day window used everywhere else: dtStart is always two days before
            // dtEnd.
            this.dtStart = this.dtEnd.AddDays(-2);

           Query();
        }

        #region 上下更新图片函数
        //下一个
        void Bt_NextSolar1_Click(object sender, RoutedEventArgs e)
        {
            // Moves the end date forward 27 days; the Pre button mirrors this with -27.
            QueryPreNext(27);
            Query();
        }

        //上一个
        void Bt_PreSolar_Click(object sender, RoutedEventArgs e)
        {
            QueryPreNext(-27);
            Query();
        }

        //下一个
        void Bt_NextWeek_Click(object sender, RoutedEventArgs e)
        {
            QueryPreNext(7);
            Query();
        }

        //上一个
        void Bt_PreWeek_Click(object sender, RoutedEventArgs e)
        {
            QueryPreNext(-7);
            Query();
        }

        //下一个
        void Bt_NextDay_Click(object sender, RoutedEventArgs e)
        {
            QueryPreNext(1);
            Query(); 
        }

        //上一个
        void Bt_PreDay_Click(object sender, RoutedEventArgs e)
        {
            QueryPreNext(-1);
            Query(); 
        }
        
        //初始化
        private void InitPage()
        {
            //初始化时间，
            InitTime();
            //初始化图表
            InitChart(); 
    
            // The tag is set to black before the first image load, and Query repeats this on every
            // reload.
            image1.Tag = Color.FromRgb(0, 0, 0);
            InitImageDate(); 
            InitChartDate();
        }  
        #endregion
        
        //查询
        private void Query()
        {
            // Once set, InitImageDate requests only the last day of images instead of the 270-day
            // span used on the first load.
            flag = true;
            //设置图片和图表数据
            image1.Tag = Color.FromRgb(0, 0, 0);
            InitImageDate(); 
            InitChartDate();
            // With dtEnd on day D, Areas 1 and 2 span D-29 to D+1 and Area 3 spans D-2 to D+1,
            // matching the date ranges InitChartDate requests.
            ct1.SetRange("Area1", "X_BOTTOM", dtStart.AddDays(-27).ToString("yyyy-MM-dd"), dtEnd.AddDays(1).ToString("yyyy-MM-dd"));
            ct1.SetRange("Area2", "X_BOTTOM", dtStart.AddDays(-27).ToString("yyyy-MM-dd"), dtEnd.AddDays(1).ToString("yyyy-MM-dd"));
            ct1.SetRange("Area3", "X_BOTTOM", dtStart.ToString("yyyy-MM-dd"), dtEnd.AddDays(1).ToString("yyyy-MM-dd"));

        }

        //日志
        public void Writelog()
        {
            // Appends one line to a fixed file: the current time followed by its millisecond part.
            // The writer is opened in append mode and closed after each write.
            StreamWriter sw = new StreamWriter("D:\\logly.txt", true, Encoding.UTF8);
            sw.WriteLine(DateTime.Now.ToString() + DateTime.Now.Millisecond.ToString());
            sw.Close();

        }


        //更新时间函数
        private void QueryPreNext(int step)
        { 
            // The step is applied to the date shown in the picker, or to dtEnd when the picker is
            // empty, and dtStart and dtEnd are taken from the stepped date.
            this.dtCurrent = Dp_End.SelectedDate ?? this.dtEnd;
            // For example, a picker on day D with step -7 gives dtCurrent D-7, dtStart D-9 and
            // dtEnd D-7.
            this.dtCurrent = this.dtCurrent.AddDays(step);
            this.dtStart = this.dtCurrent.AddDays(-2);
            this.dtEnd = this.dtCurrent;
            
             // Writing the stepped date back to the picker makes the next step, or queryBtn, start
             // from it.
             Dp_End.SelectedDate = this.dtCurrent;  
            
        }

        //初始化图表
        private void InitChart()
        {
            // The chart layout comes from xml/pch.xml under the application folder and must be
            // loaded before any SetRange or SetData call on ct1. The initial ranges use dtStart
            // and dtEnd, so InitTime must run first.
            XDocument xd = XDocument.Load(AppDomain.CurrentDomain.BaseDirectory + "\\xml\\pch.xml");
            ct1.ChartXml = xd.Element("Chart");
            ct1.CreateByXml();
            ct1.SetRange("Area1", "X_BOTTOM", dtStart.AddDays(-27).ToString("yyyy-MM-dd"), dtEnd.AddDays(1).ToString("yyyy-MM-dd"));
            ct1.SetRange("Area2", "X_BOTTOM", dtStart.AddDays(-27).ToString("yyyy-MM-dd"), dtEnd.AddDays(1).ToString("yyyy-MM-dd"));
            ct1.SetRange("Area3", "X_BOTTOM", dtStart.ToString("yyyy-MM-dd"), dtEnd.AddDays(1).ToString("yyyy-MM-dd"));
        }

       
        /// <summary>
        /// Downloads the resource at the given URL synchronously and decodes the response stream
        /// into an ImageSource.
        /// </summary>
        private System.Windows.Controls.Image ImageFromWebTest(string strImagePath)
        {
            string strKiloVoltDisplayOption = strImagePath;

            //使用WebRequest 发送Web资源请求
            HttpWebRequest rqst = (HttpWebRequest)WebRequest.Create(strKiloVoltDisplayOption);

            //接收Web资源响应
            WebResponse res = rqst.GetResponse();
            //转换并存储响应的输出流
            System.Windows.Media.ImageSourceConverter isc = new System.Windows.Media.ImageSourceConverter();
            // The decoded source goes into the shared img field, so every call fills and returns
            // the same Image instance.
            img.Source = (System.Windows.Media.ImageSource)isc.ConvertFrom(res.GetResponseStream());

            return img;

        }

        //初始化图片数据
        private void InitImageDate()
        {
            string[] data;
            // On the first load, images are requested for the 270 days up to dtEnd; after any
            // Query, only for dtEnd and the day before.
            if (flag == false)
            {
                data = RemoteData.GetImageDataToPch(this.dtEnd.AddDays(-270).ToString("yyyyMMdd"), this.dtEnd.ToString("yyyyMMdd"));
            }
            else
            {
                data = RemoteData.GetImageDataToPch(this.dtEnd.AddDays(-1).ToString("yyyyMMdd"), this.dtEnd.ToString("yyyyMMdd"));
            }
            
            // Each entry is a ';'-separated record whose first field is taken as an image URI.
            // Only the first entry is used because the loop breaks after assigning it. With no
            // entries, image1 keeps its previous source.
            for (int i = 0; i < data.Length; i++)
            {
                string[] ss = data[i].Split(';');
                // A relative or absolute URI is accepted, and a new BitmapImage is always non-null
                // here, so the first record is the one shown.
                var image = new BitmapImage(new System.Uri(ss[0],UriKind.RelativeOrAbsolute));
                if (image != null)
                {
                    Thread.Sleep(20);
                    // The source is assigned through image1's dispatcher queue rather than
                    // directly in this call.
                    image1.Dispatcher.BeginInvoke(new Action(delegate
                    {
                      image1.Source = image;
                    }));
                
                    break;
                }
            }  
        }

        /// <summary>
        /// Turns a key of the form yyyyMMddHH into "yyyy-MM-dd" plus a three-hour label for the KP
        /// tooltip.
        /// </summary>
        private string StringDate(string date)
        {
            string str = "";

            // Only the hours 01, 04, …, 22 are recognised, each mapping to the three-hour window
            // that contains it. For example, hour "07" gives "06时-09时" and hour "22" gives
            // "21时-24时".
            switch (date.Substring(8, 2))
            {
                //0-3
                case "01":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 00时-03时";
                    break;
                case "04":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 03时-06时";
                    break;
                case "07":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 06时-09时";
                    break;
                case "10":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 09时-12时";
                    break;
                case "13":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 12时-15时";
                    break;
                case "16":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 15时-18时";
                    break;
                case "19":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 18时-21时";
                    break;
                case "22":
                    str = date.Substring(0, 4) + "-" + date.Substring(4, 2) + "-" + date.Substring(6, 2) + " 21时-24时";
                    break;
                // Any other hour yields an empty label, so the tooltip shows "Date:" with no date.
                default:
                    str = "";
                    break;
            }
            return str;

        }

        //初始化图表数据
        private void InitChartDate()
        {
            //获取数据
            string[] tmp1 = RemoteData.GetChartDataToPchPage(this.dtStart.AddDays(-27).ToString("yyyyMMdd"),
                this.dtEnd.AddDays(1).ToString("yyyyMMdd"), "pch");
            // bulkspeed is fetched over the same 27-days-earlier span as PCH, while kp is fetched
            // only from dtStart, matching Area 3's narrower x range.
            string[] tmp2 = RemoteData.GetChartDataToPchPage(this.dtStart.AddDays(-27).ToString("yyyyMMdd"),
                this.dtEnd.AddDays(1).ToString("yyyyMMdd"), "bulkspeed");
            string[] tmp3 = RemoteData.GetChartDataToPchPage(this.dtStart.ToString("yyyyMMdd"),
                this.dtEnd.AddDays(1).ToString("yyyyMMdd"), "kp");

            #region 生成数据集
            // Each RemoteData record is "key;value". The key goes in the first column and the
            // value in the second, both as text.
            DataTable tableDay = new DataTable();
            tableDay.Columns.Add("DAY");
            tableDay.Columns.Add("PCH");
            DataTable tableHHMM = new DataTable();
            tableHHMM.Columns.Add("DAY_HHMM");
            tableHHMM.Columns.Add("BULKSPEED");
            DataTable tableHH = new DataTable();
            tableHH.Columns.Add("DAY_HH");
            tableHH.Columns.Add("KP");

            // Each loop reads only the first two fields of a record, so a record without a ';'
            // makes ss[1] throw.
            for (int i = 0; i < tmp1.Length; i++)
            {
                string[] ss = tmp1[i].Split(';');
                DataRow dr = tableDay.NewRow();
                dr["DAY"] = ss[0].ToString();
                dr["PCH"] = ss[1].ToString();
                tableDay.Rows.Add(dr);
            }
            for (int i = 0; i < tmp2.Length; i++)
            {
                string[] ss = tmp2[i].Split(';');
                DataRow dr = tableHHMM.NewRow();
                dr["DAY_HHMM"] = ss[0].ToString();
                dr["BULKSPEED"] = ss[1].ToString();
                tableHHMM.Rows.Add(dr);
            }
            for (int i = 0; i < tmp3.Length; i++)
            {
                string[] ss = tmp3[i].Split(';');
                DataRow dr = tableHH.NewRow();
                dr["DAY_HH"] = ss[0].ToString();
                dr["KP"] = ss[1].ToString();
                tableHH.Rows.Add(dr);
            }
            #endregion

            if (tableDay == null || tableHHMM == null || tableHH == null)
            {
                Other.Msg("数据库连接错误！",30);
                return;
            }

            #region 补充数据
            // The Repair calls use step and key format together: 3 hours with "yyyyMMddHH" for KP
            // from dtStart, 24 hours with "yyyyMMdd" for PCH, and 1 hour with "yyyyMMddHHmm" for
            // bulkspeed, the last two from dtStart-27. The loops below parse these keys back into
            // times.
            Hashtable htHH = new Hashtable();
            htHH = Common.RepairNull.Repair(this.dtStart, this.dtEnd.AddDays(1),
                new TimeSpan(3, 0, 0), tableHH, "yyyyMMddHH", 1, 0, 0);
            Hashtable htDay = new Hashtable();
            htDay = Common.RepairNull.Repair(this.dtStart.AddDays(-27), this.dtEnd.AddDays(1),
                new TimeSpan(24, 0, 0), tableDay, "yyyyMMdd", 0, 0, 0);
            Hashtable htHHMM = new Hashtable();
            htHHMM = Common.RepairNull.Repair(this.dtStart.AddDays(-27), this.dtEnd.AddDays(1),
               new TimeSpan(1, 0, 0), tableHHMM, "yyyyMMddHHmm", 0, 0, 0);
            #endregion

            List<double> datadata1 = new List<double>();
            List<double> datadata2 = new List<double>();
            List<double> datadata4 = new List<double>();

            List<string> xaxis1 = new List<string>();
            List<string> xaxis2 = new List<string>();
            List<string> xaxis4 = new List<string>();
            List<string> tooltips3 = new List<string>();

            // With no KP rows, a NaN point is placed at dtStart first, so Series3 still has an x
            // value.
            if (tableHH.Rows.Count == 0)
            {
                xaxis4.Add(this.dtStart.ToString("yyyy-MM-dd"));
                datadata4.Add(double.NaN);
            }

            // These are floor values for the y axes. max1 and max2 only grow when the data exceeds
            // them; max3 is the fixed lower bound of Area 2.
            double max1 = 300;
            double max2 = 750;
            double max3 = 200;

            // Keys that StringOperate.ToDateTime cannot convert are skipped entirely. Every other
            // key adds exactly one x label and one y value, which keeps the x and y lists the same
            // length.
            foreach (object keyDay in htDay.Keys)
            {
                string stringDay = keyDay as string;
                object objDay = StringOperate.ToDateTime(stringDay);
                if (objDay == null)
                {
                    continue;
                }
                xaxis1.Add(DateTime.Parse(objDay.ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                // The RepairNull.NullValue marker and any PCH value above 10000 are plotted as
                // NaN, which gives a gap, and they do not raise max1.
                if (double.Parse(htDay[keyDay].ToString()) == Common.RepairNull.NullValue || double.Parse(htDay[keyDay].ToString()) > 10000)
                {
                    datadata1.Add(double.NaN);
                    continue;
                }
                try
                {
                    datadata1.Add(double.Parse(htDay[keyDay].ToString()));
                    if (max1 < double.Parse(htDay[keyDay].ToString()))
                    {
                        max1 = double.Parse(htDay[keyDay].ToString());
                    }
                }
                catch
                {
                    datadata1.Add(double.NaN);
                    continue;
                }
            }
            foreach (object keyHHMM in htHHMM.Keys)
            {
                string stringHHMM = keyHHMM as string;
                object objHHMM = StringOperate.ToDateTime(stringHHMM);
                if (objHHMM == null)
                {
                    continue;
                }
                xaxis2.Add(DateTime.Parse(objHHMM.ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                // Both RepairNull.NullValue and -9999.9 become NaN gaps in the bulkspeed series.
                if (double.Parse(htHHMM[keyHHMM].ToString()) == Common.RepairNull.NullValue)
                {
                    datadata2.Add(double.NaN);
                    continue;
                }
                else if (double.Parse(htHHMM[keyHHMM].ToString()) == -9999.9)
                {
                    datadata2.Add(double.NaN);
                    continue;
                }
                try
                {
                    datadata2.Add(double.Parse(htHHMM[keyHHMM].ToString()));
                }
                catch
                {
                    datadata2.Add(double.NaN);
                    continue;
                }
                // max2 is updated only after a successful add, so skipped values never raise the
                // axis.
                if (max2 < double.Parse(htHHMM[keyHHMM].ToString()))
                {
                    max2 = double.Parse(htHHMM[keyHHMM].ToString());
                }
            }
            foreach (object keyHH in htHH.Keys)
            {
                string stringHH = keyHH as string;
                object objHH = StringOperate.ToDateTime(stringHH);
                if (objHH == null)
                {
                    continue;
                }
                // Each KP point is placed half an hour after its slot start. Every branch adds a
                // tooltip entry as well, so the tooltip list stays aligned with the points.
                xaxis4.Add(DateTime.Parse(objHH.ToString()).AddHours(0.5).ToString("yyyy-MM-dd HH:mm:ss"));
                if (double.Parse(htHH[keyHH].ToString()) == Common.RepairNull.NullValue)
                {
                    datadata4.Add(double.NaN);
                    tooltips3.Add(null);
                    continue;
                }
                try
                {
                    double a = double.Parse(htHH[keyHH].ToString());
                    // A KP of 0 is drawn at 0.2, while its tooltip still shows the real value 0.
                    if (a != 0)
                    {
                        datadata4.Add(a);
                        tooltips3.Add("Date:" + StringDate(stringHH) + "\nKP:" + a);
                    }
                    else
                    {
                        datadata4.Add(0.2);
                        tooltips3.Add("Date:" + StringDate(stringHH) + "\nKP:" + a);
                    }
                    
                }
                catch
                {
                    datadata4.Add(double.NaN);
                    tooltips3.Add(null);
                    continue;
                }


            }

            // Adds 20% headroom, then rounds up to a multiple of 150. For example, a largest PCH
            // of 420 gives 504, which becomes 504 - 54 + 150 = 600. With no data above 300, the
            // result is 360, which becomes 450.
            max1 = max1 * 1.2;
            max2 = max2 * 1.2;
            // Values that are already multiples of 150 are kept as they are; for example, max2's
            // floor of 750 × 1.2 = 900 stays 900.
            if ((int)max1 % 150 != 0)
            {
                max1 = (int)max1 - (int)max1 % 150 + 150;
            }
            if ((int)max2 % 150 != 0)
            {
                max2 = (int)max2 - (int)max2 % 150 + 150;
            }
            
            // Each series gets its x labels and uses the same list for both value arguments.
            // Series3 is the KP series built on the xaxis4 labels.
            ct1.SetData("Series1", xaxis1, datadata1, datadata1, null, null);
            ct1.SetData("Series2", xaxis2, datadata2, datadata2, null, null);
            ct1.SetData("Series3", xaxis4, datadata4, datadata4, null, null);
            ct1.SetToopTip("Series3", tooltips3);

            // Area 1's y axis runs from 0 to max1, and Area 2's y axis runs from max3 (200) to
            // max2.
            ct1.SetRange("Area1", "Y_LEFT", "0", max1.ToString());
            ct1.SetRange("Area2", "Y_LEFT", max3.ToString(), max2.ToString());
        }

        //初始化时间
        public void InitTime()
        {
            // Repeats btn_now's rule: before 08:00, dtEnd and the picker use yesterday; otherwise
            // today. dtStart is then set two days before dtEnd.
            if (Int32.Parse(System.DateTime.Now.ToString("yyyyMMddHHmmss").Substring(8, 2)) < 8)
            {
                this.dtCurrent = System.DateTime.Now.AddDays(-1);
                this.dtEnd = System.DateTime.Now.AddDays(-1);
                Dp_End.SelectedDate = System.DateTime.Now.AddDays(-1);
            }
            else 
            {
                this.dtCurrent = System.DateTime.Now;
                this.dtEnd = System.DateTime.Now;
                Dp_End.SelectedDate = System.DateTime.Now;
            }

            this.dtStart = this.dtEnd.AddDays(-2);
        }



        //移动函数
        //窗体移动
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only left-button presses start dragging the window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }
        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The window is hidden rather than closed, so this instance keeps its state and can be
            // shown again.
            this.Hide();
        }

        private void close_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void close_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void queryBtn_Click(object sender, RoutedEventArgs e)
        {
            // If the picker is empty, SelectedDate.Value throws an InvalidOperationException. The
            // empty catch then leaves dtStart, dtEnd and the chart unchanged.
            try
            {
                // Unlike QueryPreNext, this takes the picker date directly with no step, then
                // keeps the usual two-day gap before calling Query.
                this.dtStart = Dp_End.SelectedDate.Value.AddDays(-2);
                this.dtEnd = Dp_End.SelectedDate.Value;
                Query();
            }
            catch
            {
 
            }
        }

       
    }
}
