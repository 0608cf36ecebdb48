/*
 * A window that either edits or adds a row in the SPE event table through parameterized Oracle
 * SQL. The eight-argument constructor opens the edit tab, fills its boxes and keeps the original
 * values; the parameterless one opens the insert tab with empty boxes. Each confirm button asks
 * for confirmation, validates with CheckInput, and turns "yyyy-MM-dd HH:mm" text into a
 * twelve-digit "yyyyMMddHHmm" string. Exactly one affected row counts as success, which sets flag
 * and closes the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Util;
using DbFactory = PlotChart.DbFactory;
using DbType = PlotChart.DbType;
using System.Text.RegularExpressions;
namespace NetAnalysis.Pages
{
    /// <summary>
    /// 手动插入数据库页面
    /// </summary>
    public partial class InsertDB : Window
    {
        #region 字段属性
        /// <summary>
        /// Set to true only after a successful update or insert, just before the window closes, so
        /// the opener can tell whether the table changed.
        /// </summary>
        public bool flag = false;
        /// <summary>
        /// 这些变量用于对修改记录进行定位
        /// </summary>
        private string Start;
        private string Max;
        private string Proton;
        private string CME;
        private string Flare;
        private string Xray;
        private string Location;
        private string Region;
        #endregion

        #region 构造函数
        /// <summary>
        /// Insert mode selects the second tab, blanks the new-row boxes and disables the edit tab's
        /// Insert and Cancel buttons.
        /// </summary>
        public InsertDB()
        {
            InitializeComponent();
            tabControl1.SelectedIndex = 1;
            Insert_tb1.Text = "";
            Insert_tb2.Text = "";
            Insert_tb3.Text = "";
            Insert_tb4.Text = "";
            Insert_tb5.Text = "";
            Insert_tb6.Text = "";
            Insert_tb7.Text = "";
            Insert_tb8.Text = "";
            Insert.IsEnabled = false;
            Cancel.IsEnabled = false;
        }
        /// <summary>
        /// Edit mode takes its arguments in the order Start, Max, proton, CME, flare max time,
        /// X-ray, location and region, fills tb1 to tb8 in that order and keeps them in the fields.
        /// Start and Max must already be in "yyyy-MM-dd HH:mm" form, because Insert_Click cuts them
        /// by position.
        /// </summary>
        public InsertDB(string a, string b, string c, string d, string e, string f, string g, string h)
        {
            InitializeComponent();
            tabControl1.SelectedIndex = 0;
            tb1.Text = a;
            tb2.Text = b;
            tb3.Text = c;
            tb4.Text = d;
            tb5.Text = e;
            tb6.Text = f;
            tb7.Text = g;
            tb8.Text = h;
            Start = a;
            Max = b;
            Proton = c;
            CME = d;
            Flare = e;
            Xray = f;
            Location = g;
            Region = h;
        }
        #endregion

        #region 数据修改
        /// <summary>
        /// 当点击确定时触发的事件 修改数据库数据
        /// </summary>
        private void Insert_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult res = MessageBox.Show("此操作会修改数据库中的原始数据，请慎重操作。\r\n\r\n点击”确定“完成修改\r\n\r\n点击“取消”撤消操作", "Warning", MessageBoxButton.OKCancel);
            if (res == MessageBoxResult.OK)
            {
                // Validation runs only after the user confirms; if it fails, CheckInput has
                // already shown its messages and nothing is written.
                if (!CheckInput()) 
                    return;
                // The row is matched on starttime_pro and maxtime_pro, taken from the original
                // Start and Max Time, so editing tb1 or tb2 does not move the target row.
                string sql = "update " + App.GetTable("T_SWPC_SPE_EVENT_LIST") +
                    " set maxtime_xray=:maxtime_xray" +
                    " , xray=:xray" +
                    " , region=:region" +
                    " , location=:location" +
                    " , proton=:proton" +
                    " , associated_cme=:associated_cme" +
                    " where starttime_pro=:starttime_pro and  maxtime_pro=:maxtime_pro";
                // Each time string is cut at the fixed offsets 0, 5, 8, 11 and 14 to drop the
                // separators, so "2012-03-07 01:05" becomes "201203070105". The tb5 value is
                // length-checked by CheckInput; the other box values are bound untrimmed.
                System.Data.IDataParameter[] parameters = new System.Data.IDataParameter[]
                {
                    new System.Data.OracleClient.OracleParameter("maxtime_xray", tb5.Text.Substring(0, 4) + tb5.Text.Substring(5, 2) + tb5.Text.Substring(8, 2) + tb5.Text.Substring(11, 2) + tb5.Text.Substring(14, 2)),
                    new System.Data.OracleClient.OracleParameter("xray", tb6.Text),
                    new System.Data.OracleClient.OracleParameter("region", tb8.Text),
                    new System.Data.OracleClient.OracleParameter("location", tb7.Text),
                    new System.Data.OracleClient.OracleParameter("proton", tb3.Text),
                    new System.Data.OracleClient.OracleParameter("associated_cme", tb4.Text),
                    new System.Data.OracleClient.OracleParameter("starttime_pro", Start.Substring(0, 4) + Start.Substring(5, 2) + Start.Substring(8, 2) + Start.Substring(11, 2) + Start.Substring(14, 2)),
                    new System.Data.OracleClient.OracleParameter("maxtime_pro", Max.Substring(0, 4) + Max.Substring(5, 2) + Max.Substring(8, 2) + Max.Substring(11, 2) + Max.Substring(14, 2))
                };
                // Success needs exactly one affected row. If no row has the stored Start and Max,
                // or more than one row is affected, failure is reported and the window stays open.
                if (DbFactory.GetOperator(DbType.Oracle, App.GetValueFromConfig(App.connKey)).ExecuteNonQuery(sql, parameters) == 1)
                {
                    flag = true;
                    Other.Msg("插入成功。");
                    this.Close();
                }
                else
                    Other.Msg("插入失败。");
            }
        }
        #endregion

        #region 关闭窗口
        /// <summary>
        /// Closes without writing, so flag stays false.
        /// </summary>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 输入检查
        /// <summary>
        /// 检查文本格式是否正确
        /// </summary>
        /// <param name="flag">flag = false 表示是修改数据库数据 否则为插入操作</param>
        private bool CheckInput(bool flag = false)
        {
            // Returns true when no rule fails; otherwise every failed rule's message is joined and
            // shown in a single box. The regexes are unanchored, so each only requires its pattern
            // to appear somewhere, and the length and last-character checks narrow them.
            string error = "";
            if (flag == true)
            {
                // Insert mode first requires both Start and Max Time; if either is blank, only
                // that message is shown and no other box is checked.
                if (Insert_tb1.Text.Trim() != "" && Insert_tb2.Text.Trim() != "")
                {
                    if ((!Regex.IsMatch(Insert_tb1.Text, @"(\d{4})-(\d{2})-(\d{2}) (\d{2}):(\d{2})")) || Insert_tb1.Text.Trim().Length != 16)
                        error += "请输入正确的Start日期格式。\r\n";
                    if ((!Regex.IsMatch(Insert_tb2.Text, @"(\d{4})-(\d{2})-(\d{2}) (\d{2}):(\d{2})")) || Insert_tb2.Text.Trim().Length != 16)
                        error += "请输入正确的MaxTime日期格式。\r\n";
                    // The proton count must contain a digit and end with a digit, so an empty box
                    // fails: "12" passes and "12a" fails.
                    if ((!Regex.IsMatch(Insert_tb3.Text, @"(\d+)")) || (Insert_tb3.Text.Trim() != "" && (!Regex.IsMatch(Insert_tb3.Text[Insert_tb3.Text.Length - 1].ToString(), @"(\d+)"))))
                        error += "请输入正确的质子事件。\r\n";
                    // Because && binds tighter than ||, the length test stands alone: the flare
                    // max time must be exactly 16 characters after trimming, so an empty box is
                    // rejected.
                    if (Insert_tb5.Text != "" && !Regex.IsMatch(Insert_tb5.Text, @"(\d{4})-(\d{2})-(\d{2}) (\d{2}):(\d{2})") || Insert_tb5.Text.Trim().Length != 16)
                        error += "请输入正确的Flare MaxTime日期格式。\r\n";
                    // The X-ray class may be empty; otherwise it needs M, X or C followed by
                    // digits somewhere and must end with a digit, so "X2" passes and "X" fails.
                    if ((Insert_tb6.Text.Trim() != "" && !Regex.IsMatch(Insert_tb6.Text, @"([MXCmxc]\d+)")) || (Insert_tb6.Text.Trim() != "" && !Regex.IsMatch(Insert_tb6.Text[Insert_tb6.Text.Length - 1].ToString(), @"(\d+)")))
                        error += "请输入正确的耀斑值。\r\n";
                    // The location must be exactly six characters after trimming, such as
                    // "N12W34", so an empty box fails here as well.
                    if (Insert_tb7.Text != "" && !Regex.IsMatch(Insert_tb7.Text, @"([NSns]\d{2}[EWwe]\d{2})") || Insert_tb7.Text.Trim().Length != 6)
                        error += "请输入正确的位置。\r\n";
                    // The region follows the proton rule: it must contain at least one digit and
                    // end with one.
                    if ((!Regex.IsMatch(Insert_tb8.Text, @"(\d+)")) || (Insert_tb8.Text.Trim() != "" && (!Regex.IsMatch(Insert_tb8.Text[Insert_tb8.Text.Length - 1].ToString(), @"(\d+)"))))
                        error += "请输入正确的区域。\r\n";
                }
                else
                    error = "请输入Start和Max Time。";
            }
            else
            {
                // Edit mode applies the same rules to tb3 and tb5 to tb8. Start and Max are not
                // checked here because the update uses the stored originals, and the CME box has
                // no rule in either mode.
                if ((!Regex.IsMatch(tb3.Text, @"(\d+)")) || (tb3.Text.Trim() != "" && (!Regex.IsMatch(tb3.Text[tb3.Text.Length - 1].ToString(), @"(\d+)"))))
                    error += "请输入正确的质子事件。\r\n";
                if (tb5.Text.Trim() != "" && !Regex.IsMatch(tb5.Text, @"(\d{4})-(\d{2})-(\d{2}) (\d{2}):(\d{2})") || tb5.Text.Trim().Length!=16)
                    error += "请输入正确的日期格式。\r\n";
                if ((tb6.Text.Trim() != "" && !Regex.IsMatch(tb6.Text, @"([MXCmxc]\d+)")) || (tb6.Text.Trim() != "" && !Regex.IsMatch(tb6.Text[tb6.Text.Length - 1].ToString(), @"(\d+)")))
                    error += "请输入正确的耀斑值。\r\n";
                if (tb7.Text.Trim() != "" && !Regex.IsMatch(tb7.Text, @"([NSns]\d{2}[EWwe]\d{2})") || tb7.Text.Trim().Length != 6)
                    error += "请输入正确的位置。\r\n";
                if ((!Regex.IsMatch(tb8.Text, @"(\d+)")) || (tb8.Text.Trim() != "" && (!Regex.IsMatch(tb8.Text[tb8.Text.Length - 1].ToString(), @"(\d+)"))))
                    error += "请输入正确的区域。\r\n";
            }
            if (error != "")
            {
                MessageBox.Show(error, "警告");
                return false;
            }
            else
                return true;
        }


        private void txt_time_KeyDown(object sender, KeyEventArgs e)
        {
        }
        #endregion

        #region 手动插入
        /// <summary>
        /// 手动进行插入操作
        /// </summary>
        private void Insert_New_Click(object sender, RoutedEventArgs e)
        {
            MessageBoxResult res = MessageBox.Show("此操作会修改数据库中的原始数据，请慎重操作。\r\n\r\n点击”确定“完成修改\r\n\r\n点击“取消”撤消操作", "Warning", MessageBoxButton.OKCancel);
            if (res == MessageBoxResult.OK)
            {
                // Passing true selects the insert-mode rules, which ensure Insert_tb1, Insert_tb2
                // and Insert_tb5 hold at least 16 characters before the substrings below run.
                if (!CheckInput(true))
                    return;
                string sql = "insert into " + App.GetTable("T_SWPC_SPE_EVENT_LIST") +
                    " (starttime_pro,maxtime_pro,maxtime_xray,xray,location,region,proton,associated_cme) values (" +
                    ":starttime_pro,:maxtime_pro,:maxtime_xray,:xray,:location,:region,:proton,:associated_cme)";
                // All three times are reduced to twelve digits as in Insert_Click, and the
                // remaining values are trimmed before binding.
                System.Data.IDataParameter[] parameters = new System.Data.IDataParameter[]
                {
                    new System.Data.OracleClient.OracleParameter("starttime_pro", Insert_tb1.Text.Substring(0,4)+Insert_tb1.Text.Substring(5,2)+Insert_tb1.Text.Substring(8,2)+Insert_tb1.Text.Substring(11,2)+Insert_tb1.Text.Substring(14,2)),
                    new System.Data.OracleClient.OracleParameter("maxtime_pro", Insert_tb2.Text.Substring(0,4)+Insert_tb2.Text.Substring(5,2)+Insert_tb2.Text.Substring(8,2)+Insert_tb2.Text.Substring(11,2)+Insert_tb2.Text.Substring(14,2)),
                    new System.Data.OracleClient.OracleParameter("maxtime_xray", Insert_tb5.Text.Substring(0,4)+Insert_tb5.Text.Substring(5,2)+Insert_tb5.Text.Substring(8,2)+Insert_tb5.Text.Substring(11,2)+Insert_tb5.Text.Substring(14,2)),
                    new System.Data.OracleClient.OracleParameter("xray", Insert_tb6.Text.Trim()),
                    new System.Data.OracleClient.OracleParameter("location", Insert_tb7.Text.Trim()),
                    new System.Data.OracleClient.OracleParameter("region", Insert_tb8.Text.Trim()),
                    new System.Data.OracleClient.OracleParameter("proton", Insert_tb3.Text.Trim()),
                    new System.Data.OracleClient.OracleParameter("associated_cme", Insert_tb4.Text.Trim())
                };
                // Exactly one inserted row counts as success; the window then closes with flag
                // set.
                if (DbFactory.GetOperator(DbType.Oracle,App.GetValueFromConfig(App.connKey)).ExecuteNonQuery(sql, parameters) == 1)
                {
                    flag = true;
                    Other.Msg("插入成功。");
                    this.Close();
                }
                else
                    Other.Msg("插入失败。");
            }
        }

        private void Cancel_New_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 获得焦点时清空文本框
        /// </summary>
        private void Insert_tb_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).Text = "";
        }
        #endregion
    }
}
