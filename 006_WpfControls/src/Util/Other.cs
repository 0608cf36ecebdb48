/*
 * Builds a small modal message window in code. It closes either from its OK button or from a
 * DispatcherTimer started with it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Util
{
    public static class Other
    {
        /// <summary>
        /// Shows msg in a small modal box that closes on OK or by itself after seconds.
        /// </summary>
        public static void Msg(string msg, int seconds = 30)
        {
            Window box = new Window();
            box.Title = "提示";
            box.SizeToContent = SizeToContent.WidthAndHeight;
            box.ResizeMode = ResizeMode.NoResize;
            box.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            box.Topmost = true;
            StackPanel panel = new StackPanel();
            panel.Margin = new Thickness(20, 15, 20, 10);
            panel.Children.Add(new TextBlock { Text = msg, MaxWidth = 400, TextWrapping = TextWrapping.Wrap });
            Button ok = new Button { Content = "OK", Width = 70, Margin = new Thickness(0, 12, 0, 0), IsDefault = true };
            ok.Click += (sender, e) => box.Close();
            panel.Children.Add(ok);
            box.Content = panel;
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(seconds) };
            timer.Tick += (sender, e) => box.Close();
            // Stopping the timer on every close keeps it from ticking again after the window is
            // gone, whether the close came from OK, the title bar or the timer itself.
            box.Closed += (sender, e) => timer.Stop();
            timer.Start();
            // ShowDialog blocks the caller until the window closes. The timer still ticks
            // meanwhile because the dialog keeps dispatching.
            box.ShowDialog();
        }
    }
}
