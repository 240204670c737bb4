/*
 * Runs native-library or web-service messaging functions on request by passing strings through a
 * shared mailbox between a calling thread and a Windows Forms timer. FUNC, the caller side, picks
 * a timeout for the named function, removes the caller's process name from the serialized
 * parameter list, posts "name|param" into the static _REQUEST and waits until the static _RESPONSE
 * is filled. Every poll tick, Worker takes the request, dispatches it through SOLE_FUNC and writes
 * the answer back unless a newer request has been posted; a separate timeout timer can write
 * "TIMEOUT" instead. Init_DllSOLE supplies the settings the rest reads: project id, native or
 * web-service mode, timeouts and whether a timeout ends the process. Each operation then routes to
 * a DLL_ or WS_ variant, and the web send path can sign and encrypt the SOAP request with a client
 * certificate and a username token.
 */
using log4net;
using Microsoft.Web.Services3;
using Microsoft.Web.Services3.Design;
using Microsoft.Web.Services3.Security;
using Microsoft.Web.Services3.Security.Tokens;
using DRASARIO.QUAVETIA_ampere_services;
using DRASARIO.sole2;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Xml.Linq;
using Utility;

namespace DRASARIO
{
    /// <summary>
    /// Each instance owns its own pair of timers, but the request and response strings, the
    /// sequence counter and the dispatch lock are static, so all instances in one process share a
    /// single mailbox.
    /// </summary>
    public class SOLE_LocalWrapper
    {
        #region Campi

        /// <summary>
        /// Timeout timer for the pending FUNC call; FUNC sets its Period from _iTimeout and starts
        /// it after posting, and its Elapsed handler answers the call with "TIMEOUT".
        /// </summary>
        private Timer _timeout_timer = null;

        private static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(SOLE_LocalWrapper));

        //Variabile per indicare se l'ambiente è pronto e inizializzato
        private bool _envReady = false;

        /*
        ESECUZIONE FUNZIONE SERVER SIDE
        ===============================
        per eseguire una funzione nel server il va scritto il nome della funziona e i parametri (FUNC|paramSerializzati) nella variabile _REQUEST.
        Il server legge e aspetta che _RESPONSE sia valorizzata e poi la elabora.
        */

        private static string _REQUEST = string.Empty;
        /// <summary>
        /// _RESPONSE doubles as the wait flag: FUNC sets it to null before posting, and any
        /// non-null value, including "TIMEOUT" or an empty string, ends the wait.
        /// </summary>
        private static string _RESPONSE = string.Empty;
        /// <summary>
        /// Bumped by FUNC for each posted request; Worker copies it before dispatching and writes
        /// its answer only if the value is unchanged, so a late answer to a request that timed out
        /// is not taken as the answer to the next one.
        /// </summary>
        private static volatile int _requestSeq = 0;

        /// <summary>
        /// Static, so SOLE_FUNC dispatches run one at a time across every instance, not only within
        /// one.
        /// </summary>
        private static object m_Lock_s = new object();
        /// <summary>
        /// Taken from the last element of the caller's parameter list by FUNC and prefixed to log
        /// lines; the dispatch side reads whatever the most recent FUNC stored.
        /// </summary>
        private string _callerProcessName = string.Empty;

        /// <summary>
        /// Per-instance lock that keeps FUNC calls on one instance from posting over each other's
        /// request while one of them is waiting.
        /// </summary>
        private object m_Lock = new object();
        /// <summary>
        /// A Windows Forms timer raises Tick on the thread running the message loop, so Worker and
        /// every dispatched function run there rather than on the thread that called FUNC.
        /// </summary>
        private System.Windows.Forms.Timer _TIMER_SOLE = new System.Windows.Forms.Timer();
        /// <summary>
        /// Polling period in milliseconds; a posted request can wait up to roughly this long before
        /// Worker picks it up.
        /// </summary>
        private int _interval_check_request = 100;
        /// <summary>
        /// Starting value only: SOLE_FUNC_setTimeout replaces it for each call with the ping,
        /// regular or massive value, and those stay 0 until an Init_DllSOLE call has supplied them.
        /// </summary>
        private int _iTimeout = 15000; //timeout espresso in msec.
        /// <summary>
        /// Loop flag for FUNC's wait; it is cleared only once a response has been taken.
        /// </summary>
        private bool _process_func = false; //impedisce la fuoriuscita endless del service.

        //Delegati per entry-point
        private delegate bool delegate_startSole();
        private delegate void delegate_stopSole();
        /// <summary>
        /// Exports returning a char pointer are declared as sbyte* so the DLL_ wrappers can copy
        /// the null-terminated bytes into a managed string.
        /// </summary>
        private unsafe delegate sbyte* delegate_getVersionePorta();
        private delegate int delegate_getDemaConfig();
        private unsafe delegate sbyte* delegate_getCodiceSOLE(string userAslCode);
        /// <summary>
        /// The two out integers receive status values from the native call; the DLL_ wrappers hand
        /// them back to the caller.
        /// </summary>
        private unsafe delegate sbyte* delegate_sendMessageS(out int isStatusOk, out int status, string servizio, string mittente, string buff);
        private unsafe delegate sbyte* delegate_sendMessageA(out int isStatusOk, out int status, string servizio, string mittente, string buff);
        private unsafe delegate sbyte* delegate_sendMessage(out int isStatusOk, out int status, string servizio, string mittente, string buff);

        //Variabili di delegati per entry-point
        private delegate_startSole startSole;
        private delegate_stopSole stopSole;
        private delegate_getDemaConfig getDemaConfig;
        private delegate_getVersionePorta getVersionePorta;
        private delegate_getCodiceSOLE getCodiceSOLE;
        private delegate_sendMessageS sendMessageS;
        private delegate_sendMessageA sendMessageA;
        private delegate_sendMessage sendMessage;

        /// <summary>
        /// Set from Init_DllSOLE parameters 1 and 2; before that call both are false, so the DLL
        /// path is taken and a timeout does not end the process.
        /// </summary>
        private bool useWebServices;
        private bool killServerOnTimeout;
        /// <summary>
        /// Millisecond values that SOLE_FUNC_setTimeout, not _init_DllSOLE_sub, reads from
        /// Init_DllSOLE parameters 3 to 5.
        /// </summary>
        private int pingTimeout;
        private int regularServicesTimeout;
        private int massiveServicesTimeout;

        /// <summary>
        /// Set after the first StartSole attempt whatever its result, so later StartSole calls
        /// return false without reaching the DLL or web path.
        /// </summary>
        private bool isAlreadyStarted = false;

        #endregion Campi

        #region Dichiarazioni API UNMANAGED

        /// <summary>
        /// Win32 loader functions used by _init_DllSOLE_sub to bind native exports at run time, so
        /// the library file can be chosen from ProjectId.
        /// </summary>
        [DllImport(@"kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllName);

        [DllImport(@"kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        #endregion Dichiarazioni API UNMANAGED

        #region Proprietà

        /// <summary>
        /// True only after the most recent Init_DllSOLE succeeded; a later failed init sets it back
        /// to false.
        /// </summary>
        public bool EnvReady
        {
            get
            {
                return _envReady;
            }
        }

        #endregion Proprietà

        #region Eventi Esposti

        /// <summary>
        /// Raised inside Init_DllSOLE, which runs from Worker, so handlers run on the thread that
        /// drives the Forms timer and delay the answer to the waiting FUNC call.
        /// </summary>
        public event EventHandler InitFailed;

        /// <summary>
        /// Copying the event to a local keeps the null test and the call on the same delegate even
        /// if a handler is removed in between.
        /// </summary>
        protected virtual void OnInitFailed(EventArgs e)
        {
            EventHandler handler = InitFailed;
            handler?.Invoke(this, e);
        }

        public event EventHandler InitSuccess;

        protected virtual void OnInitSuccess(EventArgs e)
        {
            EventHandler handler = InitSuccess;
            handler?.Invoke(this, e);
        }

        #endregion Eventi Esposti

        #region Costruttori

        //costruttore lato server.
        public SOLE_LocalWrapper()
        {
            // The polling timer starts at once, so Worker is live from construction; the timeout
            // timer below is only created here and FUNC starts it for each call.
            _TIMER_SOLE.Interval = _interval_check_request;
            _TIMER_SOLE.Tick += OnTimerSOLEEvent;
            _TIMER_SOLE.Enabled = true;

            //timeout di politicizzazione client per funzione
            _timeout_timer = new Timer(_iTimeout);
            // Elapsed is wired once; FUNC restarts this same timer for every call.
            _timeout_timer.Elapsed += _timeout_timer_Elapsed;
        }

        #endregion Costruttori

        #region Funzioni/Procedure Server-Side

        /// <summary>
        /// Disabling the timer while Worker runs stops further ticks from re-entering it during a
        /// slow native or web call.
        /// </summary>
        private void OnTimerSOLEEvent(Object sender, System.EventArgs e)
        {
            _TIMER_SOLE.Enabled = false;
            Worker();
            _TIMER_SOLE.Enabled = true;
        }

        /// <summary>
        /// Takes at most one posted request per tick. For example, _REQUEST "Ping|xyz" gives name
        /// "Ping" and param "xyz"; splitting at the first '|' lets the serialized parameters
        /// contain further '|' characters.
        /// </summary>
        private void Worker()
        {
            // Controllo se mi e' stata fatta una REQUEST
            if (!string.IsNullOrEmpty(_REQUEST))
            {
                // Captured before the request is cleared. Example: request 1 times out, FUNC posts
                // request 2 and the counter becomes 2; when request 1 finishes here seq is still
                // 1, so its answer is dropped.
                int seq = _requestSeq;
                //Risoluzione richieste
                string name = _REQUEST.Substring(0, _REQUEST.IndexOf("|"));
                string param = _REQUEST.Substring(_REQUEST.IndexOf("|") + 1);

                //azzero richiesta
                _REQUEST = string.Empty;
                //Risoluzione della funzione richiesta
                string response = SOLE_FUNC(name, param);
                // La risposta viene scritta solo se nel frattempo non e' stata postata una nuova richiesta
                if (seq == _requestSeq)
                    _RESPONSE = response;
            }
        }

        #endregion Funzioni/Procedure Server-Side

        #region Eventi

        /// <summary>
        /// Stopping first makes the timeout fire once per start; the "TIMEOUT" string then ends
        /// FUNC's wait like any other response.
        /// </summary>
        private void _timeout_timer_Elapsed(object sender, EventArgs e)
        {
            _timeout_timer.Stop();
            _RESPONSE = "TIMEOUT";
        }

        #endregion Eventi

        #region Funzioni/Procedure Client-Side

        public void Dispose()
        {
        }

        /// <summary>
        /// Caller side of the mailbox. The serialized param ends with the caller's process name,
        /// which is removed before posting: parameters [a, b, "app"] set _callerProcessName to
        /// "app", log _par as "a,b" and post a list holding only a and b, while a one-element list
        /// posts an empty param. Returns the response, "TIMEOUT" when the timeout timer answered
        /// first, or an empty string after an error.
        /// </summary>
        public string FUNC(Guid bridge_guid, string name, string param)
        {
            string _res = string.Empty;
            string _par = string.Empty;

            //Recupero ultimo timout configurato
            SOLE_FUNC_setTimeout(name, param);
            // Period follows whichever timeout SOLE_FUNC_setTimeout chose; for an unknown name it
            // keeps the previous value.
            _timeout_timer.Period = _iTimeout;

            try
            {
                using (RGRegoleFuncProt rgr = RGRegoleFuncProt.Deserialize(param))
                using (RGRegoleFuncProt rgr_new = new RGRegoleFuncProt())
                {
                    _callerProcessName = Convert.ToString(rgr.ParametersByRef[rgr.ParametersByRef.Count - 1]);
                    if (rgr.ParametersByRef.Count == 1)
                    {
                        param = string.Empty;
                        _par = param;
                    }
                    else
                    {
                        // Copies every element except the last into a fresh list; a comma follows
                        // each copied element but the final one, so two elements log as "a,b".
                        for (int i = 0; i < rgr.ParametersByRef.Count - 1; i++)
                        {
                            rgr_new.AddParamByRef(rgr.GetParamByRef(i));
                            _par += rgr.GetParamByRef(i)?.ToString() +
                                (i < rgr.ParametersByRef.Count - 2 ? "," : string.Empty);
                        }
                        param = rgr_new.Serialize();
                    }
                }
            }
            catch (Exception ex)
            {
                // Deserialization or copy failures are only logged: param keeps the value
                // received, _par stays empty, and the request is still posted below.
                Logger.Error(_callerProcessName + " -> " + ex);
                LastError = ex.Message;
            }

            // The timeout is shown in seconds, so a Period of 15000 logs as "15 s".
            Logger.Debug(_callerProcessName + " -> Called function: " + name + " with param [" + _par + "] (timeout = " + (Convert.ToDouble(_timeout_timer.Period) / 1000).ToString() + " s)");

            lock (m_Lock)
            {
                Logger.Info($"LOCK - Entrato nel lock FUNC - funzione: {name}");
                // The response is cleared and the counter bumped before the request becomes
                // visible, so once Worker sees the new request, the counter it copies already
                // belongs to it.
                _RESPONSE = null;
                _requestSeq++;
                _REQUEST = name + "|" + param;
                _process_func = true;
                // The timeout starts only after posting, so it also counts the time the request
                // waits for the next poll tick.
                _timeout_timer.Start();

                try
                {
                    // Waits by looping until Worker or the timeout timer writes _RESPONSE; FUNC
                    // must therefore run on a thread other than the one running the Forms message
                    // loop, since Worker runs there.
                    while (_process_func) // attendi che la risposta sia stata ricevutta
                    {
                        if (_RESPONSE != null)
                        {
                            Logger.Debug(_callerProcessName + " -> FUNC(" + name + ") - retvalue = " + _RESPONSE + Environment.NewLine);
                            // With killServerOnTimeout set the whole process ends here; otherwise
                            // "TIMEOUT" is returned to the caller as the result string.
                            if ("TIMEOUT".Equals(_RESPONSE))
                            {
                                // kill del processo nel caso di timeout
                                if (killServerOnTimeout)
                                {
                                    LogHelper?.LogInfo(_callerProcessName + " -> FUNC(" + name + ") - kill on timeout" + Environment.NewLine);
                                    Process.GetCurrentProcess().Kill();
                                }
                            }
                            else
                            {
                                // chiamata non in timeout
                                if (UsedDllLogCounter == 0)
                                {
                                    UsedDllLogCounter++;
                                }
                            }

                            // The timer is stopped as soon as an answer is taken, so it runs only
                            // while a call is waiting.
                            _timeout_timer.Stop();
                            _res = _RESPONSE;
                            _process_func = false;
                            _RESPONSE = string.Empty; //pulisco risposta per la prossima chiamata
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LastError = ex.Message;
                    Logger.Error(_callerProcessName + " -> " + ex);
                }
            }

            Logger.Info($"LOCK - §Uscito dal lock FUNC - funzione: {name}");
            return _res;
        }

        /// <summary>
        /// Logs the modules loaded in this process and, when one is running, in the first process
        /// with the looked-up name; any failure becomes a single error line.
        /// </summary>
        private void LogUsedDll(string logLabel)
        {
            try
            {
                Logger?.Info("\n\n" + logLabel + ":\n\n");

                Process thisPc = Process.GetCurrentProcess();
                List<(string ModuleName, string FileName, string FileVersion, string ProdVersion)> modules = GetLoadedDlls(thisPc);
                // Labels come from reflection over the value tuple, so the lines read Item1 to
                // Item4: tuple element names exist only at compile time.
                string dllLogs = string.Join("\n\n", modules.Select(dll => string.Join("\n", dll.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(field => $"{field.Name}: {field.GetValue(dll)}"))));
                Logger.Info("\n\nPROCESSO " + thisPc.ProcessName + ": \n\n" + dllLogs + "\n\n");

                // Cerca e registra le dll di millewin
                Process[] millewins = Process.GetProcessesByName("Millewin"); // nome processo millewin
                // When several processes share the name, only the first one returned is logged.
                if (millewins.Length > 0)
                {
                    Process millewinPc = millewins[0];
                    modules = GetLoadedDlls(millewinPc);
                    dllLogs = string.Join("\n\n", modules.Select(dll => string.Join("\n", dll.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(field => $"{field.Name}: {field.GetValue(dll)}"))));
                    Logger.Info("\n\nPROCESSO " + millewinPc.ProcessName + ": \n\n" + dllLogs + "\n\n");
                }
            } catch (Exception e) { Logger.Error($"Log dll di processo fallito ({e.Message})"); }
        }

        /// <summary>
        /// Returns one entry per module with its file and product version strings; a failure while
        /// enumerating is logged, and the entries gathered so far, possibly none, are returned.
        /// </summary>
        private List<(string ModuleName, string FileName, string FileVersion, string ProdVersion)> GetLoadedDlls(Process process)
        {
            var dllList = new List<(string ModuleName, string FileName, string FileVersion, string ProdVersion)>();

            try
            {
                foreach (ProcessModule module in process.Modules)
                {
                    string moduleName = module.ModuleName;
                    string fileName = module.FileName;
                    string fileVersion = module.FileVersionInfo.FileVersion;
                    string prodVersion = module.FileVersionInfo.ProductVersion;

                    dllList.Add((moduleName, fileName, fileVersion, prodVersion));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(_callerProcessName + " -> Errore durante il recupero delle informazioni sulle DLL: " + ex.Message);
            }

            return dllList;
        }

        private string Ping()
        {
            // The "yyy" specifier prints the year with at least three digits, so a four-digit year
            // appears in full; the reply is the dispatch side's local time.
            return DateTime.Now.ToString("yyy-MM-dd HH:mm:ss");
        }

        #endregion Funzioni/Procedure Client-Side

        #region Funzioni/Procedure Comuni alle 2 modalità

        /// <summary>
        /// Dispatch side of the mailbox, run from Worker. StopSole and any member without a case
        /// leave the result empty, and an exception from a handler is logged and also yields an
        /// empty string. Bool and int results travel as ToString text, such as "True" or "-1".
        /// </summary>
        private string SOLE_FUNC(string name, string param)
        {
            string _res = string.Empty;
            // An unknown function name is logged and answered with an empty string.
            if (!Enum.TryParse(name, out RPC_SOLEFunction function))
            {
                Logger.Error(_callerProcessName + " -> funzione sconosciuta: " + name);
                return _res;
            }

            // Every dispatch takes the static lock, so calls from all instances reach the native
            // library or web service one at a time.
            lock (m_Lock_s)
            {
                Logger.Info(string.Format("LOCK - Entrato nel lock SOLE_FUNC - funzione: {0}", function));

                try
                {
                    switch(function)
                    {
                        case RPC_SOLEFunction.Init_DllSOLE:
                            _res = Init_DllSOLE(param).ToString();
                            break;
                        case RPC_SOLEFunction.StartSole:
                            _res = StartSole().ToString();
                            break;
                        case RPC_SOLEFunction.StopSole:
                            StopSole();
                            break;
                        case RPC_SOLEFunction.GetVersionePorta:
                            _res = GetVersionePorta();
                            break;
                        case RPC_SOLEFunction.GetDemaConfig:
                            _res = GetDemaConfig().ToString();
                            break;
                        case RPC_SOLEFunction.GetCodiceSOLE:
                            _res = _GetCodiceSOLE(param);
                            break;
                        case RPC_SOLEFunction.SendMessageA:
                            _res = _SendMessageA(param);
                            break;
                        case RPC_SOLEFunction.SendMessageS:
                            _res = _SendMessageS(param);
                            break;
                        case RPC_SOLEFunction.LastError:
                            _res = LastError;
                            break;
                        case RPC_SOLEFunction.Ping:
                            _res = Ping();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(_callerProcessName + " -> " + ex);
                }
            }

            Logger.Info(string.Format("LOCK - Uscito dal lock SOLE_FUNC - funzione: {0}", function));

            return _res;
        }

        /// <summary>
        /// Chooses _iTimeout for the call about to be posted, reading positional parameters from
        /// the full list FUNC received. For Init_DllSOLE the three stored timeouts are set first,
        /// so the Init call itself already runs under the new regular timeout. An unknown name
        /// makes Enum.Parse throw; the error is logged and _iTimeout keeps its previous value.
        /// </summary>
        private void SOLE_FUNC_setTimeout(string name, string param)
        {
            string _sender = string.Empty;
            try
            {
                RPC_SOLEFunction function = (RPC_SOLEFunction)Enum.Parse(typeof(RPC_SOLEFunction), name);

                // An empty param skips the parameter reads; the timeout is still picked from the
                // stored values.
                if (!string.IsNullOrEmpty(param))
                {
                    using (RGRegoleFuncProt rgr = RGRegoleFuncProt.Deserialize(param))
                    {
                        switch (function)
                        {
                            case RPC_SOLEFunction.Init_DllSOLE:
                                {
                                    int idx = 3; // si parte da 3 a causa dei tre parametri di init che vanno saltati
                                    // A list such as [id, true, false, 2000, 15000, 60000, caller]
                                    // gives ping 2000, regular 15000 and massive 60000
                                    // milliseconds.
                                    pingTimeout = Convert.ToInt32(rgr.ParametersByRef[idx++]);
                                    regularServicesTimeout = Convert.ToInt32(rgr.ParametersByRef[idx++]);
                                    massiveServicesTimeout = Convert.ToInt32(rgr.ParametersByRef[idx++]);
                                }
                                break;
                            case RPC_SOLEFunction.SendMessageA:
                            case RPC_SOLEFunction.SendMessageS:
                                // Index 2 is the element _SendMessageA and _SendMessageS read as
                                // servizio; its value decides the timeout class below.
                                _sender = Convert.ToString(rgr.ParametersByRef[2]); // il codice ASL o provincia
                                break;
                        }
                    }
                }

                switch (function)
                {
                    case RPC_SOLEFunction.LastError:
                    case RPC_SOLEFunction.Ping:
                        _iTimeout = pingTimeout;
                        break;
                    case RPC_SOLEFunction.Init_DllSOLE:
                    case RPC_SOLEFunction.StartSole:
                    case RPC_SOLEFunction.StopSole:
                    case RPC_SOLEFunction.GetVersionePorta:
                    case RPC_SOLEFunction.GetDemaConfig:
                    case RPC_SOLEFunction.GetCodiceSOLE:
                        _iTimeout = regularServicesTimeout;
                        break;
                    case RPC_SOLEFunction.SendMessageA:
                    case RPC_SOLEFunction.SendMessageS:
                        // Sends whose index-2 value matches one of the four listed codes get
                        // massiveServicesTimeout; any other value, including an empty one, gets
                        // the regular timeout.
                        _iTimeout = (new[] { "SATV", "SAARV", "SATAMB", "SAIN" }.Contains(_sender)) ? massiveServicesTimeout : regularServicesTimeout;
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(_callerProcessName + " -> " + ex);
                LastError = ex.Message;
            }
        }

        /// <summary>
        /// Records the outcome in _envReady, raises InitSuccess or InitFailed, and returns the same
        /// flag, which SOLE_FUNC sends back as "True" or "False".
        /// </summary>
        private bool Init_DllSOLE(string param)
        {
            bool _ret = _init_DllSOLE_sub(param);

            if (_ret)
            {
                _envReady = true;
                OnInitSuccess(EventArgs.Empty);
            }
            else
            {
                _envReady = false;
                OnInitFailed(EventArgs.Empty);
            }
            return _envReady;
        }

        /// <summary>
        /// Reads ProjectId, useWebServices and killServerOnTimeout from parameters 0 to 2, then
        /// binds the native exports in DLL mode. _retVal turns false only when the loading block
        /// throws; a failure while reading parameters is logged and loading still runs with the
        /// fields' current values.
        /// </summary>
        private bool _init_DllSOLE_sub(string param)
        {
            bool _retVal = true;
            try
            {
                using (RGRegoleFuncProt rgr = RGRegoleFuncProt.Deserialize(param))
                {
                    int idx = 0;
                    ProjectId = Convert.ToString(rgr.ParametersByRef[idx++]);
                    // Convert.ToBoolean accepts a boolean or text such as "true" or "False";
                    // anything else throws and lands in the catch below.
                    useWebServices = Convert.ToBoolean(rgr.ParametersByRef[idx++]);
                    killServerOnTimeout = Convert.ToBoolean(rgr.ParametersByRef[idx++]);
                }
            }
            catch (Exception exc)
            {
                Logger.Error(_callerProcessName + " -> " + exc);
                LastError = exc.Message;
            }

            // tenta di inizializzare logHelper
            try
            {
                // Any failure here is ignored and LogHelper keeps its value; FUNC calls it through
                // ?. so a null helper only skips that log line.
                LogHelper = DAO.Millewin.DaoTools.GetLogHelper("SoleRpcServer", ProjectId);
            }
            catch (Exception) { }

            //caricamento Dll sole
            try
            {
                // In web-service mode nothing is loaded and the delegates keep whatever they held.
                if (!useWebServices)
                {
                    // ProjectId "SOLE" loads sole.dll, and any other value loads dedQUAVETIA.dll. An
                    // export that is not found leaves its delegate null, and the DLL_ wrappers
                    // then return their defaults: false, empty string or -1.
                    IntPtr hInst = LoadLibrary(ProjectId == "SOLE" ? @"sole.dll" : @"dedQUAVETIA.dll");
                    IntPtr entryfunz;

                    entryfunz = GetProcAddress(hInst, @"startSole");
                    if (entryfunz != IntPtr.Zero)
                        startSole = (delegate_startSole)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_startSole));

                    entryfunz = GetProcAddress(hInst, @"stopSole");
                    if (entryfunz != IntPtr.Zero)
                        stopSole = (delegate_stopSole)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_stopSole));

                    entryfunz = GetProcAddress(hInst, @"getDemaConfig");
                    if (entryfunz != IntPtr.Zero)
                        getDemaConfig = (delegate_getDemaConfig)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_getDemaConfig));

                    entryfunz = GetProcAddress(hInst, @"getVersionePorta");
                    if (entryfunz != IntPtr.Zero)
                        getVersionePorta = (delegate_getVersionePorta)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_getVersionePorta));

                    entryfunz = GetProcAddress(hInst, @"getCodiceSOLE");
                    if (entryfunz != IntPtr.Zero)
                        getCodiceSOLE = (delegate_getCodiceSOLE)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_getCodiceSOLE));

                    entryfunz = GetProcAddress(hInst, @"sendMessageS");
                    if (entryfunz != IntPtr.Zero)
                        sendMessageS = (delegate_sendMessageS)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_sendMessageS));

                    entryfunz = GetProcAddress(hInst, @"sendMessageA");
                    if (entryfunz != IntPtr.Zero)
                        sendMessageA = (delegate_sendMessageA)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_sendMessageA));

                    entryfunz = GetProcAddress(hInst, @"sendMessage");
                    if (entryfunz != IntPtr.Zero)
                        sendMessage = (delegate_sendMessage)Marshal.GetDelegateForFunctionPointer(entryfunz, typeof(delegate_sendMessage));
                }
            }
            catch (Exception e)
            {
                LastError = e.Message;
                _retVal = false;
            }

            return _retVal;
        }

        /// <summary>
        /// Expects eight parameters: two status integers, servizio, sender, the message XML, the
        /// service URL, a base64 client certificate and a password. After the send, the returned
        /// statuses overwrite elements 0 and 1 and the whole list is serialized as the result, with
        /// the reply in RetValue; any failure gives an empty string and sets LastError.
        /// </summary>
        private string _SendMessageA(string param)
        {
            string _ret = string.Empty;

            try
            {
                using (RGRegoleFuncProt rgr = RGRegoleFuncProt.Deserialize(param))
                {
                    int idx = 0;
                    // The incoming status values only initialise the locals; SendMessageA
                    // overwrites them through its out parameters.
                    int isStatusOk = Convert.ToInt32(rgr.ParametersByRef[idx++]);
                    int status = Convert.ToInt32(rgr.ParametersByRef[idx++]);
                    string servizio = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string mittente = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string xmlExternalPrescription = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string webServiceUrl = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string webServiceCertificate = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string pwd = Convert.ToString(rgr.ParametersByRef[idx++]);

                    // The certificate travels as base64 text in the parameter list; invalid base64
                    // throws here and is caught below.
                    X509Certificate2 webServiceCertificateData = new(Convert.FromBase64String(webServiceCertificate));
                    _ret = SendMessageA(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription, webServiceUrl, webServiceCertificateData, pwd);

                    // The reply rides in RetValue of the serialized list, which replaces the bare
                    // reply as this method's return value.
                    rgr.RetValue = _ret; //dummy

                    idx = 0;
                    // Only the first two elements are overwritten, so the values read from indices
                    // 2 to 7 stay in the serialized result.
                    rgr.ParametersByRef[idx++] = isStatusOk;
                    rgr.ParametersByRef[idx++] = status;
                    _ret = rgr.Serialize();
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                LastError = e.Message;
            }

            return _ret;
        }

        /// <summary>
        /// Same parameter layout and result shape as _SendMessageA, but routed to SendMessageS,
        /// which passes isSync true on the web path.
        /// </summary>
        private string _SendMessageS(string param)
        {
            string _ret = string.Empty;

            try
            {
                using (RGRegoleFuncProt rgr = RGRegoleFuncProt.Deserialize(param))
                {
                    int idx = 0;
                    int isStatusOk = Convert.ToInt32(rgr.ParametersByRef[idx++]);
                    int status = Convert.ToInt32(rgr.ParametersByRef[idx++]);
                    string servizio = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string mittente = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string xmlExternalPrescription = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string webServiceUrl = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string webServiceCertificate = Convert.ToString(rgr.ParametersByRef[idx++]);
                    string pwd = Convert.ToString(rgr.ParametersByRef[idx++]);

                    X509Certificate2 webServiceCertificateData = new(Convert.FromBase64String(webServiceCertificate));
                    _ret = SendMessageS(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription, webServiceUrl, webServiceCertificateData, pwd);

                    rgr.RetValue = _ret; //dummy

                    idx = 0;
                    rgr.ParametersByRef[idx++] = isStatusOk;
                    rgr.ParametersByRef[idx++] = status;
                    _ret = rgr.Serialize();
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                LastError = e.Message;
            }

            return _ret;
        }

        /// <summary>
        /// Reads the user code from element 0 and returns the bare code string rather than a
        /// serialized list; errors give an empty string.
        /// </summary>
        private string _GetCodiceSOLE(string param)
        {
            string _ret = string.Empty;

            try
            {
                using (RGRegoleFuncProt rgr = RGRegoleFuncProt.Deserialize(param))
                {
                    int idx = 0;
                    string _userAslCode = Convert.ToString(rgr.ParametersByRef[idx++]);

                    _ret = GetCodiceSOLE(_userAslCode);
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                LastError = e.Message;
            }

            return _ret;
        }

        #endregion Funzioni/Procedure Comuni alle 2 modalità

        #region Proprietà lato server

        /// <summary>
        /// Set from Init_DllSOLE parameter 0; the value "SOLE" picks both the native library file
        /// and, in WS_SendMessage, the plain service call instead of the policy-secured one.
        /// </summary>
        internal string ProjectId { get; set; }
        /// <summary>
        /// Cleared at the start of the public operations and written on failure; the LastError
        /// function returns whatever text it holds at that moment.
        /// </summary>
        internal string LastError { get; set; }

        public int UsedDllLogCounter { get; private set; }

        /// <summary>
        /// Static, so the helper set by any instance's init serves every instance.
        /// </summary>
        internal static Eu.Teltaza.MilleCommons.Utility.DelegateLogHelper LogHelper { get; set; }

        #endregion Proprietà lato server

        #region Funzioni/Procedure comuni specifiche lato client

        /// <summary>
        /// Runs the start at most once per instance. A first call returning false still sets
        /// isAlreadyStarted, so a second call also returns false without retrying; an exception
        /// from the DLL or web path skips the flag, so the next call tries again.
        /// </summary>
        private bool StartSole()
        {
            LastError = string.Empty;
            bool _ret = false;

            try
            {
                if (!isAlreadyStarted)
                {
                    if(useWebServices)
                    {
                        _ret = WS_StartSole();
                    }
                    else
                    {
                        _ret = DLL_StartSole();
                    }

                    isAlreadyStarted = true;
                }
            }
            catch (Exception ex)
            {
                LastError = "eccezione in sole_dll.startSOLE(): " + ex.Message;
                Logger.Error(string.Format("{0} -> {1}", _callerProcessName, ex));
            }

            return _ret;
        }

        /// <summary>
        /// isAlreadyStarted is left set here, so StartSole after StopSole returns false without
        /// starting again.
        /// </summary>
        private void StopSole()
        {
            LastError = string.Empty;
            try
            {
                if (useWebServices)
                {
                    WS_StopSole();
                }
                else
                {
                    DLL_StopSole();
                }
            }
            catch (Exception ex)
            {
                LastError = "eccezione in sole_dll.startSOLE(): " + ex.Message;
                Logger.Error(string.Format("{0} -> {1}", _callerProcessName, ex));
            }
        }

        /// <summary>
        /// Returns the native version text or, in web-service mode, the fixed "WebServicesMode"; an
        /// empty string means a missing export or an error, with LastError set for an error.
        /// </summary>
        private string GetVersionePorta()
        {
            LastError = string.Empty;
            string _ret = string.Empty;

            try
            {
                if (useWebServices)
                {
                    _ret = WS_GetVersionePorta();
                }
                else
                {
                    _ret = DLL_GetVersionePorta();
                }

                Logger.Debug(_callerProcessName + " -> GetVersionePorta() = " + _ret);
            }
            catch (Exception ex)
            {
                LastError = "eccezione in sole_dll.getVersionePorta(): " + ex.Message;
                Logger.Error(string.Format("{0} -> {1}", _callerProcessName, ex));
            }

            return _ret;
        }

        /// <summary>
        /// -1 marks no result: it comes back when the export is missing or the call throws; in
        /// web-service mode the value is the constant 3.
        /// </summary>
        private int GetDemaConfig()
        {
            LastError = string.Empty;
            int _ret = -1;

            try
            {
                if (useWebServices)
                {
                    _ret = WS_GetDemaConfig();
                }
                else
                {
                    _ret = DLL_GetDemaConfig();
                }

                Logger.Debug(string.Format("{0} -> GetDemaConfig() = {1}", _callerProcessName, _ret));
            }
            catch (Exception ex)
            {
                LastError = "eccezione in sole_dll.getDemaConfig(): " + ex.Message;
                Logger.Error(string.Format("{0} -> {1}", _callerProcessName, ex));
            }

            return _ret;
        }

        /// <summary>
        /// In web-service mode the code is built locally by WS_GetCodiceSOLE rather than requested
        /// from a service.
        /// </summary>
        private string GetCodiceSOLE(string userAslCode)
        {
            LastError = string.Empty;
            string _ret = string.Empty;

            try
            {
                if(useWebServices)
                {
                    _ret = WS_GetCodiceSOLE(userAslCode);
                }
                else
                {
                    _ret = DLL_GetCodiceSOLE(userAslCode);
                }

                Logger.Debug(_callerProcessName + " -> GetCodiceSOLE() = " + _ret);
            }
            catch (Exception ex)
            {
                LastError = "eccezione in sole_dll.getCodiceSOLE(): " + ex.Message;
                Logger.Error(string.Format("{0} -> {1}", _callerProcessName, ex));
            }

            return _ret;
        }

        /// <summary>
        /// Both out values start at 0, so the caller gets zeros when the call throws or the export
        /// is missing; the web path is called with isSync false.
        /// </summary>
        private string SendMessageA(out int isStatusOk, out int status, string servizio, string mittenteCF, string xmlExternalPrescription, string webServiceUrl, X509Certificate2 webServiceCertificate, string pwd)
        {
            LastError = string.Empty;
            string _ret = string.Empty;

            isStatusOk = 0;
            status = 0;

            try
            {
                if (useWebServices)
                {
                    _ret = WS_SendMessage(false, out isStatusOk, out status, servizio, mittenteCF, xmlExternalPrescription, webServiceUrl, webServiceCertificate, pwd);
                }
                else
                {
                    _ret = DLL_SendMessageA(out isStatusOk, out status, servizio, mittenteCF, xmlExternalPrescription);
                }

                Logger.Debug(_callerProcessName + " -> SendMessageA(" + servizio + ", " + mittenteCF + ") = \n " + _ret);
            }
            catch (Exception ex)
            {
                LastError = "eccezione in sole_dll.sendMessageA(): " + ex.Message;
                Logger.Error(string.Format("{0} -> {1}", _callerProcessName, ex));
            }

            return _ret;
        }

        /// <summary>
        /// Mirror of SendMessageA: isSync true on the web path and the sendMessageS export
        /// otherwise.
        /// </summary>
        private string SendMessageS(out int isStatusOk, out int status, string servizio, string mittenteCF, string xmlExternalPrescription, string webServiceUrl, X509Certificate2 webServiceCertificate, string pwd)
        {
            LastError = string.Empty;
            string _ret = string.Empty;

            isStatusOk = 0;
            status = 0;

            try
            {
                if(useWebServices)
                {
                    _ret = WS_SendMessage(true, out isStatusOk, out status, servizio, mittenteCF, xmlExternalPrescription, webServiceUrl, webServiceCertificate, pwd);
                }
                else
                {
                    _ret = DLL_SendMessageS(out isStatusOk, out status, servizio, mittenteCF, xmlExternalPrescription);
                }

                Logger.Debug(_callerProcessName + " -> SendMessageS(" + servizio + ", " + mittenteCF + ") = \n " + _ret);
            }
            catch (Exception ex)
            {
                LastError = "eccezione in sole_dll.sendMessageS(): " + ex.Message;
                Logger.Error(string.Format("{0} -> {1}", _callerProcessName, ex));
            }

            return _ret;
        }

        #endregion Funzioni/Procedure comuni specifiche lato client

        #region Funzioni/Procedure comuni lato client - DLL

        /// <summary>
        /// A missing export is reported through LastError and a false result instead of an
        /// exception.
        /// </summary>
        private bool DLL_StartSole()
        {
            bool _ret = false;

            if (startSole != null)
            {
                _ret = startSole();
            }
            else
            {
                LastError = "errore: startSOLE non assegnata";
                Logger.Error(_callerProcessName + " -> " + LastError);
            }

            return _ret;
        }

        /// <summary>
        /// With no stopSole export this does nothing and reports nothing.
        /// </summary>
        private void DLL_StopSole()
        {
            if (stopSole != null)
                stopSole();
        }

        /// <summary>
        /// The returned pointer is only read as a null-terminated byte string and copied into a
        /// managed string; nothing here frees that memory.
        /// </summary>
        private unsafe string DLL_GetVersionePorta()
        {
            string _ret = string.Empty;

            if (getVersionePorta != null)
            {
                _ret = new((sbyte*)getVersionePorta());
            }

            return _ret;
        }

        private int DLL_GetDemaConfig()
        {
            int _ret = -1;

            if (getDemaConfig != null)
            {
                _ret = getDemaConfig();
            }

            return _ret;
        }

        /// <summary>
        /// The code is passed as the delegate's string argument under the default string
        /// marshaling, and the returned text is copied the same way as in DLL_GetVersionePorta.
        /// </summary>
        private unsafe string DLL_GetCodiceSOLE(string userAslCode)
        {
            string _ret = string.Empty;

            if (getCodiceSOLE != null)
            {
                _ret = new((sbyte*)getCodiceSOLE(userAslCode));
            }

            return _ret;
        }

        /// <summary>
        /// The out values stay 0 when the sendMessageA export was not bound.
        /// </summary>
        private unsafe string DLL_SendMessageA(out int isStatusOk, out int status, string servizio, string mittente, string xmlExternalPrescription)
        {
            string _ret = string.Empty;
            isStatusOk = 0;
            status = 0;

            if (sendMessageA != null)
            {
                _ret = new((sbyte*)sendMessageA(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription));
            }

            return _ret;
        }

        private unsafe string DLL_SendMessageS(out int isStatusOk, out int status, string servizio, string mittente, string xmlExternalPrescription)
        {
            string _ret = string.Empty;
            isStatusOk = 0;
            status = 0;

            if (sendMessageS != null)
            {
                _ret = new((sbyte*)sendMessageS(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription));
            }

            return _ret;
        }

        #endregion Funzioni/Procedure comuni lato client - DLL

        #region Funzioni/Procedure comuni lato client - WEB SERVICES

        /// <summary>
        /// Web-service mode has no start step here; the result is always true.
        /// </summary>
        private static bool WS_StartSole()
        {
            return true;
        }

        private void WS_StopSole()
        {

        }

        private static string WS_GetVersionePorta()
        {
            return "WebServicesMode";
        }

        private int WS_GetDemaConfig()
        {
            return 3;
        }

        /// <summary>
        /// Builds the code locally: the last three characters of a 6-character user code, or all of
        /// a 3-character one, then one random letter from the 24-letter set, five base-34 digits of
        /// a random number and seven base-34 digits of the time in tenths of a second since the
        /// Unix epoch, 16 characters in all while the time fits seven digits. Any other length
        /// returns an empty string, and a null code throws and is passed on.
        /// </summary>
        private string WS_GetCodiceSOLE(string userAslCode)
        {
            string retVal = string.Empty;
            try
            {
                if (userAslCode.Length == 3 || userAslCode.Length == 6)
                {
                    string oneChar = "ABCDEFGHJKLMNPQRSTUVWXYZ";
                    Random rnd = new Random();
                    retVal = userAslCode.Length == 3 ? userAslCode : userAslCode.Substring(3);
                    retVal += oneChar[rnd.Next(24)];
                    // Math.Pow(34, 5) is 45435424, so Next returns 0 to 45435422, which never
                    // needs more than five base-34 digits; PadLeft fills shorter values with
                    // leading zeros.
                    retVal += ConvertToBase34(rnd.Next(Convert.ToInt32(Math.Pow(34, 5)) - 1)).PadLeft(5, '0');
                    // 34^7 tenths of a second is about 166 years, so the timestamp stays within
                    // seven digits for that span after the epoch and only then grows longer.
                    retVal += ConvertToBase34(Convert.ToInt64((DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds / 100)).PadLeft(7, '0');
                }
            }
            catch (Exception e)
            { 
                throw e;
            }
            return retVal;
        }

        /// <summary>
        /// With ProjectId "SOLE" the reply XML is parsed and isStatusOK, status and payLoad are
        /// taken from their first matching elements; a missing element leaves its status at 0 and
        /// the payload null. Any other ProjectId goes through the policy-secured call, which leaves
        /// both statuses at 0.
        /// </summary>
        private string WS_SendMessage(bool isSync, out int isStatusOk, out int status, string servizio, string mittenteCF, string xmlExternalPrescription, string webServiceUrl, X509Certificate2 webServiceCertificate, string pwd)
        {
            isStatusOk = 0;
            status = 0;

            try
            {
                // These ServicePointManager settings are process-wide and apply to every later
                // HTTP call in the process; the callback set next accepts a server certificate
                // only when validation reported no policy errors.
                ServicePointManager.Expect100Continue = true;
                // CallBack per la validazione del certificato SSL del server
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                            // the callback method uses Lambda
                            delegate (object snd, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; });
                // versioni TLS scelte dal sistema operativo
                ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
                // ProjectId comes from Init_DllSOLE; if it is still null, Equals throws and the
                // exception reaches the catch in SendMessageA or SendMessageS.
                if (ProjectId.Equals("SOLE"))
                {
                    XDocument solexml = XDocument.Parse(WS_SOLE_SendMessage(servizio, mittenteCF, xmlExternalPrescription, webServiceUrl, webServiceCertificate, _iTimeout));
                    // int.TryParse on a missing element's null value fails and sets the out value
                    // to 0.
                    int.TryParse(solexml.Descendants("isStatusOK").FirstOrDefault()?.Value, out isStatusOk);
                    int.TryParse(solexml.Descendants("status").FirstOrDefault()?.Value, out status);
                    return solexml.Descendants("payLoad").FirstOrDefault()?.Value;
                }
                else
                {
                    return WS_QUAVETIA_SendMessage(isSync, servizio, mittenteCF, xmlExternalPrescription, webServiceUrl, webServiceCertificate, _iTimeout, pwd);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates a new client per call with the given URL and the call's timeout, and presents
        /// the certificate as a client certificate.
        /// </summary>
        private static string WS_SOLE_SendMessage(string servizio, string mittenteCF, string xmlExternalPrescription, string webServiceUrl, X509Certificate2 webServiceCertificate, int timeout)
        {
            soleService solesrv = new soleService
            {
                Url = webServiceUrl,
                Timeout = timeout
            };
            solesrv.ClientCertificates.Add(webServiceCertificate);
            return solesrv.sendMessage(servizio, mittenteCF, xmlExternalPrescription, null, null);
        }

        /// <summary>
        /// Attaches a WSE policy whose only assertion adds an outbound filter, so each request
        /// carries the certificate token and mittenteCF with pwd as a username token. isSync picks
        /// sendMessageS or sendMessageA on the same client; the callback and protocol settings
        /// repeat those made in WS_SendMessage.
        /// </summary>
        private string WS_QUAVETIA_SendMessage(bool isSync, string servizio, string mittenteCF, string xmlExternalPrescription, string webServiceUrl, X509Certificate2 webServiceCertificate, int timeout, string pwd)
        {
            // CallBack per la validazione del certificato SSL del server
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(
                            // the callback method uses Lambda
                            delegate (object snd, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; });
            // versioni TLS scelte dal sistema operativo
            ServicePointManager.SecurityProtocol = SecurityProtocolType.SystemDefault;
            try
            {
                AmperePortTypeService apssservice = new AmperePortTypeService
                {
                    Url = webServiceUrl,
                    Timeout = timeout
                };
                Policy policy = new Policy();
                MyAssertion myAssertion = new MyAssertion
                {
                    WebServiceCertificate = webServiceCertificate,
                    Username = mittenteCF,
                    Password = pwd
                };
                policy.Assertions.Add(myAssertion);
                apssservice.SetPolicy(policy);

                return isSync ? apssservice.sendMessageS(servizio, mittenteCF, xmlExternalPrescription) : apssservice.sendMessageA(servizio, mittenteCF, xmlExternalPrescription);
            }
            catch (Exception) { throw; }
        }

        #endregion Funzioni/Procedure comuni lato client - WEB SERVICES

        #region Util - possono andare su repository

        /// <summary>
        /// Policy assertion that supplies a filter only for outgoing client messages; returning
        /// null for the other three pipelines adds no filter there.
        /// </summary>
        private class MyAssertion : PolicyAssertion
        {
            public X509Certificate2 WebServiceCertificate { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }

            public override SoapFilter CreateClientInputFilter(FilterCreationContext context)
            {
                return null;
            }

            /// <summary>
            /// Copies the certificate and credentials into a new filter each time the client output
            /// pipeline is built.
            /// </summary>
            public override SoapFilter CreateClientOutputFilter(FilterCreationContext context)
            {
                ClientOutputFilter _ret = new ClientOutputFilter(context)
                {
                    WebServiceCertificate = WebServiceCertificate,
                    Username = Username,
                    Password = Password
                };

                return _ret;
            }

            public override SoapFilter CreateServiceInputFilter(FilterCreationContext context)
            {
                return null;
            }

            public override SoapFilter CreateServiceOutputFilter(FilterCreationContext context)
            {
                return null;
            }
        }

        /// <summary>
        /// Outbound security filter that writes the WS-Security header for each request and then
        /// removes two elements from the processed envelope.
        /// </summary>
        private class ClientOutputFilter : Microsoft.Web.Services3.Security.SendSecurityFilter
        {
            public X509Certificate2 WebServiceCertificate { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }

            public ClientOutputFilter(FilterCreationContext filterContext) : base(string.Empty, true, string.Empty)
            {
            }

            /// <summary>
            /// Drops the WS-Addressing headers, then adds the X509 token and a username token whose
            /// password goes as plain text, a signature with that token over timestamp and body,
            /// and encrypted data built on the same token.
            /// </summary>
            public override void SecureMessage(SoapEnvelope envelope, Microsoft.Web.Services3.Security.Security security)
            {
                new Microsoft.Web.Services3.Addressing.AddressingHeaders(envelope).RemoveXml(envelope);
                X509SecurityToken securitytk = new X509SecurityToken(WebServiceCertificate);
                UsernameToken utoken = new UsernameToken(Username, Password, Microsoft.Web.Services3.Security.Tokens.PasswordOption.SendPlainText);
                Microsoft.Web.Services3.Security.MessageSignature sgnt = new Microsoft.Web.Services3.Security.MessageSignature(securitytk)
                {
                    SignatureOptions = Microsoft.Web.Services3.Security.SignatureOptions.IncludeTimestamp | Microsoft.Web.Services3.Security.SignatureOptions.IncludeBody
                };
                Microsoft.Web.Services3.Security.EncryptedData encr = new Microsoft.Web.Services3.Security.EncryptedData(securitytk);
                security.Tokens.Add(securitytk);
                security.Tokens.Add(utoken);
                security.Elements.Add(sgnt);
                security.Elements.Add(encr);
            }

            /// <summary>
            /// The base filter builds the security header first; then two children are removed from
            /// the third child of the first child of the envelope's first child. The higher index
            /// goes first, because removing index 2 first would shift the node at index 3 down and
            /// the second removal would hit a different node.
            /// </summary>
            public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
            {
                SoapFilterResult _retValue = base.ProcessMessage(envelope);

                XmlNode children = ((XmlDocument)envelope).DocumentElement.FirstChild.FirstChild.ChildNodes[2];
                children.RemoveChild(children.ChildNodes[3]);
                children.RemoveChild(children.ChildNodes[2]);

                return _retValue;
            }
        }

        //Utilità per convertire un decimale in base34
        private static string ConvertToBase34(long decimalNumber)
        {
            string BASE34_DIGITS = "0123456789ABCDEFGHJKLMNPQRSTUVWXYZ";
            string returnString = string.Empty;
            long number = Math.Abs(decimalNumber);
            do
            {
                int x = (int)(number % 34);
                number = number / 34;
                returnString = BASE34_DIGITS[x] + returnString;
            }
            while (number != 0);

            if (decimalNumber < 0)
            {
                returnString = "-" + returnString;
            }
            return returnString;
        }

        #endregion Util - possono andare su repository
    }
}
