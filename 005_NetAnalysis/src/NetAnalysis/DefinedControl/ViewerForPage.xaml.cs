/*
 * Plays a date range of image files as an animation. A remote configuration list becomes a tree of
 * sources, and a remote query for the selected source returns file paths. Those files are either
 * read into in-memory byte arrays or, when a memory estimate is too large, shown straight from
 * disk. A DispatcherTimer steps a slider-backed, 1-based index through a user-chosen range,
 * forward or reverse, looping or stopping at the end. Zoom and pan act on the shared
 * TransformGroup resource "ImageCompareResources" (child 0 scale, child 1 translate), which the
 * mini-map rectangle mov inside movBg mirrors both ways; slow work runs through delegate
 * BeginInvoke and returns via Dispatcher.BeginInvoke, with _isLoadingDatas, _isAbort and
 * _isAborting coordinating cancellation, and the DEBUG define keeps every Debug.Assert compiled
 * in.
 */
#define DEBUG

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Diagnostics;
using WpfControls;
using Util;
using System.Data;
using Remote;

namespace NetAnalysis.DefinedControl
{
    public partial class ViewerForPage : BaseControl, IDisposable
    {
        /// <summary>
        /// BindingWidthOrHeight
        /// </summary>
        public enum BindWHS
        {
            /// <summary>
            /// 高度固定不绑定
            /// </summary>
            None,
            /// <summary>
            /// 宽度上有滚动条
            /// </summary>
            OnWidth,
            /// <summary>
            /// 高度上有滚动条
            /// </summary>
            OnHeight
        }

        #region Process Method
        /// <summary>
        /// Transformation : x = a*x'+1; y = d*y'+0
        /// </summary>
        /// <param name="group"></param>
        /// <param name="point"></param>
        /// <param name="scale"></param>
        /// <param name="e"></param>
        private void ZoomImage(TransformGroup group, Point point, double scale, MouseWheelEventArgs e)
        {
            Debug.Assert(group != null, "Oops, ImageCompareResources is removed from current control's resource");
            // Maps the cursor point back through the current scale and translate to the
            // untransformed image coordinate, so the same image pixel can be kept under the cursor
            // after the scale changes.
            Point ptOrg = group.Inverse.Transform(point);

            // Every method here reads the group by position: index 0 must be the ScaleTransform
            // and index 1 the TranslateTransform. Reset replaces both children at these same
            // indices to keep that layout.
            ScaleTransform scaleTransform = group.Children[0] as ScaleTransform;
            double sclX = scaleTransform.ScaleX;
            double sclY = scaleTransform.ScaleY;
            // Zooming only happens while the new scale stays strictly between 1 and scaleRate
            // (default 5). A step that would reach 1 or below snaps back to identity; a step
            // reaching scaleRate or more changes nothing. Example: ScaleX 1.1 and one wheel notch
            // down (delta -0.12) gives 0.98, so scale and translation reset to 1 and 0.
            if (scaleTransform.ScaleX + scale > 1)
            {
                if (scaleTransform.ScaleX + scale < scaleRate)
                {
                    scaleTransform.ScaleX += scale;
                    scaleTransform.ScaleY += scale;

                    TranslateTransform trans = group.Children[1] as TranslateTransform;
                    // Chooses the translation so that ptOrg * scale + trans equals the cursor
                    // point, which pins the pixel under the cursor. Example: ptOrg.X 100, new
                    // scale 2, point.X 150 gives trans.X = -(200 - 150) = -50.
                    trans.X = -1 * (ptOrg.X * scaleTransform.ScaleX - point.X);
                    trans.Y = -1 * (ptOrg.Y * scaleTransform.ScaleY - point.Y);
                }
            }
            else
            {
                scaleTransform.ScaleX = 1;
                scaleTransform.ScaleY = 1;

                TranslateTransform trans = group.Children[1] as TranslateTransform;
                trans.X = 0;
                trans.Y = 0;
            }
            // The mini-map rectangle shrinks in inverse proportion to the zoom: a 200-wide movBg
            // at scale 2 gives a mov width of 100. addX is the gap from the current width, so
            // adding it sets the width exactly.
            double addX = movBg.Width / (group.Children[0] as ScaleTransform).ScaleX - mov.Width;
            double addY = movBg.Height / (group.Children[0] as ScaleTransform).ScaleY - mov.Height;

            mov.Width += addX;
            mov.Height += addY;

            Point p = e.GetPosition(ImgShow);

            // Places the mini-map rectangle in proportion to where the cursor sits over ImgShow,
            // so a cursor at 75% of the image width puts mov at 75% of the free travel in movBg.
            mov.SetValue(Canvas.LeftProperty, (movBg.ActualWidth - mov.ActualWidth) * p.X / ImgShow.ActualWidth);
            mov.SetValue(Canvas.TopProperty, (movBg.ActualHeight - mov.ActualHeight) * p.Y / ImgShow.ActualHeight);
        }
        /// <summary>
        /// do image move, also adjust for view edge overflow
        /// </summary>
        /// <param name="image"></param>
        /// <param name="position"></param>
        private void DoImageMove(ContentControl image, Point position)
        {
            // The shared zoom/pan group is looked up from resources on every call rather than
            // cached, so Reset can swap its children without this method holding stale references.
            TransformGroup transform = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(transform != null, "Can't find transform group from image compare panel resource");

            TranslateTransform tc = transform.Children[1] as TranslateTransform;
            // Pans by the mouse delta since the last move. The caller passes coordinates relative
            // to this control, the same frame contentControl1_MouseLeftButtonDown stores in
            // previousMousePoint.
            tc.X += position.X - previousMousePoint.X;
            tc.Y += position.Y - previousMousePoint.Y;

            // Ratio between the picture grid and the mini-map rectangle, used to turn an image
            // drag into a smaller opposite mini-map move. Example: picGrid 400 wide and mov 100
            // wide gives 4, so dragging the image 40 px right moves mov 10 px left.
            double mapX = picGrid.ActualWidth / mov.ActualWidth, mapY = picGrid.ActualHeight / mov.ActualHeight;
            // The allowed area is movBg inflated by 1 px on every side, so rounding at the edges
            // does not count as overflow.
            Rect rcGroup = new Rect(-1, -1, movBg.ActualWidth + 2, movBg.ActualHeight + 2);
            Rect rcImage = new Rect(Canvas.GetLeft(mov), Canvas.GetTop(mov), mov.ActualWidth, mov.ActualHeight);

            // When the mini-map rectangle has left its background it is pushed back inside by
            // AutoResize and mouse capture is dropped. The translate applied above is kept as is.
            if (!rcGroup.Contains(rcImage))
            {
                rcImage = AutoResize(rcGroup, rcImage);
                mov.SetValue(Canvas.LeftProperty, rcImage.Left);
                mov.SetValue(Canvas.TopProperty, rcImage.Top);
                mov.Width = rcImage.Width;
                mov.Height = rcImage.Height;

                mov.ReleaseMouseCapture();
            }
            else
            {
                mov.SetValue(Canvas.LeftProperty, Canvas.GetLeft(mov) - (position.X - previousMousePoint.X) / mapX);
                mov.SetValue(Canvas.TopProperty, Canvas.GetTop(mov) - (position.Y - previousMousePoint.Y) / mapY);
            }

            // Stores the current point so the next move event pans only by the new delta.
            previousMousePoint = position;
        }
        #endregion

        #region Process Data Method
        /// <summary>
        /// Id of the tree item whose data is currently loaded; WaitCompletedI compares against it
        /// to choose a refresh or a full reload.
        /// </summary>
        private string _curId;
        /// <summary>
        /// Name of this instance's subfolder under tempDir, built from a timestamp and a GUID by
        /// the first ManageTempDir call and empty before that.
        /// </summary>
        private string _guidDir;

        public XElement ImgPlayerXml;

        /// <summary>
        /// Runs on a pool thread, started by QueryPicsDatas, and asks the remote service for image
        /// paths between two yyyyMMddHHmmss strings. A failed call shows a message and yields an
        /// empty list. In every case WaitCompletedI is posted to the UI thread, which removes the
        /// waiting animation.
        /// </summary>
        private void BackgroundWorkI(string id, string start, string end, string path, string idd, bool AlwaysRefresh)
        {
            string[] ps = null;
            List<string> list = new List<string>();

            try
            {
                ps = Remote.RemoteData.GetSunImages(id, start, end, path);
            }
            catch (Exception)
            {
                MessageBox.Show("Time Out! Inquire again.");
            }

            if (ps != null)
            {
                for (int i = 0; i < ps.Count(); i++)
                {
                    list.Add(ps[i].ToString());
                }
            }

            // The trailing arguments of Dispatcher.BeginInvoke become the delegate's parameters,
            // so WaitCompletedI receives list, idd and AlwaysRefresh in that order.
            Dispatcher.BeginInvoke(new StopLoadIDelegate(WaitCompletedI), System.Windows.Threading.DispatcherPriority.Normal, list, idd, AlwaysRefresh);
        }
        /// <summary>
        /// Completion callback for BackgroundWorkI. EndInvoke ends the asynchronous call and
        /// rethrows, on this callback thread, any exception the worker let escape.
        /// </summary>
        private void BackWorkCompletingI(IAsyncResult result)
        {
            (result.AsyncState as LoadIDelegate).EndInvoke(result);
            LoadIDelegate loadIMP = result.AsyncState as LoadIDelegate;
            loadIMP -= BackgroundWorkI; result = null;
        }
        /// <summary>
        /// Runs on the UI thread with the list built by BackgroundWorkI, which is never null. For
        /// an empty list, GetFirstExistPath returns null because the count check fails before any
        /// scan.
        /// </summary>
        private void WaitCompletedI(List<string> destPaths, string idd, bool AlwaysRefresh)
        {
            string curFirst = GetFirstExistPath(destPaths, 0, destPaths.Count - 1, true);
            if (destPaths != null && destPaths.Count > 0)
            {
                // Thumbnail of the first existing file, decoded at 300 px width; it stays
                // unchanged when decoding fails.
                BitmapImage thumbnailbm = FileOperate.LoadImages(curFirst, 300);
                if (thumbnailbm != null)
                {
                    thumbnail.Source = thumbnailbm;
                }
                else
                {
                }

                // Re-querying the same id without forcing keeps the current buffers (isRefresh
                // true). A new id, or a forced query such as a resolution change, reloads
                // everything and records the new id.
                if (!AlwaysRefresh && idd.Equals(_curId))
                {
                    SetDatas(destPaths, true);
                }
                else
                {
                    SetDatas(destPaths, false);
                    _curId = idd;
                }


            }
            else
            {
                // An empty result cancels any running load, zeroes the range boxes and tells the
                // user.
                RunAbort();
                ClearIndexNum();
                MessageBox.Show("No Data!");
            }
            RemoveAnimation();

        }
        /// <summary>
        /// Program folder with a trailing backslash, set by QueryPicsDatas before each query.
        /// </summary>
        private string programPath = "";
        /// <summary>
        /// Runs on a pool thread via LoadDatas. It estimates the memory the list would need, then
        /// chooses local mode (frames read from disk on every tick) or memory mode (all files read
        /// into _bmpList up front). The estimate and choice are made under the m_Calculate lock, so
        /// m_preValue and m_lastHas change together.
        /// </summary>
        private void BackgroundWork(List<string> list, bool isRefresh)
        {
            string temp;
            lock (m_Calculate)
            {
                // m_preValue is a running total of reserved bytes. The previous load's share is
                // removed first so repeated loads do not pile up.
                m_preValue -= m_lastHas;
                m_lastHas = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    temp = list[i];
                    if (File.Exists(temp))
                    {
                        try
                        {
                            FileInfo f = new FileInfo(temp);
                            // Only the first existing file is sampled, and the estimate is its
                            // size times the list length times 3. Example: a 2 MB file in a list
                            // of 300 gives about 1.8 GB.
                            m_lastHas = f.Length * list.Count * 3;
                            m_preValue += m_lastHas;
                            PhysicsMemoryInfo.MEMORY_INFO mi = new PhysicsMemoryInfo.MEMORY_INFO();
                            PhysicsMemoryInfo.GlobalMemoryStatus(ref mi);
                            // 60% of the available physical memory reported by GlobalMemoryStatus.
                            double dwPhysAvailable = mi.dwAvailPhys * 0.6;//获得系统可用内存的大小
                            double dwAppMemSize = Process.GetCurrentProcess().PrivateMemorySize64;//获得本程序占用的字节数
                            // 838860800 is 800 × 1024 × 1024. Local mode is chosen when this load
                            // alone exceeds 60% of free memory, or when the process's private
                            // bytes plus all reserved estimates pass that limit. Example: 200 MB
                            // private plus 1.8 GB estimated exceeds it, so frames are read from
                            // disk.
                            if (m_lastHas > dwPhysAvailable || dwAppMemSize + m_preValue > 838860800)
                            {
                                _local = true;
                            }
                            else
                            {
                                _local = false;
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        finally
                        {
                            Console.WriteLine(_local);
                        }
                        // Stops after the first existing file. If no file exists, _local keeps its
                        // previous value and m_lastHas stays 0.
                        break;
                    }
                }
            }

            try
            {
                // Local mode only keeps a copy of the path list. Memory mode reads every file,
                // which can take long and stops early when _isAbort is set.
                if (_local)
                {
                    _localList = list.ToList();
                }
                else
                {
                    LoadImage2bmpList(list);
                    _playingList = list;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Completion callback for BackgroundWork: ends the call, then posts WaitCompleted to the
        /// UI thread.
        /// </summary>
        private void BackWorkCompleting(IAsyncResult result)
        {
            (result.AsyncState as LoadDelegate).EndInvoke(result);
            LoadDelegate loadMP = result.AsyncState as LoadDelegate;
            loadMP -= BackgroundWork; result = null;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new StopLoadDelegate(WaitCompleted));
        }
        /// <summary>
        /// Clearing _isLoadingDatas here releases the wait loops in StopPlayer and StopLoading and
        /// lets SetDatas start a fresh load directly.
        /// </summary>
        private void WaitCompleted()
        {
            stackPanel.IsEnabled = true;
            RemoveAnimation();
            _isLoadingDatas = false;
        }

        /// <summary>
        /// Holds the flag passed to InitControl.
        /// </summary>
        private bool flag_YL=false;       

        private void LoadImage2LocalDrive(List<string> list)
        {
            _localList.Clear();
            string dirPath = System.Environment.CurrentDirectory + "\\" + tempDir + "\\" + _guidDir;
            System.IO.Directory.CreateDirectory(dirPath);
            string temPath = "";
            string temPath2 = "";
            string temPath3 = "";
            for (int i = 0; i < list.Count; i++)
            {
                // Cancellation leaves _localList shorter than list.
                if (_isAbort) break;
                temPath = list.ElementAt(i);
                try
                {
                    // Example: "D:\a\b\c.jpg" gives temPath2 "\b" and temPath3 "\c.jpg", so the
                    // copy goes to dirPath + "\b\c.jpg". A path without a backslash makes
                    // Substring throw, which lands in the catch.
                    temPath2 = temPath.Substring(0, temPath.LastIndexOf('\\'));
                    temPath2 = temPath2.Substring(temPath2.LastIndexOf('\\'));

                    temPath3 = temPath.Substring(temPath.LastIndexOf('\\'));

                    if (!System.IO.Directory.Exists(dirPath + temPath2))
                    {
                        System.IO.Directory.CreateDirectory(dirPath + temPath2);
                    }
                    temPath2 = dirPath + temPath2 + temPath3;
                    if (!File.Exists(temPath2))
                    {
                        if (File.Exists(temPath))
                        {
                            File.Copy(temPath, temPath2);
                        }
                    }

                }
                catch(Exception e)
                {
                    // A failed entry becomes an empty string. The finally still adds it, keeping
                    // positions aligned.
                    temPath2 = "";
                }
                finally
                {
                    _localList.Add(temPath2);
                }
                
            }
        }
        /// <summary>
        /// Reads every file into memory on the worker thread. _bmpList gets one entry per path,
        /// null for missing or unreadable files, so frame i of the list is _bmpList[i - 1] for a
        /// 1-based index.
        /// </summary>
        private void LoadImage2bmpList(List<string>  list)
        {
            // The list is changed on the UI thread, where the playback timer reads it.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => _bmpList.Clear()));
            for (int i = 0; i < list.Count; i++)
            {
                // Cancellation leaves _bmpList shorter than list; dtRun_Tick then stops advancing
                // once it reaches the missing frames.
                if (_isAbort) break;
                string temPath = list.ElementAt(i);
                byte[] buff = null;
                if (File.Exists(temPath))
                {
                    try
                    {
                        buff = GetByteFromFile(temPath);

                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message);
                    }
                    finally
                    {
                    }
                }
                else
                {
                    buff = null;
                }
                // buff is declared inside the loop, so each lambda captures its own array.
                // Dispatcher.Invoke is synchronous, so entries are added in order.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() => _bmpList.Add(buff)));
            }
        }
        /// <summary>
        /// Rebuilds _bmpList for newlist and reuses the byte arrays of paths also found in oldlist.
        /// Example: old [a, b, c] and new [b, c, d] reuse the arrays at old positions 1 and 2 and
        /// read only d. The list is replaced and filled on the calling thread, unlike
        /// LoadImage2bmpList.
        /// </summary>
        private void UpdateImage2bmpList(List<string> newlist, List<string> oldlist)
        {
            List<byte[]> tempOldBmpList = _bmpList;
            _bmpList = new List<byte[]>();
            for (int i = 0; i < newlist.Count; i++)
            {
                if (_isAbort) break;
                int temNum = GetNum(newlist.ElementAt(i), oldlist);
                if (-1 != temNum)
                {
                    AddExisted(temNum, ref _bmpList, ref tempOldBmpList);
                }
                else
                {
                    string temPath = newlist.ElementAt(i);
                    byte[] buff = null;
                    if (File.Exists(temPath))
                    {
                        try
                        {
                            buff = GetByteFromFile(temPath);

                        }
                        catch (Exception e)
                        {
                        }
                        finally
                        {

                        }
                    }
                    else
                    {
                        buff = null;
                    }
                    _bmpList.Add(buff);
                }
            }
            // Nulls and clears the slots of the old list. Arrays that were reused are still
            // referenced from the new _bmpList.
            for (int i = 0; i < tempOldBmpList.Count; i++)
            {
                tempOldBmpList[i] = null;
            }
            tempOldBmpList.Clear();
        }
        /// <summary>
        /// Linear search with ordinal string equality. Returns the first matching position, or -1
        /// when the path is absent.
        /// </summary>
        private int GetNum(string path, List<string> oldlist)
        {
            int temnum = -1;
            for (int i = 0; i < oldlist.Count; i++)
            {
                if (path.Equals(oldlist.ElementAt(i)))
                {
                    temnum = i;
                    break;
                }
            }
            return temnum;
        }
        /// <summary>
        /// Appends the old entry at num to the new list.
        /// </summary>
        private void AddExisted(int num, ref List<byte[]> newBmpList, ref List<byte[]> oldBmpList)
        {
            newBmpList.Add(oldBmpList.ElementAt(num));
        }
        /// <summary>
        /// Shows the first existing file of ps right away, before the background load finishes. If
        /// none exists, GetFirstExistPath returns null, File.Exists(null) is false and the image is
        /// cleared. A null array does nothing.
        /// </summary>
        private void SetFirstImage(string[] ps)
        {
            if (ps != null)
            {
                string tempPath = GetFirstExistPath(ps.ToList(), 0, ps.Length - 1);
                if (System.IO.File.Exists(tempPath))
                {
                    BitmapImage bmp = FileOperate.LoadImages(tempPath, imgWidth);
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

        #region Waiting Animation
        /// <summary>
        /// Each call adds another WaitingAnimation in column 2 of bgGrid, so every add needs its
        /// own RemoveAnimation call.
        /// </summary>
        private void AddAnimation()
        {
            WpfControls.WaitingAnimation wa = new WpfControls.WaitingAnimation();
            wa.SetValue(Grid.ColumnProperty, 2);
            bgGrid.Children.Add(wa);
        }
        /// <summary>
        /// Removes only the first child whose type is exactly WaitingAnimation. Example: two
        /// AddAnimation calls followed by one RemoveAnimation leave one animation showing. Breaking
        /// right after the removal also avoids using the stale count on a shortened collection.
        /// </summary>
        private void RemoveAnimation()
        {
            int count = bgGrid.Children.Count;
            Type thistype = typeof(WpfControls.WaitingAnimation);
            for (int i = 0; i < count; i++)
            {
                Object o = bgGrid.Children[i];
                if (thistype.Equals(o.GetType()))
                {
                    bgGrid.Children.Remove(o as UIElement);

                    break;
                }
            }
        }
        #endregion

        #region Enent Handler

        /// <summary>
        /// Fires every 24 hours to recycle the temp folder through ManageTempDir.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer dtClear = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Playback timer; each tick advances one frame, and its interval follows _interval.
        /// </summary>
        private System.Windows.Threading.DispatcherTimer dtRun = new System.Windows.Threading.DispatcherTimer();

        private bool isfirsttime = true;

        /// <summary>
        /// When true, rb1024_Checked and rb4096_Checked only change imgWidth and do not reload.
        /// </summary>
        private bool _isRest = false;
        /// <summary>
        /// Byte estimate from the last BackgroundWork, subtracted from m_preValue at the start of
        /// the next one.
        /// </summary>
        double m_lastHas = 0;
        /// <summary>
        /// _startOn is true while paused, meaning the button offers Start. _isAbort is the
        /// cooperative stop flag the loader loops check.
        /// </summary>
        bool _startOn = true, _isReverse = false, _isLoop = true, _isAbort = false;
        /// <summary>
        /// Index found by the last GetFirstExistPath or GetFirstExistImg scan.
        /// </summary>
        int _checkNum = -1;
        /// <summary>
        /// _isLoadingDatas spans from SetDatas to WaitCompleted; _isAborting keeps RunAbort from
        /// starting a second abort while one is running.
        /// </summary>
        bool _isLoadingDatas = false, _isAborting = false;
        /// <summary>
        /// Relative to the current directory, not the program folder.
        /// </summary>
        public static string tempDir = "TempImages";
        /// <summary>
        /// Playback range, 1-based and inclusive; -1 for both when there is no data.
        /// </summary>
        private int _rangeStart = 0, _rangeEnd = 0;
        /// <summary>
        /// Raw file bytes, not decoded images; decoding happens per frame in Byte2Img at the
        /// current imgWidth.
        /// </summary>
        List<byte[]> _bmpList = new List<byte[]>();
        List<string> _playingList = new List<string>();
        //是否是本地播放
        bool _local = false, _realTime = true;
        /// <summary>
        /// File paths shown in local mode, aligned with _playListBak.
        /// </summary>
        List<string> _localList = new List<string>();
        /// <summary>
        /// Copy of the last non-empty list given to SetDatas. Range checks and the index label use
        /// its count, and ClearComplate reloads from it.
        /// </summary>
        List<string> _playListBak = new List<string>();
        Point previousMousePoint = new Point();     // used to save image position in the moving

        bool isLeftBtDown = false; // True if mouse captured by application

        Point childPoint = new Point();  // picture canvas full screen -> mouse position
        Point prevPoint = new Point();   // litte canvas mouse move 
        /// <summary>
        /// Tree icons indexed by item depth; GetLevel results outside 0..2 fall back to index 2.
        /// </summary>
        string[] treeIcons = { "/NetAnalysis;component/Images/firstClass.png", "/NetAnalysis;component/Images/space.ico", "/NetAnalysis;component/Images/thirdClass.png" };
        /// <summary>
        /// Date pickers default to today from 00:00:00 to 23:59:59. The first ManageTempDir call
        /// only creates the temp folder, because _guidDir is still empty.
        /// </summary>
        public ViewerForPage()
        {
            InitializeComponent();

            DateTime dt = DateTime.Now.Date;


            PicsStartDate.SelectedDate = dt;
            PicsEndDate.SelectedDate = dt.AddDays(1).AddSeconds(-1);

            dtRun.Tick += new EventHandler(dtRun_Tick);
            dtRun.Interval = TimeSpan.FromMilliseconds(_interval);
            //临时文件创建

            ManageTempDir();
            dtClear.Tick += new EventHandler(dtClear_Tick);
            dtClear.Interval = TimeSpan.FromHours(24);
            dtClear.Start();
        }
        /// <summary>
        /// Rebuilds the tree from the remote configuration, then selects the item whose id equals
        /// selected (as a string) and queries its images.
        /// </summary>
        public void InitControl(int selected = -1, bool flag_YL = false)
        {
            if (null != ImagesTree2)
            {
                ImagesTree2.Items.Clear();
            }
            this.flag_YL = flag_YL;
            CreatePicsTree();
            InitQuery(selected);
        }
        void dtClear_Tick(object sender, EventArgs e)
        {
            ManageTempDir();
        }
        /// <summary>
        /// The first call creates the instance folder. Later calls (every 24 hours) pause and
        /// reset, set _isAbort, disable the toolbar and show the animation. StopPlayer then runs on
        /// a pool thread to wait for loading and delete files, and ClearComplate reloads
        /// _playListBak on the UI thread.
        /// </summary>
        private void ManageTempDir()
        {
            string curPath = System.Environment.CurrentDirectory + "\\" + tempDir + "\\" + _guidDir;

            if (string.IsNullOrEmpty(_guidDir))
            {
                // The timestamp plus GUID makes the folder unique per instance, so several viewers
                // can share tempDir.
                _guidDir = DateTime.Now.ToString("yyyyMMddHHmmss") + "_" + Guid.NewGuid().ToString();
                curPath = System.Environment.CurrentDirectory + "\\" + tempDir + "\\" + _guidDir;
                System.IO.Directory.CreateDirectory(curPath);
            }
            else
            {
                Reset();
                _isAbort = true;
                stackPanel.IsEnabled = false;
                AddAnimation();
                ClearDelegate clearDel = new ClearDelegate(StopPlayer);
                clearDel.BeginInvoke(curPath, new AsyncCallback(StopComplated), clearDel);
            }
        }
        /// <summary>
        /// Spins until WaitCompleted clears _isLoadingDatas on the UI thread. Only then is _isAbort
        /// lowered and the folder emptied, so a loader cannot see the flag drop while it is still
        /// running.
        /// </summary>
        private void StopPlayer(string curPath)
        {
            while (_isLoadingDatas)
            {

            }
            _isAbort = false;
            ClearFiles(curPath);
        }
        /// <summary>
        /// Ends the StopPlayer call and posts ClearComplate to the UI thread.
        /// </summary>
        private void StopComplated(IAsyncResult result)
        {
            (result.AsyncState as ClearDelegate).EndInvoke(result);
            ClearDelegate clearDel = result.AsyncState as ClearDelegate;
            clearDel -= StopPlayer;
            result = null;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new StopLoadDelegate(ClearComplate));
        }
        /// <summary>
        /// Shared by the 24-hour recycle and by SetDatas when a load was already running. In both
        /// cases _playListBak holds the newest list, so this restarts a full load of it.
        /// </summary>
        private void ClearComplate()
        {
            stackPanel.IsEnabled = true;
            RemoveAnimation();
            SetDatas(_playListBak, false);
        }
        /// <summary>
        /// Deletes only files directly inside curPath, not subfolders. Failures on single files and
        /// on the folder are ignored.
        /// </summary>
        private void ClearFiles(string curPath)
        {
            try
            {
                if (System.IO.Directory.Exists(curPath))
                {
                    DirectoryInfo di = new DirectoryInfo(curPath);
                    foreach (FileInfo fi in di.EnumerateFiles())
                    {
                        try
                        {
                            File.Delete(fi.FullName);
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
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Same wait as StopPlayer, without deleting files.
        /// </summary>
        private void StopLoading()
        {
            while (_isLoadingDatas)
            {

            }
            _isAbort = false;
        }
        /// <summary>
        /// Sets the stop flag, waits for the loader on a pool thread, then AbortFinally clears all
        /// data on the UI thread. A call made while an abort is running is ignored.
        /// </summary>
        private void RunAbort()
        {
            if (!_isAborting)
            {
                try
                {
                    _isAbort = true;
                    _isAborting = true;
                    StopLoadingDel stopdel = new StopLoadingDel(StopLoading);
                    stopdel.BeginInvoke(new AsyncCallback(AbortComplated), stopdel);
                }
                catch (Exception ex)
                {
                }
                finally
                {

                }
            }
        }
        /// <summary>
        /// Ends the StopLoading call and posts AbortFinally to the UI thread.
        /// </summary>
        private void AbortComplated(IAsyncResult result)
        {
            (result.AsyncState as StopLoadingDel).EndInvoke(result);
            StopLoadingDel stopdel = result.AsyncState as StopLoadingDel;
            stopdel -= StopLoading;
            result = null;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new StopLoadingDel(AbortFinally));
        }
        /// <summary>
        /// Lowering _isAborting last lets the next RunAbort start only after all lists are cleared.
        /// </summary>
        private void AbortFinally()
        {
            stackPanel.IsEnabled = true;
            ClearAllInfo();
            RemoveAnimation();
            _isAborting = false;
        }
        /// <summary>
        /// Dispose path: after the loader stops, FinallyComplate runs on the UI thread.
        /// </summary>
        private void StopLoadingComplated(IAsyncResult result)
        {
            (result.AsyncState as StopLoadingDel).EndInvoke(result);
            StopLoadingDel stopdel = result.AsyncState as StopLoadingDel;
            stopdel -= StopLoading;
            result = null;
            Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new StopLoadDelegate(FinallyComplate));
        }
        /// <summary>
        /// Clears the lists, deletes this instance's temp folder and detaches both tick handlers,
        /// so neither timer calls back into this instance afterwards.
        /// </summary>
        private void FinallyComplate()
        {
            try
            {
                ClearAllInfo();
                string dirPath = System.Environment.CurrentDirectory + "\\" + tempDir + "\\" + _guidDir;
                Util.FileOperate.DeleteDirectory(dirPath);
            }
            catch (Exception e)
            {
            }
            finally
            {
                dtRun.Tick -= this.dtRun_Tick;
                dtClear.Tick -= this.dtClear_Tick;
            }
        }
        /// <summary>
        /// Runs at most once because of _isDisposed. With no abort running, it signals the loader
        /// and waits on a pool thread before cleanup; if an abort is already waiting, the cleanup
        /// is posted directly. _isDisposed is set in finally even when scheduling throws.
        /// </summary>
        public void Dispose()
        {
            if (!_isDisposed)
            {
                try
                {
                    if (!_isAborting)
                    {
                        _isAbort = true;
                        StopLoadingDel stopdel = new StopLoadingDel(StopLoading);
                        stopdel.BeginInvoke(new AsyncCallback(StopLoadingComplated), stopdel);
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new StopLoadDelegate(FinallyComplate));
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                    _isDisposed = true;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
        }
        /// <summary>
        /// The finalizer routes to Dispose, which posts cleanup work to the Dispatcher.
        /// </summary>
        ~ViewerForPage()
        {
            Dispose();
        }
        /// <summary>
        /// Signature of StopPlayer, used with BeginInvoke so the wait-and-delete runs off the UI
        /// thread.
        /// </summary>
        private delegate void ClearDelegate(string curPath);
        /// <summary>
        /// Returns the player to its starting state: paused, reverse off, index label hidden, image
        /// cleared, zoom and pan back to identity. The range boxes cover the whole active list, the
        /// index goes to 1, and the speed goes back to the configured interval.
        /// </summary>
        private void Reset()
        {
            Pause();
            if (_isReverse)
            {
                reverse.ToolTip = "倒序(关)";
                _isReverse = false;
            }
            if (_isLoop)
            {
                loop.ToolTip = "循环(开)";
                _isLoop = true;
            }
            if (null != curDisplaying)
            {
                curDisplaying.Visibility = Visibility.Hidden;
            }
            if (null != ImgShow)
            {
                ImgShow.Source = null;
            }

            TransformGroup transform = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(transform != null, "Can't find transform group from image compare panel resource");

            ScaleTransform s = transform.Children[0] as ScaleTransform;
            TranslateTransform t = transform.Children[1] as TranslateTransform;

            // New identity transforms are placed at indices 0 and 1, the layout every zoom and pan
            // method expects.
            s = new ScaleTransform();
            t = new TranslateTransform();
            transform.Children[0] = s;
            transform.Children[1] = t;
            previousMousePoint = new Point();

            // The range is sized from whichever list the current mode plays; GetPlayNums below
            // then clamps it against _playListBak.
            if (_local)
            {
                if (_localList.Count > 0)
                {
                    picFrom.Text = "1";
                    picTo.Text = _localList.Count.ToString();
                }
                else
                {
                    picFrom.Text = "0";
                    picTo.Text = "0";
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
                    picFrom.Text = "0";
                    picTo.Text = "0";
                }
            }
            _curIndex = 1;
            // Undoes accelerate and decelerate by restoring the interval property value.
            _interval = interval;
            dtRun.Interval = TimeSpan.FromMilliseconds(interval);
            GetPlayNums();
        }
        /// <summary>
        /// Empties all three lists before Reset, so Reset sets the range boxes to 0 and GetPlayNums
        /// marks the range -1 if _playListBak is empty too.
        /// </summary>
        private void ClearAllInfo()
        {
            Pause();
            thumbnail.Source = null;
            _playingList.Clear();
            _localList.Clear();
            _bmpList.Clear();
            Reset();
        }
        /// <summary>
        /// Null or empty lists are ignored. The list is stored in _playListBak before anything
        /// else. If a load is running, it is cancelled and ClearComplate later calls this method
        /// again with _playListBak, as a full reload, so the newest list always wins.
        /// </summary>
        private void SetDatas(List<string> strList, bool isRefresh)
        {
            if (strList != null && strList.Count > 0)
            {


                _playListBak = strList.ToList();

                if (_isLoadingDatas)
                {
                    _isAbort = true;
                    stackPanel.IsEnabled = false;
                    string curPath = System.Environment.CurrentDirectory + "\\" + tempDir + "\\" + _guidDir;
                    ClearDelegate clearDel = new ClearDelegate(StopPlayer);
                    clearDel.BeginInvoke(curPath, new AsyncCallback(StopComplated), clearDel);
                }
                else
                {
                    // Marks loading before LoadDatas so a second call arriving meanwhile takes the
                    // cancel branch.
                    _isLoadingDatas = true;
                    LoadDatas(strList, isRefresh);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. A non-refresh load drops all buffers and records the new list; a
        /// refresh keeps _bmpList and the other lists. The first frame is shown straight from disk,
        /// BackgroundWork fills the buffers in the background, and playback starts at once.
        /// </summary>
        private void LoadDatas(List<string> strList, bool isRefresh)//图像数据处理
        {
            Pause();
            if (!isRefresh)
            {
                _bmpList.Clear();
                _localList.Clear();
                _playingList.Clear();
                if (null != strList)
                {
                    _playingList = strList.ToList();
                }
            }
            Reset();

            SetFirstImage(strList == null ? null : strList.ToArray());
            if (strList.Count > 0)
            {
                picFrom.Text = "1";
                picTo.Text = strList.Count.ToString();

                // The toolbar stays disabled and the animation shows until WaitCompleted runs.
                stackPanel.IsEnabled = false;
                AddAnimation();
                LoadDelegate loadDel = new LoadDelegate(BackgroundWork);
                TreeViewItem tviP = (TreeViewItem)ImagesTree2.SelectedItem;
                string est = ((TreeItemData)tviP.Tag).id;  
                loadDel.BeginInvoke(strList, isRefresh, new AsyncCallback(BackWorkCompleting), loadDel);
            }
            else
            {
                picFrom.Text = "0";
                picTo.Text = "0";
            }

            if (_playListBak.Count > 0)
            {
                GetPlayNums();
                // Playback starts before the buffers are filled. dtRun_Tick returns without
                // advancing while the next frame is beyond the loaded count, so it waits for the
                // loader.
                Start();
            }
            else
            {
            }
        }

        /// <summary>
        /// Reads a path list from the only .txt file in filePath\ImageDatas\id\ and deletes that
        /// file once read. Returns null when the folder is missing or holds zero or several .txt
        /// files.
        /// </summary>
        public string[] SetData(string id, string filePath)
        {
            string[] retD = null;
            string dirPath = filePath + "ImageDatas\\" + id + "\\";

            try
            {
                DirectoryInfo di = new DirectoryInfo(dirPath);
                FileInfo[] files = di.GetFiles("*.txt");
                if (files != null && 1 == files.Length)
                {
                    List<string> paths = new List<string>();
                    FileStream fs = null;
                    StreamReader sr = null;
                    try
                    {
                        fs = new FileStream(files[0].FullName, FileMode.Open);
                        sr = new StreamReader(fs);
                        while (!sr.EndOfStream)
                        {
                            try
                            {
                                string line = sr.ReadLine();
                                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                                // The second space- or tab-separated token is a relative path;
                                // slashes become backslashes and it is appended to the folder with
                                // its backslashes trimmed. Example: folder "C:\app\ImageDatas\7\"
                                // and token "/sub/a.jpg" give "C:\app\ImageDatas\7\sub\a.jpg".
                                // Lines with fewer than two tokens throw and are skipped.
                                paths.Add(dirPath.Trim(new char[] { '\\' }) + items[1].Trim().Replace("/", "\\"));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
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
                            // The file is deleted after its stream is closed, so a list is read
                            // only once.
                            File.Delete(fs.Name.ToString());
                            fs = null;
                        }
                    }
                    retD = new string[paths.Count];
                    for (int i = 0; i < paths.Count; i++)
                    {
                        retD[i] = paths[i].ToString();
                    }
                }
            }
            catch
            {
            }
            return retD;
        }
        public static string GetProgramPath()
        {



            // Folder of the running executable, with its trailing backslash kept.
            string path = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
            path = path.Substring(0, path.LastIndexOf('\\') + 1);
            return path;
        }
        #endregion

        #region Mini Method

        /// <summary>
        /// Upper bound for mouse-wheel zoom in ZoomImage.
        /// </summary>
        private double _scaleRate = 5;
        /// <summary>
        /// _orInterval is the configured frame interval in ms; _interval is the current one,
        /// changed by the speed buttons and restored by Reset.
        /// </summary>
        private double _orInterval = 100, _interval = 100;


        private bool _isDisposed = false;
        /// <summary>
        /// Decode width in pixels for displayed frames; the resolution radio buttons change it.
        /// </summary>
        private int _imgWidth = 1024;
        private BindWHS _bindWH = BindWHS.None;
        public string title
        {
            get;
            set;
        }
        public string description
        {
            get;
            set;
        }
        /// <summary>
        /// Colors are exchanged as "A,R,G,B" strings. Example: "255,0,0,255" is opaque blue. The
        /// getter assumes the brush is a SolidColorBrush; the setter falls back to gray 76,76,76
        /// when parsing fails.
        /// </summary>
        public string borderColor
        {
            get
            {
                SolidColorBrush cb = (SolidColorBrush)bgBorder.BorderBrush;
                Color cl = cb.Color;
                return Color2string(cl);
            }
            set
            {
                Color df = Color.FromRgb(76, 76, 76), cl = string2Color(value, df);
                SolidColorBrush cb = new SolidColorBrush(cl);
                bgBorder.BorderBrush = cb;
            }
        }
        public string bgColor
        {
            get
            {
                SolidColorBrush cb = (SolidColorBrush)bgBorder.Background;
                Color cl = cb.Color;
                return Color2string(cl);
            }
            set
            {
                Color df = Color.FromRgb(255, 255, 255), cl = string2Color(value, df);
                SolidColorBrush cb = new SolidColorBrush(cl);
                bgBorder.Background = cb;
            }

        }
        public string menuColor
        {
            get
            {
                SolidColorBrush cb = (SolidColorBrush)stackPanel.Background;
                Color cl = cb.Color;
                return Color2string(cl);
            }
            set
            {
                Color df = Color.FromRgb(76, 76, 76), cl = string2Color(value, df);
                SolidColorBrush cb = new SolidColorBrush(cl);
                stackPanel.Background = cb;
            }
        }
        public bool menuVisible
        {
            get
            {
                bool vs = false;
                if (Visibility.Visible == stackPanel.Visibility)
                {
                    vs = true;
                }
                return vs;
            }
            // Showing the menu reserves its current ActualHeight as the bottom margin of the
            // scroll viewer, so the image is not covered by it.
            set
            {
                if (value)
                {
                    stackPanel.Visibility = Visibility.Visible;
                    scrollViewer1.Margin = new Thickness(0, 0, 0, stackPanel.ActualHeight);
                }
                else
                {
                    scrollViewer1.Margin = new Thickness(0);
                    stackPanel.Visibility = Visibility.Hidden;
                }
            }
        }
        /// <summary>
        /// Setting it changes both stored values, but dtRun only picks up the new value at the next
        /// Reset.
        /// </summary>
        public double interval
        {
            get { return _orInterval; }
            set
            {
                _orInterval = value;
                _interval = value;
            }
        }
        public string curIndexC
        {
            get
            {
                SolidColorBrush cb = (SolidColorBrush)curDisplaying.Foreground;
                Color cl = cb.Color;
                return Color2string(cl);
            }
            set
            {
                Color df = Color.FromRgb(76, 76, 76), cl = string2Color(value, df);
                SolidColorBrush cb = new SolidColorBrush(cl);
                curDisplaying.Foreground = cb;
            }
        }
        public string curIndexBgC
        {
            get
            {
                SolidColorBrush cb = (SolidColorBrush)curDisplaying.Background;
                Color cl = cb.Color;
                return Color2string(cl);
            }
            set
            {
                Color df = Color.FromRgb(76, 76, 76), cl = string2Color(value, df);
                SolidColorBrush cb = new SolidColorBrush(cl);
                curDisplaying.Background = cb;
            }
        }
        public double scaleRate
        {
            get { return _scaleRate; }
            set { _scaleRate = value; }
        }
        public int imgWidth
        {
            get { return _imgWidth; }
            set { _imgWidth = value; }
        }
        public BindWHS bindWH
        {
            get { return _bindWH; }
            set { _bindWH = value; }
        }

        /// <summary>
        /// The playback index is the slider value truncated to int, so the slider is the single
        /// store for the current frame.
        /// </summary>
        private int _curIndex
        {
            get { return (int)indexSlider.Value; }
            set
            {
                // Setting the index from code lowers _isChange, so indexSlider_ValueChanged does
                // not treat it as a user drag and pause playback.
                _isChange = false;

                // The slider coerces a value outside Minimum..Maximum into that range.
                indexSlider.Value = value;

                _isChange = true;
            }
        }
        #endregion

        private bool _isChange = false;
        private bool _isDraging = false;
        private bool _preStatus = false;

        #region Controller Method
        /// <summary>
        /// _startOn false means playing; the button then switches to its stop style.
        /// </summary>
        private void Start()
        {
            if (curDisplaying.Visibility.Equals(Visibility.Hidden))
            {
                curDisplaying.Visibility = Visibility.Visible;
            }
            _startOn = false;
            dtRun.Start();
            startBt.Style = (Style)FindResource("StopButton");
            startBt.ToolTip = "Start";
        }
        private void Pause()
        {
            _startOn = true;
            dtRun.Stop();
            startBt.Style = (Style)FindResource("StartButton");
            startBt.ToolTip = "Pause";
        }
        /// <summary>
        /// Parses the range boxes, then clamps each end to 1..count of _playListBak, sets the
        /// slider bounds and moves the index to the range start. Example: 50 frames with boxes "0"
        /// and "80" become 1 and 50. With no data both ends become -1 and the slider 0..0.
        /// </summary>
        private void GetPlayNums()
        {
            try
            {
                _rangeStart = int.Parse(picFrom.Text);
                _rangeEnd = int.Parse(picTo.Text);
            }
            catch (Exception ex)
            {
                // If parsing fails, the ends not yet parsed keep their previous values, and the
                // finally still clamps them.
                MessageBox.Show("Input is non-numeric!");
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

                }
                else
                {
                    picFrom.Text = "0";
                    picTo.Text = "0";
                    _rangeEnd = _rangeStart = -1;
                    indexSlider.Minimum = 0;
                    indexSlider.Maximum = 0;
                }
                _curIndex = _rangeStart;
            }

        }
        /// <summary>
        /// Refreshes the range, then looks for the first available frame: an existing file in local
        /// mode, a non-null byte array in memory mode. Reverse scans downward from position
        /// _rangeEnd - 1; forward scans upward from _rangeStart - 1. An invalid range only warns
        /// when the list is empty.
        /// </summary>
        private void ReachFirstIndexNum()
        {
            GetPlayNums();
            if (_realTime && _local)
            {
                if (_rangeStart < 1 || _rangeEnd > _localList.Count || _rangeStart > _rangeEnd || _rangeStart > _localList.Count || _rangeEnd < 1)
                {
                    if (!(_localList.Count > 0))
                    {
                        MessageBox.Show("No Data!");
                    }
                }
                else if (_isReverse)
                {
                    for (int i = _rangeEnd - 1; i >= 0; i--)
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
                    for (int i = _rangeStart - 1; i < _localList.Count; i++)
                    {
                        if (File.Exists(_localList.ElementAt(i)))
                        {
                            _curIndex = i;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (_rangeStart < 1 || _rangeEnd > _bmpList.Count || _rangeStart > _rangeEnd || _rangeStart > _bmpList.Count || _rangeEnd < 1)
                {
                    if (!(_bmpList.Count > 0))
                    {
                        MessageBox.Show("No Data!");
                    }
                }
                else if (_isReverse)
                {
                    for (int i = _rangeEnd - 1; i >= 0; i--)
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
                    for (int i = _rangeStart - 1; i < _bmpList.Count; i++)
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
        #endregion

        private void dtRun_Tick(object sender, EventArgs e)
        {
            // With no data the timer pauses itself.
            if (_playListBak.Count > 0)
            {
                if (Visibility.Visible != curDisplaying.Visibility)
                {
                    curDisplaying.Visibility = Visibility.Visible;
                }

                int toIndex = -1;
                bool flag_switch = true;
                try
                {
                    if (!_isReverse)
                    {
                        // Example: range 3..5, index 5, forward with loop on: toIndex 6 is out of
                        // range, wraps to 3 and shows list position 2. With loop off, playback
                        // pauses at 5.
                        toIndex = _curIndex + 1;
                        if (toIndex < _rangeStart || toIndex > _rangeEnd)
                        {
                            if (_isLoop)
                            {
                                toIndex = _rangeStart;
                            }
                            else
                            {
                                Pause();
                                flag_switch = false;
                                // return inside try still runs finally; flag_switch is cleared
                                // first so the index is not moved.
                                return;
                            }
                        }
                        else
                        {

                        }
                        if (_local)
                        {
                            // The index is 1-based, so frame toIndex lives at list position
                            // toIndex - 1. A missing file leaves the previous image on screen, but
                            // the index still advances.
                            if (toIndex <= _localList.Count)
                            {
                                if (File.Exists(_localList[toIndex - 1]))
                                {
                                    ImgShow.Source = FileOperate.LoadImages(_localList[toIndex - 1], imgWidth);
                                }
                                else
                                {

                                }
                            }
                            else
                            {
                                // The frame is not loaded yet, so the index stays put and a later
                                // tick tries again.
                                flag_switch = false;
                                return;
                            }

                        }
                        else
                        {
                            if (toIndex <= _bmpList.Count)
                            {
                                if (null != _bmpList[toIndex - 1])
                                {
                                    ImgShow.Source = Byte2Img(_bmpList[toIndex - 1], imgWidth);
                                }
                                else
                                {

                                }
                            }
                            else
                            {
                                flag_switch = false;
                                return;
                            }

                        }
                    }
                    else
                    {
                        // Reverse mirrors the forward branch: stepping below the range start wraps
                        // to the range end when looping.
                        toIndex = _curIndex - 1;
                        if (toIndex < _rangeStart || toIndex > _rangeEnd)
                        {
                            if (_isLoop)
                            {
                                toIndex = _rangeEnd;
                            }
                            else
                            {
                                Pause();
                                flag_switch = false;
                                return;
                            }
                        }
                        else
                        {

                        }
                        if (_local)
                        {
                            if (toIndex <= _localList.Count)
                            {
                                if (File.Exists(_localList[toIndex - 1]))
                                {
                                    ImgShow.Source = FileOperate.LoadImages(_localList[toIndex - 1], imgWidth);
                                }
                                else
                                {

                                }
                            }
                            else
                            {
                                flag_switch = false;
                                return;
                            }

                        }
                        else
                        {
                            if (toIndex <= _bmpList.Count)
                            {
                                if (null != _bmpList[toIndex - 1])
                                {
                                    ImgShow.Source = Byte2Img(_bmpList[toIndex - 1], imgWidth);
                                }
                                else
                                {

                                }
                            }
                            else
                            {
                                flag_switch = false;
                                return;
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while showing a frame stops playback and empties all data,
                    // including _playListBak, so later ticks only pause.
                    Pause();
                    ClearAllInfo();
                    if (null != _playListBak)
                    {
                        _playListBak.Clear();
                    }
                    flag_switch = false;
                    return;
                }
                finally
                {
                    // Only a successful step moves the slider, through _curIndex, whose setter
                    // keeps the change from counting as a user drag.
                    if (flag_switch)
                        _curIndex = toIndex;
                }
            }
            else
            {
                Pause();
            }
            // Asks WPF to re-evaluate command CanExecute states after the frame change. Early
            // returns above skip it.
            CommandManager.InvalidateRequerySuggested();
        }
        /// <summary>
        /// Shows bmp, moves the index one forward and labels it against the range end.
        /// </summary>
        private void UpdateUIasc(BitmapImage bmp)
        {
            ImgShow.Source = bmp;
            _curIndex++;
            curDisplaying.Content = _curIndex.ToString() + " of " + _rangeEnd.ToString();
        }
        private void UpdateUIdesc(BitmapImage bmp)
        {
            ImgShow.Source = bmp;
            curDisplaying.Content = _curIndex.ToString() + " of " + _rangeStart.ToString();
        }
        /// <summary>
        /// Returns the first path in list that exists as a file and records its position in
        /// _checkNum. ps true scans start up to end inclusive; false scans from start down to end.
        /// Example: [missing, a, b] with 0..2 gives a and _checkNum 1. A null or empty list gives
        /// null.
        /// </summary>
        private string GetFirstExistPath(List<string> list, int start, int end, bool ps = true)
        {
            string retStr = null;
            if (list != null && list.Count > 0)
            {
                if (ps)
                {
                    for (int i = start; i <= end; i++)
                    {
                        if (File.Exists(list.ElementAt(i)))
                        {
                            _checkNum = i;
                            retStr = list.ElementAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = start; i >= end; i--)
                    {
                        if (File.Exists(list.ElementAt(i)))
                        {
                            _checkNum = i;
                            retStr = list.ElementAt(i);
                            break;
                        }
                    }
                }
            }
            return retStr;
        }
        /// <summary>
        /// Byte-array version of GetFirstExistPath: returns the first non-null entry, decoded at
        /// imgWidth, or null.
        /// </summary>
        private BitmapImage GetFirstExistImg(List<byte[]> list, int start, int end, bool ps = true)
        {
            BitmapImage retStr = null;
            if (list != null && list.Count > 0)
            {
                if (ps)
                {
                    for (int i = start; i <= end; i++)
                    {
                        if (null != list.ElementAt(i))
                        {
                            _checkNum = i;
                            retStr = Byte2Img(list.ElementAt(i), imgWidth);
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = start; i >= end; i--)
                    {
                        if (null != list.ElementAt(i))
                        {
                            _checkNum = i;
                            retStr = Byte2Img(list.ElementAt(i), imgWidth);
                            break;
                        }
                    }
                }
            }
            return retStr;
        }

        private void StartStop_Click(object sender, RoutedEventArgs e)
        {
            // GetPlayNums resets the index to the range start, so the current frame is saved and
            // put back afterwards.
            int startIndexNum = _curIndex;
            GetPlayNums();//确定播放范围
            _curIndex = startIndexNum;

            if (_startOn)
            {
                ReachFirstIndexNum();
                // Resuming keeps the saved frame only when it lies strictly inside the range.
                // Example: range 1..100 resumes at 40, but from 1 or 100 the frame from
                // ReachFirstIndexNum is used.
                if (startIndexNum > _rangeStart && startIndexNum < _rangeEnd)
                {
                    _curIndex = startIndexNum;
                }
                Start();
            }
            else
            {
                Pause();
            }
        }
        /// <summary>
        /// Only flips the direction flag and button look; the next tick uses the new direction.
        /// </summary>
        private void Reverse_Click(object sender, RoutedEventArgs e)
        {
            Button rvs = sender as Button;
            if (_isReverse)
            {
                rvs.ToolTip = "倒序(关)";
                rvs.Style = (Style)FindResource("ReverseButtonOff");
                _isReverse = false;
            }
            else
            {
                rvs.ToolTip = "倒序(开)";
                rvs.Style = (Style)FindResource("ReverseButtonOn");
                _isReverse = true;
            }
        }
        private void Loop_Click(object sender, RoutedEventArgs e)
        {
            Button lp = sender as Button;
            if (_isLoop)
            {
                lp.ToolTip = "循环(关)";
                lp.Style = (Style)FindResource("SwingButtonOff");
                _isLoop = false;
            }
            else
            {
                lp.ToolTip = "循环(开)";
                lp.Style = (Style)FindResource("SwingButtonOn");
                _isLoop = true;
            }
        }
        /// <summary>
        /// Slows down in steps of 20 ms below 100 ms, then by doubling. Example: 60 → 80 → 100 →
        /// 200 → 400.
        /// </summary>
        private void decelerate_Click(object sender, RoutedEventArgs e)
        {
            if (_interval < 100)
            {
                _interval += 20;
            }
            else
            {
                _interval *= 2;
            }
            dtRun.Interval = TimeSpan.FromMilliseconds(_interval);
        }
        /// <summary>
        /// Speeds up by halving above 100 ms, then by 20 ms steps down to a 20 ms floor. Example:
        /// 400 → 200 → 100 → 80 → 60 → 40 → 20 → 20.
        /// </summary>
        private void accelerate_Click(object sender, RoutedEventArgs e)
        {
            if (_interval > 100)
            {
                _interval /= 2;
            }
            else
            {
                if (_interval - 20 > 20)
                {
                    _interval -= 20;
                }
                else
                {
                    _interval = 20;
                }
            }

            dtRun.Interval = TimeSpan.FromMilliseconds(_interval);
        }
        private void step_Click(object sender, RoutedEventArgs e)
        {
            // Checks the same list that dtRun_Tick will read in the current mode.
            if (_realTime && _local)
            {
                if (0 < _localList.Count)
                {
                    StepPlay();
                }
                else
                {
                    MessageBox.Show("No Data!");
                }
            }
            else
            {
                if (0 < _bmpList.Count)
                {
                    StepPlay();
                }
                else
                {
                    MessageBox.Show("No Data!");
                }
            }
        }
        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            // After the reset, the first available frame is shown at once instead of waiting for a
            // tick.
            Reset();
            if (_local)
            {
                string temp = GetFirstExistPath(_localList, 0, _localList.Count - 1);
                if (null != temp)
                {
                    ImgShow.Source = FileOperate.LoadImages(temp, imgWidth);
                }
                else
                {

                }
            }
            else
            {
                BitmapImage temp = GetFirstExistImg(_bmpList, 0, _bmpList.Count - 1);
                if (null != temp)
                {
                    ImgShow.Source = temp;
                }
                else
                {

                }
            }

        }
        private void StepPlay()
        {
            // A single step always leaves playback paused, then runs exactly one tick by hand.
            if (!_startOn)
            {
                Pause();
            }
            dtRun_Tick(null, null);
        }

        private Color string2Color(string str, Color dfColor)
        {
            // Accepts the full-width comma as a separator and expects four bytes in A,R,G,B order.
            // Fewer parts, extra spaces or values above 255 throw, so the default color is used
            // and the error is shown.
            string[] ciStrs = str.Replace('，', ',').Split(new char[] { ',' });
            byte[] cis = new byte[4];
            Color cl = new Color();
            try
            {
                cis[0] = Byte.Parse(ciStrs[0]);
                cis[1] = Byte.Parse(ciStrs[1]);
                cis[2] = Byte.Parse(ciStrs[2]);
                cis[3] = Byte.Parse(ciStrs[3]);
                cl = Color.FromArgb(cis[0], cis[1], cis[2], cis[3]);
            }
            catch (Exception ex)
            {
                cl = dfColor;
                MessageBox.Show(ex.Message + "11");
            }
            return cl;
        }
        private string Color2string(Color cl)
        {
            // Inverse of string2Color: writes A,R,G,B so the text can be parsed back.
            string ciStr = cl.A.ToString() + "," + cl.R.ToString() + "," + cl.G.ToString() + "," + cl.B.ToString();
            return ciStr;
        }
        //整个大图：平移放缩事件
        private void contentControl1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stored in this control's coordinates, the same frame DoImageMove gets from
            // MouseMove.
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
            if (image == null) return;
            // Requires both the flag and the real button state, so a button released outside the
            // control does not keep panning.
            if (isLeftBtDown && e.LeftButton == MouseButtonState.Pressed)
            {
                DoImageMove(image, e.GetPosition(this));
            }
        }
        private void contentControl1_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            ContentControl d = sender as ContentControl;
            if (d == null) return;
            TransformGroup transform = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(transform != null, "Can't find transform group from image compare panel resource");
            // One wheel notch (Delta 120) becomes a 0.12 change in scale.
            Point orgPoint = e.GetPosition(d);
            double delta = e.Delta * 0.001;
            ZoomImage(transform, orgPoint, delta, e);
        }

        //小地图的事件
        private void BGscroll_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Only acts when the pointer is over the mini-map rectangle. e.Handled is always set,
            // so the enclosing scroll viewer never scrolls on this wheel.
            Point pt = e.GetPosition(mov); Rect rcMov = new Rect(0, 0, mov.ActualWidth, mov.ActualHeight);
            if (rcMov.Contains(pt))
            {
                mov.Focus();
                double delta = e.Delta * 0.001;
                // One notch (delta 0.12) grows mov by 5% of its size; wheel up therefore zooms the
                // main image out, the opposite of the main view's wheel. Example: mov 100 wide
                // gains 5.
                double addX = mov.Width * (delta / 0.12) * 0.05;
                double addY = mov.Height * (delta / 0.12) * 0.05;
                // Resizing is allowed only while mov lies inside movBg, with 1 px tolerance, and
                // does not exceed its maximum size.
                if (Canvas.GetLeft(mov) >= -1 && (Canvas.GetLeft(mov) + mov.Width <= movBg.ActualWidth + 1)
                    && Canvas.GetTop(mov) >= -1 && Canvas.GetTop(mov) + mov.Height <= movBg.ActualHeight + 1
                    && mov.Width <= mov.MaxWidth + 1 && mov.Height <= mov.MaxHeight + 1)
                {
                    if (mov.Width + addX > mov.MaxWidth)
                    {
                        mov.Width = mov.MaxWidth;
                    }
                    else
                    {
                        mov.Width += addX;
                    }
                    if (mov.Height + addY > mov.MaxHeight)
                    {
                        mov.Height = mov.MaxHeight;
                    }
                    else
                    {
                        mov.Height += addY;
                    }
                    // Shifting by half the growth keeps mov centered, clamped so it does not pass
                    // the left or top edge.
                    if (Canvas.GetLeft(mov) - addX / 2 < 0)
                    {
                        mov.SetValue(Canvas.LeftProperty, 0.0);
                    }
                    else
                    {
                        mov.SetValue(Canvas.LeftProperty, Canvas.GetLeft(mov) - addX / 2);
                    }
                    if (Canvas.GetTop(mov) - addY / 2 < 0)
                    {
                        mov.SetValue(Canvas.TopProperty, 0.0);
                    }
                    else
                    {
                        mov.SetValue(Canvas.TopProperty, Canvas.GetTop(mov) - addY / 2);
                    }

                    // The main transform is derived from the mini-map: scale = movBg size / mov
                    // size, translate = -(picGrid size / mov size) × mov position. Example: movBg
                    // 200, mov 100, picGrid 400 and mov left 50 give scale 2 and translate -200.
                    double mapX = movBg.ActualWidth / mov.ActualWidth, mapY = movBg.ActualHeight / mov.ActualHeight;
                    double mapX1 = picGrid.ActualWidth / mov.ActualWidth, mapY1 = picGrid.ActualHeight / mov.ActualHeight;
                    Point rcMorig = new Point(Canvas.GetLeft(mov), Canvas.GetTop(mov));

                    TransformGroup transform = FindResource("ImageCompareResources") as TransformGroup;
                    Debug.Assert(transform != null, "Can't find transform group from image compare panel resource");

                    ScaleTransform s = transform.Children[0] as ScaleTransform;
                    s.ScaleX = mapX;
                    s.ScaleY = mapY;
                    TranslateTransform t = transform.Children[1] as TranslateTransform;
                    t.X = -mapX1 * rcMorig.X;
                    t.Y = -mapY1 * rcMorig.Y;
                }
            }
            e.Handled = true;

        }
        private void mov_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Grab offset inside mov, kept so dragging moves the rectangle without jumping to the
            // cursor.
            childPoint = e.GetPosition(mov);    // child is the full image position in fact
            double addX = movBg.ActualWidth / mov.ActualWidth, addY = movBg.ActualHeight / mov.ActualHeight;
            double mapX = picGrid.ActualWidth / mov.ActualWidth, mapY = picGrid.ActualHeight / mov.ActualHeight;
            Point rcMorig = new Point(Canvas.GetLeft(mov), Canvas.GetTop(mov));

            TransformGroup transform = FindResource("ImageCompareResources") as TransformGroup;
            Debug.Assert(transform != null, "Can't find transform group from image compare panel resource");

            ScaleTransform s = transform.Children[0] as ScaleTransform;
            TranslateTransform t = transform.Children[1] as TranslateTransform;
            // Clicking the mini-map re-derives the main view's scale and translate from mov's
            // current size and position.
            s.ScaleX = addX;
            s.ScaleY = addY;
            t.X = -mapX * rcMorig.X;
            t.Y = -mapY * rcMorig.Y;

        }
        private void mov_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Canvas miniWindow = sender as Canvas;
            // The release check uses movBg's size offset by 1 px with no tolerance, which is
            // stricter than the drag check.
            Rect rcGroup = new Rect(1, 1, movBg.ActualWidth, movBg.ActualHeight);
            Rect rcMov = new Rect(Canvas.GetLeft(miniWindow), Canvas.GetTop(miniWindow), miniWindow.ActualWidth, miniWindow.ActualHeight);

            if (!rcGroup.Contains(rcMov))
            {
                rcMov = AutoResize(rcGroup, rcMov);
                miniWindow.SetValue(Canvas.LeftProperty, rcMov.Left);
                miniWindow.SetValue(Canvas.TopProperty, rcMov.Top);
                miniWindow.Width = rcMov.Width;
                miniWindow.Height = rcMov.Height;
            }
            miniWindow.ReleaseMouseCapture();
        }
        private void mov_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Canvas miniWindow = sender as Canvas;
                // Cursor position in movBg; subtracting the grab offset gives the new top-left of
                // mov.
                prevPoint = e.GetPosition(movBg);
                Rect rcGroup = new Rect(-1, -1, movBg.ActualWidth + 2, movBg.ActualHeight + 2);
                Rect rcMov = new Rect(Canvas.GetLeft(miniWindow), Canvas.GetTop(miniWindow), miniWindow.ActualWidth, miniWindow.ActualHeight);
                if (!rcGroup.Contains(rcMov))
                {

                    // On overflow mov is pushed back inside, the grab offset is re-measured and
                    // capture is dropped, which ends the drag.
                    rcMov = AutoResize(rcGroup, rcMov);
                    miniWindow.SetValue(Canvas.LeftProperty, rcMov.Left);
                    miniWindow.SetValue(Canvas.TopProperty, rcMov.Top);
                    miniWindow.Width = rcMov.Width;
                    miniWindow.Height = rcMov.Height;

                    childPoint = e.GetPosition(miniWindow);
                    miniWindow.ReleaseMouseCapture();
                }
                else
                {
                    // Capturing keeps move events coming while the cursor leaves the small
                    // rectangle during a drag.
                    miniWindow.CaptureMouse();
                    miniWindow.SetValue(Canvas.LeftProperty, prevPoint.X - childPoint.X);
                    miniWindow.SetValue(Canvas.TopProperty, prevPoint.Y - childPoint.Y);

                    double mapX = movBg.ActualWidth / mov.ActualWidth, mapY = movBg.ActualHeight / mov.ActualHeight;
                    double mapX1 = picGrid.ActualWidth / mov.ActualWidth, mapY1 = picGrid.ActualHeight / mov.ActualHeight;// Coordinate conversion 
                    Point rcMorig = new Point(Canvas.GetLeft(mov), Canvas.GetTop(mov));

                    TransformGroup transform = FindResource("ImageCompareResources") as TransformGroup;
                    Debug.Assert(transform != null, "Can't find transform group from image compare panel resource");

                    // Dragging only pans; the scale set on mouse-down stays as it is.
                    TranslateTransform t = transform.Children[1] as TranslateTransform;
                    t.X = -mapX1 * rcMorig.X;
                    t.Y = -mapY1 * rcMorig.Y;

                }
            }
        }
        /// <summary>
        /// automatic adjust for figure overflow
        /// </summary>
        /// <param name="outerRc"></param>
        /// <param name="innerRc"></param>
        /// <returns></returns>
        private Rect AutoResize(Rect outerRc, Rect innerRc)
        {
            double width = innerRc.Width, height = innerRc.Height;
            // Moves innerRc back inside outerRc and keeps its size: a left or top overflow puts it
            // 1 px inside the edge, a right or bottom overflow 2 px inside. Example: outer X -1
            // and width 202 (right edge 201), inner X 180 and width 40 → right edge 220 > 201 → X
            // = 201 - 40 - 2 = 159.
            if (innerRc.Left < outerRc.Left)
            {
                innerRc.X = outerRc.Left + 1;
                innerRc.Width = width;
            }
            // The checks run in order, so if innerRc is wider than outerRc the right-edge rule
            // runs last and decides the position.
            if (innerRc.Right > outerRc.Right)
            {
                innerRc.X = outerRc.Right - width - 2;
                innerRc.Width = width;
            }
            if (innerRc.Top < outerRc.Top)
            {
                innerRc.Y = outerRc.Top + 1;
                innerRc.Height = height;
            }
            if (innerRc.Bottom > outerRc.Bottom)
            {
                innerRc.Y = outerRc.Bottom - height - 2;
                innerRc.Height = height;
            }
            return innerRc;
        }
        private void mov_MouseWheel(object sender, MouseWheelEventArgs e)
        {

        }

        #region 显示图片，控制缩放

        private void rb512_Checked(object sender, RoutedEventArgs e)
        {
            // Frames are decoded at imgWidth per tick, so a width change reloads the same list in
            // full.
            imgWidth = 512;
            SetDatas(_playListBak, false);
        }
        private void rb1024_Checked(object sender, RoutedEventArgs e)
        {
            imgWidth = 1024;
            // If the selected source has no sql value, the current list is reloaded; otherwise the
            // remote query runs again, forced to a full reload.
            if (!_isRest && null != ImagesTree2)
            {
                TreeViewItem tviP = (TreeViewItem)ImagesTree2.SelectedItem;
                if (null != tviP)
                {
                    if (string.IsNullOrEmpty(((TreeItemData)tviP.Tag).sql))
                    {
                        SetDatas(_playListBak, false);
                    }
                    else
                    {
                        DPIchangeQuery(1024);
                    }
                }
            }
        }
        private void rb2048_Checked(object sender, RoutedEventArgs e)
        {
            imgWidth = 2048;
            SetDatas(_playListBak, false);
        }
        private void rb4096_Checked(object sender, RoutedEventArgs e)
        {
            // Same rule as 1024, keyed on the sql4096 value.
            imgWidth = 4096;
            if (!_isRest && null != ImagesTree2)
            {
                TreeViewItem tviP = (TreeViewItem)ImagesTree2.SelectedItem;
                if (null != tviP)
                {
                    if (string.IsNullOrEmpty(((TreeItemData)tviP.Tag).sql4096))
                    {
                        SetDatas(_playListBak, false);
                    }
                    else
                    {
                        DPIchangeQuery(4096);
                    }
                }
            }
        }
        #endregion

        #region Background Set And File Manage
        private void MenuItem_FreeColor_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush cb = (SolidColorBrush)(ImgGrid.Background);
            TextBox txt = new TextBox();
            txt.Text = Color2string(cb.Color);
            // ColorPick edits the TextBox text in a modal dialog; the edited text is parsed
            // afterwards, with opaque black as the fallback.
            ColorPick cp = new ColorPick(txt);
            cp.Width = 400;
            cp.Height = 250;
            cp.Left = (SystemParameters.PrimaryScreenWidth - cp.Width) / 2;
            cp.Top = (SystemParameters.PrimaryScreenHeight - cp.Height) / 2;
            cp.ShowDialog();
            SetBgColor(string2Color(txt.Text, Color.FromArgb((byte)(255), (byte)(0), (byte)(0), (byte)(0))));
        }
        private void MenuItem_BlackColor_Click(object sender, RoutedEventArgs e)
        {
            SetBgColor(Color.FromRgb(0, 0, 0));
        }
        private void MenuItem_RedColor_Click(object sender, RoutedEventArgs e)
        {
            SetBgColor(Color.FromRgb(98, 0, 0));
        }
        private void MenuItem_BlueColor_Click(object sender, RoutedEventArgs e)
        {
            SetBgColor(Color.FromRgb(0, 50, 171));
        }
        private void SetBgColor(Color cl)
        {
            SolidColorBrush cb = new SolidColorBrush(cl);
            ImgGrid.Background = cb;
        }
        private void MenuItem_Save_Click(object sender, RoutedEventArgs e)
        {
            // Pauses while saving and always starts playback afterwards, even if it was paused
            // before.
            Pause();
            BitmapSource bs = (BitmapSource)ImgShow.Source;
            if (FileOperate.SaveImage2Jpg(bs, -1))
            {
                MessageBox.Show("Image saved!");
            }
            Start();
        }


        #endregion

        #region ImageView Move

        private void indexSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

            // A user change of the slider while playing and not loading pauses playback. Changes
            // made through _curIndex are exempt because _isChange is false during them.
            if (_isChange)
            {
                if (!_isLoadingDatas)
                {
                    if (!_startOn)
                    {
                        Pause();
                    }
                }
            }

            // The label shows the slider value against the whole list count, not against the range
            // end.
            curDisplaying.Content = _playListBak.Count > 0 ? ((int)(sender as Slider).Value).ToString() + " of " + _playListBak.Count.ToString() : "0 of " + _playListBak.Count.ToString();
        }
        /// <summary>
        /// num is a 0-based list position; values outside the active list are ignored. A null byte
        /// entry makes MemoryStream throw inside Byte2Img, which returns null and clears the image.
        /// </summary>
        private void JumpTo(int num)
        {
            if (_local)
            {
                if (num >= 0 && num < _localList.Count)
                {
                    ImgShow.Source = FileOperate.LoadImages(_localList[num], imgWidth);
                }
            }
            else
            {
                if (num >= 0 && num < _bmpList.Count)
                {
                    ImgShow.Source = Byte2Img(_bmpList[num], imgWidth);
                }
            }
        }
        private void indexSlider_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _isDraging = true;
        }
        private void indexSlider_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isDraging = false;
            // Shows the frame at the slider position after a drag, turning the 1-based index into
            // a 0-based position.
            JumpTo(_curIndex - 1);
        }
        #endregion


        #region Image Process

        private BitmapImage Byte2Img(byte[] bt, int dpWidth)
        {
            BitmapImage bf = new BitmapImage();
            try
            {
                bf.BeginInit();
                // OnLoad decodes all pixels during EndInit, so the memory stream is not read
                // later.
                bf.CacheOption = BitmapCacheOption.OnLoad;
                bf.StreamSource = new MemoryStream(bt);
                // Decoding straight to the target width keeps large source images from being held
                // at full size.
                bf.DecodePixelWidth = dpWidth;
                bf.EndInit();
                // Freezing makes the image read-only and usable from any thread. Any decode
                // failure yields null.
                bf.Freeze();
            }
            catch (Exception ex)
            {
                bf = null;

            }
            finally
            {
                // A full garbage collection runs after every decode, on each frame of playback.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return bf;
        }
        /// <summary>
        /// Reads the whole file with a single Read call. A failure to open the file yields null.
        /// </summary>
        private byte[] GetByteFromFile(string path)
        {
            FileStream fs = null; byte[] bt = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                int len = (int)fs.Length;
                bt = new byte[len];
                fs.Read(bt, 0, len);
            }
            catch (Exception ex)
            {
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return bt;
        }

        #endregion
        private static void Log(string str)
        {

            DateTime time = DateTime.Now;
            // Appends the local time and milliseconds after the message, then writes it as UTF-8
            // to ViewerForPage.txt in the current directory.
            str += "\r\n时间:" + time.ToString() + " " + time.Millisecond.ToString() + "------>";
            FileStream fs = new FileStream("ViewerForPage.txt", FileMode.Append);
            try
            {
                byte[] bt = new UTF8Encoding().GetBytes(str);
                fs.Write(bt, 0, bt.Length);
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

        #region Pictures Processing

        private void PicsDatasQuery_Click(object sender, MouseButtonEventArgs e)
        {
            // MannageTime only warns about bad dates; the query runs in every case.
            MannageTime();
            QueryPicsDatas(PicsStartDate.SelectedDate.Value, PicsEndDate.SelectedDate.Value, 1024);
        }
        private void DPIchangeQuery(int imgW)
        {
            MannageTime();
            // Re-queries the current source with AlwaysRefresh true, so WaitCompletedI does a full
            // reload even for the same id.
            QueryPicsDatas(PicsStartDate.SelectedDate.Value, PicsEndDate.SelectedDate.Value, imgW, true);
        }

        private void MannageTime()
        {
            DateTime now;
            now = DateTime.Now;
            DateTime dt = now.Date;
            if (!PicsStartDate.SelectedDate.HasValue)
            {
                // dt is already midnight, so subtracting its time parts leaves today at 00:00:00.
                PicsStartDate.SelectedDate = dt.AddHours(-(dt.Hour)).AddMinutes(-(dt.Minute)).AddSeconds(-dt.Second).AddMilliseconds(-dt.Millisecond); ;
            }
            if (!PicsEndDate.SelectedDate.HasValue)
            {
                PicsEndDate.SelectedDate = DateTime.Now.Date;
            }
            // Dates past the start of tomorrow, or an end before the start, only trigger a
            // message.
            if (PicsStartDate.SelectedDate > DateTime.Now.Date.AddDays(1) || PicsEndDate.SelectedDate > DateTime.Now.Date.AddDays(1))
            {
                MessageBox.Show("Exceed the current time!");
            }
            else
            {
                if (PicsEndDate.SelectedDate < PicsStartDate.SelectedDate)
                {
                    MessageBox.Show("Begin time must be anterior to end time!");
                }
            }
        }
        /// <summary>
        /// Makes sure ImageDatas exists in the program folder, then starts BackgroundWorkI for the
        /// selected item. The time strings come from the date pickers in yyyyMMddHHmmss form. With
        /// no selection nothing happens and no animation is added.
        /// </summary>
        private void QueryPicsDatas(DateTime start, DateTime end, int imgW = 1024, bool AlwaysRefresh = false)
        {
            TreeViewItem tviP = (TreeViewItem)ImagesTree2.SelectedItem;
            if (null != tviP)
            {
                programPath = GetProgramPath();
                if (!System.IO.Directory.Exists(programPath + "ImageDatas\\"))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(programPath + "ImageDatas\\");
                    }
                    catch (Exception ex)
                    {
                    }
                }

                string path = programPath + "ImageDatas\\";

                string idd = ((TreeItemData)tviP.Tag).id;
                // This animation is removed in WaitCompletedI, which BackgroundWorkI always posts.
                AddAnimation();
                LoadIDelegate loadDel = new LoadIDelegate(BackgroundWorkI);
                loadDel.BeginInvoke(((TreeItemData)tviP.Tag).id, PicsStartDate.SelectedDate.Value.ToString("yyyyMMddHHmmss"), PicsEndDate.SelectedDate.Value.ToString("yyyyMMddHHmmss"), path,idd, AlwaysRefresh, new AsyncCallback(BackWorkCompletingI), loadDel);
            }
            
        }
        private System.Data.DataTable QueryEventData()
        {
            System.Data.DataTable newDt = new System.Data.DataTable();
            return newDt;
        }



        /// <summary>
        /// Signatures for the BeginInvoke workers and for the UI-thread continuations posted
        /// through the Dispatcher.
        /// </summary>
        private delegate void LoadIDelegate(string id, string start, string end, string path, string idd, bool AlwaysRefresh);
        private delegate void LoadDelegate(List<string> list, bool isRefresh);
        private delegate void StopLoadDelegate();
        private delegate void StopLoadIDelegate(List<string> list, string idd, bool AlwaysRefresh);

        private delegate void StopLoadingDel();

        private void Create(XmlDocument xd)
        {
            // Replaces the document of the xmlDataProvider resource, so bindings that use it
            // refresh.
            XmlDataProvider xdp = (XmlDataProvider)FindResource("xmlDataProvider");
            xdp.Document = xd;
        }
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double temp;
            // Keeps the picture grid square, with side min(height, width - 357). Example: bgGrid
            // 1000×600 gives 643 ≥ 600, so a 600 square; 800×600 gives 443, so a 443 square.
            if (bgGrid.ActualWidth - 357 >= bgGrid.ActualHeight)
            {
                picGrid.Height = temp = bgGrid.ActualHeight;
                picGrid.Width = temp;
            }
            else
            {
                picGrid.Width = temp = bgGrid.ActualWidth - 357;
                picGrid.Height = temp;
            }
        }

        /// <summary>
        /// 查询图片事件的方法
        /// </summary>
        private void InitQuery(int selected = -1)
        {
            
            // Selects the matching tree item and expands every TreeViewItem ancestor, stopping at
            // the first parent of another type (the TreeView).
            TreeViewItem ts = GetTreeViewItem(ImagesTree2, selected.ToString());
            if(null!=ts)
            {
                ts.IsSelected = true;
                Type tp = typeof(TreeViewItem); DependencyObject dp = ts.Parent;
                while(tp.Equals(dp.GetType()))
                {
                    ((TreeViewItem)dp).IsExpanded = true;
                    dp = ((TreeViewItem)dp).Parent;
                }

            }
            string nowDay = DateTime.Now.ToString();
            // Takes characters 0-3, 4-5 and 6-7 of the current time in the culture's format and
            // joins them with dashes and " 00;00;00". SetDate falls back to today's date when this
            // text does not parse.
            nowDay = nowDay.Substring(0, 4) + "-" + nowDay.Substring(4, 2) + "-" + nowDay.Substring(6, 2) + " 00;00;00";
            SetDate(nowDay);
            PicsDatasQuery_Click(null, null);
        }

        /// <summary>
        /// 查询事件时会调这个方法
        /// </summary>
        /// <param name="fStr"></param>
        private void SetDate(string fStr)
        {
            // A parsed date gives the previous day, 00:00:00 to 23:59:59. An unparsable one gives
            // yesterday 00:00:00 through today 23:59:59, a two-day window.
            DateTime dt; dt = new DateTime();
            if (DateTime.TryParse(fStr, out dt))
            {
                dt = dt.Date.AddDays(-1);
                PicsStartDate.SelectedDate = dt;
                PicsEndDate.SelectedDate = dt.AddDays(1).AddSeconds(-1);
            }
            else
            {
                dt = DateTime.Now.Date;
                dt = dt.AddDays(-1);
                PicsStartDate.SelectedDate = dt;
                PicsEndDate.SelectedDate = dt.AddDays(2).AddSeconds(-1);
            }
        }

        private void ClearIndexNum()
        {
            picFrom.Text = "0";
            picTo.Text = "0";
        }

        #endregion
        /// <summary>
        /// Returns n items picked at random without repeats from a copy of m. If n is larger than
        /// m.Count, ElementAt throws once the copy is empty.
        /// </summary>
        private List<T> GetNFromM<T>(List<T> m, int n)
        {
            List<T> newList = new List<T>();
            for (int i = 0; i < m.Count; i++)
            {
                newList.Add(m.ElementAt(i));
            }

            List<T> rtList = new List<T>();

            Random ra = new Random(); int rNum = -1;
            for (int i = 0; i < n; i++)
            {
                rNum = ra.Next(newList.Count);
                rtList.Add(newList.ElementAt(rNum));
                newList.RemoveAt(rNum);
            }
            newList.Clear();
            return rtList;
        }

        private void CreatePicsTree()
        {
            string[] configs = null;
            try
            {
                // A failed call shows a message and leaves configs null, so the tree stays empty.
                configs = Remote.RemoteData.GetSunConfig();
            }
            catch (Exception)
            {
                MessageBox.Show("Error!");
            }
            System.Data.DataTable dt = new System.Data.DataTable();
            if (null != configs)
            {
                dt.Columns.Add("id");
                dt.Columns.Add("pid");
                dt.Columns.Add("name");
                dt.Columns.Add("sql");
                dt.Columns.Add("fileserver");
                dt.Columns.Add("timefield");
                dt.Columns.Add("sql4096");
                for (int i = 0; i < configs.Length; i++)
                {
                    // Each entry holds seven '$'-separated fields in the order id, pid, name, sql,
                    // fileserver, timefield, sql4096; "None" becomes an empty string. Fewer than
                    // seven fields makes the indexing throw.
                    string[] items = configs[i].Split(new char[] { '$' });
                    DataRow dr = dt.NewRow();
                    dr["id"] = ReplaceNone(items[0]);
                    dr["pid"] = ReplaceNone(items[1]);
                    dr["name"] = ReplaceNone(items[2]);
                    dr["sql"] = ReplaceNone(items[3]);
                    dr["fileserver"] = ReplaceNone(items[4]);
                    dr["timefield"] = ReplaceNone(items[5]);
                    dr["sql4096"] = ReplaceNone(items[6]);
                    dt.Rows.Add(dr);
                }
            }
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    TreeItemData tid = new TreeItemData();
                    tid.id = dt.Rows[i]["id"].ToString();
                    tid.pid = dt.Rows[i]["pid"].ToString();
                    tid.name = dt.Rows[i]["name"].ToString();
                    tid.sql = dt.Rows[i]["sql"].ToString();
                    tid.fileServer = dt.Rows[i]["fileserver"].ToString();
                    tid.timefield = dt.Rows[i]["timefield"].ToString();
                    tid.sql4096 = dt.Rows[i]["sql4096"].ToString();
                    TreeViewItem tvi = new TreeViewItem();
                    // Depth decides the icon: 0 for a root, 1 for a child of a root, 2 or deeper
                    // for the rest.
                    int level = GetLevel(dt, tid.id);
                    if (level < 0 || level >= treeIcons.Length)
                    {
                        level = 2;
                    }
                    tvi.Header = new string[] { tid.name, treeIcons[level] };
                    tvi.Tag = tid;
                    // Rows are added in input order, so a parent must come before its children; a
                    // child whose parent is not in the tree yet is dropped.
                    AddToParent(tvi);
                }
            }
        }

        /// <summary>
        /// Counts the steps up the pid chain. Example: a root with empty pid gives 0, and its child
        /// gives 1. The walk stops when an id does not match exactly one row. Quotes are doubled
        /// for DataTable.Select syntax.
        /// </summary>
        private int GetLevel(System.Data.DataTable dt, string id)
        {
            int level = -1;
            while (!string.IsNullOrEmpty(id))
            {
                try
                {
                    DataRow[] rows = dt.Select("id ='" + id.Replace("'", "''") + "'");
                    if (rows != null && rows.Count() == 1)
                    {
                        level++;
                        id = rows[0]["pid"].ToString();
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception)
                {
                }
            }
            return level;
        }

        private string ReplaceNone(string value)
        {
            string temp = value;
            // Compares after trimming, so " None " also becomes empty.
            if (value.Trim().Equals("None"))
            {
                temp = "";
            }
            return temp;
        }

        private void AddToParent(TreeViewItem tvi)
        {
            // An empty pid makes the item a root; otherwise it goes under the first item found
            // with that id.
            if (string.IsNullOrEmpty(((TreeItemData)tvi.Tag).pid))
            {
                ImagesTree2.Items.Add(tvi);
            }
            else
            {
                TreeViewItem pItem = GetTreeViewItem(ImagesTree2, ((TreeItemData)tvi.Tag).pid);
                if (null != pItem)
                {
                    pItem.Items.Add(tvi);
                }
            }
        }
        #region 树控制方法
        /// <summary>
        /// Depth-first search through TreeViewItem children for the first item with the given id.
        /// An empty id returns the first top-level item. Every item must be a TreeViewItem whose
        /// Tag is a TreeItemData.
        /// </summary>
        private static TreeViewItem GetTreeViewItem(TreeView tv, string id)
        {
            TreeViewItem temItem = null;
            TreeViewItem sonItem = null;
            for (int i = 0; i < tv.Items.Count; i++)
            {
                temItem = (TreeViewItem)(tv.Items.GetItemAt(i));
                if (((TreeItemData)(temItem.Tag)).id == id || string.IsNullOrEmpty(id))
                {
                    return temItem;
                }
                else
                {
                    sonItem = GetTreeViewItem(temItem, id);
                    if (null != sonItem)
                    {
                        return sonItem;
                    }
                    else
                    {
                    }

                }
            }
            return null;
        }
        /// <summary>
        /// Recursive step of the search, over one item's children.
        /// </summary>
        private static TreeViewItem GetTreeViewItem(TreeViewItem tvi, string id)
        {
            TreeViewItem temItem = null;
            TreeViewItem sonItem = null;
            for (int i = 0; i < tvi.Items.Count; i++)
            {
                temItem = (TreeViewItem)(tvi.Items.GetItemAt(i));
                if (((TreeItemData)(temItem.Tag)).id == id || string.IsNullOrEmpty(id))
                {
                    return temItem;
                }
                else
                {
                    sonItem = GetTreeViewItem(temItem, id);
                    if (null != sonItem)
                    {
                        return sonItem;
                    }
                    else
                    {
                    }

                }
            }
            return null;
        }
        /// <summary>
        /// Depth-first search that compares each item's Header as a string. An empty head returns
        /// the first item.
        /// </summary>
        private static TreeViewItem GetItemByHeader(TreeView tv, string head)
        {
            TreeViewItem temItem = null;
            TreeViewItem sonItem = null;
            for (int i = 0; i < tv.Items.Count; i++)
            {
                temItem = (TreeViewItem)(tv.Items.GetItemAt(i));
                if ((string)temItem.Header == head || string.IsNullOrEmpty(head))
                {
                    return temItem;
                }
                else
                {
                    sonItem = GetItemByHeader(temItem, head);
                    if (null != sonItem)
                    {
                        return sonItem;
                    }
                    else
                    {
                    }

                }
            }
            return null;
        }
        private static TreeViewItem GetItemByHeader(TreeViewItem tvi, string head)
        {
            TreeViewItem temItem = null;
            TreeViewItem sonItem = null;
            for (int i = 0; i < tvi.Items.Count; i++)
            {
                temItem = (TreeViewItem)(tvi.Items.GetItemAt(i));
                if ((string)temItem.Header == head || string.IsNullOrEmpty(head))
                {
                    return temItem;
                }
                else
                {
                    sonItem = GetItemByHeader(temItem, head);
                    if (null != sonItem)
                    {
                        return sonItem;
                    }
                    else
                    {
                    }

                }
            }
            return null;
        }

        #endregion
        private void TreeViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click toggles expansion. On a leaf it also runs the image query for the
            // newly focused item. Marking the event handled stops the TreeView's own double-click
            // handling.
            if (e.ClickCount == 2)
            {
                TreeViewItem item = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
                if (null != item)
                {
                    if (e.LeftButton == MouseButtonState.Pressed && 2 == e.ClickCount && item.Items.Count < 1)
                    {
                        item.IsExpanded = !item.IsExpanded;
                        item.Focus();
                        e.Handled = true;
                        PicsDatasQuery_Click(null, null);

                    }
                    else
                    {
                        item.IsExpanded = !item.IsExpanded;
                        item.Focus();
                        e.Handled = true;
                    }
                }
            }
        }

        private static DependencyObject VisualUpwardSearch<T>(DependencyObject source)
        {
            // Walks visual parents until the type is exactly T (a derived type does not match);
            // returns null if none is found.
            while (source != null && source.GetType() != typeof(T))
                source = VisualTreeHelper.GetParent(source);

            return source;
        }
    }
}
