// Stand-in for the Extended WPF Toolkit v1 TimePicker (assembly WPFToolkit.Extended,
// Microsoft.Windows.Controls.TimePicker): a text box holding a time of day as HH:mm, with the
// nullable Value the program reads and sets.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Windows.Controls
{
    public class TimePicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(TimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        private bool _syncing;

        /// <summary>The chosen time (its date part is the day it was set on); null when the box is empty.</summary>
        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePicker tp = (TimePicker)d;
            if (tp._syncing) return;
            tp._syncing = true;
            tp.Text = tp.Value.HasValue ? tp.Value.Value.ToString("HH:mm", CultureInfo.InvariantCulture) : "";
            tp._syncing = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (_syncing) return;
            _syncing = true;
            DateTime t;
            if (Text.Trim().Length == 0)
                Value = null;
            else if (DateTime.TryParseExact(Text.Trim(), new[] { "HH:mm", "H:mm", "HH:mm:ss", "HHmm" },
                CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
            {
                DateTime day = Value.HasValue ? Value.Value.Date : DateTime.Today;
                Value = day.Add(t.TimeOfDay);
            }
            _syncing = false;
        }
    }
}
