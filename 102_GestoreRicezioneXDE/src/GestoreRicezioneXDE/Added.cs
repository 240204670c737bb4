// Added for the build: classes the receiver's files use that are not in the repo, written from
// their callers with only the members they call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using log4net;

namespace GestoreRicezioneXDE
{
    // Constants and helpers shared by the download and confirmation managers.
    internal static class Functions
    {
        internal const string DEFINIZIONE_LETTERA_DIMISSIONI = "LETTERA_DIMISSIONI";
        internal const string PROTOCOLLO_HTTPS = "https://";
        internal const string PROTOCOLLO_HTTP = "http://";
        internal const string DIR_SEP = "/";
        internal const string URI_SEP = "/";
        internal const string URI_GETSEQUENCE = "/getsequence?id=";
        internal const string URI_DOCLETT_DEFINEVERSION = "&tipo=lettera_dimissioni";
        internal const string URI_CONFIRM = "?filename=";
        internal const string URI_FARMACIA = "&esito=1&userid=";
        // Marks the end of the plain file name inside an encrypted file's name.
        internal const string J46590 = ".jam";
        internal const string POST = "POST";

        internal static void SetBasicAuthHeader(WebRequest request, string userName, string password)
        {
            string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
            request.Headers["Authorization"] = "Basic " + token;
        }

        internal static byte[] ReadFully(Stream input)
        {
            return ReadFully(input, -1);
        }

        // Reads the stream to its end; a positive initialLength sizes the first buffer.
        internal static byte[] ReadFully(Stream input, int initialLength)
        {
            using (var ms = new MemoryStream(initialLength > 0 ? initialLength : 32768))
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        // Empty when the doctor's cloud credentials are stored, else the message naming what is missing.
        internal static string Load_rrs_credential(MilleBridge.MilleDbStorage eng, string userid)
        {
            string user = string.Empty;
            string password = string.Empty;
            eng.GetCredenzialiRRSNet(userid, ref user, ref password);
            if (string.IsNullOrEmpty(password)) return "Password Millecloud Non configurata";
            if (string.IsNullOrEmpty(user)) return "Username Millecloud Non configurata";
            return "";
        }
    }

    // Names of the two trees of the receiving window.
    internal static class Directions
    {
        internal const string OUT = "scarico";
        internal const string IN = "ricezione";
    }

    internal static class Strings
    {
        internal const string Title = "Ricezione documenti - ";
        internal const string NoMessageAvailable = "Nessun documento disponibile.";
        internal const string NoFilesSelectedDownload = "Nessun documento selezionato da scaricare.";
        internal const string NoFilesSelectedConfirm = "Nessun documento selezionato da confermare.";
        internal const string ConfirmReceivedFiles = "Confermare la ricezione dei documenti selezionati?";
        internal const string Conferma = "Conferma";
        internal const string Change = "Cambia";
    }

    internal static class AppLogMessage
    {
        internal const string START_RICEZIONE_FILE = "Inizio ricezione elenco documenti";
        internal const string END_RICEZIONE_FILE = "Fine ricezione elenco documenti";
    }

    // The documents the server lists for the doctor: those still to download (d_obbligatorio "S"
    // counted in nobbl) and those downloaded and waiting for confirmation.
    public class ListaDocumenti
    {
        private readonly List<Structs> _daScaricare = new List<Structs>();
        private readonly List<Structs> _daConfermare = new List<Structs>();

        public int nobbl { get; private set; }

        // <documenti><documento stato="scarico|ricezione" id= paziente= descrizione= obbligatorio=
        // dimensione= mittente= messaggio=/></documenti>
        public static ListaDocumenti Parse(string xml)
        {
            var lista = new ListaDocumenti();
            var doc = new XmlDocument();
            doc.LoadXml(xml);
            foreach (XmlElement e in doc.GetElementsByTagName("documento"))
            {
                var s = new Structs();
                s.id_documento = e.GetAttribute("id");
                s.paziente = e.GetAttribute("paziente");
                s.descrizione = e.GetAttribute("descrizione");
                s.d_obbligatorio = e.GetAttribute("obbligatorio");
                long.TryParse(e.GetAttribute("dimensione"), out s.dimensioni_file);
                s.c_cod_mittente = e.GetAttribute("mittente");
                s.b_id_mess = e.GetAttribute("messaggio");
                if (e.GetAttribute("stato") == Directions.IN) lista._daConfermare.Add(s);
                else
                {
                    lista._daScaricare.Add(s);
                    if (s.d_obbligatorio == "S") lista.nobbl++;
                }
            }
            return lista;
        }

        // Three levels, as RetrieveCheckedItems reads them: sender, patient, document (tag Structs).
        public void FillTreeviewsRefactored(TreeView scarico, TreeView ricezione)
        {
            Fill(scarico, _daScaricare);
            Fill(ricezione, _daConfermare);
        }

        private static void Fill(TreeView tree, List<Structs> docs)
        {
            tree.Nodes.Clear();
            foreach (Structs s in docs)
            {
                TreeNode mittente = tree.Nodes[s.c_cod_mittente] ?? tree.Nodes.Add(s.c_cod_mittente, s.c_cod_mittente);
                TreeNode paziente = mittente.Nodes[s.paziente] ?? mittente.Nodes.Add(s.paziente, s.paziente);
                TreeNode documento = paziente.Nodes.Add(s.id_documento, s.descrizione);
                documento.Tag = s;
            }
        }
    }

    // Asks the server for the document list of the selected doctor and keeps it in Settings.
    public class LoadingSplashForm : Form
    {
        private readonly ILog _logger;

        public LoadingSplashForm(Form owner, ILog logger)
        {
            _logger = logger;
            Owner = owner;
            StartPosition = FormStartPosition.CenterParent;
            Size = new System.Drawing.Size(300, 80);
            Controls.Add(new Label { Text = "Caricamento elenco documenti...", Dock = DockStyle.Fill });
            Shown += (s, e) => Carica();
        }

        private void Carica()
        {
            Application.DoEvents();
            try
            {
                var request = WebRequest.Create(Registro.Instance.URLListaDocumenti + Settings.Instance.utente_codicefiscale);
                using (var response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                    Settings.Instance.lista = ListaDocumenti.Parse(reader.ReadToEnd());
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                _logger.Error("Elenco documenti non disponibile: " + ex.Message);
                MessageBox.Show(ex.Message, "FSE - Errore");
                DialogResult = DialogResult.Cancel;
            }
        }
    }

    // Lets the doctor pick one of the associates in Settings.list_associati.
    public class DlgAssociati : Form
    {
        private readonly ListBox _lista = new ListBox { Dock = DockStyle.Fill };

        public string codiceselezionato { get; private set; }
        public string nominativo { get; private set; }

        public DlgAssociati(ILog logger)
        {
            Text = "Associati";
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            if (Settings.Instance.list_associati != null)
                foreach (Associato a in Settings.Instance.list_associati) _lista.Items.Add(a);
            ok.Click += (s, e) =>
            {
                var a = _lista.SelectedItem as Associato;
                if (a == null) return;
                codiceselezionato = a.cfis;
                nominativo = a.cognome + " " + a.nome;
                DialogResult = DialogResult.OK;
            };
            Controls.Add(_lista);
            Controls.Add(ok);
        }
    }
}

namespace GestoreRicezioneXDE
{
    // Plain stand-in for the Norvatec cloud sign-in service, which is outside: it only logs the
    // request to open the doctor's cloud configuration page.
    public class Norvatec
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Norvatec));

        public void OpenCloudConfiguration(string codiceFiscale, string azione)
        {
            Log.Info("Configurazione cloud richiesta: " + azione + " per " + codiceFiscale);
        }
    }
}
