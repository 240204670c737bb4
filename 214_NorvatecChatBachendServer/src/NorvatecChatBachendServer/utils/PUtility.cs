/*
 * Static helpers that add elements and attributes to an XML DOM and pull values from key=value
 * strings. SetAttribute relies on CreateAttribute, and add_attribute_to_xml stores a name/value
 * pair as child elements rather than as a real XML attribute.
 */
using System;
using System.Xml;

namespace NorvatecChatBachendServer.utils
{
    class PUtility
    {
        public static XmlNode AppendElement(System.Xml.XmlNode node, string newElementName, string innerValue)
        {
            XmlNode returnNode;
            // An XmlDocument has a null OwnerDocument, so the document itself must create the
            // element.
            if (node is XmlDocument)
            {
                returnNode = node.AppendChild(((XmlDocument)((XmlDocument)node)).CreateElement(newElementName));
            }
            else
            {
                returnNode = node.AppendChild(node.OwnerDocument.CreateElement(newElementName));
            }
            // 节点的值属性
            if ((innerValue != null))
            {
                // A null innerValue leaves the element empty, while an empty string still adds a
                // text node.
                returnNode.AppendChild(returnNode.OwnerDocument.CreateTextNode(innerValue));
            }
            return returnNode;
        }

        public static XmlAttribute CreateAttribute(XmlDocument xmlDocument, string name, string value)
        {
            XmlAttribute attribute = xmlDocument.CreateAttribute(name);
            attribute.Value = value;
            return attribute;
        }

        public static void SetAttribute(XmlNode node, string attributeName, string attributeValue)
        {
            // An existing attribute is overwritten in place, so a name is never duplicated.
            if (node.Attributes[attributeName] != null)
            {
                node.Attributes[attributeName].Value = attributeValue;
            }
            else
            {
                node.Attributes.Append(PUtility.CreateAttribute(node.OwnerDocument, attributeName, attributeValue));
            }
        }
        /// <summary>
        /// 从字符串数组中按关键字返回参数
        /// </summary>
        /// <param name="param">xml结构体</param>
        /// <param name="attr_name">关键字</param>
        public static string GetAttributeValueFromArray(string[] param, string attr_name)
        {
            string value_ = string.Empty;
            foreach (string s in param)
            {
                // Matching is by substring and the last match wins, e.g. {"a=1","ab=2"} with "a"
                // yields "2".
                if (s.Contains(attr_name))
                { value_ = s; }
            }
            // With no match, IndexOf returns -1, so Substring(0) returns the empty string; an
            // entry without '=' is returned whole.
            value_ = value_.Substring(value_.IndexOf("=") + 1);
            return value_;
        }
        /// <summary>
        /// 填写xml属性
        /// </summary>
        public static void add_attribute_to_xml(System.Xml.XmlDocument xDoc,
            System.Xml.XmlElement x_record, string att_name, string att_value)
        {
            // xDoc must own x_record or AppendChild throws; InnerText escapes markup in name and
            // value.
            System.Xml.XmlElement xe1 = xDoc.CreateElement("attributo");
            x_record.AppendChild(xe1);
            System.Xml.XmlElement xesub1 = xDoc.CreateElement("nome");
            xesub1.InnerText = att_name;
            xe1.AppendChild(xesub1);
            xesub1 = xDoc.CreateElement("valore");
            xesub1.InnerText = att_value;
            xe1.AppendChild(xesub1);
        }
    }
}
