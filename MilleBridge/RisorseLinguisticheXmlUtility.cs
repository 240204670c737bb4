using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MilleBridge
{
    /// <summary>
    /// Added: looks up a text by key and language in RisorseLinguistiche.xml beside the program
    /// (&lt;risorsa chiave="KEY" lingua="it"&gt;text&lt;/risorsa&gt; elements), as PCS's CorePCS.PaiManager asks.
    /// A key with no text is returned as is.
    /// </summary>
    public static class RisorseLinguisticheXmlUtility
    {
        public static string findStringValue(string key, string language)
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RisorseLinguistiche.xml");
            if (!File.Exists(file))
                return key;
            var text = XDocument.Load(file).Descendants("risorsa").FirstOrDefault(r => (string)r.Attribute("chiave") == key && (string)r.Attribute("lingua") == language);
            return text == null ? key : text.Value;
        }
    }
}
