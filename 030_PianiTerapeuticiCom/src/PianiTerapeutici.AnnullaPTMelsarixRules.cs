/*
 * Copies the communications and errors of a dynamic service response into the given XML document,
 * changing it in place and returning the same instance. Communications become Comunicazione
 * elements with codice and messaggio inside one ElencoComunicazioni block. Errors become ErroreSac
 * elements with codEsito, esito and tipoErrore inside one ElencoErrori block. Each block is
 * appended to the root, so the document must already have a root element whenever a list has
 * items.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using MilleBridge;
using System;
using System.Xml;

namespace PianiTerapeuticiCom
{
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        /// <summary>
        ///  annullamento della singola prescrizione del farmaco - MELSARIX-15
        /// </summary>
        public static XmlDocument AnnullaPT_Melsarix_Rules(XmlDocument xdResponseMw, dynamic response)
        {

            // With a null response nothing is added and the document comes back unchanged.
            if (response != null)
            {
                // A missing or empty list adds no block, so the output never holds an empty
                // ElencoComunicazioni.
                if (response.elencoComunicazioni?.Length > 0)
                {
                    // The container is filled in the loop and attached to the root only once,
                    // after every item is in it.
                    XmlElement occurencesDetail = xdResponseMw.CreateElement("ElencoComunicazioni");

                    for (int x = 0; x < response.elencoComunicazioni.Length; x++)
                    {
                        XmlElement occurenceDetail = xdResponseMw.CreateElement("Comunicazione");

                        XmlElement element = xdResponseMw.CreateElement("codice");
                        element.InnerText = response.elencoComunicazioni[x].codice;
                        occurenceDetail.AppendChild(element);

                        element = xdResponseMw.CreateElement("messaggio");
                        element.InnerText = response.elencoComunicazioni[x].messaggio;
                        occurenceDetail.AppendChild(element);

                        //add child element to root element                        
                        occurencesDetail.AppendChild(occurenceDetail);
                    }
                    //add root element to document
                    xdResponseMw.DocumentElement.AppendChild(occurencesDetail);

                }

                // This block is appended after the communications one, so errors follow
                // communications under the root; two errors give one ElencoErrori holding two
                // ErroreSac elements.
                if (response.elencoErrori?.Length > 0)
                {
                    XmlElement errorDetails = xdResponseMw.CreateElement("ElencoErrori");

                    for (int i = 0; i < response.elencoErrori.Length; i++)
                    {
                        XmlElement errorDetail = xdResponseMw.CreateElement("ErroreSac");

                        XmlElement element = xdResponseMw.CreateElement("codEsito");
                        element.InnerText = response.elencoErrori[i].codEsito;
                        errorDetail.AppendChild(element);

                        element = xdResponseMw.CreateElement("esito");
                        element.InnerText = response.elencoErrori[i].esito;
                        errorDetail.AppendChild(element);

                        element = xdResponseMw.CreateElement("tipoErrore");
                        element.InnerText = response.elencoErrori[i].tipoErrore;
                        errorDetail.AppendChild(element);

                        //add child element to root element                        
                        errorDetails.AppendChild(errorDetail);
                    }
                    //add root element to document
                    xdResponseMw.DocumentElement.AppendChild(errorDetails);
                }
            }

            // The caller's document is returned whether or not anything was added.
            return xdResponseMw;
        }
    }
}
