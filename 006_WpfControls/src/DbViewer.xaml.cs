/*
 * Browses Oracle tables in a window with two grids: an index grid listing tables, and a detail
 * grid showing a chosen table's rows 30 at a time. ReadIndexTableInfo builds a paging query and a
 * column-comment query and runs both through DbFactory, using the connection string that app
 * settings hold under _dbName. It queues the results to ComplateWork on the dispatcher, which
 * binds the rows and adds each column's comment to its header. The fields _dbName, _tableName and
 * _curDG name the current source and target grid, and the page buttons change _curNum before
 * calling NextQuery. Opening the detail view saves the index grid's paging counters so the back
 * button can restore them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System;
using System.Data;
using System.Configuration;
using PlotChart;
using System.Windows.Media.Animation;

namespace WpfControls
{
    /// <summary>
    /// DbViewer.xaml 的交互逻辑
    /// </summary>
    public partial class DbViewer : Window
    {
        /// <summary>
        /// Paging state for the grid now shown: _curCount is its row count, _curTotal its page
        /// count, and _curNum the 1-based current page, or 0 when there are no rows.
        /// </summary>
        private int _curCount;
        private int _curTotal;
        private int _curNum;
        private DataGrid _curDG;
        /// <summary>
        /// Copies of the index grid's paging state, taken when the detail view opens and put back
        /// by the back button.
        /// </summary>
        private int _OldcurCount;
        private int _OldcurTotal;
        private int _OldcurNum;
        /// <summary>
        /// True while the detail grid shows table rows; it picks the unsorted query and makes
        /// ComplateWork rebuild the field combo box.
        /// </summary>
        private bool _isData = false;
        /// <summary>
        /// One-shot request: the next unfiltered load counts rows, resets to page 1 and then clears
        /// the flag, so later page loads keep the totals.
        /// </summary>
        private bool _isFistQ = false;
        private int _itNum = -1;
        /// <summary>
        /// _dbName is the app-settings key for the connection string, and _tableName is the table
        /// being queried.
        /// </summary>
        private string _dbName = "", _tableName = "";
        //定义外面的关闭函数
        public delegate void CloseDelegate();
        /// <summary>
        /// Raised by closeBtn_Click just before the window closes.
        /// </summary>
        public event CloseDelegate CloseEvent;
        public DbViewer()
        {
            InitializeComponent();
        }
        private delegate void WaitDelegate(string dbName, string tableName, DataGrid dg, string Field = "");
        /// <summary>
        /// Signature of ComplateWork, used to queue it on the dispatcher.
        /// </summary>
        private delegate void StopDelegate(DataTable dt, DataTable dtComments, DataGrid dg);
        /// <summary>
        /// Loads the first page, rows 1 to 30; the upper bound below is exclusive.
        /// </summary>
        private void ReadIndexTableInfo(string dbName, string tableName, DataGrid dg, string Field = "")
        {
            ReadIndexTableInfo(dbName, tableName, dg, 1, 31, Field);
        }
        /// <summary>
        /// With an empty Field, loads rows whose row number n meets start &lt;= n &lt; end. With a
        /// Field, loads the distinct values of that column from _tableName instead.
        /// </summary>
        private void ReadIndexTableInfo(string dbName, string tableName, DataGrid dg, int start, int end, string Field = "")
        {
            string sql = "", sql2 = "";
            if (string.IsNullOrEmpty(Field))
            {
                if (_isFistQ)
                {
                    // The count sets the page total only on the first load of a source; later page
                    // loads reuse _curTotal.
                    string countSql = "select Count(rownum) from " + tableName;
                    string countData = DbFactory.GetOperator(PlotChart.DbType.ORACLE, ConfigurationSettings.AppSettings[dbName]).ExecuteString(countSql, null);
                    if (int.Parse(countData) > 0)
                    {
                        _curNum = 1;
                        _curCount = int.Parse(countData);
                        // Page count is the ceiling of rows / 30: 65 rows gives 2.17, whose
                        // fractional part is above zero, so 3 pages; 60 rows gives exactly 2.
                        double jj = double.Parse(countData) / 30;
                        if (jj % 1 > 0)
                        {
                            _curTotal = (int)jj + 1;
                        }
                        else
                        {
                            _curTotal = (int)(jj);
                        }
                        pageNum.Content = _curNum + "/" + _curTotal;
                    }
                    else
                    {
                        _curNum = 0;
                        _curCount = 0;
                        _curTotal = 0;
                        pageNum.Content = "0/0";
                    }
                    // Recomputes the navigation buttons for page 1 of the new total, or disables
                    // them all when the table is empty.
                    BtnStatus();
                    _isFistQ = false;
                }
                if (!_isData)
                {
                    // The inner query sorts by index_name before rownum is assigned, so rn follows
                    // the sorted order; start 1 and end 31 return rn 1 to 30.
                    sql = "select * from (select rownum rn,t.* from (select * from " + tableName + " order by index_name asc) t where rownum < " + end + ") tt where tt.rn >= " + start;
                }
                else
                {
                    sql = "select * from (select rownum rn,t.* from " + tableName + " t where rownum < " + end + ") tt where tt.rn >= " + start;
                }
                // One comment row per column of the table; ComplateWork matches comment rows to
                // grid columns by position.
                sql2 = "select * from USER_COL_COMMENTS where table_name='" + tableName.Replace("'", "''") + "'";
            }
            else
            {
                sql = "select distinct " + Field + " from " + _tableName;
                // A distinct query on one field yields one column, so a single comment row matches
                // it.
                sql2 = "select comments from USER_COL_COMMENTS where table_name='" + tableName.Replace("'", "''") + "' and column_name = '" + Field.Replace("'", "''") + "'";
            }

            // Upper-casing also affects the name literals in sql2, which then match the upper-case
            // names that Oracle stores for unquoted identifiers.
            sql = sql.ToUpper();
            DataTable dt = DbFactory.GetOperator(PlotChart.DbType.ORACLE, ConfigurationSettings.AppSettings[dbName]).ExecuteDataTable(sql.ToUpper());
            sql2 = sql2.ToUpper();
            DataTable dt1 = DbFactory.GetOperator(PlotChart.DbType.ORACLE, ConfigurationSettings.AppSettings[dbName]).ExecuteDataTable(sql2.ToUpper());
            if (null != dt)
            {
                // Drops the paging row-number column so the remaining columns line up one-to-one
                // with the comment rows.
                if (null != dt.Columns["rn"])
                {
                    dt.Columns.Remove("rn");
                }
                // When the comment rows and data columns differ in number, the grid is left as it
                // was.
                if (dt1 != null && dt1.Rows.Count == dt.Columns.Count)
                {
                    // All shown callers run on the UI thread, so this queues ComplateWork to run
                    // after the calling handler returns.
                    this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new StopDelegate(ComplateWork), dt, dt1, dg);
                }
            }

        }
        //索引表视图操作完成
        private void ComplateWork(DataTable dt, DataTable dtComments, DataGrid dg)
        {
            // Relies on the grid generating one column per table column, so that column j, comment
            // row j and dt.Columns[j] all describe the same field.
            dg.ItemsSource = dt.DefaultView;
            if (_isData)
            {
                // In detail mode the combo box is rebuilt with this table's column names so a
                // field can be picked.
                FieldcomboBox.Items.Clear();
            }
            string comments = "";
            for (int j = 0; j < dg.Columns.Count; j++)
            {
                comments = dtComments.Rows[j]["comments"].ToString();
                if (string.IsNullOrEmpty(comments))
                {
                    // Columns with no comment get a fixed placeholder in their header.
                    comments = "无描述";
                }
                DataGridColumn column = dg.Columns[j];
                object key = column.Header;
                // The header becomes the column name followed by its comment in parentheses.
                column.Header = key + "(" + comments + ")";
                if (_isData)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = dt.Columns[j].ColumnName;
                    FieldcomboBox.Items.Add(item);
                }
            }
            dg.UpdateLayout();
        }
        //页面加载
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Loads the index grid first, then wires the slide animations for the view and back
            // buttons.
            refreshBtn_Click(null, null);
            // The slide shrinks from the canvas width to 0. With FillBehavior.Stop the width falls
            // back to its local value when the animation ends, so the handler also sets Width
            // directly.
            DoubleAnimation down = new DoubleAnimation(bgCanvas.ActualWidth, 0.0, new Duration(TimeSpan.FromMilliseconds(500.0)), FillBehavior.Stop);
            down.AutoReverse = false;
            Storyboard.SetTargetName(down, "indexTable");
            Storyboard.SetTargetProperty(down, new PropertyPath(FrameworkElement.WidthProperty));
            Storyboard sboard = new Storyboard();
            sboard.Children.Add(down);
            viewBtn.Click += (obj, args) =>
            {
                if (indexTable.SelectedIndex >= 0)
                {
                    // Requests a fresh row count and switches to detail mode before loading the
                    // selected table.
                    _isFistQ = true;
                    _isData = true;
                    backBtn.IsEnabled = true;
                    viewBtn.IsEnabled = false;
                    sboard.Begin(viewBtn);
                    indexTable.Width = 0;
                    _itNum = indexTable.SelectedIndex;
                    DataRowView row = (DataRowView)indexTable.Items[indexTable.SelectedIndex];

                    // Saves the index grid's paging so the back button can restore it without
                    // re-querying.
                    _OldcurCount = _curCount;
                    _OldcurNum = _curNum;
                    _OldcurTotal = _curTotal;

                    // The table's database name is lowercased to form the app-settings key that
                    // ReadIndexTableInfo looks up.
                    _dbName = row.Row["db_name"].ToString().ToLower();
                    _tableName = row.Row["table_name"].ToString();
                    _curDG = this.DetailTable;
                    FieldcomboBox.IsEnabled = true;
                    ReadIndexTableInfo(_dbName, _tableName, _curDG);
                }
            };
            Storyboard sboard2 = new Storyboard();
            DoubleAnimation down2 = new DoubleAnimation(0.0, bgCanvas.ActualWidth, new Duration(TimeSpan.FromMilliseconds(500.0)), FillBehavior.Stop);
            down2.AutoReverse = false;
            Storyboard.SetTargetName(down2, "indexTable");
            Storyboard.SetTargetProperty(down2, new PropertyPath(FrameworkElement.WidthProperty));
            sboard2.Children.Add(down2);
            backBtn.Click += (obj, args) =>
            {
                // Returning does not reload the index grid: its rows stay bound, and only the
                // paging state, source and buttons are restored.
                _isFistQ = false;
                _isData = false;
                backBtn.IsEnabled = false;
                viewBtn.IsEnabled = true;
                FieldcomboBox.Items.Clear();
                sboard2.Begin(backBtn);
                indexTable.Width = bgCanvas.ActualWidth;

                _curCount = _OldcurCount;
                _curNum = _OldcurNum;
                _curTotal = _OldcurTotal;

                DetailTable.ItemsSource = null;
                DetailTable.UpdateLayout();

                // Resets the current source to the same index table that refreshBtn_Click loads.
                _dbName = "usesmdb";
                _tableName = "t_table_index";
                _curDG = this.indexTable;

                FieldcomboBox.IsEnabled = false;

                pageNum.Content = _curNum + "/" + _curTotal;

                BtnStatus();
            };
        }

        /// <summary>
        /// Replaces the detail grid with the distinct values of the chosen column and disables
        /// paging.
        /// </summary>
        private void FieldcomboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (null != FieldcomboBox.SelectedItem)
            {
                string Field = ((ComboBoxItem)FieldcomboBox.SelectedItem).Content.ToString();
                ReadIndexTableInfo(_dbName, _tableName, _curDG, Field);

                // Clearing _isData after the call still counts, because ComplateWork runs later on
                // the dispatcher and so leaves the combo box and its selection untouched.
                _isData = false;
                pageNum.Content = "0/0";

                nBtn.IsEnabled = false;
                lBtn.IsEnabled = false;
                fBtn.IsEnabled = false;
                pBtn.IsEnabled = false;
            }
        }

        private void indexTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows the selected row's index and table names, with the comment and database name
            // as tooltips.
            if (indexTable.SelectedIndex > -1)
            {
                viewBtn.IsEnabled = true;
                indexTB.Text = ((DataRowView)indexTable.SelectedItem).Row["index_name"].ToString();
                indexTB.ToolTip = ((DataRowView)indexTable.SelectedItem).Row["comments"].ToString();

                tableTB.Text = ((DataRowView)indexTable.SelectedItem).Row["table_name"].ToString();
                tableTB.ToolTip = "库名:" + ((DataRowView)indexTable.SelectedItem).Row["db_name"].ToString();
            }
        }

        /// <summary>
        /// Clears both grids and reloads the index table from page 1 with a fresh count.
        /// </summary>
        private void refreshBtn_Click(object sender, RoutedEventArgs e)
        {
            indexTable.ItemsSource = null;
            indexTable.UpdateLayout();

            DetailTable.ItemsSource = null;
            DetailTable.UpdateLayout();

            _isFistQ = true;
            _isData = false;
            _dbName = "usesmdb";
            _tableName = "t_table_index";
            _curDG = this.indexTable;
            ReadIndexTableInfo(_dbName, _tableName, _curDG);

            // Both grids go back to full canvas width, undoing any slide left over from the detail
            // view.
            indexTable.Width = DetailTable.Width = bgCanvas.ActualWidth;
            viewBtn.IsEnabled = false;
            backBtn.IsEnabled = false;
            FieldcomboBox.IsEnabled = false;
            FieldcomboBox.Items.Clear();
            indexTB.Text = null;
            tableTB.Text = null;
        }
        //下页
        private void NextQuery(int Num)
        {
            // A page outside 1.._curTotal skips the query, but the buttons are still recomputed
            // below.
            if (Num >= 1 && Num <= _curTotal)
            {
                pageNum.Content = Num + "/" + _curTotal;
                // Page Num covers rows (Num-1)*30+1 up to Num*30+1, exclusive. For example, page 2
                // queries rn 31 to 60.
                ReadIndexTableInfo(_dbName, _tableName, _curDG, (Num - 1) * 30 + 1, (Num) * 30 + 1);
            }
            BtnStatus();
        }
        /// <summary>
        /// Page 1 of 3 enables only next/last, page 3 of 3 only first/prev, page 2 of 3 all four,
        /// and page 1 of 1 or 0 of 0 none.
        /// </summary>
        private void BtnStatus()
        {
            if (_curNum > 1 && _curNum < _curTotal)
            {
                nBtn.IsEnabled = true;
                lBtn.IsEnabled = true;
                fBtn.IsEnabled = true;
                pBtn.IsEnabled = true;
            }
            else
            {
                if (_curNum < _curTotal)
                {
                    nBtn.IsEnabled = true;
                    lBtn.IsEnabled = true;
                }
                else
                {
                    nBtn.IsEnabled = false;
                    lBtn.IsEnabled = false;
                }
                if (_curNum > 1)
                {
                    fBtn.IsEnabled = true;
                    pBtn.IsEnabled = true;
                }
                else
                {
                    fBtn.IsEnabled = false;
                    pBtn.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Each page button sets _curNum first; NextQuery then loads that page and updates the
        /// buttons.
        /// </summary>
        private void fBtn_Click(object sender, RoutedEventArgs e)
        {
            _curNum = 1;
            NextQuery(_curNum);
        }

        private void pBtn_Click(object sender, RoutedEventArgs e)
        {
            _curNum--;
            NextQuery(_curNum);
        }

        private void nBtn_Click(object sender, RoutedEventArgs e)
        {
            _curNum++;
            NextQuery(_curNum);
        }

        private void lBtn_Click(object sender, RoutedEventArgs e)
        {
            _curNum = _curTotal;
            NextQuery(_curNum);
        }
        //逻辑
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is only valid while the left button is down, so the check guards it.
            if (e.LeftButton == MouseButtonState.Pressed)
                DragMove();
        }

        private void closeBtn_Click(object sender, RoutedEventArgs e)
        {
            // Listeners are notified before the window closes.
            if (null != CloseEvent)
            {
                CloseEvent();
            }
            this.Close();

        }
    }
}
