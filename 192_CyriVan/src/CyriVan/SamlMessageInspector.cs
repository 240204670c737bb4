/*
 * Rewrites each outgoing request before it is sent and records the text of each reply.
 * BeforeSendRequest saves the request's XML in the static myMessageInspectorParams fields, and
 * OperazioniXML appends the two saml2 values held there to a Test element's test attribute.
 * StampaCorrida then writes the result out as compact text, and that text is turned back into the
 * Message that is actually sent. All state passes through those static fields, so every inspector
 * instance shares it.
 */
using System;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
namespace CyriVan
{
    // Inspect messages sent via client
    class SamlMessageInspector : IClientMessageInspector
    {
        // Inspects message after reception
        
        public void AfterReceiveReply(ref Message c, object e)
        {
            // Only the reply's XML text is stored here; the reply message itself is left
            // unchanged.
            myMessageInspectorParams.xmlResponse = c.ToString();
        }
        
        
        public object BeforeSendRequest(ref Message c, IClientChannel e)
        {
           
            // This must come first, because OperazioniXML takes no parameter and reads its input
            // from this static field.
            myMessageInspectorParams.xmlRequest = c.ToString();
            
            string stringa_cambiata = OperazioniXML();

            
            // The rewritten text goes back through a stream and an XmlReader to build a new
            // Message that keeps the original version; Int32.MaxValue is the maximum header size.
            System.IO.MemoryStream mStream = new System.IO.MemoryStream();
            System.IO.StreamWriter writer = new System.IO.StreamWriter(mStream);
            writer.Write(stringa_cambiata);
            writer.Flush();
            mStream.Position = 0;
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(mStream);
            c = Message.CreateMessage(reader, Int32.MaxValue, c.Version);

            c.ToString();
            // After the call, xmlRequest holds the rewritten text that was sent, not the original.
            myMessageInspectorParams.xmlRequest = stringa_cambiata;
            // WCF passes this returned object to AfterReceiveReply as its correlation state, and
            // that method does not use it.
            return c;

        }

        private string OperazioniXML()
        {

            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(myMessageInspectorParams.xmlRequest);
            var nsmgr = new System.Xml.XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("saml2", "urn:oasis:names:tc:SAML:2.0:assertion");

            string valore_testo = string.Empty;
            // The XPath matches the test attribute of a Test element at any depth, and only the
            // first match is read. If there is no match, valore_testo stays empty.
            System.Xml.XmlNode nodetest = doc.SelectSingleNode("//Test/@test", nsmgr);

            if (nodetest != null)
            {
                valore_testo = nodetest.InnerXml;
            }

            StringBuilder sb = new StringBuilder();

            // For example, an attribute value "A" with saml2_nodo "B" and saml2_attributo "C"
            // gives "ABC" as the new value.
            string final_string = valore_testo + sb.ToString() + myMessageInspectorParams.saml2_nodo + myMessageInspectorParams.saml2_attributo;
            Utility.Tools.SetXmlValue(doc, nsmgr, "Test/@test", final_string);


            return StampaCorrida(doc);
        }

        /// <summary>
        /// Writes the document with no XML declaration, no indentation and no repeated namespace
        /// declarations, so the request comes out as a single line.
        /// </summary>
        private string StampaCorrida(System.Xml.XmlDocument doc )
        {

            System.Xml.XmlWriterSettings _writerSettings = new System.Xml.XmlWriterSettings();
            _writerSettings.OmitXmlDeclaration = true;
            _writerSettings.Indent =false;
            _writerSettings.NewLineOnAttributes = false;
            _writerSettings.NamespaceHandling = System.Xml.NamespaceHandling.OmitDuplicates;
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            {
                using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(sw, _writerSettings))
                {
                    doc.WriteTo(xw);
                    xw.Flush();
                    // The text is read after Flush and before the writers are disposed, so
                    // everything written is included.
                    return sw.GetStringBuilder().ToString();

                }
            }
        }
    }
}
