/*
 * Holds the XML text that Message decodes, with its root element name.
 */
namespace HemaParser.Entities;

public class Blob
{
    public string Type { get; set; }
    public string Content { get; set; }
}
