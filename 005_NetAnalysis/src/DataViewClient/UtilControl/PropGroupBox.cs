/*
 * Builds an editable property panel inside a WPF GroupBox from an XElement. AutoCreate stores the
 * element in Tag and walks its subtree. Each visible leaf node's Note and Value attributes become
 * a label on the left and an editor on the right: an editable ComboBox, a font or color picker, or
 * a TextBox. Each editor keeps its XElement in Tag. An element marked Operation="Add" instead
 * becomes a PropGroupBoxExpander attachment in the bottom row. Focus on an editor or attachment
 * raises ControlFocusEvent with the node's Note, SetXmlValue hands the editor panel and every
 * attachment back to write values into the XML, and the delete mark removes the element from its
 * tree and raises DeleteCurrentNodeEvent.
 */
using NetAnalysis.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Linq;
namespace DataViewClient.UtilControl
{
    /// <summary>
    /// 实现由GroupBox控件套勾选控件，非勾选控件的功能
    /// </summary>
    public class PropGroupBox : PropBase, IDisposable, ISetValueToXml
    {
        #region 控件

        /// <summary>
        /// 控件的基本界面容器，所有的控件都添加到这个GroupBox控件上
        /// </summary>
        private GroupBox m_groupBox;
        /// <summary>
        /// 左边的面板，只有非可选的GroupBox才使用
        /// </summary>
        private StackPanel m_spLeft;
        /// <summary>
        /// 右边的面板
        /// </summary>
        private StackPanel m_spRight;
        /// <summary>
        /// 基本的Grid
        /// </summary>
        private Grid m_baseGrid;
        /// <summary>
        /// GroupBoxExpander的容器面板，用于摆放GroupBoxExpander，Operation为Add时使用
        /// </summary>
        private StackPanel m_pgbeSP;
        /// <summary>
        /// 附件集
        /// </summary>
        private List<PropGroupBoxExpander> m_pgbeList = new List<PropGroupBoxExpander>();
        #endregion

        #region 构造
        /// <summary>
        /// Grid layout: row 0 (20 px) holds the delete mark in column 1, row 1 holds the label
        /// panel in column 0 and the editor panel in column 1, and row 2 is filled later with
        /// attachments. Children are added in a fixed order (left grid, right grid, delete mark,
        /// splitter), and SetXmlValue relies on that order.
        /// </summary>
        public PropGroupBox()
        {
            m_groupBox = new GroupBox();
            m_groupBox.Margin = new Thickness(0, 5, 0, 0);
            //
            m_baseGrid = new Grid();
            RowDefinition rd_f = new RowDefinition();//头行
            rd_f.Height = new GridLength(20);
            m_baseGrid.RowDefinitions.Add(rd_f);
            m_baseGrid.RowDefinitions.Add(new RowDefinition());//控件行(大部分控件所在行)
            //增加附件区
            m_baseGrid.RowDefinitions.Add(new RowDefinition());//附件行
            m_baseGrid.ColumnDefinitions.Add(new ColumnDefinition());
            m_baseGrid.ColumnDefinitions.Add(new ColumnDefinition());
            //左边
            Grid grdL = new Grid();
            Grid.SetRow(grdL, 1);
            m_spLeft = new StackPanel();
            grdL.Children.Add(m_spLeft);
            //右边
            Grid grdR = new Grid();
            Grid.SetRow(grdR, 1);
            Grid.SetColumn(grdR, 1);
            m_spRight = new StackPanel();
            grdR.Children.Add(m_spRight);

            TextBlock tbDa = new TextBlock();
            tbDa.Text = "×";
            // Turns the delete mark red while the mouse moves over it.
            tbDa.MouseMove += new MouseEventHandler((object sender, MouseEventArgs ea) => { tbDa.Foreground = new SolidColorBrush(Colors.Red); });
            tbDa.Width = tbDa.Height = 20;
            tbDa.HorizontalAlignment = HorizontalAlignment.Right;
            tbDa.ToolTip = "Delete";

            tbDa.MouseDown += new MouseButtonEventHandler(tb_MouseDown);
            Grid.SetColumn(tbDa, 1);
            m_baseGrid.Children.Add(grdL);
            m_baseGrid.Children.Add(grdR);
            m_baseGrid.Children.Add(tbDa);
            // A 1-pixel splitter on the left edge of column 1 in row 1 lets the user drag the
            // boundary between labels and editors.
            GridSplitter gs = new GridSplitter();
            gs.Width = 1;
            LinearGradientBrush lgb = new LinearGradientBrush();
            lgb.StartPoint = new Point(0.5, 0.0f);
            lgb.EndPoint = new Point(0.5, 1.0f);
            lgb.GradientStops.Add(new GradientStop(Colors.White, 0));
            lgb.GradientStops.Add(new GradientStop(Colors.Gray, 0.5));
            lgb.GradientStops.Add(new GradientStop(Colors.White, 1.0));
            gs.Background = lgb;
            Grid.SetColumn(gs, 1);
            Grid.SetRow(gs, 1);
            gs.HorizontalAlignment = HorizontalAlignment.Left;
            gs.FocusVisualStyle = null;
            m_baseGrid.Children.Add(gs);
            m_groupBox.Content = m_baseGrid;
        }

        /// <summary>
        /// After OK, acts only if DeleteCurrentNodeEvent has a subscriber. The bound XElement is
        /// first detached from its parent XML tree, and then the GroupBox is handed to the
        /// subscriber so it can be removed from the UI. With no subscriber, neither the XML nor the
        /// UI changes.
        /// </summary>
        private void tb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (MessageBoxResult.OK == MessageBox.Show("Delete?", "Info", MessageBoxButton.OKCancel))
            {
                if (null != DeleteCurrentNodeEvent)
                {
                    if (null != Tag)
                    {
                        ((System.Xml.Linq.XElement)Tag).Remove();
                    }
                    DeleteCurrentNodeEvent(m_groupBox);//删除元素控件
                }
            }
        }
        #endregion

        #region 事件
        public delegate void ControlFocusDel(string note);
        /// <summary>
        /// Groupbox的控件集获得焦点
        /// </summary>
        public event ControlFocusDel ControlFocusEvent;

        public delegate void DeleteCurrentNode(GroupBox groupBox);
        /// <summary>
        /// 删除当前节点的事件
        /// </summary>
        public event DeleteCurrentNode DeleteCurrentNodeEvent;
        #endregion

        #region 属性
        /// <summary>
        /// Root element to place in a parent container; the grid, panels and attachments all live
        /// inside it.
        /// </summary>
        public GroupBox Control
        {
            get { return m_groupBox; }
        }

        /// <summary>
        /// GroupBox的内容区域，包括左边面板，右边面板
        /// </summary>
        public Grid Content
        {
            // The cast holds because the constructor sets the content to m_baseGrid; this throws
            // after Dispose has nulled m_groupBox.
            get { return (Grid)m_groupBox.Content; }
        }
        /// <summary>
        /// 标签
        /// </summary>
        public object Tag
        {
            get { return m_groupBox.Tag; }
            set { m_groupBox.Tag = value; }
        }
        /// <summary>
        /// GroupBox的标题
        /// </summary>
        public string Header
        {
            get { return (string)m_groupBox.Header; }
            set { m_groupBox.Header = value; }
        }
        #endregion

        #region Function
        /// <summary>
        /// 根据节点信息自动创建控件，并绑定数据
        /// </summary>
        /// <param name="xel">元素节点</param>
        /// <param name="header">标题</param>
        public void AutoCreate(ref XElement xel, string header)
        {
            // Tag keeps the element so that the delete mark can later remove it from its XML tree.
            Tag = xel;
            Header = header;
            //
            CreateControlsByXml(ref xel);
        }



        /// <summary>
        /// 实际当前节点的所有子节点的控件
        /// </summary>
        /// <param name="xel"></param>
        private void CreateControlsByXml(ref XElement xel)
        {
            // An element carrying Enabled gets its own row, built from its Note and Enabled
            // attribute. Its children are still processed below unless it is also an Add element
            // with children.
            if (null != xel && XmlCommon.HasAttribute(xel, "Enabled"))
            {
                CreateChildren(ref xel, true);
            }
            // Operation="Add" with at least one child becomes a single attachment built from the
            // first child only. The method then returns, so that element's children get no rows
            // here. The attachment panel is created once, in row 2 across both columns, and is
            // shared by later attachments of this box.
            if (null != xel && XmlCommon.HasAttribute(xel, "Operation"))
            {
                if (xel.Attribute("Operation").Value.ToString().Equals("Add"))
                {
                    if (xel.HasElements)
                    {
                        if (null == m_pgbeSP)
                        {
                            m_pgbeSP = new StackPanel();
                            Grid.SetRow(m_pgbeSP, 2);
                            Grid.SetColumnSpan(m_pgbeSP, 2);
                            m_baseGrid.Children.Add(m_pgbeSP);
                        }

                        PropGroupBoxExpander pgbe = new PropGroupBoxExpander();
                        //弹出点击事件
                        pgbe.ControlFocusEvent += new PropGroupBoxExpander.ControlFocusDel(GotFocus);
                        // Passes the first child as XML text, the Add element, the child's Note as
                        // the title, and "Attachment". The first child must have a Note attribute,
                        // or reading its Value throws out of creation.
                        pgbe.AutoCreate(xel.Elements().ElementAt(0).ToString(), ref xel, xel.Elements().ElementAt(0).Attribute("Note").Value.ToString(), "Attachment");

                        m_pgbeSP.Children.Add(pgbe.Control);
                        m_pgbeList.Add(pgbe);
                        return;
                    }
                }
            }
            //
            bool b = true;
            int cindex = 0;
            // Walks children by index. An element with children recurses and adds its rows to the
            // same two panels, so nested XML appears flattened in document order, while a leaf
            // becomes one label/editor row.
            while (b)
            {
                if (null != xel && xel.Elements().Count() > 0 && xel.Elements().Count() > cindex)
                {
                    XElement cxl = xel.Elements().ElementAt(cindex);
                    if (cxl.HasElements)
                    {
                        CreateControlsByXml(ref cxl);
                        cindex++;
                    }
                    else
                    {
                        CreateChildren(ref cxl);
                        cindex++;
                    }
                }
                else
                {
                    b = false;
                }
            }
        }

        /// <summary>
        /// 设置当前节点的值，与当前节点的子节点无关
        /// </summary>
        public void SetXmlValue()
        {
            try
            {
                //1、保存控件的选择状态
                StackPanel sp = (StackPanel)((Grid)((Grid)m_groupBox.Content).Children[1]).Children[0];
                // Children[1] is the right grid (added second in the constructor), and its first
                // child is m_spRight, so the editor panel goes to BaseSetXmlValue. Any exception,
                // including one from a changed layout, is swallowed and also skips the
                // attachments.
                BaseSetXmlValue(sp);

                //2、设置DataGroupBoxExpander
                foreach (PropGroupBoxExpander pdgbe in m_pgbeList)
                {
                    // Each attachment writes its own values after the editors.
                    pdgbe.SetXmlValue();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 为当前节点创建一个或者2个控件
        /// </summary>
        /// <param name="cxl">当前节点</param>
        /// <param name="hasEnabled">勾选？</param>
        private void CreateChildren(ref XElement cxl, bool hasEnabled = false)
        {
            try
            {
                // A missing IsHidde attribute throws inside this inner try and counts as not
                // hidden. Only the text "true", in any case, hides the node.
                bool IsHidde = false;
                try
                {
                    IsHidde = cxl.Attribute("IsHidde").Value.ToLower().Equals("true");
                }
                catch (Exception) { }
                if (!IsHidde)
                {
                    // Note is required: without it, the outer catch drops the node and no row is
                    // added.
                    string note = cxl.Attribute("Note").Value;
                    if (null != m_spLeft && null != m_spRight)
                    {
                        TextBlock tbL = new TextBlock();
                        Control eleC = null;
                        // The greedy pattern removes everything from the first '[' to the last ']'
                        // to form the label, and the bracket text, split on ';', gives
                        // 'key:display' options. Example: Note "Line width[1:Thin;2:Thick]" gives
                        // the label "Line width" and the options "1:Thin" and "2:Thick". Without
                        // brackets the match is empty, so lineSS is one empty string.
                        tbL.Text = Regex.Replace(note, @"\[{1}[\s\S]*\]{1}", "");
                        string[] lineSS = Regex.Match(note, @"\[{1}[\s\S]*\]{1}").Value.Replace("[", "").Replace("]", "").Split(';');
                        // For Enabled nodes the options always go into a ComboBox, and the
                        // selection is matched by key against the Enabled attribute. An option
                        // without ':' throws, and the outer catch then leaves the node without a
                        // row.
                        if (hasEnabled)
                        {
                            ComboBox lstAbove = new ComboBox();
                            lstAbove.IsEditable = true;
                            bool isHaved1 = false;
                            for (int n = 0; n < lineSS.Length; n++)
                            {
                                lstAbove.Items.Add(lineSS[n].Split(':')[1]);
                                if (cxl.Attribute("Enabled").Value.ToString().Equals(lineSS[n].Split(':')[0]))
                                {
                                    lstAbove.Text = lineSS[n].Split(':')[1];
                                    isHaved1 = true;
                                }
                            }
                            // No option key matched, so the editable box shows the raw Value
                            // attribute instead.
                            if (!isHaved1)
                            {
                                lstAbove.Text = cxl.Attribute("Value").Value.ToString();
                            }
                            eleC = lstAbove;
                        }
                        else
                        {
                            // Two or more options give an editable ComboBox matched against Value;
                            // with Value "2" in the example above, "Thick" is shown. A single
                            // option falls through to the plain editors.
                            if (null != lineSS && lineSS.Length > 1)
                            {
                                ComboBox lstAbove = new ComboBox();
                                lstAbove.IsEditable = true;
                                bool isHaved1 = false;
                                for (int n = 0; n < lineSS.Length; n++)
                                {
                                    lstAbove.Items.Add(lineSS[n].Split(':')[1]);
                                    if (cxl.Attribute("Value").Value.ToString().Equals(lineSS[n].Split(':')[0]))
                                    {
                                        lstAbove.Text = lineSS[n].Split(':')[1];
                                        isHaved1 = true;
                                    }
                                }
                                if (!isHaved1)
                                {
                                    lstAbove.Text = cxl.Attribute("Value").Value.ToString();
                                }
                                eleC = lstAbove;
                            }
                            else
                            {
                                // && binds before ||. A label whose first occurrence of 字体 sits at
                                // its very end, or any label containing "font" in any case, gets a
                                // ComboBox of CommonDatas.m_sysFonts.
                                if (tbL.Text.Contains("字体") && tbL.Text.IndexOf("字体") == tbL.Text.Length - 2 ||
                                    tbL.Text.ToLower().Contains("font"))
                                {
                                    eleC = new ComboBox()
                                    {
                                        ItemsSource = CommonDatas.m_sysFonts,
                                        Text = cxl.Attribute("Value").Value.ToString()
                                    };
                                }
                                else if (tbL.Text.Contains("颜色") || tbL.Text.ToLower().Contains("color"))
                                {
                                    // Labels containing 颜色 or "color" get a ColorComboBox; any
                                    // other label gets a TextBox showing Value.
                                    eleC = new WpfControlLibrary.ColorComboBox()
                                    {
                                        Text = cxl.Attribute("Value").Value.ToString()
                                    };
                                }
                                else
                                {
                                    eleC = new TextBox()
                                    {
                                        Text = cxl.Attribute("Value").Value.ToString()
                                    };
                                }
                            }
                        }
                        if (null != eleC)
                        {
                            tbL.VerticalAlignment = VerticalAlignment.Center;
                            tbL.FontSize = 13;
                            //
                            Grid g = new Grid();
                            // The label grid and the editor share a height of 25 and are appended
                            // in the same order, so row n of m_spLeft lines up with row n of
                            // m_spRight.
                            eleC.Height = g.Height = 25;
                            g.Margin = new Thickness(3, 2, 4, 2);
                            g.Children.Add(tbL);
                            eleC.Margin = new Thickness(5, 2, 2, 2);
                            // Tag links the editor to its node; elementC_GotFocus reads the Note
                            // from it.
                            eleC.Tag = cxl;
                            eleC.GotFocus += new RoutedEventHandler(elementC_GotFocus);
                            m_spLeft.Children.Add(g);
                            m_spRight.Children.Add(eleC);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 当前节点的控件获得焦点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void elementC_GotFocus(object sender, RoutedEventArgs e)
        {
            Control control = sender as Control;
            if (null != control)
            {
                if (null != control.Tag)
                {
                    // Reports the node's full Note, bracketed options included.
                    GotFocus(((XElement)control.Tag).Attribute("Note").Value);
                }
            }
        }

        /// <summary>
        /// Shared by the editors and the attachments to forward a note to ControlFocusEvent
        /// subscribers.
        /// </summary>
        private void GotFocus(string note)
        {
            if (null != ControlFocusEvent)
            {
                this.ControlFocusEvent(note);
            }
        }

        /// <summary>
        /// Clears the grid, disposes each attachment, and drops the GroupBox and the focus
        /// subscribers. Control, Content, Tag and Header throw afterwards because they read
        /// m_groupBox.
        /// </summary>
        public void Dispose()
        {
            while (Content.Children.Count > 0)
                Content.Children.RemoveAt(0);
            while (m_pgbeList.Count > 0)
            {
                m_pgbeList[0].Dispose();
                m_pgbeList[0] = null;
                m_pgbeList.RemoveAt(0);
            }
            m_groupBox = null;
            this.ControlFocusEvent = null;
        }
        #endregion
    }
}
