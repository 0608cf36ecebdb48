/*
 * Translates chart element names such as "ChartArea1" into Chinese display text by removing the
 * digits, looking up the remaining name in a two-entry dictionary, and appending the digits back.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
namespace NetAnalysis.Common
{
    /// <summary>
    /// 该类用于图表的序列，区域等数据的中文转换
    /// </summary>
    public class LanguageConverter
    {
        private static Dictionary<string, string> LDictionary;
        static LanguageConverter()
        {
            LDictionary = new Dictionary<string, string>();
            LDictionary.Add("ChartArea", "区域");
            LDictionary.Add("Series", "序列");
        }

        /// <summary>
        /// 转换Chart类中Series，ChartArea显示的中文
        /// </summary>
        /// <param name="name">Chart类中regin,axis等中的名字</param>
        public static string ChartStr2Chinese(string name)
        {
            try
            {
                // "Series2" gives the key "Series" and returns 序列 plus "2". For an unknown base
                // such as "Legend1", the dictionary lookup throws, and the catch returns the name
                // unchanged.
                string key = Regex.Replace(name, @"\d", "");
                return LDictionary[key] + name.Replace(key, "");

            }
            catch (Exception)
            {
                return name;
            }
        }
    }
}
