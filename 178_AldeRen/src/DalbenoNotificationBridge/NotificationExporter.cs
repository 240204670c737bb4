/*
 * Builds a report of pending notifications and their documents in answer to a plugin SOAP request.
 * BuildNotificationReport decodes two templates, one for the whole report and one repeated per
 * document. It stamps the current time and a new GUID, reads a UUID from the request, then fetches
 * notifications through a DalbenoNAVManager. Each document of each notification appends a copy of
 * the per-document template, whose placeholders are then filled by Replace over the accumulated
 * text. Two StringBuilders swap roles at every step, and errors inside the try become text in the
 * report instead of propagating.
 */
using Eu.Teltaza.BrisaRex;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using U6ymWRWPff8TxMQSsSP;
using WFYv6NMYGh6B9mxglE;

namespace DalbenoNotificationBridge {
    internal class NotificationExporter {
        private static readonly ILog log = LogManager.GetLogger(typeof(NotificationExporter));

        /// <summary>
        /// The UUID read from the request is put into the report only after the try/catch, so it is
        /// filled on both paths. If reading it fails, it stays empty and its placeholder is
        /// replaced by an empty string.
        /// </summary>
        public string BuildNotificationReport(string PluginSOAPRequest) {
            string TEMPLATE_BODYTEXT_DOCUMENTLOOP = StringDecoder.WrhL2Zhyp(StringTable.DjJWlEQATQ(-544832146 ^ -544833388));
            string TEMPLATE_BODYTEXT_DOCUMENT = StringDecoder.WrhL2Zhyp(StringTable.DjJWlEQATQ(-834351053 ^ -834349543));

            StringBuilder bodyTextLoopOutput = new StringBuilder(TEMPLATE_BODYTEXT_DOCUMENTLOOP);
            StringBuilder loopHolder = new StringBuilder();

            DateTime now = System.DateTime.Now;
            loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(-1156496649 ^ -1156496217), now.ToString(StringTable.DjJWlEQATQ(-1218839215 ^ -1218839759))));

            bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);
            // A new GUID is made on every call, so two reports built from the same request still
            // differ here.
            bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(920642394 ^ 920643034), System.Guid.NewGuid().ToString()));
            string UUID = "";
            try {
                log.Warn(StringTable.DjJWlEQATQ(1671720054 >> 2 ^ 417930639));
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.LoadXml(PluginSOAPRequest);
                // The node is selected from the root without a namespace manager. A missing node
                // makes InnerText throw, and the catch takes over with UUID still empty.
                UUID = xmldoc.DocumentElement.SelectSingleNode(StringTable.DjJWlEQATQ(unchecked(1235511743 + 1466499992) ^ -1592955917)).InnerText.Trim();

                xmldoc.DocumentElement.SelectSingleNode(StringTable.DjJWlEQATQ(1681799546 ^ 1681801120)).InnerText.Trim();
                xmldoc.DocumentElement.SelectSingleNode(StringTable.DjJWlEQATQ(836409718 << 2 ^ -949329208)).InnerText.Trim();

                Collection<DalbenoNotification> NotificationList = null;
                // Configured like the gateway in AcknowledgeFromXml, except that the file log
                // level is assigned without a cast.
                DalbenoNAVManager Gateway = new DalbenoNAVManager();
                Gateway.LogLevel_File = AldeRen.DalbenoSettings.Instance.pluginloglevel;
                Gateway.LogLevel_Database = LoggingLevel.OFF;
                Gateway.Pop3Address = AldeRen.DalbenoSettings.Instance.popaddress;
                Gateway.Pop3PortNumber = AldeRen.DalbenoSettings.Instance.popport;
                Gateway.Pop3UseSSL = AldeRen.DalbenoSettings.Instance.useSSL;
                Gateway.Pop3AccountName = AldeRen.DalbenoSettings.Instance.username;
                Gateway.Pop3Password = AldeRen.DalbenoSettings.Instance.password;
                Gateway.LocalDbConnectionString = null;
                Gateway.RegistryEndpoint.Url = null;
                Gateway.RegistryEndpoint.Version = SoapVersion.Soap12;
                Gateway.RepositoryEndpoint.Url = null;
                Gateway.RepositoryEndpoint.Version = SoapVersion.Soap12;
                Gateway.SecurityEndpoint.Url = null;
                Gateway.SecurityEndpoint.Version = SoapVersion.None;
                // If this throws, no document text has been appended yet, and the catch works on
                // the time- and GUID-stamped template.
                NotificationList = Gateway.GetNotifications(AldeRen.DalbenoSettings.Instance.maxnotifications, false);

                log.Debug(StringTable.DjJWlEQATQ(370556754 ^ 370554900) + NotificationList.Count.ToString() + StringTable.DjJWlEQATQ(1510208575 ^ 1528122833 ^ 18267794));

                // Two report placeholders are filled with fixed table strings before any document
                // text is appended.
                loopHolder.Remove(0, loopHolder.Length);
                loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(-1343604401 ^ -1343602983), StringTable.DjJWlEQATQ(1384561440 ^ 1384561804)));
                bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);
                bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(-696345375 ^ 440623787 ^ -868353538), StringTable.DjJWlEQATQ(1465963944 ^ -2079913830 ^ -748168456)));


                // A notification with an empty DocumentList adds nothing to the report, only its
                // debug log line.
                foreach (DalbenoNotification insn in NotificationList) {
                    Collection<DalbenoNotification.NotificationDocument> DocumentList = insn.DocumentList;
                    log.Debug(StringTable.DjJWlEQATQ(920642394 ^ 920642694) + DocumentList.Count.ToString() + StringTable.DjJWlEQATQ(310852195 ^ 310853009) + insn.MessageId);
                    foreach (DalbenoNotification.NotificationDocument idoc in DocumentList) {

                        // replace messageid
                        loopHolder.Remove(0, loopHolder.Length);
                        // The per-document template is appended to the report, not replaced into
                        // it, so the report grows by one fragment per document.
                        loopHolder.Append(TEMPLATE_BODYTEXT_DOCUMENT);
                        // Every Replace here runs over the whole accumulated text. It fills only
                        // the new fragment because earlier fragments had all their placeholders
                        // filled in their own pass. A placeholder left unfilled would later get
                        // another document's values.
                        bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(unchecked(-1051264045 - -412105316) ^ -639156709), insn.MessageId));

                        loopHolder.Remove(0, loopHolder.Length);
                        // Single quotes are stripped from both ends only, so '1.2.3' becomes 1.2.3
                        // while inner quotes stay.
                        string repositoryuniqeue = idoc.repositoryUniqueId.Trim('\'');
                        // Three arguments are passed, so the table format string may use indexes 0
                        // to 2. A higher index throws FormatException, which the catch turns into
                        // error text.
                        string yy = string.Format(StringTable.DjJWlEQATQ(unchecked(-54784731 + -1676723696) ^ -1731506335), idoc.documentUniqueId, repositoryuniqeue, idoc.nodeRepresentation);
                        loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(unchecked(-996408027 - -1103730570) ^ 107320513), yy));
                        // After each Replace the source builder is cleared so the next step can
                        // write into it. The pair alternates this way through creation time, a
                        // fixed table value, node representation and patient id.
                        bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);

                        // replace created time
                        bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(~642948298 ^ -642946137), idoc.creationTime));
                        loopHolder.Remove(0, loopHolder.Length);


                        loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(-1611822780 ^ -1611824658), StringTable.DjJWlEQATQ(-257798409 ^ -257800659)));
                        bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);

                        bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(2125392641 ^ 2125390821), idoc.nodeRepresentation));
                        loopHolder.Remove(0, loopHolder.Length);


                        loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(unchecked(26375402 + -87192053) ^ -60814363), idoc.patientId));
                        bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);
                        // Copying back leaves the filled report in bodyTextLoopOutput, which the
                        // next document appends to.
                        bodyTextLoopOutput.Append(loopHolder.ToString());

                        log.Debug(StringTable.DjJWlEQATQ(-1062068074 ^ -1062065710) + yy);

                    }

                }
                // The code after the try/catch reads loopHolder, so the finished report is moved
                // there.
                loopHolder.Remove(0, loopHolder.Length);
                loopHolder.Append(bodyTextLoopOutput.ToString());
            } catch (Exception e) {
                string ex = e.Message;
                loopHolder.Remove(0, loopHolder.Length);
                // bodyTextLoopOutput holds whatever was built before the failure, so the error
                // text may be filled into a partly built report.
                loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(unchecked(65101045 + 1045179568) ^ 1110281779), StringTable.DjJWlEQATQ(1701314276 << 6 ^ 1509929076)));

                bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);
                bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(920642394 ^ 920642798), ex));
                loopHolder.Remove(0, loopHolder.Length);
                // Appending the builder as an object appends its current text, leaving loopHolder
                // with the error report for the UUID step.
                loopHolder.Append((object)bodyTextLoopOutput);

            }

            bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);
            bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(-1530539326 ^ -1530537026), UUID));
            // This fixed table string is appended after all replacements, so it is never scanned
            // for placeholders.
            bodyTextLoopOutput.Append(StringTable.DjJWlEQATQ(1140337708 >> 1 ^ 570171266));
            log.Debug(StringTable.DjJWlEQATQ(1928660226 ^ 1928662190) + Environment.NewLine + bodyTextLoopOutput.ToString() + Environment.NewLine);

            return bodyTextLoopOutput.ToString();
        }
    }
}
