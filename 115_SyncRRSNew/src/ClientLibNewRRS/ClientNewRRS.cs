/*
 * Implements the RRS operations as calls to a remote gRPC service. Every override hands its own
 * method name and a Box to send_command. send_command wraps them in a Message with the current
 * user id, attaches a freshly renewed Bearer JWT, and returns the server's Box, turning error
 * replies into exceptions. JWTs are kept in a static dictionary keyed by user id, which all
 * instances share. A client is built either from a codice fiscale plus JWT, or from
 * registry-driven SSO or username/password credentials; the second path also checks the server
 * version and copies server settings into NewRRS.Settings.global. The static helpers open a client
 * from a JWT, send one command and always close the channel in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;



using Google.Protobuf;
using Grpc.Core;
using Grpc.Net.Client;
using static RemoteClientNewRRS.ServiceRRS;
using NewRRS;

using Microsoft.Extensions.Logging;

namespace ClientLibNewRRS
{
    /// <summary>
    /// Remote RRS implementation: each override becomes one make_job_protobuf call carrying the
    /// method name, so all server operations share a single gRPC method.
    /// </summary>
    public class ClientNewRRS : RRS
    {  
        /// <summary>
        /// Static, so the local IP list is gathered once per process by the first Initialize that
        /// needs it and reused by later instances.
        /// </summary>
        private static List<string> _localIP = null;
        /// <summary>
        /// Static and shared by every instance. A user id may map to only one token, so a later
        /// login for the same id replaces the earlier one. Keys can change during Initialize when
        /// the server's userid replaces the codice fiscale.
        /// </summary>
        private static Dictionary<string, string> sToken = new Dictionary<string, string>();//JWT token for each user_id
        /// <summary>
        /// Close disposes the channel and sets this field to null, which makes a second Close a
        /// no-op; _client is not cleared and still points at the disposed channel.
        /// </summary>
        GrpcChannel _channel;
        RemoteClientNewRRS.ServiceRRS.ServiceRRSClient _client;
        /// <summary>
        /// Stored from the constructor, but every channel built below uses a gRPC-Web handler
        /// whatever its value.
        /// </summary>
        bool useGRPC_Web;

        private ILogger? _logger = null;

        /// <summary>
        /// The codice fiscale is read out of the token itself. A null url falls through to the
        /// constructor's default endpoint rather than passing null.
        /// </summary>
        public static ClientNewRRS CreateClientNewRRSFromJWT(string jwtToken, ILogger? logger, string? url = null)
            {
            string cf = SyncRRS_New.SyncMLUtility.getUt_CFFromToken(jwtToken);
            return url == null ? new ClientNewRRS(cf, jwtToken, logger) : new ClientNewRRS(cf, jwtToken, logger, url);

            }

        /// <summary>
        /// Returns the patient list as JSON, or an empty string when the reply has no list_patients
        /// entry or its bytes are empty. A failure is logged and rethrown, and the channel is
        /// closed in every case.
        /// </summary>
        public static async Task<string> DownloadPatientsListForZalveLia(string jwtToken, string cognomeFilter, string nomeFilter, ILogger? logger = null, string? url = null)
        {
            ClientNewRRS? remote = null;
            string result = String.Empty;

            try
            {
                remote = ClientNewRRS.CreateClientNewRRSFromJWT(jwtToken, logger, url);
                NewRRS.Box b = new NewRRS.Box();
                // A null filter becomes an empty string before trimming, so " abc " is sent as
                // "abc" and null as "".
                b.Parameters["cognome"] = (cognomeFilter ?? string.Empty).Trim();
                b.Parameters["nome"] = (nomeFilter ?? string.Empty).Trim();
                // The doctor's codice fiscale comes from the token, while the codice_fiscale
                // filter is sent empty.
                b.Parameters["CodiceFiscale"] = SyncRRS_New.SyncMLUtility.getUt_CFFromToken(jwtToken);
                b.Parameters["codice_fiscale"] = "";
                b.Parameters["LP"] = "NO";
                b.Parameters["H12"] = "YES";
                var queryResult = await remote.get_download_patients_list(b);
                // TryGetValue alone would still accept a null ByteString, so null is checked as
                // well before the bytes are read.
                if (queryResult.Data.TryGetValue("list_patients", out ByteString value) &&
                value != null)
                {
                    var buffer = value?.ToByteArray();
                    if (buffer != null && buffer.Length > 0)
                    {
                        // --- definizione olistica colonne/tipi ---
                        var cols = new List<string>
                        {
                            "privacy","nominativo","nascita","codice_fiscale",
                            "titolare","codice","userid","revoca"
                        };
                        // The cols list gives the column order and this map gives each column's
                        // type; both go to UnpackCopyToJson, which turns the binary buffer into
                        // JSON text. All eight columns are declared TEXT.
                        var types = new Dictionary<string, string>
                        {
                            {"privacy","TEXT"},
                            {"nominativo","TEXT"},
                            {"nascita","TEXT"},
                            {"codice_fiscale","TEXT"},
                            {"titolare","TEXT"},
                            {"codice","TEXT"},
                            {"userid","TEXT"},
                            {"revoca","TEXT"}
                        };

                        result = NewRRS.PostgresTools.UnpackCopyToJson(buffer, cols, types);
                    }
                }
            }
            catch (Exception ex)
            {
                // Plain throw keeps the original stack trace; the finally block still runs and
                // closes the client.
                logger?.LogError(ex, "DownloadPatientsListForZalveLia failed: " + ex.Message);
                throw;
            }
            finally
            {
                // Errors from Close are logged and swallowed so they cannot replace the exception
                // being rethrown or the result being returned. The inner try also keeps a failing
                // logger from escaping.
                try { remote?.Close(); }
                catch (Exception ex)
                {
                    try { logger?.LogError(ex, "Error closing remote client"); } catch { }
                }
            }
            return result;
        }

        /// <summary>
        /// Sends the codice fiscale from the token and the patient code; the server's reply is
        /// received but not used by this method.
        /// </summary>
        public static async Task DownloadUserDataAndPatients(string jwtToken, string patientCode, ILogger? logger, string? url = null)
        {
            ClientNewRRS? remote = null;
            IMVC_Doctor.IView_Doctor view_doctor = new IMVC_Doctor.NullViewDoctor();
            try
            {
                remote = ClientNewRRS.CreateClientNewRRSFromJWT(jwtToken, logger, url);
                NewRRS.Box b = new NewRRS.Box();
                b.Parameters["ut_cf"] = SyncRRS_New.SyncMLUtility.getUt_CFFromToken(jwtToken);
                b.Parameters["Codice"] = patientCode;
                var queryresult = await remote.DownloadUserDataAndPatientsForZalveLia(b);
                // Close runs here on success and again in finally; the second call does nothing
                // because Close left _channel null.
                remote.Close();
            }
            catch (Exception ex)
            {
                logger?.LogError(ex, "An error occurred during user data and patient downloading.");
                throw ex; // Rilancia l'eccezione dopo la registrazione del log
            }
            finally
            {
                try { remote?.Close(); }
                catch (Exception ex)
                {
                    try { logger?.LogError(ex, "Error closing remote client"); } catch { }
                }
            }
        }
        /// <summary>
        /// Same shape as DownloadUserDataAndPatients but calls UploadPatientsForZalveLia, and
        /// closes only in finally.
        /// </summary>
        public static async Task UploadPatients(string jwtToken, string patientCode, ILogger? logger, string? url = null)
        {
            ClientNewRRS? remote = null;
            IMVC_Doctor.IView_Doctor view_doctor = new IMVC_Doctor.NullViewDoctor();
            try
            {
                remote = ClientNewRRS.CreateClientNewRRSFromJWT(jwtToken, logger, url);
                NewRRS.Box b = new NewRRS.Box();
                b.Parameters["ut_cf"] = SyncRRS_New.SyncMLUtility.getUt_CFFromToken(jwtToken);
                b.Parameters["Codice"] = patientCode;
                var queryresult = await remote.UploadPatientsForZalveLia(b);
            }
            catch (Exception ex)
            {
                logger?.LogError(ex, "An error occurred during user data and patient downloading.");
                throw ex; // Rilancia l'eccezione dopo la registrazione del log
            }
            finally
            {
                try {remote?.Close(); }
                catch (Exception ex)
                {
                    try { logger?.LogError(ex, "Error closing remote client"); } catch { } ;
                }
            }
        }
        // SYNCRRS CONSTRUCTOR
        string _Userid = string.Empty;
        /// <summary>
        /// Set to the credential on the SSO path and to the codice fiscale in the JWT Initialize;
        /// VerifyAndRenewToken receives it on every send_command.
        /// </summary>
        string _ut_cf = string.Empty;//codice fiscale medico codificato
        /// <summary>
        /// Filled only on the non-SSO path from the first part of the credential; send_command
        /// passes it and the password to VerifyAndRenewToken.
        /// </summary>
        string sync_user_name = "";
        string sync_user_password = "";
        /// <summary>
        /// Defaults to the sync user name, and is replaced by the constructor argument when one is
        /// given.
        /// </summary>
        string usernameMMG_BackendOwner = "";
        /// <summary>
        /// Selects the protocol from the SSO_attiva registry value. With "yes", syncMLCredential is
        /// taken as the codice fiscale. Otherwise it must be "user|encryptedPassword" (the
        /// registry is read on every OS, as SyncMLUtility does).
        /// </summary>
        public ClientNewRRS(ref string Userid,
                            string syncMLCredential,
                            bool enableGRPC_Web = false,
                            ILogger? logger = null,
                            string? usernameMMG_BackendOwner = null,
                            bool checkSynchroTimeCloud = false,
							string MilleDSN = "",
							string logged_pa_medi = ""
            )
        {
            // The registry switch decides how the credential is read, and both branches end in the
            // private Initialize, which fetches the token and contacts the server.
            try
            {
                this._logger = logger;
                _logger?.LogInformation($"enableGRPC_Web:{enableGRPC_Web}");
                useGRPC_Web = enableGRPC_Web;

                // On the SSO path the whole credential string is taken as the codice fiscale, with
                // no split.
                if ("yes".Equals(Tools.getValueFromReg(String.Empty, "SSO_attiva", "no")))//NewRRS protocol
                {
                    _ut_cf = syncMLCredential;
                    Initialize(ref Userid, checkSynchroTimeCloud, MilleDSN, logged_pa_medi);
                }
                else//SyncML
                {
                    // Empty pieces are dropped, so "u|p" gives two parts, while "u|" or "u" gives
                    // one and goes to the else branch.
                    string[] syncml_values = syncMLCredential.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    if (syncml_values.Length >= 2)
                    {
                        // The parameter has the same name as the field, so this. is needed; the
                        // field first gets the user name and is overridden just below only when
                        // the caller passed a value.
                        this.usernameMMG_BackendOwner = sync_user_name = syncml_values[0];
                        // The second part is stored encrypted and decrypted here; the plain
                        // password stays in memory for token renewal.
                        sync_user_password = Utility.Deda32W0.rrs_pwd_decrypt(syncml_values[1]);
                        if (usernameMMG_BackendOwner != null)
                            this.usernameMMG_BackendOwner = usernameMMG_BackendOwner;
                    }
                    else
                    {
                        _logger?.LogError("db local Incomplet credential.");
                        // The constructor returns without Initialize, so this instance has no
                        // channel or client and its remote calls cannot work.
                        return;
                    }
                    Initialize(ref Userid, checkSynchroTimeCloud, MilleDSN, logged_pa_medi);
                }
            }
			catch (Exception ex)
            {
                // Without a logger the message goes to the console so the failure is still visible
                // before rethrowing.
                if (_logger == null)
                    System.Console.WriteLine(ex.Message);
                _logger?.LogError("ClientNewRRS: " + ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Builds a client directly from an existing JWT, skipping registry lookups, version checks
        /// and settings download.
        /// </summary>
        public ClientNewRRS(string codiceFiscale, string jwtToken, ILogger? logger = null, string? url = "https://newrrs.example/")
        {
            try
            {
                _logger = logger;
                Initialize(codiceFiscale, jwtToken, url);
            }
            catch (Exception ex)
            {
                _logger?.LogError("ClientNewRRS Error: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Returns null instead of building a client when SSO is off and the credential has no
        /// password part, e.g. "user" or "user|". Otherwise it returns the constructor's result,
        /// which can still be a client without a channel.
        /// </summary>
        public static ClientNewRRS? CreateInstance(ref string Userid,
                                                   string syncMLCredential,
                                                   bool enableGRPC_Web = false,
                                                   ILogger? logger = null,
                                                   string? usernameMMG_BackendOwner = null,
                                                   bool checkSynchroTimeCloud = false,
                                                   string MilleDSN = "",
                                                   string logged_pa_medi = ""
                                            )
        {
            try
            {
                // Read here only to choose between null and an instance; the constructor reads the
                // same registry value again.
                bool enableSSO = "yes".Equals(Tools.getValueFromReg(String.Empty, "SSO_attiva", "no"));


                string[] parts = syncMLCredential.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                if (enableSSO || (parts.Length >= 2 && !string.IsNullOrEmpty(parts[1])))
                    return new ClientNewRRS(ref Userid, syncMLCredential, enableGRPC_Web, logger, usernameMMG_BackendOwner, checkSynchroTimeCloud, MilleDSN, logged_pa_medi);
                else
                    return null;
            }
            catch (Exception ex)
            {
                if (logger != null) logger.LogError("CreateInstance: " + ex.Message);
                throw ex;
            }
        }

        // SYNCRRS
        public void Initialize(string codiceFiscale, string jwtToken, string url = "https://newrrs.example/")
        {
            // Public setup for the JWT path: stores the token, then builds the channel and client
            // for url. No call is made to the server here.
            try
            {
                _ut_cf = codiceFiscale;
                // send_command looks tokens up by _Userid, so using the codice fiscale as the id
                // makes the token stored just below the one it finds.
                _Userid = codiceFiscale; // Adopt codiceFiscale as user id

                // Store the valid JWT token
                lock (sToken) sToken[_Userid] = jwtToken;

                // Create a gRPC channel
                var handler = new Grpc.Net.Client.Web.GrpcWebHandler(Grpc.Net.Client.Web.GrpcWebMode.GrpcWeb, new System.Net.Http.HttpClientHandler()); // .NET Framework has no SocketsHttpHandler (HTTP/2): gRPC-Web over HTTP/1.1
                // Up to 3 retries; cancellation surfaces as OperationCanceledException. The
                // message size limits are read from the global settings now and stay fixed for
                // this channel.
                _channel = GrpcChannel.ForAddress(url, new GrpcChannelOptions
                {
                    HttpHandler = handler,
                    MaxRetryAttempts = 3,
                    ThrowOperationCanceledOnCancellation = true,
                    MaxReceiveMessageSize = NewRRS.Settings.global.MAXMESSAGESIZERGRPC,
                    MaxSendMessageSize = NewRRS.Settings.global.MAXMESSAGESIZERGRPC
                });
                _client = new RemoteClientNewRRS.ServiceRRS.ServiceRRSClient(_channel);
            }
            catch (Exception ex)
            {
                _logger?.LogError("Initialize(codiceFiscale, jwtToken): " + ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Full setup for the registry-driven constructor: obtain and cache a token if none is
        /// cached for Userid, build the channel, optionally swap the codice fiscale for the
        /// server's userid, then call get_synchro_settings to check versions and apply server
        /// settings. Blocking .Result calls make this synchronous. Userid is ref so the caller
        /// learns the resolved id.
        /// </summary>
        private void Initialize(
                                ref string Userid,
                                bool checkSynchroTimeCloud = false,
                                string MilleDSN = "",
			                    string logged_pa_medi = ""
        )
        {
            // Set only when Userid arrived null and was filled with a codice fiscale; it later
            // triggers the get_user_data lookup.
            bool recoverUserid = false;
            try
            {
                // Recupera l'URL dal registro
                string newRRSEndpoint = SyncRRS_New.SyncMLUtility.getValueFromReg(String.Empty, "NewRRS_Endpoint") ?? "https://newrrs-develop.example/";
                _logger?.LogDebug("Service NewRRS selected: "+newRRSEndpoint+" MilleDSN: "+MilleDSN);
                //userid not set
                if (Userid == null || !sToken.ContainsKey(Userid))
                {
                    // Reached only when Userid is null or has no cached token; a cached token
                    // skips all of this and is reused as is.
                    string token = string.Empty;

                    //get Token of user_name
                    if ("yes".Equals(Tools.getValueFromReg(String.Empty, "SSO_attiva", "no")))
                    {
                        if (String.IsNullOrEmpty(_ut_cf))
                            throw new Exception("Codice Fiscale not set.");
                        // Retries for up to 20 seconds. A connect failure waits 2 s before the
                        // next try, so about ten attempts. An empty token with no exception
                        // retries at once. A timeout, any other web error or any other exception
                        // stops the loop with the token possibly still empty.
                        var sw = Stopwatch.StartNew();
                        while (sw.Elapsed.TotalSeconds < 20)
                        {
                            try
                            {
                                // A COM object found by ProgID encrypts the codice fiscale, and
                                // the encrypted value is what the SSO token request receives.
                                dynamic currentSesh = Activator.CreateInstance(Type.GetTypeFromProgID("MwNORVATECCom"));
                                string codfis = currentSesh.Encrypt(_ut_cf, "ENCRYPTION_KEY_PLACEHOLDER");
                                token = SyncRRS_New.SyncMLUtility.GetSyncMLTokenSSO(false, codfis);
                                if (!String.IsNullOrEmpty(token))
                                {
                                    _logger?.LogDebug("SSO Enabled and token successfully retrieved");
                                    break;
                                }
                            }
                            catch (TimeoutException)
                            {
                                _logger?.LogError("ERROR: Timeout GetSyncMLTokenSSO");
                                break;
                            }
                            catch (System.Net.WebException wex) when (wex.Status == System.Net.WebExceptionStatus.ConnectFailure)
                            {
                                Thread.Sleep(2000);
                            }
                            catch (System.Net.WebException wex)
                            {
                                _logger?.LogError("Server Error: " + wex.Message);
                                break;
                            }
                            catch (Exception ex)
                            {
                                _logger?.LogError("Error ClientNewRRS.Initialize: " + ex.Message);
                                break;
                            }
                        }
                        // A null Userid falls back to the codice fiscale and is marked for
                        // replacement by the server's userid later.
                        if (Userid == null)
                        {
                            Userid = _ut_cf;
                            recoverUserid = true;
                        }
                    }
                    else//no SSO
                    {
                        // Without SSO the token comes from the decrypted user name and password
                        // plus the backend owner name.
                        token = SyncRRS_New.SyncMLUtility.GetTokenJWT(sync_user_name, sync_user_password, usernameMMG_BackendOwner);
                        if (Userid == null)//leggo il codice fiscale dal token
                        {
                            // With no Userid given, the codice fiscale is read from the token just
                            // obtained.
                            Userid = SyncRRS_New.SyncMLUtility.getUt_CFFromToken(token);
                            recoverUserid = true;
                        }        
                    }
                    // Both branches can end with no token, e.g. when the SSO loop times out, so
                    // this is where an empty token turns into a failure.
                    if (String.IsNullOrEmpty(token))
                    {
                        throw new Exception($"Token di autenticazione del medico {Userid} non valido");
                    }
                    // Written without the lock that send_command and the JWT Initialize use.
                    sToken[Userid] = token;
                }               
                // Both settings build the channel here: gRPC-Web is the only transport .NET
                // Framework has (useGRPC_Web chose it where HTTP/2 existed).
                {
                    var handler = new Grpc.Net.Client.Web.GrpcWebHandler(Grpc.Net.Client.Web.GrpcWebMode.GrpcWeb, new System.Net.Http.HttpClientHandler()); // .NET Framework has no SocketsHttpHandler (HTTP/2): gRPC-Web over HTTP/1.1

                    _channel = GrpcChannel.ForAddress(newRRSEndpoint, new GrpcChannelOptions
                    {
                        HttpHandler = handler,
                        MaxRetryAttempts = 3,
                        ThrowOperationCanceledOnCancellation = true,//as simply as true means Reaching deadline = Amount of time in wich will be cancelled the operation
                        MaxReceiveMessageSize = NewRRS.Settings.global.MAXMESSAGESIZERGRPC,
                        MaxSendMessageSize = NewRRS.Settings.global.MAXMESSAGESIZERGRPC
                    });
                }

                // _Userid must be set before the first send_command below, because that method
                // reads the token by _Userid.
                _client = new RemoteClientNewRRS.ServiceRRS.ServiceRRSClient(_channel);
                _Userid = Userid;
                NewRRS.Box b = new NewRRS.Box();
                // Only a path that filled a missing Userid with the codice fiscale gets here. The server's
                // "userid" replaces the codice fiscale as the sToken key, and the caller's ref
                // Userid is updated too. _Userid was set just above because send_command looks up
                // the token by _Userid, and get_user_data must go out with the codice fiscale.
                if (recoverUserid)
                {
                    //get user_data and check existing
                    b.Parameters["CodiceFiscale"] = Userid;
                    // Blocking on .Result means a server failure arrives here as an
                    // AggregateException wrapping the send_command exception.
                    b = get_user_data(b).Result;
                    if (b.Parameters.ContainsKey("userid") && b.Parameters["userid"] != null)
                    {
                        // The token moves to the new key, e.g. from the codice fiscale key to the
                        // returned userid key, and the old entry is removed, so the dictionary
                        // keeps one entry for this login.
                        sToken[b.Parameters["userid"]] = sToken[Userid];
                        sToken.Remove(Userid);
                        Userid = _Userid = b.Parameters["userid"];
                    }
                    else
                    {
                        // A reply without a usable userid stops initialization; the cached token
                        // under the codice fiscale is left in the dictionary.
                        throw new Exception(sync_user_name + " not found on Asso DB");
                    }
                }

                string Major, Minor, Revision, Build;
                // The version of this client assembly is sent so the server can compare it with
                // its own.
                Major = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                Minor = Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();
                Build = Assembly.GetExecutingAssembly().GetName().Version.Build.ToString();
                Revision = Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();

                // The Box from get_user_data is reused, and its Parameters are emptied so only the
                // fields below are sent.
                b.Parameters.Clear();
                b.Parameters["Major"] = Major;
                b.Parameters["Minor"] = Minor;
                b.Parameters["Revision"] = Revision;
                b.Parameters["Build"] = Build;
                // Reads the installed component version from the VERSIONI registry key, sending
                // "0" when it is absent.
                b.Parameters["NewRRS"] = Tools.getValueFromReg("\\VERSIONI", "NewRRS_net8","0");
				b.Parameters["MilleDSN"] = MilleDSN;
				b.Parameters["LoggedPaMedi"] = logged_pa_medi;
				if (checkSynchroTimeCloud) b.Parameters["CheckSynchroTimeCloud"] = "True";
                // Fetched only on the first call per process; a null result stays null and is
                // fetched again next time.
                if (_localIP == null) _localIP = Tools.GetAllLocalIpAddresses(_logger);
                if (_localIP != null)
                {
                    b.Parameters["MPA"] = Tools.checkMPA().ToString();
                    b.Parameters["localIP"] = String.Join(",", _localIP.Select(item => "\"" + item + "\""));
                }
                else{
                    b.Parameters["localIP"] = "No IP";
                }
                // The reply replaces b, so everything below reads server-supplied parameters.
                b = get_synchro_settings(b).Result;
                // Only Major and Minor must match: client 3.2 with server 3.5 throws, while
                // differing Revision or Build pass.
                if (Major != b.Parameters["Major"] || Minor != b.Parameters["Minor"])
                {
                    throw new Exception($"Different version NewRRS Client/Server: {Major}.{Minor}  -  {b.Parameters["Major"]}.{b.Parameters["Minor"]}");
                }
                //Deal with MAXMESSAGESIZERGRPC in configuration from cloud
                if(NewRRS.Settings.global.MAXMESSAGESIZERGRPC != int.Parse(b.Parameters["MAXMESSAGESIZERGRPC"])){
                    // int.Parse throws if the server omits this key or sends a non-number. The
                    // channel has to be rebuilt because its size limits were fixed when it was
                    // created.
                    NewRRS.Settings.global.MAXMESSAGESIZERGRPC = int.Parse(b.Parameters["MAXMESSAGESIZERGRPC"]);
                    // Shuts down and disposes the old channel before a new one replaces it.
                    Close();
                    //recreating _channel
                    {
                        var handler = new Grpc.Net.Client.Web.GrpcWebHandler(Grpc.Net.Client.Web.GrpcWebMode.GrpcWeb, new System.Net.Http.HttpClientHandler()); // .NET Framework has no SocketsHttpHandler (HTTP/2): gRPC-Web over HTTP/1.1
                        _channel = GrpcChannel.ForAddress(newRRSEndpoint, new GrpcChannelOptions
                        {
                            HttpHandler = handler,
                            MaxRetryAttempts = 3,
                            ThrowOperationCanceledOnCancellation = true,//as simply as true means Reaching deadline = Amount of time in wich will be cancelled the operation
                            MaxReceiveMessageSize = NewRRS.Settings.global.MAXMESSAGESIZERGRPC,
                            MaxSendMessageSize = NewRRS.Settings.global.MAXMESSAGESIZERGRPC
                        });
                    }
                    // A new client is needed because the old one is bound to the closed channel.
                    _client = new RemoteClientNewRRS.ServiceRRS.ServiceRRSClient(_channel);
                }

                //Check if cloud request to delete existing parameters 
                if (b.Parameters.ContainsKey("ResetLocalNewRRSParameters") && b.Parameters["ResetLocalNewRRSParameters"].ToLower()=="true")
                {
                    // Removing these registry overrides lets the server's values win in the
                    // settings loop below, since that loop prefers registry values.
                    Tools.RemoveValueFromReg("", "NewRRS_Total_Concurrent_Patients_Emit");
                    Tools.RemoveValueFromReg("", "NewRRS_Total_Concurrent_Records_Emit");
                    Tools.RemoveValueFromReg("", "NewRRS_Max_Difference_Timing");
                }

                // Instance fields, public and private, include the compiler-generated backing
                // fields of auto-properties, which are renamed in the loop.
                FieldInfo[] fieldInfos = typeof(NewRRS_Settings).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                Dictionary<string, string> toBeLocalizedOrNot = new Dictionary<string, string>();
                // Maps a setting name to the registry value that may override it; names are
                // upper-cased to match the field names.
                toBeLocalizedOrNot["TOTAL_CONCURRENT_PATIENTS_EMIT"] = "NewRRS_Total_Concurrent_Patients_Emit".ToUpper();
                toBeLocalizedOrNot["TOTAL_CONCURRENT_RECORDS_EMIT"] = "NewRRS_Total_Concurrent_Records_Emit".ToUpper();
                toBeLocalizedOrNot["MAX_DIFFERENCE_TIMING"] = "NewRRS_Max_Difference_Timing".ToUpper();

                foreach (var field in fieldInfos)
                {
                    string fieldName = field.Name;
                    // A backing field is named like "<Foo>k__BackingField": IndexOf returns 4, and
                    // Substring(1, 3) gives "Foo", the property name the server uses.
                    if (fieldName.Contains(">k__BackingField"))
                        fieldName = field.Name.Substring(1, field.Name.IndexOf(">k__BackingField") - 1);

                        // Fields the server did not send keep their current values.
                        if (b.Parameters.ContainsKey(fieldName))
                        {
                        if (toBeLocalizedOrNot.ContainsKey(fieldName))
                        {
                            // A registry value, when present, beats the server value; either way
                            // the text must parse as an int or the whole Initialize fails.
                            int value = (int.Parse(Tools.getValueFromReg("", toBeLocalizedOrNot[fieldName], null) ?? b.Parameters[fieldName]));
                            field.SetValue(NewRRS.Settings.global, value);
                            continue;
                        }
                        string value_str = b.Parameters[fieldName];

                        // Any primitive other than bool is parsed as int, so such settings are
                        // expected to be integers.
                        if (field.FieldType.IsPrimitive && field.FieldType != typeof(bool) && field.FieldType != typeof(string))
                        {
                            field.SetValue(NewRRS.Settings.global, int.Parse(value_str));
                        }
                        else if (field.FieldType == typeof(bool))
                        {
                            field.SetValue(NewRRS.Settings.global, bool.Parse(value_str));
                        }
                        else if (field.FieldType == typeof(string))
                        {
                            field.SetValue(NewRRS.Settings.global, value_str);
                        }                       
                    }
                }

                // The server's schema is stored locally. Comparison with the previous local schema
                // happens only when CheckDbSchema is exactly "True", and CheckER runs without
                // forcing DDL updates.
                if (b.Data.ContainsKey("DBSchema") )
                {
                    NewRRS.MillewinDB myMW = NewRRS.MillewinDB.GetIstance();
                    var schema = myMW.GetSchema();
                    var newSchema = myMW.SetSchemaAsByteString(b.Data["DBSchema"]);
                    if (newSchema != null && b.Parameters.ContainsKey("CheckDbSchema") && b.Parameters["CheckDbSchema"] == "True")
                    {
                        CheckER.CheckER.SetLogger(_logger);
                        CheckER.CheckER.CompareSchemas(schema, newSchema, this, false/*ForceDDL_Update*/);
                    }
                }                
            }
            catch (Exception ex)
            {
                _logger?.LogError("Initialize: " + ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// CallerMemberName fills the name only when no argument is given; every caller below
        /// passes GetCurrentMethod().Name, so it returns that name unchanged.
        /// </summary>
        public static string GetmethodName([System.Runtime.CompilerServices.CallerMemberName] string methodname = null)
        {
            return methodname;
        }
        /// <summary>
        /// Builds the request synchronously and returns a task for the reply. Exceptions raised
        /// while awaiting the reply come from the continuation, not from the catch blocks here,
        /// which see only failures while building the call.
        /// </summary>
        private Task<NewRRS.Box> send_command(string Method, NewRRS.Box b)
        {
            try
            {
                NewRRS.Box ret = new NewRRS.Box();

                RemoteClientNewRRS.Message mess = new RemoteClientNewRRS.Message();
                mess.Box = b;
                mess.Method = Method;
                mess.Userid = _Userid;

                string token = String.Empty;
                // A missing token is only logged; the empty token is then passed to
                // VerifyAndRenewToken, which gets the credentials and codice fiscale to obtain a
                // new one.
                lock (sToken)
                if(sToken.ContainsKey(_Userid)){
                    token = sToken[_Userid];  
                }else{
                    _logger?.LogError("Error send_command in ClientNewRRS, userid: "+_Userid+ " without JWT token, try to get again.");
                }
                // Every call renews or verifies the token first and stores the result, so the
                // shared dictionary always holds the latest token for this user.
                string renewed = SyncRRS_New.SyncMLUtility.VerifyAndRenewToken(token, sync_user_name, sync_user_password, usernameMMG_BackendOwner, this._ut_cf);
                lock (sToken) sToken[_Userid] = renewed;


                Metadata meta = new Metadata();
                meta.Add("Authorization", "Bearer " + renewed);
                // Asks for gzip compression of the request message.
                meta.Add("grpc-internal-encoding-request", "gzip");// http call from browser


                // A nonzero NEWRRS_SLEEP blocks the calling thread for that many milliseconds
                // before every call.
                if (NewRRS.Settings.global.NEWRRS_SLEEP != 0)
                    Thread.Sleep(NewRRS.Settings.global.NEWRRS_SLEEP);

                // The 10-minute deadline is counted from this moment, so a slow reply fails with
                // DeadlineExceeded inside the faulted task.
                return _client.make_job_protobufAsync(mess, meta,
                                    deadline: DateTime.UtcNow.AddMinutes(10)//max 10 min, after a DeadlineExceeded exception will be thrown
                                    ).ResponseAsync
                            .ContinueWith(completedTask =>
                            {
                                if (completedTask.IsFaulted)
                                {
                                    // The gRPC fault, such as an RpcException, becomes the inner
                                    // exception of a new one that names the method.
                                    throw new Exception("Error send_command: " + Method, (completedTask.Exception));
                                }
                                Box realMessage = completedTask.Result;
                                // MaxSizeExceed is the one Error value handed back to the caller
                                // as a normal reply; any other Error text throws.
                                if (realMessage.Parameters.ContainsKey("Error") && realMessage.Parameters["Error"] != "MaxSizeExceed")
                                {
                                    throw new Exception("Errore lato server cloud: " + realMessage.Parameters["Error"] + " ");
                                }
                                // A reply carrying a Warning parameter is treated as the cloud
                                // services being unavailable.
                                if (realMessage.Parameters.ContainsKey("Warning") && realMessage.Parameters["Warning"].Contains(""))
                                {
                                    throw new Exception("I servizi cloud non sono al momento disponibili.");
                                }
                                return realMessage;
                            });
            }
            catch (AggregateException ex)
            {
                _logger?.LogError("Error send_command in ClientNewRRS Status code: " + ex.ToString());
                throw ex;
            }
            catch (RpcException ex)
            {
                _logger?.LogError($"Error send_command in ClientNewRRS Status code: {ex.Status.StatusCode} " +
                                  $"                                                Message: {ex.Status.Detail}");
                throw ex;
            }
            catch (Exception ex)
            {
                _logger?.LogError("Error send_command in ClientNewRRS " + ex.ToString());
                throw ex;
            }
        }

        /// <summary>
        /// Blocks until shutdown finishes. A second call, or a call on an instance whose
        /// constructor returned early, finds _channel null and does nothing.
        /// </summary>
        public override void Close()
        {
            if (_channel != null)
            {
                _channel.ShutdownAsync().Wait();
                _channel.Dispose();
                _channel = null;
            }
        }
        public override void set_logger(ILogger? l)
        {
            _logger = l;
        }
        public override ILogger? get_logger()
        {
            return _logger;
        }
        /// <summary>
        /// Fixed name identifying this RRS implementation.
        /// </summary>
        public override string whoami()
        {
            return "ClientNewRRS";
        }
        /// <summary>
        /// Every override below follows this pattern: its own method name becomes Message.Method,
        /// so the name must match the server's operation name exactly.
        /// </summary>
        public override Task<NewRRS.Box> get_synchro_settings(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        public override Task<NewRRS.Box> set_NewRRS_settings(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        public override Task<NewRRS.Box> now_ts(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        /// <summary>
        /// Initialize calls this with CodiceFiscale to resolve the server's userid.
        /// </summary>
        public override Task<NewRRS.Box> get_user_data(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> set_user_data(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        
        public override Task<NewRRS.Box> emit_patients(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> received_patients(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> get_list_doctors(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> write_id_sincro(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        
        public override Task<NewRRS.Box> get_id_sincro(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> insert_tokens(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> get_emit_tokens(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> check_received_tokens(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> delete_tokens(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> get_rowid_of_records_changed(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        public override Task<NewRRS.Box> emit_table(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        public override Task<NewRRS.Box> received_table(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        public override Task<NewRRS.Box> check_table(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> check_patients(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> get_code_cloned_patients(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> fix_cloned_patients(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> check_doctor_download_rights(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        /// <summary>
        /// DownloadPatientsListForZalveLia calls this and reads list_patients from the reply.
        /// </summary>
        public override Task<NewRRS.Box> get_download_patients_list(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> delete_patients(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> delete_doctor(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> get_statistics(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        public override Task<NewRRS.Box> get_user_netmed(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
        
        /// <summary>
        /// Same single-call pattern; the method name alone selects the server operation.
        /// </summary>
        public override Task<NewRRS.Box> write_on_log(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        /// <summary>
        /// Called by the static DownloadUserDataAndPatients helper, which discards the reply.
        /// </summary>
        public override Task<NewRRS.Box> DownloadUserDataAndPatientsForZalveLia(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }

        /// <summary>
        /// Called by the static UploadPatients helper with the codice fiscale and patient code.
        /// </summary>
        public override Task<NewRRS.Box> UploadPatientsForZalveLia(NewRRS.Box b)
        {
            return send_command(GetmethodName(System.Reflection.MethodInfo.GetCurrentMethod().Name), b);
        }
    }
}
