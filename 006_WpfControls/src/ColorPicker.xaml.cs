/*
 * Keeps one Color and its four byte channels in step inside a user control. After
 * InitializeComponent, the constructor binds Color to a MultiBinding whose sources are the
 * control's own Red, Green, Blue and Alpha properties. A change to any channel reaches Color
 * through the converter, and a value written to Color goes back through the converter to the
 * channels.
 */
namespace WpfControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;

    /// <summary>
    /// Picks a colour with one slider per channel. Color is bound both ways to Red, Green, Blue
    /// and Alpha, so setting it moves the sliders and moving a slider changes it.
    /// </summary>
    public partial class ColorPicker : UserControl
    {
        /// <summary>
        /// Every property binds two ways by default, so a caller's plain binding to Color or to one
        /// channel also writes back. The defaults agree with each other: opaque black is 0, 0, 0
        /// with Alpha 255.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(ColorPicker), new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty RedProperty = DependencyProperty.Register("Red", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty GreenProperty = DependencyProperty.Register("Green", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty BlueProperty = DependencyProperty.Register("Blue", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty AlphaProperty = DependencyProperty.Register("Alpha", typeof(byte), typeof(ColorPicker), new FrameworkPropertyMetadata((byte)255, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public Color Color { get { return (Color)GetValue(ColorProperty); } set { SetValue(ColorProperty, value); } }
        public byte Red { get { return (byte)GetValue(RedProperty); } set { SetValue(RedProperty, value); } }
        public byte Green { get { return (byte)GetValue(GreenProperty); } set { SetValue(GreenProperty, value); } }
        public byte Blue { get { return (byte)GetValue(BlueProperty); } set { SetValue(BlueProperty, value); } }
        public byte Alpha { get { return (byte)GetValue(AlphaProperty); } set { SetValue(AlphaProperty, value); } }

        public ColorPicker()
        {
            InitializeComponent();
            // The converter takes and gives the channels in R, G, B, A order.
            MultiBinding channels = new MultiBinding { Converter = new ByteColorMultiConverter(), Mode = BindingMode.TwoWay };
            // The converter receives and returns the values in the order of this array, so
            // reordering it would swap channels.
            foreach (DependencyProperty channel in new[] { RedProperty, GreenProperty, BlueProperty, AlphaProperty })
            {
                channels.Bindings.Add(new Binding { Source = this, Path = new PropertyPath(channel), Mode = BindingMode.TwoWay });
            }
            SetBinding(ColorProperty, channels);
        }
    }
}
