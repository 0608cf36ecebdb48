/*
 * Wraps a Windows Forms DragChart inside a WPF UserControl through a WindowsFormsHost so WPF code
 * can place and drive it. Every property and method passes straight through to the hosted chart.
 * The chart's DragQueryEvent and RangeChange are raised again here as DragChartEvent and
 * RangeChangeEvent. The List overloads only convert their arguments to arrays, then make the same
 * chart calls as the array overloads.
 */
namespace WpfControls
{
    using System;
    using System.Linq;
    using System.Windows.Controls;
    using WinForms = System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Collections.Generic;
    using System.Xml.Linq;
    using System.Windows.Forms.Integration;
    using ChartUtil;
    using System.Windows;
    public class DragQueryChart : UserControl
    {
        private DragChart myChart;
        WindowsFormsHost Wf;

        public event EventHandler DragChartEvent;
        public event EventHandler RangeChangeEvent;

        public DragQueryChart()
        {
            // The host is sized from this control's Width and Height at construction time. These
            // are still the WPF default of NaN here, so the host is left to size automatically
            // rather than to a fixed value.
            Wf = new System.Windows.Forms.Integration.WindowsFormsHost();
            Wf.Width = this.Width;
            Wf.Height = this.Height;
            myChart = new DragChart();
            myChart.DragQueryEvent += new EventHandler(myChart_DragQueryEvent);
            myChart.RangeChange += new EventHandler(myChart_RangeChange);
            Wf.Child = myChart;
            this.Content = Wf;
        }

        private void myChart_DragQueryEvent(object sender, EventArgs e)
        {
            // Raised again with the sender that the inner chart supplied, so handlers see that
            // sender rather than this control. With no subscribers the notification is dropped.
            if (null != DragChartEvent)
            {
                DragChartEvent(sender, e);
            }
        }
        private void myChart_RangeChange(object sender, EventArgs e)
        {
            if (null != RangeChangeEvent)
            {
                RangeChangeEvent(sender, e);
            }
        }

        public DateTime SelectFrom
        {
            get { return myChart.SelectFrom; }
        }
        public DateTime SelectTo
        {
            get { return myChart.SelectTo; }
        }

        public string Range
        {
            get { return myChart.Range; }
        }
        public bool HasRangeInit
        {
            get
            {
                return myChart.HasRangeInit;
            }
            set
            {
                myChart.HasRangeInit = value;
            }
        }

        public XElement ChartXml
        {
            get
            {
                return myChart.ChartXML;
            }
            // Setting the XML stores it on the chart, then calls clear and CreateByXML on it in
            // that order. Reading the property does neither.
            set
            {
                myChart.ChartXML = value;
                myChart.clear();
                myChart.CreateByXML();
            }
        }


        public void SetChart(int width, DateTime dtStart, DateTime dtEnd, string initSpan, XElement configXml)
        {
            myChart.SetChart(width, dtStart, dtEnd, initSpan, configXml);
        }
        public void SetData(string name, string[] xValue, double[] yValue1, double[] yValue2)
        {
            myChart.set_data_series_XML(name, xValue, yValue1, yValue2);
        }

        /// <summary>
        /// Each list must be non-null, because List.ToArray is called on it before the chart is
        /// reached. A null list throws NullReferenceException.
        /// </summary>
        public void SetData(string name, List<string> xValue, List<double> yValue1, List<double> yValue2)
        {
            myChart.set_data_series_XML(name, xValue.ToArray(), yValue1.ToArray(), yValue2.ToArray());

        }
        public void SetPoinsData(string name, string[] xValue, double[] yValue, int[] size, string[] color)
        {
            myChart.set_data_series_Point(name, xValue, yValue, size, color);
        }
        public void SetPoinsData(string name, List<string> xValue, List<double> yValue, List<int> size, List<string> color)
        {
            myChart.set_data_series_Point(name, xValue.ToArray(), yValue.ToArray(), size.ToArray(), color.ToArray());
        }

        public void SetRange(string axis, string minValue, string maxValue)
        {
            myChart.set_axis_labelRange(axis, minValue, maxValue);
        }

    }
}
