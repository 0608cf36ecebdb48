/*
 * Collects the names of all installed font families once, in the static constructor, which runs
 * before the first access to SystemFontsArray. The array is then kept for the program's lifetime
 * and is not refreshed if fonts are installed later.
 */
using System;
using System.Linq;

namespace NetAnalysis.Common
{
    /// <summary>
    /// 主要是获取当前系统所有可用字体名称，用于字体选择，以避免选择
    /// 的字体在电脑上不存在时的结果。
    /// </summary>
    public class SystemFontsHelper
    {
        /// <summary>
        /// 系统所有可用字体名称。
        /// </summary>
        public static readonly string[] SystemFontsArray;
        static SystemFontsHelper()
        {
            SystemFontsArray=null;
            System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
            SystemFontsArray = new String[fonts.Families.Count()];
            for (int i = 0; i < fonts.Families.Count(); i++)
            {
                SystemFontsArray[i] = fonts.Families[i].Name;
            }
        }
    }
}
