// Part of the XML-RPC.NET (CookComputing.XmlRpc) stand-in: writes and reads XML-RPC <value>
// elements (string, i4/int, boolean, double, base64, array, struct) and turns a read value into
// the .NET type a member declares. Compiled into the client stand-in and the data server stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace CookComputing.XmlRpc
{
    internal static class XmlRpcValue
    {
        public static XElement Write(object v)
        {
            XElement inner;
            // DateTime, which XML-RPC.NET writes and reads as dateTime.iso8601, is not handled:
            // writing one, or reading that tag in Read, throws NotSupportedException.
            if (v == null || v is string) inner = new XElement("string", (string)v ?? "");
            else if (v is char[] chars) inner = new XElement("string", new string(chars));
            else if (v is bool b) inner = new XElement("boolean", b ? "1" : "0");
            else if (v is int i) inner = new XElement("i4", i.ToString(CultureInfo.InvariantCulture));
            else if (v is double d) inner = new XElement("double", d.ToString("R", CultureInfo.InvariantCulture));
            else if (v is byte[] bytes) inner = new XElement("base64", Convert.ToBase64String(bytes));
            else if (v is IDictionary map)
                inner = new XElement("struct", map.Keys.Cast<object>().Select(k =>
                    new XElement("member", new XElement("name", k.ToString()), Write(map[k]))));
            else if (v is IEnumerable list)
                inner = new XElement("array", new XElement("data", list.Cast<object>().Select(Write)));
            else throw new NotSupportedException("XML-RPC cannot carry " + v.GetType());
            return new XElement("value", inner);
        }

        public static object Read(XElement value)
        {
            XElement inner = value.Elements().FirstOrDefault();
            if (inner == null) return value.Value;
            switch (inner.Name.LocalName)
            {
                case "string": return inner.Value;
                case "i4":
                case "int": return int.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
                case "boolean": return inner.Value.Trim() == "1";
                case "double": return double.Parse(inner.Value.Trim(), CultureInfo.InvariantCulture);
                case "base64": return Convert.FromBase64String(inner.Value.Trim());
                case "array": return inner.Element("data").Elements("value").Select(Read).ToArray();
                // Unlike XML-RPC.NET, which gives an XmlRpcStruct, a struct reads as a
                // Dictionary<string, object>.
                case "struct":
                    var map = new Dictionary<string, object>();
                    foreach (XElement m in inner.Elements("member"))
                        map[m.Element("name").Value] = Read(m.Element("value"));
                    return map;
                default: throw new NotSupportedException("XML-RPC type <" + inner.Name.LocalName + "> is not handled");
            }
        }

        public static object ToType(object v, Type t)
        {
            if (t == typeof(void) || t == typeof(object)) return v;
            if (t == typeof(char[])) return ((string)v).ToCharArray();
            if (t.IsArray && t != typeof(byte[]))
            {
                object[] items = (object[])v;
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(ToType(items[i], t.GetElementType()), i);
                return a;
            }
            // Unlike XML-RPC.NET, no struct is mapped onto a .NET struct or class by member name,
            // so such a return type throws InvalidCastException.
            if (v != null && !t.IsInstanceOfType(v))
                throw new InvalidCastException("response contains " + v.GetType().Name + " where " + t.Name + " is expected");
            return v;
        }
    }
}
