/*
 * Keeps the WinForms chart in step with its XML description, ChartXML: each ChartArea and Series
 * stores its own XElement in Tag, and adding, removing or renaming one changes both the chart
 * object and that XML. Adding an area also re-stacks every area vertically through
 * AutoAdjustChartAreaSize, which keeps X-axis labels only on the bottom area. An area's
 * attachments (letters, characters, lines, color bars) are read from its XML into the shared
 * lists, after the entries already held for that area name are removed, so reloading does not
 * leave duplicates. Letters are then grouped by docking side and placed as RotateLabel controls
 * around the chart. ChartXML must be set before areas or series are added, and every area and
 * series Tag must hold its XElement for the remove and rename paths to work.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using ChartUtil.UtilControl;
using System.Linq.Expressions;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface
    { 
        /// <summary>
        /// Adds the area named in xml, or reuses an existing one of that name, then moves its XML
        /// into the Chart.ChartArea container and applies the XML's attributes to it. isAuto
        /// decides whether a new area takes its name from the XML. isInParent means xml already
        /// sits in the document, so the existing XML is neither removed nor appended again. Returns
        /// null only when ChartXML is null.
        /// </summary>
        private ChartArea AddChartAreaByXml(XElement xml, bool isAuto, bool isInParent)
        {
            version = "2.0";
            ChartArea rtnCA = null;
            if (null == ChartXML) return rtnCA;

            //隨著chart area的加入，一定也要把其相關的element一併加入
            XElement XeleChartArea = ChartXML.Element("Chart.ChartArea");
            
            // The name comes from the Setter whose Property is "Name"; if there is none,
            // FindChildByPropertyName returns null and this line throws.
            string ChartAreaName = FindChildByPropertyName(xml.Element("ChartArea.Attribute"), "Name").Attribute("Value").Value;

            rtnCA = _Chart.ChartAreas.FindByName(ChartAreaName);

            if (null == (object)rtnCA)
            {   //不存在元件中
                rtnCA = new ChartArea();

                // With isAuto the XML name is not copied onto the new area, so the area is added
                // with whatever name it has after Add, and that name is written back into the XML
                // further down.
                if (!isAuto)
                {
                    #region 創建時Xml變名稱
                    XElement xeleAttri = xml.Element("ChartArea.Attribute");
                    rtnCA.Name = FindChildByPropertyName(xeleAttri, "Name").Attribute("Value").Value;
                    #endregion
                }
                _Chart.ChartAreas.Add(rtnCA);
            }
            else
            {
                // For an area that already exists, the first XML entry with the same name is
                // removed so the incoming xml replaces it rather than sitting beside it.
                if (!isInParent)
                {
                    int c = XeleChartArea.Elements().Count();
                    for (int i = 0; i < c; i++)
                    {
                        if (FindChildByPropertyName(XeleChartArea.Elements().ElementAt(i).Element("ChartArea.Attribute"), "Name").Attribute("Value").Value.Equals(ChartAreaName))
                        {
                            XeleChartArea.Elements().ElementAt(i).Remove();
                            break;
                        }
                    }
                }
            }

            if (!isInParent)
                XeleChartArea.Add(xml);

            // Tag must be set before the size adjustment, because setAlignChartArea reads the Tag
            // XML of every area after the first, and that includes this one.
            rtnCA.Tag = xml;
            AutoAdjustChartAreaSize();

            //更新ele數值為正確
            xml.Attribute("Note").Value = rtnCA.Name;
            XElement xeleAttribute = xml.Element("ChartArea.Attribute");
            FindChildByPropertyName(xeleAttribute, "Name").Attribute("Value").Value = rtnCA.Name;
            foreach (XElement xeleLetter in xml.Element("ChartArea.Letters").Elements())
            {
                XElement xeleSetter = xeleLetter;
                FindChildByPropertyName(xeleSetter, "areaName").Attribute("Value").Value = rtnCA.Name;
            }
            foreach (XElement xeleCharacter in xml.Element("ChartArea.Characters").Elements())
            {
                XElement xeleSetter = xeleCharacter;
                FindChildByPropertyName(xeleSetter, "areaName").Attribute("Value").Value = rtnCA.Name;
            }
            // Attributes are applied last, once the XML already carries the final name.
            SetChartAreaAttributes(rtnCA, (XElement)rtnCA.Tag, true);

            return rtnCA;
        }

        /// <summary>
        /// Stacks all areas top to bottom in chart percentage units, each after the first aligned
        /// with the first, with X-axis labels shown only on the bottom area.
        /// </summary>
        public void AutoAdjustChartAreaSize() //前端控件 動態 AutoAdjustChartAreaSize
        { 
            const int XAxisLabelHeight = 3; //要去掉前端的xAxisLabelSize
            // Nothing is laid out for zero areas, or for 100 or more.
            float areaCount = _Chart.ChartAreas.Count;
            if ((areaCount > 0) && (areaCount < 100))
            {
                int bodyWidth = _Chart.Size.Height;
                // Although named bodyWidth, the value is the chart height. Example: with a height
                // of 300, smaller = 3 / 300 * 900 = 9; with 3 areas, nextTop = (96 - 9 - 0.8 * 2)
                // / 3 ≈ 28.47 percent per area.
                float smaller = XAxisLabelHeight / (float)bodyWidth * 900;
                float nextTop = (float)((96f - smaller - 0.8 * (areaCount - 1f)) / areaCount);
                
                float top = 2f;
                ElementPosition NextPosition = new ElementPosition();
                ElementPosition NextInnerPosition = new ElementPosition();
                for (int i = 0; i < areaCount; i++)
                {
                    ChartArea ca = _Chart.ChartAreas[i];
                    if (0 == i)
                    {   //First ChartArea
                        // ElementPosition is an object, so these assignments change the first
                        // area's Position directly, and NextPosition then supplies X, Y and Width
                        // for the areas below it.
                        NextPosition = ca.Position;
                        NextInnerPosition = ca.InnerPlotPosition;
                        NextPosition.X = 1;
                        NextPosition.Y = top;

                        // A Position of zero width or height means no size was given yet, so a
                        // width of 96 percent is used.
                        if (NextPosition.Width == 0 || NextPosition.Height == 0)
                        {
                            //內容還沒看有提供任何chart的預設值，先供96的寬度
                            NextPosition.Width = 96;
                        }
                        // Only the last area gets the extra height smaller, room for its X-axis
                        // labels; when there is just one area that is the first area.
                        ChangeChartAreaPosition(ca.Name, NextPosition.X, NextPosition.Y, NextPosition.Width, ((areaCount - 1f) == i) ? (nextTop + smaller) : nextTop);
                    }
                    else
                    {
                        // Each later area is aligned with the first and takes the first area's
                        // inner plot position, so the plot regions line up.
                        setAlignChartArea(ca, _Chart.ChartAreas[0].Name);
                        ca.InnerPlotPosition = NextInnerPosition;

                        XElement xeleTag = (XElement)ca.Tag;
                        // The step is truncated to an integer. Example: nextTop ≈ 28.47 gives a
                        // step of (int)29.27 = 29, so with Y = 2 the second area starts at 31, the
                        // third at 60 and gets height ≈ 37.47.
                        float top1 = NextPosition.Y + i * (int)(nextTop + 0.8);
                        float smaller1 = ((areaCount - 1f) == i) ? (nextTop + smaller) : nextTop;
                        ChangeChartAreaPosition(ca.Name, NextPosition.X, top1, NextPosition.Width, smaller1);
                    }
                    // Only the bottom area shows X-axis labels; the others hide them so stacked
                    // areas do not repeat the axis.
                    if ((areaCount - 1f) == i)
                    {
                        SetChartAreaAxisLabelVisibility(ca, "AxisX", true);
                    }
                    else
                    {
                        SetChartAreaAxisLabelVisibility(ca, "AxisX", false);
                    }
                }
            }
        }

        /// <summary>
        /// 設定區域間波動相同
        /// </summary>
        private bool setAlignChartArea(ChartArea ca, string alignedAreaName)
        {
            // Returns false and changes nothing if ca is null or no area named alignedAreaName
            // exists; on success, sets the alignment both on the chart object and in the area's
            // XML AlignWithChartArea setter, which must exist.
            bool rtn = false;
            if (null != (object)ca)
            {
                ChartArea caOther = _Chart.ChartAreas.FindByName(alignedAreaName);
                if (null != (object)caOther)
                {
                    ca.AlignWithChartArea = alignedAreaName;
                    XElement xeleAttribute = ((XElement)ca.Tag).Element("ChartArea.Attribute");
                    FindChildByPropertyName(xeleAttribute, "AlignWithChartArea").Attribute("Value").Value = alignedAreaName;
                    rtn = true;
                }
            }

            return rtn;
        }

        private void RemoveLettersByAreaName(string areaName)
        {
            // Removes in place: the index moves on only when nothing was removed, so adjacent
            // matches are not skipped. A null or empty LetterList simply ends the loop.
            int i = 0;
            bool dowhile = true;
            while (dowhile)
            {
                if (LetterList != null && LetterList.Count > 0 && LetterList.Count > i)
                {
                    if (LetterList[i].areaName.Equals(areaName))
                    {
                        LetterList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    dowhile = false;
                }
            }
        }

        /// <summary>
        /// 移除chart area元素。
        /// </summary>
        /// <param name="areaName">要移除的chart area，必須是存在於chart中</param>
        /// <param name="isDelete">移除的chart area是否刪除，預設為false</param>
        public bool RemoveChartArea(string areaName, bool isDelete = false)
        {
            // Returns false when no area has that name. Otherwise it removes the area from the
            // chart, detaches its Tag XML from the document, and drops its characters, letters and
            // child controls by name.
            bool rtn = false;
            ChartArea ca = _Chart.ChartAreas.FindByName(areaName);
            if (null != (object)ca)
            {
                XElement xe = (XElement)ca.Tag;

                _Chart.ChartAreas.Remove(ca);
                xe.Remove();

                RemoveCharactersByAreaName(ca.Name);
                RemoveLettersByAreaName(ca.Name);
                RemoveControlByAreaName(areaName);
                // Dispose only happens when isDelete is true; setting ca to null affects this
                // local variable only.
                if (isDelete)
                {
                    ca.Dispose();
                    ca = null;
                }

                rtn = true;
            }
            return rtn;
        }

        private void RemoveControlByAreaName(string areaName)
        {
            // Same in-place pattern as letter removal: the index moves on only when the control at
            // it is kept.
            int i = 0;
            while (i < _Chart.Controls.Count)
            {
                // Children that are not IGetChartsInfo (the hover tip panel) are skipped.
                IGetChartsInfo controlStub = _Chart.Controls[i] as IGetChartsInfo;
                if (null != controlStub)
                {
                    if (areaName.Equals(controlStub.GetAreaName()))
                    {
                        _Chart.Controls.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }
        }
      
        /// <summary>
        /// 移除series的元素。
        /// </summary>
        /// <param name="seriesName">要移除的series元素必須存在於chart元件當中</param>
        public bool RemoveSeries(string seriesName)
        {
            // Removes the series from the chart and detaches its Tag XML from the document;
            // returns false if no series has that name.
            bool rtn = false;
            Series s = _Chart.Series.FindByName(seriesName);
            if (null != (object)s)
            {
                XElement xe = (XElement)s.Tag;

                _Chart.Series.Remove(s);
                xe.Remove();
                rtn = true;
            }
            return rtn;
        }

        /// <summary>
        /// 移除元件中所有chart area的xml元素(不會移除chart元件的chart area)
        /// </summary>
        private void RemoveAllChartAreaXml()
        {
            // Only the XML is detached. The chart areas stay, and their Tag still refers to the
            // detached element.
            foreach (ChartArea ca in _Chart.ChartAreas)
            {
                XElement xe = (XElement)ca.Tag;
                xe.Remove();
            }
        }

        /// <summary>
        /// 移除元件中所有series的xml元素(不會移除chart元件的series)
        /// </summary>
        private void RemoveAllSeriesXml()
        {
            // Only the XML is detached. The series stay, and their Tag still refers to the
            // detached element.
            foreach (Series s in _Chart.Series)
            {
                XElement xe = (XElement)s.Tag;
                xe.Remove();
            }
        }

        /// <summary>
        /// 透過Property名稱在此元素(pxel)中尋找並回傳第一個相符合的元素
        /// </summary>
        /// <param name="pxel">透過在此xelement中尋找名稱為name的元素</param>
        /// <param name="name">此元素下的Attribute的Property</param>
        private XElement FindChildByPropertyName(XElement pxel, string name)
        {
            // Scans the direct children in order and returns the first whose Property attribute
            // equals name, or null when none does. A child without a Property attribute makes this
            // throw. Elements() is enumerated again at each step, so the cost grows with the
            // square of the child count.
            XElement rtn = null;
            for (int i = 0; i < pxel.Elements().Count(); i++)
            {
                if (pxel.Elements().ElementAt(i).Attribute("Property").Value.Equals(name))
                {
                    rtn = pxel.Elements().ElementAt(i);
                    break;
                }
            }
            return rtn;
        }

        /// <summary>
        /// 將xml的元素新增至指定名稱的chart area內並回傳新增後的series
        /// </summary>
        /// <param name="areaName">指定chart area(tag)的名稱</param>
        /// <param name="isAuto">是否自動判斷內部chart存在，自動填充chart area name</param>
        /// <param name="xml">xml內容</param>
        /// <returns>新建的series</returns>
        public Series AddSeriesByXml(string areaName, XElement xml, bool isAuto = true)
        {
            // The public entry always treats xml as new to the document, so it is appended to
            // Chart.Series.
            return AddSeriesByXml(areaName, xml, isAuto, false);
        }

        /// <summary>
        /// Binds xml to the series of the same name, creating it if absent, and places it in
        /// areaName. Returns null when ChartXML is null.
        /// </summary>
        private Series AddSeriesByXml(string areaName, XElement xml, bool isAuto, bool isInParent)
        {
            Series rtnS = null;
            if (null == ChartXML) return rtnS;

            //【設定series的chart area】
            foreach (XElement XeleSetter in xml.Element("Series.Attribute").Elements("Setter"))
            {
                // Only the first ChartArea setter is rewritten, so the XML names the area passed
                // in before the series is created.
                if (XeleSetter.Attribute("Property").Value.Equals("ChartArea"))
                {
                    XeleSetter.Attribute("Value").Value = areaName;
                    break;
                }
            }

            //隨著series的加入，一定也要把其相關的element一併加入
            XElement XeleSeries = ChartXML.Element("Chart.Series");
            string SeriesName = FindChildByPropertyName(xml.Element("Series.Attribute"), "Name").Attribute("Value").Value;

            rtnS = _Chart.Series.FindByName(SeriesName);

            if (null == (object)rtnS)
            {   //當無existsSeriesName名稱的series時，才會新增
                rtnS = new Series();

                if (!isAuto)
                {
                    #region 創建時Xml變名稱
                    XElement xeleAttri = xml.Element("Series.Attribute");
                    rtnS.Name = FindChildByPropertyName(xeleAttri, "Name").Attribute("Value").Value;
                    #endregion
                }

                _Chart.Series.Add(rtnS);
            }
            else
            {
                // For an existing series, its first XML entry of the same name is removed so the
                // incoming xml replaces it.
                if (!isInParent)
                {
                    int c = XeleSeries.Elements().Count();
                    for (int i = 0; i < c; i++)
                    {
                        if (FindChildByPropertyName(XeleSeries.Elements().ElementAt(i).Element("Series.Attribute"), "Name").Attribute("Value").Value.Equals(SeriesName))
                        {
                            XeleSeries.Elements().ElementAt(i).Remove();
                            break;
                        }
                    }
                }
            }

            
            if (!isInParent)
                XeleSeries.Add(xml);
            // The chart area is set here again because it is not read from the XML at this point;
            // SetSeriesAttributes below then applies the rest of the XML.
            rtnS.ChartArea = areaName;
            rtnS.Tag = xml;

            XElement xeleAttribute = xml.Element("Series.Attribute");
            // Name and Note are rewritten with the series' actual name, which may come from the
            // chart when isAuto left the new series unnamed.
            FindChildByPropertyName(xeleAttribute, "Name").Attribute("Value").Value = rtnS.Name;

            xml.Attribute("Note").Value = rtnS.Name;

            SetSeriesAttributes(rtnS, xml);
            return rtnS;
        }

        /// <summary>
        /// 取得特定指定名稱字串的chart area名稱
        /// </summary>
        /// <param name="areaName">指定的名稱字串</param>
        /// <returns>特定名稱字串的list</returns>
        public List<string> GetChartAreasBySimilarName(string areaName)
        {
            // Uses a case-sensitive substring test, so an empty areaName matches every area.
            List<string> rtnList = new List<string>();
            foreach (ChartArea ca in _Chart.ChartAreas)
            {
                if (ca.Name.Contains(areaName))
                {
                    rtnList.Add(ca.Name);
                }
            }
            return rtnList;
        }

        /// <summary>
        /// 手動改變chart area的名稱。
        /// </summary>
        /// <param name="oldName">舊有的chart area名稱，必須存在於chart中</param>
        /// <param name="newName">新的chart area接下來的名稱</param>
        public bool ChangeChartAreaName(string oldName, string newName)
        {
            // Returns false if any step throws, including when no area is named oldName (ca is
            // then null). Steps already done are not rolled back.
            bool rtn = false;
            try
            {
                #region 改變Chart的部分
                ChartArea ca = _Chart.ChartAreas.FindByName(oldName);
                ca.Name = newName;
                #endregion

                #region 改變Xml的部分
                XElement xeleTag = (XElement)ca.Tag;

                //更新ele數值為正確
                xeleTag.Attribute("Note").Value = newName;
                XElement xeleAttribute = xeleTag.Element("ChartArea.Attribute");
                FindChildByPropertyName(xeleAttribute, "Name").Attribute("Value").Value = newName;
                foreach (XElement xeleLetter in xeleTag.Element("ChartArea.Letters").Elements())
                {
                    XElement xeleSetter = xeleLetter;
                    FindChildByPropertyName(xeleSetter, "areaName").Attribute("Value").Value = newName;
                }
                foreach (XElement xeleCharacter in xeleTag.Element("ChartArea.Characters").Elements())
                {
                    XElement xeleSetter = xeleCharacter;
                    FindChildByPropertyName(xeleSetter, "areaName").Attribute("Value").Value = newName;
                }
                #endregion

                // oldName is passed so that entries still held under the old name are removed; the
                // attachments are then reloaded from the XML, which already carries newName.
                SetChartAreaAttachment(oldName, ref xeleTag, false);
                // Series that pointed at the old name are moved last, once the area has its new
                // name.
                ChangeSeriesArea(oldName, newName);
                rtn = true;
            }
            catch (Exception ex) { }
            finally { }
            return rtn;
        }

        public void ChangeSeriesArea(string oldAreaName, string newAreaName)
        {
            foreach (Series s in _Chart.Series)
            {
                // Only the series property is changed, not the Series collection, so changing it
                // inside the foreach is allowed.
                if (s.ChartArea.Equals(oldAreaName))
                {
                    ChangeSeriesArea(s, newAreaName);
                }
            }
        }

        /// <summary>
        /// 手動改變series所屬的chart area
        /// </summary>
        /// <param name="s">指定的series</param>
        /// <param name="newAreaName">指定的chart area名稱，必須存在於chart中</param>
        public void ChangeSeriesArea(Series s, string newAreaName)
        {
            #region 改變chart內series的屬性指定chart area部分
            // Changes the area on the chart object and in the series XML; the XML must contain a
            // Series.Attribute element.
            s.ChartArea = newAreaName;
            #endregion

            #region 改變xml內series的屬性指定chart area部分
            XElement xeleTag = (XElement)s.Tag;
            foreach (XElement xeleSetter in xeleTag.Element("Series.Attribute").Elements("Setter"))
            {
                if (xeleSetter.Attribute("Property").Value.Equals("ChartArea"))
                {
                    xeleSetter.Attribute("Value").Value = newAreaName;
                    break;
                }
            }
            #endregion
        }
	
		/// <summary>
		/// Rebuilds the area's attachment lists from caXml in a fixed order: letters, characters,
		/// lines, color bars. Each kind first removes what is held under caName, then adds from the
		/// XML, so a repeat call does not duplicate entries.
		/// </summary>
		public void SetChartAreaAttachment(string caName, ref XElement caXml, bool isSetLocation)
        {
            #region Letters
            XElement xeLetters = caXml.Element("ChartArea.Letters");
            SetChartAreaLetters(caName, ref xeLetters, isSetLocation);
            #endregion

            #region Characters
            XElement xeCharacters;
            // Any exception, for example a missing ChartArea.Characters element, ends character
            // loading quietly; characters already added stay.
            try
            {
                xeCharacters = caXml.Element("ChartArea.Characters");
                RemoveCharactersByAreaName(caName);
                foreach (XElement xeCharacter in xeCharacters.Elements("Character"))
                {
                    // The test is case-insensitive, and only an explicit "false" skips a
                    // character; any other value loads it.
                    if (xeCharacter.Attribute("Enabled").Value.ToString().ToLower() == "false")
                    {//非使用中，不解。
                        continue;
                    }
                    var info = new FontInfo();
                    mySet(xeCharacter.Elements("Setter"), info, typeof(FontInfo));
                    // IsAb is forced to false after mySet, so the XML cannot set it for
                    // characters.
                    info.IsAb = false;

                    InsertFontInfo.Add(info);
                }
            }
            catch
            { }
            #endregion

            #region Lines
            // Unlike characters, this part has no try, so a missing ChartArea.Lines element or a
            // line without a Direct setter throws out of the method.
            XElement xeLines = caXml.Element("ChartArea.Lines");
            RemoveLinesByAreaName(caName);
            foreach (XElement item in xeLines.Elements("Line"))
            {
                var el = item.Elements("Setter").Where(e => (string)e.Attribute("Property") == "Direct");
                if (item.Attribute("Enabled").Value.ToString().ToLower() == "true")
                {
                    // Direct "h" (any case) makes a horizontal line; every other value takes the
                    // vertical branch.
                    if (el.First().Attribute("Value").Value.ToString().ToLower() == "h")
                    {
                        var info = new HlineInfo();
                        mySet(item.Elements("Setter"), info, typeof(HlineInfo));
                        InsertHlineInfo.Add(info);
                    }
                    else
                    {
                        // A vertical line is loaded as-is unless it has IsAb set to "false"; only
                        // then is its X converted using the axis type below.
                        el = item.Elements("Setter").Where(e => (e.Attribute("Property").Value == "IsAb" && e.Attribute("Value").Value.ToString().ToLower() == "false"));
                        if (el.Count() == 0)
                        {
                            var info = new VlineInfo();
                            mySet(item.Elements("Setter"), info, typeof(VlineInfo));
                            InsertVlineInfo.Add(info);
                        }
                        else
                        {
                            bool isDateTime = false;
                            el = item.Elements("Setter").Where(e => (e.Attribute("Property").Value == "areaName"));
                            // Where never returns null, so this test is always true; a line
                            // without an areaName setter makes First throw, which the catch
                            // absorbs, and isDateTime stays false.
                            if (el != null)
                            {
                                try
                                {
                                    foreach (Series s in this._Chart.Series)
                                    {
                                        // The line counts as a date when any series in its area
                                        // has DateTime X values.
                                        if (s.ChartArea == el.First().Attribute("Value").Value.ToString() && s.XValueType == ChartValueType.DateTime)
                                        {
                                            isDateTime = true;
                                            break;
                                        }
                                    }
                                }
                                catch
                                { }
                            }

                            var info = new VlineInfo();
                            // Every setter except X is applied through mySet; X is converted by
                            // hand below.
                            el = item.Elements("Setter").Where(e => e.Attribute("Property").Value != "X");
                            mySet(el, info, typeof(VlineInfo));

                            el = item.Elements("Setter").Where(e => e.Attribute("Property").Value == "X");
                            // A line with no X setter is skipped.
                            if (el.Count() == 0)
                            { continue; }
                            if (isDateTime)
                            {
                                // Dates are parsed with the current culture and stored as an OLE
                                // Automation date, the number the chart uses for DateTime X
                                // values.
                                info.X = Convert.ToDateTime(el.First().Attribute("Value").Value.ToString()).ToOADate();
                            }
                            else
                            {
                                try
                                {
                                    // The number is parsed with the current culture, for example
                                    // "2.5" becomes 2.5; a value that does not parse skips the
                                    // line.
                                    info.X = Convert.ToDouble(el.First().Attribute("Value").Value.ToString());
                                }
                                catch
                                { continue; }
                            }
                            InsertVlineInfo.Add(info);
                        }
                    }
                }
            }
            #endregion

            #region ColorBar
            XElement xeConttainer = caXml.Element("ChartArea.MultiColorsBars");
            RemoveColorBarsByAreaName(caName);
            // The container may be missing; Elements never returns null, so the second test is
            // always true.
            if (xeConttainer != null && xeConttainer.Elements("Bar") != null)
            {
                foreach (XElement xele in xeConttainer.Elements("Bar"))
                {
                    var info = new ColorsBarInfo();
                    mySet(xele.Elements("Setter"), info, typeof(ColorsBarInfo));

                    // Elements never returns null, so this test is always true; a Bar without a
                    // Datas element throws here.
                    if (xele.Element("Datas").Elements("Data") != null)
                    {
                        int cnt = xele.Element("Datas").Elements("Data").Count();
                        double[] minArray = new double[cnt];
                        double[] maxArray = new double[cnt];
                        List<Color> colorArray = new List<Color>();

                        // i indexes the Data entries. Start fills minArray[i] and End fills
                        // maxArray[i], while any other setter is treated as a color and appended
                        // to colorArray. Example: two Data entries, each with Start, End and one
                        // color, give two mins, two maxes and two colors in the same order.
                        int i = 0;
                        foreach (XElement xele2 in xele.Element("Datas").Elements("Data"))
                        {
                            foreach (XElement xele3 in xele2.Elements("Setter"))
                            {
                                if (xele3.Attribute("Property").Value == "Start")
                                {
                                    minArray[i] = Double.Parse(xele3.Attribute("Value").Value.ToString());
                                }
                                else if (xele3.Attribute("Property").Value == "End")
                                {
                                    maxArray[i] = Double.Parse(xele3.Attribute("Value").Value.ToString());
                                }
                                else
                                {
                                    colorArray.Add(FamtStringColor(xele3.Attribute("Value").Value.ToString()));
                                }
                            }
                            i++;
                        }
                        info.minArray = minArray;
                        info.maxArray = maxArray;
                        info.colorArray = colorArray;
                    }
                    InsertColorsBarInfo.Add(info);
                }
            }
            #endregion
        }
		
		
		/// <summary>
		/// Clears the area's letters from LetterList, then removes and disposes the RotateLabel
		/// controls tied to the area.
		/// </summary>
		private void RemoveRotateLabelByAreaName(string areaName)
        {
            RemoveLettersByAreaName(areaName);

            int i = 0;
            while (i < _Chart.Controls.Count)
            {
                Control c = _Chart.Controls[i];
                // The type must match exactly, so a control of a type derived from RotateLabel is
                // kept.
                if (typeof(RotateLabel).Equals(c.GetType()))
                {
                    if (areaName.Equals(((RotateLabel)c).Info.areaName))
                    {
                        _Chart.Controls.RemoveAt(i);
                        c.Dispose();
                        c = null;
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// 將文字標示的元素設為傳入的area內容
        /// </summary>
        private void SetChartAreaLetters(string oldName, ref XElement xeNodeLetters, bool isSetLocation)
        {
            // The area's old labels are cleared first, then its letters are reloaded from XML and
            // labels for all letters are laid out again.
            RemoveRotateLabelByAreaName(oldName);

            #region 解xml並自行載入list
            try
            {
                // Any exception stops parsing quietly, and letters added before it stay in
                // LetterList.
                foreach (XElement xele in xeNodeLetters.Elements("String"))
                {
                    var iProp = new LetterInfo();
                    mySet(xele.Elements("Setter"), iProp, typeof(LetterInfo));

                    //setting after myset
                    LetterList.Add(iProp);
                    // Tag holds the String element each letter came from.
                    iProp.Tag = xele;
                }
            }
            catch
            { }
            #endregion

            CategroyAndCreateLetters(isSetLocation);
        }

        //將文字分類(top,down,right,left方位)，並實作與修改
        private void CategroyAndCreateLetters(bool isSetLocation)
        {
            Graphics ChartGDI = null;
            try
            {
                // The Graphics from this control is only used for measuring text, and it is
                // disposed in finally even when layout throws.
                ChartGDI = this.CreateGraphics();
                string[] strDocking = { "Top", "Bottom", "Left", "Right" };

                List<LetterInfo> lStrTop = new List<LetterInfo>();
                List<LetterInfo> lStrBottom = new List<LetterInfo>();
                List<LetterInfo> lStrLeft = new List<LetterInfo>();
                List<LetterInfo> lStrRight = new List<LetterInfo>();
                // Letters are sorted into sides by an exact, case-sensitive match of Docking. A
                // letter with any other Docking value is not laid out.
                for (int i = 0; i < strDocking.Length; i++)
                {
                    foreach (LetterInfo ip in LetterList)
                    {
                        if (ip.Docking != strDocking[i].ToString())
                            continue;

                        switch (i)
                        {
                            case 0:
                                { lStrTop.Add(ip); break; }
                            case 1:
                                { lStrBottom.Add(ip); break; }
                            case 2:
                                { lStrLeft.Add(ip); break; }
                            case 3:
                                { lStrRight.Add(ip); break; }
                            default:
                                break;
                        }
                    }
                }

                // The order of these calls matches the order of strDocking, so each list goes with
                // its own side.
                CreateOrSetLetters(ref lStrTop, ref ChartGDI, strDocking[0], isSetLocation);
                CreateOrSetLetters(ref lStrBottom, ref ChartGDI, strDocking[1], isSetLocation);
                CreateOrSetLetters(ref lStrLeft, ref ChartGDI, strDocking[2], isSetLocation);
                CreateOrSetLetters(ref lStrRight, ref ChartGDI, strDocking[3], isSetLocation);
            }
            catch(Exception ex)
            {

            }
            finally
            {
                if (ChartGDI != null)
                {
                    ChartGDI.Dispose();
                    ChartGDI = null;
                }
            }
        }

        /// <summary>
        /// Places one side's letters in pixels. Top and Bottom centre a single row across this
        /// control's width. Left and Right centre one column per chart area, using that area's
        /// percentage position.
        /// </summary>
        private void CreateOrSetLetters(ref List<LetterInfo> list, ref Graphics ChartGDI, string dock, bool isSetLocation)
        {
            float x = 0;
            float y = 0;
            float sumW = 0;
            float maxH = 0;
            LetterInfo item;
            SizeF f;
            switch (dock)
            {
                case "Top":
                    if(RemoveSameLabel)
                        RemoveSameString(ref list);
                    list = SortElements(list);
                    SumLetterWidthHeight(ChartGDI, list, out sumW, out maxH);

                    //找中心點的xy座標
                    x = (this.Width - sumW) / 2;
                    foreach (LetterInfo Letter in list)
                    {
                        item = Letter;
                        y = Convert.ToInt32(item.padding);
                        f = MeasuringWord(ref ChartGDI, item);

                        SetOrCreateRotateLabel(item, new Point((int)x, (int)y), new Size((int)f.Width, (int)f.Height), isSetLocation);

                        x += (f.Width + 10);
                    }
                    break;
                case "Bottom":
                    if (RemoveSameLabel)
                        RemoveSameString(ref list);
                    list = SortElements(list);

                    SumLetterWidthHeight(ChartGDI, list, out sumW, out maxH);

                    //找中心點的xy座標
                    x = (this.Width - sumW) / 2;
                    foreach (LetterInfo Letter in list)
                    {
                        item = Letter;
                        // maxH from SumLetterWidthHeight keeps every bottom label on the same
                        // baseline, padding above the lower edge.
                        y = this.Height - maxH - Convert.ToInt32(item.padding);
                        f = MeasuringWord(ref ChartGDI, item);

                        SetOrCreateRotateLabel(item, new Point((int)x, (int)y), new Size((int)f.Width, (int)f.Height), isSetLocation);

                        x += (f.Width + 10);
                    }
                    break;
                case "Left":
                    // Left and Right skip duplicate removal and sorting; letters keep LetterList
                    // order and are grouped by areaName.
                    foreach (ChartArea item_ca in _Chart.ChartAreas)
                    {
                        var ca = item_ca;
                        List<LetterInfo> cal = new List<LetterInfo>();
                        foreach (LetterInfo Letter in list)
                        {
                            item = Letter;
                            if (item.areaName == ca.Name)
                            {
                                cal.Add(item);
                            }
                        }

                        SumLetterWidthHeight(ChartGDI, cal, out sumW, out maxH);
                        // y is the lower end of a block of length sumW centred on the area.
                        // Example: with a height of 400, an area with Y = 10 and Height = 40 spans
                        // 40 to 200 px, so with sumW = 60, y = 40 + (160 + 60) / 2 = 150.
                        y = ca.Position.Y / 100 * this.Height + (this.Height * ca.Position.Height / 100 + sumW) / 2;

                        foreach (LetterInfo Letter in cal)
                        {
                            item = Letter;
                            x = Convert.ToInt32(item.padding);
                            f = MeasuringWord(ref ChartGDI, item);

                            // The measured width serves as the vertical extent: each label ends at
                            // y, and y moves up by width plus 10, so the column builds upward.
                            SetOrCreateRotateLabel(item, new Point((int)x, (int)y - (int)f.Width), new Size((int)f.Width, (int)f.Height), isSetLocation);

                            y -= (f.Width + 10);
                        }
                    }
                    break;
                case "Right":
                    foreach (ChartArea item_ca in _Chart.ChartAreas)
                    {
                        var ca = item_ca;

                        List<LetterInfo> cal = new List<LetterInfo>();
                        foreach (LetterInfo Letter in list)
                        {
                            item = Letter;
                            if (item.areaName == ca.Name)
                            {
                                cal.Add(item);
                            }
                        }

                        SumLetterWidthHeight(ChartGDI, cal, out sumW, out maxH);
                        // Here y is the upper end of the centred block, and labels stack downward
                        // by width plus 10.
                        y = (this.Height * ca.Position.Height / 100 - sumW) / 2 + ca.Position.Y / 100 * this.Height;
                        foreach (LetterInfo Letter in cal)
                        {
                            item = Letter;
                            // The column sits maxH plus padding in from the right edge, so every
                            // label in it shares one x.
                            x = this.Width - maxH - Convert.ToInt32(item.padding);
                            f = MeasuringWord(ref ChartGDI, item);

                            SetOrCreateRotateLabel(item, new Point((int)x, (int)y), new Size((int)f.Width, (int)f.Height), isSetLocation);

                            y += (f.Width + 10);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
