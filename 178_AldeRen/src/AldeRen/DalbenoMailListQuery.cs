/*
 * Builds the reply to a mailbox list query. It fills a response template with a timestamp and a
 * new GUID and reads the query id from the request XML. It then fetches notifications from a POP3
 * mailbox through DalbenoNAVManager, set up from DalbenoSettings, and appends one filled
 * annotation block for every document of every notification. Two StringBuilders alternate: each
 * placeholder replacement reads one and writes the other, so the order of the Remove and Append
 * calls matters. A failure inside the try becomes an AE response carrying the exception message
 * instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;

using log4net;
using Eu.Teltaza.BrisaRex;


namespace AldeRen
{
    /// <summary>
    /// Holds no instance state; each doList call builds its own manager and buffers.
    /// </summary>
    internal class DalbenoMailListQuery
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DalbenoMailListQuery));


        private void loadDefault()
        {
        }

        /// <summary>
        /// Takes the request as an XML string and returns the response text. Both resource lookups
        /// run before the try, so a missing template throws to the caller, while later failures are
        /// turned into an AE reply.
        /// </summary>
        public string doList(string documento)
        {
            string ack_response = AldeRenResourceManager.Get("SAIN_responseMSHMSAQRD");
            string ack_annotation = AldeRenResourceManager.Get("SAIN_response_DOC");
            
            StringBuilder ret = new StringBuilder(ack_response);
            StringBuilder retTmp = new StringBuilder();

            DateTime now = DateTime.Now;

            // The 14-digit local timestamp ends in HHmmss, so 14:05:09 gives 140509 as its last
            // six digits.
            retTmp.Append(ret.ToString().Replace("${NOW}", now.ToString("yyyyMMddHHmmss")));
            
            ret.Remove(0, ret.Length);
            ret.Append(retTmp.ToString().Replace("${UUID}", Guid.NewGuid().ToString()));

            // Stays empty if parsing fails before the QRD.4 lookup, so ${QUERYID} is then filled
            // with an empty string.
            string queryID = "";

            try
            { 
                Logger.Warn("inizio ");
                XmlDocument request = new XmlDocument();
                request.LoadXml(documento);

                // local-name() matches the element whatever its namespace prefix. A missing node
                // makes InnerText throw, which sends control to the catch block.
                queryID = request.DocumentElement.SelectSingleNode("//*[local-name()='QRD.4']").InnerText.Trim();
                // The values are discarded; these lookups only require QRF.4 and QRF.1 to exist,
                // and fail into the error branch otherwise.
                request.DocumentElement.SelectSingleNode("//*[local-name()='QRF.4']").InnerText.Trim();
                request.DocumentElement.SelectSingleNode("//*[local-name()='QRF.1']").InnerText.Trim();

                Collection<DalbenoNotification> notification = null;

                DalbenoNAVManager manager = new DalbenoNAVManager();
                manager.LogLevel_File = DalbenoSettings.Instance.pluginloglevel;
                manager.LogLevel_Database = LoggingLevel.Critical;
                manager.Pop3Address = DalbenoSettings.Instance.popaddress;
                manager.Pop3PortNumber = DalbenoSettings.Instance.popport;
                manager.Pop3UseSSL = DalbenoSettings.Instance.useSSL;
                manager.Pop3AccountName =DalbenoSettings.Instance.username;
                manager.Pop3Password = DalbenoSettings.Instance.password;
                manager.LocalDbConnectionString = null;

                manager.RegistryEndpoint.Url = null;
                manager.RegistryEndpoint.Version = SoapVersion.Soap11;

                manager.RepositoryEndpoint.Url = null;
                manager.RepositoryEndpoint.Version = SoapVersion.Soap11;

                manager.SecurityEndpoint.Url = null;
                manager.SecurityEndpoint.Version = SoapVersion.Auto;

                notification = manager.GetNotifications(DalbenoSettings.Instance.maxnotifications, false);
                Logger.Debug("MailListQuery : trovate  " + notification.Count.ToString() + " notifiche ");
                retTmp.Remove(0, retTmp.Length);
                // RETURN and RESULT are filled before the loop, so once notifications are fetched
                // the header reports AA and SUCCESS.
                retTmp.Append(ret.ToString().Replace("${RETURN}", "AA"));

                ret.Remove(0, ret.Length);
                ret.Append(retTmp.ToString().Replace("${RESULT}", "SUCCESS"));

                foreach (DalbenoNotification notifica in notification)
                {
                    
                    Collection<DalbenoNotification.NotificationDocument> collNotificationDocument = notifica.DocumentList;
                    Logger.Debug("ci sono  " + collNotificationDocument.Count.ToString() + " documenti per la notifica " + notifica.MessageId);


                    foreach (DalbenoNotification.NotificationDocument notificationDocument in collNotificationDocument)
                    {
                        // Each document appends a fresh copy of the annotation template with the
                        // mail message id filled in. The replacements that follow run over all of
                        // ret, and because earlier blocks are already filled, they fill only the
                        // new block.
                        retTmp.Remove(0, retTmp.Length);
                        retTmp.Append(ack_annotation);
                        ret.Append(retTmp.ToString().Replace("${MAILMESSAGEUUID}", notifica.MessageId));
                        retTmp.Remove(0, retTmp.Length);

                        string documentUniqueId = notificationDocument.documentUniqueId;
                        
                        // Single quotes around the repository id are stripped, so '4.5' becomes
                        // 4.5.
                        string repositoryUniqueId = notificationDocument.repositoryUniqueId.Trim('\'');

                        // The three values are joined with pipes, so 1.2.3, 4.5 and X give
                        // 1.2.3|4.5|X. DalbenoPatientDocumentQuery splits this back on the pipe
                        // and needs all three parts.
                        string composedDocId = String.Format("{0}|{1}|{2}", documentUniqueId, repositoryUniqueId, notificationDocument.nodeRepresentation);
                        retTmp.Append(ret.ToString().Replace("${COMPOSEDDOCID}", composedDocId));
                        ret.Remove(0, ret.Length);

                        ret.Append(retTmp.ToString().Replace("${DOCDATE}", notificationDocument.creationTime));
                        retTmp.Remove(0, retTmp.Length);
                        // The LOINC field always gets the fixed value REF, while the CDA field
                        // reuses nodeRepresentation.
                        retTmp.Append(ret.ToString().Replace("${LOINCCLASSIFICATION}", "REF"));
                        ret.Remove(0, ret.Length);
                        ret.Append(retTmp.ToString().Replace("${CDACLASSIFICATION}", notificationDocument.nodeRepresentation));
                        retTmp.Remove(0, retTmp.Length);
                        retTmp.Append(ret.ToString().Replace("${CODICEFISCALEPAZIENTE}", notificationDocument.patientId));
                        ret.Remove(0, ret.Length);
                        // Leaves the finished text in ret, where the next iteration or the copy
                        // after the loop reads it.
                        ret.Append(retTmp);

                        Logger.Debug("documento notificato =" + composedDocId);
                    }
                }

                retTmp.Remove(0, retTmp.Length);
                // Both branches end with the full text in retTmp, so the shared tail below can
                // read it.
                retTmp.Append(ret);
            }
            catch (Exception ex)
            {
                string errore = ex.Message;

                retTmp.Remove(0, retTmp.Length);
                // The error reply uses AE and puts the exception message in the result field.
                retTmp.Append(ret.ToString().Replace("${RETURN}", "AE"));

                ret.Remove(0, ret.Length);
                ret.Append(retTmp.ToString().Replace("${RESULT}", errore));

                retTmp.Remove(0, retTmp.Length);
                retTmp.Append(ret);
            }

            ret.Remove(0, ret.Length);
            // The query id is filled after either branch, then the closing DOC_T12 element is
            // appended.
            ret.Append(retTmp.ToString().Replace("${QUERYID}", queryID));
            ret.Append("</DOC_T12>");

            Logger.Debug("response =" + Environment.NewLine + ret.ToString() + Environment.NewLine);

            return ret.ToString();
        }
    }
}
