using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ChartUtil;

namespace FormsHost
{
    /// <summary>
    /// Shows the WinForms chart controls the way the WPF hosts do, so they can be run under Mono.
    ///   chart &lt;template.xml&gt; &lt;data.csv&gt;                 DrawChart as WpfControls.Chart hosts it
    ///   drag &lt;config.xml&gt; &lt;start&gt; &lt;end&gt; &lt;Day|Month|Year&gt;  DragChart as WpfControls.DragQueryChart hosts it
    ///   speedplot                                  SpeedPlot as WpfControls.KyChart hosts it (SpeedPlotMode.cs)
    ///   dataview [&lt;start&gt; &lt;end&gt;]  MainForm + DrawingDataTree as DrawingSoftware_Popup hosts them
    /// --png out.png saves what the window shows and closes it.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            List<string> rest = args.ToList();
            string png = null;
            int i = rest.IndexOf("--png");
            if (i >= 0 && i + 1 < rest.Count)
            {
                png = rest[i + 1];
                rest.RemoveRange(i, 2);
            }
            Form form = new Form { Width = 1000, Height = 600, Text = "FormsHost " + string.Join(" ", rest) };
            switch (rest.Count > 0 ? rest[0] : "")
            {
                case "chart":
                    form.Controls.Add(ChartMode(rest[1], rest[2]));
                    break;
                case "speedplot":
                    form.Size = new Size(1200, 820);
                    form.Controls.Add(SpeedPlotMode.Create());
                    break;
                case "drag":
                    form.Controls.Add(DragMode(rest[1], DateTime.Parse(rest[2]), DateTime.Parse(rest[3]), rest[4], form.Width));
                    break;
                case "dataview":
                    form.Width = 1400; form.Height = 800;
                    form.Controls.Add(DataViewMode.Build(form, rest.Skip(1).ToArray()));
                    break;
                default:
                    Console.Error.WriteLine("usage: FormsHost chart <template.xml> <data.csv> [--png out.png]\n" +
                                            "       FormsHost drag <config.xml> <start> <end> <Day|Month|Year> [--png out.png]\n" +
                                            "       FormsHost speedplot [--png out.png]\n" +
                                            "       FormsHost dataview [<start> <end>] [--png out.png]");
                    return 1;
            }
            if (png != null) form.Shown += (s, e) => SaveWindow(form, png);
            Application.Run(form);
            return 0;
        }

        /// <summary>
        /// As WpfControls.Chart: clear, ChartXml, CreateByXML, then each series' data
        /// (here from a CSV file: first column x, one column per series named in the header).
        /// </summary>
        static Control ChartMode(string template, string dataFile)
        {
            DrawChart chart = new DrawChart();
            chart.clear();
            chart.ChartMouseClick += (s, e) => Console.WriteLine("ChartMouseClick {0},{1} area={2} axis={3}", e.X, e.Y, chart.SelectAreaName, chart.SelectAxisName);
            chart.ChartMouseDoubleClick += (s, e) => Console.WriteLine("ChartMouseDoubleClick");
            chart.ChartXML = XElement.Load(template);
            chart.CreateByXML();
            string[] lines = File.ReadAllLines(dataFile).Where(l => l.Trim() != "").ToArray();
            string[] names = lines[0].Split(',');
            string[][] rows = lines.Skip(1).Select(l => l.Split(',')).ToArray();
            string[] x = rows.Select(r => r[0]).ToArray();
            for (int c = 1; c < names.Length; c++)
            {
                double[] y = rows.Select(r => double.TryParse(r[c], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double v) ? v : double.NaN).ToArray();
                chart.set_data_series_XML(names[c].Trim(), x, y);
            }
            return chart;
        }

        /// <summary>
        /// As WpfControls.DragQueryChart: the events are passed on (printed here), SetChart sets the range.
        /// </summary>
        static Control DragMode(string config, DateTime start, DateTime end, string span, int width)
        {
            DragChart drag = new DragChart();
            drag.DragQueryEvent += (s, e) => Console.WriteLine("DragQueryEvent {0:yyyy-MM-dd HH:mm} .. {1:yyyy-MM-dd HH:mm}", drag.SelectFrom, drag.SelectTo);
            drag.RangeChange += (s, e) => Console.WriteLine("RangeChange {0}", drag.Range);
            drag.SetChart(width - 20, start, end, span, XElement.Load(config));
            return drag;
        }

        /// <summary>
        /// Saves what the window shows to a PNG, then closes the window.
        /// </summary>
        static void SaveWindow(Form form, string png)
        {
            Application.DoEvents();
            form.Refresh();
            Application.DoEvents();
            using (Bitmap bmp = new Bitmap(form.ClientSize.Width, form.ClientSize.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(form.PointToScreen(Point.Empty), Point.Empty, form.ClientSize);
                }
                bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
            }
            Console.WriteLine("saved " + png);
            form.Close();
        }
    }
}
