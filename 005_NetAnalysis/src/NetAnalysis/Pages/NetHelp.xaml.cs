/*
 * Help window with no logic but closing itself when its image gets a left mouse button press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NetAnalysis.Pages {
    /// 
    /// NetHelp.xaml 的交互逻辑
    /// 
    public partial class NetHelp : Window {
        public NetHelp() {
            InitializeComponent();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.Close();
        }
    }
}
