/*
 * Wraps an X1V1Connector behind IX1V1Wrapper and adds retries at construction and uniform error
 * reporting. The constructor builds and initialises a connector, retrying once per second for a
 * count derived from a configured timeout. Every other method forwards to the connector held in
 * m_X1V1Connector. On failure each one reports to the optional debug delegate and to log4net, then
 * rethrows the error wrapped in a new Exception with the same message, so callers get either a
 * result or an exception. Dispose stops the connector and drops the reference, so any later call
 * fails.
 */
using System;
using log4net;
using System.Threading;

namespace X1V1
{
    public class ComConnectionWrapper : IX1V1Wrapper, IDisposable
    {
        /// <summary>
        /// Replaced on every initialisation attempt, so after retries it holds the connector from
        /// the latest attempt.
        /// </summary>
        private X1V1Connector m_X1V1Connector = null;

        private static readonly ILog m_logger = LogManager.GetLogger(typeof(ComConnectionWrapper));


        public MsgDbgFunction DelegateMsgDbg
        {
            get { return _DelegateMsgDbg; }
            set { _DelegateMsgDbg = value; }
        }
        private MsgDbgFunction _DelegateMsgDbg = null;

        /// <summary>
        /// Passes only the message and level on. The caller-info parameters are accepted, but the
        /// delegate always receives empty strings and zero for them. With no delegate set, the
        /// message is dropped.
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
        /// Makes one immediate attempt and falls into timed retries if it throws. Construction
        /// completes only when one attempt succeeds.
        /// </summary>
        public ComConnectionWrapper(string projectId, string regionCode)
        {
            try
            {
                _initWithLocalCOM(projectId, regionCode);
            }
            catch (System.Exception exp)
            {
                //try once again, but before, sleep for some seconds, waiting for launcher to be started
                Boolean started = false;
                //X1_V1_CONNECTOR_WAITFORLOGIN_TIMEOUT -> Timeout di questo tipo
                int polling_seconds = X1V1Gateway.X1V1GatewayUtils.GetTimeoutFromPropertyManager(System.Environment.MachineName, regionCode);
                // Integer division turns the configured value into a count of one-second retries.
                // 5000 gives 5 and 1500 gives 1. Zero or a negative value falls back to 1000,
                // giving 1. A positive value below 1000 gives 0, so no retry runs and the first
                // exception is thrown.
                int solo_retrys = (polling_seconds > 0 ? polling_seconds : 1000) / 1000;

                for (int iRetry = 0; iRetry < solo_retrys; iRetry++)
                {
                    try
                    {
                        // wait one second before trying again
                        Thread.Sleep(1000);

                        _initWithLocalCOM(projectId, regionCode);

                        started = true;
                        break;
                    }
                    catch (Exception exp1)
                    {
                        // Keeps the latest failure, so the exception thrown after the loop
                        // describes the last attempt rather than the first.
                        exp = exp1;
                        started = false;
                    }
                }

                if (!started)
                {
                    throw exp;
                }
            }
        }	// ComConnectionWrapper


        /// <summary>
        /// Returns true or throws. A false result from Init becomes an exception carrying the
        /// connector's last login error. That exception passes through the catch below like any
        /// other, so it is reported once and rewrapped.
        /// </summary>
        private Boolean _initWithLocalCOM(string projectId, string regionCode)
        {
            Boolean init = false;

            try
            {
                m_X1V1Connector = new X1V1Connector();
                // Routes the connector's debug messages through this wrapper's MsgDbg, which reads
                // the delegate at the time of each message. No delegate can be set yet while the
                // constructor runs.
                m_X1V1Connector.DelegateMsgDbg = new X1V1Connector.MsgDbgFunction(MsgDbg);

                //verifica init funzionale con progetto lanciatore
                if (m_X1V1Connector.Init(projectId, regionCode, string.Empty, 10090))
                {
                    init = true;
                }
                else
                {
                    throw new Exception("ERRORE INIZIALIZZANDO OGGETTO X1V1Connector: " + m_X1V1Connector.GetLastLoginError() + " (X1_V1_CONNECTOR_WAITFORLOGIN_TIMEOUT: aumentabile in registro CLINICO>RISORSE_ESTERNE_PATH)");
                }
            }
            catch (Exception e)
            {
                MsgDbg("INIZIALIZZAZIONE -- EXCEPTION: " + e.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.LL_ERROR);
                m_logger.Error(e.Message);
                throw new Exception(e.Message, e);
            }

            return init;

        }   // _initWithLocalCOM


        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // After this, every forwarding method hits the null field inside its try and throws
            // its wrapped exception.
            m_X1V1Connector.Stop();
            m_X1V1Connector = null;
        }	// Dispose


        /// <summary>
        /// GetLoginMethod
        /// </summary>
        /// <returns></returns>
        public int GetLoginMethod()
        {
            int iLoginMethod = 666;

            try
            {
                iLoginMethod = m_X1V1Connector.GetLoginMethod();
            }
            catch (Exception e)
            {
                MsgDbg(@"GetLoginMethod -- EXCEPTION: " + e.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.LL_ERROR);
                m_logger.Error(e.Message);
                throw new Exception(e.Message, e);
            }

            return iLoginMethod;

        }	// GetLoginMethod


        /// <summary>
        /// Login
        /// </summary>
        /// <param name="pincode"></param>
        /// <returns></returns>
        public bool Login(string pincode)
        {
            bool bLogin = false;

            try
            {
                bLogin = m_X1V1Connector.Login(pincode);
                // A false login becomes an exception carrying the connector's last login error
                // text. The catch then logs and rewraps it, so this method never returns false.
                if (!bLogin)
                {
                    throw new Exception(_GetLastLoginError());
                }
            }
            catch (Exception e)
            {
                MsgDbg(@"Login -- EXCEPTION: " + e.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.LL_ERROR);
                m_logger.Error(e.Message);
                throw new Exception(e.Message, e);
            }

            return bLogin;
        }	// Login


        /// <summary>
        /// LoginExtended
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public int LoginExtended(string username, string password)
        {
            int res = -1;

            try
            {
                res = m_X1V1Connector.LoginExtended(username, password);

                if (res != 0)
                {
                    _GetLastLoginError();
                }
            }
            catch (Exception e)
            {
                MsgDbg(@"Login -- EXCEPTION: " + e.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.LL_ERROR);
                m_logger.Error(e.Message);
                throw new Exception(e.Message, e);
            }

            // A non-zero code is returned as it is, unlike Login, which throws on failure.
            return res;
        }	// LoginExtended

        /// <summary>
        /// IsLoginExpired
        /// </summary>
        /// <returns></returns>
        public bool IsLoginExpired()
        {
            bool bIsLoginExpired = true;

            try
            {
                bIsLoginExpired = m_X1V1Connector.IsLoginExpired();
            }
            catch (Exception e)
            {
                MsgDbg(@"Login -- EXCEPTION: " + e.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.LL_ERROR);
                m_logger.Error(e.Message);
                throw new Exception(e.Message, e);
            }

            return bIsLoginExpired;
        }	// IsLoginExpired



        /// <summary>
        /// SendMsg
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
                dmsgURI = m_X1V1Connector.SendMsg(parametroChiamataAsl, documento, allegato, relatedExtrinsicObject);
            }
            catch (Exception e)
            {
                MsgDbg(@"SendMsg -- EXCEPTION: " + e.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.LL_ERROR);
                m_logger.Error(e.Message);
                throw new Exception(e.Message, e);
            }

            return dmsgURI;

        }	// SendMsg



        /// <summary>
        /// _GetLastLoginError
        /// </summary>
        /// <returns></returns>
        private string _GetLastLoginError()
        {
            string sLastLoginError = string.Empty;

            try
            {
                // A failure reading the error text is itself reported and rethrown. Inside Login's
                // failure path, that exception surfaces in place of the login error.
                sLastLoginError = m_X1V1Connector.GetLastLoginError();
            }
            catch (Exception e)
            {
                MsgDbg(@"_GetLastLoginError -- EXCEPTION: " + e.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.LL_ERROR);
                m_logger.Error(e.Message);
                throw new Exception(e.Message, e);
            }

            return sLastLoginError;
        }	// _GetLastLoginError

    }	// ComConnectionWrapper

}	// X1V1
