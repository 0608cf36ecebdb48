/*
 * Turns a delimited string of time/value pairs into parallel arrays of "yyyy-MM-dd HH:mm:ss" time
 * strings and doubles, with optional OLE Automation dates, and turns listed bad values into NaN.
 * SetDatas can instead fill the same time, data and count fields from a DataTable sorted by its
 * first column. RunDateOff shifts every time string by a fixed offset and sets a flag that
 * RestDateOffRunState clears, while RunValueOff swaps one exact value for another. The array
 * properties hand out the internal arrays, so both offset methods and any caller edit the object's
 * state in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Common
{
    /// <summary>
    /// 时间对齐的数组
    /// </summary>
    public class SeriesDataArray
    {
        /// <summary>
        /// 数据标示码
        /// </summary>
        private string _code = "";
        /// <summary>
        /// 数组分隔符
        /// </summary>
        private char _arraySpliter;
        /// <summary>
        /// 数据分隔符
        /// </summary>
        private char _fieldSpliter;
        /// <summary>
        /// 坏值
        /// </summary>
        private string _badValue = "";
        /// <summary>
        /// 时间偏移是否已运行
        /// </summary>
        private bool _isDateOffRun = false;
        /// <summary>
        /// 坏值列表
        /// </summary>
        private List<string> _badValueList = new List<string>();
        /// <summary>
        /// 是否采用OADate 时间
        /// </summary>
        private bool _isOADate = false;
        /// <summary>
        /// 系列化时间的数组
        /// </summary>
        private string[] _dateTimes = new string[0];
        /// <summary>
        /// OADAte时间数组
        /// </summary>
        private double[] _oADateTimes;
        /// <summary>
        /// 系列化数据的数组
        /// </summary>
        private double[] _datas = new double[0];
        /// <summary>
        /// 数组数据个数
        /// </summary>
        private int _count = 0;
        /// <summary>
        ///  初始化时间对齐数组
        /// </summary>
        /// <param name="code">数据编码</param>
        /// <param name="datas">数据</param>
        /// <param name="arraySpliter">数组分隔符</param>
        /// <param name="fieldSpliter">数据分隔符</param>
        /// <param name="badValue">坏值</param>
        /// <param name="badValueSpliter">坏值分割符</param>
        /// <param name="isOADate">是否采用OADate时间</param>
        public SeriesDataArray(string code, string datas, char arraySpliter, char fieldSpliter, string badValue = "", char badValueSpliter = '#', Boolean isOADate = false)
        {
            _code = code;
            _arraySpliter = arraySpliter;
            _fieldSpliter = fieldSpliter;
            _badValue = badValue;
            _isOADate = isOADate;
            char[] badSpliters = new char[] { badValueSpliter };
            // Empty entries are dropped, so an empty badValue gives an empty list and bad-value
            // checking stays off; "-9999#0" with '#' gives two entries.
            string[] bads = badValue.Split(badSpliters, StringSplitOptions.RemoveEmptyEntries);
            _badValueList.AddRange(bads);
            bool bTrueBad = false;
            if (_badValueList != null && _badValueList.Count > 0)
            {
                bTrueBad = true;
            }
            if (!string.IsNullOrEmpty(datas))
            {
                string[] items = datas.Split(arraySpliter);
                if (null != items)
                {
                    _dateTimes = new string[items.Length];
                    _datas = new double[items.Length];
                    // This is the only place the OA date array is allocated, so it stays null
                    // after the single-code constructor, and SetDatas never updates it.
                    _oADateTimes = new double[items.Length];
                    for (int i = 0, length = items.Length; i < length; i++)
                    {
                        // Field 0 is the compact time and field 1 the value; an item without the
                        // field separator throws IndexOutOfRangeException, and any parse error
                        // escapes the constructor.
                        _dateTimes[i] = Str2DateTime(items[i].Split(fieldSpliter)[0].Trim());
                        if (isOADate)
                        {
                            _oADateTimes[i] = DateTime.Parse(_dateTimes[i]).ToOADate();
                        }
                        double value = double.Parse(items[i].Split(fieldSpliter)[1].Trim());
                        if (bTrueBad)
                        {
                            // Each bad-value entry is parsed as a double on every item and
                            // compared exactly, so "-9999" and "-9999.0" both match -9999; a
                            // non-numeric entry makes double.Parse throw here.
                            string bValue = _badValueList.Find(v => double.Parse(v) == value);
                            if (!string.IsNullOrEmpty(bValue))
                            {
                                _datas[i] = Double.NaN;
                            }
                            else
                            {
                                _datas[i] = value;
                            }
                        }
                        else
                        {
                            _datas[i] = value;
                        }
                    }
                    _count = items.Length;
                }
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="code"></param>
        public SeriesDataArray(string code)
        {
            _code = code;
        }
        /// <summary>
        /// 设置数据集
        /// </summary>
        /// <param name="dt">第一列是时间，第二列是数据</param>
        /// <returns></returns>
        public bool SetDatas(DataTable dt)
        {
            bool b = false;
            if (null != dt && dt.Columns.Count >= 2)
            {                
                DataView dv = dt.DefaultView;
                // Rows are ordered ascending by the first column, and ToTable copies them so the
                // loop reads the sorted copy; a string-typed column sorts lexically.
                dv.Sort = dt.Columns[0].ColumnName + " asc";
                dt = dv.ToTable();
                dv.Dispose();
                dv = null;
                List<string> lstDate = new List<string>();
                List<double> lstData = new List<double>();
                foreach (DataRow dr in dt.Rows)
                {
                    // Times are stored with ToString() and are not normalized through
                    // Str2DateTime, so their format depends on the column type and current
                    // culture.
                    lstDate.Add(dr[0].ToString());
                    double d = 0.0;
                    // A value that fails to parse is stored as 0.0, not NaN, and the bad-value
                    // list is not applied on this path.
                    Double.TryParse(dr[1].ToString(), out d);
                    lstData.Add(d);
                }
                _dateTimes = lstDate.ToArray();
                _datas = lstData.ToArray();
                _count = dt.Rows.Count;
                b = true;
            }
            return b;
        }
        /// <summary>
        /// 字符串转换为时间
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        private string Str2DateTime(string time)
        {
            string result = "";
            if (!string.IsNullOrEmpty(time))
            {
                // The length picks how many fixed-width fields are read: 4 is a year, 6 adds
                // month, 8 day, 10 hour, 12 minute, 14 second; missing parts default to day 1 and
                // zero time, so a 6-character input becomes the first of that month at 00:00:00,
                // and any other length returns "".
                switch (time.Length)
                {
                    case 4:
                        result = new DateTime(int.Parse(time), 1, 1).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 6:
                        result = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), 1).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 8:
                        result = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2))).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 10:
                        result = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)),
                            int.Parse(time.Substring(8, 2)), 0, 0).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 12:
                        result = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)),
                            int.Parse(time.Substring(8, 2)), int.Parse(time.Substring(10, 2)), 0).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                    case 14:
                        result = new DateTime(int.Parse(time.Substring(0, 4)), int.Parse(time.Substring(4, 2)), int.Parse(time.Substring(6, 2)),
                            int.Parse(time.Substring(8, 2)), int.Parse(time.Substring(10, 2)), int.Parse(time.Substring(12, 2))).ToString("yyyy-MM-dd HH:mm:ss");
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// 执行时间偏移 加减时间
        /// </summary>
        /// <param name="dateOff"></param>
        public void RunDateOff(string dateOff)
        {
            // When OA dates are in use nothing is shifted and the flag is not set; OADateTimes is
            // never shifted by this method.
            if (!IsOADate)
            {
                // i holds the array length and j is the index.
                for (int i = DateTimes.Length, j = 0; j < i; j++)
                {
                    DateTime dDTime = new DateTime();
                    dDTime = DateTime.Parse(DateTimes[j]);
                    // dateOff is read as four two-digit fields, days, hours, minutes, seconds, so
                    // "00080000" adds eight hours and "01000030" adds one day and thirty seconds;
                    // a string shorter than eight characters throws ArgumentOutOfRangeException.
                    TimeSpan tSpan = new TimeSpan(int.Parse(dateOff.Substring(0, 2)), int.Parse(dateOff.Substring(2, 2)), int.Parse(dateOff.Substring(4, 2)), int.Parse(dateOff.Substring(6, 2)));
                    dDTime = dDTime.Add(tSpan);
                    DateTimes[j] = dDTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                // The method does not check this flag itself, so each call shifts the times again;
                // callers read isDataOffRun to avoid a second shift.
                _isDateOffRun = true;
            }
        }
        /// <summary>
        /// 重置时间偏移的运行状态
        /// </summary>
        public void RestDateOffRunState()
        {
            _isDateOffRun = false;
        }
        /// <summary>
        /// 执行数据偏移
        /// </summary>
        /// <param name="value"></param>
        /// <param name="rpValue"></param>
        public void RunValueOff(string value, string rpValue)
        {
            // Any parse failure of value or rpValue ends the method with the data unchanged.
            try
            {
                double dValue = double.Parse(value);
                double dRpVlue = double.Parse(rpValue);
                for (int i = Datas.Length, j = 0; j < i; j++)
                {
                    // Exact floating-point equality is used, so a NaN from a bad value never
                    // matches, because NaN is not equal to itself.
                    if (dValue == Datas[j])
                    {
                        Datas[j] = dRpVlue;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 数据标示码
        /// </summary>
        public string code
        {
            get { return _code; }
        }
        /// <summary>
        /// 时间偏移是否运行
        /// </summary>
        public Boolean isDataOffRun
        {
            get
            {
                return _isDateOffRun;
            }
        }
        /// <summary>
        /// 数组分隔符
        /// </summary>
        public char ArraySpliter
        {
            get { return _arraySpliter; }
        }
        /// <summary>
        /// 数据分隔符
        /// </summary>
        public char FieldSpliter
        {
            get { return _fieldSpliter; }
        }
        /// <summary>
        /// 是否是OADAte时间
        /// </summary>
        public Boolean IsOADate
        {
            get { return _isOADate; }
            // Setting this only changes the flag; it does not build or clear OADateTimes, but it
            // decides whether RunDateOff does anything.
            set { _isOADate = value; }
        }
        /// <summary>
        /// 坏值
        /// </summary>
        public string BadValue
        {
            get { return _badValue; }
        }
        /// <summary>
        /// 字符串时间
        /// </summary>
        public string[] DateTimes
        {
            // The internal array itself is returned, which is how RunDateOff writes shifted times
            // back.
            get { return _dateTimes; }
        }
        /// <summary>
        /// OA时间
        /// </summary>
        public double[] OADateTimes
        {
            get { return _oADateTimes; }
        }
        /// <summary>
        /// 数据
        /// </summary>
        public double[] Datas
        {
            // RunValueOff replaces entries through this same array reference.
            get { return _datas; }
        }
        /// <summary>
        /// 数据个数
        /// </summary>
        public int Count
        {
            // Set only by the parsing constructor and SetDatas, so it is 0 after the single-code
            // constructor.
            get { return _count; }
        }
    }
}
