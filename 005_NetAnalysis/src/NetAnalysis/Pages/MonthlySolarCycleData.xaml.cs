/*
 * Loads monthly solar-cycle records on a background task into dTableList, then binds that table to
 * dg1 on the UI thread. The query button copies the rows within a yyyy-MM range from the full
 * table into a new table and binds that instead. The download button writes whichever table the
 * grid currently holds to a text file with fixed columns. Background code reaches controls only
 * through the Dispatcher, and each task shows the loading overlay before it starts and hides it
 * when it finishes.
 */
using NetAnalysis;
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LoadingMask_Demo;
using System.ComponentModel;
using System.Threading;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// MonthlySolarCycleData.xaml 的交互逻辑
    /// </summary>
    public partial class MonthlySolarCycleData : Window
    {
        /// <summary>
        /// Full record set from the remote source; every column is a string. Queries only read it,
        /// so each query filters from all loaded months.
        /// </summary>
        DataTable dTableList = new DataTable();
        /// <summary>
        /// Month bounds in "yyyy-MM" form, written by the query task and by both loading methods.
        /// They stay null until a query has run.
        /// </summary>
        string start, end;
        BackgroundWorker m_worker = new BackgroundWorker();
        /// <summary>
        /// The table last exported, taken from the grid's DataContext, so it is either the full
        /// list or the latest query result.
        /// </summary>
        DataTable dDownTable = new DataTable();

        public MonthlySolarCycleData()
        {
            InitializeComponent();
            btn_download.Click += new RoutedEventHandler(btn_download_Click);

            #region 域表初始化
            // The constructor's call passes start and end while they are still null. The task
            // returns the fixed value 0.
            var task = new System.Threading.Tasks.Task<int>(() =>
            {
                int t = 0;
                //-------------------------- 启动加载界面 ---------------------
                ShowPrograssBar();

                InitData(start, end);
                return t;
            });
            task.Start();
            // The default range runs from January 1818 to today, so a query run without changing
            // the pickers covers every loaded month.
            startDate.SelectedDate = DateTime.ParseExact("18180101", "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
            endDate.SelectedDate = DateTime.Now;
            dTableList.Columns.Add("ID", typeof(string));
            dTableList.Columns.Add("Month", typeof(string));
            dTableList.Columns.Add("Flux1", typeof(string));
            dTableList.Columns.Add("Flux2", typeof(string));
            dTableList.Columns.Add("Sunspot1", typeof(string));
            dTableList.Columns.Add("Sunspot2", typeof(string));
            // Runs after the load task. The binding is queued on the dispatcher ahead of the
            // overlay-hiding call, so the grid is filled before the overlay disappears. The
            // download button is enabled only here.
            var continueTask = task.ContinueWith(t =>
            {
                dg1.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (dTableList != null)
                    {
                        dg1.DataContext = dTableList;
                        dg1.Items.Refresh();
                        btn_download.IsEnabled = true;
                    }
                }));
                HiddenPrograssBar();
            });
            // Blocks the UI thread for 100 ms before the constructor returns.
            Thread.Sleep(100);
            #endregion
        }

        void btn_download_Click(object sender, RoutedEventArgs e)
        {
            dDownTable = (DataTable)dg1.DataContext;
            // Nothing is written when the grid's table has no rows.
            if (dDownTable.Rows.Count > 0)
            {
                string path = string.Empty;
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                dialog.Filter = "TXT FIlE(*.txt)|*.txt";
                dialog.FilterIndex = 2;
                dialog.RestoreDirectory = true;
                dialog.FileName = "MonthlySolarCycleData";
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    path = dialog.FileName;
                    StringBuilder sb = new StringBuilder();
                    sb.Append("# Prepared by Solar Watch Bureau\r\n# Please send comments and suggestions to webmaster@solarwatch.example\r\n#\r\n# Month : Column 1-8, the format is \"YYYY-MM\".\r\n# Monthly Measured F10.7 : Column 18-23.\r\n# Monthly Smoothed F10.7 : Column 34-39.\r\n# Monthly Sunspot Number (SIDC) : Column 50-54, distributed by SIDC.\r\n# Monthly Smoothed Sunspot Number : Column 66-70.\r\n\r\n");
                    // Rows are written in the order they are stored. The DefaultView sort set by a
                    // query is not applied here.
                    foreach (DataRow d in dDownTable.Rows)
                    {
                        // The pad widths set the column starts listed in the header: 17 characters
                        // for Month put Flux1 at column 18. Adding 16 each time puts the other
                        // values at 34, 50 and 66. PadRight never truncates, so a longer value
                        // shifts every later column.
                        sb.Append(d["Month"].ToString().PadRight(17));
                        sb.Append(d["Flux1"].ToString().PadRight(16));
                        sb.Append(d["Flux2"].ToString().PadRight(16));
                        sb.Append(d["Sunspot1"].ToString().PadRight(16));
                        sb.Append(d["Sunspot2"].ToString().PadRight(23));
                        sb.Append("\r\n");
                    }
                    App.WriteFile(path, sb.ToString());
                }
            }
        }
        #region 窗口拖动
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        #endregion
        #region 关闭按钮
        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The window is hidden, not closed, so its loaded data stays in memory.
            this.Hide();
        }
        #endregion
        #region 鼠标在Image内
        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }
        #endregion
        #region 鼠标出Image
        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }
        #endregion
        #region 查询历史数据
        private void queryBtn_Click(object sender, RoutedEventArgs e)
        {
            var task = new System.Threading.Tasks.Task<int>(() =>
            {
                int t = 0;
                //-------------------------- 启动加载界面 ---------------------
                ShowPrograssBar();
                // DatePicker values can be read only on the UI thread, so the task reads them
                // through a synchronous Invoke. If a picker is empty, a message box appears and
                // the previous bound is kept.
                startDate.Dispatcher.Invoke(new Action(delegate
                {
                    if (startDate.SelectedDate.HasValue)
                    {
                        start = startDate.SelectedDate.Value.ToString("yyyy-MM");
                    }
                    else
                    {
                        MessageBox.Show("请选择开始时间");
                    }
                }));
                endDate.Dispatcher.Invoke(new Action(delegate
                {
                    if (endDate.SelectedDate.HasValue)
                    {
                        end = endDate.SelectedDate.Value.ToString("yyyy-MM");
                    }
                    else
                    {
                        MessageBox.Show("请选择结束时间");
                    }
                }));
                InitData1(start, end);
                return t;
            });
            task.Start();
            var continueTask = task.ContinueWith(t =>
            {
                HiddenPrograssBar();
            });
            Thread.Sleep(100);
        }
        #endregion
        #region 加载数据
        /// <summary>
        /// Appends one row per record to dTableList. Calling it again would add every record a
        /// second time.
        /// </summary>
        void InitData(string dtstart = null, string dtend = null)
        {
            start = dtstart;
            end = dtend;
            string[] strMonthlySolarCycleData = Remote.RemoteData.GetMonthlySolarCycleDataEvent("ri");
            for (int i = 0; i < strMonthlySolarCycleData.Length; i++)
            {
                // Each record is a ';'-separated list: month as yyyyMM, then four numeric values.
                // A "None" field becomes "/" before it is parsed.
                string[] MonthlySolarCycleData = strMonthlySolarCycleData[i].Split(';');
                for (int k = 0; k < MonthlySolarCycleData.Length; k++)
                {
                    if (MonthlySolarCycleData[k] == "None")
                    {
                        MonthlySolarCycleData[k] = "/";
                    }
                }
                DataRow NewRow = dTableList.NewRow();
                // ID is the record's 1-based position in the returned array.
                NewRow["ID"] = (i + 1).ToString();
                // For example, "201203" becomes "2012-03". This zero-padded form lets string
                // comparison order months correctly.
                NewRow["Month"] = DateTime.ParseExact(MonthlySolarCycleData[0].ToString(), "yyyyMM", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy-MM");
                // A parse result of -1000 is shown as "/". Any other value is formatted with one
                // decimal in the current culture, so 75.36 becomes "75.4".
                NewRow["Flux1"] = Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[1].ToString()) == -1000d ? "/" : Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[1].ToString()).ToString("f1");
                NewRow["Flux2"] = Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[2].ToString()) == -1000d ? "/" : Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[2].ToString()).ToString("f1");
                NewRow["Sunspot1"] = Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[3].ToString()) == -1000d ? "/" : Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[3].ToString()).ToString("f1");
                NewRow["Sunspot2"] = Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[4].ToString()) == -1000d ? "/" : Util.StringOperate.GetDoubleFormString(MonthlySolarCycleData[4].ToString()).ToString("f1");
                dTableList.Rows.Add(NewRow);
            }
        }

        /// <summary>
        /// 查询日期段
        /// </summary>
        /// <param name="dtstart">yyyy-MM格式</param>
        /// <param name="dtend">yyyy-MM格式</param>
        void InitData1(string dtstart, string dtend)
        {
            start = dtstart;
            end = dtend;
            var newdt = new DataTable();
            // Clone copies only the schema, so newdt starts empty.
            newdt = dTableList.Clone();
            // Because Month is a string column, these are string comparisons. They order months
            // correctly because both sides use zero-padded yyyy-MM; for example, the range
            // "2000-01" to "2000-12" keeps "2000-06". A null bound concatenates as an empty
            // string.
            var a = dTableList.Select("Month>='" + start + "' and Month<='" + end + "'");
            foreach (var dr in a)
            {
                // Copying ItemArray creates new rows, so later edits to newdt leave dTableList
                // unchanged.
                newdt.Rows.Add(dr.ItemArray);
            }
            newdt.DefaultView.Sort = "Month desc";
            // This method runs on the query task's thread, so the grid is updated through the
            // dispatcher.
            dg1.Dispatcher.BeginInvoke(new Action(delegate
            {
                dg1.DataContext = newdt;
                dg1.Items.Refresh();
            }));
        }
        #endregion
        #region win加载中界面
        /// <summary>
        /// 启动加载界面
        /// </summary>
        private void ShowPrograssBar()
        {
            // The synchronous Invoke makes the overlay visible before the calling task moves on to
            // loading.
            this.Dispatcher.Invoke(new Action(delegate
            {
                gd_Loading.Visibility = Visibility.Visible;
            }));
        }

        private void HiddenPrograssBar()
        {
            // BeginInvoke queues the hide and returns without waiting, so it runs after UI work
            // that was queued earlier at the same priority.
            this.Dispatcher.BeginInvoke(new Action(delegate
            {
                gd_Loading.Visibility = Visibility.Hidden;
            }));
        }
        #endregion
    }
}
