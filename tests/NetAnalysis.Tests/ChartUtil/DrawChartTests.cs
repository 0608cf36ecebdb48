/*
 * Tests DrawChart through both its Chart_Interface script calls and its XML template and editing
 * methods. Each test builds a chart on a hosted form and checks its effects. Rendered output is
 * checked by counting pixels of given colours in the bitmap returned by SavePicture, with the
 * counts as lower bounds. Other tests inspect the inner Chart's areas, series and points, or the
 * Tag XML kept beside them. Private log-axis helpers are called by reflection.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using ChartUtil;
using ChartUtil.UtilControl;
using Xunit;
using static NetAnalysis.Tests.ChartUtilTests.ChartTestHost;

namespace NetAnalysis.Tests.ChartUtilTests
{
    /// <summary>
    /// These tests also run serially with the other WinForms tests.
    /// </summary>
    [Collection("WinForms")]
    public class DrawChartTests
    {
        [Fact]
        public void ScriptHostCallsBuildTheChartSavePictureWritesItAndPrintViewPreviewsIt()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                // Script calls take area and series names plus option strings made of "key:value;"
                // pairs.
                Chart_Interface host = chart;
                host.add_area("Kp Area");
                // The area is named without its space because add_area stores it that way, as the
                // next test shows.
                host.add_serial_column("name:Kp;color:255,0,0;", "KpArea");
                // The values cycle 0 to 8 through i % 9, so every column fits inside the 0–9 label
                // range set below.
                host.set_data_series("Kp", Hours(24), Enumerable.Range(0, 24).Select(i => (double)(i % 9)).ToArray());
                host.set_axis_labelRange("y_left", "0", "9", "KpArea");
                host.insert_hline_relative("5", "style:line;width:3;color:0,0,255;", "KpArea");
                // The two segments cover 0–5 in pure green (Color.Lime is 0,255,0) and 5–9 in
                // yellow.
                host.add_MultiColorsBar("KpArea", "y_left", 10, new double[] { 0, 5 }, new double[] { 5, 9 }, new[] { "0,255,0", "255,255,0" });
                host.set_ToopTip("tipwidth:200;");

                Bitmap b = SavePicture(chart);
                Assert.True(Count(b, Color.Red) > 100);                   // the columns
                Assert.True(Count(b, Color.Blue) > 300);                  // the line at Kp 5 across the plot
                Assert.True(Count(b, Color.Lime) > 100 && Count(b, Color.Yellow) > 100); // the two bar segments
                Assert.Equal(1, chart.Areas.Count);

                // print preview (006's Chart print menu) on the default printer, stubs/printer
                System.Drawing.Printing.PrintDocument doc = ((Chart)Inner(chart)).Printing.PrintDocument;
                bool? landscape = null;
                doc.PrintPage += (s, e) => landscape = e.PageSettings.Landscape;
                NetAnalysis.Tests.VelteTixTests.VelteTixTestHost.Dialog(d =>
                {
                    Assert.IsType<PrintPreviewDialog>(d);
                    // Refreshing and pumping messages makes the preview render a page, so
                    // PrintPage fires before the dialog closes.
                    d.Refresh();
                    Application.DoEvents();
                    d.Close();
                }, () => host.PrintView());
                // A nullable true passes only if a page was actually printed in landscape.
                Assert.True(landscape);

                // clear removes every area and every series.
                host.clear();
                Assert.Equal(0, chart.Areas.Count);
                Assert.Equal(0, chart.Series.Count);
            }
        }

        [Fact]
        public void ScriptHostSeriesCallsFindSpacedAreasAndReplaceTheirValues()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                Chart_Interface host = chart;
                host.add_area("Flux Area");
                host.add_serial_line("name:L;color:255,0,0;", "Flux Area");   // stored as "FluxArea"
                Assert.Equal("FluxArea", chart.Series["L"].ChartArea);
                host.insert_vline_absolute("1", "style:dash;", "NoSuchArea");   // an unknown area is ignored
                host.set_data_series("L", new[] { "1", "2" }, new double[] { 5, 6 });
                host.set_series_alpha("L", 1.0);
                // An alpha of 1.0 maps to 255 on every point.
                Assert.All(chart.Series["L"].Points, p => Assert.Equal(255, p.Color.A));

                host.add_serial_rangeColumn("name:R;", "FluxArea");
                host.set_data_series_rangeColumn("R", new[] { "1", "2" }, new double[] { 1, 2 }, new double[] { 3, 4 });
                // The repeated call replaces the points rather than appending, so two points
                // remain, not four.
                host.set_data_series_rangeColumn("R", new[] { "1", "2" }, new double[] { 1, 2 }, new double[] { 3, 4 });
                Assert.Equal(2, chart.Series["R"].Points.Count);

                Axis y = chart.Areas["FluxArea"].AxisY;
                // An empty second argument and a Dot style turn on the minor grid and leave the
                // interval type at Auto.
                host.set_grid_style("y_left", "", "style:Dot;", "FluxArea");
                Assert.True(y.MinorGrid.Enabled);
                Assert.Equal(DateTimeIntervalType.Auto, y.IntervalType);
            }
        }

        [Fact]
        public void TemplateOverlaysAreDrawnAfterThePlot()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                // The chart is emptied before the template is loaded and built.
                chart.clear();
                chart.ChartXML = XElement.Load(Data("chart.xml"));
                chart.CreateByXML();
                // The header row is skipped; the columns are time, speed and flux. Speed cells
                // that fail to parse become NaN, while flux uses Parse and must be numeric
                // throughout.
                string[] lines = File.ReadAllLines(Data("solarwind.csv")).Skip(1).ToArray();
                string[] x = lines.Select(l => l.Split(',')[0]).ToArray();
                chart.set_data_series_XML("Speed", x, lines.Select(l => double.TryParse(l.Split(',')[1], out double v) ? v : double.NaN).ToArray());
                chart.set_data_series_XML("Flux", x, lines.Select(l => double.Parse(l.Split(',')[2])).ToArray());
                // A uniquely named temporary PNG of solid magenta is written so the inserted image
                // can be found by colour.
                string png = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
                using (Bitmap magenta = new Bitmap(12, 12))
                {
                    using (Graphics g = Graphics.FromImage(magenta)) g.Clear(Color.Magenta);
                    magenta.Save(png, ImageFormat.Png);
                }
                // The image goes into the Speed area at the given time, at a y of 300.
                chart.insert_image_relative("2026-03-02 12:00", 300, png, "Speed");

                Bitmap b = SavePicture(chart);
                Assert.True(Count(b, Color.FromArgb(255, 80, 80), tolerance: 40) > 40);  // dashed line at 500 km/s
                Assert.True(Count(b, Color.FromArgb(0, 160, 0)) > 50);              // colour bar, 1..10 pfu
                Assert.True(Count(b, Color.FromArgb(220, 0, 0)) > 50);              // colour bar, above 100 pfu
                // Only the top 30 pixel rows are searched for the letters.
                Assert.True(Count(b, Color.FromArgb(255, 200, 10), new Rectangle(0, 0, b.Width, 30)) > 20); // top letters
                Assert.True(Count(b, Color.Magenta, tolerance: 0) >= 100);          // the inserted image
                // the log axis hides its own labels; PostPaint draws them as powers of ten
                Assert.Equal(0, chart.Areas["Flux"].AxisY.LabelStyle.ForeColor.A);
                // (light grey, however the font's strokes blend, left of the axis line)
                Assert.True(Count(b, Color.FromArgb(190, 190, 190), new Rectangle(60, b.Height / 2, 28, b.Height / 2 - 60), 65) > 40);
                File.Delete(png);
            }
        }

        [Fact]
        public void ZeroDaltaStepEndsAndDecimalRangeStaysNumeric()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                chart.add_area("A");
                chart.add_serial_line("name:S;color:255,0,0;", "A");
                Chart inner = (Chart)Inner(chart);
                // Decimal bounds stay numbers: the maximum reads back as 12.5.
                chart.set_axis_labelRange("y_left", "2.5", "12.5", "A");
                Assert.Equal(12.5, inner.ChartAreas["A"].AxisY.Maximum);
                Func<string, string, XElement> set = (p, v) => new XElement("Setter", new XAttribute("Property", p), new XAttribute("Value", v));
                // The series gets a Dalta section with step 0, given as Setter elements with
                // Property and Value attributes.
                chart.SetSeriesAttributes(inner.Series["S"], new XElement("Series", new XElement("Series.Attribute"), new XElement("Series.Custom"), new XElement("Series.Marker"),
                    new XElement("Series.Dalta", new XAttribute("Enabled", "True"), set("DaltaValue", "0"), set("AvgConst", "5"), set("AvgFormat", "F0"))));
                // The call runs on a worker thread, so if it never returns the test fails after
                // 5000 ms instead of hanging.
                System.Threading.Tasks.Task t = System.Threading.Tasks.Task.Run(() => chart.set_data_series_XML("S", Hours(3), new[] { 4.0, 5.0, 6.0 }));
                Assert.True(((IAsyncResult)t).AsyncWaitHandle.WaitOne(5000));
            }
        }

        [Fact]
        public void EditingLikeDataViewClientKeepsChartAndXmlInStep()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                chart.ChartXML = chart.GetBaseXml();
                // The base XML is both the chart's template and its build source; the area and
                // series additions below write into it.
                chart.CreateByXML(chart.ChartXML);
                chart.AddChartAreaByXml(AreaXml("A1"), false);
                chart.AddChartAreaByXml(AreaXml("A2"), false);
                chart.AddSeriesByXml("A1", SeriesXml("S1"), false);
                // This element is read once; later assertions reuse it, showing that renames and
                // removals edit this same XML.
                XElement areas = chart.ChartXML.Element("Chart.ChartArea");
                Assert.Equal(2, areas.Elements("ChartArea").Count());

                Assert.True(chart.ChangeChartAreaName("A2", "B2"));
                Assert.True(chart.ChangeSeriesName("S1", "T1"));
                Assert.Equal("B2", Value(areas.Elements().Last().Element("ChartArea.Attribute"), "Name"));
                Assert.Equal("T1", Value(chart.ChartXML.Element("Chart.Series").Element("Series").Element("Series.Attribute"), "Name"));

                // Moving B2 up puts it at index 0, and its Tag XML records its new Y position.
                Assert.True(chart.MoveAreaUp("B2"));
                Assert.Equal("B2", chart.Areas[0].Name);
                Assert.Equal(chart.Areas[0].Position.Y.ToString(), Value(((XElement)chart.Areas[0].Tag).Element("ChartArea.Position"), "Y"));
                Assert.Equal("A1", chart.Series["T1"].ChartArea);

                chart.Series["T1"].ChartType = SeriesChartType.Column;
                // Chart properties changed in code reach the Tag XML only through these copy-back
                // calls.
                chart.SetSeriesPropertiesToXml("T1");
                Assert.Equal("Column", Value(((XElement)chart.Series["T1"].Tag).Element("Series.Attribute"), "ChartType"));
                chart.Areas["B2"].AxisY.Maximum = 42;
                chart.SetAreaPropertiesToXml("B2", new[] { "Y" });
                XElement axisY = ((XElement)chart.Areas["B2"].Tag).Element("ChartArea.Axis").Elements().First(a => a.Attribute("Name").Value == "AxisY");
                Assert.Equal("42", Value(axisY.Element("Axis.Attribute"), "Maximum"));

                // The series is removed before its area; both the XML lists and the chart lists
                // shrink.
                Assert.True(chart.RemoveSeries("T1"));
                Assert.True(chart.RemoveChartArea("A1"));
                Assert.Empty(chart.ChartXML.Element("Chart.Series").Elements());
                Assert.Single(areas.Elements());
                Assert.Equal(1, chart.Areas.Count);
            }
        }

        [Fact]
        public void AxisClickSelectsItAndMouseEventsAreRaised()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                chart.ChartXML = chart.GetBaseXml();
                chart.CreateByXML(chart.ChartXML);
                chart.AddChartAreaByXml(AreaXml("A1", "Kp index"), false);
                chart.AddSeriesByXml("A1", SeriesXml("Kp", "Point"), false);
                chart.set_data_series_XML("Kp", Hours(10), new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 8 });
                f.Refresh();
                Application.DoEvents();
                int clicks = 0, doubles = 0, elements = 0;
                chart.ChartMouseClick += (s, e) => clicks++;
                chart.ChartMouseDoubleClick += (s, e) => doubles++;
                chart.ChartElementDoubleClick += (s, e) => elements++;
                Control inner = Inner(chart);
                ChartArea ca = chart.Areas["A1"];
                // The pixel at the X axis minimum lies on the Y axis line, and mid is half-way up
                // the Y range.
                double left = ca.AxisX.ValueToPixelPosition(ca.AxisX.Minimum), right = ca.AxisX.ValueToPixelPosition(ca.AxisX.Maximum);
                double mid = ca.AxisY.ValueToPixelPosition((ca.AxisY.Minimum + ca.AxisY.Maximum) / 2);

                Raise(inner, "OnMouseClick", Mouse(left, mid));
                Assert.Equal("A1", chart.SelectAreaName);
                Assert.Equal("Y", chart.SelectAxisName);
                // Clicking the axis selects it but raises no ChartMouseClick.
                Assert.Equal(0, clicks);                       // not on a series

                // The fifth point has value 5; its pixel position is used for hover and click.
                DataPoint p = chart.Series["Kp"].Points[4];
                double px = ca.AxisX.ValueToPixelPosition(p.XValue), py = ca.AxisY.ValueToPixelPosition(p.YValues[0]);
                // Moving with no button pressed shows a visible tip panel within 25 pixels of the
                // point.
                Raise(inner, "OnMouseMove", Mouse(px, py, 0, MouseButtons.None));   // hover shows the tip panel
                Assert.Contains(inner.Controls.OfType<Panel>(), c => c.Visible && Rectangle.Inflate(c.Bounds, 25, 25).Contains((int)px, (int)py));
                Raise(inner, "OnMouseClick", Mouse(px, py));
                Assert.Equal(1, clicks);
                // A click on a series raises ChartMouseClick and clears the area selection.
                Assert.Equal("", chart.SelectAreaName);
                Raise(inner, "OnDoubleClick", EventArgs.Empty);
                Assert.Equal(1, doubles);

                // the caption letter is a RotateLabel; a double-click on its text raises ChartElementDoubleClick,
                // and it can be dragged to a new place
                RotateLabel label = inner.Controls.OfType<RotateLabel>().Single();
                label.Refresh();
                Application.DoEvents();
                // The click count of 2 marks this as a double-click on the label's text.
                Raise(label, "OnMouseDoubleClick", Mouse(3, 3, 2));
                Assert.Equal(1, elements);
                Point before = label.Location;
                Raise(label, "OnMouseDown", Mouse(3, 3));
                Raise(label, "OnMouseMove", Mouse(43, 63));
                Raise(label, "OnMouseUp", Mouse(43, 63));
                // A drag of 40 by 60 pixels moves the label by the same offset.
                Assert.Equal(new Point(before.X + 40, before.Y + 60), label.Location);
            }
        }

        [Fact]
        public void ColourStringsAreRgbArgbOrNames()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                chart.add_area("A");
                chart.add_serial_column("name:C;", "A");
                chart.set_data_series("C", new[] { "1", "2", "3", "4" }, new double[] { 1, 11, 21, 31 });
                chart.set_data_multiColorsSeries("C", new double[] { 0, 10, 20, 30 }, new double[] { 10, 20, 30, 40 },
                    new[] { "255,0,0", "128,0,255,0", "Blue", "NoSuchColour" });
                DataPointCollection pts = chart.Series["C"].Points;
                Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), pts[0].Color.ToArgb());
                Assert.Equal(Color.FromArgb(128, 0, 255, 0).ToArgb(), pts[1].Color.ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), pts[2].Color.ToArgb());
                Assert.Equal(0, pts[3].Color.A);              // unknown names are transparent, not an error
            }
        }

        [Fact]
        public void LogAxisLabelsArePowersOfTen()
        {
            DrawChart chart = new DrawChart();
            // The log helpers are private instance methods, so they are reached by reflection.
            Func<string, object[], object> call = (name, args) =>
                typeof(DrawChart).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chart, args);
            // With true the power of ten at or below the value is returned (3456 gives 1000); with
            // false the one above (10000).
            Assert.Equal(1000.0, call("Get10Log", new object[] { 3456.0, true }));
            Assert.Equal(10000.0, call("Get10Log", new object[] { 3456.0, false }));
            // For 0.02 the lower power is 0.01, compared to 12 decimal places.
            Assert.Equal(0.01, (double)call("Get10Log", new object[] { 0.02, true }), 12);
            // Powers of ten from 1 up to 500 are listed, then the maximum 500 itself is appended.
            Assert.Equal(new[] { 1.0, 10, 100, 500 }, (System.Collections.Generic.List<double>)call("GetLogNumList", new object[] { 1.0, 500.0, 1.0, 10.0 }));
            // An exact power gives "10|3" for 1000, with the exponent after the bar; 2500 keeps
            // its mantissa as "2.5×10|3".
            Assert.Equal("10|3", call("LogNumConvert", new object[] { 1000.0, 10.0 }));
            Assert.Equal("2.5×10|3", call("LogNumConvert", new object[] { 2500.0, 10.0 }));
        }

        [Fact]
        public void BadValuesInSetDataSeriesLeaveTheSeriesUsable()
        {
            DrawChart chart = new DrawChart();
            using (Form f = Show(chart))
            {
                chart.add_area("A");
                chart.add_serial_line("name:L;", "A");
                chart.set_data_series("L", new[] { "1", "2" }, new double[] { 5, 6 });
                // The label and value counts differ, so the points stay 5 and 6.
                chart.set_data_series("L", new[] { "1", "2", "3" }, new double[] { 1 });   // lengths differ: unchanged
                Assert.Equal(new[] { 5.0, 6 }, chart.Series["L"].Points.Select(p => p.YValues[0]));
                chart.set_data_series("NoSuchSeries", new[] { "1" }, new double[] { 1 });   // unknown series: ignored
                // Labels that are neither dates nor numbers still give three category points.
                chart.set_data_series("L", new[] { "a", "b", "c" }, new double[] { 1, 2, 3 }); // neither dates nor numbers: categories
                Assert.Equal(3, chart.Series["L"].Points.Count);

                // The XML variant is called only after the chart has a base template.
                chart.ChartXML = chart.GetBaseXml();
                chart.set_data_series_XML("L", Hours(3), new[] { double.NaN, double.NaN, double.NaN }); // no value at all
                // With no real value, a single transparent point is kept.
                Assert.Single(chart.Series["L"].Points);
                Assert.Equal(0, chart.Series["L"].Points[0].Color.A);
                chart.set_data_series_XML("L", Hours(4), new[] { 1, double.NaN, 3, 4 });  // a gap: no line into or out of it
                // The NaN point and the point after it have zero border width, while the first and
                // last points keep theirs.
                Assert.Equal(new[] { true, false, false, true }, chart.Series["L"].Points.Select(p => p.BorderWidth != 0));
            }
        }

        /// <summary>
        /// This helper returns the Value of the first child whose Property attribute matches; First
        /// throws if there is none.
        /// </summary>
        static string Value(XElement parent, string property)
        {
            return parent.Elements().First(e => e.Attribute("Property").Value == property).Attribute("Value").Value;
        }
    }
}
