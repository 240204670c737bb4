using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Text;
using System.Net;
using System.Threading;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using Elvetia.NORVATEC.RemotableObjects;
using Utility;

using LogLevel = Eu.Teltaza.MilleCommons.Beans.LogLevel;

namespace X1V1
{
    /// <remarks/>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ProgId ( "X1V1Connector.1.0" )]
    [System.Runtime.InteropServices.ComVisible        (  true   )]
    public class X1V1Connector : Authentication.ILoginClient
    {
        #region attributi
        /// <summary>delegato per la stampa dei messaggi di errore</summary>
        private MsgDbgFunction _stmpmsg;
        /// <summary>identificativo del progetto</summary>
        private string _projectid;
        /// <summary>area di lavoro</summary>
        private string _regioncode;
        /// <summary>ultimo errore occorso</summary>
        private string _lastErrMessage;
        /// <summary>se true si attiva il debug</summary>
        private bool _debug;
        /// <summary>percorso della directory di debug</summary>
        private string _dbgPath;
        /// <summary>porta passata</summary>
        private int _portIot;
        /// <summary>ip passato</summary>
        private string _ipIot;
        /// <summary>telematics key degli account</summary>
        private string _tmktgnKey;
        /// <summary>auth cookie</summary>
        private Guid _authCookie;
        /// <summary>logger</summary>
        private static log4net.ILog logger;
        /// <summary>nome del processo da controllare</summary>
        private string _psname;
        /// <summary>nome del programma da mandare in esecuzione</summary>
        private string _prgName;
        X1V1Object oggettoSolo = null;
        #endregion

        #region delegate
        /// <summary>delegato per la stampa dei messaggi di errore</summary>
        public delegate void MsgDbgFunction ( string message, LogLevel Level, string functionName = "", string sourceFilePath = "", int sourceLineNumber = 0 );

        /// <summary>delegato per la stampa dei messaggi di errore</summary>
        public MsgDbgFunction DelegateMsgDbg
        {
            get
            {
                return _stmpmsg;
            }
            set
            {
                _stmpmsg = value;
            }
        }
        #endregion

        #region metodi privati
        private void _SdbgMsg ( string o, LogLevel t, string u = "", string v = "", int w = 0 )
        {
            if ( DelegateMsgDbg != null )
            {
                // Only the message and level are forwarded. The extra caller-info arguments are
                // dropped, so the delegate gets its own defaults.
                DelegateMsgDbg ( o,t);
            }
        }

        /// <summary>
        /// property Progetto
        /// </summary>
        /// <param name="o"></param>
        private void ProgettoP ( string o )
        {
            _projectid = o;
        }
        /// <summary>
        /// property Area di lavoro
        /// </summary>
        /// <param name="o"></param>
        private void AreadiLavoro ( string o )
        {
            _regioncode = o;
        }
        #endregion

        #region metodi di classe
        /// <summary>
        /// Ritorna l'ultimo errore di login
        /// </summary>
        /// <returns>Stringa con l'errore di login</returns>
        /// <remarks/>
        public string GetLastLoginError ( )
        {
            return _lastErrMessage;
        }
        /// <remarks/>
        public bool Debug { get { return _debug; } set { _debug = value; } }
        /// <remarks/>
        public string DebugDir { get { return _dbgPath; } set { _dbgPath = value; } }

        /// <summary>
        /// Metodo generico che smista la chiamata da fare al livello sottostante
        /// </summary>
        /// <param name="o">il metodo</param>
        /// <param name="t">la lista degli argomenti serializzata</param>
        /// <returns>La lista degli argomenti aggiornati serializzata</returns>
        /// <remarks/>
        private string _GenerigFunction ( RPC_X1V1Function o, string t )
        {       
            logger.Info ( o.ToString ( ) + StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( ~-900651862 ^ 900651761));
            // The Info line above is written before each call, so every RPC is logged once before
            // it is sent.
            return _SendMessage ( o.ToString (), t );
        }

        /// <summary>
        /// Costruttore della classe. <br></br>
        /// Inizializza i parametri di connessione, il nome del processo da controllare e del programma da mandare in esecuzione.
        /// Istanziazione del logger.
        /// </summary>
        public X1V1Connector ( )
        {
            _lastErrMessage = string.Empty;
            _dbgPath = string.Empty;
            _portIot = 10090;
            _ipIot = string.Empty;
            _tmktgnKey = string.Empty;
            _authCookie = Guid.Empty;
            _psname = StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -2101669353 ^ -2101668959);
            _prgName = StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -1097694852 ^ -1097695064);

            // The constructor assigns a fresh GUID per instance, replacing the Guid.Empty set just
            // above. It is sent as a cookie value on every HTTP call, so each connector instance
            // presents its own cookie.
            _authCookie = System.Guid.NewGuid ( );

            string o = Path.Combine ( Path.Combine (	AppDomain.CurrentDomain.BaseDirectory	, StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 1841325986 ^ -1213209308 ^ -630226298)), StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -1017716824 ^ -1017717166));
            Elvetia.Log.LoggerManager.AddToLogger ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -97241281 ^ -97241827), new FileInfo ( o ) );
            // logger is static but is reassigned by every constructor. All instances share the
            // logger of whichever instance was created last.
            logger = log4net.LogManager.GetLogger ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( unchecked(-(-11702737)) ^ 11703283), StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 1822628868 ^ 1822629414) );
        }

        /// <summary>
        /// Prova a lanciare il processo ASLIOT per controllare se esiste a quell'indirizzo l'interfaccia IOT di ASL.<br></br>
        /// Provando con ip e porta.
        /// </summary>
        /// <param name="projectId">progetto</param>
        /// <param name="regionCode">ambiente di lavoro</param>
        /// <param name="ipaddress">ip da utilizzare ( default ipaddress locale)</param>
        /// <param name="port">porta da utilizzare (default 10085)</param>
        /// <returns>True/False</returns>
        public bool Init ( string projectId, string regionCode, string ipaddress, int port )
        {
            // A null or empty address falls back to the default address. Otherwise the caller's
            // value is used as given.
            if (string.IsNullOrEmpty ( ipaddress ))
            {
                _ipIot = StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -353778602 ^ -353778068);
            }
            else
            {
                _ipIot = ipaddress;
            }

            // A port of 0 means the default 10085. This differs from the 10090 set in the
            // constructor, which only applies when this overload is never called.
            if (port == 0)
            {
                _portIot = 10085;
            }
            else
            {
                _portIot = port;
            }

            // Address and port must be set before Init runs, because _SendMessage builds its URL
            // from _ipIot and _portIot.
            return Init ( projectId, regionCode );
        }

        /// <summary>
        /// Prova a lanciare il processo ASLIOT per controllare se esiste a quell'indirizzo l'interfaccia IOT di ASL.
        /// </summary>
        /// <returns>True/false</returns>
        private bool _Init ( )
        {
            _lastErrMessage = String.Empty;
            bool isConfigOk = false;

            try
            {
                isConfigOk = WebConnInitEnv ();
            }
            catch ( Exception e )
            {
                logger.Error ( this, e );
                _lastErrMessage = e.Message;
                // Level 3 is passed as a cast integer. Its meaning depends on the LogLevel enum.
                _SdbgMsg ( e.Message, (LogLevel)3 );
            }

            return isConfigOk;
        }

        /// <summary>
        /// Prova a lanciare il processo ASLIOT per controllare se esiste a quell'indirizzo l'interfaccia IOT di ASL.
        /// </summary>
        /// <returns>True/false</returns>
        public bool Init ( string projectId, string regionCode )
        {
            bool returnCode = false;
            ProgettoP ( projectId );
            AreadiLavoro( regionCode );

            if ( _Init ( ) )
            {
                returnCode = true;
            }
            else
            {
                // If the first attempt fails, the gateway process is killed and started again
                // once. Restart only reruns _Init, so there is no further retry after that.
                if ( Restart ( ) )
                {
                    logger.Error ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 126439070 ^ 126438606) );
                    returnCode = true;
                }
                else
                {
                    logger.Error ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -353778602 ^ -353778030) );
                }
            }

            return returnCode;
        }

        /// <summary>
        /// Metodo per il restart del processo in caso di errore.
        /// </summary>
        /// <returns>true/false</returns>
        private bool Restart ( )
        {
            // A failure to find or kill the process is only logged. _Init still runs, and
            // WebConnInitEnv will start a new process if none is running.
            if (!GenericUtils.FindAndKillProcess ( _psname ))
            {
                logger.Info ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -1017716824 ^ -1017717514) + _psname + StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( unchecked(-752118331 - -1918665765) ^ 1166547608));
            }
            return _Init ( );
        }
        
        /// <summary>
        /// Metodo che controlla se il processo è runnig. In caso positivo si possono lanciare le successive operazioni.
        /// In caso negativo lancia il processo, poi prova a connettersi.
        /// </summary>
        /// <returns>true/false</returns>
        private bool WebConnInitEnv ( )
        {
            _lastErrMessage = string.Empty;

            if (!GenericUtils.IsProcessRunning ( _psname ))
            {       
               StartProcess ( );
            }
            else
            {
                logger.Info ( _prgName + StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -1317870186 ^ -1317870050) );
            }
            return SendMessage ( );
        }

        /// <summary>
        /// Metodo che prova a lanciare il processo asl iot
        /// </summary>
        private void StartProcess()
        {
            Process p = new Process();

            try
            {
                p.StartInfo.UseShellExecute =  true;
                p.StartInfo.FileName = Path.Combine (Application.StartupPath, _prgName );
                p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                p.Start();
                logger.Info ( _prgName + StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 204326370 ^ 1776826890 ^ 1707473988));
            }

            catch (Exception e)
            {
                logger.Error ( this, e );
            }

            // wait for a while to see if the process exsit for a while
            Stopwatch sw = new Stopwatch ( );
            sw.Start ( );

            // Busy-wait: polls the process list without sleeping for up to 10 seconds and leaves
            // as soon as _psname shows up. It returns either way, so the caller still tries to
            // connect even if the process never appeared.
            while (sw.Elapsed < TimeSpan.FromSeconds ( 10 ))
            {
                if (GenericUtils.IsProcessRunning ( _psname ))
                {
                    break;
                }
            }

            sw.Stop ( );
        }
        
        /// <summary>
        /// Metodo che prova a connettersi al processo asl IOT. <br></br>
        /// Appena riconosciuto il processo effettua fino a 30 tentativi prima di dare errore.
        /// </summary>
        /// <returns>true/false</returns>
        private bool SendMessage ( )
        {
            _lastErrMessage = String.Empty;

            bool returnCode = false;

            String retValue = String.Empty;
            logger.Info ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -1986482389 << 5 ^ 857073312));
            try
            {
                // The channel is registered once per SendMessage call, before the retry loop. Any
                // exception thrown here, or any non-remoting exception inside the loop, ends every
                // remaining attempt and is handled by the outer catch.
                ChannelServices.RegisterChannel((IChannel)IpcRemotingUtil.CreateIpcChannelWithUniqueName(), true);
            
                // The bounds are inclusive, so this makes up to 31 attempts. Each attempt that
                // fails with a RemotingException waits 500 ms, so the loop lasts at most about
                // 15.5 seconds before giving up.
                for (int i = 0; i <= 30; i++)
                {
                    try
                    {
                        _lastErrMessage = String.Empty;

                        if (oggettoSolo == null)
                        {
                            // The proxy is created once and kept in oggettoSolo. Later retries and
                            // later Init calls reuse it instead of asking for a new one.
                            oggettoSolo = (X1V1Object)Activator.GetObject ( typeof ( X1V1Object ),	SOLEObject.ServerUrl	);
                        }

                        if ( oggettoSolo != null )
                        {
                            logger.Info ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -213037611 >> 2 ^ -53260131) + i.ToString ( ) + StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 1841325986 ^ -1213209308 ^ -630225248));

                            using (RGRegoleFuncProt rqInitTrasp = new RGRegoleFuncProt ( ))
                            {
                                rqInitTrasp.AddParamByRef ( _projectid );
                                rqInitTrasp.AddParamByRef ( _regioncode );
                                rqInitTrasp.AddParamByRef ( _lastErrMessage );
                                
                                retValue = _GenerigFunction ( RPC_X1V1Function.Init, rqInitTrasp.Serialize ( ) );
                            }

                            using (RGRegoleFuncProt rsInitTrasp = RGRegoleFuncProt.Deserialize ( retValue ))
                            {
                                _SdbgMsg (	StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( unchecked(1397790064 + 621426770) ^ 2019215864) + rsInitTrasp.RetValue,
                                            (LogLevel)1
                                        );

                                returnCode = (bool)rsInitTrasp.RetValue;
                                // The gateway's error text is read from slot 0 because
                                // _lastErrMessage was the third by-ref parameter here. The index
                                // matches how the response is laid out, not the request order.
                                _lastErrMessage =  (string)rsInitTrasp.ParametersByRef[0];
                            }

                            // Leaves after the first round trip that gets through, whatever the
                            // gateway answered. Only a RemotingException sends the loop to another
                            // attempt.
                            break;
                        }
                    }
                    catch ( RemotingException URex )
                    {
                        _lastErrMessage = URex.Message;
                        logger.Error ( this, URex );
                        Thread.Sleep ( 500 );
                    }
                }
            }
            catch ( Exception e )
            {
                _lastErrMessage = e.Message;
                logger.Error ( this, e );
            }
            logger.Info ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 2133943561 ^ -1023964924 ^ -1111037855));

            return returnCode;
        }
        #endregion

        #region metodi pubblici
        /// <summary>
        /// Metodo che killa il processo Iot di ASL.
        /// </summary>
        public bool Stop ( )
        {
            // Returns true whether or not a process was found and killed.
            GenericUtils.FindAndKillProcess ( _psname );
            return true;
        }

        /// <summary>
        /// Ritorna il metodo di login previsto dal processo IOT di ASL.
        /// </summary>
        /// <returns>int con le diverse casistiche</returns>
        public int GetLoginMethod ( )
        {
            // 666 is returned unchanged when the call or the parse fails. In that case
            // GetLastLoginError holds the exception message.
            int returnCode = 666;
            string retValue = string.Empty;

            try
            {
                _lastErrMessage = string.Empty;

                using (RGRegoleFuncProt rqGetLogin = new RGRegoleFuncProt ( ))
                {
                    rqGetLogin.AddParamByRef ( _lastErrMessage );

                    retValue = _GenerigFunction ( RPC_X1V1Function.GetLoginMethod, rqGetLogin.Serialize ( ) );
                }

                using (RGRegoleFuncProt rsGetLogin = RGRegoleFuncProt.Deserialize ( retValue ))
                {
                    returnCode = Convert.ToInt32 ( rsGetLogin.RetValue );
                    _lastErrMessage = (string)rsGetLogin.ParametersByRef[0];
                }
            }
            catch ( Exception e )
            {
                logger.Error ( this, e );
                _lastErrMessage = e.Message;
            }

            return returnCode;
        }
        /// <summary>
        /// Metodo Login con controllo del login valido di ASL. <br></br>
        /// Il login viene eseguito attraverso il passaggio della pincode.
        /// </summary>
        /// <param name="pincode">Pincode da passare per il login</param>
        /// <returns>true/false</returns>
        public bool Login ( string pincode )
        {
            bool returnCode = false;
            string retValue = string.Empty;

            try
            {
                _lastErrMessage = string.Empty;

                using (RGRegoleFuncProt rqLogin = new RGRegoleFuncProt ( ))
                {
                    rqLogin.AddParamByRef ( pincode );
                    rqLogin.AddParamByRef ( _lastErrMessage );

                    retValue = _GenerigFunction ( RPC_X1V1Function.Login, rqLogin.Serialize ( ) );
                }

                using (RGRegoleFuncProt rsLogin = RGRegoleFuncProt.Deserialize ( retValue ))
                {
                    returnCode = Convert.ToBoolean ( rsLogin.RetValue );
                    // Index 1 is the error slot because pincode takes slot 0. Adding or reordering
                    // request parameters shifts this index.
                    _lastErrMessage = (string)rsLogin.ParametersByRef[1];
                }
            }
            catch ( Exception e )
            {
                logger.Error ( this, e );
                _lastErrMessage = e.Message;
            }

            return returnCode;
        }

        /// <summary>
        /// Metodo Login classico con nome utente e password.
        /// </summary>
        /// <param name="username">Nome utente</param>
        /// <param name="password">Password</param>
        /// <returns>codice di ritorno, -1 in caso di errore</returns>
        public int LoginExtended ( string username, string password )
        {
            int returnCode = -1;
            string retValue = string.Empty;

            try
            {
                _lastErrMessage = string.Empty;

                using (RGRegoleFuncProt rqLoginEx = new RGRegoleFuncProt ( ))
                {
                    rqLoginEx.AddParamByRef ( username );
                    rqLoginEx.AddParamByRef ( password );
                    rqLoginEx.AddParamByRef ( _lastErrMessage );

                    retValue = _GenerigFunction ( RPC_X1V1Function.LoginExtended, rqLoginEx.Serialize ( ) );
                }

                using (RGRegoleFuncProt rsLoginEx = RGRegoleFuncProt.Deserialize ( retValue ))
                {
                    returnCode = Convert.ToInt32 ( rsLoginEx.RetValue );
                    // Index 2 is the error slot, after username and password. A failure leaves -1,
                    // as documented.
                    _lastErrMessage = (string)rsLoginEx.ParametersByRef[2];
                }
            }
            catch ( Exception e )
            {
                logger.Error ( this, e );
                _lastErrMessage = e.Message;
            }

            return returnCode;
        }

        /// <summary>
        /// Ritorna il risultato della verifica se il login è ancora valido.<br></br>
        /// Il controllo viene eseguito automaticamente da ASL.
        /// </summary>
        /// <returns></returns>
        public bool IsLoginExpired ( )
        {
            // Starts as true, so any failure reports the login as expired rather than valid.
            bool expired = true;
            string retValue = string.Empty;

            try
            {
                _lastErrMessage = string.Empty;

                using (RGRegoleFuncProt rqIsExpired = new RGRegoleFuncProt ( ))
                {
                    rqIsExpired.AddParamByRef ( _lastErrMessage );

                    retValue = _GenerigFunction ( RPC_X1V1Function.IsLoginExpired, rqIsExpired.Serialize ( ) );
                }

                using (RGRegoleFuncProt rsIsExpired = RGRegoleFuncProt.Deserialize ( retValue ))
                {
                    expired = Convert.ToBoolean ( rsIsExpired.RetValue );
                    _lastErrMessage = (string)rsIsExpired.ParametersByRef[0];
                }
            }
            catch ( Exception e )
            {
                logger.Error ( this, e );
                _lastErrMessage = e.Message;
            }

            return expired;
        }

        /// <summary>
        /// Metodo di invio del documento all'interno del Repository a fronte di salvataggio da EasyPrint.<br></br>
        /// l'interfaccia dei parametri rimane conforme al web service x1V1
        /// </summary>
        /// <param name="parametroChiamataAsl">parametri di chiamata per segreteria asl</param>
        /// <param name="documento">stringa XML</param>
        /// <param name="allegato">stringa XML o base64encoded</param>
        /// <param name="relatedExtrinsicObject">identificativo univoco del documento attraverso cui si lega a EP</param>
        /// <returns>Messaggi di ASL</returns>
        public string SendMsg ( string parametroChiamataAsl, string documento, string allegato, string relatedExtrinsicObject )
        {
            string retValue = string.Empty;

            try
            {
                _lastErrMessage = string.Empty;

                using (RGRegoleFuncProt rqSendMsg = new RGRegoleFuncProt ( ))
                {
                    string encoding= StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( -1284969266 ^ -1284970408);

                    //Controlli base64 encoding
                    if (!string.IsNullOrEmpty ( allegato ))
                    {
                        if (allegato.Contains ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( ~-900651862 ^ 900653041)))
                        {
                            encoding= StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( unchecked(-(-634094539)) ^ 634095483);
                        }

                        // The attachment is turned into bytes with the chosen encoding and then
                        // base64-encoded in place. An unknown encoding name throws here, and the
                        // outer catch records the message.
                        EncodeByEncoding(ref allegato, ref encoding);
                    }

                    // The order of the by-ref parameters is the wire contract. The response
                    // indices read below depend on it.
                    rqSendMsg.AddParamByRef ( parametroChiamataAsl );
                    rqSendMsg.AddParamByRef ( documento );
                    rqSendMsg.AddParamByRef ( allegato );
                    rqSendMsg.AddParamByRef ( relatedExtrinsicObject );
                    rqSendMsg.AddParamByRef ( encoding );
                    rqSendMsg.AddParamByRef ( _lastErrMessage );

                    retValue = _GenerigFunction ( RPC_X1V1Function.SendMsg, rqSendMsg.Serialize ( ) );
                }

                using (RGRegoleFuncProt rsSendMsg = RGRegoleFuncProt.Deserialize ( retValue ))
                {
                    // On success the return value is replaced by the gateway's result. On an
                    // exception retValue may still hold the raw response string from _SendMessage.
                    retValue = Convert.ToString ( rsSendMsg.RetValue );
                    // Index 5 is the sixth by-ref parameter, the error text. It must stay aligned
                    // with the six AddParamByRef calls above.
                    _lastErrMessage = (string)rsSendMsg.ParametersByRef[5];
                }
            }
            catch ( Exception e )
            {
                logger.Error ( this, e );
                _lastErrMessage = e.Message;
            }

            return retValue;
        }

        private static void EncodeByEncoding(ref string body, ref string enc)
        {
            byte[] bodyByte = Encoding.GetEncoding ( enc ).GetBytes ( body );
            body = GenericUtils.base64Encode ( bodyByte );
        }

        /// <summary>
        /// Metodo di lancio delle chiamate del web con http post. <br></br>
        /// E' generico per tutti i metodi dell'interfaccia x1V1
        /// </summary>
        /// <param name="data">rappresenta la stringa con il metodo con cui si vuole comunicare</param>
        /// <param name="Url">argomenti serializzati da inviare</param>
        /// <returns>Stringa di ritorno</returns>
        private string _SendMessage ( string data, string Url )
        {
            string responseString = string.Empty;

            try
            {
                BReq req = new BReq ( );

                string ReqString = StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( unchecked(-(-11702737)) ^ 11703581);
                ReqString += _ipIot;
                ReqString += StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( unchecked(-752118331 - -1918665765) ^ 1166548276);
                ReqString += _portIot.ToString ( );
                ReqString += StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 236879508 ^ -170717075 ^ -70424035);
                ReqString += StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( 1450231239 ^ 2056965757 ^ 753536690) + data;

                Cookie oggettoCookie = new Cookie ( StringDecoder.zU4LlS5TacNsPRwf3xl.yV55E3uYnf( ~1629436664 ^ -1629437913), _authCookie.ToString ( ) );

                // The method name goes into the URL and the serialized arguments go into the POST
                // body. Despite the parameter names, data is the function name and Url is the
                // payload. The timeout is 60000 ms.
                responseString += req.HttpPost (
                                                   ReqString,
                                                   Url,
                                                   "",
                                                   "",
                                                   oggettoCookie,
                                                   60000,
                                                   (WebProxy)null
                                               );

                List<VisualNode> Children = new XmlParser ( responseString ).GetVisualNodeList ( );

                // When the response parses into nodes, only the name of the last node is returned,
                // trimmed. With no nodes the raw response text is returned unchanged.
                if (Children.Count > 0)
                {
                    responseString = Children[Children.Count - 1].NodeName.Trim ( );
                }
            }
            catch ( System.TimeoutException exc )
            {
                // Rethrowing with "throw exc" resets the stack trace. Callers catch the exception
                // and see only its message.
                throw exc;
            }
            catch ( Exception exc )
            {
                throw exc;
            }
            return responseString;
        }

        #endregion
    }
}
