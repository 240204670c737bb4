/*
 * Exposes to COM a service that sends an electronic therapy plan for a user and patient through a
 * plugin chosen at run time. The constructor reads the database connection parameters into a
 * static field, configures log4net and fetches the proxy, and the later calls depend on that
 * field. InviaPT checks the user and patient in the database, gets the active projects, and
 * LoadServiceAssembly maps them to a plugin DLL in the application folder, with a fallback chosen
 * by region. The plugin fills an XML document that is returned as text; on failure the error
 * message goes into that document and, if the plugin raised its error flag, the credentials are
 * locked.
 */
using System;
using System.Runtime.InteropServices;
using Beans;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using DAO.Millewin;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using System.Collections.Generic;
using Utility;
using System.IO;
using log4net;
using System.Net;
using DAO;
using System.Reflection;
using DAO_BASE;

namespace PianiTerapeuticiCom
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPianiTerapeutici))]
    [ProgId("PianiTerapeuticiCom")]
    [ComVisible(true)]
    public partial class PianiTerapeutici : IPianiTerapeutici, IDisposable
    {
        /// <summary>
        /// Static, so it is shared by every instance and overwritten each time an instance is
        /// constructed; the static GetListaOpzioni relies on a constructor having run first.
        /// </summary>
        static DBConnectionParams _connectionParams;
        /// <summary>
        /// Typed dynamic so that InviaPiano is bound at run time on whichever plugin type was
        /// loaded; it is reset to null on each load.
        /// </summary>
        internal dynamic activePlugin = null;

        public static ILog Logger;

        public static WebProxy Proxy; //Contains the proxy if filled

        /// <summary>
        /// Set together with activePlugin, so it names the credentials of the plugin actually
        /// chosen; lockCredential receives it after a flagged failure.
        /// </summary>
        private string idCredenziali = String.Empty;

        public PianiTerapeutici()
        {
            // Must run before GetProxy, which reads _connectionParams.
            _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            ImpostaLog();
            Proxy = GetProxy();
        }

        private void LoadServiceAssembly(IUser utente, List<string> progetti)
        {
            try
            {
                activePlugin = null;
                // Project codes containing "integrazione_" are reduced to the text after that
                // prefix; the listed Veneto variants (doge, doge_dalbeno, interosp, pd_ulss15 and
                // the rest) all become "veneto", so they share a single plugin. For example,
                // "integrazione_pd_ulss16" becomes "veneto".
                IEnumerable<string> progettiTrattati = progetti
                    .Where(p => p.Contains("integrazione_"))
                    .Select(p => p.Substring("integrazione_".Length) == "doge" || p.Substring("integrazione_".Length) == "doge_dalbeno" || p.Substring("integrazione_".Length) == "doge_sigma" || p.Substring("integrazione_".Length) == "doge_solinfo" || p.Substring("integrazione_".Length) == "interosp" || p.Substring("integrazione_".Length) == "pd_ulss15" || p.Substring("integrazione_".Length) == "pd_ulss16" || p.Substring("integrazione_".Length) == "Vi_ulss8" ? "veneto" : p.Substring("integrazione_".Length));

                // The query is deferred: if no project code survives the filter it never runs, and
                // otherwise the directory scan and loading are repeated for each project code
                // tried until one matches.
                var types = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "PianiTerapeutici_*.dll")
                    .Select(x => Assembly.Load(AssemblyName.GetAssemblyName(x)))
                    .SelectMany(s => {
                        // When some types fail to load, the ones that did load are still kept, so
                        // one bad dependency does not hide a plugin.
                        try { return s.GetTypes(); }
                        catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
                    })
                    .Where(p => typeof(IServiceManager).IsAssignableFrom(p));

                foreach (string projectId in progettiTrattati)
                {
                    // The match is a case-insensitive suffix on the type name, so "veneto" matches
                    // a type whose name ends in "Veneto"; the first project code with a match
                    // wins, and the code itself becomes the credential id.
                    var type = types.FirstOrDefault(p => p.Name.EndsWith(projectId, StringComparison.InvariantCultureIgnoreCase));
                    if (type != null)
                    {
                        activePlugin = Activator.CreateInstance(type);
                        idCredenziali = projectId;
                        break;
                    }
                }

                // With no project plugin, the choice falls back on region: region code "150" loads
                // the Galvevia plugin and every other region loads MELSARIX, and both use the "sogei"
                // credentials.
                if (activePlugin == null)
                {
                    // The cast throws if the user is not an INorvatecUser; like any other failure
                    // here it is rewrapped below, keeping only the original message.
                    if (((INorvatecUser)utente).CodiceRegione == "150")
                    {
                        Assembly dllplugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PianiTerapeutici_Galvevia.dll"));
                        Type tipo = dllplugin.GetType("PianiTerapeutici_Galvevia.PianiTerapeutici_Galvevia");
                        activePlugin = Activator.CreateInstance(tipo);
                        idCredenziali = "sogei";
                    }
                    else
                    {
                        Assembly dllplugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PianiTerapeutici_MELSARIX.dll"));
                        Type tipo = dllplugin.GetType("PianiTerapeutici_MELSARIX.PTServiceManager");
                        activePlugin = Activator.CreateInstance(tipo);
                        idCredenziali = "sogei";
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Errore durante inizializzazione dll PT di progetto: " + ex.Message);
            }
        }

        private void ImpostaLog()
        {
            string assemblyPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg");
            FileInfo fileLogInfo = new FileInfo(Path.Combine(assemblyPath, "PianiTerapeutici_log.xml"));

            // Configures log4net for the whole process from LogCfg\PianiTerapeutici_log.xml under
            // the application folder.
            log4net.Config.XmlConfigurator.Configure(fileLogInfo);
            Logger = LogManager.GetLogger("Piani_Terapeutici");
        }

        private System.Net.WebProxy GetProxy()
        {
            System.Net.WebProxy proxy = null;

            //Get the proxy
            proxy = MillepatPorting.GetProxy(_connectionParams);

            return proxy;
        }

        public static List<user_opzioni> GetListaOpzioni(IUser user, string whereCondition)
        {
            using (MilleDbStorage wrapper = new MilleDbStorage(_connectionParams))
            {
                return wrapper.GetGenericUserOpzioni(user.IdMw.IdStr, whereCondition);
            }
        }

        public static string GetSpecializzazione(IUser utente)
        {
            // Maps the contract type to a one-letter code, with "F" for any contract not listed;
            // for example, Dipendente gives "C" and Convenzione gives "P".
            string specializzazione = "F";
            switch (utente.Contratto)
            {
                case TipoContratto.Convenzione:
                    specializzazione = "P";
                    break;
                case TipoContratto.Specialistica:
                    specializzazione = "G";
                    break;
                case TipoContratto.Dipendente:
                    specializzazione = "C";
                    break;
                case TipoContratto.Int_Prestazioni:
                    specializzazione = "A";
                    break;
                case TipoContratto.Ass_Riab_Specialist:
                    specializzazione = "X";
                    break;
                case TipoContratto.Estemporanea:
                    specializzazione = "Z";
                    break;
                default:
                    specializzazione = "F";
                    break;
            }
            return specializzazione;
        }

        private void lockCredential(IUser user, String idCredenziali)
        {
            // Locks the stored password for the pair of credential id and user id.
            EncryptedCredentialsWrapper.LockPassword(idCredenziali, user.IdMw.IdStr);
        }

        private IUser GetDataFromDB(string userId, string patientId, out List<string> progetti, out IPaziente paziente)
        {
            IUser utente = null;
            using (UserAdapter adapter = new UserAdapter(_connectionParams))
            {
                utente = adapter.GetUserFromId(new IdMwUser(userId).IdStr);
                // Only users who are not patients may manage plans; the null check comes second
                // but is still safe, because this test guards against null first.
                if (utente != null && utente.Tipo == TipoUtente.Paziente)
                {
                    throw new Exception("Tipo utente non autorizzato alla gestione dei Piani Terapeutici Elettronici");
                }
                else if (utente == null)
                {
                    throw new Exception("Utente non trovato: " + userId);
                }
            }

            IPatientAdapter<IPaziente> adapterPaz = new PazienteAdapter(_connectionParams);
            paziente = adapterPaz.GetPatientFromId(new IdMwPatient(patientId).IdStr);
            if (paziente == null)
            {
                throw new Exception("Paziente non trovato: " + patientId);
            }

            IMillewin milleObj = new DAO.Millewin.Millewin();
            // Projects are looked up by the doctor's fiscal code when the user is a Medico, and
            // otherwise by the fiscal code of the patient's account holder.
            progetti = milleObj.GetListaProgettiAttivi(utente.Tipo == TipoUtente.Medico ? ((INorvatecUser)utente).CodiceFiscale : paziente.CFTitolare);
            return utente;
        }

        public string InviaPT(string userId, string patientId, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi)
        {
            string root = "ElencoPianiTerapeutici";

            IUser utente = null;

            bool errore = false;
            XmlDocument xDoc = new XmlDocument();
            // Starts an empty ElencoPianiTerapeutici root, which the plugin fills in; on failure
            // the same document carries the error back.
            xDoc.LoadXml("<" + root + " />");
            try
            {
                // The raw input XML is written to debug files before any check, so it is recorded
                // even when the request fails.
                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlData, "PTE_xmlData.xml", true);
                ManagerProxy.getInstance().DebugLogManager.LogFile(xmlDatiAggiuntivi, "PTE_xmlDatiAggiuntivi.xml", true);

                List<string> progetti;
                IPaziente paziente;
                utente = GetDataFromDB(userId, patientId, out progetti, out paziente);

                this.LoadServiceAssembly(utente, progetti);

                // The plugin sets errore to signal that the failure should lock the credentials;
                // the document it returns replaces xDoc.
                xDoc = activePlugin.InviaPiano(xDoc, utente, paziente, tipoPiano, protocollo, tipoScheda, xmlData, xmlDatiAggiuntivi, out errore);
                return xDoc.InnerXml;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                // errore can only be true after the plugin call, and by then utente and
                // idCredenziali are already set.
                if (errore)
                {
                    lockCredential(utente, idCredenziali);
                }

                // xDoc is null only when the plugin returned null, which makes the read of
                // InnerXml throw; in that case the exception is passed to the caller instead of
                // being turned into XML.
                if (xDoc != null)
                {
                    SetErrorInXml(xDoc, ex.Message);
                    return xDoc.InnerXml;
                }
                else throw ex;
            }
        }
    }
}
