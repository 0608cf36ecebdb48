// Stands in for CookComputing.XmlRpc.XmlRpcMethodAttribute (XML-RPC.NET): the remote method name
// an interface member is sent as.
using System;

namespace CookComputing.XmlRpc
{
    [AttributeUsage(AttributeTargets.Method)]
    public class XmlRpcMethodAttribute : Attribute
    {
        public XmlRpcMethodAttribute(string method) { Method = method; }

        public string Method { get; set; }
    }
}
