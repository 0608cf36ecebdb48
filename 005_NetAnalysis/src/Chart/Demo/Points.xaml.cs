/*
 * Demo page that builds ct1 from the Points.xml configuration and then fills two series, "Blue"
 * and "Black", with random sample data. The XML has to be loaded and CreateByXml called before
 * SetData and SetToopTip are used.
 */
using System;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using WpfControls;

namespace Chart.Demo
{
    /// <summary>
    /// Points.xaml 的交互逻辑
    /// </summary>
    public partial class Points : Page
    {
        public Points()
        {
            InitializeComponent();
            CreateByXML();//从配置文件加载

        }

        /// <summary>
        /// 从配置文件自动加载
        /// </summary>
        private void CreateByXML()
        {
            /*调入配置文件*/
            ct1.ChartXml = XElement.Load("Points.xml");
            /*根据配置文件生成控件*/
            ct1.CreateByXml();

            //这里的代码是模拟数据生成
            string[] labelx;//X坐标数据，显示在图表的最下方
            // These arrays are reused for both series and reallocated before the second one.
            double[] _data, data2;//对应X坐标的数据
            Random rmd = new Random();//随机数
            labelx = new string[12];//临时X坐标数据，显示在图表的最下方
            _data = new double[12];//临时存放对应X坐标的数据
            data2 = new double[12];//临时存放对应X坐标的数据
            for (int i = 0; i < 12; i++)
            {
                // Draws are repeated until the value is at least 10, so each value falls between
                // 10 and 119.
                var s = rmd.Next(120);//随机生成一个数
                while (s < 10)
                {
                    s = rmd.Next(120);
                }
                // Labels are today plus 0 to 27 days, so dates can repeat and are not in order.
                labelx[i] = DateTime.Now.AddDays(rmd.Next(28)).ToString("yyyy-MM-dd");//对应X坐标数据（日期格式）
                _data[i] = (int)s;//对应X坐标的数据
                s = rmd.Next(50);//随机生成一个数
                while (s < 10) s = rmd.Next(50);
                // Every point of this series gets the same value of 20 in the second data array.
                data2[i] = 20;
            }
            ct1.SetData("Blue", labelx, _data, data2, null, null);//这个方法设置数据,系列名称、分类、数据、垂直效差、颜色、数据点样式，新增数据请修改配置文件Points.xml


            //这里的代码是模拟数据生成
            rmd = new Random(2);//随机数
            labelx = new string[20];//临时X坐标数据，显示在图表的最下方
            _data = new double[20];//临时存放对应X坐标的数据
            data2 = new double[20];//临时存放对应X坐标的数据
            var lists = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 20; i++)
            {
                var s = rmd.Next(120); //随机生成一个数
                while (s < 10)
                {
                    s = rmd.Next(120);
                }
                labelx[i] = DateTime.Now.AddDays(rmd.Next(28)).ToString("yyyy-MM-dd");//对应X坐标数据（日期格式）
                _data[i] = (int)s;//对应X坐标的数据
                s = rmd.Next(50);//随机生成一个数
                while (s < 10) s = rmd.Next(50);
                data2[i] = (int)s;
                // One label per point, in point order, which SetToopTip then uses as the data
                // point labels of the "Black" series.
                lists.Add(labelx[i]);
            }
            ct1.SetData("Black", labelx, _data, data2, null, null);//这个方法设置数据,系列名称、分类、数据、垂直效差、颜色、数据点样式，新增数据请修改配置文件Points.xml
            ct1.SetToopTip("Black", lists);//设置数据点标签
        }
    }
}
