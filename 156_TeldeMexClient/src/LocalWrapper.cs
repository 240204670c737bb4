/*
 * Adapts a "function name plus serialized payload" call interface onto LottiNreManager. FUNC turns
 * the name into an RPC_LottiNreFunction value and dispatches to a string overload. That overload
 * deserializes an RGRegoleFuncProt, reads its ParametersByRef by position, calls a typed overload
 * and serializes the same object back with RetValue set (and, for the query calls, the by-ref
 * slots rewritten). Each typed overload builds a fresh LottiNreManager from the Name and Path
 * properties, so those must be set before any call. Each maps a LottiNreException to its ErrorCode
 * and any other exception to -1000, while LastErrorXC keeps a message for DammiLastError to hand
 * out once.
 */
#pragma warning disable CS8618, CS0649, CS0169, CS0414
using System;
using System.IO;
using log4net;
using Elvetia.LottiNre;
using Elvetia.Log;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace TeldeMex.Client
{
    /// <summary>
    /// The log field is static and shared across instances, while LastErrorXC and the proxy, Name
    /// and Path properties belong to each instance; no LottiNreManager outlives the call that
    /// creates it.
    /// </summary>
    public class LocalWrapper: ILottiWrapper, IDisposable
    {
        /// <summary>
        /// Static and replaced by the constructor that takes a log config file, so it is
        /// shared by every instance; until then it is a default logger for this type.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(LocalWrapper));

        /// <summary>
        /// Holds the message of the most recent LottiNreException, or an internal-error text set by
        /// DammiNRE and PrendiLottoSAC. The three Aggiungi typed overloads clear it on success and
        /// DammiLastError clears it on read. DammiNRE, InfoLotto and PrendiLottoSAC never clear it
        /// on success, so an older message can survive those calls.
        /// </summary>
        private string LastErrorXC = "";
                
        /// <summary>
        /// Leaves the static logger as it is, whether that is the type default or one set earlier
        /// by the other constructor.
        /// </summary>
        public LocalWrapper()
        {
            LastErrorXC = "";
        }

        /// <summary>
        /// Resolves the config file under a folder of the application base directory, registers it
        /// with LoggerManager and then replaces the static log. Every instance, including ones
        /// created earlier, logs through the new logger from then on.
        /// </summary>
        public LocalWrapper(string log_cfg_file)
        {
            LastErrorXC = "";
            // System.IO.Path is spelled out because the Path property of this class hides the type
            // name inside instance members. Path.Combine returns log_cfg_file unchanged when it is
            // already an absolute path.
            string cfgFilePath = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringDecoder.Decode(0)), log_cfg_file);
            LoggerManager.AddToLogger(StringDecoder.Decode(16), new FileInfo(cfgFilePath));
            // The same decoded name is used for the repository registered above and for the logger
            // fetched from it, so the two must stay in step.
            log = LogManager.GetLogger(StringDecoder.Decode(16), StringDecoder.Decode(16));
        }

        /// <summary>
        /// Nothing to release, because every typed method creates and drops its own
        /// LottiNreManager.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Returns whatever the chosen handler returns, or an empty string when the handler throws
        /// or the parsed value matches no case below.
        /// </summary>
        public string FUNC(string name, string param)
        {
            string ret = string.Empty;

            // This parse runs outside the try, so a null name or one that is not an enum member
            // name throws to the caller instead of being logged. The parse is case-sensitive, and
            // a numeric string parses even when it matches no member; such a value falls through
            // the switch and returns an empty string.
            RPC_LottiNreFunction FUNC = (RPC_LottiNreFunction)Enum.Parse(typeof(RPC_LottiNreFunction), name);


            log.Info("[FUNC]" + name);
            
            try
            {
                // Most cases expect a serialized RGRegoleFuncProt in param. InfoErrore instead
                // expects a plain integer string, and DammiLastError ignores param and returns the
                // raw message rather than a serialized object.
                switch (FUNC)
                {
                    case RPC_LottiNreFunction.AggiungiNreToCache:
                        ret = AggiungiNreToCache(param);
                        break;
                    case RPC_LottiNreFunction.AggiungiLotto:
                        ret = AggiungiLotto(param);
                        break;
                    case RPC_LottiNreFunction.AggiungiLottoTrust:
                        ret = AggiungiLottoTrust(param);
                        break;
                    case RPC_LottiNreFunction.DammiLastError:
                        ret = DammiLastError();
                        break;
                    case RPC_LottiNreFunction.DammiNRE:
                        ret = DammiNRE(param);
                        break;
                    case RPC_LottiNreFunction.InfoErrore:
                        // A non-numeric param makes Convert.ToInt32 throw FormatException, which
                        // the catch below logs, leaving ret empty. A null param converts to 0.
                        ret = InfoErrore(Convert.ToInt32(param));
                        break;
                    case RPC_LottiNreFunction.InfoLotto:
                        ret = InfoLotto(param);
                        break;
                    case RPC_LottiNreFunction.PrendiLottoSAC:
                        ret = PrendiLottoSAC(param);
                        break;
                     case RPC_LottiNreFunction.AggiungiNrcToCache:
                        ret = AggiungiNrcToCache(param);
                        break;
                    case RPC_LottiNreFunction.AggiungiLottoC:
                        ret = AggiungiLottoC(param);
                        break;
                    case RPC_LottiNreFunction.AggiungiLottoTrustC:
                        ret = AggiungiLottoTrustC(param);
                        break;
                    case RPC_LottiNreFunction.DammiNRC:
                        ret = DammiNRC(param);
                        break;
                    case RPC_LottiNreFunction.InfoLottoC:
                        ret = InfoLottoC(param);
                        break;
                    case RPC_LottiNreFunction.PrendiLottoC:
                        ret = PrendiLottoC(param);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The string overloads catch their own exceptions, so this mainly sees the
                // InfoErrore conversion; the caller gets an empty string and no error code.
                log.Error(ex);
            }

            // Only the reply length is logged at Info level, not the serialized payload.
            log.Info("[FUNC]" + name + "=>" + (ret ?? "").Length + StringDecoder.Decode(128));

            return ret;
        }

        /// <summary>
        /// Read only by the typed PrendiLottoSAC; when false, ProxyServer, ProxyUser and ProxyPwd
        /// are ignored.
        /// </summary>
        public bool UsaProxy { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPwd { get; set; }
        public string ProxyServer { get; set; }
        /// <summary>
        /// Path and Name are passed to every LottiNreManager constructor in this class; changing
        /// them affects the next call, not one already running.
        /// </summary>
        public string Path { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Reports through nErrore: 0 on success, the manager's ErrorCode on LottiNreException,
        /// -1000 on anything else. In the -1000 case LastErrorXC keeps whatever message it held
        /// before.
        /// </summary>
        public void AggiungiNreToCache(string CFMedico, DateTime Data, string nre, out int nErrore)
        {
            try
            {
                LottiNreManager LMan = new LottiNreManager(Name, Path, true);
                LMan.AggiungiNreToCache(CFMedico, Data, nre);
                nErrore = 0;
                LastErrorXC = "";
            }
            catch (LottiNreException ex)
            {
                log.Error(ex);
                nErrore = ex.ErrorCode;
                LastErrorXC = ex.Message;
            }
            catch (Exception ex)
            {
                nErrore = -1000;
                log.Error(ex);
            }
        }

        /// <summary>
        /// Same error contract as AggiungiNreToCache: 0, the manager's ErrorCode or -1000. The
        /// eight lot values go to the manager unchanged, with no range check here on MinProtocollo
        /// against MaxProtocollo.
        /// </summary>
        public void AggiungiLotto(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, out int nErrore)
        {
            try
            {
                LottiNreManager LMan = new LottiNreManager(Name, Path, true);
                LMan.AggiungiLotto(CFMedico, Data, CodRegione, CodRagLotto, IdentificativoLotto, CodLotto, MinProtocollo, MaxProtocollo);
                nErrore = 0;
                LastErrorXC = "";
            }
            catch (LottiNreException ex)
            {
                log.Error(ex);
                nErrore = ex.ErrorCode;
                LastErrorXC = ex.Message;
            }
            catch (Exception ex)
            {
                nErrore = -1000;
                log.Error(ex);
            }
        }

        /// <summary>
        /// Same error contract as AggiungiLotto, with TotNRE, N, Protocollo and NRE passed through
        /// unchanged after the eight lot values.
        /// </summary>
        public void AggiungiLottoTrust(string CFMedico, DateTime Data, string CodRegione, string CodRagLotto, string IdentificativoLotto, string CodLotto, int MinProtocollo, int MaxProtocollo, int TotNRE, int N, int Protocollo, string NRE, out int nErrore)
        {
            try
            {
                LottiNreManager LMan = new LottiNreManager(Name, Path, true);
                LMan.AggiungiLottoTrust(CFMedico, Data, CodRegione, CodRagLotto, IdentificativoLotto, CodLotto, MinProtocollo, MaxProtocollo, TotNRE, N, Protocollo, NRE);
                nErrore = 0;
                LastErrorXC = "";
            }
            catch (LottiNreException ex)
            {
                log.Error(ex);
                nErrore = ex.ErrorCode;
                LastErrorXC = ex.Message;
            }
            catch (Exception ex)
            {
                nErrore = -1000;
                log.Error(ex);
            }
        }

        /// <summary>
        /// Expects ParametersByRef as [0] CFMedico, [1] Data, [2] nre, [3] nErrore. If fewer slots
        /// are present, indexing throws, the catch logs it and an empty string is returned instead
        /// of a serialized reply.
        /// </summary>
        public string AggiungiNreToCache(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                // i advances once per read, so the order of these statements is the payload
                // layout; moving a line shifts every later slot.
                int i = 0; 

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                // Convert.ToDateTime parses a string slot with the current culture, so the
                // sender's date format must match this process's culture.
                DateTime Data = Convert.ToDateTime(requestFP.ParametersByRef[i++]);
                string nre = Convert.ToString(requestFP.ParametersByRef[i++]);

                // The incoming value only has to exist and convert; the out argument below
                // overwrites it before it is used.
                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                AggiungiNreToCache( CFMedico,  Data,  nre,  out nErrore);

                // Only RetValue carries the error code back; ParametersByRef is serialized
                // unchanged, so slot [3] still holds the caller's value.
                requestFP.RetValue = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Uses the same four-slot layout as AggiungiNreToCache(string) and calls the same typed
        /// AggiungiNreToCache, so both names yield the same reply for the same payload.
        /// </summary>
        public string AggiungiNrcToCache(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0;

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                DateTime Data = Convert.ToDateTime(requestFP.ParametersByRef[i++]);
                string nre = Convert.ToString(requestFP.ParametersByRef[i++]);

                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                AggiungiNreToCache(CFMedico, Data, nre, out nErrore);

                requestFP.RetValue = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Expects nine slots: [0] CFMedico, [1] Data, [2] CodRegione, [3] CodRagLotto, [4]
        /// IdentificativoLotto, [5] CodLotto, [6] MinProtocollo, [7] MaxProtocollo, [8] nErrore.
        /// The reply carries the error code in RetValue only.
        /// </summary>
        public string AggiungiLotto(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0; 
                
                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                DateTime Data = Convert.ToDateTime(requestFP.ParametersByRef[i++]);
                string CodRegione = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodRagLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string IdentificativoLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                int MinProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int MaxProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                AggiungiLotto(CFMedico,  Data, CodRegione, CodRagLotto, IdentificativoLotto, CodLotto, MinProtocollo, MaxProtocollo, out nErrore);

                requestFP.RetValue = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
       /// <summary>
       /// Same nine-slot layout and same typed AggiungiLotto call as AggiungiLotto(string).
       /// </summary>
       public string AggiungiLottoC(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0;

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                DateTime Data = Convert.ToDateTime(requestFP.ParametersByRef[i++]);
                string CodRegione = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodRagLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string IdentificativoLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                int MinProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int MaxProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                AggiungiLotto(CFMedico, Data, CodRegione, CodRagLotto, IdentificativoLotto, CodLotto, MinProtocollo, MaxProtocollo, out nErrore);

                requestFP.RetValue = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Expects thirteen slots: the nine of AggiungiLotto(string) with nErrore moved to [12],
        /// after [8] TotNRE, [9] N, [10] Protocollo and [11] NRE. For example, a payload with only
        /// twelve slots fails at the nErrore read and returns an empty string.
        /// </summary>
        public string AggiungiLottoTrust(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0; 

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                DateTime Data = Convert.ToDateTime(requestFP.ParametersByRef[i++]);
                string CodRegione = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodRagLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string IdentificativoLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                int MinProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int MaxProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int TotNRE = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int N = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int Protocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                string NRE = Convert.ToString(requestFP.ParametersByRef[i++]);

                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                AggiungiLottoTrust(CFMedico,  Data, CodRegione, CodRagLotto, IdentificativoLotto, CodLotto, MinProtocollo, MaxProtocollo, TotNRE, N, Protocollo, NRE, out nErrore);

                requestFP.RetValue = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Same thirteen-slot layout and same typed AggiungiLottoTrust call as
        /// AggiungiLottoTrust(string).
        /// </summary>
        public string AggiungiLottoTrustC(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0;

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                DateTime Data = Convert.ToDateTime(requestFP.ParametersByRef[i++]);
                string CodRegione = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodRagLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string IdentificativoLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                int MinProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int MaxProtocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int TotNRE = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int N = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int Protocollo = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                string NRE = Convert.ToString(requestFP.ParametersByRef[i++]);

                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                AggiungiLottoTrust(CFMedico, Data, CodRegione, CodRagLotto, IdentificativoLotto, CodLotto, MinProtocollo, MaxProtocollo, TotNRE, N, Protocollo, NRE, out nErrore);

                requestFP.RetValue = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Returns the NRE from DammiNre, or an empty string on any failure. nRimaste comes from
        /// GetInfoLotto, read after DammiNre returns, and nTotali is set to 0 on every path. If
        /// either manager call throws, the error code goes to nErrore.
        /// </summary>
        public string DammiNRE(string CFMedico, out int nRimaste, out int nTotali, out int nErrore)
        {
            try
            {
                LottiNreManager LMan = new LottiNreManager(Name, Path, true);
                string nre = LMan.DammiNre(CFMedico);
                InfoLotto infoLotto = LMan.GetInfoLotto(CFMedico);
                nErrore = 0;
                nRimaste = infoLotto.Rimaste;
                nTotali = 0;
                
                return nre;
            }
            catch (LottiNreException ex)
            {
                // Logged as a warning, not an error, with the fiscal code and the full exception
                // text.
                log.Warn("ERRORE: CFMedico=" + CFMedico + ", lastNativeError=" + (ex == null? null : ex.ToString()));
                nErrore = ex.ErrorCode;
                nRimaste = 0;
                nTotali = 0;
                LastErrorXC = ex.Message;
                return "";
            }
            catch (Exception ex)
            {
                nErrore = -1000;
                nRimaste = 0;
                nTotali = 0;
                // Unlike the Aggiungi overloads, a non-manager failure here also replaces
                // LastErrorXC.
                LastErrorXC = "Errore interno";
                log.Error(ex);
                return "";
            }
        }
        /// <summary>
        /// Expects [0] CFMedico, [1] nRimaste, [2] nTotali, [3] nErrore; slots 1 to 3 are only
        /// placeholders. The NRE string goes into RetValue and all four slots are rewritten, so the
        /// caller reads the out values from the same positions. For example, a success with 5
        /// remaining gives slots [CF, 5, 0, 0].
        /// </summary>
        public string DammiNRE(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0; 

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                int nRimaste = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int nTotali = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                ret = DammiNRE( CFMedico, out nRimaste, out nTotali, out nErrore);

                // RetValue takes the NRE before ret is reused for the serialized reply below.
                requestFP.RetValue = ret;

                // Resetting i makes the write-back reuse the read layout, so a change to one order
                // must be made to both.
                i = 0;
                requestFP.ParametersByRef[i++] = CFMedico;
                requestFP.ParametersByRef[i++] = nRimaste;
                requestFP.ParametersByRef[i++] = nTotali;
                requestFP.ParametersByRef[i++] = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Same layout, write-back and typed DammiNRE call as DammiNRE(string), so both names give
        /// the same reply for the same payload.
        /// </summary>
        public string DammiNRC(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0;

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                int nRimaste = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int nTotali = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                ret = DammiNRE(CFMedico, out nRimaste, out nTotali, out nErrore);

                requestFP.RetValue = ret;

                i = 0;
                requestFP.ParametersByRef[i++] = CFMedico;
                requestFP.ParametersByRef[i++] = nRimaste;
                requestFP.ParametersByRef[i++] = nTotali;
                requestFP.ParametersByRef[i++] = nErrore;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Read-and-clear: a second call returns an empty string until some later failure sets a
        /// new message.
        /// </summary>
        public string DammiLastError()
        {
            string LastError = LastErrorXC;

            LastErrorXC = "";

            return LastError;
        }
        /// <summary>
        /// Static lookup on LottiNreManager, so it needs neither Name nor Path and creates no
        /// manager.
        /// </summary>
        public string InfoErrore(int nErrore)
        {
            return LottiNreManager.GetInfoErrore(nErrore);
        }
        /// <summary>
        /// Returns infoLotto.Xml, or an empty string on failure. The out order here is nErrore then
        /// nRimaste, the reverse of DammiNRE. A non-manager failure gives -1000 and leaves
        /// LastErrorXC untouched.
        /// </summary>
        public string InfoLotto(string CFMedico, out int nErrore, out int nRimaste)
        {
            try
            {
                LottiNreManager LMan = new LottiNreManager(Name, Path, true);
                InfoLotto infoLotto = LMan.GetInfoLotto(CFMedico);
                nErrore = 0;
                nRimaste = infoLotto.Rimaste;
                
                return infoLotto.Xml;
            }
            catch (LottiNreException ex)
            {
                log.Error(ex);
                nErrore = ex.ErrorCode;
                nRimaste = 0;
                LastErrorXC = ex.Message;
                return "";
            }
            catch (Exception ex)
            {
                nErrore = -1000;
                nRimaste = 0;
                log.Error(ex);
                return "";
            }
        }
        /// <summary>
        /// Expects [0] CFMedico, [1] nErrore, [2] nRimaste; this order differs from the DammiNRE
        /// payload. The XML goes into RetValue, and the three slots are rewritten in the same
        /// order.
        /// </summary>
        public string InfoLotto(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0; 

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int nRimaste = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                ret = InfoLotto( CFMedico, out nErrore, out nRimaste);

                requestFP.RetValue = ret;

                i = 0;
                requestFP.ParametersByRef[i++] = CFMedico;
                requestFP.ParametersByRef[i++] = nErrore;
                requestFP.ParametersByRef[i++] = nRimaste;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Same three-slot layout, write-back and typed InfoLotto call as InfoLotto(string).
        /// </summary>
        public string InfoLottoC(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0;

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                int nErrore = Convert.ToInt32(requestFP.ParametersByRef[i++]);
                int nRimaste = Convert.ToInt32(requestFP.ParametersByRef[i++]);

                ret = InfoLotto(CFMedico, out nErrore, out nRimaste);

                requestFP.RetValue = ret;

                i = 0;
                requestFP.ParametersByRef[i++] = CFMedico;
                requestFP.ParametersByRef[i++] = nErrore;
                requestFP.ParametersByRef[i++] = nRimaste;

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Expects six slots: [0] CFMedico, [1] CodRegione, [2] IdentificativoLotto, [3] URL, [4]
        /// User, [5] pwd. It calls the typed overload with no client certificate and isNRC false.
        /// RetValue gets the code as a string, for example "0" on success or "-1000"; the slots are
        /// not rewritten.
        /// </summary>
        public string PrendiLottoSAC(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0; 

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodRegione = Convert.ToString(requestFP.ParametersByRef[i++]);
                string IdentificativoLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string URL = Convert.ToString(requestFP.ParametersByRef[i++]);
                string User = Convert.ToString(requestFP.ParametersByRef[i++]);
                string pwd = Convert.ToString(requestFP.ParametersByRef[i++]);

                int ret_code = PrendiLottoSAC(CFMedico, CodRegione, IdentificativoLotto, URL, User, pwd, null, false);

                requestFP.RetValue = Convert.ToString(ret_code);

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }
        /// <summary>
        /// Same first six slots as PrendiLottoSAC(string) plus [6], a JSON string that Json.NET
        /// deserializes into an X509Certificate2; the call is then made with isNRC true. If that
        /// slot is missing or fails to deserialize, the catch logs it and an empty string is
        /// returned.
        /// </summary>
        public string PrendiLottoC(string param)
        {
            string ret = string.Empty;

            try
            {
                RGRegoleFuncProtSerializer serializer = new RGRegoleFuncProtSerializer();
                RGRegoleFuncProt requestFP = serializer.Deserialize(param);

                int i = 0;

                string CFMedico = Convert.ToString(requestFP.ParametersByRef[i++]);
                string CodRegione = Convert.ToString(requestFP.ParametersByRef[i++]);
                string IdentificativoLotto = Convert.ToString(requestFP.ParametersByRef[i++]);
                string URL = Convert.ToString(requestFP.ParametersByRef[i++]);
                string User = Convert.ToString(requestFP.ParametersByRef[i++]);
                string pwd = Convert.ToString(requestFP.ParametersByRef[i++]);
                X509Certificate2 SSLClientCertificate = JsonConvert.DeserializeObject<X509Certificate2>(Convert.ToString(requestFP.ParametersByRef[i++]));


                int ret_code = PrendiLottoSAC(CFMedico, CodRegione, IdentificativoLotto, URL, User, pwd, SSLClientCertificate, true);

                requestFP.RetValue = Convert.ToString(ret_code);

                ret = serializer.Serialize(requestFP);
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return ret;
        }

        [Obsolete("Usare PrendiLottoSAC con parametro aggiuntivo bool isNRC")]  // per mantenere retrocompatibilità
        public int PrendiLottoSAC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd)
        {
            // Forwards with no certificate and isNRC false, the same arguments
            // PrendiLottoSAC(string) uses.
            return PrendiLottoSAC(CFMedico,  CodRegione,  IdentificativoLotto,  URL, User, pwd,null, false);
        }
        /// <summary>
        /// Returns 0 on success, the manager's ErrorCode on LottiNreException, or -1000 on any
        /// other exception; both failure paths also set LastErrorXC.
        /// </summary>
        public int PrendiLottoSAC(string CFMedico, string CodRegione, string IdentificativoLotto, string URL, string User, string pwd, X509Certificate2 SSLClientCertificate, bool isNRC)
        {
            try
            {

                LottiNreManager LMan = new LottiNreManager(Name, Path, true);

                // Proxy values are copied only when UsaProxy is true; otherwise the manager keeps
                // its own proxy settings.
                if (UsaProxy)
                {
                    LMan.ProxyServer = ProxyServer;
                    LMan.ProxyUser = ProxyUser;
                    LMan.ProxyPassword = ProxyPwd;
                }

                LMan.PrendiLottoSAC(CFMedico, CodRegione, IdentificativoLotto, URL, User, pwd, SSLClientCertificate, isNRC);

                return 0;
            }
            catch (LottiNreException ex)
            {
                log.Error(ex);
                LastErrorXC = ex.Message;
                return ex.ErrorCode;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // This text is what DammiLastError returns after such a failure: the prefix, the
                // exception message and a decoded suffix.
                LastErrorXC = "Internal Error : " + ex.Message + StringDecoder.Decode(264);
                return -1000;
            }
        }
    }
}
