// Part of the data/file server stand-in (stands in for the HTTP file server the image replies
// point at): GET /files/<path> sends <filesroot>/<path> when that file exists, 404 otherwise.
using System;
using System.IO;
using System.Net;

namespace XmlRpcServer
{
    internal class FileServer
    {
        private readonly string root;

        public FileServer(string root)
        {
            this.root = Path.GetFullPath(root);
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
    }
}
