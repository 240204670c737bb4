/*
 * Settles mailbox notifications named in a request. It reads mail uid and notification code pairs
 * from the OBX segments of an HL7 v2 XML message, collects the uids whose code is NO or ER, and
 * acknowledges them through DalbenoNAVManager, set up from DalbenoSettings. The response template
 * gets a timestamp, then either AA with SUCCESS or AE with the exception message when anything in
 * the try fails. ret and retTmp alternate as source and target of each replacement, and the final
 * text is returned from retTmp.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;

using log4net;
using Eu.Teltaza.BrisaRex;
using System.Xml;

namespace AldeRen
{
    /// <summary>
    /// Holds one OBX segment, reduced to the mail uid from OBX.3/CE.1 and the code from OBX.5.
    /// </summary>
    internal class ObxElement
    {
        /// <summary>
        /// Taken from the OBX.3/CE.1 text, trimmed; it is the value passed on for acknowledgement.
        /// </summary>
        public string mailuid;
        /// <summary>
        /// Trimmed OBX.5 text; doRemove compares it against DN, NO and ER.
        /// </summary>
        public string notifica;

    }

    internal class DalbenoMailMessageRemove
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DalbenoMailMessageRemove));
        

        /// <summary>
        /// The template lookup sits outside the try, so a missing SAASN_response resource throws to
        /// the caller; everything after the timestamp is caught.
        /// </summary>
        public string doRemove(string documento)
        {

            Logger.Warn("inizio");
            StringBuilder ret = new StringBuilder(AldeRenResourceManager.Get("SAASN_response"));
            StringBuilder retTmp = new StringBuilder();

            DateTime now = DateTime.Now;

            retTmp.Append(ret.ToString().Replace("${NOW}", now.ToString("yyyyMMddHHmmss")));

            try
            {
                DalbenoNAVManager manager = new DalbenoNAVManager();
              
                manager.Pop3Address = DalbenoSettings.Instance.popaddress;
                manager.Pop3PortNumber = DalbenoSettings.Instance.popport;
                manager.Pop3UseSSL = DalbenoSettings.Instance.useSSL;
                manager.Pop3AccountName = DalbenoSettings.Instance.username;
                manager.Pop3Password = DalbenoSettings.Instance.password;
                manager.LocalDbConnectionString = null;

                manager.RegistryEndpoint.Url = null;
                manager.RegistryEndpoint.Version = SoapVersion.Soap11;

                manager.RepositoryEndpoint.Url = null;
                manager.RepositoryEndpoint.Version = SoapVersion.Soap11;

                manager.SecurityEndpoint.Url = null;
                manager.SecurityEndpoint.Version = SoapVersion.Auto;

                manager.LogLevel_File = DalbenoSettings.Instance.pluginloglevel;
                manager.LogLevel_Database =LoggingLevel.Critical;

                XmlDocument request = new XmlDocument();
                request.LoadXml(documento);

                List<ObxElement> listaObx = getObxData(request);
                Collection<string> acknowledgeMessages = new Collection<string>();
                foreach (var item in listaObx)
                {
                    // DN entries are only logged and never acknowledged, and codes other than DN,
                    // NO and ER are skipped. The comparison is case-sensitive, so no is ignored.
                    if (item.notifica.Equals("DN"))
                    {
                        Logger.Debug(" mailuid =" + item.mailuid + " tipo notifica=" + item.notifica);
                        //NON SI CANCELLA MAI
                    }
                    else if (item.notifica.Equals("NO"))
                    {
                        Logger.Debug(" mailuid =" + item.mailuid + " tipo notifica=" + item.notifica + " cancellato");
                        acknowledgeMessages.Add(item.mailuid);
                    }
                    else if (item.notifica.Equals("ER"))
                    {
                        Logger.Debug(" mailuid =" + item.mailuid + " tipo notifica=" + item.notifica + " cancellato e salvato messaggio ");
                        acknowledgeMessages.Add(item.mailuid);
                    }
                }

                // Called once with the whole batch, even when no uid was collected.
                manager.Notifications_AcknowledgeNotifications(acknowledgeMessages);

                ret.Remove(0, ret.Length);
                // The success path fills RETURN and then RESULT, ending in retTmp, the buffer that
                // is logged and returned.
                ret.Append(retTmp.ToString().Replace("${RETURN}", "AA"));

                retTmp.Remove(0, retTmp.Length);
                retTmp.Append(ret.ToString().Replace("${RESULT}", "SUCCESS"));
                
                
            }
            catch (Exception ex)
            {
                string errore = ex.Message;

                ret.Remove(0, ret.Length);
                // The error path mirrors the success path, filling AE and the exception message,
                // and also ends in retTmp.
                ret.Append(retTmp.ToString().Replace("${RETURN}", "AE"));

                retTmp.Remove(0, retTmp.Length);
                retTmp.Append(ret.ToString().Replace("${RESULT}", errore));
            }
            
            Logger.Debug("response =" + Environment.NewLine + retTmp.ToString() + Environment.NewLine);
            return retTmp.ToString();
        }


        /// <summary>
        /// Returns the OBX pairs in document order. XPath positions start at 1, so i runs from 1 up
        /// to the count.
        /// </summary>
        private List<ObxElement> getObxData(XmlDocument xdoc)
        {
            List<ObxElement> retVal = new List<ObxElement>();
            string mailuid, notifica;
            // OBX elements are counted anywhere by local name, but each is then read by position
            // directly under an MDM_T02 root in urn:hl7-org:v2xml. An OBX outside that path yields
            // a null node and InnerText throws, which doRemove reports as AE.
            int contaobxDoc = xdoc.DocumentElement.SelectNodes("//*[local-name()='OBX']").Count;

            Logger.Debug(" numero di oggetti OBX : " + contaobxDoc);

            XmlNamespaceManager nsmg = new XmlNamespaceManager(xdoc.NameTable);
            nsmg.AddNamespace("MDM_T02", "urn:hl7-org:v2xml");
            StringBuilder sb = new StringBuilder();
            ObxElement oElement = null;

            for (int i = 1; i <= contaobxDoc; i++)
            {
                sb.Remove(0, sb.Length);
                sb.Append(@"/MDM_T02:MDM_T02/MDM_T02:OBX");
                sb.Append('[');
                // For i = 2 the prefix becomes /MDM_T02:MDM_T02/MDM_T02:OBX[2].
                sb.Append(i);
                sb.Append(']');

                // Both fields are required; a missing OBX.3/CE.1 or OBX.5 throws.
                mailuid = xdoc.SelectSingleNode(sb.ToString() + "/MDM_T02:OBX.3/MDM_T02:CE.1", nsmg).InnerText.Trim();
                notifica = xdoc.SelectSingleNode(sb.ToString() + "/MDM_T02:OBX.5", nsmg).InnerText.Trim();
                oElement = new ObxElement();
                oElement.mailuid = mailuid;
                oElement.notifica = notifica;
                retVal.Add(oElement);

            }
            return retVal;
        }
    }
}
