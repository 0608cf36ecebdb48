/*
 * A user control that exposes its inner WPF ProgressBar `pb` through plain properties, each
 * reading or writing the matching ProgressBar member, so callers never touch `pb` directly.
 */
namespace WpfControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;
    using WpfControls;
    /// <summary>
    /// EasyProgressBar.xaml 的交互逻辑
    /// </summary>
    public partial class EasyProgressBar : UserControl
    {
        public double Value
        {
            set
            { 
                // Invoke blocks until the dispatcher reaches Background priority, which comes
                // after Render, so pending repaints of the old value run first; the call only
                // rewrites the current value unchanged.
                this.pb.Dispatcher.Invoke(new Action<DependencyProperty, object>(pb.SetValue), System.Windows.Threading.DispatcherPriority.Background, new object[] { System.Windows.Controls.ProgressBar.ValueProperty, (this.pb.Value) });
                // This assignment runs on the caller's thread, so the setter must be called on the
                // thread that owns `pb`.
                this.pb.Value = value;
            }
            get
            {
                return this.pb.Value;
            }
        }

        public double MinValue
        {
            set
            {
                this.pb.Minimum = value;
            }
            get
            {
                return this.pb.Minimum;
            }
        }

        public double MaxValue
        {
            set
            {
                // RangeBase coerces Value into the Minimum–Maximum range, so with a maximum of 100
                // a Value of 150 reads back as 100.
                this.pb.Maximum = value;
            }
            get
            {
                return this.pb.Maximum;
            }
        }

        public bool IsIndeterminate
        {
            set
            {
                this.pb.IsIndeterminate = value;
            }
            get
            {
                return this.pb.IsIndeterminate;
            }
        }

        public double LargeChange
        {
            set
            {
                this.pb.LargeChange = value;
            }
            get
            {
                return this.pb.LargeChange;
            }
        }

        public double SmallChange
        {
            set
            {
                this.pb.SmallChange = value;
            }
            get
            {
                return this.pb.SmallChange;
            }
        }

        public Orientation Direction
        {
            set
            {
                // Maps straight to the ProgressBar's Orientation.
                this.pb.Orientation = value;
            }
            get
            {
                return this.pb.Orientation;
            }
        }

        public EasyProgressBar()
        {
            // Creates `pb` from the XAML; every property dereferences it.
            InitializeComponent();
        }
    }
}
