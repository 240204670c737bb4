/*
 * Edits the event section and the current-employer section of an Inail_CertificatoMedico inside a
 * WinForms UserControl. SetCertificato must be called before the page is shown or saved. It stores
 * the certificate in cert and copies its values into the controls, looking up comune names through
 * MillebridgeLogic and ASL codes through InailDataManager. The radio, button and checkbox handlers
 * write some choices straight into cert as the user acts, while Save copies the remaining control
 * values back and can run MandatoryParamsArePresent, which reports the first missing or
 * inconsistent field in a message box. Page3_VisibleChanged reshapes the work-abandonment fields
 * from the certificate's infectious-disease and prognosis data each time the page appears, and the
 * Validating handlers normalise typed hours to hh:mm.
 */
namespace Inail
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using Beans;

	using Eu.Teltaza.MilleCommons.Beans;

	using global::Inail.Controls;

	using log4net;

	using MilleBridge;

	using Millewin.Contract;
	using Comune = Eu.Teltaza.MilleCommons.Beans.Comune;

	public class Page3 : UserControl
    {
        /// <summary>
        /// Shared by all instances; logs the lookup and parse failures that the page swallows
        /// instead of showing them to the user.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(Page3));

        /// <summary>
        /// Certificate being edited; null until SetCertificato runs, and every handler that touches
        /// cert, including Page3_VisibleChanged, assumes it has been set.
        /// </summary>
        private Inail_CertificatoMedico cert;
        /// <summary>
        /// Bridge used to resolve ISTAT codes to comune names and to open the comune search dialog;
        /// its Pars also configure the data managers.
        /// </summary>
        private MillebridgeLogic mille;

		// data manager used to look up the ASL codes of a municipality
		private InailDataManager exSqlite;

		/// <summary>
		/// Designer container released in Dispose; it stays null unless the designer adds
		/// components to it.
		/// </summary>
		private IContainer components;

		private TextBox textBoxTitle;
		private GroupBox groupBoxEvento;
		private Label labelInData;
		private Label labelNazione;
		private RadioButton radioButtonEstero;
		private RadioButton radioButtonItalia;
		private Label labelComune;
		private Label labelDataOraAbbandono;
		private TextBox textBoxCauseCircostanze;
		private Label labelCauseCircostanze;
		private Label labelOra;
		private Button buttonComune;
		private TextBox textBoxComune;
		private TextBox textBoxOraMinutoAbbandono;
		private MyDateTimePicker dateTimePickerInData;
		/// <summary>
		/// Shows the event comune's ISTAT code, or the text ESTERO when a non-W001 event has a code
		/// but no stored comune name.
		/// </summary>
		private TextBox textBoxCodiceIstat;
		private Label labelCodiceIstat;
		private TextBox txtOraEvento;
		private Label label1;
		private TextBox txtLuogoEvento;
		private Label label2;
		/// <summary>
		/// Foreign nation list, bound in the constructor with CodiceBelfiore as its value and shown
		/// only while Estero is checked.
		/// </summary>
		private ComboBox comboBoxNazione;
		private TextBox txtCivico;
		private Label label8;
		private TextBox txtIndirizzo;
		private Label label9;
		private GroupBox groupBoxDatoreLavoro;
		private TextBox textBoxCodiceIstatDatoreLavoro;
		private Label label3;
		private ComboBox comboBoxCapDatoreLavoro;
		private TextBox textBoxComuneDatoreLavoro;
		private Button btnComuneDatoreLavoro;
		private Label labelCAP;
		private TextBox textBoxIndirizzoDatoreLavoro;
		private Label labelIndirizzo;
		private Label label5;
		private TextBox textBoxRagioneSociale;
		private Label labelRagioneSociale;
		private TextBox textBoxMansioneAttuale;
		private Label labelMansioneAttuale;
		private TextBox textBox3;
		private TextBox txtCivicoDatoreLavoro;
		private Label label7;
		private Label label6;
		/// <summary>
		/// ASL codes for the employer's comune; filled by setComboAsl, or locked to a single value
		/// when the certificate already carries an ASL.
		/// </summary>
		private ComboBox cmbASLDatoreLavoro;
		/// <summary>
		/// Abandonment date; its Enabled state, set by Page3_VisibleChanged and
		/// chkDataAbbandono_CheckedChanged, decides whether Save stores a date when the checkbox is
		/// hidden.
		/// </summary>
		private MyDateTimePicker dateTimePickerAbbandono;
		/// <summary>
		/// Made visible only for an AssenzaPrognosi prognosis; while visible, its Checked state
		/// rather than the picker decides whether an abandonment date is saved and validated.
		/// </summary>
		private CheckBox chkDataAbbandono;

        /// <summary>
        /// Initializes a new instance of the <see cref="Page3"/> class.
        /// </summary>
        /// <param name="m">The m.</param>
        /// <param name="liNazioni">The li nazioni.</param>
        public Page3(MillebridgeLogic m, List<NazioneCittadinanza> liNazioni)
        {
            // Must run first, because the lines below configure comboBoxNazione, which this call
            // creates.
            this.InitializeComponent();
            this.mille = m;
            // Built from the same Pars as the bridge; setComboAsl queries it for ASL codes.
            this.exSqlite = new InailDataManager(m.Pars);
            // With an empty list the combo stays unbound and has no ValueMember, so later
            // assignments to SelectedValue throw; SetCertificato catches that.
            if (liNazioni.Count > 0)
            {
                this.comboBoxNazione.DataSource = new BindingSource(liNazioni, null);
                this.comboBoxNazione.DisplayMember = "Denominazione";
                // Save stores SelectedValue, so Nazione receives the nation's CodiceBelfiore
                // rather than its display name.
                this.comboBoxNazione.ValueMember = "CodiceBelfiore";
            }
        }

        /// <summary>
        /// Sets the certificato.
        /// </summary>
        /// <param name="c">The c.</param>
        public void SetCertificato(Inail_CertificatoMedico c)
        {
            this.cert = c;

            // W001 is the value radioButtonItalia_CheckedChanged writes. Italia is the designer
            // default, so on a fresh page this assignment raises no CheckedChanged. If Estero was
            // checked before, the Italia handler runs and clears CodiceISTAT and NomeComune in the
            // certificate.
            if (this.cert.Evento.DatiComunali.Nazione == "W001")
            {
                this.radioButtonItalia.Checked = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(this.cert.Evento.DatiComunali.Nazione))
                {
                    // Checking Estero below fires radioButtonEstero_CheckedChanged, which blanks
                    // Nazione, CodiceISTAT and NomeComune in the certificate. The three values are
                    // saved here and written back right after, so the stored location survives the
                    // switch.
                    string nazioneSalvata = this.cert.Evento.DatiComunali.Nazione;
                    string istatSalvato = this.cert.Evento.DatiComunali.CodiceISTAT;
                    string nomeComuneSalvato = this.cert.Evento.DatiComunali.NomeComune;
                    this.radioButtonEstero.Checked = true;
                    this.cert.Evento.DatiComunali.Nazione = nazioneSalvata;
                    this.cert.Evento.DatiComunali.CodiceISTAT = istatSalvato;
                    this.cert.Evento.DatiComunali.NomeComune = nomeComuneSalvato;
                    try
                    {
                        // Selects the nation by its CodiceBelfiore. When the constructor received
                        // an empty list there is no ValueMember and WinForms throws; the warning
                        // is logged and the combo is left without a selection.
                        this.comboBoxNazione.SelectedValue = this.cert.Evento.DatiComunali.Nazione;
                    }
                    catch (Exception serr)
                    {
                        logger.Warn(this, serr);
                    }
                }
            }

            this.txtIndirizzo.Text = this.cert.Evento.Indirizzo;
            this.txtCivico.Text = this.cert.Evento.Civico;
            // A stored name takes priority, and the ISTAT box is filled only when a code is
            // present too. Without a name the code alone is used: for W001 the name is looked up,
            // otherwise the comune box gets focus and the ISTAT box shows ESTERO.
            if (!string.IsNullOrEmpty(this.cert.Evento.DatiComunali.NomeComune))
            {
                this.textBoxComune.Text = this.cert.Evento.DatiComunali.NomeComune;
                if (!string.IsNullOrEmpty(this.cert.Evento.DatiComunali.CodiceISTAT))
                {
                    this.textBoxCodiceIstat.Text = this.cert.Evento.DatiComunali.CodiceISTAT;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(this.cert.Evento.DatiComunali.CodiceISTAT))
                {
                    if (this.cert.Evento.DatiComunali.Nazione == "W001")
                    {
                        this.textBoxCodiceIstat.Text = this.cert.Evento.DatiComunali.CodiceISTAT;
                        try
                        {
                            string nomeComune = null;
                            // Resolves the name through the bridge; a null result or an empty name
                            // falls back to showing the ISTAT code itself in the comune box.
                            ICity comune = this.mille.GetComuneFromIstat(this.cert.Evento.DatiComunali.CodiceISTAT);
                            if (comune != null)
                            {
                                nomeComune = comune.Nome;
                            }

                            if (!string.IsNullOrEmpty(nomeComune))
                            {
                                this.textBoxComune.Text = nomeComune;
                            }
                            else
                            {
                                this.textBoxComune.Text = this.cert.Evento.DatiComunali.CodiceISTAT;
                            }
                        }
                        catch (Exception serr)
                        {
                            // On a lookup failure both boxes show the raw code, so the user still
                            // sees which comune is stored.
                            this.textBoxComune.Text = this.cert.Evento.DatiComunali.CodiceISTAT;
                            this.textBoxCodiceIstat.Text = this.cert.Evento.DatiComunali.CodiceISTAT;
                            logger.Debug(this, serr);
                        }
                    }
                    else
                    {
                        this.textBoxComune.Focus();
                        this.textBoxCodiceIstat.Text = "ESTERO";
                    }
                }
            }

            if (this.cert.Evento.DataEvento.HasValue)
            {
                this.dateTimePickerInData.Value = this.cert.Evento.DataEvento.Value;
            }

            if (this.cert.Evento.OraEvento.HasValue)
            {
                // HH gives a zero-padded 24-hour value, e.g. 21:05 or 09:05, which is the hh:mm
                // layout Save reads back by character position.
                this.txtOraEvento.Text = this.cert.Evento.OraEvento.Value.ToString("HH") + ":" +
                                         this.cert.Evento.OraEvento.Value.ToString("mm");
            }

            this.txtLuogoEvento.Text = this.cert.Evento.LuogoEvento;

            if (this.cert.Evento.DataAbbandonoLavoro.HasValue)
            {
                // Checking the box first fires chkDataAbbandono_CheckedChanged, which enables the
                // picker and unlocks the hour box before the date is written.
                chkDataAbbandono.Checked = true;
                this.dateTimePickerAbbandono.Value = this.cert.Evento.DataAbbandonoLavoro.Value;
            }

            if (this.cert.Evento.OraAbbandonoLavoro.HasValue)
            {
                // Formatted like the event hour so Save can read it back at the same character
                // positions.
                this.textBoxOraMinutoAbbandono.Text = this.cert.Evento.OraAbbandonoLavoro.Value.ToString("HH") + ":" +
                                                      this.cert.Evento.OraAbbandonoLavoro.Value.ToString("mm");
            }

            this.textBoxCauseCircostanze.Text = this.cert.Evento.CauseCircostanze;
            // Employer fields are read through the parameter c, which is the same object just
            // stored in cert.
            this.textBoxRagioneSociale.Text = c.DatoreLavoro.RagioneSociale;
            this.textBoxIndirizzoDatoreLavoro.Text = c.DatoreLavoro.Domicilio.Indirizzo;
            this.txtCivicoDatoreLavoro.Text = c.DatoreLavoro.Domicilio.Civico;
            // An ASL already saved is shown as the only item and the combo is locked. Otherwise
            // the list is rebuilt from the employer's ISTAT code when one exists.
            if (!string.IsNullOrEmpty(c.DatoreLavoro.Domicilio.ASL))
            {
                this.cmbASLDatoreLavoro.Items.Clear();
                this.cmbASLDatoreLavoro.Items.Add(c.DatoreLavoro.Domicilio.ASL);
                this.cmbASLDatoreLavoro.SelectedIndex = 0;
                this.cmbASLDatoreLavoro.Enabled = false;
            }
            else
            {
                if (!string.IsNullOrEmpty(this.cert.DatoreLavoro.Domicilio.CodiceISTAT))
                {
                    this.setComboAsl(this.cert.DatoreLavoro.Domicilio.CodiceISTAT, cmbASLDatoreLavoro);
                }
            }

            // The ISTAT box shows the code even when the name lookup fails; the comune box is
            // filled only on a successful lookup.
            if (!string.IsNullOrEmpty(this.cert.DatoreLavoro.Domicilio.CodiceISTAT))
            {
                this.textBoxCodiceIstatDatoreLavoro.Text = this.cert.DatoreLavoro.Domicilio.CodiceISTAT;

                try
                {
                    string nomeComune = null;
                    ICity comune = this.mille.GetComuneFromIstat(this.cert.DatoreLavoro.Domicilio.CodiceISTAT);
                    if (comune != null)
                    {
                        nomeComune = comune.Nome;
                    }

                    if (!string.IsNullOrEmpty(nomeComune))
                    {
                        this.textBoxComuneDatoreLavoro.Text = nomeComune;
                    }
                }
                catch (Exception serr)
                {
                    logger.Debug(this, serr);
                }
            }

            // A saved CAP becomes the single item of the CAP combo. Save reads the combo's Text,
            // so the value is written back unchanged unless the user edits it.
            if (!string.IsNullOrEmpty(this.cert.DatoreLavoro.Domicilio.Cap))
            {
                this.comboBoxCapDatoreLavoro.Items.Clear();
                this.comboBoxCapDatoreLavoro.Items.Add(c.DatoreLavoro.Domicilio.Cap);
                this.comboBoxCapDatoreLavoro.SelectedIndex = 0;
            }

            this.textBoxMansioneAttuale.Text = this.cert.DatoreLavoro.MansioneAttuale;
        }

        /// <summary>
        /// Fills cmbAsl with the ASL codes InailDataManager returns for an ISTAT code. Exactly one
        /// code is selected and the combo locked. Zero or several codes leave the combo enabled
        /// with empty text, so SelectedItem stays null until the user picks an entry.
        /// </summary>
        private void setComboAsl(string ISTAT, ComboBox cmbAsl)
        {
            List<string> lista = this.exSqlite.GetAslFromIstat(ISTAT);
            cmbAsl.Enabled = true;
            cmbAsl.Items.Clear();
            foreach (string asl in lista)
            {
                cmbAsl.Items.Add(asl);
            }

            if (lista.Count == 1)
            {
                cmbAsl.SelectedIndex = 0;
                cmbAsl.Enabled = false;
            }
            else
            {
                cmbAsl.Enabled = true;
                cmbAsl.Text = "";
            }
        }

        /// <summary>
        /// Checks that the mandatory params are present.
        /// </summary>
        /// <returns><c>true</c> if the mandatory data are present, <c>false</c> otherwise.</returns>
        private bool MandatoryParamsArePresent()
        {
            // Checks run in a fixed order and return at the first failure after showing its
            // message, so the user sees one problem per save attempt. boRes is returned only when
            // every check passes.
            bool boRes = true;

            // Check for mandatory data to send
            if (this.cert.Evento.DataEvento != null)
            {
                // Data
                if (this.cert.Evento.DataEvento < new DateTime(1900, 1, 1))
                {
                    MessageBox.Show("Data non accettata");
                    return false;
                }

                // DateTime.Now includes the current time, while Save stores the event date at
                // midnight, so today's date passes this check.
                if (this.cert.Evento.DataEvento > DateTime.Now)
                {
                    MessageBox.Show(
                        "La Data Evento deve essere minore o uguale alla data di invio del certificato");
                    return false;
                }

                if (this.cert.DatiCertificato.DataDecesso != null)
                {
                    // Skipped when no death date is recorded; an event falling on the death date
                    // itself is accepted.
                    if (this.cert.Evento.DataEvento > this.cert.DatiCertificato.DataDecesso)
                    {
                        MessageBox.Show(
                            "La Data Evento deve essere minore o uguale alla data del decesso");
                        return false;
                    }
                }
            }
            else
            {
                MessageBox.Show("Inserire la data");
                return false;
            }

            // Luogo Evento
            if (string.IsNullOrEmpty(this.cert.Evento.LuogoEvento))
            {
                MessageBox.Show("Inserire il luogo dell'evento");
                return false;
            }

            if (string.IsNullOrEmpty(this.cert.Evento.DatiComunali.Nazione))
            {
                MessageBox.Show("Inserire la nazione dell'evento");
                return false;
            }

            // An empty address is allowed, but a non-empty one needs at least two characters, so a
            // single letter such as A is rejected.
            if (!string.IsNullOrEmpty(this.cert.Evento.Indirizzo))
            {
                if (this.cert.Evento.Indirizzo.Length < 2)
                {
                    MessageBox.Show("Inserire un indirizzo valido dell'evento");
                    return false;
                }
            }

            // Checked for every nation, before the foreign-only checks below.
            if (string.IsNullOrEmpty(this.cert.Evento.DatiComunali.CodiceISTAT))
            {
                MessageBox.Show("Inserire il comune dell'evento");
                return false;
            }

            // Any nation other than W001 also requires ComuneEstero, which Save copies from the
            // comune text box while Estero is selected.
            if (!this.cert.Evento.DatiComunali.Nazione.Equals("W001"))
            {
                if (string.IsNullOrEmpty(this.cert.Evento.DatiComunali.Nazione))
                {
                    MessageBox.Show("Selezionare la Nazione straniera");
                    this.comboBoxNazione.Focus();
                    return false;
                }

                if (string.IsNullOrEmpty(this.cert.Evento.DatiComunali.ComuneEstero))
                {
                    MessageBox.Show("Inserire il comune estero");
                    return false;
                }
            }

            // Data e ora abbandono lavoro
            if (chkDataAbbandono.Visible)
            {
                // The two branches mirror Save: with the checkbox visible, only a checked box
                // triggers the checks; otherwise an enabled picker does. If DataAbbandonoLavoro is
                // null the lifted comparison is false, so only the missing hour can be reported.
                if (chkDataAbbandono.Checked)
                {
                    if (this.cert.Evento.DataAbbandonoLavoro < this.cert.Evento.DataEvento)
                    {
                        MessageBox.Show(
                            "La Data Abbandono deve essere successiva o uguale alla data dell'evento");
                        return false;
                    }

                    if (this.cert.Evento.OraAbbandonoLavoro == null)
                    {
                        MessageBox.Show("Inserire l'ora di abbandono del lavoro");
                        return false;
                    }
                }
            }
            else if (dateTimePickerAbbandono.Enabled)
            {
                if (this.cert.Evento.DataAbbandonoLavoro < this.cert.Evento.DataEvento)
                {
                    MessageBox.Show(
                        "La Data Abbandono deve essere successiva o uguale alla data dell'evento");
                    return false;
                }

                if (this.cert.Evento.OraAbbandonoLavoro == null)
                {
                    MessageBox.Show("Inserire l'ora di abbandono del lavoro");
                    return false;
                }
            }

            // Cause e circostanze
            if (string.IsNullOrEmpty(this.cert.Evento.CauseCircostanze))
            {
                MessageBox.Show("Inserire le cause e circostanze dell'evento");
                return false;
            }

            // Ragione sociale
            if (string.IsNullOrEmpty(this.cert.DatoreLavoro.RagioneSociale))
            {
                MessageBox.Show("Inserire ragione sociale del datore di lavoro");
                return false;
            }

            // SE INDIRIZZO DATORE LAVORO SIA IN ITALIA SIA ALL' ESTERO
            // Cap (inizialmente non obbligatorio) SE CAP DATORE LAVORO SIA IN ITALIA SIA ALL' ESTERO
            bool boCap = string.IsNullOrEmpty(this.cert.DatoreLavoro.Domicilio.Cap);
            bool boIndirizzo = string.IsNullOrEmpty(this.cert.DatoreLavoro.Domicilio.Indirizzo);
            bool boCivico = string.IsNullOrEmpty(this.cert.DatoreLavoro.Domicilio.Civico);
            bool boIstat = string.IsNullOrEmpty(this.cert.DatoreLavoro.Domicilio.CodiceISTAT);

            // The employer address is all or nothing. With all four parts empty the block is
            // skipped; once any part is filled, the rest are demanded in the order address,
            // comune, civic number, CAP. For example, filling only the civic number produces the
            // address message first.
            if (!(boCap && boIndirizzo && boIstat && boCivico))
            {
                if (boIndirizzo)
                {
                    MessageBox.Show("Inserire Indirizzo datore di lavoro");
                    return false;
                }

                if (boIstat)
                {
                    MessageBox.Show("Inserire Comune datore di lavoro");
                    return false;
                }

                if (boCivico)
                {
                    MessageBox.Show("Inserire Civico datore di lavoro");
                    return false;
                }

                if (boCap)
                {
                    MessageBox.Show("Inserire CAP datore di lavoro");
                    return false;
                }
            }

            return boRes;
        }

        /// <summary>
        /// Saves the page data into the certificate.
        /// </summary>
        /// <param name="boCheckMandatory">if set to <c>true</c> [bo check mandatory].</param>
        /// <returns></returns>
        public bool Save(bool boCheckMandatory)
        {
            // Data evento
            this.cert.Evento.DataEvento = new DateTime(this.dateTimePickerInData.Value.Year,
                                                        this.dateTimePickerInData.Value.Month,
                                                        this.dateTimePickerInData.Value.Day);

            // OraEvento
            try
            {
                // Empty text leaves OraEvento with its previous value. Otherwise the text is read
                // by position as hh:mm: 14:30 gives 14 and 30, combined with the event date. Short
                // text throws on Substring and a non-number throws on Convert; both are logged and
                // the old value stays.
                if (this.txtOraEvento.Text.Length > 0)
                {
                    string hh = this.txtOraEvento.Text.Substring(0, 2);
                    string mm = this.txtOraEvento.Text.Substring(3, 2);
                    this.cert.Evento.OraEvento = new DateTime(this.dateTimePickerInData.Value.Year,
                                                               this.dateTimePickerInData.Value.Month,
                                                               this.dateTimePickerInData.Value.Day,
                                                               Convert.ToInt32(hh),
                                                               Convert.ToInt32(mm),
                                                               0);
                }
            }
            catch (Exception serr)
            {
                logger.Warn(this, serr);
            }

            // LuogoEvento
            this.cert.Evento.LuogoEvento = this.txtLuogoEvento.Text;

            // Italia always overwrites Nazione and leaves ComuneEstero as it is.
            if (this.radioButtonItalia.Checked)
            {
                this.cert.Evento.DatiComunali.Nazione = "W001";
            }
            else if (this.radioButtonEstero.Checked && this.comboBoxNazione.SelectedIndex > 0)
            {
                // Reached only with Estero checked and a SelectedIndex above 0. Otherwise Nazione
                // keeps its current value, which after the Estero handler has run is empty and is
                // then reported by MandatoryParamsArePresent.
                this.cert.Evento.DatiComunali.Nazione = this.comboBoxNazione.SelectedValue.ToString();
                this.cert.Evento.DatiComunali.ComuneEstero = this.textBoxComune.Text;
            }

            this.cert.Evento.Indirizzo = this.txtIndirizzo.Text;
            this.cert.Evento.Civico = this.txtCivico.Text;

            // Data abbandono del lavoro
            if (chkDataAbbandono.Visible)
            {
                // With the checkbox visible, a checked box stores the picker's date at midnight
                // plus the parsed hour; an unchecked box clears both values.
                if (chkDataAbbandono.Checked)
                {
                    this.cert.Evento.DataAbbandonoLavoro = new DateTime(this.dateTimePickerAbbandono.Value.Year,
                        this.dateTimePickerAbbandono.Value.Month,
                        this.dateTimePickerAbbandono.Value.Day);
                    try
                    {
                        // Same positional hh:mm parsing as the event hour, but on the abandonment
                        // date; empty text keeps the previous OraAbbandonoLavoro.
                        if (this.textBoxOraMinutoAbbandono.Text.Length > 0)
                        {
                            string hh = this.textBoxOraMinutoAbbandono.Text.Substring(0, 2);
                            string mm = this.textBoxOraMinutoAbbandono.Text.Substring(3, 2);
                            this.cert.Evento.OraAbbandonoLavoro = new DateTime(
                                this.dateTimePickerAbbandono.Value.Year,
                                this.dateTimePickerAbbandono.Value.Month,
                                this.dateTimePickerAbbandono.Value.Day,
                                Convert.ToInt32(hh),
                                Convert.ToInt32(mm),
                                0);
                        }
                    }
                    catch (Exception serr)
                    {
                        logger.Warn(this, serr);
                    }
                }
                else
                {
                    this.cert.Evento.DataAbbandonoLavoro = null;
                    this.cert.Evento.OraAbbandonoLavoro = null;
                }
            }
            else if (dateTimePickerAbbandono.Enabled)
            {
                // A hidden checkbox with an enabled picker is the case Page3_VisibleChanged sets
                // up for other prognoses, so the date is always stored here.
                this.cert.Evento.DataAbbandonoLavoro = new DateTime(this.dateTimePickerAbbandono.Value.Year,
                    this.dateTimePickerAbbandono.Value.Month,
                    this.dateTimePickerAbbandono.Value.Day);
                try
                {
                    if (this.textBoxOraMinutoAbbandono.Text.Length > 0)
                    {
                        string hh = this.textBoxOraMinutoAbbandono.Text.Substring(0, 2);
                        string mm = this.textBoxOraMinutoAbbandono.Text.Substring(3, 2);
                        this.cert.Evento.OraAbbandonoLavoro = new DateTime(
                            this.dateTimePickerAbbandono.Value.Year,
                            this.dateTimePickerAbbandono.Value.Month,
                            this.dateTimePickerAbbandono.Value.Day,
                            Convert.ToInt32(hh),
                            Convert.ToInt32(mm),
                            0);
                    }
                }
                catch (Exception serr)
                {
                    logger.Warn(this, serr);
                }
            }
            else
            {
                // Picker disabled, as in the infectious-disease case: both abandonment values are
                // cleared.
                this.cert.Evento.DataAbbandonoLavoro = null;
                this.cert.Evento.OraAbbandonoLavoro = null;
            }

            // Cause e circostanze
            this.cert.Evento.CauseCircostanze = this.textBoxCauseCircostanze.Text;

            // Datore di lavoro
            this.cert.DatoreLavoro.RagioneSociale = this.textBoxRagioneSociale.Text;
            this.cert.DatoreLavoro.Domicilio.Indirizzo = this.textBoxIndirizzoDatoreLavoro.Text;
            this.cert.DatoreLavoro.Domicilio.Civico = this.txtCivicoDatoreLavoro.Text;
            // The entry N.D. is stored as an empty string. With nothing selected, the
            // null-conditional calls yield null, which differs from N.D., so null is stored.
            if (this.cmbASLDatoreLavoro.SelectedItem?.ToString() != "N.D.")
            {
                this.cert.DatoreLavoro.Domicilio.ASL = this.cmbASLDatoreLavoro.SelectedItem?.ToString();
            }
            else
            {
                this.cert.DatoreLavoro.Domicilio.ASL = string.Empty;
            }

            // An empty CAP combo leaves the stored Cap unchanged instead of clearing it.
            if (!string.IsNullOrEmpty(this.comboBoxCapDatoreLavoro.Text))
            {
                this.cert.DatoreLavoro.Domicilio.Cap = this.comboBoxCapDatoreLavoro.Text;
            }

            this.cert.DatoreLavoro.MansioneAttuale = this.textBoxMansioneAttuale.Text;

            // Check mandatory fields
            if (boCheckMandatory)
            {
                // Validation runs on the values just copied, so the certificate is updated even
                // when this returns false.
                return this.MandatoryParamsArePresent();
            }

            // Without validation the save always reports success.
            return true;
        }

        /// <summary>
        /// Switches the event location to foreign. The comune box becomes free text for
        /// ComuneEstero, the comune search is disabled, the certificate's location fields are
        /// blanked, and the nation combo is shown and focused. SetCertificato saves and restores
        /// values around this clearing.
        /// </summary>
        private void radioButtonEstero_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonEstero.Checked)
            {
                this.textBoxComune.ReadOnly = false;
                this.textBoxComune.Text = "";
                this.textBoxComune.ReadOnly = false;
                this.textBoxCodiceIstat.Text = "";
                this.buttonComune.Enabled = false;
                this.cert.Evento.DatiComunali.Nazione = "";
                this.cert.Evento.DatiComunali.CodiceISTAT = "";
                this.cert.Evento.DatiComunali.NomeComune = "";
                this.comboBoxNazione.Visible = true;
                this.comboBoxNazione.Focus();
            }
        }

        /// <summary>
        /// Switches back to Italy. Nazione becomes W001, the comune fields are cleared, the comune
        /// box is locked so a comune can be chosen only through buttonComune_Click, and the nation
        /// combo is hidden.
        /// </summary>
        private void radioButtonItalia_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButtonItalia.Checked)
            {
                this.cert.Evento.DatiComunali.Nazione = "W001";
                this.cert.Evento.DatiComunali.CodiceISTAT = "";
                this.cert.Evento.DatiComunali.NomeComune = "";
                this.textBoxComune.ReadOnly = false;
                this.textBoxComune.Text = "";
                this.textBoxComune.ReadOnly = true;
                this.textBoxCodiceIstat.Text = "";
                this.buttonComune.Enabled = true;
                this.comboBoxNazione.Visible = false;
            }
        }

        /// <summary>
        /// Opens the comune search dialog modally. On OK the chosen comune's name and ISTAT code go
        /// to the boxes and the certificate; the name is written to NomeComuneEvento, while
        /// SetCertificato reads DatiComunali.NomeComune. Cancel changes nothing, and the using
        /// block disposes the dialog either way.
        /// </summary>
        private void buttonComune_Click(object sender, EventArgs e)
        {
            Comune comune = null;
            using (var frm = new frmRicercaComune(this.mille))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    comune = frm.Comune;

                    this.textBoxComune.ReadOnly = false;
                    this.textBoxComune.Text = comune.Nome;
                    this.textBoxComune.ReadOnly = true;
                    this.cert.Evento.DatiComunali.CodiceISTAT = comune.CodiceIstat;
                    this.cert.Evento.NomeComuneEvento = comune.Nome;
                    this.textBoxCodiceIstat.Text = comune.CodiceIstat;
                }
            }
        }

        private void dateTimePickerAbbandono_ValueChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The key filters call this on single characters, where int.Parse succeeds only for a
        /// digit; only FormatException is caught.
        /// </summary>
        private bool IsNumeric(string numero)
        {
            try
            {
                int.Parse(numero);
                return true;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the index of the first colon, falling back to the first dot when there is no
        /// colon or the colon is at position 0; -1 means neither was found. Input 9.30 returns 1
        /// and 930 returns -1. A null argument makes IndexOf throw, and the catch returns 0, which
        /// callers also treat as no separator.
        /// </summary>
        private int GetIndexSeparatore(string formatoOra)
        {
            try
            {
                int i = formatoOra.IndexOf(":");
                if (i <= 0)
                {
                    i = formatoOra.IndexOf(".");
                }

                return i;
            }
            catch
            {
                return 0; // se ritorna 0 significa che tutta la stringa fa parte solo a ore
            }
        }

        /// <summary>
        /// Normalises the abandonment hour to hh:mm when the box loses focus, then validates it. On
        /// a bad result it shows a message, sets e.Cancel to keep the focus in the box and clears
        /// the text. Empty text is accepted untouched, and Save skips it.
        /// </summary>
        private void textBoxOraMinuto_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tempTextBox = sender as TextBox;
            string dateRegexStr = @"\d{2}:\d{2}";
            var ora = "";
            var minuti = "";
            if (tempTextBox != null && !string.IsNullOrEmpty(tempTextBox.Text))
            {
                string oraInput = tempTextBox.Text;
                try
                {
                    // With a separator at i, the hour is the text before it padded to two digits.
                    // The minutes are the next two characters, or a single digit padded with a
                    // zero: 9:5 gives 09:05 and 9.30 gives 09:30. A separator at the very end
                    // gives 9: becoming 09:0, which the pattern check rejects.
                    int i = this.GetIndexSeparatore(oraInput);
                    if (i > 0)
                    {
                        if (i <= 2)
                        {
                            ora = oraInput.Substring(0, i);
                            if (ora.Length < 2)
                            {
                                ora = "0" + ora;
                            }

                            if (oraInput.Length > i + 2)
                            {
                                minuti = oraInput.Substring(i + 1, 2);
                            }
                            else
                            {
                                if (oraInput.Length == i + 2)
                                {
                                    minuti = "0" + oraInput.Substring(i + 1);
                                }
                                else
                                {
                                    minuti = "0"
                                    + oraInput.Substring(i + 1);
                                }
                            }
                        }
                        else
                        {
                            // Separator beyond position 2: only the first two characters become
                            // the hour, and any further digit before the separator is dropped.
                            ora = oraInput.Substring(0, 2);
                            if (oraInput.Length >= i + 2)
                            {
                                minuti = oraInput.Substring(i + 1, 2);
                            }
                            else
                            {
                                minuti = "0"
                                + oraInput.Substring(i + 1);
                            }
                        }

                        tempTextBox.Text = ora + ":" + minuti;
                    }
                    else
                    {
                        // No separator: one digit is an hour (7 gives 07:00), and two digits are
                        // an hour (14 gives 14:00). Three digits are an hour plus a one-digit
                        // minute (143 gives 14:03). Four or five digits are an hour plus minutes
                        // from positions 2 and 3 (1430 gives 14:30).
                        if (oraInput.Length == 1)
                        {
                            ora = "0" + oraInput;
                            minuti = "00";
                        }
                        else
                        {
                            if (oraInput.Length == 2)
                            {
                                ora = oraInput;
                                minuti = "00";
                            }
                            else
                            {
                                if (oraInput.Length == 3)
                                {
                                    ora = oraInput.Substring(0, 2);
                                    minuti = "0" + oraInput.Substring(2);
                                }
                                else
                                {
                                    if (oraInput.Length == 5 || oraInput.Length == 4)
                                    {
                                        ora = oraInput.Substring(0, 2);
                                        minuti = oraInput.Substring(2, 2);
                                    }
                                }
                            }
                        }

                        tempTextBox.Text = ora + ":" + minuti;
                    }
                }
                catch (Exception serr)
                {
                    // Substring errors land here; the text keeps what the user typed, and the
                    // pattern check below decides.
                    logger.Warn(this, serr);
                }

                // The pattern looks for two digits, a colon and two digits within the text,
                // confirming that normalisation produced the hh:mm form.
                if (!System.Text.RegularExpressions.Regex.IsMatch(
                    tempTextBox.Text,
                    dateRegexStr,
                    System.Text.RegularExpressions.RegexOptions.CultureInvariant))
                {
                    MessageBox.Show("Formato ora accettato 'hh:mm'");
                    e.Cancel = true;
                    tempTextBox.Text = "";
                    return;
                }

                // Parses the parts built above, not the text. Hours 0 to 24 and minutes 0 to 59
                // pass, so 24:00 is accepted, while 93:00, produced from the input 930, is
                // rejected.
                int tempOra = int.Parse(ora);
                int tempMin = int.Parse(minuti);
                if (tempOra < 0 || tempOra > 24 || tempMin < 0 || tempMin >= 60)
                {
                    MessageBox.Show("Formato ora non valido");
                    e.Cancel = true;
                    tempTextBox.Text = "";
                }
            }
        }

        /// <summary>
        /// Drops any key other than a digit, backspace (code 8), colon or dot, so only characters
        /// the Validating parser understands reach the box.
        /// </summary>
        private void textBoxOraMinuto_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!this.IsNumeric(e.KeyChar.ToString()) && e.KeyChar != 8 && e.KeyChar != ':' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same filter as textBoxOraMinuto_KeyPress, for the event hour box.
        /// </summary>
        private void txtOraEvento_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!this.IsNumeric(e.KeyChar.ToString()) && e.KeyChar != 8 && e.KeyChar != ':' && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Applies the same normalisation and range checks as textBoxOraMinuto_Validating to the
        /// event hour box; the two copies share one set of rules.
        /// </summary>
        private void txtOraEvento_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TextBox tempTextBox = sender as TextBox;
            string dateRegexStr = @"\d{2}:\d{2}";
            var ora = "";
            var minuti = "";
            if (tempTextBox != null && !string.IsNullOrEmpty(tempTextBox.Text))
            {
                string oraInput = tempTextBox.Text;
                try
                {
                    int i = this.GetIndexSeparatore(oraInput);
                    if (i > 0)
                    {
                        if (i <= 2)
                        {
                            ora = oraInput.Substring(0, i);
                            if (ora.Length < 2)
                            {
                                ora = "0" + ora;
                            }

                            if (oraInput.Length > i + 2)
                            {
                                minuti = oraInput.Substring(i + 1, 2);
                            }
                            else
                            {
                                if (oraInput.Length == i + 2)
                                {
                                    minuti = "0" + oraInput.Substring(i + 1);
                                }
                                else
                                {
                                    minuti = "0"
                                    + oraInput.Substring(i + 1);
                                }
                            }
                        }
                        else
                        {
                            ora = oraInput.Substring(0, 2);
                            if (oraInput.Length >= i + 2)
                            {
                                minuti = oraInput.Substring(i + 1, 2);
                            }
                            else
                            {
                                minuti = "0"
                                + oraInput.Substring(i + 1);
                            }
                        }

                        tempTextBox.Text = ora + ":" + minuti;
                    }
                    else
                    {
                        if (oraInput.Length == 1)
                        {
                            ora = "0" + oraInput;
                            minuti = "00";
                        }
                        else
                        {
                            if (oraInput.Length == 2)
                            {
                                ora = oraInput;
                                minuti = "00";
                            }
                            else
                            {
                                if (oraInput.Length == 3)
                                {
                                    ora = oraInput.Substring(0, 2);
                                    minuti = "0" + oraInput.Substring(2);
                                }
                                else
                                {
                                    if (oraInput.Length == 5 || oraInput.Length == 4)
                                    {
                                        ora = oraInput.Substring(0, 2);
                                        minuti = oraInput.Substring(2, 2);
                                    }
                                }
                            }
                        }

                        tempTextBox.Text = ora + ":" + minuti;
                    }
                }
                catch (Exception serr)
                {
                    logger.Warn(this, serr);
                }

                if (!System.Text.RegularExpressions.Regex.IsMatch(
                        tempTextBox.Text,
                        dateRegexStr,
                        System.Text.RegularExpressions.RegexOptions.CultureInvariant))
                {
                    MessageBox.Show("Formato ora accettato 'hh:mm'");
                    e.Cancel = true;
                    tempTextBox.Text = "";
                    return;
                }

                int tempOra = int.Parse(ora);
                int tempMin = int.Parse(minuti);
                if (tempOra < 0 || tempOra > 24 || tempMin < 0 || tempMin >= 60)
                {
                    MessageBox.Show("Formato ora non valido");
                    e.Cancel = true;
                    tempTextBox.Text = "";
                }
            }
        }

        private void dateTimePickerInData_ValueChanged(object sender, EventArgs e)
        {
        }

        private void txtOraEvento_TextChanged(object sender, EventArgs e)
        {
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void groupBoxEvento_Enter(object sender, EventArgs e)
        {
        }

        private void label2_Click(object sender, EventArgs e)
        {
        }

        private void textBoxIndirizzoRes_TextChanged(object sender, EventArgs e)
        {
        }

        private void label8_Click(object sender, EventArgs e)
        {
        }

        private void textBoxCivicoRes_TextChanged(object sender, EventArgs e)
        {
        }

        private void label9_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Picks the employer's comune through the search dialog. On OK it stores the ISTAT code in
        /// the certificate and shows the name and code. It then refills the CAP combo from
        /// CapManager and the ASL combo through setComboAsl. The name itself is not stored;
        /// SetCertificato recovers it from the ISTAT code.
        /// </summary>
        private void btnComuneDatoreLavoro_Click(object sender, EventArgs e)
        {
            Comune comune = null;
            using (var frm = new frmRicercaComune(this.mille))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    comune = frm.Comune;

                    this.textBoxComuneDatoreLavoro.ReadOnly = false;
                    this.textBoxComuneDatoreLavoro.Text = comune.Nome;
                    this.textBoxComuneDatoreLavoro.ReadOnly = true;
                    this.cert.DatoreLavoro.Domicilio.CodiceISTAT = comune.CodiceIstat;
                    this.textBoxCodiceIstatDatoreLavoro.Text = comune.CodiceIstat;
                    using (CapManager capManager = new CapManager(this.mille.Pars))
                    {
                        // The lookup uses the upper-cased comune name, so Milano is searched as
                        // MILANO.
                        List<Beans.Cap> lista = capManager.GetCapList(comune.Nome.ToUpper());
                        this.comboBoxCapDatoreLavoro.Enabled = true;
                        this.comboBoxCapDatoreLavoro.Items.Clear();
                        foreach (Beans.Cap c in lista)
                        {
                            this.comboBoxCapDatoreLavoro.Items.Add(c.Id);
                        }

                        // A single CAP is preselected. With several or none, the text is blanked
                        // so the user types or picks one, and Save leaves Cap unchanged while the
                        // text stays empty.
                        if (lista.Count == 1)
                        {
                            this.comboBoxCapDatoreLavoro.SelectedIndex = 0;
                        }
                        else
                        {
                            this.comboBoxCapDatoreLavoro.Text = "";
                        }
                    }

                    this.setComboAsl(comune.CodiceIstat, cmbASLDatoreLavoro);
                }
            }
        }

        /// <summary>
        /// Reshapes the page each time it becomes visible, so cert must already be set. An
        /// infectious disease switches the date label to the manifestation-date text. The
        /// abandonment fields are then disabled for infectious cases, made optional behind the
        /// checkbox for AssenzaPrognosi, or made editable otherwise.
        /// </summary>
        private void Page3_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // se malattia infettiva metto data di manifestazione
                if (this.cert.DatiCertificato.MalattiaInfettiva != null)
                {
                    if (this.cert.DatiCertificato.MalattiaInfettiva.Value == SINOType.S)
                    {
                        this.labelInData.Text = "Data di manifestazione della malattia";
                        // 186 and 80 are the picker's left positions for the long label and for
                        // the designer's short label.
                        this.dateTimePickerInData.Left = 186;

                    }
                    else
                    {
                        this.labelInData.Text = "Data evento";
                        this.dateTimePickerInData.Left = 80;
                    }
                }
                else
                {
                    this.labelInData.Text = "Data evento";
                    this.dateTimePickerInData.Left = 80;
                }
                // Data e ora dell'abbandono del lavoro
                if (this.cert.DatiCertificato.MalattiaInfettiva != null)
                {
                    if (this.cert.DatiCertificato.MalattiaInfettiva.Value == SINOType.S)
                    {
                        // Infectious disease: the abandonment date and hour are disabled and the
                        // checkbox hidden, so Save takes its last branch and clears both values.
                        // The early return skips the prognosis logic.
                        this.textBoxOraMinutoAbbandono.ReadOnly = true;
                        this.textBoxOraMinutoAbbandono.Enabled = false;
                        this.textBoxOraMinutoAbbandono.BackColor = SystemColors.Control;
                        this.dateTimePickerAbbandono.Enabled = false;
                        this.dateTimePickerAbbandono.BackColor = SystemColors.Control;
                        chkDataAbbandono.Visible = false;
                        textBoxOraMinutoAbbandono.Text = string.Empty;
                        return;
                    }
                }

                // GetType equality matches only AssenzaPrognosi itself, not derived types. The
                // checkbox is shown, and Save and validation then follow its Checked state. The
                // hour box is set read-only here, and chkDataAbbandono_CheckedChanged unlocks it
                // when the box becomes checked.
                if (this.cert.DatiCertificato.Prognosi != null && this.cert.DatiCertificato.Prognosi.GetType() == typeof(AssenzaPrognosi))
                {
                    this.textBoxOraMinutoAbbandono.ReadOnly = true;
                    this.textBoxOraMinutoAbbandono.Enabled = true;
                    this.textBoxOraMinutoAbbandono.BackColor = SystemColors.Window;
                    this.dateTimePickerAbbandono.Enabled = true;
                    this.dateTimePickerAbbandono.BackColor = SystemColors.Window;
                    chkDataAbbandono.Visible = true;
                }
                else
                {
                    // Any other prognosis: both fields are editable and coloured Aquamarine like
                    // the other highlighted fields, and the checkbox is hidden, so Save stores the
                    // picker's date whenever the picker is enabled.
                    this.textBoxOraMinutoAbbandono.ReadOnly = false;
                    this.textBoxOraMinutoAbbandono.Enabled = true;
                    this.textBoxOraMinutoAbbandono.BackColor = Color.Aquamarine;
                    this.dateTimePickerAbbandono.Enabled = true;
                    this.dateTimePickerAbbandono.BackColor = Color.Aquamarine;
                    chkDataAbbandono.Visible = false;
                }
            }
        }

        /// <summary>
        /// Keeps the hour box and the picker in step with the checkbox. Unchecking also clears the
        /// hour text, and Save then sets both abandonment values to null.
        /// </summary>
        private void chkDataAbbandono_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxOraMinutoAbbandono.ReadOnly = !chkDataAbbandono.Checked;
            this.dateTimePickerAbbandono.Enabled = chkDataAbbandono.Checked;
            if (!chkDataAbbandono.Checked)
            {
                textBoxOraMinutoAbbandono.Text = string.Empty;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer components only on an explicit Dispose call, not from the
            // finalizer path where disposing is false.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.groupBoxEvento = new System.Windows.Forms.GroupBox();
            this.chkDataAbbandono = new System.Windows.Forms.CheckBox();
            this.txtCivico = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtIndirizzo = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxNazione = new System.Windows.Forms.ComboBox();
            this.txtLuogoEvento = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtOraEvento = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxCodiceIstat = new System.Windows.Forms.TextBox();
            this.labelCodiceIstat = new System.Windows.Forms.Label();
            this.textBoxOraMinutoAbbandono = new System.Windows.Forms.TextBox();
            this.buttonComune = new System.Windows.Forms.Button();
            this.textBoxComune = new System.Windows.Forms.TextBox();
            this.labelOra = new System.Windows.Forms.Label();
            this.textBoxCauseCircostanze = new System.Windows.Forms.TextBox();
            this.labelCauseCircostanze = new System.Windows.Forms.Label();
            this.labelDataOraAbbandono = new System.Windows.Forms.Label();
            this.labelComune = new System.Windows.Forms.Label();
            this.labelNazione = new System.Windows.Forms.Label();
            this.radioButtonEstero = new System.Windows.Forms.RadioButton();
            this.radioButtonItalia = new System.Windows.Forms.RadioButton();
            this.labelInData = new System.Windows.Forms.Label();
            this.groupBoxDatoreLavoro = new System.Windows.Forms.GroupBox();
            this.cmbASLDatoreLavoro = new System.Windows.Forms.ComboBox();
            this.txtCivicoDatoreLavoro = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxMansioneAttuale = new System.Windows.Forms.TextBox();
            this.labelMansioneAttuale = new System.Windows.Forms.Label();
            this.textBoxCodiceIstatDatoreLavoro = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxCapDatoreLavoro = new System.Windows.Forms.ComboBox();
            this.textBoxComuneDatoreLavoro = new System.Windows.Forms.TextBox();
            this.btnComuneDatoreLavoro = new System.Windows.Forms.Button();
            this.labelCAP = new System.Windows.Forms.Label();
            this.textBoxIndirizzoDatoreLavoro = new System.Windows.Forms.TextBox();
            this.labelIndirizzo = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxRagioneSociale = new System.Windows.Forms.TextBox();
            this.labelRagioneSociale = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.dateTimePickerInData = new Inail.Controls.MyDateTimePicker();
            this.dateTimePickerAbbandono = new Inail.Controls.MyDateTimePicker();
            this.groupBoxEvento.SuspendLayout();
            this.groupBoxDatoreLavoro.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.textBoxTitle.Location = new System.Drawing.Point(0, 0);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.ReadOnly = true;
            this.textBoxTitle.Size = new System.Drawing.Size(735, 20);
            this.textBoxTitle.TabIndex = 3;
            this.textBoxTitle.Text = "Descrizione dell\'evento";
            this.textBoxTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // groupBoxEvento
            // 
            this.groupBoxEvento.Controls.Add(this.chkDataAbbandono);
            this.groupBoxEvento.Controls.Add(this.txtCivico);
            this.groupBoxEvento.Controls.Add(this.label8);
            this.groupBoxEvento.Controls.Add(this.txtIndirizzo);
            this.groupBoxEvento.Controls.Add(this.label9);
            this.groupBoxEvento.Controls.Add(this.comboBoxNazione);
            this.groupBoxEvento.Controls.Add(this.txtLuogoEvento);
            this.groupBoxEvento.Controls.Add(this.label2);
            this.groupBoxEvento.Controls.Add(this.txtOraEvento);
            this.groupBoxEvento.Controls.Add(this.label1);
            this.groupBoxEvento.Controls.Add(this.textBoxCodiceIstat);
            this.groupBoxEvento.Controls.Add(this.labelCodiceIstat);
            this.groupBoxEvento.Controls.Add(this.dateTimePickerInData);
            this.groupBoxEvento.Controls.Add(this.textBoxOraMinutoAbbandono);
            this.groupBoxEvento.Controls.Add(this.buttonComune);
            this.groupBoxEvento.Controls.Add(this.textBoxComune);
            this.groupBoxEvento.Controls.Add(this.labelOra);
            this.groupBoxEvento.Controls.Add(this.dateTimePickerAbbandono);
            this.groupBoxEvento.Controls.Add(this.textBoxCauseCircostanze);
            this.groupBoxEvento.Controls.Add(this.labelCauseCircostanze);
            this.groupBoxEvento.Controls.Add(this.labelDataOraAbbandono);
            this.groupBoxEvento.Controls.Add(this.labelComune);
            this.groupBoxEvento.Controls.Add(this.labelNazione);
            this.groupBoxEvento.Controls.Add(this.radioButtonEstero);
            this.groupBoxEvento.Controls.Add(this.radioButtonItalia);
            this.groupBoxEvento.Controls.Add(this.labelInData);
            this.groupBoxEvento.Location = new System.Drawing.Point(0, 20);
            this.groupBoxEvento.Name = "groupBoxEvento";
            this.groupBoxEvento.Size = new System.Drawing.Size(735, 315);
            this.groupBoxEvento.TabIndex = 4;
            this.groupBoxEvento.TabStop = false;
            this.groupBoxEvento.Text = "Evento";
            this.groupBoxEvento.Enter += new System.EventHandler(this.groupBoxEvento_Enter);
            // 
            // chkDataAbbandono
            // 
            this.chkDataAbbandono.AutoSize = true;
            this.chkDataAbbandono.Location = new System.Drawing.Point(186, 222);
            this.chkDataAbbandono.Name = "chkDataAbbandono";
            this.chkDataAbbandono.Size = new System.Drawing.Size(15, 14);
            this.chkDataAbbandono.TabIndex = 65;
            this.chkDataAbbandono.UseVisualStyleBackColor = true;
            this.chkDataAbbandono.CheckedChanged += new System.EventHandler(this.chkDataAbbandono_CheckedChanged);
            // 
            // txtCivico
            // 
            this.txtCivico.BackColor = System.Drawing.SystemColors.Window;
            this.txtCivico.Location = new System.Drawing.Point(630, 178);
            this.txtCivico.Name = "txtCivico";
            this.txtCivico.Size = new System.Drawing.Size(95, 20);
            this.txtCivico.TabIndex = 64;
            this.txtCivico.TextChanged += new System.EventHandler(this.textBoxCivicoRes_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(559, 182);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(51, 13);
            this.label8.TabIndex = 63;
            this.label8.Text = "N° Civico";
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // txtIndirizzo
            // 
            this.txtIndirizzo.BackColor = System.Drawing.SystemColors.Window;
            this.txtIndirizzo.Location = new System.Drawing.Point(62, 178);
            this.txtIndirizzo.MaxLength = 50;
            this.txtIndirizzo.Multiline = true;
            this.txtIndirizzo.Name = "txtIndirizzo";
            this.txtIndirizzo.Size = new System.Drawing.Size(476, 20);
            this.txtIndirizzo.TabIndex = 62;
            this.txtIndirizzo.Text = "1234567890123456789012346789012345678901234567890";
            this.txtIndirizzo.TextChanged += new System.EventHandler(this.textBoxIndirizzoRes_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(8, 182);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(45, 13);
            this.label9.TabIndex = 61;
            this.label9.Text = "Indirizzo";
            this.label9.Click += new System.EventHandler(this.label9_Click);
            // 
            // comboBoxNazione
            // 
            this.comboBoxNazione.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            this.comboBoxNazione.BackColor = System.Drawing.Color.Aquamarine;
            this.comboBoxNazione.FormattingEnabled = true;
            this.comboBoxNazione.Location = new System.Drawing.Point(193, 110);
            this.comboBoxNazione.Name = "comboBoxNazione";
            this.comboBoxNazione.Size = new System.Drawing.Size(337, 21);
            this.comboBoxNazione.TabIndex = 60;
            this.comboBoxNazione.Visible = false;
            // 
            // txtLuogoEvento
            // 
            this.txtLuogoEvento.BackColor = System.Drawing.Color.Aquamarine;
            this.txtLuogoEvento.Location = new System.Drawing.Point(10, 73);
            this.txtLuogoEvento.MaxLength = 130;
            this.txtLuogoEvento.Name = "txtLuogoEvento";
            this.txtLuogoEvento.Size = new System.Drawing.Size(701, 20);
            this.txtLuogoEvento.TabIndex = 59;
            this.txtLuogoEvento.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(8, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(280, 13);
            this.label2.TabIndex = 58;
            this.label2.Text = "Luogo/Località dei lavori/Unità produttiva/Struttura/Nave";
            this.label2.Click += new System.EventHandler(this.label2_Click);
            // 
            // txtOraEvento
            // 
            this.txtOraEvento.Location = new System.Drawing.Point(473, 20);
            this.txtOraEvento.MaxLength = 5;
            this.txtOraEvento.Name = "txtOraEvento";
            this.txtOraEvento.Size = new System.Drawing.Size(91, 20);
            this.txtOraEvento.TabIndex = 57;
            this.txtOraEvento.TextChanged += new System.EventHandler(this.txtOraEvento_TextChanged);
            this.txtOraEvento.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOraEvento_KeyPress);
            this.txtOraEvento.Validating += new System.ComponentModel.CancelEventHandler(this.txtOraEvento_Validating);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(302, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 13);
            this.label1.TabIndex = 56;
            this.label1.Text = "Ora dell\'evento ( esempio: 00:00 )";
            // 
            // textBoxCodiceIstat
            // 
            this.textBoxCodiceIstat.Location = new System.Drawing.Point(536, 141);
            this.textBoxCodiceIstat.Name = "textBoxCodiceIstat";
            this.textBoxCodiceIstat.ReadOnly = true;
            this.textBoxCodiceIstat.Size = new System.Drawing.Size(189, 20);
            this.textBoxCodiceIstat.TabIndex = 55;
            // 
            // labelCodiceIstat
            // 
            this.labelCodiceIstat.AutoSize = true;
            this.labelCodiceIstat.BackColor = System.Drawing.Color.Transparent;
            this.labelCodiceIstat.Location = new System.Drawing.Point(467, 144);
            this.labelCodiceIstat.Name = "labelCodiceIstat";
            this.labelCodiceIstat.Size = new System.Drawing.Size(63, 13);
            this.labelCodiceIstat.TabIndex = 54;
            this.labelCodiceIstat.Text = "Codice Istat";
            // 
            // textBoxOraMinutoAbbandono
            // 
            this.textBoxOraMinutoAbbandono.Enabled = false;
            this.textBoxOraMinutoAbbandono.Location = new System.Drawing.Point(497, 219);
            this.textBoxOraMinutoAbbandono.MaxLength = 5;
            this.textBoxOraMinutoAbbandono.Name = "textBoxOraMinutoAbbandono";
            this.textBoxOraMinutoAbbandono.Size = new System.Drawing.Size(91, 20);
            this.textBoxOraMinutoAbbandono.TabIndex = 52;
            this.textBoxOraMinutoAbbandono.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxOraMinuto_KeyPress);
            this.textBoxOraMinutoAbbandono.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxOraMinuto_Validating);
            // 
            // buttonComune
            // 
            this.buttonComune.Location = new System.Drawing.Point(6, 139);
            this.buttonComune.Name = "buttonComune";
            this.buttonComune.Size = new System.Drawing.Size(91, 23);
            this.buttonComune.TabIndex = 51;
            this.buttonComune.Text = "Cerca comune";
            this.buttonComune.UseVisualStyleBackColor = true;
            this.buttonComune.Click += new System.EventHandler(this.buttonComune_Click);
            // 
            // textBoxComune
            // 
            this.textBoxComune.BackColor = System.Drawing.Color.Aquamarine;
            this.textBoxComune.Location = new System.Drawing.Point(172, 141);
            this.textBoxComune.Name = "textBoxComune";
            this.textBoxComune.ReadOnly = true;
            this.textBoxComune.Size = new System.Drawing.Size(289, 20);
            this.textBoxComune.TabIndex = 50;
            // 
            // labelOra
            // 
            this.labelOra.AutoSize = true;
            this.labelOra.BackColor = System.Drawing.Color.Transparent;
            this.labelOra.Location = new System.Drawing.Point(378, 222);
            this.labelOra.Name = "labelOra";
            this.labelOra.Size = new System.Drawing.Size(111, 13);
            this.labelOra.TabIndex = 47;
            this.labelOra.Text = "Ora ( esempio: 00:00 )";
            // 
            // textBoxCauseCircostanze
            // 
            this.textBoxCauseCircostanze.BackColor = System.Drawing.Color.Aquamarine;
            this.textBoxCauseCircostanze.Location = new System.Drawing.Point(144, 250);
            this.textBoxCauseCircostanze.MaxLength = 600;
            this.textBoxCauseCircostanze.Multiline = true;
            this.textBoxCauseCircostanze.Name = "textBoxCauseCircostanze";
            this.textBoxCauseCircostanze.Size = new System.Drawing.Size(581, 33);
            this.textBoxCauseCircostanze.TabIndex = 40;
            // 
            // labelCauseCircostanze
            // 
            this.labelCauseCircostanze.AutoSize = true;
            this.labelCauseCircostanze.BackColor = System.Drawing.Color.Transparent;
            this.labelCauseCircostanze.Location = new System.Drawing.Point(8, 253);
            this.labelCauseCircostanze.Name = "labelCauseCircostanze";
            this.labelCauseCircostanze.Size = new System.Drawing.Size(103, 13);
            this.labelCauseCircostanze.TabIndex = 39;
            this.labelCauseCircostanze.Text = "Cause e circostanze";
            // 
            // labelDataOraAbbandono
            // 
            this.labelDataOraAbbandono.AutoSize = true;
            this.labelDataOraAbbandono.BackColor = System.Drawing.Color.Transparent;
            this.labelDataOraAbbandono.Location = new System.Drawing.Point(8, 222);
            this.labelDataOraAbbandono.Name = "labelDataOraAbbandono";
            this.labelDataOraAbbandono.Size = new System.Drawing.Size(174, 13);
            this.labelDataOraAbbandono.TabIndex = 38;
            this.labelDataOraAbbandono.Text = "Data e ora di abbandono dal lavoro";
            // 
            // labelComune
            // 
            this.labelComune.AutoSize = true;
            this.labelComune.BackColor = System.Drawing.Color.Transparent;
            this.labelComune.Location = new System.Drawing.Point(120, 144);
            this.labelComune.Name = "labelComune";
            this.labelComune.Size = new System.Drawing.Size(46, 13);
            this.labelComune.TabIndex = 35;
            this.labelComune.Text = "Comune";
            // 
            // labelNazione
            // 
            this.labelNazione.AutoSize = true;
            this.labelNazione.BackColor = System.Drawing.Color.Transparent;
            this.labelNazione.Location = new System.Drawing.Point(7, 111);
            this.labelNazione.Name = "labelNazione";
            this.labelNazione.Size = new System.Drawing.Size(49, 13);
            this.labelNazione.TabIndex = 32;
            this.labelNazione.Text = "Nazione:";
            // 
            // radioButtonEstero
            // 
            this.radioButtonEstero.AutoSize = true;
            this.radioButtonEstero.BackColor = System.Drawing.Color.Aquamarine;
            this.radioButtonEstero.Location = new System.Drawing.Point(123, 111);
            this.radioButtonEstero.Name = "radioButtonEstero";
            this.radioButtonEstero.Size = new System.Drawing.Size(55, 17);
            this.radioButtonEstero.TabIndex = 31;
            this.radioButtonEstero.TabStop = true;
            this.radioButtonEstero.Text = "Estero";
            this.radioButtonEstero.UseVisualStyleBackColor = false;
            this.radioButtonEstero.CheckedChanged += new System.EventHandler(this.radioButtonEstero_CheckedChanged);
            // 
            // radioButtonItalia
            // 
            this.radioButtonItalia.AutoSize = true;
            this.radioButtonItalia.BackColor = System.Drawing.Color.Aquamarine;
            this.radioButtonItalia.Checked = true;
            this.radioButtonItalia.Location = new System.Drawing.Point(62, 111);
            this.radioButtonItalia.Name = "radioButtonItalia";
            this.radioButtonItalia.Size = new System.Drawing.Size(47, 17);
            this.radioButtonItalia.TabIndex = 30;
            this.radioButtonItalia.TabStop = true;
            this.radioButtonItalia.Text = "Italia";
            this.radioButtonItalia.UseVisualStyleBackColor = false;
            this.radioButtonItalia.CheckedChanged += new System.EventHandler(this.radioButtonItalia_CheckedChanged);
            // 
            // labelInData
            // 
            this.labelInData.AutoSize = true;
            this.labelInData.BackColor = System.Drawing.Color.Transparent;
            this.labelInData.Location = new System.Drawing.Point(8, 24);
            this.labelInData.Name = "labelInData";
            this.labelInData.Size = new System.Drawing.Size(66, 13);
            this.labelInData.TabIndex = 0;
            this.labelInData.Text = "Data evento";
            // 
            // groupBoxDatoreLavoro
            // 
            this.groupBoxDatoreLavoro.Controls.Add(this.cmbASLDatoreLavoro);
            this.groupBoxDatoreLavoro.Controls.Add(this.txtCivicoDatoreLavoro);
            this.groupBoxDatoreLavoro.Controls.Add(this.label7);
            this.groupBoxDatoreLavoro.Controls.Add(this.label6);
            this.groupBoxDatoreLavoro.Controls.Add(this.textBoxMansioneAttuale);
            this.groupBoxDatoreLavoro.Controls.Add(this.labelMansioneAttuale);
            this.groupBoxDatoreLavoro.Controls.Add(this.textBoxCodiceIstatDatoreLavoro);
            this.groupBoxDatoreLavoro.Controls.Add(this.label3);
            this.groupBoxDatoreLavoro.Controls.Add(this.comboBoxCapDatoreLavoro);
            this.groupBoxDatoreLavoro.Controls.Add(this.textBoxComuneDatoreLavoro);
            this.groupBoxDatoreLavoro.Controls.Add(this.btnComuneDatoreLavoro);
            this.groupBoxDatoreLavoro.Controls.Add(this.labelCAP);
            this.groupBoxDatoreLavoro.Controls.Add(this.textBoxIndirizzoDatoreLavoro);
            this.groupBoxDatoreLavoro.Controls.Add(this.labelIndirizzo);
            this.groupBoxDatoreLavoro.Controls.Add(this.label5);
            this.groupBoxDatoreLavoro.Controls.Add(this.textBoxRagioneSociale);
            this.groupBoxDatoreLavoro.Controls.Add(this.labelRagioneSociale);
            this.groupBoxDatoreLavoro.Location = new System.Drawing.Point(0, 335);
            this.groupBoxDatoreLavoro.Name = "groupBoxDatoreLavoro";
            this.groupBoxDatoreLavoro.Size = new System.Drawing.Size(735, 220);
            this.groupBoxDatoreLavoro.TabIndex = 65;
            this.groupBoxDatoreLavoro.TabStop = false;
            this.groupBoxDatoreLavoro.Text = "Datore di lavoro attuale";
            // 
            // cmbASLDatoreLavoro
            // 
            this.cmbASLDatoreLavoro.BackColor = System.Drawing.SystemColors.Control;
            this.cmbASLDatoreLavoro.Enabled = false;
            this.cmbASLDatoreLavoro.FormattingEnabled = true;
            this.cmbASLDatoreLavoro.Location = new System.Drawing.Point(453, 146);
            this.cmbASLDatoreLavoro.Name = "cmbASLDatoreLavoro";
            this.cmbASLDatoreLavoro.Size = new System.Drawing.Size(95, 21);
            this.cmbASLDatoreLavoro.TabIndex = 67;
            // 
            // txtCivicoDatoreLavoro
            // 
            this.txtCivicoDatoreLavoro.BackColor = System.Drawing.SystemColors.Window;
            this.txtCivicoDatoreLavoro.Location = new System.Drawing.Point(630, 77);
            this.txtCivicoDatoreLavoro.MaxLength = 5;
            this.txtCivicoDatoreLavoro.Name = "txtCivicoDatoreLavoro";
            this.txtCivicoDatoreLavoro.Size = new System.Drawing.Size(95, 20);
            this.txtCivicoDatoreLavoro.TabIndex = 66;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(559, 80);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(51, 13);
            this.label7.TabIndex = 65;
            this.label7.Text = "N° Civico";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(397, 151);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(27, 13);
            this.label6.TabIndex = 55;
            this.label6.Text = "ASL";
            // 
            // textBoxMansioneAttuale
            // 
            this.textBoxMansioneAttuale.Location = new System.Drawing.Point(155, 176);
            this.textBoxMansioneAttuale.MaxLength = 50;
            this.textBoxMansioneAttuale.Multiline = true;
            this.textBoxMansioneAttuale.Name = "textBoxMansioneAttuale";
            this.textBoxMansioneAttuale.Size = new System.Drawing.Size(569, 33);
            this.textBoxMansioneAttuale.TabIndex = 54;
            // 
            // labelMansioneAttuale
            // 
            this.labelMansioneAttuale.AutoSize = true;
            this.labelMansioneAttuale.BackColor = System.Drawing.Color.Transparent;
            this.labelMansioneAttuale.Location = new System.Drawing.Point(7, 179);
            this.labelMansioneAttuale.Name = "labelMansioneAttuale";
            this.labelMansioneAttuale.Size = new System.Drawing.Size(123, 13);
            this.labelMansioneAttuale.TabIndex = 53;
            this.labelMansioneAttuale.Text = "Attività lavorativa attuale";
            // 
            // textBoxCodiceIstatDatoreLavoro
            // 
            this.textBoxCodiceIstatDatoreLavoro.Location = new System.Drawing.Point(186, 147);
            this.textBoxCodiceIstatDatoreLavoro.Name = "textBoxCodiceIstatDatoreLavoro";
            this.textBoxCodiceIstatDatoreLavoro.ReadOnly = true;
            this.textBoxCodiceIstatDatoreLavoro.Size = new System.Drawing.Size(146, 20);
            this.textBoxCodiceIstatDatoreLavoro.TabIndex = 52;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(103, 150);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(74, 13);
            this.label3.TabIndex = 51;
            this.label3.Text = "Codice ISTAT";
            // 
            // comboBoxCapDatoreLavoro
            // 
            this.comboBoxCapDatoreLavoro.Enabled = false;
            this.comboBoxCapDatoreLavoro.FormattingEnabled = true;
            this.comboBoxCapDatoreLavoro.Location = new System.Drawing.Point(453, 115);
            this.comboBoxCapDatoreLavoro.Name = "comboBoxCapDatoreLavoro";
            this.comboBoxCapDatoreLavoro.Size = new System.Drawing.Size(95, 21);
            this.comboBoxCapDatoreLavoro.TabIndex = 47;
            // 
            // textBoxComuneDatoreLavoro
            // 
            this.textBoxComuneDatoreLavoro.Location = new System.Drawing.Point(155, 113);
            this.textBoxComuneDatoreLavoro.Name = "textBoxComuneDatoreLavoro";
            this.textBoxComuneDatoreLavoro.ReadOnly = true;
            this.textBoxComuneDatoreLavoro.Size = new System.Drawing.Size(177, 20);
            this.textBoxComuneDatoreLavoro.TabIndex = 46;
            // 
            // btnComuneDatoreLavoro
            // 
            this.btnComuneDatoreLavoro.Location = new System.Drawing.Point(7, 113);
            this.btnComuneDatoreLavoro.Name = "btnComuneDatoreLavoro";
            this.btnComuneDatoreLavoro.Size = new System.Drawing.Size(89, 23);
            this.btnComuneDatoreLavoro.TabIndex = 45;
            this.btnComuneDatoreLavoro.Text = "Cerca Comune";
            this.btnComuneDatoreLavoro.UseVisualStyleBackColor = true;
            this.btnComuneDatoreLavoro.Click += new System.EventHandler(this.btnComuneDatoreLavoro_Click);
            // 
            // labelCAP
            // 
            this.labelCAP.AutoSize = true;
            this.labelCAP.BackColor = System.Drawing.Color.Transparent;
            this.labelCAP.Location = new System.Drawing.Point(397, 118);
            this.labelCAP.Name = "labelCAP";
            this.labelCAP.Size = new System.Drawing.Size(37, 13);
            this.labelCAP.TabIndex = 44;
            this.labelCAP.Text = "C.A.P.";
            // 
            // textBoxIndirizzoDatoreLavoro
            // 
            this.textBoxIndirizzoDatoreLavoro.Location = new System.Drawing.Point(65, 77);
            this.textBoxIndirizzoDatoreLavoro.MaxLength = 50;
            this.textBoxIndirizzoDatoreLavoro.Name = "textBoxIndirizzoDatoreLavoro";
            this.textBoxIndirizzoDatoreLavoro.Size = new System.Drawing.Size(473, 20);
            this.textBoxIndirizzoDatoreLavoro.TabIndex = 42;
            // 
            // labelIndirizzo
            // 
            this.labelIndirizzo.AutoSize = true;
            this.labelIndirizzo.BackColor = System.Drawing.Color.Transparent;
            this.labelIndirizzo.Location = new System.Drawing.Point(8, 80);
            this.labelIndirizzo.Name = "labelIndirizzo";
            this.labelIndirizzo.Size = new System.Drawing.Size(45, 13);
            this.labelIndirizzo.TabIndex = 41;
            this.labelIndirizzo.Text = "Indirizzo";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(103, 118);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 39;
            this.label5.Text = "Comune";
            // 
            // textBoxRagioneSociale
            // 
            this.textBoxRagioneSociale.BackColor = System.Drawing.Color.Aquamarine;
            this.textBoxRagioneSociale.Location = new System.Drawing.Point(8, 43);
            this.textBoxRagioneSociale.MaxLength = 70;
            this.textBoxRagioneSociale.Name = "textBoxRagioneSociale";
            this.textBoxRagioneSociale.Size = new System.Drawing.Size(716, 20);
            this.textBoxRagioneSociale.TabIndex = 3;
            // 
            // labelRagioneSociale
            // 
            this.labelRagioneSociale.AutoSize = true;
            this.labelRagioneSociale.BackColor = System.Drawing.Color.Transparent;
            this.labelRagioneSociale.Location = new System.Drawing.Point(8, 25);
            this.labelRagioneSociale.Name = "labelRagioneSociale";
            this.labelRagioneSociale.Size = new System.Drawing.Size(266, 13);
            this.labelRagioneSociale.TabIndex = 2;
            this.labelRagioneSociale.Text = "Cognome e nome o ragione sociale del datore di lavoro";
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.textBox3.Location = new System.Drawing.Point(0, 335);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(735, 20);
            this.textBox3.TabIndex = 66;
            this.textBox3.Text = "Datore di lavoro";
            this.textBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dateTimePickerInData
            // 
            this.dateTimePickerInData.BackColor = System.Drawing.Color.Aquamarine;
            this.dateTimePickerInData.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerInData.Location = new System.Drawing.Point(80, 20);
            this.dateTimePickerInData.Name = "dateTimePickerInData";
            this.dateTimePickerInData.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerInData.TabIndex = 53;
            this.dateTimePickerInData.ValueChanged += new System.EventHandler(this.dateTimePickerInData_ValueChanged);
            // 
            // dateTimePickerAbbandono
            // 
            this.dateTimePickerAbbandono.CalendarMonthBackground = System.Drawing.Color.WhiteSmoke;
            this.dateTimePickerAbbandono.Checked = false;
            this.dateTimePickerAbbandono.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerAbbandono.Location = new System.Drawing.Point(202, 219);
            this.dateTimePickerAbbandono.Name = "dateTimePickerAbbandono";
            this.dateTimePickerAbbandono.ShowCheckBox = true;
            this.dateTimePickerAbbandono.Size = new System.Drawing.Size(120, 20);
            this.dateTimePickerAbbandono.TabIndex = 45;
            this.dateTimePickerAbbandono.ValueChanged += new System.EventHandler(this.dateTimePickerAbbandono_ValueChanged);
            // 
            // Page3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.groupBoxDatoreLavoro);
            this.Controls.Add(this.groupBoxEvento);
            this.Controls.Add(this.textBoxTitle);
            this.Name = "Page3";
            this.Size = new System.Drawing.Size(735, 728);
            this.VisibleChanged += new System.EventHandler(this.Page3_VisibleChanged);
            this.groupBoxEvento.ResumeLayout(false);
            this.groupBoxEvento.PerformLayout();
            this.groupBoxDatoreLavoro.ResumeLayout(false);
            this.groupBoxDatoreLavoro.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
