using System;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MilleFSEDownloader
{
    /// <summary>
    /// The FSE document-download window that MilleFSEDownloader runs on its own thread. The host
    /// program does the FSE calls: it reads RequiredAction/ActionData ("CERCA" with the chosen
    /// document type, "SCARICA" with the ids of the ticked documents) and answers with
    /// LoadDocumentList / UpdateDocumentStatus (JSON arrays of {id, data, tipo, descrizione, stato}).
    /// </summary>
    public class MilleFSEDownloaderSingleton : Form
    {
        private readonly ComboBox cmbTipo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 10, Top = 10 };
        private readonly Button btnCerca = new Button { Text = "Cerca", Top = 9, Width = 80 };
        private readonly Button btnScarica = new Button { Text = "Scarica", Width = 80, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        private readonly Label lblMessaggio = new Label { Left = 10, AutoSize = true, Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
        private readonly DataGridView grid = new DataGridView { Left = 10, Top = 40, AllowUserToAddRows = false, RowHeadersVisible = false, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
        private string patientId;

        public string RequiredAction { get; set; }
        public string ActionData { get; set; }

        public MilleFSEDownloaderSingleton()
        {
            Text = "Download documenti FSE";
            Width = 760;
            Height = 480;
            grid.Width = ClientSize.Width - 20;
            grid.Height = ClientSize.Height - 90;
            btnScarica.Left = ClientSize.Width - 90;
            btnScarica.Top = ClientSize.Height - 40;
            lblMessaggio.Top = ClientSize.Height - 35;

            var header = new DataGridViewCheckBoxHeaderCell();
            header.OnCheckBoxClicked += selected => { foreach (DataGridViewRow row in grid.Rows) row.Cells[0].Value = selected; };
            grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "sel", HeaderCell = header, Width = 30 });
            foreach (string name in new[] { "id", "data", "tipo", "descrizione", "stato" })
                grid.Columns.Add(name, name);
            grid.Columns["id"].Visible = false;

            btnCerca.Click += (s, e) => Require("CERCA", new JObject { ["patientId"] = patientId, ["tipo"] = cmbTipo.SelectedItem?.ToString() ?? string.Empty }.ToString(Formatting.None));
            btnScarica.Click += (s, e) => Require("SCARICA", new JArray(grid.Rows.Cast<DataGridViewRow>()
                .Where(r => true.Equals(r.Cells["sel"].Value)).Select(r => r.Cells["id"].Value?.ToString())).ToString(Formatting.None));
            Controls.AddRange(new Control[] { cmbTipo, btnCerca, grid, btnScarica, lblMessaggio });
        }

        private void Require(string action, string data)
        {
            ActionData = data;
            RequiredAction = action;
        }

        /// <summary>Opens the window for a patient; jsonParams may list the document types: {"tipiDocumento": [...]}.</summary>
        public void Show(string patientId, string jsonParams)
        {
            Reset(patientId, jsonParams);
            Show();
            Activate();
        }

        public void Reset(string patientId, string jsonParams)
        {
            this.patientId = patientId;
            RequiredAction = null;
            ActionData = null;
            grid.Rows.Clear();
            lblMessaggio.Text = string.Empty;
            cmbTipo.Items.Clear();
            JObject parameters = string.IsNullOrWhiteSpace(jsonParams) ? new JObject() : JObject.Parse(jsonParams);
            foreach (JToken tipo in parameters["tipiDocumento"] ?? new JArray())
                cmbTipo.Items.Add(tipo.ToString());
            if (cmbTipo.Items.Count > 0)
                cmbTipo.SelectedIndex = 0;
            cmbTipo.AutoSize();
            btnCerca.Left = cmbTipo.Right + 10;
            Text = "Download documenti FSE - " + patientId;
        }

        public void LoadDocumentList(string json, string msg)
        {
            grid.Rows.Clear();
            foreach (JObject doc in JArray.Parse(string.IsNullOrWhiteSpace(json) ? "[]" : json).OfType<JObject>())
                grid.Rows.Add(false, (string)doc["id"], (string)doc["data"], (string)doc["tipo"], (string)doc["descrizione"], StatusText(doc["stato"]));
            lblMessaggio.Text = msg ?? string.Empty;
            RequiredAction = null;
        }

        public void UpdateDocumentStatus(string json, string msg)
        {
            foreach (JObject doc in JArray.Parse(string.IsNullOrWhiteSpace(json) ? "[]" : json).OfType<JObject>())
                foreach (DataGridViewRow row in grid.Rows)
                    if ((string)row.Cells["id"].Value == (string)doc["id"])
                        row.Cells["stato"].Value = StatusText(doc["stato"]);
            lblMessaggio.Text = msg ?? string.Empty;
            RequiredAction = null;
        }

        /// <summary>Status given as a DownloadStatus number or name; empty when absent.</summary>
        private static string StatusText(JToken stato)
        {
            if (stato == null || stato.Type == JTokenType.Null)
                return string.Empty;
            return Enum.TryParse(stato.ToString(), out DownloadStatus status) ? status.ToString() : stato.ToString();
        }
    }
}
