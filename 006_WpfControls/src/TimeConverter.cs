/*
 * Two one-way binding converters for DateTime values, both converting to local time first.
 * TimeConverter yields the long time string and DateConverter the short date followed by the
 * day-of-week name. ConvertBack returns null in both.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace WpfControls
{
    [ValueConversion(typeof(DateTime), typeof(String))]
    public class TimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed DateTime; the cast fails for null or for any other type.
            return ((DateTime)value).ToLocalTime().ToLongTimeString();
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
    [ValueConversion(typeof(DateTime), typeof(String))]
    public class DateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime _date = ((DateTime)value).ToLocalTime();
            // DayOfWeek prints as the enum name, such as Monday, whatever the culture, while the
            // date part follows the current culture.
            return _date.ToShortDateString() + " " + _date.DayOfWeek;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
