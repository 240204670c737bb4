using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Shared helpers of the gates and plug-ins: XPath reads and writes on the host program's XML,
    /// the compiled stylesheets loaded by name, the internal response handed back to the queue,
    /// RSA fields for the regional services and Code 128 barcode text.
    /// Written from its callers in the other parts.
    /// </summary>
    public static partial class MilleUtils
    {
        #region XPath on XML

        /// <summary>
        /// Root element name, so callers can build "root/child" paths for any dataset version.
        /// </summary>
        public static string DocumentElement(string xml)
        {
            return DocumentElement(LoadXml(xml));
        }

        public static string DocumentElement(XmlDocument xmlDocument)
        {
            return xmlDocument.DocumentElement.Name;
        }

        /// <summary>
        /// Text of the first node the path selects, or string.Empty when none does. A path that
        /// finds nothing from the document is tried again from the root element, so both
        /// "root/child" and "child" work. A null path gives the root element's text.
        /// </summary>
        public static string GetValue(string xml, string xPath)
        {
            return GetValue(LoadXml(xml), null, xPath);
        }

        public static string GetValue(XmlDocument xmlDocument, string xPath)
        {
            return GetValue(xmlDocument, null, xPath);
        }

        public static string GetValue(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, string xPath)
        {
            if (xPath == null)
            {
                return xmlDocument.DocumentElement?.InnerText ?? string.Empty;
            }
            XmlNode node = SelectNodes(xmlDocument, namespaceManager, xPath).FirstOrDefault();
            return node?.InnerText ?? string.Empty;
        }

        /// <summary>
        /// How many nodes the path selects (same lookup rule as GetValue).
        /// </summary>
        public static int GetOccurrences(string xml, string xPath)
        {
            return GetOccurrences(LoadXml(xml), null, xPath);
        }

        public static int GetOccurrences(XmlDocument xmlDocument, string xPath)
        {
            return GetOccurrences(xmlDocument, null, xPath);
        }

        public static int GetOccurrences(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, string xPath)
        {
            return SelectNodes(xmlDocument, namespaceManager, xPath).Count;
        }

        /// <summary>
        /// Writes the value at the path. Missing elements on the path are created empty, a
        /// missing leaf is appended to its parent, and a last step "@name" sets an attribute.
        /// The string form returns the changed XML.
        /// </summary>
        public static string SetValue(string xml, string xPath, string value)
        {
            XmlDocument xmlDocument = LoadXml(xml);
            SetValue(xmlDocument, xPath, value);
            return xmlDocument.OuterXml;
        }

        public static XmlDocument SetValue(XmlDocument xmlDocument, string xPath, string value)
        {
            int pos = xPath.LastIndexOf('/');
            string nodeName = pos == -1 ? xPath : xPath.Substring(pos + 1);
            string parentPath = pos == -1 ? string.Empty : xPath.Substring(0, pos);

            XmlNode parent = parentPath.Length == 0 ? (XmlNode)xmlDocument : xmlDocument.SelectSingleNode(parentPath);
            if (parent == null)
            {
                SetValue(xmlDocument, parentPath, string.Empty);
                parent = xmlDocument.SelectSingleNode(parentPath);
            }

            if (nodeName.StartsWith("@"))
            {
                ((XmlElement)parent).SetAttribute(nodeName.Substring(1), value);
            }
            else
            {
                XmlNode node = xmlDocument.SelectSingleNode(xPath);
                if (node == null)
                {
                    node = parent.AppendChild(xmlDocument.CreateElement(nodeName));
                }
                node.InnerText = value ?? string.Empty;
            }
            return xmlDocument;
        }

        /// <summary>
        /// Text of the child element (or attribute) of the node whose name matches itemName
        /// ignoring case; string.Empty when there is none.
        /// </summary>
        public static string GetCaseInsensitiveItemValue(XmlNode node, string itemName)
        {
            if (node == null)
            {
                return string.Empty;
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && string.Equals(child.Name, itemName, StringComparison.OrdinalIgnoreCase))
                {
                    return child.InnerText;
                }
            }
            if (node.Attributes != null)
            {
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    if (string.Equals(attribute.Name, itemName, StringComparison.OrdinalIgnoreCase))
                    {
                        return attribute.Value;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// As above, on the node the path selects in the document.
        /// </summary>
        public static string GetCaseInsensitiveItemValue(XmlDocument xmlDocument, string xPath, string itemName)
        {
            return GetCaseInsensitiveItemValue(SelectNodes(xmlDocument, null, xPath).FirstOrDefault(), itemName);
        }

        /// <summary>
        /// Drops the characters XML 1.0 does not allow (control characters other than tab, CR
        /// and LF, lone surrogates, U+FFFE/U+FFFF), so the text can be loaded and transformed.
        /// </summary>
        public static string RemoveXmlInvalidChar(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    sb.Append(c).Append(text[++i]);
                }
                else if (XmlConvert.IsXmlChar(c))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static XmlDocument LoadXml(string xml)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xml);
            return xmlDocument;
        }

        private static List<XmlNode> SelectNodes(XmlDocument xmlDocument, XmlNamespaceManager namespaceManager, string xPath)
        {
            List<XmlNode> nodes = ToList(xmlDocument.SelectNodes(xPath, namespaceManager ?? new XmlNamespaceManager(xmlDocument.NameTable)));
            if (nodes.Count == 0 && xmlDocument.DocumentElement != null)
            {
                nodes = ToList(xmlDocument.DocumentElement.SelectNodes(xPath, namespaceManager ?? new XmlNamespaceManager(xmlDocument.NameTable)));
            }
            return nodes;
        }

        private static List<XmlNode> ToList(XmlNodeList list)
        {
            return list == null ? new List<XmlNode>() : list.Cast<XmlNode>().ToList();
        }

        #endregion

        #region Stylesheets

        /// <summary>
        /// Finds the compiled stylesheet class for a stylesheet name. The name may carry a folder
        /// ("DEMAT_TOSCANA/x.xsl", "Memo\\x.xslt") and the .xsl/.xslt extension; what is left is
        /// the class name (characters not allowed in a name become '_'). The class is looked for
        /// in this assembly first, then in every loaded assembly, among the classes generated by
        /// the XSLT compiler.
        /// </summary>
        public static Type GetXsl(string xslName)
        {
            string name = xslName.Substring(Math.Max(xslName.LastIndexOf('/'), xslName.LastIndexOf('\\')) + 1);
            if (name.EndsWith(".xslt", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - 5);
            }
            else if (name.EndsWith(".xsl", StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(0, name.Length - 4);
            }
            string identifier = new string(name.Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray());

            IEnumerable<Assembly> assemblies = new[] { typeof(MilleUtils).Assembly }
                .Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => a != typeof(MilleUtils).Assembly));
            foreach (Assembly assembly in assemblies)
            {
                foreach (Type type in LoadableTypes(assembly))
                {
                    if ((type.Name == identifier || type.Name == name || type.FullName == name) && IsCompiledStylesheet(type))
                    {
                        return type;
                    }
                }
            }
            throw new TypeLoadException("Compiled stylesheet not found: " + xslName);
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null);
            }
            catch (NotSupportedException)
            {
                return Enumerable.Empty<Type>();
            }
        }

        private static bool IsCompiledStylesheet(Type type)
        {
            return type.GetCustomAttributes(typeof(System.CodeDom.Compiler.GeneratedCodeAttribute), false)
                .Cast<System.CodeDom.Compiler.GeneratedCodeAttribute>()
                .Any(a => a.Tool == typeof(XslCompiledTransform).FullName);
        }

        /// <summary>
        /// Runs a compiled stylesheet class (from GetXsl) on the XML text. The resolver serves
        /// document() and the input's external references.
        /// </summary>
        public static string TransformXml(string xml, Type xslType, XmlResolver resolver = null)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            xslt.Load(xslType);
            return Transform(xslt, xml, resolver);
        }

        /// <summary>
        /// Runs a stylesheet given as text (as read from the xslt folder) on the XML text.
        /// </summary>
        public static string TransformXml(string xml, string xsl, XmlResolver resolver = null)
        {
            XslCompiledTransform xslt = new XslCompiledTransform();
            using (XmlReader xslReader = XmlReader.Create(new StringReader(xsl), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = resolver }))
            {
                xslt.Load(xslReader, new XsltSettings(true, false), resolver ?? new XmlUrlResolver());
            }
            return Transform(xslt, xml, resolver);
        }

        /// <summary>
        /// Runs the compiled stylesheet named xslName and returns the output as UTF-8 bytes.
        /// </summary>
        public static byte[] XsltTransformBytes(string xml, string xslName)
        {
            return Encoding.UTF8.GetBytes(TransformXml(xml, GetXsl(xslName)));
        }

        private static string Transform(XslCompiledTransform xslt, string xml, XmlResolver resolver)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlReader input = XmlReader.Create(new StringReader(xml), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = resolver }))
            using (XmlWriter writer = XmlWriter.Create(sb, xslt.OutputSettings))
            {
                xslt.Transform(input, null, writer, resolver);
            }
            return sb.ToString();
        }

        #endregion

        #region Internal response

        /// <summary>
        /// The gates' answer to the queue, in the queue's parameters form
        /// (&lt;parameters&gt;&lt;parameter name="Nre"&gt;...): AuthenticationCode, Nre, Date,
        /// PrintStream, DoctorSurname, DoctorName.
        /// </summary>
        public static string GetXmlInternalResponse(string authenticationCode, string nre, DateTime date, string printStream, string doctorSurname, string doctorName)
        {
            return GetXmlInternalResponseEx(authenticationCode, nre, date, printStream, doctorSurname, doctorName, null);
        }

        /// <summary>
        /// As above, plus the region's own values. A name already written is not repeated.
        /// </summary>
        public static string GetXmlInternalResponseEx(string authenticationCode, string nre, DateTime date, string printStream, string doctorSurname, string doctorName, Dictionary<string, string> otherValues)
        {
            Dictionary<string, string> values = new Dictionary<string, string>
            {
                { "AuthenticationCode", authenticationCode },
                { "Nre", nre },
                { "Date", date.ToString("yyyy-MM-ddTHH:mm:ss") },
                { "PrintStream", printStream },
                { "DoctorSurname", doctorSurname },
                { "DoctorName", doctorName }
            };
            if (otherValues != null)
            {
                foreach (KeyValuePair<string, string> value in otherValues)
                {
                    if (!values.ContainsKey(value.Key))
                    {
                        values.Add(value.Key, value.Value);
                    }
                }
            }
            return GetXmlInternalResponse(values);
        }

        /// <summary>
        /// One parameter per entry, in the queue's parameters form.
        /// </summary>
        public static string GetXmlInternalResponse(Dictionary<string, string> values)
        {
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<parameters/>");
            foreach (KeyValuePair<string, string> value in values)
            {
                XmlElement parameter = xml.CreateElement("parameter");
                parameter.SetAttribute("name", value.Key);
                parameter.InnerText = value.Value ?? string.Empty;
                xml.DocumentElement.AppendChild(parameter);
            }
            return xml.InnerXml;
        }

        #endregion

        #region Regional services

        /// <summary>
        /// Encrypts a field with the service's RSA public key (PKCS#1 v1.5) and returns Base64,
        /// as the regional services expect the PIN and the fiscal codes. A null value is sent as
        /// the empty string.
        /// </summary>
        public static string EncryptBase64(RSACryptoServiceProvider rootPublicKey, string rootStringValue)
        {
            byte[] data = Encoding.ASCII.GetBytes(rootStringValue ?? string.Empty);
            return Convert.ToBase64String(rootPublicKey.Encrypt(data, false), Base64FormattingOptions.None);
        }

        /// <summary>
        /// Physical address of the first active network interface that has one (not loopback),
        /// as 12 hex digits; string.Empty when there is none.
        /// </summary>
        public static string GetMacAddress()
        {
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.OperationalStatus == OperationalStatus.Up)
                .Select(n => n.GetPhysicalAddress().ToString())
                .FirstOrDefault(a => !string.IsNullOrEmpty(a)) ?? string.Empty;
        }

        #endregion

        #region Code 128

        /// <summary>
        /// Code set the barcode starts in. The names come from several versions of the callers.
        /// </summary>
        public enum C128StartType
        {
            A = 0,
            B = 1,
            C = 2,
            CodeSetA = A,
            CodeSetB = B,
            CodeSetC = C,
            C128_START_A = A,
            C128_START_B = B,
            C128_START_C = C
        }

        /// <summary>
        /// Text for a Code 128 barcode font: start character, data, check character and stop
        /// character. Symbol values 0-94 are written as the character value + 32 (value 0 as
        /// U+00C2, since a space does not print), values 95-106 as value + 100. Code set C packs
        /// digit pairs; an odd last digit or a non-digit switches to code set B.
        /// </summary>
        public static string Code128(string text, C128StartType startType)
        {
            List<int> values = new List<int>();
            int i = 0;
            switch (startType)
            {
                case C128StartType.A:
                    values.Add(103);
                    foreach (char c in text)
                    {
                        if (c < 32) values.Add(c + 64);
                        else if (c < 96) values.Add(c - 32);
                        else throw new ArgumentException("Character not in code set A: " + c, nameof(text));
                    }
                    break;
                case C128StartType.C:
                    values.Add(105);
                    for (; i + 1 < text.Length && char.IsDigit(text[i]) && char.IsDigit(text[i + 1]); i += 2)
                    {
                        values.Add((text[i] - '0') * 10 + (text[i + 1] - '0'));
                    }
                    if (i < text.Length)
                    {
                        values.Add(100);
                        AddCodeSetB(values, text.Substring(i));
                    }
                    break;
                default:
                    values.Add(104);
                    AddCodeSetB(values, text);
                    break;
            }

            int checksum = values[0];
            for (int position = 1; position < values.Count; position++)
            {
                checksum += position * values[position];
            }
            values.Add(checksum % 103);
            values.Add(106);

            return new string(values.Select(v => v == 0 ? (char)194 : v < 95 ? (char)(v + 32) : (char)(v + 100)).ToArray());
        }

        private static void AddCodeSetB(List<int> values, string text)
        {
            foreach (char c in text)
            {
                if (c < 32 || c > 127) throw new ArgumentException("Character not in code set B: " + c, nameof(text));
                values.Add(c - 32);
            }
        }

        #endregion
    }
}
