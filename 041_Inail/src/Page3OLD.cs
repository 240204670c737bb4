/*
 * Edits the event part of a medical certificate object through a WinForms user control.
 * SetCertificato copies the certificate's event fields into the controls, and Save copies them
 * back into the same object, optionally running the mandatory-field checks. Both Save and the
 * selection button dereference m_Certificato without a null test, so SetCertificato must run
 * first. The remaining handlers link dependent controls: the place radio buttons drive the address
 * text, the code box and the search button; the date checkbox enables the time box; the combo
 * enables the duration box. Keystrokes in the time box are filtered, and on Validating the typed
 * time is normalised to HH:mm and checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Inail.Classes;
using log4net;
using System.Text.RegularExpressions;
using Eu.Teltaza.MilleCommons.Beans;
using Inail.Controls;
using Millewin.Bridge;

namespace Inail
{
    /// <summary>
    /// Pagina 3 Inail - Evento traumatico
    /// </summary>
   

    public partial class Page3OLD : UserControl
    {
        /// <summary>
        /// Records exceptions that Save and the time validation catch instead of rethrowing.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(Page3));

        /// <summary>
        /// Certificate being edited. It is null until SetCertificato runs, and only the two radio
        /// handlers check for that.
        /// </summary>
        private Inail.Resources.CertificatoMedicoType m_Certificato = null;

        /// <summary>
        /// Passed on to the comune search dialog opened by btnSeleziona_Click.
        /// </summary>
        MillebridgeLogic customLibrary;

        public Page3OLD(MillebridgeLogic m, List<KeyValuePair<string, string>> liNazioni)
        {
            InitializeComponent();

            this.customLibrary = m;
        }
        #region Metodi

        /// <summary>
        /// Fields with no value in the certificate are left untouched, so controls keep whatever
        /// they held before.
        /// </summary>
        public void SetCertificato(Inail.Resources.CertificatoMedicoType c)
        {
            this.m_Certificato = c;

            if (this.m_Certificato.Evento.DataEvento.HasValue)
            {
                rDtpDataEvento.Value = this.m_Certificato.Evento.DataEvento.Value;
            }

            if (this.m_Certificato.Evento.DataAbbandonoLavoro.HasValue)
            {
                // Checking the box raises chkDataLavoro_ValueChanged, which clears txtOraLavoro.
                // That is why the time is filled in only after both the check and the date.
                chkDataLavoro.Checked = true;

                this.chkDataLavoro.Value = this.m_Certificato.Evento.DataAbbandonoLavoro.Value;
            }

            if (this.m_Certificato.Evento.OraAbbandonoLavoro.HasValue)
            {
                // Builds zero-padded text; 14:05 gives "14" + ":" + "05" = "14:05", which already
                // matches the Validating pattern.
                txtOraLavoro.Text = this.m_Certificato.Evento.OraAbbandonoLavoro.Value.ToString("HH") + ":" + this.m_Certificato.Evento.OraAbbandonoLavoro.Value.ToString("mm");
            }

            txtCauseCircostanze.Text = this.m_Certificato.Evento.CauseCircostanze;
            // c is the same object just stored in m_Certificato.
            txtAccertamenti.Text = c.Evento.Accertamenti;
        }

        /// <summary>
        /// Reads the certificate, not the controls, so Save copies the controls in before calling
        /// it. It shows a message and returns false at the first missing item.
        /// </summary>
        private bool CheckDatiObbligatori()
        {
            bool bRtn = true;

            if (this.m_Certificato.Evento.DataEvento != null)
            {
                // Any event date before 1900-01-01 counts as missing, just like null.
                if (this.m_Certificato.Evento.DataEvento < new DateTime(1900, 1, 1))
                {
                    MessageBox.Show("Individuare data dell'evento");
                    return false;
                }
            }
            else
            {
                MessageBox.Show("Individuare data dell'evento");
                return false;
            }



            if (String.IsNullOrEmpty(this.m_Certificato.Evento.Accertamenti))
            {
                MessageBox.Show("Indicare gli accertamenti sanitari strumentali/di laboratorio");
                return false;
            }




            return bRtn;
        }

        /// <summary>
        /// Writes every control back into m_Certificato, then returns the check result, or true
        /// when checks are not requested.
        /// </summary>
        public bool Save(bool boCheckMandatory)
        {
            // The event date is always overwritten from the picker, whether or not the user
            // changed it.
            this.m_Certificato.Evento.DataEvento = this.rDtpDataEvento.Value;

            if (this.chkDataLavoro.Checked)
            {
                // Only the day is kept; the picker's time of day is discarded.
                this.m_Certificato.Evento.DataAbbandonoLavoro = new DateTime(this.chkDataLavoro.Value.Year, this.chkDataLavoro.Value.Month, this.chkDataLavoro.Value.Day);
            }
            else
            {
                this.m_Certificato.Evento.DataAbbandonoLavoro = null;
            }

            try
            {
                // Substring(0,2) and Substring(3,2) expect the "HH:mm" text produced by
                // txtOraLavoro_Validating. For example, "08:30" on the picked day gives 08:30:00.
                // Shorter text throws, and the catch below then leaves OraAbbandonoLavoro
                // unchanged.
                if (this.chkDataLavoro.Checked && this.txtOraLavoro.Text.Length > 0)
                {
                    string sOre = this.txtOraLavoro.Text.Substring(0, 2);
                    string sMin = this.txtOraLavoro.Text.Substring(3, 2);

                    this.m_Certificato.Evento.OraAbbandonoLavoro = new DateTime(this.chkDataLavoro.Value.Year, this.chkDataLavoro.Value.Month, this.chkDataLavoro.Value.Day, Convert.ToInt32(sOre), Convert.ToInt32(sMin), 0);
                }
                else
                {
                    this.m_Certificato.Evento.OraAbbandonoLavoro = null;
                }
            }
            catch (Exception ex)
            {
                log.Warn(this, ex);
            }

            this.m_Certificato.Evento.CauseCircostanze = this.txtCauseCircostanze.Text;
            this.m_Certificato.Evento.Accertamenti = txtAccertamenti.Text;

            // Passing false saves a partially filled certificate without prompting the user.
            if (boCheckMandatory)
            {
                // Controlli
                return CheckDatiObbligatori();
            }
            else
            {
                return true;
            }
        }

        #endregion

        #region Eventi controlli UI

        /// <summary>
        /// Index 1 clears and locks the duration box, and index 0 unlocks it. Changing Enabled
        /// triggers txtDurataComa_EnabledChanged, which recolours the box. Index -1 changes
        /// nothing.
        /// </summary>
        private void cboNaturaComune_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Non hanno smarrito coscienza

            if (cboNaturaComune.SelectedIndex == 1)
            {
                txtDurataComa.Text = "";
                txtDurataComa.ReadOnly = true;
                txtDurataComa.Enabled = false;
            }
            else if (cboNaturaComune.SelectedIndex == 0)
            {
                txtDurataComa.Enabled = true;
                txtDurataComa.ReadOnly = false;
            }
        }

        /// <summary>
        /// CheckedChanged fires on both the button being checked and the one being unchecked, so
        /// only the newly checked one acts. This branch puts fixed text and code "2" in place of a
        /// chosen comune, clears the stored comune name and disables the search.
        /// </summary>
        private void radioStrade_CheckedChanged(object sender, EventArgs e)
        {
            // Non in luogo pubblico
            if (radioStrade.Checked)
            {
                txtIndirizzoEvento.ReadOnly = false;
                txtIndirizzoEvento.Text = "Strade, Autostrade ,Piste di gare";
                txtIndirizzoEvento.ReadOnly = true;

                txtCodiceIstat.Text = "2";

                if (this.m_Certificato != null)
                {
                    this.m_Certificato.Evento.NomeComuneEvento = null;
                }

                btnSeleziona.Enabled = false;
            }

        }

        /// <summary>
        /// Undoes radioStrade's setup: blanks the address and code, drops any stored comune name
        /// and re-enables the search button.
        /// </summary>
        private void radioAltro_CheckedChanged(object sender, EventArgs e)
        {
            // In luogo pubblico
            if (radioAltro.Checked)
            {
                txtIndirizzoEvento.ReadOnly = false;
                txtIndirizzoEvento.Text = "";
                txtIndirizzoEvento.ReadOnly = true;

                txtCodiceIstat.Text = "";

                if (this.m_Certificato != null)
                {
                    this.m_Certificato.Evento.NomeComuneEvento = null;
                }

                btnSeleziona.Enabled = true;
            }
        }

        /// <summary>
        /// Opens the search dialog. Only an OK result changes anything; cancelling keeps the
        /// previous address, code and stored name.
        /// </summary>
        private void btnSeleziona_Click(object sender, EventArgs e)
        {
            // Ricerca e selezione comune
            Comune oComuneSeleziona = null;

            using (frmRicercaComune frm = new frmRicercaComune(customLibrary))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    oComuneSeleziona = frm.Comune;

                    txtIndirizzoEvento.ReadOnly = false;
                    txtIndirizzoEvento.Text = oComuneSeleziona.Nome;
                    txtIndirizzoEvento.ReadOnly = true;

                    // The chosen name goes both to the display and to the certificate; the code is
                    // shown only.
                    this.m_Certificato.Evento.NomeComuneEvento = oComuneSeleziona.Nome;

                    txtCodiceIstat.Text = oComuneSeleziona.CodiceIstat;
                }
            }
        }

        /// <summary>
        /// DateTimePicker raises ValueChanged both when its checkbox toggles and when the date
        /// changes, so any edit to the date clears the typed time.
        /// </summary>
        private void chkDataLavoro_ValueChanged(object sender, EventArgs e)
        {
            if (chkDataLavoro.Checked)
            {
                txtOraLavoro.Text = "";
                txtOraLavoro.Enabled = true;
            }
            else
            {
                txtOraLavoro.Text = "";
                txtOraLavoro.Enabled = false;
            }

        }

        /// <summary>
        /// Called with single characters from KeyPress, so it returns true exactly for digit keys.
        /// </summary>
        private bool IsInteger(string s)
        {
            try
            {
                int.Parse(s);

                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the index of ':' when it is past position 0, otherwise the index of '.', which
        /// is -1 when neither is present. "13.30" gives 2, "9:15" gives 1.
        /// </summary>
        private int TrovaSeparatoreOre(string s)
        {
            // Ritorna 0 se non trova separatore ore

            try
            {
                int iNdxSeparatore = s.IndexOf(":");

                if (iNdxSeparatore <= 0)
                {
                    iNdxSeparatore = s.IndexOf(".");
                }

                return iNdxSeparatore;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Rebuilds hours and minutes from loose input, writes "HH:mm" back, then checks that
        /// against the regex. Examples: "9.5" → "09:05", "13.3" → "13:03", "9." → "09:00", "123:45"
        /// → "12:45", "9" → "09:00", "130" → "13:00", "1330" → "13:30". Six or more characters
        /// without a separator leave both parts empty, and ":" then fails the regex.
        /// </summary>
        private void txtOraLavoro_Validating(object sender, CancelEventArgs e)
        {
            TextBox txtOra = sender as TextBox;

            // Allows hours 00–23 and minutes 00–59, always with two digits each.
            string myRegExp = @"^(([0-1][0-9])|(2[0-3])):[0-5][0-9]$";
            string sOre = "", sMinuti = "";

            if (txtOra != null && !String.IsNullOrEmpty(txtOra.Text))
            {
                string myText = txtOra.Text;

                // Accetta anche orari senza separatore e con . come separatore (13.30)

                int iSeparatoreOra;
                
                try
                {
                    iSeparatoreOra = TrovaSeparatoreOre(myText);

                    // A separator at position 1 or 2 means one or two hour digits. A later
                    // separator means only the first two characters are used as hours.
                    if (iSeparatoreOra > 0)
                    {
                        // Ok Trovato separatore

                        if (iSeparatoreOra <= 2)
                        {
                            // Prendi i primi iSeparatoreOra caratteri

                            sOre = myText.Substring(0, iSeparatoreOra);

                            if (sOre.Length < 2)
                            {
                                // 9.00
                                sOre = "0" + sOre;
                            }

                            if (myText.Length > iSeparatoreOra + 2)
                            {
                                sMinuti = myText.Substring(iSeparatoreOra + 1, 2);
                            }
                            else if (myText.Length == iSeparatoreOra + 2)
                            {
                                sMinuti = "0" + myText.Substring(iSeparatoreOra + 1);
                            }
                            else
                            {
                                sMinuti = "00" + myText.Substring(iSeparatoreOra + 1);
                            }
                        }
                        else
                        {
                            // assumi i due caratteri ore
                            sOre = myText.Substring(0, 2);

                            if (myText.Length >= iSeparatoreOra + 2)
                            {
                                sMinuti = myText.Substring(iSeparatoreOra + 1, 2);
                            }
                            else
                            {
                                // Imposta minuti con quello che c'e' dopo il separatore
                                sMinuti = "0" + myText.Substring(iSeparatoreOra + 1);
                            }
                        }


                        txtOra.Text = sOre + ":" + sMinuti;
                    }
                    else
                    {
                        // No separatore

                        // DA 1 CARATTERE  imposto ore

                        if (myText.Length == 1)
                        {
                            sOre = "0" + myText;
                            sMinuti = "00";
                        }

                        // 2 CARATTERI ore
                        else if (myText.Length == 2)
                        {
                            sOre = myText;
                            sMinuti = "00";
                        }

                        // 3 CARATTERI ore e minuti
                        else if (myText.Length == 3)
                        {
                            sOre = myText.Substring(0, 2);
                            sMinuti = "0" + myText.Substring(2);
                        }

                        else if ((myText.Length == 5) || (myText.Length == 4))
                        {
                            sOre = myText.Substring(0, 2);
                            sMinuti = myText.Substring(2, 2);
                        }

                        txtOra.Text = sOre + ":" + sMinuti;

                    }
                }
                catch (Exception exc)
                {
                    // Text that cannot be split is only logged here; the regex check below still
                    // rejects it.
                    log.Warn(this, exc);
                }

                // Settaggio effettuato ora verifico e confermo

                if (!Regex.IsMatch(txtOra.Text, myRegExp, RegexOptions.CultureInvariant))
                {
                    // Cancelling keeps focus in the box, and the text is cleared so the user must
                    // retype it.
                    MessageBox.Show("Formato ora errato - utilizzare formato ora:minuti");
                    e.Cancel = true;
                    txtOra.Text = "";
                }
                else
                {
                    // regexp valida hh:mm
                    // check che minori di 24 e maggiori di 0

                    int iOre = int.Parse(sOre);
                    // sOre and sMinuti are the parts just written into the box, so they match the
                    // text the regex accepted.
                    int iMin = int.Parse(sMinuti);

                    if (iOre < 0 || iOre > 24 ||
                        iMin < 0 || iMin >= 60)
                    {
                        MessageBox.Show("Formato ora errato - utilizzare formato ora:minuti");
                        e.Cancel = true;
                        txtOra.Text = "";
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the colours consistent with the designer: aquamarine while editable, control
        /// colour while disabled.
        /// </summary>
        private void txtDurataComa_EnabledChanged(object sender, EventArgs e)
        {
            if (   txtDurataComa.Enabled)
            {
                txtDurataComa.BackColor = Color.Aquamarine;
            }
            else
            {
                txtDurataComa.BackColor = SystemColors.Control;
            }
        }

        /// <summary>
        /// Lets through only digits, backspace, ':' and '.'. Any other key is marked handled and
        /// never reaches the box.
        /// </summary>
        private void txtOraLavoro_KeyPress(object sender, KeyPressEventArgs e)
        {
         
            if (!IsInteger(e.KeyChar.ToString()) && e.KeyChar != (char)Keys.Back && e.KeyChar != ':' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }
        #endregion
    }
}
