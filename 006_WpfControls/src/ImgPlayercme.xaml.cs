/*
 * Plays a sequence of images as a timed slideshow, with zoom and pan. Callers pass file paths to
 * SetDatas or byte arrays to SetImages. For paths, a worker delegate either reads each file into
 * _bmpList or copies it into a per-instance temp folder listed in _localList; _local, set in
 * SetDatas from a memory estimate, picks the store. The DispatcherTimer dt drives dt_Tick, which
 * reads the chosen store inside the 1-based range typed into picFrom/picTo. Loads are tracked by
 * _isLoadingDatas and cut short through _isAbort, with a restart through ClearComplate, while
 * mouse drag and wheel edit the shared "ImageCompareResources" TransformGroup.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Diagnostics;
using System.Windows.Media.Imaging;
using System.IO;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.Collections.Generic;
using Util;



namespace WpfControls
{
    /// <summary>
    /// Interaction logic for ImgPlayercme.xaml
    /// </summary>
    public partial class ImgPlayercme : BaseControl, IDisposable
    {
        /// <summary>
        /// Folder name under the executable's directory; each instance works only inside its own
        /// subfolder named by _guidDir, built by ManageTempDir.
        /// </summary>
        public static string tempDir = "TempImages";

        /// <summary>
        /// Must be assigned before CreateByXml, which reads its child elements through SetConfig.
        /// </summary>
        public XElement ImgPlayerXml = null; //初始化配置文件
        #region 属性
        /// <summary>
        /// Signature for SendTimeEvent; the string is the _timeList entry for the frame being
        /// shown.
        /// </summary>
        public delegate void DeliverTimeDel(string time);
        /// <summary>
        /// Raised by dt_Tick only when a frame is actually put on screen, and only if something is
        /// subscribed.
        /// </summary>
        public event DeliverTimeDel SendTimeEvent;
        /// <summary>
        /// Read once by UserControl_Loaded to derive one dimension of the control from the other;
        /// None leaves both as laid out.
        /// </summary>
        public enum BindWHS { None = 0, OnWidth, OnHeight };
        private BindWHS _bindWH = BindWHS.None;
        /// <summary>
        /// 自定义标题
        /// </summary>
        public string title
        {
            get;
            set;
        }
        /// <summary>
        /// 自定义描述
        /// </summary>
        public string description
        {
            get;
            set;
        }
        /// <summary>
        /// 边框颜色
        /// </summary>
        public string borderColor
        {
            get
            {
                // The cast assumes the brush is a SolidColorBrush, which holds once the setter has
                // run; the string comes back in the A,R,G,B order that string2Color accepts.
                SolidColorBrush br = (SolidColorBrush)(bgBorder.BorderBrush);
                Color cl = br.Color;
                return Color2string(cl);
            }
            set
            {
                // The value is parsed as four comma-separated bytes in A,R,G,B order, for example
                // "255,0,0,255" gives opaque blue; any unparseable value falls back to this opaque
                // gray.
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color cl = string2Color(value, dfColor);
                SolidColorBrush br = new SolidColorBrush(cl);
                bgBorder.BorderBrush = br;
            }
        }
        /// <summary>
        /// 背景色
        /// </summary>
        public string bgColor
        {
            get
            {
                SolidColorBrush br = (SolidColorBrush)(bgBorder.Background);
                Color cl = br.Color;
                return Color2string(cl);
            }
            set
            {
                // Same A,R,G,B parsing as borderColor, but a bad value falls back to opaque white.
                Color dfColor = Color.FromRgb(255, 255, 255);
                Color cl = string2Color(value, dfColor);
                SolidColorBrush br = new SolidColorBrush(cl);
                bgBorder.Background = br;
            }
        }
        /// <summary>
        /// 按钮栏背景(栏目头的颜色)
        /// </summary>
        public string menuColor
        {
            get
            {
                SolidColorBrush br = (SolidColorBrush)(stackPanel.Background);
                Color cl = br.Color;
                return Color2string(cl);
            }
            set
            {
                // Colours the button strip stackPanel; bad input falls back to the same gray as
                // the border.
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color cl = string2Color(value, dfColor);
                SolidColorBrush br = new SolidColorBrush(cl);
                stackPanel.Background = br;
            }
        }
        /// <summary>
        /// 菜单是可见
        /// </summary>
        public bool menuVisible
        {
            get
            {
                bool isVisible = false;
                // Only Visible counts as visible, so a Collapsed panel set from elsewhere also
                // reads as false.
                if (Visibility.Visible == stackPanel.Visibility)
                {
                    isVisible = true;
                }

                return isVisible;
            }
            set
            {
                if (true == value)
                {
                    stackPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    // Hidden rather than Collapsed keeps the strip's layout space, which is why
                    // UserControl_Loaded still subtracts the strip offset only when menuVisible is
                    // true.
                    stackPanel.Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// 定义播放速度
        /// </summary>
        public double interval
        {
            get
            {
                // Milliseconds between frames. Setting it does not retime a running dt by itself;
                // StartStop_Click, Reset and the speed buttons copy it into dt.Interval.
                return _Interval;
            }
            set
            {
                _Interval = value;
            }
        }
        /// <summary>
        /// 显示张数颜色
        /// </summary>
        public string curIndexC
        {
            get
            {
                SolidColorBrush br = (SolidColorBrush)(curDisplaying.Foreground);
                Color cl = br.Color;
                return Color2string(cl);
            }
            set
            {
                // Foreground of the "n of m" counter label; parsed like the other colours with a
                // gray fallback.
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color cl = string2Color(value, dfColor);
                SolidColorBrush br = new SolidColorBrush(cl);
                curDisplaying.Foreground = br;
            }
        }
        /// <summary>
        /// 显示张数背景颜色
        /// </summary>
        public string curIndexBgC
        {
            get
            {
                SolidColorBrush br = (SolidColorBrush)(curDisplaying.Background);
                Color cl = br.Color;
                return Color2string(cl);
            }
            set
            {
                // Background of the counter label, same parsing and fallback.
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color cl = string2Color(value, dfColor);
                SolidColorBrush br = new SolidColorBrush(cl);
                curDisplaying.Background = br;
            }
        }
        /// <summary>
        /// 定义标尺最大倍数
        /// </summary>
        public double scaleRate
        {
            get
            {
                // Upper bound for wheel zoom: ZoomImage only applies a step while the resulting
                // scale stays below this value.
                return _scaleRate;
            }
            set
            {
                _scaleRate = value;
            }
        }

        /// <summary>
        /// 宽度512 1024 2048 4096
        /// </summary>
        public int imgWidth
        {
            get
            {
                // Passed as the width argument to LoadImages and Byte2Img each time a frame is
                // decoded; the rb512 to rb4096 handlers change it and reload.
                return _imgWidth;
            }
            set
            {
                _imgWidth = value;
            }
        }
        /// <summary>
        /// 定义控件绑定的启始端（宽度/高度）
        /// </summary>
        public BindWHS bindWH
        {
            get
            {
                return _bindWH;
            }
            set
            {
                _bindWH = value;
            }
        }
        /// <summary>
        /// 定义文件加载完成标志
        /// </summary>
        public bool IsComplated
        {
            get
            {
                // True while no background load is running; _isLoadingDatas is cleared on the
                // dispatcher in BackGround_AfterLoadDatas or directly in LoadDatas for empty
                // input.
                return !_isLoadingDatas;
            }
        }
        /// <summary>
        /// 是否显示播放的张数
        /// </summary>
        public bool isShowPlayNum
        {
            get
            {
                return _isShowPlayNum;
            }
            set
            {
                _isShowPlayNum = value;
            }
        }
        /// <summary>
        /// 显示张数的字体大小
        /// </summary>
        public string LabelFontSize
        {
            get
            {
                // Returns the WPF font size as text, so a size set elsewhere may come back with
                // decimals.
                return curDisplaying.FontSize.ToString();
            }
            set
            {
                try
                {
                    // Only whole numbers are accepted: "14" sets size 14, while "14.5" or an empty
                    // string throws inside int.Parse and is ignored, leaving the size unchanged.
                    curDisplaying.FontSize = int.Parse(value);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 加载完成后立即播放
        /// </summary>
        public bool nowPlay
        {
            get
            {
                // When true, SetImages, LoadDatas and ClearComplate start playback right after the
                // range boxes are read.
                return _nowPlay;
            }
            set
            {
                _nowPlay = value;
            }
        }
        /// <summary>
        /// 循环
        /// </summary>
        public bool isLoop
        {
            get
            {
                return _isLoop;
            }
            set
            {
                _isLoop = value;
                // Button look follows the flag using resources in this control's own dictionary;
                // Loop_Click flips _isLoop directly and looks styles up with FindResource instead.
                if (_isLoop)
                {
                    loop.ToolTip = "循环(开)";
                    loop.Style = (Style)this.Resources["SwingButtonOn"];
                }
                else
                {
                    loop.ToolTip = "循环(关)";
                    loop.Style = (Style)this.Resources["SwingButtonOff"];
                }
            }
        }
        #endregion

        #region fields
        /// <summary>
        /// Default decode width used until XML or a resolution radio button sets another.
        /// </summary>
        private int _imgWidth = 1024;
        /// <summary>
        /// Default zoom ceiling, replaced by maxZoomValue from the XML.
        /// </summary>
        private double _scaleRate = 5;
        /// <summary>
        /// 定时（播放速度）
        /// </summary>
        private double _Interval = 500;
        /// <summary>
        /// The configured frame interval; Reset copies it back into interval, so speed changes from
        /// the buttons last only until the next Reset.
        /// </summary>
        private double _OrInterval = 500;
        /// <summary>
        /// dt drives playback through dt_Tick; its Interval is set from interval by Reset and
        /// StartStop_Click.
        /// </summary>
        private DispatcherTimer dt = new DispatcherTimer();
        /// <summary>
        /// dtClear fires every 24 hours and rebuilds the temp folder through ManageTempDir.
        /// </summary>
        private DispatcherTimer dtClear = new DispatcherTimer();
        /// <summary>
        /// 显示播放的张数
        /// </summary>
        private bool _isShowPlayNum = true;
        /// <summary>
        /// Backing field for nowPlay.
        /// </summary>
        public bool _nowPlay = true;
        /// <summary>
        /// 忽略不存在的图片
        /// </summary>
        public bool _isIgnoreNull;
        /// <summary>
        /// 停止操作（默认超过20M或者内存操作，直接读取本地生成预览图）
        /// </summary>
        private bool _isAbort = false;//中断操作
        /// <summary>
        /// 开始停止
        /// </summary>
        private bool _startOn = true;
        /// <summary>
        /// 倒序
        /// </summary>
        private bool _isReverse = false;
        /// <summary>
        /// 循环
        /// </summary>
        private bool _isLoop = true;
        /// <summary>
        /// 检测文件是否存在标志
        /// </summary>
        private int _checkNum = -1;
        /// <summary>
        /// 本地缓存加载原始文件(大图检索时使用 内存 2个G 一般为4-5M 读取System.Drawing.System.Imaging 加载本地文件 缓存)
        /// </summary>
        private bool _local = false;
        /// <summary>
        /// 实时
        /// </summary>
        private bool _realTime = true;
        /// <summary>
        /// 第一个数据
        /// </summary>
        private bool _isFirstData = true;
        /// <summary>
        /// Name of this instance's temp subfolder, a timestamp plus a new Guid, created once on the
        /// first ManageTempDir call and kept for the life of the control.
        /// </summary>
        private string _guidDir;
        /// <summary>
        /// 当前时间
        /// </summary>
        private string _curTime = "";
        /// <summary>
        /// 当前游标
        /// </summary>
        private int _curIndex = 0;
        //绘图变量
        /// <summary>
        /// 范围最大值
        /// </summary>
        private int _rangeStart = 0;
        /// <summary>
        /// 范围最小值
        /// </summary>
        private int _rangeEnd = 0;
        /// <summary>
        /// Last pointer position used by DoImageMove to compute the pan delta of the next mouse
        /// move.
        /// </summary>
        private Point previousMousePoint = new Point();
        /// <summary>
        /// Set by the left-button-down handler on the content control and cleared on button up;
        /// drag moves need it and the pressed button together.
        /// </summary>
        private bool isLeftBtDown = false;   //左键按下
        //集合
        /// <summary>
        /// 图片集合
        /// </summary>
        private List<byte[]> _bmpList = new List<byte[]>();
        /// <summary>
        /// 访问路径集合备份
        /// </summary>
        private List<string> _playListBak = new List<string>();
        /// <summary>
        /// 保存图片的绝对路径集合
        /// </summary>
        private List<string> _timeList = new List<string>();
        /// <summary>
        /// 布局显示路径集合
        /// </summary>
        private List<string> _playingList = new List<string>();
        /// <summary>
        /// 保存图片的绝对路径集合
        /// </summary>
        private List<string> _localList = new List<string>();
        /// <summary>
        /// 是否是用PPI加载，(用PPI加载，如果切换是页面回收Clear，否则不回收)，目前从本地文件加载都是PPI加载
        /// </summary>
        private bool _isUnChangePPI;
        /// <summary>
        /// 是否是刷新操纵
        /// </summary>
        private bool _isRefresh;
        /// <summary>
        /// 是否已加载完数据
        /// </summary>
        private bool _isLoadingDatas = false;
        /// <summary>
        /// 数据是否由SetImages以字节数组设置
        /// </summary>
        private bool _isByteData = false;
                    
        #endregion
        /// <summary>
        /// Wires dt to dt_Tick, creates the temp subfolder through ManageTempDir (its first-call
        /// branch, since _guidDir is still empty) and starts the 24-hour clean-up timer.
        /// </summary>
        public ImgPlayercme()
        {
            InitializeComponent();
            //定时
            dt.Tick += new EventHandler(dt_Tick);//播放

            //管理临时文件相关变量
            ManageTempDir();
            dtClear.Tick += new EventHandler(dtClear_Tick);//清除临时文件
            dtClear.Interval = TimeSpan.FromHours(24);
            dtClear.Start();
        }
        ~ImgPlayercme()
        {
            // Runs Dispose if it was not called earlier; Dispose suppresses this finaliser once it
            // has run.
            Dispose();
        }

        #region IDisposable 成员
        /// <summary>
        /// Makes Dispose run its clean-up at most once, even if it is also reached from the
        /// finaliser.
        /// </summary>
        private bool _isDisposed = false;
        /// <summary>
        /// This instance's latest memory estimate, added to m_preValue in SetDatas; it is
        /// subtracted again before each new estimate and on Dispose so the running total does not
        /// keep growing.
        /// </summary>
        double m_lastHas = 0;
        /// <summary>
        /// 应用程序实现循环来查找需要释放的内存并为其提供更多可用内存；更可行的做法是自动或 
        /// 确定性地释放应用程序中任何不是对托管对象的内存引用的非托管资源
        /// 销毁，回收临时文件夹，回收和当前guid相同标识的文件夹
        /// </summary>
        public void Dispose()
        {
            // The estimate is removed on every call, before the _isDisposed guard, then zeroed so
            // a repeat call subtracts nothing.
            m_preValue -= m_lastHas;
            m_lastHas = 0;

            if (_isDisposed == false)
            {
                try
                {
                    //停止工作线程
                    if (_isLoadingDatas)
                    {
                        // While a load runs, clean-up is deferred: BackGround_StopWork waits on a
                        // worker thread for the load to end, then
                        // BackGround_AfterStopWorkCompleted does the same clean-up as the else
                        // branch on the dispatcher.
                        _isAbort = true;
                        StopLoadingDel sw = BackGround_StopWork;
                        sw.BeginInvoke(BackGround_StopWorkCompleted, sw);
                    }
                    else
                    {
                        // No load is running, so lists, buffers and the transform are reset
                        // immediately and the instance's temp subfolder is removed.
                        ClearAllInfo();
                        try
                        {
                            //当前路径的TempImages
                            string curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + this._guidDir;
                            DeleteDirectory(curPath);
                        }
                        catch (Exception ex1)
                        {
                        }
                        finally
                        {
                            //定时
                            dt.Tick -= new EventHandler(dt_Tick);//播放
                            // Removing a freshly created delegate works because delegates compare
                            // equal by target and method, so this detaches the handlers added in
                            // the constructor.
                            dtClear.Tick -= new EventHandler(dtClear_Tick);//清除临时文件
                        }
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    // The flag is set even when clean-up was only queued, so a second Dispose call
                    // does nothing.
                    _isDisposed = true;
                    GC.Collect();
                    GC.SuppressFinalize(this);
                }
            }
        }
        #endregion

        #region 数据处理

        /// <summary>
        /// Applies ImgPlayerXml and then Reset, so the range boxes and dt.Interval pick up the
        /// interval SetConfig just stored in _OrInterval.
        /// </summary>
        public void CreateByXml()
        {
            SetConfig(ImgPlayerXml);
            Reset();
        }
        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="strArray"></param>
        /// <returns>返回false表示批量处理时前一个数据还没有加载完成,返回true表示开始设置数据，加载数据。</returns>
        public bool SetDatas(string[] strArray, bool isRefresh = false, string[] timeList = null)
        {
            Do();
            _isByteData = false;
            // The first existing path is measured and the estimate is its size times the file
            // count times three. Example: 2 MB files, 100 paths gives 600 MB; _local turns true if
            // that exceeds 60% of available physical memory or if private bytes plus the running
            // m_preValue exceed 838,860,800 bytes. With no existing path, or on any error, _local
            // keeps its previous value.
            lock (m_Calculate)
            {
                m_preValue -= m_lastHas;
                m_lastHas = 0;
                for (int i = 0; i < strArray.Length; i++)
                {
                    string path = strArray[i];
                    if (File.Exists(path))
                    {
                        try
                        {
                            System.IO.FileInfo fl = new System.IO.FileInfo(path);
                            m_lastHas = fl.Length * strArray.Length * 3;
                            m_preValue += m_lastHas;
                            PhysicsMemoryInfo.MEMORY_INFO pmi = new PhysicsMemoryInfo.MEMORY_INFO();
                            PhysicsMemoryInfo.GlobalMemoryStatus(ref pmi);
                            double avpm = pmi.dwAvailPhys * 0.6;
                            double pms = Process.GetCurrentProcess().PrivateMemorySize64;
                            if (m_lastHas > avpm || pms + m_preValue > 838860800)
                            {
                                _local = true;
                            }
                            else
                            {
                                _local = false;
                            }
                        }
                        catch { }
                        finally
                        {
                            System.Console.WriteLine(_local);
                        }
                        // Only one file is sized; the rest are assumed to be about the same size.
                        break;
                    }
                }
            }

            bool needLoadData = false;
            // The new lists are stored before checking for a running load, so a call that arrives
            // mid-load is not lost: the pending ClearComplate restarts with these lists, and the
            // latest call wins.
            _timeList = timeList != null ? timeList.ToList() : null;
            _playListBak = strArray != null ? strArray.ToList() : null;
            this._isRefresh = isRefresh;
            // Idle: mark loading and start at once. LoadDatas receives true for isUnChangePPI, so
            // a non-refresh call clears everything first.
            if (!_isLoadingDatas)
            {
                _isLoadingDatas = true;
                LoadDatas(strArray, true, isRefresh);
                needLoadData = true;
            }
            else
            {
                // A load is running and no abort is pending yet: raise _isAbort so the loaders
                // stop at the next file, lock the buttons, and clear the temp folder on a worker
                // thread once the load has ended. A call made while an abort is already pending
                // only replaces the stored lists.
                if (!_isAbort)
                {
                    string curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + this._guidDir;
                    _isAbort = true;
                    stackPanel.IsEnabled = false;
                    AddAnimation();
                    ClearDelegate cbw = BackGround_StopLoadingDatas;
                    cbw.BeginInvoke(curPath, BackGround_StopComplated, cbw);
                }
                needLoadData = false;
            }
            // False means the data was queued behind an abort rather than started.
            return needLoadData;
        }
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="imgList"></param>
        /// <param name="timeList"></param>
        /// <returns></returns>
        public bool SetImages(List<byte[]> imgList, string[] timeList = null)
        {
            // Playback is stopped and every list cleared before the buffers are replaced, and
            // _local is forced off so dt_Tick and step_Click read _bmpList.
            ppiMI.IsEnabled = false;
            Pause();
            ClearAllInfo();
            _local = false;
            Do();
            _isByteData = true;
            // The caller's list is copied, so clearing the buffers later leaves it intact.
            _bmpList = imgList != null ? new List<byte[]>(imgList) : new List<byte[]>();

            if (null != imgList)
            {
                bool isRefresh = false;

                _timeList = timeList != null ? timeList.ToList() : null;

                // One empty placeholder per image keeps _playListBak.Count equal to the image
                // count, which GetPlayNums and the "n of m" label rely on.
                _playListBak = new List<string>();
                for (int i = 0; i < imgList.Count; i++)
                {
                    _playListBak.Add("");
                }
                _isRefresh = false;
                // The range boxes are filled before GetPlayNums reads them; ClearAllInfo's Reset
                // set them from the empty list just before.
                picFrom.Text = "1";
                picTo.Text = imgList.Count.ToString();

                // No background load is involved here, so _isLoadingDatas is left untouched and
                // the range can be read and playback started right away.
                GetPlayNums();
                if (nowPlay)
                {
                    StartStop_Click(null, null);
                }
            }
            else
            {
                _timeList = null;
                _playListBak = null;
                // Null input clears the range boxes, so later GetPlayNums calls fail the parse and
                // fall back to their defaults.
                picFrom.Text = "";
                picTo.Text = "";
            }
            return true;
        }
        #endregion

        #region 初始化（配置文件）
        /// <summary>
        /// 获取配置
        /// </summary>
        /// <returns></returns>
        private XElement GetConfig()
        {
            //0.ImgPlayerxml文件(//!展示组件)
            XElement ip = new XElement("ImgPlayer",
                new XElement("description", description),    //描述
                //下面的是自定义的部分
                new XComment("边框颜色"),
                new XElement("borderColor", borderColor),
                new XComment("背景颜色"),
                new XElement("bgColor", bgColor),
                new XComment("按钮栏颜色"),
                new XElement("menuColor", menuColor),
                new XComment("菜单是否可见"),
                new XElement("menuVisible", menuVisible.ToString()),
                new XComment("播放速度（时间间隔，毫秒）"),
                new XElement("interval", interval.ToString()),
                new XComment("图片放大的最大比例"),
                new XElement("maxZoomValue", scaleRate.ToString())
                );

            // Builds the appearance settings as an element; colours come from the property getters
            // as A,R,G,B strings, and booleans and numbers use their default ToString forms.
            XDeclaration xd = new XDeclaration("1.0", "utf-8", "");
            XDocument xdoc = new XDocument(xd, ip);

            return ip;
        }
        /// <summary>
        /// 解析配置并且设置到相应的属性中
        /// </summary>
        /// <param name="xl"></param>
        private void SetConfig(XElement xl)
        {
            // Required elements are read in order and any missing or unparseable one jumps to the
            // catch below, so the settings before it stay applied and the ones after it keep their
            // old values. For example, a bad maxZoomValue leaves the three colours set but
            // menuVisible, interval and the rest unchanged.
            try
            {
                borderColor = xl.Element("borderColor").Value;
                bgColor = xl.Element("bgColor").Value;
                menuColor = xl.Element("menuColor").Value;
                scaleRate = double.Parse(xl.Element("maxZoomValue").Value);
                // Case-sensitive: only the exact text "true" shows the menu; "True" hides it.
                menuVisible = xl.Element("menuVisible").Value.Equals("true");
                // Both are set so that Reset later restores this configured speed.
                _OrInterval = interval = double.Parse(xl.Element("interval").Value);
                curIndexC = xl.Element("curIndexC").Value;
                curIndexBgC = xl.Element("curIndexBgC").Value;
                imgWidth = int.Parse(xl.Element("imgWidth").Value);
                try
                {
                    // isShowPlayNum, LabelFontSize and NowPlay are optional: each has its own try
                    // so a missing element is simply skipped.
                    isShowPlayNum = bool.Parse(xl.Element("isShowPlayNum").Value);
                    if (!isShowPlayNum)
                    {
                        curDisplaying.Visibility = Visibility.Hidden;
                    }
                }
                catch
                {

                }
                try
                {
                    LabelFontSize = xl.Element("LabelFontSize").Value;
                }
                catch
                {

                }
                try
                {
                    nowPlay = bool.Parse(xl.Element("NowPlay").Value);
                }
                catch
                {

                }
                // Parsed by member name, ignoring case, so "onwidth" gives OnWidth; this element
                // is still required and a failure here shows the error box.
                bindWH = (BindWHS)(Enum.Parse(typeof(BindWHS), xl.Element("bindWidthHeight").Value, true));
            }
            catch (Exception ex1)
            {
                // Any failure in the required part ends here with a generic message box and no
                // rethrow.
                MessageBox.Show("Error!");
            }
            finally
            {
            }
        }
        #endregion

        #region 重置相关所有内容
        /// <summary>
        /// Signature for the background clean-up started by SetDatas and ManageTempDir.
        /// </summary>
        private delegate void ClearDelegate(string curPath);
        private void ManageTempDir()
        {
            // On the first call _guidDir is empty, so this path is only the tempDir folder; it is
            // rebuilt below once the name exists.
            string curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + _guidDir;
            if (string.IsNullOrEmpty(_guidDir))
            {
                // Timestamp plus a new Guid keeps the folder unique per instance even when several
                // players start in the same second.
                this._guidDir = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString();
                curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + this._guidDir;
                Directory.CreateDirectory(curPath);
            }
            else
            {
                // Later calls, from dtClear_Tick, stop playback and run the same abort-and-restart
                // sequence as a mid-load SetDatas: wait for any load, empty the folder, then
                // ClearComplate reloads from the stored lists.
                Reset();
                _isAbort = true;
                stackPanel.IsEnabled = false;
                AddAnimation();
                ClearDelegate cbw = BackGround_StopLoadingDatas;
                IAsyncResult ir = cbw.BeginInvoke(curPath, BackGround_StopComplated, cbw);
            }
        }
        private void BackGround_StopLoadingDatas(string curPath)
        {
            // Spins until BackGround_AfterLoadDatas clears the flag on the dispatcher, so this
            // must run on a worker thread; on the UI thread the flag could never change.
            while (_isLoadingDatas)
            {

            }
            //后台线程工作
            ClearFiles(curPath);
        }
        /// <summary>
        /// Called on the worker thread when the clean-up delegate finishes; EndInvoke rethrows any
        /// exception the worker raised.
        /// </summary>
        private void BackGround_StopComplated(IAsyncResult result)
        {
            (result.AsyncState as ClearDelegate).EndInvoke(result);
            ClearDelegate cbw = result.AsyncState as ClearDelegate;
            cbw -= BackGround_StopLoadingDatas;
            cbw = null;
            result = null;
            // ClearComplate touches controls, so it is queued onto the dispatcher instead of
            // running on the worker thread.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompleteWorkDel(ClearComplate));
        }
        private void ClearComplate()
        {
            // _isAbort must be cleared before reloading, because the loader loops return at once
            // while it is set.
            _isAbort = false;
            stackPanel.IsEnabled = true;
            RemoveAnimation();
            // Byte data has no real paths, only placeholders, so it is not reloaded; playback is
            // simply restarted over the existing buffers.
            if (_isByteData)
            {
                if (null != _playListBak && _playListBak.Count > 0)
                {
                    GetPlayNums();
                    if (nowPlay)
                    {
                        StartStop_Click(null, null);
                    }
                }
                return;
            }
            // The four branches pass the stored path and time lists on to SetDatas, using null
            // where a list is absent.
            if (null != _timeList)
            {
                if (null != _playListBak)
                {
                    SetDatas(_playListBak.ToArray(), false, _timeList.ToArray());
                }
                else
                {
                    SetDatas(null, false, _timeList.ToArray());
                }
                
            }
            else
            {
                if (null != _playListBak)
                {
                    SetDatas(_playListBak.ToArray(), false, null);
                }
                else
                {
                    SetDatas(null, false, null);
                }
            }
        }
        private void ClearFiles(string curPath)
        {
            try
            {
                // Deletes the folder with everything in it and recreates it empty; exceptions are
                // swallowed, so a file in use ends the clean-up silently.
                if (System.IO.Directory.Exists(curPath))
                {
                    System.IO.Directory.Delete(curPath, true);
                }
                System.IO.Directory.CreateDirectory(curPath);
            }
            catch (Exception ex1)
            {
            }
        }
        /// <summary>
        /// Signature of the wait used by Dispose; its bool result is not read by the completion
        /// callback.
        /// </summary>
        private delegate bool StopLoadingDel();
        private delegate void CompleteWorkDel();
        private bool BackGround_StopWork()
        {
            // Same spin as BackGround_StopLoadingDatas: it ends only after the dispatcher has run
            // BackGround_AfterLoadDatas.
            while (_isLoadingDatas)
            {

            }
            //后台线程工作
            _isAbort = false;
            return true;
        }
        private void BackGround_StopWorkCompleted(IAsyncResult result)
        {
            (result.AsyncState as StopLoadingDel).EndInvoke(result);
            StopLoadingDel sw = result.AsyncState as StopLoadingDel;
            sw -= BackGround_StopWork;
            sw = null;
            result = null;
            // The deferred disposal clean-up touches controls, so it is queued onto the
            // dispatcher.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompleteWorkDel(BackGround_AfterStopWorkCompleted));
        }
        private void BackGround_AfterStopWorkCompleted()
        {
            // Same clean-up Dispose runs directly when no load is in progress.
            ClearAllInfo();

            try
            {
                //当前路径的TempImages
                string curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + this._guidDir;
                DeleteDirectory(curPath);
            }
            catch (Exception ex1)
            {
            }
            finally
            {
                //定时
                dt.Tick -= new EventHandler(dt_Tick);//播放
                dtClear.Tick -= new EventHandler(dtClear_Tick);//清除临时文件
            }
        }
        /// <summary>
        /// 清除所有信息
        /// </summary>
        private void ClearAllInfo()
        {
            // Stops the timer, empties both path lists and the byte buffers, then Reset, which
            // sees the empty lists and blanks the range boxes.
            Pause();
            _playingList.Clear();
            _localList.Clear();
            ClearAll();
            
            Reset();
        }
        /// <summary>
        /// 初始化缺省值
        /// </summary>
        private void Reset()
        {
            //初始化
            Pause();
            // Playback direction and looping go back to their defaults: forward and looping.
            if (_isReverse)
            {
                reverse.ToolTip = "倒序(关)";
                _isReverse = false;
            }
            if (!_isLoop)
            {
                loop.ToolTip = "循环(开)";
                _isLoop = true;
            }
            if(null != ignoreCheck)
            {
                ignoreCheck.IsChecked = _isIgnoreNull;
            }
            // The counter is hidden until the next dt_Tick makes it visible again.
            if(null != curDisplaying&&_isShowPlayNum)
            {
                curDisplaying.Visibility = Visibility.Hidden;
            }
            if (null != ImgShow)
            {
                ImgShow.Source = null;
            }
            // Both transforms are replaced with fresh identity ones to undo zoom and pan;
            // ZoomImage and DoImageMove expect the scale at index 0 and the translate at index 1,
            // so that order must be kept.
            TransformGroup group = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(group != null, "Can't find transform group from image compare panel resource");
            ScaleTransform scale = group.Children[0] as ScaleTransform;
            TranslateTransform translate = group.Children[1] as TranslateTransform;
            scale = new ScaleTransform();
            translate = new TranslateTransform();
            group.Children[0] = scale;
            group.Children[1] = translate;
            previousMousePoint = new Point();
            // The range boxes are filled from whichever store dt_Tick will read, chosen by _local.
            if (_local)
            {
                if (_localList.Count > 0)
                {
                    picFrom.Text = "1";
                    picTo.Text = _localList.Count.ToString();
                }
                else
                {
                    picFrom.Text = "";
                    picTo.Text = "";
                }
            }
            else
            {
                if (_bmpList.Count > 0)
                {
                    picFrom.Text = "1";
                    picTo.Text = _bmpList.Count.ToString();
                }
                else
                {
                    picFrom.Text = "";
                    picTo.Text = "";
                }
            }
            // Playback restarts at the first frame, and the speed returns to the configured value
            // and is applied to dt.
            _curIndex = 0; //当前位置
            //初始化播放速度
            interval = _OrInterval;
            dt.Interval = TimeSpan.FromMilliseconds(interval);
        }
        /// <summary>
        /// Each call adds one overlay; callers pair it with exactly one RemoveAnimation, from
        /// BackGround_AfterLoadDatas or ClearComplate.
        /// </summary>
        private void AddAnimation()
        {
            WaitingAnimation wa = new WaitingAnimation();
            bgGrid.Children.Add(wa);
        }
        private void RemoveAnimation()
        {
            int count = bgGrid.Children.Count;
            System.Type wa = typeof(WaitingAnimation);
            // Only the first overlay of exactly type WaitingAnimation is removed, and the loop
            // stops right away because the count was taken before the collection changed.
            for (int n = 0; n < count; n++)
            {
                object obj = bgGrid.Children[n];
                if (wa.Equals(obj.GetType()))
                {
                    bgGrid.Children.Remove(obj as UIElement);
                    break;
                }
            }
        }
        #endregion
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="strArray">数据</param>
        /// <param name="isUnChangePPI">是否PPI改变时保留加载的数据，默认true</param>
        private void LoadDatas(string[] strArray, bool isUnChangePPI, bool isRefresh)
        {
            // True comes from SetDatas: everything is cleared unless this is a refresh. False
            // comes from a resolution change: only playback state is reset. The cache path list
            // is rebuilt by every load.
            _isUnChangePPI = isUnChangePPI;
            // True from SetDatas clears everything except on a refresh; false from a resolution
            // change only resets playback state, keeping buffers until the loader replaces them.
            if (isUnChangePPI)
            {
                if (!isRefresh)
                {
                    ClearAllInfo();
                }
                else
                {
                    Reset();
                }
            }
            else
            {
                Reset();
            }
            // Cleared on every load because LoadImage2LocalDrive appends one entry per path.
            _localList.Clear();
            // On an in-memory refresh the previous list is kept, because BackGround_LoadingDatas
            // compares against it for the incremental path and then replaces it.
            if (!(isUnChangePPI && isRefresh) || _local)
            {
                _playingList = strArray != null ? strArray.ToList() : null;
            }
            //第一张图片
            SetFirstImage(strArray);

            if (null != strArray && strArray.Length > 0)
            {
                picFrom.Text = "1";
                picTo.Text = strArray.Length.ToString();

                // The buttons stay disabled and the overlay stays up until
                // BackGround_AfterLoadDatas runs; the worker gets its own copy of the paths.
                stackPanel.IsEnabled = false;
                AddAnimation();
                LoadingDatasDel ldd = BackGround_LoadingDatas;
                ldd.BeginInvoke(strArray.ToList(), isRefresh, BackGround_LoadCompleted, ldd);
            }
            else
            {
                // With nothing to load no worker starts, so the flag must be cleared here or every
                // later SetDatas would take the abort path.
                _isLoadingDatas = false;
                picFrom.Text = "";
                picTo.Text = "";
            }

            // Playback may start while the worker is still filling the store; dt_Tick leaves
            // frames alone until their index is below the loaded count.
            if (_playListBak.Count > 0)
            {
                GetPlayNums();
                if (nowPlay)
                {
                    StartStop_Click(null, null);
                }
            }
        }
        /// <summary>
        /// Signature of the background loader started by LoadDatas.
        /// </summary>
        private delegate void LoadingDatasDel(List<string> list, bool isRefresh);
        private void BackGround_LoadingDatas(List<string> list, bool isRefresh)
        {
            try
            {
                #region 图片加载
                //以待加载的文件当前生成的图片(大于20M) 图片大小假设2500*2500(开发者可自己配置起始值)
                if (_local)
                {
                    // Large sets are copied to disk and decoded per frame from the copies, instead
                    // of being held in memory.
                    LoadImage2LocalDrive(list);
                }
                else
                {
                    //用PPI方式加载那么需要卸载原来的
                    if (_isUnChangePPI && isRefresh)
                    {
                        // The incremental path reuses buffers by looking up old positions, which
                        // only lines up when the old paths and buffers correspond one to one.
                        if (_playingList.Count == _bmpList.Count && _playingList.Count > 0)
                        {
                            UpdateImage2bmpList(list, _playingList);
                        }
                        else
                        {
                            LoadImage2bmpList(list);
                        }
                        // The new list becomes the baseline for the next refresh comparison.
                        _playingList = list;
                    }
                    else
                    {
                        LoadImage2bmpList(list);
                    }
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions are reported and caught here, so the completion callback still runs
                // and the loading flag is still cleared.
                System.Windows.MessageBox.Show(ex.Message);
            }
            finally
            {

            }
        }
        private void BackGround_LoadCompleted(IAsyncResult result)
        {
            (result.AsyncState as LoadingDatasDel).EndInvoke(result);
            LoadingDatasDel ldd = result.AsyncState as LoadingDatasDel;
            ldd -= BackGround_LoadingDatas;
            ldd = null;
            result = null;
            // BackGround_AfterLoadDatas is where a worker load clears _isLoadingDatas; the
            // spin-waits in the stop methods end only after this queued call runs.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompleteWorkDel(BackGround_AfterLoadDatas));
        }
        private void BackGround_AfterLoadDatas()
        {
            stackPanel.IsEnabled = true;
            RemoveAnimation();
            _isLoadingDatas = false;
        }
        #region 加载图片并保存
        /// <summary>
        /// 加载图片并保存
        /// </summary>
        /// <param name="list"></param>
        private void LoadImage2LocalDrive(List<string> list)
        {
            //当前路径的TempImages
            string curPath = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + this._guidDir;
            // Each source keeps its parent folder's name under the instance folder. Example:
            // "D:\data\run1\a.png" becomes curPath + "\run1\a.png".
            Directory.CreateDirectory(curPath);
            string filePath = "";
            string tempPath = "";
            string fileName = "";
            for (int i = 0; i < list.Count; i++)
            {
                // An abort ends the loop early, leaving _localList shorter than the input.
                if (_isAbort)
                {
                    return;
                }
                filePath = list.ElementAt<string>(i);

                try
                {
                    // A path with no backslash makes LastIndexOf return -1, so Substring throws
                    // and the catch records an empty entry for it.
                    tempPath = filePath.Substring(0, filePath.LastIndexOf('\\'));
                    tempPath = tempPath.Substring(tempPath.LastIndexOf('\\'));
                    fileName = filePath.Substring(filePath.LastIndexOf('\\'));
                    if (!Directory.Exists(curPath + tempPath))
                    {
                        Directory.CreateDirectory(curPath + tempPath);
                    }
                    tempPath = curPath + tempPath + fileName;

                    //生成原图
                    BitmapImage img = new BitmapImage();
                    // An existing copy is not overwritten, and a missing source is not copied, yet
                    // its target path is still listed; dt_Tick's File.Exists then treats it as
                    // missing.
                    if (!File.Exists(tempPath))
                    {
                        if (File.Exists(filePath))
                        {
                            File.Copy(filePath, tempPath);
                        }
                    }
                }
                catch (Exception ex1)
                {
                    tempPath = "";
                }
                finally
                {
                    // In finally, so every processed path adds exactly one entry, keeping
                    // _localList index-aligned with the input.
                    _localList.Add(tempPath);
                }
            }
        }
        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="list"></param>
        private void LoadImage2bmpList(List<string> list)
        {
            // Rebuilt from scratch with one entry per path: null for a missing file and also for a
            // read error, which additionally shows a message box.
            if (null != _bmpList)
            {
                _bmpList.Clear();
            }
            for (int i = 0; i < list.Count; i++)
            {
                // An abort returns early, leaving a list shorter than the input.
                if (_isAbort)
                {
                    return;
                }
                string filePath = list.ElementAt<string>(i);
                byte[] tempBuffer = null; //缓存流
                if (File.Exists(filePath))
                {
                    #region 加载文件
                    try
                    {
                        tempBuffer = GetByteFromFile(filePath);
                    }
                    catch (Exception ex1)
                    {
                        System.Windows.MessageBox.Show(ex1.Message);
                    }
                    #endregion
                }
                else
                {
                    tempBuffer = null;
                }
                _bmpList.Add(tempBuffer);
            }
        }
        /// <summary>
        /// 加载图片(只加载新增图片。增量)
        /// </summary>
        /// <param name="list"></param>
        private void UpdateImage2bmpList(List<string> newlist, List<string> oldlist)
        {
            // Each new path reuses the buffer of the same path in the old list, and only unknown
            // paths are read from disk. Example: old [a,b,c], new [b,c,d] reuses buffers 1 and 2
            // and reads d. _bmpList is swapped first, so ticks during the update see the growing
            // new list.
            List<byte[]> tmp = _bmpList;
            _bmpList = new List<byte[]>();
            for (int i = 0; i < newlist.Count; i++)
            {
                if (_isAbort)
                {
                    // On abort the new list keeps only the entries built so far.
                    break;
                }
                int num = GetNum(newlist.ElementAt<string>(i), oldlist);
                if (-1 != num)
                {
                    AddExisted(num, ref _bmpList, ref tmp);
                }
                else
                {
                    string filePath = newlist.ElementAt<string>(i);
                    byte[] tempBuffer = null; //缓存流
                    if (File.Exists(filePath))
                    {
                        #region 加载文件
                        try
                        {
                            tempBuffer = GetByteFromFile(filePath);
                        }
                        catch (Exception ex1)
                        {
                        }
                        finally
                        {
                        }
                        #endregion
                    }
                    else
                    {
                        tempBuffer = null;
                    }
                    _bmpList.Add(tempBuffer);
                }
            }
            //清除变量tmp
            for (int i = 0; i < tmp.Count; i++)
            {
                tmp[i] = null;
            }
            tmp.Clear();
        }
        private int GetNum(string path, List<string> oldlist)
        {
            // Linear, exact and case-sensitive match returning the first index, or -1 when absent;
            // a duplicated old path always maps to its first copy.
            int num = -1;
            for (int i = 0; i < oldlist.Count; i++)
            {
                if (path.Equals(oldlist.ElementAt<string>(i)))
                {
                    num = i;
                    break;
                }
            }
            return num;
        }
        private void AddExisted(int num, ref List<byte[]> newBmpList, ref List<byte[]> oldBmpList)
        {
            // Appends the old buffer at that position to the new list, keeping its reference
            // rather than reading the file again.
            newBmpList.Add(oldBmpList.ElementAt<byte[]>(num));
        }
        #endregion

        #region 布局相关
        private void SetFirstImage(string[] ps)
        {
            if (null != ps)
            {
                // Searches the whole array from the start and also sets _checkNum as a side
                // effect; an empty array gives end -1, so the search returns null and
                // File.Exists(null) is false.
                string wfile_exist = GetFirstExistPath(ps.ToList(), 0, ps.Length - 1, true);
                if (File.Exists(wfile_exist))
                {
                    BitmapImage bmp = LoadImages(wfile_exist, imgWidth);
                    if (null != bmp)
                    {
                        ImgShow.Source = bmp;
                        ImgShow.UpdateLayout();
                    }
                }
            }
        }
        #endregion
        #region 事件
        /// <summary>
        /// 时间间隔事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dt_Tick(object sender, EventArgs e)
        {
            // With no items this tick just pauses playback. Otherwise, in both directions,
            // _curIndex is the zero-based index of the frame to show on this tick.
            if (_playListBak.Count > 0)
            {
                // The counter hidden by Reset reappears on the first tick.
                if (Visibility.Visible != curDisplaying.Visibility)
                {
                    curDisplaying.Visibility = Visibility.Visible;
                }
                string wfile_exist = "";
                BitmapImage bmp;
                if (false == _isReverse)
                {
                    // Forward mode: an index outside the 1-based range wraps to its start when
                    // looping, or stops and rewinds so the next Start begins there. Example: range
                    // 3..5 covers indexes 2..4; after index 4 the index is 5, and the next tick
                    // returns to 2.
                    if (_curIndex < _rangeStart - 1 || _curIndex > _rangeEnd - 1)
                    {
                        if (_isLoop)
                        {
                            _curIndex = _rangeStart - 1;
                        }
                        else
                        {
                            Pause();
                            _curIndex = _rangeStart - 1;
                            return;
                        }
                    }
                    else
                    {

                    }
                    if (_local)
                    {
                        // Indexes not yet loaded leave the tick doing nothing, so playback waits
                        // for the loader.
                        if (_curIndex < _localList.Count)
                        {
                            if (File.Exists(_localList[_curIndex]))
                            {
                                ImgShow.Source = LoadImages(_localList[_curIndex], imgWidth);
                                //滑标显示 判断是否存在加载
                                if (null != SendTimeEvent)
                                {
                                    // _timeList is read at the frame's index, so it must have an
                                    // entry for each frame shown while someone is subscribed.
                                    _curTime = _timeList[_curIndex];
                                    SendTimeEvent(_curTime);//传数据
                                }
                            }
                            else
                            {
                                if (_isIgnoreNull)
                                {
                                    // Skip mode searches forward from the missing index itself.
                                    // Example: range 1..5, entries [a,-,-,d,e], index 1: the
                                    // search over 1..4 finds 3 and shows d, the index becomes 4,
                                    // and the label reads "4 of 5". With skip mode off, nothing
                                    // new is drawn and the index just moves on.
                                    this._checkNum = _curIndex++;
                                    // The search end is clamped to the last loaded entry when the
                                    // range reaches past what is loaded.
                                    if (_rangeEnd > _localList.Count)
                                    {
                                        wfile_exist = GetFirstExistPath(_localList, _checkNum, _localList.Count - 1, true);
                                    }
                                    else
                                    {
                                        wfile_exist = GetFirstExistPath(_localList, _checkNum, _rangeEnd - 1, true);
                                    }
                                    _curIndex = _checkNum;
                                    if (_checkNum < _rangeEnd && null != wfile_exist)
                                    {
                                        ImgShow.Source = LoadImages(wfile_exist, imgWidth);

                                        //滑表显示
                                        if (null != SendTimeEvent)
                                        {
                                            _curTime = _timeList[_curIndex];
                                            SendTimeEvent(_curTime);//传数据
                                        }
                                    }
                                    else
                                    {
                                        // Nothing left in range: jumping to _rangeEnd blocks the
                                        // increment below, so the next tick wraps or stops.
                                        _curIndex = _rangeEnd;
                                    }
                                }
                            }
                            // The increment happens only inside the range, and the label then
                            // shows the 1-based number of the frame just handled.
                            if (_curIndex >= _rangeStart - 1 && _curIndex < _rangeEnd)
                            {
                                _curIndex++;
                            }
                            curDisplaying.Content = _curIndex.ToString() + " of " + _playListBak.Count;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        // Same logic over the in-memory buffers, where a null entry is a missing
                        // or unreadable file and frames are decoded with Byte2Img at imgWidth.
                        if (_curIndex < _bmpList.Count)
                        {
                            if (null != _bmpList[_curIndex])
                            {
                                ImgShow.Source = Byte2Img(_bmpList[_curIndex], imgWidth);

                                //滑表显示
                                if (null != SendTimeEvent)
                                {
                                    _curTime = _timeList[_curIndex];
                                    SendTimeEvent(_curTime);//传数据
                                }
                            }
                            else
                            {
                                if (_isIgnoreNull)
                                {
                                    this._checkNum = _curIndex++;
                                    if (_rangeEnd > _bmpList.Count)
                                    {
                                        bmp = GetFirstExistImg(_bmpList, _checkNum, _bmpList.Count - 1, true);
                                    }
                                    else
                                    {
                                        bmp = GetFirstExistImg(_bmpList, _checkNum, _rangeEnd - 1, true);
                                    }
                                    _curIndex = _checkNum;
                                    if (_checkNum < _rangeEnd && null != bmp)
                                    {
                                        ImgShow.Source = bmp;

                                        //滑表显示
                                        if (null != SendTimeEvent)
                                        {
                                            _curTime = _timeList[_curIndex];
                                            SendTimeEvent(_curTime);//传数据
                                        }
                                    }
                                    else
                                    {
                                        _curIndex = _rangeEnd;
                                    }
                                }
                            }
                            if (_curIndex >= _rangeStart - 1 && _curIndex < _rangeEnd)
                            {
                                _curIndex++;
                            }
                            curDisplaying.Content = _curIndex.ToString() + " of " + _playListBak.Count;
                        }
                        else
                        {
                        }
                    }
                }
                else
                {
                    // Reverse mode wraps to the range end instead. Example: range 1..5, index 4
                    // shows the fifth frame, the label reads "5 of 5", and the index becomes 3.
                    if (_curIndex < _rangeStart - 1 || _curIndex > _rangeEnd - 1)
                    {
                        if (_isLoop)
                        {
                            _curIndex = _rangeEnd - 1;
                        }
                        else
                        {
                            Pause();
                            _curIndex = _rangeEnd - 1;
                            return;
                        }
                    }
                    else
                    {

                    }
                    if (_local)
                    {
                        if (_curIndex < _localList.Count)
                        {
                            if (File.Exists(_localList[_curIndex]))
                            {
                                ImgShow.Source = LoadImages(_localList[_curIndex], imgWidth);
                                //滑表显示
                                if (null != SendTimeEvent)
                                {
                                    _curTime = _timeList[_curIndex];
                                    SendTimeEvent(_curTime);//传数据
                                }
                            }
                            else
                            {
                                if (_isIgnoreNull)
                                {
                                    // The backward search runs from the missing index down to the
                                    // range start; if nothing is found, the index is set to the
                                    // start and the decrement below pushes it out of range, so the
                                    // next tick wraps.
                                    this._checkNum = _curIndex--;
                                    wfile_exist = GetFirstExistPath(_localList, _checkNum, _rangeStart - 1, false);
                                    _curIndex = _checkNum;
                                    if (_checkNum >= _rangeStart - 1 && null != wfile_exist)
                                    {
                                        ImgShow.Source = LoadImages(wfile_exist, imgWidth);

                                        //滑表显示
                                        if (null != SendTimeEvent)
                                        {
                                            _curTime = _timeList[_curIndex];
                                            SendTimeEvent(_curTime);//传数据
                                        }
                                    }
                                    else
                                    {
                                        _curIndex = _rangeStart - 1;
                                    }
                                }
                            }
                            // The label is computed before the decrement, so it shows the frame
                            // just handled.
                            curDisplaying.Content = (_curIndex + 1) + " of " + _playListBak.Count;
                            _curIndex--;
                        }
                        else
                        {
                        }
                    }
                    else
                    {
                        if (_curIndex < _bmpList.Count)
                        {
                            if (null != _bmpList[_curIndex])
                            {
                                ImgShow.Source = Byte2Img(_bmpList[_curIndex], imgWidth);

                                //滑表显示
                                if (null != SendTimeEvent)
                                {
                                    _curTime = _timeList[_curIndex];
                                    SendTimeEvent(_curTime);//传数据
                                }
                            }
                            else
                            {
                                if (_isIgnoreNull)
                                {
                                    // Same backward skip over the buffers, decoding the first
                                    // non-null entry found at or below the current index.
                                    this._checkNum = _curIndex--;
                                    bmp = GetFirstExistImg(_bmpList, _checkNum, _rangeStart - 1, false);
                                    _curIndex = _checkNum;
                                    if (_checkNum >= _rangeStart - 1 && null != bmp)
                                    {
                                        ImgShow.Source = bmp;

                                        //滑表显示
                                        if (null != SendTimeEvent)
                                        {
                                            _curTime = _timeList[_curIndex];
                                            SendTimeEvent(_curTime);//传数据
                                        }
                                    }
                                    else
                                    {
                                        _curIndex = _rangeStart - 1;
                                    }
                                }
                            }
                            curDisplaying.Content = (_curIndex + 1) + " of " + _playListBak.Count;
                            _curIndex--;
                        }
                        else
                        {
                        }
                    }
                }
            }
            else
            {
                Pause();
            }
            // Asks WPF to re-evaluate command CanExecute states after the frame change.
            CommandManager.InvalidateRequerySuggested();
        }
        /// <summary>
        /// 临时文件管理事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dtClear_Tick(object sender, EventArgs e)
        {
            // dtClear already ticks on the dispatcher; this queues the temp-folder reset as a
            // separate Normal-priority item rather than running it inside the tick.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(delegate
            {
                //重新命名当前目录的tempdir文件夹，并清空相应的内容,创建新的tempdir文件夹,将页面可考虑换成其他方式解决
                ManageTempDir(); //重置文件管理
            }));
        }
        #region draw
        /// <summary>
        /// 鼠标按下压住
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void contentControl1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Records where the drag starts so the first move has a previous point to take its
            // delta from.
            previousMousePoint = e.GetPosition(this);
            isLeftBtDown = true;
        }
        private void contentControl1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isLeftBtDown = false;
        }
        private void contentControl1_MouseMove(object sender, MouseEventArgs e)
        {
            ContentControl image = sender as ContentControl;
            if (null == image)
            {
            }
            else
            {
                // The pressed-button check also ends a drag whose button-up happened outside the
                // control, because no Up event reset the flag.
                if (isLeftBtDown && e.LeftButton == MouseButtonState.Pressed)
                {
                    DoImageMove(image, e.GetPosition(image));
                }
            }
        }
        private void contentControl1_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            ContentControl image = sender as ContentControl;
            if (null == image)
            {
            }
            else
            {
                TransformGroup group = FindResource("ImageCompareResources") as TransformGroup;
                Debug.Assert(group != null, "Can't find transform group from image compare panel resource");
                Point p = e.GetPosition(image);
                // One standard wheel notch (Delta 120) changes the scale by 0.12; scrolling down
                // gives a negative step.
                double scale = e.Delta * 0.001;
                ZoomImage(group, p, scale);
            }
        }
        private void ZoomImage(TransformGroup group, Point point, double scale)
        {
            Debug.Assert(group != null, "Oops, ImageCompareResources is removed from current control's resource");
            // Maps the cursor back to untransformed image coordinates so that the same image point
            // can be kept under the cursor after scaling.
            Point inversePoint = group.Inverse.Transform(point);

            ScaleTransform scale1 = group.Children[0] as ScaleTransform;

            // Zooming out to 1 or below snaps back to no zoom and no offset; a step that would
            // reach scaleRate or more is ignored. Example with scaleRate 5: at 4.9 a +0.12 step
            // would give 5.02, so nothing changes.
            if (scale1.ScaleX + scale > 1)
            {
                if (scale1.ScaleX + scale < scaleRate)
                {
                    scale1.ScaleX += scale;
                    scale1.ScaleY += scale;

                    TranslateTransform translate = group.Children[1] as TranslateTransform;
                    // Offset equals cursor minus image point times new scale. Example: scale 1,
                    // point (100,50), step 0.12 gives scale 1.12 and an offset of (-12,-6).
                    translate.X = -1 * (inversePoint.X * scale1.ScaleX - point.X);
                    translate.Y = -1 * (inversePoint.Y * scale1.ScaleY - point.Y);
                }
            }
            else
            {
                //还原图片缩放
                scale1.ScaleX = 1;
                scale1.ScaleY = 1;

                TranslateTransform translate = group.Children[1] as TranslateTransform;
                translate.X = 0;
                translate.Y = 0;
            }
        }
        private void DoImageMove(ContentControl image, Point position)
        {
            TransformGroup group = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(group != null, "Can't find transform group from image compare panel resource");
            ScaleTransform scale1 = group.Children[0] as ScaleTransform;
            // At no zoom the offset is forced to zero, so an unzoomed image cannot be dragged, and
            // previousMousePoint is left as recorded at mouse down.
            if (1 == scale1.ScaleX && 1 == scale1.ScaleY)
            {
                TranslateTransform translate1 = group.Children[1] as TranslateTransform;
                translate1.X = 0;
                translate1.Y = 0;
            }
            else
            {
                TranslateTransform translate = group.Children[1] as TranslateTransform;
                // Pans by the distance moved since the last point, then stores the current point
                // for the next delta.
                translate.X += position.X - previousMousePoint.X;
                translate.Y += position.Y - previousMousePoint.Y;

                previousMousePoint = position;
            }
        }
        #endregion
        #endregion
        private void StartStop_Click(object sender, RoutedEventArgs e)
        {
            // _startOn is true while stopped. Code calling this to autoplay relies on a preceding
            // Pause or Reset; otherwise the call would pause instead of starting.
            if (_startOn)
            {
                dt.Interval = TimeSpan.FromMilliseconds(interval);
                Start();
            }
            else
            {
                Pause();
            }
        }
        private void Reverse_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be the button itself, because its style and tooltip are updated
            // through the cast.
            Button bt = sender as Button;
            if (_isReverse)
            {
                bt.ToolTip = "倒序(关)";
                bt.Style = (Style)FindResource("ReverseButtonOff");
                _isReverse = false;
            }
            else
            {
                bt.ToolTip = "倒序(开)";
                bt.Style = (Style)FindResource("ReverseButtonOn");
                _isReverse = true;
            }
        }
        private void Loop_Click(object sender, RoutedEventArgs e)
        {
            // Keeps _isLoop and the button look in step, like the isLoop setter does.
            Button bt = sender as Button;
            if (_isLoop)
            {
                bt.ToolTip = "循环(关)";
                bt.Style = (Style)FindResource("SwingButtonOff");
                _isLoop = false;
            }
            else
            {
                bt.ToolTip = "循环(开)";
                bt.Style = (Style)FindResource("SwingButtonOn");
                _isLoop = true;
            }
        }

        private void decelerate_Click(object sender, RoutedEventArgs e)
        {
            // Below 100 ms the interval grows by 20, otherwise it doubles: 80 goes to 100 and then
            // 200, and 500 goes to 1000. There is no upper bound, and the change applies at once
            // even while playing.
            if (interval < 100)
            {
                interval += 20;
            }
            else
            {
                interval *= 2;
            }
            dt.Interval = TimeSpan.FromMilliseconds(interval);

        }

        private void accelerate_Click(object sender, RoutedEventArgs e)
        {
            // Above 100 ms it halves, then drops by 20 down to a floor of 20: 500, 250, 125, 62.5,
            // 42.5, 22.5, then 20.
            if (interval > 100)
            {
                interval /= 2;
            }
            else
            {
                if (interval - 20 > 20)
                {
                    interval -= 20;
                }
                else
                {
                    interval = 20;
                }
            }
            dt.Interval = TimeSpan.FromMilliseconds(interval);
        }
        /// <summary>
        /// 单张单张图片显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void step_Click(object sender, RoutedEventArgs e)
        {
            // Pauses, pulls the index back into the range for the current direction, then runs one
            // tick by hand; it picks the store the same way dt_Tick does when _realTime is set.
            if (_realTime && _local)
            {
                if (0 < _localList.Count)
                {
                    Pause();
                    if (_isReverse)
                    {
                        if (_curIndex >= _rangeEnd || _curIndex < _rangeStart - 1)
                        {
                            _curIndex = _rangeEnd - 1;
                        }
                    }
                    else
                    {
                        if (_curIndex < _rangeStart - 1 || _curIndex >= _rangeEnd)
                        {
                            _curIndex = _rangeStart - 1;
                        }
                    }
                    dt_Tick(null, null);
                }
            }
            else
            {
                if (0 < _bmpList.Count)
                {
                    Pause();
                    if (_isReverse)
                    {
                        if (_curIndex >= _rangeEnd || _curIndex < _rangeStart - 1)
                        {
                            _curIndex = _rangeEnd - 1;
                        }
                    }
                    else
                    {
                        if (_curIndex < _rangeStart - 1 || _curIndex >= _rangeEnd)
                        {
                            _curIndex = _rangeStart - 1;
                        }
                    }
                    dt_Tick(null, null);
                }
            }
        }
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // Restores default speed, direction, loop, zoom and first frame without touching the
            // loaded data.
            Reset();
        }

        private void Start()
        {
            // Updates the toggle state and swaps the button to its stop look.
            _startOn = false;
            dt.Start();
            startBt.Style = (Style)FindResource("StopButton");
            startBt.ToolTip = "停止";
        }
        private void Pause()
        {
            // Stops the timer and returns the toggle to its start state and look.
            _startOn = true;
            dt.Stop();
            startBt.Style = (Style)FindResource("StartButton");
            startBt.ToolTip = "播放";
        }

        #region 图片显示相关

        private void GetPlayNums()
        {
            try
            {
                // A non-numeric box shows a message, but the finally block still runs and clamps
                // the range, so the last successfully parsed value is the one validated.
                _rangeStart = int.Parse(picFrom.Text);
                _rangeEnd = int.Parse(picTo.Text);
            }
            catch (Exception ex1)
            {
                System.Windows.MessageBox.Show("Input is non-numeric!");
            }
            finally
            {
                // Bounds that fall outside 1..count are replaced. Example: 10 items with boxes "0"
                // and "20" become 1 and 10. The order of start and end is not checked.
                if (_playListBak.Count > 0)
                {
                    if (_rangeStart < 1 || _rangeStart > _playListBak.Count)
                    {
                        picFrom.Text = "1";
                        _rangeStart = 1;
                    }
                    if (_rangeEnd < 1 || _rangeEnd > _playListBak.Count)
                    {
                        picTo.Text = _playListBak.Count.ToString();
                        _rangeEnd = _playListBak.Count;
                    }
                }
                else
                {
                    // Without items, the range becomes -1 and the boxes show 0.
                    picFrom.Text = "0";
                    picTo.Text = "0";
                    _rangeEnd = _rangeStart = -1;
                }
                // Playback restarts at the range start, as a zero-based index.
                _curIndex = int.Parse(picFrom.Text) - 1;
            }
        }

        private void ReachFirstIndexNum(bool isReverse)
        {
            // Moves the index to the first available frame from the range start going forward, or
            // from the range end going backward; an invalid range changes nothing beyond what
            // GetPlayNums sets.
            GetPlayNums();
            if (_realTime && _local)
            {
                if (_rangeStart < 1 || _rangeEnd > _localList.Count || _rangeStart > _rangeEnd || _rangeStart > _localList.Count || _rangeEnd < 1)
                {
                    if (0 < _localList.Count)
                    {
                    }
                }
                else
                {
                    if (isReverse)
                    {
                        for (int i = _rangeEnd - 1; i >= 0; i--)
                        {
                            if (File.Exists(_localList.ElementAt<string>(i)))
                            {
                                _curIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = _rangeStart - 1; i < _localList.Count; i++)
                        {
                            if (File.Exists(_localList.ElementAt<string>(i)))
                            {
                                _curIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (_rangeStart < 1 || _rangeEnd > _bmpList.Count || _rangeStart > _rangeEnd || _rangeStart > _bmpList.Count || _rangeEnd < 1)
                {
                    if (0 < _bmpList.Count)
                    {
                    }
                }
                else
                {
                    if (isReverse)
                    {
                        for (int i = _rangeEnd - 1; i >= 0; i--)
                        {
                            if (null != _bmpList.ElementAt<byte[]>(i))
                            {
                                _curIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int i = _rangeStart - 1; i < _bmpList.Count; i++)
                        {
                            if (null != _bmpList.ElementAt<byte[]>(i))
                            {
                                _curIndex = i;
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region 内存操作
        /// <summary>
        /// 清除缓存
        /// </summary>
        private void ClearAll()
        {
            // Only a non-empty list is nulled and replaced with a new empty one, followed by a
            // forced collection; an empty list is left as it is.
            if (_bmpList != null && _bmpList.Count > 0)
            {
                for (int i = 0; i < _bmpList.Count; i++)
                {
                    _bmpList[i] = null;
                }
                _bmpList.Clear();
                _bmpList = null;
                _bmpList = new List<Byte[]>();
                GC.Collect();
            }
        }
        #endregion

        #region 图片实时加载
        #region 固定图片处理
        private void rb512_Checked(object sender, RoutedEventArgs e)
        {
            // The new width is stored even when a load is running, so frames decoded later use it;
            // the reload itself is skipped in that case.
            imgWidth = 512;
            if (_isLoadingDatas)
            {
                return;
            }
            _isLoadingDatas = true;
            // False keeps the buffers and only resets playback before the loader replaces them;
            // the refresh flag from the last SetDatas is reused.
            LoadDatas(_playListBak.ToArray(), false, _isRefresh);
        }

        private void rb1024_Checked(object sender, RoutedEventArgs e)
        {
            imgWidth = 1024;
            if (_isLoadingDatas)
            {
                return;
            }
            _isLoadingDatas = true;
            LoadDatas(_playListBak.ToArray(), false, _isRefresh);
        }

        private void rb2048_Checked(object sender, RoutedEventArgs e)
        {
            imgWidth = 2048;
            if (_isLoadingDatas)
            {
                return;
            }
            _isLoadingDatas = true;
            LoadDatas(_playListBak.ToArray(), false, _isRefresh);
        }

        private void rb4096_Checked(object sender, RoutedEventArgs e)
        {
            imgWidth = 4096;
            if (_isLoadingDatas)
            {
                return;
            }
            _isLoadingDatas = true;
            LoadDatas(_playListBak.ToArray(), false, _isRefresh);
        }
        #endregion

        #region 忽略图片加载
        private void ignoreCheck_Checked(object sender, RoutedEventArgs e)
        {
            // Turns skip-missing on for later ticks and closes the topMI submenu.
            _isIgnoreNull = true;
            topMI.IsSubmenuOpen = false;
        }

        private void ignoreCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            // Turns skip-missing off; missing frames then leave the previous image on screen.
            _isIgnoreNull = false;
            topMI.IsSubmenuOpen = false;
        }
        #endregion

        #region 存在文件判断

        /// <summary>
        /// Both bounds are inclusive. ps true searches upward and false downward, and a bound pair
        /// in the wrong order returns null without checking anything. The index found is written to
        /// _checkNum, which dt_Tick reads back; nothing found leaves _checkNum unchanged.
        /// </summary>
        private string GetFirstExistPath(List<string> list, int start, int end, bool ps = true)
        {
            string path = null;
            if (null != list && list.Count > 0)
            {
                #region 判断文件
                if (ps)
                {
                    for (int i = start; i <= end; i++)
                    {
                        if (File.Exists(list.ElementAt<string>(i)))
                        {
                            _checkNum = i;
                            path = list.ElementAt<string>(i);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = start; i >= end; i--)
                    {
                        if (File.Exists(list.ElementAt<string>(i)))
                        {
                            _checkNum = i;
                            path = list.ElementAt<string>(i);
                            break;
                        }
                    }
                }
                #endregion
            }
            return path;
        }

        /// <summary>
        /// Same search over buffers, where a non-null entry counts as present; only the entry found
        /// is decoded, at the current imgWidth.
        /// </summary>
        private BitmapImage GetFirstExistImg(List<byte[]> list, int start, int end, bool ps = true)
        {
            BitmapImage bmp = null;
            if (null != list && list.Count > 0)
            {
                #region 判断文件
                if (ps)
                {
                    for (int i = start; i <= end; i++)
                    {
                        if (null != list.ElementAt<byte[]>(i))
                        {
                            _checkNum = i;
                            bmp = Byte2Img(list.ElementAt<byte[]>(i), imgWidth);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = start; i >= end; i--)
                    {
                        if (null != list.ElementAt<byte[]>(i))
                        {
                            _checkNum = i;
                            bmp = Byte2Img(list.ElementAt<byte[]>(i), imgWidth);
                            break;
                        }
                    }
                }
                #endregion
            }
            return bmp;
        }
        #endregion
        #endregion

        #region 常用方法
        private Color string2Color(string str, Color dfColor)
        {
            // Full-width commas are accepted as separators. Fewer than four parts, or a part
            // outside 0..255 such as "255,300,0,0", falls back to dfColor, and parts after the
            // fourth are ignored.
            string[] clarr = str.Replace('，', ',').Split(new char[] { ',' });
            byte[] bclarr = new byte[4];
            Color cl = new Color();
            try
            {
                bclarr[0] = byte.Parse(clarr[0]);
                bclarr[1] = byte.Parse(clarr[1]);
                bclarr[2] = byte.Parse(clarr[2]);
                bclarr[3] = byte.Parse(clarr[3]);
                cl = Color.FromArgb(bclarr[0], bclarr[1], bclarr[2], bclarr[3]);
            }
            catch (Exception er)
            {
                cl = dfColor;
            }
            return cl;
        }

        private string Color2string(Color cl)
        {
            // Inverse of string2Color: alpha first, so the output parses back to the same colour.
            string str = cl.A.ToString() + "," + cl.R.ToString() + "," + cl.G.ToString() + "," + cl.B.ToString();
            return str;
        }

        #endregion
        #region ChangeSizeRelayed  实时按比例或给定的值设置大小
        /// <summary>
        /// 更改控件实例的实时大小（可以指定数值,也可以按宽高比设定大小，设定和目前一样大小情况下，使之有效）
        /// ChangeSizeByXml  控件大小变化时按长宽比变化
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only when the control loads, not on later resizes. With the menu shown, width
            // and height differ by a fixed 22; without it the control is made square.
            if (menuVisible)
            {
                switch (bindWH)
                {
                    case BindWHS.OnHeight:
                        this.Width = this.ActualHeight - 22;
                        break;
                    case BindWHS.OnWidth:
                        this.Height = this.ActualWidth + 22;
                        break;
                }
            }
            else
            {
                switch (bindWH)
                {
                    case BindWHS.OnHeight:
                        this.Width = this.ActualHeight;
                        break;
                    case BindWHS.OnWidth:
                        this.Height = this.ActualWidth;
                        break;
                }
                // With the menu hidden, the counter label's bottom margin becomes -32.
                curDisplaying.Margin = new Thickness(0, 0, 0, -32);
            }
        }
        #endregion

        /// <summary>
        /// Syncs the checkbox with _isIgnoreNull when it is created, since the flag may have been
        /// set before the menu content existed.
        /// </summary>
        private void ignoreCheck_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as CheckBox).IsChecked = _isIgnoreNull;
        }
    }
}
