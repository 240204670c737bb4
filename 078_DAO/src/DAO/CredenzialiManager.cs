/*
 * Loads and saves a practitioner's credential records by combining two sources. The account
 * secrets (username, password, pin) come from EncryptedCredentialsWrapper, keyed by a project
 * name, a holder fiscal code and the current IMillewin user. Proxy settings, registration data and
 * other service options come from per-user or per-PC options read through GetOpzione and written
 * through SetOpzione. The getters merge both sources into one Credenziali, and the setters write
 * the same fields back under the same option keys. The "light" variants check the host's
 * Dparameters before the stored values. The locked state is detected by the stored password being
 * exactly "_BLOCKED".
 */
using Beans;
using DAO.Millewin;
using System;
using System.Security.Cryptography.X509Certificates;
using Utility;

namespace DAO
{
    public class CredenzialiManager : Beans.ICredenzialiManager
    {
        /// <summary>
        /// Host set once by the constructor; supplies the current user and the option store for
        /// every method that does not take its own IMillewin argument.
        /// </summary>
        private Elvetia.Millewin.Contract.IMillewin _millewin;

        public CredenzialiManager(Elvetia.Millewin.Contract.IMillewin millewin)
        {
            _millewin = millewin;
        }

        /// <summary>
        /// Builds the record in memory only, with no lookup. Every other text field is empty and
        /// the proxy is off.
        /// </summary>
        public Credenziali GetCredenziali(string username, string password)
        {
            return new Credenziali
            {
                Username = username,
                Password = password,
                Pincode = string.Empty,
                ProxyServer = string.Empty,
                ProxyUsername = string.Empty,
                ProxyPassword = string.Empty,
                ProxyEnabled = false,
                NumeroIscrizioneOrdine = string.Empty,
                UltimoLuogoFirma = string.Empty,
                ProvinciaIscrizioneAlbo = string.Empty,
                CodiceSpecializzazione = string.Empty
            };
        }

        /// <summary>
        /// Loads the stored credentials of the given project for the holder fiscal code, then
        /// overwrites the proxy and registration fields. Callers get only the account data,
        /// whatever values were stored for the others.
        /// </summary>
        public Credenziali GetCredenziali2(string project, string cod_fiscaleTitolare)
        {
            X509Certificate2 cert;
            Credenziali c = EncryptedCredentialsWrapper.GetCredenziali(project, false, cod_fiscaleTitolare, _millewin.User, out cert, "_uid", true);

            c.ProxyServer = string.Empty;
            c.ProxyUsername = string.Empty;
            c.ProxyPassword = string.Empty;
            c.ProxyEnabled = false;
            c.NumeroIscrizioneOrdine = string.Empty;
            c.UltimoLuogoFirma = string.Empty;
            c.ProvinciaIscrizioneAlbo = string.Empty;
            c.CodiceSpecializzazione = string.Empty;

            return c;
        }

        /// <summary>
        /// Removes the stored password for this project and holder, for the current user.
        /// </summary>
        public void DeletePassword(string project, string cod_fiscaleTitolare)
        {
            EncryptedCredentialsWrapper.DeletePassword(project, cod_fiscaleTitolare, _millewin.User);
        }

        /// <summary>
        /// Runs the full sogei load with CheckCnsMode set to true.
        /// </summary>
        public Credenziali GetCredenziali()
        {
            return GetCredenziali(true);
        }
        /// <summary>
        /// Loads the sogei credentials and fills in every related option. Defaults apply where an
        /// option is empty: sending to MELSARIX is disabled, the prognosis maximum is 10 days, and the
        /// yes/no flags default to false.
        /// </summary>
        public Credenziali GetCredenziali(bool CheckCnsMode)
        {
            X509Certificate2 cert;
            string val, sdays;
            // An empty fiscal code selects the current user's own sogei entry. CheckCnsMode is
            // passed through unchanged.
            Credenziali cred = EncryptedCredentialsWrapper.GetCredenziali("sogei", true, string.Empty, _millewin.User, out cert, "_uid", CheckCnsMode);

            // The renewal date and days are kept as raw strings. SetCredenziali and
            // SetCredenzialiTS write them back under the same keys.
            cred.DataRinnovo = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_datarinnovo");
            cred.GiorniAllaScadenza = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_days");

            // Proxy settings are per-PC options, not per-user ones.
            cred.ProxyServer = _millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyserver");
            cred.ProxyUsername = _millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyusername");
            cred.ProxyPassword = _millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxypassword");
            // ProxyEnabled is the negation of the stored "proxydisabled" flag. The second argument
            // is true when either the proxy username or the server is empty.
            cred.ProxyEnabled = !Utility.GenericUtils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxydisabled"), string.IsNullOrEmpty(cred.ProxyUsername) || string.IsNullOrEmpty(cred.ProxyServer));

            cred.NumeroIscrizioneOrdine = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "numero_iscrizione_albo");
            cred.UltimoLuogoFirma = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "luogo_ultima_firma_certificato");
            cred.ProvinciaIscrizioneAlbo = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "provincia_iscrizione_albo");
            cred.CodiceSpecializzazione = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "codice_specializzazione_1");

            // The raw value is read here so that an empty option can be replaced before parsing.
            val = _millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\sogei_disabilita_inviomef");
            cred.DisabilitaInvioMelsarix = GenericUtils.StrToYesNo(string.IsNullOrEmpty(val) ? "yes" : val);

            cred.UseSmartCard = GenericUtils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_usesmartcard"));
            cred.AskMailSmsInfo = GenericUtils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_sendmail"), false);

            sdays = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_maxdayprognosi");
            // Both empty and non-numeric text fall back to 10. For example, "abc" gives 10 and
            // "15" gives 15.
            cred.MaxDayPrognosi = string.IsNullOrEmpty(sdays) || !Utility.GenericUtils.IsNumeric(sdays) ? 10 : Convert.ToInt32(sdays);

            cred.CollabSendPrescr = GenericUtils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_collabsendprescr"), false);
            cred.RiproponiInps = GenericUtils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_riproponiinps"), false);

            // These two keys use lowercase "opzioni\\", unlike the proxy keys. SetCredenziali
            // writes them with the same casing, so both sides must change together.
            cred.StampaFasciaCRossa = GenericUtils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.Opzione_PC, "opzioni\\sogei_stpfasciac_rossa"), false);
            cred.StampaBarcode = GenericUtils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.Opzione_PC, "opzioni\\sogei_stpbarcode"), false);

            return cred;
        }

        /// <summary>
        /// Uses the IMillewin passed in, not the field. Each value is taken from the host's
        /// Dparameters when present, otherwise from the stored credentials and options. Only the
        /// account data, the smart card flag and the proxy are filled.
        /// </summary>
        public Credenziali GetCredenzialiLight(Elvetia.Millewin.Contract.IMillewin millewin)
        {
            Credenziali cred = getCredenzialiFromCache(millewin, "sogei", true);

            cred.UseSmartCard = GenericUtils.StrToYesNo(getValueFromCache(millewin, "sogei_usesmartcard", TipoOpzione.Opzione_Utente));

            cred.ProxyServer = getValueFromCache(millewin, "OPZIONI\\proxyserver", TipoOpzione.Opzione_PC);
            cred.ProxyUsername = getValueFromCache(millewin, "OPZIONI\\proxyusername", TipoOpzione.Opzione_PC);
            cred.ProxyPassword = getValueFromCache(millewin, "OPZIONI\\proxypassword", TipoOpzione.Opzione_PC);
            cred.ProxyEnabled = !Utility.GenericUtils.StrToYesNo(getValueFromCache(millewin, "OPZIONI\\proxydisabled", TipoOpzione.Opzione_PC),
                string.IsNullOrEmpty(cred.ProxyUsername) || string.IsNullOrEmpty(cred.ProxyServer));

            return cred;
        }

        /// <summary>
        /// Looks up projectId plus "_uid", "_pwd" and "_pin" in Dparameters; for example "sogei"
        /// gives "sogei_uid". If Dparameters is null, the ?. operator skips every lookup, all three
        /// stay null, and the stored credentials are loaded instead.
        /// </summary>
        private Credenziali getCredenzialiFromCache(Elvetia.Millewin.Contract.IMillewin millewin, string projectId, bool isPinRequired)
        {
            Credenziali _credenziali;
            /////// carica credenziali da MillewinCache, se presenti, per recuperare eventuali credenziali assieme alla presenza del pin
            Beans.Commons.QueueParameter queueAcceptedUid = null;
            Beans.Commons.QueueParameter queueAcceptedPwd = null;
            Beans.Commons.QueueParameter queueAcceptedPin = null;
            millewin.Dparameters?.TryGetValue($"{projectId}_uid", out queueAcceptedUid);
            millewin.Dparameters?.TryGetValue($"{projectId}_pwd", out queueAcceptedPwd);
            millewin.Dparameters?.TryGetValue($"{projectId}_pin", out queueAcceptedPin);
            // The cached values are used only when both username and password are present, and
            // also a pin when one is required. Otherwise the code falls back to the encrypted
            // store.
            if (queueAcceptedUid?.Value != null
                && queueAcceptedPwd?.Value != null
                && (!isPinRequired || queueAcceptedPin?.Value != null))
            {
                _credenziali = new Beans.Credenziali()
                {
                    Username = queueAcceptedUid.Value,
                    Password = queueAcceptedPwd.Value,
                    Pincode = queueAcceptedPin.Value
                };
            }
            else
            {
                X509Certificate2 user_cert;
                // Loads with an empty fiscal code, the current user's own entry. This call passes
                // no extra arguments, unlike GetCredenziali.
                _credenziali = DAO.Millewin.EncryptedCredentialsWrapper.GetCredenziali(projectId, isPinRequired, string.Empty, millewin.User, out user_cert);
            }
            return _credenziali;
        }

        /// <summary>
        /// Dparameters is keyed by the option name itself, such as "OPZIONI\\proxyserver". An entry
        /// with a null Value falls through to GetOpzione with the given option type.
        /// </summary>
        private string getValueFromCache(Elvetia.Millewin.Contract.IMillewin millewin, string paramName, Beans.TipoOpzione options)
        {
            if (millewin.Dparameters != null && millewin.Dparameters.ContainsKey(paramName) && millewin.Dparameters[paramName].Value != null)
            {
                return millewin.Dparameters[paramName].Value;
            }
            else
            {
                return millewin.GetOpzione(options, paramName);
            }
        }

        /// <summary>
        /// Bypasses Dparameters and loads by the practitioner's fiscal code. Only the proxy and
        /// smart card fields are set on top of the stored account data.
        /// </summary>
        public Credenziali GetCredenzialiLight(Elvetia.Millewin.Contract.IMillewin millewin, Beans.User professionista)
        {
            X509Certificate2 cert;
            Credenziali cred = EncryptedCredentialsWrapper.GetCredenziali("sogei", true, professionista.CodiceFiscale, millewin.User, out cert);

            cred.ProxyServer = millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyserver");
            cred.ProxyUsername = millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyusername");
            cred.ProxyPassword = millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxypassword");
            cred.ProxyEnabled = !Utility.GenericUtils.StrToYesNo(millewin.GetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxydisabled"), string.IsNullOrEmpty(cred.ProxyUsername) || string.IsNullOrEmpty(cred.ProxyServer));

            cred.UseSmartCard = GenericUtils.StrToYesNo(millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_usesmartcard"));

            return cred;
        }

        /// <summary>
        /// Writes only the four proxy keys. ProxyEnabled is stored inverted as "proxydisabled",
        /// matching the read in the getters.
        /// </summary>
        public void SetCredenzialiProxy(Credenziali cred)
        {
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyserver", cred.ProxyServer);
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyusername", cred.ProxyUsername);
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxypassword", cred.ProxyPassword);
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxydisabled", Utility.GenericUtils.YesNoToStr(!cred.ProxyEnabled));
        }

        /// <summary>
        /// Writes options only. Username, password and pin are not saved here; SetCredenzialiTS
        /// saves those.
        /// </summary>
        public void SetCredenziali(Credenziali cred)
        {
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_datarinnovo", cred.DataRinnovo);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_days", cred.GiorniAllaScadenza);

            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyserver", cred.ProxyServer);
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxyusername", cred.ProxyUsername);
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxypassword", cred.ProxyPassword);
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "OPZIONI\\proxydisabled", Utility.GenericUtils.YesNoToStr(!cred.ProxyEnabled));

            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "numero_iscrizione_albo", cred.NumeroIscrizioneOrdine);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "luogo_ultima_firma_certificato", cred.UltimoLuogoFirma);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "provincia_iscrizione_albo", cred.ProvinciaIscrizioneAlbo);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "codice_specializzazione_1", cred.CodiceSpecializzazione);

            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_usesmartcard", Utility.GenericUtils.YesNoToStr(cred.UseSmartCard));
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_sendmail", Utility.GenericUtils.YesNoToStr(cred.AskMailSmsInfo));
            // Stored as decimal text, which the IsNumeric check in GetCredenziali reads back.
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_maxdayprognosi", cred.MaxDayPrognosi.ToString());
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_collabsendprescr", Utility.GenericUtils.YesNoToStr(cred.CollabSendPrescr));
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_riproponiinps", Utility.GenericUtils.YesNoToStr(cred.RiproponiInps));

            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "opzioni\\sogei_stpfasciac_rossa", Utility.GenericUtils.YesNoToStr(cred.StampaFasciaCRossa));
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "opzioni\\sogei_stpbarcode", Utility.GenericUtils.YesNoToStr(cred.StampaBarcode));
            _millewin.SetOpzione(TipoOpzione.Opzione_PC, "opzioni\\sogei_disabilita_inviomef", Utility.GenericUtils.YesNoToStr(cred.DisabilitaInvioMelsarix));

        }

        public void SetCredenzialiTS(Credenziali cred)
        {
            // The secret is saved first, with an empty fiscal code, then the renewal date and days
            // are saved as user options.
            EncryptedCredentialsWrapper.SetCredenziali("sogei", true, string.Empty, _millewin.User, cred, null);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_datarinnovo", cred.DataRinnovo);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_days", cred.GiorniAllaScadenza);
        }
        public void SetCredenzialiTS(Credenziali cred, Beans.User professionista)
        {
            // Same as the overload above, but the secret is keyed by the practitioner's fiscal
            // code.
            EncryptedCredentialsWrapper.SetCredenziali("sogei", true, professionista.CodiceFiscale, _millewin.User, cred, null);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_datarinnovo", cred.DataRinnovo);
            _millewin.SetOpzione(TipoOpzione.Opzione_Utente, "sogei_days", cred.GiorniAllaScadenza);
        }

        /// <summary>
        /// Each Lock overload forwards to LockPassword. They differ only in the project name,
        /// fiscal code and host user used; this one uses "sogei", an empty fiscal code and the
        /// field's user.
        /// </summary>
        public void LockCredenzialiTS()
        {
            EncryptedCredentialsWrapper.LockPassword("sogei", string.Empty, _millewin.User);
        }
        public void LockCredenzialiTS(Beans.User professionista)
        {
            EncryptedCredentialsWrapper.LockPassword("sogei", professionista.CodiceFiscale, _millewin.User);
        }
        public void LockCredenzialiTS(Elvetia.Millewin.Contract.IMillewin millewin, Beans.User professionista)
        {
            EncryptedCredentialsWrapper.LockPassword("sogei", professionista.CodiceFiscale, millewin.User);
        }
        public void LockCredenziali(string projectId, Elvetia.Millewin.Contract.IMillewin millewin, Beans.User professionista)
        {
            EncryptedCredentialsWrapper.LockPassword(projectId, professionista.CodiceFiscale, millewin.User);
        }
        /// <summary>
        /// Exact, case-sensitive comparison with the marker. "_blocked" is not treated as locked.
        /// </summary>
        public static bool CredenzialiTSLocked(string sogei_pwd)
        {
            return sogei_pwd == "_BLOCKED";
        }

        public bool CredenzialiTSLocked()
        {

            return EncryptedCredentialsWrapper.GetPassword("sogei", string.Empty, _millewin.User) == "_BLOCKED";
        }
        public bool CredenzialiTSLocked(Beans.User professionista)
        {
            return EncryptedCredentialsWrapper.GetPassword("sogei", professionista.CodiceFiscale, _millewin.User) == "_BLOCKED";
        }

        public bool CredenzialiTSLocked(Elvetia.Millewin.Contract.IMillewin millewin)
        {
            return EncryptedCredentialsWrapper.GetPassword("sogei", string.Empty, millewin.User) == "_BLOCKED";
        }
        /// <summary>
        /// A non-null "sogei_pwd" entry in Dparameters decides the result without reading the
        /// store, and the practitioner's fiscal code is then unused. A missing or null entry falls
        /// back to the stored password.
        /// </summary>
        public bool CredenzialiTSLocked(Elvetia.Millewin.Contract.IMillewin millewin, Beans.User professionista)
        {
            if (millewin.Dparameters != null && millewin.Dparameters.ContainsKey("sogei_pwd"))
            {
                Beans.Commons.QueueParameter queueAcceptedValue = millewin.Dparameters["sogei_pwd"];
                if (queueAcceptedValue != null)
                {
                    return queueAcceptedValue.Value == "_BLOCKED";
                }
            }
            return EncryptedCredentialsWrapper.GetPassword("sogei", professionista.CodiceFiscale, millewin.User) == "_BLOCKED";
        }

        /// <summary>
        /// Checks any project's password for the host user, with an empty fiscal code.
        /// </summary>
        public bool CredenzialiLocked(Elvetia.Millewin.Contract.IMillewin millewin, string projectId)
        {
            return EncryptedCredentialsWrapper.GetPassword(projectId, string.Empty, millewin.User) == "_BLOCKED";
        }

        public void LockCredenzialiTS(Elvetia.Millewin.Contract.IMillewin millewin)
        {
            EncryptedCredentialsWrapper.LockPassword("sogei", string.Empty, millewin.User);
        }

        public bool GetSogeiSendMail()
        {
            String val = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_sendmail");
            // False is passed as the fallback for an unset option.
            return GenericUtils.StrToYesNo(val, false);
        }

        public int GetSogeiMaxGGPrognosi()
        {
            String val = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_maxdayprognosi");
            // Null or empty gives 10. Any other text is parsed by Convert.ToInt32 as it is.
            if (!string.IsNullOrEmpty(val))
                return Convert.ToInt32(val);
            return 10;
        }

        public bool GetSogeiRiproponiCertificato()
        {
            String val = _millewin.GetOpzione(TipoOpzione.Opzione_Utente, "sogei_riproponiinps");
            return GenericUtils.StrToYesNo(val, false);
        }
    }
}
