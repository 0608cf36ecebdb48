using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataViewClient;

namespace FormsHost
{
    /// <summary>
    /// The drawing software as NetAnalysis.Pages.DrawingSoftware_Popup hosts it: DrawingDataTree on
    /// the left, MainForm (built around the tree's TreeView) on the right, and the popup's strip:
    /// start/end dates and Query (set_query_time + selectData_btn_Click, the end date + 1 day),
    /// Clean (cancelSelected_btn_Click), the size presets and box (changePixel) and Save image
    /// (saveImage_Drawing). The series catalogue and data come from the XML-RPC data server named
    /// by serverip/serverport in FormsHost.exe.config.
    ///   dataview [start end [series name ...]]: dates for the boxes (default: 2 days ago .. today);
    ///   named series are checked in the tree once it has loaded, then Query runs.
    /// </summary>
    static class DataViewMode
    {
        public static DrawingDataTree DataTree;
        public static MainForm Main;
        public static TextBox Start, End, Pixel;

        /// <summary>
        /// Raised once the named series were checked and their data came back (or at once when
        /// none were named), after the catalogue has loaded.
        /// </summary>
        public static event Action Ready;

        public static Control Build(Form form, string[] args)
        {
            Panel root = new Panel { Dock = DockStyle.Fill };
            Panel strip = new Panel { Dock = DockStyle.Top, Height = 34 };
            Panel left = new Panel { Dock = DockStyle.Left, Width = 360 };
            Panel right = new Panel { Dock = DockStyle.Fill };

            DataTree = new DrawingDataTree();
            DataTree.TopLevel = false;
            DataTree.FormBorderStyle = FormBorderStyle.None;
            DataTree.Dock = DockStyle.Fill;
            left.Controls.Add(DataTree);
            DataTree.treeView_datas.Height = form.ClientSize.Height - strip.Height;

            Main = new MainForm(DataTree.treeView_datas);
            Main.TopLevel = false;
            Main.Dock = DockStyle.Fill;
            Main.FormBorderStyle = FormBorderStyle.None;
            right.Controls.Add(Main);

            Start = new TextBox { Width = 90, Text = args.Length > 0 ? args[0] : DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd") };
            End = new TextBox { Width = 90, Text = args.Length > 1 ? args[1] : DateTime.Now.ToString("yyyy-MM-dd") };
            Pixel = new TextBox { Width = 80 };
            Button query = new Button { Text = "Query", AutoSize = true };
            Button clean = new Button { Text = "Clean", AutoSize = true };
            Button save = new Button { Text = "Save image", AutoSize = true };
            query.Click += (s, e) => Query();
            clean.Click += (s, e) => Main.cancelSelected_btn_Click(null, null);
            save.Click += (s, e) => Main.saveImage_Drawing();
            // As the popup: a preset only sets the text, and the text applies the size; Auto
            // applies itself and shows the size it gave.
            Pixel.TextChanged += (s, e) => Main.changePixel(Pixel.Text);
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(4) };
            flow.Controls.AddRange(new Control[] { new Label { Text = "Start", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, Start,
                new Label { Text = "End", AutoSize = true, Margin = new Padding(3, 7, 0, 0) }, End, query, clean });
            foreach (string preset in new[] { "Auto", "730*400", "800*400", "912*500" })
            {
                Button b = new Button { Text = preset, AutoSize = true };
                string p = preset;
                b.Click += (s, e) =>
                {
                    if (p == "Auto")
                    {
                        Main.changePixel("Auto");
                        Pixel.Text = Main.fgchart.Width + "*" + Main.fgchart.Height;
                    }
                    else
                    {
                        Pixel.Text = p;
                    }
                };
                flow.Controls.Add(b);
            }
            flow.Controls.Add(Pixel);
            flow.Controls.Add(save);
            strip.Controls.Add(flow);

            root.Controls.Add(right);
            root.Controls.Add(left);
            root.Controls.Add(strip);
            DataTree.Show();
            Main.Show();

            string[] series = args.Skip(2).ToArray();
            form.Shown += (s, e) => WhenLoaded(series);
            return root;
        }

        /// <summary>
        /// As btnSingleQuery_Click: the dates as yyyyMMdd, one day added to the end so the end day
        /// is covered, then the checked series are plotted.
        /// </summary>
        public static void Query()
        {
            string startTime = DateTime.Parse(Start.Text).ToString("yyyyMMdd");
            string endTime = DateTime.Parse(End.Text).AddDays(1).ToString("yyyyMMdd");
            Main.set_query_time(startTime, endTime);
            Main.selectData_btn_Click(null, null, DataTree.treeView_datas);
        }

        /// <summary>
        /// Waits (on the UI thread, by a timer) for the catalogue to fill the tree, checks the
        /// named series, queries, and waits for their points before raising Ready.
        /// </summary>
        static void WhenLoaded(string[] series)
        {
            Timer timer = new Timer { Interval = 200 };
            DateTime until = DateTime.Now.AddSeconds(30);
            bool queried = series.Length == 0;
            timer.Tick += (s, e) =>
            {
                bool loaded = DataTree.treeView_datas.Nodes.Count > 0 && DataTree.treeView_datas.Enabled;
                if (!loaded && DateTime.Now < until) return;
                if (!queried)
                {
                    queried = true;
                    foreach (string name in series)
                    {
                        TreeNode n = Find(DataTree.treeView_datas.Nodes, name);
                        if (n == null) Console.Error.WriteLine("no series named " + name);
                        else n.Checked = true;
                    }
                    Query();
                    return;
                }
                bool plotted = Main.fgchart.Series.Count > 0 && Main.fgchart.Series.Cast<System.Windows.Forms.DataVisualization.Charting.Series>().All(x => x.Points.Count > 0);
                if (!plotted && DateTime.Now < until) return;
                timer.Stop();
                Ready?.Invoke();
            };
            timer.Start();
        }

        static TreeNode Find(TreeNodeCollection nodes, string name)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Text.Trim() == name && n.Nodes.Count == 0) return n;
                TreeNode c = Find(n.Nodes, name);
                if (c != null) return c;
            }
            return null;
        }
    }
}
