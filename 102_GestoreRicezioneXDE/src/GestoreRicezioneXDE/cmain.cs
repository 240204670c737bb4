/*
 * COM-visible entry point with a fixed GUID and no generated class interface. Ricevi and RiceviEst
 * check the user and the registry settings, then open the GestoreRicezione dialog.
 * ConfermaImportazione parses a list of file confirmations and sends them through ConfermaForm.
 * All of them talk to the rest of the program through the shared Settings singleton, whose
 * risultato and stato a caller reads afterwards through lasterror and StatoRicezione. Ricevi,
 * RiceviEst and ConfermaImportazione return true on every path that returns, so success must be
 * read from those getters or from the log.
 */
using System;
using PluginLoading;
using System.Diagnostics;
using System.IO;
using RegistryAccess;
using System.Linq;
using System.Runtime.InteropServices;
using MilleBridge;
using System.Reflection;
using Elvetia.Log;
using log4net;
using Elvetia.NORVATEC.Framework;
using System.Windows.Forms;
using Utility;
using System.Collections.Generic;
using Beans;
using MilleBridge.DBModel;
using Elvetia.Millewin.Contract;

namespace GestoreRicezioneXDE
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("21B9B82A-9130-4C9D-83C7-CD1D6E71C59E")]
    public class cmain
    {
        /// <summary>
        /// Static, so each new instance re-points this shared logger in its constructor.
        /// </summary>
        private static ILog logger;
        /// <summary>
        /// Cached per instance: RiceviInternal loads the stored credential only while this is null,
        /// so a non-null value already set by RiceviEst skips the second lookup.
        /// </summary>
        private String password;
        /// <summary>
        /// Registers the file logger from log4net_cfg/companion.log4net.xml under the application
        /// base directory, then gets the named logger that every method and the forms created here
        /// use.
        /// </summary>
        public cmain()
        {
            string appPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net_cfg");
            string filePath = Path.Combine(appPath, "companion.log4net.xml");

            LoggerManager.AddToLogger("filelog", new FileInfo(filePath));

            logger = log4net.LogManager.GetLogger("filelog", "GestoreConferme");
            logger.Info("Avvio ");
        }

        /// <summary>
        /// Passes no plugin, so the disconnect step at the end of RiceviInternal is skipped.
        /// </summary>
        public bool Ricevi(string strCodiceUtente, string strDestinationFolder)
        {
            return RiceviInternal(strCodiceUtente, strDestinationFolder, null);
        }


        /// <summary>
        /// Checks run in order, and the first failure shows a message and returns. The user must
        /// exist for the given code, the debug-mode credential check must pass, and then the three
        /// registry values must be valid. Only then are the user code and destination folder stored
        /// in Settings with mode "D", and the receive dialog is shown modally. Any exception is
        /// caught and logged only at Debug level, and the method still returns true.
        /// </summary>
        private bool RiceviInternal(string strCodiceUtente, string strDestinationFolder, IMillewin millePlugin)
        {

            try
            {
                logger.Debug("Parametri ricevuti:" + strCodiceUtente + "-" + strDestinationFolder);

                // Fetched up front but validated only after the user checks below.
                String utenteInserito = RegistryReader.GetInstance().GetBasePath();
                String marchio = RegistryReader.GetInstance().GetEdition();
                String fileVersione = RegistryReader.GetInstance().GetVersion();
                String utenteEmpty = "null";
                String userEmpty = "";
                String checkError = "";

                MilleDbStorage mds = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
                // Lookup is by the code passed in; RiceviEst supplies the holder's ut_cf here.
                users u = mds.LoadUserInfoByCF(strCodiceUtente);

                if (u==null)
                {
                    String ctxtErrore = "E' Necessario selezionare un utente prima di utilizzare questo strumento. Invocazione non autorizzata.";
                    MessageBox.Show(ctxtErrore, "FSE - Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    logger.Error(ctxtErrore);
                    return true;
                } 

                /***** FSE2 ******/
                if (RegistryReader.GetInstance().IsDebugEnabled() && password == null)
                {
                    password = Functions.Load_rrs_credential(mds, u.userid);
                    if (!String.IsNullOrEmpty(password))
                    {
                        String msgErroreFse2 = "Rese non disponibili, occorre richiedere un nuovo PIN FSE2.";
                        MessageBox.Show(msgErroreFse2, "FSE - Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        logger.Error(msgErroreFse2);
                        Norvatec norvatec = new Norvatec();
                        norvatec.OpenCloudConfiguration(u.ut_cf, "FSE_SSO_RESET_PSWD");
                        return true;
                    }
                }
                /***** FSE2 ******/


                logger.Debug("Validazione parametri");
                // Each value is rejected when it is null or empty, or when it is "null" or empty
                // after trimming and lower-casing, so " NULL " and "   " both fail. The nesting
                // means only the first failing value is reported.
                if (string.IsNullOrEmpty(utenteInserito) || utenteInserito.Trim().ToLower().Equals(utenteEmpty) || utenteInserito.Trim().ToLower().Equals(userEmpty))
                {
                    checkError = "Credenziali non impostate";
                }

                if(checkError.Length==0)
                { 
                    if (string.IsNullOrEmpty(marchio) || marchio.Trim().ToLower().Equals(utenteEmpty) || marchio.Trim().ToLower().Equals(userEmpty))
                    {
                        checkError = "Marchio non valido";
                    }

                    if (checkError.Length == 0)
                    {
                        if (string.IsNullOrEmpty(fileVersione) || fileVersione.Trim().ToLower().Equals(utenteEmpty) || fileVersione.Trim().ToLower().Equals(userEmpty))
                        {
                            checkError = "File non valido";
                        }
                    }
                }

                if (checkError.Length > 0)
                {  
                    // A validation failure ends the call before Settings is written, so values
                    // from an earlier call stay in place.
                    MessageBox.Show("Errore: parmetro/i di avvio non valido/i. " + checkError + "." + Environment.NewLine + "Verificare la configurazione." + Environment.NewLine + "Contattare l'assistenza.");
                    return true;
                }

                logger.Debug("Lancio la video con credenziali:" + strCodiceUtente + "-" + strDestinationFolder);
                Settings.Instance.utente_codicefiscale = strCodiceUtente;
                Settings.Instance.strDestinationFolder = strDestinationFolder;
                // Mode "D" makes ConfermaManager build confirmation URLs from the GetTertiaryPath
                // base.
                Settings.Instance.modalita = "D";

                GestoreRicezione frm = new GestoreRicezione(logger);
                // Blocks until the user closes the receive window.
                frm.ShowDialog();
                if (millePlugin != null)
                {
                    millePlugin.Disconnetti();
                }
                logger.Info("Fine correttamente ");
            }
            catch (Exception e)
            {
                logger.Debug("Errore: " + Environment.NewLine + e.Message + e.StackTrace);
            }

            return true;
        }


        /// <summary>
        /// Collects the user record of each associate linked to the holder, in the order
        /// GetAssociantiFromTitolare yields them; the holder is not added.
        /// </summary>
        private IList<users> getAssociati(MilleDbStorage mds, users u)
        {
            IList<users> secondari = new List<users>();

            foreach (Figura figura in mds.GetAssociantiFromTitolare(u.userid))
            {
                users medico = mds.LoadUserInfo(figura.CodiceMedico.IdStr);
                secondari.Add(medico);
            }
            return secondari;
        }

        /// <summary>
        /// Looks the holder up by nickname and builds the sorted associate list. It puts that list,
        /// the holder's display name and sPassword into Settings, then continues through
        /// RiceviInternal with the holder's ut_cf. An unknown nickname, or a non-empty stored
        /// credential in debug mode, ends the call with a message before Settings is changed.
        /// </summary>
        public bool RiceviEst(string sNomepass,string sPassword, string strDestinationFolder)
        {
            MilleDbStorage mds = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
            users u = mds.GetUserFromNickname(sNomepass);
            IList<users> associati = null;
            if (u != null)
            {
                associati = getAssociati(mds, u);
                if (RegistryReader.GetInstance().IsDebugEnabled())
                {
                    logger.Debug("Cloud configuration session");
                    password = Functions.Load_rrs_credential(mds, u.userid);
                    if (!String.IsNullOrEmpty(password))
                    {
                        Show_Cloud_Warning(u);
                        return true;
                    }
                }
            }
            else
            {
                MessageBox.Show("Utente non trovato, impossibile avviare il contesto. Selezionare un utente prima di utilizzare il componente.", "FSE - Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return true;
            }

            List<Associato> der = new List<Associato>();
            logger.Debug("-associati:");
            foreach (users ass in associati)
            {
                logger.Debug("-cf:" + ass.ut_cf);
                // Null names become empty strings, so neither the sort key nor ToString sees null.
                String sCognome = ass.cognomeuser == null ? "" : ass.cognomeuser;
                String sNome = ass.nomeuser == null ? "" : ass.nomeuser;
                String sRiga = sCognome + " " + sNome;
                logger.Debug("-stringa:" + sRiga);

                Associato od = new Associato();
                od.cfis = ass.ut_cf;
                od.cognome = sCognome;
                od.nome = sNome;

                der.Add(od);
            }
            logger.Debug("Aggiungo il titolare");
            List<Associato> ordine = new List<Associato>();
            // Sorted on the single key "cognome nome", so surname decides first and name breaks
            // ties; for example "B A" comes before "B C".
            foreach (Associato t in der.OrderBy(i => i.cognome + " " + i.nome).ToList())
            {
                ordine.Add(t);
            }

            Settings.Instance.password = sPassword;
            Settings.Instance.list_associati = ordine;
            // Null parts become empty, so a holder with only a surname gets a trailing space.
            Settings.Instance.utente_nominativo = (u.cognomeuser == null ? "" : u.cognomeuser) + " " + (u.nomeuser == null ? "" : u.nomeuser);
            
            String codiceFiscale = u.ut_cf;

            return RiceviInternal(codiceFiscale, strDestinationFolder, null);
        }

        /// <summary>
        /// Shows the same message and makes the same reset call as the FSE2 branch in
        /// RiceviInternal, but writes no log entry.
        /// </summary>
        private void Show_Cloud_Warning(users u)
        {
            MessageBox.Show("Rese non disponibili, occorre richiedere un nuovo PIN FSE2.", "FSE - Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            Norvatec norvatec = new Norvatec();
            norvatec.OpenCloudConfiguration(u.ut_cf, "FSE_SSO_RESET_PSWD");
        }

        /// <summary>
        /// Names the current thread "MePA" only when it has no name, because setting a name on an
        /// already named thread can throw. It then logs the executing assembly's file version.
        /// </summary>
        private void FileConsoleLogger()
        {
            RegistryReader.GetInstance().GetBasePath();
            if (string.IsNullOrEmpty(System.Threading.Thread.CurrentThread.Name))
            {
                System.Threading.Thread.CurrentThread.Name = "MePA";
            }

            string version = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
            logger.Info(String.Format("Avvio gestore conferme companion version: {0}", version));
        }



        /// <summary>
        /// Lista holds '|'-separated entries, each "file,esito". Empty entries are skipped, so
        /// "a,x|b,y|" yields two slots. Text after a second comma is ignored. An entry with no
        /// comma throws on riga[1] before any form opens. The parsed list and user code go into
        /// Settings, and ConfermaForm sends them in mode "D".
        /// </summary>
        public bool ConfermaImportazione(string strCodiceUtente, String Lista)
        {
            logger.Debug("Conferma importazione:" + strCodiceUtente + "-" + Lista);
            String[] files = Lista.Split('|');

            Settings.Instance.modalita = "D";
            List<ConfermaSlot> deno = new List<ConfermaSlot>();
            foreach (String sRiga in files)
            {
                if (!String.IsNullOrEmpty(sRiga))
                {
                    String[] riga = sRiga.Split(',');
                    ConfermaSlot cs = new ConfermaSlot();
                    cs.file = riga[0];
                    cs.esito = riga[1];
                    deno.Add(cs);
                }
            }

            Settings.Instance.utente_codicefiscale = strCodiceUtente;
            Settings.Instance.listaconferme = deno;

            ConfermaForm frm = new ConfermaForm(logger);
            // Returns once the form closes, which happens when the worker completes.
            frm.ShowDialog();
            logger.Debug("Conferme inviate. Fine.");
            return true;
        }


        /// <summary>
        /// Returns whatever risultato the last operation left in Settings, for example
        /// ErroreGenerico after any failed confirmation.
        /// </summary>
        public Settings.Risultato lasterror()
        {
            return Settings.Instance.risultato;
        }

        /// <summary>
        /// Returns the stato left in Settings, for example ConfermaImportTerminata once a
        /// confirmation loop has run to its end.
        /// </summary>
        public Settings.Stato StatoRicezione()
        {
            return Settings.Instance.stato;
        }

        public void Termina()
        {

        }

        /// <summary>
        /// Loads the contract through PluginLoader. Any exception sets risultato to
        /// ErroreInizializzazione and returns null, and stato stays at Inizializzazione.
        /// </summary>
        private IMillewin InitMillewinComLibrary()
        {
            try
            {
                Settings.Instance.stato = Settings.Stato.Inizializzazione;
                logger.Debug("Inizializzo lo strumento di comunicazione col gestionale.");
                PluginLoader libw = new PluginLoader(logger);
                IMillewin millewin = libw.LoadContract();
                logger.Debug("Comunicazione con il gestionale inizializzata.");
                return millewin;
            }
            catch (Exception)
            {
                Settings.Instance.risultato = Settings.Risultato.ErroreInizializzazione;
                logger.Error("Impossibile caricare lo strumento di comunicazione con il gestionale.");
                return null;
            }
        }
    }
}
