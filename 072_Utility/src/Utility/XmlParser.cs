using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;

namespace Utility
{
    /// <summary>A node of a document as shown in a tree: its depth and its name (the text, for text nodes).</summary>
    public class VisualNode
    {
        public int Level { get; set; }
        public string NodeName { get; set; }
    }

    public class XmlParser
    {
        private readonly XmlDocument _doc = new XmlDocument();

        public XmlParser(string xml)
        {
            _doc.LoadXml(xml);
        }

        /// <summary>Every element and text node in document order.</summary>
        public List<VisualNode> GetVisualNodeList()
        {
            var list = new List<VisualNode>();
            Walk(_doc.DocumentElement, 0, list);
            return list;
        }

        private static void Walk(XmlNode node, int level, List<VisualNode> list)
        {
            if (node == null) return;
            if (node.NodeType == XmlNodeType.Element) list.Add(new VisualNode { Level = level, NodeName = node.Name });
            else if (node.NodeType == XmlNodeType.Text || node.NodeType == XmlNodeType.CDATA) list.Add(new VisualNode { Level = level, NodeName = node.Value });
            foreach (XmlNode child in node.ChildNodes) Walk(child, level + 1, list);
        }

        /// <summary>
        /// The first element of that name (any prefix) cut out of the text, whole or only its
        /// content when innerOnly; empty when absent. Works on text that is not a whole document.
        /// </summary>
        public static string GetXml_SEGMENT(string xml, string tag, bool innerOnly)
        {
            if (string.IsNullOrEmpty(xml)) return string.Empty;
            string t = Regex.Escape(tag);
            var m = Regex.Match(xml, @"<(?<p>(?:[\w.-]+:)?)" + t + @"(?:\s[^>]*)?(?:/>|>(?<in>.*?)</\k<p>" + t + @"\s*>)", RegexOptions.Singleline);
            if (!m.Success) return string.Empty;
            return innerOnly ? m.Groups["in"].Value : m.Value;
        }
    }
}
