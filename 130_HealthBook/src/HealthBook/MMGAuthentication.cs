/*
 * Wraps the calls a doctor's session makes to the HealthBook service: it keeps the service
 * address, timeout, proxy, account credentials and a cached JWT on one MMGAuthentication instance.
 * Each call builds a fresh HealthBookClient from those fields, so changing Url, Timeout or Proxy
 * affects the next call only. SetHealthBookClient refreshes JwtToken as a side effect, and callers
 * read mmgAuth.JwtToken after it rather than taking the token from the client. Doctor records are
 * built from the local user bean by the static retrieveDatiUtente helpers and pushed through the
 * SetDoctor overloads, which store a failure message in Error before rethrowing.
 */
namespace HealthBook {
    using DAO.Millewin;
    using global::Beans;
    using global::Utility;
    using MyHealthBook.Client;
    using MyHealthBook.Web.Api.Dto;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;
    using DAO_BASE;
    using Eu.Teltaza.MilleCommons.Beans;
    using log4net;

    /// <summary>
    /// Adds a file name and attachment content to NotificationDto2.
    /// </summary>
    public class NotificationDtoWithAttachment : NotificationDto2
    {
        public string FileName { get; set; }

        public string Attachment { get; set; }
    }

    /// <summary>
    /// Plain holder for the account credentials that the SetDoctor calls and GetDoctorByCf send.
    /// </summary>
    public class UserAccount
    {
        private string _username;
        private string _password;

        public string UserName
        {
            get
            {
                return _username;
            }

            set
            {
                _username = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }

            set
            {
                _password = value;
            }
        }
        
    }

    public class MMGAuthentication
    {
        /// <summary>
        /// Logs under the "MilleHealthBook" repository and logger name.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger("MilleHealthBook", "MilleHealthBook");

        private string _url;
        private string _url_fhir;
        private global::Beans.User _userMw;
        private UserAccount _user_account;
        /// <summary>
        /// Cached service JWT, reused by GetJwtToken for as long as GenericUtils.IsValidJwt accepts
        /// it.
        /// </summary>
        private string _jwtToken;
        private int _timeout;
        private WebProxy _proxy;
        /// <summary>
        /// Starts empty and is written only in the SetDoctor catch blocks, so after a later
        /// successful call it still holds the last failure.
        /// </summary>
        private string _error = String.Empty;

        /// <summary>
        /// Doctor fiscal code sent along with the Azure token when a service JWT is requested;
        /// GetJwtToken_ByAzureToken sets it.
        /// </summary>
        public string cfMedico { get; set; }

        public WebProxy Proxy
        {
            get
            {
                return _proxy;
            }
            set
            {
                _proxy = value;
            }
        }

        public UserAccount UserAccount
        {
            get
            {
                return _user_account;
            }

            set
            {
                _user_account = value;
            }
        }

        public string JwtToken
        {
            get
            {
                return _jwtToken;
            }

            set
            {
                _jwtToken = value;
            }
        }

        /// <summary>
        /// Azure access token exchanged for the service JWT; GetJwtToken fetches a new one silently
        /// when it fails validation.
        /// </summary>
        public string AzureJwtToken { get; set; }

        public string Error
        {
            get
            {
                return _error;
            }
        }
        public string Url
        {
            get
            {
                return _url;
            }

            set
            {
                _url = value;
            }
        }

        public int Timeout
        {
            get
            {
                return _timeout;
            }

            set
            {
                _timeout = value;
            }
        }

        public global::Beans.User MMGUser
        {
            get {
                return _userMw;
            }
        }
        public MMGAuthentication (string url, global::Beans.User userMw, int timeout, WebProxy proxy)
        {
            _url = url;
            _userMw = userMw;
            // The account starts with null UserName and Password, so set them before calling
            // GetDoctorByCf or the SetDoctor overloads that send them.
            _user_account = new UserAccount();
            _timeout = timeout;
            _proxy = proxy;
        }
        /// <summary>
        /// The timeout is the larger of the argument and mmgAuth.Timeout; for example, Timeout
        /// 60000 with the default 15000 gives 60000. The client is created first, then GetJwtToken
        /// brings mmgAuth.JwtToken up to date; its return value is dropped, so callers must read
        /// the token from mmgAuth.
        /// </summary>
        public IHealthBookClient SetHealthBookClient(MMGAuthentication mmgAuth, int timeout = 15000)
        {
            int timeoutClient = timeout;

            if (mmgAuth.Timeout > timeoutClient)
                timeoutClient = mmgAuth.Timeout;

            var client = new HealthBookClient(mmgAuth.Url, timeoutClient, mmgAuth.Proxy);
            GetJwtToken(mmgAuth);

            return client;
        }

        /// <summary>
        /// The client is built from this instance's URL, timeout and proxy with empty credentials,
        /// while the results are written onto mmgAuth; when mmgAuth is this instance the two sets
        /// of fields are the same.
        /// </summary>
        public String GetJwtToken_ByAzureToken (MMGAuthentication mmgAuth, String azureToken, String cfMedico)
        {
            IHealthBookClient client = new HealthBookClient(_url, string.Empty, string.Empty, _timeout, _proxy);
            String jwt = client.Authorize(azureToken, cfMedico);
            mmgAuth.JwtToken = jwt;
            mmgAuth.AzureJwtToken = azureToken;
            mmgAuth.cfMedico = cfMedico;
            return jwt;
        }

        public String GetJwtToken(MMGAuthentication mmgAuth)
        {
            // A cached token is reused only when it is non-empty and passes IsValidJwt; otherwise
            // a new one is obtained.
            if (!string.IsNullOrEmpty(mmgAuth.JwtToken) && GenericUtils.IsValidJwt(mmgAuth.JwtToken))
            {
                return mmgAuth.JwtToken;
            }
            else
            {
                String newJwt;
                // The comparison is an exact, case-sensitive match on "yes"; any other value of
                // SSO_attiva, including "Yes" or null, takes the Azure path.
                if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SSO_attiva")))
                {
                    newJwt = MW_SessionParams.GetSSOToken(true);
                }
                else
                {
                    // A silent token request is made only when the cached Azure token fails
                    // validation; the SSO account manager is keyed by the user's IdMw string and
                    // disposed after use.
                    if (!GenericUtils.IsValidJwt(mmgAuth.AzureJwtToken))
                    {
                        using (var objSSOAccount = new DAO_BASE.SSOAccountManager(mmgAuth.MMGUser.IdMw.IdStr))
                        {
                            mmgAuth.AzureJwtToken = objSSOAccount.GetAccessTokenSilent();
                        }
                    }
                    newJwt = this.GetJwtToken_ByAzureToken(mmgAuth, mmgAuth.AzureJwtToken, mmgAuth.cfMedico);
                }
                // The JWT is stored here for both branches; the Azure branch has already stored it
                // inside GetJwtToken_ByAzureToken.
                mmgAuth.JwtToken = newJwt;
                return newJwt;
            }
        }

        /// <summary>
        /// Logs in with user type "T" and returns the token without caching it in JwtToken.
        /// </summary>
        public String GetJwtToken(String userName, String password)
        {
            IHealthBookClient client = new HealthBookClient(_url, userName, password, _timeout, _proxy);
            String resultJwt = client.JwtLogin(userName, password, "T");
            
            return resultJwt;
        }

        /// <summary>
        /// The user type maps MEDICO to "T", PLS to "C" and SPECIALISTA to "S"; any other type
        /// sends an empty string. OrganizationId is set only for a non-empty id, otherwise it keeps
        /// the converter's value.
        /// </summary>
        public static DoctorDto2 retrieveDatiUtente2_request(global::Beans.User user, string userName, string userPassword, string idOrganizzazione)
        {
            DoctorDto2 dto = new DoctorDto2();
            dto = HealthBook.Utility.GenericUtility.DocToDto2(retrieveDatiUtente_request(user, userName, userPassword));
            if (!string.IsNullOrEmpty(idOrganizzazione))
                dto.OrganizationId = new List<String> { idOrganizzazione };

            switch (user.Tipo)
            {
                case TipoUtente.MEDICO:
                    dto.TipoUtente = "T"; break;
                case TipoUtente.PLS: dto.TipoUtente = "C"; break;
                case TipoUtente.SPECIALISTA: dto.TipoUtente = "S"; break;
                default: dto.TipoUtente = string.Empty; break;
            }
            return dto;
        }

        /// <summary>
        /// Copies identity and contact data from the user bean. A mobile number longer than 50
        /// characters becomes empty (51 characters gives ""), a null email becomes empty, and Cap
        /// and Provincia are set only when Domicilio is present. The studio list is always sent
        /// empty.
        /// </summary>
        public static DoctorDto retrieveDatiUtente_request(global::Beans.User user, string userName, string userPassword)
        {
            var resource = new DoctorDto();
            resource.CodiceFiscale = user.CodiceFiscale;
            resource.Asl = user.CodiceAsl;
            resource.Cognome = user.Cognome;
            resource.Nome = user.Nome;

            string contrattoDescrizione = user.GetDescrizioneContratto();
            resource.Specializzazione = contrattoDescrizione;

            resource.Cellulare = user.Cellulare != null && user.Cellulare.Length <= 50 ? user.Cellulare : "";
            resource.EMAIL = user.Email != null ? user.Email : "";
            if (user.Domicilio != null)
            {
                resource.Cap = user.Domicilio.Cap;
                resource.Provincia = user.Domicilio.Provincia != null ? user.Domicilio.Provincia : "";
            }
            resource.studio = new List<Studio>();

            return resource;
        }

        public DoctorDto GetDoctorByCf(string cfMedico)
        {
            DoctorDto doc = null;
            try
            {
                // The client authenticates with the stored account credentials.
                IHealthBookClient client = new HealthBookClient(_url, _user_account.UserName, _user_account.Password, _timeout, _proxy);
                doc = client.GetDoctorByCf(cfMedico, "<API_KEY>", "<API_SECRET>");
            }
            catch(Exception e)
            {
                // A message containing "non trovato", in any letter case, is treated as "no such
                // doctor" and returns null; every other error is rethrown.
                if (e.Message.ToLower().Contains("non trovato"))
                    return null;

                throw e;
            }
            return doc;
        }

        public void SetDoctor()
        {
            try
            {
                // The timeout is raised to at least 60000: 15000 becomes 60000, and 90000 stays
                // 90000.
                int timeout = _timeout < 60000 ? 60000 : _timeout;
                DoctorDto dto = retrieveDatiUtente_request(_userMw, _user_account.UserName, _user_account.Password);
                // Putting the account credentials in the record sends them to the service together
                // with the doctor data.
                dto.Username = _user_account.UserName;
                dto.Password = _user_account.Password;
                IHealthBookClient client = new HealthBookClient(_url, _user_account.UserName, _user_account.Password, timeout, _proxy);
                DoctorDto2 dto2 = HealthBook.Utility.GenericUtility.DocToDto2(dto);
                client.SetDoctor(dto2, "<API_KEY>", "<API_SECRET>");
            }
            catch (Exception e)
            {
                _error = e.Message;
                throw e;
            }
        }
        public void SetDoctor2(string idOrganizzazione, bool creaAccount = true)
        {
            try
            {
                int timeout = _timeout < 60000 ? 60000 : _timeout;
                DoctorDto2 docDto = retrieveDatiUtente2_request(_userMw, _user_account.UserName, _user_account.Password, idOrganizzazione);

                // With creaAccount false, the record carries no credentials, but the client still
                // authenticates with the stored account.
                if (creaAccount)
                {
                    docDto.Username = _user_account.UserName;
                    docDto.Password = _user_account.Password;
                }

                IHealthBookClient client = new HealthBookClient(_url, _user_account.UserName, _user_account.Password, timeout, _proxy);
                client.SetDoctor(docDto, "<API_KEY>", "<API_SECRET>");
            }
            catch (Exception e)
            {
                _error = e.Message;
                throw e;
            }
        }

        public void SetDoctor2(string idOrganizzazione, string email)
        {
            try
            {
                int timeout = _timeout < 60000 ? 60000 : _timeout;
                // Builds the record and client with empty credentials and replaces the email from
                // the user bean with the given one.
                DoctorDto2 docDto = retrieveDatiUtente2_request(_userMw, String.Empty, String.Empty, idOrganizzazione);
                docDto.EMAIL = email;

                IHealthBookClient client = new HealthBookClient(_url, String.Empty, String.Empty, timeout, _proxy);
                client.SetDoctor(docDto, "<API_KEY>", "<API_SECRET>");
            }
            catch (Exception e)
            {
                _error = e.Message;
                throw e;
            }
        }

        public void SetConsenso(MMGAuthentication mmgAuth, List<ConsensoRegistratoDetailDto> consensiDaRegistrare)
        {
            IHealthBookClient client = new HealthBookClient(mmgAuth.Url, string.Empty, string.Empty, mmgAuth.Timeout, mmgAuth.Proxy);

            // Consents are registered under the fiscal code of mmgAuth's own user, not a
            // patient's, and no JWT is sent.
            client.SetConsent(mmgAuth.MMGUser.CodiceFiscale, consensiDaRegistrare, "<API_KEY>", "<API_SECRET>");
        }

        public List<ConsensoRegistratoDto> GetConsensiForUser(MMGAuthentication mmgAuth, string codiceFiscale)
        {
            // Reads consents for the given fiscal code with empty credentials and no JWT.
            IHealthBookClient client = new HealthBookClient(mmgAuth.Url, string.Empty, string.Empty, mmgAuth.Timeout, mmgAuth.Proxy);
            return client.GetConsent(codiceFiscale, "<API_KEY>", "<API_SECRET>");
        }
    }
}
