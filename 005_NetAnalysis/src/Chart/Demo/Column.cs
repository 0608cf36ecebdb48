/*
 * Demo page that builds a column chart: it loads the layout from Column.xml, has ct1 build itself
 * from it, then fills two series, blueLine and greenLine, each with ten daily date labels from
 * today and random whole-number values.
 */
namespace Chart.Demo {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Shapes;
using System.Xml.Linq;
using WpfControls;
using System.IO;

    /// <summary>
    /// Column.xaml 的交互逻辑
    /// </summary>
    public partial class Column : Page
    {
        public Column()
        {
            InitializeComponent();
            CreateByXML();
        }
        private void CreateByXML()
        {

            this.ct1.ChartXml = XElement.Load(System.IO.Path.Combine("Column.xml"));
            this.ct1.CreateByXml();

            int n = 10; //样本数
            string[] xs = new string[n]; //x轴的坐标
            double[] datas = new double[n]; //数据    
            double[] datas2 = new double[n]; //数据    
            double ran_y = 80;
            Random ran = new Random();
            for (int i = 0; i < n; i++)
            {
                ran_y = (double)ran.NextDouble() * 80;
                // Redraw any value under 1, so after truncation each value lies from 1 to 79; 0.4
                // is redrawn, 57.9 becomes 57.
                while (ran_y < 1)
                {
                    ran_y = (double)ran.NextDouble() * 80;
                }
                // Drop the time of day by formatting and reparsing today, then add i days, so i =
                // 3 labels three days ahead.
                xs[i] = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddDays(i).ToString("yyyy-MM-dd"); //构造X轴
                datas[i] = (int)ran_y;
            }


            this.ct1.SetData("blueLine", xs, datas, new double[0], null, null); //这里如果还没有做好配置要做XML配置。 

            ran_y = 100;
            // Fixed seed 2 makes the green values repeat on every run, unlike the unseeded blue
            // series, and range from 1 to 99.
            ran = new Random(2);
            for (int i = 0; i < n; i++)
            {
                ran_y = (double)ran.NextDouble() * 100;
                while (ran_y < 1)
                {
                    ran_y = (double)ran.NextDouble() * 100;
                }
                xs[i] = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")).AddDays(i).ToString("yyyy-MM-dd"); //构造X轴
                datas2[i] = (int)ran_y;
            }

            this.ct1.SetData("greenLine", xs, datas2, new double[0], null, null); //这里如果还没有做好配置要做XML配置。 

        }
    }
}
