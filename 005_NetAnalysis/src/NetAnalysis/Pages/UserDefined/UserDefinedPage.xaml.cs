using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using NetAnalysis.Common;

namespace NetAnalysis.Pages.UserDefined
{
    /// <summary>
    /// The start window. It loads the table index and the product list, opens one
    /// ChildWndTemplate per product from its menu, drives the active one (query by time, pixel
    /// size) through spControl, and opens the other pages and the drawing software.
    /// </summary>
    public partial class UserDefinedPage : Window
    {
        /// <summary>
        /// Set by DrawingSoftware_Popup when its own exit was confirmed, so closing this window
        /// does not ask again.
        /// </summary>
        public bool drawing_flag = false;
        /// <summary>
        /// The product window the time and pixel controls act on; null when none is active.
        /// </summary>
        public ChildWndTemplate cwtActiveWnd = null;

        /// <summary>Rows of NET_T_CHART_DATA_CONFIG, handed to every product window.</summary>
        private DataTable dataConfig = new DataTable();
        /// <summary>Open product windows by chart id.</summary>
        private Dictionary<int, ChildWndTemplate> openWnds = new Dictionary<int, ChildWndTemplate>();
        /// <summary>Counts the product windows made, so each remote image request is told apart.</summary>
        private int wndCount = 0;
        private DrawingSoftware_Popup drawingPopup = null;

        public UserDefinedPage()
        {
            InitializeComponent();
            this.Left = 0;
            this.Top = 0;
            this.Width = SystemParameters.WorkArea.Width;
            dpStart.SelectedDate = DateTime.Today.AddDays(-1);
            dpEnd.SelectedDate = DateTime.Today;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                App.LoadTableIndex();
                dataConfig = PlotChart.DbFactory.dbOperate.ExecuteDataTable("SELECT * FROM NET_T_CHART_DATA_CONFIG", null);
                // The data server lists the products as "chartid,chartname,mediatype".
                string[] products = Remote.RemoteData.GetParentDT() ?? new string[0];
                foreach (string product in products)
                {
                    string[] fields = product.Split(',');
                    // A product is shown when it has data configured for it.
                    if (fields.Length < 3 || dataConfig.Select("CHARTID=" + fields[0]).Length == 0)
                        continue;
                    MenuItem mi = new MenuItem() { Header = fields[1], Tag = fields };
                    mi.Click += new RoutedEventHandler(Product_Click);
                    miProducts.Items.Add(mi);
                }
            }
            catch (Exception ex)
            {
                tbMessage.Text = ex.Message;
            }
            ConnectMessageServer();
        }

        /// <summary>
        /// Connects App.m_tnClient to the message server named by the imserverip and imserverport
        /// settings, when they are set; its lines arrive in Receive.
        /// </summary>
        private void ConnectMessageServer()
        {
            string ip = App.GetValueFromConfig("imserverip");
            string port = App.GetValueFromConfig("imserverport");
            int nPort;
            if (string.IsNullOrEmpty(ip) || !int.TryParse(port, out nPort))
                return;
            App.m_tnClient = new IMSocket(ip, nPort);
            App.m_tnClient.AddObserver(this);
            if (!App.m_tnClient.Connect())
                tbMessage.Text = "Message server " + ip + ":" + port + " not reached.";
        }

        /// <summary>
        /// Called by IMSocket on its listener thread for each line; shown on the UI thread.
        /// </summary>
        public void Receive(string strMsg)
        {
            Dispatcher.BeginInvoke(new Action(() => { tbMessage.Text = strMsg; }));
        }

        private void Product_Click(object sender, RoutedEventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            string[] fields = mi.Tag as string[];
            int id = Convert.ToInt32(fields[0]);
            ChildWndTemplate cwt;
            if (openWnds.TryGetValue(id, out cwt))
            {
                cwt.Activate();
                return;
            }
            try
            {
                // The window reads its style from xml\<id>.xml in its constructor: the style stored
                // with the product, as ChartConfigPage and MediaConfigWindow save it.
                Directory.CreateDirectory(Environment.CurrentDirectory + "\\xml");
                File.WriteAllText(Environment.CurrentDirectory + "\\xml\\" + id + ".xml", PlotChart.DbFactory.dbOperate.ExecuteString(
                    "SELECT T.STYLEXML FROM net_t_chart_style T WHERE T.CHARTID=:CHARTID", new System.Data.OracleClient.OracleParameter("CHARTID", id)));
                // An empty rectangle gives the window its type's default place and size.
                cwt = new ChildWndTemplate(fields[1], id, fields[2], new Rect(0, 0, 0, 0), dataConfig, ++wndCount, mi, this);
            }
            catch (Exception ex)
            {
                tbMessage.Text = ex.Message;
                return;
            }
            cwt.Owner = this;
            cwt.Activated += new EventHandler(Cwt_Activated);
            cwt.Closed += new EventHandler(Cwt_Closed);
            openWnds[id] = cwt;
            cwt.Show();
        }

        private void Cwt_Activated(object sender, EventArgs e)
        {
            cwtActiveWnd = sender as ChildWndTemplate;
            spControl.IsEnabled = true;
        }

        private void Cwt_Closed(object sender, EventArgs e)
        {
            ChildWndTemplate cwt = sender as ChildWndTemplate;
            openWnds.Remove(cwt._id);
            if (cwtActiveWnd == cwt)
            {
                cwtActiveWnd = null;
                spControl.IsEnabled = false;
            }
        }

        /// <summary>
        /// Queries the active product from the start of the first day to 23:59 of the last.
        /// </summary>
        private void Query_Click(object sender, RoutedEventArgs e)
        {
            if (null == cwtActiveWnd)
                return;
            DateTime start = dpStart.SelectedDate ?? DateTime.Today.AddDays(-1);
            DateTime end = (dpEnd.SelectedDate ?? DateTime.Today).Date.AddHours(23).AddMinutes(59);
            cwtActiveWnd.QueryDataFromMainWindow(start.Date, end);
        }

        private void Pixel_Click(object sender, RoutedEventArgs e)
        {
            int nPixel;
            if (null != cwtActiveWnd && int.TryParse(tbPixel.Text.Trim(), out nPixel))
            {
                cwtActiveWnd.SetPixel(nPixel);
            }
        }

        private void SolarProtonEvents_Click(object sender, RoutedEventArgs e)
        {
            NavigationWindow nw = new NavigationWindow() { ShowsNavigationUI = false, Title = "Solar proton events" };
            nw.Content = new SolarProtonEvents();
            nw.Show();
        }

        private void SolarProtonEventsPopup_Click(object sender, RoutedEventArgs e)
        {
            new SolarProtonEvents_Popup().Show();
        }

        private void GeomagneticStormEventPopup_Click(object sender, RoutedEventArgs e)
        {
            new GeomagneticStormEvent_Popup().Show();
        }

        private void HighEnergyElectronEvent_Click(object sender, RoutedEventArgs e)
        {
            new HighEnergyElectronEvent().Show();
        }

        private void MonthlySolarCycleData_Click(object sender, RoutedEventArgs e)
        {
            new MonthlySolarCycleData().Show();
        }

        private void SolarAndGeomagneticData_Click(object sender, RoutedEventArgs e)
        {
            new SolarAndGeomagneticData().Show();
        }

        private void PchFactor_Click(object sender, RoutedEventArgs e)
        {
            new PchFactor().Show();
        }

        private void CoronalHoleAnalysis_Click(object sender, RoutedEventArgs e)
        {
            new CoronalHoleAnalysis().Show();
        }

        private void SpectrumView_Click(object sender, RoutedEventArgs e)
        {
            new SpectrumView().Show();
        }

        /// <summary>
        /// The drawing software replaces this window until it switches back.
        /// </summary>
        private void DrawingSoftware_Click(object sender, RoutedEventArgs e)
        {
            if (null == drawingPopup)
            {
                drawingPopup = new DrawingSoftware_Popup(this, this.ActualHeight, this.ActualWidth);
            }
            drawingPopup.Show();
            this.Hide();
        }

        /// <summary>
        /// Edits the active product when it is a chart, or starts a new chart.
        /// </summary>
        private void ChartConfigPage_Click(object sender, RoutedEventArgs e)
        {
            ChartConfigPage ccp = (null != cwtActiveWnd && cwtActiveWnd.strType == "chart") ? new ChartConfigPage(cwtActiveWnd._id.ToString()) : new ChartConfigPage();
            ccp.Show();
        }

        private void MediaConfigNew_Click(object sender, RoutedEventArgs e)
        {
            new MediaConfigWindow((sender as MenuItem).Tag.ToString()).Show();
        }

        /// <summary>
        /// Edits the active product: a chart in ChartConfigPage, the image types here.
        /// </summary>
        private void MediaConfigEdit_Click(object sender, RoutedEventArgs e)
        {
            if (null == cwtActiveWnd)
            {
                tbMessage.Text = "No active product.";
                return;
            }
            if (cwtActiveWnd.strType == "chart")
                new ChartConfigPage(cwtActiveWnd._id.ToString()).Show();
            else
                new MediaConfigWindow(cwtActiveWnd._id).Show();
        }

        private void ImagePlayerDemo_Click(object sender, RoutedEventArgs e)
        {
            new NetAnalysis.Demo.ImgPlayer.ImagePlayerDemo().Show();
        }

        private void NetHelp_Click(object sender, RoutedEventArgs e)
        {
            new NetHelp().Show();
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            new About().Show();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (!drawing_flag && MessageBox.Show("Sure to exit?", "Info", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
            {
                e.Cancel = true;
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            if (App.m_tnClient != null && App.m_tnClient.m_bConnected)
            {
                App.m_tnClient.CloseTelnet();
            }
            Application.Current.Shutdown();
        }
    }
}
