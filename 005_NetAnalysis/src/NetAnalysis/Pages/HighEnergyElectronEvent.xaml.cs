/*
 * Shows relativistic electron enhancement events in a draggable dialog window. InitGridData
 * fetches "date;flux" records from RemoteData.GetHighElectronEvent for the chosen date range and
 * sort order. It keeps only days with a flux of at least 1E8 and fills dTableList, which is bound
 * to dg1 as its DataContext. The query button and the sort radio buttons reload the table, and the
 * download button writes the rows bound to dg1 as a fixed-width text file through App.WriteFile.
 * Closing hides the window instead of destroying it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using Remote;
using Util;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// HighEnergyElectronEvent.xaml 的交互逻辑
    /// </summary>
    public partial class HighEnergyElectronEvent : Window
    {
        /// <summary>
        /// Img values chosen by flux band: path1 for 1E8 up to 1E9, path2 for 1E9 up to 1E10, and
        /// path3 for 1E10 and above. path4 marks a day below every band, and such days are left out
        /// of the table.
        /// </summary>
        private string path1 = "#FAD700";
        private string path2 = "#F88017";
        private string path3 = "#DC381F";
        private string path4 = "";

        /// <summary>
        /// dTableList is cleared and refilled by each InitGridData call; dDownTable is read back
        /// from the grid's DataContext at download time.
        /// </summary>
        private DataTable dTableList = new DataTable();
        private DataTable dDownTable = new DataTable();
        public HighEnergyElectronEvent()
        {
            InitializeComponent();
            btn_download.Click += btn_download_Click;
            // The pickers must be set before InitGridData runs at the end of the constructor,
            // because it reads them for its default range.
            startDate.SelectedDate = DateTime.Now.AddYears(-1);
            endDate.SelectedDate = DateTime.Now;
            //data columns
            dTableList.Columns.Add("ID", typeof(string));
            dTableList.Columns.Add("Date", typeof(string));
            dTableList.Columns.Add("EFlux", typeof(string));
            dTableList.Columns.Add("Img", typeof(string));
            dTableList.Columns.Add("BGColor", typeof(string));
            InitGridData();
        }


        private void btn_download_Click(object sender, RoutedEventArgs e)
        {
            // Exports whatever table is bound to dg1, so the file matches the last query and sort
            // order.
            dDownTable = (DataTable)dg1.DataContext;
            if (dDownTable.Rows.Count > 0)
            {
                string fileUrl = string.Empty;

                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.Filter = "TXT FILE(*.txt)|*.txt";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;
                dialog.FileName = "Relativistic Electron Ehancement";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    fileUrl = dialog.FileName;
                    StringBuilder strBuilder = new StringBuilder();
                    strBuilder.Append(
@"# Prepared by Heliophysics Forecast Bureau
# Please send comments and suggestions to feedback@forecast-bureau.example
#
# Date: Column 1-11, date when relativistic electron enhancement storm occurred, and the format is ""YYYY-MM-DD"".
# >2MeV Electron Fluence at GEO Orbit: Column 18-24, daily integral flux, particles/cm2-sr-day.

");

                    foreach (DataRow row in dDownTable.Rows)
                    {
                        // PadRight(17) puts the flux in the column the header describes:
                        // "2015-03-17" is 10 characters plus 7 spaces, so "1.5E+8" starts at
                        // column 18.
                        strBuilder.Append(row["Date"].ToString().PadRight(17));
                        strBuilder.Append(row["EFlux"].ToString());
                        strBuilder.Append("\r\n");
                    }
                    App.WriteFile(fileUrl, strBuilder.ToString());
                }
            }
        }

        private void InitGridData(string dtstart = null,string dtend = null, string order="")
        {
            // Dates go to the remote query as yyyyMMdd strings.
            if (dtstart == null)
            {
                dtstart = startDate.SelectedDate.Value.ToString("yyyyMMdd");
            }
            if (dtend == null)
            {
                dtend = endDate.SelectedDate.Value.ToString("yyyyMMdd");
            }
            
            // order is the sort key taken from a radio button's Tag, or an empty string on the
            // first load and on plain queries.
            string[] strRes = RemoteData.GetHighElectronEvent(dtstart, dtend, order);
            int ids = 0;
            dTableList.Clear();
            for (int i = 0; i < strRes.Length; i++)
            {
                string[] tempfir = strRes[i].Split(';');
                string tempEPath = path4;
                // Field 0 is a yyyyMMdd date and field 1 is the flux written as plain digits.
                string value = tempfir[1].ToString();
                double tempInt = double.Parse(value);
                string tempV = "";
                // Example: "150000000" parses as 1.5E8 and falls in the first band, so tempV = "1"
                // + "." + "5" + "E+8" = "1.5E+8". Only the first two digits are kept, with no
                // rounding.
                if (tempInt >= 1E8 && tempInt < 1E9)
                {
                    tempV = value.Substring(0, 1) + "." + value.Substring(1, 1) + "E+8";
                    tempEPath = path1;
                }
                else if (tempInt >= 1E9 && tempInt < 1E10)
                {
                    tempV = value.Substring(0, 1) + "." + value.Substring(1, 1) + "E+9";
                    tempEPath = path2;
                }
                else if (tempInt >= 1E10)
                {
                    tempV = value.Substring(0, 1) + "." + value.Substring(1, 1) + "E+10";
                    tempEPath = path3;
                }
                if (tempEPath != path4)
                {
                    DataRow dr = dTableList.NewRow();
                    // IDs count only kept rows, starting at 1, so they stay consecutive when days
                    // are skipped.
                    dr["ID"] = (ids + 1).ToString();
                    // Reformats the date, for example "20150317" becomes "2015-03-17".
                    dr["Date"] = tempfir[0].ToString().Substring(0, 4) + "-" + tempfir[0].ToString().Substring(4, 2) + "-" + tempfir[0].ToString().Substring(6, 2);
                    dr["EFlux"] = tempV;
                    dr["Img"] = tempEPath;
                    dr["BGColor"] = System.Windows.Media.Brushes.Black;
                    dTableList.Rows.Add(dr);
                    ids++;
                }
            }
            dg1.DataContext = dTableList;
            // Refresh makes the grid redraw the reused table after its rows changed.
            dg1.Items.Refresh();
            btn_download.IsEnabled = true;
        }

        /// <summary>
        /// Each radio button's Tag holds the sort order passed to the remote query for the current
        /// date range.
        /// </summary>
        private void ra_Checked(object sender, RoutedEventArgs e)
        {
            if (null != (sender as RadioButton))
            {
                string dtstart = startDate.SelectedDate.Value.ToString("yyyyMMdd");
                string dtend = endDate.SelectedDate.Value.ToString("yyyyMMdd");
                InitGridData(dtstart, dtend,(sender as RadioButton).Tag.ToString());
            }
        }

        private void queryBtn_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing if either date picker is cleared, because SelectedDate is then null.
            if (!startDate.SelectedDate.HasValue || !endDate.SelectedDate.HasValue) return;
            InitGridData();
        }

        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hide keeps the window instance and its loaded table, so it can be shown again
            // without reloading.
            this.Hide();
        }

        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, so it is called only in that state.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
    }
}
