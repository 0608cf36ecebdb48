/*
 * Converts System.Drawing.Color values to and from comma-separated text. Color2string always
 * writes four parts in A,R,G,B order, and string2Color accepts either three parts (R,G,B, fully
 * opaque) or four (A,R,G,B), so its own output reads back the same way. Any input it cannot use
 * yields the caller's default colour instead of an exception.
 */
using System;

namespace NetAnalysis.Common
{
    /// <summary>
    /// 系统颜色转换类。
    /// </summary>
    public class FxColorConverter
    {
        /// <summary>
        /// 转换System.Drawing.Color类型到字符串
        /// </summary>
        /// <param name="color">颜色</param>
        /// <returns>转换后的字符串</returns>
        public static string Color2string(System.Drawing.Color color)
        {
            // For example, Color.Red gives "255,255,0,0".
            return color.A.ToString() + "," + color.R.ToString() + "," + color.G.ToString() + "," + color.B.ToString();
        }
        /// <summary>
        /// 转换字符串类型到System.Drawing.Color
        /// </summary>
        /// <param name="color">颜色值（格式，如255，255，255）</param>
        /// <param name="defaultColor">字符串非法时的默认颜色</param>
        /// <returns>转换后的System.Drawing.Color</returns>
        public static System.Drawing.Color string2Color(string color, System.Drawing.Color defaultColor)
        {
            // Start from the default so that any path that does not assign a parsed colour returns
            // it, including a part count other than three or four.
            System.Drawing.Color colobj = defaultColor;
            // A null string, a part that is not an integer, or a value outside 0 to 255 (which
            // FromArgb rejects) all throw here, and the empty catch turns each of these into the
            // default colour.
            try
            {
                if (color.Split(',').Length == 3)
                {
                    int r = int.Parse(color.Split(',')[0].Trim()),
                    g = int.Parse(color.Split(',')[1].Trim()), b = int.Parse(color.Split(',')[2].Trim());
                    colobj = System.Drawing.Color.FromArgb(r, g, b);
                }
                else if (color.Split(',').Length == 4)
                {
                    int a = int.Parse(color.Split(',')[0].Trim()), r = int.Parse(color.Split(',')[1].Trim()),
                    g = int.Parse(color.Split(',')[2].Trim()), b = int.Parse(color.Split(',')[3].Trim());
                    colobj = System.Drawing.Color.FromArgb(a, r, g, b);
                }
            }
            catch { }
            return colobj;
        }
    }
}
