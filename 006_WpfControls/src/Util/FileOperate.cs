using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Util
{
    public static class FileOperate
    {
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
        /// Decodes the image file at path to width pixels wide (WpfControls.BaseControl.LoadImages):
        /// null when it cannot be read.
        /// </summary>
        public static BitmapImage LoadImages(string path, int width)
        {
            return WpfControls.BaseControl.LoadImages(string.IsNullOrEmpty(path) ? path : Path.GetFullPath(path), width);
        }

        /// <summary>
        /// Deletes the folder with everything in it (WpfControls.BaseControl.DeleteDirectory).
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            WpfControls.BaseControl.DeleteDirectory(path);
        }
    }
}
