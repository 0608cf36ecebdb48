/*
 * Wraps a WinForms SpeedPlot chart in a WPF UserControl through a WindowsFormsHost. After
 * construction, Init initializes the chart and subscribes a handler to its InsertWord event, and
 * GetDataXml returns the chart's DataXml. Dispose releases the chart, and the finalizer queues
 * Dispose on the control's dispatcher.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using VelteTix;
using System.Xml.Linq;
namespace WpfControls
{
    /// <summary>
    /// KyChart 的摘要说明
    /// </summary>
    public class KyChart : UserControl ,IDisposable
    {
        private SpeedPlot myChart;
        //初始化
        private WindowsFormsHost Wf;
        private bool _isDisposed = false;
        public KyChart()
        {
            Wf = new WindowsFormsHost();
            // Copies Width and Height as they stand during construction; later size changes are
            // not passed to the host.
            Wf.Width = this.Width;
            Wf.Height = this.Height;
            myChart = new SpeedPlot();
            Wf.Child = myChart;
            this.Content = Wf;
            
        }
        ~KyChart()
        {
            // The finalizer posts Dispose to the control's dispatcher thread, where the WinForms
            // chart was created; Dispose skips a chart that is already null.
            if(!_isDisposed)Dispatcher.BeginInvoke(new Action(Dispose));
        }
        public void Dispose()
        {
            if (!_isDisposed)
            {
                // Exceptions from disposing the chart are swallowed so that disposal never throws.
                try
                {
                    if (null != myChart)
                    {
                        myChart.Dispose();
                        myChart = null;
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Must be called before Dispose, since myChart is null afterwards; a null Insert adds no
        /// handler.
        /// </summary>
        public void Init(EventHandler Insert= null)
        {
            myChart.Init();
            myChart.InsertWord += Insert;
        }
        public XElement GetDataXml()
        {
            return myChart.DataXml;
        }
    }
}
