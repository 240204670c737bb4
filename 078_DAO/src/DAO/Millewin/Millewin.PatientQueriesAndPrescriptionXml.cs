/*
 * Reads and writes patient clinical data, options, prescriptions and certificates for one session.
 * Most calls take one of two routes: when `_backEnd` is set they go to the static
 * `MillepatPorting` helpers or an `ImpegnativaAdapter`. Otherwise they use the `millepat` session
 * object or the matching `*Millepat` helper methods. Overloads that take a string id wrap it in
 * `IdMwPatient` and forward to the `IIdMw` overload. Several methods reconnect `millepat` with the
 * stored credentials before use, and several select a patient on the session before acting on it.
 * The current patient is read from an event file under the application base directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Odbc;
using System.IO;
using Elvetia.Millewin.Contract;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Utility;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using Newtonsoft.Json;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Beans.Beans;

namespace DAO.Millewin
{
    public partial class Millewin : IMillewin
    {
        #region IMPLEMENTAZIONE INTERFACCIA
        // Lista rilevazioni Peso
        /// <summary>
        /// Restituisce lo storico delle misurazioni di peso del paziente cercato
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        public List<Beans.Peso> GetListaRilevazioniPeso(Beans.Interface.IIdMw idPaziente)
        {
            // When a backend object is present, the read goes through MillepatPorting with that
            // backend. Otherwise the helper that works on the Millepat connection answers. Most
            // read methods below follow this same two-way choice.
            if (_backEnd != null)
            {
                return DAO.MillepatPorting.GetListaRilevazioniPeso(idPaziente, _backEnd);
            }

            return GetListaRilevazioniPesoMillepat(idPaziente);
        }

        /// <summary>
        /// Restituisce lo storico delle misurazioni di peso del paziente cercato
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        public List<Beans.Peso> GetListaRilevazioniPeso(string idPaziente)
        {
            // The string id is wrapped in IdMwPatient so that both overloads share one
            // implementation and one backend/Millepat decision.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetListaRilevazioniPeso(idWarp);
        }

        public List<Beans.BMI> GetListaBMI(string idPaziente)
        {
            // The string id is wrapped and forwarded, as in the other string overloads.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetListaBMI(idWarp);
        }

        public List<Beans.BMI> GetListaBMI(Beans.Interface.IIdMw idPaziente)
        {
            // Same backend-or-Millepat choice as the weight history.
            if (_backEnd != null)
            {
                return DAO.MillepatPorting.GetListaBMI(idPaziente, _backEnd);
            }

            return GetListaBMIMillepat(idPaziente);
        }

        // Lista rilevazioni Pressione
        public List<Beans.MisurePressione> GetListaRilevamentiPressione(Beans.Interface.IIdMw idPaziente)
        {
            if (_backEnd != null)
            {
                return DAO.MillepatPorting.GetListaRilevamentiPressione(idPaziente, _backEnd);
            }

            return GetListaRilevamentiPressioneMillepat(idPaziente);
        }

        /// <summary>
        /// Restituisce lo storico delle misurazioni di pressione del paziente cercato
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        public List<Beans.MisurePressione> GetListaRilevamentiPressione(string idPaziente)
        {
            // The string id is wrapped and forwarded to the IIdMw overload.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetListaRilevamentiPressione(idWarp);
        }

        /// <summary>
        /// Restituisce lo storico delle vaccinazioni del paziente cercato
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        public List<Beans.Vaccino> GetListaVaccinazioni(string idPaziente)
        {
            // Passes eseguite = true as the default for the one-argument form.
            return this.GetListaVaccinazioni(idPaziente, true);
        }

        /// <summary>
        /// Restituisce lo storico delle vaccinazioni del paziente cercato
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        public List<Beans.Vaccino> GetListaVaccinazioni(string idPaziente, bool eseguite)
        {
            // The string id is wrapped, and the eseguite flag is passed through unchanged.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetListaVaccinazioni(idWarp, eseguite);
        }

        /// <summary>
        /// Restituisce lo storico delle vaccinazioni del paziente cercato
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        public List<Beans.Vaccino> GetListaVaccinazioni(Beans.Interface.IIdMw idPaziente)
        {
            // Same default of eseguite = true as the string overload.
            return this.GetListaVaccinazioni(idPaziente, true);
        }

        /// <summary>
        /// Restituisce lo storico delle vaccinazioni del paziente cercato
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <returns></returns>
        public List<Beans.Vaccino> GetListaVaccinazioni(Beans.Interface.IIdMw idPaziente, bool eseguite)
        {
            if (this._backEnd != null)
            {
                // Only the backend path needs the region code, taken from the user field. The
                // Millepat helper gets just the id and the flag.
                string codice_regione = user.CodiceRegione;
                return DAO.MillepatPorting.GetListaVaccinazioni(idPaziente, eseguite, this._backEnd, codice_regione);
            }

            return GetListaVaccinazioniMillepat(idPaziente, eseguite);
        }

        public Beans.Paziente GetPazientePerFlussi(string idPaziente)
        {
            // The string id is wrapped and forwarded.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetPazientePerFlussi(idWarp);
        }

        public Beans.Paziente GetPazientePerFlussi(Beans.Interface.IIdMw idPaziente)
        {
            if (_backEnd != null)
            {
                // On the backend path this returns GetPaziente's result. Only the Millepat path
                // uses the flows-specific helper.
                return GetPaziente(idPaziente);
            }

            return GetPazientePerFlussiMillepat(idPaziente);
        }

        /// <summary>
        /// Ricava l'ID del paziente dall'evento di cambiato paziente
        /// senza connettere il MillePat e senza caricarsi tutto il Paziente
        /// </summary>
        /// <returns></returns>
        public Beans.Paziente GetUltimoPazienteSelezionato()
        {
            // An empty id means the event file is missing or too short to hold one. The method
            // then returns null instead of attempting a lookup.
            string idPaziente = this.idPazienteFromCambiatoPaziente();
            if (string.IsNullOrEmpty(idPaziente))
                return null;

            // Loads the patient through GetPaziente(string), unlike the Light variant, which goes
            // through GetPazientePerFlussi.
            return this.GetPaziente(idPaziente);
        }

        /// <summary>
        /// Ricava l'ID del paziente dall'evento di cambiato paziente
        /// senza connettere il MillePat e senza caricarsi tutto il Paziente
        /// </summary>
        /// <returns></returns>
        public Beans.Paziente GetUltimoPazienteSelezionatoLight()
        {
            // Reads the same event file as GetUltimoPazienteSelezionato. It differs only in the
            // lookup it calls afterwards.
            string idPaziente = this.idPazienteFromCambiatoPaziente();
            if (string.IsNullOrEmpty(idPaziente))
                return null;

            return this.GetPazientePerFlussi(idPaziente);
        }

        /// <summary>
        /// Ricava l'ID del paziente dal file dell'evento di cambiato paziente
        /// </summary>
        /// <returns></returns>
        public string idPazienteFromCambiatoPaziente()
        {
            // The path is resolved against the application base directory, not the working
            // directory. GetIdMacchinaDaCambiatoPaziente reads the same file.
            string eventFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"mw_gate\events\evento_cambiato_paziente.txt");
                
            
            // A missing file gives an empty string, which both GetUltimoPazienteSelezionato
            // variants turn into a null patient.
            if (!File.Exists(eventFile))
            {
                return string.Empty;
            }

            string s = "";
            using (FileStream fs1 = File.OpenRead(eventFile))
            {
                // The whole file is read as one string, so the id can be cut from its end.
                s = new StreamReader(fs1).ReadToEnd();
            }

            // Content of 52 characters or fewer counts as holding no id. Otherwise the last 44
            // characters are returned without trimming, so any trailing newline or space is among
            // them. Example: for content of length 100, Substring(56) returns the characters at
            // indices 56 to 99.
            if (s.Length <= 52)
                return string.Empty;

            return s.Substring(s.Length - 44);
        }

        /// <summary>
        /// Ricava la prima riga del file dell'evento di cambiato paziente
        /// </summary>
        /// <returns></returns>
        public string GetIdMacchinaDaCambiatoPaziente()
        {
            // Unlike idPazienteFromCambiatoPaziente, a missing file yields null here rather than
            // an empty string.
            String temp = string.Empty;
            string eventFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"mw_gate\events\evento_cambiato_paziente.txt");
            if (!File.Exists(eventFile))
            {
                return null;
            }

            // Only the first line is read. ReadLine gives null for an empty file, so null can also
            // come back when the file exists.
            using (StreamReader sr = new StreamReader(eventFile))
            {
                temp = sr.ReadLine();
            }

            return temp;
        }

        /// <summary>
        /// Recupera i Nosologici richiesti
        /// </summary>
        /// <param name="filtro">
        /// Stringa di ricerca, serve per filtrare il risultato
        /// Se null non vengono filtrati i risultati
        /// </param>
        /// <returns></returns>
        public List<Beans.Nosologico> GetNosologici(string filtro)
        {
            // The filter is passed through unchanged on both paths. A null filter means no
            // filtering, per the summary.
            if (_backEnd != null)
            {
                return DAO.MillepatPorting.GetNosologici(filtro, _backEnd);
            }

            return GetNosologiciMillepat(filtro);
        }

        /// <summary>
        /// Recupera la lista dei problemi del paziente
        /// </summary>
        /// <param name="idPaziente">ID Mw del paziente</param>
        /// <returns></returns>
        public List<Beans.Nosologico> GetProblemiPaziente(string idPaziente)
        {
            // The string id is wrapped and forwarded.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetProblemiPaziente(idWarp);
        }

        /// <summary>
        /// Recupera la lista dei problemi del paziente
        /// </summary>
        /// <param name="idPaziente">ID Mw del paziente</param>
        /// <returns></returns>
        public List<Beans.Nosologico> GetProblemiPaziente(Beans.Interface.IIdMw idPaziente)
        {
            // Same backend-or-Millepat choice as the other patient reads.
            if (_backEnd != null)
            {
                return DAO.MillepatPorting.GetProblemiPaziente(idPaziente, _backEnd);
            }

            return GetProblemiPazienteMillepat(idPaziente);
        }

        /// <summary>
        /// Recupera le ultime righe SOVP del problema selezionato per il paziente selezionato
        /// </summary>
        /// <param name="idPaziente">Può essere null</param>
        /// <param name="codiceProblema">Può essere null</param>
        /// <param name="idMedico">ID Medico facoltativo, se null, vale tutti</param>
        /// <returns></returns>
        public List<Beans.SOVP> GetSOVP(string idPaziente, string codiceProblema, string idMedico)
        {
            // A null or empty patient or doctor id becomes a null IIdMw, so either filter can be
            // left out.
            Beans.Interface.IIdMw idWpaziente = null;
            Beans.Interface.IIdMw idWMedico = null;
            if(!string.IsNullOrEmpty(idPaziente))
            {
                idWpaziente = new Beans.IdMwPatient(idPaziente);
            }

            if(!string.IsNullOrEmpty(idMedico))
            {
                idWMedico = new Beans.IdMwUser(idMedico);
            }

            return this.GetSOVP(idWpaziente, codiceProblema, idWMedico);
        }

        /// <summary>
        /// Recupera le ultime righe SOVP del problema selezionato per il paziente selezionato
        /// </summary>
        /// <param name="idPaziente">Può essere null</param>
        /// <param name="codiceProblema">Può essere null</param>
        /// <param name="idMedico">ID Medico facoltativo, se null, vale tutti</param>
        /// <returns></returns>
        public List<Beans.SOVP> GetSOVP(Beans.Interface.IIdMw idPaziente, string codiceProblema, Beans.Interface.IIdMw idMedico)
        {
            if (_backEnd != null)
            {
                // The backend path does not receive idMedico, so the doctor filter takes effect
                // only on the Millepat path.
                return DAO.MillepatPorting.GetSOVP(idPaziente, codiceProblema, _backEnd);
            }

            return GetSOVPMillepat(idPaziente, codiceProblema, idMedico);
        }

        public string GetOpzione(Beans.TipoOpzione tipo, string nome)
        {
            // The backend path takes the TipoOpzione value directly, together with the current
            // User's id string. No code mapping is needed there.
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.get_opzione(tipo, User.IdMw.IdStr, nome, this._backEnd);
            }

            // Before the session is used, it is reconnected with the credentials kept in the mw*
            // fields.
            if (!this.millepat.IsConnected)
            {
                this.Connetti(this.mwSwChiamante, this.mwIdApplicazione, this.mwUsername, this.mwPassword, null);
            }

            string opz_cod = "";
            // Maps the enum to the option type codes. A TipoOpzione value outside these five cases
            // leaves opz_cod empty, and GetOpzione is still called with it.
            switch (tipo)
            {
                case Beans.TipoOpzione.UTENTE:
                    {
                        opz_cod = TIPO_OPZ_UTENTE;
                        break;
                    }
                case Beans.TipoOpzione.TITOLARE:
                    {
                        opz_cod = TIPO_OPZ_TITOLARE;
                        break;
                    }
                case Beans.TipoOpzione.MACCHINA:
                    {
                        opz_cod = TIPO_OPZ_MACCHINA;
                        break;
                    }
                case Beans.TipoOpzione.DB:
                    {
                        opz_cod = TIPO_OPZ_DB;
                        break;
                    }
                case Beans.TipoOpzione.SISTEMA:
                    {
                        opz_cod = TIPO_OPZ_SISTEMA;
                        break;
                    }
            }
            // The option type code and the name are the only keys on this path. The user id is not
            // passed.
            return this.millepat.GetOpzione(opz_cod, nome);                
        }

        public string GetOpzionePerAssociante(string codiceFiscaleUtente, string nome)
        {
            if (this._backEnd != null)
            {
                // The backend call receives the tax code and the option name as given.
                return DAO.MillepatPorting.GetOpzionePerAssociante(codiceFiscaleUtente, nome, this._backEnd);
            }

            // Reconnects the session with the stored credentials, as GetOpzione does.
            if (!this.millepat.IsConnected)
            {
                this.Connetti(this.mwSwChiamante, this.mwIdApplicazione, this.mwUsername, this.mwPassword, null);
            }

            return this.millepat.GetOpzionePerAssociante(codiceFiscaleUtente, nome);
        }

        /// <summary>
        /// This method has no backend branch and no reconnect step. It writes through millepat
        /// whatever `_backEnd` holds, and so expects the session to be connected already.
        /// </summary>
        public void SetOpzione(Beans.TipoOpzione tipo, string nome, string valore)
        {
            string opz_cod = "";
            // Same enum-to-code mapping as GetOpzione. An unmapped value sends an empty type code.
            switch (tipo)
            {
                case Beans.TipoOpzione.UTENTE:
                    {
                        opz_cod = TIPO_OPZ_UTENTE;
                        break;
                    }
                case Beans.TipoOpzione.TITOLARE:
                    {
                        opz_cod = TIPO_OPZ_TITOLARE;
                        break;
                    }
                case Beans.TipoOpzione.MACCHINA:
                    {
                        opz_cod = TIPO_OPZ_MACCHINA;
                        break;
                    }
                case Beans.TipoOpzione.DB:
                    {
                        opz_cod = TIPO_OPZ_DB;
                        break;
                    }
                case Beans.TipoOpzione.SISTEMA:
                    {
                        opz_cod = TIPO_OPZ_SISTEMA;
                        break;
                    }
            }
            this.millepat.SetOpzione(opz_cod, nome, valore);
        }

        /// <summary>
        /// Inserisce un paziente nuovo in Millewin e restituisce l'id dell'inserimento
        /// </summary>
        /// <param name="paziente"></param>
        /// <returns></returns>
        public string CreaPaziente(string user_id, Beans.Paziente paziente)
        {
            // An exception from carica_nuovo or from the follow-up updates reaches the caller, so an
            // id comes back only once birthplace and address fields are written.
            string out_id = string.Empty;
            // DataNascita is read outside the try. A patient without a birth date throws
            // InvalidOperationException before anything is inserted.
            DateTime data_nascita = paziente.DataNascita.Value;
            // Any Sesso value other than MASCHIO, including unset, is stored as "F".
            string t_sesso = paziente.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.MASCHIO ? "M" : "F";
            string mmg_tesserato = "S";
            try
            {
                // carica_nuovo returns the new patient's code. That code is the WHERE key for both
                // UPDATE statements that follow. Dates are sent as yyyy-MM-dd.
                out_id = millepat.carica_nuovo(user_id, paziente.Cognome, paziente.Nome, t_sesso, data_nascita.ToString("yyyy-MM-dd"), mmg_tesserato, paziente.CodiceFiscale, paziente.CodiceTesseraSanitaria);
                // Committing here makes the inserted patient persist even if a later update
                // throws. In that case the caller gets the exception and no id.
                this.ExecuteCommand("commit");
                // Null ComuneNascita or ProvinciaNascita makes Quote throw, which skips both this
                // update and the address update and reaches the caller.
                string cmd_pati = " UPDATE pazienti SET comune_di_nascita = " + Quote(paziente.ComuneNascita);
                cmd_pati += " ,provincia_nascita = " + Quote(paziente.ProvinciaNascita);
                cmd_pati += " WHERE codice = " + Quote(out_id);
                this.ExecuteCommand(cmd_pati);
                this.ExecuteCommand("commit");
                // Domicilio, Residenza and both Comune objects must be non-null; otherwise the
                // address update is skipped and the exception reaches the caller.
                string cmd_nos002 = " UPDATE nos_002 SET pa_ind = " + Quote(paziente.Domicilio.Via);
                cmd_nos002 += " ,domi_civico = " + Quote(paziente.Domicilio.Numero);
                cmd_nos002 += " ,pa_pro = " + Quote(paziente.Domicilio.Provincia);
                cmd_nos002 += " ,pa_cit = " + Quote(paziente.Domicilio.Comune.Nome);
                cmd_nos002 += " ,pa_cap = " + Quote(paziente.Domicilio.Cap);
                cmd_nos002 += " ,resid_indi = " + Quote(paziente.Residenza.Via);
                cmd_nos002 += " ,resid_civico = " + Quote(paziente.Residenza.Numero);
                cmd_nos002 += " ,resid_pro = " + Quote(paziente.Residenza.Provincia);
                cmd_nos002 += " ,comu_resid = " + Quote(paziente.Residenza.Comune.Nome);
                cmd_nos002 += " ,resid_cap = " + Quote(paziente.Residenza.Cap);
                cmd_nos002 += " ,pa_tel = " + Quote(paziente.Telefono);
                // The revoke and choice dates are added only when present. When absent, those
                // columns are not part of the SET list.
                if (paziente.MmgDataRevoca != null)
                    cmd_nos002 += " ,pa_drevoca = " + Quote(paziente.MmgDataRevoca.Value.ToString("yyyy-MM-dd"));
                if (paziente.MmgDataScelta != null)
                    cmd_nos002 += " ,pa_dscelta = " + Quote(paziente.MmgDataScelta.Value.ToString("yyyy-MM-dd"));
                // data_upd and time_last are both filled from DateTime.Now, read in two separate
                // calls, in yyyy-MM-dd HH:mm:ss format.
                cmd_nos002 += " ,data_upd = " + Quote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd_nos002 += " ,time_last = " + Quote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                cmd_nos002 += " WHERE codice = " + Quote(out_id);
                // The address update is committed on its own, after the birthplace update has
                // already been committed.
                this.ExecuteCommand(cmd_nos002);
                this.ExecuteCommand("commit");
            }
            catch
            { throw; }

            return out_id;
        }
        /// <summary>
        /// Inserisce un utente nella tabella ut_story se non esiste già
        /// </summary>
        /// <param name="user_id"></param>
        /// <param name="nome_utente"></param>
        public void AggiuntiUtenteinUt_Story(string user_id, string nome_utente)
        {
            try
            {
                // A row counts as existing only when both userid and nomeuser match. The same
                // userid with a different nomeuser leads to a new insert.
                string cmd_select = "select * from ut_story where userid = " + Quote(user_id) + " and nomeuser = " + Quote(nome_utente);
                List<string> tab = this.ExecuteSelect(cmd_select);
                if (tab.Count == 0)
                {
                    string cmd_insert = " INSERT INTO ut_story ";
                    cmd_insert += " (nomeuser, userid, data_upd, time_last) ";
                    cmd_insert += " VALUES ";
                    cmd_insert += " (" + Quote(nome_utente) + ",";
                    cmd_insert += Quote(user_id) + ",";
                    // Both timestamps take the current local time, in the same format CreaPaziente
                    // uses.
                    cmd_insert += Quote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ",";
                    cmd_insert += Quote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    cmd_insert += ")";
                    this.ExecuteCommand(cmd_insert);
                    this.ExecuteCommand("commit");
                }
            }
            catch
            { }
        }

        /// <summary>
        /// CreaPaziente and AggiuntiUtenteinUt_Story build every SQL literal in their statements
        /// through this method.
        /// </summary>
        protected string Quote(String Value)
        {
            // Single quotes are doubled so that the value stays inside one SQL literal. For
            // example, l'Aquila becomes 'l''Aquila'. A null Value throws NullReferenceException,
            // and AggiuntiUtenteinUt_Story catches it and silently abandons the insert;
            // CreaPaziente passes it to its caller.
            return "'" + Value.Replace("'", "''") + "'";
        } // :: Quote()

        /// <summary>
        /// Recupera i comuni richiesti
        /// </summary>
        /// <param name="nome">
        /// Stringa di ricerca, serve per filtrare il risultato
        /// Se null non vengono filtrati i risultati
        /// </param>
        /// <returns></returns>
        public List<Eu.Teltaza.MilleCommons.Beans.Comune> GetComuni(string nome)
        {
            // The search name is passed unchanged to either the backend or the Millepat helper.
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.GetComuni(nome, this._backEnd);
            }

            return GetComuniMillepat(nome);
        }

        /// <summary>
        /// Ricava uno dei campi disponibili per il dettaglio farmaco
        /// </summary>
        /// <param name="tipo_dettaglio"></param>
        /// <param name="minsan"></param>
        /// <returns></returns>
        public string GetDettaglioFarmaco(Beans.DettaglioFarmaco tipo_dettaglio, string minsan)
        {
            // The backend path also needs the current User's id string. The Millepat path does
            // not.
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.get_dettaglio_farmaco(tipo_dettaglio, minsan, this.User.IdMw.IdStr, this._backEnd);
            }
            // The Millepat path sends the enum's integer value as a decimal string. For example, a
            // member with value 12 is sent as "12".
            string cd = ((int)tipo_dettaglio).ToString();
            return this.millepat.GetDettaglioFarmaco(cd, minsan);
        }


        /// <summary>
        /// Recupera il codice del raggruppamento equivalente nel caso specificato
        /// </summary>
        /// <param name="minsan"></param>
        /// <returns></returns>
        public string GetGruppoFarmacoSostituibile(string minsan)
        {
            // The detail is requested with the numeric code 1504 cast to DettaglioFarmaco. The
            // result is parsed as text: the group code follows the first '#'.
            string rr = this.GetDettaglioFarmaco((Beans.DettaglioFarmaco)1504, minsan);

            // An empty answer or one without '#' falls back to the input minsan. The caller then
            // always gets a non-empty code when minsan is non-empty.
            if (String.IsNullOrEmpty(rr))
                return minsan;

            if (!rr.Contains("#"))
                return minsan;

            // Takes the three characters after the first '#'. For example, "AB#X12Y" gives "X12".
            // Fewer than three characters after '#' makes Substring throw
            // ArgumentOutOfRangeException.
            rr = rr.Substring(rr.IndexOf("#") + 1, 3);

            return rr;
        }

        /// <summary>
        /// Ricava l'elenco dei progetti disponibili, fornendo il codice fiscale di un utente dalla tabella tb_ute_association
        /// </summary>
        /// <param name="codicefiscale">codice fiscale dell'utente di cui recuperare l'elenco progetti disponibili</param>
        /// <returns></returns>
        public List<string> GetListaProgetti(string codicefiscale)
        {
            // A new GestoreProgetti is created and disposed on each call. The application name is
            // fixed to "Millewin".
            using (DAO.ProjectsManager.GestoreProgetti gp = new DAO.ProjectsManager.GestoreProgetti())
            {
                return gp.GetListaProgetti("Millewin", codicefiscale);
            }
        }

        /// <summary>
        /// Ricava l'elenco dei progetti disponibili fra quelli in elenco e attivi
        /// </summary>
        /// <param name="elencoCodiciFiscali">Codici fiscali degli utenti da includere nella query: "('UtenteA', 'UtenteB', ecc.)"</param>
        /// <returns></returns>
        public List<string> GetListaProgettiAttivi(string elencoCodiciFiscali)
        {
            using (DAO.ProjectsManager.GestoreProgetti gp = new DAO.ProjectsManager.GestoreProgetti())
            {
                // elencoCodiciFiscali is passed as a preformatted list string, in the shape shown
                // in the summary.
                return gp.GetListaProgettiAttivi("Millewin", elencoCodiciFiscali);
            }
        }

        /// <summary>
        /// Ricava un attributo del progetto a partire da due attributi: nome applicativo e nome del progetto
        /// </summary>
        /// <param name="nomeprogetto">Nome del progetto da estrarre</param>
        /// <param name="nomeattributo">Attributo del progetto da estrarre</param>
        /// <returns></returns>
        public string GetInfoProgettoWrap(string nomeprogetto, string nomeattributo)
        {
            using (DAO.ProjectsManager.GestoreProgetti gp = new DAO.ProjectsManager.GestoreProgetti())
            {
                // Unlike the two list methods, no application name is passed here.
                return gp.GetInfoProgettoWrap(nomeprogetto, nomeattributo);
            }
        }

        public string InserisciCertificatoConAllegato(string idPaziente, string titolo, string codice, string testo, string files, DateTime dataRegistrazione, DateTime? dataInizio, int? ggPrognosi, string codiceDiagnosi)
        {
            // The string id is wrapped and forwarded.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.InserisciCertificatoConAllegato(idWarp, titolo, codice, testo, files, dataRegistrazione, dataInizio, ggPrognosi, codiceDiagnosi);
        }

        public string InserisciCertificatoConAllegato(Beans.Interface.IIdMw idPaziente, string titolo, string codice, string testo, string files, DateTime dataRegistrazione, DateTime? dataInizio, int? ggPrognosi, string codiceDiagnosi)
        {
            // The certificate insert that follows takes no patient argument, so the patient is
            // selected on the session first.
            this.millepat.SelectSingleLight(idPaziente.IdEsa);
            string new_srowid = this.millepat.InserisciCertificatoConAllegato(titolo, codice, testo, files);

            // An empty row id means the certificate was not saved. The method throws before
            // writing any extra dataset.
            if(string.IsNullOrEmpty(new_srowid))
            {
                throw new Exception("Errore nel salvataggio certificato!");
            }
            // The extra certificato dataset is written only when both the start date and the
            // prognosis days are given, or when a diagnosis code is given.
            if( (dataInizio.HasValue && ggPrognosi.HasValue) || codiceDiagnosi != null)
            {
                string cert = this.millepat.NewObject("i_hl_dataset", "certificato");
                // The dataset row is keyed by the patient's IdEsa and the new certificate row id,
                // converted with StringToHex.
                string attr = "codice=" + idPaziente.IdEsa + "|key2=" + new_srowid.StringToHex();
                this.millepat.Carica(cert, attr, "");
                if(dataInizio.HasValue && ggPrognosi.HasValue)
                {
                    // The registration date is written only inside this branch. With only a
                    // diagnosis code, data_registrazione is left unset.
                    millepat.ScriviAttributo(cert, "data_registrazione", dataRegistrazione.ToString("yyyy-MM-dd"));
                    if(dataInizio.HasValue)
                    {
                        millepat.ScriviAttributo(cert, "inizio_malattia", dataInizio.Value.ToString("yyyy-MM-dd"));
                    }
                    if(ggPrognosi.HasValue)
                    {
                        millepat.ScriviAttributo(cert, "giorni_prognosi", ggPrognosi.Value.ToString());
                    }
                }
                if(codiceDiagnosi != null)
                {
                    // The ICD9 code is resolved to the patient's problem id. If no problem
                    // matches, the attribute is skipped and the dataset is still saved.
                    string idprob = GetIdProblemaDaICD9Millepat(idPaziente, codiceDiagnosi);
                    if(!string.IsNullOrEmpty(idprob))
                    {
                        millepat.ScriviAttributo(cert, "id_problema_mw", idprob);
                    }
                }
                // Aggiorna saves the dataset and DestroyObject then releases the session object.
                // Both run once, after all attributes are written.
                this.millepat.Aggiorna(cert);
                this.millepat.DestroyObject(cert);
            }
            return new_srowid;
        }

        public void InserisciIupNre(string idPaziente, string idImpegnativa, string iup, string nre)
        {
            // The string overload rejects a null or empty id before wrapping it. The IIdMw
            // overload rejects only null.
            if (string.IsNullOrEmpty(idPaziente))
            {
                throw new ArgumentNullException("idPaziente");
            }
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            this.InserisciIupNre(idWarp, idImpegnativa, iup, nre);
        }

        public void InserisciIupNre(Beans.Interface.IIdMw idPaziente, string idImpegnativa, string iup, string nre)
        {
            if (idPaziente == null)
            {
                throw new ArgumentNullException("idPaziente");
            }
            if (string.IsNullOrEmpty(idImpegnativa))
            {
                throw new ArgumentNullException("idImpegnativa");
            }
            // The session is reconnected with the stored credentials before the patient is
            // selected.
            if (!this.millepat.IsConnected)
            {
                this.Connetti(this.mwSwChiamante, this.mwIdApplicazione, this.mwUsername, this.mwPassword, null);
            }

            string pub = string.Empty;
            this.millepat.SelectSingleLight(idPaziente.IdEsa);
            // If NewObject fails, the session is reset: disconnect, Init, connect. The whole
            // method then runs again from the start, including the selection.
            try
            {
                pub = this.millepat.NewObject("i_hl_dataset", "impegnativa");
            }
            catch (Exception)
            {
                this.millepat.Disconnetti();
                this.millepat.Init(this.mwSwChiamante, this.mwIdApplicazione, false);
                this.millepat.Connetti(mwUsername, mwPassword);
                this.InserisciIupNre(idPaziente, idImpegnativa, iup, nre);
                return;
            }
            // Loads the prescription dataset row by the patient's IdEsa and the prescription id.
            // With no matching row, the method returns without writing anything.
            string atts = "codice=" + idPaziente.IdEsa + "|key2=" + idImpegnativa;
            this.millepat.Carica(pub, atts, "");
            if (this.millepat.RowCount(pub) == 0)
            {
                return;
            }
            // Positions on the first row, stores the IUP in id_aggiuntivo and saves before any NRE
            // handling.
            this.millepat.SetRow(pub, "1");
            this.millepat.ScriviAttributo(pub, "id_aggiuntivo", iup);
            this.millepat.Aggiorna(pub);
            // The NRE is written only when one is given and none is stored yet, so an existing NRE
            // is never overwritten. Example: nre "ABC" is stored as "*@#ABC@#".
            if (!string.IsNullOrEmpty(nre) && string.IsNullOrEmpty(this.GetExtendedImpegnativa(idPaziente, idImpegnativa, "NRE")))
            {
                // Il NRE viene salvato nel commento esteso dell'impegnativa
                string extendedcommment = "*@#" + nre + "@#";
                this.SalvaCommentoImpegnativa(idPaziente, idImpegnativa, extendedcommment, pub);

                // SalvaCommentoImpegnativa gets the same pub object, and this second Aggiorna
                // saves its changes.
                this.millepat.Aggiorna(pub);
            }
            this.millepat.DestroyObject(pub);
        }

        /// <summary>
        /// Each catastale/comune decode is a lookup in tabella_comuni: it returns one column of the
        /// row whose other column equals the given value.
        /// </summary>
        public string DecodificaComuneDaCatastale(string codiceCatastale)
        {
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.DecodificaComuneDaCatastale(codiceCatastale, this._backEnd);
            }

            return this.millepat.TabelleLeggiAttributoGenericoPlus("tabella_comuni", "denominazione", "codice_catastale", codiceCatastale);
        }

        /// <summary>
        /// Looks up codice_catastale by denominazione, the reverse of DecodificaComuneDaCatastale.
        /// </summary>
        public string DecodificaCatastaleDaComune(string nome)
        {
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.DecodificaCatastaleDaComune(nome, this._backEnd);
            }

            return this.millepat.TabelleLeggiAttributoGenericoPlus("tabella_comuni", "codice_catastale", "denominazione", nome);
        }

        /// <summary>
        /// Looks up codice_catastale by the istat column.
        /// </summary>
        public string DecodificaCatastaleDaIstat(string codiceIstat)
        {
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.DecodificaCatastaleDaIstat(codiceIstat, this._backEnd);
            }

            return this.millepat.TabelleLeggiAttributoGenericoPlus("tabella_comuni", "codice_catastale", "istat", codiceIstat);
        }

        public string SetExtendedImpegnativa(string idPaziente, string srowid, string tipo_ext, string valore)
        {
            // The string id is wrapped and forwarded to the obsolete single-value overload.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.SetExtendedImpegnativa(idWarp, srowid, tipo_ext, valore);
        }

        [Obsolete("Usare SetExtendedImpegnativa(IIdMw idPaziente, string srowid, List<KeyValuePair<string, string>> listTipi)")]
        public string SetExtendedImpegnativa(Beans.Interface.IIdMw idPaziente, string srowid, string tipo_ext, string valore)
        {
            if (this._backEnd != null)
            {
                try
                {
                    // tipo_ext must be the name of an ExtendedImpegnativaType member. Otherwise
                    // Enum.Parse throws ArgumentException, which reaches the caller.
                    Beans.ExtendedImpegnativaType eT = (Beans.ExtendedImpegnativaType)Enum.Parse(typeof(Beans.ExtendedImpegnativaType), tipo_ext);
                    IImpegnativaAdapter<Beans.Impegnativa> impAdapter = new ImpegnativaAdapter(this._backEnd);

                    // The prescription is looked up by row id and the patient's IdStr. If it is
                    // not found, null is returned and nothing is stored.
                    Beans.Impegnativa imp = impAdapter.GetImpegnativaByID(srowid, idPaziente.IdStr);
                    if (imp == null)
                    {
                        return null;
                    }

                    bool modificato = false;
                    if (imp.GetExtendedImpegnativa(eT) != valore)
                    {
                        imp.SetExtendedImpegnativa(eT, valore);
                        modificato = true;
                    }

                    // The update time is set on the in-memory object in every case, but Store runs
                    // only when the value actually changed.
                    imp.DataAggiornamento = DateTime.Now;
                    if (modificato)
                    {
                        // A false result from Store becomes an exception naming tipo_ext. An empty
                        // string is returned only on success or when nothing changed.
                        if (!impAdapter.Store(new List<Beans.Impegnativa>() { imp }, false))
                        {
                            throw new Exception("Failed to store data: " + tipo_ext);
                        }
                    }

                    return string.Empty;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            // The Millepat path uses IdEsa rather than IdStr and returns whatever the session
            // returns.
            return this.millepat.SetExtendedImpegnativa(idPaziente.IdEsa, srowid, tipo_ext, valore);
        }
        public string SetExtendedImpegnativa(Beans.Interface.IIdMw idPaziente, string srowid, List<KeyValuePair<string, string>> listTipi)
        {
            // A null or empty list returns null without touching either store.
            if (listTipi is null)
            {
                return null;
            }

            if (listTipi.Count == 0)
            {
                return null;
            }

            if (this._backEnd != null)
            {
                try
                {
                    IImpegnativaAdapter<Beans.Impegnativa> impAdapter = new ImpegnativaAdapter(this._backEnd);

                    // The prescription is looked up once, all pairs are applied to it in memory,
                    // and then it is stored once.
                    Beans.Impegnativa imp = impAdapter.GetImpegnativaByID(srowid, idPaziente.IdStr);
                    if (imp == null)
                    {
                        return null;
                    }

                    bool modificato = false;
                    foreach (KeyValuePair<string, string> item in listTipi)
                    {
                        // Each key must name an ExtendedImpegnativaType member. A bad key throws
                        // before Store, so changes from earlier pairs are not persisted.
                        Beans.ExtendedImpegnativaType eT = (Beans.ExtendedImpegnativaType)Enum.Parse(typeof(Beans.ExtendedImpegnativaType), item.Key);
                        if (imp.GetExtendedImpegnativa(eT) != item.Value)
                        {
                            imp.SetExtendedImpegnativa(eT, item.Value);
                            modificato = true;
                        }
                    }
                    if (modificato)
                    {
                        // Nothing is stored when every value already matches. On failure the
                        // exception names the row id.
                        if (!impAdapter.Store(new List<Beans.Impegnativa>() { imp }, false))
                        {
                            throw new Exception("Failed to store data: " + srowid);
                        }
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                // The Millepat path writes each pair in a separate call and ignores the returned
                // strings. If a call throws, pairs already sent stay written.
                foreach (KeyValuePair<string, string> item in listTipi)
                {
                    this.millepat.SetExtendedImpegnativa(idPaziente.IdEsa, srowid, item.Key, item.Value);
                }
            }
            // An empty string is returned on success on both paths, including when nothing needed
            // to change.
            return string.Empty;
        }

        public string GetExtendedImpegnativa(string idPaziente, string srowid, string tipo_ext)
        {
            // The string id is wrapped and forwarded.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetExtendedImpegnativa(idWarp, srowid, tipo_ext);
        }

        public string GetExtendedImpegnativa(Beans.Interface.IIdMw idPaziente, string srowid, string tipo_ext)
        {
            if (this._backEnd != null)
            {
                try
                {
                    // tipo_ext is parsed the same way as in SetExtendedImpegnativa. An unknown
                    // name throws, and a missing prescription gives null.
                    Beans.ExtendedImpegnativaType eT = (Beans.ExtendedImpegnativaType)Enum.Parse(typeof(Beans.ExtendedImpegnativaType), tipo_ext);
                    IImpegnativaAdapter<Beans.Impegnativa> impAdapter = new ImpegnativaAdapter(this._backEnd);

                    Beans.Impegnativa imp = impAdapter.GetImpegnativaByID(srowid, idPaziente.IdStr);
                    if (imp == null)
                    {
                        return null;
                    }

                    return imp.GetExtendedImpegnativa(eT);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            // The Millepat path reads by IdEsa and the row id.
            return this.millepat.GetExtendedImpegnativa(idPaziente.IdEsa, srowid, tipo_ext);
        }

        /// <summary>
        /// Recupera la terapia attuale del paziente 
        /// </summary>
        /// <param name="idPaziente">idPaziente da cercare</param>
        /// <param name="soloContinuativi">Se true restituisce solo le terapie continuative</param>
        /// <returns></returns>
        public List<Beans.Terapia> GetTerapiePaziente(string idPaziente, bool soloContinuativi)
        {
            // The two-argument overloads default soloOdierni to false.
            return GetTerapiePaziente(idPaziente, soloContinuativi, false);
        }

        public List<Beans.Terapia> GetTerapiePaziente(Beans.Interface.IIdMw idPaziente, bool soloContinuativi)
        {
            return GetTerapiePaziente(idPaziente, soloContinuativi, false);
        }

        /// <summary>
        /// Recupera la terapia attuale del paziente 
        /// </summary>
        /// <param name="idPaziente">idPaziente da cercare</param>
        /// <param name="soloContinuativi">Se true restituisce solo le terapie continuative</param>
        /// <param name="soloOdierni">Se true restituisce solo le terapie in data odierna</param>
        /// <returns></returns>
        public List<Beans.Terapia> GetTerapiePaziente(string idPaziente, bool soloContinuativi, bool soloOdierni)
        {
            // The string id is wrapped, and both flags are passed through unchanged.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetTerapiePaziente(idWarp, soloContinuativi, soloOdierni);
        }

        public List<Beans.Terapia> GetTerapiePaziente(Beans.Interface.IIdMw idPaziente, bool soloContinuativi, bool soloOdierni)
        {
            // Same backend-or-Millepat choice. All three filters are passed through unchanged.
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.GetTerapiePaziente(idPaziente, soloContinuativi, soloOdierni, this._backEnd);
            }

            return GetTerapiePazienteMillepat(idPaziente, soloContinuativi, soloOdierni);
        }

        /// <summary>
        /// Ricava gli accertamenti (rilevanti del pz, senza accertamenti riferiti ad un'altro accertamento, registrati in data odierna
        /// </summary>
        /// <param name="idPaziente"></param>
        /// <param name="soloOdierni"></param>
        /// <param name="escludi_acc_figli"></param>
        /// <param name="codice_accertamento"></param>
        /// <returns></returns>
        public List<Beans.Accertamento> GetAccertamentiPaziente(string idPaziente, bool soloOdierni, bool escludi_acc_figli, string codice_accertamento)
        {
            // The string id is wrapped and forwarded.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetAccertamentiPaziente(idWarp, soloOdierni, escludi_acc_figli, codice_accertamento);
        }

        public List<Beans.Accertamento> GetAccertamentiPaziente(Beans.Interface.IIdMw idPaziente, bool soloOdierni, bool escludi_acc_figli, string codice_accertamento)
        {
            // The short form fixes stampabili to "AS" and uses no date filter.
            return this.GetAccertamentiPaziente(idPaziente, soloOdierni, escludi_acc_figli, "AS", codice_accertamento, null);
        }

        public List<Beans.Accertamento> GetAccertamentiPaziente(string idPaziente, bool soloOdierni, bool escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? filtro_data)
        {
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetAccertamentiPaziente(idWarp, soloOdierni, escludi_acc_figli, stampabili, codice_accertamento, filtro_data);
        }

        public List<Beans.Accertamento> GetAccertamentiPaziente(Beans.Interface.IIdMw idPaziente, bool soloOdierni, bool escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? filtro_data)
        {
            // All filters, including the optional date, go unchanged to either path.
            if (this._backEnd != null)
            {
                return DAO.MillepatPorting.GetAccertamentiPaziente(idPaziente, soloOdierni, escludi_acc_figli, stampabili, codice_accertamento, filtro_data, this._backEnd);
            }

            return GetAccertamentiPazienteMillepat(idPaziente, soloOdierni, escludi_acc_figli, stampabili, codice_accertamento, filtro_data);
        }

        public List<Beans.Impegnativa> GetImpegnative(DateTime dataInizio, DateTime dataFine, bool commentoNonNullo)
        {
            // The prescription reads have no backend branch and always use the Millepat helper.
            // Here the current User's id fills the first argument, with the date range, true and
            // the comment flag.
            return this.GetImpegnativeMillepat(this.User.IdMw, null, null, dataInizio, dataFine, null, true, commentoNonNullo);
        }

        public List<Beans.Impegnativa> GetImpegnative(string idPaziente, string idImpegnativa)
        {
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GetImpegnative(idWarp, idImpegnativa);
        }

        public List<Beans.Impegnativa> GetImpegnative(Beans.Interface.IIdMw idPaziente, string idImpegnativa)
        {
            // Only the patient and the prescription id are given. The date and user arguments are
            // null and both flags are false.
            return this.GetImpegnativeMillepat(null, null, idPaziente, null, null, idImpegnativa, false, false);
        }

        public List<Beans.Impegnativa> GetImpegnativeByPrescriptorId(DateTime dataInizio, DateTime dataFine, bool commentoNonNullo)
        {
            // Identical to GetImpegnative(DateTime, DateTime, bool) except that the User's id goes
            // in the second argument position instead of the first.
            return this.GetImpegnativeMillepat(null, this.User.IdMw, null, dataInizio, dataFine, null, true, commentoNonNullo);
        }

        public string GeneraXmlString(string tipoXml, string idPaziente, string filtro)
        {
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GeneraXmlString(tipoXml, idWarp, filtro);
        }

        public string GeneraXmlString(string tipoXml, Beans.Interface.IIdMw idPaziente, string filtro)
        {
            // The XML is generated from the patient selected on the session, so the selection must
            // come first.
            this.millepat.SelectSingleLight(idPaziente.IdEsa);
            return this.millepat.GeneraXmlString(tipoXml, filtro);
        }

        [Obsolete("Utilizzare GeneraPublImpegnativaString")]
        public void GeneraXmlImpegnativa(string idPaziente, string IdImpegnativa, string Filename)
        {
            // The patient is loaded with a filter string that carries the raw idPaziente. The XML
            // for the given row id is then written to Filename.
            this.millepat.Carica("non_filtrare_per_data|anche_deceduti|id=" + idPaziente, "");
            this.millepat.GeneraXml("Publ_Impegnativa", "rowid=" + IdImpegnativa, Filename);
        }

        public string GeneraPublImpegnativaStringLight(string idPaziente, string idImpegnativa, string userid_medico_inviante_per_intestazione)
        {
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GeneraPublImpegnativaStringLight(idWarp, idImpegnativa, userid_medico_inviante_per_intestazione);
        }

        public string GeneraPublImpegnativaStringLight(Beans.Interface.IIdMw idPaziente, string idImpegnativa, string userid_medico_inviante_per_intestazione)
        {
            // Passes the patient's IdEsa straight to the session, which needs no prior selection
            // here.
            return this.millepat.GeneraPublImpegnativaStringLight(idPaziente.IdEsa, idImpegnativa, userid_medico_inviante_per_intestazione);
        }

        public string GeneraPublImpegnativaString(string idPaziente, string idImpegnativa)
        {
            // The string id is wrapped and forwarded to the IIdMw overload.
            Beans.Interface.IIdMw idWarp = new Beans.IdMwPatient(idPaziente);
            return this.GeneraPublImpegnativaString(idWarp, idImpegnativa);
        }
        #endregion
    }
}
