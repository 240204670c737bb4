/*
 * Handles cancellation and production of dematerialized prescriptions for this DEMAT_BASE
 * subclass. SendDematCancellation reads identifiers from the incoming cancellation XML and hands
 * them to doCancellation. doDematProduction checks that regional additional data is present,
 * resolves the region code and calls producePrescSession. It then logs the request and response,
 * and checks the backend reply through processBalResponse. findCodice turns a response XML into at
 * most one ErroreInvio, findEsito writes an outcome line to the DEMAT log, and GenerateXmlSession
 * builds a session cancellation message. The parameterless overrides give the base class fixed
 * answers about IUP, timeout cancellation and login.
 */
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Properties;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.Beans.Demat.Genesis;
using log4net;
using Elvetia.Log;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Elvetia.NORVATEC.Gate
{

    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        /// <summary>
        /// Creates the manager held in oVKEfkmNq and starts k1dnGsDOn as an empty string rather
        /// than null.
        /// </summary>
        public DEMAT_TOSCANA()
        {
            oVKEfkmNq = new ToscanaCom.ToscanaManager();
            k1dnGsDOn = "";
        }

        /// <summary>
        /// Parses esito and reads only the first dr:errore under dr:esitoRichiesta, so the result
        /// holds zero or one entry. A codice such as "RicettaDematerializzata_X" becomes "X".
        /// Malformed XML, or an errore without a codice or testo child, throws before Add and ends
        /// in the catch, so the caller gets an empty list.
        /// </summary>
        private List<ErroreInvio> findCodice(string esito)
        {
            List<ErroreInvio> listaErrori = new List<ErroreInvio>(); 
            try
            {
                XmlDocument stream_esito = new XmlDocument();
                stream_esito.LoadXml(esito);
                XmlNamespaceManager nsmanager = new XmlNamespaceManager(stream_esito.NameTable);
                nsmanager.AddNamespace("dr", "http://xml.regione.toscana.it/dematerializzazioneRicetta");

                XmlNodeList lista = stream_esito.SelectNodes("dr:esitoRichiesta/dr:errore", nsmanager);

                if (lista.Count > 0)
                {
                    ErroreInvio errore = new ErroreInvio();
                    errore.Codice = lista[0].SelectSingleNode("dr:codice", nsmanager).InnerText.Replace("RicettaDematerializzata_",""); ;
                    errore.Descrizione = lista[0].SelectSingleNode("dr:testo", nsmanager).InnerText;
                    if (errore.Descrizione.Contains("Impossibile eliminare il promemoria"))
                    {
                        //forzo il messaggio di errore
                        //noi proviamo a eliminare il promemoria solo se è documentato, quindi se esiste l'informazione che è presa in carico allora è un errore. 
                        errore.Codice = "F030";
                        errore.Descrizione = "Annullare la ricetta presso il SAC.";
                    }
                    listaErrori.Add(errore);
                }
                return listaErrori;
            }
            catch (Exception)
            {
                return listaErrori;
            }
        }
        /// <summary>
        /// Sets the log4net thread property logFile to, for example, "file UUID: abc". It then
        /// registers LOGGER_DEMAT_BL_PRT under BaseDirectory/Logs/DEMAT before getting the Dema
        /// logger. Only building and writing the message sit inside the try, and their exceptions
        /// are discarded.
        /// </summary>
        private void findEsito(string logFile, string dema_uuid, string esito, string wservice, bool encrypt)
        {
            string caption = logFile + " UUID: " + dema_uuid;
            ThreadContext.Properties["logFile"] = caption;

            string directory = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Logs"), "DEMAT");
            LoggerManager.AddToLogger(@"LOGGER_DEMAT_BL_PRT", new System.IO.FileInfo(directory));
            log4net.ILog Logger = log4net.LogManager.GetLogger(@"Dema", @"Log");

            try
            {
                // The line is esito, a space, then wservice (passed through Crypto.EncryptText
                // when encrypt is true), and a trailing space.
                string esito1 = esito + @" " + (encrypt? Eu.Teltaza.MilleCommons.Utility.Crypto.EncryptText(wservice): wservice) + @" ";
                Logger.Info(esito1);
            }
            catch { }
        } 
        /// <summary>
        /// The session uid is read only for DEMAT_RED_CANCELLATION and only when the session holds
        /// II_ILLEGIBLE_PRESC_CANCEL; otherwise prescriptionUid stays empty.
        /// </summary>
        protected override ServerResponseStatusType SendDematCancellation(string xmlExternalCancellation, GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            string prescriptionUid = string.Empty;
            if (genesisType == GenesisType.DEMAT_RED_CANCELLATION 
                && sessionParameters.ContainsKey(clsMWController.II_ILLEGIBLE_PRESC_CANCEL))
            {
                prescriptionUid = sessionParameters[clsMWController.II_ILLEGIBLE_PRESC_CANCEL].ToString(); ;
            }
           
           
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlExternalCancellation);
            // The paths carry no namespace prefix, so the root must be an unqualified
            // ricetta_dematerializzata; a missing node makes InnerText throw
            // NullReferenceException.
            string dema_uuid = doc.SelectSingleNode("ricetta_dematerializzata/dati_generali/uidTc").InnerText;
            string dema_wsuseruuid = doc.SelectSingleNode("ricetta_dematerializzata/dati_generali/userUuid").InnerText;
            string dema_opidfiscpersonaleprescrittore = string.Empty;
            // When find_nonSsn is true the prescriber is identified by codicePrescrittore,
            // otherwise by codiceFiscale. find_nonSsn is called again for doCancellation's last
            // argument.
            if (find_nonSsn())
            {
                dema_opidfiscpersonaleprescrittore = doc.SelectSingleNode("ricetta_dematerializzata/prescrittori/prescrittore/codicePrescrittore").InnerText;
            }
            else
            { 
                dema_opidfiscpersonaleprescrittore = doc.SelectSingleNode("ricetta_dematerializzata/prescrittori/prescrittore/codiceFiscale").InnerText;
            }
            // A non-empty uid from the session replaces whichever prescriber code was read from
            // the XML.
            if (!string.IsNullOrEmpty(prescriptionUid))
            {
                dema_opidfiscpersonaleprescrittore = prescriptionUid;
            }
            return doCancellation(dema_opidfiscpersonaleprescrittore,dema_uuid, dema_wsuseruuid, genesisType, out xmlInternalResponse, out notifyMessage, out internalMessage, find_nonSsn());
        }

        /// <summary>
        /// dema_billNumber is used directly as the request XML. A missing DatiAggiuntivi value
        /// stops production with DematException R024, except when isDematPrescPreSecondaLettura is
        /// true.
        /// </summary>
        private ServerResponseStatusType doDematProduction(string dema_billNumber,GenesisType genesisType, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            LogDebug(dema_billNumber, null, "");
            // extract DatiAggiuntivi Regionali
            string dema_regioneparameters = responseMetadata.RegionalParameters.GetParameter(clsMWController.param_resp_RegioneDatiAggiuntivi);

            if (string.IsNullOrEmpty(dema_regioneparameters) && !isDematPrescPreSecondaLettura())
            {
                throw new DematException(DematException.MESSAGE_RED_BLOCK_R024, "Valore DatiAggiuntivi non presente");
            }

            string pXMLRequest = dema_billNumber;

            // The region code comes from the demat properties for the current user's region; an
            // empty or null value falls back to Utils.RICETTA_TOSCANA.
            string strRegioneDemat = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("demat", "region", utenteCorrente.CodiceRegione);
            if (string.IsNullOrEmpty(strRegioneDemat))
            {
                strRegioneDemat = Utils.RICETTA_TOSCANA;
            }
            int operationType_add = returnOperationType_addParameter();
            try
            {
                ServerResponseStatusType servRespStatusType = producePrescSession(strRegioneDemat, pXMLRequest, DematProductionMethodCalled.ProdRic.ToString(), operationType_add, out xmlInternalResponse, out notifyMessage, out internalMessage, dema_regioneparameters);

                // Logging runs only after producePrescSession returns, so a thrown exception
                // leaves neither request nor response logged. Each is logged only when non-empty.
                if (!string.IsNullOrEmpty(pXMLRequest))
                {
                    DAO_BASE.DematLogManager.LogRequest(pXMLRequest, base.projectId, DematProductionMethodCalled.ProdRic.ToString(), true, Utils.COD_REG_TOSCANA);
                }

                if (!string.IsNullOrEmpty(xmlInternalResponse))
                {
                    DAO_BASE.DematLogManager.LogResponse(xmlInternalResponse, base.projectId, DematProductionMethodCalled.ProdRic.ToString(), true, "7");
                }

                // Test production returns S_ACK with all outputs cleared, whatever status
                // producePrescSession gave.
                if (genesisType == GenesisType.DEMAT_TEST_PRODUZIONE)
                {
                    //lo "test di produzione" della dematerializzazione non torna indietro la risposta dei codici di errore del backend
                    xmlInternalResponse = "";
                    notifyMessage = "";
                    internalMessage = "";
                    // ok
                    return ServerResponseStatusType.S_ACK;

                }
                else
                {
                    // A non-ACK status from the session call goes back unchanged, without the
                    // backend response being examined.
                    if (servRespStatusType != ServerResponseStatusType.S_ACK)
                    {
                        return servRespStatusType;
                    }
                }
                // processBalResponse overwrites both messages. On ACK all three outputs are
                // cleared. Any other status becomes S_ERROR, keeping the response XML and messages
                // for the caller.
                servRespStatusType = processBalResponse(xmlInternalResponse, out notifyMessage, out internalMessage);

                if (servRespStatusType == ServerResponseStatusType.S_ACK)
                {
                    xmlInternalResponse = "";
                    notifyMessage = "";
                    internalMessage = "";
                    return servRespStatusType;
                }
                return ServerResponseStatusType.S_ERROR;
            }
            catch (Exception)
            {
                // In test production any exception is dropped and reported as S_ACK. Otherwise
                // throw rethrows it with its original stack trace.
                if (genesisType == GenesisType.DEMAT_TEST_PRODUZIONE)
                {
                    xmlInternalResponse = ""; notifyMessage = ""; internalMessage = "";
                    // annullo l'errore
                    return ServerResponseStatusType.S_ACK;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// prescriptionUid must not be null, since Contains would throw. A value containing "-" is
        /// taken as a transaction UUID: it replaces the generated transazioneUuid and nre is left
        /// empty. A value without "-" keeps a fresh uppercase GUID as transazioneUuid and goes into
        /// nre.
        /// </summary>
        private string GenerateXmlSession(string prescriptionUid, string dema_uuid, string dema_wsuseruuid) {
            // One local timestamp is taken so dataOraMessaggio and creazioneDataOra carry the same
            // value, in yyyy-MM-ddTHH:mm:ss.fff format.
            DateTime now = DateTime.Now;
            string creazioneUuid = System.Guid.NewGuid().ToString().ToUpper();
            string transazioneUuid = System.Guid.NewGuid().ToString().ToUpper();
            if (prescriptionUid.Contains("-"))
            {
                transazioneUuid = prescriptionUid;
            }
            StringBuilder xmlreq = new StringBuilder();
            xmlreq.AppendLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
            xmlreq.AppendLine(@"<sessione xmlns=""http://xml.regione.toscana.it/dematerializzazioneRicetta"">");

            xmlreq.AppendLine(@"<creazioneUuid>" + creazioneUuid + @"</creazioneUuid>");

            xmlreq.AppendLine("<dataOraMessaggio>" + now.ToString("yyyy-MM-ddTHH:mm:ss.fff") + @"</dataOraMessaggio>");

            xmlreq.AppendLine(@"<messaggio xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:type=""MessaggioGM"">");

            xmlreq.AppendLine(@"<tipo>06</tipo>");

            xmlreq.AppendLine(@"<cancellaDematerRict>true</cancellaDematerRict>");

            xmlreq.AppendLine(@"<WSUserUUID>" + dema_wsuseruuid + @"</WSUserUUID>");

            xmlreq.AppendLine(@"<transazioneUuid>" + transazioneUuid + @"</transazioneUuid>");

            xmlreq.AppendLine(@"<OPRuoloPrescrittore>1</OPRuoloPrescrittore>");

            xmlreq.AppendLine(@"<creazioneDataOra>" + now.ToString("yyyy-MM-ddTHH:mm:ss.fff") + @"</creazioneDataOra>");

            xmlreq.AppendLine(@"<UidFascicoloPaziente>" + dema_uuid + @"</UidFascicoloPaziente>");

            if (!prescriptionUid.Contains("-"))
            {
                xmlreq.AppendLine(@"<nre>" + prescriptionUid + @"</nre>");
            }
            else
            {
                xmlreq.AppendLine(@"<nre></nre>");
            }

            xmlreq.AppendLine(@"</messaggio>");

            xmlreq.AppendLine(@"</sessione>");

            return xmlreq.ToString();
        }

        /// <summary>
        /// IUP is required for dematerialized prescriptions here, and the next override requires it
        /// for red ones too.
        /// </summary>
        protected override bool IsIupRequiredForDemat()
        {
            return true;
        }

        protected override bool IsIupRequiredForRed()
        {
            return true;
        }

        /// <summary>
        /// A prescription that times out is to be cancelled, and a rejected dematerialized
        /// prescription is not switched to print-only.
        /// </summary>
        protected override bool IsCancellationRequiredOnPrescriptionTimeout()
        {
            return true;
        }

        protected override bool IsRejectedDematPrescriptionToBePrintButNotToBeSend()
        {
            return false;
        }

        /// <summary>
        /// Every prescription is accepted whatever its pre-XML holds.
        /// </summary>
        protected override bool IsThisDematPrescriptionAllowed(string xmlMwPrescriptionPre)
        {
            return true;
        }

        /// <summary>
        /// This region's flow asks for no login.
        /// </summary>
        protected override bool IsLoginRequested()
        {
            return false;
        }
    }
}
