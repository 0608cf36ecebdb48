// Plain stand-in for MS Chart (System.Windows.Forms.DataVisualization.Charting): the Chart
// control. It holds its areas, series, titles and legends, paints them (ChartPaint.cs), raises
// PostPaint, saves the same painting with SaveImage, prints it, and answers HitTest
// from the scaling it paints with. Mouse events are the Control's own.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public partial class Chart : Control
    {
        /// <summary>MS Chart's default ("BrightPastel") palette, used for series without a colour.</summary>
        internal static readonly Color[] DefaultColors =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10),
            Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105),
            Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221), Color.FromArgb(202, 107, 75),
            Color.FromArgb(0, 92, 219), Color.FromArgb(243, 210, 136), Color.FromArgb(80, 99, 129),
            Color.FromArgb(241, 185, 168), Color.FromArgb(224, 131, 10), Color.FromArgb(120, 147, 190)
        };

        public Chart()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            Titles = new TitleCollection(this);
            Legends = new LegendCollection(this);
            BorderSkin = new BorderSkin();
            BackColor = Color.White;
            BackSecondaryColor = Color.Empty;
            BorderlineColor = Color.White;
            BorderlineWidth = 1;
            BorderlineDashStyle = ChartDashStyle.NotSet;
            Printing = new PrintingManager(this);
            Size = new Size(300, 300);
        }

        public ChartAreaCollection ChartAreas { get; private set; }
        public SeriesCollection Series { get; private set; }
        public TitleCollection Titles { get; private set; }
        public LegendCollection Legends { get; private set; }
        public BorderSkin BorderSkin { get; set; }
        public PrintingManager Printing { get; private set; }
        public GradientStyle BackGradientStyle { get; set; }
        public Color BackSecondaryColor { get; set; }
        public Color BorderlineColor { get; set; }
        public int BorderlineWidth { get; set; }
        public ChartDashStyle BorderlineDashStyle { get; set; }
        // MS Chart's older names for the border line.
        public Color BorderColor { get { return BorderlineColor; } set { BorderlineColor = value; } }
        public int BorderWidth { get { return BorderlineWidth; } set { BorderlineWidth = value; } }
        public ChartDashStyle BorderDashStyle { get { return BorderlineDashStyle; } set { BorderlineDashStyle = value; } }

        public event EventHandler<ChartPaintEventArgs> PostPaint;

        protected virtual void OnPostPaint(ChartPaintEventArgs e) { EventHandler<ChartPaintEventArgs> h = PostPaint; if (h != null) h(this, e); }

        /// <summary>Repaints after a change to the chart's contents.</summary>
        internal void InvalidateChart()
        {
            if (painting || invalidatePending || !IsHandleCreated || IsDisposed) return;
            invalidatePending = true;
            try { Invalidate(); } catch (InvalidOperationException) { }
        }

        // Set once a repaint is asked for, so adding many points asks only once.
        bool invalidatePending;

        /// <summary>The area a series is drawn in: the one it names, else the first.</summary>
        internal ChartArea AreaOf(Series s)
        {
            ChartArea a = ChartAreas.FindByName(s.ChartArea);
            if (a == null && string.IsNullOrEmpty(s.ChartArea) && ChartAreas.Count > 0) a = ChartAreas[0];
            return a;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            invalidatePending = false;
            PaintChart(e.Graphics, ClientRectangle);
        }

        /// <summary>Only a see-through back colour needs the parent's background behind it.</summary>
        protected override void OnPaintBackground(PaintEventArgs pevent) { if (BackColor.A < 255) base.OnPaintBackground(pevent); }

        // ---- point tooltips ----

        ToolTip toolTip;
        string toolTipText;

        /// <summary>Shows the ToolTip of the point under the mouse, its keywords filled in.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            string text = null;
            if (HasToolTips())
            {
                HitTestResult h = HitTest(e.X, e.Y);
                if (h.ChartElementType == ChartElementType.DataPoint)
                {
                    DataPoint p = h.Series.Points[h.PointIndex];
                    text = p.ToolTip;
                    if (!string.IsNullOrEmpty(text))
                    {
                        string x = h.Series.XValueType == ChartValueType.DateTime || h.Series.XValueType == ChartValueType.Date || h.Series.XValueType == ChartValueType.Time
                            ? DateTime.FromOADate(p.XValue).ToString() : p.XValue.ToString();
                        string y = p.YValues.Length > 0 ? p.YValues[0].ToString() : "";
                        text = text.Replace("#SERIESNAME", h.Series.Name).Replace("#VALX", x).Replace("#VALY", y).Replace("#VAL", y).Replace("#INDEX", h.PointIndex.ToString());
                    }
                }
            }
            if (text == toolTipText) return;
            toolTipText = text;
            if (toolTip == null) toolTip = new ToolTip();
            toolTip.SetToolTip(this, text ?? "");
        }

        bool HasToolTips()
        {
            foreach (Series s in Series)
            {
                if (!s.Enabled) continue;
                if (s.ToolTip.Length > 0) return true;
                foreach (DataPoint p in s.Points) if (p.ToolTip.Length > 0) return true;
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && toolTip != null) { toolTip.Dispose(); toolTip = null; }
            base.Dispose(disposing);
        }

        // ---- HitTest ----

        public HitTestResult HitTest(int x, int y) { return HitAt(x, y); }

        // ---- SaveImage ----

        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (FileStream fs = new FileStream(imageFileName, FileMode.Create, FileAccess.Write))
                SaveImage(fs, format);
        }

        public void SaveImage(Stream imageStream, ImageFormat format)
        {
            using (Bitmap bmp = RenderBitmap())
                bmp.Save(imageStream, format);
        }

        /// <summary>Writes the chart's painting in the asked format; the EMF formats as an
        /// Enhanced Metafile recorded from the same painting.</summary>
        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            switch (format)
            {
                case ChartImageFormat.Jpeg: SaveImage(imageStream, ImageFormat.Jpeg); break;
                case ChartImageFormat.Png: SaveImage(imageStream, ImageFormat.Png); break;
                case ChartImageFormat.Bmp: SaveImage(imageStream, ImageFormat.Bmp); break;
                case ChartImageFormat.Tiff: SaveImage(imageStream, ImageFormat.Tiff); break;
                case ChartImageFormat.Gif: SaveImage(imageStream, ImageFormat.Gif); break;
                default: SaveMetafile(imageStream, format); break;
            }
        }

        Size RenderSize { get { return new Size(Math.Max(1, Width), Math.Max(1, Height)); } }

        Bitmap RenderBitmap()
        {
            Size s = RenderSize;
            Bitmap bmp = new Bitmap(s.Width, s.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bmp))
                PaintChart(g, new Rectangle(Point.Empty, s));
            return bmp;
        }

        /// <summary>Writes an Enhanced Metafile holding the chart's painting as one
        /// StretchDIBits record (Mono's GDI+ records no metafiles); the same file serves the
        /// Emf, EmfDual and EmfPlus formats, which all start with these EMF records.</summary>
        void SaveMetafile(Stream stream, ChartImageFormat format)
        {
            using (Bitmap bmp = RenderBitmap())
            {
                int w = bmp.Width, h = bmp.Height, rowBytes = w * 4;
                byte[] bits = new byte[rowBytes * h];
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    // DIB rows run bottom-up.
                    for (int y = 0; y < h; y++)
                        System.Runtime.InteropServices.Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), bits, (h - 1 - y) * rowBytes, rowBytes);
                }
                finally { bmp.UnlockBits(data); }

                const int headerSize = 108, dibFixed = 80, bmiSize = 40, eofSize = 20;
                int dibSize = dibFixed + bmiSize + bits.Length;
                int total = headerSize + dibSize + eofSize;
                BinaryWriter bw = new BinaryWriter(stream);
                // EMR_HEADER
                bw.Write(1); bw.Write(headerSize);
                bw.Write(0); bw.Write(0); bw.Write(w - 1); bw.Write(h - 1);                 // bounds (pixels)
                bw.Write(0); bw.Write(0); bw.Write(w * 2540 / 96); bw.Write(h * 2540 / 96); // frame (0.01 mm at 96 dpi)
                bw.Write(0x464D4520); bw.Write(0x10000); bw.Write(total); bw.Write(3);
                bw.Write((short)1); bw.Write((short)0);
                bw.Write(0); bw.Write(0); bw.Write(0);                                       // description, palette
                bw.Write(1920); bw.Write(1080); bw.Write(508); bw.Write(286);                  // reference device: pixels, mm
                bw.Write(0); bw.Write(0); bw.Write(0);                                       // pixel format, OpenGL
                bw.Write(508000); bw.Write(285750);                                          // micrometers
                // EMR_STRETCHDIBITS
                bw.Write(81); bw.Write(dibSize);
                bw.Write(0); bw.Write(0); bw.Write(w - 1); bw.Write(h - 1);
                bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);                          // xDest, yDest, xSrc, ySrc
                bw.Write(w); bw.Write(h);                                                    // cxSrc, cySrc
                bw.Write(dibFixed); bw.Write(bmiSize); bw.Write(dibFixed + bmiSize); bw.Write(bits.Length);
                bw.Write(0); bw.Write(0x00CC0020);                                           // DIB_RGB_COLORS, SRCCOPY
                bw.Write(w); bw.Write(h);                                                    // cxDest, cyDest
                // BITMAPINFOHEADER
                bw.Write(bmiSize); bw.Write(w); bw.Write(h); bw.Write((short)1); bw.Write((short)32);
                bw.Write(0); bw.Write(bits.Length); bw.Write(3780); bw.Write(3780); bw.Write(0); bw.Write(0);
                bw.Write(bits);
                // EMR_EOF
                bw.Write(14); bw.Write(eofSize); bw.Write(0); bw.Write(16); bw.Write(eofSize);
                bw.Flush();
            }
        }

        /// <summary>Paints the chart into a rectangle of another surface (printing).</summary>
        internal void PaintInto(Graphics g, Rectangle target)
        {
            Size s = RenderSize;
            GraphicsState st = g.Save();
            g.TranslateTransform(target.X, target.Y);
            g.ScaleTransform(target.Width / (float)s.Width, target.Height / (float)s.Height);
            PaintChart(g, new Rectangle(Point.Empty, s));
            g.Restore(st);
        }
    }

    public class ChartPaintEventArgs : EventArgs
    {
        internal ChartPaintEventArgs(object element, ChartGraphics graphics)
        {
            ChartElement = element; ChartGraphics = graphics;
        }
        public object ChartElement { get; private set; }
        public ChartGraphics ChartGraphics { get; private set; }
    }

    /// <summary>The surface the chart paints on, with MS Chart's conversions between relative
    /// (percent of the chart) and absolute (pixel) coordinates.</summary>
    public class ChartGraphics
    {
        readonly SizeF size;
        internal ChartGraphics(Graphics g, SizeF size) { Graphics = g; this.size = size; }
        public Graphics Graphics { get; set; }

        public RectangleF GetAbsoluteRectangle(RectangleF r) { return new RectangleF(r.X * size.Width / 100f, r.Y * size.Height / 100f, r.Width * size.Width / 100f, r.Height * size.Height / 100f); }
    }

    public class HitTestResult
    {
        public HitTestResult() { PointIndex = -1; ChartElementType = ChartElementType.Nothing; }
        public ChartArea ChartArea { get; set; }
        public Axis Axis { get; set; }
        public Series Series { get; set; }
        public int PointIndex { get; set; }
        internal ChartElementType ChartElementType { get; set; }
    }

    /// <summary>Prints the chart's painting through a PrintDocument.</summary>
    public class PrintingManager
    {
        readonly Chart chart;
        PrintDocument document;
        internal PrintingManager(Chart chart) { this.chart = chart; }

        public PrintDocument PrintDocument
        {
            get
            {
                if (document == null)
                {
                    document = new PrintDocument();
                    document.PrintPage += (s, e) => PrintPaint(e.Graphics, e.MarginBounds);
                }
                return document;
            }
            set { document = value; }
        }

        /// <summary>Paints the chart into the rectangle, keeping its aspect ratio.</summary>
        internal void PrintPaint(Graphics graphics, Rectangle position)
        {
            float sx = position.Width / (float)Math.Max(1, chart.Width), sy = position.Height / (float)Math.Max(1, chart.Height);
            float k = Math.Min(sx, sy);
            Rectangle r = new Rectangle(position.X, position.Y, (int)(chart.Width * k), (int)(chart.Height * k));
            chart.PaintInto(graphics, r);
        }

        /// <summary>Opens the print preview. Without an installed printer it throws
        /// InvalidPrinterException, as printing does (Mono's preview dialog would hang there).</summary>
        public void PrintPreview()
        {
            if (!PrintDocument.PrinterSettings.IsValid) throw new InvalidPrinterException(PrintDocument.PrinterSettings);
            using (PrintPreviewDialog dlg = new PrintPreviewDialog())
            {
                dlg.Document = PrintDocument;
                dlg.ShowDialog();
            }
        }
    }
}
