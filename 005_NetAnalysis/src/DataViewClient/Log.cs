using System;
using System.IO;

namespace DataViewClient
{
    /// <summary>
    /// The drawing software's log: one line per entry appended to a text file.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// E for errors, M for messages.
        /// </summary>
        public enum LogLevel
        {
            E,
            M
        }

        private static readonly object locker = new object();

        /// <summary>
        /// Appends "yyyy-MM-dd HH:mm:ss [level] message" to file. A log that can't be written is
        /// left alone: logging never breaks the caller.
        /// </summary>
        public static void Write(string file, string message, LogLevel level)
        {
            try
            {
                lock (locker)
                {
                    File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
