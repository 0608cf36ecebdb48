/*
 * Builds time-windowed SQL from a DataConfig, runs it on Oracle through DbFactory, and loads the
 * rows into a chart series. GetConfigPreSql assembles the configured statement with table names
 * resolved. GetConfigDataInitSql appends a window from GetStartAndEnd, and GetConfigDataQuerySql
 * appends one built from user-given times. The init path also stores the window and an HCM-derived
 * X-axis interval in static fields, which both SetSeriesDataFromDb methods push to the chart.
 * SetData turns the first four columns into time, value, second value or point size, and colour
 * lists, either on a regular GapFlag time grid or row by row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using Util;
using DbFactory = PlotChart.DbFactory;
using DbType = PlotChart.DbType;
using WpfControls;

namespace NetAnalysis.Common
{
    /// <summary>
    /// Every member is static, and the static fields carry state between calls, so one chart's
    /// query path sees the interval left by whichever init call ran last.
    /// </summary>
    public class ChartData
    {
        #region 生成图形数据
        /// <summary>
        /// Window bounds and axis interval written by GetConfigDataInitSql and read by both
        /// SetSeriesDataFromDb methods; they start at the load time of the class and 1.
        /// </summary>
        private static DateTime dtStart = DateTime.Now;
        private static DateTime dtEnd = DateTime.Now;
        /// <summary>
        /// Number of days between X-axis grid lines and labels, as returned by HCM.
        /// </summary>
        private static double strInter = 1;

        //生成图形数据所用Sql
        /// <summary>
        /// 根据配置文件配置数据初始化生成图表 预先的sql
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static StringBuilder GetConfigPreSql(DataConfig dc)
        {
            // Any required setting that is null or blank makes the build return null, which
            // GetConfigDataInitSql and GetConfigDataQuerySql turn into an empty string.
            if (dc.DbName == null || dc.DbName.Trim() == "")
            {
                return null;
            }
            // DbName must also resolve to a non-empty value through App.GetValueFromConfig,
            // because that value is what later goes to DbFactory.GetOperator.
            if (App.GetValueFromConfig(dc.DbName) == "")
            {
                return null;
            }
            if (dc.SqlContent == null || dc.SqlContent.Trim() == "")
            {
                return null;
            }
            if (dc.TimeName == null || dc.TimeName.Trim() == "")
            {
                return null;
            }
            if (dc.TimeRange == null || dc.TimeRange.Trim() == "")
            {
                return null;
            }
            if (dc.TimeFormat == null || dc.TimeFormat.Trim() == "")
            {
                return null;
            }
            // A blank BadFlag is replaced by one space and written back into dc, so later
            // Split(',') calls never hit null; cells are trimmed before comparison, so that entry
            // matches nothing.
            if (dc.BadFlag == null || dc.BadFlag.Trim() == "")
            {
                dc.BadFlag = " ";
            }
            StringBuilder sb = new StringBuilder();

            // In the stored SQL, ˇ becomes a single quote and ° separates segments. Even-indexed
            // segments are literal SQL and odd-indexed ones are keys passed to App.GetTable.
            // Example: "select * from °K° where a=ˇxˇ" splits into three parts, and the middle K
            // is replaced by its table name.
            string[] strArraySql = new string[dc.SqlContent.Replace("ˇ", "'").Trim().Split('°').Length];
            strArraySql = dc.SqlContent.Replace("ˇ", "'").Trim().Split('°');
            string table = "";
            for (int i = 0; i < strArraySql.Length; i++)
            {
                if (i % 2 == 0)
                {
                    // Every segment is padded with a space on each side, so text on either side of
                    // a ° split never runs together.
                    sb.Append(" " + strArraySql[i] + " ");
                }
                else
                {
                    //表名
                    table = App.GetTable(strArraySql[i], false);
                    // A key that resolves to a blank table name discards the whole statement.
                    if (table.Trim() == "")
                    {
                        return null;
                    }
                    sb.Append(" " + table + " ");
                }
            }
            return sb;
        }

        /// <summary>
        /// 获取配置文件中要生成图形的各项配置参数下 的初始化数据的SQL
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static string GetConfigDataInitSql(DataConfig dc)
        {
            StringBuilder sb = GetConfigPreSql(dc);
            if (sb == null)
            {
                return "";
            }
            // The window is stored first, then HCM may move dtStart back by whole days so that the
            // span divides evenly into axis steps. The SQL below and the chart range both use that
            // adjusted start.
            DateTime[] dts = GetStartAndEnd(dc);
            dtStart = dts[0];
            dtEnd = dts[1];
            //X轴间隔
            strInter = HCM(ref dtStart, ref dtEnd, 11, 5);

            // HasWhere decides whether the configured SQL already has a WHERE. Null, empty or
            // other text counts as false.
            bool hasWhere;
            if (bool.TryParse(dc.HasWhere, out hasWhere) && hasWhere)
            {
                // The bounds form a half-open window [start, end), each rendered with TimeFormat
                // inside quotes. Unlike the query path, no ORDER BY is appended.
                sb.Append(" AND " + dc.TimeName + " >= '"
                    + dtStart.ToString(dc.TimeFormat) + "' and "
                    + dc.TimeName + " <'"
                    + dtEnd.ToString(dc.TimeFormat) + "'");
            }
            else
            {
                sb.Append(" WHERE " + dc.TimeName + " >= '"
                    + dtStart.ToString(dc.TimeFormat) + "' and "
                    + dc.TimeName + " <'"
                    + dtEnd.ToString(dc.TimeFormat) + "'");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 根据配置文件配置数据初始化生成图表
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static DataTable GetConfigDataInit(DataConfig dc)
        {
            // An empty string means GetConfigPreSql rejected the config; in that case the static
            // window is left at its previous values and null is returned.
            string sql = GetConfigDataInitSql(dc);
            if (sql != "")
            {
                // The whole string runs as one statement; only the query path splits on ';'.
                return DbFactory.GetOperator(DbType.Oracle, App.GetValueFromConfig(dc.DbName)).ExecuteDataTable(sql.ToString());
            }
            return null;
        }

        /// <summary>
        /// 获取配置文件中要生成图形的各项配置参数下 根据用户条件查询数据的SQL
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static string GetConfigDataQuerySql(DataConfig dc, string startTime, string endTime)
        {
            // Both bounds must be non-null because they are trimmed. If both are blank, the init
            // SQL is used, which also recomputes the static window and interval.
            if (startTime.Trim() == "" && endTime.Trim() == "")
            {
                return GetConfigDataInitSql(dc);
            }
            StringBuilder sb = GetConfigPreSql(dc);
            if (sb == null)
            {
                return "";
            }
            bool hasWhere;
            // WHERE is added whenever HasWhere is not true, even if neither bound later parses;
            // such SQL is then dropped because isQuery stays false.
            if (!(bool.TryParse(dc.HasWhere, out hasWhere) && hasWhere))
            {
                sb.Append(" WHERE ");
            }
            DateTime dtTmp = DateTime.Now;
            bool isQuery = false;
            if (startTime.Trim() != "")
            {
                if (DateTime.TryParse(startTime, out dtTmp))
                {
                    // The start bound needs AND only when the configured SQL already carries its
                    // own WHERE; otherwise it directly follows the WHERE added above.
                    if (dc.HasWhere != null && dc.HasWhere.ToLower().Equals("true"))
                    {
                        sb.Append(" AND " + dc.TimeName + ">='" + dtTmp.ToString(dc.TimeFormat) + "' ");
                    }
                    else
                    {
                        sb.Append(" " + dc.TimeName + ">='" + dtTmp.ToString(dc.TimeFormat) + "' ");
                    }
                    isQuery = true;
                }
            }
            if (endTime.Trim() != "")
            {
                if (DateTime.TryParse(endTime, out dtTmp))
                {
                    // The end bound is joined with AND only if a start bound was written before
                    // it, and it is exclusive (<).
                    if (isQuery)
                    {
                        sb.Append(" AND " + dc.TimeName + "<'" + dtTmp.ToString(dc.TimeFormat) + "' ");
                    }
                    else
                    {
                        sb.Append(" " + dc.TimeName + "<'" + dtTmp.ToString(dc.TimeFormat) + "' ");
                        isQuery = true;
                    }
                }
            }
            sb.Append(" ORDER BY  " + dc.TimeName);
            // Bounds that are missing or unparseable leave isQuery false, and the method returns
            // null instead of the text, so callers test with IsNullOrEmpty.
            if (isQuery)
            {
                return sb.ToString();
            }
            return null;
        }

        /// <summary>
        /// 根据配置文件配置数据根据用户条件生成图表
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static DataTable GetConfigDataQuery(DataConfig dc, string startTime, string endTime)
        {
            string sql = GetConfigDataQuerySql(dc, startTime, endTime);
            if (!string.IsNullOrEmpty(sql))
            {
                // CR/LF pairs are removed and the SQL is split on ';'. Every part except the last
                // runs as a non-query with a paraTime parameter set to today's yyyyMMdd, and the
                // last part, which holds the appended window and ORDER BY, supplies the returned
                // table. With no ';' the loop is skipped.
                string[] pre = sql.Replace("\r\n", "").ToString().Split(';');
                //非最后一个执行非查询
                for (int i = 0; i < pre.Length - 1; i++)
                {
                    DbFactory.GetOperator(DbType.Oracle, App.GetValueFromConfig(dc.DbName)).ExecuteNonQuery(pre[i].ToString().Trim(), new System.Data.OracleClient.OracleParameter("paraTime", DateTime.Now.ToString("yyyyMMdd")));
                }
                //最后一个执行查询
                return DbFactory.GetOperator(DbType.Oracle, App.GetValueFromConfig(dc.DbName)).ExecuteDataTable(pre[pre.Length - 1].ToString().Trim());
            }
            return null;
        }

        /// <summary>
        /// Turns TimeRange such as "day-3", "month+1" or "hour" into a [start, end) pair. Spaces
        /// are removed, case is ignored, and the unit word and '+' are stripped; the rest is read
        /// as a signed count, with blank meaning 0 and non-integer text throwing. An unrecognised
        /// unit returns the shifted now for both ends.
        /// </summary>
        public static DateTime[] GetStartAndEnd(DataConfig dc)
        {
            // Every window is computed from the current time moved back 8 hours, not from the
            // plain local time.
            DateTime dtNow = DateTime.Now.AddHours(-8);
            DateTime[] dts = { dtNow, dtNow };
            string time = dc.TimeRange.Replace(" ", "").ToLower();
            if (time.IndexOf("year") != -1)
            {
                // Example: "year-1" leaves "-1", so the window runs from 1 January of the previous
                // year to 1 January of this one.
                time = time.Replace("year", "").Replace("+", "");
                if (time == "")
                {
                    time = "0";
                }
                dts[0] = Convert.ToDateTime(TimeOperate.GetFirstDayOfYear(dtNow.AddYears(Convert.ToInt32(time))).ToString("yyyy-01-01"));
                dts[1] = dts[0].AddYears(1);
            }
            if (time.IndexOf("month") != -1)
            {
                time = time.Replace("month", "").Replace("+", "");
                if (time == "")
                {
                    time = "0";
                }
                dts[0] = Convert.ToDateTime(TimeOperate.GetFirstDayOfMonth(dtNow.AddMonths(Convert.ToInt32(time))).ToString("yyyy-MM-01"));
                dts[1] = dts[0].AddMonths(1);
            }
            if (time.IndexOf("week") != -1)
            {
                time = time.Replace("week", "").Replace("+", "");
                if (time == "")
                {
                    time = "0";
                }
                // Counts are whole weeks: "week-2" moves 14 days back, takes TimeOperate's first
                // day of that week, and spans 7 days.
                dts[0] = Convert.ToDateTime(TimeOperate.GetFirstDayOfWeek(dtNow.AddDays(Convert.ToInt32(time) * 7)).ToString("yyyy-MM-dd"));
                dts[1] = dts[0].AddDays(7);
            }
            if (time.IndexOf("day") != -1)
            {
                time = time.Replace("day", "").Replace("+", "");
                if (time == "")
                {
                    time = "0";
                }
                int day = Convert.ToInt32(time);
                // Non-negative counts reach forward and negative ones reach back, with both ends
                // at midnight. "day+2" covers today plus two more days (3 days); "day-3" covers
                // three days back through the end of today (4 days).
                if (day >= 0)
                {
                    dts[0] = Convert.ToDateTime(dtNow.ToString("yyyy-MM-dd"));
                    dts[1] = Convert.ToDateTime(dtNow.AddDays(day + 1).ToString("yyyy-MM-dd"));
                }
                else
                {
                    dts[0] = Convert.ToDateTime(dtNow.AddDays(day).ToString("yyyy-MM-dd"));
                    dts[1] = Convert.ToDateTime(dtNow.AddDays(1).ToString("yyyy-MM-dd"));
                }
            }
            if (time.IndexOf("hour") != -1)
            {
                time = time.Replace("hour", "").Replace("+", "");
                if (time == "")
                {
                    time = "0";
                }
                int hourday = Convert.ToInt32(time);
                // Same rule truncated to the hour: "hour+0" is the current hour only, and "hour-5"
                // runs from five hours back to the end of the current hour (6 hours).
                if (hourday >= 0)
                {
                    dts[0] = Convert.ToDateTime(dtNow.ToString("yyyy-MM-dd HH:00:00"));
                    dts[1] = Convert.ToDateTime(dtNow.AddHours(hourday + 1).ToString("yyyy-MM-dd HH:00:00"));
                }
                else
                {
                    dts[0] = Convert.ToDateTime(dtNow.AddHours(hourday).ToString("yyyy-MM-dd HH:00:00"));
                    dts[1] = Convert.ToDateTime(dtNow.AddHours(1).ToString("yyyy-MM-dd HH:00:00"));
                }
            }
            return dts;
        }

        /// <summary>
        /// 初始化生成图形
        /// </summary>
        /// <param name="ct"></param>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static bool SetSeriesDataFromDbInit(Chart ct, DataConfig dc)
        {
            DataTable dt = GetConfigDataInit(dc);

            // Range and intervals come from the static fields set inside GetConfigDataInit. They
            // are applied even when no data came back, so the return value only says whether
            // series data was set.
            ct.SetRange(dc.AreaName, "X_BOTTOM", dtStart.ToString(), dtEnd.ToString());
            ct.SetInterval(dc.AreaName, "x_bottom", "majorgrid", strInter);
            ct.SetInterval(dc.AreaName, "x_bottom", "labelstyle", strInter);

            // A time column plus at least one value column are required.
            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count < 2)
            {
                return false;
            }
            return SetData(ct, dc, dt);
        }

        /// <summary>
        /// 用户查询条件查询获取数据并生成图形
        /// </summary>
        /// <param name="ct"></param>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static bool SetSeriesDataFromDbQuery(Chart ct, DataConfig dc, string startTime, string endTime)
        {
            DataTable dt = GetConfigDataQuery(dc, startTime, endTime);
            // The range uses the raw user strings, while the interval is whatever the last init
            // call (or a blank-bounds query) left in strInter.
            ct.SetRange(dc.AreaName, "X_BOTTOM", startTime, endTime);
            ct.SetInterval(dc.AreaName, "x_bottom", "majorgrid", strInter);
            ct.SetInterval(dc.AreaName, "x_bottom", "labelstyle", strInter);

            if (dt == null || dt.Rows.Count == 0 || dt.Columns.Count < 2)
            {
                return false;
            }
            // Passing the user times lets SetData lay its gap grid over the queried window instead
            // of the configured TimeRange.
            return SetData(ct, dc, dt, startTime, endTime);
        }

        /// <summary>
        /// Picks the X-axis step in days. While the span from s to e exceeds max days, it looks for
        /// the largest divisor of the whole-day span between max and min, moving s back one day
        /// when none divides. Example with 11 and 5: a 23-day span has no divisor, 24 has 8, so s
        /// moves back one day and 3 is returned. A span of at most max days gives 1, and max &lt;
        /// min gives -1.
        /// </summary>
        public static double HCM(ref DateTime s, ref DateTime e, double max = 11, double min = 5)
        {
            if (max < min)
            {
                return -1;
            }
            bool ex = false;
            int days = 0;
            do
            {
                TimeSpan ts = e - s;
                double dayInts = ts.TotalDays;
                if (dayInts > max)
                {
                    // The cast truncates, so a 24.5-day span is tested as 24.
                    for (int i = (int)max; i >= (int)min; i--)
                    {
                        if (((int)dayInts % i) == 0)
                        {
                            ex = true;
                            days = i;
                            break;
                        }
                    }
                    if (!ex)
                    {
                        // s is passed by ref, so the widened start reaches the caller.
                        s = s.AddDays(-1);
                    }
                }
                else
                {
                    ex = true;
                    days = (int)dayInts;
                }
            } while (!ex);
            // days stays 0 only for a span shorter than one day, which would otherwise divide by
            // zero.
            if (days == 0)
            {
                return 1;
            }
            TimeSpan ss = e - s;
            days = (int)ss.TotalDays / days;
            return days;
        }

        /// <summary>
        /// Fills parallel lists from dt and hands them to the chart. Column 0 is the time, 1 the
        /// value, 2 the second value (also truncated to an int point size), and 3 the colour. A
        /// valid GapFlag with a unique time column gives one point per grid step, with NaN where no
        /// row matches; otherwise rows are used as they come. The result is false on chart errors,
        /// or in the row path on unparseable numbers.
        /// </summary>
        public static bool SetData(Chart ct, DataConfig dc, DataTable dt, string start = "", string end = "")
        {
            DateTime[] dts = new DateTime[2] { new DateTime(), new DateTime() };
            // The window comes from the user strings only when both parse; otherwise
            // GetStartAndEnd recomputes it, without the earlier start HCM may have set.
            if (start == "" || end == "")
            {
                dts = GetStartAndEnd(dc);
            }
            else
            {
                DateTime.TryParse(start, out dts[0]);
                DateTime.TryParse(end, out dts[1]);
                if (dts[0].Equals(new DateTime()) || dts[1].Equals(new DateTime()))
                {
                    dts = GetStartAndEnd(dc);
                }
            }
            List<string> times = new List<string>();
            List<Double> y1Values = new List<double>();
            List<Double> y2Values = new List<double>();
            List<int> pointSizes = new List<int>();
            List<string> pointColors = new List<string>();

            //验证配置文件中的时间间隔参数是否有效
            bool verify = false;
            // GapFlag must be non-null. Making column 0 the primary key fails on duplicate or null
            // times, which sends the data down the row path.
            if (dc.GapFlag.Trim() != "")
            {
                bool noError = true;
                try
                {
                    DataColumn[] pkColumn = { dt.Columns[0] };
                    dt.PrimaryKey = pkColumn;
                }
                catch (Exception)
                {
                    noError = false;
                }

                if (noError)
                {
                    DateTime st = dts[0];
                    // GapFlag holds four '_'-separated parts: step count, unit, a suffix appended
                    // to the start truncated to that unit before StringOperate.ToDateTime parses
                    // it, and the format used to render grid times for the row lookup. Parts after
                    // the fourth are ignored.
                    string[] strings = dc.GapFlag.Split('_');
                    int number = 1;
                    string date = "";
                    string fomat = "";
                    string gendate = "";
                    bool verify2 = true;
                    try
                    {
                        number = Convert.ToInt32(strings[0]);
                        date = strings[1].ToLower();
                        fomat = strings[2];
                        gendate = strings[3];
                    }
                    catch
                    {
                        verify2 = false;
                    }
                    // Fewer than four parts, a non-integer step, a step below 1 or an unknown unit
                    // all invalidate the flag and fall back to the row path.
                    if (number < 1 || Array.IndexOf(new[] { "year", "month", "day", "hour", "minute" }, date) < 0)
                    {
                        verify2 = false;
                    }
                    if (verify2)
                    {
                        switch (date)
                        {
                            case "year":
                                st = StringOperate.ToDateTime(st.ToString("yyyy") + fomat).Value;
                                break;
                            case "month":
                                st = StringOperate.ToDateTime(st.ToString("yyyyMM") + fomat).Value;
                                break;
                            case "day":
                                st = StringOperate.ToDateTime(st.ToString("yyyyMMdd") + fomat).Value;
                                break;
                            case "hour":
                                st = StringOperate.ToDateTime(st.ToString("yyyyMMddHH") + fomat).Value;
                                break;
                            case "minute":
                                st = StringOperate.ToDateTime(st.ToString("yyyyMMddHHmm") + fomat).Value;
                                break;
                            default:
                                break;
                        }

                        // The end is inclusive: a two-day window with a one-day step yields three
                        // grid points.
                        while (st <= dts[1])
                        {
                            times.Add(st.ToString());
                            for (int i = 1; i < 4; i++)
                            {
                                // Each of the three passes looks the row up again. The row is
                                // removed after the third pass, so a later step with the same key
                                // records a gap. The rows left at the end are the ones that
                                // matched no step.
                                DataRow dr = dt.Rows.Find(st.ToString(gendate));
                                // A missing row still adds NaN, size 0 and an empty colour,
                                // keeping every list as long as times.
                                if (dr == null)
                                {
                                    if (i == 1)
                                    {
                                        y1Values.Add(Double.NaN);
                                    }
                                    else if (i == 2)
                                    {
                                        y2Values.Add(Double.NaN);
                                        pointSizes.Add(0);
                                    }
                                    else
                                    {
                                        pointColors.Add("");
                                    }
                                }
                                else
                                {
                                    if (i == 1)
                                    {
                                        // Here a bad flag matches the exact trimmed text, unlike
                                        // the numeric match used in the row path.
                                        if (dr[1].ToString().Trim() == "" || dc.BadFlag.Split(',').ToList().Contains(dr[1].ToString().Trim()))
                                        {
                                            y1Values.Add(Double.NaN);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                y1Values.Add(Double.Parse(dr[1].ToString().Trim()));
                                            }
                                            catch
                                            {
                                                y1Values.Add(Double.NaN);
                                            }
                                        }
                                    }
                                    else if (i == 2)
                                    {
                                        // With fewer than three columns, every point gets NaN and
                                        // size 0.
                                        if (dt.Columns.Count < 3 || dr[2].ToString().Trim() == "" || dc.BadFlag.Split(',').ToList().Contains(dr[2].ToString().Trim()))
                                        {
                                            y2Values.Add(Double.NaN);
                                            pointSizes.Add(0);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                y2Values.Add(Double.Parse(dr[2].ToString().Trim()));
                                            }
                                            catch
                                            {
                                                y2Values.Add(Double.NaN);
                                            }
                                            try
                                            {
                                                // The size is the same cell cast to int, truncated
                                                // toward zero: 3.7 gives 3.
                                                pointSizes.Add((int)Double.Parse(dr[2].ToString().Trim()));
                                            }
                                            catch
                                            {
                                                pointSizes.Add(0);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            pointColors.Add(dr[3].ToString().Trim());
                                        }
                                        catch
                                        {
                                            pointColors.Add("");
                                        }
                                    }
                                    if (i == 3) dt.Rows.Remove(dr);
                                }
                            }
                            // Month and year steps clamp to shorter months and stay clamped:
                            // starting on the 31st gives the 28th or 29th of February, then the
                            // same day in March.
                            switch (date)
                            {
                                case "year":
                                    st = st.AddYears(number);
                                    break;
                                case "month":
                                    st = st.AddMonths(number);
                                    break;
                                case "day":
                                    st = st.AddDays(number);
                                    break;
                                case "hour":
                                    st = st.AddHours(number);
                                    break;
                                case "minute":
                                    st = st.AddMinutes(number);
                                    break;
                                default:
                                    break;
                            }
                        }
                        // Marks the grid path as done, so the row path below is skipped.
                        verify = true;
                    }
                }
            }
            if (!verify)   //不验证时间间隔参数的有效性
            {
                times = new List<string>();
                y1Values = new List<double>();
                y2Values = new List<double>();
                pointSizes = new List<int>();
                pointColors = new List<string>();

                List<string> badFlag = dc.BadFlag.Split(',').ToList();

                // Rows are taken in table order. A blank or bad-flagged time skips the whole row,
                // and a blank or bad-flagged value becomes NaN, but a non-numeric value in column
                // 1 or 2 ends the whole call with false.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i][0].ToString().Trim() == "" || IsContainBadValue(badFlag, dt.Rows[i][0].ToString().Trim()))
                    {
                        continue;
                    }
                    // Times pass through StringOperate.ToDateTime and back to text, the same
                    // ToString() form the grid path uses; a null parse result gives an empty
                    // label.
                    times.Add(StringOperate.ToDateTime(dt.Rows[i][0].ToString()).ToString());

                    if (dt.Rows[i][1].ToString().Trim() == "" || IsContainBadValue(badFlag, dt.Rows[i][1].ToString().Trim()))
                    {
                        y1Values.Add(Double.NaN);
                    }
                    else
                    {
                        try
                        {
                            y1Values.Add(Double.Parse(dt.Rows[i][1].ToString().Trim()));
                        }
                        catch
                        {
                            return false;
                        }
                    }

                    // y2Values and pointSizes only grow when there is a third column, and
                    // pointColors only with a fourth, so a two-column table leaves them empty.
                    if (dt.Columns.Count > 2)
                    {
                        if (dt.Rows[i][2].ToString().Trim() == "" || IsContainBadValue(badFlag, dt.Rows[i][2].ToString().Trim()))
                        {
                            y2Values.Add(Double.NaN);
                            pointSizes.Add(0);
                        }
                        else
                        {
                            try
                            {
                                y2Values.Add(Double.Parse(dt.Rows[i][2].ToString().Trim()));
                            }
                            catch
                            {
                                return false;
                            }
                            try
                            {
                                pointSizes.Add((int)Double.Parse(dt.Rows[i][2].ToString().Trim()));
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }

                    if (dt.Columns.Count > 3)
                    {
                        if (dt.Rows[i][3].ToString().Trim() == "" || IsContainBadValue(badFlag, dt.Rows[i][3].ToString().Trim()))
                        {
                            pointColors.Add("");
                        }
                        else
                        {
                            try
                            {
                                pointColors.Add(dt.Rows[i][3].ToString().Trim());
                            }
                            catch
                            {
                                return false;
                            }
                        }
                    }

                }
            }
            // Up to three columns draw a two-value series. Four or more draw points with int
            // sizes and colours from pointSizes and pointColors.
            if (dt.Columns.Count <= 3)
            {
                try
                {
                    // Exceptions from the chart are caught and reported as false.
                    ct.SetData(dc.SeriesName.Trim(), times, y1Values, y2Values, (List<Color>)null, (List<string>)null);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    ct.SetPoinsData(dc.SeriesName.Trim(), times, y1Values, pointSizes, pointColors, null);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Matches numerically: true if badValue and a list entry both parse to the same double.
        /// Entries that fail to parse are skipped, so a non-numeric badValue never matches.
        /// Example: with entries "-999" and "N/A", "-999.0" matches and "N/A" does not.
        /// </summary>
        private static bool IsContainBadValue(List<string> list, string badValue)
        {
            bool contains = false;
            for (int i = 0; i < list.Count(); i++)
            {
                try
                {
                    if (Double.Parse(badValue) == Double.Parse(list[i]))
                    {
                        contains = true;
                        break;
                    }
                }
                catch
                {
                    continue;
                }
            }
            return contains;
        }

        /// <summary>
        /// Same day-divisor search as HCM, and it also yields a minor step. If the major step is
        /// above 4, the minor step is major divided by its largest divisor between max and min, or
        /// -1 if there is none. A major step of 1 gives -1 and any other gives 1. As in HCM,
        /// a span under one day gives a major step of 1; unlike HCM, max is not checked against min.
        /// </summary>
        public static void HCM1(ref DateTime s, DateTime e, ref double major, ref double minor, double max = 7, double min = 2)
        {
            bool ex = false;
            int days = 0;
            do
            {
                // Only s is passed by ref, so a widened start reaches the caller while e stays
                // fixed; the incoming values of major and minor are never read.
                TimeSpan ts = e - s;
                double dayInts = ts.TotalDays;
                if (dayInts > max)
                {
                    for (int i = (int)max; i >= (int)min; i--)
                    {
                        if (((int)dayInts % i) == 0)
                        {
                            ex = true;
                            days = i;
                            break;
                        }
                    }
                    if (!ex)
                    {
                        s = s.AddDays(-1);
                    }
                }
                else
                {
                    ex = true;
                    days = (int)dayInts;
                }
            } while (!ex);

            TimeSpan ss = e - s;
            // major is computed from the possibly widened span, in the same way HCM's return value
            // is.
            major = days == 0 ? 1 : (int)ss.TotalDays / days;
            ex = false;
            // Example with 7 and 2: a 56-day span is divisible by 7, so major is 8. Searching 7
            // down to 2 finds 4 as the largest divisor of 8, so minor becomes 2. A major of 5
            // finds 5 and gives minor 1.
            if (major > 4)
            {
                for (int i = (int)max; i >= (int)min; i--)
                {
                    if (((int)major % i) == 0)
                    {
                        ex = true;
                        days = i;
                        break;
                    }
                }
                if (ex)
                {
                    minor = (int)major / days;
                }
                else
                {
                    minor = -1;
                }
            }
            else if (major == 1)
            {
                minor = -1;
            }
            else
            {
                minor = 1;
            }
        }
        #endregion
    }
}
