/*
 * Declares a delegate type that takes an XmlDocument and returns an XmlDocument.
 */
using System.IO.Compression;
using System.Xml;

namespace SoapManager
{
    public delegate XmlDocument DelegateModifyBeforeSignature(XmlDocument xmlDocument);
}
