/*
 * Wraps an XML-RPC client, exposing static methods that fetch analysis data from a remote server
 * and reshape the replies. The static constructor reads the server address from the application's
 * config file and builds a single shared client. Every public method then calls that client. Some
 * return the server's array unchanged; others split a delimited string or cut a flat array into
 * groups at "###" marker entries. The two image methods also download files into a local folder,
 * skip files already there, and return local paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Data;
using System.Xml.Linq;
using System.Diagnostics;

namespace Remote
{
    /// <summary>
    /// Stateless apart from the shared rpcClient, so every method can be called in any order once
    /// the static constructor has run.
    /// </summary>
    class RemoteData
    {
        /// <summary>
        /// Shared by all methods. It is created once in the static constructor and is never
        /// replaced afterwards.
        /// </summary>
        private static XMLRPC.ServerXmlRpc rpcClient = null;
        /// <summary>
        /// Runs before the first use of any member, so the client exists before any method touches
        /// it.
        /// </summary>
        static RemoteData()
        {
            rpcClient = null;
            string ip = "";
            string port = "";
            // Any failure while loading or walking the config is swallowed. The client is then
            // still built, using whatever ip and port were found before the exception, or empty
            // strings.
            try
            {
                // The started program's own "<exe>.config" (under Mono the process is mono itself).
                XDocument doc = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
                // Takes every "add" element under configuration/appSettings. A missing
                // configuration or appSettings element throws here and lands in the catch.
                var rowList = from fileList in doc.Element("configuration").Element("appSettings").Elements("add")
                              select fileList;
                foreach (var temp in rowList)
                {
                    // Keys are compared exactly and case-sensitively. If a key appears twice, the
                    // later value wins because the loop simply overwrites ip or port.
                    if (temp.Attribute("key").Value.ToString().Equals("serverip"))
                    {
                        ip = temp.Attribute("value").Value.ToString();
                    }
                    if (temp.Attribute("key").Value.ToString().Equals("serverport"))
                    {
                        port = temp.Attribute("value").Value.ToString();
                    }
                }
            }
            catch(Exception)
            {

            }
            // Built outside the try, so it exists even when the config could not be read.
            rpcClient = new XMLRPC.ServerXmlRpc(ip, port);
        }
        /// <summary>
        /// 获得当前时刻的数据
        /// </summary>
        /// <returns></returns>
        public static string[] GetParentDT()
        {
            // Stays null when the server returns null or an empty string, so callers must check
            // for null rather than an empty array.
            string[] strRet = null;
            string str = rpcClient.GetAnalyseList();
            if (!string.IsNullOrEmpty(str))
            {
                // Splits on the three-character marker "###", not on single characters. Empty
                // pieces are kept, so "a######b" gives three entries: "a", "", and "b".
                strRet = str.Split(new string[] { "###" }, StringSplitOptions.None);
            }
            return strRet;   
        }
        public static string[] GetProton()
        {
            string[] strRet = null;
            // Same shape as GetParentDT but uses ';' as the separator. An empty reply gives null.
            string str = rpcClient.GetProtonData();
            if (!string.IsNullOrEmpty(str))
            {
                strRet = str.Split(';');
            }
            return strRet;
        }

        /// <summary>
        /// 获得指定范围内的Kp数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static string[] GetKp(string start, string end)
        {
            string[] strRet = null;
            // The start and end strings are passed to the server as they are, with no parsing or
            // checks on this side.
            string str = rpcClient.GetKpData(start, end);
            if (!string.IsNullOrEmpty(str))
            {
                strRet = str.Split(';');
            }
            return strRet;
        }

        /// <summary>
        /// S,I,D类事件数据
        /// </summary>
        /// <returns></returns>
        public static string[] GetNmbrData(string start, string end, string flag, string nmbr, string lo)
        {
            string[] strRet = null;
            // Pass-through. Whatever array the server returns, including null, goes straight to
            // the caller.
            strRet = rpcClient.GetNmbrData(start, end, flag, nmbr, lo);
            return strRet;
        }

        /// <summary>
        /// 月，年 预报类事件数据
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="flag"></param>
        /// <param name="nmbr"></param>
        /// <param name="lo"></param>
        /// <returns></returns>
        public static string[] GetNmbrDataForecast(string start, string end, string flag, string nmbr, string lo)
        {
            string[] strRet = null;
            strRet = rpcClient.GetNmbrDataForecast(start, end, flag, nmbr, lo);
            return strRet;
        }

        /// <summary>
        /// 获得活动区相关数据
        /// </summary>
        /// <returns></returns>
        public static string[] GetNmbr(string start, string end)
        {
            string[] strRet = null;
            strRet = rpcClient.GetNmbr(start, end);
            return strRet;
        }

        /// <summary>
        /// 地磁分析列表中---克林
        /// </summary>
        /// <param name="date"></param>
        /// <param name="strPeriod"></param>
        /// <returns></returns>
        public static string[] GetKlind(string date, string strPeriod)
        {
            string[] strRet = null;
            strRet = rpcClient.GetKlind(date, strPeriod);
            return strRet;
        }
        /// <summary>
        /// 事件分析---高能电子事件
        /// </summary>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public static string[] GetHighElectronEvent(string startdate, string enddate, string order)
        {
            string[] strRet = null;
            strRet = rpcClient.GetHighElectronEvent(startdate, enddate, order);
            return strRet;
        }

        /// <summary>
        /// 地磁分析列表中---月度Kp和Ap指数
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static string[] GetKlindDataAp(string start, string end, string flag)
        {
            string[] strRet = null;
            strRet = rpcClient.GetKlindDataAp(start, end, flag);
            return strRet;
        }
        /// <summary>
        /// 事件分析---太阳活动周预报事件数据
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        public static string[] GetMonthlySolarCycleDataEvent(string flag)
        {
            string[] strRet = null;
            strRet = rpcClient.GetMonthlySolarCycleDataEvent(flag);
            return strRet;
        }
        /// <summary>
        /// 在线事件显示
        /// </summary>
        /// <param name="strStar"></param>
        /// <param name="strEnd"></param>
        /// <returns></returns>
        public static string[] GetImageDataToPch(string strStar, string strEnd)
        {
            string[] strRet = null;
            strRet = rpcClient.GetImageDataToPch(strStar, strEnd);
            return strRet;
        }
        /// <summary>
        /// Pch事件Page页展示图片
        /// </summary>
        /// <param name="strStar"></param>
        /// <param name="strEnd"></param>
        /// <param name="strFalg"></param>
        /// <returns></returns>
        public static string[] GetChartDataToPchPage(string strStar, string strEnd, string strFalg)
        {
            string[] strRet = null;
            strRet = rpcClient.GetChartDataToPchPage(strStar, strEnd, strFalg);
            return strRet;
        }
        /// <summary>
        /// 活动区及事件分析查询条件
        /// </summary>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        /// <param name="slect"></param>
        /// <returns></returns>
        public static string[] GetSolarAndGeomagneticDataEvent(string startdate, string enddate, string slect)
        {
            string[] strRet = null;
            strRet = rpcClient.GetSolarAndGeomagneticDataEvent(startdate, enddate, slect);
            return strRet;
        }

        /// <summary>
        /// 太阳图像查询条件
        /// </summary>
        /// <returns></returns>
        public static string[] GetSunConfig()
        {
            string[] strRet = null;
            string str = rpcClient.GetAnalyseSunConfig();
            if (!string.IsNullOrEmpty(str))
            {
                // Returns null for an empty reply. Otherwise returns one entry per ';'-separated
                // item, with empty items kept.
                strRet = str.Split(';');
            }
            return strRet;
        }

        #region 太阳图像分析

        /// <summary>
        /// Returns true only when filePath, after full resolution, lies under folderPath. Example:
        /// folder "C:/data/5" with file "C:/data/5/../x.png" resolves to "C:\data\x.png", which
        /// does not start with "C:\data\5\", so the result is false.
        /// </summary>
        private static bool IsInsideFolder(string folderPath, string filePath)
        {
            try
            {
                // A separator is appended after trimming, so "C:/data/5" does not count as
                // containing "C:/data/50/a.png". The comparison ignores case.
                string baseFull = System.IO.Path.GetFullPath(folderPath).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
                string full = System.IO.Path.GetFullPath(filePath);
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // Paths that GetFullPath cannot resolve, such as those with invalid characters,
                // are treated as outside the folder.
                return false;
            }
        }

        /// <summary>
        /// 获取太阳观测数据
        /// </summary>
        /// <returns></returns>
        public static string[] GetSunImages(string id, string start, string end, string filePath)
        {

            string[] paths = null;
            // Backslashes become forward slashes. filePath should end with a separator because id
            // is appended to it directly.
            filePath = filePath.Replace("\\", "/");
            bool flag = true;
            ///获得 MAC 地址
            List<string> MacList = NetAnalysis.Common.MacManage.GetMacByWMI();
            // Used as the identifier when no MAC address is available: a fresh GUID in "N" form,
            // 32 hex digits with no dashes. Otherwise the first address from the list replaces it.
            Guid guid = System.Guid.NewGuid();
            string mac = guid.ToString("N");
            if (MacList != null && MacList.Count > 0)
            {
                mac = MacList[0];
            }
            MacList.Clear();
            string strNowTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Each returned entry is expected as "time;domain;fileName" with at least three
            // ';'-separated fields. Fewer fields throws IndexOutOfRangeException when the parts
            // are read.
            string[] persons = rpcClient.GetAnalyseSunData(id, start, end, mac, "");

            System.Net.WebClient client = null;



            // One slot per server entry. A slot stays null when its file name resolves outside the
            // folder or its download fails, so the result can mix paths and nulls.
            paths = new string[persons.Length];
            for (int i = 0; i < persons.Length; i++)
            {
                string[] person = null;

                person = persons[i].Split(';');

                //获得日期
                string spsTime = person[0];

                //获得域名
                string fdmain = person[1];

                //获得文件名
                string fileName = person[2];

                //获得文件夹路径
                string FolderPath = filePath + id;

                // Created on first use and reused across calls. The folder acts as a cache keyed
                // by id.
                if (!System.IO.Directory.Exists(FolderPath))
                {
                    System.IO.Directory.CreateDirectory(FolderPath);
                }
                //加载路径
                string loadPath = FolderPath + "\\" + fileName.ToString();
                // The path is built with a backslash and then normalised to forward slashes,
                // matching filePath.
                loadPath = loadPath.Replace("\\", "/");
                // Rejects file names that would resolve outside FolderPath, for example ones
                // containing "..". Nothing is downloaded or returned for them.
                if (!IsInsideFolder(FolderPath, loadPath))
                {
                    flag = false;
                }
                else if (!System.IO.File.Exists(loadPath))
                {
                    //网络路径
                    string netPath = fdmain + fileName;
                    // The URL is plain concatenation, so the domain field must already end with a
                    // '/' for fileName to form a valid path.
                    netPath = netPath.Replace("\\", "/");
                    //下图片到本地
                    try
                    {
                        // A new WebClient is used for each download and disposed in finally. A
                        // file that already exists locally is never downloaded again.
                        client = new System.Net.WebClient();

                        client.DownloadFile(netPath, loadPath);
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                    }
                    finally
                    {
                        if (client != null) client.Dispose();
                    }

                }

                // flag records the outcome of the current entry only. It is reset to true after a
                // failure so the next entry starts clean.
                if (flag)
                {
                    paths[i] = loadPath;
                }
                else
                {
                    flag = true;
                }
            }
            return paths;
        }


        /// <summary>
        /// 获取太阳分析数据
        /// </summary>
        /// <returns></returns>
        public static string[,] GetImages(string id, string start, string end, string filePath, string countcw, bool flag1)
        {

            string[,] paths = null;
            filePath = filePath.Replace("\\", "/");
            bool flag = true;
            ///获得 MAC 地址
            List<string> MacList = NetAnalysis.Common.MacManage.GetMacByWMI();
            Guid guid = System.Guid.NewGuid();
            string mac = guid.ToString("N");
            if (MacList != null && MacList.Count > 0)
            {
                mac = MacList[0];
            }
            MacList.Clear();
            string[] persons = null;
            string strNowTime = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The identifier sent to the server combines the MAC or GUID, the id, countcw and the
            // current second. flag1 chooses between the two GetAnalyseImg overloads, one of which
            // takes an extra false argument.
            if (!flag1)
            {
                persons = rpcClient.GetAnalyseImg(id, start, end, mac + id + countcw + strNowTime, false);
            }
            else
            {
                persons = rpcClient.GetAnalyseImg(id, start, end, mac + id + countcw + strNowTime);
            }
            System.Net.WebClient client = null;

            // Column 0 holds the local path and column 1 holds the formatted time. Rows for
            // rejected or failed files stay null in both columns.
            paths = new string[persons.Length, 2];
            for (int i = 0; i < persons.Length; i++)
            {
                string[] person = null;

                person = persons[i].Split(';');

                //获得日期
                string spsTime = person[0];
                //获得域名
                string fdmain = person[1];
                //获得文件名
                string fileName = person[2];

                // Reformats a compact time such as "20200101123000" into "2020/01/01/123000". The
                // first eight characters become year, month and day, and the rest is kept whole. A
                // value shorter than eight characters throws.
                spsTime = spsTime.Substring(0, 4).ToString() + "/" + spsTime.Substring(4, 2).ToString() + "/" + spsTime.Substring(6, 2).ToString() + "/" + spsTime.Substring(8).ToString();
                //获得文件夹路径
                string FolderPath = filePath + id;

                if (!System.IO.Directory.Exists(FolderPath))
                {
                    System.IO.Directory.CreateDirectory(FolderPath);
                }
                //加载路径
                string loadPath = FolderPath + "\\" + fileName.ToString();
                loadPath = loadPath.Replace("\\", "/");
                // Same folder check and cache-then-download flow as in GetSunImages.
                if (!IsInsideFolder(FolderPath, loadPath))
                {
                    flag = false;
                }
                else if (!System.IO.File.Exists(loadPath))
                {
                    //网络路径
                    string netPath = fdmain + fileName;
                    netPath = netPath.Replace("\\", "/");
                    //下图片到本地
                    try
                    {
                        client = new System.Net.WebClient();

                        client.DownloadFile(netPath, loadPath);
                    }
                    catch (Exception ex)
                    {
                        flag = false;
                    }
                    finally
                    {
                        if (client != null) client.Dispose();
                    }

                }

                if (flag)
                {
                    paths[i, 0] = loadPath;
                    paths[i, 1] = spsTime;
                }
                else
                {
                    flag = true;
                }
            }
            // Only true when the server returned no entries at all. The caller then gets a single
            // row whose path points to nodata.png in the current directory and whose time is null.
            if (paths.GetLength(0) == 0)
            {
                paths = new string[1, 2];
                paths[0, 0] = System.Environment.CurrentDirectory + @"\nodata.png";
            }
            return paths;
        }


        #endregion


        /// <summary>
        /// 波形分析
        /// </summary>
        /// <param name="id"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        public static string[] GetSeriesData(string id, string startTime, string endTime, int i)
        {
            string[] strValues = null;
            // The server returns a flat array in which entries equal to "###" separate consecutive
            // series.
            string[] tempValues = rpcClient.GetAnalyseData(id, startTime, endTime);
            int index = 0;
            List<string> tempValue = new System.Collections.Generic.List<string>();
            // Collects entries until a "###" marker. Each completed group gets an index starting
            // at 0, and only the group whose index equals i is copied out.
            for (int j = 0; j < tempValues.Length; j++)
            {
                if (!tempValues[j].Equals("###"))
                {
                    tempValue.Add(tempValues[j]);
                }
                else
                {
                    // Example: ["a","b","###","c","###"] with i=1 returns ["c"]. If several
                    // markers share the same index the last copy wins, but indices only rise, so
                    // at most one group matches.
                    if (index == i)
                    {
                        strValues = new string[tempValue.Count()];
                        for (int k = 0; k < tempValue.Count(); k++)
                        {
                            strValues[k] = tempValue[k];
                        }
                    }
                    tempValue.Clear();
                    index++;
                }
            }
            // With no marker at all, the whole array is one series and is returned whatever i is.
            // When markers exist, entries after the last marker are discarded, and i with no
            // completed group gives null.
            if (index == 0)
            {
                strValues = new string[tempValue.Count()];
                for (int k = 0; k < tempValue.Count(); k++)
                {
                    strValues[k] = tempValue[k];
                }
            }
            return strValues;
        }

        /// <summary>
        /// 获取所有数据名称
        /// </summary>
        /// <param name="path">路径</param>
        /// <returns>数据</returns>
        public static string[] GetAllSeriesInfo(string path)
        {
            string[] result = null;

            System.IO.FileStream fs = null;
            try
            {
                // Opens an existing file for reading. A missing file or any read error lands in
                // the empty catch, and the method returns null.
                fs = System.IO.File.Open(path, System.IO.FileMode.Open);
                if (null != fs)
                {
                    byte[] buffer = new byte[fs.Length];
                    fs.Read(buffer, 0, (int)fs.Length);

                    // Decodes with the platform default encoding, so the file must have been
                    // written in that code page for names to read correctly.
                    string str = System.Text.Encoding.Default.GetString(buffer);

                    // One entry per CRLF-terminated line, with blank lines dropped. Lines
                    // separated only by '\n' stay joined.
                    result = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                }
            }
            catch
            {
            }
            finally
            {
                // The stream is closed on both success and failure.
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }

            return result;
        }

        public static List<NetAnalysis.Common.SeriesDataArray> GetSeriesData(string startTime,
            string endTime, string code, string badValue)
        {
            List<NetAnalysis.Common.SeriesDataArray> seriesData = new System.Collections.Generic.List<NetAnalysis.Common.SeriesDataArray>();
            // code is a ';'-separated list of series codes. The server is expected to return one
            // group per code, with "###" between groups.
            string[] tempValues = rpcClient.GetData(startTime,
                 endTime, code);
            string p = badValue;

            // badValues and codes are paired by position with the groups. Both lists need at least
            // as many entries as there are groups, or the index lookups below throw.
            string[] badValues = p.Split(new string[] { ";" }, StringSplitOptions.None);

            string r = code;

            string[] codes = r.Split(new string[] { ";" }, StringSplitOptions.None);

            int index = 0;
            List<string> tempValue = new System.Collections.Generic.List<string>();
            for (int j = 0; j < tempValues.Length; j++)
            {
                if (!tempValues[j].Equals("###"))
                {
                    tempValue.Add(tempValues[j]);
                }
                else
                {
                    string[] str = new string[tempValue.Count()];

                    for (int k = 0; k < tempValue.Count(); k++)
                    {
                        str[k] = tempValue[k];
                    }
                    // Each completed group becomes one SeriesDataArray, tagged with the code and
                    // bad value at the same position.
                    seriesData.Add(new NetAnalysis.Common.SeriesDataArray(codes[index], str,
                        ';', ',', badValues[index], '#', false));

                    tempValue.Clear();
                    index++;
                }
            }
            string[] strs = new string[tempValue.Count()];

            for (int k = 0; k < tempValue.Count(); k++)
            {
                strs[k] = tempValue[k];
            }
            // Entries after the last marker always form one more series, even when empty. Example:
            // code "A;B" with reply ["1","###","2"] gives A holding ["1"] and B holding ["2"].
            seriesData.Add(new NetAnalysis.Common.SeriesDataArray(codes[index],
                strs, ';', ',', badValues[index], '#', false));
            tempValue.Clear();
            return seriesData;
        }



        /// <summary>
        /// 获得数据名称
        /// </summary>
        /// <returns></returns>
        public static string[] GetAllSeriesInfo()
        {
            string[] strRet = null;
            // Returns null for an empty reply; otherwise returns the ';'-separated index names.
            string str = rpcClient.GetIndexList();
            if (!string.IsNullOrEmpty(str))
            {
                strRet = str.Split(';');
            }
            return strRet;
        }

        public static DataTable getTableNameList()
        {
            DataTable dt = new System.Data.DataTable();
            dt.Columns.Add(new System.Data.DataColumn("father"));
            dt.Columns.Add(new System.Data.DataColumn("child"));
            dt.Columns.Add(new System.Data.DataColumn("tableName"));
            dt.Columns.Add(new System.Data.DataColumn("fieldName"));
            dt.Columns.Add(new System.Data.DataColumn("timeName"));
            dt.Columns.Add(new System.Data.DataColumn("timeFormate"));
            // Each entry is a comma-separated record with at least seven fields. A shorter record
            // throws when a missing field is read.
            string[] tableNames = rpcClient.getTableNameList();
            for(int i=0;i<tableNames.Length;i++){
                string temp = tableNames[i].ToString();
                string[] tempStr = temp.Split(',');
                DataRow row = dt.NewRow();
                row["father"] = tempStr[0];
                row["child"] = tempStr[1];
                // Field index 2 is skipped. Only fields 0, 1 and 3 to 6 are copied into the
                // table's six columns.
                row["tableName"] = tempStr[3];
                row["fieldName"] = tempStr[4];
                row["timeName"] = tempStr[5];
                row["timeFormate"] = tempStr[6];
                dt.Rows.Add(row);
            }
            return dt;
        }

        public static string[] getTableColumnNames(string tableName)
        {
            string names = rpcClient.getTableColumnNames(tableName);
            // Expects a comma-separated string from the server. Empty items are kept, so "a,,b"
            // gives three names.
            return  names.Split(',');

        }

        public static string[] getDataFromDatabase(string tableName, string fieldName, string timeName, string timeFormate, string startDate, string endDate)
        {
            // Pass-through. The six strings go to the server unchanged and its array is returned
            // as is.
            return rpcClient.getDataFromDatabase(tableName, fieldName, timeName, timeFormate, startDate, endDate);
        }
    }
}
