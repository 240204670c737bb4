/*
 * Modal dialog for looking up a comune by name. Enter in the text box or the Cerca button queries
 * MillebridgeLogic.GetComuni, fills the list sorted by name with code, name and province, and
 * preselects the first row. OK, a double click, or Enter on the list stores the selected Comune in
 * the Comune property and sets DialogResult.OK, which closes the dialog; Annulla leaves it null.
 * The text box shows a gray hint text that the first key press clears.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Elvetia.Millewin.Contract;
using Utility;
using Eu.Teltaza.MilleCommons.Beans;


namespace Inail
{
    public class frmRicercaComune : Form
    {
        private IContainer components;

        private TextBox editDex;
        private Button btnOk;
        private Button btnCancel;
        private Button btnSearch;
        private ListView lvCodici;

        /// <summary>
        /// Reset to null on every OK attempt, so it is non-null only after a confirmed selection.
        /// </summary>
        Comune comune = null;

        public Comune Comune
        {
            get { return comune; }
        }

        private MillebridgeLogic mille;

        public frmRicercaComune(MillebridgeLogic m)
        {
            InitializeComponent();
            InitListView();
            mille = m;
        }

        private void InitListView()
        {
            lvCodici.View = View.Details;
            lvCodici.MultiSelect = false;
            lvCodici.FullRowSelect = true;

            lvCodici.Columns.Add("Codice", 100, HorizontalAlignment.Left);
            lvCodici.Columns.Add("Descrizione", 200, HorizontalAlignment.Left);
            lvCodici.Columns.Add("Prov.", 50, HorizontalAlignment.Left);
        }

        private void frmRicercaComune_Load(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// With no selected row a warning is shown and DialogResult is left unset, so the dialog
        /// stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            comune = null;
            if (lvCodici.SelectedItems.Count == 0)
            {
                MessageBox.Show("Nessun Comune selezionato!", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            comune = (Comune)lvCodici.SelectedItems[0].Tag;
            this.DialogResult = DialogResult.OK;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Only an empty box is rejected here; any other text is sent to the search as it
            // stands.
            if (string.IsNullOrEmpty(editDex.Text))
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;

            lvCodici.Items.Clear();

            foreach (Comune com in mille.GetComuni(editDex.Text).OrderBy(c => c.Nome).ToList())
            {
                ListViewItem lvi = new ListViewItem(com.CodiceCatastale);
                lvi.SubItems.Add(com.Nome);
                lvi.SubItems.Add(com.Provincia);
                lvi.Tag = com;
                lvCodici.Items.Add(lvi);
            }

            lvCodici.SelectedItems.Clear();

            // The first result is selected and the list focused, so Enter there confirms it
            // through lvCodici_KeyDown.
            if (lvCodici.Items.Count > 0)
            {
                lvCodici.Items[0].Selected = true;
                lvCodici.Focus();
            }

            this.Cursor = Cursors.Default;
        }

        private void editDex_KeyUp(object sender, KeyEventArgs e)
        {
            // The search runs on KeyUp, after the KeyDown handler has cleared any hint text.
            // btnSearch_Click does not read its arguments, so passing null has no effect on it.
            if (e.KeyCode == Keys.Return)
            {
                btnSearch_Click(sender, null);
            }
        }

        private void lvCodici_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            btnOk_Click(sender, null);
        }

        private void lvCodici_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                btnOk_Click(sender, null);
            }
        }

        private void editDex_TextChanged(object sender, EventArgs e)
        {
        }

        private void lvCodici_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Focuses the text box with no selection, so the hint is not highlighted, then lets
        /// pending window messages run.
        /// </summary>
        private void frmRicercaComune_Shown(object sender, EventArgs e)
        {
            this.editDex.Focus();
            editDex.SelectionLength = 0;

            Application.DoEvents();
        }

        private void editDex_Enter(object sender, EventArgs e)
        {
        }

        private void editDex_Leave(object sender, EventArgs e)
        {
            // Restores the hint in dark gray whenever the box is left empty.
            if (string.IsNullOrEmpty(editDex.Text))
            {
                editDex.Text = "Inserisci almeno 3 caratteri e premi invio";
                editDex.ForeColor = Color.DarkGray;
            }
        }

        private void editDex_KeyDown(object sender, KeyEventArgs e)
        {
            // Any non-black color marks the hint (Gray from the designer, DarkGray from Leave), so
            // the first key press wipes it and switches the text to black.
            if (editDex.ForeColor != Color.Black)
            {
                editDex.Text = string.Empty;
                editDex.ForeColor = Color.Black;
            }
        }

        #region InizializzazioneClasseElementi
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRicercaComune));
            this.editDex = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lvCodici = new System.Windows.Forms.ListView();
            this.SuspendLayout();
            // 
            // editDex
            // 
            this.editDex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.editDex.ForeColor = System.Drawing.Color.Gray;
            this.editDex.Location = new System.Drawing.Point(6, 12);
            this.editDex.Name = "editDex";
            this.editDex.Size = new System.Drawing.Size(269, 20);
            this.editDex.TabIndex = 18;
            this.editDex.Text = "Inserisci almeno 3 caratteri e premi invio";
            this.editDex.TextChanged += new System.EventHandler(this.editDex_TextChanged);
            this.editDex.Enter += new System.EventHandler(this.editDex_Enter);
            this.editDex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editDex_KeyDown);
            this.editDex.KeyUp += new System.Windows.Forms.KeyEventHandler(this.editDex_KeyUp);
            this.editDex.Leave += new System.EventHandler(this.editDex_Leave);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(6, 187);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 17;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(282, 187);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Annulla";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.Location = new System.Drawing.Point(281, 12);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(75, 23);
            this.btnSearch.TabIndex = 15;
            this.btnSearch.Text = "Cerca";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lvCodici
            // 
            this.lvCodici.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvCodici.HideSelection = false;
            this.lvCodici.Location = new System.Drawing.Point(6, 41);
            this.lvCodici.Name = "lvCodici";
            this.lvCodici.Size = new System.Drawing.Size(350, 140);
            this.lvCodici.TabIndex = 19;
            this.lvCodici.UseCompatibleStateImageBehavior = false;
            this.lvCodici.SelectedIndexChanged += new System.EventHandler(this.lvCodici_SelectedIndexChanged);
            this.lvCodici.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvCodici_KeyDown);
            this.lvCodici.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvCodici_MouseDoubleClick);
            // 
            // frmRicercaComune
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(364, 217);
            this.Controls.Add(this.lvCodici);
            this.Controls.Add(this.editDex);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSearch);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmRicercaComune";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Selezione Comune";
            this.Load += new System.EventHandler(this.frmRicercaComune_Load);
            this.Shown += new System.EventHandler(this.frmRicercaComune_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion InizializzazioneClasseElementi
      
    }

}
