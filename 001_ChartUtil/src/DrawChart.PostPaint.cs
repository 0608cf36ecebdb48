/*
 * Draws overlays on top of a finished chart frame. Chart_PostPaint acts only on the event raised
 * for the whole Chart. For each ChartArea it works out the inner plot rectangle in pixels and
 * draws, in order, colour bars, inserted lines, inserted text, images and the custom labels of any
 * logarithmic axis in LogInfos. Each kind runs in its own try, so one failure does not stop the
 * others. Docked letters are drawn last, across the whole control, and the overlay lists are only
 * read here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ChartUtil.UtilControl;

namespace ChartUtil
{
    public partial class DrawChart : UserControl, Chart_Interface, IObjectSafety
    {
        private sealed partial class AreaAxisKey
        {
            public string areaName;
            public string axisName;
        }

        /// <summary>
        /// 图表画完后画上 insert_* 和 add_MultiColorsBar 加入的线、文字、图片、彩色指示条，对数轴的标签，
        /// 以及停靠文字（1.0 版直接画；2.0 版由 RotateLabel 显示，保存图片时画进图片）。
        /// 同时记下绘图区的范围 pfStart/pfEend，供悬停提示定位。
        /// </summary>
        private void Chart_PostPaint(object sender, ChartPaintEventArgs e)
        {
            // PostPaint is raised once for each chart element; filtering on the Chart itself makes
            // the overlays draw once per repaint, above everything else.
            if (!(e.ChartElement is Chart)) return;
            Graphics g = e.ChartGraphics.Graphics;
            RectangleF all = RectangleF.Empty;
            foreach (ChartArea ca in _Chart.ChartAreas)
            {
                RectangleF plot = GetPlotRectangle(e.ChartGraphics, ca);
                // all starts empty, so the first plot rectangle replaces it and later ones widen
                // it.
                all = all.IsEmpty ? plot : RectangleF.Union(all, plot);
                // 每一类各自捕获异常，一类画不出来不影响其余
                try { DrawColorsBars(g, ca, plot); } catch (Exception) { }
                try { DrawLines(g, ca, plot); } catch (Exception) { }
                try { DrawCharacters(g, ca); } catch (Exception) { }
                try { DrawImages(g, ca); } catch (Exception) { }
                foreach (string axisName in new string[] { "X", "Y", "X2", "Y2" })
                {
                    AreaAxisKey key = new AreaAxisKey { areaName = ca.Name, axisName = axisName };
                    // Only the first LogInfo that matches this area and axis is used.
                    LogInfo info = LogInfos.Find(key.Matches);
                    try { if (info != null) DrawLogLabels(g, GetAxis(ca, axisName), info, plot); } catch (Exception) { }
                }
            }
            if (!all.IsEmpty)
            {
                // The union's top-left and bottom-right corners; if no area gives a non-empty
                // plot, the previous values stay.
                pfStart = new PointF(all.Left, all.Top);
                pfEend = new PointF(all.Right, all.Bottom);
            }
            // Runs once per paint, outside any try, after every area is done.
            DrawLetters(g);
        }

        /// <summary>
        /// Position is a percentage of the chart, and InnerPlotPosition is a percentage of the
        /// area. For an area at X=10 and Width=80 with an inner X of 5 and Width of 90, the
        /// relative X is 10+80*5/100=14 and the width is 72; GetAbsoluteRectangle then converts
        /// this to pixels.
        /// </summary>
        private RectangleF GetPlotRectangle(ChartGraphics cg, ChartArea ca)
        {
            RectangleF area = ca.Position.ToRectangleF();
            RectangleF inner = ca.InnerPlotPosition.ToRectangleF();
            return cg.GetAbsoluteRectangle(new RectangleF(area.X + area.Width * inner.X / 100, area.Y + area.Height * inner.Y / 100,
                area.Width * inner.Width / 100, area.Height * inner.Height / 100));
        }

        private Axis GetAxis(ChartArea ca, string axisName)
        {
            // Matching ignores case, so "x2" works; any unknown name falls back to the primary Y
            // axis.
            switch (axisName.ToUpper())
            {
                case "X": return ca.AxisX;
                case "X2": return ca.AxisX2;
                case "Y2": return ca.AxisY2;
                default: return ca.AxisY;
            }
        }

        private Pen LinePen(Color color, double width, string style)
        {
            // The caller owns the returned pen and disposes it with using.
            Pen pen = new Pen(color, (float)width);
            switch ((style ?? "").ToLower())
            {
                case "dotline": pen.DashStyle = DashStyle.Dot; break;
                case "dashline": pen.DashStyle = DashStyle.Dash; break;
            }
            return pen;
        }

        private void DrawLines(Graphics g, ChartArea ca, RectangleF plot)
        {
            foreach (VlineInfo v in InsertVlineInfo)
            {
                if (v.areaName != ca.Name) continue;
                float x = v.IsAb ? (float)v.X : (float)ca.AxisX.ValueToPixelPosition(v.X);
                // A vertical line outside the plot area is skipped, not clipped.
                if (x < plot.Left || x > plot.Right) continue;
                using (Pen pen = LinePen(v.color, v.width, v.style)) g.DrawLine(pen, x, plot.Top, x, plot.Bottom);
            }
            foreach (HlineInfo h in InsertHlineInfo)
            {
                if (h.areaName != ca.Name) continue;
                float y = (float)ca.AxisY.ValueToPixelPosition(h.Y);
                if (y < plot.Top || y > plot.Bottom) continue;
                using (Pen pen = LinePen(h.color, h.width, h.style)) g.DrawLine(pen, plot.Left, y, plot.Right, y);
            }
        }

        private void DrawCharacters(Graphics g, ChartArea ca)
        {
            foreach (FontInfo fi in InsertFontInfo)
            {
                // Entries for other areas or with empty content are skipped.
                if (fi.areaName != ca.Name || string.IsNullOrEmpty(fi.content)) continue;
                float x, y;
                try
                {
                    x = (float)ToAxisValue(fi.X);
                    y = (float)ToAxisValue(fi.Y);
                }
                catch (Exception) { continue; }
                if (!fi.IsAb)
                {
                    // Relative positions become pixels on the primary axes; a date has already
                    // become its OLE value, which matches a date axis.
                    x = (float)ca.AxisX.ValueToPixelPosition(x);
                    y = (float)ca.AxisY.ValueToPixelPosition(y);
                }
                // Vertical text puts one character per line, for example "ABC" becomes "A\nB\nC".
                string text = fi.arrayV ? string.Join("\n", fi.content.ToCharArray()) : fi.content;
                using (Font f = new Font(fi.name, fi.size, fi.bold ? FontStyle.Bold : FontStyle.Regular))
                using (Brush b = new SolidBrush(fi.color))
                {
                    g.DrawString(text, f, b, x, y);
                }
            }
        }

        /// <summary>
        /// 文字的位置可以是数值，也可以是日期（模板中的 X 常写成日期），日期取其 OLE 自动化值。
        /// </summary>
        private double ToAxisValue(string value)
        {
            double d;
            // Parses with the current culture first; Convert.ToDateTime throws on text that is
            // neither a number nor a date, and the caller catches that.
            if (double.TryParse(value, out d)) return d;
            return Convert.ToDateTime(value).ToOADate();
        }

        private void DrawImages(Graphics g, ChartArea ca)
        {
            foreach (ImageInfo ii in InsertImageInfo)
            {
                // Image files are opened on every paint and disposed right after; a missing file
                // is skipped.
                if (ii.name.Replace(" ", "") != ca.Name || !System.IO.File.Exists(ii.path)) continue;
                using (Image img = Image.FromFile(ii.path))
                {
                    if (ii.IsAb)
                    {
                        // An absolute image is drawn at its natural size with X, Y as its top-left
                        // corner.
                        g.DrawImage(img, (float)ii.X, (float)ii.Y, img.Width, img.Height);
                    }
                    else
                    {
                        // 相对坐标的图片以该点为中心
                        float x = (float)ca.AxisX.ValueToPixelPosition(ii.X), y = (float)ca.AxisY.ValueToPixelPosition(ii.Y);
                        // A 40x20 image at pixel (100,50) is drawn from (80,40).
                        g.DrawImage(img, x - img.Width / 2f, y - img.Height / 2f, img.Width, img.Height);
                    }
                }
            }
        }

        /// <summary>
        /// 彩色指示条画在绘图区内紧靠其 Y 轴（yName 含 right 或 2 为右轴）的一侧，宽 width 像素。
        /// </summary>
        private void DrawColorsBars(Graphics g, ChartArea ca, RectangleF plot)
        {
            foreach (ColorsBarInfo cb in InsertColorsBarInfo)
            {
                if (cb.areaName != ca.Name) continue;
                string y = (cb.yName ?? "").ToLower();
                // The check ignores case: "AxisY2" or "Right" picks the secondary axis, and "y"
                // picks the left one.
                bool right = y.Contains("right") || y.Contains("2");
                Axis ax = right ? ca.AxisY2 : ca.AxisY;
                // A right-hand bar takes the last width pixels inside the plot area.
                float left = right ? plot.Right - cb.width : plot.Left;
                for (int i = 0; i < cb.minArray.Length && i < cb.maxArray.Length && i < cb.colorArray.Count; i++)
                {
                    float y1 = (float)ax.ValueToPixelPosition(cb.minArray[i]);
                    float y2 = (float)ax.ValueToPixelPosition(cb.maxArray[i]);
                    // Min/Max let each segment be given in either order, and the clamp keeps it
                    // inside the plot area. With plot Top 20 and Bottom 220, y1=250 and y2=180
                    // give top 180 and bottom 220. A segment entirely outside the plot gives
                    // bottom <= top and is skipped.
                    float top = Math.Max(plot.Top, Math.Min(y1, y2)), bottom = Math.Min(plot.Bottom, Math.Max(y1, y2));
                    if (bottom <= top) continue;
                    using (Brush b = new SolidBrush(cb.colorArray[i])) g.FillRectangle(b, left, top, cb.width, bottom - top);
                }
            }
        }

        /// <summary>
        /// 对数轴每个 10 的幂处画一个标签，如 10^3 画作 "10" 加上标 "3"。
        /// </summary>
        private void DrawLogLabels(Graphics g, Axis ax, LogInfo info, RectangleF plot)
        {
            bool isX = info.AxisName.StartsWith("X");
            // On a Y axis the bottom pixel maps to the low end of the range.
            double v1 = ax.PixelPositionToValue(isX ? plot.Left : plot.Bottom);
            double v2 = ax.PixelPositionToValue(isX ? plot.Right : plot.Top);
            double min = Math.Min(v1, v2), max = Math.Max(v1, v2);
            // A logarithmic scale has no labels at zero or below, so none are drawn.
            if (min <= 0 || max <= 0) return;
            double start = Get10Log(min, true);
            // The first label must not fall below min; the 1e-9 relative tolerance still accepts a
            // power that equals min up to rounding.
            if (start < min * (1 - 1e-9)) start = Get10Log(min, false);
            double end = Get10Log(max, true);
            if (end < start) return;
            int decades = (int)Math.Round(Math.Log10(end / start));
            // The step grows by one per started ten decades: 6 decades give a step of 1, and 23
            // decades give ceil(2.3)=3.
            double step = Math.Max(1, Math.Ceiling(decades / 10.0));
            Font font = info.LogFont ?? this.Font;
            using (Font sup = new Font(font.FontFamily, font.Size * 0.7f, font.Style))
            using (Brush b = new SolidBrush(info.FontColor))
            {
                foreach (double value in GetLogNumList(start, end, step, info.LogarithmBase))
                {
                    // The first part is drawn at the base font size and the second as a smaller,
                    // raised superscript.
                    string[] parts = LogNumConvert(value, info.LogarithmBase).Split('|');
                    SizeF s1 = g.MeasureString(parts[0], font), s2 = g.MeasureString(parts[1], sup);
                    float w = s1.Width + s2.Width, h = s1.Height;
                    float pos = (float)ax.ValueToPixelPosition(value);
                    float x, y;
                    switch (info.AxisName)
                    {
                        // Labels sit 3 px outside the plot edge, centred on the value's pixel
                        // along the axis.
                        case "X": x = pos - w / 2; y = plot.Bottom + 3; break;
                        case "X2": x = pos - w / 2; y = plot.Top - h - 3; break;
                        case "Y2": x = plot.Right + 3; y = pos - h / 2; break;
                        default: x = plot.Left - w - 3; y = pos - h / 2; break;
                    }
                    g.DrawString(parts[0], font, b, x, y);
                    // The superscript overlaps the base text by 2 px and is raised by a third of
                    // its own height.
                    g.DrawString(parts[1], sup, b, x + s1.Width - 2, y - s2.Height / 3);
                }
            }
        }

        /// <summary>
        /// 1.0 版的停靠文字没有 RotateLabel，直接画在图表四边；2.0 版在保存图片时把 RotateLabel 的文字画进图片。
        /// </summary>
        private void DrawLetters(Graphics g)
        {
            // Only version "1.0" lays the letters out here; otherwise RotateLabels are drawn only
            // when isGdiDrawString is set.
            if (version.Equals("1.0"))
            {
                foreach (string dock in new string[] { "Top", "Bottom", "Left", "Right" })
                {
                    List<LetterInfo> list = LetterList.FindAll(li => li.Docking == dock);
                    bool vertical = dock == "Left" || dock == "Right";
                    // 沿所在边排成一行居中；左右两侧旋转 90/270 度的文字沿边占其宽度，否则占其高度
                    List<SizeF> sizes = new List<SizeF>();
                    float sum = 0;
                    foreach (LetterInfo li in list)
                    {
                        SizeF f = MeasuringWord(ref g, li);
                        if (vertical && Math.Abs(Convert.ToSingle(li.rotateTransform)) % 180 == 90) f = new SizeF(f.Height, f.Width);
                        sizes.Add(f);
                        // Each letter takes its size along the edge plus a 10 px gap. On a 600 px
                        // wide top edge, letters 100 and 80 wide give a sum of 200, so the first
                        // starts at (600-200)/2=200.
                        sum += (vertical ? f.Height : f.Width) + 10;
                    }
                    float pos = ((vertical ? _Chart.Height : _Chart.Width) - sum) / 2;
                    for (int i = 0; i < list.Count; i++)
                    {
                        SizeF f = sizes[i];
                        // padding shifts the letter inward from its docked edge.
                        int pad = Convert.ToInt32(list[i].padding);
                        Rectangle rect;
                        switch (dock)
                        {
                            case "Top": rect = new Rectangle((int)pos, pad, (int)f.Width, (int)f.Height); break;
                            case "Bottom": rect = new Rectangle((int)pos, _Chart.Height - (int)f.Height - pad, (int)f.Width, (int)f.Height); break;
                            case "Left": rect = new Rectangle(pad, (int)pos, (int)f.Width, (int)f.Height); break;
                            default: rect = new Rectangle(_Chart.Width - (int)f.Width - pad, (int)pos, (int)f.Width, (int)f.Height); break;
                        }
                        DrawString(list[i], rect, g);
                        pos += (vertical ? f.Height : f.Width) + 10;
                    }
                }
            }
            else if (isGdiDrawString)
            {
                // Only visible RotateLabels that carry an Info are drawn, using their own location
                // and size.
                foreach (Control c in _Chart.Controls)
                {
                    RotateLabel rl = c as RotateLabel;
                    if (rl != null && rl.Visible && rl.Info != null) DrawString(rl.Info, new Rectangle(rl.Location, rl.Size), g);
                }
            }
        }
    }
}
