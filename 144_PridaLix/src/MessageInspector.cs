/*
 * Turns SOAP fault replies received by a WCF client into simpler faults, and translates branch
 * abbreviations into numeric codes. FaultMessageInspector buffers a fault reply, loads its body
 * into an XmlDocument, and swaps the reply for a new fault whose code and reason come from the
 * errorCode and message elements found via detail. Transcode holds two static lookup tables: a
 * dictionary from branch abbreviations to codes, with an optional +200 day-service offset, and a
 * list of codes checked by exact match. MessageInspector only holds two process-wide strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Xml;
using System.ServiceModel.Description;

namespace PridaLix
{
    public static class MessageInspector
    {
        /// <summary>
        /// Static and public, so every caller and thread shares one value; both start as empty
        /// strings.
        /// </summary>
        public static string xmlRequest = string.Empty;
        public static string xmlResponse = string.Empty;
    }
    public class FaultMessageInspector : IClientMessageInspector
    {
        /// <summary>
        /// Leaves the outgoing request untouched; the null returned becomes the correlationState
        /// handed to AfterReceiveReply, which ignores it.
        /// </summary>
        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            if (reply.IsFault)
            {
                // A Message body can be read only once, so the reply is buffered, reply is reset
                // to a fresh copy, and a second copy is read below; if the early return is taken,
                // the caller still receives the original fault content.
                MessageBuffer buffer = reply.CreateBufferedCopy(int.MaxValue);
                reply = buffer.CreateMessage();
                using (XmlDictionaryReader reader = buffer.CreateMessage().GetReaderAtBodyContents())
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.Load(reader);
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                    XmlNode detail = doc.SelectSingleNode("//detail", nsmgr);
                    XmlNode error = detail != null ? detail.FirstChild : null;
                    // Both paths start with //, so they match the first such element anywhere in
                    // the body, not only inside error; error merely has to exist.
                    XmlNode errorCodeNode = error != null ? error.SelectSingleNode("//errorCode") : null;
                    XmlNode errorMessageNode = error != null ? error.SelectSingleNode("//message") : null;
                    if (errorCodeNode == null || errorMessageNode == null)
                        return;
                    string errorCode = errorCodeNode.InnerText;
                    string errorMessage = errorMessageNode.InnerText;
                    FaultCode code = new FaultCode(errorCode);
                    // Builds a fault with an empty action whose reason text is errorMessage and
                    // whose code name is the errorCode text, so errorCode "E12" becomes a
                    // FaultCode named E12.
                    Message newMessage = Message.CreateMessage(reply.Version, code, errorMessage, "");
                    reply = newMessage;
                }

            }
        }

    }

    public static class Transcode
    {
        
        /// <summary>
        /// Mapped keys win over the numeric fallback, and keys are case-sensitive. Example: "A"
        /// gives "4", or "204" with isDayService. Keys mapped to "", such as "AN", stay "" even for
        /// day service. Unmapped numeric input like "56" is returned unchanged with no offset;
        /// anything else gives "".
        /// </summary>
        public static string GetBrancaSIST(string brancaMw, bool isDayService = false)
        {
            if (string.IsNullOrWhiteSpace(brancaMw))
                return "";
            if (Transcode.branche.ContainsKey(brancaMw))
            {
                string codice = Transcode.branche[brancaMw];
                if (isDayService && codice != "")
                {
                    // The largest mapped code, 91, becomes 291.
                    codice = (Convert.ToInt16(codice) + 200).ToString();
                }
                return codice;
            }
            if(IsNumeric(brancaMw))
            {
                return brancaMw;
            }
            return "";
        }
        private static bool IsNumeric(string stringToTest)
        {
            int result;
            // Any text int.TryParse accepts counts, including a signed value such as "-5".
            return int.TryParse(stringToTest, out result);
        }
        static List<string> ciclica = new List<string>{"9322","9383","9394","9399","93111","93112","93113","93114","93115","93181","93182","93191","93192","93353","93396",
                                                        "93397","93398","93711","93712","93713","93714","93721","93722","93781","93782","93821","93822","93831","93891","93892",
                                                        "93893","PCA85","PCA86"};

        public static bool GetCiclicheMillewin(string codice)
        {
            if (string.IsNullOrWhiteSpace(codice))
                return false;
            // Exact, case-sensitive match against ciclica, so "pca85" returns false.
            return Transcode.ciclica.Contains(codice);
        }

        /// <summary>
        /// The "" entry is never reached from GetBrancaSIST, which returns "" for blank input
        /// before the lookup.
        /// </summary>
        static Dictionary<string, string> branche = new Dictionary<string, string>
            {
                {"A","4"},
                {	"AN", ""},
                {	"ANE",	"91"},
                {	"ANG",	"37"},
               {	"AP",	"73"},
                {	"BS", ""},
                {"C", "2"},
                {	"CP",	"35"},
                {	"CH","3"},
                {	"D","4"},
                {	"DI","6"},
                {	"ECO",	"74"},
                {	"ED", ""},
                {	"EM",	"73"},
                {	"EO", ""},
                {	"FAM", ""},
                {	"G", "7"},
                {	"GE",	"73"},
                {	"IO", ""},
                {	"L",	"73"},
                {	"MED",""},
                {	"MN",	"72"},
                {"N","11"},
                {	"NCH",	"10"},
                {	"NEF",	"9"},
                {	"O","12"},
                {	"OCM",	"13"},
                {	"OG",	"15"},
                {	"ONC", "79"},
                {	"OR",	"14"},
                {	"OT",	"16"},
                {"P","17"},
                {	"PRE", ""},
                {	"PS",	"20"},
                {	"R",	"71"},
                {	"RAD","74"},
                {	"RD","87"},
                {	"RIC",	"90"},
                {	"RM","74"},
                {	"RSA", ""},
                {	"RX","74"},	
                {	"STI", ""},
                {	"T","90"},
                {	"TAC","74"},
                {	"TST", ""},
                {"U","19"},
                {"V","90"},
              {	"VIS",	"90"},	
               {	"XX", ""},
                {	"",""}
            };
    }
}
