/*
 * Edits one chart definition, held as an XML document, together with the per-series data-source
 * settings stored beside it in Oracle tables, and writes both back in one transaction.
 * Window_Loaded starts the flow: with an id, InitById loads the style row into chartDt and the
 * data-config rows into ltDc, and InitPage then builds ChartXml, the tree, the series list and the
 * chart1 preview. The first tab edits Setter values and attributes of the tree node found at
 * selectPath; the second tab edits the DataConfig of the clicked series. Bt_Apply_Click pushes
 * edits into ChartXml or ltDc, and Bt_Save_Click validates and persists everything.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.Data.OracleClient;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// ChartConfigPage.xaml 的交互逻辑
    /// </summary>
    public partial class ChartConfigPage : Window
    {
        /// <summary>
        /// Absolute XPath from /Chart down to the tree node last selected, built by GetParent.
        /// Bt_Apply_Click, both menu handlers and the right-click handler resolve their node
        /// through it, so a node must have been selected before they run.
        /// </summary>
        private string selectPath = "";
        private XElement xeApp;
        /// <summary>
        /// Built once by CreateMenu and handed to a tree item on right-click, chosen by the node's
        /// Menu attribute.
        /// </summary>
        private ContextMenu cmAdd = new ContextMenu();
        private ContextMenu cmDelete = new ContextMenu();
        /// <summary>
        /// Time-format choices from NET_T_TIMEFORMAT, with the CONTENT text as both key and value.
        /// SetTimeFormat fills it last in InitPage and rb_Click reads it, so series editing depends
        /// on InitPage having run.
        /// </summary>
        private Hashtable htTimeFormat;
        /// <summary>
        /// Default XML templates keyed by FIELDFLAG. The 'chart' row seeds a new chart in
        /// InitxChartXml; other rows are child templates picked by a node's AddType attribute in
        /// MenuItemAdd_Click.
        /// </summary>
        private DataTable dtDefaultStyle = new DataTable();
        /// <summary>
        /// Style row of the chart being edited: exactly one row after InitById succeeds, and empty
        /// for a new chart, which InitControl checks through its row count.
        /// </summary>
        private DataTable chartDt = new DataTable();
        /// <summary>
        /// One DataConfig per series, matched by SeriesName. InitSeries keeps it in step with the
        /// Series nodes in ChartXml, and Bt_Save_Click writes every entry as a row.
        /// </summary>
        private List<NetAnalysis.Common.DataConfig> ltDc = new List<NetAnalysis.Common.DataConfig>();
        /// <summary>
        /// File picked in Im_Icon_MouseDown. An empty value makes an UPDATE keep the stored icon;
        /// an INSERT reads the icon bytes from this path.
        /// </summary>
        private string SelectIconPath = "";
        /// <summary>
        /// An empty value means the chart is new, which makes Bt_Save_Click insert. InitById sets
        /// it, and a successful save sets it to the stored id so later saves update.
        /// </summary>
        private string chartId = "";

        /// <summary>
        /// Registered as a dependency property so the working document can take part in WPF
        /// binding. Every editing action mutates this one document in place.
        /// </summary>
        public static readonly DependencyProperty ChartXmlProperty = DependencyProperty.Register("ChartXml", typeof(XmlDocument), typeof(ChartConfigPage));

        public XmlDocument ChartXml
        {
            get { return (XmlDocument)GetValue(ChartXmlProperty); }
            set { SetValue(ChartXmlProperty, value); }
        }

        /// <summary>
        /// Path of the XML file loaded by Bt_SeleFile_Click. Bt_SaveFile_Click writes back to it
        /// once and then clears it, so the next file save asks for a folder.
        /// </summary>
        private string selectxmlpath = "";

        public ChartConfigPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only records the id; loading waits for Window_Loaded, after layout, where InitControl
        /// reads Cb_FieldType.ActualWidth to size its items.
        /// </summary>
        public ChartConfigPage(string id)
        {
            InitializeComponent();
            chartid = id;
        }

        /// <summary>
        /// Holds the constructor argument until Window_Loaded hands it to InitById, which copies it
        /// into chartId.
        /// </summary>
        private string chartid = "";

        /// <summary>
        /// With an id, the page is built only when InitById finds the style row, so a failed lookup
        /// leaves the window unpopulated after its message. Without an id, the page starts from the
        /// default template.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(chartid))
            {
                if (InitById(chartid))
                {
                    InitPage();
                }
            }
            else
            {
                InitPage();
            }
        }
        #region 组装

        /// <summary>
        /// Fetches the style row with a bound CHARTID parameter and requires exactly one match;
        /// zero or several rows are reported and return false. Each data-config row then becomes a
        /// DataConfig appended to ltDc in table order.
        /// </summary>
        private bool InitById(string id)
        {
            chartId = id;
            string sql = "SELECT * FROM net_t_chart_style T WHERE T.CHARTID=:CHARTID";
            chartDt = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql, new IDataParameter[] { new OracleParameter("CHARTID", chartId) });
            if (chartDt.Rows.Count != 1)
            {
                Util.Other.Msg("未找到应用信息，请关闭重试！", 30);
                return false;
            }
            sql = "SELECT * FROM net_t_chart_data_config T WHERE T.CHARTID=:CHARTID";
            DataTable Dt_Data = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql, new IDataParameter[] { new OracleParameter("CHARTID", chartId) });
            NetAnalysis.Common.DataConfig dbDatas;
            foreach (DataRow dr in Dt_Data.Rows)
            {
                dbDatas = new NetAnalysis.Common.DataConfig();
                SetDataConfig(ref dbDatas, dr);
                ltDc.Add(dbDatas);
            }
            return true;
        }

        /// <summary>
        /// Copies twelve columns as strings. A DBNull column becomes an empty string through
        /// ToString, so loaded fields are never null and pass the null checks in Bt_Save_Click.
        /// </summary>
        private void SetDataConfig(ref NetAnalysis.Common.DataConfig dbDatas, DataRow dr)
        {
            dbDatas.SeriesName = dr["SERIESNAME"].ToString();
            dbDatas.DbName =dr["DBNAME"].ToString();
            dbDatas.SqlContent = dr["SQLCONTENT"].ToString();
            dbDatas.BadFlag = dr["BADFLAG"].ToString();
            dbDatas.TermDesc = dr["TERMDESC"].ToString();
            dbDatas.TimeName = dr["TIMENAME"].ToString();
            dbDatas.TimeFormat = dr["TIMEFORMAT"].ToString();
            dbDatas.TimeRange = dr["TIMERANGE"].ToString();
            dbDatas.FileServer = dr["FILESERVER"].ToString();
            dbDatas.HasWhere = dr["HasWhere"].ToString();
            dbDatas.AreaName = dr["AreaName"].ToString();
            dbDatas.GapFlag = dr["GapFlag"].ToString();
        }

        /// <summary>
        /// Order matters: GetDefaultStyle must come before InitxChartXml, which reads the 'chart'
        /// template for a new chart. InitxChartXml must come before BindTree, InitSeries and
        /// InitChart, which all read ChartXml. InitSeries runs before InitChart, so ltDc already
        /// has an entry for each series when the preview looks them up. SetTimeFormat fills
        /// htTimeFormat before any series button can be clicked.
        /// </summary>
        private void InitPage()
        {
            InitControl();
            GetDefaultStyle();
            InitxChartXml();
            BindTree();
            InitSeries();
            InitChart();
            CreateMenu();
            SetTimeFormat();
        }

        /// <summary>
        /// Loads every default row for the chart media type; the rows are filtered later with
        /// DataTable.Select on FIELDFLAG.
        /// </summary>
        private void GetDefaultStyle()
        {
            string sql = "SELECT * FROM NET_T_CHART_STYLE_DEFAULT T WHERE T.MEDIATYPE='chart'";
            this.dtDefaultStyle = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql);
        }

        /// <summary>
        /// Adds one item to each menu. Each InitPage call would add another item, so it runs once
        /// per window.
        /// </summary>
        private void CreateMenu()
        {
            MenuItem mi = new MenuItem();
            mi.Header = "添加";
            mi.Click += new RoutedEventHandler(MenuItemAdd_Click);
            cmAdd.Items.Add(mi);

            mi = new MenuItem();
            mi.Header = "删除";
            mi.Click += new RoutedEventHandler(MenuItemDelete_Click);
            cmDelete.Items.Add(mi);
        }

        /// <summary>
        /// Both branches replace ChartXml with a new document. A new chart takes the first default
        /// row with FIELDFLAG 'chart', and indexing [0] throws when no such row exists. An existing
        /// chart takes STYLEXML from the loaded row.
        /// </summary>
        private void InitxChartXml()
        {
            if (this.chartId.Trim() == "")
            {
                this.ChartXml = new XmlDocument();
                this.ChartXml.LoadXml(this.dtDefaultStyle.Select("FIELDFLAG='chart'")[0]["DEFAULTXML"].ToString());
            }
            else
            {
                this.ChartXml = new XmlDocument();
                this.ChartXml.LoadXml(chartDt.Rows[0]["STYLEXML"].ToString());
            }
        }

        /// <summary>
        /// Binds a copy of ChartXml, made through OuterXml, to the tree with every Setter removed,
        /// so the tree shows only structural nodes while Setters stay in ChartXml for the attribute
        /// panel. Element paths in the copy match ChartXml because only Setters differ, which is
        /// what lets GetParent walk the copy and the result be resolved against ChartXml.
        /// </summary>
        private void BindTree()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(ChartXml.OuterXml);
            XmlNodeList nodeList = doc.SelectNodes("//Setter");
            for (int i = 0; i < nodeList.Count; i++)
            {
                nodeList[i].ParentNode.RemoveChild(nodeList[i]);
            }
            try
            {
                ((XmlDataProvider)FindResource("xaml")).Document = doc;
                ((XmlDataProvider)FindResource("xaml")).Refresh();
            }
            catch (Exception oErr)
            {
                // Errors from the data provider are reported rather than thrown, leaving the tree
                // on its previous document.
                Util.Other.Msg(oErr.Message, 30);
            }
        }

        /// <summary>
        /// Rebuilds chart1 from ChartXml, then fills each series. A series whose DataConfig loads
        /// through SetSeriesDataFromDbInit keeps that data; otherwise it gets generated sample
        /// points so the preview still shows the style. Series lacking a Name or ChartType setter
        /// are skipped.
        /// </summary>
        private void InitChart()
        {
            chart1.ChartXml = XElement.Parse(ChartXml.OuterXml);
            chart1.CreateByXml(); ;

            IEnumerable<XElement> xeSeries = chart1.ChartXml.Element("Chart.Series").Elements("Series");
            // These chart types get eight sparse sample points; any other type gets a 1000-point
            // random walk.
            List<string> list = new List<string>() { "Column", "Point", "RangeColumn" };
            // Each sample-filled series gets its own seed, so series look different while every
            // redraw repeats the same values. Skipped and database-filled series do not advance
            // it: if series A loads from the database and B is sampled, B uses seed 1.
            int seed = 1;
            foreach (XElement xe in xeSeries)
            {
                IEnumerable<XElement> setter;
                IEnumerable<XElement> type;

                setter = xe.Element("Series.Attribute").Elements("Setter").Where(el => (string)el.Attribute("Property") == "Name");
                if (setter.Count() == 0)
                {
                    continue;
                }
                type = xe.Element("Series.Attribute").Elements("Setter").Where(el => (string)el.Attribute("Property") == "ChartType");
                if (type.Count() == 0)
                {
                    continue;
                }
                string name = "";
                // With several matching setters, the last Value wins; the same holds for ChartType
                // below.
                foreach (XElement el in setter)
                {
                    name = el.Attribute("Value").Value;
                }
                string chartType = "";
                foreach (XElement el in type)
                {
                    chartType = el.Attribute("Value").Value;
                }
                // A DataConfig that loads real data ends this series here; otherwise the sample
                // branches below run.
                NetAnalysis.Common.DataConfig dc = ltDc.Find(v => v.SeriesName == name);
                if (dc != null && NetAnalysis.Common.ChartData.SetSeriesDataFromDbInit(chart1, dc))
                {
                    continue;
                }
                if (list.Contains(chartType))
                {
                    // X values fall 12, 24, … 96 hours after the base date.
                    int length = 8; //数据点数
                    string[] strX = new string[length];  //时间序列
                    double[] doubleY1 = new double[length];  //create Y
                    double[] doubleY2 = new double[length]; 
                    DateTime date = Convert.ToDateTime("2011-11-20");
                    double tep = 180;

                    Random ran = new Random(seed);
                    for (int i = 0; i < length; i++)
                    {
                        // tep lies in [0,180); draws under 1 are redrawn from [0,100) until at
                        // least 1, and the cast to int stores whole numbers 1 to 179. doubleY2
                        // lies in [0,50).
                        tep = ran.NextDouble() * 180;
                        while (tep < 1)
                        {
                            tep = ran.NextDouble() * 100;
                        }
                        strX[i] = date.AddHours((i + 1) * 12).ToString("yyyy-MM-dd HH:mm");
                        doubleY1[i] = (int)tep;
                        doubleY2[i] = ran.NextDouble() * 50;
                    }
                    // Column gets only doubleY1 with an empty second array, Point gets doubleY1
                    // then doubleY2, and the remaining types in the list (RangeColumn) get
                    // doubleY2 then doubleY1.
                    if (chartType.ToLower() == "column")
                    {
                        chart1.SetData(name, strX, doubleY1, new double[0], null, null);
                    }
                    else if (chartType.ToLower() == "point")
                    {
                        chart1.SetData(name, strX, doubleY1, doubleY2);
                    }
                    else
                    {
                        chart1.SetData(name, strX, doubleY2, doubleY1);   //!有下限值
                    }
                }
                else
                {
                    // Random walk starting at 100: each step adds a value in [-4,4), and a step
                    // that would drop below 1 is retried, so values stay at least 1. Points are 6
                    // minutes apart, so 1000 points span 5994 minutes.
                    int length = 1000; //数据点数
                    string[] strX = new string[length];  //时间序列
                    double[] doubleY = new double[length];  //create Y
                    DateTime date = Convert.ToDateTime("2011-11-20");
                    double tep = 100;

                    Random ran = new Random(seed);
                    for (int i = 0; i < length; i++)
                    {
                        tep += (float)((ran.NextDouble() * 8) - 4);
                        while (tep < 1)
                        {
                            tep += (float)((ran.NextDouble() * 8) - 4);
                        }
                        strX[i] = date.AddMinutes(i * 6).ToString("yyyy-MM-dd HH:mm");
                        doubleY[i] = (int)tep;
                    }
                    chart1.SetData(name, strX, doubleY, new double[0], null, null);
                }
                seed++;
            }

        }

        /// <summary>
        /// All editor helpers share the same font and size; labels are right-aligned so they line
        /// up against the editors.
        /// </summary>
        private Label CreateLabel(string text, double width, double height)
        {
            return new Label() { FontFamily = new System.Windows.Media.FontFamily("黑体"), FontSize = 12, Content = text, HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right, VerticalContentAlignment = VerticalAlignment.Center, Width = width, Height = height };
        }

        /// <summary>
        /// Uid "Co_Property" marks the control as an editor for Bt_Apply_Click. Name tells it how
        /// to read the value back: "Co_Property" gives the selected item's Tag as a Setter value,
        /// "Co_PropertyEdit" gives the typed text, and any other name gives an element attribute.
        /// Tag carries the property name. Items appear in Hashtable order, not insertion order.
        /// </summary>
        private ComboBox CreateComboBox(string uid, string name, string property, Hashtable ht, string value)
        {
            ComboBox cb = new ComboBox();
            cb.Uid = uid;
            cb.Name = name;
            cb.Tag = property;
            cb.FontFamily = new System.Windows.Media.FontFamily("黑体");
            cb.FontSize = 12;
            cb.VerticalContentAlignment = VerticalAlignment.Center;
            cb.Width = 300;
            cb.Height = 25;
            if (name.IndexOf("Edit") != -1)
            {
                cb.IsEditable = true;
            }
            ComboBoxItem cbi;
            foreach (DictionaryEntry de in ht)
            {
                cbi = new ComboBoxItem();
                cbi.Content = de.Key.ToString();
                cbi.Tag = de.Value.ToString();
                // Matching ignores case, so value "true" selects the item whose Tag is "True"; a
                // value matching no Tag leaves nothing selected.
                if (value != null && cbi.Tag.ToString().ToLower() == value.ToLower())
                {
                    cbi.IsSelected = true; ;
                }
                cb.Items.Add(cbi);
            }
            // An editable box shows the raw value even when it matches no item.
            if (name.IndexOf("Edit") != -1)
            {
                cb.Text = value;
            }

            return cb;
        }

        /// <summary>
        /// Single-line editor; Tag holds the property name that Bt_Apply_Click writes back.
        /// </summary>
        private TextBox CreateText(string uid, string name, string property, string value)
        {
            return new TextBox() { Uid = uid, Name = name, FontFamily = new System.Windows.Media.FontFamily("黑体"), FontSize = 12, VerticalContentAlignment = VerticalAlignment.Center, Text = value, Tag = property, Width = 300, Height = 25 };
        }

        /// <summary>
        /// Multi-line, wrapping editor used for SQL text, with the same Uid, Name and Tag
        /// conventions as CreateText.
        /// </summary>
        private TextBox CreateBlock(string uid, string name, string property, string value)
        {
            return new TextBox() { Uid = uid, Name = name, FontFamily = new System.Windows.Media.FontFamily("黑体"), FontSize = 12, Text = value, Tag = property, Width = 300, Height = 100, TextWrapping = System.Windows.TextWrapping.Wrap, AcceptsReturn = true, VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible };
        }

        /// <summary>
        /// Tag carries the property name for mySet, as with the other editors.
        /// </summary>
        private CheckBox CreateCheckBox(string uid, string name, string property, string value)
        {
            // value "True" or "False" (any case) sets the box; null or other text leaves it
            // unchecked.
            bool isChecked;
            bool.TryParse(value, out isChecked);
            return new CheckBox() { VerticalAlignment = VerticalAlignment.Center, Uid = uid, Name = name, FontFamily = new System.Windows.Media.FontFamily("黑体"), FontSize = 12, Content = "where", IsChecked = isChecked, Tag = property, VerticalContentAlignment = VerticalAlignment.Center };
        }

        /// <summary>
        /// Read-only, borderless note text. It has no Uid, so Bt_Apply_Click skips it.
        /// </summary>
        private TextBox CreateBlockRead(string text, double width, double height)
        {
            return new TextBox() { FontFamily = new System.Windows.Media.FontFamily("黑体"), FontSize = 12, Width = width, Height = height, Text = text, BorderBrush = System.Windows.Media.Brushes.Transparent, HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden, IsReadOnly = true, Background = System.Windows.Media.Brushes.Transparent, TextWrapping = System.Windows.TextWrapping.Wrap, AcceptsReturn = true };
        }

        /// <summary>
        /// Transparent small button; the colour button stores its target TextBox in Tag.
        /// </summary>
        private Button CreateButton(string text, double width, double height)
        {
            return new Button() { FontFamily = new System.Windows.Media.FontFamily("黑体"), FontSize = 12, Width = width, Height = height, Content = text, BorderBrush = System.Windows.Media.Brushes.Transparent, Background = System.Windows.Media.Brushes.Transparent };
        }

        private void GetParent(XmlNode xe, ref string path)
        {
            if (xe.Attributes["ItemName"] != null)
            {
                path = "/" + xe.Name + "[@ItemName='" + xe.Attributes["ItemName"].Value + "']" + path;
            }
            else
            {
                path = "/" + xe.Name + path;
            }

            if (xe.ParentNode.Name != "Chart")
            {
                GetParent(xe.ParentNode, ref path);
            }
            else
            {
                path = "/Chart" + path;
            }
        }

        /// <summary>
        /// Fills the category list from a grouped query in which each item's Tag carries the group
        /// index and the next free inner index (max + 1). A new chart selects the first category,
        /// which triggers Cb_FieldType_SelectionChanged to fill default indexes. A loaded chart
        /// copies its stored fields into the form.
        /// </summary>
        private void InitControl()
        {
            string sql = "select t.fieldtype,t.group_index,max(t.inner_index) + 1 inner_index from net_t_chart_style t group by t.fieldtype,t.group_index order by t.group_index";
            DataTable dt = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql);
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string FieldType = dt.Rows[i]["FIELDTYPE"].ToString();
                    ComboBoxItem cbi = new ComboBoxItem() { Content = FieldType, Width = Cb_FieldType.ActualWidth - 3, Tag = new ComboBoxItemInfo() { group_index = dt.Rows[i]["group_index"].ToString(), inner_index = dt.Rows[i]["inner_index"].ToString() } };
                    Cb_FieldType.Items.Add(cbi);
                }
            }
            if (this.chartId == "")
            {
                if (Cb_FieldType.Items.Count > 0)
                {
                    Cb_FieldType.SelectedIndex = 0;
                }
            }
            if (chartDt.Rows.Count == 1)
            {
                Cb_FieldType.Text = chartDt.Rows[0]["FieldType"].ToString();
                Tb_Group_Index.Text = chartDt.Rows[0]["Group_Index"].ToString();
                Tb_ChartName.Text = chartDt.Rows[0]["ChartName"].ToString();
                Tb_Inner_Index.Text = chartDt.Rows[0]["Inner_Index"].ToString();
                try
                {
                    // Decodes the ICONSOURCE blob into the preview image; a DBNull cast or an
                    // undecodable image is swallowed and leaves the icon empty.
                    byte[] IconBytes = (byte[])chartDt.Rows[0]["ICONSOURCE"];

                    System.IO.MemoryStream ms = new System.IO.MemoryStream(IconBytes);
                    ms.Seek(0, System.IO.SeekOrigin.Begin);

                    System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                    image.BeginInit();
                    image.StreamSource = ms;
                    image.EndInit();
                    Im_Icon.Source = image;
                }
                catch { }
            }
        }

        /// <summary>
        /// Creates one radio button per Series, labelled with its trimmed Name setter. It then
        /// makes ltDc match ChartXml: series without a DataConfig get a new one holding only
        /// SeriesName, and entries whose name no longer exists are removed.
        /// </summary>
        private void InitSeries()
        {
            Sp_Series.Children.Clear();

            XmlNodeList xnl = ChartXml.SelectNodes("/Chart/Chart.Series/Series");
            List<string> ltSeriesName = new List<string>();
            for (int i = 0; i < xnl.Count; i++)
            {
                XmlNode xn;
                RadioButton rb = new RadioButton();
                rb.GroupName = "Series";
                xn = xnl[i].SelectSingleNode("Series.Attribute/Setter[@Property='Name']");
                rb.Content = xn.Attributes["Value"].Value.Trim();
                rb.Click += new RoutedEventHandler(rb_Click);
                Sp_Series.Children.Add(rb);
                ltSeriesName.Add(rb.Content.ToString());
                NetAnalysis.Common.DataConfig dbDatas = ltDc.Find(v => v.SeriesName == rb.Content.ToString());
                if (object.Equals(dbDatas, null))
                {
                    dbDatas = new NetAnalysis.Common.DataConfig();
                    dbDatas.SeriesName = rb.Content.ToString();
                    ltDc.Add(dbDatas);
                }
            }
            // The index advances only when nothing is removed, because Remove shifts later entries
            // down. With entries [A, X, B] and X gone from the XML, i stays at 1 after removing X,
            // so B is still checked.
            for (int i = 0; i < ltDc.Count; )
            {
                if (!ltSeriesName.Contains(ltDc[i].SeriesName))
                {
                    ltDc.Remove(ltDc[i]);
                }
                else
                {
                    i++;
                }
            }

        }

        #endregion

        #region 其他

        /// <summary>
        /// Sets the string value v on the property of ob named p, found through reflection. Members
        /// that are not properties give a null PropertyInfo and are skipped, and an unknown name
        /// sets nothing. Bt_Apply_Click relies on editor Tags matching DataConfig property names
        /// exactly, for example Tag "SqlContent" sets DataConfig.SqlContent.
        /// </summary>
        private void mySet(object ob, System.Type t, string p, string v)
        {
            System.Reflection.MemberInfo[] mif = t.GetMember(p);
            for (int i = 0; i < mif.Length; i++)
            {
                System.Reflection.MemberInfo tep = mif[i];
                System.Reflection.PropertyInfo pia = t.GetProperty(tep.Name);
                if (!object.Equals(pia, null))
                {
                    pia.SetValue(ob, v, null);
                }
            }
        }

       /// <summary>
       /// Walks visual parents from the clicked element until it reaches exactly type T; subclasses
       /// do not match. Returns null when no such ancestor exists.
       /// </summary>
       private DependencyObject VisualUpwardSearch<T>(DependencyObject source)
	{
		while (source != null && source.GetType() != typeof(T))
		{
			source = VisualTreeHelper.GetParent(source);
		}

		return source;
	}

       /// <summary>
       /// Hashtable.Add throws on a duplicate CONTENT value, and the ORDER BY order is not kept
       /// because Hashtable is unordered.
       /// </summary>
       private void SetTimeFormat()
       {
           htTimeFormat = new Hashtable();
           string sql = "SELECT * FROM NET_T_TIMEFORMAT T ORDER BY T.ID";
           DataTable dt = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sql);
           foreach (DataRow dr in dt.Rows)
           {
               htTimeFormat.Add(dr["CONTENT"].ToString(), dr["CONTENT"].ToString());
           }

       }

       /// <summary>
       /// Maps null to DBNull so the OracleParameter sends SQL NULL; empty strings pass through
       /// unchanged.
       /// </summary>
       private static object DbValue(string value)
       {
           return value == null ? (object)DBNull.Value : value;
       }

        #endregion

        #region 事件

        /// <summary>
        /// Rebuilds the attribute panel for the selected tree node. The path comes from the bound
        /// copy through GetParent and is resolved against ChartXml. Rows appear for an Enabled
        /// attribute, for the Note attribute of deletable nodes, and for each Setter child, with
        /// the editor type chosen from the Setter's value and Note text.
        /// </summary>
        private void treeView_SelectedItemchanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            Sp_Attribute.Children.Clear();

            selectPath = "";
            XmlElement selectElement = treeView.SelectedItem as XmlElement;
            try
            {
                GetParent(selectElement, ref selectPath);
            }
            catch
            {
                return;
            }

            StackPanel sp = null;
            Hashtable ht;

            ht = new Hashtable();
            ht.Add("True", "True");
            ht.Add("False", "False");
            XmlNode xnselect = ChartXml.SelectSingleNode(selectPath);
            if (!object.Equals(xnselect.Attributes["Enabled"], null))
            {
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.Height = 40;
                sp.Children.Add(CreateLabel("是否启用", 350, 30));
                sp.Children.Add(CreateLabel("", 20, 30));
                // Name "Co_Attribute" makes Bt_Apply_Click write this choice back to the element's
                // Enabled attribute rather than to a Setter.
                sp.Children.Add(CreateComboBox("Co_Property", "Co_Attribute", "Enabled", ht, xnselect.Attributes["Enabled"].Value));
                Sp_Attribute.Children.Add(sp);
            }
            if (!object.Equals(xnselect.Attributes["Menu"], null) && xnselect.Attributes["Menu"].Value == "Delete")
            {
                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.Height = 40;
                sp.Children.Add(CreateLabel("标示名称", 350, 30));
                sp.Children.Add(CreateLabel("", 20, 30));
                // A node without a Note attribute throws here, and its row keeps only its labels.
                try
                {
                    sp.Children.Add(CreateText("Co_Property", "Co_Attribute", "Note", xnselect.Attributes["Note"].Value));
                }
                catch { }
                Sp_Attribute.Children.Add(sp);
            }

            XmlNodeList xnl = ChartXml.SelectNodes(selectPath + "/Setter");
            for (int i = 0; i < xnl.Count; i++)
            {
                string name = xnl[i].Attributes["Property"].Value;
                string value = xnl[i].Attributes["Value"].Value;
                // Each Setter must carry Property, Value and Note attributes; a missing one
                // throws. The label is the Note text before any '['.
                string note = xnl[i].Attributes["Note"].Value;

                sp = new StackPanel();
                sp.Orientation = Orientation.Horizontal;
                sp.Height = 40;
                sp.Children.Add(CreateLabel(note.Split('[')[0], 350, 30));
                sp.Children.Add(CreateLabel("", 20, 30));
                // A Note without ';' has no option list: true/false values get a True/False combo,
                // a Note containing 颜色 gets a text box plus a picker button, a Note equal to 字体
                // gets the installed-font list, and any other Note gets a plain text box.
                if (note.IndexOf(";") == -1)
                {
                    if (value.ToLower() == "true" || value.ToLower() == "false")
                    {
                        // The value is normalised to "True" or "False" so it matches an item Tag
                        // regardless of stored case.
                        sp.Children.Add(CreateComboBox("Co_Property", "Co_Property", name, ht, value.ToLower() == "true" ? "True" : "False"));
                    }
                    else
                    {
                        if (note.IndexOf("颜色") == -1)
                        {
                            if (note.Trim() == "字体")
                            {
                                Hashtable front = new Hashtable();
                                System.Drawing.Text.InstalledFontCollection xInstalledFont = new System.Drawing.Text.InstalledFontCollection();
                                foreach (System.Drawing.FontFamily item in xInstalledFont.Families)
                                {
                                    // Font names key the table, so two families with the same name
                                    // would make Add throw.
                                    front.Add(item.Name, item.Name);
                                }
                                sp.Children.Add(CreateComboBox("Co_Property", "Co_Property", name, front, value));
                            }
                            else
                            {
                                sp.Children.Add(CreateText("Co_Property", "Co_Property", name, value));
                            }
                        }
                        else
                        {
                            TextBox tex = CreateText("Co_Property", "Co_Property", name, value);
                            sp.Children.Add(tex);
                            Button bt = CreateButton("...", 40, 25);
                            bt.Tag = tex;
                            bt.Click += new RoutedEventHandler(btColor_Click);
                            sp.Children.Add(bt);
                        }
                    }
                }
                else
                {
                    // Options sit between the first '[' and the next ']', separated by ';'. Each
                    // one is either "value" or "value:label". Example: "Style[1:Solid;2:Dash]"
                    // yields items Solid→1 and Dash→2, so the combo shows the label and
                    // Bt_Apply_Click stores the value. A repeated label makes Add throw.
                    string tep = note.Split('[')[1].Split(']')[0];
                    Hashtable htItems = new Hashtable();
                    foreach (string item in tep.Split(';'))
                    {
                        string[] tepr = item.Split(':');
                        if (tepr.Length == 1)
                        {
                            htItems.Add(tepr[0], tepr[0]);
                        }
                        else
                        {
                            htItems.Add(tepr[1], tepr[0]);
                        }
                    }
                    // An Edited attribute turns on free typing through the "Co_PropertyEdit" name,
                    // which Bt_Apply_Click reads as trimmed text.
                    if (xnl[i].Attributes["Edited"] == null)
                    {
                        sp.Children.Add(CreateComboBox("Co_Property", "Co_Property", name, htItems, value));
                    }
                    else
                    {
                        sp.Children.Add(CreateComboBox("Co_Property", "Co_PropertyEdit", name, htItems, value));
                    }
                }
                Sp_Attribute.Children.Add(sp);
            }
        }

        /// <summary>
        /// Opens ColorPick modally, centred on the primary screen, and passes it the TextBox stored
        /// in the button's Tag.
        /// </summary>
        private void btColor_Click(object sender, RoutedEventArgs e)
        {
            WpfControls.ColorPick cp = new WpfControls.ColorPick((sender as Button).Tag);
            cp.Width = 400;
            cp.Height = 250;
            cp.Left = (SystemParameters.PrimaryScreenWidth - cp.Width) / 2;
            cp.Top = (SystemParameters.PrimaryScreenHeight - cp.Height) / 2;
            cp.ShowDialog();
        }

        /// <summary>
        /// Works in two modes, chosen by which tab is showing. In tree mode it gathers editors into
        /// node (Setter property to value) and attribute (element attribute to value), writes them
        /// into ChartXml at selectPath and redraws the preview. Two editors sharing a Tag would
        /// make Hashtable.Add throw.
        /// </summary>
        private void Bt_Apply_Click(object sender, RoutedEventArgs e)
        {
            if (treeView.Visibility == System.Windows.Visibility.Visible)
            {
                Hashtable node = new Hashtable();
                Hashtable attribute = new Hashtable();
                for (int i = 0; i < Sp_Attribute.Children.Count; i++)
                {
                    if (Sp_Attribute.Children[i].GetType() == typeof(StackPanel))
                    {
                        StackPanel sp = Sp_Attribute.Children[i] as StackPanel;
                        for (int j = 0; j < sp.Children.Count; j++)
                        {
                            if (sp.Children[j].Uid == "Co_Property")
                            {
                                if (sp.Children[j].GetType() == typeof(TextBox))
                                {
                                    TextBox txt = sp.Children[j] as TextBox;
                                    if (txt.Name == "Co_Property")
                                    {

                                        node.Add(txt.Tag.ToString(), txt.Text);
                                    }
                                    else
                                    {
                                        attribute.Add(txt.Tag.ToString(), txt.Text);
                                    }
                                }
                                else if (sp.Children[j].GetType() == typeof(ComboBox))
                                {
                                    ComboBox txt = sp.Children[j] as ComboBox;
                                    if (txt.Name == "Co_Property")
                                    {
                                        node.Add(txt.Tag.ToString(), (txt.SelectedItem as ComboBoxItem).Tag.ToString());
                                    }
                                    else if (txt.Name == "Co_PropertyEdit")
                                    {
                                        node.Add(txt.Tag.ToString(), txt.Text.Trim());
                                    }
                                    else
                                    {
                                        attribute.Add(txt.Tag.ToString(), (txt.SelectedItem as ComboBoxItem).Tag.ToString());
                                    }
                                }
                                else
                                {
                                }
                            }
                        }
                    }
                }
                // Writing into an attribute requires the attribute to exist already on the node;
                // the panel only offers attributes it found there.
                foreach (DictionaryEntry item in attribute)
                {
                    ChartXml.SelectSingleNode(selectPath).Attributes[item.Key.ToString()].Value = item.Value.ToString();
                }
                foreach (DictionaryEntry item in node)
                {
                    // The first Setter whose Property matches is updated.
                    ChartXml.SelectSingleNode(selectPath + "/Setter[@Property='" + item.Key.ToString() + "']").Attributes["Value"].Value = item.Value.ToString();

                }
                // Only the preview needs redrawing; the tree shows no Setters, so it stays valid.
                InitChart();
            }
            else
            {
                // In series mode, Sp_Attribute holds the single outer StackPanel built by
                // rb_Click, whose Tag is the series name. An empty panel means no series is
                // selected.
                if (Sp_Attribute.Children.Count == 0)
                {
                    return;
                }

                StackPanel sps = Sp_Attribute.Children[0] as StackPanel;
                NetAnalysis.Common.DataConfig dbDatas = ltDc.Find(v => v.SeriesName == sps.Tag.ToString());
                for (int i = 0; i < sps.Children.Count; i++)
                {
                    if (sps.Children[i].GetType() == typeof(StackPanel))
                    {
                        StackPanel sp = sps.Children[i] as StackPanel;
                        for (int j = 0; j < sp.Children.Count; j++)
                        {
                            if (sp.Children[j].Uid == "Co_Property")
                            {
                                if (sp.Children[j].GetType() == typeof(TextBox))
                                {
                                    TextBox txt = sp.Children[j] as TextBox;

                                    // Each editor's Tag names the DataConfig property to set.
                                    mySet(dbDatas, typeof(NetAnalysis.Common.DataConfig), txt.Tag.ToString(), txt.Text);
                                }
                                else if (sp.Children[j].GetType() == typeof(ComboBox))
                                {
                                    ComboBox txt = sp.Children[j] as ComboBox;

                                    // Combos are read by item Content here. The DbName and
                                    // TimeFormat tables use the same text for key and value, so
                                    // Content equals the stored value.
                                    mySet(dbDatas, typeof(NetAnalysis.Common.DataConfig), txt.Tag.ToString(), (txt.SelectedItem as ComboBoxItem).Content.ToString());
                                }
                                else if (sp.Children[j].GetType() == typeof(CheckBox))
                                {
                                    CheckBox txt = sp.Children[j] as CheckBox;

                                    // IsChecked.ToString() yields "True" or "False", the same text
                                    // CreateCheckBox later parses back with bool.TryParse.
                                    mySet(dbDatas, typeof(NetAnalysis.Common.DataConfig), txt.Tag.ToString(), txt.IsChecked.ToString());
                                }
                                else
                                {
                                }
                            }
                        }
                    }
                    // AreaName follows the series' ChartArea setter, falling back to "Area1" when
                    // the series or the setter is missing. This runs for each child panel; the
                    // result is the same each time.
                    XElement xe = XElement.Parse(ChartXml.OuterXml);
                    IEnumerable<XElement> xeSeries = from el in xe.Element("Chart.Series").Elements("Series") where el.Element("Series.Attribute").Elements("Setter").Any(Setter => Setter.Attribute("Property").Value == "Name" && Setter.Attribute("Value").Value == sps.Tag.ToString()) select el;
                    if (xeSeries.Count() > 0)
                    {
                        IEnumerable<XElement> xeSetter = xeSeries.First().Element("Series.Attribute").Elements("Setter").Where(
                            el => el.Attribute("Property").Value == "ChartArea");
                        if (xeSetter.Count() > 0)
                        {
                            dbDatas.AreaName = xeSetter.First().Attribute("Value").Value;
                        }
                        else
                        {
                            dbDatas.AreaName = "Area1";
                        }
                    }
                    else
                    {
                        dbDatas.AreaName = "Area1";
                    }
                }
                // Reloads this series' data into the preview with the updated settings.
                NetAnalysis.Common.ChartData.SetSeriesDataFromDbInit(chart1, dbDatas);
            }
        }

        /// <summary>
        /// Rebuilds the tree and series list from the current ChartXml without redrawing the
        /// preview; unapplied editor values are discarded with the cleared panel.
        /// </summary>
        private void Bt_Fresh_Click(object sender, RoutedEventArgs e)
        {
            Sp_Attribute.Children.Clear();
            BindTree();
            InitSeries();
        }

        /// <summary>
        /// Appends a child built from the default template whose FIELDFLAG equals the node's
        /// AddType. The opening tag up to the first '&gt;' is split on spaces into the element name
        /// and its attributes; quotes are stripped, and every character 1 in attribute values
        /// becomes the count of existing child nodes plus one. The text between the first '&gt;'
        /// and the last '&lt;' becomes InnerXml, with its first '^' replaced by that number.
        /// Example: a node with 2 children and ItemName="Area1" gives ItemName="Area3".
        /// </summary>
        private void MenuItemAdd_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult mbr = System.Windows.Forms.MessageBox.Show("Sure to add?", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
            if (mbr == System.Windows.Forms.DialogResult.OK)
            {
                XmlNode xn = ChartXml.SelectSingleNode(selectPath);
                if (xn.Attributes["AddType"] == null)
                {
                    return;
                }
                string template = dtDefaultStyle.Select("FIELDFLAG='" + xn.Attributes["AddType"].Value + "'")[0]["DEFAULTXML"].ToString();
                int start = template.IndexOf('>');
                int end = template.LastIndexOf('<');
                string[] Attribute = template.Substring(0, start).Split('<')[1].Split(' ');
                XmlElement xeChild = ChartXml.CreateElement(Attribute[0]);
                for (int i = 1; i < Attribute.Length; i++)
                {
                    if (Attribute[i].Trim() == "")
                    {
                        continue;
                    }
                    xeChild.SetAttribute(Attribute[i].Split('=')[0], Attribute[i].Split('=')[1].Replace("\"", "").Replace("1", (xn.ChildNodes.Count + 1).ToString()));
                }
                string Child = template.Substring(start + 1, end - start - 1);
                xeChild.InnerXml = Child.IndexOf('^') == -1 ? Child : Child.Substring(0, Child.IndexOf('^')) + (xn.ChildNodes.Count + 1).ToString() + Child.Substring(Child.IndexOf('^') + 1);

                // The preview, tree and series list all rebuild, so a newly added Series also gets
                // its DataConfig.
                xn.AppendChild(xeChild);
                InitChart();
                BindTree();
                InitSeries();
            }
        }

        /// <summary>
        /// Removes the node at selectPath from ChartXml. The editor panel is cleared because it
        /// refers to the removed node, and InitSeries drops the DataConfig of a deleted series.
        /// </summary>
        private void MenuItemDelete_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.DialogResult mbr = System.Windows.Forms.MessageBox.Show("Sure to delete?", "", System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Question);
            if (mbr == System.Windows.Forms.DialogResult.OK)
            {
                XmlNode xn = ChartXml.SelectSingleNode(selectPath);
                xn.ParentNode.RemoveChild(xn);
                InitChart();
                Sp_Attribute.Children.Clear();
                BindTree();
                InitSeries();
            }
        }

        /// <summary>
        /// Focusing the TreeViewItem selects it, which runs treeView_SelectedItemchanged and
        /// refreshes selectPath before the Menu lookup below. Both menus are hidden first, so an
        /// item that got a menu earlier shows nothing once its node lacks a Menu attribute.
        /// </summary>
        private void TreeViewItem_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            TreeViewItem tvi = VisualUpwardSearch<TreeViewItem>(e.OriginalSource as DependencyObject) as TreeViewItem;
            if (tvi != null)
            {
                tvi.Focus();
                e.Handled = true;
                cmAdd.Visibility = Visibility.Hidden;
                cmDelete.Visibility = Visibility.Hidden;
                if (!object.Equals(ChartXml.SelectSingleNode(selectPath).Attributes["Menu"], null))
                {
                    if (ChartXml.SelectSingleNode(selectPath).Attributes["Menu"].Value == "Add")
                    {
                        cmAdd.Visibility = Visibility.Visible;
                        tvi.ContextMenu = cmAdd;
                    }
                    else if (ChartXml.SelectSingleNode(selectPath).Attributes["Menu"].Value == "Delete")
                    {
                        cmDelete.Visibility = Visibility.Visible;
                        tvi.ContextMenu = cmDelete;
                    }
                }
            }
        }

        /// <summary>
        /// Loads a file into ChartXml in place and redraws the preview and tree. The series list
        /// and ltDc are re-synced by Bt_Fresh_Click.
        /// </summary>
        private void Bt_SeleFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog open = new System.Windows.Forms.OpenFileDialog();
            open.Title = "选择xml模板";
            open.Filter = "xml|*.xml";
            if (System.Windows.Forms.DialogResult.OK == open.ShowDialog())
            {
                selectxmlpath = open.FileName;
                ChartXml.Load(selectxmlpath);
                InitChart();
                BindTree();
            }
        }

        /// <summary>
        /// Without a loaded file path, asks for a folder and writes a file named ChartXml, with no
        /// extension, into it. OldWindow wraps this window's handle so the WinForms dialog has an
        /// owner. With a loaded path, overwrites that file and clears the path.
        /// </summary>
        private void Bt_SaveFile_Click(object sender, RoutedEventArgs e)
        {
            if (selectxmlpath.Trim() == "")
            {
                System.Windows.Forms.FolderBrowserDialog filename = new System.Windows.Forms.FolderBrowserDialog();
                filename.ShowNewFolderButton = false;
                System.Windows.Interop.HwndSource source = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
                System.Windows.Forms.IWin32Window win32Window = new OldWindow(source.Handle);
                if (filename.ShowDialog(win32Window) == System.Windows.Forms.DialogResult.OK)
                {
                    App.WriteFile(filename.SelectedPath + "\\ChartXml", ChartXml.OuterXml);
                }
            }
            else
            {
                App.WriteFile(selectxmlpath, ChartXml.OuterXml);
                selectxmlpath = "";
            }
        }

        /// <summary>
        /// Builds the series editor. The outer StackPanel's Tag is the series name, which
        /// Bt_Apply_Click uses to find the DataConfig. Every row's editor Tag is a DataConfig
        /// property name for mySet. Clicking a button whose series has no DataConfig leaves the
        /// panel empty.
        /// </summary>
        private void rb_Click(object sender, RoutedEventArgs e)
        {
            Sp_Attribute.Children.Clear();
            RadioButton rb = sender as RadioButton;

            NetAnalysis.Common.DataConfig dbDatas = ltDc.Find(v => v.SeriesName == rb.Content.ToString());
            if (dbDatas == null)
            {
                return;
            }

            StackPanel sps;
            StackPanel sp;
            Hashtable dbKey;
            sps = new StackPanel();
            sps.Tag = dbDatas.SeriesName;
            sps.VerticalAlignment = VerticalAlignment.Center;
            sps.Orientation = Orientation.Vertical;
            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("连接字符串key", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            dbKey = new Hashtable();
            // Offers as database keys only the appSettings entries whose value contains "Data
            // Source"; each key is both the shown and the stored text.
            NameValueCollection nv = ConfigurationManager.AppSettings;
            for (int i = 0; i < nv.Count; i++)
            {
                string tep = nv.Get(i);
                if (tep.Contains("Data Source"))
                {
                    dbKey.Add(nv.GetKey(i).ToString(), nv.GetKey(i).ToString());
                }
            }
            sp.Children.Add(CreateComboBox("Co_Property", "Co_Property", "DbName", dbKey, dbDatas.DbName));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("sql语句", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateBlock("Co_Property", "Co_Property", "SqlContent", dbDatas.SqlContent));
            // Bt_Save_Click stores every apostrophe in SqlContent as ˇ.
            sp.Children.Add(CreateBlockRead("索引 °单引号ˇ", 200, 30));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.VerticalAlignment = VerticalAlignment.Center;
            sp.Children.Add(CreateLabel("上面语句是否有where", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateCheckBox("Co_Property", "Co_Property", "HasWhere", dbDatas.HasWhere));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("坏值标识", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateText("Co_Property", "Co_Property", "BadFlag", dbDatas.BadFlag));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("缺值标识", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateText("Co_Property", "Co_Property", "GapFlag", dbDatas.GapFlag));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("物理含义", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateText("Co_Property", "Co_Property", "TermDesc", dbDatas.TermDesc));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("时间字段名", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateText("Co_Property", "Co_Property", "TimeName", dbDatas.TimeName));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("初始时间", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateText("Co_Property", "Co_Property", "TimeRange", dbDatas.TimeRange));
            sps.Children.Add(sp);

            sp = new StackPanel();
            sp.Orientation = Orientation.Horizontal;
            sp.Children.Add(CreateLabel("时间格式", 350, 30));
            sp.Children.Add(CreateLabel("", 20, 30));
            sp.Children.Add(CreateComboBox("Co_Property", "Co_Property", "TimeFormat", htTimeFormat, dbDatas.TimeFormat));
            sps.Children.Add(sp);
            Sp_Attribute.Children.Add(sps);
        }

        /// <summary>
        /// Tab 0 shows the style tree; any other tab shows the series list. Bt_Apply_Click picks
        /// its mode from the tree's visibility set here, and clearing the panel keeps editors from
        /// the other mode from being applied.
        /// </summary>
        private void Tc_Config_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (Tc_Config.SelectedIndex == 0)
            {
                Sp_Attribute.Children.Clear();
                treeView.Visibility = System.Windows.Visibility.Visible;
                Sp_Series.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                treeView.Visibility = System.Windows.Visibility.Hidden;
                Sp_Series.Visibility = System.Windows.Visibility.Visible;
                Sp_Attribute.Children.Clear();
            }
        }

        /// <summary>
        /// Checks the form fields and, for each series, the null-valued settings, stopping at the
        /// first gap. It then queues the style INSERT or UPDATE, a delete of all old config rows
        /// and one insert per DataConfig, and runs them together through TranExecuteNonQuery.
        /// </summary>
        private void Bt_Save_Click(object sender, RoutedEventArgs e)
        {
            if (Cb_FieldType.Text.Trim() == "")
            {
                Util.Other.Msg("请确定业务分类！", 30);
                Cb_FieldType.Focus();
                return;
            }
            if (Tb_Group_Index.Text.Trim() == "")
            {
                Util.Other.Msg("请正确输入分类顺序！", 30);
                Tb_Group_Index.Focus();
                return;
            }
            if (Tb_ChartName.Text.Trim() == "")
            {
                Util.Other.Msg("请输入名称！", 30);
                Tb_ChartName.Focus();
                return;
            }
            if (Tb_Inner_Index.Text.Trim() == "")
            {
                Util.Other.Msg("请正确输入排列顺序！", 30);
                Tb_Inner_Index.Focus();
                return;
            }
            if (Im_Icon.Source == null)
            {
                Util.Other.Msg("请选择图标！", 30);
                return;
            }
            foreach (NetAnalysis.Common.DataConfig item in ltDc)
            {
                NetAnalysis.Common.DataConfig dbDatas = item;
                if (dbDatas.DbName == null)
                {
                    Util.Other.Msg("请确定序列 " + dbDatas.SeriesName + " 的数据库key！", 30);
                    return;
                }
                if (dbDatas.SqlContent == null)
                {
                    Util.Other.Msg("请确定序列 " + dbDatas.SeriesName + " 的sql语句！", 30);
                    return;
                }
                if (dbDatas.TimeName == null)
                {
                    Util.Other.Msg("请确定序列 " + dbDatas.SeriesName + " 的时间字段名称！", 30);
                    return;
                }
                if (dbDatas.TimeRange == null)
                {
                    Util.Other.Msg("请确定序列 " + dbDatas.SeriesName + " 的初始时间！", 30);
                    return;
                }
                if (dbDatas.TimeFormat == null)
                {
                    Util.Other.Msg("请确定序列 " + dbDatas.SeriesName + " 的时间格式！", 30);
                    return;
                }
            }
            int id = 0;
            StringBuilder sb = new StringBuilder();
            List<string> ltSql = new List<string>();
            List<IDataParameter[]> ltPara = new List<IDataParameter[]>();
            if (this.chartId == "")
            {
                // A new chart takes its id from the s_chart_style sequence through GetNextId.
                id = PlotChart.DbFactory.dbOperate.GetNextId("s_chart_style");
                sb = new StringBuilder();
                sb.Append(" INSERT INTO net_t_chart_style( ");
                sb.Append(" CHARTID, ");
                sb.Append(" STYLEXML, ");
                sb.Append(" FIELDTYPE, ");
                sb.Append(" CHARTNAME, ");
                sb.Append(" MEDIATYPE, ");
                sb.Append(" INNER_INDEX, ");
                sb.Append(" GROUP_INDEX, ");
                sb.Append(" ICONSOURCE ");
                sb.Append(" ) VALUES( ");
                sb.Append(" '" + id.ToString() + "', ");
                sb.Append(" :XMLPARA, ");
                sb.Append(" :FIELDTYPE, ");
                sb.Append(" :CHARTNAME, ");
                sb.Append(" 'chart', ");
                sb.Append(" :INNER_INDEX, ");
                sb.Append(" :GROUP_INDEX, ");
                sb.Append(" :ICONPARA )");
                // A new chart's image can come only from Im_Icon_MouseDown, so the Im_Icon.Source
                // check above means SelectIconPath is set here.
                string iconpath = SelectIconPath;
                FileStream fs = new FileStream(iconpath, FileMode.Open, FileAccess.Read);
                byte[] IconSource = new byte[fs.Length];
                fs.Read(IconSource, 0, IconSource.Length);
                fs.Close(); 
                IDataParameter[] idps = new OracleParameter[] { 
                    new OracleParameter("XMLPARA",ChartXml.OuterXml),
                    new OracleParameter("FIELDTYPE",Cb_FieldType.Text),
                    new OracleParameter("CHARTNAME",Tb_ChartName.Text),
                    new OracleParameter("INNER_INDEX",Tb_Inner_Index.Text),
                    new OracleParameter("GROUP_INDEX",Tb_Group_Index.Text),
                    new OracleParameter("ICONPARA",IconSource)
                };
                ltSql.Add(sb.ToString());
                ltPara.Add(idps);
            }
            else
            {
                id = Convert.ToInt32(this.chartId);
                sb = new StringBuilder();
                sb.Append(" UPDATE net_t_chart_style SET");
                sb.Append(" STYLEXML = :XMLPARA");
                sb.Append(" ,FIELDTYPE =  :FIELDTYPE");
                sb.Append(" ,CHARTNAME =  :CHARTNAME");
                sb.Append(" ,INNER_INDEX = :INNER_INDEX");
                sb.Append(" ,GROUP_INDEX =  :GROUP_INDEX");
                // ICONSOURCE is updated only when a new icon was picked, and ICONPARA is bound
                // only in that case, so the parameters always match the placeholders.
                if (SelectIconPath != "")
                {
                    sb.Append(" ,ICONSOURCE = :ICONPARA");
                }
                sb.Append(" WHERE  CHARTID='" + id.ToString() + "'");
                if (SelectIconPath != "")
                {
                    string iconpath = SelectIconPath;
                    FileStream fs = new FileStream(iconpath, FileMode.Open, FileAccess.Read);
                    byte[] IconSource = new byte[fs.Length];
                    fs.Read(IconSource, 0, IconSource.Length);
                    fs.Close();
                    IDataParameter[] idps = new OracleParameter[] { 
                    new OracleParameter("XMLPARA",ChartXml.OuterXml),
                    new OracleParameter("FIELDTYPE",Cb_FieldType.Text),
                    new OracleParameter("CHARTNAME",Tb_ChartName.Text),
                    new OracleParameter("INNER_INDEX",Tb_Inner_Index.Text),
                    new OracleParameter("GROUP_INDEX",Tb_Group_Index.Text),
                    new OracleParameter("ICONPARA",IconSource)
                    };
                    ltPara.Add(idps);
                }
                else
                {
                    IDataParameter[] idps = new OracleParameter[] { 
                    new OracleParameter("XMLPARA",ChartXml.OuterXml),
                    new OracleParameter("FIELDTYPE",Cb_FieldType.Text),
                    new OracleParameter("CHARTNAME",Tb_ChartName.Text),
                    new OracleParameter("INNER_INDEX",Tb_Inner_Index.Text),
                    new OracleParameter("GROUP_INDEX",Tb_Group_Index.Text)
                    };
                    ltPara.Add(idps);
                }
                ltSql.Add(sb.ToString());
            }

            // Deleting every config row and reinserting ltDc keeps rows of removed series out of
            // the table. The statement has no placeholders, so its parameter slot is null to keep
            // both lists aligned.
            ltSql.Add("DELETE FROM net_t_chart_data_config T WHERE T.CHARTID='" + id.ToString() + "'");
            ltPara.Add(null);
            foreach (NetAnalysis.Common.DataConfig item in ltDc)
            {
                NetAnalysis.Common.DataConfig dbData = item;
                sb = new StringBuilder();
                sb.Append(" INSERT INTO net_t_chart_data_config");
                sb.Append(" (");
                sb.Append(" SERIESID,");
                sb.Append(" CHARTID,");
                sb.Append(" SERIESNAME,");
                sb.Append(" DBNAME,");
                sb.Append(" SQLCONTENT,");
                sb.Append(" BADFLAG,");
                sb.Append(" TERMDESC,");
                sb.Append(" TIMENAME,");
                sb.Append(" TIMERANGE,");
                sb.Append(" TIMEFORMAT,");
                sb.Append(" HASWHERE,");
                sb.Append(" AREANAME,");
                sb.Append(" GAPFLAG");
                sb.Append(" )");
                sb.Append(" VALUES");
                sb.Append(" (");
                // Each series row takes its SERIESID from the s_chart_data_config sequence.
                sb.Append(" s_chart_data_config.Nextval,");
                sb.Append(" '" + id.ToString() + "',");
                sb.Append(" :SERIESNAME,");
                sb.Append(" :DBNAME,");
                sb.Append(" :SQLCONTENT,");
                sb.Append(" :BADFLAG,");
                sb.Append(" :TERMDESC,");
                sb.Append(" :TIMENAME,");
                sb.Append(" :TIMERANGE,");
                sb.Append(" :TIMEFORMAT,");
                sb.Append(" :HASWHERE,");
                sb.Append(" :AREANAME,");
                sb.Append(" :GAPFLAG");
                sb.Append(" )");
                ltSql.Add(sb.ToString());
                // SqlContent is known not to be null here because validation returned otherwise,
                // so Replace cannot fail.
                ltPara.Add(new OracleParameter[] {
                    new OracleParameter("SERIESNAME", DbValue(dbData.SeriesName)),
                    new OracleParameter("DBNAME", DbValue(dbData.DbName)),
                    new OracleParameter("SQLCONTENT", DbValue(dbData.SqlContent.Replace("'", "ˇ"))),
                    new OracleParameter("BADFLAG", DbValue(dbData.BadFlag)),
                    new OracleParameter("TERMDESC", DbValue(dbData.TermDesc)),
                    new OracleParameter("TIMENAME", DbValue(dbData.TimeName)),
                    new OracleParameter("TIMERANGE", DbValue(dbData.TimeRange)),
                    new OracleParameter("TIMEFORMAT", DbValue(dbData.TimeFormat)),
                    new OracleParameter("HASWHERE", DbValue(dbData.HasWhere)),
                    new OracleParameter("AREANAME", DbValue(dbData.AreaName)),
                    new OracleParameter("GAPFLAG", DbValue(dbData.GapFlag))
                });
            }
            // chartId changes only on success, so a failed first save still inserts on retry.
            if (PlotChart.DbFactory.dbOperate.TranExecuteNonQuery(ltSql, ltPara))
            {
                this.chartId = id.ToString();
                Util.Other.Msg("Saved successfully!", 30);
            }
            else
            {
                Util.Other.Msg("Unsaved!", 30);
            } 
        }

        /// <summary>
        /// The dialog is owned by this window. Cancelling leaves FileName empty, which keeps the
        /// current icon and path.
        /// </summary>
        private void Im_Icon_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //设置打开的文件类型
            System.Windows.Forms.OpenFileDialog xFileDialog = new System.Windows.Forms.OpenFileDialog();
            xFileDialog.Filter = "png&bmp&jpg|*.png;*.bmp;*.jpg;";
            xFileDialog.FilterIndex = 1;
            xFileDialog.RestoreDirectory = true;

            System.Windows.Interop.HwndSource source = System.Windows.PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
            System.Windows.Forms.IWin32Window win32Window = new OldWindow(source.Handle);
            xFileDialog.ShowDialog(win32Window);

            if (!string.IsNullOrEmpty(xFileDialog.FileName))
            {
                Im_Icon.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(xFileDialog.FileName));
                SelectIconPath = xFileDialog.FileName;
            }

        }

        /// <summary>
        /// Fills only empty fields: the group index becomes the largest stored GROUP_INDEX plus one
        /// across all charts, and the inner index becomes 1.
        /// </summary>
        private void Cb_FieldType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (Tb_Group_Index.Text.Trim() == "")
            {
                Tb_Group_Index.Text = PlotChart.DbFactory.dbOperate.ExecuteString("SELECT MAX(T.GROUP_INDEX) + 1 NEXTID FROM net_t_chart_style T");
            }
            if (Tb_Inner_Index.Text.Trim() == "")
            {
                Tb_Inner_Index.Text = "1";
            }
        }

        #endregion

        private void Bt_Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }

    /// <summary>
    /// Tag payload of each category item, holding the group index and next inner index as query
    /// text.
    /// </summary>
    public class ComboBoxItemInfo
    {
        public string group_index { get; set; }
        public string inner_index { get; set; }
    }
}
