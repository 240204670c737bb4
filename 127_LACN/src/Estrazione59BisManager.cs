/*
 * Collects, for one doctor and a date range, the patients with hospital stays, PPIP-type items and
 * visits read from the IMillewin source, builds an ASL-specific XML report from them, and then
 * saves it to a file, queues it in a local SQLite queue or sends it to the ASL's service. Enter
 * rejects unsupported ASL codes. GetAssistiti merges the three kinds of record into one entry per
 * patient and can keep only consenting patients. GeneraXml picks an IXmlManager by ASL code, and
 * EstraiFlussi59Bis uses GetSendMode to choose which sender method to call. The ASL code, the
 * doctor, the read flags and the outcome text are instance state, so overloads that take a user or
 * flags affect later calls on the same instance.
 */
using System.Collections.Generic;
using Elvetia.Millewin.Contract;
using Beans;
using System.ServiceModel;
using System.Xml;
using System;
using System.IO;
using System.Text;
using Elvetia.Queue.Consumer;
using Elvetia.Queue.Consumer.Dao;
using LACN.Lordanor59BisServiceReference;
using Elvetia.Log;
using System.Xml.Serialization;
using Utility;
using QueueParameter = Beans.Commons.QueueParameter;

namespace LACN
{
    /// <summary>
    /// Estrazione e invio dei flussi 59bis
    /// </summary>
    public class Estrazione59BisManager : IDisposable
    {
        //#########################################
        // Constants
        public const String ASL_BELLUNO = "101";
        /// <summary>
        /// Each code is an exact three-character string compared ordinally, so a value such as
        /// "0101" or "101 " matches none of them. There are no constants for 111, 113 or 119, so
        /// those codes fail CheckASL.
        /// </summary>
        public const String ASL_FELTRE = "102";
        public const String ASL_BASSANO = "103";
        public const String ASL_THIENE = "104";
        public const String ASL_VALRELOR = "105";
        public const String ASL_VICENZA = "106";
        public const String ASL_CONEGLIANO = "107";
        public const String ASL_ASOLO = "108";
        public const String ASL_CALSADEX = "109";
        public const String ASL_VENETOORIENTALE = "110";
        public const String ASL_VENEZIANA = "112";
        public const String ASL_CHIOGGIA = "114";
        public const String ASL_ALTAPADOVANA = "115";
        public const String ASL_PADOVA = "116";
        /// <summary>
        /// Padova has a constant but is turned away by Enter before CheckASL runs, and
        /// GetXmlManager has no manager for it.
        /// </summary>
        public const String ASL_ESTE = "117";
        public const String ASL_LORDANOR = "118"; // La selezione è fatta in base a queste asl:
                                                // 118 - OSPEDALE LORDANOR
                                                // 114 - OSPEDALE CHIOGGIA
        public const String ASL_VERONA = "120";
        public const String ASL_LEGNAGO = "121";
        public const String ASL_BUSSOLENGO = "122";
        //#########################################

        private const string PROVIDER_NAME = "System.Data.SQLite";
                
        /// <summary>
        /// Source of every read here: visits, PPIP items, hospital stays, patient details, town
        /// codes and endpoint options. It also supplies the region code through its User that the
        /// X1V1 proxy is initialised with.
        /// </summary>
        private IMillewin millewin;
        /// <summary>
        /// Set through the write-only Log property and read only by X1v1Send, which copies it to
        /// the proxy and also writes the outgoing XML to a file when it is true.
        /// </summary>
        private bool log = false;
        /// <summary>
        /// Folder for the X1V1 proxy log and for the attachment copy X1v1Send writes. It is only
        /// used when log is true.
        /// </summary>
        private string logdir;

        /// <summary>
        /// Without an ASL code, CodiceAsl falls back to Globals.User for every check, manager
        /// choice and send decision.
        /// </summary>
        public Estrazione59BisManager(IMillewin value)
        {
            this.millewin = value;
        }

        // The flow screens (160) give the ASL code to work for (the associate's displayed code or
        // the user's own) and, per call, the doctor the flow is for; without them the check
        // reads Globals.User, as before.
        private string aslCode;
        /// <summary>
        /// Stays null until SetUtente receives a non-null user. The Read methods test this field,
        /// not the Utente property, to decide whether to filter by doctor.
        /// </summary>
        private ACNUser utente;
        /// <summary>
        /// These flags start true and are overwritten only by the seven-argument GetAssistiti. The
        /// values it sets therefore also apply to later calls of the three-argument overload on the
        /// same instance.
        /// </summary>
        private bool leggiRicoveri = true, leggiPpip = true, leggiVisite = true;
        /// <summary>
        /// Set by the ValreLor, Calsadex and Lordanor/Chioggia senders and cleared only by
        /// EstraiFlussi59BisConEsito. Other callers see whatever the last send left behind.
        /// </summary>
        private string esito;

        /// <summary>
        /// The given code takes precedence over Globals.User in CodiceAsl. A null here keeps the
        /// fallback.
        /// </summary>
        public Estrazione59BisManager(IMillewin value, string aslCode) : this(value)
        {
            this.aslCode = aslCode;
        }

        /// <summary>
        /// Every ASL branch in this class reads this property, apart from GetXmlManager, whose
        /// parameter of the same name hides it.
        /// </summary>
        private string CodiceAsl
        {
            get { return aslCode ?? Globals.User.CodiceAsl; }
        }

        /// <summary>
        /// Supplies the regional code, fiscal code, name and IdMw of the doctor the report and the
        /// sends are made for.
        /// </summary>
        private ACNUser Utente
        {
            get { return utente ?? Globals.User; }
        }

        /// <summary>
        /// A null user leaves any doctor set by an earlier call in place, so once a doctor is set
        /// it stays for the rest of the instance's life.
        /// </summary>
        private void SetUtente(User user)
        {
            if (user != null)
            {
                // Wraps the given User in an ACNUser so the Utente property can return it in place
                // of Globals.User.
                utente = new ACNUser(user);
            }
        }

        /// <summary>
        /// Write-only. It only takes effect in X1v1Send.
        /// </summary>
        public bool Log
        {
            set
            {
                this.log = value;
            }
        }

        /// <summary>
        /// Write-only. It must point at a usable folder whenever Log is set to true, because
        /// X1v1Send combines it into a file path.
        /// </summary>
        public string LogDir
        {
            set
            {
                this.logdir = value;
            }
        }

        /// <summary>
        /// Empty. The instance does not dispose the IMillewin it was given or anything else.
        /// </summary>
        public void Dispose()
        {
        }
                
        /// <summary>
        /// Funzione di controllo validazione entry, se non viene validata allora viene lanciata un eccezione
        /// </summary>
        public void Enter()
        {
            // Padova is tested first so it gets its own message. CheckASL would also reject it,
            // but with the generic list.
            if (CodiceAsl.Equals(ASL_PADOVA))
            {
                String msg = "Le funzioni di invio ADI e PPIP del MilleACN non sono al momento disponibili.";
                throw new Exception(msg);
            }
            // Any code not accepted by CheckASL throws with the list of supported ASLs and a
            // pointer to where the code is entered.
            if (!CheckASL())
            {
                String msg = "ATTENZIONE: Codice ASL non valido.\n" +
                                "La funzionalità è disponibile per le sole ASL:\n" +
                                "Ulss 1 Belluno, codice ASL: 101\n" +
                                "Ulss 2 Feltre, codice ASL: 102\n" +
                                "Ulss 3 Bassano del Grappa, codice ASL: 103\n" +
                                "Ulss 4 Thiene, codice ASL: 104\n" +
                                "Ulss 5 ValreLor, codice ASL: 105\n" +
                                "Ulss 6 Vicenza, codice ASL: 106\n" +
                                "Ulss 7 Conegliano, codice ASL: 107\n" +
                                "Ulss 8 Asolo, codice ASL: 108\n" +
                                "Ulss 9 Calsadex, codice ASL: 109\n" +
                                "Ulss 10 Veneto Orientale, codice ASL: 110\n" +
                                "Ulss 12 Veneziana, codice ASL: 112\n" +
                                "Ulss 14 Chioggia, codice ASL: 114\n" +
                                "Ulss 15 Alta Padovana, codice ASL: 115\n" +
                                "Ulss 17 Este, codice ASL: 117\n" +
                                "Ulss 18 Lordanor, codice ASL: 118\n" +
                                "Ulss 20 Verona, codice ASL: 120\n" +
                                "Ulss 21 Legnago, codice ASL: 121\n" +
                                "Ulss 22 Bussolengo, codice ASL: 122\n" +
                                "Verificare la correttezza del codice ASL inserito in Millewin (Medico -> Dati personali)";
                throw new Exception(msg);
            }
        }

        // Controllo ASL
        private bool CheckASL()
        {
            //#########################################
            // Blocco Entry solo per determinate USL
            if (CodiceAsl.Equals(ASL_BELLUNO))
            {
                // Eighteen codes are accepted: every constant except Padova. The branch order has
                // no effect because each test is an exact match on a distinct code.
                return true;
            }
            else if (CodiceAsl.Equals(ASL_FELTRE))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_BASSANO))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_THIENE))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_VALRELOR))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_VICENZA))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_CONEGLIANO))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_ASOLO))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_CALSADEX))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_VENETOORIENTALE))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_VENEZIANA))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_ALTAPADOVANA))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_ESTE))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_LORDANOR))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_VERONA))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_LEGNAGO))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_BUSSOLENGO))
            {
                return true;
            }
            else if (CodiceAsl.Equals(ASL_CHIOGGIA))
            {
                return true;
            }
            else
            {
                // Altrimenti
                return false;
            }
            //#########################################
        }

        /// <summary>
        /// Reads all three kinds. Because it passes true for each flag, it also restores flags that
        /// an earlier selective call had turned off.
        /// </summary>
        public List<Assistito59Bis> GetAssistiti(DateTime DataDa, DateTime DataA, PrivacyType Privacy, User user)
        {
            return GetAssistiti(DataDa, DataA, Privacy, user, true, true, true);
        }

        /// <summary>
        /// As above for the given doctor, reading only the kinds asked for: hospital stays, PPIP/ADI/ADP
        /// items, ordinary visits.
        /// </summary>
        public List<Assistito59Bis> GetAssistiti(DateTime DataDa, DateTime DataA, PrivacyType Privacy, User user, bool Ricoveri, bool Ppip, bool Visite)
        {
            // The doctor is set before reading, so the Read methods filter by this user's IdMw. A
            // null user keeps the previous doctor, or none.
            SetUtente(user);
            leggiRicoveri = Ricoveri;
            leggiPpip = Ppip;
            leggiVisite = Visite;
            // The remaining work is done by the three-argument overload, which uses the flags and
            // doctor just stored.
            return GetAssistiti(DataDa, DataA, Privacy);
        }

        public List<Assistito59Bis> GetAssistiti(DateTime DataDa, DateTime DataA, PrivacyType Privacy)
        {
            // Checked against the effective doctor, whether that is the one set through SetUtente
            // or Globals.User. This happens before any data is read.
            if (string.IsNullOrEmpty(Utente.CodiceRegionale))
            {
                throw new Exception("Non risulta valorizzato il campo Codice Regionale e/o CMG del Medico obbligatorio per accedere a questa funzionalità.");
            }

            // Each Read method receives this list and adds to it, so one patient found by several
            // readers ends up as a single entry holding all their records.
            List<Assistito59Bis> Assistiti = new List<Assistito59Bis>();
                                    
            DateTime start = DateTime.Now;
            Logger.Debug(this, "inizio lettura RICOVERI: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            // Hospital stays are read first, then PPIP items, then visits. A patient's entry is
            // created by the first reader that meets them and appears in the list in that order.
            // For example, a patient with one stay and two visits is created here and then gets
            // the visits appended by ReadVisite.
            if (leggiRicoveri) Assistiti = ReadRicoveri(DataDa, DataA, Assistiti);
            TimeSpan span = DateTime.Now - start;
            int seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "lettura RICOVERI terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura RICOVERI per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));

            Logger.Debug(this, "----------");
            start = DateTime.Now;
            Logger.Debug(this, "inizio lettura PPIP: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            // Skipped when the flag is false. The start and end log lines are still written either
            // way.
            if (leggiPpip) Assistiti = ReadPPIPs(DataDa, DataA, Assistiti);
            span = DateTime.Now - start;
            seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "lettura PPIP terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura PPIP per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));

            Logger.Debug(this, "----------");
            start = DateTime.Now;
            Logger.Debug(this, "inizio lettura VISITE: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            if (leggiVisite) Assistiti = ReadVisite(DataDa, DataA, Assistiti);
            span = DateTime.Now - start;
            seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "lettura VISITE terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura VISITE per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));

            // Non ci sono filtri quindi ritorno la lista completa
            if (Privacy == PrivacyType.None)
            {
                return Assistiti;
            }

            // Any PrivacyType other than None applies the same filter: only patients whose level
            // is PrivacyElettronicaUnicoConsenso are kept. Patients with any other level are left
            // out, together with all their records.
            List<Assistito59Bis> filtrati = new List<Assistito59Bis>();
            LivelloPrivacy lpLivelloPrivacy;

            // Filtro gli assistiti che hanno espresso il consenso
            foreach (Assistito59Bis assistito in Assistiti)
            {
                lpLivelloPrivacy = assistito.LivelloPrivacy;
                if (lpLivelloPrivacy == LivelloPrivacy.PrivacyElettronicaUnicoConsenso)
                {
                    filtrati.Add(assistito);
                }
            }

            // Ritorno gli assistiti per i quali mostro i dati
            return filtrati;
        }

        private List<Assistito59Bis> ReadVisite(DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
        {
            DateTime start = DateTime.Now;
            Logger.Debug(this, "----------");
            Logger.Debug(this, "inizio RECUPERO LISTA VISITE: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            // With no doctor set, the overload without an IdMw is called; otherwise only that
            // doctor's visits are requested.
            List<Visita> visite = utente == null ? millewin.GetListaVisite(DataDa, DataA) : millewin.GetListaVisite(DataDa, DataA, utente.IdMw);
            TimeSpan span = DateTime.Now - start;
            int seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "lettura LISTA VISITE terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura LISTA VISITE per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            Logger.Debug(this, "----------");

            start = DateTime.Now;

            Logger.Debug(this, "----------");
            Logger.Debug(this, "PREPARAZIONE DATI ASSISTITI VISITE: " + start.ToString("dd/MM/yyyy hh:mm:ss"));

            Assistito59Bis ass59Bis = null;
            foreach (Visita V in visite)
            {
                Logger.Debug(this, "ID PAZIENTE: " + V.IdPaziente);
                // Finds an existing entry by patient id, so repeated visits of one patient collect
                // on the same object.
                ass59Bis = GetAssistito(V.IdPaziente.IdStr, Assistiti);
                if (ass59Bis == null)
                {
                    // Only called when the patient is not yet in the list. A non-SSN patient
                    // returns null each time, so the patient lookup repeats for every visit of
                    // that patient.
                    ass59Bis = CreaAssistito(V.IdPaziente.IdStr);
                    if (ass59Bis != null)
                    {
                        Assistiti.Add(ass59Bis);
                    }
                    else
                    {
                        // The visit of a patient who could not be added is dropped.
                        continue;
                    }
                }

                ass59Bis.Visite.Add(V);
            }

            span = DateTime.Now - start;
            seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "PREPARAZIONE DATI ASSISTITI VISITE terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura DATI ASSISTITI VISITE per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            Logger.Debug(this, "----------");

            return Assistiti;
        }

        private List<Assistito59Bis> ReadPPIPs(DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
        {
            DateTime start = DateTime.Now;
            Logger.Debug(this, "----------");
            Logger.Debug(this, "inizio RECUPERO LISTA PPIP: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            // The same list type serves PPIP, ADI and ADP items. The doctor filter works the same
            // way as in ReadVisite.
            List<Visita> visite = utente == null ? millewin.GetListaPPIPAdiADp(DataDa, DataA) : millewin.GetListaPPIPAdiADp(DataDa, DataA, utente.IdMw);
            TimeSpan span = DateTime.Now - start;
            int seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "lettura LISTA PPIP terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura LISTA PPIP per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            Logger.Debug(this, "----------");

            start = DateTime.Now;

            Logger.Debug(this, "----------");
            Logger.Debug(this, "PREPARAZIONE DATI ASSISTITI PPIP: " + start.ToString("dd/MM/yyyy hh:mm:ss"));

            Assistito59Bis ass59Bis = null;
            foreach (Visita V in visite)
            {
                ass59Bis = GetAssistito(V.IdPaziente.IdStr, Assistiti);
                if (ass59Bis == null)
                {
                    ass59Bis = CreaAssistito(V.IdPaziente.IdStr);
                    if (ass59Bis != null)
                    {
                        Assistiti.Add(ass59Bis);
                    }
                    else
                    {
                        continue;
                    }
                }
                                
                // Items of type PPIP go to Ppips. Any other item returned by this call is stored
                // with the patient's visits, next to those ReadVisite adds.
                if (V is PPIP)
                {
                    ass59Bis.Ppips.Add(V as PPIP);
                }
                else
                {
                    ass59Bis.Visite.Add(V);
                }
            }

            span = DateTime.Now - start;
            seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "PREPARAZIONE DATI ASSISTITI PPIP terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura DATI ASSISTITI PPIP per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            Logger.Debug(this, "----------");

            return Assistiti;
        }

        private List<Assistito59Bis> ReadRicoveri(DateTime DataDa, DateTime DataA, List<Assistito59Bis> Assistiti)
        {
            DateTime start = DateTime.Now;
            Logger.Debug(this, "----------");
            Logger.Debug(this, "inizio RECUPERO LISTA RICOVERI: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            // The doctor filter works as for visits: no IdMw is passed unless SetUtente has stored
            // a doctor.
            List<Ricovero> ricoveri = utente == null ? millewin.GetListaRicoveri(DataDa, DataA) : millewin.GetListaRicoveri(DataDa, DataA, utente.IdMw);
            TimeSpan span = DateTime.Now - start;
            int seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "lettura LISTA RICOVERI terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura LISTA RICOVERI per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            Logger.Debug(this, "----------");

            start = DateTime.Now;

            Logger.Debug(this, "----------");
            Logger.Debug(this, "PREPARAZIONE DATI ASSISTITI RICOVERI: " + start.ToString("dd/MM/yyyy hh:mm:ss"));

            Assistito59Bis ass59Bis = null;
            foreach (Ricovero R in ricoveri)
            {
                ass59Bis = GetAssistito(R.IdPaziente.IdStr, Assistiti);
                if (ass59Bis == null)
                {
                    // Non-SSN patients give null here, and their stays are skipped.
                    ass59Bis = CreaAssistito(R.IdPaziente.IdStr);
                    if (ass59Bis != null)
                    {
                        Assistiti.Add(ass59Bis);
                    }
                    else
                    {
                        continue;
                    }
                }
                                
                // A patient's stays keep the order in which the IMillewin source returned them.
                ass59Bis.Ricoveri.Add(R);
            }

            span = DateTime.Now - start;
            seconds = span.Seconds;
            start = DateTime.Now;
            Logger.Debug(this, "PREPARAZIONE DATI ASSISTITI RICOVERI terminata in " + seconds.ToString());
            Logger.Debug(this, "fine lettura DATI ASSISTITI RICOVERI per flussi 59 bis: " + start.ToString("dd/MM/yyyy hh:mm:ss"));
            Logger.Debug(this, "----------");

            return Assistiti;
        }

        /// <summary>
        /// Public entry point for callers that hold an id object. Only its IdStr is used, so the
        /// result matches what the Read methods build.
        /// </summary>
        public Assistito59Bis CreaAssistito(Beans.Interface.IIdMw IdPaziente)
        {
            return CreaAssistito(IdPaziente.IdStr);
        }

        private Assistito59Bis CreaAssistito(string IdPazienteMw)
        {
            // The result is used without a null check. Each call makes a fresh lookup, and nothing
            // is cached between calls.
            Paziente paz = millewin.GetPazientePerFlussi(IdPazienteMw);
            // Patients who are not SSN-registered give null, and every caller treats that as
            // "leave this record out".
            if (paz.IsSSN == false)
            {
                return null;
            }

            Assistito59Bis a = new Assistito59Bis();
            a.Id = paz.Id;
            a.Cognome = paz.Cognome;
            a.Nome = paz.Nome;
            a.DataNascita = paz.DataNascita;
            a.CodiceFiscale = paz.CodiceFiscale;

            a.ComuneNascita = paz.ComuneNascita;
            // The birth town is looked up by the name stored on the patient. When several towns
            // match, the first one's cadastral and ISTAT codes are used. When none match, or the
            // name is empty, both codes stay unset.
            if (!string.IsNullOrEmpty(a.ComuneNascita))
            {
                List<Eu.Teltaza.MilleCommons.Beans.Comune> comuni = millewin.GetComuni(paz.ComuneNascita);
                if (comuni.Count > 0)
                {
                    a.ComuneNascitaCodiceCatastale = comuni[0].CodiceCatastale;
                    a.ComuneNascitaCodiceIstat = comuni[0].CodiceIstat;
                }
            }
            
            a.Sesso = paz.Sesso;
            a.LivelloPrivacy = paz.LivelloPrivacy;
            // Any error text from the patient lookup is carried on the entry for the report
            // builder or the screens to show.
            a.ErrorMessage = paz.ErrorMessage;
            
            return a;
        }

        /// <summary>
        /// A linear scan that returns the first entry whose Id equals the given string, or null.
        /// The find-or-create pattern in the Read methods keeps one entry per id, so the first
        /// match is the only one.
        /// </summary>
        private Assistito59Bis GetAssistito(string IdPaziente, List<Assistito59Bis> Assistiti)
        {
            foreach (Assistito59Bis ass59bis in Assistiti)
            {
                if (ass59bis.Id.Equals(IdPaziente))
                {
                    return ass59bis;
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses delivery per ASL. Calsadex, Lordanor and Chioggia use their own web service with
        /// username and password, and ValreLor uses one without login. Eight ASLs go through
        /// the X1V1 service, with the login mode asked from that service. Every other enabled ASL
        /// falls through to File, which sends nothing.
        /// </summary>
        public SendMode GetSendMode()
        {
            // Ulss 9 Calsadex, codice ASL: 109
            if (ASL_CALSADEX.Equals(CodiceAsl))
            {
                // The four web service codes and the eight X1V1 codes are all distinct, so the
                // order of these tests does not change the result.
                return new SendMode(SendModeType.WebService, LoginType.UsernamePassword);
            }

            // ASL5: OSPEDALE VALRELOR
            if (ASL_VALRELOR.Equals(CodiceAsl))
            {
                return new SendMode(SendModeType.WebService, LoginType.None);
            }

            // 118 : OSPEDALE LORDANOR
            if (ASL_LORDANOR.Equals(CodiceAsl))
            {
                return new SendMode(SendModeType.WebService, LoginType.UsernamePassword);
            }

            // 114 : OSPEDALE CHIOGGIA
            if (ASL_CHIOGGIA.Equals(CodiceAsl))
            {
                return new SendMode(SendModeType.WebService, LoginType.UsernamePassword);
            }

            // Ulss 1 Belluno, codice ASL: 101
            if (ASL_BELLUNO.Equals(CodiceAsl))
            {
                // Each X1V1 branch calls the X1V1 service to learn the login mode, so working out
                // the send mode for these ASLs needs that service to be reachable.
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }

            // Ulss 2 Feltre, codice ASL: 102
            if (ASL_FELTRE.Equals(CodiceAsl))
            {
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }

            // Ulss 4 Thiene, codice ASL: 104
            if (ASL_THIENE.Equals(CodiceAsl))
            {
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }

            // Ulss 7 Conegliano, codice ASL: 107
            if (ASL_CONEGLIANO.Equals(CodiceAsl))
            {
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }

            // Ulss 8 Asolo, codice ASL: 108
            if (ASL_ASOLO.Equals(CodiceAsl))
            {
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }

            // Ulss 10 Veneto Orientale, codice ASL: 110
            if (ASL_VENETOORIENTALE.Equals(CodiceAsl))
            {
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }
            
            // Ulss 17 Este codice ASL: 117
            if (ASL_ESTE.Equals(CodiceAsl))
            {
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }

            // Ulss 21 Legnago, codice ASL: 121
            if (ASL_LEGNAGO.Equals(CodiceAsl))
            {
                LoginType lt = GetX1V1LoginType();
                return new SendMode(SendModeType.X1V1, lt);
            }
            
            else
            {
                // Bassano, Vicenza, Veneziana, Alta Padovana, Verona and Bussolengo end here. For
                // them EstraiFlussi59Bis returns without sending once the XML is built.
                return new SendMode(SendModeType.File, LoginType.None);
            }
        }

        private LoginType GetX1V1LoginType()
        {
            // A new proxy is made for each query. It is set up for the region of the IMillewin
            // source's own User, not of the doctor chosen through SetUtente.
            X1V1.X1V1 X1V1Proxy = new X1V1.X1V1();
            // the gateway of the project the flow is queued under (DOGE), for the doctor's region
            X1V1Proxy.Init("DOGE", millewin.User.CodiceRegione);
            // Stays None for any login mode the switch does not list.
            LoginType loginType = LoginType.None;
            X1V1.LoginMode loginMode = X1V1Proxy.GetLoginMode();
            switch (loginMode)
            {
                case X1V1.LoginMode.Auto:
                    loginType = LoginType.None;
                    break;
                case X1V1.LoginMode.UsernamePassword:
                    loginType = LoginType.UsernamePassword;
                    break;
                case X1V1.LoginMode.Pincode:
                    // A PIN login maps to PasswordOnly, so X1v1Send later logs on with the
                    // password alone.
                    loginType = LoginType.PasswordOnly;
                    break;
            }
            return loginType;
        }

        /// <summary>
        /// The manager is chosen by a chain of independent ifs, and the last match would win. The
        /// codes are distinct, so at most one applies. Vicenza and Alta Padovana share
        /// XmlManager106, and Lordanor and Chioggia share XmlManager118. Padova has no manager, so
        /// xmlManager stays null for it.
        /// </summary>
        private XmlDocument GeneraXml(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA)
        {
            // The manager comes from the effective ASL code. GetXmlManager returns null for a code
            // it does not list, such as Padova, which Enter keeps out.
            IXmlManager xmlManager = GetXmlManager(CodiceAsl, null);

            // The report carries the doctor the caller gave (else Globals.User). The sending code
            // picks the ASL from CodiceAsl, so both are expected to describe the same doctor.
            return xmlManager.CreateXml(Utente, DataDa, DataA, assistiti);
        }

        /// <summary>
        /// The XML manager of the ASL code given (null for a code without one, e.g. Padova).
        /// </summary>
        public IXmlManager GetXmlManager(string CodiceAsl, SendMode sm)
        {
            // The parameter CodiceAsl hides the property, so every test below uses the argument. A
            // caller can therefore get the manager of any ASL, not only of this instance's code.
            IXmlManager xmlManager = null;

            // Ulss 1 Belluno, codice ASL: 101
            if (ASL_BELLUNO.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager101();
            }
            // Ulss 2 Feltre, codice ASL: 102
            if (ASL_FELTRE.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager102();
            }
            // Ulss 3 Bassano del Grappa, codice ASL: 103
            if (ASL_BASSANO.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager103();
            }
            // Ulss 4 Thiene, codice ASL: 104
            if (ASL_THIENE.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager104();
            }
            // Ulss 5 ValreLor, codice ASL: 105
            if (ASL_VALRELOR.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager105();
            }
            // Ulss 6 Vicenza, codice ASL: 106
            // Ulss 15 Alta Padovana, codice ASL: 115
            if (ASL_ALTAPADOVANA.Equals(CodiceAsl) || ASL_VICENZA.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager106();
            }
            // Ulss 12 Veneziana, codice ASL: 112
            if (ASL_VENEZIANA.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager112();
            }
            // Ulss 18 Lordanor, codice ASL: 118
            // Ulss 14 Chioggia, codice ASL: 114
            if (ASL_LORDANOR.Equals(CodiceAsl) || ASL_CHIOGGIA.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager118();
            }
            // Ulss 7 Conegliano, codice ASL: 107
            if (ASL_CONEGLIANO.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager107();
            }
            // Ulss 8 Asolo, codice ASL: 108
            if (ASL_ASOLO.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager108();
            }
            // Ulss 9 Calsadex, codice ASL: 109
            if (ASL_CALSADEX.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager109();
            }
            // Ulss 10 Veneto Orientale, codice ASL: 110
            if (ASL_VENETOORIENTALE.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager110();
            }
            // Ulss 17 Este, codice ASL: 117
            if (ASL_ESTE.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager117();
            }
            // Ulss 20 Verona, codice ASL: 120
            if (ASL_VERONA.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager120();
            }
            // Ulss 21 Legnago, codice ASL: 121
            if (ASL_LEGNAGO.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager121();
            }
            // Ulss 22 Bussolengo, codice ASL: 122
            if (ASL_BUSSOLENGO.Equals(CodiceAsl))
            {
                xmlManager = new XmlManager122();
            }

            return xmlManager;
        }

        private XmlDocument GeneraXml(DateTime DataDa, DateTime DataA, PrivacyType Privacy)
        {
            // The patients are read again here using the current flags and doctor, and the privacy
            // filter is applied. The list a screen may have shown earlier is not reused.
            List<Assistito59Bis> assistiti = GetAssistiti(DataDa, DataA, Privacy);
            return GeneraXml(assistiti, DataDa, DataA);
        }

        /// <summary>
        /// Accoda il flusso 59 bis per l'invio.
        /// </summary>
        /// <param name="assistiti"></param>
        /// <param name="DataDa"></param>
        /// <param name="DataA"></param>
        /// <param name="Username"></param>
        /// <param name="Password"></param>
        public void SaveFlussi59BisToQueue(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA, string Username, string Password, User user, SendMode sm)
        {
            // Only the doctor is taken from the extra arguments. The target is always the queue,
            // whatever SendMode is passed.
            SetUtente(user);
            SaveFlussi59BisToQueue(assistiti, DataDa, DataA, Username, Password);
        }

        public void SaveFlussi59BisToQueue(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA, string Username, string Password)
        {
            // The report is built before anything touches the queue, so a failure while building
            // it leaves no entry behind.
            System.Xml.XmlDocument doc = GeneraXml(assistiti, DataDa, DataA);

            #region CREO L'XML DEL FILE

            // Preparo l'xml da accodare per invio flussi

            X1V1.X1V1 X1V1Proxy = new X1V1.X1V1();
            X1V1.Medico Medico = new X1V1.Medico();
            Medico.CodiceFiscale = Utente.CodiceFiscale;
            Medico.CodiceRegionale = Utente.CodiceRegionale;
            Medico.Cognome = Utente.Cognome;
            Medico.Nome = Utente.Nome;
            // The metadata document uses the same document type and code strings as X1v1Send, and
            // carries the doctor's fiscal code, regional code and name.
            string xmlFileMetadati = X1V1Proxy.CreateDocument(Medico, "PATIENT_ACN", "rv_tc_200000");

            #endregion

            #region ACCODO L'XML DEL FILE

            // Accodo il file xml pazienti con i parametri per l'invio flussi

            string connectionString = "Data Source="+System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "queue.db3") + ";Version=3;";
            // The DAO is disposed at the end of the block, so the connection is released even when
            // Create fails.
            using (IQueueDao dao = new SQLiteQueueDao(PROVIDER_NAME, connectionString))
            {
                List<QueueParameter> parametri = new List<QueueParameter>();
                // The service name, the credentials as given and the metadata document travel as
                // parameters encoded into DataSend, and the report itself goes into Data.
                parametri.Add(new QueueParameter("servizio", "SAT59BIS"));
                parametri.Add(new QueueParameter("user", Username));
                parametri.Add(new QueueParameter("password", Password));
                parametri.Add(new QueueParameter("file_di_metadati", xmlFileMetadati));

                QueueEntry entry = new QueueEntry();
                entry.ProjectName = "DOGE";
                // New entries are created with status "N" under the DOGE project and tied to the
                // doctor through UserIdMw.
                entry.Status = "N";
                entry.DataSend = Elvetia.Queue.Consumer.QueueUtils.EncodeParameters(parametri);
                entry.Data = doc.InnerXml;
                entry.UserIdMw = Utente.IdMw;
                dao.Create(entry);
            }

            #endregion
        }

        /// <summary>
        /// Sets the doctor and saves the report to Filename. The SendMode argument plays no part in
        /// the file path.
        /// </summary>
        public void EstraiFlussi59Bis(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA, string Filename, User user, SendMode sm)
        {
            SetUtente(user);
            EstraiFlussi59Bis(assistiti, DataDa, DataA, Filename);
        }

        /// <summary>
        /// Sets the doctor and then sends. The channel is worked out again by GetSendMode inside
        /// the five-argument overload, not taken from sm.
        /// </summary>
        public void EstraiFlussi59Bis(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA, string Username, string Password, User user, SendMode sm)
        {
            SetUtente(user);
            EstraiFlussi59Bis(assistiti, DataDa, DataA, Username, Password);
        }

        /// <summary>
        /// Sends as above and returns the outcome text the service replied with (empty when the
        /// channel gives none, as X1V1 or File).
        /// </summary>
        public string EstraiFlussi59BisConEsito(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA, string Username, string Password, User user, SendMode sm)
        {
            // Cleared first so a channel that reports nothing yields an empty string rather than a
            // previous outcome. If a sender throws, the exception propagates and nothing is
            // returned.
            esito = string.Empty;
            EstraiFlussi59Bis(assistiti, DataDa, DataA, Username, Password, user, sm);
            return esito;
        }

        public void EstraiFlussi59Bis(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA, string Filename)
        {
            // Builds the report from the given list as is, without re-reading or filtering, and
            // writes it to the path given.
            XmlDocument doc = GeneraXml(assistiti, DataDa, DataA);
            doc.Save(Filename);
        }

        public void EstraiFlussi59Bis(List<Assistito59Bis> assistiti, DateTime DataDa, DateTime DataA, string Username, string Password)
        {
            XmlDocument doc = GeneraXml(assistiti, DataDa, DataA);
            // The report is built before the channel is chosen. For X1V1 ASLs choosing the channel
            // calls the X1V1 service, so a report-building failure stops things before any network
            // call.
            SendMode sm = GetSendMode();

            switch (sm.Type)
            {
                case SendModeType.WebService:
                    // GetSendMode returns WebService only for Calsadex, ValreLor, Lordanor and
                    // Chioggia, so exactly one of these three senders runs.
                    if (ASL_CALSADEX.Equals(CodiceAsl))
                    {
                        Asl109Send(doc, Username, Password);
                    }
                    if (ASL_VALRELOR.Equals(CodiceAsl))
                    {
                        Asl105Send(doc);
                    }
                    if (ASL_LORDANOR.Equals(CodiceAsl) || ASL_CHIOGGIA.Equals(CodiceAsl))
                    {
                        Asl118_114Send(doc, Username, Password, DataDa);
                    }
                    break;
                case SendModeType.X1V1:
                    X1v1Send(doc, sm, Username, Password);
                    break;
                case SendModeType.File:
                    // For the File mode the built report is discarded and nothing is sent. Callers
                    // that want a file use the Filename overloads.
                    return;
            }
        }

        public void EstraiFlussi59Bis(DateTime DataDa, DateTime DataA, PrivacyType Privacy, string Filename)
        {
            // Reads and filters the patients itself, so the flags and doctor already stored on the
            // instance decide what goes into the file.
            XmlDocument doc = GeneraXml(DataDa, DataA, Privacy);
            doc.Save(Filename);
        }

        public void EstraiFlussi59Bis(DateTime DataDa, DateTime DataA, PrivacyType Privacy, string Username, string Password)
        {

            // Same flow as the list-based overload above, except that the patients are read here
            // with the privacy filter first.
            XmlDocument doc = GeneraXml(DataDa, DataA, Privacy);
            SendMode sm = GetSendMode();

            switch (sm.Type)
            {
                case SendModeType.WebService:
                    if (ASL_CALSADEX.Equals(CodiceAsl))
                    {
                        Asl109Send(doc, Username, Password);
                    }
                    if (ASL_VALRELOR.Equals(CodiceAsl))
                    {
                        Asl105Send(doc);
                    }
                    if (ASL_LORDANOR.Equals(CodiceAsl) || ASL_CHIOGGIA.Equals(CodiceAsl))
                    {
                        Asl118_114Send(doc, Username, Password, DataDa);
                    }
                    break;
                case SendModeType.X1V1:
                    X1v1Send(doc, sm, Username, Password);
                    break;
                case SendModeType.File:
                    return;
            }
        }

        /// <summary>
        /// Sends the report to the ValreLor connector under the doctor's fiscal code, which
        /// must be set. A configured option overrides the default endpoint.
        /// </summary>
        private void Asl105Send(System.Xml.XmlDocument doc)
        {
            //#################################
            // Codice Fiscale Medico
            if (string.IsNullOrEmpty(Utente.CodiceFiscale))
            {
                throw new Exception("Codice Fiscale Medico NON impostato");
            }
            //#################################

            LACN.ValreLor59BisServiceReference.MmgConnectorClient p = new ValreLor59BisServiceReference.MmgConnectorClient();

            // A non-empty option value replaces the built-in production endpoint, which lets the
            // address be redirected without a code change.
            String endpoint = millewin.GetOpzione(TipoOpzione.VALORE, "mw_acn\\59bis_urltest_valrelor");
            if (string.IsNullOrEmpty(endpoint))
            {
                //#################################
                // Produzione
                endpoint = "http://mmgconnector.example:8080/axis/services/MmgConnector";
            }
            p.Endpoint.Address = new EndpointAddress(endpoint);

            // A self-closing MSH element, in either spelling, is rewritten as an explicit start
            // and end tag pair before the text is sent.
            string packed = doc.InnerXml;
            packed = packed.Replace("<MSH/>", "<MSH></MSH>");
            packed = packed.Replace("<MSH />", "<MSH></MSH>");

            string logfile = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log", "59bis_105.log");
            string logfileR = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log", "59bis_105__R.log");

            // The outgoing XML and the raw reply are written to two log files under a log folder
            // in the base directory.
            Elvetia.Log.Logger.Info(logfile, packed);
            // The message goes out under the service name SA59BIS and the doctor's fiscal code.
            // The reply comes back as a string.
            string result = p.sendMessageA("SA59BIS", Utente.CodiceFiscale, packed);
            Elvetia.Log.Logger.Info(logfileR, result);
            // Stored before the reply is checked, so even a rejected send leaves the full reply
            // text as the outcome.
            esito = result;

            // An empty reply is treated as success and is not parsed.
            if (!string.IsNullOrEmpty(result))
            {
                XmlDocument response = new XmlDocument();
                // With no resolver, parsing the reply does not fetch any external DTD or entity.
                response.XmlResolver = null;
                response.LoadXml(result);
                System.Xml.XmlNamespaceManager xmlns = new System.Xml.XmlNamespaceManager(response.NameTable);
                // The reply is HL7 v2 XML, so every element is queried with this namespace bound
                // to the hl7 prefix.
                xmlns.AddNamespace("hl7", "urn:hl7-org:v2xml");

                // MSA.1 holds the acknowledgement code. Only "AA" counts as accepted, and any
                // other value throws with the code and text read from MSA.6.
                string ACK = response.SelectSingleNode("hl7:ACK/hl7:MSA/hl7:MSA.1", xmlns).InnerText;
                if (!"AA".Equals(ACK))
                {
                    String codice = response.SelectSingleNode("//hl7:ACK/hl7:MSA/hl7:MSA.6/hl7:CE.1", xmlns).InnerText;
                    String descrizione = response.SelectSingleNode("//hl7:ACK/hl7:MSA/hl7:MSA.6/hl7:CE.2", xmlns).InnerText;
                    throw new Exception("Errore nell'invio dei dati: [" + codice + "] " + descrizione);
                }
            }
        }

        private void Asl109Send(XmlDocument doc, string Username, string Password)
        {
            //#################################
            // Codice Fiscale Medico
            if (string.IsNullOrEmpty(Utente.CodiceFiscale))
            {
                throw new Exception("Codice Fiscale Medico NON impostato");
            }
            //#################################
            LACN.Calsadex59BisServiceReference.Servizio59BISImplClient p = new Calsadex59BisServiceReference.Servizio59BISImplClient();

            // As with ValreLor, a non-empty option overrides the built-in production endpoint.
            String endpoint = millewin.GetOpzione(TipoOpzione.VALORE, "mw_acn\\59bis_urltest_calsadex");
            if (string.IsNullOrEmpty(endpoint))
            {
                //#################################
                // Produzione
                endpoint = "http://10.5.10.127:8080/MIR/services/servizio59BISWS";
            }
            p.Endpoint.Address = new EndpointAddress(endpoint);

            #region Setup


            string workingDir = AppDomain.CurrentDomain.BaseDirectory; // Niente blocca la scrittura in qeusta cartella
            string workingDirSogei = Path.Combine(workingDir, "SOGEI");

            // The file names are fixed, so each send overwrites the previous XML and zip in the
            // same folder.
            string fileName = "59bisCalsadex.xml";
            string fileZip = "59bisCalsadex.zip";
            string fullpath = Path.Combine(workingDirSogei, fileName);
            string fullpathZip = Path.Combine(workingDirSogei, fileZip);
            // Salvo il file
            doc.Save(fullpath);
            // Lo Zippo
            Zip.ZipFile(fullpath, fullpathZip, false);
            // Linka il file zippato al disco
            FileStream fs = new FileStream(fullpathZip, FileMode.Open, FileAccess.Read);
            // Leggo il file zippato
            BinaryReader sr = new BinaryReader(fs);
            // Ottengo la length
            Int64 flength = new FileInfo(fullpathZip).Length;
            // Reads the whole zip into memory, using the length reported by FileInfo as the byte
            // count.
            byte[] data = sr.ReadBytes((int)flength);
            sr.Close();

            //#################################
            // Log
            string logfile = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log", "59bis_109_.log");
            string logfileR = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log", "59bis_109_R.log");
            // The bytes sent and the bytes received are each written to their own log file.
            Elvetia.Log.Logger.Info(logfile, data);
            #endregion

            // The ASL code is sent as the Calsadex constant. The reply is UTF-8 XML with a result
            // element, and only codiceErrore "000" counts as success; anything else throws with
            // descrizioneErrore.
            byte[] resp = p.invioTracciato(Utente.CodiceFiscale, Username, Password, ASL_CALSADEX, data);
            Elvetia.Log.Logger.Info(logfileR, resp);
            // The reply bytes are decoded as UTF-8 before parsing, and no external resources are
            // resolved.
            string response = Encoding.UTF8.GetString(resp);
            XmlDocument strResponse = new XmlDocument();
            strResponse.XmlResolver = null;
            strResponse.LoadXml(response);
            string codiceErrore = strResponse.SelectSingleNode("//result/codiceErrore").InnerText;
            string descrizioneErrore = strResponse.SelectSingleNode("//result/descrizioneErrore").InnerText;
            // The error description is kept as the outcome even on success, where it holds
            // whatever text the service put there.
            esito = descrizioneErrore;

            if (!"000".Equals(codiceErrore))
            {
                throw new Exception("Errore nell'invio del flusso: " + descrizioneErrore);
            }
        }

        /// <summary>
        /// Sends to the Lordanor/Chioggia service. Only Lordanor reads an override option; Chioggia
        /// always uses its built-in address. For any other code the endpoint would stay empty and
        /// EndpointAddress would throw.
        /// </summary>
        private void Asl118_114Send(XmlDocument doc, string Username, string Password, DateTime DataDa)
        {
            //#################################
            // Codice Fiscale Medico
            if (string.IsNullOrEmpty(Utente.CodiceFiscale))
            {
                throw new Exception("Codice Fiscale Medico NON impostato");
            }
            //#################################

            LACN.Lordanor59BisServiceReference.FlussoMMGWSClient p = new Lordanor59BisServiceReference.FlussoMMGWSClient();
            
            // Starts empty so that Chioggia, which reads no option, always falls back to its
            // built-in endpoint.
            string endpoint = string.Empty;
            if (ASL_LORDANOR.Equals(CodiceAsl))
            {
                endpoint = millewin.GetOpzione(TipoOpzione.VALORE, "mw_acn\\59bis_urlTest_Lordanor");
            }

            if (string.IsNullOrEmpty(endpoint))
            {
                if (ASL_LORDANOR.Equals(CodiceAsl))
                {
                    endpoint = "http://10.150.8.53/FlussoContattiMMGws/services/FlussoMMGWSImplService.FlussoMMGWSPort/";
                }
                if (ASL_CHIOGGIA.Equals(CodiceAsl))
                {
                    endpoint = "http://10.10.16.39/FlussoContattiMMGws/services/FlussoMMGWSImplService.FlussoMMGWSPort/";
                }
            }
            p.Endpoint.Address = new EndpointAddress(endpoint);

            // The chosen address is logged so the endpoint actually used can be checked
            // afterwards.
            Logger.Debug(this, "ENDPOINT ADDRESS: " + p.Endpoint.Address);
            
            // Salvataggio
            string workingDir = AppDomain.CurrentDomain.BaseDirectory; // Niente blocca la scrittura in qeusta cartella
            string workingDirSogei = Path.Combine(workingDir, "SOGEI");

            // Nome file: codice regionale e mese di estrazione
            string fileName = Utente.CodiceRegionale + DataDa.ToString("yyyyMM");
            string fullpath = Path.Combine(workingDirSogei, fileName + ".xml");

            // Salvo il file xml
            doc.Save(fullpath);
            Logger.Debug(this, "File XML generato: " + fullpath);

            // Definizione parametri invio
            flussoRequest request = new flussoRequest();
            request.password = Password;
            request.username = Username;
            // Sent unzipped as text/xml, with the file name the service will see and the MMG flow
            // type.
            request.zipped = false;
            // The request data is produced from the saved file, not from the in-memory document,
            // so what is sent matches the file on disk.
            byte[] data = GenericUtils.EncodeAsBinary(fullpath);
            request.data = data;
            request.fileName = fileName + ".xml";
            request.mimeType = "text/xml";
            request.tipoFlusso = tipoFlusso.MMG;

            // Invio file
            flussoResponse resp = p.invioFlusso(request);
            Logger.Debug(this, "Response codice: " + resp.codice);
            Logger.Debug(this, "Response descrizione: " + resp.descrizione);

            // Only code "04" is success. The description becomes the outcome and the method
            // returns.
            if ("04".Equals(resp.codice))
            {
                // "04" - Flusso Elaborato
                esito = resp.descrizione;
                return;
            }
            if ("06".Equals(resp.codice))
            {
                // For code "06" a hint about extracting a whole month is put in front of the
                // service's description before the error is raised.
                resp.descrizione = "Verificare di aver indicato come periodo di estrazione l'intero mese.\n" + resp.descrizione;
            }

            // When the reply lists errors, they are serialised to an XML file next to the report,
            // named with an _Errori suffix, and the message points the user to it.
            if (resp.errori != null)
            {
                //#################################
                // Salvataggio Errori
                XmlSerializer xml = new XmlSerializer(resp.errori.GetType());
                using (StringWriter sww = new StringWriter())
                {
                    //#########################
                    // Serialize
                    xml.Serialize(sww, resp.errori);
                    XmlReader reader = XmlReader.Create(new StringReader(sww.ToString()));
                    XmlDocument errorDoc = new XmlDocument();
                    errorDoc.Load(reader);
                    errorDoc.Save(Path.Combine(workingDirSogei, fileName + "_Errori.xml"));
                    //#########################
                }
                resp.descrizione = "Per verificare il dettaglio degli errori consultare il file: '\n" + Path.Combine(workingDirSogei, fileName + "_Errori.xml") + "'\n(" + resp.descrizione + "):";
                //#################################
            }

            // Every code other than "04" ends here as an exception carrying the description, which
            // may have been extended above.
            throw new Exception(resp.descrizione);
        }

        private void X1v1Send(XmlDocument doc, SendMode sm, string Username, string Password)
        {
            // The proxy is disposed when the block ends, on success and on failure alike.
            using (X1V1.X1V1 X1V1Proxy = new X1V1.X1V1())
            {
                // Set up the same way as the login-mode query, using the region of the IMillewin
                // source's User.
                X1V1Proxy.Init("DOGE", millewin.User.CodiceRegione);
                X1V1Proxy.Log = log;
                X1V1Proxy.LogDir = logdir;

                // The login mode chosen by GetSendMode decides the logon: password only, username
                // and password, or no logon call.
                switch (sm.Login)
                {
                    case LoginType.PasswordOnly:
                        X1V1Proxy.Logon(Password);
                        break;
                    case LoginType.UsernamePassword:
                        X1V1Proxy.Logon(Username, Password);
                        break;
                    case LoginType.None:
                    default:
                        // Do Nothing
                        break;
                }

                string packed = doc.InnerXml;

                if (log)
                {
                    // When logging is on, a copy of the XML is written to logdir under a name
                    // built from the current time.
                    string date = DateTime.Now.ToString("yyyyMMddhhmmss");
                    Elvetia.Log.Logger.Info(System.IO.Path.Combine(logdir, "allegato_" + date), packed);
                }

                X1V1.Medico Medico = new X1V1.Medico();
                Medico.CodiceFiscale = Utente.CodiceFiscale;
                Medico.CodiceRegionale = Utente.CodiceRegionale;
                Medico.Cognome = Utente.Cognome;
                Medico.Nome = Utente.Nome;
                // The report goes out with the same doctor fields, document type and code strings
                // used for the queued metadata.
                X1V1Proxy.SendDocumentAndCheckResponse59bis(Medico, "PATIENT_ACN", "rv_tc_200000", packed);
            }
        }

        /// <summary>
        /// Ritorna la lista delle ASL abilitate per l'estrazione dei flussi 59 bis
        /// </summary>
        /// <returns></returns>
        public List<String> GetEnabledFromACN()
        {
            // The enabled list comes from GenericUtils and is separate from the codes CheckASL
            // accepts, so the two lists can differ.
            return GenericUtils.GetListaAslPerFlissi59Bis();
        }


    }
}
