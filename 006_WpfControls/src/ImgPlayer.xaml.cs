/*
 * Plays a sequence of images frame by frame on a DispatcherTimer, within a user-chosen 1-based
 * range, forward or reversed and looping or not, with mouse-wheel zoom and drag panning. The
 * images come either from a list of files or from encoded byte arrays. SetDatas estimates the
 * memory needed from the first existing file and then either reads every file into _bmpList or
 * copies the files into a per-instance temp folder listed in _localList. That work runs on a
 * thread-pool delegate, which appends each entry through the Dispatcher so list positions stay
 * aligned with the input paths. _isLoadingDatas and _isAbort coordinate the worker with the UI: a
 * new request or the daily temp cleanup sets _isAbort, waits in the background for the load flag
 * to drop, then replays the latest path list. Playback state lives in the slider value, the
 * picFrom/picTo range boxes and shared flags that Reset and ClearAllInfo restore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Xml.Linq;
using Util;
using System.Linq;
using System.Diagnostics;

namespace WpfControls
{
    /// <summary>
    /// Interaction logic for ImgPlayer.xaml
    /// </summary>
    public partial class ImgPlayer : BaseControl, IDisposable
    {
        /// <summary>
        /// XML configuration element read by CreateByXml; it must be assigned before that method is
        /// called.
        /// </summary>
        public System.Xml.Linq.XElement ImgPlayerXml;
        /// <summary>
        /// Name of the folder beside the executable under which each instance creates its own
        /// timestamp-plus-GUID subfolder for copied images; it is static, so every instance shares
        /// it.
        /// </summary>
        public static string tempDir = "TempImages";
        /// <summary>
        /// Filled from the second column of the two-dimensional SetDatas input. Only the slider
        /// handler and Reset_Click read it, to fill the curDisplaying1 label, whereas _timeList
        /// feeds SendTimeEvent.
        /// </summary>
        private string[] timelist = null;
        public delegate void DeliverTimeDel(string time);
        private DeliverTimeDel _sendTimeHandler;
        /// <summary>
        /// The accessors swap the handler list with Interlocked.CompareExchange and retry when
        /// another thread changed it between the read and the swap. Concurrent subscribe or
        /// unsubscribe calls therefore do not overwrite each other's change, and no lock is taken.
        /// </summary>
        public event DeliverTimeDel SendTimeEvent
        {
            add
            {
                DeliverTimeDel current = _sendTimeHandler;
                while (true)
                {
                    var previous = current;
                    var combined = (DeliverTimeDel)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _sendTimeHandler, combined, previous);
                    if (current == previous)
                        return;
                }
            }
            remove
            {
                DeliverTimeDel current = _sendTimeHandler;
                while (true)
                {
                    var previous = current;
                    var reduced = (DeliverTimeDel)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _sendTimeHandler, reduced, previous);
                    if (current == previous)
                        return;
                }
            }
        }

        private int _maxMemory = 500 * 1024 * 1024;//default: upper limit memory

        public int MaxMemory
        {
            get { return _maxMemory; }
            set { _maxMemory = value; }
        }

        private string _title;
        private string _description;

        public string title
        {
            get { return this._title; }
            set { this._title = value; }
        }
        public string description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// Colours are exchanged as "A,R,G,B" decimal strings through Color2string and
        /// string2Color. The getter reads the current SolidColorBrush; the setter falls back to
        /// opaque dark grey when the text does not parse.
        /// </summary>
        public string borderColor
        {
            get
            {
                var cb = (bgBorder.BorderBrush as SolidColorBrush);
                var color = cb.Color;
                return Color2string(color);
            }
            set
            {
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color color = string2Color(value, dfColor);
                var cb = new SolidColorBrush(color);
                bgBorder.BorderBrush = cb;
            }
        }
        /// <summary>
        /// Same string format as borderColor; unparsable text gives opaque white.
        /// </summary>
        public string bgColor
        {
            get
            {
                var cb = (bgBorder.Background as SolidColorBrush);
                var color = cb.Color;
                return Color2string(color);
            }
            set
            {
                Color dfColor = Color.FromRgb(255, 255, 255);
                Color color = string2Color(value, dfColor);
                var cb = new SolidColorBrush(color);
                bgBorder.Background = cb;
            }
        }
        /// <summary>
        /// Colours the button strip; unparsable text falls back to the same dark grey as the
        /// border.
        /// </summary>
        public string menuColor
        {
            get
            {
                var cb = (stackPanel.Background as SolidColorBrush);
                var color = cb.Color;
                return Color2string(color);
            }
            set
            {
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color color = string2Color(value, dfColor);
                var cb = new SolidColorBrush(color);
                stackPanel.Background = cb;
            }
        }
        /// <summary>
        /// Besides hiding the button strip, the setter sizes grid row 1 to 62 or 0 pixels so the
        /// image area grows into the freed space. UserControl_Loaded subtracts or adds the same 62.
        /// </summary>
        public bool menuVisible
        {
            get
            {
                bool re = false;
                if (Visibility.Visible == stackPanel.Visibility)
                {
                    re = true;
                }
                return re;
            }
            set
            {
                if (value)
                {
                    stackPanel.Visibility = Visibility.Visible;
                    bgGrid.RowDefinitions[1].Height = new GridLength(62);
                }
                else
                {
                    stackPanel.Visibility = Visibility.Collapsed;
                    bgGrid.RowDefinitions[1].Height = new GridLength(0);
                }
            }
        }
        /// <summary>
        /// Milliseconds between frames. Setting it does not retime dt, which only picks the value
        /// up when StartStop_Click, Reset or the speed buttons assign dt.Interval.
        /// </summary>
        public double interval
        {
            get
            {
                return this._Interval;
            }
            set
            {
                _Interval = value;
            }
        }
        /// <summary>
        /// One foreground brush is applied to both the frame-number label and the time label so
        /// they stay alike.
        /// </summary>
        public string curIndexC
        {
            get
            {
                var cb = (curDisplaying.Foreground as SolidColorBrush);
                var color = cb.Color;
                return Color2string(color);
            }
            set
            {
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color color = string2Color(value, dfColor);
                var cb = new SolidColorBrush(color);
                curDisplaying.Foreground = cb;
                curDisplaying1.Foreground = cb;
            }
        }
        /// <summary>
        /// Background counterpart of curIndexC, again applied to both labels.
        /// </summary>
        public string curIndexBgC
        {
            get
            {
                var cb = (curDisplaying.Background as SolidColorBrush);
                var color = cb.Color;
                return Color2string(color);
            }
            set
            {
                Color dfColor = Color.FromRgb(76, 76, 76);
                Color color = string2Color(value, dfColor);
                var cb = new SolidColorBrush(color);
                curDisplaying.Background = cb;
                curDisplaying1.Background = cb;
            }
        }
        /// <summary>
        /// Upper zoom bound for ZoomImage: a wheel step is applied only while the resulting scale
        /// stays below this value.
        /// </summary>
        public double scaleRate
        {
            get
            {
                return _scaleRate;
            }
            set
            {
                _scaleRate = value;
            }
        }
        /// <summary>
        /// Decode width passed to LoadImages and Byte2Img. Setting it alone reloads nothing;
        /// SetImagePixel and the 512/1024 radio buttons also start a reload.
        /// </summary>
        public int imgWidth
        {
            get
            {
                return _imgWidth;
            }
            set
            {
                _imgWidth = value;
            }
        }
        /// <summary>
        /// Chooses which dimension UserControl_Loaded derives from the other; None and Disable
        /// leave the size untouched.
        /// </summary>
        public enum BindWHS
        {
            None, OnWidth, OnHeight, Disable
        }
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
        private BindWHS _bindWH = BindWHS.None;
        /// <summary>
        /// True when no background load is running, that is, after BackGround_AfterLoadDatas has
        /// cleared _isLoadingDatas on the UI thread.
        /// </summary>
        public bool IsComplated
        {
            get
            {
                return !_isLoadingDatas;
            }
        }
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
        public void setLabelFontSize(int size)
        {
            curDisplaying.FontSize = size;
            curDisplaying1.FontSize = size;
        }
        /// <summary>
        /// The text is parsed as an integer, because SetConfig feeds raw XML text here; unparsable
        /// text is ignored and the labels keep their size.
        /// </summary>
        public string LabelFontSize
        {
            get
            {
                return this.curDisplaying.FontSize.ToString();
            }
            set
            {
                try
                {
                    this.curDisplaying.FontSize = int.Parse(value);
                    this.curDisplaying1.FontSize = int.Parse(value);
                }
                catch (Exception) { ;}
            }
        }
        /// <summary>
        /// When true, LoadDatas and SetImages start playback as soon as a list has been set.
        /// </summary>
        public bool nowPlay
        {
            get
            {
                return this._nowPlay;
            }
            set
            {
                this._nowPlay = value;
            }
        }
        /// <summary>
        /// The setter also swaps the loop button's tooltip and its style from the control's
        /// resources; Loop_Click changes only the style and the flag.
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

        /// <summary>
        /// The 1-based current frame is stored as the slider value, so the thumb shows the
        /// position. The setter clears _isChange around the assignment, which lets
        /// indexSlider_ValueChanged tell a programmatic move from a user drag and pause only on the
        /// latter.
        /// </summary>
        private int _curIndex
        {
            get
            {
                return (int)indexSlider.Value;
            }
            set
            {
                _isChange = false;
                indexSlider.Value = value;
                _isChange = true;
            }
        }


        public bool _nowPlay = true;
        /// <summary>
        /// When true, dt_Tick searches past missing frames to the next existing one instead of
        /// stepping the index over them while leaving the old picture shown.
        /// </summary>
        public bool _isIgnoreNull;
        private bool _isRefresh;
        private bool _isUnChangePPI;
        /// <summary>
        /// Raised to ask the background loader to stop. LoadImage2LocalDrive, LoadImage2bmpList and
        /// UpdateImage2bmpList check it once per file.
        /// </summary>
        private bool _isAbort = false;
        /// <summary>
        /// True while the timer is stopped: Pause sets it and Start clears it, so StartStop_Click
        /// starts playback when it is true.
        /// </summary>
        private bool _startOn = true;
        private bool _isReverse = false;
        private bool _isLoop = true;
        /// <summary>
        /// Scratch index shared with GetFirstExistPath and GetFirstExistImg, which overwrite it
        /// with the 0-based index they found; dt_Tick reads it back after those calls.
        /// </summary>
        private int _checkNum = -1;
        /// <summary>
        /// True when images are copied to the temp folder and read from disk through _localList;
        /// false when their bytes are kept in _bmpList. SetDatas chooses the mode.
        /// </summary>
        private bool _local = false;
        private bool _realTime = true;
        private bool _isFirstData = true;

        /// <summary>
        /// Set on the UI thread before a load starts. It is cleared in BackGround_AfterLoadDatas or
        /// when LoadDatas gets an empty list, and the background stop routines spin on it.
        /// </summary>
        private bool _isLoadingDatas = false;
        /// <summary>
        /// Per-instance temp subfolder name, empty until the constructor's ManageTempDir call fills
        /// it.
        /// </summary>
        private string _guidDir = "";
        private string _curTime = "";
        private double _scaleRate = 5;//缩放比率

        private int _imgWidth = 1024;//图片宽度
        private double _Interval = 500;//播放间隔
        /// <summary>
        /// The configured interval, which Reset restores after the speed buttons have changed
        /// interval.
        /// </summary>
        private double _OrInterval = 500;
        private bool _isShowPlayNum = true;

        /// <summary>
        /// Last pointer position during a drag; DoImageMove applies the difference from this point
        /// as the pan step.
        /// </summary>
        private Point previousMousePoint = new Point();
        private bool isLeftBtDown = false;
        /// <summary>
        /// This instance's share of BaseControl.m_preValue, the memory estimate added in SetDatas.
        /// It is subtracted before each new estimate and in Dispose so the shared total drops
        /// amounts that no longer apply.
        /// </summary>
        private double m_lastHas = 0;

        //Image.Source just can reference a string path or an url. Here, a byte[] is converted to BitmapImage, which will ref the stream.
        private List<byte[]> _bmpList = new List<byte[]>();

        /// <summary>
        /// The latest requested path list. Its Count is the frame count used by GetPlayNums, the
        /// labels and dt_Tick, and ClearComplate replays it after a cleanup. SetImages fills it
        /// with empty strings of matching length.
        /// </summary>
        private List<string> _playListBak = new List<string>();
        /// <summary>
        /// Optional per-frame time strings from SetDatas or SetImages; RaiseSendTimeEvent sends the
        /// entry for the current frame.
        /// </summary>
        private List<string> _timeList = new List<string>();
        /// <summary>
        /// The path list whose bytes are currently in _bmpList. Only the refresh path sets it, so
        /// that UpdateImage2bmpList can reuse the bytes of unchanged paths.
        /// </summary>
        private List<string> _playingList = new List<string>();
        /// <summary>
        /// Temp-folder copies, one entry per processed input path in input order. An entry may name
        /// a file that does not exist, or be empty when copying failed.
        /// </summary>
        private List<string> _localList = new List<string>();
        /// <summary>
        /// Inclusive, 1-based play range parsed from picFrom and picTo by GetPlayNums; both ends
        /// are -1 when there is no list.
        /// </summary>
        private int _rangeStart = 0;
        private int _rangeEnd = 0;

        /// <summary>
        /// Playback timer. It runs dt_Tick on the UI thread, so the handler can touch controls and
        /// lists directly.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer dt = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Daily timer that triggers ManageTempDir to empty the temp folder and reload the list.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer dtClear = new System.Windows.Threading.DispatcherTimer();

        #region  All user control codes here
        /// <summary>
        /// ManageTempDir runs here with an empty _guidDir, so it only creates the instance's temp
        /// folder. The cleanup timer starts at once and first fires after 24 hours.
        /// </summary>
        public ImgPlayer()
        {
            InitializeComponent();
            dt.Tick += new EventHandler(dt_Tick);
            ManageTempDir();
            dtClear.Tick += new EventHandler(dtClear_Tick);
            dtClear.Interval = TimeSpan.FromHours(24);
            dtClear.Start();
        }
        /// <summary>
        /// The finalizer routes to Dispose, whose SuppressFinalize call keeps it from running
        /// again.
        /// </summary>
        ~ImgPlayer()
        {
            Dispose();
        }

        private bool _isDisposed = false;
        /// <summary>
        /// The memory estimate is returned before the _isDisposed check; a second call subtracts
        /// zero. If a load is running, clearing is deferred: _isAbort stops the loader, a pool
        /// thread waits for _isLoadingDatas to drop, and BackGround_AfterStopWorkCompleted then
        /// clears and deletes on the UI thread. Otherwise the same clearing happens here directly.
        /// _isDisposed is set either way.
        /// </summary>
        public void Dispose()
        {
            BaseControl.m_preValue -= m_lastHas;
            m_lastHas = 0;
            if (!_isDisposed)
            {
                try
                {
                    if (_isLoadingDatas)
                    {
                        _isAbort = true;
                        StopLoadingDel del = new StopLoadingDel(BackGround_StopWork);
                        del.BeginInvoke(new AsyncCallback(BackGround_StopWorkCompleted), del);
                    }
                    else
                    {
                        ClearAllInfo();
                        try
                        {
                            // Same folder layout as ManageTempDir: the executable's folder, then
                            // tempDir, then _guidDir.
                            string curPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + _guidDir;
                            DeleteDirectory(curPath);
                        }
                        catch (Exception) { }
                        finally
                        {
                            dt.Tick -= new EventHandler(dt_Tick);
                            dtClear.Tick -= new EventHandler(dtClear_Tick);
                        }
                    }
                }
                catch (Exception)
                {

                }
                finally
                {
                    _isDisposed = true;
                    System.GC.Collect();
                    GC.SuppressFinalize(this);
                }
            }
        }
        #endregion

        #region create by XML, it is ready by now
        /// <summary>
        /// Applies ImgPlayerXml, then Reset, so the configured interval reaches dt and the labels
        /// and range are refreshed.
        /// </summary>
        public void CreateByXml()
        {
            SetConfig(ImgPlayerXml);
            Reset();
        }
        #endregion

        #region Set image datas, the local path of images
        /*if the picture is large for loading to memory, 
         The function can show images by local's images, to avoid loading 
         images to memory.

         */

        //strArray: pircutre path list
        //isRefresh: refresh all images is to be loaded (default: false)
        public bool SetDatas(string[,] strArray1, bool isRefresh = false, string[] timeList = null)
        {
            // Splits the n-by-2 input: column 0 holds image paths and column 1 the per-frame text
            // kept in timelist. The timeList parameter is still used separately for SendTimeEvent.
            string[] strArray = new string[strArray1.GetLength(0)];
            timelist = new string[strArray1.GetLength(0)];
            for (int i = 0; i < strArray1.GetLength(0); i++)
            {
                strArray[i] = strArray1[i, 0];
                timelist[i] = strArray1[i, 1];
            }
            BaseControl.Do();
            // The lock on BaseControl.m_Calculate is held while this instance replaces its part of
            // the shared total BaseControl.m_preValue.
            lock (BaseControl.m_Calculate)
            {
                BaseControl.m_preValue -= m_lastHas;
                m_lastHas = 0;
                for (int i = 0; i < strArray.Length; i++)
                {
                    string file = strArray[i];
                    if (File.Exists(file))
                    {
                        try
                        {
                            FileInfo fileInfo = new FileInfo(file);
                            // The estimate assumes every file is as large as the first existing
                            // one, times three: a 2 MB file and 100 paths give 600 MB. Temp-folder
                            // mode is chosen when this exceeds 60% of available physical memory,
                            // or when the process's private bytes plus all players' estimates
                            // exceed 800 MB; otherwise the files load into memory.
                            m_lastHas = fileInfo.Length * strArray.Length * 3;
                            BaseControl.m_preValue += m_lastHas;
                            PhysicsMemoryInfo.MEMORY_INFO memi = new PhysicsMemoryInfo.MEMORY_INFO();
                            PhysicsMemoryInfo.GlobalMemoryStatus(ref memi);
                            double physMem = memi.dwAvailPhys * 0.6;
                            double largeMem = System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64;
                            if ((m_lastHas > physMem) || (largeMem + BaseControl.m_preValue > 800 * 1024 * 1024))
                            {
                                _local = true;
                            }
                            else
                            {
                                _local = false;
                            }
                        }
                        catch (Exception)
                        { }
                        finally
                        {
                            Console.WriteLine(_local);
                        }
                        // Only the first existing path is measured. If no path exists, m_lastHas
                        // stays zero and _local keeps its previous value.
                        break;
                    }
                }
            }
            bool re = false;
            // These are stored before the branch so that, when a load is already running, the
            // cleanup path replays this newest list through ClearComplate.
            _timeList = timeList == null ? null : timeList.ToList();
            _playListBak = strArray == null ? null : strArray.ToList();
            _isRefresh = isRefresh;
            // When idle, the load starts now and the method returns true. When busy, an abort
            // starts unless one is pending; the worker waits for the current load to end and
            // empties the temp folder, then ClearComplate calls SetDatas again. A pending replay
            // reads _playListBak when it runs, so it also picks up this list. The false return
            // tells callers the data arrives later.
            if (!_isLoadingDatas)
            {
                _isLoadingDatas = true;
                LoadDatas(strArray, true, isRefresh);
                re = true;
            }
            else
            {
                if (!_isAbort)
                {
                    string curPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + _guidDir;
                    _isAbort = true;
                    stackPanel.IsEnabled = false;
                    AddAnimation();
                    ClearDelegate cd = new ClearDelegate(BackGround_StopLoadingDatas);
                    cd.BeginInvoke(curPath, new AsyncCallback(BackGround_StopComplated), cd);
                }
                re = false;
            }
            return re;
        }

        /// <summary>
        /// Same memory decision and load-or-replay flow as the two-dimensional overload, but
        /// timelist is left unchanged.
        /// </summary>
        public bool SetDatas(string[] strArray, bool isRefresh = false, string[] timeList = null)
        {
            BaseControl.Do();

            lock (BaseControl.m_Calculate)
            {
                BaseControl.m_preValue -= m_lastHas;
                m_lastHas = 0;
                for (int i = 0; i < strArray.Length; i++)
                {
                    string file = strArray[i];
                    if (File.Exists(file))
                    {
                        try
                        {
                            FileInfo fileInfo = new FileInfo(file);
                            m_lastHas = fileInfo.Length * strArray.Length *3;
                            BaseControl.m_preValue += m_lastHas;
                            PhysicsMemoryInfo.MEMORY_INFO memi = new PhysicsMemoryInfo.MEMORY_INFO();
                            PhysicsMemoryInfo.GlobalMemoryStatus(ref memi);
                            double physMem = memi.dwAvailPhys * 0.6;
                            double largeMem = System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64;
                            if ((m_lastHas > physMem) || (largeMem + BaseControl.m_preValue > 800 * 1024 * 1024))
                            {
                                _local = true;
                            }
                            else
                            {
                                _local = false;
                            }
                        }
                        catch (Exception)
                        { }
                        finally
                        {
                            Console.WriteLine(_local);
                        }
                        break;
                    }
                }
            }
            bool re = false;
            _timeList = timeList == null ? null : timeList.ToList();
            _playListBak = strArray == null ? null : strArray.ToList();
            _isRefresh = isRefresh;
            if (!_isLoadingDatas)
            {
                _isLoadingDatas = true;
                LoadDatas(strArray, true, isRefresh);
                re = true;
            }
            else
            {
                if (!_isAbort)
                {
                    string curPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + _guidDir;
                    _isAbort = true;
                    stackPanel.IsEnabled = false;
                    AddAnimation();
                    ClearDelegate cd = new ClearDelegate(BackGround_StopLoadingDatas);
                    cd.BeginInvoke(curPath, new AsyncCallback(BackGround_StopComplated), cd);
                }
                re = false;
            }
            return re;
        }

        /// <summary>
        /// Shows caller-supplied encoded image bytes without any file loading. The list reference
        /// itself becomes _bmpList, so later clearing nulls and empties the caller's list.
        /// _playListBak is padded with one empty string per image because frame counts and ranges
        /// come from it. Null entries act as missing frames, and a null list empties everything.
        /// </summary>
        public bool SetImages(List<byte[]> imgList, string[] timeList = null)
        {
            ppiMI.IsEnabled = false;
            Pause();
            // ClearAllInfo runs before the new list is adopted, so it empties the previous list
            // and leaves imgList intact.
            ClearAllInfo();
            _local = false;
            BaseControl.Do();
            _bmpList = imgList;
            if (null != _bmpList)
            {
                _timeList = timeList == null ? null : timeList.ToList();
                _playListBak = new List<string>();
                for (int i = 0; i < imgList.Count; i++)
                {
                    _playListBak.Add("");
                }
                _isRefresh = false;
                // Sets the full range 1..Count; GetPlayNums then parses it back into _rangeStart,
                // _rangeEnd and the slider bounds.
                picFrom.Text = "1";
                picTo.Text = imgList.Count.ToString();
                GetPlayNums();
                if (nowPlay)
                {
                    StartStop_Click(null, null);
                }
            }
            else
            {
                _timeList = null;
                _playListBak = new List<string>();
                _bmpList = new List<byte[]>();
                picFrom.Text = "";
                picTo.Text = "";
            }
            return true;
        }
        #endregion

        #region set Config  by xml
        /// <summary>
        /// Builds an element holding the description, colours, menu visibility, interval and
        /// maximum zoom, each preceded by an XML comment, and returns only that element.
        /// </summary>
        private System.Xml.Linq.XElement GetConfig()
        {
            XElement xl = new XElement("ImgPlayer",

                new XElement("description", this.description),

                new XComment("边框颜色"),
                new XElement("borderColor", borderColor),

                new XComment("背景颜色"),
                new XElement("bgColor", this.bgColor),

                new XComment("按钮栏颜色"),
                new XElement("menuColor", menuColor),

                new XComment("菜单是否可见"),
                new XElement("menuVisible", menuVisible.ToString()),

                new XComment("播放速度（时间间隔，毫秒）"),
                new XElement("interval", interval.ToString()),

                new XComment("图片放大的最大比例"),
                new XElement("maxZoomValue", scaleRate.ToString())
            );
            XDocument xDoc = new XDocument(new XDeclaration("1.0", "utf-8", ""), xl);


            return xl;
        }
        /// <summary>
        /// Reads the required settings in order. A missing element or unparsable value throws,
        /// which skips every later setting and shows an error box, so settings read earlier stay
        /// applied. isShowPlayNum, LabelFontSize and NowPlay have their own try blocks and may be
        /// absent.
        /// </summary>
        private void SetConfig(System.Xml.Linq.XElement xl)
        {
            try
            {
                borderColor = xl.Element("borderColor").Value;
                bgColor = xl.Element("bgColor").Value;
                scaleRate = double.Parse(xl.Element("maxZoomValue").Value);
                // _OrInterval gets the same value so Reset can restore the configured speed after
                // the speed buttons change it.
                _OrInterval = interval = double.Parse(xl.Element("interval").Value);
                curIndexC = xl.Element("curIndexC").Value;
                curIndexBgC = xl.Element("curIndexBgC").Value;
                imgWidth = int.Parse(xl.Element("imgWidth").Value);
                try
                {
                    isShowPlayNum = bool.Parse(xl.Element("isShowPlayNum").Value);
                    if (!isShowPlayNum)
                    {
                        this.curDisplaying.Visibility = Visibility.Collapsed;
                        this.curDisplaying1.Visibility = Visibility.Collapsed;
                    }
                }
                catch { }
                try
                {
                    LabelFontSize = xl.Element("LabelFontSize").Value;
                }
                catch { }
                try
                {
                    nowPlay = bool.Parse(xl.Element("NowPlay").Value);
                }
                catch { }
                // Enum.Parse is case-insensitive here, so "onwidth" matches OnWidth. menuVisible,
                // by contrast, is on only for the exact lowercase text "true".
                bindWH = (BindWHS)Enum.Parse(typeof(BindWHS), xl.Element("bindWidthHeight").Value, true);
                menuVisible = xl.Element("menuVisible").Value.Equals("true");
            }
            catch (Exception)
            {
                MessageBox.Show("Error!");
            }
            finally
            {

            }
        }
        #endregion

        #region ManageTempDir
        /// <summary>
        /// The first call, with an empty _guidDir, names and creates the instance folder from the
        /// current time and a new GUID. Later calls come from the daily timer: they reset playback,
        /// raise _isAbort and disable the buttons behind the waiting animation. A pool thread then
        /// waits for any load to finish and recreates the folder empty, and ClearComplate reloads
        /// the saved list.
        /// </summary>
        private void ManageTempDir()
        {
            string curPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + this._guidDir;
            if (string.IsNullOrEmpty(_guidDir))
            {
                _guidDir = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString();
                curPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + _guidDir;
                Directory.CreateDirectory(curPath);
            }
            else
            {
                Reset();
                _isAbort = true;
                stackPanel.IsEnabled = false;
                AddAnimation();
                ClearDelegate cd = new ClearDelegate(BackGround_StopLoadingDatas);
                IAsyncResult asr = cd.BeginInvoke(curPath, new AsyncCallback(BackGround_StopComplated), cd);
            }
        }
        private delegate void ClearDelegate(string curPath);
        /// <summary>
        /// Runs on a thread-pool thread and spins until the UI thread clears _isLoadingDatas, which
        /// happens after the loader has seen _isAbort and its completion has been dispatched. Only
        /// then is the folder deleted, so no copy is still writing into it.
        /// </summary>
        private void BackGround_StopLoadingDatas(string curPath)
        {
            while (_isLoadingDatas)
            {
                //Do nothing!
            }
            //Clear lots of temp file
            ClearFiles(curPath);
        }
        /// <summary>
        /// Completion callback on the pool thread: EndInvoke finishes the asynchronous call, and
        /// ClearComplate is queued on the Dispatcher because it touches controls.
        /// </summary>
        private void BackGround_StopComplated(IAsyncResult result)
        {
            (result.AsyncState as ClearDelegate).EndInvoke(result);
            ClearDelegate cd = result.AsyncState as ClearDelegate;
            cd -= new ClearDelegate(BackGround_StopLoadingDatas);
            cd = null;
            result = null;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompleteWorkDel(ClearComplate));
        }

        /// <summary>
        /// Clears the abort flag and re-enables the UI, then replays the saved path list through
        /// SetDatas with refresh off, passing _timeList when one exists. _isLoadingDatas is false
        /// by now, so that call starts a fresh load.
        /// </summary>
        private void ClearComplate()
        {
            _isAbort = false;
            stackPanel.IsEnabled = true;
            RemoveAnimation();
            if (null != _timeList)
            {
                if (null != _playListBak)
                {
                    SetDatas(_playListBak.ToArray(), false, _timeList.ToArray());
                }
                else
                {

                }
            }
            else
            {
                if (null != _playListBak)
                {
                    SetDatas(_playListBak.ToArray(), false);
                }
                else
                {

                }
            }
        }

        /// <summary>
        /// Deletes the folder recursively and recreates it empty. Any IO error is swallowed, and
        /// the caller continues with whatever the folder then contains.
        /// </summary>
        private void ClearFiles(string curPath)
        {
            try
            {
                if (Directory.Exists(curPath))
                {
                    Directory.Delete(curPath, true);
                }
                Directory.CreateDirectory(curPath);
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }
        #endregion

        #region StopLoadingDatas - begin==>if _isLoadingDatas==false, then *ImgPlayer_Unloaded to clear all*
        private delegate bool StopLoadingDel();
        /// <summary>
        /// Dispose's pool-thread wait: spins until the running load ends, then clears _isAbort so
        /// the deferred clean-up can proceed.
        /// </summary>
        private bool BackGround_StopWork()
        {
            while (_isLoadingDatas)
            {
                //Do nothing!
            }
            _isAbort = false;
            return true;
        }
        /// <summary>
        /// Queues BackGround_AfterStopWorkCompleted on the Dispatcher, because clearing touches
        /// controls and lists that the UI thread uses.
        /// </summary>
        private void BackGround_StopWorkCompleted(IAsyncResult result)
        {
            (result.AsyncState as StopLoadingDel).EndInvoke(result);
            StopLoadingDel del = result.AsyncState as StopLoadingDel;
            del -= new StopLoadingDel(BackGround_StopWork);
            del = null;
            result = null;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompleteWorkDel(BackGround_AfterStopWorkCompleted));
        }
        /// <summary>
        /// The deferred half of Dispose: it clears lists and the display, hands the instance folder
        /// to DeleteDirectory and unhooks both timer handlers.
        /// </summary>
        private void BackGround_AfterStopWorkCompleted()
        {
            ClearAllInfo();
            try
            {

                string curPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + _guidDir;
                DeleteDirectory(curPath);

            }
            catch (Exception)
            {
            }
            finally
            {
                dt.Tick -= new EventHandler(dt_Tick);
                dtClear.Tick -= new EventHandler(dtClear_Tick);
            }
        }

        /// <summary>
        /// Stops playback and drops the playing list and both image lists; Reset then recomputes
        /// the range from the now-empty lists. _playListBak is kept, so a later replay still has
        /// the paths.
        /// </summary>
        private void ClearAllInfo()
        {
            Pause();
            _playingList.Clear();
            _localList.Clear();
            ClearAllbmp();
            Reset();
        }
        /// <summary>
        /// Returns the view and controls to a start state without touching the loaded data. Reverse
        /// goes off and loop on, the labels and image are cleared, and zoom and pan return to
        /// identity. The range becomes 1..Count of whichever list _local selects, the slider goes
        /// to frame 1 and the configured interval is restored.
        /// </summary>
        private void Reset()
        {
            Pause();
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

            if (!(null == (object)this.curDisplaying))
            {
                this.curDisplaying.Content = null;
                if (_isShowPlayNum)
                {
                    this.curDisplaying.Visibility = Visibility.Visible;
                }
                else
                {
                    this.curDisplaying.Visibility = Visibility.Collapsed;
                }
            }
            if (!(null == (object)this.curDisplaying1))
            {
                this.curDisplaying1.Content = null;
                if (_isShowPlayNum)
                {
                    this.curDisplaying1.Visibility = Visibility.Visible;
                }
                else
                {
                    this.curDisplaying1.Visibility = Visibility.Collapsed;
                }
            }
            if (!(null == (object)this.ImgShow))
            {
                this.ImgShow.Source = null;
            }

            // Zoom and pan are reset by installing fresh identity transforms into the shared
            // TransformGroup resource. ZoomImage and DoImageMove expect the scale at position 0
            // and the translation at position 1.
            TransformGroup group = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(group != null, "Can't find transform group from image compare panel resource");
            ScaleTransform scaleTransform = group.Children[0] as ScaleTransform;
            TranslateTransform translateTransform = group.Children[1] as TranslateTransform;
            scaleTransform = new ScaleTransform();
            translateTransform = new TranslateTransform();
            group.Children[0] = scaleTransform;
            group.Children[1] = translateTransform;
            previousMousePoint = new Point();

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
            // GetPlayNums runs last; it re-reads the range boxes and moves _curIndex to the range
            // start.
            _curIndex = 1;
            interval = _OrInterval;
            dt.Interval = TimeSpan.FromMilliseconds(interval);
            GetPlayNums();
        }
        #endregion

        #region Set contents to ContextControl
        /// <summary>
        /// Each call adds another WaitingAnimation over bgGrid. RemoveAnimation removes only the
        /// first one it finds, so calls must be paired.
        /// </summary>
        public void AddAnimation()
        {
            WaitingAnimation animation = new WaitingAnimation();
            bgGrid.Children.Add(animation);
        }
        public void RemoveAnimation()
        {
            int count = bgGrid.Children.Count;
            Type parType = typeof(WaitingAnimation);
            for (int i = 0; i < count; i++)
            {
                var ele = bgGrid.Children[i];
                if (parType.Equals(ele.GetType()))
                {
                    bgGrid.Children.Remove(ele);
                    break;
                }
            }
        }

        /// <summary>
        /// isUnChangePPI is true for new lists from SetDatas and false for resolution reloads. A
        /// new list with refresh off clears everything; with refresh on, or on a reload, only Reset
        /// runs, which keeps _bmpList and _playingList for byte reuse. The first existing image is
        /// decoded at once so something shows, then the rest moves to a pool thread.
        /// </summary>
        private void LoadDatas(string[] strArray, bool isUnChangePPI, bool isRefresh)
        {
            _isUnChangePPI = isUnChangePPI;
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
            _localList.Clear();
            SetFirstImage(strArray);
            if (null != strArray && strArray.Length > 0)
            {
                picFrom.Text = "1";
                picTo.Text = strArray.Length.ToString();
                stackPanel.IsEnabled = false;
                AddAnimation();
                LoadingDatasDel del = new LoadingDatasDel(BackGround_LoadingDatas);
                // The worker receives a copy of the array as a list, so later changes to strArray
                // do not reach it.
                del.BeginInvoke(strArray.ToList(), isRefresh, new AsyncCallback(BackGround_LoadCompleted), del);
            }
            else
            {
                _isLoadingDatas = false;
                picFrom.Text = "";
                picTo.Text = "";
            }
            // Playback may start while the worker is still filling the lists; dt_Tick holds the
            // index when the next frame has not been loaded yet.
            if (_playListBak.Count > 0)
            {
                GetPlayNums();
                if (nowPlay)
                {
                    StartStop_Click(null, null);
                }
            }
            else
            {
                // With no frames, the slider is pinned to a single value of 1.
                indexSlider.Minimum = 1d;
                indexSlider.Maximum = 1d;
                indexSlider.Value = 1d;
            }
        }

        private delegate void LoadingDatasDel(List<string> list, bool isRefresh);
        /// <summary>
        /// Worker body, run on a pool thread. Temp-folder mode copies the files. Memory mode reuses
        /// the bytes of paths found in _playingList, when that list and _bmpList have equal
        /// non-zero counts; otherwise it reads every file again. Any exception is shown in a
        /// message box and the load simply ends.
        /// </summary>
        private void BackGround_LoadingDatas(List<string> list, bool isRefresh)
        {
            try
            {
                if (_local)
                {
                    LoadImage2LocalDrive(list);
                }
                else
                {
                    if (_isUnChangePPI && isRefresh) //if image pixel is unchanged and refresh = true;
                    {
                        if (_playingList.Count == _bmpList.Count && _playingList.Count > 0)
                        {
                            UpdateImage2bmpList(list, _playingList);
                        }
                        else
                        {
                            LoadImage2bmpList(list);
                        }
                        // _playingList now describes what _bmpList holds, ready for the next
                        // refresh.
                        _playingList = list;
                    }
                    else
                    {
                        LoadImage2bmpList(list);
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message);
            }
            finally
            {

            }
        }
        /// <summary>
        /// Runs on the pool thread when the worker returns. Clearing _isLoadingDatas is queued to
        /// the UI thread, and that cleared flag is what the spin loops in the stop routines wait
        /// for.
        /// </summary>
        private void BackGround_LoadCompleted(IAsyncResult result)
        {
            (result.AsyncState as LoadingDatasDel).EndInvoke(result);
            LoadingDatasDel del = result.AsyncState as LoadingDatasDel;
            del -= new LoadingDatasDel(BackGround_LoadingDatas);
            del = null;
            result = null;
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new CompleteWorkDel(BackGround_AfterLoadDatas));
        }
        private delegate void CompleteWorkDel();
        private void BackGround_AfterLoadDatas()
        {
            stackPanel.IsEnabled = true;
            RemoveAnimation();
            _isLoadingDatas = false;
        }

        /// <summary>
        /// Copies each source to temp folder\parent folder name\file name. For example,
        /// C:\img\day1\a.png becomes &lt;instance folder&gt;\day1\a.png. One entry is appended per
        /// processed source: the target path even when the source is missing (it will not exist),
        /// and an empty string when copying threw. _localList index i therefore matches list index
        /// i.
        /// </summary>
        private void LoadImage2LocalDrive(List<string> list)
        {
            string curPath = System.IO.Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + "\\" + tempDir + "\\" + this._guidDir;
            Directory.CreateDirectory(curPath);

            string file = "";
            string dis = "";
            string fileName = "";
            for (int i = 0; i < list.Count; i++)
            {
                if (_isAbort)
                {
                    return;
                }
                file = list.ElementAt(i);

                try
                {
                    #region copy file from intranet to myLocalPath
                    dis = file.Substring(0, file.LastIndexOf('\\'));
                    dis = dis.Substring(dis.LastIndexOf('\\'));
                    fileName = file.Substring(file.LastIndexOf('\\'));

                    if (!Directory.Exists(curPath + dis))
                    {
                        Directory.CreateDirectory(curPath + dis);
                    }
                    dis = curPath + dis + fileName;
                    // A target that already exists from an earlier load into the same folder is
                    // not copied again.
                    if (!File.Exists(dis))
                    {
                        if (File.Exists(file))
                        {
                            File.Copy(file, dis);
                        }
                    }
                    #endregion
                }
                catch (Exception)
                {
                    dis = "";
                }
                finally
                {
                    // Dispatcher.Invoke keeps every change to _localList on the UI thread, where
                    // dt_Tick reads it; the worker blocks until each add is done.
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => _localList.Add(dis)));
                }
            }
        }
        /// <summary>
        /// Reads each file into _bmpList and stores null for a missing or unreadable file, so
        /// positions match the path list. The clear and the adds run on the UI thread through
        /// Dispatcher.Invoke.
        /// </summary>
        private void LoadImage2bmpList(List<string> list)
        {
            if (null != _bmpList)
            {
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => _bmpList.Clear()));
            }
            for (int i = 0; i < list.Count; i++)
            {
                if (_isAbort)
                {
                    return;
                }
                string path = list.ElementAt(i);
                byte[] bytes = null;
                if (File.Exists(path))
                {
                    try
                    {
                        bytes = GetByteFromFile(path);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                    }
                }
                else
                {
                    bytes = null;
                }
                this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => _bmpList.Add(bytes)));
            }
        }
        /// <summary>
        /// Refresh at unchanged resolution. For each new path, the old bytes at that path's
        /// position in oldlist are reused; otherwise the file is read. This needs oldlist and the
        /// old _bmpList to be aligned, which the caller checks by count. For example, old [a,b,c]
        /// and new [b,c,d] reuse b and c and read only d. The old list is then emptied, while
        /// reused arrays survive in the new list.
        /// </summary>
        private void UpdateImage2bmpList(List<string> newlist, List<string> oldlist)
        {
            List<byte[]> oldBmpList = _bmpList;
            // A fresh list is swapped in on the UI thread, so dt_Tick sees it grow from empty;
            // oldBmpList keeps the previous reference for reuse.
            this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => _bmpList = new List<byte[]>()));
            for (int i = 0; i < newlist.Count; i++)
            {
                if (_isAbort)
                {
                    break;
                }
                int num = GetNum(newlist.ElementAt(i), oldlist);
                if (-1 != num)
                {
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => AddExisted(num, ref _bmpList, ref oldBmpList)));
                }
                else
                {
                    string path = newlist.ElementAt(i);
                    byte[] bytes = null;
                    if (File.Exists(path))
                    {
                        try
                        {
                            bytes = GetByteFromFile(path);
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                        }
                    }
                    else
                    {
                        bytes = null;
                    }
                    this.Dispatcher.Invoke(DispatcherPriority.Normal, new Action(() => _bmpList.Add(bytes)));
                }
            }
            for (int i = 0; i < oldBmpList.Count; i++)
            {
                oldBmpList[i] = null;
            }
            oldBmpList.Clear();
        }
        /// <summary>
        /// Linear search that returns -1 when the path is absent and the first index when the path
        /// appears more than once.
        /// </summary>
        private int GetNum(string path, List<string> oldlist)
        {
            int re = -1;
            for (int i = 0; i < oldlist.Count; i++)
            {
                if (path.Equals(oldlist.ElementAt(i)))
                {
                    re = (int)i;
                    break;
                }
            }
            return re;
        }
        private void AddExisted(int num, ref List<byte[]> newBmpList, ref List<byte[]> oldBmpList)
        {
            newBmpList.Add(oldBmpList.ElementAt(num));
        }

        /// <summary>
        /// Scans the whole array for the first existing file and shows it decoded at imgWidth. When
        /// no file exists, or the array is empty and the scan returns null, the image is cleared. A
        /// null array leaves the current image.
        /// </summary>
        private void SetFirstImage(string[] ps)
        {
            if (null != ps)
            {
                string path = GetFirstExistPath(ps.ToList(), 0, ps.Length - 1);
                if (File.Exists(path))
                {
                    BitmapImage bmp = LoadImages(path, imgWidth);
                    if (null != bmp)
                    {
                        ImgShow.Source = bmp;
                        ImgShow.UpdateLayout();
                    }
                }
                else
                {
                    ImgShow.Source = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Advances one frame per tick. Frame numbers are 1-based and lists are 0-based, so frame n
        /// is list entry n-1. The next frame is _curIndex plus or minus one, wrapped into the range
        /// when looping, and playback pauses when it leaves the range otherwise. The finally block
        /// writes temp back to _curIndex unless br was cleared. A missing frame with _isIgnoreNull
        /// off is thus passed over while the old picture stays.
        /// </summary>
        private void dt_Tick(object sender, EventArgs e)
        {
            if (_playListBak.Count > 0)
            {
                // The labels are forced visible on every tick, even when isShowPlayNum hid them.
                if (!(System.Windows.Visibility.Visible == curDisplaying.Visibility))
                {
                    curDisplaying.Visibility = Visibility.Visible;
                }
                if (!(System.Windows.Visibility.Visible == curDisplaying1.Visibility))
                {
                    curDisplaying1.Visibility = Visibility.Visible;
                }

                int temp = -1;
                bool br = true;
                try
                {
                    if (!_isReverse)
                    {
                        temp = _curIndex + 1;

                        // Example: in range 3..5 at frame 5, temp is 6, which wraps to 3 when
                        // looping and pauses otherwise.
                        if (temp < _rangeStart || temp > _rangeEnd)
                        {
                            if (_isLoop)
                            {
                                temp = _rangeStart;
                            }
                            else
                            {
                                Pause();
                                br = false;
                                return;
                            }
                        }

                        if (_local)//读取图像从网络到临时地址中，从本地数据开始取
                        {
                            if (temp <= _localList.Count)
                            {
                                if (File.Exists(_localList[temp - 1]))
                                {
                                    ImgShow.Source = LoadImages(_localList[temp - 1], imgWidth);
                                    _curIndex = temp;
                                    RaiseSendTimeEvent();
                                }
                                else
                                {
                                    // For a missing frame with _isIgnoreNull set, the search
                                    // starts at list index temp, the frame after the missing one,
                                    // and runs to the range end capped at the list end. The hit
                                    // lands in _checkNum, and +1 turns it back into a frame
                                    // number. Example: range 1..10 with frames 4 and 5 missing and
                                    // frame 6 present leaves _checkNum 5, so frame 6 is shown.
                                    // With no hit, temp becomes _rangeEnd.
                                    if (_isIgnoreNull)
                                    {
                                        _checkNum = temp;
                                        string curPath;
                                        if (_rangeEnd - 1 > _localList.Count)
                                        {
                                            curPath = GetFirstExistPath(_localList, _checkNum, _localList.Count - 1, true);
                                        }
                                        else
                                        {
                                            curPath = GetFirstExistPath(_localList, _checkNum, _rangeEnd - 1, true);
                                        }

                                        temp = _checkNum + 1;

                                        if (_checkNum < _rangeEnd && null != curPath)
                                        {
                                            ImgShow.Source = LoadImages(curPath, imgWidth);
                                            _curIndex = temp;
                                            RaiseSendTimeEvent();
                                        }
                                        else
                                        {
                                            temp = _rangeEnd;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The frame is not loaded yet: clearing br keeps _curIndex, so the
                                // next tick retries the same frame.
                                br = false;
                                return;
                            }
                        }
                        else//读取图像从网络到内存中，bmp数据类型取
                        {
                            if (temp <= _bmpList.Count)
                            {
                                if (null != _bmpList[temp - 1])
                                {
                                    ImgShow.Source = Byte2Img(_bmpList[temp - 1], imgWidth);
                                    _curIndex = temp;
                                    RaiseSendTimeEvent();
                                }
                                else
                                {
                                    // The same search runs over the in-memory byte arrays, where
                                    // null marks a missing frame; GetFirstExistImg also decodes
                                    // the hit.
                                    if (_isIgnoreNull)
                                    {
                                        _checkNum = temp;
                                        BitmapImage bmp;

                                        if (_rangeEnd - 1 > _bmpList.Count)
                                        {
                                            bmp = GetFirstExistImg(_bmpList, _checkNum, _bmpList.Count - 1, true);
                                        }
                                        else
                                        {
                                            bmp = GetFirstExistImg(_bmpList, _checkNum, _rangeEnd - 1, true);
                                        }

                                        temp = _checkNum + 1;

                                        if (_checkNum < _rangeEnd && null != bmp)
                                        {
                                            ImgShow.Source = bmp;
                                            _curIndex = temp;
                                            RaiseSendTimeEvent();
                                        }
                                        else
                                        {
                                            temp = _rangeEnd;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                br = false;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Reverse steps to the previous frame and wraps to the range end when
                        // looping. Example: in range 3..5 at frame 3, temp is 2, which wraps to 5.
                        temp = _curIndex - 1;
                        if (temp < _rangeStart || temp > _rangeEnd)
                        {
                            if (_isLoop)
                            {
                                temp = _rangeEnd;
                            }
                            else
                            {
                                Pause();
                                br = false;
                                return;
                            }
                        }

                        if (_local)//读取图像从网络到临时地址中，从本地数据开始取
                        {
                            if (temp <= _localList.Count)
                            {
                                if (File.Exists(_localList[temp - 1]))
                                {
                                    ImgShow.Source = LoadImages(_localList[temp - 1], imgWidth);
                                    _curIndex = temp;
                                    RaiseSendTimeEvent();
                                }
                                else
                                {
                                    // The reverse search starts at list index temp-1, the missing
                                    // frame itself, and walks down to the range-start index.
                                    // Example: range 1..10 with frame 7 missing and frame 6
                                    // present moves _checkNum from 6 to 5, so frame 6 is shown.
                                    // With no hit, temp becomes _rangeStart.
                                    if (_isIgnoreNull)
                                    {
                                        _checkNum = temp = temp - 1;
                                        string curPath = GetFirstExistPath(_localList, _checkNum, _rangeStart - 1, false);
                                        temp = _checkNum + 1;

                                        if (_checkNum >= _rangeStart - 1 && null != curPath)
                                        {
                                            ImgShow.Source = LoadImages(curPath, imgWidth);
                                            _curIndex = temp;
                                            RaiseSendTimeEvent();
                                        }
                                        else
                                        {
                                            temp = _rangeStart;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                br = false;
                                return;
                            }
                        }
                        else//读取图像从网络到内存中，bmp数据类型取
                        {
                            if (temp <= _bmpList.Count)
                            {
                                if (null != _bmpList[temp - 1])
                                {
                                    ImgShow.Source = Byte2Img(_bmpList[temp - 1], imgWidth);
                                    _curIndex = temp;
                                    RaiseSendTimeEvent();
                                }
                                else
                                {
                                    if (_isIgnoreNull)
                                    {
                                        _checkNum = temp = temp - 1;
                                        BitmapImage bmp = GetFirstExistImg(_bmpList, _checkNum, _rangeStart - 1, false);
                                        temp = _checkNum + 1;

                                        if (_checkNum >= _rangeStart - 1 && null != bmp)
                                        {
                                            ImgShow.Source = bmp;
                                            _curIndex = temp;
                                            RaiseSendTimeEvent();
                                        }
                                        else
                                        {
                                            temp = _rangeStart;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                br = false;
                                return;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception during a tick stops playback and drops all loaded data and the
                    // path list; later ticks then only pause.
                    Pause();
                    ClearAllInfo();
                    if (null != _playListBak)
                    {
                        _playListBak.Clear();
                    }
                    br = false;
                }
                finally
                {
                    if (br)
                    {
                        _curIndex = temp;
                    }
                }
            }
            else
            {
                Pause();
            }
            // Command-bound controls re-query whether they can execute after the frame change.
            CommandManager.InvalidateRequerySuggested();
        }
        /// <summary>
        /// DispatcherTimer ticks already run on the UI thread, so queuing ManageTempDir through the
        /// Dispatcher only defers it until this tick has returned.
        /// </summary>
        private void dtClear_Tick(object sender, EventArgs e)
        {
            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() => { ManageTempDir(); }));
        }

        /// <summary>
        /// The event is raised only when there is a subscriber and a time list exists. _curIndex
        /// must already hold the frame on screen, because entry _curIndex-1 is the one sent.
        /// </summary>
        private void RaiseSendTimeEvent()
        {
            if (!(null == (object)_sendTimeHandler) && null != _timeList)
            {
                _curTime = _timeList[_curIndex - 1];
                _sendTimeHandler(_curTime);
            }
        }
        /// <summary>
        /// The press point is the origin of the first pan step in DoImageMove.
        /// </summary>
        private void contentControl1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            previousMousePoint = e.GetPosition(this);
            isLeftBtDown = true;
        }
        private void contentControl1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isLeftBtDown = false;
        }
        /// <summary>
        /// Panning happens only while the button is held and the press began on the content
        /// control.
        /// </summary>
        private void contentControl1_MouseMove(object sender, MouseEventArgs e)
        {
            ContentControl image = sender as ContentControl;
            if (null == image)
                return;

            if (isLeftBtDown && e.LeftButton == MouseButtonState.Pressed)
            {
                DoImageMove(image, e.GetPosition(image));
            }
        }
        /// <summary>
        /// Example: one wheel notch with Delta 120 gives a scale step of 0.12.
        /// </summary>
        private void contentControl1_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            ContentControl image = sender as ContentControl;
            if (null == image)
                return;
            TransformGroup group = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(group != null, "Can't find transform group from image compare panel resource");

            // zooming relative current mouse position
            Point point = e.GetPosition(image);

            // scale amount, tricky, don't know two pixels as 1.0
            double amount = e.Delta * 0.001;

            ZoomImage(group, point, amount);
        }
        /// <summary>
        /// Zooms around the pointer: the pointer is mapped back into unzoomed coordinates, the
        /// scale changes, and the translation is set so that point lands under the pointer again.
        /// Example: at scale 1 with no pan, x 100 maps to 100; at scale 1.12, X = -(100×1.12 − 100)
        /// = −12, and 100×1.12 − 12 = 100. A step reaching scaleRate is ignored, and one reaching 1
        /// or less snaps back to identity.
        /// </summary>
        private void ZoomImage(TransformGroup group, Point point, double scale)
        {
            Debug.Assert(group != null, "Oops, ImageCompareResources is removed from current control's resource");

            Point relative = group.Inverse.Transform(point);

            ScaleTransform scaleTransform = group.Children[0] as ScaleTransform;
            if (scaleTransform.ScaleX + scale > 1)
            {
                if (scaleTransform.ScaleX + scale < scaleRate)
                {
                    scaleTransform.ScaleX += scale;
                    scaleTransform.ScaleY += scale;

                    TranslateTransform transform = group.Children[1] as TranslateTransform;
                    transform.X = -1 * ((relative.X * scaleTransform.ScaleX) - point.X);
                    transform.Y = -1 * ((relative.Y * scaleTransform.ScaleY) - point.Y);
                }
            }
            else
            {
                scaleTransform.ScaleX = 1;
                scaleTransform.ScaleY = 1;

                TranslateTransform transform = group.Children[1] as TranslateTransform;
                transform.X = 0;
                transform.Y = 0;
            }
        }
        /// <summary>
        /// Panning applies only when zoomed; at scale 1 the translation is held at zero.
        /// </summary>
        private void DoImageMove(ContentControl image, Point position)
        {
            TransformGroup group = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(group != null, "Can't find transform group from image compare panel resource");

            ScaleTransform scaleTransform = group.Children[0] as ScaleTransform;
            if (1 == scaleTransform.ScaleX && 1 == scaleTransform.ScaleY)
            {
                TranslateTransform transform = group.Children[1] as TranslateTransform;
                transform.X = 0;
                transform.Y = 0;
            }
            else
            {
                TranslateTransform transform = group.Children[1] as TranslateTransform;
                transform.X += position.X - previousMousePoint.X;
                transform.Y += position.Y - previousMousePoint.Y;
                previousMousePoint = position;
            }
        }
        #region Control buttons codes
        /// <summary>
        /// GetPlayNums moves _curIndex to the range start, so the current frame is saved and
        /// restored around that call and playback resumes where it stopped. _startOn true means
        /// stopped, so the button then starts playback; otherwise it pauses.
        /// </summary>
        private void StartStop_Click(object sender, RoutedEventArgs e)
        {
            int temp = _curIndex;
            GetPlayNums();
            _curIndex = temp;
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
            var button = sender as Button;
            if (_isReverse)
            {
                button.Style = (Style)this.FindResource("ReverseButtonOff");
                _isReverse = false;
            }
            else
            {
                button.Style = (Style)this.FindResource("ReverseButtonOn");
                _isReverse = true;
            }
        }

        private void Loop_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            if (_isLoop)
            {
                button.Style = (Style)this.FindResource("SwingButtonOff");
                _isLoop = false;
            }
            else
            {
                button.Style = (Style)this.FindResource("SwingButtonOn");
                _isLoop = true;
            }
        }

        /// <summary>
        /// Below 100 ms the interval grows by 20 ms, otherwise it doubles: 40 becomes 60, and 500
        /// becomes 1000.
        /// </summary>
        private void decelerate_Click(object sender, RoutedEventArgs e)
        {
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

        /// <summary>
        /// Above 100 ms the interval halves; at or below, it shrinks by 20 ms with a floor of 20.
        /// Example: 500, 250, 125, 62.5, 42.5, 22.5, then 20.
        /// </summary>
        private void accelerate_Click(object sender, RoutedEventArgs e)
        {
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
        /// When playing, with _startOn false, the timer is paused first; then one tick runs by
        /// hand, so playback is stopped after a step.
        /// </summary>
        private void step_Click(object sender, RoutedEventArgs e)
        {
            if (!_startOn)
            {
                Pause();
            }
            dt_Tick(null, null);
        }

        /// <summary>
        /// Resets, lets ReachFirstIndexNum pick the first frame with data in the play direction,
        /// shows list entry _curIndex-1, and rewrites the "n of m" and time labels.
        /// </summary>
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            Reset();
            ReachFirstIndexNum(_isReverse);
            JumpTo(_curIndex - 1);
            this.curDisplaying.Content = _playListBak.Count > 0 ? _curIndex.ToString() + " of " + _playListBak.Count.ToString() : "0 of " + _playListBak.Count.ToString();
            if (timelist != null && timelist.Length > 0)
            {
                this.curDisplaying1.Content = timelist[_curIndex - 1];
            }
        }

        /// <summary>
        /// Start and Pause keep _startOn, the timer, and the button's style and tooltip in step
        /// with one another.
        /// </summary>
        private void Start()
        {
            _startOn = false;
            dt.Start();
            startBt.Style = (Style)this.FindResource("StopButton");
            startBt.ToolTip = "Pause";
        }

        private void Pause()
        {
            _startOn = true;
            dt.Stop();
            startBt.Style = (Style)this.FindResource("StartButton");
            startBt.ToolTip = "Start";
        }

        /// <summary>
        /// Parses the range boxes and clamps each end to 1..Count of _playListBak, writing
        /// corrected values back. A box that does not parse keeps the previous end before clamping.
        /// Example with 10 frames: From 0 becomes 1 and To 15 becomes 10. The slider bounds follow
        /// the range and _curIndex moves to its start. With no frames, the boxes show 0, both ends
        /// are -1 and the slider is pinned to 0.
        /// </summary>
        private void GetPlayNums()
        {
            try
            {
                _rangeStart = int.Parse(picFrom.Text);
                _rangeEnd = int.Parse(picTo.Text);
            }
            catch (Exception)
            {
            }
            finally
            {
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
                    indexSlider.Minimum = _rangeStart;
                    indexSlider.Maximum = _rangeEnd;
                    _curIndex = _rangeStart;
                }
                else
                {
                    picFrom.Text = "0";
                    picTo.Text = "0";
                    _rangeStart = _rangeEnd = -1;
                    indexSlider.Minimum = indexSlider.Maximum = 0;
                    _curIndex = 0;
                }
            }
        }
        /// <summary>
        /// After refreshing the range, and only when the range lies inside the list the current
        /// mode uses, this scans for the first existing file or non-null byte array. The scan runs
        /// up from the range start, or down from the range end when reversed, and stores that loop
        /// index i in _curIndex. A range outside the list leaves _curIndex where GetPlayNums put
        /// it.
        /// </summary>
        private void ReachFirstIndexNum(bool isReverse)
        {
            GetPlayNums();
            int i;
            if (_realTime && _local)
            {
                //读取图像从网络到临时地址中，从本地数据开始取
                if (_rangeStart < 1 || _rangeEnd > _localList.Count || _rangeStart > _rangeEnd || _rangeStart > _localList.Count || _rangeEnd < 1)
                {
                    if (_localList.Count > 0)
                    {

                    }
                    else
                    {

                    }
                }
                else
                {
                    if (isReverse)
                    {
                        for (i = _rangeEnd - 1; i >= 0; i--)
                        {
                            if (File.Exists(_localList.ElementAt(i)))
                            {
                                _curIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (i = _rangeStart - 1; i < _localList.Count; i++)
                        {
                            if (File.Exists(_localList.ElementAt(i)))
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
                //读取图像从网络到内存中，bmp数据类型取
                if (_rangeStart < 1 || _rangeEnd > _bmpList.Count || _rangeStart > _rangeEnd || _rangeStart > _bmpList.Count || _rangeEnd < 1)
                {
                    if (_bmpList.Count > 0)
                    {

                    }
                    else
                    {

                    }
                }
                else
                {
                    if (isReverse)
                    {
                        for (i = _rangeEnd - 1; i >= 0; i--)
                        {
                            if (null != _bmpList.ElementAt(i))
                            {
                                _curIndex = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (i = _rangeStart - 1; i < _bmpList.Count; i++)
                        {
                            if (null != _bmpList.ElementAt(i))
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
        /// <summary>
        /// Switches the decode width and reloads the current path list as a resolution change:
        /// Reset runs instead of ClearAllInfo, and every file is read again. While a load is
        /// running only the width changes, which applies to frames decoded afterwards.
        /// </summary>
        private void rb512_Checked(object sender, RoutedEventArgs e)
        {
            imgWidth = 512;
            if (!_isLoadingDatas)
            {
                _isLoadingDatas = true;
                LoadDatas(_playListBak.ToArray(), false, _isRefresh);
            }
        }

        /// <summary>
        /// Same as rb512_Checked, with a width of 1024.
        /// </summary>
        private void rb1024_Checked(object sender, RoutedEventArgs e)
        {
            imgWidth = 1024;
            if (!_isLoadingDatas)
            {
                _isLoadingDatas = true;
                LoadDatas(_playListBak.ToArray(), false, _isRefresh);
            }
        }

        /// <summary>
        /// 获得第一个存在的图像
        /// </summary>
        /// <param name="list"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="ps">true,正序；false,倒序。</param>
        /// <returns></returns>
        private string GetFirstExistPath(List<string> list, int start, int end, bool ps = true)
        {
            // Inclusive scan from start to end, ascending when ps is true and descending
            // otherwise. Indexes are 0-based and must lie inside the list. A hit is recorded in
            // _checkNum; when nothing exists or the list is empty, the result is null and
            // _checkNum is left unchanged.
            string re = null;
            if (null != list && list.Count > 0)
            {
                int i;
                if (ps)
                {
                    for (i = start; i <= end; i++)
                    {
                        if (File.Exists(list.ElementAt(i)))
                        {
                            _checkNum = i;
                            re = list.ElementAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    for (i = start; i >= end; i--)
                    {
                        if (File.Exists(list.ElementAt(i)))
                        {
                            _checkNum = i;
                            re = list.ElementAt(i);
                            break;
                        }
                    }
                }
            }
            return re;
        }


        /// <summary>
        /// Byte-array counterpart of GetFirstExistPath: the first non-null entry in the scan is
        /// decoded at imgWidth.
        /// </summary>
        private BitmapImage GetFirstExistImg(List<byte[]> list, int start, int end, bool ps = true)
        {
            BitmapImage re = null;
            if (null != list && list.Count > 0)
            {
                int i;
                if (ps)
                {
                    for (i = start; i <= end; i++)
                    {
                        if (null != list.ElementAt(i))
                        {
                            _checkNum = i;
                            re = Byte2Img(list.ElementAt(i), imgWidth);
                            break;
                        }
                    }
                }
                else
                {
                    for (i = start; i >= end; i--)
                    {
                        if (null != list.ElementAt(i))
                        {
                            _checkNum = i;
                            re = Byte2Img(list.ElementAt(i), imgWidth);
                            break;
                        }
                    }
                }
            }
            return re;
        }

        /// <summary>
        /// Parses "A,R,G,B" with alpha first and also accepts the full-width comma. Example:
        /// "255,76,76,76" gives opaque dark grey. Fewer than four parts, or a value outside 0..255,
        /// throws inside the try and yields dfColor. Color2string writes the same order, so the
        /// getters' output parses back.
        /// </summary>
        private Color string2Color(string str, Color dfColor)
        {
            string[] strs = str.Replace('，', ',').Split(',');
            byte[] bytes = new byte[4];
            Color color = new Color();
            try
            {
                bytes[0] = byte.Parse(strs[0]);
                bytes[1] = byte.Parse(strs[1]);
                bytes[2] = byte.Parse(strs[2]);
                bytes[3] = byte.Parse(strs[3]);
                color = Color.FromArgb(bytes[0], bytes[1], bytes[2], bytes[3]);
            }
            catch (Exception)
            {
                color = dfColor;
            }
            return color;
        }
        private string Color2string(Color cl)
        {
            var str = cl.A + "," + cl.R + "," + cl.G + "," + cl.B;
            return str;
        }

        /// <summary>
        /// Keeps the image area square when binding is on; with the menu shown, the 62 pixels of
        /// its row are taken into account. Example: OnHeight with ActualHeight 662 sets Width to
        /// 600, and OnWidth with ActualWidth 600 sets Height to 662.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.menuVisible)
            {
                switch (this.bindWH)
                {
                    case BindWHS.OnHeight:
                        this.Width = this.ActualHeight - 62;
                        break;
                    case BindWHS.OnWidth:
                        this.Height = this.ActualWidth + 62;
                        break;
                }
            }
            else
            {
                switch (this.bindWH)
                {
                    case BindWHS.OnHeight:
                        this.Width = this.ActualHeight;
                        break;
                    case BindWHS.OnWidth:
                        this.Height = this.ActualWidth;
                        break;
                }
            }
        }
        /// <summary>
        /// Nulls every entry, empties the list and replaces it with a new one. If the list came
        /// from SetImages, the caller's list is emptied too, since it is the same object. An
        /// already empty list is left as it is.
        /// </summary>
        private void ClearAllbmp()
        {
            if (null != _bmpList)
            {
                if (_bmpList.Count > 0)
                {
                    for (int i = 0; i < _bmpList.Count; i++)
                    {
                        _bmpList[i] = null;
                    }
                    _bmpList.Clear();
                    _bmpList = null;
                    _bmpList = new List<byte[]>();
                    System.GC.Collect();
                }
            }
        }
        bool _isChange = false;
        /// <summary>
        /// _isChange is true only for moves not made through the _curIndex setter, so a user drag
        /// pauses playback when no load is running. The labels are updated on every change.
        /// </summary>
        private void indexSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_isChange)
            {
                if (!_isLoadingDatas)
                {
                    #region 播放暂停
                    if (!_startOn)
                    {
                        Pause();
                    }
                    #endregion
                }
            }
            this.curDisplaying.Content = _playListBak.Count > 0 ? ((int)(sender as Slider).Value).ToString() + " of " + _playListBak.Count.ToString() : "0 of " + _playListBak.Count.ToString();
            if (timelist != null && timelist.Length > 0)
            {
                this.curDisplaying1.Content = timelist[_curIndex - 1];
            }
        }

        /// <summary>
        /// Shows the list entry at 0-based num without changing _curIndex; numbers outside the list
        /// are ignored.
        /// </summary>
        private void JumpTo(int num)
        {
            if (_local)
            {
                if (num >= 0 && num < _localList.Count)
                {
                    ImgShow.Source = LoadImages(_localList[num], imgWidth);
                    RaiseSendTimeEvent();
                }
            }
            else
            {
                if (num >= 0 && num < _bmpList.Count)
                {
                    ImgShow.Source = Byte2Img(_bmpList[num], imgWidth);
                    RaiseSendTimeEvent();
                }
            }
        }

        private bool _isDraging = false;
        private bool _preStatus = false;
        private void indexSlider_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isDraging = true;
        }
        /// <summary>
        /// Releasing the thumb shows the frame the slider now points at.
        /// </summary>
        private void indexSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isDraging = false;
            JumpTo(_curIndex - 1);
        }

        /// <summary>
        /// eg:SetImagePixel(512);
        /// int nPixel=512;
        /// </summary>
        /// <param name="nPixel"></param>
        public void SetImagePixel(int nPixel)
        {
            // Public form of the resolution buttons: it changes the decode width and reloads the
            // list, unless a load is already running.
            imgWidth = nPixel;
            if (!_isLoadingDatas)
            {
                _isLoadingDatas = true;
                LoadDatas(_playListBak.ToArray(), false, _isRefresh);
            }
        }
    }
}
