/*
 * Shows a WinForms PropertyWindow, borderless and hosted in windowsFormsHost1, inside a WPF
 * window. The constructor picks the title, panel size and apply handler from marker substrings in
 * propertyType. Each apply handler writes the edited properties back through the DrawChart passed
 * in. The window has no system border, so dragging goes through DragMove and resizing sends
 * WM_SYSCOMMAND to the window handle. InitData runs BackgroundWork on a pool thread and marshals
 * its result back to the UI thread.
 */
using System;
using Member1 = SerialPortSet.Member1;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using WpfControls;
using System.Windows.Media.Animation;
using Remote;
using ChartUtil;
using ChartUtil.UtilControl;
using NetAnalysis.Common;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace NetAnalysis.Pages
{
    public partial class PropertyWindowWPF : Window
    {
        ObservableCollection<Member1> memberDataList = new ObservableCollection<Member1>();
        /// <summary>
        /// Filled by BackgroundWork: xr1 with X1 to X10, xr2 with M5 to M9.
        /// </summary>
        List<string> xr1 = new List<string>();
        List<string> xr2 = new List<string>();
        /// <summary>
        /// LoadDelegate runs BackgroundWork asynchronously; StopLoadDelegate carries the fetched
        /// array back through the Dispatcher.
        /// </summary>
        private delegate void LoadDelegate();
        private delegate void StopLoadDelegate(string[] array);
        /// <summary>
        /// Set to the window's Left and Top once it has loaded.
        /// </summary>
        System.Windows.Point MaxmumPos;

        const int WM_SYSCOMMAND = 0x112;
        /// <summary>
        /// The hosted form; btnApply_Click forwards to it.
        /// </summary>
        DataViewClient.PropertyWindow pw = null;
        /// <summary>
        /// Cached by ResizeWindow, because the handle exists only once the window has been shown.
        /// </summary>
        private HwndSource _HwndSource;

        #region 窗体大小控制
        /// <summary>
        /// The values match the Win32 WMSZ_ edge codes that ResizeWindow adds to SC_SIZE. The names
        /// must match the resize elements' names with "Resize" removed.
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

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);


        /// <summary>
        /// Looked up by ResizePressed, so every ResizeDirection value needs an entry here or the
        /// indexer throws.
        /// </summary>
        private Dictionary<ResizeDirection, Cursor> cursors = new Dictionary<ResizeDirection, Cursor>()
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
        #endregion

        public PropertyWindowWPF(object sender, DrawChart fgchart, string propertyType, object extra = null)
        {
            
            InitializeComponent();
            // TopLevel must be false before the Form is used as a child control of the host.
            pw = new DataViewClient.PropertyWindow(propertyType, ref sender, extra);
            pw.TopLevel = false;
            pw.Dock = System.Windows.Forms.DockStyle.None;

            pw.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            windowsFormsHost1.Child = pw;

            // These checks are separate ifs, not else-ifs, so a type containing several markers
            // subscribes several handlers, and the last match sets the title and size.
            if (propertyType.Contains("序列"))
            {
                lableTitle.Content = "Series Properties Setting";
                // Captured by the handler so that the series colours are refreshed after its
                // properties are written as XML.
                var s = sender as System.Windows.Forms.DataVisualization.Charting.Series;

                pw.ApplyPropertiesEvent += (obj, ea) =>
                {
                    fgchart.SetSeriesPropertiesToXml(obj as string);
                    fgchart.SetSeriesColorInfo(s);
                };

                pw.base_panel.Width = 611;
                pw.base_panel.Height = 322;
                // The window adds 4 to the panel width and 96 to its height: 611 by 322 gives a
                // 615 by 418 window.
                this.Width = pw.base_panel.Width + 4;
                this.Height = pw.base_panel.Height + 96;
            }
            if (propertyType.Contains("区域"))
            {
                lableTitle.Content = "Area Properties Setting";
                var c = sender as System.Windows.Forms.DataVisualization.Charting.ChartArea;
                pw.ApplyPropertiesEvent += (obj, ea) =>
                {
                    // The payload type picks the overload. A string[] also reapplies the area's
                    // attachment from the XElement in its Tag; a dictionary only updates the XML.
                    if (typeof(string[]).Equals(obj.GetType()))
                    {
                        fgchart.SetAreaPropertiesToXml(c.Name, obj as string[]);

                        XElement aXE = c.Tag as XElement;
                        fgchart.SetChartAreaAttachment(c.Name, ref aXE, false);
                    }
                    else if (typeof(Dictionary<string, string>).Equals(obj.GetType()))
                    {
                        fgchart.SetAreaPropertiesToXml(c.Name, obj as Dictionary<string, string>);
                    }
                };
                pw.base_panel.Width = 613;
                pw.base_panel.Height = 261;
                this.Width = pw.base_panel.Width + 4;
                this.Height = pw.base_panel.Height + 96;
            }

            if(propertyType.Contains("文字"))
            {
                lableTitle.Content = "Text Properties Setting";
                // The sender is cast to RotateLabel each time apply fires, so the label's Info is
                // read at apply time, not at construction.
                pw.ApplyPropertiesEvent += (obj, ea) => fgchart.SetLettersSameProperties((sender as RotateLabel).Info);
                pw.base_panel.Width = 481;
                pw.base_panel.Height = 313;
                this.Width = pw.base_panel.Width + 4;
                this.Height = pw.base_panel.Height + 96;
            }
        }

        /// <summary>
        /// Maps "None", even with surrounding whitespace, to an empty string: " None " becomes "",
        /// while "none" stays unchanged because the comparison is case-sensitive.
        /// </summary>
        private string ReplaceNone(string value)
        {
            string retValue = value;
            if (value.Trim().Equals("None"))
                retValue = "";
            return retValue;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, so the check avoids its exception on
            // other buttons.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void Window_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void imageSwitchAnalysis_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void imageSwitchAnalysis_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }


        /// <summary>
        /// Runs on a pool thread. On a failed fetch, array stays null after the message box, and
        /// WaitCompleted is still posted with that null.
        /// </summary>
        private void BackgroundWork()
        {
            string[] array = null;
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
                array = RemoteData.GetProton();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Time Out! Inquire again.", "Info");
            }

            this.Dispatcher.BeginInvoke(new StopLoadDelegate(WaitCompleted), System.Windows.Threading.DispatcherPriority.Normal, new object[] { array });
        }

        private void BackWorkCompleting(IAsyncResult result)
        {
            (result.AsyncState as LoadDelegate).EndInvoke(result);

            LoadDelegate ld = result.AsyncState as LoadDelegate;
            ld -= BackgroundWork;
            result = null;
        }

        private void WaitCompleted(string[] array)
        {
        }

        private void InitData1(string dtstart, string dtend)
        {
        }


        /// <summary>
        /// The arguments are not used. ld is passed as the state so that BackWorkCompleting can
        /// reach it for EndInvoke.
        /// </summary>
        private void InitData(string dtstart = null, string dtend = null)
        {
            LoadDelegate ld = new LoadDelegate(BackgroundWork);

            ld.BeginInvoke(BackWorkCompleting, ld);
        }

        private void Sorting(string flag)
        {
        }

        private void ra_Checked(object sender, RoutedEventArgs e)
        {
            if ((sender as RadioButton) != null)
            {
                // The button's Tag must be set, or ToString throws on null.
                Sorting((sender as RadioButton).Tag.ToString());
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

        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hides the window instead of closing it, so the instance and its hosted form stay
            // alive and can be shown again.
            this.Hide();
        }

        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            MaxmumPos = new System.Windows.Point(Left, Top);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        #region 窗体动态大小调整
        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            // While the button is held, the cursor is left alone so a resize cursor stays during
            // the drag. Otherwise it resets unless the pointer is over an element whose name
            // contains "Resize".
            if (Mouse.LeftButton != MouseButtonState.Pressed)
            {
                var element = e.OriginalSource as FrameworkElement;
                if (element != null && !element.Name.Contains("Resize"))
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void ResizePressed(object sender, MouseEventArgs e)
        {
            var element = sender as FrameworkElement;
            // For example "ResizeTopLeft" becomes "TopLeft", which parses to TopLeft. A name that
            // does not match an enum member makes Enum.Parse throw.
            ResizeDirection direction = (ResizeDirection)Enum.Parse(typeof(ResizeDirection), element.Name.Replace("Resize", ""));
            this.Cursor = cursors[direction];

            if (e.LeftButton == MouseButtonState.Pressed)
                ResizeWindow(direction);
        }

        private void ResizeWindow(ResizeDirection direction)
        {
            if (_HwndSource == null)
                _HwndSource = PresentationSource.FromVisual(this) as HwndSource;
            // 61440 is SC_SIZE; adding the direction selects the edge, for example TopLeft sends
            // 61444 and Windows then runs its own sizing loop.
            SendMessage(_HwndSource.Handle, WM_SYSCOMMAND, (IntPtr)(61440 + (int)direction), IntPtr.Zero);
        }

        #endregion

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            // Calls the hosted form's apply handler directly, with null sender and arguments, so
            // it behaves like that form's own apply button.
            pw.btn_apply_Click(null,null);
        }
    }
}
