/*
 * Builds a demo page whose chart layout comes from Line.xml and whose data is four random-walk
 * series. Three series get 1000 points each, labelled every five minutes from midnight today. The
 * fourth keeps only every 20th step and adds a second value and a multi-line tooltip per point.
 * The chart is loaded from XML before any SetData call, and the tooltips are set after their
 * series.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace Chart.Demo
{
    /// <summary>
    /// line.xaml 的交互逻辑
    /// </summary>
    public partial class Line : Page
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Line"/> class.
        /// </summary>
        public Line()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which assigns ct1 from the XAML.
            CreateByXML();
        }
        /// <summary>
        /// Creates the by XML.
        /// </summary>
        private void CreateByXML()
        {
            // A relative path resolves against the working directory; XElement.Load throws if the
            // file is absent.
            ct1.ChartXml = XElement.Load("Line.xml");
            ct1.CreateByXml();
            int n = 1000;
            string[] names = new string[n];
            double[] LineData = new double[n];
            double[] data = new double[1000];
            double p = 100;
            // Unseeded, so blueLine changes every run; the later series use fixed seeds 3, 5 and 8
            // and repeat.
            Random rand = new Random();
            for (int i = 0; i < n; i++)
            {
                // Each step is uniform in [-5, 5); e.g. NextDouble 0.8 gives +3, taking 100 to
                // 103.
                p = p + (float)(rand.NextDouble() * 10 - 5);
                // Keeps stepping until p is at least 1, so stored values stay positive.
                while (p < 1)
                {
                    p = p + (float)(rand.NextDouble() * 10 - 5);
                }
                // Label is today's midnight plus i*5 minutes; i=13 gives 01:05, and i=999 is 4995
                // minutes later, past the third day.
                names[i] = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddMinutes(i * 5).ToString("yyyy-MM-dd HH:mm");
                // The int cast truncates, e.g. 103.7 becomes 103.
                LineData[i] = (int)p;
            }
            ct1.SetData("blueLine", names, LineData, new double[0], null, null);
            p = 120;
            rand = new Random(3);
            names = new string[n];
            data = new double[1000];
            for (int i = 0; i < 1000; i++)
            {
                p = p + (float)(rand.NextDouble() * 10 - 5);
                while (p < 1)
                {
                    p = p + (float)(rand.NextDouble() * 10 - 5);
                }
                names[i] = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddMinutes(i * 5).ToString("yyyy-MM-dd HH:mm");
                data[i] = (int)p;
            }
            ct1.SetData("greenLine", names, data, new double[0], null, null);
            p = 120;
            rand = new Random(5);
            names = new string[n];
            data = new double[1000];
            for (int i = 0; i < 1000; i++)
            {
                p = p + (float)(rand.NextDouble() * 10 - 5);
                while (p < 1)
                {
                    p = p + (float)(rand.NextDouble() * 10 - 5);
                }
                names[i] = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddMinutes(i * 5).ToString("yyyy-MM-dd HH:mm");
                data[i] = (int)p;
            }
            ct1.SetData("redLine", names, data, new double[0], null, null);
            p = 120;
            rand = new Random(8);
            List<string> blackName = new List<string>();
            List<double> blackData = new List<double>();
            List<double> blackSdData = new List<double>();
            List<string>blackTip = new List<string>();
            for (int i = 0; i < 1000; i++)
            {
                // Only i = 0, 20, …, 980 are kept: 50 points, 100 minutes apart.
                if (i % 20 == 0)
                {
                    blackName.Add(Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddMinutes(i * 5).ToString("yyyy-MM-dd HH:mm"));
                    p = p + (float)(rand.NextDouble() * 10 - 5);
                    while (p < 5)
                    {
                        p = p + (float)(rand.NextDouble() * 10 - 5);
                    }
                    blackData.Add((int)p);
                    // A value from 0 to 19, passed as the fourth SetData argument.
                    blackSdData.Add(rand.Next(20));
                    blackTip.Add(Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddMinutes(i * 5).ToString("yyyy-MM-dd HH:mm") + "\n换了            一行\n我再换             测试");
                }
            }
            // The null casts select the List overload of SetData.
            ct1.SetData("blackLine", blackName, blackData,blackSdData, (List<System.Drawing.Color>)null, (List<string>)null);
            // One tip per point, in the same order as blackName.
            ct1.SetToopTip("blackLine", blackTip);
        }
    }
}
