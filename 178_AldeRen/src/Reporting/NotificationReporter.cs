/*
 * Builds the reply string for a notification report request by filling resource templates. A
 * header template is stamped with the current time and a new GUID. The request is then parsed for
 * three fields, a DalbenoNAVManager is configured from DalbenoSettings, and up to the configured
 * maximum of notifications is fetched. One entry template is appended and filled per document,
 * then status placeholders get success values, or failure values and the escaped exception message
 * if anything threw. Two StringBuilders alternate throughout: each Replace reads one buffer and
 * writes into the other, which is then cleared.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Eu.Teltaza.BrisaRex;

using log4net;


using AldeRen;
using yVteOgeHXTUmCaJEnw;

namespace Reporting
{
    /// <summary>
    /// DalbenoConnector creates a new instance for each report request; the static logger is the
    /// only state kept between calls.
    /// </summary>
    class NotificationReporter
    {
        private static ILog log = null;

        public NotificationReporter()
        {
            Bootstrap.Bootstrapper.Initialize();
        }

        public string BuildReport(string documento)
        {
            // Both templates are fetched before the try, so a missing or empty resource makes
            // GetString2 throw straight out of BuildReport instead of producing a failure report.
            string template = ResourceStrings.GetString2(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(350166109 + 20187988) ^ 370352715));
            string template_notification = ResourceStrings.GetString2(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1434257467 ^ 1511927517 ^ 258154700));
            StringBuilder retval_notifications = new StringBuilder(template);
            StringBuilder temp = new StringBuilder();

            DateTime currentTime = DateTime.Now;
            temp.Append(retval_notifications.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1444466876 ^ 39824766 ^ 1413970834), currentTime.ToString(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(618912785 ^ 618912369))));
            retval_notifications.Remove(0, retval_notifications.Length);
            retval_notifications.Append(temp.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1351948267 << 5 ^ 312671200), Guid.NewGuid().ToString()));

            string msg_result = "";

            try
            {
                log.Warn(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(~35707649 ^ -35708308));

                XmlDocument myDoc = new XmlDocument();
                myDoc.LoadXml(documento);
                // msg_result is read first so it can still be echoed at the end if a later step
                // fails. If parsing fails before this line, it stays empty.
                msg_result = myDoc.DocumentElement.SelectSingleNode(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1863781282 ^ 1863781638)).InnerText.Trim();
                // A missing node makes SelectSingleNode return null, and the InnerText access then
                // throws, which sends control to the catch block.
                string patientId = myDoc.DocumentElement.SelectSingleNode(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-1347260531 ^ -1347262121)).InnerText.Trim();
                string versionId = myDoc.DocumentElement.SelectSingleNode(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-(-983606195)) ^ 983606435)).InnerText.Trim();

                // Get repository notifications
                Collection<Eu.Teltaza.BrisaRex.DalbenoNotification> notifications = null;
                DalbenoNAVManager n = new DalbenoNAVManager();
                n.LogLevel_File = DalbenoSettings.Instance.pluginloglevel;
                n.LogLevel_Database = Eu.Teltaza.BrisaRex.LoggingLevel.Off;

                // POP3 Settings
                n.Pop3Address = DalbenoSettings.Instance.popaddress;
                n.Pop3PortNumber = DalbenoSettings.Instance.popport;
                n.Pop3UseSSL = DalbenoSettings.Instance.useSSL;
                // These are the values LoginExtended stored; the address, port and SSL flag come
                // from DalbenoConnector.Init.
                n.Pop3AccountName = DalbenoSettings.Instance.username;
                n.Pop3Password = DalbenoSettings.Instance.password;

                // The local database connection and all three endpoint URLs are set to null, and
                // the security endpoint's SOAP version is disabled, so only the POP3 settings get
                // real values.
                n.LocalDbConnectionString = null;

                n.RegistryEndpoint.Url = null;
                n.RegistryEndpoint.Version = SoapVersion.Soap11;
                n.RepositoryEndpoint.Url = null;
                n.RepositoryEndpoint.Version = SoapVersion.Soap11;
                n.SecurityEndpoint.Url = null;
                n.SecurityEndpoint.Version = SoapVersion.Disabled;

                notifications = n.GetNotifications((Int32)(DalbenoSettings.Instance.maxnotifications), false);
                log.Debug(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(140773490 ^ 140775220) + notifications.Count.ToString() + hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1025618043 ^ -1343464605 ^ -1831998364));

                temp.Remove(0, temp.Length);
                // temp then holds the header, so the catch block can rebuild from a
                // consistent state.
                temp.Remove(0, temp.Length);
                temp.Append(retval_notifications.ToString());

                foreach (Eu.Teltaza.BrisaRex.DalbenoNotification notification in notifications)
                {
                    Collection<Eu.Teltaza.BrisaRex.DalbenoNotification.NotificationDocument> docs = notification.DocumentList;
                    log.Debug(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-2103434543 + -285619955) ^ 1905912834) + docs.Count.ToString() + hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-364518607 ^ -364518205) + notification.MessageId);
                    foreach (Eu.Teltaza.BrisaRex.DalbenoNotification.NotificationDocument doc in docs)
                    {
                        temp.Remove(0, temp.Length);
                        temp.Append(template_notification);
                        // Each document appends one copy of the entry template with its message id
                        // filled in, so documents of the same notification repeat the same id.
                        retval_notifications.Append(temp.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-1857193520 ^ -1857195524), notification.MessageId));
                        temp.Remove(0, temp.Length);
                        // Single quotes are trimmed only at the two ends, so '1.2.3' becomes 1.2.3
                        // while any inner quotes stay.
                        string doc_rep_id = doc.repositoryUniqueId.Trim(new char[] { '\'' });

                        string str = string.Format(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-675283720 >> 4 ^ -42207333), doc.documentUniqueId, doc_rep_id, doc.nodeRepresentation);
                        // Replace scans the whole accumulated buffer, not only the new entry, so
                        // it relies on earlier entries having already had these placeholders
                        // consumed. With two documents, only the second entry still contains them
                        // during the second pass.
                        temp.Append(retval_notifications.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1444466876 ^ 39824766 ^ 1413969324), str));
                        retval_notifications.Remove(0, retval_notifications.Length);

                        retval_notifications.Append(temp.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(1797939559 + -412375729) ^ 1385565732), doc.creationTime));
                        temp.Remove(0, temp.Length);

                        temp.Append(retval_notifications.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1265199144 ^ 1265197186), hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(604284235 ^ -681339349 ^ -211338310)));
                        retval_notifications.Remove(0, retval_notifications.Length);
                        retval_notifications.Append(temp.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(583362172 >> 5 ^ 18228183), doc.nodeRepresentation));
                        temp.Remove(0, temp.Length);

                        temp.Append(retval_notifications.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1901682041 ^ 1901679721), doc.patientId));
                        retval_notifications.Remove(0, retval_notifications.Length);
                        retval_notifications.Append(temp.ToString());

                        log.Debug(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-1389310345 - -792487458) ^ -596820515) + str);
                    }
                }


                // Status placeholders are set to their success values only after all entries are
                // appended, so the catch block can still fill them with failure values.
                temp.Remove(0, temp.Length);
                temp.Append(retval_notifications.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(2068113247 >> 5 ^ 64626860), hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-257777745 ^ 976159046 ^ -896689851)));
                retval_notifications.Remove(0, retval_notifications.Length);
                retval_notifications.Append(temp.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1500791844 ^ 1500791696), hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(924406522 << 3 ^ -1194684390)));
                temp.Remove(0, temp.Length);
                // temp ends as a copy of the finished buffer, the same state the catch block
                // leaves, because the code after the try reads from temp.
                temp.Append(retval_notifications.ToString());
            }
            catch (Exception ex)
            {
                // The message is escaped so that characters such as < or & don't break the markup
                // of the reply.
                string message = System.Security.SecurityElement.Escape(ex.Message);
                temp.Remove(0, temp.Length);
                // The buffer holds whatever had been built when the exception occurred, and its
                // status placeholders get failure values instead of success ones.
                temp.Append(retval_notifications.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(924406522 << 3 ^ -1194684346), hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(1984293004 >> 3 ^ 248034405)));
                retval_notifications.Remove(0, retval_notifications.Length);
                retval_notifications.Append(temp.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-301682740 ^ -301684616), message));
                temp.Remove(0, temp.Length);
                temp.Append(retval_notifications);
            }
            retval_notifications.Remove(0, retval_notifications.Length);
            // The escaped msg_result is substituted on both the success and failure paths. The
            // closing text is appended after every replacement, so no placeholder search ever runs
            // over it.
            retval_notifications.Append(temp.ToString().Replace(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-(-867054008)) ^ 867055812), System.Security.SecurityElement.Escape(msg_result)));
            retval_notifications.Append(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(unchecked(-(-518579576)) ^ 518581484));

            // Return result to NAV
            log.Debug(hyJ0MURkv6HYjS1T2wq.StringLookup.votRtbEJ3Y(-625658881 ^ -625657261) + System.Environment.NewLine + retval_notifications.ToString() + System.Environment.NewLine);

            return retval_notifications.ToString();
        }
        /// <summary>
        /// Sets the shared logger once for the type, which BuildReport needs because it logs inside
        /// its try without checking for null.
        /// </summary>
        static NotificationReporter()
        {
            Bootstrap.Bootstrapper.Initialize();
            log = LogManager.GetLogger(typeof(NotificationReporter));
        }
    }

}
