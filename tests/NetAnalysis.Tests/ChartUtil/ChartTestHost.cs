/*
 * Test helpers host WinForms chart controls and check what they draw. Show puts a control in a
 * visible form and pumps messages. SavePicture and Count read the drawn picture back as pixels,
 * and Raise and Mouse drive input without a real mouse. AreaXml and SeriesXml build chart-area and
 * series XML from Setter elements, and Hours makes matching time labels. Call Show before raising
 * events or reading pixels, so the control has a size and has painted.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using ChartUtil;
using Xunit;

namespace NetAnalysis.Tests.ChartUtilTests
{
    /// <summary>WinForms controls share one display (Xvfb under CI), so these tests run one at a time.</summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection { }

    /// <summary>Shows a control in a form, as FormsHost does, and reads back what it draws.</summary>
    static class ChartTestHost
    {
        /// <summary>
        /// Only builds the path under the test output's ChartUtil folder; it does not check that
        /// the file exists.
        /// </summary>
        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ChartUtil", name);
        }

        public static Form Show(Control c, int width = 900, int height = 560)
        {
            // With a manual start position at the origin, the form's screen place does not depend
            // on the window system's default placement.
            Form f = new Form { Width = width, Height = height, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            c.Dock = DockStyle.Fill;
            f.Controls.Add(c);
            f.Show();
            // Refresh paints at once. DoEvents then handles the layout and paint messages that are
            // still queued, so the control is drawn before the caller reads it. The caller must
            // close and dispose of the returned form.
            f.Refresh();
            Application.DoEvents();
            return f;
        }

        /// <summary>The chart control DrawChart wraps (its only child).</summary>
        public static Control Inner(DrawChart chart)
        {
            // Controls[0] throws ArgumentOutOfRangeException if the chart has no child.
            return chart.Controls[0];
        }

        public static Bitmap SavePicture(DrawChart chart)
        {
            // A new GUID name per call keeps one test's picture from overwriting another's or a
            // leftover file.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            chart.SavePicture(path);
            Assert.True(File.Exists(path));
            using (Bitmap saved = new Bitmap(path))
            {
                // GDI+ keeps a file locked while a Bitmap loaded from it is alive. Copying into a
                // new Bitmap before disposing of the loaded one lets the file be deleted. The
                // caller owns and disposes of the copy.
                Bitmap copy = new Bitmap(saved);
                File.Delete(path);
                return copy;
            }
        }

        public static int Count(Bitmap b, Color c, Rectangle? where = null, int tolerance = 8)
        {
            Rectangle r = where ?? new Rectangle(0, 0, b.Width, b.Height);
            // A null area means the whole image. Intersect clips the area to the image, so a
            // rectangle (-10,-10,20,20) on a 100x100 bitmap becomes (0,0,10,10), and 100 pixels
            // are tested. An area wholly outside becomes empty and gives 0.
            r.Intersect(new Rectangle(0, 0, b.Width, b.Height));
            int n = 0;
            for (int y = r.Top; y < r.Bottom; y++)
                for (int x = r.Left; x < r.Right; x++)
                {
                    Color p = b.GetPixel(x, y);
                    // Each channel is compared on its own, and alpha is ignored. With the default
                    // tolerance of 8 and a target of (255,0,0), a pixel of (250,5,3) counts, but
                    // (240,0,0) does not.
                    if (Math.Abs(p.R - c.R) <= tolerance && Math.Abs(p.G - c.G) <= tolerance && Math.Abs(p.B - c.B) <= tolerance) n++;
                }
            return n;
        }

        /// <summary>Calls a control's protected On... method, as the window system would.</summary>
        public static void Raise(Control c, string method, EventArgs e)
        {
            // The lookup runs on typeof(Control), so only protected methods declared there are
            // found. Invoke still dispatches virtually to the control's own override. A name that
            // is not found leaves m null, and Invoke then throws.
            MethodInfo m = typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
            m.Invoke(c, new object[] { e });
            Application.DoEvents();
        }

        /// <summary>
        /// Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4. The wheel delta is
        /// always 0.
        /// </summary>
        public static MouseEventArgs Mouse(double x, double y, int clicks = 1, MouseButtons button = MouseButtons.Left)
        {
            return new MouseEventArgs(button, clicks, (int)Math.Round(x), (int)Math.Round(y), 0);
        }

        /// <summary>
        /// Every property is written as a Setter element with Property and Value attributes; empty
        /// values are kept as empty strings.
        /// </summary>
        static XElement Setter(string p, string v) { return new XElement("Setter", new XAttribute("Property", p), new XAttribute("Value", v)); }

        static XElement Axis(string name, bool enabled)
        {
            // The axis has an empty minimum, maximum and interval, no title, a major grid and tick
            // mark that are on, and a minor grid and tick mark that are off.
            return new XElement("Axis", new XAttribute("Name", name), new XAttribute("Enabled", enabled ? "True" : "False"),
                new XElement("Axis.Attribute", Setter("Minimum", ""), Setter("Maximum", "")),
                new XElement("Axis.Title", new XAttribute("Enabled", "False")),
                new XElement("Axis.Grid",
                    new XElement("Grid", new XAttribute("Name", "MajorGrid"), new XAttribute("Enabled", "True"), Setter("LineWidth", "1"), Setter("Interval", "")),
                    new XElement("Grid", new XAttribute("Name", "MinorGrid"), new XAttribute("Enabled", "False"), Setter("LineWidth", "1"), Setter("Interval", ""))),
                new XElement("Axis.LabelStyle", new XAttribute("Enabled", "True"),
                    new XElement("Font", Setter("Name", "Arial"), Setter("Size", "8"), Setter("Bold", "False"))),
                new XElement("Axis.TickMark",
                    new XElement("TickMark", new XAttribute("Name", "MajorTickMark"), new XAttribute("Enabled", "True"), Setter("Size", "1"), Setter("Interval", "")),
                    new XElement("TickMark", new XAttribute("Name", "MinorTickMark"), new XAttribute("Enabled", "False"), Setter("Size", "1"), Setter("Interval", ""))));
        }

        /// <summary>An area in the form DataViewClient adds (AddChartAreaByXml), with one caption letter.</summary>
        public static XElement AreaXml(string name, string letter = null, string letterColor = "0,0,255")
        {
            // A null letter leaves ChartArea.Letters empty, so no caption string is added.
            XElement letters = new XElement("ChartArea.Letters");
            if (letter != null)
                letters.Add(new XElement("String", new XAttribute("Note", letter),
                    Setter("areaName", name), Setter("Docking", "Top"), Setter("Text", letter), Setter("ForeColor", letterColor),
                    Setter("Name", "Arial"), Setter("Size", "14"), Setter("Bold", "True"), Setter("padding", "2"),
                    Setter("rotateTransform", "0"), Setter("CanMove", "True")));
            // The position values are fixed, and of the four axes only AxisX and AxisY are
            // enabled. The characters and lines sections are always empty.
            return new XElement("ChartArea", new XAttribute("Note", name),
                new XElement("ChartArea.Attribute", Setter("Name", name), Setter("AlignWithChartArea", ""), Setter("BorderWidth", "1"), Setter("BackColor", "255,255,255")),
                new XElement("ChartArea.Position", Setter("X", "1"), Setter("Y", "2"), Setter("Width", "96"), Setter("Height", "90")),
                new XElement("ChartArea.Axis", Axis("AxisX", true), Axis("AxisX2", false), Axis("AxisY", true), Axis("AxisY2", false)),
                new XElement("ChartArea.Area3DStyle", new XAttribute("Enabled", "False")),
                letters,
                new XElement("ChartArea.Characters"),
                new XElement("ChartArea.Lines"));
        }

        /// <summary>A series in the form DataViewClient adds (AddSeriesByXml).</summary>
        public static XElement SeriesXml(string name, string type = "Line", string color = "255,0,0")
        {
            // ChartArea is left empty. The one colour is reused for the line, border, secondary
            // back and marker colours, and XValueType is DateTime.
            return new XElement("Series", new XAttribute("Note", name),
                new XElement("Series.Attribute", Setter("Name", name), Setter("ChartArea", ""), Setter("ChartType", type), Setter("BorderWidth", "2"),
                    Setter("BackGradientStyle", "None"), Setter("ShadowOffset", "0"), Setter("Color", color), Setter("BorderColor", color),
                    Setter("BackSecondaryColor", color), Setter("ShadowColor", "0,0,0"), Setter("XValueType", "DateTime")),
                new XElement("Series.Custom", Setter("DrawingStyle", ""), Setter("PixelPointWidth", ""), Setter("PointWidth", "")),
                new XElement("Series.Marker", Setter("MarkerStyle", "None"), Setter("MarkerSize", "5"), Setter("MarkerColor", color),
                    Setter("MarkerBorderColor", color), Setter("MarkerBorderWidth", "1")),
                new XElement("Series.Colors"));
        }

        public static string[] Hours(int n)
        {
            // Makes n labels one hour apart from midnight of a fixed day. Hours(3) gives 00:00,
            // 01:00 and 02:00 of that day, Hours(0) gives an empty array, and n above 24 runs into
            // the following days.
            return Enumerable.Range(0, n).Select(i => new DateTime(2026, 3, 1).AddHours(i).ToString("yyyy-MM-dd HH:mm")).ToArray();
        }
    }
}
