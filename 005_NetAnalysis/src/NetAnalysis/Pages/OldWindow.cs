/*
 * Wraps a raw window handle as an IWin32Window, so Windows Forms calls that take an owner window
 * can accept it.
 */
using System;
using System.Windows.Forms;

namespace NetAnalysis.Pages
{
    class OldWindow : IWin32Window
    {
        private IntPtr _handle;
        public OldWindow(IntPtr handle)
        {
            _handle = handle;
        }

        #region IWin32Window 成员

        IntPtr IWin32Window.Handle
        {
            get { return _handle; }
        }

        #endregion
    }
}
