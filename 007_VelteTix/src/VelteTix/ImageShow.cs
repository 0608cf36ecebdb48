/*
 * Shows one image at a time from a set of time-stamped image files listed in a database table, and
 * pages through them when the picture is clicked. Assigning InfoXml drives the load: GetTableInfo
 * reads the table name, time range, and time and path field names from the XML. SetData then reads
 * an index table, resolves the real table and connection key through GetTable, queries rows newest
 * first, and keeps only rows whose file exists and whose time parses. The resulting time-to-path
 * map and the position datasIter are the shared state. Mouse movement over the picture picks a
 * direction, and clicks move through the map, updating the bitmap, the time label, CurImgTime and
 * the path that SaveImage copies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Configuration;
using System.Xml.Linq;
using PlotChart;
using System.IO;

namespace VelteTix
{
    public partial class ImageShow : UserControl
    {
        /// <summary>
        /// 信息
        /// </summary>
        public XElement InfoXml
        {
            // The value is always stored, but loading runs only when it is non-null and pb still
            // exists, so after Release an assignment just stores the XML. If GetTableInfo fails,
            // the previous images and position stay in place.
            set
            {
                _InfoXml = value;
                if (_InfoXml != null && null != pb)
                {
                    //获得表信息
                    if (GetTableInfo(_InfoXml))
                    {
                        //设置数据
                        this.SetData();
                    }
                }
            }
            get
            {
                return _InfoXml;
            }
        }
        private XElement _InfoXml;
        /// <summary>
        /// 当前图片保存路径，不存在返回null
        /// </summary>
        public string CurImgPath
        {
            get {
                // The disk is checked on every read, so this is null before any image has been
                // loaded and also once the current file has been removed.
                if (File.Exists(_CurImgPath))
                {
                    return _CurImgPath;
                }
                else
                {
                    return null;
                }
            }
        }
        private string _CurImgPath = "";
        /// <summary>
        /// 当前图片时间
        /// </summary>
        public DateTime CurImgTime
        {
            get { return _CurImgTime; }
        }
        private DateTime _CurImgTime = new DateTime();

        //其他数据
        private DateTime startTime = new DateTime();
        /// <summary>
        /// startTime and endTime bound the query. GetTableInfo treats DateTime's default value as
        /// not set, so both must be replaced before loading proceeds.
        /// </summary>
        private DateTime endTime = new DateTime();
        /// <summary>
        /// tableName is the upper-cased Name attribute and is used as the lookup key for GetTable,
        /// not directly as a table name in the SQL.
        /// </summary>
        private string tableName = "";
        private string timeField = "";
        private string pathField = "";
        /// <summary>
        /// timeFormat formats the range bounds in the query and also renders the time label.
        /// </summary>
        private string timeFormat = "";
        /// <summary>
        /// fileServer starts as the Path field's FileServer attribute and is replaced by the index
        /// row's FILESERVER column when that column is not blank.
        /// </summary>
        private string fileServer = "";

        /// <summary>
        /// tableIndex is refilled from the index table on each load, and GetTable searches it by
        /// INDEX_NAME.
        /// </summary>
        DataTable tableIndex = new DataTable();
        /// <summary>
        /// connKey is set by GetTable from the matched row's DB_NAME column and is the appSettings
        /// key for the image query's connection string. It is empty when no row matches.
        /// </summary>
        string connKey = "";

        /// <summary>
        /// 翻页方向
        /// </summary>
        enum PreOrNext { Pre, Next }
        /// <summary>
        /// turnDirection holds Pre, the first enum member, until the mouse first moves over the
        /// picture.
        /// </summary>
        private PreOrNext turnDirection;

        /// <summary>
        /// 所有数据
        /// </summary>
        private Dictionary<DateTime, string> datas = new Dictionary<DateTime, string>();
        /// <summary>
        /// 当前图片
        /// </summary>
        private int datasIter = -1;

        public ImageShow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empties and drops the index table, the image map and the picture box reference,
        /// swallowing any exception. Afterwards TurnAround does nothing because datas is null, and
        /// InfoXml no longer loads because pb is null.
        /// </summary>
        public void Release()
        {
            try
            {
                if (null != tableIndex)
                {
                    tableIndex.Clear();
                    tableIndex = null;
                }
                if (null != datas)
                {
                    datas.Clear();
                    datas = null;
                }
                if (null != pb)
                {
                    pb.Image = null;
                    pb = null;
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies the current image file to a path chosen in a save dialog and returns true only
        /// when the copy finishes. The filter comes from the file's extension, so ".png" gives
        /// "png(*.png)|*.png", and a file without an extension falls back to a jpg filter. Returns
        /// false at once when no current file exists.
        /// </summary>
        public bool SaveImage()
        {
            bool flag = false;
            if (File.Exists(_CurImgPath))
            {
                FileInfo fi = new FileInfo(_CurImgPath);
                string ext = fi.Extension;
                SaveFileDialog fileDialog = new SaveFileDialog();
                fileDialog.Title = "选择保存路径";
                fileDialog.Filter = (!String.IsNullOrEmpty(ext) && ext.Length > 1) ? ext.Substring(1, ext.Length - 1) + "(*" + ext + ")|*" + ext : "jpg(*.jpg)|*.jpg";
                if (DialogResult.OK == fileDialog.ShowDialog())
                {
                    //我靠，pb.Image.Save不靠谱，直接拷贝
                    try
                    {
                        // The existing target is deleted first because File.Copy without overwrite
                        // throws when the target exists. If that delete fails silently, the copy's
                        // exception is reported in the message box instead.
                        if (File.Exists(fileDialog.FileName))
                        {
                            try
                            {
                                File.Delete(fileDialog.FileName);
                            }
                            catch { }
                        }
                        File.Copy(_CurImgPath, fileDialog.FileName);
                        flag = true;
                    }
                    catch (Exception e1)
                    {
                        MessageBox.Show("ImageShow\r\n错误信息:" + e1.Message);
                    }
                    finally { }
                }
            }
            return flag;
        }

        #region 其他函数
        /// <summary>
        /// 控件大小改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageShow_SizeChanged(object sender, EventArgs e)
        {
            // Centres the time label over the middle column by taking off the two fixed 64-pixel
            // side columns (128 in total). For Width 715 and an empty label of width 0, X is (715
            // - 128 - 0) / 2 = 293 with integer division, and the left margin becomes 253.
            Point showPoint = new Point((this.Width - 128 - timeLB.Width) / 2, 0);
            timeLB.Margin = new Padding(showPoint.X - 40, 0, 0, 0);
        }
        /// <summary>
        /// 获得表数据
        /// </summary>
        /// <param name="xl"></param>
        /// <returns></returns>
        private bool GetTableInfo(XElement xl)
        {
            // Returns true only when the table name, time field, path field and format are all
            // non-empty and both times were resolved. A missing attribute, or a missing Time or
            // Path field, makes a lookup throw; that exception is caught and shown, and the method
            // returns false.
            bool flag = false;
            try
            {
                //表名
                tableName = xl.Attribute("Name").Value.ToUpper();
                //开始时间
                string stimeRange = xl.Attribute("BeginTime").Value;
                Nullable<DateTime> stime = ChartUtil.DrawChart.GetStartByTimeRange(stimeRange);
                // When the range cannot be resolved, startTime keeps its earlier value. The final
                // check fails only if that value is still DateTime's default.
                if (null != stime)
                {
                    startTime = (DateTime)stime;
                }
                else
                {
                    MessageBox.Show("ImageShow\r\n错误信息:根据时间间隔获取开始时间错误！");
                }
                //结束时间
                string etimeRange = xl.Attribute("EndTime").Value;
                Nullable<DateTime> etime = ChartUtil.DrawChart.GetStartByTimeRange(etimeRange);
                if (null != etime)
                {
                    endTime = (DateTime)etime;
                }
                else
                {
                    MessageBox.Show("ImageShow\r\n错误信息:根据时间间隔获取结束时间错误！");
                }
                //时间字段
                IEnumerable<XElement> timeField_list = from cxl in xl.Elements("Field").Cast<XElement>()
                                                       where cxl.Attribute("Type").Value == "Time"
                                                       select cxl;
                if (null != timeField_list)
                {
                    // Only the first Field of Type Time is used, and any later ones are ignored.
                    timeField = timeField_list.ElementAt(0).Attribute("Name").Value;
                    timeFormat = timeField_list.ElementAt(0).Attribute("Format").Value;
                }
                //路径
                IEnumerable<XElement> pathField_list = from cxl in xl.Elements("Field").Cast<XElement>()
                                                       where cxl.Attribute("Type").Value == "Path"
                                                       select cxl;
                if (null != pathField_list)
                {
                    // Likewise only the first Path field counts, and its FileServer value may be
                    // replaced later in GetTable.
                    fileServer = pathField_list.ElementAt(0).Attribute("FileServer").Value;
                    pathField = pathField_list.ElementAt(0).Attribute("Name").Value;
                }
                if (!String.IsNullOrEmpty(tableName) && !String.IsNullOrEmpty(timeField) &&
                    !String.IsNullOrEmpty(pathField) && !String.IsNullOrEmpty(timeFormat) &&
                    (!String.IsNullOrEmpty(timeFormat)) && (!startTime.Equals(new DateTime())) && (!endTime.Equals(new DateTime())))
                {
                    flag = true;
                }
            }
            catch(Exception e1) 
            {
                MessageBox.Show("ImageShow\r\n错误信息:" + e1.Message);
            }
            return flag;
        }
        /// <summary>
        /// 设置信息
        /// </summary>
        private void SetData()
        {
            //清空界面全局变量和原界面信息
            datas.Clear();
            // The map is cleared and datasIter reset to -1 first, so if the query finds nothing,
            // paging stays disabled and no earlier image is shown.
            timeLB.Text = null;
            pb.Image = null;
            datasIter = -1;

            //获得索引表的信息
            GetIndexTableInfo();
            //执行表查询
            string sql = "select " + timeField + "," + pathField +
                         " from " + GetTable(tableName) + " where " +
                         timeField + " >= '" + startTime.ToString(timeFormat) + "'" +
                         " and " + timeField + " < '" + endTime.AddDays(1).ToString(timeFormat) + "'" +
                         " order by " + timeField + " desc";
            // GetTable fills connKey while the SQL string above is built, so this call must come
            // after it. Times are compared as strings in timeFormat, from startTime inclusive up
            // to the day after endTime exclusive, newest first.
            DataTable dt = DbFactory.GetOperator(PlotChart.DbType.Oracle, ConfigurationManager.AppSettings[connKey]).ExecuteDataTable(sql, null) ;

            //加载到可查询图片
            //{判断，获得服务器路径，检查是否存在}
            if (dt != null && dt.Rows.Count > 0)
            {
                // fileServer names an appSettings key, and its value is the path prefix. Stored
                // paths have '/' changed to the system's separator, e.g. on Windows prefix
                // "\\srv\img" plus "/a/b.png" gives "\\srv\img\a\b.png".
                string path_server = ConfigurationManager.AppSettings.Get(fileServer);
                DateTime? time;
                string fullpath = "";
                // Column 0 is the time field and column 1 is the path field, following the select
                // order. Rows whose file is missing or whose time text fails to parse are skipped.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    fullpath = path_server + dt.Rows[i][1].ToString().Replace('/', Path.DirectorySeparatorChar);
                    if (File.Exists(fullpath))
                    {
                        time = str2DateTime(dt.Rows[i][0].ToString());
                        if (null != time)
                        {
                            try
                            {
                                // Adding a time that is already in the map throws, and that
                                // exception is ignored, so for duplicate times only the first row
                                // in query order is kept.
                                datas.Add((DateTime)time, fullpath);
                            }
                            catch (Exception)
                            { }
                        }
                        else
                        { }
                    }
                    else
                    { }
                }
                if (datas.Count > 0)
                {
                    // ElementAt(0) takes the map's first entry in enumeration order, and rows were
                    // added newest first.
                    datasIter = 0;
                    _CurImgTime = datas.ElementAt(datasIter).Key;
                    _CurImgPath = datas.ElementAt(datasIter).Value;
                    timeLB.Text = _CurImgTime.ToString(timeFormat);
                    pb.Image = new Bitmap(_CurImgPath);
                }
            }
            else 
            {
                MessageBox.Show("ImageShow\r\n错误信息:查询信息为空！\r\nsql为"+sql);
            }
        }

        /// <summary>
        /// 获得索引表信息
        /// </summary>
        private void GetIndexTableInfo() 
        {
            // Reads the whole index table through the connection string stored under the
            // appSettings key usesmdb, replacing tableIndex on every load.
            string SQL = "SELECT * FROM T_TABLE_INDEX T";
            tableIndex = DbFactory.GetOperator(PlotChart.DbType.Oracle, ConfigurationManager.AppSettings["usesmdb"].ToString()).ExecuteDataTable(SQL, null);
        }
        /// <summary>
        /// 根据表盘获得表信息
        /// </summary>
        /// <param name="indexName"></param>
        /// <returns></returns>
        private string GetTable(string indexName)
        {
            // Matches INDEX_NAME against indexName with spaces removed and upper-cased, so "ab cd"
            // looks up "ABCD". The first matching row supplies TABLE_NAME as the result, DB_NAME
            // into connKey, and a non-blank FILESERVER into fileServer. With no match, indexing
            // [0] throws and the catch swallows it, leaving the result and connKey empty.
            string strRet = "";
            connKey = "";

            try
            {
                strRet = tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["TABLE_NAME"].ToString();
                connKey = tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["DB_NAME"].ToString();
                if (tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["FILESERVER"].ToString().Trim() != "")
                {
                fileServer = tableIndex.Select("INDEX_NAME='" + indexName.Replace(" ", "").ToUpper() + "'")[0]["FILESERVER"].ToString().Trim();
                }
            }
            catch {}

            return strRet;
        }

        /// <summary>
        /// Strips spaces, dashes and colons, then reads the remaining digits by position as yyyy,
        /// MM, dd, HH, mm and ss. Missing trailing parts default to month 1, day 1 and zero time.
        /// For a "yyyy-MM-dd HH:mm" value, 12 digits remain, and case 12 builds year, month, day,
        /// hour and minute with zero seconds. An odd length, or one outside 4 to 14, returns null,
        /// and non-digit characters make Int32.Parse throw, which is not caught here.
        /// </summary>
        private DateTime? str2DateTime(string str) 
        {
            DateTime newTime = new DateTime();
            string s = str.Replace(" ", "").Replace("-", "").Replace(":", "");
            int len = s.Length;
            //偶数&&范围内
            if (len % 2 == 0 && len >= 4 && len <= 14)
            {
                //暴力封装
                switch (len)
                {
                    case 4:
                        newTime = new DateTime(Int32.Parse(s.Substring(0, 4)), 1, 1);
                        break;
                    case 6:
                        newTime = new DateTime(Int32.Parse(s.Substring(0, 4)), Int32.Parse(s.Substring(4, 2)), 1);
                        break;
                    case 8:
                        newTime = new DateTime(Int32.Parse(s.Substring(0, 4)), Int32.Parse(s.Substring(4, 2)), Int32.Parse(s.Substring(6, 2)), 0, 0, 0);
                        break;
                    case 10:
                        newTime = new DateTime(Int32.Parse(s.Substring(0, 4)), Int32.Parse(s.Substring(4, 2)), Int32.Parse(s.Substring(6, 2)), 
                            Int32.Parse(s.Substring(8, 2)), 0, 0);
                        break;
                    case 12:
                        newTime = new DateTime(Int32.Parse(s.Substring(0, 4)), Int32.Parse(s.Substring(4, 2)), Int32.Parse(s.Substring(6, 2)), 
                            Int32.Parse(s.Substring(8, 2)), Int32.Parse(s.Substring(10, 2)), 0);
                        break;
                    case 14:
                        newTime = new DateTime(Int32.Parse(s.Substring(0, 4)), Int32.Parse(s.Substring(4, 2)), Int32.Parse(s.Substring(6, 2)), 
                            Int32.Parse(s.Substring(8, 2)), Int32.Parse(s.Substring(10, 2)), Int32.Parse(s.Substring(12, 2)));
                        break;
                    default:
                        return null;
                }
            }
            else 
            {
                return null;
            }
            return newTime;
        }
        #endregion

        #region 翻页
        /// <summary>
        /// 图片点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_Click(object sender, EventArgs e)
        {
            TurnAround();
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_MouseMove(object sender, MouseEventArgs e)
        {
            // Converts the screen mouse position to picture coordinates. For a 581-pixel-wide
            // picture, X from 1 to 289 counts as the left half, and X of 0 or of 290 and above
            // counts as the right.
            Point p = pb.PointToClient(MousePosition);
            //左半部分，后一张
            if (p.X > 0 && p.X < pb.Width / 2)
            {
                // Next moves datasIter up, toward older entries given the newest-first order.
                turnDirection = PreOrNext.Next;
                rpb.Visible = false;
                lpb.Visible = true;
            }
            else
            {
                turnDirection = PreOrNext.Pre;
                rpb.Visible = true;
                lpb.Visible = false;
            }
        }

        /// <summary>
        /// 鼠标移出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pb_MouseLeave(object sender, EventArgs e)
        {
            rpb.Visible = false;
            lpb.Visible = false;
        }

        /// <summary>
        /// 翻页
        /// </summary>
        private void TurnAround()
        {
            // Does nothing before an image is loaded (datasIter is -1) or after Release. At either
            // end the index stays where it is, but the same image is still reloaded from disk.
            if (null != datas && datas.Count > 0 && datasIter >= 0 && datasIter <= datas.Count - 1)
            {
                switch (turnDirection)
                {
                    case PreOrNext.Pre:
                        if (datasIter > 0)
                        {
                            datasIter--;
                        }
                        break;
                    case PreOrNext.Next:
                        if (datasIter < datas.Count - 1)
                        {
                            datasIter++;
                        }
                        break;
                }
                //设置图片和时间
                _CurImgTime = datas.ElementAt(datasIter).Key;
                _CurImgPath = datas.ElementAt(datasIter).Value;
                timeLB.Text = _CurImgTime.ToString(timeFormat);
                // Each page turn creates a new Bitmap and disposes the previous one.
                Image oldImage = pb.Image;
                pb.Image = new Bitmap(_CurImgPath);
                if (null != oldImage)
                {
                    oldImage.Dispose();
                }
            }
        }

        /// <summary>
        /// Both arrow images page in the direction last set by pb_MouseMove, not by which arrow was
        /// clicked.
        /// </summary>
        private void lpb_Click(object sender, EventArgs e)
        {
            TurnAround();
        }

        private void rpb_Click(object sender, EventArgs e)
        {
            TurnAround();
        }
        #endregion
    }
}
