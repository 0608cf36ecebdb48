namespace WpfControls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;

    /// <summary>
    /// A dimmed overlay with a turning ring of dots, shown over a grid cell while it loads; its
    /// background also keeps the mouse off what lies under it.
    /// </summary>
    public class WaitingAnimation : UserControl
    {
        private readonly RotateTransform spin = new RotateTransform(0, 20, 20);

        public WaitingAnimation()
        {
            Background = new SolidColorBrush(Color.FromArgb(96, 0, 0, 0));
            Canvas ring = new Canvas { Width = 40, Height = 40, RenderTransform = spin };
            for (int i = 0; i < 8; i++)
            {
                Ellipse dot = new Ellipse { Width = 8, Height = 8, Fill = Brushes.White, Opacity = (i + 1) / 8.0 };
                Canvas.SetLeft(dot, 16 + 16 * Math.Cos(i * Math.PI / 4));
                Canvas.SetTop(dot, 16 + 16 * Math.Sin(i * Math.PI / 4));
                ring.Children.Add(dot);
            }
            Grid grid = new Grid();
            grid.Children.Add(ring);
            Content = grid;
            Loaded += (sender, e) => spin.BeginAnimation(RotateTransform.AngleProperty, new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1)) { RepeatBehavior = RepeatBehavior.Forever });
            Unloaded += (sender, e) => spin.BeginAnimation(RotateTransform.AngleProperty, null);
        }
    }
}
