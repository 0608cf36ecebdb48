/*
 * Shows a window of solar proton events. The constructor builds the table schema and calls
 * InitData, which runs BackgroundWork on a worker thread to fetch comma-separated records from
 * RemoteData.GetProton. The dispatcher then hands the records to WaitCompleted on the UI thread,
 * which fills dTableList, gives each row two colour brushes, binds the grid and enables download.
 * Date queries (InitData1) and radio-button sorts (Sorting) copy matching rows into a new table
 * and rebind the grid, leaving dTableList intact. The start and end fields let a later sort keep
 * the last date range.
 */
using System;
using Member1 = SerialPortSet.Member1;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Media;
using System.Collections.ObjectModel;
using Util;
using System.Windows.Threading;
using System.Windows;
using Remote;
using DataViewClient.UtilControl;
using System.Windows.Controls;
using System.Data;
using System.Windows.Input;


namespace NetAnalysis.Pages
{
    /// <summary>
    /// Interaction logic for SolarProtonEvents_Popup.xaml
    /// </summary>
    public partial class SolarProtonEvents_Popup : Window
    {
        /// <summary>
        /// Master table of every fetched record. It is cleared and refilled only by the background
        /// load, and filtered or sorted views are copies of it.
        /// </summary>
        private System.Data.DataTable dTableList;

        private ObservableCollection<Member1> members = new ObservableCollection<Member1>();

        string path1 = "/NetAnalysis;component/Images/yellow1.png";
        string path2 = "/NetAnalysis;component/Images/orange1.png";
        string path3 = "/NetAnalysis;component/Images/red.png";
        string path4 = "/NetAnalysis;component/Images/green.png";
        string path5 = "";

        /// <summary>
        /// Flare classes X1 through X10 are exact strings, filled in BackgroundWork, that select
        /// the orange row brush.
        /// </summary>
        List<string> xr1 = new List<string>();

        /// <summary>
        /// Flare classes M5 through M9 select the yellow row brush.
        /// </summary>
        List<string> xr2 = new List<string>();
        /// <summary>
        /// The start and end fields hold yyyyMMdd strings from the last date query and stay null
        /// until one runs, which tells Sorting whether to filter by date.
        /// </summary>
        private string start; 
        private string end; 

        public SolarProtonEvents_Popup()
        {
            InitializeComponent();
            btn_download.Click += new RoutedEventHandler(btn_download_Click);

            ra1.IsChecked = false;
            ra2.IsChecked = false;
            ra3.IsChecked = false;
            ra4.IsChecked = false;
            ra5.IsChecked = false;
            ra6.IsChecked = true;
            // The pickers only preset the query range, and the first load shows every record
            // whatever these dates are.
            Dp_Start.SelectedDate = DateTime.Now.AddYears(-3);
            Dp_End.SelectedDate = DateTime.Now;

            dTableList = new System.Data.DataTable();
            dTableList.Columns.Add("ID", typeof(string));
            dTableList.Columns.Add("Start", typeof(string));
            dTableList.Columns.Add("Max", typeof(string));
            dTableList.Columns.Add("Proton", typeof(string));
            dTableList.Columns.Add("CME", typeof(string));
            dTableList.Columns.Add("Flare", typeof(string));
            dTableList.Columns.Add("Xray", typeof(string));
            dTableList.Columns.Add("Location", typeof(string));
            dTableList.Columns.Add("Region", typeof(string));

            // These helper columns hold the two row brushes, the raw yyyyMMddHHmm start stamp, the
            // flare class split into letter and number, and the proton flux as a double so it
            // sorts numerically.
            dTableList.Columns.Add("imgkp1", typeof(string));
            dTableList.Columns.Add("imgkp2", typeof(string));
            dTableList.Columns.Add("time", typeof(string));
            dTableList.Columns.Add("xray1", typeof(string));
            dTableList.Columns.Add("xray2", typeof(string));
            dTableList.Columns.Add("Proton1", typeof(double));

            // The fetch runs asynchronously, so the constructor returns before the grid has data.
            InitData();

           
        }

        DataTable dDownTable = new DataTable();
        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_download_Click(object sender, RoutedEventArgs e)
        {
            // Writes whatever table the grid is bound to, so after a date query only the rows in
            // range are saved. Rows are taken from the table's row collection, not from its sorted
            // view.
            dDownTable = (DataTable)dg1.DataContext;
            if (dDownTable.Rows.Count > 0)
            {
                string pathdir = string.Empty;

                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.Filter = "TXT FIlE(*.txt)|*.txt";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;
                dialog.FileName = "SolarProtonEvents";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    pathdir = dialog.FileName;
                    StringBuilder line = new StringBuilder();
                    // The fixed header documents column positions that match the pad widths below.
                    line.Append(" # Prepared by Heliophysics Data Office\r\n# Please send comments and suggestions to webmaster@heliodata.example\r\n#\r\n# SPE Start: Column 1-17, time when SPE started (UT), and the format is \"YYYY-MM-DD HH:MM\".\r\n# Proton Flux Max Time: Column 26-42, time when the proton flux reached the peak during the SPE, and the format is \"YYYY-MM-DD HH:MM\".\r\n# Proton Flux Max: Column 50-54, peak value of the proton flux during the SPE.\r\n# Associated CME: Column 66-77, associated CME that may be possible cause of the SPE.\r\n# Flare Max Time: Column 82-98, Time when the X-ray flux reached the peak, and the format is \"YYYY-MM-DD HH:MM\". \r\n# Flare Max: Column 106-110, Flare class.\r\n# Location: Column 122-132, region location of the solar disk.\r\n# Region #: Column 138-142, region number by SWPC.\r\n\r\n");
                       

                    foreach (DataRow row in dDownTable.Rows)
                    {

                        // Pad widths 25, 24, 16, 16, 24, 16 and 16 put each field at the 1-based
                        // column the header gives. For example, Max starts at 25+1=26, Proton at
                        // 49+1=50, CME at 65+1=66, Flare at 81+1=82, Xray at 105+1=106, Location
                        // at 121+1=122 and Region at 137+1=138. A value longer than its width
                        // shifts every later column.
                        line.Append(row["Start"].ToString().PadRight(25));
                        line.Append(row["Max"].ToString().PadRight(24));
                        line.Append(row["Proton"].ToString().PadRight(16));
                        line.Append(row["CME"].ToString().PadRight(16));
                        line.Append(row["Flare"].ToString().PadRight(24));
                        line.Append(row["Xray"].ToString().PadRight(16));
                        line.Append(row["Location"].ToString().PadRight(16));
                        line.Append(row["Region"].ToString()+"\t");
                        line.Append("\r\n");
                    }
                    App.WriteFile(pathdir, line.ToString());


                }
            }
        }

        /// <summary>
        /// Returns an empty string when the value, trimmed, is exactly "None", and otherwise
        /// returns the original untrimmed value.
        /// </summary>
        private string ReplaceNone(string value)
        {
            string temp = value;
            if (value.Trim().Equals("None"))
            {
                temp = "";
            }
            return temp;
        }

        //冻死代码块，休眠线程不影响UI线程
        void BackgroundWork()
        {

            string[] data = null;

            // The lookup lists are rebuilt on every load, so repeated loads do not grow them.
            xr1.Clear();
            for (int i = 0; i < 10; i++)
            {
                xr1.Add("X" + (i + 1).ToString());
            }
            xr2.Clear();
            for (int i = 5; i < 10; i++)
            {
                xr2.Add("M" + i.ToString());
            }
            dTableList.Clear();
                  
            try
            {
                // On any exception the error message is shown and data stays null, so
                // WaitCompleted binds an empty table.
                data = RemoteData.GetProton();

            }
            catch (Exception)
            {
                MessageBox.Show("Time Out! Inquire again.");
            }

            // Rows and the grid are updated on the UI thread, so the fetched array is passed
            // through the dispatcher instead of being handled here.
            this.Dispatcher.BeginInvoke(new StopLoadDelegate(WaitCompleted), DispatcherPriority.Normal, new object[] { data });
        }
        /// <summary>
        /// Runs as the asynchronous callback once BackgroundWork returns. EndInvoke completes the
        /// delegate call and would rethrow any exception that BackgroundWork let escape.
        /// </summary>
        void BackWorkCompleting(IAsyncResult result)
        {
            //结束异步操作
            (result.AsyncState as LoadDelegate).EndInvoke(result);
            LoadDelegate load = result.AsyncState as LoadDelegate;
            //撤销完成后删除这个更新进度的方法  
            load -= new LoadDelegate(BackgroundWork);
            result = null;
        }
        void WaitCompleted(string[] array)
        {
 

            // Each record must have at least eight comma-separated fields, because fields 3
            // through 7 are read outside any try block.
            if (array != null)
            {
                for (int num = 0; num < array.Length; num++)
                {
                    string time1 = "";
                    string time2 = "";
                    string time3 = "";
                    string rate_X = "";
                    string prote_flux = "";
                    SolidColorBrush fill1;
                    SolidColorBrush fill2;
                    try
                    {
                        // The first field, such as "201703101200", becomes "2017-03-10 12:00". A
                        // short or "None" field makes Substring throw, and the empty catch leaves
                        // time1 as "".
                        time1 = array[num].Split(',')[0].ToString().Substring(0, 4) + "-" + array[num].Split(',')[0].ToString().Substring(4, 2) + "-" + array[num].Split(',')[0].ToString().Substring(6, 2) + " " + array[num].Split(',')[0].ToString().Substring(8, 2) + ":" + array[num].Split(',')[0].ToString().Substring(10, 2);
                    }
                    catch
                    { }
                    try
                    {
                        time2 = array[num].Split(',')[1].ToString().Substring(0, 4) + "-" + array[num].Split(',')[1].ToString().Substring(4, 2) + "-" + array[num].Split(',')[1].ToString().Substring(6, 2) + " " + array[num].Split(',')[1].ToString().Substring(8, 2) + ":" + array[num].Split(',')[1].ToString().Substring(10, 2);
                    }
                    catch
                    { }
                    try
                    {
                        time3 = array[num].Split(',')[2].ToString().Substring(0, 4) + "-" + array[num].Split(',')[2].ToString().Substring(4, 2) + "-" + array[num].Split(',')[2].ToString().Substring(6, 2) + " " + array[num].Split(',')[2].ToString().Substring(8, 2) + ":" + array[num].Split(',')[2].ToString().Substring(10, 2);
                    }
                    catch
                    { }
                         
                    // Field 3 is the flare class, such as "M5", and field 4 is the proton flux.
                    rate_X = array[num].Split(',')[3].ToString();
                    prote_flux = array[num].Split(',')[4].ToString();
                    double prote_flux1 = 0;
                    try
                    { 
                        // A flux that cannot be parsed, such as "None", stays 0 and so falls into
                        // the lowest colour band.
                        prote_flux1 = double.Parse(array[num].Split(',')[4].ToString());
                    }
                    catch
                    { }

                    // The flux bands are 10 up to 100 for yellow, 100 up to 1000 for orange, 1000
                    // and above for red, and anything under 10 for green. For example, 250.5 gives
                    // orange.
                    if (prote_flux1 >= 10 && prote_flux1 < 100)
                    {
                        fill1 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("250"), Byte.Parse("215"), Byte.Parse("0")));

                    }
                    else if (prote_flux1 >= 100 && prote_flux1 < 1000)
                    {
                        fill1 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("255"), Byte.Parse("128"), Byte.Parse("0")));

                    }
                    else if (prote_flux1 >= 1000)
                    {
                        fill1 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("220"), Byte.Parse("20"), Byte.Parse("60")));  //red 
                    }
                    else
                    {
                        fill1 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("50"), Byte.Parse("205"), Byte.Parse("50")));

                    }



                     
                     
                    // The flare-class brush is chosen by exact matches first. "X2" gives orange
                    // and "M7" gives yellow. Any other class containing "X", such as "X12", gives
                    // red. Any other class except "None", such as "C3" or "M2", gives green.
                    if (xr1.Contains(rate_X))
                    {

                        fill2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("255"), Byte.Parse("128"), Byte.Parse("0")));




                    }
                    else if (xr2.Contains(rate_X))
                    {
                        fill2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("250"), Byte.Parse("215"), Byte.Parse("0")));
                     

                    }
                    else if (rate_X.IndexOf("X") != -1)
                    {
                        fill2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("220"), Byte.Parse("20"), Byte.Parse("60")));
                   

                    }
                    else
                    {
                        if (rate_X != "None")
                        {
                            fill2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("50"), Byte.Parse("205"), Byte.Parse("50")));
                          

                        }
                        else
                        {
                            // Rows with no flare class alternate between two greys by record
                            // index, giving a striped look.
                            if (num % 2 == 0)
                            {
                                fill2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                            }
                            else
                            {
                                fill2 = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));


                            }
                        }
                    }

                    DataRow dt_row = dTableList.NewRow();
                    // The ID is 1-based and follows fetch order, not the later sort order.
                    dt_row["ID"] = (num+1).ToString();
                    dt_row["Start"] = time1.Replace("None", "");
                    dt_row["Max"] = time2.Replace("None", "");
                    dt_row["Proton"] = prote_flux.Replace("None", "");

                    // The CME, location and region fields are read as fields 5, 6 and 7, with
                    // "None" blanked.
                    dt_row["CME"] = array[num].Split(',')[5].Replace("None", "").ToString() ;
                    dt_row["Flare"] = time3.Replace("None", "");
                    dt_row["Xray"] = rate_X.Replace("None", ""); 

                    dt_row["Location"] = array[num].Split(',')[6].Replace("None", "").ToString();
                    dt_row["Region"] = array[num].Split(',')[7].Replace("None", "").ToString(); 


                    dt_row["imgkp1"] = fill1;
                    dt_row["imgkp2"] = fill2;
                    // The raw yyyyMMddHHmm stamp is fixed-width and all digits, so comparing it as
                    // a string gives chronological order for both the date filter and the time
                    // sort.
                    dt_row["time"] = array[num].Split(',')[0].ToString();
                    // The class is split so the letter and the number can be sorted as separate
                    // keys. "X2" gives "X" and "2". The class must have at least two characters,
                    // or Substring throws.
                    dt_row["xray1"] = array[num].Split(',')[3].Substring(0, 1).ToString();
                    dt_row["xray2"] = array[num].Split(',')[3].Substring(1, 1).ToString();
                    dt_row["Proton1"] = prote_flux1;
                    dTableList.Rows.Add(dt_row);

                }
            }
            // Binds the full table, replacing any filtered copy, but start and end keep the last
            // query range for later sorts.
            dg1.DataContext = dTableList;
            dg1.Items.Refresh();

            // Download is enabled once loading finishes, even when the fetch failed and the table
            // is empty.
            btn_download.IsEnabled = true;
        }

        private void InitData1(string dtstart,string dtend)
        {
            // The range is saved so a later Sorting call applies the same filter.
            start = dtstart; 
            end = dtend; 
            DataTable dtnew = new DataTable();
            // Clone copies only the schema, and rows are copied through ItemArray, so sorting the
            // copy's view leaves dTableList untouched.
            dtnew = dTableList.Clone();
            // The day bounds are widened to whole days: start "20210101" and end "20240101" select
            // stamps from "202101010000" to "202401012359".
            DataRow[] select = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
            foreach (DataRow s in select)
            {
                dtnew.Rows.Add(s.ItemArray);
            }
            dtnew.DefaultView.Sort = "time desc";
            dg1.DataContext = dtnew;
            dg1.Items.Refresh();
        }

        /// <summary>
        /// 数据初始化
        /// </summary>
        /// <param name="dtstart"></param>
        /// <param name="dtend"></param>
        private void InitData(string dtstart = null, string dtend = null)
        {
            LoadDelegate load = new LoadDelegate(BackgroundWork);
            // BackgroundWork runs on a thread-pool thread, and the delegate itself is passed as
            // the async state so the callback can call EndInvoke on it.
            load.BeginInvoke(new AsyncCallback(BackWorkCompleting), load);
        }

        /// <summary>
        /// 排序
        /// </summary>
        private void Sorting(string flag)
        {
            DataTable dtnew = new DataTable();
            // The flag must be at least one character long, or Substring throws.
            if (flag.Substring(0, 1) == "x")
            {
                members.Clear();
                if (flag.Substring(1) == "down")
                {


                    if (start == null || end == null)
                    {
                        dtnew = dTableList.Clone();
                        // An empty filter expression selects every row.
                        DataRow[] select = dTableList.Select("");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        // Both keys are compared as strings. Class letters sort X, M, C in
                        // descending order, and within one letter the single digit decides, so
                        // "X2" comes before "X1".
                        dtnew.DefaultView.Sort = "xray1 desc,xray2 desc";
                    }
                    else
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "xray1 desc,xray2 desc";
                    }

                }
                else
                {


                    if (start == null || end == null)
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "xray1 asc,xray2 asc";
                    }
                    else
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "xray1 asc,xray2 asc";
                    }


                }
                dg1.DataContext = dtnew;
                dg1.Items.Refresh();
            }
            else if (flag.Substring(0, 1) == "p")
            {
                members.Clear();
                if (flag.Substring(1) == "up")
                {
                    if (start == null || end == null)
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        // Proton1 is a double, so "1000" sorts above "250" here, unlike in the
                        // Proton text column.
                        dtnew.DefaultView.Sort = "Proton1 asc";
                    }
                    else
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "Proton1 asc";
                    }
                }
                else
                {
                    if (start == null || end == null)
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "Proton1 desc";
                    }
                    else
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "Proton1 desc";
                    }
                }
                dg1.DataContext = dtnew;
                dg1.Items.Refresh();
            }
            else
            {
                members.Clear();
                if (flag.Substring(1) == "down")
                {


                    if (start == null || end == null)
                    {
                        if (dTableList != null)
                        {
                            dtnew = dTableList.Clone();
                            DataRow[] select = dTableList.Select("");
                            foreach (DataRow s in select)
                            {
                                dtnew.Rows.Add(s.ItemArray);
                            }
                            dtnew.DefaultView.Sort = "time desc";
                        }
                    }
                    else
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "time desc";
                    }
                }
                else
                {


                    if (start == null || end == null)
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "time asc";
                    }
                    else
                    {
                        dtnew = dTableList.Clone();
                        DataRow[] select = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow s in select)
                        {
                            dtnew.Rows.Add(s.ItemArray);
                        }
                        dtnew.DefaultView.Sort = "time asc";
                    }
                }

                // When dTableList is null the grid keeps its previous binding.
                if (dTableList != null)
                {
                    dg1.DataContext = dtnew;
                    dg1.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// The radio button's Tag holds the sort flag, such as "xdown" or "pup", and must not be
        /// null.
        /// </summary>
        private void ra_Checked(object sender, RoutedEventArgs e)
        {
            if ((RadioButton)sender != null)
            {
                Sorting(((RadioButton)sender).Tag.ToString());
            }

        }

        private void dg1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (dg1.SelectedIndex != -1)
            {
            }
            else
            {
            }
        }

       
        /// <summary>
        /// 单天查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_CheckSe_Click(object sender, RoutedEventArgs e)
        {
            
                // Does nothing if either date picker is cleared, because SelectedDate is then null.
                if (!Dp_Start.SelectedDate.HasValue || !Dp_End.SelectedDate.HasValue) return;
                // The dates are formatted as yyyyMMdd to match the leading digits of the raw time
                // stamps.
                InitData1(Dp_Start.SelectedDate.Value.ToString("yyyyMMdd"), Dp_End.SelectedDate.Value.ToString("yyyyMMdd"));
            
        }

        private delegate void LoadDelegate();
        private delegate void StopLoadDelegate(string[] array);

        private System.Windows.Point MaxmumPos;
        private bool isMinmum = false;

        /// <summary>
        /// Hiding keeps this window instance and its loaded data, so it can be shown again without
        /// refetching.
        /// </summary>
        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Hide();
        }

        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }


        /// <summary>
        /// DragMove only works while the left button is down, and this check makes sure it is.
        /// </summary>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Records the window's starting top-left position once layout has placed it.
            MaxmumPos = new Point(this.Left, this.Top);
        }
    }
}
