// Stands in for CookComputing.XmlRpc.XmlRpcFaultException (XML-RPC.NET): a <fault> reply.
// Serializable because the RealProxy hands the exception back through remoting's message sink.
using System;
using System.Runtime.Serialization;

namespace CookComputing.XmlRpc
{
    [Serializable]
    public class XmlRpcFaultException : Exception
    {
        public XmlRpcFaultException(int faultCode, string faultString)
            : base("Server returned a fault exception: [" + faultCode + "] " + faultString)
        {
            FaultCode = faultCode;
            FaultString = faultString;
        }

        protected XmlRpcFaultException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            FaultCode = info.GetInt32("FaultCode");
            FaultString = info.GetString("FaultString");
        }

        public int FaultCode { get; }
        public string FaultString { get; }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("FaultCode", FaultCode);
            info.AddValue("FaultString", FaultString);
        }
    }
}
