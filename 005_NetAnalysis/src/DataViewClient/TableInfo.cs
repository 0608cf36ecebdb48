/*
 * Holds the settings for one data display: a table name, a field name, a time column with its
 * format text, and a list of column names that getSplitedColumnNames joins into one
 * comma-separated string.
 */
using System.Collections.Generic;

namespace DataViewClient
{
    /// <summary>
    ///用于数据展示的xml文件对应的类
    /// </summary>
    public class TableInfo
    {
        private List<string> _columnNames = new List<string>();
        /// <summary>
        /// Appends each name plus a comma and then cuts the last character, so ["A","B"] builds
        /// "A,B," and returns "A,B"; an empty list returns an empty string, and a null list
        /// assigned through columnNames makes the foreach throw.
        /// </summary>
        public string getSplitedColumnNames()
        {
            string strARowName = "";
            foreach (string strARow in _columnNames)
            {
                strARowName +=strARow+",";
            }
            if(strARowName.Length>0)
                strARowName = strARowName.Substring(0, strARowName.Length-1);

            return strARowName;
        }
        /// <summary>
        /// 表名，从数据库中查询出来的表
        /// </summary>
        public string tableName { get; set; }
        public string fieldName { get; set; }
        /// <summary>
        /// 查询的字段名称
        /// </summary>
        public string timeName { get; set; }
        /// <summary>
        /// 时间的格式化文本，如yyyy-MM-dd
        /// </summary>
        public string timeFormate { get; set; }
        public List<string> columnNames
        {
            get
            {
                return _columnNames;
            }
            set
            {
                // The assigned list is stored as is, so the caller and this object share the same
                // list.
                _columnNames = value;
            }
        }
    }
}
