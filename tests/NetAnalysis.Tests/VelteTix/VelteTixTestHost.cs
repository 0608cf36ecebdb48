using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ChartUtil;
using Xunit;
using static NetAnalysis.Tests.ChartUtilTests.ChartTestHost;

namespace NetAnalysis.Tests.VelteTixTests
{
    /// <summary>
    /// Reaches the designer fields of 007's controls and answers the modal dialogs they open, as a
    /// user would, while the opening call waits in ShowDialog.
    /// </summary>
    static class VelteTixTestHost
    {
        public static T Get<T>(object o, string field)
        {
            return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>A field of Mono's dialog classes (the dialog's own controls).</summary>
        public static T Field<T>(Type type, object o, string field)
        {
            return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// Runs open (which shows a dialog and waits in ShowDialog) and act on the dialog form once
        /// it is up. Should act fail, the dialog is closed and the failure thrown after open returns.
        /// </summary>
        public static void Dialog(Action<Form> act, Action open)
        {
            Dialogs(open, act);
        }

        /// <summary>
        /// As Dialog, for dialogs that open one after the other: acts[i] answers the i-th. Fails
        /// when open returns before every dialog has been shown.
        /// </summary>
        public static void Dialogs(Action open, params Action<Form>[] acts)
        {
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> before = new HashSet<Form>(seen);
            Exception error = null;
            int next = 0;
            Timer t = new Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => !seen.Contains(x) && x.Visible);
                if (f == null) return;
                seen.Add(f);
                if (++next == acts.Length) { t.Stop(); t.Dispose(); }
                try { acts[next - 1](f); }
                catch (Exception ex)
                {
                    error = ex;
                    t.Stop();
                    foreach (Form x in Application.OpenForms.Cast<Form>().Where(x => !before.Contains(x)).ToList()) x.Close();
                }
            };
            t.Start();
            open();
            if (error != null) throw new InvalidOperationException("dialog: " + error.Message, error);
            if (next < acts.Length) { t.Stop(); t.Dispose(); }
            Assert.True(next == acts.Length, next + " of " + acts.Length + " dialogs were shown");
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>The first pixel (on a 2-pixel grid) where the chart's HitTest answer matches.</summary>
        public static Point Where(DrawChart chart, Func<HitTestResult, bool> match)
        {
            Chart inner = (Chart)chart.Controls[0];
            for (int y = 0; y < inner.Height; y += 2)
                for (int x = 0; x < inner.Width; x += 2)
                    if (match(inner.HitTest(x, y))) return new Point(x, y);
            throw new InvalidOperationException("no such point on the chart");
        }

        /// <summary>A double-click at p as the window system raises it: a press, then DoubleClick.</summary>
        public static void DoubleClick(DrawChart chart, Point p)
        {
            Raise(chart.Controls[0], "OnMouseDown", Mouse(p.X, p.Y));
            Raise(chart.Controls[0], "OnDoubleClick", EventArgs.Empty);
        }

        /// <summary>The dialog object (ColorDialog, SaveFileDialog ...) behind Mono's dialog form.</summary>
        public static T Owner<T>(Form dialogForm) where T : CommonDialog
        {
            for (Type t = dialogForm.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => typeof(CommonDialog).IsAssignableFrom(x.FieldType));
                if (fi != null) return (T)fi.GetValue(dialogForm);
            }
            throw new InvalidOperationException("no dialog behind " + dialogForm.GetType());
        }

        /// <summary>Closes the dialog form with OK, as its OK button does.</summary>
        public static void Ok(Form dialogForm)
        {
            dialogForm.DialogResult = DialogResult.OK;
            dialogForm.Close();
        }
    }
}
