/*
 * Adds parts of a therapeutic-plan response to the root element of an existing XML document and
 * returns that same document. Each part is added only when its input is present: the plan's XML
 * text, Base64-encoded, then the PDF bytes, Base64-encoded, then the communications list, then the
 * errors list, in that order. If the dynamic response is null, nothing is added.
 */
using System;
using System.Xml;
using log4net;

namespace PianiTerapeuticiCom
{
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        /// <summary>
        /// Changes xdResponseMw in place and returns that same instance, so the document must
        /// already have a root element for the appends to succeed.
        /// </summary>
        public static XmlDocument VisualizzaPT_Melsarix_Rules(XmlDocument xdResponseMw, dynamic response, string xmlPT, byte[] pdfPT)
        {
            // When response is null, xmlPT and pdfPT are ignored too, and the document comes back
            // unchanged.
            if (response != null)
            {
                
                if (!string.IsNullOrEmpty(xmlPT))
                {
                    XmlElement xePT = xdResponseMw.CreateElement("xmlPianoTerapeutico");
                    // UTF-8 keeps every character (such as accented letters) before Base64, and
                    // gives the same bytes as ASCII for ASCII-only text.
                    xePT.InnerText = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(xmlPT));
                    xdResponseMw.DocumentElement.AppendChild(xePT);

                }

                // A zero-length array still passes this check and yields an empty
                // pdfPianoTerapeutico element.
                if (pdfPT != null)
                {
                    XmlElement xePdfPT = xdResponseMw.CreateElement("pdfPianoTerapeutico");
                    xePdfPT.InnerText = Convert.ToBase64String(pdfPT, 0, pdfPT.Length);
                    xdResponseMw.DocumentElement.AppendChild(xePdfPT);
                }
                
                // If the list is null, the null-conditional gives null, and comparing null with 0
                // is false, so no ElencoComunicazioni element is written; an empty list is skipped
                // as well.
                if (response.elencoComunicazioni?.Length > 0)
                {
                    XmlElement xeElencoComunicazioniMsg = xdResponseMw.CreateElement("ElencoComunicazioni");
                    for (int j = 0; j < response.elencoComunicazioni.Length; j++)
                    {
                        // Each entry becomes one Comunicazione element holding codice and then
                        // messaggio, in array order.
                        XmlElement xeComunicazioneMsg = xdResponseMw.CreateElement("Comunicazione");

                        XmlElement xeElementMsg = xdResponseMw.CreateElement("codice");
                        xeElementMsg.InnerText = response.elencoComunicazioni[j].codice;
                        xeComunicazioneMsg.AppendChild(xeElementMsg);

                        xeElementMsg = xdResponseMw.CreateElement("messaggio");
                        xeElementMsg.InnerText = response.elencoComunicazioni[j].messaggio;
                        xeComunicazioneMsg.AppendChild(xeElementMsg);

                        xeElencoComunicazioniMsg.AppendChild(xeComunicazioneMsg);
                    }
                    xdResponseMw.DocumentElement.AppendChild(xeElencoComunicazioniMsg);

                }
                if (response.elencoErrori?.Length > 0)
                {
                    XmlElement xeElencoErroriMsg = xdResponseMw.CreateElement("ElencoErrori");
                    for (int j = 0; j < response.elencoErrori.Length; j++)
                    {
                        // Each error becomes an ErroreSac element with codEsito, esito and
                        // tipoErrore children, appended in array order.
                        XmlElement xeComunicazioneMsg = xdResponseMw.CreateElement("ErroreSac");

                        XmlElement xeElementMsg = xdResponseMw.CreateElement("codEsito");
                        xeElementMsg.InnerText = response.elencoErrori[j].codEsito;
                        xeComunicazioneMsg.AppendChild(xeElementMsg);

                        xeElementMsg = xdResponseMw.CreateElement("esito");
                        xeElementMsg.InnerText = response.elencoErrori[j].esito;
                        xeComunicazioneMsg.AppendChild(xeElementMsg);

                        xeElementMsg = xdResponseMw.CreateElement("tipoErrore");
                        xeElementMsg.InnerText = response.elencoErrori[j].tipoErrore;
                        xeComunicazioneMsg.AppendChild(xeElementMsg);

                        xeElencoErroriMsg.AppendChild(xeComunicazioneMsg);
                    }
                    xdResponseMw.DocumentElement.AppendChild(xeElencoErroriMsg);

                }

            }

            return xdResponseMw;
        }
    }
}
