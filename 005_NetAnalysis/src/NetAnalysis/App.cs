/*
 * Holds the application-wide static state and helpers, and registers COM controls. The constructor
 * hooks unhandled exceptions and Startup; at startup a fixed logical screen and page size is
 * chosen from the monitor's aspect ratio. LoadTableIndex must run before GetTable, which turns an
 * index name into a table name and, as side effects, sets the shared connKey and _FileServer that
 * callers read next. The logging helpers append or overwrite UTF-8 text files. The regedit classes
 * call an OCX's DllRegisterServer export, usually only when a registry key is absent, and end the
 * process if registration fails.
 */
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using NetAnalysis.Common;
using Util;

namespace NetAnalysis
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        //Socket
        public static IMSocket m_tnClient;
        public static string m_strUserName;
        /// <summary>
        /// Rows of T_TABLE_INDEX filled by LoadTableIndex; while still the empty initial table,
        /// every GetTable lookup ends in the catch and returns an empty string.
        /// </summary>
        private static DataTable tableIndex = new DataTable();
        private static DataTable tableIndex_YL = new DataTable();
        public static UserInfo _UserInfo = new UserInfo();
        public static ProWindow PW = new ProWindow();
        public static string userId = "0";
        /// <summary>
        /// Overwritten by every GetTable call, reset to empty first and then set to the matched
        /// row's DB_NAME, so it must be read right after the lookup it belongs to.
        /// </summary>
        public static string connKey = "";
        /// <summary>
        /// Starts as "sepcdata" and is replaced only when a matched row has a non-blank FILESERVER,
        /// so a lookup without one keeps whatever an earlier lookup left.
        /// </summary>
        public static string _FileServer = "sepcdata";
        public static bool m_isFullScreen = false;
        /// <summary>
        /// 屏幕缩放
        /// </summary>
        public static ScreenSizeInfo sizeInfo { get; set; }
        private int nTimeOut = 50;
        public App()
        {
            // Subscribed in the constructor so the handler is in place before Startup runs.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Startup += new StartupEventHandler(App_Startup);
        }

        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Waiting.Quit is called only when Waiting.proc is set; the exception itself is
            // neither handled nor logged here.
            if (null != Common.Waiting.proc)
            {
                NetAnalysis.Common.Waiting.Quit();
            }
        }


        void App_Startup(object sender, StartupEventArgs e)
        {
            sizeInfo = new ScreenSizeInfo();
            double h = SystemParameters.PrimaryScreenHeight;
            double w = SystemParameters.PrimaryScreenWidth;
            // Only the ratio is used, not the actual pixels: 1080/1920 = 0.5625 picks 1920x900
            // with a 1859x740 page, while 1024/1280 = 0.8 picks 1280x960 with a 1220x800 page.
            if (h / w < 0.75)
            {
                sizeInfo.ScreenHeight = 900;
                sizeInfo.ScreenWidth = 1920;
                sizeInfo.PageHeight = sizeInfo.ScreenHeight - 160;
                sizeInfo.PageWidth = sizeInfo.ScreenWidth - 61;
            }
            else
            {
                sizeInfo.ScreenHeight = 960;
                sizeInfo.ScreenWidth = 1280;
                sizeInfo.PageHeight = sizeInfo.ScreenHeight - 160;
                sizeInfo.PageWidth = sizeInfo.ScreenWidth - 60;
            }

        }

        #region 读取table_index信息
        /// <summary>
        /// Loads T_TABLE_INDEX into tableIndex from the database named by the usesmdb key, and into
        /// tableIndex_YL from the one named by usesedb (the exercise tables GetTable reads with
        /// b_yl), when that key is configured.
        /// </summary>
        public static void LoadTableIndex()
        {
            string sql = "SELECT * FROM T_TABLE_INDEX T";
            // The config key name comes from the Key enum and is lower-cased by
            // GetValueFromConfig; the same SQL is reused for the second database.
            tableIndex = PlotChart.DbFactory.GetOperator(PlotChart.DbType.Oracle, GetValueFromConfig(Key.usesmdb.ToString())).ExecuteDataTable(sql, null);
            string ylConn = GetValueFromConfig(Key.usesedb.ToString());
            // Without a usesedb setting, tableIndex_YL stays empty and every GetTable call with
            // b_yl fails its lookup.
            if (!string.IsNullOrEmpty(ylConn))
            {
                tableIndex_YL = PlotChart.DbFactory.GetOperator(PlotChart.DbType.Oracle, ylConn).ExecuteDataTable(sql, null);
            }
        }
        /// <summary>
        /// Looks up the first row whose INDEX_NAME equals indexName with spaces removed and
        /// upper-cased, e.g. "sat data" matches SATDATA. When no row matches, indexing [0] throws,
        /// the catch swallows it, and the method returns "" with connKey left empty.
        /// </summary>
        public static string GetTable(string indexName, bool b_yl=false)
        {
            string re = "";
            // Cleared before the lookup so a failed lookup never leaves the previous call's
            // database name behind.
            connKey = "";
            if (b_yl)
            {
                try
                {
                    re = tableIndex_YL.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["TABLE_NAME"].ToString();
                    connKey = tableIndex_YL.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["DB_NAME"].ToString();
                    // A blank FILESERVER does not reset _FileServer; it keeps its prior value.
                    if (tableIndex_YL.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["FILESERVER"].ToString().Trim() != "")
                    {
                        _FileServer = tableIndex_YL.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["FILESERVER"].ToString().Trim();
                    }
                }
                catch
                {
                }
                return re;
            }
            else
            {
                try
                {
                    re = tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["TABLE_NAME"].ToString();
                    connKey = tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["DB_NAME"].ToString();
                    if (tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["FILESERVER"].ToString().Trim() != "")
                    {
                        _FileServer = tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["FILESERVER"].ToString().Trim();
                    }
                }
                catch
                {
                }
                return re;
            }
        }
        #endregion
        #region  读app.config中某个key的值
        /// <summary>
        /// 读本地WebservicesPath的配置XML文件，得到其value
        /// </summary>
        /// <param name="key">Key值</param>
        /// <returns>对应key的value值</returns>
        public static string GetValueFromConfig(string key)
        {
            string value = "";
            try
            {
                // Keys are normalized by removing spaces and lower-casing, so the appSettings keys
                // must be lower case. AppSettings.Get returns null for a missing key, so callers
                // can receive null rather than "".
                value = ConfigurationManager.AppSettings.Get(key.Replace(" ", "").ToLower());
            }
            catch
            {
            }
            finally
            {
                key = null;
            }
            return value;
        }
        #endregion
        #region 日志
        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="str"></param>
        public static void Log(string fileName, string str)
        {
            DateTime dt = DateTime.Now;
            // The timestamp goes after the message, followed by a "------>" marker. For example,
            // "abc" becomes "abc", a line break, the date and time, the milliseconds, then
            // "------>".
            str += "\r\n" + dt.ToString() + " " + dt.Millisecond.ToString() + "------>";
            WriteFileWithMode(fileName, str, FileMode.Append);
        }
        public static void WriteFile(string fileName, string str)
        {
            WriteFileWithMode(fileName, str, FileMode.Create);
        }
        /// <summary>
        /// 写文件的方法，根据FileMode参数决定是增加模式还是重写模式
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="str"></param>
        /// <param name="fm"></param>
        public static void WriteFileWithMode(string fileName, string str, FileMode fm)
        {
            // The stream is opened outside the try, so a failure to open the file reaches the
            // caller; Append creates a missing file, and Create truncates an existing one.
            FileStream fs = new FileStream(fileName, fm);
            try
            {
                // GetBytes emits no byte-order mark, so appended entries stay contiguous UTF-8
                // text.
                byte[] buff = new UTF8Encoding().GetBytes(str);
                fs.Write(buff, 0, buff.Length);
                fs.Flush();
            }
            catch (Exception e)
            {
                // Write errors are only printed to the console; the caller gets no signal.
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="str"></param>
        public static void Log(string str)
        {
            DateTime dt = DateTime.Now;
            str += "\r\n时间:" + dt.ToString() + " " + dt.Millisecond.ToString() + "------>";
            // The relative name resolves against the process's current working directory, not the
            // executable's folder.
            FileStream fs = new FileStream("Log.txt", FileMode.Append);
            try
            {
                byte[] buff = new UTF8Encoding().GetBytes(str);
                fs.Write(buff, 0, buff.Length);
                fs.Flush();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// 用regsvr32注册Atmosphere_SliceR_Revised.ocx
    /// </summary>
    public class regedit1
    {
        /// <summary>
        /// The export is bound by absolute path to the OCX under system32 and is resolved on the
        /// first call.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\Atmosphere_SliceR_Revised.ocx")]
        public static extern int DllRegisterServer();
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\Atmosphere_SliceR_Revised.ocx")]
        public static extern int DllUnregisterServer();
        public static void RegsvrDll()
        {
            // Registration runs only when this CLSID key is missing under HKEY_CLASSES_ROOT; the
            // opened key is not closed.
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\{8561420f-157b-4d8f-9136-0d79fc42f22a}\\");
            if (regKey == null)
            {
                int hr = DllRegisterServer();
                // Register functions return an HRESULT, so 0 (S_OK) or any other non-negative
                // value counts as success.
                if (hr < 0)
                {//注册OCX成功要返回S_OK 负数为error
                    MessageBox.Show("Error!");
                    // Ends the current process immediately after the user dismisses the message
                    // box.
                    Process.GetProcessById(Process.GetCurrentProcess().Id).Kill();                    
                }
            }
            else
            {
                return;
            }
        }
    }
    /// <summary>
    /// 用regsvr32注册Atmosphere_SliceXYZ.ocx
    /// </summary>
    public class regedit2
    {
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\Atmosphere_SliceXYZ.ocx")]
        public static extern int DllRegisterServer();
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\Atmosphere_SliceXYZ.ocx")]
        public static extern int DllUnregisterServer();
        public static void RegsvrDll()
        {
            // This check looks for a root key named after the OCX file, not for a CLSID key as the
            // other classes do.
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Atmosphere_SliceXYZ.ocx");
            if (regKey == null)
            {
                int hr = DllRegisterServer();
                if (hr < 0)
                {//注册OCX成功要返回S_OK 负数为error
                    MessageBox.Show("Error!");
                    Process.GetProcessById(Process.GetCurrentProcess().Id).Kill();                    
                }
            }
            else
            {
                return;
            }                     
        }
    }
    /// <summary>
    /// 用regsvr32注册magnetopause2.ocx
    /// </summary>
    public class regedit3
    {
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\magnetopause2.ocx")]
        public static extern int DllRegisterServer();
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\magnetopause2.ocx")]
        public static extern int DllUnregisterServer();
        public static void RegsvrDll()
        {
            // No registry check here, so every call runs DllRegisterServer.
            int hr = DllRegisterServer();
            if (hr < 0)
            {//注册OCX成功要返回S_OK 负数为error
                MessageBox.Show("Error!");
                Process.GetProcessById(Process.GetCurrentProcess().Id).Kill();               
            }                   
        }
    }
    /// <summary>
    /// 用regsvr32注册dsoframer.ocx
    /// </summary>
    public class regedit4
    {
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\dsoframer.ocx")]
        public static extern int DllRegisterServer();
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\dsoframer.ocx")]
        public static extern int DllUnregisterServer();

        public static void RegsvrDll()
        {
            // Same pattern as regedit1: register only when the CLSID key is absent, and end the
            // process on a negative result.
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("CLSID\\{00460182-9E5E-11d5-B7C8-B8269041DD57}\\");
            if (regKey == null)
            {
                int hr = DllRegisterServer();
                if (hr < 0)
                {//注册OCX成功要返回S_OK 负数为error
                    MessageBox.Show("Error!");
                    Process.GetProcessById(Process.GetCurrentProcess().Id).Kill();
                   
                }
            }
            else
            {
                return;
            }
        }
    }
}
