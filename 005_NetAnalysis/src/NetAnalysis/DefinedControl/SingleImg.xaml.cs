/*
 * A WPF user control that shows one image at a time from a table of (time, path) rows for a
 * DataConfig, and steps through them with previous and next buttons. SetDatas runs the query
 * through ChartData, sorts rows newest first, and lets RemoveNotExist turn each path into a full
 * file path and drop rows whose file is missing. GetNext then shows the first existing row. The
 * fields _curNum, _path, _date and curItem form a cursor shared by every navigation method, and
 * SetNull resets it. SingleImgXml must be set before CreateByXml applies the decode width and
 * background, and the silence flag suppresses all message boxes.
 */
using NetAnalysis.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace NetAnalysis.DefinedControl
{
    /// <summary>
    /// SingleImg.xaml 的交互逻辑
    /// </summary>
    public partial class SingleImg : UserControl, IDisposable
    {
        #region 公有变量
        public XElement SingleImgXml = null;
        #endregion

        #region 私有变量
        /// <summary>
        /// Only compared in Pre_Click and Next_Click against _date.
        /// </summary>
        private string _preDate = default(DateTime).ToString();
        private string _date = default(DateTime).ToShortDateString();
        private string _path = "";
        /// <summary>
        /// Direction of the last step, used by Pre_Click/Next_Click. A reload resets it to Previous.
        /// </summary>
        private curSelectedItem curItem = curSelectedItem.Previous;

        /// <summary>
        /// Width in pixels that LoadImages decodes each picture to, taken from the picWidth XML
        /// element.
        /// </summary>
        private int _picWidth = 1024;
        private MemoryStream _ms = null;
        private DataConfig _dc = null;
        private DataTable _dt = null;
        /// <summary>
        /// Row index in _dt of the image on screen; -1 means nothing is shown, so the first
        /// Previous step starts at row 0.
        /// </summary>
        private int _curNum = -1;
        private bool _isDisposed = false;
        private bool _isSilence = false;  //不弹任何框
        #endregion

        #region 自定义委托
        public delegate void WaitDelegate(string srcpath);
        public delegate void StopWaitDelegate();
        #endregion

        enum curSelectedItem
        {
            Previous = 0,
            Next = 1
        }

        public SingleImg()
		{
			InitializeComponent();
		}

        #region 属性
        //背景
        private string _bgColor
        {
            get
            {
                // Assumes the background is a SolidColorBrush and returns it as "A,R,G,B".
                var tmpc = ((System.Windows.Media.SolidColorBrush)bgGrid.Background).Color;
                return Color2string(tmpc);
            }
            set
            {
                // Opaque white is the fallback used when the text cannot be parsed.
                var tmpc = System.Windows.Media.Color.FromRgb(0xFF, 0xFF, 0xFF);
                var tmp = string2Color(value, tmpc);
                var sb1 = new System.Windows.Media.SolidColorBrush(tmp);
                bgGrid.Background = sb1;
            }
        }
        #endregion

        #region 公有函数
        public void SetSilence(bool IsSilence)
        {
            _isSilence = IsSilence;
        }
        public void CreateByXml()
        {
            SetConfig(SingleImgXml);
        }

        public DataConfig GetDataConfig()
        {
            return _dc;
        }

        public int GetCurSelNum()
        {
            return _curNum;
        }

        public string GetCurImg()
        {
            // Returns the full path of the shown image, or an empty string when nothing is shown.
            if (!string.IsNullOrEmpty(_path.Trim()))
            {
                return _path;
            }

            return "";
        }

        public string GetCurTime()
        {
            if (!string.IsNullOrEmpty(_date.Trim()))
            {
                return _date;
            }

            return "";
        }

        public void SetDatas(DataConfig dc)
        {
            // The cursor and table are cleared before querying, so a failed query leaves the
            // control empty. SetNull also sets the direction to Previous, so GetNext starts at row
            // 0, the newest entry.
            SetNull();
            _dc = dc;
            DataTable resdt = ChartData.GetConfigDataInit(dc);

            if (resdt != null && resdt.Rows.Count > 0)
            {
                System.Data.DataView dv = resdt.DefaultView;
                // Descending on the first (time) column puts the newest entry at row 0; higher
                // indexes are older.
                dv.Sort = resdt.Columns[0].ColumnName + " desc";
                _dt = dv.ToTable();
                _dt = RemoveNotExist(_dt, _dc.FileServer);     //去掉不存在的文件的记录将 CALL RemoveNotExist函数
                _curNum = -1;
                GetNext(curItem);
            }
            else
            {
                SetNull();
                if (!_isSilence)
                {
                    MessageBox.Show("No Data!");
                }
            }
        }

        //重载查询
        public List<string> SetDatas(DateTime startdate, DateTime enddate)
        {
            // Relies on _dc stored by the earlier SetDatas(DataConfig) call and queries only the
            // given time range.
            DataTable resdt = ChartData.GetConfigDataQuery(_dc, startdate.ToString(), enddate.ToString());
            var reslist = new List<string>();
            if (resdt != null && resdt.Rows.Count > 0)
            {
                System.Data.DataView dv = resdt.DefaultView;

                dv.Sort = resdt.Columns[0].ColumnName + " desc";

                _dt = dv.ToTable();

                _dt = RemoveNotExist(_dt, _dc.FileServer);                      //去掉不存在的文件的记录将 CALL RemoveNotExist函数

                _curNum = -1;
                curItem = curSelectedItem.Previous;
                GetNext(curItem);
                // The returned labels are in the same order as _dt, so a list index can be passed
                // straight to SetDatas(int).
                reslist = DateConvete(_dt, _dc.TimeFormat);
            }
            else
            {
                SetNull();
                if (!_isSilence)
                {
                    MessageBox.Show("No Data!");
                }
            }

            return reslist;
        }

        public void SetDatas(int num)
        {
            // Indexes outside the table, or a call with no table loaded, are ignored. The file is
            // not checked again; if loading fails LoadImages returns null and the image is
            // cleared.
            if (num > -1 && _dt != null && num < _dt.Rows.Count)
            {
                // Moving to a higher index means moving to older entries. The direction is kept
                // for the Pre/Next buttons.
                if (num > _curNum)
                {
                    curItem = curSelectedItem.Previous;
                }
                else
                {
                    curItem = curSelectedItem.Next;
                }

                string p = _dt.Rows[num][1].ToString();
                ImgShow.Source = LoadImages(p);
                _path = p;
                _date = _dt.Rows[num][0].ToString();
                _curNum = num;
            }
        }

        ~SingleImg()
        {
            // Both the finalizer and explicit calls go through the _isDisposed flag, so the stream
            // is disposed at most once.
            Dispose();
        }

        public void Dispose()
        {
            if (!_isDisposed)
            {
                if (null != _ms)
                {
                    _ms.Dispose();
                }
                _isDisposed = true;
                GC.SuppressFinalize(this);
            }
        }  
        #endregion
        
        #region 私有函数
        private void SetNull()
        {
            ImgShow.Source = null;
            curItem = curSelectedItem.Previous;
            _curNum = -1;
            _path = "";
            _date = "";
            _dt = null;
        }

        /// <summary>
        /// Walks from _curNum in the given direction to the first row whose file exists, shows it
        /// and moves the cursor. Next goes toward row 0 (newer) and Previous toward the last row
        /// (older). With _curNum at 2, Next tries rows 1 and 0, and Previous tries rows 3 onward.
        /// It returns the resulting _date.
        /// </summary>
        private string GetNext(curSelectedItem curS)
        {
            if (_dt != null && _dt.Rows.Count > 0)
            {
                // The old path and date are saved to tell afterwards whether the cursor moved.
                string tmpPath = _path;
                string tmpDate = _date;

                //往下一个
                if (curSelectedItem.Next == curS)
                {
                    for (int i = _curNum - 1; i > -1; i--)
                    {
                        string tmpP = _dt.Rows[i][1].ToString();

                        if (File.Exists(tmpP))
                        {
                            ImgShow.Source = LoadImages(tmpP);
                            _path = tmpP;
                            _date = _dt.Rows[i][0].ToString();
                            _curNum = i;
                            break;
                        }
                    }

                    // Unchanged path and date with an existing file means no further file was
                    // found in this direction. A missing current file, such as the empty path
                    // after SetNull, also reports an error.
                    if (tmpPath.Equals(_path) && tmpDate.Equals(_date) && File.Exists(_path))
                    {
                        if (!_isSilence)
                        {
                            MessageBox.Show("Error!");
                        }
                    }
                    else if (!File.Exists(_path))
                    {
                        if (!_isSilence)
                        {
                            MessageBox.Show("Error!");
                        }
                    }
                }
                else if (curSelectedItem.Previous == curS)
                {
                    for (int i = _curNum + 1; i < _dt.Rows.Count; i++)
                    {
                        string tmpP = _dt.Rows[i][1].ToString();

                        if (File.Exists(tmpP))
                        {
                            ImgShow.Source = LoadImages(tmpP);
                            _path = tmpP;
                            _date = _dt.Rows[i][0].ToString();
                            _curNum = i;
                            break;
                        }
                    }

                    if (tmpPath.Equals(_path) && tmpDate.Equals(_date) && File.Exists(_path))
                    {
                        if (!_isSilence)
                        {
                            MessageBox.Show("Error!");
                        }
                    }
                    else if (!File.Exists(_path))
                    {
                        if (!_isSilence)
                        {
                            MessageBox.Show("Error!");
                        }
                    }
                }
            }
            else
            {
                if (!_isSilence)
                {
                    MessageBox.Show("No Data!");
                }
            }

            return _date;
        }

        private void SetConfig(XElement xl)
        {
            // Throws if either element is missing or picWidth is not an integer, so SingleImgXml
            // must contain both.
            _picWidth = int.Parse(xl.Element("picWidth").Value);
            _bgColor = xl.Element("bgColor").Value;
        }

        //去掉dt不存在的文件Path记录
        private DataTable RemoveNotExist(DataTable dt, string driveName, int Num = 1)
        {
            DataTable res = dt.Copy();
            // The FileServer value is a config key; its resolved value is put in front of every
            // relative path.
            driveName = App.GetValueFromConfig(driveName);
            if (res != null && res.Rows.Count > 0)
            {
                DataRow dr = res.NewRow();
                string tmpPath = "";
                List<int> tmpNum = new List<int>();
                for (int i = 0; i < res.Rows.Count; i++)
                {
                    dr = res.Rows[i];
                    // Forward slashes become backslashes. Rows whose file exists keep the full
                    // path in column 1, so later File.Exists and LoadImages calls use it directly.
                    tmpPath = driveName + dr[1].ToString().Replace('/', '\\');
                    if (File.Exists(tmpPath))
                    {
                        dr[1] = tmpPath;
                    }
                    else
                    {
                        tmpNum.Add(i);
                    }
                }

                //排个序
                tmpNum.Sort(Comp);

                //从尾巴开始去除之前，发现中间的删了，会使位置错乱
                for (int i = tmpNum.Count - 1; i > -1; i--)
                {
                    res.Rows[tmpNum[i]].Delete();
                }
            }

            return res;
        }

        private int Comp(int a, int b)
        {
            // Plain ascending integer comparison returning 1, 0 or -1.
            return a > b ? 1 : a == b ? 0 : -1;
        }

        //格式转换
        private List<string> DateConvete(DataTable dt, string timeFormat)
        {
            var reslist = new List<string>();
            string tmp = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Inserts separators into a compact time string by position. For "yyyyMMddHHmm", a
                // 12-character value gets dashes after characters 4 and 6, a space after 8 and a
                // colon after 10. "yyyy" and unknown formats pass through unchanged, and a value
                // shorter than its format throws from Substring.
                tmp = _dt.Rows[i][0].ToString();

                switch (timeFormat)
                {
                    case "yyyy":
                        break;
                    case "yyyyMM":
                        {
                            tmp = tmp.Substring(0, 4) + "-" + tmp.Substring(4, 2);
                        }
                        break;
                    case "yyyyMMdd":
                        {
                            tmp = tmp.Substring(0, 4) + "-" + tmp.Substring(4, 2) + "-" + tmp.Substring(6, 2);
                        }
                        break;
                    case "yyyyMMddHH":
                        {
                            tmp = tmp.Substring(0, 4) + "-" + tmp.Substring(4, 2) + "-" + tmp.Substring(6, 2)
                                + " " + tmp.Substring(8, 2);
                        }
                        break;
                    case "yyyyMMddHHmm":
                        {
                            tmp = tmp.Substring(0, 4) + "-" + tmp.Substring(4, 2) + "-" + tmp.Substring(6, 2)
                                + " " + tmp.Substring(8, 2) + ":" + tmp.Substring(10, 2);
                        }
                        break;
                    case "yyyyMMddHHmmss":
                        {
                            tmp = tmp.Substring(0, 4) + "-" + tmp.Substring(4, 2) + "-" + tmp.Substring(6, 2)
                                + " " + tmp.Substring(8, 2) + ":" + tmp.Substring(10, 2) + ":" + tmp.Substring(12, 2);
                        }
                        break;
                    default:
                        break;
                }

                reslist.Add(tmp);
            }
            return reslist;
        }
        #endregion

        #region 按键
        void Pre_Click(object sender, RoutedEventArgs e)
        {
            //显示最新的图片时，点击了按钮
            if (curItem == curSelectedItem.Previous && _preDate != null && _date != null && _preDate == _date)
            {
                preItem.IsEnabled = false;
            }
            else
            {
                curItem = curSelectedItem.Previous;
                GetNext(curItem);
            }

            // Any click on this button makes the opposite direction possible again, so the next
            // button is re-enabled.
            if (!nextItem.IsEnabled)
            {
                nextItem.IsEnabled = true;
            }
        }

        void Next_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors Pre_Click: it moves toward newer rows, or disables itself under the same
            // _date and _preDate test.
            if (curSelectedItem.Next == curItem && _preDate == _date)
            {
                nextItem.IsEnabled = false;
            }
            else
            {
                curItem = curSelectedItem.Next;
                GetNext(curItem);
            }

            if (!preItem.IsEnabled)
            {
                preItem.IsEnabled = true;
            }
        }
        #endregion

        #region 图片
        // 本地图片加载
        private BitmapImage LoadImages(string str)
        {
            BitmapImage bi = new BitmapImage();
            try
            {
                bi.BeginInit();
                // OnLoad reads the whole file during EndInit, so the file is not held open.
                // Setting only DecodePixelWidth scales the height to keep the aspect ratio.
                bi.CacheOption = BitmapCacheOption.OnLoad;  //BitmapCacheOption.OnLoad if you want to close FileStream right away
                bi.UriSource = new Uri(str, UriKind.Absolute);
                bi.DecodePixelWidth = _picWidth;
                bi.EndInit();
                // Freezing makes the bitmap immutable and usable from other threads.
                bi.Freeze();
            }
            catch (Exception)
            {
                // Any failure, such as a bad path or an unreadable image, yields null, which
                // clears ImgShow.
                bi = null;
            }
            finally
            {
                // Forces a full garbage collection after every load, whether or not it succeeded.
                GC.Collect();//回收资源
            }

            return bi;
        }
        #endregion

        #region Color
        private System.Windows.Media.Color string2Color(string str, System.Windows.Media.Color dfColor)
        {
            // Accepts ASCII or full-width commas and reads the first four parts as A, R, G and B
            // bytes. Fewer parts or a value outside 0–255 returns dfColor.
            string[] tmp = str.Replace('，', ',').Split(',');
            byte[] argb = new byte[4];
            System.Windows.Media.Color cl = new System.Windows.Media.Color();
            try
            {
                argb[0] = byte.Parse(tmp[0]);
                argb[1] = byte.Parse(tmp[1]);
                argb[2] = byte.Parse(tmp[2]);
                argb[3] = byte.Parse(tmp[3]);

                cl = System.Windows.Media.Color.FromArgb(argb[0], argb[1], argb[2], argb[3]);
            }
            catch (Exception)
            {
                cl = dfColor;
            }

            return cl;
        }

        private string Color2string(System.Windows.Media.Color cl)
        {
            // Same A,R,G,B order that string2Color parses, so a value read from the property can
            // be written back unchanged.
            string str = cl.A.ToString()
                + ","
                + cl.R.ToString()
                + ","
                + cl.G.ToString()
                + ","
                + cl.B.ToString();
            return str;
        }
        #endregion

    }
}
