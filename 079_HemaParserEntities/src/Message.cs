/*
 * Represents one pdtaMessaggio element whose pdtaBlob holds Base64-encoded UTF-8 XML. Content
 * decodes it into a Blob carrying that XML text and its root element name.
 */
using System.Xml.Serialization;
using System.Xml;
using System.Text;
using System.IO;
using System;

namespace HemaParser.Entities;

[Serializable()]
[XmlRootAttribute(ElementName = "pdtaMessaggio")]
public class Message
{
    [XmlElement(ElementName = "pdtaNome")]
    public string Nome { get; set; }

    [XmlElement(ElementName = "pdtaCognome")]
    public string Cognome { get; set; }

    [XmlElement(ElementName = "pdtaCodFiscale")]
    public string CodFiscale { get; set; }

    [XmlElement(ElementName = "pdtaHolder")]
    public string Holder { get; set; }

    [XmlElement(ElementName = "pdtaBlob")]
    public string Blob64 { get; set; }

    private Blob ExtractBlob()
    {
        // A missing or empty pdtaBlob gives null rather than a Blob.
        if (string.IsNullOrEmpty(Blob64))
            return null;

        // Text that is not valid Base64 throws a FormatException here.
        var xmlBytes = Convert.FromBase64String(Blob64);
        var xmlString = Encoding.UTF8.GetString(xmlBytes);
        var blob = new Entities.Blob
        {
            Content = xmlString,
        };
        using (TextReader reader = new StringReader(xmlString))
            using (XmlReader xmlReader = XmlReader.Create(reader))
            {
                // MoveToContent skips the declaration and any leading whitespace, so a payload
                // rooted at ARRUOL_REQUEST gives Type "ARRUOL_REQUEST".
                xmlReader.MoveToContent();
                blob.Type = xmlReader.Name;
            }
        return blob;
    }
    /// <summary>
    /// Decodes and parses again on every read.
    /// </summary>
    public Blob Content => ExtractBlob();
}
