using System;
using System.Xml.Linq;

namespace Eu.Teltaza.MilleCommons.Utility
{
    // 005_FSEINI Core logs failed calls with ex.Serialize(): an exception is
    // not XmlSerializer-serialisable (its Data is an IDictionary), so it is written as its type,
    // message and stack, inner exceptions nested.
    public static partial class MilleUtilsExtensionMethods
    {
        public static string Serialize(this Exception ex)
        {
            return ToXml(ex).ToString();
        }

        private static XElement ToXml(Exception ex)
        {
            return new XElement("Exception",
                new XAttribute("type", ex.GetType().FullName),
                new XElement("Message", ex.Message),
                new XElement("StackTrace", ex.StackTrace ?? string.Empty),
                ex.InnerException == null ? null : new XElement("InnerException", ToXml(ex.InnerException)));
        }
    }
}
