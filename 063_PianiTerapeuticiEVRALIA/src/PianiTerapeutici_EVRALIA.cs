/*
 * Routes the base manager's therapy-plan list, view, transmit and cancel calls to a fixed set of
 * endpoints. Each Core override discards the url it is given, uses a configured or default
 * address, blanks the request PIN and then calls the base class. The view and transmit overrides
 * also load the client certificate into _authCert first. SetCredentials reads the user's login
 * from the user_opzioni table and must run before SetClient, which builds the SOAP client from
 * those credentials, a one-minute timeout and the client certificate.
 */
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using PianiTerapeutici_MELSARIX;
using System.Data.Common;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Utility;

namespace PianiTerapeutici_EVRALIA
{
    /// <summary>
    /// Evralia variant of the therapy-plan service manager. Each call's endpoint comes from
    /// configuration, falling back to a fixed default, and the login comes from the per-user
    /// options table.
    /// </summary>
    public class PianiTerapeutici_EVRALIA : PianiTerapeutici_MELSARIX.PTServiceManager
    {
        /// <summary>
        /// Project key that GetX1V1Resource uses to choose the module holding this variant's
        /// client-certificate settings.
        /// </summary>
        private static readonly string ProjectId = "EVRALIA";

        private Beans.IUser user;
        /// <summary>
        /// SetCredentials fills this and SetClient reads it, so it stays null until SetCredentials
        /// has run.
        /// </summary>
        private Beans.Credenziali credenzialiEvraliaDemat;
        public override bool MtomSoapMessage()
        {
            return true;
        }

        public override string GetProject()
        {
            return ProjectId;
        }

        public override X509Certificate2 GetCertificate()
        {
            return ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\sabes.cer");
        }

        public override PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.ElencoProtocolliPianiTerapeuticiRicevuta ElencoPTCore(PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.ElencoProtocolliPianiTerapeuticiRichiesta request, string cfAssistitoInChiaro, string url)
        {
            // The url argument is ignored. The PT_elenco entry under mw_gate is used instead, and
            // an empty or missing entry falls back to the fixed address.
            url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_elenco", string.Empty);
            if (string.IsNullOrEmpty(url))
                url = "https://sapbz.sabes.it/sap-dema/services/elencoProtocolliPianiTerapeutici";

            // The PIN is always cleared before the base call, whatever the caller set.
            request.pinCode = string.Empty;

            return base.ElencoPTCore(request, cfAssistitoInChiaro, url);
        }

        public override PianiTerapeutici_MELSARIX.VisualizzaPTReference.VisualizzazionePianoTerapeuticoAifaRicevuta VisualizzaPTCore(PianiTerapeutici_MELSARIX.VisualizzaPTReference.VisualizzazionePianoTerapeuticoAifaRichiesta request, string cfAssistitoInChiaro, string url)
        {
            url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_visualizza", string.Empty);
            if (string.IsNullOrEmpty(url))
                url = "https://sapbz.sabes.it/sap-dema/services/visualizzazionePianoTerapeuticoAifa";

            request.pinCode = string.Empty;

            // The list and cancel calls do not do this, but viewing loads the client certificate
            // into the inherited _authCert field before calling the base class.
            _authCert = SetClientCertificate();
            return base.VisualizzaPTCore(request, cfAssistitoInChiaro, url);
        }

        public override PianiTerapeutici_MELSARIX.TrasmissionePTReference.TrasmissionePianiTerapeuticiAifaRicevuta InviaPianoCore(string url, string cfAssistitoInChiaro, PianiTerapeutici_MELSARIX.TrasmissionePTReference.TrasmissionePianiTerapeuticiAifaRichiesta request)
        {
            url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_invia", string.Empty);
            if (string.IsNullOrEmpty(url))
                url = "https://sapbz.sabes.it/sap-dema/services/trasmissionePianoTerapeuticoAifa";

            request.pinCode = string.Empty;

            // As in VisualizzaPTCore, the certificate is reloaded from disk on each transmission.
            _authCert = SetClientCertificate();

            return base.InviaPianoCore(url, cfAssistitoInChiaro, request);
        }

        public override PianiTerapeutici_MELSARIX.AnnullaPTReference.AnnullamentoPianoTerapeuticoAifaRicevuta AnnullaPTCore(string url, string cfAssistitoInChiaro, PianiTerapeutici_MELSARIX.AnnullaPTReference.AnnullamentoPianoTerapeuticoAifaRichiesta request)
        {
            // This uses the same lookup pattern with the PT_annulla key, and no certificate is
            // assigned to _authCert here.
            url = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_annulla", string.Empty);
            if (string.IsNullOrEmpty(url))
                url = "https://sapbz.sabes.it/sap-dema/services/annullamentoPianoTerapeuticoAifa";

            request.pinCode = string.Empty;

            return base.AnnullaPTCore(url, cfAssistitoInChiaro, request);
        }

        /// <summary>
        /// SetCredentials must have run first, because this reads credenzialiEvraliaDemat.
        /// </summary>
        public override void SetClient(string url, dynamic client)
        {
            // This callback is process-wide, so it governs every later HTTPS request in the
            // application, not only this client. A server certificate passes only when there is no
            // policy error at all.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((se, cert, chain, sslerror) =>
            {
                return sslerror == SslPolicyErrors.None;
            });

            // This setting is also process-wide. It allows TLS 1.0, 1.1 and 1.2 for all
            // connections opened afterwards.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            client.Url = url;
            // The same username and password are set both as HTTP credentials and on the client's
            // own Username and Password members, which the dynamic client must therefore expose.
            var creds = new System.Net.NetworkCredential(credenzialiEvraliaDemat.Username, credenzialiEvraliaDemat.Password);
            client.Credentials = creds;
            client.Username = credenzialiEvraliaDemat.Username;
            client.Password = credenzialiEvraliaDemat.Password;

            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("SetClient", "URL: " + url, Eu.Teltaza.MilleCommons.Beans.LogLevel.ALWAYS);
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("SetClient", "Username: " + client.Username, Eu.Teltaza.MilleCommons.Beans.LogLevel.ALWAYS);
            // For the password, only asterisks or an empty string are logged, so the log shows
            // whether one was set without revealing it.
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg("SetClient", "Password: " + (string.IsNullOrEmpty((string)client.Password) ? string.Empty : "********"), Eu.Teltaza.MilleCommons.Beans.LogLevel.ALWAYS);

            // Timeout is in milliseconds, so 60000 is one minute.
            client.Timeout = 60000;
            // The certificate is read from disk on every call, so a missing file or a wrong
            // password throws here.
            client.ClientCertificates.Add(SetClientCertificate());

            // This replaces the default proxy for every WebRequest in the process.
            WebRequest.DefaultWebProxy = PianiTerapeuticiCom.PianiTerapeutici.Proxy;
        }

        private X509Certificate2 SetClientCertificate()
        {
            // The setting is read with an empty region code. An empty result falls back to the
            // default file name.
            string certPath = (string)GetX1V1Resource("mw_gate", "client_certificate_sap", ProjectId, "");
            if (string.IsNullOrEmpty(certPath))
                certPath = "sapbz.sabes.pfx";

            string certPass = (string)GetX1V1Resource("mw_gate", "client_certificate_password_sap", ProjectId, "");
            if (string.IsNullOrEmpty(certPass))
                certPass = "<client-certificate-password>";

            // The prefix is added after the fallback, so both configured and default names resolve
            // inside the relative cert\BZ folder.
            certPath = "cert\\BZ\\" + certPath;

            return new X509Certificate2(certPath, certPass);
        }

        private object GetX1V1Resource(string key, string name, string projectId, string regionCode)
        {
            // Builds the module name, for example key "mw_gate" with project "EVRALIA" gives
            // "mw_gate\X1V1_EVRALIA".
            var mod = key + "\\X1V1_" + projectId;
            return ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(mod, name, regionCode);
        }

        public override void SetCredentials(Beans.IUser utente)
        {
            this.user = utente;
            // IdMw.IdStr is the userid value used in every user_opzioni lookup for this user.
            this.credenzialiEvraliaDemat = EVRALIA_GetCredenzialiPerDemat(utente.IdMw.IdStr);
            _username = credenzialiEvraliaDemat.Username;
            _password = credenzialiEvraliaDemat.Password;
            // EVRALIA_GetCredenzialiPerDemat always sets Pincode to empty, so _pinUtente is
            // cleared.
            _pinUtente = credenzialiEvraliaDemat.Pincode;
        }

        private static Beans.Credenziali EVRALIA_GetCredenzialiPerDemat(string userId)
        {
            string password = string.Empty;
            // The connection parameters are read once and shared by every lookup below, although
            // each lookup opens its own connection.
            var dbMill = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
            // The password is stored in pieces, EVRALIA_pwd_1 up to EVRALIA_pwd_99, which are
            // joined in order. Reading stops at the first missing or empty piece. For example,
            // "ab" and "cd" with no _3 give "abcd". A gap loses every later piece.
            for (var i = 1; i < 100; i++)
            {
                var pwPart = GetFromUserOpzioni("EVRALIA_pwd_" + i, userId, dbMill);
                if (pwPart == null || pwPart.Length == 0)
                    break;

                password += pwPart;
            }

            var credenziali = new Beans.Credenziali();
            // Only a single username option is read, unlike the password, which is split into
            // pieces.
            credenziali.Username = GetFromUserOpzioni("EVRALIA_uid_1", userId, dbMill);
            credenziali.Password = password;
            credenziali.Pincode = string.Empty;
            // ProxyEnabled is true only when proxydisabled is exactly "no". A missing option comes
            // back as an empty string, so the proxy stays off and the proxy fields are never read.
            credenziali.ProxyEnabled = GetFromUserOpzioni("OPZIONI\\proxydisabled", userId, dbMill) == "no";
            if (credenziali.ProxyEnabled)
            {
                credenziali.ProxyServer = GetFromUserOpzioni("OPZIONI\\proxyserver", userId, dbMill);
                credenziali.ProxyUsername = GetFromUserOpzioni("OPZIONI\\proxyusername", userId, dbMill);
                credenziali.ProxyPassword = GetFromUserOpzioni("OPZIONI\\proxypassword", userId, dbMill);
            }
            return credenziali;
        }

        public static string GetFromUserOpzioni(string opz, string userid, DBConnectionParams pars)
        {
            using (var conn = CreateConnection(pars.ConnectionString()))
            {
                conn.Open();

                // Both values are bound as parameters, so the option name and user ID are never
                // spliced into the SQL text.
                var query = "SELECT valore FROM user_opzioni WHERE opzione = @opzione AND userid = @userid";
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = query;
                    var opzParam = cmd.CreateParameter();
                    opzParam.ParameterName = "@opzione";
                    opzParam.Value = opz ?? string.Empty;
                    cmd.Parameters.Add(opzParam);
                    var param = cmd.CreateParameter();
                    param.ParameterName = "@userid";
                    param.Value = userid;
                    cmd.Parameters.Add(param);
                    cmd.Prepare();

                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first matching row's valore is returned. Any further rows for
                        // the same option and user are ignored.
                        while (reader.Read())
                            return (string)reader["valore"];
                    }
                }
            }

            // When no row matches, the result is an empty string rather than null, which the
            // password loop treats as the end of the pieces.
            return string.Empty;
        }

        private static DbConnection CreateConnection(string connectionString)
        {
            // The provider is looked up by the invariant name Npgsql, so it must be registered
            // with DbProviderFactories or GetFactory throws.
            DbConnection conn = DbProviderFactories.GetFactory("Npgsql").CreateConnection();
            conn.ConnectionString = connectionString;
            return conn;
        }
    }
}
