/*
 * Reads and writes prescription comments, patient records, exemptions, clinical lists and raw SQL
 * results through the shared `millepat` object, which keeps a currently loaded patient between
 * calls. Dataset work follows one order: NewObject creates a handle, Carica loads rows into it,
 * LeggiAttributo and ScriviAttributo read or change fields, Aggiorna persists them and
 * DestroyObject releases the handle. Many lookups first check `_backEnd`; when it is set they
 * return MillepatPorting's result, otherwise they use the matching *Millepat method. Overloads
 * that take a string id wrap it in IdMwPatient and forward to the IIdMw overload. SQL text comes
 * back as newline-separated rows of tab-separated fields, which the select helpers turn into lists
 * and DataTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Elvetia.Millewin.Contract;
using Newtonsoft.Json;
using Visita = Beans.Visita;

namespace DAO.Millewin
{
    public partial class Millewin : IMillewin
    {
        public string GeneraPublImpegnativaString(Beans.Interface.IIdMw idPaziente, string idImpegnativa) {
            
            // Passes only the IdEsa part of the patient id; no patient is loaded here first.
            return millepat.GeneraPublImpegnativaString(idPaziente.IdEsa,idImpegnativa);
        }
        public string GeneraXmlImpegnativaString(string idPaziente, string idImpegnativa)
        {
            // Wraps the raw id in IdMwPatient so both overloads share one code path.
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GeneraXmlImpegnativaString(_idPaz, idImpegnativa);
        }
        public string GeneraXmlImpegnativaString(Beans.Interface.IIdMw idPaziente, string idImpegnativa)
					{
            // Loads the patient into the shared millepat state before the XML is generated.
            // Options are joined with '|', so for IdEsa "A1" the string is
            // "non_filtrare_per_data|anche_deceduti|id=A1".
            millepat.Carica("non_filtrare_per_data|" + "anche_deceduti|" + "id=" + idPaziente.IdEsa, "");
						return millepat.GeneraXmlString("Publ_Impegnativa", "rowid=" + idImpegnativa);
					}


        public string GeneraXmlAnagraficaString(string idPaziente)
        {
						Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
						return GeneraXmlAnagraficaString(_idPaz);
        }
				public string GeneraXmlAnagraficaString(Beans.Interface.IIdMw idPaziente)
				{
									
						// Reselects only when the patient already loaded in millepat has a
						// different id, so repeated calls for the same patient skip the reload.
						if (millepat.LeggiAttributo("id") != idPaziente.IdEsa)
						{
							millepat.SelectSingleLight(idPaziente.IdEsa);
						}
            // The patient's IdEsa doubles as the rowid filter for the patient XML.
            return millepat.GeneraXmlString("Publ_Paziente", "rowid=" + idPaziente.IdEsa);
        }


        public void SalvaCommentoImpegnativa(string idPaziente, string IdImpegnativa, string commento)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            SalvaCommentoImpegnativa(_idPaz, IdImpegnativa, commento);
        }
        public void SalvaCommentoImpegnativa(Beans.Interface.IIdMw idPaziente, string IdImpegnativa, string commento)
        {
            // Opens a separate dataset handle; it must reach DestroyObject at the end of the
            // method, after Aggiorna has saved the change.
            string hdImpegnativa = millepat.NewObject("i_hl_dataset", "impegnativa");
						// The dataset is filtered by patient code and by key2, the prescription
						// id. For patient "A1" and prescription "77" the query is
						// "codice=A1|key2=77".
						string query = "codice=" + idPaziente.IdEsa + "|key2=" + IdImpegnativa;
						millepat.Carica(hdImpegnativa, query, "");
            string commentoPath = "commento";
            //cio che arriva da finestra commento
            string commentoOldAndNew = "";
            //cio che c'è gia nel db
            string commentoOldNoEman = millepat.LeggiAttributo(hdImpegnativa, commentoPath).Trim();
            
            // New text is appended to the old one with no separator. Old "  abc " and new "def"
            // give "abcdef"; with no old comment the result is just "def".
            if (!string.IsNullOrEmpty(commentoOldNoEman))
            {
                commentoOldAndNew += commentoOldNoEman;
            }
            commentoOldAndNew += commento;
            millepat.ScriviAttributo(hdImpegnativa, commentoPath, commentoOldAndNew);
            // Aggiorna must run before DestroyObject, or the written comment is lost along with
            // the handle.
            millepat.Aggiorna(hdImpegnativa);
            millepat.DestroyObject(hdImpegnativa);
        }


        public void DisattivaPPIP(string idPaziente, string IdIprestazione, string commento)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            DisattivaPPIP(_idPaz, IdIprestazione, commento);
        }
        public void DisattivaPPIP(Beans.Interface.IIdMw idPaziente, string IdIprestazione, string commento)
        {
            // With a backend configured, MillepatPorting does the whole job and the millepat
            // dataset path is not touched.
            if (_backEnd != null)
            {
                MillepatPorting.DisattivaPPIP(idPaziente, IdIprestazione, commento, _backEnd);
                return;
            }
            // Loads the incentive service row by patient code and service id (key2), using the
            // same query shape as the prescription datasets.
            string hdPrestIncentivante = millepat.NewObject("i_hl_dataset", "prestazione_incentivante");
            string query = "codice=" + idPaziente.IdEsa + "|key2=" + IdIprestazione;
            millepat.Carica(hdPrestIncentivante, query, "");
            string commentoPip = "";
            commentoPip += commento;
            // Unlike the prescription comment, the text replaces pip_addenda_asl outright:
            // commentoPip starts empty, so the stored value equals commento.
            millepat.ScriviAttributo(hdPrestIncentivante, "pip_addenda_asl", commentoPip);
            millepat.Aggiorna(hdPrestIncentivante);
            millepat.DestroyObject(hdPrestIncentivante);
        }

        /// <summary>
        /// Works on a handle the caller has already created and loaded. It only writes the appended
        /// comment, so the caller is still responsible for Aggiorna and DestroyObject.
        /// </summary>
        private void SalvaCommentoImpegnativa(Beans.Interface.IIdMw idPaziente, string IdImpegnativa, string commento, string handle)
        {
            string commentoPath = "commento";
            // Same trim-then-append rule as the public overload: old "x " plus new "y" becomes
            // "xy".
            string commentoOldNoEman = millepat.LeggiAttributo(handle, commentoPath).Trim();
            string commentoOldAndNew = "";
            if (!string.IsNullOrEmpty(commentoOldNoEman))
            {
                commentoOldAndNew += commentoOldNoEman;
            }
            commentoOldAndNew += commento;
            millepat.ScriviAttributo(handle, commentoPath, commentoOldAndNew);
        }
        public void SalvaCommentoImpegnativaById(string idPaziente, string IdImpegnativa, string commento)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            SalvaCommentoImpegnativaById(_idPaz, IdImpegnativa, commento);
        }
        /// <summary>
        /// Same steps as SalvaCommentoImpegnativa. The only difference is the filter key,
        /// filtro_id_impegnativa instead of key2.
        /// </summary>
        public void SalvaCommentoImpegnativaById(Beans.Interface.IIdMw idPaziente, string IdImpegnativa, string commento)
        {
            string hdImpegnativa = millepat.NewObject("i_hl_dataset", "impegnativa");
            // For patient "A1" and prescription "77" the query is
            // "codice=A1|filtro_id_impegnativa=77".
            string query = "codice=" + idPaziente.IdEsa + "|filtro_id_impegnativa=" + IdImpegnativa;
            millepat.Carica(hdImpegnativa, query, "");
            string commentoPath = "commento";
            //cio che arriva da finestra commento
            string commentoOldAndNew = "";
            //cio che c'è gia nel db
            string commentoOldNoEman = millepat.LeggiAttributo(hdImpegnativa, commentoPath).Trim();

            // Append rule: a non-empty trimmed old comment comes first, then the new text, with
            // nothing between them.
            if (!string.IsNullOrEmpty(commentoOldNoEman))
            {
                commentoOldAndNew += commentoOldNoEman;
            }
            commentoOldAndNew += commento;
            millepat.ScriviAttributo(hdImpegnativa, commentoPath, commentoOldAndNew);
            millepat.Aggiorna(hdImpegnativa);
            millepat.DestroyObject(hdImpegnativa);
        }


        public string GetIdPrivatoMedTrackPaziente(string idFonte, string idPaziente)
        {
            // An empty id leaves whatever patient millepat already holds, so the value read below
            // belongs to that patient.
            if (! string.IsNullOrEmpty(idPaziente))
            {
                millepat.SelectSingleLight(idPaziente);
            }
            // The source has to be set before the read, because the identifier path is resolved
            // against it.
            millepat.ImpostaIdentificativoPrivatoFonte(idFonte);
            return millepat.LeggiAttributo("identificativo_privato\\identificativo");
        }

        #region RICERCHE MILLEWIN
        public string GetIdPazienteByCodiceFiscale(string codiceFiscale)
        {
            Beans.IdMwUser titolare = null;
            // Only a MedicoDiBase user passes its own id as titolare. Every other user type passes
            // null to the lookup.
            if (User.Tipo.Equals(Eu.Teltaza.MilleCommons.Beans.TipoUtente.MedicoDiBase)) {
                titolare = User.IdMw;
            }
            return GetIdPazienteByCodiceFiscaleAndTitolareMillepat(codiceFiscale, titolare);
        }

        public string GetNominativoPazienteByCodiceFiscale(string codiceFiscale)
        {
            // Backend path gets the current user's id as well as the fiscal code; the millepat
            // path gets only the code.
            if (_backEnd != null)
            {
                return MillepatPorting.GetNominativoPazienteByCodiceFiscale(User.IdMw, codiceFiscale, _backEnd);
            }
            return GetNominativoPazienteByCodiceFiscaleMillepat(codiceFiscale);
        }

        public string GetNominativoPazienteLikeCodiceFiscale(string codiceFiscale)
        {
            // There is no backend branch here; the millepat query always runs.
            return GetNominativoPazienteLikeCodiceFiscaleMillepat(codiceFiscale);
        }

        public string RefreshOpzioni()
        {
            string result = string.Empty;

            // Host id and last selected patient are both needed. With no selected patient the
            // method returns an empty string and fires no action.
            string hostId = GetIdMacchinaDaCambiatoPaziente();
            Beans.Paziente paz = GetUltimoPazienteSelezionatoLight();
            if (paz != null)
            {
                String idpaziente = paz.IdMw.IdEsa;
                // The patient is loaded into millepat before the instant action runs on the host.
                this.millepat.Carica("id=" + idpaziente, "");
                result = this.millepat.AzioneIstantanea(hostId, "norvatec", "refresh_opzioni", "", "");
            }
            return result;
        }

        public string RefreshTabAccertamentiMW()
        {
            string result = string.Empty;

            // Same flow as RefreshOpzioni; only the action name sent to the host differs.
            string hostId = GetIdMacchinaDaCambiatoPaziente();
            Beans.Paziente paz = GetUltimoPazienteSelezionatoLight();
            if (paz != null)
            {
                String idpaziente = paz.IdMw.IdEsa;
                this.millepat.Carica("id=" + idpaziente, "");
                result = this.millepat.AzioneIstantanea(hostId, "norvatec", "refresh_accertamenti", "", "");
            }
            return result;
        }

        public string RiprescriviTerapia(String descrizione, String minsan, String idprescrizione, String idPaziente, Int32 qta, String rowid)
        {
            // Selects the patient on millepat first so the action runs in that patient's context.
            millepat.SelectSingleLight(idPaziente);

            string result = string.Empty;

            string hostId = GetIdMacchinaDaCambiatoPaziente();

            // Builds a pipe-separated key=value list. Description "X", minsan "123", prescription
            // "P1", patient "A1", qty 2 and rowid "R9" give
            // "DESCR=X|MINSAN=123|ID=P1|CODICE=A1|QTA=2|ROWID=R9".
            string param = "DESCR=" + descrizione +
                "|MINSAN=" + minsan +
                "|ID=" + idprescrizione +
                "|CODICE=" + idPaziente +
                "|QTA=" + qta +
                "|ROWID=" + rowid
                ;
            return this.millepat.AzioneIstantanea(hostId, "norvatec", "aggiungi_terapia", param, "");
        }
        #endregion

        #region Nuova anagrafica
        public string GetIdPazienteByCodiceFiscaleAndTitolare(String codiceFiscale, Beans.IdMwUser idTitolare)
        {
            // Backend and millepat paths take the same arguments in a different order: titolare
            // first for the backend, fiscal code first for millepat.
            if (_backEnd != null)
            {
                return MillepatPorting.GetIdPazienteByCodiceFiscale(idTitolare, codiceFiscale, _backEnd);
            }
            return GetIdPazienteByCodiceFiscaleAndTitolareMillepat(codiceFiscale, idTitolare);
        }
        #endregion

        public String GetCommentoImpegnativaById(string idPaziente, string idRicetta)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GetCommentoImpegnativaById(_idPaz, idRicetta);
        }
        public String GetCommentoImpegnativaById(Beans.Interface.IIdMw idPaziente, string idRicetta)
        {
            // Looks the prescription up by filtro_id_impegnativa, the same filter the ById save
            // uses, so this reads what that method writes.
            string query = "codice=" + idPaziente.IdEsa + "|filtro_id_impegnativa=" + idRicetta;
            string hd = millepat.NewObject("i_hl_dataset", "impegnativa");
            millepat.Carica(hd, query, "");
            // The comment is returned as stored, without the Trim applied on the save path.
            string commento = millepat.LeggiAttributo(hd, "commento");
            millepat.DestroyObject(hd);
            return commento;
        }

        public bool EsisteImpegnativa(String idPaziente, string idRicetta)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return EsisteImpegnativa(_idPaz, idRicetta);
        }
        public bool EsisteImpegnativa(Beans.Interface.IIdMw idPaziente, string idRicetta)
        {
            string query = "codice=" + idPaziente.IdEsa + "|key2=" + idRicetta;
            string hd = millepat.NewObject("i_hl_dataset", "impegnativa");
            // The value Carica returns is read as a row count. The prescription exists when at
            // least one row matched patient code and key2.
            int esiste = Convert.ToInt32(millepat.Carica(hd, query, ""));
            millepat.DestroyObject(hd);
            return esiste > 0;
        }
        #region ricerca ricoveri su tutti gli utenti
        public List<Beans.Ricovero> GetListaRicoveri(DateTime dataDa, DateTime dataA)
        {
            // Defaults the user filter to the current user's id.
            return GetListaRicoveri(dataDa, dataA, user.IdMw);            
        }
        public List<Beans.Ricovero> GetListaRicoveri(DateTime dataDa, DateTime dataA, Beans.IdMwUser userIdMw)
        {            
            return GetListaRicoveriMillepat(dataDa, dataA, userIdMw);
        }
        #endregion
        #region ricerca impegnativa da user
        public Beans.Impegnativa GetImpegnativaFromIdImp(String idPrescrizione)
        {
            // Only prescriptions whose time_last lies within the last three months are searched.
            // The cutoff is formatted as yyyy-MM-dd, and the id has its quotes doubled by
            // EscapeSqlLiteral.
            String query = "select codice, data_open from cart_impegnative " +
                " where id_imp = '" + EscapeSqlLiteral(idPrescrizione) + "' " +
                " and time_last > '" + DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd") + "'";

            // Column names map to the selected fields by position: codice fills id_paziente_mw and
            // data_open fills data_prescrizione.
            String[] campi = { "id_paziente_mw", "data_prescrizione" };

						
            DataTable dt = ExecuteSelect(query, campi);

            Beans.Impegnativa impegnativa = new Beans.Impegnativa(true);

            // Only the first matching row is used; with no rows the method returns null, not an
            // empty Impegnativa.
            if (!dt.Rows.Count.Equals(0))
            {
							string id_paziente_mw = Convert.ToString(dt.Rows[0]["id_paziente_mw"]);
              // If IdMwPatient rejects the id by throwing, the same string is kept as an
              // IdMwGeneric, so an id that fails as a patient id still comes back.
              try
							{
								impegnativa.IdPazienteMw = new Beans.IdMwPatient(id_paziente_mw);
							}
							catch
							{
								impegnativa.IdPazienteMw = new Beans.IdMwGeneric(id_paziente_mw);
							}
                impegnativa.Data = Convert.ToDateTime(dt.Rows[0]["data_prescrizione"]);
                return impegnativa;
            }
            return null;
        }
        #endregion

        #region ricerca ipotesi tabella pazienti

        public string GetIdImpegnativaFromCommento(String commento)
        {
            // The comment is searched between "#@" markers, so "X" becomes LIKE '%#@X#@%'. Only
            // rows touched in the last three months qualify.
            String query = "select id_imp from cart_impegnative " +
              " where commento LIKE '%#@" + EscapeSqlLiteral(commento) + "#@%'" +
              " and time_last > '" + DateTime.Now.AddMonths(-3).ToString("yyyy-MM-dd") + "'";

            String[] campi = { "id_impegnativa_mw" };

            DataTable dt = ExecuteSelect(query, campi);

            Beans.Impegnativa impegnativa = new Beans.Impegnativa(true);

            if (!dt.Rows.Count.Equals(0))
            {
                // Returns the id from the first row only; an empty string means no match.
                return Convert.ToString(dt.Rows[0]["id_impegnativa_mw"]);
              
            }
            return String.Empty;
        }
        #endregion
        #region ricerca id titolare dell'id paziente (codici distinti gestiti dal titolare)
        public string GetIdTitolareFromIdPaziente(string idPaziente)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GetIdTitolareFromIdPaziente(_idPaz);
        }
        public string GetIdTitolareFromIdPaziente(Beans.Interface.IIdMw idPaziente)
        {
            if (_backEnd != null)
            {
                return MillepatPorting.GetIdTitolareFromIdPaziente(idPaziente, _backEnd);
            }
            return GetIdTitolareFromIdPazienteMillepat(idPaziente);
        }
        #endregion

        #region ricerca ricetta da servizio (ipotesi)
        private string GetIpotesi(string idPaziente, string idPrescrizione)
        {
            // Returns "" without querying when either id is null or empty.
            if (String.IsNullOrEmpty(idPaziente) || String.IsNullOrEmpty(idPrescrizione))
            {
                return "";
            }
            // Joins prescriptions to their rows on patient code and prescription rowid, filtering
            // by patient and tariff rowid, and returns the distinct reasons.
            String query = "select distinct(motivo) from cart_impegnative i join cart_righe_impegnative r on r.codice = i.codice and r.rowid_imp= i.rowid where r.codice = '" + EscapeSqlLiteral(idPaziente) + "' and r.rowid_tar = '" + EscapeSqlLiteral(idPrescrizione) + "'";
            List<String> ipotesi = ExecuteSelect(query);
            if (ipotesi.Count > 0)
            {
                // Only the first reason is kept, with double quotes and carriage returns removed,
                // so "\"abc\"\r" becomes "abc".
                return ipotesi[0].Replace("\"", "").Replace("\r", "");
            }
            return "";
        }
        #endregion

        #region execute select and command
        /// <summary>
        /// Metodo per eseguire una SELECT
        /// </summary>
        /// <param name="query">Query da eseguire</param>
        /// <returns>Lista di stringhe risultante dalla SELECT</returns>
        public List<string> ExecuteSelect(string query)
        {
            // The dump comes back as one string: rows are separated by '\n', fields by tabs, and
            // lines can keep a trailing '\r', which the callers strip.
            string result = millepat.SqlDumpString("TODO", query);

            if (String.IsNullOrEmpty(result))
            {
                return new List<string>();
            }

            List<string> ret = Utils.StringToList(result.Split(new char[] { '\n' }));
            // Dropping empty items means a trailing newline or blank line never turns into an
            // empty row.
            ret.RemoveAll(delegate (String item) { return String.IsNullOrEmpty(item); });
            return ret;
        }

        public List<string> ExecuteSelectLarge(string query) {
            // Large dumps can hold field values with embedded newlines, so lines are stitched back
            // together below before they are returned.
            string result = millepat.sql_dump_large_string(string.Empty, query);

            if (String.IsNullOrEmpty(result)) {
                return new List<string>();
            }
            List<string> ret = Utils.StringToList(result.Split(new char[] { '\n' }));
            // A line counts as a complete row only once it ends with "\t\r" or "\"\r". Otherwise
            // the next lines are appended with '\n' and blanked. For ["\"a\tb", "c\"\r"] the first
            // line becomes "\"a\tb\nc\"\r" and the second becomes empty.
            for (int i = 0; i < ret.Count - 1; i++) {
                if (!string.IsNullOrEmpty(ret[i])) {
                    int k = i + 1;
                    while (!ret[i].EndsWith("\t\r") && !ret[i].EndsWith("\"\r")) {
                        ret[i] = ret[i] + "\n" + ret[k];
                        ret[k] = string.Empty;
                        k++;
                        // Stops merging at the end of the list, so an unterminated last row is
                        // kept as it is.
                        if (k >= ret.Count) {
                            break;
                        }
                    }
                }
            }
            // Removes the lines that were blanked by merging, along with any empty ones.
            ret.RemoveAll(delegate (String item) { return String.IsNullOrEmpty(item); });
            return ret;
        }

        public bool ExecuteCommand(string query)
        {
            // True only when SqlExec returns exactly "1"; an empty, null or any other reply gives
            // false.
            string result = millepat.SqlExec("TODO", query);
            if (String.IsNullOrEmpty(result))
            {
                return false;
            }
            return result == "1";
        }
        #endregion
        
        #region generico

        private DataTable ExecuteSelect(string query, String[] campi)
        {

            // Runs the raw select and shapes its rows into a DataTable with the given column
            // names.
            List<string> resArray = ExecuteSelect(query);

            return GetDataTableFromListofString(resArray, campi);

        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal: "l'uomo"
        /// becomes "l''uomo". Null is returned as null.
        /// </summary>
        private static string EscapeSqlLiteral(string valore)
        {
            if (valore == null)
            {
                return null;
            }
            return valore.Replace("'", "''");
        }

        public DataTable GetDataTableFromListofString(List<String> resArray, String[] campi)
        {
            // Every column is typed as string, and values are placed by position, not by name.
            DataTable risultato = new DataTable();
            foreach (String campo in campi)
            {
                risultato.Columns.Add(campo, typeof(System.String));
            }
            foreach (String risultatoRiga in resArray)
            {
                // Strips carriage returns and splits on tabs. Each row must have at least as many
                // fields as campi, or riga[i] throws ArgumentOutOfRangeException.
                List<String> riga = Utils.StringToList(risultatoRiga.Replace("\r", "").Split('\t'));
                DataRow tmpRow = risultato.NewRow();
                for (int i = 0; i < campi.Length; i++)
                {
                    // Quotes are removed, and empty values are left unset so the cell stays
                    // DBNull. Callers test for that with IsNull or IsDBNull.
                    string valore = riga[i].Replace("\"", "");
                    if (!String.IsNullOrEmpty(valore))
                    {
                        tmpRow[i] = valore;
                    }
                }
                risultato.Rows.Add(tmpRow);
            }
            return risultato;
        }
        #endregion
        #region PPIP RRS
        public Boolean IsRrsSyncInProgress()
        {

            // Reads the lock row's chiave1 value and treats it as a date and time.
            String query = "Select chiave1 from tables WHERE tabella = 'rrs_embedded_lock_sync'";
            List<String> risultato = ExecuteSelect(query);
            try{
                if(risultato.Count > 0){
                    // A sync is in progress while that moment is now or later. A value that can't
                    // be parsed is swallowed by the catch and gives false.
                    return Convert.ToDateTime(risultato[0].Replace("\r",String.Empty).Replace("\"", String.Empty)) >= DateTime.Now;
                }
            }catch{}
            return false;
        }
        #endregion
            #region PPIP

        /// <summary>
        /// Questo metodo è speculare a GetListaVisite, si è aggiunta la
        /// clausola per poter estrarre le prestazioni che sono state generate
        /// da una prestazione incentivante di ADI o ADP.
        /// </summary>
        /// <param name="dataDa"> </param>
        /// <param name="dataA"></param>
        /// <returns>Lista di visite compreso le prestazioni incentive attive</returns>
        public List<Visita> GetListaPPIPAdiADp(DateTime dataDa, DateTime dataA)
        {
            // Defaults the owner filter to the current user's id.
            return GetListaPPIPAdiADp(dataDa, dataA, User.IdMw);
        }

        public List<Visita> GetListaPPIPAdiADp(DateTime DataDa, DateTime DataA, Beans.IdMwUser UserIdMw)
        {
            // Query covers codice=% for the given titolare, with both dates formatted as
            // yyyy-MM-dd.
            string query = "codice=%|titolare=" + UserIdMw.IdEsa + "|dalla_data=" + DataDa.ToString("yyyy-MM-dd") + "|alla_data=" + DataA.ToString("yyyy-MM-dd");
            string[] campi = { "data_esecuzione", "codice_mw_tipo_pip", "id_paziente_mw", "codice_mw_pip", "nome_prestazione", "data_autorizzazione_pip", "id_prestazione_mw" };
            var risultato = LeggiDataTable("prestazione_incentivante", query, campi);
            var lstPpip = new List<Visita>();

            foreach (DataRow riga in risultato.Rows)
            {
                var tipoDiPIP = Convert.ToString(riga["codice_mw_tipo_pip"]);
                var codicePip = Convert.ToString(riga["codice_mw_pip"]);
                // The patient id and, when present, the service id pass through StringToHex before
                // the beans are built.
                var paziente = Convert.ToString(riga["id_paziente_mw"]).StringToHex();
                var data = Convert.ToString(riga["data_esecuzione"]);
                string dataAut = null;

                // A null authorization date stays null, so DataAutorizzazione is set only when the
                // row carries one.
                if (!riga.IsNull("data_autorizzazione_pip"))
                {
                    dataAut = Convert.ToString(riga["data_autorizzazione_pip"]);
                }

                var idPrest = String.Empty;
                if (!riga.IsNull("id_prestazione_mw"))
                {
                    idPrest = Convert.ToString(riga["id_prestazione_mw"]).StringToHex();
                }

                // Type "R" becomes a PPIP with TipoDiagnosi Riabilitazione. Type "P" becomes a
                // Visita only for the codes listed below. Any other type or code adds nothing, so
                // each row yields at most one item.
                if ("R".Equals(tipoDiPIP))
                {
                    var ad = new Beans.PPIP();
                    ad.TipoDiagnosi = Beans.TipoDiagnosi.Riabilitazione;
                    ad.IdPaziente = new Beans.IdMwPatient(paziente);
                    ad.DataEffettuazione = Convert.ToDateTime(data);
                    ad.Codice = codicePip;
                    ad.IdPrestazioneOvisita = idPrest;
                    if (dataAut != null)
                    {
                        ad.DataAutorizzazione = Convert.ToDateTime(dataAut);
                    }
                    if (!riga.IsNull("nome_prestazione"))
                    {
                        ad.Descrizione = Convert.ToString(riga["nome_prestazione"]);
                    }
                    lstPpip.Add(ad);
                }
                if ("P".Equals(tipoDiPIP))
                {
                    // Visita RSAD
                    if ("0000313".Equals(codicePip))
                    {
                        var ad = new Visita();
                        ad.IdPaziente = new Beans.IdMwPatient(paziente);
                        ad.DataEffettuazione = Convert.ToDateTime(data);
                        ad.Tipologia = Beans.Tipologia.RSADomiciliare;
                        ad.IdPrestazioneOvisita = idPrest;
                        if (dataAut != null)
                        {
                            ad.DataAutorizzazione = Convert.ToDateTime(dataAut);
                        }
                        lstPpip.Add(ad);
                    }
                    // Visita RP
                    if ("0000312".Equals(codicePip))
                    {
                        var ad = new Visita();
                        ad.IdPaziente = new Beans.IdMwPatient(paziente);
                        ad.DataEffettuazione = Convert.ToDateTime(data);
                        ad.Tipologia = Beans.Tipologia.ADInternistico;
                        ad.IdPrestazioneOvisita = idPrest;
                        if (dataAut != null)
                        {
                            ad.DataAutorizzazione = Convert.ToDateTime(dataAut);
                        }
                        lstPpip.Add(ad);
                    }
                    // Visita ADP
                    if ("0000024".Equals(codicePip) || "0000290".Equals(codicePip))
                    {
                        var ad = new Visita();
                        ad.IdPaziente = new Beans.IdMwPatient(paziente);
                        ad.DataEffettuazione = Convert.ToDateTime(data);
                        ad.Tipologia = Beans.Tipologia.ADPalliativaIntegrato;
                        ad.IdPrestazioneOvisita = idPrest;
                        if (dataAut != null)
                        {
                            ad.DataAutorizzazione = Convert.ToDateTime(dataAut);
                        }
                        lstPpip.Add(ad);
                    }
                    // Visita ADI
                    if ("0000023".Equals(codicePip) || "0000289".Equals(codicePip))
                    {
                        var ad = new Visita();
                        ad.IdPaziente = new Beans.IdMwPatient(paziente);
                        ad.DataEffettuazione = Convert.ToDateTime(data);
                        ad.Tipologia = Beans.Tipologia.ADIntegrato;
                        ad.IdPrestazioneOvisita = idPrest;
                        if (dataAut != null)
                        {
                            ad.DataAutorizzazione = Convert.ToDateTime(dataAut);
                        }
                        lstPpip.Add(ad);
                    }
                }
            }
            return lstPpip;
        }

        #region PPIP attive non scadute
        /// <summary>
        /// Ritorna la lista della'ADI E e DP.
        /// </summary>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <param name="userIdMw"></param>
        /// <param name="extract_opt">0 estrai tutti, 1 estrai solo quelli con data_autorizzazione_pip <= data_inizio e data_fine_autorizzazione_pip >= data_fine</param>
        public List<Visita> GetListaPPIPAdiADpAttive(DateTime dataDa, DateTime dataA, Beans.IdMwUser userIdMw, int extract_opt, List<string> filtro)
        {
            // filtro reaches only the backend path; the millepat path is called without it.
            if (_backEnd != null)
            {
                return MillepatPorting.GetListaPPIPAdiADpAttive(dataDa, dataA, userIdMw, extract_opt, _backEnd, filtro);
            }
            return GetListaPPIPAdiADpAttiveMillepat(dataDa, dataA, userIdMw, extract_opt);
        }

        #endregion
        /// <summary>
        /// Chiede al millepat il Ppip
        /// </summary>
        /// <param name="dataDa">Data Da inclusa</param>
        /// <param name="dataA">Data A inclusa</param>
        /// <param name="domiciliari">true per estrarra i PPIP delle visite domiciliari, false per gli ambulatoriali</param>
        /// <returns></returns>
        public List<Beans.PPIP> GetListaPPIP(DateTime dataDa, DateTime dataA, Beans.Interface.IIdMw userIdMw, int extract_opt, bool domiciliari)
        {
            List<Beans.PPIP> lstPpip = new List<Beans.PPIP>();

            // Both paths get the same date range, user, extract_opt and domiciliari flag.
            if (_backEnd != null)
            {
                return MillepatPorting.GetListaPPIP(dataDa, dataA, userIdMw, extract_opt, domiciliari, _backEnd);
            }
            return GetListaPPIPMillepat(dataDa, dataA, userIdMw, extract_opt, domiciliari);
        }
        #endregion
        #region Visite
        public List<Beans.Visita> GetListaVisite(DateTime dataDa, DateTime dataA)
        {
            return GetListaVisite(dataDa, dataA, User.IdMw);
        }

        public List<Beans.Visita> GetListaVisite(DateTime dataDa, DateTime dataA, Beans.IdMwUser userIdMw)
        {
            // The backend path takes the user id first, then the dates.
            if (_backEnd != null)
            {
                return MillepatPorting.GetListaVisite(userIdMw, dataDa, dataA, _backEnd);
            }
            return GetListaVisiteMillepat(dataDa, dataA, userIdMw);
        }
        #endregion

        #region esnezioni
        public List<Beans.Esenzione> GetListaEsenzioni(string idPaziente)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GetListaEsenzioni(_idPaz);
        }
        public List<Beans.Esenzione> GetListaEsenzioni(Beans.Interface.IIdMw idPaziente)
        {
            if (_backEnd != null)
            {
                // Only the backend path receives the current user's region code.
                return MillepatPorting.GetListaEsenzioni(idPaziente, user.CodiceRegione, _backEnd);
            }
            return GetListaEsenzioniMillepat(idPaziente);
        }
        #endregion
        #region allergie
        public List<Beans.Allergia> GetListaAllergie(string idPaziente, bool soloEvidenze)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GetListaAllergie(_idPaz, soloEvidenze);
        }
        public List<Beans.Allergia> GetListaAllergie(Beans.Interface.IIdMw idPaziente, bool soloEvidenze)
        {
            if (_backEnd != null)
            {
                return MillepatPorting.GetListaAllergie(idPaziente, soloEvidenze, _backEnd);
            }
            return GetListaAllergieMillepat(idPaziente, soloEvidenze);
        }
        #endregion

        #region problemi
        public List<Beans.Problema> GetListaProblemi(string idPaziente, bool soloEvidenze)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GetListaProblemi(_idPaz, soloEvidenze);
        }
        public List<Beans.Problema> GetListaProblemi(Beans.Interface.IIdMw idPaziente, bool soloEvidenze)
        {
            if (_backEnd != null)
            {
                // The third argument separates the two lists: false here for problems filtered by
                // soloEvidenze, true in GetListaProblemiAperti.
                return MillepatPorting.GetListaProblemi(idPaziente, soloEvidenze, false, _backEnd);
            }
            return GetListaProblemiMillepat(idPaziente, soloEvidenze, false);
        }
        #endregion

        public List<Beans.Problema> GetListaProblemiAperti(string idPaziente)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GetListaProblemiAperti(_idPaz);
        }
        public List<Beans.Problema> GetListaProblemiAperti(Beans.Interface.IIdMw idPaziente)
        {
            if (_backEnd != null)
            {
                // Open problems are requested with soloEvidenze forced to false and the third flag
                // set to true.
                return MillepatPorting.GetListaProblemi(idPaziente, false, true, _backEnd);
            }
            return GetListaProblemiMillepat(idPaziente, false, true);
        }

        #region Piani Terapeutici
        public List<Beans.PianoTerapeutico> GetPianiTerapeutici(string idPaziente)
        {
            Beans.Interface.IIdMw _idPaz = new Beans.IdMwPatient(idPaziente);
            return GetPianiTerapeutici(_idPaz);
        }
        public List<Beans.PianoTerapeutico> GetPianiTerapeutici(Beans.Interface.IIdMw idPaziente)
        {
            String[] campi = { "codice_mw_autorizzazione_registro", "data_fine_autorizzazione_pip", "data_inizio", "numero_autorizzazione_pip", "note_autorizzazione_pip" };

            string query = "codice=" + idPaziente.IdEsa;
            // Reads every registry and authorization row for the patient.
            DataTable risultato = LeggiDataTable("registri_e_autorizzazioni", query, campi);

            List<Beans.PianoTerapeutico> pianiTer = new List<Beans.PianoTerapeutico>();
            foreach (DataRow riga in risultato.Rows)
            {
                string base32MinsanAperto = string.Empty;

                base32MinsanAperto = (string)riga["codice_mw_autorizzazione_registro"];
                // The first character of the code is a type letter; only "F" rows become therapy
                // plans. For "Fxyz" the type is "F" and "xyz" goes to Base32ToMinsan. The code
                // must be non-empty, or Substring throws.
                string type = base32MinsanAperto.Substring(0, 1);
                if ("F".Equals(type))
                {
                    Beans.PianoTerapeutico plter = new Beans.PianoTerapeutico();

                    plter.CodiceMinsan = Utils.Base32ToMinsan(base32MinsanAperto.Substring(1));

                    // Optional dates and texts are copied only when not DBNull, so missing values
                    // keep the bean's defaults.
                    if (!Convert.IsDBNull(riga["data_inizio"]))
                    {
                        plter.DataAutorizzazione = Convert.ToDateTime(riga["data_inizio"]);
                    }

                    if (!Convert.IsDBNull(riga["data_fine_autorizzazione_pip"]))
                    {
                        plter.DataFineAutorizzazione = Convert.ToDateTime(riga["data_fine_autorizzazione_pip"]);
                    }

                    if (!Convert.IsDBNull(riga["note_autorizzazione_pip"]))
                    {
                        plter.Note = (string)riga["note_autorizzazione_pip"];
                    }

                    if (!Convert.IsDBNull(riga["numero_autorizzazione_pip"]))
                    {
                        plter.NumeroAutorizzazione = (string)riga["numero_autorizzazione_pip"];
                    }

                    // Two GetDettaglioFarmaco lookups per plan, one for the description and one
                    // for the active ingredient, both keyed by the decoded minsan.
                    plter.Descrizione = GetDettaglioFarmaco(Beans.DettaglioFarmaco.DESCRIZIONE, plter.CodiceMinsan);
                    plter.CodicePa = GetDettaglioFarmaco(Beans.DettaglioFarmaco.PRINCIPIO_ATTIVO, plter.CodiceMinsan);
                    pianiTer.Add(plter);
                }
            }
            return pianiTer;
        }
        #endregion
        #region esenzione
        public void SalvaEsenzione(Beans.Esenzione ese)
        {
            string hdEsenzione = millepat.NewObject("i_hl_dataset", "esenzione");
            // An empty Id means a new exemption. Otherwise the existing row is located and
            // updated.
            if (string.IsNullOrEmpty(ese.Id))
            {
                string id_paziente_mw = string.Empty;
                if (ese.IdPazienteMw != null)
                {
                    id_paziente_mw = ese.IdPazienteMw.IdEsa;
                }

                // The new-row condition is the patient id followed by '|'. Patient "A1" gives
                // "A1|", and a null IdPazienteMw gives "|".
                string condizione = id_paziente_mw + "|";

                millepat.CaricaNuovo(hdEsenzione, condizione);
                millepat.ScriviAttributo(hdEsenzione, "codice_mw_esenzione", ese.Codice);
                millepat.ScriviAttributo(hdEsenzione, "nome_esenzione", ese.Nome);
                millepat.ScriviAttributo(hdEsenzione, "codice_mw_tipo_esenzione", ese.Sigla);
                // Both DataRilascio and DataScadenza must have values; .Value on an empty nullable
                // throws InvalidOperationException before Aggiorna runs.
                millepat.ScriviAttributo(hdEsenzione, "data_rilascio", ese.DataRilascio.Value.ToString("yyyy-MM-dd"));
                millepat.ScriviAttributo(hdEsenzione, "data_scadenza", ese.DataScadenza.Value.ToString("yyyy-MM-dd"));
                millepat.Aggiorna(hdEsenzione);

            }
            else
            {
                string id_paziente_mw = string.Empty;
                if (ese.IdPazienteMw != null)
                {
                    id_paziente_mw = ese.IdPazienteMw.IdEsa;
                }

                // Loads every row for this patient and exemption code, then scans them for the one
                // whose id matches.
                string condizione = "codice=" + id_paziente_mw + "|filtro_esenzione=" + ese.Codice;
                millepat.Carica(hdEsenzione, condizione, "");
                int righeEsenzione = millepat.RowCount(hdEsenzione);

                for (int i = 0; i < righeEsenzione; i++)
                {
                    // SetRow is 1-based, so loop index 0 selects row "1".
                    millepat.SetRow(hdEsenzione, (i + 1).ToString());
                    String idEsenzione = millepat.LeggiAttributo(hdEsenzione, "id_esenzione_mw");

                    // Only the first row with a matching id is updated. If none matches, nothing
                    // is written.
                    if (ese.Id.Equals(idEsenzione))
                    {
                        millepat.ScriviAttributo(hdEsenzione, "data_rilascio", ese.DataRilascio.Value.ToString("yyyy-MM-dd"));
                        millepat.ScriviAttributo(hdEsenzione, "data_scadenza", ese.DataScadenza.Value.ToString("yyyy-MM-dd"));
                        // An update changes only the two dates and the uppercased Sigla; Codice
                        // and Nome stay as stored.
                        millepat.ScriviAttributo(hdEsenzione, "codice_mw_tipo_esenzione", ese.Sigla.ToUpper());
                        millepat.Aggiorna(hdEsenzione);
                        break;
                    }
                }
			
			
            }
            // The handle is released on both the insert path and the update path.
            millepat.DestroyObject(hdEsenzione);
        }
		#endregion
        #region Lista Utenti

        public List<Beans.User> GetListaUtenti()
        {
            if (_backEnd != null)
            {
                return MillepatPorting.GetListaUtenti(_backEnd);
            }
            return GetListaUtentiMillepat();
        }
        #endregion Lista Utenti
        #region Setter e getter
        public string Url
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
            }
        }
        #endregion

        public bool UpdateCartImmagini(Beans.cart_immagini img)
        {
            // Connects only if millepat isn't connected yet, and disconnects afterwards only in
            // that case, so a connection that was already open stays open.
            bool disconnetti = false;
            if (!this.millepat.IsConnected)
            {
                disconnetti = true;
                this.millepat.Init("", "", false);
            }

            // Sets ora to the fixed text "99:99" and stamps time_last and data_upd with Now(). The
            // update targets rows of type 'X' for table cart_impegnative, matching user id,
            // patient code and rowid, all with quotes doubled.
            String update = "UPDATE cart_immagini SET" +
                " ora = '"+ "99"+ ":"+"99"+ "'"+
                ", time_last" +
                " = Now()" +
                ",data_upd" +
                " = Now()"+
              " WHERE" + " tabella" +
              " = 'cart_impegnative'" +
              " AND" + " tipo = 'X'"+
              " AND" + " userid ='" + EscapeSqlLiteral(img.userIdMw.IdStr) + "'"+
              " AND" + " codice = '" + EscapeSqlLiteral(img.codice) +"'"+
              " AND" + " rowid = '" + EscapeSqlLiteral(img.rowid) + "'"
              ;


            // True only when the database replies "1" (see ExecuteCommand).
            bool result = this.ExecuteCommand(update);

            if (disconnetti)
                this.millepat.Disconnetti();

            return result;
        }
    }
}
