// Added: members the form's pieces (FormEstr59Bis.cs and its FormEstr59Bis.*.cs pieces) use and no piece holds.
// Each thing has one real field; the names the other versions' pieces give it are thin private
// aliases to that field. The missing methods are written from their callers and the pieces
// beside them, and do their work through the methods those pieces already hold.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using LACN;
using log4net;

namespace Flussi59BisCom
{
    public partial class FormEstr59Bis
    {
        // Set by the COM class (Flussi59Bis.Start) before the form is shown.
        public string Username { set { _username = value; } }
        public string Password { set { _password = value; } }
        public bool Log { set { _logEnabled = value; } }

        private string _username;
        private string _password;
        private bool _logEnabled;
        private string m_LogDir;
        private string _logDir => m_LogDir;

        // The host connection.
        private IMillewin m_millewin;
        private IMillewin _mwApi => m_millewin;
        private IMillewin _mwProxy => m_millewin;
        private IMillewin _millewin => m_millewin;
        private IMillewin millewin => m_millewin;
        private IMillewin storage { get => m_millewin; set => m_millewin = value; }

        // The district code (ASL Veneto before the merger) the extraction and the flow are built for.
        private string m_AslVenetoPreAccorpamento;
        private string tipoExport => m_AslVenetoPreAccorpamento;
        private string _dbSuffix => m_AslVenetoPreAccorpamento;
        private string _tp => m_AslVenetoPreAccorpamento;
        private string codiceFlusso => m_AslVenetoPreAccorpamento;

        private ILog m_logger;
        private ILog _log => m_logger;
        private ILog log => m_logger;
        private ILog logger => m_logger;

        private Utility.DBConnectionParams m_availableConnParams;
        private Utility.DBConnectionParams _ConnectionParams => m_availableConnParams;
        private Utility.DBConnectionParams sorgenteDati => m_availableConnParams;
        private Utility.DBConnectionParams dbconnparams => m_availableConnParams;

        // Set when the form is opened by data archiving: Estrai then imports instead of extracting.
        private bool m_CalledByStoricizzazioneDati;

        // The period of the last extraction.
        private System.DateTime? extractStartDate;
        private System.DateTime? extractEndDate;
        private System.DateTime? _dDa => extractStartDate;
        private System.DateTime? _dA => extractEndDate;
        private System.DateTime? Da => extractStartDate;
        private System.DateTime? dataInizio => extractStartDate;
        private System.DateTime? dataFine => extractEndDate;
        private System.DateTime? _inizioPeriodo => extractStartDate;
        private System.DateTime? _finePeriodo => extractEndDate;

        // The extracted patients and the per-category lists the grids show.
        private List<Assistito59Bis> Assistiti;
        private List<Assistito59Bis> assistiti => Assistiti;
        private List<Assistito59Bis> _listaAssistiti { get => Assistiti; set => Assistiti = value; }
        private List<Assistito59Bis> _presenti { get => Assistiti; set => Assistiti = value; }
        private List<Ricovero> Ricoveri;
        private List<Ricovero> listRicoveri => Ricoveri;
        private List<Ricovero> ricoveri => Ricoveri;
        private List<Beans.Visita> Visita;
        private List<Beans.Visita> listVisiteSpec => Visita;
        // The provisional visits.
        private List<Beans.Visita> Visita2;
        private List<Beans.Visita> listVisiteGen => Visita2;
        private List<Beans.Visita> visite => Visita2;
        private List<Beans.PPIP> PPIP;
        private List<Beans.PPIP> pPIP => PPIP;
        private List<Beans.PPIP> ppip => PPIP;
        private List<Beans.PDTA> PDTA;
        private List<Beans.PDTA> PDTAs => PDTA;
        private List<Beans.PDTA> pdta => PDTA;
        // The pathways imported by data archiving (Import, ImportTrasferiti).
        private List<Beans.PDTA> aH9t3koU3t;
        private List<Beans.PDTA> Q0btnbKmEA;
        private List<Beans.PDTA> UPgtvDFqxs;
        private List<Beans.PDTA> vh7tQiOM3m;

        private List<PDTA3> _PDTA;
        private Dictionary<Assistito59Bis, PDTA3> _DizAssistitoPdta;
        private Dictionary<Assistito59Bis, PDTA3> datiPdta => _DizAssistitoPdta;
        private List<PDTA15> _PDTA15;
        private List<PDTA15> _pdta15List { get => _PDTA15; set => _PDTA15 = value; }
        private Dictionary<Assistito59Bis, PDTA15> _pdta15Pres;
        private Dictionary<Assistito59Bis, PDTA15> elencoCodici => _pdta15Pres;

        // The PPIP codes the flow requires (RequiredPpipFromAssistito), also handed to the report.
        private List<string> ListaCodici = new List<string>();

        // The doctor chosen in the combo (or the logged-in one).
        private IUser utente;
        private IdMwPatient pazienteCorrente;

        // bw extracts, bw2 sends.
        private BackgroundWorker bw;
        private BackgroundWorker bw2;
        private BackgroundWorker _backgroundJob => bw2;

        private List<string> considerDateRange;
        private List<string> m_toskip;
        private OpzioniPDF opzioniPdf;
        private bool salvaSuFile;
        private List<string> aslEscluse = new List<string>();
        private Utility.DeviceVolumeMonitor volumeMonitor;

        private static class CODICE_REGIONE
        {
            public const string OBDALIN = "070";
            public const string TOSCANA = "090";
        }

        /// <summary>The PDTA3 check's texts: the same settings the PDTA15 check (AverificaPdta) shows.</summary>
        private static class Messaggi
        {
            public static string VALORI_NUMERICI => Properties.Settings.Default.PDTA_ERR_FORMATONUM;
            public static string ICD10_NON_ACCERTAMENTO => Properties.Settings.Default.PDTA_ERR_VALORENONAMMESSO;
            public static string ICD10_FUNDUS_NON_ACCERTAMENTO => Properties.Settings.Default.PDTA_ERR_FUNDUSNOTDONE;
        }

        private static class CheckValues
        {
            public static string NOT_VALORIZED => FlussiUtils.MOTIVO_ESCLUSIONE;
        }

        private static class Constants
        {
            // Beside the assembly: per CodiceAsl, the regional codes (GetCodRegMV).
            public const string MV_CODREG = "CodRegMV.json";
        }

        /// <summary>Starts the drive monitor (as FormEstrStiliVita.InitializeClasses does) and fills the doctor combo.</summary>
        private void InitializeComponentParameters()
        {
            AvviaMonitorVolumi();
            RefreshListUtenti();
        }

        private void FineEstrazione() => Populate();
        private void RestoreForm() => RefreshWindow();
        private void ElaboraAssistiti(List<Assistito59Bis> lista, Beans.User user) => AssegnaPDTA(lista, user);
        private void GestisciHdC(List<Assistito59Bis> lista, Beans.User user) => CompilaListaPpip(lista, user);
        private void AggiornaDati() => ForzaSort();

        private static void PreparaAssistito(Assistito59Bis a)
        {
            a.Seleziona = true;
        }

        // Nothing in the repo reads blood draws done outside the surgery; the patient is left as read.
        private void CaricaPrelieviEsterni(Assistito59Bis a)
        {
        }

        private void Import(Beans.User user, bool conIdentificazione) => aH9t3koU3t = ImportaPdta(user, conIdentificazione);
        private void ImportTrasferiti(Beans.User user, bool conIdentificazione) => UPgtvDFqxs = ImportaPdta(user, conIdentificazione);

        /// <summary>Archiving: reads the period's patients, attaches their pathways and returns these.</summary>
        private List<Beans.PDTA> ImportaPdta(Beans.User user, bool conIdentificazione)
        {
            using (Estrazione59BisManager manager = new Estrazione59BisManager(m_millewin, m_AslVenetoPreAccorpamento))
                Assistiti = manager.GetAssistiti(extractStartDate.Value, extractEndDate.Value, conIdentificazione ? PrivacyType.Identification : PrivacyType.Anonymous, user);
            AssegnaPDTA(Assistiti, user);
            return Assistiti.Where(a => a.PDTA != null).Select(a => a.PDTA).ToList();
        }

        private void SetPrelieviEsterniHelpText()
        {
            new ToolTip(components).SetToolTip(chPrelieviEsterni, "Carica per ogni assistito i prelievi eseguiti presso strutture esterne");
        }

        private void SetLabelN59Bis()
        {
            chN59Bis.Text = "Considera il periodo dal " + dTStartExtraction.Value.ToShortDateString() + " al " + dTEndExtraction.Value.ToShortDateString();
        }

        /// <summary>Flags the patient and appends the message on a new line, as the checks beside it do.</summary>
        private void SetErrore(Assistito59Bis assistito, string messaggio)
        {
            assistito.Errore = true;
            assistito.TipoErrore = tipoErrore.ValoriErrati;
            assistito.DescErrore += (string.IsNullOrEmpty(assistito.DescErrore) ? string.Empty : System.Environment.NewLine) + messaggio;
        }

        private void EvidenziaCella(int rowIndex, int columnIndex, DataGridView dgv, string colonnaId)
        {
            int i = assistiti.FindIndex(a => a.Equals(dgv.Rows[rowIndex].Cells[colonnaId].Value));
            dgv.Rows[rowIndex].Cells[columnIndex].Style.BackColor = i % 2 == 0 ? Color.White : Color.AliceBlue;
        }

        /// <summary>Reads the required PPIP codes and, with "Filtra esportati" checked, leaves out the patients already exported ("X").</summary>
        private List<Assistito59Bis> FiltraEsportati(List<Assistito59Bis> lista)
        {
            RequiredPpipFromAssistito();
            return wiG7olHcDM.Checked ? lista.FindAll(o => o.IsDeceduto != "X") : lista;
        }

        /// <summary>Orders the per-category lists by patient, with the Compare* methods.</summary>
        private void OrdinaListePerAssistito()
        {
            Ricoveri.Sort(CompareRicoveri);
            Visita.Sort(CompareVisite);
            Visita2.Sort(CompareAltreVisite);
            PPIP?.Sort(ComparePpip);
            PDTA.Sort(ComparePdta);
        }

        /// <summary>Checks the PDTA15 data and shows the patients and their pathways.</summary>
        private void CaricaVisitePdta15(Dictionary<Assistito59Bis, PDTA15> dizionarioPdta15)
        {
            AverificaPdta(dizionarioPdta15);
            bndPresenti.DataSource = ViewableList(_presenti);
            bsPdta15.DataSource = _PDTA15;
        }

        /// <summary>A flow with blocking errors is not sent.</summary>
        private bool Verifica()
        {
            if (!_presenti.Exists(a => a.Errore && a.TipoErrore == tipoErrore.Bloccante))
                return true;
            MessageBox.Show("Ci sono assistiti con errori bloccanti: correggerli prima dell'invio", "59Bis", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>Extracts for the selected doctor with the options the OK button passes to the worker.</summary>
        private void RiempiListaPazienti()
        {
            Estrai((Beans.User)utente, APtehe96Ol.Checked, DIBtgU3xMY.TabPages.Contains(qmOtokDNPG));
        }

        private void Main()
        {
            RiempiListaPazienti();
            FineEstrazione();
        }
    }
}
