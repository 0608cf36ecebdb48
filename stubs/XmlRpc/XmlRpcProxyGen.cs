// Stands in for CookComputing.XmlRpc.XmlRpcProxyGen (XML-RPC.NET): Create<T>() gives an object
// implementing the interface T (which extends IXmlRpcProxy) through a RealProxy. Each call of a
// member marked [XmlRpcMethod] is POSTed to Url as an XML-RPC methodCall; the methodResponse's
// value is returned as the member's declared type, a <fault> is thrown as XmlRpcFaultException,
// and network errors (WebException) reach the caller.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Xml.Linq;

namespace CookComputing.XmlRpc
{
    /// <summary>
    /// Unlike XML-RPC.NET, which emits a proxy class at run time, every call here goes through one
    /// RealProxy's Invoke.
    /// </summary>
    public static class XmlRpcProxyGen
    {
        public static T Create<T>()
        {
            return (T)new Proxy(typeof(T)).GetTransparentProxy();
        }

        private class Proxy : RealProxy
        {
            /// <summary>
            /// Starts null: unlike XML-RPC.NET, the stub reads no XmlRpcUrl attribute, so until the
            /// Url setter runs, WebRequest.Create in Call throws ArgumentNullException, which
            /// Invoke returns to the caller.
            /// </summary>
            private string url;

            public Proxy(Type type) : base(type) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var method = (MethodInfo)call.MethodBase;
                try
                {
                    object ret = null;
                    if (method.Name == "get_Url") ret = url;
                    else if (method.Name == "set_Url") url = (string)call.Args[0];
                    else
                    {
                        var attr = (XmlRpcMethodAttribute)method.GetCustomAttributes(typeof(XmlRpcMethodAttribute), true).FirstOrDefault();
                        ret = XmlRpcValue.ToType(Call(attr != null ? attr.Method : method.Name, call.Args), method.ReturnType);
                    }
                    return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }

            private object Call(string name, object[] args)
            {
                var body = new XDocument(new XElement("methodCall",
                    new XElement("methodName", name),
                    new XElement("params", args.Select(a => new XElement("param", XmlRpcValue.Write(a))))));
                byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting));

                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "text/xml";
                request.ContentLength = bytes.Length;
                using (Stream s = request.GetRequestStream()) s.Write(bytes, 0, bytes.Length);

                XDocument reply;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (Stream s = response.GetResponseStream())
                    reply = XDocument.Load(s);

                XElement root = reply.Root;
                XElement fault = root.Element("fault");
                if (fault != null)
                {
                    var f = (System.Collections.Generic.Dictionary<string, object>)XmlRpcValue.Read(fault.Element("value"));
                    throw new XmlRpcFaultException(Convert.ToInt32(f["faultCode"]), Convert.ToString(f["faultString"]));
                }
                XElement value = root.Element("params")?.Element("param")?.Element("value");
                if (value == null) throw new InvalidDataException("methodResponse without a value");
                return XmlRpcValue.Read(value);
            }
        }
    }
}
