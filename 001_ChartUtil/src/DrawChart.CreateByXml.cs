/*
 * Builds the hosted _Chart and several side lists from an XML description, reading named sections
 * (style, border skin, title, chart areas with their axes, series, tooltip and custom
 * decorations). For each section it hands the Setter elements, a target object and that object's
 * type to mySet. The parameterless CreateByXML works on the ChartXML field and handles every
 * section inline, creating ChartArea, Axis, Series and helper records and appending them to _Chart
 * or to lists such as LogInfos, Daltas, InsertVlineInfo and InsertColorsBarInfo. Series are added
 * before the custom lines and images are parsed, because an X value is converted according to the
 * X value type of an already added series. The overload taking an XElement stores it as ChartXML,
 * applies the chart-level sections itself, and passes each area and series element to
 * AddChartAreaByXml and AddSeriesByXml.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Linq;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface,IObjectSafety
    {
        /// <summary>
        /// 调用此方法，通过XElement对象来绘制图表
        /// </summary>
        public void CreateByXML()
        {
            // ChartXML must be assigned before this call; with no XML nothing is built and the
            // chart is left as it is.
            if (object.Equals(ChartXML, null))
            {
                return;
            }
            // Chart-level setters are applied straight to the Chart control; a missing Chart.Style
            // element throws inside the try and only this step is skipped.
            try
            { mySet(ChartXML.Element("Chart.Style").Elements("Setter"), _Chart,typeof(Chart)); }
            catch { }


            // Border skin setters target _Chart.BorderSkin; as with the style step, an absent
            // section is ignored.
            try
            { mySet(ChartXML.Element("Chart.BorderSkin").Elements("Setter"), _Chart.BorderSkin,typeof(BorderSkin)); }
            catch { }

            // The title section is read outside any try, so Chart.Title and its Enabled attribute
            // must be present. A Title is created only when Enabled is "true", compared
            // case-insensitively, and its font comes from the separate Font child through FontSet.
            XElement xel = ChartXML.Element("Chart.Title");
            if (xel.Attribute("Enabled").Value.ToString().ToLower() == "true")
            {
                Title t = new Title();
                mySet(xel.Elements("Setter"), t,typeof(Title));
                t.Font = FontSet(xel.Element("Font").Elements("Setter"));
                _Chart.Titles.Add(t);
            }

            // x counts the areas that fall back to automatic placement, and Max is the number of
            // ChartArea elements; together they split the vertical space when an area gives no
            // position.
            Int32 x = 0;
            Int32 Max = ChartXML.Element("Chart.ChartArea").Elements("ChartArea").Count();
            foreach (XElement xe in ChartXML.Element("Chart.ChartArea").Elements("ChartArea"))
            {
                ChartArea ca = new ChartArea();
                mySet(xe.Element("CahwtArea.Attribute").Elements("Setter"), ca,typeof(ChartArea));
                try
                {
                    mySet(xe.Element("ChartArea.Position").Elements("Setter"), ca.Position,typeof(ElementPosition));
                }
                catch
                {
                    // Stacks areas top to bottom in percent of the chart: left 4, width 92, each
                    // area 92/Max high, placed at 4 plus its share. With Max = 3 the first
                    // fallback area gets y = 4, the second 4 + 92/3 = 34 and the third 4 + 184/3 =
                    // 65, each 30 high because of integer division. x only grows here, so areas
                    // with explicit positions do not use up a slot.
                    ca.Position = new ElementPosition(4, 4 + x * 92 / Max, 92, 92 / Max);
                    x++;
                }

                // Each Axis element selects one of the area's four built-in axes by its Name
                // attribute, matched case-insensitively.
                foreach (XElement xee in xe.Element("ChartArea.Axis").Elements("Axis"))
                {
                    Axis a;
                    switch (xee.Attribute("Name").Value.ToString().ToLower())
                    {
                        case "axisx":
                            a = ca.AxisX;
                            break;
                        case "axisx2":
                            a = ca.AxisX2;
                            break;
                        case "axisy":
                            a = ca.AxisY;
                            break;
                        case "axisy2":
                            a = ca.AxisY2;
                            break;
                        default:
                            a = null;
                            break;
                    }
                    // A disabled axis is switched off and none of its sub-sections are read.
                    if (xee.Attribute("Enabled").Value.ToString().ToLower() == "false")
                    {
                        a.Enabled = AxisEnabled.False;
                        continue;
                    }


                    a.Enabled = AxisEnabled.True;
                    // Attribute setters run before the title, grid, label and tick sections, so
                    // those later sections can override anything set here.
                    mySet(xee.Element("Axis.Attribute").Elements("Setter"), a,typeof(Axis));

                    // Axis title properties belong to the Axis object itself, so the title setters
                    // target the axis; the font is set separately from the TitleFont child.
                    xel = xee.Element("Axis.Title");
                    if (xel.Attribute("Enabled").Value.ToString().ToLower() == "true")
                    {
                        mySet(xel.Elements("Setter"), a,typeof(Axis));
                        a.TitleFont = FontSet(xel.Element("TitleFont").Elements("Setter"));
                    }

                    xel = xee.Element("Axis.Grid");
                    // Any Grid whose Name is not "majorgrid" configures the minor grid. A disabled
                    // grid only gets Enabled = false, and its setters are ignored.
                    foreach (XElement xeee in xel.Elements("Grid"))
                    {
                        Grid g;
                        if (xeee.Attribute("Name").Value.ToString().ToLower() == "majorgrid")
                        {
                            g = a.MajorGrid;
                        }
                        else
                        {
                            g = a.MinorGrid;
                        }
                        if (xeee.Attribute("Enabled").Value.ToString().ToLower() == "false")
                        {
                            g.Enabled = false;
                        }
                        else
                        {
                            g.Enabled = true;
                            mySet(xeee.Elements("Setter"), g,typeof(Grid));
                        }
                    }

                    // The label style is enabled and configured only when Enabled is "true";
                    // otherwise it is turned off and its setters are not read.
                    xel = xee.Element("Axis.LabelStyle");
                    if (xel.Attribute("Enabled").Value.ToString().ToLower() == "true")
                    {
                        a.LabelStyle.Enabled = true;
                        mySet(xel.Elements("Setter"), a.LabelStyle,typeof(LabelStyle));
                        a.LabelStyle.Font = FontSet(xel.Element("Font").Elements("Setter"));
                    }
                    else
                    {
                        a.LabelStyle.Enabled = false;
                    }

                    xel = xee.Element("Axis.TickMark");
                    // Follows the same pattern as the grids: "majortickmark" selects the major
                    // tick mark, and every other name selects the minor one.
                    foreach (XElement xeee in xel.Elements("TickMark"))
                    {
                        TickMark tm;
                        if (xeee.Attribute("Name").Value.ToString().ToLower() == "majortickmark")
                        {
                            tm = a.MajorTickMark;
                        }
                        else
                        {
                            tm = a.MinorTickMark;
                        }

                        if (xeee.Attribute("Enabled").Value.ToString().ToLower() == "false")
                        {
                            tm.Enabled = false;
                        }
                        else
                        {
                            tm.Enabled = true;
                            mySet(xeee.Elements("Setter"), tm,typeof(TickMark));
                        }
                    }


                    // An absent Axis.ScaleView section is tolerated and leaves the scale view at
                    // its defaults.
                    try
                    {
                        mySet(xee.Element("Axis.ScaleView").Elements("Setter"), a.ScaleView,typeof(AxisScaleView));
                    }
                    catch { }

                    // The strip line list is emptied before it is refilled from the XML. A strip
                    // line whose setters make mySet throw is not added, and the remaining ones are
                    // still read.
                    a.StripLines.Clear();
                    xel = xee.Element("Axis.StripLines");
                    if (xel != null)
                    {
                        foreach (XElement xeee in xel.Elements("StripLine"))
                        {
                            StripLine sl = new System.Windows.Forms.DataVisualization.Charting.StripLine();
                            try
                            {
                                mySet(xeee.Elements("Setter"), sl,typeof(StripLine));
                                a.StripLines.Add(sl);
                            }
                            catch
                            {
                                continue;
                            }
                        }

                    }

                    // For a logarithmic axis with visible labels and no format string, the label
                    // colour and font are saved in a LogInfo record keyed by area and axis name.
                    // The axis labels are then drawn with alpha 0, so they are invisible while the
                    // record keeps their original look. The check runs after all axis setters, so
                    // it sees the final IsLogarithmic, Format and font values.
                    if (a.IsLogarithmic && a.LabelStyle.Enabled && a.LabelStyle.Format.Trim() == "")
                    {
                        LogInfo info = new LogInfo();
                        info.AreaName = ca.Name;
                        info.AxisName = a.AxisName.ToString();
                        info.LogarithmBase = a.LogarithmBase;
                        info.FontColor = a.LabelStyle.ForeColor;
                        info.LogFont = a.LabelStyle.Font;
                        LogInfos.Add(info);
                        a.LabelStyle.ForeColor = Color.FromArgb(0, Color.White);
                    }

                }


                // 3D display follows the Enabled attribute of ChartArea.Area3DStyle, which must be
                // present; its setters are applied only when 3D is on.
                xel = xe.Element("ChartArea.Area3DStyle");
                if (xel.Attribute("Enabled").Value.ToString().ToLower() == "true")
                {

                    ca.Area3DStyle.Enable3D = true;
                    mySet(xel.Elements("Setter"), ca.Area3DStyle,typeof(ChartArea3DStyle));
                }
                else
                {
                    ca.Area3DStyle.Enable3D = false;
                }

                // Cursors are optional; a failure stops the remaining cursors of this area, but
                // the area is still added below. Any name other than "cursorx" configures CursorY.
                try
                {
                    foreach (XElement xeee in xe.Element("ChartArea.Cursor").Elements("Cursor"))
                    {
                        System.Windows.Forms.DataVisualization.Charting.Cursor c;
                        if (xeee.Attribute("Name").Value.ToLower() == "cursorx")
                        {
                            c = ca.CursorX;
                        }
                        else
                        {
                            c = ca.CursorY;
                        }
                        mySet(xeee.Elements("Setter"), c,typeof(System.Windows.Forms.DataVisualization.Charting.Cursor));
                    }
                }
                catch { }


                // The area is added only after all its axes and options are configured.
                _Chart.ChartAreas.Add(ca);
            }


            // Series are read only when at least one ChartArea element exists.
            if (ChartXML.Element("Chart.ChartArea").Element("ChartArea") != null)
            {
                foreach (XElement xe in ChartXML.Element("Chart.Series").Elements("Series"))
                {
                    Series s = new Series();
                    // These defaults are set before the attribute setters so the XML can override
                    // them: empty points take the average of their neighbours and are drawn with
                    // no border and no marker.
                    s["EmptyPointValue"] = "Average";
                    s.EmptyPointStyle.BorderWidth = 0;
                    s.EmptyPointStyle.MarkerStyle = MarkerStyle.None;
                    mySet(xe.Element("Series.Attribute").Elements("Setter"), s,typeof(Series));

                    // Custom series properties are written by name through the string indexer;
                    // entries with an empty Value are skipped, so the property keeps its default.
                    foreach (XElement xee in xe.Element("Series.Custom").Elements("Setter"))
                    {
                        if (!String.IsNullOrEmpty(xee.Attribute("Value").Value))
                        {
                            s[xee.Attribute("Property").Value.ToString()] = xee.Attribute("Value").Value.ToString();
                        }
                    }

                    // Marker setters target the Series itself and are applied only when the
                    // Series.Marker section's Enabled attribute is "true".
                    if (xe.Element("Series.Marker").Attribute("Enabled").Value.ToString().ToLower() == "true")
                    {
                        mySet(xe.Element("Series.Marker").Elements("Setter"), s,typeof(Series));
                    }

                    // Series.Dalta is optional. SerieName is taken from the series after its
                    // attribute setters have run, then the Dalta setters are applied, and the
                    // record is kept in Daltas.
                    xel = xe.Element("Series.Dalta");
                    if (xel != null)
                    {
                        if (xel.Attribute("Enabled").Value.ToLower() == "true")
                        {
                            Dalta info = new Dalta();
                            info.SerieName = s.Name;
                            mySet(xel.Elements("Setter"), info,typeof(Dalta));
                            Daltas.Add(info);
                        }
                    }





                    // Adding the series here, before the custom lines and images, lets the X
                    // conversion below find a series by its chart area.
                    _Chart.Series.Add(s);
                }
            }


            // Tooltip setters fill the tipInfo object rather than any chart element, and this step
            // is outside any try.
            mySet(ChartXML.Element("Chart.ToopTip").Elements("Setter"), tipInfo, typeof(TipInfo));


            // All custom sections share this one try, so an exception in any of them ends the
            // parsing of every custom section after it.
            try
            {
                #region
                if (ChartXML.Element("Chart.ChartArea").Element("ChartArea") != null)
                {
                    xel = ChartXML.Element("Chart.Custom").Element("Lines");


                    // Each Line is sorted into one of four kinds. Disabled lines are skipped.
                    // Enabled lines whose Direct setter is "h" become HlineInfo records. Lines
                    // without an IsAb setter of value "false" become VlineInfo records filled from
                    // all setters. The rest become VlineInfo records whose X is converted
                    // separately. An enabled Line without a Direct setter makes First throw, which
                    // leaves through the shared catch.
                    foreach (XElement xe in xel.Elements("Line"))
                    {
                        IEnumerable<XElement> xees = from el in xe.Elements("Setter")
                                                     where (String)el.Attribute("Property") == "Direct"
                                                     select el;

                        if (xe.Attribute("Enabled").Value.ToString().ToLower() == "true")
                        {
                            if (xees.First().Attribute("Value").Value.ToString().ToLower() == "h")
                            {
                                HlineInfo hi = new HlineInfo();
                                mySet(xe.Elements("Setter"), hi,typeof(HlineInfo));
                                InsertHlineInfo.Add(hi);
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }


                        // A line with no IsAb = "false" setter takes every setter as given, X
                        // included.
                        xees = from el in xe.Elements("Setter")
                               where el.Attribute("Property").Value == "IsAb" && el.Attribute("Value").Value.ToString().ToLower() == "false"
                               select el;

                        if (xees.Count() == 0)
                        {
                            VlineInfo vi = new VlineInfo();
                            mySet(xe.Elements("Setter"), vi,typeof(VlineInfo));
                            InsertVlineInfo.Add(vi);
                            continue;
                        }



                        // For IsAb = "false" lines, the areaName setter names a chart area; if a
                        // series in that area has DateTime X values, X is read as a date. When
                        // there is no areaName setter, First throws inside this try and X is
                        // treated as a number.
                        bool IsDateTime = false;
                        xees = from el in xe.Elements("Setter")
                               where el.Attribute("Property").Value == "areaName"
                               select el;
                        if (xees != null)
                        {
                            try
                            {
                                foreach (Series s in _Chart.Series)
                                {
                                    Series ss = s;
                                    if (ss.ChartArea == xees.First().Attribute("Value").Value.ToString() && ss.XValueType == ChartValueType.DateTime)
                                    {
                                        IsDateTime = true;
                                        break;
                                    }

                                }
                            }
                            catch { }
                        }


                        // X is left out of this mySet call so it can be converted according to the
                        // series type below.
                        VlineInfo vii = new VlineInfo();
                        xees = from el in xe.Elements("Setter")
                               where el.Attribute("Property").Value != "X"
                               select el;

                        mySet(xees, vii,typeof(VlineInfo));


                        xees = from el in xe.Elements("Setter")
                               where el.Attribute("Property").Value == "X"
                               select el;
                        // A line with no X setter is dropped.
                        if (xees.Count() == 0)
                        {
                            continue;
                        }

                        if (IsDateTime)
                        {
                            vii.X = Convert.ToDateTime(xees.First().Attribute("Value").Value.ToString()).ToOADate();
                        }
                        else
                        {
                            try
                            {
                                vii.X = Convert.ToDouble(xees.First().Attribute("Value").Value.ToString());
                            }
                            catch
                            {
                                continue;
                            }

                        }

                        InsertVlineInfo.Add(vii);
                    }
                }

                if (ChartXML.Element("Chart.ChartArea").Element("ChartArea") != null)
                {
                    xel = ChartXML.Element("Chart.Custom").Element("Images");

                    // Images follow the same rules as vertical lines, except that the chart area
                    // is looked up through a setter named "name"; disabled images are skipped.
                    foreach (XElement xe in xel.Elements("Image"))
                    {
                        if (xe.Attribute("Enabled").Value.ToString().ToLower() == "true")
                        {
                            IEnumerable<XElement> xees = from el in xe.Elements("Setter")
                                                         where el.Attribute("Property").Value == "IsAb" && el.Attribute("Value").Value.ToString().ToLower() == "false"
                                                         select el;
                            if (xees.Count() == 0)
                            {
                                ImageInfo ii = new ImageInfo();
                                mySet(xe.Elements("Setter"), ii,typeof(ImageInfo));
                                InsertImageInfo.Add(ii);
                                continue;
                            }


                            // i receives every setter except X, and X is then converted the same
                            // way as for lines.
                            ImageInfo i = new ImageInfo();
                            bool IsDateTime = false;

                            xees = from el in xe.Elements("Setter")
                                   where el.Attribute("Property").Value == "name"
                                   select el;

                            if (xees != null)
                            {
                                try
                                {
                                    foreach (Series s in _Chart.Series)
                                    {
                                        Series ss = s;
                                        if (ss.ChartArea == xees.First().Attribute("Value").Value.ToString() && ss.XValueType == ChartValueType.DateTime)
                                        {
                                            IsDateTime = true;
                                            break;
                                        }

                                    }
                                }
                                catch { }
                            }
                            else
                            {
                                continue;
                            }



                            xees = from el in xe.Elements("Setter")
                                   where el.Attribute("Property").Value != "X"
                                   select el;

                            mySet(xees, i,typeof(ImageInfo));

                            xees = from el in xe.Elements("Setter")
                                   where el.Attribute("Property").Value == "X"
                                   select el;
                            // An image without an X setter is dropped.
                            if (xees.Count() == 0)
                            {
                                continue;
                            }

                            // A date X becomes an OADate double; a numeric X that cannot be parsed
                            // drops the image.
                            if (IsDateTime)
                            {
                                i.X = Convert.ToDateTime(xees.First().Attribute("Value").Value.ToString()).ToOADate();
                            }
                            else
                            {
                                try
                                {
                                    i.X = Convert.ToDouble(xees.First().Attribute("Value").Value.ToString());
                                }
                                catch
                                {
                                    continue;
                                }

                            }

                            InsertImageInfo.Add(i);
                        }
                    }
                }

                // Each String inside a Letter becomes its own LetterInfo, and all of them share
                // the Docking attribute of their parent Letter. Docking is assigned before the
                // setters run, so a Docking setter would replace it. A missing Letters element
                // throws inside the inner try and is skipped.
                xel = ChartXML.Element("Chart.Custom").Element("Letters");
                try
                {
                    foreach (XElement xe in xel.Elements("Letter"))
                    {

                        foreach (XElement xee in xe.Elements("String"))
                        {
                            LetterInfo info = new LetterInfo();
                            info.Docking = xe.Attribute("Docking").Value;
                            mySet(xee.Elements("Setter"), info,typeof(LetterInfo));
                            LetterList.Add(info);
                        }
                    }
                }
                catch { }

                xel = ChartXML.Element("Chart.Custom").Element("Characters");
                try
                {
                    // Characters not explicitly disabled become FontInfo records. IsAb is forced
                    // to false after the setters, so an IsAb setter has no lasting effect.
                    foreach (XElement xe in xel.Elements("Character"))
                    {

                        if (xe.Attribute("Enabled").Value.ToString().ToLower() == "false")
                        {
                            continue;
                        }

                        FontInfo info = new FontInfo();
                        mySet(xe.Elements("Setter"), info,typeof(FontInfo));
                        info.IsAb = false;
                        InsertFontInfo.Add(info);
                    }
                }
                catch { }

                // The list is cleared first, so a repeated call does not keep bars from an earlier
                // XML.
                InsertColorsBarInfo.Clear();
                xel = ChartXML.Element("Chart.Custom").Element("MultiColorsBars");
                if (xel != null && xel.Elements("Bar") != null)
                {
                    foreach (XElement xe in xel.Elements("Bar"))
                    {
                        ColorsBarInfo info = new ColorsBarInfo();
                        mySet(xe.Elements("Setter"), info, typeof(ColorsBarInfo));
                        // For each Data entry, Start and End are stored at that entry's index in
                        // two arrays sized to the number of Data elements, while every other
                        // setter appends one colour. The colour list therefore matches the arrays
                        // by index only when each Data has exactly one colour setter. For two
                        // entries with Start 0, End 10, Color and Start 10, End 20, Color, the
                        // arrays are [0, 10] and [10, 20] and the list holds two colours.
                        // Double.Parse uses the current culture.
                        if (xe.Element("Datas").Elements("Data") != null)
                        {
                            int iCount = xe.Element("Datas").Elements("Data").Count();
                            double[] maxArray = new double[iCount];
                            double[] minArray = new double[iCount];
                            List<Color> colorList = new List<Color>();

                            int index = 0;

                            foreach (XElement data in xe.Element("Datas").Elements("Data"))
                            {
                                XElement dataEl = data;
                                foreach (XElement xeSetter in dataEl.Elements("Setter"))
                                {
                                    XElement xeee = xeSetter;
                                    if (xeee.Attribute("Property").Value == "Start")
                                    {
                                        maxArray[index] = Double.Parse(xeee.Attribute("Value").Value.ToString());
                                    }
                                    else if (xeee.Attribute("Property").Value == "End")
                                    {
                                        minArray[index] = Double.Parse(xeee.Attribute("Value").Value.ToString());
                                    }
                                    else
                                    {
                                        colorList.Add(FamtStringColor(xeee.Attribute("Value").Value.ToString()));
                                    }
                                }
                                index++;
                            }
                            info.minArray = maxArray;
                            info.maxArray = minArray;
                            info.colorArray = colorList;
                        }
                        InsertColorsBarInfo.Add(info);
                    }
                }

                // Series colours are rebuilt the same way, but each Data produces exactly one
                // PointColor, so the colours stay aligned with the range arrays by index.
                InsertSeriesColorInfo.Clear();
                xel = ChartXML.Element("Chart.Custom").Element("SeriesColors");
                if (xel != null && xel.Elements("Color") != null)
                {
                    foreach (XElement xe in xel.Elements("Color"))
                    {
                        SeriesColorInfo info = new SeriesColorInfo();
                        mySet(xe.Elements("Setter"), info,typeof(SeriesColorInfo));
                        if (xe.Element("Datas").Elements("Data") != null)
                        {
                            int iCount = xe.Element("Datas").Elements("Data").Count();
                            double[] maxArray = new double[iCount];
                            double[] minArray = new double[iCount];
                            List<PointColor> colorList = new List<PointColor>();

                            int index = 0;

                            foreach (XElement data in xe.Element("Datas").Elements("Data"))
                            {
                                XElement dataEl = data;
                                PointColor pColor = new PointColor();
                                foreach (XElement xeSetter in dataEl.Elements("Setter"))
                                {
                                    XElement xeee = xeSetter;
                                    if (xeee.Attribute("Property").Value == "Start")
                                    {
                                        maxArray[index] = Double.Parse(xeee.Attribute("Value").Value.ToString());
                                    }
                                    else if (xeee.Attribute("Property").Value == "End")
                                    {
                                        minArray[index] = Double.Parse(xeee.Attribute("Value").Value.ToString());

                                    }
                                    else if (xeee.Attribute("Property").Value == "Color")
                                    {
                                        // A Color setter sets the main, secondary and border
                                        // colour at once. BorderColor or BackSecondaryColor
                                        // replace only their own part, and only when they come
                                        // after Color in document order. For example, Color then
                                        // BorderColor gives a distinct border, while BorderColor
                                        // then Color ends with all three equal.
                                        pColor.Color = FamtStringColor(xeee.Attribute("Value").Value.ToString());
                                        pColor.SecondColor = FamtStringColor(xeee.Attribute("Value").Value.ToString());
                                        pColor.BorderColor = FamtStringColor(xeee.Attribute("Value").Value.ToString());
                                    }
                                    else if (xeee.Attribute("Property").Value == "BorderColor")
                                    {
                                        pColor.BorderColor = FamtStringColor(xeee.Attribute("Value").Value.ToString());
                                    }
                                    else if (xeee.Attribute("Property").Value == "BackSecondaryColor")
                                    {
                                        pColor.SecondColor = FamtStringColor(xeee.Attribute("Value").Value.ToString());
                                    }
                                }

                                colorList.Add(pColor);
                                index++;
                            }

                            info.minArray = maxArray;
                            info.maxArray = minArray;
                            info.colorArray = colorList;
                        }
                        InsertSeriesColorInfo.Add(info);
                    }
                }
#endregion
            }
            catch (Exception) { }
            finally { }
        }

        

        /// <summary>
        /// 重载
        /// 调用此方法，通过XElement对象来绘制图表
        /// </summary>
        /// <param name="chartXml"></param>
        public void CreateByXML(XElement chartXml)
        {
            // version is set to "2.0" before any of the XML is read.
            this.version = "2.0";

            // The passed element becomes ChartXML unless it already equals it, so the
            // parameterless overload would later read the same XML. A null chartXml fails at this
            // Equals call.
            if (!chartXml.Equals(ChartXML))
            {
                ChartXML = chartXml;
            }

            // Style, border skin, title and tooltip are handled as in the parameterless overload,
            // but are read from chartXml directly.
            try
            { mySet(chartXml.Element("Chart.Style").Elements("Setter"), _Chart,typeof(Chart)); }
            catch { }

            try
            { mySet(chartXml.Element("Chart.BorderSkin").Elements("Setter"), _Chart.BorderSkin,typeof(BorderSkin)); }
            catch { }

            XElement xel = chartXml.Element("Chart.Title");
            #region
            if (xel.Attribute("Enabled").Value.ToString().ToLower() == "true")
            {
                Title t = new Title();
                mySet(xel.Elements("Setter"), t,typeof(Title));
                t.Font = FontSet(xel.Element("Font").Elements("Setter"));
                _Chart.Titles.Add(t);
            }
            mySet(chartXml.Element("Chart.ToopTip").Elements("Setter"), tipInfo, typeof(TipInfo));

            // Every child of Chart.ChartArea, whatever its name, is passed to AddChartAreaByXml;
            // the parameterless overload reads only ChartArea elements. This overload does not
            // read the Chart.Custom section.
            foreach (XElement xe in chartXml.Element("Chart.ChartArea").Elements())
            {
                AddChartAreaByXml(xe, false,true);
            }

            // Areas are processed before series. Each series takes its area name from the Value of
            // the Setter whose property is ChartArea in Series.Attribute, found through
            // FindChildByPropertyName, and that name is passed with the series element to
            // AddSeriesByXml.
            foreach (XElement xe in chartXml.Element("Chart.Series").Elements())
            {
                String AreaName = FindChildByPropertyName(xe.Element("Series.Attribute"), "ChartArea").Attribute("Value").Value;
                AddSeriesByXml(AreaName, xe, false,true);
            }

            #endregion
        }
    }
}
