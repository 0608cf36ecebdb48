using System.Windows;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// Help for the drawing software (DrawingSoftware_Popup).
    /// </summary>
    public partial class Drawing_Help : Window
    {
        public Drawing_Help()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
