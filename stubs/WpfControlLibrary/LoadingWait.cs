// Stand-in for LoadingMask_Demo.LoadingWait (WpfControlLibrary): a spinning ring with a
// "Loading..." caption, shown over a page while its data loads. It turns while visible.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace LoadingMask_Demo
{
    public class LoadingWait : UserControl
    {
        private readonly RotateTransform _rotate = new RotateTransform();

        public LoadingWait()
        {
            Ellipse ring = new Ellipse
            {
                Width = 40, Height = 40, StrokeThickness = 5,
                Stroke = new LinearGradientBrush(Colors.White, Colors.Transparent, 0),
                RenderTransformOrigin = new Point(0.5, 0.5), RenderTransform = _rotate
            };
            StackPanel sp = new StackPanel { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
            sp.Children.Add(ring);
            sp.Children.Add(new TextBlock { Text = "Loading...", Foreground = Brushes.White, Margin = new Thickness(0, 6, 0, 0), HorizontalAlignment = HorizontalAlignment.Center });
            Content = sp;
            IsVisibleChanged += LoadingWait_IsVisibleChanged;
        }

        private void LoadingWait_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
                _rotate.BeginAnimation(RotateTransform.AngleProperty,
                    new DoubleAnimation(0, 360, new Duration(TimeSpan.FromSeconds(1))) { RepeatBehavior = RepeatBehavior.Forever });
            else
                _rotate.BeginAnimation(RotateTransform.AngleProperty, null);
        }
    }
}
