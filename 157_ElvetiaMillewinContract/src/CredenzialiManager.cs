/*
 * Reads and writes a practitioner's credentials and related settings as named options through an
 * IMillewin store, mapping each Credenziali property to a key in either the VerbaleMisto or the
 * ClientMille option group. The writers are split: SetCredenziali stores proxy, registration and
 * printing preferences, SetCredenzialiProxy stores only the proxy, and SetCredenzialiTS stores
 * login, password, PIN and renewal data, while GetCredenziali reads all of them back. Booleans are
 * stored as strings through Utils.YesNoToStr and read back with Utils.StrToYesNo, and the proxy
 * state is kept inverted under proxydisabled. Locking replaces the stored sogei_pwd with the
 * marker "_BLOCKED", which the CredenzialiTSLocked overloads test for. Overloads taking a User go
 * through the professional-prefixed option calls, and overloads taking an IMillewin use it instead
 * of the constructor's instance.
 */
using System;
using Beans;

namespace Elvetia.Millewin.Contract
{
	public class CredenzialiManager : ICredenzialiManager
	{
		/// <summary>
		/// Keeps the store used by every method that has no IMillewin parameter; a null argument is
		/// accepted here and only fails with a NullReferenceException when such a method runs.
		/// </summary>
		public CredenzialiManager(IMillewin millewin)
		{
			_millewin = millewin;
		}
		
		
		#region Metodi mancanti


		#region Credenziali che posso impostare io como utente

		/// <summary>
		/// Writes only the four proxy keys, the same ones SetCredenziali writes; ProxyEnabled is
		/// negated before storing, so an enabled proxy is saved as the "no" string under
		/// proxydisabled.
		/// </summary>
		public void SetCredenzialiProxy (Credenziali cred)
		{
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxyserver",cred.ProxyServer);
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxyusername",cred.ProxyUsername);
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxypassword",cred.ProxyPassword);
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxydisabled",Utils.YesNoToStr(!cred.ProxyEnabled));

		}

		public void SetCredenziali (Credenziali cred)
		{
			// Renewal date and days to expiry are written here as in SetCredenzialiTS, but
			// username, password and PIN are not, so saving through this method leaves the login
			// untouched.
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_datarinnovo",cred.DataRinnovo);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_days",cred.GiorniAllaScadenza);

			//indirizzo ip del Proxy
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxyserver",cred.ProxyServer);
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxyusername",cred.ProxyUsername);
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxypassword",cred.ProxyPassword);
			_millewin.SetOpzione (TipoOpzione.ClientMille,"OPZIONI\\proxydisabled",Utils.YesNoToStr(!cred.ProxyEnabled));

			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"numero_iscrizione_albo", cred.NumeroIscrizioneOrdine);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"luogo_ultima_firma_certificato", cred.UltimoLuogoFirma);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"provincia_iscrizione_albo", cred.ProvinciaIscrizioneAlbo);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"codice_specializzazione_1", cred.CodiceSpecializzazione);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_usesmartcard", Utils.YesNoToStr(cred.UseSmartCard));
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_sendmail", Utils.YesNoToStr(cred.AskMailSmsInfo));
            // Stored as decimal text; GetCredenziali and GetSogeiMaxGGPrognosi parse it back with
            // Convert.ToInt32.
            _millewin.SetOpzione(TipoOpzione.VerbaleMisto, "sogei_maxdayprognosi", cred.MaxDayPrognosi.ToString());
            _millewin.SetOpzione(TipoOpzione.VerbaleMisto, "sogei_collabsendprescr", Utils.YesNoToStr(cred.CollabSendPrescr));
            _millewin.SetOpzione(TipoOpzione.VerbaleMisto, "sogei_riproponiinps", Utils.YesNoToStr(cred.RiproponiInps));
			// These three ClientMille keys use the lowercase "opzioni\\" prefix, while the proxy
			// keys use "OPZIONI\\"; the readers in GetCredenziali use the same spellings as
			// written here.
			_millewin.SetOpzione (TipoOpzione.ClientMille,"opzioni\\sogei_stpfasciac_rossa",Utils.YesNoToStr(cred.StampaFasciaCRossa));
            _millewin.SetOpzione(TipoOpzione.ClientMille, "opzioni\\sogei_stpbarcode", Utils.YesNoToStr(cred.StampaBarcode));
            _millewin.SetOpzione(TipoOpzione.ClientMille, "opzioni\\sogei_disabilita_inviomef", Utils.YesNoToStr(cred.DisabilitaInvioMelsarix));
		}

		/// <summary>
		/// Overwrites the login under the fixed global keys, including a "_BLOCKED" marker left by
		/// LockCredenzialiTS, so calling this with a real password unlocks the credentials again.
		/// </summary>
		public void SetCredenzialiTS(Credenziali cred)
		{
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_uid",cred.Username);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_pwd",cred.Password);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_pin",cred.Pincode);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_datarinnovo",cred.DataRinnovo);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_days",cred.GiorniAllaScadenza);
		}

		/// <summary>
		/// Login, password and PIN go through the professional-prefixed setter, while renewal date
		/// and days stay on the shared global keys, so every professional shares one renewal value.
		/// </summary>
		public void SetCredenzialiTS(Credenziali cred, User professionista)
		{
			_millewin.SetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_uid", TipoOpzione.VerbaleMisto, cred.Username);
			_millewin.SetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_pwd", TipoOpzione.VerbaleMisto, cred.Password);
			_millewin.SetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_pin", TipoOpzione.VerbaleMisto, cred.Pincode);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_datarinnovo",cred.DataRinnovo);
			_millewin.SetOpzione (TipoOpzione.VerbaleMisto,"sogei_days",cred.GiorniAllaScadenza);
		}

		#endregion

		#region Lock delle TS

		/// <summary>
		/// Locking overwrites the stored password itself with the marker, so the real password is
		/// gone and must be stored again through SetCredenzialiTS.
		/// </summary>
		public void LockCredenzialiTS()
		{
			_millewin.SetOpzione(TipoOpzione.VerbaleMisto,"sogei_pwd","_BLOCKED");
		}

		public void LockCredenzialiTS(User professionista)
		{
			_millewin.SetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_pwd", TipoOpzione.VerbaleMisto, "_BLOCKED");
        }

        /// <summary>
        /// Same as the User overload, but it acts on the given store rather than on _millewin.
        /// </summary>
        public void LockCredenzialiTS(IMillewin millewin, User professionista)
        {
            millewin.SetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_pwd", TipoOpzione.VerbaleMisto, "_BLOCKED");
        }

        /// <summary>
        /// Any VerbaleMisto key can be blocked this way; CredenzialiLocked checks the same key for
        /// the marker.
        /// </summary>
        public void LockCredenziali(IMillewin millewin, string opzione)
        {
            millewin.SetOpzione(TipoOpzione.VerbaleMisto, opzione, "_BLOCKED");
        }

		/// <summary>
		/// Checks a value that has already been read; the comparison is exact and case-sensitive,
		/// so null or "_blocked" give false.
		/// </summary>
		public static bool CredenzialiTSLocked(string sogei_pwd)
		{
			return ( sogei_pwd == "_BLOCKED" ) ;
		}

		public bool CredenzialiTSLocked()
		{
			return ( _millewin.GetOpzione(TipoOpzione.VerbaleMisto,"sogei_pwd")=="_BLOCKED" );
		}

		public bool CredenzialiTSLocked(User professionista)
		{
			return ( _millewin.GetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista,"sogei_pwd", TipoOpzione.VerbaleMisto)=="_BLOCKED" );
		}

        public bool CredenzialiTSLocked(IMillewin millewin)
        {
            return (millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_pwd") == "_BLOCKED");
        }

        /// <summary>
        /// A cached sogei_pwd entry in Dparameters takes precedence: when the entry holds a
        /// non-null QueueParameter, its value alone decides and professionista is not consulted.
        /// Only when the dictionary is null, lacks the key or holds null does the method fall back
        /// to the professional-prefixed lookup.
        /// </summary>
        public bool CredenzialiTSLocked(IMillewin millewin, User professionista)
        {
            if (millewin.Dparameters != null)
            {
                if (millewin.Dparameters.ContainsKey("sogei_pwd"))
                {
                    Beans.Commons.QueueParameter qParam = millewin.Dparameters["sogei_pwd"];
                    if (qParam != null)
                    {
                        string val = qParam.Value;

                        return val == "_BLOCKED";
                    }
                }
            }
            return (millewin.GetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_pwd", TipoOpzione.VerbaleMisto) == "_BLOCKED");
        }
        
        public bool CredenzialiLocked(IMillewin millewin, string opzione)
        {
            return (millewin.GetOpzione(TipoOpzione.VerbaleMisto, opzione) == "_BLOCKED");
        }

		public void LockCredenzialiTS(IMillewin millewin)
		{
			millewin.SetOpzione(TipoOpzione.VerbaleMisto,"sogei_pwd","_BLOCKED");
		}

	    #endregion
    

		public bool GetSogeiSendMail() 
		{
			return Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.VerbaleMisto,"sogei_sendmail"),false);
		}

        /// <summary>
        /// Null or empty gives the default of 10, and any other text is parsed with
        /// Convert.ToInt32, so "15" gives 15 and non-numeric text throws a FormatException.
        /// </summary>
        public int GetSogeiMaxGGPrognosi()
        {
            string tmp = _millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_maxdayprognosi");
            if (tmp != null && tmp != "")
                return Convert.ToInt32(tmp);
            return 10;
        }

        public bool GetSogeiRiproponiCertificato()
        {
            return Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_riproponiinps"),false);
        }

        #endregion Metodi mancanti

        /// <summary>
        /// Builds credentials from the arguments alone without reading the store; each other string
        /// field listed is set to empty and the proxy is disabled.
        /// </summary>
        public Credenziali GetCredenziali(string username, string password)
        {
            Credenziali ret = new Credenziali();

            ret.Username = username;
            ret.Password = password;
            ret.Pincode = string.Empty;
            ret.ProxyServer = string.Empty;
            ret.ProxyUsername = string.Empty;
            ret.ProxyPassword = string.Empty;
            ret.ProxyEnabled = false;
            ret.NumeroIscrizioneOrdine = string.Empty;
            ret.UltimoLuogoFirma = string.Empty;
            ret.ProvinciaIscrizioneAlbo = string.Empty;
            ret.CodiceSpecializzazione = string.Empty;

            return ret;
        }

        /// <summary>
        /// Keys are built as code, project and suffix: with cod_fiscaleTitolate "X" and project "p"
        /// the username key is "X_p_uid", and with a null or empty code it is just "p_uid". Only
        /// username and password come from the store.
        /// </summary>
        public Credenziali GetCredenziali2(string project, string cod_fiscaleTitolate)
        {
            Credenziali ret = new Credenziali();

            if (!string.IsNullOrEmpty(cod_fiscaleTitolate))
                cod_fiscaleTitolate += "_";

            ret.Username = _millewin.GetOpzione(TipoOpzione.VerbaleMisto, cod_fiscaleTitolate + project + "_uid");
            ret.Password = _millewin.GetOpzione(TipoOpzione.VerbaleMisto, cod_fiscaleTitolate + project + "_pwd");
            ret.Pincode = string.Empty;
            ret.ProxyServer = string.Empty;
            ret.ProxyUsername = string.Empty;
            ret.ProxyPassword = string.Empty;
            ret.ProxyEnabled = false;
            ret.NumeroIscrizioneOrdine = string.Empty;
            ret.UltimoLuogoFirma = string.Empty;
            ret.ProvinciaIscrizioneAlbo = string.Empty;
            ret.CodiceSpecializzazione = string.Empty;

            return ret;
        }

        /// <summary>
        /// Uses the same key scheme as GetCredenziali2, but it only clears the password by writing
        /// an empty string and leaves the username key unchanged.
        /// </summary>
        public void SetCredenziali2(string project, string cod_fiscaleTitolate)
        {
            if (!string.IsNullOrEmpty(cod_fiscaleTitolate))
                cod_fiscaleTitolate += "_";

            _millewin.SetOpzione(TipoOpzione.VerbaleMisto, cod_fiscaleTitolate + project + "_pwd", string.Empty);
        }

		/// <summary>
		/// Reads back every key written by SetCredenziali and SetCredenzialiTS from the
		/// constructor's store, and ignores any Dparameters cache.
		/// </summary>
		public Credenziali GetCredenziali()
		{
			Credenziali cred= new Credenziali();

			cred.Username = _millewin.GetOpzione(TipoOpzione.VerbaleMisto,"sogei_uid");
			cred.Password = _millewin.GetOpzione(TipoOpzione.VerbaleMisto,"sogei_pwd");
			cred.Pincode = _millewin.GetOpzione(TipoOpzione.VerbaleMisto,"sogei_pin");
			cred.DataRinnovo = _millewin.GetOpzione (TipoOpzione.VerbaleMisto,"sogei_datarinnovo");
            cred.GiorniAllaScadenza = _millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_days");

			//indirizzo ip del Proxy
			cred.ProxyServer = _millewin.GetOpzione(TipoOpzione.ClientMille,"OPZIONI\\proxyserver");
			cred.ProxyUsername = _millewin.GetOpzione(TipoOpzione.ClientMille,"OPZIONI\\proxyusername");
			cred.ProxyPassword = _millewin.GetOpzione(TipoOpzione.ClientMille,"OPZIONI\\proxypassword");
			// Inverts the stored proxydisabled flag back into ProxyEnabled; the second argument
			// given to StrToYesNo is true when the proxy username or server is empty.
			cred.ProxyEnabled = ( ! Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.ClientMille,"OPZIONI\\proxydisabled"),(String.IsNullOrEmpty(cred.ProxyUsername) || String.IsNullOrEmpty(cred.ProxyServer))) );
			
			cred.NumeroIscrizioneOrdine = _millewin.GetOpzione (TipoOpzione.VerbaleMisto,"numero_iscrizione_albo");
			cred.UltimoLuogoFirma = _millewin.GetOpzione (TipoOpzione.VerbaleMisto,"luogo_ultima_firma_certificato");
			cred.ProvinciaIscrizioneAlbo = _millewin.GetOpzione (TipoOpzione.VerbaleMisto,"provincia_iscrizione_albo");
			cred.CodiceSpecializzazione = _millewin.GetOpzione (TipoOpzione.VerbaleMisto,"codice_specializzazione_1");

			string disable = _millewin.GetOpzione(TipoOpzione.ClientMille,"OPZIONI\\sogei_disabilita_inviomef");
			// An empty or missing option is read as "yes", so sending to MELSARIX is disabled unless
			// the option says otherwise.
			cred.DisabilitaInvioMelsarix = Utils.StrToYesNo(string.IsNullOrEmpty(disable) ? "yes" : disable, false);


			cred.UseSmartCard = Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.VerbaleMisto,"sogei_usesmartcard"),false);
			cred.AskMailSmsInfo = Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.VerbaleMisto,"sogei_sendmail"),false);
            string s = _millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_maxdayprognosi");
            // Applies the same default of 10 and the same parsing as GetSogeiMaxGGPrognosi.
            cred.MaxDayPrognosi = string.IsNullOrEmpty(s) ? 10 : Convert.ToInt32(s);
            cred.CollabSendPrescr = Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_collabsendprescr"), false);
            cred.RiproponiInps = Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_riproponiinps"), false);
			cred.StampaFasciaCRossa = Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.ClientMille,"opzioni\\sogei_stpfasciac_rossa"),false);
            cred.StampaBarcode = Utils.StrToYesNo(_millewin.GetOpzione(TipoOpzione.ClientMille, "opzioni\\sogei_stpbarcode"), false);

            return cred;
		}

        #region

        /// <summary>
        /// Uses the in-memory Dparameters entry when the dictionary exists, has the key and the
        /// entry's Value is non-null; otherwise it reads the given option group. A cached empty
        /// string is still returned from the cache and does not fall through.
        /// </summary>
        private string getValueFromCache(IMillewin millewin, string paramName, TipoOpzione options)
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
        /// Reads only the login, smart-card and proxy fields, each through getValueFromCache, so
        /// values held in Dparameters override the stored options; the other fields keep
        /// Credenziali's defaults.
        /// </summary>
        public Credenziali GetCredenzialiLight(IMillewin millewin)
        {
            Credenziali cred = new Credenziali();

            cred.Username = getValueFromCache(millewin, "sogei_uid", TipoOpzione.VerbaleMisto);
            cred.Password = getValueFromCache(millewin, "sogei_pwd", TipoOpzione.VerbaleMisto);
            cred.Pincode = getValueFromCache(millewin,"sogei_pin",TipoOpzione.VerbaleMisto);
            cred.UseSmartCard = Utils.StrToYesNo(getValueFromCache(millewin, "sogei_usesmartcard", TipoOpzione.VerbaleMisto), false);

            //indirizzo ip del Proxy
            cred.ProxyServer = getValueFromCache(millewin,"OPZIONI\\proxyserver",TipoOpzione.ClientMille);
            cred.ProxyUsername = getValueFromCache(millewin,"OPZIONI\\proxyusername",TipoOpzione.ClientMille); 
            cred.ProxyPassword = getValueFromCache(millewin,"OPZIONI\\proxypassword",TipoOpzione.ClientMille); 
            cred.ProxyEnabled = (!Utils.StrToYesNo(getValueFromCache(millewin, "OPZIONI\\proxydisabled", TipoOpzione.ClientMille), (String.IsNullOrEmpty(cred.ProxyUsername) || String.IsNullOrEmpty(cred.ProxyServer))));

            return cred;
        }

        /// <summary>
        /// Login fields use the prefixed lookup, while the proxy and smart-card fields use the
        /// global keys, all read straight from the store without the Dparameters cache.
        /// </summary>
        public Credenziali GetCredenzialiLight(IMillewin millewin, User professionista)
        {
            Credenziali cred = new Credenziali();

            cred.Username = millewin.GetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_uid", TipoOpzione.VerbaleMisto);
            cred.Password = millewin.GetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_pwd", TipoOpzione.VerbaleMisto);
            cred.Pincode = millewin.GetOpzioneConNomeEventualmentePrefissatoConProfessionista(professionista, "sogei_pin", TipoOpzione.VerbaleMisto);

            //indirizzo ip del Proxy
            cred.ProxyServer = millewin.GetOpzione(TipoOpzione.ClientMille, "OPZIONI\\proxyserver");
            cred.ProxyUsername = millewin.GetOpzione(TipoOpzione.ClientMille, "OPZIONI\\proxyusername");
            cred.ProxyPassword = millewin.GetOpzione(TipoOpzione.ClientMille, "OPZIONI\\proxypassword");
            cred.ProxyEnabled = (!Utils.StrToYesNo(millewin.GetOpzione(TipoOpzione.ClientMille, "OPZIONI\\proxydisabled"), (String.IsNullOrEmpty(cred.ProxyUsername) || String.IsNullOrEmpty(cred.ProxyServer))));

            cred.UseSmartCard = Utils.StrToYesNo(millewin.GetOpzione(TipoOpzione.VerbaleMisto, "sogei_usesmartcard"), false);

            return cred;
        }

        #endregion


        /// <summary>
        /// Assigned once by the constructor and read by every method that lacks an IMillewin
        /// parameter.
        /// </summary>
        IMillewin _millewin=null;
	}

}
