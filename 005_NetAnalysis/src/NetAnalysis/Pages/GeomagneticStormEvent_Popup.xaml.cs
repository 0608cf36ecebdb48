/*
 * Shows a window that fetches geomagnetic storm days for a chosen date range from
 * Remote.RemoteData.GetKp, lists them in the dg1 grid and can save them as a fixed-width text
 * file. InitData records the range, checks ra4 and starts BackgroundWork on a worker thread
 * through an asynchronous delegate call. BackgroundWork posts the returned comma-separated lines
 * back to the UI thread, where WaitCompleted rebuilds the shared dTableList with a background
 * brush for each Kp cell. Sorting then copies dTableList into a new table ordered by date or by
 * Ap, as chosen by the radio buttons' Tag, and makes that copy the grid's DataContext. The
 * download button writes out whatever table the grid currently holds.
 */
using CookComputing.XmlRpc;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// GeomagneticStormEvent_Popup.xaml 的交互逻辑
    /// </summary>
    public partial class GeomagneticStormEvent_Popup : Window
    {
        /// <summary>
        /// Resource paths inside the NetAnalysis assembly, turned into the BitmapImages p1 to p3 in
        /// the constructor; path4 feeds p4 the same way.
        /// </summary>
        string path1 = "/NetAnalysis;component/Images/yellow1.png";
        string path2 = "/NetAnalysis;component/Images/orange1.png";
        string path3 = "/NetAnalysis;component/Images/red.png";
        string path4 = "";
        private DateTime Start;
        System.Windows.Media.Imaging.BitmapImage p1, p2, p3, p4;
        /// <summary>
        /// Range of the last query as yyyyMMdd strings, set by InitData and read by Sorting, which
        /// takes its copy-all-rows branch only when both are non-null.
        /// </summary>
        string start;
        string end;
           /// <summary>
           /// Working table filled by WaitCompleted and read by Sorting; the grid is never bound to
           /// it, only to copies made from it.
           /// </summary>
           DataTable dTableList;  
        public  GeomagneticStormEvent_Popup()
        {
            InitializeComponent();
           // The download handler is wired here in code, while the other handlers in this class
           // are referenced by name only.
           this.btn_download.Click += new RoutedEventHandler(btn_download_Click);

            // The default range is the three years up to now; both pickers are set before the
            // InitData call below reads SelectedDate.Value, so neither is null there.
            this.Dp_Start.SelectedDate = DateTime.Now.AddYears(-3);
            this.Dp_End.SelectedDate = DateTime.Now;
            this.p1 = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(path1, UriKind.Relative));
            this.p2 = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(path2, UriKind.Relative));
            this.p3 = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(path3, UriKind.Relative));
            this.p4 = new System.Windows.Media.Imaging.BitmapImage(new System.Uri(path4, UriKind.Relative));
            // One text column per displayed value plus one brush per Kp cell, so each grid cell
            // can bind its background to the matching BGColorKpN; Ap is stored as text too, which
            // is why numeric Ap ordering needs the LINQ helpers below.
            this.dTableList = new DataTable();
            dTableList.Columns.Add("ID", typeof(string));
            dTableList.Columns.Add("Date", typeof(string));
            dTableList.Columns.Add("Ap", typeof(string));
            dTableList.Columns.Add("imgkp", typeof(System.Windows.Media.Imaging.BitmapImage));
            dTableList.Columns.Add("Kp1", typeof(string));
            dTableList.Columns.Add("Kp2", typeof(string));
            dTableList.Columns.Add("Kp3", typeof(string));
            dTableList.Columns.Add("Kp4", typeof(string));
            dTableList.Columns.Add("Kp5", typeof(string));
            dTableList.Columns.Add("Kp6", typeof(string));
            dTableList.Columns.Add("Kp7", typeof(string));
            dTableList.Columns.Add("Kp8", typeof(string));
            dTableList.Columns.Add("BGColorKp1", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp2", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp3", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp4", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp5", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp6", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp7", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp8", typeof(System.Windows.Media.SolidColorBrush));
            // Starts the first query at once, with both dates formatted as eight-digit
            // year-month-day strings.
            this.InitData(Dp_Start.SelectedDate.Value.ToString("yyyyMMdd"), Dp_End.SelectedDate.Value.ToString("yyyyMMdd"));
        }

        private DataTable GetDataTableOrder(DataTable dt)
        {
            var query = from row in dt.AsEnumerable() orderby (row["Ap"].ToString() == "" ? -1 : Convert.ToDouble(row["Ap"])) descending select row;
            // CopyToDataTable throws on an empty sequence, so an empty table is returned
            // unchanged; otherwise the result is a new table whose Rows follow the LINQ order.
            dt = query.Any() ? query.CopyToDataTable() : dt;
            return dt;
        }
        /// <summary>
        /// Mirror of GetDataTableOrder with smallest first, so rows with empty Ap (counted as -1)
        /// come first.
        /// </summary>
        private  DataTable GetDataTableOrderAsc(DataTable dt)
        {
            var query = from row in dt.AsEnumerable() orderby (row["Ap"].ToString() == "" ? -1 : Convert.ToDouble(row["Ap"])) ascending select row;
            dt = query.Any() ? query.CopyToDataTable() : dt;
            return dt;
        }

        /// <summary>
        /// Holds the table last taken from the grid by the download handler.
        /// </summary>
        private DataTable dDownTable = new DataTable();
        void btn_download_Click(object sender, RoutedEventArgs e)
        {
            // Takes the table the grid is bound to, which is the latest copy made by Sorting, so
            // the file contains only the rows currently loaded.
            dDownTable = (DataTable)this.dg1.DataContext;
            // With no rows, no dialog opens and nothing is written.
            if (dDownTable.Rows.Count > 0)
            {
                string savepath = string.Empty;
                System.Windows.Forms.SaveFileDialog pSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
                pSaveFileDialog.Filter = "TXT FIlE(*.txt)|*.txt";
                pSaveFileDialog.FilterIndex = 2;
                pSaveFileDialog.RestoreDirectory = true;
                pSaveFileDialog.FileName = "GeomagneticStorm";
                if (pSaveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    savepath = pSaveFileDialog.FileName;
                    StringBuilder sb = new StringBuilder();
                    // Fixed header describing the column layout that the padding in the loop below
                    // produces.
                    sb.Append(@"# Prepared by Heliophysics Forecast Bureau
# Please send comments and suggestions to webmaster@heliobureau.example
#
# Date: Column 1-11, date when geomagnetic storm occurred, and the format is ""YYYY-MM-DD"".
# Ap: Column 18-21, Daily Ap index of the day when geomagnetic storm occurred distributed by GFZ.
# Kp: Column 26-84, 3-Hour Kp index of the day when geomagnetic storm occurred, 8 values arrayed in chronological sequence from left to right, distributed by GFZ.

");
                    // Walks Rows rather than DefaultView: a Date sort lives only on the view and
                    // does not change the file order, while an Ap sort rebuilt the table and does.
                    foreach (DataRow drow in this.dDownTable.Rows)
                    {
                        // Padding the date to 17 characters puts Ap at column 18, and padding Ap
                        // to 8 puts the first Kp at column 26, as the header states; PadRight
                        // never truncates, so a longer value shifts every column after it.
                        sb.Append(drow["Date"] .ToString().PadRight(17));
                        sb.Append(drow["Ap"].ToString().PadRight(8));
                        sb.Append(drow["Kp1"].ToString().PadRight(8));
                        sb.Append(drow["Kp2"].ToString().PadRight(8));
                        sb.Append(drow["Kp3"].ToString().PadRight(8));
                        sb.Append(drow["Kp4"].ToString().PadRight(8));
                        sb.Append(drow["Kp5"].ToString().PadRight(8));
                        sb.Append(drow["Kp6"].ToString().PadRight(8));
                        sb.Append(drow["Kp7"].ToString().PadRight(8));
                        sb.Append(drow["Kp8"].ToString().PadRight(8));


                        // Each record ends with a CR LF pair.
                        sb.Append("\r\n");
                    }
                    // The whole text, header included, is built in memory and handed to
                    // App.WriteFile with the chosen path in one call.
                    App.WriteFile(savepath, sb.ToString());
                }
            }
        }

        /// <summary>
        /// LoadDelegate carries the query onto a worker thread; StopLoadDelegate carries its result
        /// back to the UI thread through the Dispatcher.
        /// </summary>
        delegate void LoadDelegate(string start, string end);
        delegate void StopLoadDelegate(string[] array);
        /// <summary>
        /// Runs on a thread-pool thread. Any exception from GetKp, not only a timeout, shows the
        /// same message and leaves array null.
        /// </summary>
        private void BackgroundWork(string start, string end)
        {
            string[] array = null;
            try
            {
                array = Remote.RemoteData.GetKp(start, end);
            }
            catch (Exception)
            {
                MessageBox.Show("Time Out! Inquire again.");
            }
            // Posts in every case, failure included, so WaitCompleted runs on the UI thread, where
            // the table, grid and buttons can be touched; a null array tells it there is no new
            // data.
            this.Dispatcher.BeginInvoke(new StopLoadDelegate(WaitCompleted), System.Windows.Threading.DispatcherPriority.Normal, new object[] { array });
        }
        /// <summary>
        /// Completion callback given to BeginInvoke in InitData. AsyncState is the LoadDelegate
        /// itself, and EndInvoke finishes the asynchronous call, rethrowing anything that escaped
        /// BackgroundWork.
        /// </summary>
        private void BackWorkCompleting(IAsyncResult result)
        {
            (result.AsyncState as LoadDelegate).EndInvoke(result);
            var test = result.AsyncState as LoadDelegate;
            test -= BackgroundWork;
            result = null;
        }
        private void WaitCompleted(string[] array)
        {
            // 用获取的数据 对界面的内容进行更新
            if (array != null)
            {
                // The table is cleared only when new data arrived; after a failed query the
                // previous rows stay and are sorted again below.
                this.dTableList.Clear();
                int num = 0;
                // Maps the color code of each Kp cell ("y", "o", "r") to its background brush.
                // Example: code "o" gives the brush built from 255, 255, 128, 0.
                Hashtable ht = new Hashtable();
                ht.Add("y", new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("250"), Byte.Parse("215"), Byte.Parse("0"))));
                ht.Add("o", new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("255"), Byte.Parse("128"), Byte.Parse("0"))));
                ht.Add("r", System.Windows.Media.Brushes.Red);
                ht.Add("null", new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242"))));

                Hashtable statu = new Hashtable();
                statu.Add("o", p2);
                statu.Add("r", p3);
                statu.Add("y", p1);
                statu.Add("null", p4);
                // Each line must have at least 19 comma-separated fields or the indexing below
                // throws: field 0 is the date, 1 to 8 the eight Kp values, 10 to 17 a color code
                // per Kp value, and 18 the Ap value, with -1 for none.
                for (int i = 0; i < array.Length; i++)
                {
                    
                    DataRow newRow = dTableList.NewRow();
                    // ID is a 1-based running number in server order, not part of the server data.
                    newRow["ID"] = (num + 1).ToString();
                    newRow["Date"] = array[i].Split(',')[0].ToString();
                    // A -1 Ap becomes empty text, shown blank and sorted as -1 by the LINQ
                    // helpers.
                    newRow["Ap"] = array[i].Split(',')[18].ToString() != "-1" ? array[i].Split(',')[18].ToString() : "";
                    newRow["Kp1"] = array[i].Split(',')[1].ToString();
                    newRow["Kp2"] = array[i].Split(',')[2].ToString();
                    newRow["Kp3"] = array[i].Split(',')[3].ToString();
                    newRow["Kp4"] = array[i].Split(',')[4].ToString();

                    newRow["Kp5"] = array[i].Split(',')[5].ToString();
                    newRow["Kp6"] = array[i].Split(',')[6].ToString();
                    newRow["Kp7"] = array[i].Split(',')[7].ToString();
                    newRow["Kp8"] = array[i].Split(',')[8].ToString();

                    // For a "null" code, even rows get the 231 gray and odd rows the 242 gray,
                    // striping the grid; any other code gets the same ht brush on either row. A
                    // code missing from ht reads back as null from the Hashtable, so that cell
                    // gets no brush.
                    if (num % 2 == 0)
                    {
                        if("null".Equals(array[i].Split(',')[10].ToString()))
                        {
                            newRow["BGColorKp1"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp1"] = (SolidColorBrush)ht[array[i].Split(',')[10].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[11].ToString()))
                        {
                            newRow["BGColorKp2"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp2"] = (SolidColorBrush)ht[array[i].Split(',')[11].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[12].ToString()))
                        {
                            newRow["BGColorKp3"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp3"] = (SolidColorBrush)ht[array[i].Split(',')[12].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[13].ToString()))
                        {
                            newRow["BGColorKp4"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp4"] = (SolidColorBrush)ht[array[i].Split(',')[13].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[14].ToString()))
                        {
                            newRow["BGColorKp5"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp5"] = (SolidColorBrush)ht[array[i].Split(',')[14].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[15].ToString()))
                        {
                            newRow["BGColorKp6"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp6"] = (SolidColorBrush)ht[array[i].Split(',')[15].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[16].ToString()))
                        {
                            newRow["BGColorKp7"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp7"] = (SolidColorBrush)ht[array[i].Split(',')[16].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[17].ToString()))
                        {
                            newRow["BGColorKp8"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("231"), Byte.Parse("231"), Byte.Parse("231")));
                        }
                        else
                        {
                            newRow["BGColorKp8"] = (SolidColorBrush)ht[array[i].Split(',')[17].ToString()];
                        }

                    }
                    else
                    {
                    // Odd rows: same code lookup as above, with only the "null" gray changed.
                    if("null".Equals(array[i].Split(',')[10].ToString()))
                        {
                            newRow["BGColorKp1"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp1"] = (SolidColorBrush)ht[array[i].Split(',')[10].ToString()];                        
                        }
                        if ("null".Equals(array[i].Split(',')[11].ToString()))
                        {
                            newRow["BGColorKp2"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp2"] = (SolidColorBrush)ht[array[i].Split(',')[11].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[12].ToString()))
                        {
                            newRow["BGColorKp3"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp3"] = (SolidColorBrush)ht[array[i].Split(',')[12].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[13].ToString()))
                        {
                            newRow["BGColorKp4"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp4"] = (SolidColorBrush)ht[array[i].Split(',')[13].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[14].ToString()))
                        {
                            newRow["BGColorKp5"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp5"] = (SolidColorBrush)ht[array[i].Split(',')[14].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[15].ToString()))
                        {
                            newRow["BGColorKp6"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp6"] = (SolidColorBrush)ht[array[i].Split(',')[15].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[16].ToString()))
                        {
                            newRow["BGColorKp7"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp7"] = (SolidColorBrush)ht[array[i].Split(',')[16].ToString()];
                        }
                        if ("null".Equals(array[i].Split(',')[17].ToString()))
                        {
                            newRow["BGColorKp8"] = new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("242"), Byte.Parse("242"), Byte.Parse("242")));
                        }
                        else
                        {
                            newRow["BGColorKp8"] = (SolidColorBrush)ht[array[i].Split(',')[17].ToString()];
                        }

                    }
                    this.dTableList.Rows.Add(newRow);
                    // num counts the rows added and drives both ID and the row striping.
                    num++;
                }
            }
            // Shows the rows in the order of the checked radio button (InitData checks ra4).
            this.Sorting(new[] { ra1, ra2, ra3, ra4 }.First(r => r.IsChecked == true).Tag.ToString());
            // Enabled after every completed query, including one that failed.
            this.btn_download.IsEnabled = true;
        }
        /// <summary>
        /// Resets the sort choice and starts the remote query without waiting for it. Checking ra4
        /// fires ra_Checked at once, which sorts whatever dTableList holds (for the range already
        /// set) before the new data arrives. Setting it when ra4 is already checked raises no event.
        /// </summary>
        private void InitData(string dtstart = null, string dtend = null)
        {
            // The range is stored before the radio buttons change, because checking ra4 can raise
            // ra_Checked, which runs Sorting against these fields.
            start = dtstart;
            end = dtend;
            this.ra1.IsChecked = false;
            this.ra2.IsChecked = false;
            this.ra3.IsChecked = false;
            this.ra4.IsChecked = true;
            // BeginInvoke runs BackgroundWork on a thread-pool thread and returns at once; the
            // delegate is passed as the state so BackWorkCompleting can call EndInvoke on it.
            LoadDelegate load = new LoadDelegate(BackgroundWork);
            load.BeginInvoke(dtstart, dtend, new AsyncCallback(BackWorkCompleting), load);
        }
        /// <summary>
        /// flag is a radio button Tag: a first character of "t" selects Date ordering, any other
        /// selects Ap; the remainder "up" means ascending and anything else descending. Example:
        /// "tup" sorts by date, oldest text first. Each branch builds dt_clone, a table with
        /// dTableList's schema, and the grid is rebound to it.
        /// </summary>
        private void Sorting(string flag)
        {
            DataTable dt_clone = new DataTable();
            if (flag.Substring(0, 1) == "t")
            {
                if (flag.Substring(1) == "up")
                {
                    // With a range recorded, every row of dTableList is copied by value into the
                    // fresh table, so sorting and reordering never touch the working table.
                    if (start != null && end != null)
                    {
                        dt_clone = dTableList.Clone();
                        DataRow[] drowarr = dTableList.Select("");
                        foreach (DataRow drow in drowarr)
                        {
                            dt_clone.Rows.Add(drow.ItemArray);
                        }
                        // Only the view is sorted, and only by text comparison of Date; the grid
                        // shows this order because binding to a DataTable goes through its
                        // DefaultView.
                        dt_clone.DefaultView.Sort = "Date asc";
                    }
                    else
                    {
                        dt_clone = dTableList.Clone();
                        DataRow[] drowarr = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow drow in drowarr)
                        {
                            dt_clone.Rows.Add(drow.ItemArray);
                        }
                        dt_clone.DefaultView.Sort = "Date asc";
                    }
                }
                else
                {
                    if (start != null && end != null)
                    {
                        dt_clone = dTableList.Clone();
                        DataRow[] drowarr = dTableList.Select("");
                        foreach (DataRow drow in drowarr)
                        {
                            dt_clone.Rows.Add(drow.ItemArray);
                        }
                        // Same full copy as the ascending case, with the view sorted newest text
                        // first.
                        dt_clone.DefaultView.Sort = "Date desc";
                    }
                    else
                    {
                        if (dTableList != null)
                        {
                            dt_clone = dTableList.Clone();
                            DataRow[] drowarr = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                            foreach (DataRow drow in drowarr)
                            {
                                dt_clone.Rows.Add(drow.ItemArray);
                            }
                            dt_clone.DefaultView.Sort = "Date desc";
                        }
                    }
                }
            }
            else
            {
                if (flag.Substring(1) == "up")
                {
                    if (start != null && end != null)
                    {
                        dt_clone = dTableList.Clone();
                        DataRow[] drowarr = dTableList.Select("");
                        foreach (DataRow drow in drowarr)
                        {
                            dt_clone.Rows.Add(drow.ItemArray);
                        }
                        // This view sort is set first; the helper call below returns a new table,
                        // so the view sort on this one does not carry over.
                        dt_clone.DefaultView.Sort = "Ap asc";
                        // Ap is stored as text, so the DefaultView sort above would compare "9"
                        // after "10". This LINQ pass orders rows by their numeric value instead; a
                        // missing Ap, shown as empty text, sorts as the server's -1.
                        dt_clone = GetDataTableOrderAsc(dt_clone);//强行排序
                    }
                    else
                    {
                        dt_clone = dTableList.Clone();
                        DataRow[] drowarr = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow drow in drowarr)
                        {
                            dt_clone.Rows.Add(drow.ItemArray);
                        }
                        dt_clone.DefaultView.Sort = "Ap asc";
                    }
                }
                else
                {
                    if (start != null && end != null)
                    {
                        dt_clone = dTableList.Clone();
                        DataRow[] drowarr = dTableList.Select("");
                        foreach (DataRow drow in drowarr)
                        {
                            dt_clone.Rows.Add(drow.ItemArray);
                        }
                        dt_clone.DefaultView.Sort = "Ap desc";
                        // Same numeric reordering as the ascending case.
                        dt_clone = GetDataTableOrder(dt_clone);//强行排序
                    }
                    else
                    {
                        dt_clone = dTableList.Clone();
                        DataRow[] drowarr = dTableList.Select("time>='" + start + "0000' and time<='" + end + "2359'");
                        foreach (DataRow drow in drowarr)
                        {
                            dt_clone.Rows.Add(drow.ItemArray);
                        }
                        dt_clone.DefaultView.Sort = "Ap desc";
                    }
                }
            }
            // The grid reads only its DataContext, so assigning the new copy is what changes the
            // display; Refresh redraws the items.
            if (dTableList != null)
            {
                this.dg1.DataContext = dt_clone;//刷新控件内容
                this.dg1.Items.Refresh();
            }
            
        }
        /// <summary>
        /// Shared handler for the sort radio buttons; a programmatic check, as in InitData, raises
        /// it as well.
        /// </summary>
        private void ra_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rdb = sender as RadioButton;
            if(rdb!=null)
            {
                // The Tag string is passed straight through as Sorting's flag, so each button's
                // Tag must follow that format.
                this.Sorting(rdb.Tag.ToString());
            }
        }
        private void Bt_CheckSe_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing if either picker has been cleared, because SelectedDate is then null.
            if (!Dp_Start.SelectedDate.HasValue || !Dp_End.SelectedDate.HasValue) return;
            // Starts a new query for the picked range; the old rows stay visible until
            // WaitCompleted replaces them.
            this.InitData(this.Dp_Start.SelectedDate.Value.ToString("yyyyMMdd"), Dp_End.SelectedDate.Value.ToString("yyyyMMdd"));
        }

        private void close_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Hides rather than closes, so the window object and its loaded table stay alive and
            // the window can be shown again.
            this.Hide();
        }

        private void close_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hand cursor while the pointer is over the close element, reset to the arrow on
            // leave.
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void close_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check; it lets the window
            // be dragged by this border.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                this.DragMove();
        }
    }
}
