/*
 * Bridges remote calls to a native library and starts the server process. FUNC takes a function
 * name and a serialized RGRegoleFuncProt, picks a timeout and strips the trailing caller-name
 * parameter. It then posts name|param into static request slots and spins until a response or the
 * TIMEOUT text appears. A WinForms timer ticks every 100 ms on the message-pumping thread, and its
 * Worker takes the request, runs SOLE_FUNC and stores the answer tagged by a sequence number.
 * SOLE_FUNC dispatches to the native exports bound by Init_DllSOLE, and until they are bound the
 * other functions return empty or default values.
 */
using System;
using Utility;

using log4net;
using log4net.Config;
using Eu.Teltaza.MilleCommons.Beans;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Net.Security;
using System.Net.NetworkInformation;
using System.Security.Cryptography.Xml;


namespace DRASARIO_rpcServer
{
    #region S.o.l.e. common wrapper
    /// <summary>
    /// The request, response and sequence fields are static and shared by all instances, while
    /// m_Lock belongs to each instance.
    /// </summary>
    public class SOLE_LocalWrapper
    {
        #region define log, interfaces and types for Pharma
        private static readonly ILog Logger = LogManager.GetLogger(typeof(SOLE_LocalWrapper));
        #endregion

        #region Events
        /// <summary>
        /// Both init events are raised from Init_DllSOLE, so their handlers run on the thread that
        /// handles _TIMER_SOLE ticks, inside the native-call lock.
        /// </summary>
        public event EventHandler InitFailed;
        protected virtual void OnInitFailed(EventArgs e)
        {
            if (InitFailed != null)
                InitFailed(this, e);
        }
        public event EventHandler InitSuccess;
        protected virtual void OnInitSuccess(EventArgs e)
        {
            if (InitSuccess != null)
                InitSuccess(this, e);
        }
        #endregion

        #region protected class members
        private string _callerProcessName = string.Empty;
        private object m_Lock = new object();
        /// <summary>
        /// A WinForms timer ticks on the thread that created it, and only while that thread pumps
        /// messages. FUNC's wait loop must therefore run on another thread, or Worker never runs.
        /// </summary>
        private System.Windows.Forms.Timer _TIMER_SOLE = new System.Windows.Forms.Timer();
        private int _interval_check_request = 100;
        /// <summary>
        /// This value is in milliseconds. SOLE_FUNC_setTimeout overwrites it before each call, so
        /// 15 s only sizes the timer built in the constructor.
        /// </summary>
        private int _iTimeout = 15 * 1000;//15 sec. dafault
        private Utility.Timer _timeout_timer;
        /// <summary>
        /// This field holds name|param until Worker takes it. _RESPONSE is null while a call waits,
        /// and any non-null value ends the wait: a result, an empty string or TIMEOUT. _requestSeq
        /// grows by one for each posted call.
        /// </summary>
        private static string _REQUEST = string.Empty;
        private static string _RESPONSE = string.Empty;
        private static int _requestSeq = 0;
        private bool _envReady;
        /// <summary>
        /// This flag is true while FUNC is spinning and is cleared once a response is read.
        /// </summary>
        private bool _process_func = false;
        #endregion

        #region constructor and desctructor
        public SOLE_LocalWrapper()
        {
            _TIMER_SOLE.Interval = _interval_check_request;
            _TIMER_SOLE.Tick += new EventHandler(OnTimerSOLEEvent);
            _TIMER_SOLE.Enabled = true;

            _timeout_timer = new Utility.Timer(_iTimeout);
            _timeout_timer.Elapsed += new EventHandler(_timeout_timer_Elapsed);
        }
        private void OnTimerSOLEEvent(object sender, EventArgs e)
        {
            // The timer is off while Worker runs, so no tick is queued during a long native call.
            // The 100 ms interval restarts after it returns.
            _TIMER_SOLE.Enabled = false;
            Worker();
            _TIMER_SOLE.Enabled = true;
        }
        private void Worker()
        {
            if (!string.IsNullOrEmpty(_REQUEST))
            {
                // The sequence is captured before the request is cleared. Example: request 7 runs
                // long, FUNC times out and posts request 8. When the result of 7 arrives, seq is 7
                // against _requestSeq 8, so that result is not stored.
                int seq = _requestSeq;
                // FUNC always inserts one '|' after the function name. Everything after the first
                // '|', including any later '|', is the parameter XML.
                string command = _REQUEST.Substring(0, _REQUEST.IndexOf("|"));
                string param = _REQUEST.Substring(_REQUEST.IndexOf("|") + 1);
                _REQUEST = string.Empty;
                string response = SOLE_FUNC(command, param);
                lock (m_Lock)
                {
                    // A late result is dropped if a newer request has been posted meanwhile.
                    if (seq == _requestSeq)
                        _RESPONSE = response;
                }
            }
        }
        void _timeout_timer_Elapsed(object sender, EventArgs e)
        {
            // The timeout gives _RESPONSE a non-null value, so FUNC returns the literal TIMEOUT. A
            // native call still running carries on, and its late result is dropped by the sequence
            // check in Worker.
            _timeout_timer.Stop();
            _RESPONSE = "TIMEOUT";
        }
        public void Dispose()
        {
        }

        #endregion
        #region SOLE Wrapper
        
        private static object m_Lock_s = new object();
        /// <summary>
        /// Returns the dispatched function's string result, TIMEOUT, or an empty string. The last
        /// by-ref parameter of param must be the caller's process name, which is used only in log
        /// lines. An unknown name makes Enum.Parse in SOLE_FUNC_setTimeout throw out of FUNC before
        /// anything is posted.
        /// </summary>
        public string FUNC(Guid bridge_guid, string name, string param)
        {
            // lastError survives a GetLastError call, so that call reports the error left by the
            // previous function.
            if (name != RPC_SOLEFunction.GetLastError.ToString())
                this.lastError = string.Empty;
            string response_str = string.Empty;

            // The timeout is chosen from the raw param, which still ends with the caller name. The
            // service name is therefore read at index 2 before stripping.
            SOLE_FUNC_setTimeout(name, param);
            _timeout_timer.Period = _iTimeout;

            string func_param = string.Empty;

            try
            {
                using (RGRegoleFuncProt rgFunc = RGRegoleFuncProt.Deserialize(param))
                {
                    using (RGRegoleFuncProt newRgFunc = new RGRegoleFuncProt())
                    {
                        // An empty by-ref list indexes -1 here and throws. The catch below then
                        // leaves param unchanged.
                        _callerProcessName = Convert.ToString(rgFunc.ParametersByRef[rgFunc.ParametersByRef.Count - 1]);

                        if (rgFunc.ParametersByRef.Count == 1)
                        {//avendo l'ultimo parametro automaticamente aggiunto come nome sorgente dell'evento, verifico se c'è solo quello
                            param = string.Empty;
                        }
                        else
                        {
                            // Example with parameters [A, B, C]: Count is 3, so indexes 0 and 1
                            // are copied. func_param becomes A,B, because a comma follows i=0 (0 <
                            // 1) but not i=1.
                            for (int i = 0; i < rgFunc.ParametersByRef.Count - 1; ++i)
                            {//non considero l'ultimo parametro perchè è il nome del sorgente dell'evento, facoltativo
                                newRgFunc.AddParamByRef(rgFunc.GetParamByRef(i));
                                func_param += rgFunc.GetParamByRef(i) + (i < (rgFunc.ParametersByRef.Count - 2) ? "," : string.Empty);
                            }
                            // Only by-ref parameters are carried over. RetValue, RetTable and
                            // RetStringList of the incoming object are not.
                            param = newRgFunc.Serialize();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                // On a parse failure, the original param is posted as is. The error stays in
                // lastError until the dispatched function resets it, which most do at their start.
                this.lastError = e.Message;
            }

            Logger.Debug(_callerProcessName + " -> Called function: " + name + " with param [" + func_param + "] (timeout = " + (_timeout_timer.Period / 1000.0).ToString() + " s)");
            // _RESPONSE must become null before the request is posted. The empty string left by
            // the previous call is non-null and would end the wait at once.
            lock (m_Lock)
            {
                _RESPONSE = null;
                _requestSeq++;
                _REQUEST = name + "|" + param;
                _process_func = true;
                _timeout_timer.Start();
            }
            
            try
            {
                // The loop spins without sleeping until Worker or the timeout timer sets
                // _RESPONSE, so the calling thread stays busy for the whole call, up to the chosen
                // timeout.
                while (_process_func)
                {
                    if (_RESPONSE != null)
                    {
                        Logger.Debug(_callerProcessName + " -> FUNC(" + name + ") - retvalue = " + _RESPONSE + "\r\n");
                        _timeout_timer.Stop();
                        response_str = _RESPONSE;
                        _process_func = false;
                        // This resets the field to an empty string, not null, and the next FUNC
                        // sets it back to null before posting.
                        _RESPONSE = string.Empty;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                this.lastError = e.Message;
                Logger.Error(_callerProcessName + " -> " + e); 
            }
            return response_str;
        }
        /// <summary>
        /// Returns the local time as text. Because it goes through the same queue and Worker, a
        /// reply shows that the message loop and the dispatcher are running.
        /// </summary>
        private string Ping()
        {
            DateTime date = DateTime.Now;
            return date.ToString("yyy-MM-dd HH:mm:ss");
        }
        public string projectId { get; set; }
        public string dllName { get; set; }
        public string lastError { get; set; }
        /// <summary>
        /// This runs on the Worker thread. m_Lock_s is static, so native calls are serialized
        /// across instances. Bool results come back as True or False, GetDemaConfig as an integer
        /// string, and StopSole as an empty string. An exception is logged and gives an empty
        /// string.
        /// </summary>
        private string SOLE_FUNC(string name, string param)
        {
            string retValue = string.Empty;
            RPC_SOLEFunction func = (RPC_SOLEFunction)Enum.Parse(typeof(RPC_SOLEFunction), name);

            lock (m_Lock_s)
            {
                try
                {
                    switch (func)
                    {
                        case RPC_SOLEFunction.Init_DllSOLE:
                            retValue = Init_DllSOLE(param).ToString();
                            break;
                        case RPC_SOLEFunction.StartSole:
                            retValue = StartSole().ToString();
                            break;
                        case RPC_SOLEFunction.StopSole:
                            StopSole();
                            break;
                        case RPC_SOLEFunction.GetVersionePorta:
                            retValue = GetVersionePorta();
                            break;
                        case RPC_SOLEFunction.GetDemaConfig:
                            retValue = GetDemaConfig().ToString();
                            break;
                        case RPC_SOLEFunction.GetCodiceSOLE:
                            retValue = _GetCodiceSOLE(param);
                            break;
                        case RPC_SOLEFunction.SendMessageA:
                            retValue = _SendMessageA(param);
                            break;
                        case RPC_SOLEFunction.SendMessageS:
                            retValue = _SendMessageS(param);
                            break;
                        case RPC_SOLEFunction.GetLastError:
                            retValue = this.lastError;
                            break;
                        case RPC_SOLEFunction.Ping:
                            retValue = Ping();
                            break;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(_callerProcessName + " -> " + e);
                }
            }
            return retValue;
        }
        
        /// <summary>
        /// Sets _iTimeout in milliseconds for the named function. FUNC copies it into the timeout
        /// timer before posting.
        /// </summary>
        private void SOLE_FUNC_setTimeout(string name, string param)
        {
            string serviceName = string.Empty;
            RPC_SOLEFunction func = (RPC_SOLEFunction)Enum.Parse(typeof(RPC_SOLEFunction), name);

            try
            {
                if (name.Equals("SendMessageS") || name.Equals("SendMessageA"))
                {
                    if (!string.IsNullOrEmpty(param))
                    {
                        using (RGRegoleFuncProt rgFunc = RGRegoleFuncProt.Deserialize(param))
                        {
                            // The service name is the third by-ref parameter. If it is missing,
                            // the lookup throws, the error is caught, and serviceName stays empty,
                            // so the general timeout applies.
                            serviceName = Convert.ToString(rgFunc.ParametersByRef[2]);//terzo parametro passato
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                this.lastError = e.Message;
            }

            int default_timeout = 1 * 1000;       //1 sec. dafault per alcuni servizi
            int default_timeout_SATV = 5 * 60 * 1000;  //5 min. per servizio SATV
            int default_timeout_other = 1 * 60 * 1000;  //1 min. per altri servizi

            int timeout_ping = 0;
            // Each override is read from HKLM under the key from Tools.RegistryMwGateKey, in a
            // value named projectId plus a suffix. A missing, non-numeric, zero or negative value
            // falls back to the default. projectId is null until Init_DllSOLE runs, and null
            // concatenates as empty, so the value name is then just the suffix.
            int.TryParse(Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Tools.RegistryMwGateKey(), this.projectId + "_timeout_PING"), out timeout_ping);
            timeout_ping = timeout_ping > 0 ? timeout_ping : default_timeout;

            int timeout_SATV = 0;
            int.TryParse(Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Tools.RegistryMwGateKey(), this.projectId + "_timeout_SATV"), out timeout_SATV);
            timeout_SATV = timeout_SATV > 0 ? timeout_SATV : default_timeout_SATV;

            int timeout_other = 0;
            int.TryParse(Utility.Tools.RegistryGet(Utility.Tools.HKLM(), Tools.RegistryMwGateKey(), this.projectId + "_timeout_OTHER"), out timeout_other);
            timeout_other = timeout_other > 0 ? timeout_other : default_timeout_other;

            int timeout = timeout_other; //default
            // Example with no registry overrides: SendMessageS for service SAIN waits 300000 ms,
            // and for any other service 60000 ms.
            if (serviceName == "SATV" || serviceName == "SAARV" || serviceName == "SATAMB" || serviceName == "SAIN")
            {
                timeout = timeout_SATV;
            }


            // Only the two send functions depend on the service name. GetLastError and Ping get
            // the short ping timeout, default 1000 ms, and the rest get the general one.
            switch (func)
            {
                case RPC_SOLEFunction.Init_DllSOLE:
                    _iTimeout = timeout_other; break;
                case RPC_SOLEFunction.StartSole:
                    _iTimeout = timeout_other; break;
                case RPC_SOLEFunction.StopSole:
                    _iTimeout = timeout_other; break;
                case RPC_SOLEFunction.GetVersionePorta:
                    _iTimeout = timeout_other; break;
                case RPC_SOLEFunction.GetDemaConfig:
                    _iTimeout = timeout_other; break;
                case RPC_SOLEFunction.GetCodiceSOLE:
                    _iTimeout = timeout_other; break;
                case RPC_SOLEFunction.SendMessageA:
                    _iTimeout = timeout; break;
                case RPC_SOLEFunction.SendMessageS: 
                    _iTimeout = timeout; break;
                case RPC_SOLEFunction.GetLastError:
                    _iTimeout = timeout_ping; break;
                case RPC_SOLEFunction.Ping:
                    _iTimeout = timeout_ping; break;
            }
        }
        #endregion

        #region custom function
        /// <summary>
        /// Returns the same value it stores in _envReady and raises exactly one of the two init
        /// events.
        /// </summary>
        private bool Init_DllSOLE(string param)
        {
            if (this._init_DllSOLE_sub(param))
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
        public bool EnvReady
        {
            get { return _envReady; }
        }
        /// <summary>
        /// The first by-ref parameter is the project id. "SOLE" loads sole.dll, and any other value
        /// loads dedQUAVETIA.dll. Only an exception while binding exports returns false. A parameter
        /// read error is logged but init still goes on.
        /// </summary>
        private bool _init_DllSOLE_sub(string param)
        {
            bool retValue = true;
            this.lastError = string.Empty;
            try
            {
                using (RGRegoleFuncProt rgFunc = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;
                    this.projectId = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                this.lastError = e.Message;
            }

            // projectId keeps its previous value when the parameter could not be read, so the
            // library is then chosen by an earlier init.
            if (this.projectId == "SOLE")
            {
                dllName = "sole.dll";
            }
            else //DullPharmacy
            {//PHARMA
                dllName = "dedQUAVETIA.dll";
            }
            
            try
            {
                //SOLE
                IntPtr ptrDll = SOLE_LocalWrapper.LoadLibrary(dllName);
                // LoadLibrary returns zero when the library or one of its dependencies cannot be
                // loaded. The exception thrown here is caught below and makes init return false.
                if (ptrDll == IntPtr.Zero)
                    throw new DllNotFoundException("LoadLibrary failed: " + dllName);

                // Each export is bound on its own. A missing export leaves its delegate unchanged,
                // null on the first init, and the matching wrapper then skips the call and returns
                // its default.
                IntPtr intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "startSole");
                if (intPtr != IntPtr.Zero)
                {
                    // No calling-convention or charset attribute is set on the delegate types, so
                    // default marshalling applies and string arguments reach the native side as
                    // ANSI char pointers.
                    this.startSole = (SOLE_LocalWrapper.delegate_startSole)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_startSole));
                }

                intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "stopSole");
                if (intPtr != IntPtr.Zero)
                {
                    this.stopSole = (SOLE_LocalWrapper.delegate_stopSole)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_stopSole));
                }

                intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "getDemaConfig");
                if (intPtr != IntPtr.Zero)
                {
                    this.getDemaConfig = (SOLE_LocalWrapper.delegate_getDemaConfig)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_getDemaConfig));
                }

                intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "getVersionePorta");
                if (intPtr != IntPtr.Zero)
                {
                    this.getVersionePorta = (SOLE_LocalWrapper.delegate_getVersionePorta)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_getVersionePorta));
                }

                intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "getCodiceSOLE");
                if (intPtr != IntPtr.Zero) 
                {
                    this.getCodiceSOLE = (SOLE_LocalWrapper.delegate_getCodiceSOLE)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_getCodiceSOLE));
                }

                intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "sendMessageS");
                if (intPtr != IntPtr.Zero)
                {
                    this.sendMessageS = (SOLE_LocalWrapper.delegate_sendMessageS)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_sendMessageS));
                }

                intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "sendMessageA");
                if (intPtr != IntPtr.Zero)
                {
                    this.sendMessageA = (SOLE_LocalWrapper.delegate_sendMessageA)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_sendMessageA));
                }

                intPtr = SOLE_LocalWrapper.GetProcAddress(ptrDll, "sendMessage");
                if (intPtr != IntPtr.Zero)
                {
                    this.sendMessage = (SOLE_LocalWrapper.delegate_sendMessage)Marshal.GetDelegateForFunctionPointer(intPtr, typeof(SOLE_LocalWrapper.delegate_sendMessage));
                }
            }
            catch (Exception ex)
            {
                this.lastError = ex.Message;
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// The by-ref parameters are, in order, isStatusOk, status, service, sender and
        /// prescription XML; FUNC has already removed the caller name. The result is the same
        /// envelope re-serialized, with RetValue set to the native reply and slots 0 and 1 replaced
        /// by the out values.
        /// </summary>
        private string _SendMessageA(string param)
        {
            this.lastError = string.Empty;
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt rgFunc = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;
                    // The incoming values must only convert to int, since the native out
                    // parameters overwrite them.
                    int isStatusOk = Convert.ToInt32(rgFunc.ParametersByRef[i++]);
                    int status = Convert.ToInt32(rgFunc.ParametersByRef[i++]);
                    string servizio = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    string mittente = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    string xmlExternalPrescription = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    result = this.SendMessageA(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription);
                    rgFunc.RetValue = result;

                    i = 0;
                    rgFunc.ParametersByRef[i++] = isStatusOk;
                    rgFunc.ParametersByRef[i++] = status;
                    result = rgFunc.Serialize();
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                this.lastError = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Same parameter layout and result shape as _SendMessageA, but routed to the sendMessageS
        /// export.
        /// </summary>
        private string _SendMessageS(string param)
        {
            this.lastError = string.Empty;
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt rgFunc = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;
                    int isStatusOk = Convert.ToInt32(rgFunc.ParametersByRef[i++]);
                    int status = Convert.ToInt32(rgFunc.ParametersByRef[i++]);
                    string servizio = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    string mittente = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    string xmlExternalPrescription = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    result = this.SendMessageS(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription);
                    rgFunc.RetValue = result;

                    i = 0;
                    rgFunc.ParametersByRef[i++] = isStatusOk;
                    rgFunc.ParametersByRef[i++] = status;

                    result = rgFunc.Serialize();
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                this.lastError = e.Message;
            }
            return result;
        }
        /// <summary>
        /// The only parameter is the user code at index 0. The result is the plain native string,
        /// not a serialized envelope.
        /// </summary>
        private string _GetCodiceSOLE(string param)
        {
            this.lastError = string.Empty;
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt rgFunc = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;
                    string userAslCode = Convert.ToString(rgFunc.ParametersByRef[i++]);
                    result = this.GetCodiceSOLE(userAslCode);
                }
            }
            catch (Exception e)
            {
                Logger.Error(_callerProcessName + " -> " + e);
                this.lastError = e.Message;
            }
            return result;
        }

        /// <summary>
        /// The native start runs at most once per instance. After the first call, isAlreadyStarted
        /// is true whatever the native result was, and later calls return false without calling it.
        /// StopSole does not reset the flag.
        /// </summary>
        private bool StartSole()
        {
            this.lastError = string.Empty;
            bool retValue = false;
            try
            {
                if (this.startSole != null)
                {
                    if (!isAlreadyStarted)
                    {
                        retValue = this.startSole();
                        isAlreadyStarted = true;
                    }
                }
                else
                {
                    this.lastError = "errore: startSOLE non assegnata";
                    Logger.Error(_callerProcessName + " -> " + this.lastError);
                }
            }
            catch (Exception e)
            {
                this.lastError = "eccezione in sole_dll.startSOLE(): " + e.Message;
                Logger.Error(_callerProcessName + " -> " + e);
            }
            return retValue;
        }

        private Boolean isAlreadyStarted = false;
        
        private void StopSole()
        {
            this.lastError = string.Empty;
            try
            {
                if (this.stopSole != null)
                {
                    this.stopSole();
                }
            }
            catch (Exception e)
            {
                this.lastError = "eccezione in sole_dll.startSOLE(): " + e.Message;
                Logger.Error(_callerProcessName + " -> " + e);
            }
        }

        /// <summary>
        /// new string(sbyte*) copies a null-terminated string from the native buffer using the
        /// system ANSI code page, and a null pointer gives an empty string. The buffer is not freed
        /// here.
        /// </summary>
        private unsafe string GetVersionePorta()
        {
            this.lastError = string.Empty;
            string retValue = string.Empty;
            try
            {
                if (this.getVersionePorta != null)
                {
                    retValue = new string(this.getVersionePorta());
                }
            }
            catch (Exception e)
            {
                this.lastError = "eccezione in sole_dll.getVersionePorta(): " + e.Message;
                Logger.Error(_callerProcessName + " -> " + e);
            }
            return retValue;
        }


        /// <summary>
        /// -1 means the export is not bound or threw. Any other value is what the native function
        /// returned.
        /// </summary>
        private int GetDemaConfig()
        {
            this.lastError = string.Empty;
            int retValue = -1;
            try
            {
                if (this.getDemaConfig != null)
                {
                    retValue = this.getDemaConfig();
                }
            }
            catch (Exception e)
            {
                this.lastError = "eccezione in sole_dll.getDemaConfig(): " + e.Message;
                Logger.Error(_callerProcessName + " -> " + e);
            }
            return retValue;
        }

        private unsafe string GetCodiceSOLE(string userAslCode)
        {
            this.lastError = string.Empty;
            string retValue = string.Empty;
            try
            {
                if (this.getCodiceSOLE != null)
                {
                    retValue = new string(this.getCodiceSOLE(userAslCode));
                }
            }
            catch (Exception e)
            {
                this.lastError = "eccezione in sole_dll.getCodiceSOLE(): " + e.Message;
                Logger.Error(_callerProcessName + " -> " + e);
            }
            return retValue;
        }

        /// <summary>
        /// Both out values start at 0, so they stay 0 when the export is not bound or throws before
        /// writing them.
        /// </summary>
        private unsafe string SendMessageA(out int isStatusOk, out int status, string servizio, string mittente, string xmlExternalPrescription)
        {
            this.lastError = string.Empty;
            string retValue = string.Empty;
            isStatusOk = 0;
            status = 0;
            try
            {
                if (this.sendMessageA != null)
                {
                    retValue = new string(this.sendMessageA(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription));
                    Logger.Debug(_callerProcessName + "Parametri sole_dll.sendMessageA(): servizio = " + servizio + ", mittente = " + mittente);
                }
            }
            catch (Exception e)
            {
                this.lastError = "eccezione in sole_dll.sendMessageA(): " + e.Message;
                Logger.Error(_callerProcessName + " -> " + e);
            }
            return retValue;
        }

        private unsafe string SendMessageS(out int isStatusOk, out int status, string servizio, string mittente, string xmlExternalPrescription)
        {
            this.lastError = string.Empty;
            string retValue = string.Empty;
            isStatusOk = 0;
            status = 0;
            try
            {
                if (this.sendMessageS != null)
                {
                    retValue = new string(this.sendMessageS(out isStatusOk, out status, servizio, mittente, xmlExternalPrescription));
                    Logger.Debug(_callerProcessName + "Parametri sole_dll.sendMessageS(): servizio = " + servizio + ", mittente = " + mittente);
                }
            }
            catch (Exception e)
            {/* eccezione lanciata nel wrapper*/
                this.lastError = "eccezione in sole_dll.sendMessageS(): " + e.Message;
                Logger.Error(_callerProcessName + " -> " + e);
            }
            return retValue;
        }

        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllName);

        /// <summary>
        /// GetProcAddress returns zero for an export the module lacks. The binding code checks for
        /// zero before building a delegate.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        /// <summary>
        /// Exports that return text give a pointer to a null-terminated byte string, which the
        /// wrappers copy with new string(sbyte*).
        /// </summary>
        private unsafe delegate sbyte* delegate_getCodiceSOLE(string userAslCode);
        private delegate int delegate_getDemaConfig();
        private unsafe delegate sbyte* delegate_getVersionePorta();
        
        private unsafe delegate sbyte* delegate_sendMessage(out int isStatusOk, out int status, string servizio, string mittente, string buff);
        private unsafe delegate sbyte* delegate_sendMessageA(out int isStatusOk, out int status, string servizio, string mittente, string buff);
        private unsafe delegate sbyte* delegate_sendMessageS(out int isStatusOk, out int status, string servizio, string mittente, string buff);
        
        /// <summary>
        /// With default marshalling, this bool return is read as a four-byte Win32 BOOL.
        /// </summary>
        private delegate bool delegate_startSole();
        private delegate void delegate_stopSole();

        /// <summary>
        /// Each of these stays null until Init_DllSOLE binds the matching export, and every wrapper
        /// checks for null before calling.
        /// </summary>
        private SOLE_LocalWrapper.delegate_startSole startSole;
        private SOLE_LocalWrapper.delegate_stopSole stopSole;
        private SOLE_LocalWrapper.delegate_getDemaConfig getDemaConfig;
        private SOLE_LocalWrapper.delegate_getVersionePorta getVersionePorta;
        private SOLE_LocalWrapper.delegate_getCodiceSOLE getCodiceSOLE;
        private SOLE_LocalWrapper.delegate_sendMessageS sendMessageS;
        private SOLE_LocalWrapper.delegate_sendMessageA sendMessageA;
        private SOLE_LocalWrapper.delegate_sendMessage sendMessage;
        #endregion
    }
    #endregion

    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            //------------------ nr. thread per macchine DUAL CORE --------------------------
            // 2 = esegue il processo su cpu 1
            // 1 = esegue il processo su cpu 0
            // 3 = entrambi
            // 0 = non metto limiti e lascio decidere a windows
            
            string pathini = string.Empty;
            // The process is pinned to logical processor 1 (mask 2 sets bit 1) only when more than
            // one processor exists. A single-processor machine has no processor 1.
            if (System.Environment.ProcessorCount > 1)
            {
                Process process = Process.GetCurrentProcess();
                process.ProcessorAffinity = (IntPtr)2;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The first argument, if any, is handed to the server as its path. With no arguments,
            // the server gets an empty string.
            if (args.Length > 0)
            {
                pathini = args[0];
            }
            SingleInstance.SingleApplication.Run(new SOLE_ServerRpc(pathini));
        }
    }
}
