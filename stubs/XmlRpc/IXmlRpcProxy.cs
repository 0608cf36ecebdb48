// Stands in for CookComputing.XmlRpc.IXmlRpcProxy (XML-RPC.NET): the endpoint address of a proxy.
namespace CookComputing.XmlRpc
{
    public interface IXmlRpcProxy
    {
        string Url { get; set; }
    }
}
