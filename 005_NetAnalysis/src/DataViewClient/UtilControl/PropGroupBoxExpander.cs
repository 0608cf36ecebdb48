/*
 * Manages a collapsible list of repeated property groups backed by one XML element, showing each
 * child element as a PropGroupBox stacked under an add button. AutoCreate must run first, because
 * it stores the template XML text, header, tag and target element that the add button relies on.
 * Clicking '+' parses a fresh copy of the template, numbers it after the existing groups, prefills
 * some properties, builds its group and appends it to the target element. Groups report focus and
 * deletion back here, and SetXmlValue and Dispose fan out over every tracked group.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

namespace DataViewClient.UtilControl
{
    /// <summary>
    /// 集合属性表达式
    /// </summary>
    public class PropGroupBoxExpander : IDisposable, ISetValueToXml
    {
        /// <summary>
        /// Content is a two-row grid: the 20-unit row holds the add button, the second row the
        /// StackPanel of group controls.
        /// </summary>
        private Expander m_expander =null; 

        #region 事件声明

        public delegate void ControlFocusDel(string note);  

        public event ControlFocusDel ControlFocusEvent;

        #endregion

        /// <summary>
        /// Template text is parsed anew on each add, so every new group gets an independent
        /// element.
        /// </summary>
        public string XElementModel { get; set; }
        /// <summary>
        /// 控件绑定对象
        /// </summary>
        private List<PropGroupBox> m_pgbList = new List<PropGroupBox>();

        public object Tag {
	      get { return m_expander.Tag; }
	      set {  m_expander.Tag=value;}
         }
        /// <summary>
        /// Header doubles as the numbering prefix for added groups.
        /// </summary>
        public string Header
        {
            get { return (string)m_expander.Header; }
            set { m_expander.Header = value; }
        }

        public PropGroupBoxExpander()
        {
            m_expander = new Expander();
            m_expander.Foreground = new SolidColorBrush(Color.FromArgb(255,60,60,60));
            Grid peGrid = new Grid();
            peGrid.Margin = new Thickness(5, 2, 5, 2);
            RowDefinition rowd = new RowDefinition();
            rowd.Height = new GridLength(20);
            peGrid.RowDefinitions.Add(rowd);
            peGrid.RowDefinitions.Add(new RowDefinition());
            Button btnAddNew = new Button();
            btnAddNew.Content = "+";
            btnAddNew.FontSize = 10;
            btnAddNew.ToolTip = "Add";
            btnAddNew.Click += new RoutedEventHandler(ItemAdd_Click);
            peGrid.Children.Add(btnAddNew);
            StackPanel contentGrid1 = new StackPanel();
            Grid.SetRow(contentGrid1, 1);
            peGrid.Children.Add(contentGrid1);
            m_expander.Content = peGrid;
        }


        public Expander Control {
            get {
                return m_expander;
            }
        }
        /// <summary>
        /// Children[1] is the StackPanel placed in row 1 by the constructor; the button is
        /// Children[0].
        /// </summary>
        private StackPanel Content
        {
            get
            {
                return (StackPanel)((Grid)m_expander.Content).Children[1];
            }
        }

        public void SetExpand()
        {
            if (null == m_expander)
                return;
            m_expander.IsExpanded = true;
        }

        /// <summary>
        /// Does nothing without a template; otherwise m_Xml must already be set or the final Add
        /// throws after the group is already shown.
        /// </summary>
        private void ItemAdd_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(XElementModel))
                return;
            XElement xel = XElement.Parse(XElementModel.ToString());
            // Used when no groups exist: Last() throws on the empty list and the catch keeps Count
            // + 1, which is 1.
            int newNumber = Content.Children.Count + 1;
            try
            {
                List<int> listNum = new List<int>();
                int i = 1;
                // Each group's number is its Note with every occurrence of Header removed, parsed
                // as int; a Note that won't parse contributes its 1-based position. Example:
                // Header 'Series', Notes 'Series1' and 'Series3' give {1,3}, so the new group
                // becomes 'Series4'.
                foreach (GroupBox gb in Content.Children)
                {
                    try
                    {
                        string header = ((XElement)gb.Tag).Attribute("Note").Value;
                        listNum.Add(int.Parse(header.Replace(Header, "")));
                    }
                    catch (Exception err)
                    {
                        listNum.Add(i);
                    }
                    i++;
                }
                listNum.Sort();
                newNumber = listNum.Last() + 1;
            }
            catch (Exception err)
            {
                
            }
            xel.Attribute("Note").Value = Header + newNumber;
            // Color groups keep template values; others copy the new Note into Text and content
            // and take areaName from the Name property of the sibling ChartArea.Attribute element,
            // each step guarded so one missing piece skips only itself.
            if (!Header.Equals("颜色") && !Header.ToLower().Equals("color"))
            {
                try
                {
                    FindChildByPropertyName(xel, "Text").Attribute("Value").Value = xel.Attribute("Note").Value;
                }
                catch
                {

                }
                try
                {
                    FindChildByPropertyName(xel, "content").Attribute("Value").Value = xel.Attribute("Note").Value;
                }
                catch
                {

                }
                try
                {
                    FindChildByPropertyName(xel, "areaName").Attribute("Value").Value = FindChildByPropertyName(m_Xml.Parent.Element("ChartArea.Attribute"), "Name").Attribute("Value").Value;
                }
                catch (Exception err)
                {
                    
                }
            }
            // The group is built first; XElement.Add attaches this parentless instance itself, so
            // the group's edits land in m_Xml.
            CreateChild(ref xel, xel.Attribute("Note").Value);
            m_Xml.Add(xel);
        }

        /// <summary>
        /// Returns the first child whose Property equals name, or null; a child lacking Property
        /// throws, which the callers catch.
        /// </summary>
        private XElement FindChildByPropertyName(XElement pxel,string name)
        {
            XElement xel = null;
            for (int j = 0; j < pxel.Elements().Count(); j++)
            {
                if (pxel.Elements().ElementAt(j).Attribute("Property").Value.Equals(name))
                {
                    xel = pxel.Elements().ElementAt(j);
                    break;
                }
            }
            return xel;
        }
        /// <summary>
        /// Target element whose children are the groups; new groups are appended here and its
        /// parent is searched for chart-area data.
        /// </summary>
        public XElement m_Xml = null;
        /// <summary>
        /// 自动创建属性面板控件，即根据配置文件的配置信息创建属性行显示数据
        /// </summary>
        public void AutoCreate(string templeteXml, ref XElement xml, string header ,object tag)
        {
            // Template and target are stored before building because the add handler reads both.
            XElementModel = templeteXml;
            Tag = tag;
            Header = header;
            m_Xml = xml;
            CreateChildren(ref xml);
        }

        /// <summary>
        /// 根据属性值类型配置控件对应的属性值
        /// </summary>
        public void SetXmlValue()
        {
            // Writing back is delegated to each group in display order.
            foreach (PropGroupBox item in m_pgbList)
            {
                item.SetXmlValue();
            }
        }

        /// <summary>
        /// 根据配置文件创建解析列表控件
        /// </summary>
        /// <param name="xel">配置对象</param>
        private void CreateChildren(ref XElement xel)
        {
            // Each child element becomes one group titled by its Note; a child without Note throws
            // and stops the loop.
            for (int i = 0; i < xel.Elements().Count(); i++)
            {
                XElement cxl = xel.Elements().ElementAt(i);
                CreateChild(ref cxl,cxl.Attribute("Note").Value);
            }
        }
        /// <summary>
        /// Shared by initial load and add: hooks delete and focus, then appends the control to the
        /// panel and the wrapper to m_pgbList in the same order.
        /// </summary>
        private void CreateChild(ref XElement  xel,string header)
        {
            PropGroupBox pgb = new PropGroupBox();
            pgb.AutoCreate(ref xel, header);
            pgb.DeleteCurrentNodeEvent += new PropGroupBox.DeleteCurrentNode(pgb_DeleteCurrentNodeEvent);
            pgb.ControlFocusEvent += new PropGroupBox.ControlFocusDel(pgb_ControlFocusEvent);
            pgb.Control.Foreground = new SolidColorBrush(Color.FromArgb(255, 60,60,60));
            pgb.Control.FontFamily = new System.Windows.Media.FontFamily("Arial");
            Content.Children.Add(pgb.Control);
            m_pgbList.Add(pgb);
        }

        void pgb_ControlFocusEvent(string note)
        {
            if (null == ControlFocusEvent)
                return;
            ControlFocusEvent(note);
        }

        /// <summary>
        /// groupBox must be the Control of a tracked group, or the null pgb throws; only the delete
        /// handler is unhooked here.
        /// </summary>
        void pgb_DeleteCurrentNodeEvent(GroupBox groupBox)
        {
            PropGroupBox pgb = null;
            for (int i = 0; i < m_pgbList.Count; i++)
            {
                if (m_pgbList[i].Control.Equals(groupBox))
                {
                    pgb = m_pgbList[i];
                    break;
                }
            }
            pgb.DeleteCurrentNodeEvent -= new PropGroupBox.DeleteCurrentNode(pgb_DeleteCurrentNodeEvent);
            m_pgbList.Remove(pgb);
            Content.Children.Remove(groupBox);
        }

        /// <summary>
        /// Content is read before m_expander is nulled; groups are then unhooked from focus,
        /// disposed and removed from the front until the list is empty, and a second call throws on
        /// the null expander.
        /// </summary>
        public void Dispose()
        {
            while (Content.Children.Count > 0)
            {
                Content.Children.RemoveAt(0);
            }
            m_expander = null;
            ControlFocusEvent = null;
            while(m_pgbList.Count>0)
            {
                m_pgbList[0].ControlFocusEvent -= new PropGroupBox.ControlFocusDel(pgb_ControlFocusEvent);
                m_pgbList[0].Dispose();
                m_pgbList[0] = null;
                m_pgbList.RemoveAt(0);
            }
        }
    }
}
