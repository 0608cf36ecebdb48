/*
 * Shows an external Loading.exe as a progress indicator through one shared static Process. The
 * static constructor sets up how it starts, Start launches it, and Quit terminates it.
 */
using System.Windows;
using System.Diagnostics;

namespace NetAnalysis.Common
{
    public class Waiting
    {
        /// <summary>
        /// 等待进度条
        /// </summary>
        public static Process proc = new Process();
        /// <summary>
        /// 启动信息
        /// </summary>
        static ProcessStartInfo startInfo = new ProcessStartInfo("Loading.exe");
        static Waiting()
        {           
            startInfo.RedirectStandardOutput = false;

            startInfo.RedirectStandardInput = false;

            startInfo.RedirectStandardError = false;

            // With UseShellExecute false the executable is started directly rather than through
            // the shell, and CreateNoWindow false leaves its window visible.
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = false;
            proc.StartInfo = startInfo;
        }
        public static void Start()
        {
            proc.Start();
        }
        /// <summary>
        /// 等待进度条
        /// </summary>
        public static void Quit()
        {
            try
            {
                // Any exception from Kill is ignored, for example when the process was never
                // started or has already exited.
                proc.Kill();
            }
            catch { }
        }
    }
}
