/*
 * Reads patient, problem, professional, annotation and prescription data for the IMillewin
 * contract, either through the local `millepat` engine or, when a `DBConnectionParams` back end is
 * given at connection time, through `MillepatPorting`. `Connetti` must run before any query. It
 * stores `_backEnd`, and every public reader checks that field to choose a path. The local path
 * builds a `name=value` filter, joins extra flags with '|', asks the engine for a `DataTable` or
 * an object handle, and copies columns into bean objects. `user`, `_backEnd` and `_currentPatient`
 * are shared state. `Disconnetti` clears the user and the current patient but keeps `_backEnd`.
 */
using Beans;
using Elvetia.Millewin.Contract;
using DAO.MillePat;
using Microsoft.Win32;
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.XPath;
using Eu.Teltaza.MilleCommons.Beans;
using System.Linq;

namespace DAO.Millewin
{
    public partial class Millewin : IMillewin
    {
        /// <summary>
        /// Reads only the first row of the "paziente" dataset matched by the patient's IdEsa. When
        /// no row matches, the method returns a new `Paziente` with `IdMw` unset and every field at
        /// its default, so callers must check `IdMw` or the fields to tell a missing patient from a
        /// found one.
        /// </summary>
        private Beans.Paziente GetPazientePerFlussiMillepat(Beans.Interface.IIdMw idPaziente)
        {
            string filtro = "codice=" + idPaziente.IdEsa;
            string[] arrAttributi =
            {
                "id_paziente_mw",
                "cognome",
                "nome",
                "data_nascita",
                "comune_di_nascita",
                "codice_fiscale",
                "sesso",
                "privacy_autorizzazione",
                "convenzione_ssn"
            };
            // Goes through the public `LeggiDataTable` wrapper, which passes the dataset, filter
            // and column list to `millepat` unchanged.
            var tabella = LeggiDataTable("paziente", filtro, arrAttributi);
            Beans.Paziente pat = new Beans.Paziente();
            if (tabella.Rows.Count > 0)
            {
                var row = tabella.Rows[0];
                string id = Convert.ToString(row["id_paziente_mw"]);
                pat.IdMw = new IdMwPatient(id);
                pat.Cognome = Convert.ToString(row["cognome"]);
                pat.Nome = Convert.ToString(row["nome"]);
                string data = Convert.ToString(row["data_nascita"]);
                if (!String.IsNullOrEmpty(data))
                {
                    // Only the exact `yyyy-MM-dd` shape parses, for example "1970-03-15"; any
                    // other non-empty text throws `FormatException`. An empty value leaves
                    // `DataNascita` at its default.
                    pat.DataNascita = DateTime.ParseExact(data, "yyyy-MM-dd", null);
                }
                pat.ComuneNascita = Convert.ToString(row["comune_di_nascita"]);
                // `Convert.ToString` of a DBNull cell gives an empty string, so the `Trim` call
                // here does not fail on a null column.
                pat.CodiceFiscale = Convert.ToString(row["codice_fiscale"]).Trim();
                string sesso = Convert.ToString(row["sesso"]);
                // Only an exact uppercase "M" gives Male. An empty value, a lowercase "m" or any
                // other text gives Female.
                pat.Sesso = "M".Equals(sesso) ? Eu.Teltaza.MilleCommons.Beans.Sesso.Male : Eu.Teltaza.MilleCommons.Beans.Sesso.Female;
                string privacy = Convert.ToString(row["privacy_autorizzazione"]).Trim();
                // `PrivacyNonCaricata` is the fallback. After trimming, only "1", "2" and "3"
                // replace it, so " 2" gives `PrivacyChiusa` and "4" keeps the fallback.
                pat.LivelloPrivacy = Beans.LivelloPrivacy.PrivacyNonCaricata;
                if ("1".Equals(privacy))
                    pat.LivelloPrivacy = Beans.LivelloPrivacy.PrivacyAperta;
                if ("2".Equals(privacy))
                    pat.LivelloPrivacy = Beans.LivelloPrivacy.PrivacyChiusa;
                if ("3".Equals(privacy))
                    pat.LivelloPrivacy = Beans.LivelloPrivacy.PrivacyCriptata;
                string convenzione = Convert.ToString(row["convenzione_ssn"]);
                pat.TipoConvenzione = Beans.Utils.ConvertConvenzione(convenzione);
            }
            return pat;
        }

        private List<Beans.Nosologico> GetProblemiPazienteMillepat(Beans.Interface.IIdMw idPaziente)
        {
            // The "filtro_attivi" flag follows the patient code after a '|' separator, the same
            // way extra flags are appended in the other filters in this class.
            string filtro = "codice=" + idPaziente.IdEsa + "|filtro_attivi";
            string[] arrAttributi =
            {
                "codice_icd9_cm",
                "nome_problema"
            };
            var tabella = LeggiDataTable("problema", filtro, arrAttributi);
            List<Beans.Nosologico> listaPatologie = new List<Beans.Nosologico>();
            foreach (System.Data.DataRow record in tabella.Rows)
            {
                // Rows without an ICD9 code are skipped, so the list can be shorter than the table
                // and holds only coded problems.
                if (!record.IsNull("codice_icd9_cm"))
                {
                    Beans.Nosologico tmp = new Beans.Nosologico();
                    tmp.Codice = (string)record["codice_icd9_cm"];
                    tmp.Descrizione = (string)record["nome_problema"];
                    listaPatologie.Add(tmp);
                }
            }
            return listaPatologie;
        }

        /// <summary>
        /// Opens an "i_professionista" object in the engine, loads it by userid, copies its
        /// attributes into a `User`, and destroys the object at the end. If `idMw` is null or the
        /// load finds nothing, the `User` comes back empty but the object is still destroyed.
        /// </summary>
        private Beans.User GetProfessionistaMillepat(Beans.IdMwUser idMw)
        {
            Beans.User professionista = new Beans.User();
            // The returned handle string identifies the engine object. Every `LeggiAttributo` call
            // below needs it, and `DestroyObject` releases it.
            string newObject = millepat.NewObject("i_professionista", "");
            if (idMw != null)
            {
                string filtro = "userid=" + idMw.IdEsa;
                // The load result is parsed as an integer; only a value above zero counts as
                // found. Non-numeric text would make `Convert.ToInt32` throw before
                // `DestroyObject` runs.
                if (Convert.ToInt32(millepat.Carica(newObject, filtro, "")) > 0)
                {
                    professionista.IdMw = idMw;
                    professionista.CodiceFiscale = millepat.LeggiAttributo(newObject, "codice_fiscale");
                    /// DATI PER TRASFERIMENTO REGIONALE
                    professionista.CodiceRegionale = millepat.LeggiAttributo(newObject, "codice_regionale_mmg");
                    /// FINE DATI PER TRASFERIMENTO REGIONALE   
                    professionista.PartitaIva = millepat.LeggiAttributo(newObject, "codice_partita_iva");
                    // Backslash-separated paths read attributes of nested objects, here the `ASL`
                    // inside `ASL_DI_CONVENZIONE`.
                    professionista.CodiceAsl = millepat.LeggiAttributo(newObject, "ASL_DI_CONVENZIONE\\ASL\\codice_asl");
                    professionista.CodiceRegione = millepat.LeggiAttributo(newObject, "ASL_DI_CONVENZIONE\\ASL\\codice_regione");
                    professionista.CodiceDistretto = millepat.LeggiAttributo(newObject, "ASL_DI_CONVENZIONE\\ASL\\distretto_asl");
                    professionista.Cognome = millepat.LeggiAttributo(newObject, "cognome");
                    professionista.Nome = millepat.LeggiAttributo(newObject, "nome");
                    professionista.Email = millepat.LeggiAttributo(newObject, "email");
                    // Credentials are left empty here; `Connetti` fills `Username` and `Password`
                    // after this method returns.
                    professionista.Password = string.Empty;
                    professionista.Username = string.Empty;
                    professionista.Qualifica = millepat.LeggiAttributo(newObject, "qualifica");
                    // "T" gives `Collaboratore` and "S" gives `Sostituto`; both "C" and "I" give
                    // `Proprietario`. Any other code leaves `Tipo` at its default.
                    string tipoMille = millepat.LeggiAttributo(newObject, "tipo_mille");
                    if (tipoMille.Equals("T"))
                    {
                        professionista.Tipo = Eu.Teltaza.MilleCommons.Beans.TipoUtente.Collaboratore;
                    }
                    if (tipoMille.Equals("S"))
                    {
                        professionista.Tipo = Eu.Teltaza.MilleCommons.Beans.TipoUtente.Sostituto;
                    }
                    if (tipoMille.Equals("C"))
                    {
                        professionista.Tipo = Eu.Teltaza.MilleCommons.Beans.TipoUtente.Proprietario;
                    }
                    if (tipoMille.Equals("I"))
                    {
                        professionista.Tipo = Eu.Teltaza.MilleCommons.Beans.TipoUtente.Proprietario;
                    }
                    // The value is uppercased before comparing, so both "s" and "S" set
                    // `SonoOspite`.
                    professionista.SonoOspite = millepat.LeggiAttributo(newObject, "sono_ospite").ToUpper() == "S" ? true : false;
                    string contratto = millepat.LeggiAttributo(newObject, "contratto");
                    // Each contract code maps to one `TipoContratto`, for example "PLS" to
                    // `Pediatra`. An unlisted code leaves `Contratto` at its default, which
                    // decides the facility-code branch below.
                    if (contratto.Equals("MMG"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.Minore;
                    }
                    else if (contratto.Equals("PLS"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.Pediatra;
                    }
                    else if (contratto.Equals("MCA"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.MedicoAmbulatoriale;
                    }
                    else if (contratto.Equals("MSP"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.Specialistica;
                    }
                    else if (contratto.Equals("MSA"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.AltraSpecialistica;
                    }
                    else if (contratto.Equals("MTI"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.CureDomiciliari;
                    }
                    else if (contratto.Equals("MSZ"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.Salute;
                    }
                    else if (contratto.Equals("MKA"))
                    {
                        professionista.Contratto = Eu.Teltaza.MilleCommons.Beans.TipoContratto.BusinessTransformation;
                    }
                    // Only `Specialistica` and `MedicoAmbulatoriale` professionals read
                    // `cod_struttura_sanitaria`; every other contract gets an empty facility code.
                    if (professionista.Contratto.Equals(Eu.Teltaza.MilleCommons.Beans.TipoContratto.Specialistica) || professionista.Contratto.Equals(Eu.Teltaza.MilleCommons.Beans.TipoContratto.MedicoAmbulatoriale))
                    {
                        string strCodiceStrutturaSanitaria = millepat.LeggiAttributo(newObject, "cod_struttura_sanitaria");
                        professionista.CodiceStrutturaSanitaria = strCodiceStrutturaSanitaria;
                    }
                    else
                    {
                        professionista.CodiceStrutturaSanitaria = string.Empty;
                    }
                    // The attribute holds fiscal codes separated by '|'. For own code "AAA" and
                    // the text "AAA|BBB|", splitting gives ["AAA","BBB",""], and the two `Remove`
                    // calls leave ["BBB"]. `List.Remove` drops only the first match of each value.
                    List<string> titolariAssociati = Elvetia.Millewin.Contract.Utils.StringToList(millepat.LeggiAttributo(newObject, "lista_titolari_associanti_codice_fiscale").Split(new char[] { '|' }));
                    titolariAssociati.Remove(professionista.CodiceFiscale);
                    titolariAssociati.Remove("");
                    professionista.TitolariAssociati = titolariAssociati;
                    // The six stamp lines are per-associate options keyed by the professional's
                    // fiscal code, so `CodiceFiscale` must be set before this point.
                    Beans.Timbro timbro = new Beans.Timbro();
                    timbro.Riga1 = GetOpzionePerAssociante(professionista.CodiceFiscale, "timbro_riga1");
                    timbro.Riga2 = GetOpzionePerAssociante(professionista.CodiceFiscale, "timbro_riga2");
                    timbro.Riga3 = GetOpzionePerAssociante(professionista.CodiceFiscale, "timbro_riga3");
                    timbro.Riga4 = GetOpzionePerAssociante(professionista.CodiceFiscale, "timbro_riga4");
                    timbro.Riga5 = GetOpzionePerAssociante(professionista.CodiceFiscale, "timbro_riga5");
                    timbro.Riga6 = GetOpzionePerAssociante(professionista.CodiceFiscale, "timbro_riga6");
                    professionista.TimbroRicetta = timbro;
                    // Every professional except a `Sostituto` is marked as registered. A
                    // substitute is marked unregistered only when the "no_credenziali" option
                    // equals "1".
                    professionista.IsSostitutoCensitoAsl = true;
                    if (professionista.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Sostituto)
                    {
                        professionista.IsSostitutoCensitoAsl = !(GetOpzionePerAssociante(professionista.CodiceFiscale, "no_credenziali") == "1");
                    }
                    // This is a workstation setup option holding a '|'-separated login pair. A
                    // value exactly 60 characters long is joined with the text of `PSSP_RRS_9_2`
                    // before splitting.
                    var rrsLogin = GetOpzione(Beans.TipoOpzione.OpzioniSetupPostazione, "PSSP_RRS_9");
                    if (!String.IsNullOrEmpty(rrsLogin))
                    {
                        if (rrsLogin.Length == 60)
                        {
                            var newpart = GetOpzione(Beans.TipoOpzione.OpzioniSetupPostazione, "PSSP_RRS_9_2");
                            rrsLogin += newpart;
                        }
                        // Empty entries are dropped. "abc|xyz" gives username "abc" and password
                        // "xyz"; fewer than two parts leaves both RRS fields unset.
                        var rrsLoginPart = rrsLogin.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                        if (rrsLoginPart != null && rrsLoginPart.Length > 1)
                        {
                            professionista.RrsnetUsername = rrsLoginPart[0];
                            professionista.RrsnetPassword = rrsLoginPart[1];
                        }
                    }
                }
            }
            millepat.DestroyObject(newObject);
            return professionista;
        }

        /// <summary>
        /// Builds the filter only from the arguments that are given, each ending in '|'. For
        /// example, patient X and problem "P1" give "codice=X|pb_code=P1|". With all three
        /// arguments missing, the method throws instead of querying.
        /// </summary>
        private List<Beans.SOVP> GetSOVPMillepat(Beans.Interface.IIdMw idPaziente, string codiceProblema, Beans.Interface.IIdMw idMedico)
        {
            List<Beans.SOVP> lista = new List<Beans.SOVP>();
            string filtro = "";
            if (idPaziente != null)
                filtro += "codice=" + idPaziente.IdEsa + "|";
            if (!String.IsNullOrEmpty(codiceProblema))
                filtro += "pb_code=" + codiceProblema + "|";
            if (idMedico != null)
                filtro += "userid=" + idMedico.IdEsa + "|";
            if (String.IsNullOrEmpty(filtro))
                throw new Exception("Specificare almeno un parametro");
            string[] arrAttributi =
            {
                "testo_annotazione",
                "data_registrazione",
                "tipo_annotazione",
                "id_problema_mw",
            };
            // Calls the engine directly rather than through the `LeggiDataTable` wrapper; the
            // arguments are the same.
            var tabella = millepat.LeggiDataTable("annotazione_problema", filtro, arrAttributi);
            foreach (System.Data.DataRow row in tabella.Rows)
            {
                Beans.SOVP sovp = new Beans.SOVP();
                if (!row.IsNull("testo_annotazione"))
                    sovp.Descrizione = (string)row["testo_annotazione"];
                if (!row.IsNull("data_registrazione"))
                    sovp.DataOpen = Convert.ToDateTime(DataRow_Value_S(row, "data_registrazione"));
                if (!row.IsNull("tipo_annotazione"))
                    sovp.Tipo = Beans.Utils.StringToSovpType((string)row["tipo_annotazione"]);
                if (!row.IsNull("id_problema_mw"))
                    sovp.CodiceProblema = (string)row["id_problema_mw"];
                // The patient and doctor ids are copied from the arguments, not read from the row.
                // When an argument is null, that id stays unset on every item.
                if (idPaziente != null)
                    sovp.IdPazienteMw = idPaziente;
                if (idMedico != null)
                    sovp.IdMedico = idMedico;
                lista.Add(sovp);
            }
            return lista;
        }

        /// <summary>
        /// The flags are appended after the patient code: both flags give
        /// "codice=X|filtro_continuativi|odierni". Rows without a prescription name are skipped.
        /// Each kept row triggers several `GetDettaglioFarmaco` lookups keyed by its Minsan code.
        /// </summary>
        private List<Beans.Terapia> GetTerapiePazienteMillepat(Beans.Interface.IIdMw idPaziente, bool soloContinuativi, bool soloOdierni)
        {
            string filtro = "codice=" + idPaziente.IdEsa;
            if (soloContinuativi)
                filtro += "|filtro_continuativi";
            if (soloOdierni)
                filtro += "|odierni";
            string[] arrAttributi =
            {
                "assunzione_ogni_giorni",
                "numero_somministrazioni_giornaliere",
                "dose_singola_somministrazione",
                "unita_di_misura_somministrazione",
                "momento_assunzione",
                "durata_giorni",
                "tipo_durata_con_freq_mw",
                "codice_mw_farmaco_continuativo",
                "somm_die",
                "tipo_durata_prescrizione",
                "unita_per_somm",
                "codice_mw_classe_farmaco",
                "codice_minsan",
                "nome_prescrizione",
                "codice_atc",
                "data_fine",
                "codice_principio_attivo",
                "data_prescrizione",
                "id_paziente_mw",
                "id_problema_mw",
                "id_prescrizione_mw",
                "codice_nota_cuf_assegnata",
                "farmaco_continuativo",
                "evidenza",
                "farmaco_fascia",
                "nota_cuf_assegnata",
                "prezzo_unitario_euro",
                "posologia",
                "quantita",
                "codice_mw_indotto",
                "origine_spesa_indotto"
            };
            var tabella = LeggiDataTable("prescrizione_farmaco", filtro, arrAttributi);
            List<Beans.Terapia> terapie = new List<Beans.Terapia>();
            int counter = 0;
            foreach (System.Data.DataRow row in tabella.Rows)
            {
                if (!row.IsNull("nome_prescrizione"))
                {

                    string stringa = DataRow_Value_S(row, "nome_prescrizione");
                    Beans.Terapia terapia = new Beans.Terapia();
                    terapia.Id = DataRow_Value_S(row, "id_prescrizione_mw");
                    terapia.Nome = stringa;
                    terapia.Confezione = string.Empty;
                    // The separators are tried in a fixed order: '*', then '®', '…' and '·'. The
                    // first one that splits the name wins, and `Confezione` is the second segment.
                    // "NAME*20 cpr" gives "20 cpr", and "A*B*C" gives "B".
                    string[] tmp = stringa.Split('*');
                    if (tmp.Length == 1)
                        tmp = stringa.Split('®');
                    if (tmp.Length == 1)
                        tmp = stringa.Split('…');
                    if (tmp.Length == 1)
                        tmp = stringa.Split('·');
                    if (tmp.Length > 1)
                        terapia.Confezione = tmp[1];
                    terapia.CodiceMinsan = DataRow_Value_S(row, "codice_minsan");
                    terapia.ATC = new Beans.ATCcode();
                    terapia.ATC.CodiceAtc = DataRow_Value_S(row, "codice_atc");
                    terapia.CodiceForma = GetDettaglioFarmaco(Beans.DettaglioFarmaco.CodiceForma, terapia.CodiceMinsan);
                    terapia.IdProblema = DataRow_Value_S(row, "id_problema_mw");
                    terapia.Posologia = DataRow_Value_S(row, "posologia");
                    terapia.CodiceMwIndotto = DataRow_Value_S(row, "codice_mw_indotto");

                    terapia.Fascia = DataRow_Value_S(row, "farmaco_fascia");
                    terapia.CodiceParticolarita = GetDettaglioFarmaco(Beans.DettaglioFarmaco.CodiceParticolarita, terapia.CodiceMinsan);
                    terapia.CodicePrescrivibilita = GetDettaglioFarmaco(Beans.DettaglioFarmaco.CodicePrescrivibilita, terapia.CodiceMinsan);
                    terapia.CodiceTabellaSsn = GetDettaglioFarmaco(Beans.DettaglioFarmaco.CodiceTabellaSSN, terapia.CodiceMinsan);
                    terapia.CodiceTipoRicetta = GetDettaglioFarmaco(Beans.DettaglioFarmaco.CodiceTipoRicetta, terapia.CodiceMinsan);
                    terapia.Principio_Attivo = new Beans.PrincipioAttivo();
                    terapia.Principio_Attivo.CodicePrincipioAttivo = DataRow_Value_S(row, "codice_principio_attivo");
                    terapia.Principio_Attivo.Descrizione = GetDettaglioFarmaco(DettaglioFarmaco.PrincipioAttivoDescrizione, terapia.CodiceMinsan);
                    terapia.NotaSSN = GetDettaglioFarmaco(Beans.DettaglioFarmaco.CodiceNotaSSN, terapia.CodiceMinsan);
                    terapia.Prezzo = DataRow_Value_S(row, "prezzo_unitario_euro");
                    terapia.PrezzoRifGenerico = GetDettaglioFarmaco(DettaglioFarmaco.PrezzoRifGenerico, terapia.CodiceMinsan);
                    terapia.Quantita = DataRow_Value_I(row, "quantita");
                    // An empty prescription date leaves `DataPrecrizione` at its default.
                    // Otherwise the text is parsed with the current culture.
                    string date = DataRow_Value_S(row, "data_prescrizione");
                    if (!String.IsNullOrEmpty(date))
                    {
                        terapia.DataPrecrizione = Convert.ToDateTime(date);
                    }
                    string registroAsl = GetDettaglioFarmaco(DettaglioFarmaco.NotaStupefacente, terapia.CodiceMinsan);
                    // The narcotics register flag is true only for detail values "S" or "1".
                    terapia.RegistroAsl = registroAsl == "S" || registroAsl == "1";
                    // The counter advances only for kept rows, so `RigaId` is the 1-based position
                    // among returned therapies. Skipped rows use no number.
                    counter++;
                    terapia.RigaId = counter.ToString();
                    terapia.TipoProdotto = GetDettaglioFarmaco(Beans.DettaglioFarmaco.TipoProdotto, terapia.CodiceMinsan);
                    terapie.Add(terapia);
                }
            }
            return terapie;
        }

        /// <summary>
        /// Reads attributes with the one-argument `LeggiAttributo` overload, so no object handle or
        /// filter is involved. Hyphens in the first name become spaces: "ANNA-MARIA" gives "ANNA
        /// MARIA".
        /// </summary>
        private Beans.Paziente LeggiAttributiBasePazienteMillepat()
        {
            string idEsa = millepat.LeggiAttributo("id_paziente_mw");
            Beans.Paziente pazienteBase = new Beans.Paziente();
            pazienteBase.Cognome = millepat.LeggiAttributo("cognome");
            pazienteBase.Nome = millepat.LeggiAttributo("nome").Replace("-", " ");
            pazienteBase.CodiceFiscale = millepat.LeggiAttributo("codice_fiscale");
            string dataNascita = millepat.LeggiAttributo("data_nascita");
            if (!String.IsNullOrEmpty(dataNascita))
            {
                pazienteBase.DataNascita = DateTime.ParseExact(dataNascita, "yyyy-MM-dd", null);
            }
            /// GESTIONE PER ACCESSO COLLABORATORE/SOSTITUTO            
            if (idEsa.Length == 22)
            {
                // Only an id exactly 22 characters long is accepted. Any other length returns
                // early with `ErrorMessage` set and without the holder's fiscal and regional
                // codes.
                pazienteBase.IdMw = new IdMwPatient(idEsa);
            }
            else
            {
                pazienteBase.ErrorMessage = "Attenzione\nL'operazione richiesta non è consentita.\nL'utente non ha sufficienti diritti perché\n non è collaboratore/sostituto del Medico di MMG di " + pazienteBase.Cognome + " " + pazienteBase.Nome;
                return pazienteBase;
            }
            /// FINE GESTIONE PER ACCESSO COLLABORATORE/SOSTITUTO
            pazienteBase.CFTitolare = millepat.LeggiAttributo("mmg\\persona\\codice_fiscale");
            pazienteBase.CodiceRegionaleTitolare = millepat.LeggiAttributo("mmg\\codice_regionale_mmg");
            return pazienteBase;
        }

        /// <summary>
        /// Salva i dati di connessione all'interno della mille..
        /// </summary>
        /// <param name="swChiamante">swChiamante</param>
        /// <param name="idApplicazione">idApplicazione</param>
        /// <param name="user">user</param>
        /// <param name="backEnd">backEnd: in caso di null viene connessa la mille, in caso di impostato il motore porting verso l docker all'indirizzo IP backEnd</param>
        public void Connetti(string swChiamante, string idApplicazione, Beans.IUser user,DBConnectionParams backEnd)
        {
            // As the username overload, but the profile is the one handed in: no professional is read back.
            _backEnd = backEnd;
            // A previous session is closed first, which also clears `_currentPatient`. `_backEnd`
            // is assigned before this and is not reset by `Disconnetti`.
            if (this.user != null)
                Disconnetti();
            mwIdApplicazione = idApplicazione;
            mwSwChiamante = swChiamante;
            millepat.Init(swChiamante, idApplicazione, false);
            // With no user, the engine is initialised but marked not logged in, and `this.user`
            // stays null after the earlier disconnect.
            if (user == null)
            {
                millepat.IsLogged = false;
                return;
            }
            mwUsername = user.Username;
            mwPassword = user.Password;
            if (_backEnd == null)
                millepat.Connetti(mwUsername, mwPassword);
            millepat.IsLogged = true;
            // The cast to `User` throws if the caller passes another `IUser` implementation.
            this.user = (User)user;
        }

        /// <summary>
        /// Salva i dati di connessione all'interno della mille..
        /// </summary>
        /// <param name="swChiamante">swChiamante</param>
        /// <param name="idApplicazione">idApplicazione</param>
        /// <param name="username">username</param>
        /// <param name="password">password</param>
        /// <param name="backEnd">backEnd: in caso di null viene connessa la mille, in caso di impostato il motore porting verso l docker all'indirizzo IP backEnd</param>
        public void Connetti(string swChiamante, string idApplicazione, string username, string password, DBConnectionParams backEnd=null)
        {
            // `_backEnd` is stored before anything else, because `Disconnetti` and every later
            // call depend on it to choose a path.
            _backEnd = backEnd;
            if (user != null)
                Disconnetti();
            mwIdApplicazione = idApplicazione;
            mwSwChiamante = swChiamante;
            millepat.Init(swChiamante, idApplicazione, false);
            // A null or empty username initialises the engine without logging in, and `user` stays
            // null. Calls that read `user`, such as `GetListaPazienti` with a back end, then fail.
            if (username == null || username == string.Empty)
            {
                millepat.IsLogged = false;
            }
            else
            {
                mwUsername = username;
                mwPassword = password;
                // Only the local engine is signed in; with a backEnd the porting engine reads the database.
                if (_backEnd == null)
                    millepat.Connetti(username, password);
                millepat.IsLogged = true;
                Beans.User professionista=null;
                if (_backEnd==null)
                {
                    // On the local path, the engine reports the logged-in userid. Text containing
                    // "ERRORE" is raised as an exception with that text as the message.
                    string fil = millepat.LeggiAttributo("userid_utente");
                    if (fil.Contains("ERRORE"))
                    {
                        throw new Exception(fil);
                    }
                    professionista = GetProfessionista(Beans.IdMwUser.GetIdMw(fil));
                    professionista.Username = username;
                    professionista.Password = password;
                } else
                {
                    // With a back end, the porting layer both checks the credentials and builds
                    // the professional profile.
                    professionista = MillepatPorting.Connetti(username, password,_backEnd);
                    professionista.Username = username;
                    professionista.Password = password;
                }
                user = professionista;
            }
        }

        /// <summary>
        /// Disconnette la elvetia..
        /// </summary>
        public void Disconnetti()
        {
            // `_backEnd` and the stored credentials are kept, so calls after a disconnect still go
            // to the same path until the next `Connetti`.
            millepat.Disconnetti();
            user = null;
            _currentPatient = null;
        }

        /// <summary>
        /// Caricamento della schda in Mille
        /// </summary>
        /// <param name="idPaziente">idPaziente del paziente da caricare..</param>
        public void SelectSingleLight(Beans.Interface.IIdMw idPaziente)
        {
            // With a back end, selecting a patient only records the id in `_currentPatient`; no
            // engine call is made.
            if (_backEnd != null)
            {
                _currentPatient = idPaziente;
            } 
            else
            {
                millepat.SelectSingleLight(idPaziente.IdEsa);
            }
        }

        /// <summary>
        /// Caricamento della schda in Mille
        /// </summary>
        /// <param name="idPaziente">idPaziente del paziente da caricare..</param>
        public void SelectSingle(Beans.Interface.IIdMw idPaziente)
        {
            // Behaves the same as `SelectSingleLight`.
            SelectSingleLight(idPaziente);
        }

        public void SelectSingle(string idPaziente)
        {
            Beans.Interface.IIdMw idEsa = new IdMwPatient(idPaziente);
            SelectSingleLight(idEsa);
        }

        /// <summary>
        /// Passes straight to the one-argument engine read, the same call
        /// `LeggiAttributiBasePazienteMillepat` uses.
        /// </summary>
        public string LeggiAttributo(String attributo)
        {
            return millepat.LeggiAttributo(attributo);
        }

        public string GetInfoEssenziali(string idPaziente)
        {
            // Wraps the raw id in `IdMwPatient` and uses the `IIdMw` overload.
            Beans.Interface.IIdMw id = new IdMwPatient(idPaziente);
            return GetInfoEssenziali(id);
        }

        public DataTable LeggiDataTable(string dataset, string filtro, string[] arrayAttributi)
        {
            return millepat.LeggiDataTable(dataset, filtro, arrayAttributi);

        }

        /// <summary>
        /// Verifica se l'utente e' abilitato alla funzionalità indicata (es vaccinazioni) 
        /// </summary>
        /// <param name="licenza">
        ///             Contiene la sigla della funzionalità che corrisponde al singolo modulo acquistato
        /// </param>
        public bool ControlloLicenza(string codiceFiscale, string licenza)
        {
            try
            {
                // The licence code is lowercased before the lookup, so the project list must hold
                // lowercase codes to match. Any exception, including a null `licenza`, gives
                // false.
                return GetListaProgetti(codiceFiscale).Contains(licenza.ToLower());
            }
            catch
            {
                return false;
            }
        }

        public Beans.IUser User
        {
            get
            {
                return this.user;
            }
        }

        [Obsolete("spostato sotto Utility.GenericUtils")]
        public string UltimoUtente
        {
            get
            {
                // Reads `ultimo_utente` from the local machine registry. A missing key gives null,
                // and a missing value also comes back as null.
                string ultimoUtente = null;
                RegistryKey localMachine = Registry.LocalMachine;
                RegistryKey key = localMachine.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza");
                if (key == null)
                {
                    return null;
                }
                ultimoUtente = (string)key.GetValue("ultimo_utente");
                key.Close();
                return ultimoUtente;
            }
        }

        public string GetIstatFromDenominazione(string denominazione)
        {
            var istat=string.Empty;
            // Any exception on either path is swallowed, so a failed lookup returns an empty
            // string.
            try
            {
                if (_backEnd != null)
                {
                    istat = MillepatPorting.GetIstatFromDenominazione(denominazione, _backEnd);
                } else
                {
                    istat = millepat.TabelleLeggiAttributoGenericoPlus("tabella_comuni", "istat", "denominazione", denominazione);
                }
            }
            catch
            {
            }
            return istat;
        }

        public string GetIstatFromDenominazioneAndProvincia(string denominazione, string provincia, string codiceistat)
        {
            var istat = string.Empty;
            // A non-empty ISTAT code passed in is returned as is, without any lookup.
            if (!string.IsNullOrEmpty(codiceistat)) {
                istat = codiceistat;
            } else
            {
                istat = GetIstatFromDenominazioneAndProvincia(denominazione, provincia);
            }
            return istat;
        }

        public string GetIstatFromDenominazioneAndProvincia(string denominazione, string provincia)
        {
            var istat = "";
            try
            {
                if (_backEnd != null)
                {
                    // Towns of the province are matched by name, ignoring case. If no town
                    // matches, `Find` returns null, and the resulting exception is swallowed,
                    // giving "".
                    istat = MillepatPorting.GetComuniFromProvincia(provincia,_backEnd).Find(c => { return c.Nome.ToUpper().Equals(denominazione.ToUpper()); }).CodiceIstat;
                }
                else
                {
                    // The name can map to several codes separated by '|'. In that case the codes
                    // are lowercased, and the first one whose province matches, ignoring case, is
                    // returned; no match gives "". A single code is returned unchanged.
                    istat = millepat.TabelleLeggiAttributoGenericoPlus("tabella_comuni", "lista_istat", "denominazione", denominazione);
                    if (istat.Contains("|"))
                    {
                        var lista = Elvetia.Millewin.Contract.Utils.StringToList(istat.ToLower().Split('|'));
                        istat = string.Empty;
                        foreach(var istt in lista)
                        {
                            var prov = millepat.TabelleLeggiAttributoGenericoPlus("tabella_comuni", "provincia", "istat", istt);
                            if (prov.ToUpper().Equals(provincia.ToUpper()))
                            {
                                istat = istt;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return istat;
        }

        public List<Paziente> GetListaPazienti(string cognome, string nome, bool includiRevocati, bool includiDeceduti, int maxRows)
        {
            if (_backEnd != null)
            {
                // The back-end search is scoped by the connected user's id with the "own only"
                // flag off, so `user` must be set. The local search gets no user id.
                var lpazienti = MillepatPorting.GetListaPazienti(cognome, nome, includiRevocati, includiDeceduti, maxRows,user.IdMw.IdStr,false, _backEnd);
                 
                return lpazienti;
            }
            return GetListaPazientiMillepat(cognome, nome, includiRevocati, includiDeceduti, maxRows, null, false);
        }

        public List<Paziente> GetListaPazienti(string cognome, string nome, int maxRows)
        {
            return GetListaPazienti(cognome, nome, false, false, maxRows);
        }

        public List<Paziente> GetListaPazientiPropri(string cognome, string nome, int maxRows, Beans.IdMwUser userIdMw)
        {
            if (_backEnd != null)
            {
                // The back-end path identifies the owner by `IdStr` and the local path by `IdEsa`;
                // both set the "own only" flag to true.
                var lpazienti = MillepatPorting.GetListaPazienti(cognome, nome, false, false, maxRows, userIdMw.IdStr,true, _backEnd);

                return lpazienti;
            }
            return GetListaPazientiMillepat(cognome, nome, false, false, maxRows, userIdMw.IdEsa, true);
        }

        public Paziente GetPaziente(string id)
        {
            Beans.Interface.IIdMw idPat = new IdMwPatient(id);
            return GetPaziente(idPat);
        }

        public Paziente GetPaziente(Beans.Interface.IIdMw id)
        {
            if (_backEnd != null)
            {
                return MillepatPorting.GetPaziente(id, _backEnd);
            }
            return GetPazienteMillepat(id);
        }

        public Beans.PazienteMW GetPazienteExtended(string id)
        {
            Beans.Interface.IIdMw idPat = new IdMwPatient(id);
            return GetPazienteExtended(idPat);
        }

        public Beans.PazienteMW GetPazienteExtended(Beans.Interface.IIdMw id)
        {
            // `GetPaziente` picks the back-end or local reader. A non-empty `ErrorMessage` from it
            // is copied across and stops everything else, so only the message is returned.
            Beans.Paziente pat = GetPaziente(id);
            Beans.PazienteMW pmW = new Beans.PazienteMW();
            pmW.ErrorMessage = pat.ErrorMessage;
            if (String.IsNullOrEmpty(pmW.ErrorMessage))
            {
                pmW.IdMw = new IdMwPatient(id.IdEsa);
                pmW.Cognome = pat.Cognome;
                pmW.Nome = pat.Nome;
                pmW.DataNascita = pat.DataNascita;
                pmW.IDTitolare = pat.IDTitolare;
                pmW.CFTitolare = pat.CFTitolare;
                pmW.CodiceRegionaleTitolare = pat.CodiceRegionaleTitolare;
                pmW.CodiceFiscale = pat.CodiceFiscale;
                pmW.ComuneNascita = pat.ComuneNascita;
                pmW.CodiceComuneNascita = pat.CodiceComuneNascita;
                pmW.ProvinciaNascita = pat.ProvinciaNascita;
                pmW.Residenza = pat.Residenza;
                pmW.Domicilio = pat.Domicilio;
                pmW.Sesso = pat.Sesso;
                pmW.CodiceTesseraSanitaria = pat.CodiceTesseraSanitaria;
                pmW.GruppoSanguigno = pat.GruppoSanguigno;
                pmW.Rh = pat.Rh;
                pmW.MmgDataScelta = pat.MmgDataScelta;
                pmW.MmgDataRevoca = pat.MmgDataRevoca;
                // Appartenenza and Assistenza are copied member by member into the objects `pmW`
                // already holds, so those objects must exist after construction.
                pmW.Appartenenza.Codice = pat.Appartenenza.Codice;
                pmW.Appartenenza.Provincia = pat.Appartenenza.Provincia;
                pmW.Appartenenza.CodiceRegione = pat.Appartenenza.CodiceRegione;
                pmW.Assistenza.Codice = pat.Assistenza.Codice;
                pmW.Assistenza.Provincia = pat.Assistenza.Provincia;
                pmW.Assistenza.CodiceRegione = pat.Assistenza.CodiceRegione;
                pmW.Email = pat.Email;
                pmW.Cellulare = pat.Cellulare;
                pmW.Telefono = pat.Telefono;
                pmW.LivelloPrivacy = pat.LivelloPrivacy;
                pmW.Lingua = pat.Lingua;
                pmW.TipoConvenzione = pat.TipoConvenzione;                
                
                // Each list below is a separate call, and each call checks `_backEnd` again to
                // choose its path.
                pmW.Problemi = GetListaProblemiAperti(id);
                pmW.Allergie = GetListaAllergie(id, false);
                pmW.Esenzioni = GetListaEsenzioni(id);                
                pmW.Vaccini = new List<Vaccino>();
                // Vaccinations come from two calls, the one-argument form and the form with false,
                // added one after the other into a single list.
                pmW.Vaccini.AddRange(GetListaVaccinazioni(id));
                pmW.Vaccini.AddRange(GetListaVaccinazioni(id, false));
                pmW.Terapie = GetTerapiePaziente(id, true, false);
                pmW.Accertamenti = GetAccertamentiPaziente(id, false, true, "2631");
                pmW.RilevazioniBMI = GetListaBMI(id);
                pmW.RilevazioniPeso = GetListaRilevazioniPeso(id);
                pmW.RilevazioniAltezza = GetListaRilevazioniAltezza(id);
                pmW.Pressioni = GetListaRilevamentiPressione(id);
                pmW.RilevazioniGlicemia = GetListaRilevamentiGlicemia(id);
            }
            return pmW;
        }


        /// <param name="idPaziente">idPaziente del paziente</param>
        /// <returns>la lista dei rilevamenti della glicemia</returns>
        public List<Glicemia> GetListaRilevamentiGlicemia(Beans.Interface.IIdMw idPaziente)
        {
            // Like the other readers, this goes to `MillepatPorting` when a back end is set and to
            // the local engine otherwise.
            if (_backEnd != null)
            {
                return MillepatPorting.GetListaRilevamentiGlicemia(idPaziente, _backEnd);
            }
            return GetListaRilevamentiGlicemiaMillepat(idPaziente);
        }

        public List<Glicemia> GetListaRilevamentiGlicemia(string idPaziente)
        {
            // Wraps the raw id in `IdMwPatient` and uses the `IIdMw` overload.
            Beans.Interface.IIdMw idPat = new IdMwPatient(idPaziente);
            return GetListaRilevamentiGlicemia(idPat);
        }

        /// <param name="idPaziente">idPaziente del paziente</param>
        /// <returns>la lista dei rilevamenti dell'altezza</returns>
        public List<Altezza> GetListaRilevazioniAltezza(Beans.Interface.IIdMw idPaziente)
        {
            if (_backEnd != null)
            {
                return MillepatPorting.GetListaRilevazioniAltezza(idPaziente, _backEnd);
            }
            return GetListaRilevazioniAltezzaMillepat(idPaziente);
        }

        public List<Altezza> GetListaRilevazioniAltezza(string idPaziente)
        {
            // Wraps the raw id in `IdMwPatient` and uses the `IIdMw` overload, which picks the
            // path.
            Beans.Interface.IIdMw idPat = new IdMwPatient(idPaziente);
            return GetListaRilevazioniAltezza(idPat);
        }
    }
}
