/*
 * Hosts one floating display window whose content is a Chart, ImgPlayer, MultiImgs or SingleImg
 * built from xml\<id>.xml and filled with data fetched for a date range. The constructor reads the
 * XML and the control type and sizes the window. Window_Loaded builds the control through
 * CreateControl, which runs the first QueryDatas. QueryDatas filters the shared config table by
 * CHARTID, turns rows into DataConfig objects and starts delegates on the thread pool. Those
 * workers call RemoteData and pass results through the Dispatcher to a WaitCompleted method, which
 * fills the control, restores the menus and clears _isFirstTime.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Microsoft.Windows.Controls;
using NetAnalysis.Common;
using NetAnalysis.DefinedControl;
using Remote;
using Util;
using WpfControls;

namespace NetAnalysis.Pages.UserDefined
{
    /// <summary>
    /// ChildWndTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class ChildWndTemplate : Window
    {
        /// <summary>
        /// Owning page. btnClose_Click clears that page's cwtActiveWnd and disables its spControl
        /// before dropping this reference.
        /// </summary>
        private UserDefinedPage udpParent;

        /// <summary>
        /// Start and end dates in yyyy-MM-dd. They default to two days ago and today. Each chart
        /// load in QueryDatas overwrites them once per config row, so after a multi-row load they
        /// hold the last row's values.
        /// </summary>
        public string globalStartDate = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");
        public string globarEndDate = DateTime.Now.ToString("yyyy-MM-dd");
        /// <summary>
        /// Type string from the constructor. Any value other than "chart" makes the window
        /// transparent with grip resizing. A null value throws at the first Equals call.
        /// </summary>
        public string strType = null;
        /// <summary>
        /// Chart found inside imgGrid. QueryDatas fetches it again after rebuilding the chart, and
        /// Window_MouseUp resizes it.
        /// </summary>
        public Chart ch = null;


        /// <summary>
        /// Chart id. It picks the XML file under xml\, filters dataconfig by CHARTID, names the
        /// ImageDatas subfolder, and switches id-specific date windows and y-axis rules.
        /// </summary>
        public int _id;
        /// <summary>
        /// Executable folder with a trailing backslash. It is set only by QueryDatas, and
        /// WaitCompletedC reads it when it calls SetData.
        /// </summary>
        public string programPath;
        // 窗体标题
        private string _wTitle;
        // 窗体初始位置大小
        private Rect _wRc;
        // 控件类型
        public ControlTypes _ct;

        //窗口缺省尺寸
        private Rect chartDefault = new Rect(410, 200, 530, 300);
        /// <summary>
        /// Fallback rectangles (left, top, width, height) that AdjustPosAndSize uses when the
        /// requested width or height is 200 or less.
        /// </summary>
        private Rect movieDefault = new Rect(410, 200, 400, 479);
        private Rect MultiDefault = new Rect(400, 200, 840, 260);
        private Rect SingleDefault = new Rect(815, 200, 330, 380);
        
        /// <summary>
        /// Stays true until a completion handler runs. While it is true, QueryDatas ignores its
        /// start/end arguments and asks ChartData.GetStartAndEnd for each config row's range. The
        /// singleimg path does not clear it.
        /// </summary>
        private bool _isFirstTime;

        /// <summary>
        /// Root element text of the layout XML. GetControlInfo first loads it from
        /// xml\&lt;id&gt;.xml. Chart queries may replace it with the &lt;id&gt;xian.xml root when
        /// that file exists, and later rebuilds parse whatever it holds.
        /// </summary>
        private string _xml;
        /// <summary>
        /// Set to false when a chart load starts, which blocks DragMove in BG_MouseLeftButtonDown.
        /// BackWorkCompletingC sets it back to true, and with several series the first finished
        /// callback already re-enables dragging.
        /// </summary>
        private bool dragflag = true;

        private System.Xml.Linq.XElement _styleXml;
        /// <summary>
        /// Menu item from the parent. Loads disable it, and the WaitCompleted methods re-enable it
        /// through their menu1 argument.
        /// </summary>
        private MenuItem menu = null;
        /// <summary>
        /// Integer y-axis bounds that WaitCompletedC computes and passes to SetRange. They are
        /// fields, so a value survives from one call to the next.
        /// </summary>
        private int min = 0;
        private int max = 0;
        /// <summary>
        /// Result of RemoteData.GetImages. The first is for the movie player and the second for
        /// MultiImgs, whose rows are read as columns 0 and 1.
        /// </summary>
        private string[,] imgpath = null;
        private string[,] imgpath1 = null;
        /// <summary>
        /// Config rows for all charts from the constructor. Each query filters it down to the rows
        /// whose CHARTID equals _id.
        /// </summary>
        private DataTable dataconfig;
        /// <summary>
        /// Passed as text to RemoteData.GetImages.
        /// </summary>
        private int countcw;//同一个页面下的wnd个数

        /// <summary>
        /// Additional Properties
        /// </summary>
        public string _title
        {
            // Window_Loaded writes the title with underscores doubled, because a WPF Label treats
            // a single underscore as an access-key marker. Text read back therefore still has the
            // doubled underscores, which the one-month warning turns back with Replace.
            get { return titleC.Content.ToString(); }
            set { titleC.Content = value; }
        }

        public Rect _rc
        {
            // The getter reports ActualWidth/ActualHeight, which stay 0 until layout has run. The
            // setter writes Width/Height directly.
            get { return new Rect(this.Left, this.Top, this.ActualWidth, this.ActualHeight); }
            set
            {
                this.Left = value.X;
                this.Top = value.Y;
                this.Width = value.Width;
                this.Height = value.Height;
            }
        }


        /// <summary>
        /// The constructor stores its arguments, then builds the window in a fixed order.
        /// GetControlInfo needs _id for the XML path and sets _ct. InitializeComponent creates the
        /// named elements that InitResizeControl and the margin code use. AdjustPosAndSize reads
        /// _ct and _wRc.
        /// </summary>
        public ChildWndTemplate(string title, int id, string type, Rect rc, DataTable datatable, int count, MenuItem menu1, UserDefinedPage uParent)
        {

            udpParent = uParent;
            menu = menu1;
            strType = type;
            countcw = count;
            dataconfig = datatable;
            _wTitle = title;
            _id = id;
            _wRc = rc;
            _isFirstTime = true;
            // Transparency settings are made before InitializeComponent and before the window is
            // shown, because WPF does not accept a change to AllowsTransparency once the window is
            // displayed.
            if (!strType.Equals("chart"))
            {
                AllowsTransparency = true;
                this.Background = System.Windows.Media.Brushes.Transparent;
                this.ResizeMode = ResizeMode.CanResizeWithGrip;
            }

            // XDocument.Load throws if xml\<id>.xml is missing, so the window cannot be built
            // without that file.
            GetControlInfo(type);
            InitializeComponent();
            InitResizeControl();
            AdjustPosAndSize(_ct);
            // Only ids 67 and 65 show the zhuzhuangtu element.
            if (id == 67 || id == 65)
            {
                zhuzhuangtu.Visibility = System.Windows.Visibility.Visible;
            }

            // Chart windows get negative side margins on the header, and the other types get none
            // except a -1 bottom margin.
            if (strType.Equals("chart"))
            {
                Thickness thick = new Thickness(-10, -3, -10, -1);
                headPanel.Margin = thick;
            }
            else
            {
                Thickness thick = new Thickness(0, 0, 0, -1);
                headPanel.Margin = thick;
            }
            
        }

        /// <summary>
        /// Reads the single .txt file in &lt;filePath&gt;ImageDatas\&lt;id&gt;\ and returns one
        /// path per readable line. It returns null when the folder is missing, when it does not
        /// hold exactly one .txt file, or when the outer code throws. The text file is deleted
        /// after reading, so a repeat call returns null until a new file appears.
        /// </summary>
        public string[] SetData(string id, string filePath)
        {
            string[] str = null;
            bool flag = false;
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            // filePath has to end with a backslash, as GetProgramPath's result does, or the folder
            // name runs into the previous segment.
            string path = filePath + "ImageDatas\\" + id + "\\";

            try
            {
                DirectoryInfo info = new DirectoryInfo(path);
                FileInfo[] txts = info.GetFiles("*.txt");
                // Zero or several .txt files leave str null, and nothing is read or deleted.
                if ((txts != null) && (txts.Length == 1))
                {
                    List<string> list = new List<string>();
                    FileStream fs = null;
                    StreamReader sr = null;
                    try
                    {
                        fs = new FileStream(txts[0].FullName, FileMode.Open);
                        sr = new StreamReader(fs);
                        while (!sr.EndOfStream)
                        {
                            try
                            {
                                string str2 = sr.ReadLine();
                                // Splits on spaces and tabs and drops empty pieces, so the second
                                // token is the path part of the line.
                                string[] strArray2 = str2.Split(new char[] { ' ', '\t' },  StringSplitOptions.RemoveEmptyEntries);
                                // Trim strips the folder path's trailing backslash, so the token
                                // is expected to start with a slash. Forward slashes become
                                // backslashes, so "…\ImageDatas\5\" plus "/a/b.png" gives
                                // "…\ImageDatas\5\a\b.png".
                                list.Add(path.Trim(new char[] { '\\' }) + strArray2[1].Trim().Replace("/", "\\"));
                            }
                            catch (Exception exception2)
                            {
                                // A line with fewer than two tokens throws IndexOutOfRange here
                                // and is skipped. Reading continues with the next line.
                                Exception exception = exception2;
                            }
                        }
                    }
                    catch (Exception exception3)
                    {
                        Exception exception1WPF = exception3;
                    }
                    finally
                    {
                        if (null != sr)
                        {
                            sr.Close();
                            sr.Dispose();
                            sr = null;
                        }
                        if (null != fs)
                        {
                            fs.Close();
                            fs.Dispose();
                            // Runs in finally, so the file is deleted even when reading stopped
                            // early, once its stream is closed.
                            File.Delete(fs.Name.ToString());//删除txt文件
                            fs = null;
                        }
                    }
                    // An empty file yields a zero-length array, not null.
                    int num = list.Count();
                    str = new string[num];
                    for (int i = 0; i < list.Count(); i++)
                    {
                        str[i] = list[i].ToString();
                    }

                }
            }
            catch
            {
            }
            return str;
        }


        /// <summary>
        /// 获取程序当前路径
        /// </summary>
        /// <returns></returns>
        public static string GetProgramPath()
        {
            // Full path of the running executable. Substring up to the last backslash plus one
            // keeps the trailing separator.
            string path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            path = path.Substring(0, path.LastIndexOf('\\') + 1);
            return path;
        }

        /// <summary>
        /// Starts a data load for the current control type. Each chart config row gets its own
        /// background request, indexed by its row number. The movie and multiimgs paths use only
        /// the first row, and singleimg loads synchronously. Rows are matched by CHARTID, so no
        /// matching row means nothing happens.
        /// </summary>
        public void QueryDatas(DateTime start, DateTime end)
        {

            programPath = GetProgramPath();
            // A failure to create the folder is ignored. Later reads in SetData then fail and
            // return null.
            if (!Directory.Exists(programPath + "ImageDatas\\"))
            {
                try
                {
                    Directory.CreateDirectory(programPath + "ImageDatas\\");
                }
                catch (Exception)
                {
                }
            }
            string path = programPath + "ImageDatas\\";

            DataView dv = new DataView(dataconfig);
            // The filter is built by string concatenation, so CHARTID has to be a column the
            // DataView expression can compare with an integer.
            dv.RowFilter = "CHARTID=" + _id.ToString();
            DataTable dt = dv.ToTable();
            if (dt != null && dt.Rows.Count > 0)
            {
                ImgPlayer ip;
                DataConfig dbDatas;
                DataTable dataTable;
                switch (_ct)
                {
                    case ControlTypes.movie:
                        ip = ControlOperate.GetChildObject<ImgPlayer>(this.imgGrid);
                        dbDatas = new DataConfig();
                        dbDatas.ChartId = _id.ToString();
                        SetDataConfig(ref dbDatas, dt.Rows[0]);
                        dataTable = new DataTable();
                        // On the first load the range comes from the config row through
                        // GetStartAndEnd. Later loads format the caller's start and end with the
                        // row's TimeFormat.
                        if (_isFirstTime)
                        {
                            // contentMI is hidden and the parent menu disabled until WaitCompleted
                            // makes and enables them again, which stops a second query while this
                            // one runs.
                            contentMI.Visibility = Visibility.Hidden;
                            menu.IsEnabled = false;
                            DateTime[] times = ChartData.GetStartAndEnd(dbDatas);
                            DateTime startTime = times[0];
                            DateTime end1 = times[1];
                            string start1 = startTime.ToString(dbDatas.TimeFormat);
                            string end2 = end1.ToString(dbDatas.TimeFormat);
                            ip.AddAnimation();
                            LoadDelegate worker = new LoadDelegate(BackgroundWork);
                            // Delegate BeginInvoke runs BackgroundWork on a thread-pool thread.
                            // The delegate itself is the async state so BackWorkCompleting can
                            // call EndInvoke. The argument order fills BackgroundWork's menu with
                            // contentMI and its menu1 with the parent menu.
                            worker.BeginInvoke(ip, start1, end2, path, true, this.contentMI, menu, new AsyncCallback(BackWorkCompleting), worker);
                        }
                        else
                        {
                            contentMI.Visibility = Visibility.Hidden;
                            menu.IsEnabled = false;
                            string start1 = start.ToString(dbDatas.TimeFormat);
                            string end2 = end.ToString(dbDatas.TimeFormat);
                            ip.AddAnimation();
                            LoadDelegate worker = new LoadDelegate(BackgroundWork);
                            worker.BeginInvoke(ip, start1, end2, path, false, this.contentMI, menu, new AsyncCallback(BackWorkCompleting), worker);
                        }
                        break;
                    case ControlTypes.singleimg:
                        // SingleImg gets its config synchronously, with no animation, no menu
                        // locking and no date range.
                        SingleImg ssi = ControlOperate.GetChildObject<SingleImg>(this.imgGrid);
                        if (null != ssi)
                        {
                            dbDatas = new DataConfig();
                            dbDatas.ChartId = _id.ToString();
                            SetDataConfig(ref dbDatas, dt.Rows[0]);
                            ssi.SetDatas(dbDatas);
                        }
                        break;
                    case ControlTypes.multiimgs:
                        MultiImgs ifig = ControlOperate.GetChildObject<MultiImgs>(this.imgGrid);
                        if (null != ifig)
                        {
                            dbDatas = new DataConfig();
                            dbDatas.ChartId = _id.ToString();
                            SetDataConfig(ref dbDatas, dt.Rows[0]);
                            dataTable = new DataTable();
                            if (_isFirstTime)
                            {
                                contentMI.Visibility = Visibility.Hidden;
                                menu.IsEnabled = false;
                                // Same flow as the movie case, except the result lands in imgpath1
                                // and is applied by WaitCompletedM.
                                contentMI.Visibility = Visibility.Hidden;
                                menu.IsEnabled = false;
                                DateTime[] times = ChartData.GetStartAndEnd(dbDatas);
                                DateTime startTime = times[0];
                                DateTime end1 = times[1];
                                string start1 = startTime.ToString(dbDatas.TimeFormat);
                                string end2 = end1.ToString(dbDatas.TimeFormat);
                                ifig.AddAnimation();
                                LoadMDelegate worker = new LoadMDelegate(BackgroundWorkM);
                                worker.BeginInvoke(ifig, start1, end2, path, true, this.contentMI, menu, new AsyncCallback(BackWorkCompletingM), worker);
                            }
                            else
                            {
                                contentMI.Visibility = Visibility.Hidden;
                                menu.IsEnabled = false;
                                contentMI.Visibility = Visibility.Hidden;
                                menu.IsEnabled = false;
                                string start1 = start.ToString(dbDatas.TimeFormat);
                                string end2 = end.ToString(dbDatas.TimeFormat);
                                ifig.AddAnimation();
                                LoadMDelegate worker = new LoadMDelegate(BackgroundWorkM);
                                worker.BeginInvoke(ifig, start1, end2, path, false, this.contentMI, menu, new AsyncCallback(BackWorkCompletingM), worker);
                            }
                        }
                        break;
                    case ControlTypes.chart:
                        string path2;
                        XDocument document;
                        int num;
                        double hc;
                        DataTable dataTable2;
                        LoadCDelegate worker2;
                        int timePreiod;

                        #region 键值走势图
                        // A checked xian button selects the <id>xian.xml layout, and otherwise the
                        // else branch uses <id>.xml. When the file is missing, _xml keeps its
                        // previous content for later rebuilds.
                        if (xian.IsChecked == true)
                        {
                            #region 读xaml
                            path2 = Environment.CurrentDirectory + "\\xml\\" + _id + "xian.xml";
                            document = new XDocument();
                            if (File.Exists(path2))
                            {
                                document = XDocument.Load(path2);
                                _xml = document.Root.ToString();
                            }

                            ch = ControlOperate.GetChildObject<Chart>(this.imgGrid);
                            // The chart is sized to the grid minus 5 pixels, rounded down.
                            ch.Width = Math.Floor(imgGrid.ActualWidth - 5);
                            ch.Height = Math.Floor(imgGrid.ActualHeight - 5);

                            if (null != ch)
                            {
                                // First load: the chart made by CreateControl is reused, and each
                                // config row adds one series request whose index num reaches
                                // BackgroundWorkC as i.
                                if (_isFirstTime)
                                {
                                    #region 加载数据
                                    uploadtxt.Content = "Loading data...";
                                    dragflag = false;
                                    // Each pass sets the axis range and interval for the row's
                                    // AreaName, so rows that share an area overwrite each other's
                                    // range and the last row wins.
                                    for (num = 0; num < dt.Rows.Count; num++)
                                    {

                                        dbDatas = new DataConfig();
                                        dbDatas.ChartId = _id.ToString();

                                        SetDataConfig(ref dbDatas, dt.Rows[num]);
                                        DateTime[] times = ChartData.GetStartAndEnd(dbDatas);
                                        string TimebeginStr = "";
                                        string TimeendStr = "";
                                        DateTime startTime;
                                        DateTime end1;
                                        // Ids 116 and 117 start one day before the configured end
                                        // and stretch the axis 26 or 30 days past it, with the
                                        // request end text equal to the start text. Id 121 keeps
                                        // the configured start and extends the axis end by 3 days.
                                        // For 116 with configured end E, the axis runs from E−1
                                        // day to E+26 days.
                                        if (_id.ToString().Equals("116"))
                                        {
                                            startTime = times[1].AddDays(-1);
                                            end1 = times[1].AddDays(26);
                                            TimebeginStr = startTime.ToString(dbDatas.TimeFormat);//开始时间
                                            TimeendStr = TimebeginStr;
                                        }
                                        else if (_id.ToString().Equals("117"))
                                        {
                                            startTime = times[1].AddDays(-1);
                                            end1 = times[1].AddDays(30);
                                            TimebeginStr = startTime.ToString(dbDatas.TimeFormat);//开始时间
                                            TimeendStr = TimebeginStr;
                                        }
                                        else if (_id.ToString().Equals("121"))
                                        {
                                            startTime = times[0];
                                            end1 = times[1].AddDays(3);
                                            TimebeginStr = startTime.ToString(dbDatas.TimeFormat);//开始时间
                                            TimeendStr = end1.ToString(dbDatas.TimeFormat);
                                        }
                                        else
                                        {
                                            startTime = times[0];
                                            end1 = times[1];
                                            TimebeginStr = startTime.ToString(dbDatas.TimeFormat);//开始时间
                                            TimeendStr = end1.ToString(dbDatas.TimeFormat);//结束时间
                                        }

                                        hc = 1;
                                        dataTable2 = new DataTable();

                                        //获取区域时间范围
                                        if (dbDatas.TimeFormat.ToString().Equals("yyyyMMdd"))
                                        {
                                            end1 = end1.AddDays(-1);
                                        }

                                        // HCM takes both dates by ref and returns the step used
                                        // for grid lines and labels, so SetRange receives whatever
                                        // dates HCM leaves.
                                        hc = ChartData.HCM(ref startTime, ref end1, 11, 5);
                                        //键值走势图开始日期 globalStartDate
                                        globalStartDate = TimebeginStr.Substring(0, 4) + "-" + TimebeginStr.Substring(4, 2) + "-" + TimebeginStr.Substring(6, 2);//开始时间

                                        // For 116/117 the end date comes from the request text.
                                        // Otherwise it comes from the axis end after HCM: directly
                                        // for daily data, which was already pulled back a day, and
                                        // one day earlier for other formats.
                                        if (_id.ToString().Equals("117") || _id.ToString().Equals("116")) 
                                        {
                                             globarEndDate = TimeendStr.Substring(0, 4) + "-" + TimeendStr.Substring(4, 2) + "-" + TimeendStr.Substring(6, 2);
                                        }
                                        else
                                        {
                                             if (dbDatas.TimeFormat.ToString().Equals("yyyyMMdd"))
                                             {
                                                 globarEndDate = end1.ToString("yyyy-MM-dd");
                                             }
                                             else
                                             {
                                                 globarEndDate = end1.AddDays(-1).ToString("yyyy-MM-dd");
                                             }
                                        }

                                        // Dates are handed over as DateTime.ToString() text in the
                                        // current culture.
                                        ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime.ToString(), end1.ToString());
                                        ch.SetInterval(dbDatas.AreaName, "x_bottom", "majorgrid", hc);
                                        ch.SetInterval(dbDatas.AreaName, "x_bottom", "labelstyle", hc);

                                        // Called with an empty table before the request starts.
                                        // WaitCompletedC calls it again for the same config with
                                        // the fetched rows.
                                        ChartData.SetData(this.ch, dbDatas, dataTable2, "", "");
                                        worker2 = new LoadCDelegate(BackgroundWorkC);
                                        // The text label, contentMI and parent menu go along, so
                                        // WaitCompletedC can clear the label and restore the menus
                                        // on the UI thread.
                                        worker2.BeginInvoke(ch, TimebeginStr, TimeendStr, num, dbDatas, this.uploadtxt, this.contentMI, menu, new AsyncCallback(BackWorkCompletingC), worker2);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region 非第一次加载
                                    // Later loads check every row before changing anything. If any
                                    // row has a minute or second format and the span is more than
                                    // 31 whole days, a message appears and the method returns.
                                    // TimeSpan.Days drops partial days, so 31 days 23 hours passes
                                    // and 32 days is rejected.
                                    for (num = 0; num < dt.Rows.Count; num++)
                                    {
                                        dbDatas = new DataConfig();
                                        dbDatas.ChartId = _id.ToString();
                                        SetDataConfig(ref dbDatas, dt.Rows[num]);

                                        //限制一个月以内的查询 新 XDR数据
                                        if (dbDatas.TimeFormat.Equals("yyyyMMddHHmmss") || dbDatas.TimeFormat.Equals("yyyyMMddHHmm"))
                                        {

                                            timePreiod = (end - start).Days;
                                            if (timePreiod > 31)
                                            {
                                                // Replace turns the doubled underscores in the label
                                                // back into single ones for the message.
                                                MessageBox.Show("The time range on data request(" + titleC.Content.ToString().Replace("__", "_") + ") should be within one month");
                                                return;
                                            }
                                        }
                                    }

                                    uploadtxt.Content = "Loading data...";
                                    dragflag = false;

                                    contentMI.Visibility = Visibility.Hidden;
                                    menu.IsEnabled = false;
                                    // The chart is discarded and rebuilt from _xml, so series from
                                    // the previous query do not remain. _xml holds the xian or
                                    // plain layout read above when that file existed.
                                    imgGrid.Children.Clear();
                                    Chart fig7 = new Chart();
                                    document = XDocument.Parse(_xml);
                                    _styleXml = document.Element("Chart");
                                    fig7.ChartXml = _styleXml;
                                    fig7.CreateByXml();
                                    imgGrid.Children.Add(fig7);

                                    ch = ControlOperate.GetChildObject<Chart>(this.imgGrid);
                                    ch.Width = Math.Floor(imgGrid.ActualWidth - 5);
                                    ch.Height = Math.Floor(imgGrid.ActualHeight - 5);
                                    for (num = 0; num < dt.Rows.Count; num++)
                                    {
                                        dbDatas = new DataConfig();
                                        dbDatas.ChartId = _id.ToString();
                                        SetDataConfig(ref dbDatas, dt.Rows[num]);
                                        dataTable2 = new DataTable();
                                        string startText = "";
                                        string endText = "";

                                        //是最后一天 实时采集结束，统计分析需要观看最终数据
                                        if (_id.ToString().Equals("116"))
                                        {
                                            startText = end.ToString(dbDatas.TimeFormat);   //开始时间
                                            endText = end.ToString(dbDatas.TimeFormat);

                                            // Formatting to yyyy-MM-dd and parsing back drops the
                                            // time of day, so the axis starts at midnight.
                                            DateTime startTime = Convert.ToDateTime(end.ToString("yyyy-MM-dd"));
                                            DateTime end1 = Convert.ToDateTime(end.ToString("yyyy-MM-dd")).AddDays(26);

                                            globalStartDate = startText.Substring(0, 4) + "-" + startText.Substring(4, 2) + "-" + startText.Substring(6, 2);//开始时间
                                            globarEndDate = endText.Substring(0, 4) + "-" + endText.Substring(4, 2) + "-" + endText.Substring(6, 2);//结束时间

                                            hc = 1; ;
                                            hc = ChartData.HCM(ref startTime, ref end1, 11, 5);
                                            // Non-daily formats get one extra day on the axis end,
                                            // so data from the last day has room on the x axis.
                                            if ("yyyyMMdd".Equals(dbDatas.TimeFormat.ToString()))
                                            {
                                                ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime.ToString(), end1.ToString());
                                            }
                                            else
                                            {
                                                ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime.ToString(), end1.AddDays(1).ToString());
                                            }
                                            ch.SetInterval(dbDatas.AreaName, "x_bottom", "majorgrid", hc);
                                            ch.SetInterval(dbDatas.AreaName, "x_bottom", "labelstyle", hc);

                                        }
                                        else if (_id.ToString().Equals("117")) //要看一个月一天的数据
                                        {
                                            startText = end.ToString(dbDatas.TimeFormat);   //开始时间
                                            endText = end.ToString(dbDatas.TimeFormat);

                                            DateTime startTime = Convert.ToDateTime(end.ToString("yyyy-MM-dd"));
                                            DateTime end1 = Convert.ToDateTime(end.ToString("yyyy-MM-dd")).AddDays(30);
                                            globalStartDate = startText.Substring(0, 4) + "-" + startText.Substring(4, 2) + "-" + startText.Substring(6, 2);//开始时间
                                            globarEndDate = endText.Substring(0, 4) + "-" + endText.Substring(4, 2) + "-" + endText.Substring(6, 2);//结束时间

                                            hc = 1;
                                            hc = ChartData.HCM(ref startTime, ref end1, 11, 5);
                                            if ("yyyyMMdd".Equals(dbDatas.TimeFormat.ToString()))
                                            {
                                                ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime.ToString(), end1.ToString());
                                            }
                                            else
                                            {
                                                ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime.ToString(), end1.AddDays(1).ToString());
                                            }
                                            ch.SetInterval(dbDatas.AreaName, "x_bottom", "majorgrid", hc);
                                            ch.SetInterval(dbDatas.AreaName, "x_bottom", "labelstyle", hc);

                                        }
                                        else
                                        {
                                            // All other ids use the caller's start and end. The
                                            // axis covers midnight of the start date through
                                            // midnight of the end date, plus one day for non-daily
                                            // formats.
                                            startText = start.ToString(dbDatas.TimeFormat);   //开始时间

                                            endText = end.ToString(dbDatas.TimeFormat);

                                            DateTime startTime = Convert.ToDateTime(start.ToString("yyyy-MM-dd"));
                                            DateTime end1 = Convert.ToDateTime(end.ToString("yyyy-MM-dd"));//当前查询日期



                                            globalStartDate = startText.Substring(0, 4) + "-" + startText.Substring(4, 2) + "-" + startText.Substring(6, 2);//开始时间
                                            globarEndDate = endText.Substring(0, 4) + "-" + endText.Substring(4, 2) + "-" + endText.Substring(6, 2);//结束时间

                                            hc = 1; ;
                                            hc = ChartData.HCM(ref startTime, ref end1, 11, 5);
                                            if ("yyyyMMdd".Equals(dbDatas.TimeFormat.ToString()))
                                            {
                                                ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime.ToString(), end1.ToString());
                                            }
                                            else
                                            {
                                                ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime.ToString(), end1.AddDays(1).ToString());
                                            }
                                            ch.SetInterval(dbDatas.AreaName, "x_bottom", "majorgrid", hc);
                                            ch.SetInterval(dbDatas.AreaName, "x_bottom", "labelstyle", hc);
                                        }                                 


                                        ChartData.SetData(this.ch, dbDatas, dataTable2, "", "");
                                        worker2 = new LoadCDelegate(BackgroundWorkC);
                                        worker2.BeginInvoke(ch, startText, endText, num, dbDatas, this.uploadtxt, this.contentMI, menu, new AsyncCallback(BackWorkCompletingC), worker2);
                                    }
                                    #endregion
                                }
                            }
                            #endregion
                        }
                        #endregion

                        #region 流量分析及接入速率
                        else
                        {
                            #region 读xaml
                            // Charts whose xian button is unchecked follow the same flow with the
                            // <id>.xml layout. The first-load and later-load steps match the
                            // branch above.
                            path2 = Environment.CurrentDirectory + "\\xml\\" + _id + ".xml";
                            document = new XDocument();
                            if (File.Exists(path2))
                            {
                                document = XDocument.Load(path2);
                                _xml = document.Root.ToString();
                            }

                            ch = ControlOperate.GetChildObject<Chart>(this.imgGrid);
                            ch.Width = Math.Floor(imgGrid.ActualWidth - 5);
                            ch.Height = Math.Floor(imgGrid.ActualHeight - 5);

                            if (null != ch)
                            {
                                if (_isFirstTime)
                                {
                                    #region 加载数据
                                    uploadtxt.Content = "Loading data...";
                                    dragflag = false;
                                    for (num = 0; num < dt.Rows.Count; num++)
                                    {
                                        dbDatas = new DataConfig();
                                        dbDatas.ChartId = _id.ToString();

                                        SetDataConfig(ref dbDatas, dt.Rows[num]);
                                        DateTime[] times = ChartData.GetStartAndEnd(dbDatas);
                                        string startTimeStr = "";
                                        string endTimeStr = "";
                                        DateTime startTime1;
                                        DateTime end1;
                                        // Same id-specific first-load windows as the other branch:
                                        // 116/117 start a day before the configured end with 26/30
                                        // days of axis, and 121 adds 3 days to the end.
                                        if (_id.ToString().Equals("116"))
                                        {
                                            startTime1 = times[1].AddDays(-1);
                                            end1 = times[1].AddDays(26);
                                            startTimeStr = startTime1.ToString(dbDatas.TimeFormat);//开始时间
                                            endTimeStr = startTimeStr;
                                        }
                                        else if (_id.ToString().Equals("117"))
                                        {
                                            startTime1 = times[1].AddDays(-1);
                                            end1 = times[1].AddDays(30);
                                            startTimeStr = startTime1.ToString(dbDatas.TimeFormat);//开始时间
                                            endTimeStr = startTimeStr;
                                        }
                                        else if (_id.ToString().Equals("121"))
                                        {
                                            startTime1 = times[0];
                                            end1 = times[1].AddDays(3);
                                            startTimeStr = startTime1.ToString(dbDatas.TimeFormat);//开始时间
                                            endTimeStr = end1.ToString(dbDatas.TimeFormat);
                                        }
                                        else
                                        {
                                            startTime1 = times[0];
                                            end1 = times[1];
                                            startTimeStr = startTime1.ToString(dbDatas.TimeFormat);//开始时间
                                            endTimeStr = end1.ToString(dbDatas.TimeFormat);//结束时间
                                        }
                                        hc = 1;
                                        dataTable2 = new DataTable();
                                        
                                        #region 保存起止时间
                                        // Daily data pulls the axis end back one day. The other
                                        // formats keep the configured end and later report an end
                                        // date one day earlier.
                                        if ("yyyyMMdd".Equals(dbDatas.TimeFormat.ToString()))
                                        {
                                            end1 = end1.AddDays(-1);
                                        }


                                        hc = ChartData.HCM(ref startTime1, ref end1, 11, 5);
                                        //键值走势图开始日期 globalStartDate
                                        globalStartDate = startTimeStr.Substring(0, 4) + "-" + startTimeStr.Substring(4, 2) + "-" + startTimeStr.Substring(6, 2);//开始时间
                                        if (_id.ToString().Equals("117") || _id.ToString().Equals("116"))
                                        {
                                            globarEndDate = endTimeStr.Substring(0, 4) + "-" + endTimeStr.Substring(4, 2) + "-" + endTimeStr.Substring(6, 2);
                                        }
                                        else
                                        {
                                            if (dbDatas.TimeFormat.ToString().Equals("yyyyMMdd"))
                                            {
                                                globarEndDate = end1.ToString("yyyy-MM-dd");
                                            }
                                            else
                                            {
                                                globarEndDate = end1.AddDays(-1).ToString("yyyy-MM-dd");
                                            }
                                        }
                                        #endregion

                                        ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime1.ToString(), end1.ToString());
                                        ch.SetInterval(dbDatas.AreaName, "x_bottom", "majorgrid", hc);
                                        ch.SetInterval(dbDatas.AreaName, "x_bottom", "labelstyle", hc);

                                        ChartData.SetData(this.ch, dbDatas, dataTable2, "", "");
                                        worker2 = new LoadCDelegate(BackgroundWorkC);
                                        worker2.BeginInvoke(ch, startTimeStr, endTimeStr, num, dbDatas, this.uploadtxt, this.contentMI, menu, new AsyncCallback(BackWorkCompletingC), worker2);
                                    }
                                    #endregion
                                }
                                else
                                {
                                    #region 非第一次加载
                                    // Same one-month limit for minute and second formats, checked
                                    // on every row before the chart is rebuilt.
                                    for (num = 0; num < dt.Rows.Count; num++)
                                    {
                                        dbDatas = new DataConfig();
                                        dbDatas.ChartId = _id.ToString();
                                        SetDataConfig(ref dbDatas, dt.Rows[num]);

                                        //限制一个月以内的查询 新 XDR数据
                                        if (dbDatas.TimeFormat.Equals("yyyyMMddHHmmss") || dbDatas.TimeFormat.Equals("yyyyMMddHHmm"))
                                        {
                                            timePreiod = (end - start).Days;
                                            if (timePreiod > 31)
                                            {
                                                MessageBox.Show("The time range on data request(" + titleC.Content.ToString().Replace("__", "_") + ") should be within one month");
                                                return;
                                            }
                                        }
                                    }

                                    uploadtxt.Content = "Loading data...";
                                    dragflag = false;
                                    contentMI.Visibility = Visibility.Hidden;
                                    menu.IsEnabled = false;
                                    // The chart is rebuilt from _xml so the series of the previous
                                    // query are dropped.
                                    imgGrid.Children.Clear();
                                    Chart fig1 = new Chart();
                                    document = XDocument.Parse(_xml);
                                    _styleXml = document.Element("Chart");
                                    fig1.ChartXml = _styleXml;
                                    fig1.CreateByXml();
                                    imgGrid.Children.Add(fig1);

                                    ch = ControlOperate.GetChildObject<Chart>(this.imgGrid);
                                    ch.Width = Math.Floor(imgGrid.ActualWidth - 5);
                                    ch.Height = Math.Floor(imgGrid.ActualHeight - 5);
                                    for (num = 0; num < dt.Rows.Count; num++)
                                    {
                                        dbDatas = new DataConfig();
                                        dbDatas.ChartId = _id.ToString();
                                        SetDataConfig(ref dbDatas, dt.Rows[num]);
                                        dataTable2 = new DataTable();

                                        string startTime1 = "";
                                        string endTime1 = "";
                                        DateTime startTime2;
                                        DateTime end2;
                                        // Ids 116/117 request only the query end and draw 26 or 30
                                        // days of axis from that day's midnight. Other ids use the
                                        // caller's range with the time of day removed.
                                        if (_id.ToString().Equals("116"))
                                        {
                                            startTime1 = end.ToString(dbDatas.TimeFormat);//下一天从0开始
                                            endTime1 = end.ToString(dbDatas.TimeFormat);
                                            startTime2 = Convert.ToDateTime(end.ToString("yyyy-MM-dd"));
                                            end2 = Convert.ToDateTime(end.ToString("yyyy-MM-dd")).AddDays(26);
                                        }
                                        else if (_id.ToString().Equals("117"))
                                        {
                                            startTime1 = end.ToString(dbDatas.TimeFormat);//下一天从0开始
                                            endTime1 = end.ToString(dbDatas.TimeFormat);
                                            startTime2 = Convert.ToDateTime(end.ToString("yyyy-MM-dd"));
                                            end2 = Convert.ToDateTime(end.ToString("yyyy-MM-dd")).AddDays(30);
                                        }
                                        else
                                        {
                                            startTime1 = start.ToString(dbDatas.TimeFormat);
                                            endTime1 = end.ToString(dbDatas.TimeFormat);  //当前查询日期
                                            startTime2 = Convert.ToDateTime(start.ToString("yyyy-MM-dd"));
                                            end2 = Convert.ToDateTime(end.ToString("yyyy-MM-dd"));
                                        }

                                        // Both stored dates come from the first eight characters
                                        // of the request texts, so these reflect the request and
                                        // not the axis, which may be longer.
                                        globalStartDate = startTime1.Substring(0, 4) + "-" + startTime1.Substring(4, 2) + "-" + startTime1.Substring(6, 2);//开始时间
                                        globarEndDate = endTime1.Substring(0, 4) + "-" + endTime1.Substring(4, 2) + "-" + endTime1.Substring(6, 2);//结束时间 小时最好不要用endTime1 

                                        hc = 1;

                                        hc = ChartData.HCM(ref startTime2, ref end2, 11, 5);

                                        //解决最后一天无数据，走势图没有最后一天的X轴时间日期
                                        if ("yyyyMMdd".Equals(dbDatas.TimeFormat.ToString()))
                                        {
                                            ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime2.ToString(), end2.ToString());
                                        }
                                        else
                                        {
                                            ch.SetRange(dbDatas.AreaName, "X_BOTTOM", startTime2.ToString(), end2.AddDays(1).ToString());
                                        }
                                        ch.SetInterval(dbDatas.AreaName, "x_bottom", "majorgrid", hc);
                                        ch.SetInterval(dbDatas.AreaName, "x_bottom", "labelstyle", hc);

                                        ChartData.SetData(this.ch, dbDatas, dataTable2, "", "");
                                        worker2 = new LoadCDelegate(BackgroundWorkC);
                                        worker2.BeginInvoke(ch, startTime1, endTime1, num, dbDatas, this.uploadtxt, this.contentMI, menu, new AsyncCallback(BackWorkCompletingC), worker2);
                                    }
                                    #endregion
                                }
                            }
                            #endregion
                        }
                        #endregion

                        break;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. An exception from GetImages shows a message box from this
        /// thread and leaves imgpath unchanged, so WaitCompleted then shows whatever the previous
        /// load stored. The result is handed to the UI thread either way.
        /// </summary>
        private void BackgroundWork(ImgPlayer ip, string start, string end, string path, bool flag, MenuItem menu, MenuItem menu1)
        {
            try
            {
                imgpath = RemoteData.GetImages(_id.ToString(), start, end, path, countcw.ToString(), flag);
            }
            catch (Exception)
            {
                MessageBox.Show("Time Out! Inquire again.");
            }
            // The controls belong to the UI thread, so the update is queued through the
            // Dispatcher. The object[] order has to match SetDataDelegate's parameters.
            this.Dispatcher.BeginInvoke(new SetDataDelegate(WaitCompleted), System.Windows.Threading.DispatcherPriority.Normal,
            new object[] { ip, menu, menu1 });
        }

        /// <summary>
        /// Runs on the UI thread. menu is contentMI, made visible again, and menu1 is the parent
        /// menu, re-enabled. The loading animation is removed even when no data arrived.
        /// </summary>
        private void WaitCompleted(ImgPlayer ip, MenuItem menu, MenuItem menu1)
        {
            _isFirstTime = false;
            if (imgpath != null)
            {
                ip.SetDatas(imgpath, true, null);
            }
            ip.RemoveAnimation();
            menu.Visibility = Visibility.Visible;
            menu1.IsEnabled = true;
        }

        private void BackWorkCompleting(IAsyncResult result)
        {
            (result.AsyncState as LoadDelegate).EndInvoke(result);
            var func = result.AsyncState as LoadDelegate;
            func -= BackgroundWork;
            result = null;
        }

        /// <summary>
        /// Same flow as BackgroundWork for MultiImgs, storing into imgpath1.
        /// </summary>
        private void BackgroundWorkM(MultiImgs ip, string start, string end, string path, bool flag, MenuItem menu, MenuItem menu1)
        {
            try
            {
                imgpath1 = RemoteData.GetImages(_id.ToString(), start, end, path, countcw.ToString(), flag);
            }
            catch (Exception)
            {
                MessageBox.Show("Time Out! Inquire again.");
            }
            this.Dispatcher.BeginInvoke(new SetMDataDelegate(WaitCompletedM), System.Windows.Threading.DispatcherPriority.Normal,
            new object[] { ip, menu, menu1 });
        }

        private void WaitCompletedM(MultiImgs ip, MenuItem menu, MenuItem menu1)
        {
            _isFirstTime = false;
            if (imgpath1 != null)
            {
                // Splits the two-column result into parallel arrays: column 0 of each row goes to
                // str, column 1 to str1.
                string[] str = new string[imgpath1.GetLength(0)];
                string[] str1 = new string[imgpath1.GetLength(0)];
                for (int i = 0; i < imgpath1.GetLength(0); i++)
                {
                    str[i] = imgpath1[i, 0];
                    str1[i] = imgpath1[i, 1];
                }
                ip.SetDatas(str, str1);
            }
            ip.RemoveAnimation();
            menu.Visibility = Visibility.Visible;
            menu1.IsEnabled = true;
        }

        private void BackWorkCompletingM(IAsyncResult result)
        {
            (result.AsyncState as LoadMDelegate).EndInvoke(result);
            var func = result.AsyncState as LoadMDelegate;
            func -= BackgroundWorkM;
            result = null;
        }

        /// <summary>
        /// Runs on a thread-pool thread per series. Points arrive as "time,value" strings. Id 122
        /// reshapes its series by index: series 1 becomes running maxima and series 0 gets an extra
        /// trailing point. Any exception shows the timeout message and passes on whatever array
        /// held at that moment, null if the request itself failed.
        /// </summary>
        private void BackgroundWorkC(Chart ip, string start, string end, int i, DataConfig dbDatas, Label label, MenuItem menu, MenuItem menu1)
        {         
            string[] array = null;
            try
            {                
                if (this._id.ToString().Equals("122") && i == 1 ) 
                {
                    // Series 1 of id 122 becomes a running maximum in groups. Indices 0–4 are one
                    // group, index 5 is alone, then 6–11, 12–17 and so on. Each group starts from
                    // 0.0, so a value of 0 or less prints as "0". Values 3,7,5,9,2 in the first
                    // group give 3,7,7,9,9.
                    array = RemoteData.GetSeriesData(this._id.ToString(), start, end, i);
                    string[] runningMax = new string[array.Length];
                    double groupMax = 0.0;
                    int num = 0;
                    // With fewer than five points this loop throws before array is replaced, so
                    // the catch passes on the raw series.
                    for (int j = 0; j < 5; j++)
                    {
                        string[] fields = array[j].Split(new char[] { ',' });
                        if (double.Parse(fields[1]) > groupMax)
                        {
                            runningMax[j] = fields[0] + "," + fields[1];
                            groupMax = double.Parse(fields[1]);
                        }
                        else
                        {
                            runningMax[j] = fields[0] + "," + groupMax.ToString();
                        }
                    }
                    groupMax = 0.0;
                    for (int j = 5; j < array.Length; j++)
                    {
                        string[] fields = array[j].Split(new char[] { ',' });
                        if (double.Parse(fields[1]) > groupMax)
                        {
                            runningMax[j] = fields[0] + "," + fields[1];
                            groupMax = double.Parse(fields[1]);
                        }
                        else
                        {
                            runningMax[j] = fields[0] + "," + groupMax.ToString();
                        }
                        // The group resets after each index j where j+1 is a multiple of 6, so the
                        // next point starts a new maximum.
                        if ((j + 1) % 6 == 0)
                        {
                            num = 0;
                            groupMax = 0.0;
                        }
                        else
                        {
                            num++;
                        }
                    }
                    array = runningMax;
                }
                else if (this._id.ToString().Equals("122") && i == 0)
                {
                    // Series 0 of id 122 gets one extra point three hours after the last,
                    // repeating the last value. The time is read from the first ten characters as
                    // yyyyMMddHH, so an hour of 22 becomes 01 on the next day. An empty series
                    // throws at count-1 and is caught.
                    array = RemoteData.GetSeriesData(this._id.ToString(), start, end, i);
                    int count = array.Length;
                    string[] extended = new string[count + 1];
                    for (int j = 0; j < array.Length; j++) 
                    {
                        extended[j] = array[j];
                    }
                    string[] lastFields = array[count - 1].Split(new char[] { ',' });
                    string lastTimeText = lastFields[0].Substring(0, 4) + "-" + lastFields[0].Substring(4, 2) + "-" + lastFields[0].Substring(6, 2) + " " + lastFields[0].Substring(8, 2) + ":00:00";
                    DateTime addedTime = Convert.ToDateTime(lastTimeText).AddHours(3);
                    extended[count] = addedTime.ToString("yyyyMMddHH") + "," + lastFields[1]; 
                    array = extended;
                }
                else
                {
                    array = RemoteData.GetSeriesData(this._id.ToString(), start, end, i);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Time Out! Inquire again.");
            }
            // The object[] order has to match SetCDataDelegate: chart, points, label, contentMI,
            // parent menu, config.
            this.Dispatcher.BeginInvoke(new SetCDataDelegate(WaitCompletedC), System.Windows.Threading.DispatcherPriority.Normal,
            new object[] { ip, array, label, menu, menu1, dbDatas }); 
        }

        /// <summary>
        /// Runs on the UI thread once per series. It turns the "time,value" strings into a
        /// two-column table, derives integer y-axis bounds for selected ids and pushes the table to
        /// the chart. The chart argument hides the ch field inside this method.
        /// </summary>
        private void WaitCompletedC(Chart ch, string[] array, Label label, MenuItem menu, MenuItem menu1, DataConfig dbDatas)
        {
             string[] strPath = null;          
            // SetData reads and deletes the single .txt file under ImageDatas\<id>\, using the
            // programPath that QueryDatas set.
            strPath = SetData(_id.ToString(), programPath);//获取path和时间,是一个数组
           


            //指定指标纵坐标值
            DataTable dt = new DataTable();
            // These presets reach the axis only when array is null or has no valued point. When
            // data arrives, the loop below overwrites min and max. Both are fields, so ids not listed here keep whatever
            // the previous call left.
            if (int.Parse(_id.ToString()) == 59 || int.Parse(_id.ToString()) == 116)
            {
                min = 40;
                max = 160;
            }
            else if (int.Parse(_id.ToString()) == 65 || int.Parse(_id.ToString()) == 117)
            {
                min = 0;
                max = 20;
            }
            else if (int.Parse(_id.ToString()) == 66 )
            {
                min = -5;
                max = 5;
            }
            else if (int.Parse(_id.ToString()) == 103)
            {
                min = 0;
                max = 50;
            }
            else if (int.Parse(_id.ToString()) == 111 || int.Parse(_id.ToString()) == 114 || int.Parse(_id.ToString()) == 115)
            {
                min = 0;
                max = 1000;
            }

            #region 曲线坐标对齐
            // A null array leaves dt with no columns, and it is still passed to SetData below.
            if (null != array)
            {
                dt.Columns.Add("time");
                dt.Columns.Add("value");

                // A value that is neither "None" nor numeric makes double.Parse throw. The catch
                // ends the loop, so rows added before it stay and later points are dropped.
                try
                {
                    bool seeded = false;
                    for (int i = 0; i < array.Length; ++i)
                    {
                        DataRow row = dt.NewRow();
                        // A "None" value becomes "". That row is added to dt with an empty value
                        // and does not take part in the bounds.
                        row["time"] = ReplaceNone(array[i].Split(',')[0]);
                        row["value"] = ReplaceNone(array[i].Split(',')[1]);

                        string value = ReplaceNone(array[i].Split(',')[1]);
                        if (value == "")
                        {
                            dt.Rows.Add(row);
                            continue;
                        }
                        if (!seeded)
                        {
                            seeded = true;
                            // The first valued point seeds both bounds. The (int) cast truncates
                            // toward zero, so 12.9 → 12 and −3.7 → −3.
                            this.max = (int)double.Parse(ReplaceNone((array[i].Split(',')[1])));
                            this.min = (int)double.Parse(ReplaceNone((array[i].Split(',')[1])));
                        }
                        else
                        {
                            if (double.Parse(ReplaceNone(array[i].Split(',')[1])) > this.max)
                            {
                                this.max = (int)double.Parse(ReplaceNone(array[i].Split(',')[1]));
                            }
                            if (double.Parse(ReplaceNone(array[i].Split(',')[1])) < this.min)
                            {
                                this.min = (int)double.Parse(ReplaceNone(array[i].Split(',')[1]));
                            }
                        }
                        dt.Rows.Add(row);
                    }
                }
                catch (Exception ex) 
                {

                }
            }
            #endregion
            // Ids 59/116 fix min at 40 and round max up in steps of 50 with headroom. max 137
            // becomes 170, then 130, then 36, then 30, then 40+150, so the axis runs from 40 to
            // 190. Integer division truncates.
            if (int.Parse(_id.ToString()) == 59 || int.Parse(_id.ToString()) == 116)
            {
                min = 40;
                max = max - max % 10 + 40;
                max -= min;
                max = max / 5 + 10;
                max -= max % 10;
                max = min + max * 5;
                ch.SetRange(dbDatas.AreaName, "y_left", min.ToString(), max.ToString());
            }
            // Id 103 uses the same rounding from a floor of 0. max 137 becomes 170, then 44, then
            // 40, so the axis runs from 0 to 200.
            if (int.Parse(_id.ToString()) == 103)
            {
                min = 0;
                max = max - max % 10 + 40;
                max -= min;
                max = max / 5 + 10;
                max -= max % 10;
                max = min + max * 5;
                ch.SetRange(dbDatas.AreaName, "y_left", min.ToString(), max.ToString());
            }

            // Ids 65/117 round max down to tens before scaling from 0. max 17 becomes 10, then 12,
            // then 10, so the axis runs from 0 to 50. The preset of 20 with no data gives 0 to 50
            // as well.
            if (int.Parse(_id.ToString()) == 65 || int.Parse(_id.ToString()) == 117)
            {
                min = 0;
                max -= max % 10;
                max -= min;
                max = max / 5 + 10;
                max -= max % 10;
                max = min + max * 5;
                ch.SetRange(dbDatas.AreaName, "y_left", min.ToString(), max.ToString());
            }
            // C# % keeps the sign of the dividend, so a negative min first rounds toward zero to a
            // multiple of ten and then drops 20: −3 becomes −20 and −13 becomes −30. With min −3
            // and max 4 the axis runs from −20 to 30.
            if (int.Parse(_id.ToString()) == 66)              
            {                
                min = min - min % 10 - 20;
                max -= max % 10;
                max -= min;
                max = max / 5 + 10;
                max -= max % 10;
                max = min + max * 5;
                ch.SetRange(dbDatas.AreaName, "y_left", min.ToString(), max.ToString());
            }
            // Same rule as id 66 for ids 111/114/115. min 250 and max 870 give min 230, span 640,
            // then 138, then 130, so the axis runs from 230 to 880.
            if (int.Parse(_id.ToString()) == 111 || int.Parse(_id.ToString()) == 114 || int.Parse(_id.ToString()) == 115)
            {
                min = min - min % 10 - 20;
                max -= max % 10;
                max -= min;
                max = max / 5 + 10;
                max -= max % 10;
                max = min + max * 5;
                ch.SetRange(dbDatas.AreaName, "y_left", min.ToString(), max.ToString());
            }

            ChartData.SetData(ch, dbDatas, dt, "", "");
            // Clearing the flag here means the next QueryDatas uses the caller's dates, even when
            // other series of this load are still pending.
            _isFirstTime = false;         
            label.Content = "";
            menu.Visibility = Visibility.Visible;
            menu1.IsEnabled = true;
        }

        private void BackWorkCompletingC(IAsyncResult result)
        {
            (result.AsyncState as LoadCDelegate).EndInvoke(result);
            var func = result.AsyncState as LoadCDelegate;
            func -= BackgroundWorkC;
            result = null;
        
          
            // Each finishing series sets this, so dragging comes back after the first series
            // completes.
            dragflag = true;
        }

        /// <summary>
        /// Returns "" when the trimmed value is "None" and otherwise the value untrimmed. A null
        /// value throws.
        /// </summary>
        private string ReplaceNone(string value)
        {
            string tmp = value;
            if (value.Trim().Equals("None"))
            {
                tmp = "";
            }
            return tmp;
        }

        public ControlTypes GetControlType()
        {
            return _ct;
        }

        /// <summary>
        /// Copies twelve named columns from a config row into dbDatas. A missing column makes the
        /// DataRow indexer throw, and DBNull becomes "".
        /// </summary>
        private void SetDataConfig(ref DataConfig dbDatas, DataRow dr)
        {
            dbDatas.SeriesName = dr["SERIESNAME"].ToString();
            dbDatas.DbName = dr["DBNAME"].ToString();
            dbDatas.SqlContent = dr["SQLCONTENT"].ToString();
            dbDatas.BadFlag = dr["BADFLAG"].ToString();
            dbDatas.TermDesc = dr["TERMDESC"].ToString();
            dbDatas.TimeName = dr["TIMENAME"].ToString();
            dbDatas.TimeFormat = dr["TIMEFORMAT"].ToString();
            dbDatas.TimeRange = dr["TIMERANGE"].ToString();
            dbDatas.FileServer = dr["FILESERVER"].ToString();
            dbDatas.HasWhere = dr["HasWhere"].ToString();
            dbDatas.AreaName = dr["AreaName"].ToString();
            dbDatas.GapFlag = dr["GapFlag"].ToString();
        }

        /// <summary>
        /// 剔除数据库重复数据
        /// </summary>
        /// <param name="Fieldname"></param>
        /// <returns></returns>
        public DataTable SelectDistinctByField(DataTable dt, string FieldName)
        {
            DataTable dt1 = new DataTable();
            dt1 = dt.Copy();
            DataRow[] drstr = dt1.Select("", FieldName);
            object lasttemp = null;
            for (int i = 0; i < drstr.Length; i++)
            {
                if (lasttemp == null || !ColumnEqual(lasttemp, drstr[i][FieldName]))
                {
                    lasttemp = drstr[i][FieldName];
                }
                else
                    drstr[i].Delete();
            }
            dt1.AcceptChanges();
            return dt1;
        }

        /// <summary> 
        ///  判断指定的数据行中的列值是否相等 
        /// </summary> 
        /// <param name="A">数据行A</param> 
        ///  <param name="B">数据行B</param> 
        /// <returns></returns> 
        private bool ColumnEqual(object A, object B)
        {
            if (A == DBNull.Value && B == DBNull.Value)
                return true;
            if (A == DBNull.Value || B == DBNull.Value)
                return false;

            return (A.Equals(B));
        }

        #region Event

        /// <summary>
        /// Attaches the window resizer to the eight edge and corner elements defined in the XAML.
        /// </summary>
        private void InitResizeControl()
        {
            DNBSoft.WPF.WindowResizer _resizer = new DNBSoft.WPF.WindowResizer(this);
            _resizer.addResizerLeftUp(topleft);
            _resizer.addResizerRightUp(topright);
            _resizer.addResizerLeftDown(bottomleft);
            _resizer.addResizerRightDown(bottomright);
            _resizer.addResizerLeft(left);
            _resizer.addResizerUp(top);
            _resizer.addResizerDown(bottom);
            _resizer.addResizerRight(right);
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 标题栏移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BG_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down. It is skipped while a chart
            // load is running.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (dragflag)
                this.DragMove();
            }
        }

        private void startDate_Loaded(object sender, RoutedEventArgs e)
        {
            // A start picker with no date defaults to yesterday at the current time, and the end
            // picker to now.
            DatePicker datePicker = sender as DatePicker;
            if (!datePicker.SelectedDate.HasValue)
            {
                datePicker.SelectedDate = DateTime.Now.AddDays(-1);
            }
        }

        private void endDate_Loaded(object sender, RoutedEventArgs e)
        {
            DatePicker datePicker = sender as DatePicker;
            if (!datePicker.SelectedDate.HasValue)
            {
                datePicker.SelectedDate = DateTime.Now;
            }
        }

        /// <summary>
        /// Reads the date and time pickers from mi and fills empty dates. It rejects dates after
        /// now and an end before the start. It then joins each picker date with its time picker's
        /// hour and minute, seconds 0, and queries that range. time1/time2 must hold values, which
        /// their Loaded handlers set to 00:00 and 23:59.
        /// </summary>
        private void Query_Click(object sender, RoutedEventArgs e)
        {
            contentMI.IsSubmenuOpen = false;
            this.Focus();
            DatePicker startDate = ControlOperate.GetChildObject<DatePicker>(mi, "startDate");
            DatePicker endDate = ControlOperate.GetChildObject<DatePicker>(mi, "endDate");
            TimePicker time1 = ControlOperate.GetChildObject<TimePicker>(mi, "time1");
            TimePicker time2 = ControlOperate.GetChildObject<TimePicker>(mi, "time2");

            DateTime defaultDateTime = DateTime.Now;
            //处理时分秒
            if (null == startDate.SelectedDate)
            {
                // Subtracting the current hour, minute, second and millisecond leaves midnight at
                // the start of yesterday.
                startDate.SelectedDate = defaultDateTime.AddDays(-1).AddHours(0 - defaultDateTime.Hour).AddMinutes(0 - defaultDateTime.Minute).AddSeconds(0 - defaultDateTime.Second).AddMilliseconds(0 - defaultDateTime.Millisecond);//默认0-now yesturday
            }
            if (null == endDate.SelectedDate)
            {
                endDate.SelectedDate = defaultDateTime;
            }

            // The check compares the picker dates only. Times added below can still give an end
            // later than now, such as 23:59 today.
            if (startDate.SelectedDate > DateTime.Now || endDate.SelectedDate > DateTime.Now)
            {
                MessageBox.Show("Exceed the current time!"); 
            }
            else             
            {
               if (endDate.SelectedDate < startDate.SelectedDate)
                {
                    MessageBox.Show("Begin time must be anterior to end time!");
                }
                else
                {
                    // Going through yyyyMMdd and HHmm text yields the picker's date with the time
                    // picker's hour and minute. Start date D with time 08:30 gives D 08:30:00.
                    string startDateStr = startDate.SelectedDate.Value.ToString("yyyyMMdd");
                    string startTimeStr = time1.Value.Value.ToString("HHmm");
                    DateTime start = new DateTime(
                        int.Parse(startDateStr.Substring(0, 4).ToString()),
                        int.Parse(startDateStr.Substring(4, 2).ToString()),
                        int.Parse(startDateStr.Substring(6, 2).ToString()),
                        int.Parse(startTimeStr.Substring(0, 2).ToString()),
                        int.Parse(startTimeStr.Substring(2, 2).ToString()),
                        0);
                    string endDateStr = endDate.SelectedDate.Value.ToString("yyyyMMdd");
                    string endTimeStr = time2.Value.Value.ToString("HHmm");
                    DateTime end = new DateTime(
                        int.Parse(endDateStr.Substring(0, 4).ToString()),
                        int.Parse(endDateStr.Substring(4, 2).ToString()),
                        int.Parse(endDateStr.Substring(6, 2).ToString()),
                        int.Parse(endTimeStr.Substring(0, 2).ToString()),
                        int.Parse(endTimeStr.Substring(2, 2).ToString()),
                        0);
                        


                        QueryDatas(start, end);
                    
                }           
            }
        }

        /// <summary>
        /// 从MainWindow主菜单查询按指定时间查询获取数据
        /// </summary>
        /// <param name="dtStart"></param>
        /// <param name="dtEnd"></param>
        public void QueryDataFromMainWindow(DateTime dtStart, DateTime dtEnd)
        {
            // An end before the start moves the start to the end instead of rejecting the query,
            // so the range becomes a single instant.
            contentMI.IsSubmenuOpen = false;
            this.Focus();
            if (dtEnd < dtStart)
            {
                dtStart = dtEnd;
            }
            QueryDatas(dtStart, dtEnd);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Doubling underscores makes the Label show them literally instead of as access keys.
            _title = _wTitle.Replace("_", "__");
            CreateControl();

        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void GetControlInfo(string mediaType)
        {
            // The path is relative to the current directory, not the executable folder that
            // GetProgramPath returns. The load throws when the file is missing.
            string path = Environment.CurrentDirectory + "\\xml\\" + _id + ".xml";
            XDocument document = new XDocument();
            document = XDocument.Load(path);
            _xml = document.Root.ToString();
            _ct = string2CT(mediaType);

        }

        /// <summary>
        /// Builds the control that matches _ct from the matching root element of _xml and adds it
        /// to the window. Charts go into imgPanel and the other types into imgGrid. It then runs
        /// the first query with default DateTime values, which none of the first-load branches
        /// read.
        /// </summary>
        private void CreateControl()
        {
            Chart fig;
            XDocument document;
            switch (_ct)
            {
                case ControlTypes.chart:
                    fig = new Chart();
                    document = XDocument.Parse(_xml);
                    _styleXml = document.Element("Chart");
                    fig.ChartXml = _styleXml;
                    fig.CreateByXml();
                    Thickness thick1 = new Thickness(3, 0, 2, 0);             
                    bdTitle.Margin = thick1;                   
                    imgPanel.Children.Add(fig);
                    break;
                case ControlTypes.movie:
                    ImgPlayer ip = new ImgPlayer();
                    document = XDocument.Parse(_xml);
                    _styleXml = document.Element("Movie");
                    ip.ImgPlayerXml = _styleXml;
                    ip.CreateByXml();
                    Thickness thick = new Thickness(-1, 0, -1, 0);
                    ip.Margin = thick;
                    imgGrid.Children.Add(ip);
                    break;
                case ControlTypes.multiimgs:
                    MultiImgs ifig = new MultiImgs();
                    document = XDocument.Parse(_xml);
                    _styleXml = document.Element("MultiImgs");
                    ifig.MultiImgsXml = _styleXml;
                    ifig.CreateByXml();
                    imgGrid.Children.Add(ifig);
                    break;
                case ControlTypes.singleimg:
                    SingleImg ssi = new SingleImg();
                    document = XDocument.Parse(_xml);
                    _styleXml = document.Element("SingleImg");
                    ssi.SingleImgXml = _styleXml;
                    ssi.CreateByXml();
                    ssi.Margin = new Thickness(-1, 0, -1, 0);
                    imgGrid.Children.Add(ssi);
                    break;
            }
            QueryDatas(new DateTime(), new DateTime()); ;
        }

        /// <summary>
        /// 设置默认尺寸
        /// </summary>
        /// <param name="ct"></param>
        private void AdjustPosAndSize(ControlTypes ct)
        {
            // A requested rectangle with width or height of 200 or less is replaced by the type's
            // default. A 150×400 rectangle for a chart gets 410,200,530,300. Larger rectangles are
            // used as given.
            if (_wRc.Width <=200 || _wRc.Height <= 200)
            {
                switch (_ct)
                {
                    case ControlTypes.chart:
                        _rc = chartDefault;
                        break;
                    case ControlTypes.movie:
                        _rc = movieDefault;
                        break;
                    case ControlTypes.singleimg:
                        _rc = SingleDefault;
                        break;
                    case ControlTypes.multiimgs:
                        _rc = MultiDefault;
                        break;
                }
            }
            else
            {
                _rc = _wRc;
            }
        }

        /// <summary>
        /// Matches the exact lower-case names. Any other string, including a different case, yields
        /// chart.
        /// </summary>
        private ControlTypes string2CT(string typeName)
        {
            ControlTypes ct = ControlTypes.chart;
            switch (typeName)
            {
                case "chart":
                    ct = ControlTypes.chart;
                    break;
                case "multiimgs":
                    ct = ControlTypes.multiimgs;
                    break;
                case "singleimg":
                    ct = ControlTypes.singleimg;
                    break;
                case "movie":
                    ct = ControlTypes.movie;
                    break;
            }
            return ct;
        }
        /// <summary>
        /// Disposes the player or multi-image control before the grid is cleared. Chart and
        /// SingleImg windows only have the grid cleared.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            switch (_ct)
            {
                case ControlTypes.movie:
                    ImgPlayer ip = ControlOperate.GetChildObject<ImgPlayer>(this.imgGrid);
                    if (null != ip)
                    {
                        ip.Dispose();
                    }
                    break;
                case ControlTypes.multiimgs:
                    MultiImgs ifig = ControlOperate.GetChildObject<MultiImgs>(this.imgGrid);
                    if (null != ifig)
                    {
                        ifig.Dispose();
                    }
                    break;
            }
            imgGrid.Children.Clear();
        }

        private void time1_Loaded(object sender, RoutedEventArgs e)
        {
            TimePicker tp = sender as TimePicker;
            if (!tp.Value.HasValue)
            {
                // An empty start time defaults to 00:00 today, and the end time below to 23:59.
                tp.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);
            }
        }

        private void time2_Loaded(object sender, RoutedEventArgs e)
        {
            TimePicker tp = sender as TimePicker;
            if (!tp.Value.HasValue)
            {
                tp.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0);
            }
        }

        /// <summary>
        /// After a grip resize the chart is fitted to the grid again, and image windows cap the
        /// title width at the window width minus 80.
        /// </summary>
        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (this._ct == ControlTypes.chart)
            {
                if (null != ch)
                {
                    ch.Width = Math.Floor(imgGrid.ActualWidth - 5);
                    ch.Height = Math.Floor(imgGrid.ActualHeight - 5);
                }
            }
            else if (this._ct == ControlTypes.multiimgs)
            {
                MultiImgs move = ControlOperate.GetChildObject<MultiImgs>(this.imgGrid);
                titleC.MaxWidth = Math.Floor(this.ActualWidth - 80);
            }
            else if (this._ct == ControlTypes.movie)
            {
                ImgPlayer move = ControlOperate.GetChildObject<ImgPlayer>(this.imgGrid);
                titleC.MaxWidth = this.ActualWidth - 80;

            }
        }

        /// <summary>
        /// When checked, it queries again with the pickers' date and time. If the date picker is
        /// not found, it falls back to the first config row's configured range. QueryDatas then
        /// picks the layout from xian's state.
        /// </summary>
        private void zhu_Click(object sender, RoutedEventArgs e)
        {
            DatePicker startDate = ControlOperate.GetChildObject<DatePicker>(mi, "startDate");
            DatePicker endDate = ControlOperate.GetChildObject<DatePicker>(mi, "endDate");
            TimePicker time1 = ControlOperate.GetChildObject<TimePicker>(mi, "time1");
            TimePicker time2 = ControlOperate.GetChildObject<TimePicker>(mi, "time2");

            if (zhu.IsChecked == true)
            {
                if (null != startDate)
                {
                    string startDateStr = startDate.SelectedDate.Value.ToString("yyyyMMdd");
                    string startTimeStr = time1.Value.Value.ToString("HHmm");
                    DateTime start = new DateTime(
                        int.Parse(startDateStr.Substring(0, 4).ToString()),
                        int.Parse(startDateStr.Substring(4, 2).ToString()),
                        int.Parse(startDateStr.Substring(6, 2).ToString()),
                        int.Parse(startTimeStr.Substring(0, 2).ToString()),
                        int.Parse(startTimeStr.Substring(2, 2).ToString()),
                        0);
                    string endDateStr = endDate.SelectedDate.Value.ToString("yyyyMMdd");
                    string endTimeStr = time2.Value.Value.ToString("HHmm");
                    DateTime end = new DateTime(
                        int.Parse(endDateStr.Substring(0, 4).ToString()),
                        int.Parse(endDateStr.Substring(4, 2).ToString()),
                        int.Parse(endDateStr.Substring(6, 2).ToString()),
                        int.Parse(endTimeStr.Substring(0, 2).ToString()),
                        int.Parse(endTimeStr.Substring(2, 2).ToString()),
                        0);
                    QueryDatas(start, end);
                }
                else
                {
                    DataView dv = new DataView(dataconfig);
                    dv.RowFilter = "CHARTID=" + _id.ToString();
                    DataTable dt = dv.ToTable();
                    DataConfig dbDatas = new DataConfig();
                    dbDatas.ChartId = _id.ToString();
                    SetDataConfig(ref dbDatas, dt.Rows[0]);
                    DataTable dataTable = new DataTable();
                    DateTime[] times = ChartData.GetStartAndEnd(dbDatas);
                    DateTime startTime = times[0];
                    DateTime end1 = times[1];
                    QueryDatas(startTime, end1);
                }
            }
        }

        /// <summary>
        /// Same query flow as zhu_Click. With xian checked, QueryDatas loads the &lt;id&gt;xian.xml
        /// layout for charts.
        /// </summary>
        private void xian_Click(object sender, RoutedEventArgs e)
        {
            DatePicker startDate = ControlOperate.GetChildObject<DatePicker>(mi, "startDate");
            DatePicker endDate = ControlOperate.GetChildObject<DatePicker>(mi, "endDate");
            TimePicker time1 = ControlOperate.GetChildObject<TimePicker>(mi, "time1");
            TimePicker time2 = ControlOperate.GetChildObject<TimePicker>(mi, "time2");

            if (xian.IsChecked == true)
            {
                if (null != startDate)
                {
                    string startDateStr = startDate.SelectedDate.Value.ToString("yyyyMMdd");
                    string startTimeStr = time1.Value.Value.ToString("HHmm");
                    DateTime start = new DateTime(
                        int.Parse(startDateStr.Substring(0, 4).ToString()),
                        int.Parse(startDateStr.Substring(4, 2).ToString()),
                        int.Parse(startDateStr.Substring(6, 2).ToString()),
                        int.Parse(startTimeStr.Substring(0, 2).ToString()),
                        int.Parse(startTimeStr.Substring(2, 2).ToString()),
                        0);
                    string endDateStr = endDate.SelectedDate.Value.ToString("yyyyMMdd");
                    string endTimeStr = time2.Value.Value.ToString("HHmm");
                    DateTime end = new DateTime(
                        int.Parse(endDateStr.Substring(0, 4).ToString()),
                        int.Parse(endDateStr.Substring(4, 2).ToString()),
                        int.Parse(endDateStr.Substring(6, 2).ToString()),
                        int.Parse(endTimeStr.Substring(0, 2).ToString()),
                        int.Parse(endTimeStr.Substring(2, 2).ToString()),
                        0);
                    QueryDatas(start, end);
                }
                else
                {
                    DataView dv = new DataView(dataconfig);
                    dv.RowFilter = "CHARTID=" + _id.ToString();
                    DataTable dt = dv.ToTable();
                    DataConfig dbDatas = new DataConfig();
                    dbDatas.ChartId = _id.ToString();
                    SetDataConfig(ref dbDatas, dt.Rows[0]);
                    DataTable dataTable = new DataTable();
                    DateTime[] times = ChartData.GetStartAndEnd(dbDatas);
                    DateTime startTime = times[0];
                    DateTime end1 = times[1];
                    QueryDatas(startTime, end1);
                }
            }
        }

        /// <summary>
        /// 传字幕边框
        /// </summary>
        public void SetPixel(int nPixel)
        {
            // Only movie windows pass the value on to their ImgPlayer. The other types ignore it.
            if (this._ct == ControlTypes.movie)
            {
                ImgPlayer ip = ControlOperate.GetChildObject<ImgPlayer>(this.imgGrid);
                if (null != ip)
                {
                    ip.SetImagePixel(nPixel);
                }
            }
        }

        /// <summary>
        /// 关闭画面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Clears the parent's record of this window and disables its spControl before closing.
            udpParent.cwtActiveWnd = null;
            udpParent.spControl.IsEnabled = false;
            udpParent = null;
            this.Close();
        }

        /// <summary>
        /// 在使用感应事件改变头部背景颜色
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Activated(object sender, EventArgs e)
        {
            // The header is painted solid red (RGB 255,0,0) whenever the window is activated or
            // gains focus.
            ImageBrush imgBrush = new ImageBrush();
            imgBrush.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(Environment.CurrentDirectory + "/Images/movie_title_seleted_bg.PNG"));
           SolidColorBrush imgBrush1 = new SolidColorBrush(Color.FromRgb(255, 0, 0));
            this.headPanel.Background = imgBrush1;
        }

        private void Window_GotFocus(object sender, RoutedEventArgs e)
        {
            ImageBrush imgBrush = new ImageBrush();
            imgBrush.ImageSource = new System.Windows.Media.Imaging.BitmapImage(new Uri(Environment.CurrentDirectory + "/Images/ShowWindow/movie_title_seleted_bg.PNG"));
            SolidColorBrush imgBrush1 = new SolidColorBrush(Color.FromRgb(255, 0, 0));
            this.headPanel.Background = imgBrush1;
        }

        #endregion

        #region Delegate
        /// <summary>
        /// The Load delegates are started with BeginInvoke, which runs the Background methods on
        /// thread-pool threads. The SetData delegates carry results back to the UI thread through
        /// Dispatcher.BeginInvoke, and their parameter order fixes the order of the object[]
        /// arguments there.
        /// </summary>
        private delegate void LoadDelegate(ImgPlayer ip, string start, string end, string path, bool flag,MenuItem menu, MenuItem menu1);
        private delegate void LoadMDelegate(MultiImgs ip, string start, string end, string path, bool flag,MenuItem menu, MenuItem menu1);
        private delegate void LoadCDelegate(Chart ip, string start, string end, int i, DataConfig dbdatas, Label label, MenuItem menu, MenuItem menu1);

        private delegate void SetDataDelegate(ImgPlayer ip, MenuItem menu, MenuItem menu1);
        private delegate void SetMDataDelegate(MultiImgs ip, MenuItem menu, MenuItem menu1);
        private delegate void SetCDataDelegate(Chart ip, string[] array, Label label, MenuItem menu, MenuItem menu1, DataConfig dbdatas);
        #endregion

    }
}
