/*
 * Tests DragChart, a strip of time cells over a chart with a movable selection box. Each test
 * hosts the control on a form through the statically imported ChartTestHost and fills it with
 * SetChart from the drag-config.xml data file. It then finds the generated OpaqueLayer cells
 * inside the PanelEx and drives their mouse handlers through Raise. Assertions check
 * SelectFrom/SelectTo, the DragQueryEvent and RangeChange counts, and which child controls survive
 * a rebuild.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ChartUtil;
using Xunit;
using static NetAnalysis.Tests.ChartUtilTests.ChartTestHost;

namespace NetAnalysis.Tests.ChartUtilTests
{
    /// <summary>
    /// Sharing the xUnit collection keeps these tests from running in parallel with other WinForms
    /// tests.
    /// </summary>
    [Collection("WinForms")]
    public class DragChartTests
    {
        [Fact]
        public void ClickOrDragSetsTheSelectionAndSpanChangeRaisesRangeChange()
        {
            DragChart drag = new DragChart();
            using (Form f = Show(drag, 1000, 260))
            {
                int queries = 0, ranges = 0;
                drag.DragQueryEvent += (s, e) => queries++;
                drag.RangeChange += (s, e) => ranges++;
                drag.SetChart(960, new DateTime(2026, 1, 5), new DateTime(2026, 12, 20), "Month", XElement.Load(Data("drag-config.xml")));
                // Pending messages are pumped so the strip's cells exist before they are searched.
                Application.DoEvents();
                Control panel = drag.Controls[0].Controls.OfType<PanelEx>().Single();
                // The selection box is the only layer whose Tag is the string "true".
                OpaqueLayer box = panel.Controls.OfType<OpaqueLayer>().Single(c => "true".Equals(c.Tag));
                // Month cells have the box's width, so the width check skips the wider group
                // header that shares March's start.
                OpaqueLayer march = panel.Controls.OfType<OpaqueLayer>().First(c => c.Stime != "" && DateTime.Parse(c.Stime) == new DateTime(2026, 3, 1) && c.Width == box.Width);

                Raise(march, "OnClick", EventArgs.Empty);
                Assert.Equal(1, queries);
                Assert.Equal(new DateTime(2026, 3, 1), drag.SelectFrom);
                Assert.Equal(new DateTime(2026, 4, 1), drag.SelectTo);

                // drag the box two cells right, then stretch its right edge by one cell
                int cell = box.Width;
                // Pressing at the box's centre and moving two cell widths right shifts the whole
                // selection, so March–April becomes May–June.
                Raise(box, "OnMouseDown", Mouse(cell / 2, 5));
                Raise(box, "OnMouseMove", Mouse(cell / 2 + 2 * cell, 5));
                Raise(box, "OnMouseUp", Mouse(cell / 2 + 2 * cell, 5));
                Assert.Equal(new DateTime(2026, 5, 1), drag.SelectFrom);
                Assert.Equal(new DateTime(2026, 6, 1), drag.SelectTo);
                // Pressing one pixel inside the right edge and moving one cell width stretches
                // only the end, so May–June becomes May–July.
                Raise(box, "OnMouseDown", Mouse(cell - 1, 5));
                Raise(box, "OnMouseMove", Mouse(2 * cell - 1, 5));
                Raise(box, "OnMouseUp", Mouse(2 * cell - 1, 5));
                Assert.Equal(new DateTime(2026, 5, 1), drag.SelectFrom);
                Assert.Equal(new DateTime(2026, 7, 1), drag.SelectTo);
                // One click plus two drags give three queries.
                Assert.Equal(3, queries);

                // The flag is set before switching the unit; exactly one RangeChange is then
                // expected from the radio button.
                drag.HasRangeInit = true;
                RadioButton day = drag.Controls[0].Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<RadioButton>()).Single(r => r.Text == "Day");
                day.Checked = true;
                Assert.Equal(1, ranges);
                Assert.Equal("Day", drag.Range);
            }
        }

        [Fact]
        public void GroupHeaderOfASingleGroupSelectsTheRangesOwnCells()
        {
            DragChart drag = new DragChart();
            using (Form f = Show(drag, 1000, 260))
            {
                drag.SetChart(960, new DateTime(2026, 1, 5), new DateTime(2026, 12, 20), "Month", XElement.Load(Data("drag-config.xml")));
                Application.DoEvents();
                Control panel = drag.Controls[0].Controls.OfType<PanelEx>().Single();
                OpaqueLayer box = panel.Controls.OfType<OpaqueLayer>().Single(c => "true".Equals(c.Tag));
                // With the range inside one year there is a single group header, the only layer
                // wider than a month cell.
                OpaqueLayer year = panel.Controls.OfType<OpaqueLayer>().Single(c => c.Width > box.Width);

                Raise(year, "OnClick", EventArgs.Empty);
                Assert.Equal(new DateTime(2026, 1, 1), drag.SelectFrom);
                // The header selects whole cells, from the first of January to the first of the
                // next year, not the raw range bounds passed to SetChart.
                Assert.Equal(new DateTime(2027, 1, 1), drag.SelectTo);

                // a new range rebuilds the strip: the old labels and box are disposed, the chart is kept
                Control chart = panel.Controls.OfType<System.Windows.Forms.DataVisualization.Charting.Chart>().Single();
                drag.SetChart(960, new DateTime(2025, 1, 5), new DateTime(2025, 12, 20), "Month", XElement.Load(Data("drag-config.xml")));
                Assert.True(box.IsDisposed && year.IsDisposed);
                Assert.False(chart.IsDisposed);
                Assert.Contains(chart, panel.Controls.Cast<Control>());
            }
        }
    }
}
