/*
 * Builds an XML reply to a notification-check request. It reads the CheckMessages value from the
 * request, fetches notifications through a DalbenoNAVManager set up from DalbenoSettings, and
 * appends one WorklistData fragment per notification document after a timestamped informative
 * message. The text is built by filling placeholder tokens in two string templates, passing it
 * back and forth between two StringBuilders so each Replace reads one and writes the other. If an
 * exception occurs, it is logged and its message is added to the Detail element instead, before
 * the User placeholders are filled and the text is returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using log4net;
using Microsoft.Win32;
using Eu.Teltaza.BrisaRex;
using AldeRen;


namespace DalbenoNotificationBridge
{
    class NotificationExporter
    {
        /// <summary>
        /// Static log4net logger named after this class and shared by all instances.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(NotificationExporter));

 
        /// <summary>
        /// Always returns a string, even on failure, because every exception inside the try is
        /// caught and turned into text in the reply.
        /// </summary>
        public string ProcessNotificationXml(string requestXml)
        {
            // Informative message template; its AAAA token becomes the start time.
            string m = "<Msg><InformativeMsg><Title>Pre Post Policy Processing - CheckQueues EVENT" + "</Title><Detail>" + "AAAA" + "</Detail></InformativeMsg></Msg>";
            // Per-document template: KeyName1 and KEYVALUE1 receive the document keys and the
            // message id, and XXX1 receives the user.
            string r = "<WorklistData><EventID>CHECKINSIELQUEUE</EventID><EventRelatedData>KeyName1|KEYVALUE1</EventRelatedData><PolicyType>CHECKINSIELQUEUE</PolicyType><User>XXX1</User><PlaceID>1</PlaceID></WorklistData>";
            StringBuilder sb = new StringBuilder(m);
            StringBuilder sb2 = new StringBuilder();
            DateTime dtStart = DateTime.Now;
            // The format gives a two-digit year, month and day, then the time down to
            // milliseconds.
            sb2.Append(sb.ToString().Replace("AAAA", dtStart.ToString("yyMMdd HH:mm:ss.fff")));
            sb.Remove(0, sb.Length);
            sb.Append(sb2.ToString().Replace("KEYVALUE1", System.Guid.NewGuid().ToString()));
            string sMessage = "";

            try
            {
                log.Warn("CheckDalbenoQueues Callto chekmessages");

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(requestXml);
                // Only CheckMessages is kept; it later fills every User element. SelectSingleNode
                // returns null for an absent node, so a request lacking any of these three
                // elements throws here and is answered through the catch.
                sMessage = xmlDoc.DocumentElement.SelectSingleNode("//CheckMessages").InnerText.Trim();
                xmlDoc.DocumentElement.SelectSingleNode("//MessageFilter").InnerText.Trim();
                xmlDoc.DocumentElement.SelectSingleNode("//DestinationNodes").InnerText.Trim();
                Collection<DalbenoNotification> coll = null;
                DalbenoNAVManager nav = new DalbenoNAVManager();
                nav.LogLevel_File = (LoggingLevel)DalbenoSettings.Instance.pluginloglevel;
                nav.LogLevel_Database = LoggingLevel.ALL;
                nav.Pop3Address = DalbenoSettings.Instance.popaddress;
                nav.Pop3PortNumber = DalbenoSettings.Instance.popport;
                nav.Pop3UseSSL = DalbenoSettings.Instance.useSSL;
                nav.Pop3AccountName = DalbenoSettings.Instance.username;
                nav.Pop3Password = DalbenoSettings.Instance.password;
                nav.LocalDbConnectionString = null;
                nav.RegistryEndpoint.Url = null;
                nav.RegistryEndpoint.Version = SoapVersion.Soap12;
                nav.RepositoryEndpoint.Url = null;
                nav.RepositoryEndpoint.Version = SoapVersion.Soap12;
                nav.SecurityEndpoint.Url = null;
                nav.SecurityEndpoint.Version = SoapVersion.Soap11;

                // The notification count limit comes from settings; the documents of each returned
                // notification are expanded below.
                coll = nav.GetNotifications(DalbenoSettings.Instance.maxnotifications, false);
                
                 
                log.Debug("TEST_Check4MsgFromDalbeno :: coll.Count " + coll.Count.ToString());

                sb2.Remove(0, sb2.Length);
                sb2.Append(sb.ToString().Replace("KEYValue1", "PPT::CHECKINSIELQUEUE::"));
                sb.Remove(0, sb.Length);
                sb.Append(sb2.ToString().Replace("XXX1", ""));

                // Each document triggers a chain of replacements that alternate between sb and
                // sb2, so the finished text for the iteration ends in sb2.
                foreach (DalbenoNotification notif in coll)
                {
                    Collection<DalbenoNotification.NotificationDocument> colldoc = notif.DocumentList;
                    log.Debug("notification Doclist :: " + colldoc.Count.ToString() + " " + notif.MessageId);
                    foreach (DalbenoNotification.NotificationDocument notifdoc in colldoc)
                    {
                        sb2.Remove(0, sb2.Length);
                        sb2.Append(r);
                        // The fresh fragment is appended with the message id already filled. Later
                        // replacements scan the whole accumulated text, but only the newest
                        // fragment still holds KeyName1.
                        sb.Append(sb2.ToString().Replace("KEYVALUE1", notif.MessageId));
                        sb2.Remove(0, sb2.Length);
                        string repositoryUniqueId = notifdoc.repositoryUniqueId.Trim(new char [] {'\''});
                        // For example, document id 1.2.3, repository id '9.8' (quotes trimmed) and
                        // node N1 give 1.2.3|9.8|N1, so EventRelatedData becomes
                        // 1.2.3|9.8|N1|<message id>.
                        string dumpcsv = string.Format("{0}|{1}|{2}", notifdoc.documentUniqueId, repositoryUniqueId, notifdoc.nodeRepresentation);
                        sb2.Append(sb.ToString().Replace("KeyName1",dumpcsv));
                        sb.Remove(0, sb.Length);
                        sb.Append(sb2.ToString().Replace("creationTime", notifdoc.creationTime));
                        sb2.Remove(0, sb2.Length);
                        sb2.Append(sb.ToString().Replace("documentTypeCode", "P"));
                        sb.Remove(0, sb.Length);
                        sb.Append(sb2.ToString().Replace("repositoryUniqueId", notifdoc.nodeRepresentation));
                        sb2.Remove(0, sb2.Length);
                        // After this step sb2 holds the complete text, and the final step after
                        // the try reads it from there.
                        sb2.Append(sb.ToString().Replace("patientId", notifdoc.patientId));
                        log.Debug("TEST_Check4MsgFromDalbeno :: warning " + dumpcsv  );

                    }
                }
            
            }
            catch (Exception e)
            {
                string err = e.Message;
                log.Error("ProcessNotificationXml :: " + err, e);
                sb2.Remove(0, sb2.Length);
                sb2.Append(sb.ToString().Replace("KEYValue1", "ID "));
                sb.Remove(0, sb.Length);
                // Places the exception message inside Detail after the timestamp, separated by a
                // space.
                sb.Append(sb2.ToString().Replace("</Detail>", " " + err + "</Detail>"));
                sb2.Remove(0, sb2.Length);
                // Leaves the result in sb2, the same place the normal path ends.
                sb2.Append(sb);
            }

            sb.Remove(0, sb.Length);
            // Fills each remaining XXX1, the User of every fragment, with the CheckMessages text,
            // or with an empty string if the failure came before that text was read.
            sb.Append(sb2.ToString().Replace("XXX1", sMessage));
            log.Debug("Res" + " " + Environment.NewLine + sb.ToString() + Environment.NewLine);
            return sb.ToString();

        }

    }

}
