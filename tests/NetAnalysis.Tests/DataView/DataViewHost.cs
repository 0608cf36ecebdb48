using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataViewClient;
using Xunit;

namespace NetAnalysis.Tests.DataView
{
    /// <summary>
    /// The drawing software joined as FormsHost's dataview mode (and DrawingSoftware_Popup) joins
    /// it: DrawingDataTree's tree handed to MainForm, both as child forms of one window. Its data
    /// come from the XML-RPC data server stand-in over the seeded database.
    /// </summary>
    sealed class DataViewHost : IDisposable
    {
        public readonly Form Window;
        public readonly DrawingDataTree DataTree;
        public readonly MainForm Main;

        public DataViewHost()
        {
            Window = new Form { Width = 1400, Height = 800, StartPosition = FormStartPosition.Manual, Location = new Point(0, 0) };
            Panel left = new Panel { Dock = DockStyle.Left, Width = 360 };
            Panel right = new Panel { Dock = DockStyle.Fill };
            DataTree = new DrawingDataTree { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
            left.Controls.Add(DataTree);
            Main = new MainForm(DataTree.treeView_datas) { TopLevel = false, FormBorderStyle = FormBorderStyle.None, Dock = DockStyle.Fill };
            right.Controls.Add(Main);
            Window.Controls.Add(right);
            Window.Controls.Add(left);
            DataTree.Show();
            Main.Show();
            Window.Show();
            Until(() => Tree.Nodes.Count > 0 && Tree.Enabled, "the series catalogue to fill the tree");
        }

        public BaseTreeView Tree { get { return DataTree.treeView_datas; } }

        public static void Until(Func<bool> done, string what, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Application.DoEvents();
        }

        public TreeNode Node(string name)
        {
            TreeNode n = All(Tree.Nodes).FirstOrDefault(x => x.Text.Trim() == name);
            Assert.True(n != null, "no tree node " + name);
            return n;
        }

        public static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes)) yield return c;
            }
        }

        /// <summary>
        /// As the popup's query: the series are checked, the dates go in as yyyyMMdd (end + 1 day)
        /// and the chart is rebuilt from the checked series; then waits for every series' points.
        /// </summary>
        public void Plot(string start, string end, params string[] series)
        {
            foreach (string s in series) Node(s).Checked = true;
            Main.set_query_time(DateTime.Parse(start).ToString("yyyyMMdd"), DateTime.Parse(end).AddDays(1).ToString("yyyyMMdd"));
            Main.selectData_btn_Click(null, null, Tree);
            Until(() => Main.fgchart.Series.Count > 0 && Main.fgchart.Series.Cast<System.Windows.Forms.DataVisualization.Charting.Series>().All(x => x.Points.Count > 2), "the data of " + string.Join(", ", series));
        }

        /// <summary>
        /// Answers the next modal window of type T (shown by what act does) with answer.
        /// </summary>
        public static void Answer<T>(Action act, Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            bool answered = false;
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (which == null || which(x)));
                if (f == null) return;
                t.Stop();
                answered = true;
                answer(f);
            };
            t.Start();
            act();
            t.Stop();
            Assert.True(answered, typeof(T).Name + " was not shown");
        }

        public static Control Child(Control parent, string name)
        {
            Control c = parent.Controls.Find(name, true).FirstOrDefault();
            Assert.True(c != null, "no control " + name);
            return c;
        }

        /// <summary>Calls a control's protected On... method, as the window system would.</summary>
        public static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
            Application.DoEvents();
        }

        public void Dispose()
        {
            Window.Close();
            Window.Dispose();
            Application.DoEvents();
        }
    }
}
