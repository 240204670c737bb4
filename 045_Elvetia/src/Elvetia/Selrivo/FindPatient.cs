/*
 * Lets the user look up patients by surname, first name or fiscal code and pick one. Enter in any
 * of the three text boxes, or the "Trova" button, runs the search through AdoQueueDao and fills
 * the list view. Selecting a row stores its id and display name in SelectedID and Nominativo and
 * raises OnSelectPatient. Double-clicking closes the form with that selection kept, while "Annulla
 * filtro" clears SelectedID before closing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utility;
using Beans;
using MilleBridge.Queue;
using Eu.Teltaza.MilleCommons.Beans;

namespace Elvetia.Selrivo
{
    public class FindPatient : Form
    {
        /// <summary>
        /// Set to true by CloseForm just before the form closes.
        /// </summary>
        private bool _closeAnyway = false;

        System.ComponentModel.IContainer components;
        System.Windows.Forms.Label lbl_cognome;
        System.Windows.Forms.Label lbl_nome;
        System.Windows.Forms.TextBox txt_cognome;
        System.Windows.Forms.TextBox txt_nome;
        System.Windows.Forms.TextBox txt_codiceFiscale;
        System.Windows.Forms.Label lbl_codiceFiscale;
        System.Windows.Forms.Button btn_find;
        System.Windows.Forms.ListView lvwPazienti;
        System.Windows.Forms.ColumnHeader cognome;
        System.Windows.Forms.ColumnHeader Nome;
        private System.Windows.Forms.ColumnHeader codice_fiscale;
        System.Windows.Forms.Button button1;

        /// <summary>
        /// Filled on row selection from the Tag of the selected row, and set to null by "Annulla
        /// filtro", so callers can tell a cancelled lookup from a chosen patient.
        /// </summary>
        public IdMwPatient SelectedID { get; set; }
        /// <summary>
        /// Built as "Cognome - Nome", e.g. "Rossi - Mario". It keeps its last value when the
        /// selection is later cleared.
        /// </summary>
        public string Nominativo { get; set; }
        #region external events
        /// <summary>
        /// Raised with null sender and null args, so handlers must read SelectedID and Nominativo
        /// from the form.
        /// </summary>
        public event SelectedGridItemChangedEventHandler OnSelectPatient;
        #endregion

        /// <summary>
        /// Resolved once per form instance from the Mille connection string, then reused by every
        /// search.
        /// </summary>
        readonly DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

        public FindPatient()
        {
            InitializeComponent();
        }

        void btn_find_Click(object sender, EventArgs e)
        {
            _FindPatients();
        }

        /// <summary>
        /// Replaces the list contents with one row per patient. The row text is the surname,
        /// followed by green subitems for first name, fiscal code and sex.
        /// </summary>
        void LoadPatients(List<Paziente> pazienti)
        {
            lvwPazienti.Items.Clear();
            this.Cursor = Cursors.WaitCursor;

            foreach (Paziente pat in pazienti)
            {
                var lstPatient = new ListViewItem();
                lstPatient.Text = pat.Cognome;
                // The row's Tag holds the patient id that the selection handler turns into an
                // IdMwPatient.
                lstPatient.Tag = pat.IdMw.IdEsa;

                var item3 = new ListViewItem.ListViewSubItem(lstPatient, pat.Nome, System.Drawing.Color.Green, lstPatient.BackColor, lstPatient.Font);
                var item4 = new ListViewItem.ListViewSubItem(lstPatient, pat.CodiceFiscale, System.Drawing.Color.Green, lstPatient.BackColor, lstPatient.Font);

                // Any value other than Maschio, including an unset one, is shown as "F".
                string sessoPatient = pat.Sesso == Sesso.Maschio ? "M" : "F";

                var item5 = new ListViewItem.ListViewSubItem(lstPatient, sessoPatient, System.Drawing.Color.Green, lstPatient.BackColor, lstPatient.Font);

                lstPatient.SubItems.Add(item3);
                lstPatient.SubItems.Add(item4);
                lstPatient.SubItems.Add(item5);
                lvwPazienti.Items.Add(lstPatient);

            }
            Application.DoEvents();
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reads the three filters and queries the database. It only reaches LoadPatients when the
        /// search runs, so a rejected search leaves the current list as it was.
        /// </summary>
        void _FindPatients()
        {
            var foundPatients = new List<Paziente>();

            // Whitespace-only text counts as a criterion here, since only null or empty text is
            // rejected.
            if (string.IsNullOrEmpty(txt_cognome.Text) && string.IsNullOrEmpty(txt_nome.Text) && string.IsNullOrEmpty(txt_codiceFiscale.Text))
            {
                MessageBox.Show("Indicare almeno un criterio di ricerca!");
                return;
            }
            else {
                using (var dao = new AdoQueueDao(_connectionParams))
                {
                    var surName = txt_cognome.Text;
                    var name = txt_nome.Text;
                    var idMw = txt_codiceFiscale.Text;
                    // No code filter is applied; an empty string is passed as the fourth
                    // criterion.
                    var codici = string.Empty;
                    foundPatients = dao.GetPazienti(surName, name, idMw, codici);
                }
            }

            LoadPatients(foundPatients);
        }

        /// <summary>
        /// MultiSelect is off, so the loop sees at most one item.
        /// </summary>
        private void lvwPazienti_SelectedIndexChanged(object sender, EventArgs e)
        {
            string idPaziente = null;
            this.Cursor = Cursors.WaitCursor;
            foreach (ListViewItem item in ((ListView)sender).SelectedItems)
            {
                idPaziente = item.Tag.ToString();
                Nominativo = item.Text;
                if (item.SubItems.Count > 1)
                {
                    Nominativo += " - ";
                    Nominativo += item.SubItems[1].Text;
                }
            }
            // The event also fires when a selection is cleared. In that case SelectedID is left
            // unchanged and no event is raised.
            if (idPaziente == null)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            SelectedID = new IdMwPatient(idPaziente);
            OnSelectPatient?.Invoke(null, null);
            this.Cursor = Cursors.Default;
        }

        private void txt_cognome_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _FindPatients();
                return;
            }
        }

        private void txt_nome_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _FindPatients();
            }
        }

        private void txt_codiceFiscale_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                _FindPatients();
                return;
            }
        }

        private void rbt_sesso_maschio_CheckedChanged(object sender, EventArgs e)
        {
            _FindPatients();
        }

        private void rbt_sesso_femmina_CheckedChanged(object sender, EventArgs e)
        {
            _FindPatients();
        }

        public void CloseForm()
        {
            _closeAnyway = true;
            Close();
        }

        private void FindPatient_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// The double click has already selected the row, so SelectedID holds that patient when the
        /// form closes.
        /// </summary>
        private void lvwPazienti_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Close();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            SelectedID = null;
            Close();
        }

        void lvwPazienti_DoubleClick(object sender, EventArgs e)
        {
            Close();
        }

        #region auto-generated code
        /// <summary>
        /// Disposes designer components before the base form's resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl_cognome = new System.Windows.Forms.Label();
            this.lbl_nome = new System.Windows.Forms.Label();
            this.txt_cognome = new System.Windows.Forms.TextBox();
            this.txt_nome = new System.Windows.Forms.TextBox();
            this.txt_codiceFiscale = new System.Windows.Forms.TextBox();
            this.lbl_codiceFiscale = new System.Windows.Forms.Label();
            this.btn_find = new System.Windows.Forms.Button();
            this.lvwPazienti = new System.Windows.Forms.ListView();
            this.cognome = new System.Windows.Forms.ColumnHeader();
            this.Nome = new System.Windows.Forms.ColumnHeader();
            this.codice_fiscale = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbl_cognome
            // 
            this.lbl_cognome.AutoSize = true;
            this.lbl_cognome.Location = new System.Drawing.Point(24, 23);
            this.lbl_cognome.Name = "lbl_cognome";
            this.lbl_cognome.Size = new System.Drawing.Size(52, 13);
            this.lbl_cognome.TabIndex = 0;
            this.lbl_cognome.Text = "Cognome";
            // 
            // lbl_nome
            // 
            this.lbl_nome.AutoSize = true;
            this.lbl_nome.Location = new System.Drawing.Point(341, 23);
            this.lbl_nome.Name = "lbl_nome";
            this.lbl_nome.Size = new System.Drawing.Size(35, 13);
            this.lbl_nome.TabIndex = 1;
            this.lbl_nome.Text = "Nome";
            // 
            // txt_cognome
            // 
            this.txt_cognome.Location = new System.Drawing.Point(82, 20);
            this.txt_cognome.Name = "txt_cognome";
            this.txt_cognome.Size = new System.Drawing.Size(219, 20);
            this.txt_cognome.TabIndex = 2;
            this.txt_cognome.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_cognome_KeyDown);
            // 
            // txt_nome
            // 
            this.txt_nome.Location = new System.Drawing.Point(382, 20);
            this.txt_nome.Name = "txt_nome";
            this.txt_nome.Size = new System.Drawing.Size(219, 20);
            this.txt_nome.TabIndex = 3;
            this.txt_nome.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_nome_KeyDown);
            // 
            // txt_codiceFiscale
            // 
            this.txt_codiceFiscale.Location = new System.Drawing.Point(82, 56);
            this.txt_codiceFiscale.MaxLength = 16;
            this.txt_codiceFiscale.Name = "txt_codiceFiscale";
            this.txt_codiceFiscale.Size = new System.Drawing.Size(219, 20);
            this.txt_codiceFiscale.TabIndex = 5;
            this.txt_codiceFiscale.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_codiceFiscale_KeyDown);
            // 
            // lbl_codiceFiscale
            // 
            this.lbl_codiceFiscale.AutoSize = true;
            this.lbl_codiceFiscale.Location = new System.Drawing.Point(24, 59);
            this.lbl_codiceFiscale.Name = "lbl_codiceFiscale";
            this.lbl_codiceFiscale.Size = new System.Drawing.Size(49, 13);
            this.lbl_codiceFiscale.TabIndex = 4;
            this.lbl_codiceFiscale.Text = "Codice F";
            // 
            // btn_find
            // 
            this.btn_find.Location = new System.Drawing.Point(493, 56);
            this.btn_find.Name = "btn_find";
            this.btn_find.Size = new System.Drawing.Size(108, 23);
            this.btn_find.TabIndex = 9;
            this.btn_find.Text = "Trova";
            this.btn_find.UseVisualStyleBackColor = true;
            this.btn_find.Click += new System.EventHandler(this.btn_find_Click);
            // 
            // lvwPazienti
            // 
            this.lvwPazienti.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lvwPazienti.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.cognome,
            this.Nome,
            this.codice_fiscale});
            this.lvwPazienti.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lvwPazienti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lvwPazienti.FullRowSelect = true;
            this.lvwPazienti.GridLines = true;
            this.lvwPazienti.Location = new System.Drawing.Point(0, 94);
            this.lvwPazienti.MultiSelect = false;
            this.lvwPazienti.Name = "lvwPazienti";
            this.lvwPazienti.ShowItemToolTips = true;
            this.lvwPazienti.Size = new System.Drawing.Size(612, 198);
            this.lvwPazienti.TabIndex = 10;
            this.lvwPazienti.UseCompatibleStateImageBehavior = false;
            this.lvwPazienti.View = System.Windows.Forms.View.Details;
            this.lvwPazienti.SelectedIndexChanged += new System.EventHandler(this.lvwPazienti_SelectedIndexChanged);
            this.lvwPazienti.DoubleClick += new System.EventHandler(this.lvwPazienti_DoubleClick);
            // 
            // cognome
            // 
            this.cognome.Text = "Cognome";
            this.cognome.Width = 210;
            // 
            // Nome
            // 
            this.Nome.Text = "Nome";
            this.Nome.Width = 210;
            // 
            // codice_fiscale
            // 
            this.codice_fiscale.Text = "Codice Fiscale";
            this.codice_fiscale.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.codice_fiscale.Width = 160;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(382, 56);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(105, 23);
            this.button1.TabIndex = 11;
            this.button1.Text = "Annulla filtro";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FindPatient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(612, 292);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lvwPazienti);
            this.Controls.Add(this.btn_find);
            this.Controls.Add(this.txt_codiceFiscale);
            this.Controls.Add(this.lbl_codiceFiscale);
            this.Controls.Add(this.txt_nome);
            this.Controls.Add(this.txt_cognome);
            this.Controls.Add(this.lbl_nome);
            this.Controls.Add(this.lbl_cognome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FindPatient";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Cerca Paziente";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FindPatient_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
