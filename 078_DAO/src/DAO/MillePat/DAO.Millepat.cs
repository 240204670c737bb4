using Microsoft.Win32;
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace DAO.MillePat
{
    /// <summary>
    /// Classe per la gestione del wrapper in ActiveX per Millepat.
    /// </summary>
    class Millepat
    {
        #region Proprietà

        /// <summary>
        /// Wrapper ActiveX.
        /// </summary>
        private Type ole_millepatType;

        /// <summary>
        /// Contiene un riferimento ad un'istanza del wrapper di Millepat.
        /// </summary>
        private object ole_millepat;

        /// <summary>
        /// Restituisce un valore booleano indicante se il wrapper è connesso.
        /// </summary>
        public bool IsConnected
        {
            get { return isConnected; }
        }

        /// <summary>
        /// Imposta un valore booleano indicante se il wrapper risulta loggato oppure no.
        /// </summary>
        public bool IsLogged
        {
            set { isLogged = value; }
        }
        #endregion

        #region Costruttore

        /// <summary>
        /// Costruttore di base della classe.
        /// </summary>
        public Millepat()
        {
            // The debug flag is read once, at construction, so a registry change takes effect only
            // for new instances.
            debug = isDebug();
            // Writes a separator line so each instance's entries can be told apart in the shared
            // log file.
            this.log("##########################################################");
        }
        #endregion

        #region Metodi

        /// <summary>
        /// Restituisce un valore booleano indicante se è stata inizializzata una istanza valida del wrapper.
        /// </summary>
        /// <param name="swChiamante">Testo identificativo del chiamante.</param>
        /// <param name="idApplicazione">Identificativo dell'applicazione in uso.</param>
        /// <param name="force_connection">Forza la connessione a vero/falso.</param> 
        /// <returns>Booleano indicante il successo oppure no dell'operazione.</returns>
        public bool Init(string swChiamante, string idApplicazione, bool force_connection)
        {
            this.mwIdApplicazione = idApplicazione;
            this.mwSwChiamante = swChiamante;
            try
            {
                // Resolves the registered automation server by ProgID. If it is not registered, the
                // result is null (Mono: the lookup itself throws) and CreateInstance throws, which is caught.
                this.ole_millepatType = Type.GetTypeFromProgID("Millewin.Server");
                this.ole_millepat = Activator.CreateInstance(this.ole_millepatType);
                this.log("'ole_millepat instance: " + this.ole_millepat.ToString() + "\n");
                // The server needs an explicit "new" call after COM activation before any other
                // method is used.
                this.ole_millepatType.InvokeMember("new", BindingFlags.InvokeMethod, null, this.ole_millepat, null);
            }
            catch (Exception e)
            {
                this.log("new 'Exception: " + e.Message + "\n");
                return false;
            }
            this.log("new 'OK\n");
            // Forcing the connection marks the wrapper as connected and logged without calling
            // connetti. Disconnetti then also sends disconnetti to the server.
            if (force_connection)
            {
                this.isConnected = true;
                this.isLogged = true;
            }

            return true;
        }

        /// <summary>
        /// Esegue il login.
        /// </summary>
        /// <param name="username">Username.</param>
        /// <param name="password">Password dell'utenze.</param>
        public void Connetti(string username, string password)
        {
            // The credentials are kept so that Start can log in again after a lost connection.
            this.mwUsername = username;
            this.mwPassword = password;

            // Derives the login key from the local date, so the value changes every day and the
            // automation server has to be working from the same calendar day for the key to match.
            string faiChiave(string txt)
            {
                int ArrStep = 1, ArrPtr = 0, val;
                string mStr, Secret, Appo;
                DateTime adesso = DateTime.Now;

                mStr = "";
                // The secret is "E", then a letter from (month + day) mod 26, then "CRYPT", then a
                // letter from day mod 26. For example, on 5 March: (3 + 5) % 26 = 8 gives 'I', and
                // 5 % 26 = 5 gives 'F', so the secret is "EICRYPTF".
                Appo = "E" + Convert.ToChar(65 + ((adesso.Month + adesso.Day) % 26)) + "CRYPT" +
                        Convert.ToChar(65 + (adesso.Day % 26));
                // Uppercasing first keeps each input letter in the range 'A'..'Z', so subtracting
                // 65 gives 0..25.
                txt = txt.ToUpper();
                Secret = Appo.ToUpper();

                foreach (char myChar in txt)
                {
                    // Characters below 'A', such as digits and spaces, are dropped from the key
                    // and do not advance the secret pointer.
                    if (myChar >= 'A')
                    {
                        // Each letter is shifted by the matching secret letter, which gives a
                        // result in 0..50. Because ArrStep is fixed at 1, the value is never
                        // negative and the check below never fires. The modulo then brings it back
                        // to 0..25.
                        val = myChar - 65 + (ArrStep * (Secret[ArrPtr] - 65));
                        if (val < 0)
                            val += 26;
                        mStr += Convert.ToChar(65 + (val % 26));
                        ArrPtr++;
                        // The pointer wraps so the secret repeats across inputs longer than its
                        // length; "MWUTILITY" has 9 letters and the secret has 8.
                        if (ArrPtr == Secret.Length)
                            ArrPtr = 0;
                    }
                }
                return mStr;
            }

            string chiave = faiChiave("MWUTILITY");
            object[] paramConnetti = { username, password, chiave };
            string connessione = (string)this.ole_millepatType.InvokeMember("connetti", BindingFlags.InvokeMethod, null, this.ole_millepat, paramConnetti);
            // The password is masked in the log.
            this.log(string.Format("connetti {0},{1} '{2}\n", username, "***", connessione));
            // The server returns an empty string on success and an error text on failure. The
            // error text becomes the exception message.
            if (string.IsNullOrEmpty(connessione))
            {
                this.isConnected = true;
            }
            else
            {
                this.isConnected = false;
                throw new Exception(connessione);
            }
            // The professional handle is created only after a successful login, because NewObject
            // first checks the connection.
            this.hl_prof = this.NewObject("i_professionista", "");
        }

        /// <summary>
        /// Esegue il logout.
        /// </summary>
        public void Disconnetti()
        {
            try
            {
                // disconnetti is sent only when both flags are set. Otherwise only destroy and
                // free are sent, and only if an instance exists.
                if (this.isConnected && this.isLogged)
                {
                    this.log(string.Format("disconnetti\n"));
                    this.ole_millepatType.InvokeMember("disconnetti", BindingFlags.InvokeMethod, null, this.ole_millepat, null);
                    this.log(string.Format("destroy\n"));
                    this.ole_millepatType.InvokeMember("destroy", BindingFlags.InvokeMethod, null, this.ole_millepat, null);
                    this.log(string.Format("free\n"));
                    this.ole_millepatType.InvokeMember("free", BindingFlags.InvokeMethod, null, this.ole_millepat, null);
                    this.ReleaseComObject(ref this.ole_millepat);
                }
                else
                {
                    if (this.ole_millepat != null)
                    {
                        this.log(string.Format("destroy\n"));
                        this.ole_millepatType.InvokeMember("destroy", BindingFlags.InvokeMethod, null, this.ole_millepat, null);
                        this.log(string.Format("free\n"));
                        this.ole_millepatType.InvokeMember("free", BindingFlags.InvokeMethod, null, this.ole_millepat, null);
                        this.ReleaseComObject(ref this.ole_millepat);
                    }
                }
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                // This runs even after an exception, so a later call sees no instance and no
                // connection, and reconnects through RiconnettiSeServe.
                this.ole_millepat = null;
                this.isConnected = false;
                this.isLogged = false;
            }
        }

        /// <summary>
        /// Rilascia il wrapper Millepat.
        /// </summary>
        /// <param name="Reference">Reference a Millepat.</param>
        private void ReleaseComObject(ref Object Reference)
        {
            if (Reference == null)
            {
                return;
            }
            else
            {
                try
                {
                    // ReleaseComObject returns the remaining reference count, so the loop keeps
                    // releasing until the runtime wrapper no longer holds the server.
                    do
                    { }
                    while (System.Runtime.InteropServices.Marshal.ReleaseComObject(Reference) > 0);
                    return;
                }
                catch
                {
                    return;
                }
                finally
                {
                    // Reference is passed by ref, so the caller's field is cleared as well.
                    Reference = null;
                }
            }
        }        

        /// <summary>
        /// Restituisce un valore booleano indicante se il wrapper risulta connesso.
        /// </summary>
        /// <returns>Booleano indicante la verifica di connessione di Millepat.</returns>
        private bool VerificaSeConnesso()
        {
            // get_error is used only as a probe. Any exception, including a null instance, is read
            // as a lost connection.
            try
            {
                this.log(string.Format("verifica_connessione ( -> get_error() )\n"));
                // The return value of get_error is ignored. Only whether the call throws matters
                // here.
                this.ole_millepatType.InvokeMember("get_error", BindingFlags.InvokeMethod, null, this.ole_millepat, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Carica un nuovo paziente sul wrapper.
        /// </summary>
        /// <param name="smedicotitolare">Medico titolare.</param>
        /// <param name="scognome">Cognome.</param>
        /// <param name="snome">Nome.</param>
        /// <param name="ssesso">Sesso.</param>
        /// <param name="snascita">Data di nascita.</param>
        /// <param name="sconvenzione">Convenzione.</param>
        /// <param name="scodicefiscale">Codice fiscale.</param>
        /// <param name="scodicesanitario">Codice sanitario.</param>
        /// <returns>Esito dell'operazione.</returns>
        public string carica_nuovo(string smedicotitolare, string scognome, string snome, string ssesso,
            string snascita, string sconvenzione, string scodicefiscale, string scodicesanitario)
        {
            RiconnettiSeServe();
            object[] param = { smedicotitolare, scognome, snome, ssesso, snascita, sconvenzione, scodicefiscale, scodicesanitario };
            this.log(string.Format("carica_nuovo {0},{1},{2},{3},{4},{5},{6},{7}\n",
                smedicotitolare, scognome, snome, ssesso, snascita, sconvenzione, scodicefiscale, scodicesanitario));
            string result = (string)this.ole_millepatType.InvokeMember("carica_nuovo", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'carica_nuovo return: {0}\n", result));
            return result;
        }

        /// <summary>
        /// Si connette al wrapper e carica un nuovo elemento sul wrapper.
        /// </summary>
        /// <returns>Messaggio di risposta sulla corretta esecuzione del metodo.</returns>
        private bool Start()
        {
            // A reconnect needs the credentials stored by an earlier Connetti, so it cannot run
            // before the first login.
            if (this.mwUsername == string.Empty || this.mwPassword == string.Empty)
            {
                this.isConnected = false;
                return false;
            }
            // Init is called with force_connection false here, so a reconnect never marks itself
            // as logged and only Connetti sets the connected flag.
            if (!this.Init(this.mwSwChiamante, this.mwIdApplicazione, false))
            {
                this.isConnected = false;
                return false;
            }
            // Connetti throws when the server rejects the login. That exception propagates out of
            // Start and out of the calling method.
            this.Connetti(this.mwUsername, this.mwPassword);
            return this.isConnected;
        }

        /// <summary>
        /// Probes the server and rebuilds the instance and login if the probe fails. Callers below
        /// ignore the returned flag and go on to invoke the server anyway.
        /// </summary>
        private bool RiconnettiSeServe()
        {
            bool connessioneOk = true;
            if (!this.VerificaSeConnesso())
            {
                if (!this.Start())
                {
                    connessioneOk = false;
                }
            }
            return connessioneOk;
        }

        /// <summary>
        /// Legge un attributo.
        /// </summary>
        /// <param name="attributo">Attributo da leggere.</param>
        /// <returns>Valore dell'attributo letto.</returns>
        public string LeggiAttributo(string attributo)
        {
            RiconnettiSeServe();

            this.log(string.Format("leggi_attributo {0}\n", attributo));

            object[] parametri = { attributo };
            string valore = (string)this.ole_millepatType.InvokeMember("leggi_attributo", BindingFlags.InvokeMethod, null, this.ole_millepat, parametri);
            this.log(string.Format("'leggi_attributo return: {0}\n", valore));
            return valore;
        }

        /// <summary>
        /// Legge un attributo dell'utente loggato.
        /// </summary>
        /// <param name="attributo">Chiave dell'attributo.</param>
        /// <returns>Valore dell'attributo letto.</returns>
        public string UtenteLeggiAttributo(string attributo)
        {
            RiconnettiSeServe();
            object[] param = { attributo };
            this.log(string.Format("utente_leggi_attributo {0}\n", attributo));
            string result = (string)this.ole_millepatType.InvokeMember("utente_leggi_attributo", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'utente_leggi_attributo return: {0}\n", result));
            return result;
        }

        /// <summary>
        /// Crea un nuovo oggetto in Millepat.
        /// </summary>
        /// <param name="classe">Classe dell'oggetto Millepat.</param>
        /// <param name="parametro">Parametro da passare al wrapper per la creazione dell'oggetto.</param>
        /// <returns>Messaggio di risposta sulla corretta esecuzione del metodo.</returns>
        public string NewObject(string classe, string parametro)
        {
            RiconnettiSeServe();

            object[] param = new object[2];
            param[0] = classe;
            param[1] = parametro;
            this.log(string.Format("new_object {0}, {1}\n", classe, parametro));
            string result = (string)this.ole_millepatType.InvokeMember("new_object",
                BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'new_object return {0}\n", result));

            return result;
        }

        /// <summary>
        /// Salta il log di connessione al wrapper di Millepat.
        /// </summary>
        public void Skip()
        {
            RiconnettiSeServe();
            // skip is always sent with the string "false" as its argument.
            object[] skip = { "false" };
            this.log(string.Format("skip\n"));
            this.ole_millepatType.InvokeMember("skip", BindingFlags.InvokeMethod, null, this.ole_millepat, skip);
        }

        /// <summary>
        /// Esegue il recupero del dettaglio di un farmaco.
        /// </summary>
        /// <param name="tipo_dettaglio">Tipo dettaglio.</param>
        /// <param name="minsan">Codice minsan del farmaco.</param>
        /// <returns>Dettaglio del farmaco cercato.</returns>
        public string GetDettaglioFarmaco(string tipo_dettaglio, string minsan)
        {
            RiconnettiSeServe();

            object[] param = { tipo_dettaglio, minsan };
            this.log(string.Format("get_dettaglio_farmaci {0},{1}\n", tipo_dettaglio, minsan));
            string result = (string)this.ole_millepatType.InvokeMember("get_dettaglio_farmaci", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'get_dettaglio_farmaci return: {0}\n", result));
            return result;
        }

        /// <summary>
        /// Restituisce il valore attribuito all'opzione di un oggetto Millepat passata come parametro.
        /// </summary>
        /// <param name="oggetto">Oggetto per la ricerca.</param>
        /// <param name="opzione">Opzione dell'oggetto da considerare.</param>
        /// <returns>Valore dell'opzione richiesta.</returns>
        public string GetOpzione(string oggetto, string opzione) 
        {
            RiconnettiSeServe();

            object[] param = { oggetto, opzione };
            this.log(string.Format("get_opzione {0},{1}\n", oggetto, opzione));
            string result = (string)this.ole_millepatType.InvokeMember("get_opzione", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'get_opzione return: {0}\n", result));
            return result;
        }

        /// <summary>
        /// Restituisce il valore attribuito ad un'opzione per un associante, ossia il profilo assistito.
        /// </summary>
        /// <param name="codiceFiscaleUtente">Codice fiscale dell'utente/professionista.</param> 
        /// <param name="opzione">Opzione dell'oggetto da considerare.</param> 
        /// <returns>Valore dell'opzione richiesta.</returns>
        public string GetOpzionePerAssociante(string codiceFiscaleUtente, string opzione) 
        {
            RiconnettiSeServe();

            object[] param = { codiceFiscaleUtente, opzione };
            this.log(string.Format("get_opzione_per_associante {0},{1}\n", codiceFiscaleUtente, opzione));
            string result = (string)this.ole_millepatType.InvokeMember("get_opzione_per_associante", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'get_opzione_per_associante return: {0}\n", result));
            return result;
        }

        /// <summary>
        /// Esegue il caricamento di un oggetto in Millepat.
        /// </summary>
        /// <param name="parametri">Parametri di ricerca.</param>
        /// <param name="ordinamento">Ordinamento della ricerca.</param>
        /// <returns>Il valore di ritorno deve essere 1, se è maggiore significa che è stato restituito più di un dato.</returns>
        public int Carica(string parametri, string ordinamento)
        {
            RiconnettiSeServe();
            object[] param = { parametri, ordinamento };
            this.log(string.Format("carica {0},{1}\n", parametri, ordinamento));
            string result = (string)this.ole_millepatType.InvokeMember("carica", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'carica return: {0}\n", result));            
            // The server returns the count as text. Convert.ToInt32 throws on non-numeric text and
            // returns 0 for null.
            return Convert.ToInt32(result);
        }

        /// <summary>
        /// Esegue il caricamento di un oggetto in Millepat.
        /// </summary>
        /// <param name="Handle">Handle del wrapper.</param>
        /// <param name="Parametri">Parametri di ricerca.</param>
        /// <param name="ordinamento">Ordinamento della ricerca.</param>
        /// <returns>Esito dell'operazione.</returns>
        public string Carica(string Handle, string Parametri, string ordinamento)
        {
            // The ordinamento argument is not forwarded; only the handle, the method and the
            // parameters reach the server.
            return CallMethodPipe(Handle, "carica", Parametri);
        }

        /// <summary>
        /// Carica un nuovo oggetto nella classe selezionata.
        /// </summary>
        /// <param name="Handle">Identificativo dell'oggetto selezionato nella classe.</param>
        /// <param name="Parametri">Parametri di ricerca.</param>
        /// <returns>Esito dell'operazione.</returns>
        public string CaricaNuovo(string Handle, string Parametri)
        {
            return CallMethodPipe(Handle, "carica_nuovo", Parametri);
        }

        /// <summary>
        /// Seleziona un oggetto nella classe del wrapper.
        /// </summary>
        private void SelectSingle(string id)
        {
            RiconnettiSeServe();
            object[] param = { id };
            this.log(string.Format("select_single {0}\n", id));
            this.ole_millepatType.InvokeMember("select_single", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
        }

        /// <summary>
        /// Se l'id del paziente in ingresso è diverso a quello in elaborazione, chiama select_single.
        /// </summary>
        /// <param name="id">Id da ricercare.</param>
        public void SelectSingleLight(string id)
        {
            // The incoming id is converted by IdMwPatient, and its IdEsa form is what is compared
            // with the current "id" attribute and then selected.
            Beans.Interface.IIdMw newId = new Beans.IdMwPatient(id);
            // This skips the server round trip when the requested patient is already the current
            // one.
            if (!newId.IdEsa.Equals(this.LeggiAttributo("id")))
            {
                this.SelectSingle(newId.IdEsa);
                
            }
        }

        /// <summary>
        /// Legge un attributo della tabella cui appartiene l'oggetto passato come parametro.
        /// </summary>
        /// <param name="tabella">Tabella da cui ricavare attributo.</param>
        /// <param name="campoRichiesto">Campo da ricavare.</param>
        /// <param name="campoConosciuto">Campo chiave per la ricerca.</param>
        /// <param name="valore">Valore chiave per la ricerca.</param>
        /// <returns>Valore dell'attributo della tabella.</returns>
        public string TabelleLeggiAttributoGenericoPlus(
            string tabella, string campoRichiesto, string campoConosciuto, string valore)
        {
            RiconnettiSeServe();

            object[] parametri = { tabella, campoRichiesto, campoConosciuto, valore };
            this.log(string.Format("tabelle_leggi_attributo_generico_plus {0},{1},{2},{3}\n",
                tabella, campoRichiesto, campoConosciuto, valore));
            string valoreTrovato = (string)this.ole_millepatType.InvokeMember("tabelle_leggi_attributo_generico_plus",
                BindingFlags.InvokeMethod, null, this.ole_millepat, parametri);
            this.log(string.Format("'tabelle_leggi_attributo_generico_plus return: {0}\n", valoreTrovato));

            return valoreTrovato;
        }

        /// <summary>
        /// Metodo interno per l'esecuzione del metodo tabelle_get_resultset_per_ricerca.
        /// </summary>
        /// <param name="tabella">Nome della tabella su cui eseguire la ricerca.</param>
        /// <param name="modalita">Modalità di ricerca.</param>
        /// <param name="valore">Valore di ricerca.</param>
        /// <returns>Risultato del metodo tabelle_get_resultset_per_ricerca.</returns>
        private string InternalTabelleGetResultsetPerRicerca(string tabella, string modalita, string valore)
        {
            RiconnettiSeServe();

            object[] param = { tabella, modalita, valore };
            this.log(string.Format("tabelle_get_resultset_per_ricerca {0},{1},{2}", tabella, modalita, valore));
            string result = (string)this.ole_millepatType.InvokeMember("tabelle_get_resultset_per_ricerca", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'tabelle_get_resultset_per_ricerca return {0}", result));            
            return result;
        }

        /// <summary>
        /// Invoca il metodo azione_istantanea passandogli come parametro l'id dell'applicazione,
        /// il mittente, l'id dell'azione, i parametri necessari per l'esecuzione del metodo,
        /// e eventuali messaggi di abilitazione.
        /// </summary>
        /// <param name="idApplicazione">ID dell'applicazione.</param>
        /// <param name="mittente">Mittente.</param>
        /// <param name="idAzione">ID dell'azione.</param>
        /// <param name="parametriAzione">Parametri dell'azione.</param>
        /// <param name="eventualiMessaggiDiAbilitazione">Eventuali messaggi di abilitazione.</param>
        /// <returns>Messaggio di risposta sulla corretta esecuzione del metodo.</returns>
        public string AzioneIstantanea(string idApplicazione, string mittente, string idAzione,
            string parametriAzione, string eventualiMessaggiDiAbilitazione)
        {
            object[] param = { idApplicazione, mittente, idAzione, parametriAzione, eventualiMessaggiDiAbilitazione };
            // Only the first three arguments appear in the log line, because the format string has
            // three placeholders.
            this.log(string.Format("azione_istantanea {0},{1},{2}", idApplicazione, mittente, idAzione,
                parametriAzione, eventualiMessaggiDiAbilitazione));
            string result = (string)this.ole_millepatType.InvokeMember("azione_istantanea", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
            this.log(string.Format("'azione_istantanea return {0}", result));
            return result;
        }

        /// <summary>
        /// Restituisce come DataTable la tabella corrispondente al parametro in ingresso.
        /// </summary>
        /// <param name="tabella">Tabella su cui effettuare la ricerca.</param>
        /// <param name="modalita">Modalità di ricerca.</param>
        /// <param name="valore">Valore di ricerca.</param>
        /// <returns>Restituisce la tabella passata come parametro.</returns>
        public DataTable TabelleGetResultsetPerRicerca(string tabella, string modalita, string valore)
        {          
            // The first call, with the "?header?" value, returns the tab-separated column names.
            // CR/LF and quotes are stripped before the names become column names.
            string[] header = Regex.Split(this.InternalTabelleGetResultsetPerRicerca(tabella, modalita, "?header?").Replace("\r\n", ""), "\t");            
            DataTable dt = new DataTable(tabella);
            foreach (string head in header)
            {
                // Every column is a string. A duplicate header name makes Columns.Add throw.
                dt.Columns.Add(head.Replace("\"", ""), typeof(string));
            }

            string risultato = this.InternalTabelleGetResultsetPerRicerca(tabella, modalita, valore);
            // Rows are separated by CR/LF and fields by tabs, with quotes removed. A trailing
            // CR/LF produces an extra row holding one empty field.
            string[] righe = Regex.Split(risultato, "\r\n");
            for (int i = 0; i < righe.Length; i++)
            {
                string[] colonne = Regex.Split(righe[i].Replace("\"", ""), "\t");
                // Rows.Add with an array fills the columns in order. A row with more fields than
                // there are header columns throws.
                dt.Rows.Add(colonne);
            }
            return dt;
        }

        /// <summary>
        /// Restituisce un oggetto datatable.
        /// </summary>
        /// <param name="nome">Nome dell'oggetto.</param>
        /// <param name="filtro">Filtro di ricerca.</param>
        /// <param name="campi">Array di stringhe con i campi da estrarre.</param>
        /// <returns>Datatable con i risultati della ricerca.</returns>
        public DataTable LeggiDataTable(string nome, string filtro, string[] campi)
        {
            DataTable dt = new DataTable(nome);
            foreach (string campo in campi)
            {
                dt.Columns.Add(campo, typeof(string));
            }

            // Opens a server dataset named nome. The handle must be destroyed after use so the
            // server can release it.
            string handle = this.NewObject("i_hl_dataset", nome);
            this.CallMethodPipe(handle, "carica", filtro);
            int totale = this.RowCount(handle);
            // Server rows are numbered from 1 to rowcount, so both ends are inclusive. If the
            // count is zero, an empty table is returned.
            for (int i = 1; i <= totale; i++)
            {
                // setrow moves the server cursor; the following leggi_attributo calls read that
                // row.
                this.SetRow(handle, i.ToString());
                DataRow riga = dt.NewRow();
                foreach (string campo in campi)
                {
                    string valore = this.CallMethod(handle, "leggi_attributo", campo);
                    // Empty or null values leave the cell as DBNull rather than an empty string.
                    if (!string.IsNullOrEmpty(valore))
                    {
                        riga[campo] = valore;
                    }
                }
                dt.Rows.Add(riga);
            }
            // The dataset is destroyed only on the normal path. An exception thrown earlier leaves
            // the handle open on the server.
            this.DestroyObject(handle);

            return dt;
        }

        /// <summary>
        /// Restituisce un oggetto datatable.
        /// </summary>
        /// <param name="nome">Nome dell'oggetto.</param>
        /// <param name="filtro">Filtro di ricerca.</param>
        /// <param name="campi">Array di stringhe con i campi da estrarre.</param>
        /// <param name="post_filtro">Campi su cui filtrare i risultati.</param>
        /// <param name="post_filtro_valore">Valori attesi per i campi di filtro.</param>        
        /// <returns>Datatable con i risultati della ricerca.</returns>
        public DataTable LeggiDataTable(string nome, string filtro, string[] campi, string[] post_filtro, string[] post_filtro_valore)
        {
            DataTable dt = new DataTable(nome);
            foreach (string campo in campi)
            {
                dt.Columns.Add(campo, typeof(string));
            }

            // These copies hold each filter's effective field name and matched value for the
            // current row, so the caller's arrays are not changed.
            string[] tmp_post_filtro = new string[post_filtro.Length];
            post_filtro.CopyTo(tmp_post_filtro, 0);
            // The copy is sized by post_filtro, so post_filtro_valore must have the same length; a
            // longer array makes CopyTo throw.
            string[] tmp_post_filtro_valore = new string[post_filtro.Length];
            post_filtro_valore.CopyTo(tmp_post_filtro_valore, 0);

            string handle = this.NewObject("i_hl_dataset", nome);
            this.CallMethodPipe(handle, "carica", filtro);
            int totale = this.RowCount(handle);
            for (int i = 1; i <= totale; i++)
            {
                this.SetRow(handle, i.ToString());

                bool skip = false;
                for (int j = 0; j < post_filtro.Length; j++)
                {
                    // A leading '|' marks a multi-value filter. The prefix is removed to get the
                    // real field name.
                    string campo = post_filtro[j].StartsWith("|") ? post_filtro[j].Substring(1): post_filtro[j];
                    string valore = this.CallMethod(handle, "leggi_attributo", campo);
                    if (!post_filtro[j].StartsWith("|"))
                    {
                        // Plain filters require exact, case-sensitive equality with the server
                        // value.
                        if (!post_filtro_valore[j].Equals(valore))
                        {
                            skip = true;
                            break;
                        }
                    }
                    else 
                    {
                        // Multi-value filters list the allowed values separated by '|', with empty
                        // entries dropped. For example, "|A|B" accepts a row whose value is "A" or
                        // "B".
                        if (Array.IndexOf(
                            post_filtro_valore[j].Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries),
                            valore) == -1)
                        {
                            skip = true;
                            break;
                        }
                        else 
                        {
                            // The matched value is cached so that it can be reused when the same
                            // field is also an output column.
                            tmp_post_filtro[j] = post_filtro[j].Substring(1);
                            tmp_post_filtro_valore[j] = valore;
                        }
                    }
                }

                if (!skip)
                {
                    DataRow riga = dt.NewRow();
                    foreach (string campo in campi)
                    {
                        string valore = string.Empty;
                        // The lookup searches the original post_filtro, so a cached value is found
                        // only for plain filters. Fields filtered with a '|' prefix are read again
                        // from the server.
                        int indicePostFiltro = Array.IndexOf(post_filtro, campo);
                        if (indicePostFiltro > -1)
                        {
                            // For a plain filter the cached slot still holds the caller's expected
                            // value, which equals the server value whenever the row was not
                            // skipped.
                            valore = tmp_post_filtro_valore[indicePostFiltro];
                        }
                        else
                        {
                            valore = this.CallMethod(handle, "leggi_attributo", campo);
                        }
                        if (!string.IsNullOrEmpty(valore))
                        {
                            riga[campo] = valore;
                        }
                    }
                    dt.Rows.Add(riga);
                }
            }
            this.DestroyObject(handle);

            return dt;
        }

        /// <summary>
        /// Esegue il metodo definito nel wrapper di Millepat chiamato call_method. Permette di 
        /// eseguire un metodo effettuando il set di un parametro in ingresso.
        /// </summary>
        /// <param name="Handle">Handle ricevuto dal wrapper.</param>
        /// <param name="Metodo">Metodo da eseguire.</param>
        /// <param name="Parametro1">Valore per il primo parametro.</param>
        /// <returns>Risposta del metodo.</returns>
        string CallMethod(string Handle, string Metodo, string Parametro1)
        {
            
            RiconnettiSeServe();
            object[] method = { Handle, Metodo, Parametro1 };
            this.log(string.Format("call_method {0},{1},{2}", Handle, Metodo, Parametro1));
            string res = (string)this.ole_millepatType.InvokeMember("call_method", BindingFlags.InvokeMethod, null, this.ole_millepat, method);            
            this.log(string.Format(" 'return: {0}", res));
            return res;
        }

        /// <summary>
        /// Esegue il metodo definito nel wrapper di Millepat chiamato call_method. Permette di 
        /// eseguire un metodo effettuando il set di due parametri in ingresso.
        /// </summary>
        /// <param name="Handle">Handle ricevuto dal wrapper.</param>
        /// <param name="Metodo">Metodo da eseguire.</param>
        /// <param name="Parametro1">Valore per il primo parametro.</param>
        /// <param name="Parametro2">Valore per il secondo parametro.</param>
        /// <returns>Risposta del metodo.</returns>
        string CallMethod(string Handle, string Metodo, string Parametro1, string Parametro2)
        {
            RiconnettiSeServe();
            object[] method = { Handle, Metodo, Parametro1, Parametro2 };
            this.log(string.Format("call_method {0},{1},{2}", Handle, Metodo, Parametro1, Parametro2));
            string res = (string)this.ole_millepatType.InvokeMember("call_method", BindingFlags.InvokeMethod, null, this.ole_millepat, method);
            this.log(string.Format(" 'return: {0}\n", res));
            return res;
        }

        /// <summary>
        /// Esegue il metodo definito nel wrapper di Millepat chiamato call_method_pipe.
        /// </summary>
        /// <param name="handle">Handle ricevuto dal wrapper.</param>
        /// <param name="metodo">Metodo da chiamare.</param>
        /// <param name="parametri">Parametri passati al metodo interessato.</param>
        /// <returns>Risposta del metodo.</returns>        
        [Obsolete("Utilizzare CallMethod", false)]
        string CallMethodPipe(string handle, string metodo, string parametri)
        {
            RiconnettiSeServe();
            object[] cm = { handle, metodo, parametri };
            this.log(string.Format("call_method_pipe {0},{1},{2} '", handle, metodo, parametri));
            string risposta = (string)this.ole_millepatType.InvokeMember("call_method_pipe", BindingFlags.InvokeMethod, null, this.ole_millepat, cm);
            this.log(string.Format(" 'return: {0}\n", risposta));
            return risposta;
        }      

        /// <summary>
        /// Imposta per un oggetto nella sua classe un'opzione attuale con un nuovo valore.
        /// </summary>
        /// <param name="oggetto">Oggetto sul quale effettuare la modifica.</param>
        /// <param name="opzione">Opzione dell'oggetto.</param>
        /// <param name="valore">Valore dell'opzione.</param>
        public void SetOpzione(string oggetto, string opzione, string valore)
        {
            RiconnettiSeServe();

            object[] param = { oggetto, opzione, valore };
            this.log(string.Format("set_opzione {0},{1},{2} '", oggetto, opzione, valore));
            this.ole_millepatType.InvokeMember("set_opzione", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
        }

        /// <summary>
        /// Inserisce un certificato con testo ed eventuali allegati.
        /// </summary>
        /// <param name="Titolo">Titolo del certificato.</param>
        /// <param name="Codice">Codice del certificato.</param>
        /// <param name="Testo">Testo del contenuto.</param>
        /// <param name="Files">Eventuali files allegati.</param>
        /// <returns>Esito dell'operazione.</returns>
        public string InserisciCertificatoConAllegato(string Titolo, string Codice, string Testo, string Files)
        {
            RiconnettiSeServe();
            object[] p = {Titolo, Codice, Testo, Files};
            this.log(string.Format("inserisci_certificato_con_allegato {0},{1},{2},{3} ", Titolo, Codice, Testo, Files));
            string res = (string)this.ole_millepatType.InvokeMember("inserisci_certificato_con_allegato", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
            this.log(string.Format(" 'return: {0}\n", res));
            return res;
        }

        /// <summary>
        /// Scrive il valore del parametro passato come 3° parametro all'attributo passato come 2° parametro per un oggetto
        /// passato come 1° parametro.
        /// </summary>
        /// <param name="Handle">Oggetto sul quale andare ad impostare il valore.</param>
        /// <param name="Nome">Attributo dell'oggetto.</param>
        /// <param name="Valore">Nuovo valore dell'attributo da modificare.</param>
        public void ScriviAttributo(string Handle, string Nome, string Valore)
        {
            this.CallMethod(Handle, "scrivi_attributo", Nome, Valore);
        }

        /// <summary>
        /// Aggiorna l'oggetto passato come parametro.
        /// </summary>
        /// <param name="Handle">Oggetto da aggiornare.</param>
        public void Aggiorna(string Handle)
        {
            // An empty parameter string is sent, because aggiorna takes no arguments.
            this.CallMethodPipe(Handle, "aggiorna", "");
        }

        /// <summary>
        /// Genera un XML come file.
        /// </summary>
        /// <param name="Tipo">Identifica il tipo.</param>
        /// <param name="Parametro">Identifica il parametro.</param>
        /// <param name="Filename">Nome del file.</param>
        public void GeneraXml(string Tipo, string Parametro, string Filename)
        {
            RiconnettiSeServe();
            object[] p = { Tipo, Parametro, Filename};
            this.ole_millepatType.InvokeMember("genera_xml", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }


        /// <summary>
        /// Genera un XML restituendolo come stringa.
        /// </summary>
        /// <param name="Tipo">Tipo da generare.</param>
        /// <param name="Parametro">Parametri da passare al metodo.</param>
        /// <returns>Stringa contenente XML.</returns>
        public string GeneraXmlString(string Tipo, string Parametro)
        {
            RiconnettiSeServe();
            object[] p = { Tipo, Parametro, "" };
            // The third argument is passed as empty; this variant returns the XML as a string
            // instead of writing a file.
            return (string)this.ole_millepatType.InvokeMember("genera_xml_extract32k", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Genera la Publimpegnativa.
        /// </summary>
        /// <param name="codicePaziente">Codice paziente per la generazione della Publimpegnativa.</param>
        /// <param name="rowidImpegnativa">Rowid dell'impegnativa per la quale generare la Publimpegnativa.</param>
        /// <returns>Publimpegnativa generata.</returns>
        public string GeneraPublImpegnativaString(string codicePaziente,string rowidImpegnativa)
        {
            RiconnettiSeServe();
            object[] p = { codicePaziente,rowidImpegnativa };
            return (string)this.ole_millepatType.InvokeMember("genera_publ_impegnativa", BindingFlags.InvokeMethod, null, this.ole_millepat, p);            
        }

        /// <summary>
        /// Genera la Publimpegnativa.
        /// </summary>
        /// <param name="codicePaziente">Codice paziente per la generazione della Publimpegnativa.</param>
        /// <param name="rowidImpegnativa">Rowid dell'impegnativa per la quale generare la Publimpegnativa.</param>
        /// <param name="userid_medico_inviante_per_intestazione">UserId opzionale da passare se si vogliono utilizzare 
        /// anche Opzioni specifiche di un utente piuttosto che sempre le Opzioni su Profilo.</param>
        /// <returns>Publimpegnativa generata.</returns>
        public string GeneraPublImpegnativaStringLight(string codicePaziente, string rowidImpegnativa, string userid_medico_inviante_per_intestazione)
        {
            RiconnettiSeServe();
            object[] p = { codicePaziente, rowidImpegnativa, userid_medico_inviante_per_intestazione };
            return (string)this.ole_millepatType.InvokeMember("genera_publ_impegnativa_light", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Legge il valore dell'attributo richiesto dell'oggetto passato come parametro.
        /// </summary>
        /// <param name="Handle">Oggetto sul quale si deve andare ad effettuare la lettura.</param>
        /// <param name="Nome">Attributo da leggere.</param>
        /// <returns>Il valore dell'oggetto passato come 1° parametro.</returns>
        public string LeggiAttributo(string Handle, string Nome)
        {
            return this.CallMethod(Handle, "leggi_attributo", Nome);
        }

        /// <summary>
        /// Rimuove dalla memoria l'oggetto specificato nel parametro in ingresso.
        /// </summary>
        /// <param name="Handle">Oggetto da rimuovere dalla memoria.</param>
        public void DestroyObject(string Handle)
        {
            RiconnettiSeServe();
            object[] p = {Handle};
            // The literal "/n" characters are written as text, not as line breaks.
            this.log(string.Format("destroy_object {0} /n/n/n", Handle));
            this.ole_millepatType.InvokeMember("destroy_object", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }
             
        /// <summary>
        /// Imposta l'identificativo del Medico fonte prescrivente.
        /// </summary>
        /// <param name="IdFonte">Id del Medico.</param>
        public void ImpostaIdentificativoPrivatoFonte(string IdFonte)
        {
            RiconnettiSeServe();
            object[] p = {IdFonte};
            this.ole_millepatType.InvokeMember("imposta_identificativo_privato_fonte", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Esegue il wrapper del metodo sql_dump_string con due parametri.
        /// </summary>
        /// <param name="Certificato">Identificativo del certificato.</param>
        /// <param name="Sql">Eventuale sql da eseguire.</param>
        /// <returns>Risultato dell'esecuzione del metodo.</returns>
        public string SqlDumpString(string Certificato, string Sql)
        {
            RiconnettiSeServe();
            object[] p = { Certificato, Sql };
            return (string)this.ole_millepatType.InvokeMember("sql_dump_string", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Invia al wrapper dell'ole l'impegnativa identificata dall'id in ingresso.
        /// </summary>
        /// <param name="scodice">Codice dell'impegnativa.</param>
        /// <param name="srowid">Id dell'impegnativa da inviare.</param>
        /// <param name="tipo_ext">Campo utilizzato per il set del tipo dell'impegnativa.</param>
        /// <param name="valore">Valore per il campo Extended dell'impegnativa.</param>
        /// <returns>Risultato dell'elaborazione sul wrapper.</returns>        
        public string SetExtendedImpegnativa(string scodice, string srowid, string tipo_ext, string valore)
        {
            RiconnettiSeServe();
            object[] p = { scodice, srowid, tipo_ext, valore };
            return (string)this.ole_millepatType.InvokeMember("set_extended_per_impegnativa", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Estrae il campo Extended dell'impegnativa specificata nei parametri in ingresso.
        /// </summary>
        /// <param name="scodice">Codice dell'impegnativa.</param>
        /// <param name="srowid">Identificativo dell'impegnativa.</param>
        /// <param name="tipo_ext">Campo utilizzato per il set del tipo dell'impegnativa.</param>
        /// <returns>Valore del campo Extended dell'impegnativa specificata.</returns>        
        public string GetExtendedImpegnativa(string scodice, string srowid, string tipo_ext)
        {
            RiconnettiSeServe();
            object[] p = { scodice, srowid, tipo_ext };
            return (string)this.ole_millepatType.InvokeMember("get_extended_per_impegnativa", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Invoca il metodo tramite ole_millepat per eseguire il metodo del wrapper sql_exec.
        /// </summary>
        /// <param name="Certificato">Certificato relativo al pat.</param>        
        /// <param name="Sql">Stringa SQL da eseguire.</param>
        /// <returns>Risultato dell'esecuzione del metodo.</returns>
        public string SqlExec(string Certificato, string Sql)
        {
            RiconnettiSeServe();
            object[] p = { Certificato, Sql };
            return (string)this.ole_millepatType.InvokeMember("sql_exec", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Restituisce il valore del rowcount di un oggetto sul wrapper.
        /// </summary>
        /// <param name="handle">Oggetto sul quale si deve andare ad effettuare la lettura.</param>
        /// <returns>Il numero di righe dell'oggetto passato come 1° parametro.</returns>
        public int RowCount(string handle)
        {
            // The server returns the row count as text. Non-numeric text throws FormatException.
            return Convert.ToInt32(this.CallMethod(handle, "rowcount", ""));
        }
       
        /// <summary>
        /// Esegue il setrow sull'oggetto passato come parametro.
        /// </summary>
        /// <param name="handle">Oggetto sul quale si deve andare ad effettuare la lettura.</param>
        /// <param name="p">Riga da selezionare.</param>
        public void SetRow(string handle, string p)
        {
            this.CallMethod(handle, "setrow", p);
        }

        /// <summary>
        /// Elimina l'impegnativa dal wrapper dell'ole.
        /// </summary>
        /// <param name="codicePaziente">Codice del paziente per cui deve essere eliminata l'impegnativa.</param>
        /// <param name="rowidImpegnativa">Rowid dell'impegnativa da eliminare.</param>
        public void AbortImpegnativa(string codicePaziente, string rowidImpegnativa)
        {
            RiconnettiSeServe();
            object[] p = { codicePaziente, rowidImpegnativa };
            this.ole_millepatType.InvokeMember("abort_impegnativa", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
        }

        /// <summary>
        /// Esegue un comando sull'oggetto DAO.Millepat utilizzando come metodo il metodo inserisci_avviso.
        /// </summary>
        /// <param name="Avviso">Valore da inserire per il metodo inserisci_avviso.</param>
        public void InserisciAvviso(string Avviso)
        {
            this.EseguiComando("inserisci_avviso", Avviso);
        }

        /// <summary>
        /// Inserisce come journal il registro utilizzando il wrapper del ole con il metodo inserisci_in_registro_autorizzazione.
        /// </summary>
        /// <param name="registro">Registro da impostare utilizzando il wrapper del metodo inserisci_in_registro_autorizzazione.</param>
        public void InserisciInRegistro(string registro)
        {
            this.EseguiComando("inserisci_in_registro_autorizzazione", registro);
        }

        /// <summary>
        /// Rimuove il registro utilizzando il wrapper del ole con il metodo togli_da_registro_autorizzazione.
        /// </summary>
        /// <param name="registro">Registro da rimuovere utilizzando il wrapper del metodo togli_da_registro_autorizzazione.</param>
        public void RimuoviDaRegistro(string registro)
        {
            this.EseguiComando("togli_da_registro_autorizzazione", registro);
        }

        /// <summary>
        /// Disponibile per SQL superiori a 32k.
        /// </summary>
        /// <param name="certificato">Il certificato o identificativo per la query.</param>
        /// <param name="Sql">La query da eseguire.</param>
        /// <returns>La risposta in formato XMLTable.</returns>
        public string sql_dump_large_string(string certificato, string Sql)
        {
            string handle = string.Empty;
            string s = string.Empty;
            string risp = string.Empty;

            object[] p = { certificato, Sql };
            // The first call returns a handle; the result is then pulled in chunks through that
            // handle.
            handle = (string)this.ole_millepatType.InvokeMember("sql_dump_large_string_h", BindingFlags.InvokeMethod, null, this.ole_millepat, p);
            do
            {
                object[] p2 = { handle };
                risp = (string)this.ole_millepatType.InvokeMember("sql_dump_large_string_get", BindingFlags.InvokeMethod, null, this.ole_millepat, p2);

                s = s + risp;
            }
            while (!string.IsNullOrEmpty(risp));
            return s;
        }

        /// <summary>
        /// Esegue comandi veloci su Millepat.
        /// </summary>
        /// <param name="metodo">Metodo da eseguire.</param>
        /// <param name="valore">Parametro da passare al metodo.</param>
        public void EseguiComando(string metodo, string valore)
        {
            RiconnettiSeServe();
            // The leading "true" is a fixed flag for esegui_comando; all the quick commands in
            // this class go through here.
            object[] param = { "true", metodo, valore };
            this.ole_millepatType.InvokeMember("esegui_comando", BindingFlags.InvokeMethod, null, this.ole_millepat, param);
        }

        /// <summary>
        /// Invia un avviso per codice paziente.
        /// </summary>
        /// <param name="codici">Codici dei pazienti.</param>
        /// <param name="testo">Testo dell'avviso.</param>
        public string InserisciAvvisoPerCodicePazienti(string codici, string testo)
        {
            RiconnettiSeServe();
            object[] param = { codici, testo };
            return ((string)this.ole_millepatType.InvokeMember("inserisci_avviso_per_codice_pazienti", BindingFlags.InvokeMethod, null, this.ole_millepat, param));
        }

        /// <summary>
        /// Invia una descrizione al diario.
        /// </summary>
        /// <param name="testo">Valore da inserire come descrizione.</param>
        public string InserisciDescrizioneInDiario(string testo)
        {
            RiconnettiSeServe();
            // The note is always filed under "valutazione", with an empty second argument.
            object[] param = { "valutazione", string.Empty, testo };
            return ((string)this.ole_millepatType.InvokeMember("inserisci_descrizione", BindingFlags.InvokeMethod, null, this.ole_millepat, param));
        }

        /// <summary>
        /// Esegue l'aggiunta di un accertamento su un riepilogo.
        /// </summary>
        /// <param name="codice_prestazione">Codice della prestazione da aggiungere all'accertamento.</param>
        /// <param name="codice_problema">Codice del problema da aggiungere all'accertamento.</param>
        /// <returns>Risposta del wrapper.</returns>
        public string AggiungiAccertamento(string codice_prestazione, string codice_problema)
        {
            RiconnettiSeServe();
            object[] parametri = { codice_prestazione, codice_problema };
            this.log(string.Format("aggiungi_richiesta_accertamento {0},{1}\n", codice_prestazione, codice_problema));
            string valoreTrovato = (string)this.ole_millepatType.InvokeMember("aggiungi_richiesta_accertamento",
                BindingFlags.InvokeMethod, null, this.ole_millepat, parametri);
            this.log(string.Format("'aggiungi_richiesta_accertamento return: {0}\n", valoreTrovato));
            return valoreTrovato;
        }

        /// <summary>
        /// Inserisce un allegato con il metodo aggiungi_allegato del wrapper dell'ole.
        /// </summary>
        /// <param name="filename">Nome del file da caricare.</param>
        /// <param name="tabella">Tabella su cui si deve andare ad eseguire il caricamento dell'allegato.</param>
        /// <param name="rowid">Rowid relativo al record per il quale si deve collegare l'allegato.</param>
        /// <param name="nota">Eventuale nota per l'allegato.</param>
        /// <returns>Identificativo dell'allegato caricato.</returns>
        public string AggiungiAllegato(string filename, string tabella, string rowid, string nota)
        {
            RiconnettiSeServe();
            object[] parametri = { filename, tabella, rowid, nota }; 
            this.log(string.Format("aggiungi_allegato {0},{1},{2},{3}\n", filename, tabella, rowid, nota));
            string valoreTrovato = (string)this.ole_millepatType.InvokeMember("aggiungi_allegato",
                BindingFlags.InvokeMethod, null, this.ole_millepat, parametri);
            this.log(string.Format("'aggiungi_allegato return: {0}\n", valoreTrovato));

            return valoreTrovato;
        }

        /// <summary>
        /// Esegue la completa del setup di accertamenti.
        /// </summary>
        /// <param name="sRowid">Rowid dell'accertamento da completare.</param>
        /// <returns>Stringa vuota.</returns>
        public string CompletaAccertamentoCalcolato(string sRowid)
        {
            // The server's reply is only logged. Callers always receive an empty string.
            string risposta = "";
            object[] parametri = { sRowid };
            this.log(string.Format("CompletaAccertamentoCalcolato {0}\n",sRowid));
            string valoreTrovato = (string)this.ole_millepatType.InvokeMember("completa_accertamento_calcolato",
                BindingFlags.InvokeMethod, null, this.ole_millepat, parametri);
            this.log(string.Format("'CompletaAccertamentoCalcolato return: {0}\n", valoreTrovato));
            return risposta;
        }
        #endregion

        /// <summary>
        /// A relative path, resolved against the process working directory. The log folder must
        /// already exist, because AppendAllText does not create it.
        /// </summary>
        private string logFile = "log\\DAO.Millepat.log";

        /// <summary>
        /// Se attivo, acquisisce la stringa messaggio e la scrive in append su file di istanza logFile.
        /// </summary>
        /// <param name="message">String message.</param>
        private void log(string message)
        {
            if (debug)
            {
                try
                {
                    // Logging failures are swallowed so that the debug log can never break a call
                    // to the server.
                    File.AppendAllText(logFile, message);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Restituisce se il valore "debug" della chiave di registro corrisponde a yes.
        /// Ciò determina l'attivazione del log di istanza.
        /// </summary>
        /// <returns>Se debug tramite registry.</returns>
        private bool isDebug()
        {
            RegistryKey key = Registry.LocalMachine;
            try
            {
                // A missing key or value throws, which is caught and means debug is off. Only the
                // exact lowercase text "yes" enables it.
                if (key.OpenSubKey("SOFTWARE\\Elvetia-Teltaza").GetValue("debug").Equals("yes"))
                {
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        private bool isConnected;
        private bool isLogged;
        /// <summary>
        /// Handle of the i_professionista object created after login.
        /// </summary>
        private string hl_prof;
        private bool debug;
        private string mwUsername;
        private string mwPassword;
        private string mwSwChiamante;
        private string mwIdApplicazione;
    }
}
