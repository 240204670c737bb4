/*
 * Copies a middleware response object into an existing XML document and returns that same document
 * with up to three new lists under its root element. The lists are added in a fixed order:
 * protocols, then communications, then errors. A list is added only when its array on the response
 * is non-null and not empty. Protocols are copied by reflection, so every public property becomes
 * a child element, while communications and errors copy fixed field names.
 */
using System;
using System.Xml;

namespace PianiTerapeuticiCom
{
    ///<summary>PianiTerapeuticiCom</summary>
    ///<description>La classe fornisce la possibilita' di integrare le ultime versioni del cartellino MMG e del software proprietario dell'MMG con il MPC per i piani terapeutici</description>
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        /// <summary>
        /// The document is changed in place and returned. If any list is present, DocumentElement
        /// must already exist, or the append at the end of that block throws.
        /// </summary>
        public static XmlDocument ElencoPT_Melsarix_Rules(XmlDocument xdResponseMw, dynamic response)
        {
            //Effettuo il controllo sulla presenza di Protocolli
            if (response != null && response.listaProtocolliPT != null && response.listaProtocolliPT.Length > 0)
            {
                XmlElement xeProtocolli = xdResponseMw.CreateElement("ElencoProtocolli");

                int iProtocollo = 0;
                // A do-while is safe here because the enclosing check already guarantees at least
                // one element.
                do
                {
                    XmlElement xeProtocollo = xdResponseMw.CreateElement("PianoTerapeutico");
                    dynamic cur = response.listaProtocolliPT[iProtocollo];

                    // Each property name becomes an element name, so a name that is not a valid
                    // XML name makes CreateElement throw. Reflection does not guarantee property
                    // order, so child order may vary.
                    foreach (var prop in cur.GetType().GetProperties())
                    {
                        var ele = xdResponseMw.CreateElement(prop.Name);
                        // A null property value becomes an empty element. For example, A="x" and
                        // B=null produce <A>x</A><B></B>.
                        ele.InnerText = prop.GetValue(cur)?.ToString() ?? string.Empty;

                        xeProtocollo.AppendChild(ele);
                    }
                    xeProtocolli.AppendChild(xeProtocollo);
                    iProtocollo++;
                }
                while (iProtocollo < response.listaProtocolliPT.Length);

                // The whole list is attached only after all items are built, so the root gets a
                // single ElencoProtocolli node.
                xdResponseMw.DocumentElement.AppendChild(xeProtocolli);
            }

            //Controlliamo se ci sono delle comunicazioni
            if (response != null && response.elencoComunicazioni != null && response.elencoComunicazioni.Length > 0)
            {
                XmlElement xeComunicazioni = xdResponseMw.CreateElement("ElencoComunicazioni");

                int iComunicazioni = 0;
                do
                {
                    XmlElement xeComunicazione = xdResponseMw.CreateElement("Comunicazione");
                    XmlElement xeCurComunicazione = xdResponseMw.CreateElement("codice");

                    // Each communication always gets both codice and messaggio children, in that
                    // order.
                    xeCurComunicazione.InnerText = response.elencoComunicazioni[iComunicazioni].codice;
                    xeComunicazione.AppendChild(xeCurComunicazione);

                    xeCurComunicazione = xdResponseMw.CreateElement("messaggio");
                    xeCurComunicazione.InnerText = response.elencoComunicazioni[iComunicazioni].messaggio;
                    xeComunicazione.AppendChild(xeCurComunicazione);
                    xeComunicazioni.AppendChild(xeComunicazione);

                    iComunicazioni++;
                }
                while (iComunicazioni < response.elencoComunicazioni.Length);

                xdResponseMw.DocumentElement.AppendChild(xeComunicazioni);
            }

            //Effettuo il controllo sulla presenza degli errori
            if (response != null && response.elencoErrori != null && response.elencoErrori.Length > 0)
            {
                XmlElement xeErrori = xdResponseMw.CreateElement("ElencoErrori");

                int iErrore = 0;
                do
                {
                    XmlElement xeErrore = xdResponseMw.CreateElement("ErroreSac");
                    XmlElement xeCurErrore = xdResponseMw.CreateElement("codEsito");

                    // Each error becomes an ErroreSac with codEsito, esito and tipoErrore, in that
                    // order.
                    xeCurErrore.InnerText = response.elencoErrori[iErrore].codEsito;
                    xeErrore.AppendChild(xeCurErrore);

                    xeCurErrore = xdResponseMw.CreateElement("esito");
                    xeCurErrore.InnerText = response.elencoErrori[iErrore].esito;
                    xeErrore.AppendChild(xeCurErrore);

                    xeCurErrore = xdResponseMw.CreateElement("tipoErrore");
                    xeCurErrore.InnerText = response.elencoErrori[iErrore].tipoErrore;
                    xeErrore.AppendChild(xeCurErrore);
                    xeErrori.AppendChild(xeErrore);

                    iErrore++;
                }
                while (iErrore < response.elencoErrori.Length);

                xdResponseMw.DocumentElement.AppendChild(xeErrori);


            }

            // This is the same instance the caller passed in, and it is returned whether or not
            // anything was added.
            return xdResponseMw;

        }
    }
}
