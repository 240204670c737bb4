/*
 * Builds the new-user steps of a wizard form. Each Show method adds a label plus either a combo
 * box or a rich-text note through the form's Add helpers, and each combo is tagged with a wizard
 * action and an option key. The combos decide in a callback whether they are enabled, based on the
 * user type. Static tables map region names to three-digit codes, some codes to authentication
 * modes, and codes to add-on entries with credential settings. Helpers rebuild the display name
 * from queued values, run a countdown button that fires an action and closes the form, and pair a
 * confirmation field's tag with its text.
 */
using Beans;
using Elvetia.Millewin.Contract;
using MilleBridge;
using Eu.Teltaza.MilleCommons.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Utility;
using DAO;

namespace MilleMessage
{
    public partial class MilleMessage : Form
    {
        #region "COSTANTI E ENUM"

        /// <summary>
        /// Ways a new user can authenticate; WIZARD_NEW_USER_AUTH_MODE assigns one of them to some
        /// region codes.
        /// </summary>
        internal enum WizardNewUserAuthMode
        {
            SMARTCARD,
            TOKEN,
            FILE
        }

        #endregion

        #region "Metodi personalizzati Wizard"
        #region "Nuovo utente"
        /// <summary>
        /// Adds the contract-type label and combo; userType decides both the preset and whether the
        /// box is enabled, while regionFromDb only matters for substitutes.
        /// </summary>
        private void ShowTipoDiContratto(string userType, string regionFromDb)
        {
            AddLabel(LBL_TIPO_DI_CONTRATTO);
            // The dictionary keys are the labels shown and the values are the contract codes, so
            // the preset argument is a label, not a code. A substitute (IsSostituto) in region
            // "060" gets "Medico di Continuità Assistenziale" (code MCA), and in "090" gets "Altra
            // specializzazione" (MSZ). Any other region or user type passes string.Empty, so
            // nothing is preset. The callback disables the box for collaborators and extended
            // collaborators.
            AddComboBox(WizardAction.SET_OPZIONE_DI_UTENTE, "contratto", "Tipo contratto", new Dictionary<string, string>()
                {
                    { "Medico di medicina Generale", "MMG" },
                    { "Pediatra di Libera Scelta", "PLS" },
                    { "Medico di Continuità Assistenziale", "MCA" },
                    { "Medico Specialista di Struttura Privata Accreditata", "MSP" },
                    { "Specialista Ambulatoriale", "MSA" },
                    { "Tirocinante o Specializzando", "MTI" },
                    { "Altra specializzazione", "MSZ" },
                    { "Nessuna convenzione SSR", "MKA" },
                },
                userType.IsSostituto()
                    ? (regionFromDb.Equals("060") // FRIULI VENEZIA GIULIA MCA
                        ? "Medico di Continuità Assistenziale"
                        : regionFromDb.Equals("090") // TOSCANA MSZ per i medici iscritti al MOVM
                            ? "Altra specializzazione"
                            : string.Empty)
                    : string.Empty,
                    false, false, false, false,
                (thisControl, useless) => { thisControl.Enabled = !(userType.IsCollaboratoreOCollaboratoreEsteso()); }, 320
            );
        }

        private void ShowDirittiDeiCollaboratori(string userType)
        {
            // The tuple ties the phrase "diritti dei collaboratori" in the label to an OPEN_URL
            // action carried in its second item.
            AddLabel(LBL_DIRITTI_DEI_COLLABORATORI, new List<(string, string)> { ("diritti dei collaboratori", "OPEN_URL=https://faq.example/docs/wizard-titolare#assegnare-i-diritti-dei-collaboratori") });
            // Stores "0" for limited rights or "1" for unlimited rights under
            // opzioni\segretaria_estesa, with no preset value. The callback leaves the box enabled
            // only for a holder (IsTitolare), so every other user type sees it disabled.
            AddComboBox(WizardAction.SET_OPZIONE_DI_UTENTE, "opzioni\\segretaria_estesa", "Diritti collaboratori", new Dictionary<string, string>()
                {
                    { "Collaboratori con diritti limitati", "0" },
                    { "Collaboratori con diritti NON limitati", "1" },
                },
                string.Empty,
                false, false, false, false,
                (thisControl, useless) => { thisControl.Enabled = userType.IsTitolare(); }, 320
            );
        }

        /// <summary>
        /// Adds a fixed note for extended collaborators, who can open the patient record even when
        /// the holder's default for collaborators is limited rights.
        /// </summary>
        private void ShowRtfCollaboratoreEsteso()
        {
            string rtf = @"{\rtf1\ansi\sl360\slmult1 " +
                         $@"{@"\line"}" +
                         $@"{@"\b"} COLLABORATORE CON DIRITTI ESTESI {@"\b0"} {@"\line"} " +
                         $@"Questo tipo di utente ha accesso alla cartella del paziente anche se il titolare ha impostato " + '\u0022' + "diritti limitati" + '\u0022' + @" come default per i suoi collaboratori. " +
                         $@"{@"\line"} {@"\line"}" +
                         $@"}}";

            AddRichTextBox(rtf, AUTO_SCROLL_MARGIN_WIDTH, RichTextBoxScrollBars.None);
        }

        private void ShowRtfCollaboratore()
        {
            // Same RTF layout as ShowRtfCollaboratoreEsteso; only the heading and the NON in the
            // sentence differ, so spacing or escaping changes must be made in both.
            string rtf = @"{\rtf1\ansi\sl360\slmult1 " +
                         $@"{@"\line"}" +
                         $@"{@"\b"} COLLABORATORE {@"\b0"} {@"\line"} " +
                         $@"Questo tipo di utente NON ha accesso alla cartella del paziente se il titolare ha impostato " + '\u0022' + "diritti limitati" + '\u0022' + @" come default per i suoi collaboratori. " +
                         $@"{@"\line"} {@"\line"}" +
                         $@"}}";

            AddRichTextBox(rtf, AUTO_SCROLL_MARGIN_WIDTH, RichTextBoxScrollBars.None);
        }

        private string GetNominativoFromSessionData()
        {
            // Surname (cf) and first name are read back from values queued earlier under
            // SET_ATTRIBUTO_UTENTE. A missing value becomes an empty string, so the ?. operators
            // below never meet null.
            string cf = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "cognomeuser") ?? string.Empty;
            string nm = GetEnqueuedValue(WizardAction.SET_ATTRIBUTO_UTENTE, "nomeuser") ?? string.Empty;

            // The first name is lowered before ToTitleCase because ToTitleCase leaves all-capital
            // words as they are; the surname is upper-cased instead. Example: nome "ANNA MARIA"
            // and cognome "bianchi" give "Anna Maria BIANCHI". With both values missing, the
            // result is a single space.
            string nominativo = $"{CultureInfo.InvariantCulture.TextInfo.ToTitleCase((nm?.ToLower() ?? string.Empty))} {cf?.ToUpper()}";

            return nominativo;
        }
        #endregion

        #region "Dati utente da db"
        /// <summary>
        /// Static, so these per-key string maps live for the whole process and are shared by every
        /// instance of the form.
        /// </summary>
        private static Dictionary<string, Dictionary<string, string>> _userDataDictionary = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// Static list of add-on records per string key, shared across form instances like
        /// _userDataDictionary; all seven tuple fields are strings.
        /// </summary>
        private static Dictionary<string, List<(string uid, string nms, string pwd, string adn, string pin, string fwu, string pfx)>> _addonListDictionary =
            new Dictionary<string, List<(string uid, string nms, string pwd, string adn, string pin, string fwu, string pfx)>>();

        /// <summary>
        /// Static coordinates starting at 0, shared by all form instances rather than kept per
        /// form.
        /// </summary>
        private static int _Bottom = 0;
        private static int _Left = 0;
        /// <summary>
        /// Static lock object, so any lock taken on it serializes callers across every instance of
        /// the form.
        /// </summary>
        static object locker = new object();

        #endregion
        #region "Addon"
        /// <summary>
        /// The values are three-digit region codes compared as strings, so the leading zeros are
        /// significant, e.g. "030" for Norneza.
        /// </summary>
        internal static readonly Dictionary<string, string> WIZARD_NEW_USER_REGIONS = new Dictionary<string, string>
        {
            { "ABRUZZO", "130" },
            {"BASILICATA", "170"},
            {"EVRALIA", "041"},
            {"CALABRIA", "180"},
            {"GALVEVIA", "150"},
            {"EMILIA_ROMAGNA", "080"},
            {"FRIULI_VENEZIA_GIULIA", "060"},
            {"LAZIO", "120"},
            {"OBDALIN", "070"},
            {"NORNEZA", "030"},
            {"CALSAVIO", "110"},
            {"MOLISE", "140"},
            {"CYVINIA", "010"},
            {"TELBELIA", "160"},
            {"LANVEDOR", "200"},
            {"JALVEBEX", "190"},
            {"TOSCANA", "090"},
            {"TRENTO", "042"},
            {"UMBRIA", "100"},
            {"VALDAOSTA", "020"},
            {"VENETO", "050"},
        };

        /// <summary>
        /// Regions not listed here have no entry in this table, so lookups should use TryGetValue.
        /// Only Telbelia uses TOKEN, and FILE is not assigned to any region in this table.
        /// </summary>
        internal static readonly Dictionary<string, WizardNewUserAuthMode> WIZARD_NEW_USER_AUTH_MODE = new Dictionary<string, WizardNewUserAuthMode>
        {
            { "060", WizardNewUserAuthMode.SMARTCARD }, //FRIULI VENEZIA GUILIA
            { "030", WizardNewUserAuthMode.SMARTCARD }, //NORNEZA
            { "200", WizardNewUserAuthMode.SMARTCARD }, //LANVEDOR
            { "090", WizardNewUserAuthMode.SMARTCARD }, //TOSCANA
            { "160", WizardNewUserAuthMode.TOKEN }     //TELBELIA
        };

        /// <summary>
        /// Three codes in the same three-digit string format as the values of
        /// WIZARD_NEW_USER_REGIONS, where all three appear. A Contains check matches exact strings,
        /// so "41" would not match "041".
        /// </summary>
        internal static readonly List<string> SOSTITUTO_CONVENZIONATO_REGIONS = new List<string>() { "041", "070", "100" };

        /// <summary>
        /// Each key maps to one or more add-on entries; "093" has two. The keys are not the region
        /// codes of WIZARD_NEW_USER_REGIONS: "090" and "070" appear in both tables with different
        /// meanings. Every entry has an empty defaultUsername and credentialsCanChange set to
        /// false. Only "076" and "087" are optional, and eight keys share an identical VENETO
        /// entry.
        /// </summary>
        internal static readonly Dictionary<string, List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>> WIZARD_NEW_USER_ADDONS_WITH_CREDENTIALS =
            new Dictionary<string, List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>>
            {
                {
                    "093", // VALLE D'GARROVO
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("GARROVO_FSE", "per integrazione regionale FSE GARROVO", string.Empty, false, false, false),
                        ("GARROVO_FSE_FIRMA", "di FIRMA per invio Patient Summary", string.Empty, false, false, false),
                    }
                },
                {
                    "082", // TRENTINO SUD TIROLO
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("EVRALIA", "per integrazione EVRALIA", string.Empty, false, true, false),
                    }
                },
                {
                    "077", // LAZIO
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("LAZIO", "per integrazione regionale MESIR LAZIO", string.Empty, false, false, false),
                    }
                },
                {
                    "076", // OBDALIN
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("OBDALIN", "per integrazione regionale OBDALIN", string.Empty, true, true, false)
                    }
                },
                {
                    "092", // CALSAVIO
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("CALSAVIO", "per integrazione regionale FSE CALSAVIO", string.Empty, false, false, false),
                    }
                },

                {
                    "087", // CYVINIA
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("CYVINIA", "per integrazione SIRPE CYVINIA", string.Empty, true, true, false)
                    }
                },

                {
                    "080", // UMBRIA
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("UMBRIA", "per integrazione regionale UMBRIA", string.Empty, false, true, false)
                    }
                },

                {
                    "075", // AVACS
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("AVACS", "per integrazione invio vaccini AVacS", string.Empty, false, true, false)
                    }
                },
                {
                    "090", // MILLEBRIDGE
                    new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                    {
                        ("MILLEBRIDGE", "per integrazione recupero referti MILLEBRIDGE", string.Empty, false, false, false),
                    }
                },
                { // VENETO
                    "062", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                },
                { // VENETO ASL 6 /  Euganea
                    "068", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                },
                { // VENETO ASL 7 / Pedemontana
                    "069", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                },
                { // VENETO ASL 8 / Berica
                    "070", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                },
                { // VENETO ASL 2 / Marca Trevigiana
                    "052", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                },
                { // VENETO ASL 4 / Alto Veronese
                    "064", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                },
                { // VENETO ASL Serenissima
                    "044", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                },
                { // VENETO ASL Dolomiti
                    "074", new List<(string key, string fwUrlTag, string defaultUsername, bool optional, bool usernameCanChange, bool credentialsCanChange)>
                        {
                            ("VENETO", "per integrazione regionale VENETO", string.Empty, false, false, false),
                        }
                }
            };

        /// <summary>
        /// Codes in the same three-digit format as the add-on table keys; the list holds only
        /// "003".
        /// </summary>
        internal static readonly List<string> WIZARD_NEW_USER_ADDONS_TO_HIDE = new List<string>() { "003" };
        #endregion
        #endregion

        #region "Helpers"

        /// <summary>
        /// Each call decrements btnCountDown by one and acts only when it reaches exactly zero,
        /// running requestedEndCountDownAction before Close. Otherwise it rewrites the caption of
        /// the button named "btn" + idBtnCountDown. A timerInterval of "M" selects minutes and any
        /// other value selects seconds. Example: btnText "Chiudi" with btnCountDown 3 gives "Chiudi
        /// tra 2 secondi", then "Chiudi tra 1 secondi", then the action and Close.
        /// </summary>
        void UpdateCountDown(string btnText, string requestedEndCountDownAction, string timerInterval)
        {
            btnCountDown--;

            if (btnCountDown == 0)
            {
                ExecImmediateAction(requestedEndCountDownAction);

                Close();
            }
            else
            {
                pnlCustomButtons.Controls[string.Format("btn{0}", idBtnCountDown)].Text = btnText + " tra " + btnCountDown + ((timerInterval.Equals("M")) ? " minuti" : " secondi");
            }
        }
        /// <summary>
        /// Pairs the first tag of the text box that carries the CONFIRM_PASSWORD or CONFIRM_PIN
        /// requirement with the box's text. First throws InvalidOperationException when there is no
        /// such tag, so call this only on confirmation fields.
        /// </summary>
        KeyValuePair<string, string> GetConfirmTagAndValue(TextBox ctrl) => new KeyValuePair<string, string>(GetTagsWithFieldRequirement(ctrl, WizardFieldRequirement.CONFIRM_PASSWORD, WizardFieldRequirement.CONFIRM_PIN).First(), ctrl.Text);

        #endregion
    }
}
