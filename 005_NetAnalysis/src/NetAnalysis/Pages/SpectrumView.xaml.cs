/*
 * Hosts viewerForPage1, which it initializes once the window has loaded, and tries to release
 * memory when unloaded. The user can drag the window by its border and dismiss it through the
 * close element, which hides the window instead of closing it.
 */
using NetAnalysis;
using NetAnalysis.DefinedControl;
using System;
using System.Windows;
using System.Windows.Input;
using Util;

namespace NetAnalysis.Pages
{
    /// <summary>
    /// Interaction logic for SpectrumView.xaml
    /// </summary>
    public partial class SpectrumView : Window
    {
        public SpectrumView()
        {
            InitializeComponent();
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            viewerForPage1.InitControl(1000, false);
        }

        private void BasePage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Any exception from the memory release is swallowed, so unloading never fails because
            // of it.
            try
            {
                Util.MemoryRelease.Do();
            }
            catch (Exception)
            {
            }
        }

        private void close_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Hide keeps this window instance usable so it can be shown again, whereas Close would
            // end it for good.
            this.Hide();
        }

        private void close_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
        }

        private void close_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is held, so this check guards the call.
            if (e.LeftButton == MouseButtonState.Pressed)
            {

                DragMove();


            }
        }
    }
}
