/*
 * Configures the axes, grids and tick marks of named chart areas in the wrapped _Chart, and queues
 * text, image and line overlays for those areas. Each axis method finds its area by comparing area
 * names case-insensitively with the argument after spaces are removed from the argument. It then
 * maps one of four tokens (x_bottom, x_top, y_left, y_right) to AxisX, AxisX2, AxisY or AxisY2,
 * and any other token changes nothing. Style settings arrive as strings of key:value pairs
 * separated by semicolons and are parsed in place; values that fail to parse mostly leave the
 * current or default setting. The insert methods touch no axis: they build FontInfo, ImageInfo,
 * VlineInfo or HlineInfo records and append them to the InsertFontInfo, InsertImageInfo,
 * InsertVlineInfo and InsertHlineInfo lists, most of them flagged as absolute or relative.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        /// <summary>
        /// Sets the format string of one axis's labels, for example "0.00" or "N0". For x_top and
        /// y_right the secondary axis is also switched on explicitly rather than left in its
        /// automatic state.
        /// </summary>
        public void set_axis_labelFormat(string axis, string format, string areaName)
        {
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                // Case is ignored, and spaces are removed from areaName but not from the area's
                // own Name. So "Chart Area1" finds an area named "ChartArea1" but never one named
                // "Chart Area1". Every area is visited; the loop does not stop at the first match.
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    // The token is matched after removing spaces and ignoring case, so "X_Bottom"
                    // and "x_ bottom" both select AxisX; an unknown token falls through with no
                    // change.
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            item.AxisX.LabelStyle.Format = format;
                            break;
                        case ("x_top"):
                            item.AxisX2.Enabled = AxisEnabled.True;
                            item.AxisX2.LabelStyle.Format = format;
                            break;
                        case ("y_left"):
                            item.AxisY.LabelStyle.Format = format;
                            break;
                        case ("y_right"):
                            item.AxisY2.Enabled = AxisEnabled.True;
                            item.AxisY2.LabelStyle.Format = format;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Applies a font description to one axis's labels, with keys matched case-insensitively
        /// and spaces stripped from keys and values. A typical description is
        /// "name:Arial;size:12;color:Red;bold:true;arraystyle:V;".
        /// </summary>
        public void set_axis_labelStyle(string axis, string font, string areaName)
        {
            // Stays null unless both an area and the token match; if several areas match, the axis
            // of the last one is used.
            Axis aaxis = null;
            foreach(ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    switch(axis.Replace(" ","").ToLower())
                    {
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                }
            }
            // With no matching area or token the method returns before the font string is parsed.
            if (Object.Equals(aaxis, null)) return;
            // Defaults used when the string omits a key: the family name below, 9 points, regular
            // weight.
            string Name = "宋体";
            float Size = 9;
            bool bold = false;
            string[] items = font.Split(';');
            // The loop stops one piece short, so the string must end with ';' for its last pair to
            // count. "size:12;bold:true;" splits into three pieces and the empty third is skipped,
            // while "size:12;bold:true" applies only the size. Every counted piece must contain a
            // colon, because index 1 of its split is read.
            for (int i = 0; i < items.Length - 1; i++)
            {
                string item = items[i];
                string key = item.Split(':')[0].Replace(" ", "");
                string value = item.Split(':')[1].Replace(" ", "");
                switch (key.ToLower())
                {
                    case "name":
                        Name = value;
                        break;
                    case "size":
                        try
                        {
                            // A size that is not a number, such as "12pt", is ignored and 9 or an
                            // earlier size stays.
                            Size = Convert.ToSingle(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        // Colour goes onto the labels at once, independent of the font object
                        // built after the loop.
                        aaxis.LabelStyle.ForeColor = FamtStringColor(value);
                        break;
                    case "bold":
                        try
                        {
                            // bool.Parse accepts "true" or "false" in any case; any other value
                            // leaves bold as it was.
                            bold = bool.Parse(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "arraystyle":
                        // The comparison is case-sensitive: only "H" keeps the orientation, while
                        // "h", "V" or any other value sets TextOrientation to Rotated90. "H" does
                        // not undo an earlier rotation.
                        if (value != "H")
                        {
                            aaxis.TextOrientation = TextOrientation.Rotated90;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The font is always replaced, even when the string has no font keys, so passing ""
            // resets the labels to the default family at 9 points regular.
            if (bold)
            {
                aaxis.LabelStyle.Font = new System.Drawing.Font(Name, Size, FontStyle.Bold);
            }
            else
            {
                aaxis.LabelStyle.Font = new System.Drawing.Font(Name, Size, FontStyle.Regular);
            }
        }
        /// <summary>
        /// Assigns Axis.Interval of the chosen axis in every matching area. Unlike
        /// set_axis_labelFormat it does not switch a secondary axis on.
        /// </summary>
        public void set_axis_labelInterval(string axis, double interval, string areaName)
        {
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            item.AxisX.Interval = interval;
                            break;
                        case ("x_top"):
                            item.AxisX2.Interval = interval;
                            break;
                        case ("y_left"):
                            item.AxisY.Interval = interval;
                            break;
                        case ("y_right"):
                            item.AxisY2.Interval = interval;
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Sets or hides several elements of one axis in one call. Type is a comma-separated list
        /// of names (axis, majorgrid, minorgrid, majortickmark, minortickmark, labelstyle), matched
        /// case-insensitively. A negative interval disables each listed element instead of setting
        /// it. For example ("Area1", "y_left", "majorgrid,labelstyle", -1) hides the major grid and
        /// labels of AxisY, while 5 sets both intervals to 5.
        /// </summary>
        public void SetInterval(string areaName,string axis,string Type, double interval)
        {
            Axis aaxis;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    // Reset for each matching area so an axis from an earlier match is never
                    // reused. An unknown token skips to the next area instead of leaving the
                    // method.
                    aaxis = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                    if (aaxis == null) continue;
                    // Tokens are not trimmed, so "axis, majorgrid" yields " majorgrid", which
                    // matches no case and is ignored.
                    foreach (string axisType in Type.Split(','))
                    {
                        switch(axisType.ToLower())
                        {
                            case "axis":
                                // Zero is not negative, so an interval of 0 is assigned rather
                                // than hiding the element.
                                if (interval < 0)
                                    aaxis.Enabled = AxisEnabled.False;
                                else
                                    aaxis.Interval = interval;
                                break;
                            case "majorgrid":
                                if (interval < 0)
                                    aaxis.MajorGrid.Enabled=false;
                                else
                                    aaxis.MajorGrid.Interval = interval;
                                break;
                            case "minorgrid":
                                if (interval < 0)
                                    aaxis.MinorGrid.Enabled=false;
                                else
                                    aaxis.MinorGrid.Interval = interval;
                                break;
                            case "majortickmark":
                                if (interval < 0)
                                    aaxis.MajorTickMark.Enabled=false;
                                else
                                    aaxis.MajorTickMark.Interval = interval;
                                break;
                            case "minortickmark":
                                if (interval < 0)
                                    aaxis.MinorTickMark.Enabled=false;
                                else
                                    aaxis.MinorTickMark.Interval = interval;
                                break;
                            case "labelstyle":
                                if (interval < 0)
                                    aaxis.LabelStyle.Enabled = false;
                                else
                                    aaxis.LabelStyle.Interval = interval;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the listed elements of one axis, using the same comma-separated names as
        /// SetInterval. The axis itself gets AxisEnabled.True or AxisEnabled.False, each other
        /// element a plain Enabled flag, and unknown names are skipped.
        /// </summary>
        public void SetEnabled(string areaName, string axis, string Type, bool isShow)
        {
            Axis aaxis;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    aaxis = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                    if (aaxis == null) continue;
                    // Only case is normalised here; spaces after commas are kept, so each name
                    // must follow its comma directly to match.
                    Type = Type.ToLower();
                    foreach (string axisType in Type.Split(','))
                    {
                        switch(axisType.ToLower())
                        {
                            case "axis":
                                if(isShow==true)
                                    aaxis.Enabled = AxisEnabled.True;
                                else
                                    aaxis.Enabled=AxisEnabled.False;
                                break;
                            case "majorgrid":
                                    aaxis.MajorGrid.Enabled=isShow;
                                break;
                            case "minorgrid":
                                    aaxis.MinorGrid.Enabled=isShow;
                                break;
                            case "majortickmark":
                                    aaxis.MajorTickMark.Enabled=isShow;
                                break;
                            case "minortickmark":
                                    aaxis.MinorTickMark.Enabled=isShow;
                                break;
                            case "labelstyle":
                                    aaxis.LabelStyle.Enabled = isShow;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Each bound is tried as a plain number such as "12.5" first, then as a date, stored as an
        /// OLE Automation date. A bound that is neither becomes NaN and leaves that axis limit
        /// unchanged. So an empty string for one side sets only the other.
        /// </summary>
        public void set_axis_labelRange(string axis, string minValue, string maxValue, string areaName)
        {
            // Both starting values are always overwritten by one of the branches below, so each
            // bound ends up as a number, an OLE Automation date, or NaN.
            double Min =double.MinValue;
            double Max = double.MaxValue;
            try
            {
                Min = Convert.ToDouble(minValue);
            }catch
            {
                try
                {
                    Min = Convert.ToDateTime(minValue).ToOADate();
                }catch
                {
                    Min = double.NaN;
                }
            }
            try
            {
                Max= Convert.ToDouble(maxValue);
            }
            catch
            {
                try
                {
                    Max = Convert.ToDateTime(maxValue).ToOADate();
                }
                catch
                {
                    Max = double.NaN;
                }
            }
            Axis aaxis;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    aaxis = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                    // An unknown axis token leaves the whole method at the first matching area
                    // instead of moving on to the next one.
                    if (aaxis == null) return;
                    // The axis is switched on so the limits also show on a secondary axis. For
                    // example, "5" and "20" set Minimum 5 and Maximum 20.
                    aaxis.Enabled = AxisEnabled.True;
                    if (!double.IsNaN(Min)) aaxis.Minimum = Min;
                    if (!double.IsNaN(Max)) aaxis.Maximum = Max;
                }
            }
        }
        /// <summary>
        /// Turns the labels, major tick marks, major grid and minor tick marks of one axis on or
        /// off together; the minor grid is not touched. Only a flag equal to "true", after spaces
        /// are removed and case is ignored, shows them; every other value, including "yes" or "1",
        /// hides them.
        /// </summary>
        public void set_axis_labelMarkShow(string axis, string showFlag, string areaName)
        {
            showFlag = showFlag.Replace(" ", "").ToLower();
            Axis aaxis;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    aaxis = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                    // An unknown token ends the method at the first matching area.
                    if (aaxis == null) return;
                    if (showFlag == "true")
                    {
                        aaxis.LabelStyle.Enabled = true;
                        aaxis.MajorTickMark.Enabled = true;
                        aaxis.MajorGrid.Enabled = true;
                        aaxis.MinorTickMark.Enabled = true;
                    }
                    else
                    {
                        aaxis.LabelStyle.Enabled = false;
                        aaxis.MajorTickMark.Enabled = false;
                        aaxis.MajorGrid.Enabled = false;
                        aaxis.MinorTickMark.Enabled = false;
                    }
                }
            }
        }
        /// <summary>
        /// Sets the line width of one axis. The short is widened to int, which cannot fail, so the
        /// width assigned is exactly the argument.
        /// </summary>
        public void set_axis_width(string axis, short width, string areaName)
        {
            int width2 = 2;
            try
            {
                width2 = Convert.ToInt32(width);
            }
            catch
            {
            }
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_top"):
                            item.AxisX2.LineWidth = Convert.ToInt32(width2);
                            break;
                        case ("x_bottom"):
                            item.AxisX.LineWidth = Convert.ToInt32(width2);
                            break;
                        case ("y_left"):
                            item.AxisY.LineWidth = Convert.ToInt32(width2);
                            break;
                        case ("y_right"):
                            item.AxisY2.LineWidth = Convert.ToInt32(width2);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Makes AxisY or AxisY2 logarithmic; x-axis tokens match no case and change nothing.
        /// Nothing happens unless isLog is "true" (spaces and case ignored), and "false" does not
        /// turn an existing logarithmic scale off.
        /// </summary>
        public void set_axisY_isLog(string axis,string isLog, string mBase, string areaName)
        {
            bool islog = false;
            if (isLog.Replace(" ", "").ToLower() == "true")
            {
                islog = true;
            }
            if (!islog) return;
            // mBase must be a whole number: "10" gives base 10, while a value that fails to parse,
            // such as "e", "2.5" or "", becomes -1 and selects Math.E. An explicit "-1" also gives
            // Math.E, because it equals that marker. A parsed base of 0 leaves the axis unchanged.
            double logBase = 0;
            try
            {
                logBase = Convert.ToInt32(mBase);
            }
            catch
            {
                logBase = -1;
            }
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("y_left"):
                            if (logBase != 0)
                            {
                                item.AxisY.IsLogarithmic = true;
                                if (logBase == -1)
                                {
                                    item.AxisY.LogarithmBase = Math.E;
                                }
                                else
                                {
                                    item.AxisY.LogarithmBase = logBase;
                                }
                            }
                            break;
                        case ("y_right"):
                            if (logBase != 0)
                            {
                                item.AxisY2.IsLogarithmic = true;
                                if (logBase == -1)
                                {
                                    item.AxisY2.LogarithmBase = Math.E;
                                }
                                else
                                {
                                    item.AxisY2.LogarithmBase = logBase;
                                }
                            }
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Enables the major tick marks of one axis, sets their size and sets their line colour
        /// through FamtStringColor. The size is always the absolute value of length, and a negative
        /// length also moves the marks inside the plot area: -4 gives size 4 drawn inside. A
        /// positive length does not reset an earlier InsideArea style.
        /// </summary>
        public void set_axis_markLength(string axis, int length, string color, string areaName)
        {
            Axis aaxis;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    aaxis = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                    // An unknown token ends the method at the first matching area.
                    if (aaxis == null) return;
                    aaxis.MajorTickMark.Enabled = true;
                    aaxis.MajorTickMark.Size= Math.Abs(length);
                    aaxis.MajorTickMark.LineColor=FamtStringColor(color);
                    if(length<0)
                    {
                        aaxis.MajorTickMark.TickMarkStyle = TickMarkStyle.InsideArea;
                    }
                }
            }
        }
        /// <summary>
        /// Shows or hides the labels at both ends of one axis through IsEndLabelVisible. The
        /// default is to show: only "false", with spaces and case ignored, hides them, so an empty
        /// or misspelled flag shows them.
        /// </summary>
        public void set_axis_endLabelShow(string axis, string showFlag, string areaName)
        {
            bool isShow = true;
            if (showFlag.Replace(" ", "").ToLower() == "false") isShow = false;
            Axis aaxis;
            foreach (ChartArea item in _Chart.ChartAreas)
            { 
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    aaxis = null;
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                    if (aaxis == null) return;
                    aaxis.LabelStyle.IsEndLabelVisible = isShow;
                }
            }
        }
        /// <summary>
        /// Adds one custom label spanning fromValue to toValue on an axis, taking its text and
        /// colour from a semicolon list. For example, "content:High;color:Red;size:12;" adds a red
        /// label reading "High". As in set_axis_labelStyle, the list must end with ';', each
        /// counted piece needs a colon, and spaces are removed from values, so "Very High" becomes
        /// "VeryHigh".
        /// </summary>
        public void set_axis_customLabel(string axis, double fromValue, double toValue, string font, string areaName)
        {
            Axis aaxis = null;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                }
            }
            // With no matching area or token, no label is created.
            if (Object.Equals(aaxis, null)) return;
            CustomLabel CLabel = new CustomLabel();
            string Name = "宋体";
            float Size = 9;
            bool bold = false;
            string[] items = font.Split(';');
            for (int i = 0; i < items.Length - 1; i++)
            {
                string item = items[i];
                string key = item.Split(':')[0].Replace(" ", "");
                string value = item.Split(':')[1].Replace(" ", "");
                switch (key.ToLower())
                {
                    // The label joins the axis only when the content key is reached. Keys before
                    // or after it still reach the label, because they change the same CLabel
                    // object the collection now holds. Without a content key the label is built
                    // but never added, and errors during the add are swallowed.
                    case "content":
                        try
                        {
                            CLabel.FromPosition = fromValue;
                            CLabel.ToPosition = toValue;
                            CLabel.Text = value;
                            aaxis.CustomLabels.Add(CLabel);
                        }
                        catch
                        {
                        }
                        break;
                    case "name":
                        Name = value;
                        break;
                    case "size":
                        try
                        {
                            Size = Convert.ToSingle(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        CLabel.ForeColor = FamtStringColor(value);
                        break;
                    case "bold":
                        try
                        {
                            bold = bool.Parse(value);
                        }
                        catch
                        {
                        }
                        break;
                    // Orientation is accepted as a key but has no effect on custom labels.
                    case "arraystyle":
                        break;
                    default:
                        break;
                }
            }
            // The built font is kept in the label's Tag, since CustomLabel has no font property of
            // its own; the label's look here changes only through ForeColor.
            if (bold)
            {
                CLabel.Tag = new System.Drawing.Font(Name, Size, FontStyle.Bold);
            }
            else
            {
                CLabel.Tag = new System.Drawing.Font(Name, Size, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Styles the line of one axis: colour through FamtStringColor, dash style, arrow style and
        /// width. lineType and arrowStyle are member names of ChartDashStyle and AxisArrowStyle,
        /// matched case-insensitively, for example "dash" and "triangle". A name that does not
        /// parse leaves the previous style. Each step has its own try block, so one bad value does
        /// not stop the others.
        /// </summary>
        public void set_axis_style(string axis, string color, string lineType, string arrowStyle,int width, string areaName)
        {
            Axis aaxis = null;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                }
            }
            if (Object.Equals(aaxis, null)) return;
            // Forced on so that a styled secondary axis is actually drawn.
            aaxis.Enabled = AxisEnabled.True;
            try
            {
                aaxis.LineColor = FamtStringColor(color);
            }
            catch
            {
            }
            try
            {
                aaxis.LineDashStyle = (ChartDashStyle)Enum.Parse(typeof(ChartDashStyle), lineType, true);
            }
            catch
            {
            }

            try
            {
                aaxis.ArrowStyle = (AxisArrowStyle)Enum.Parse(typeof(AxisArrowStyle), arrowStyle, true);
            }
            catch
            {
            }
            // The width is assigned after the three guarded steps, without a check.
            aaxis.LineWidth = width;
        }
        /// <summary>
        /// Styles the major and minor grid lines of one axis and switches the axis on. A blank or
        /// whitespace-only description leaves that grid untouched; any other text enables the grid
        /// and is passed with it to set_axis.
        /// </summary>
        public void set_grid_style(string axis, string majorLine, string minorLine, string areaName)
        {
            Axis aaxis=null;
            foreach (ChartArea item in _Chart.ChartAreas)
            {
                if (item.Name.ToLower() == areaName.Replace(" ", "").ToLower())
                {
                    switch (axis.Replace(" ", "").ToLower())
                    {
                        case ("x_top"):
                            aaxis = item.AxisX2;
                            break;
                        case ("x_bottom"):
                            aaxis = item.AxisX;
                            break;
                        case ("y_left"):
                            aaxis = item.AxisY;
                            break;
                        case ("y_right"):
                            aaxis = item.AxisY2;
                            break;
                    }
                }
            }
            if (Object.Equals(aaxis, null)) return;
            aaxis.Enabled = AxisEnabled.True;
            if(majorLine.Trim()!="")
            {
                aaxis.MajorGrid.Enabled = true;
                set_axis(aaxis.MajorGrid,majorLine);
            }
            if(minorLine.Trim()!="")
            {
                aaxis.MinorGrid.Enabled=true;
                set_axis(aaxis.MinorGrid,minorLine);
            }
        }
        /// <summary>
        /// Queues a text overlay at a data position in an area. The area must exist under exactly
        /// the name given, because FindByName is used here, yet the stored areaName has its spaces
        /// removed. Nothing is drawn here; a FontInfo record is appended to InsertFontInfo.
        /// </summary>
        public void insert_character_relative(string x, double y, string font, string areaName)
        {
            if (Object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            FontInfo objInfo = new FontInfo();
            objInfo.areaName = areaName.Replace(" ", "");
            try
            {
                foreach (Series sery in _Chart.Series)
                {
                    // When a series in this area, compared by exact name, has DateTime X values, x
                    // is read as a date and replaced by its OLE Automation date as text, the
                    // numeric form the chart uses for such values. The loop stops at the first
                    // such series, and a failed conversion keeps x as given.
                    if (sery.ChartArea == areaName && sery.XValueType == ChartValueType.DateTime)
                    {
                        try
                        {
                            x = Convert.ToDateTime(x).ToOADate().ToString();
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
            }
            catch
            {
            }
            objInfo.X = x;
            // Y is kept as text formatted by the current culture, like X.
            objInfo.Y = y.ToString();
            objInfo.IsAb = false;
            // Uses the same "key:value;" form with a trailing ';'. Unlike the axis methods, values
            // keep their spaces, so content such as "Peak value" survives. Only the text between
            // the first and second colon is taken, so content containing a colon is cut off at it.
            string[] items = font.Split(';');
            for (int i = 0; i < items.Length - 1; i++)
            {
                string item = items[i];
                string key = item.Split(':')[0].Replace(" ", "").ToLower();
                string value = item.Split(':')[1];
                switch (key.ToLower())
                {
                    case "content":
                        objInfo.content = value;
                        break;
                    case "name":
                        objInfo.name = value;
                        break;
                    case "size":
                        try
                        {
                            // Size must be a whole number here; "10.5" fails and leaves the
                            // record's size unchanged.
                            objInfo.size = Convert.ToInt32(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        objInfo.color =FamtStringColor(value);
                        break;
                    case "bold":
                        // Any value other than "true", in any case, clears bold, and arraystyle
                        // likewise treats only "v" as vertical. Because spaces are kept, "bold:
                        // true" yields " true" and clears bold.
                        if (value.ToLower() == "true")
                        {
                            objInfo.bold = true;
                        }
                        else
                        {
                            objInfo.bold = false;
                        }
                        break;
                    case "arraystyle":
                        if (value.ToLower() == "v")
                        {
                            objInfo.arrayV = true;
                        }
                        else
                        {
                            objInfo.arrayV = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            InsertFontInfo.Add(objInfo);
        }
        /// <summary>
        /// Works like insert_character_relative but with fixed integer coordinates: there is no
        /// date conversion, and the record is marked IsAb true.
        /// </summary>
        public void insert_character_absolute(int x, int y, string font, string areaName)
        {
            if (Object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            FontInfo objInfo = new FontInfo();
            objInfo.areaName = areaName.Replace(" ","");
            objInfo.X = x.ToString();
            objInfo.Y = y.ToString();
            objInfo.IsAb = true;
            string[] items = font.Split(';');
            for (int i = 0; i < items.Length - 1; i++)
            {
                string item = items[i];
                string key = item.Split(':')[0].Replace(" ", "").ToLower();
                string value = item.Split(':')[1];
                switch (key.ToLower())
                {
                    case "content":
                        objInfo.content = value;
                        break;
                    case "name":
                        objInfo.name = value;
                        break;
                    case "size":
                        try
                        {
                            objInfo.size = Convert.ToInt32(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        objInfo.color =FamtStringColor(value);
                        break;
                    case "bold":
                        if (value.ToLower() == "true")
                        {
                            objInfo.bold = true;
                        }
                        else
                        {
                            objInfo.bold = false;
                        }
                        break;
                    case "arraystyle":
                        if (value.ToLower() == "v")
                        {
                            objInfo.arrayV = true;
                        }
                        else
                        {
                            objInfo.arrayV = false;
                        }
                        break;
                    default:
                        break;
                }
            }
            InsertFontInfo.Add(objInfo);
        }

        /// <summary>
        /// Queues an image from path at a data position of an area. As in
        /// insert_character_relative, x is first turned into an OLE Automation date when the area
        /// has a DateTime series. The final false passed to ImageInfo marks the position as
        /// relative.
        /// </summary>
        public void insert_image_relative(string x, int y, string path, string areaName)
        {
            if (Object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            try
            {
                foreach (Series sery in _Chart.Series)
                {
                    if (sery.ChartArea == areaName && sery.XValueType == ChartValueType.DateTime)
                    {
                        try
                        {
                            x = Convert.ToDateTime(x).ToOADate().ToString();
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
            }
            catch
            {
            }
            ImageInfo objInfo = new ImageInfo(Convert.ToDouble(x), Convert.ToDouble(y), path, areaName, false);
            InsertImageInfo.Add(objInfo);
        }

        /// <summary>
        /// Queues an image at fixed integer coordinates, widened to double unchanged; the final
        /// true marks them as absolute.
        /// </summary>
        public void insert_image_absolute(int x, int y, string path,string areaName)
        {
            if (Object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            ImageInfo objInfo = new ImageInfo(Convert.ToDouble(x),Convert.ToDouble(y),path,areaName,true);
            InsertImageInfo.Add(objInfo);
        }

        /// <summary>
        /// Queues a vertical line at data position x, with the same date conversion as the other
        /// relative inserts. The description is a "key:value;" list with style, width and color
        /// keys and a trailing ';', for example "style:dash;width:2;color:Blue;".
        /// </summary>
        public void insert_vline_relative(string x, string line,string areaName)
        {
            if (Object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            VlineInfo objInfo = new VlineInfo();
            objInfo.areaName = areaName.Replace(" ", "");
            try
            {
                foreach (Series sery in _Chart.Series)
                {
                    if (sery.ChartArea == areaName && sery.XValueType == ChartValueType.DateTime)
                    {
                        try
                        {
                            x = Convert.ToDateTime(x).ToOADate().ToString();
                        }
                        catch
                        {
                        }
                        break;
                    }
                }
            }
            catch
            {
            }
            // Throws if x is neither a number nor a date converted above, so in that case no
            // record is added.
            objInfo.X = Convert.ToDouble(x);
            objInfo.IsAb = false;
            string[] items = line.Split(';');
            for (int i = 0; i < items.Length - 1; i++)
            {
                string item = items[i];
                string key = item.Split(':')[0].Replace(" ", "").ToLower();
                string value = item.Split(':')[1].Replace(" ", "");
                switch (key.ToLower())
                {
                    case "style":
                        // Style is stored lowercased, so "Dash" and "dash" are kept the same way.
                        objInfo.style=value.ToLower();
                        break;
                    case "width":
                        try
                        {
                            // A width that does not parse as a number leaves the record's width
                            // unchanged.
                            objInfo.width=Convert.ToDouble(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        objInfo.color =FamtStringColor(value);
                        break;
                    default:
                        break;
                }
            }
            InsertVlineInfo.Add(objInfo);
        
        }

        /// <summary>
        /// Absolute variant: x is parsed directly as a number with no date handling, and IsAb is
        /// set true. The description list is parsed exactly as in insert_vline_relative.
        /// </summary>
        public void insert_vline_absolute(string x, string line,string areaName)
        {
            if (Object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            VlineInfo objInfo = new VlineInfo();
            objInfo.areaName = areaName.Replace(" ", "");
            objInfo.X = Convert.ToDouble(x);
            objInfo.IsAb = true;
            string[] items = line.Split(';');
            for (int i = 0; i < items.Length - 1; i++)
            {
                string item = items[i];
                string key = item.Split(':')[0].Replace(" ", "").ToLower();
                string value = item.Split(':')[1].Replace(" ", "");
                switch (key.ToLower())
                {
                    case "style":
                        objInfo.style = value.ToLower();
                        break;
                    case "width":
                        try
                        {
                            objInfo.width = Convert.ToDouble(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        objInfo.color =FamtStringColor(value);
                        break;
                    default:
                        break;
                }
            }
            InsertVlineInfo.Add(objInfo);
        }

        /// <summary>
        /// Queues a horizontal line at data value y. There is no date conversion, so y must be a
        /// plain number in the current culture, or the method throws before anything is queued. The
        /// style, width and color keys are parsed as for vertical lines.
        /// </summary>
        public void insert_hline_relative(string y, string line,string areaName)
        {
            if (Object.Equals(_Chart.ChartAreas.FindByName(areaName), null)) return;
            HlineInfo objInfo = new HlineInfo();
            objInfo.areaName = areaName.Replace(" ", "");
            objInfo.Y = Convert.ToDouble(y);
            string[] items = line.Split(';');
            for (int i = 0; i < items.Length - 1; i++)
            {
                string item = items[i];
                string key = item.Split(':')[0].Replace(" ", "").ToLower();
                string value = item.Split(':')[1].Replace(" ", "");
                switch (key.ToLower())
                {
                    case "style":
                        objInfo.style = value.ToLower();
                        break;
                    case "width":
                        try
                        {
                            objInfo.width = Convert.ToDouble(value);
                        }
                        catch
                        {
                        }
                        break;
                    case "color":
                        objInfo.color =FamtStringColor(value);
                        break;
                    default:
                        break;
                }
            }
            InsertHlineInfo.Add(objInfo);
        }
    }
}
