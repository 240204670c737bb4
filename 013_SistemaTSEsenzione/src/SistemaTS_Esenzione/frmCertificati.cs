using System;
using System.Net;
using System.Windows.Forms;
using Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace SistemaTS_Esenzione
{
    /// <summary>
    /// Window of one patient's income/condition exemption certificates at Sistema TS, opened by
    /// Launcher.OpenGUI: lists them for a period, inserts a new one through gui.frmAdd, revokes or
    /// cancels the selected one. Written from Launcher's call and the sibling window of the recovery
    /// certificates (069 SistemaTS_Guarigione.frmCertificati); its own source is not in the repo.
    /// </summary>
    public class frmCertificati : Form
    {
        /// <summary>The only esito the services give on success.</summary>
        internal const string EsitoOk = "020010000";

        private readonly SistemaTS_Esenzione proxy;
        private readonly IPaziente p;
        private readonly string codFisMedico;
        private readonly string cfTitolare;
        private readonly string cfPaziente;

        private readonly DateTimePicker dtpDal = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(50, 40), Width = 100 };
        private readonly DateTimePicker dtpFinoAl = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new System.Drawing.Point(210, 40), Width = 100 };
        internal readonly DataGridView dgvSTS = new DataGridView { Location = new System.Drawing.Point(12, 75), Size = new System.Drawing.Size(660, 250), ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        public frmCertificati(string username, string password, IUser practitioner, IPaziente patient, string pin, WebProxy proxy)
        {
            this.proxy = new SistemaTS_Esenzione(username, password, pin, proxy);
            codFisMedico = practitioner.CodiceFiscale;
            // As in the sibling window: the titular doctor's code is the patient's CFTitolare and
            // the listed rows are those of the patient's own fiscal code.
            cfTitolare = patient.CFTitolare;
            cfPaziente = patient.CodiceFiscale;
            p = patient;

            Text = "Certificati di esenzione - " + patient.Cognome + " " + patient.Nome + " (" + patient.CodiceFiscale + ")";
            ClientSize = new System.Drawing.Size(684, 370);
            StartPosition = FormStartPosition.CenterScreen;
            dtpDal.Value = DateTime.Now.AddYears(-1);
            dtpFinoAl.Value = DateTime.Now.AddYears(1);
            foreach (string col in new[] { "Protocollo", "Valido dal", "Valido fino al", "Causale", "Stato" })
                dgvSTS.Columns.Add(col.Replace(" ", ""), col);
            dgvSTS.Columns[0].Width = 150;
            Controls.Add(new Label { Text = "Paziente: " + patient.Cognome + " " + patient.Nome + "  C.F.: " + patient.CodiceFiscale, Location = new System.Drawing.Point(12, 12), AutoSize = true });
            Controls.Add(new Label { Text = "Dal:", Location = new System.Drawing.Point(12, 44), AutoSize = true });
            Controls.Add(new Label { Text = "Fino al:", Location = new System.Drawing.Point(160, 44), AutoSize = true });
            Controls.AddRange(new Control[] { dtpDal, dtpFinoAl, dgvSTS });
            AddButton("Ricerca", 330, 38, (s, e) => Ricerca());
            AddButton("Nuovo certificato", 12, 335, (s, e) => Nuovo());
            AddButton("Revoca", 140, 335, (s, e) => Revoca());
            AddButton("Annulla", 268, 335, (s, e) => Annulla());
            Button chiudi = AddButton("Chiudi", 572, 335, (s, e) => Close());
            CancelButton = chiudi;
            Shown += (s, e) => Ricerca();
        }

        private Button AddButton(string text, int x, int y, EventHandler click)
        {
            var b = new Button { Text = text, Location = new System.Drawing.Point(x, y), Width = 120 };
            b.Click += click;
            Controls.Add(b);
            return b;
        }

        /// <summary>Lists the patient's certificates of the period; returns how many were shown.</summary>
        internal int Ricerca()
        {
            dgvSTS.Rows.Clear();
            return Esegui(() =>
            {
                wsElencoCG.ElencoCertificatiEsenzioneRicevuta rt = proxy.ElencoCertificatiDiEsenzione(codFisMedico, cfTitolare, dtpDal.Value.ToString("dd-MM-yyyy"), dtpFinoAl.Value.ToString("dd-MM-yyyy"));
                if (rt.esito != EsitoOk)
                    TopMostMessageBox.Show(rt.descrizioneEsito, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                foreach (wsElencoCG.certificatoEsenzioneType ct in rt.listaCertificatiEsenzione ?? new wsElencoCG.certificatoEsenzioneType[0])
                {
                    if (ct.cfAssistito == cfPaziente)
                        dgvSTS.Rows.Add(ct.protocolloTransazione, ct.dataInizioValidita, ct.dataFineValidita, ct.causale, ct.stato);
                }
                return dgvSTS.Rows.Count;
            });
        }

        private void Nuovo()
        {
            var frmadd = new gui.frmAdd();
            frmadd.txtCognome.Text = p.Cognome;
            frmadd.txtNome.Text = p.Nome;
            frmadd.txtCodFis.Text = p.CodiceFiscale;
            if (frmadd.ShowDialog(this) == DialogResult.OK)
                Inserisci(frmadd);
            Ricerca();
        }

        /// <summary>Sends the certificate of the add dialog; the causale is the code before " - ".</summary>
        internal string Inserisci(gui.frmAdd frmadd)
        {
            return Esegui(() =>
            {
                string causale = frmadd.cmbCausale.SelectedItem.ToString().Split(' ')[0];
                wsInserimento.InserimentoCertificatoEsenzioneRicevuta rt = proxy.InserimentoCertificatoDiEsenzione(codFisMedico, cfTitolare,
                    frmadd.dttImp.Value.ToString("dd-MM-yyyy"), frmadd.dttScad.Value.ToString("dd-MM-yyyy"), p.Cellulare, p.Email, cfPaziente, frmadd.chkStorica.Checked, causale);
                return Esito(rt.esito, rt.descrizioneEsito, "Inserimento avvenuto con successo, protocollo " + rt.protocolloTransazione) ? rt.protocolloTransazione : null;
            });
        }

        private void Revoca()
        {
            string protocollo = Selezionato();
            if (protocollo == null)
                return;
            string motivo = Elvetia.Security.TopMostMessageBox.ShowInputBox("Motivo della revoca del certificato " + protocollo + ":", "Sistema TS", MessageBoxButtons.OKCancel, string.Empty, null, 0, true, null, false);
            if (!string.IsNullOrEmpty(motivo))
                Revoca(protocollo, motivo, DateTime.Now);
            Ricerca();
        }

        internal bool Revoca(string protocollo, string motivo, DateTime dataFine)
        {
            return Esegui(() =>
            {
                wsRevoca.RevocaCertificatoEsenzioneRicevuta rt = proxy.RevocaCertificatoDiEsenzione(codFisMedico, cfTitolare, dataFine.ToString("dd-MM-yyyy"), p.Email, cfPaziente, protocollo, motivo);
                return Esito(rt.esito, rt.descrizioneEsito, "Certificato di esenzione revocato");
            });
        }

        private void Annulla()
        {
            string protocollo = Selezionato();
            if (protocollo != null && TopMostMessageBox.Show(string.Format("Sei sicuro di voler annullare il certificato STS {0}?", protocollo), "Sistema TS", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                Annulla(protocollo);
            Ricerca();
        }

        internal bool Annulla(string protocollo)
        {
            return Esegui(() =>
            {
                wsAnnulla.CancellazioneCertificatoEsenzioneRicevuta rt = proxy.AnnullaCertificatoDiEsenzione(codFisMedico, cfTitolare, cfPaziente, protocollo);
                return Esito(rt.esito, rt.descrizioneEsito, "Certificato di esenzione annullato");
            });
        }

        private string Selezionato()
        {
            return dgvSTS.CurrentRow?.Cells[0].Value?.ToString();
        }

        private bool Esito(string esito, string descrizione, string ok)
        {
            bool riuscito = esito == EsitoOk;
            TopMostMessageBox.Show(riuscito ? ok : descrizione, "Sistema TS", MessageBoxButtons.OK, riuscito ? MessageBoxIcon.Information : MessageBoxIcon.Stop);
            return riuscito;
        }

        /// <summary>Runs a call to the services and shows its failure; the default result then.</summary>
        private T Esegui<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(ex.Message, "Sistema TS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return default(T);
            }
        }
    }
}
