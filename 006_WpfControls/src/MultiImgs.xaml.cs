/*
 * Displays a set of images in a scroll viewer, either loaded from file paths on a worker thread or
 * supplied directly as bitmaps or byte arrays. SetDatas stores the path and label lists and runs
 * BackgroundWork through a delegate's BeginInvoke. WaitResult then queues WaitCompleted onto the
 * Dispatcher, which adds an Image, or a Grid holding an Image and a Label, to imgPannel for each
 * bitmap. A SetDatas call made during a load starts StopLoadingWork, which waits for that load to
 * finish, and StopLoadingComplated then reruns SetDatas with the latest lists. Every start adds a
 * WaitingAnimation to bgGrid and every completion removes one.
 */
namespace WpfControls
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Xml.Linq;
    using System.Windows.Threading;
    using Util;

    /// <summary>
    /// MultiImgs.xaml 的交互逻辑
    /// </summary>
    public partial class MultiImgs : BaseControl, IDisposable
    {
        public static string tempDir = "TempImages";
        private string _guid;
        private XElement _multiImgsXml;

        public XElement MultiImgsXml
        {
            get { return _multiImgsXml; }
            set { _multiImgsXml = value; }
        }

        /// <summary>
        /// Reused by the BitmapImage overload of SetImgs, which replaces it with a new Label for
        /// each labelled image.
        /// </summary>
        Label lb = new Label();

        /// <summary>
        /// 设置进程工作集大小
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);

        #region Properties

        /// <summary>
        /// 图片宽度
        /// </summary>
        public int picWidth
        {
            // Read by LoadImages as DecodePixelWidth and passed to Byte2Img, so a change only
            // affects images decoded afterwards.
            get { return _picWidth; }
            set
            {
                _picWidth = value;
            }
        }

        /// <summary>
        /// 得到背景颜色
        /// </summary>
        public string bgColor
        {
            get
            {
                // Assumes the scroll viewer background is a SolidColorBrush; any other brush type
                // throws InvalidCastException here. The result uses the same A,R,G,B text format
                // that the setter parses.
                SolidColorBrush myBrush = (SolidColorBrush)scrollViewer1.Background;
                Color myColor = myBrush.Color;
                return Color2string(myColor);
                
            }
            set
            {
                // Fallback used by string2Color when the text cannot be parsed: opaque white,
                // since FromRgb sets alpha to 255.
                Color dfColor = Color.FromRgb(255, 255, 255);
                Color sColor = string2Color(value, dfColor);
                SolidColorBrush sb = new SolidColorBrush(sColor);
                scrollViewer1.Background = sb;
            }
        }

        public ScrollBarVisibility ScrollBarVisible
        {
            // Only the horizontal scroll bar visibility is read and written here.
            get { return scrollViewer1.HorizontalScrollBarVisibility; }
            set { scrollViewer1.HorizontalScrollBarVisibility = value; }
        }

        /// <summary>
        /// Default decode width in pixels. It is public as a field as well as through picWidth, so
        /// either route changes the same value.
        /// </summary>
        public int _picWidth = 512;
        HorizontalAlignment _LabelHorizonAlignment = HorizontalAlignment.Left;
        VerticalAlignment _LabelVerticalAlignment = VerticalAlignment.Bottom;
        Thickness _LabelThikness = new Thickness(0, 0, 0, 0);
        /// <summary>
        /// Label defaults are opaque white text on a background whose alpha is 0, meaning fully
        /// transparent, at font size 16 with no margin.
        /// </summary>
        Brush _LabelFgBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        string _LabelTimeFormat = "yyyy/MM/dd HH:mm:ss";
        int _LabelFontSize = 16;
        Brush _LabelBgBrush = new SolidColorBrush(Color.FromArgb(0, 255, 255, 255));
        /// <summary>
        /// NaN height and width let each Label size to its content, since WPF treats NaN as
        /// automatic size.
        /// </summary>
        double _LabelHeight = Double.NaN;
        double _LabelWidth = Double.NaN;
        public HorizontalAlignment LabelHorizonAlignment
        {
            get { return _LabelHorizonAlignment; }
            set { _LabelHorizonAlignment = value; }
        }

        public VerticalAlignment LabelVerticalAlignment
        {
            get { return _LabelVerticalAlignment; }
            set { _LabelVerticalAlignment = value; }
        }

        public Thickness LabelThikness
        {
            get { return _LabelThikness; }
            set { _LabelThikness = value; }
        }



        public string LabelTimeFormat
        {
            get { return _LabelTimeFormat; }
            set { _LabelTimeFormat = value; }
        }



        

        public Brush LabelFgBrush
        {
            get { return _LabelFgBrush; }
            set { _LabelFgBrush = value; }
        }

        public Brush LabelBgBrush
        {
            get { return _LabelBgBrush; }
            set { _LabelBgBrush = value; }
        }

        public int LabelFontSize
        {
            get { return _LabelFontSize; }
            set { _LabelFontSize = value; }
        }

        public double LabelHeight
        {
            get { return _LabelHeight; }
            set { _LabelHeight = value; }
        }


        public double LabelWidth
        {
            get { return _LabelWidth; }
            set { _LabelWidth = value; }

        }


      

        /// <summary>
        /// Holds the bitmaps decoded by the worker thread. BackgroundWork fills it, WaitCompleted
        /// reads it on the UI thread, and ClearAll replaces it with a new empty list.
        /// </summary>
        private List<BitmapImage> bmpList = new List<BitmapImage>();
        /// <summary>
        /// When both lists are set, _time holds one label string per entry of _path. SetDatas,
        /// BackgroundWork and StopLoadingComplated compare their counts to choose between the
        /// labelled and the plain layout.
        /// </summary>
        private List<string> _time = null;
        private List<string> _path = null;
        /// <summary>
        /// True from the start of a load until WaitCompleted finishes on the UI thread. m_isStoping
        /// is true while StopLoadingWork waits for that to happen.
        /// </summary>
        private bool m_isLoading = false;
        private bool m_isStoping = false;
        
        #endregion

       

        /// <summary>
        /// 结构函数
        /// </summary>
        public MultiImgs()
        {
            this.InitializeComponent();
            _guid = Guid.NewGuid().ToString();
        }

        private bool _isDisposed = false;

        /// <summary>
        /// 释放对象
        /// </summary>
        public void Dispose()
        {
            // _isDisposed is set in finally, so any second call does nothing even when the first
            // one threw, and exceptions during cleanup are swallowed. The Unloaded handler calls
            // this method, so leaving the visual tree releases the bitmaps.
            if (!_isDisposed)
            {
                try
                {
                    for (int i = 0; i < imgPannel.Children.Count; i++)
                    {
                        imgPannel.Children[i] = null;
                    }
                    imgPannel.Children.Clear();
                    if (null != bmpList)
                    {
                        ClearAll();
                    }
                    
                }
                catch (Exception)
                {

                }
                finally
                {
                    _isDisposed = true;
                    // Forces a collection so the released bitmaps are reclaimed now rather than
                    // later.
                    GC.Collect();
                    GC.SuppressFinalize(this);
                }
            }
        }

        /// <summary>
        /// 配置显示基础信息
        /// </summary>
        public void CreateByXml()
        {
            // MultiImgsXml must be set first, because SetConfig reads its picWidth and bgColor
            // child elements.
            this.SetConfig(this.MultiImgsXml);
        }

        

        /// <summary>
        /// 设置图片文件
        /// </summary>
        /// <param name="pathArray">图片路径列表</param>
        /// <returns></returns>
        public bool SetDatas(string[] pathArray)
        {
            // When pathArray is non-null it is copied into both _path and _time, so the counts
            // match and BackgroundWork takes the labelled branch. WaitCompleted then shows each
            // file's path string as its label.
            _time = null;
            if (null != pathArray)
            {
                _path = pathArray.ToList();
                _time = pathArray.ToList();
            }
            else
            {
                _path = null;
            }
            
            // When no load is running, the panel and cached bitmaps are cleared before the worker
            // starts. During a load the new lists are only stored, and a stop worker is started so
            // StopLoadingComplated can rerun SetDatas with them. If a stop is already pending,
            // storing the lists is enough, because that rerun reads the latest values.
            if (false == m_isLoading)
            {
                this.imgPannel.Children.Clear();
                ClearAll();
                Do();
                // Set on the UI thread right after BeginInvoke is prepared, so a SetDatas call
                // that arrives before the worker runs already sees a load in progress.
                m_isLoading = true;
                WaitDelegate myBack = new WaitDelegate(this.BackgroundWork);
                // BeginInvoke runs BackgroundWork on a thread-pool thread. WaitResult is the
                // completion callback and receives the delegate itself as AsyncState, so it can
                // call EndInvoke on it.
                myBack.BeginInvoke(this.WaitResult, myBack);
                AddAnimation();
            }
            else
            {
                if (false == m_isStoping)
                {
                    StopLoadingDelegate myBack = new StopLoadingDelegate(this.StopLoadingWork);
                    myBack.BeginInvoke(this.WaitStopResult, myBack);
                    AddAnimation();
                }
            }
            return true;
        }

        /// <summary>
        /// 设置图片文件
        /// </summary>
        /// <param name="pathArray">图片路径列表</param>
        /// <param name="time">时间标签列表</param>
        /// <returns></returns>
        public bool SetDatas(string[] pathArray, string[] time)
        {
            // Unlike the single-array overload, time and path are stored independently. If their
            // counts differ, BackgroundWork takes the unlabelled branch and loads every path
            // without labels.
            if (null != time)
            {
                _time = time.ToList();
            }
            else
            {
                _time = null;
            }
            if (null != pathArray)
            {
                _path = pathArray.ToList();
            }
            else
            {
                _path = null;
            }
            if (false == m_isLoading)
            {
                this.imgPannel.Children.Clear();
                ClearAll();
                Do();
                m_isLoading = true;
                WaitDelegate myBack = new WaitDelegate(this.BackgroundWork);
                myBack.BeginInvoke(this.WaitResult, myBack);
                AddAnimation();
            }
            else
            {
                if (false == m_isStoping)
                {
                    StopLoadingDelegate myBack = new StopLoadingDelegate(this.StopLoadingWork);
                    myBack.BeginInvoke(this.WaitStopResult, myBack);
                    AddAnimation();
                }
            }
            return true;
        }

        public bool SetDatas(List<string> time, List<string> path)
        {
            _time = time;
            _path = path;
            if (false == m_isLoading)
            {
                // When no load is running, mismatched or null lists are not loaded: the stored
                // lists are reset to null and the panel is emptied. During a load the lists are
                // stored unchecked, and StopLoadingComplated later passes mismatched ones to the
                // single-array overload instead.
                if (time != null && path != null && time.Count == path.Count)
                {
                    this.imgPannel.Children.Clear();
                    ClearAll();
                    Do();
                    m_isLoading = true;
                    WaitDelegate myBack = new WaitDelegate(this.BackgroundWork);
                    myBack.BeginInvoke(this.WaitResult, myBack);
                    AddAnimation();
                }
                else
                {
                    _time = null;
                    _path = null;
                    this.imgPannel.Children.Clear();
                    ClearAll();
                    Do();
                }
            }
            else
            {
                if (false == m_isStoping)
                {
                    StopLoadingDelegate myBack = new StopLoadingDelegate(this.StopLoadingWork);
                    myBack.BeginInvoke(this.WaitStopResult, myBack);
                    AddAnimation();
                }
            }
            return true;
        }

        public void setlabel()
        {
            // Applies LabelFontSize to the Label that ControlOperate.GetChildObject returns for
            // imgPannel, if there is one.
            Label lb = ControlOperate.GetChildObject<Label>(imgPannel, "");
            if (null != lb)
            {
                lb.FontSize = LabelFontSize;
            }

        }

        public bool SetImgs(List<BitmapImage> imgsList, List<string> time)
        {
            // Synchronous path for already-decoded bitmaps: no background load and no animation,
            // and a copy of the caller's list becomes the cached list.
            _time = time;
            bmpList = null != imgsList ? new List<BitmapImage>(imgsList) : null;
            this.imgPannel.Children.Clear();
            Do();
            if (null != bmpList)
            {
                for (int i = 0; i < bmpList.Count; i++)
                {
                    // Null bitmaps are skipped but still count toward bmpList.Count. Index i
                    // therefore keeps each remaining image paired with the time string at the same
                    // position.
                    if (null != bmpList[i])
                    {
                        // The labelled layout needs exactly one time string per list entry;
                        // otherwise every image is added on its own. This path neither checks
                        // m_isLoading nor shows the waiting animation.
                        if (_time != null && _time.Count == bmpList.Count)
                        {
                            Grid grid = new Grid();
                            Image img = new Image();
                            img.Stretch = Stretch.Uniform;
                            img.Source = bmpList[i];
                            lb = new Label();
                            setlabel();
                            lb.Margin = LabelThikness;
                            lb.HorizontalAlignment = LabelHorizonAlignment;
                            lb.Foreground = LabelFgBrush;
                            lb.VerticalAlignment = LabelVerticalAlignment;
                            lb.FontSize = LabelFontSize;
                            lb.Background = LabelBgBrush;
                            lb.Height = _LabelHeight;
                            lb.Width = _LabelWidth;
                            // TimeTransform returns default(DateTime) for strings it cannot map by
                            // length, and such labels are left with no content. A string of a
                            // mapped length that cannot be parsed throws out of this method.
                            DateTime date = this.TimeTransform(_time.ElementAt(i));
                            if (!date.Equals(default(DateTime)))
                            {
                                (lb).Content = date.ToString(string.IsNullOrEmpty(LabelTimeFormat) ? "yyyy/MM/dd HH:mm:ss" : LabelTimeFormat);
                            }
                            grid.Children.Add(img);
                            grid.Children.Add(lb);
                            this.imgPannel.Children.Add(grid);
                        }
                        else
                        {
                            Image img = new Image();
                            img.Stretch = Stretch.Uniform;
                            img.Source = bmpList[i];
                            this.imgPannel.Children.Add(img);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the same layout as the BitmapImage overload, but Byte2Img turns each byte array
        /// into an image at picWidth. bmpList is left untouched, so ClearAll and Dispose never see
        /// these images.
        /// </summary>
        public bool SetImgs(List<byte[]> imgsList, List<string> time)
        {

            _time = time;
            this.imgPannel.Children.Clear();
            Do();
            if (null != imgsList)
            {
                for (int i = 0; i < imgsList.Count; i++)
                {
                    if (null != imgsList[i])
                    {
                        if (_time != null && _time.Count == imgsList.Count)
                        {
                            Grid grid = new Grid();
                            Image img = new Image();
                            img.Stretch = Stretch.Uniform;
                            img.Source = Byte2Img(imgsList[i], this.picWidth);
                            Label lb = new Label();
                            lb.Margin = LabelThikness;
                            lb.HorizontalAlignment = LabelHorizonAlignment;
                            lb.Foreground = LabelFgBrush;
                            lb.VerticalAlignment = LabelVerticalAlignment;
                            lb.FontSize = LabelFontSize;
                            lb.Background = LabelBgBrush;
                            lb.Height = _LabelHeight;
                            lb.Width = _LabelWidth;

                            DateTime date = this.TimeTransform(_time.ElementAt(i));
                            if (!date.Equals(default(DateTime)))
                            {
                                lb.Content = date.ToString(string.IsNullOrEmpty(LabelTimeFormat) ? "yyyy/MM/dd HH:mm:ss" : LabelTimeFormat);
                            }
                            grid.Children.Add(img);
                            grid.Children.Add(lb);
                            this.imgPannel.Children.Add(grid);
                        }
                        else
                        {
                            Image img = new Image();
                            img.Stretch = Stretch.Uniform;
                            img.Source = Byte2Img(imgsList[i], this.picWidth);
                            this.imgPannel.Children.Add(img);
                        }
                    }
                }
            }
            return true;
        }

        private void StopLoadingWork()
        {
            // Runs on a thread-pool thread. Raising m_isStoping makes BackgroundWork skip the
            // remaining labelled files and makes WaitCompleted skip building children. The loop
            // then spins until WaitCompleted clears m_isLoading.
            m_isStoping = true;
            while (m_isLoading)
            {

            }
        }

        private void WaitStopResult(IAsyncResult result)
        {
            (result.AsyncState as StopLoadingDelegate).EndInvoke(result);
            StopLoadingDelegate f = result.AsyncState as StopLoadingDelegate;
            f -= this.StopLoadingWork;
            f = null;
            result = null;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new StopWaitDelegate(this.StopLoadingComplated));
        }

        private void StopLoadingComplated()
        {
            // m_isLoading is already false by now, so clearing m_isStoping lets the SetDatas call
            // below start a fresh load. RemoveAnimation takes away the animation that was added
            // when the stop was requested.
            m_isStoping = false;
            RemoveAnimation();
            if (_time != null && _path != null && _time.Count == _path.Count)
            {
                this.SetDatas(_time, _path);
            }
            else
            {
                this.SetDatas(null != _path ? _path.ToArray() : null);
            }
        }

        private void BackgroundWork()
        {
            m_isLoading = true;
            #region  临时目录
            string currentDir = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            string imgDir = currentDir + @"\" + tempDir + @"\" + _guid;
            #endregion
            // Local copies of the list references, so SetDatas replacing _path or _time during the
            // load does not change what this loop iterates. The CompareExchange below relies on
            // times still being the reference that was read here.
            List<string> path = _path;
            List<string> times = _time;
            if (path != null && times != null && path.Count == times.Count)
            {
                List<string> time = new List<string>();
                BitmapImage bmp = null;
                for (int i = 0; i < path.Count; i++)
                {
                    // Checked for each file, so a stop request ends the labelled load after the
                    // current image. The unlabelled branch below has no such check.
                    if (false == m_isStoping)
                    {
                        string img = path.ElementAt(i);
                        // Missing files, and bitmaps LoadImages could not decode, are skipped
                        // together with their time strings. This keeps the new time list aligned
                        // with the bitmaps that were added.
                        if (File.Exists(img))
                        {
                            try
                            {
                                bmp = LoadImages(img);
                                if (null != bmp)
                                {
                                    bmpList.Add(bmp);
                                    string time_str = times.ElementAt(i);
                                    time.Add(time_str);
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                            finally
                            {

                            }
                        }
                    }
                }
                bmp = null;
                // Replaces the shared time list with the filtered one, unless a newer list was
                // stored meanwhile, so its count matches bmpList for the labelled layout in WaitCompleted.
                Interlocked.CompareExchange(ref _time, time, times);
            }
            else if (null != path)
            {
                for (int i = 0; i < path.Count; i++)
                {
                        string img = path.ElementAt(i);
                        if (File.Exists(img))
                        {
                            try
                            {
                                // LoadImages returns null on failure, and that null is still added
                                // here; WaitCompleted skips null entries.
                                bmpList.Add(LoadImages(img));
                            }
                            catch (Exception ex)
                            {

                            }
                            finally
                            {

                            }
                        }
                }
            }
        }

        private void WaitResult(IAsyncResult result)
        {
            (result.AsyncState as WaitDelegate).EndInvoke(result);
            WaitDelegate f = result.AsyncState as WaitDelegate;
            f -= this.BackgroundWork;
            f = null;
            result = null;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new StopWaitDelegate(this.WaitCompleted));
        }

        private delegate void StopLoadingDelegate();
        private delegate void WaitDelegate();
        private delegate void StopWaitDelegate();

        private void WaitCompleted()
        {
            try
            {
                // When a stop is pending, the loaded bitmaps are not shown. The finally block
                // still clears m_isLoading, which is what lets StopLoadingWork return.
                if (false == m_isStoping)
                {
                    for (int i = 0; i < bmpList.Count; i++)
                    {
                        if (null != bmpList[i])
                        {
                            // Here the label shows the stored time string as it is, not the
                            // TimeTransform-formatted date that SetImgs produces. A null entry
                            // gives an empty label.
                            if (_time != null && _time.Count == bmpList.Count)
                            {
                                Grid grid = new Grid();
                                Image img = new Image();
                                img.Stretch = Stretch.Uniform;
                                img.Source = bmpList[i];
                                Label lb = new Label();
                                lb.Margin = LabelThikness;
                                lb.HorizontalAlignment = LabelHorizonAlignment;
                                lb.Foreground = LabelFgBrush;
                                lb.VerticalAlignment = LabelVerticalAlignment;
                                lb.FontSize = LabelFontSize;
                                lb.Background = LabelBgBrush;
                                lb.Height = _LabelHeight;
                                lb.Width = _LabelWidth;

                                if (_time[i] != null)
                                {
                                    lb.Content = _time[i].ToString();
                                }
                                else
                                {
                                    lb.Content = "";
                                }
                                grid.Children.Add(img);
                                grid.Children.Add(lb);
                                this.imgPannel.Children.Add(grid);
                            }
                            else
                            {
                                Image img = new Image();
                                img.Stretch = Stretch.Uniform;
                                img.Source = bmpList[i];
                                this.imgPannel.Children.Add(img);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // Runs even if building the children throws, so the animation is still removed and
                // a stale m_isLoading does not block a later SetDatas call or a pending stop.
                RemoveAnimation();
                m_isLoading = false;
            }
        }

        private DateTime TimeTransform(string temp)
        {

            // Parses compact digit strings of even length from 4 to 14, read as a 4-digit year
            // followed by two-digit month, day, hour, minute and second. Each missing part is set
            // to its smallest value, so 6 digits give day 1 at midnight. Any other length returns
            // default(DateTime), which callers treat as no date. Non-digit text, or an invalid
            // part such as month 13, throws.
            DateTime dt = default(DateTime);
            int num = temp.Length;
            if ((((num % 2) == 0) && (num >= 4)) && (num <= 14))
            {
                switch (num)
                {
                    case 4:
                        dt = new DateTime(int.Parse(temp), 1, 1);
                        break;

                    case 6:
                        dt = new DateTime(int.Parse(temp.Substring(0, 4)), int.Parse(temp.Substring(4, 2)), 1);
                        break;

                    case 8:
                        dt = new DateTime(int.Parse(temp.Substring(0, 4)), int.Parse(temp.Substring(4, 2)), int.Parse(temp.Substring(6, 2)), 0, 0, 0);
                        break;

                    case 10:
                        dt = new DateTime(int.Parse(temp.Substring(0, 4)), int.Parse(temp.Substring(4, 2)), int.Parse(temp.Substring(6, 2)), int.Parse(temp.Substring(8, 2)), 0, 0);
                        break;

                    case 12:
                        dt = new DateTime(int.Parse(temp.Substring(0, 4)), int.Parse(temp.Substring(4, 2)), int.Parse(temp.Substring(6, 2)), int.Parse(temp.Substring(8, 2)), int.Parse(temp.Substring(10, 2)), 0);
                        break;

                    case 14:
                        dt = new DateTime(int.Parse(temp.Substring(0, 4)), int.Parse(temp.Substring(4, 2)), int.Parse(temp.Substring(6, 2)), int.Parse(temp.Substring(8, 2)), int.Parse(temp.Substring(10, 2)), int.Parse(temp.Substring(12, 2)));
                        break;
                }
            }
            return dt;
        }

        public void AddAnimation()
        {
            // Each call adds another WaitingAnimation, and callers pair every call with one later
            // RemoveAnimation, which removes a single instance.
            WaitingAnimation wait = new WaitingAnimation();
            this.bgGrid.Children.Add(wait);
        }

        public void RemoveAnimation()
        {
            int num = this.bgGrid.Children.Count;
            Type waitType = typeof(WaitingAnimation);
            for (int i = 0; i < num; i++)
            {
                object child = this.bgGrid.Children[i];
                // Only an exact type match counts, so subclasses of WaitingAnimation are not
                // removed. The loop breaks right after the removal, so the shrinking collection is
                // never indexed again.
                if (!waitType.Equals(child.GetType()))
                {
                    continue;
                }
                else
                {
                    this.bgGrid.Children.Remove(child as UIElement);
                    child = null;
                    break;
                }
            }
        }

        /// <summary>
        /// 加载图片
        /// </summary>
        /// <param name="str">图片路径</param>
        /// <returns></returns>
        private BitmapImage LoadImages(string str)
        {
            BitmapImage newImage = new BitmapImage();


            try
            {
                newImage.BeginInit();
                // OnLoad reads the whole image during EndInit, so the file is not kept open
                // afterwards. Setting only DecodePixelWidth scales the height in proportion and
                // saves memory on large images.
                newImage.CacheOption = BitmapCacheOption.OnLoad;
                // A relative path makes the Uri constructor throw; the catch turns that, and any
                // decode failure, into a null return.
                newImage.UriSource = new Uri(str, UriKind.Absolute);
                newImage.DecodePixelWidth = this.picWidth;
                newImage.EndInit();
                // Freezing makes the bitmap usable on the UI thread even though it was created on
                // the worker thread.
                newImage.Freeze();


            }
            catch (Exception ex)
            {
                newImage = null;
            }
            finally
            {
                GC.Collect();
            }

            return newImage;
        }

        public static void Log(string str)
        {
            DateTime date = DateTime.Now;
            string content = str + "\r\n" + "时间:" + date.ToString() + " " + date.Millisecond.ToString() + "------>";
            // Log.txt is resolved against the current working directory and opened for append.
            // Each record is the message, a line break, the local time with milliseconds and a
            // trailing arrow marker, written as UTF-8 without a byte order mark.
            FileStream fs = new FileStream("Log.txt", FileMode.Append);
            try
            {
                UTF8Encoding encoding = new UTF8Encoding();
                byte[] buffer = encoding.GetBytes(content);
                fs.Write(buffer, 0, buffer.Length);
                fs.Flush();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

        private void SetMode(bool mode)
        {
            if (mode == true)
            {

            }
            else
            {

            }
        }

        public static void Do()
        {
            // Runs a blocking full collection and then waits for finalizers. ClearAll and the load
            // paths call it to release dropped bitmaps before new ones are decoded.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void SetConfig(XElement xl)
        {
            // Expects the child elements picWidth, an integer, and bgColor, A,R,G,B text. A
            // missing element throws NullReferenceException and a non-numeric width throws
            // FormatException.
            picWidth = int.Parse(xl.Element("picWidth").Value);
            this.bgColor = xl.Element("bgColor").Value;
        }

        /// <summary>
        /// 字符串转换为颜色
        /// </summary>
        private Color string2Color(string str, Color dfColor)
        {
            // Full-width commas are normalized first so that such input also parses. Fewer than
            // four parts, or any value outside 0..255, falls back to dfColor. For example,
            // "128,255,0,0" gives red at about half opacity.
            string[] strrgb = str.Replace('，', ',').Split(',');
            byte[] rgb = new byte[4];
            Color color = new Color();
            try
            {
                rgb[0] = byte.Parse(strrgb[0]);
                rgb[1] = byte.Parse(strrgb[1]);
                rgb[2] = byte.Parse(strrgb[2]);
                rgb[3] = byte.Parse(strrgb[3]);
                color = Color.FromArgb(rgb[0], rgb[1], rgb[2], rgb[3]);
            }
            catch (Exception ex)
            {
                color = dfColor;
            }
            return color;
        }

        /// <summary>
        /// 将颜色转换为字符
        /// </summary>
        private string Color2string(Color cl)
        {
            string str = cl.A.ToString() + "," + cl.R.ToString() + "," + cl.G.ToString() + "," + cl.B.ToString();
            return str;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (null != scrollViewer1)
            {
                double w = this.ActualWidth;
                double h = this.ActualHeight;
                // Pins the scroll viewer to the control's actual size, so it scrolls within the
                // control's bounds instead of growing with its content.
                scrollViewer1.Width = w;
                scrollViewer1.Height = h;
            }
        }

        /// <summary>
        /// 清空所有图片资源
        /// </summary>
        private void ClearAll()
        {
            // Nothing happens for a null or empty list. Otherwise the list is replaced by a new
            // empty one, not just cleared, and a full collection follows.
            if (null != bmpList && bmpList.Count > 0)
            {
                for (int i = 0; i < bmpList.Count; i++)
                {
                    bmpList[i] = null;
                }
                bmpList.Clear();
                bmpList = null;
                bmpList = new List<BitmapImage>();
                Do();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // After an unload the control holds no cached bitmaps, and because _isDisposed stays
            // true, any later Dispose call does nothing.
            Dispose();
        }
    }
}
