// Part of the data/file server stand-in (stands in for the HTTP file server the image replies
// point at): GET /files/<path> sends <filesroot>/<path>. When the file is missing but an image
// table of the database (t_table_index rows with a fileserver) names "/<path>", a small picture
// of it is drawn (a disc coloured by instrument, with the file name) and kept in the folder.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;

namespace XmlRpcServer
{
    internal class FileServer
    {
        private readonly string root;
        private readonly Methods db;
        private readonly object drawLock = new object();

        public FileServer(string root, Methods db)
        {
            this.root = Path.GetFullPath(root);
            this.db = db;
        }

        public void Serve(HttpListenerContext context)
        {
            string urlPath = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            if (!urlPath.StartsWith("/files/"))
            {
                context.Response.StatusCode = 404;
                return;
            }
            string rel = urlPath.Substring("/files".Length);
            string full = Path.GetFullPath(Path.Combine(root, rel.TrimStart('/')));
            if (!full.StartsWith(root + Path.DirectorySeparatorChar))
            {
                context.Response.StatusCode = 403;
                return;
            }
            lock (drawLock)
            {
                if (!File.Exists(full) && db.ImageIsNamed(rel)) Draw(full, rel);
            }
            if (!File.Exists(full))
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] bytes = File.ReadAllBytes(full);
            context.Response.ContentType = MimeOf(full);
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static string MimeOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".png": return "image/png";
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".gif": return "image/gif";
                default: return "application/octet-stream";
            }
        }

        private static void Draw(string full, string rel)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            int hue = Math.Abs(Path.GetDirectoryName(rel).GetHashCode()) % 360;
            using (var bmp = new Bitmap(256, 256))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.Clear(Color.Black);
                using (var brush = new SolidBrush(FromHue(hue)))
                    g.FillEllipse(brush, 28, 20, 200, 200);
                try
                {
                    using (var font = new Font(FontFamily.GenericSansSerif, 9f))
                        g.DrawString(Path.GetFileNameWithoutExtension(rel), font, Brushes.White, 4, 236);
                }
                catch (Exception)
                {
                    // No font on this machine: the picture goes without its caption.
                }
                string ext = Path.GetExtension(full).ToLowerInvariant();
                bmp.Save(full, ext == ".jpg" || ext == ".jpeg" ? ImageFormat.Jpeg : ext == ".gif" ? ImageFormat.Gif : ImageFormat.Png);
            }
        }

        private static Color FromHue(int hue)
        {
            double h = hue / 60.0, x = 1 - Math.Abs(h % 2 - 1);
            double[] rgb = h < 1 ? new[] { 1, x, 0 } : h < 2 ? new[] { x, 1, 0 } : h < 3 ? new[] { 0, 1, x }
                : h < 4 ? new[] { 0, x, 1 } : h < 5 ? new[] { x, 0, 1 } : new[] { 1, 0, x };
            return Color.FromArgb((int)(rgb[0] * 230) + 25, (int)(rgb[1] * 230) + 25, (int)(rgb[2] * 230) + 25);
        }
    }
}
