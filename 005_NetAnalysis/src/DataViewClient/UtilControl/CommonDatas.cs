namespace DataViewClient.UtilControl
{
    /// <summary>
    /// Data the property editors share.
    /// </summary>
    public class CommonDatas
    {
        /// <summary>
        /// The installed font names, offered by the font editors.
        /// </summary>
        public static string[] m_sysFonts = NetAnalysis.Common.SystemFontsHelper.SystemFontsArray;

        /// <summary>
        /// The text as an int; defaultValue when it isn't one or is below minValue.
        /// </summary>
        public static int IntParse(string text, int defaultValue, int minValue)
        {
            int value;
            if (int.TryParse(text, out value) && value >= minValue)
            {
                return value;
            }
            return defaultValue;
        }
    }
}
