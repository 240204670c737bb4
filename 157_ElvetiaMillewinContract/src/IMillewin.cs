/*
 * Declares the operations callers use against IMillewin: a session opened with Connetti and closed
 * with Disconnetti, settable connection properties, and a large set of reads and writes on
 * patients, prescriptions, certificates, options, measurements and registers. Many patient-level
 * members come in pairs, one keyed by Beans.Interface.IIdMw and an Obsolete twin keyed by a plain
 * string id, so the compiler warns on the string form. Some members take no patient argument at
 * all, such as LeggiAttributo, GetUltimoPazienteSelezionato and idPazienteFromCambiatoPaziente, so
 * their result is not fixed by any argument. The raw query members return List<string>, the same
 * type GetDataTableFromListofString takes as input.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utility;
using Beans;

namespace Elvetia.Millewin.Contract
{
    public interface IMillewin
    {
        /// <summary>
        /// Opens the session from caller name, application id and credentials. backEnd is optional
        /// and defaults to null, so callers may leave out connection parameters here, unlike the
        /// IUser overload below where backEnd must be given.
        /// </summary>
        void Connetti(string swChiamante, string idApplicazione, string username, string password, DBConnectionParams backEnd = null);
        /// <summary>
        /// Same entry point for a caller that already holds a Beans.IUser, which takes the place of
        /// the username and password pair.
        /// </summary>
        void Connetti(string swChiamante, string idApplicazione, Beans.IUser user, DBConnectionParams backEnd);
        /// <summary>
        /// Takes no arguments, so it acts on whatever session the instance holds rather than on one
        /// passed in.
        /// </summary>
        void Disconnetti();

        /// <summary>
        /// Read-only on the interface: no member here sets it, and the second Connetti overload is
        /// the only member that receives a Beans.IUser.
        /// </summary>
        Beans.IUser User { get; }

        string UltimoUtente { get; }

        /// <summary>
        /// Url, ConnectedMode, MillenetActive, Dparameters and BackEnd all expose both get and set,
        /// so callers can change them at any time, not only through Connetti.
        /// </summary>
        string Url { get; set; }

        bool ConnectedMode { get; set; }

        bool MillenetActive { get; set; }

        /// <summary>
        /// A string-keyed map of Beans.Commons.QueueParameter. Because it is settable, a caller can
        /// swap in a whole new dictionary.
        /// </summary>
        Dictionary<string, Beans.Commons.QueueParameter> Dparameters { get; set; }

        /// <summary>
        /// Same DBConnectionParams type that both Connetti overloads accept as backEnd.
        /// </summary>
        DBConnectionParams BackEnd { get; set; }

        [System.Obsolete("In un futuro il paziente dovrà sempre essere passato all'interno dei metodi, per evitare il mantenimento dello stato da parte di Millewin.cs")]
        void SelectSingle(Beans.Interface.IIdMw idPaziente);
        void SelectSingleLight(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare SelectSingle(IIdUser)")]
        void SelectSingle(string idPaziente);

        [System.Obsolete("In futuro, dismettendo la SlelectSingle, si dovrà avere un metodo LeggiAttributo(IIdUser, String). Meglio ancora sarebbe non usare affatto il metodo, ma averne uno che ritorni tutti gli attributi del paziente, o almeno un subSet significativo.")]
        string LeggiAttributo(string attributo);

        [System.Obsolete("Non Usare")]
        DataTable LeggiDataTable(string dataset, string filtro, string[] arrayAttributi);

        /// <summary>
        /// Takes the user as a plain user_id string and returns a string, unlike the IIdMw-typed
        /// ids used by most later members.
        /// </summary>
        string CreaPaziente(string user_id, Beans.Paziente paziente);

        void AggiuntiUtenteinUt_Story(string user_id, string nome_utente);

        List<Beans.Paziente> GetListaPazienti(string cognome, string nome, int maxRows);

        /// <summary>
        /// The shorter overload above has no includiRevocati or includiDeceduti flags, so which of
        /// those records it includes is left to the implementation.
        /// </summary>
        List<Beans.Paziente> GetListaPazienti(string cognome, string nome, bool includiRevocati, bool includiDeceduti, int maxRows);

        /// <summary>
        /// Filters by an IdMwUser, the concrete user id type, rather than by the
        /// Beans.Interface.IIdMw interface.
        /// </summary>
        List<Beans.Paziente> GetListaPazientiPropri(string cognome, string nome, int maxRows, Beans.IdMwUser userIdMw);

        /// <summary>
        /// GetPazienteExtended below returns the richer Beans.PazienteMW for the same kind of id.
        /// </summary>
        Beans.Paziente GetPaziente(Beans.Interface.IIdMw id);

        [System.Obsolete("Usare GetPaziente(IIdUser)")]
        Beans.Paziente GetPaziente(string id);

        /// <summary>
        /// Every id argument here is a plain string and qta is an int. There is no IIdMw overload
        /// for this member.
        /// </summary>
        string RiprescriviTerapia(string descrizione, string minsan, string idprescrizione, string idPaziente, int qta, string rowid);

        Beans.PazienteMW GetPazienteExtended(Beans.Interface.IIdMw id);

        [System.Obsolete("Usare GetPazienteExtended(IIdUser)")]
        Beans.PazienteMW GetPazienteExtended(string id);

        /// <summary>
        /// Three ways to reach a professional: by IdMwUser to a Beans.User, by fiscal code to a
        /// Beans.User, or by fiscal code to just the IdMwUser.
        /// </summary>
        Beans.User GetProfessionista(Beans.IdMwUser idMw);

        Beans.User GetProfessionistaByCf(string cfProfessionista);

        Beans.IdMwUser GetIdMwProfessionistaByCodiceFiscale(string cfProfessionista);

        [System.Obsolete("Meglio usare GetPaziente")]
        string GetIdTitolareFromIdPaziente(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetIdTitolareFromIdPaziente(IIdUser)")]
        string GetIdTitolareFromIdPaziente(string idPaziente);

        /// <summary>
        /// Both refresh members take no arguments and return a string.
        /// </summary>
        string RefreshOpzioni();

        string RefreshTabAccertamentiMW();

        /// <summary>
        /// Searches by a free filter. GetProblemiPaziente returns the same Beans.Nosologico type
        /// scoped to one patient.
        /// </summary>
        List<Beans.Nosologico> GetNosologici(string filtro);

        /// <summary>
        /// Patient and doctor are both passed as IIdMw, while codiceProblema stays a string.
        /// </summary>
        List<Beans.SOVP> GetSOVP(Beans.Interface.IIdMw idPaziente, string codiceProblema, Beans.Interface.IIdMw idMedico);

        [System.Obsolete("Usare GetIdTitolareFromIdPaziente(IIdUser, string, IIdUser)")]
        List<Beans.SOVP> GetSOVP(string idPaziente, string codiceProblema, string idMedico);

        List<Beans.Nosologico> GetProblemiPaziente(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetProblemiPaziente(IIdUser)")]
        List<Beans.Nosologico> GetProblemiPaziente(string idPaziente);

        List<Beans.PianoTerapeutico> GetPianiTerapeutici(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetPianiTerapeutici(IIdUser)")]
        List<Beans.PianoTerapeutico> GetPianiTerapeutici(string idPaziente);

        /// <summary>
        /// Options are keyed by a Beans.TipoOpzione plus a name. GetOpzione and SetOpzione form the
        /// read/write pair, while GetOpzionePerAssociante reads by user fiscal code with no
        /// TipoOpzione.
        /// </summary>
        string GetOpzione(Beans.TipoOpzione tipo, string nome);

        string GetOpzionePerAssociante(string codiceFiscaleUtente, string nome);

        void SetOpzione(Beans.TipoOpzione tipo, string nome, string valore);

        /// <summary>
        /// iup and nre are stored against one prescription id of the patient, and all three are
        /// plain strings.
        /// </summary>
        void InserisciIupNre(Beans.Interface.IIdMw idPaziente, string idImpegnativa, string iup, string nre);

        [System.Obsolete("Usare InserisciIupNre(IIdUser, string, string, string)")]
        void InserisciIupNre(string idPaziente, string idImpegnativa, string iup, string nre);

        /// <summary>
        /// Returns Comune from the Eu.Teltaza.MilleCommons.Beans namespace, not from the local
        /// Beans one.
        /// </summary>
        List<Eu.Teltaza.MilleCommons.Beans.Comune> GetComuni(string nome);

        List<string> GetListaProgetti(string codicefiscale);

        /// <summary>
        /// Takes a single string named as a list of codes rather than a List&lt;string&gt;, so the
        /// caller builds that list in the format the implementation expects.
        /// </summary>
        List<string> GetListaProgettiAttivi(string elencoCodiciFiscali);

        string GetInfoProgettoWrap(string nomeprogetto, string nomeattributo);

        List<Beans.User> GetListaUtenti();

        List<Beans.Figura> GetListaFigure();

        /// <summary>
        /// These three take no patient argument, so what they return is not set by their
        /// parameters. The Light variant returns the same Beans.Paziente type.
        /// </summary>
        Beans.Paziente GetUltimoPazienteSelezionato();

        string GetIdMacchinaDaCambiatoPaziente();

        Beans.Paziente GetUltimoPazienteSelezionatoLight();

        ITransCod GetTransCod(string transcodFile);

        void SalvaEsenzione(Beans.Esenzione currEse);

        /// <summary>
        /// The three fiscal-code lookups each return a string rather than a Beans.Paziente.
        /// </summary>
        [System.Obsolete("Sarebbe più opportuno avere una GetPazienteByCodiceFiscale")]
        string GetIdPazienteByCodiceFiscale(string codiceFiscale);

        [System.Obsolete("Sarebbe più opportuno avere una GetPazienteByCodiceFiscale")]
        string GetNominativoPazienteByCodiceFiscale(string codiceFiscale);

        [System.Obsolete("Sarebbe più opportuno avere una GetPazienteByCodiceFiscale")]
        string GetNominativoPazienteLikeCodiceFiscale(string codiceFiscale);

        /// <summary>
        /// The ById variants take a ricetta id, while SalvaCommentoImpegnativa takes an impegnativa
        /// id, so callers pass a different id to each.
        /// </summary>
        string GetCommentoImpegnativaById(Beans.Interface.IIdMw idPaziente, string idRicetta);

        [System.Obsolete("Usare GetCommentoImpegnativaById(IIdUser, string)")]
        string GetCommentoImpegnativaById(string idPaziente, string idRicetta);

        void SalvaCommentoImpegnativaById(Beans.Interface.IIdMw idPaziente, string idRicetta, string commento);

        [System.Obsolete("Usare SalvaCommentoImpegnativaById(IIdUser, string, string)")]
        void SalvaCommentoImpegnativaById(string idPaziente, string idRicetta, string commento);

        void SalvaCommentoImpegnativa(Beans.Interface.IIdMw idPaziente, string idImpegnativa, string commento);

        [System.Obsolete("Usare SalvaCommentoImpegnativa(IIdUser, string, string)")]
        void SalvaCommentoImpegnativa(string idPaziente, string idImpegnativa, string commento);

        /// <summary>
        /// Takes the patient, the prestazione id and a comment, and returns nothing, so success is
        /// not reported through the return value.
        /// </summary>
        void DisattivaPPIP(Beans.Interface.IIdMw idPaziente, string idPrestazione, string commento);

        [System.Obsolete("Usare DisattivaPPIP(IIdUser, string, string)")]
        void DisattivaPPIP(string idPaziente, string idPrestazione, string commento);

        /// <summary>
        /// dataInizio and ggPrognosi can be null, for certificates that have no start date or
        /// prognosis. files holds the attachments. Returns the new certificate row id.
        /// </summary>
        string InserisciCertificatoConAllegato(Beans.Interface.IIdMw idPaziente, string titolo, string codice, string testo, string files, DateTime dataRegistrazione, DateTime? dataInizio, int? ggPrognosi, string codiceDiagnosi);

        [System.Obsolete("Usare InserisciCertificatoConAllegato(IIdUser, string, string, string, string, DateTime, DateTime?, int?, string)")]
        string InserisciCertificatoConAllegato(string idPaziente, string titolo, string codice, string testo, string files, DateTime dataRegistrazione, DateTime? dataInizio, int? ggPrognosi, string codiceDiagnosi);

        /// <summary>
        /// Visit and admission lists by date range. These overloads leave the user scope to the
        /// implementation, and the ones below name it with an IdMwUser.
        /// </summary>
        List<Beans.Visita> GetListaVisite(DateTime dataDa, DateTime dataA);
        List<Beans.Ricovero> GetListaRicoveri(DateTime dataDa, DateTime dataA);

        List<Beans.Visita> GetListaVisite(DateTime dataDa, DateTime dataA, Beans.IdMwUser userIdMw);
        List<Beans.Ricovero> GetListaRicoveri(DateTime dataDa, DateTime dataA, Beans.IdMwUser userIdMw);

        [System.Obsolete("Non più usata. Verrà rimossa")]
        List<Beans.Visita> GetListaPPIPAdiADp(DateTime dataDa, DateTime dataA);

        List<Beans.Visita> GetListaPPIPAdiADp(DateTime dataDa, DateTime dataA, Beans.IdMwUser userIdMw);

        /// <summary>
        /// Adds an int extract_opt and a List&lt;string&gt; filter to the IdMwUser overload.
        /// </summary>
        List<Beans.Visita> GetListaPPIPAdiADpAttive(DateTime dataDa, DateTime dataA, Beans.IdMwUser userIdMw, int extract_opt, List<string> filtro);

        /// <summary>
        /// Takes its user as Beans.Interface.IIdMw rather than IdMwUser, and adds a domiciliari
        /// flag.
        /// </summary>
        List<Beans.PPIP> GetListaPPIP(DateTime dataDa, DateTime dataA, Beans.Interface.IIdMw userIdMw, int extract_opt, bool domiciliari);

        /// <summary>
        /// From here the clinical lists follow one pattern: an IIdMw overload and an Obsolete
        /// string overload, both returning the same list type.
        /// </summary>
        List<Beans.Esenzione> GetListaEsenzioni(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaEsenzioni(IIdUser)")]
        List<Beans.Esenzione> GetListaEsenzioni(string idPaziente);

        /// <summary>
        /// soloEvidenze is a bool switch on the list, and both overloads keep it.
        /// </summary>
        List<Beans.Problema> GetListaProblemi(Beans.Interface.IIdMw idPaziente, bool soloEvidenze);

        [System.Obsolete("Usare GetListaProblemi(IIdUser, bool)")]
        List<Beans.Problema> GetListaProblemi(string idPaziente, bool soloEvidenze);

        List<Beans.Allergia> GetListaAllergie(Beans.Interface.IIdMw idPaziente, bool soloEvidenze);

        [System.Obsolete("Usare GetListaAllergie(IIdUser)")]
        List<Beans.Allergia> GetListaAllergie(string idPaziente, bool soloEvidenze);

        [System.Obsolete("Usare GetListaVaccinazioni(IIdUser, true)")]
        List<Beans.Vaccino> GetListaVaccinazioni(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaVaccinazioni(IIdUser)")]
        List<Beans.Vaccino> GetListaVaccinazioni(string idPaziente);

        /// <summary>
        /// The eseguite flag picks the set of vaccinations. This overload supersedes the flagless
        /// IIdMw one above.
        /// </summary>
        List<Beans.Vaccino> GetListaVaccinazioni(Beans.Interface.IIdMw idPaziente, bool eseguite);

        [System.Obsolete("Usare GetListaVaccinazioni(IIdUser, bool)")]
        List<Beans.Vaccino> GetListaVaccinazioni(string idPaziente, bool eseguite);

        List<Beans.MisurePressione> GetListaRilevamentiPressione(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaVaccinazioni(IIdUser)")]
        List<Beans.MisurePressione> GetListaRilevamentiPressione(string idPaziente);

        List<Beans.BMI> GetListaBMI(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaBMI(IIdUser)")]
        List<Beans.BMI> GetListaBMI(string idPaziente);

        List<Beans.Peso> GetListaRilevazioniPeso(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaRilevazioniPeso(IIdUser)")]
        List<Beans.Peso> GetListaRilevazioniPeso(string idPaziente);

        List<Beans.Altezza> GetListaRilevazioniAltezza(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaRilevazioniAltezza(IIdUser)")]
        List<Beans.Altezza> GetListaRilevazioniAltezza(string idPaziente);

        List<Beans.Glicemia> GetListaRilevamentiGlicemia(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaRilevamentiGlicemia(IIdUser)")]
        List<Beans.Glicemia> GetListaRilevamentiGlicemia(string idPaziente);

        /// <summary>
        /// Returns a list of cart_immagini for a user. UpdateCartImmagini writes one item back and
        /// reports the outcome as a bool.
        /// </summary>
        List<Beans.cart_immagini> GetCartImmagini(Beans.IdMwUser user_id);

        bool UpdateCartImmagini(Beans.cart_immagini img);

        /// <summary>
        /// Runs a raw query string and reports the outcome only as a bool.
        /// </summary>
        bool ExecuteCommand(string query);

        /// <summary>
        /// Returns rows as a List&lt;string&gt;, the same shape GetDataTableFromListofString takes
        /// together with the field names in campi.
        /// </summary>
        List<string> ExecuteSelect(string query);

        /// <summary>
        /// Same signature as ExecuteSelect, so callers choose between the two only by name.
        /// </summary>
        List<string> ExecuteSelectLarge(string query);

        DataTable GetDataTableFromListofString(List<string> resArray, string[] campi);

        /// <summary>
        /// Three Istat lookups. Each adds one more string, from denominazione alone, to provincia,
        /// to codiceistat.
        /// </summary>
        string GetIstatFromDenominazione(string denominazione);

        string GetIstatFromDenominazioneAndProvincia(string denominazione, string provincia);

        string GetIstatFromDenominazioneAndProvincia(string denominazione, string provincia, string codiceistat);

        /// <summary>
        /// One overload searches by date range and soloPrescrScan, the other by patient and
        /// impegnativa id. Both return lists, so a single-id lookup can still yield several items.
        /// </summary>
        List<Beans.Impegnativa> GetImpegnative(DateTime dataInizio, DateTime dataFine, bool soloPrescrScan);

        List<Beans.Impegnativa> GetImpegnative(Beans.Interface.IIdMw idPaziente, string idImpegnativa);

        [System.Obsolete("Usare GetImpegnative(IIdUser, string)")]
        List<Beans.Impegnativa> GetImpegnative(string idPaziente, string idImpegnativa);

        string GetIdPrivatoMedTrackPaziente(string idFonte, string idAssistito);

        /// <summary>
        /// Takes a filexml argument and returns nothing, while the Genera*String members below
        /// return their output as a string.
        /// </summary>
        [System.Obsolete("Utilizzare GeneraPublImpegnativaString")]
        void GeneraXmlImpegnativa(string idPaziente, string idImpegnativa, string filexml);

        /// <summary>
        /// Catastale decoding: this member goes from a comune name to the code,
        /// DecodificaComuneDaCatastale goes back, and DecodificaCatastaleDaIstat starts from an
        /// Istat code.
        /// </summary>
        string DecodificaCatastaleDaComune(string nome);

        bool EsisteImpegnativa(Beans.Interface.IIdMw idPaziente, string idRicetta);

        [System.Obsolete("Utilizzare EsisteImpegnativa(IIdUser, string)")]
        bool EsisteImpegnativa(string idPaziente, string idRicetta);

        /// <summary>
        /// The three-argument overload below adds soloOdierni. The two flags are independent bools.
        /// </summary>
        List<Beans.Terapia> GetTerapiePaziente(Beans.Interface.IIdMw idPaziente, bool soloContinuativi);

        [System.Obsolete("Utilizzare GetTerapiePaziente(IIdUser, bool)")]
        List<Beans.Terapia> GetTerapiePaziente(string idPaziente, bool soloContinuativi);

        List<Beans.Terapia> GetTerapiePaziente(Beans.Interface.IIdMw idPaziente, bool soloContinuativi, bool soloOdierni);

        [System.Obsolete("Usare GetTerapiePaziente(IIdUser, bool, bool)")]
        List<Beans.Terapia> GetTerapiePaziente(string idPaziente, bool soloContinuativi, bool soloOdierni);

        /// <summary>
        /// A longer overload further down adds stampabili and a nullable data_filtro.
        /// </summary>
        List<Beans.Accertamento> GetAccertamentiPaziente(Beans.Interface.IIdMw idPaziente, bool soloOdierni, bool escludi_acc_figli, string codice_accertamento);

        [System.Obsolete("Usare GetAccertamentiPaziente(IIdUser, bool, bool, string)")]
        List<Beans.Accertamento> GetAccertamentiPaziente(string idPaziente, bool soloOdierni, bool escludi_acc_figli, string codice_accertamento);

        [System.Obsolete("Con l'accesso dirtetto usare GetPaziente(IIdUser), la velocità è la stessa")]
        Beans.Paziente GetPazientePerFlussi(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetPazientePerFlussi(IIdUser)")]
        Beans.Paziente GetPazientePerFlussi(string idPaziente);

        /// <summary>
        /// tipo_dettaglio is a Beans.DettaglioFarmaco value that picks which detail is returned for
        /// the given minsan.
        /// </summary>
        string GetDettaglioFarmaco(Beans.DettaglioFarmaco tipo_dettaglio, string minsan);

        string GetGruppoFarmacoSostituibile(string minsan);

        /// <summary>
        /// tipoXml and filtro are free strings, so the accepted values are not constrained by the
        /// signature.
        /// </summary>
        string GeneraXmlString(string tipoXml, Beans.Interface.IIdMw idPaziente, string filtro);

        [System.Obsolete("Usare GeneraXmlString(string, IIdUser, string)")]
        string GeneraXmlString(string tipoXml, string idPaziente, string filtro);

        string GeneraXmlImpegnativaString(Beans.Interface.IIdMw idPaziente, string idImpegnativa);

        [System.Obsolete("Usare GeneraXmlImpegnativaString(IIdUser, string)")]
        string GeneraXmlImpegnativaString(string idPaziente, string idImpegnativa);

        string GeneraXmlAnagraficaString(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GeneraXmlAnagraficaString(IIdUser)")]
        string GeneraXmlAnagraficaString(string idPaziente);

        string GeneraPublImpegnativaString(Beans.Interface.IIdMw idPaziente, string idImpegnativa);

        [System.Obsolete("Usare GeneraPublImpegnativaString(IIdUser, string)")]
        string GeneraPublImpegnativaString(string idPaziente, string idImpegnativa);

        /// <summary>
        /// Adds the id of the sending doctor as a plain string, used for the heading.
        /// </summary>
        string GeneraPublImpegnativaStringLight(Beans.Interface.IIdMw idPaziente, string idImpegnativa, string userid_medico_inviante_per_intestazione);

        [System.Obsolete("Usare GeneraPublImpegnativaStringLight(IIdUser, string, string)")]
        string GeneraPublImpegnativaStringLight(string idPaziente, string idImpegnativa, string userid_medico_inviante_per_intestazione);

        /// <summary>
        /// Reads one tipo_ext for a row. SetExtendedImpegnativa below writes one value, or several
        /// through a list of type/value pairs.
        /// </summary>
        string GetExtendedImpegnativa(Beans.Interface.IIdMw idPaziente, string srowid, string tipo_ext);

        [System.Obsolete("Usare GetExtendedImpegnativa(IIdUser, string, string)")]
        string GetExtendedImpegnativa(string idPaziente, string srowid, string tipo_ext);

        /// <summary>
        /// Takes no arguments and returns a bool.
        /// </summary>
        bool IsRrsSyncInProgress();

        /// <summary>
        /// commentoNonNullo is a bool switch on the date-range search.
        /// </summary>
        List<Beans.Impegnativa> GetImpegnativeByPrescriptorId(DateTime dataInizio, DateTime dataFine, bool commentoNonNullo);

        Beans.Impegnativa GetImpegnativaFromIdImp(string idPrescrizione);

        /// <summary>
        /// Goes from a comment string back to an impegnativa id.
        /// </summary>
        string GetIdImpegnativaFromCommento(string commento);

        /// <summary>
        /// Takes the holder as an IdMwUser but returns the patient id as a plain string.
        /// </summary>
        string GetIdPazienteByCodiceFiscaleAndTitolare(string codiceFiscale, Beans.IdMwUser idTitolare);

        List<Beans.User> GetListaAssocianti(Beans.IdMwUser id);

        string SetExtendedImpegnativa(Beans.Interface.IIdMw idPaziente, string srowid, string tipo_ext, string valore);

        /// <summary>
        /// Writes several tipo_ext values in one call, each given as a key/value pair.
        /// </summary>
        string SetExtendedImpegnativa(Beans.Interface.IIdMw idPaziente, string srowid, List<KeyValuePair<string, string>> listTipiValori);

        [System.Obsolete("Usare SetExtendedImpegnativa(IIdUser, string, string, string)")]
        string SetExtendedImpegnativa(string idPaziente, string srowid, string tipo_ext, string valore);

        /// <summary>
        /// Identifies the prescription by its rowid rather than by impegnativa id.
        /// </summary>
        void AbortImpegnativa(Beans.Interface.IIdMw idPaziente, string rowidImpegnativa);

        [System.Obsolete("Usare AbortImpegnativa(IIdUser, string)")]
        void AbortImpegnativa(string idPaziente, string rowidImpegnativa);

        /// <summary>
        /// Option helpers keyed by a Beans.User plus an option name. This one returns only the
        /// resulting name, the Get reads the value, and the Set writes it and returns a bool.
        /// </summary>
        string GetNomeOpzioneEventualmentePrefissatoConProfessionista(Beans.User professionista, string nome_opzione);

        string GetOpzioneConNomeEventualmentePrefissatoConProfessionista(Beans.User professionista, string nome_opzione, Beans.TipoOpzione tipo);

        bool SetOpzioneConNomeEventualmentePrefissatoConProfessionista(Beans.User professionista, string nome_opzione, Beans.TipoOpzione tipo, string valore);

        /// <summary>
        /// Takes two Beans.User values, the user and the titolare, and returns a single Beans.User.
        /// </summary>
        Beans.User GetIntestatarioCertificatoByUserAndTitolare(Beans.User user, Beans.User titolare);

        void InserisciAvviso(Beans.Interface.IIdMw idPaziente, string avviso);

        [System.Obsolete("Usare InserisciAvviso(IIdUser, string)")]
        void InserisciAvviso(string idPaziente, string avviso);

        /// <summary>
        /// Has no Obsolete string twin, unlike InserisciAvviso above.
        /// </summary>
        void InserisciDescrizioneInDiario(Beans.Interface.IIdMw idPaziente, string messaggio);

        bool EsisteBarCodeInDB(string barCode);

        /// <summary>
        /// Every SetCurrentPatient overload returns an int. The one below adds tab_di_destinazione.
        /// </summary>
        int SetCurrentPatient(Beans.Interface.IIdMw idPaziente);

        string GetUserAttribute(string attribute);

        int SetCurrentPatient(Beans.Interface.IIdMw idPaziente, string tab_di_destinazione);

        /// <summary>
        /// AddMessaggioAzioneVisual and its Modal variant take the same three strings and differ
        /// only by name.
        /// </summary>
        int AddMessaggioAzioneVisual(string messaggioOAzione, string idPerMittente, string subIdPerMittente);

        int AddMessaggioAzioneVisualModal(string messaggioOAzione, string idPerMittente, string subIdPerMittente);

        [System.Obsolete("Usare SetCurrentPatient(IIdUser)")]
        int SetCurrentPatient(string idPaziente);

        /// <summary>
        /// These commands take at most one argument and return an int or a string.
        /// </summary>
        int ReloadSubstitution(string xmlUserFigure);

        int RefreshMilleImporterStatus();

        string ForzaControlloMessaggi();

        string MWRestore();

        string ForzaRiletturaConfigurazioneStampanti();

        int ProcessaFileDaGestoreRicezione();

        /// <summary>
        /// Returns a typed response list. IdentificaPaziente below takes the same request list but
        /// returns a single string.
        /// </summary>
        List<Beans.Notifiche.PazienteIdentificaPazientiResponse> IdentificaPazienti(List<Beans.Notifiche.PazienteIdentificaPazientiRequest> request);

        string ElencoCodiciPazienti();

        /// <summary>
        /// Request and response are both typed lists from Beans.Notifiche.
        /// </summary>
        List<Beans.Notifiche.PazienteAggiungiPazientiResponse> AggiungiPazienti(List<Beans.Notifiche.PazienteAggiungiPazientiRequest> request);

        void AzzeraRegistroAutorizzazioni();

        string GetMillexmlListaElementi(string integrazione, string tag);

        /// <summary>
        /// ScriviPazienti and CaricaListaPazienti take their request as an xml string and return a
        /// string.
        /// </summary>
        string ScriviPazienti(string xmlrequest);

        string IdentificaPaziente(List<Beans.Notifiche.PazienteIdentificaPazientiRequest> request);

        string GetListaPazientiConEsenzioniAttive(string user_id, string listaEsenzioni);

        List<Beans.Paziente> GetListaPazientiConAccertamento(string user_id, string ac_code, string paziente_id);

        List<Beans.Esenzione> GetListaEsenzioniSuPazientiPerUtente(string user_id);

        /// <summary>
        /// Reports one bool for the whole list of patients, not one result per patient.
        /// </summary>
        bool InserisciAvvisoSuiPazienti(List<Beans.Interface.IIdMw> idPazienti, string messaggio);

        [System.Obsolete("Usare InserisciAvvisoSuiPazienti(List<IIdUser>, string)")]
        bool InserisciAvvisoSuiPazienti(List<string> idPazienti, string messaggio);

        string CaricaListaPazienti(string xmlrequest);

        /// <summary>
        /// Also returns a single bool for the whole list of exemptions.
        /// </summary>
        bool DisattivaEsenzioni(string user_id, List<Beans.Esenzione> listaEsenzioni);

        string GetInfoEssenziali(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetInfoEssenziali(IIdUser)")]
        string GetInfoEssenziali(string idPaziente);

        List<string> GetListaCodiciFiscaliPazientiDaNonModificarePerUtente(string user_id);

        /// <summary>
        /// Each of these updates takes the patient plus an idIprestazione row id.
        /// AggiornaAccertamentoItem sets an alias value rather than the main value.
        /// </summary>
        void AggiornaRao(Beans.Interface.IIdMw idPaziente, string idIprestazione, string rao);

        [System.Obsolete("Usare AggiornaRao(IIdUser, string, string)")]
        void AggiornaRao(string idPaziente, string idIprestazione, string rao);

        void AggiornaAccertamentoValore(Beans.Interface.IIdMw idPaziente, string idIprestazione, string valore, string evidenza);

        [System.Obsolete("Usare AggiornaAccertamentoValore(IIdUser, string, string, string)")]
        void AggiornaAccertamentoValore(string idPaziente, string idIprestazione, string valore, string evidenza);

        void AggiornaAccertamentoItem(Beans.Interface.IIdMw idPaziente, string idIprestazione, string alias, string valore_alias);

        [System.Obsolete("Usare AggiornaAccertamentoItem(IIdUser, string, string, string)")]
        void AggiornaAccertamentoItem(string idPaziente, string idIprestazione, string alias, string valore_alias);

        string GetIdImpegnativaFromIdAccertamento(string id_accert);

        string GetAccMemFromAccertamento(string codice, string rowid);

        /// <summary>
        /// Takes no patient argument, only the prestazione and problema codes.
        /// </summary>
        string AggiungiAccertamento(string codice_prestazione, string codice_problema);

        List<Beans.Accertamento> GetAccertamentiPaziente(Beans.Interface.IIdMw idPaziente, bool soloOdierni, bool escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? data_filtro);

        [System.Obsolete("Usare GetAccertamentiPaziente(IIdUser, bool, bool, string, string, DateTime?)")]
        List<Beans.Accertamento> GetAccertamentiPaziente(string idPaziente, bool soloOdierni, bool escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? data_filtro);

        string DecodificaComuneDaCatastale(string codiceCatastale);

        string DecodificaCatastaleDaIstat(string codiceIstat);

        /// <summary>
        /// dataFine is nullable, so a drug can be added with no end date.
        /// </summary>
        string AggiungiFarmaco(Beans.Interface.IIdMw idPaziente, Beans.Terapia ter, DateTime? dataFine);

        [System.Obsolete("Usare AggiungiFarmaco(IIdUser, Terapia, DateTime?)")]
        string AggiungiFarmaco(string idPaziente, Beans.Terapia ter, DateTime? dataFine);

        /// <summary>
        /// Unlike most members, minsan comes before idPaziente, and idMedico stays a plain string.
        /// </summary>
        string FixContinuativi(string minsan, Beans.Interface.IIdMw idPaziente, string idMedico);

        [System.Obsolete("Usare FixContinuativi(string, IIdUser, string)")]
        string FixContinuativi(string minsan, string idPaziente, string idMedico);

        /// <summary>
        /// Addresses the drug row by rowid, and setStampato sets or clears the printed flag.
        /// </summary>
        bool SetFarmacoStampato(string rowid, bool setStampato);

        string AggiungiPressione(Beans.Interface.IIdMw idPaziente, Beans.MisurePressione press);

        [System.Obsolete("Usare AggiungiPressione(IIdUser, MisurePressione)")]
        string AggiungiPressione(string idPaziente, Beans.MisurePressione press);

        void AggiungiAllegato(Beans.Interface.IIdMw idPaziente, string filename, string nota);

        [System.Obsolete("Usare AggiungiAllegato(IIdUser, String, String)")]
        void AggiungiAllegato(string idPaziente, string filename, string nota);

        /// <summary>
        /// Takes no arguments and returns the id as a plain string.
        /// </summary>
        string idPazienteFromCambiatoPaziente();

        /// <summary>
        /// selezionaPaziente is the first argument in both the insert and the remove pair for
        /// registers.
        /// </summary>
        void InserisciInRegistro(bool selezionaPaziente, Beans.Interface.IIdMw idPaziente, string registro);

        [System.Obsolete("Usare InserisciInRegistro(bool, IIdUser, string)")]
        void InserisciInRegistro(bool selezionaPaziente, string idPaziente, string registro);

        void RimuoviDaRegistro(bool selezionaPaziente, Beans.Interface.IIdMw idPaziente, string registro);

        [System.Obsolete("Usare RimuoviDaRegistro(bool, IIdUser, string)")]
        void RimuoviDaRegistro(bool selezionaPaziente, string idPaziente, string registro);

        List<Beans.Problema> GetListaProblemiAperti(Beans.Interface.IIdMw idPaziente);

        [System.Obsolete("Usare GetListaProblemiAperti(IIdUser)")]
        List<Beans.Problema> GetListaProblemiAperti(string idPaziente);

        /// <summary>
        /// Takes the user as an IdMwUser and a register name, and returns the patients in that
        /// register.
        /// </summary>
        List<Beans.Paziente> GetPazientiPerRegistro(Beans.IdMwUser idMw, string registro);

        /// <summary>
        /// Addresses the accertamento by rowid and returns a string.
        /// </summary>
        string CompletaAccertamentoCalcolato(Beans.Interface.IIdMw idPaziente, string rowid);

        /// <summary>
        /// GetCredenziali works either from the holder's fiscal code, or from the current
        /// Beans.User plus the holder's IdMwUser. Both overloads take isPinRequired as their last
        /// argument.
        /// </summary>
        Beans.Credenziali GetCredenziali(string projectId, string codiceFiscaleIntestatario, bool isPinRequired);
        Beans.Credenziali GetCredenziali(string projectId, Beans.User utenteCorrenteMw, Beans.IdMwUser idTitolareAssistitoMw, bool isPinRequired);
    }
}
