/*
 * Queue-consumer plugin that turns queued prescription entries into requests and sends them
 * through a DRASARIO messaging object. The constructor fills the inherited configuration fields,
 * then initialises and starts that object. PrepareSend builds the request text for repeat
 * prescriptions that have no data yet and reports through its return value whether one was
 * produced. SendDocument looks up the professional, checks their codes and sends the row's data.
 * ModifyMwPrescription stamps version, time and replacement fields into the prescription XML, and
 * the lock-service flag is kept in user settings.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using log4net;

using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;

using Beans.Commons;
using Beans;

using Elvetia.Millewin.Contract;

namespace Elvetia.Queueconsumer.Plugins.Plugin_SOLE
{
    /// <summary>
    /// Errors in preparation and sending are written back to the queue row through UpdateRow rather
    /// than thrown.
    /// </summary>
    public class Plugin : PluginBASE
    {        
        private static ILog logger = LogManager.GetLogger(typeof(Plugin));
       
        /// <summary>
        /// Created and started in the constructor and used by SendDocument for every send.
        /// </summary>
        private DRASARIO.DRASARIO pd = null;

        public Plugin()
        {
            try
            {
                // Inherited fields; projectId matches the value GetProjectId returns and is also
                // the key passed to PD_Init.
                projectId = "MWPluginSOLE";
                serverName = "MWPluginSOLE";
                regionCode = "EU";

                isLoginRequested = false;

                // Stylesheet names for the base class, one general and one for the family variant.
                xsltMwToSATPE = "PluginSOLE.xsl";
                xsltMwToSATPEF = "PluginSOLE_Family.xsl";

                pd = new DRASARIO.DRASARIO();

                // PD_Init runs before PD_Start, so the object is set up with the project id before
                // it starts.
                pd.PD_Init(projectId);
                pd.PD_Start();
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged and the exception is not rethrown, so the plugin
                // object is still created.
                logger.Error(ex.StackTrace);
            }
        }

        protected override string GetProjectId()
        {
            return "MWPluginSOLE";
        }

        protected override bool PrepareSend(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            // Stays true for every row unless it is a repeat prescription with empty Data and
            // request building fails or returns nothing.
            bool cambio_codice_fiscale_attivo = true;

            if (parametri.GetParameter("type") == "repeatprescription" && string.IsNullOrEmpty(row.Data))
            {
                try
                {
                    string request = GetRequest_SATPE(row, parametri);

                    if (!string.IsNullOrEmpty(request))
                    {
                        row.Data = request;
                        cambio_codice_fiscale_attivo = true;
                    }
                    else
                    {
                        // An empty request clears the data and makes PrepareSend return false.
                        row.Data = string.Empty;
                        cambio_codice_fiscale_attivo = false;
                    }
                }
                catch (Exception ex1)
                {
                    row.Data = string.Empty;
                    // The row gets status "2" and an alert carrying the exception text.
                    UpdateRow(row, "2", "Errore in creazione ricetta - " + ex1.Message, NotifyType.NotifyAlert, "Errore in creazione ricetta");                    
                    cambio_codice_fiscale_attivo = false;
                }
            }

            return cambio_codice_fiscale_attivo;
        }

        protected override void SendDocument(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {

            try
            {
                string nre_rpc_request = row.Data;

                // The type sent is refined from the "ricetta" parameter: "repeatprescription" with
                // "Family" becomes "repeatprescription_FAMILY", and with any other value becomes
                // "repeatprescription_UNIVERSAL"; other types pass through unchanged.
                string m_type = parametri.GetParameter("type");
                string m_ricetta_sPayload = parametri.GetParameter("ricetta");

                if (m_type == "repeatprescription")
                {
                    if (m_ricetta_sPayload == "Family")
                    {
                        m_type = "repeatprescription_FAMILY";
                    }
                    else
                    {
                        m_type = "repeatprescription_UNIVERSAL";
                    }                    
                }

                IdMwUser professionista = IdMwUser.GetIdMw(parametri.GetParameter("user"));
                User profData = Elvetia.Millewin.Contract.Globals.Millewin.GetProfessionista(professionista);

                // Only an exact empty string stops the send here, and the row's data is cleared
                // before the alert is recorded.
                if (profData.CodiceFiscale == string.Empty)
                {
                    row.Data = string.Empty;
                    UpdateRow(row, "2", "Manca codice fiscale del professionista!", NotifyType.NotifyAlert, "Manca codice fiscale del professionista!");
                    return;
                }
                else if (profData.CodiceAsl == string.Empty)
                {
                    row.Data = string.Empty;
                    UpdateRow(row, "2", "Manca codice regione del professionista!", NotifyType.NotifyAlert, "Manca codice regione del professionista!");
                    return;
                }

                // The final false is passed as given to PD_SendMessageWrap.
                pd.PD_SendMessageWrap(m_type, profData.CodiceFiscale, profData.CodiceRegione, profData.CodiceAsl, nre_rpc_request, false);

                // Status "2" is written on success too, here with no notification and empty
                // messages.
                UpdateRow(row, "2", string.Empty, NotifyType.NotifyNone, string.Empty);                
            }
            catch (Exception ex)
            {
                UpdateRow(row, "2", ex.Message, NotifyType.NotifyAlert, ex.Message);
            }
        }

        protected override string ModifyMwPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {

            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            // The base version runs first, so the values set below overwrite anything it put in
            // these elements.
            xmlMwPrescription = base.ModifyMwPrescription(xmlMwPrescription, out notifyMessage, out internalMessage, parametri);

            #region 1

            try
            {
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/VersioneSoftware", NFPSendText());
                // Local time without a zone offset, in yyyy-MM-ddTHH:mm:ss form.
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/DataOraMessaggioInvio", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            }
            catch (Exception ex)
            {
                notifyMessage = "Errore durante modifica prescrizione - A";
                internalMessage = "Errore durante modifica prescrizione - A - " + ex.Message + " - ";               
                // Returning an empty string, with both messages set, tells the caller the
                // modification failed.
                return string.Empty;
            }

            #endregion
            
            #region 2

            try
            {
                string azione = MilleUtils.GetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Prescrizione");
                string tipoPrescrizione = MilleUtils.GetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/TipoPrescrizione");
                // For example TipoPrescrizione "F" with Prescrizione "C" gives "MILLEWIN", while
                // "F" with any action other than M, C or A, or any other type, gives an empty
                // value.
                string azioneIdMessaggioDaSostituire = tipoPrescrizione == "F" && (azione == "M" || azione == "C" || azione == "A") ? "MILLEWIN" : String.Empty;

                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/AzioneIdMessaggioDaSostituire", azioneIdMessaggioDaSostituire);
            }
            catch (Exception ex)
            {
                notifyMessage = "Errore durante modifica prescrizione - B";
                internalMessage = "Errore durante modifica prescrizione - B - " + ex.Message + " - ";                
                return string.Empty;
            }

            #endregion
            
            return xmlMwPrescription;
        }

        #region SendDocument - metodi di supporto

        /// <summary>
        /// Esempio di recupero di una stringa di testo per differenziare o evidenziare le ricette inviate con MW3
        /// </summary>
        /// <returns>stringa informazioni programma</returns>
        private string NFPSendText()
        {
            string buildVersion = Elvetia.Millewin.Contract.Globals.Millewin.GetOpzione(TipoOpzione.Opzioni_Password_Utenti, "VDEL888s9sdaw284nsaXT88");
            // The date is read after the first "|"; with no "|", IndexOf gives -1, so the whole
            // string is used.
            string versionDate = Utility.Tools.DateFormat(buildVersion.Substring(buildVersion.IndexOf("|") + 1), "CA", "YYYYMMDD");
            // If the converted text is not a valid YYYYMMDD date, a fixed date is used instead;
            // both forms start with "|".
            string dataVersione = Utility.Tools.IsDate(versionDate, "YYYYMMDD") ? "|" + versionDate : "|20090306";

            // The pieces are joined with "/", followed directly by the country resource, or "?" by
            // default, and one more option value.
            return "Dedalus Millewin/" + Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetVersionMw_NOT_SAFE() + "/" + Eu.Teltaza.MilleCommons.Utility.MilleUtils.GetVersionRC_NOT_SAFE() + "/" + dataVersione + "/" + DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("country", "?") + Elvetia.Millewin.Contract.Globals.Millewin.GetOpzione(default(TipoOpzione), "31415926");
        }
        
        #endregion

        public override void Set_LockService(bool lockService)
        {
            // Only the in-memory setting changes; Save_LockService must be called to persist it.
            Elvetia.Queueconsumer.Plugins.Plugin_SOLE.Properties.Settings.Default.LockService = lockService;
        }

        public override bool Get_LockService()
        {
            return Elvetia.Queueconsumer.Plugins.Plugin_SOLE.Properties.Settings.Default.LockService;
        }

        public override void Save_LockService()
        {
            Elvetia.Queueconsumer.Plugins.Plugin_SOLE.Properties.Settings.Default.Save();
        }
    }
}
