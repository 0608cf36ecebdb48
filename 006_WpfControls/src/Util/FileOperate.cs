using System;
using System.IO;
using System.Text;
using System.Windows.Media.Imaging;

namespace Util
{
    public static class FileOperate
    {
        /// <summary>
        /// Writes content to path as UTF-8, replacing any file already there.
        /// </summary>
        public static void WriteFile(string path, string content)
        {
            File.WriteAllText(path, content, Encoding.UTF8);
        }

        /// <summary>
        /// Asks for a .jpg path and writes bs there; quality is the JPEG quality 1-100, or -1 for
        /// the encoder's default. False when there is no image or the dialog is cancelled.
        /// </summary>
        public static bool SaveImage2Jpg(BitmapSource bs, int quality)
        {
            if (null == bs)
            {
                return false;
            }
            Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.Filter = "JPEG (*.jpg)|*.jpg";
            sfd.DefaultExt = "jpg";
            if (sfd.ShowDialog() != true)
            {
                return false;
            }
            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            if (quality > 0)
            {
                encoder.QualityLevel = quality;
            }
            encoder.Frames.Add(BitmapFrame.Create(bs));
            using (FileStream fs = new FileStream(sfd.FileName, FileMode.Create))
            {
                encoder.Save(fs);
            }
            return true;
        }

        /// <summary>
        /// Decodes the image file at path to width pixels wide (height in proportion), read at
        /// once and frozen, so the file is not held and other threads may use it. Null when it
        /// cannot be read.
        /// </summary>
        public static BitmapImage LoadImages(string path, int width)
        {
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.UriSource = new Uri(Path.GetFullPath(path), UriKind.Absolute);
                image.DecodePixelWidth = width;
                image.EndInit();
                image.Freeze();
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Deletes the folder with everything in it. A file that cannot be deleted is skipped, so
        /// the folder may partly remain.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                return;
            }
            DirectoryInfo dir = new DirectoryInfo(path);
            foreach (FileInfo file in dir.GetFiles())
            {
                try
                {
                    file.Delete();
                }
                catch (Exception)
                {
                }
            }
            foreach (DirectoryInfo d in dir.GetDirectories())
            {
                DeleteDirectory(d.FullName);
            }
            try
            {
                Directory.Delete(path, true);
            }
            catch (Exception)
            {
            }
        }
    }
}
