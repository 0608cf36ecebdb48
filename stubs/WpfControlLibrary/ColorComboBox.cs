// Stand-in for WpfControlLibrary.ColorComboBox: an editable combo box listing the named colours,
// each with a swatch; Text holds the chosen (or typed) colour text.
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WpfControlLibrary
{
    public class ColorComboBox : ComboBox
    {
        public ColorComboBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = true;
            foreach (PropertyInfo pi in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                Color c = (Color)pi.GetValue(null, null);
                StackPanel sp = new StackPanel { Orientation = Orientation.Horizontal };
                sp.Children.Add(new Rectangle { Width = 14, Height = 10, Margin = new Thickness(0, 0, 4, 0), Fill = new SolidColorBrush(c), Stroke = Brushes.Gray });
                sp.Children.Add(new TextBlock { Text = pi.Name });
                ComboBoxItem item = new ComboBoxItem { Content = sp };
                TextSearch.SetText(item, pi.Name);
                Items.Add(item);
            }
        }
    }
}
