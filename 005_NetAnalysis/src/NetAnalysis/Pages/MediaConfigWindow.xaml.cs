/*
 * Lets the user create or edit one media drawing of type movie, multiimgs or singleimg, and stores
 * it in two database tables: net_t_chart_style holds the style XML, name, category and icon, and
 * net_t_chart_data_config holds the data query settings. The constructor sets the mode. On load,
 * GetInfoCreate fills the selection lists and gets the style XML, either the default for the type
 * or the saved row. CreateOverView then builds a preview control from that XML, and
 * CreateConfigControls builds one editor row for each child element. OrganizeXml turns those rows
 * back into XML, which Apply sends to the preview and Save writes to the database. _type,
 * _rootName, _xmlDoc, _obj, _mode, _id and _iconPath are shared by all these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Data;
using System.Xml;
using System.IO;
using System.Xml.Linq;
using NetAnalysis.DefinedControl;
using NetAnalysis.Common;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// MediaConfigPage.xaml 的交互逻辑
    /// </summary>
    public partial class MediaConfigWindow : Window
    {
        /// <summary>
        /// 默认样式数据
        /// </summary>
        DataTable dtDefaultStyle = new DataTable();
        /// <summary>
        /// 默认xml
        /// </summary>
        XmlDocument _xmlDoc = new XmlDocument() { XmlResolver = null };
        /// <summary>
        /// 等于绘制 传来的对象
        /// </summary>
        object _obj;
        /// <summary>
        /// 操作xml临时对象
        /// </summary>
        XmlDocument _tempXdoc = new XmlDocument();
        /// <summary>
        /// 绘制对象的主键id
        /// </summary>
        int _id;
        /// <summary>
        /// 绘制的媒体类型
        /// </summary>
        string _type;
        /// <summary>
        /// 根节点
        /// </summary>
        string _rootName;
        /// <summary>
        /// 工作模式  0为添加新的绘制  1为编辑已有绘制
        /// </summary>
        int _mode = 0;
        /// <summary>
        /// icon 路径
        /// </summary>
        string _iconPath;

        /// <summary>
        /// 媒体类型构造
        /// </summary>
        /// <param name="tp">媒体类型</param>
        public MediaConfigWindow(string tp)
        {
            // The type string is kept exactly as passed in, and the case labels in CreateOverView,
            // QueryDatas and Window_Closing are compared against it.
            this._type = tp;
            // The root element name is worked out once here, for example "movie" becomes "Movie".
            // CreateOverView, CreateConfigControls and OrganizeXml all depend on it.
            this._rootName = GetRootName(_type);
            // Mode 0 tells GetInfoCreate to load the default XML for _type rather than a saved
            // drawing.
            _mode = 0;
            InitializeComponent();
        }

        /// <summary>
        /// 绘制ID构造
        /// </summary>
        /// <param name="id">绘制ID</param>
        public MediaConfigWindow(int id)
        {
            // This constructor leaves _type and _rootName unset. GetInfoCreate reads them from the
            // stored style row before the preview or editor rows are built.
            _id = id;
            _mode = 1;
            InitializeComponent();

        }

        /// <summary>
        /// Loading runs on Loaded rather than in the constructor, so the named controls are laid
        /// out by then; Cb_FieldType.ActualWidth is used to size its items.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            
            // _mode decides whether defaults or a saved drawing are loaded. A successful save in
            // mode 0 later sets it to 1.
            GetInfoCreate(_mode);
        }

        /// <summary>
        /// 初始化操作
        /// </summary>
        /// <param name="mode"></param>
        private void GetInfoCreate(int mode)
        {
            // Every appSettings entry whose value contains "Data Source" is taken as a database
            // connection, and its key becomes a choice in dbnameTB. For example, a key "X" whose
            // value contains that text adds the item "X". Other settings are skipped.
            System.Collections.Specialized.NameValueCollection coll = System.Configuration.ConfigurationManager.AppSettings;
         
            for (int i = 0; i < coll.Count; i++)
            {
                string v = coll.Get(i);
                if (v.Contains("Data Source"))
                {
                   
                    ComboBoxItem idbItemC = new ComboBoxItem();
                    idbItemC.Content = coll.GetKey(i);
                    dbnameTB.Items.Add(idbItemC);
                }
            }
            // Gets the distinct file server names that fill fileserverTB.
            string pSql = "select distinct(name) from net_t_networkdrive_cofig";
            DataTable dtPathForIdx = PlotChart.DbFactory.dbOperate.ExecuteDataTable(pSql, null);
            // Everything after this point, including loading the drawing itself, runs only when at
            // least one file server row comes back. With none, the window stays without a preview
            // or editor rows.
            if (dtPathForIdx != null && dtPathForIdx.Rows.Count > 0)
            {
                for (int i = 0; i < dtPathForIdx.Rows.Count; i++)
                {
                    ComboBoxItem cbItemC = new ComboBoxItem();
                    cbItemC.Content = dtPathForIdx.Rows[i]["NAME"].ToString();
                    fileserverTB.Items.Add(cbItemC);
                }

                // Six fixed .NET date format patterns, from year only down to seconds. In mode 0
                // the first one, "yyyy", is selected by default.
                ComboBoxItem[] cbi = new ComboBoxItem[6];
                for (int j = 0; j < 6; j++)
                {
                    cbi[j] = new ComboBoxItem();
                }

                cbi[0].Content = "yyyy";
                cbi[1].Content = "yyyyMM";
                cbi[2].Content = "yyyyMMdd";
                cbi[3].Content = "yyyyMMddHH";
                cbi[4].Content = "yyyyMMddHHmm";
                cbi[5].Content = "yyyyMMddHHmmss";
                for (int i = 0; i < 6; i++)
                {
                    timeformatTB.Items.Add(cbi[i]);
                }


                // For each fieldtype and group pair, this gets the next free inner index as max +
                // 1. For example, a group with inner indexes 1, 2 and 5 gives 6. Rows come back
                // ordered by group_index.
                string sql = "select t.fieldtype,t.group_index,max(t.inner_index) + 1 inner_index from net_t_chart_style t group by t.fieldtype,t.group_index order by t.group_index";
                DataTable dt_fieldgroup = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql, null);
                if (dt_fieldgroup != null && dt_fieldgroup.Rows.Count > 0)
                {
                    for (int i = 0; i < dt_fieldgroup.Rows.Count;i++ )
                    {
                        string f = dt_fieldgroup.Rows[i]["FIELDTYPE"].ToString();
                        // Each category item carries its group index and next inner index as
                        // strings in a ComboBoxItemInfo Tag. Its width is the combo's laid-out
                        // width minus 3.
                        ComboBoxItem cbItem = new ComboBoxItem()
                        {
                            Content = f,
                            Width = Cb_FieldType.ActualWidth - 3,
                            Tag = new ComboBoxItemInfo()
                            {
                                group_index = dt_fieldgroup.Rows[i]["group_index"].ToString(),
                                inner_index = dt_fieldgroup.Rows[i]["inner_index"].ToString()
                            }
                        };
                        Cb_FieldType.Items.Add(cbItem);
                    }
                }
                // 0 shows the default style for a new drawing, and 1 shows the saved style and
                // data settings for _id.
                switch (mode)
                {
                    //新建图形  展示默认图形
                    case 0:
                        string sql_1;
                        // The media type is passed as a bound Oracle parameter, named
                        // :MEDIATYPEPARA.
                        sql_1 = "SELECT * FROM NET_T_CHART_STYLE_DEFAULT T WHERE T.MEDIATYPE=:MEDIATYPEPARA";
                        IDataParameter[] typeParameter = new IDataParameter[]{
                            new System.Data.OracleClient.OracleParameter("MEDIATYPEPARA",this._type)
                        };
                        dtDefaultStyle = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql_1, typeParameter);
                        if (dtDefaultStyle != null && dtDefaultStyle.Rows.Count > 0)
                        {
                            // Only the DEFAULTXML column of the first matching row is used, even
                            // if there are several rows for the type.
                            string sXml = dtDefaultStyle.Rows[0]["DEFAULTXML"].ToString(); ;
                            _xmlDoc.LoadXml(sXml);
                            // Selects the third database entry, in the order the settings were
                            // read above, and the first time format.
                            dbnameTB.SelectedIndex = 2;
                            timeformatTB.SelectedIndex = 0;
                            // The preview is built before the editor rows, and both read the same
                            // _xmlDoc, so they start out in step.
                            CreateOverView(_xmlDoc.OuterXml.ToString());
                            CreateConfigControls();
                        }
                        else
                        {
                            
                        }

                        break;
                    //编辑已有绘制 展示原有定制
                    case 1:
                        string sql_2;
                        // Both lookups put the numeric chart id directly into the SQL text.
                        sql_2 = "select * from net_t_chart_style where chartid = " + this._id.ToString();
                        DataTable dtStyle = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql_2, null);
                        string sql3 = "select * from net_t_chart_data_config where chartid = " + this._id.ToString();
                        DataTable dtDataConfig = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql3, null);
                        // Each table must return exactly one row for this id. Zero rows or
                        // duplicates fall through to the error message, which shows the id.
                        if (dtStyle != null && dtDataConfig != null && 1 == dtStyle.Rows.Count && 1 == dtDataConfig.Rows.Count)
                        {
                            this.Cb_FieldType.Text = dtStyle.Rows[0]["FIELDTYPE"].ToString();
                            this.Tb_ChartName.Text = dtStyle.Rows[0]["CHARTNAME"].ToString();
                            // _type and _rootName come from the stored row and must be set before
                            // CreateOverView and CreateConfigControls, because those switch on
                            // _type and select the _rootName element.
                            _xmlDoc.LoadXml(dtStyle.Rows[0]["STYLEXML"].ToString());
                            _type = dtStyle.Rows[0]["MEDIATYPE"].ToString();
                            _rootName = GetRootName(_type);
                            //icon reader
                            byte[] Mybyte = (byte[])dtStyle.Rows[0]["ICONSOURCE"];
                            // ICONSOURCE is read as a raw byte array and decoded into a bitmap for
                            // Im_Icon. _iconPath stays empty, so Save keeps the stored icon unless
                            // a new file is picked.
                            System.IO.MemoryStream ms = new MemoryStream(Mybyte);
                            ms.Seek(0, System.IO.SeekOrigin.Begin);
                            BitmapImage bi = new BitmapImage();
                            // StreamSource only takes effect when set between BeginInit and
                            // EndInit.
                            bi.BeginInit();
                            bi.StreamSource = ms;
                            bi.EndInit();

                            this.Im_Icon.Source = bi;
                            this.Tb_Inner_Index.Text = dtStyle.Rows[0]["INNER_INDEX"].ToString();
                            this.Tb_Group_Index.Text = dtStyle.Rows[0]["GROUP_INDEX"].ToString();

                            // The ten data settings are copied into the text fields. QueryDatas
                            // and Save read them back from there.
                            this.dbnameTB.Text = dtDataConfig.Rows[0]["DBNAME"].ToString();
                            this.sqlcontentTB.Text = dtDataConfig.Rows[0]["SQLCONTENT"].ToString();
                            this.badflagTB.Text = dtDataConfig.Rows[0]["BADFLAG"].ToString();
                            this.termdescTB.Text = dtDataConfig.Rows[0]["TERMDESC"].ToString();
                            this.timenameTB.Text = dtDataConfig.Rows[0]["TIMENAME"].ToString();
                            this.timerangeTB.Text = dtDataConfig.Rows[0]["TIMERANGE"].ToString();
                            this.timeformatTB.Text = dtDataConfig.Rows[0]["TIMEFORMAT"].ToString();
                            this.timemodeTB.Text = dtDataConfig.Rows[0]["TIMEMODE"].ToString();
                            this.fileserverTB.Text = dtDataConfig.Rows[0]["FILESERVER"].ToString();
                            this.haswhereTB.Text = dtDataConfig.Rows[0]["HASWHERE"].ToString();

                            CreateOverView(_xmlDoc.OuterXml.ToString());
                            CreateConfigControls();
                            // All required fields are now filled from the database, so the saved
                            // drawing is drawn with data right away.
                            QueryDatas(); //同时展示绘制
                        }
                        else
                        {
                            Util.Other.Msg("数据库中数据出错！绘制ID为：" + _id.ToString(),30);
                        }

                        break;
                }
            }
            else
            {

            }
        }

        #region 概览  CreateOverView
        /// <summary>
        /// 概览
        /// </summary>
        /// <param name="xmlStr"></param>
        private void CreateOverView(string xmlStr)
        {
            // Only these three media types get a preview. For any other type nothing is added to
            // bgGrid and _obj is not assigned.
            switch (this._type)
            {
                case "movie":
                    // Element(_rootName) returns the root only when its name matches the mapped
                    // root name, for example "Movie" for "movie". The control builds itself from
                    // that element in CreateByXml.
                    XDocument xdoc = XDocument.Parse(xmlStr);
                    var ele = xdoc.Element(_rootName);
                    WpfControls.ImgPlayer mPlayer = new WpfControls.ImgPlayer();
                    mPlayer.ImgPlayerXml = ele;
                    mPlayer.CreateByXml();
                    // Every preview goes in row 1, column 0 of bgGrid, with a fixed size of 600
                    // wide by 640 or 620 high.
                    Grid.SetRow(mPlayer, 1);
                    Grid.SetColumn(mPlayer, 0);
                    mPlayer.Width = 600;
                    mPlayer.Height = 640;
                    mPlayer.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    // The instance is kept in _obj so that Apply can rebuild this same control
                    // instead of adding a new one.
                    this._obj = mPlayer;
                    bgGrid.Children.Add(mPlayer);
                    break;
                case "multiimgs":
                    xdoc = XDocument.Parse(xmlStr);
                    ele = xdoc.Element(_rootName);
                    WpfControls.MultiImgs multiImgs = new WpfControls.MultiImgs();
                    multiImgs.MultiImgsXml = ele;
                    multiImgs.CreateByXml();
                    Grid.SetRow(multiImgs, 1);
                    Grid.SetColumn(multiImgs, 0);
                    multiImgs.Width = 600;
                    multiImgs.Height =620;
                    multiImgs.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    this._obj = multiImgs;
                    bgGrid.Children.Add(multiImgs);
                    break;
                case "singleimg":
                    xdoc = XDocument.Parse(xmlStr);
                    ele = xdoc.Element(_rootName);
                    SingleImg soc = new SingleImg();
                    soc.SingleImgXml = ele;
                    soc.CreateByXml();
                    Grid.SetRow(soc, 1);
                    Grid.SetColumn(soc, 0);
                    soc.Width = 600;
                    soc.Height = 620;
                    soc.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    this._obj = soc;
                    bgGrid.Children.Add(soc);
                    break;

            }
        }
        #endregion
        /// <summary>
        /// 实例 配置控件
        /// </summary>
        private void CreateConfigControls()
        {
            //遍历xml 实例相应控件
            XmlNodeList xnList = _xmlDoc.SelectSingleNode(_rootName).ChildNodes;
            // Each child of the root becomes one editor row, in document order. OrganizeXml later
            // writes the rows back in that same order.
            foreach (XmlNode xn in xnList)
            {
                // The exact type check keeps only element nodes, so comments, text and whitespace
                // nodes get no row.
                if (typeof(XmlElement).Equals(xn.GetType()))
                {
                    XmlElement node = (XmlElement)xn;
                    // The XmlNodeInfo is stored in the row's Tag, and OrganizeXml reads it back to
                    // restore the element name and Type.
                    XmlNodeInfo xinfo = new XmlNodeInfo()
                    {
                        NodeName = node.Name,
                        NodeType = node.GetAttribute("Type")
                    };

                    //根据字段 构造对应配置控件

                    //公共model 
                    TextBlock tb = new TextBlock();
                    // The label is named "name" and the editor "content". OrganizeXml finds the
                    // controls in each row by these names.
                    tb.Name = "name";
                    tb.Width = 150;
                    tb.FontSize = 15;
                    tb.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                    tb.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    tb.TextWrapping = System.Windows.TextWrapping.Wrap;
                    tb.TextAlignment = System.Windows.TextAlignment.Right;
                    // GetAttribute returns an empty string when the attribute is missing, so a
                    // missing Name gives an empty label rather than an error.
                    tb.Text = node.GetAttribute("Name");
                    StackPanel sp = new StackPanel();
                    sp.Width = 410;
                    sp.Height = 40;
                    sp.Margin = new Thickness(0, 30, 0, 0);
                    sp.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    sp.Orientation = System.Windows.Controls.Orientation.Horizontal;
                    sp.Tag = xinfo;
                    sp.Children.Add(tb);
                    // Types other than Text, ComboBox and Color get a label-only row. OrganizeXml
                    // also skips them, so such elements are left out of the rebuilt XML.
                    switch (xinfo.NodeType)
                    {
                        case "Text":
                            TextBox tbContent = new TextBox();
                            tbContent.Name = "content";
                            tbContent.Width = 200;
                            tbContent.Height = 23;
                            tbContent.FontSize = 15;
                            tbContent.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            tbContent.Margin = new Thickness(10, 0, 0, 0);
                            tbContent.Text = node.InnerText;
                            // The Note attribute becomes the tooltip, and OrganizeXml writes it
                            // back as Note. Because GetAttribute never returns null,
                            // ToolTip.ToString() there has a value.
                            tbContent.ToolTip = node.GetAttribute("Note");
                            sp.Children.Add(tbContent);
                            break;
                        case "ComboBox":
                            ComboBox cbContent = new ComboBox();
                            cbContent.Name = "content";
                            cbContent.Width = 200;
                            cbContent.Height = 23;
                            cbContent.FontSize = 15;
                            cbContent.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            cbContent.Margin = new Thickness(10, 0, 0, 0);
                            string p = node.GetAttribute("Param");
                            // Param is a list of "label(tip)" entries separated by ';', with
                            // brackets stripped from both ends. For example, "[A(first);B]" splits
                            // into "A(first)" and "B".
                            string[] strs = p.Trim('[').Trim(']').Split(';');
                            foreach (var v in strs)
                            {
                                // The last '(' marks the start of the tip. For "A(first)" the
                                // index is 1, so the label is "A". "B" has no '(' and is used
                                // whole.
                                int nSubStart = v.LastIndexOf("(");
                                string noteStr = "";
                                if (-1 == nSubStart)
                                {
                                    noteStr = v;
                                }
                                else
                                {
                                    noteStr = v.Substring(0, nSubStart);
                                }
                                // Blank entries, such as the one after a trailing ';', get no
                                // item.
                                if (!string.IsNullOrEmpty(noteStr.Trim()))
                                {
                                    ComboBoxItem cbItem = new ComboBoxItem();
                                    cbItem.Content = noteStr;
                                    // A tip is set only when something sits between the
                                    // parentheses. For "A(first)", length 8, 1 + 2 < 8, so
                                    // Substring(2, 5) gives "first". For "A()" the test 3 < 3
                                    // fails and no tip is set.
                                    if (noteStr.Length + 2 < v.Length)
                                    {
                                        cbItem.ToolTip = v.Substring(noteStr.Length + 1, v.Length - noteStr.Length - 2);
                                    }
                                    cbContent.Items.Add(cbItem);
                                }
                            }
                            // The selected value is set as text after the items are added, so it
                            // can match one of the items.
                            cbContent.Text = node.InnerText;
                            cbContent.ToolTip = node.GetAttribute("Note");
                            sp.Children.Add(cbContent);
                            break;
                        // A Color row is a text box plus a "..." button. The button's Tag holds
                        // the text box, and btColor_Click passes it on to the picker.
                        case "Color":
                            tbContent = new TextBox();
                            tbContent.Name = "content";
                            tbContent.Width = 200;
                            tbContent.Height = 23;
                            tbContent.FontSize = 15;
                            tbContent.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            tbContent.Margin = new Thickness(10, 0, 0, 0);
                            tbContent.Text = node.InnerText;
                            tbContent.ToolTip = node.GetAttribute("Note");
                            var btColor = new System.Windows.Controls.Button();
                            btColor.Content = "...";
                            btColor.Width = 40;
                            btColor.Height = 23;
                            btColor.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                            btColor.Tag = tbContent;
                            btColor.Click += new RoutedEventHandler(btColor_Click);
                            sp.Children.Add(tbContent);
                            sp.Children.Add(btColor);
                            break;
                    }
                    // Rows are stacked in stackPanel2. OrganizeXml collects the StackPanels from
                    // that same container.
                    stackPanel2.Children.Add(sp);
                }
            }
        }

        /// <summary>
        /// 调色板  按钮  事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btColor_Click(object sender, RoutedEventArgs e)
        {
            // The TextBox taken from the button's Tag is passed to the ColorPick constructor.
            WpfControls.ColorPick cp = new WpfControls.ColorPick(((Button)sender).Tag);
            cp.Width = 400;
            cp.Height = 250;
            // Centers the picker on the primary screen using its fixed 400 by 250 size.
            cp.Left = (SystemParameters.PrimaryScreenWidth - cp.Width) / 2;
            cp.Top = (SystemParameters.PrimaryScreenHeight - cp.Height) / 2;
            // Shown as a modal dialog, so this handler returns only after the picker closes.
            cp.ShowDialog();
        }

        /// <summary>
        /// icon
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Im_Icon_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only png, bmp and jpg files are offered, all under a single filter entry.
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "png&bmp&jpg|*.png;*.bmp;*.jpg;";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            // The WPF window handle is wrapped in OldWindow, so the WinForms dialog opens as a
            // child of this window.
            var source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            System.Windows.Forms.IWin32Window window = new OldWindow(source.Handle);

            ofd.ShowDialog(window);
            // If the dialog is cancelled, FileName stays empty and both the icon and _iconPath
            // keep their values.
            if (!string.IsNullOrEmpty(ofd.FileName))
            {
                this.Im_Icon.Source = new BitmapImage(new Uri(ofd.FileName));
                // Save reads this file again to store its bytes. In edit mode a non-empty path is
                // what causes the icon column to be updated.
                this._iconPath = ofd.FileName;
            }
        }

        /// <summary>
        /// 获取根结点名称
        /// </summary>
        /// <param name="str">媒体类型</param>
        /// <returns>根结点名称</returns>
        private string GetRootName(string str)
        {
            // Maps the four known media types to capitalized element names. Any other string is
            // returned unchanged as the root name.
            switch (str)
            {
                case "movie":
                    str = "Movie";
                    break;
                case "singleimg":
                    str = "SingleImg";
                    break;
                case "multiimgs":
                    str = "MultiImgs";
                    break;
                case "chart":
                    str = "Chart";
                    break;
            }
            return str;
        }
        #region 手动查询结果
        /// <summary>
        /// 查询数据 展示绘制
        /// </summary>
        public void QueryDatas()
        {
            //判断相关条件不能为空
            if (string.IsNullOrEmpty(dbnameTB.Text))
            {
                // The checks stop at the first empty field, show a message and focus that field.
                // badflagTB is not checked, so an empty value passes through.
                Util.Other.Msg("数据库名不能为空!",30);
                dbnameTB.Focus();
            }
            else if (string.IsNullOrEmpty(sqlcontentTB.Text))
            {
                Util.Other.Msg("sql语句不能为空!",30);
                sqlcontentTB.Focus();
            }
            else if (string.IsNullOrEmpty(termdescTB.Text))
            {
                Util.Other.Msg("物理描述不能为空!",30);
                termdescTB.Focus();
            }
            else if (string.IsNullOrEmpty(timenameTB.Text))
            {
                Util.Other.Msg("时间字段名不能为空!",30);
                timenameTB.Focus();
            }
            else if (string.IsNullOrEmpty(timeformatTB.Text))
            {
                Util.Other.Msg("时间格式不能为空!",30);
                timeformatTB.Focus();
            }
            else if (string.IsNullOrEmpty(timerangeTB.Text))
            {
                Util.Other.Msg("时间范围不能为空!",30);
                timerangeTB.Focus();
            }
            else if (string.IsNullOrEmpty(fileserverTB.Text))
            {
                Util.Other.Msg("文件服务器名不能为空!",30);
                fileserverTB.Focus();
            }
            else if (string.IsNullOrEmpty(timemodeTB.Text))
            {
                Util.Other.Msg("时间模式不能为空!", 30);
                timemodeTB.Focus();
            }
            else if (string.IsNullOrEmpty(haswhereTB.Text))
            {
                Util.Other.Msg("是否含有where语句不能为空!", 30);
                haswhereTB.Focus();
            }
            else
            {
               //1. 获取数据源  展示列名及集合

                DataTable dt;
                // ChartId is _id as text, which is 0 in mode 0 because the field is never set
                // before a save. SeriesName is always "0".
                DataConfig dataConfig = new DataConfig()
                {
                    ChartId = this._id.ToString(),
                    SeriesName = "0",
                    DbName = dbnameTB.Text,
                    SqlContent = sqlcontentTB.Text,
                    BadFlag = badflagTB.Text,
                    TermDesc = termdescTB.Text,
                    TimeName = timenameTB.Text,
                    TimeFormat = timeformatTB.Text,
                    TimeRange = timerangeTB.Text,
                    FileServer = fileserverTB.Text,
                    TimeMode = timemodeTB.Text,
                    HasWhere = haswhereTB.Text,
                };

                // Each media type finds its preview in bgGrid and sends it data. If no preview is
                // found, nothing happens.
                switch (this._type)
                {
                    case "movie":
                        WpfControls.ImgPlayer mPlayer = Util.ControlOperate.GetChildObject<WpfControls.ImgPlayer>(this.bgGrid);
                        if (null != mPlayer)
                        {

                            //根据条件查询返回数据集
                            dt = Common.ChartData.GetConfigDataInit(dataConfig);
                            string[] paths = null;   //处理返回数据集
                            if (null != dt && dt.Rows.Count > 0) //返回了数据集
                            {
                                // Each path is the file server prefix from appSettings, under the
                                // key App._FileServer, joined directly to column 1 of the row with
                                // '/' changed to '\'. For example, prefix P and "a/b.png" give P +
                                // "a\b.png", with no separator added.
                                string server1 = System.Configuration.ConfigurationManager.AppSettings.Get(App._FileServer);
                                int l1 = dt.Rows.Count;
                                paths = new string[l1];
                                for (int i = 0; i < l1; i++)
                                {
                                    paths[i] = server1 + dt.Rows[i][1].ToString().Replace('/', '\\');
                                }
                            }
                            else  //未返回数据集  传入空集
                            {
                                // When there are no rows, a zero-length array is passed instead of
                                // null.
                                paths = new string[0];  //创建 0长数组
                            }
                            mPlayer.SetDatas(paths, true);
                        }
                        break;
                    case "singleimg" :

                        SingleImg simg = Util.ControlOperate.GetChildObject<SingleImg>(this.bgGrid);
                        
                        if (null != simg)
                        {
                            // The single image control receives the DataConfig itself rather than
                            // a list of paths.
                            simg.SetDatas(dataConfig);
                        }

                        break;
                    case "multiimgs":
                        WpfControls.MultiImgs mImgs= Util.ControlOperate.GetChildObject<WpfControls.MultiImgs>(this.bgGrid);
                        if (null != mImgs)
                        {

                            //根据条件查询返回数据集
                            dt = Common.ChartData.GetConfigDataInit(dataConfig);
                            string server = System.Configuration.ConfigurationManager.AppSettings.Get(App._FileServer);
                            // A null result counts as zero rows, which gives an empty array.
                            int l = (null != dt) ? dt.Rows.Count : 0;
                            string[] datas = new string[l];
                            for (int i = 0; i < l; i++)
                            {
                                datas[i] = server + dt.Rows[i][1].ToString().Replace('/', '\\');
                            }
                            mImgs.SetDatas(datas);
                        }
                        break;
                }

            }


        }
        #endregion
        private void Bt_Apply_Click(object sender, RoutedEventArgs e)
        {
            // Apply rebuilds the XML from the edited fields, redraws the existing preview control,
            // and keeps the XML in _tempXdoc.
            XDocument newXdoc = OrganizeXml();
            // This root element is what the preview control rebuilds itself from.
            var rootEle = newXdoc.Element(_rootName);

            // The rebuilt XML is copied into _tempXdoc through its string form.
            _tempXdoc.LoadXml(newXdoc.ToString());

            // The case is picked from the runtime class name of the preview in _obj rather than
            // from _type, so it relies on CreateOverView having set _obj.
            Type t = _obj.GetType();
            switch (t.Name)
            {
                case "ImgPlayer":
                    WpfControls.ImgPlayer mPlayer = _obj as WpfControls.ImgPlayer;
                    mPlayer.ImgPlayerXml = rootEle;
                    mPlayer.CreateByXml();
                    break;
                case "MultiImgs":
                    WpfControls.MultiImgs multiImgs = _obj as WpfControls.MultiImgs;
                    multiImgs.MultiImgsXml = rootEle;
                    multiImgs.CreateByXml();
                    break;
                case "SingleImg":
                    SingleImg singleImg = _obj as SingleImg;
                    singleImg.SingleImgXml = rootEle;
                    singleImg.CreateByXml();
                    break;
            }
            // After the restyle, data is queried again with the current field values, as on load
            // in edit mode.
            QueryDatas();

        }

        private void Bt_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // The window closes only when OK is chosen, and Window_Closing then disposes the
            // preview.
            if (MessageBoxResult.OK == MessageBox.Show("Sure to close?", "Info", MessageBoxButton.OKCancel))
            {
                this.Close();
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Bt_Save_Click(object sender, RoutedEventArgs e)
        {
            // These checks apply only when adding. In edit mode, blank category, name or index
            // values are written as they are.
            if (0 == _mode) //添加必须填写
            {
                if (this.Cb_FieldType.Text.Trim() == "")
                {
                    Util.Other.Msg("请确定业务分类！", 30);
                    this.Cb_FieldType.Focus();
                    return;
                }

                if (this.Tb_Group_Index.Text.Trim() == "")
                {
                    Util.Other.Msg("请正确输入分类顺序！", 30);
                    this.Tb_Group_Index.Focus();
                    return;
                }

                if (this.Tb_ChartName.Text.Trim() == "")
                {
                    Util.Other.Msg("请输入名称！", 30);
                    this.Tb_ChartName.Focus();
                    return;
                }

                if (this.Tb_Inner_Index.Text.Trim() == "")
                {
                    Util.Other.Msg("请正确输入排列顺序！", 30);
                    this.Tb_Inner_Index.Focus();
                    return;
                }

                // The icon check looks only at whether Im_Icon shows an image.
                if (null == Im_Icon.Source)
                {
                    Util.Other.Msg("请选择图标！", 30);
                    return;
                }
            }

            // The XML is built now from the current field values.
            this._tempXdoc = new XmlDocument();
            // A new XmlDocument is made for each save. XDocument.ToString() leaves out the XML
            // declaration, so the stored STYLEXML has none.
            this._tempXdoc.LoadXml(OrganizeXml().ToString());
            switch (_mode)
            {
                case 0:
                    #region 添加
                    //读取icon
                    string iconPath = _iconPath;
                    // The whole icon file chosen in Im_Icon_MouseDown is read into a byte array
                    // for the ICONSOURCE parameter.
                    FileStream iconfs = new FileStream(iconPath, FileMode.Open, System.IO.FileAccess.Read);
                    byte[] iconbt = new byte[iconfs.Length];
                    iconfs.Read(iconbt, 0, iconbt.Length);
                    iconfs.Close();

                    //插入后返回的ID
                    int id;
                    // The chart id is taken from a sequence before the insert, so the style row
                    // and the data config row can share it.
                    id = PlotChart.DbFactory.dbOperate.GetNextId("s_chart_style");

                    List<string> sqllst = new List<string>();
                    List<IDataParameter[]> parameterlst = new List<IDataParameter[]>();

                    StringBuilder sqlforsave = new StringBuilder();

                    sqlforsave.Append(" INSERT INTO net_t_chart_style ( ");
                    sqlforsave.Append(" CHARTID, ");
                    sqlforsave.Append(" STYLEXML, ");
                    sqlforsave.Append(" FIELDTYPE, ");
                    sqlforsave.Append(" CHARTNAME, ");
                    sqlforsave.Append(" MEDIATYPE, ");
                    sqlforsave.Append(" INNER_INDEX, ");
                    sqlforsave.Append(" GROUP_INDEX, ");
                    sqlforsave.Append(" ICONSOURCE ");
                    sqlforsave.Append(" ) VALUES ( ");
                    // CHARTID is written into the SQL as a quoted literal, while all other values
                    // are bound parameters.
                    sqlforsave.Append(" '" + id.ToString() + "', ");
                    sqlforsave.Append(" :XMLPARA, ");
                    sqlforsave.Append(" :FIELDTYPEPARA, ");
                    sqlforsave.Append(" :CHARTNAMEPARA, ");
                    sqlforsave.Append(" :MEDIATYPEPARA, ");
                    sqlforsave.Append(" :INNERINDEXPARA, ");
                    sqlforsave.Append(" :GROUPINDEXPARA, ");
                    sqlforsave.Append(" :ICONPARA )");
                    IDataParameter[] parameter = new IDataParameter[]{
                        new System.Data.OracleClient.OracleParameter("XMLPARA",this._tempXdoc.OuterXml),
                        new System.Data.OracleClient.OracleParameter("FIELDTYPEPARA",this.Cb_FieldType.Text),
                        new System.Data.OracleClient.OracleParameter("CHARTNAMEPARA",this.Tb_ChartName.Text),
                        new System.Data.OracleClient.OracleParameter("MEDIATYPEPARA",this._type),
                        new System.Data.OracleClient.OracleParameter("INNERINDEXPARA",this.Tb_Inner_Index.Text),
                        new System.Data.OracleClient.OracleParameter("GROUPINDEXPARA",this.Tb_Group_Index.Text),
                        new System.Data.OracleClient.OracleParameter("ICONPARA",iconbt)
                    };

                    // The two lists run in parallel: each statement at index i uses the parameter
                    // array at the same index.
                    sqllst.Add(sqlforsave.ToString());
                    parameterlst.Add(parameter);



                    //插入绘制所需数据源内容
                    int dataId;
                    dataId = PlotChart.DbFactory.dbOperate.GetNextId("s_chart_data_config");

                    // The series id and chart id are written into the SQL, seriesname is stored as
                    // an empty string, and the ten data settings are bound as parameters.
                    string sqlDBFromDefault = "insert into net_t_chart_data_config (seriesid,chartid,seriesname,dbname,sqlcontent,badflag,termdesc,timename,timerange,timeformat,fileserver,timemode,haswhere) values ("
                        + dataId + "," + id + ",'',:DBNAMEPARA,:SQLCONTENTPARA,:BADFLAGPARA,:TERMDESCPARA,:TIMENAMEPARA,:TIMERANGEPARA,:TIMEFORMATPARA,:FILESERVERPARA,:TIMEMODEPARA,:HASWHEREPARA)";

                    IDataParameter[] pforDBFromDefault = new IDataParameter[]{
                        new System.Data.OracleClient.OracleParameter("DBNAMEPARA",dbnameTB.Text),
                        new System.Data.OracleClient.OracleParameter("SQLCONTENTPARA",sqlcontentTB.Text),
                        new System.Data.OracleClient.OracleParameter("BADFLAGPARA",badflagTB.Text),
                        new System.Data.OracleClient.OracleParameter("TERMDESCPARA",termdescTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMENAMEPARA",timenameTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMERANGEPARA",timerangeTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMEFORMATPARA",timeformatTB.Text),
                        new System.Data.OracleClient.OracleParameter("FILESERVERPARA",fileserverTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMEMODEPARA",timemodeTB.Text),
                        new System.Data.OracleClient.OracleParameter("HASWHEREPARA",haswhereTB.Text)
                    };

                    sqllst.Add(sqlDBFromDefault);
                    parameterlst.Add(pforDBFromDefault);

                    // Both statements are sent in one TranExecuteNonQuery call, and its boolean
                    // result decides between the success and failure messages.
                    if (PlotChart.DbFactory.dbOperate.TranExecuteNonQuery(sqllst, parameterlst))
                    {
                        // The window is switched to edit mode with the new id and the category and
                        // index fields are disabled, then it closes.
                        this._mode = 1;
                        this.Cb_FieldType.IsEnabled = false;
                        this.Tb_Group_Index.IsEnabled = false;
                        this.Tb_Inner_Index.IsEnabled = false;
                        this._id = id;
                        Util.Other.Msg("Saved successfully!", 30);
                        this.Close();
                    }
                    else
                    {
                        Util.Other.Msg("Unsaved!", 30);
                    }


                    #endregion
                    break;
                case 1:
                    #region 编辑
                    string sql2 = "";
                    sqllst = new List<string>();
                    parameterlst = new List<IDataParameter[]>();
                    // The icon column is rewritten only when a file was picked in this session.
                    // Otherwise the UPDATE leaves out ICONSOURCE and the stored icon is kept.
                    if (!string.IsNullOrEmpty(this._iconPath))
                    {
                        //读取icon
                        string path = _iconPath;
                        FileStream fs = new FileStream(path, FileMode.Open, System.IO.FileAccess.Read);
                        byte[] bt = new byte[fs.Length];
                        fs.Read(bt, 0, bt.Length);
                        fs.Close();
                        sql2 = "UPDATE net_t_chart_style SET STYLEXML = :XMLPARA, FIELDTYPE = :FIELDTYPEPARA"
                            + ",  CHARTNAME = :CHARTNAMEPARA, MEDIATYPE = :MEDIATYPEPARA, INNER_INDEX = :INNERINDEXPARA"
                            + ", GROUP_INDEX = :GROUPINDEXPARA, ICONSOURCE = :ICONPARA WHERE CHARTID = " + this._id.ToString();
                        parameter = new IDataParameter[]{new System.Data.OracleClient.OracleParameter("XMLPARA",this._tempXdoc.OuterXml),
                            new System.Data.OracleClient.OracleParameter("FIELDTYPEPARA",Cb_FieldType.Text),
                            new System.Data.OracleClient.OracleParameter("CHARTNAMEPARA",Tb_ChartName.Text),
                            new System.Data.OracleClient.OracleParameter("MEDIATYPEPARA",_type),
                            new System.Data.OracleClient.OracleParameter("INNERINDEXPARA",Tb_Inner_Index.Text),
                            new System.Data.OracleClient.OracleParameter("GROUPINDEXPARA",Tb_Group_Index.Text),
                            new System.Data.OracleClient.OracleParameter("ICONPARA",bt)};
                    }
                    else
                    {
                        sql2 = "UPDATE net_t_chart_style SET STYLEXML = :XMLPARA, FIELDTYPE = :FIELDTYPEPARA"
                            + ",  CHARTNAME = :CHARTNAMEPARA, MEDIATYPE = :MEDIATYPEPARA, INNER_INDEX = :INNERINDEXPARA"
                            + ", GROUP_INDEX = :GROUPINDEXPARA WHERE CHARTID = " + this._id.ToString();
                        parameter = new IDataParameter[]{new System.Data.OracleClient.OracleParameter("XMLPARA",this._tempXdoc.OuterXml),
                            new System.Data.OracleClient.OracleParameter("FIELDTYPEPARA",Cb_FieldType.Text),
                            new System.Data.OracleClient.OracleParameter("CHARTNAMEPARA",Tb_ChartName.Text),
                            new System.Data.OracleClient.OracleParameter("MEDIATYPEPARA",_type),
                            new System.Data.OracleClient.OracleParameter("INNERINDEXPARA",Tb_Inner_Index.Text),
                            new System.Data.OracleClient.OracleParameter("GROUPINDEXPARA",Tb_Group_Index.Text)};
                    }

                    sqllst.Add(sql2);
                    parameterlst.Add(parameter);

                    // All data config rows with this chart id get the same ten values.
                    string sqlForEditDataCongfig = "update net_t_chart_data_config set dbname = :DBNAMEPARA"
                        + ",sqlcontent = :SQLCONTENTPARA"
                        + ",badflag = :BADFLAGPARA,termdesc = :TERMDESCPARA"
                        + ",timename = :TIMENAMEPARA,timerange = :TIMERANGEPARA"
                        + ",timeformat = :TIMEFORMATPARA,fileserver = :FILESERVERPARA,timemode = :TIMEMODEPARA"
                        + ",haswhere = :HASWHEREPARA"
                        + " where chartid = " + this._id.ToString();
                    IDataParameter[] pforEditDataConfig = new IDataParameter[]{
                        new System.Data.OracleClient.OracleParameter("DBNAMEPARA",this.dbnameTB.Text),
                        new System.Data.OracleClient.OracleParameter("SQLCONTENTPARA",this.sqlcontentTB.Text),
                        new System.Data.OracleClient.OracleParameter("BADFLAGPARA",this.badflagTB.Text),
                        new System.Data.OracleClient.OracleParameter("TERMDESCPARA",this.termdescTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMENAMEPARA",this.timenameTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMERANGEPARA",this.timerangeTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMEFORMATPARA",this.timeformatTB.Text),
                        new System.Data.OracleClient.OracleParameter("FILESERVERPARA",this.fileserverTB.Text),
                        new System.Data.OracleClient.OracleParameter("TIMEMODEPARA",this.timemodeTB.Text),
                        new System.Data.OracleClient.OracleParameter("HASWHEREPARA",this.haswhereTB.Text)
                    };

                    sqllst.Add(sqlForEditDataCongfig);
                    parameterlst.Add(pforEditDataConfig);
                    if (PlotChart.DbFactory.dbOperate.TranExecuteNonQuery(sqllst, parameterlst))
                    {
                        Util.Other.Msg("Saved successfully!", 30);
                        this.Close();
                    }
                    else
                    {
                        Util.Other.Msg("Unsaved!", 30);
                    }
                    #endregion
                    break;
            }
        }
        /// <summary>
        /// 重组xml
        /// </summary>
        /// <returns></returns>
        private XDocument OrganizeXml()
        {
            // Builds a new document with a version 1.0, utf-8 declaration and an empty root named
            // after _rootName. The rows then add child elements to it.
            var rootElement = new XElement(this._rootName);
            XDocument xd = new XDocument(new XDeclaration("1.0", "utf-8", ""), rootElement);
            List<StackPanel> spList = Util.ControlOperate.GetChildObjectList<StackPanel>(this.stackPanel2);
            for (int i = 0; i < spList.Count; i++)
            {
                // The Tag set in CreateConfigControls gives the element name and Type that each
                // row writes back.
                XmlNodeInfo xni = (XmlNodeInfo)spList[i].Tag;
                switch (xni.NodeType)
                {
                    case "Text":
                    case "Color":
                        #region 文本 🎨
                        XElement ele = null;
                        TextBlock tb = Util.ControlOperate.GetChildObject<TextBlock>(spList.ElementAt(i), "name");
                        TextBox tbContent = Util.ControlOperate.GetChildObject<TextBox>(spList.ElementAt(i), "content");
                        // This reverses CreateConfigControls: the label gives Name, the tooltip
                        // gives Note, and the text box content becomes the element text.
                        ele = new XElement(xni.NodeName, new XAttribute("Name", tb.Text.Trim()),
                            new XAttribute("Note", tbContent.ToolTip.ToString().Trim()), new XAttribute("Type", xni.NodeType), tbContent.Text);
                        rootElement.Add(ele);
                        break;
                    #endregion
                    case "ComboBox":
                        #region 下拉框
                        ele = null;
                        tb = Util.ControlOperate.GetChildObject<TextBlock>(spList.ElementAt(i), "name");
                        ComboBox cb = Util.ControlOperate.GetChildObject<ComboBox>(spList.ElementAt(i), "content");
                        ele = new XElement(xni.NodeName, new XAttribute("Name", tb.Text.Trim()),
                            new XAttribute("Note", cb.ToolTip.ToString().Trim()), new XAttribute("Type", xni.NodeType), cb.Text);
                        string param = "";
                        // Rebuilds Param from the items. For example, items A with tip "first" and
                        // B give "A(first);B;", which becomes "A(first);B" once the final ';' is
                        // trimmed. Brackets are not added back, and CreateConfigControls reads the
                        // value either way.
                        foreach (ComboBoxItem cbi in cb.Items)
                        {
                            param += cbi.Content.ToString();
                            if (null != cbi.ToolTip)
                            {
                                param += "(" + cbi.ToolTip.ToString() + ")";
                            }
                            param += ";";   
                        }
                        ele.SetAttributeValue("Param", param.Trim(';'));
                        rootElement.Add(ele);
                        

                        break;
                    #endregion
                }
            }
            return xd;
        }

        /// <summary>
        /// 最大化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Activated(object sender, EventArgs e)
        {
            // Each time the window is activated, it is forced back to maximized.
            this.WindowState = System.Windows.WindowState.Maximized;
        }

        /// <summary>
        /// 关闭 时处理  dispose 可能未开始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The preview is looked up by _type and disposed. bgGrid is cleared only when a
            // control of the expected class is found.
            switch (this._type)
            {
                case "movie":
                    WpfControls.ImgPlayer mPlayer = Util.ControlOperate.GetChildObject<WpfControls.ImgPlayer>(this.bgGrid);
                    if (null != mPlayer)
                    {
                        mPlayer.Dispose();
                        bgGrid.Children.Clear();
                    }
                    break;
                case "multiimgs":
                    WpfControls.MultiImgs multiimgs = Util.ControlOperate.GetChildObject<WpfControls.MultiImgs>(this.bgGrid);
                    if (null != multiimgs)
                    {
                        multiimgs.Dispose();
                        bgGrid.Children.Clear();
                    }
                    break;
                case "singleimg":
                    SingleImg singleImg = Util.ControlOperate.GetChildObject<SingleImg>(this.bgGrid);
                    if (null != singleImg)
                    {
                        singleImg.Dispose();
                        bgGrid.Children.Clear();
                    }
                    break;
            }
        }

        /// <summary>
        /// This handler is empty, so text input in sqlcontentTB is not changed.
        /// </summary>
        private void sqlcontentTB_TextInput(object sender, TextCompositionEventArgs e)
        {

        }
    }
}
