/*
 * Loads records from a MilleDbStorage into lists of domain objects and writes new records back
 * through the same storage. The constructor creates the storage and fills the user list.
 * LoadPatientList then fills the patient list, and Patient_set loads the storage for the first
 * listed patient and rebuilds each clinical list from the storage's collections. User_set must run
 * before any Save method or UserId, because they read the logged user's IdMw. Each Save method
 * copies a bean into a row, stamps it with a fresh rowid, the patient code, the user id and the
 * current time, and calls SaveBeans. On success it returns that rowid in hex; otherwise it returns
 * an empty string.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using MilleBridge;
using MilleBridge.DBModel;
using System;
using System.Collections.Generic;

namespace CoreBusiness.MilleEnviroment
{
    public class Session : IDisposable
    {
        /// <summary>
        /// Created in the constructor and set to null by Dispose, so the session cannot be used
        /// after disposal.
        /// </summary>
        private MilleDbStorage _dbStorage = null;
        /// <summary>
        /// Stays null until User_set runs; UserId, UserCf and every Save method dereference it.
        /// </summary>
        private User _logedUser = null;
        /// <summary>
        /// Receives the dns_name constructor argument and is passed to MilleDbStorage.
        /// </summary>
        private string encryptedDbName = "";

        /// <summary>
        /// The lists below are created once in the constructor and are never replaced. The Load
        /// methods clear and refill them in place, and the properties expose the same instances, so
        /// a reference a caller holds sees each reload.
        /// </summary>
        private List<User> users;
        private List<Paziente> pazienti;
        private List<Esenzione> esenzioni;
        private List<Problema> problemi;
        private List<AnnotazioneProblema> annotazioniProblemi;
        private List<Vaccino> vaccini;
        private List<MisurePressione> pressioni;
        private List<Terapia> terapie;
        private List<Intolleranza> intolleranze;
        private List<Accertamento> accertamenti;
        private List<Visita> visite;
        private List<Certificato> certificati;

        public MilleDbStorage DbStorege { get => _dbStorage; }
        public List<User> Users { get => users; }
        public List<Paziente> Patients { get => pazienti; }
        public List<Esenzione> Esenzioni { get => esenzioni; }
        public List<Problema> Problemi { get => problemi; }
        public List<AnnotazioneProblema> AnnotazioniProblemi { get => annotazioniProblemi; }
        public List<Vaccino> Vaccini { get => vaccini; }
        public List<MisurePressione> MisurePressione { get => pressioni; }
        public List<Terapia> PrescrizioniFarmaci { get => terapie; }
        public List<Intolleranza> Intolleranze { get => intolleranze; }
        public List<Accertamento> Accertamenti { get => accertamenti; }
        public List<Visita> Visite { get => visite; }
        public List<Certificato> Certificati { get => certificati; }

        public User User_ { get => _logedUser; }
        /// <summary>
        /// Goes through _logedUser.IdMw, so it needs User_set to have run first.
        /// </summary>
        public string UserId { get => _logedUser.IdMw.IdStr; }
        public string UserCf { get => _logedUser.CodiceFiscale; }

        /// <summary>
        /// Allocates the lists before it creates the storage, because Loadusers fills users at the
        /// end of the constructor.
        /// </summary>
        public Session(string dns_name, string cfg_file)
        {
            encryptedDbName = "";
            users = new List<User>();
            pazienti = new List<Paziente>();
            esenzioni = new List<Esenzione>();
            problemi = new List<Problema>();
            annotazioniProblemi = new List<AnnotazioneProblema>();
            vaccini = new List<Vaccino>();
            pressioni = new List<MisurePressione>();
            terapie = new List<Terapia>();
            intolleranze = new List<Intolleranza>();
            accertamenti = new List<Accertamento>();
            visite = new List<Visita>();
            certificati = new List<Certificato>();

            encryptedDbName = dns_name;
            // Loadusers reads _dbStorage.users right after this call, so Users is already
            // populated when construction ends.
            _dbStorage = new MilleDbStorage(encryptedDbName, cfg_file, true);
            Loadusers();
        }

        /// <summary>
        /// Runs only if Dispose() was never called, since Dispose() suppresses finalization; it
        /// just clears references.
        /// </summary>
        ~Session()
        {
            Dispose(false);
        }

        /// <summary>
        /// Passes straight through to the storage; nothing is cached in the session lists.
        /// </summary>
        public List<string> LoadCodiciFamigliari(string codice_famiglia)
        {
            return _dbStorage.LoadCodiciFamigliari(codice_famiglia);
        }

        public string GetCodiceFamigliaFromCodice(string codice)
        {
            return _dbStorage.GetCodiceFamigliaFromCodice(codice);
        }

        /// <summary>
        /// Passes straight through to the storage; unlike LoadPatientList, the rows come back raw
        /// and are not mapped into Paziente.
        /// </summary>
        public List<pazienti_nos02> LoadPatientsInfoFromIdentifiers(List<string> idList)
        {
            return _dbStorage.LoadPatientsInfoFromIdentifiers(idList);
        }

        /// <summary>
        /// Has the storage run the search with these filters, then rebuilds pazienti from
        /// _dbStorage.lista_pazienti. Previous results are discarded even when the new search
        /// returns no rows.
        /// </summary>
        public void LoadPatientList(string codice_fiscale, string cognome, string nome, string target_list)
        {
            _dbStorage.LoadPatientList(codice_fiscale, cognome, nome, target_list);

            pazienti.Clear();

            foreach (pazienti_nos02 p in _dbStorage.lista_pazienti)
            {
                Paziente pz = new Paziente();

                pz.Id = p.codice;
                pz.IDTitolare = new IdMwUser(p.pa_medi);
                pz.CodiceTesseraSanitaria = p.pa_uslcode;
                pz.CodiceFiscale = p.codice_fiscale;
                pz.Cognome = p.cognome;
                pz.Nome = p.nome;
                pz.DataNascita = p.nascita;
                // Only the exact string "M" maps to Maschio; "m", an empty string or null all map
                // to Femmina.
                pz.Sesso = "M".Equals(p.sesso) ? Sesso.Maschio : Sesso.Femmina;
                pz.ComuneNascita = p.comune_di_nascita;
                pz.ProvinciaNascita = p.provincia_nascita;
                pz.Domicilio.Via = p.pa_ind;
                pz.Domicilio.Comune.Nome = p.pa_cit;
                pz.Domicilio.Numero = p.domi_civico;
                pz.Domicilio.Cap = p.pa_cap;
                pz.Domicilio.Comune.Provincia = p.pa_pro;
                pz.Residenza.Via = p.resid_indi;
                pz.Residenza.Comune.Nome = p.comu_resid;
                pz.Residenza.Numero = p.resid_civico;
                pz.Residenza.Cap = p.resid_cap;
                pz.Residenza.Comune.Provincia = p.resid_pro;
                pz.Telefono = p.pa_tel;
                pz.Appartenenza.Codice = p.app_usl;
                pz.Assistenza.Codice = p.pa_usl;
                pz.MmgDataRevoca = p.pa_drevoca;
                pz.MmgDataScelta = p.pa_dscelta;
                // Blood group and Rh start empty; LoadGS may fill them later, but only for
                // pazienti[0].
                pz.GruppoSanguigno = "";
                pz.Rh = "";

                // Runs for each patient before SetLivelloPrivacy, which searches
                // _dbStorage.autorizzazioni with no patient filter, so the privacy level is
                // computed right after this patient's reload.
                _dbStorage._reload_autorizzazioni(p.codice);

                SetLivelloPrivacy(pz);

                pazienti.Add(pz);
            }
        }
        /// <summary>
        /// Works on pazienti[0], so LoadPatientList must have left the wanted patient first in the
        /// list; an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public void Patient_set(string cf)
        {
            string encoded_Id = pazienti[0].Id;
            _dbStorage.Load(encoded_Id);

            // Every loader below reads a storage collection after the Load call above. LoadGS also
            // writes into pazienti[0], and the rest each clear and refill only their own list.
            LoadGS();
            LoadEsenzioni();
            LoadProblems();
            LoadDescription();
            LoadVaccines();
            LoadMisurePressioni();
            LoadPrescription();
            LoadIntolleranze();
            LoadAccertamenti();
            LoadVisite();
            LoadCertificati();

            // Set only after every list is rebuilt; if any loader throws, the flag is not set.
            _dbStorage.DbModelLoaded = true;
        }

        /// <summary>
        /// Set_logedUser returns a placeholder user when the code is not found, so _logedUser is
        /// never null after this call.
        /// </summary>
        public void User_set(string cf)
        {
            _logedUser = Set_logedUser(cf); // prendo l'utente corrispondente al cf
        }

        /// <summary>
        /// Rebuilds users from _dbStorage.users and turns the textual userid into an id object
        /// through IdMwUser.GetIdMw.
        /// </summary>
        private void Loadusers()
        {
            users.Clear();

            foreach (users u in _dbStorage.users)
            {
                User us = new User();
                us.IdMw = IdMwUser.GetIdMw(u.userid);
                us.CodiceFiscale = u.ut_cf;
                us.Cognome = u.cognomeuser;
                us.Nome = u.nomeuser;

                users.Add(us);
            }
        }

        /// <summary>
        /// Maps each exemption row one to one; codes, names and the issue and expiry dates are
        /// copied unchanged.
        /// </summary>
        private void LoadEsenzioni()
        {
            esenzioni.Clear();
            foreach (cart_paz_ese e in _dbStorage.cart_paz_ese)
            {
                Esenzione es = new Esenzione();
                es.Codice = e.cod_ese;
                es.Nome = e.motese;
                es.DataRilascio = e.dese;
                es.DataScadenza = e.dscdese;
                esenzioni.Add(es);
            }
        }
        /// <summary>
        /// Keeps the storage rowid as IdIntolleranzaMw, so each item can be traced back to its row.
        /// </summary>
        private void LoadIntolleranze()
        {
            intolleranze.Clear();
            foreach (MilleBridge.DBModel.cart_intoll q in _dbStorage.cart_intoll)
            {
                Intolleranza pr = new Intolleranza();


                pr.CodiceAtc = q.co_atc;
                pr.CodiceMinsan = q.in_codifa;
                pr.CodicePa = q.in_attivo;
                pr.DataRegistrazione = q.data_open;
                pr.Descrizione = q.in_codes;
                pr.IdIntolleranzaMw = q.rowid;
                pr.Nota = q.in_nota;

                intolleranze.Add(pr);
            }
        }
        /// <summary>
        /// Rebuilds problemi; pb_code becomes the problem Id that annotations refer to through
        /// IdProblema.
        /// </summary>
        private void LoadProblems()
        {
            problemi.Clear();
            foreach (cart_pazpbl q in _dbStorage.cart_pazpbl)
            {
                Problema pr = new Problema();

                pr.Id = q.pb_code;
                // new IdMwPatient can throw for a code it does not accept. The catch then uses
                // IdMwGeneric when codice is non-empty; for a null or empty code, IdPazienteMw
                // keeps whatever Problema starts with.
                try
                {
                    pr.IdPazienteMw = new IdMwPatient(q.codice);
                }
                catch
                {
                    if (!string.IsNullOrEmpty(q.codice))
                    {
                        pr.IdPazienteMw = new IdMwGeneric(q.codice);
                    }
                }
                pr.DataInizio = q.data_open;
                pr.DataFine = q.data_close;
                pr.DataAggiornamento = q.data_upd;
                pr.Icd9 = q.cp_code;
                pr.Icd9_sub = q.cp_cod2;
                pr.Certezza = q.certezza;
                pr.Descrizione = q.nome_pbl;
                pr.Stato = q.pb_status;

                problemi.Add(pr);
            }
        }
        /// <summary>
        /// Copies each vaccination row field by field into Vaccino.
        /// </summary>
        private void LoadVaccines()
        {
            vaccini.Clear();
            foreach (cart_vaccini q in _dbStorage.cart_vaccini)
            {
                Vaccino vc = new Vaccino();

                vc.CodiceCodifa = q.co_codifa;
                vc.CodiceVaccino = q.va_code;
                vc.DataEsecuzione = q.va_data;
                vc.DataScadenza = q.va_scad;
                vc.Descrizione = q.co_des;
                vc.Dose = q.dose;
                vc.FlagReazioniAvverse = q.flag_reazioni_avverse;
                vc.Lotto = q.lotto;
                vc.Nome = q.va_tipo;
                vc.Note = q.va_note;
                vc.CodiceCatRischio = q.ora;

                vaccini.Add(vc);
            }
        }

        /// <summary>
        /// Annotations are linked to problems by pb_code, the same key SaveProblema writes and
        /// LoadProblems exposes as Problema.Id.
        /// </summary>
        private void LoadDescription()
        {
            annotazioniProblemi.Clear();
            foreach (cart_descriz q in _dbStorage.cart_descriz)
            {
                AnnotazioneProblema a = new AnnotazioneProblema();
                a.DataRegistrazione = q.data_open;
                a.Testo = q.de_descr;
                a.Tipo = q.de_flag;
                a.IdProblema = q.pb_code;
                a.Ora = q.ora;
                a.IdPaziente = q.codice;
                a.Id = q.rowid;
                annotazioniProblemi.Add(a);
            }
        }

        /// <summary>
        /// Rebuilds terapie; the quantity and the note are the two fields converted rather than
        /// copied.
        /// </summary>
        private void LoadPrescription()
        {
            terapie.Clear();
            foreach (MilleBridge.DBModel.cart_terap q in _dbStorage.cart_terap)
            {
                Terapia tr = new Terapia();

                tr.CodiceMinsan = q.co_codifa;
                tr.CodiceEsenzione = q.cod_ese;
                tr.SiglaEsenzione = q.te_ese;
                tr.Nome = q.co_des;
                tr.DataPrecrizione = q.data_open;
                // te_npezzi is stored as text. TryParse leaves 0 on failure, so "2" gives 2 while
                // "2 conf", an empty string or null give 0.
                int p = 0;
                int.TryParse(q.te_npezzi, out p);
                tr.Quantita = p;
                tr.Fascia = q.te_fascia;
                tr.Posologia = q.po_des;
                tr.CodiceMwContinuativo = q.te_c_flag;
                // Turns the stored note id into its law reference numbers; SaveTerapie writes
                // te_tipo_o through GetTipoNota instead.
                tr.NotaSSN = GetNotaSSN(q.te_tipo_o);

                terapie.Add(tr);
            }
        }

        /// <summary>
        /// Only the date and the contact type are carried over for each visit.
        /// </summary>
        private void LoadVisite()
        {
            visite.Clear();
            foreach (cart_visite q in _dbStorage.cart_visite)
            {
                Visita v = new Visita();

                v.DataEffettuazione = q.data_open;
                v.TipoContatto = q.tipo;

                visite.Add(v);
            }
        }
        /// <summary>
        /// Copies registration date, illness start date, name and memo text of each certificate.
        /// </summary>
        private void LoadCertificati()
        {
            certificati.Clear();
            foreach (cart_certif q in _dbStorage.cart_certif)
            {
                Certificato c = new Certificato();

                c.DataRegistrazione = q.data_open;
                c.DataInizioMalattia = q.ce_inimal;
                c.Nome = q.code_testo;
                c.Testo = q.ce_memo;
                

                certificati.Add(c);
            }
        }

        /// <summary>
        /// DataRilascio and DataScadenza must both have values, because .Value on an empty nullable
        /// throws InvalidOperationException.
        /// </summary>
        public string SaveEsenzione(Esenzione esenzione, string codice)
        {
            string ss = string.Empty;

            cart_paz_ese q = new cart_paz_ese();

            q.cod_ese = esenzione.Codice;
            q.motese = esenzione.Nome;
            q.dese = esenzione.DataRilascio.Value;
            q.dscdese = esenzione.DataScadenza.Value;
            // This rowid is the key of the new row, and its hex form is what the method returns on
            // success.
            q.rowid = MilleBridgeUtility.getUid6();
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.data_open = DateTime.Now;
            q.time_last = DateTime.Now;

            // SaveBeans decides the outcome: CheckGettone runs and the hex id is returned only
            // when it reports true. Otherwise the caller gets an empty string, which is the
            // failure signal every Save method shares.
            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }

            return ss;
        }
        /// <summary>
        /// Unlike SaveEsenzione, data_open comes from the bean's DataRegistrazione, which must have
        /// a value. Descrizione and Nota are cut to 30 and 40 characters, and both must be non-null
        /// for Cut.
        /// </summary>
        public string SaveIntolleranza(Intolleranza intolleranza, string codice)
        {
            string ss = string.Empty;

            cart_intoll q = new cart_intoll();

            q.co_atc = intolleranza.CodiceAtc;
            q.in_codifa = intolleranza.CodiceMinsan;
            q.in_attivo= intolleranza.CodicePa;
            q.data_open= intolleranza.DataRegistrazione.Value;
            q.in_codes = Cut(intolleranza.Descrizione, 30);
            q.in_nota = Cut(intolleranza.Nota, 40);
            q.rowid = MilleBridgeUtility.getUid6();
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.time_last = DateTime.Now;

            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }
            
            return ss;
        }
        /// <summary>
        /// Reuses prob.Id as pb_code when present. Otherwise it builds "MW-" followed by a fresh
        /// getUid6 value without its first character, so annotations saved later can point at this
        /// code.
        /// </summary>
        public string SaveProblema(Problema prob, string codice)
        {
            string ss = string.Empty;

            cart_pazpbl q = new cart_pazpbl();
            q.pb_code = string.IsNullOrEmpty(prob.Id) ?
                "MW-" + MilleBridgeUtility.getUid6().Substring(1)
                :
                prob.Id;

            if (prob.IdPazienteMw != null)
            {
                q.codice = prob.IdPazienteMw.IdStr;
            }
            // DataInizio must have a value; DataFine is copied as is.
            q.data_open = prob.DataInizio.Value;
            q.cp_code = prob.Icd9;
            q.cp_cod2 = prob.Icd9_sub;
            q.certezza = prob.Certezza;
            q.nome_pbl = Cut( prob.Descrizione, 80);
            q.pb_status = prob.Stato;
            q.data_close = prob.DataFine;
            q.rowid = MilleBridgeUtility.getUid6();
            // Assigned after the IdPazienteMw branch, so the stored codice is always this
            // argument.
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.time_last = DateTime.Now;

            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }
            
            return ss;
        }
        /// <summary>
        /// Links the note to its problem through pb_code = IdProblema. DataRegistrazione must have
        /// a value, and the text is stored without truncation.
        /// </summary>
        public string SaveAnnotazioneProblema(AnnotazioneProblema aprob, string codice)
        {
            string ss = string.Empty;

            cart_descriz q = new cart_descriz();
            q.data_open = aprob.DataRegistrazione.Value;
            q.ora = aprob.Ora;
            q.de_descr = aprob.Testo;
            q.de_flag = aprob.Tipo;
            q.pb_code = aprob.IdProblema;
            q.rowid = MilleBridgeUtility.getUid6();
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.time_last = DateTime.Now;

            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }
            
            return ss;
        }
        /// <summary>
        /// DataEsecuzione and DataScadenza must both have values; data_open is the save time, not
        /// the execution date.
        /// </summary>
        public string SaveVaccini(Vaccino vac, string codice)
        {
            string ss = string.Empty;

            cart_vaccini q = new cart_vaccini();
            q.co_codifa = vac.CodiceCodifa;
            q.va_code = vac.CodiceVaccino;
            q.va_data = vac.DataEsecuzione.Value;
            q.va_scad = vac.DataScadenza.Value;
            q.co_des = vac.Descrizione;
            q.dose = vac.Dose;
            q.flag_reazioni_avverse = vac.FlagReazioniAvverse;
            q.lotto = vac.Lotto;
            q.va_tipo = vac.Nome;
            q.va_note = vac.Note;
            q.rowid = MilleBridgeUtility.getUid6();
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.data_open = DateTime.Now;
            q.time_last = DateTime.Now;

            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }
            return ss;
        }
        /// <summary>
        /// Truncates to at most max characters, so Cut("abcdef", 4) gives "abcd" and shorter
        /// strings come back unchanged. s must be non-null, because its Length is read.
        /// </summary>
        private string Cut(string s, int max)
        {
            string ss = s;
            if (ss.Length > max)
            {
                ss = ss.Substring(0, max);
            }
            return ss;
        }
        /// <summary>
        /// CodiceMinsan, Fascia and Posologia must be non-null. Nome and Posologia are cut to 30
        /// and 40 characters, the quantity is stored as text, and stampato starts as "N".
        /// </summary>
        public string SaveTerapie(Terapia terapia, string codice)
        {
            string ss = string.Empty;

            cart_terap q = new cart_terap();
            q.co_codifa = terapia.CodiceMinsan.Trim();
            q.co_des = Cut( terapia.Nome, 30);
            q.data_open = terapia.DataPrecrizione.Value;
            q.te_npezzi = terapia.Quantita.ToString();
            q.te_fascia = terapia.Fascia.Trim();
            q.po_des = Cut( terapia.Posologia, 40);
            q.te_c_flag = terapia.CodiceMwContinuativo;
            q.te_tipo_o = GetTipoNota(terapia.NotaSSN);
            q.stampato= "N";

            // Uses the untrimmed Fascia: "C" or "c" give "C", but " c" with a space gives "R", as
            // does any other band.
            q.te_tipo = terapia.Fascia.ToLower() == "c" ? "C" : "R";
            q.rowid = MilleBridgeUtility.getUid6();
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.time_last = DateTime.Now;

            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }
            
            return ss;
        }
        /// <summary>
        /// DataEsecuzione and DataRichiesta must both have values; Nome is cut to 100 characters
        /// and ValoreBreve to 24, and both must be non-null.
        /// </summary>
        public string SaveAccertamenti(Accertamento accert, string codice)
        {
            string ss = string.Empty;

            cart_accert q = new cart_accert();
            q.ac_out = accert.CodiceMwRisultatoFuoriNorma;
            q.ac_tipo = accert.BrancaFinale;
            q.ac_ese = accert.SiglaEsenzione;
            q.ac_des = Cut( accert.Nome, 100);
            q.ac_mem = accert.Risultato;
            q.ac_val = Cut( accert.ValoreBreve, 24);
            q.ac_code = accert.CodiceAccertamento;
            q.ac_nt_code = accert.CodiceAccertamentoNomenclatore;
            q.stampato = "N";
            q.ac_out = accert.CodiceMwRisultatoFuoriNorma;
            q.data_open = accert.DataEsecuzione.Value;
            q.data_richiesta = accert.DataRichiesta.Value;
            q.rowid = MilleBridgeUtility.getUid6();
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.time_last = DateTime.Now;

            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }
            
            return ss;
        }
        /// <summary>
        /// FrequenzaCardiaca is text in the bean but an int in the row. "72" gives 72, while "" or
        /// null give 0, which LoadMisurePressioni later reads back as "0".
        /// </summary>
        public string SaveMisurePressioni(MisurePressione mp, string codice)
        {
            string ss = string.Empty;

            cart_press q = new cart_press();
            q.data_open = mp.DataEsecuzione.Value;
            int j = 0;
            int.TryParse(mp.FrequenzaCardiaca, out j);
            q.frequenza = j;
            q.p_max = mp.Massima;
            q.p_min = mp.Minima;
            q.p_terap = mp.Nota;

            q.rowid = MilleBridgeUtility.getUid6();
            q.codice = codice;
            q.userid = _logedUser.IdMw.IdStr;
            q.data_upd = DateTime.Now;
            q.time_last = DateTime.Now;

            if (_dbStorage.SaveBeans(q))
            {
                _dbStorage.CheckGettone(codice);
                ss = q.rowid.StringToHex();
            }
            
            return ss;
        }
        /// <summary>
        /// Both the presumed execution date and the request date come from the most recent linked
        /// impegnativa, falling back to the row's own data_open when none is linked.
        /// </summary>
        private void LoadAccertamenti()
        {
            accertamenti.Clear();
            foreach (cart_accert q in _dbStorage.cart_accert)
            {
                Accertamento e = new Accertamento();

                e.RigaId = q.rowid;
                e.CodiceAccertamento = q.ac_code;
                e.CodiceMwRisultatoFuoriNorma = q.ac_out;
                e.BrancaFinale = q.ac_tipo;
                e.CodiceEsenzione = q.cod_ese;
                e.SiglaEsenzione = q.ac_ese;
                e.DataEsecuzione = q.data_open;
                e.DataEsecuzionePresunta = GetDataImpegnativaPiuRecente(q.codice, q.rowid);
                if (!e.DataEsecuzionePresunta.HasValue)
                {
                    e.DataEsecuzionePresunta =q.data_open;
                }
                e.DataRichiesta = GetDataImpegnativaPiuRecente(q.codice, q.rowid);
                if (!e.DataRichiesta.HasValue)
                {
                    e.DataRichiesta = q.data_open;
                }
                e.Nome = q.ac_des;
                e.Risultato = q.ac_mem;
                e.ValoreBreve = q.ac_val;
                e.CodiceAccertamentoNomenclatore = q.ac_nt_code;
                accertamenti.Add(e);
            }
        }
        /// <summary>
        /// Reverses the save mapping: the int heart rate becomes text through ToString.
        /// </summary>
        private void LoadMisurePressioni()
        {
            pressioni.Clear();
            foreach (cart_press q in _dbStorage.cart_press)
            {
                MisurePressione m = new MisurePressione();
                m.DataEsecuzione = q.data_open;
                m.FrequenzaCardiaca = q.frequenza.ToString();
                m.Massima = q.p_max;
                m.Minima = q.p_min;
                m.Nota = q.p_terap;
                pressioni.Add(m);
            }
        }
        /// <summary>
        /// Looks up the note by its id and returns numeri_richiamo_legge. An input that is empty or
        /// has no match returns an empty string. A value that trims to "NULL" is blanked, but any
        /// other value is returned untrimmed, so " 13 " stays " 13 ".
        /// </summary>
        private string GetNotaSSN(string te_tipo_o)
        {
            string ss = string.Empty;

            if (string.IsNullOrEmpty(te_tipo_o))
            {
                return string.Empty;
            }

            mn_v_tbl_note_prescrizione ntp = _dbStorage.note_prescrizioni.Find(n => n.id_nota_prescrizione == te_tipo_o);
            if (ntp != null)
            {
                ss = ntp.numeri_richiamo_legge;
                if (ss.Trim() == "NULL")
                {
                    ss = string.Empty;
                }
            }

            return ss;
        }
        /// <summary>
        /// Maps a note code to its stored form, for example "90C" to "EI90C", "89X" to "EIXC" and
        /// "NOTA_07" to "TIPO_07". Any other code is cut to its first two characters, so "123"
        /// gives "12" and "7" stays "7".
        /// </summary>
        private string GetTipoNota(string te_tipo_o)
        {
            string ss = string.Empty;

            if (string.IsNullOrEmpty(te_tipo_o))
            {
                return string.Empty;
            }

            if (te_tipo_o == "95A" ||
                te_tipo_o == "90A" ||
                te_tipo_o == "95C" ||
                te_tipo_o == "90C")
            {
                ss = "EI" + te_tipo_o;
            }
            else if (te_tipo_o == "89X")
            {
                ss = "EIXC";
            }
            else if (te_tipo_o == "95W")
            {
                ss = "EIAB";
            }
            else if (te_tipo_o == "90W")
            {
                ss = "EIBC";
            }
            else if (te_tipo_o == "09R")
            {
                ss = "EICD";
            }
            else if (te_tipo_o == "NOTA_05")
            {
                ss = "TIPO_05";
            }
            else if (te_tipo_o == "NOTA_06")
            {
                ss = "TIPO_06";
            }
            else if (te_tipo_o == "NOTA_07")
            {
                ss = "TIPO_07";
            }
            else if (te_tipo_o == "NOTA_08")
            {
                ss = "TIPO_08";
            }
            else if (te_tipo_o == "NOTA_09")
            {
                ss = "TIPO_09";
            }
            else if (te_tipo_o == "NOTA_10")
            {
                ss = "TIPO_10";
            }
            else
            {
                ss = Cut( te_tipo_o, 2);
            }

            return ss;
        }
        /// <summary>
        /// The reverse lookup of GetNotaSSN: List.Find returns the first note whose
        /// numeri_richiamo_legge equals the input, and its id is returned. Empty input or no match
        /// gives an empty string.
        /// </summary>
        private string GetIdNotaPrescrizione (string te_c_flag)
        {
            string ss = string.Empty;

            if (string.IsNullOrEmpty(te_c_flag))
            {
                return string.Empty;
            }

            mn_v_tbl_note_prescrizione ntp = _dbStorage.note_prescrizioni.Find(n => n.numeri_richiamo_legge == te_c_flag);
            if (ntp != null)
            {
                ss = ntp.id_nota_prescrizione;
            }

            return ss;
        }

        /// <summary>
        /// True when any authorization has this code and attivata exactly "SI"; "si" does not
        /// count.
        /// </summary>
        private bool IsAutorizzazioneAttiva(string v)
        {
            autorizzazioni a = _dbStorage.autorizzazioni.Find(aut => aut.codice == v && aut.attivata == "SI");

            return a != null;
        }

        /// <summary>
        /// Checks in a fixed precedence, PrO, then PrN, then PrA, and stops at the first active
        /// one. With PrN and PrA both active, the result is ProtectedLowClear; with none active, it
        /// stays NotClassified.
        /// </summary>
        private void SetLivelloPrivacy(Paziente p)
        {
            p.LivelloPrivacy = LivelloPrivacy.NotClassified;

            if (IsAutorizzazioneAttiva("PrO"))
            {
                p.LivelloPrivacy = LivelloPrivacy.ProtectedHighLight;
                return;
            }
            if (IsAutorizzazioneAttiva("PrN"))
            {
                p.LivelloPrivacy = LivelloPrivacy.ProtectedLowClear;
                return;
            }
            if (IsAutorizzazioneAttiva("PrA"))
            {
                p.LivelloPrivacy = LivelloPrivacy.Protected;
                return;
            }
        }

        /// <summary>
        /// Finds the GS48 rows in cart_accert and sorts them ascending by data_upd, so a[0] is the
        /// one updated earliest. Its ac_val is split on '|'. For example, "A|Pos" sets "a" and
        /// "pos", "AB" sets only "ab", and "O|+" sets nothing, because the group must be "ab", "a",
        /// "b" or the digit "0".
        /// </summary>
        private void LoadGS()
        {
            var a = _dbStorage.cart_accert.FindAll(acc => acc.ac_code == "GS48");
            if (a != null && a.Count > 0)
            {
                a.Sort((p1, p2) => p1.data_upd.CompareTo(p2.data_upd));

                string s1 = a[0].ac_val;
                if (!string.IsNullOrEmpty(s1))
                {
                    string[] ss = s1.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    if (ss.Length > 0)
                    {
                        string s = ss[0].ToLower().Trim();
                        if (s == "ab" || s == "a" || s == "b" || s == "0")
                        {
                            pazienti[0].GruppoSanguigno = s;

                            if (ss.Length > 1)
                            {
                                string esa = ss[1].ToLower().Trim();
                                // Rh is kept only if the second piece starts with "p", "neg", "+"
                                // or "-"; otherwise Rh stays empty while the group is still set.
                                if (esa.StartsWith("p") || esa.StartsWith("neg") || esa.StartsWith("+") || esa.StartsWith("-"))
                                {
                                    pazienti[0].Rh = esa;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the impegnativa lines for this patient code whose rowid_tar is the
        /// accertamento's rowid and keeps the latest impegnativa date. If no line matches, it
        /// returns null.
        /// </summary>
        private DateTime? GetDataImpegnativaPiuRecente(string codice, string rowid)
        {
            DateTime? dt1 = null;

            var a = _dbStorage.cart_righe_impegnative.FindAll(ri => ri.codice == codice && ri.rowid_tar == rowid);

            if (a != null)
            {
                foreach (var item in a)
                {
                    DateTime dt = GetDataImpegnativa(item.rowid_imp);
                    // The first item is accepted through dt1 == null, because comparing with a
                    // null DateTime? gives false; after that, only strictly later dates replace
                    // dt1.
                    if (dt > dt1 || dt1 == null)
                    {
                        dt1 = dt;
                    }
                }
            }

            return dt1;
        }

        /// <summary>
        /// Returns the data_open of the first impegnativa with this rowid, so every rowid_imp
        /// passed in must exist in cart_impegnative.
        /// </summary>
        private DateTime GetDataImpegnativa(string v)
        {
            cart_impegnative c = _dbStorage.cart_impegnative.Find(imp => imp.rowid == v);

            return c.data_open;
        }

        /// <summary>
        /// Starts from fixed placeholder values and replaces all four fields only when a storage
        /// user has exactly this codice fiscale.
        /// </summary>
        private User Set_logedUser(string v)
        {
            users u = _dbStorage.users.Find(us => us.ut_cf == v);

            User s = new User();
            s.IdMw = IdMwUser.GetIdMw("U.00");
            s.CodiceFiscale = "DFUND";
            s.Cognome = string.Empty;
            s.Nome = string.Empty;

            if (u != null)
            {
                s.IdMw = IdMwUser.GetIdMw(u.userid);
                s.CodiceFiscale = u.ut_cf;
                s.Cognome = u.cognomeuser;
                s.Nome = u.nomeuser;
            }

            return s;

        }

        /// <summary>
        /// Clears the two references whether called from Dispose() or the finalizer. The cached
        /// lists stay as they are.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            _logedUser = null;
            _dbStorage = null;
        }

        /// <summary>
        /// After clearing, it suppresses the finalizer, because it has already done everything the
        /// finalizer would do.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
