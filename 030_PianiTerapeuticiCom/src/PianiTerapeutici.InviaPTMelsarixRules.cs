/*
 * Copies the fields of a dynamically typed response into the root element of an existing
 * XmlDocument and returns that same document. When a response is present, numProtocollo is added
 * first, then pdf, ElencoComunicazioni and ElencoErrori, each of the last three only when its
 * source data exists. Members are resolved at runtime through dynamic binding, so the response
 * must expose the names read here.
 */
using System;
using System.Xml;

namespace PianiTerapeuticiCom
{
    public partial class PianiTerapeutici
    {
        /// <summary>
        /// The caller's document is changed in place and must already have a root element, because
        /// every new node is appended under DocumentElement.
        /// </summary>
        public static XmlDocument InviaPT_Melsarix_Rules(XmlDocument xdResponseMw, dynamic response)
        {
            // A null response returns the document untouched, with no elements added.
            if (response != null)
            {
                XmlElement numProtocollo = xdResponseMw.CreateElement("numProtocollo");
                numProtocollo.InnerText = response.numProtocollo;
                xdResponseMw.DocumentElement.AppendChild(numProtocollo);

                // The pdf bytes are encoded in full, from offset 0 for their whole length; for
                // example, 3 bytes become 4 Base64 characters.
                if (response.pdf != null)
                {
                    XmlElement element = xdResponseMw.CreateElement("pdf");
                    element.InnerText = Convert.ToBase64String(response.pdf, 0, response.pdf.Length);
                    xdResponseMw.DocumentElement.AppendChild(element);
                }

                // A null or empty list adds no wrapper element at all, so the absence of
                // ElencoComunicazioni means there were no messages.
                if (response.elencoComunicazioni != null && response.elencoComunicazioni.Length > 0)
                {
                    XmlElement ElencoComunicazioni = xdResponseMw.CreateElement("ElencoComunicazioni");
                    for (int i = 0; i < response.elencoComunicazioni.Length; i++)
                    {
                        // Each entry becomes one Comunicazione holding codice followed by
                        // messaggio, in the list's order.
                        XmlElement Comunicazione = xdResponseMw.CreateElement("Comunicazione");

                        XmlElement element = xdResponseMw.CreateElement("codice");
                        element.InnerText = response.elencoComunicazioni[i].codice;
                        Comunicazione.AppendChild(element);


                        element = xdResponseMw.CreateElement("messaggio");
                        element.InnerText = response.elencoComunicazioni[i].messaggio;
                        Comunicazione.AppendChild(element);

                        ElencoComunicazioni.AppendChild(Comunicazione);
                    }

                    xdResponseMw.DocumentElement.AppendChild(ElencoComunicazioni);
                }

                // Like the messages list, a null or empty error list leaves out ElencoErrori
                // entirely.
                if (response.elencoErrori != null && response.elencoErrori.Length > 0)
                {
                    XmlElement elencoErrori = xdResponseMw.CreateElement("ElencoErrori");

                    for (int i = 0; i < response.elencoErrori.Length; i++)
                    {

                        // Each error becomes one ErroreSac holding codEsito, esito and tipoErrore,
                        // in that fixed order.
                        XmlElement erroreSac = xdResponseMw.CreateElement("ErroreSac");

                        XmlElement element = xdResponseMw.CreateElement("codEsito");
                        element.InnerText = response.elencoErrori[i].codEsito;
                        erroreSac.AppendChild(element);

                        element = xdResponseMw.CreateElement("esito");
                        element.InnerText = response.elencoErrori[i].esito;
                        erroreSac.AppendChild(element);

                        element = xdResponseMw.CreateElement("tipoErrore");
                        element.InnerText = response.elencoErrori[i].tipoErrore;
                        erroreSac.AppendChild(element);

                        elencoErrori.AppendChild(erroreSac);
                    }

                    xdResponseMw.DocumentElement.AppendChild(elencoErrori);
                }
            }

            return xdResponseMw;
        }
    }
}
