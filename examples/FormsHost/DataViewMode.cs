using System;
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
    ///   dataview [start end]: dates for the boxes (default: 2 days ago .. today).
    /// </summary>
    static class DataViewMode
    {
        public static Control Build(Form form, string[] args)
        {
            Panel root = new Panel { Dock = DockStyle.Fill };
            Panel strip = new Panel { Dock = DockStyle.Top, Height = 34 };
            Panel left = new Panel { Dock = DockStyle.Left, Width = 360 };
            Panel right = new Panel { Dock = DockStyle.Fill };

            DrawingDataTree DataTree = new DrawingDataTree();
            DataTree.TopLevel = false;
            DataTree.FormBorderStyle = FormBorderStyle.None;
            DataTree.Dock = DockStyle.Fill;
            left.Controls.Add(DataTree);
            DataTree.treeView_datas.Height = form.ClientSize.Height - strip.Height;

            MainForm Main = new MainForm(DataTree.treeView_datas);
            Main.TopLevel = false;
            Main.Dock = DockStyle.Fill;
            Main.FormBorderStyle = FormBorderStyle.None;
            right.Controls.Add(Main);

            TextBox Start = new TextBox { Width = 90, Text = args.Length > 0 ? args[0] : DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd") };
            TextBox End = new TextBox { Width = 90, Text = args.Length > 1 ? args[1] : DateTime.Now.ToString("yyyy-MM-dd") };
            TextBox Pixel = new TextBox { Width = 80 };
            Button query = new Button { Text = "Query", AutoSize = true };
            Button clean = new Button { Text = "Clean", AutoSize = true };
            Button save = new Button { Text = "Save image", AutoSize = true };
            query.Click += (s, e) => Query(Main, DataTree, Start, End);
            clean.Click += (s, e) => Main.cancelSelected_btn_Click(null, null);
            save.Click += (s, e) => Main.saveImage_Drawing();
            // As the popup: a preset only sets the text, and the text applies the size; Auto
            // applies itself and shows the size it gave. At start the box shows the chart's size.
            Pixel.TextChanged += (s, e) => PixelChanged(Main, Pixel.Text);
            form.Load += (s, e) => Pixel.Text = Main.fgchart.Width + "*" + Main.fgchart.Height;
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

            return root;
        }

        /// <summary>
        /// As btnSingleQuery_Click: the dates as yyyyMMdd, one day added to the end so the end day
        /// is covered, then the checked series are plotted; any failure shows the format message.
        /// </summary>
        static void Query(MainForm Main, DrawingDataTree DataTree, TextBox Start, TextBox End)
        {
            try
            {
                string startTime = DateTime.Parse(Start.Text).ToString("yyyyMMdd");
                string endTime = DateTime.Parse(End.Text).AddDays(1).ToString("yyyyMMdd");
                Main.set_query_time(startTime, endTime);
                Main.selectData_btn_Click(null, null, DataTree.treeView_datas);
            }
            catch (Exception)
            {
                MessageBox.Show("DateTime Format error!", "Info");
            }
        }

        /// <summary>As tbPixel_TextChanged: "auto" in any case, or two integers around '*'.</summary>
        static void PixelChanged(MainForm Main, string pixel)
        {
            if (pixel.ToLower() != "auto")
            {
                string[] pixels = pixel.Split('*');
                int w, h;
                if (pixels.Length < 2 || !int.TryParse(pixels[0], out w) || !int.TryParse(pixels[1], out h))
                {
                    MessageBox.Show("Input Error!");
                    return;
                }
            }
            Main.changePixel(pixel);
        }
    }
}
