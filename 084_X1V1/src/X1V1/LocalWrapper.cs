/*
 * Exposes the X1V1 gateway operations both as typed methods and through a string-named dispatcher.
 * FUNC parses a function name into an RPC_X1V1Function value and, under a per-instance lock, calls
 * the matching underscore handler. The handler deserialises an RGRegoleFuncProt request, reads
 * positional inputs, calls the typed method, writes the return value and an error text back into
 * the same object, and serialises it as the reply. The typed methods forward to one
 * X1V1ConnectionGateway created by Init. They do not throw: they store the failure message in
 * m_sLastError and return a fallback value.
 */
using System;
using System.IO;
using System.Reflection;
using X1V1Gateway;
using Elvetia.Log;
using log4net;

namespace X1V1
{
    public class LocalWrapper : IX1V1Wrapper, IDisposable
    {

        /// <summary>
        /// Null until Init succeeds. Once set, later Init calls reuse it whatever arguments they
        /// get.
        /// </summary>
        private X1V1ConnectionGateway m_OConnection;
        
        
        /// <summary>
        /// Shared by all typed methods. Each failure overwrites it, and only a successful SendMsg
        /// clears it, so a reply may carry the message of an earlier failed call.
        /// </summary>
        private string m_sLastError = "";


        /// <summary>
        /// One lock per instance, so FUNC calls are serialised only on the same LocalWrapper. The
        /// typed methods called directly take no lock.
        /// </summary>
        private Object thisLock = new Object();


        public MsgDbgFunction DelegateMsgDbg
        {
            get { return _DelegateMsgDbg; }
            set { _DelegateMsgDbg = value; }
        }
        private MsgDbgFunction _DelegateMsgDbg = null;

        /// <summary>
        /// Passes only message and level to the delegate and does nothing when none is set.
        /// </summary>
        private void MsgDbg(string msg, Eu.Teltaza.MilleCommons.Beans.LogLevel loglevel, string ClassName = "", string Method = "", int RowNo = 0)
        {
            if (_DelegateMsgDbg != null)
            {
                _DelegateMsgDbg(msg, loglevel, "", "", 0);
            }
            return;

        }	// MsgDbg

        /// <summary>
        /// Static and replaced by the constructor that takes a config file; until then it is a
        /// default logger for this type, so error paths can always log.
        /// </summary>
        static log4net.ILog log = log4net.LogManager.GetLogger(typeof(LocalWrapper));


        public LocalWrapper()
        {
            m_sWsUserName = string.Empty;
            m_sWsAuthToken = string.Empty;
        }	// LocalWrapper


        String m_sWsUserName;
        String m_sWsAuthToken;


        public LocalWrapper(string log_cfg_file)
        {
            m_sWsUserName = string.Empty;
            m_sWsAuthToken = string.Empty;

            // The configuration is read from a settings folder under the application base
            // directory, for example BaseDirectory\settings\<log_cfg_file>.
            string pathCfg = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings"), log_cfg_file);

            LoggerManager.AddToLogger("ClinicalLogger", new FileInfo(pathCfg));


            // Because log is static, this replaces the logger for every LocalWrapper instance in
            // the process, including ones created earlier.
            log = log4net.LogManager.GetLogger("ClinicalLogger", "LocalWrapper");
        }	// LocalWrapper



        public void Dispose()
        {
        }	// Dispose




        public string FUNC(string name, string param)
        {
            // Stays empty when a handler returns empty or throws, or when the parsed value matches
            // no case below.
            string result = string.Empty;

            // N.B.: serve un wrapper perche' la chiamata viene fatta con una stringa contenente il nome della funzione
            // e si converte in un enumerato

            RPC_X1V1Function function = (RPC_X1V1Function)Enum.Parse(typeof(RPC_X1V1Function), name);

            // Enum.Parse above runs outside both the lock and the try, so an unrecognised name
            // throws ArgumentException to the caller instead of yielding an empty string.
            lock (thisLock)
            {
                try
                {
                    switch (function)
                    {
                        case RPC_X1V1Function.Init:
                            result = _Init(param);
                            break;

                        case RPC_X1V1Function.GetLoginMethod:
                            result = _GetLoginMethod(param);
                            break;

                        case RPC_X1V1Function.Login:
                            result = _Login(param);
                            break;

                        case RPC_X1V1Function.LoginExtended:
                            result = _LoginExtended(param);
                            break;

                        case RPC_X1V1Function.IsLoginExpired:
                            result = _IsLoginExpired(param);
                            break;

                        case RPC_X1V1Function.SendMsg:
                            result = _SendMsg(param);
                            break;

                        case RPC_X1V1Function.GetLastLoginError:
                            result = _GetLastLoginError(param);
                            break;
                    }

                }
                catch (System.Exception e)
                {
                    // Logged and swallowed; the caller then receives an empty string.
                    log.Error(this, e);
                }
            }

            return result;

        }	// FUNC




        /// <summary>
        /// Slot 0 holds the project id, slot 1 the region code, and slot 2 is overwritten with the
        /// last error, so the request must already hold three entries. The list indexer does not
        /// grow the list. A shorter list throws, which is logged and yields an empty reply.
        /// </summary>
        public string _Init(string param)
        {
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt inputOutput = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;

                    string projectId = Convert.ToString(inputOutput.ParametersByRef[i++]);
                    string regionCode = Convert.ToString(inputOutput.ParametersByRef[i++]);

                    inputOutput.RetValue = Init(projectId, regionCode);

                    inputOutput.ParametersByRef[i++] = m_sLastError;

                    result = inputOutput.Serialize();
                }
            }
            catch (Exception exp)
            {
                log.Error(this, exp);
            }

            return result;

        }	// _Init



        /// <summary>
        /// Needs one existing slot, overwritten with the last error. RetValue carries the login
        /// method code.
        /// </summary>
        public string _GetLoginMethod(string param)
        {
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt inputOutput = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;

                    inputOutput.RetValue = GetLoginMethod();

                    inputOutput.ParametersByRef[i++] = m_sLastError;

                    result = inputOutput.Serialize();
                }
            }
            catch (Exception exp)
            {
                log.Error(this, exp);
            }

            return result;

        }	// _GetLoginMethod



        /// <summary>
        /// Slot 0 brings the pincode in and slot 1 takes the last error out, so the request needs
        /// two entries.
        /// </summary>
        public string _Login(string param)
        {
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt inputOutput = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;

                    string pincode = Convert.ToString(inputOutput.ParametersByRef[i++]);

                    inputOutput.RetValue = Login(pincode);

                    inputOutput.ParametersByRef[i++] = m_sLastError;

                    result = inputOutput.Serialize();
                }
            }
            catch (Exception exp)
            {
                log.Error(this, exp);
            }

            return result;

        }	// _Login



        /// <summary>
        /// Slots 0 and 1 carry username and password, and slot 2 receives the error text, so three
        /// entries are needed.
        /// </summary>
        public string _LoginExtended(string param)
        {
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt inputOutput = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;

                    string username = Convert.ToString(inputOutput.ParametersByRef[i++]);
                    string password = Convert.ToString(inputOutput.ParametersByRef[i++]);

                    inputOutput.RetValue = LoginExtended(username, password);

                    // Unlike the other handlers, the output slot gets the gateway's last login
                    // error, not m_sLastError. If reading it fails, an empty string goes in the
                    // slot.
                    inputOutput.ParametersByRef[i++] = _GetLastLoginError();

                    result = inputOutput.Serialize();
                }
            }
            catch (Exception exp)
            {
                log.Error(this, exp);
            }

            return result;

        }	// _LoginExtended


        /// <summary>
        /// Needs one slot for the last error. RetValue is true when the gateway call failed.
        /// </summary>
        public string _IsLoginExpired(string param)
        {
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt inputOutput = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;

                    inputOutput.RetValue = IsLoginExpired();

                    inputOutput.ParametersByRef[i++] = m_sLastError;

                    result = inputOutput.Serialize();
                }
            }
            catch (Exception exp)
            {
                log.Error(this, exp);
            }

            return result;

        }	// _IsLoginExpired



        /// <summary>
        /// Reads five inputs from slots 0 to 4 and writes the last error to slot 5, so the request
        /// needs six entries.
        /// </summary>
        public string _SendMsg(string param)
        {
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt inputOutput = RGRegoleFuncProt.Deserialize(param))
                {
                    int i = 0;

                    string parametroChiamataAsl = Convert.ToString(inputOutput.ParametersByRef[i++]);
                    string documento = Convert.ToString(inputOutput.ParametersByRef[i++]);
                    string allegati = Convert.ToString(inputOutput.ParametersByRef[i++]);
                    string idEo = Convert.ToString(inputOutput.ParametersByRef[i++]);
                    string codecPage = Convert.ToString(inputOutput.ParametersByRef[i++]);

                    // An empty attachment is forwarded empty. Otherwise it arrives as base64 and
                    // is turned back into text with the encoding named in codecPage, e.g. "utf-8".
                    // An unknown or empty encoding name throws, which is logged and yields an
                    // empty reply.
                    if (!string.IsNullOrEmpty(allegati))
                    {
                        //allegati in base64
                        byte[] compressedContent = Utility.GenericUtils.base64Decode(allegati);

                        //allegati, conversione in stringa
                        allegati = System.Text.Encoding.GetEncoding(codecPage).GetString(compressedContent);
                    }

                    // The related document entry id is always sent empty, and the fourth input
                    // goes in as the related extrinsic object.
                    inputOutput.RetValue = SendMsg(parametroChiamataAsl, documento, allegati, string.Empty, idEo);
                    inputOutput.ParametersByRef[i++] = m_sLastError;
                    result = inputOutput.Serialize();
                }
            }
            catch (Exception exp)
            {
                log.Error(this, exp);
            }

            return result;

        }	// _SendMsg



        /// <summary>
        /// Only RetValue is set, so this request needs no parameter slots.
        /// </summary>
        public string _GetLastLoginError(string param)
        {
            string result = string.Empty;
            try
            {
                using (RGRegoleFuncProt inputOutput = RGRegoleFuncProt.Deserialize(param))
                {
                    inputOutput.RetValue = _GetLastLoginError();

                    result = inputOutput.Serialize();
                }
            }
            catch (Exception exp)
            {
                log.Error(this, exp);
            }

            return result;

        }	// _GetLastLoginError





        #region versione con interfaccia

        /// <summary>
        /// 
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="regionCode"></param>
        /// <returns></returns>
        public bool Init(string projectId, string regionCode)
        {
            bool bInit = false;

            try
            {
                // An existing connection short-circuits initialisation, so the projectId and
                // regionCode of a second call are ignored.
                if (m_OConnection != null)
                {
                    log.Info("INIZIALIZZAZIONE -- OK: connessione già aperta");
                    bInit = true;
                    return bInit;
                }

                _EstabilishConnection(projectId, regionCode);
                log.Info("INIZIALIZZAZIONE -- OK");
                bInit = true;
            }
            catch (System.Exception exp)
            {
                // Failure is reported as false plus m_sLastError, which _Init copies into the
                // reply.
                m_sLastError = exp.Message;
                log.Error(this, exp);
                return bInit;
            }

            return bInit;
        }	// Init

        private void _EstabilishConnection(string projectId, string regionCode)
        {

            // For this region, when that assembly file sits in the base directory, a gateway type
            // is loaded from it by reflection. It is built with its parameterless constructor, so
            // projectId and regionCode are not passed to it.
            if (regionCode == "EMILIA-ROMAGNA" && File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Eu.Teltaza.MilleCommons.Mif.dll")))
            {
                try
                {
                    //Quando V1 viene installato su dotazione mille la libreria che sirva a comunicare l'host è sviluppata da millecommons 
                    Type t = Assembly.LoadFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Eu.Teltaza.MilleCommons.Mif.dll")).GetType("Eu.Teltaza.MilleCommons.Mif.X1V1ConnectionGatewayMiF");
                    // The as cast yields null when the loaded type does not derive from
                    // X1V1ConnectionGateway. That case, and any load or construction failure
                    // swallowed below, fall through to the default gateway.
                    m_OConnection = Activator.CreateInstance(t) as X1V1ConnectionGateway;
                }
                catch (Exception)
                {
                }
            }

            if (m_OConnection == null)
            {
                // Used for every other region, a missing assembly or a failed load. A failure in
                // this constructor propagates to Init.
                m_OConnection = new X1V1ConnectionGateway(projectId, regionCode);
            }
        }

        public int GetLoginMethod()
        {
            // Returned unchanged on failure. Before Init the connection is null, so the call
            // throws and is caught like any other error.
            int iLoginMethod = 666;

            try
            {
                iLoginMethod = m_OConnection.GetLoginMethod();
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                log.Error(this, e);
            }

            return iLoginMethod;

        }	// GetLoginMethod



        /// <summary>
        /// 
        /// </summary>
        /// <param name="pincode"></param>
        /// <returns></returns>
        public bool Login(string pincode)
        {
            bool bLogin = false;

            try
            {
                // The gateway's Login result is not read here; success means only that it did not
                // throw.
                m_OConnection.Login(pincode);
                bLogin = true;
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                log.Error(this, e);
            }

            return bLogin;

        }	// Login



        /// <summary>
        /// 
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public int LoginExtended(string username, string password)
        {
            // -1 is returned only when the gateway throws; other codes come straight from the
            // gateway.
            int res = -1;

            try
            {
                res = m_OConnection.LoginExtended(username, password);
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                log.Error(this, e);

            }

            return res;

        }	// LoginExtended



        public bool IsLoginExpired()
        {
            // Starts true, so a failed check reports the login as expired.
            bool bIsLoginExpired = true;

            try
            {
                bIsLoginExpired = m_OConnection.IsLoginExpired();
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                log.Error(this, e);

            }

            return bIsLoginExpired;

        }	// IsLoginExpired


        /// <summary>
        /// 
        /// </summary>
        /// <param name="parametroChiamataAsl"></param>
        /// <param name="documento"></param>
        /// <param name="allegato"></param>
        /// <param name="relatedExtrinsicObject"></param>
        /// <returns></returns>
        public string SendMsg(string parametroChiamataAsl, string documento, string allegato, string relatedDocumentEntryUniqueId, string relatedExtrinsicObject)
        {
            string dmsgURI = string.Empty;

            try
            {
                dmsgURI = m_OConnection.SendMsg(parametroChiamataAsl, documento, allegato, relatedDocumentEntryUniqueId, relatedExtrinsicObject);
                // The only place m_sLastError is reset, and only after a successful send.
                m_sLastError = string.Empty;
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                log.Error(this, e);
            }

            return dmsgURI;

        }	// SendMsg


        /// <summary>
        /// Returns an empty string when the gateway throws, after storing that message in
        /// m_sLastError.
        /// </summary>
        private string _GetLastLoginError()
        {
            string sLastLoginError = string.Empty;

            try
            {
                sLastLoginError = m_OConnection.GetLastLoginError();
            }
            catch (Exception e)
            {
                m_sLastError = e.Message;
                log.Error(this, e);
            }

            return sLastLoginError;

        }	// _GetLastLoginError

        #endregion versione con interfaccia


    }	// LocalWrapper

}	// X1V1
