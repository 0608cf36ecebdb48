/*
 * Lets byte properties bind to double-valued controls by widening the byte to double and casting
 * it back.
 */
namespace WpfControls
{
    using System;
    using System.Windows.Data;
    using System.Globalization;

    class ByteDoubleConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (double)(byte)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast drops the fractional part, so 127.9 becomes 127.
            return (byte)((double)value);
        }
    }
}
