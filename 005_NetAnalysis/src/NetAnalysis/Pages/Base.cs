/*
 * Page base class that, whenever a page is unloaded, forces a full garbage collection, waits for
 * pending finalizers, and collects again so that objects released by finalizers are reclaimed too.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace NetAnalysis.Pages
{
    public class Base : Page {
        /// <summary>
        /// 动态停止计时器
        /// </summary>
        public static DispatcherTimer dispatcherTimer;


        public Base() {
            base.Unloaded += Base_Unloaded;
        }

        public virtual void InitData(object sender, EventArgs e) { 
            
        }

        private void Base_Unloaded(object sender, RoutedEventArgs e)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
    }
}
