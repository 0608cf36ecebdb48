using System;
using System.Globalization;
using System.Linq;

namespace Util
{
    public static class StringOperate
    {
        private static readonly string[] compactFormats = { "yyyy", "yyyyMM", "yyyyMMdd", "yyyyMMddHH", "yyyyMMddHHmm", "yyyyMMddHHmmss" };

        /// <summary>
        /// Digits only, 4 to 14 of them in steps of 2, read as yyyy[MM[dd[HH[mm[ss]]]]], so
        /// "201203070024" is 2012-03-07 00:24; any other text is parsed as an ordinary date.
        /// Null when neither works.
        /// </summary>
        public static DateTime? ToDateTime(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            str = str.Trim();
            DateTime dt;
            if (str.Length >= 4 && str.Length <= 14 && str.Length % 2 == 0 && str.All(char.IsDigit))
            {
                if (DateTime.TryParseExact(str, compactFormats[(str.Length - 4) / 2], CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    return dt;
                }
                return null;
            }
            if (DateTime.TryParse(str, out dt))
            {
                return dt;
            }
            return null;
        }

        /// <summary>
        /// The number in str, or -1000 when str is not a number.
        /// </summary>
        public static double GetDoubleFormString(string str)
        {
            double d;
            if (double.TryParse(str, out d))
            {
                return d;
            }
            return -1000d;
        }
    }
}
