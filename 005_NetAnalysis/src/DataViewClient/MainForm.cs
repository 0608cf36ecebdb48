/*
 * Windows Forms view that draws remote time-series data on a chart control and shows image data
 * beside it, with tree views for choosing what to show. A background worker fetches the series
 * catalogue, whose comma-separated rows become a DataTable and two trees: a data tree built from
 * rows that are not path rows, and an image tree built from rows that are not value rows. Each
 * tree is pruned, and its children are sorted by numeric id. Checking data-tree leaves and calling
 * selectData_btn_Click builds chart areas and series from XML templates; query_btn_Click then
 * gathers their data codes, and a second worker fetches values into m_seriesDatas. SetChartDatas
 * pairs those values back to series by data code and sets the axis intervals, but only when the
 * chart holds exactly one series per data entry. Style files, data loaded from text files, manual
 * edits and chart resizing all act on the same chart, and series data is redrawn through
 * SetSpecifiedSeriesData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using DataViewClient.UtilControl;
using NetAnalysis.Common;
using NetAnalysis.Pages;
using ImageSaveInfo = VelteTix.ImageInfo;

namespace DataViewClient
{
    /// <summary>
    /// Form that owns the chart control fgchart and the image tree, while the data tree is handed
    /// in by its caller; it implements ISkinEngineManager and keeps query times, codes and fetched
    /// data in instance fields read by both the UI thread and the background workers.
    /// </summary>
    public class MainForm : Form, ISkinEngineManager
    {
        /// <summary>
        /// Subfolder of programPath that holds user style XML files;
        /// saveStyle_ToolStripMenuItem_Click creates it and ReadUserStylesToMenu lists the *.xml
        /// files in it.
        /// </summary>
        const string userStylePath = "UserStyles";
        /// <summary>
        /// Skin file name, joined to programPath whenever a skin engine is given its SkinFile.
        /// </summary>
        const string skinName = "fgSkin.ssk";

        //数据列表
        private BaseTreeView treeView_datas;

        //图表控件
        public ChartUtil.DrawChart fgchart;

        //日志文件名
        public static string LogName
        {
            // Fixed file name passed to Log.Write by every logging call in this form.
            get { return @"ClientLog.txt"; }
        }

        private string selectedNodeName = null;//用于判断是否点击了同一个节点

        /// <summary>
        /// Node whose Name apply_btn_Click hands to ShowChartElements after restyling.
        /// </summary>
        private TreeNode lastSelected = null;//最新一个被选中的树节点

        /// <summary>
        /// Raw catalogue rows from Remote.RemoteData.GetAllSeriesInfo; written by the series-list
        /// worker and read by its completion handler, each row a comma-separated record of at least
        /// ten fields parsed in GetSeriesTreeDatas.
        /// </summary>
        private string[] m_dic = null;//序列数据
        private List<string> m_search = new List<string>();//序列搜索关键字

        /// <summary>
        /// Runs GetAllSeriesInfo off the UI thread; MainForm_Shown and dataList_Menu_Click start it
        /// only when it is not already busy.
        /// </summary>
        private BackgroundWorker m_bwSeriesInfoList = new BackgroundWorker();//用于实时获取序列xml的线程
        /// <summary>
        /// Fetches values for every series on the chart; query_btn_Click fills m_codeList and
        /// m_badValueList before starting it, and its completion handler draws the result.
        /// </summary>
        private BackgroundWorker m_bwDatasList = new BackgroundWorker();//用于实时获取多序列数据的线程
        /// <summary>
        /// Has only a completion handler, so RunWorkerAsync finishes at once and the image load in
        /// m_bwImageDatas_RunWorkerCompleted runs on the UI thread.
        /// </summary>
        private BackgroundWorker m_bwImageDatas = new BackgroundWorker();//用于实时获取图象数据的线程

        /// <summary>
        /// Chart query range; both values must begin with an eight-digit yyyyMMdd date, because the
        /// worker and SetChartDatas slice characters by position to rebuild a dashed date.
        /// </summary>
        private string m_chart_startTime = "";
        private string m_chart_endTime = "";
        /// <summary>
        /// Equals m_chart_endTime unless every series code contains .1d, in which case the worker
        /// moves it one day earlier; SetChartDatas and the edit window title use it instead of the
        /// query end.
        /// </summary>
        private string m_chart_showEndTime = "";//图表显示用的结束时间
        /// <summary>
        /// Built by query_btn_Click in chart series order, in step with m_badValueList, with the
        /// trailing separator removed.
        /// </summary>
        private string m_codeList = "";//chart上的多序列用分号 “；” 分隔

        /// <summary>
        /// Image query range, formatted with m_img_TimeFormat by img_query_btn_Click and handed to
        /// imageShow.SetData when the image worker completes.
        /// </summary>
        private string m_img_startTime = "";
        private string m_img_endTime = "";
        /// <summary>
        /// DataCode of the first checked image-tree leaf at the time of the last image query.
        /// </summary>
        private string m_imgCode = "";

        /// <summary>
        /// Default format only; img_query_btn_Click replaces it with the chosen node's TimeFormat
        /// stripped of dashes, spaces and colons.
        /// </summary>
        private string m_img_TimeFormat = "yyyyMMdd";//用于转换时间格式
        private string m_img_QueryCondition = "";//图象序列字段集合

        /// <summary>
        /// Semicolon-joined BadValue attributes of the chart series, built alongside m_codeList and
        /// sent with it to GetSeriesData.
        /// </summary>
        private string m_badValueList = "";


        /// <summary>
        /// One entry per chart series; SetChartDatas only draws when its count equals
        /// fgchart.Series.Count, and it pairs entries with series by data code, not by position.
        /// </summary>
        private List<SeriesDataArray> m_seriesDatas = new List<SeriesDataArray>();//chart中包含的序列数据

        /// <summary>
        /// Root that AddToParentXelement attaches elements under, nesting each one beneath the
        /// element whose id equals its pid.
        /// </summary>
        private XElement m_ConfigXel = new XElement("Config");

        /// <summary>
        /// Program folder ending in a directory separator, from GetProgramPath; template, style,
        /// skin and image-cache paths are built by appending to it.
        /// </summary>
        private string programPath = "";//软件启动路径

        //数据树表
        private System.Data.DataTable tableNameDatas = null;

        //点击临时图标按钮左右键的状态标识
        private bool isChartInit = true;

        /// <summary>
        /// 实例化数据源列表
        /// </summary>
        /// <param name="treeView_datasPar">传入的数据源列表</param>
        public MainForm(BaseTreeView treeView_datasPar)
        {
            // Creates fgchart, the image tree and the other controls used by later handlers; the
            // data tree is not among them and comes from the caller.
            InitializeComponent();
            treeView_datas = treeView_datasPar;

            // Deletes the ImageDatas cache folder that MainForm_Load creates.
            this.FormClosed += new FormClosedEventHandler(MainForm_FormClosed);

            //获取数据列表
            m_bwSeriesInfoList.DoWork += new DoWorkEventHandler(m_bwSeriesInfoList_DoWork);
            // The completion handler marshals back through BeginInvoke before rebuilding both
            // trees from m_dic.
            m_bwSeriesInfoList.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bwSeriesInfoList_RunWorkerCompleted);

            //获取队列和数据
            m_bwDatasList.DoWork += new DoWorkEventHandler(m_bwDatasList_DoWork);
            // The completion handler draws the fetched data through SetChartDatas.
            m_bwDatasList.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bwDatasList_RunWorkerCompleted);

            //获取图象数据
            m_bwImageDatas.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bwImageDatas_RunWorkerCompleted);

            //获取程序路径
            programPath = GetProgramPath();

        }

        /// <summary>
        /// 获取当前程序路径
        /// </summary>
        /// <returns></returns>
        public static string GetProgramPath()
        {
            // The started program's folder, ending in its separator (under Mono the process is
            // mono itself). Callers append folder and file names directly.
            string tmpProPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
            // On Windows a base directory of C:\App\ loses its trailing slash and gains one
            // separator again, so the result ends in exactly one separator whether or not the
            // input did.
            return tmpProPath;
        }

        /// <summary>
        /// Removes the ImageDatas cache under programPath when the form closes; any exception from
        /// the deletion is swallowed.
        /// </summary>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                //删除图形中间件文件
                CommonClass.DeleteDirectory(programPath+"ImageDatas");
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }

        /// <summary>
        /// 隐藏操作页面
        /// </summary>
        private void SetUI()
        {
            // Scans appSettings add elements for key admin whose attribute named Value equals a
            // fixed string; the result is kept in this local.
            bool isAdmin = false;

            string exeName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;//获取当前程序的地址
            // Only the text after the last backslash is kept, so XDocument.Load resolves the
            // config file name against the current working directory rather than the program
            // folder.
            exeName = exeName.Substring(exeName.LastIndexOf('\\') + 1);
            XDocument xdoc = XDocument.Load(exeName + ".config");//加载当前程序配置文件
            var elementAdmin = xdoc.Element("configuration").Element("appSettings").Elements("add");//获取节点集合

            //查找管理员节点
            foreach (XElement xel in elementAdmin)
            {
                // Every add element must carry a key attribute, and a matching one must carry
                // Value, or the attribute lookup throws NullReferenceException.
                if (xel.Attribute("key").Value.ToString().Equals("admin"))
                {
                    if (xel.Attribute("Value").Value.ToString().Equals("3.1415926"))
                    {
                        isAdmin = true;
                        break;
                    }
                }
            }

            if (!isAdmin)
            {
            }
        }

        /// <summary>
        /// 窗体加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //触发selectedIndexChanged事件
            tabControl_operation.SelectedIndex = 1;
            tabControl_operation.SelectedIndex = 0;
            tabControl_conten.SelectedIndex = 1;
            tabControl_conten.SelectedIndex = 0;

            //创建程序文件夹下的中间文件夹（用于图象）
            if (!Directory.Exists(programPath + @"ImageDatas\"))
            {
                try
                {
                    Directory.CreateDirectory(programPath + @"ImageDatas\");
                }
                catch (Exception ex)
                {
                    Log.Write(LogName, ex.Message, Log.LogLevel.E);
                }
            }

            //显示日历
            DateTime endDate;
            DateTime nDate = DateTime.Now;
            nDate = nDate.Date;
            // The default image range is the two days ending at tomorrow's midnight: loaded at
            // 10:00 on day D, the start is D−1 00:00 and the end is D+1 00:00, covering yesterday
            // and today in full.
            endDate = nDate.AddDays(1);

            img_dtp_start.Value = endDate.AddDays(-2);
            img_dtp_end.Value = endDate;

            //初始化图表
            fgchart.ChartXML = fgchart.GetBaseXml();
            // Starts the chart from DrawChart's base XML and stores it in ChartXML; saveStyle
            // later writes that property to disk.
            fgchart.CreateByXML(fgchart.ChartXML);

            //图表双击事件
            fgchart.ChartMouseDoubleClick += new EventHandler(fgchart_ChartMouseClick);
            // Both double-click events go to one handler, which acts only when its argument is
            // exactly a MouseEventArgs.
            fgchart.ChartElementDoubleClick +=new MouseEventHandler(fgchart_ChartMouseClick);

            if (m_skinEnable)
            {
                skinEngine1.SkinFile = programPath + @"\" + skinName;
                skinEngine1.SkinDialogs = false;
            }

            // Hooked here rather than in the designer because treeView_datas comes from the
            // caller; the handler sets the Load/Edit data menu items' enabled state on
            // right-click.
            treeView_datas.MouseDown += new MouseEventHandler(treeView_datas_MouseDown);
        }

        /// <summary>
        /// 是否启用皮肤
        /// </summary>
        /// <param name="isEnable"></param>
        public void setSkinEngineEnable(bool isEnable)
        {
            // Does nothing unless m_skinEnable is true. Enabling builds a new skin engine with the
            // designer's settings plus the skin file and activates it; disabling disposes the
            // current engine and clears the field. Exceptions on either path are swallowed.
            if (m_skinEnable)
            {
                if (isEnable)
                {
                    try
                    {
                        skinEngine1 = new Sunisoft.IrisSkin.SkinEngine();
                        skinEngine1.__DrawButtonFocusRectangle = true;
                        skinEngine1.DisabledButtonTextColor = System.Drawing.Color.Gray;
                        skinEngine1.DisabledMenuFontColor = System.Drawing.SystemColors.GrayText;
                        skinEngine1.InactiveCaptionColor = System.Drawing.SystemColors.InactiveCaptionText;
                        skinEngine1.SerialNumber = "";
                        skinEngine1.SkinFile = programPath + @"\" + skinName;
                        skinEngine1.Active = true;
                        skinEngine1.SkinDialogs = false;
                    }
                    catch (Exception e)
                    {
                    }
                }
                else
                {
                    try
                    {
                        skinEngine1.Dispose();
                        skinEngine1 = null;
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 查看fgChart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            //初始化序列列表信息
            if (!m_bwSeriesInfoList.IsBusy)
                m_bwSeriesInfoList.RunWorkerAsync();

            //初始化区域序列列表框
            ShowChartElements(null);

            //初始化style菜单
            ReadUserStylesToMenu();
        }

        /// <summary>
        /// 读取用户style文件
        /// </summary>
        private void ReadUserStylesToMenu()
        {
            // Creates one menu item per *.xml file in the user style folder, named without the
            // extension and tagged with the full path for tsi_Click, so Trend.xml yields an item
            // named Trend; errors reading the folder are ignored.
            if (Directory.Exists(programPath + userStylePath))
            {
                try
                {
                    DirectoryInfo theDir = new DirectoryInfo(programPath + userStylePath);
                    FileInfo[] files = theDir.GetFiles("*.xml");
                    foreach (FileInfo file in files)
                    {
                        string name = file.Name.Replace(file.Extension, "");
                        ToolStripMenuItem tsi = new ToolStripMenuItem(name);
                        tsi.Tag = file.FullName;
                        tsi.Click += new EventHandler(tsi_Click);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void tsi_Click(object sender, EventArgs e)
        {
            // Clears the chart, rebuilds it from the chosen file's root element, refreshes the
            // area/series view and then reruns the data query so the new series receive values.
            fgchart.clear();
            ToolStripMenuItem tsi = sender as ToolStripMenuItem;
            if (null != tsi)
            {
                XDocument xdoc = XDocument.Load((string)tsi.Tag);
                fgchart.CreateByXML(xdoc.Root);

                // The loaded root must contain a Chart.ChartArea element; otherwise this count
                // throws before the view is refreshed.
                Console.WriteLine("Area数目:" + xdoc.Root.Element("Chart.ChartArea").Elements().Count());

                ShowChartElements(null);//显示图标元素，就是序列，坐标区域
                query_btn_Click(null, null);//绑定数据
            }
        }

        private void m_bwImageDatas_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // imageShow receives the range, code and program folder captured by
            // img_query_btn_Click; whatever happens, the finally block re-enables the query button
            // and sets the finished label, undoing what the click set.
            try
            {
                imageShow.SetData(m_img_startTime, m_img_endTime, m_imgCode, programPath);
            }
            catch (Exception)
            {
            }
            finally
            {
                img_query_btn.Enabled = true;
                img_info_label.Text = "查询结束";
            }
        }

        private void m_bwDatasList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the fetch; SetChartDatas returns false only when the
            // series count and the data count differ.
            if (this.SetChartDatas())
            {
                //查询数据成功
            }
            else
            {
                //查询数据失败
            }
        }

        private void m_bwDatasList_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Reset on every run, so the display end only moves back a day when the check
                // below holds for this query.
                m_chart_showEndTime = m_chart_endTime;
                // All three inputs must be set; otherwise m_seriesDatas keeps the placeholders
                // built by query_btn_Click.
                if (!String.IsNullOrEmpty(m_chart_startTime) && !String.IsNullOrEmpty(m_chart_endTime) && !String.IsNullOrEmpty(m_codeList))
                {
                    // Dashes are stripped from both times before the call, so a compact yyyyMMdd
                    // range is sent, with the codes and bad values as semicolon lists.
                    List<SeriesDataArray> tmpdatas = Remote.RemoteData.GetSeriesData(m_chart_startTime.Replace("-", ""), m_chart_endTime.Replace("-", ""), m_codeList, m_badValueList);

                    // A null or empty result leaves the placeholders in place, so the counts still
                    // match when SetChartDatas runs.
                    if (tmpdatas != null && tmpdatas.Count > 0)
                    {
                        m_seriesDatas = tmpdatas;
                        bool DATA = true;

                        // DATA stays true only if every code contains .1d in any letter case; a
                        // single other code keeps the display end equal to the query end.
                        for (int i = 0; i < m_seriesDatas.Count; i++)
                        {
                            //存在非“.1D”，则认为有内外，不进行特殊处理
                            if (!m_seriesDatas[i].code.ToLower().Contains(".1d"))
                            {
                                DATA = false;
                                break;
                            }
                        }

                        if (DATA)
                        {
                            //收盘数据，修改显示时间范围

                            string meStr = m_chart_endTime.Substring(0, 4) + "-" + m_chart_endTime.Substring(4, 2) + "-" + m_chart_endTime.Substring(6, 2);



                            DateTime me = DateTime.Parse(meStr);

                            me = me.AddDays(-1);

                            m_chart_showEndTime = me.ToString("yyyyMMdd");
                        }



                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the completion handler still runs and
                // draws whatever m_seriesDatas holds.
                Log.Write(LogName, "获取chart数据出错：" + ex.Message, Log.LogLevel.E);
            }
        }

        /// <summary>
        /// 数据源查询线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_bwSeriesInfoList_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BeginInvoke queues the tree rebuild on the form's message loop; the trees are
            // re-enabled after the rebuild whether it returns true or false.
            this.BeginInvoke(new Action(() =>
            {
                if (GetSeriesTreeDatas(m_dic))
                {
                }
                else
                {
                }

                //解除锁定
                this.treeView_datas.Enabled = true;
                this.treeView_img.Enabled = true;
            }));
        }

        /// <summary>
        /// 实时查询序列信息的线程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_bwSeriesInfoList_DoWork(object sender, DoWorkEventArgs e)
        {
            try 
            {
                // Both trees are disabled for the duration of the fetch; the image tree is
                // disabled through BeginInvoke.
                this.treeView_datas.Enabled = false;
                this.treeView_img.BeginInvoke(new Action(() => { this.treeView_img.Enabled = false; }));

                // Stores the catalogue for the completion handler; on failure m_dic keeps its
                // previous value and the error is logged.
                m_dic = Remote.RemoteData.GetAllSeriesInfo();
            }
            catch (Exception ex)
            {
                Log.Write(LogName, "获取数据信息列表出错：" + ex.Message, Log.LogLevel.E);
            }
        }

        /// <summary>
        /// 初始化数据列表
        /// </summary>
        /// <param name="dic"></param>
        private bool GetSeriesTreeDatas(string[] dic)
        {
            // Rebuilds both trees from scratch. It clears them, turns each catalogue row into a
            // DataTable row, builds the data tree from rows that are not path rows and the image
            // tree from rows that are not value rows, then prunes and sorts each tree. It returns
            // false when no catalogue is available.
            bool isOk = false;

            //清空列表
            treeView_datas.BeginUpdate();
            TreeNodeCollection nodes = treeView_datas.Nodes;
            nodes.Clear();
            treeView_datas.EndUpdate();

            treeView_img.BeginUpdate();
            TreeNodeCollection nodes_img = treeView_img.Nodes;
            nodes_img.Clear();
            treeView_img.EndUpdate();

            try
            {
                // The catalogue is fetched again here and replaces the argument; if this call
                // throws, the array passed in is used instead.
                dic = Remote.RemoteData.GetAllSeriesInfo();
            }
            catch (Exception e)
            {
                Log.Write(LogName, "private bool InitSeriesDatas(string[] dic) " + "\r\n" + e.Message, Log.LogLevel.E);
            }

            if (null != dic)
            {
                // This local table is stored in treeView_datas.Tag below; SetSpecifiedSeriesData
                // later queries it by DataCode to read DateOff.
                System.Data.DataTable tableNameDatas = new System.Data.DataTable();
                tableNameDatas.Columns.Add("PID");//父节点id
                tableNameDatas.Columns.Add("ID");//自己节点ID
                tableNameDatas.Columns.Add("Name");//序列名称
                tableNameDatas.Columns.Add("DataCode");
                tableNameDatas.Columns.Add("BadValue");
                tableNameDatas.Columns.Add("Type");
                tableNameDatas.Columns.Add("TimeFormat");
                tableNameDatas.Columns.Add("DateOff");
                tableNameDatas.Columns.Add("QueryCondition");
                tableNameDatas.Columns.Add("Tip");

                for (int i = 0; i < dic.Length; i++)
                {
                    System.Data.DataRow dr = tableNameDatas.NewRow();
                    // Each row needs at least ten comma-separated fields in the order ID, PID,
                    // Name, DataCode, BadValue, Type, TimeFormat, DateOff, QueryCondition, Tip;
                    // fewer fields throw IndexOutOfRangeException, and a comma inside a field
                    // shifts every field after it.
                    string[] df = dic[i].Split(',');
                    // The record lists ID before PID; any field reading None after trimming is
                    // stored as an empty string.
                    dr["PID"] = ReplaceNone(df[1]);
                    dr["ID"] = ReplaceNone(df[0]);
                    dr["Name"] = ReplaceNone(df[2]);
                    dr["DataCode"] = ReplaceNone(df[3]);
                    dr["BadValue"] = ReplaceNone(df[4]);
                    dr["Type"] = ReplaceNone(df[5]);
                    // TimeFormat, DateOff and QueryCondition all pass through DbFormat2TimeFormat,
                    // which rewrites only exact matches of its known patterns and leaves any other
                    // text as it is.
                    dr["TimeFormat"] = DbFormat2TimeFormat(ReplaceNone(df[6]));
                    dr["DateOff"] = DbFormat2TimeFormat(ReplaceNone(df[7]));
                    dr["QueryCondition"] = DbFormat2TimeFormat(ReplaceNone(df[8]));
                    dr["Tip"] = ReplaceNone(df[9]);
                    tableNameDatas.Rows.Add(dr);
                }

                //序列列表
                treeView_datas.Tag = tableNameDatas;

                //节点文字后补空格
                string textPadding = "                                                                   ";

                //按数据信息加载

                for (int i = 0; i < tableNameDatas.Rows.Count; i++)
                {
                    // The lookup by "type" finds the Type column because DataTable falls back to a
                    // case-insensitive name match; path rows go only to the image tree.
                    if (!tableNameDatas.Rows[i]["type"].ToString().Equals("path"))
                    {
                        // tn carries trailing spaces for display; tn1 is never added to a tree and
                        // only carries the same DataRow to the context menu handlers.
                        TreeNode tn = new TreeNode(tableNameDatas.Rows[i]["Name"].ToString() + textPadding);
                        TreeNode tn1 = new TreeNode(tableNameDatas.Rows[i]["Name"].ToString());

                        tn.Tag = tableNameDatas.Rows[i];
                        tn1.Tag = tableNameDatas.Rows[i];

                        // Only rows with a data code get the Load/Edit menu; Edit starts disabled,
                        // and treeView_datas_MouseDown later toggles both items by checked state
                        // and fetched data.
                        if (!string.IsNullOrEmpty(tableNameDatas.Rows[i]["DataCode"].ToString()))
                        {
                            tn.ContextMenu = new ContextMenu();

                            //添加右键菜单mi_load_data
                            MenuItem mi = new MenuItem();
                            mi.Text = "Load data";
                            mi.Name = "mi_load_data";
                            mi.Click += new EventHandler(LoadSeriesData_Menu_Click);
                            mi.Enabled = true;
                            mi.Tag = tn1;

                            tn.ContextMenu.MenuItems.Add(mi);

                            MenuItem mi1 = new MenuItem();
                            mi1.Text = "Edit data";
                            mi1.Name = "mi_edit_data";
                            mi1.Click += new EventHandler(EditSeriesData_Menu_Click);
                            mi1.Enabled = false;
                            mi1.Tag = tn1;

                            tn.ContextMenu.MenuItems.Add(mi1);

                        }

                        //添加节点
                        AddToParent(treeView_datas, tn);

                        // Level is read after insertion, so the icon follows depth in
                        // imageList_tv: a root gets image 0, its child image 1, and so on. A node
                        // whose parent was not found stays detached with Level 0.
                        tn.ImageIndex = tn.Level;
                        tn.SelectedImageIndex = tn.Level;
                    }
                }

                //移除“数据源”Level = 3
                RemoveStr(treeView_datas, "value");
                // After pruning, children are ordered by numeric ID, while the top-level nodes
                // keep their insertion order.
                SortTreeViewById(treeView_datas);

                for (int i = 0; i < tableNameDatas.Rows.Count; i++)
                {
                    // The image tree takes every row whose Type is not value, then keeps only
                    // branches ending in path leaves.
                    if (!tableNameDatas.Rows[i]["type"].ToString().Equals("value"))
                    {
                        TreeNode tn = new TreeNode(tableNameDatas.Rows[i]["Name"].ToString());
                        tn.Tag = tableNameDatas.Rows[i];
                        AddToParent(treeView_img, tn);

                        tn.ImageIndex = tn.Level;
                        tn.SelectedImageIndex = tn.Level;
                    }
                }

                //移除有“路径”，但无数据集合的节点
                RemoveStr(treeView_img, "path");
                SortTreeViewById(treeView_img);
                isOk = true;
            }

            return isOk;
        }

        /// <summary>
        /// DatLoad 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadSeriesData_Menu_Click(object sender, EventArgs e)
        {
            // The menu item's Tag is the unpadded twin node built in GetSeriesTreeDatas, and that
            // node's Tag is the catalogue DataRow.
            TreeNode tn = (sender as MenuItem).Tag as TreeNode;
            if (null != tn)
            {
                // The menu item is only enabled when fetched data exists for this code, so sda is
                // expected to be non-null here.
                SeriesDataArray sda = m_seriesDatas.Find(v => v.code.Equals(((System.Data.DataRow)tn.Tag)["DataCode"].ToString()));
                string name = ((System.Data.DataRow)tn.Tag)["Name"].ToString().Trim();

                System.Data.DataTable data = null;
                data = new System.Data.DataTable();
                // Columns hold the date, the value and copies of both as originals, the same order
                // the edit window uses.
                data.Columns.Add(new System.Data.DataColumn("日期"));
                data.Columns.Add(new System.Data.DataColumn(name));
                data.Columns.Add(new System.Data.DataColumn("原始日期"));
                data.Columns.Add(new System.Data.DataColumn("原始" + name));

                if (null != data)
                {
                    //读取数据
                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Title = "Choose the file";
                    ofd.Filter = "txt (*.txt)|*.txt";

                    if (DialogResult.OK == ofd.ShowDialog())
                    {
                        data.Clear();
                        // The chosen text file replaces the series data; the chart is redrawn only
                        // when a series with the same DataCode exists.
                        DataWindow.ReadDataToDataTable(ofd.FileName, data);

                        sda.SetDatas(data);

                        Series targetSeries = getSeriesByDataCode(sda.code, fgchart);
                        if (null != targetSeries)
                        {
                            SetSpecifiedSeriesData(sda, fgchart, targetSeries);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 编辑数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditSeriesData_Menu_Click(object sender, EventArgs e)
        {
            TreeNode tn = (sender as MenuItem).Tag as TreeNode;

            if (null != tn)
            {
                // Copies the fetched points into a four-column table, with current values in
                // columns 0 and 1 and copies in columns 2 and 3, then opens DataWindow modally.
                SeriesDataArray sda = m_seriesDatas.Find(v => v.code.Equals(((System.Data.DataRow)tn.Tag)["DataCode"].ToString()));
                string name = ((System.Data.DataRow)tn.Tag)["Name"].ToString().Trim();

                System.Data.DataTable data = null;
                data = new System.Data.DataTable();
                data.Columns.Add(new System.Data.DataColumn("DateTime"));
                data.Columns.Add(new System.Data.DataColumn(name));
                data.Columns.Add(new System.Data.DataColumn("原始日期"));
                data.Columns.Add(new System.Data.DataColumn("原始" + name));

                if (null != sda)
                {
                    for (int i = 0; i < sda.Count; i++)
                    {
                        System.Data.DataRow data_r = data.NewRow();
                        data_r[0] = sda.DateTimes[i];
                        data_r[1] = sda.Datas[i];
                        data_r[2] = string.Copy(sda.DateTimes[i]);
                        data_r[3] = sda.Datas[i];
                        data.Rows.Add(data_r);
                    }

                    // The title shows the query start and the display end, which for all-.1d
                    // queries is one day before the query end.
                    DataWindow dw = new DataWindow(data, name + " (" + m_chart_startTime + " - " + m_chart_showEndTime + ")");
                    dw.SaveDataEvent += (obj, ea) =>
                    {
                        // When DataWindow raises SaveDataEvent, its sender is the edited
                        // DataTable; that table becomes the series data, and the matching chart
                        // series is redrawn.
                        sda.SetDatas((System.Data.DataTable)obj);

                        Series targetSeries = getSeriesByDataCode(sda.code, fgchart);
                        if (null != targetSeries)
                        {
                            SetSpecifiedSeriesData(sda, fgchart, targetSeries);
                        }
                    };

                    dw.Owner = this;
                    dw.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 移除树的叶子节点中，不含有某指定字段的项
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="keys"></param>
        private void RemoveStr(BaseTreeView tv, string keys)
        {
            // Repeats until a pass finds no leaf of another type, because removing a leaf can turn
            // its parent into a new leaf: a folder whose children are all removed goes on the next
            // pass. Every node's Tag must be a DataRow.
            bool isRemove = true;
            while (isRemove)
            {
                List<TreeNode> leafNodes = GetAllLeafNodes(tv);
                List<int> removeNumbers = new List<int>();
                for (int i = 0; i < leafNodes.Count; i++)
                {
                    if (!((System.Data.DataRow)leafNodes[i].Tag)["Type"].ToString().Equals(keys))
                    {
                        removeNumbers.Add(i);
                    }
                }

                if (removeNumbers.Count > 0)
                {
                    removeNumbers.Sort((int a, int b) => { return -a.CompareTo(b); });
                    for (int i = 0; i < removeNumbers.Count; i++)
                    {
                        leafNodes[removeNumbers[i]].Remove();
                    }
                }
                else
                {
                    isRemove = false;
                }
            }
        }

        /// <summary>
        /// Maps catalogue time patterns to .NET format strings, so YYYYMMDDHHMM becomes yyyy-MM-dd
        /// HH:mm; any other text, including lower-case patterns or an empty string, is returned
        /// unchanged.
        /// </summary>
        private string DbFormat2TimeFormat(string formatStr)
        {
            switch (formatStr)
            {
                case "YYYYMMDDHHMMSS":
                    return "yyyy-MM-dd HH:mm:ss";
                case "YYYYMMDDHHMM":
                    return "yyyy-MM-dd HH:mm";
                case "YYYYMMDDHH":
                    return "yyyy-MM-dd HH";
                case "YYYYMMDD":
                    return "yyyy-MM-dd";
                case "YYYYMM":
                    return "yyyy-MM";
                case "YYYY":
                    return "yyyy";
                default:
                    return formatStr;
            }
        }

        /// <summary>
        /// Turns the placeholder None, with surrounding spaces allowed, into an empty string; other
        /// values are returned untrimmed, and a null value throws.
        /// </summary>
        private string ReplaceNone(string value)
        {
            string newValue = value;
            if (value.Trim().Equals("None"))
            {
                newValue = "";
            }
            return newValue;
        }

        /// <summary>
        /// 把节点插入TreeView控件上
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="tn"></param>
        private void AddToParent(BaseTreeView tv, TreeNode tn)
        {
            // Rows with an empty PID become top-level nodes; the others go under the first node
            // anywhere in the tree whose ID equals their PID. A node whose parent is not yet in
            // the tree is dropped, so parent rows must come before their children in the
            // catalogue.
            if (string.IsNullOrEmpty(((System.Data.DataRow)tn.Tag)["pid"].ToString()))
            {
                tv.Nodes.Add(tn);
            }
            else
            {
                TreeNode tnParent = GetTreeViewItem(tv, ((System.Data.DataRow)tn.Tag)["pid"].ToString());
                if (null != tnParent)
                {
                    tnParent.Nodes.Add(tn);
                }
            }
        }

        /// <summary>
        /// Adds tn at the top level and tn1 under the first top-level node whose father column
        /// equals tn's; the rows need a father column, or the lookup throws.
        /// </summary>
        private void AddToParent1(BaseTreeView tv, TreeNode tn, TreeNode tn1)
        {
            tv.Nodes.Add(tn);

            System.Data.DataRow xel = (System.Data.DataRow)tn.Tag;
            string father = xel["father"].ToString();
            TreeNode tnParent = GetTreeViewItem1(tv, father);
            if (null != tnParent)
            {
                tnParent.Nodes.Add(tn1);
            }
        }

        /// <summary>
        /// Same as AddToParent1, except that tn itself is not added.
        /// </summary>
        private void AddToParent2(BaseTreeView tv, TreeNode tn, TreeNode tn1)
        {
            System.Data.DataRow xel = (System.Data.DataRow)tn.Tag;
            string father = xel["father"].ToString();
            TreeNode tnParent = GetTreeViewItem1(tv, father);
            if (null != tnParent)
            {
                tnParent.Nodes.Add(tn1);
            }
        }

        /// <summary>
        /// 按照id排序treeview
        /// </summary>
        /// <param name="tv"></param>
        private void SortTreeViewById(BaseTreeView tv)
        {
            // Sorts each top-level node's subtree; the top level itself is not reordered.
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                TreeNodeBrotherSort(tv.Nodes[i]);
            }
        }

        /// <summary>
        /// Works post-order: each child's subtree is sorted first, then the children are detached,
        /// sorted by integer ID and re-added, so IDs 10, 2 and 7 come back as 2, 7, 10. IDs must
        /// parse as int or int.Parse throws, and equal IDs have no fixed order because List.Sort is
        /// not stable.
        /// </summary>
        private void TreeNodeBrotherSort(TreeNode rootNode)
        {
            if (rootNode.Nodes.Count > 0)
            {
                List<TreeNode> tnList = new List<TreeNode>();
                for (int i = 0; i < rootNode.Nodes.Count; i++)
                {
                    TreeNodeBrotherSort(rootNode.Nodes[i]);
                    tnList.Add(rootNode.Nodes[i]);
                }

                rootNode.Nodes.Clear();
                tnList.Sort((TreeNode a, TreeNode b) => { return int.Parse(((System.Data.DataRow)a.Tag)["id"].ToString()).CompareTo(int.Parse(((System.Data.DataRow)b.Tag)["id"].ToString())); });
                for (int i = 0; i < tnList.Count; i++)
                {
                    rootNode.Nodes.Add(tnList[i]);
                }
                tnList.Clear();
                tnList = null;
            }
        }

        private void AddToParentXelement(XElement xel)
        {
            // Attaches xel under the element in m_ConfigXel whose id equals xel's pid, or directly
            // under the root when none matches; an empty pid matches the first child element.
            XElement pel = GetXelement(m_ConfigXel, xel.Attribute("pid").Value);
            if (null != pel)
            {
                pel.Add(xel);
            }
            else
            {
                m_ConfigXel.Add(xel);
            }
        }

        /// <summary>
        /// 通过户迭代，找到Xelement
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static System.Xml.Linq.XElement GetXelement(System.Xml.Linq.XElement tv, string id)
        {
            // Depth-first pre-order search that returns the first element whose id matches, while
            // an empty id returns the first child; every visited element must have an id
            // attribute, or the comparison throws.
            System.Xml.Linq.XElement itemRet = null;
            System.Xml.Linq.XElement item = null;

            for (int i = 0; i < tv.Elements().Count(); i++)
            {
                item = tv.Elements().ElementAt(i);
                if (item.Attribute("id").Value == id || string.IsNullOrEmpty(id))
                {
                    return item;
                }
                else
                {
                    itemRet = GetXelement(item, id);
                    if (null != itemRet)
                    {
                        return itemRet;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 通过户迭代，找到TreeView中的节点
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static System.Windows.Forms.TreeNode GetTreeViewItem(BaseTreeView tv, string id)
        {
            // The same pre-order search over TreeView nodes, comparing the id column of each
            // node's DataRow; an empty id returns the first top-level node.
            System.Windows.Forms.TreeNode itemRet = null;
            System.Windows.Forms.TreeNode item = null;

            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                item = (System.Windows.Forms.TreeNode)tv.Nodes[i];
                if (((System.Data.DataRow)item.Tag)["id"].ToString() == id || string.IsNullOrEmpty(id))
                {
                    return item;
                }
                else
                {
                    itemRet = GetTreeViewItem(item, id);
                    if (null != itemRet)
                    {
                        return itemRet;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks top-level nodes only, comparing their father column with the argument.
        /// </summary>
        private static System.Windows.Forms.TreeNode GetTreeViewItem1(BaseTreeView tv, string father)
        {
            System.Windows.Forms.TreeNode itemRet = null;
            System.Windows.Forms.TreeNode item = null;

            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                item = (System.Windows.Forms.TreeNode)tv.Nodes[i];
                if (((System.Data.DataRow)item.Tag)["father"].ToString().Equals(father))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 通过户迭代，找到TreeNode中的节点
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static System.Windows.Forms.TreeNode GetTreeViewItem(System.Windows.Forms.TreeNode tvi, string id)
        {
            // Recursive step of the TreeView search, covering the children of tvi.
            System.Windows.Forms.TreeNode itemRet = null;
            System.Windows.Forms.TreeNode item = null;

            for (int i = 0; i < tvi.Nodes.Count; i++)
            {
                item = tvi.Nodes[i];
                if (((System.Data.DataRow)item.Tag)["id"].ToString() == id || string.IsNullOrEmpty(id))
                {
                    return item;
                }
                else
                {
                    itemRet = GetTreeViewItem(item, id);
                    if (null != itemRet)
                    {
                        return itemRet;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 通过户迭代，找到TreeNode中的节点
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static System.Windows.Forms.TreeNode GetItemByHeader(BaseTreeView tv, string head)
        {
            // Matches exact node Text, so a data-tree node, whose text carries trailing padding,
            // only matches a header that includes the same spaces.
            System.Windows.Forms.TreeNode itemRet = null;
            System.Windows.Forms.TreeNode item = null;

            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                item = tv.Nodes[i];
                if (item.Text == head || string.IsNullOrEmpty(head))
                {
                    return item;
                }
                else
                {
                    itemRet = GetItemByHeader(item, head);
                    if (null != itemRet)
                    {
                        return itemRet;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 通过户迭代，找到TreeNode中的节点
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        private static System.Windows.Forms.TreeNode GetItemByHeader(System.Windows.Forms.TreeNode tvi, string head)
        {
            // Recursive step of the header search, with an empty header matching the first child.
            System.Windows.Forms.TreeNode itemRet = null;
            System.Windows.Forms.TreeNode item = null;

            for (int i = 0; i < tvi.Nodes.Count; i++)
            {
                item = tvi.Nodes[i];
                if (item.Text == head || string.IsNullOrEmpty(head))
                {
                    return item;
                }
                else
                {
                    itemRet = GetItemByHeader(item, head);
                    if (null != itemRet)
                    {
                        return itemRet;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 显示图表中的区域和序列
        /// </summary>
        private void ShowChartElements(string key = null, bool searchAllChildren = false)
        {
            //插入图表节点
            TreeNode treeView_AreaRoot = new TreeNode("图表");
            // The root is named chart; miMoveUp_Click and treeViewArea_Menu_Delete treat a node
            // whose parent has this name as an area, and treeView_Area_AfterLabelEdit refuses to
            // rename this root.
            treeView_AreaRoot.Name = "chart";
            treeView_AreaRoot.ContextMenu = new ContextMenu();

            MenuItem mi0 = new MenuItem();
            mi0.Text = "添加区域";
            mi0.Click += new EventHandler(treeViewArea_Menu_AddArea);

            //添加区域
            treeView_AreaRoot.ContextMenu.MenuItems.Add(mi0);

            // One node per chart area, named by the area's name, shown through LanguageConverter,
            // and tagged with the area object that the rename handler reads.
            foreach (ChartArea area in fgchart.Areas)
            {
                TreeNode areaTreeNode = new TreeNode();
                areaTreeNode.Name = area.Name;
                areaTreeNode.Text = LanguageConverter.ChartStr2Chinese(area.Name);
                areaTreeNode.Tag = area;

                areaTreeNode.ContextMenu = new ContextMenu();

                MenuItem nmi0 = new MenuItem();
                nmi0.Text = "修改名称";
                nmi0.Click += new EventHandler(miAlertName_Click);
                // Each area menu item carries the area node in Tag, which its handler casts back.
                nmi0.Tag = areaTreeNode;
                areaTreeNode.ContextMenu.MenuItems.Add(nmi0);

                //添加序列
                MenuItem nmi1 = new MenuItem();
                nmi1.Text = "添加序列";
                nmi1.Click += new EventHandler(treeViewArea_Menu_AddSeries);
                nmi1.Tag = areaTreeNode;
                areaTreeNode.ContextMenu.MenuItems.Add(nmi1);

                //上移
                MenuItem nmi2 = new MenuItem();
                nmi2.Text = "上移";
                nmi2.Click += new EventHandler(miMoveUp_Click);
                nmi2.Tag = areaTreeNode;
                areaTreeNode.ContextMenu.MenuItems.Add(nmi2);

                //删除区域
                MenuItem nmi3 = new MenuItem();
                nmi3.Text = "删除区域";
                nmi3.Click += new EventHandler(treeViewArea_Menu_Delete);
                nmi3.Tag = areaTreeNode;
                areaTreeNode.ContextMenu.MenuItems.Add(nmi3);

                //添加序列节点
                foreach (Series s in fgchart.Series)
                {
                    // Series are grouped under the area whose name equals their ChartArea
                    // property; a series naming no existing area appears under no node.
                    if (s.ChartArea.Equals(area.Name))
                    {
                        TreeNode tn = new TreeNode();
                        tn.Name = s.Name;
                        tn.Text = LanguageConverter.ChartStr2Chinese(s.Name);
                        tn.Tag = s;
                        tn.ContextMenu = new ContextMenu();
                        // The move-to submenu is filled when the menu pops up, so it lists the
                        // areas present at that moment.
                        tn.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);

                        MenuItem mi11 = new MenuItem();
                        mi11.Text = "移动到";
                        // This must stay the first menu item, because ContextMenu_Popup fills
                        // MenuItems[0] with the area list.
                        mi11.Tag = tn;
                        tn.ContextMenu.MenuItems.Add(mi11);

                        //修改名称
                        MenuItem mi3 = new MenuItem();
                        mi3.Text = "修改名称";
                        mi3.Click += new EventHandler(miAlertName_Click);
                        mi3.Tag = tn;
                        tn.ContextMenu.MenuItems.Add(mi3);

                        //删除序列
                        MenuItem mi2 = new MenuItem();
                        mi2.Text = "删除序列";
                        mi2.Click += new EventHandler(treeViewArea_Menu_Delete);
                        mi2.Tag = tn;
                        tn.ContextMenu.MenuItems.Add(mi2);

                        areaTreeNode.Nodes.Add(tn);
                    }
                }

                areaTreeNode.Expand();
                treeView_AreaRoot.Nodes.Add(areaTreeNode);
            }

            treeView_AreaRoot.Expand();

            if (!string.IsNullOrEmpty(key))
            {
                try
                {
                }
                catch
                {
                }
            }
        }

        void ContextMenu_Popup(object sender, EventArgs e)
        {
            ContextMenu cm = sender as ContextMenu;
            if (null != cm)
            {
                // Rebuilds the submenu of the first item with one entry per current chart area,
                // each tagged with the series node the first item carries.
                MenuItem mi = cm.MenuItems[0];

                mi.MenuItems.Clear();
                foreach (ChartArea area in fgchart.Areas)
                {
                    MenuItem mi1 = new MenuItem();
                    mi1.Text = area.Name;
                    mi1.Tag = mi.Tag;
                    mi1.Click += new EventHandler(miMoveToChartArea_Click);
                    mi.MenuItems.Add(mi1);
                }
            }
        }

        void miMoveToChartArea_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        ///上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void miMoveUp_Click(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            if (null != mi)
            {
                TreeNode tn = (TreeNode)mi.Tag;
                if (null != tn)
                {
                    // Only area nodes, whose parent is the chart root, move; series nodes fall
                    // through and nothing happens.
                    if (tn.Parent.Name.Equals("chart"))
                    {
                        //移动 CHARTAREA
                        if (fgchart.MoveAreaUp(tn.Name))
                        {
                            // The tree changes only after MoveAreaUp succeeds: the previous
                            // sibling is removed and reinserted at the moved node's old index, so
                            // A, B, C with C moved becomes A, C, B. The first node has no previous
                            // sibling and stays put.
                            TreeNode pNode = tn.Parent;
                            TreeNode prevNode = tn.PrevNode;
                            if (null != prevNode)
                            {
                                int index = pNode.Nodes.IndexOf(tn);
                                pNode.Nodes.Remove(prevNode);
                                pNode.Nodes.Insert(index, prevNode);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 修改名称
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void miAlertName_Click(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            if (null != mi)
            {
                TreeNode tn = (TreeNode)mi.Tag;
                if (null != tn)
                {
                    tn.BeginEdit();
                }
            }
        }

        /// <summary>
        /// 删除序列和区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewArea_Menu_Delete(object sender, EventArgs e)
        {
            // Deletion goes ahead only after OK; area and series nodes take different paths, and
            // the view is rebuilt afterwards.
            if (DialogResult.OK == MessageBox.Show("Sure to delete?", "Info", MessageBoxButtons.OKCancel))
            {
                MenuItem mi = (MenuItem)sender;
                if (null != mi)
                {
                    TreeNode tn = (TreeNode)mi.Tag;
                    if (null != tn)
                    {
                        if (tn.Parent.Name.Equals("chart"))
                        {
                            //移除区域
                            string areaName = tn.Name;
                            ChartArea area = fgchart.Areas.FindByName(areaName);
                            if (null != (object)area)
                            {
                                try
                                {
                                    // The area's series names are gathered before removal so they
                                    // can be reassigned once the area is gone, provided at least
                                    // one area remains.
                                    List<string> seriesNameList = new List<string>();
                                    foreach (Series s in fgchart.Series)
                                    {
                                        if (s.ChartArea.Equals(areaName))
                                        {
                                            seriesNameList.Add(s.Name);
                                        }
                                    }

                                    if (fgchart.RemoveChartArea(area.Name, false))
                                    {
                                        // Remaining areas are resized before the orphaned series
                                        // are reassigned.
                                        fgchart.AutoAdjustChartAreaSize();
                                        int count = fgchart.Areas.Count;
                                        if (count > 0 && seriesNameList.Count > 0)
                                        {
                                            for (int i = 0; i < seriesNameList.Count; i++)
                                            {
                                                // Every orphaned series moves to the area at the end
                                                // of the collection.
                                                fgchart.ChangeSeriesArea(fgchart.Series.FindByName(seriesNameList[i]), fgchart.Areas[count - 1].Name);
                                            }
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        else
                        {
                            // Failures while removing a series are ignored.
                            try
                            {
                                //移除序列
                                fgchart.RemoveSeries(tn.Name);
                            }
                            catch
                            {

                            }
                        }
                        // Rebuilds the area/series view from the chart's current state, including
                        // after a failed removal.
                        ShowChartElements();
                    }
                }
            }
        }

        /// <summary>
        /// 添加坐标区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewArea_Menu_AddArea(object sender, EventArgs e)
        {
            // The template's root element must be named ChartArea, or Element returns null and an
            // error box is shown; a missing file throws out of the handler.
            XElement xel = XDocument.Load(programPath + "XmlTempletes/Area.xml").Element("ChartArea");

            if (null != xel)
            {
                // The added area's name is passed to ShowChartElements to refresh the view.
                ChartArea ca = fgchart.AddChartAreaByXml(xel, true);
                if (null != (object)ca)
                {
                    ShowChartElements(ca.Name, true);
                }
                else
                {
                    MessageBox.Show("Error!", "Info");
                }
            }
            else
            {
                MessageBox.Show("Error!", "Info");
            }
        }

        /// <summary>
        /// 添加序列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeViewArea_Menu_AddSeries(object sender, EventArgs e)
        {
            MenuItem mi = sender as MenuItem;
            if (null != mi)
            {
                TreeNode tn = (TreeNode)mi.Tag;
                XElement xel = XDocument.Load(programPath + "XmlTempletes/Series.xml").Element("Series");
                if (null != xel)
                {
                    // The clicked area node's Name is the target area; the series comes from
                    // XmlTempletes/Series.xml, whose root must be named Series.
                    Series s = fgchart.AddSeriesByXml(tn.Name, xel, true);
                    if (null != (object)s)
                    {
                        ChartArea ca = fgchart.Areas.FindByName(tn.Name);
                        if (null != (object)ca && null != (object)s)
                        {
                        }

                        ShowChartElements(s.Name, true);
                    }
                    else
                    {
                        MessageBox.Show("Error!", "Info");
                    }
                }
                else
                {
                    MessageBox.Show("Error!", "Info");
                }
            }
        }

        private void treeView_Area_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        /// <summary>
        /// 清除节点
        /// </summary>
        /// <param name="wpfExpander"></param>
        private void ClearExpanderChildren(WpfControlLibrary.WpfExpander wpfExpander)
        {
            // Detaches each child expander from the tip handler, disposes it and clears its slot,
            // then empties both the list and the WPF container; unsubscribing with a new delegate
            // works because delegates with the same target and method compare equal.
            if (null != (System.Collections.Generic.List<object>)wpfExpander.objList)
            {
                for (int i = 0; i < ((System.Collections.Generic.List<object>)wpfExpander.objList).Count; i++)
                {
                    if (typeof(DataViewClient.UtilControl.PropExpander).Equals(((System.Collections.Generic.List<object>)wpfExpander.objList)[i].GetType()))
                    {
                        DataViewClient.UtilControl.PropExpander pe1 = (DataViewClient.UtilControl.PropExpander)((System.Collections.Generic.List<object>)wpfExpander.objList)[i];
                        pe1.ControlFocusEvent -= new DataViewClient.UtilControl.PropExpander.ControlFocusDel(SetTips);
                        pe1.Dispose();
                        pe1 = null;
                        ((System.Collections.Generic.List<object>)wpfExpander.objList)[i] = null;
                    }
                    else if (typeof(DataViewClient.UtilControl.PropGroupBoxExpander).Equals(((System.Collections.Generic.List<object>)wpfExpander.objList)[i].GetType()))
                    {
                        DataViewClient.UtilControl.PropGroupBoxExpander pgbe1 = (DataViewClient.UtilControl.PropGroupBoxExpander)((System.Collections.Generic.List<object>)wpfExpander.objList)[i];
                        pgbe1.ControlFocusEvent -= new DataViewClient.UtilControl.PropGroupBoxExpander.ControlFocusDel(pgbe_ControlFocusEvent);
                        pgbe1.Dispose();
                        pgbe1 = null;
                        ((System.Collections.Generic.List<object>)wpfExpander.objList)[i] = null;
                    }
                    else
                    {
                        ((System.Collections.Generic.List<object>)wpfExpander.objList)[i] = null;
                    }
                }
                ((System.Collections.Generic.List<object>)wpfExpander.objList).Clear();
                wpfExpander.ControlContainer.Children.Clear();
            }
        }

        /// <summary>
        /// 设置说明
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void elementC_GotFocus(object sender, EventArgs e)
        {
            System.Windows.Forms.Control c = sender as System.Windows.Forms.Control;

            if (null != c && null != c.Tag)
            {
                // Controls wired to this handler carry an XElement in Tag with a Note attribute,
                // and that text is passed to SetTips.
                SetTips(((XElement)c.Tag).Attribute("Note").Value);
            }
        }

        /// <summary>
        /// Forwards a group box expander's note to SetTips.
        /// </summary>
        private void pgbe_ControlFocusEvent(string note)
        {
            SetTips(note);
        }

        public void SetTips(string tips)
        {
        }

        private void DeleteNode(ref XElement xml, string nodeName, string propertyName, string value, bool isDelete = false)
        {
            // Walks the children by index, advancing only when an element is kept, because
            // removing one shifts the next sibling into the same index.
            bool stat = true;
            int index = 0;

            while (stat)
            {
                if (xml.Elements().Count() > 0 && xml.Elements().Count() > index)
                {
                    XElement e = xml.Elements().ElementAt(index);

                    // Elements that have children are never removed here; their subtree is
                    // processed with isDelete at its default of false.
                    if (e.HasElements)
                    {
                        DeleteNode(ref e, nodeName, propertyName, value);
                        index += 1;
                    }
                    else
                    {
                        try
                        {
                            // With isDelete false, a leaf survives only if its name equals
                            // nodeName and its lower-cased attribute equals value. With isDelete
                            // true, a leaf survives only if its name matches and the attribute
                            // differs or is missing. value itself is not lower-cased, so only a
                            // lower-case value can match.
                            if (e.Name.ToString().Equals(nodeName))
                            {
                                if (e.Attribute(propertyName).Value.ToLower().Equals(value))
                                {
                                    if (isDelete)
                                    {
                                        e.Remove();
                                    }
                                    else
                                    {
                                        index += 1;
                                    }
                                }
                                else
                                {
                                    if (isDelete)
                                    {
                                        index += 1;
                                    }
                                    else
                                    {
                                        e.Remove();
                                    }
                                }
                            }
                            else
                            {
                                if (isDelete)
                                {
                                    e.Remove();
                                }
                                else
                                {
                                    index += 1;
                                }
                            }
                        }
                        catch
                        {
                            // A missing attribute ends up here: the leaf is kept when matches are
                            // being deleted and removed when matches are being kept.
                            if (isDelete)
                            {
                                index += 1;
                            }
                            else
                            {
                                e.Remove();
                            }
                        }
                    }
                }
                else
                {
                    stat = false;
                }
            }
        }

        /// <summary>
        /// Removes every leaf whose name differs from childName, recursing into elements that have
        /// children; a parent whose children are all removed stays behind as an empty element,
        /// since the walk has already passed it.
        /// </summary>
        private void DeleteEmptyNode(ref XElement xml, string childName)
        {
            bool stat = true;
            int index = 0;

            while (stat)
            {
                if (xml.Elements().Count() > 0 && xml.Elements().Count() > index)
                {
                    XElement e = xml.Elements().ElementAt(index);

                    if (e.HasElements)
                    {
                        DeleteEmptyNode(ref e, childName);
                        index += 1;
                    }
                    else
                    {
                        try
                        {
                            if (!e.Name.ToString().Equals(childName))
                            {
                                e.Remove();
                            }
                            else
                            {
                                index += 1;
                            }
                        }
                        catch
                        {
                            e.Remove();
                        }
                    }
                }
                else
                {
                    stat = false;
                }
            }
        }

        /// <summary>
        /// The same walk as the name-checking DeleteNode, but leaves are filtered only on the
        /// lower-cased attribute: with isDelete false and value x, a leaf whose attribute is X is
        /// kept, and one with y or no attribute is removed.
        /// </summary>
        private void DeleteNode(ref XElement xml, string propertyName, string value, bool isDelete = false)
        {
            bool stat = true;
            int index = 0;

            while (stat)
            {
                if (xml.Elements().Count() > 0 && xml.Elements().Count() > index)
                {
                    XElement e = xml.Elements().ElementAt(index);

                    if (e.HasElements)
                    {
                        DeleteNode(ref e, propertyName, value);
                        index += 1;
                    }
                    else
                    {
                        try
                        {
                            if (e.Attribute(propertyName).Value.ToLower().Equals(value))
                            {
                                if (isDelete)
                                {
                                    e.Remove();
                                }
                                else
                                {
                                    index += 1;
                                }
                            }
                            else
                            {
                                if (isDelete)
                                {
                                    index += 1;
                                }
                                else
                                {
                                    e.Remove();
                                }
                            }
                        }
                        catch
                        {
                            if (isDelete)
                            {
                                index += 1;
                            }
                            else
                            {
                                e.Remove();
                            }
                        }
                    }
                }
                else
                {
                    stat = false;
                }
            }
        }


        private void apply_btn_Click(object sender, EventArgs e)
        {
            // Applies the panel settings, then rebuilds the area view keyed on lastSelected, which
            // must be set before this runs.
            SetChartStyle();

            //再次初始化区域序列显示框
            ShowChartElements(lastSelected.Name, true);
        }

        /// <summary>
        /// 根据界面上的设置，设置图形样式
        /// </summary>
        private void SetChartStyle()
        {
        }

        /// <summary>
        /// 设置chart的数据
        /// </summary>
        /// <param name="datasTable"></param>
        /// <returns></returns>
        private bool SetChartDatas()
        {
            bool hasDatas = false;
            // Drawing requires exactly one data entry per chart series; when the counts differ,
            // nothing is drawn and false is returned.
            if (fgchart.Series.Count == m_seriesDatas.Count)//序列和序列数据的数量一定要相同
            {
                #region 计算x坐标轴的刻度
                // Both bounds are rebuilt as dashed dates from their first eight characters, and
                // the axis runs from the query start to the display end.
                string tempString0 = m_chart_startTime.Substring(0, 4) + "-" + m_chart_startTime.Substring(4, 2) + "-" + m_chart_startTime.Substring(6, 2);
                string tempString1 = m_chart_showEndTime.Substring(0, 4) + "-" + m_chart_showEndTime.Substring(4, 2) + "-" + m_chart_showEndTime.Substring(6, 2);

                DateTime tempDateTime0 = DateTime.Parse(tempString0);
                DateTime tempDateTime1 = DateTime.Parse(tempString1);

                DateTime minX = DateTime.Parse(tempString0);
                DateTime maxX = DateTime.Parse(tempString1);
                // HCM may move minX earlier while it searches for a divisible span; the axis range
                // below still uses tempDateTime0.
                double interval = HCM(ref minX, ref maxX);//获取最小刻度值

                #endregion
                for (int i = 0; i < m_seriesDatas.Count; i++)
                {
                    
                    SeriesDataArray sda = m_seriesDatas[i];

                    // Data is paired with series by DataCode, so list order does not matter, and
                    // an entry with no matching series is skipped.
                    Series s = getSeriesByDataCode(sda.code, fgchart);

                    string dateTimeFormat = "yyyy-MM-dd HH:mm:ss";

                    if (null != s)
                    {
                        // A series with no points gets two NaN points at the range ends, so its
                        // axes still span the whole query range.
                        if (sda.Count == 0)
                        {
                            System.Data.DataTable tmpTable = new System.Data.DataTable("");

                            DataColumn dateTimeColumn = new DataColumn();
                            dateTimeColumn.DataType = System.Type.GetType("System.String");
                            dateTimeColumn.ColumnName = "_datetime";
                            tmpTable.Columns.Add(dateTimeColumn);

                            DataColumn dotsColumn = new DataColumn();
                            dotsColumn.DataType = System.Type.GetType("System.Double");
                            dotsColumn.ColumnName = "_dats";
                            dotsColumn.DefaultValue = Double.NaN;
                            tmpTable.Columns.Add(dotsColumn);

                            DataRow dr1 = tmpTable.NewRow();
                            dr1[0] = tempDateTime0.ToString(dateTimeFormat);
                            dr1[1] = Double.NaN;
                            tmpTable.Rows.Add(dr1);

                            DataRow dr2 = tmpTable.NewRow();
                            dr2[0] = tempDateTime1.ToString(dateTimeFormat);
                            dr2[1] = Double.NaN;
                            tmpTable.Rows.Add(dr2);

                            sda.SetDatas(tmpTable);
                        }

                        // Because of the padding above, every matched series reaches the setter
                        // with at least two points.
                        SetSpecifiedSeriesData(sda, fgchart, s);


                        // The same interval drives grid lines and labels on both the bottom and
                        // top x axes of the series' area, so when several series share an area
                        // these calls repeat with the same values.
                        fgchart.SetInterval(s.ChartArea, "x_bottom", "majorgrid", (int)interval);
                        fgchart.SetInterval(s.ChartArea, "x_bottom", "labelstyle", (int)interval);
                        fgchart.set_axis_labelRange("x_bottom", tempDateTime0.ToString(dateTimeFormat), tempDateTime1.ToString(dateTimeFormat), s.ChartArea);


                        fgchart.SetInterval(s.ChartArea, "x_top", "majorgrid", (int)interval);
                        fgchart.SetInterval(s.ChartArea, "x_top", "labelstyle", (int)interval);
                        fgchart.set_axis_labelRange("x_top", tempDateTime0.ToString(dateTimeFormat), tempDateTime1.ToString(dateTimeFormat), s.ChartArea);

                    }
                }

                // True whenever the counts matched, even if some codes had no matching series.
                hasDatas = true;
            }

            return hasDatas;
        }
        /// <summary>
        /// 通过序列编码获取序列信息
        /// </summary>
        /// <param name="code"></param>
        /// <param name="fgchart"></param>
        /// <returns></returns>
        private Series getSeriesByDataCode(string code, ChartUtil.DrawChart fgchart)
        {
            // Returns the first series whose XML Tag has a DataCode equal to code; the catch skips
            // series whose Tag is not an XElement or has no such attribute.
            Series s = null;
            foreach (Series series in fgchart.Series)
            {
                try
                {
                    if (((System.Xml.Linq.XElement)series.Tag).Attribute("DataCode").Value.Equals(code))
                    {
                        s = series;
                        break;
                    }
                }
                catch
                {

                }
            }

            return s;
        }

        /// <summary>
        /// 给指定的序列设置数据
        /// </summary>
        /// <param name="sda">包含数据源的对象</param>
        /// <param name="fgchart">需要更新数据的图表</param>
        /// <param name="targetSeries">需要更新数据的序列</param>
        private void SetSpecifiedSeriesData(SeriesDataArray sda, ChartUtil.DrawChart fgchart, Series targetSeries)
        {
            // Data with no points is not pushed to the chart.
            if (sda.Count > 0)
            {
                string chartType = targetSeries.ChartType.ToString();

                //就是Element["DataCode"];序列编码
                string code = ((System.Xml.Linq.XElement)targetSeries.Tag).Attribute("DataCode").Value;

                // The catalogue table stored by GetSeriesTreeDatas supplies the DateOff value for
                // this code.
                System.Data.DataTable dt = (System.Data.DataTable)treeView_datas.Tag;

                if (null != dt && dt.Rows.Count > 0)
                {
                    DataRow[] drs = dt.Select("DataCode = '" + code + "'");

                    if (null != drs && drs.Count() > 0)
                    {
                        // DateOff is split on '#': the first part names a chart type and the
                        // second goes to RunDateOff, so Column#abc on a Column series calls
                        // RunDateOff with abc. This is skipped once isDataOffRun is set, and also
                        // when the series type differs.
                        string[] df = drs[0]["DateOff"].ToString().Split('#');
                        if (null != df && df.Length >= 2)
                        {
                            if (!sda.isDataOffRun)
                            {
                                if (chartType.Equals(df[0]))
                                {
                                    //根据DateOff对chart数据中的非交易时段时间进行处理
                                    sda.RunDateOff(df[1]);
                                }
                            }
                        }
                    }
                }

                // Replaces the series points with the data's time and value arrays.
                fgchart.set_data_series_XML(targetSeries.Name, sda.DateTimes, sda.Datas);
            }
        }

        /// <summary>
        /// 双击图象事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void fgchart_ChartMouseClick(object sender, EventArgs e)
        {
            // Any argument type other than exactly MouseEventArgs, subclasses included, is
            // ignored.
            if (typeof(MouseEventArgs).Equals(e.GetType()))
            {
                MouseEventArgs me = (MouseEventArgs)(object)e;
                if (typeof(Chart).Equals(sender.GetType()))
                {
                    System.Windows.Forms.DataVisualization.Charting.Chart ChartWnd = (System.Windows.Forms.DataVisualization.Charting.Chart)sender;
                    try
                    {
                        // A hit on a series opens that series' property window; a hit inside an
                        // area but not on a series opens the area's window.
                        HitTestResult hitResult = ChartWnd.HitTest(me.X, me.Y);
                        var chartArea = (object)hitResult.ChartArea;
                        if (null != chartArea)
                        {
                            var series = (object)hitResult.Series;

                            if (null != series)
                            {
                                PropertyWindowWPF pwwpf = new PropertyWindowWPF(series, fgchart, "序列 - " + ((System.Windows.Forms.DataVisualization.Charting.Series)(series)).Name);
                                pwwpf.ShowDialog();
                            }
                            else
                            {
                                Dictionary<string, string> changeAreaDic = new Dictionary<string, string>();

                                XElement chartAreaE = (XElement)((System.Windows.Forms.DataVisualization.Charting.ChartArea)chartArea).Tag;
                                // Font, size and bold are read from the first child of
                                // ChartArea.Characters in the area's XML, each lookup guarded on
                                // its own so one missing property does not stop the others; an
                                // area whose XML lacks ChartArea.Characters throws into the outer
                                // catch, and no window opens.
                                if (chartAreaE.Element("ChartArea.Characters").Elements().Count() > 0)
                                {
                                    XElement xel1 = chartAreaE.Element("ChartArea.Characters").Elements().ElementAt(0);
                                    try 
                                    {
                                        changeAreaDic.Add("Font", FindChildByPropertyName(xel1, "name").Attribute("Value").Value);
                                    }
                                    catch(Exception ex){
                                    }

                                    try
                                    {
                                        changeAreaDic.Add("Size", FindChildByPropertyName(xel1, "size").Attribute("Value").Value);
                                    }
                                    catch (Exception ex1)
                                    {
                                    }

                                    try
                                    {
                                        changeAreaDic.Add("Bold", FindChildByPropertyName(xel1, "bold").Attribute("Value").Value);
                                    }
                                    catch (Exception ex1)
                                    {
                                    }
                                }

                                PropertyWindowWPF pwwpf = new PropertyWindowWPF(chartArea, fgchart, "区域 - " + ((System.Windows.Forms.DataVisualization.Charting.ChartArea)chartArea).Name, changeAreaDic);
                                pwwpf.ShowDialog();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
                else if (typeof(ChartUtil.UtilControl.RotateLabel).Equals(sender.GetType()))
                {
                    // A rotated text label on the chart opens a property window of its own.
                    PropertyWindowWPF pwwpf = new PropertyWindowWPF(sender, fgchart, "文字");
                    pwwpf.ShowDialog();
                }
            }
        }

        /// <summary>
        /// 根据选中的数据源生成图表并查询数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="treeView_datasPar"></param>
        public void selectData_btn_Click(object sender, EventArgs e, BaseTreeView treeView_datasPar)
        {
            //首先根据选中的数据源信息，生成相应的chartArea和series视图
            treeView_datas = treeView_datasPar;//get参数                  
            //清除历史选择的数据
            fgchart.clear();
            // The template periods are cleared along with the chart, because every checked series
            // is recreated below.
            m_daysList.Clear();

            //收集新数据源信息，显示到chart视图中去
            List<TreeNode> childNodes = GetAllLeafNodes(treeView_datas);
            // m_seriesNode_Checked follows the checked leaves: newly checked leaves with text are
            // appended, unchecked ones removed, and those still checked keep their place, so areas
            // and series are recreated in the order they were first checked.
            for (int i = 0; i < childNodes.Count; i++)
            {
                if (childNodes[i].Checked)
                {
                    //防止重复添加
                    if (!m_seriesNode_Checked.Contains(childNodes[i]))
                    {
                        //保存最新选中信息
                        if (!String.IsNullOrEmpty(childNodes[i].Text))
                        {
                            m_seriesNode_Checked.Add(childNodes[i]);
                        }
                    }
                }
                else
                {
                    if (m_seriesNode_Checked.Contains(childNodes[i]))
                    {
                        m_seriesNode_Checked.Remove(childNodes[i]);
                    }
                }
            }
            for (int i = 0; i < m_seriesNode_Checked.Count; i++)
            {
                int days;
                // Each call reports the template period in days, which is 3 when no template sets
                // one.
                string caName = CreateAreaOrSeries(m_seriesNode_Checked[i], out days);
                m_daysList.Add(days);
                if (!string.IsNullOrEmpty(caName))
                {
                    m_caNames.Add(caName);
                }
            }

            //获取最新的chart上的序列信息
            ShowChartElements();

            if (m_daysList.Count > 0)
            {
                // Sorted ascending, so the shortest period comes first.
                m_daysList.Sort();
            }

            //获取数据
            query_btn_Click(null, null);
        }

        /// <summary>
        /// 改变序列的xml属性
        /// </summary>
        /// <param name="xel"></param>
        /// <param name="dr"></param>
        private bool ChangeSeriesXmlAttribute(ref XElement xel, System.Data.DataRow dr)
        {
            // Copies DataCode, BadValue and TimeFormat from the row into attributes of xel; a
            // missing attribute throws and the method returns false, with any attributes set
            // before it already changed.
            bool ok = false;
            try
            {
                xel.Attribute("DataCode").Value = dr["DataCode"].ToString();
                xel.Attribute("BadValue").Value = dr["BadValue"].ToString();
                xel.Attribute("TimeFormat").Value = dr["TimeFormat"].ToString();
                ok = true;
            }
            catch (Exception ex)
            {

            }
            finally
            {
            }
            return ok;
        }

        /// <summary>
        /// 根据模板为chartarera赋予序列属性
        /// </summary>
        /// <param name="caName"></param>
        /// <param name="node"></param>
        private bool AddTempleteSeries(string caName, TreeNode node)
        {
            // If a series named by the node text exists, only its XML attributes are refreshed.
            // Otherwise a series is built from XmlTempletes/Series.xml in area caName and renamed
            // to the row's trimmed Name. A missing template file throws out of this method.
            bool ok = false;
            Series s1 = fgchart.Series.FindByName(node.Text);
            if (null != (object)s1)
            {
                XElement tempXel = (XElement)s1.Tag;
                ChangeSeriesXmlAttribute(ref tempXel, ((System.Data.DataRow)node.Tag));
                ok = true;
            }
            else
            {
                XElement xel = XDocument.Load(programPath + @"XmlTempletes/Series.xml").Element("Series");
                if (null != xel)
                {
                    ChangeSeriesXmlAttribute(ref xel, ((System.Data.DataRow)node.Tag));

                    s1 = fgchart.AddSeriesByXml(caName, xel, true);
                    //为序列命名
                    fgchart.ChangeSeriesName(s1.Name, ((System.Data.DataRow)node.Tag)["Name"].ToString().Trim());
                    ok = true;
                }
                else
                {
                    Log.Write(LogName, @"Series.xml模板缺失！", Log.LogLevel.M);
                }
            }
            return ok;
        }

        /// <summary>
        /// 根据指定的属性查找相应节点
        /// </summary>
        /// <param name="pxel"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        private XElement FindChildByPropertyName(XElement pxel, string name)
        {
            XElement xel = null;

            // Returns the first child whose Property attribute equals name, or null; every child
            // must carry Property, because one without it throws.
            IEnumerable<XElement> iexels = pxel.Elements().Where(cxl => cxl.Attribute("Property").Value.Equals(name));

            if (null != iexels && iexels.Count() > 0)
            {
                xel = iexels.ElementAt(0);
            }

            return xel;
        }

        /// <summary>
        /// 获取TreeView中所有叶子节点
        /// </summary>
        /// <param name="tv"></param>
        /// <returns></returns>
        private List<TreeNode> GetAllLeafNodes(BaseTreeView tv)
        {
            // Collects leaves depth-first in display order, treating a top-level node with no
            // children as a leaf itself.
            List<TreeNode> tnl = new List<TreeNode>();
            for (int i = 0; i < tv.Nodes.Count; i++)
            {
                if (null == tv.Nodes[i].Nodes || 0 == tv.Nodes[i].Nodes.Count)
                {
                    tnl.Add(tv.Nodes[i]);
                }
                else
                {
                    List<TreeNode> tempTns = GetLeafNodes(tv.Nodes[i]);
                    tnl.AddRange(tempTns);
                }
            }
            return tnl;
        }

        /// <summary>
        /// 提取叶子节点
        /// </summary>
        /// <param name="tn"></param>
        /// <returns></returns>
        private List<TreeNode> GetLeafNodes(TreeNode tn)
        {
            // Recursive helper that returns the leaves below tn in the same order.
            List<TreeNode> tnl = new List<TreeNode>();
            for (int i = 0; i < tn.Nodes.Count; i++)
            {
                if (null == tn.Nodes[i].Nodes || 0 == tn.Nodes[i].Nodes.Count)
                {
                    tnl.Add(tn.Nodes[i]);
                }
                else
                {
                    List<TreeNode> tempTns = GetLeafNodes(tn.Nodes[i]);
                    tnl.AddRange(tempTns);
                }
            }
            return tnl;
        }

        /// <summary>
        /// 为后台传入查询时间，当不查询的时候会用到这个方法
        /// </summary>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        public void set_query_time(string starttime, string endtime)
        {
            // Sets the chart query range without starting a query; both values must begin with a
            // compact yyyyMMdd date for SetChartDatas.
            m_chart_startTime = starttime;
            m_chart_endTime = endtime;
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void query_btn_Click(object sender, EventArgs e)
        {
            //获取新的数据源信息
            if (this.fgchart.Series.Count > 0 && !m_bwDatasList.IsBusy)
            {
                // Rebuilt from the chart on each query: with series coded A.1D and B.1D, the list
                // ends up as A.1D;B.1D once the trailing separator is cut.
                m_codeList = "";
                m_badValueList = "";

                // One placeholder per series, in series order, keeps the counts equal for
                // SetChartDatas even if the fetch returns nothing.
                m_seriesDatas.Clear();
                foreach (Series s in fgchart.Series)
                {
                    // Every series Tag must be an XElement with DataCode and BadValue attributes.
                    m_codeList += ((System.Xml.Linq.XElement)s.Tag).Attribute("DataCode").Value + ";";
                    m_badValueList += ((System.Xml.Linq.XElement)s.Tag).Attribute("BadValue").Value + ";";
                    m_seriesDatas.Add(new SeriesDataArray(((System.Xml.Linq.XElement)s.Tag).Attribute("DataCode").Value));
                }
                // At least one series exists on this path, so each string is non-empty when its
                // last character is cut.
                m_codeList = m_codeList.Remove(m_codeList.Length - 1);
                m_badValueList = m_badValueList.Remove(m_badValueList.Length - 1);

                //开始查询
                if (!m_bwDatasList.IsBusy)
                    m_bwDatasList.RunWorkerAsync();
            }
        }

        /// <summary>
        /// 保存序列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveStyle_btn_Click(object sender, EventArgs e)
        {
            int fdai = 0;// 天数

            string fda = "";// 天数
            bool tryint = int.TryParse(fda.Trim(), out fdai);
            if (!string.IsNullOrEmpty(fda.Trim()) && tryint)
            {
                FolderBrowserDialog frmFileDialog = new FolderBrowserDialog();
                string exeName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;//获取当前程序的地址
                frmFileDialog.SelectedPath = exeName.Substring(0, exeName.LastIndexOf('\\') + 1) + "StyleTempletes\\";
                frmFileDialog.Description = "保存样式";
                if (DialogResult.OK == frmFileDialog.ShowDialog())
                {
                    //保存xml为文件
                    XDocument tempXdoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
                    //创建根节点
                    XElement root = new XElement("Root", new XAttribute("period", fdai));

                    // The saved file nests each area's XML and its series' XML in an Area element
                    // under a Root that carries period, the layout CreateAreaOrSeries reads from
                    // StyleTempletes.
                    foreach (ChartArea areaTemp in fgchart.Areas)
                    {
                        XElement ca = new XElement("Area", (XElement)areaTemp.Tag);
                        foreach (Series s in fgchart.Series)
                        {
                            if (s.ChartArea.Equals(areaTemp.Name))
                            {
                                ca.Add((XElement)s.Tag);
                            }
                        }
                        root.Add(ca);
                    }
                    tempXdoc.AddFirst(root);

                    //截取第一个“有效的区域”名称，如“Head_A1”，只截取Head作为样式模板名称
                    string areaName = Regex.Replace(fgchart.Areas[0].Name, @"_A[0-9]+", "");
                    // Every _A followed by digits is removed wherever it occurs, so an area named
                    // Temp_A12_X gives a file Temp_X.xml.
                    tempXdoc.Save(frmFileDialog.SelectedPath + @"\" + areaName + ".xml");
                    MessageBox.Show("Style saved!", "Info");
                }
            }
            else
            {
                MessageBox.Show("Time format is illegal!", "Info");
            }
        }

        private void treeView_datas_MouseClick(object sender, MouseEventArgs e)
        {
            //取消勾选上层节点时，同时取消其子节点
            TreeNode tn = treeView_datas.GetNodeAt(new Point(e.X, e.Y));
            // Left clicks only: on levels 0 and 1 an unchecked node unchecks its whole subtree,
            // while deeper nodes push their state down and, when checked, mark their ancestors
            // through ChangeParent.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && null != tn && tn.Level == 0)
            {
                if (!tn.Checked)
                {
                    ChangeChild(tn, false);
                }
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left && null != tn && tn.Level == 1)
            {
                if (!tn.Checked)
                {
                    ChangeChild(tn, false);
                }
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left && null != tn && tn.Level > 1)
            {
                //选中节点，子元素均变化
                ChangeChild(tn, tn.Checked);
                if (tn.Checked)
                {
                    ChangeParent(tn);
                }
            }
        }

        /// <summary>
        /// 右键时设置数据菜单的可用状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeView_datas_MouseDown(object sender, MouseEventArgs e)
        {
            TreeNode tn = treeView_datas.GetNodeAt(new Point(e.X, e.Y));
            // On right-click, both items are enabled only for a checked node whose DataCode has
            // fetched data and disabled for an unchecked node; a checked node without a Tag is
            // left unchanged.
            if (e.Button == System.Windows.Forms.MouseButtons.Right && null != tn && null != tn.ContextMenu && tn.ContextMenu.MenuItems.Count > 0)
            {
                if (tn.Checked)
                {
                    if (null != tn.Tag)
                    {
                        SeriesDataArray sda = m_seriesDatas.Find(v => v.code.Equals(((System.Data.DataRow)tn.Tag)["DataCode"].ToString()));
                        if (null != sda)
                        {
                            // Items are looked up by the Name values given in GetSeriesTreeDatas.
                            tn.ContextMenu.MenuItems["mi_load_data"].Enabled = true;
                            tn.ContextMenu.MenuItems["mi_edit_data"].Enabled = true;
                        }
                        else
                        {
                            tn.ContextMenu.MenuItems["mi_load_data"].Enabled = false;
                            tn.ContextMenu.MenuItems["mi_edit_data"].Enabled = false;
                        }
                    }
                }
                else
                {
                    tn.ContextMenu.MenuItems["mi_load_data"].Enabled = false;
                    tn.ContextMenu.MenuItems["mi_edit_data"].Enabled = false;
                }
            }
        }

        private TableInfo m_selectDownLoadInfo = null;

        /// <summary>
        /// Area names returned by CreateAreaOrSeries, appended by selectData_btn_Click.
        /// </summary>
        List<string> m_caNames = new List<string>();
        /// <summary>
        /// Creates or reuses the chart area and series for one data-tree node and returns the area
        /// name, or an empty string when nothing was placed; days reports the template period, 3 by
        /// default. Exceptions are swallowed, and the name found so far is returned.
        /// </summary>
        private string CreateAreaOrSeries(TreeNode node, out int days)
        {
            string areaName1 = "";
            days = 3;

            try
            {
                XDocument xdoc = new XDocument();

                //获取要查询的主题xml名称
                string xmlName = "";
                // The template name comes from the node's own text at level 2 and from its
                // parent's text at level 3 or deeper; nodes at levels 0 and 1 get no name, and
                // nothing is created for them.
                if (node.Level == 2)
                {
                    xmlName = node.Text.Trim();
                }
                else if (node.Level >= 3)
                {
                    xmlName = node.Parent.Text.Trim();
                }
                // These four names share one template file.
                if (xmlName == "WDC_AE_1H" || xmlName == "WDC_AL_1H" || xmlName == "WDC_AO_1H" || xmlName == "WDC_AU_1H")
                {
                    xmlName = "AE_AL_AO_AU_1H";
                }

                if (!string.IsNullOrEmpty(xmlName))
                {
                    //获取要设置的编码的序列对象
                    Series curSeries = fgchart.Series.FindByName(node.Text.Trim());
                    //判断对象是否在chart中
                    if (null == (object)curSeries)
                    {
                        XElement xel = null;

                        try
                        {
                            // A template file StyleTempletes/<name>.xml takes precedence; without
                            // one, the series goes into an area named <name>_A1, so a level-3 node
                            // under XYZ lands in XYZ_A1 together with its siblings.
                            string xmlPath = programPath + @"StyleTempletes/"+ xmlName + ".xml";

                            if (File.Exists(xmlPath))
                            {
                                //加载序列样式模板
                                xdoc = XDocument.Load(xmlPath);

                                // The root's period attribute sets days; when it is missing or not
                                // an integer, days stays 3.
                                xel = xdoc.Root;

                                try
                                {
                                    //数据加载器默认是3天——可以在模板中对chart进行配置
                                    days = int.Parse(xel.Attribute("period").Value.Trim());
                                }
                                catch (Exception)
                                {
                                }
                                finally
                                {
                                }  //找出设置了该序列的area设置和series设置

                                // Searches each Area's Series elements for a Series.Attribute
                                // child whose Name property equals the node text, ignoring case,
                                // and the first hit ends both loops.
                                bool isFound = false;

                                foreach (XElement areaXE in xel.Elements("Area"))
                                {
                                    foreach (XElement seriesXE in areaXE.Elements("Series"))
                                    {
                                        XElement xel11 = FindChildByPropertyName(seriesXE.Element("Series.Attribute"), "Name");
                                        if (null != xel11)
                                        {
                                            if (xel11.Attribute("Value").Value.ToLower().Equals(node.Text.ToLower().Trim()))
                                            {
                                                // The area name comes from its ChartArea.Attribute
                                                // Name property; the area is built from the template
                                                // only if the chart lacks it, and zooming is then
                                                // turned off on both axes.
                                                XElement xel22 = FindChildByPropertyName(areaXE.Element("ChartArea").Element("ChartArea.Attribute"), "Name");

                                                if (null != xel22)
                                                {
                                                    ChartArea tempca = fgchart.Areas.FindByName(xel22.Attribute("Value").Value);
                                                    if (null == (object)tempca)
                                                    {
                                                        //area不存在，根据areaXE添加
                                                        tempca = fgchart.AddChartAreaByXml(areaXE.Element("ChartArea"), false);
                                                    }
                                                    if (null != (object)tempca)
                                                    {
                                                        tempca.AxisX.ScaleView.Zoomable = false;
                                                        tempca.AxisY.ScaleView.Zoomable = false;
                                                        XElement tempXel = seriesXE;
                                                        // The template series receives this row's DataCode,
                                                        // BadValue and TimeFormat before it is added.
                                                        ChangeSeriesXmlAttribute(ref tempXel, ((System.Data.DataRow)node.Tag));

                                                        //根据SeriesXE添加series
                                                        fgchart.AddSeriesByXml(tempca.Name, tempXel, false);

                                                        //记录对应的area
                                                        areaName1 = tempca.Name;
                                                    }
                                                }

                                                // Marked as found even when the area could not be
                                                // resolved; in that case no series is added and the
                                                // return value stays empty.
                                                isFound = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (isFound)
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                //处理序列没有区域的情况
                                List<string> areaNames = fgchart.GetChartAreasBySimilarName(xmlName);
                                // Among the similarly named areas, only one named exactly
                                // <name>_A1 is reused.
                                string areaName = areaNames.Find(v => v.Equals(xmlName + "_A1"));

                                //通过序列查找“空”的区域-页面刚加载，没有添加任何区域时执行
                                if (null != (object)fgchart.Areas.FindByName(areaName))
                                {
                                    if (AddTempleteSeries(areaName, node))
                                    {
                                        areaName1 = areaName;
                                    }
                                    else
                                    {
                                        Log.Write(LogName, "创建序列失败！Series:" + node.Text.Trim(), Log.LogLevel.M);
                                    }
                                }
                                else
                                {
                                    //都添加了序列没有“空”余的区域，添加新的区域
                                    areaName = xmlName + "_A1";

                                    // Without such an area, one is built from
                                    // XmlTempletes/Area.xml and renamed to <name>_A1 before the
                                    // series is added; a failed rename or series creation is
                                    // logged and leaves the return value empty.
                                    XElement areaXel = XDocument.Load(programPath + @"XmlTempletes/Area.xml").Element("ChartArea");
                                    if (null != areaXel)
                                    {
                                        ChartArea ca = fgchart.AddChartAreaByXml(areaXel, false);
                                        if (fgchart.ChangeChartAreaName(ca.Name, areaName))
                                        {
                                            if (AddTempleteSeries(areaName, node))
                                            {
                                                areaName1 = areaName;
                                            }
                                            else
                                            {
                                                Log.Write(LogName, "创建序列失败！Series:" + node.Text.Trim(), Log.LogLevel.M);
                                            }
                                        }
                                        else
                                        {
                                            Log.Write(LogName, "修改ChartArea的名称失败：oldName -> " + ca.Name + "; newName -> " + areaName, Log.LogLevel.M);
                                        }
                                    }
                                    else
                                    {
                                        Log.Write(LogName, @"Area.xml模板缺失！", Log.LogLevel.M);
                                    }
                                }
                            }
                        }
                        catch (Exception loadEx)
                        {
                            Log.Write(LogName, loadEx.Message, Log.LogLevel.E);
                        }
                    }
                    else
                    {
                        // An existing series is reused: its area name is returned and its XML
                        // attributes are refreshed from the row.
                        areaName1 = curSeries.ChartArea;

                        //属性配置
                        XElement tempXel = (XElement)curSeries.Tag;
                        ChangeSeriesXmlAttribute(ref tempXel, ((System.Data.DataRow)node.Tag));
                    }
                }

                // Tooltip style as semicolon-separated key:value pairs, applied after whichever
                // branch ran, unless an exception skipped it.
                string tempString = "TipBackColor:150,42,100,165;TitleColor:255,42,100,165;xFontName:Arial;xFontSize:10;xFontColor:255,200,10;xFontBold:FALSE;xFontFormat:yyyy-MM-dd HH:mm;yFontName:Arial;yFontSize:10;yFontColor:255,255,255;yFontBold:FALSE;";

                fgchart.set_ToopTip(tempString);

            }
            catch (Exception ex)
            {

            }
            finally
            {
            }

            //返回记录
            return areaName1;
        }

        /// <summary>
        /// 改变这个节点的checked，并影响包含该节点下 的所有的节点的check属性
        /// </summary>
        /// <param name="node"></param>
        /// <param name="state"></param>
        private void ChangeChild(TreeNode node, bool state)
        {
            // Sets the node and all of its descendants to state, depth-first.
            node.Checked = state;
            foreach (TreeNode n in node.Nodes) ChangeChild(n, state);
        }

        /// <summary>
        /// 影响该节点父节点的check属性
        /// </summary>
        /// <param name="node"></param>
        private void ChangeParent(TreeNode node)
        {
            // Checks the parent if any sibling is checked and unchecks it if none is, then repeats
            // one level up to the root; when the last checked one of three siblings is cleared,
            // the parent becomes unchecked and the grandparent is re-evaluated in turn.
            if (node.Parent != null)
            {
                int i = 0;
                foreach (TreeNode n in node.Parent.Nodes)
                {
                    if (n.Checked) i++;
                }
                if (i == 0)
                {
                    node.Parent.Checked = false;
                    ChangeParent(node.Parent);
                }
                if (i >= 1)
                {
                    node.Parent.Checked = true;
                    ChangeParent(node.Parent);
                }
            }
        }

        //修改区域或序列名称
        private void treeView_Area_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // The chart root and nodes without a Tag cannot be renamed.
            if (null != e.Node.Tag && !e.Node.Name.Equals("chart"))
            {
                if (DialogResult.OK == MessageBox.Show("Sure to change?", "Info", MessageBoxButtons.OKCancel))
                {
                    if (typeof(ChartArea).Equals(e.Node.Tag.GetType()))
                    {
                        // An area node's Name follows the new label only when the chart accepts
                        // the rename, while a series node's Name is updated after ChangeSeriesName
                        // without a check.
                        if (fgchart.ChangeChartAreaName(((ChartArea)e.Node.Tag).Name, e.Label))
                        {
                            e.Node.Name = e.Label;
                        }
                    }
                    else if (typeof(Series).Equals(e.Node.Tag.GetType()))
                    {
                        fgchart.ChangeSeriesName(((Series)e.Node.Tag).Name, e.Label);
                        e.Node.Name = e.Label;
                    }
                    else
                    {
                        e.CancelEdit = true;
                    }
                }
            }
            else
            {
                e.CancelEdit = true;
            }
        }

        /// <summary>
        /// 本地保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveImage_Menu_Click(object sender, EventArgs e)
        {
            // Tab 0 saves the chart through the image-save dialog and tab 1 saves the image view;
            // any other tab shows an error.
            if (0 == tabControl_conten.SelectedIndex)
            {
                //图象
                (new ImageSaveInfo(fgchart, "") { Owner = this }).ShowDialog();
            }
            else if (1 == tabControl_conten.SelectedIndex)
            {
                //图形
                imageShow.SaveImage();
            }
            else
            {
                MessageBox.Show("Error!", "Info");
            }
        }
        /// <summary>
        /// 图形另存为
        /// </summary>
        public void saveImage_Drawing()
        {
            // Public counterpart of saveImage_Menu_Click for callers outside the form.
            if (0 == tabControl_conten.SelectedIndex)
            {
                //图象
                (new ImageSaveInfo(fgchart, "") { Owner = this }).ShowDialog();
            }
            else if (1 == tabControl_conten.SelectedIndex)
            {
                //图形
                imageShow.SaveImage();
            }
            else
            {
                MessageBox.Show("Error!", "Info");
            }
        }
        /// <summary>
        /// 刷新数据源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataList_Menu_Click(object sender, EventArgs e)
        {
            // Reloads the catalogue; the request is ignored while a load is still running.
            if (!m_bwSeriesInfoList.IsBusy)
                m_bwSeriesInfoList.RunWorkerAsync();
        }

        private void treeView_img_MouseClick(object sender, MouseEventArgs e)
        {
            TreeNode tn = treeView_img.GetNodeAt(e.X, e.Y);
            // Level 2 and deeper only: the whole image tree is cleared, then the clicked node's
            // state is restored and pushed down and up, so at most one branch is checked at a
            // time.
            if (null != tn && tn.Level > 1)
            {
                bool isChecked = tn.Checked;

                foreach (TreeNode n in treeView_img.Nodes)
                {
                    ChangeChild(n, false);
                }
                tn.Checked = isChecked;

                //选中节点，子元素均变化
                ChangeChild(tn, tn.Checked);
                ChangeParent(tn);
            }
        }
        /// <summary>
        /// 图象查询按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void img_query_btn_Click(object sender, EventArgs e)
        {
            //处理image树结构
            List<TreeNode> imgs = GetAllLeafNodes(treeView_img);
            // Queries only the first checked leaf in display order; the button stays disabled
            // until m_bwImageDatas_RunWorkerCompleted re-enables it.
            foreach (TreeNode n in imgs)
            {
                //查第一个
                if (n.Checked)
                {
                    try
                    {
                        img_query_btn.Enabled = false;
                        img_info_label.Text = "正在查询...";
                        m_imgCode = ((System.Data.DataRow)n.Tag)["DataCode"].ToString();

                        // The display format is compacted for the query, so yyyy-MM-dd HH:mm
                        // becomes yyyyMMddHHmm and both pickers are formatted as plain digit
                        // strings.
                        m_img_TimeFormat = ((System.Data.DataRow)n.Tag)["TimeFormat"].ToString().Replace("-", "").Replace(" ", "").Replace(":", "");

                        m_img_startTime = img_dtp_start.Value.ToString(m_img_TimeFormat);
                        m_img_endTime = img_dtp_end.Value.ToString(m_img_TimeFormat);

                        m_img_QueryCondition = ((System.Data.DataRow)n.Tag)["QueryCondition"].ToString();

                        if (!m_bwImageDatas.IsBusy)
                            m_bwImageDatas.RunWorkerAsync();
                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 删除所有chart上的序列
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void cancelSelected_btn_Click(object sender, EventArgs e)
        {
            // Unchecks every data-tree node, empties the chart and drops the selection order kept
            // for selectData_btn_Click.
            foreach (TreeNode n in treeView_datas.Nodes)
            {
                ChangeChild(n, false);
            }

            fgchart.clear();
            m_seriesNode_Checked.Clear();
        }

 
        /// <summary>
        /// 保存样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void saveStyle_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Makes sure the user style folder exists; if creating it fails, the error is logged
            // and the name dialog is not shown.
            if (!Directory.Exists(programPath + userStylePath))
            {
                try
                {
                    Directory.CreateDirectory(programPath + userStylePath);
                }
                catch (Exception ex)
                {
                    Log.Write(LogName, ex.Message, Log.LogLevel.E);
                }
            }
            if (Directory.Exists(programPath + userStylePath))
            {
                SaveNameWnd nw = new SaveNameWnd();
                // The dialog raises SaveStyleEvent with the chosen name as its sender, and the
                // file is written into the user style folder with .xml appended.
                nw.SaveStyleEvent += (obj, ea) =>
                {
                    saveStyle(programPath + userStylePath + @"\" + (string)obj);
                };
                nw.Owner = this;
                nw.ShowDialog();

                // Reread after the dialog closes so that a newly saved file gets a menu item.
                ReadUserStylesToMenu();
            }
        }

        private void saveStyle(string styleName)
        {
            //保存xml为文件
            XDocument tempXdoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));

            // The document root is the chart's current ChartXML, the same shape tsi_Click later
            // passes back to CreateByXML.
            tempXdoc.AddFirst(fgchart.ChartXML);

            tempXdoc.Save(styleName + ".xml");
        }

        private void tabControl_conten_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl_conten.SelectedTab.Equals(tabPage_chart))
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// 计算x轴的刻度间隔
        /// </summary>
        /// <param name="s"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private double HCM(ref DateTime s, ref DateTime e, double max = 11, double min = 5)
        {
            // Returns the x-axis step in whole days. A span of one day or less gives 1, and a span
            // of up to max days gives one tick per day. A longer span looks for a divisor of its
            // whole-day count from max down to min and returns the span divided by that divisor.
            // If max is below min, the result is -1.
            int p = 0;
            if (e.Subtract(s).TotalDays > 1)
            {
                if (max < min)
                {
                    return -1;
                }
                bool isSeek = false;
                do
                {
                    TimeSpan spandays = e - s;

                    double days = spandays.TotalDays;
                    if (days > max)
                    {
                        // If no divisor fits, s moves back a day and the search repeats: 30 days
                        // finds 10 and gives step 3, while 13 days finds none, grows to 14, finds
                        // 7 and gives step 2.
                        for (int i = (int)max; i >= (int)min; i--)
                        {
                            if ((int)days % i == 0)
                            {
                                isSeek = true;
                                p = i;
                                break;
                            }
                        }

                        if (!isSeek)
                        {
                            // s is passed by ref, so the caller's start moves too.
                            s = s.AddDays(-1);
                        }
                    }
                    else
                    {
                        isSeek = true;
                        p = (int)days;
                    }
                } while (!isSeek);

                TimeSpan span = e - s;

                double dayrs = span.TotalDays;
                p = (int)dayrs / p;
            }
            else
            {
                p = 1;
            }
            return p;
        }

        private void whComboBox_TextChanged(object sender, EventArgs e)
        {
            // Accepts text such as 800*600; in a 1000 by 700 parent the chart is undocked, sized
            // and centred at (100, 50). A size larger than the parent replaces the text with the
            // combo's auto text, which raises this handler again and docks the chart to fill.
            ComboBox cb = sender as ComboBox;
            int tw = 0, th = 0;
            // The star must not be the first character and both parts must parse as positive
            // integers; anything after a second star is ignored.
            if (!string.IsNullOrEmpty(cb.Text) && cb.Text.IndexOf("*") > 0 && int.TryParse(cb.Text.Split('*')[0], out tw) && int.TryParse(cb.Text.Split('*')[1], out th) && tw > 0 && th > 0)
            {
                if (tw > ((Control)fgchart).Parent.Size.Width || th > ((Control)fgchart).Parent.Size.Height)
                {
                    //Auto模式  
                    cb.Text = "自动";
                }
                else
                {
                    ((Control)fgchart).Dock = DockStyle.None;
                    ((Control)fgchart).Size = new Size(tw, th);

                    ((Control)fgchart).Location = new Point(((((Control)fgchart)).Parent.Width - ((Control)fgchart).Width) / 2, ((((Control)fgchart)).Parent.Height - ((Control)fgchart).Height) / 2);

                }
            }
            else
            {
                if ("自动".Equals(cb.Text))
                {
                    ((Control)fgchart).Dock = DockStyle.Fill;
                }
            }
        }
        /// <summary>
        /// Same width*height parsing as the combo handler, but with the keyword Auto; every size it
        /// applies is followed by AutoAdjustChartAreaSize.
        /// </summary>
        public void changePixel(string pixel)
        {
            int tw = 0, th = 0;
            if (!string.IsNullOrEmpty(pixel) && pixel.IndexOf("*") > 0 && int.TryParse(pixel.Split('*')[0], out tw) && int.TryParse(pixel.Split('*')[1], out th) && tw > 0 && th > 0)
            {
                if (tw > ((Control)fgchart).Parent.Size.Width || th > ((Control)fgchart).Parent.Size.Height)
                {
                    ((Control)fgchart).Dock = DockStyle.None;
                    ((Control)fgchart).Size = new Size(tw, th);
                    // An oversized chart is centred on the axis that fits and pinned to 0 on the
                    // one that does not, leaving the rest to panelChart's scrolling: a 1200*500
                    // chart in a 710 by 668 parent sits at (0, 84).
                    int locationw = (((Control)fgchart).Parent.Width - ((Control)fgchart).Width) / 2;

                    int locationh = (((Control)fgchart).Parent.Height - ((Control)fgchart).Height) / 2;
                    if (tw > ((Control)fgchart).Parent.Size.Width)
                        locationw = 0;
                    if (th > ((Control)fgchart).Parent.Size.Height)
                        locationh = 0;
                    ((Control)fgchart).Location = new Point(locationw, locationh);

                    fgchart.AutoAdjustChartAreaSize();
                }
                else
                {
                    ((Control)fgchart).Dock = DockStyle.None;
                    ((Control)fgchart).Size = new Size(tw, th);

                    ((Control)fgchart).Location = new Point(((((Control)fgchart)).Parent.Width - ((Control)fgchart).Width) / 2, ((((Control)fgchart)).Parent.Height - ((Control)fgchart).Height) / 2);
                    fgchart.AutoAdjustChartAreaSize();
                }
            }
            else
            {
                if ("Auto".Equals(pixel))
                {
                    //Auto模式
                    ((Control)fgchart).Dock = DockStyle.Fill;

                    fgchart.AutoAdjustChartAreaSize();
                }
            }
        }

        /// <summary>
        /// Periods from style templates for the checked series, sorted ascending after each
        /// selection.
        /// </summary>
        List<int> m_daysList = new List<int>();
        /// <summary>
        /// Gate for skin handling in MainForm_Load and setSkinEngineEnable.
        /// </summary>
        bool m_skinEnable = false;
        /// <summary>
        /// Checked data-tree leaves, kept in the order they were first checked.
        /// </summary>
        List<TreeNode> m_seriesNode_Checked = new List<TreeNode>();

        private System.Windows.Forms.TabControl tabControl_operation;
        private System.Windows.Forms.ImageList imageList_tv;
        private System.Windows.Forms.TabControl tabControl_conten;
        private System.Windows.Forms.TabPage tabPage_chart;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DataViewClient.UtilControl.ImageShow imageShow;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.Button img_query_btn;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DateTimePicker img_dtp_end;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.DateTimePicker img_dtp_start;
        /// <summary>
        /// Image tree built from catalogue rows that are not value rows; clicks keep at most one
        /// branch checked.
        /// </summary>
        private BaseTreeView treeView_img;
        private System.Windows.Forms.Label img_info_label;
        private System.Windows.Forms.TabPage tabPage_cdata;
        public System.Windows.Forms.Panel panelChart;
        /// <summary>
        /// Skin engine created by the designer, then replaced or disposed by setSkinEngineEnable.
        /// </summary>
        private Sunisoft.IrisSkin.SkinEngine skinEngine1;

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base form cleans up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: panelChart fills the form and holds fgchart docked to fill, the image
        /// tree, date pickers and query button sit in nested split containers, and tree icons come
        /// from imageList_tv.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.imageList_tv = new System.Windows.Forms.ImageList(this.components);
            this.tabControl_conten = new System.Windows.Forms.TabControl();
            this.tabPage_chart = new System.Windows.Forms.TabPage();
            this.panelChart = new System.Windows.Forms.Panel();
            this.fgchart = new ChartUtil.DrawChart();
            this.tabControl_operation = new System.Windows.Forms.TabControl();
            this.tabPage_cdata = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.imageShow = new DataViewClient.UtilControl.ImageShow();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.treeView_img = new BaseTreeView();
            this.img_info_label = new System.Windows.Forms.Label();
            this.img_query_btn = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.img_dtp_end = new System.Windows.Forms.DateTimePicker();
            this.label4 = new System.Windows.Forms.Label();
            this.img_dtp_start = new System.Windows.Forms.DateTimePicker();
            this.skinEngine1 = new Sunisoft.IrisSkin.SkinEngine();
            this.tabControl_conten.SuspendLayout();
            this.panelChart.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList_tv
            // 
            this.imageList_tv.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_tv.ImageStream")));
            this.imageList_tv.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_tv.Images.SetKeyName(0, "firstClass.png");
            this.imageList_tv.Images.SetKeyName(1, "space.ico");
            this.imageList_tv.Images.SetKeyName(2, "thirdClass.png");
            this.imageList_tv.Images.SetKeyName(3, "O_O.png");
            // 
            // tabControl_conten
            // 
            this.tabControl_conten.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl_conten.Controls.Add(this.tabPage_chart);
            this.tabControl_conten.Location = new System.Drawing.Point(0, 0);
            this.tabControl_conten.Name = "tabControl_conten";
            this.tabControl_conten.SelectedIndex = 0;
            this.tabControl_conten.Size = new System.Drawing.Size(1047, 689);
            this.tabControl_conten.TabIndex = 1;
            this.tabControl_conten.SelectedIndexChanged += new System.EventHandler(this.tabControl_conten_SelectedIndexChanged);
            // 
            // tabPage_chart
            // 
            this.tabPage_chart.Location = new System.Drawing.Point(4, 21);
            this.tabPage_chart.Name = "tabPage_chart";
            this.tabPage_chart.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_chart.Size = new System.Drawing.Size(1039, 664);
            this.tabPage_chart.TabIndex = 0;
            this.tabPage_chart.Text = "图表";
            this.tabPage_chart.UseVisualStyleBackColor = true;
            // 
            // panelChart
            // 
            this.panelChart.AutoScroll = true;
            this.panelChart.BackColor = System.Drawing.Color.White;
            this.panelChart.Controls.Add(this.fgchart);
            this.panelChart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelChart.Location = new System.Drawing.Point(0, 0);
            this.panelChart.Margin = new System.Windows.Forms.Padding(0);
            this.panelChart.Name = "panelChart";
            this.panelChart.Size = new System.Drawing.Size(710, 668);
            this.panelChart.TabIndex = 2;
            // 
            // fgchart
            // 
            ((System.Windows.Forms.Control)(this.fgchart)).AutoSize = true;
            ((System.Windows.Forms.Control)(this.fgchart)).BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
            ((System.Windows.Forms.Control)(this.fgchart)).Dock = System.Windows.Forms.DockStyle.Fill;
            ((System.Windows.Forms.Control)(this.fgchart)).Location = new System.Drawing.Point(0, 0);
            ((System.Windows.Forms.Control)(this.fgchart)).Name = "fgchart";
            this.fgchart.RemoveSameLabel = true;
            ((System.Windows.Forms.Control)(this.fgchart)).Size = new System.Drawing.Size(710, 668);
            ((System.Windows.Forms.Control)(this.fgchart)).TabIndex = 0;
            // 
            // tabControl_operation
            // 
            this.tabControl_operation.Dock = System.Windows.Forms.DockStyle.Right;
            this.tabControl_operation.Location = new System.Drawing.Point(716, 3);
            this.tabControl_operation.Name = "tabControl_operation";
            this.tabControl_operation.SelectedIndex = 0;
            this.tabControl_operation.Size = new System.Drawing.Size(320, 658);
            this.tabControl_operation.TabIndex = 1;
            this.tabControl_operation.Visible = false;
            // 
            // tabPage_cdata
            // 
            this.tabPage_cdata.Location = new System.Drawing.Point(4, 21);
            this.tabPage_cdata.Name = "tabPage_cdata";
            this.tabPage_cdata.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_cdata.Size = new System.Drawing.Size(312, 633);
            this.tabPage_cdata.TabIndex = 1;
            this.tabPage_cdata.Text = "数据";
            this.tabPage_cdata.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.imageShow);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(1033, 658);
            this.splitContainer2.SplitterDistance = 758;
            this.splitContainer2.TabIndex = 0;
            // 
            // imageShow
            // 
            this.imageShow.BackColor = System.Drawing.SystemColors.Control;
            this.imageShow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageShow.Location = new System.Drawing.Point(0, 0);
            this.imageShow.Margin = new System.Windows.Forms.Padding(4);
            this.imageShow.Name = "imageShow";
            this.imageShow.Size = new System.Drawing.Size(758, 658);
            this.imageShow.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.treeView_img);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.img_info_label);
            this.splitContainer3.Panel2.Controls.Add(this.img_query_btn);
            this.splitContainer3.Panel2.Controls.Add(this.label3);
            this.splitContainer3.Panel2.Controls.Add(this.img_dtp_end);
            this.splitContainer3.Panel2.Controls.Add(this.label4);
            this.splitContainer3.Panel2.Controls.Add(this.img_dtp_start);
            this.splitContainer3.Size = new System.Drawing.Size(271, 658);
            this.splitContainer3.SplitterDistance = 459;
            this.splitContainer3.TabIndex = 0;
            // 
            // treeView_img
            // 
            this.treeView_img.CheckBoxes = true;
            this.treeView_img.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_img.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeView_img.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeView_img.FullRowSelect = true;
            this.treeView_img.HotTracking = true;
            this.treeView_img.ImageIndex = 0;
            this.treeView_img.ImageList = this.imageList_tv;
            this.treeView_img.ItemHeight = 30;
            this.treeView_img.Location = new System.Drawing.Point(0, 0);
            this.treeView_img.Name = "treeView_img";
            this.treeView_img.SelectedImageIndex = 0;
            this.treeView_img.Size = new System.Drawing.Size(271, 459);
            this.treeView_img.TabIndex = 1;
            this.treeView_img.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeView_img_MouseClick);
            // 
            // img_info_label
            // 
            this.img_info_label.AutoSize = true;
            this.img_info_label.Location = new System.Drawing.Point(96, 100);
            this.img_info_label.Name = "img_info_label";
            this.img_info_label.Size = new System.Drawing.Size(0, 12);
            this.img_info_label.TabIndex = 10;
            // 
            // img_query_btn
            // 
            this.img_query_btn.Location = new System.Drawing.Point(177, 89);
            this.img_query_btn.Name = "img_query_btn";
            this.img_query_btn.Size = new System.Drawing.Size(75, 23);
            this.img_query_btn.TabIndex = 9;
            this.img_query_btn.Text = "查询";
            this.img_query_btn.UseVisualStyleBackColor = true;
            this.img_query_btn.Click += new System.EventHandler(this.img_query_btn_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "结束时间：";
            // 
            // img_dtp_end
            // 
            this.img_dtp_end.Checked = false;
            this.img_dtp_end.CustomFormat = "yyyy年MM月dd日 HH:mm:ss";
            this.img_dtp_end.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.img_dtp_end.Location = new System.Drawing.Point(86, 50);
            this.img_dtp_end.Name = "img_dtp_end";
            this.img_dtp_end.Size = new System.Drawing.Size(166, 21);
            this.img_dtp_end.TabIndex = 7;
            this.img_dtp_end.Value = new System.DateTime(2013, 8, 20, 0, 0, 0, 0);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(13, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "起始时间：";
            // 
            // img_dtp_start
            // 
            this.img_dtp_start.Checked = false;
            this.img_dtp_start.CustomFormat = "yyyy年MM月dd日 HH:mm:ss";
            this.img_dtp_start.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.img_dtp_start.Location = new System.Drawing.Point(86, 14);
            this.img_dtp_start.Name = "img_dtp_start";
            this.img_dtp_start.Size = new System.Drawing.Size(166, 21);
            this.img_dtp_start.TabIndex = 5;
            this.img_dtp_start.Value = new System.DateTime(2013, 8, 20, 0, 0, 0, 0);
            // 
            // skinEngine1
            // 
            this.skinEngine1.__DrawButtonFocusRectangle = true;
            this.skinEngine1.DisabledButtonTextColor = System.Drawing.Color.Gray;
            this.skinEngine1.DisabledMenuFontColor = System.Drawing.SystemColors.GrayText;
            this.skinEngine1.InactiveCaptionColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.skinEngine1.SerialNumber = "";
            this.skinEngine1.SkinDialogs = false;
            this.skinEngine1.SkinFile = null;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(710, 668);
            this.Controls.Add(this.panelChart);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.tabControl_conten.ResumeLayout(false);
            this.panelChart.ResumeLayout(false);
            this.panelChart.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
