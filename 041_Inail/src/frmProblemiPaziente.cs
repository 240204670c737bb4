using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Beans;

namespace Inail
{
    /// <summary>
    /// Modal picker that lists a patient's problems with their ICD9 code and description, lets the
    /// user check exactly one, and exposes it through the public problema field after closing with
    /// DialogResult.OK. Each row's Tag carries its Problema. The three list handlers work together:
    /// selecting a row checks it, ItemCheck unchecks the previously checked row, and ItemChecked
    /// enables Seleziona only while a row is checked.
    /// </summary>
    public class frmProblemiPaziente : Form
    {
        private System.ComponentModel.IContainer components;
        private Button buttonSeleziona;
        private ListView listProblemiPaziente;
        private ColumnHeader columnICD9;
        private ColumnHeader columnDescrizione;

        private List<Problema> _problemi;
        /// <summary>
        /// Stays null unless a checked row exists when Seleziona is clicked.
        /// </summary>
        public Problema problema;
        /// <summary>
        /// Last row whose check state changed; it is used to keep at most one row checked.
        /// </summary>
        private ListViewItem lastItemChecked;
        
        public frmProblemiPaziente(List<Problema> problemi)
        {
            InitializeComponent();
            _problemi = problemi;
            foreach (Problema prob in problemi)
            {
                var lvItem     = new ListViewItem(prob.Icd9);
                lvItem.Tag     = prob;
                lvItem.SubItems.Add(prob.Descrizione);
                listProblemiPaziente.Items.Add(lvItem);
            }
        }

        private void buttonSeleziona_Click(object sender, EventArgs e)
        {
            try
            {
                if (listProblemiPaziente.CheckedItems.Count > 0)
                {
                    this.problema = (Problema)listProblemiPaziente.CheckedItems[0].Tag;
                }
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch{}
        }

        /// <summary>
        /// Quando si seleziona un elemento resetto l'elemento checked precedente, e controllo quello attuale
        /// </summary>
        private void listProblemiPaziente_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the new state is applied. Example: A is checked and the user
            // checks B; A is unchecked here, which re-enters this handler for A and leaves
            // lastItemChecked at A, then the outer call sets it to B. Unchecking A itself skips
            // the reset because the item is the same.
            if (lastItemChecked != null)
            {
                if (lastItemChecked.Checked && lastItemChecked != listProblemiPaziente.Items[e.Index])
                {
                    lastItemChecked.Checked = false;
                }
            }
            lastItemChecked = listProblemiPaziente.Items[e.Index];
        }

        /// <summary>
        /// Se selezioni almeno un elemento puoi chiudere il form
        /// </summary>
        private void listProblemiPaziente_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (listProblemiPaziente.CheckedItems.Count > 0)
            {
                buttonSeleziona.Enabled = true;
            }
            else
            {
                buttonSeleziona.Enabled = false;
            }
        }

        /// <summary>
        /// Essendo senza selezione multipla, se c'e' un elemento selezionato lo controllo
        /// </summary>
        private void listProblemiPaziente_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With MultiSelect off at most one row is selected, so clicking a row's text checks
            // it, which in turn runs ItemCheck and unchecks the previous row.
            if (listProblemiPaziente.SelectedItems.Count > 0)
            {
                listProblemiPaziente.SelectedItems[0].Checked = true;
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonSeleziona = new System.Windows.Forms.Button();
            this.listProblemiPaziente = new System.Windows.Forms.ListView();
            this.columnICD9 = new System.Windows.Forms.ColumnHeader();
            this.columnDescrizione = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // buttonSeleziona
            // 
            this.buttonSeleziona.Enabled = false;
            this.buttonSeleziona.Location = new System.Drawing.Point(278, 235);
            this.buttonSeleziona.Name = "buttonSeleziona";
            this.buttonSeleziona.Size = new System.Drawing.Size(75, 23);
            this.buttonSeleziona.TabIndex = 0;
            this.buttonSeleziona.Text = "Seleziona";
            this.buttonSeleziona.UseVisualStyleBackColor = true;
            this.buttonSeleziona.Click += new System.EventHandler(this.buttonSeleziona_Click);
            // 
            // listProblemiPaziente
            // 
            this.listProblemiPaziente.CheckBoxes = true;
            this.listProblemiPaziente.Columns.AddRange(new ColumnHeader[] {
            this.columnICD9,
            this.columnDescrizione});
            this.listProblemiPaziente.FullRowSelect = true;
            this.listProblemiPaziente.Location = new System.Drawing.Point(1, -1);
            this.listProblemiPaziente.MultiSelect = false;
            this.listProblemiPaziente.Name = "listProblemiPaziente";
            this.listProblemiPaziente.Size = new System.Drawing.Size(358, 232);
            this.listProblemiPaziente.TabIndex = 2;
            this.listProblemiPaziente.UseCompatibleStateImageBehavior = false;
            this.listProblemiPaziente.View = System.Windows.Forms.View.Details;
            this.listProblemiPaziente.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listProblemiPaziente_ItemCheck);
            this.listProblemiPaziente.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listProblemiPaziente_ItemChecked);
            this.listProblemiPaziente.SelectedIndexChanged += new System.EventHandler(this.listProblemiPaziente_SelectedIndexChanged);
            // 
            // columnICD9
            // 
            this.columnICD9.Text = "ICD9";
            this.columnICD9.Width = 100;
            // 
            // columnDescrizione
            // 
            this.columnDescrizione.Text = "Problema";
            this.columnDescrizione.Width = 250;
            // 
            // frmProblemiPaziente
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(361, 262);
            this.Controls.Add(this.listProblemiPaziente);
            this.Controls.Add(this.buttonSeleziona);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProblemiPaziente";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Problemi Paziente";
            this.ResumeLayout(false);
        }
        #endregion InizializzazioneClasseElementi
    }
}
