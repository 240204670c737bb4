/*
 * Answers a plugin SOAP request by acknowledging notifications through a DalbenoNAVManager and
 * returning a filled response body. AcknowledgeFromXml stamps the current time into a decoded
 * template, loads the request XML and has parseRequest turn it into NotificationItem pairs of
 * message id and notification type. Items whose type matches one of two table strings are gathered
 * and sent in one Notifications_AcknowledgeNotifications call, while a third matching type is only
 * logged. Two StringBuilders take turns holding the template while placeholders are replaced, each
 * step reading one and rewriting the other, and loopHolder ends up with the text that is returned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using System.Xml;
using log4net;
using Eu.Teltaza.BrisaRex;
using QF8UXK52TU8y0VpxjK;
using U6ymWRWPff8TxMQSsSP;
using WFYv6NMYGh6B9mxglE;

namespace DalbenoAcknowledgement {
    /// <summary>
    /// Its one field is the static logger, so an instance carries no state between calls.
    /// </summary>
    internal class NotificationAcknowledger {
        private static readonly ILog log = LogManager.GetLogger(typeof(NotificationAcknowledger));

        #region Public methods
        /// <summary>
        /// Failures inside the try, such as malformed XML (LoadXml throws XmlException), a missing
        /// element met in parseRequest or a gateway error, end in the catch. The catch fills the
        /// placeholders with a table string and the exception message instead of the success
        /// values.
        /// </summary>
        public string AcknowledgeFromXml(string PluginSOAPRequest)
        {
            log.Warn(StringTable.DjJWlEQATQ(521280095 >> 6 ^ 8143277));
            // The template is a StringTable entry passed through StringDecoder.WrhL2Zhyp, and its
            // placeholders are later filled by exact, case-sensitive Replace calls.
            StringBuilder bodyTextLoopOutput = new StringBuilder(StringDecoder.WrhL2Zhyp(StringTable.DjJWlEQATQ(-611395974 ^ 211759945 ^ -686691097)));
            StringBuilder loopHolder = new StringBuilder();

            // Local time, not UTC, formatted with a table format string and put into every
            // occurrence of its placeholder.
            DateTime now = System.DateTime.Now;
            loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(-1437158106 << 3 ^ 1387638624), now.ToString(StringTable.DjJWlEQATQ(-1925220592 ^ -1925222032))));

            try {
                // Settings are read from the DalbenoSettings singleton on every call. The
                // registry, repository and security URLs and the local connection string are set
                // to null and database logging is off, so the POP3 fields and the file log level
                // are the values given content here.
                DalbenoNAVManager Gateway = new DalbenoNAVManager();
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
                Gateway.LogLevel_File = (LoggingLevel)(AldeRen.DalbenoSettings.Instance.pluginloglevel);
                Gateway.LogLevel_Database = LoggingLevel.OFF;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(PluginSOAPRequest);
                List<NotificationItem> efttosubscribelist = parseRequest(doc);

                // Only message ids are kept. A repeated id in the request is added again, and a
                // request with no items sends an empty collection.
                Collection<string> AckListMessageId = new Collection<string>();
                foreach (NotificationItem item in efttosubscribelist) {
                    // string.Equals is ordinal and case-sensitive, so a type that differs only in
                    // case, or matches none of the three strings, is skipped without a log line.
                    // The first type is logged but not acknowledged.
                    if (item.notificationType.Equals(StringTable.DjJWlEQATQ(-443091453 ^ -443088905))) {
                        log.Debug(StringTable.DjJWlEQATQ(1384561440 ^ 1384559324) + item.messageId + StringTable.DjJWlEQATQ(unchecked(797717088 - -530783015) ^ 1328498579) + item.notificationType);
                    } else if (item.notificationType.Equals(StringTable.DjJWlEQATQ(~3448542 ^ -3445993))) {
                        log.Debug(StringTable.DjJWlEQATQ(unchecked(1783286007 - -727563900) ^ -1784115569) + item.messageId + StringTable.DjJWlEQATQ(843394255 ^ 843392731) + item.notificationType + StringTable.DjJWlEQATQ(-1611822780 ^ -1611824262));
                        AckListMessageId.Add(item.messageId);
                    } else if (item.notificationType.Equals(StringTable.DjJWlEQATQ(1465963944 ^ -2079913830 ^ -748169366))) {
                        log.Debug(string.Concat(new string[] { StringTable.DjJWlEQATQ(unchecked(-890207024 - -1032823764) ^ 142614872), item.messageId, StringTable.DjJWlEQATQ(-794804265 ^ -794806845), item.notificationType, StringTable.DjJWlEQATQ(unchecked(1176942707 - 1863912845) ^ -686972794) }));
                        AckListMessageId.Add(item.messageId);
                    }
                }
                // The whole batch goes in one call after every item is classified. If it throws,
                // no success text is written and the catch builds the error body.
                Gateway.Notifications_AcknowledgeNotifications(AckListMessageId);

                // On success, two Replace steps move the text between the builders, each filling
                // one placeholder with a fixed table string.
                bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);
                bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(-443091453 ^ -443092587), StringTable.DjJWlEQATQ(370556754 ^ 370555134)));
                loopHolder.Remove(0, loopHolder.Length);
                loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(unchecked(-1294932352 + -205063313) ^ -1499994533), StringTable.DjJWlEQATQ(~140280763 ^ -140280946)));
            } catch (Exception e) {
                string ex = e.Message;
                // create body with error
                bodyTextLoopOutput.Remove(0, bodyTextLoopOutput.Length);
                // A failure before the success replacements leaves loopHolder with the
                // time-stamped template. These two steps fill one placeholder with a table string
                // and another with the exception message.
                bodyTextLoopOutput.Append(loopHolder.ToString().Replace(StringTable.DjJWlEQATQ(unchecked(-(-597850183)) ^ 597852113), StringTable.DjJWlEQATQ(-479427209 ^ -479425533)));

                loopHolder.Remove(0, loopHolder.Length);
                loopHolder.Append(bodyTextLoopOutput.ToString().Replace(StringTable.DjJWlEQATQ(1088765909 ^ -2123394255 ^ -1047876784), ex));
            }

            // On either path loopHolder holds the finished body, so it is both logged and
            // returned.
            log.Debug(StringTable.DjJWlEQATQ(unchecked(-1512789419 + 1110931811) ^ -401855980) + Environment.NewLine + loopHolder.ToString() + Environment.NewLine);
            return loopHolder.ToString();
        }
        #endregion Public methods
        #region Private methods
        // parse request to get message id and notification type
        private List<NotificationItem> parseRequest(XmlDocument xdoc) {
            // One NotificationItem is added per counted element, in document order.
            List<NotificationItem> eftctsList = new List<NotificationItem>();
            string MessageIdValue = "";
            string NotificationTypeValue = "";

            // The count comes from an XPath run on the root without the namespace manager, but the
            // per-item lookups below use it. Both must select the same elements for the indexes to
            // line up.
            int NumberOfEFTToSubscribe = xdoc.DocumentElement.SelectNodes(StringTable.DjJWlEQATQ(unchecked(1235511743 + 1466499992) ^ -1592956941)).Count;
            log.Debug(StringTable.DjJWlEQATQ(503196693 << 3 ^ -269391234) + NumberOfEFTToSubscribe.ToString());
            XmlNamespaceManager ns = new XmlNamespaceManager(xdoc.NameTable);
            ns.AddNamespace(StringTable.DjJWlEQATQ(1103374222 ^ 1103375490), StringTable.DjJWlEQATQ(-1910699441 ^ -1910701743));

            NotificationItem _eftToSubscribeInfo = null;

            StringBuilder xmlpathtemplate = new StringBuilder();

            // XPath positions start at 1, so ii runs from 1 to the count inclusive. With 3
            // elements the paths end in [1], [2] and [3]. A count of 0 skips the loop and returns
            // an empty list.
            for (int ii = 1; ii <= NumberOfEFTToSubscribe; ii++) {
                // The builder is cleared on each pass so the previous index is not left in the
                // path.
                xmlpathtemplate.Remove(0, xmlpathtemplate.Length);
                xmlpathtemplate.Append(StringTable.DjJWlEQATQ(~823053474 ^ -823052263));
                xmlpathtemplate.Append('[');
                xmlpathtemplate.Append(ii);
                xmlpathtemplate.Append(']');

                // Each path is the indexed element plus a child suffix from the table, resolved
                // through the prefix registered in ns.
                string MessageIdXPath = xmlpathtemplate.ToString() + StringTable.DjJWlEQATQ(unchecked(-793150943 - 1634914877) ^ 1866902628);
                string NotificationTypeXPath = xmlpathtemplate.ToString() + StringTable.DjJWlEQATQ(1363486817 ^ 1363485659);
                //get value for current count
                MessageIdValue = xdoc.SelectSingleNode(MessageIdXPath, ns).InnerText.Trim();
                // SelectSingleNode returns null when nothing matches, so a missing id or type
                // element throws NullReferenceException here. That ends the parse, and the
                // caller's catch handles it. Both values are trimmed of surrounding whitespace.
                NotificationTypeValue = xdoc.SelectSingleNode(NotificationTypeXPath, ns).InnerText.Trim();

                _eftToSubscribeInfo = new NotificationItem();
                _eftToSubscribeInfo.messageId = MessageIdValue;
                _eftToSubscribeInfo.notificationType = NotificationTypeValue;
                eftctsList.Add(_eftToSubscribeInfo);
            }

            return eftctsList;
        }
        #endregion Private methods
    }
}
