/*
 * A WPF user control with two text boxes for a start and end time, written either as relative
 * expressions such as day-1, as now, or as a quoted 14-digit timestamp. Each box's TextChanged
 * handler runs CheckIsLegal and records the result in the Tag of its tip1 or tip2 marker, which
 * IsLegal later reads. The From, To and Value properties trim and validate text in both
 * directions, so they return null for any box whose content fails the check.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfControls
{
    public partial class DateFromTo : UserControl
    {
        /// <summary>
        /// Gets both box values as a two-element array, in From then To order; either element can
        /// be null.
        /// </summary>
        public string[] Value
        {
            get
            {
                return new string[] { this.From, this.To };
            }
            set
            {
                // Only an array of exactly two elements is split into From and To; null or any
                // other length clears both boxes.
                if (null != value && 2 == value.Count())
                {
                    this.From = value[0];
                    this.To = value[1];
                }
                else
                {
                    this.From = null;
                    this.To = null;
                }
            }
        }
        public string From
        {
            get
            {
                // Text that fails the check reads as null rather than as the raw text.
                return this.CheckIsLegal(fromTB.Text) ? fromTB.Text.Trim() : null;
            }
            set
            {
                // Invalid input clears the box, and that change fires fromTB_TextChanged, which
                // shows the marker.
                if (null != value && this.CheckIsLegal(value.Trim()))
                {
                    fromTB.Text = value.Trim();
                }
                else
                {
                    fromTB.Text = null;
                }
            }
        }
        public string To
        {
            get
            {
                return this.CheckIsLegal(toTB.Text) ? toTB.Text.Trim() : null;
            }
            set
            {
                if (null != value && this.CheckIsLegal(value.Trim()))
                {
                    toTB.Text = value.Trim();
                }
                else
                {
                    toTB.Text = null;
                }
            }
        }
        /// <summary>
        /// 是否合法
        /// </summary>
        public bool IsLegal
        {
            get
            {
                // Reads the flags stored by the two TextChanged handlers, so it is true only when
                // both boxes last passed CheckIsLegal.
                return (bool)tip1.Tag && (bool)tip2.Tag;
            }
        }
        /// <summary>
        /// Searched in this order, and the first keyword found is the one used, so now is tried
        /// last.
        /// </summary>
        private string[] keyStrings = new string[] { "year", "month", "week", "day", "hour", "minute", "second", "now" };
        public DateFromTo()
        {
            this.InitializeComponent();
            // The start box's hint also lists the quoted yyyyMMddHHmmss form; the end box's hint
            // below leaves it out.
            fromTB.ToolTip = "例如:year-1 年份减一\r\nmonth-1 月份减一\r\nweek-1 周减一(与day-7等效)\r\nday-1 天减一\r\nhour-1 小时减一\r\nminute-1 分钟减一\r\nsecond-1 秒减一\r\nnow 现在\r\n \"yyyyMMddHHmmss\" 指定起始时间";
            toTB.ToolTip = "例如:year-1 年份减一\r\nmonth-1 月份减一\r\nweek-1 周减一(与day-7等效)\r\nday-1 天减一\r\nhour-1 小时减一\r\nminute-1 分钟减一\r\nsecond-1 秒减一\r\nnow 现在";
        }
        /// <summary>
        /// 开始文本框内容改变时
        /// </summary>
        private void fromTB_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.CheckIsLegal((sender as TextBox).Text))
            {
                // An alpha of 0 makes the marker fully transparent, which hides it while the text
                // is valid.
                tip1.Foreground = new SolidColorBrush(Color.FromArgb(0, 255, 0, 0));
                tip1.ToolTip = null;
                tip1.Tag = true;
            }
            else
            {
                // An alpha of 0xff shows the marker in opaque red.
                tip1.Foreground = new SolidColorBrush(Color.FromArgb(0xff, 255, 0, 0));
                tip1.ToolTip = "Error!";
                tip1.Tag = false;
            }
        }

        private void toTB_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.CheckIsLegal((sender as TextBox).Text))
            {
                tip2.Foreground = new SolidColorBrush(Color.FromArgb(0, 255, 0, 0));
                tip2.ToolTip = null;
                tip2.Tag = true;
            }
            else
            {
                tip2.Foreground = new SolidColorBrush(Color.FromArgb(0xff, 255, 0, 0));
                tip2.ToolTip = "Error!";
                tip2.Tag = false;
            }
        }
        /// <summary>
        /// 检查传入字符串是否合法
        /// </summary>
        private bool CheckIsLegal(string temp)
        {
            bool isLegal = false;
            // Matching ignores case and surrounding spaces, so " DAY-1 " is checked as "day-1".
            temp = temp.Trim().ToLower();
            string tempUnit = "";
            int tempIndex = -1;
            if (null != temp)
            {
                //含有其中一个，则表示含有指定时间单位
                bool hasOne = false;
                for (int i = 0; i < keyStrings.Length; i++)
                {
                    tempUnit = keyStrings[i];
                    //当前指定时间单位在指定字符串中出现的位置
                    tempIndex = temp.IndexOf(tempUnit);
                    //指定字符串包含指定时间单位
                    if (-1 != tempIndex)
                    {
                        hasOne = true;
                        break;
                    }
                }
                if (hasOne)
                {//含有指定时间单位，如year-1
                    //如果只包含指定时间单位
                    if (temp.Length == tempUnit.Length)
                    {
                        isLegal = true;
                    }
                    else
                    {
                        //当前为现在的时间
                        if ("now".Equals(tempUnit))
                        {
                            //不能含有其他参数
                            isLegal = false;
                        }
                        else
                        {
                            //除去含有的时间单位,如day
                            string tempContent = temp.Replace(tempUnit, "");
                            int num = -1;
                            //必然包含一个正负符号
                            //符号后不为空
                            //且为大于0的整数
                            if ((-1 != tempContent.IndexOf("-") || -1 != tempContent.IndexOf("+"))
                                && tempContent.Length > 1
                                && int.TryParse(tempContent.Substring(1, tempContent.Length - 1), out num)
                                && num >= 0)
                            {
                                isLegal = true;
                            }
                            else
                            {
                                isLegal = false;
                            }
                        }
                    }
                }
                else
                {//未含有时间单位，判断是否为指定时间
                    // The pattern is a double quote, 14 digits and a double quote, so a successful
                    // match is always 16 characters long, for example "20240101120000" with its
                    // quotes.
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(temp, "\"{1}[0-9]{14}\"{1}");
                    if (16 == m.Length)
                    {
                        isLegal = true;
                    }
                    else
                    {
                        isLegal = false;
                    }
                }
            }
            else
            {
                isLegal = false;
            }
            return isLegal;
        }
    }
}
