/*
 * Helpers for reading LINQ to XML elements: one reports whether an element has an attribute with a
 * given name, and the other returns the first child element whose Property attribute equals a
 * given value.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace NetAnalysis.Common
{
    public class XmlCommon
    {
        /// <summary>
        /// 判断节点是否有此属性
        /// </summary>
        public static bool HasAttribute(XElement xel,string attributeName)
        {
            bool IsHas = false;
            foreach (var item in xel.Attributes())
            {
                // The attribute's full name text is compared with case-sensitive ordinal equality,
                // so a namespaced attribute matches only its "{namespace}local" form; the loop
                // stops at the first hit and returns false if none match.
                if (item.Name.ToString().Equals(attributeName))
                {
                    IsHas = true;
                    break;
                }
            }

            return IsHas;
        }
        /// <summary>
        /// 根据名称寻找子节点
        /// </summary>
        public static XElement FindChildByPropertyName(XElement pxel,string name)
        {
            XElement xel = null;
            // Children are scanned in document order and the first match is returned, or null if
            // none match; each child reached before a match must carry a Property attribute.
            for (int i = 0; i < pxel.Elements().Count(); i++)
            {
                if (pxel.Elements().ElementAt(i).Attribute("Property").Value.Equals(name))
                {
                    xel = pxel.Elements().ElementAt(i);
                    break;
                }
            }
            return xel;
        }
    }
}
