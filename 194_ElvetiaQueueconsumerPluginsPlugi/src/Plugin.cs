/*
 * Plugin that builds and sends queue rows for category TSR_117 through a DRASARIO instance. The
 * constructor sets the base identifiers and XSLT paths, then creates and starts the instance once.
 * PrepareSend fills an empty Data with a SATPE message from GetRequest_SATPE. SendDocument looks
 * up the professional for IdUtente, checks the fiscal code and ASL, and sends whatever Data holds.
 * Both methods record outcomes on the row through UpdateRow, and the lock flag is kept in the
 * user-scoped Settings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using log4net;

using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;



using SoleRpcClient;
using System.IO.Compression;
using System.Data.Common;
using Elvetia.Millewin.Contract;

namespace Elvetia.Queueconsumer.Plugins.Plugin_QUAVETIA
{
    public class Plugin : PluginBASE
    {
        private static ILog log = LogManager.GetLogger(typeof(Plugin));

        /// <summary>
        /// Initialised with projectId and started once in the constructor, then reused by every
        /// SendDocument call.
        /// </summary>
        DRASARIO.DRASARIO pd;
        public Plugin() : base()
        {
            try
            {
                projectId = "10";
                serverName = "10";
                regionCode = "QUAVETIA";
                isLoginRequested = false;
                xsltMwToSATPE = "Xsl/serialize/SerializeMessageEmergenza_SATPE.xslt";
                xsltMwToSATPEF = "Xsl/serialize/SerializeFascicolo_SATPE.xslt";

                pd = new DRASARIO.DRASARIO();
                pd.PD_Init(projectId);
                pd.PD_Start();
            }
            catch(Exception ex)
            {
                // Only the stack trace is logged, and construction still completes even if
                // DRASARIO failed to initialise or start.
                log.Error(ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Returns the same literal that the constructor assigns to projectId.
        /// </summary>
        protected override string GetProjectId()
        {
            return "10";
        }

       
        /// <summary>
        /// Returns true when the row needs no preparation or a message was built. For example,
        /// category "TSR_117" with null Data builds a message, while any other category returns
        /// true with Data unchanged. It returns false, with Data cleared, when the built message is
        /// empty or building throws.
        /// </summary>
        protected override Boolean PrepareSend(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            Boolean ret = true;
            if (parametri.GetParameter("CatAssistenza") == "TSR_117" && String.IsNullOrEmpty(row.Data))
            {
                try
                {
                    string satpe_message = GetRequest_SATPE(row, parametri);
                    if (!String.IsNullOrEmpty(satpe_message))
                    {
                        row.Data = satpe_message;
                        ret = true;
                    }
                    else
                    {
                        row.Data = string.Empty;
                        ret = false;
                    }
                }
                catch (Exception ex)
                {
                    row.Data = string.Empty;
                    // Only the exception path records an error on the row; an empty result returns
                    // false silently.
                    UpdateRow(row, "processingMessage", "ERRORE " + ex.Message, NotifyType.ERROR, "SATPE");
                    ret = false;
                }
            }
            return ret;
        }

     

        protected override void SendDocument(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            try
            {
                string message = row.Data;

                string tipication = parametri.GetParameter("CatAssistenza");
                string EsenzioneDesc = parametri.GetParameter("SoleConsumer.EsenzioneDesc");
                // For TSR_117, tipication becomes EMERGENZETELEFONICA whatever EsenzioneDesc
                // holds; other categories are passed through unchanged.
                if (tipication == "TSR_117")
                {
                    if(EsenzioneDesc == "SoleConsumer.EmergenzaTelefonica117")
                    {
                        tipication = "EMERGENZETELEFONICA";
                    }
                    else
                    {
                        tipication = "EMERGENZETELEFONICA";
                    }

                }
   
                    var insUser = IdMwUser.GetIdMw(parametri.GetParameter("IdUtente"));
                    var professionista = Elvetia.Millewin.Contract.Globals.Millewin.GetProfessionista(insUser);
                    // When the fiscal code or ASL equals the empty string, nothing is sent: Data
                    // is cleared and an error is recorded with source "Millewin medico".
                    if (professionista.CodiceFiscale == string.Empty)
                    {
                        row.Data = string.Empty;
                        UpdateRow(row, "processingMessage", "ERRORE Codice fiscale mancante", NotifyType.ERROR, "Millewin medico");
                        return;
                    }
                    else if (professionista.CodiceAsl == string.Empty)
                    {
                        row.Data = string.Empty;
                        UpdateRow(row, "processingMessage", "ERRORE ASL non valorizzata", NotifyType.ERROR, "Millewin medico");
                        return;
                    }
                    pd.PD_SendMessageWrap(tipication, professionista.CodiceFiscale, professionista.CodiceRegione, professionista.CodiceAsl, message, false);
                    // Reached only after the send returns without throwing. Exceptions from the
                    // lookup or the send go to the catch, which keeps Data.
                    UpdateRow(row, "processedMessage", "", NotifyType.INFO, string.Empty);
                    
            }
            catch (Exception ex)
            {
                UpdateRow(row, "processingMessage", ex.Message, NotifyType.ERROR, ex.Message);
            }
        }

        /// <summary>
        /// Changes the value in memory only; Save_LockService must follow for it to persist.
        /// </summary>
        public override void Set_LockService(Boolean lockService)
        {
            Properties.Settings.Default.LockService = lockService;
        }
        public override Boolean Get_LockService() { return Properties.Settings.Default.LockService; }
        public override void Save_LockService()
        {
            Properties.Settings.Default.Save();
        }
    }
}
