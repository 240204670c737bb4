/*
 * Gates certificate and MELSARIX features for the signed-in user. It combines the licence flags on
 * Globals.User, the embedded flag given to the constructor, licence checks made through
 * short-lived LoginManager instances, and the user's projects and project attributes from the
 * IMillewin component. It also uses the version text returned by millecab.dll. Each MELSARIX
 * Available property runs the same pipeline: a licence gate, a refusal when the INTEGRAZIONE_SOLE
 * licence is present, then either a scan of per-project attributes or a fixed list of refusing
 * project names, chosen by that version. The CanMake methods decide per patient from the user's
 * role and the counters that the Increment methods advance.
 */
using log4net;
using System;
using System.Collections.Generic;

namespace DAO
{
    /// <summary>
    /// Decides which certificate and MELSARIX features the current user may see (Available) or use
    /// (Enabled), reading the licence flags on Globals.User, the embedded flag and the active
    /// projects. Each property queries the project component on every read, so callers should not
    /// read them in tight loops.
    /// </summary>
    public class ProfileManager : IDisposable
    {
        #region Private members

        private static readonly ILog logger = LogManager.GetLogger(typeof(ProfileManager));

        /// <summary>
        /// Source of project lists, project attributes and journal options, and the component
        /// handed to every LoginManager created here; it is kept as given and never replaced.
        /// </summary>
        private Elvetia.Millewin.Contract.IMillewin millewin;
        /// <summary>
        /// Stays false when the one-argument constructor is used. When true it satisfies every
        /// licence gate in this class on its own, and makes both CanMake methods return true
        /// without looking at the patient.
        /// </summary>
        private bool _bIsEmbeddedInMillewin;

        /// <summary>
        /// The returned pointer is read by new string(sbyte*) as a null-terminated 8-bit string, so
        /// the text ends at the first zero byte.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("millecab.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        private static extern unsafe sbyte* millecab_get_item_string(string parametro, int tipo, string valore);

        #endregion

        /// <summary>
        /// These names are matched with List&lt;string&gt;.Contains and !=, which are exact,
        /// case-sensitive comparisons, so a project name differing only in case does not match.
        /// </summary>
        private const string INTEGRAZIONE_SOLE = "integrazione_sole";
        private const string INTEGRAZIONE_SISS = "integrazione_siss";
        private const string INTEGRAZIONE_SIST = "Integrazione_Telbelia";
        private const string INTEGRAZIONE_MEDIR = "integrazione_lanvedor";
        private const string INTEGRAZIONE_TOSCANA = "integrazione_toscana";
        private const string INTEGRAZIONE_DOGE = "integrazione_doge";
        private const string INTEGRAZIONE_PADOVA15 = "integrazione_pd_ulss15";
        private const string INTEGRAZIONE_PADOVA16 = "integrazione_pd_ulss16";
        private const string INTEGRAZIONE_AMPERE = "Integrazione_quavetia";
        private const string INTEGRAZIONE_UMBRIA = "integrazione_webred2";
        /// <summary>
        /// These three SOGEI names are skipped by the attribute scans below, so their project
        /// attributes never refuse a feature.
        /// </summary>
        private const string INTEGRAZIONE_SOGEI = "integrazione_sogei";
        private const string INTEGRAZIONE_SOGEI_INPS = "integrazione_sogei_inps";
        private const string INTEGRAZIONE_SOGEI_MELSARIX = "integrazione_sogei_melsarix";
        private const string INTEGRAZIONE_SAL = "integrazione_obdalin";

        #region Ctors

        /// <summary>
        /// Returns the raw version text from millecab.dll. Callers parse it with Convert.ToInt32,
        /// so a non-numeric answer throws FormatException out of the MELSARIX properties.
        /// </summary>
        public static string GetMilleCabVersion()
        {

            unsafe
            {
                // The native call runs on every use; nothing is cached, so each MELSARIX property
                // read repeats it once.
                return new string(millecab_get_item_string("sys_versione", 1, "versione"));
            }

        }
        /// <summary>
        /// Leaves the embedded flag false, so decisions rest only on the user's licences and
        /// projects.
        /// </summary>
        public ProfileManager(Elvetia.Millewin.Contract.IMillewin Millewin)
        {
            this.millewin = Millewin;
        }

        public ProfileManager(Elvetia.Millewin.Contract.IMillewin Millewin, bool IsEmbeddedInMillewin)
        {
            this.millewin = Millewin;
            _bIsEmbeddedInMillewin = IsEmbeddedInMillewin;
        }
        #endregion


        #region Public properties

        /// <summary>
        /// True if at least one product is licensed to operate on illnes certificates
        /// </summary>
        public bool IsCertMalAvailable
        {
            get
            {
                // Only flags are read here, with no licence-manager or project query, so this
                // property costs nothing beyond reading Globals.User.
                return
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza ||
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_inps ||
                    this._bIsEmbeddedInMillewin;

            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on INVALIDITA' certificates
        /// </summary>
        public bool IsCertInvaliditaAvailable
        {
            get
            {
                // Same rule as IsCertMalAvailable; changing one without the other makes the two
                // certificate kinds diverge.
                return
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza ||
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_inps ||
                    this._bIsEmbeddedInMillewin;
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsScanMelsarixAvailable
        {
            get
            {
                // Without the full licence, the MELSARIX-only licence or embedding there is no MELSARIX
                // access, and the later licence-manager and project lookups are skipped.
                if (!Elvetia.Millewin.Contract.Globals.User.HaLicenza && !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix && !this._bIsEmbeddedInMillewin)
                {
                    return false;
                }

                //INTEGRAZIONE_SOLE verifico abilitazione che passa da license manager
                using (LoginManager lm = new LoginManager(millewin))
                {


                    // Holding the INTEGRAZIONE_SOLE licence refuses the feature. The LoginManager
                    // is disposed before the project list is fetched, whichever way this check
                    // goes.
                    if (lm.ControlloLicenza(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale, INTEGRAZIONE_SOLE))
                    {
                        return false;
                    }
                }

                // The cast to Beans.User throws InvalidCastException if Globals.User holds a
                // different implementation.
                List<string> projects = millewin.GetListaProgetti(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale);

                // The version text must parse as an integer or Convert.ToInt32 throws. For
                // example, "693" or higher selects the attribute scan, while "692" selects the
                // fixed name list below.
                if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
                {
                    foreach (string item in projects)
                    {
                        if (item != INTEGRAZIONE_SOGEI)
                        {
                            if (item != INTEGRAZIONE_SOGEI_INPS)
                            {
                                if (item != INTEGRAZIONE_SOGEI_MELSARIX)
                                {
                                    // The attribute is lower-cased first, so "True" and "TRUE"
                                    // also refuse; any other value lets the scan move on to the
                                    // next project.
                                    if (millewin.GetInfoProgettoWrap(item, "invio_al_melsarix_da_progetto").ToLower() == "true")
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    // Reached when no non-SOGEI project asks for MELSARIX sending. That includes
                    // an empty list; for example, only integrazione_sogei plus a project whose
                    // attribute is "false".
                    return true;
                }
                else
                {
                    // This debug line is written on every read below the version threshold, once
                    // per property.
                    logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MELSARIX su indicazione recuparata da progetto");

                    // Any one of these regional projects disables the feature; integrazione_sogei
                    // and integrazione_obdalin are not in this list.
                    if (projects.Contains(INTEGRAZIONE_SOLE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SISS))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SIST))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_MEDIR))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_TOSCANA))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_DOGE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA15))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA16))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_AMPERE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_UMBRIA))
                        return false;

                    return true;
                }
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsSendToMelsarixAvailable
        {
            // Runs the same gate, INTEGRAZIONE_SOLE check and version-based project tests as
            // IsScanMelsarixAvailable, so both give the same answer for the same user.
            get
            {
                if (!Elvetia.Millewin.Contract.Globals.User.HaLicenza && !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix && !this._bIsEmbeddedInMillewin)
                {
                    return false;
                }

                //INTEGRAZIONE_SOLE verifico abilitazione che passa da license manager
                using (LoginManager lm = new LoginManager(millewin))
                {


                    if (lm.ControlloLicenza(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale, INTEGRAZIONE_SOLE))
                    {
                        return false;
                    }
                }

                // Fetched only after the licence gate and the INTEGRAZIONE_SOLE check have passed,
                // so refused users cause no project query.
                List<string> projects = millewin.GetListaProgetti(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale);

                // Same version split as IsScanMelsarixAvailable; the two properties must be kept in
                // step when the rules change.
                if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
                {
                    foreach (string item in projects)
                    {
                        if (item != INTEGRAZIONE_SOGEI)
                        {
                            if (item != INTEGRAZIONE_SOGEI_INPS)
                            {
                                if (item != INTEGRAZIONE_SOGEI_MELSARIX)
                                {
                                    if (millewin.GetInfoProgettoWrap(item, "invio_al_melsarix_da_progetto").ToLower() == "true")
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MELSARIX su indicazione recuparata da progetto");

                    if (projects.Contains(INTEGRAZIONE_SOLE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SISS))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SIST))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_MEDIR))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_TOSCANA))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_DOGE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA15))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA16))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_AMPERE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_UMBRIA))
                        return false;

                    return true;
                }
            }

        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsSendToMelsarixRiepilogoAvailable
        {
            // Same pipeline as IsSendToMelsarixAvailable, plus a region check between the
            // licence-manager call and the project query.
            get
            {
                if (!Elvetia.Millewin.Contract.Globals.User.HaLicenza && !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix && !this._bIsEmbeddedInMillewin)
                {
                    return false;
                }

                //INTEGRAZIONE_SOLE verifico abilitazione che passa da license manager
                using (LoginManager lm = new LoginManager(millewin))
                {


                    if (lm.ControlloLicenza(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale, INTEGRAZIONE_SOLE))
                    {
                        return false;
                    }
                }

                // A user whose CodiceRegione is "020" is refused before any project query. A null
                // region does not equal "020", so it continues.
                if ("020".Equals(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceRegione))
                {
                    return false;
                }

                List<string> projects = millewin.GetListaProgetti(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale);

                if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
                {
                    foreach (string item in projects)
                    {
                        if (item != INTEGRAZIONE_SOGEI)
                        {
                            if (item != INTEGRAZIONE_SOGEI_INPS)
                            {
                                if (item != INTEGRAZIONE_SOGEI_MELSARIX)
                                {
                                    if (millewin.GetInfoProgettoWrap(item, "invio_al_melsarix_da_progetto").ToLower() == "true")
                                    {
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
                else
                {
                    logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MELSARIX su indicazione recuparata da progetto");

                    if (projects.Contains(INTEGRAZIONE_SOLE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SISS))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SIST))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_MEDIR))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_TOSCANA))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_DOGE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA15))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA16))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_AMPERE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_UMBRIA))
                        return false;

                    return true;
                }
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsEsentiRedditoAvailable
        {
            get
            {
                // This block only writes a debug line; the same condition is tested again below to
                // actually return.
                if (!Elvetia.Millewin.Contract.Globals.User.HaLicenza && !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix && !this._bIsEmbeddedInMillewin)
                {
                    logger.Debug("ESCO"); 
                }
                else
                {
                    logger.Debug("CONTINUO");
                }

                if (!Elvetia.Millewin.Contract.Globals.User.HaLicenza && !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix && !this._bIsEmbeddedInMillewin)
                {
                    return false;
                }

                //INTEGRAZIONE_SOLE verifico abilitazione che passa da license manager
                using (LoginManager lm = new LoginManager(millewin))
                {


                    if (lm.ControlloLicenza(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale, INTEGRAZIONE_SOLE))
                    {
                        return false;
                    }
                }
                List<string> projects = millewin.GetListaProgetti(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale);


                // Every read logs the project count and each project name at debug level.
                logger.Debug("PROGETTI COUNT : " + projects.Count.ToString());

                foreach (string s in projects)
                {
                    logger.Debug("PROGETTO: " + s);
                }

                if (Convert.ToInt32(GetMilleCabVersion()) >= 693)
                {
                    foreach (string item in projects)
                    {
                        if (item != INTEGRAZIONE_SOGEI)
                        {
                            if (item != INTEGRAZIONE_SOGEI_INPS)
                            {
                                if (item != INTEGRAZIONE_SOGEI_MELSARIX)
                                {
                                    logger.Debug("CONTROLLO PER PROGETTO: " + item);

                                    // Refuses only when both conditions hold on one project. For
                                    // example, recovery "false" with transmission "sogei" refuses;
                                    // recovery "false" with transmission "false" continues;
                                    // recovery "true" continues whatever the transmission.
                                    if (millewin.GetInfoProgettoWrap(item, "abilita_recupero_esenzioni_da_acn").ToLower() == "false" && millewin.GetInfoProgettoWrap(item, "tipo_di_trasmissione").ToLower() != "false") //controllo anche che non abbia supporto per trasmissione certificati
                                    {
                                        logger.Debug("NON ABILITATA");
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                    // Reached when no non-SOGEI project has recovery disabled together with a
                    // non-"false" transmission type, including an empty project list.
                    return true;
                }
                else
                {
                    logger.Debug("Versione del Millecab precedente alla 693, non consente abilitazione funzioni MELSARIX su indicazione recuparata da progetto");

                    if (projects.Contains(INTEGRAZIONE_SOLE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SISS))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_SIST))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_MEDIR))
                        return false;

                    // Unlike the MELSARIX properties, toscana returns true here, and so does webred2
                    // below. The order of checks matters: a user with both sole and toscana is
                    // refused because sole is tested first.
                    if (projects.Contains(INTEGRAZIONE_TOSCANA))
                        return true;

                    if (projects.Contains(INTEGRAZIONE_DOGE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA15))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_PADOVA16))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_AMPERE))
                        return false;

                    if (projects.Contains(INTEGRAZIONE_UMBRIA))
                        return true;

                    // Users with none of the listed projects get the feature, as do users with
                    // only the SOGEI or obdalin projects.
                    return true;
                }
                
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate su flussi 59 bis
        /// </summary>
        public bool IsFlussi59BisAvailable
        {
            get
            {
                if (!Elvetia.Millewin.Contract.Globals.User.HaLicenza && !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix && !this._bIsEmbeddedInMillewin)
                {
                    return false;
                }


                // Only CodiceRegione "050" continues; any other value, including null, is refused
                // here. The region is tested before the licence-manager call, so other regions
                // skip that call.
                if (!"050".Equals(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceRegione))
                {
                    return false;
                }

                //INTEGRAZIONE_SOLE verifico abilitazione che passa da license manager
                using (LoginManager lm = new LoginManager(millewin))
                {


                    if (lm.ControlloLicenza(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale, INTEGRAZIONE_SOLE))
                    {
                        return false;
                    }
                }

                List<string> projects = millewin.GetListaProgetti(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale);
                // No version split here: the fixed project list always decides. Toscana returns
                // true before doge, padova and quavetia are checked.
                if (projects.Contains(INTEGRAZIONE_SOLE))
                    return false;

                if (projects.Contains(INTEGRAZIONE_SISS))
                    return false;

                if (projects.Contains(INTEGRAZIONE_SIST))
                    return false;

                if (projects.Contains(INTEGRAZIONE_MEDIR))
                    return false;

                if (projects.Contains(INTEGRAZIONE_TOSCANA))
                    return true;

                if (projects.Contains(INTEGRAZIONE_DOGE))
                    return false;

                if (projects.Contains(INTEGRAZIONE_PADOVA15))
                    return false;

                if (projects.Contains(INTEGRAZIONE_PADOVA16))
                    return false;

                if (projects.Contains(INTEGRAZIONE_AMPERE))
                    return false;

                // Also reached for webred2, SOGEI or obdalin projects, and for an empty list.
                return true;
            }
        }

        /// <summary>
        /// Constant false, independent of user, licences and projects.
        /// </summary>
        public bool IsCertificatoInailAvailable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// True if at least illness certificate can be made
        /// </summary>
        public bool IsCertMalEnabled
        {
            get
            {
                // Adds PuoEntrare to the IsCertMalAvailable rule, so a user with only PuoEntrare
                // is enabled while not available.
                return
                Elvetia.Millewin.Contract.Globals.User.HaLicenza ||
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_inps ||
                    this._bIsEmbeddedInMillewin ||
                    Elvetia.Millewin.Contract.Globals.User.PuoEntrare;
            }
        }

        public bool IsCertInvaliditaEnabled
        {
            get
            {
                // Same rule as IsCertMalEnabled.
                return
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza ||
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_inps ||
                    this._bIsEmbeddedInMillewin ||
                    Elvetia.Millewin.Contract.Globals.User.PuoEntrare;
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsSendToMelsarixEnabled
        {
            get
            {

                // The journal option is read through StrToYesNo, with false passed as its second
                // argument.
                bool opz_val = Elvetia.Millewin.Contract.Utils.StrToYesNo(millewin.GetOpzione(Beans.TipoOpzione.Giornale, "OPZIONI\\sogei_disabilita_inviomef"), false);
                // Needs a licence or embedding, and then either the option is off or demat is
                // active. For example, a licensed user with the option on and demat off gets
                // false.
                return (
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza
                    || Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix
                    || this._bIsEmbeddedInMillewin
                    )
                    &&
                    (
                        !opz_val || Utility.GenericUtils.isDematAttiva()
                    );
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsSendToMelsarixRiepilogoEnabled
        {
            get
            {

                // Identical to IsSendToMelsarixEnabled; the two answers differ only if that
                // property is changed.
                bool opz_val = Elvetia.Millewin.Contract.Utils.StrToYesNo(millewin.GetOpzione(Beans.TipoOpzione.Giornale, "OPZIONI\\sogei_disabilita_inviomef"), false);
                return (
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza
                    || Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix
                    || this._bIsEmbeddedInMillewin
                    )
                    &&
                    (
                        !opz_val || Utility.GenericUtils.isDematAttiva()
                    );
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsEsentiRedditoEnabled
        {
            get
            {

                // Only the licence gate applies here, with no project or option checks, unlike
                // IsEsentiRedditoAvailable.
                return (
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza
                    || Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix
                    || this._bIsEmbeddedInMillewin
                    );
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate on sendToMelsarix certificates
        /// </summary>
        public bool IsScanMelsarixEnabled
        {
            get
            {
                if (!Elvetia.Millewin.Contract.Globals.User.HaLicenza && !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_melsarix && !this._bIsEmbeddedInMillewin)
                {
                    return false;
                }
                // Both options are read only after the licence gate passes, so unlicensed users
                // cause no option reads.
                bool opz_val = Elvetia.Millewin.Contract.Utils.StrToYesNo(millewin.GetOpzione(Beans.TipoOpzione.Giornale, "OPZIONI\\sogei_stpbarcode"), false);
                bool opz_val2 = Elvetia.Millewin.Contract.Utils.StrToYesNo(millewin.GetOpzione(Beans.TipoOpzione.Giornale, "OPZIONI\\sogei_disabilita_inviomef"), false);
                // Enabled only when sogei_stpbarcode is yes and sogei_disabilita_inviomef is not.
                // For example, yes/no gives true, while yes/yes or no/no gives false.
                if (!opz_val || opz_val2)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// True if at least one product is licensed to operate su flussi 59 bis
        /// </summary>
        public bool IsFlussi59BisEnabled
        {
            get
            {
                // Always true; the restrictions for this feature live in IsFlussi59BisAvailable.
                return true;
            }
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Nothing needs releasing: the class keeps no native or LoginManager resource between
        /// calls, since each LoginManager is disposed inside the member that creates it.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        /// <summary>
        /// Refuses only when IdMw is set and its IdEsa is null or empty; in that case Err receives
        /// the patient's ErrorMessage. A patient without IdMw passes, and Err is left untouched
        /// whenever the result is true.
        /// </summary>
        public bool CanOperateOnPazient( Beans.Paziente Patient , ref string Err)
        {
            if (Patient.IdMw != null && string.IsNullOrEmpty(Patient.IdMw.IdEsa))
            {
                Err = Patient.ErrorMessage;
                return false;
            }
            return true;
        }

        public bool CanMakeIllnessCertificate(Beans.IPaziente Patient)
        {
            // The counter allows values 0, 1 and 2; at 3 or more puoFareCert is false. It is
            // computed before the embedded check, but is not used when embedded.
            bool puoFareCert = Elvetia.Millewin.Contract.Globals.User.ProgressivoInvioCertMalattia < 3;
            if (_bIsEmbeddedInMillewin)
            {
                return true;
            }
            return InternalPuoFareCert(Patient, puoFareCert);
        }

        public bool CanMakeInvaliditaCertificate(Beans.IPaziente Patient)
        {
            // Same rule as CanMakeIllnessCertificate, but applied to the invalidità counter.
            bool puoFareCert = Elvetia.Millewin.Contract.Globals.User.ProgressivoInvioCertInvalidita < 3;
            if (_bIsEmbeddedInMillewin)
            {
                return true;
            }
            return InternalPuoFareCert(Patient, puoFareCert);
        }

        /// <summary>
        /// Chooses by the user's role. Titolare passes on their own licence flags, or on the
        /// LICENSE_NAME licence of the patient's titolare. Sostituto passes on the patient
        /// titolare's LICENSE_NAME, INTEGRAZIONE_SOLE or only-INPS licence, tried in that order.
        /// Both fall back to PuoEntrare with no licence and a counter below 3. Delegato and any
        /// other role return false.
        /// </summary>
        private bool InternalPuoFareCert(Beans.IPaziente Patient, bool puoFareCert)
        {
            bool ok = false;
            switch (((Beans.User)Elvetia.Millewin.Contract.Globals.User).Tipo)
            {
                case Eu.Teltaza.MilleCommons.Beans.TipoUtente.Titolare:
                    logger.Debug("titolare");
                    if (Elvetia.Millewin.Contract.Globals.User.HaLicenza ||
                    Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_inps ||
                    this._bIsEmbeddedInMillewin)
                    {
                        ok = true;
                    }
                    else
                    {

                        // In this branch HaLicenza and HaLicenza_solo_inps are already false, so
                        // the fallback below reduces to PuoEntrare and puoFareCert.
                        using (LoginManager lm = new LoginManager(millewin))
                        {


                            // The licence is checked on the patient's CFTitolare, not on the
                            // signed-in user's fiscal code.
                            ok = lm.ControlloLicenza(Patient.CFTitolare, LoginManager.LICENSE_NAME);

                            if (!ok && Elvetia.Millewin.Contract.Globals.User.PuoEntrare &&
                                !Elvetia.Millewin.Contract.Globals.User.HaLicenza &&
                                !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_inps &&
                                puoFareCert)
                            {
                                ok = true;
                            }
                        }
                    }

                    break;

                case Eu.Teltaza.MilleCommons.Beans.TipoUtente.Sostituto:
                    logger.Debug("sostituto");

                    // The sostituto's own HaLicenza grants nothing here. It also blocks the
                    // fallback, so with that flag set only the titolare's licence checks can pass.
                    using (LoginManager lm = new LoginManager(millewin))
                    {

                        logger.Debug("sostituto");
                        logger.Debug(Patient.CFTitolare);

                        ok = lm.ControlloLicenza(Patient.CFTitolare, LoginManager.LICENSE_NAME);
                        if (!ok)
                        {
                            // Here the INTEGRAZIONE_SOLE licence grants permission, whereas in the
                            // Available properties the same licence refuses.
                            ok = lm.ControlloLicenza(Patient.CFTitolare, INTEGRAZIONE_SOLE);
                        }
                        if (!ok)
                        {
                            ok = lm.ControlloLicenza(Patient.CFTitolare, LoginManager.LICENSE_NAME_ONLY_INPS);
                        }
                        if (!ok && Elvetia.Millewin.Contract.Globals.User.PuoEntrare &&
                            !Elvetia.Millewin.Contract.Globals.User.HaLicenza &&
                            !Elvetia.Millewin.Contract.Globals.User.HaLicenza_solo_inps &&
                            puoFareCert)
                        {
                            ok = true;
                        }
                    }


                    break;

                case Eu.Teltaza.MilleCommons.Beans.TipoUtente.Delegato:

                    ok = false;
                    break;
            }
            return ok;
        }

        public void IncrementIllnessCertificate()
        {


            // Full-licence users are not counted, so their counter never grows.
            if (Elvetia.Millewin.Contract.Globals.User.HaLicenza)
            {
                return;
            }

            // The in-memory counter is raised before it is persisted, so the stored value is the
            // new count. For example, 2 becomes 3, and after that the PuoEntrare fallback in
            // InternalPuoFareCert no longer applies.
            Elvetia.Millewin.Contract.Globals.User.ProgressivoInvioCertMalattia += 1;
            using (LoginManager lm = new LoginManager(millewin))
            {

                lm.UpdateIllnessCertificateCount(Elvetia.Millewin.Contract.Globals.User.ProgressivoInvioCertMalattia);

            }


        }

        public void IncrementInvaliditaCertificate()
        {


            if (Elvetia.Millewin.Contract.Globals.User.HaLicenza)
            {
                return;
            }

            // The new invalidità count is raised in memory first, then passed to the same
            // LoginManager update call that the illness counter uses.
            Elvetia.Millewin.Contract.Globals.User.ProgressivoInvioCertInvalidita += 1;
            using (LoginManager lm = new LoginManager(millewin))
            {

                lm.UpdateIllnessCertificateCount(Elvetia.Millewin.Contract.Globals.User.ProgressivoInvioCertInvalidita);

            }

        }

        public bool IsProgettoMedirActive
        {
            get
            {
                // Runs one project query on each read; the match is exact on INTEGRAZIONE_MEDIR.
                List<string> projects = millewin.GetListaProgetti(((Beans.User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale);
                return projects.Contains(INTEGRAZIONE_MEDIR);
            }
        }

    }
}
