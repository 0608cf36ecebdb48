/*
 * Simulates keyboard input for automated tests through the Win32 SendInput call. Every public
 * entry point ends in SendKeyboardInput, which sends one key-down or key-up event. Type(Key) pairs
 * a press with a release. Type(string) turns each character into a key plus an optional Shift.
 * Reset releases any key that WPF reports as down, which undoes presses left open by an earlier
 * test.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using System.Windows;
using System.Windows.Input;
using System.Windows.Automation.Peers;
using System.Security.Permissions;
using System.Runtime.InteropServices;


namespace NetAnalysis.Common
{
    using Key = System.Windows.Input.Key;

    /// <summary>
    /// Useful for automating tests but this is by no means complete.
    /// </summary>
    public static class Keyboard
    {
        public static void Press(Key key)
        {
            SendKeyboardInput(key, true);
        }

        public static void Release(Key key)
        {
            SendKeyboardInput(key, false);
        }

        public static void Reset()
        {
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                // Key.None is skipped because it has no virtual key to send.
                if (key != Key.None && (System.Windows.Input.Keyboard.GetKeyStates(key) & KeyStates.Down) > 0)
                {
                    Release(key);
                }
            }
        }

        public static void Type(Key key)
        {
            Press(key);
            Release(key);
        }

        public static void Type(string text)
        {
            foreach (char c in text)
            {
                // VkKeyScan returns the virtual key in the low byte and the shift state in the
                // high byte; bit 0x100 means Shift is needed, so for 'A' the A key is typed while
                // LeftShift is held.
                int keyCode = NativeMethods.VkKeyScan(c);
                bool shift = (keyCode & 0x100) == 0x100;
                Key key = KeyInterop.KeyFromVirtualKey(keyCode & 0xff);
                if (shift)
                {
                    Type(key, new[] { Key.LeftShift });
                }
                else
                {
                    Type(key);
                }
            }
        }

        /// <summary>
        /// Keys whose events are sent with the extended-key flag.
        /// </summary>
        private static readonly Key[] ExtendedKeys = {
                                                         Key.RightAlt,
                                                         Key.RightCtrl,
                                                         Key.NumLock,
                                                         Key.Insert,
                                                         Key.Delete,
                                                         Key.Home,
                                                         Key.End,
                                                         Key.Prior,  // PageUp
                                                         Key.Next,   // PageDown
                                                         Key.Up,     // Arrow Up
                                                         Key.Down,   // Arrow Down
                                                         Key.Left,   // Arrow Left
                                                         Key.Right,  // Arrow Right
                                                         Key.Apps,   // Context Menu
                                                         Key.RWin,   // Right Windows
                                                         Key.LWin    // Left Windows
                                                     };

        /// <summary>
        /// Modifiers are pressed in array order and released in reverse, so they unwind like a
        /// stack around the main key.
        /// </summary>
        private static void Type(Key key, Key[] modifierKeys)
        {
            // Modifier key dn
            foreach (Key modifierKey in modifierKeys)
            {
                Press(modifierKey);
            }

            // Key
            Type(key);

            // Modifier key up
            foreach (Key modifierKey in Enumerable.Reverse(modifierKeys))
            {
                Release(modifierKey);
            }
        }

        [PermissionSet(SecurityAction.Assert, Name = "FullTrust")]
        private static void SendKeyboardInput(Key key, bool press)
        {
            // This demand for unrestricted permission runs under the FullTrust assert declared on
            // this method.
            var ps = new PermissionSet(PermissionState.Unrestricted);
            ps.Demand();

            NativeMethods.INPUT keyboardInput = new NativeMethods.INPUT();
            keyboardInput.type = NativeMethods.INPUT_KEYBOARD;

            // Virtual key code
            keyboardInput.union.keyboardInput.wVk = (short)KeyInterop.VirtualKeyFromKey(key);

            // HW key code (some applications may need this)
            keyboardInput.union.keyboardInput.wScan = (short)NativeMethods.MapVirtualKey(keyboardInput.union.keyboardInput.wVk, NativeMethods.MAPVK_VK_TO_VSC);
            keyboardInput.union.keyboardInput.dwFlags = 0;

            // Actual character will be scanned from this scancode
            if (keyboardInput.union.keyboardInput.wScan > 0)
            {
                // With this flag set, the scan code rather than wVk determines the key that is
                // sent.
                keyboardInput.union.keyboardInput.dwFlags |= NativeMethods.KEYEVENTF_SCANCODE;
            }

            // Key up - need to tell that we release the key
            if (!press)
            {
                keyboardInput.union.keyboardInput.dwFlags |= NativeMethods.KEYEVENTF_KEYUP;
            }

            // Extended keys - most applications doesn't need this
            if (ExtendedKeys.Contains(key))
            {
                keyboardInput.union.keyboardInput.dwFlags |= NativeMethods.KEYEVENTF_EXTENDEDKEY;
            }

            // A time of 0 lets the system supply its own timestamp.
            keyboardInput.union.keyboardInput.time = 0;
            keyboardInput.union.keyboardInput.dwExtraInfo = new IntPtr(0);

            // SendInput returns the number of events it inserted, so 0 means the single event was
            // blocked or failed, and the last Win32 error is raised.
            if (NativeMethods.SendInput(1, ref keyboardInput, Marshal.SizeOf(keyboardInput)) == 0)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }
    }
}
