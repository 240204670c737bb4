/*
 * A message record whose fields are all strings. GetXML writes it under a "message" root with
 * snake_case element names. GetJSON uses Json.NET on the bean itself, and Json.NET ignores
 * XmlElement attributes, so its keys are the C# property names such as "ShowOn" rather than
 * "show_on". The JSON output does not vary with sMode.
 */
using Newtonsoft.Json;
using System.IO;
using System.Xml.Serialization;

namespace HealthBook
{
    [XmlRoot("message")]
    public class MessageBean
    {
        [XmlElement("id")]
        public string ID { get; set; }
        [XmlElement("recipient")]
        public string Recipient { get; set; }
        [XmlElement("show_on")]
        public string ShowOn { get; set; }
        [XmlElement("type")]
        public string Type { get; set; }
        [XmlElement("on_yes_operation")]
        public string OnYesOperation { get; set; }
        [XmlElement("can_be_disabled")]
        public string CanBeDisabled { get; set; }
        [XmlElement("allow_continue")]
        public string AllowContinue { get; set; }
        [XmlElement("title")]
        public string Title { get; set; }
        [XmlElement("internal_link")]
        public string InternalLink { get; set; }

        #region "Constructors"

        public MessageBean()
        {
        }


        #endregion

        #region "Methods"

        /// <summary>
        /// A new serializer writes into a StringWriter, so the declaration says utf-16. Null
        /// properties are left out of the XML.
        /// </summary>
        public string GetXML()
        {
            string strXML = "";
            XmlSerializer serializer = new XmlSerializer(typeof(MessageBean));
            using (TextWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                strXML = writer.ToString();
            }
            return strXML;
        }

        public string GetJSON(string sMode)
        {
            string strJSON = "";
            strJSON = JsonConvert.SerializeObject(this);

            return strJSON;
        }
        #endregion

    }
}
