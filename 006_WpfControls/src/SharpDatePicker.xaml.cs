/*
 * A WPF date picker that keeps its value as text in dateTB, written by DateTime2str to the
 * precision of the current DisplayMode, and keeps the last accepted value in _preTime. Typed text
 * is read either by DateTime.TryParse or, as compact digits, by str2DateTime. When the box loses
 * focus, text that TryParse rejects is replaced with the value in _preTime. Clicking the cMi item
 * seeds the calendar from the box; picking a day writes it back with the time of day from
 * _preTime. Set CurMode before assigning a value, because changing it does not reformat text
 * already shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WpfControls
{
    public partial class SharpDatePicker : UserControl
    {
        /// <summary>
        /// Supplies hour, minute and second when a day is picked, and the text restored when
        /// invalid input loses focus.
        /// </summary>
        private DateTime _preTime;

        /// <summary>
        /// Each member names the pattern DateTime2str writes, from year only up to seconds.
        /// </summary>
        public enum DisplayMode
        {
            yyyy, //年
            yyyyMM, //年月
            yyyyMMdd, //年月日
            yyyyMMddHH, //年月日时
            yyyyMMddHHmm, //年月日时分
            yyyyMMddHHmmss, //年月日时分秒
        };

        /// <summary>
        /// Defaults to full precision down to seconds.
        /// </summary>
        private DisplayMode _mode = DisplayMode.yyyyMMddHHmmss;

        public DisplayMode CurMode
        {
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// Reads the box rather than _preTime, so edits not yet confirmed are included. When
        /// neither parser accepts the text, it shows an error message box and returns null, so
        /// reading Text can show that box as well.
        /// </summary>
        public DateTime? SelectedDate
        {
            get
            {
                var dt = new DateTime();
                if (DateTime.TryParse(dateTB.Text.Trim(), out dt))
                {
                    return dt;
                }
                else if (str2DateTime(dateTB.Text.Trim()) != null)
                {
                    return str2DateTime(dateTB.Text.Trim());
                }
                else
                {
                    MessageBox.Show("Error!");
                    return null;
                }
            }
            // Assigning null leaves dt at the default DateTime, because reading Value of an empty
            // nullable throws and the exception is swallowed. The box then shows 0001-01-01
            // formatted for the mode.
            set
            {
                var dt = new DateTime();
                try
                {
                    dt = value.Value;
                }
                catch (Exception)
                {
                }
                finally
                {
                    _preTime = dt;
                    dateTB.Text = DateTime2str(_preTime, _mode);
                }
            }
        }

        /// <summary>
        /// Round-trips the value through the current mode, so in yyyyMM mode the getter returns
        /// only year and month. The setter parses only with str2DateTime, so text it rejects, such
        /// as a month name, assigns null, which SelectedDate turns into the minimum date.
        /// </summary>
        public string Text
        {
            get
            {
                if (SelectedDate.HasValue)
                {
                    return DateTime2str(SelectedDate.Value,_mode);
                }
                return null;
            }
            set
            {
                var dt = str2DateTime(value);
                if (null != dt)
                {
                    SelectedDate = (DateTime)dt;
                }
                else
                {
                    SelectedDate = null;
                }
            }
        }

        public SharpDatePicker()
        {
            InitializeComponent();
            SetTime(DateTime.Now);
        }

        public SharpDatePicker(DateTime dt)
        {
            InitializeComponent();
            SetTime(dt);
        }

        public void SetTime(DateTime dt)
        {
            _preTime = dt;
            dateTB.Text = DateTime2str(_preTime, _mode);
        }

        /// <summary>
        /// Unlike SelectedDate, only TryParse is tried and no message box is shown, so text that
        /// only str2DateTime can read gives null here.
        /// </summary>
        public DateTime? GetTime()
        {
            var dt = new DateTime();
            if (DateTime.TryParse(dateTB.Text.Trim(), out dt))
            {
                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Checks the raw, untrimmed text with culture-dependent TryParse.
        /// </summary>
        private bool IsInputLegal()
        {
            var dt = new DateTime();
            if (DateTime.TryParse(dateTB.Text, out dt))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region date

        /// <summary>
        /// Combines the picked date with the hour, minute and second of _preTime and writes the
        /// result to the box; _preTime itself is not updated here.
        /// </summary>
        private void Calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            var cld = sender as Calendar;
            var slt = cld.SelectedDate.Value;
            // A default DateTime means there is no real selection, so the box is left unchanged.
            if (!slt.Equals(new DateTime()))
            {
                if (!slt.Day.Equals(_preTime))
                {
                    var dt = new DateTime(slt.Year, slt.Month, slt.Day, _preTime.Hour, _preTime.Minute, _preTime.Second);
                    dateTB.Text = DateTime2str(dt, _mode);
                    e.Handled = true;
                }
            }
            // Closes the popup after every selection change, whether or not the box was updated.
            cMi.IsSubmenuOpen = false;
        }
        #endregion date

        /// <summary>
        /// Seeds the calendar from the box so it opens on the typed date. If TryParse fails, the
        /// calendar keeps its earlier selection.
        /// </summary>
        private void cMi_Click(object sender, RoutedEventArgs e)
        {
            if (null != cld)
            {
                var dt = new DateTime();
                if (DateTime.TryParse(dateTB.Text.Trim(),out dt))
                {
                    if (!dt.Equals(new DateTime()))
                    {
                        cld.SelectedDate = dt;
                    }
                    else
                    {
                        // Text that parses to the minimum date, as shown after a null assignment,
                        // is replaced by today so the calendar does not open at year 1.
                        cld.SelectedDate = DateTime.Now;
                    }
                }
            }
        }

        private void dateTB_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Strips spaces, dashes and colons; the remaining length decides how many two-digit fields
        /// follow a four-digit year. Missing parts default to month 1, day 1 and midnight. Example:
        /// text in yyyy-MM-dd HH:mm form strips to 12 digits and is read as year, month, day, hour
        /// and minute, with seconds set to 0.
        /// </summary>
        private DateTime? str2DateTime(string str)
        {
            var dt = new DateTime();
            var dtstr=str.Replace(" ", "").Replace("-", "").Replace(":", "");
            var cnt=dtstr.Length;
            // Odd lengths and lengths outside 4 to 14 give null. Non-digit characters or
            // out-of-range parts also give null.
            if ((cnt % 2 == 0) && (cnt >= 4) &&(cnt<=14))
            {
                try
                {
                switch(cnt)
                {
                    case 4:
                        dt=new DateTime(int.Parse(dtstr),1,1);
                        break;
                    case 6:
                        dt=new DateTime(int.Parse(dtstr.Substring(0,4)),int.Parse(dtstr.Substring(4,2)),1);
                        break;
                    case 8:
                        dt=new DateTime(int.Parse(dtstr.Substring(0,4)),int.Parse(dtstr.Substring(4,2)),int.Parse(dtstr.Substring(6,2)),0,0,0);
                        break;
                    case 10:
                        dt=new DateTime(int.Parse(dtstr.Substring(0,4)),int.Parse(dtstr.Substring(4,2)),int.Parse(dtstr.Substring(6,2)),int.Parse(dtstr.Substring(8,2)),0,0);
                        break;
                    case 12:
                        dt=new DateTime(int.Parse(dtstr.Substring(0,4)),int.Parse(dtstr.Substring(4,2)),int.Parse(dtstr.Substring(6,2)),int.Parse(dtstr.Substring(8,2)),int.Parse(dtstr.Substring(10,2)),0);
                        break;
                    case 14:
                        dt=new DateTime(int.Parse(dtstr.Substring(0,4)),int.Parse(dtstr.Substring(4,2)),int.Parse(dtstr.Substring(6,2)),int.Parse(dtstr.Substring(8,2)),int.Parse(dtstr.Substring(10,2)),int.Parse(dtstr.Substring(12,2)));
                        break;
                    default:
                        return null;
                }
                }
                catch (FormatException)
                {
                    return null;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
            return dt;
        }

        /// <summary>
        /// Separates date parts with dashes and time parts with colons, cut to the mode's
        /// precision; an undefined enum value gives an empty string. Every output strips back to 4
        /// to 14 digits, so str2DateTime can read it again.
        /// </summary>
        private string DateTime2str(DateTime dt, DisplayMode curmode)
        {
            var dtstr = "";
            switch(curmode)
            {
                case DisplayMode.yyyy:
                    dtstr = dt.ToString("yyyy");
                    break;
                case DisplayMode.yyyyMM:
                    dtstr = dt.ToString("yyyy-MM");
                    break;
                case DisplayMode.yyyyMMdd:
                    dtstr = dt.ToString("yyyy-MM-dd");
                    break;
                case DisplayMode.yyyyMMddHH:
                    dtstr = dt.ToString("yyyy-MM-dd HH");
                    break;
                case DisplayMode.yyyyMMddHHmm:
                    dtstr = dt.ToString("yyyy-MM-dd HH:mm");
                    break;
                case DisplayMode.yyyyMMddHHmmss:
                    dtstr = dt.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
                default:
                    break;
            }
            return dtstr;
        }

        /// <summary>
        /// Checks only with TryParse: accepted text updates _preTime but is not reformatted, and
        /// rejected text, including compact digits that only str2DateTime reads, is replaced by
        /// _preTime formatted for the mode. An empty box is left empty.
        /// </summary>
        private void dateTB_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(dateTB.Text))
            {
                var dt=new DateTime();
                if (DateTime.TryParse(dateTB.Text,out dt))
                {
                    _preTime = dt;
                }
                else
                {
                    dateTB.Text = DateTime2str(_preTime, _mode);
                }
            }
        }
    }
}
