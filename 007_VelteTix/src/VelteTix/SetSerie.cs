/*
 * A WinForms dialog edits a chart series configuration held as an XML tree and stores it as one
 * row of the ZJY_CHART table through PlotChart.DbFactory.dbOperate. The XML is either the built-in
 * template or the CONTENT loaded for a given id, and it is mirrored into a TreeView. Selecting a
 * node builds one row of editor controls per Setter child, and each value control's Tag holds the
 * XElement it edits. Save copies the control values back into those tagged elements, then inserts
 * or updates the row with the serialized XML. The add and delete menu items change the XML
 * directly and rebuild the tree.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OracleClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PlotChart;
namespace VelteTix
{
    /// <summary>
    /// The form keeps one shared XmlConfig document; the tree nodes, the editor controls and the
    /// menu items all hold references into it rather than copies, so edits anywhere land in the
    /// same XML that is saved.
    /// </summary>
    public class SetSerie : System.Windows.Forms.Form
    {
        #region 全局变量
        /// <summary>
        /// Returns "0" until a row has been loaded for a given id or a first save has assigned one.
        /// </summary>
        public string ID
        {
            get
            {
                return id;
            }
        }

        /// <summary>
        /// Default template, used when no id is given or the stored CONTENT is empty. A Note with a
        /// bracketed, semicolon-separated list becomes a drop-down, where each entry is either
        /// "Id:Name" or a bare Id. Sections that carry an Enabled attribute get an extra enable
        /// row, and a Menu='Add' element gets an add menu in the tree.
        /// </summary>
        private XElement XmlConfig =
    XElement.Parse(
@"<AppSerie Note='定制序列'>
  <Series Note='序列' ItemName='Item1' Menu='Delete'>
    <Series.Attribute Note='属性'>
      <Setter Property='Name' Value='Series^' Note='名称'/>
      <Setter Property='ChartArea' Value='Area1' Note='所在区域名称'/>
      <Setter Property='Legend' Value='Default' Note='所在图例名称/提示分组'/>
      <Setter Property='ChartType' Value='Column' Note='序列类型[Line:折线图;Spline:平滑线;StepLine:阶梯线;FastLine:快速扫描线;Column:柱子;Area:面积图;Point:散点;RangeColumn:范围柱]'/>
      <Setter Property='BorderWidth' Value='1' Note='数据点边框宽度'/>
      <Setter Property='BorderColor' Value='0,110,152' Note='数据点边框颜色'/>
      <Setter Property='Color' Value='0,110,152' Note='数据点颜色'/>
      <Setter Property='BackGradientStyle' Value='None' Note='数据点背景渐变样式[None:不应用渐变;LeftRight:左右方向;TopBottom:上下;Center:从中心向外应用;DiagonalLeft:沿对角方向从左向右应用;DiagonalRight:沿对角方向从右向左应用;HorizontalCenter:沿水平方向从中心向外应用;VerticalCenter:沿垂直方向从中心向外应用]'/>
      <Setter Property='BackSecondaryColor' Value='100,100,100' Note='辅助背景颜色'/>
      <Setter Property='ShadowColor' Value='10,10,10' Note='数据点阴影颜色'/>
      <Setter Property='ShadowOffset' Value='0' Note='数据点阴影偏离量'/>
      <Setter Property='IsValueShownAsLabel' Value='False' Note='是否使用标签显示数据点值'/>
      <Setter Property='XAxisType' Value='Primary' Note='x值轴类型[Primary:主轴;Secondary:辅轴]'/>
      <Setter Property='YAxisType' Value='Primary' Note='y值轴类型[Primary:主轴;Secondary:辅轴]'/>
      <Setter Property='XValueType' Value='DateTime' Note='x轴数据类型[Double;Single;Int32;String;DateTime]'/>
      <Setter Property='YValueType' Value='Double' Note='y轴数据类型[Double;Single;Int32;String;DateTime]'/>
    </Series.Attribute>
    <Series.Custom Note='自定义'>
      <Setter Property='DrawingStyle' Value='Default' Note='数据点绘制方式，一般为柱子和范围柱时添加[Default:默认;Emboss:修饰边框;Cylinder:圆柱]'/>
      <Setter Property='PointWidth' Value='0.6' Note='柱子和范围柱宽度占柱子可分配宽度的百分比'/>
      <Setter Property='PixelPointWidth' Value='20' Note='柱子和范围柱宽度' />
    </Series.Custom>
    <Series.Marker Enabled='False' Note='标记'>
      <Setter Property='MarkerStyle' Value='Circle' Note='标记样式[Square:正方形标记;Circle:圆形标记;Diamond:菱形标记;Triangle:三角形标记;Cross:十字形标记;Star4:五角星形标记;Star6:六角星形;Star10:十角星形标记]'/>
      <Setter Property='MarkerSize' Value='5' Note='标记大小'/>
      <Setter Property='MarkerColor' Value='255,255,255' Note='标记填充颜色'/>
      <Setter Property='MarkerBorderColor' Value='0,110,152' Note='标记边框颜色'/>
      <Setter Property='MarkerBorderWidth' Value='2' Note='标记边框宽度'/>
    </Series.Marker>
    <Series.Dalta Enabled='False' Note='震动幅度'>
      <Setter Property='DaltaValue' Value='100' Note='震动幅度'/>
      <Setter Property='AvgConst' Value='100' Note='均值常量(柱子为空)'/>
      <Setter Property='AvgFormat' Value='F0' Note='均值调整格式(柱子为空)'/>
    </Series.Dalta>
  </Series>

  <Color Note='彩色序列' ItemName='Item1'  Menu='Delete'>
    <Setter Property='seriesName' Value='Series1' Note='序列名称'/>
    <Datas Note='起始颜色数据' Menu='Add' AddType='SeriesData'>
     
    </Datas>
  </Color>
  </AppSerie>
");
        /// <summary>
        /// "0" or blank marks a configuration that has no row yet; Bt_Save_Click then inserts
        /// instead of updating.
        /// </summary>
        private string id = "0";
        /// <summary>
        /// Template for one colour entry. It is parsed anew on every add, so each entry is a
        /// separate element that can be removed on its own.
        /// </summary>
        private string XmlData =
          @"<Data Note='数据' ItemName='Item1' Menu='Delete'>
        <Setter Property='Start' Value='0' Note='起始值'/>
        <Setter Property='End' Value='50' Note='结束值'/>
        <Setter Property='Color' Value='255,0,0' Note='颜色'/>
      </Data>";
        #endregion
        #region 构造函数
        /// <summary>
        /// Starts from the built-in template with id "0", so the first save inserts a new row.
        /// </summary>
        public SetSerie()
        {
            InitializeComponent();
            BindTree();
        }
        /// <summary>
        /// A null or blank strId behaves like the parameterless constructor; otherwise the stored
        /// XML for that id replaces the template.
        /// </summary>
        public SetSerie(string strId)
        {
            InitializeComponent();
            if (strId != null && strId.Trim() != "")
            {
                id = strId;
                string strSql = "select T.CONTENT from ZJY_CHART t WHERE T.ID=:ID";
                IDataParameter[] ParmA =
                {
         new OracleParameter("ID", id)
        };
                try
                {
                    // ExecuteString's result is trimmed before the empty check, so whitespace-only
                    // content keeps the default template.
                    string content = PlotChart.DbFactory.dbOperate.ExecuteString(strSql, ParmA).Trim();
                    if (content != "")
                    {
                        // Stored content must parse as XML. A parse failure lands in the catch
                        // below just like a database error.
                        XmlConfig = XElement.Parse(content);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // With loading failed, XmlConfig still holds the default template. Disabling
                    // save stops that template from being written over the row for this id.
                    Bt_Save.Enabled = false;
                }
            }
            // Runs on both the success and the failure path, so the tree always shows whatever
            // XmlConfig holds at this point.
            BindTree();
        }
        #endregion
        #region 绑定树
        /// <summary>
        /// Rebuilds every node from XmlConfig, so expansion and selection are lost after each add
        /// or delete. BeginUpdate and EndUpdate keep the control from redrawing per node.
        /// </summary>
        private void BindTree()
        {
            Tv_Tree.BeginUpdate();
            Tv_Tree.Nodes.Clear();
            XmlNode2TreeNode(XmlConfig.Elements(), Tv_Tree.Nodes);
            Tv_Tree.EndUpdate();
        }
        /// <summary>载入文件结点
        /// <param name="ieElements">Xml结点</param>
        /// <param name="treeNode">树形结点</param>
        /// </summary>
        private void XmlNode2TreeNode(IEnumerable<System.Xml.Linq.XElement> ieElements, TreeNodeCollection treeNode)
        {
            // Recursive walk: Setter elements never become nodes and are edited through the panel
            // instead. Every other element must carry a Note attribute, or the Value read throws.
            foreach (XElement _x in ieElements)
            {
                if (_x.Name == "Setter")
                {
                    continue;
                }
                else
                {
                    TreeNode _treeNode = new TreeNode();
                    _treeNode.Text = _x.Attribute("Note").Value;
                    // The node keeps the live XElement, so AfterSelect edits the same object that
                    // is later serialized.
                    _treeNode.Tag = _x;
                    // Only Menu='Add' and Menu='Delete' on an element named Data produce a context
                    // menu. Series and Color elements have Menu='Delete' in the template but get
                    // no menu from this code.
                    if (_x.Attribute("Menu") != null)
                    {
                        if (_x.Attribute("Menu").Value=="Add")
                        {
                            ContextMenu ctmTree = new ContextMenu();
                            MenuItem miAdd = new MenuItem("添加");
                            miAdd.Click += new EventHandler(miAdd_Click);
                            ctmTree.MenuItems.Add(miAdd);
                            _treeNode.ContextMenu = ctmTree;
                        }
                        if(_x.Attribute("Menu").Value=="Delete"&&_x.Name=="Data")
                        {
                            ContextMenu ctmTree = new ContextMenu();
                            MenuItem miDel = new MenuItem("删除");
                            miDel.Click += new EventHandler(miDel_Click);
                            // The delete item carries its own element, because the clicked menu
                            // item, not the selected tree node, tells miDel_Click what to remove.
                            miDel.Tag = _x;
                            ctmTree.MenuItems.Add(miDel);
                            _treeNode.ContextMenu = ctmTree;
                        }
                    }
                    // Children are attached before the node is added to the parent collection, so
                    // the whole subtree is built before it appears.
                    if (_x.Elements().Count() > 0)
                    {
                        XmlNode2TreeNode(_x.Elements(), _treeNode.Nodes);
                    }
                    treeNode.Add(_treeNode);
                }
            }
        }
        #endregion
        #region 创建Panel
        /// <summary>
        /// Builds one Dock=Top row per Setter of the selected element into Pa_Set. Each row has a
        /// 200 px label, a 30 px spacer and a 200 px value control at x=230. The value control's
        /// Tag is the Setter it edits.
        /// </summary>
        private void CreateControl(XElement xeNote)
        {
            Common.ListItem item = new Common.ListItem();
            Panel panel = new Panel();
            // Setters are added in reverse because a later Dock=Top control is placed above
            // earlier ones; the first Setter in the XML therefore ends up topmost.
            for (int i = xeNote.Elements("Setter").Count() - 1; i >= 0; i--)
            {
                XElement xeSet = xeNote.Elements("Setter").ElementAt(i);
                panel = new Panel();
                panel.Dock = DockStyle.Top;
                panel.Height = 30;
                //属性
                Label Lb_Property = new Label();
                Lb_Property.Font = new Font(new FontFamily("宋体"), 10);
                // The label shows only the Note text before '[', so an option list such as
                // [Double;Single] stays out of the caption.
                Lb_Property.Text = xeSet.Attribute("Note").Value.Split('[')[0];
                Lb_Property.TextAlign = ContentAlignment.MiddleRight;
                Lb_Property.Width = 200;
                Lb_Property.Height = 30;
                panel.Controls.Add(Lb_Property);
                //注释
                Lb_Property = new Label();
                Lb_Property.Width = 30;
                Lb_Property.Location = new Point(200, 0);
                panel.Controls.Add(Lb_Property);
                //值
                if (xeSet.Attribute("Note").Value.IndexOf(";") == -1)
                {
                    // The check ignores case, so "TRUE" or "false" also gets the True/False
                    // drop-down. Save then writes back the item ID "True" or "False".
                    if (xeSet.Attribute("Value").Value.ToLower() == "true" || xeSet.Attribute("Value").Value.ToLower() == "false")
                    {
                        ComboBox comValue = new ComboBox();
                        comValue.DropDownStyle = ComboBoxStyle.DropDownList;
                        item = new Common.ListItem();
                        item.ID = "True";
                        item.Name = "True";
                        comValue.Items.Add(item);
                        item = new Common.ListItem();
                        item.ID = "False";
                        item.Name = "False";
                        comValue.Items.Add(item);
                        comValue.Text = xeSet.Attribute("Value").Value;
                        comValue.Width = 200;
                        comValue.Height = 25;
                        comValue.Tag = xeSet;
                        comValue.Location = new Point(230, 0);
                        panel.Controls.Add(comValue);
                    }
                    else
                    {
                        // A Note containing "颜色" marks a colour field, which gets the double-click
                        // colour picker in the else branch below.
                        if (xeSet.Attribute("Note").Value.IndexOf("颜色") == -1)
                        {
                            //字体
                            if (xeSet.Attribute("Note").Value.Trim() == "字体")
                            {
                                System.Drawing.Text.InstalledFontCollection MyFont = new System.Drawing.Text.InstalledFontCollection();
                                ComboBox comValue = new ComboBox();
                                comValue.DropDownStyle = ComboBoxStyle.DropDownList;
                                FontFamily[] myFontArr = MyFont.Families;
                                foreach (FontFamily _f in myFontArr)
                                {
                                    item = new Common.ListItem();
                                    item.ID = _f.Name;
                                    item.Name = _f.Name;
                                    comValue.Items.Add(item);
                                }
                                comValue.Text = xeSet.Attribute("Value").Value;
                                comValue.Width = 200;
                                comValue.Height = 25;
                                comValue.Tag = xeSet;
                                comValue.Location = new Point(230, 0);
                                panel.Controls.Add(comValue);
                            }
                            else
                            {
                                TextBox textBox = new TextBox();
                                textBox.Font = new Font(new FontFamily("宋体"), 10);
                                textBox.Text = xeSet.Attribute("Value").Value;
                                textBox.TextAlign = HorizontalAlignment.Left;
                                textBox.Width = 200;
                                textBox.Height = 25;
                                textBox.Tag = xeSet;
                                textBox.Location = new Point(230, 0);
                                panel.Controls.Add(textBox);
                            }
                        }
                        else
                        {
                            TextBox textBox = new TextBox();
                            textBox.Font = new Font(new FontFamily("宋体"), 10);
                            textBox.Text = xeSet.Attribute("Value").Value;
                            textBox.TextAlign = HorizontalAlignment.Left;
                            textBox.Width = 200;
                            textBox.Height = 25;
                            textBox.Tag = xeSet;
                            // Double-clicking opens Click_SelectColor, which rewrites the text as
                            // "R,G,B".
                            textBox.MouseDoubleClick += new MouseEventHandler(Click_SelectColor);
                            textBox.Location = new Point(230, 0);
                            panel.Controls.Add(textBox);
                        }
                    }
                }
                else //具体选项
                {
                    // Takes the text between the first '[' and the next ']' and splits it on ';'.
                    // For example, the XValueType Note yields Double, Single, Int32, String and
                    // DateTime.
                    string[] strSel = xeSet.Attribute("Note").Value.Split('[')[1].Split(']')[0].Split(';');
                    string select = "";
                    ComboBox comValue = new ComboBox();
                    comValue.DropDownStyle = ComboBoxStyle.DropDownList;
                    foreach (string _s in strSel)
                    {
                        // "Id:Name" splits into a stored ID and a display Name, while a bare entry
                        // uses itself for both. Save writes the ID back, not the Name.
                        string[] myItem = _s.Split(':');
                        item = new Common.ListItem();
                        if (myItem.Length == 1)
                        {
                            item.ID = myItem[0];
                            item.Name = myItem[0];
                            comValue.Items.Add(item);
                        }
                        else
                        {
                            item.ID = myItem[0];
                            item.Name = myItem[1];
                            comValue.Items.Add(item);
                        }
                        // When no entry's ID equals the stored Value, select stays empty and
                        // nothing matches in the list.
                        if (xeSet.Attribute("Value").Value == item.ID)
                        {
                            select = item.Name;
                        }
                    }
                    comValue.Text = select;
                    comValue.Width = 200;
                    comValue.Height = 25;
                    comValue.Tag = xeSet;
                    comValue.Location = new Point(230, 0);
                    panel.Controls.Add(comValue);
                }
                Pa_Set.Controls.Add(panel);
            }
            // A section with an Enabled attribute gets one more row. It is added last, so it sits
            // above all Setter rows.
            if (xeNote.Attribute("Enabled") != null)
            {
                panel = new Panel();
                panel.Dock = DockStyle.Top;
                panel.Height = 30;
                //属性
                Label Lb_Property = new Label();
                Lb_Property.Font = new Font(new FontFamily("宋体"), 10);
                Lb_Property.Text = "是否启用";
                Lb_Property.TextAlign = ContentAlignment.MiddleRight;
                Lb_Property.Width = 200;
                Lb_Property.Height = 30;
                panel.Controls.Add(Lb_Property);
                //注释
                Lb_Property = new Label();
                Lb_Property.Location = new Point(200, 0);
                Lb_Property.Width = 30;
                panel.Controls.Add(Lb_Property);
                ComboBox comValue = new ComboBox();
                comValue.DropDownStyle = ComboBoxStyle.DropDownList;
                item = new Common.ListItem();
                item.ID = "True";
                item.Name = "True";
                comValue.Items.Add(item);
                item = new Common.ListItem();
                item.ID = "False";
                item.Name = "False";
                comValue.Items.Add(item);
                comValue.Text = xeNote.Attribute("Enabled").Value;
                // Here the Tag is the section element itself, not a Setter; Bt_Save_Click uses
                // that to write the Enabled attribute instead of Value.
                comValue.Tag = xeNote;
                comValue.Height = 25;
                comValue.Width = 200;
                comValue.Location = new Point(230, 0);
                panel.Controls.Add(comValue);
                Pa_Set.Controls.Add(panel);
            }
        }
        /// <summary>
        /// 添加颜色
        /// </summary>
        private void miAdd_Click(object sender, EventArgs e)
        {
            // Always appends to Color/Datas, whichever node's add menu was clicked. This assumes
            // the loaded XML still has that path.
            XmlConfig.Element("Color").Element("Datas").Add(XElement.Parse(XmlData));
            BindTree();
        }
        /// <summary>
        /// 删除颜色
        /// </summary>
        private void miDel_Click(object sender, EventArgs e)
        {
            // This removes the element of the clicked node from XmlConfig, then the
            // tree is rebuilt from the changed XML.
            XElement xe = ((MenuItem)sender).Tag as XElement;

            xe.Remove();
            BindTree();
        }
        #endregion
        #region Xml树,节点选择事件
        /// <summary>
        /// The controls are rebuilt for the new node without writing the old ones back, so edits
        /// not saved before switching nodes are dropped.
        /// </summary>
        private void Tv_Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            XElement xeValue = e.Node.Tag as XElement;
            Pa_Set.Controls.Clear();
            CreateControl(xeValue);
        }
        #endregion
        #region 选择颜色
        /// <summary>
        /// 选择颜色
        /// </summary>
        private void Click_SelectColor(object sender, MouseEventArgs e)
        {
            // Sender is the colour text box wired in CreateControl.
            TextBox tb = sender as TextBox;
            Color color = Color.Red;
            try
            {
                // If the current text cannot be parsed, the dialog starts from red.
                color = ChartUtil.DrawChart.FamtStringColor(tb.Text);
            }
            catch
            {

            }
            ColorDialog cld = new ColorDialog();
            cld.Color = color;
            cld.ShowDialog();
            // The text is written even when the dialog is cancelled; cld.Color then keeps its
            // starting colour, so unparseable text becomes "255,0,0".
            tb.Text = cld.Color.R + "," + cld.Color.G + "," + cld.Color.B;
        }
        #endregion
        /// <summary>
        /// 保存
        /// </summary>
        private void Bt_Save_Click(object sender, EventArgs e)
        {
            #region set值
            // Walks exactly two levels, the row panels and then their children, matching the
            // layout built by CreateControl. Only the node shown now is written back.
            foreach (Control _o in Pa_Set.Controls)
            {
                foreach (Control _c in _o.Controls)
                {
                    // Labels have no Tag and are skipped; every tagged control refers to an
                    // XElement of XmlConfig.
                    if (_c.Tag != null)
                    {
                        XElement xeSet = _c.Tag as XElement;
                        if (_c.GetType() == typeof(TextBox))
                        {
                            TextBox txtSet = _c as TextBox;
                            xeSet.Attribute("Value").Value = _c.Text;
                        }
                        else if (_c.GetType() == typeof(ComboBox))
                        {
                            ComboBox comSet = _c as ComboBox;
                            Common.ListItem item = comSet.SelectedItem as Common.ListItem;
                            // A combo with nothing selected leaves the XML value unchanged.
                            if (item == null) continue;
                            // A Setter's Value or the section's Enabled attribute is picked by
                            // element name; see the Tag set for the enable row.
                            if (xeSet.Name.ToString() == "Setter")
                            {
                                xeSet.Attribute("Value").Value = item.ID;
                            }
                            else
                            {
                                xeSet.Attribute("Enabled").Value = item.ID;
                            }
                        }
                    }
                }
            }
            #endregion
            #region 保存
            // "0" from the constructors, or blank, means no row exists yet.
            if (id == "0" || id.Trim() == "")
            {
                // id is assigned before the insert, so later saves on this form take the update
                // branch.
                id = PlotChart.DbFactory.dbOperate.GetNextId("ZJY_CHART", "ID").ToString();
                string strSql =
                    "INSERT INTO ZJY_CHART(ID,TYPE,FLAG,CONTENT) VALUES(" + id + ",'序列配置','series',:XMLPARA)";
                IDataParameter[] ParmA =
                {
         new OracleParameter("XMLPARA", XmlConfig.ToString(SaveOptions.DisableFormatting))
        };
                try
                {
                    PlotChart.DbFactory.dbOperate.ExecuteNonQuery(strSql, ParmA);
                    MessageBox.Show("保存成功");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                // Overwrites the whole CONTENT with the current XmlConfig. TYPE and FLAG are kept
                // from the insert.
                string strSql = "UPDATE ZJY_CHART SET CONTENT = :XMLPARA WHERE ID=:ID";
                IDataParameter[] ParmA =
                {
         new OracleParameter("XMLPARA", XmlConfig.ToString(SaveOptions.DisableFormatting)),
         new OracleParameter("ID", id)
        };
                try
                {
                    PlotChart.DbFactory.dbOperate.ExecuteNonQuery(strSql, ParmA);
                    MessageBox.Show("保存成功");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            #endregion
        }
        private void Bt_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region 窗体设计器生成的代码
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks a button bar at the bottom, the tree on the left and Pa_Set filling the rest.
        /// Pa_Set is added to Controls first so that it gets only the space the other two docked
        /// panels leave.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.Bt_Close = new System.Windows.Forms.Button();
            this.Bt_Save = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Tv_Tree = new System.Windows.Forms.TreeView();
            this.Pa_Set = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Bt_Close);
            this.panel1.Controls.Add(this.Bt_Save);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 522);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 44);
            this.panel1.TabIndex = 0;
            // 
            // Bt_Close
            // 
            this.Bt_Close.Location = new System.Drawing.Point(431, 13);
            this.Bt_Close.Name = "Bt_Close";
            this.Bt_Close.Size = new System.Drawing.Size(75, 23);
            this.Bt_Close.TabIndex = 1;
            this.Bt_Close.Text = "关闭";
            this.Bt_Close.UseVisualStyleBackColor = true;
            this.Bt_Close.Click += new System.EventHandler(this.Bt_Close_Click);
            // 
            // Bt_Save
            // 
            this.Bt_Save.Location = new System.Drawing.Point(271, 13);
            this.Bt_Save.Name = "Bt_Save";
            this.Bt_Save.Size = new System.Drawing.Size(75, 23);
            this.Bt_Save.TabIndex = 0;
            this.Bt_Save.Text = "保存";
            this.Bt_Save.UseVisualStyleBackColor = true;
            this.Bt_Save.Click += new System.EventHandler(this.Bt_Save_Click);
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.Tv_Tree);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(204, 522);
            this.panel2.TabIndex = 1;
            // 
            // Tv_Tree
            // 
            this.Tv_Tree.BackColor = System.Drawing.Color.White;
            this.Tv_Tree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Tv_Tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tv_Tree.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Tv_Tree.Location = new System.Drawing.Point(0, 0);
            this.Tv_Tree.Name = "Tv_Tree";
            this.Tv_Tree.Size = new System.Drawing.Size(204, 522);
            this.Tv_Tree.TabIndex = 19;
            this.Tv_Tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Tv_Tree_AfterSelect);
            // 
            // Pa_Set
            // 
            this.Pa_Set.AutoScroll = true;
            this.Pa_Set.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Pa_Set.Location = new System.Drawing.Point(204, 0);
            this.Pa_Set.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            this.Pa_Set.Name = "Pa_Set";
            this.Pa_Set.Size = new System.Drawing.Size(588, 522);
            this.Pa_Set.TabIndex = 2;
            // 
            // SetSerie
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.Pa_Set);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetSerie";
            this.Text = "序列设置";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button Bt_Close;
        private System.Windows.Forms.Button Bt_Save;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// Holds the row panels for the selected node; it is cleared on each selection, and
        /// Bt_Save_Click reads values from it.
        /// </summary>
        private System.Windows.Forms.Panel Pa_Set;
        private System.Windows.Forms.TreeView Tv_Tree;
        #endregion
    }
}
