/*
 * Wraps a long list of regional health service operations behind one object that a host builds
 * through the internal constructor. The constructor registers the logger, keeps the Main instance
 * the calls read operator and physician data from, and builds ServiziFSE from a side configuration
 * file. Most calls share the static MessageInspector.xmlRequest and xmlResponse strings: some
 * clear them first, the catch blocks overwrite or fill them with error text, and the finally
 * blocks copy them to the debug log, so calls running at the same time can see each other's text.
 * Replies come back as a typed object or primitive from the deserialized JSON, as out parameters
 * filled field by field by the prescription checks, or as an exception built from the service's
 * anomaly list. On network failures the two out-parameter checks mark anomalie as SERVER_ERROR and
 * rethrow, while ChkPrescrizione returns an IUP from IUP.GeneraIUP instead. A few members contact
 * no service at all and only build a local result.
 */
using CVPServiceDemat = PridaLix.ServiceConnector.CVPServiceDemat;
using AAGCServiceNew = PridaLix.ServiceConnector.AAGCServiceNew;
using CVPServiceDematNSSN = PridaLix.ServiceConnector.CVPServiceDematNSSN;
using log4net;
using Elvetia.Log;
using Elvetia.NORVATEC.Contract;
using PridaLix.ServiceConnector.AAAServiceNew;
using PridaLix.ServiceConnector.AAGCServiceNew;
using PridaLix.ServiceConnector.CERTServiceNew;
using PridaLix.ServiceConnector.CVPServiceDemat;
using PridaLix.ServiceConnector.CVPServiceDematNSSN;
using PridaLix.ServiceConnector;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Xml;
using Utility;

namespace PridaLix
{
    /// <summary>
    /// Facade over the regional health service calls. Each public method validates its input,
    /// serializes a request to JSON, sends it through SistHelper.NotificaEvento with a per-call
    /// timeout in milliseconds, and deserializes the JSON reply. Most methods unwrap the inner
    /// exception of any failure and rethrow it, then write the request and response text held in
    /// MessageInspector to the debug log under the "TELBELIA" tag.
    /// </summary>
    public class Servizi
    {
        /// <summary>
        /// Static and shared by all instances; every run of the constructor assigns it again from
        /// the same PridaLixCom name, and the instance methods log through it on both normal and
        /// failure paths.
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// Public and built once in the constructor from the mapped PridaLix.dll.config and the
        /// Main instance; callers reach the ServiziFSE operations through this field.
        /// </summary>
        public ServiziFSE FSE;

        private ServiceCom serviceConnector;

        /// <summary>
        /// Internal, so only code in this assembly can create the facade. It makes no service call:
        /// it prepares logging, keeps sistMain and builds ServiziFSE, in that order.
        /// </summary>
        internal Servizi(Main sistMain)
        {
            // Builds BaseDirectory\logCfg\PridaLixLogConfig.xml. The logger has to be registered
            // under "PridaLixCom" before GetLogger below asks for it by that name.
            string logConfigDir = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "PridaLixLogConfig.xml");
            LoggerManager.AddToLogger("PridaLixCom", new System.IO.FileInfo(logConfigDir));

            // Replaces the static logger for every instance; since the name never changes, each
            // later construction fetches the same named logger again.
            logger = LogManager.GetLogger("PridaLixCom", typeof(Servizi));

            // A null sistMain is accepted here; the methods that check main throw
            // ArgumentNullException named main as their first statement instead, and a few, such
            // as GetEsenzioni, have no such check.
            this.main = sistMain;

            // Opens PridaLix.dll.config from the application path instead of the host's own
            // config file. ServiziFSE takes its settings from this file.
            Configuration config = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap() { ExeConfigFilename = string.Format("{0}\\PridaLix.dll.config", Utility.AppPath()) }, ConfigurationUserLevel.None);

            // Created last so that it receives the Main instance already stored above; Servizi
            // itself keeps no reference to the opened configuration object.
            FSE = new ServiziFSE(config, sistMain);
        }

        /// <summary>
        /// Riferimento al main
        /// </summary>
        private Main main { get; set; }
        /// <summary>
        /// Annullamento prescrizione [S.I.S.] - Annulla una prescrizione dematerializzata.
        /// </summary>
        /// <param name="iup">Identificativo Univoco di Prescrizione</param>
        public bool New_SetAnnullaPrescrizione(string iup)
        {
            // main is set only by the constructor, so this guard fires only when the facade was
            // built with a null Main; the exception names main although it is not a parameter.
            if (main == null)
                throw new ArgumentNullException("main");

            // A whitespace-only IUP, such as three spaces, is rejected here with
            // ArgumentNullException, before the shared inspector text is touched.
            if (string.IsNullOrWhiteSpace(iup))
                throw new ArgumentNullException("iup");

            // Clears both shared inspector strings so the finally block logs this call's exchange
            // and not text left over from an earlier call.
            MessageInspector.xmlRequest = string.Empty;
            MessageInspector.xmlResponse = string.Empty;

            CVPServiceDemat.datiOperatore datiOperatore = new CVPServiceDemat.datiOperatore();
            this.main.GetDatiOperatore(ref datiOperatore);

            CVPServiceDemat.datiApplicativo datiApplicativo = new CVPServiceDemat.datiApplicativo();
            this.main.GetDatiApplicazione(ref datiApplicativo);

            MessageInspector.xmlResponse = "";
            try
            {
                // The JSON carries only two properties, named exactly IUP and VersioneServizi
                // after the anonymous members; renaming a member renames the field the service
                // receives.
                var reqText = new { IUP = iup, VersioneServizi = main.VersioneServizi };

                // The first argument picks the remote operation, the serialized JSON is the
                // payload, and 60000 is the timeout in milliseconds, one minute.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_SetAnnullaPrescrizione", Utility.SerializeObjectToJson(reqText),
                    "", 60000);

                // A reply that deserializes to null makes the esito read below throw
                // NullReferenceException; it has no inner exception, so the catch logs it and
                // rethrows it unchanged.
                var response = Utility.DeserializeObjectFromJson<annullaPrescrizioneResponse>(dati_xml_result);

                // Only the exact string true counts as success; True, TRUE or null fall through to
                // the anomaly branch or the fixed failure message.
                if (response.esito == "true")
                {
                    return true;
                }
                else if (response.elencoAnomalie != null)
                {
                    // Each anomaly adds one line of criticality code, code and description
                    // separated by spaces; two anomalies give a two-line message, each line ending
                    // in CR LF.
                    string msg = string.Empty;

                    foreach (CVPServiceDemat.anomalia item in response.elencoAnomalie)
                    {
                        msg += string.Format("{0} {1} {2}\r\n", item.codCriticita, item.codice, item.descrizione);
                    }
                    // The thrown Exception has no inner exception, so the catch takes its last
                    // branch and the caller receives the anomaly text as the message.
                    throw new Exception(msg);
                }
                else
                    throw new Exception("Annullamento non riuscito");
            }
            catch (Exception ex)
            {
                // Logs the outer exception first; the branches below log again, so one failure can
                // appear twice in the log.
                logger.Error(this, ex);

                // A service fault arrives wrapped; it is unwrapped, its text stored as the
                // response to log, and rethrown through a CommunicationException cast, which holds
                // because FaultException derives from it and keeps its FaultException type.
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    // Any other wrapped error is unwrapped the same way, so callers see the inner
                    // exception type rather than the outer wrapper.
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                // Runs after success and failure alike; GetCurrentMethod().Name yields this
                // method's name for the log entry, and the text logged is whatever
                // MessageInspector holds when the call ends.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Annullamento prescrizione NSSN [S.I.S.] - Annulla una prescrizione dematerializzata.
        /// </summary>
        /// <param name="cfPaziente">Codice Fiscale Assistito.</param>
        /// <param name="nre">NRE della prescrizione.</param>
        public bool New_SetAnnullaPrescrizioneNSSN(string cfPaziente, string nre)
        {
            // Unlike the IUP variant, neither cfPaziente nor nre is checked; blank values go to
            // the service as they are.
            if (main == null)
                throw new ArgumentNullException("main");

            // The NSSN operator and application records are separate types from the
            // CVPServiceDemat ones, though main fills them through methods of the same names.
            CVPServiceDematNSSN.datiOperatore datiOperatore = new CVPServiceDematNSSN.datiOperatore();
            this.main.GetDatiOperatore(ref datiOperatore);

            CVPServiceDematNSSN.datiApplicativo datiApplicativo = new  CVPServiceDematNSSN.datiApplicativo();
            this.main.GetDatiApplicazione(ref datiApplicativo);

            // Only the response text is cleared here; the request text is not reset by this
            // method, and the finally block logs whatever it holds.
            MessageInspector.xmlResponse = "";
            try
            {
                // Unlike the IUP variant, this request carries the operator and application
                // records, the patient tax code and the NRE, with an empty string as the last body
                // argument.
                setAnnullaPrescrizioneNSSNRequest request = new setAnnullaPrescrizioneNSSNRequest(new setAnnullaPrescrizioneNSSNRequestBody(datiOperatore, datiApplicativo, cfPaziente, nre,""));

                var dati_xml_result = SistHelper.NotificaEvento("SIST_SetAnnullaPrescrizioneNSSN", Utility.SerializeObjectToJson(request),
                    "", 60000);

                setAnnullaPrescrizioneNSSNResponse response = Utility.DeserializeObjectFromJson<setAnnullaPrescrizioneNSSNResponse>(dati_xml_result);

                // Any result code other than 9999 counts as success, including null: a null code
                // compares unequal to 9999 and the method returns true.
                if (response.Body.@return.codEsitoAnnullamento != "9999")
                {
                    return true;
                }
                else if (response.Body.@return.elencoAnomaliaNSSN != null)
                {
                    string msg = string.Empty;

                    // Anomalies are joined as error type, result code and description, one CR
                    // LF-ended line each; code 9999 with a null anomaly list gives the fixed
                    // failure message instead.
                    foreach (anomaliaNSSN item in response.Body.@return.elencoAnomaliaNSSN)
                    {
                        msg += string.Format("{0} {1} {2}\r\n", item.tipoErrore, item.codEsito, item.descrizione);
                    }
                    throw new Exception(msg);
                }
                else
                    throw new Exception("Annullamento non riuscito");
            }
            catch (Exception ex)
            {
                // The outer exception is logged before unwrapping, so a wrapped failure is written
                // once as the wrapper and once as its inner exception.
                logger.Error(this, ex);

                // Same unwrapping as the IUP variant: faults go out through the
                // CommunicationException cast, other inner exceptions as themselves, and errors
                // raised here, such as the anomaly exception, unchanged.
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                // Both log entries are named New_SetAnnullaPrescrizioneNSSN by GetCurrentMethod,
                // which keeps them apart from the IUP variant's entries.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Restituisce l'elenco degli assistiti del medico alla data indicata.
        /// </summary>
        /// <param name="dataRif">data a cui riferire la ricerca.</param>
        public assistitoGetListaAssistitiMedico[] New_GetListaAssistitiMedico(string dataRif)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // Validation runs in order: blank, then format, then future date; the first failing
            // check decides which exception the caller gets.
            if (string.IsNullOrWhiteSpace(dataRif))
                throw new ArgumentNullException("dataRif");

            // The format check uses the dd/MM/yyyy pattern given here, while Convert.ToDateTime
            // below parses with the current culture, so both must agree on day and month order for
            // the comparison to test the intended date.
            if (!Utility.isDate(dataRif, "dd/MM/yyyy"))
                throw new ArgumentException("Formato data non valido.", "dataRif");

            // DateTime.Now includes the time of day, so today's date, which parses to midnight, is
            // never greater and passes, while tomorrow's date fails.
            if (Convert.ToDateTime(dataRif) > DateTime.Now)
                throw new ArgumentOutOfRangeException("dataRif", "La data di riferimento non può essere superiore ad oggi.");

            try
            {
                // The date goes as plain text, not JSON, with a 90000 ms (90 second) timeout,
                // longer than the one-minute calls.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetListaAssistitiMedico", dataRif, "", 90000);

                var response = Utility.DeserializeObjectFromJson<listaAssistitiMedicoResponse>(dati_xml_result);

                // A null reply returns null, and a reply without elencoAssistiti also yields null,
                // so callers must treat null as no list.
                if (response != null)
                    return response.elencoAssistiti;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // No logging and no inspector update happen in this catch; only the exception is
                // unwrapped.
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    throw ex.InnerException;
                }
                else
                    throw;
            }
            finally
            {
                // This method never resets MessageInspector, so the logged pair reflects whatever
                // text the inspector holds at the end, possibly from an earlier call.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Consente all'Operatore di ottenere l'elenco dei piani terapeutici.
        /// </summary>
        /// <param name="argomento">Valori ammessi ID= identificativo Piano Lista= elenco protocolli Indicare se i dati relativi al paziente si riferiscono alla APP Farmaceutica.</param>
        /// <param name="cfAssistito">Codice Fiscale Assistito.</param>
        /// <param name="cfMedico">Codice Fiscale Medico.</param>
        /// <param name="dataFine">Data fine Periodo (data di riferimento solo al fine della individuazione dello storico).</param>
        /// <param name="dataInizio">Data inizio Periodo (data di riferimento solo al fine della individuazione dello storico).</param>
        /// <param name="listaPiani">Indica il parametro da usare per la ricerca valori ammessi: P= Periodo,S=solo attivi, X= in scadenza 2 settimane, lascio vuoto = tutti.</param>
        public getElencoPianoTerapeuticoDemResponse New_GetElencoPianoTerapeutico(string argomento,
                                                                            string cfAssistito,
                                                                            string cfMedico,
                                                                            string codAsl,
                                                                            string codRegione,
                                                                            string codSpecializzazione,
                                                                            string codStruttura,
                                                                            string dataFine,
                                                                            string dataInizio,
                                                                            string listaPiani)
        {
            // Only main is checked; every argument is copied into the request without checks,
            // except that listaPiani must not be null.
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // The request mirrors the argument list field by field; codAsl maps to codASLAo.
                getElencoPianoTerapeuticoDemRequest request = new getElencoPianoTerapeuticoDemRequest();
                request.argomento = argomento;
                request.cfAssistito = cfAssistito;
                request.cfMedico = cfMedico;
                request.codASLAo = codAsl;
                request.codRegione = codRegione;
                request.codSpecializzazione = codSpecializzazione;
                request.codStruttura = codStruttura;
                // ToUpper makes the test case-insensitive, so p and P both select the period
                // search and only then are dataInizio and dataFine copied; with S, X or empty the
                // dates stay unset. A null listaPiani throws NullReferenceException here, which
                // the catch rethrows.
                if (listaPiani.ToUpper().Equals("P"))
                {
                    request.dataFinePeriodo = dataFine;
                    request.dataInizioPeriodo = dataInizio;
                }
                request.listaPiani = listaPiani;
                // pinCode is always sent as an empty string.
                request.pinCode = "";

                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetElencoPianoTerapeutico", Utility.SerializeObjectToJson(request),
                    "", 60000);

                var response = Utility.DeserializeObjectFromJson<getElencoPianoTerapeuticoDemResponse>(dati_xml_result);

                // Returns the whole deserialized reply, null included; the branch changes nothing.
                if (response != null)
                    return response;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // Unlike the annulment calls, a fault is rethrown as FaultException without a
                // cast, and the inspector response is filled only when empty, keeping any reply
                // text already captured.
                if (ex.InnerException is FaultException)
                {
                    FaultException exception = (FaultException)ex.InnerException;
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = exception.Message;
                    throw exception;
                }
                else
                {
                    // For other errors the outer message fills an empty response slot before the
                    // inner exception, if any, is rethrown; a NullReferenceException from
                    // listaPiani ends here and is rethrown unchanged.
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = ex.Message;
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
            }
            finally
            {
                // Both inspector strings are logged as found; this method never clears them first.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Consente all'Operatore di ottenere il piano terapeutico indicato.
        /// </summary>
        /// <param name="cfAssistito">Codice Fiscale Assistito.</param>
        /// <param name="cfMedico">Codice Fiscale Medico.</param>
        public pianoTerapeuticoDemResponse New_GetPianoTerapeutico(string cfAssistito,
                                                                            string cfMedico,
                                                                            string codAsl,
                                                                            string codRegione,
                                                                            string codSpecializzazione,
                                                                            string codStruttura,
                                                                            string protocollo)
        {
            // Only main is checked; protocollo selects the plan and is copied to numProtocollo
            // without validation.
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // The request wraps the plan fields in a pianoTerapeuticoVo member, so the JSON
                // sent has one nested object rather than flat fields.
                getPianoTerapeuticoDem2 request = new getPianoTerapeuticoDem2();
                request.pianoTerapeuticoVo = new pianoTerapeuticoDemRequest();
                request.pianoTerapeuticoVo.cfAssistito = cfAssistito;
                request.pianoTerapeuticoVo.cfMedico = cfMedico;
                request.pianoTerapeuticoVo.codASLAo = codAsl;
                request.pianoTerapeuticoVo.codRegione = codRegione;
                request.pianoTerapeuticoVo.codSpecializzazione = codSpecializzazione;
                request.pianoTerapeuticoVo.codStruttura = codStruttura;
                request.pianoTerapeuticoVo.numProtocollo = protocollo;
              
                // One-minute timeout; the reply is returned as deserialized, null included.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetPianoTerapeutico", Utility.SerializeObjectToJson(request),
                    "", 60000);

                var response = Utility.DeserializeObjectFromJson<pianoTerapeuticoDemResponse>(dati_xml_result);

                if (response != null)
                    return response;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // Same fault handling as the list call: the FaultException is rethrown as is, and
                // the inspector keeps any response text already present.
                if (ex.InnerException is FaultException)
                {
                    FaultException exception = (FaultException)ex.InnerException;
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = exception.Message;
                    throw exception;
                }
                else
                {
                    // A blank inspector response is filled with the outer message, so the debug
                    // log is not left empty when the failure left no response text.
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = ex.Message;
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Annulla il piano terapeutico indicato.
        /// </summary>
        /// <param name="cfAssistito">Codice Fiscale Assistito.</param>
        /// <param name="cfMedico">Codice Fiscale Medico.</param>
        public annullaPianoTerapeuticoDemResponse New_setAnnullaPianoTerapeutico(string cfAssistito,
                                                                            string cfMedico,
                                                                            string codAsl,
                                                                            string codRegione,
                                                                            string codSpecializzazione,
                                                                            string codStruttura,
                                                                            string protocollo)
        {
            // Same inputs as New_GetPianoTerapeutico; numProtocollo below names the plan to
            // cancel.
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // Wraps an annullaPianoTerapeuticoDemRequest in pianoTerapeuticoVo, the same
                // nesting the read call uses.
                setAnnullaPianoTerapeuticoDem2 request = new setAnnullaPianoTerapeuticoDem2();
                request.pianoTerapeuticoVo = new annullaPianoTerapeuticoDemRequest();
                request.pianoTerapeuticoVo.cfAssistito = cfAssistito;
                request.pianoTerapeuticoVo.cfMedico = cfMedico;
                request.pianoTerapeuticoVo.codASLAo = codAsl;
                request.pianoTerapeuticoVo.codRegione = codRegione;
                request.pianoTerapeuticoVo.codSpecializzazione = codSpecializzazione;
                request.pianoTerapeuticoVo.codStruttura = codStruttura;
                request.pianoTerapeuticoVo.numProtocollo = protocollo;
              
                var dati_xml_result = SistHelper.NotificaEvento("SIST_SetAnnullaPianoTerapeutico", Utility.SerializeObjectToJson(request),
                    "", 60000);

                // The reply type is the wrapper setAnnullaPianoTerapeuticoDemResponse2; its
                // @return member, not the wrapper, is what the caller gets, and a null reply
                // yields null.
                var response = Utility.DeserializeObjectFromJson<setAnnullaPianoTerapeuticoDemResponse2>(dati_xml_result);

                if (response != null)
                    return response.@return;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // No logging or inspector update in this catch; unwrapping alone decides what the
                // caller sees.
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Consente all'Operatore di ottenere l'elenco dei PAI domiciliari.
        /// </summary>
        /// <param name="codiceNazionale">Campo obbligatorio.</param>
        /// <param name="dataFineRiferimento">Campo obbligatorio.</param>
        public getElencoPAIDomiciliareResponseReturn GetElencoPAIDomiciliare(string codiceNazionale,
                                                                            string dataFineRiferimento,
                                                                            string dataInizioRiferimento,
                                                                            string distretto)
        {
            // Arguments go to the service unchecked, blank or null included; the service decides
            // what such values mean.
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // The criteria sit in a nested criteriRicerca object, and distretto stays a string
                // here, unlike GetElencoPAI, which converts it to Int16.
                getElencoPAIDomiciliareCriteriRicerca request = new getElencoPAIDomiciliareCriteriRicerca();
                request.criteriRicerca = new elencoPAIDomiciliareRequest();
                request.criteriRicerca.codiceNazionale = codiceNazionale;
                request.criteriRicerca.distretto = distretto;
                request.criteriRicerca.dataFineRiferimento = dataFineRiferimento;
                request.criteriRicerca.dataInizioRiferimento = dataInizioRiferimento;

                // 180000 ms, three minutes, the longest timeout in this class; the operation is
                // SIST_GetElencoPAI, not the patient variant GetElencoPAI uses.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetElencoPAI", Utility.SerializeObjectToJson(request),
                    "", 180000);

                var response = Utility.DeserializeObjectFromJson<getElencoPAIDomiciliareResponseReturn>(dati_xml_result);

                if (response != null)
                    return response;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // Faults go out through the CommunicationException cast, other wrapped errors as
                // their inner type; nothing is logged by this catch.
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }
        /// <summary>
        /// Consente all'Operatore di ottenere l'elenco dei PAI del paziente.
        /// </summary>
        /// <param name="codiceNazionale">Campo obbligatorio.</param>
        /// <param name="dataFineRiferimento">Campo obbligatorio.</param>
        /// <param name="codiceFiscalePaziente">Codice Fiscale del paziente.</param>
        /// <param name="codiceStruttura">Struttura di assegnazione.</param>
        public getElencoPAIResponseReturn GetElencoPAI(string codiceNazionale,
                                                                            string dataFineRiferimento,
                                                                            string dataInizioRiferimento,
                                                                            string distretto,
                                                                            string codiceFiscalePaziente,
                                                                            string codiceStruttura)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // Unlike GetElencoPAIDomiciliare, the criteria are flat fields on
                // elencoPAIRequest, with the patient tax code and structure added.
                elencoPAIRequest request = new elencoPAIRequest();
                request.codiceNazionale = codiceNazionale;
                // Convert.ToInt16 turns a null distretto into 0 but throws FormatException for an
                // empty or non-numeric string and OverflowException above 32767; these have no
                // inner exception, so the catch rethrows them unchanged.
                request.distretto = Convert.ToInt16(distretto);
                request.dataFineRiferimento = dataFineRiferimento;
                request.dataInizioRiferimento = dataInizioRiferimento;
                request.codiceFiscale = codiceFiscalePaziente;
                request.codiceStruttura = codiceStruttura;
                request.codiceNazionale = codiceNazionale;

                // Uses the SIST_GetElencoPAIPaziente operation with a one-minute timeout.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetElencoPAIPaziente", Utility.SerializeObjectToJson(request),
                    "", 60000);

                var response = Utility.DeserializeObjectFromJson<getElencoPAIResponseReturn>(dati_xml_result);

                if (response != null)
                    return response;
                else
                    return null;
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }
        /// <summary>
        /// Restituisce l'intervento del medico per il piano assistenziale domiciliare indicato.
        /// </summary>
        /// <param name="idPai">Identificativo del PAI.</param>
        public InterventoPAI GetPianoAssistenzialeDomiciliare(string idPai)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // Stays null unless some entry has category 1, in which case the method returns
                // that entry's data.
                InterventoPAI intervento = null;

                // The PAI identifier is sent as plain text, not JSON.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetPianoAssistenzialeDomiciliare", idPai, "", 60000);

                // Reads straight through the reply: a null reply or null @return throws
                // NullReferenceException, and a null intervention list makes the foreach throw the
                // same; both reach the catch below and are rethrown unchanged.
                var query = Utility.DeserializeObjectFromJson<getPianoAssistenzialeDomiciliareResponseReturn>(dati_xml_result).@return.elencoInterventoPAI;

                foreach (interventoPAIResponse response in query)
                {
                    // Errors inside one entry are swallowed so the remaining entries are still
                    // read.
                    try
                    {
                        // Category 1 matches CodiceCategoriaOperatore.Mmg_Pls. Each matching entry
                        // replaces the previous result, so for entries with categories 1, 3, 1 the
                        // last one is returned; a null category makes Equals throw and the entry
                        // is skipped.
                        if (response.codCategoriaOperatore.Equals("1"))
                        {
                            // The object is built before its activities are read, so if the
                            // activity list is null the swallowed error leaves an object with
                            // identifiers set but ElencoPrestazioni not assigned, and that object
                            // is still returned.
                            intervento = new InterventoPAI();
                            intervento.IdentificativoIntervento = response.idInterventoPAI;
                            intervento.CategoriaOperatore = response.codCategoriaOperatore;
                            intervento.NumeroAccessi = response.numAccessi;
                            intervento.TipoFrequenza = response.codTipoFrequenza;
                            intervento.TipoIntervento = response.codTipoIntervento;

                            List<int> ls = new List<int>();
                            foreach (attivitaAssistenzialeResponse item in response.elencoAttivitaAssistenziale)
                            {
                                try
                                {
                                    // Each identifier is parsed alone and a failure drops only
                                    // that one: values 12, x and 7 give the list 12, 7.
                                    ls.Add(int.Parse(item.idPrestazioneLEA));
                                }
                                catch (Exception) { }
                            }
                            intervento.ElencoPrestazioni = ls;
                        }
                    }
                    catch (Exception)
                    { }
                }

                // Equivalent to returning intervento; null means no category 1 entry was read.
                if (intervento != null)
                    return intervento;
                else
                    return null;
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }
        /// <summary>
        /// Returns 1 when GenericUtils.DayOfWeek reports 6 or 0, when the date is a holiday, or
        /// when the next day is one, and 0 otherwise; callers turn the int into the string flag 1
        /// or 0.
        /// </summary>
        private int IsHoliday_Or_Pre(DateTime date)
        {
            // The meaning of the values compared below comes from GenericUtils.DayOfWeek; only 6
            // and 0 count here.
            int dow = GenericUtils.DayOfWeek(date);

            if (dow == 6 || dow == 0)
                return 1;

            if (GenericUtils.IsHoliday(date))
                return 1;

            // A date whose following day is a holiday also returns 1, even when the date itself is
            // an ordinary weekday.
            if (GenericUtils.IsHoliday(date.AddDays(1)))
                return 1;

            return 0;
        }

        /// <summary>
        /// Consente di memorizzare un accesso relativo a un PAI di tipologia ADP.
        /// </summary>
        /// <param name="dataEffettuazione">Data dell'effettuazione dell'accesso.</param>
        /// <param name="note">Note dell'accesso.</param>
        /// <param name="identificativoInterventoPai">Identificativo univoco del PAI di riferimento.</param>
        /// <param name="elencoPrestazioni">Elenco prestazioni effettuate durante l'accesso.</param>
        /// <param name="orario">Ora di inizio dell'accesso (HH:mm).</param>
        public bool SetAccessoDomiciliare(DateTime dataEffettuazione, string note, string identificativoInterventoPai, int[] elencoPrestazioni, String orario)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // Only the date part is sent; in a .NET custom format the slash stands for the
                // current culture's date separator, so the text follows that culture.
                string oradataEffettuazione = dataEffettuazione.ToString("dd/MM/yyyy");
                // The date is rebuilt at midnight before the holiday check so the time of the
                // visit cannot affect it; the 1 or 0 result becomes the string flag.
                string isFestivo = (IsHoliday_Or_Pre(new DateTime(dataEffettuazione.Year, dataEffettuazione.Month, dataEffettuazione.Day)).ToString());
                // Casting Mmg_Pls gives 1, sent as the string 1; the caller cannot choose another
                // category here.
                string codiceCategoriaOperatore = ((int)CodiceCategoriaOperatore.Mmg_Pls).ToString();

                accessoDomiciliareRequest request = new accessoDomiciliareRequest();
                request.codiceCategoriaOperatore = codiceCategoriaOperatore;
                // The provider code comes from main, not from the caller.
                request.codiceErogatore = main.CodiceMedico;
                request.dataAccesso = oradataEffettuazione;
                request.identificativoIntervento = identificativoInterventoPai;
                request.flagFestivoPrefestivo = isFestivo;
                request.descrizioniNote = note;
                request.elencoPrestazioni = elencoPrestazioni;

                setAccessoDomiciliareResponseReturn response;

                // Time fields are added unless the regional resource SIST_EDOTTO_non_inviare_ora
                // equals exactly yes; a missing resource gives null, which differs from yes, so
                // times are sent, and Yes in another case does not suppress them.
                if (DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "SIST_EDOTTO_non_inviare_ora", "")?.ToString() != "yes")
                {
                    // numQta is set to 1 only in this branch; when times are suppressed the
                    // quantity is left unset too.
                    request.numQta = "1";
                    request.oraInizio = orario;

                    // ParseExact with HH:mm and the invariant culture needs two-digit hours and
                    // minutes; 9:05 or a null orario throws, the catch rethrows it, and nothing is
                    // sent.
                    DateTime ora = DateTime.ParseExact(orario, "HH:mm", System.Globalization.CultureInfo.InvariantCulture);
                    // The end time is the start plus 30 minutes: 09:45 gives 10:15, and 23:45
                    // gives 00:15 because only hours and minutes are formatted.
                    DateTime oraConAggiunta = ora.AddMinutes(30);
                    string oraFine = oraConAggiunta.ToString("HH:mm");

                    request.oraFine = oraFine;
                }

                // One-minute timeout; the request is sent as JSON with or without the time fields.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_SetAccessoDomiciliare", Utility.SerializeObjectToJson(request), "", 60000);
                response = Utility.DeserializeObjectFromJson<setAccessoDomiciliareResponseReturn>(dati_xml_result);

                // The service's boolean result is returned; a null reply yields false rather than
                // an exception.
                if (response != null)
                    return response.@return;
                else
                    return false;
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Registra una prestazione aggiuntiva del medico di base.
        /// </summary>
        /// <param name="codicePrestazione">Codice della prestazione.</param>
        /// <param name="quantitaPrestazioni">Quantità delle prestazioni.</param>
        /// <param name="dataErogazione">Data di erogazione.</param>
        /// <param name="cfAssistito">Codice Fiscale dell'Assistito.</param>
        public bool SetInsertPrestazioneAggiuntivaMedicoBase(string codicePrestazione,
                                                             string quantitaPrestazioni,
                                                             string dataErogazione,
                                                             string cfAssistito)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {

                // Quantity and date go as strings exactly as passed; codRegionale is taken from
                // main.CodiceMedico, not from the caller.
                insertPrestazioneAggiuntivaRequest request = new insertPrestazioneAggiuntivaRequest();
                request.codPrestazione = codicePrestazione;
                request.QtaPrestazioni = quantitaPrestazioni;
                request.DateErogazionePrestazione = dataErogazione;
                request.codRegionale = main.CodiceMedico;
                request.codiceFiscaleAssistito = cfAssistito;

                var dati_xml_result = SistHelper.NotificaEvento("SIST_SetInsertPrestazioneAggiuntivaMedicoBase", Utility.SerializeObjectToJson(request),
                    "", 60000);

                var response = Utility.DeserializeObjectFromJson<setInsertPrestazioneAggiuntivaMedicoBaseResponseReturn>(dati_xml_result);

                // A null reply returns false, while a reply with a null @return throws
                // NullReferenceException, which the catch rethrows unchanged.
                if (response != null)
                    return response.@return.esitoInserimento;
                else
                    return false;
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Inserisce o aggiorna un piano terapeutico.
        /// </summary>
        /// <param name="argomento">Valori ammessi ID= identificativo Piano Lista= elenco protocolli Indicare se i dati relativi al paziente si riferiscono alla APP Farmaceutica.</param>
        /// <param name="cfAssistito">Codice Fiscale Assistito.</param>
        /// <param name="cfMedico">Codice Fiscale Medico.</param>
        public updatePianoTerapeuticoDemResponse New_setPianoTerapeutico(string argomento,
                                                                            string cfAssistito,
                                                                            string cfMedico,
                                                                            string codAsl,
                                                                            string codRegione,
                                                                            string codSpecializzazione,
                                                                            string codStruttura,
                                                                            string protocollo,
                                                                            byte[] documento,
                                                                            string nomeFile)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // The plan fields are nested under pianoTerapeuticoVo like the other plan calls,
                // and the document bytes and file name travel in the same JSON body.
                setPianoTerapeuticoDem2 request = new setPianoTerapeuticoDem2();
              
                request.pianoTerapeuticoVo = new updatePianoTerapeuticoDemRequest();
                request.pianoTerapeuticoVo.cfMedico = cfMedico;
                request.pianoTerapeuticoVo.codASLAo = codAsl;
                request.pianoTerapeuticoVo.codRegione = codRegione;
                request.pianoTerapeuticoVo.codSpecializzazione = codSpecializzazione;
                request.pianoTerapeuticoVo.codStruttura = codStruttura;
                request.pianoTerapeuticoVo.numProtocollo = protocollo;
                request.pianoTerapeuticoVo.argomento = argomento;
                request.pianoTerapeuticoVo.documento = documento;
                // The operation type set next uses IsNullOrEmpty, so an empty protocollo counts as
                // no protocol and selects 1 just as null does, while any other value, even spaces,
                // selects 2.
                request.pianoTerapeuticoVo.nomeFileAllegato = nomeFile;
                
                //se protocollo è nullo inserisco un nuovo piano, quindi la tipoOperazioneStringa='1',
                //altrimenti modifico un piano esistente
                request.pianoTerapeuticoVo.tipoOperazione = string.IsNullOrEmpty(protocollo) ? "1" : "2";

                // One-minute timeout, even though the body carries the whole attached document.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_SetPianoTerapeutico", Utility.SerializeObjectToJson(request),
                    "", 60000);

                // The wrapper setPianoTerapeuticoDemResponse2 is unpacked and its @return
                // returned; a null reply yields null.
                var response = Utility.DeserializeObjectFromJson<setPianoTerapeuticoDemResponse2>(dati_xml_result);

                if (response != null)
                    return response.@return;
                else
                    return null;
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Consente all'Operatore di ottenere la lista degli assistiti esentati.
        /// </summary>
        public List<assistitoEsente> New_GetListaEsenti()
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // The physician code from main is the only input, sent as plain text.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetListaEsenti", main.CodiceMedico, "", 60000);

                var response = Utility.DeserializeObjectFromJson<listaEsentiResponse>(dati_xml_result);

                // ToList copies the array into a new list; a reply whose elencoAssistiti is null
                // makes ToList throw ArgumentNullException, which the catch rethrows unchanged.
                if (response != null)
                    return response.elencoAssistiti.ToList();
                else
                    return null;
            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Servizio di ricerca degli assistibili.
        /// </summary>
        /// <param name="codiceFiscale">Codice Fiscale deve essere valorizzato, codSanitario opzionale</param>
        /// <param name="codSanitario">CodSanitario dalla Tessera SanitariaR regionale, se presente</param>
        /// <param name="nome">Nome</param>
        /// <param name="cognome">Cognome</param>
        /// <param name="dataNascita">Data di nascita</param>
        /// <returns>Restituisce la lista dei risultati della ricerca in funzione dei parametri di ingresso.</returns>
        public assistibileGetAssistibili[] GetAssistibili(string codiceFiscale, string codSanitario, string nome, string cognome, string dataNascita)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // A null codiceFiscale throws NullReferenceException here; otherwise surrounding
                // spaces are removed and letters upper-cased, so " abc " becomes ABC.
                codiceFiscale = codiceFiscale.Trim().ToUpper();

                // The payload is pipe-separated text in the fixed order tax code, name, surname,
                // birth date; null parts become empty, so ABC with name N, null surname and birth
                // date D gives ABC|N||D.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetAssistibili", (codiceFiscale + "|"
                    + nome + "|"
                    + cognome + "|"
                    + dataNascita), "", 60000);

                var response = Utility.DeserializeObjectFromJson<assistibiliResponse>(dati_xml_result);

                // Returns the elenco array, null when the reply or its list is null.
                if (response != null)
                    return response.elenco;
                else
                    return null;

            }
            catch (Exception ex)
            {
                // Faults are logged with the single-argument Error overload and rethrown as
                // FaultException; the inspector is not touched here.
                if (ex.InnerException is FaultException)
                {
                    FaultException exception = (FaultException)ex.InnerException;
                    logger.Error(exception);
                    throw exception;
                }
                else
                {
                    logger.Error(ex);
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Restituisce la lista delle Scelte e Revoche effettuate sul database centrale verso un ASL di Lavoro.
        /// </summary>
        public sceltaRevoca[] GetListaScelteRevoche(string dataInizioPeriodo, string dataFinePeriodo)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // Both period ends must be non-blank and pass the dd/MM/yyyy check; their order is not
            // compared, so a start after the end still reaches the service.
            if (string.IsNullOrWhiteSpace(dataInizioPeriodo))
                throw new ArgumentNullException("dataInizioPeriodo");

            if (string.IsNullOrWhiteSpace(dataFinePeriodo))
                throw new ArgumentNullException("dataFinePeriodo");

            if (!Utility.isDate(dataInizioPeriodo, "dd/MM/yyyy"))
                throw new ArgumentException("Formato data non valido.", "dataInizioPeriodo");

            if (!Utility.isDate(dataFinePeriodo, "dd/MM/yyyy"))
                throw new ArgumentException("Formato data non valido.", "dataFinePeriodo");

            try
            {
                AAGCServiceNew.datiOperatore datiOperatore = new AAGCServiceNew.datiOperatore();
                this.main.GetDatiOperatore(ref datiOperatore);

                AAGCServiceNew.datiApplicativo datiApplicativo = new AAGCServiceNew.datiApplicativo();
                this.main.GetDatiApplicazione(ref datiApplicativo);

                // Sends the start text, a pipe and the end text as plain text, not JSON.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetListaScelteRevoche", (dataInizioPeriodo + "|"
                    + dataFinePeriodo), "", 60000);

                var response = Utility.DeserializeObjectFromJson<listaScelteRevocheResponse>(dati_xml_result);

                if (response != null)
                {
                    // An empty list throws an Exception with a fixed message, which the catch
                    // rethrows unchanged; a null list gives a null Length, which does not equal 0,
                    // so the null array is returned instead.
                    if (response.elencoScelteRevoche?.Length == 0)
                        throw new Exception("Nessuna scelta e revoche.");
                    else
                        return response.elencoScelteRevoche;
                }
                else
                    return null;

            }
            catch (Exception ex)
            {
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Consente di ottenere i dati anagrafici del paziente direttamente dall'anagrafe regionale, ricercando per codice fiscale alla data indicata.
        /// </summary>
        public assistibileGetAssistibileInAnagrafe New_GetAssistibileInAnagrafe(string dataRif, string codiceAssistito)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            if (string.IsNullOrWhiteSpace(dataRif))
                throw new ArgumentNullException("dataRiferimento");

            if (string.IsNullOrWhiteSpace(codiceAssistito))
                throw new ArgumentNullException("codiceAssistito");

            if (!Utility.isDate(dataRif, "dd/MM/yyyy"))
                throw new ArgumentException("Formato data non valido.", "dataRif");

            // Logged before the try, so this line appears even when the later steps fail.
            logger.Info("AAGCServiceReference.getAssistibileInAnagrafe BEGIN");
            try
            {
                AAGCServiceNew.datiOperatore datiOperatore = new AAGCServiceNew.datiOperatore();
                this.main.GetDatiOperatore(ref datiOperatore);

                AAGCServiceNew.datiApplicativo datiApplicativo = new AAGCServiceNew.datiApplicativo();
                this.main.GetDatiApplicazione(ref datiApplicativo);

                // Trimmed and upper-cased before sending, as GetAssistibili does with its tax
                // code.
                codiceAssistito = codiceAssistito.Trim().ToUpper();

                // JSON fields are codiceFiscale and dataDeiEffetti; the date stays in the text
                // form checked above.
                var reqText = new { codiceFiscale = codiceAssistito, dataDeiEffetti = dataRif };

                // 90000 ms, the same longer timeout as the patient-list call.
                var jsonResponse = SistHelper.NotificaEvento("SIST_GetAssistibileInAnagrafe", Utility.SerializeObjectToJson(reqText), "", 90000);
                var dati_xml_result = Utility.DeserializeObjectFromJson<assistibileGetAssistibileInAnagrafe>(jsonResponse);

                if (dati_xml_result != null)
                    return dati_xml_result;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // Every branch of this catch overwrites the inspector response with the error
                // text, unlike the plan calls, which keep existing text.
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    FaultException exception = (FaultException)ex.InnerException;
                    logger.Error(exception);
                    throw exception;
                }
                else
                {
                    logger.Error(this, ex);
                    if (ex.InnerException != null)
                    {
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                        throw ex.InnerException;
                    }
                    else
                    {
                        MessageInspector.xmlResponse = ex.Message;
                        throw;
                    }
                }
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// VERIFICA SE LA PRESCRIZIONE E' DEMATERIALIZZABILE
        /// [SH] Controllo prescrizione. Invia la prescrizione e ricevi le criticità.
        /// </summary>
        public void New_ChkPrescrizioneDemat
              (out bool isDemat,
              out string codAutenticazione,
              out string codIUP,
              out string anomalie,
              out string nomeMedico,
              out string cognomeMedico,
              out string regionalInformation,
              out string comunicationForMemo,
              CVPServiceDemat.assistitoPrescrizione assistito,
              enTipologiaPrescrizione tipologia,
              string dataPrescrizione,
              string codMedicoPrescrittore,
              bool PrescrizioneCiclica = false,
              string codEsenzione = "NES00",
              List<CVPServiceDemat.prestazionePrescritta> prestazioni = null,
              string identificativoRicetta = null,
              string iup = null,
              string codiceMedicoSostituito = null,
              string annotazione = null,
              string codBranca = null,
              string relazioneRicovero = null,
              string richiestaRicovero = null,
              string tipoRic = null,
              string oscuramento = "",
              string classePriorita = "",
              string tipoVisita = "A",
              string codDiagnosi = "",
              string descrDiagnosi = "",
              string indicazionePrescr = "",
              string dispReg = "",
              string testata1 = "")
        {
            // All outputs are assigned before any check can throw; out parameters write straight
            // into the caller's variables, so a caller that catches the exception still sees these
            // defaults or the SERVER_ERROR marks set in the catch.
            isDemat = false;
            codAutenticazione = string.Empty;
            codIUP = string.Empty;
            anomalie = string.Empty;
            nomeMedico = string.Empty;
            cognomeMedico = string.Empty;
            regionalInformation = string.Empty;
            comunicationForMemo = string.Empty;

            if (main == null)
                throw new ArgumentNullException("main");

            if (string.IsNullOrWhiteSpace(dataPrescrizione))
                throw new ArgumentNullException("dataPrescrizione");

            // Here isDate gets no explicit pattern, unlike the list calls that pass dd/MM/yyyy.
            if (!Utility.isDate(dataPrescrizione))
                throw new ArgumentException("Formato data non valido.", "dataPrescrizione");

            if (string.IsNullOrWhiteSpace(codMedicoPrescrittore))
                throw new ArgumentNullException("codMedicoPrescrittore");

            // Only Ricovero may omit prestazioni; any other tipologia with a null list throws
            // before anything is sent.
            if (tipologia != enTipologiaPrescrizione.Ricovero && prestazioni == null)
                throw new ArgumentNullException("prestazioni", "Elenco prestazioni obbligatorio per la tipologia selezionata.");

            // These settings are AppDomain-wide: every later HTTPS connection accepts a server
            // certificate only when there are no SSL policy errors, and SecurityProtocol is
            // replaced by TLS 1.2 alone rather than extended.
            ServicePointManager.ServerCertificateValidationCallback = (a, c, e, r) => { return r == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            CVPServiceDemat.datiOperatore datiOperatore = new CVPServiceDemat.datiOperatore();
            this.main.GetDatiOperatore(ref datiOperatore);

            CVPServiceDemat.datiApplicativo datiApplicativo = new CVPServiceDemat.datiApplicativo();
            this.main.GetDatiApplicazione(ref datiApplicativo);

            try
            {
                // Arguments are positional and must keep the constructor's order. The enum becomes
                // its numeric value as text, PrescrizioneCiclica becomes 1 or 0, and a null
                // prestazioni list stays null through the conditional ToArray.
                CVPServiceDemat.chkPrescrizioneRequest request = new CVPServiceDemat.chkPrescrizioneRequest(datiOperatore,
                                                                            datiApplicativo,
                                                                            assistito,
                                                                            Convert.ToInt32(tipologia).ToString(),
                                                                            dataPrescrizione,
                                                                            identificativoRicetta,
                                                                            iup,
                                                                            codiceMedicoSostituito,
                                                                            codMedicoPrescrittore,
                                                                            codEsenzione,
                                                                            annotazione,
                                                                            prestazioni?.ToArray(),
                                                                            Convert.ToInt32(PrescrizioneCiclica).ToString(),
                                                                            codBranca,
                                                                            relazioneRicovero,
                                                                            richiestaRicovero,
                                                                            main.VersioneServizi,
                                                                            tipoRic, oscuramento, "",
                                                                            tipoVisita, dispReg, indicazionePrescr, classePriorita, codDiagnosi, descrDiagnosi, testata1);

                // The debug lines around the call bracket the remote time in the log.
                logger.Debug("PRE chiamata servizio chkPrescrizione");

                // 30000 ms, thirty seconds, half the usual minute.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_ChkPrescrizioneDemat", Utility.SerializeObjectToJson(request),
                    "", 30000);

                logger.Debug("POST chiamata servizio chkPrescrizione");

                var response = Utility.DeserializeObjectFromJson<CVPServiceDemat.chkPrescrizioneResponse>(dati_xml_result);
                // A null reply or null @return skips all reading and returns normally, leaving
                // every output at the defaults set above: isDemat false and anomalie empty.
                if (response?.@return != null)
                {
                    codAutenticazione = response.@return.codAutenticazione;
                    codIUP = response.@return.IUP;
                    // The prescription counts as dematerialised exactly when an authentication
                    // code of one or more characters came back; codIUP is copied whether or not
                    // that holds.
                    isDemat = codAutenticazione != null && codAutenticazione.Length > 0;

                    if (response.@return.elencoComunicazioni != null)
                    {
                        // Every message in the list is read, including the last one.
                        for (int i = 0; i < response.@return.elencoComunicazioni.ToList().Count; i++)
                        {
                            CVPServiceDemat.comunicazione comunic = response.@return.elencoComunicazioni[i];
                            // The code picks which output a message fills; a later message with
                            // the same code overwrites an earlier one, and 0100 and unknown codes
                            // are read but ignored.
                            switch (comunic.codice)
                            {
                                case "0100":
                                    break;

                                case "0199":
                                    // Replace removes the label wherever it appears, so
                                    // COGNOME_MEDICO=X yields X; a null messaggio throws
                                    // NullReferenceException, which the catch rethrows.
                                    cognomeMedico = comunic.messaggio.Replace("COGNOME_MEDICO=", string.Empty);
                                    break;

                                case "0198":
                                    nomeMedico = comunic.messaggio.Replace("NOME_MEDICO=", string.Empty);
                                    break;

                                case "0197":
                                    // The regional and memo messages are copied verbatim, without
                                    // any label removal.
                                    regionalInformation = comunic.messaggio;
                                    break;

                                case "0196":
                                    comunicationForMemo = comunic.messaggio;
                                    break;

                                default:
                                    break;
                            }
                        }
                    }

                    if (response.@return.elencoAnomalie != null)
                    {
                        foreach (CVPServiceDemat.anomalia item in response.@return.elencoAnomalie)
                        {
                            // Anomalies accumulate onto the empty default, one CR LF-ended line
                            // each, in the same layout as the annulment calls.
                            anomalie += string.Format("{0} {1} {2}\r\n", item.codCriticita, item.codice, item.descrizione);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Network trouble is recognised by exception type, by an inner WebException, or by
                // the text System.Net.WebException in either message, which also catches wrappers
                // of other types.
                if (ex is WebException
                    || ex is TimeoutException
                    || (ex.InnerException != null && ex.InnerException is WebException)
                    || (ex.Message.Contains("System.Net.WebException") || (ex.InnerException != null && ex.InnerException.Message.Contains("System.Net.WebException"))))
                {
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = ex.Message;
                    // The outputs are marked before rethrowing, so a caller that catches can read
                    // anomalie as SERVER_ERROR; the same exception object is rethrown, not
                    // unwrapped.
                    codAutenticazione = "";
                    isDemat = false;
                    anomalie = "SERVER_ERROR";
                    logger.Warn(this, ex);
                    throw ex;
                }
                // Reached only for non-network failures, which are logged as errors rather than
                // warnings.
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    FaultException exception = (FaultException)ex.InnerException;
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = exception.Message;
                    // IL 160707 HA AGGIUNTO LA CLASSE ANOMALIA E SPEGNE LA DEMATERIALIZAZIONE => 160722 i codici indicati sono da ignorare
                    string listaIgnorata = "E000256,E000257,E000258,E000319,E000320,E000321";

                    // The check is a substring search in the comma-joined list. A listed code such
                    // as E000257, or a fault without a code name, marks the result SERVER_ERROR;
                    // any other code name becomes anomalie as the name, a space and the fault
                    // message. Either way the fault is rethrown.
                    if (exception.Code != null && !string.IsNullOrEmpty(exception.Code.Name) && !listaIgnorata.Contains(exception.Code.Name))
                    {
                        anomalie = exception.Code.Name + " " + exception.Message;
                    }
                    else
                    {
                        codAutenticazione = "";
                        isDemat = false;
                        anomalie = "SERVER_ERROR";
                    }
                    throw exception;
                }
                else
                {
                    // Other failures fill an empty inspector response with the outer message, then
                    // rethrow the inner exception if there is one; outputs already written, such
                    // as a partly read reply, stay in the caller's variables.
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = ex.Message;
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
            }
            finally
            {
                // Runs for the network, fault and success paths alike, since each leaves through
                // this block.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// VERIFICA SE LA PRESCRIZIONE E' DEMATERIALIZZABILE
        /// </summary>
        public void ChkPrescrizioneDematNSSN
              (out bool isDemat,
              out string nrbe,
              out string pinNrbe,
              out string protocolloTransazione,
              out string anomalie,
              out string nomeMedico,
              out string cognomeMedico,
              out string regionalInformation,
              out string comunicationForMemo,
              out string dateTimeOfTransaction,
              out byte[] printStream,
              CVPServiceDematNSSN.assistitoPrescrizione assistito,
              enTipologiaPrescrizione tipologia,
              string dataPrescrizione,
              string codMedicoPrescrittore,
              CVPServiceDematNSSN.prestazioniPrescritteNSSN prestazioni = null,
              string codDiagnosi = "",
              string descrDiagnosi = "",
              string testata1 = "",
              string numIscrizAlbo=null,
              string indirMedico=null,
              string telefMedico=null,
              string specialClinica=null,
              string testata2=null)
        {

            // Same pattern as New_ChkPrescrizioneDemat: every output, printStream included, is set
            // first so the caller's variables hold defined values on every exit.
            isDemat = false;
            nrbe = string.Empty;
            pinNrbe = string.Empty;
            protocolloTransazione = string.Empty;
            anomalie = string.Empty;
            nomeMedico = string.Empty;
            cognomeMedico = string.Empty;
            regionalInformation = string.Empty;
            comunicationForMemo = string.Empty;
            dateTimeOfTransaction = string.Empty;
            printStream = null;

            if (main == null)
                throw new ArgumentNullException("main");

            if (string.IsNullOrWhiteSpace(dataPrescrizione))
                throw new ArgumentNullException("dataPrescrizione");

            if (!Utility.isDate(dataPrescrizione))
                throw new ArgumentException("Formato data non valido.", "dataPrescrizione");

            if (string.IsNullOrWhiteSpace(codMedicoPrescrittore))
                throw new ArgumentNullException("codMedicoPrescrittore");

            // Same rule as the other check: only Ricovero may omit prestazioni.
            if (tipologia != enTipologiaPrescrizione.Ricovero && prestazioni == null)
                throw new ArgumentNullException("prestazioni", "Elenco prestazioni obbligatorio per la tipologia selezionata.");

            // Unlike New_ChkPrescrizioneDemat, this method sets no ServicePointManager values and
            // works with whatever an earlier call left in the AppDomain.
            CVPServiceDematNSSN.datiOperatore datiOperatore = new CVPServiceDematNSSN.datiOperatore();
            this.main.GetDatiOperatore(ref datiOperatore);

            CVPServiceDematNSSN.datiApplicativo datiApplicativo = new CVPServiceDematNSSN.datiApplicativo();
            this.main.GetDatiApplicazione(ref datiApplicativo);

            try
            {
                // The body takes the physician's register number, address, phone, clinic and both
                // headers next to the operator data; tipologia is reduced to F for Farmaceutica
                // and an empty string for every other value.
                chkPrescrizioneNSSNRequest request = new chkPrescrizioneNSSNRequest(new chkPrescrizioneNSSNRequestBody(datiOperatore,
                                                             numIscrizAlbo, indirMedico, telefMedico, specialClinica,testata1, testata2,
                                                             datiApplicativo,
                                                             assistito,
                                                             tipologia.Equals(enTipologiaPrescrizione.Farmaceutica)?"F":"",
                                                             dataPrescrizione,
                                                             codMedicoPrescrittore,
                                                             prestazioni, codDiagnosi, descrDiagnosi));

                logger.Debug("PRE chiamata servizio chkPrescrizione");

                // Thirty-second timeout, as in the non-NSSN check.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_ChkPrescrizioneDematNSSN", Utility.SerializeObjectToJson(request),
                    "", 30000);

                logger.Debug("POST chiamata servizio chkPrescrizione");

                var response = Utility.DeserializeObjectFromJson<chkPrescrizioneNSSNResponse>(dati_xml_result);
                // A null reply throws NullReferenceException on Body, which reaches the generic
                // catch branch; a null @return just leaves the defaults and returns normally.
                if (response.Body.@return != null)
                {
                    // Any result code containing 99, such as 0099 or 9900, marks SERVER_ERROR, and
                    // a null code throws. The messages and anomalies below are still read on that
                    // path, so anomalie can read SERVER_ERROR directly followed by anomaly lines.
                    if (response.Body.@return.codEsitoInserimento.Contains("99"))
                    {
                        nrbe = "";
                        isDemat = false;
                        anomalie = "SERVER_ERROR";
                    }
                    else
                    {
                        nrbe = response.Body.@return.nrbe;
                        pinNrbe = response.Body.@return.pinNrbe;
                        protocolloTransazione = response.Body.@return.protocolloTransazione;
                        // pdfPromemoria is handed back as printStream only on this path; on the 99
                        // path printStream stays null.
                        printStream = response.Body.@return.pdfPromemoria;
                        // isDemat follows nrbe the way the other check follows codAutenticazione:
                        // true for a code of one or more characters.
                        isDemat = nrbe != null && nrbe.Length > 0;
                    }

                    if (response.Body.@return.elencoComunicazioneNSSN != null)
                    {
                        // Every message is read, as in New_ChkPrescrizioneDemat.
                        for (int i = 0; i < response.Body.@return.elencoComunicazioneNSSN.Count; i++)
                        {
                            var comunic = response.Body.@return.elencoComunicazioneNSSN[i];
                            // Same code-to-output mapping as New_ChkPrescrizioneDemat; later
                            // duplicates overwrite earlier ones.
                            switch (comunic.codice)
                            {
                                case "0100":
                                    break;

                                case "0199":
                                    cognomeMedico = comunic.messaggio.Replace("COGNOME_MEDICO=", string.Empty);
                                    break;

                                case "0198":
                                    nomeMedico = comunic.messaggio.Replace("NOME_MEDICO=", string.Empty);
                                    break;

                                case "0197":
                                    regionalInformation = comunic.messaggio;
                                    break;

                                case "0196":
                                    comunicationForMemo = comunic.messaggio;
                                    break;

                                default:
                                    break;
                            }
                        }
                    }

                    if (response.Body.@return.elencoAnomaliaNSSN != null)
                    {
                        foreach (anomaliaNSSN item in response.Body.@return.elencoAnomaliaNSSN)
                        {
                            // Layout is error type, result code and description, one CR LF line
                            // each, appended to whatever anomalie already holds.
                            anomalie += string.Format("{0} {1} {2}\r\n", item.tipoErrore, item.codEsito, item.descrizione);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This test checks types only, not the message text that New_ChkPrescrizioneDemat
                // also searches, so a wrapper of another type whose message names WebException
                // takes the generic path.
                if (ex is WebException
                    || ex is TimeoutException
                    || (ex.InnerException != null && ex.InnerException is WebException))
                {
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = ex.Message;
                    nrbe = "";
                    isDemat = false;
                    anomalie = "SERVER_ERROR";
                    logger.Warn(this, ex);
                    throw ex;
                }
                // Non-network failures are logged as errors; the network path above logs only a
                // warning.
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    FaultException exception = (FaultException)ex.InnerException;
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = exception.Message;
                    // IL 160707 HA AGGIUNTO LA CLASSE ANOMALIA E SPEGNE LA DEMATERIALIZAZIONE => 160722 i codici indicati sono da ignorare
                    string listaIgnorata = "E000256,E000257,E000258,E000319,E000320,E000321";
                    // Same listed-code rule as the non-NSSN check, with nrbe cleared in place of
                    // the authentication code.
                    if (exception.Code != null && !string.IsNullOrEmpty(exception.Code.Name) && !listaIgnorata.Contains(exception.Code.Name))
                    {
                        anomalie = exception.Code.Name + " " + exception.Message;
                    }
                    else
                    {
                        nrbe = "";
                        isDemat = false;
                        anomalie = "SERVER_ERROR";
                    }
                    throw exception;
                }
                else
                {
                    // This method has no finally block, so neither the request nor the response
                    // text is written to the debug log, on success or on failure.
                    if (string.IsNullOrEmpty(MessageInspector.xmlResponse))
                        MessageInspector.xmlResponse = ex.Message;
                    if (ex.InnerException != null)
                        throw ex.InnerException;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// VERIFICA SE LA PRESCRIZIONE E' DEMATERIALIZZABILE
        /// [SH] Controllo prescrizione. Invia la prescrizione e ricevi lo IUP prescrizione OPPURE lo slot di erogazione.
        /// </summary>
        /// <param name="codMedicoPrescrittore">Codice MELSARIX del Medico di Base (stesso del MMG di scelta)</param>
        /// <param name="dataPrescrizione">Data della prescrizione.</param>
        public string ChkPrescrizione
              (CVPServiceDemat.assistitoPrescrizione assistito,
              enTipologiaPrescrizione tipologia,
              string dataPrescrizione,
              string codMedicoPrescrittore,
              bool PrescrizioneCiclica = false,
              string codEsenzione = "NES00",
              CVPServiceDemat.prestazionePrescritta[] prestazioni = null,
              string identificativoRicetta = null,
              string iup = null,
              string codiceMedicoSostituito = null,
              string annotazione = null,
              string codBranca = null,
              string relazioneRicovero = null,
              string richiestaRicovero = null)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            if (string.IsNullOrWhiteSpace(dataPrescrizione))
                throw new ArgumentNullException("dataPrescrizione");

            if (!Utility.isDate(dataPrescrizione))
                throw new ArgumentException("Formato data non valido.", "dataPrescrizione");

            // A null assistito throws NullReferenceException here, before the try, so it escapes
            // without the fallback below.
            if (string.IsNullOrWhiteSpace(assistito.codIdentificativoAssistito))
                throw new ArgumentNullException("assistito.codiceIdentificativoAssistito");

            // codEsenzione defaults to NES00 and may not be blank.
            if (string.IsNullOrWhiteSpace(codEsenzione))
                throw new ArgumentNullException("codEsenzione");

            if (string.IsNullOrWhiteSpace(codMedicoPrescrittore))
                throw new ArgumentNullException("codMedicoPrescrittore");

            if (tipologia != enTipologiaPrescrizione.Ricovero && prestazioni == null)
                throw new ArgumentNullException("prestazioni", "Elenco prestazioni obbligatorio per la tipologia selezionata.");

            CVPServiceDemat.datiOperatore datiOperatore = new CVPServiceDemat.datiOperatore();
            this.main.GetDatiOperatore(ref datiOperatore);

            CVPServiceDemat.datiApplicativo datiApplicativo = new CVPServiceDemat.datiApplicativo();
            this.main.GetDatiApplicazione(ref datiApplicativo);

            try
            {
                // The trailing eleven positional arguments are all empty strings, so service
                // version, visit type, priority, diagnosis and header go blank where
                // New_ChkPrescrizioneDemat passes real values.
                CVPServiceDemat.chkPrescrizioneRequest request = new CVPServiceDemat.chkPrescrizioneRequest(datiOperatore,
                                                             datiApplicativo,
                                                             assistito,
                                                             Convert.ToInt32(tipologia).ToString(),
                                                             dataPrescrizione,
                                                             identificativoRicetta,
                                                             iup,
                                                             codiceMedicoSostituito,
                                                             codMedicoPrescrittore,
                                                             codEsenzione,
                                                             annotazione,
                                                             prestazioni,
                                                             Convert.ToInt32(PrescrizioneCiclica).ToString(),
                                                             codBranca,
                                                             relazioneRicovero,
                                                             richiestaRicovero,
                                                             "", "", "", "", "", "", "", "", "","",
                                                             "");

                logger.Debug("PRE chiamata servizio chkPrescrizione");

                // 10000 ms, ten seconds, the shortest timeout in the class.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_ChkPrescrizione", Utility.SerializeObjectToJson(request),
                    "", 10000);

                logger.Debug("POST chiamata servizio chkPrescrizione");

                var response = Utility.DeserializeObjectFromJson<CVPServiceDemat.chkPrescrizioneResponse>(dati_xml_result);
                // A non-empty IUP is returned at once; a null IUP throws NullReferenceException,
                // which has no inner exception and is rethrown.
                if (response.@return.IUP.Length > 0)
                    return response.@return.IUP;
                else
                {
                    // msg starts as null and each anomaly appends code, description and
                    // criticality in parentheses; appending to null yields the text alone, and a
                    // null anomaly list makes the foreach throw.
                    string msg = null;
                    foreach (CVPServiceDemat.anomalia item in response.@return.elencoAnomalie)
                    {
                        msg += string.Format("{0} {1} ({2}). \r\n", item.codice, item.descrizione, item.codCriticita);
                    }
                    throw new Exception(msg);
                }
            }
            catch (Exception ex)
            {
                // On network errors the caller gets an IUP from IUP.GeneraIUP for the prescribing
                // physician instead of an exception, so a returned IUP does not show whether the
                // service was reached; the error text is kept as the response to log.
                if (ex is WebException
                    || ex is TimeoutException
                    || (ex.InnerException != null && ex.InnerException is WebException))
                {
                    MessageInspector.xmlResponse = ex.Message;
                    logger.Warn(this, ex);
                    return IUP.GeneraIUP(codMedicoPrescrittore);
                }
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    // Fault and wrapped errors overwrite the inspector response with the inner
                    // message before rethrowing.
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    throw ex.InnerException;
                }
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Registrazione prescrizione dematerializzata. Invia la prescrizione e riceve un esito.
        /// </summary>
        /// <param name="prescrizioneBase64">La prescrizione firmata digitalmente come da documentazione FSE</param>
        public async System.Threading.Tasks.Task<String> New_SetRegistraPrescrizioneAsync(string prescrizioneBase64, bool oscurato, bool tutela)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // The thread id is logged at start, on error and at end; after the await the rest may
            // run on another thread, so the ids can differ.
            logger.Info($"SetRegistraPrescrizione BEGIN (ASYNC) - Thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}");

            try
            {
                CVPServiceDemat.datiOperatore datiOperatore = new CVPServiceDemat.datiOperatore();
                this.main.GetDatiOperatore(ref datiOperatore);

                CVPServiceDemat.datiApplicativo datiApplicativo = new CVPServiceDemat.datiApplicativo();
                this.main.GetDatiApplicazione(ref datiApplicativo);

                // codUtenzaTutela is always empty, and oscurato goes as the boolean value.
                var reqText = new { prescrizioneFirmata = prescrizioneBase64, oscurato = oscurato, codUtenzaTutela = "" };

                // Serialised before Task.Run so the background lambda captures only the finished
                // string.
                string datiJson = Utility.SerializeObjectToJson(reqText);

                // Task.Run per non bloccare i thread
                string dati_xml_result = await System.Threading.Tasks.Task.Run(() => 
                    SistHelper.NotificaEvento("SIST_SetRegistraPrescrizione", datiJson, "", 15000));

                var response = Utility.DeserializeObjectFromJson<registraPrescrizioneResponse>(dati_xml_result);

                // A null reply throws NullReferenceException here; the catch logs it and the
                // returned task faults with it.
                return response.esito;
            }
            catch (Exception ex)
            {
                // No unwrapping and no inspector or debug-log writes here, unlike the synchronous
                // variant; callers see the exception exactly as thrown.
                logger.Error($"SetRegistraPrescrizione ERROR - Thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}", ex);
                throw;
            }
            finally
            {
                logger.Info($"SetRegistraPrescrizione END (ASYNC) - Thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}");
            }
        }

        /// <summary>
        /// Registrazione prescrizione dematerializzata NSSN. Invia la prescrizione e riceve un esito.
        /// </summary>
        /// <param name="prescrizioneBase64">La prescrizione firmata digitalmente come da documentazione FSE</param>
        public async System.Threading.Tasks.Task<String> SetRegistraPrescrizioneNSSNAsync(string prescrizioneBase64, bool oscurato, bool tutela)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            logger.Info($"SetRegistraPrescrizioneNSSN BEGIN (ASYNC) - Thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}");

            try
            {
                CVPServiceDematNSSN.datiOperatore datiOperatore = new CVPServiceDematNSSN.datiOperatore();
                this.main.GetDatiOperatore(ref datiOperatore);

                CVPServiceDematNSSN.datiApplicativo datiApplicativo = new CVPServiceDematNSSN.datiApplicativo();
                this.main.GetDatiApplicazione(ref datiApplicativo);

                // The NSSN request also carries the operator and application records and passes
                // oscurato as a bool.
                setRegistraPrescrizioneNSSNRequest request = new setRegistraPrescrizioneNSSNRequest(new setRegistraPrescrizioneNSSNRequestBody(datiOperatore, datiApplicativo, prescrizioneBase64, oscurato));

                // Task.Run per non bloccare i thread
                var dati_xml_result = await System.Threading.Tasks.Task.Run(() =>
                    SistHelper.NotificaEvento("SIST_SetRegistraPrescrizioneNSSN", Utility.SerializeObjectToJson(request),
                    "", 15000));

                setRegistraPrescrizioneNSSNResponse response = Utility.DeserializeObjectFromJson<setRegistraPrescrizioneNSSNResponse>(dati_xml_result);

                return response.Body.@return.esito;
            }
            catch (Exception ex)
            {
                logger.Error($"SetRegistraPrescrizioneNSSN ERROR - Thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}", ex);
                throw;
            }
            finally
            {
                logger.Info($"SetRegistraPrescrizioneNSSN END (ASYNC) - Thread: {System.Threading.Thread.CurrentThread.ManagedThreadId}");
            }
        }

        /// <summary>
        /// Registrazione prescrizione dematerializzata. Invia la prescrizione e riceve un esito.
        /// </summary>
        /// <param name="prescrizioneBase64">La prescrizione firmata digitalmente come da documentazione FSE</param>
        public String New_SetRegistraPrescrizione(string prescrizioneBase64, bool oscurato, bool tutela)
        {   
            string reqText = string.Empty;
            string dati_xml_result = string.Empty;

            if (main == null)
                throw new ArgumentNullException("main");

            // The END line is written from the finally block, so it also appears after failures.
            logger.Info("SetRegistraPrescrizione BEGIN");
            try
            {
                // Same JSON as the async variant: prescrizioneFirmata, oscurato and an
                // always-empty codUtenzaTutela.
                var reqObj = new { prescrizioneFirmata = prescrizioneBase64, oscurato = oscurato, codUtenzaTutela = "" };

                reqText = Utility.SerializeObjectToJson(reqObj);

                // Synchronous call with a one-minute timeout, four times the async variant's.
                dati_xml_result = SistHelper.NotificaEvento("SIST_SetRegistraPrescrizione", reqText, "", 60000);

                var esitoRisposta = Utility.DeserializeObjectFromJson<registraPrescrizioneResponse>(dati_xml_result);
                // A null reply throws NullReferenceException, rethrown unchanged by the catch's
                // last branch.
                return esitoRisposta.esito;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("SetRegistraPrescrizione END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Registrazione prescrizione dematerializzata. Invia la prescrizione e riceve un esito.
        /// </summary>
        /// <param name="prescrizioneBase64">La prescrizione firmata digitalmente come da documentazione FSE</param>
        public String SetRegistraPrescrizioneNSSN(string prescrizioneBase64, bool oscurato, bool tutela)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // The info lines use the SetRegistraPrescrizione label too; only the debug log
            // entries, named by GetCurrentMethod, tell this call apart.
            logger.Info("SetRegistraPrescrizione BEGIN");
            try
            {
                // Reset inside the try, after the main check, so the reset and the finally logging
                // cover the same span.
                MessageInspector.xmlRequest = string.Empty;
                MessageInspector.xmlResponse = string.Empty;

                CVPServiceDematNSSN.datiOperatore datiOperatore = new CVPServiceDematNSSN.datiOperatore();
                this.main.GetDatiOperatore(ref datiOperatore);

                CVPServiceDematNSSN.datiApplicativo datiApplicativo = new CVPServiceDematNSSN.datiApplicativo();
                this.main.GetDatiApplicazione(ref datiApplicativo);

                setRegistraPrescrizioneNSSNRequest request = new setRegistraPrescrizioneNSSNRequest(new setRegistraPrescrizioneNSSNRequestBody(datiOperatore, datiApplicativo, prescrizioneBase64, oscurato));

                // One-minute timeout, against fifteen seconds in SetRegistraPrescrizioneNSSNAsync.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_SetRegistraPrescrizioneNSSN", Utility.SerializeObjectToJson(request),
                    "", 60000);

                setRegistraPrescrizioneNSSNResponse response = Utility.DeserializeObjectFromJson<setRegistraPrescrizioneNSSNResponse>(dati_xml_result);

                return response.Body.@return.esito;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("SetRegistraPrescrizione END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Sends one vaccination record as JSON and returns the deserialized result item, null if
        /// the reply deserializes to null; the phone number is reduced to digits and oscurato
        /// becomes 1 or 0.
        /// </summary>
        public setVaccinazioneResItem SetVaccinazione
        (bool oscurato, string catRischio, string AIC, string codFisAssistito, string codFisVaccinatore, string codStruttura, string condRischio,
        string dataVaccino, string pagamento, string lotto, string scadLotto, string inoculo, string tipoErogatore,
        string somministrazione, string gravidanza, string sommDomiciliare, string numCellulare, string email)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // For searching the info log: this BEGIN line reads SetVaccinazione, while the END
            // line in the finally block reads SetRegistraPrescrizione END.
            logger.Info("SetVaccinazione BEGIN");
            try
            {
                // Member names become the JSON field names: codiceAIC is in capitals here, while
                // UpdateVaccinazione sends codiceAic, and each goes out exactly as written.
                var reqObj = new
                {
                    categoriaRischio = catRischio,
                    codiceAIC = AIC,
                    codiceFiscaleAssistito = codFisAssistito,
                    codiceFiscaleVaccinatore = codFisVaccinatore,
                    codiceStruttura = codStruttura,
                    condizioniDiRischio = condRischio,
                    dataVaccinazione = dataVaccino,
                    flagPagamento = pagamento,
                    lotto = lotto,
                    oscurato = oscurato ? "1" : "0",
                    scadenzaLotto = scadLotto,
                    sedeInoculo = inoculo,
                    tipoErogatore = tipoErogatore,
                    tipoSomministrazione = somministrazione,
                    vaccinazioneInGravidanza = gravidanza,
                    vaccinazioneInDomicilio = sommDomiciliare,
                    telefonoCellulare = GetNumbers(numCellulare),
                    email = email
                };

                // Send and parse happen in one expression with a one-minute timeout; the reply
                // item is returned unchecked.
                var response = Utility.DeserializeObjectFromJson<setVaccinazioneResItem>(SistHelper.NotificaEvento("SIST_SetVaccinazione", Utility.SerializeObjectToJson(reqObj), "", 60000));

                return response;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("SetRegistraPrescrizione END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Keeps only the characters char.IsDigit accepts, in order: +12 (34) 5-6 gives 123456.
        /// Null or empty input gives null, while input with no digits, such as abc, gives an empty
        /// string.
        /// </summary>
        public static string GetNumbers(string input)
        {
            try
            {
                if (string.IsNullOrEmpty(input))
                    return null;

                // char.IsDigit also accepts decimal digits from other Unicode scripts, so those
                // pass through as well.
                return new string(input.Where(c => char.IsDigit(c)).ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same record as SetVaccinazione plus idProgrVaccinazione, which names the vaccination to
        /// update; sent to SIST_UpdateVaccinazione.
        /// </summary>
        public updateVaccinazioneResItem UpdateVaccinazione
        (string idVaccino, bool oscurato, string catRischio, string AIC, string codFisAssistito, string codFisVaccinatore, string codStruttura, string condRischio,
        string dataVaccino, string pagamento, string lotto, string scadLotto, string inoculo, string tipoErogatore,
        string somministrazione, string gravidanza, string sommDomiciliare, string numCellulare, string email)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // Its info lines reuse SetVaccinazione BEGIN and SetRegistraPrescrizione END, so
            // searching the info log by this method's name does not find the call.
            logger.Info("SetVaccinazione BEGIN");
            try
            {
                // The AIC field is codiceAic here, with this exact casing in the JSON.
                var reqObj = new
                {
                    idProgrVaccinazione = idVaccino,
                    categoriaRischio = catRischio,
                    codiceAic = AIC,
                    codiceFiscaleAssistito = codFisAssistito,
                    codiceFiscaleVaccinatore = codFisVaccinatore,
                    codiceStruttura = codStruttura,
                    condizioniDiRischio = condRischio,
                    dataVaccinazione = dataVaccino,
                    flagPagamento = pagamento,
                    lotto = lotto,
                    oscurato = oscurato ? "1" : "0",
                    scadenzaLotto = scadLotto,
                    sedeInoculo = inoculo,
                    tipoErogatore = tipoErogatore,
                    tipoSomministrazione = somministrazione,
                    vaccinazioneInGravidanza = gravidanza,
                    vaccinazioneInDomicilio = sommDomiciliare,
                    telefonoCellulare = GetNumbers(numCellulare),
                    email = email
                };

                // One-minute timeout; the deserialized item is returned as is, null included.
                var response = Utility.DeserializeObjectFromJson<updateVaccinazioneResItem>(SistHelper.NotificaEvento("SIST_UpdateVaccinazione", Utility.SerializeObjectToJson(reqObj), "", 60000));

                return response;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("SetRegistraPrescrizione END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Reads the vaccinations of a patient for a given provider; the codFisVaccinatore argument
        /// is sent under the name codiceFiscaleErogatore.
        /// </summary>
        public getVaccinazioniResponseItem GetVaccinazioni(string codFisAssistito, string codFisVaccinatore, string tipoErogatore)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            logger.Info("SetVaccinazione BEGIN");
            try
            {
                // Three fields only; tipoErogatore is passed through unchanged.
                var reqObj = new
                {
                    codiceFiscaleAssistito = codFisAssistito,
                    tipoErogatore = tipoErogatore,
                    codiceFiscaleErogatore = codFisVaccinatore
                };

                var response = Utility.DeserializeObjectFromJson<getVaccinazioniResponseItem>(SistHelper.NotificaEvento("SIST_GetVaccinazioni", Utility.SerializeObjectToJson(reqObj), "", 60000));

                return response;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("SetRegistraPrescrizione END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Deletes by vaccination id on behalf of the vaccinator; the JSON field is spelled
        /// codiceFiscalevaccinatore with a lower-case v, as the member name dictates.
        /// </summary>
        public deleteVaccinazioneResItem DeleteVaccinazione(string codFisVaccinatore, string idVaccino)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            logger.Info("SetVaccinazione BEGIN");
            try
            {
                var reqObj = new
                {
                    codiceFiscalevaccinatore = codFisVaccinatore,
                    idVaccinazione = idVaccino,
                };

                // One-minute timeout; the deletion result item is returned unchecked.
                var response = Utility.DeserializeObjectFromJson<deleteVaccinazioneResItem>(SistHelper.NotificaEvento("SIST_DeleteVaccinazione", Utility.SerializeObjectToJson(reqObj), "", 60000));

                return response;
            }
            catch (Exception ex)
            {
                // Like the other vaccination calls, the catch stores the inner message as the
                // response before rethrowing it.
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("SetRegistraPrescrizione END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Registrazione Certificato single document. Invia un certificato e riceve un esito.
        /// </summary>
        /// <param name="certificatoBase64">Il certificato firmato digitalmente</param>
        public String RegistraCertificato(byte[] certificatoBase64)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            logger.Info("RegistraCertificato BEGIN");
            try
            {
                // The raw certificate bytes are Base64-encoded here, so the parameter holds bytes,
                // not Base64 text; a null array makes ToBase64String throw ArgumentNullException,
                // rethrown unchanged.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_RegistraCertificato", Convert.ToBase64String(certificatoBase64), "", 60000);

                registrareCertificatiResponse response = Utility.DeserializeObjectFromJson<registrareCertificatiResponse>(dati_xml_result);

                // Returns the string in Body.@return; a null reply throws NullReferenceException.
                return response.Body.@return;
            }
            catch (Exception ex)
            {
                // This catch logs but never writes MessageInspector, so the debug log shows only
                // what the inspector already held.
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("RegistraCertificato END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Annulla un certificato single document. Invia un certificato da annullare e riceve la risposta.
        /// </summary>
        /// <param name="protocollo">Protocollo del certificato da annullare</param>
        public string AnnullaCertificato(string protocollo)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // Reuses the RegistraCertificato BEGIN and END labels.
            logger.Info("RegistraCertificato BEGIN");
            try
            {
                // The protocol is sent as plain text, not JSON.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_AnnullaCertificato", protocollo, "", 60000);

                annullareCertificatoResponse response = Utility.DeserializeObjectFromJson<annullareCertificatoResponse>(dati_xml_result);

                return response.Body.@return;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    logger.Error(this, ex.InnerException);
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                {
                    logger.Error(this, ex.InnerException);
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    throw;
                }
            }
            finally
            {
                logger.Info("RegistraCertificato END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }
        /// <summary>
        /// Restituisce le prescrizioni identificate dell'assistito nel periodo indicato.
        /// </summary>
        /// <param name="codiceFiscaleAssistito">Codice Fiscale Assistito.</param>
        /// <param name="dataDa">Inizio del periodo.</param>
        /// <param name="dataA">Fine del periodo.</param>
        public PridaLix.ServiceConnector.CVPServiceDemat.datiParzialiPrescrizione[] getPrescrizioniIdentificate(string codiceFiscaleAssistito, DateTime dataDa, DateTime dataA)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // Local copies of the exchanged text; the finally block logs these instead of the
            // shared inspector, so the entries belong to this call alone.
            string logRequest = string.Empty;
            string logResult = string.Empty;

            try
            {
                // Both dates are formatted dd/MM/yyyy, so any time of day is dropped.
                var reqText = new { CodiceFiscale = codiceFiscaleAssistito, DataDal = dataDa.ToString("dd/MM/yyyy"), DataAl = dataA.ToString("dd/MM/yyyy") };

                // The payload is serialised once for the log and again for sending, both times
                // from the same object.
                logRequest = Utility.SerializeObjectToJson(reqText);

                var responseJsonJSU = SistHelper.NotificaEvento("SIST_GetPrescrizioniIdentificate", Utility.SerializeObjectToJson(reqText), "", 60000);

                // Set only after the call returns, so on a failed call the response log entry
                // stays empty.
                logResult = responseJsonJSU;

                var response = Utility.DeserializeObjectFromJson<prescrizioniIdentificateResponse>(responseJsonJSU);

                // Returns the elenco array; a null reply throws NullReferenceException.
                return response.elenco;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                // The _json suffix keeps these entries apart from the inspector-based ones the
                // other methods write.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(logRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name + "_json", ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(logResult, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name + "_json", ".xml", false);
            }
        }

        /// <summary>
        /// Restituisce il documento CDA e lo stato della prescrizione identificata.
        /// </summary>
        /// <param name="codiceFiscaleAssistito">Codice Fiscale Assistito.</param>
        /// <param name="iup">IUP Prescrizione</param>
        public string getPrescrizioneIdentificata(string codiceFiscaleAssistito, string iup, out string statoPrescrizione)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            // Declared outside the try so the finally block can log them; both stay empty if
            // serialisation or the call fails first.
            string reqText = string.Empty;
            string responseJson = string.Empty;

            try
            {
                // JSON fields are CodiceFiscale and IUP.
                var getPrescIdentBody = new { CodiceFiscale = codiceFiscaleAssistito, IUP = iup };
                reqText = Utility.SerializeObjectToJson(getPrescIdentBody);

                responseJson = SistHelper.NotificaEvento("SIST_GetPrescrizioneIdentificata", reqText, "", 60000);

                CVPServiceDemat.prescrizioneIdentificataResponse response = Utility.DeserializeObjectFromJson<CVPServiceDemat.prescrizioneIdentificataResponse>(responseJson);

                // Any anomaly with criticality C aborts the read, with ERROR: followed by the
                // first such anomaly's description as the message. A null anomaly list makes the
                // count null, and null > 0 is false, so no exception.
                if (response.elencoAnomalie?.ToList().FindAll(a => a.codCriticita == "C").Count > 0)
                    throw new Exception("ERROR:" + response.elencoAnomalie.ToList().Find(a => a.codCriticita == "C").descrizione);

                // The CDA text is decoded by XmlDecode, then everything before the first < is
                // dropped. With no < in the decoded text, IndexOf returns -1 and Substring throws
                // ArgumentOutOfRangeException, so a null or empty cdaInstance fails here.
                string decodeXml = XmlDecode(response.cdaInstance);
                string decodeWithoutPrefix = decodeXml.Substring(decodeXml.IndexOf("<"));

                // statoPrescrizione is assigned only on success; when the method throws, the
                // caller cannot rely on it.
                statoPrescrizione = response.statoRicetta;

                return decodeWithoutPrefix;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                // Two pairs are logged: the JSON exchange under the _json name and the inspector
                // text under the plain method name.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(reqText, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name + "_json", ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(responseJson, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name + "_json", ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Wraps the value in a root element and returns its InnerText, which decodes entities such
        /// as &amp;amp;lt; once; a value that already holds markup comes back as its InnerXml.
        /// Throws XmlException when the value is not well-formed as element content.
        /// </summary>
        public static string XmlDecode(string value)
        {
            XmlDocument response = new XmlDocument();

            // A value containing an XML declaration fails here, because a declaration is not
            // allowed inside the root element; a null value gives an empty root.
            response.LoadXml("<root>" + value + "</root>");

            // Worked cases: &lt;a&gt;x&lt;/a&gt; has no child element, so InnerText returns
            // <a>x</a>; <a>x</a> already has one, so InnerXml returns it unchanged; plain text
            // such as abc comes back unchanged.
            return response.DocumentElement.SelectSingleNode("*") != null ? response.DocumentElement.InnerXml : response.DocumentElement.InnerText;
        }
        /// <summary>
        /// Restituisce il documento CDA e lo stato della prescrizione NSSN identificata.
        /// </summary>
        /// <param name="codiceFiscaleAssistito">Codice Fiscale Assistito.</param>
        /// <param name="nrbe">NRE della prescrizione</param>
        public string getPrescrizioneIdentificataNSSN(string codiceFiscaleAssistito, string nrbe, out string statoPrescrizione)
        {
            if (main == null)
                throw new ArgumentNullException("main");

            try
            {
                // JSON fields are cf and nre.
                var getPrescIdentBody = new { cf = codiceFiscaleAssistito, nre = nrbe };
                var responseJson = SistHelper.NotificaEvento("SIST_GetPrescrizioneIdentificataNSSN", Utility.SerializeObjectToJson(getPrescIdentBody), "", 60000);
                var response = Utility.DeserializeObjectFromJson<getPrescrizioneIdentificataNSSNResponse>(responseJson);

                // The NSSN CDA is used as received, without XmlDecode; the text before the first <
                // is dropped, and a text without any < throws ArgumentOutOfRangeException.
                string decodeXml = response.Body.@return.cdaInstance;
                string decodeWithoutPrefix = decodeXml.Substring(decodeXml.IndexOf("<"));

                // The state comes from statoProcesso and, as in the IUP variant, is set only when
                // the method returns normally.
                statoPrescrizione = response.Body.@return.statoProcesso;

                return decodeWithoutPrefix;
            }
            catch (Exception ex)
            {
                logger.Error(this, ex);
                if (ex.InnerException is FaultException)
                {
                    throw (CommunicationException)ex.InnerException;
                }
                else if (ex.InnerException != null)
                    throw ex.InnerException;
                else
                    throw;
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Restituisce le esenzioni attive dell'assistito.
        /// </summary>
        /// <param name="codiceFiscaleAssistito">Codice Fiscale Assistito.</param>
        public esenzioniAttiveResponse GetEsenzioni(string codiceFiscaleAssistito)
        {
            // No main check here, and the info line reuses the label of
            // New_GetAssistibileInAnagrafe.
            logger.Info("AAGCServiceReference.getAssistibileInAnagrafe BEGIN");
            try
            {
                // The tax code is sent as plain text with a one-minute timeout.
                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetEsenzioni", codiceFiscaleAssistito, "", 60000);

                var response = Utility.DeserializeObjectFromJson<esenzioniAttiveResponse>(dati_xml_result);

                if (response != null)
                    return response;
                else
                    return null;
            }
            catch (Exception ex)
            {
                // Each branch overwrites the inspector response with the error text before
                // rethrowing, as New_GetAssistibileInAnagrafe does.
                if (ex.InnerException is FaultException)
                {
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    FaultException exception = (FaultException)ex.InnerException;
                    logger.Error(this, exception);
                    throw exception;
                }
                else
                {
                    logger.Error(this, ex);
                    if (ex.InnerException != null)
                    {
                        MessageInspector.xmlResponse = ex.InnerException.Message;
                        throw ex.InnerException;
                    }
                    else
                    {
                        MessageInspector.xmlResponse = ex.Message;
                        throw;
                    }
                }
            }
            finally
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        public elencoIncarichi GetRuoliStruttureOperatore()
        {
            logger.Info("GetRuoliStruttureOperatore BEGIN");
            // Same AppDomain-wide certificate and TLS 1.2 settings as New_ChkPrescrizioneDemat;
            // calling either method sets them for all later HTTPS traffic.
            ServicePointManager.ServerCertificateValidationCallback = (a, c, e, r) => { return r == System.Net.Security.SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            // Cleared before the try so the finally block logs only this call's exchange.
            MessageInspector.xmlRequest = string.Empty;
            MessageInspector.xmlResponse = string.Empty;

            try
            {
                // The body holds only the operator's tax code.
                getRuoliStruttureOperatoreRequest request = new getRuoliStruttureOperatoreRequest(new getRuoliStruttureOperatoreRequestBody(Main.CodiceFiscaleOperatore));

                var dati_xml_result = SistHelper.NotificaEvento("SIST_GetRuoliStruttureOperatore", Utility.SerializeObjectToJson(request), "", 60000);

                var response = Utility.DeserializeObjectFromJson<getRuoliStruttureOperatoreResponse>(dati_xml_result);

                // A null reply throws NullReferenceException on Body; a null @return returns null
                // rather than throwing.
                if (response.Body.@return != null)
                    return response.Body.@return.elencoIncarichi;
                else
                    return null;

            }
            catch (Exception ex)
            {
                // Every branch logs and overwrites the inspector response before rethrowing;
                // faults keep their FaultException type.
                if (ex.InnerException is FaultException)
                {
                    logger.Error(this, ex.InnerException);
                    FaultException exception = (FaultException)ex.InnerException;
                    MessageInspector.xmlResponse = exception.Message;
                    throw exception;
                }
                else
                    if (ex.InnerException != null)
                {
                    logger.Error(this, ex.InnerException);
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    MessageInspector.xmlResponse = ex.Message;
                    throw;
                }
            }
            finally
            {
                logger.Info("GetRuoliStruttureOperatore END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MessageInspector.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(MessageInspector.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Fills the static myMessageInspectorParams with the document metadata, notifies
        /// SIST_UpdateDocument with the patient tax code, and returns the documentID of the uri
        /// passed in.
        /// </summary>
        public string UpdateDocument(byte[] document, IDocumentService.documentURI uri, string codiceFiscaleAssistito, string docBlind, string patConsent, string LOINC, string status)
        {
            logger.Info("UpdateDocument BEGIN");
            // myMessageInspectorParams, a different holder from MessageInspector, is what this
            // method clears and logs.
            myMessageInspectorParams.xmlRequest = string.Empty;
            myMessageInspectorParams.xmlResponse = string.Empty;
            myMessageInspectorParams.action = "updateDocument";
            // Only the exact status Deprecated selects Annullo; any other value, including
            // deprecated in lower case, selects Aggiornamento.
            if (status == "Deprecated")
            {
                myMessageInspectorParams.actionID = enResourceAction.Annullo;
            }
            else
                myMessageInspectorParams.actionID = enResourceAction.Aggiornamento;
            myMessageInspectorParams.documentBlind = docBlind;
            myMessageInspectorParams.documentLOINC = LOINC;
            myMessageInspectorParams.operatorID = Main.CodiceFiscaleOperatore;
            // The organization id is the literal 160 followed by Main.CodiceASL as text, so a code
            // X gives 160X.
            myMessageInspectorParams.organizationID = "160" + Main.CodiceASL;
            myMessageInspectorParams.patientConsent = patConsent;
            myMessageInspectorParams.resourceId = codiceFiscaleAssistito;

            try
            {
                IDocumentService.document doc = new IDocumentService.document();
                IDocumentService.documentURI uriResp = new IDocumentService.documentURI();
                // uriResp ends up referring to the caller's uri object, so the returned id is the
                // one the caller passed; a null uri throws NullReferenceException when its id is
                // read.
                uriResp = uri;
                doc.document1 = document;
                // The LOINC value chooses the document name: 28653-4 gives CertificatoDiMalattia,
                // anything else PatientSummary.
                if (LOINC == "28653-4")
                    doc.documentName = "CertificatoDiMalattia";
                else
                    doc.documentName = "PatientSummary";
                doc.status = status;
                // The notification payload is the patient tax code; the value NotificaEvento
                // returns is discarded.
                SistHelper.NotificaEvento("SIST_UpdateDocument", codiceFiscaleAssistito, "", 60000);

                return uriResp.documentID;
            }
            catch (Exception ex)
            {
                // The catch writes MessageInspector while the finally logs
                // myMessageInspectorParams, so the error text stored here does not reach these log
                // entries.
                if (ex.InnerException is FaultException)
                {
                    logger.Error(this, ex.InnerException);
                    FaultException exception = (FaultException)ex.InnerException;
                    MessageInspector.xmlResponse = exception.Message;
                    throw exception;
                }
                else if (ex.InnerException != null)
                {
                    logger.Error(this, ex.InnerException);
                    MessageInspector.xmlResponse = ex.InnerException.Message;
                    throw ex.InnerException;
                }
                else
                {
                    logger.Error(this, ex);
                    MessageInspector.xmlResponse = ex.Message;
                    throw;
                }
            }
            finally
            {
                logger.Info("UpdateDocument END");
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(myMessageInspectorParams.xmlRequest, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(myMessageInspectorParams.xmlResponse, "TELBELIA", System.Reflection.MethodBase.GetCurrentMethod().Name, ".xml", false);
            }
        }

        /// <summary>
        /// Answers locally: returns a new status whose documentBlinded is the string false for any
        /// patient and uri, with no service call.
        /// </summary>
        public IGestoreConsensoService.blindStatus GetDocumentBlindStatus(string codiceFiscaleAssistito, IGestoreConsensoService.documentURI uri)
        {
            IGestoreConsensoService.blindStatus status = new IGestoreConsensoService.blindStatus();
            status.documentBlinded = "false";
            return status;
        }

        /// <summary>
        /// Returns a newly constructed queryDocumentResponse for any arguments; no service is
        /// contacted.
        /// </summary>
        public IDocumentService.queryDocumentResponse QueryDocument(string codiceFiscaleAssistito, string tipoDocumento, string docBlind, string patConsent, DateTime? dataRiferimento)
        {
            IDocumentService.queryDocumentResponse query = new IDocumentService.queryDocumentResponse();
            return query;
        }

        /// <summary>
        /// Operator categories with explicit values 1 to 13, so the numeric codes stay fixed if
        /// members move. Mmg_Pls, value 1, is the one SetAccessoDomiciliare sends and the one
        /// GetPianoAssistenzialeDomiciliare filters on as the string 1.
        /// </summary>
        public enum CodiceCategoriaOperatore
        {
            Mmg_Pls = 1,
            Specialista = 2,            
            Infermiere = 3,
            Fisioterapista = 4,
            Terapista_occupazionale = 5,
            Oss = 6,
            Psicologo = 7,
            Assistente_sociale = 8,
            Medico_di_continuità_assistenziale = 9,
            Medico_esperto_in_cure_palliative = 10,
            Logopedista = 11,
            Dietista = 12,
            Medico_esperto_in_medicina_fisica_e_riabilitativa = 13
        }
    }
}
