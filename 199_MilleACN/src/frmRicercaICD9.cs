/*
 * Modal dialog for picking an ICD9 code, either from a text search or from the current patient's
 * existing problems. The search button, or Enter in the text box, asks a ProblemaBaseAdapter for
 * problems by name and falls back to a generic ICD9 lookup when nothing matches; results fill
 * lvCodici sorted by description. On load, if Paziente was set beforehand, the patient's problems
 * from Globals.Millewin fill lvProblemiPaziente and the form widens to show them. OK or a
 * double-click copies the selected row's Nosologico tag into Codice and closes the dialog with
 * DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using MilleBridge.Adapter;
using System.Collections.Generic;
using Utility;
using System.Linq;
using MilleBridge.Adapter.Interface;

namespace MilleACN
{
        public class frmRicercaICD9 : System.Windows.Forms.Form, IDisposable
        {
                #region ---------- Membri ----------
                private Button btnSearch;
                private Button btnAnnulla;
                private Button btnOk;
                /// <summary>
                /// Stays null unless the caller sets Paziente before the form loads; with null, the
                /// patient list is never filled and stays hidden.
                /// </summary>
                private Beans.Paziente paziente;
                private TextBox editDex;
                private ListView lvCodici;
                private ListView lvProblemiPaziente;

                public Beans.Paziente Paziente 
                {
                        set
                        {
                                this.paziente = value;
                        }
                }

                /// <summary>
                /// Chosen code read by the caller through Codice; it is only assigned in
                /// btnOk_Click.
                /// </summary>
                private Beans.Nosologico codice;
                private DBConnectionParams _cnnPostgresql;

                public Beans.Nosologico Codice
                {
                        get { return codice; }
                }
                #endregion
                private IContainer components;

                #region ---------- Costruttori ----------
                /// <summary>
                /// InitListView must run after InitializeComponent, because it configures list
                /// views that the designer code creates.
                /// </summary>
                public frmRicercaICD9(DBConnectionParams cnnPostgresql)
                {
                        this.InitializeComponent();

                        this._cnnPostgresql = cnnPostgresql;

                        this.InitListView();
                        // The Load handler sets this focus again once the form is shown.
                        this.editDex.Focus();
                }

                private void InitListView()
                {
                        // Overrides the designer's View.List with Details so the two added columns
                        // are displayed.
                        lvCodici.View = View.Details;
                        lvCodici.MultiSelect = false;
                        lvCodici.FullRowSelect = true;
                        lvCodici.Columns.Add("Codice", 100, HorizontalAlignment.Left);
                        lvCodici.Columns.Add("Descrizione", 200, HorizontalAlignment.Left);

                        lvProblemiPaziente.View = View.Details;
                        lvProblemiPaziente.MultiSelect = false;
                        lvProblemiPaziente.FullRowSelect = true;
                        lvProblemiPaziente.Columns.Add("Codice", 100, HorizontalAlignment.Left);
                        lvProblemiPaziente.Columns.Add("Descrizione", 200, HorizontalAlignment.Left);
                }

                private void lvCodici_SelectedIndexChanged(object sender, System.EventArgs e)
                {

                }
                #endregion

                #region ---------- Eventi ----------
                private void btnAnnulla_Click(object sender, System.EventArgs e)
                {
                        DialogResult = DialogResult.Cancel;
                }

                private void btnOk_Click(object sender, System.EventArgs e)
                {
                        // Reset first so that a click with nothing selected leaves Codice null
                        // rather than a previous choice.
                        codice = null;

                        if (lvCodici.SelectedItems.Count == 0 && lvProblemiPaziente.SelectedItems.Count == 0)
                        {
                                MessageBox.Show("Nessun Codice selezionato!", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                        }

                        // When both lists have a selection the search list wins; the patient-list
                        // double-click handler clears lvCodici for this reason.
                        if (lvCodici.SelectedItems.Count > 0) {
                                this.codice = (Nosologico)lvCodici.SelectedItems[0].Tag;
                        }
                        else {
                                this.codice = (Nosologico)lvProblemiPaziente.SelectedItems[0].Tag;
                        }

                        // Setting DialogResult on a modal form closes it and returns this value to
                        // the caller.
                        DialogResult = DialogResult.OK;
                }

                private void btnSearch_Click(object sender, System.EventArgs e)
                {
                        List<ProblemaBase> dataSource = new List<ProblemaBase>();

                        // With an empty box nothing is searched and lvCodici keeps its previous
                        // results.
                        if (string.IsNullOrEmpty(editDex.Text))        
                                return;

                        this.Cursor = Cursors.WaitCursor;

                        lvCodici.Items.Clear();
                        IProblemaAdapter<ProblemaBase> adapterP = new ProblemaBaseAdapter(_cnnPostgresql);

                        // Name search comes first; only a null or empty result makes the typed
                        // text go to the generic ICD9 lookup.
                        dataSource = adapterP.GetProblemByName(editDex.Text, false, true);
                        if (dataSource == null || dataSource.Count==0)
                        {
                                dataSource = adapterP.GetProblemByICD9generico(editDex.Text);

                        }

                        // Each ProblemaBase becomes a Nosologico with Icd9 as Codice, then rows
                        // are sorted by Descrizione, so descriptions "Tosse" and "Asma" are listed
                        // Asma first. The Tag keeps the object that btnOk_Click returns.
                        foreach (Nosologico nosologico in dataSource.Select(p => new Nosologico() { Codice = p.Icd9, Descrizione = p.Descrizione }).OrderBy(c => c.Descrizione).ToList())
                        {
                                ListViewItem item = new ListViewItem(nosologico.Codice);
                                item.SubItems.Add(nosologico.Descrizione);
                                item.Tag = nosologico;
                                lvCodici.Items.Add(item);
                        }
                        // No row starts selected, so OK right after a search shows the warning
                        // until the user picks one.
                        lvCodici.SelectedItems.Clear();
                        lvCodici.Focus();

                        this.Cursor = Cursors.Default;
                }
                #endregion

                private void frmRicercaICD9_Load(object sender, System.EventArgs e)
                {
                        editDex.Focus();

                        //Carico i problemi del paziente
                        int n = 0;
                        // Without a patient n stays 0 and the patient list stays hidden.
                        if (paziente != null)
                                n = LoadProblemiPaziente();

                        //Se ci sono problemi lo mostro
                        EnablePatientView(paziente != null && n > 0);
                }

                private int LoadProblemiPaziente()
                {
                        List<Nosologico> problemiPaziente = Globals.Millewin.GetProblemiPaziente(paziente.IdMw.IdEsa);
                        foreach (Nosologico nosologico in problemiPaziente)
                        {
                                ListViewItem item = new ListViewItem(nosologico.Codice);
                                item.SubItems.Add(nosologico.Descrizione);
                                item.Tag = nosologico;
                                lvProblemiPaziente.Items.Add(item);
                        }
                        lvProblemiPaziente.SelectedItems.Clear();
                        // The count lets the Load handler hide the patient list when the patient
                        // has no problems.
                        return problemiPaziente.Count;
                }

                private void EnablePatientView(bool Enable)
                {
                        // At 660 both lists fit side by side; at 320 only lvCodici, which spans x
                        // 12 to 294, fits.
                        Width = Enable ? 660 : 320;
                        lvProblemiPaziente.Visible = Enable;
                        if(Enable && lvProblemiPaziente.Items.Count>0)
                                lvProblemiPaziente.Focus();
                }

                private void lvCodici_MouseDoubleClick(object sender, MouseEventArgs e)
                {
                        // Passing null is harmless because btnOk_Click never reads its EventArgs.
                        btnOk_Click(sender, null);
                }

                private void lvProblemiPaziente_MouseDoubleClick(object sender, MouseEventArgs e)
                {
                        // Clearing the search list makes btnOk_Click take the patient-list row,
                        // since it otherwise prefers lvCodici.
                        lvCodici.SelectedItems.Clear();
                        btnOk_Click(sender, null);
                }

                public void Dispose()
                {
                        // Component.Dispose calls the Dispose(bool) override below with true.
                        base.Dispose();
                }

                private void editDex_KeyDown(object sender, KeyEventArgs e)
                {
                        // Enter runs the same search as the Cerca button.
                        if (e.KeyCode == Keys.Enter)
                                btnSearch_Click(sender, null);
                }

                protected override void Dispose(bool disposing)
                {
                        // The container is released only on an explicit dispose, not from a
                        // finalizer.
                        if (disposing && (this.components != null))
                        {
                                this.components.Dispose();
                        }
                        base.Dispose(disposing);
                }

                /// <summary>
                /// Designer layout: Annulla carries DialogResult.Cancel and is the form's
                /// CancelButton, so Escape also closes the dialog as cancelled.
                /// </summary>
                private void InitializeComponent()
                {
                        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRicercaICD9));
                        this.btnSearch = new System.Windows.Forms.Button();
                        this.btnAnnulla = new System.Windows.Forms.Button();
                        this.btnOk = new System.Windows.Forms.Button();
                        this.editDex = new System.Windows.Forms.TextBox();
                        this.lvCodici = new System.Windows.Forms.ListView();
                        this.lvProblemiPaziente = new System.Windows.Forms.ListView();
                        this.SuspendLayout();
                        // 
                        // btnSearch
                        // 
                        this.btnSearch.Location = new System.Drawing.Point(178, 10);
                        this.btnSearch.Name = "btnSearch";
                        this.btnSearch.Size = new System.Drawing.Size(75, 23);
                        this.btnSearch.TabIndex = 11;
                        this.btnSearch.Text = "Cerca";
                        this.btnSearch.UseVisualStyleBackColor = true;
                        this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
                        // 
                        // btnAnnulla
                        // 
                        this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        this.btnAnnulla.Location = new System.Drawing.Point(517, 197);
                        this.btnAnnulla.Name = "btnAnnulla";
                        this.btnAnnulla.Size = new System.Drawing.Size(75, 23);
                        this.btnAnnulla.TabIndex = 12;
                        this.btnAnnulla.Text = "Annulla";
                        this.btnAnnulla.UseVisualStyleBackColor = true;
                        this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
                        // 
                        // btnOk
                        // 
                        this.btnOk.Location = new System.Drawing.Point(12, 197);
                        this.btnOk.Name = "btnOk";
                        this.btnOk.Size = new System.Drawing.Size(75, 23);
                        this.btnOk.TabIndex = 13;
                        this.btnOk.Text = "OK";
                        this.btnOk.UseVisualStyleBackColor = true;
                        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
                        // 
                        // editDex
                        // 
                        this.editDex.Location = new System.Drawing.Point(12, 13);
                        this.editDex.Name = "editDex";
                        this.editDex.Size = new System.Drawing.Size(157, 20);
                        this.editDex.TabIndex = 14;
                        this.editDex.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editDex_KeyDown);
                        // 
                        // lvCodici
                        // 
                        this.lvCodici.FullRowSelect = true;
                        this.lvCodici.HideSelection = false;
                        this.lvCodici.Location = new System.Drawing.Point(12, 46);
                        this.lvCodici.MultiSelect = false;
                        this.lvCodici.Name = "lvCodici";
                        this.lvCodici.Size = new System.Drawing.Size(282, 138);
                        this.lvCodici.TabIndex = 15;
                        this.lvCodici.UseCompatibleStateImageBehavior = false;
                        this.lvCodici.View = System.Windows.Forms.View.List;
                        this.lvCodici.SelectedIndexChanged += new System.EventHandler(this.lvCodici_SelectedIndexChanged);
                        this.lvCodici.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvCodici_MouseDoubleClick);
                        // 
                        // lvProblemiPaziente
                        // 
                        this.lvProblemiPaziente.FullRowSelect = true;
                        this.lvProblemiPaziente.HideSelection = false;
                        this.lvProblemiPaziente.Location = new System.Drawing.Point(307, 46);
                        this.lvProblemiPaziente.MultiSelect = false;
                        this.lvProblemiPaziente.Name = "lvProblemiPaziente";
                        this.lvProblemiPaziente.Size = new System.Drawing.Size(282, 138);
                        this.lvProblemiPaziente.TabIndex = 16;
                        this.lvProblemiPaziente.UseCompatibleStateImageBehavior = false;
                        this.lvProblemiPaziente.View = System.Windows.Forms.View.List;
                        this.lvProblemiPaziente.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvProblemiPaziente_MouseDoubleClick);
                        // 
                        // frmRicercaICD9
                        // 
                        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                        this.CancelButton = this.btnAnnulla;
                        this.ClientSize = new System.Drawing.Size(603, 229);
                        this.Controls.Add(this.lvProblemiPaziente);
                        this.Controls.Add(this.lvCodici);
                        this.Controls.Add(this.editDex);
                        this.Controls.Add(this.btnOk);
                        this.Controls.Add(this.btnAnnulla);
                        this.Controls.Add(this.btnSearch);
                        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
                        this.Name = "frmRicercaICD9";
                        this.ShowInTaskbar = false;
                        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                        this.Text = "Ricerca Codice ICD9";
                        this.Load += new System.EventHandler(this.frmRicercaICD9_Load);
                        this.ResumeLayout(false);
                        this.PerformLayout();

                }
        }
}
