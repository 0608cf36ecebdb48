using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// Shows one element (a chart, image player or image taken out of its page) over the whole
    /// screen. Esc or the close button ends it: the element is taken out of this window again and
    /// TransObj tells the page to put it back.
    /// </summary>
    public class FullScreen : Window
    {
        public delegate void TransBack();
        public event TransBack TransObj;

        private Grid grid = new Grid();
        private UIElement element;

        public FullScreen(object obj)
        {
            element = obj as UIElement;
            WindowStyle = WindowStyle.None;
            WindowState = WindowState.Maximized;
            Background = Brushes.Black;
            grid.Children.Add(element);
            Button btnClose = new Button() { Content = "X", Width = 24, Height = 24, HorizontalAlignment = HorizontalAlignment.Right, VerticalAlignment = VerticalAlignment.Top };
            btnClose.Click += (s, e) => Close();
            grid.Children.Add(btnClose);
            Content = grid;
            KeyDown += FullScreen_KeyDown;
            Closed += FullScreen_Closed;
        }

        private void FullScreen_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
                Close();
        }

        private void FullScreen_Closed(object sender, System.EventArgs e)
        {
            grid.Children.Remove(element);
            if (null != TransObj)
                TransObj();
        }
    }
}
