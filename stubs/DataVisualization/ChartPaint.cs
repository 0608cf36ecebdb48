// Plain stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting): the Chart's
// layout, painting and hit testing. Plain: back colour, titles, each area's plotting rectangle
// (from its Position / InnerPlotPosition in percent, else laid out automatically), interlaced
// bands, strip lines, grids, the series (lines for line-like types, bars for column-like types,
// markers for point types and wherever a marker style is set), axes with tick marks, labels and
// titles, and the area cursors. No 3D, gradients, legends or label layout beyond that.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public partial class Chart
    {
        bool painting;
        readonly Dictionary<Title, RectangleF> titleRects = new Dictionary<Title, RectangleF>();
        SizeF layoutSize = new SizeF(300, 300);

        /// <summary>Works out the layout for the current size, unless a painting (which has just
        /// done so) is under way.</summary>
        internal void EnsureLayout()
        {
            if (painting) return;
            using (Bitmap b = new Bitmap(1, 1))
            using (Graphics g = Graphics.FromImage(b))
                DoLayout(g, new Rectangle(Point.Empty, RenderSize));
        }

        internal void PaintChart(Graphics g, Rectangle bounds)
        {
            bool wasPainting = painting;
            painting = true;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                DoLayout(g, bounds);
                ChartGraphics cg = new ChartGraphics(g, bounds.Size);
                using (Brush b = new SolidBrush(BackColor))
                    g.FillRectangle(b, bounds);
                foreach (Title t in Titles)
                {
                    RectangleF r;
                    if (titleRects.TryGetValue(t, out r)) DrawTitle(g, t, r);
                }
                foreach (ChartArea a in ChartAreas)
                    PaintArea(g, cg, a);
                if (BorderlineDashStyle != ChartDashStyle.NotSet && BorderlineWidth > 0 && !BorderlineColor.IsEmpty)
                    using (Pen p = MakePen(BorderlineColor, BorderlineWidth, BorderlineDashStyle))
                        g.DrawRectangle(p, bounds.X + BorderlineWidth / 2f, bounds.Y + BorderlineWidth / 2f, bounds.Width - BorderlineWidth, bounds.Height - BorderlineWidth);
                // Only PostPaint is raised here, once for each series, each area and the chart. MS
                // Chart also raises PrePaint before each of these is drawn.
                OnPostPaint(new ChartPaintEventArgs(this, cg));
            }
            finally { painting = wasPainting; }
        }

        // ---------------- layout ----------------

        void DoLayout(Graphics g, Rectangle bounds)
        {
            layoutSize = bounds.Size;
            titleRects.Clear();
            RectangleF rest = new RectangleF(bounds.X + 2, bounds.Y + 2, bounds.Width - 4, bounds.Height - 4);
            foreach (Title t in Titles)
            {
                if (string.IsNullOrEmpty(t.Text)) continue;
                RectangleF r;
                SizeF sz = MeasureText(g, t.Text, t.Font, TitleOrientation(t));
                float w = sz.Width + 4, h = sz.Height + 4;
                switch (t.Docking)
                {
                    case Docking.Bottom: r = new RectangleF(rest.X, rest.Bottom - h, rest.Width, h); rest.Height -= h; break;
                    case Docking.Left: r = new RectangleF(rest.X, rest.Y, w, rest.Height); rest.X += w; rest.Width -= w; break;
                    case Docking.Right: r = new RectangleF(rest.Right - w, rest.Y, w, rest.Height); rest.Width -= w; break;
                    default: r = new RectangleF(rest.X, rest.Y, rest.Width, h); rest.Y += h; rest.Height -= h; break;
                }
                titleRects[t] = r;
            }

            List<ChartArea> auto = new List<ChartArea>();
            foreach (ChartArea a in ChartAreas)
            {
                if (a.Position.Auto) auto.Add(a);
                else a.AreaRectangle = Percent(bounds, a.Position.ToRectangleF());
            }
            if (auto.Count > 0)
            {
                int cols = Math.Max(1, (int)Math.Floor(Math.Sqrt(auto.Count)));
                int rows = (auto.Count + cols - 1) / cols;
                float w = rest.Width / cols, h = rest.Height / rows;
                for (int i = 0; i < auto.Count; i++)
                {
                    RectangleF r = new RectangleF(rest.X + (i % cols) * w, rest.Y + (i / cols) * h, w, h);
                    auto[i].AreaRectangle = r;
                    auto[i].Position.SetComputed(new RectangleF(r.X * 100f / bounds.Width, r.Y * 100f / bounds.Height, r.Width * 100f / bounds.Width, r.Height * 100f / bounds.Height));
                }
            }

            foreach (ChartArea a in ChartAreas)
            {
                a.ComputeScales(a.AreaSeries());
                RectangleF ar = a.AreaRectangle;
                if (!a.InnerPlotPosition.Auto)
                {
                    RectangleF ip = a.InnerPlotPosition.ToRectangleF();
                    a.PlotRectangle = new RectangleF(ar.X + ip.X * ar.Width / 100f, ar.Y + ip.Y * ar.Height / 100f, ip.Width * ar.Width / 100f, ip.Height * ar.Height / 100f);
                }
                else
                {
                    float left = Margin(g, a.AxisY), right = Margin(g, a.AxisY2), bottom = Margin(g, a.AxisX), top = Margin(g, a.AxisX2);
                    a.PlotRectangle = new RectangleF(ar.X + left, ar.Y + top, Math.Max(1, ar.Width - left - right), Math.Max(1, ar.Height - top - bottom));
                }
            }

            // Areas aligned vertically with another one share its plot's left and right edges.
            foreach (ChartArea a in ChartAreas)
            {
                // Only the plot's left and right edges are matched. MS Chart's default alignment
                // style also lines up the two areas' axis views and cursors.
                if (string.IsNullOrEmpty(a.AlignWithChartArea) || a.AlignWithChartArea == "NotSet") continue;
                ChartArea m = ChartAreas.FindByName(a.AlignWithChartArea);
                if (m == null || m == a) continue;
                float l = Math.Max(a.PlotRectangle.Left, m.PlotRectangle.Left), r = Math.Min(a.PlotRectangle.Right, m.PlotRectangle.Right);
                if (r > l)
                {
                    a.PlotRectangle = RectangleF.FromLTRB(l, a.PlotRectangle.Top, r, a.PlotRectangle.Bottom);
                    m.PlotRectangle = RectangleF.FromLTRB(l, m.PlotRectangle.Top, r, m.PlotRectangle.Bottom);
                }
            }

            // Like MS Chart, an Auto inner plot position reads back as laid out (percent of the area).
            foreach (ChartArea a in ChartAreas)
            {
                if (!a.InnerPlotPosition.Auto) continue;
                RectangleF ar = a.AreaRectangle, p = a.PlotRectangle;
                if (ar.Width <= 0 || ar.Height <= 0) continue;
                a.InnerPlotPosition.SetComputed(new RectangleF((p.X - ar.X) * 100f / ar.Width, (p.Y - ar.Y) * 100f / ar.Height, p.Width * 100f / ar.Width, p.Height * 100f / ar.Height));
            }
        }

        static RectangleF Percent(Rectangle bounds, RectangleF p)
        {
            return new RectangleF(bounds.X + p.X * bounds.Width / 100f, bounds.Y + p.Y * bounds.Height / 100f, p.Width * bounds.Width / 100f, p.Height * bounds.Height / 100f);
        }

        float TickLength(TickMark t) { return Math.Max(1f, t.Size * layoutSize.Height / 100f); }

        static bool Outward(TickMark t) { return t.Enabled && (t.TickMarkStyle == TickMarkStyle.OutsideArea || t.TickMarkStyle == TickMarkStyle.AcrossAxis); }

        /// <summary>Room an axis needs outside the plot: ticks, labels and title.</summary>
        float Margin(Graphics g, Axis a)
        {
            if (!a.Visible) return a.IsVertical ? 10 : 8;
            float m = 4;
            if (Outward(a.MajorTickMark)) m += TickLength(a.MajorTickMark);
            if (a.LabelStyle.Enabled)
            {
                float size = 0;
                foreach (KeyValuePair<double, string> l in Labels(a))
                {
                    SizeF s = MeasureLabel(g, l.Value, a.LabelStyle);
                    size = Math.Max(size, a.IsVertical ? s.Width : s.Height);
                }
                if (a.LabelStyle.IsStaggered && !a.IsVertical) size *= 2;
                m += size + 2;
            }
            if (!string.IsNullOrEmpty(a.Title))
            {
                SizeF s = MeasureText(g, a.Title, a.TitleFont, AxisTitleOrientation(a));
                m += (a.IsVertical ? s.Width : s.Height) + 2;
            }
            return m;
        }

        // ---------------- ticks and labels ----------------

        static double IntervalOf(Axis a, double interval, DateTimeIntervalType type)
        {
            if (double.IsNaN(interval) || interval <= 0) return a.ScaleInterval;
            if (a.IsDateTime && !a.IsLogarithmic)
            {
                DateTimeIntervalType t = (type == DateTimeIntervalType.NotSet || type == DateTimeIntervalType.Auto) ? a.IntervalType : type;
                return interval * ChartArea.DaysOf(t);
            }
            return interval;
        }

        /// <summary>Positions (in axis units) from the view's start, every interval.</summary>
        static List<double> Ticks(Axis a, double interval, double offset)
        {
            List<double> list = new List<double>();
            double min = a.ViewMin, max = a.ViewMax;
            if (double.IsNaN(min) || double.IsNaN(max) || !(interval > 0)) return list;
            if (double.IsNaN(offset)) offset = 0;
            if (a.IsDateTime && !a.IsLogarithmic && interval >= 28 && min > -657435 && max < 2958465)
            {
                int months = Math.Max(1, (int)Math.Round(interval / 30.4375));
                DateTime d = DateTime.FromOADate(min);
                d = new DateTime(d.Year, months >= 12 ? 1 : d.Month, 1);
                while (d.ToOADate() < min - 1e-9) d = d.AddMonths(months);
                for (int n = 0; d.ToOADate() <= max + 1e-9 && n < 2000; n++, d = d.AddMonths(months)) list.Add(d.ToOADate());
                return list;
            }
            double start = Math.Ceiling((min - offset) / interval - 1e-9) * interval + offset;
            for (int n = 0; n < 2000; n++)
            {
                double v = start + n * interval;
                if (v > max + interval * 1e-9) break;
                list.Add(v);
            }
            return list;
        }

        static string DateFormat(double intervalDays)
        {
            if (intervalDays >= 365) return "yyyy";
            if (intervalDays >= 28) return "yyyy-MM";
            if (intervalDays >= 1) return "yyyy-MM-dd";
            if (intervalDays >= 1.0 / 24) return "MM-dd HH:mm";
            if (intervalDays >= 1.0 / 1440) return "HH:mm";
            return "HH:mm:ss";
        }

        static string FormatValue(Axis a, double scaleValue)
        {
            double v = a.FromScale(scaleValue);
            string f = a.LabelStyle.Format;
            if (a.IsDateTime)
            {
                if (double.IsNaN(v) || v < -657435 || v > 2958465) return "";
                DateTime d = DateTime.FromOADate(v);
                try { return d.ToString(string.IsNullOrEmpty(f) ? DateFormat(a.ScaleInterval) : f); }
                catch (FormatException) { return d.ToString(); }
            }
            if (string.IsNullOrEmpty(f)) return v.ToString("G10", CultureInfo.CurrentCulture);
            try { return v.ToString(f); }
            catch (FormatException) { return v.ToString(); }
        }

        /// <summary>An axis' labels: its custom labels; else, on an X axis whose points carry
        /// axis labels, those; else one per label interval.</summary>
        List<KeyValuePair<double, string>> Labels(Axis a)
        {
            List<KeyValuePair<double, string>> list = new List<KeyValuePair<double, string>>();
            if (a.CustomLabels.Count > 0)
            {
                foreach (CustomLabel c in a.CustomLabels)
                    list.Add(new KeyValuePair<double, string>(a.ToScale((c.FromPosition + c.ToPosition) / 2), c.Text));
                return list;
            }
            if (!a.IsVertical && a.area != null)
            {
                AxisType type = a.axisName == AxisName.X ? AxisType.Primary : AxisType.Secondary;
                HashSet<double> seen = new HashSet<double>();
                foreach (Series s in a.area.AreaSeries())
                {
                    if (s.XAxisType != type) continue;
                    bool indexed = ChartArea.Indexed(s);
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        string text = s.Points[i].AxisLabel;
                        if (string.IsNullOrEmpty(text)) continue;
                        double x = a.ToScale(ChartArea.X(s, i, indexed));
                        if (seen.Add(x)) list.Add(new KeyValuePair<double, string>(x, text));
                    }
                }
                if (list.Count > 0) return list;
            }
            double interval = IntervalOf(a, a.LabelStyle.Interval, a.LabelStyle.IntervalType);
            double offset = double.IsNaN(a.LabelStyle.IntervalOffset) ? a.IntervalOffset : a.LabelStyle.IntervalOffset;
            List<double> ticks = Ticks(a, interval, offset);
            for (int i = 0; i < ticks.Count; i++)
            {
                if (!a.LabelStyle.IsEndLabelVisible && (i == 0 || i == ticks.Count - 1)) continue;
                list.Add(new KeyValuePair<double, string>(ticks[i], FormatValue(a, ticks[i])));
            }
            return list;
        }

        // ---------------- text ----------------

        static TextOrientation TitleOrientation(Title t)
        {
            if (t.TextOrientation != TextOrientation.Auto) return t.TextOrientation;
            return t.Docking == Docking.Left ? TextOrientation.Rotated270 : t.Docking == Docking.Right ? TextOrientation.Rotated90 : TextOrientation.Horizontal;
        }

        static TextOrientation AxisTitleOrientation(Axis a)
        {
            if (a.TextOrientation != TextOrientation.Auto) return a.TextOrientation;
            return a.axisName == AxisName.Y ? TextOrientation.Rotated270 : a.axisName == AxisName.Y2 ? TextOrientation.Rotated90 : TextOrientation.Horizontal;
        }

        static string Stack(string text) { return string.Join("\n", Array.ConvertAll(text.ToCharArray(), c => c.ToString())); }

        static SizeF MeasureText(Graphics g, string text, Font font, TextOrientation o)
        {
            if (o == TextOrientation.Stacked) text = Stack(text);
            SizeF s = g.MeasureString(text, font ?? SystemFonts.DefaultFont);
            return (o == TextOrientation.Rotated90 || o == TextOrientation.Rotated270) ? new SizeF(s.Height, s.Width) : s;
        }

        static SizeF MeasureLabel(Graphics g, string text, LabelStyle style)
        {
            SizeF s = g.MeasureString(text ?? "", style.Font ?? SystemFonts.DefaultFont);
            if (style.Angle == 0) return s;
            double r = Math.Abs(style.Angle) * Math.PI / 180;
            return new SizeF((float)(s.Width * Math.Cos(r) + s.Height * Math.Sin(r)), (float)(s.Width * Math.Sin(r) + s.Height * Math.Cos(r)));
        }

        /// <summary>Draws text centred in a rectangle, turned as the orientation says.</summary>
        static void DrawText(Graphics g, string text, Font font, Color color, RectangleF r, TextOrientation o)
        {
            if (string.IsNullOrEmpty(text)) return;
            font = font ?? SystemFonts.DefaultFont;
            using (Brush b = new SolidBrush(color.IsEmpty ? Color.Black : color))
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                if (o == TextOrientation.Stacked) { g.DrawString(Stack(text), font, b, r, sf); return; }
                if (o != TextOrientation.Rotated90 && o != TextOrientation.Rotated270) { g.DrawString(text, font, b, r, sf); return; }
                GraphicsState st = g.Save();
                g.TranslateTransform(r.X + r.Width / 2, r.Y + r.Height / 2);
                g.RotateTransform(o == TextOrientation.Rotated90 ? 90 : -90);
                g.DrawString(text, font, b, new RectangleF(-r.Height / 2, -r.Width / 2, r.Height, r.Width), sf);
                g.Restore(st);
            }
        }

        void DrawTitle(Graphics g, Title t, RectangleF r)
        {
            if (!t.BackColor.IsEmpty) using (Brush b = new SolidBrush(t.BackColor)) g.FillRectangle(b, r);
            if (!t.BorderColor.IsEmpty && t.BorderWidth > 0) using (Pen p = new Pen(t.BorderColor, t.BorderWidth)) g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
            DrawText(g, t.Text, t.Font, t.ForeColor, r, TitleOrientation(t));
        }

        // ---------------- pens ----------------

        static DashStyle Dash(ChartDashStyle s)
        {
            switch (s)
            {
                case ChartDashStyle.Dash: return DashStyle.Dash;
                case ChartDashStyle.DashDot: return DashStyle.DashDot;
                case ChartDashStyle.DashDotDot: return DashStyle.DashDotDot;
                case ChartDashStyle.Dot: return DashStyle.Dot;
                default: return DashStyle.Solid;
            }
        }

        static Pen MakePen(Color c, float width, ChartDashStyle style)
        {
            Pen p = new Pen(c, Math.Max(1f, width));
            p.DashStyle = Dash(style);
            return p;
        }

        // ---------------- areas ----------------

        void PaintArea(Graphics g, ChartGraphics cg, ChartArea a)
        {
            RectangleF p = a.PlotRectangle;
            if (!a.BackColor.IsEmpty && a.BackColor.A > 0)
                using (Brush b = new SolidBrush(a.BackColor)) g.FillRectangle(b, p);

            foreach (Axis ax in a.Axes)
            {
                if (!ax.Visible || !ax.IsInterlaced) continue;
                List<double> t = Ticks(ax, ax.ScaleInterval, ax.IntervalOffset);
                Color c = ax.InterlacedColor.IsEmpty ? Color.FromArgb(40, Color.Gray) : ax.InterlacedColor;
                using (Brush b = new SolidBrush(c))
                    for (int i = 0; i + 1 < t.Count; i += 2) FillBand(g, b, ax, t[i], t[i + 1]);
            }

            foreach (Axis ax in a.Axes) if (ax.Visible || ax.StripLines.Count > 0) PaintStripLines(g, ax);

            foreach (Axis ax in a.Axes)
            {
                if (!ax.Visible) continue;
                PaintGrid(g, ax, ax.MinorGrid, ax.ScaleInterval / 5);
                PaintGrid(g, ax, ax.MajorGrid, ax.ScaleInterval);
            }

            GraphicsState st = g.Save();
            g.SetClip(RectangleF.Inflate(p, 1, 1), CombineMode.Intersect);
            foreach (Series s in a.AreaSeries())
            {
                PaintSeries(g, a, s);
                OnPostPaint(new ChartPaintEventArgs(s, cg));
            }
            g.Restore(st);

            if (a.BorderDashStyle != ChartDashStyle.NotSet && a.BorderWidth > 0 && !a.BorderColor.IsEmpty)
                using (Pen pen = MakePen(a.BorderColor, a.BorderWidth, a.BorderDashStyle)) g.DrawRectangle(pen, p.X, p.Y, p.Width, p.Height);

            foreach (Axis ax in a.Axes) if (ax.Visible) PaintAxis(g, ax);
            PaintCursor(g, a.CursorX);
            PaintCursor(g, a.CursorY);
            OnPostPaint(new ChartPaintEventArgs(a, cg));
        }

        static float Clamp(double v) { return (float)Math.Max(-1e6, Math.Min(1e6, v)); }

        static void FillBand(Graphics g, Brush b, Axis ax, double from, double to)
        {
            RectangleF p = ax.area.PlotRectangle;
            float p1 = Clamp(ax.ScaleToPixel(from)), p2 = Clamp(ax.ScaleToPixel(to));
            if (ax.IsVertical) g.FillRectangle(b, RectangleF.FromLTRB(p.Left, Math.Max(p.Top, Math.Min(p1, p2)), p.Right, Math.Min(p.Bottom, Math.Max(p1, p2))));
            else g.FillRectangle(b, RectangleF.FromLTRB(Math.Max(p.Left, Math.Min(p1, p2)), p.Top, Math.Min(p.Right, Math.Max(p1, p2)), p.Bottom));
        }

        static void LineAcross(Graphics g, Pen pen, Axis ax, double s)
        {
            RectangleF p = ax.area.PlotRectangle;
            float px = Clamp(ax.ScaleToPixel(s));
            if (ax.IsVertical) { if (px >= p.Top - 0.5f && px <= p.Bottom + 0.5f) g.DrawLine(pen, p.Left, px, p.Right, px); }
            else if (px >= p.Left - 0.5f && px <= p.Right + 0.5f) g.DrawLine(pen, px, p.Top, px, p.Bottom);
        }

        void PaintGrid(Graphics g, Axis ax, Grid grid, double defaultInterval)
        {
            if (!grid.Enabled || grid.LineWidth <= 0 || grid.LineColor.IsEmpty) return;
            double interval = double.IsNaN(grid.Interval) || grid.Interval <= 0 ? defaultInterval : IntervalOf(ax, grid.Interval, grid.IntervalType);
            using (Pen pen = MakePen(grid.LineColor, grid.LineWidth, grid.LineDashStyle))
                foreach (double t in Ticks(ax, interval, double.IsNaN(grid.IntervalOffset) ? ax.IntervalOffset : grid.IntervalOffset))
                    LineAcross(g, pen, ax, t);
        }

        void PaintStripLines(Graphics g, Axis ax)
        {
            foreach (StripLine sl in ax.StripLines)
            {
                double offset = ax.IsDateTime ? sl.IntervalOffset * ChartArea.DaysOf(sl.IntervalOffsetType) : sl.IntervalOffset;
                List<double> starts = new List<double>();
                if (sl.Interval > 0 && !ax.IsLogarithmic)
                {
                    double iv = ax.IsDateTime ? sl.Interval * ChartArea.DaysOf(sl.IntervalType) : sl.Interval;
                    starts.AddRange(Ticks(ax, iv, offset));
                }
                else starts.Add(offset);
                foreach (double v in starts)
                {
                    double s1 = ax.ToScale(v);
                    RectangleF p = ax.area.PlotRectangle;
                    float px = Clamp(ax.ScaleToPixel(s1));
                    if (sl.StripWidth > 0 && !sl.BackColor.IsEmpty)
                    {
                        float b = Clamp(ax.ScaleToPixel(ax.ToScale(v + sl.StripWidth)));
                        RectangleF band = ax.IsVertical ? RectangleF.FromLTRB(p.Left, Math.Min(px, b), p.Right, Math.Max(px, b))
                                                        : RectangleF.FromLTRB(Math.Min(px, b), p.Top, Math.Max(px, b), p.Bottom);
                        band.Intersect(p);
                        using (Brush br = new SolidBrush(sl.BackColor)) g.FillRectangle(br, band);
                    }
                    if (sl.BorderWidth > 0 && !sl.BorderColor.IsEmpty)
                        using (Pen pen = MakePen(sl.BorderColor, sl.BorderWidth, sl.BorderDashStyle)) LineAcross(g, pen, ax, s1);
                    if (!string.IsNullOrEmpty(sl.Text))
                    {
                        SizeF sz = g.MeasureString(sl.Text, sl.Font);
                        RectangleF r = ax.IsVertical ? new RectangleF(p.Right - sz.Width - 2, px - sz.Height, sz.Width, sz.Height) : new RectangleF(px + 2, p.Top + 2, sz.Width, sz.Height);
                        DrawText(g, sl.Text, sl.Font, sl.ForeColor, r, TextOrientation.Horizontal);
                    }
                }
            }
        }

        void PaintAxis(Graphics g, Axis ax)
        {
            RectangleF p = ax.area.PlotRectangle;
            RectangleF ar = ax.area.AreaRectangle;
            // The edge the axis lies on and the outward direction.
            float edge; int dir;
            switch (ax.axisName)
            {
                case AxisName.X: edge = p.Bottom; dir = 1; break;
                case AxisName.X2: edge = p.Top; dir = -1; break;
                case AxisName.Y: edge = p.Left; dir = -1; break;
                default: edge = p.Right; dir = 1; break;
            }

            if (ax.LineWidth > 0 && !ax.LineColor.IsEmpty)
                using (Pen pen = MakePen(ax.LineColor, ax.LineWidth, ax.LineDashStyle))
                {
                    if (ax.IsVertical) g.DrawLine(pen, edge, p.Bottom, edge, p.Top); else g.DrawLine(pen, p.Left, edge, p.Right, edge);
                    if (ax.ArrowStyle != AxisArrowStyle.None)
                    {
                        float k = 4 + ax.LineWidth;
                        PointF[] tri = ax.IsVertical
                            ? new[] { new PointF(edge, p.Top - 2 * k), new PointF(edge - k, p.Top), new PointF(edge + k, p.Top) }
                            : new[] { new PointF(p.Right + 2 * k, edge), new PointF(p.Right, edge - k), new PointF(p.Right, edge + k) };
                        if (ax.ArrowStyle == AxisArrowStyle.Lines) g.DrawLines(pen, new[] { tri[1], tri[0], tri[2] });
                        else using (Brush b = new SolidBrush(ax.LineColor)) g.FillPolygon(b, tri);
                    }
                }

            float outward = 0;
            foreach (TickMark tm in new[] { ax.MinorTickMark, ax.MajorTickMark })
            {
                if (!tm.Enabled || tm.TickMarkStyle == TickMarkStyle.None || tm.LineWidth <= 0) continue;
                float len = TickLength(tm);
                float a1 = 0, a2 = 0;
                switch (tm.TickMarkStyle)
                {
                    case TickMarkStyle.OutsideArea: a1 = 0; a2 = len; break;
                    case TickMarkStyle.InsideArea: a1 = -len; a2 = 0; break;
                    default: a1 = -len / 2; a2 = len / 2; break;
                }
                if (tm == ax.MajorTickMark) outward = Math.Max(0, a2);
                double interval = tm == ax.MinorTickMark
                    ? (double.IsNaN(tm.Interval) || tm.Interval <= 0 ? ax.ScaleInterval / 5 : IntervalOf(ax, tm.Interval, tm.IntervalType))
                    : (double.IsNaN(tm.Interval) || tm.Interval <= 0 ? ax.ScaleInterval : IntervalOf(ax, tm.Interval, tm.IntervalType));
                using (Pen pen = MakePen(tm.LineColor, tm.LineWidth, tm.LineDashStyle))
                    foreach (double t in Ticks(ax, interval, double.IsNaN(tm.IntervalOffset) ? ax.IntervalOffset : tm.IntervalOffset))
                    {
                        float px = Clamp(ax.ScaleToPixel(t));
                        if (ax.IsVertical) g.DrawLine(pen, edge + dir * a1, px, edge + dir * a2, px);
                        else g.DrawLine(pen, px, edge + dir * a1, px, edge + dir * a2);
                    }
            }

            float labelExtent = 0;
            if (ax.LabelStyle.Enabled)
            {
                LabelStyle ls = ax.LabelStyle;
                Font font = ls.Font ?? SystemFonts.DefaultFont;
                float start = edge + dir * (outward + 2);
                float lastEnd = float.MinValue;
                int row = 0;
                using (Brush b = new SolidBrush(ls.ForeColor.IsEmpty ? Color.Black : ls.ForeColor))
                    foreach (KeyValuePair<double, string> l in Labels(ax))
                    {
                        float px = Clamp(ax.ScaleToPixel(l.Key));
                        if (ax.IsVertical ? (px < p.Top - 1 || px > p.Bottom + 1) : (px < p.Left - 1 || px > p.Right + 1)) continue;
                        SizeF sz = MeasureLabel(g, l.Value, ls);
                        if (ax.IsVertical)
                        {
                            float x = dir < 0 ? start - sz.Width : start;
                            DrawLabel(g, l.Value, font, b, new RectangleF(x, px - sz.Height / 2, sz.Width, sz.Height), ls.Angle);
                            labelExtent = Math.Max(labelExtent, sz.Width);
                        }
                        else
                        {
                            float x = Math.Max(ar.Left, Math.Min(px - sz.Width / 2, ar.Right - sz.Width));
                            if (!ls.IsStaggered && x < lastEnd) continue;
                            float off = ls.IsStaggered && (row++ % 2 == 1) ? sz.Height : 0;
                            float y = dir > 0 ? start + off : start - off - sz.Height;
                            DrawLabel(g, l.Value, font, b, new RectangleF(x, y, sz.Width, sz.Height), ls.Angle);
                            lastEnd = x + sz.Width + 2;
                            labelExtent = Math.Max(labelExtent, sz.Height + off);
                        }
                    }
            }

            if (!string.IsNullOrEmpty(ax.Title))
            {
                TextOrientation o = AxisTitleOrientation(ax);
                SizeF sz = MeasureText(g, ax.Title, ax.TitleFont, o);
                float from = edge + dir * (outward + labelExtent + 4);
                RectangleF r = ax.IsVertical
                    ? new RectangleF(dir < 0 ? from - sz.Width : from, p.Top, sz.Width, p.Height)
                    : new RectangleF(p.Left, dir > 0 ? from : from - sz.Height, p.Width, sz.Height);
                DrawText(g, ax.Title, ax.TitleFont, ax.TitleForeColor, r, o);
            }
        }

        static void DrawLabel(Graphics g, string text, Font font, Brush b, RectangleF r, int angle)
        {
            using (StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                if (angle == 0) { g.DrawString(text, font, b, r, sf); return; }
                SizeF s = g.MeasureString(text, font);
                GraphicsState st = g.Save();
                g.TranslateTransform(r.X + r.Width / 2, r.Y + r.Height / 2);
                g.RotateTransform(angle);
                g.DrawString(text, font, b, new RectangleF(-s.Width / 2, -s.Height / 2, s.Width, s.Height), sf);
                g.Restore(st);
            }
        }

        void PaintCursor(Graphics g, Cursor c)
        {
            // Only the cursor line is drawn. MS Chart also fills the range between SelectionStart
            // and SelectionEnd with SelectionColor.
            Axis ax = c.Axis;
            if (ax == null) return;
            // A cursor on the X axis runs up the plot; on Y, across it.
            if (!double.IsNaN(c.Position) && c.LineWidth > 0 && !c.LineColor.IsEmpty)
                using (Pen pen = MakePen(c.LineColor, c.LineWidth, c.LineDashStyle)) LineAcross(g, pen, ax, ax.ToScale(c.Position));
        }

        // ---------------- series ----------------

        static void SeriesAxes(ChartArea a, Series s, out Axis ax, out Axis ay)
        {
            ax = s.XAxisType == AxisType.Primary ? a.AxisX : a.AxisX2;
            ay = s.YAxisType == AxisType.Primary ? a.AxisY : a.AxisY2;
        }

        static bool IsRange(SeriesChartType t)
        {
            return t == SeriesChartType.RangeColumn || t == SeriesChartType.Range || t == SeriesChartType.SplineRange || t == SeriesChartType.RangeBar;
        }

        /// <summary>The pixel position of point i, or null when it is empty or not a number.</summary>
        static PointF? PixelOf(Series s, int i, bool indexed, Axis ax, Axis ay, int yIndex)
        {
            DataPoint p = s.Points[i];
            if (p.IsEmpty || p.YValues.Length <= yIndex) return null;
            double x = ax.ToScale(ChartArea.X(s, i, indexed)), y = ay.ToScale(p.YValues[yIndex]);
            if (double.IsNaN(x) || double.IsNaN(y) || double.IsInfinity(x) || double.IsInfinity(y)) return null;
            return new PointF(Clamp(ax.ScaleToPixel(x)), Clamp(ay.ScaleToPixel(y)));
        }

        /// <summary>The pixel Y that columns and areas grow from: 0, kept inside the view.</summary>
        static float Baseline(Axis ay)
        {
            double b = ay.IsLogarithmic ? ay.ViewMin : Math.Max(Math.Min(0, Math.Max(ay.ViewMin, ay.ViewMax)), Math.Min(ay.ViewMin, ay.ViewMax));
            return Clamp(ay.ScaleToPixel(b));
        }

        /// <summary>The pixel width of a column: PixelPointWidth, else PointWidth (0.8) of the
        /// narrowest spacing between points.</summary>
        static float ColumnWidth(ChartArea a, Series s, bool indexed, Axis ax)
        {
            int w;
            string ppw = s["PixelPointWidth"];
            if (!string.IsNullOrEmpty(ppw) && int.TryParse(ppw, out w) && w > 0) return w;
            double pw = 0.8, d;
            string pws = s["PointWidth"];
            if (!string.IsNullOrEmpty(pws) && double.TryParse(pws, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) pw = d;
            double step = double.MaxValue, prev = double.NaN;
            for (int i = 0; i < s.Points.Count; i++)
            {
                double x = ax.ScaleToPixel(ax.ToScale(ChartArea.X(s, i, indexed)));
                if (!double.IsNaN(prev) && Math.Abs(x - prev) > 0.01) step = Math.Min(step, Math.Abs(x - prev));
                prev = x;
            }
            if (step == double.MaxValue) step = a.PlotRectangle.Width / Math.Max(2, s.Points.Count + 1);
            return (float)Math.Max(1, step * pw);
        }

        static RectangleF? ColumnRect(Series s, int i, bool indexed, Axis ax, Axis ay, float width, float baseline)
        {
            PointF? top = PixelOf(s, i, indexed, ax, ay, 0);
            if (top == null) return null;
            float y0 = baseline;
            if (IsRange(s.ChartType))
            {
                PointF? low = PixelOf(s, i, indexed, ax, ay, 1);
                if (low == null) return null;
                y0 = low.Value.Y;
            }
            float y1 = top.Value.Y;
            return new RectangleF(top.Value.X - width / 2, Math.Min(y0, y1), width, Math.Abs(y1 - y0));
        }

        void PaintSeries(Graphics g, ChartArea a, Series s)
        {
            int n = s.Points.Count;
            if (n == 0) return;
            Axis ax, ay;
            SeriesAxes(a, s, out ax, out ay);
            bool indexed = ChartArea.Indexed(s);
            Color color = s.DrawColor;
            SeriesChartType t = s.ChartType;

            // Every column-like type is drawn as an upright column from the baseline to its first
            // Y, or between the two Ys for range types. Bar types are not turned sideways and
            // stacked types are not stacked. Candlestick, stock, box plot and error bar points get
            // no high, low, open or close marks. Pie, doughnut, funnel and pyramid are drawn as
            // columns as well. MS Chart draws each of these types in its own way.
            if (ChartArea.IsColumnLike(t))
            {
                float width = ColumnWidth(a, s, indexed, ax), baseline = Baseline(ay);
                for (int i = 0; i < n; i++)
                {
                    RectangleF? r = ColumnRect(s, i, indexed, ax, ay, width, baseline);
                    if (r == null) continue;
                    DataPoint p = s.Points[i];
                    Color c = p.Color.IsEmpty ? color : p.Color;
                    using (Brush b = new SolidBrush(c)) g.FillRectangle(b, r.Value);
                    if (!p.BorderColor.IsEmpty && p.BorderWidth > 0)
                        using (Pen pen = MakePen(p.BorderColor, p.BorderWidth, p.BorderDashStyle)) g.DrawRectangle(pen, r.Value.X, r.Value.Y, r.Value.Width, r.Value.Height);
                }
            }
            else if (!ChartArea.IsPointLike(t))
            {
                PaintLines(g, s, indexed, ax, ay, color);
            }

            if (ChartArea.IsPointLike(t) || s.MarkerStyle != MarkerStyle.None || HasPointMarkers(s))
                PaintMarkers(g, s, indexed, ax, ay, color, ChartArea.IsPointLike(t));

            if (n <= 5000) PaintPointLabels(g, s, indexed, ax, ay);
        }

        static bool HasPointMarkers(Series s)
        {
            if (s.Points.Count > 5000) return false;
            foreach (DataPoint p in s.Points) if (p.MarkerStyle != MarkerStyle.None || p.MarkerImage.Length > 0) return true;
            return false;
        }

        void PaintLines(Graphics g, Series s, bool indexed, Axis ax, Axis ay, Color color)
        {
            SeriesChartType t = s.ChartType;
            // StackedArea and StackedArea100 are filled as plain areas down to the baseline, not
            // stacked on the series drawn before them as MS Chart does.
            bool area = t == SeriesChartType.Area || t == SeriesChartType.SplineArea || t == SeriesChartType.StackedArea || t == SeriesChartType.StackedArea100;
            bool range = t == SeriesChartType.Range || t == SeriesChartType.SplineRange;
            bool spline = t == SeriesChartType.Spline || t == SeriesChartType.SplineArea || t == SeriesChartType.SplineRange;
            bool step = t == SeriesChartType.StepLine;
            bool pointColors = false;
            foreach (DataPoint p in s.Points) if (p.Color != s.Color && !p.Color.IsEmpty) { pointColors = true; break; }
            float baseline = Baseline(ay);

            // Runs of consecutive drawable points: an empty point breaks the line.
            List<PointF> run = new List<PointF>(), low = new List<PointF>();
            List<int> idx = new List<int>();
            for (int i = 0; i <= s.Points.Count; i++)
            {
                PointF? pt = i < s.Points.Count ? PixelOf(s, i, indexed, ax, ay, 0) : null;
                PointF? lo = range && i < s.Points.Count ? PixelOf(s, i, indexed, ax, ay, 1) : null;
                if (pt != null && (!range || lo != null))
                {
                    if (step && run.Count > 0) run.Add(new PointF(pt.Value.X, run[run.Count - 1].Y));
                    run.Add(pt.Value);
                    idx.Add(i);
                    if (range) low.Add(lo.Value);
                    continue;
                }
                if (run.Count > 0)
                {
                    if (area && run.Count > 1)
                    {
                        List<PointF> poly = new List<PointF>(run);
                        poly.Add(new PointF(run[run.Count - 1].X, baseline));
                        poly.Add(new PointF(run[0].X, baseline));
                        using (Brush b = new SolidBrush(color)) g.FillPolygon(b, poly.ToArray());
                    }
                    if (range && run.Count > 1)
                    {
                        List<PointF> poly = new List<PointF>(run);
                        for (int k = low.Count - 1; k >= 0; k--) poly.Add(low[k]);
                        using (Brush b = new SolidBrush(color)) g.FillPolygon(b, poly.ToArray());
                    }
                    if (!area && !range)
                    {
                        if (pointColors && !step)
                        {
                            for (int k = 1; k < run.Count; k++)
                            {
                                DataPoint p = s.Points[idx[k]];
                                using (Pen pen = MakePen(p.Color.IsEmpty ? color : p.Color, p.BorderWidth, p.BorderDashStyle))
                                    g.DrawLine(pen, run[k - 1], run[k]);
                            }
                        }
                        else using (Pen pen = MakePen(color, s.BorderWidth, s.BorderDashStyle))
                        {
                            // A run of one point draws no line. Splines use a fixed tension of
                            // 0.5, and the LineTension custom property is not read; MS Chart
                            // honours it and defaults it to 0.8.
                            if (run.Count == 1) { }
                            else if (spline && run.Count > 2 && run.Count < 5000) g.DrawCurve(pen, run.ToArray(), 0.5f);
                            else g.DrawLines(pen, run.ToArray());
                        }
                    }
                    else if (!s.BorderColor.IsEmpty && s.BorderWidth > 0 && run.Count > 1)
                        using (Pen pen = MakePen(s.BorderColor, s.BorderWidth, s.BorderDashStyle)) g.DrawLines(pen, run.ToArray());
                }
                run.Clear(); low.Clear(); idx.Clear();
            }
        }

        void PaintMarkers(Graphics g, Series s, bool indexed, Axis ax, Axis ay, Color color, bool pointType)
        {
            double maxBubble = 0;
            if (s.ChartType == SeriesChartType.Bubble)
                foreach (DataPoint p in s.Points) if (p.YValues.Length > 1 && !double.IsNaN(p.YValues[1])) maxBubble = Math.Max(maxBubble, Math.Abs(p.YValues[1]));
            for (int i = 0; i < s.Points.Count; i++)
            {
                DataPoint p = s.Points[i];
                MarkerStyle style = p.MarkerStyle;
                if (style == MarkerStyle.None && p.MarkerImage.Length == 0) { if (!pointType) continue; style = MarkerStyle.Circle; }
                PointF? pt = PixelOf(s, i, indexed, ax, ay, 0);
                if (pt == null) continue;
                float size = MarkerPixelSize(s, p, maxBubble, ax.area.PlotRectangle);
                Color fill = !p.MarkerColor.IsEmpty ? p.MarkerColor : (p.Color.IsEmpty ? color : p.Color);
                Color border = p.MarkerBorderColor;
                Image img = MarkerImageOf(p.MarkerImage);
                if (img != null) { g.DrawImage(img, pt.Value.X - img.Width / 2f, pt.Value.Y - img.Height / 2f, img.Width, img.Height); continue; }
                DrawMarker(g, style, pt.Value, size, fill, border, p.MarkerBorderWidth);
            }
        }

        readonly Dictionary<string, Image> markerImages = new Dictionary<string, Image>();

        /// <summary>A marker image loaded from its file once; null when unset or unreadable.</summary>
        Image MarkerImageOf(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            Image img;
            if (!markerImages.TryGetValue(path, out img))
            {
                // MarkerImage is tried only as a file path. MS Chart also accepts the name of an
                // image in the chart's Images collection, which here gives null and falls back to
                // the drawn marker.
                try { img = System.IO.File.Exists(path) ? Image.FromFile(path) : null; } catch (Exception) { img = null; }
                markerImages[path] = img;
            }
            return img;
        }

        static float MarkerPixelSize(Series s, DataPoint p, double maxBubble, RectangleF plot)
        {
            // The largest bubble is 15% of the plot's shorter side, which matches MS Chart's
            // default BubbleMaxSize. The BubbleMaxSize and BubbleMinSize custom properties are not
            // read here.
            if (s.ChartType == SeriesChartType.Bubble && maxBubble > 0 && p.YValues.Length > 1)
                return (float)Math.Max(3, Math.Abs(p.YValues[1]) / maxBubble * Math.Min(plot.Width, plot.Height) * 0.15);
            return Math.Max(1, p.MarkerSize);
        }

        static void DrawMarker(Graphics g, MarkerStyle style, PointF c, float size, Color fill, Color border, int borderWidth)
        {
            float h = size / 2;
            PointF[] poly = null;
            switch (style)
            {
                case MarkerStyle.Square: poly = new[] { new PointF(c.X - h, c.Y - h), new PointF(c.X + h, c.Y - h), new PointF(c.X + h, c.Y + h), new PointF(c.X - h, c.Y + h) }; break;
                case MarkerStyle.Diamond: poly = new[] { new PointF(c.X, c.Y - h), new PointF(c.X + h, c.Y), new PointF(c.X, c.Y + h), new PointF(c.X - h, c.Y) }; break;
                case MarkerStyle.Triangle: poly = new[] { new PointF(c.X, c.Y - h), new PointF(c.X + h, c.Y + h), new PointF(c.X - h, c.Y + h) }; break;
                case MarkerStyle.Cross:
                    float q = size / 6;
                    poly = new[]
                    {
                        new PointF(c.X - q, c.Y - h), new PointF(c.X + q, c.Y - h), new PointF(c.X + q, c.Y - q), new PointF(c.X + h, c.Y - q),
                        new PointF(c.X + h, c.Y + q), new PointF(c.X + q, c.Y + q), new PointF(c.X + q, c.Y + h), new PointF(c.X - q, c.Y + h),
                        new PointF(c.X - q, c.Y + q), new PointF(c.X - h, c.Y + q), new PointF(c.X - h, c.Y - q), new PointF(c.X - q, c.Y - q)
                    };
                    break;
                case MarkerStyle.Star4: poly = Star(c, h, 4); break;
                case MarkerStyle.Star5: poly = Star(c, h, 5); break;
                case MarkerStyle.Star6: poly = Star(c, h, 6); break;
                case MarkerStyle.Star10: poly = Star(c, h, 10); break;
            }
            using (Brush b = new SolidBrush(fill))
            {
                if (poly == null) g.FillEllipse(b, c.X - h, c.Y - h, size, size);
                else g.FillPolygon(b, poly);
            }
            if (!border.IsEmpty && borderWidth > 0)
                using (Pen pen = new Pen(border, borderWidth))
                {
                    if (poly == null) g.DrawEllipse(pen, c.X - h, c.Y - h, size, size);
                    else g.DrawPolygon(pen, poly);
                }
        }

        static PointF[] Star(PointF c, float r, int points)
        {
            PointF[] p = new PointF[points * 2];
            for (int i = 0; i < p.Length; i++)
            {
                double ang = -Math.PI / 2 + i * Math.PI / points;
                float rr = i % 2 == 0 ? r : r * 0.45f;
                p[i] = new PointF(c.X + (float)(rr * Math.Cos(ang)), c.Y + (float)(rr * Math.Sin(ang)));
            }
            return p;
        }

        void PaintPointLabels(Graphics g, Series s, bool indexed, Axis ax, Axis ay)
        {
            for (int i = 0; i < s.Points.Count; i++)
            {
                DataPoint p = s.Points[i];
                // Labels appear only where IsValueShownAsLabel is set, and they show the first Y
                // as "G10" in black in the default font. MS Chart also shows a point's Label text
                // and applies its LabelFormat, Font and LabelForeColor.
                if (!p.IsValueShownAsLabel || p.YValues.Length == 0 || double.IsNaN(p.YValues[0])) continue;
                string text = p.YValues[0].ToString("G10");
                PointF? pt = PixelOf(s, i, indexed, ax, ay, 0);
                if (pt == null) continue;
                SizeF sz = g.MeasureString(text, DataPointCustomProperties.DefaultFont);
                DrawText(g, text, DataPointCustomProperties.DefaultFont, Color.Black, new RectangleF(pt.Value.X - sz.Width / 2, pt.Value.Y - sz.Height - 2, sz.Width, sz.Height), TextOrientation.Horizontal);
            }
        }

        // ---------------- hit testing ----------------

        HitTestResult HitAt(int x, int y)
        {
            // Only data points, axes, axis labels, the plotting area and titles are reported.
            // Gridlines, strip lines, tick marks and legend items, which MS Chart also reports,
            // are never returned. A title inside an area's rectangle is found only as that area.
            EnsureLayout();
            HitTestResult r = new HitTestResult();
            PointF pt = new PointF(x, y);
            for (int k = ChartAreas.Count - 1; k >= 0; k--)
            {
                ChartArea a = ChartAreas[k];
                if (!a.AreaRectangle.Contains(pt)) continue;
                r.ChartArea = a;
                RectangleF plot = a.PlotRectangle;
                if (RectangleF.Inflate(plot, 4, 4).Contains(pt) && HitPoint(a, pt, r))
                    return r;
                foreach (Axis ax in a.Axes)
                {
                    if (!ax.Visible) continue;
                    RectangleF ar = a.AreaRectangle;
                    RectangleF zone;
                    float line;
                    switch (ax.axisName)
                    {
                        case AxisName.X: zone = RectangleF.FromLTRB(plot.Left, plot.Bottom - 3, plot.Right, ar.Bottom); line = plot.Bottom; break;
                        case AxisName.X2: zone = RectangleF.FromLTRB(plot.Left, ar.Top, plot.Right, plot.Top + 3); line = plot.Top; break;
                        case AxisName.Y: zone = RectangleF.FromLTRB(ar.Left, plot.Top, plot.Left + 3, plot.Bottom); line = plot.Left; break;
                        default: zone = RectangleF.FromLTRB(plot.Right - 3, plot.Top, ar.Right, plot.Bottom); line = plot.Right; break;
                    }
                    if (!zone.Contains(pt)) continue;
                    bool onLine = Math.Abs((ax.IsVertical ? x : y) - line) <= 3;
                    ChartElementType type = onLine ? ChartElementType.Axis : ChartElementType.AxisLabels;
                    r.Axis = ax;
                    r.ChartElementType = type;
                    return r;
                }
                if (plot.Contains(pt))
                {
                    r.ChartElementType = ChartElementType.PlottingArea;
                }
                return r;
            }
            foreach (KeyValuePair<Title, RectangleF> t in titleRects)
                if (t.Value.Contains(pt))
                {
                    r.ChartElementType = ChartElementType.Title;
                    return r;
                }
            return r;
        }

        /// <summary>The series point under the pixel: inside a column, or within its marker (at
        /// least 4 pixels) for other types; the last-drawn series first.</summary>
        bool HitPoint(ChartArea a, PointF pt, HitTestResult r)
        {
            List<Series> list = a.AreaSeries();
            for (int k = list.Count - 1; k >= 0; k--)
            {
                Series s = list[k];
                if (s.Points.Count == 0) continue;
                Axis ax, ay;
                SeriesAxes(a, s, out ax, out ay);
                bool indexed = ChartArea.Indexed(s);
                int found = -1;
                if (ChartArea.IsColumnLike(s.ChartType))
                {
                    float width = ColumnWidth(a, s, indexed, ax), baseline = Baseline(ay);
                    for (int i = 0; i < s.Points.Count && found < 0; i++)
                    {
                        RectangleF? rect = ColumnRect(s, i, indexed, ax, ay, width, baseline);
                        if (rect != null && RectangleF.Inflate(rect.Value, 1, 1).Contains(pt)) found = i;
                    }
                }
                else
                {
                    double maxBubble = 0;
                    if (s.ChartType == SeriesChartType.Bubble)
                        foreach (DataPoint p in s.Points) if (p.YValues.Length > 1 && !double.IsNaN(p.YValues[1])) maxBubble = Math.Max(maxBubble, Math.Abs(p.YValues[1]));
                    double best = double.MaxValue;
                    for (int i = 0; i < s.Points.Count; i++)
                    {
                        PointF? p = PixelOf(s, i, indexed, ax, ay, 0);
                        if (p == null) continue;
                        double dx = p.Value.X - pt.X, dy = p.Value.Y - pt.Y;
                        double d = dx * dx + dy * dy;
                        float radius = Math.Max(4, Math.Max(MarkerPixelSize(s, s.Points[i], maxBubble, a.PlotRectangle) / 2 + 1, s.BorderWidth + 2));
                        if (d <= radius * radius && d < best) { best = d; found = i; }
                    }
                }
                if (found >= 0)
                {
                    r.Series = s;
                    r.PointIndex = found;
                    r.ChartElementType = ChartElementType.DataPoint;
                    return true;
                }
            }
            return false;
        }
    }
}
