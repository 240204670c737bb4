// Added: the send summary window of LIB_ACNCom (an ACN library no part holds) that frmListaMelsarix (199) opens for the
// SAC protocol of the chosen prescription. Written from that caller and from LACN's SendToMelsarixManager.GetEsitoInvii,
// the MELSARIX outcome of the prescriptions sent under a protocol: a row per prescription, a row per error under it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using LACN;

namespace LIB_ACNCom
{
    public class frmRiepilogoInvii : Form
    {
        private readonly ListView lvEsiti = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public string ProtocolloSAC { get; set; }

        public frmRiepilogoInvii()
        {
            Text = "Esito Ricetta";
            ClientSize = new Size(700, 300);
            StartPosition = FormStartPosition.CenterParent;
            lvEsiti.Columns.Add("Ricetta", 120);
            lvEsiti.Columns.Add("Protocollo Sac", 180);
            lvEsiti.Columns.Add("Data Accoglienza", 110);
            lvEsiti.Columns.Add("Esito", 280);
            Controls.Add(lvEsiti);
            Load += frmRiepilogoInvii_Load;
        }

        private void frmRiepilogoInvii_Load(object sender, EventArgs e)
        {
            try
            {
                using (SendToMelsarixManager manager = new SendToMelsarixManager(Globals.Millewin))
                {
                    // With a protocol the service ignores the dates.
                    foreach (EsitoRicetta esito in manager.GetEsitoInvii(DateTime.Today, DateTime.Today, ProtocolloSAC))
                    {
                        lvEsiti.Items.Add(new ListViewItem(new[] { esito.Ricetta, esito.ProtocolloSac, esito.DataAccoglienza.ToString("dd/MM/yyyy"), string.Empty }));
                        foreach (ErroreEsito errore in esito.Errori)
                            lvEsiti.Items.Add(new ListViewItem(new[] { string.Empty, string.Empty, string.Empty, errore.Codice + " - " + errore.Descrizione }));
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
