/*
 * Builds SOAP request envelopes and turns SOAP replies into Outcome-derived results, leaving the
 * call-specific parts to subclasses. BuildSOAPEnvelope creates the Envelope, Body, a method
 * element and a param element, each appended inside the one before. It then hands the param node
 * to AppendSOAPEnvelopeElement for the request content. ParseSoapResponse sorts the reply into
 * negative outcome, success or fault and routes it to BuildKoResponse, the subclass's
 * BuildOkResponse or ParseFault. For KO and fault replies, codes and messages come from lookups in
 * SISSErrorCodes keyed by values read from the reply.
 */
using CommonUtils.Utils.SOAP;
using log4net;
using RemoteServicesCommons.Models.Core;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using System.Xml.Linq;

namespace PatientServer.Core.Utils.SOAP
{
    public abstract class AbstractSISSXmlSOAPHelper<T> : ISOAPHelper<T> where T : Outcome, new()
        {
            /// <summary>
            /// Logger keyed on the open generic type, so every closed instantiation shares one log
            /// category.
            /// </summary>
            private static readonly ILog logger = LogManager.GetLogger(typeof(AbstractSISSXmlSOAPHelper<>));

            /// <summary>
            /// Identifiers set once by the constructor; subclasses read the first entry as a fiscal
            /// code when writing the request.
            /// </summary>
            protected List<string> Ids;
            /// <summary>
            /// Date pattern shared with subclasses for writing request dates and parsing reply
            /// dates, e.g. 7 March 1980 becomes "19800307".
            /// </summary>
            protected static readonly string DATE_FORMAT = "yyyyMMdd";
            protected static readonly string DATETIME_FORMAT = "yyyyMMdd HH:mm:ss";

            /// <summary>
            /// ParseSoapResponse calls this only when the reply has no esitoNegativo node but does
            /// have the node named by GetResponseNodeName, and passes that node in.
            /// </summary>
            public abstract T BuildOkResponse(XmlNode okNode);

            public abstract string GetMethodName();

            public abstract string GetNamespaceUri();

            public abstract string GetDataSetVersion();

            public abstract string GetResponseNodeName();

            /// <summary>
            /// Receives the empty param element; whatever is appended to it becomes the request
            /// payload.
            /// </summary>
            public abstract void AppendSOAPEnvelopeElement(XmlDocument doc, XmlNode node);

            public AbstractSISSXmlSOAPHelper(List<string> ids)
            {
                Ids = ids;
            }
            /// <summary>
            /// The steps must run in this order because each helper appends into the node returned
            /// by the one before. The full request XML is logged at Info level before it is
            /// returned.
            /// </summary>
            public XmlDocument BuildSOAPEnvelope()
            {
                XmlDocument doc = new XmlDocument();
                XmlNode body = AppendEnvelopeBody(doc);
                XmlNode methodNode = AppendEnvelopeMethod(doc, body);
                XmlNode paramNode = AppendParamNode(doc, methodNode);

                AppendSOAPEnvelopeElement(doc, paramNode);

                logger.Info("Sending XML SOAP Request: " + doc.InnerXml);

                return doc;
            }

            private XmlNode AppendEnvelopeMethod(XmlDocument doc, XmlNode body)
            {
                // The element takes prefix m, the subclass's method name as local name and the
                // subclass's namespace URI, and carries a dataSetVersion attribute, so it
                // serializes as m:ICCE.identificaCittadinoEsteso with its own xmlns:m declaration.
                XmlElement methodElement = doc.CreateElement("m", GetMethodName(), GetNamespaceUri());
                methodElement.SetAttribute("dataSetVersion", GetDataSetVersion());

                return body.AppendChild(methodElement);
            }

            private XmlNode AppendEnvelopeBody(XmlDocument doc)
            {
                string envelopeUrl = "http://schemas.xmlsoap.org/soap/envelope/";
                string soapEncodingUrl = "http://schemas.xmlsoap.org/soap/encoding/";
                string xsdUrl = "http://www.w3.org/1999/XMLSchema";
                string xsiUrl = "http://www.w3.org/1999/XMLSchema-instance";
                string encodingStyleType = "http://schemas.xmlsoap.org/soap/encoding/";

                // The envelope is first built with LINQ to XML so its prefixes and encodingStyle
                // attribute are declared on the root, then loaded into doc through LoadXml, which
                // replaces any content doc already had.
                XDocument xmliText = new XDocument(new XDeclaration("1.0", "ISO-8859-1", null));

                XNamespace soapenv = XNamespace.Get(envelopeUrl);

                XElement soapEnvelope = new XElement(soapenv + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "SOAP-ENV", envelopeUrl),
                    new XAttribute(XNamespace.Xmlns + "SOAP-ENC", soapEncodingUrl),
                    new XAttribute(XNamespace.Xmlns + "xsi", xsiUrl),
                    new XAttribute(XNamespace.Xmlns + "xsd", xsdUrl),
                    new XAttribute(soapenv + "encodingStyle", encodingStyleType));

                xmliText.Add(soapEnvelope);

                doc.LoadXml(xmliText.ToString());

                XmlElement root = doc.DocumentElement;

                // Body is created in the envelope namespace with the SOAP-ENV prefix declared on
                // the root, so it serializes as SOAP-ENV:Body directly under Envelope.
                XmlNode soapBodyNode = root.AppendChild(doc.CreateElement("SOAP-ENV", "Body", envelopeUrl));

                doc.AppendChild(root);

                return soapBodyNode;
            }

            private XmlNode AppendParamNode(XmlDocument doc, XmlNode node)
            {
                // param is created with no namespace, so it is written without a prefix.
                return node.AppendChild(doc.CreateElement("param"));
            }

            /// <summary>
            /// The checks run in priority order: esitoNegativo beats the success node, which beats
            /// errorCode, so a reply holding both an error and a success node counts as KO. If none
            /// of the three is found, the result is default(T). Every search uses //, so it matches
            /// anywhere in the document.
            /// </summary>
            public T ParseSoapResponse(string soapResponse)
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(soapResponse);
                XmlElement root = doc.DocumentElement;

                XmlNode negativeOutcomeNode = root.SelectSingleNode("//esitoNegativo");
                XmlNode warningListNode = root.SelectSingleNode("//listaWarning");
                XmlNode resposeNode = root.SelectSingleNode("//" + GetResponseNodeName());
                XmlNode fault = root.SelectSingleNode("//faultstring");
                XmlNode faultCode = root.SelectSingleNode("//errorCode");

                T response = default(T);
                if (negativeOutcomeNode != null)
                {
                    logger.Error("Errors found. Response KO");
                    response = BuildKoResponse(negativeOutcomeNode);
                }
                else if (resposeNode != null)
                {
                    logger.Info("No Errors found. Response OK");
                    response = BuildOkResponse(resposeNode);
                }
                else if (faultCode != null)
                {
                    logger.Info("Faults found. Response KO");
                    response = ParseFault(fault, faultCode);
                }

                return response;
            }

            /// <summary>
            /// The errorCode text is looked up in SISSErrorCodes.Codes and the resulting number
            /// becomes the outcome code as a string; the faultstring text becomes the message.
            /// </summary>
            private T ParseFault(XmlNode faultString, XmlNode faultCode)
            {
                T outcome = new T();
                outcome.Code = SISSErrorCodes.Codes[faultCode.InnerText].ToString();
                outcome.Message = faultString.InnerText;
                return outcome;
            }

            /// <summary>
            /// Code 9999 remains only when neither an eccezione nor a warning element is found;
            /// otherwise GetError's outcome replaces it entirely. An exception wins over a warning,
            /// only the first match of each is used, and the // paths search the whole document
            /// rather than only below koNode.
            /// </summary>
            private T BuildKoResponse(XmlNode koNode)
            {
                T outcome = new T();
                XmlNode exceptionNode = koNode.SelectNodes("//listaEccezioni/eccezione").Item(0);
                XmlNode warningNode = koNode.SelectNodes("//warning").Item(0);
                outcome.Code = "9999";
                if (exceptionNode != null)
                {
                    outcome = GetError(exceptionNode, true);
                }
                else if (warningNode != null)
                {
                    outcome = GetError(warningNode, false);
                }

                return outcome;
            }

            private T GetError(XmlNode node, bool isException)
            {
                string codeTagName = isException ? "codiceEccezione" : "codiceWarning";
                string descTagName = isException ? "descEccezione" : "descWarning";
                string fieldTagName = "nomeCampo";
                string fieldDescTagName = isException ? "descEccezioneCampo" : "descWarningCampo";
                string descFieldCodeTagName = isException ? "codiceEccezioneCampo" : "codiceWarningCampo";

                // The lookup key joins the main code and the field code, e.g. codiceEccezione "X"
                // plus codiceEccezioneCampo "Y" gives "XY"; a missing tag adds an empty string.
                string code = node.SelectSingleNode(codeTagName)?.InnerText ?? string.Empty;
                string desc = node.SelectSingleNode(descTagName)?.InnerText;
                // Only the first token before a space or comma is kept, so "nome, cognome" gives
                // "nome".
                string field = node.SelectSingleNode(fieldTagName)?.InnerText?.Split(new[] { ' ', ',' })[0] ?? string.Empty;
                string fieldDesc = node.SelectSingleNode(fieldDescTagName)?.InnerText;
                string codeField = node.SelectSingleNode(descFieldCodeTagName)?.InnerText ?? string.Empty;

                string errorKey = code + codeField;

                // With a field present, the field's own number from Codes is added to the key's
                // number, and ": nome" is appended to the description. For example, 100 for the
                // key plus 5 for the field gives code "105".
                int mweb_code = (SISSErrorCodes.Codes[errorKey] + (!string.IsNullOrEmpty(field) ? SISSErrorCodes.Codes[field] : 0));
                string mweb_desc = SISSErrorCodes.Descriptions[errorKey]  + (!string.IsNullOrEmpty(field) ? ": " + field : string.Empty);
                
                T outcome = new T();
                outcome.Code = mweb_code.ToString();
                outcome.Message = mweb_desc;
                return outcome;
            }
        }
}
