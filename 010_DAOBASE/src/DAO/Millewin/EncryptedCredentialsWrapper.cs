/*
 * Chooses, for each credential id, whether stored usernames, passwords, PINs and whole credential
 * records are read and written encrypted, and hands the actual storage to
 * EncryptedCredentialsManager. The encryption flags come from "mw_gate" settings scoped by region,
 * taken from the user or else from a cached value read from the database. Reads can be redirected
 * to the user who holds the credentials when extended credentials are allowed by a region setting
 * and by user options on both sides, while writes stay on the given user. GetCredenziali also
 * prepares a smartcard certificate when the stored password is the "cns_mode" marker. The delete
 * and lock methods reuse the setters with fixed values.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Beans;
using DAO;
using Elvetia.Security.SmartcardLibrary;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using Utility;

namespace DAO.Millewin
{
    public static class EncryptedCredentialsWrapper
    {
        /// <summary>
        /// Region code shared by every caller of this static class; CurrentRegion fills it from the
        /// database on first read.
        /// </summary>
        private static string _currentRegion;
        public static string CurrentRegion
        {
            get
            {
                // A blank value counts as unset, so a blank database result is queried again on
                // the next read, and assigning null or empty forces a reload.
                if (string.IsNullOrWhiteSpace(_currentRegion))
                {
                    using (MilleDbStorage milleDbStorage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                    {
                        _currentRegion = milleDbStorage?.GetRecuperaCodiceRegione();
                    }
                }

                return _currentRegion;
            }
            set
            {
                _currentRegion = value;
            }
        }

        /// <summary>
        /// Reads no encryption settings and passes the suffix through unchanged; only the choice of
        /// user, which may be the credential holder, happens here.
        /// </summary>
        public static string GetUsername(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, string usernameSuffix = "_uid")
        {
            IUser utente = IsEnabledCredenzialiEstese(credentialsId, codiceFiscaleIntestatarioCredenziali, user) ? GetUserByCf(codiceFiscaleIntestatarioCredenziali) : user;

            return EncryptedCredentialsManager.GetUsername(credentialsId, codiceFiscaleIntestatarioCredenziali, utente, usernameSuffix);
        }

        /// <summary>
        /// Always writes under the given user, never under the holder that the getters may switch
        /// to.
        /// </summary>
        public static void SetUsername(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, string username, string usernameSuffix = "_uid")
        {
            EncryptedCredentialsManager.SetUsername(credentialsId, codiceFiscaleIntestatarioCredenziali, user, username, usernameSuffix);
        }

        public static string GetPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user)
        {
            // The user's own region wins when it is not blank; otherwise the cached CurrentRegion
            // is used.
            var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;
            // Only the exact lowercase "yes" turns a flag on; a missing setting or any other text
            // gives false. For credentialsId "ABC" the keys are
            // "CREDENZIALI_ABC_attiva_criptazione" and
            // "CREDENZIALI_ABC_attiva_criptazione_in_lettura".
            bool attiva_criptazione = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione", region)));
            bool attiva_criptazione_in_lettura = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione_in_lettura", region)));

            // The flags above come from the caller's region even when the read is redirected to
            // the holder's user.
            IUser utente = IsEnabledCredenzialiEstese(credentialsId, codiceFiscaleIntestatarioCredenziali, user) ? GetUserByCf(codiceFiscaleIntestatarioCredenziali) : user;
            
            return EncryptedCredentialsManager.GetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, utente, attiva_criptazione, attiva_criptazione_in_lettura);
        }

        public static void SetPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, string password)
        {
            var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;

            bool attiva_criptazione = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione", region)));

            EncryptedCredentialsManager.SetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, user, attiva_criptazione, password);
        }

        public static string GetPin(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user)
        {
            var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;

            bool attiva_criptazione = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione", region)));
            bool attiva_criptazione_in_lettura = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione_in_lettura", region)));

            IUser utente = IsEnabledCredenzialiEstese(credentialsId, codiceFiscaleIntestatarioCredenziali, user) ? GetUserByCf(codiceFiscaleIntestatarioCredenziali) : user;

            // The null sits in the argument position where the ML_ methods pass their
            // DBConnectionParams.
            return EncryptedCredentialsManager.GetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, utente, attiva_criptazione, null, attiva_criptazione_in_lettura);
        }

        public static void SetPin(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, string pin)
        {
            var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;

            bool attiva_criptazione = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione", region)));

            EncryptedCredentialsManager.SetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, user, attiva_criptazione, pin);
        }

        /// <summary>
        /// authCert stays null unless CheckCnsMode is true and the stored password is the smartcard
        /// marker.
        /// </summary>
        public static Credenziali GetCredenziali(string credentialsId, bool isPinRequired, string codiceFiscaleIntestatarioCredenziali, IUser user, out X509Certificate2 authCert, string usernameSuffix = "_uid", bool CheckCnsMode = true)
        {
            authCert = null;
            
            var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;

            bool attiva_criptazione = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione", region)));
            bool attiva_criptazione_in_lettura = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione_in_lettura", region)));

            IUser utente = IsEnabledCredenzialiEstese(credentialsId, codiceFiscaleIntestatarioCredenziali, user) ? GetUserByCf(codiceFiscaleIntestatarioCredenziali) : user;
            Credenziali res = EncryptedCredentialsManager.GetCredenziali(credentialsId, isPinRequired, codiceFiscaleIntestatarioCredenziali, utente, attiva_criptazione, null, attiva_criptazione_in_lettura, usernameSuffix);

            // With CheckCnsMode false the record is returned as stored, and no reader or card
            // checks run.
            if (CheckCnsMode)
            {
                // The comparison ignores case, and a null password skips the smartcard branch.
                if (res.Password?.ToLower() == "cns_mode")
                {
                    var cns = SmartcardManager.GetManager();
                    // The reader is checked first, then the card, and each check stops the call
                    // with its own message.
                    if (cns.ListReaders().Count == 0)
                        throw new Exception("Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione.");
                    if (!cns.isAnySmartCardInserted())
                        throw new Exception("CNS assente o non inserita correttamente.");

                    // This test reads user.CodiceRegione directly, not the fallback region. The
                    // session PIN and serial are used only when both are non-empty, and then the
                    // certificate gets its PIN set on the private key.
                    if (user.CodiceRegione == "200")
                    {
                        var pin = Utility.MW_SessionParams.Get("SC_PIN");
                        var numeroSeriale = Utility.MW_SessionParams.Get("SC_SERIAL_NUMBER");
                        if (!string.IsNullOrEmpty(pin) && !string.IsNullOrEmpty(numeroSeriale))
                        {
                            authCert = Elvetia.Security.CertificateManager.GetCertificateWithSerialNumber(numeroSeriale);
                            Elvetia.Security.X509Certificate2Extension.SetPinForPrivateKey(authCert, pin);
                        }
                    }

                    //se ancora il cert non è pronto lo imposto in modo generico
                    if (authCert == null)
                    {
                        // Runs when the region branch did not produce a certificate; it uses the
                        // caller's fiscal code and throws away the serial returned by reference.
                        var serial = string.Empty;
                        authCert = CNS.ImpostaCertificatoSogei(user.CodiceFiscale, ref serial);
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Like the other setters, it needs only the write flag, and backEnd may be left null.
        /// </summary>
        public static void SetCredenziali(string credentialsId, bool isPinRequired, string codiceFiscaleIntestatarioCredenziali, IUser user, Credenziali credenziali, DBConnectionParams backEnd = null, string usernameSuffix = "_uid")
        {
            var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;

            bool attiva_criptazione = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione", region)));

            EncryptedCredentialsManager.SetCredenziali(credentialsId, isPinRequired, codiceFiscaleIntestatarioCredenziali, user, attiva_criptazione, credenziali, backEnd, usernameSuffix);
        }

        /// <summary>
        /// Ignores region settings, the holder redirect and smartcard handling, and always asks for
        /// the PIN with encryption on.
        /// </summary>
        public static Credenziali ML_GetCredenziali(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, DBConnectionParams backEnd)
        {
            return EncryptedCredentialsManager.GetCredenziali(credentialsId, true, codiceFiscaleIntestatarioCredenziali, user, true, backEnd);
        }

        /// <summary>
        /// Tries an encrypted read first and falls back to a plain read when the result is null or
        /// whitespace, so a value stored either way is found.
        /// </summary>
        public static string ML_GetPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, DBConnectionParams backEnd)
        {
            var pwd = EncryptedCredentialsManager.GetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, user, true, backEnd);
            if (string.IsNullOrWhiteSpace(pwd))
            {
                return EncryptedCredentialsManager.GetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, user, false, backEnd);
            }
            return pwd;
        }

        /// <summary>
        /// Same two-step read as ML_GetPassword, applied to the PIN.
        /// </summary>
        public static string ML_GetPin(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, DBConnectionParams backEnd)
        {
            var pin = EncryptedCredentialsManager.GetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, user, true, backEnd);
            if (string.IsNullOrWhiteSpace(pin))
            {
                return EncryptedCredentialsManager.GetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, user, false, backEnd);
            }
            return pin;
        }

        /// <summary>
        /// Writes an empty string through SetPassword, so the current encryption setting for the id
        /// still applies.
        /// </summary>
        public static void DeletePassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user)
        {
            SetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, user, string.Empty);
        }

        public static void DeletePin(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user)
        {
            SetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, user, string.Empty);
        }

        /// <summary>
        /// Overwrites the password with the "_BLOCKED" marker first. Any error while logging is
        /// swallowed, so the lock stays in place even when logging fails.
        /// </summary>
        public static void LockPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user)
        {
            SetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, user, "_BLOCKED");

            try
            {
                DBConnectionParams param = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                // Frame 0 is this method and frame 1 its caller, so the logged name is the method
                // that called the caller.
                var fr = new System.Diagnostics.StackFrame(2);
                var callingMethod = fr.GetMethod();
                // The action text keeps only the first 10 characters. For example, "Lock" +
                // "PASSWORD1" gives "LockPASSWORD1", which is logged as "LockPASSWO".
                DaoTools.DB_InsertIntoTableLogAccessi(user, callingMethod.Name, new string(("Lock" + credentialsId).Take(10).ToArray()), "0", Environment.StackTrace, "LOCK_PWD", param);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Builds a User with only IdMw set and passes an empty holder fiscal code. The region then
        /// comes from CurrentRegion whenever that user's CodiceRegione is blank.
        /// </summary>
        public static void LockPassword(string credentialsId, string userIdMw)
        {
            SetPassword(credentialsId, string.Empty, new User() { IdMw = new IdMwUser(userIdMw) }, "_BLOCKED");

            try
            {
                DBConnectionParams param = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                var fr = new System.Diagnostics.StackFrame(2);
                var callingMethod = fr.GetMethod();
                DaoTools.DB_InsertIntoTableLogAccessi(new User() { IdMw = new IdMwUser(userIdMw) }, callingMethod.Name, new string(("Lock" + credentialsId).Take(10).ToArray()), "0", Environment.StackTrace, "LOCK_PWD", param);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// With an empty holder fiscal code IsEnabledCredenzialiEstese returns false, so the record
        /// is read for the user built from the id, and the smartcard check runs by default.
        /// </summary>
        public static Credenziali GetCredenziali(string credentialsId, bool isPinRequired, string userIdMw, out X509Certificate2 authCert, string usernameSuffix = "_uid")
        {
            return GetCredenziali(credentialsId, isPinRequired, string.Empty, new User() { IdMw = new IdMwUser(userIdMw) }, out authCert, usernameSuffix);
        }

        /// <summary>
        /// Returns true when the password stored under the given user equals "cns_mode" ignoring
        /// case. There is no holder redirect here.
        /// </summary>
        public static bool UseSmartCard(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user)
        {
            var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;
            bool attiva_criptazione = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione", region)));
            bool attiva_criptazione_in_lettura = ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "CREDENZIALI_" + credentialsId + "_attiva_criptazione_in_lettura", region)));

            return EncryptedCredentialsManager.GetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, user, attiva_criptazione, attiva_criptazione_in_lettura)?.ToLower() == "cns_mode";
        }

        /// <summary>
        /// Gives true only when four conditions hold. The holder fiscal code is non-blank and
        /// differs from the user's own. The region setting "&lt;id&gt;_attiva_estendi_credenziali"
        /// is "yes", with no CREDENZIALI_ prefix. The caller has no option
        /// "&lt;cf&gt;_no_&lt;id&gt;" set to "true". The holder has option
        /// "estendi_cred_&lt;id&gt;" set to "true".
        /// </summary>
        public static bool IsEnabledCredenzialiEstese(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user)
        {
            // Returns the option value only when exactly one row matches. Zero or several rows
            // give null, which never equals "true". Single quotes in the key are doubled so they
            // stay inside the SQL string literal of the filter.
            string GetUserOpzione(IdMwUser userIdMw, string key)
            {
                string value;
                using (var milleDbStorage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    var lista = milleDbStorage.GetGenericUserOpzioni(userIdMw.IdStr, " opzione = '" + key?.Replace("'", "''") + "'");
                    if (lista.Count == 1)
                        value = lista[0].valore;
                    else
                        value = null;
                }
                return value;
            }

            var result = false;

            // Equals compares case-sensitively, so fiscal codes that differ only in letter case
            // count as different users.
            if (!string.IsNullOrWhiteSpace(codiceFiscaleIntestatarioCredenziali) && !codiceFiscaleIntestatarioCredenziali.Equals(user.CodiceFiscale))
            {
                var region = !string.IsNullOrWhiteSpace(user.CodiceRegione) ? user.CodiceRegione : CurrentRegion;

                if ("yes".Equals(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", credentialsId + "_attiva_estendi_credenziali", region)) && !"true".Equals(GetUserOpzione(user.IdMw, codiceFiscaleIntestatarioCredenziali + "_no_" + credentialsId)))
                {
                    var utenteProprietario = GetUserByCf(codiceFiscaleIntestatarioCredenziali);

                    result = "true".Equals(GetUserOpzione(utenteProprietario.IdMw, "estendi_cred_" + credentialsId));
                }
            }

            return result;
        }

        /// <summary>
        /// Opens a new adapter for each call and returns whatever GetUserFromCF yields for that
        /// fiscal code.
        /// </summary>
        public static IUser GetUserByCf(string cf)
        {
            IUser user = null;
            using (UserAdapter adapter = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
            {
                user = adapter.GetUserFromCF(cf);
            }
            return user;
        }
    }
}
