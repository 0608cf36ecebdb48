/*
 * These are P/Invoke declarations for sending synthetic key strokes through SendInput. A caller
 * sets INPUT.type to INPUT_KEYBOARD, fills union.keyboardInput with a virtual key or a scan code
 * plus KEYEVENTF flags, and passes the struct's marshalled size as cbSize. VkKeyScan and
 * MapVirtualKey turn a character into the key and scan codes that go into KEYBDINPUT.
 */
using System;
using System.Runtime.InteropServices;

namespace NetAnalysis.Common
{
    /// <summary>
    /// user32 keyboard input calls that Keyboard uses.
    /// </summary>
    internal static class NativeMethods
    {
        public const int INPUT_KEYBOARD = 1;
        public const int KEYEVENTF_EXTENDEDKEY = 0x0001;
        public const int KEYEVENTF_KEYUP = 0x0002;
        public const int KEYEVENTF_SCANCODE = 0x0008;
        public const int MAPVK_VK_TO_VSC = 0;

        [StructLayout(LayoutKind.Sequential)]
        public struct KEYBDINPUT
        {
            public short wVk;
            public short wScan;
            public int dwFlags;
            public int time;
            /// <summary>
            /// IntPtr follows the pointer size, so the layout matches the native struct in both 32-
            /// and 64-bit processes.
            /// </summary>
            public IntPtr dwExtraInfo;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct MOUSEINPUT
        {
            public int dx;
            public int dy;
            public int mouseData;
            public int dwFlags;
            public int time;
            public IntPtr dwExtraInfo;
        }

        /// <summary>
        /// The union of INPUT; the mouse member gives it its full size.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct INPUTUNION
        {
            [FieldOffset(0)]
            public MOUSEINPUT mouseInput;
            [FieldOffset(0)]
            public KEYBDINPUT keyboardInput;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct INPUT
        {
            public int type;
            public INPUTUNION union;
        }

        /// <summary>
        /// It returns how many inputs were inserted, with 0 on failure. Because one INPUT is passed
        /// by ref, nInputs is 1.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int SendInput(int nInputs, ref INPUT mi, int cbSize);

        /// <summary>
        /// With MAPVK_VK_TO_VSC, this turns a virtual key into the scan code used with
        /// KEYEVENTF_SCANCODE.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int MapVirtualKey(int nVirtKey, int nMapType);

        /// <summary>
        /// The low byte holds the virtual key and the high byte the shift state. The result is -1
        /// when no key produces the character.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern short VkKeyScan(char ch);
    }
}
