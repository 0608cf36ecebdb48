/*
 * Wraps a remote XML-RPC server in a plain C# class. The constructor builds one generated proxy
 * from the nested RpcMethods interface and points it at an HTTP address, and every public method
 * forwards its arguments to that same proxy and returns the server's answer unchanged. Each
 * interface member's attribute holds the remote method name actually sent, so the C# name and the
 * wire name can differ. Only Echo catches errors; the other calls let any exception from the proxy
 * reach the caller.
 */
using System;
using CookComputing.XmlRpc;


namespace XMLRPC
{
    /// <summary>
    /// Callers construct it once per server and then call the wrappers in any order, because all of
    /// them share the one proxy.
    /// </summary>
    public class ServerXmlRpc
    {
        /// <summary>
        /// Generated proxy, created and given its endpoint in the constructor and never replaced,
        /// so every wrapper talks to the same server.
        /// </summary>
        private RpcMethods rpc;

        public ServerXmlRpc(String ip,String port)
        {
            rpc = XmlRpcProxyGen.Create<RpcMethods>();
            rpc.Url = "http://" + ip + ":" + port;
        }

        /// <summary>
        /// Any exception, whether a transport failure or a server fault, is written to the console
        /// and swallowed, so a null return means the call failed rather than that the server
        /// replied null.
        /// </summary>
        public String Echo(String message)
        {
            String str = null;
            try
            {
                str = rpc.Echo(message);
            }
            catch (Exception exception)
            {
                System.Console.WriteLine(exception.Message);
            }
            return str;
        }

        /// <summary>
        /// From here on, each wrapper is a one-line pass-through with no try/catch, so network
        /// errors and server faults propagate to the caller as exceptions.
        /// </summary>
        public String GetIndexList()
        {
            return rpc.GetIndexList();
        }

        public String GetAnalyseList() {
            return rpc.GetAnalyseList();
        }

        public String GetProtonData()
        {
            return rpc.GetProtonData();
        }

        public String GetAnalyseSunConfig()
        {
            return rpc.GetAnalyseSunConfig();
        }

        public String[] GetAnalyseSunData(String id, String start, String end, String mac,String moren)
        {
            return rpc.GetAnalyseSunData(id, start, end, mac,moren);
        }

        public String GetKpData(String start, String end)
        {
            return rpc.GetKpData(start,end);
        }

        public String[] GetAnalyseData(String id,String startDate,String endDate) { 
            return rpc.GetAnalyseData(id,startDate,endDate);
        }

        public String[] GetAnalyseImg(String id, String startDate, String endDate,String mac)
        {
            return rpc.GetAnalyseImg(id, startDate, endDate,mac);
        }

        /// <summary>
        /// Sends the same remote method as the four-argument overload, but with the flag as a fifth
        /// XML-RPC parameter, so the server tells the two apart by argument count.
        /// </summary>
        public String[] GetAnalyseImg(String id, String startDate, String endDate, String mac, Boolean flag)
        {
            return rpc.GetAnalyseImg(id, startDate, endDate, mac, flag);
        }

        /// <summary>
        /// The server's reply is returned as a raw byte array, as the interface declares.
        /// </summary>
        public Byte[] getFileByName(String filename)
        {
            return rpc.getFileByName(filename);
        }


        public String[] GetHighElectronEvent(String startDate, String endDate, String order)
        {
            return rpc.GetHighElectronEvent(startDate, endDate, order);
        }

        public String[] GetKlindDataAp(String startDate, String endDate, String flag)
        {
            return rpc.GetKlindDataAp(startDate, endDate, flag);
        }
        public String[] GetMonthlySolarCycleDataEvent(String flag)
        {
            return rpc.GetMonthlySolarCycleDataEvent(flag);
        }


        public String[] GetSolarAndGeomagneticDataEvent(String startDate, String endDate, String slect)
        {
            return rpc.GetSolarAndGeomagneticDataEvent(startDate, endDate, slect);
        }

        public String[] GetNmbrData(String startDate, String endDate, String flag, String nmbr, String lo)
        {
            return rpc.GetNmbrData(startDate, endDate, flag, nmbr, lo);
        }


        public String[] GetNmbrDataForecast(String startDate, String endDate, String flag, String nmbr, String lo)
        {
            return rpc.GetNmbrDataForecast(startDate, endDate, flag, nmbr, lo);
        }

        public String[] GetImageDataToPch(String strStar, String strEnd)
        {
            return rpc.GetImageDataToPch(strStar, strEnd);
        }

        public String[] GetChartDataToPchPage(String strStar,String strEnd,String strFalg)
        {
            return rpc.GetChartDataToPchPage(strStar,strEnd,strFalg);
        }
        
        public String[] GetNmbr(String startDate, String endDate)
        {
            return rpc.GetNmbr(startDate,endDate);
        }

        public String[] GetKlind(String date, String strPeriod)
        {
            return rpc.GetKlind(date, strPeriod);
        }

        public String[] GetData(String startDate,String endDate,String ids) {
            return rpc.GetData(startDate,endDate,ids);
        }
        /// <summary>
        /// The remote method takes a string, so the char array is joined into one string before
        /// sending. Under .NET's string constructor, a null or empty array becomes an empty string
        /// rather than an error.
        /// </summary>
        public bool SetFileContent(string taskID, string fileName, char[] content) {
            string c = new String(content);
            return rpc.SetFileContent(taskID, fileName, c);

        }
        /// <summary>
        /// Returns the proxy's char array directly, with no conversion back from string.
        /// </summary>
        public Char[] GetFileContent(string taskID,string fileName)
        {
            return rpc.GetFileContent(taskID, fileName);
        }
        public Byte[] getChartImage(String startDate, String endDate, String ids, String mac)
        {
            return rpc.getChartImage(startDate, endDate, ids, mac);
        }
        /// <summary>
        /// Uses the array-returning mapping of getTableNameList; the interface also declares a
        /// second mapping of the same remote name that is not used here.
        /// </summary>
        public String[] getTableNameList()
        {
            return rpc.getTableNameList(); ;
        }
        public String getTableColumnNames(String tableName)
        {
            return rpc.getTableColumnNames(tableName);
        }
        public String[] getDataFromDatabase(String tableName,String fieldNames, String timeName, String timeFormate, String startDate,String endDate)
        {

            return rpc.getDataFromDatabase(tableName, fieldNames, timeName, timeFormate , startDate, endDate);
        }
        /// <summary>
        /// Contract that XmlRpcProxyGen implements at runtime. Each XmlRpcMethod attribute string
        /// is the exact remote name placed in the request, and the return types must match what the
        /// server sends or the proxy cannot map the reply.
        /// </summary>
        public interface RpcMethods : IXmlRpcProxy
        {
            [XmlRpcMethod("echo")]
            String Echo(String message);

            [XmlRpcMethod("getIndexList")]
            String GetIndexList();

            [XmlRpcMethod("getAnalyseList")]
            String GetAnalyseList();

            [XmlRpcMethod("getAnalyseData")]
            String[] GetAnalyseData(String id,String startDate,String endDate);

            [XmlRpcMethod("getAnalyseImg")]
            String[] GetAnalyseImg(String id, String startDate, String endDate, String mac);

            /// <summary>
            /// Same wire name as the overload above; only the extra Boolean parameter differs in
            /// the request.
            /// </summary>
            [XmlRpcMethod("getAnalyseImg")]
            String[] GetAnalyseImg(String id, String startDate, String endDate, String mac, Boolean flag);

            [XmlRpcMethod("getFileByName")]
            Byte[] getFileByName(String filename);

            [XmlRpcMethod("getProtonData")]
            String GetProtonData();

            [XmlRpcMethod("getAnalyseSunConfig")]
            String GetAnalyseSunConfig();

            [XmlRpcMethod("getAnalyseSunData")]
            String[] GetAnalyseSunData(String id, String start, String end, String mac,String moren);

            [XmlRpcMethod("getKpData")]
            String GetKpData(String start, String end);

            [XmlRpcMethod("getData")]
            String[] GetData(String startDate, String endDate, String ids);

            [XmlRpcMethod("getHighElectronEvent")]
            String[] GetHighElectronEvent(String startDate, String endDate,String order);

            [XmlRpcMethod("getMonthlySolarCycleData")]
            String[] GetMonthlySolarCycleDataEvent(String flag);

            [XmlRpcMethod("getImageDataToPch")]
            String[] GetImageDataToPch(String strStar, String strEnd);

            [XmlRpcMethod("getChartDataToPchPage")]
            String[] GetChartDataToPchPage(String strStar,String strEnd,String strFalg);

            [XmlRpcMethod("getSolarAndGeomagneticData")]
            String[] GetSolarAndGeomagneticDataEvent(String startDate, String endDate,String slect);
            
            [XmlRpcMethod("getNmbrData")]
            String[] GetNmbrData(String startDate, String endDate,String flag,String nmbr,String lo);

            [XmlRpcMethod("getNmbrDataForecast")]
            String[] GetNmbrDataForecast(String startDate, String endDate, String flag, String nmbr, String lo);

            [XmlRpcMethod("getKlind")]
            String[] GetKlind(String date,String strPeriod);

            [XmlRpcMethod("getKlindDataAp")]
            String[] GetKlindDataAp(String startDate, String endDate, String flag);

            [XmlRpcMethod("getNmbr")]
            String[] GetNmbr(String startDate, String endDate);

            [XmlRpcMethod("getChartImage")]
            Byte[] getChartImage(String startDate, String endDate, String ids, String mac);

            /// <summary>
            /// This and GetFileContent use a capitalised wire name, unlike the camel-case names
            /// elsewhere; the attribute string is sent as written, so it must match the server's
            /// name exactly.
            /// </summary>
            [XmlRpcMethod("SetFileContent")]
            bool SetFileContent(string taskID,string fileName,string content);

            [XmlRpcMethod("GetFileContent")]
            Char[] GetFileContent(string taskID,string fileName);

            [XmlRpcMethod("getTableNameList")]
            String[] getTableNameList();

            /// <summary>
            /// Maps to the same remote method as getTableNameList but expects one string instead of
            /// an array, so only one of the two can match a given server reply.
            /// </summary>
            [XmlRpcMethod("getTableNameList")]
            String getTableNameList2();
            
            [XmlRpcMethod("getTableColumnNames")]
            String getTableColumnNames(String tableName);
            
            /// <summary>
            /// The timeFormate argument is passed on unchanged, so the server alone decides how
            /// startDate and endDate are read against the time column.
            /// </summary>
            [XmlRpcMethod("getDataFromDatabase")]
            String[] getDataFromDatabase(String tableName, String fieldNames, String timeName, String timeFormate, String startDate, String endDate);

        }
    }
    
}
