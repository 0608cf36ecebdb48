/*
 * Hosts two Windows Forms forms inside a full-work-area WPF window: a data tree on the left and a
 * chart form that is given that tree's tree view, so queries and selections in the chart work
 * against the tree's nodes. The date boxes, pixel buttons, pixel text box and menu handlers
 * forward their input to the chart form. Edge rectangles named "Resize…" drive native window
 * resizing through SendMessage. The window also switches with the UserDefinedPage passed in: it
 * hides that page when it loads, shows it again on switch, and closes it on exit or close.
 */
using System;
using Member1 = SerialPortSet.Member1;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using NetAnalysis.Pages.UserDefined;
using System.Windows.Interop;
using NetAnalysis.Common;
using System.Data.Odbc;
using System.Runtime.InteropServices;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// DrawingSoftware_Popup.xaml 的交互逻辑
    /// </summary>
    public partial class DrawingSoftware_Popup : Window
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        // 参数
        // 指定窗口句柄。向hWnd参数指定的窗口发送消息
        // hWnd
        // 指定被发送的消息
        // Msg
        // 具体信息，与Msg有关
        // wParam
        // 具体信息，与Msg有关
        // lParam

        private const int WM_SYSCOMMAND = 0x112;

        private DataTable dTableList;
        string start;
        string end;
        /// <summary>
        /// Holds the window's top-left corner, captured once in Window_Loaded.
        /// </summary>
        private Point MaxmumPos;

        UserDefinedPage mainAnalysis;

        /// <summary>
        /// The tree form must be built before the chart form, because the chart form's constructor
        /// receives the tree's treeView_datas. Both forms get TopLevel false and no border, which
        /// lets a WindowsFormsHost take them as its Child.
        /// </summary>
        public DrawingSoftware_Popup(UserDefinedPage analysis, double analysisHeight, double analysisWidth)
        {
            InitializeComponent();
            dataTreeForm = new DataViewClient.DrawingDataTree();
            dataTreeForm.TopLevel = false;
            dataTreeForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Width = System.Windows.SystemParameters.WorkArea.Width;
            this.Height = System.Windows.SystemParameters.WorkArea.Height;
            this.Left = 0;
            this.Top = 0;
            windowsFormsHostDataTree.Child = dataTreeForm;
            windowsFormsHostDataTree.Width = 360;
            // The tree host leaves 100 pixels of the window height free, while the chart host at
            // 72 leaves 60. On a 1920×1040 work area the tree is 360×940 and the chart host is
            // 1540×980.
            windowsFormsHostDataTree.Height = Convert.ToInt32(this.Height) - 30 - 30 - 40;
            dataTreeForm.treeView_datas.Height = Convert.ToInt32(windowsFormsHostDataTree.Height);
            mainForm = new DataViewClient.MainForm(dataTreeForm.treeView_datas);
            mainForm.TopLevel = false;
            mainForm.Dock = System.Windows.Forms.DockStyle.Fill;
            mainForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Width = System.Windows.SystemParameters.WorkArea.Width;
            this.Height = System.Windows.SystemParameters.WorkArea.Height;
            this.Left = 0;
            this.Top = 0;
            windowsFormsHost1.Child = mainForm;
            // The chart host takes the width left after the 360-pixel tree plus 20 pixels.
            // Window_SizeChanged repeats these sums, so both places must change together.
            windowsFormsHost1.Width = Convert.ToInt32(this.Width) - 360 - 20;
            windowsFormsHost1.Height = Convert.ToInt32(this.Height) - 30 - 30;
            mainAnalysis = analysis;
        }
        private ObservableCollection<Member1> memberList = new ObservableCollection<Member1>();
        private string path1 = "/NetAnalysis;component/Images/yellow1.png";
        private string path2 = "/NetAnalysis;component/Images/orange1.png";
        private string path3 = "/NetAnalysis;component/Images/red.png";
        private string path4 = "/NetAnalysis;component/Images/green.png";
        private string path5 = "";
        private List<string> xr1 = new List<string>();
        private List<string> xr2 = new List<string>();
        private bool isMinmum = false;
        private DataViewClient.MainForm mainForm = null;
        private DataViewClient.DrawingDataTree dataTreeForm = null;
        /// <summary>
        /// Only a value that is exactly "None" after trimming becomes an empty string. Any other
        /// value comes back unchanged and untrimmed, so " abc " stays " abc ". A null value throws
        /// at Trim.
        /// </summary>
        private string ReplaceNone(string value)
        {
            string value1 = value;
            if (value.Trim().Equals("None"))
                value1 = "";
            return value1;
        }

        /// <summary>
        /// DragMove returns only after the button is released, so the cursor is set back to an
        /// arrow after the drag ends.
        /// </summary>
        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
                this.Cursor = Cursors.Arrow;
            }
        }

        private void Window_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void imageSwitchAnalysis_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void imageSwitchAnalysis_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 后台执行获取数据
        /// </summary>
        private void BackgroundWork()
        {
            // Stays null if GetProton throws, and in that case WaitCompleted receives null.
            string[] messages=null;
            xr1.Clear();
            // Rebuilt on every run so repeated queries do not pile up entries. xr1 becomes X1 to
            // X10, and xr2 becomes M5 to M9 because its loop starts at 5.
            for (int i = 0; i < 10; i++)
                xr1.Add("X" + (i + 1));
            xr2.Clear();
            for (int i = 5; i < 10; i++)
                xr2.Add("M" + (i));
            dTableList.Clear();
            
            try
            {
                //获取质子流强
                messages=Remote.RemoteData.GetProton();
            }
            catch (Exception)
            {
                System.Windows.MessageBox.Show("Time Out! Inquire again.", "Info");
            }
            // BackgroundWork runs on a thread-pool thread through BeginInvoke, so the result is
            // handed back to the UI thread through the Dispatcher rather than used directly.
            this.Dispatcher.BeginInvoke(new StopLoadDelegate(WaitCompleted),System.Windows.Threading.DispatcherPriority.Normal,new Object[]{messages});
        }

        /// <summary>
        /// 执行完成后的回调
        /// </summary>
       private delegate void LoadDelegate ();
       /// <summary>
       /// Receives the LoadDelegate that InitData passed as AsyncState. EndInvoke must be called on
       /// that same delegate to finish the asynchronous call and rethrow any exception it raised.
       /// </summary>
       private void BackWorkCompleting(IAsyncResult result)                      // step 1.completed callback
       {
           (result.AsyncState as LoadDelegate).EndInvoke(result);       // step 2.get task result from EndInvoke;
           LoadDelegate load = result.AsyncState as LoadDelegate;   // using AsyncState to get sent object.
           load -= BackgroundWork;

           result = null;
      }
       delegate void StopLoadDelegate(string[] array);
       private void WaitCompleted(string[] array)
       {
       }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData1(string dtstart,string dtend)
        {
       }
        /// <summary>
        /// Starts BackgroundWork asynchronously and returns at once. The delegate passes itself as
        /// the state object so that BackWorkCompleting can call EndInvoke on it. The date
        /// parameters are not read.
        /// </summary>
        private void InitData(string dtstart=null,string dtend=null)
        {
            LoadDelegate load = new LoadDelegate(BackgroundWork);
            //参数顺序：第一个参数为异步操作完成时回调委托。第二个参数为正常操作间要传递的对象
            load.BeginInvoke(new AsyncCallback(BackWorkCompleting),load);
        }

        private void Sorting(string flag)
        {
        }

        private void ra_Checked(object sender, RoutedEventArgs e)
        {
            //委托sort方法

            if (sender is System.Windows.Controls.RadioButton)
            {
                // The radio button's Tag carries the sort key; a button without a Tag throws at
                // ToString.
                Sorting((sender as System.Windows.Controls.RadioButton).Tag.ToString());
            }
        }

        private void dg1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void BT_Insert_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Bt_CheckSe_Click(object sender, RoutedEventArgs e)
        {
       }

        /// <summary>
        /// Hides rather than closes, so this instance and its hosted forms keep their state and can
        /// be shown again.
        /// </summary>
        private void close_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Hide();
        }

        private void close_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void close_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// Defaults the query range to the last two days plus today, in the yyyy-MM-dd form that
        /// btnSingleQuery_Click parses.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MaxmumPos = new Point(this.Left, this.Top);

            tbStart.Text = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd");
            tbEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            // The analysis page stays hidden while this window is in use, until
            // imageSwitchAnalysis_Click shows it again.
            mainAnalysis.Visibility = Visibility.Hidden;

            // The title background is loaded from the Images folder beside the program.
            gChartImage.Background = new System.Windows.Media.ImageBrush(new System.Windows.Media.Imaging.BitmapImage(new Uri(AppDomain.CurrentDomain.BaseDirectory + "Images/title_bg.png", UriKind.RelativeOrAbsolute)) { });
            // Shows the chart's current pixel size as "width*height". Assigning tbPixel.Text
            // raises tbPixel_TextChanged, which passes that same size on to changePixel.
            int width = mainForm.fgchart.Width;
            int height = mainForm.fgchart.Height;
            this.tbPixel.Text = width + "*" + height;
        }

        private void tbMenuStart_Loaded(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).Text = DateTime.Now.ToString("yyyyMMdd");
        }

        private void tbMenuEnd_Loaded(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).Text = DateTime.Now.ToString("yyyyMMdd");
        }

        private void SaveImage_Click(object sender, RoutedEventArgs e)
        {
            mainForm.saveImage_Drawing();
        }

        #region resize

        /// <summary>
        /// The values 1 to 8 are the Win32 sizing-edge codes. ResizeWindow adds them to SC_SIZE
        /// (0xF000), so each member chooses which edge or corner the system drags.
        /// </summary>
        public enum ResizeDirection
        {
            Left = 1,
            Right = 2,
            Top = 3,
            TopLeft = 4,
            TopRight = 5,
            Bottom = 6,
            BottomLeft = 7,
            BottomRight = 8,
        }

        /// <summary>
        /// Acts only while no button is held. Over elements whose name lacks "Resize" the cursor
        /// goes back to an arrow, so a resize cursor does not stay after leaving an edge.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                var ui = e.OriginalSource as FrameworkElement;
                if (ui == null) return;
                if (!ui.Name.Contains("Resize")) this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Opposite edges share a cursor, and each diagonal pair shares one. Every enum member has
        /// an entry, so the lookup in ResizePressed cannot miss.
        /// </summary>
        Dictionary<ResizeDirection, Cursor> cursors = new Dictionary<ResizeDirection, Cursor>
            {
                { ResizeDirection.Top, Cursors.SizeNS },
                { ResizeDirection.Bottom, Cursors.SizeNS },
                { ResizeDirection.Left, Cursors.SizeWE },
                { ResizeDirection.Right, Cursors.SizeWE },
                { ResizeDirection.TopLeft, Cursors.SizeNWSE },
                { ResizeDirection.BottomRight, Cursors.SizeNWSE },
                { ResizeDirection.TopRight, Cursors.SizeNESW },
                { ResizeDirection.BottomLeft, Cursors.SizeNESW },
            };

        private void ResizePressed(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var rect = sender as FrameworkElement;
            // The sender's name minus "Resize" must match a member name exactly. For example,
            // "ResizeTopLeft" becomes TopLeft, which gives the SizeNWSE cursor. Any other name
            // makes Enum.Parse throw.
            var direction = (ResizeDirection)Enum.Parse(typeof(ResizeDirection), rect.Name.Replace("Resize", ""));
            this.Cursor = cursors[direction];
            
            if (e.LeftButton == MouseButtonState.Pressed) ResizeWindow(direction);
        }

        /// <summary>
        /// Looks up the window's HwndSource the first time it is needed and keeps it. Before the
        /// window has a native handle the lookup yields null, and the method does nothing.
        /// </summary>
        private void ResizeWindow(ResizeDirection direction)
        {
            if (_HwndSource == null)
                _HwndSource = PresentationSource.FromVisual(this) as HwndSource;
            if (_HwndSource == null) return;
            // For example, BottomRight (8) sends 61440 + 8. The system then runs its own modal
            // sizing loop for that corner until the mouse is released.
            SendMessage(_HwndSource.Handle, WM_SYSCOMMAND, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
        }
        #endregion 

        #region 菜单
        private void btnMin_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Toggles between the full work area and a centred three-quarter size. The check needs an
        /// exact size match, so any other size returns to full screen. On a 1920×1040 work area the
        /// small state is 1440×780 at (240, 130).
        /// </summary>
        private void btnMax_Click(object sender, RoutedEventArgs e)
        {
            if (this.Width == System.Windows.SystemParameters.WorkArea.Width && this.Height == System.Windows.SystemParameters.WorkArea.Height)
            {
                this.Width = System.Windows.SystemParameters.WorkArea.Width * 3 / 4;
                this.Height = System.Windows.SystemParameters.WorkArea.Height * 3 / 4;
                this.Left = System.Windows.SystemParameters.WorkArea.Width / 8;
                this.Top = System.Windows.SystemParameters.WorkArea.Height / 8;
            }
            else
            {
                this.Width = System.Windows.SystemParameters.WorkArea.Width;
                this.Height = System.Windows.SystemParameters.WorkArea.Height;
                this.Left = 0;
                this.Top = 0;

            }
        }
        /// <summary>
        /// Closes an open Telnet client first, then the analysis page; this window itself is not
        /// closed here.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (App.m_tnClient != null && App.m_tnClient.m_bConnected)
            {
                App.m_tnClient.CloseTelnet();
            }
            mainAnalysis.Close();
        }

        /// <summary>
        /// Each case marks only its own button with the "Press" style and resets the other three.
        /// Only "Auto" calls changePixel directly. The fixed sizes just set tbPixel.Text and leave
        /// the change to tbPixel_TextChanged.
        /// </summary>
        private void btnPixel_Click(object sender, RoutedEventArgs e)
        {
            switch ((sender as Button).Name)
            {
                case "btnAuto":
                    btnAuto.Style = (Style)this.FindResource("sBtnAutoPress");
                    btn730.Style = (Style)this.FindResource("sBtn730");
                    btn800.Style = (Style)this.FindResource("sBtn800");
                    btn912.Style = (Style)this.FindResource("sBtn912");
                    mainForm.changePixel("Auto");
                    int width = mainForm.fgchart.Width;
                    int height = mainForm.fgchart.Height;
                    this.tbPixel.Text = width + "*" + height;
                    break;
                case "btn800":
                    btnAuto.Style = (Style)this.FindResource("sBtnAuto");
                    btn730.Style = (Style)this.FindResource("sBtn730");
                    btn800.Style = (Style)this.FindResource("sBtn800Press");
                    btn912.Style = (Style)this.FindResource("sBtn912");
                    this.tbPixel.Text = "800*400";
                    break;
                case "btn730":
                    btnAuto.Style = (Style)this.FindResource("sBtnAuto");
                    btn730.Style = (Style)this.FindResource("sBtn730Press");
                    btn800.Style = (Style)this.FindResource("sBtn800");
                    btn912.Style = (Style)this.FindResource("sBtn912");
                    this.tbPixel.Text = "730*400";
                    break;
                case "btn912":
                    btnAuto.Style = (Style)this.FindResource("sBtnAuto");
                    btn730.Style = (Style)this.FindResource("sBtn730");
                    btn800.Style = (Style)this.FindResource("sBtn800");
                    btn912.Style = (Style)this.FindResource("sBtn912Press");
                    this.tbPixel.Text = "912*500";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on every text change, whether from the buttons or from typing. "auto" in any letter
        /// case is passed on as it is. Other text must contain '*' with an integer on each side
        /// before changePixel gets it.
        /// </summary>
        private void tbPixel_TextChanged(object sender, TextChangedEventArgs e)
        {
            string pixel = this.tbPixel.Text.ToString();
            if (pixel.ToLower() == "auto")
            {
                mainForm.changePixel(pixel);
                return;
            }
            if (!pixel.Contains("*"))
            {
                MessageBox.Show("Input Error!");
                return;
            }
            // For "800*400" this yields 800 and 400. With "800*400*9" only the first two parts are
            // checked, yet the whole text is still passed on.
            string[] pixels = pixel.Split('*');
            if (pixels.Length < 2)
            {
                MessageBox.Show("Input Error!"); return;
            }
            // The parsed numbers only prove that the input is valid; changePixel receives the
            // original string, not w and h.
            try
            {
                int w = Convert.ToInt32(pixels[0]);
                int h = Convert.ToInt32(pixels[1]);
            }
            catch (Exception)
            {
                MessageBox.Show("Input Error!");
                return;
            }
            mainForm.changePixel(pixel);
        }

        /// <summary>
        /// The state is kept as the string "true" or "false" in btnRoll.Tag; each click flips it
        /// and swaps the image to match.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (btnRoll.Tag.ToString().Equals("true"))
            {
                btnRoll.Source = new BitmapImage(new System.Uri(@"\NetAnalysis;component\Images\MainWindow\分析软件-扩展键2.png", System.UriKind.Relative));
                btnRoll.Tag = "false";
            }
            else
            {
                btnRoll.Source = new BitmapImage(new System.Uri(@"\NetAnalysis;component\Images\MainWindow\分析软件-扩展键.png", System.UriKind.Relative));
                btnRoll.Tag = "true";
            }
        }

        private void btnAuto_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        #endregion 菜单

        /// <summary>
        /// Cached by ResizeWindow so the presentation source is looked up only once.
        /// </summary>
        private HwndSource _HwndSource;
        /// <summary>
        /// Repeats the constructor's layout sums, so the hosts follow every resize or maximise. The
        /// chart form itself is kept 20 pixels shorter than its host.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            windowsFormsHostDataTree.Width = 360;
            windowsFormsHostDataTree.Height = Convert.ToInt32(this.Height) - 30 - 30 - 40;
            windowsFormsHost1.Width = Convert.ToInt32(this.Width) - 360 - 20;
            windowsFormsHost1.Height = Convert.ToInt32(this.Height) - 30 - 30;
            mainForm.Width = Convert.ToInt32(this.Width) - 360 - 20;
            mainForm.Height = Convert.ToInt32(this.Height) - 30 - 30 - 20;
        }

        private void imageSwitchAnalysis_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }
        private void imageSwitchAnalysis_Click2(object sender, EventArgs e)
        {
        }

        private void btnSingleQuery_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string startTime = DateTime.Parse(tbStart.Text).ToString("yyyyMMdd");
                // The end date is moved one day forward, so the query end falls on the day after
                // the chosen end date. Both dates are passed as yyyyMMdd.
                string endTime = DateTime.Parse(tbEnd.Text).AddDays(1).ToString("yyyyMMdd");
                mainForm.set_query_time(startTime, endTime);
                // The waiting indicator stays up while selectData_btn_Click runs synchronously on
                // the UI thread. It is closed on success, in the catch and again in finally, which
                // is why closeLoad checks Waiting.proc first.
                startLoad();
                mainForm.selectData_btn_Click(null, null, dataTreeForm.treeView_datas);
                closeLoad();
            }
            catch (Exception)
            {
                closeLoad();
                System.Windows.MessageBox.Show("DateTime Format error!", "Info");
            }
            finally
            {
                closeLoad();
            }
        }
        private void startLoad()
        {
            Waiting.Start();
        }
        /// <summary>
        /// Quits the waiting indicator only while its process is set, so repeated calls after it
        /// has gone do nothing.
        /// </summary>
        private void closeLoad()
        {
            if (Waiting.proc != null)
            {
                Waiting.Quit();
            }
        }
        private void btnClean_Click(object sender, EventArgs e)
        {
            mainForm.cancelSelected_btn_Click(null, null);
        }

        /// <summary>
        /// Gives the analysis page the full work area and shows it, then hides this window, which
        /// keeps its state for the next switch.
        /// </summary>
        private void imageSwitchAnalysis_Click(object sender, RoutedEventArgs e)
        {
            mainAnalysis.Width=System.Windows.SystemParameters.WorkArea.Width;
            mainAnalysis.Height = System.Windows.SystemParameters.WorkArea.Height;
            mainAnalysis.Left = 0;
            mainAnalysis.Top = 0;
            mainAnalysis.Show();
            Hide();
        }

        /// <summary>
        /// Topmost is set after Show, so the help window appears above this full-screen window.
        /// </summary>
        private void MenuItemHelp_Click(object sender, RoutedEventArgs e)
        {
            Drawing_Help help = new Drawing_Help();
            help.Show();
            help.Topmost = true;
        }

        private void MenuItemAbout_Click(object sender, RoutedEventArgs e)
        {
            Drawing_About about = new Drawing_About();
            about.Show();
            about.Topmost = true;
        }

        /// <summary>
        /// After confirmation, drawing_flag is set to true before the analysis page is closed, and
        /// any exception from that close is swallowed. On cancel the flag is set to false and the
        /// close is stopped through e.Cancel.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (MessageBox.Show("Sure to exit?", "Info", MessageBoxButton.OKCancel) == MessageBoxResult.OK)//确认窗口关闭 
            {
                try
                {
                    mainAnalysis.drawing_flag = true;
                    mainAnalysis.Close();//退出程序 
                }
                catch
                {
                }
            }
            else//取消窗口关闭操作  
            {
                mainAnalysis.drawing_flag = false;
                e.Cancel = true;
            }

        }


    }
}
