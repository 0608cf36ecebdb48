/*
 * A window whose frame Sf shows one demo page at a time, loaded from a relative .xaml path; it
 * opens on the Line page.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Chart.Demo
{
    /// <summary>
    /// Main.xaml 的交互逻辑
    /// </summary>
    public partial class Main : Window
    {
        public Main()
        {
            InitializeComponent();
            Sf.Navigate(new Uri(@"..\..\..\Demo\Chart\Demo\Line.xaml", UriKind.RelativeOrAbsolute));
        }
        private void ChangePage(object sender, RoutedEventArgs e)
        {
            Button tb = sender as Button;
            // The clicked button's Name picks the page, so a button named Points loads
            // "..\..\..\Demo\Chart\Demo\Points.xaml".
            Sf.Navigate(new Uri(@"..\..\..\Demo\Chart\Demo\" + tb.Name + ".xaml",UriKind.RelativeOrAbsolute));

        }
    }
}
