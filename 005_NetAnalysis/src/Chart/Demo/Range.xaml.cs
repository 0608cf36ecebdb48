/*
 * Builds a demo range chart. It loads the chart layout from Range.xml, then fills two series, Blue
 * and Green. Each series has ten consecutive dates starting today, with a low and a high value for
 * each date, and the high value always exceeds the low one.
 */
using System;
using System.Windows.Controls;
using System.Xml.Linq;

namespace Chart.Demo
{
    /// <summary>
    /// Range.xaml 的交互逻辑
    /// </summary>
    public partial class Range : Page
    {
        public Range()
        {
            InitializeComponent();

            CreateByXML();
        }

        private void CreateByXML()
        {
            ct1.ChartXml = XElement.Load("Range.xml");  //初始化图表XML
            ct1.CreateByXml();
            int c = 10;
            string[] t = new string[c];
            double[] d1 = new double[c];
            double[] d2 = new double[c];
            double[] d3 = new double[c];
            double[] d4 = new double[c];
            double date = 80;
            Random Num = new Random();
            for (int i = 0; i < c; i++)
            {
                // The low value ranges from 1 to 39, because Next(40) returns 0 to 39 and the loop
                // rejects 0.
                date = Num.Next(40);
                while (date < 1)
                    date = Num.Next(40);
                t[i] = DateTime.Now.ToString("yyyy-MM-dd");
                // Gives the date i days after today; for example, i = 2 yields today plus two
                // days.
                t[i] = Convert.ToDateTime(t[i]).AddDays(i).ToString("yyyy-MM-dd");
                d1[i] = (int)date;
                date = Num.Next(100);
                // Redraws until the high value exceeds the low one; since the low value is at most
                // 39, a high value up to 99 is always reachable.
                while (date <= d1[i])
                    date = Num.Next(100);
                d3[i] = (int)date;
            }
            ct1.SetData("Blue", t, d1, d3, null, null);
            date = 100;
            // Seed 1 makes the Green series repeat the same values on every run, unlike Blue's
            // unseeded generator.
            Num = new Random(1);
            for (int i = 0; i < c; i++)
            {
                date = Num.Next(40);
                while (date < 1)
                    date = Num.Next(40);
                t[i] = DateTime.Now.ToString("yyyy-MM-dd");
                t[i] = Convert.ToDateTime(t[i]).AddDays(i).ToString("yyyy-MM-dd");
                d2[i] = (int)date;
                date = Num.Next(100);
                while (date <= d2[i])
                    date = Num.Next(100);
                d4[i] = (int)date;
            }
            ct1.SetData("Green", t, d2, d4, null, null);
        }
    }
}
