/*
 * Opens health-record web pages in a browser through a COM-visible service, and forwards patient
 * registry queries. Inizializza must run first: it stores the patient and role values, builds the
 * global data manager, loads stored credentials for the logged-in user's fiscal code, and fetches
 * a session token. OpenFSE and OpenSIAVR then fill placeholders in an embedded HTML template with
 * that stored state, write the page to disk, and launch a browser on it. After a pause they log a
 * masked copy and empty the working folder. The Get methods share no state with the rest: each
 * builds a user and credentials from its own arguments and returns the patients client's XML.
 */
using Beans;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using HealthRecords.Client;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.BusinessLogic;
using Elvetia.NORVATEC.PatientsClient;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows.Forms;
using Utility;
using X1V1Gateway;

namespace Garrovo.FSE
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through
    /// IHealthRecordService, and the ProgId lets them create it by name.
    /// </summary>
    [ProgId("Garrovo.FSE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IHealthRecordService))]
    [ComVisible(true)]
    public class SoapHelper : IHealthRecordService
    {
        /// <summary>
        /// Set by Inizializza and read by the Open methods. An empty sessionToken means token
        /// retrieval failed, and both Open methods report that as a connection error.
        /// </summary>
        string cfCittadino, idMPI, cdRuolo, url_FSE, userFSE, passwordFSE, sessionToken;
        /// <summary>
        /// Loaded in Inizializza and read by GetSessionToken, so it must be assigned before the
        /// token is requested.
        /// </summary>
        Credenziali c;

        /// <summary>
        /// The order of steps matters. The data manager must be built before the credentials
        /// lookup, because that lookup reads the logged-in user's fiscal code from it. The username
        /// and password arguments only open the data manager; the stored credentials are what the
        /// token and the SIAVR page use.
        /// </summary>
        public void Inizializza(string cfCittadino, string idMPI, string cdRuolo, string url, string username, string password)
        {
            this.cfCittadino = cfCittadino;
            this.idMPI = idMPI;
            this.cdRuolo = cdRuolo;
            this.url_FSE = url;

            Globals.Millewin = new MillewinDataManager(username, password, GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())).Base;

            // Looks up credentials stored under the "FSE" key for the current user's fiscal code.
            c = new DAO.CredenzialiManager(Globals.Millewin).GetCredenziali2("FSE", Globals.Millewin.User.CodiceFiscale);

            userFSE = c.Username;
            passwordFSE = c.Password;
            sessionToken = GetSessionToken();
        }

        // Recupera il token
        private string GetSessionToken()
        {
            // Any gateway exception becomes an empty string rather than propagating, and the Open
            // methods check for that value.
            try
            {
                return new X1V1ConnectionGateway().GetTokenAssertion(c.Username, c.Password);
            }
            catch (Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the path of the written page, or an empty string when there is no token. The
        /// folder holding the page is emptied before returning unless that step throws, so callers
        /// should not expect the file to remain.
        /// </summary>
        public string OpenFSE()
        {
            if (string.IsNullOrEmpty(sessionToken))
            {
                TopMostMessageBox.Show("Errore di connessione all'FSE", "FSE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
            else
            {
                const string codiceRegione = "RVA";
                // The leading backslash is needed because the name is joined by plain
                // concatenation on the next line rather than Path.Combine. A fresh Guid keeps
                // separate calls from writing the same file.
                string fileName = $"\\FSE_{Guid.NewGuid()}.html";
                string filePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\ClinicalDecisionSupport" + fileName;
                string content = LoadEmbeddedResource("FSE");

                // Replace substitutes every occurrence, and a null value removes the placeholder
                // instead of throwing.
                content = content.Replace("$SESSIONTOKEN$", sessionToken);
                content = content.Replace("$FISCALECODE$", cfCittadino);
                content = content.Replace("$IDMPI$", idMPI);
                content = content.Replace("$ROLECODE$", cdRuolo);
                content = content.Replace("$MODULEID$", url_FSE);

                // Created on demand because File.WriteAllText does not create missing directories.
                if (!Directory.Exists(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\ClinicalDecisionSupport"))
                    Directory.CreateDirectory((Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\ClinicalDecisionSupport"));

                File.WriteAllText(filePath, content);

                try
                {
                    // The region property FSE_Browser chooses the browser; when it is null or
                    // empty, the code falls back to iexplore.exe.
                    string fseBrowserPath = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(codiceRegione, "FSE_Browser", "");

                    if (string.IsNullOrEmpty(fseBrowserPath))
                    {
                        // Only a null result writes an empty value for the property; an existing
                        // empty value is left alone.
                        if (fseBrowserPath == null)
                            DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForRegion(codiceRegione, "FSE_Browser", "", "");

                        // FileName replaces the path given to the constructor, so iexplore.exe is
                        // started with the quoted page path as its argument. The runas verb asks
                        // the shell to start it elevated.
                        var processInfo = new ProcessStartInfo(filePath)
                        {
                            Arguments = "\"" + filePath + "\"",
                            UseShellExecute = true,
                            WorkingDirectory = Path.GetDirectoryName(filePath),
                            FileName = "iexplore.exe",
                            Verb = "runas",
                            WindowStyle = ProcessWindowStyle.Maximized
                        };

                        Process.Start(processInfo);
                    }
                    else
                        Process.Start(fseBrowserPath, filePath);
                }
                catch (Win32Exception ex)
                {
                    // If either launch fails with a Win32Exception, the page is opened through its
                    // file association instead. A failure on that last call propagates to the
                    // caller.
                    TopMostMessageBox.Show("Nessuna applicazione associata all'apertura dei file .html", "FSE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Process.Start(filePath);
                }

                // Waits two seconds so the browser can load the file before the folder is emptied
                // below.
                System.Threading.Thread.Sleep(2000);
                try
                {
                    // sessionToken is non-empty here because of the check above, so Replace cannot
                    // throw on an empty search string.
                    string logContent = content.Replace(sessionToken, "********");
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(logContent, "GARROVO", "OpenFSE", ".html", false);
                    // Deletes every file in the folder, not only this page. Any error while
                    // logging or deleting is swallowed.
                    Array.ForEach(Directory.GetFiles(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\ClinicalDecisionSupport"), path => File.Delete(path));
                }
                catch (Exception) { }

                return filePath;
            }
        }
        /// <summary>
        /// Follows the same flow as OpenFSE. The differences: the page goes to the temp folder, it
        /// carries the stored username and password, and idMPI fills the fiscal code slot.
        /// </summary>
        public string OpenSIAVR()
        {
            if (string.IsNullOrEmpty(sessionToken))
            {
                TopMostMessageBox.Show("Errore di connessione all'FSE", "FSE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }
            else
            {
                const string codiceRegione = "RVA";
                string fileName = $"SIAVR_{Guid.NewGuid()}.html";
                string filePath = Path.Combine(Path.GetTempPath(), fileName);

                if (File.Exists(filePath))
                    File.Delete(filePath);

                string authID = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(codiceRegione, "CodiceAutorizzativoDafault", "");
                string endpointID = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(codiceRegione, "CodiceAOMW", "");

                string content = LoadEmbeddedResource("SIAVR");
                content = content.Replace("$USER$", this.userFSE);
                content = content.Replace("$PASSWORD$", this.passwordFSE);
                content = content.Replace("$FISCALECODE$", this.idMPI);

                // Optional region properties are substituted only when set. Otherwise the literal
                // $AUTHID$ or $ENDPOINTID$ stays in the page.
                if (!string.IsNullOrEmpty(authID))
                    content = content.Replace("$AUTHID$", authID);
                if (!string.IsNullOrEmpty(endpointID))
                    content = content.Replace("$ENDPOINTID$", $"_{endpointID}");

                // This folder is created and later emptied even though this page is written to the
                // temp path.
                if (!Directory.Exists(Path.GetDirectoryName(Application.ExecutablePath) + "\\ClinicalDecisionSupport"))
                    Directory.CreateDirectory(Path.GetDirectoryName(Application.ExecutablePath) + "\\ClinicalDecisionSupport");

                File.WriteAllText(filePath, content);

                try
                {
                    string siavrBrowserPath = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(codiceRegione, "FSE_Browser", "");

                    if (string.IsNullOrEmpty(siavrBrowserPath))
                    {
                        if (siavrBrowserPath == null)
                            DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForRegion(codiceRegione, "FSE_Browser", "", "");

                        var processInfo = new ProcessStartInfo(filePath)
                        {
                            Arguments = "\"" + filePath + "\"",
                            UseShellExecute = true,
                            WorkingDirectory = Path.GetDirectoryName(filePath),
                            FileName = "iexplore.exe",
                            Verb = "runas",
                            WindowStyle = ProcessWindowStyle.Maximized
                        };

                        Process.Start(processInfo);
                    }
                    else
                        Process.Start(siavrBrowserPath, filePath);
                }
                catch (Win32Exception ex)
                {
                    // Unlike OpenFSE, this fallback shows no warning.
                    Process.Start(filePath);
                }


                System.Threading.Thread.Sleep(2000);
                try
                {
                    // The temp page is deleted first; if that throws, logging and the folder
                    // cleanup are skipped.
                    File.Delete(filePath);
                    // Masking is skipped for a null or empty password because Replace throws on an
                    // empty or null search string.
                    string logContent = string.IsNullOrEmpty(this.passwordFSE) ? content : content.Replace(this.passwordFSE, "********");
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(logContent, "GARROVO", "OpenSIAVR", ".html", false);
                    Array.ForEach(Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath) + "\\ClinicalDecisionSupport"), path => File.Delete(path));
                }
                catch (Exception) { }

                return filePath;
            }
        }

        /// <summary>
        /// Wraps the patients client. The arguments become a user and credentials object, and the
        /// fixed tag "GARROVO_FSE" is passed along with null and zero. The returned XML is passed
        /// back unchanged, and no state from Inizializza is used.
        /// </summary>
        public string GetAnagrafica(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin, string cfAssistito)
        {
            IUser user = new User() { CodiceFiscale = cfTitolare, CodiceRegione = codiceRegione, CodiceAsl = codiceAsl };
            Credenziali credenziali = new Credenziali() { Username = username, Password = password, Pincode = pin };
            return PATIENTS_client.GetXmlInFormatoMw_Anagrafica("GARROVO_FSE", user, credenziali, null, cfAssistito, 0);
        }

        /// <summary>
        /// Same wrapper pattern as GetAnagrafica, without a patient argument, returning the list of
        /// patient records.
        /// </summary>
        public string GetListaAnagrafiche(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin)
        {
            IUser user = new User() { CodiceFiscale = cfTitolare, CodiceRegione = codiceRegione, CodiceAsl = codiceAsl };
            Credenziali credenziali = new Credenziali() { Username = username, Password = password, Pincode = pin };
            return PATIENTS_client.GetXmlInFormatoMw_ListaAnagrafiche("GARROVO_FSE", user, credenziali, null, 0);
        }
        /// <summary>
        /// Same wrapper pattern, returning the XML for the choices, revocations and absences list.
        /// </summary>
        public string GetListaScelteERevocheEAssenti(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin)
        {
            IUser user = new User() { CodiceFiscale = cfTitolare, CodiceRegione = codiceRegione, CodiceAsl = codiceAsl };
            Credenziali credenziali = new Credenziali() { Username = username, Password = password, Pincode = pin };
            return PATIENTS_client.GetXmlInFormatoMw_ListaScelteERevocheEAssenti("GARROVO_FSE", user, credenziali, null, 0);
        }

        /// <summary>
        /// Identifies the patient by MPI id rather than by fiscal code, unlike GetAnagrafica.
        /// </summary>
        public string GetEsenzione(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin, string mpiAssistito, string forcedEndpoint_SAAAC, string forcedEndpoint_SAAEC, string forcedEndpoint_SAASR)
        {
            IUser user = new User() { CodiceFiscale = cfTitolare, CodiceRegione = codiceRegione, CodiceAsl = codiceAsl };
            Credenziali credenziali = new Credenziali() { Username = username, Password = password, Pincode = pin };

            // The exemption lookup calls only the exemption service, so only its forced endpoint applies.
            return PATIENTS_client.GetXmlInFormatoMw_Esenzione("GARROVO_FSE", user, credenziali, null, mpiAssistito, 0, forcedEndpoint_SAAEC);
        }

        /// <summary>
        /// Same wrapper pattern, returning the exemption list for the holder.
        /// </summary>
        public string GetListaEsenzioni(string cfTitolare, string codiceRegione, string codiceAsl, string username, string password, string pin)
        {
            IUser user = new User() { CodiceFiscale = cfTitolare, CodiceRegione = codiceRegione, CodiceAsl = codiceAsl };
            Credenziali credenziali = new Credenziali() { Username = username, Password = password, Pincode = pin };
            return PATIENTS_client.GetXmlInFormatoMw_ListaEsenzioni("GARROVO_FSE", user, credenziali, null, 0);
        }

        ~SoapHelper()
        {
        }

        /// <summary>
        /// Builds the manifest name from the assembly name, ".Resources." and the given name, so
        /// "FSE" in an assembly named A resolves to "A.Resources.FSE". A missing resource gives a
        /// null stream, and the StreamReader constructor then throws.
        /// </summary>
        internal static string LoadEmbeddedResource(string resourceName)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            using (Stream stream = assembly.GetManifestResourceStream(assembly.GetName().Name + ".Resources." + resourceName))
            {
                using (StreamReader streamReader = new StreamReader(stream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }
}
