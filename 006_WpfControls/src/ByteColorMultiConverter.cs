/*
 * Combines four bound byte channels into a WPF Color and splits a Color back into them, both in R,
 * G, B, A order.
 */
namespace WpfControls
{
    using System;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Globalization;

    class ByteColorMultiConverter : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Each value is unboxed straight to byte, so a bound value of another numeric type
            // fails the cast.
            if (values.Length != 4) throw new ArgumentException("need four values");
            byte R, G, B, A;
            R = (byte)values[0];
            G = (byte)values[1];
            B = (byte)values[2];
            A = (byte)values[3];
            return Color.FromArgb(A, R, G, B);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            Color color = (Color)value;
            return new object[] { color.R, color.G, color.B, color.A };
        }
    }
}
