/*
 * Links patients and prescriptions from the ServicePrinelin service to local patient, registry and
 * prescription records. It does this through adapters and one storage object, all built in the
 * constructor from a single set of connection parameters. Incoming chronic patients are matched by
 * fiscal code and paired with their registry row. A prescription is expanded into an Impegnativa
 * with Terapia and Accertamento items, gathered in an ElementiClinici and written in one batch by
 * Store. Per-user options (credentials, section, automatic PAI download) and per-patient options
 * (last extraction date, PAI counter, protocol) go through the same storage object. Exemption
 * translations are cached per instance, and exam codes are resolved using a transcoding list
 * loaded once at construction.
 */
using MilleBridge.Adapter.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;

namespace IntegrazioneFENRATRA
{
    /// <summary>
    /// State here is set up once by the constructor, which calls storage to read the region code
    /// and the transcoding list. An instance therefore needs a reachable data source before any
    /// method is used.
    /// </summary>
    public class LogicPrinelin
    {
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(LogicPrinelin));

        /// <summary>
        /// Every adapter below is built from the same connection parameters. The two accertamento
        /// adapters do different jobs: adapterAccertamento turns prescribed exams into database
        /// models in Store, while tabAccAdapter looks up exam table entries by code in daSISSaMw.
        /// </summary>
        private IPatientAdapter<Beans.Interface.IPazienteBase> adapterPaziente;
        private IProblemaPrescrAdapter<Beans.Problema> adapterProblema;
        private MilleBridge.Adapter.Interface.ITerapiaAdapter<Beans.Terapia> adapterTerapia;
        private IAccertamentoPrescrAdapter<Beans.Accertamento> adapterAccertamento;
        private IImpegnativaAdapter<Beans.Impegnativa> adapterImpegnative;
        private MilleBridge.Adapter.Interface.IAccertamentoAdapter<Beans.Accertamento> tabAccAdapter;
        private MilleBridge.Adapter.Interface.IRegistriAdapter<Beans.Registro> registroAdapter;
        private MilleBridge.Adapter.Interface.IEsenzioniAdapter<Beans.IEsenzioneBase> esenzioneAdapter;


        /// <summary>
        /// Shared by the option getters and setters, region lookup, transcoding load, report
        /// building and the batch save in Store.
        /// </summary>
        private MilleBridge.MilleDbStorage storage = null;

        private MilleBridge.DBModel.MilleModelLenght lenChecker = null;

        /// <summary>
        /// Transcoding rows for the current region. They come from storage or, when storage has
        /// none, from a local DBF file. daSISSaMw scans them in order and takes the first match.
        /// </summary>
        private List<MilleBridge.DBModel.transcod> codifiche = null;

        /// <summary>
        /// Prepended to branch and SISS code to form the direct lookup key in daSISSaMw.
        /// </summary>
        private string prefissoRegione;

        /// <summary>
        /// Registry code used by getRegistro and InserisciInRegistro. The chronic-patient registry
        /// row of a patient is searched and created under this value.
        /// </summary>
        private const string REGISTRO_CREG = "0036";

        /// <summary>
        /// Registry code used only by InserisciInRegistroPai.
        /// </summary>
        private const string RegistroMwPCS = "0042";

        /// <summary>
        /// Trimmed in the constructor when not empty. It is passed to the transcoding load and to
        /// the regional-to-internal exemption conversion.
        /// </summary>
        private string codiceRegione = null;

        /// <summary>
        /// Cache of translated exemptions keyed by the exemption number exactly as received.
        /// traduciEsenzione also stores results whose Codice stayed empty, so a number that failed
        /// to resolve is not looked up again by this instance.
        /// </summary>
        private Dictionary<string, Beans.IEsenzioneBase> dizEsenzioni = null;

        /// <summary>
        /// The steps run in order because the region code must be read before the prefix and the
        /// transcoding list can be derived from it. An exception from storage here is not caught,
        /// so construction fails as a whole.
        /// </summary>
        public LogicPrinelin()
        {

            var info = Utility.GenericUtils.MilleDbCnnString();
            Utility.DBConnectionParams param = Utility.GenericUtils.GetParamsFromMillePs_dsn(info);

            adapterPaziente = new MilleBridge.Adapter.PazienteBaseAdapter(param);
            adapterProblema = new MilleBridge.Adapter.ProblemaPrescrAdapter(param);
            adapterTerapia = new MilleBridge.Adapter.TerapiaAdapter(param);
            adapterAccertamento = new MilleBridge.Adapter.AccertamentoPrescrAdapter(param);
            adapterImpegnative = new MilleBridge.Adapter.ImpegnativaAdapter(param);
            tabAccAdapter = new MilleBridge.Adapter.AccertamentoAdapter(param);
            registroAdapter = new MilleBridge.Adapter.RegistriAdapter(param);
            esenzioneAdapter = new MilleBridge.Adapter.EsenzioniAdapter(param);

            storage = new MilleBridge.MilleDbStorage(param);

            lenChecker = new MilleBridge.DBModel.MilleModelLenght(param);

            codiceRegione = storage.GetRecuperaCodiceRegione();

            // Trim is applied only to a non-empty value, so a null region code stays null instead
            // of throwing.
            if (!string.IsNullOrEmpty(codiceRegione))
            {
                codiceRegione = codiceRegione.Trim();
            }

            prefissoRegione = Beans.PrefissiRegione.GetPrefissoRegione(codiceRegione);

            popolaTranscod(codiceRegione);

            dizEsenzioni = new Dictionary<string, Beans.IEsenzioneBase>();
        }

        /// <summary>
        /// Returns exactly one CroniciMw per input patient, in input order. A patient not found
        /// locally is still returned, with PazienteMW and PazienteRegistro null. Any exception
        /// stops the loop and is logged, and the items gathered so far are returned. For example,
        /// getRegistro throws for a patient with more than one registry row, so later patients are
        /// dropped.
        /// </summary>
        public List<Strutture.CroniciMw> GetPazienti(Beans.Interface.IIdMw idMedico, ServicePrinelin.PazienteCronico[] pazientiCronici)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetPazienti");
            }

            List<Strutture.CroniciMw> ret = new List<Strutture.CroniciMw>();
            try
            {
                foreach (var cro in pazientiCronici)
                {
                    // The search is filtered only by the incoming fiscal code and the doctor id,
                    // and both date arguments are the current time. When several patients come
                    // back, only the first is used.
                    var pazReturn = adapterPaziente.GetPatient(
                      new List<string>() { cro.CodiceFiscale },
                      new List<string>() { idMedico.IdStr },
                      null, null, null, DateTime.Now, DateTime.Now, -1, null, default(Beans.Convenzione), null);

                    if (pazReturn != null && pazReturn.Count > 0)
                    {
                        Strutture.CroniciMw croMw = new Strutture.CroniciMw();
                        croMw.PazientePrinelin = cro;
                        croMw.PazienteMW = pazReturn[0];
                        // Looks up the registry row under REGISTRO_CREG. getRegistro throws if
                        // there is more than one row, which ends the whole loop through the outer
                        // catch.
                        croMw.PazienteRegistro = this.getRegistro(pazReturn[0].IdMw);
                        ret.Add(croMw);
                    }
                    else
                    {
                        Strutture.CroniciMw croMw = new Strutture.CroniciMw();
                        croMw.PazientePrinelin = cro;
                        croMw.PazienteMW = null;
                        croMw.PazienteRegistro = null;
                        ret.Add(croMw);
                    }
                }
            }
            catch (Exception pe)
            {
                logger.Error(pe);
            }
            return ret;
        }


        /// <summary>
        /// With pazienteInVisita given, the fiscal-code lookup is skipped and that patient is used
        /// as is. ret is assigned before the registry step. So if that step throws, for example on
        /// a null lookup result or duplicate registry rows, the CroniciMw already built is returned
        /// with PazienteRegistro unset. A failure before that point returns null.
        /// </summary>
        public Strutture.CroniciMw GetPaziente(Beans.Interface.IIdMw idMedico, ServicePrinelin.PazienteCronico pazientiCronici, Beans.Interface.IPazienteBase pazienteInVisita = null)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetPaziente");
            }

            Strutture.CroniciMw ret = null;
            try
            {

                if (pazienteInVisita == null)
                {
                    // The lookup is filtered by doctor id and the incoming fiscal code.
                    var pazReturn = adapterPaziente.GetPatientFromCF(idMedico.IdStr, pazientiCronici.CodiceFiscale);

                    ret = new Strutture.CroniciMw();
                    ret.PazientePrinelin = pazientiCronici;
                    ret.PazienteMW = pazReturn;
                    ret.PazienteRegistro = this.getRegistro(pazReturn.IdMw);
                }
                else
                {
                    ret = new Strutture.CroniciMw();
                    ret.PazientePrinelin = pazientiCronici;
                    ret.PazienteMW = pazienteInVisita;
                    ret.PazienteRegistro = this.getRegistro(pazienteInVisita.IdMw);
                }

            }
            catch (Exception pe)
            {
                logger.Error(pe);
            }
            return ret;
        }




        /// <summary>
        /// Recupera i problemi
        /// </summary>
        public List<Beans.Problema> GetProblemi(Beans.Interface.IIdMw idPaziente)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetProblemi");
            }
            // Only the patient id varies between calls. The remaining switches passed to the
            // problem adapter are fixed here.
            return adapterProblema.GetProblemiByPatient(false, idPaziente.IdStr, null, false, true, false, false);
        }

        /// <summary>
        /// Reads the per-patient option "FENRATRADate", stored as text. Returns null when the
        /// option is missing, blank or not in the exact pattern, and also when storage throws; the
        /// error is only logged in that case.
        /// </summary>
        internal DateTime? GetLastEstrazione(Beans.Interface.IIdMw idMwPaziente)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetLastEstrazione");
            }

            DateTime? ret = null;
            try
            {
                string fenratraDate = storage.POPT_Get(idMwPaziente.IdStr, "FENRATRADate");
                if (!string.IsNullOrWhiteSpace(fenratraDate))
                {
                    // The exact pattern with invariant culture accepts only text shaped as
                    // four-digit year, month and day separated by slashes. Anything else leaves
                    // ret null rather than throwing.
                    if (DateTime.TryParseExact(fenratraDate, "yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var data))
                    {
                        ret = new DateTime?(data);
                    }
                }
            }
            catch (Exception pe)
            {
                logger.Error(pe);
            }
            return ret;
        }

        /// <summary>
        /// Writes the extraction date under the given user and patient ids. A null date writes a
        /// null value. Returns whatever storage reports, or false when an exception is caught and
        /// logged.
        /// </summary>
        internal bool SetLastEstrazione(Beans.Interface.IIdMw idUser, Beans.Interface.IIdMw idMwPaziente, DateTime? data)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.SetLastEstrazione");
            }

            bool ret = false;
            try
            {
                string value = null;
                if (data != null)
                {
                    // Uses the same pattern string that GetLastEstrazione parses.
                    value = data.Value.ToString("yyyy/MM/dd");
                }
                ret = storage.POPT_Set(idUser.IdStr, idMwPaziente.IdStr, "FENRATRADate", value);
            }
            catch (Exception pe)
            {
                logger.Error(pe);
            }
            return ret;
        }

        /// <summary>
        /// Builds one Impegnativa from the prescription, plus a Terapia for each line with a drug
        /// code and an Accertamento for each line with a SISS code. Each item gets a new id and a
        /// RigaImpegnativa pointing to it. Nothing is saved here; Store does that later. The
        /// Impegnativa is added to clinic last, so an exception part way leaves the already added
        /// items in clinic without their Impegnativa.
        /// </summary>
        internal void PopolaElementiClinici(Beans.Interface.IIdMw idMedico, string cfMedico, Beans.Interface.IIdMw idPaziente, ServicePrinelin.PrescrizioneRicettaType ricetta, DateTime dataRicetta, string codiceProblema, Strutture.ElementiClinici clinic)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.PopolaElementiClinici");
            }
            try
            {
                Beans.Impegnativa impe = new Beans.Impegnativa(true);
                // Every record built here gets its own getUid6 id. Rows link to their item only
                // through these ids.
                impe.Id = MilleBridge.MilleBridgeUtility.getUid6();
                impe.IdPazienteMw = idPaziente;
                impe.Data = dataRicetta;
                // The IUP is copied into both the barcode field and the protocol field.
                impe.BAR1BAR2 = ricetta.Iup;
                impe.Protocollo = ricetta.Iup;
                // Calsavio collects flag keys with "1" or "0" values. Dictionary.Add throws on a
                // repeated key, so each key is added at most once along every path below.
                impe.Calsavio = new Dictionary<string, string>();

                // The priority letter is compared case-insensitively. For P, B, D and U, exactly
                // one marca_urg_* key gets "1", the other three get "0", and Urgenza gets that
                // letter's code: P gives "1", B gives "8", D gives "4", U gives "D". A blank or
                // other letter adds no urgency keys and leaves Urgenza unchanged.
                if (!string.IsNullOrWhiteSpace(ricetta.CampoPriorita))
                {
                    if (ricetta.CampoPriorita.ToUpperInvariant() == "P")
                    {
                        impe.Calsavio.Add("marca_urg_p", "1");
                        impe.Calsavio.Add("marca_urg_b", "0");
                        impe.Calsavio.Add("marca_urg_d", "0");
                        impe.Calsavio.Add("marca_urg_u", "0");
                        impe.Urgenza = "1";
                    }
                    else if (ricetta.CampoPriorita.ToUpperInvariant() == "B")
                    {
                        impe.Calsavio.Add("marca_urg_b", "1");
                        impe.Calsavio.Add("marca_urg_d", "0");
                        impe.Calsavio.Add("marca_urg_p", "0");
                        impe.Calsavio.Add("marca_urg_u", "0");
                        impe.Urgenza = "8";
                    }
                    else if (ricetta.CampoPriorita.ToUpperInvariant() == "D")
                    {
                        impe.Calsavio.Add("marca_urg_d", "1");
                        impe.Calsavio.Add("marca_urg_b", "0");
                        impe.Calsavio.Add("marca_urg_p", "0");
                        impe.Calsavio.Add("marca_urg_u", "0");
                        impe.Urgenza = "4";
                    }
                    else if (ricetta.CampoPriorita.ToUpperInvariant() == "U")
                    {
                        impe.Calsavio.Add("marca_urg_u", "1");
                        impe.Calsavio.Add("marca_urg_b", "0");
                        impe.Calsavio.Add("marca_urg_d", "0");
                        impe.Calsavio.Add("marca_urg_p", "0");
                        impe.Urgenza = "D";
                    }

                }

                impe.IdMedico = idMedico;
                impe.IdMedicoPrescrittore = idMedico;
                // The four exemption fields are checked in this priority order. The same order is
                // used again per line in recuperaEsenzione.
                var ese1 = ricetta.CodiceEsenzione1;
                var ese2 = ricetta.CodiceEsenzione2;
                var ese3 = ricetta.CodiceEsenzioneInvalidita;
                var ese4 = ricetta.CodiceEsenzioneReddito;

                // The first non-empty field wins. Its raw text becomes Numero, and Codice and Icd9
                // are copied from the translation when there is one. For example, with ese1 empty
                // and ese2 set, only ese2 is used. This check uses IsNullOrEmpty, so a value made
                // only of spaces is taken here, while recuperaEsenzione skips it.
                if (!string.IsNullOrEmpty(ese1))
                {
                    impe.EsenzioneImpegnativa = new Beans.Esenzione();
                    impe.EsenzioneImpegnativa.Numero = ese1;
                    var tmpEse = traduciEsenzione(ese1);
                    if (tmpEse != null)
                    {
                        impe.EsenzioneImpegnativa.Codice = tmpEse.Codice;
                        impe.EsenzioneImpegnativa.Icd9 = tmpEse.Icd9;
                    }
                }
                else if (!string.IsNullOrEmpty(ese2))
                {
                    impe.EsenzioneImpegnativa = new Beans.Esenzione();
                    impe.EsenzioneImpegnativa.Numero = ese2;
                    var tmpEse = traduciEsenzione(ese2);
                    if (tmpEse != null)
                    {
                        impe.EsenzioneImpegnativa.Codice = tmpEse.Codice;
                        impe.EsenzioneImpegnativa.Icd9 = tmpEse.Icd9;
                    }
                }
                else if (!string.IsNullOrEmpty(ese3))
                {
                    impe.EsenzioneImpegnativa = new Beans.Esenzione();
                    impe.EsenzioneImpegnativa.Numero = ese3;
                    var tmpEse = traduciEsenzione(ese3);
                    if (tmpEse != null)
                    {
                        impe.EsenzioneImpegnativa.Codice = tmpEse.Codice;
                        impe.EsenzioneImpegnativa.Icd9 = tmpEse.Icd9;
                    }
                }
                else if (!string.IsNullOrEmpty(ese4))
                {
                    impe.EsenzioneImpegnativa = new Beans.Esenzione();
                    impe.EsenzioneImpegnativa.Numero = ese4;
                    var tmpEse = traduciEsenzione(ese4);
                    if (tmpEse != null)
                    {
                        impe.EsenzioneImpegnativa.Codice = tmpEse.Codice;
                        impe.EsenzioneImpegnativa.Icd9 = tmpEse.Icd9;
                    }
                }

                // The invalidity exemption is recorded as printed on the prescription whenever
                // present, regardless of which exemption was chosen above.
                if (!string.IsNullOrEmpty(ese3))
                {
                    impe.EsenzioneStampataSuRicetta = ese3;
                }
                // Motivo takes QuesitoDiagnostico, while QuesitoDiagnostico takes NotaRicetta
                // further down.
                impe.Motivo = ricetta.QuesitoDiagnostico;

                impe.NRE = ricetta.Nre;
                impe.TipoDematerializzazione = "20";
                // A present NRE is stored with a dash and the doctor's fiscal code appended; for
                // example, NRE "N1" and cfMedico "C1" give "N1-C1". The print marker is also set.
                // ImpegnativaGiaImportata matches with StartsWith because of this suffix.
                if (!string.IsNullOrWhiteSpace(impe.NRE))
                {
                    impe.NRE = impe.NRE + "-" + cfMedico;
                    impe.Calsavio.Add("marca_stampa_pc", "3");
                }

                impe.QuesitoDiagnostico = ricetta.NotaRicetta;
                impe.ListaIdDettagli = new List<Beans.RigaImpegnativa>();


                // Each of the next five flags always writes a key, with "1" or "0". The two
                // exemption flags compare with an exact, case-sensitive "S", so "s" yields "0".
                if (ricetta.FlagAltro)
                {
                    impe.Calsavio.Add("marca_sra_a", "1");
                }
                else
                {
                    impe.Calsavio.Add("marca_sra_a", "0");
                }

                if (ricetta.FlagEsenzionePatologia == "S")
                {
                    impe.Calsavio.Add("marca_a", "1");
                }
                else
                {
                    impe.Calsavio.Add("marca_a", "0");
                }

                if (ricetta.FlagEsenzioneReddito == "S")
                {
                    impe.Calsavio.Add("marca_r", "1");
                }
                else
                {
                    impe.Calsavio.Add("marca_r", "0");
                }

                if (ricetta.FlagOspedaliera)
                {
                    impe.Calsavio.Add("marca_sra_r", "1");
                }
                else
                {
                    impe.Calsavio.Add("marca_sra_r", "0");
                }

                if (ricetta.FlagSuggerita)
                {
                    impe.Calsavio.Add("marca_sra_s", "1");
                }
                else
                {
                    impe.Calsavio.Add("marca_sra_s", "0");
                }

                // An electronic prescription without an NRE still gets the print marker.
                // ContainsKey prevents a second Add of the key already set by the NRE branch,
                // which would throw.
                if (ricetta.RicettaElettronica == "S" && !impe.Calsavio.ContainsKey("marca_stampa_pc"))
                {
                    impe.Calsavio.Add("marca_stampa_pc", "3");
                }

                // One line can carry both a drug code and a SISS code. It then yields a Terapia
                // and an Accertamento with two separate rows. TipoRicetta is overwritten per item,
                // so the last item processed decides whether the prescription is ROSSA or AZZURRA.
                foreach (var prest in ricetta.ElencoPrestazioni)
                {
                    if (!string.IsNullOrEmpty(prest.CodiceFarmaco))
                    {
                        Beans.RigaImpegnativa riga = new Beans.RigaImpegnativa(true);
                        Beans.Terapia ter = new Beans.Terapia();
                        // The exemption is translated again for each line, but traduciEsenzione's
                        // cache makes repeated numbers cheap.
                        ter.EsenzioneTerapia = recuperaEsenzione(ese1, ese2, ese3, ese4);
                        ter.IdPazienteMw = idPaziente;
                        ter.IdMedico = idMedico;
                        ter.DataPrecrizione = dataRicetta;
                        ter.Id = MilleBridge.MilleBridgeUtility.getUid6();

                        riga.IdPrescrizione = ter.Id;
                        // The line's order number ties the row to its position on the
                        // prescription.
                        riga.PrescrizioneNumero = prest.Ordine;

                        riga.DataAggiornamento = System.DateTime.Now;

                        if (!string.IsNullOrEmpty(prest.CodicePrincipioAttivo))
                        {
                            ter.Principio_Attivo = new Beans.PrincipioAttivo();
                            ter.Principio_Attivo.CodicePrincipioAttivo = prest.CodicePrincipioAttivo;
                            ter.Principio_Attivo.Descrizione = prest.DescrizionePrincipioAttivo;
                        }

                        ter.CodiceMinsan = prest.CodiceFarmaco;
                        ter.Nome = prest.DescrizioneFarmaco;
                        if (!string.IsNullOrWhiteSpace(ter.Nome) && prest.NonSostituibile)
                        {
                            ter.Nome = ter.Nome.Replace("*", "©");
                        }

                        impe.TipoRicetta = Beans.TipoImpegnativa.ROSSA;
                        ter.TipoIniziale = prest.NotaCufPrestazione;
                        // The first non-blank note goes to RossaNotaRiga1. Every later drug line
                        // overwrites RossaNotaRiga2. With notes A, B and C on three lines, Riga1
                        // is A and Riga2 is C. If the first note is blank, Riga1 stays blank and
                        // the next line fills it.
                        if (string.IsNullOrWhiteSpace(impe.RossaNotaRiga1))
                        {
                            impe.RossaNotaRiga1 = prest.NotaCufPrestazione;
                        }
                        else
                        {
                            impe.RossaNotaRiga2 = prest.NotaCufPrestazione;
                        }
                        ter.IdProblema = codiceProblema;
                        ter.Fascia = prest.ClasseFarmaco;

                        ter.Stampato = true; //spunta
                        // A non-numeric quantity is only logged as a warning and Quantita keeps
                        // its default. The drug line is still added.
                        try
                        {
                            if (!string.IsNullOrEmpty(prest.QuantitaPrestazione))
                            {
                                ter.Quantita = Convert.ToInt32(prest.QuantitaPrestazione);
                            }
                        }
                        catch (Exception qe)
                        {
                            logger.Warn(qe);
                        }
                        ter.Posologia = prest.PosologiaPrestazione;
                        impe.ListaIdDettagli.Add(riga);
                        clinic.Add(ter);
                    }

                    if (!string.IsNullOrEmpty(prest.CodiceSissPrestazione))
                    {
                        Beans.RigaImpegnativa riga = new Beans.RigaImpegnativa(true);
                        Beans.Accertamento acce = new Beans.Accertamento();
                        acce.EsenzioneApplicata = recuperaEsenzione(ese1, ese2, ese3, ese4);
                        acce.IdPazienteMw = idPaziente;
                        acce.DataRegistrazione = dataRicetta;
                        acce.Id = MilleBridge.MilleBridgeUtility.getUid6();
                        acce.IdMedico = idMedico;

                        riga.IdPrescrizione = acce.Id;
                        riga.PrescrizioneNumero = prest.Ordine;
                        // A quantity that does not parse as an integer leaves NumeroConfezioni at
                        // its default, with no log.
                        if (int.TryParse(prest.QuantitaPrestazione, out var qta))
                        {
                            riga.NumeroConfezioni = qta;
                        }

                        impe.TipoRicetta = Beans.TipoImpegnativa.AZZURRA;
                        riga.DataAggiornamento = System.DateTime.Now;
                        acce.DataAggiornamento = riga.DataAggiornamento;

                        // daSISSaMw rethrows its exceptions. One failed code lookup therefore
                        // abandons the rest of the prescription through the outer catch.
                        var acceTmp = daSISSaMw(prest.CodiceSissPrestazione, prest.BrancaSpecialistica);

                        // Without a match, the accertamento is still added with its description
                        // and final branch, but with no internal code or nomenclature code.
                        if (acceTmp != null)
                        {
                            acce.CodiceAccertamento = acceTmp.Id;
                            acce.CodiceAccertamentoNomenclatore = acceTmp.CodiceAccertamentoNomenclatore;
                            acce.BrancaIniziale = acceTmp.BrancaIniziale;
                        }

                        acce.Nome = prest.DescrizionePrestazione;
                        acce.IdProblema = codiceProblema;
                        acce.BrancaFinale = prest.BrancaSpecialistica;

                        acce.Stampato = true; //spuntato
                        acce.Nota = prest.NotaPrestazione;
                        
                        // The suffix is always appended. With a null NotaPrestazione, the note
                        // becomes just the suffix with its leading space.
                        acce.Nota += " (prescrizione da Prinelin)";

                        acce.Risultato = null;
                        acce.ValoreBreve = null;
                        impe.ListaIdDettagli.Add(riga);
                        clinic.Add(acce);
                    }
                }
                clinic.Add(impe);
            }
            catch (Exception imp)
            {
                logger.Error(imp);
            }
        }

        /// <summary>
        /// Queries a window from one day before to one day after the given instant, keeping its
        /// time of day. ImpegnativaGiaImportata then narrows the matches to the same calendar day.
        /// </summary>
        public List<Beans.Impegnativa> GetImpegnative(string codicePaziente, DateTime dataPrescrizione)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetImpegnative");
            }
            return adapterImpegnative.GetImpegnative(codicePaziente, dataPrescrizione.AddDays(-1), null, dataPrescrizione.AddDays(1), null, null, false, false, false, false);
        }

        /// <summary>
        /// Returns the Id of the first problem of the patient whose ICD9 matches the normalised
        /// code. It returns null when the code is empty, with no query, or when nothing is found.
        /// </summary>
        public string GetIdProblema(Beans.Interface.IIdMw codicePaziente, string codiceIcd9)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetIdProblema");
            }
            string ret = null;
            if (!string.IsNullOrEmpty(codiceIcd9))
            {

                // Stored problems are searched with the dotted form produced by CleanIcd9. For
                // example, "25001" becomes "250.01".
                var icd9Cl = CleanIcd9(codiceIcd9);

                var pazProb = adapterProblema.GetProblemiPazienteDaICD9(
                    new List<Beans.Interface.IIdMw>() { codicePaziente },
                    new List<string>() { icd9Cl },
                    null, true);

                if (pazProb.Count > 0)
                {
                    var lstPr = pazProb[codicePaziente];
                    if (lstPr != null && lstPr.Count > 0)
                    {
                        ret = lstPr[0].Id;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns true when some local prescription's NRE starts with the incoming NRE, compared
        /// case-insensitively, and its date falls on the same calendar day as dataRicetta. A
        /// prescription without an NRE never matches, so it is always treated as not yet imported.
        /// An exception is logged and gives false.
        /// </summary>
        public bool ImpegnativaGiaImportata(List<Beans.Impegnativa> impegnative, ServicePrinelin.PrescrizioneRicettaType p, DateTime dataRicetta)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.ImpegnativaGiaImportata");
            }
            bool ret = false;

            try
            {
                foreach (var imp in impegnative)
                {
                    // StartsWith is needed because stored NREs carry the "-" plus doctor fiscal
                    // code suffix added in PopolaElementiClinici.
                    if (!string.IsNullOrWhiteSpace(p.Nre) && !string.IsNullOrWhiteSpace(imp.NRE) && imp.NRE.ToUpperInvariant().StartsWith(p.Nre.ToUpperInvariant()))
                    {

                        // Year, month and day are compared separately, so the time of day is
                        // ignored.
                        if (dataRicetta.Year == imp.Data.Year)
                        {
                            if (dataRicetta.Month == imp.Data.Month)
                            {
                                if (dataRicetta.Day == imp.Data.Day)
                                {
                                    ret = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Reads the user name and password options in two independent tries. A missing option or a
        /// failed read leaves only that half null. The result is a pair of user name and password.
        /// </summary>
        public KeyValuePair<string, string> GetCredenziali(Beans.Interface.IIdMw utente)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetCredenziali");
            }
            string user = null;
            string pwd = null;
            try
            {
                // The filter is passed to storage as condition text naming the option.
                var opz = storage.GetGenericUserOpzioni(utente.IdStr, " opzione = 'PrinelinUser'");
                if (opz != null && opz.Count > 0)
                {
                    user = opz[0].valore;
                }
            }
            catch (Exception px)
            {
                logger.Error(px);
            }

            try
            {
                var opz = storage.GetGenericUserOpzioni(utente.IdStr, " opzione = 'PrinelinPwd'");
                if (opz != null && opz.Count > 0)
                {
                    pwd = opz[0].valore;
                }
            }
            catch (Exception px)
            {
                logger.Error(px);
            }

            return new KeyValuePair<string, string>(user, pwd);
        }

        /// <summary>
        /// Returns true only when the "BCSdldPAI" option holds text that Convert.ToBoolean accepts
        /// as true, such as "True" in any letter case. Text it cannot convert throws
        /// FormatException, which is logged and gives false.
        /// </summary>
        public bool GetScaricoPaiAutomatico(Beans.Interface.IIdMw utente)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.getScaricoPaiAutmatico");
            }
            bool ret = false;

            try
            {
                var opz = storage.GetGenericUserOpzioni(utente.IdStr, " opzione = 'BCSdldPAI'");
                if (opz != null && opz.Count > 0)
                {
                    var value = opz[0].valore;
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        ret = Convert.ToBoolean(value);
                    }
                }
            }
            catch (Exception px)
            {
                logger.Error(px);
            }

            return ret;
        }

        /// <summary>
        /// Writes the flag as bool.ToString(), "True" or "False", which is the form
        /// GetScaricoPaiAutomatico converts back. Failures are logged and not reported to the
        /// caller.
        /// </summary>
        public void SetScaricoPaiAutomatico(string idMedico, bool scaricoPai)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.SetScaricoPaiAutomatico");
            }
            try
            {
                List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
                KeyValuePair<string, string> item = new KeyValuePair<string, string>("BCSdldPAI", scaricoPai.ToString());
                list.Add(item);
                storage.SetUserOpzioni(idMedico, list);

            }
            catch (Exception px)
            {
                logger.Error(px);
            }
        }

        /// <summary>
        /// Returns the "PrinelinSez" option value, or null when it is missing or the read fails.
        /// </summary>
        public string GetSectionID(Beans.Interface.IIdMw utente)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.GetSectionID");
            }
            string ret = null;
            try
            {
                var opz = storage.GetGenericUserOpzioni(utente.IdStr, " opzione = 'PrinelinSez'");
                if (opz != null && opz.Count > 0)
                {
                    ret = opz[0].valore;
                }
            }
            catch (Exception px)
            {
                logger.Error(px);
            }

            return ret;
        }

        /// <summary>
        /// User name and password are written in a single SetUserOpzioni call. Failures are only
        /// logged.
        /// </summary>
        public void SetAuthMedico(string idMedico, string strUsername, string pwd)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.SetAuthMedico");
            }
            try
            {
                List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
                KeyValuePair<string, string> item = new KeyValuePair<string, string>("PrinelinUser", strUsername);
                list.Add(item);
                KeyValuePair<string, string> pitem = new KeyValuePair<string, string>("PrinelinPwd", pwd);
                list.Add(pitem);

                storage.SetUserOpzioni(idMedico, list);

            }
            catch (Exception px)
            {
                logger.Error(px);
            }
        }

        /// <summary>
        /// Writes the "PrinelinSez" option read back by GetSectionID. Failures are only logged.
        /// </summary>
        public void SetSectionMedico(string idMedico, string strSezione)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.SetSectionMedico");
            }
            try
            {
                List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
                KeyValuePair<string, string> item = new KeyValuePair<string, string>("PrinelinSez", strSezione);
                list.Add(item);
                storage.SetUserOpzioni(idMedico, list);

            }
            catch (Exception px)
            {
                logger.Error(px);
            }
        }

        /// <summary>
        /// Loads transcoding rows for the region from storage. Only when that list is empty does it
        /// fall back to transcod.dbf in the application base directory. Exceptions from the storage
        /// call itself are not caught here and so surface from the constructor.
        /// </summary>
        private void popolaTranscod(string codiceRegione)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.popolaTranscod");
            }
            codifiche = storage.GetTranscode(codiceRegione);
            if (codifiche.Count == 0)
            {
                try
                {
                    string transcodF = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "transcod.dbf");
                    if (File.Exists(transcodF))
                    {
                        var dtTrans = Utility.ParseDBF.ReadDBF(transcodF, false);
                        // Keeps only rows whose tipo_cod is "REF_" followed by the region code and
                        // "000". For region code "X" the filter matches "REF_X000".
                        DataRow[] transc = dtTrans.Select("tipo_cod = 'REF_" + codiceRegione + "000'");

                        foreach (DataRow d in transc)
                        {
                            // Rows are mapped to transcod objects by column name through
                            // SetItemFromRow.
                            MilleBridge.DBModel.transcod tr = this.SetItemFromRow<MilleBridge.DBModel.transcod>(d);
                            codifiche.Add(tr);
                        }
                    }
                }
                catch (Exception ie)
                {
                    logger.Error(ie);
                }
            }
        }

        /// <summary>
        /// Resolves a SISS exam code to an exam table entry in two steps. First it tries a direct
        /// lookup by region prefix, branch and code, upper-cased. If that fails, it scans the
        /// transcoding list for the first usable entry whose codice_es equals the code alone or
        /// branch plus code, and looks up its codice_mw. It returns null for a blank code or when
        /// neither step finds anything.
        /// </summary>
        private Beans.Accertamento daSISSaMw(string codiceSiss, string branca)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.daSISSaMw");
            }
            Beans.Accertamento ret = null;
            if (string.IsNullOrWhiteSpace(codiceSiss))
            {
                return ret;
            }

            try
            {
                // With prefix "R", branch "b1" and code "c9", the key is "RB1C9".
                var key = (prefissoRegione + branca + codiceSiss).ToUpperInvariant();
                ret = tabAccAdapter.GetAccertamentoByID(key);
                if (ret == null)
                {
                    string codPco = null;
                    foreach (var t in codifiche)
                    {
                        if (!string.IsNullOrEmpty(t.codice_es) && !string.IsNullOrEmpty(t.codice_mw))
                        {
                            // Entries whose codice_es ends with "XX" are skipped entirely, as are
                            // entries lacking either code.
                            if (!t.codice_es.EndsWith("XX"))
                            {
                                if (t.codice_es.Trim().ToUpperInvariant() == codiceSiss.Trim().ToUpperInvariant())
                                {
                                    // Only trailing spaces are removed from codice_mw before it is
                                    // used as the lookup id.
                                    codPco = t.codice_mw.TrimEnd();
                                    break;
                                }
                                else if (t.codice_es.Trim().ToUpperInvariant() == (branca.Trim().ToUpperInvariant() + codiceSiss.Trim().ToUpperInvariant()))
                                {
                                    codPco = t.codice_mw.TrimEnd();
                                    break;
                                }
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(codPco))
                    {
                        ret = tabAccAdapter.GetAccertamentoByID(codPco);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // The exception is logged and then thrown on, so PopolaElementiClinici's catch
                // ends processing of the whole prescription.
                throw ex;
            }

            return ret;

        }

        /// <summary>
        /// Creates a T and copies each non-null column into the public property whose name equals
        /// the column name in lower case. GetProperty is case-sensitive here, so a property must be
        /// named in lower case to be filled. A value whose type does not fit the property makes
        /// SetValue throw.
        /// </summary>
        private T SetItemFromRow<T>(DataRow row) where T : new()
        {
            T item = new T();
            foreach (DataColumn column in row.Table.Columns)
            {
                PropertyInfo prop = item.GetType().GetProperty(column.ColumnName.ToLowerInvariant());
                if (prop != null && row[column] != DBNull.Value)
                    prop.SetValue(item, row[column], null);
            }
            return item;
        }

        /// <summary>
        /// Salva gli ElementiClinici
        /// </summary>
        public bool Store(Strutture.ElementiClinici ec)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("IntegrazioneFENRATRA.LogicPrinelin.Store");
            }
            bool ret = false;
            if (ec != null)
            {
                int n = 0;
                Dictionary<Type, IList> dictionary = new Dictionary<Type, IList>();
                foreach (Beans.Terapia terapia in ec.Terapie)
                {
                    n++;
                    adapterTerapia.GetDbModel(terapia, dictionary);
                }
                foreach (Beans.Accertamento accertamento in ec.Accertamenti)
                {
                    n++;
                    adapterAccertamento.GetDbModel(accertamento, dictionary);
                }
                foreach (Beans.Impegnativa imp in ec.Impegnative)
                {
                    n++;
                    adapterImpegnative.GetDbModel(imp, dictionary);
                }

                // The dictionary filled by the three adapters is turned into the objects to
                // insert. Because this happens after all loops, the save covers the whole
                // ElementiClinici at once.
                List<object> lstInserire = storage.GetMillewinBeans(dictionary);

                var nIns = storage.SaveMillewinBeans(lstInserire, DateTime.Now, DateTime.Now);

                // The comparison is greater-or-equal, so saving more records than items still
                // counts as success.
                ret = nIns >= n && n > 0;
            }
            return ret;
        }

        /// <summary>
        /// restituisce un icd9 nel formato con il punto
        /// </summary>
        private string CleanIcd9(string icd9)
        {
            if (string.IsNullOrWhiteSpace(icd9))
            {
                return null;
            }

            if (icd9.Trim().Length <= 3)
            {
                return icd9.Trim();
            }
            else if (icd9.Trim().Length <= 5)
            {
                if (icd9.Trim().Contains("."))
                {
                    return icd9.Trim();
                }
                else
                {
                    return icd9.Trim().Substring(0, 3) + "." + icd9.Trim().Substring(3);
                }
            }
            else
            {
                var icd9SenzaPunto = icd9.Trim().Replace(".", "");
                return icd9SenzaPunto.Substring(0, 3) + "." + icd9SenzaPunto.Substring(3, 2);
            }
        }

        /// <summary>
        /// Builds semicolon-separated text with one row per stored "FENRATRADate" entry of the
        /// user. Each row holds surname, name, fiscal code and the stored date, each followed by a
        /// semicolon. The header line is written only when there is at least one entry. Blank
        /// fields stay empty between separators. Any exception is logged and the whole report
        /// becomes null.
        /// </summary>
        internal string CreaReportPazienti(Beans.Interface.IIdMw userid)
        {
            string ret = null;
            try
            {
                StringBuilder sb = new StringBuilder();

                var lstDate = storage.POPTS_GetAll(userid, "FENRATRADate");

                if (lstDate.Count > 0)
                {
                    sb.Append("Cognome");
                    sb.Append(";");
                    sb.Append("Nome");
                    sb.Append(";");
                    sb.Append("CodiceFiscale");
                    sb.Append(";");
                    sb.Append("Data ultimo scarico");
                    sb.Append(";");
                    sb.AppendLine();
                }
                foreach (var kvp in lstDate)
                {
                    // Each entry key is used as the patient id for the lookup, and the entry value
                    // is the stored date text.
                    var pazBase = adapterPaziente.GetPatientFromId(kvp.Key);
                    if (!string.IsNullOrWhiteSpace(pazBase.Cognome))
                    {
                        sb.Append(pazBase.Cognome);
                    }
                    sb.Append(";");
                    if (!string.IsNullOrWhiteSpace(pazBase.Nome))
                    {
                        sb.Append(pazBase.Nome);
                    }
                    sb.Append(";");
                    if (!string.IsNullOrWhiteSpace(pazBase.CodiceFiscale))
                    {
                        sb.Append(pazBase.CodiceFiscale);
                    }
                    sb.Append(";");
                    if (!string.IsNullOrWhiteSpace(kvp.Value))
                    {
                        sb.Append(kvp.Value);
                    }
                    sb.Append(";");
                    sb.AppendLine();
                }
                ret = sb.ToString();
            }
            catch (Exception px)
            {
                logger.Error(px);
            }

            return ret;
        }

        /// <summary>
        /// Returns the single REGISTRO_CREG row of the patient, or null when there is none. A null
        /// id, or more than one row, throws. GetPazienti and GetPaziente catch these exceptions.
        /// </summary>
        private Beans.Registro getRegistro(Beans.Interface.IIdMw idPaziente)
        {
            if (idPaziente == null)
            {
                throw new Exception("Null Patient id");
            }

            var lstReg = registroAdapter.GetRegistroByCodiceRegistro(REGISTRO_CREG, idPaziente.IdStr);

            if (lstReg != null && lstReg.Count == 1)
            {
                return lstReg[0];
            }
            else if (lstReg.Count > 1)
            {
                throw new Exception("Troppi registri per il paziente");
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Creates a new REGISTRO_CREG row directly. Unlike InserisciInRegistroPai, it does not
        /// look for an existing row first.
        /// </summary>
        public Beans.Registro InserisciInRegistro(Beans.Interface.IIdMw idPaziente, Beans.Interface.IIdMw idMedico)
        {
            return this.InserisciInRegistroGeneric(idPaziente, idMedico, REGISTRO_CREG);
        }

        /// <summary>
        /// Returns the patient's existing RegistroMwPCS row when exactly one exists, and throws
        /// when there are several. Only when none is found does it create one through
        /// InserisciInRegistroGeneric.
        /// </summary>
        public Beans.Registro InserisciInRegistroPai(Beans.Interface.IIdMw idPaziente, Beans.Interface.IIdMw idMedico)
        {
            if (idPaziente == null)
            {
                throw new Exception("Null Patient id");
            }

            var lstReg = registroAdapter.GetRegistroByCodiceRegistro(RegistroMwPCS, idPaziente.IdStr);

            if (lstReg != null && lstReg.Count == 1)
            {
                return lstReg[0];
            }
            else if (lstReg.Count > 1)
            {
                throw new Exception("Troppi registri per il paziente");
            }
            return this.InserisciInRegistroGeneric(idPaziente, idMedico, RegistroMwPCS);
        }

        /// <summary>
        /// Returns null without storing anything when either id is null. The new row is built with
        /// a fresh id, authorization and update time set to now, and an empty note. If Store
        /// throws, the error is logged and the built object is still returned, so callers cannot
        /// tell a failed save from a successful one.
        /// </summary>
        private Beans.Registro InserisciInRegistroGeneric(Beans.Interface.IIdMw idPaziente, Beans.Interface.IIdMw idMedico, string registro)
        {
            if (idPaziente == null)
            {
                return null;
            }
            if (idMedico == null)
            {
                return null;
            }

            Beans.Registro reg = null;
            try
            {
                Beans.Registro rNew = new Beans.Registro();
                rNew.IdPazienteMw = idPaziente;
                rNew.NumeroRegistro = registro;
                rNew.DataAutorizzazione = System.DateTime.Now;
                rNew.DataAggiornamento = System.DateTime.Now;
                rNew.IdMedico = idMedico;
                rNew.Note = "";
                rNew.Id = MilleBridge.MilleBridgeUtility.getUid6();
                reg = rNew;
                registroAdapter.Store(new List<Beans.Registro>() { reg }, false);
            }
            catch (Exception cre)
            {
                logger.Error(cre);
            }
            return reg;
        }

        /// <summary>
        /// Translates the first non-blank of the four exemption fields, in the same priority order
        /// as PopolaElementiClinici. Returns null when all are blank or translation throws.
        /// </summary>
        private Beans.EsenzioneBase recuperaEsenzione(string ese1, string ese2, string ese3, string ese4)
        {
            Beans.EsenzioneBase ese = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(ese1))
                {
                    ese = traduciEsenzione(ese1);
                }
                else if (!string.IsNullOrWhiteSpace(ese2))
                {
                    ese = traduciEsenzione(ese2);
                }
                else if (!string.IsNullOrWhiteSpace(ese3))
                {
                    ese = traduciEsenzione(ese3);
                }
                else if (!string.IsNullOrWhiteSpace(ese4))
                {
                    ese = traduciEsenzione(ese4);
                }
            }
            catch (Exception e7)
            {
                logger.Error(e7);
            }
            return ese;
        }

        /// <summary>
        /// Translates a regional exemption number into an EsenzioneBase, returning the cached
        /// object when the number was seen before. The internal code is sought first by number and
        /// then by the part before the first dot. If that fails, it falls back to a unique match in
        /// the exemption table. The text after the first dot becomes Icd9. Every result, even one
        /// without Codice, is cached before returning.
        /// </summary>
        private Beans.EsenzioneBase traduciEsenzione(string numero)
        {
            if (string.IsNullOrWhiteSpace(numero))
            {
                return null;
            }

            try
            {
                if (this.dizEsenzioni.ContainsKey(numero))
                {
                    return this.dizEsenzioni[numero] as Beans.EsenzioneBase;
                }
            }
            catch (Exception e)
            {
                logger.Warn(e);
            }

            Beans.EsenzioneBase ret = new Beans.EsenzioneBase();
            ret.Numero = numero;

            try
            {
                var codIntMw = DAO.Millewin.Millewin.codice_esenzione_regionale_to_millewin(numero, this.codiceRegione, null);

                string icd9 = null;
                // For "ABC.12" with no direct conversion, the retry uses "ABC". The variable named
                // icd9 holds this prefix.
                if (string.IsNullOrWhiteSpace(codIntMw) && numero.Contains("."))
                {
                    icd9 = numero.Substring(0, numero.IndexOf("."));
                    codIntMw = DAO.Millewin.Millewin.codice_esenzione_regionale_to_millewin(icd9, this.codiceRegione, null);
                }

                ret.Codice = codIntMw;

                // When no internal code was found, the exemption table is searched. The result is
                // accepted only if exactly one entry matches, and its Codice and Sigla are then
                // taken.
                if (string.IsNullOrWhiteSpace(codIntMw))
                {
                    var tmpEs = this.getEsenzioneFromNumero(numero);

                    if (tmpEs != null && tmpEs.Count == 1)
                    {
                        ret.Codice = tmpEs[0].Codice;
                        ret.Sigla = tmpEs[0].Sigla;
                        // The text after the first dot becomes Icd9; "ABC.12" gives "12". A number
                        // ending in a dot leaves Icd9 unset.
                        if (numero.Contains("."))
                        {
                            var idxD = numero.IndexOf(".") + 1;
                            if (numero.Length > idxD)
                            {
                                ret.Icd9 = numero.Substring(idxD);
                            }
                        }
                    }

                }
                else
                {
                    // When an internal code was found, regional exemptions are queried only to
                    // find the Sigla of the entry whose Codice matches it, ignoring case. The dot
                    // prefix is retried when the full number gives no entries.
                    var eseMw = this.esenzioneAdapter.GetEsenzioneFromRegionale(numero);
                    if (eseMw == null && !string.IsNullOrWhiteSpace(icd9))
                    {
                        eseMw = this.esenzioneAdapter.GetEsenzioneFromRegionale(icd9);
                    }
                    else if (eseMw.Count == 0 && !string.IsNullOrWhiteSpace(icd9))
                    {
                        eseMw = this.esenzioneAdapter.GetEsenzioneFromRegionale(icd9);
                    }

                    foreach (var e in eseMw)
                    {
                        if (e.Codice.ToUpperInvariant() == codIntMw.ToUpperInvariant())
                        {
                            ret.Sigla = e.Sigla;
                            break;
                        }
                    }

                    if (numero.Contains(".") && string.IsNullOrWhiteSpace(ret.Icd9))
                    {
                        var idxD = numero.IndexOf(".") + 1;
                        if (numero.Length > idxD)
                        {
                            ret.Icd9 = numero.Substring(idxD);
                        }
                    }
                }


            }
            catch (Exception e)
            {
                logger.Warn(e);
            }
            // The ContainsKey check at the start means this Add meets no duplicate key when calls
            // come one at a time.
            this.dizEsenzioni.Add(numero, ret);
            return ret;
        }

        /// <summary>
        /// Queries regional exemptions by the full number. If none come back and the number has a
        /// dot, it retries with the part before the first dot. Returns the list only when exactly
        /// one entry matched. None or several give null; for example, "ABC.12" with no hit and two
        /// hits for "ABC" gives null.
        /// </summary>
        private List<Beans.IEsenzioneBase> getEsenzioneFromNumero(string numero)
        {
            var eseM = this.esenzioneAdapter.GetEsenzioneFromRegionale(numero);
            bool esenzioneTrovata = false;

            if (eseM == null)
            {
                esenzioneTrovata = false;
            }
            else if (eseM.Count == 0)
            {
                esenzioneTrovata = false;
            }
            else if (eseM.Count > 0)
            {
                esenzioneTrovata = true;
            }

            if (!esenzioneTrovata)
            {
                if (numero.Contains("."))
                {
                    var icd9 = numero.Substring(0, numero.IndexOf("."));
                    eseM = this.esenzioneAdapter.GetEsenzioneFromRegionale(icd9);
                    if (eseM == null)
                    {
                        esenzioneTrovata = false;
                    }
                    else if (eseM.Count == 0)
                    {
                        esenzioneTrovata = false;
                    }
                    else if (eseM.Count > 0)
                    {
                        esenzioneTrovata = true;
                    }
                }
            }

            if (!esenzioneTrovata)
            {
                return null;
            }

            if (eseM.Count > 1)
            {
                return null;
            }

            return eseM;
        }

        /// <summary>
        /// Stores the PAI counter as a per-doctor, per-patient option. Unlike the other setters it
        /// has no try/catch, so storage exceptions and null ids reach the caller.
        /// </summary>
        public bool SetPaiId(Beans.Interface.IIdMw idPaziente, Beans.Interface.IIdMw idMedico, string contatorePai)
        {
            return this.storage.POPT_Set(idMedico.IdStr, idPaziente.IdStr, "contatore_pai", contatorePai);
        }

        /// <summary>
        /// Stores the protocol value under "protocollo_gpc" for the doctor and patient. Exceptions
        /// reach the caller as in SetPaiId.
        /// </summary>
        public bool SetProtocolloId(Beans.Interface.IIdMw idPaziente, Beans.Interface.IIdMw idMedico, string protocolloPai)
        {
            return this.storage.POPT_Set(idMedico.IdStr, idPaziente.IdStr, "protocollo_gpc", protocolloPai);
        }

    }
}
