using System.Linq;
using Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using Utility;

namespace DAO.Millewin
{
    /// <summary>
    /// Store of the credentials of each project (username, password, PIN) among the options of
    /// the user who owns them (table user_opzioni), written from EncryptedCredentialsWrapper, its
    /// caller. Option names are "&lt;credentialsId&gt;&lt;suffix&gt;" ("_uid", "_pwd", "_pin"); with
    /// encryption on, password and PIN are kept encrypted (Crypto) under "&lt;name&gt;_crypt", so
    /// values saved in either way stay readable.
    /// </summary>
    public static class EncryptedCredentialsManager
    {
        private const string PasswordSuffix = "_pwd";
        private const string PinSuffix = "_pin";
        private const string CryptSuffix = "_crypt";

        private static MilleDbStorage OpenStorage(DBConnectionParams backEnd)
        {
            return new MilleDbStorage(backEnd ?? GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
        }

        private static string ReadOption(IUser user, string option, DBConnectionParams backEnd)
        {
            using (MilleDbStorage storage = OpenStorage(backEnd))
            {
                return storage.GetGenericUserOpzioni(user.IdMw.IdStr).FirstOrDefault(o => o.opzione == option)?.valore;
            }
        }

        private static void WriteOption(IUser user, string option, string value, DBConnectionParams backEnd)
        {
            using (MilleDbStorage storage = OpenStorage(backEnd))
            {
                storage.SetUserOpzioni(user.IdMw.IdStr, value ?? string.Empty, option);
            }
        }

        private static string ReadSecret(string option, IUser user, bool encrypted, DBConnectionParams backEnd)
        {
            if (!encrypted)
            {
                return ReadOption(user, option, backEnd);
            }
            string value = ReadOption(user, option + CryptSuffix, backEnd);
            return string.IsNullOrEmpty(value) ? value : Crypto.DecryptText(value, true);
        }

        private static void WriteSecret(string option, IUser user, bool encrypted, string value, DBConnectionParams backEnd)
        {
            if (encrypted)
            {
                WriteOption(user, option + CryptSuffix, string.IsNullOrEmpty(value) ? string.Empty : Crypto.EncryptText(value), backEnd);
                // the plain copy is cleared, so the secret is kept only encrypted
                WriteOption(user, option, string.Empty, backEnd);
            }
            else
            {
                WriteOption(user, option, value, backEnd);
            }
        }

        public static string GetUsername(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, string usernameSuffix, DBConnectionParams backEnd = null)
        {
            return ReadOption(user, credentialsId + usernameSuffix, backEnd);
        }

        public static void SetUsername(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, string username, string usernameSuffix, DBConnectionParams backEnd = null)
        {
            WriteOption(user, credentialsId + usernameSuffix, username, backEnd);
        }

        /// <summary>Encrypted values are read when encryption is on for writing or for reading.</summary>
        public static string GetPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, bool attiva_criptazione, bool attiva_criptazione_in_lettura)
        {
            return ReadSecret(credentialsId + PasswordSuffix, user, attiva_criptazione || attiva_criptazione_in_lettura, null);
        }

        public static string GetPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, bool attiva_criptazione, DBConnectionParams backEnd)
        {
            return ReadSecret(credentialsId + PasswordSuffix, user, attiva_criptazione, backEnd);
        }

        public static void SetPassword(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, bool attiva_criptazione, string password, DBConnectionParams backEnd = null)
        {
            WriteSecret(credentialsId + PasswordSuffix, user, attiva_criptazione, password, backEnd);
        }

        public static string GetPin(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, bool attiva_criptazione, DBConnectionParams backEnd, bool attiva_criptazione_in_lettura = false)
        {
            return ReadSecret(credentialsId + PinSuffix, user, attiva_criptazione || attiva_criptazione_in_lettura, backEnd);
        }

        public static void SetPin(string credentialsId, string codiceFiscaleIntestatarioCredenziali, IUser user, bool attiva_criptazione, string pin, DBConnectionParams backEnd = null)
        {
            WriteSecret(credentialsId + PinSuffix, user, attiva_criptazione, pin, backEnd);
        }

        public static Credenziali GetCredenziali(string credentialsId, bool isPinRequired, string codiceFiscaleIntestatarioCredenziali, IUser user, bool attiva_criptazione, DBConnectionParams backEnd, bool attiva_criptazione_in_lettura = false, string usernameSuffix = "_uid")
        {
            return new Credenziali
            {
                IdCredenziali = credentialsId,
                CodiceFiscaleIntestatario = codiceFiscaleIntestatarioCredenziali,
                Username = GetUsername(credentialsId, codiceFiscaleIntestatarioCredenziali, user, usernameSuffix, backEnd),
                Password = ReadSecret(credentialsId + PasswordSuffix, user, attiva_criptazione || attiva_criptazione_in_lettura, backEnd),
                Pincode = isPinRequired ? GetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, user, attiva_criptazione, backEnd, attiva_criptazione_in_lettura) : null
            };
        }

        public static void SetCredenziali(string credentialsId, bool isPinRequired, string codiceFiscaleIntestatarioCredenziali, IUser user, bool attiva_criptazione, Credenziali credenziali, DBConnectionParams backEnd = null, string usernameSuffix = "_uid")
        {
            SetUsername(credentialsId, codiceFiscaleIntestatarioCredenziali, user, credenziali.Username, usernameSuffix, backEnd);
            SetPassword(credentialsId, codiceFiscaleIntestatarioCredenziali, user, attiva_criptazione, credenziali.Password, backEnd);
            if (isPinRequired)
            {
                SetPin(credentialsId, codiceFiscaleIntestatarioCredenziali, user, attiva_criptazione, credenziali.Pincode, backEnd);
            }
        }
    }
}
