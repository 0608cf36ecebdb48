/*
 * Mirrors chart areas, series and the floating text labels ("letters") into the XML elements held
 * in each ChartArea's or Series' Tag, and lets the user drag those labels with the mouse. The
 * property methods read live values from chart objects and write them as strings into the child
 * elements that FindChildByPropertyName locates, so the XML tree tracks what is on screen. Letter
 * edits rebuild LetterList entries from that XML and hand them to CreateOrSetLetters. Dragging
 * shares the fields _isDrag, _hasMove, _origin and _rect across MouseDown, MouseMove and MouseUp,
 * which must arrive in that order for the dashed reversible frame to be drawn and then erased.
 * Area reordering swaps two areas, passes their series back to ChangeSeriesArea, then reruns
 * layout and letter creation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Runtime.CompilerServices;
using ChartUtil.UtilControl;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        #region Letters
        /// <summary>
        /// Applies li's padding, font name, size and bold to every letter in li's area that has the
        /// same Docking. It drops matching LetterInfo entries, removes the matching label controls,
        /// writes the new values into the area's XML, rebuilds LetterInfo objects from that XML and
        /// recreates the labels. If li.areaName names no area, nothing changes.
        /// </summary>
        public void SetLettersSameProperties(LetterInfo li)
        {
            ChartArea ca = _Chart.ChartAreas.FindByName(li.areaName);

            if (null != ca)
            {
                // The index only advances when nothing is removed, because RemoveAt shifts later
                // items down. For [A, B] where both match, i stays 0: A is removed, B moves to
                // index 0 and is removed next.
                for (int i = 0; i < LetterList.Count; )
                {
                    if (LetterList[i].areaName.Equals(li.areaName) && LetterList[i].Docking.Equals(li.Docking))
                    {
                        LetterList.RemoveAt(i);
                    }
                    else
                    {
                        i += 1;
                    }
                }
                //remove last string
                for (int i = 0; i < _Chart.Controls.Count; )
                {
                    // Controls are removed with the same index rule. Only controls whose exact
                    // runtime type is RotateLabel are checked, because GetType equality does not
                    // match subclasses.
                    Control c = _Chart.Controls[i];
                    if (typeof(RotateLabel).Equals(c.GetType()))
                    {
                        if (li.areaName.Equals(((RotateLabel)c).Info.areaName) && li.Docking.Equals(((RotateLabel)c).Info.Docking))
                        {
                            _Chart.Controls.RemoveAt(i);
                            // The label is taken out of the collection before Dispose, so the
                            // chart no longer holds a disposed child.
                            c.Dispose();
                            c = null;
                        }
                        else
                        {
                            i += 1;
                        }
                    }
                    else
                    {
                        i += 1;
                    }
                }
                XElement xe = (XElement)ca.Tag;
                // xe is this area's own element, so filtering by Docking alone keeps the update
                // inside li's area.
                foreach (XElement x in xe.Element("ChartArea.Letters").Elements())
                {
                    if (FindChildByPropertyName(x, "Docking").Attribute("Value").Value.ToString().Equals(li.Docking))
                    {
                        // padding, Name and Bold are assigned directly to the string Value, while
                        // Size is converted with ToString.
                        FindChildByPropertyName(x, "padding").Attribute("Value").Value = li.padding;
                        FindChildByPropertyName(x, "Name").Attribute("Value").Value = li.Name;
                        FindChildByPropertyName(x, "Size").Attribute("Value").Value = li.Size.ToString();
                        FindChildByPropertyName(x, "Bold").Attribute("Value").Value = li.Bold;
                        // A fresh LetterInfo is filled from the element's Setter children through
                        // mySet, and its Tag points back at that element so later edits can find
                        // it.
                        LetterInfo l = new LetterInfo();
                        mySet(x.Elements("Setter"), l, typeof(LetterInfo));
                        LetterList.Add(l);
                        l.Tag = x;
                    }
                }
                // This collects the rebuilt entries for this area and docking, so only they are
                // passed on for drawing.
                List<LetterInfo> liL = new List<LetterInfo>();
                foreach (LetterInfo i in LetterList)
                {
                    if (i.areaName == li.areaName && i.Docking.Equals(li.Docking))
                    {
                        liL.Add(i);
                    }
                }
                Graphics g = null;
                try
                {
                    // A Graphics for this control is created for the call and always disposed in
                    // finally, even when CreateOrSetLetters throws. An exception does not leave
                    // this method.
                    g = this.CreateGraphics();
                    CreateOrSetLetters(ref liL, ref g, li.Docking, true);
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    if (null != g)
                    {
                        g.Dispose();
                        g = null;
                    }
                }
            }
        }
        #endregion Letters
        #region ca api
        /// <summary>
        /// Copies the area's border width and position, plus min/max, grid and tick-mark settings
        /// for the listed axes, into the area's XML. axisNames uses short names such as "X" or
        /// "Y2". The XML Name has "Axis" removed before matching, so "AxisY2" matches "Y2". When
        /// axisNames is null, only the border and position are written.
        /// </summary>
        public void SetAreaPropertiesToXml(string areaName, string[] axisNames)
        {
            ChartArea ca = _Chart.ChartAreas.FindByName(areaName);
            if (null != ca)
            {
                XElement xe = (XElement)ca.Tag;
                //set nessesary data 
                FindChildByPropertyName(xe.Element("ChartArea.Attribute"), "BorderWidth").Attribute("Value").Value = ca.BorderWidth.ToString();
                FindChildByPropertyName(xe.Element("ChartArea.Position"), "X").Attribute("Value").Value = ca.Position.X.ToString();
                FindChildByPropertyName(xe.Element("ChartArea.Position"), "Y").Attribute("Value").Value = ca.Position.Y.ToString();
                FindChildByPropertyName(xe.Element("ChartArea.Position"), "Width").Attribute("Value").Value = ca.Position.Width.ToString();
                FindChildByPropertyName(xe.Element("ChartArea.Position"), "Height").Attribute("Value").Value = ca.Position.Height.ToString();
                if (null != axisNames)
                {
                    // Each axis element is updated only if its short name is both listed and one
                    // of the four cases below. Any other name leaves axis null and the element
                    // untouched.
                    foreach (XElement axisXE in xe.Element("ChartArea.Axis").Elements())
                    {
                        if (axisNames.Contains(axisXE.Attribute("Name").Value.Replace("Axis", "")))
                        {
                            Axis axis = null;
                            switch (axisXE.Attribute("Name").Value.Replace("Axis", ""))
                            {
                                case "X":
                                    axis = ca.AxisX;
                                    break;
                                case "Y":
                                    axis = ca.AxisY;
                                    break;
                                case "X2":
                                    axis = ca.AxisX2;
                                    break;
                                case "Y2":
                                    axis = ca.AxisY2;
                                    break;
                            }
                            if (null != axis)
                            {
                                // Double.NaN.Equals(Double.NaN) is true (unlike ==), so an
                                // automatic (NaN) bound is stored as an empty string rather than
                                // "NaN".
                                FindChildByPropertyName(axisXE.Element("Axis.Attribute"), "Minimum").Attribute("Value").Value = axis.Minimum.Equals(Double.NaN) ? "" : axis.Minimum.ToString();
                                FindChildByPropertyName(axisXE.Element("Axis.Attribute"), "Maximum").Attribute("Value").Value = axis.Maximum.Equals(Double.NaN) ? "" : axis.Maximum.ToString();
                                // Only Grid children named MajorGrid or MinorGrid are mapped.
                                // Enabled sits as an attribute on the Grid element itself, while
                                // LineWidth and Interval are property children.
                                foreach (XElement gridXE in axisXE.Element("Axis.Grid").Elements("Grid"))
                                {
                                    XElement grid = gridXE;
                                    Grid g = null;
                                    if (grid.Attribute("Name").Value.ToString().Equals("MajorGrid"))
                                    {
                                        g = axis.MajorGrid;
                                    }
                                    else if (grid.Attribute("Name").Value.ToString().Equals("MinorGrid"))
                                    {
                                        g = axis.MinorGrid;
                                    }
                                    if (null != g)
                                    {
                                        // bool.ToString writes "True" or "False".
                                        grid.Attribute("Enabled").Value = g.Enabled.ToString();
                                        FindChildByPropertyName(grid, "LineWidth").Attribute("Value").Value = g.LineWidth.ToString();
                                        FindChildByPropertyName(grid, "Interval").Attribute("Value").Value = g.Interval.Equals(Double.NaN) ? "" : g.Interval.ToString();
                                    }
                                }
                                // Tick marks follow the same name mapping as grids, with Size
                                // tested against float.NaN because TickMark.Size is a float.
                                foreach (XElement TickMarkXE in axisXE.Element("Axis.TickMark").Elements("TickMark"))
                                {
                                    XElement TickMark1 = TickMarkXE;
                                    TickMark tm = null;
                                    if (TickMark1.Attribute("Name").Value.ToString().Equals("MajorTickMark"))
                                    {
                                        tm = axis.MajorTickMark;
                                    }
                                    else if (TickMark1.Attribute("Name").Value.ToString().Equals("MinorTickMark"))
                                    {
                                        tm = axis.MinorTickMark;
                                    }
                                    if (null != tm)
                                    {
                                        TickMark1.Attribute("Enabled").Value = tm.Enabled.ToString();
                                        FindChildByPropertyName(TickMark1, "Size").Attribute("Value").Value = tm.Size.Equals(float.NaN) ? "" : tm.Size.ToString();
                                        // The Interval write has its own try, so a failure there
                                        // does not stop the remaining tick marks or axes from
                                        // being written.
                                        try
                                        {
                                            FindChildByPropertyName(TickMark1, "Interval").Attribute("Value").Value = tm.Interval.Equals(Double.NaN) ? "" : tm.Interval.ToString();
                                        }
                                        catch (Exception ex)
                                        {

                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the Font, Size and Bold entries of kv into every element under
        /// ChartArea.Characters and into every FontInfo in InsertFontInfo, then repaints. Each key
        /// is handled in its own try, so a missing key (KeyNotFoundException) or a value that fails
        /// to parse skips only that property. For example, kv = {"Size": "12"} changes sizes only.
        /// </summary>
        public void SetAreaPropertiesToXml(string areaName, Dictionary<string, string> kv)
        {
            ChartArea ca = _Chart.ChartAreas.FindByName(areaName);
            if (null != ca)
            {
                XElement xe = (XElement)ca.Tag;
                foreach (XElement characterXE in xe.Element("ChartArea.Characters").Elements())
                {
                    try
                    {
                        FindChildByPropertyName(characterXE, "name").Attribute("Value").Value = kv["Font"];
                    }
                    catch (Exception ex)
                    { }
                    try
                    {
                        // The XML gets the raw string, while FontInfo parses it below. With
                        // "12.5", the XML is updated but fi.size is not, because int.Parse fails
                        // on it.
                        FindChildByPropertyName(characterXE, "size").Attribute("Value").Value = kv["Size"];
                    }
                    catch (Exception ex)
                    { }
                    try
                    {
                        FindChildByPropertyName(characterXE, "bold").Attribute("Value").Value = kv["Bold"];
                    }
                    catch (Exception ex)
                    { }
                }
                foreach (FontInfo fi in InsertFontInfo)
                {
                    try
                    {
                        fi.name = kv["Font"];
                    }
                    catch (Exception ex)
                    { }
                    try
                    {
                        fi.size = int.Parse(kv["Size"]);
                    }
                    catch (Exception ex)
                    { }
                    try
                    {
                        // bool.Parse accepts "True" or "False" in any letter case, with
                        // surrounding whitespace. Other text leaves fi.bold unchanged.
                        fi.bold = bool.Parse(kv["Bold"]);
                    }
                    catch (Exception ex)
                    { }
                }

                // The repaint happens once, after both the XML and the FontInfo list are updated.
                this.Refresh();
            }
        }
        #endregion ca api
        #region DrawChart series api
        /// <summary>
        /// Copies the series' chart type, border, gradient, shadow, colors, custom drawing
        /// properties and marker settings into the Series.Attribute, Series.Custom and
        /// Series.Marker sections of its XML. Colors are stored in Color.ToString form, for example
        /// "Color [Red]". Unknown series names are ignored.
        /// </summary>
        public void SetSeriesPropertiesToXml(string seriesName)
        {
            Series series = _Chart.Series.FindByName(seriesName);
            if (null != series)
            {
                XElement xe = (XElement)series.Tag;
                FindChildByPropertyName(xe.Element("Series.Attribute"), "ChartType").Attribute("Value").Value = series.ChartType.ToString();
                FindChildByPropertyName(xe.Element("Series.Attribute"), "BorderWidth").Attribute("Value").Value = series.BorderWidth.ToString();
                FindChildByPropertyName(xe.Element("Series.Attribute"), "BackGradientStyle").Attribute("Value").Value = series.BackGradientStyle.ToString();
                FindChildByPropertyName(xe.Element("Series.Attribute"), "ShadowOffset").Attribute("Value").Value = series.ShadowOffset.ToString();
                FindChildByPropertyName(xe.Element("Series.Attribute"), "Color").Attribute("Value").Value = series.Color.ToString();
                FindChildByPropertyName(xe.Element("Series.Attribute"), "BorderColor").Attribute("Value").Value = series.BorderColor.ToString();
                FindChildByPropertyName(xe.Element("Series.Attribute"), "BackSecondaryColor").Attribute("Value").Value = series.BackSecondaryColor.ToString();
                FindChildByPropertyName(xe.Element("Series.Attribute"), "ShadowColor").Attribute("Value").Value = series.ShadowColor.ToString();

                // The series indexer returns null for a custom property that was never set. Such a
                // DrawingStyle is stored as "Default", and unset widths are stored as empty
                // strings.
                FindChildByPropertyName(xe.Element("Series.Custom"), "DrawingStyle").Attribute("Value").Value = series["DrawingStyle"] == null ? "Default" : series["DrawingStyle"];
                FindChildByPropertyName(xe.Element("Series.Custom"), "PixelPointWidth").Attribute("Value").Value = series["PixelPointWidth"] == null ? "" : series["PixelPointWidth"];
                FindChildByPropertyName(xe.Element("Series.Custom"), "PointWidth").Attribute("Value").Value = series["PointWidth"] == null ? "" : series["PointWidth"];

                FindChildByPropertyName(xe.Element("Series.Marker"), "MarkerStyle").Attribute("Value").Value = series.MarkerStyle.ToString();
                FindChildByPropertyName(xe.Element("Series.Marker"), "MarkerSize").Attribute("Value").Value = series.MarkerSize.ToString();
                FindChildByPropertyName(xe.Element("Series.Marker"), "MarkerColor").Attribute("Value").Value = series.MarkerColor.ToString();
                FindChildByPropertyName(xe.Element("Series.Marker"), "MarkerBorderColor").Attribute("Value").Value = series.MarkerBorderColor.ToString();
                FindChildByPropertyName(xe.Element("Series.Marker"), "MarkerBorderWidth").Attribute("Value").Value = series.MarkerBorderWidth.ToString();

            }
        }

        /// <summary>
        /// Renames the series and updates both the Note attribute and the Name property element of
        /// its XML. It returns true only if every step completes. If oldName is not found,
        /// FindByName returns null, the rename throws, and the result is false.
        /// </summary>
        public bool ChangeSeriesName(string oldName, string newName)
        {
            bool succeed = false;
            try
            {
                Series s = _Chart.Series.FindByName(oldName);
                s.Name = newName;
                ((XElement)s.Tag).Attribute("Note").Value = newName;
                XElement xe = ((XElement)s.Tag).Element("Series.Attribute");
                FindChildByPropertyName(xe, "Name").Attribute("Value").Value = newName;
                succeed = true;
            }
            catch (Exception ex)
            {
            }
            finally
            {
            }
            return succeed;
        }
        /// <summary>
        /// Swaps the named area with the one before it in ChartAreas. It returns false when the
        /// name is unknown or the area is already first (index 0).
        /// </summary>
        public bool MoveAreaUp(string name)
        {
            bool succeed = false;
            ChartArea ca = _Chart.ChartAreas.FindByName(name);
            if (null != ca)
            {
                ChartAreaCollection cac = _Chart.ChartAreas;
                int index = cac.IndexOf(ca);
                if (index > 0)
                {
                    ChartArea ca1 = _Chart.ChartAreas[index - 1];

                    List<Series> sl1 = new List<Series>();
                    List<Series> sl2 = new List<Series>();
                    // Series are split into those of the moved area and those of its upper
                    // neighbour before the collection is reordered. The else branch keeps each
                    // series in at most one list.
                    foreach (Series s in _Chart.Series)
                    {
                        if (s.ChartArea.Equals(ca.Name))
                        {
                            sl1.Add(s);
                        }
                        else
                        {
                            if (s.ChartArea.Equals(ca1.Name))
                            {
                                sl2.Add(s);
                            }
                        }
                    }
                    //move area element in chart.area
                    _Chart.ChartAreas.Remove(ca);
                    // Removing both areas and then inserting them swaps them. For [A, B, C] with C
                    // at index 2, the steps give [A, B], then [A], then [A, C], then [A, C, B].
                    _Chart.ChartAreas.Remove(ca1);
                    _Chart.ChartAreas.Insert(index - 1, ca);
                    _Chart.ChartAreas.Insert(index, ca1);
                    //change series area
                    for (int i = 0; i < sl1.Count; i++)
                    {
                        // Each series is passed back to ChangeSeriesArea with the area it already
                        // belonged to, now that the area order has changed.
                        ChangeSeriesArea(sl1[i], ca.Name);
                    }
                    for (int i = 0; i < sl2.Count; i++)
                    {
                        ChangeSeriesArea(sl2[i], ca1.Name);
                    }
                    // Layout and letters are redone after the swap so positions follow the new
                    // order.
                    AutoAdjustChartAreaSize();//change chartArea position
                    CategroyAndCreateLetters(true);
                    succeed = true;
                }
            }
            return succeed;
        }
        #endregion DrawChart series api
        #region chartarea method
        /// <summary>
        /// Sets an area's position in its XML first and then on the live area. ElementPosition
        /// values are percentages of the chart size. areaName must name an existing area, because
        /// its Tag is read unconditionally.
        /// </summary>
        public void ChangeChartAreaPosition(string areaName, float X, float Y, float width, float height)
        {
            ElementPosition ep = new ElementPosition(X, Y, width, height);
            ChartArea ca = _Chart.ChartAreas.FindByName(areaName);
            XElement xeCA = (XElement)ca.Tag;
            SetChartAreaXmlPostion(ref xeCA, X, Y, width, height);
            ca.Position = ep;
        }
        /// <summary>
        /// Matches position children by their Property attribute. Only X, Y, Width and Height are
        /// written, and any other child keeps its value.
        /// </summary>
        private void SetChartAreaXmlPostion(ref XElement xel, float X, float Y, float width, float height)
        {
            foreach (XElement xe in xel.Element("ChartArea.Position").Elements())
            {
                switch (xe.Attribute("Property").Value)
                {
                    case "X":
                        xe.Attribute("Value").Value = X.ToString();
                        break;
                    case "Y":
                        xe.Attribute("Value").Value = Y.ToString();
                        break;
                    case "Width":
                        xe.Attribute("Value").Value = width.ToString();
                        break;
                    case "Height":
                        xe.Attribute("Value").Value = height.ToString();
                        break;
                }
            }
        }
        /// <summary>
        /// Shows or hides one axis's labels on the live chart and records "True" or "False" in that
        /// axis's XML. Unlike SetAreaPropertiesToXml, axisName is the full form such as "AxisX".
        /// Any other name leaves both the chart and the XML unchanged.
        /// </summary>
        private void SetChartAreaAxisLabelVisibility(ChartArea ca, string axisName, bool isEnable)
        {
            XElement xel = (XElement)ca.Tag;
            foreach (XElement axisXE in xel.Element("ChartArea.Axis").Elements("Axis"))
            {
                if (axisXE.Attribute("Name").Value.ToString().Equals(axisName))
                {
                    Axis axis = null;
                    switch (axisName)
                    {
                        case "AxisX":
                            axis = ca.AxisX;
                            break;
                        case "AxisY":
                            axis = ca.AxisY;
                            break;
                        case "AxisX2":
                            axis = ca.AxisX2;
                            break;
                        case "AxisY2":
                            axis = ca.AxisY2;
                            break;
                    }
                    if (null != axis)
                    {
                        axis.LabelStyle.Enabled = isEnable;
                        axisXE.Element("Axis.LabelStyle").Attribute("Enabled").Value = isEnable ? "True" : "False";
                    }
                }
            }
        }
        #endregion chartarea method

        #region letter
        /// <summary>
        /// Wires the four mouse handlers that implement double-click and dragging, then adds the
        /// label to the chart's controls so it draws above the plot.
        /// </summary>
        private void AddRotateLabel(ref RotateLabel rl)
        {
            try
            {
                rl.MouseDoubleClick += new MouseEventHandler(RotateLabel_MouseDoubleClick);
                rl.MouseDown += new MouseEventHandler(RotateLabel_MouseDown);
                rl.MouseMove += new MouseEventHandler(RotateLabel_MouseMove);
                rl.MouseUp += new MouseEventHandler(RotateLabel_MouseUp);
                _Chart.Controls.Add(rl);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Forwards a double-click only when the pointer is inside the label's text rectangle and a
        /// handler is subscribed. Clicks on the label's empty margin are ignored.
        /// </summary>
        private void RotateLabel_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RotateLabel rl = (RotateLabel)sender;
            if (null != rl && rl.TextRect.Contains(new Point(e.X, e.Y)) && null != ChartElementDoubleClick)
            {
                ChartElementDoubleClick(sender, e);
            }
        }
        private void RotateLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A drag starts only on a single left click while no drag is in progress, and only if
            // the label is movable and the press lands on its text.
            if (!_isDrag && e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                RotateLabel rl = (RotateLabel)sender;
                if (null != rl && rl.Info.CanMove && rl.TextRect.Contains(new Point(e.X, e.Y)))
                {
                    // _origin is the grab point in label coordinates. Later moves subtract it, so
                    // the label keeps the same offset under the cursor.
                    _origin = new Point(e.X, e.Y);
                    rl.FutureLocation = rl.Location;
                    _isDrag = true;
                    Size sz = rl.TextRect.Size;
                    if (rl.TextRect.Size.Width > _Chart.Width)
                    {
                        sz.Width = _Chart.Width;
                    }
                    if (rl.TextRect.Size.Height > _Chart.Height)
                    {
                        sz.Height = _Chart.Height;
                    }
                    // _rect is kept because drawing the same reversible frame a second time erases
                    // it, which MouseMove relies on.
                    _rect = new Rectangle(this.PointToScreen(rl.Location), rl.TextRect.Size);
                    ControlPaint.DrawReversibleFrame(_rect, Color.White, FrameStyle.Dashed);
                }
            }
        }
        private void RotateLabel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_isDrag)
            {
                RotateLabel rl = (RotateLabel)sender;
                if (null != rl && rl.Info.CanMove)
                {
                    Point loc = new Point(e.X, e.Y);
                    // The mouse point is converted from label coordinates to screen coordinates
                    // and then to chart client coordinates, so it can be compared with the chart's
                    // bounds.
                    loc = rl.PointToScreen(loc);
                    loc = _Chart.PointToClient(loc);
                    //1.坐标转换，转化为chart的Clientrectangle，便于比较
                    Rectangle r = new Rectangle(_Chart.ClientRectangle.Left, _Chart.ClientRectangle.Top, _Chart.ClientRectangle.Width, _Chart.ClientRectangle.Height);
                    //2.根据rl位置自动调整，使文字不能超出边界
                    int offsetWidth = rl.TextRect.Width / 2;
                    int offsetHeight = rl.TextRect.Height / 2;
                    // r is the client area shrunk by half the text size on every side. Chart
                    // 400x300 with text 100x20 gives offsets 50 and 10, and r = (50, 10, 300,
                    // 280), with right 350 and bottom 290.
                    r = new Rectangle(r.Left + offsetWidth, r.Top + offsetHeight, r.Width - rl.TextRect.Width, r.Height - rl.TextRect.Height);
                    // Outside r, the location is clamped to a corner or edge so the text stays
                    // within the chart. With the numbers above, a cursor at (10, 5) hits the
                    // top-left case and gives (0, 0). A top-right cursor gives X = 350 - 50 = 300,
                    // putting the text's right edge at 400.
                    if (!r.Contains(loc))
                    {
                        if (loc.X <= r.Left && loc.Y <= r.Top)
                        {
                            loc.X = r.Left - offsetWidth;
                            loc.Y = r.Top - offsetHeight;
                        }
                        else if (loc.X >= r.Right && loc.Y <= r.Top)
                        {
                            loc.X = r.Right - offsetWidth;
                            loc.Y = r.Top - offsetHeight;
                        }
                        else if (loc.X >= r.Right && loc.Y >= r.Bottom)
                        {
                            loc.X = r.Right - offsetWidth;
                            loc.Y = r.Bottom - offsetHeight;
                        }
                        else if (loc.X <= r.Left && loc.Y >= r.Bottom)
                        {
                            loc.X = r.Left - offsetWidth;
                            loc.Y = r.Bottom - offsetHeight;
                        }
                        else if (loc.X <= r.Left) //左
                        {
                            // On the left edge, X is pinned. Y follows the cursor minus the grab
                            // offset and is clamped to at least 0. The other edge cases do the
                            // same on their own axis.
                            loc.X = r.Left - offsetWidth;
                            loc.Y = loc.Y - _origin.Y;
                            if (loc.Y < 0)
                                loc.Y = 0;
                            else if (loc.Y > r.Bottom)
                                loc.Y = r.Bottom - offsetHeight;
                        }
                        else if (loc.X >= r.Right)
                        {
                            loc.X = r.Right - offsetWidth;
                            loc.Y = loc.Y - _origin.Y;
                            if (loc.Y < 0)
                                loc.Y = 0;
                            else if (loc.Y > r.Bottom)
                                loc.Y = r.Bottom - offsetHeight;
                        }
                        else if (loc.Y <= r.Top)
                        {
                            loc.Y = r.Top - offsetHeight;
                            loc.X = loc.X - _origin.X;
                            if (loc.X < 0)
                                loc.X = 0;
                            else if (loc.X > r.Right)
                                loc.X = r.Right - offsetWidth;
                        }
                        else if (loc.Y >= r.Bottom)
                        {
                            loc.Y = r.Bottom - offsetHeight;
                            loc.X = loc.X - _origin.X;
                            if (loc.X < 0)
                                loc.X = 0;
                            else if (loc.X > r.Right)
                                loc.X = r.Right - offsetWidth;
                        }
                    }
                    else
                    {
                        // Inside r, the label moves by the drag delta. With Location (100, 50),
                        // _origin (10, 5) and the mouse at (30, 15), the result is (120, 60).
                        loc = rl.Location;
                        loc.Offset(e.X, e.Y);
                        loc.X -= _origin.X;
                        loc.Y -= _origin.Y;
                    }
                    // Only FutureLocation changes during the drag. The control itself moves on
                    // MouseUp.
                    rl.FutureLocation = loc;
                    Pen pen = null;
                    try
                    {
                        // The first call erases the previous frame and the second draws it at the
                        // new spot, so only one frame is visible at a time.
                        ControlPaint.DrawReversibleFrame(_rect, Color.White, FrameStyle.Dashed);
                        _rect = new Rectangle(this.PointToScreen(loc), _rect.Size);
                        ControlPaint.DrawReversibleFrame(_rect, Color.White, FrameStyle.Dashed);

                    }
                    catch (Exception ex)
                    {
                    }
                    finally
                    {
                        if (null != pen)
                        {
                            pen.Dispose();
                            pen = null;
                        }
                    }
                    // _hasMove lets MouseUp tell a real drag from a press and release without
                    // movement.
                    _hasMove = true;
                }
                else
                {
                    // A label that is not movable cancels any drag in progress.
                    _isDrag = false;
                }
            }
        }
        private void RotateLabel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // On release after a left-button drag, the label jumps to FutureLocation if it moved.
            // Otherwise FutureLocation is reset to the current Location, so a stale target is
            // never applied. _rect is cleared in every case.
            RotateLabel rl = (RotateLabel)sender;
            if (null != rl && rl.Info.CanMove)
            {
                if (_isDrag && e.Button == MouseButtons.Left)
                {
                    _isDrag = false;
                    if (_hasMove)
                    {
                        rl.Location = rl.FutureLocation;
                    }
                    // The last reversible frame is drawn once more, which erases it and leaves
                    // the screen as it was.
                    ControlPaint.DrawReversibleFrame(_rect, Color.White, FrameStyle.Dashed);
                }
                else
                {
                    rl.FutureLocation = rl.Location;
                }
            }
            _rect = new Rectangle();
        }
        /// <summary>
        /// Updates the first RotateLabel whose Info Equals li, or creates and wires a new one at
        /// location and size. With isSetLocation false, an existing label keeps its current
        /// Location and only its Info is refreshed.
        /// </summary>
        private void SetOrCreateRotateLabel(LetterInfo li, Point location, Size size, bool isSetLocation = true)
        {
            bool isSetted = false;
            foreach (Control c in _Chart.Controls)
            {
                if (typeof(RotateLabel).Equals(c.GetType()))
                {
                    RotateLabel rl = (RotateLabel)c;
                    if (rl.Info.Equals(li))
                    {
                        rl.Info = li;
                        if (isSetLocation)
                            rl.Location = location;
                        rl.Refresh();
                        isSetted = true;
                        break;
                    }
                }
            }
            if (!isSetted)
            {
                // New labels go through AddRotateLabel so they get the drag and double-click
                // handlers.
                RotateLabel rl = new RotateLabel(location, size);
                rl.Info = li;
                
                this.AddRotateLabel(ref rl);
            }
        }
        /// <summary>
        /// Removes later entries whose trimmed Text equals an earlier one, keeping the first. For
        /// example, ["a", " a ", "b"] becomes ["a", "b"]. The comparison is ordinal and
        /// case-sensitive.
        /// </summary>
        private void RemoveSameString(ref List<LetterInfo> strList)
        {
            int count = strList.Count;
            if (null != strList && count > 1)
            {
                for (int i = 0; i < strList.Count; ++i)
                {
                    int j = i + 1;
                    // j only advances when nothing is removed, because RemoveAt shifts the next
                    // candidate into position j.
                    while (j < strList.Count)
                    {

                        if (strList[i].Text.Trim().Equals(strList[j].Text.Trim()))
                        {
                            strList.RemoveAt(j);
                        }
                        else
                        {
                            j += 1;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns the letters grouped by area in ChartAreas order. FindAll keeps the original
        /// order within each area. With areas [A, B] and input [b1, a1, b2], the result is [a1, b1,
        /// b2]. Letters whose areaName matches no area are left out.
        /// </summary>
        private List<LetterInfo> SortElements(List<LetterInfo> strList)
        {
            List<LetterInfo> lis = new List<LetterInfo>();
            for (int i = 0; i < _Chart.ChartAreas.Count; i++)
            {
                List<LetterInfo> lis1 = strList.FindAll(delegate(LetterInfo li) { return li.areaName == _Chart.ChartAreas[i].Name; });
                lis.AddRange(lis1);
            }
            return lis;
        }
        #endregion letter

        /// <summary>
        /// Colors each data point from the min/max ranges in the series' Series.Colors XML. A
        /// series without a Tag is left alone, and a Min or Max that fails to parse throws out of
        /// this method.
        /// </summary>
        public void SetSeriesColorInfo(Series s)
        {
            List<SColor> clors = new List<SColor>();
            if (null != s.Tag)
            {
                XElement colorsXE = ((XElement)s.Tag).Element("Series.Colors");
                int colorCount = colorsXE.Elements("Color").Count();
                for (int i = 0; i < colorCount; i++)
                {
                    XElement xe = colorsXE.Elements("Color").ElementAt(i);
                    SColor sc = new SColor();
                    sc.min = double.Parse(FindChildByPropertyName(xe, "Min").Attribute("Value").Value);
                    sc.max = double.Parse(FindChildByPropertyName(xe, "Max").Attribute("Value").Value);
                    sc.color = FamtStringColor(FindChildByPropertyName(xe, "Color").Attribute("Value").Value);
                    sc.BorderColor = FamtStringColor(FindChildByPropertyName(xe, "BorderColor").Attribute("Value").Value);
                    sc.BackSecondaryColor = FamtStringColor(FindChildByPropertyName(xe, "BackSecondaryColor").Attribute("Value").Value);
                    clors.Add(sc);
                }
                foreach (DataPoint dp in s.Points)
                {
                    // The first range whose IsInRange accepts the point's first Y value wins,
                    // because of the break. A point that matches no range keeps its current
                    // colors. When no ranges are defined, every point takes the series Color.
                    if (clors.Count > 0)
                    {
                        for (int i = 0; i < clors.Count; i++)
                        {
                            if (clors[i].IsInRange(dp.YValues[0]))
                            {
                                dp.Color = clors[i].color;
                                dp.BackSecondaryColor = clors[i].BackSecondaryColor;
                                dp.BorderColor = clors[i].BorderColor;
                                break;
                            }
                        }
                    }
                    else
                    {
                        dp.Color = s.Color;
                    }
                }
            }
        }
    }
}
