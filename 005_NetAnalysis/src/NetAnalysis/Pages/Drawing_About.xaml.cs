/*
 * Shows a small WPF window built from its XAML and closes it as soon as its image is left-clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// Interaction logic for Drawing_About.xaml
    /// </summary>
    public partial class Drawing_About : Window
    {
        public Drawing_About()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Close ends this window instance for good, so a new Drawing_About must be created to show
        /// it again.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
