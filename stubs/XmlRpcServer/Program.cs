// Stands in for the XML-RPC data server and the HTTP file server of 005's Remote.RemoteData
// (serverip/serverport of the program's config): an HttpListener on serverip:serverport that
// answers XML-RPC methodCalls POSTed to "/" (Methods.cs, from the project's database) and serves
// GET /files/<path> from the files folder (filesroot: the image files db/files holds).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using CookComputing.XmlRpc;

namespace XmlRpcServer
{
    internal static class Program
    {
        private static int Main()
        {
            string ip = ConfigurationManager.AppSettings["serverip"];
            string port = ConfigurationManager.AppSettings["serverport"];
            string root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["filesroot"]);
            var methods = new Methods(ConfigurationManager.AppSettings["dbConn"], "http://" + ip + ":" + port + "/files");
            var files = new FileServer(root);

            var listener = new HttpListener();
            listener.Prefixes.Add("http://" + ip + ":" + port + "/");
            listener.Start();
            Console.WriteLine("XML-RPC data server on http://" + ip + ":" + port + "/, files from " + root);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        if (context.Request.HttpMethod == "POST") Answer(context, methods);
                        else files.Serve(context);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine(e);
                        try { context.Response.StatusCode = 500; } catch (Exception) { }
                    }
                    finally
                    {
                        context.Response.Close();
                    }
                });
            }
        }

        /// <summary>One methodCall in, one methodResponse out; any error becomes a fault.</summary>
        private static void Answer(HttpListenerContext context, Methods methods)
        {
            XElement reply;
            string name = "?";
            try
            {
                XElement call = XDocument.Load(context.Request.InputStream).Root;
                name = call.Element("methodName").Value.Trim();
                object[] args = (call.Element("params")?.Elements("param") ?? Enumerable.Empty<XElement>())
                    .Select(p => XmlRpcValue.Read(p.Element("value"))).ToArray();
                object result = methods.Invoke(name, args);
                reply = new XElement("methodResponse", new XElement("params", new XElement("param", XmlRpcValue.Write(result))));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(name + ": " + e.Message);
                var fault = new Dictionary<string, object> { { "faultCode", e is MissingMethodException ? 1 : 2 }, { "faultString", e.Message } };
                reply = new XElement("methodResponse", new XElement("fault", XmlRpcValue.Write(fault)));
            }
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?>" + reply.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
