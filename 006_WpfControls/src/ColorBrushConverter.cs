/*
 * Wraps a bound Color in a new SolidColorBrush for bindings that only display the color.
 */
namespace WpfControls
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Globalization;

    [ValueConversion(typeof(Color), typeof(SolidColorBrush))]
    class ColorBrushConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color color = (Color)value;
            return new SolidColorBrush(color);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null means a brush is never turned back into a Color, so only
            // source-to-target use is supported.
            return null;
        }
    }
}
