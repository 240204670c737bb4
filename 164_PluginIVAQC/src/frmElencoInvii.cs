/*
 * Lists, for the current host user, the message IDs saved as user options, one row per period. On
 * Load, LoadeElencoEsiti reads the options whose key starts with a fixed prefix. It sorts them by
 * key in descending order and turns each key's month digits into an Italian month name. It then
 * binds the rows to the grid, or shows a notice and closes the form when none exist. Esito is the
 * row type the grid displays.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using MilleBridge;
using Elvetia.Millewin.Contract;
using MilleBridge.DBModel;

using Elvetia.NORVATEC.Contract;
using Utility;

namespace Plugin_IVAQC
{
  public class frmElencoInvii : Form
  {
    IMillewin millewin;
    DBConnectionParams connectionParams;

    private IContainer components = null;
    private Label label1;
    private DataGridView dgvEsiti;

    public frmElencoInvii(IMillewin _millewin, DBConnectionParams _connectionParams)
    {
      InitializeComponent();
      millewin = _millewin;
      connectionParams = _connectionParams;
    }

    /// <summary>
    /// Shows a wait cursor during loading, turns any exception into a message box, and restores the
    /// default cursor in finally.
    /// </summary>
    private void frmEsitoFlussi_Load(object sender, EventArgs e)
    {
      this.Cursor = Cursors.WaitCursor;
      try
      {
        LoadeElencoEsiti();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }
    }

    private void LoadeElencoEsiti()
    {
      using (var dataStorage = new MilleDbStorage(connectionParams))
      {
        // The prefix is used in the LIKE filter and is also stripped from each key below.
        string filterOpzioni = "ixrivex_id_";

        List<user_opzioni> listaMessageID = dataStorage.GetGenericUserOpzioni(millewin.User.IdMw.IdStr, " opzione like '" + filterOpzioni + "%'");
        // Compares whole key strings in reverse, so the two month digits decide the order before
        // the rest of the key.
        listaMessageID.Sort(delegate (user_opzioni user1, user_opzioni user2)
        {
          return user2.opzione.CompareTo(user1.opzione);
        }
        );

        List<Esito> esitiList = new List<Esito>();
        foreach (var rec in listaMessageID)
        {
          Esito esito = new Esito();
          string opzione = rec.opzione.Replace(filterOpzioni, string.Empty);
          // The first two characters left must be digits, or int.Parse throws. Example:
          // "ixrivex_id_032015" gives "Marzo 2015". A month outside 1–12 leaves the period starting
          // with a space.
          int mese = int.Parse(opzione.Substring(0, 2));
          opzione = GetMeseFromInt(mese) + " " + opzione.Substring(2);
          esito.Periodo = opzione;
          // The option value becomes the MessageId column.
          esito.MessageId = rec.valore;
          esitiList.Add(esito);
        }

        // With no matching options, the form closes from inside its own Load handler.
        if (esitiList.Count == 0)
        {
          MessageBox.Show("Nessun invio memorizzato sul db.");
          this.Close();
          return;
        }
        // Binding a List<Esito> lets the grid create its columns from Esito's public properties.
        dgvEsiti.DataSource = esitiList;
        dgvEsiti.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        dgvEsiti.RowHeadersVisible = false;
        dgvEsiti.ColumnHeadersVisible = false;
        dgvEsiti.AutoResizeColumns();
        dgvEsiti.Refresh();
      }
    }

    /// <summary>
    /// Adjusts only the first grid column; if the grid has no columns, the indexer throws and the
    /// catch reports it.
    /// </summary>
    private void GestioneColonneDgvEsiti()
    {
      try
      {
        dgvEsiti.ContextMenuStrip = null;
        dgvEsiti.AutoGenerateColumns = false;


        int indice = -1;

        // The index starts at -1, so this first increment selects column 0.
        indice += 1; dgvEsiti.Columns[indice].Visible = true; dgvEsiti.Columns[indice].Width = 520; dgvEsiti.Columns[indice].HeaderText = ""; dgvEsiti.Columns[indice].ReadOnly = true; dgvEsiti.Columns[indice].DisplayIndex = 0;

      }
      catch (Exception ex)
      {
        MessageBox.Show("Errore: " + ex.Message, "IXRIVEX", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Returns an empty string for any value outside 1–12.
    /// </summary>
    private string GetMeseFromInt(int m)
    {
      string ret = string.Empty;
      switch (m)
      {
        case 1:
          ret = "Gennaio";
          break;
        case 2:
          ret = "Febbraio";
          break;
        case 3:
          ret = "Marzo";
          break;
        case 4:
          ret = "Aprile";
          break;
        case 5:
          ret = "Maggio";
          break;
        case 6:
          ret = "Giugno";
          break;
        case 7:
          ret = "Luglio";
          break;
        case 8:
          ret = "Agosto";
          break;
        case 9:
          ret = "Settembre";
          break;
        case 10:
          ret = "Ottobre";
          break;
        case 11:
          ret = "Novembre";
          break;
        case 12:
          ret = "Dicembre";
          break;
      }

      return ret;
    }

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
      this.label1 = new System.Windows.Forms.Label();
      this.dgvEsiti = new System.Windows.Forms.DataGridView();
      ((System.ComponentModel.ISupportInitialize)(this.dgvEsiti)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(1, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(229, 13);
      this.label1.TabIndex = 44;
      this.label1.Text = "Elenco dei MessageId relativi agli invii:";
      // 
      // dgvEsiti
      // 
      this.dgvEsiti.AllowUserToAddRows = false;
      this.dgvEsiti.AllowUserToDeleteRows = false;
      this.dgvEsiti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.dgvEsiti.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvEsiti.Location = new System.Drawing.Point(4, 36);
      this.dgvEsiti.Name = "dgvEsiti";
      this.dgvEsiti.Size = new System.Drawing.Size(323, 368);
      this.dgvEsiti.TabIndex = 45;
      // 
      // frmElencoInvii
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(331, 408);
      this.Controls.Add(this.dgvEsiti);
      this.Controls.Add(this.label1);
      this.Name = "frmElencoInvii";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "IXRIVEX - MessageId";
      this.Load += new System.EventHandler(this.frmEsitoFlussi_Load);
      ((System.ComponentModel.ISupportInitialize)(this.dgvEsiti)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }

  /// <summary>
  /// Holds one grid row: the readable period and the stored message ID.
  /// </summary>
  public class Esito
  {
    public string Periodo { get; set; }
    public string MessageId { get; set; }
  }
}
