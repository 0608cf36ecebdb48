/*
 * Appends one line of text to a file and reports whether the write succeeded.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;

namespace WpfControls
{
    public class WirteLog
    {
        /// <summary>
        /// 写日志到本地文件
        /// </summary>
        /// <param name="content">日志内容</param>
        /// <param name="filename">日志路径</param>
        public static bool Work(string filename, string content)
        { 
            bool blnRet = false;
            try
            {
                // FileMode.Append creates the file if it is missing and places writing at the end
                // of the file.
                FileStream fs = new FileStream(filename, FileMode.Append);
                // The text is encoded as UTF-8 with a CRLF ending added.
                byte[] bt = new UTF8Encoding().GetBytes(content + "\r\n");
                fs.Write(bt, 0, bt.Length);
                fs.Flush();
                fs.Close();
                blnRet = true;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user in a message box, and the method then returns
                // false.
                MessageBox.Show(ex.Message);
            }
            finally { }
            return blnRet;
        }
    }
}
