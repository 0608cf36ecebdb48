/*
 * Builds a collapsible two-column property editor from an XML configuration tree, with labels
 * stacked in a left panel and matching editors in a right panel, separated by a thin draggable
 * splitter. AutoCreate sets the header and tag, then CreateControlsByXml walks the tree
 * depth-first and CreateChildren turns each qualifying element into one label/editor pair. Each
 * editor stores its source element in Tag, and focusing an editor raises ControlFocusEvent with
 * that element's Note text. SetXmlValue hands the right panel to the inherited BaseSetXmlValue,
 * and Dispose empties the layout and drops the expander.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Xml.Linq;
using System.Linq;
using WpfControlLibrary;
using System.Text.RegularExpressions;


namespace DataViewClient.UtilControl
{
    /// <summary>
    /// 属性表达式
    /// </summary>
    public class PropExpander : PropBase, IDisposable, ISetValueToXml
    {
        /// <summary>
        /// Root control that every other member reaches the layout through; it stays non-null until
        /// Dispose.
        /// </summary>
        private Expander m_expander = null;
        /// <summary>
        /// Left and right panels gain one child each per row, so row i's label lines up with editor
        /// i only while both keep the same order and the fixed 25-unit height.
        /// </summary>
        private StackPanel m_spLeft = null;
        private StackPanel m_spRight = null;

        #region 事件声明

        /// <summary>
        /// The handler receives the Note attribute of the element behind the focused editor;
        /// subscribing is optional, so raising it is always null-checked.
        /// </summary>
        public delegate void ControlFocusDel(string note);

        public event ControlFocusDel ControlFocusEvent;

        #endregion

        /// <summary>
        /// Tag and Header forward to the expander and throw once Dispose has nulled it.
        /// </summary>
        public object Tag
        {
            get { return this.m_expander.Tag; }
            set { this.m_expander.Tag = value; }
        }
        public object Header
        {
            get { return this.m_expander.Header; }
            set { this.m_expander.Header = value; }
        }
        /// <summary>
        /// Builds expander, then grid with two equal star columns; column 0 holds the label panel,
        /// column 1 the editor panel, and the splitter shares column 1.
        /// </summary>
        public PropExpander()
        {
            m_expander = new Expander();
            m_expander.Foreground = new SolidColorBrush(Color.FromArgb(255, 70, 70, 70));
            Grid peGrid = new Grid();
            peGrid.Margin = new Thickness(5, 2, 5, 2);
            peGrid.ColumnDefinitions.Add(new ColumnDefinition());
            peGrid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid contentGrid1 = new Grid();
            m_spLeft = new StackPanel();
            contentGrid1.Children.Add(m_spLeft);
            Grid contentGrid2 = new Grid();
            Grid.SetColumn(contentGrid2, 1);
            m_spRight = new StackPanel();
            contentGrid2.Children.Add(m_spRight);
            peGrid.Children.Add(contentGrid1);
            peGrid.Children.Add(contentGrid2);

            GridSplitter tPropertyGridSplitter = new GridSplitter();
            tPropertyGridSplitter.Width = 1;
            LinearGradientBrush gridSplitterBgBrush = new LinearGradientBrush();
            gridSplitterBgBrush.StartPoint = new Point(0.5, 0);
            gridSplitterBgBrush.EndPoint = new Point(0.5, 1);
            gridSplitterBgBrush.GradientStops.Add(new GradientStop(Colors.White, 0.0));
            gridSplitterBgBrush.GradientStops.Add(new GradientStop(Colors.Gray, 0.5));
            gridSplitterBgBrush.GradientStops.Add(new GradientStop(Colors.White, 1.0));
            tPropertyGridSplitter.Background = gridSplitterBgBrush;
            // A 1-unit splitter aligned left in column 1 sits on the column boundary, so dragging
            // it resizes label and editor widths.
            Grid.SetColumn(tPropertyGridSplitter, 1);
            tPropertyGridSplitter.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            tPropertyGridSplitter.FocusVisualStyle = null;
            peGrid.Children.Add(tPropertyGridSplitter);

            m_expander.Content = peGrid;
        }

        /// <summary>
        /// Returns quietly after Dispose instead of throwing.
        /// </summary>
        public void SetExpand()
        {
            if (null == m_expander)
                return;
            m_expander.IsExpanded = true;
        }

        /// <summary>
        /// Expander 控件
        /// </summary>
        public Expander Control
        {
            get { return m_expander; }
        }

        /// <summary>
        /// The cast holds because the constructor sets the content to the two-column grid.
        /// </summary>
        private Grid Content
        {
            get
            {
                return (Grid)m_expander.Content;
            }
        }

        /// <summary>
        /// xel is passed by ref only to reach the recursive builder, which never reassigns it.
        /// </summary>
        public void AutoCreate(ref XElement xel, object header, object tag)
        {
            Tag = tag;
            Header = header;
            CreateControlsByXml(ref xel);
        }

        /// <summary>
        /// Elements with child elements are checked for Enabled and, if present, rendered as a row
        /// in Enabled mode before their children are visited; leaves are rendered directly, so
        /// Enabled on a leaf has no effect, and a null xel creates nothing.
        /// </summary>
        private void CreateControlsByXml(ref XElement xel)
        {
            if (null != xel)
            {
                if (NetAnalysis.Common.XmlCommon.HasAttribute(xel, "Enabled"))
                {
                    CreateChildren(ref xel, true);
                }
            }
            bool flag = true;
            int i = 0;
            while (flag)
            {
                // Both branches advance i, so each child is visited once and the loop stops when i
                // reaches the child count.
                if (xel != null && xel.Elements().Count() > 0 && xel.Elements().Count() > i)
                {
                    XElement cxl = xel.Elements().ElementAt(i);
                    if (cxl.HasElements)
                    {
                        CreateControlsByXml(ref cxl);
                        i++;
                    }
                    else
                    {
                        CreateChildren(ref cxl);
                        i++;
                    }
                }
                else
                {
                    flag = false;
                }
            }
        }

        /// <summary>
        /// 根据属性值类型配置控件对应的属性值
        /// </summary>
        public void SetXmlValue()
        {
            try
            {
                // Children[1] is the column-1 grid and its first child is the same panel as
                // m_spRight; any exception, including one from a disposed expander, is swallowed
                // so nothing is written back.
                StackPanel spRight = (StackPanel)(((Grid)Control.Content).Children[1] as Grid).Children[0];
                BaseSetXmlValue(spRight);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 根据配置文件创建解析列表控件
        /// </summary>
        /// <param name="cxl">配置对象</param>
        private void CreateChildren(ref XElement cxl, bool hasEnabled = false)
        {
            // Only elements whose IsCommon is 'true' in any case become rows, and Note is
            // required; a missing Note or any failure while building lands in the catch below,
            // which drops the row without notice.
            XAttribute enabledXA = null;
            try
            {
                enabledXA = cxl.Attribute("IsCommon");
                string note = cxl.Attribute("Note").Value;

                if (enabledXA != null && enabledXA.Value.ToLower().Equals("true"))
                {
                    if (null != m_spLeft && null != m_spRight)
                    {
                        TextBlock txt = new TextBlock();
                        FrameworkElement editControl = null;

                        // The greedy bracket pattern spans from the first '[' to the last ']'.
                        // Example: Note 'Align[0:Left;1:Right]' gives label 'Align' and options
                        // {'0:Left','1:Right'}, while a Note without brackets yields a single
                        // empty option.
                        txt.Text = Regex.Replace(note, @"\[{1}[\s\S]*\]{1}", "");
                        string optionStr = Regex.Match(note, @"\[{1}[\s\S]*\]{1}").Value.Replace("[", "").Replace("]", "");
                        string[] optionStrArray = optionStr.Split(';');

                        // Each option is key:text; texts fill the list and the entry whose key
                        // equals Enabled is preselected, else the raw Value is shown. An option
                        // without ':' makes index [1] throw, so no row is added.
                        if (hasEnabled)
                        {
                            ComboBox comboBox = new ComboBox();
                            comboBox.IsEditable = true;
                            bool hasText = false;
                            for (int i = 0; i < optionStrArray.Length; i++)
                            {
                                comboBox.Items.Add(optionStrArray[i].Split(':')[1]);
                                if (cxl.Attribute("Enabled").Value.ToString().Equals(optionStrArray[i].Split(':')[0]))
                                {
                                    comboBox.Text = optionStrArray[i].Split(':')[1];
                                    hasText = true;
                                }
                            }
                            if (!hasText)
                            {
                                comboBox.Text = cxl.Attribute("Value").Value.ToString();
                            }

                            editControl = comboBox;
                        }
                        else if (optionStrArray != null && optionStrArray.Length > 1)
                        {
                            ComboBox comboBox = new ComboBox();
                            comboBox.IsEditable = true;
                            bool hasText = false;
                            for (int i = 0; i < optionStrArray.Length; i++)
                            {
                                comboBox.Items.Add(optionStrArray[i].Split(':')[1]);
                                if (cxl.Attribute("Value").Value.ToString().Equals(optionStrArray[i].Split(':')[0]))
                                {
                                    comboBox.Text = optionStrArray[i].Split(':')[1];
                                    hasText = true;
                                }
                            }
                            if (!hasText)
                            {
                                comboBox.Text = cxl.Attribute("Value").Value.ToString();
                            }

                            editControl = comboBox;
                        }
                        else if (txt.Text.Contains("字体") && txt.Text.IndexOf("字体") == txt.Text.Length - 2 || txt.Text.ToLower().Contains("font"))
                        {
                            editControl = new ComboBox()
                            {
                                ItemsSource = CommonDatas.m_sysFonts,
                                Text = cxl.Attribute("Value").Value.ToString()
                            };
                        }
                        else if (txt.Text.Contains("颜色") || txt.Text.ToLower().Contains("color"))
                        {
                            editControl = new ColorComboBox()
                            {
                                Text = cxl.Attribute("Value").Value.ToString()
                            };
                        }
                        else
                        {
                            // Any other label falls back to free text.
                            editControl = new TextBox()
                            {
                                Text = cxl.Attribute("Value").Value.ToString()
                            };
                        };
                        if (null != editControl)
                        {
                            txt.VerticalAlignment = VerticalAlignment.Center;
                            txt.FontSize = 13;
                            Grid textGrid = new Grid();
                            // Label grid and editor share a fixed 25-unit height so the two panels
                            // stay row-aligned.
                            editControl.Height = textGrid.Height = 25;
                            textGrid.Margin = new Thickness(3, 2, 4, 2);
                            textGrid.Children.Add(txt);

                            editControl.Margin = new Thickness(5, 2, 2, 2);
                            // Focus handling reads Note back from this element.
                            editControl.Tag = cxl;
                            editControl.GotFocus += new RoutedEventHandler(elementC_GotFocus);
                            m_spLeft.Children.Add(textGrid);
                            m_spRight.Children.Add(editControl);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Editors created here always carry an XElement in Tag; without a subscriber the handler
        /// ends early.
        /// </summary>
        private void elementC_GotFocus(object sender, RoutedEventArgs e)
        {
            if (null == ControlFocusEvent)
                return;
            var ele = sender as FrameworkElement;
            if (null != ele && null != ele.Tag)
            {
                ControlFocusEvent(((XElement)ele.Tag).Attribute("Note").Value);
            }
        }

        /// <summary>
        /// Removes the two column grids and the splitter, then nulls the expander; a second call
        /// throws because Content dereferences the null expander, and afterwards only SetExpand and
        /// SetXmlValue tolerate the disposed state.
        /// </summary>
        public void Dispose()
        {
            while (Content.Children.Count > 0)
            {
                Content.Children.RemoveAt(0);
            }
            m_expander = null;
            ControlFocusEvent = null;
        }
    }
}
