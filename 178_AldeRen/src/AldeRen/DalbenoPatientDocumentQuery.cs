/*
 * Answers a document retrieval query. It parses a pipe-separated document id from the QRY_T12
 * request, fetches that document through DalbenoXDSbManager.RetrieveDocumentSet at the address in
 * DalbenoSettings, and places the UTF-8 decoded bytes into the SARR_response template. The
 * template first receives a timestamp, a new GUID and the query id, then the content, status and
 * classification fields. Any failure inside the try produces an AE response with the exception
 * message instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using log4net;
using Eu.Teltaza.BrisaRex;

namespace AldeRen
{
    internal class DalbenoPatientDocumentQuery
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DalbenoPatientDocumentQuery));

        /// <summary>
        /// The template lookup runs before the try, so a missing resource throws to the caller
        /// rather than producing an AE reply.
        /// </summary>
        public string doRetrieve(string documento)

        {

            Logger.Warn("inizio");
            StringBuilder ret = new StringBuilder(AldeRenResourceManager.Get("SARR_response"));
            StringBuilder retTmp = new StringBuilder();

            DateTime now = DateTime.Now;

            retTmp.Append(ret.ToString().Replace("${NOW}", now.ToString("yyyyMMddHHmmss")));

            ret.Remove(0, ret.Length);
            ret.Append(retTmp.ToString().Replace("${UUID}", Guid.NewGuid().ToString()));

            string retValue = "";

            try
            {
                XmlDocument request = new XmlDocument();
                request.LoadXml(documento);


                XmlNamespaceManager nsmg = new XmlNamespaceManager(request.NameTable);
                nsmg.AddNamespace("QRY_T12", "urn:hl7-org:v2xml");
                // QRF.5[14] selects the fourteenth QRF.5 child of QRF, whose text carries the
                // composed id in the form DalbenoMailListQuery emits.
                string richiestaId = request.SelectSingleNode(@"/QRY_T12:QRY_T12/QRY_T12:QRF/QRY_T12:QRF.5[14]", nsmg).InnerText.Trim();
                Char[] delimitatore = new Char[] { '|' };
                string[] valoriRichiestaId = richiestaId.Split(new char[] { delimitatore[0] });
                // Fewer than three fields raises an error, and fields beyond the third are
                // ignored. For example, 1.2.3|4.5|X yields document 1.2.3, repository 4.5 and
                // classification X.
                if (valoriRichiestaId.Length < 3)
                {
                    throw new Exception("errore id =" + richiestaId + " malformato ");
                }

                string documentUniqueId = valoriRichiestaId[0];
                string repositoryUniqueId = valoriRichiestaId[1];
                string loincclassification = valoriRichiestaId[2];

                Logger.Debug("richiesto document id =" + documentUniqueId + " in repository =" + repositoryUniqueId);

                string queryId = request.SelectSingleNode(@"/QRY_T12:QRY_T12/QRY_T12:QRD/QRY_T12:QRD.4", nsmg).InnerText.Trim();
                // The values are discarded; these lookups only require QRF.4 and QRF.1 to exist.
                request.SelectSingleNode(@"/QRY_T12:QRY_T12/QRY_T12:QRF/QRY_T12:QRF.4", nsmg).InnerText.Trim();
                request.SelectSingleNode(@"/QRY_T12:QRY_T12/QRY_T12:QRF/QRY_T12:QRF.1", nsmg).InnerText.Trim();



                retTmp.Remove(0, retTmp.Length);
                // The query id is filled early, into retTmp, which the content replacement below
                // reads.
                retTmp.Append(ret.ToString().Replace("${QUERYID}", queryId));


                DalbenoXDSbManager manager = new DalbenoXDSbManager();
                manager.LogLevel_File = DalbenoSettings.Instance.pluginloglevel;
                manager.LogLevel_Database = LoggingLevel.Critical;

                manager.WebServiceEndpoint.Url = DalbenoSettings.Instance.ipaddress;
                manager.WebServiceEndpoint.Version = SoapVersion.Soap11;
                manager.WebServiceEndpoint.SendTimeout = 10000;

                manager.SecurityEndpoint.Url = "";
                manager.SecurityEndpoint.Version = SoapVersion.Auto;
                manager.SecurityEndpoint.SendTimeout = 10000;
                // Overrides the file log level taken from settings just above, so this manager's
                // file log level ends as NoLog.
                manager.LogLevel_File = LoggingLevel.NoLog;

                XDSbDocument document = manager.RetrieveDocumentSet(documentUniqueId, repositoryUniqueId);
                string sDoc = String.Format("Ricevuto Documento: mimeType = {0}\r\n\r\n", document.mimeType);

                // Document bytes are decoded as UTF-8.
                Encoding enc = Encoding.UTF8;
                string content = "";
                // A null byte stream is treated as a failure and becomes an AE response naming the
                // requested id.
                if (document.FileByteStream != null)
                {
                    sDoc += enc.GetString(document.FileByteStream);
                    content = enc.GetString(document.FileByteStream);
                }
                else
                {
                    throw new Exception("stream vuoto per documento " + richiestaId);
                }
                //corpo messaggio di risposta
                ret.Remove(0, ret.Length);
                ret.Append(retTmp.ToString().Replace("${MIMEMESSAGE}", content));

                retTmp.Remove(0, retTmp.Length);
                retTmp.Append(ret.ToString().Replace("${RETURN}", "AA"));

                ret.Remove(0, ret.Length);
                ret.Append(retTmp.ToString().Replace("${RESULT}", "SUCCESS"));
                retTmp.Remove(0, retTmp.Length);
                retTmp.Append(ret.ToString().Replace("${LOINCCLASSIFICATION}", loincclassification));
                ret.Remove(0, ret.Length);
                // The CDA classification is a fixed value, while the LOINC field echoes the third
                // id part.
                ret.Append(retTmp.ToString().Replace("${CDACLASSIFICATION}", "CDA_rel2"));   //per ora impostato fisso   

                retValue = ret.ToString();

            }
            catch (Exception ex)
            {
                string errore = ex.Message;

                // The error path reads ret and ends in retTmp, whose text becomes the return
                // value.
                retTmp.Remove(0, retTmp.Length);
                retTmp.Append(ret.ToString().Replace("${RETURN}", "AE"));

                ret.Remove(0, ret.Length);
                ret.Append(retTmp.ToString().Replace("${RESULT}", errore));

                retTmp.Remove(0, retTmp.Length);
                retTmp.Append(ret);
                retValue = retTmp.ToString();
            }
          
            Logger.Debug("response =" + Environment.NewLine + retValue + Environment.NewLine);
            return retValue;
        }



    }
}
