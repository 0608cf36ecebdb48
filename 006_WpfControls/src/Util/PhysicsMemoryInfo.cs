/*
 * Asks Windows for the machine's memory status and passes back only the free physical memory,
 * through a struct the caller owns.
 */
using System.Runtime.InteropServices;

namespace Util
{
    /// <summary>
    /// Memory figures of the machine, through kernel32's GlobalMemoryStatusEx (whose layout is
    /// the same in 32- and 64-bit processes).
    /// </summary>
    public static class PhysicsMemoryInfo
    {
        public struct MEMORY_INFO
        {
            /// <summary>Physical memory free now, in bytes.</summary>
            public ulong dwAvailPhys;
        }

        /// <summary>
        /// Sequential layout and this exact field order must match the native structure the call
        /// fills. Moving a field would shift every value after it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GlobalMemoryStatusEx(ref MEMORYSTATUSEX buffer);

        public static void GlobalMemoryStatus(ref MEMORY_INFO meminfo)
        {
            MEMORYSTATUSEX status = new MEMORYSTATUSEX();
            // The native call checks that dwLength holds the structure's size and fails otherwise.
            status.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            if (!GlobalMemoryStatusEx(ref status))
            {
                // SetLastError on the import is what makes GetLastWin32Error hold this call's own
                // error code.
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            }
            meminfo.dwAvailPhys = status.ullAvailPhys;
        }
    }
}
