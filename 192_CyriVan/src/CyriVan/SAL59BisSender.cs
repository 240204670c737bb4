/*
 * Builds patient service reports and submits them to a SOAP web service, and is exposed to COM as
 * an implementation of the sender interface. A caller invokes send with a list of patients, the
 * user, the host object and a reporting period; send stores these, sets up logging, loads the
 * endpoint and credentials, and turns each patient into two payload entries, one for grouped
 * visits and one for grouped procedures whose codes GetIDType maps to a type and description.
 * Visits and procedures go out in separate requests through SendRequest, which adds a header,
 * calls the service with a configured timeout, checks the outcome in ProcessResponse and always
 * logs the serialized request. Patient identity fields are RSA-encrypted with a regional
 * certificate's public key before they enter the payload, and the outcome code and text stay
 * readable in public properties.
 */
using Beans;
using Elvetia.Log;
using Newtonsoft.Json;
using CyriVan.RiceviPipWebReference;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Utility;

namespace CyriVan
{
    /// <summary>
    /// With ClassInterfaceType.None no automatic class interface is generated, so COM clients reach
    /// this object through the implemented sender interface, and the ProgId is the name they use to
    /// create it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("SAL59BisSender")]
    [ComVisible(true)]
    public class SAL59BisSender : Elvetia.Millewin.Contract.I59BisSenderObdalin
    {
        /// <summary>
        /// Class-wide logger that only receives the message of a failed service call in
        /// SendRequest's catch block.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SAL59BisSender));

        /// <summary>
        /// Request logger. It is static, so every instance shares it and each call to send replaces
        /// it; SendRequest only runs after send has assigned it.
        /// </summary>
        private static log4net.ILog logger;

        /// <summary>
        /// Response logger, shared and replaced by send in the same way as the request logger; it
        /// is written only when the service call returned a response object.
        /// </summary>
        private static log4net.ILog loggerResponse;

        /// <summary>
        /// Assigned first thing in send. CreaPrestazioniPaziente, SendRequest and GetInfo read
        /// region, ASL and regional doctor codes from it, so they need send to have run.
        /// </summary>
        private User User;

        /// <summary>
        /// Host object passed to send. Inizializza reads its User to look up stored credentials,
        /// which is why send assigns it before calling Inizializza.
        /// </summary>
        private Elvetia.Millewin.Contract.IMillewin Millewin;

        /// <summary>
        /// Filled by Inizializza from the stored credentials. This class writes it but does not
        /// read it.
        /// </summary>
        public string Pincode { get; set; }

        /// <summary>
        /// Filled by Inizializza. ConfiguraWs copies it into the SOAP client for authentication.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Filled by Inizializza together with Username. ConfiguraWs passes it to the SOAP client.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Endpoint address. It is the registry value, or a built-in default when that value is
        /// missing or empty, and ConfiguraWs sets it on each client it creates.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Outcome code. After a call it holds the service's esito field, and after any failure in
        /// the call or its checks it holds a fixed code set in SendRequest's catch block.
        /// </summary>
        public string CodiceEsito { get; set; }

        /// <summary>
        /// Outcome text. When accepted it holds the service's description with its first letter
        /// capitalised; after a failure it holds the exception message, which ThrowException then
        /// appends to the exception it raises.
        /// </summary>
        public string DescrizioneEsito { get; set; }

        /// <summary>
        /// Start of the reporting period. send sets it and SendRequest formats it into the header
        /// filter of both requests.
        /// </summary>
        public DateTime PeriodoInizio { get; set; }

        /// <summary>
        /// End of the reporting period, set by send and formatted into the header filter next to
        /// PeriodoInizio.
        /// </summary>
        public DateTime PeriodoFine { get; set; }

        /// <summary>
        /// Creates the patient part of a payload entry: identity fields encrypted, the optional
        /// health code, and the patient id. send calls it twice per patient, so each patient gets
        /// separate entry objects for visits and procedures, and encryption runs twice.
        /// </summary>
        private PrestazioniPaziente CreaPrestazioniPaziente(Assistito59Bis c)
        {
            PrestazioniPaziente result = new PrestazioniPaziente();
            // The public key comes from a certificate resource chosen by the user's region code.
            // The explicit cast throws InvalidCastException if that key is not an
            // RSACryptoServiceProvider, and the exception propagates out of send.
            System.Security.Cryptography.RSACryptoServiceProvider rsacryptoServiceProvider = (System.Security.Cryptography.RSACryptoServiceProvider)DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForRegion(218813552.ToString(), this.User.CodiceRegione).PublicKey.Key;
            // Fiscal code, surname and name are each encrypted on their own and stored as Base64
            // text, so the payload never carries them in plain form.
            string encryptedFiscalCode = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(rsacryptoServiceProvider, c.CodiceFiscale);
            string encryptedSurname = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(rsacryptoServiceProvider, c.Cognome);
            string encryptedName = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(rsacryptoServiceProvider, c.Nome);
            // The health code is copied only when it has content, so a null or empty value leaves
            // the field at its default and is not sent as an empty string.
            if (!string.IsNullOrEmpty(c.CodiceSanitario))
            {
                result.codiceSanitario = c.CodiceSanitario;
            }
            // The patient id is taken from the IdMw object's IdStr; if IdMw is null this line
            // throws.
            result.idPazienteMw = c.IdMw.IdStr;
            result.persona = new Persona
            {
                codiceFiscale = encryptedFiscalCode,
                cognome = encryptedSurname,
                nomePersona = encryptedName
            };
            return result;
        }

        /// <summary>
        /// Returns false for a single date value, the one whose text in a constant pattern equals a
        /// constant string; every other date, past or future, passes. Both overloads of
        /// GetPrestazioneIncentivante use it to decide whether to send an authorization date.
        /// </summary>
        private bool ValidaDate(DateTime c)
        {
            string formattedDate = c.ToString((-1579396966).ToString());
            return !formattedDate.Equals(765063778.ToString());
        }

        /// <summary>
        /// Builds one procedure item from a grouped PPIP and its mapped type code. t_exam becomes
        /// both the item code and the input to the authorization-date rule, and the procedure's
        /// Descrizione has already been replaced by send with the mapped description.
        /// </summary>
        private PrestazioneIncentivante GetPrestazioneIncentivante(PPIP c, string t_exam)
        {
            PrestazioneIncentivante prestazioneIncentivante = new PrestazioneIncentivante();
            // Only the six constant type codes listed here carry an authorization date. Any other
            // mapped type, including an empty string, always gets an empty authorization date.
            bool hasAuthorizationDate = t_exam.Equals((-2009939449).ToString()) || t_exam.Equals(1579396966.ToString()) || t_exam.Equals((-543284764).ToString()) || t_exam.Equals((-1412687011).ToString()) || t_exam.Equals(1919368597.ToString()) || t_exam.Equals((-1034021015).ToString());
            prestazioneIncentivante.categoria = 218995253.ToString();
            prestazioneIncentivante.codicePrestazione = new CodicePrestazione
            {
                codice = t_exam,
                tipoCodice = 287922747.ToString()
            };
            // Formatting the authorization date is wrapped in a try block, so any exception raised
            // while checking or formatting it yields an empty string rather than failing the whole
            // send.
            try
            {
                // Three cases lead to an empty authorization date: the type has no date, the date
                // is the value that ValidaDate rejects, or an exception occurs. Only a listed type
                // with an accepted date gets formatted text.
                if (hasAuthorizationDate)
                {
                    if (this.ValidaDate(c.DataAutorizzazione))
                    {
                        prestazioneIncentivante.dataAutorizzazione = c.DataAutorizzazione.ToString(144286904.ToString());
                    }
                    else
                    {
                        prestazioneIncentivante.dataAutorizzazione = "";
                    }
                }
                else
                {
                    prestazioneIncentivante.dataAutorizzazione = "";
                }
            }
            catch (Exception)
            {
                prestazioneIncentivante.dataAutorizzazione = "";
            }
            // The execution date is formatted outside the try block, so an exception here is not
            // caught and propagates out of send.
            prestazioneIncentivante.dataEsecuzione = c.DataEffettuazione.ToString(1106233579.ToString());
            // An item with no id of its own gets a constant placeholder id, so idPrestazioneMw is
            // never null or empty.
            if (string.IsNullOrEmpty(c.IdPrestazioneOvisita))
            {
                prestazioneIncentivante.idPrestazioneMw = (-1007728347).ToString();
            }
            else
            {
                prestazioneIncentivante.idPrestazioneMw = c.IdPrestazioneOvisita;
            }
            // ToUpper uses the current culture. A null description throws here, and that exception
            // is not caught in this method.
            prestazioneIncentivante.nomePrestazione = c.Descrizione.ToUpper();
            // Quantita is the count from send's grouping. Three identical records with the same
            // code, description and execution time reach this point as one PPIP with Quantita 3,
            // sent as "3".
            prestazioneIncentivante.quantita = c.Quantita.ToString();
            // The competence code and value are constants, so every procedure item carries the
            // same competence.
            prestazioneIncentivante.tipoCompetenza = new TipoCompetenza
            {
                codice = 1996456219.ToString(),
                value = (-2010005596).ToString()
            };
            return prestazioneIncentivante;
        }

        /// <summary>
        /// Builds one visit item. The caller picks the type code and description from the visit's
        /// Tipologia, and value decides whether an authorization date may be sent.
        /// </summary>
        private PrestazioneIncentivante GetPrestazioneIncentivante(Visita c, bool value, string id_type, string id_descr)
        {
            PrestazioneIncentivante prestazioneIncentivante = new PrestazioneIncentivante();
            // Category and item code are constants, so visits differ only by the type code and
            // description passed in, plus their own dates, id and quantity.
            prestazioneIncentivante.categoria = (-2072682945).ToString();
            prestazioneIncentivante.codicePrestazione = new CodicePrestazione
            {
                codice = (-898999230).ToString(),
                tipoCodice = id_type
            };
            try
            {
                // The only caller shown passes true, so visits always try to send the
                // authorization date, subject to ValidaDate and the catch block below.
                if (value)
                {
                    if (this.ValidaDate(c.DataAutorizzazione))
                    {
                        prestazioneIncentivante.dataAutorizzazione = c.DataAutorizzazione.ToString(1544678213.ToString());
                    }
                    else
                    {
                        prestazioneIncentivante.dataAutorizzazione = "";
                    }
                }
                else
                {
                    prestazioneIncentivante.dataAutorizzazione = "";
                }
            }
            catch (Exception)
            {
                // An exception while reading or formatting the authorization date leaves it empty
                // and lets the item still be built.
                prestazioneIncentivante.dataAutorizzazione = "";
            }
            // As in the procedure overload, the execution date is outside the try block and a
            // formatting failure propagates.
            prestazioneIncentivante.dataEsecuzione = c.DataEffettuazione.ToString((-323403614).ToString());
            // Missing visit ids are replaced by a constant placeholder, so the field is always
            // filled.
            if (string.IsNullOrEmpty(c.IdPrestazioneOvisita))
            {
                prestazioneIncentivante.idPrestazioneMw = (-2082852198).ToString();
            }
            else
            {
                prestazioneIncentivante.idPrestazioneMw = c.IdPrestazioneOvisita;
            }
            // The name comes from the description chosen for the Tipologia, not from any text on
            // the visit, so visits of one type share a single upper-cased name.
            prestazioneIncentivante.nomePrestazione = id_descr.ToUpper();
            // Quantita is the number of visits merged by send for the same type and the same
            // execution time.
            prestazioneIncentivante.quantita = c.Quantita.ToString();
            prestazioneIncentivante.tipoCompetenza = new TipoCompetenza
            {
                codice = (-256167137).ToString(),
                value = (-243073115).ToString()
            };
            return prestazioneIncentivante;
        }

        /// <summary>
        /// Loads the endpoint and credentials into the public properties. It reads
        /// this.Millewin.User, so it needs the host object first; send calls it only after
        /// assigning that field.
        /// </summary>
        public void Inizializza()
        {
            // Reads a value from HKEY_LOCAL_MACHINE using a constant key path and value name.
            string endpointUrl = Tools.RegistryGet(Tools.HKLM(), 891338704.ToString(), (-1896257737).ToString());
            // A missing or empty registry value falls back to a built-in default address, so Url
            // is never left empty.
            if (string.IsNullOrEmpty(endpointUrl))
            {
                endpointUrl = (-1510017747).ToString();
            }
            this.Url = endpointUrl;
            // Fetches stored credentials for the host's user; the out result is discarded.
            // Username, PIN and password are copied as a set from one credentials object.
            Credenziali ice = DAO.Millewin.EncryptedCredentialsWrapper.GetCredenziali((-1118318407).ToString(), true, string.Empty, this.Millewin.User, out _, (-1186876001).ToString(), true);
            this.Username = ice.Username;
            this.Pincode = ice.Pincode;
            this.Password = ice.Password;
        }

        /// <summary>
        /// Entry point. It stores its arguments, sets up logging and credentials, builds one visits
        /// list and one procedures list with at most one entry per patient in each, and sends each
        /// non-empty list as its own request. Failures surface as exceptions from SendRequest or
        /// from the builders.
        /// </summary>
        public void send(List<Assistito59Bis> assistiti, User User, Elvetia.Millewin.Contract.IMillewin Millewin, DateTime periodoInizio, DateTime periodoFine)
        {
            // User and host must be set before anything else: Inizializza, CreaPrestazioniPaziente
            // and SendRequest all read them.
            this.User = User;
            this.Millewin = Millewin;
            // The regional doctor code goes into every request header, so an empty value stops the
            // run before any logging setup, network call or encryption.
            if (string.IsNullOrEmpty(this.User.CodiceRegionale))
            {
                throw new Exception((-1925606086).ToString());
            }
            this.PeriodoInizio = periodoInizio;
            this.PeriodoFine = periodoFine;
            // The log file path is a fixed subfolder and file name under the application base
            // directory.
            string file = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (-1317268211).ToString()), (-1346477588).ToString());
            // Registers the log file under a constant logger name. This runs on every send, so
            // repeated calls register it again.
            LoggerManager.AddToLogger((-1678003633).ToString(), new FileInfo(file));
            // Both named loggers are fetched from a constant repository name and stored in the
            // static fields that SendRequest writes to.
            logger = log4net.LogManager.GetLogger((-1974454267).ToString(), 1395929993.ToString());
            loggerResponse = log4net.LogManager.GetLogger((-792282278).ToString(), (-823918059).ToString());
            // Runs after the host object is assigned, because it reads the host's user to fetch
            // credentials.
            this.Inizializza();
            // elencoPip carries visits and elencoPip2 carries procedures. They are sent separately
            // with different category constants.
            ElencoPip elencoPip = new ElencoPip();
            ElencoPip elencoPip2 = new ElencoPip();
            List<PrestazioniPaziente> visitEntries = new List<PrestazioniPaziente>();
            List<PrestazioniPaziente> procedureEntries = new List<PrestazioniPaziente>();
            // Patients with neither visits nor procedures add nothing to either list. Encryption
            // still runs for them, because both entries are created before the counts are checked.
            foreach (Assistito59Bis assistito in assistiti)
            {
                // Procedures list entry. It is added to procedureEntries only when the patient has
                // procedures.
                PrestazioniPaziente prestazioniPaziente = this.CreaPrestazioniPaziente(assistito);
                // Visits list entry. It is added to visitEntries only when the patient has visits.
                PrestazioniPaziente prestazioniPaziente2 = this.CreaPrestazioniPaziente(assistito);
                // slot is the next free index in the item array being filled; it advances only
                // when an item is stored.
                int slot = 0;
                int count = assistito.Visite.Count;
                if (count > 0)
                {
                    // Visits are merged by Tipologia and exact execution time. Example: three ECG
                    // visits at the same timestamp and one Spir visit give two grouped visits, the
                    // ECG one with Quantita 3 and the Spir one with Quantita 1.
                    List<Visita> groupedVisits = new List<Visita>();
                    foreach (Visita visita2 in assistito.Visite)
                    {
                        // DateTime equality compares full ticks, so two visits on the same day at
                        // different times stay separate. Find is a linear scan, so grouping cost
                        // grows with the square of the visit count.
                        Visita visita = groupedVisits.Find((x) => x.Tipologia == visita2.Tipologia && x.DataEffettuazione == visita2.DataEffettuazione);
                        if (visita == null)
                        {
                            // Quantita is overwritten on the caller's own Visita objects, so the
                            // input list is changed: the first visit of each group holds the total
                            // and later duplicates keep their previous value.
                            visita2.Quantita = 1;
                            groupedVisits.Add(visita2);
                        }
                        else
                        {
                            visita.Quantita++;
                        }
                    }
                    slot = 0;
                    count = groupedVisits.Count;
                    // The array is sized to the number of groups before items are built.
                    prestazioniPaziente2.prestazioniIncentivanti = new PrestazioneIncentivante[count];
                    foreach (Visita visita3 in groupedVisits)
                    {
                        // This overload returns null for any Tipologia outside the four handled
                        // cases, and such visits are not stored.
                        PrestazioneIncentivante prestazioneIncentivante = this.GetPrestazioneIncentivante(visita3);
                        if (prestazioneIncentivante != null)
                        {
                            prestazioniPaziente2.prestazioniIncentivanti[slot] = prestazioneIncentivante;
                            slot++;
                        }
                    }
                    // The visits entry is added whenever the patient has at least one visit,
                    // whatever the number of items stored.
                    visitEntries.Add(prestazioniPaziente2);
                }
                // count is reused here for the procedure total; the visit values above are no
                // longer needed.
                count = assistito.Ppips.Count;
                if (count > 0)
                {
                    List<PPIP> groupedProcedures = new List<PPIP>();
                    foreach (PPIP ppip in assistito.Ppips)
                    {
                        // Procedures are merged only when code, description and exact execution
                        // time all match, so the same code with a different description stays a
                        // separate item.
                        PPIP ppip2 = groupedProcedures.Find((x) => x.Codice == ppip.Codice && x.Descrizione == ppip.Descrizione && x.DataEffettuazione == ppip.DataEffettuazione);
                        if (ppip2 == null)
                        {
                            // As with visits, Quantita is written onto the caller's PPIP objects:
                            // the first of each group holds the count.
                            ppip.Quantita = 1;
                            groupedProcedures.Add(ppip);
                        }
                        else
                        {
                            ppip2.Quantita++;
                        }
                    }
                    count = groupedProcedures.Count;
                    prestazioniPaziente.prestazioniIncentivanti = new PrestazioneIncentivante[count];
                    slot = 0;
                    foreach (PPIP ppip3 in groupedProcedures)
                    {
                        string mappedDescription = "";
                        string mappedType;
                        // Maps the code to a type and description for the user's ASL. A mapping
                        // file, when present, is read again for each grouped procedure.
                        this.GetIDType(ppip3.Codice, out mappedType, out mappedDescription, User.CodiceAsl);
                        // A null type drops the procedure. An empty-string type is not null, so
                        // that procedure is still sent with an empty type code.
                        if (mappedType != null)
                        {
                            // Descrizione is replaced only after grouping, so grouping used the
                            // original text, while the item name is built from the mapped
                            // description.
                            ppip3.Descrizione = mappedDescription;
                            PrestazioneIncentivante prestazioneIncentivante2 = this.GetPrestazioneIncentivante(ppip3, mappedType);
                            if (prestazioneIncentivante2 != null)
                            {
                                prestazioniPaziente.prestazioniIncentivanti[slot] = prestazioneIncentivante2;
                                slot++;
                            }
                        }
                    }
                    // The procedures entry is added once per patient who has procedures, even if
                    // every code mapped to a null type.
                    procedureEntries.Add(prestazioniPaziente);
                }
            }
            // Visits are sent first. If that request fails, SendRequest throws and the procedures
            // request below never runs.
            if (visitEntries.Count > 0)
            {
                elencoPip.prestazioniPaziente = visitEntries.ToArray();
                this.SendRequest(elencoPip, (-2054182664).ToString());
            }
            // Procedures go in a second request with their own category constant, so one send can
            // make zero, one or two service calls.
            if (procedureEntries.Count > 0)
            {
                elencoPip2.prestazioniPaziente = procedureEntries.ToArray();
                this.SendRequest(elencoPip2, 855150488.ToString());
            }
        }

        /// <summary>
        /// Wraps the entries in a header, calls the service, checks the reply and always logs the
        /// request. On success the outcome properties describe the reply; on any failure it throws
        /// an exception containing the stored description.
        /// </summary>
        private void SendRequest(ElencoPip pipPrestazioni, string categoria)
        {
            // A new client is built for every request, and building it also resets process-wide
            // TLS settings.
            SOAPPort soapport = this.ConfiguraWs();
            Pip pip = new Pip();
            Intestazione intestazione = new Intestazione();
            // One Asl object is used both for the sending doctor's convention and for the
            // receiving company. Its region code is a constant, unlike the user region used for
            // choosing the certificate.
            Asl asl = new Asl
            {
                codiceAsl = this.User.CodiceAsl,
                codiceRegione = (-1940946343).ToString()
            };
            intestazione.medicoInviante = new MedicoInviante
            {
                mmg = new Mmg
                {
                    aslDiConvenzione = new AslDiConvenzione
                    {
                        asl = asl
                    },
                    codiceRegionaleMmg = this.User.CodiceRegionale
                }
            };
            intestazione.softwareInviante = new SoftwareInviante
            {
                nomeProdotto = (-333682924).ToString(),
                versioneProdotto = (-1864308928).ToString()
            };
            intestazione.tipoTrasmissione = (-1864308896).ToString();
            // The company code is a constant prefix followed by the user's ASL code, so it changes
            // with the ASL.
            intestazione.aziendaDestinataria = new AziendaDestinataria
            {
                asl = asl,
                codiceAzienda = (126651107 ^ 1922620177 ^ 1964275570).ToString() + asl.codiceAsl,
                tipoCodiceAzienda = (-841225808).ToString()
            };
            // Compilation and transmission dates are both today's local date in constant patterns;
            // the reporting period comes from send instead.
            intestazione.dataCompilazione = DateTime.Today.ToString(218995253.ToString());
            intestazione.dataTrasmissione = DateTime.Today.ToString(855150488.ToString());
            // The filter's category is the value send chose, which tells the visits request apart
            // from the procedures request.
            intestazione.filtro = new Filtro
            {
                categoria = categoria,
                periodo = new Periodo
                {
                    inizio = this.PeriodoInizio.ToString((-2073010454).ToString()),
                    fine = this.PeriodoFine.ToString(2122863141.ToString())
                }
            };
            pip.elencoPip = pipPrestazioni;
            pip.intestazione = intestazione;
            ResponsePip responsePip = null;
            // The timeout is read fresh for each request, in milliseconds as the SOAP client
            // expects.
            soapport.Timeout = this.GetTimeout();
            try
            {
                // ProcessResponse can throw even after the call succeeds, and the catch below
                // handles that the same way as a network or SOAP fault.
                responsePip = soapport.riceviPip(pip);
                this.ProcessResponse(responsePip);
            }
            catch (Exception ex)
            {
                // Any failure replaces the outcome with a fixed code and the exception message, so
                // a rejection text from ProcessResponse ends up as DescrizioneEsito.
                this.CodiceEsito = (-1076677158).ToString();
                this.DescrizioneEsito = ex.Message;
                SAL59BisSender.log.Error(ex.Message);
                // Always throws, so no failure is swallowed here. The finally block still runs
                // before the new exception leaves this method.
                this.ThrowException();
            }
            finally
            {
                // Runs on success and on failure, so the request is logged even when the call
                // throws. If serialization itself throws here, that exception takes the place of
                // the one in flight.
                string serializedRequest = this.SerializeRequest(pip);
                string logPrefix = "";
                // The log prefix depends on whether the category equals one constant; every other
                // category gets the second prefix.
                if (categoria.Equals((-775711712).ToString()))
                {
                    logPrefix = (-72926437).ToString();
                }
                else
                {
                    logPrefix = (-1233001928).ToString();
                }
                logger.Info(logPrefix + serializedRequest);
                // Also passes the request text to the shared debug log manager, with constant
                // arguments for this service.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(serializedRequest, (-2113292720).ToString(), (1396613295).ToString(), (-257863718).ToString(), false);
                // responsePip stays null when the call itself threw, so only replies that actually
                // arrived are serialized and logged, including replies that ProcessResponse
                // rejected.
                if (responsePip != null)
                {
                    string serializedResponse = this.SerializeResponse(responsePip);
                    loggerResponse.Info(serializedResponse);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(serializedResponse, (-1714326500).ToString(), (274522312).ToString(), (1842929196).ToString(), false);
                }
            }
        }

        /// <summary>
        /// Returns the service timeout in milliseconds. A setting of "30", for example, gives 30 *
        /// 1000 = 30000; an empty, non-numeric or specific excluded value gives the 60000 default.
        /// </summary>
        private int GetTimeout()
        {
            // The setting is a nation-level property read by a pair of constant keys and cast to
            // string.
            string timeoutSetting = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation((-401856398).ToString(), (-78222565).ToString());
            if (!string.IsNullOrEmpty(timeoutSetting) && timeoutSetting != (-1020975568).ToString() && Utility.GenericUtils.IsNumeric(timeoutSetting))
            {
                // The setting is taken as seconds and scaled to milliseconds here.
                return Convert.ToInt32(timeoutSetting) * 1000;
            }
            return 60000;
        }

        /// <summary>
        /// Builds a complete fixed request: one patient with encrypted constant identity values and
        /// one procedure item dated today, with a header whose period runs from five days ago to
        /// today. It reads this.User, so it needs send to have run first.
        /// </summary>
        private Pip GetInfo()
        {
            System.Security.Cryptography.RSACryptoServiceProvider rsacryptoServiceProvider = (System.Security.Cryptography.RSACryptoServiceProvider)DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForRegion((-632324324).ToString(), this.User.CodiceRegione).PublicKey.Key;
            string encryptedFiscalCode = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(rsacryptoServiceProvider, (-898999416).ToString());
            string encryptedSurname = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(rsacryptoServiceProvider, (-1125114436).ToString());
            string encryptedName = Eu.Teltaza.MilleCommons.Utility.MilleUtils.EncryptBase64(rsacryptoServiceProvider, (-387235489).ToString());
            return new Pip
            {
                elencoPip = new ElencoPip
                {
                    prestazioniPaziente = new PrestazioniPaziente[]
                    {
                        new PrestazioniPaziente
                        {
                            // Every identifier and label in this sample entry is a constant, so
                            // the built request depends only on today's date and the user's codes.
                            idPazienteMw = (-1354332682).ToString(),
                            persona = new Persona
                            {
                                codiceFiscale = encryptedFiscalCode,
                                cognome = encryptedSurname,
                                nomePersona = encryptedName
                            },
                            prestazioniIncentivanti = new PrestazioneIncentivante[]
                            {
                                new PrestazioneIncentivante
                                {
                                    categoria = 218995253.ToString(),
                                    codicePrestazione = new CodicePrestazione
                                    {
                                        codice = (-394272250).ToString(),
                                        tipoCodice = (-632324324).ToString()
                                    },
                                    dataAutorizzazione = DateTime.Today.ToString(931956398.ToString()),
                                    dataEsecuzione = DateTime.Today.ToString(450221200.ToString()),
                                    idPrestazioneMw = (-1914016230).ToString(),
                                    nomePrestazione = (-1968997580).ToString(),
                                    quantita = (-500940960).ToString(),
                                    tipoCompetenza = new TipoCompetenza
                                    {
                                        codice = (-898999416).ToString(),
                                        value = (-1180240322).ToString()
                                    }
                                }
                            }
                        }
                    }
                },
                intestazione = new Intestazione
                {
                    medicoInviante = new MedicoInviante
                    {
                        mmg = new Mmg
                        {
                            aslDiConvenzione = new AslDiConvenzione
                            {
                                asl = new Asl
                                {
                                    codiceAsl = this.User.CodiceAsl,
                                    codiceRegione = this.User.CodiceRegione
                                }
                            },
                            codiceRegionaleMmg = this.User.CodiceRegionale
                        }
                    },
                    softwareInviante = new SoftwareInviante
                    {
                        nomeProdotto = (-1567633044).ToString(),
                        versioneProdotto = (-1939297980).ToString()
                    },
                    tipoTrasmissione = (-1567633076).ToString(),
                    aziendaDestinataria = new AziendaDestinataria
                    {
                        asl = new Asl
                        {
                            codiceAsl = this.User.CodiceAsl,
                            codiceRegione = this.User.CodiceRegione,
                            siglaProvincia = (-1464784626).ToString()
                        },
                        codiceAzienda = (126651107 ^ 1922620177 ^ 1964271508).ToString(),
                        tipoCodiceAzienda = (-1272264692).ToString()
                    },
                    dataCompilazione = DateTime.Today.ToString(287922747.ToString()),
                    dataTrasmissione = DateTime.Today.ToString(1116601477.ToString()),
                    filtro = new Filtro
                    {
                        categoria = (-1968997580).ToString(),
                        periodo = new Periodo
                        {
                            inizio = DateTime.Today.AddDays(-5.0).ToString((-1734647810).ToString()),
                            fine = DateTime.Today.ToString((-1240557967).ToString())
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Returns a SOAP client set up with the current Url and credentials. It also changes
        /// process-wide TLS settings, which apply to every outgoing HTTPS connection in the
        /// AppDomain, not only to this client.
        /// </summary>
        private SOAPPort ConfiguraWs()
        {
            // The validation callback accepts a server certificate only when the policy check
            // reports no errors, and it replaces any callback set elsewhere in the process.
            ServicePointManager.ServerCertificateValidationCallback = ((object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None);
            // Allows TLS 1.0, 1.1 and 1.2 and leaves out older protocols such as SSL 3.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
            // PreAuthenticate sends the credentials with the first request instead of waiting for
            // an authentication challenge.
            return new SOAPPort
            {
                PreAuthenticate = true,
                Url = this.Url,
                Username = this.Username,
                Password = this.Password
            };
        }

        /// <summary>
        /// Copies the reply's code and description into the outcome properties, then accepts or
        /// rejects it based on the description's text. An empty or null description is accepted
        /// without any check.
        /// </summary>
        private void ProcessResponse(ResponsePip response)
        {
            this.CodiceEsito = response.esito;
            this.DescrizioneEsito = response.descrizione;
            if (!string.IsNullOrEmpty(this.DescrizioneEsito))
            {
                // Matching is done on the lower-cased description. If it contains this constant, a
                // fixed message is thrown and the service's own text is dropped.
                if (this.DescrizioneEsito.ToLower().Contains((-490792534).ToString()))
                {
                    throw new Exception((-450077411).ToString());
                }
                // A reply is rejected unless its description contains the expected constant text,
                // and also when its code contains a third constant. The exception message is a
                // constant prefix plus the description.
                if (!this.DescrizioneEsito.ToLower().Contains((-2017868882).ToString()) || this.CodiceEsito.ToLower().Contains((-914287935).ToString()))
                {
                    throw new Exception((-72926437).ToString() + this.DescrizioneEsito);
                }
                // Capitalises the first character and leaves the rest as it is. A one-character
                // description still works, since Substring(1) then returns an empty string.
                this.DescrizioneEsito = this.DescrizioneEsito.Substring(0, 1).ToUpper() + this.DescrizioneEsito.Substring(1);
            }
        }

        /// <summary>
        /// Raises the final error for SendRequest. The message joins a constant string, a constant
        /// number turned into text, and the current description.
        /// </summary>
        private void ThrowException()
        {
            throw new Exception((-400827190).ToString() + (-458592790) + this.DescrizioneEsito);
        }

        /// <summary>
        /// Chooses the type code and description for a visit from its Tipologia. The four handled
        /// types each pass their own constants on with authorization dates enabled.
        /// </summary>
        private PrestazioneIncentivante GetPrestazioneIncentivante(Visita c)
        {
            bool value = true;
            switch (c.Tipologia)
            {
                // Each case builds the item through the four-argument overload and differs only in
                // the two constants.
                case Tipologia.ECG:
                    {
                        string id_type = 779336254.ToString();
                        string id_descr = (-1479068758).ToString();
                        return this.GetPrestazioneIncentivante(c, value, id_type, id_descr);
                    }
                case Tipologia.Spir:
                    {
                        string id_type = (-1413948747).ToString();
                        string id_descr = (-1569063514).ToString();
                        return this.GetPrestazioneIncentivante(c, value, id_type, id_descr);
                    }
                case Tipologia.Polisonnnografia:
                    {
                        string id_type = (669009421 ^ -1484668879).ToString();
                        string id_descr = (387858634 ^ -1331129501).ToString();
                        return this.GetPrestazioneIncentivante(c, value, id_type, id_descr);
                    }
                case Tipologia.Holter:
                    {
                        string id_type = (-2096720743 ^ 1532457719).ToString();
                        string id_descr = (426668761 ^ 1091331028 ^ 1482831404).ToString();
                        return this.GetPrestazioneIncentivante(c, value, id_type, id_descr);
                    }
            }
            // Every other Tipologia value gives null, and send then leaves that visit out of the
            // payload.
            return null;
        }

        /// <summary>
        /// Maps a procedure code to a type and description. A JSON mapping file in the application
        /// folder takes precedence; otherwise a built-in list of codes is used, where a null type
        /// tells send to drop the procedure.
        /// </summary>
        private void GetIDType(string codice, out string type, out string descr, string ASL)
        {
            // The mapping file name is fixed, and it is looked up in the application base
            // directory.
            string mappingPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (unchecked(-1419438406 - 1532659241) ^ 1342875785).ToString());
            // When the file exists, only the file is used: codes it lacks come back as null and
            // are dropped, even if the built-in list below knows them.
            if (File.Exists(mappingPath))
            {
                type = null;
                descr = null;
                using (StreamReader streamReader = new StreamReader(mappingPath))
                {
                    // Expected JSON shape: ASL code, then procedure code, then an object of string
                    // fields. A malformed file throws here, and the exception is not caught before
                    // send.
                    Dictionary<string, Dictionary<string, Dictionary<string, string>>> mapping = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, Dictionary<string, string>>>>(streamReader.ReadToEnd());
                    // A missing ASL or code leaves both outputs null. A file whose content is JSON
                    // null deserializes to a null dictionary and is handled the same way.
                    if (mapping != null && mapping.ContainsKey(ASL) && mapping[ASL].ContainsKey(codice))
                    {
                        Dictionary<string, string> codeEntry = mapping[ASL][codice];
                        // Indexing throws KeyNotFoundException if the code's object lacks either
                        // field key. The exception propagates out of send.
                        type = codeEntry[(-271029806 ^ -1283385126).ToString()];
                        descr = codeEntry[(-1550539796 ^ -799477407 ^ -1448709009).ToString()];
                    }
                }
                return;
            }
            // The built-in list is only used when no mapping file exists. It ignores the ASL
            // argument, compares the code by exact string equality, and the first matching branch
            // wins.
            if ((1786994214 ^ 1786996342).ToString().Equals(codice))
            {
                type = (-1582203026 ^ -1582217460).ToString();
                descr = (1462440004 ^ 1339067925 ^ 419145273).ToString();
            }
            else if ((1710235810 ^ 1710233644).ToString().Equals(codice))
            {
                type = (-1697160161 ^ 1146993007 ^ -561331376).ToString();
                descr = (unchecked(-(-555931148)) ^ 555937452).ToString();
            }
            else if ((unchecked(-(1217573975)) ^ -1217563785).ToString().Equals(codice))
            {
                type = (unchecked(-(1217573975)) ^ -1217561183).ToString();
                descr = (~-1087491136 ^ 1087502865).ToString();
            }
            else if ((-434302845 >> 5 ^ -13578124).ToString().Equals(codice))
            {
                type = (unchecked(1996456219 + 255209230) ^ -2043302349).ToString();
                descr = (-1422504079 << 2 ^ -1395063610).ToString();
            }
            else if ((1888585628 ^ 1888599714).ToString().Equals(codice))
            {
                type = (931956398 ^ 931967318).ToString();
                descr = (672553022 >> 4 ^ 42032339).ToString();
            }
            else if ((-2141554939 ^ -2141565309).ToString().Equals(codice))
            {
                type = (269245282 >> 6 ^ 4196709).ToString();
                descr = (-594972178 ^ -594982794).ToString();
            }
            else if ((unchecked(-(1217573975)) ^ -1217564039).ToString().Equals(codice))
            {
                type = (672553022 >> 4 ^ 42032225).ToString();
                descr = (-607363976 ^ -607361648).ToString();
            }
            else if ((unchecked(-498435809 - -1553050735) ^ 1054613416).ToString().Equals(codice))
            {
                type = (625566001 ^ 625564425).ToString();
                descr = (-535151213 ^ -535165011).ToString();
            }
            else if ((~1910777834 ^ -1910775189).ToString().Equals(codice))
            {
                type = (-1994052398 ^ 1546889271 ^ -719929739).ToString();
                descr = (876631118 >> 4 ^ 54804434).ToString();
            }
            else if ((126651107 ^ 1922620177 ^ 1964272456).ToString().Equals(codice))
            {
                type = (-1180377791 ^ -1180375155).ToString();
                descr = (unchecked(-(-1104794932)) ^ 1104801760).ToString();
            }
            else if ((1901575647 ^ 1901561549).ToString().Equals(codice))
            {
                // An empty-string type is not null, so send keeps this procedure and sends it with
                // an empty type code and the description set here.
                type = "";
                descr = (unchecked(-(74622855)) ^ -74620067).ToString();
            }
            else if ((-1485405519 << 6 ^ -576678130).ToString().Equals(codice))
            {
                type = (-1308920084 >> 4 ^ -81818610).ToString();
                descr = (unchecked(-(993965413)) ^ -993955341).ToString();
            }
            else if ((-607363976 ^ -607361060).ToString().Equals(codice))
            {
                type = (-226336442 >> 6 ^ -3526093).ToString();
                descr = (unchecked(-178059057 + -300909585) ^ -478953728).ToString();
            }
            else if ((unchecked(-(-1104794932)) ^ 1104801494).ToString().Equals(codice))
            {
                type = (2123872269 ^ 2123860555).ToString();
                descr = (643717205 >> 5 ^ 20105526).ToString();
            }
            else if ((unchecked(-(-810558877)) ^ 810555821).ToString().Equals(codice))
            {
                type = (-652335105 >> 3 ^ -81529167).ToString();
                descr = (unchecked(-(1217573975)) ^ -1217562645).ToString();
            }
            else if ((842291567 ^ 842294549).ToString().Equals(codice))
            {
                type = (unchecked(-1419438406 - 1532659241) ^ 1342874311).ToString();
                descr = (1051537980 << 5 ^ -710509812).ToString();
            }
            else if ((unchecked(-(277258912)) ^ -277257816).ToString().Equals(codice))
            {
                type = (-625853985 ^ -625865855).ToString();
                descr = (unchecked(-1026808090 + 222946265) ^ -803850651).ToString();
            }
            else if ((-836582606 ^ -836567510).ToString().Equals(codice))
            {
                // Another empty type: the procedure is still sent and only the description
                // identifies it.
                type = "";
                descr = (-1370676679 ^ -1370677485).ToString();
            }
            else if ((2109175319 ^ 2109164365).ToString().Equals(codice))
            {
                type = "";
                descr = (191781380 ^ -1915439041 ^ -2034573481).ToString();
            }
            else if ((unchecked(-(-1983454068)) ^ 1983457006).ToString().Equals(codice))
            {
                type = (unchecked(-(981135656)) ^ -981126284).ToString();
                descr = (unchecked(-38552648 - -135785074) ^ 97229726).ToString();
            }
            else if ((unchecked(-(-1242834612)) ^ 1242831706).ToString().Equals(codice))
            {
                // Both outputs null: send drops this code, just as it drops an unknown one.
                type = null;
                descr = null;
            }
            else if ((-192320645 >> 6 ^ -3007571).ToString().Equals(codice))
            {
                type = null;
                descr = null;
            }
            else if ((unchecked(-(-810558877)) ^ 810556303).ToString().Equals(codice))
            {
                // Only the type decides whether send keeps a procedure. A description with a null
                // type is still dropped.
                type = null;
                descr = (unchecked(-(-476532465)) ^ 476543263).ToString();
            }
            else if ((-607363976 ^ -607362468).ToString().Equals(codice))
            {
                type = null;
                descr = (-594972178 ^ -594983414).ToString();
            }
            else if ((450221200 ^ 450226854).ToString().Equals(codice))
            {
                type = (-1737019316 ^ -1571108523 ^ 976078673).ToString();
                descr = (-1865798431 ^ -1865805135).ToString();
            }
            else if ((1888585628 ^ 1888598292).ToString().Equals(codice))
            {
                type = (unchecked(-178059057 + -300909585) ^ -478954972).ToString();
                descr = (unchecked(-(-1242834612)) ^ 1242830870).ToString();
            }
            else if ((625566001 ^ 625565673).ToString().Equals(codice))
            {
                type = (unchecked(-(441893791)) ^ -441908597).ToString();
                descr = (unchecked(-(277258912)) ^ -277257326).ToString();
            }
            else if ((-2018765458 ^ -2018760074).ToString().Equals(codice))
            {
                type = (unchecked(-38552648 - -135785074) ^ 97229056).ToString();
                descr = (191781380 ^ -1915439041 ^ -2034574381).ToString();
            }
            else if ((191781380 ^ -1915439041 ^ -2034574071).ToString().Equals(codice))
            {
                type = (unchecked(-2060632281 - 1290593396) ^ 943744503).ToString();
                descr = (876631118 >> 4 ^ 54803756).ToString();
            }
            else if ((-226336442 >> 6 ^ -3524919).ToString().Equals(codice))
            {
                type = (~-368946880 ^ 368939489).ToString();
                descr = (-52466801 << 4 ^ -839479586).ToString();
            }
            else if ((47238277 ^ -1042235934 ^ -1020244479).ToString().Equals(codice))
            {
                type = (-2018765458 ^ -2018760170).ToString();
                descr = (unchecked(-498435809 - -1553050735) ^ 1054611982).ToString();
            }
            else if ((-231771789 ^ -231780685).ToString().Equals(codice))
            {
                type = (-780974011 ^ -780961897).ToString();
                descr = (-574216903 << 3 ^ -298772974).ToString();
            }
            else if ((191781380 ^ -1915439041 ^ -2034589149).ToString().Equals(codice))
            {
                type = (-904786117 ^ -904769775).ToString();
                descr = (269245282 >> 6 ^ 4223327).ToString();
            }
            else if ((-1707044481 ^ -1707028211).ToString().Equals(codice))
            {
                type = (~583565453 ^ -583581706).ToString();
                descr = (-521072122 ^ -595154756 ^ 1014495798).ToString();
            }
            else if ((1143832549 ^ 760540113 ^ 1769592060).ToString().Equals(codice))
            {
                type = (354608832 << 2 ^ 1418451930).ToString();
                descr = (1407838146 >> 4 ^ 88006302).ToString();
            }
            else if ((-521072122 ^ -595154756 ^ 1014496170).ToString().Equals(codice))
            {
                type = (-2015551864 ^ -2015535190).ToString();
                descr = (unchecked(-687959725 + 393161478) ^ -294781581).ToString();
            }
            else if ((931956398 ^ 931973112).ToString().Equals(codice))
            {
                type = (unchecked(-1419438406 - 1532659241) ^ 1342886393).ToString();
                descr = (-995377030 ^ -995393270).ToString();
            }
            else if ((-521072122 ^ -595154756 ^ 1014496022).ToString().Equals(codice))
            {
                type = (1088473925 << 5 ^ 471410974).ToString();
                descr = (1407838146 >> 4 ^ 88006586).ToString();
            }
            else if ((-1865798431 ^ -1865781531).ToString().Equals(codice))
            {
                type = (315754346 >> 2 ^ 78951356).ToString();
                descr = (1900388707 ^ 1900405621).ToString();
            }
            else if ((1888585628 ^ 1888601552).ToString().Equals(codice))
            {
                type = (unchecked(-(441893791)) ^ -441905649).ToString();
                descr = (unchecked(-38552648 - -135785074) ^ 97248372).ToString();
            }
            else if ((47238277 ^ -1042235934 ^ -1020251373).ToString().Equals(codice))
            {
                // Null type with an empty description: send skips this procedure, so the
                // description is never used.
                type = null;
                descr = "";
            }
            else if ((66263638 ^ 66279632).ToString().Equals(codice))
            {
                type = (291966278 ^ 291983326).ToString();
                descr = (943991614 ^ 944007582).ToString();
            }
            else if ((-574216903 << 3 ^ -298751208).ToString().Equals(codice))
            {
                type = (-1422504079 << 2 ^ -1395032282).ToString();
                descr = (699500561 << 4 ^ -1692875782).ToString();
            }
            else if ((-1223993425 ^ -1224010569).ToString().Equals(codice))
            {
                type = (~583565453 ^ -583582632).ToString();
                descr = (unchecked(-(-1983454068)) ^ 1983469638).ToString();
            }
            else if ((-1865798431 ^ -1865781357).ToString().Equals(codice))
            {
                type = (-594972178 ^ -594988438).ToString();
                descr = (1995743779 ^ 1995760047).ToString();
            }
            else if ((-1376341166 ^ -1376325488).ToString().Equals(codice))
            {
                type = (-52466801 << 4 ^ -839451868).ToString();
                descr = (1051537980 << 5 ^ -710540196).ToString();
            }
            else if ((-1865798431 ^ -1865783049).ToString().Equals(codice))
            {
                type = (2106566707 ^ 2106584091).ToString();
                descr = (unchecked(-2060632281 - 1290593396) ^ 943726211).ToString();
            }
            else if ((unchecked(1402106468 - -1868651165) ^ -1024226959).ToString().Equals(codice))
            {
                // The branches from here through the similar ones below map their codes to a null
                // type, so send leaves all of them out.
                type = null;
                descr = "";
            }
            else if ((1407838146 >> 4 ^ 88005374).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((-1422504079 << 2 ^ -1395033776).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((-780680123 ^ -780697373).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(-1841944960 - -514312871) ^ -1327647329).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((904782349 ^ 904767175).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((1710235810 ^ 1710253182).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(1073818691 - -1263210699) ^ -1957922336).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((~583565453 ^ -583583118).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(-(-1242834612)) ^ 1242850214).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((-1253695440 ^ -1253677804).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((-926107774 ^ -926092620).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(-1841944960 - -514312871) ^ -1327647633).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((1361784214 ^ 1361799372).ToString().Equals(codice))
            {
                // A branch with a real type and description in the middle of the skipped codes;
                // this code is sent.
                type = (426668761 ^ 1091331028 ^ 1482839137).ToString();
                descr = (1175528287 ^ 641529956 ^ 1613602383).ToString();
            }
            else if ((1473743797 ^ 1473760769).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((1744281286 ^ 1744296704).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(-1826426083 + 1137886142) ^ -688524541).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((354608832 << 2 ^ 1418452714).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((-847057499 << 4 ^ -668033108).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(-1026808090 + 222946265) ^ -803844943).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((126651107 ^ 1922620177 ^ 1964251090).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(-(993965413)) ^ -993981271).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((-52466801 << 4 ^ -839450956).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((~-368946880 ^ 368961771).ToString().Equals(codice))
            {
                type = null;
                descr = "";
            }
            else if ((unchecked(-1841944960 - -514312871) ^ -1327646909).ToString().Equals(codice))
            {
                // From here on each listed code maps to both a type and a description, so send
                // includes it as a procedure item.
                type = (-2015551864 ^ -2015536898).ToString();
                descr = (-1180377791 ^ -1180375081).ToString();
            }
            else if ((1748707263 ^ 1748722113).ToString().Equals(codice))
            {
                type = (1051537980 << 5 ^ -710541040).ToString();
                descr = (unchecked(-(441893791)) ^ -441877767).ToString();
            }
            else if ((1143832549 ^ 760540113 ^ 1769591520).ToString().Equals(codice))
            {
                type = (354608832 << 2 ^ 1418452454).ToString();
                descr = (unchecked(-(-1983454068)) ^ 1983471002).ToString();
            }
            else if ((unchecked(1944142599 + -826966619) ^ 1117161346).ToString().Equals(codice))
            {
                type = (-166312698 ^ -166329786).ToString();
                descr = (1462440004 ^ 1339067925 ^ 419158297).ToString();
            }
            else if ((1088473925 << 5 ^ 471412520).ToString().Equals(codice))
            {
                type = (-978227480 ^ -978245262).ToString();
                descr = (-192320645 >> 6 ^ -2989553).ToString();
            }
            else if ((-2015551864 ^ -2015536792).ToString().Equals(codice))
            {
                type = (unchecked(-(981135656)) ^ -981120726).ToString();
                descr = (-1865798431 ^ -1865782501).ToString();
            }
            else if ((unchecked(-(277258912)) ^ -277277354).ToString().Equals(codice))
            {
                type = (unchecked(-(1646805616)) ^ -1646791208).ToString();
                descr = (unchecked(-425813082 - -2075950362) ^ 1650151568).ToString();
            }
            else if ((-607363976 ^ -607382284).ToString().Equals(codice))
            {
                type = (-1994052398 ^ 1546889271 ^ -719926149).ToString();
                descr = (unchecked(-2060632281 - 1290593396) ^ 943723029).ToString();
            }
            else if ((1786994214 ^ 1786975936).ToString().Equals(codice))
            {
                type = (unchecked(-(277258912)) ^ -277277288).ToString();
                descr = (876631118 >> 4 ^ 54807620).ToString();
            }
            else if ((~583565453 ^ -583584178).ToString().Equals(codice))
            {
                type = (-604617225 ^ -604631879).ToString();
                descr = (-1253695440 ^ -1253676698).ToString();
            }
            else if ((-1324002285 << 5 ^ 581618664).ToString().Equals(codice))
            {
                type = (426668761 ^ 1091331028 ^ 1482840215).ToString();
                descr = (-802972554 ^ -802957870).ToString();
            }
            else if ((unchecked(-1826426083 + 1137886142) ^ -688521465).ToString().Equals(codice))
            {
                type = (-344708909 << 2 ^ -1378817374).ToString();
                descr = (-2141554939 ^ -2141569283).ToString();
            }
            else if ((1710235810 ^ 1710254748).ToString().Equals(codice))
            {
                type = (-1324002285 << 5 ^ 581617712).ToString();
                descr = (1888585628 ^ 1888603590).ToString();
            }
            else if ((unchecked(-(-1104794932)) ^ 1104781214).ToString().Equals(codice))
            {
                type = (unchecked(-(-1242834612)) ^ 1242852360).ToString();
                descr = (-226336442 >> 6 ^ -3521725).ToString();
            }
            else if ((-780680123 ^ -780693691).ToString().Equals(codice))
            {
                type = (unchecked(1996456219 + 255209230) ^ -2043282629).ToString();
                descr = (804996117 ^ 804982537).ToString();
            }
            else if ((-1485405519 << 6 ^ -576657616).ToString().Equals(codice))
            {
                type = (-439509842 >> 3 ^ -54921193).ToString();
                descr = (1302541261 ^ 1302558785).ToString();
            }
            else if ((unchecked(-(993965413)) ^ -993984151).ToString().Equals(codice))
            {
                type = (1302541261 ^ 1302560713).ToString();
                descr = (672553022 >> 4 ^ 42019213).ToString();
            }
            else if ((291966278 ^ 291979536).ToString().Equals(codice))
            {
                type = (8869244 ^ 8853780).ToString();
                descr = (1748707263 ^ 1748724685).ToString();
            }
            else if ((-995377030 ^ -995390308).ToString().Equals(codice))
            {
                type = (-2118384332 ^ -2118366772).ToString();
                descr = (unchecked(1996456219 + 255209230) ^ -2043282133).ToString();
            }
            else if ((unchecked(-1419438406 - 1532659241) ^ 1342889411).ToString().Equals(codice))
            {
                type = (unchecked(1073818691 - -1263210699) ^ -1957924758).ToString();
                descr = (1744281286 ^ 1744294824).ToString();
            }
            else if ((unchecked(-(-845425875)) ^ 845439343).ToString().Equals(codice))
            {
                type = (-932987711 ^ -932974321).ToString();
                descr = (-594972178 ^ -594985930).ToString();
            }
            else if ((2109175319 ^ 2109159485).ToString().Equals(codice))
            {
                type = (-780680123 ^ -780694919).ToString();
                descr = (454192758 >> 5 ^ 14212405).ToString();
            }
            else if ((-439509842 >> 3 ^ -54919875).ToString().Equals(codice))
            {
                type = (2109175319 ^ 2109159597).ToString();
                descr = (2123872269 ^ 2123888329).ToString();
            }
            else if ((-52466801 << 4 ^ -839452678).ToString().Equals(codice))
            {
                type = (1473743797 ^ 1473758377).ToString();
                descr = (unchecked(1402106468 - -1868651165) ^ -1024228825).ToString();
            }
            else if ((-1865798431 ^ -1865784479).ToString().Equals(codice))
            {
                type = (-780974011 ^ -780990505).ToString();
                descr = (1473743797 ^ 1473758249).ToString();
            }
            else if ((~-368946880 ^ 368967303).ToString().Equals(codice))
            {
                type = (unchecked(-178059057 + -300909585) ^ -478948108).ToString();
                descr = (unchecked(-425813082 - -2075950362) ^ 1650149524).ToString();
            }
            else if ((1888585628 ^ 1888605984).ToString().Equals(codice))
            {
                type = (unchecked(-1026808090 + 222946265) ^ -803841423).ToString();
                descr = (-344708909 << 2 ^ -1378815084).ToString();
            }
            else if ((-166312698 ^ -166325172).ToString().Equals(codice))
            {
                type = (-780680123 ^ -780692199).ToString();
                descr = (unchecked(-(-845425875)) ^ 845446581).ToString();
            }
            else if ((1900277339 ^ 1900265453).ToString().Equals(codice))
            {
                type = (931956398 ^ 931977062).ToString();
                descr = (-926107774 ^ -926095792).ToString();
            }
            else if ((-1308920084 >> 4 ^ -81795722).ToString().Equals(codice))
            {
                type = (842291567 ^ 842271557).ToString();
                descr = (406334703 << 6 ^ 235629044).ToString();
            }
            else if ((-1697160161 ^ 1146993007 ^ -561344758).ToString().Equals(codice))
            {
                type = (unchecked(-2060632281 - 1290593396) ^ 943720511).ToString();
                descr = (-1485405519 << 6 ^ -576651562).ToString();
            }
            else if ((-1485405519 << 6 ^ -576651634).ToString().Equals(codice))
            {
                type = (unchecked(-(993965413)) ^ -993978245).ToString();
                descr = (unchecked(-1026808090 + 222946265) ^ -803841963).ToString();
            }
            else if ((1407838146 >> 4 ^ 88001872).ToString().Equals(codice))
            {
                type = (unchecked(-(-555931148)) ^ 555910450).ToString();
                descr = (-114819288 ^ -114840480).ToString();
            }
            else if ((-1582203026 ^ -1582224156).ToString().Equals(codice))
            {
                type = (-2118384332 ^ -2118363480).ToString();
                descr = (-114819288 ^ -114840434).ToString();
            }
            else if ((2123872269 ^ 2123885547).ToString().Equals(codice))
            {
                type = (1051537980 << 5 ^ -710536072).ToString();
                descr = (unchecked(-(-476532465)) ^ 476519155).ToString();
            }
            else if ((426668761 ^ 1091331028 ^ 1482835299).ToString().Equals(codice))
            {
                type = (-904786117 ^ -904766533).ToString();
                descr = (-515561686 ^ -515542112).ToString();
            }
            else if ((unchecked(-(993965413)) ^ -993976745).ToString().Equals(codice))
            {
                type = (-604617225 ^ -604630743).ToString();
                descr = (1051537980 << 5 ^ -710536344).ToString();
            }
            else if ((~-1381123999 ^ 1381110284).ToString().Equals(codice))
            {
                type = (unchecked(-1419438406 - 1532659241) ^ 1342883125).ToString();
                descr = (-1223993425 ^ -1224015359).ToString();
            }
            else if ((426668761 ^ 1091331028 ^ 1482835813).ToString().Equals(codice))
            {
                type = (-434302845 >> 5 ^ -13582594).ToString();
                descr = (-780680123 ^ -780692799).ToString();
            }
            else if ((-780974011 ^ -780984699).ToString().Equals(codice))
            {
                type = (-652335105 >> 3 ^ -81554899).ToString();
                descr = (406334703 << 6 ^ 235629852).ToString();
            }
            else if ((1341067631 ^ 1341081203).ToString().Equals(codice))
            {
                type = (-1582203026 ^ -1582225344).ToString();
                descr = (~-1087491136 ^ 1087478535).ToString();
            }
            else if ((1175528287 ^ 641529956 ^ 1613597763).ToString().Equals(codice))
            {
                type = (unchecked(-178059057 + -300909585) ^ -478948556).ToString();
                descr = (-671810616 ^ 29129930 ^ -699871082).ToString();
            }
            else
            {
                type = null;
                descr = null;
            }
        }

        /// <summary>
        /// Serializes the request to XML text for the logs. StringWriter reports UTF-16, so the XML
        /// declaration names that encoding.
        /// </summary>
        private string SerializeRequest(Pip pip)
        {
            // A serializer is created on every call. Serialization errors propagate to
            // SendRequest's finally block.
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Pip));
            string result;
            using (StringWriter stringWriter = new StringWriter())
            {
                xmlSerializer.Serialize(stringWriter, pip);
                result = stringWriter.ToString();
            }
            return result;
        }

        /// <summary>
        /// Serializes the service reply in the same way as the request, for the response logger and
        /// the debug log.
        /// </summary>
        private string SerializeResponse(ResponsePip resp)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(ResponsePip));
            string result;
            using (StringWriter stringWriter = new StringWriter())
            {
                xmlSerializer.Serialize(stringWriter, resp);
                result = stringWriter.ToString();
            }
            return result;
        }
    }
}
