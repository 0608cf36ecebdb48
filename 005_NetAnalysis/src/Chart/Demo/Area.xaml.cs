/*
 * Loads a chart layout from Area.xml into ct1 and builds it, then fills two named series with 1200
 * random-walk points each. The XML must be assigned before CreateByXml, and SetData comes after
 * both.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using WpfControls;

namespace Chart.Demo
{
    /// <summary>
    /// Area.xaml 的交互逻辑
    /// </summary>
    public partial class Area : Page
    {
        public Area()
        {
            InitializeComponent();
            this.CreateByXML();
        }
        void CreateByXML()
        {
            this.ct1.ChartXml = XElement.Load("Area.xml");
            this.ct1.CreateByXml();
            int count = 1200;
            string[] xData = new string[count];
            double[] yData = new double[count];
            double[] yData1 = new double[count];
            double stepY = 50;
            Random rd = new Random();
            for (int i = 0; i < count; i++)
            {
                // Each step adds a value in [-5, 5). The loop redraws while the value is below 1,
                // so 3 followed by -4 gets redrawn.
                stepY += (float)(rd.NextDouble() * 10 - 5);
                while (stepY < 1)
                    stepY += (float)(rd.NextDouble() * 10 - 5);
                // Today at midnight plus i*5 minutes, so 1200 points span 100 hours.
                xData[i] = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddMinutes(i * 5).ToString("yyyy-MM-dd HH:mm");
                yData[i] = (int)(stepY);
            }
            this.ct1.SetData("blueLine", xData, yData, new double[0], null, null);
            stepY = 200;
            // Seed 1 makes the green walk repeat on every run. The blue walk's generator has no
            // fixed seed.
            rd = new Random(1);
            for (int i = 0; i < count; i++)
            {
                stepY += (float)(rd.NextDouble() * 10 - 5);
                while (stepY < 1)
                    stepY += (float)(rd.NextDouble() * 10 - 5);
                xData[i] = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddMinutes(i * 5).ToString("yyyy-MM-dd HH:mm");
                yData1[i] = (int)(stepY);
            }
            this.ct1.SetData("greenLine", xData, yData1, new double[0], null, null);
        }
        
    }
}
