using System;
using System.Linq;
using Beans;
using Elvetia.Millewin.Contract;
using MilleBridge;
using Utility;

namespace DAO
{
    /// <summary>
    /// Sign-in of a host-program user for the programs that work beside it (queue consumer, ACN,
    /// IVAQ, certificate profiles), written from its callers: bAccept checks the user's password
    /// (MillepatPorting.Connetti) and, unless switched off, the user's role and licences, and sets
    /// Globals.User; ControlloLicenza tells whether a licensed project (GestoreProgetti) is active
    /// for a fiscal code; UpdateIllnessCertificateCount keeps the number of certificates sent
    /// without licence among the user's options.
    /// </summary>
    public class LoginManager : IDisposable
    {
        public const string LICENSE_NAME = "integrazione_sogei";
        public const string LICENSE_NAME_ONLY_INPS = "integrazione_sogei_inps";
        private const string LICENSE_NAME_ONLY_MELSARIX = "integrazione_sogei_melsarix";
        internal const string CERTIFICATE_COUNT_OPTION = "progressivo_invio_certificati";

        private readonly IMillewin millewin;
        private DBConnectionParams backEnd;

        public LoginManager(IMillewin millewin)
        {
            this.millewin = millewin;
        }

        /// <summary>When true (the default) a user with none of the licences is refused.</summary>
        public bool ValidateLicense { get; set; } = true;

        /// <summary>When true (the default) only titolari and sostituti are let in.</summary>
        public bool ValidateRole { get; set; } = true;

        private DBConnectionParams BackEnd
        {
            get { return backEnd ?? (backEnd = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())); }
        }

        public bool bAccept(string username, string password, ref string errorMessage, DBConnectionParams backEnd)
        {
            if (backEnd != null)
            {
                this.backEnd = backEnd;
            }
            User user = MillepatPorting.Connetti(username, password, BackEnd);
            if (user == null)
            {
                errorMessage = "Nome utente o password non validi";
                return false;
            }
            if (ValidateRole && user.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Titolare && user.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Sostituto)
            {
                errorMessage = "Il profilo dell'utente " + username + " non è abilitato";
                return false;
            }

            var acnUser = new ACNUser(user);
            if (ValidateLicense)
            {
                acnUser.HaLicenza = ControlloLicenza(user.CodiceFiscale, LICENSE_NAME);
                acnUser.HaLicenza_solo_inps = ControlloLicenza(user.CodiceFiscale, LICENSE_NAME_ONLY_INPS);
                acnUser.HaLicenza_solo_melsarix = ControlloLicenza(user.CodiceFiscale, LICENSE_NAME_ONLY_MELSARIX);
                if (!acnUser.HaLicenza && !acnUser.HaLicenza_solo_inps && !acnUser.HaLicenza_solo_melsarix)
                {
                    errorMessage = "Nessuna licenza attiva per " + user.CodiceFiscale;
                    return false;
                }
            }
            acnUser.PuoEntrare = true;
            using (var storage = new MilleDbStorage(BackEnd))
            {
                string count = storage.GetGenericUserOpzioni(user.IdMw.IdStr).FirstOrDefault(o => o.opzione == CERTIFICATE_COUNT_OPTION)?.valore;
                int.TryParse(count, out int sent);
                acnUser.ProgressivoInvioCertMalattia = sent;
                acnUser.ProgressivoInvioCertInvalidita = sent;
            }
            Globals.User = acnUser;
            errorMessage = string.Empty;
            return true;
        }

        /// <summary>Whether the licence (a project name, any case) is among the active projects of the fiscal code; any failure counts as not licensed.</summary>
        public bool ControlloLicenza(string codiceFiscale, string licenza)
        {
            try
            {
                return millewin.GetListaProgetti(codiceFiscale).Contains(licenza.ToLower());
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>Keeps the number of certificates the signed-in user has sent without licence.</summary>
        public void UpdateIllnessCertificateCount(int count)
        {
            using (var storage = new MilleDbStorage(BackEnd))
            {
                storage.SetUserOpzioni(Globals.User.IdMw.IdStr, count.ToString(), CERTIFICATE_COUNT_OPTION);
            }
        }

        public void Dispose()
        {
        }
    }
}
