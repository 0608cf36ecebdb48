/*
 * Loads daily solar and geomagnetic readings for a date range into a grid in a draggable window,
 * and saves the shown rows to a fixed-width text file. The constructor builds the column layout of
 * dTableList, sets the date pickers to the current month and loads data once through InitData;
 * queryBtn_Click reloads it for the picked range. InitData asks Remote.RemoteData for one
 * semicolon-separated record per day, turns each record into a table row, writes range summaries
 * into the header text boxes and binds the table to dg1. btn_download_Click reads the table back
 * from dg1.DataContext, so a save writes the rows of the last completed load.
 */
using Remote;
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Util;
using Microsoft.Win32;
using System.ComponentModel;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// 太阳地磁活动
    /// </summary>
    public partial class SolarAndGeomagneticData : System.Windows.Window
    {
        /// <summary>
        /// One table reused across loads: InitData clears and refills it instead of creating a new
        /// one, and rebinds it to dg1 each time.
        /// </summary>
        DataTable dTableList;
        DataTable _dt = null;
        DataTable _dt1 = null;
        BackgroundWorker m_worker = new BackgroundWorker();
        /// <summary>
        /// Replaced at the start of each save by the table dg1 is bound to.
        /// </summary>
        private System.Data.DataTable dDownTable = new System.Data.DataTable();
        public SolarAndGeomagneticData()
        {
            InitializeComponent();
            btn_download.Click+=new RoutedEventHandler(btn_download_Click);
            dTableList = new DataTable();
            startDate.SelectedDate = Util.TimeOperate.GetFirstDayOfMonth(DateTime.Now);
            endDate.SelectedDate = DateTime.Now;
            // All columns must exist before InitData calls NewRow, since it writes to each of them
            // by name. Readings are stored as strings so a blank field from the source shows as
            // empty text instead of failing a numeric conversion.
            dTableList.Columns.Add("ID", typeof(string));
            dTableList.Columns.Add("Date", typeof(string));
            dTableList.Columns.Add("F107", typeof(string));
            dTableList.Columns.Add("Sunspot1", typeof(string));
            dTableList.Columns.Add("Sunspot2", typeof(string));
            dTableList.Columns.Add("Ap1", typeof(string));
            dTableList.Columns.Add("Ap2", typeof(string));
            dTableList.Columns.Add("SolarWind", typeof(string));             
            dTableList.Columns.Add("CNum", typeof(string));
            dTableList.Columns.Add("MNum", typeof(string));
            dTableList.Columns.Add("XNum", typeof(string));
            dTableList.Columns.Add("imgkp1", typeof(System.Windows.Media.Imaging.BitmapImage));
            dTableList.Columns.Add("imgkp2", typeof(System.Windows.Media.Imaging.BitmapImage));
            dTableList.Columns.Add("Kp11", typeof(string));
            dTableList.Columns.Add("Kp12", typeof(string));
            dTableList.Columns.Add("Kp13", typeof(string));
            dTableList.Columns.Add("Kp14", typeof(string));
            dTableList.Columns.Add("Kp15", typeof(string));
            dTableList.Columns.Add("Kp16", typeof(string));
            dTableList.Columns.Add("Kp17", typeof(string));
            dTableList.Columns.Add("Kp18", typeof(string));
            // One brush column per Kp value; InitData fills it from the code letter that follows
            // that value in the record, so cell backgrounds can differ per reading.
            dTableList.Columns.Add("BGColorKp11", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp12", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp13", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp14", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp15", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp16", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp17", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp18", typeof(System.Windows.Media.SolidColorBrush));
            
            // Second block of eight Kp values and their brushes, filled from the later part of
            // each record (fields 26 to 41).
            dTableList.Columns.Add("Kp21", typeof(string));
            dTableList.Columns.Add("Kp22", typeof(string));
            dTableList.Columns.Add("Kp23", typeof(string));
            dTableList.Columns.Add("Kp24", typeof(string));
            dTableList.Columns.Add("Kp25", typeof(string));
            dTableList.Columns.Add("Kp26", typeof(string));
            dTableList.Columns.Add("Kp27", typeof(string));
            dTableList.Columns.Add("Kp28", typeof(string));
            dTableList.Columns.Add("BGColorKp21", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp22", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp23", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp24", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp25", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp26", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp27", typeof(System.Windows.Media.SolidColorBrush));
            dTableList.Columns.Add("BGColorKp28", typeof(System.Windows.Media.SolidColorBrush));

            // At this point the fields s and e are still null, so InitData falls back to its
            // current-month defaults for the first load.
            InitData(s,e);
        }

        /// <summary>
        /// 下载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_download_Click(Object sender, RoutedEventArgs e)
        {

            

            // The cast expects a DataTable; InitData binds dTableList, so this is the table from
            // the last load.
            this.dDownTable = (DataTable)this.dg1.DataContext;
            // An empty table writes nothing and opens no dialog.
            if (dDownTable.Rows.Count > 0)
            {
                string relPath = string.Empty;
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.Filter = "TXT FILE(*.txt)|*.txt";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;
                dialog.FileName = "SolarAndGeomagneticData";
                // The file is written only when the user confirms the dialog; cancelling leaves
                // everything unchanged.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    relPath = dialog.FileName;//获得文件路径
                    StringBuilder listStr = new StringBuilder();

                    // The comment header is written once, before any data row.
                    listStr.Append(@"# Prepared by Solar Data Office
# Please send comments and suggestions to webmaster@solardata.example
#
# Month: Column 1-11, the format is ""YYYY-MM-DD"".
# Measured Solar Flux: Column 18-21, the observed F10.7 distributed by SWPC.
# Sunspot Number (SWPC): Column 26-28.
# Sunspot Number (SIDC): Column 34-36.
# Planetary A Index (SWPC): Column 21-44, daily Ap index.
# Planetary A Index (WDC): Column 49-51, daily Ap index, distributed by GFZ.
# K Indices (SWPC): Column 58-115, 8 values arrayed in chronological sequence from left to right.
# K Indices (WDC): Column 130-188, 8 values arrayed in chronological sequence from left to right, distributed by GFZ.
# Solar Wind Range (ACE): Column 194-201, solar wind speed range measured by ACE. 
# Number of Flares (C): Column 210-212, C-class flare numbers.
# Number of Flares (M): Column 218-220, C-class flare numbers.
# Number of Flares (X): Column 226-228, C-class flare numbers.

");

                    // Each field is padded to a fixed width so columns line up in plain text. For
                    // example, a Date of "2020-01-05" (10 characters) gets 7 spaces to reach 17.
                    // PadRight never truncates, so a value longer than its width pushes every
                    // later field on that line to the right.
                    foreach (DataRow dr in dDownTable.Rows)
                    {
                        listStr.Append(dr["Date"].ToString().PadRight(17));
                        listStr.Append(dr["F107"].ToString().PadRight(8));
                        listStr.Append(dr["Sunspot1"].ToString().PadRight(9));
                        listStr.Append(dr["Sunspot2"].ToString().PadRight(7));
                        listStr.Append(dr["Ap1"].ToString().PadRight(8));
                        listStr.Append(dr["Ap2"].ToString().PadRight(8));

                        listStr.Append(dr["Kp11"].ToString().PadRight(8));
                        listStr.Append(dr["Kp12"].ToString().PadRight(8));
                        listStr.Append(dr["Kp13"].ToString().PadRight(8));
                        listStr.Append(dr["Kp14"].ToString().PadRight(8));
                        listStr.Append(dr["Kp15"].ToString().PadRight(8));
                        listStr.Append(dr["Kp16"].ToString().PadRight(8));
                        listStr.Append(dr["Kp17"].ToString().PadRight(8));
                        // The wider padding after the eighth value separates the first Kp block
                        // from the second.
                        listStr.Append(dr["Kp18"].ToString().PadRight(16));

                        listStr.Append(dr["Kp21"].ToString().PadRight(8));
                        listStr.Append(dr["Kp22"].ToString().PadRight(8));
                        listStr.Append(dr["Kp23"].ToString().PadRight(8));
                        listStr.Append(dr["Kp24"].ToString().PadRight(8));
                        listStr.Append(dr["Kp25"].ToString().PadRight(8));
                        listStr.Append(dr["Kp26"].ToString().PadRight(8));
                        listStr.Append(dr["Kp27"].ToString().PadRight(8));
                        listStr.Append(dr["Kp28"].ToString().PadRight(8));

                        listStr.Append(dr["SolarWind"].ToString().PadRight(16));

                        listStr.Append(dr["CNum"].ToString().PadRight(8));
                        listStr.Append(dr["MNum"].ToString().PadRight(8));
                        listStr.Append(dr["XNum"].ToString().PadRight(15));
                        // Each row ends with CRLF, so the file has exactly one line per grid row
                        // after the header.
                        listStr.Append("\r\n");
                    }
                    App.WriteFile(relPath, listStr.ToString());

                }
            }





        }

        private void m_worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
        }


        /// <summary>
        /// Last requested range, kept between calls and updated by both InitData and
        /// queryBtn_Click.
        /// </summary>
        string s, e;
        private void InitData(string dtstart = null, string dtend = null)
        {
            // The arguments are stored before the defaults below are applied, so a call without
            // arguments leaves both fields null.
            s = dtstart;e = dtend;
            if (dtstart == null)
            {
                // Default start is the first day of the current month, formatted as "yyyyMM"; the
                // default end below uses "yyyyMMdd".
                dtstart = Util.TimeOperate.GetFirstDayOfMonth(DateTime.Now).ToString("yyyyMM");
                
            }
            if (dtend == null)
            {
                dtend = Util.TimeOperate.GetLastDayOfMonth(DateTime.Now).ToString("yyyyMMdd");
            }

            // Each returned string is one day's record, expected as fields split by ';' with at
            // least 43 entries, since indexes up to 42 are read without a bounds check.
            string[] Datas = Remote.RemoteData.GetSolarAndGeomagneticDataEvent(dtstart, dtend, "f107");
            double f107_sanhu = 0, Sunspot1_sanhu = 0, Sunspot2_sanhu = 0, ap1_sanhu = 0, ap2_sanhu = 0;
            double min = 0, max = 0, cNum = 0, mNum = 0, xNum = 0;
            int n_f107 = 0, n_Sunspot1 = 0, n_Sunspot2 = 0, n_ap1 = 0, n_ap2 = 0;

            string IconKpGreen = "/NetAnalysis;component/Images/yellow1.png";
            string IconKpYellow = "/NetAnalysis;component/Images/orange1.png";
            string IconKpRed = "/NetAnalysis;component/Images/red.png";
            string IconKpNull = "";

            BitmapImage ImgSourceKpYellow = new BitmapImage(new Uri(IconKpGreen, UriKind.Relative));
            BitmapImage ImgSourceKpGreen = new BitmapImage(new Uri(IconKpYellow, UriKind.Relative));
            BitmapImage ImgSourceKpRed = new BitmapImage(new Uri(IconKpRed, UriKind.Relative));
            BitmapImage ImgSourceKpNull = new BitmapImage(new Uri(IconKpNull, UriKind.Relative));

            // Maps the code letters found after each Kp value to a background brush. A letter not
            // in the table, including an empty field, gives null from the Hashtable indexer.
            Hashtable colorList = new Hashtable();
            colorList.Add("y", new SolidColorBrush(Color.FromArgb(Byte.Parse("255"), Byte.Parse("250"), Byte.Parse("215"), Byte.Parse("0"))));
            colorList.Add("g", new SolidColorBrush((Color)ColorConverter.ConvertFromString("#9aff9a")));
            colorList.Add("r", new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff4500")));
            colorList.Add("null", Brushes.LightGray);

            Hashtable imgList = new Hashtable();
            imgList.Add("y", ImgSourceKpGreen);
            imgList.Add("g", ImgSourceKpRed);
            imgList.Add("r", ImgSourceKpYellow);
            imgList.Add("null", ImgSourceKpNull);

            // Clears the rows from the previous load; the columns and the binding are kept.
            dTableList.Clear();
            for (int i = 0; i < Datas.Length; i++)
            {
                string[] temp = Datas[i].Split(';');
                for (int j = 0; j < temp.Length; j++)
                {
                    // "None" is turned into an empty string, so it displays blank and fails the
                    // numeric parses below, which keeps it out of sums and counts.
                    if (temp[j] == "None")
                        temp[j] = "";
                }
                try
                {
                    // A min of 0 means "not set yet", so the first parsable low speed becomes the
                    // starting minimum. For low speeds 420, 350 and 500, min goes 420, then 350,
                    // and stays 350.
                    if (min == 0)
                    {
                        min = double.Parse(temp[23].ToString());
                    }
                    if (min > double.Parse(temp[23].ToString()))
                    {
                        min = double.Parse(temp[23].ToString());
                    }
                }
                catch { }
                try
                {
                    // max starts at 0, so any parsed positive high speed raises it; for highs 600,
                    // 550 and 700 the result is 700.
                    if (max < double.Parse(temp[24].ToString()))
                    {
                        max = double.Parse(temp[24].ToString());
                    }
                }
                catch { }
                // Sums skip fields that fail to parse, and the averages further down divide only
                // by the values that parsed. For F107 values 70, blank and 80, the shown average
                // is 150 / 2 = 75.
                try { f107_sanhu += double.Parse(temp[1].ToString()); n_f107++; }
                catch { }
                try { Sunspot1_sanhu += double.Parse(temp[2].ToString()); n_Sunspot1++; }
                catch { }
                try { Sunspot2_sanhu += double.Parse(temp[25].ToString()); n_Sunspot2++; }
                catch { }
                try { ap1_sanhu += double.Parse(temp[22].ToString()); n_ap1++; }
                catch { }
                try { ap2_sanhu += double.Parse(temp[42].ToString()); n_ap2++; }
                catch { }
                // Flare counts are summed over all days, not averaged; an unparsable field adds
                // nothing.
                try { cNum += double.Parse(temp[3].ToString()); }
                catch { }
                try { mNum += double.Parse(temp[4].ToString()); }
                catch { }
                try { xNum += double.Parse(temp[5].ToString()); }
                catch { }
                // Fields are read by fixed position: 0 date, 1 F107, 2 and 25 sunspots, 3 to 5
                // flare counts, 22 and 42 Ap, 23 and 24 wind speed bounds, and Kp values with
                // their code letters at 6 to 21 and 26 to 41.
                DataRow dr = dTableList.NewRow();
                dr["ID"] = (i + 1).ToString();
                // The date must be exactly "yyyyMMdd"; ParseExact throws otherwise, and since this
                // is not inside a try block the exception ends the load, leaving the rows added so
                // far.
                dr["Date"] = DateTime.ParseExact(temp[0].ToString(), "yyyyMMdd",
                                System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy-MM-dd");
                dr["F107"] = temp[1].ToString();
                dr["Sunspot1"] = temp[2].ToString();
                dr["Sunspot2"] = temp[25].ToString();

                dr["Ap1"] = temp[22].ToString();
                dr["Ap2"] = temp[42].ToString();
                // Shown as "low-high" from the two raw fields; for 350 and 620 the cell reads
                // "350-620", and with both blank it reads "-".
                dr["SolarWind"] = temp[23].ToString()+"-"+temp[24].ToString();
                dr["CNum"] = temp[3].ToString();
                dr["MNum"] = temp[4].ToString();
                dr["XNum"] = temp[5].ToString();
                // Kp values sit at even indexes 6 to 20; the code letter for each is at the next
                // odd index.
                dr["Kp11"] = temp[6].ToString();
                dr["Kp12"] = temp[8].ToString();
                dr["Kp13"] = temp[10].ToString();
                dr["Kp14"] = temp[12].ToString();
                dr["Kp15"] = temp[14].ToString();
                dr["Kp16"] = temp[16].ToString();
                dr["Kp17"] = temp[18].ToString();
                dr["Kp18"] = temp[20].ToString();
                // Each brush is chosen by the code letter one position after its Kp value, for
                // example field 7 for the value in field 6.
                dr["BGColorKp11"] = colorList[temp[7].ToString()];
                dr["BGColorKp12"] = colorList[temp[9].ToString()];
                dr["BGColorKp13"] = colorList[temp[11].ToString()];
                dr["BGColorKp14"] = colorList[temp[13].ToString()];
                dr["BGColorKp15"] = colorList[temp[15].ToString()];
                dr["BGColorKp16"] = colorList[temp[17].ToString()];
                dr["BGColorKp17"] = colorList[temp[19].ToString()];
                dr["BGColorKp18"] = colorList[temp[21].ToString()];

                // The second Kp block uses even indexes 26 to 40, with code letters at 27 to 41.
                dr["Kp21"] = temp[26].ToString();
                dr["Kp22"] = temp[28].ToString();
                dr["Kp23"] = temp[30].ToString();
                dr["Kp24"] = temp[32].ToString();
                dr["Kp25"] = temp[34].ToString();
                dr["Kp26"] = temp[36].ToString();
                dr["Kp27"] = temp[38].ToString();
                dr["Kp28"] = temp[40].ToString();
                dr["BGColorKp21"] = colorList[temp[27].ToString()];
                dr["BGColorKp22"] = colorList[temp[29].ToString()];
                dr["BGColorKp23"] = colorList[temp[31].ToString()];
                dr["BGColorKp24"] = colorList[temp[33].ToString()];
                dr["BGColorKp25"] = colorList[temp[35].ToString()];
                dr["BGColorKp26"] = colorList[temp[37].ToString()];
                dr["BGColorKp27"] = colorList[temp[39].ToString()];
                dr["BGColorKp28"] = colorList[temp[41].ToString()];

                dTableList.Rows.Add(dr);
            }
            // Averages are rounded to one decimal. With no parsed value the division is 0/0, which
            // gives NaN.
            f107.Text = Math.Round((f107_sanhu / n_f107), 1).ToString();
            sunspot1.Text = Math.Round((Sunspot1_sanhu / n_Sunspot1), 1).ToString();
            sunspot2.Text = Math.Round((Sunspot2_sanhu / n_Sunspot2), 1).ToString();
            ap1.Text = Math.Round((ap1_sanhu / n_ap1), 1).ToString();
            ap2.Text = Math.Round((ap2_sanhu / n_ap2), 1).ToString();
            // These three boxes show totals for the range, unlike the rounded averages above.
            c.Text = cNum.ToString();
            m.Text = mNum.ToString();
            x.Text = xNum.ToString();
            // Overall wind speed range across all records, built from the running min and max;
            // with no parsable speeds it reads "0-0".
            solarwind.Text = min.ToString() + "-" + max.ToString();
            id.Text = (Datas.Length + 1).ToString();
            if (dTableList != null)
            {
                // Rebinding and refreshing makes dg1 show the refilled rows of the same table
                // object.
                dg1.DataContext = dTableList;
                dg1.Items.Refresh();
            }
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, so the check keeps it from
            // running in any other state.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
        }

        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hide keeps the window object and its loaded data, so it can be shown again without
            // reloading.
            this.Hide();
        }

        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hand cursor is set on the whole window, and close_MouseLeave resets it to the
            // arrow.
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void queryBtn_Click(object sender, RoutedEventArgs e)
        {
            // Both pickers must have a date; otherwise a message is shown and the grid keeps its
            // current rows.
            if (startDate.SelectedDate.HasValue && endDate.SelectedDate.HasValue)
            {
                s = startDate.SelectedDate.Value.ToString("yyyyMMdd");
                // this.e is needed because the handler's parameter named e hides the field.
                this.e = endDate.SelectedDate.Value.ToString("yyyyMMdd");
                InitData(s, this.e);
            }
            else
            {
                MessageBox.Show("请选择时间");
            }
        }
    }
}
