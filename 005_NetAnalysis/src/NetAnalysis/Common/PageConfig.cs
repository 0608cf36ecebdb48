/*
 * Loads page configuration rows from the NET_T_PAGE_XML table and turns each into a PageConfig
 * holding a page name, its XML text and a flag. GetPageInfo builds the query, runs it through the
 * shared database helper and copies each row's PAGENAME, PAGEXML and XMLFLAG columns into a new
 * list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Data;

namespace NetAnalysis.Common
{
    class PageConfig
    {
        private string pageName;
        /// <summary>
        /// 所属页面名称
        /// </summary>
        public string PageName
        {
            get { return pageName; }
            set { pageName = value; }
        }
        private string pageXML;
        /// <summary>
        /// xml文本内容
        /// </summary>
        public string PageXml
        {
            get { return pageXML; }
            set { pageXML = value; }
        }
        private string xmlFlag;
        /// <summary>
        /// XML标识
        /// </summary>
        public string XmlFlag
        {
            get { return xmlFlag; }
            set { xmlFlag = value; }
        }

        public static List<PageConfig> GetPageInfo(string pageName)
        {
            // Single quotes are doubled so the name stays inside the SQL literal, e.g. O'Hare
            // becomes 'O''Hare'; a null name becomes an empty one.
            string sqlAdd = "SELECT * FROM NET_T_PAGE_XML T WHERE T.PAGENAME='" + (pageName ?? string.Empty).Replace("'", "''") + "'";
            try
            {
                DataTable dt = PlotChart.DbFactory.dbOperate.ExecuteDataTable(sqlAdd, null);
                List<PageConfig> pc = new List<PageConfig>();
                PageConfig page;
                // When no rows match, the result is an empty list rather than null.
                foreach (DataRow dr in dt.Rows)
                {
                     page = new PageConfig();
                     // A database null in a column becomes an empty string through
                     // DBNull.ToString.
                     page.PageName = dr["PAGENAME"].ToString();
                     page.PageXml = dr["PAGEXML"].ToString();
                     page.XmlFlag = dr["XMLFLAG"].ToString();
                     pc.Add(page);
                }
                return pc;
            }
            catch 
            {
                // Any failure while querying or reading columns returns null, so callers must tell
                // null (error) apart from an empty list (no rows).
                return null;
            }
        }
    }
}
