/*
 * Holds one time series as parallel arrays of timestamp strings and double values. The first
 * constructor parses "time, separator, value" strings into these arrays, and SetDatas fills them
 * from a two-column DataTable instead. Parsing turns compact digit timestamps into "yyyy-MM-dd
 * HH:mm:ss" text, can also produce OLE Automation dates, and replaces values found in a bad-value
 * list with NaN. After loading, RunDateOff shifts every timestamp by a ddHHmmss span and
 * RunValueOff swaps one value for another in place; a flag records whether the shift has run and
 * RestDateOffRunState clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace NetAnalysis.Common
{
    /// <summary>
    ///【1】趋势图数据存储类.数据统一成 时间，值 样式,时间格式为DateTime.ToString("yyyy-MM-dd HH:mm:ss"）.
    ///
    ///</summary>
    public class SeriesDataArray
    {
         /// <summary>
        /// 数据代码.
        /// </summary>
        private string _code = null;

         /// <summary>
        /// 数据集分割符号.
        /// </summary>
        private char _arraySpliter;

         /// <summary>
        /// 数据对分割符号.
        /// </summary>
        private char _fieldSpliter;

         /// <summary>
        /// 错误值集合.
        /// </summary>
        private string _badValue = null;

         /// <summary>
        /// 是否已运行过时间偏移.
        /// </summary>
        private bool _isDateOffRun = false;

        /// <summary>
        /// 将错误值放到List中.方便检测错误值.
        /// </summary>
        private List<string> _badValueList = new List<string>();

        /// <summary>
        /// 数据DateTime.ToString("yyyy-MM-dd HH:mm:ss").
        /// </summary>
        private string[] _dateTimes = new string[0];

        /// <summary>
        /// 数据
        /// </summary>
        private double[] _datas = new double[0];

        /// <summary>
        /// 是否为OADate格式.
        /// </summary>
        private bool _isOADate = false;


        /// <summary>
        /// OADate时间类型的集合.
        /// </summary>
        private double[] _oADateTimes;

        /// <summary>
        /// 个数.
        /// </summary>
        private int _count = 0;

        /// <summary>
        ///【一】 构造函数方法（时间会被过滤）.
        /// </summary>
        /// <param name="code">代码</param>
        /// <param name="total">总数据集合</param>
        /// <param name="arraySpliter">数据分割符</param>
        /// <param name="fieldSpliter">字段分割符</param>
        /// <param name="badValue">错误值集合</param>
        /// <param name="badValueSpliter">错误值分割符</param>
        /// <param name="isOADate">是否OADate格式</param>
        public SeriesDataArray(string code, string[] total, char arraySpliter, char fieldSpliter, string badValue = "", char badValueSpliter = '#',bool isOADate=false)
        {
            this._code = code;
            this._arraySpliter = arraySpliter;
            this._fieldSpliter = fieldSpliter;
            this._badValue = badValue;
            this._isOADate = isOADate;


            ////将错误值的转入集合
            this._badValueList.AddRange(badValue.Split(new char[] { badValueSpliter }, StringSplitOptions.RemoveEmptyEntries));

            ////开始解析数据
            if (null != total)
            {
               // All three arrays get the same length so index i refers to the same point in each;
               // when total is null the time and value arrays keep their empty defaults and Count
               // stays 0.
               this._dateTimes = new string[total.Length];
              this._datas = new double[total.Length];
              this._oADateTimes = new double[total.Length];

                // Computed once so the loop skips the list search for every point when there are
                // no bad values.
                bool badValueStateFlag = false;
                if (this._badValueList != null && this._badValueList.Count > 0)
                {
                    badValueStateFlag = true;
                }
   
                ////逐一解析
                for (int i = 0; i < total.Length; i++)
                {
                    ////时间
                    this._dateTimes[i] = Str2DateTime(total[i].Split(fieldSpliter)[0].Trim());

                    ////如果是OADate
                    if (isOADate)
                    {
                        // An unsupported time length gives "" from Str2DateTime and DateTime.Parse
                        // then throws, so OADate input must use one of the supported lengths.
                        this._oADateTimes[i] = DateTime.Parse(this._dateTimes[i]).ToOADate();
                    }

                    ////double
                    double valueLocal = double.Parse(total[i].Split(fieldSpliter)[1].Trim());

                    if (badValueStateFlag)
                    {
                        // Each bad-value string is parsed and compared as a number, so "-9999" and
                        // "-9999.0" both match a stored -9999; Find returns null when nothing
                        // matches.
                        string localValue = this._badValueList.Find(v => double.Parse(v) == valueLocal);
                        if (string.IsNullOrEmpty(localValue))
                        {
                            this._datas[i] = valueLocal;
                        }
                        else
                        {
                            // NaN marks the point as missing while keeping its slot aligned with
                            // its timestamp.
                            this._datas[i] = double.NaN;
                        }
                    }
                    else 
                    {
                        this._datas[i] = valueLocal;
                    }
                    
                }

                ////个数
                this._count = total.Length;

            }
        }

        /// <summary>
        ///【二】 构造函数方法.
        /// </summary>
        /// <param name="code">代码</param>
        public SeriesDataArray(string code)
        {
            // Only the code is stored; the time and value arrays stay empty and Count stays 0
            // until SetDatas fills them.
            this._code = code;
        }

        /// <summary>
        /// 从DataTable设置数据（按第一列升序排列）.
        /// </summary>
        /// <param name="dt">datatable</param>
    
        public bool SetDatas(DataTable dt)
        {
            bool ret = false;
            if (null != dt && dt.Columns.Count >= 2)
            {
                System.Data.DataView dv = dt.DefaultView;
                // The sort is set on the caller's DefaultView, and ToTable below copies the rows
                // in that ascending order of the first column.
                dv.Sort = dt.Columns[0].ColumnName + " asc";
                List<string> timeList = new List<string>();
                List<double> valueList = new List<double>();
                foreach (DataRow dr in dv.ToTable().Rows)
                {
                    // Times are copied with ToString and not passed through Str2DateTime, so their
                    // text depends on the column type and the current culture.
                    timeList.Add(dr[0].ToString());
                    double valueLocal = 0;
                    // When TryParse fails, including for DBNull, valueLocal stays 0, so such
                    // points become 0 rather than NaN.
                    double.TryParse(dr[1].ToString(),out valueLocal);
                    valueList.Add(valueLocal);
                }

                this._dateTimes = timeList.ToArray();
                this._datas = valueList.ToArray();
                ////个数
                this._count = dt.Rows.Count;
            }
            return ret;
        }
         /// <summary>
        /// 将时间字符串转换为yyyy-MM-dd HH:mm:ss格式.
        /// </summary>
        /// <param name="time">时间字符串</param>
        /// <returns></returns>
        private string Str2DateTime(string time)
        {
            string ret = "";

            if (!string.IsNullOrEmpty(time))
            { 
                 // The digit count picks the layout: 4 is yyyy, 6 yyyyMM, 8 yyyyMMdd, 10, 12 and
                 // 14 add HH, mm and ss; missing parts default to month 1, day 1 or zero, so a
                 // 10-digit string ending in "07" gives 07:00:00. Any other length returns "".
                 switch (time.Length)
                {
                    case 4:
                        ret = new DateTime(int.Parse(time), 1, 1).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 6:
                        ret = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), 1).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 8:
                        ret = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2))).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 10:
                        ret = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)), int.Parse(time.Substring(8, 2)), 0, 0).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 12:
                        ret = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)), int.Parse(time.Substring(8, 2)), int.Parse(time.Substring(10, 2)), 0).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 14:
                        ret = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)), int.Parse(time.Substring(8, 2)), int.Parse(time.Substring(10, 2)), int.Parse(time.Substring(12, 2))).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                }  
            }
            return ret;
        }

        /// <summary>
        /// 执行时间偏移.格式ddHHmmss
        /// </summary>
        /// <param name="dateOff"></param>
        public void RunDateOff(string dateOff)
        {
            if (IsOADate)
            {
            
            }
            else
            {
                int dateTimeCount = this.DateTimes.Length;
                for (int i = 0; i < dateTimeCount; i++)
                {
                    DateTime time = new DateTime();
                    // DateTimes returns the stored array, so writing back into it below changes
                    // this series directly.
                    time = DateTime.Parse(DateTimes[i]);


                    // dateOff needs at least eight digits read as day, hour, minute and second
                    // pairs; for example "01023000" adds 1 day, 2 hours and 30 minutes to every
                    // timestamp.
                    TimeSpan offValue = new TimeSpan(int.Parse(dateOff.Substring(0, 2)), int.Parse(dateOff.Substring(2, 2)), int.Parse(dateOff.Substring(4, 2)), int.Parse(dateOff.Substring(6, 2)));
                    time = time.Add(offValue);
                    DateTimes[i] = (time.ToString("yyyy-MM-dd HH:mm:ss"));
                }
                // Nothing checks this flag before shifting, so each call to RunDateOff moves the
                // times again.
                this._isDateOffRun = true;
            
            }
        }

         /// <summary>
        /// 重置时间偏移运行状态.
        /// </summary>
        public void RestDateOffRunState()
        {
            // Only clears the flag; timestamps already shifted are not restored.
            this._isDateOffRun = false;
        }

        /// <summary>
        /// 执行Value值替换.
        /// </summary>
        public void RunValueOff(string value,string rpValue)
        {
            try
            {
                // A parse failure in either string is caught below and leaves every value
                // unchanged.
                double sourceValue = double.Parse(value);
                double targetValue = double.Parse(rpValue);
                int dateTimeCount = this.Datas.Length;
                for (int i = 0; i < dateTimeCount; i++)
                {
                    // The comparison is exact, so NaN points, which equal nothing, are never
                    // replaced.
                    if (sourceValue == Datas[i])
                    {
                        Datas[i] = targetValue;
                    }
                }
            }
            catch (System.Exception)
            { 
            }
        }

        #region 成员属性
         /// <summary>
        /// 是否已运行过时间偏移.
        /// </summary>
        public bool isDataOffRun
        {
            // True after a non-OADate RunDateOff until RestDateOffRunState is called.
            get { return this._isDateOffRun; }
        }

        /// <summary>
        /// OADate格式的时间数组
        /// </summary>
        public double[] OADateTimes
        {
            // Holds converted dates only when the first constructor ran with isOADate; otherwise
            // all zeros, or null if total was null or the code-only constructor was used.
            get { return this._oADateTimes; }
        }

        /// <summary>
        /// 代码.
        /// </summary>
        public string code
        {
            get { return this._code; }
        }

        /// <summary>
        /// 数据分割符
        /// </summary>
        public char ArraySpliter
        {
            get { return this._arraySpliter; }
        }

        /// <summary>
        /// 时间与数据间分割符号
        /// </summary>
        public char FieldSpliter
        {
            get { return this._fieldSpliter; }
        }

        /// <summary>
        /// 是否OADate格式的集合.
        /// </summary>
        public bool IsOADate
        {
            get { return this._isOADate; }
            // Setting this after loading computes no OADate values; it only chooses which branch
            // RunDateOff takes.
            set { this._isOADate = value; }
        }
       
        
        /// <summary>
        /// 错误值.
        /// </summary>
        public string BadValue
        {
            get { return this._badValue; }
        }

        /// <summary>
        /// 时间.
        /// </summary>
        public string[] DateTimes
        {
            // Returns the stored array rather than a copy, so callers editing it change this
            // series.
            get { return this._dateTimes; }
        }

        /// <summary>
        /// 数据.
        /// </summary>
        public double[] Datas
        {
            // Also the stored array; RunValueOff and callers write into it directly.
            get { return this._datas; }
        }

        /// <summary>
        /// 数据个数.
        /// </summary>
        public int Count
        {
            // Set to the number of parsed entries or DataTable rows.
            get { return this._count; }
        }
        #endregion

    }
}
