/*
 * A Windows Forms properties dialog that shows the logged-in doctor's identity, credentials, proxy
 * and prescription-sending options, validates them and writes them back. On Load,
 * frmProprieta_Load sets each control's visibility and enabled state from the user type and run
 * mode, and LoadData fills the fields from a CredenzialiManager. OK runs CheckData, then a series
 * of confirmation prompts, then SaveData, which also calls GestioneRegistroDemat to edit project
 * lists in the registry. The proxy button runs the same CheckData/SaveData pair with soloProxy
 * true. The visibility and enabled flags set on Load later decide which values SaveData writes,
 * and two fields carry state between Load, key events and OK.
 */
using Beans;
using DAO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using LACN;
using LACN.Contracts;
using Microsoft.Win32;
using DAO_BASE;
using System.Drawing;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Security.Cryptography.X509Certificates;
using log4net;
using Utility;
using LACN.Contract.Beans;
using LACN.Contract;

namespace MilleACN
{
    public class frmProprieta : Form
    {
        /// <summary>
        /// Named logger "AcnDialog" in repository "AcnDialog". Only the catch blocks of LoadData
        /// and VerificaCredenziali write to it.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger("AcnDialog", "AcnDialog");

        /// <summary>
        /// Holders for whom a substitute may enter credentials. It is filled only on Load for
        /// MEDICO_SOSTITUTO and stays null otherwise. btnOk_Click handles null with an empty list,
        /// and btnCredenzialiTitolare_Click treats null like an empty list.
        /// </summary>
        List<User> utentiPerCredenziali;
        /// <summary>
        /// Set true by KeyUp in the username, password or pincode boxes. Load and the verify button
        /// set it back to false. While true, OK offers to verify the credentials before saving.
        /// </summary>
        bool mostraAvvisoVerificaCredenziali;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gbAppSettings;
        private System.Windows.Forms.GroupBox gbDatiInps;
        private System.Windows.Forms.GroupBox gbDatiMedico;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ComboBox cbMedicoSpecializzazione;
        private System.Windows.Forms.TextBox tbMedicoProvIscrizioneAlbo;
        private System.Windows.Forms.TextBox tbMedicoUltimoLuogoFirma;
        private System.Windows.Forms.TextBox tbMedicoNumeroIscrizioneOrdine;
        private System.Windows.Forms.TextBox tbCodiceAsl;
        private System.Windows.Forms.TextBox tbCodRegione;
        private System.Windows.Forms.TextBox tbNome;
        private System.Windows.Forms.TextBox tbCognome;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbProxy;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox tbPincode;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox tbPassword;
        private System.Windows.Forms.TextBox tbUsername;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox gbImpostazioniMELSARIX;
        private System.Windows.Forms.CheckBox cbUseProxy;
        private System.Windows.Forms.TextBox tbProxyPassword;
        private System.Windows.Forms.TextBox tbProxyUsername;
        private System.Windows.Forms.TextBox tbProxyServer;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chkRiproponiINPS;
        private System.Windows.Forms.NumericUpDown nupdGiorniPrognosi;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btn_TestMail;
        private System.Windows.Forms.CheckBox chk_AskSendMail;
        private System.Windows.Forms.Button btnVerificaCredenziali;
        private System.Windows.Forms.CheckBox cbCNS;
        /// <summary>
        /// Its value is saved as DataRinnovo in yyyy-MM-dd form and parsed back by LoadData.
        /// </summary>
        private MilleACN.Controls.MyDateTimePicker dpDataModifica;
        private System.Windows.Forms.Button btnSalvaProxy;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Button btnCredenzialiTitolare;
        private System.Windows.Forms.CheckBox chkMostraCaratteri;
        private System.Windows.Forms.CheckBox chkAbilitaErogabilita;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.CheckBox chkSpecialisticaPromemoria;
        private System.Windows.Forms.CheckBox chkDisattivaRiepilogo;
        private System.Windows.Forms.CheckBox chkAttivaDematerializzata;
        private System.Windows.Forms.CheckBox chkDisabilitaInvio;
        private System.Windows.Forms.CheckBox chkFasciaCsuRossa;

        public frmProprieta()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters here: utentiPerCredenziali is built before anything else, LoadData fills
        /// the controls, and only then does AbilitaProxy enable the proxy boxes to match the loaded
        /// ProxyEnabled value.
        /// </summary>
        private void frmProprieta_Load(object sender, EventArgs e)
        {
            // carica i titolari per cui si possono dare le credenziali solo se l'utente loggato è un sostituto
            if (((User)Globals.User).Tipo == TipoUtente.MEDICO_SOSTITUTO)
            {
                // The list comes back from AcnUtils, and the host's own user is then removed from
                // it. Remove relies on User equality; if nothing matches, the list is left as it
                // is.
                utentiPerCredenziali = AcnUtils.ElencoTitolariPerImpostazioneCredenziali();
                utentiPerCredenziali.Remove((User)Globals.Millewin.User);
            }

            // LoadData sets Text from code, which raises no KeyUp, so the flag stays false until
            // the user actually types in a credential box.
            mostraAvvisoVerificaCredenziali = false;
            LoadData();
            AbilitaProxy();
            Color c = Color.Aquamarine;
            // Identity fields are highlighted only when the host application is not installed.
            // That is the only case in which CheckData requires them and SaveData copies them back
            // onto the user object.
            if (!Globals.MillewinInstalled)
            {
                tbCognome.BackColor = c;
                tbNome.BackColor = c;
                tbCodRegione.BackColor = c;
                tbCodiceAsl.BackColor = c;
            }
            tbUsername.BackColor = c;
            tbPassword.BackColor = c;
            tbPincode.BackColor = c;

            // Both checkboxes are hidden while demat is active. LoadData still loads their values
            // and SaveData still saves them, visible or not.
            chkDisabilitaInvio.Visible = !GenericUtils.isDematAttiva();
            chkFasciaCsuRossa.Visible = !GenericUtils.isDematAttiva();

            // Erogability starts disabled. For a substitute, one associated holder not sending by
            // project is enough to enable it. For any other user, the profile flag decides, and
            // exactly one of the two effects applies: unavailable hides the demat checkbox,
            // available enables erogability.
            chkAbilitaErogabilita.Enabled = false;
            if(Globals.Millewin.User.Tipo == TipoUtente.MEDICO_SOSTITUTO)
            {
                List<User> associanti = Globals.Millewin.GetListaAssocianti(((User)Globals.User).IdMw);
                // Every associated holder is checked. Any one sending to MELSARIX by project hides the
                // demat checkbox, and any one not doing so enables the erogability option; both
                // can happen.
                foreach(User u in associanti)
                {
                    if (AcnUtils.SendToMelsarixByProject(u.CodiceFiscale, Globals.Millewin))
                    {
                        chkAttivaDematerializzata.Visible = false;
                    }
                    else
                        chkAbilitaErogabilita.Enabled = true;
                }
            }
            else
            {
                // Example: the profile reports sending available, so the demat checkbox stays
                // visible and erogability becomes enabled; if it reports unavailable, the checkbox
                // is hidden and erogability stays disabled.
                using (DAO.ProfileManager pm = new DAO.ProfileManager(Globals.Millewin))
                {
                    if (!pm.IsSendToMelsarixAvailable)
                        chkAttivaDematerializzata.Visible = false;
                    else
                        chkAbilitaErogabilita.Enabled = true;
                }
            }
            // The option is loaded only when the checkbox is enabled. SaveData uses the same
            // Enabled test before writing, so a disabled checkbox never overwrites the stored
            // option. An empty option leaves it unchecked.
            if(chkAbilitaErogabilita.Enabled)
            {
                chkAbilitaErogabilita.Checked = false;
                string opzView = Globals.Millewin.GetOpzione(TipoOpzione.Processo, "demat_abilita_erogabilita");
                if (!string.IsNullOrEmpty(opzView))
                {
                    chkAbilitaErogabilita.Checked = opzView.StringToLogic();
                }
            }

            // The checkbox mirrors the current demat state. GestioneRegistroDemat later compares
            // this checkbox with isDematAttiva to decide whether to add or remove the registry
            // token.
            if (chkAttivaDematerializzata.Visible)
                chkAttivaDematerializzata.Checked = GenericUtils.isDematAttiva();

            // Only substitutes get the holder-credentials button. The click handler still checks
            // that the holder list has entries.
            btnCredenzialiTitolare.Enabled = ((User)Globals.User).Tipo == TipoUtente.MEDICO_SOSTITUTO;

            // The checkbox stays visible only when the option exists and the demat checkbox is
            // visible and checked at load time. Otherwise it is hidden and SaveData skips the
            // option. Example: demat unchecked at load with the option set to "true" hides it, and
            // checking demat afterwards does not reveal it.
            string opzViewSpePem = Globals.Millewin.GetOpzione(TipoOpzione.Processo, "demat_specialistiche_su_prom");
            if (!string.IsNullOrEmpty(opzViewSpePem) && chkAttivaDematerializzata.Visible && chkAttivaDematerializzata.Checked)
                chkSpecialisticaPromemoria.Checked = opzViewSpePem.StringToLogic();
            else
                chkSpecialisticaPromemoria.Visible = false;

            // In NORLEBEX mode the credential and MELSARIX groups are hidden and the app settings group
            // moves up into their place. The early return skips the SISS check because the MELSARIX
            // group is already hidden.
            if (frmMain.CalledFromNORLEBEX)
            {
                gbDatiInps.Enabled = false;
                gbDatiInps.Visible = false;
                gbImpostazioniMELSARIX.Enabled = false;
                gbImpostazioniMELSARIX.Visible = false;

                // gbAppSettings takes the proxy group's top position. It is re-anchored to
                // top-left so that the height change below does not stretch it.
                gbAppSettings.Top = gbProxy.Top;
                gbAppSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left;

                this.Height = 370;
                return;
            }

            // SaveData tests gbImpostazioniMELSARIX.Visible, so hiding the group here also stops
            // its option from being saved.
            if (frmMain.SissActive)
            {
                gbImpostazioniMELSARIX.Enabled = false;
                gbImpostazioniMELSARIX.Visible = false;
            }
        }

        /// <summary>
        /// Fills every field from stored credentials and from the current user. An exception in any
        /// assignment skips the rest, is logged and is shown as a warning, so later fields keep
        /// their designer defaults.
        /// </summary>
        private void LoadData()
        {
            try
            {
                CredenzialiManager cm = new CredenzialiManager(Globals.Millewin);
                Credenziali cr = cm.GetCredenziali(false);

                tbCognome.Text = ((User)Globals.User).Cognome;
                tbNome.Text = ((User)Globals.User).Nome;
                tbCodRegione.Text = ((User)Globals.User).CodiceRegione;
                tbCodiceAsl.Text = ((User)Globals.User).CodiceAsl;
                tbMedicoNumeroIscrizioneOrdine.Text = cr.NumeroIscrizioneOrdine;
                tbMedicoUltimoLuogoFirma.Text = cr.UltimoLuogoFirma;
                tbMedicoProvIscrizioneAlbo.Text = cr.ProvinciaIscrizioneAlbo;
                string codicespec = cr.CodiceSpecializzazione;
                cbCNS.Checked = cr.UseSmartCard;
                tbUsername.Text = cr.Username;
                // Setting cbCNS.Checked on the line above may already have fired
                // cbCNS_CheckedChanged, which clears the password and toggles the verify button.
                // This branch repeats the clearing for the smart-card case.
                if (cbCNS.Checked)
                {
                    tbPassword.Text = string.Empty;
                    tbPassword.Enabled = false;
                }
                else
                {
                    // A stored "_BLOCKED", in any letter case, is shown as an empty password.
                    // CheckData refuses the same word when saving.
                    tbPassword.Text = cr.Password.ToUpper() != "_BLOCKED" ? cr.Password : string.Empty;
                }
                tbPincode.Text = cr.Pincode;

                // DataRinnovo is parsed with the current culture. An empty value leaves the picker
                // at its own default date.
                if (!string.IsNullOrEmpty(cr.DataRinnovo))
                    dpDataModifica.Value = Convert.ToDateTime(cr.DataRinnovo);
                cbUseProxy.Checked = cr.ProxyEnabled;
                tbProxyServer.Text = cr.ProxyServer;
                tbProxyUsername.Text = cr.ProxyUsername;
                tbProxyPassword.Text = cr.ProxyPassword;
                chk_AskSendMail.Checked = cr.AskMailSmsInfo;
                // A stored 0 becomes 10 days, and a stored 7 stays 7. A value outside the
                // NumericUpDown range throws and ends up in the catch below.
                nupdGiorniPrognosi.Value = cr.MaxDayPrognosi == 0 ? 10 : cr.MaxDayPrognosi;
                chkRiproponiINPS.Checked = cr.RiproponiInps;
                chkFasciaCsuRossa.Checked = cr.StampaFasciaCRossa;
                chkDisabilitaInvio.Checked = cr.DisabilitaInvioMelsarix;

                // The specialization list is loaded last, and the stored code selects the matching
                // entry.
                AddSpecializzazioni(codicespec);

                string disableAccediAlRiepilogo = Globals.Millewin.GetOpzione(TipoOpzione.Tabella, "opzioni\\sogei_AccediAlRiepilogo");
                // The table option is read as yes/no, and a missing or unrecognised value counts
                // as false.
                chkDisattivaRiepilogo.Checked = disableAccediAlRiepilogo.StrToYesNo(false);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                MessageBox.Show("Errore durante la predisposizioni dei dati: " + ex.Message, "Errore",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Esc closes the dialog too.
            this.Close();
        }

        /// <summary>
        /// Runs validation, an optional credential check, then user-type-specific prompts, then
        /// saves and closes. Every early return leaves the form open with the user's edits intact.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (!CheckData(false))
                return;

            // All credential checks depend on the credentials group being visible; it is hidden in
            // NORLEBEX mode. The same visibility decides whether SaveData writes the credentials.
            if (gbDatiInps.Visible)
            {
                // il controllo sul pincode deve rimanere appena sopra il controllo su tbPincode.Text (codice di sotto)
                if (mostraAvvisoVerificaCredenziali && !string.IsNullOrEmpty(tbUsername.Text) &&
                    !string.IsNullOrEmpty(tbPassword.Text) && !string.IsNullOrEmpty(tbPincode.Text))
                    if (MessageBox.Show("Vuoi eseguire una verifica delle credenziali prima di salvare?", "Avviso",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        if (!VerificaCredenziali())
                            return;

                // For a holder with a smart card, an empty pincode triggers a warning only if
                // sending is available or the named project is active for the associated holders.
                // Without a smart card, any missing field of the three triggers the warning.
                // Answering No cancels the save.
                if (((User)Globals.User).Tipo == TipoUtente.MEDICO_TITOLARE)
                {
                    if (cbCNS.Checked)
                    {
                        using (DAO.ProfileManager pm = new DAO.ProfileManager(Globals.Millewin))
                        {
                            // Builds a pipe-terminated list: codes A and B give "A|B|". The
                            // project list returned for it is then searched for the project name
                            // with Contains.
                            string utentiAss = string.Empty;
                            foreach (string codfiscue in ((User)Globals.User).TitolariAssociati)
                                utentiAss += codfiscue + "|";
                            // in questo contesto si considerano solo se è attiva demat e se il progetto lanvedor è attivo
                            if (pm.IsSendToMelsarixAvailable ||
                                Globals.Millewin.GetListaProgettiAttivi(utentiAss).Contains("integrazione_lanvedor"))
                                // se i campi username e password NON sono stati riempiti allora il pincode deve essere vuoto
                                if (string.IsNullOrEmpty(tbPincode.Text))
                                    if (MessageBox.Show("Attenzione: PINCODE assente! Non sarà possibile l'invio delle prescrizioni.\r\nProseguire con il salvataggio?", "Avviso",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        return;
                        }
                    }
                    else
                        if (string.IsNullOrEmpty(tbUsername.Text) || string.IsNullOrEmpty(tbPassword.Text) || string.IsNullOrEmpty(tbPincode.Text))
                        {
                            if (MessageBox.Show("Attenzione: Credenziali incomplete!\r\nProseguire con il salvataggio?", "Avviso",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                        }
                }
                else
                {
                    // Covers every user type other than MEDICO_TITOLARE. The holders' credentials
                    // are checked only when the user's own username, password or pincode is
                    // missing.
                    string username = string.Empty;
                    string password = string.Empty;
                    string pincode = string.Empty;

                    /* ---------- VERIFICA CREDENZIALI TITOLARI ---------- */
                    // se sono inserite le credenziali del sostituto non verifico quelle del titolare
                    if (string.IsNullOrEmpty(tbUsername.Text) || string.IsNullOrEmpty(tbPassword.Text) || string.IsNullOrEmpty(tbPincode.Text))
                    {
                        // The loop stops at the first holder with any empty field. Answering Yes
                        // to the prompt returns so the user can finish entering data; answering No
                        // goes on to save.
                        bool credenzialiNonPresenti = false;
                        // For non-substitutes the list is null, so nothing is iterated and no
                        // prompt appears.
                        foreach (User u in utentiPerCredenziali ?? new List<User>())
                        {
                            X509Certificate2 x509Certificate;
                            // Reads the stored credentials of holder u on behalf of the host user.
                            // The out certificate is not used in this method.
                            Credenziali crnz = DAO.Millewin.EncryptedCredentialsWrapper.GetCredenziali("sogei", true,
                                u.CodiceFiscale, Globals.Millewin.User, out x509Certificate, "_uid", false);
                            username = crnz.Username;
                            password = crnz.Password;
                            pincode = crnz.Pincode;
                            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password) || string.IsNullOrEmpty(pincode))
                            {
                                credenzialiNonPresenti = true;
                                break;
                            }
                        }
                        if (credenzialiNonPresenti)
                            if (MessageBox.Show("Attenzione: Credenziali incomplete per i medici titolari per cui si stà lavorando!" +
                                Environment.NewLine + "Si ricorda che l'utente sostituto privo di credenziali proprie può usare quelle del titolare per l'invio delle ricette rosse." +
                                Environment.NewLine + "Completare l'inserimento dei dati prima di uscire?", "Avviso",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                return;
                    }
                }
            }

            // SaveData returns true on both of its return paths, so the form closes unless
            // SaveData throws.
            if (!SaveData(false))
                return;

            this.Cursor = Cursors.Default;

            this.Close();
        }

        /// <summary>
        /// Builds a fresh Credenziali from the controls. The proxy fields come first so that the
        /// soloProxy path can store just those. On a full save, general settings go through
        /// SetCredenziali, and username, password and pincode are assigned afterwards and passed
        /// through SetCredenzialiTS.
        /// </summary>
        private bool SaveData(bool soloProxy)
        {
            this.Cursor = Cursors.WaitCursor;
            Credenziali cr = new Credenziali();
            CredenzialiManager cm = new CredenzialiManager(Globals.Millewin);

            cr.ProxyEnabled = cbUseProxy.Checked;
            // With the proxy off, blank strings are saved, so any earlier proxy server and login
            // are replaced.
            if (cr.ProxyEnabled)
            {
                cr.ProxyServer = tbProxyServer.Text;
                cr.ProxyUsername = tbProxyUsername.Text;
                cr.ProxyPassword = tbProxyPassword.Text;
            }
            else
            {
                cr.ProxyServer = string.Empty;
                cr.ProxyUsername = string.Empty;
                cr.ProxyPassword = string.Empty;
            }

            if (soloProxy)
            {
                cm.SetCredenzialiProxy(cr);
                this.Cursor = Cursors.Default;
                return true;
            }

            // Without the host application, the edited identity is copied onto the in-memory user
            // object.
            if (!Globals.MillewinInstalled)
            {
                // Ho Millewin Senza destinazione salvo sul medico le informazioni
                ((User)Globals.User).Cognome = tbCognome.Text;
                ((User)Globals.User).Nome = tbNome.Text;
                ((User)Globals.User).CodiceRegione = tbCodRegione.Text;
                ((User)Globals.User).CodiceAsl = tbCodiceAsl.Text;
            }

            // Fixed format, independent of culture; LoadData parses it back.
            cr.DataRinnovo = dpDataModifica.Value.ToString("yyyy-MM-dd");
            cr.NumeroIscrizioneOrdine = tbMedicoNumeroIscrizioneOrdine.Text;
            cr.UltimoLuogoFirma = tbMedicoUltimoLuogoFirma.Text;
            cr.ProvinciaIscrizioneAlbo = tbMedicoProvIscrizioneAlbo.Text;
            // With no selection, an empty code is saved.
            cr.CodiceSpecializzazione = "";
            if (cbMedicoSpecializzazione.SelectedItem != null)
            {
                Specializzazione sp = (Specializzazione)cbMedicoSpecializzazione.SelectedItem;
                cr.CodiceSpecializzazione = sp.Codice;
            }

            cr.UseSmartCard = cbCNS.Checked;
            cr.AskMailSmsInfo = chk_AskSendMail.Checked;
            cr.MaxDayPrognosi = (int)nupdGiorniPrognosi.Value;
            cr.RiproponiInps = chkRiproponiINPS.Checked;
            cr.StampaFasciaCRossa = chkFasciaCsuRossa.Checked;
            cr.DisabilitaInvioMelsarix = chkDisabilitaInvio.Checked;

            cm.SetCredenziali(cr);

            // Runs on every full save, not only when the demat checkbox changed.
            GestioneRegistroDemat();

            if (gbDatiInps.Visible)
            {
                cr.Username = tbUsername.Text.TrimEnd();
                // In smart-card mode the literal "cns_mode" is stored instead of a password.
                // Username and password lose trailing spaces; the pincode is stored as typed.
                cr.Password = cbCNS.Checked ? "cns_mode" : tbPassword.Text.TrimEnd();
                cr.Pincode = tbPincode.Text;
                cm.SetCredenzialiTS(cr, (User)Globals.Millewin.User);
            }


            if (gbImpostazioniMELSARIX.Visible)
            {
                // The summary option is written only when the MELSARIX group is shown; it is hidden in
                // NORLEBEX and SISS modes.
                Globals.Millewin.SetOpzione(TipoOpzione.Tabella, "opzioni\\sogei_AccediAlRiepilogo", chkDisattivaRiepilogo.Checked.YesNoToStr());
            }

            // Gated by the visibility decided on Load. The value is written as "true" or "false"
            // and read back with StringToLogic.
            if (chkSpecialisticaPromemoria.Visible)
            {
                Globals.Millewin.SetOpzione(TipoOpzione.Processo, "demat_specialistiche_su_prom", chkSpecialisticaPromemoria.Checked ? "true" : "false");
            }
            // Gated by the Enabled state set on Load, so the option is written only where it was
            // loaded.
            if (chkAbilitaErogabilita.Enabled)
            {
                Globals.Millewin.SetOpzione(TipoOpzione.Processo, "demat_abilita_erogabilita", chkAbilitaErogabilita.Checked ? "true" : "false");
            }

            this.Cursor = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Edits two pipe-separated project lists under a LocalMachine key, which needs registry
        /// write access. A checked demat box adds the token to both lists. A visible but unchecked
        /// box, while demat is active, removes it. A hidden box changes nothing.
        /// </summary>
        private void GestioneRegistroDemat()
        {
            if (chkAttivaDematerializzata.Visible && chkAttivaDematerializzata.Checked)
            {
                RegistryKey rk = Registry.LocalMachine;
                // OpenSubKey returns null when the key is missing. In that case the child key is
                // created under the parent and opened again for writing.
                RegistryKey dedalus = rk.OpenSubKey("SOFTWARE\\Elvetia-Dedalus", true);
                RegistryKey mw_gate = rk.OpenSubKey("SOFTWARE\\Elvetia-Dedalus\\mw_gate", true);
                if (mw_gate == null)
                {
                    dedalus.CreateSubKey("mw_gate");
                    mw_gate = rk.OpenSubKey("SOFTWARE\\Elvetia-Dedalus\\mw_gate", true);
                }

                // A missing value is set to the token alone. The ToUpper test stops a
                // differently-cased token from being added twice. Example: "ABC" becomes "ABC|"
                // plus the token, while "ABC|" gets no extra separator.
                object ap = mw_gate.GetValue("DEMAT_lista_progetti_attivi");
                if (ap == null)
                    mw_gate.SetValue("DEMAT_lista_progetti_attivi", "SOGEI", RegistryValueKind.String);
                else
                {
                    if (!ap.ToString().ToUpper().Contains("SOGEI"))
                        mw_gate.SetValue("DEMAT_lista_progetti_attivi", ap.ToString() + (ap.ToString().TrimEnd().EndsWith("|") ? "" : "|") + "SOGEI", RegistryValueKind.String);
                }

                // The cancellation list follows the same add-if-absent rule as the list above.
                object acp = mw_gate.GetValue("DEMAT_lista_progetti_attivi_CANCELLAZIONE");
                if (acp == null)
                    mw_gate.SetValue("DEMAT_lista_progetti_attivi_CANCELLAZIONE", "SOGEI", RegistryValueKind.String);
                else
                {
                    if (!acp.ToString().ToUpper().Contains("SOGEI"))
                        mw_gate.SetValue("DEMAT_lista_progetti_attivi_CANCELLAZIONE", acp.ToString() + (acp.ToString().TrimEnd().EndsWith("|") ? "" : "|") + "SOGEI", RegistryValueKind.String);
                }
            }
            else
                if (chkAttivaDematerializzata.Visible && GenericUtils.isDematAttiva())
            {
                // Reached only when the checkbox is visible and unchecked and demat is currently
                // active.
                RegistryKey rk = Registry.LocalMachine;
                RegistryKey key = rk.OpenSubKey("SOFTWARE\\Elvetia-Dedalus\\mw_gate", true);
                object progettiAttivi = key.GetValue("DEMAT_lista_progetti_attivi");
                // Removing the token together with a leading "|" keeps the separators tidy: "ABC|"
                // plus the token becomes "ABC". A value holding only the token becomes empty. In
                // both cases the remaining text is stored uppercased.
                if (progettiAttivi.ToString().ToUpper().Contains("|SOGEI"))
                    key.SetValue("DEMAT_lista_progetti_attivi", progettiAttivi.ToString().ToUpper().Replace("|SOGEI", string.Empty), RegistryValueKind.String);
                else
                    key.SetValue("DEMAT_lista_progetti_attivi", progettiAttivi.ToString().ToUpper().Replace("SOGEI", string.Empty), RegistryValueKind.String);

                object acp = key.GetValue("DEMAT_lista_progetti_attivi_CANCELLAZIONE");
                // The cancellation list is edited only if it exists, using the same removal rule.
                if (acp != null)
                {
                    if (acp.ToString().ToUpper().Contains("|SOGEI"))
                        key.SetValue("DEMAT_lista_progetti_attivi_CANCELLAZIONE", acp.ToString().ToUpper().Replace("|SOGEI", string.Empty), RegistryValueKind.String);
                    else
                        key.SetValue("DEMAT_lista_progetti_attivi_CANCELLAZIONE", acp.ToString().ToUpper().Replace("SOGEI", string.Empty), RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Clears and refills the combo with every specialization and selects the one whose Codice
        /// equals the given code. If several match, the last one wins. An empty code selects
        /// nothing, so SaveData writes "" and, without the host application, CheckData reports the
        /// field as empty.
        /// </summary>
        private void AddSpecializzazioni(string Codice)
        {
            cbMedicoSpecializzazione.Items.Clear();
            using (InvaliditaCertificateManager icm = new InvaliditaCertificateManager(Globals.Millewin))
            {
                List<Specializzazione> ls = icm.getSpecializzazioni();
                Specializzazione spec = null;
                foreach (Specializzazione sp in ls)
                {
                    if (!string.IsNullOrEmpty(Codice) && sp.Codice.Equals(Codice))
                        spec = sp;
                    cbMedicoSpecializzazione.Items.Add(sp);
                }
                if (spec != null)
                    cbMedicoSpecializzazione.SelectedItem = spec;
            }
        }

        /// <summary>
        /// Collects every error into one message and shows it once, returning true only if there
        /// are none. soloProxy skips all the doctor and credential checks. Identity and
        /// registration fields are required only when the host application is not installed.
        /// </summary>
        private bool CheckData(bool soloProxy)
        {
            bool cdError = false;
            string errMsg = "";
            this.Cursor = Cursors.WaitCursor;
            if (!soloProxy)
            {
                if (!Globals.MillewinInstalled)
                {
                    if (string.IsNullOrEmpty(tbCognome.Text))
                    {
                        errMsg += "Cognome Medico Vuoto!\n";
                        cdError = true;
                    }
                    if (string.IsNullOrEmpty(tbNome.Text))
                    {
                        errMsg += "Nome Medico Vuoto!\n";
                        cdError = true;
                    }
                    if (string.IsNullOrEmpty(tbCodRegione.Text))
                    {
                        errMsg += "Codice Regione Vuoto!\n";
                        cdError = true;
                    }
                    if (string.IsNullOrEmpty(tbCodiceAsl.Text))
                    {
                        errMsg += "Codice ASL Vuoto!\n";
                        cdError = true;
                    }

                    if (string.IsNullOrEmpty(tbMedicoNumeroIscrizioneOrdine.Text))
                    {
                        errMsg += "Numero Iscrizione all'Ordine Vuoto!\n";
                        cdError = true;
                    }
                    if (string.IsNullOrEmpty(tbMedicoUltimoLuogoFirma.Text))
                    {
                        errMsg += "Luogo di Firma Vuoto!\n";
                        cdError = true;
                    }
                    if (string.IsNullOrEmpty(tbMedicoProvIscrizioneAlbo.Text))
                    {
                        errMsg += "Provincia di Iscrizione all'Albo Vuoto!\n";
                        cdError = true;
                    }
                    if (cbMedicoSpecializzazione.SelectedIndex == -1)
                    {
                        errMsg += "Specializzazione Vuoto!\n";
                        cdError = true;
                    }
                }
                // The comparison ignores case, because a stored password of "_BLOCKED" is treated
                // as empty on load.
                if (tbPassword.Text.ToUpper() == "_BLOCKED")
                {
                    errMsg += "Password Non Valida! (la password inserita è una parola chiave del sistema)\n";
                    cdError = true;
                }
                // An empty pincode is allowed. A non-empty one must parse as a number and be at
                // least 10 characters long; together with MaxLength 10 this means exactly 10.
                // Example: "123" fails on length, and pasted text with letters fails the numeric
                // test.
                if (!string.IsNullOrEmpty(tbPincode.Text))
                {
                    long numtest;
                    if (!long.TryParse(tbPincode.Text, out numtest))
                    {
                        errMsg += "Il pincode deve contenere solo valori numerici!\n";
                        cdError = true;
                    }
                    else
                    {
                        if (tbPincode.Text.Length < 10)
                        {
                            errMsg += "Lunghezza PINCODE errata! deve essere composto da 10 cifre.\n";
                            cdError = true;
                        }
                    }
                }

                DateTime dataModifica = dpDataModifica.Value;
            }

            // With the proxy on, a server is required, and username and password must be given
            // both or neither. Example: a username with an empty password reports "Proxy Password
            // Vuoto!".
            if (cbUseProxy.Checked)
            {
                if (string.IsNullOrEmpty(tbProxyServer.Text) || string.IsNullOrEmpty(tbProxyServer.Text))
                {
                    errMsg += "Proxy Server Vuoto!\n";
                    cdError = true;
                }
                if (!string.IsNullOrEmpty(tbProxyUsername.Text) || !string.IsNullOrEmpty(tbProxyPassword.Text))
                {
                    if (string.IsNullOrEmpty(tbProxyUsername.Text))
                    {
                        errMsg += "Proxy Username Vuoto!\n";
                        cdError = true;
                    }
                    if (string.IsNullOrEmpty(tbProxyPassword.Text))
                    {
                        errMsg += "Proxy Password Vuoto!\n";
                        cdError = true;
                    }
                }
            }
            if (cdError)
                MessageBox.Show(errMsg, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            this.Cursor = Cursors.Default;
            return !cdError;
        }

        private void cbUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            AbilitaProxy();
        }

        /// <summary>
        /// Enables the three proxy boxes only while the proxy checkbox is checked. Load calls it
        /// once, and every toggle calls it again.
        /// </summary>
        private void AbilitaProxy()
        {
            bool abilita = cbUseProxy.Checked;
            tbProxyServer.Enabled = abilita;
            tbProxyUsername.Enabled = abilita;
            tbProxyPassword.Enabled = abilita;
        }

        private void btn_TestMail_Click(object sender, EventArgs e)
        {
            _send_mail();
        }

        /// <summary>
        /// Asks for an address in a modal dialog. If that dialog returns OK with an address, sends
        /// a test message. The proxy settings come from storage, so unsaved proxy edits are not
        /// used; "Salva Proxy" stores them first. A failure is shown to the user instead of being
        /// raised.
        /// </summary>
        private void _send_mail()
        {
            string destMail = string.Empty;

            using (frmNetServiceGui frm = new frmNetServiceGui(destMail, string.Empty))
            {
                frm.Owner = this;
                frm.ShowDialog();
                if (frm.DialogResult == System.Windows.Forms.DialogResult.OK && (!string.IsNullOrEmpty(frm.email_address)))
                {
                    destMail = frm.email_address;
                    if (!string.IsNullOrEmpty(destMail))
                    {
                        try
                        {
                            string msg = "Mail inviata automaticamente al server di posta per testare il funzionamento del servizio.";
                            msg += Environment.NewLine;
                            msg += "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.";
                            Utility.SMTPEmail.MailProperties mp = new Utility.SMTPEmail.MailProperties();
                            // The metadata carries the user's tax code and region, and mail_type
                            // marks the message as a test.
                            mp.Practitioner = ((INorvatecUser)Globals.Millewin.User).CodiceFiscale;
                            mp.Country = ((INorvatecUser)Globals.Millewin.User).CodiceRegione;
                            mp.KeyValues = new Dictionary<string, string>();
                            mp.KeyValues.Add("mail_type", "acn_test_mail");
                            CredenzialiManager cm = new CredenzialiManager(Globals.Millewin);
                            Credenziali cr = cm.GetCredenziali(false);
                            MailManager.SendEmailSSL(string.Empty, destMail, "Notifica avvenuto invio mail",
                                string.Empty, msg, ((INorvatecUser)Globals.Millewin.User).Nome + " " + ((INorvatecUser)Globals.Millewin.User).Cognome,
                                mp, cr.ProxyServer, cr.ProxyUsername, cr.ProxyPassword);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                }
            }          
        }

        /// <summary>
        /// Either direction clears the password. Smart-card mode also disables both the password
        /// box and the verify button.
        /// </summary>
        private void cbCNS_CheckedChanged(object sender, EventArgs e)
        {
            if (cbCNS.Checked)
            {
                tbPassword.Text = string.Empty;
                tbPassword.Enabled = false;
                btnVerificaCredenziali.Enabled = false;
            }
            else
            {
                tbPassword.Text = string.Empty;
                tbPassword.Enabled = true;
                btnVerificaCredenziali.Enabled = true;
            }
        }

        private void tbPincode_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits and control keys such as Backspace. Pasted text bypasses
            // KeyPress, which is why CheckData checks the pincode again.
            if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
                e.Handled = true;
        }

        private void btnVerificaCredenziali_Click(object sender, EventArgs e)
        {
            // The flag is cleared before validation, so OK will not offer a second check even if
            // the checks below fail.
            mostraAvvisoVerificaCredenziali = false;

            if (!CheckData(false))
                return;

            if (string.IsNullOrEmpty(tbUsername.Text) || string.IsNullOrEmpty(tbPassword.Text) || string.IsNullOrEmpty(tbPincode.Text))
            {
                MessageBox.Show("Attenzione: Credenziali incomplete!", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            VerificaCredenziali();
        }

        /// <summary>
        /// Verifies the values currently typed in the form, including the unsaved proxy settings.
        /// It returns true whenever the call completes without an exception, even if verification
        /// returned false and no message was shown. It returns false only after an exception, and
        /// btnOk_Click uses that to abort the save.
        /// </summary>
        private bool VerificaCredenziali()
        {
            bool verificaCredenzialiEseguita = false;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                using (SendToMelsarixManager stm = new SendToMelsarixManager(Globals.Millewin))
                {
                    if (stm.VerificaCredenziali(tbUsername.Text.TrimEnd(), tbPassword.Text.TrimEnd(), tbPincode.Text,
                        cbUseProxy.Checked, tbProxyServer.Text, tbProxyUsername.Text, tbProxyPassword.Text))
                        MessageBox.Show("Credenziali impostate correttamente", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                verificaCredenzialiEseguita = true;
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.Cursor = Cursors.Default;
                // An HTTP 500 is recognised by its message text in Italian or English, lowercased
                // first, and is reported as wrong credentials or an unavailable service.
                if (ex.Message.ToLower().Contains("(500) errore interno del server") ||
                    ex.Message.ToLower().Contains("(500) internal server error"))
                    MessageBox.Show("Username e Password non corretti o servizio di verifica al momento non disponibile.\n Verificare la funzionalità di altri servizi per valutare la correttezza delle impostazioni.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else
                    MessageBox.Show(ex.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return verificaCredenzialiEseguita;
        }

        /// <summary>
        /// Validates and saves only the proxy settings, and the form stays open.
        /// </summary>
        private void btnSalvaProxy_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (!CheckData(true))
                return;
            if (!SaveData(true))
                return;
            this.Cursor = Cursors.Default;
        }

        private void chkAttivaDematerializzata_Click(object sender, EventArgs e)
        {
            // Click fires after Checked has toggled, so Checked already holds the new state. The
            // handler only shows a notice; the registry change happens in SaveData on OK.
            string msgToShow = "La modifica sarà applicata al prossimo riavvio di Millewin.";
            if (chkAttivaDematerializzata.Checked)
                msgToShow += "\r\nAl riavvio verificare che sia correttamente impostato il blocchetto per la stampa delle ricette rosse dal menu 'Stampa/Imposta blocchetto'";
            else
                msgToShow += "\r\nAl riavvio verificare che sia correttamente impostato il blocchetto per la stampa delle ricette rosse dal menu 'Scambio dati/Integrazione MilleACN'";
            MessageBox.Show(msgToShow, "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void btnCredenzialiTitolare_Click(object sender, EventArgs e)
        {
            // A null list (non-substitute) and an empty list give the same message. Otherwise the
            // holder list is passed to a modal dialog.
            if (utentiPerCredenziali == null || utentiPerCredenziali.Count <= 0)
            {
                MessageBox.Show("ATTENZIONI: Per la Regione di appartenenza non è possibile impostare le credenziali SOGEI di un medico titolare.", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            frmCredenzialiTitolari frmCredT = new frmCredenzialiTitolari() { UtentiPerCredenziali = utentiPerCredenziali };
            frmCredT.ShowDialog();
        }

        /// <summary>
        /// Wired to KeyUp of the username, password and pincode boxes. Changes made from code do
        /// not raise it.
        /// </summary>
        private void tbCredenzialiChanged(object sender, EventArgs e)
        {
            mostraAvvisoVerificaCredenziali = true;
        }

        private void chkMostraCaratteri_CheckedChanged(object sender, EventArgs e)
        {
            // '\0' turns masking off, so the password shows as plain text.
            tbPassword.PasswordChar = chkMostraCaratteri.Checked ? '\0' : '*';
        }

        private void chkSpecialisticaPromemoria_Click(object sender, EventArgs e)
        {
            string msgToShow = "La modifica sarà applicata al prossimo riavvio di Millewin.";
            MessageBox.Show(msgToShow, "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void chkAbilitaErogabilita_MouseHover(object sender, EventArgs e)
        {
            ToolTip ttchkAbilitaErogabilita = new ToolTip();
            ttchkAbilitaErogabilita.SetToolTip(this.chkAbilitaErogabilita, "Abilita stato erogabilità impegnativa a MMG, Sostituti e collaboratori associati");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and wires the controls. Choices made here are relied on elsewhere: pincode
        /// MaxLength 10, username MaxLength 16, identity boxes disabled, OK as AcceptButton and
        /// "Chiudi" as CancelButton, and the Load, Click, KeyUp, KeyPress and CheckedChanged
        /// handlers attached to the methods above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmProprieta));
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbImpostazioniMELSARIX = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkAttivaDematerializzata = new System.Windows.Forms.CheckBox();
            this.chkSpecialisticaPromemoria = new System.Windows.Forms.CheckBox();
            this.chkDisabilitaInvio = new System.Windows.Forms.CheckBox();
            this.chkDisattivaRiepilogo = new System.Windows.Forms.CheckBox();
            this.chkFasciaCsuRossa = new System.Windows.Forms.CheckBox();
            this.gbProxy = new System.Windows.Forms.GroupBox();
            this.btnSalvaProxy = new System.Windows.Forms.Button();
            this.cbUseProxy = new System.Windows.Forms.CheckBox();
            this.tbProxyPassword = new System.Windows.Forms.TextBox();
            this.tbProxyUsername = new System.Windows.Forms.TextBox();
            this.tbProxyServer = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbAppSettings = new System.Windows.Forms.GroupBox();
            this.chkRiproponiINPS = new System.Windows.Forms.CheckBox();
            this.nupdGiorniPrognosi = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.btn_TestMail = new System.Windows.Forms.Button();
            this.chk_AskSendMail = new System.Windows.Forms.CheckBox();
            this.gbDatiInps = new System.Windows.Forms.GroupBox();
            this.chkAbilitaErogabilita = new System.Windows.Forms.CheckBox();
            this.chkMostraCaratteri = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.btnCredenzialiTitolare = new System.Windows.Forms.Button();
            this.dpDataModifica = new MilleACN.Controls.MyDateTimePicker();
            this.btnVerificaCredenziali = new System.Windows.Forms.Button();
            this.cbCNS = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tbPincode = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.gbDatiMedico = new System.Windows.Forms.GroupBox();
            this.cbMedicoSpecializzazione = new System.Windows.Forms.ComboBox();
            this.tbMedicoProvIscrizioneAlbo = new System.Windows.Forms.TextBox();
            this.tbMedicoUltimoLuogoFirma = new System.Windows.Forms.TextBox();
            this.tbMedicoNumeroIscrizioneOrdine = new System.Windows.Forms.TextBox();
            this.tbCodiceAsl = new System.Windows.Forms.TextBox();
            this.tbCodRegione = new System.Windows.Forms.TextBox();
            this.tbNome = new System.Windows.Forms.TextBox();
            this.tbCognome = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.gbImpostazioniMELSARIX.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.gbProxy.SuspendLayout();
            this.gbAppSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdGiorniPrognosi)).BeginInit();
            this.gbDatiInps.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gbDatiMedico.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.gbImpostazioniMELSARIX);
            this.panel1.Controls.Add(this.gbProxy);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.gbAppSettings);
            this.panel1.Controls.Add(this.gbDatiInps);
            this.panel1.Controls.Add(this.gbDatiMedico);
            this.panel1.Location = new System.Drawing.Point(2, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(673, 457);
            this.panel1.TabIndex = 0;
            // 
            // gbImpostazioniMELSARIX
            // 
            this.gbImpostazioniMELSARIX.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbImpostazioniMELSARIX.Controls.Add(this.flowLayoutPanel1);
            this.gbImpostazioniMELSARIX.Location = new System.Drawing.Point(348, 301);
            this.gbImpostazioniMELSARIX.Name = "gbImpostazioniMELSARIX";
            this.gbImpostazioniMELSARIX.Size = new System.Drawing.Size(309, 124);
            this.gbImpostazioniMELSARIX.TabIndex = 14;
            this.gbImpostazioniMELSARIX.TabStop = false;
            this.gbImpostazioniMELSARIX.Text = "Impostazioni per Invio Prescrizioni al MELSARIX:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.chkAttivaDematerializzata);
            this.flowLayoutPanel1.Controls.Add(this.chkSpecialisticaPromemoria);
            this.flowLayoutPanel1.Controls.Add(this.chkDisabilitaInvio);
            this.flowLayoutPanel1.Controls.Add(this.chkDisattivaRiepilogo);
            this.flowLayoutPanel1.Controls.Add(this.chkFasciaCsuRossa);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(6, 15);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(297, 104);
            this.flowLayoutPanel1.TabIndex = 6;
            // 
            // chkAttivaDematerializzata
            // 
            this.chkAttivaDematerializzata.AutoSize = true;
            this.chkAttivaDematerializzata.Location = new System.Drawing.Point(3, 0);
            this.chkAttivaDematerializzata.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.chkAttivaDematerializzata.Name = "chkAttivaDematerializzata";
            this.chkAttivaDematerializzata.Size = new System.Drawing.Size(186, 17);
            this.chkAttivaDematerializzata.TabIndex = 13;
            this.chkAttivaDematerializzata.Text = "Attiva prescrizioni dematerializzate";
            this.chkAttivaDematerializzata.UseVisualStyleBackColor = true;
            // 
            // chkSpecialisticaPromemoria
            // 
            this.chkSpecialisticaPromemoria.AutoSize = true;
            this.chkSpecialisticaPromemoria.Location = new System.Drawing.Point(3, 20);
            this.chkSpecialisticaPromemoria.Name = "chkSpecialisticaPromemoria";
            this.chkSpecialisticaPromemoria.Size = new System.Drawing.Size(156, 17);
            this.chkSpecialisticaPromemoria.TabIndex = 15;
            this.chkSpecialisticaPromemoria.Text = "Specialistica su promemoria";
            this.chkSpecialisticaPromemoria.UseVisualStyleBackColor = true;
            this.chkSpecialisticaPromemoria.Click += new System.EventHandler(this.chkSpecialisticaPromemoria_Click);
            // 
            // chkDisabilitaInvio
            // 
            this.chkDisabilitaInvio.AutoSize = true;
            this.chkDisabilitaInvio.Location = new System.Drawing.Point(3, 43);
            this.chkDisabilitaInvio.Name = "chkDisabilitaInvio";
            this.chkDisabilitaInvio.Size = new System.Drawing.Size(133, 17);
            this.chkDisabilitaInvio.TabIndex = 12;
            this.chkDisabilitaInvio.Text = "Disabilito l'invio al MELSARIX";
            this.chkDisabilitaInvio.UseVisualStyleBackColor = true;
            // 
            // chkDisattivaRiepilogo
            // 
            this.chkDisattivaRiepilogo.AutoSize = true;
            this.chkDisattivaRiepilogo.Location = new System.Drawing.Point(3, 66);
            this.chkDisattivaRiepilogo.Name = "chkDisattivaRiepilogo";
            this.chkDisattivaRiepilogo.Size = new System.Drawing.Size(233, 17);
            this.chkDisattivaRiepilogo.TabIndex = 14;
            this.chkDisattivaRiepilogo.Text = "Disattiva accesso al Riepilogo Invii all'uscita";
            this.chkDisattivaRiepilogo.UseVisualStyleBackColor = true;
            // 
            // chkFasciaCsuRossa
            // 
            this.chkFasciaCsuRossa.AutoSize = true;
            this.chkFasciaCsuRossa.Location = new System.Drawing.Point(3, 89);
            this.chkFasciaCsuRossa.Name = "chkFasciaCsuRossa";
            this.chkFasciaCsuRossa.Size = new System.Drawing.Size(185, 17);
            this.chkFasciaCsuRossa.TabIndex = 11;
            this.chkFasciaCsuRossa.Text = "Stampa Fascia C su ricetta Rossa";
            this.chkFasciaCsuRossa.UseVisualStyleBackColor = true;
            // 
            // gbProxy
            // 
            this.gbProxy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProxy.Controls.Add(this.btnSalvaProxy);
            this.gbProxy.Controls.Add(this.cbUseProxy);
            this.gbProxy.Controls.Add(this.tbProxyPassword);
            this.gbProxy.Controls.Add(this.tbProxyUsername);
            this.gbProxy.Controls.Add(this.tbProxyServer);
            this.gbProxy.Controls.Add(this.label15);
            this.gbProxy.Controls.Add(this.label14);
            this.gbProxy.Controls.Add(this.label13);
            this.gbProxy.Location = new System.Drawing.Point(348, 102);
            this.gbProxy.Name = "gbProxy";
            this.gbProxy.Size = new System.Drawing.Size(309, 195);
            this.gbProxy.TabIndex = 13;
            this.gbProxy.TabStop = false;
            this.gbProxy.Text = "Impostazioni di Connessione:";
            // 
            // btnSalvaProxy
            // 
            this.btnSalvaProxy.Location = new System.Drawing.Point(173, 150);
            this.btnSalvaProxy.Name = "btnSalvaProxy";
            this.btnSalvaProxy.Size = new System.Drawing.Size(117, 23);
            this.btnSalvaProxy.TabIndex = 13;
            this.btnSalvaProxy.Text = "Salva Proxy";
            this.btnSalvaProxy.UseVisualStyleBackColor = true;
            this.btnSalvaProxy.Click += new System.EventHandler(this.btnSalvaProxy_Click);
            // 
            // cbUseProxy
            // 
            this.cbUseProxy.AutoSize = true;
            this.cbUseProxy.Location = new System.Drawing.Point(10, 23);
            this.cbUseProxy.Name = "cbUseProxy";
            this.cbUseProxy.Size = new System.Drawing.Size(259, 17);
            this.cbUseProxy.TabIndex = 6;
            this.cbUseProxy.Text = "Utilizzo di un Proxy per la connessione ad internet";
            this.cbUseProxy.UseMnemonic = false;
            this.cbUseProxy.UseVisualStyleBackColor = true;
            this.cbUseProxy.CheckedChanged += new System.EventHandler(this.cbUseProxy_CheckedChanged);
            // 
            // tbProxyPassword
            // 
            this.tbProxyPassword.Location = new System.Drawing.Point(78, 113);
            this.tbProxyPassword.Name = "tbProxyPassword";
            this.tbProxyPassword.Size = new System.Drawing.Size(212, 20);
            this.tbProxyPassword.TabIndex = 5;
            // 
            // tbProxyUsername
            // 
            this.tbProxyUsername.Location = new System.Drawing.Point(78, 84);
            this.tbProxyUsername.Name = "tbProxyUsername";
            this.tbProxyUsername.Size = new System.Drawing.Size(212, 20);
            this.tbProxyUsername.TabIndex = 4;
            // 
            // tbProxyServer
            // 
            this.tbProxyServer.Location = new System.Drawing.Point(78, 58);
            this.tbProxyServer.Name = "tbProxyServer";
            this.tbProxyServer.Size = new System.Drawing.Size(212, 20);
            this.tbProxyServer.TabIndex = 3;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 116);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Password";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 87);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 13);
            this.label14.TabIndex = 1;
            this.label14.Text = "Username";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 61);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(38, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Server";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(501, 429);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(582, 429);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Chiudi";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // gbAppSettings
            // 
            this.gbAppSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbAppSettings.Controls.Add(this.chkRiproponiINPS);
            this.gbAppSettings.Controls.Add(this.nupdGiorniPrognosi);
            this.gbAppSettings.Controls.Add(this.label16);
            this.gbAppSettings.Controls.Add(this.btn_TestMail);
            this.gbAppSettings.Controls.Add(this.chk_AskSendMail);
            this.gbAppSettings.Location = new System.Drawing.Point(12, 301);
            this.gbAppSettings.Name = "gbAppSettings";
            this.gbAppSettings.Size = new System.Drawing.Size(325, 124);
            this.gbAppSettings.TabIndex = 2;
            this.gbAppSettings.TabStop = false;
            this.gbAppSettings.Text = "Impostazioni per Invio Certificato:";
            // 
            // chkRiproponiINPS
            // 
            this.chkRiproponiINPS.AutoSize = true;
            this.chkRiproponiINPS.Location = new System.Drawing.Point(10, 48);
            this.chkRiproponiINPS.Name = "chkRiproponiINPS";
            this.chkRiproponiINPS.Size = new System.Drawing.Size(194, 17);
            this.chkRiproponiINPS.TabIndex = 24;
            this.chkRiproponiINPS.Text = "Riproponi Ultimo Certificato se fallito";
            this.chkRiproponiINPS.UseVisualStyleBackColor = true;
            // 
            // nupdGiorniPrognosi
            // 
            this.nupdGiorniPrognosi.Location = new System.Drawing.Point(210, 72);
            this.nupdGiorniPrognosi.Name = "nupdGiorniPrognosi";
            this.nupdGiorniPrognosi.Size = new System.Drawing.Size(53, 20);
            this.nupdGiorniPrognosi.TabIndex = 23;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(7, 74);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(197, 13);
            this.label16.TabIndex = 22;
            this.label16.Text = "Avviso sui giorni di prognosi maggiore di:";
            // 
            // btn_TestMail
            // 
            this.btn_TestMail.Location = new System.Drawing.Point(111, 19);
            this.btn_TestMail.Name = "btn_TestMail";
            this.btn_TestMail.Size = new System.Drawing.Size(117, 23);
            this.btn_TestMail.TabIndex = 21;
            this.btn_TestMail.Text = "Test servizio mail";
            this.btn_TestMail.UseVisualStyleBackColor = true;
            this.btn_TestMail.Click += new System.EventHandler(this.btn_TestMail_Click);
            // 
            // chk_AskSendMail
            // 
            this.chk_AskSendMail.AutoSize = true;
            this.chk_AskSendMail.Location = new System.Drawing.Point(10, 23);
            this.chk_AskSendMail.Name = "chk_AskSendMail";
            this.chk_AskSendMail.Size = new System.Drawing.Size(71, 17);
            this.chk_AskSendMail.TabIndex = 0;
            this.chk_AskSendMail.Text = "Invia Mail";
            this.chk_AskSendMail.UseVisualStyleBackColor = true;
            // 
            // gbDatiInps
            // 
            this.gbDatiInps.Controls.Add(this.chkAbilitaErogabilita);
            this.gbDatiInps.Controls.Add(this.chkMostraCaratteri);
            this.gbDatiInps.Controls.Add(this.groupBox3);
            this.gbDatiInps.Controls.Add(this.dpDataModifica);
            this.gbDatiInps.Controls.Add(this.btnVerificaCredenziali);
            this.gbDatiInps.Controls.Add(this.cbCNS);
            this.gbDatiInps.Controls.Add(this.label12);
            this.gbDatiInps.Controls.Add(this.tbPincode);
            this.gbDatiInps.Controls.Add(this.label11);
            this.gbDatiInps.Controls.Add(this.tbPassword);
            this.gbDatiInps.Controls.Add(this.tbUsername);
            this.gbDatiInps.Controls.Add(this.label9);
            this.gbDatiInps.Controls.Add(this.label10);
            this.gbDatiInps.Location = new System.Drawing.Point(12, 102);
            this.gbDatiInps.Name = "gbDatiInps";
            this.gbDatiInps.Size = new System.Drawing.Size(325, 195);
            this.gbDatiInps.TabIndex = 1;
            this.gbDatiInps.TabStop = false;
            this.gbDatiInps.Text = "Credenziali:";
            // 
            // chkAbilitaErogabilita
            // 
            this.chkAbilitaErogabilita.AutoSize = true;
            this.chkAbilitaErogabilita.Location = new System.Drawing.Point(10, 140);
            this.chkAbilitaErogabilita.Name = "chkAbilitaErogabilita";
            this.chkAbilitaErogabilita.Size = new System.Drawing.Size(279, 17);
            this.chkAbilitaErogabilita.TabIndex = 25;
            this.chkAbilitaErogabilita.Text = "Abilita stato erogabilità impegnativa ad utenti associati";
            this.chkAbilitaErogabilita.UseVisualStyleBackColor = true;
            this.chkAbilitaErogabilita.MouseHover += new System.EventHandler(this.chkAbilitaErogabilita_MouseHover);
            // 
            // chkMostraCaratteri
            // 
            this.chkMostraCaratteri.AutoSize = true;
            this.chkMostraCaratteri.Location = new System.Drawing.Point(220, 42);
            this.chkMostraCaratteri.Name = "chkMostraCaratteri";
            this.chkMostraCaratteri.Size = new System.Drawing.Size(99, 17);
            this.chkMostraCaratteri.TabIndex = 24;
            this.chkMostraCaratteri.Text = "Mostra caratteri";
            this.chkMostraCaratteri.UseVisualStyleBackColor = true;
            this.chkMostraCaratteri.CheckedChanged += new System.EventHandler(this.chkMostraCaratteri_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.btnCredenzialiTitolare);
            this.groupBox3.Location = new System.Drawing.Point(8, 156);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(311, 34);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            // 
            // label17
            // 
            this.label17.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.label17.Location = new System.Drawing.Point(6, 13);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(172, 16);
            this.label17.TabIndex = 22;
            this.label17.Text = "Solo per sostituti privi di credenziali";
            // 
            // btnCredenzialiTitolare
            // 
            this.btnCredenzialiTitolare.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCredenzialiTitolare.Location = new System.Drawing.Point(188, 9);
            this.btnCredenzialiTitolare.Name = "btnCredenzialiTitolare";
            this.btnCredenzialiTitolare.Size = new System.Drawing.Size(113, 20);
            this.btnCredenzialiTitolare.TabIndex = 21;
            this.btnCredenzialiTitolare.Text = "Credenziali Titolare";
            this.btnCredenzialiTitolare.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.btnCredenzialiTitolare.UseVisualStyleBackColor = true;
            this.btnCredenzialiTitolare.Click += new System.EventHandler(this.btnCredenzialiTitolare_Click);
            // 
            // dpDataModifica
            // 
            this.dpDataModifica.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dpDataModifica.Location = new System.Drawing.Point(86, 88);
            this.dpDataModifica.Name = "dpDataModifica";
            this.dpDataModifica.Size = new System.Drawing.Size(78, 20);
            this.dpDataModifica.TabIndex = 21;
            // 
            // btnVerificaCredenziali
            // 
            this.btnVerificaCredenziali.Location = new System.Drawing.Point(200, 110);
            this.btnVerificaCredenziali.Name = "btnVerificaCredenziali";
            this.btnVerificaCredenziali.Size = new System.Drawing.Size(117, 23);
            this.btnVerificaCredenziali.TabIndex = 20;
            this.btnVerificaCredenziali.Text = "Verifica Credenziali";
            this.btnVerificaCredenziali.UseVisualStyleBackColor = true;
            this.btnVerificaCredenziali.Click += new System.EventHandler(this.btnVerificaCredenziali_Click);
            // 
            // cbCNS
            // 
            this.cbCNS.AutoSize = true;
            this.cbCNS.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbCNS.Location = new System.Drawing.Point(6, 114);
            this.cbCNS.Name = "cbCNS";
            this.cbCNS.Size = new System.Drawing.Size(100, 17);
            this.cbCNS.TabIndex = 19;
            this.cbCNS.Text = "Usa Smart Card";
            this.cbCNS.UseVisualStyleBackColor = true;
            this.cbCNS.CheckedChanged += new System.EventHandler(this.cbCNS_CheckedChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 90);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(73, 13);
            this.label12.TabIndex = 17;
            this.label12.Text = "Data Modifica";
            // 
            // tbPincode
            // 
            this.tbPincode.Location = new System.Drawing.Point(69, 62);
            this.tbPincode.MaxLength = 10;
            this.tbPincode.Name = "tbPincode";
            this.tbPincode.Size = new System.Drawing.Size(145, 20);
            this.tbPincode.TabIndex = 16;
            this.tbPincode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbPincode_KeyPress);
            this.tbPincode.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbCredenzialiChanged);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 64);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(46, 13);
            this.label11.TabIndex = 15;
            this.label11.Text = "Pincode";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(69, 40);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(145, 20);
            this.tbPassword.TabIndex = 14;
            this.tbPassword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbCredenzialiChanged);
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(69, 18);
            this.tbUsername.MaxLength = 16;
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(145, 20);
            this.tbUsername.TabIndex = 13;
            this.tbUsername.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbCredenzialiChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Password";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 21);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(57, 13);
            this.label10.TabIndex = 11;
            this.label10.Text = "UserName";
            // 
            // gbDatiMedico
            // 
            this.gbDatiMedico.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbDatiMedico.Controls.Add(this.cbMedicoSpecializzazione);
            this.gbDatiMedico.Controls.Add(this.tbMedicoProvIscrizioneAlbo);
            this.gbDatiMedico.Controls.Add(this.tbMedicoUltimoLuogoFirma);
            this.gbDatiMedico.Controls.Add(this.tbMedicoNumeroIscrizioneOrdine);
            this.gbDatiMedico.Controls.Add(this.tbCodiceAsl);
            this.gbDatiMedico.Controls.Add(this.tbCodRegione);
            this.gbDatiMedico.Controls.Add(this.tbNome);
            this.gbDatiMedico.Controls.Add(this.tbCognome);
            this.gbDatiMedico.Controls.Add(this.label8);
            this.gbDatiMedico.Controls.Add(this.label7);
            this.gbDatiMedico.Controls.Add(this.label6);
            this.gbDatiMedico.Controls.Add(this.label5);
            this.gbDatiMedico.Controls.Add(this.label4);
            this.gbDatiMedico.Controls.Add(this.label3);
            this.gbDatiMedico.Controls.Add(this.label2);
            this.gbDatiMedico.Controls.Add(this.label1);
            this.gbDatiMedico.Location = new System.Drawing.Point(12, 5);
            this.gbDatiMedico.Name = "gbDatiMedico";
            this.gbDatiMedico.Size = new System.Drawing.Size(645, 95);
            this.gbDatiMedico.TabIndex = 0;
            this.gbDatiMedico.TabStop = false;
            this.gbDatiMedico.Text = "Dati Medico:";
            // 
            // cbMedicoSpecializzazione
            // 
            this.cbMedicoSpecializzazione.FormattingEnabled = true;
            this.cbMedicoSpecializzazione.Location = new System.Drawing.Point(469, 70);
            this.cbMedicoSpecializzazione.Name = "cbMedicoSpecializzazione";
            this.cbMedicoSpecializzazione.Size = new System.Drawing.Size(166, 21);
            this.cbMedicoSpecializzazione.TabIndex = 15;
            // 
            // tbMedicoProvIscrizioneAlbo
            // 
            this.tbMedicoProvIscrizioneAlbo.Location = new System.Drawing.Point(156, 70);
            this.tbMedicoProvIscrizioneAlbo.Name = "tbMedicoProvIscrizioneAlbo";
            this.tbMedicoProvIscrizioneAlbo.Size = new System.Drawing.Size(35, 20);
            this.tbMedicoProvIscrizioneAlbo.TabIndex = 14;
            // 
            // tbMedicoUltimoLuogoFirma
            // 
            this.tbMedicoUltimoLuogoFirma.Location = new System.Drawing.Point(279, 70);
            this.tbMedicoUltimoLuogoFirma.Name = "tbMedicoUltimoLuogoFirma";
            this.tbMedicoUltimoLuogoFirma.Size = new System.Drawing.Size(95, 20);
            this.tbMedicoUltimoLuogoFirma.TabIndex = 13;
            // 
            // tbMedicoNumeroIscrizioneOrdine
            // 
            this.tbMedicoNumeroIscrizioneOrdine.Location = new System.Drawing.Point(568, 45);
            this.tbMedicoNumeroIscrizioneOrdine.Name = "tbMedicoNumeroIscrizioneOrdine";
            this.tbMedicoNumeroIscrizioneOrdine.Size = new System.Drawing.Size(67, 20);
            this.tbMedicoNumeroIscrizioneOrdine.TabIndex = 12;
            // 
            // tbCodiceAsl
            // 
            this.tbCodiceAsl.Enabled = false;
            this.tbCodiceAsl.Location = new System.Drawing.Point(279, 44);
            this.tbCodiceAsl.Name = "tbCodiceAsl";
            this.tbCodiceAsl.Size = new System.Drawing.Size(46, 20);
            this.tbCodiceAsl.TabIndex = 11;
            // 
            // tbCodRegione
            // 
            this.tbCodRegione.Enabled = false;
            this.tbCodRegione.Location = new System.Drawing.Point(95, 45);
            this.tbCodRegione.Name = "tbCodRegione";
            this.tbCodRegione.Size = new System.Drawing.Size(58, 20);
            this.tbCodRegione.TabIndex = 10;
            // 
            // tbNome
            // 
            this.tbNome.Enabled = false;
            this.tbNome.Location = new System.Drawing.Point(279, 19);
            this.tbNome.Name = "tbNome";
            this.tbNome.Size = new System.Drawing.Size(157, 20);
            this.tbNome.TabIndex = 9;
            // 
            // tbCognome
            // 
            this.tbCognome.Enabled = false;
            this.tbCognome.Location = new System.Drawing.Point(71, 19);
            this.tbCognome.Name = "tbCognome";
            this.tbCognome.Size = new System.Drawing.Size(157, 20);
            this.tbCognome.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(380, 73);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(85, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Specializzazione";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 73);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(144, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Provincia di Iscrizione all'albo";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(197, 73);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 13);
            this.label6.TabIndex = 5;
            this.label6.Text = "Luogo di Firma";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(343, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(214, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "N° Iscrizione all'ordine provinciale dei medici";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(210, 48);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Codice ASL";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Codice Regione";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(238, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Nome";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Cognome";
            // 
            // frmProprieta
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(675, 460);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmProprieta";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Proprietà";
            this.Load += new System.EventHandler(this.frmProprieta_Load);
            this.panel1.ResumeLayout(false);
            this.gbImpostazioniMELSARIX.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.gbProxy.ResumeLayout(false);
            this.gbProxy.PerformLayout();
            this.gbAppSettings.ResumeLayout(false);
            this.gbAppSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdGiorniPrognosi)).EndInit();
            this.gbDatiInps.ResumeLayout(false);
            this.gbDatiInps.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.gbDatiMedico.ResumeLayout(false);
            this.gbDatiMedico.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
