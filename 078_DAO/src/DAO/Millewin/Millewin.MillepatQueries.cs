/*
 * Private helpers of the Millewin class that read patient data through the shared millepat object
 * and turn the results into lists or single objects. Most queries build a pipe-separated criteria
 * string of key=value filters, pass it to LeggiDataTable with an entity name and field list, and
 * map each returned DataRow. Visits, users and the LIKE lookup on fiscal code use raw SQL through
 * ExecuteSelect instead. Patient searches use millepat as a cursor: Carica loads a result set, the
 * current record is read with LeggiAttributiBasePazienteMillepat and LeggiAttributo, then Skip
 * moves on. Because every method shares that one cursor, calls must not interleave.
 */
using Beans;
using Utils = Beans.Utils;
using Beans.Beans;
using Beans.Interface;
using DAO.MillePat;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using log4net;
using Elvetia.Millewin.Contract;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using Utility;

namespace DAO.Millewin
{
    public partial class Millewin : IMillewin
    {
        #region PRIVATE METHODS

        /// <summary>
        /// Searches patients by surname and name initials and returns them in the "alfabetico"
        /// order of Carica. A positive maxRows caps the result: with maxRows 50 and 120 matches it
        /// throws and asks for a narrower search, while maxRows 0 or less turns the cap off. When
        /// leggiContatti is true, email and mobile phone are also read from each record.
        /// </summary>
        private List<Paziente> GetListaPazientiMillepat(string cognome, string nome, bool includiRevocati, bool includiDeceduti, int maxRows, string titolare, bool leggiContatti)
        {
            // At least one initial is required, but an empty one is still written into the
            // criteria, e.g. cognome "ROS" and nome "" give "iniziali_cognome=ROS|iniziali_nome=".
            if (string.IsNullOrEmpty(cognome) && string.IsNullOrEmpty(nome)) throw new Exception("Specificare almeno un parametro");
            string criterio = "iniziali_cognome=" + cognome + "|iniziali_nome=" + nome;

            // Optional flags are appended as extra pipe segments: titolare narrows the search to
            // one holder, and the two bare flags widen it to revoked and deceased patients.
            if (!string.IsNullOrEmpty(titolare))
            {
                criterio += "|titolare=" + titolare;
            }

            if (includiRevocati) criterio += "|non_filtrare_per_data";
            if (includiDeceduti) criterio += "|anche_deceduti";
            // SelectSingleLight is the same call GetPazienteMillepat uses to select a patient;
            // here it is given a fixed marker value before each new Carica.
            millepat.SelectSingleLight("__RESET__CACHE__");
            // Carica returns the match count and leaves the cursor on the first record, so the
            // loop below reads the current record before each Skip.
            int numeroPazientiTrovati = millepat.Carica(criterio, "alfabetico");
            if (maxRows > 0 && numeroPazientiTrovati > maxRows)
            {
                throw new Exception("La ricerca ha trovato più di " + maxRows + " Pazienti (" + numeroPazientiTrovati + "). Raffinare la ricerca.");
            }
            List<Paziente> lista = new List<Paziente>();
            // The loop runs exactly numeroPazientiTrovati times, counting from 1; reading must
            // happen before Skip, or the attributes would come from the next record.
            for (int i = 1; i <= numeroPazientiTrovati; i++)
            {
                Paziente paziente = LeggiAttributiBasePazienteMillepat();
                // A patient whose base read sets ErrorMessage is left out, so the list can be
                // shorter than the count checked against maxRows.
                if (string.IsNullOrEmpty(paziente.ErrorMessage))
                {
                    if (leggiContatti)
                    {
                        paziente.Email = millepat.LeggiAttributo("e-mail");
                        paziente.Cellulare = millepat.LeggiAttributo("persona\\telefono_cellulare");
                    }
                    lista.Add(paziente);
                }
                // Skip also runs for the rejected records, so the cursor stays in step with the
                // loop counter.
                millepat.Skip();
            }
            return lista;
        }

        /// <summary>
        /// Lists a patient's problems, optionally limited to evidence and/or active problems
        /// through extra criteria flags, and drops some ICD-9 codes.
        /// </summary>
        private List<Problema> GetListaProblemiMillepat(IIdMw idPaziente, bool soloEvidenze, bool soloAttivi)
        {
            string[] fields = { "id_problema_mw", "stato", "codice_icd9_cm", "codice_mw_estensione_icd9", "nome_problema", "data_inizio", "certezza", "modalita", "codice_mw_attivo", "profondita" };
            string criterio = "codice=" + idPaziente.IdEsa;
            if (soloEvidenze) criterio += "|" + "filtro_solo_evidenze";
            if (soloAttivi) criterio += "|" + "filtro_attivi";
            DataTable dt = LeggiDataTable("problema", criterio, fields);
            List<Problema> lista = new List<Problema>();
            foreach (DataRow row in dt.Rows)
            {
                // Rows without an id or an ICD-9 code are dropped. So the code tested below is
                // never null, and problema.Icd9 is always set.
                if (row.IsNull("id_problema_mw") || row.IsNull("codice_icd9_cm")) continue;
                string icd9 = (string)row["codice_icd9_cm"];
                // Codes are excluded by prefix or by exact match: "V45.01" falls under the "V45.0"
                // prefix and is dropped, while "V45.21" is kept because V45.2, V45.3 and V45.4 are
                // compared only as whole strings.
                if (icd9.StartsWith("995.3")
                    || icd9.StartsWith("955.9")
                    || (icd9.StartsWith("V14"))
                    || (icd9.StartsWith("V42"))
                    || (icd9.StartsWith("V43"))
                    || (icd9.StartsWith("V45.0"))
                    || (icd9.StartsWith("V45.8"))
                    || (icd9 == "V45.2")
                    || (icd9 == "V45.3")
                    || (icd9 == "V45.4")) continue;

                Problema problema = new Problema();
                problema.IdPazienteMw = idPaziente;
                // The id goes through GetValueFromRow, whereas the other columns are cast to
                // string directly after a null check.
                problema.Id = GetValueFromRow(row, "id_problema_mw");
                if (!row.IsNull("data_inizio")) problema.DataInizio = Convert.ToDateTime(row["data_inizio"]);
                if (!row.IsNull("nome_problema")) problema.Descrizione = (string)row["nome_problema"];
                if (!row.IsNull("codice_icd9_cm")) problema.Icd9 = icd9;
                if (!row.IsNull("codice_mw_estensione_icd9")) problema.Icd9_sub = (string)row["codice_mw_estensione_icd9"];
                if (!row.IsNull("stato")) problema.Stato = (string)row["stato"];
                // Both columns write Stato; when both are present, codice_mw_attivo is assigned
                // second and its value is the one kept.
                if (!row.IsNull("codice_mw_attivo")) problema.Stato = (string)row["codice_mw_attivo"];
                if (!row.IsNull("certezza")) problema.Certezza = (string)row["certezza"];
                if (!row.IsNull("modalita")) problema.Modalita = (string)row["modalita"];
                // Evidenza becomes true only when profondita is exactly "I"; a null profondita
                // leaves the default value.
                if (!row.IsNull("profondita")) problema.Evidenza = ((string)row["profondita"] == "I");
                lista.Add(problema);
            }
            return lista;
        }

        /// <summary>
        /// Lists hospital admissions as prescriptions of type RIC for every patient ("codice=%") of
        /// one holder, requested between two dates formatted yyyy-MM-dd.
        /// </summary>
        private List<Ricovero> GetListaRicoveriMillepat(DateTime dataDa, DateTime dataA, IdMwUser userIdMw)
        {
            string criterio = "codice=" + "%" + "|" + "titolare=" + userIdMw.IdEsa;
            criterio += "|" + "dalla_data=" + dataDa.ToString("yyyy-MM-dd");
            criterio += "|" + "alla_data=" + dataA.ToString("yyyy-MM-dd");
            criterio += "|" + "filtro_tipo_accertamento=RIC";

            string[] fields ={
                "data_richiesta",
                "stampabile",
                "id_paziente_mw",
                "id_problema_mw",
                "codice_mw_indotto",
                "urgenza_accertamento",
                "id_prescrizione_mw",
                "nome_prescrizione",
            };

            DataTable dt = LeggiDataTable("prescrizione_accertamento", criterio, fields);
            List<Ricovero> lista = new List<Ricovero>();

            foreach (DataRow row in dt.Rows)
            {
                // Rows without a request date are skipped entirely, and so are rows whose
                // stampabile is "N".
                if (!row.IsNull("data_richiesta"))
                {
                    string stampabile = Convert.ToString(row["stampabile"]);
                    if ("N".Equals(stampabile)) continue;

                    Ricovero ricovero = new Ricovero();
                    // Convert.ToString turns a DBNull into an empty string, so the patient and
                    // problem ids below are never null.
                    string id_mw_paziente = Convert.ToString(row["id_paziente_mw"]);
                    ricovero.IdPaziente = new IdMwPatient(id_mw_paziente);
                    string data_presc = Convert.ToString(row["data_richiesta"]);
                    ricovero.DataEffettuazione = Convert.ToDateTime(data_presc);
                    ricovero.NomePrestazione = Convert.ToString(row["nome_prescrizione"]);
                    string id_mw_problema = Convert.ToString(row["id_problema_mw"]);
                    // Only the problem id "01" marks the principal diagnosis; every other value,
                    // including empty, gives Secondaria.
                    if (id_mw_problema.Equals("01"))
                    {
                        ricovero.TipoDiagnosi = TipoDiagnosi.Principale;
                    }
                    else
                    {
                        ricovero.TipoDiagnosi = TipoDiagnosi.Secondaria;
                    }
                    //CategoriaIngressoRicovero
                    ricovero.Tipo = TipoRicovero.Programmato;
                    string indotto = "";
                    if (!row.IsNull("codice_mw_indotto"))
                    {
                        indotto = Convert.ToString(row["codice_mw_indotto"]);
                    }
                    string urgenza = "";
                    if (!row.IsNull("urgenza_accertamento"))
                    {
                        urgenza = Convert.ToString(row["urgenza_accertamento"]);
                    }
                    // With indotto "S", urgency 1, 4 or 8 gives Urgente and any other urgency
                    // gives Offerta. Without "S", urgency "D" gives PostRicovero, and every other
                    // case stays Programmato. For example, indotto null and urgency "4" give
                    // Programmato.
                    if ("S".Equals(indotto))
                    {
                        ricovero.Tipo = TipoRicovero.Offerta;
                        if (urgenza.Equals("1") || urgenza.Equals("4") || urgenza.Equals("8"))
                        {
                            ricovero.Tipo = TipoRicovero.Urgente;
                        }
                    }
                    else
                    {
                        if (urgenza.Equals("1") || urgenza.Equals("4") || urgenza.Equals("8"))
                        {
                            ricovero.Tipo = TipoRicovero.Programmato;
                        }
                        if (urgenza.Equals("D"))
                        {
                            ricovero.Tipo = TipoRicovero.PostRicovero;
                        }
                    }

                    MotivoRicovero motivo = new MotivoRicovero();
                    // For each row, one ICD-9 lookup is made by patient and hex-encoded problem
                    // id, and one GetIpotesi call is made below. Each admission therefore costs
                    // two further queries.
                    string icd9 = GetICD9DaIdProblemaMillepat(ricovero.IdPaziente.IdEsa, Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(id_mw_problema));
                    motivo.CodiceICD9 = icd9;

                    string id_prescrizione = Convert.ToString(row["id_prescrizione_mw"]);

                    motivo.Ipotesi = GetIpotesi(id_mw_paziente, id_prescrizione);

                    ricovero.Motivo = motivo;
                    lista.Add(ricovero);
                }
            }
            return lista;
        }

        /// <summary>
        /// Lists height readings that have a numeric result, newest first as requested by
        /// ordine_data_desc; data_esecuzione must be exactly yyyy-MM-dd, or ParseExact throws.
        /// </summary>
        private List<Altezza> GetListaRilevazioniAltezzaMillepat(IIdMw idPaziente)
        {
            List<Altezza> lista = new List<Altezza>();
            string[] fields ={
                "id_prescrizione_mw",
                "data_esecuzione",
                "risultato_valore_breve"
            };
            string criterio = "codice=" + idPaziente.IdEsa + "|" + "filtro_lista_codici_accertamento_spaziati=height" + "|" + "filtro_con_risultato_numerico" + "|" + "ordinamento=ordine_data_desc";
            DataTable dt = LeggiDataTable("prescrizione_accertamento", criterio, fields);
            foreach (DataRow row in dt.Rows)
            {
                Altezza altezza = new Altezza();
                altezza.Id = (string)row["id_prescrizione_mw"];
                if (!row.IsNull("data_esecuzione")) altezza.DataEsecuzione = DateTime.ParseExact((string)row["data_esecuzione"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                altezza.Valore = (string)row["risultato_valore_breve"];
                lista.Add(altezza);
            }
            return lista;
        }

        /// <summary>
        /// Same query and mapping as the height list, but with the weight code list.
        /// </summary>
        private List<Peso> GetListaRilevazioniPesoMillepat(IIdMw idPaziente)
        {
            List<Peso> lista = new List<Peso>();
            string[] fields ={
                "id_prescrizione_mw",
                "data_esecuzione",
                "risultato_valore_breve"
            };
            string criterio = "codice=" + idPaziente.IdEsa + "|" + "filtro_lista_codici_accertamento_spaziati=weight" + "|" + "filtro_con_risultato_numerico" + "|" + "ordinamento=ordine_data_desc";
            DataTable dt = LeggiDataTable("prescrizione_accertamento", criterio, fields);
            foreach (DataRow row in dt.Rows)
            {
                Peso peso = new Peso();
                peso.Id = (string)row["id_prescrizione_mw"];
                if (!row.IsNull("data_esecuzione")) peso.DataEsecuzione = DateTime.ParseExact((string)row["data_esecuzione"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                peso.Valore = (string)row["risultato_valore_breve"];
                lista.Add(peso);
            }
            return lista;
        }

        private List<Glicemia> GetListaRilevamentiGlicemiaMillepat(IIdMw idPaziente)
        {
            List<Glicemia> lista = new List<Glicemia>();
            string[] fields ={
                "id_prescrizione_mw",
                "data_esecuzione",
                "risultato_valore_breve"
            };
            // Unlike height and weight, this uses filtro_solo_con_risultato rather than a
            // numeric-result filter, and Valore is null-checked before it is read.
            string criterio = "codice=" + idPaziente.IdEsa + "|" + "filtro_lista_codici_accertamento_spaziati= 697" + "|" + "filtro_solo_con_risultato" + "|" + "ordinamento=ordine_data_desc";
            DataTable dt = LeggiDataTable("prescrizione_accertamento", criterio, fields);
            foreach (DataRow row in dt.Rows)
            {
                Glicemia glicemia = new Glicemia();
                glicemia.Id = (string)row["id_prescrizione_mw"];
                if (!row.IsNull("data_esecuzione")) glicemia.DataEsecuzione = DateTime.ParseExact((string)row["data_esecuzione"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                if (!row.IsNull("risultato_valore_breve")) glicemia.Valore = (string)row["risultato_valore_breve"];
                lista.Add(glicemia);
            }
            return lista;
        }

        /// <summary>
        /// Reads blood pressure from the "pressione" entity; no ordering is requested, so rows keep
        /// the order they are returned in.
        /// </summary>
        private List<MisurePressione> GetListaRilevamentiPressioneMillepat(IIdMw idPaziente)
        {
            List<MisurePressione> lista = new List<MisurePressione>();
            string[] fields ={
                "id_pressione_mw",
                "data_esecuzione",
                "pressione_minima",
                "pressione_massima",
                "frequenza_cardiaca",
                "breve_nota_pressione"
            };
            string criterio = "codice=" + idPaziente.IdEsa + "|" + "filtro_solo_con_risultato";
            DataTable dt = LeggiDataTable("pressione", criterio, fields);
            foreach (DataRow row in dt.Rows)
            {
                MisurePressione pressione = new MisurePressione();
                // GetValueFromRow reads every column except the date, which is parsed with
                // ParseExact only when present.
                pressione.Id = GetValueFromRow(row, "id_pressione_mw");
                if (!row.IsNull("data_esecuzione")) pressione.DataEsecuzione = DateTime.ParseExact((string)row["data_esecuzione"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                pressione.Minima = GetValueFromRow(row, "pressione_minima");
                pressione.Massima = GetValueFromRow(row, "pressione_massima");
                pressione.FrequenzaCardiaca = GetValueFromRow(row, "frequenza_cardiaca");
                pressione.Nota = GetValueFromRow(row, "breve_nota_pressione");
                lista.Add(pressione);
            }
            return lista;
        }

        /// <summary>
        /// Lists users that have a non-empty parola. If millepat is not connected, the method opens
        /// its own connection and disconnects at the end; a connection that was already open is
        /// left open.
        /// </summary>
        private List<User> GetListaUtentiMillepat()
        {
            bool chiudi = false;
            if (!millepat.IsConnected)
            {
                chiudi = true;
                millepat.Init("", "", true);
            }
            string query = "SELECT userid, nomeuser, parola, tipo_utente, cognomeuser, nomepass, sono_ospite, ut_cf, ut_usl FROM users WHERE parola is not null AND parola != ''";
            string[] fields =
            {
                "userid",
                "nomeuser",
                "parola",
                "tipoutente",
                "cognomeuser",
                "nomepass",
                "sono_ospite",
                "ut_cf",
                "ut_usl"
            };
            DataTable dt = ExecuteSelect(query, fields);
            List<User> lista = new List<User>();
            foreach (DataRow row in dt.Rows)
            {
                User user = new User();

                // The row values are read with "as string", so a DBNull column yields null rather
                // than a cast exception.
                user.IdMw = IdMwUser.GetIdMw(row["userid"] as string);
                user.Nome = row["nomeuser"] as string;
                user.Password = row["parola"] as string;
                user.Cognome = row["cognomeuser"] as string;
                user.Username = row["nomepass"] as string;
                user.CodiceFiscale = row["ut_cf"] as string;
                user.CodiceAsl = row["ut_usl"] as string;
                string tipoutente = row["tipoutente"] as string;
                user.Tipo = Utils.StringToTipoUtente(tipoutente);

                // SonoOspite is examined only for TipoUtente.Utente; "s" or "S" sets it, and any
                // other value keeps the default.
                if (user.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Utente)
                {
                    string sono_ospite = row["sono_ospite"] as string;
                    if (!string.IsNullOrEmpty(sono_ospite) && "S".Equals(sono_ospite.ToUpper()))
                    {
                        user.SonoOspite = true;
                    }
                }

                lista.Add(user);
            }
            if (chiudi) millepat.Disconnetti();
            return lista;
        }

        /// <summary>
        /// eseguite picks one of two mutually exclusive filters: vaccines already given or vaccines
        /// still to give.
        /// </summary>
        private List<Vaccino> GetListaVaccinazioniMillepat(IIdMw idPaziente, bool eseguite)
        {
            List<Vaccino> lista = new List<Vaccino>();
            string[] fields ={
                "id_vaccino_mw",
                "data_esecuzione",
                "codice_regionale_categoria_rischio_vaccino",
                "data_scadenza",
                "nome_vaccino",
                "nome_categoria_rischio_vaccino",
                "breve_nota_vaccino",
                "codice_atc",
                "lotto"
            };
            string criterio = "codice=" + idPaziente.IdEsa;
            if (eseguite) criterio += "|filtro_vaccini_eseguiti";
            else criterio += "|filtro_vaccini_da_fare";
            DataTable dt = LeggiDataTable("vaccino", criterio, fields);
            foreach (DataRow row in dt.Rows)
            {
                Vaccino vaccino = new Vaccino();
                // The id is cast directly, while the other text columns use GetValueFromRow; both
                // dates are parsed as yyyy-MM-dd only when present.
                vaccino.Id = (string)row["id_vaccino_mw"];
                if (!row.IsNull("data_esecuzione")) vaccino.DataEsecuzione = DateTime.ParseExact((string)row["data_esecuzione"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                vaccino.CodiceVaccino = GetValueFromRow(row, "codice_atc");
                if (!row.IsNull("data_scadenza")) vaccino.DataScadenza = DateTime.ParseExact((string)row["data_scadenza"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                vaccino.Nome = GetValueFromRow(row, "nome_vaccino");
                vaccino.CodiceCatRischio = GetValueFromRow(row, "codice_regionale_categoria_rischio_vaccino");
                vaccino.DescrizioneCatRischio = GetValueFromRow(row, "nome_categoria_rischio_vaccino");
                vaccino.Note = GetValueFromRow(row, "breve_nota_vaccino");
                vaccino.Lotto = GetValueFromRow(row, "lotto");
                lista.Add(vaccino);
            }
            return lista;
        }

        /// <summary>
        /// Lists a doctor's visits with raw SQL: the user id has its single quotes doubled, and
        /// both dates are compared as yyyy-MM-dd strings with &gt;= and &lt;=, so both ends of the
        /// range are included.
        /// </summary>
        private List<Visita> GetListaVisiteMillepat(DateTime dataDa, DateTime dataA, IdMwUser userIdMw)
        {
            string query = "select Visite.codice, VISITE.data_open as Data_Visita, Visite.tipo "
                + "from  CART_VISITE Visite join NOS_002 n on n.codice = visite.codice where n.pa_medi = '" + (userIdMw.IdStr ?? string.Empty).Replace("'", "''") + "' "
                    + "and Visite.data_open >= '" + dataDa.ToString("yyyy-MM-dd") + "' " + "and Visite.data_open <= '" + dataA.ToString("yyyy-MM-dd") + "' " + "order by Visite.data_open";

            // These are the names under which the rows are read below.
            string[] fields ={
                "id_paziente",
                "data_visita",
                "tipo_visita"
            };

            DataTable dt = ExecuteSelect(query, fields);

            List<Visita> lista = new List<Visita>();

            foreach (DataRow row in dt.Rows)
            {
                if (!row.IsNull("data_visita"))
                {
                    string id_mw_tipo = null;
                    if (!row.IsNull("tipo_visita"))
                    {
                        id_mw_tipo = Convert.ToString(row["tipo_visita"]);
                    }

                    // Type "av" is dropped. "ad" gives AnamnesiRicovero, "dd" gives Dimissione,
                    // and "td", "ai", null or empty give VisitaRichiesta. Any other code keeps the
                    // Visita default.
                    if ("av".Equals(id_mw_tipo)) continue;

                    Visita visita = new Visita();
                    visita.DataEffettuazione = Convert.ToDateTime(row["data_visita"]);
                    visita.IdPaziente = new IdMwPatient(Convert.ToString(row["id_paziente"]));
                    if ("ad".Equals(id_mw_tipo)) visita.Tipologia = Tipologia.AnamnesiRicovero;
                    if ("dd".Equals(id_mw_tipo)) visita.Tipologia = Tipologia.Dimissione;
                    if ("td".Equals(id_mw_tipo)) visita.Tipologia = Tipologia.VisitaRichiesta;
                    if ("ai".Equals(id_mw_tipo)) visita.Tipologia = Tipologia.VisitaRichiesta;
                    if (string.IsNullOrEmpty(id_mw_tipo)) visita.Tipologia = Tipologia.VisitaRichiesta;
                    lista.Add(visita);
                }
            }
            return lista;
        }

        /// <summary>
        /// Returns "cognome|nome" from the first patient with that fiscal code, e.g. "ROSSI|MARIO".
        /// The result is empty when nothing is found or the surname is null, and it is just the
        /// surname when nome is null.
        /// </summary>
        private string GetNominativoPazienteByCodiceFiscaleMillepat(string codiceFiscale)
        {
            string[] fields ={
                "cognome", 
                "nome"
            };
            // "codice=%" is added so the fiscal-code filter is applied across all patients.
            string criterio = "filtro_codice_fiscale=" + codiceFiscale;
            criterio += "|codice=%";
            DataTable dt = LeggiDataTable("paziente", criterio, fields);
            string output = string.Empty;
            if (dt.Rows.Count > 0)
            {
                if (!dt.Rows[0].IsNull("cognome"))
                {
                    output = (string)dt.Rows[0]["cognome"];
                }

                if (!string.IsNullOrEmpty(output) && !dt.Rows[0].IsNull("nome"))
                {
                    output = output + "|" + (string)dt.Rows[0]["nome"];
                }
            }

            return output;
        }

        /// <summary>
        /// Same output as the exact lookup, but it matches with SQL LIKE, so the caller can pass %
        /// or _ wildcards; single quotes are doubled before the value goes into the query.
        /// </summary>
        private string GetNominativoPazienteLikeCodiceFiscaleMillepat(string codiceFiscale)
        {
            string query = "select cognome, nome from pazienti "
            + " where codice_fiscale like '" + (codiceFiscale ?? string.Empty).Replace("'", "''") + "' ";

            string[] fields ={
                "cognome", 
                "nome"
            };

            DataTable dt = ExecuteSelect(query, fields);
            string output = string.Empty;
            if (dt.Rows.Count > 0)
            {
                if (!dt.Rows[0].IsNull("cognome"))
                {
                    output = (string)dt.Rows[0]["cognome"];
                }

                if (!string.IsNullOrEmpty(output) && !dt.Rows[0].IsNull("nome"))
                {
                    output = output + "|" + (string)dt.Rows[0]["nome"];
                }
            }

            return output;
        }


        /// <summary>
        /// Wraps the filter in % on both sides, so "diab" matches any ICD-9 name that contains it.
        /// Rows without an icd9 code are skipped.
        /// </summary>
        private List<Nosologico> GetNosologiciMillepat(string filtro)
        {
            string filtro_icd9_like_nome = "%" + filtro + "%";
            DataTable table = millepat.TabelleGetResultsetPerRicerca("tabella_icd9", "elenco_attributi_problemi_da_likenome", filtro_icd9_like_nome);
            List<Nosologico> lista = new List<Nosologico>();
            foreach (DataRow row in table.Rows)
            {
                if (!row.IsNull("icd9"))
                {
                    Nosologico nosologico = new Nosologico();
                    nosologico.Codice = (string)row["icd9"];
                    nosologico.Descrizione = (string)row["denominazione"];
                    lista.Add(nosologico);
                }
            }
            return lista;
        }

        /// <summary>
        /// Selects one patient by IdEsa, then reads all attributes from that current record;
        /// SelectSingleLight must come first, or the reads hit whatever record the cursor was on.
        /// </summary>
        private Paziente GetPazienteMillepat(IIdMw id)
        {
            millepat.SelectSingleLight(id.IdEsa);
            Paziente p = LeggiAttributiBasePazienteMillepat();

            p.IDTitolare = IdMwUser.GetIdMw(millepat.LeggiAttributo("id_titolare"));
            p.ComuneNascita = millepat.LeggiAttributo("comune_di_nascita");
            p.CodiceFiscale = millepat.LeggiAttributo("codice_fiscale").Trim();
            p.ProvinciaNascita = millepat.LeggiAttributo("provincia_di_nascita");
            p.CodiceComuneNascita = millepat.LeggiAttributo("persona\\nascita\\codice_comune_istat");
            p.CodiceCatastaleComuneNascita = DecodificaCatastaleDaIstat(millepat.LeggiAttributo("persona\\nascita\\codice_comune_istat"));
            string residenza_via = millepat.LeggiAttributo("residenza_indirizzo");
            string residenza_numero_civico = millepat.LeggiAttributo("persona\\residenza\\indirizzo\\numero_civico");
            // When a separate house number exists it is used as given; otherwise the number is
            // split off the end of the street text.
            if (!string.IsNullOrEmpty(residenza_numero_civico))
            {
                p.Residenza.Via = residenza_via;
                p.Residenza.Numero = residenza_numero_civico;
            }
            else
            {
                // The street text is split on spaces and commas, and tokens are taken from the end
                // while the growing suffix passes IsCivicNumber. With "Via Roma 12 B", if "12 B"
                // passes but "Roma 12 B" fails, the number is "12 B" and indx stops at "Roma".
                string[] parts = residenza_via.Split(new char[] { ' ', ',' });
                int indx = parts.Length - 1;
                residenza_numero_civico = string.Empty;
                do
                {
                    if (!GenericUtils.IsCivicNumber(parts[indx] + " " + residenza_numero_civico)) break;
                    residenza_numero_civico = (parts[indx] + " " + residenza_numero_civico).Trim();
                    indx -= 1;
                } while (indx >= 0);

                if (!string.IsNullOrEmpty(residenza_numero_civico))
                {
                    // The remaining tokens are joined with single spaces, so commas are lost.
                    // Appending to a null Via works because C# concatenates null as empty, and
                    // Trim removes the leading space and any empty tokens at the ends.
                    for (int i = 0; i <= indx; i++)
                    {
                        p.Residenza.Via = (p.Residenza.Via + " " + parts[i]).Trim();
                    }
                    p.Residenza.Numero = residenza_numero_civico;
                }
                else
                {
                    // If no trailing token looks like a house number, the whole text stays as the
                    // street and the number is empty.
                    p.Residenza.Via = residenza_via;
                    p.Residenza.Numero = string.Empty;
                }
            }
            p.Residenza.Comune.Nome = millepat.LeggiAttributo("residenza_comune");
            p.Residenza.Comune.CodiceCatastale = DecodificaCatastaleDaIstat(millepat.LeggiAttributo("residenza_codice_comune"));
            p.Residenza.Comune.CodiceIstat = millepat.LeggiAttributo("residenza_codice_comune");
            p.Residenza.Cap = millepat.LeggiAttributo("residenza_cap");
            p.Residenza.Provincia = millepat.LeggiAttributo("residenza_provincia");
            string domicilio_via = millepat.LeggiAttributo("domicilio_indirizzo");
            string domicilio_numero_civico = millepat.LeggiAttributo("persona\\domicilio\\indirizzo\\numero_civico");
            if (!string.IsNullOrEmpty(domicilio_numero_civico))
            {
                p.Domicilio.Via = domicilio_via;
                p.Domicilio.Numero = domicilio_numero_civico;
            }
            else
            {
                // The domicile runs the same split-and-scan as the residence, this time on the
                // domicile address.
                string[] parts = domicilio_via.Split(new char[] { ' ', ',' });
                int indx = parts.Length - 1;
                domicilio_numero_civico = string.Empty;
                do
                {
                    if (!GenericUtils.IsCivicNumber(parts[indx] + " " + domicilio_numero_civico)) break;
                    domicilio_numero_civico = (parts[indx] + " " + domicilio_numero_civico).TrimStart();
                    indx -= 1;
                } while (indx >= 0);

                if (!string.IsNullOrEmpty(domicilio_numero_civico))
                {
                    for (int i = 0; i <= indx; i++)
                    {
                        p.Domicilio.Via = (p.Domicilio.Via + " " + parts[i]).Trim();
                    }
                    p.Domicilio.Numero = domicilio_numero_civico;
                }
                else
                {
                    p.Domicilio.Via = domicilio_via;
                    p.Domicilio.Numero = string.Empty;
                }
            }
            p.Domicilio.Comune.Nome = millepat.LeggiAttributo("domicilio_comune");
            string domicilio_codice_catastale = millepat.LeggiAttributo("domicilio_codice_comune");
            // The domicile municipality codes are set only when a code is present, whereas the
            // residence codes above are always assigned.
            if (!string.IsNullOrEmpty(domicilio_codice_catastale))
            {
                p.Domicilio.Comune.CodiceCatastale = DecodificaCatastaleDaIstat(domicilio_codice_catastale);
                p.Domicilio.Comune.CodiceIstat = domicilio_codice_catastale;
            }
            p.Domicilio.Cap = millepat.LeggiAttributo("domicilio_cap");
            p.Domicilio.Provincia = millepat.LeggiAttributo("domicilio_provincia");
            string sesso = millepat.LeggiAttributo("sesso");
            // Anything other than "M", including empty, becomes Femmina.
            p.Sesso = ("M".Equals(sesso) ? Sesso.Maschio : Sesso.Femmina);
            p.CodiceTesseraSanitaria = millepat.LeggiAttributo("persona\\team\\numero_tessera");
            string codiceAsl = string.Empty;
            string siglaAsl = string.Empty;
            string codiceAppASl = string.Empty;
            string siglaAppASl = string.Empty;

            codiceAsl = millepat.LeggiAttributo("asl_di_appartenenza\\asl\\codice_asl");
            // The membership code falls back to the assistance ASL code when empty, but its
            // province abbreviation has no such fallback.
            if (string.IsNullOrEmpty(codiceAsl))
                codiceAsl = millepat.LeggiAttributo("asl_di_assistenza\\asl\\codice_asl");
            // The code is left-padded to three characters by keeping the last three: "12" gives
            // "012", empty gives "000", and "1234" gives "234".
            codiceAsl = "000" + codiceAsl;
            codiceAsl = codiceAsl.Substring(codiceAsl.Length - 3);
            siglaAsl = millepat.LeggiAttributo("asl_di_appartenenza\\asl\\sigla_provincia");

            // The assistance code is padded the same way.
            codiceAppASl = millepat.LeggiAttributo("asl_di_assistenza\\asl\\codice_asl");
            codiceAppASl = "000" + codiceAppASl;
            codiceAppASl = codiceAppASl.Substring(codiceAppASl.Length - 3);
            siglaAppASl = millepat.LeggiAttributo("asl_di_assistenza\\asl\\sigla_provincia");

            p.Appartenenza.Codice = codiceAsl;
            p.Appartenenza.Provincia = siglaAsl;
            p.Assistenza.Codice = codiceAppASl;
            p.Assistenza.Provincia = siglaAppASl;
            p.Email = millepat.LeggiAttributo("e-mail");
            p.Cellulare = millepat.LeggiAttributo("persona\\telefono_cellulare");
            p.Telefono = millepat.LeggiAttributo("persona\\telefono\\numero_telefono");
            // Privacy values "1", "2" and "3" map to the three types after trimming; any other
            // value leaves PrivacyNonFirmata.
            string privacy = millepat.LeggiAttributo("privacy_autorizzazione").Trim();
            p.LivelloPrivacy = LivelloPrivacy.PrivacyNonFirmata;
            if ("1".Equals(privacy)) p.LivelloPrivacy = LivelloPrivacy.PrivacyTipo1;
            if ("2".Equals(privacy)) p.LivelloPrivacy = LivelloPrivacy.PrivacyTipo2;
            if ("3".Equals(privacy)) p.LivelloPrivacy = LivelloPrivacy.PrivacyTipo3;
            string mw_lingua = millepat.LeggiAttributo("codice_lingua");
            // An empty language code means Italiano, and "DE" and "IT" are mapped; any other code
            // leaves the Lingua default.
            if (string.IsNullOrEmpty(mw_lingua)) p.Lingua = Lingua.Italiano;
            else
            {
                if ("DE".Equals(mw_lingua)) p.Lingua = Lingua.Tedesco;
                if ("IT".Equals(mw_lingua)) p.Lingua = Lingua.Italiano;
            }

            string tipoConvenzione = millepat.LeggiAttributo("convenzione_ssn");
            p.TipoConvenzione = Utils.ConvertConvenzione(tipoConvenzione);

            return p;
        }

        /// <summary>
        /// Public, and not limited to the private helpers: it loads the patients in one registry
        /// for one user. Unlike GetListaPazientiMillepat, it has no row cap, no marker call before
        /// Carica and no ErrorMessage filter, so every loaded record is returned.
        /// </summary>
        public List<Paziente> GetPazientiPerRegistro(IdMwUser idMw, string registro)
        {
            List<Paziente> lista = new List<Paziente>();

            // The criteria end with a trailing pipe, e.g. "presenti_nel_registro=X|userid=Y|".
            string criterio = "presenti_nel_registro=" + registro + "|";
            criterio += "userid=" + idMw.IdEsa + "|";

            int numeroPazientiTrovati = millepat.Carica(criterio, "alfabetico");
            for (int i = 1; i <= numeroPazientiTrovati; i++)
            {
                Paziente paziente = LeggiAttributiBasePazienteMillepat();
                lista.Add(paziente);
                millepat.Skip();
            }

            return lista;
        }
        #endregion
    }
}
