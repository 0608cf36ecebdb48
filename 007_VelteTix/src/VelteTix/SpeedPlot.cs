/*
 * Builds a chart configuration in XML (AppChartXml) from the defaultXml template plus a data
 * configuration read from the database (DataConfigXml), and hands it to the velteTix chart for
 * drawing each time InitChart runs. Init must run first, because BindTree loads DataConfigXml,
 * which nearly every handler reads, and fills both trees from it. Checking a field in Tv_Tree adds
 * an area, a Data entry, a Serie entry and a drawn Series to AppChartXml. Unchecking removes them
 * and drops areas left empty, and SetAreaLocation then restacks the remaining areas. The image tab
 * passes the selected table and its time range to Is_Image, and menu handlers add areas or series
 * by hand, recolour series, edit Y-axis bounds, save output and raise InsertWord.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.Xml.Linq;
using System.Drawing;
using System.IO;
using System.Collections;
using PlotChart;

namespace VelteTix
{
    [Serializable()]
    public partial class SpeedPlot : UserControl, IDisposable
    {
        /// <summary>
        /// 数据配置
        /// </summary>
        string defaultXml = @"<?xml version='1.0' encoding='gb2312'?>
<Chart Note='图表'>
  
  <Chart.Style Note='样式'>
    <Setter Property='BorderlineDashStyle' Value='Solid' Note='图标边框样式[NotSet:不设置线型;Dash:虚线;Solid:实线]'/>
    <Setter Property='BorderWidth' Value='1' Note='边框宽度'/>
    <Setter Property='BorderColor' Value='0,220,220,220' Note='边框颜色'/>
    <Setter Property='BackColor' Value='255,255,255,255' Note='背景颜色'/>
    <Setter Property='BackGradientStyle' Value='None' Note='背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用; HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]'/>
    <Setter Property='BackSecondaryColor' Value='255,255,249,254' Note='背景辅助颜色'/>
  </Chart.Style>
  <Chart.BorderSkin Note='边框样式'>
    <Setter Property='SkinStyle' Value='None' Note='边框外观样式[None:不使用;Emboss:浮雕;Raised:凸起;Sunken:凹陷;FrameThin1:圆角1;FrameTitle1:圆角2]'/>
    <Setter Property='PageColor' Value='255,255,255,255' Note='页面背景颜色'/>
  </Chart.BorderSkin>
  <Chart.Title Enabled='false' Note='标题'>
    <Setter Property='Text' Value='XML线形Demo' Note='标题文字'/>
    <Setter Property='Docking' Value='Top' Note='停靠位置[Top;Bttom;Left;Right]'/>
    <Setter Property='ForeColor' Value='255,255,255' Note='字体颜色'/>
    <Setter Property='TextOrientation' Value='Horizontal' Note='文本方向[Horizontal:水平;Rotated90:文本旋转:90 度，成为自上向下的方向;Rotated270:文本旋转 270 度，成为自下向上的方向;Stacked:文本字符不旋转，只是逐个上下排列]'/>
    <Font Note='标题文字样式'>
      <Setter Property='Name' Value='黑体' Note='字体'/>
      <Setter Property='Size' Value='12' Note='字体大小'/>
      <Setter Property='Blod' Value='false' Note='是否采用粗体'/>
    </Font>
  </Chart.Title>
  <Chart.ChartArea Note='区域集合' Menu='Add' AddType='ChartArea'>
    
  </Chart.ChartArea>
  <Chart.Series Note='序列集合' Menu='Add' AddType='Series'>
    
  </Chart.Series>
  <Chart.ToopTip Note='提示信息'>
    <Setter Property='TipWidth' Value='150' Note='宽度'/>
    <Setter Property='TipBackColor' Value='150,0,0,0' Note='背景颜色'/>
    <Setter Property='xFontName' Value='黑体' Note='x值字体名称'/>
    <Setter Property='xFontSize' Value='8' Note='x值字体大小'/>
    <Setter Property='xFontColor' Value='255,200,10' Note='x值字体颜色'/>
    <Setter Property='xFontBold' Value='False' Note='x值字体是否粗体'/>
    <Setter Property='xFontFormat' Value='MM月dd日 HH时mm分' Note='x值格式化字符串'/>
    <Setter Property='hLineColor' Value='255,255,255' Note='横线颜色'/>
    <Setter Property='hLineWidth' Value='1' Note='横线宽度'/>
    <Setter Property='yFontName' Value='黑体' Note='y值字体名称'/>
    <Setter Property='yFontSize' Value='10' Note='y值字体大小'/>
    <Setter Property='yFontColor' Value='255,255,255' Note='y值字体颜色'/>
    <Setter Property='yFontBold' Value='False' Note='y值字体是否粗体'/>
    <Setter Property='TitleColor' Value='255,0,0' Note='标题头部颜色'/>
  </Chart.ToopTip>
  <Chart.Custom Note='自定义'>
    <Lines Note='线集合' Menu='Add' AddType='Line'>
    </Lines>
    <Images Note='图片集合' Menu='Add' AddType='Image'>
    </Images>
    <Letters Note='停靠多彩文字'>
      <Letter Docking='Top' Note='上面' ItemName='Item1' Menu='Add' AddType='String'/>
      <Letter Docking='Bttom' Note='下面' ItemName='Item2' Menu='Add' AddType='String'/>
      <Letter Docking='Left' Note='左侧' ItemName='Item3' Menu='Add' AddType='String'/>
      <Letter Docking='Right' Note='右侧' ItemName='Item4' Menu='Add' AddType='String'>
      </Letter>
    </Letters>
    <Characters Note='相对位置文字' Menu='Add' AddType='Character'>
    </Characters>
    <MultiColorsBars Note='彩色指示条' Menu='Add' AddType='ColorBar'/>
    <SeriesColors Note='多彩序列' Menu='Add' AddType='SeriesColor'/>
  </Chart.Custom>

  <DataConfig>
    <Datas>

    </Datas>

    <Series>

    </Series>
  </DataConfig>
  
</Chart>";

        /// <summary>
        /// Name of the default Series template fetched in AddSerieXml when the field has no
        /// SerieAppId. SetAreaXml overwrites it from the field's Type attribute, and the three
        /// series menu handlers set it before AddSerie, so whatever value it holds at call time
        /// picks the template.
        /// </summary>
        string SeriesType = "曲线";
        /// <summary>
        /// Name of the ChartArea template fetched in AddArea. SetAreaXml maps the field's Log
        /// attribute onto one of these two strings, and the two area menu handlers set it directly
        /// before calling AddArea.
        /// </summary>
        string IsLog = "非对数坐标";

        /// <summary>
        /// Order matters here: InitializeComponent creates velteTix before its DataLoader is
        /// assigned, and AppChartXml must be parsed before InitChart hands it to the chart.
        /// DataConfigXml stays null until Init is called.
        /// </summary>
        public SpeedPlot()
        {
            InitializeComponent();
            // The chart plots the DataConfig of each XML it is given from the database.
            velteTix.DataLoader = PlotChart.ConfigData.Load;
            // Every instance starts from its own parse of the template, so edits to AppChartXml
            // never touch defaultXml, which Mi_DataConfig_Click parses again to reset the chart.
            AppChartXml = XElement.Parse(defaultXml);
            InitTime();
            InitChart();
        }
        /// <summary>
        /// Guard read by both the finalizer and the public Dispose.
        /// </summary>
        bool _isDisposed = false;
        ~SpeedPlot()
        {
            if (!_isDisposed)
                Dispose();
        }

        /// <summary>
        /// Defaults the chart range to the ten days before today's midnight and the image range to
        /// the two days before it. Called at 15:00 on day D, Tp_Start is D-10 at 00:00 and Tp_End
        /// is D at 00:00, so the current day's data lies outside the range until the user moves
        /// Tp_End.
        /// </summary>
        private void InitTime()
        {
            Tp_Start.Value = DateTime.Now.Date.AddDays(-10);
            Tp_End.Value = DateTime.Now.Date;

            Tp_Start_Image.Value = DateTime.Now.Date.AddDays(-2);
            Tp_End_Image.Value = DateTime.Now.Date;
        }

        /// <summary>
        /// Clears the chart, then assigns the whole AppChartXml again. Edits to AppChartXml only
        /// appear after this call, so every path that changes the configuration ends with it.
        /// </summary>
        private void InitChart()
        {
            velteTix.Clear();
            velteTix.ChartXML = AppChartXml;
        }
        /// <summary>
        /// 数据配置
        /// source="data|factdatap|TM|desc,V"
        /// source="data|factdatap"
        /// </summary>
        XElement DataConfigXml;
        /// <summary>
        /// 图表配置
        /// </summary>
        XElement AppChartXml;

        /// <summary>
        /// Filled by Mi_InsertWord_Click just before InsertWord is raised, so a subscriber can read
        /// it in its handler. The chart tab sets a Chart element wrapping the DataConfig section,
        /// and the image tab sets an Image element with Name and Time attributes.
        /// </summary>
        public XElement DataXml = null;
        /// <summary>
        /// Reads the data configuration as one XML string from the database and keeps it in
        /// DataConfigXml. Top-level children whose Type is "chart" (any case) fill Tv_Tree and
        /// those typed "image" fill Tr_Tree_Image, each sorted by Note. Every top-level element
        /// needs Type and Note attributes, because their Value is read directly. BeginUpdate and
        /// EndUpdate hold back repainting while the nodes are rebuilt.
        /// </summary>
        private void BindTree()
        {
            string weblib = "SELECT T.CONTENT FROM ZJY_CHART T WHERE T.TYPE='数据配置'";
            DataConfigXml = XElement.Parse(PlotChart.DbFactory.dbOperate.ExecuteString(weblib));

            Tv_Tree.BeginUpdate();
            Tv_Tree.Nodes.Clear();
            var DatasNodes = from el in DataConfigXml.Elements() 
                              where el.Attribute("Type").Value.ToLower()=="chart" 
                              orderby el.Attribute("Note").Value
                              select el;
            XmlNode2TreeNode(DatasNodes, Tv_Tree.Nodes);
            Tv_Tree.EndUpdate();


            Tr_Tree_Image.BeginUpdate();
            Tr_Tree_Image.Nodes.Clear();
            DatasNodes = from el in DataConfigXml.Elements()
                         where el.Attribute("Type").Value.ToLower() == "image"
                         orderby el.Attribute("Note").Value
                         select el;
            BindingImageTree(DatasNodes, Tr_Tree_Image.Nodes);
            Tr_Tree_Image.EndUpdate();


        }
        /// <summary>
        /// Builds the tree recursively. The text comes from Note and the Tag is "element
        /// name|Name": a Field element named V gives "Field|V", and Tv_Tree_AfterCheck splits on
        /// '|' to learn the kind and the name. Elements whose Axis is x (any case) are skipped, so
        /// the time axis field never shows up as a checkable node. Every element it visits needs
        /// Note and Name attributes.
        /// </summary>
        private void XmlNode2TreeNode(IEnumerable<XElement> ieElements, TreeNodeCollection treeNode)
        {
            TreeNode tempNode;
            foreach (var xeTemp in ieElements)
            {
                //XElement 当前是元素，根据条件过滤。如x节点不添加
                if (xeTemp.NodeType != System.Xml.XmlNodeType.Element || (xeTemp.Attribute("Axis") != null && xeTemp.Attribute("Axis").Value.ToLower() == "x"))
                    continue;
                tempNode = new TreeNode();
                tempNode.Text = xeTemp.Attribute("Note").Value;
                tempNode.Tag = xeTemp.Name + "|" + xeTemp.Attribute("Name").Value;
                // Child nodes are built into tempNode before tempNode is attached, so a whole
                // subtree is added to the tree in one step.
                if (xeTemp.Elements().Count() > 0)
                {
                    XmlNode2TreeNode(xeTemp.Elements(), tempNode.Nodes);
                }
                treeNode.Add(tempNode);
            }
        }

        /// <summary>
        /// Flat, one level only. The Tag holds just the Name, with no kind prefix, and
        /// Tr_Tree_Image_AfterSelect matches it directly against the Name of a Table element.
        /// </summary>
        private void BindingImageTree(IEnumerable<XElement> ieElements, TreeNodeCollection treeNode)
        {
            TreeNode tempNode;
            foreach (var xeTemp in ieElements)
            {
                tempNode = new TreeNode();
                tempNode.Text = xeTemp.Attribute("Note").Value;
                tempNode.Tag = xeTemp.Attribute("Name").Value;
                treeNode.Add(tempNode);
            }
        }


        /// <summary>
        /// 数据表中添加一个字段
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        private void CheckedField(string TableName, string FieldName)
        {

            // Adds one field to the chart. If the table is unknown it does nothing; otherwise it
            // picks or creates an area, ensures a Data entry, adds a Serie entry, adds the drawn
            // Series, restacks the areas, places notes and redraws. AddSerieConfig needs the area
            // and data names from the two calls before it, and it must run before AddSerieXml:
            // both use the name from GetNextSerieName, which counts only drawn series.
            var table = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;
            if (table.Count() == 0)
                return;

            // The Field element of the data configuration. Its Color, identification, unit,
            // Interval, MinValue and MaxValue attributes drive this field's styling.
            var xeField = GetFielsInfo(TableName, FieldName);
            string strAreaName = SetAreaXml(TableName, FieldName, xeField);

            string strDataName = AddDataConfig(TableName, FieldName);

            string strSerieName = AddSerieConfig(TableName, FieldName, strAreaName, strDataName);
            // Stays empty unless the field has a SerieAppId attribute that is not blank. A
            // non-empty id makes AddSerieXml load that stored series template instead of the
            // default one for SeriesType, and keep the template's own colours.
            string strSerieAppId = "";
            //添加序列
            var Tabs = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;
            if (Tabs.Count() != 0)
            {
                var Colors = from el in Tabs.First().Elements("Field")
                             where el.Attribute("Name").Value == FieldName && el.Attribute("SerieAppId") != null
                             select el;
                if (Colors.Count() != 0 && Colors.First().Attribute("SerieAppId").Value.Trim() != "")
                {
                    strSerieAppId = Colors.First().Attribute("SerieAppId").Value.Trim();
                }
            }
            // Without a Color attribute the series gets "0,110,152". The value is a
            // comma-separated colour string written straight into the template's colour setters.
            AddSerieXml(strAreaName, strSerieName, xeField.Attribute("Color") == null ? "0,110,152" : xeField.Attribute("Color").Value, strSerieAppId);

            // Runs after every add, because a new area from AddArea changes the height and
            // position of every area.
            SetAreaLocation();

            string unit = "";
            string identification = "";
            // A missing attribute throws on .Value; the empty catch swallows it and the string
            // stays empty, so the matching note below is skipped.
            try
            {
                identification = xeField.Attribute("identification").Value.Trim();
            }
            catch { }
            try
            {
                unit = xeField.Attribute("unit").Value.Trim();
            }
            catch { }
            // The note keys "note_" + table + "__" + field and "unit_" + table + "__" + field are
            // rebuilt the same way wherever notes are deleted. Table T1 and field V give
            // "note_T1__V". The identification is drawn on the right in the field's colour, or red
            // without one, and the unit on the left in black.
            if (identification != "")
            {
                velteTix.AddAreaNote("note_" + TableName + "__" + FieldName, identification, "Arial Rounded MT Bold", 10, xeField.Attribute("Color") == null ? Color.Red : ChartUtil.DrawChart.FamtStringColor(xeField.Attribute("Color").Value), "Right", strAreaName);
            }
            if (unit != "")
            {
                velteTix.AddAreaNote("unit_" + TableName + "__" + FieldName, unit, "Arial Rounded MT Bold", 10, Color.Black, "Left", strAreaName);
            }

            // Redraws once, after all edits to AppChartXml are done.
            InitChart();
        }

        /// <summary>
        /// Returns null when either the table or the field is missing from DataConfigXml.
        /// </summary>
        private XElement GetFielsInfo(string TableName, string FieldName)
        {
            var table = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;
            if (table.Count() == 0)
                return null;
            var field = from el in table.First().Elements("Field") where el.Attribute("Name").Value == FieldName select el;
            if (field.Count() == 0)
                return null;
            return field.First();
        }

        /// <summary>
        /// 配置区域
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <param name="fieldInfo"></param>
        /// <returns></returns>
        private string SetAreaXml(string TableName, string FieldName, XElement fieldInfo = null)
        { //配置区域
            // Decides which area a newly checked field goes into, and as a side effect sets
            // SeriesType and IsLog for the AddArea and AddSerieXml calls that follow. If the table
            // has no Data entry yet, a new area is made. Otherwise the Y fields of that Data entry
            // with the same SingleArea value are searched, and the first one that already has a
            // Serie gives its area. For example, if A and B share SingleArea "1" and A sits in
            // Area1, checking B returns "Area1"; with SingleArea "2", B gets a new area.
            var dataListOfOne = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;
            if (dataListOfOne.Count() == 0)
                return "";
            var tableInDataConfig = dataListOfOne.First();
            // 表结构中的字段
            var fieldList = from el in tableInDataConfig.Elements("Field") where el.Attribute("Name").Value == FieldName select el;
            if (fieldList.Count() == 0)
                return "";
            var xeField = fieldList.First();
            if (xeField == null)
                return "";
            // A missing Type attribute is swallowed, so SeriesType keeps the value left by the
            // previous field or menu action.
            try
            {
                SeriesType = xeField.Attribute("Type").Value;
            }
            catch { }
            // "true" in any case selects the log template, any other value selects the linear one,
            // and a missing Log attribute keeps the previous IsLog.
            try
            {
                IsLog = xeField.Attribute("Log").Value;

                if (IsLog.ToLower() == "true")
                {
                    IsLog = "对数坐标";
                }
                else
                {
                    IsLog = "非对数坐标";
                }
            }
            catch { }
            var IeTables = from el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data")
                           where el.Attribute("Type").Value.ToLower() == "table" && el.Attribute("Table").Value == TableName
                           select el;
            if (IeTables.Count() == 0)
            {
                ////// 增加区域
                return AddArea(fieldInfo);
            }
            // Every Y field in the Data entry needs Axis and SingleArea attributes, and so does
            // the checked field, because both are read directly.
            var dataListOfTwo = from el in IeTables.First().Elements("Field") where el.Attribute("Axis").Value.Trim().ToLower() == "y" && el.Attribute("SingleArea").Value == xeField.Attribute("SingleArea").Value select el;
            if (dataListOfTwo.Count() == 0)
            {
                return AddArea(fieldInfo);
            }
            // The first Y field whose Serie is found decides the area, so the fields' order in the
            // Data entry settles ties.
            foreach (var xeTemp in dataListOfTwo)
            {
                var query = from el in AppChartXml.Element("DataConfig").Element("Series").Elements("Serie")
                            where el.Element("Y1").Attribute("Field").Value == xeTemp.Attribute("Name").Value
                                && el.Attribute("Data").Value == IeTables.First().Attribute("Name").Value
                            select el;
                if (query.Count() != 0)
                {
                    return query.First().Attribute("Area").Value;
                }
            }
            return AddArea(fieldInfo);
        }
        /// <summary>
        /// 添加区域
        /// </summary>
        /// <param name="fieldInfo"></param>
        private string AddArea(XElement fieldInfo = null)
        {
            //根据Y轴是否为log分别添加 对数区域、非对数区域
            string forWeb = @"SELECT T.CONTENT FROM ZJY_CHART T WHERE T.TYPE='默认样式' AND T.FLAG='ChartArea' AND T.NAME='" + IsLog + "'";
            // Parses the stored ChartArea template named by IsLog into a fresh element, so each
            // call gets its own copy to rename and add.
            XElement xeChartArea = XElement.Parse(PlotChart.DbFactory.dbOperate.ExecuteString(forWeb));

            //在现有xml配置中，添加节点使新添加节点的 region item 序号大于已有序号
            XElement ChartAreaXml = AppChartXml.Element("Chart.ChartArea");
            // Takes the largest number among existing area names by stripping "Area" from the Name
            // setter. Names that do not parse are skipped, and areas without a Name setter are
            // ignored. Numbers are never reused: with Area1 and Area3 present the new area is
            // Area4, and with no areas it is Area1. The element name "CahwtArea.Attribute" must
            // match the template as it stands.
            int maxIndex = 0;
            if (ChartAreaXml.Elements("ChartArea").Count()!=0)
            {
                int index;
                foreach (var chat in ChartAreaXml.Elements("ChartArea"))
                {
                    var atrs = from el in chat.Element("CahwtArea.Attribute").Elements("Setter") where el.Attribute("Property").Value == "Name" select el;
                    if (atrs.Count() == 0)
                        continue;
                    try
                    {
                        index = Convert.ToInt32(atrs.First().Attribute("Value").Value.Replace("Area", ""));
                    }
                    catch { continue; }
                    if (index > maxIndex)
                        maxIndex = index;
                }
            }
            maxIndex++;
            // Note, ItemName and the Name setter all carry the same number, so the new area lines
            // up with the names that DeleteAreaXML and SetAreaLocation look up.
            xeChartArea.Attribute("Note").Value = "区域" + maxIndex.ToString();
            xeChartArea.Attribute("ItemName").Value = "Item" + maxIndex.ToString();

            var query = from el in xeChartArea.Element("CahwtArea.Attribute").Elements("Setter") where el.Attribute("Property").Value == "Name" select el;
            if (query.Count() != 0)
            {
                query.First().Attribute("Value").Value = "Area" + maxIndex.ToString();
            }

            //配置Y轴坐标
            if (fieldInfo != null)
            {

                // With a field supplied, its Interval, MinValue and MaxValue overwrite the
                // template's Interval, Minimum and Maximum on AxisY, and a missing attribute
                // becomes an empty string. The template must contain an AxisY axis. Menu-created
                // areas pass no field and keep the template values.
                query = from el in xeChartArea.Element("ChartArea.Axis").Elements("Axis") where el.Attribute("Name").Value == "AxisY" select el;
                foreach (var xeTempArea in query.First().Element("Axis.Attribute").Elements("Setter"))
                {
                    if (xeTempArea.Attribute("Property").Value == "Interval")
                    {
                        xeTempArea.Attribute("Value").Value = fieldInfo.Attribute("Interval") == null ? "" : fieldInfo.Attribute("Interval").Value;
                    }
                    if (xeTempArea.Attribute("Property").Value == "Minimum")
                    {
                        xeTempArea.Attribute("Value").Value = fieldInfo.Attribute("MinValue") == null ? "" : fieldInfo.Attribute("MinValue").Value;
                    }
                    if (xeTempArea.Attribute("Property").Value == "Maximum")
                    {
                        xeTempArea.Attribute("Value").Value = fieldInfo.Attribute("MaxValue") == null ? "" : fieldInfo.Attribute("MaxValue").Value;

                    }
                }

                // The grid lines use the same Interval as the axis, so they fall on the labelled
                // values.
                foreach (var xeTemp in query.First().Element("Axis.Grid").Elements("Grid"))
                {
                    foreach (var xeTempArea in xeTemp.Elements("Setter"))
                    {
                        if (xeTempArea.Attribute("Property").Value == "Interval")
                        {
                            xeTempArea.Attribute("Value").Value = fieldInfo.Attribute("Interval") == null ? "" : fieldInfo.Attribute("Interval").Value;
                        }
                    }
                }

                // The labels use the same Interval too.
                foreach (var xeTempArea in query.First().Element("Axis.LabelStyle").Elements("Setter"))
                {
                    if (xeTempArea.Attribute("Property").Value == "Interval")
                    {
                        xeTempArea.Attribute("Value").Value = fieldInfo.Attribute("Interval") == null ? "" : fieldInfo.Attribute("Interval").Value;
                    }
                }

                // So do the tick marks, which leaves all four parts of the axis on one spacing.
                foreach (var xeTemp in query.First().Element("Axis.TickMark").Elements("TickMark"))
                {
                    foreach (var xeTempArea in xeTemp.Elements("Setter"))
                    {
                        if (xeTempArea.Attribute("Property").Value == "Interval")
                        {
                            xeTempArea.Attribute("Value").Value = fieldInfo.Attribute("Interval") == null ? "" : fieldInfo.Attribute("Interval").Value;
                        }
                    }
                }
            }

            //临时用作区域集合xml的变量
            XElement xeChartAreaxmlEleForTempUse = AppChartXml.Element("Chart.ChartArea");
            // The area is appended at the end. SetAreaLocation lays areas out in document order,
            // so the new area goes to the bottom and takes over the X-axis labels.
            xeChartAreaxmlEleForTempUse.Add(xeChartArea);//添加新区域的configxml

            // The returned name equals the Name setter written above. Callers store it in the
            // Serie's Area attribute and the series' ChartArea setter.
            string strAreaName = "Area" + maxIndex.ToString();

            return strAreaName;
        }
        /// <summary>
        /// 配置数据
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <returns></returns>
        private string AddDataConfig(string TableName, string FieldName)
        {
            // Returns the name of the Data entry that feeds this field, or "" if the table is not
            // configured. With no Data entry for the table it creates "DataN", N being the largest
            // existing number plus one (Data1 and Data2 give Data3). The new entry holds the time
            // range from the pickers as "yyyy-MM-dd HH:mm" plus the table's X field and this Y
            // field. If an entry already exists, it only adds whichever of the two fields is
            // missing.
            string DataName = "";
            XElement xeData = AppChartXml.Element("DataConfig").Element("Datas");
            var findResult = from el in xeData.Elements("Data") where el.Attribute("Type").Value == "Table" && el.Attribute("Table").Value == TableName select el;
            //dalResult是xml内容
            var dalResult = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;

            if (dalResult.Count() == 0)
            {
                return "";
            }

            var xeTable = dalResult.First();

            StringBuilder sb = new StringBuilder();
            if (findResult.Count() == 0) //找不到配置，添加
            {
                //获取最大的Name _序号
                int maxIndex = 0;
                int index;
                foreach (var chat in xeData.Elements("Data"))
                {
                    index = 0;
                    try
                    {
                        index = Convert.ToInt32(chat.Attribute("Name").Value.Replace("Data", ""));
                    }
                    catch { continue; }
                    if (index > maxIndex)
                        maxIndex = index;
                }
                maxIndex++;
                sb.Append("<Data Name='Data" + maxIndex.ToString() + "' Type='Table' Table='" + TableName + "' BeginTime='" + Tp_Start.Value.ToString("yyyy-MM-dd HH:mm") + "' EndTime='" + Tp_End.Value.ToString("yyyy-MM-dd HH:mm") + "'>");
                foreach (var xeTemp in xeTable.Elements("Field"))
                {
                    // X fields copy their Format, and MissingFlag falls back to an empty string
                    // when absent.
                    if (xeTemp.Attribute("Axis").Value.ToLower() == "x")
                    {
                        string missingFlag = "";
                        try
                        {
                            missingFlag = xeTemp.Attribute("MissingFlag").Value;
                        }
                        catch { }
                        sb.Append("<Field Name='" + xeTemp.Attribute("Name").Value + "' Axis='X' Format='" + xeTemp.Attribute("Format").Value + "' MissingFlag='" + missingFlag + "'/>");
                    }
                    // The Y field is always written as Format 'Double'. BadData, Log and
                    // SingleArea are copied, so the data configuration must have all three on the
                    // field, since their Value is read directly.
                    if (xeTemp.Attribute("Name").Value == FieldName)
                    {
                        string missingFlag = "";
                        try
                        {
                            missingFlag = xeTemp.Attribute("MissingFlag").Value;
                        }
                        catch { }
                        sb.Append("<Field Name='" + xeTemp.Attribute("Name").Value + "' Axis='Y' Format='Double' BadData='" + xeTemp.Attribute("BadData").Value + "' Log='" + xeTemp.Attribute("Log").Value + "' SingleArea='" + xeTemp.Attribute("SingleArea").Value + "' MissingFlag='" + missingFlag + "'/>");
                    }
                }
                sb.Append("</Data>");

                xeData.Add(XElement.Parse(sb.ToString()));
                DataName = "Data" + maxIndex.ToString();
            }   //找到配置的情况 检查字段是否配置，1已配置 不再添加，2没配置则添加字段
            else
            {
                XElement dataxml = findResult.First();
                bool xExist = true;
                bool yExist = false;

                // A Data entry that has lost its X field gets the table's X field back below.
                var fields = dataxml.Elements("Field").Where(el => el.Attribute("Axis").Value.ToLower() == "x");

                if (fields.Count() == 0)//没找到x 增加缺少的x字段
                {
                    xExist = false;
                }
                // When the field is already configured, yExist stops a second copy from being
                // added on a re-check.
                var yfields = dataxml.Elements("Field").Where(el => el.Attribute("Name").Value.ToLower() == FieldName);
                if (yfields.Count() != 0)//已配置
                {
                    yExist = true;
                }


                foreach (var xeTemp in xeTable.Elements("Field"))
                {
                    if (!xExist && xeTemp.Attribute("Axis").Value.ToLower() == "x")//表字段x轴 配置数据_x
                    {
                        sb = new StringBuilder();
                        string missingFlag = "";
                        try
                        {
                            missingFlag = xeTemp.Attribute("MissingFlag").Value;
                        }
                        catch { }
                        sb.Append("<Field Name='" + xeTemp.Attribute("Name").Value + "' Axis='X' Format='" + xeTemp.Attribute("Format").Value + "' MissingFlag='" + missingFlag + "'/>");
                        dataxml.Add(XElement.Parse(sb.ToString()));
                    }
                    if (!yExist && xeTemp.Attribute("Name").Value == FieldName)//添加对当前配置页面字段的配置_Y
                    {
                        sb = new StringBuilder();
                        string missingFlag = "";
                        try
                        {
                            missingFlag = xeTemp.Attribute("MissingFlag").Value;
                        }
                        catch { }
                        sb.Append("<Field Name='" + xeTemp.Attribute("Name").Value + "' Axis='Y' Format='Double' BadData='" + xeTemp.Attribute("BadData").Value + "' Log='" + xeTemp.Attribute("Log").Value + "' SingleArea='" + xeTemp.Attribute("SingleArea").Value + "' MissingFlag='" + missingFlag + "'/>");
                        dataxml.Add(XElement.Parse(sb.ToString()));
                    }
                }

                // The existing entry's name is reused, so all fields of one table share one Data
                // entry.
                DataName = dataxml.Attribute("Name").Value;
            }
            return DataName;
        }
        /// <summary>
        /// 添加序列
        /// </summary>
        /// <param name="strAreaName"></param>
        /// <param name="strSerieName"></param>
        private void AddSerieXml(string strAreaName, string strSerieName, string strColor, string appId = "")
        {
            // Adds one drawn Series to Chart.Series. With no appId it loads the default template
            // for SeriesType and paints every colour setter, including the markers, with strColor.
            // With an appId it loads that stored record and uses its Series child with the colours
            // as stored. The record's Color element is kept only when its Datas list is not empty.
            string weblib = "";
            XElement xeTemp;
            XElement xeSerieColor = null;

            if (appId.Trim() == "")
            {
                weblib = @"SELECT T.CONTENT FROM ZJY_CHART T WHERE T.TYPE='默认样式' AND T.FLAG='Series' AND T.NAME='" + SeriesType.Replace("'", "''") + "'";
                xeTemp = XElement.Parse(PlotChart.DbFactory.dbOperate.ExecuteString(weblib));
            }
            else
            {
                weblib = @"select t.content from ZJY_CHART t where t.id='" + appId.Replace("'", "''") + "'";
                XElement xeAppId = XElement.Parse(PlotChart.DbFactory.dbOperate.ExecuteString(weblib));
                xeTemp = xeAppId.Element("Series");
                // The kept Color element has its first Setter set to the series name further down.
                // DeleteSerie and UnCheckedTable find colour entries by that same first Setter
                // value.
                if (xeAppId.Element("Color").Element("Datas").Elements().Count() != 0)
                {
                    xeSerieColor = xeAppId.Element("Color");
                }
            }


            // strSerieName must be "Series" followed by an integer, which is the form
            // GetNextSerieName produces. "Series4" gives 4, Note "序列4" and ItemName "Item4".
            int maxIndex = Convert.ToInt32(strSerieName.Replace("Series", ""));
            xeTemp.Attribute("Note").Value = "序列" + maxIndex.ToString();
            xeTemp.Attribute("ItemName").Value = "Item" + maxIndex.ToString();
            foreach (var xeTempArea in xeTemp.Element("Series.Attribute").Elements("Setter"))
            {
                if (xeTempArea.Attribute("Property").Value == "Name")
                {
                    xeTempArea.Attribute("Value").Value = strSerieName;
                }
                if (xeTempArea.Attribute("Property").Value == "ChartArea")
                {
                    xeTempArea.Attribute("Value").Value = strAreaName;
                }
                // Every setter whose Property contains "Color" is overwritten, but only for
                // default templates; stored templates keep their own colours.
                if (xeTempArea.Attribute("Property").Value.IndexOf("Color") != -1 && appId.Trim() == "")
                {
                    xeTempArea.Attribute("Value").Value = strColor;
                }
            }

            //修改点的颜色
            if (appId.Trim() == "")
            {
                foreach (var xeTempArea in xeTemp.Element("Series.Marker").Elements("Setter"))
                {
                    if (xeTempArea.Attribute("Property").Value.IndexOf("Color") != -1)
                    {
                        xeTempArea.Attribute("Value").Value = strColor;
                    }
                }
            }


            // Once added here, GetNextSerieName sees this series, so the next call returns a
            // higher number.
            AppChartXml.Element("Chart.Series").Add(xeTemp);

            if (xeSerieColor != null)
            {
                xeSerieColor.Element("Setter").Attribute("Value").Value = strSerieName;
                AppChartXml.Element("Chart.Custom").Element("SeriesColors").Add(xeSerieColor);
            }
        }
        /// <summary>
        /// 添加序列配置
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        /// <param name="strAreaName"></param>
        /// <param name="DataName"></param>
        /// <returns></returns>
        private string AddSerieConfig(string TableName, string FieldName, string strAreaName, string DataName)
        {

            // Adds the Serie entry that binds a series to its Data entry and area. It has X and Y1
            // field references, and empty Y2 and Z. SetAreaXml, DeleteSerie and UnCheckedTable
            // later find it by its Data attribute and Y1 Field. The returned name must reach
            // AddSerieXml, so the drawn Series and the Serie share it.
            XElement xeSeries = AppChartXml.Element("DataConfig").Element("Series");
            var Tabs = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;
            if (Tabs.Count() == 0)
            {
                return "";
            }
            var xeTable = Tabs.First();

            int maxIndex = 0;
            // The name comes from the drawn series, not from the Serie entries, so both lists stay
            // numbered in step only while every Serie has a drawn Series with the same name.
            string SerieName = GetNextSerieName();
            StringBuilder sb = new StringBuilder();

            sb.Append("<Serie Name='" + SerieName + "' Data='" + DataName + "' Area='" + strAreaName + "'>");
            foreach (var xeTemp in xeTable.Elements("Field"))
            {
                if (xeTemp.Attribute("Axis").Value.ToLower() == "x")
                {
                    sb.Append("<X Field='" + xeTemp.Attribute("Name").Value + "'/>");
                }
                if (xeTemp.Attribute("Name").Value == FieldName)
                {
                    sb.Append("<Y1  Field='" + xeTemp.Attribute("Name").Value + "'/>");
                }
            }
            sb.Append("<Y2 Field=''/>");
            sb.Append("<Z Field=''/>");
            sb.Append("</Serie>");


            xeSeries.Add(XElement.Parse(sb.ToString()));

            return SerieName;
        }


        /// <summary>
        /// 删除序列
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        private void UnCheckedField(string TableName, string FieldName)
        {
            // Removes one field while other fields of the table stay checked. DeleteSerie runs
            // first and drops the Serie entries, drawn series, colours and emptied areas;
            // DeleteFieldSerieConfig then drops only the field from the Data entry, so the entry
            // and its X field remain. After that the areas are restacked, the field's notes
            // deleted and the chart redrawn.
            var table = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;
            if (table.Count() == 0)
                return;

            //还要删除  应用配置  及  数据配置  的对应数据
            DeleteSerie(TableName, FieldName);
            DeleteFieldSerieConfig(TableName, FieldName);

            SetAreaLocation();
            velteTix.DeleteAreaNote("note_" + TableName + "__" + FieldName);
            velteTix.DeleteAreaNote("unit_" + TableName + "__" + FieldName);
            InitChart();
        }
        /// <summary>
        /// 删除序列配置
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        private void DeleteSerie(string TableName, string FieldName)
        {
            // Looks at only the first Data entry whose Table matches, and every Serie there whose
            // Y1 is this field. For each one it removes the Serie, the drawn Series of the same
            // name and any colour entry keyed by that name, and then the area if no drawn series
            // still points to it. For example, if A and B share Area1, unchecking A keeps Area1
            // and unchecking B afterwards removes it.
            var Tabs = from el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data") where el.Attribute("Table").Value == TableName select el;
            if (Tabs.Count() == 0)
            {
                return;
            }
            string DataName = Tabs.First().Attribute("Name").Value;
            var Tabs2 = from el in AppChartXml.Element("DataConfig").Element("Series").Elements("Serie") where el.Attribute("Data").Value == DataName && el.Element("Y1").Attribute("Field").Value == FieldName select el;

            foreach (var Tab in Tabs2)
            {
                string SerieName = Tab.Attribute("Name").Value;
                string AreaName = Tab.Attribute("Area").Value;
                Tab.Remove();

                //删除绘图
                var xeTemps = from el in AppChartXml.Element("Chart.Series").Elements("Series") where el.Element("Series.Attribute").Elements("Setter").Any(Setter => Setter.Attribute("Property").Value == "Name" && Setter.Attribute("Value").Value == SerieName) select el;
                foreach (var xeTemp in xeTemps)
                {
                    xeTemp.Remove();
                }

                //删除颜色
                var xeTemps2 = from el in AppChartXml.Element("Chart.Custom").Element("SeriesColors").Elements("Color") where el.Element("Setter").Attribute("Value").Value == SerieName select el;
                foreach (var xeTemp in xeTemps2)
                {
                    xeTemp.Remove();
                }

                //判断区域内是否还有序列
                xeTemps = from el in AppChartXml.Element("Chart.Series").Elements("Series") where el.Element("Series.Attribute").Elements("Setter").Any(Setter => Setter.Attribute("Property").Value == "ChartArea" && Setter.Attribute("Value").Value == AreaName) select el;
                // The count is taken after the series was removed, so an area whose last series
                // just went is deleted.
                if (xeTemps.Count() == 0)
                {
                    DeleteAreaXML(AreaName);
                }

            }



        }
        /// <summary>
        /// 删除数据配置中的字段
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="FieldName"></param>
        private void DeleteFieldSerieConfig(string TableName, string FieldName)
        {
            //删除数据配置
            var Tabs = from el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data") where el.Attribute("Table").Value == TableName select el;
            if (Tabs.Count() == 0)
            {
                return;
            }

            // Only the named field goes; the X field and the Data entry itself stay for the
            // table's other fields.
            var Tabs2 = from el in Tabs.First().Elements("Field") where el.Attribute("Name").Value == FieldName select el;
            foreach (var Tab in Tabs2)
            {
                Tab.Remove();
            }


        }

        /// <summary>
        /// 删除区域
        /// </summary>
        /// <param name="AreaName"></param>
        private void DeleteAreaXML(string AreaName)
        {
            // Removes every area whose Name setter equals AreaName.
            var xeTemps = from el in AppChartXml.Element("Chart.ChartArea").Elements("ChartArea") where el.Element("CahwtArea.Attribute").Elements("Setter").Any(Setter => Setter.Attribute("Property").Value == "Name" && Setter.Attribute("Value").Value == AreaName) select el;
            foreach (var xeTemp in xeTemps)
            {
                xeTemp.Remove();
            }

        }

        /// <summary>
        /// 删除表
        /// </summary>
        /// <param name="TableName"></param>
        private void UnCheckedTable(string TableName)
        {
            // Runs when the last checked field of a table is unchecked. For each non-X field in
            // the table's Data entry it removes the matching Serie entries, drawn series, colour
            // entries and any area left empty. It then removes the whole Data entry, restacks and
            // redraws, and finally deletes the notes of every field the table has in
            // DataConfigXml.
            var dataList = from el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data") where el.Attribute("Table").Value == TableName select el;
            if (dataList.Count() == 0)
            {
                return;
            }
            var xeData = dataList.First();
            var datafiled = from el in dataList.First().Elements("Field") where el.Attribute("Axis").Value.ToLower() != "x" select el;

            foreach (var xeTemp in datafiled)
            {
                var serilist = from el in AppChartXml.Element("DataConfig").Element("Series").Elements("Serie") where el.Attribute("Data").Value == xeData.Attribute("Name").Value && el.Element("Y1").Attribute("Field").Value == xeTemp.Attribute("Name").Value select el;
                foreach (var xeSerie in serilist)
                {
                    //删除绘图
                    var seris = from el in AppChartXml.Element("Chart.Series").Elements("Series") where el.Element("Series.Attribute").Elements("Setter").Any(Setter => Setter.Attribute("Property").Value == "Name" && Setter.Attribute("Value").Value == xeSerie.Attribute("Name").Value) select el;
                    foreach (var xeTemp2 in seris)
                    {
                        xeTemp2.Remove();
                    }

                    //删除颜色
                    seris = from el in AppChartXml.Element("Chart.Custom").Element("SeriesColors").Elements("Color") where el.Element("Setter").Attribute("Value").Value == xeSerie.Attribute("Name").Value select el;
                    foreach (var xeTemp2 in seris)
                    {
                        xeTemp2.Remove();
                    }
                    //判断区域内是否还有序列
                    seris = from el in AppChartXml.Element("Chart.Series").Elements("Series") where el.Element("Series.Attribute").Elements("Setter").Any(Setter => Setter.Attribute("Property").Value == "ChartArea" && Setter.Attribute("Value").Value == xeSerie.Attribute("Area").Value) select el;
                    if (seris.Count() == 0)
                    {
                        DeleteAreaXML(xeSerie.Attribute("Area").Value);
                    }
                    // The Serie is removed only after its Area attribute has been used for the
                    // empty-area check.
                    xeSerie.Remove();
                }
            }

            // Notes are removed after InitChart. This works because the notes live in velteTix and
            // are deleted directly.
            xeData.Remove();
            SetAreaLocation();
            InitChart();

            var Tabs = from el in DataConfigXml.Elements("Table") where el.Attribute("Name").Value == TableName select el;
            if (Tabs.Count() == 0)
            {
                return;
            }
            foreach (var xeTemp in Tabs.First().Elements("Field"))
            {
                velteTix.DeleteAreaNote("note_" + TableName + "__" + xeTemp.Attribute("Name").Value);
                velteTix.DeleteAreaNote("unit_" + TableName + "__" + xeTemp.Attribute("Name").Value);
            }
        }
        /// <summary>
        /// 添加区域时，调整区域位置
        /// </summary>
        private void SetAreaLocation()
        {
            //根据区域个数，确定每个区域的y值从0开始 按间隔0.2堆叠，所有区域高度为98.5
            XElement xeChartArea = AppChartXml.Element("Chart.ChartArea");

            // Stacks the areas in document order: each is (98.5 - 0.2·(N-1))/N high with 0.2 gaps,
            // and the last gets 1.5 extra so the stack always ends at 100. With N = 3 the height
            // is 32.7, the Y values are 0, 32.9 and 65.8, and the heights are 32.7, 32.7 and 34.2.
            // With one area, Y is 0 and the height is 100.
            int SumChartArea = xeChartArea.Elements("ChartArea").Count();
            if (SumChartArea == 0)
                return;
            double posHeight = (98.5 - (SumChartArea - 1) * 0.2) / SumChartArea;
            double posY = 0;
            int i = 0;
            string FirstArea = "";
            foreach (var xeTemp in xeChartArea.Elements("ChartArea"))
            {

                foreach (var xeTempArea in xeTemp.Element("ChartArea.Position").Elements("Setter"))
                {
                    if (xeTempArea.Attribute("Property").Value.ToLower() == "y")
                    {
                        xeTempArea.Attribute("Value").Value = posY.ToString();
                    }
                    if (xeTempArea.Attribute("Property").Value.ToLower() == "height")
                    {
                        if (i != SumChartArea - 1)
                        {
                            xeTempArea.Attribute("Value").Value = (posHeight).ToString();
                        }
                        else
                        {
                            xeTempArea.Attribute("Value").Value = (posHeight + 1.5).ToString();
                        }
                    }

                }

                // FirstArea is taken from the first Name setter seen, so every later area aligns
                // with the first area. The first area aligns with itself, or with an empty name if
                // its AlignWithChartArea setter comes before its Name setter.
                foreach (var xeTempArea in xeTemp.Element("CahwtArea.Attribute").Elements("Setter"))
                {
                    if (FirstArea == "" && xeTempArea.Attribute("Property").Value == "Name")
                    {
                        FirstArea = xeTempArea.Attribute("Value").Value;
                    }
                    if (xeTempArea.Attribute("Property").Value == "AlignWithChartArea")
                    {
                        xeTempArea.Attribute("Value").Value = FirstArea;
                    }
                }


                // Only the bottom area shows X-axis labels, so the shared time axis is labelled
                // once. The others have them switched off, so an area that was last before a new
                // one was added loses its labels here.
                var xeTemps = from el in xeTemp.Element("ChartArea.Axis").Elements("Axis") where el.Attribute("Name").Value == "AxisX" select el;
                if (xeTemps.Count() != 0)
                {
                    if (i == SumChartArea - 1)
                    {
                        xeTemps.First().Element("Axis.LabelStyle").Attribute("Enabled").Value = "True";
                    }
                    else
                    {
                        xeTemps.First().Element("Axis.LabelStyle").Attribute("Enabled").Value = "False";
                    }

                }


                posY += posHeight + 0.2;
                i++;
            }
        }
        /// <summary>
        /// 添加序列
        /// </summary>
        private void AddSerie()
        {
            // Adds a series by hand to an area chosen by its 1-based place in document order. A
            // non-integer input shows a message and returns. Input 0, no areas, or a number above
            // the area count also only shows a message. With Area1 and Area3 present, input 2
            // picks Area3.
            string strAreaName = "";
            InputDialog input = new InputDialog( "区域：");
            input.StartPosition = FormStartPosition.CenterParent;
            DialogResult Result = input.ShowDialog();
            if (Result == DialogResult.OK)
            {
                int a = 0;
                try
                {
                    a = Convert.ToInt32(input.GetInput());
                }
                catch
                {
                    MessageBox.Show("输入错误，请重新添加！");
                    return;
                }
                var xeTemp = from el in AppChartXml.Element("Chart.ChartArea").Elements("ChartArea") select el;
                if (a == 0 || xeTemp.Count() == 0 || xeTemp.Count() < a)
                {
                    MessageBox.Show("当前区域个数不符合，请重新添加！");
                }
                else
                {
                    var xeArea = xeTemp.ElementAt(a - 1);
                    var forCompare = from el in xeArea.Element("CahwtArea.Attribute").Elements("Setter") where el.Attribute("Property").Value == "Name" select el;
                    if (forCompare.Count() == 0)
                    {
                        MessageBox.Show("查找区域出差，请联系管理员！");
                    }
                    else
                    {
                        strAreaName = forCompare.First().Attribute("Value").Value;
                        //添加一条序列
                        AddSerieXml(strAreaName, GetNextSerieName(), "0,110,152");
                        InitChart();
                    }
                }
            }
        }

        /// <summary>
        /// 获取一个不重复的Serie
        /// </summary>
        /// <returns></returns>
        private string GetNextSerieName()
        {
            // Returns "Series" plus one more than the largest number among the drawn series' Name
            // setters. Series1 and Series5 give Series6, an empty list gives Series1, and names
            // that do not parse are skipped.
            string SerieName = "";
            int maxIndex = 0;
            int index;
            foreach (var xeTemp in AppChartXml.Element("Chart.Series").Elements("Series"))
            {
                index = 0;
                var setters = from el in xeTemp.Element("Series.Attribute").Elements("Setter") where el.Attribute("Property").Value == "Name" select el;
                if (setters.Count() == 0)
                    continue;
                try
                {
                    index = Convert.ToInt32(setters.First().Attribute("Value").Value.Replace("Series", ""));
                }
                catch { continue; }
                if (index > maxIndex)
                    maxIndex = index;
            }
            maxIndex++;
            SerieName = "Series" + maxIndex.ToString();

            return SerieName;
        }


        /// <summary>
        /// 修改配置中的时间，保持与TreeView一致
        /// </summary>
        private void UpdateConfigByTime()
        {
            // Writes the pickers' range into every Data entry, then redraws. Any exception, such
            // as a Data entry without a BeginTime attribute, is swallowed. Because InitChart is
            // inside the try, the chart is then not redrawn and the entries before the failing one
            // keep their new times.
            try
            {
                foreach (var el in AppChartXml.Element("DataConfig").Element("Datas").Elements("Data"))
                {
                    el.Attribute("BeginTime").Value = Tp_Start.Value.ToString("yyyy-MM-dd HH:mm");
                    el.Attribute("EndTime").Value = Tp_End.Value.ToString("yyyy-MM-dd HH:mm");
                }
                InitChart();
            }
            catch
            {

            }
        }
        /// <summary>
        /// show前调用绑定数据
        /// </summary>
        public void Init()
        {
            // Must be called before the control is used: DataConfigXml stays null until BindTree
            // loads it, and the tree handlers and CheckedField read it.
            BindTree();
        }

        /// <summary>
        /// 选择或者取消数据节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Tv_Tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Acts only on nodes whose tag kind is "field" (any case), so checking a table node
            // itself does nothing. Setting the parent's Checked raises this event again for the
            // parent, which falls into the empty branch. The table name is the second part of the
            // parent's tag.
            string tag = e.Node.Tag.ToString();
            string[] nodeInfo = tag.Split('|');
            if (nodeInfo[0].ToLower() == "field")
            {
                if (e.Node.Checked)
                {
                    // With tag "Field|V" under a parent tagged "Table|T1", this leads to
                    // CheckedField("T1", "V").
                    e.Node.Parent.Checked = true;
                    CheckedField(e.Node.Parent.Tag.ToString().Split('|')[1], nodeInfo[1]);
                }
                else
                {
                    // When no sibling is still checked, the whole table is removed and the parent
                    // unchecked. Otherwise only this field is removed.
                    bool anyChecked = false;
                    foreach (TreeNode tempNode in e.Node.Parent.Nodes)
                    {
                        if (tempNode.Checked)
                        {
                            anyChecked = true;
                            break;
                        }
                    }
                    if (!anyChecked)
                    {
                        e.Node.Parent.Checked = false;
                        UnCheckedTable(e.Node.Parent.Tag.ToString().Split('|')[1]);
                    }
                    else
                    {
                        UnCheckedField(e.Node.Parent.Tag.ToString().Split('|')[1], nodeInfo[1]);
                    }
                }
            }
            else
            {
            }
        }


        #region 输出
        /// <summary>
        /// Writes AppChartXml as AppChartXml.xml into the chosen folder. Cancelling or an empty
        /// path saves nothing.
        /// </summary>
        private void Mi_SaveXml_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog saveFileDialog = new FolderBrowserDialog();
            saveFileDialog.ShowNewFolderButton = false;
            if (saveFileDialog.ShowDialog() != DialogResult.OK || saveFileDialog.SelectedPath == "")
                return;
            AppChartXml.Save(Path.Combine(saveFileDialog.SelectedPath, "AppChartXml.xml"));
        }



        #endregion
        private void VelteTix_ChartMouseClick(object sender, MouseEventArgs e)
        {

        }
        //双击修改图表
        private void VelteTix_ChartMouseDoubleClick(object sender, EventArgs e)
        {
            #region 序列颜色
            // The colour part runs when the chart reports a selected series. That series is found
            // in AppChartXml by its Name setter; its colour setter gives the starting colour, or
            // red when there is none.
            if (velteTix.sSeries != null)
            {
                // Flattens each series with its setters and keeps the series whose Name setter
                // equals the selected series' name.
                var xeTemps = from Series in AppChartXml.Element("Chart.Series").Elements("Series")
                              from Setters in Series.Element("Series.Attribute").Elements("Setter")
                              where
                                  Setters.Attribute("Property").Value == "Name" && Setters.Attribute("Value").Value == velteTix.sSeries.Name
                              select Series;
                if (xeTemps.Count() == 0)
                {
                    // This return, and the one below, leave the whole handler, so the axis editing
                    // further down is skipped too.
                    return;
                }
                var xeTemp = xeTemps.First();
                var xeTemps2 = from el in xeTemp.Element("Series.Attribute").Elements("Setter") where el.Attribute("Property").Value == "Color" select el.Attribute("Value").Value;
                Color oldColor = Color.Red;
                if (xeTemps2.Count() != 0)
                {
                    oldColor = ChartUtil.DrawChart.FamtStringColor(xeTemps2.First());
                }
                ColorDialog fc = new ColorDialog();
                fc.Color = oldColor;
                fc.ShowDialog();
                // The dialog result is not checked. Cancel leaves fc.Color at the old colour, so
                // this comparison ends the handler the same way as picking the same colour.
                if (fc.Color == oldColor)
                {
                    return;
                }

                var Atrb = from el in xeTemp.Element("Series.Attribute").Elements("Setter") where el.Attribute("Property").Value.IndexOf("Color") != -1 select el;
                foreach (var xeTempArea in Atrb)
                {
                    // Colours are written as "A,R,G,B", for example "255,0,110,152", into every
                    // setter whose Property contains "Color", in both the attributes and the
                    // marker.
                    xeTempArea.Attribute("Value").Value = fc.Color.A + "," + fc.Color.R + "," + fc.Color.G + "," + fc.Color.B;
                }
                //修改点的颜色
                Atrb = from el in xeTemp.Element("Series.Marker").Elements("Setter") where el.Attribute("Property").Value.IndexOf("Color") != -1 select el;
                foreach (var xeTempArea in Atrb)
                {
                    xeTempArea.Attribute("Value").Value = fc.Color.A + "," + fc.Color.R + "," + fc.Color.G + "," + fc.Color.B;
                }
                InitChart();
            }
            #endregion


            #region 修改坐标值字体、最大值、最小值

            // The axis part runs only when the selected axis name contains "y" in any case, so Y
            // and Y2 axes qualify and X axes do not.
            if (velteTix.sAxis != null && velteTix.sAxis.AxisName.ToString().ToLower().IndexOf("y") != -1)
            {
                // A dialog is built in code with a font-size box and minimum and maximum boxes.
                // The boxes are found again by Name, so Tb_Size, Tb_Min and Tb_Max must stay as
                // they are.
                Form f = new Form();
                f.MaximizeBox = false;
                f.MinimizeBox = false;
                f.ShowInTaskbar = false;
                f.MaximumSize = new Size(250, 280);





                System.Windows.Forms.Label label = new System.Windows.Forms.Label();
                label.Left = 15;
                label.Top = 40;
                label.Width = 68;
                label.Text = "字体大小：";
                f.Controls.Add(label);

                System.Windows.Forms.TextBox tb = new System.Windows.Forms.TextBox();
                tb.Name = "Tb_Size";
                tb.Left = 90;
                tb.Top = 36;
                // The size box is prefilled from the second Setter, by position and not by
                // Property, of the label font of the first axis of the first area in
                // velteTix.ChartXML.
                tb.Text = velteTix.ChartXML.Element("Chart.ChartArea").Elements("ChartArea").First()
                    .Element("ChartArea.Axis").Elements("Axis").First()
                    .Element("Axis.LabelStyle").Element("Font").Elements("Setter").ElementAt(1).Attribute("Value").Value;
                f.Controls.Add(tb);

                //initialvalue
                XElement initialvalue_max = null;
                XElement initialvalue_min = null;
                //初始化
                var rt = from el in velteTix.ChartXML.Element("Chart.ChartArea").Elements("ChartArea") where el.Element("CahwtArea.Attribute").Elements("Setter").Any(setter => setter.Attribute("Property").Value == "Name" && setter.Attribute("Value").Value == velteTix.sArea.Name) select el;
                if (rt.Count() != 0)
                {
                    var temp1 = from el in rt.First().Element("ChartArea.Axis").Elements("Axis") where el.Attribute("Name").Value == "Axis" + velteTix.sAxis.AxisName.ToString() select el;
                    if (temp1.Count() != 0)
                    {
                        var temp2 = from el in temp1.First().Element("Axis.Attribute").Elements("Setter") where el.Attribute("Property").Value == "Minimum" select el;
                        if (temp2.Count() != 0)
                        {
                            initialvalue_min = temp2.First();
                        }
                        var temp3 = from el in temp1.First().Element("Axis.Attribute").Elements("Setter") where el.Attribute("Property").Value == "Maximum" select el;
                        if (temp3.Count() != 0)
                        {
                            initialvalue_max = temp3.First();
                        }
                    }
                }


                System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
                label2.Left = 15;
                label2.Top = 100;
                label2.Width = 68;
                label2.Text = "最小值：";
                f.Controls.Add(label2);

                System.Windows.Forms.TextBox tb2 = new System.Windows.Forms.TextBox();
                tb2.Name = "Tb_Min";
                tb2.Left = 90;
                tb2.Top = 96;
                tb2.Tag = initialvalue_min;
                tb2.Text = initialvalue_min == null ? "" : initialvalue_min.Attribute("Value").Value;
                f.Controls.Add(tb2);

                label2 = new System.Windows.Forms.Label();
                label2.Left = 15;
                label2.Top = 160;
                label2.Width = 68;
                label2.Text = "最大值：";
                f.Controls.Add(label2);

                tb2 = new System.Windows.Forms.TextBox();
                tb2.Name = "Tb_Max";
                tb2.Left = 90;
                tb2.Top = 156;
                tb2.Tag = initialvalue_max;
                tb2.Text = initialvalue_max == null ? "" : initialvalue_max.Attribute("Value").Value;
                f.Controls.Add(tb2);

                //获取 确定按钮
                System.Windows.Forms.Button bt = new System.Windows.Forms.Button();
                bt.Width = 80;
                bt.Text = "确定";
                bt.Left = 75;
                bt.Top = 200;
                bt.Click += new EventHandler(bt_Click);
                f.Controls.Add(bt);

                // Modal. bt_Click puts the size text in f.Tag; closing with the window's close box
                // leaves Tag null, so the size is not changed, but the minimum and maximum below
                // are still applied from the boxes.
                f.ShowDialog();



                // The size is applied only if it parses as a number. It is then written, as typed,
                // to every Size setter of the label font on every axis of every area.
                double d_forTryParse = 0;
                //修改字体大小
                if (f.Tag != null && double.TryParse(f.Tag.ToString(), out d_forTryParse))
                {
                    //修改全部区域
                    var xeAreas = from Areas in AppChartXml.Element("Chart.ChartArea").Elements("ChartArea")
                                  select Areas;
                    foreach (var xeArea in xeAreas)
                    {
                        var xeAxiss = from Axis in xeArea.Element("ChartArea.Axis").Elements("Axis")
                                      select Axis;
                        foreach (var xeAxis in xeAxiss)
                        {
                            var xeFonts = from FontSetters in xeAxis.Element("Axis.LabelStyle").Element("Font").Elements("Setter")
                                          where FontSetters.Attribute("Property").Value == "Size"
                                          select FontSetters;
                            foreach (var xeFont in xeFonts)
                            {
                                xeFont.Attribute("Value").Value = f.Tag.ToString();
                            }
                        }
                    }
                }
                //修改Y轴最大值和最小值
                var tb_Min = (TextBox)f.Controls.Find("Tb_Min", true).First();
                var tb_Max = (TextBox)f.Controls.Find("Tb_Max", true).First();
                // Blank text is written and clears the bound. Text that does not parse, such as
                // "abc", leaves the bound as it was. A missing setter, with a null Tag, is
                // skipped.
                if (tb_Min.Tag != null && (tb_Min.Text.Trim() == "" || double.TryParse(tb_Min.Text.ToString(), out d_forTryParse)))
                {
                    XElement el = (XElement)tb_Min.Tag;
                    el.Attribute("Value").Value = tb_Min.Text;
                }
                if (tb_Max.Tag != null && (tb_Max.Text.Trim() == "" || double.TryParse(tb_Max.Text.ToString(), out d_forTryParse)))
                {
                    XElement el = (XElement)tb_Max.Tag;
                    el.Attribute("Value").Value = tb_Max.Text;
                }
                InitChart();
            }
            #endregion
        }

        /// <summary>
        /// Hands the typed size back through the form's Tag, which the double-click handler reads
        /// after ShowDialog returns.
        /// </summary>
        void bt_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            Form f = btn.Parent as Form;
            f.Tag = ((TextBox)f.Controls.Find("Tb_Size", true).First()).Text;
            f.Close();
        }

        /// <summary>
        /// The series kind must be set before AddSerie, because AddSerieXml reads SeriesType to
        /// choose the template.
        /// </summary>
        private void Mi_AddLineSerie_Click(object sender, EventArgs e)
        {
            SeriesType = "曲线";
            AddSerie();
        }

        /// <summary>
        /// Same flow as the line item, with the "柱子" template.
        /// </summary>
        private void Mi_AddColumnSerie_Click(object sender, EventArgs e)
        {
            SeriesType = "柱子";
            AddSerie();
        }

        /// <summary>
        /// Same flow, with the "散点" template.
        /// </summary>
        private void Mi_AddPointSerie_Click(object sender, EventArgs e)
        {
            SeriesType = "散点";
            AddSerie();
        }

        /// <summary>
        /// Adds an empty linear area with no field, so the template's axis values stay. The areas
        /// are then restacked and redrawn. IsLog keeps this value until something sets it again.
        /// </summary>
        private void Mi_AddArea_Click_1(object sender, EventArgs e)
        {
            IsLog = "非对数坐标";
            AddArea();
            SetAreaLocation();
            InitChart();
        }

        /// <summary>
        /// Same as above, with the log area template.
        /// </summary>
        private void Mi_AddLogArea_Click(object sender, EventArgs e)
        {
            IsLog = "对数坐标";
            AddArea();
            SetAreaLocation();
            InitChart();
        }

        private void Mi_DataConfig_Click(object sender, EventArgs e)
        {
            // The dialog's result is not checked, so the reset below happens however it is closed.
            // The note loop must run before BindTree, because it needs the old DataConfigXml to
            // rebuild the note keys. Rebuilding the trees also clears all check marks, which
            // matches the emptied chart.
            var dc = new DataConfig();
            dc.ShowInTaskbar = false;
            dc.ShowDialog();
            // After the data configuration is edited, the chart resets to the empty template and
            // the trees are rebuilt, because existing series may refer to tables or fields that
            // changed. The notes of the old configuration's fields go with them.
            foreach (var xeTable in DataConfigXml.Elements("Table"))
                foreach (var xeField in xeTable.Elements("Field"))
                {
                    velteTix.DeleteAreaNote("note_" + xeTable.Attribute("Name").Value + "__" + xeField.Attribute("Name").Value);
                    velteTix.DeleteAreaNote("unit_" + xeTable.Attribute("Name").Value + "__" + xeField.Attribute("Name").Value);
                }
            AppChartXml = XElement.Parse(defaultXml);
            InitChart();

            BindTree();
        }


        private void Mi_AddSql_Click(object sender, EventArgs e)
        {
            // SetData receives AppChartXml itself and the current range as "yyyy-MM-dd HH:mm"
            // strings. InitChart afterwards redraws whatever it changed.
            SetData f = new SetData(AppChartXml, Tp_Start.Value.ToString("yyyy-MM-dd HH:mm"), Tp_End.Value.ToString("yyyy-MM-dd HH:mm"));
            f.ShowDialog();
            InitChart();
        }

        private void Tp_Start_ValueChanged(object sender, EventArgs e)
        {
        }

        private void Tp_End_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tab 0 opens ImageInfo for the chart with an empty path. Tab 1 asks Is_Image to save its
        /// current image and reports whether that worked.
        /// </summary>
        private void Mi_SaveImage_Click(object sender, EventArgs e)
        {
            if (Ftc_LayOut.SelectedIndex == 0)
            {
                ImageInfo image = new ImageInfo(velteTix, "");
                image.ShowDialog();
            }
            else if (Ftc_LayOut.SelectedIndex == 1)
            {
                if (Is_Image.SaveImage())
                {
                    MessageBox.Show("保存成功!");
                }
                else
                {
                    MessageBox.Show("保存失败!");
                }
            }
        }

        /// <summary>
        /// On the chart tab the image path is the application base directory plus a 14-digit
        /// "yyyyMMddHHmmss" timestamp and ".emf". The event is raised only if ImageInfo created
        /// that file and a handler is subscribed, and the path is passed as the sender.
        /// </summary>
        private void Mi_InsertWord_Click(object sender, EventArgs e)
        {
            if (Ftc_LayOut.SelectedIndex == 0)
            {
                string FilePath = AppDomain.CurrentDomain.BaseDirectory + DateTime.Now.ToString("yyyyMMddHHmmss") + ".emf";
                ImageInfo image = new ImageInfo(velteTix, FilePath);
                image.ShowDialog();
                if (File.Exists(FilePath) && InsertWord != null)
                {
                    object ar1 = FilePath;
                    DataXml = new XElement("Chart");
                    // The DataConfig element already has a parent, so LINQ to XML adds a copy and
                    // the chart's own XML is left unchanged.
                    DataXml.Add(velteTix.ChartXML.Element("DataConfig"));

                    InsertWord(ar1, e);
                }

            }
            else if (Ftc_LayOut.SelectedIndex == 1)
            {
                // On the image tab, DataXml records the file name without its folder and
                // Is_Image's current image time, and the event again carries the path as the
                // sender.
                string FilePath = Is_Image.CurImgPath;
                if (File.Exists(FilePath) && InsertWord != null)
                {
                    FileInfo fi = new FileInfo(FilePath);
                    DataXml = new XElement("Image", new XAttribute("Name", fi.Name), new XAttribute("Time", Is_Image.CurImgTime));

                    InsertWord(FilePath, e);
                }
            }
        }

        /// <summary>
        /// Save as XML, the edit menu and the SQL entry only make sense for the chart, so they are
        /// hidden on the image tab.
        /// </summary>
        private void Ftc_LayOut_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Ftc_LayOut.SelectedIndex == 0)
            {
                Mi_SaveXml.Visible = true;
                Mi_Edit.Visible = true;
                Mi_AddSql.Visible = true;
            }
            else
            {
                Mi_SaveXml.Visible = false;
                Mi_Edit.Visible = false;
                Mi_AddSql.Visible = false;
            }
        }

        /// <summary>
        /// The node's Tag is a table Name. The image tab's pickers are written onto that element of
        /// DataConfigXml itself, and SetAttributeValue creates the attributes when they are
        /// missing. The element is then handed to Is_Image. Changing the dates takes effect only
        /// when a node is selected.
        /// </summary>
        private void Tr_Tree_Image_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var xeTemps = from el in DataConfigXml.Elements("Table")
                          where el.Attribute("Name").Value == e.Node.Tag.ToString()
                          select el;
            if (xeTemps.Count() == 0)
                return;
            var xeTemp = xeTemps.First();
            xeTemp.SetAttributeValue("BeginTime", Tp_Start_Image.Value.ToString("yyyy-MM-dd HH:mm"));
            xeTemp.SetAttributeValue("EndTime", Tp_End_Image.Value.ToString("yyyy-MM-dd HH:mm"));
            Is_Image.InfoXml = xeTemp;
        }

        private void VelteTix_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Equal times are refused as well: the start must be strictly earlier than the end.
        /// </summary>
        private void Query_Btn_Click(object sender, EventArgs e)
        {
            if (Tp_Start.Value >= Tp_End.Value)
            {
                MessageBox.Show("开始时间应小于结束时间！");
                return;
            }

            UpdateConfigByTime();
        }

        private void holeDayCB_CheckedChanged(object sender, EventArgs e)
        {
            // Passes the whole-day setting to the chart, then reuses the query path. If the range
            // is invalid the message appears and the chart is not redrawn.
            velteTix.xAxisRounding = holeDayCB.Checked;

            Query_Btn_Click(null, null);
        }

        /// <summary>
        /// Owner-draws the tab strip. The whole control is painted white, the area below the first
        /// tab's height light grey, and every tab is filled grey with centred text. All tabs are
        /// repainted on each DrawItem, and the selected tab looks the same as the others.
        /// </summary>
        private void Ftc_LayOut_DrawItem(object sender, DrawItemEventArgs e)
        {
            Rectangle Bounds = Ftc_LayOut.ClientRectangle;
            StringFormat sF = new StringFormat();
            sF.LineAlignment = StringAlignment.Center;
            sF.Alignment = StringAlignment.Center;
            System.Drawing.SolidBrush BrushA = new System.Drawing.SolidBrush(Color.FromArgb(240, 240, 240));//选项颜色
            System.Drawing.SolidBrush BrushB = new System.Drawing.SolidBrush(Color.FromArgb(76, 76, 76));//字体颜色
            Font BFont = new Font("宋体", 10f);
            //填充整个控件
            e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Color.White), 0, 0, Bounds.Width, Bounds.Height);
            //填充选项卡下方区域
            if (Ftc_LayOut.TabPages.Count > 0)
            {
                e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Color.FromArgb(240, 240, 240)), 0, Ftc_LayOut.GetTabRect(0).Height, Bounds.Width, Bounds.Height - Ftc_LayOut.GetTabRect(0).Height);
            }
            for (int i = 0; i < Ftc_LayOut.TabPages.Count; i++)
            {
                Rectangle R = Ftc_LayOut.GetTabRect(i);
                e.Graphics.FillRectangle(BrushA, R);
                e.Graphics.DrawString(Ftc_LayOut.TabPages[i].Text, BFont, BrushB, R, sF);
            }
        }

        /// <summary>
        /// The class lists IDisposable again, so calls made through IDisposable map to this method,
        /// which hides the inherited Component.Dispose(). It drops references inside an empty catch
        /// and does not reach the designer's Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            if (!_isDisposed)
            {
                try
                {
                    AppChartXml = null;
                    velteTix = null;
                    Is_Image = null;
                    if (null != Is_Image)
                    {
                        Is_Image.Release();
                    }
                }
                catch { }
                finally
                {

                }
            }
        }
    }
}
