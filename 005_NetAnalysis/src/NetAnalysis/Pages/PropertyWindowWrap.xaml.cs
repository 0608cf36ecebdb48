/*
 * Hosts a WinForms property editor inside a borderless WPF window that is owned by the window
 * containing a given placement target. The constructor hooks the owner's moves and the target's
 * resizes, shows this window now or once the owner becomes visible, and then embeds the property
 * form in the WindowsFormsHost. Closing this window also closes its owner, while the close button
 * only hides it. Dragging uses DragMove. Edge resizing sends a system size command to the native
 * handle captured in Window_Loaded. InitData runs BackgroundWork asynchronously, which fetches
 * remote data and posts the result back to WaitCompleted on the UI thread.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Media3D;

using Member1 = SerialPortSet.Member1;

using System.Windows.Threading;
using System.Drawing;
using System.Management;
using System.Windows.Forms.DataVisualization.Charting;
using ChartUtil;
using System.Windows.Forms;
using DataViewClient;
using Remote;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// PropertyWindowWrap.xaml 的交互逻辑
    /// </summary>
    public partial class PropertyWindowWrap : System.Windows.Window
    {
         ObservableCollection<Member1> members = new ObservableCollection<Member1>();
        /// <summary>
        /// BackgroundWork refills this with the labels "X1" to "X10" on each load.
        /// </summary>
        List<String> xr1 = new List<string>();
        /// <summary>
        /// BackgroundWork refills this with the labels "M5" to "M9" on each load.
        /// </summary>
        List<String> xr2 = new List<string>();

        DataViewClient.MainForm mainForm = null;

        /// <summary>
        /// The element this window is attached to; its SizeChanged event and its window's
        /// LocationChanged event both lead to OnSizeLocationChanged.
        /// </summary>
        System.Windows.FrameworkElement _placementTarget;

        public PropertyWindowWrap(System.Windows.FrameworkElement placementTarget, Object sender, ChartUtil.DrawChart fgchart,string propertyType)
        {
            InitializeComponent();

            //Keep reference to placement target
            _placementTarget = placementTarget;

            //Get the owner window
            var owner = System.Windows.Window.GetWindow(placementTarget);

            //Track changes
            owner.LocationChanged += (sender1, e1) => OnSizeLocationChanged();
            _placementTarget.SizeChanged += (sender1, e1) => OnSizeLocationChanged();

            //Set its visibility
            if (owner.IsVisible)
            {
                // Owner is set before Show so the window opens as an owned window of the target's
                // window.
                Owner = owner;
                Show();
            }
            else
            {
                //Wait until it loads.
                owner.IsVisibleChanged += (sender1, e1) =>
                {
                    // This handler is never unsubscribed, so each time the owner becomes visible
                    // again it reassigns Owner and calls Show.
                    if (owner.IsVisible)
                    {
                        Owner = owner;
                        Show();
                    }
                };
            }
            DataViewClient.PropertyWindow propertyWindow = new DataViewClient.PropertyWindow(propertyType, ref sender, null);
            // A form must stop being top-level before it can be added as a child control; a
            // top-level form cannot be placed inside the host.
            propertyWindow.TopLevel = false;
            propertyWindow.Dock = DockStyle.Fill;
            propertyWindow.FormBorderStyle = FormBorderStyle.None;
            // The host takes the form as its child only after it has been made borderless and set
            // to fill, so it renders as plain embedded content.
            this.windowsFormsHost1.Child = propertyWindow;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The base call runs first so that any Closing handler can still set Cancel before the
            // owner is touched.
            base.OnClosing(e);

            // When this window is closed, close the owner too.
            if (!e.Cancel)
                Dispatcher.BeginInvoke(new Action(() => { Owner.Close(); }), new object[] { });
        }

        private void OnSizeLocationChanged()
        {
        }

        #region 闭合

        /// <summary>
        /// Only a value equal to "None" after trimming becomes an empty string; anything else comes
        /// back untrimmed, so " abc " stays " abc ". A null value throws at Trim.
        /// </summary>
        private string ReplaceNone(string value)
        {
            string str = value;
            if (value.Trim().Equals("None"))
            {
                str = "";
            }
            return str;
        }
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove runs until the button is released, so the cursor is reset to Arrow only
                // after the drag ends.
                DragMove();
                Cursor = Cursors.Arrow;
            }
        }

        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void imageSwitchAnalysis_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }

        private void imageSwitchAnalysis_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        #endregion

        #region 载入

        //加载数据
        private delegate void LoadDelegate();
        /// <summary>
        /// Runs off the UI thread through the LoadDelegate started in InitData. If GetProton fails,
        /// a message box is shown, rf stays null, and the null is still posted to WaitCompleted, so
        /// completion runs whether or not the fetch succeeded.
        /// </summary>
        private void BackgroundWork()
        {
            string[] rf = null;
            xr1.Clear();
            for (int i = 0; i < 10; i++)
            {
                xr1.Add("X" + (i + 1));
            }
            xr2.Clear();
            for (int i = 5; i < 10; i++)
            {
                xr2.Add("M" + i);
            }
            try
            {
                rf = RemoteData.GetProton();
            }
            catch (System.Exception e)
            {
                System.Windows.MessageBox.Show("Time Out! Inquire again.", "Info");
            }
            // rf is wrapped in its own object array so that the dispatcher passes it as the single
            // string[] argument; if rf were passed directly, its elements would be spread out as
            // separate arguments.
            this.Dispatcher.BeginInvoke(new StopLoadDelegate(WaitCompleted), DispatcherPriority.Normal, new Object[] { rf });
        }

        private void BackWorkCompleting(IAsyncResult result)
        {
            (result.AsyncState as LoadDelegate).EndInvoke(result);
            LoadDelegate loadDelegate = result.AsyncState as LoadDelegate;
            loadDelegate -= BackgroundWork;
            result = null;
        }
        

        /// <summary>
        /// Its signature matches WaitCompleted, which receives the remote result on the UI thread.
        /// </summary>
        private delegate void StopLoadDelegate(string[] array);
        private void WaitCompleted(string[] array)
        {
        }
        #endregion

        #region 各种加载
       
          
        private void InitData1(string dtstart, string dtend)
        {
        }

        //默认日期界限
        private void InitData(string dtstart = null, string dtend = null)
        {
            // Both date arguments are ignored. The call returns at once, and the work finishes
            // later through BackWorkCompleting.
            LoadDelegate d = new LoadDelegate(BackgroundWork);
            d.BeginInvoke(new AsyncCallback(BackWorkCompleting), d);
        }
        #endregion

        #region 排序
        private void Sorting(string flag)
        {
        }
        #endregion

        private void ra_Checked(object sender, RoutedEventArgs e)
        {
            if (sender is System.Windows.Controls.RadioButton)
            {
                // The button's Tag must be non-null; its text becomes the sort flag.
                Sorting(((System.Windows.Controls.RadioButton)sender).Tag.ToString());
            }
        }

        private void dg1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {

        }

        private void BT_Insert_Click(object sender, RoutedEventArgs e)
        {
        }

        private void Bt_CheckSe_Click(object sender, RoutedEventArgs e)
        {
        }
        //关闭窗体
        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hide rather than Close, so OnClosing does not run, the owner stays open and this
            // window can be shown again.
            Hide();
        }

        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Hand;
        }

        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            Cursor = Cursors.Arrow;
        }
        
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        System.Windows.Point MaxmumPos;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MaxmumPos = new System.Windows.Point(this.Left, this.Top);
            // The native handle exists only once the window is loaded; ResizeWindow depends on
            // this source being set here.
            _HwndSource = PresentationSource.FromVisual(this) as HwndSource;
        }

        private void btnClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (System.Windows.MessageBox.Show("Sure to close?", "Info", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                // Close goes through OnClosing, which also closes the owner.
                this.Close();
            }
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // While a button is held, a drag or resize is in progress, so the cursor is left
            // unchanged.
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;

            FrameworkElement ele = e.OriginalSource as FrameworkElement;
            if (ele != null)
            {
                // Elements whose names contain "Resize" keep the resize cursor that ResizePressed
                // set on them.
                if (!ele.Name.Contains("Resize"))
                    Cursor = Cursors.Arrow;
            }
        }

        #region 可拉伸窗口

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        const int WM_SYSCOMMAND = 0x112;
        HwndSource _HwndSource;

        /// <summary>
        /// These values are added to 61440 (SC_SIZE) in ResizeWindow to choose which edge the
        /// system resizes; BottomRight gives 61440 + 8 = 61448.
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
        Dictionary<ResizeDirection, Cursor> cursors = new Dictionary<ResizeDirection, Cursor>
        {
            {ResizeDirection.Top,Cursors.SizeNS},
            {ResizeDirection.Bottom,Cursors.SizeNS},
            {ResizeDirection.Left,Cursors.SizeWE},
            {ResizeDirection.Right,Cursors.SizeWE},
            {ResizeDirection.TopLeft,Cursors.SizeNWSE},
            {ResizeDirection.BottomRight,Cursors.SizeNWSE},
            {ResizeDirection.TopRight,Cursors.SizeNESW},
            {ResizeDirection.BottomLeft,Cursors.SizeNESW}
            
        };
        private void ResizePressed(object sender, MouseEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            // The sender's name minus "Resize" must be exactly a member name, so "ResizeTopLeft"
            // gives TopLeft; any other name makes Enum.Parse throw.
            ResizeDirection direction = (ResizeDirection)Enum.Parse(typeof(ResizeDirection),
                                                fe.Name.Replace("Resize", ""));

            // The cursor is updated on every move over an edge, but resizing starts only while the
            // left button is down.
            this.Cursor = cursors[direction];

            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                ResizeWindow(direction);
        }

        private void ResizeWindow(ResizeDirection direction)
        {
            // The system runs its own sizing loop from this command until the mouse is released.
            SendMessage(_HwndSource.Handle, WM_SYSCOMMAND, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
        }

        #endregion

        private void btnClean_Click(object sender, EventArgs e)
        {
            mainForm.cancelSelected_btn_Click(null, null);
        }
        
    }
}
