/*
 * Shows solar proton events from the T_SWPC_SPE_EVENT_LIST table in grid dg1, with proton and
 * X-ray levels turned into marker images, and lets the user re-sort the list, open the InsertDB
 * dialog, and choose solar images around an event time. InitData and each Sorting branch run a
 * query, turn the result into display rows in the shared dTableList, and rebind dg1. Clicking a
 * time cell stores the time in Start and opens a popup. InitImage then fills three image grids
 * from three image sources. Checkbox handlers track which image paths are picked, and
 * Confirm_Click writes them to three cache tables in one transactional call. InitImage only adds
 * columns and children, so InitPanel or InitControl must clear the grids before each InitImage
 * call.
 */
using NetAnalysis;
using Microsoft.Win32;
using System;
using Member1 = SerialPortSet.Member1;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Util;
using DbFactory = PlotChart.DbFactory;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// SolarProtonEvents.xaml 的交互逻辑
    /// </summary>
    public partial class SolarProtonEvents : BasePage
    {
        /// <summary>
        /// Passing null for either argument means no date filter, and the whole event table is
        /// loaded. Otherwise both values are put directly into the quoted SQL literals that
        /// InitData and Sorting build.
        /// </summary>
        public SolarProtonEvents(string dtstart = null, string dtend = null)
        {
            InitializeComponent();

            // Each apostrophe is doubled because these strings are later placed between single
            // quotes in SQL text. A null stays null, and the query builders use null to mean "no
            // range".
            start = dtstart == null ? null : dtstart.Replace("'", "''");
            end = dtend == null ? null : dtend.Replace("'", "''");

            // Column order matters: BT_Insert_Click reads columns 1 to 8 by position (Start, Max,
            // Proton, CME, Flare, Xray, Location, Region), while ID, the two image columns and
            // Hyperlink are only for display.
            dTableList = new DataTable();
            dTableList.Columns.Add("ID", typeof(string));
            dTableList.Columns.Add("Start", typeof(string));
            dTableList.Columns.Add("Max", typeof(string));
            dTableList.Columns.Add("Proton", typeof(string));
            dTableList.Columns.Add("CME", typeof(string));
            dTableList.Columns.Add("Flare", typeof(string));
            dTableList.Columns.Add("Xray", typeof(string));
            dTableList.Columns.Add("Location", typeof(string));
            dTableList.Columns.Add("Region", typeof(string));
            dTableList.Columns.Add("imgkp1", typeof(string));
            dTableList.Columns.Add("imgkp2", typeof(string));
            dTableList.Columns.Add("Hyperlink", typeof(string));

            // The table must exist before this call because InitData clears and refills it. The
            // query built there reads the escaped start and end fields.
            InitData(dtstart, dtend);
        }

        /// <summary>
        /// Set by TextBlock_MouseDown from the clicked time cell. InitImage(false) uses it as the
        /// centre of its image time window.
        /// </summary>
        DateTime Start;
        /// <summary>
        /// Holds the display rows for dg1. InitData and every Sorting branch reuse this one
        /// instance: they clear it and refill it, so the grid's DataContext always points to the
        /// same table.
        /// </summary>
        DataTable dTableList;
        /// <summary>
        /// Image paths (checkbox Tag values) that are checked in each of the three panels.
        /// InitImage empties them, the click and "All" handlers change them, and Confirm_Click
        /// inserts them.
        /// </summary>
        private List<string> list_seqiu = new List<string>();
        private List<string> list_guangqiu = new List<string>();
        private List<string> list_rimian = new List<string>();

        /// <summary>
        /// The checkboxes InitImage creates for each panel, kept so the matching "All" handler can
        /// tick or untick every one of them.
        /// </summary>
        private List<CheckBox> lt_seqiu = new List<CheckBox>();
        private List<CheckBox> lt_guangqiu = new List<CheckBox>();
        private List<CheckBox> lt_rimian = new List<CheckBox>();
        /// <summary>
        /// Sorting clears this collection at the start of each branch.
        /// </summary>
        ObservableCollection<Member1> members = new ObservableCollection<Member1>();
        /// <summary>
        /// Escaped date bounds from the constructor. When either is null, every query in this page
        /// reads the whole event table without a range.
        /// </summary>
        string start, end;
        /// <summary>
        /// path1 to path4 are the marker images placed in imgkp1 and imgkp2. path5 is given to
        /// imgkp2 when a row has an empty xray value.
        /// </summary>
        string path1 = "/NetAnalysis;component/Images/yellow1.png";
        string path2 = "/NetAnalysis;component/Images/orange1.png";
        string path3 = "/NetAnalysis;component/Images/red.png";
        string path4 = "/NetAnalysis;component/Images/green.png";
        string path5 = "";
        /// <summary>
        /// The same caption goes into the Hyperlink column of every row.
        /// </summary>
        string dgHyperlink = "查看图片";

        /// <summary>
        /// Lookup lists for the X-ray marker choice. InitData fills them, and all later imgkp2
        /// decisions in Sorting use them, so InitData must run before any sort.
        /// </summary>
        List<string> xr1 = new List<string>();
        List<string> xr2 = new List<string>();

        //初始化数据
        private void InitData(string dtstart = null, string dtend = null)
        {
            // Cleared before filling because InitData runs again after a successful insert.
            // Without the clear, each reload would add duplicate entries. The result is xr1 = X1
            // to X10 and xr2 = M5 to M9.
            xr1.Clear();
            for (int i = 0; i < 10; i++)
            {
                xr1.Add("X" + (i + 1).ToString());
            }
            xr2.Clear();
            for (int i = 5; i < 10; i++)
            {
                xr2.Add("M" + i.ToString());
            }
            string sql;
            // Without bounds, all rows come back ordered by proton start. With bounds, rows are
            // filtered on starttime_pro but ordered by maxtime_xray.
            if (start == null || end == null)
            {
                sql = "select * from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " order by starttime_pro";
            }
            else
            {
                // The bounds are whole days: for example, start "20120301" and end "20120305" give
                // the lexical range "201203010000" to "201203052359", which matches the
                // fixed-width time strings in the column.
                sql = "select * from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " where starttime_pro>='" + start + "0000' and starttime_pro<='" + end + "2359' order by maxtime_xray";
            }
            DataTable dt = null;
            try
            {
                // Any exception is swallowed and leaves dt null. A failed connection, a bad query,
                // or a null return from ExecuteDataTable all lead to the same failure message
                // below, and the existing grid content is left unchanged.
                dt = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(sql);
            }
            catch (Exception)
            {

            }
            if (dt == null)
            {
                Other.Msg("数据库连接失败。", 30);
            }
            else
            {
                // Cleared so reloads replace rows instead of adding to them.
                dTableList.Clear();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Inside this loop, start names this local display string, not the field that
                    // was used to build the query above.
                    string start = "";
                    string max = "";
                    string xrayTime = "";
                    string xray = "";
                    string proton = "";
                    string imgPath1 = "";
                    string imgPath2 = "";
                    double pro = 0.0;
                    try
                    {
                        // Turns a 12-character time such as "201203071000" into "2012-03-07
                        // 10:00". A shorter or null value makes Substring throw, and the catch
                        // leaves the cell empty.
                        start = dt.Rows[i]["starttime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["starttime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["starttime_pro"].ToString().Substring(10, 2);
                    }
                    catch
                    {

                    }
                    try
                    {
                        max = dt.Rows[i]["maxtime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_pro"].ToString().Substring(10, 2);
                    }
                    catch
                    {

                    }
                    try
                    {
                        xrayTime = dt.Rows[i]["maxtime_xray"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_xray"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_xray"].ToString().Substring(10, 2);
                    }
                    catch
                    {

                    }
                    // A database null becomes an empty string through ToString, which later sends
                    // the row to the path5 branch.
                    xray = dt.Rows[i]["xray"].ToString();
                    proton = dt.Rows[i]["proton"].ToString();
                    try
                    {
                        // A value that cannot be parsed, including an empty one, leaves pro at
                        // 0.0, so the row falls through to path4 below.
                        pro = double.Parse(dt.Rows[i]["proton"].ToString());
                    }
                    catch
                    {

                    }
                    // Proton level bands: 10 to under 100 gives path1, 100 to under 1000 gives
                    // path2, 1000 and up gives path3, and anything else gives path4. For example,
                    // "250" becomes path2 and "8.5" becomes path4.
                    if (pro >= 10 && pro < 100)
                    {
                        imgPath1 = path1;
                    }
                    else if (pro >= 100 && pro < 1000)
                    {
                        imgPath1 = path2;
                    }
                    else if (pro >= 1000)
                    {
                        imgPath1 = path3;
                    }
                    else
                    {
                        imgPath1 = path4;
                    }

                    // Matching is exact string membership first, then a substring test. "X3" is in
                    // xr1 and gets path2. "X12" is not in xr1 but contains X, so it gets path3.
                    // "M5" gets path1. "M5.2" and "C2" are not in either list and get path4. An
                    // empty value gets path5.
                    if (xr1.Contains(xray))
                    {
                        imgPath2 = path2;
                    }
                    else if (xr2.Contains(xray))
                    {
                        imgPath2 = path1;
                    }
                    else if (xray.IndexOf("X") != -1)
                    {
                        imgPath2 = path3;
                    }
                    else if (xray != "")
                    {
                        imgPath2 = path4;
                    }
                    else
                    {
                        imgPath2 = path5;
                    }


                    // ID is the 1-based position in this result set, so after each query or sort
                    // it follows the current row order rather than a stored key.
                    DataRow row = dTableList.NewRow();
                    row["ID"] = (i + 1).ToString();
                    row["Start"] = start;
                    row["Max"] = max;
                    row["Proton"] = proton;
                    row["CME"] = dt.Rows[i]["ASSOCIATED_CME"].ToString();
                    row["Flare"] = xrayTime;
                    row["Xray"] = xray;
                    row["Location"] = dt.Rows[i]["location"].ToString();
                    row["Region"] = dt.Rows[i]["region"].ToString();
                    row["imgkp1"] = imgPath1;
                    row["imgkp2"] = imgPath2;
                    row["Hyperlink"] = dgHyperlink;
                    dTableList.Rows.Add(row);
                }
                // The binding is set again and the items refreshed so the grid picks up the rows
                // rebuilt inside the same table instance.
                dg1.DataContext = dTableList;
                dg1.Items.Refresh();
            }
        }

        /// <summary>
        /// The flag comes from a radio button Tag. Its first character chooses the key: "x" sorts
        /// by X-ray class, "p" by proton, and anything else by start time. The rest of the flag
        /// chooses the direction. Every branch rebuilds dTableList the same way InitData does.
        /// </summary>
        private void Sorting(string flag)
        {
            // The flag must have at least one character, or Substring throws.
            if (flag.Substring(0, 1) == "x")
            {
                members.Clear();

                string sql;
                // Only "down" gives descending order here; any other suffix falls into the
                // ascending query.
                if (flag.Substring(1) == "down")
                {
                    if (start == null || end == null)
                    {
                        // nvl turns a null xray into 'A', and ordering uses the class letter first
                        // and then the numeric part as a number. That way "X10" ranks above "X2",
                        // which plain string order would reverse. In descending order, letters go
                        // X, M, C, B, A, so rows without a class come last.
                        sql = "select t1.starttime_pro,t1.maxtime_pro,t1.maxtime_xray,nvl(t1.xray,'A') xray,t1.opt,t1.location,t1.region,t1.proton,t1.associated_cme from  " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + "  t1 order by substr(xray,1,1) desc,to_number(substr(xray,2)) desc";
                    }
                    else
                    {
                        // Unlike InitData and the start-time branch, this branch filters on
                        // maxtime_xray, so the same start and end can select a different set of
                        // events.
                        sql = "select t1.starttime_pro,t1.maxtime_pro,t1.maxtime_xray,nvl(t1.xray,'A') xray,t1.opt,t1.location,t1.region,t1.proton,t1.associated_cme from  " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + "  t1  where maxtime_xray>='" + start + "0000' and maxtime_xray<='" + end + "2359'   order by substr(xray,1,1) desc,to_number(substr(xray,2)) desc";
                    }
                }
                else
                {
                    if (start == null || end == null)
                    {
                        // This ascending query selects raw columns without nvl, so null xray
                        // values stay null. Oracle puts them last by default in ascending order.
                        sql = "select * from  " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + "  t1 order by substr(xray,1,1),to_number(substr(xray,2))";
                    }
                    else
                    {
                        sql = "select * from  " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + "  t1  where maxtime_xray>='" + start + "0000' and maxtime_xray<='" + end + "2359'   order by substr(xray,1,1),to_number(substr(xray,2))";
                    }
                }
                DataTable dt = null;
                try
                {
                    dt = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(sql);
                }
                catch (Exception)
                {

                }
                if (dt == null)
                {
                    Other.Msg("数据库连接失败。", 30);
                }
                else
                {
                    dTableList.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string start1 = "";
                        string max1 = "";
                        string xrayTime1 = "";
                        string xray1 = "";
                        string proton = "";
                        string imgPath1 = "";
                        string imgPath2 = "";
                        double pro = 0.0;
                        try
                        {
                            start1 = dt.Rows[i]["starttime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["starttime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["starttime_pro"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        try
                        {
                            max1 = dt.Rows[i]["maxtime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_pro"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        try
                        {
                            xrayTime1 = dt.Rows[i]["maxtime_xray"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_xray"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_xray"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        // The 'A' placeholder from the descending query is turned back into an
                        // empty string so the cell is blank and imgkp2 gets path5. A stored value
                        // of exactly "A" is also shown blank.
                        xray1 = dt.Rows[i]["xray"].ToString() == "A" ? "" : dt.Rows[i]["xray"].ToString();
                        proton = dt.Rows[i]["proton"].ToString();
                        try
                        {
                            pro = double.Parse(dt.Rows[i]["proton"].ToString());
                        }
                        catch
                        {

                        }
                        if (pro >= 10 && pro < 100)
                        {
                            imgPath1 = path1;
                        }
                        else if (pro >= 100 && pro < 1000)
                        {
                            imgPath1 = path2;
                        }
                        else if (pro >= 1000)
                        {
                            imgPath1 = path3;
                        }
                        else
                        {
                            imgPath1 = path4;
                        }

                        // The marker choice is the same as in InitData, applied to the blanked
                        // value.
                        if (xr1.Contains(xray1))
                        {
                            imgPath2 = path2;
                        }
                        else if (xr2.Contains(xray1))
                        {
                            imgPath2 = path1;
                        }
                        else if (xray1.IndexOf("X") != -1)
                        {
                            imgPath2 = path3;
                        }
                        else if (xray1 != "")
                        {
                            imgPath2 = path4;
                        }
                        else
                        {
                            imgPath2 = path5;
                        }

                        // The row layout matches the constructor columns, so BT_Insert_Click can
                        // still read positions 1 to 8 after a sort.
                        DataRow row = dTableList.NewRow();
                        row["ID"] = (i + 1).ToString();
                        row["Start"] = start1;
                        row["Max"] = max1;
                        row["Proton"] = proton;
                        row["CME"] = dt.Rows[i]["ASSOCIATED_CME"].ToString();
                        row["Flare"] = xrayTime1;
                        row["Xray"] = xray1;
                        row["Location"] = dt.Rows[i]["location"].ToString();
                        row["Region"] = dt.Rows[i]["region"].ToString();
                        row["imgkp1"] = imgPath1;
                        row["imgkp2"] = imgPath2;
                        row["Hyperlink"] = dgHyperlink;
                        dTableList.Rows.Add(row);
                    }
                    dg1.DataContext = dTableList;
                    dg1.Items.Refresh();
                }
            }
            else if (flag.Substring(0, 1) == "p")
            {
                members.Clear();
                string sql;
                // In this branch only "up" is ascending; any other suffix, including "down", gives
                // descending proton order.
                if (flag.Substring(1) == "up")
                {
                    if (start == null || end == null)
                    {
                        // The explicit column list includes every field the loop below reads by
                        // name, including associated_cme, region and proton.
                        sql = "select t.starttime_pro,t.maxtime_pro,t.maxtime_xray,t.xray,t.location,t.location,t.region,t.proton,t.associated_cme from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " t ORDER BY proton";
                    }
                    else
                    {
                        // The range here also applies to maxtime_xray, the same as the X-ray
                        // branch.
                        sql = "select t.starttime_pro,t.maxtime_pro,t.maxtime_xray,t.xray,t.location,t.location,t.region,t.proton,t.associated_cme from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " t where maxtime_xray>='" + start + "0000' and maxtime_xray<='" + end + "2359' order by proton";
                    }
                }
                else
                {
                    if (start == null || end == null)
                    {
                        sql = "select t.starttime_pro,t.maxtime_pro,t.maxtime_xray,t.xray,t.location,t.location,t.region,t.proton,t.associated_cme from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " t ORDER BY proton desc";
                    }
                    else
                    {
                        sql = "select t.starttime_pro,t.maxtime_pro,t.maxtime_xray,t.xray,t.location,t.location,t.region,t.proton,t.associated_cme from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " t where maxtime_xray>='" + start + "0000' and maxtime_xray<='" + end + "2359' order by proton desc";
                    }
                }
                // The failure handling is the same as InitData: any exception or null result shows
                // the message and leaves the grid as it was.
                DataTable dt = null;
                try
                {
                    dt = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(sql);
                }
                catch (Exception)
                {

                }
                if (dt == null)
                {
                    Other.Msg("数据库连接失败。", 30);
                }
                else
                {
                    dTableList.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string start1 = "";
                        string max1 = "";
                        string xrayTime1 = "";
                        string xray1 = "";
                        string proton = "";
                        string imgPath1 = "";
                        string imgPath2 = "";
                        double pro = 0.0;
                        try
                        {
                            start1 = dt.Rows[i]["starttime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["starttime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["starttime_pro"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        try
                        {
                            max1 = dt.Rows[i]["maxtime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_pro"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        try
                        {
                            xrayTime1 = dt.Rows[i]["maxtime_xray"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_xray"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_xray"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        // Unlike the X-ray branch, this branch has no 'A' placeholder, so the raw
                        // value is used directly.
                        xray1 = dt.Rows[i]["xray"].ToString();
                        proton = dt.Rows[i]["proton"].ToString();
                        try
                        {
                            pro = double.Parse(dt.Rows[i]["proton"].ToString());
                        }
                        catch
                        {

                        }
                        if (pro >= 10 && pro < 100)
                        {
                            imgPath1 = path1;
                        }
                        else if (pro >= 100 && pro < 1000)
                        {
                            imgPath1 = path2;
                        }
                        else if (pro >= 1000)
                        {
                            imgPath1 = path3;
                        }
                        else
                        {
                            imgPath1 = path4;
                        }

                        // The same exact-then-substring X-ray classification as in InitData.
                        if (xr1.Contains(xray1))
                        {
                            imgPath2 = path2;
                        }
                        else if (xr2.Contains(xray1))
                        {
                            imgPath2 = path1;
                        }
                        else if (xray1.IndexOf("X") != -1)
                        {
                            imgPath2 = path3;
                        }
                        else if (xray1 != "")
                        {
                            imgPath2 = path4;
                        }
                        else
                        {
                            imgPath2 = path5;
                        }

                        DataRow row = dTableList.NewRow();
                        row["ID"] = (i + 1).ToString();
                        row["Start"] = start1;
                        row["Max"] = max1;
                        row["Proton"] = proton;
                        row["CME"] = dt.Rows[i]["ASSOCIATED_CME"].ToString();
                        row["Flare"] = xrayTime1;
                        row["Xray"] = xray1;
                        row["Location"] = dt.Rows[i]["location"].ToString();
                        row["Region"] = dt.Rows[i]["region"].ToString();
                        row["imgkp1"] = imgPath1;
                        row["imgkp2"] = imgPath2;
                        row["Hyperlink"] = dgHyperlink;
                        dTableList.Rows.Add(row);
                    }
                    dg1.DataContext = dTableList;
                    dg1.Items.Refresh();
                }
            }
            else
            {
                // The default branch covers any flag whose first character is neither "x" nor "p",
                // and sorts by proton start time.
                members.Clear();

                string sql;
                // "down" gives descending order; any other suffix gives ascending.
                if (flag.Substring(1) == "down")
                {
                    if (start == null || end == null)
                    {
                        sql = "select * from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " order by starttime_pro desc";
                    }
                    else
                    {
                        // This branch filters on starttime_pro, the same as InitData, so ascending
                        // with bounds differs from InitData only in its ORDER BY.
                        sql = "select * from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " where starttime_pro>='" + start + "0000' and starttime_pro<='" + end + "2359' order by starttime_pro desc";
                    }
                }
                else
                {
                    if (start == null || end == null)
                    {
                        sql = "select * from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " order by starttime_pro";
                    }
                    else
                    {
                        sql = "select * from " + App.GetTable("T_SWPC_SPE_EVENT_LIST") + " where starttime_pro>='" + start + "0000' and starttime_pro<='" + end + "2359' order by starttime_pro";
                    }
                }
                DataTable dt = null;
                try
                {
                    dt = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(sql);
                }
                catch (Exception)
                {

                }
                if (dt == null)
                {
                    Other.Msg("数据库连接失败。", 30);
                }
                else
                {
                    dTableList.Clear();
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string start1 = "";
                        string max1 = "";
                        string xrayTime1 = "";
                        string xray1 = "";
                        string proton = "";
                        string imgPath1 = "";
                        string imgPath2 = "";
                        double pro = 0.0;
                        try
                        {
                            start1 = dt.Rows[i]["starttime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["starttime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["starttime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["starttime_pro"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        try
                        {
                            max1 = dt.Rows[i]["maxtime_pro"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_pro"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_pro"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_pro"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        try
                        {
                            xrayTime1 = dt.Rows[i]["maxtime_xray"].ToString().Substring(0, 4) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(4, 2) + "-" + dt.Rows[i]["maxtime_xray"].ToString().Substring(6, 2) + " " + dt.Rows[i]["maxtime_xray"].ToString().Substring(8, 2) + ":" + dt.Rows[i]["maxtime_xray"].ToString().Substring(10, 2);
                        }
                        catch
                        {

                        }
                        xray1 = dt.Rows[i]["xray"].ToString();
                        proton = dt.Rows[i]["proton"].ToString();
                        try
                        {
                            pro = double.Parse(dt.Rows[i]["proton"].ToString());
                        }
                        catch
                        {

                        }
                        if (pro >= 10 && pro < 100)
                        {
                            imgPath1 = path1;
                        }
                        else if (pro >= 100 && pro < 1000)
                        {
                            imgPath1 = path2;
                        }
                        else if (pro >= 1000)
                        {
                            imgPath1 = path3;
                        }
                        else
                        {
                            imgPath1 = path4;
                        }

                        // The same marker rules as the other branches, so the image columns mean
                        // the same thing whatever the sort.
                        if (xr1.Contains(xray1))
                        {
                            imgPath2 = path2;
                        }
                        else if (xr2.Contains(xray1))
                        {
                            imgPath2 = path1;
                        }
                        else if (xray1.IndexOf("X") != -1)
                        {
                            imgPath2 = path3;
                        }
                        else if (xray1 != "")
                        {
                            imgPath2 = path4;
                        }
                        else
                        {
                            imgPath2 = path5;
                        }

                        DataRow row = dTableList.NewRow();
                        row["ID"] = (i + 1).ToString();
                        row["Start"] = start1;
                        row["Max"] = max1;
                        row["Proton"] = proton;
                        row["CME"] = dt.Rows[i]["ASSOCIATED_CME"].ToString();
                        row["Flare"] = xrayTime1;
                        row["Xray"] = xray1;
                        row["Location"] = dt.Rows[i]["location"].ToString();
                        row["Region"] = dt.Rows[i]["region"].ToString();
                        row["imgkp1"] = imgPath1;
                        row["imgkp2"] = imgPath2;
                        row["Hyperlink"] = dgHyperlink;
                        dTableList.Rows.Add(row);
                    }
                    dg1.DataContext = dTableList;
                    dg1.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// Each sort radio button must carry a Tag whose string is a valid Sorting flag, such as an
        /// "x", "p" or other prefix followed by "up" or "down".
        /// </summary>
        private void ra_Checked(object sender, RoutedEventArgs e)
        {
            if ((sender as RadioButton) != null)
            {
                Sorting((sender as RadioButton).Tag.ToString());
            }
        }

        private void dg1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (-1 != this.dg1.SelectedIndex)
            {

            }
        }

        /// <summary>
        /// With a row selected, the dialog is prefilled from that row. With no selection, it opens
        /// empty. In both cases the list is reloaded only when the dialog reports success through
        /// its flag.
        /// </summary>
        private void BT_Insert_Click(object sender, RoutedEventArgs e)
        {
            if (-1 != this.dg1.SelectedIndex)
            {
                // SelectedIndex is used as a row index into the bound DataTable, and columns 1 to
                // 8 are read in constructor order: Start, Max, Proton, CME, Flare, Xray, Location,
                // Region.
                Pages.InsertDB widow = new Pages.InsertDB(((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][1].ToString(), ((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][2].ToString(), ((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][3].ToString(), ((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][4].ToString(), ((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][5].ToString(), ((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][6].ToString(), ((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][7].ToString(), ((DataTable)this.dg1.DataContext).Rows[this.dg1.SelectedIndex][8].ToString());
                widow.ShowDialog();
                // The reload goes through InitData, so after an insert the list returns to
                // InitData's ordering whichever sort was chosen before.
                if (widow.flag)
                {
                    InitData(start, end);
                }
            }
            else
            {
                Pages.InsertDB widow = new Pages.InsertDB();

                widow.ShowDialog();

                if (widow.flag)
                {
                    InitData(start, end);
                }
            }
        }

        /// <summary>
        /// Opens the image picker for the clicked time. The TextBlock Tag holds the formatted time,
        /// for example "2012-03-07 10:00". Removing spaces, dashes and colons gives "201203071000",
        /// whose length of 12 is the only format check made.
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            string time = (sender as TextBlock).Tag.ToString();
            DataRowView row = (System.Data.DataRowView)this.dg1.SelectedItem;
            string sTime = time.Replace(" ", "").Replace("-", "").Replace(":", "");
            if (sTime.Length == 12)
            {
                // InitControl clears any earlier images and selections from the grids before the
                // popup is shown again.
                InitControl();
                border_popup.Visibility = System.Windows.Visibility.Visible;
                // The date pickers are set to one day either side, for example 2012-03-06 and
                // 2012-03-08 for an event on 2012-03-07. Bt_CheckSe_Click reads them later. This
                // call requires StringOperate.ToDateTime to return a value for the 12 digits.
                Start = StringOperate.ToDateTime(sTime).Value;
                dt_timestart.SelectedDate = Start.AddHours(-24);
                dt_timeend.SelectedDate = Start.AddHours(24);

                // InitImage is called without a flag, so its queries use the window centred on
                // Start.
                InitImage();
            }
            else
            {
                // A cell whose text is not 12 digits after stripping, such as an empty time cell,
                // only shows this message.
                MessageBox.Show("Unacceptable time format!");
            }
        }


        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            // The hand cursor shows that the time text can be clicked. MouseLeave puts the arrow
            // back.
            this.Cursor = Cursors.Hand;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Adds or removes this checkbox's image path. InitImage empties the list each time it
        /// builds the grid, so each path appears at most once. Remove deletes only the first match.
        /// </summary>
        private void cb_seqiu_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked.Value)
            {
                list_seqiu.Add((sender as CheckBox).Tag.ToString());
            }
            else
            {
                list_seqiu.Remove((sender as CheckBox).Tag.ToString());
            }
        }

        /// <summary>
        /// The same add and remove logic for the second image panel.
        /// </summary>
        private void cb_guangqiu_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked.Value)
            {
                list_guangqiu.Add((sender as CheckBox).Tag.ToString());
            }
            else
            {
                list_guangqiu.Remove((sender as CheckBox).Tag.ToString());
            }
        }

        /// <summary>
        /// The same add and remove logic for the third image panel.
        /// </summary>
        private void cb_rimian_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked.Value)
            {
                list_rimian.Add((sender as CheckBox).Tag.ToString());
            }
            else
            {
                list_rimian.Remove((sender as CheckBox).Tag.ToString());
            }
        }

        /// <summary>
        /// Saves the chosen images. If cb_Clear is ticked, the three cache tables are emptied first
        /// in one transactional call. Then every selected path is inserted with a timestamp in a
        /// second call, and the popup is closed.
        /// </summary>
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            // Sorting decides which path gets the earlier timestamp below, because the timestamps
            // rise with the list index.
            list_seqiu.Sort();
            list_guangqiu.Sort();
            list_rimian.Sort();

            List<string> list_sqlText = new List<string>();
            // This list runs parallel to list_sqlText: each statement needs one matching entry,
            // and null means it has no parameters.
            List<IDataParameter[]> list_parms = new List<IDataParameter[]>();

            if (cb_Clear.IsChecked.Value)
            {
                //清除缓存
                string deleteSunSmoText = "delete from " + App.GetTable("T_MANEU_SUNCHROMO_IMAGE", true);
                list_sqlText.Add(deleteSunSmoText);
                list_parms.Add(null);

                string deleteSunPhotoText = "delete from " + App.GetTable("T_MANEU_SUNPHOTO_IMAGE", true);
                list_sqlText.Add(deleteSunPhotoText);
                list_parms.Add(null);

                string deleteSunMagText = "delete from " + App.GetTable("T_MANEU_SUNCOR_IMAGE", true);
                list_sqlText.Add(deleteSunMagText);
                list_parms.Add(null);

                // The success message appears only if TranExecuteNonQuery returns true. On false,
                // the inserts below still run.
                if (DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).TranExecuteNonQuery(list_sqlText, list_parms))
                {
                    MessageBox.Show("Cache cleared!");
                }
            }

            // Both lists are emptied so the delete statements are not run again inside the insert
            // batch.
            list_sqlText.Clear();
            list_parms.Clear();
            for (int i = 0; i < list_seqiu.Count; i++)
            {
                string tablename_ESI304_Image = App.GetTable("T_MANEU_SUNCHROMO_IMAGE", true);
                // The time is now plus i seconds, so rows in one list get different keys. For
                // example, three paths saved at 14:05:00 get ...140500, ...140501 and ...140502.
                // Each of the three loops starts again at i = 0, so different tables can share
                // timestamps.
                string insertSunSmoText = "insert into " + tablename_ESI304_Image + " (day_hhmmss, path) values ('" + DateTime.Now.AddSeconds(i).ToString("yyyyMMddHHmmss") + "', '" + list_seqiu[i].Replace("'", "''") + "')";
                list_sqlText.Add(insertSunSmoText);
                list_parms.Add(null);

            }

            for (int i = 0; i < list_guangqiu.Count; i++)
            {
                string tablename_MDI_MAG_Image = App.GetTable("T_MANEU_SUNPHOTO_IMAGE", true);
                string insertSunPhotoText = "insert into " + tablename_MDI_MAG_Image + " (day_hhmmss, path) values ('" + DateTime.Now.AddSeconds(i).ToString("yyyyMMddHHmmss") + "', '" + list_guangqiu[i].Replace("'", "''") + "')";
                list_sqlText.Add(insertSunPhotoText);
                list_parms.Add(null);
            }

            for (int i = 0; i < list_rimian.Count; i++)
            {
                string tablename_LASCO_C3_IMAGE = App.GetTable("T_MANEU_SUNCOR_IMAGE", true);
                string insertSunMagText = "insert into " + tablename_LASCO_C3_IMAGE + " (day_hhmmss, path) values ('" + DateTime.Now.AddSeconds(i).ToString("yyyyMMddHHmmss") + "', '" + list_rimian[i].Replace("'", "''") + "')";
                list_sqlText.Add(insertSunMagText);
                list_parms.Add(null);
            }

            // When nothing is selected, no insert call is made and no message is shown.
            if (list_sqlText.Count != 0)
            {

                if (DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).TranExecuteNonQuery(list_sqlText, list_parms))
                {
                    MessageBox.Show("Image saved!");

                }
            }



            // After saving, the grids are cleared and both the popup and its restore control are
            // hidden. The selection lists are emptied the next time InitImage runs.
            InitControl();
            border_popup.Visibility = System.Windows.Visibility.Hidden;
            Back.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Ticking "All" rebuilds the list from every checkbox this panel created, so the list
        /// holds each path once. Unticking empties the list and unticks each box. The list is
        /// changed here directly rather than through cb_seqiu_Click.
        /// </summary>
        private void cb_seqiuAll_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked.Value)
            {
                list_seqiu.Clear();
                for (int i = 0; i < lt_seqiu.Count; i++)
                {
                    lt_seqiu[i].IsChecked = true;
                    list_seqiu.Add(lt_seqiu[i].Tag.ToString());
                }
            }
            else
            {
                list_seqiu.Clear();
                for (int i = 0; i < lt_seqiu.Count; i++)
                {
                    lt_seqiu[i].IsChecked = false;
                }
            }
        }

        /// <summary>
        /// The same select-all logic for the second panel, using lt_guangqiu and list_guangqiu.
        /// </summary>
        private void cb_guangqiuAll_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked.Value)
            {
                list_guangqiu.Clear();
                for (int i = 0; i < lt_guangqiu.Count; i++)
                {
                    lt_guangqiu[i].IsChecked = true;
                    list_guangqiu.Add(lt_guangqiu[i].Tag.ToString());
                }
            }
            else
            {
                list_guangqiu.Clear();
                for (int i = 0; i < lt_guangqiu.Count; i++)
                {
                    lt_guangqiu[i].IsChecked = false;
                }
            }
        }

        /// <summary>
        /// The same select-all logic for the third panel, using lt_rimian and list_rimian.
        /// </summary>
        private void cb_rimianAll_Click(object sender, RoutedEventArgs e)
        {
            if ((sender as CheckBox).IsChecked.Value)
            {
                list_rimian.Clear();
                for (int i = 0; i < lt_rimian.Count; i++)
                {
                    lt_rimian[i].IsChecked = true;
                    list_rimian.Add(lt_rimian[i].Tag.ToString());
                }
            }
            else
            {
                list_rimian.Clear();
                for (int i = 0; i < lt_rimian.Count; i++)
                {
                    lt_rimian[i].IsChecked = false;
                }
            }
        }

        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Closing clears the grids and hides both the popup and Back without saving anything.
            InitControl();
        }

        private void min_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Minimising hides the popup but keeps its grids and selections, and shows Back so the
            // user can restore it.
            border_popup.Visibility = System.Windows.Visibility.Hidden;
            Back.Visibility = System.Windows.Visibility.Visible;
        }

        private void minBack_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Restores the popup exactly as it was left when minimised.
            border_popup.Visibility = System.Windows.Visibility.Visible;
            Back.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// 初始化查询面板控件
        /// </summary>
        private void InitControl()
        {
            // InitPanel clears the grids but does not hide anything, so both visibility changes
            // are made here.
            InitPanel();
            border_popup.Visibility = System.Windows.Visibility.Hidden;
            Back.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Removes every generated column and child from the three image grids, unticks cb_Clear,
        /// and scrolls each panel back to its start. It has to run before InitImage, which only
        /// adds columns and children.
        /// </summary>
        private void InitPanel()
        {
            cb_Clear.IsChecked = false;
            grid_seqiu.ColumnDefinitions.Clear();
            grid_seqiu.Children.Clear();
            grid_guangqiu.ColumnDefinitions.Clear();
            grid_guangqiu.Children.Clear();
            grid_rimian.ColumnDefinitions.Clear();
            grid_rimian.Children.Clear();
            scrollViewer_seqiu.ScrollToLeftEnd();
            scrollViewer_guangqiu.ScrollToLeftEnd();
            scrollViewer_rimian.ScrollToLeftEnd();
        }

        /// <summary>
        /// Fills the three image panels, each in the same way: query image rows for a time window,
        /// widen the window once if too few rows come back, then add one column per row showing the
        /// image, a checkbox and a time label. With flag false, the window comes from Start. With
        /// flag true, it comes from the date pickers.
        /// </summary>
        private void InitImage(bool flag = false)
        {
            // The old checkboxes are about to be replaced, so the selections and checkbox lists
            // that refer to them are reset together.
            list_seqiu.Clear();
            list_guangqiu.Clear();
            list_rimian.Clear();
            lt_seqiu.Clear();
            lt_guangqiu.Clear();
            lt_rimian.Clear();

            string tablename_ESI304_Image = App.GetTable("T_SOHO_EIT_304_IMAGE");

            string selectSunSmoText = "";

            if (flag)
            {
                // The picker range covers whole days, from 0000 on the start date to 2359 on the
                // end date. Both pickers must have a date, or .Value throws.
                selectSunSmoText = "select * from " + tablename_ESI304_Image + " where day_hhmm>='" + dt_timestart.SelectedDate.Value.ToString("yyyyMMdd") + "0000' and day_hhmm<='" + dt_timeend.SelectedDate.Value.ToString("yyyyMMdd") + "2359' order by day_hhmm";
            }
            else
            {
                // The default window is Start minus 2 hours to Start plus 5 hours. For example,
                // Start 2012-03-07 10:00 gives "201203070800" to "201203071500". The strings are
                // fixed-width digits, so string comparison follows time order.
                selectSunSmoText = "select * from " + tablename_ESI304_Image + " where day_hhmm>='" + Start.AddHours(-2).ToString("yyyyMMddHHmm") + "' and day_hhmm<='" + Start.AddHours(5).ToString("yyyyMMddHHmm") + "' order by day_hhmm";
            }


            // This call has no try/catch, unlike InitData, so a query exception ends InitImage
            // before the other panels are filled.
            DataTable dTableSunSmo = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(selectSunSmoText);


            if (dTableSunSmo != null)
            {
                if (!flag)
                {
                    // Fewer than 5 images in the short window makes a single retry with Start ± 24
                    // hours. For example, 3 hits around 10:00 on 7 March lead to a requery from
                    // 10:00 on the 6th to 10:00 on the 8th. The retry result is used as it is.
                    if (dTableSunSmo.Rows.Count < 5)
                    {
                        selectSunSmoText = "select * from " + tablename_ESI304_Image + " where day_hhmm>='" + Start.AddHours(-24).ToString("yyyyMMddHHmm") + "' and day_hhmm<='" + Start.AddHours(24).ToString("yyyyMMddHHmm") + "' order by day_hhmm";
                        dTableSunSmo = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(selectSunSmoText);
                    }
                }

                // A 200-pixel column is added for every row, even when the file is missing, so
                // column i always matches row i. A missing file simply leaves that column blank.
                for (int i = 0; i < dTableSunSmo.Rows.Count; i++)
                {
                    ColumnDefinition col = new ColumnDefinition();
                    col.Width = new GridLength(200);
                    grid_seqiu.ColumnDefinitions.Add(col);

                    // Column 1 of the image row is a relative path, joined to the configured
                    // file-server prefix and then checked on disk.
                    if (File.Exists(App.GetValueFromConfig(App._FileServer) + dTableSunSmo.Rows[i][1].ToString()))
                    {
                        string imgPath = App.GetValueFromConfig(App._FileServer) + dTableSunSmo.Rows[i][1].ToString();
                        BitmapImage sourceBitmapImage = new BitmapImage(new Uri(imgPath, UriKind.Absolute));

                        Image image = new Image();
                        image.Height = 200;
                        image.Width = 200;
                        grid_seqiu.Children.Add(image);
                        Grid.SetColumn(image, i);
                        image.Source = sourceBitmapImage;

                        TextBlock tb = new TextBlock();
                        // The label comes from the file name: the 13 characters after the last
                        // "/", with underscores removed. For example, "20120307_1000..." gives
                        // "201203071000", shown as "2012/03/07 10:00". Names that are too short,
                        // or that do not parse, make this line throw.
                        tb.Text = StringOperate.ToDateTime(dTableSunSmo.Rows[i][1].ToString().Substring(dTableSunSmo.Rows[i][1].ToString().LastIndexOf("/") + 1, 13).Replace("_", "")).Value.ToString("yyyy/MM/dd HH:mm");
                        tb.Tag = dTableSunSmo.Rows[i][1].ToString();
                        CheckBox cb = new CheckBox();
                        // The Tag keeps the relative path, not the full one. That relative path is
                        // what the selection lists hold and what Confirm_Click writes to the cache
                        // tables.
                        cb.Tag = dTableSunSmo.Rows[i][1].ToString();
                        cb.Click += cb_seqiu_Click;
                        grid_seqiu.Children.Add(cb);
                        cb.HorizontalAlignment = HorizontalAlignment.Left;
                        cb.VerticalAlignment = VerticalAlignment.Center;
                        // The checkbox (left-aligned) and the time label (centred) share row 1 of
                        // column i, under the image, which is in row 0 by default.
                        Grid.SetColumn(cb, i);
                        Grid.SetRow(cb, 1);
                        // Kept so cb_seqiuAll_Click can reach this box.
                        lt_seqiu.Add(cb);
                        grid_seqiu.Children.Add(tb);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Grid.SetColumn(tb, i);
                        Grid.SetRow(tb, 1);
                    }
                }
                // For 1 to 4 rows, a filler column of (4 − n) × 250 + 2 pixels is added. For
                // example, n = 2 gives 502 and n = 4 gives 2. No filler is added when there are no
                // rows or 5 or more.
                if (dTableSunSmo.Rows.Count < 5 && dTableSunSmo.Rows.Count != 0)
                {
                    ColumnDefinition col = new ColumnDefinition();
                    col.Width = new GridLength((4 - dTableSunSmo.Rows.Count) * 250 + 2);
                    grid_seqiu.ColumnDefinitions.Add(col);
                }
            }

            // The second panel combines two sources: MDI rows before 2011 and HMI rows from 2011
            // on.
            string tablename_MDI_MAG_Image = App.GetTable("T_SOHO_DOPPLER_MAG_IMAGE");
            string tablename_HMI_MAG_Image = App.GetTable("T_SDO_HMI_MAG_IMAGE");

            string selectSunPhotoText = "";
            if (flag)
            {
                // The inner UNION takes MDI rows with day_hhmm before 201101010000 and HMI rows
                // with pixel=1024 from 20110101000000 on. HMI's 14-character day_hhmmss is cut to
                // 12 characters so both sides compare on the same day_hhmm width. UNION also
                // removes duplicate rows, and the outer query then applies the time window.
                selectSunPhotoText = "select * from (select * from " + tablename_MDI_MAG_Image + " where day_hhmm<'201101010000' union select substr(t.day_hhmmss, 1, 12) day_hhmm, t.path from " + tablename_HMI_MAG_Image + " t where t.pixel=1024 and t.day_hhmmss>='20110101000000') where day_hhmm>='" + dt_timestart.SelectedDate.Value.ToString("yyyyMMdd") + "0000' and day_hhmm<='" + dt_timeend.SelectedDate.Value.ToString("yyyyMMdd") + "2359'  order by day_hhmm";
            }
            else
            {
                // The same two-source union, limited to Start − 2 hours to Start + 5 hours.
                selectSunPhotoText = "select * from (select * from " + tablename_MDI_MAG_Image + " where day_hhmm<'201101010000' union select substr(t.day_hhmmss, 1, 12) day_hhmm, t.path from " + tablename_HMI_MAG_Image + " t where t.pixel=1024 and t.day_hhmmss>='20110101000000') where day_hhmm>='" + Start.AddHours(-2).ToString("yyyyMMddHHmm") + "' and day_hhmm<='" + Start.AddHours(5).ToString("yyyyMMddHHmm") + "' order by day_hhmm";
            }


            DataTable dTableSunPhoto = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(selectSunPhotoText);


            if (dTableSunPhoto != null)
            {
                if (!flag)
                {
                    // The same retry with ± 24 hours as the first panel when fewer than 5 rows are
                    // found.
                    if (dTableSunPhoto.Rows.Count < 5)
                    {
                        selectSunPhotoText = "select * from (select * from " + tablename_MDI_MAG_Image + " where day_hhmm<'201101010000' union select substr(t.day_hhmmss, 1, 12) day_hhmm, t.path from " + tablename_HMI_MAG_Image + " t where t.pixel=1024 and t.day_hhmmss>='20110101000000') where day_hhmm>='" + Start.AddHours(-24).ToString("yyyyMMddHHmm") + "' and day_hhmm<='" + Start.AddHours(24).ToString("yyyyMMddHHmm") + "' order by day_hhmm";
                        dTableSunPhoto = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(selectSunPhotoText);
                    }
                }

                // The column, image, checkbox and label layout is the same as the first panel, but
                // goes into grid_guangqiu and lt_guangqiu.
                for (int i = 0; i < dTableSunPhoto.Rows.Count; i++)
                {
                    ColumnDefinition col = new ColumnDefinition();
                    col.Width = new GridLength(200);
                    grid_guangqiu.ColumnDefinitions.Add(col);

                    if (File.Exists(App.GetValueFromConfig(App._FileServer) + dTableSunPhoto.Rows[i][1].ToString()))
                    {
                        string imgPath = App.GetValueFromConfig(App._FileServer) + dTableSunPhoto.Rows[i][1].ToString();
                        BitmapImage sourceBitmapImage = new BitmapImage(new Uri(imgPath, UriKind.Absolute));

                        Image image = new Image();
                        image.Height = 200;
                        image.Width = 200;
                        grid_guangqiu.Children.Add(image);
                        Grid.SetColumn(image, i);
                        image.Source = sourceBitmapImage;

                        TextBlock tb = new TextBlock();
                        // The label uses the same file-name rule, so HMI and MDI file names must
                        // both begin with the 13-character time pattern.
                        tb.Text = StringOperate.ToDateTime(dTableSunPhoto.Rows[i][1].ToString().Substring(dTableSunPhoto.Rows[i][1].ToString().LastIndexOf("/") + 1, 13).Replace("_", "")).Value.ToString("yyyy/MM/dd HH:mm");
                        tb.Tag = dTableSunPhoto.Rows[i][1].ToString();
                        CheckBox cb = new CheckBox();
                        cb.Tag = dTableSunPhoto.Rows[i][1].ToString();
                        cb.Click += cb_guangqiu_Click;
                        grid_guangqiu.Children.Add(cb);
                        cb.HorizontalAlignment = HorizontalAlignment.Left;
                        cb.VerticalAlignment = VerticalAlignment.Center;
                        Grid.SetColumn(cb, i);
                        Grid.SetRow(cb, 1);
                        lt_guangqiu.Add(cb);
                        grid_guangqiu.Children.Add(tb);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Grid.SetColumn(tb, i);
                        Grid.SetRow(tb, 1);
                    }
                }
                // The same filler width rule, based on the row count after any retry.
                if (dTableSunPhoto.Rows.Count < 5 && dTableSunPhoto.Rows.Count != 0)
                {
                    ColumnDefinition col = new ColumnDefinition();
                    col.Width = new GridLength((4 - dTableSunPhoto.Rows.Count) * 250 + 2);
                    grid_guangqiu.ColumnDefinitions.Add(col);
                }
            }

            // The third panel reads a single table, T_SOHO_LASCO_C3_IMAGE, with the same window
            // rules as the first panel.
            string tablename_LASCO_C3_IMAGE = App.GetTable("T_SOHO_LASCO_C3_IMAGE");

            string selectSunMagText = "";

            if (flag)
            {
                selectSunMagText = "select * from " + tablename_LASCO_C3_IMAGE + " where day_hhmm>='" + dt_timestart.SelectedDate.Value.ToString("yyyyMMdd") + "0000' and day_hhmm<='" + dt_timeend.SelectedDate.Value.ToString("yyyyMMdd") + "2359'  order by day_hhmm";
            }
            else
            {
                selectSunMagText = "select * from " + tablename_LASCO_C3_IMAGE + " where day_hhmm>='" + Start.AddHours(-2).ToString("yyyyMMddHHmm") + "' and day_hhmm<='" + Start.AddHours(5).ToString("yyyyMMddHHmm") + "' order by day_hhmm";
            }


            DataTable dTableSunMag = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(selectSunMagText);


            if (dTableSunMag != null)
            {
                if (!flag)
                {
                    // The same retry with ± 24 hours when fewer than 5 rows are found.
                    if (dTableSunMag.Rows.Count < 5)
                    {
                        selectSunMagText = "select * from " + tablename_LASCO_C3_IMAGE + " where day_hhmm>='" + Start.AddHours(-24).ToString("yyyyMMddHHmm") + "' and day_hhmm<='" + Start.AddHours(24).ToString("yyyyMMddHHmm") + "' order by day_hhmm";
                        dTableSunMag = DbFactory.GetOperator(PlotChart.DbType.OraOdp, App.GetValueFromConfig(App.connKey)).ExecuteDataTable(selectSunMagText);
                    }
                }

                // The same layout, filling grid_rimian and lt_rimian, with checkbox clicks going
                // to cb_rimian_Click.
                for (int i = 0; i < dTableSunMag.Rows.Count; i++)
                {
                    ColumnDefinition col = new ColumnDefinition();
                    col.Width = new GridLength(200);
                    grid_rimian.ColumnDefinitions.Add(col);

                    if (File.Exists(App.GetValueFromConfig(App._FileServer) + dTableSunMag.Rows[i][1].ToString()))
                    {
                        string imgPath = App.GetValueFromConfig(App._FileServer) + dTableSunMag.Rows[i][1].ToString();
                        BitmapImage sourceBitmapImage = new BitmapImage(new Uri(imgPath, UriKind.Absolute));

                        Image image = new Image();
                        image.Height = 200;
                        image.Width = 200;
                        grid_rimian.Children.Add(image);
                        Grid.SetColumn(image, i);
                        image.Source = sourceBitmapImage;

                        TextBlock tb = new TextBlock();
                        tb.Text = StringOperate.ToDateTime(dTableSunMag.Rows[i][1].ToString().Substring(dTableSunMag.Rows[i][1].ToString().LastIndexOf("/") + 1, 13).Replace("_", "")).Value.ToString("yyyy/MM/dd HH:mm");
                        tb.Tag = dTableSunMag.Rows[i][1].ToString();
                        CheckBox cb = new CheckBox();
                        cb.Tag = dTableSunMag.Rows[i][1].ToString();
                        cb.Click += cb_rimian_Click;
                        grid_rimian.Children.Add(cb);
                        cb.HorizontalAlignment = HorizontalAlignment.Left;
                        cb.VerticalAlignment = VerticalAlignment.Center;
                        Grid.SetColumn(cb, i);
                        Grid.SetRow(cb, 1);
                        lt_rimian.Add(cb);
                        grid_rimian.Children.Add(tb);
                        tb.HorizontalAlignment = HorizontalAlignment.Center;
                        tb.VerticalAlignment = VerticalAlignment.Center;
                        Grid.SetColumn(tb, i);
                        Grid.SetRow(tb, 1);
                    }
                }
                // The same filler width rule for the third grid.
                if (dTableSunMag.Rows.Count < 5 && dTableSunMag.Rows.Count != 0)
                {
                    ColumnDefinition col = new ColumnDefinition();
                    col.Width = new GridLength((4 - dTableSunMag.Rows.Count) * 250 + 2);
                    grid_rimian.ColumnDefinitions.Add(col);
                }
            }
        }

        /// <summary>
        /// Rebuilds all three panels from the date pickers' whole-day range. InitPanel runs first
        /// because InitImage(true) only adds columns, so without it the new images would be
        /// appended after the old ones.
        /// </summary>
        private void Bt_CheckSe_Click(object sender, RoutedEventArgs e)
        {
            InitPanel();
            InitImage(true);
        }
    }
}
