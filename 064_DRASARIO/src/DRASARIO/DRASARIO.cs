/*
 * Sends HL7 prescription messages and related queries for a configured project through a
 * COM-visible gateway. Each public call is routed by the mw_gate property
 * "<ProjectId>_attiva_rpc_server", which is read again on every call. When it is "yes", calls go
 * through .NET Remoting over an IPC channel to a separate SoleRpcServer process, which this class
 * starts, pings and re-initialises through FUNC and _verifyPD. Otherwise project SOLE is served
 * in-process by a SoleWS instance, and other projects send through the static QUAVETIA_WS helper
 * once a client certificate is found. Callers are expected to call PD_Init, then PD_Start, then
 * the send methods, and PD_Stop at the end. The project id, timeouts, last error text and remote
 * proxy are instance state shared by all these calls.
 */
using System;
using System.Linq;
using Elvetia.NORVATEC.RemotableObjects;
using DAO.Millewin;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Diagnostics;
using System.Threading;
using System.Security.Cryptography.X509Certificates;
using Elvetia.Log;
using Eu.Teltaza.MilleCommons.SOLE;
using Eu.Teltaza.MilleCommons.Beans;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.OpenSsl;
using System.Security.Cryptography;
using System.IO;
using System.Text;

namespace DRASARIO
{
    /// <summary>
    /// The COM attributes register this class under the ProgId DRASARIO.DRASARIO with an
    /// automatically generated dual class interface, so COM clients can create it and call its
    /// public methods. Each public PD_ method first reads the rpc-server flag and then either
    /// delegates to its _LEGACY counterpart or runs the in-process branch.
    /// </summary>
    [ComVisible(true)]
    [ProgId("DRASARIO.DRASARIO")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DRASARIO : PrescriptionGateway.IPrescriptionGateway
    {
        #region Constants
        /// <summary>
        /// Default in milliseconds for ordinary services. It is used whenever the configured value
        /// is missing, non-numeric, zero or negative.
        /// </summary>
        private const int TIMEOUT_REGULAR_SERVICES = 60000;
        /// <summary>
        /// Default in milliseconds for the bulk services SATV, SAARV, SATAMB and SAIN. 300000 ms is
        /// five minutes.
        /// </summary>
        private const int TIMEOUT_MASSIVE_SERVICES = 300000;
        #endregion Constants

        #region Fields
        /// <summary>
        /// The constructor replaces this with a logger from the SoleRpcClient repository. Because
        /// the field is static, each new instance overwrites it for every instance.
        /// </summary>
        private static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(DRASARIO));
        /// <summary>
        /// On the in-process branch PD_Init sets this to true unconditionally. On the RPC branch it
        /// is true only for SOLE or QUAVETIA when the matching mw_gate property is "yes".
        /// GetWebServiceCertificate returns null while this is false.
        /// </summary>
        private bool useWebServices;
        /// <summary>
        /// Read from configuration by PD_Init_LEGACY and forwarded to the server in the
        /// Init_DllSOLE request. This class does not act on it itself.
        /// </summary>
        private bool killServerOnTimeout;
        /// <summary>
        /// Milliseconds that _pingRpcServer waits for a Ping reply. A configured positive value
        /// replaces it; any other configured value keeps the current one.
        /// </summary>
        private int timeoutPing = 1000;
        /// <summary>
        /// Effective timeouts, reset by every PD_Init. On the in-process branch they are read only
        /// for non-SOLE projects. On the RPC branch they are forwarded to the server.
        /// </summary>
        private int timeoutRegularServices = TIMEOUT_REGULAR_SERVICES;
        private int timeoutMassiveServices = TIMEOUT_MASSIVE_SERVICES;
        /// <summary>
        /// Remoting proxy to the SOLEObject hosted by SoleRpcServer. _runRpcClient creates it once,
        /// every FUNC call reuses it, and the finalizer clears it.
        /// </summary>
        private Elvetia.NORVATEC.RemotableObjects.SOLEObject remoteObject;
        /// <summary>
        /// In-process SOLE client, created by PD_Init only when ProjectId is "SOLE". Otherwise it
        /// is null, and the null-conditional calls on it yield null, false or -1.
        /// </summary>
        private SoleWS MilleCommons_DRASARIO { get; set; }

        // web services url
        private string SOLE_wsUrl_101 = "https://ws.piacenza.progetto-sole.it/sole/wscert";
        /// <summary>
        /// Built-in SOLE endpoints keyed by the last three digits of the ASL code.
        /// PD_GetWebServiceUrl returns one of them only when no forced URL is configured.
        /// </summary>
        private string SOLE_wsUrl_102 = "https://ws.parmaausl.progetto-sole.it/sole/wscert";
        private string SOLE_wsUrl_103 = "https://ws.reggioemilia.progetto-sole.it/sole/wscert";
        private string SOLE_wsUrl_104 = "https://ws.modena.progetto-sole.it/sole/wscert";
        private string SOLE_wsUrl_105 = "https://ws.bolognaausl.progetto-sole.it/sole/wscert";
        private string SOLE_wsUrl_106 = "https://ws.imola.progetto-sole.it/sole/wscert";
        private string SOLE_wsUrl_109 = "https://ws.ferraraausl.progetto-sole.it/sole/wscert";
        private string SOLE_wsUrl_114 = "https://ws.romagna.progetto-sole.it/sole/wscert";
        /// <summary>
        /// The single built-in endpoint for QUAVETIA. When a certificate has to be fetched, its
        /// "/ampere/" segment is rewritten to "/mmg/".
        /// </summary>
        private string QUAVETIA_wsUrl = "https://ampere.quavetia.tn.it:9460/secure/ampere/services";

        /// <summary>
        /// Each successful ping sets this to the server's reply parsed as a date. It starts at
        /// construction time.
        /// </summary>
        private DateTime lastServerReply = DateTime.Now;
        /// <summary>
        /// Last error text. Most methods clear it on entry and set it from a caught exception's
        /// message. GetLastError returns it on both branches.
        /// </summary>
        private string _errMessage = string.Empty;
        /// <summary>
        /// Name of the hosting process, captured in the constructor. It prefixes every log line,
        /// and FUNC appends it to every RPC request.
        /// </summary>
        private string _processName = string.Empty;

        // SOLE-Rpc
        private string _serverRpcProcessName = "SoleRpcServer";
        /// <summary>
        /// _serverRpcProcessName is used to detect and kill the server process. This exe name is
        /// resolved against the application base directory to start it.
        /// </summary>
        private string _serverRpcExeName = "SoleRpcServer.exe";
        #endregion Fields

        #region Properties

        /// <summary>
        /// Set by PD_Init from its argument. The routing flag key is built from it, so before
        /// PD_Init the lookup uses the key "_attiva_rpc_server" with an empty prefix.
        /// </summary>
        public string ProjectId { get; set; } = string.Empty;
        #endregion Properties

        #region Destructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRASARIO()
        {
            // The log configuration file is expected at logCfg\SoleRpcClient.log.xml under the
            // application base directory, not under the working directory.
            var configFileName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "SoleRpcClient.log.xml");
            // The SoleRpcClient repository is registered first so that the named logger below is
            // taken from it.
            LoggerManager.AddToLogger("SoleRpcClient", new System.IO.FileInfo(configFileName));
            Logger = log4net.LogManager.GetLogger("SoleRpcClient", "SoleRpcClient");
            // Captured once per instance. Later log lines and RPC envelopes use this value.
            _processName = Process.GetCurrentProcess().ProcessName;
        }

        /// <summary>
        /// Descructors.
        /// </summary>
        ~DRASARIO()
        {
            // The finalizer runs on the GC thread. It goes through PD_Stop only off the
            // helper-server path, because that server process is shared with other clients.
            if (!"yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                // The flag key is built from ProjectId. An instance that never ran PD_Init
                // therefore reads the key with an empty prefix here.
                PD_Stop();
            }
            // Dropping the proxy reference happens on both branches, including the one that left
            // the shared server running.
            remoteObject = null;
        }
        #endregion Destructors

        /// <summary>
        /// Returns last error made publicly to the _errMessage variable.
        /// </summary>
        /// <returns>last error</returns>
        public string GetLastError()
        {
            // Both branches return the same _errMessage field. The check only mirrors the routing
            // used by the other public methods.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return GetLastError_LEGACY();
            }
            // NEW
            return _errMessage;
        }
        /// <summary>
        /// Returns the last error made by the DRASARIO object.
        /// </summary>
        /// <returns>last error</returns>
        public string PD_GetLastError()
        {
            // On the RPC branch the server is asked for its error. That call also clears
            // _errMessage and may re-initialise through _verifyPD. On the in-process branch only
            // SOLE has an error source; other projects get an empty string.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return PD_GetLastError_LEGACY();
            }
            // NEW
            return ProjectId?.Equals("SOLE") == true ? MilleCommons_DRASARIO?.PD_GetLastError() : String.Empty;
        }

        /// <summary>
        /// Initializes the system in order to use SOLE transactions.
        /// </summary>
        /// <param name="projectId">e.g. SOLE</param>
        /// <returns>result</returns>
        /// <see cref="PD_Init_LEGACY"/> for the original implementation.
        public bool PD_Init(string projectId)
        {
            // The flag is read with the ProjectId held before this call, because the argument is
            // assigned only below. On a first call the key has an empty prefix.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return PD_Init_LEGACY(projectId);
            }
            // NEW
            ProjectId = projectId;
            // The in-process branch always uses web services, so GetWebServiceCertificate looks up
            // certificates for SOLE and QUAVETIA.
            useWebServices = true;
            // A null projectId makes this comparison throw NullReferenceException. Matching is
            // exact and case-sensitive, so "sole" takes the non-SOLE branch.
            if (ProjectId.Equals("SOLE"))
            {
                // Each PD_Init for SOLE creates a fresh SoleWS, initialises it with the project
                // id, then applies its forced parameters.
                MilleCommons_DRASARIO = new SoleWS();
                MilleCommons_DRASARIO.PD_Init(ProjectId);
                // Bypass configuration from mw_gate.properties
                MilleCommons_DRASARIO.SetForcedParameters();
            }
            else
            {
                // consumer custom web services proxy (e.g. QUAVETIA)
                _ = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_timeout_servizi_ordinari"), out int tRegServ);
                _ = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_timeout_servizi_massivi"), out int tMassServ);
                // Example: a configured value of "90000" yields 90000 ms. A value that is missing
                // or "abc" makes TryParse give 0, and a value of "-5" is not positive; both fall
                // back to 60000.
                timeoutRegularServices = tRegServ > 0 ? tRegServ : TIMEOUT_REGULAR_SERVICES;
                timeoutMassiveServices = tMassServ > 0 ? tMassServ : TIMEOUT_MASSIVE_SERVICES;
            }
            // No connection is attempted here, so the in-process branch reports success regardless
            // of network state.
            return true;
        }

        /// <summary>
        /// Starts SOLE transactions.
        /// </summary>
        /// <returns></returns>
        public bool PD_Start()
        {
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                // On the RPC branch, PD_Start_LEGACY pings the server, re-initialises it if
                // needed, and sends StartSole.
                return PD_Start_LEGACY();
            }
            // NEW
            return ProjectId?.Equals("SOLE") == true ? MilleCommons_DRASARIO?.PD_Start() == true : true;
        }

        /// <summary>
        /// Stops SOLE transactions.
        /// </summary>
        public void PD_Stop()
        {
            // Stop follows the same routing. For non-SOLE projects on the in-process branch there
            // is nothing to stop.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                PD_Stop_LEGACY();
            }
            else if (ProjectId?.Equals("SOLE") == true)
            {
                MilleCommons_DRASARIO?.PD_Stop();
            }
        }

        /// <summary>
        /// Return version in string format.
        /// </summary>
        /// <returns></returns>
        public string PD_GetVersionePorta()
        {
            // Returns the server's version string on the RPC branch, SoleWS's version for SOLE,
            // and an empty string otherwise.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return PD_GetVersionePorta_LEGACY();
            }
            // NEW
            return ProjectId?.Equals("SOLE") == true ? MilleCommons_DRASARIO?.PD_GetVersionePorta() : String.Empty;
        }

        /// <summary>
        /// Bypass threatment of certificate.
        /// </summary>
        /// <returns></returns>
        public int PD_GetDemaConfig()
        {
            // Returns -1 for any project other than SOLE and whenever no SoleWS exists.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return PD_GetDemaConfig_LEGACY();
            }
            // NEW
            return ProjectId?.Equals("SOLE") == true ? (MilleCommons_DRASARIO?.PD_GetDemaConfig() ?? -1) : -1;
        }

        /// <summary>
        /// Catline.
        /// </summary>
        /// <param name="userAslCode"></param>
        /// <returns>catline</returns>
        public string PD_GetCodiceSOLE(string userAslCode)
        {
            // Returns the SOLE code for the given ASL from the server or from SoleWS. Non-SOLE
            // projects get an empty string.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return PD_GetCodiceSOLE_LEGACY(userAslCode);
            }
            // NEW
            return ProjectId?.Equals("SOLE") == true ? MilleCommons_DRASARIO?.PD_GetCodiceSOLE(userAslCode) : String.Empty;
        }

        #region Main send methods
        /// <summary>
        /// Main method for sending HL7. Asynchronous. Returns valid response.
        /// </summary>
        /// <param name="isStatusOk"></param>
        /// <param name="status"></param>
        /// <param name="servizio"></param>
        /// <param name="mittenteCF"></param>
        /// <param name="mittenteRegione"></param>
        /// <param name="mittenteASL"></param>
        /// <param name="xmlExternalPrescription"></param>
        /// <returns></returns>
        public string PD_SendMessageA(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            // Asynchronous send. The in-process branch shares PD_SendMessageWrap_NEW with the
            // synchronous variant, differing only in isSync.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return PD_SendMessageA_LEGACY(out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
            }
            // NEW
            return PD_SendMessageWrap_NEW(isSync: false, out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
        }

        /// <summary>
        /// Main method for sending HL7. Synchronous. Returns valid response.
        /// </summary>
        /// <param name="isStatusOk"></param>
        /// <param name="status"></param>
        /// <param name="servizio"></param>
        /// <param name="mittenteCF"></param>
        /// <param name="mittenteRegione"></param>
        /// <param name="mittenteASL"></param>
        /// <param name="xmlExternalPrescription"></param>
        /// <returns></returns>
        public string PD_SendMessageS(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            // Synchronous counterpart of PD_SendMessageA, with the same routing and parameters.
            if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_attiva_rpc_server")))
            {
                return PD_SendMessageS_LEGACY(out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
            }
            // NEW
            return PD_SendMessageWrap_NEW(isSync: true, out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
        }

        /// <summary>
        /// Common and generic implementation of sending HL7 (new architecture).
        /// </summary>
        /// <param name="isSync"></param>
        /// <param name="isStatusOk"></param>
        /// <param name="status"></param>
        /// <param name="servizio"></param>
        /// <param name="mittenteCF"></param>
        /// <param name="mittenteRegione"></param>
        /// <param name="mittenteASL"></param>
        /// <param name="xmlExternalPrescription"></param>
        /// <returns></returns>
        private string PD_SendMessageWrap_NEW(bool isSync, out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            /*********************************************************
             * Originally SendMessageWrap was an external executable.
             * Now implemented as a direct function.
             *********************************************************/
            _errMessage = string.Empty;
            // Out parameters start at 0. A caller therefore sees 0/0 when an exception occurs
            // before the service sets them, unless the catch block forces status to 503.
            isStatusOk = 0;
            status = 0;
            string responseMessage = string.Empty;
            try
            {
                // A null ProjectId throws here. The catch below records that exception and sets
                // status to 503, like any other error whose message does not start with TIMEOUT.
                if (ProjectId.Equals("SOLE"))
                {
                    if (isSync)
                    {
                        // If no SoleWS exists, the call is skipped: responseMessage becomes null
                        // and both out values stay 0.
                        responseMessage = MilleCommons_DRASARIO?.PD_SendMessageS(out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
                    }
                    else
                    {
                        responseMessage = MilleCommons_DRASARIO?.PD_SendMessageA(out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
                    }
                }
                else
                {
                    // Keeps the last three characters, so "080105" becomes "105". A null ASL stays
                    // null. A code shorter than three characters throws
                    // ArgumentOutOfRangeException, which is caught below with status 503.
                    string ASL = mittenteASL?.Substring(mittenteASL.Length - 3);
                    string caseInsensitiveServizio = servizio;
                    // The URL comes from configuration overrides first, then from the built-in
                    // table. A project with no entry gets an empty string.
                    string wsUrl = PD_GetWebServiceUrl(mittenteRegione, ASL);
                    // pwd is set only on the QUAVETIA lookup. GetWebServiceCertificate returns
                    // null for any other non-SOLE project.
                    X509Certificate2 cert = GetWebServiceCertificate(wsUrl, mittenteCF, mittenteRegione, ASL, caseInsensitiveServizio, out string pwd);
                    // Exact, case-sensitive match. "SATV" gets the bulk timeout (300000 ms by
                    // default), while "SIRD" gets the ordinary one (60000 ms by default).
                    int timeout = (new[] { "SATV", "SAARV", "SATAMB", "SAIN" }.Contains(caseInsensitiveServizio)) ? timeoutMassiveServices : timeoutRegularServices;
                    if (cert == null)
                    {
                        // The placeholder is non-empty, so PD_SendMessageWrap does not report a
                        // failed send when no certificate could be obtained.
                        responseMessage = "PLACE_HOLDER_invio_annullato";
                    }
                    else
                    {
                        // The helper receives the sync mode, the chosen URL, the client
                        // certificate, the timeout selected above and the password from the
                        // certificate lookup.
                        responseMessage = QUAVETIA_WS.QUAVETIA_WS_SendMessage(isSync, servizio, mittenteCF, xmlExternalPrescription, wsUrl, cert, timeout, pwd);
                    }
                }
                // On an empty reply, PD_GetLastError supplies a reason. For non-SOLE projects on
                // this branch it is always empty, so nothing is shown.
                if (string.IsNullOrWhiteSpace(responseMessage))
                {
                    var warnMessage = PD_GetLastError();
                    if (!string.IsNullOrWhiteSpace(warnMessage))
                    {
                        ManagerProxy.getInstance().DebugMessageManager.MsgDbg(warnMessage);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                // A message starting with TIMEOUT leaves status as the service set it. Every other
                // exception forces 503, which PD_SendMessageWrap turns into a placeholder
                // response.
                if (!e.Message.StartsWith("TIMEOUT"))
                {
                    status = 503; // TIMEOUT!
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message + " -> forzo status=503");
                }
                else
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
                }
            }
            return responseMessage;
        }
        #endregion Main send methods

        /// <summary>
        /// Decides if rpc server is running.
        /// </summary>
        /// <returns></returns>
        private bool _pingRpcServer()
        {
            // Returns true only when the remote Ping completed within timeoutPing and raised no
            // exception.
            bool retValue = false;
            Exception pingException = null;
            // The call runs on its own thread so that a hung remote call cannot block the caller
            // beyond timeoutPing.
            var threadA = new Thread(() =>
            {
                try
                {
                    // A reply that is not a date makes Convert.ToDateTime throw FormatException,
                    // which counts as a failed ping.
                    lastServerReply = Convert.ToDateTime(FUNC(RPC_SOLEFunction.Ping, string.Empty));
                }
                catch (Exception ex)
                {
                    pingException = ex;
                }
            });
            threadA.Start();
            // With the default 1000 ms, a reply after one second makes Join return false. The
            // thread is not stopped and keeps running in the background.
            if (threadA.Join(timeoutPing) && pingException == null)
            {
                retValue = true;
            }
            return retValue;
        }

        #region FUNC

        /// <summary>
        /// Generic utility that executes requests to <see cref="SOLEObject"/>.
        /// </summary>
        /// <param name="func_name">RPC_SOLEFunction</param>
        /// <param name="param">param</param>
        /// <returns></returns>
        private string FUNC(RPC_SOLEFunction func_name, string param)
        {
            // Every RPC request passes through here, so the process-name parameter and the
            // TIMEOUT-to-exception conversion apply to all server functions.
            string retValue = string.Empty;
            try
            {
                // An empty param starts a new envelope; otherwise the caller's serialized envelope
                // is reopened. The process name is then appended as its last by-ref parameter.
                RGRegoleFuncProt operationData = string.IsNullOrEmpty(param) ? new RGRegoleFuncProt() : RGRegoleFuncProt.Deserialize(param);
                operationData.AddParamByRef(_processName);
                param = operationData.Serialize();
            }
            catch (Exception e)
            {
                // If wrapping fails, the error is logged and recorded, and the original param is
                // still sent unchanged.
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
            }
            Logger.Debug($"{_processName} -> SoleRpcClient (FUNC): {func_name} called - pre");
            // If _runRpcClient never obtained a proxy, remoteObject is null and this throws
            // NullReferenceException. Every caller's catch block records that exception.
            retValue = this.remoteObject.FUNC(Guid.Empty, func_name.ToString(), param);
            Logger.Debug($"{_processName} -> SoleRpcClient (FUNC): {func_name} called - post - retValue = {retValue}{Environment.NewLine}");
            // A server reply such as "TIMEOUT..." becomes the exception "TIMEOUT on StartSole"
            // (for StartSole). Callers key their handling on that prefix.
            if (retValue?.StartsWith("TIMEOUT") == true)
            {
                throw new Exception("TIMEOUT on " + func_name);
            }
            return retValue;
        }

        #endregion FUNC

        #region Legacy methods
        /// <summary>
        /// Returns last error made publicly to the _errMessage variable.
        /// </summary>
        /// <returns>last error</returns>
        public string GetLastError_LEGACY()
        {
            // Returns whatever the last operation recorded. Nothing here contacts the server.
            return _errMessage;
        }

        /// <summary>
        /// Returns the last error made by the DRASARIO object.
        /// </summary>
        /// <returns>last error</returns>
        public string PD_GetLastError_LEGACY()
        {
            // Clearing first makes the field reflect only this call. As a side effect, any earlier
            // error text is lost once this runs.
            _errMessage = string.Empty;
            string retValue = string.Empty;
            try
            {
                _verifyPD();
                // _verifyPD may restart the whole RPC environment before the query is sent.
                retValue = FUNC(RPC_SOLEFunction.GetLastError, string.Empty);
            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Initializes the system in order to use SOLE transactions.
        /// </summary>
        /// <param name="projectId">e.g. SOLE</param>
        /// <returns>result</returns>
        public bool PD_Init_LEGACY(string projectId)
        {
            // Stays false unless one of the two start attempts below succeeds.
            bool retValue = false;
            ProjectId = projectId;
            // take configuration from mw_gate.properties
            bool lUseWebServices = new[] { "SOLE", "QUAVETIA" }.Contains(ProjectId) && (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_WS_attiva_comunicazione_tramite_web_services") == "yes";
            // Only the exact string "yes" enables killing the server on timeout.
            bool lKillServerOnTimeout = "yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_kill_SoleRpcServer_on_timeout"));
            // Unparsable or missing values give 0, which the assignments below treat as "use the
            // default".
            _ = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_timeout_PING"), out int tPing);
            _ = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_timeout_servizi_ordinari"), out int tRegServ);
            _ = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", ProjectId + "_timeout_servizi_massivi"), out int tMassServ);
            useWebServices = lUseWebServices;
            killServerOnTimeout = lKillServerOnTimeout;
            // Unlike the service timeouts, a non-positive ping value keeps the current field, so
            // "0" leaves the previous value (1000 ms initially).
            timeoutPing = tPing > 0 ? tPing : timeoutPing;
            timeoutRegularServices = tRegServ > 0 ? tRegServ : TIMEOUT_REGULAR_SERVICES;
            timeoutMassiveServices = tMassServ > 0 ? tMassServ : TIMEOUT_MASSIVE_SERVICES;
            // initialize SoleRpcServer process
            if (_tryInitLight())
            {
                // The first attempt reuses a running server process if there is one.
                retValue = true;
            } /*_tryInitLight()*/
            else if (_tryInitWithKillProcess())
            {
                // Reached only if the first attempt failed. It kills any SoleRpcServer process and
                // starts a new one.
                retValue = true;
            } // _tryInitWithKillProcess()
            return retValue;
        }

        /// <summary>
        /// Wraps _initRpcEnvironment so that any exception is recorded in _errMessage and reported
        /// as false.
        /// </summary>
        private bool _tryInitLight()
        {
            _errMessage = string.Empty;
            bool retValue = false;
            try
            {
                retValue = _initRpcEnvironment();
            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Kills every process named SoleRpcServer, including one other clients may be using,
        /// before starting again.
        /// </summary>
        private bool _tryInitWithKillProcess()
        {
            Utility.GenericUtils.FindAndKillProcess(_serverRpcProcessName);
            return _tryInitLight();
        }

        /// <summary>
        /// Run RPC server and try to init SoleRpcClient (it is a wrapper of soleObject).
        /// </summary>
        /// <returns></returns>
        private bool _initRpcEnvironment()
        {
            _errMessage = string.Empty;
            // A server already running, possibly started by another client, is reused rather than
            // started twice.
            if (!Utility.GenericUtils.IsProcessRunning(_serverRpcProcessName))
            {
                _runRpcServer();
            } /*IsProcessRunning()*/
            else
            {
                Logger.Debug($"{_processName} -> {_serverRpcExeName} already running");
            }
            // The client step runs even if the server did not appear. Its own retries then decide
            // the result.
            return _runRpcClient();
        }

        /// <summary>
        /// Starts SoleRpcServer from the application base directory with ProjectId as its only
        /// argument. A start failure is only logged.
        /// </summary>
        private void _runRpcServer()
        {
            var objProcess = new Process();
            try
            {
                objProcess.StartInfo.UseShellExecute = true;
                objProcess.StartInfo.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _serverRpcExeName);
                objProcess.StartInfo.Arguments = ProjectId;
                objProcess.Start();
                Logger.Debug($"{_processName} -> {_serverRpcExeName} started");
            }
            catch (Exception ex1)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{ex1}{Environment.NewLine}");
            }
            var timeoutStopwatch = new Stopwatch();
            timeoutStopwatch.Start();
            // Waits up to 10 seconds for the process name to appear, re-checking without pausing.
            // The outcome is not returned.
            while (timeoutStopwatch.Elapsed < TimeSpan.FromSeconds(10))
            {
                if (Utility.GenericUtils.IsProcessRunning(_serverRpcProcessName))
                {
                    // Server rpc verificato
                    break;
                } // IsProcessRunning()
            } // while timeout
            timeoutStopwatch.Stop();
        }

        /// <summary>
        /// Connects to the server and sends Init_DllSOLE with this instance's settings. Returns
        /// true when the server answers.
        /// </summary>
        private bool _runRpcClient()
        {
            _errMessage = string.Empty;
            bool retValue = false;
            try
            {
                // A uniquely named IPC channel is registered on each call, so repeated
                // initialisation does not collide with an existing channel name.
                ChannelServices.RegisterChannel(Utility.IpcRemotingUtil.CreateIpcChannelWithUniqueName(), true);
                // Makes 31 attempts (0 to 30) with a 500 ms pause after each RemotingException,
                // about 15 seconds of waiting before giving up.
                for (int i = 0; i <= 30; i++)
                {
                    try
                    {
                        if (remoteObject == null)
                        {
                            // Activator.GetObject only builds a proxy without contacting the
                            // server. The first real contact is the FUNC call below, which is
                            // where an absent server raises RemotingException.
                            remoteObject = (Elvetia.NORVATEC.RemotableObjects.SOLEObject)Activator.GetObject(typeof(Elvetia.NORVATEC.RemotableObjects.SOLEObject), Elvetia.NORVATEC.RemotableObjects.SOLEObject.ServerUrl);
                        } // remoteObject not found
                        if (remoteObject != null)
                        {
                            string strResponse = string.Empty;
                            Logger.Debug($"{_processName} -> remote object found -> Init_DllSOLE() attempt: {i}");
                            using (RGRegoleFuncProt operationData = new RGRegoleFuncProt())
                            {
                                // The server reads these six values by position, so their order
                                // must match on both sides.
                                operationData.AddParamByRef(ProjectId);
                                operationData.AddParamByRef(useWebServices);
                                operationData.AddParamByRef(killServerOnTimeout);
                                operationData.AddParamByRef(timeoutPing);
                                operationData.AddParamByRef(timeoutRegularServices);
                                operationData.AddParamByRef(timeoutMassiveServices);
                                strResponse = FUNC(RPC_SOLEFunction.Init_DllSOLE, operationData.Serialize());
                            }
                            // FUNC already throws on TIMEOUT replies. That plain Exception is not
                            // a RemotingException, so it leaves the loop through the outer catch
                            // and the method returns false.
                            if (!strResponse.StartsWith("TIMEOUT"))
                            {
                                Logger.Debug($"{_processName} -> Init_DllSOLE : ok");
                                retValue = true;
                            } /*startMess response is ok */
                            else
                            {
                                Logger.Debug($"{_processName} -> Init_DllSOLE : ko");
                                retValue = false;
                            }
                            // Stops after the first attempt that reached the server, whatever its
                            // reply.
                            break;
                        } /*startMess response is ok*/
                    }
                    catch (RemotingException ex)
                    {
                        // Only remoting failures are retried. They are recorded, and the next
                        // attempt follows after a short pause.
                        _errMessage = ex.Message;
                        Logger.Error($"{_processName} -> exception: {Environment.NewLine}{ex}{Environment.NewLine}");
                        Thread.Sleep(500);
                    } /*try startMess catch exc RemotingException*/
                } /*for to get stated remote object*/
            }
            catch (Exception e)
            {
                // Any other failure, including channel registration, ends all attempts with false.
                _errMessage = e.Message;
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
            }
            return retValue;
        }
        /// <summary>
        /// Decides if re-init based on ping response.
        /// </summary>
        private void _verifyPD()
        {
            // Called before each server query. A failed ping triggers a full re-initialisation and
            // restart of transactions.
            if (!_pingRpcServer())
            {
                // These are the public, routed methods, so the flag is read again. PD_Start is
                // skipped if PD_Init fails.
                if (!PD_Init(ProjectId) || !PD_Start())
                {
                    // The message starts with TIMEOUT, so the send methods' catch blocks do not
                    // force status 503 for it.
                    throw new Exception("TIMEOUT on _verifyPD()");
                }
            }/*_pingRpcServer returns false*/
        }

        /// <summary>
        /// Starts SOLE transactions.
        /// </summary>
        /// <returns></returns>
        public bool PD_Start_LEGACY()
        {
            _errMessage = string.Empty;
            bool retValue = false;
            try
            {
                //verify that rpc environment is ready
                if (!_pingRpcServer() && !PD_Init(ProjectId))
                {
                    // Thrown only when the ping fails and re-initialisation also fails. A
                    // successful ping skips PD_Init entirely.
                    throw new Exception($"TIMEOUT on PD_Start({ProjectId})");
                }
                string strResponse = FUNC(RPC_SOLEFunction.StartSole, string.Empty);
                // bool.TryParse accepts "True" or "false" in any case. A false result is logged as
                // a warning and turned into true. Any non-boolean reply yields false with an error
                // message.
                if (bool.TryParse(strResponse, out retValue))
                {
                    if (!retValue)
                    {
                        ManagerProxy.getInstance().DebugMessageManager.MsgDbg("startSole()=false ma ignoro il valore di ritorno", LogLevel.WARN);
                        retValue = true;
                    }
                }
                else
                {
                    _errMessage = "TIMEOUT in startSole() <-> " + strResponse;
                    Logger.Error($"{_processName} -> {_errMessage}");
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(_errMessage);
                    retValue = false;
                }
            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Stops SOLE transactions.
        /// </summary>
        public void PD_Stop_LEGACY()
        {
            _errMessage = string.Empty;
            try
            {
                // The server reply is ignored. Only an exception from the call matters.
                FUNC(RPC_SOLEFunction.StopSole, string.Empty);
            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message, LogLevel.WARN);
                // When stop fails, the server process is killed by name, which also affects other
                // clients attached to it.
                Utility.GenericUtils.FindAndKillProcess(_serverRpcProcessName);
            }
        }

        /// <summary>
        /// Return version in string format.
        /// </summary>
        /// <returns></returns>
        public string PD_GetVersionePorta_LEGACY()
        {
            _errMessage = string.Empty;
            // "N.D." is returned when the server cannot be reached or the call fails.
            string strResponse = "N.D.";
            try
            {
                _verifyPD();
                strResponse = FUNC(RPC_SOLEFunction.GetVersionePorta, string.Empty);

            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
            }
            return strResponse;
        }

        /// <summary>
        /// Bypass threatment of certificate.
        /// </summary>
        /// <returns></returns>
        public int PD_GetDemaConfig_LEGACY()
        {
            _errMessage = string.Empty;
            int retValue = -1;
            try
            {
                _verifyPD();
                // int.Parse throws on a non-numeric reply. That exception is caught below and the
                // method returns -1.
                retValue = int.Parse(FUNC(RPC_SOLEFunction.GetDemaConfig, string.Empty));

            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
            }
            return retValue;
        }

        /// <summary>
        /// Catline.
        /// </summary>
        /// <param name="userAslCode"></param>
        /// <returns>catline</returns>
        public string PD_GetCodiceSOLE_LEGACY(string userAslCode)
        {
            _errMessage = string.Empty;
            string retValue = string.Empty;
            try
            {
                _verifyPD();
                using (RGRegoleFuncProt operationData = new RGRegoleFuncProt())
                {
                    // The ASL code is the only parameter. FUNC appends the process name after it.
                    operationData.AddParamByRef(userAslCode);
                    retValue = FUNC(RPC_SOLEFunction.GetCodiceSOLE, operationData.Serialize());
                } /*operationData*/
            }
            catch (Exception e)
            {
                Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                _errMessage = e.Message;
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
            }
            return retValue;
        }

        #region Main send methods
        /// <summary>
        /// This wrapper is called by this class main method (PD_SendMessageA/PD_SendMessageS).
        /// It looks up for a file that have to be returned as a response for msg sent.
        /// </summary>
        public string PD_SendMessageWrap(string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription, bool isSynchronous)
        {
            // Both start at 0, so the failure text below reports 0/0 when the message was never
            // sent.
            int isStatusOk = 0;
            int status = 0;
            string responseMessage = string.Empty;
            // When the debug manager returns a non-null value for this project and service key,
            // that value becomes the response and nothing is sent.
            string forcedFileName = ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(ProjectId, servizio + (isSynchronous ? "_S" : "_A"));
            bool isForced = forcedFileName != null;
            // Example log tag: servizio "SIRD", synchronous and forced gives "SIRD_S_forced". The
            // same tag is used for the response below.
            ManagerProxy.getInstance().DebugLogManager.LogRequest(xmlExternalPrescription, ProjectId, servizio + (isSynchronous ? "_S" : "_A") + (isForced ? "_forced" : string.Empty));
            try
            {
                if (isForced)
                {
                    responseMessage = forcedFileName;
                }
                else if (isSynchronous)
                {
                    // Calls the public routed methods, so the rpc-server flag decides the
                    // transport here too.
                    responseMessage = PD_SendMessageS(out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
                }
                else
                {
                    responseMessage = PD_SendMessageA(out isStatusOk, out status, servizio, mittenteCF, mittenteRegione, mittenteASL, xmlExternalPrescription);
                }
            }
            catch (Exception e)
            {
                // Exceptions are shown together with the status values reached so far; the
                // response stays empty.
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg($"eccezione: {e.Message}{Environment.NewLine}(isStatusOk: {isStatusOk}{Environment.NewLine}status: {status})");
            }
            ManagerProxy.getInstance().DebugLogManager.LogResponse(responseMessage, ProjectId, servizio + (isSynchronous ? "_S" : "_A") + (isForced ? "_forced" : string.Empty));
            try
            {
                // Only an exact empty string enters here. A null response, possible on the
                // in-process branch, skips the status mapping.
                if (responseMessage == string.Empty)
                {
                    string sendMessageFailureReason;
                    // Each known status selects a reason text. Only 503 also changes the response,
                    // which makes it non-empty.
                    switch (status)
                    {
                        case 200:
                            sendMessageFailureReason = "errore: HL7 invalido"; break;
                        case 300:
                            sendMessageFailureReason = "parametri di spedizione mancanti"; break;
                        case 402:
                            sendMessageFailureReason = "record non inserito nel Buffer"; break;
                        case 500:
                            sendMessageFailureReason = "assenza di linea"; break;
                        case 501:
                            sendMessageFailureReason = "errore durante la spedizione: server non disponibile"; break;
                        case 502:
                            sendMessageFailureReason = "inserimento nel Buffer avvenuto con successo - Spedizione del primo messaggio non riuscita"; break;
                        case 503:
                            /* PD_SendMessageS() viene considerata fallita se stato di risposta < 300, ma il webservice di SOLE in fase di commit transaction
                             * produce una risposta con valore < 300 anche se la transazione non è stata completata.
                             * DEVE essere trattato come ERRORE e forzare stato di risposta = 503 per abortire la transazione corrente.
                             * Per questo se ho case 503, imposto responseMessage = "PLACEHOLDER_TIMEOUT" in modo da non considerare valido il valore di ritorno (sendMessage fallita)
                             */
                            responseMessage = "PLACEHOLDER_TIMEOUT";
                            sendMessageFailureReason = "problemi di connessione (timeout)";
                            break;
                        case 507:
                            sendMessageFailureReason = "risposta della PA errata"; break;
                        case 508:
                            sendMessageFailureReason = "richiesta non autorizzata"; break;
                        case 509:
                            sendMessageFailureReason = "eccezione SOAP"; break;
                        case 510:
                            sendMessageFailureReason = "errore nell'invio"; break;
                        default:
                            sendMessageFailureReason = "codice errore sconosciuto"; break;
                    }
                    // Example: status 501 with isStatusOk 0 produces the failure header, the pair
                    // "(isStatusOk = 0 - status = 501)", and the 501 reason on separate lines.
                    sendMessageFailureReason = $"sendMessage() fallita{Environment.NewLine}(isStatusOk = {isStatusOk}   -   status = {status}){Environment.NewLine}({sendMessageFailureReason})";
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg($"sendMessage fallita: {sendMessageFailureReason}");
                }
            }
            catch (Exception e)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("eccezione: " + e.Message);
            }
            // The caller gets the service reply, the forced value, a placeholder or an empty
            // string.
            return responseMessage;
        }

        /// <summary>
        /// Implements asynchronous send message main method.
        /// Process send message.
        /// </summary>
        /// <param name="isStatusOk"></param>
        /// <param name="status"></param>
        /// <param name="servizio"></param>
        /// <param name="mittenteCF"></param>
        /// <param name="mittenteRegione"></param>
        /// <param name="mittenteASL"></param>
        /// <param name="xmlExternalPrescription"></param>
        /// <returns></returns>
        public string PD_SendMessageA_LEGACY(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            // Sends asynchronously through the RPC server. The certificate and URL are resolved in
            // this process and shipped with the request.
            _errMessage = string.Empty;
            isStatusOk = 0;
            status = 0;
            string responseMessage = string.Empty;
            string caseInsensitiveServizio = servizio;
            // The full ASL code is passed, because PD_GetWebServiceUrl takes its last three digits
            // itself.
            string wsUrl = PD_GetWebServiceUrl(mittenteRegione, mittenteASL);
            // URL and certificate lookup run outside the try block. An exception there, such as a
            // missing SOLE certificate file, reaches the caller directly.
            X509Certificate2 cert = GetWebServiceCertificate(wsUrl, mittenteCF, mittenteRegione, mittenteASL, caseInsensitiveServizio, out string pwd);
            // Pfx export needs an exportable private key. The embedded SOLE certificate is loaded
            // with the Exportable flag.
            byte[] certData = cert?.Export(X509ContentType.Pfx);
            // An empty string tells the server that no certificate was provided.
            string certData64 = certData != null ? Convert.ToBase64String(certData) : string.Empty;
            // For QUAVETIA with web services enabled, a missing certificate returns the placeholder
            // instead of failing, so test prescriptions are not recorded as failed.
            if (ProjectId.Equals("QUAVETIA") && useWebServices && cert == null)
            {
                responseMessage = "PLACE_HOLDER_invio_annullato"; // per evitare che prescrizioni inviate a mano per test non risultino fallite
            } /*aggancio WS non disponibile*/
            else
            {
                try
                {
                    // Re-initialises the server first if it does not answer a ping.
                    _verifyPD();
                    using (RGRegoleFuncProt operationData = new RGRegoleFuncProt())
                    {
                        // The first two positions are by-ref slots that come back updated in the
                        // reply envelope.
                        operationData.AddParamByRef(isStatusOk);
                        operationData.AddParamByRef(status);
                        operationData.AddParamByRef(servizio);
                        operationData.AddParamByRef(mittenteCF);
                        operationData.AddParamByRef(xmlExternalPrescription);
                        operationData.AddParamByRef(wsUrl);
                        operationData.AddParamByRef(certData64);
                        operationData.AddParamByRef(pwd);
                        responseMessage = FUNC(RPC_SOLEFunction.SendMessageA, operationData.Serialize());
                    }
                    // The reply is itself an envelope: RetValue holds the response text, and
                    // ParametersByRef[0] and [1] hold isStatusOk and status.
                    using (RGRegoleFuncProt operationData = RGRegoleFuncProt.Deserialize(responseMessage))
                    {
                        responseMessage = Convert.ToString(operationData.RetValue);
                        isStatusOk = Convert.ToInt32(operationData.ParametersByRef[0]);
                        status = Convert.ToInt32(operationData.ParametersByRef[1]);
                        if (string.IsNullOrWhiteSpace(responseMessage))
                        {
                            // On this branch PD_GetLastError queries the server, which clears
                            // _errMessage.
                            var warnMessage = PD_GetLastError();
                            if (!string.IsNullOrWhiteSpace(warnMessage))
                            {
                                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(warnMessage);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                    _errMessage = e.Message;
                    // Same rule as the in-process send: a TIMEOUT-prefixed message leaves status
                    // as it was, and any other exception forces 503.
                    if (!e.Message.StartsWith("TIMEOUT"))
                    {
                        status = 503; // TIMEOUT!
                        ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message + " -> forzo status=503");
                    }
                    else
                    {
                        ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
                    }
                }
            }
            return responseMessage;
        }

        /// <summary>
        /// Implements synchronous send message main method.
        /// Process send message.
        /// </summary>
        /// <param name="isStatusOk"></param>
        /// <param name="status"></param>
        /// <param name="servizio"></param>
        /// <param name="mittenteCF"></param>
        /// <param name="mittenteRegione"></param>
        /// <param name="mittenteASL"></param>
        /// <param name="xmlExternalPrescription"></param>
        /// <returns></returns>
        public string PD_SendMessageS_LEGACY(out int isStatusOk, out int status, string servizio, string mittenteCF, string mittenteRegione, string mittenteASL, string xmlExternalPrescription)
        {
            // Mirrors PD_SendMessageA_LEGACY step for step. Only the server function,
            // SendMessageS, differs.
            _errMessage = string.Empty;
            isStatusOk = 0;
            status = 0;
            string responseMessage = string.Empty;
            string caseInsensitiveServizio = servizio;
            string wsUrl = PD_GetWebServiceUrl(mittenteRegione, mittenteASL);
            X509Certificate2 cert = GetWebServiceCertificate(wsUrl, mittenteCF, mittenteRegione, mittenteASL, caseInsensitiveServizio, out string pwd);
            byte[] certData = cert?.Export(X509ContentType.Pfx);
            string certData64 = certData != null ? Convert.ToBase64String(certData) : string.Empty;
            // As in the asynchronous version, QUAVETIA with web services and no certificate
            // returns the placeholder without contacting the server.
            if (ProjectId.Equals("QUAVETIA") && useWebServices && cert == null)
            {
                responseMessage = "PLACE_HOLDER_invio_annullato"; // per evitare che prescrizioni inviate a mano per test non risultino fallite
            } /*aggancio WS non disponibile*/
            else
            {
                try
                {
                    _verifyPD();
                    using (RGRegoleFuncProt operationData = new RGRegoleFuncProt())
                    {
                        operationData.AddParamByRef(isStatusOk);
                        operationData.AddParamByRef(status);
                        operationData.AddParamByRef(servizio);
                        operationData.AddParamByRef(mittenteCF);
                        operationData.AddParamByRef(xmlExternalPrescription);
                        operationData.AddParamByRef(wsUrl);
                        operationData.AddParamByRef(certData64);
                        operationData.AddParamByRef(pwd);
                        // The parameter order must stay identical to the asynchronous version,
                        // because the reply is read by the same positions.
                        responseMessage = FUNC(RPC_SOLEFunction.SendMessageS, operationData.Serialize());
                    }
                    using (RGRegoleFuncProt operationData = RGRegoleFuncProt.Deserialize(responseMessage))
                    {
                        // RetValue carries the response. The updated status pair follows in the
                        // by-ref slots.
                        responseMessage = Convert.ToString(operationData.RetValue);
                        isStatusOk = Convert.ToInt32(operationData.ParametersByRef[0]);
                        status = Convert.ToInt32(operationData.ParametersByRef[1]);
                        if (string.IsNullOrWhiteSpace(responseMessage))
                        {
                            var warnMessage = PD_GetLastError();
                            if (!string.IsNullOrWhiteSpace(warnMessage))
                            {
                                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(warnMessage);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error($"{_processName} -> exception: {Environment.NewLine}{e}{Environment.NewLine}");
                    _errMessage = e.Message;
                    if (!e.Message.StartsWith("TIMEOUT"))
                    {
                        // A non-TIMEOUT failure is reported as 503, which PD_SendMessageWrap turns
                        // into a placeholder response.
                        status = 503; // TIMEOUT!
                        ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message + " -> forzo status=503");
                    }
                    else
                    {
                        ManagerProxy.getInstance().DebugMessageManager.MsgDbg(e.Message);
                    }
                }
            }
            return responseMessage;
        }

        #endregion Main send methods

        /// <summary>
        /// Resolves the endpoint for a region and ASL code: first configured overrides, then a
        /// built-in table. Returns an empty string when nothing matches.
        /// </summary>
        public string PD_GetWebServiceUrl(string regione, string ASL)
        {
            // Example: "080105" becomes "105". A null ASL stays null, and a code shorter than
            // three characters throws ArgumentOutOfRangeException to the caller.
            string ASLrid = ASL?.Substring(ASL.Length - 3);
            // Both overrides are looked up per region and per trimmed ASL. The second key also
            // embeds the trimmed ASL, as in "<ProjectId>_WS_SendMessage_url_forced_per_asl_105".
            string wsUrlTestValue = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForASL("mw_gate", ProjectId + "_WS_SendMessage_url_forced", regione, ASLrid);
            string wsUrlTestValue_perASL = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForASL("mw_gate", ProjectId + "_WS_SendMessage_url_forced_per_asl_" + ASLrid, regione, ASLrid);
            // The general forced URL takes precedence over the per-ASL forced URL when both are
            // set.
            if (!string.IsNullOrWhiteSpace(wsUrlTestValue))
            {
                return wsUrlTestValue;
            }
            if (!string.IsNullOrWhiteSpace(wsUrlTestValue_perASL))
            {
                return wsUrlTestValue_perASL;
            }
            switch (ProjectId)
            {
                case "SOLE":
                    // Only the codes listed here have a built-in SOLE endpoint. Any other code
                    // falls through to the empty result.
                    switch (ASLrid)
                    {
                        case "101":
                            return SOLE_wsUrl_101;
                        case "102":
                            return SOLE_wsUrl_102;
                        case "103":
                            return SOLE_wsUrl_103;
                        case "104":
                            return SOLE_wsUrl_104;
                        case "114":
                            return SOLE_wsUrl_114;
                        case "105":
                            return SOLE_wsUrl_105;
                        case "106":
                            return SOLE_wsUrl_106;
                        case "109":
                            return SOLE_wsUrl_109;
                        default:
                            break;
                    }
                    break;
                case "QUAVETIA":
                    // QUAVETIA uses one endpoint regardless of region or ASL.
                    return QUAVETIA_wsUrl;
                default:
                    break;
            }
            // An unknown district, or a project other than SOLE or QUAVETIA, yields an empty URL
            // rather than an error.
            return string.Empty;
        }

        /// <summary>
        /// Builds a PEM text holding the SOLE certificate followed by its RSA private key. The SOLE
        /// lookup is used whatever ProjectId is.
        /// </summary>
        public string PD_GetWebServiceCertificatePEM(string servizio, string regione, string ASL)
        {
            string wsUrl = PD_GetWebServiceUrl(regione, ASL);
            var cert = SOLE_GetWebServiceCertificate(wsUrl, regione, ASL, servizio);
            var builder = new StringBuilder();
            builder.AppendLine("-----BEGIN CERTIFICATE-----");
            // The certificate is DER-encoded with Export(X509ContentType.Cert), and Base64 with
            // InsertLineBreaks wraps lines at 76 characters.
            builder.AppendLine(Convert.ToBase64String(cert.Export(X509ContentType.Cert), Base64FormattingOptions.InsertLineBreaks));
            builder.AppendLine("-----END CERTIFICATE-----");

            // The private key must be an RSACryptoServiceProvider. Any other key type makes this
            // cast throw InvalidCastException.
            AsymmetricCipherKeyPair keyPair = DotNetUtilities.GetRsaKeyPair((RSACryptoServiceProvider)cert.PrivateKey);
            // The StringWriter writes into the same builder, so the key lands after the
            // certificate block.
            using (var streamWriter = new StringWriter(builder))
            {
                var pemWriter = new PemWriter(streamWriter);
                pemWriter.WriteObject(keyPair.Private);
                // Flushing before the builder is read ensures the whole key block is included.
                streamWriter.Flush();
            }
            return builder.ToString();
        }
        #region Certificates

        /// <summary>
        /// Exposed support method to get WS certificates.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="cf"></param>
        /// <param name="regione"></param>
        /// <param name="ASL"></param>
        /// <param name="servizio"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        private X509Certificate2 GetWebServiceCertificate(string webServiceUrl, string cf, string regione, string ASL, string servizio, out string pwd)
        {
            // pwd stays null unless the QUAVETIA lookup sets it.
            pwd = null;
            X509Certificate2 cert = null;
            // While web services are off, every project gets a null certificate, which the send
            // methods handle as a missing certificate.
            if (useWebServices)
            {
                switch (ProjectId)
                {
                    case "SOLE":
                        cert = SOLE_GetWebServiceCertificate(webServiceUrl, regione, ASL, servizio);
                        break;
                    case "QUAVETIA":
                        cert = QUAVETIA_GetWebServiceCertificate(webServiceUrl, cf, regione, ASL, servizio, out pwd);
                        break;
                    default:
                        // Projects other than SOLE and QUAVETIA have no certificate source.
                        cert = null;
                        break;
                }
            }
            return cert;

        }
        /// <summary>
        /// Returns the SOLE certificate with private key.
        /// </summary>
        /// <returns></returns>
        private X509Certificate2 SOLE_GetWebServiceCertificate(string webServiceUrl, string regione, string ASL, string servizio = "")
        {
            // Holds the password-file resource read for the file-based certificate path.
            string certFolder = string.Empty;
            X509Certificate2 cert;

            // selezione del certificato
            string ASLrid = ASL?.Substring(ASL.Length - 3);
            byte[] pubK;
            byte[] privK;
            string certFileName;
            // Test certificates are chosen when the URL contains the laboratory host name; any
            // other URL selects production certificates.
            if (webServiceUrl.Contains("ws.laboratorio.progetto-sole.it"))
            {
                // Certificato TEST
                if (servizio == "SIRD")
                {
                    // SIRD has its own certificate pair. Matching is exact and case-sensitive.
                    pubK = Properties.Resources.sole_cert_TEST_SIRD_DAT;
                    privK = Properties.Resources.sole_cert_TEST_SIRD_P12;
                    certFileName = "sole_cert_TEST_SIRD";
                }
                else if (servizio == "SARC")
                {
                    // SARC also has its own pair.
                    pubK = Properties.Resources.sole_cert_TEST_SARC_DAT;
                    privK = Properties.Resources.sole_cert_TEST_SARC_P12;
                    certFileName = "sole_cert_TEST_SARC";
                }
                else
                {
                    // Every other service, including the default empty string, uses the generic WS
                    // pair.
                    pubK = Properties.Resources.sole_cert_TEST_WS_DAT;
                    privK = Properties.Resources.sole_cert_TEST_WS_P12;
                    certFileName = "sole_cert_TEST_WS";
                }
            }
            else
            {
                // Certificato PROD
                if (servizio == "SIRD")
                {
                    pubK = Properties.Resources.sole_cert_PROD_SIRD_DAT;
                    privK = Properties.Resources.sole_cert_PROD_SIRD_P12;
                    certFileName = "sole_cert_PROD_SIRD";
                }
                else if (servizio == "SARC")
                {
                    pubK = Properties.Resources.sole_cert_PROD_SARC_DAT;
                    privK = Properties.Resources.sole_cert_PROD_SARC_P12;
                    certFileName = "sole_cert_PROD_SARC";
                }
                else
                {
                    pubK = Properties.Resources.sole_cert_PROD_WS_DAT;
                    privK = Properties.Resources.sole_cert_PROD_WS_P12;
                    certFileName = "sole_cert_PROD_WS";
                }
            }

            // Looked up per region and ASL. Any value other than "no", including a missing one,
            // selects the embedded certificate.
            if ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForASL("mw_gate", ProjectId + "_WS_use_embedded_certificate", regione, ASLrid) != "no")
            {
                // The DAT resource bytes are decoded as UTF-8 and used as the password of the
                // PKCS#12 data.
                var publicKey = System.Text.Encoding.UTF8.GetString(pubK);
                // MachineKeySet stores the key in the machine key store. Exportable allows the Pfx
                // export and the PEM key export. PersistKeySet keeps the key after the certificate
                // object is released.
                cert = new X509Certificate2(privK, publicKey, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                if (cert == null)
                {
                    throw new Exception(@"Certificato embedded non valido o password embedded errata.");
                }
            }
            else
            {
                // Example: certFileName "sole_cert_PROD_SIRD" gives
                // Integrazione_SOLE\cert\sole_cert_PROD_SIRD, with .dat for the password and .p12
                // for the certificate.
                string path = System.IO.Path.Combine(@"Integrazione_SOLE\cert", certFileName);
                // The .dat resource is read through the XSLT resource manager one level up, and
                // its result is passed to CertManager as the password source.
                certFolder = ManagerProxy.getInstance().XsltManager.getResource(@"..\" + path + ".dat"); // Extension .dat for password is forced here
                // CertManager resolves the .p12 per region and trimmed ASL. A null result raises
                // the exception below with both relative paths.
                cert = ManagerProxy.getInstance().CertManager.getResourceForAsl(path + ".p12", certFolder, regione, ASLrid);
                if (cert == null)
                {
                    throw new Exception($@"Certificato non trovato (relative path = {path}.p12) o pwd errata (relative path = {path}.dat)");
                }
            }

            return cert;
        }

        /// <summary>
        /// Returns the QUAVETIA certificate with private key.
        /// </summary>
        /// <param name="webServiceUrl"></param>
        /// <param name="cf"></param>
        /// <param name="regione"></param>
        /// <param name="asl"></param>
        /// <param name="servizio"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        private X509Certificate2 QUAVETIA_GetWebServiceCertificate(string webServiceUrl, string cf, string regione, string asl, string servizio, out string pwd)
        {
            pwd = null;
            X509Certificate2 cert = null;
            // QUAVETIA_WS is static, so this project id is shared with every other user of that
            // helper.
            QUAVETIA_WS.ProjectId = ProjectId;
            var authData = QUAVETIA_WS.QUAVETIA_GetAuthCache(cf);
            // A cached entry is used only while its expiry is still in the future. Otherwise the
            // certificate is fetched again remotely.
            if (authData != null && authData.ExpireDate > DateTime.Now)
            {
                // The cached user name and password unlock the locally stored certificate, and the
                // same password is returned to the caller.
                cert = QUAVETIA_WS.QUAVETIA_GetCertificateLocally(authData.UserName, authData.Password, regione, asl);
                pwd = authData.Password;
            }
            else
            {
                // il Cetrificato è ottenibile solo con WS doc_pediatra
                webServiceUrl = webServiceUrl.Replace("/ampere/", "/mmg/"); // WS certificato
                // The client is built on the rewritten "/mmg/" URL, because the certificate is
                // only available from that service.
                var mmg = QUAVETIA_WS.QUAVETIA_GetClient(webServiceUrl, cf, string.Empty);
                pwd = QUAVETIA_WS.QUAVETIA_GetPassword(mmg, cf);
                // An empty password skips the certificate request and the cache update, so null is
                // returned and the send methods answer with the placeholder.
                if (!string.IsNullOrWhiteSpace(pwd))
                {
                    cert = QUAVETIA_WS.QUAVETIA_GetCertificate(mmg, cf, pwd, regione, asl);
                    // The service reports how many seconds the new entry stays valid. That value,
                    // with the password and certificate, is stored in the cache under this cf.
                    int cacheValiditySeconds = QUAVETIA_WS.QUAVETIA_WS_GetCacheValidity(mmg, cf);
                    QUAVETIA_WS.QUAVETIA_SetAuthCache(cf, pwd, cert, cacheValiditySeconds);
                }
            }
            // Returns null when no password was obtained, or whatever the local or remote
            // certificate call produced.
            return cert;
        }
        #endregion Certificates
    }
    #endregion Legacy methods
}
