/*
 * Gives derived UserControls helpers that load images, read files, append log lines and remove
 * directory trees. Both image loaders build a frozen BitmapImage with OnLoad caching, decoded to a
 * requested pixel width, and return null when decoding fails instead of throwing. The file and
 * directory helpers swallow exceptions, so callers see a failure only as a null result or a
 * directory that still exists. Several helpers force a garbage collection after their work.
 * DeleteDirectory, which calls itself, is the only method that calls another method here.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;
using System.Windows.Media.Imaging;
using System.IO;

namespace WpfControls
{
    public class BaseControl: UserControl
    {
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);

        /// <summary>
        /// Loads an image from an absolute URI string and decodes it to dpWidth pixels wide; the
        /// height follows the aspect ratio because DecodePixelHeight is left unset. Returns null
        /// when the string is not an absolute URI or the image cannot be loaded.
        /// </summary>
        protected internal static BitmapImage LoadImages(string str,int dpWidth)
        {
            var image = new BitmapImage();
            try
            {
                image.BeginInit();
                // OnLoad reads the whole image during EndInit, so load errors are raised inside
                // this try block.
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(str, UriKind.Absolute);
                image.DecodePixelWidth = dpWidth;
                image.EndInit();
                // A frozen bitmap is read-only and can be used from threads other than the one
                // that created it.
                image.Freeze();
            }
            catch (Exception)
            {
                image = null;
            }
            finally
            {
                // Forces a full collection after every load, whether or not it succeeded.
                GC.Collect();
            }
            return image;
        }

        protected static object m_Calculate = 1;
        protected static double m_preValue=0;

        /// <summary>
        /// Forces a full collection, then blocks until the finalizers queued by it have run.
        /// </summary>
        protected internal static void Do()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Appends one entry to the file at path, UTF-8 encoded with no byte order mark;
        /// FileMode.Append creates the file when it is missing. Write errors are printed to the
        /// console and not rethrown.
        /// </summary>
        protected void Log(string path,string msg)
        {
            var dt = DateTime.Now;
            // Each entry starts on a new line. Example: "ok" logged at 10:15:30.042 becomes the
            // label, the culture-formatted date and time, " 42", "------>" and then "ok".
            msg = "\r\n"+"时间:" + dt.ToString() +" " + dt.Millisecond.ToString() + "------>" + msg;
            var fs = new FileStream(path, FileMode.Append);
            try
            {
                var data = new UTF8Encoding().GetBytes(msg);
                fs.Write(data, 0, data.Length);
                fs.Flush();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the top-level files one by one, recurses into each subdirectory, then deletes
        /// the directory itself. Any failure at any level is ignored, so entries that cannot be
        /// removed stay behind without notice; a path that does not exist does nothing.
        /// </summary>
        protected internal static void DeleteDirectory(string path)
        {
            var result = false;
            if (Directory.Exists(path))
            {
                try
                {
                    // 先来清空文件里的文件
                    var dir = new DirectoryInfo(path);
                    var files = dir.GetFiles();
                    var dirs = dir.GetDirectories();
                    foreach (var file in files)
                    {
                        try
                        {
                            File.Delete(file.FullName);
                        }
                        catch (Exception e)
                        {
                        }
                    }
                    foreach (var d in dirs)
                    {
                        // Each subdirectory is emptied first, so the final recursive
                        // Directory.Delete only meets what earlier steps left behind.
                        DeleteDirectory(d.FullName);
                    }
                    try
                    {
                        Directory.Delete(path, true);
                    }
                    catch (Exception e)
                    {
                    }
                }
                catch (Exception ex)
                {
                }
                finally
                {
                }
            }
        }

        /// <summary>
        /// Decodes an image held in a byte array to dpWidth pixels wide and returns null when bt is
        /// null or is not a decodable image. With OnLoad caching the stream is read fully during
        /// EndInit.
        /// </summary>
        protected BitmapImage Byte2Img(byte[] bt,int dpWidth)
        {
            var image = new BitmapImage();
            try
            {
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = new MemoryStream(bt);
                image.DecodePixelWidth = dpWidth;
                image.EndInit();
                image.Freeze();
            }
            catch (Exception)
            {
                image = null;
            }
            finally
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
            }
            return image;
        }

        /// <summary>
        /// Reads a whole file into a new array, or returns null when the file cannot be opened.
        /// Length is cast to int, so the file must be under 2 GB.
        /// </summary>
        protected byte[] GetByteFromFile(string path)
        {
            FileStream fs = null;
            var tmpData = (byte[])null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                int cnt = (int)fs.Length;
                tmpData = new byte[cnt];
                fs.Read(tmpData, 0, cnt);
            }
            catch (Exception)
            {
            }
            finally
            {
                if (null != fs)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
            }
            // Collects after every read, whether or not it succeeded.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return tmpData;
        }
    }
}
