// Part of the data/file server stand-in (stands in for the XML-RPC data server of 005's
// Remote.RemoteData): each method RemoteData calls, answered from the project's database in the
// reply format its callers parse. Empty fields are sent as "None"; times are compact (yyyyMMdd...).
// A time range [start, end] compares a column with each bound cut or padded to the bound's length,
// so "201203" .. "20120308" takes whole days and whole months alike; getData's end is the moment it
// names (yyyyMMdd: that day's 00:00) and is left out, as its caller adds a day to cover the end day.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace XmlRpcServer
{
    internal class Methods
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        // ap equivalent of each Kp third (0o, 0+, 1-, 1o ... 9o).
        private static readonly int[] ApOfKp = { 0, 2, 3, 4, 5, 6, 7, 9, 12, 15, 18, 22, 27, 32, 39, 48, 56, 67, 80, 94, 111, 132, 154, 179, 207, 236, 300, 400 };

        private readonly string conn;
        private readonly string fileUrl;
        private readonly Dictionary<string, Func<object[], object>> methods;

        public Methods(string conn, string fileUrl)
        {
            this.conn = conn;
            this.fileUrl = fileUrl;
            methods = new Dictionary<string, Func<object[], object>>
            {
                { "echo", a => Arg(a, 0) },
                { "getIndexList", a => GetIndexList() },
                { "getData", a => GetData(Arg(a, 0), Arg(a, 1), Arg(a, 2)) },
                { "getProtonData", a => GetProtonData() },
                { "getKpData", a => GetKpData(Arg(a, 0), Arg(a, 1)) },
                { "getKlind", a => GetKlind(Arg(a, 0), Arg(a, 1)) },
                { "getKlindDataAp", a => GetKlindDataAp(Arg(a, 0), Arg(a, 1), Arg(a, 2)) },
                { "getHighElectronEvent", a => GetHighElectronEvent(Arg(a, 0), Arg(a, 1), Arg(a, 2)) },
                { "getSolarAndGeomagneticData", a => GetSolarAndGeomagneticData(Arg(a, 0), Arg(a, 1)) },
                { "getMonthlySolarCycleData", a => GetMonthlySolarCycleData(Arg(a, 0)) },
                { "getImageDataToPch", a => GetImageDataToPch(Arg(a, 0), Arg(a, 1)) },
                { "getChartDataToPchPage", a => GetChartDataToPchPage(Arg(a, 0), Arg(a, 1), Arg(a, 2)) },
                { "getAnalyseSunConfig", a => GetAnalyseSunConfig() },
                { "getAnalyseSunData", a => GetAnalyseSunData(Arg(a, 0), Arg(a, 1), Arg(a, 2), Arg(a, 4)) },
                { "getAnalyseImg", a => GetAnalyseImg(Arg(a, 0), Arg(a, 1), Arg(a, 2)) },
                { "getAnalyseData", a => GetAnalyseData(Arg(a, 0), Arg(a, 1), Arg(a, 2)) },
                { "getAnalyseList", a => GetAnalyseList() },
            };
        }

        public object Invoke(string name, object[] args)
        {
            if (!methods.TryGetValue(name, out Func<object[], object> method))
                throw new MissingMethodException("unknown method " + name);
            return method(args);
        }

        private static string Arg(object[] args, int i)
        {
            if (i >= args.Length) throw new ArgumentException("too few parameters");
            return Convert.ToString(args[i], Inv);
        }

        #region database
        private DataTable Query(string sql, params object[] nameValues)
        {
            using (var c = new MySqlConnection(conn))
            using (var cmd = new MySqlCommand(sql, c))
            {
                for (int i = 0; i < nameValues.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1]);
                c.Open();
                var table = new DataTable();
                using (MySqlDataReader r = cmd.ExecuteReader()) table.Load(r);
                return table;
            }
        }

        private static string Range(string column) =>
            "RPAD(" + column + ", @ls, '0') >= @s AND RPAD(" + column + ", @le, '0') <= @e";

        private static object[] RangeArgs(string start, string end, params object[] more) =>
            new object[] { "@s", start, "@ls", start.Length, "@e", end, "@le", end.Length }.Concat(more).ToArray();

        private static string Text(object v)
        {
            if (v == null || v is DBNull) return "None";
            if (v is double d) return d.ToString("R", Inv);
            return Convert.ToString(v, Inv);
        }

        /// <summary>The configured SQL as ChartData writes it: ˇ for a quote, °INDEX° for the table
        /// t_table_index names.</summary>
        private string ResolveSql(string sql)
        {
            string[] parts = sql.Replace("ˇ", "'").Split('°');
            for (int i = 1; i < parts.Length; i += 2)
            {
                DataTable t = Query("SELECT table_name FROM t_table_index WHERE index_name = @n", "@n", parts[i].Replace(" ", "").ToUpperInvariant());
                if (t.Rows.Count == 0) throw new ArgumentException("index " + parts[i] + " is not in t_table_index");
                parts[i] = t.Rows[0][0].ToString();
            }
            return string.Join(" ", parts);
        }

        private static bool HasWhere(string sql) => Regex.IsMatch(sql, @"\bwhere\b", RegexOptions.IgnoreCase);
        #endregion

        #region data tree
        /// <summary>"id,pid,name,datacode,badvalue,type,timeformat,dateoff,querycondition,tip" per
        /// catalogue row, rows joined by ';' (DataViewClient.MainForm.GetSeriesTreeDatas).</summary>
        private string GetIndexList()
        {
            DataTable t = Query("SELECT id, pid, name, datacode, badvalue, type, timeformat, dateoff, querycondition, tip FROM net_t_remote_index ORDER BY id");
            return string.Join(";", t.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(Text))));
        }

        /// <summary>For each ';'-separated data code, its "time,value" items from start up to (not
        /// including) end; a "###" item between two codes' blocks (RemoteData.GetSeriesData).</summary>
        private string[] GetData(string start, string end, string codes)
        {
            var items = new List<string>();
            string[] list = codes.Split(';');
            for (int k = 0; k < list.Length; k++)
            {
                if (k > 0) items.Add("###");
                DataTable c = Query("SELECT i.timefield, i.valuefield, x.table_name FROM net_t_remote_index i JOIN t_table_index x ON x.index_name = i.index_name WHERE i.datacode = @c AND i.type = 'value'", "@c", list[k]);
                if (c.Rows.Count == 0) continue;
                string tf = c.Rows[0][0].ToString(), vf = c.Rows[0][1].ToString();
                DataTable t = Query("SELECT " + tf + ", " + vf + " FROM " + c.Rows[0][2] + " WHERE RPAD(" + tf + ", @ls, '0') >= @s AND " + tf + " < RPAD(@e, LENGTH(" + tf + "), '0') AND " + vf + " IS NOT NULL ORDER BY " + tf, RangeArgs(start, end));
                items.AddRange(t.Rows.Cast<DataRow>().Select(r => Text(r[0]) + "," + Text(r[1])));
            }
            return items.ToArray();
        }
        #endregion

        #region events and indices
        /// <summary>The SWPC proton event list, "start,max,flare max,flare class,flux,CME,location,region"
        /// per event, events joined by ';' (SolarProtonEvents_Popup).</summary>
        private string GetProtonData()
        {
            DataTable t = Query("SELECT starttime_pro, maxtime_pro, maxtime_xray, xray, proton, associated_cme, location, region FROM t_swpc_spe_event_list ORDER BY starttime_pro");
            return string.Join(";", t.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(Text))));
        }

        /// <summary>The eight 3-hour Kp values (GFZ, t_kp_3h) of each day in the range.</summary>
        private SortedDictionary<string, double?[]> KpDays(string start, string end)
        {
            var days = new SortedDictionary<string, double?[]>(StringComparer.Ordinal);
            foreach (DataRow r in Query("SELECT tm, kp FROM t_kp_3h WHERE " + Range("tm") + " ORDER BY tm", RangeArgs(start, end)).Rows)
            {
                string tm = r[0].ToString();
                if (!days.TryGetValue(tm.Substring(0, 8), out double?[] kp)) days[tm.Substring(0, 8)] = kp = new double?[8];
                if (!(r[1] is DBNull)) kp[int.Parse(tm.Substring(8, 2)) / 3] = Convert.ToDouble(r[1], Inv);
            }
            return days;
        }

        /// <summary>Daily Ap: the mean of the eight 3-hour ap equivalents; null unless all eight Kp are known.</summary>
        private static int? Ap(double?[] kp) =>
            kp.All(k => k.HasValue) ? (int?)Math.Round(kp.Average(k => ApOfKp[(int)Math.Round(k.Value * 3)]), MidpointRounding.AwayFromZero) : null;

        private static string Kp(double? kp) => kp.HasValue ? kp.Value.ToString("0.0", Inv) : "None";

        /// <summary>Geomagnetic storm days (a Kp of 5 or more) in the range: "yyyy-MM-dd, 8 Kp,
        /// Kp sum, 8 colour keys (y G1, o G2, r G3 and above, null below storm level), Ap (-1 unknown)"
        /// per day, days joined by ';' (GeomagneticStormEvent_Popup).</summary>
        private string GetKpData(string start, string end)
        {
            var records = new List<string>();
            foreach (var day in KpDays(start, end).Where(d => d.Value.Any(k => k >= 5)))
            {
                double?[] kp = day.Value;
                var f = new List<string> { day.Key.Substring(0, 4) + "-" + day.Key.Substring(4, 2) + "-" + day.Key.Substring(6, 2) };
                f.AddRange(kp.Select(Kp));
                f.Add(kp.Where(k => k.HasValue).Sum(k => k.Value).ToString("0.0", Inv));
                f.AddRange(kp.Select(k => k >= 7 ? "r" : k >= 6 ? "o" : k >= 5 ? "y" : "null"));
                f.Add((Ap(kp) ?? -1).ToString(Inv));
                records.Add(string.Join(",", f));
            }
            return string.Join(";", records);
        }

        /// <summary>Julian day on which Carrington rotation c starts (Meeus, Astronomical Algorithms, ch. 29).</summary>
        private static double CarringtonStart(int c)
        {
            double m = (281.96 + 26.882476 * c) * Math.PI / 180;
            return 2398140.2270 + 27.2752316 * c + 0.1454 * Math.Sin(m) - 0.0085 * Math.Sin(2 * m) - 0.0141 * Math.Cos(2 * m);
        }

        /// <summary>The last `count` Carrington rotations started on or before `date`, oldest first,
        /// as "yyyyMMdd;number" (CoronalHoleAnalysis.getPeriodDate).</summary>
        private static string[] GetKlind(string date, string count)
        {
            var j2000 = new DateTime(2000, 1, 1, 12, 0, 0);
            double jd = (DateTime.ParseExact(date.Substring(0, 8), "yyyyMMdd", Inv).AddDays(1) - j2000).TotalDays + 2451545.0;
            int c = (int)((jd - 2398140.2270) / 27.2752316);
            while (CarringtonStart(c + 1) < jd) c++;
            while (CarringtonStart(c) >= jd) c--;
            int n = int.Parse(count, Inv);
            return Enumerable.Range(c - n + 1, n)
                .Select(r => j2000.AddDays(CarringtonStart(r) - 2451545.0).ToString("yyyyMMdd", Inv) + ";" + r).ToArray();
        }

        /// <summary>"chart": "yyyyMMdd;Ap" per day (-999 when the day lacks a Kp); "Compare":
        /// "yyyyMMddHH;Kp" per 3-hour value (CoronalHoleAnalysis.InitChartData).</summary>
        private string[] GetKlindDataAp(string start, string end, string flag)
        {
            var days = KpDays(start, end);
            if (flag.Equals("chart", StringComparison.OrdinalIgnoreCase))
                return days.Select(d => d.Key + ";" + (Ap(d.Value) ?? -999).ToString(Inv)).ToArray();
            if (flag.Equals("compare", StringComparison.OrdinalIgnoreCase))
                return days.SelectMany(d => Enumerable.Range(0, 8).Where(i => d.Value[i].HasValue)
                    .Select(i => d.Key + (i * 3).ToString("00") + ";" + Kp(d.Value[i]))).ToArray();
            throw new ArgumentException("flag must be chart or Compare");
        }

        /// <summary>Days whose >2 MeV electron fluence reaches 1E8, "yyyyMMdd;fluence", by day or,
        /// with order asc/desc, by fluence (HighEnergyElectronEvent).</summary>
        private string[] GetHighElectronEvent(string start, string end, string order)
        {
            string by = order == "asc" ? "e2_fluence ASC" : order == "desc" ? "e2_fluence DESC" : "day";
            return Query("SELECT day, e2_fluence FROM t_goes_electron_1d WHERE " + Range("day") + " AND e2_fluence >= 100000000 ORDER BY " + by, RangeArgs(start, end))
                .Rows.Cast<DataRow>().Select(r => Text(r[0]) + ";" + Convert.ToDecimal(r[1]).ToString("0", Inv)).ToArray();
        }

        /// <summary>One 43-field ';' record per day (SolarAndGeomagneticData.InitData): day, F10.7,
        /// SWPC sunspot number, C/M/X flare counts, the eight SWPC Kp each followed by its colour key
        /// (g below 4, y 4, r 5 and above, null unknown), SWPC Ap, lowest and highest ACE solar wind
        /// speed, SIDC sunspot number, the eight GFZ Kp with colour keys, GFZ Ap.</summary>
        private string[] GetSolarAndGeomagneticData(string start, string end)
        {
            var gfz = KpDays(start, end);
            var wind = Query("SELECT SUBSTR(tm, 1, 8), MIN(speed), MAX(speed) FROM t_ace_swepam_1h WHERE " + Range("tm") + " AND speed >= 0 GROUP BY SUBSTR(tm, 1, 8)", RangeArgs(start, end))
                .Rows.Cast<DataRow>().ToDictionary(r => r[0].ToString(), r => r);
            Func<double?, string> colour = k => !k.HasValue ? "null" : k < 4 ? "g" : k < 5 ? "y" : "r";
            var records = new List<string>();
            foreach (DataRow r in Query("SELECT * FROM t_solar_daily WHERE " + Range("day") + " ORDER BY day", RangeArgs(start, end)).Rows)
            {
                string day = r["day"].ToString();
                double?[] swpc = Enumerable.Range(1, 8).Select(i => r["kp_" + i] is DBNull ? null : (double?)Convert.ToDouble(r["kp_" + i], Inv)).ToArray();
                double?[] kp = gfz.TryGetValue(day, out double?[] k2) ? k2 : new double?[8];
                var f = new List<string> { day, Text(r["f107"]), Text(r["ssn_swpc"]), Text(r["flare_c"]), Text(r["flare_m"]), Text(r["flare_x"]) };
                f.AddRange(swpc.SelectMany(k => new[] { Kp(k), colour(k) }));
                f.Add(Text(r["ap_swpc"]));
                f.Add(wind.TryGetValue(day, out DataRow w) ? Convert.ToDouble(w[1], Inv).ToString("0", Inv) : "None");
                f.Add(w != null ? Convert.ToDouble(w[2], Inv).ToString("0", Inv) : "None");
                f.Add(Text(r["ssn_sidc"]));
                f.AddRange(kp.SelectMany(k => new[] { Kp(k), colour(k) }));
                int? ap = Ap(kp);
                f.Add(ap.HasValue ? ap.Value.ToString(Inv) : "None");
                records.Add(string.Join(";", f));
            }
            return records.ToArray();
        }

        /// <summary>"yyyyMM;F10.7;smoothed F10.7;sunspot number;smoothed sunspot number" per month of
        /// the series `flag` (MonthlySolarCycleData). Smoothed is the 13-month running mean (half
        /// weight at both ends); None where the 13 months are not all there.</summary>
        private string[] GetMonthlySolarCycleData(string flag)
        {
            DataTable t = Query("SELECT month, f107, ssn FROM t_solar_monthly WHERE flag = @f ORDER BY month", "@f", flag);
            var months = t.Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToList();
            Func<int, int> index = i => int.Parse(months[i].Substring(0, 4)) * 12 + int.Parse(months[i].Substring(4, 2));
            Func<int, int, string> smoothed = (i, col) =>
            {
                if (i < 6 || i + 6 >= months.Count || index(i + 6) - index(i - 6) != 12) return "None";
                var v = Enumerable.Range(i - 6, 13).Select(j => t.Rows[j][col]).ToList();
                if (v.Any(x => x is DBNull)) return "None";
                var d = v.Select(x => Convert.ToDouble(x, Inv)).ToList();
                return ((d.Sum() - (d[0] + d[12]) / 2) / 12).ToString("0.0", Inv);
            };
            return Enumerable.Range(0, months.Count)
                .Select(i => months[i] + ";" + Text(t.Rows[i][1]) + ";" + smoothed(i, 1) + ";" + Text(t.Rows[i][2]) + ";" + smoothed(i, 2)).ToArray();
        }
        #endregion

        #region coronal holes (Pch page)
        /// <summary>AIA 193 images in the range, newest first, "image URL;yyyyMMddHHmm" (PchFactor.InitImageDate).</summary>
        private string[] GetImageDataToPch(string start, string end) =>
            Query("SELECT day_hhmm, path FROM t_sdo_aia193_image WHERE " + Range("day_hhmm") + " ORDER BY day_hhmm DESC", RangeArgs(start, end))
                .Rows.Cast<DataRow>().Select(r => fileUrl + r[1] + ";" + r[0]).ToArray();

        /// <summary>"pch": "yyyyMMdd;index"; "bulkspeed": "yyyyMMddHHmm;speed" (ACE); "kp":
        /// "yyyyMMddHH;Kp" keyed one hour into its 3-hour slot, 01, 04 ... 22 (PchFactor.InitChartDate).</summary>
        private string[] GetChartDataToPchPage(string start, string end, string flag)
        {
            switch (flag.ToLowerInvariant())
            {
                case "pch":
                    return Query("SELECT day, pch FROM t_pch_index_1d WHERE " + Range("day") + " ORDER BY day", RangeArgs(start, end))
                        .Rows.Cast<DataRow>().Select(r => Text(r[0]) + ";" + Text(r[1])).ToArray();
                case "bulkspeed":
                    return Query("SELECT tm, speed FROM t_ace_swepam_1h WHERE " + Range("tm") + " AND speed >= 0 ORDER BY tm", RangeArgs(start, end))
                        .Rows.Cast<DataRow>().Select(r => Text(r[0]) + ";" + Text(r[1])).ToArray();
                case "kp":
                    return Query("SELECT tm, kp FROM t_kp_3h WHERE " + Range("tm") + " AND kp IS NOT NULL ORDER BY tm", RangeArgs(start, end))
                        .Rows.Cast<DataRow>().Select(r => DateTime.ParseExact(r[0].ToString().Substring(0, 10), "yyyyMMddHH", Inv).AddHours(1).ToString("yyyyMMddHH", Inv) + ";" + Text(r[1])).ToArray();
                default:
                    throw new ArgumentException("flag must be pch, bulkspeed or kp");
            }
        }
        #endregion

        #region image viewer and user-defined windows
        /// <summary>"id$pid$name$sql$fileserver$timefield$sql4096" per node of the solar image
        /// tree, nodes joined by ';' (ViewerForPage.CreatePicsTree).</summary>
        private string GetAnalyseSunConfig()
        {
            DataTable t = Query("SELECT id, pid, name, sqltext, fileserver, timefield, sql4096 FROM net_t_sun_image_config ORDER BY id");
            return string.Join(";", t.Rows.Cast<DataRow>().Select(r => string.Join("$", r.ItemArray.Select(Text))));
        }

        /// <summary>The images of a configured (time, path) query in the range, oldest first, as
        /// "time;URL of the folder;file name" (RemoteData.GetSunImages / GetImages).</summary>
        private string[] Images(string sql, bool? hasWhere, string timeField, string start, string end)
        {
            string full = ResolveSql(sql) + ((hasWhere ?? HasWhere(sql)) ? " AND " : " WHERE ") + Range(timeField) + " ORDER BY " + timeField;
            DataTable t = Query(full, RangeArgs(start, end));
            DataColumn pathColumn = t.Columns.Cast<DataColumn>().First(c => !c.ColumnName.Equals(timeField, StringComparison.OrdinalIgnoreCase));
            return t.Rows.Cast<DataRow>().Select(r =>
            {
                string path = r[pathColumn].ToString().Replace('\\', '/');
                int slash = path.LastIndexOf('/');
                string folder = slash < 0 ? "/" : (path.StartsWith("/") ? "" : "/") + path.Substring(0, slash + 1);
                return Text(r[timeField]) + ";" + fileUrl + folder + ";" + path.Substring(slash + 1);
            }).ToArray();
        }

        private string[] GetAnalyseSunData(string id, string start, string end, string moren)
        {
            DataTable t = Query("SELECT sqltext, timefield, sql4096 FROM net_t_sun_image_config WHERE id = @id", "@id", id);
            if (t.Rows.Count == 0) throw new ArgumentException("no solar image node " + id);
            DataRow r = t.Rows[0];
            string sql = moren == "4096" && !(r[2] is DBNull) ? r[2].ToString() : r[0] is DBNull ? null : r[0].ToString();
            return sql == null ? new string[0] : Images(sql, null, r[1].ToString(), start, end);
        }

        private DataTable ChartConfig(string id) =>
            Query("SELECT sqlcontent, timename, haswhere FROM net_t_chart_data_config WHERE chartid = @id ORDER BY seriesid", "@id", id);

        private static bool? ParseHasWhere(object v) => bool.TryParse(Convert.ToString(v, Inv), out bool b) ? (bool?)b : null;

        /// <summary>The images of a movie/multi-image window: its first NET_T_CHART_DATA_CONFIG row's
        /// query in the range (ChildWndTemplate through RemoteData.GetImages).</summary>
        private string[] GetAnalyseImg(string id, string start, string end)
        {
            DataTable t = ChartConfig(id);
            if (t.Rows.Count == 0) throw new ArgumentException("no data config for chart " + id);
            return Images(t.Rows[0][0].ToString(), ParseHasWhere(t.Rows[0][2]), t.Rows[0][1].ToString(), start, end);
        }

        /// <summary>The series of a chart window, one block of "time,value" items per
        /// NET_T_CHART_DATA_CONFIG row (by seriesid), blocks ended by a "###" item
        /// (RemoteData.GetSeriesData(id, start, end, i)).</summary>
        private string[] GetAnalyseData(string id, string start, string end)
        {
            var items = new List<string>();
            foreach (DataRow c in ChartConfig(id).Rows)
            {
                string tf = c[1].ToString();
                string sql = ResolveSql(c[0].ToString()) + ((ParseHasWhere(c[2]) ?? HasWhere(c[0].ToString())) ? " AND " : " WHERE ") + Range(tf) + " ORDER BY " + tf;
                DataTable t = Query(sql, RangeArgs(start, end));
                DataColumn value = t.Columns.Cast<DataColumn>().First(col => !col.ColumnName.Equals(tf, StringComparison.OrdinalIgnoreCase));
                items.AddRange(t.Rows.Cast<DataRow>().Select(r => Text(r[tf]) + "," + Text(r[value])));
                items.Add("###");
            }
            return items.ToArray();
        }

        /// <summary>The analysis windows: "chartid,chartname,mediatype" per NET_T_CHART_STYLE row,
        /// joined by "###" (RemoteData.GetParentDT).</summary>
        private string GetAnalyseList()
        {
            DataTable t = Query("SELECT chartid, chartname, mediatype FROM net_t_chart_style ORDER BY chartid");
            return string.Join("###", t.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(Text))));
        }
        #endregion
    }
}
