/*
 * Keeps per-user attachment settings and the machine-wide image folders. The per-user settings are
 * automatic download and upload, scanner driver and default view type, stored as user_opzioni rows
 * through MilleDbStorage. The folders are values under a registry subkey in HKLM. Each database
 * method opens its own storage with the parameters given to the constructor. Setters reuse the
 * user's first row for the option key, or build a new row, and save it through SaveMillewinBeans.
 * The two automatic flags are cached per user id until the matching setter drops the cache.
 * Registry methods open regKeyOpzioni lazily through GetRegKeyACN. Errors are logged and
 * swallowed, so callers get default values.
 */
using Beans;

using Microsoft.Win32;





using MilleBridge;

using MilleBridge.DBModel;

using System;

using System.Data;

using System.Collections.Generic;

using System.IO;

using log4net;



using GestioneAllegatiLib.Tipi;



namespace GestioneAllegatiLib

{

    public class LogicImpostazioni

    {



        private log4net.ILog logger = log4net.LogManager.GetLogger(typeof(LogicImpostazioni));

        /// <summary>
        /// Cached result of GetMainPath. Null or empty means the path is resolved again;
        /// SetMainPath clears it after writing ImgDir.
        /// </summary>
        private string mainPath;

        /// <summary>
        /// Handle to the OPZIONI subkey, opened on first use by GetRegKeyACN. If opening fails it
        /// stays null, so the following GetValue or SetValue throws inside the caller's try and is
        /// only logged.
        /// </summary>
        private RegistryKey regKeyOpzioni;

        /// <summary>
        /// Connection parameters handed to every MilleDbStorage this class opens.
        /// </summary>
        private Utility.DBConnectionParams pars;

        /// <summary>
        /// Per-user cache of the automatic upload flag, keyed by IdStr. It is null until the first
        /// GetUploadAutomatico and is reset to null by SetUploadAutomatico. Only true or false are
        /// stored in it.
        /// </summary>
        private Dictionary<string,bool?> uploadAuto;

        /// <summary>
        /// Per-user cache of the automatic download flag, with the same lifecycle as uploadAuto but
        /// driven by GetDownloadAutomatico and SetDownloadAutomatico.
        /// </summary>
        private Dictionary<string, bool?> downloadAuto;



        /// <summary>
        /// Only stores the parameters; no database or registry access happens until a method is
        /// called.
        /// </summary>
        public LogicImpostazioni(Utility.DBConnectionParams dbPar)
        {

            pars = dbPar;

        }



        /// <summary>

        /// Inserisce per l'utente user ( esegue un insert o update ) l'opzione "Download Automatico" 

        /// I valori possibili del campo valore per l'opzione "Download Automatico" e:

        /// true, false

        /// </summary>

        /// <param name="user"></param>

        public void SetDownloadAutomatico(Beans.IUser utente, bool autoEnabled)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.SetDownloadAutomatico");

            try

            {

                // Holds either the user's first existing AUTO_DOWN_ALLEGATI row or a freshly built
                // one; in both cases valore and the timestamps are set below.
                user_opzioni da_aggiornare;



                using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                {

                    // The second argument is a filter fragment on the option key. If several rows
                    // match, only the first is updated.
                    List<user_opzioni> opzioni = dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'AUTO_DOWN_ALLEGATI'");

                    if (opzioni != null && opzioni.Count > 0)

                    {

                        da_aggiornare = opzioni[0];

                    }

                    else

                    {

                        // A new row gets the user id and option key here; its valore is filled in
                        // by the branch below.
                        da_aggiornare = new user_opzioni();

                        da_aggiornare.userid = utente.IdMw.IdStr;

                        da_aggiornare.opzione = "AUTO_DOWN_ALLEGATI";

                        da_aggiornare.data_upd = DateTime.Now;

                        da_aggiornare.time_last = da_aggiornare.data_upd;

                    }

                    // The flag is stored as the text "true" or "false", which
                    // GetDownloadAutomatico compares without regard to case.
                    if (autoEnabled)

                    {

                        da_aggiornare.valore = "true";

                    }

                    else

                    {

                        da_aggiornare.valore = "false";

                    }

                    da_aggiornare.data_upd = DateTime.Now;

                    da_aggiornare.time_last = da_aggiornare.data_upd;



                    // SaveMillewinBeans takes a list of bean lists, so the single row is wrapped
                    // in a one-item list inside a one-item outer list. Its return value is ignored
                    // here, unlike in SetScannerDriver.
                    List<user_opzioni> listUserOpzioni = new List<user_opzioni>() { da_aggiornare };

                    List<object> lista = new List<object>() { listUserOpzioni };

                    dbConn.SaveMillewinBeans(lista, System.DateTime.Now, System.DateTime.Now);

                }

            }

            catch (Exception ex)

            {

                // A failed lookup or save is only logged; the caller gets no signal.
                logger.Error(ex);

            }

            // The whole download cache is dropped after every attempt, successful or not, so the
            // next GetDownloadAutomatico rereads from the database for any user.
            downloadAuto = null;



        }



        /// <summary>

        /// Inserisce per l'utente user ( esegue un insert o update ) l'opzione "Upload Automatico" 

        /// I valori possibili del campo valore per l'opzione "Upload Automatico" e:

        /// true, false

        /// </summary>

        /// <param name="user"></param>

        public void SetUploadAutomatico(Beans.IUser utente, bool autoEnabled)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.SetUploadAutomatico");

            try

            {

                user_opzioni da_aggiornare;



                using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                {

                    // Same lookup as SetDownloadAutomatico but on the AUTO_UP_ALLEGATI key; the
                    // first matching row is reused.
                    List<user_opzioni> opzioni = dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'AUTO_UP_ALLEGATI'");

                    if (opzioni != null && opzioni.Count > 0)

                    {

                        da_aggiornare = opzioni[0];

                    }

                    else

                    {

                        da_aggiornare = new user_opzioni();

                        da_aggiornare.userid = utente.IdMw.IdStr;

                        da_aggiornare.opzione = "AUTO_UP_ALLEGATI";

                        da_aggiornare.data_upd = DateTime.Now;

                        da_aggiornare.time_last = da_aggiornare.data_upd;

                    }

                    if (autoEnabled)

                    {

                        da_aggiornare.valore = "true";

                    }

                    else

                    {

                        da_aggiornare.valore = "false";

                    }

                    da_aggiornare.data_upd = DateTime.Now;

                    da_aggiornare.time_last = da_aggiornare.data_upd;



                    List<user_opzioni> listUserOpzioni = new List<user_opzioni>() { da_aggiornare };

                    List<object> lista = new List<object>() { listUserOpzioni };

                    // Save result is discarded, and exceptions go to the catch below.
                    dbConn.SaveMillewinBeans(lista, System.DateTime.Now, System.DateTime.Now);

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }



            // Drops the upload cache for all users, so the new value is read back from the
            // database on the next GetUploadAutomatico.
            uploadAuto = null;

        }



        /// <summary>

        /// Prende dalla tabella OPTIONS della base dati l'impostazione di DownLoad Automatico degli Allegati, e indica se l'utente

        /// reidentificabile mediante la variabile Beans.IUser utente ha abilitato il download automatico

        /// </summary>

        /// <returns></returns>

        public bool GetDownloadAutomatico(Beans.IUser utente)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetDownloadAutomatico");

            // A null user, a null IdMw or a blank id all return false without touching the cache
            // or the database.
            if(utente==null)

            {

                return false;

            }
            if (utente.IdMw == null)

            {

                return false;

            }
            if (string.IsNullOrWhiteSpace( utente.IdMw.IdStr ))

            {

                return false;

            }
            // The cache is built lazily here, including after a setter has reset it to null.
            if (downloadAuto == null)

            {

                downloadAuto = new Dictionary<string, bool?>();

            }



            // Only a cache miss queries the database. A hit returns the stored value even if the
            // row was changed elsewhere since it was read.
            if (!downloadAuto.ContainsKey(utente.IdMw.IdStr))

            {

                try

                {

                    using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                    {

                        // Starts empty, so a user with no rows ends up with false.
                        string valore = "";

                        foreach (user_opzioni opzione in dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'AUTO_DOWN_ALLEGATI'"))

                        {

                            // The last non-empty value among the returned rows wins. For example,
                            // rows "true", "" and "false" give "false".
                            if (!string.IsNullOrEmpty( opzione.valore ))

                            {

                                valore = opzione.valore;

                            }

                        }
                        // Matching ignores case, so "TRUE" or "True" enable the flag; any other
                        // text, such as "1" or "yes", disables it.
                        if (!string.IsNullOrEmpty( valore ) && valore.ToLowerInvariant() == "true")

                        {

                            downloadAuto.Add(utente.IdMw.IdStr, true);

                        }

                        else

                        {

                            downloadAuto.Add(utente.IdMw.IdStr, false);

                        }



                    }

                }

                catch (Exception ex)

                {

                    logger.Error(ex);

                    // The Add calls are the last steps inside the try, so the key can already
                    // exist only if the failure came after them. False is cached so later calls do
                    // not retry the database for this user until a setter clears the cache.
                    if (!downloadAuto.ContainsKey(utente.IdMw.IdStr))

                    {

                        downloadAuto.Add(utente.IdMw.IdStr, false);

                    }

                }

            }



            // Every path above leaves the key present, and only true or false are ever stored, so
            // .Value always has a value here.
            return downloadAuto[utente.IdMw.IdStr].Value;

        }



        /// <summary>

        /// Prende dalla tabella OPTIONS della base dati l'impostazione di Upload Automatico degli Allegati, e indica se l'utente

        /// reidentificabile mediante la variabile Beans.IUser utente ha abilitato il download automatico

        /// </summary>

        /// <returns></returns>

        public bool GetUploadAutomatico(Beans.IUser utente)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetUploadAutomatico");

            if (utente == null)

            {

                return false;

            }
            if (utente.IdMw == null)

            {

                return false;

            }
            if (string.IsNullOrWhiteSpace( utente.IdMw.IdStr ))

            {

                return false;

            }
            if (uploadAuto == null)

            {

                uploadAuto = new Dictionary<string, bool?>();

            }



            if (!uploadAuto.ContainsKey(utente.IdMw.IdStr))

            {

                try

                {

                    using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                    {

                        string valore = "";

                        // Same read as GetDownloadAutomatico on AUTO_UP_ALLEGATI: the last
                        // non-empty valore wins, and only "true" in any case enables the flag.
                        foreach (user_opzioni opzione in dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'AUTO_UP_ALLEGATI'"))

                        {

                            if (!string.IsNullOrEmpty( opzione.valore ))

                            {

                                valore = opzione.valore;

                            }

                        }

                        if (!string.IsNullOrEmpty( valore ) && valore.ToLowerInvariant() == "true")

                        {

                            uploadAuto.Add(utente.IdMw.IdStr, true);

                        }

                        else

                        {

                            uploadAuto.Add(utente.IdMw.IdStr, false);

                        }

                    }

                }

                catch (Exception ex)

                {

                    logger.Error(ex);

                    // On a read failure false is cached for this user, so the database is not
                    // queried again until SetUploadAutomatico resets the cache.
                    uploadAuto.Add(utente.IdMw.IdStr, false);

                }

            }



            // Returns the cached flag. The key was added above on every path that reaches this
            // line.
            return uploadAuto[utente.IdMw.IdStr].Value;

        }



        /// <summary>

        /// Prende l'opzione per l'utente utente che indica quale driver di scanner utilizzare 

        /// se 0 DIGIMID

        /// se 1 WIA

        /// se 2 TWAIN e 64bit

        /// </summary>

        /// <param name="utente"></param>

        /// <returns></returns>

        public int GetScannerDriver(Beans.IUser utente)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetScannerDriver");

            // Default returned when there is no row, the value is not recognised, or an exception
            // occurs.
            int driver = 0;

            try

            {

                using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                {

                    user_opzioni da_aggiornare = null;



                    // A null user or IdMw throws here inside the try, so the method logs and
                    // returns 0.
                    var opzioni = dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'SCANNER_DRIVER'");

                    if (opzioni != null && opzioni.Count > 0)

                    {



                        da_aggiornare = opzioni[0];



                        // Only the exact strings "1", "2" and "0" are mapped. For example, " 2" or
                        // "3" leave the default 0.
                        if(da_aggiornare.valore == "1" )

                        {

                            driver = 1;

                        }

                        else if (da_aggiornare.valore == "2")

                        {

                            driver = 2;

                        }

                        else if (da_aggiornare.valore == "0")

                        {

                            driver = 0;

                        }

                    }

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }



            return driver;



        }



        /// <summary>

        /// Setta per l'utente il driver di scansione

        /// </summary>

        /// <param name="utente"></param>

        /// <param name="usaWia"></param>

        public int SetScannerDriver(Beans.IUser utente, int usaWia)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.SetScannerDriver");

            // Stays -1 only when an exception is caught; otherwise it carries the value returned
            // by SaveMillewinBeans.
            int esito = -1;

            try

            {

                using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                {

                    user_opzioni da_aggiornare;



                    var opzioni = dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'SCANNER_DRIVER'");

                    if (opzioni != null && opzioni.Count > 0)

                    {

                        da_aggiornare = opzioni[0];



                    }

                    else

                    {

                        // A new row gets user id and option key here; its timestamps are set below
                        // together with the value.
                        da_aggiornare = new user_opzioni();

                        da_aggiornare.userid = utente.IdMw.IdStr;

                        da_aggiornare.opzione = "SCANNER_DRIVER";

                    }



                    // Only 1 and 2 are kept. Any other number, such as 5 or -1, is stored as "0",
                    // which GetScannerDriver reads back as 0.
                    if (usaWia == 1)

                    {

                        da_aggiornare.valore = "1";

                    }

                    else if (usaWia == 2)

                    {

                        da_aggiornare.valore = "2";

                    }

                    else

                    {

                        da_aggiornare.valore = "0";

                    }



                    da_aggiornare.data_upd = DateTime.Now;

                    da_aggiornare.time_last = da_aggiornare.data_upd;



                    List<user_opzioni> listUserOpzioni = new List<user_opzioni>() { da_aggiornare };

                    List<object> lista = new List<object>() { listUserOpzioni };

                    // The save result is passed back to the caller, unlike the automatic-flag
                    // setters.
                    esito = dbConn.SaveMillewinBeans(lista, System.DateTime.Now, System.DateTime.Now) ;

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            return esito;

        }



        /// <summary>
        /// Stores the view type under DEFAULT_VISUAL_ATT, reusing the first existing row or
        /// creating one. It returns the save result, or -1 after a logged exception.
        /// </summary>
        public int SetTipoVisualizzazione(Beans.IUser utente, TipiVisualizzazione tipiVisualizzazione)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.SetTipoVisualizzazione");

            int esito = -1;

            try

            {

                using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                {

                    user_opzioni da_aggiornare;



                    var opzioni = dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'DEFAULT_VISUAL_ATT'");

                    if (opzioni != null && opzioni.Count > 0)

                    {

                        da_aggiornare = opzioni[0];



                    }

                    else

                    {

                        da_aggiornare = new user_opzioni();

                        da_aggiornare.userid = utente.IdMw.IdStr;

                        da_aggiornare.opzione = "DEFAULT_VISUAL_ATT";

                    }



                    // pagina becomes "1" and centoPerCento "2"; every other value, larghezza
                    // included, is saved as "0".
                    if (tipiVisualizzazione == TipiVisualizzazione.pagina)

                    {

                        da_aggiornare.valore = "1";

                    }

                    else if (tipiVisualizzazione == TipiVisualizzazione.centoPerCento)

                    {

                        da_aggiornare.valore = "2";

                    }

                    else

                    {

                        da_aggiornare.valore = "0";

                    }



                    da_aggiornare.data_upd = DateTime.Now;

                    da_aggiornare.time_last = da_aggiornare.data_upd;



                    List<user_opzioni> listUserOpzioni = new List<user_opzioni>() { da_aggiornare };

                    List<object> lista = new List<object>() { listUserOpzioni };

                    esito = dbConn.SaveMillewinBeans(lista, System.DateTime.Now, System.DateTime.Now);

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            return esito;

        }



        /// <summary>
        /// Reverses SetTipoVisualizzazione. "1" gives pagina and "2" gives centoPerCento; "0", any
        /// other text, a missing row or an error all give larghezza, so a saved larghezza reads
        /// back unchanged.
        /// </summary>
        public TipiVisualizzazione GetTipoVisualizzazione(Beans.IUser utente)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetTipoVisualizzazione");

            TipiVisualizzazione tipiVisualizzazione = TipiVisualizzazione.larghezza;

            try

            {

                using (MilleDbStorage dbConn = new MilleDbStorage(pars))

                {

                    var opzioni = dbConn.GetGenericUserOpzioni(utente.IdMw.IdStr, " opzione = 'DEFAULT_VISUAL_ATT'");

                    if (opzioni != null && opzioni.Count > 0)

                    {

                        if(opzioni[0].valore == "1")

                        {

                            tipiVisualizzazione = TipiVisualizzazione.pagina;

                        }

                        else if (opzioni[0].valore == "2")

                        {

                            tipiVisualizzazione = TipiVisualizzazione.centoPerCento;

                        }

                        else

                        {

                            tipiVisualizzazione = TipiVisualizzazione.larghezza;

                        }

                    }

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            return tipiVisualizzazione;

        }







        /// <summary>

        /// Prende dal registro di sistema in "SOFTWARE\Elvetia-Teltaza\OPZIONI" la chiave OPZIONI

        /// e la assegna alla variabile privata regKeyOpzioni

        /// </summary>

        private void GetRegKeyACN()

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetRegKeyACN");

            try

            {



                // Works on HKLM, so the keys and values are shared by every user of the machine.
                RegistryKey regKeyLocal = Microsoft.Win32.Registry.LocalMachine;

                // Both keys are opened writable when HKLM allows it. Without write access OPZIONI
                // is opened read-only. Other failures are only logged and leave regKeyOpzioni null.
                RegistryKey milleWinKey;
                try
                {
                    milleWinKey = regKeyLocal.OpenSubKey("SOFTWARE\\Elvetia-Teltaza", true);

                    regKeyOpzioni = regKeyLocal.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\OPZIONI", true);
                }
                catch (System.Security.SecurityException)
                {
                    regKeyOpzioni = regKeyLocal.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\OPZIONI", false);
                    return;
                }

                // When OPZIONI does not exist yet but the parent key opened writable, the subkey
                // is created and then reopened writable.
                if (regKeyOpzioni == null)

                {

                    milleWinKey.CreateSubKey("OPZIONI");

                    regKeyOpzioni = regKeyLocal.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\OPZIONI", true);

                }



            }

            catch (Exception ex)

            {

                // Any failure here is only logged, so callers find regKeyOpzioni still null and
                // fail on their next registry call.
                logger.Error(ex);

            }



        }



        /// <summary>

        /// Estrae la directory eseguibili di Th@ e la trasforma in una DIR valida per la directory immagini

        /// non modifica la struttura della exe path

        /// </summary>

        //Utilizzata principalmente per le impostazioni all'inizio del programma Millewin

        //se non sono valorizzate le chiavi necessari nel registro di windows

        private string GetAppPath()

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetAppPath");

            string appPath = null;

            try

            {

                // The key is opened writable even though it is only read. If that is refused, the
                // exception is logged and the fallback below applies.
                RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\MILLEWIN.EXE", true);

                if (key != null)

                {

                    object valore = key.GetValue("Path");

                    if (valore != null)

                    {

                        string strValore = valore.ToString();

                        if (!string.IsNullOrEmpty(strValore))

                        {

                            // The Path value can list several folders separated by ';', and only
                            // the first is used. For example, "C:\A;C:\B" gives "C:\A".
                            if (strValore.Contains(";"))

                            {

                                appPath = strValore.Substring(0, strValore.IndexOf(";"));

                            }

                            else

                            {

                                appPath = strValore;

                            }



                        }

                    }

                }

                if (!string.IsNullOrEmpty(appPath))

                {

                    // A folder that does not exist on disk is discarded so the fallback below is
                    // used.
                    if (!Directory.Exists(appPath))

                    {

                        appPath = null;

                    }

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            try

            {

                if (string.IsNullOrEmpty(appPath))

                {

                    // Fallback is the base directory of the running application domain.
                    appPath = AppDomain.CurrentDomain.BaseDirectory;

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            // Null is returned only if both the registry step and the fallback fail.
            return appPath;

        }



        /// <summary>

        /// Principale percorso di immagini, allegati, referti scannerizzati, logo e firme in Millewin ( è il campo imgDir )

        /// In quest'ordine

        /// 1 estrae il percorso dal registro

        /// 2 lo estrae dalla path delle eseguibilii

        /// </summary>

        /// <returns></returns>

        public string GetMainPath()

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetMainPath");

            // A cached non-empty path is returned without touching the registry.
            if (!string.IsNullOrEmpty(mainPath))

            {

                return mainPath;

            }

            string path = "";

            try

            {



                if (regKeyOpzioni == null)

                {

                    GetRegKeyACN();

                }

                path = GetMainPathFromRegistry();

                // An empty or missing ImgDir is replaced by "<application path>\Immagini", which
                // is written back so later reads find it. SetMainPath clears mainPath, and the
                // assignment just below refills it.
                if (string.IsNullOrEmpty(path))

                {

                    // If GetAppPath returned null, Path.Combine throws, and the catch below
                    // returns an empty string.
                    path = Path.Combine(GetAppPath(), "Immagini");

                    SetMainPath(path);

                }

                mainPath = path;



            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            // After an exception mainPath is not set, so the next call tries the registry again.
            return path;

        }



        /// <summary>

        /// Legge il percorso principale dal valore ImgDir del registro

        /// </summary>

        /// <returns></returns>

        public string GetMainPathFromRegistry()

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.GetMainPathFromRegistry");

            string path = "";

            try

            {

                if (regKeyOpzioni == null)

                {

                    GetRegKeyACN();

                }

                // If the key could not be opened, this throws inside the try and the method
                // returns an empty string.
                object valore = regKeyOpzioni.GetValue("ImgDir");

                // A missing value gives an empty string. A rooted value is returned as is by
                // Path.Combine; for example, ImgDir "D:\Img" stays "D:\Img" whatever the
                // application path is.
                if (valore != null)

                {

                    // A relative folder is taken under the application path, as the default is.
                    path = valore.ToString().Length == 0 ? "" : Path.Combine(GetAppPath(), valore.ToString());

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            return path;

        }



        /// <summary>

        /// Prende le ulteriori path di nel valore imgScr1 che sono riferimenti aggiuntivi per allegati, scansioni e loghi

        /// </summary>

        public List<string> SavedPaths()

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.SavedPaths");

            List<string> scrpath = new List<string>();

            try

            {

                if (regKeyOpzioni == null)

                {

                    GetRegKeyACN();

                }

                // imgscr1 holds the additional folders as one ';'-separated string.
                object valore = regKeyOpzioni.GetValue("imgscr1");

                if (valore != null)

                {

                    string val = valore.ToString();

                    // A blank value seeds the registry with the default "Immagini" folder, but
                    // this call still returns an empty list. SetAdditionalPath calls back into
                    // SavedPaths only when the value is not blank, so the two methods cannot
                    // recurse endlessly.
                    if (string.IsNullOrWhiteSpace(val))

                    {

                        string pathImmagini = Path.Combine(GetAppPath(), "Immagini");

                        SetAdditionalPath(new List<string>() { pathImmagini });

                    }

                    else

                    {

                        // Splits on ';' and upper-cases each entry invariantly. For example,
                        // "c:\a;d:\b;" gives "C:\A" and "D:\B", because a trailing ';' leaves
                        // nothing to add, while "a;;b" gives "A", "" and "B".
                        while (val.Contains(";"))

                        {

                            string singoloValore = val.Substring(0, val.IndexOf(";"));

                            scrpath.Add(singoloValore.ToUpperInvariant());

                            val = val.Substring(val.IndexOf(";") + 1);

                        }

                        if (val.Length > 0)

                        {

                            scrpath.Add(val.ToUpperInvariant());

                        }

                    }

                }

                else

                {

                    // A missing value is seeded the same way as a blank one, and the returned list
                    // is empty.
                    string pathImmagini = Path.Combine(GetAppPath(), "Immagini");

                    SetAdditionalPath(new List<string>() { pathImmagini });

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            return scrpath;

        }



        /// <summary>

        /// Setta la path di default allegati, loghi, scansioni, alle varie path da riga di comando in Th@alassa

        /// </summary>

        /// <param name="paths"></param>

        public void SetAdditionalPath(List<string> paths)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.SetAdditionalPath");

            try

            {

                string savedPaths = null;

                if (regKeyOpzioni == null)

                {

                    GetRegKeyACN();

                }

                object valore = regKeyOpzioni.GetValue("imgscr1");

                if (valore != null)

                {

                    savedPaths = valore.ToString();

                }

                // With nothing saved, every non-empty path is written followed by ';'. For
                // example, "C:\A" and "D:\B" give "C:\A;D:\B;".
                if (string.IsNullOrWhiteSpace(savedPaths))

                {

                    string newValue = "";

                    foreach (string path in paths)

                    {

                        if (!string.IsNullOrEmpty(path))

                        {

                            newValue += path + ";";

                        }

                    }

                    savedPaths = newValue;



                    regKeyOpzioni.SetValue("imgscr1", newValue, RegistryValueKind.String);



                }

                else

                {

                    // SavedPaths returns upper-cased entries, so the check below ignores case and
                    // a path that differs only in case is not added again.
                    List<string> savPaths = SavedPaths();

                    bool scrivereSuDb = false;

                    foreach (string path in paths)

                    {

                        if (!savPaths.Contains(path.ToUpperInvariant()))

                        {

                            scrivereSuDb = true;

                            // New paths are appended in their original case, with a ';' inserted
                            // only when the saved string lacks one. For example, "C:\A;" plus
                            // "d:\b" gives "C:\A;d:\b", with no trailing separator.
                            if (!(savedPaths.EndsWith(";")))

                            {

                                savedPaths += ";";

                            }

                            savedPaths += path;

                        }

                    }

                    // The registry is written only when at least one new path was appended.
                    if (scrivereSuDb)

                    {

                        regKeyOpzioni.SetValue("imgscr1", savedPaths, RegistryValueKind.String);

                    }

                }

            }

            catch (Exception ex)

            {

                logger.Error(this, ex);

            }

        }



        /// <summary>

        /// Setta la path di default, che serve per allegati, scansioni, loghi

        /// </summary>

        /// <param name="path"></param>

        public bool SetMainPath(string pathMain)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.SetMainPath");

            bool result = false;

            try

            {

                // A null or empty path writes nothing and returns false.
                if (!String.IsNullOrEmpty(pathMain))

                {

                    if (regKeyOpzioni == null)

                    {

                        GetRegKeyACN();

                    }

                    // Stored as given. GetMainPathFromRegistry later combines it with the
                    // application path, so a relative value ends up under that folder.
                    regKeyOpzioni.SetValue("ImgDir", pathMain, RegistryValueKind.String);

                    //Invalida la precedente mainPath

                    mainPath = null;

                    // True only after the registry write succeeded.
                    result = true;

                }

            }

            catch (Exception ex)

            {

                logger.Error(ex);

            }

            return result;

        }



        /// <summary>

        /// Elimina una specifica path dalla chiave imgScr1 di Th@

        /// in cui vengono inserite le varie directory per allegati, scansioni e references

        /// </summary>

        /// <param name="paths"></param>

        public void DeleteAdditionalPath(string paths)

        {

            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.LogicImpostazioni.DeleteAdditionalPath");

            try

            {

                string savedPaths = null;

                if (regKeyOpzioni == null)

                {

                    GetRegKeyACN();

                }

                object valore = regKeyOpzioni.GetValue("imgscr1");

                if (valore != null)

                {

                    savedPaths = valore.ToString();

                }

                // With no saved value there is nothing to remove and the registry is left
                // untouched.
                if (!string.IsNullOrEmpty(savedPaths))

                {

                    // The list is rebuilt from SavedPaths, so kept entries are written back
                    // upper-cased.
                    List<string> savPaths = SavedPaths();

                    List<string> newPaths = new List<string>();

                    foreach (string path in savPaths)

                    {

                        // Matching ignores case and removes every equal entry. For example,
                        // deleting "c:\A" from "C:\a;D:\B" leaves "D:\B".
                        if (path.ToUpperInvariant() != paths.ToUpperInvariant())

                        {

                            newPaths.Add(path);

                        }

                    }

                    string newValue = "";

                    foreach (string path in newPaths)

                    {

                        newValue += path + ";";

                    }

                    // The value is rewritten with each kept entry followed by ';', even when no
                    // entry matched the path to delete.
                    regKeyOpzioni.SetValue("imgscr1", newValue, RegistryValueKind.String);



                }



            }

            catch (Exception ex)

            {

                logger.Error(this, ex);

            }

        }

    }



}
