/*
 * Collects a diabetes therapy plan and its supplies for one patient, then posts it with a
 * signature to a remote endpoint as multipart form data. The constructor loads the patient and the
 * doctor through adapters and builds the controls. It then fills the pick lists, some from fixed
 * items and some from embedded JSON resources. The radio buttons and checkboxes only switch which
 * groups are visible. OnInviaClick reads the controls, validates them, maps them into an
 * InsertPtDiabeteRequestDTO and passes it to InviaPianoTerapeutico. Besides the controls, the
 * handlers share only paziente, medico and pdfFilePath; the last is set by the PDF picker and read
 * at send time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using App.Screening;
using Beans;
using Beans.Interface;
using Elvetia.Millewin.Contract;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Newtonsoft.Json;
using Utility;

namespace WelvaVio {
    /// <summary>
    /// Form whose patient and doctor are loaded once, in the constructor. OnInviaClick reads both
    /// objects again without fetching them again, so both codes must be valid when the form is
    /// created.
    /// </summary>
    public class frmPresidiDiabeticiExtra : Form {
        /// <summary>
        /// Patient code as passed in. It is wrapped in IdMwPatient to build the id string used for
        /// the lookup.
        /// </summary>
        private readonly string _codicePazienteMw;
        public string CodicePazienteMw { get { return _codicePazienteMw; } }
        /// <summary>
        /// Set by the constructor from the patient adapter. When it is null, a message is shown and
        /// construction still goes on.
        /// </summary>
        private IPaziente paziente;
        /// <summary>
        /// Doctor loaded in the constructor. OnInviaClick casts it to INorvatecUser for the fiscal
        /// code and email, but reads Telefono straight from IUser.
        /// </summary>
        private IUser medico;
        /// <summary>
        /// Connection parameters parsed from the connection string; both adapters share them.
        /// </summary>
        private DBConnectionParams dbParams;
        /// <summary>
        /// Full path of the file picked in OnCaricaPdfClick. At send time a null, blank or no
        /// longer existing path means no attachment.
        /// </summary>
        private string pdfFilePath;

        private IContainer components;
        private FlowLayoutPanel mainPanel;
        private GroupBox grpAcquisizione;
        private RadioButton rbExtraRegionale;
        private RadioButton rbSaniarp;
        private GroupBox grpSpecialista;
        private Label lblCodiceFiscaleSpecialista;
        private TextBox txtNomeSpecialista;
        private Label lblNomeSpecialista;
        private ComboBox cmbAzienda;
        private TextBox txtRecapitoSpecialista;
        private TextBox txtCognomeSpecialista;
        private TextBox txtCentroSpecialista;
        private TextBox txtCodiceFiscaleSpecialista;
        private Label lblAzienda;
        private Label lblRecapitoSpecialista;
        private Label lblCognomeSpecialista;
        private Label lblCentroSpecialista;
        private GroupBox grpPiano;
        private Label lblDurata;
        private Label lblDataFine;
        private Label lblDataInizio;
        private CheckBox chkAutocontrollo;
        private ComboBox cmbDiagnosi;
        private Label lblDiagnosi;
        private ComboBox cmbTerapia;
        private Label lblTerapia;
        private GroupBox grpAusili;
        private FlowLayoutPanel ausiliPanel;
        private CheckBox chkAusilio1;
        private CheckBox chkAusilio3;
        private CheckBox chkAusilio4;
        private CheckBox chkAusilio2;
        private GroupBox grpAusilio1;
        private ComboBox cmbAusilio1;
        private Label lblAusilio1;
        private CheckBox chkAusilio5;
        private CheckBox chkAusilio6;
        private Label lblQuantita1;
        private GroupBox grpAusilio3;
        private Label lblQuantita3;
        private ComboBox cmbAusilio3;
        private Label lblAusilio3;
        private GroupBox grpAusilio4;
        private Label lblQuantita4;
        private ComboBox cmbAusilio4;
        private Label lblAusilio4;
        private GroupBox grpAusilio2;
        private Label lblQuantita2;
        private ComboBox cmbAusilio2;
        private Label lblAusilio2;
        private GroupBox grpAusilio5;
        private Label lblQuantita5;
        private ComboBox cmbAusilio5;
        private Label lblAusilio5;
        private GroupBox grpAusilio6;
        private Label lblQuantita6;
        private ComboBox cmbAusilio6;
        private Label lblAusilio6;
        private Button btnCaricaPdf;
        private GroupBox grpComandi;
        private Button btnInvia;
        /// <summary>
        /// Its Value is sent as two-digit day, two-digit month and four-digit year separated by
        /// slashes, whatever short format the picker shows.
        /// </summary>
        private DateTimePicker dtpDataInizio;
        private DateTimePicker dtpDataFine;
        private TextBox txtEmoglobinaGlicata;
        private Label lblEmoglobinaGlicata;
        private CheckBox chkEducazioneUsoGlucometro;
        private CheckBox chkSostituzioneDispositivo;
        private CheckBox chkUsoGlucometro;
        /// <summary>
        /// Must be above zero to pass validation. NumericUpDown starts at 0 by default, so the user
        /// has to change it before sending. The value is cast to int for codAnagDurataPrescrizione.
        /// </summary>
        private NumericUpDown numDurataPrescrizione;
        /// <summary>
        /// The quantity of each supply is cast to int. It is read only when that supply's checkbox
        /// is ticked and its combo has a selection.
        /// </summary>
        private NumericUpDown numQuantita1;
        private NumericUpDown numQuantita3;
        private NumericUpDown numQuantita4;
        private NumericUpDown numQuantita2;
        private NumericUpDown numQuantita5;
        private NumericUpDown numQuantita6;
        private CheckBox chkPossessoMicroinfusore;

        /// <summary>
        /// The order matters: dbParams must exist before the adapters use it, and
        /// InitializeComponent must create the combos before InitializeComponent2 adds items to
        /// them.
        /// </summary>
        public frmPresidiDiabeticiExtra(string codicePazienteMw, string codiceMedicoMw) {
            dbParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            InitializeComponent();
            InitializeComponent2();
            _codicePazienteMw = codicePazienteMw;

            // The patient and the doctor are each fetched once by id string, through adapters
            // built on the same connection parameters.
            IPatientAdapter<IPaziente> patientAdapter = new PazienteAdapter(dbParams);
            paziente = patientAdapter.GetPatientFromId(new IdMwPatient(CodicePazienteMw).IdStr);
            IUserAdapter<IUser> userAdapter = new UserAdapter(dbParams);
            medico = userAdapter.GetUserFromId(new IdMwUser(codiceMedicoMw).IdStr);

            // Title is name, surname, fiscal code and email joined by single spaces.
            if (paziente != null) {
                this.Text = ((IPazienteBase)paziente).Nome + " " + ((IPazienteBase)paziente).Cognome + " " + ((IPazienteBase)paziente).CodiceFiscale + " " + ((IPazienteBase)paziente).Email;
            } else {
                // Only informs the user; the form is still built and shown.
                MessageBox.Show("Paziente non trovato.");
            }
        }

        /// <summary>
        /// Fills the pick lists. Each ComboBoxItem pairs the Text the user sees with a Value, and
        /// OnInviaClick reads the Value back from the selected item.
        /// </summary>
        private void InitializeComponent2() {
            cmbDiagnosi.Items.Add(new ComboBoxItem {Text = "Diabete mellito di tipo 1", Value = "TIPO_1"});
            cmbDiagnosi.Items.Add(new ComboBoxItem {Text = "Diabete mellito di tipo 2", Value = "TIPO_2"});
            cmbDiagnosi.Items.Add(new ComboBoxItem {Text = "Diabete mellito di tipo 3 insulina-dipendente (LADA)", Value = "TIPO_3"});
            cmbDiagnosi.Items.Add(new ComboBoxItem {Text = "Diabete mellito in gravidanza (GDM)", Value = "DIABETE_GDM"});
            cmbDiagnosi.Items.Add(new ComboBoxItem {Text = "Diabete mellito insulinopenico dell'anziano (IPDA)", Value = "TIPO_4"});
            cmbDiagnosi.Items.Add(new ComboBoxItem {Text = "Diabete mellito secondario", Value = "TIPO_5"});
            cmbDiagnosi.Items.Add(new ComboBoxItem {Text = "Diabete mellito di tipo 5", Value = "DIABETE_5"});

            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinico", Value= "INSULINICA"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinica associata e/o sostituita da sistemi medici", Value = "INSULINICA_SISTEMI_MEDICI"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinica con pompa automatizzata", Value = "INSULINICA_PUMP"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinica con pompa automatizzata (sistemi innovativi)", Value = "INSULINICA_PUMP_INN"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinica con presenza di auto-iniezione di farmaci citati nel decreto", Value = "INSULINICA_AUTO_INJ"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinica con presenza di sensore: con SAP", Value = "INSULINICA_SENSOR_SAP"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinica con presenza di sensore: senza SAP", Value = "INSULINICA_SENSOR"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Insulinica in associazione con device mono comparto", Value = "INSULINICA_SINGLE_DEVICE"});
            cmbTerapia.Items.Add(new ComboBoxItem {Text = "Non assume insulina", Value = "NO_INSULINA"});

            // In most entries the Value repeats the short code shown in parentheses in the Text.
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "Udine (AAS5)", Value = "AAS5"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "Gorizia (AAS2)", Value = "AAS2"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "Pordenone (ASFO)", Value = "ASFO"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "Triestie (ASUGI)", Value = "ASUGI"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "Azienda USL Toscana Centro (USLMC)", Value = "USLMC"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "Azienda USL Toscana Nord-Ovest (USLNO)", Value = "USLNO"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "Azienda USL Toscana Sud-Est (USLSE)", Value = "USLSE"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL AVELLINO (ASL_AV)", Value = "ASL_AV"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL BENEVENTO (ASL_BN)", Value = "ASL_BN"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL CASERTA (ASL_CE)", Value = "ASL_CE"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL NAPOLI 1 CENTRO (ASL_NA1)", Value = "ASL_NA1"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL NAPOLI 2 NORD (ASL_NA2)", Value = "ASL_NA2"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL NAPOLI 3 SUD (ASL_NA3)", Value = "ASL_NA3"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL SALERNO (ASL_SA)", Value = "ASL_SA"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL BARI (ASL_BA)", Value = "ASL_BA"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL BAT (ASL_BAT)", Value = "ASL_BT"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL BRINDISI (ASL_BR)", Value = "ASL_BR"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL FOGGIA (ASL_FG)", Value = "ASL_FG"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL LECCE (ASL_LE)", Value = "ASL_LE"});
            cmbAzienda.Items.Add(new ComboBoxItem {Text = "ASL TARANTO (ASL_TA)", Value = "ASL_TA"});

            // Each record from a resource becomes an item with RegionCode as its visible text and
            // Year as its Value, already sorted by RegionCode. A missing resource makes LoadItems
            // throw, which aborts the constructor.
            foreach (ScreeningRecord var in LoadItems("diagnosi.json")) cmbAusilio1.Items.Add(new ComboBoxItem {Text = var.RegionCode, Value = var.Year});
            foreach (ScreeningRecord var in LoadItems("tipoGlicemico.json")) cmbAusilio2.Items.Add(new ComboBoxItem {Text = var.RegionCode, Value = var.Year});
            foreach (ScreeningRecord var in LoadItems("glucometro.json")) cmbAusilio3.Items.Add(new ComboBoxItem {Text = var.RegionCode, Value = var.Year});
            foreach (ScreeningRecord var in LoadItems("insulinaPenna.json")) cmbAusilio4.Items.Add(new ComboBoxItem {Text = var.RegionCode, Value = var.Year});
            foreach (ScreeningRecord var in LoadItems("laccioPenna.json")) cmbAusilio5.Items.Add(new ComboBoxItem {Text = var.RegionCode, Value = var.Year});
            foreach (ScreeningRecord var in LoadItems("pompaInsulina.json")) cmbAusilio6.Items.Add(new ComboBoxItem {Text = var.RegionCode, Value = var.Year});
        }

        /// <summary>
        /// Builds the manifest resource name from a fixed prefix and the file name, so
        /// "glucometro.json" becomes "WelvaVio.jsonFiles.glucometro.json". It throws
        /// FileNotFoundException when no resource has that exact name. Otherwise it reads the whole
        /// text, deserializes it with System.Text.Json and returns a new list ordered by
        /// RegionCode.
        /// </summary>
        private static List<ScreeningRecord> LoadItems(string jsonFileName) {
            Assembly assembly = Assembly.GetExecutingAssembly();
            foreach (var name in Assembly.GetExecutingAssembly().GetManifestResourceNames()) {
                Console.WriteLine(name);
            }
            string resourceName = "WelvaVio.jsonFiles." + jsonFileName;
            string jsonContent = string.Empty;
            using (Stream stream = assembly.GetManifestResourceStream(resourceName)) {
                if (stream == null) {
                    throw new FileNotFoundException("Risorsa non trovata: " + resourceName);
                }
                using (StreamReader reader = new StreamReader(stream)) {
                    jsonContent = reader.ReadToEnd();
                }
            }
            // System.Text.Json matches property names case-sensitively by default, so the JSON
            // keys must match ScreeningRecord's property names exactly.
            return System.Text.Json.JsonSerializer.Deserialize<List<ScreeningRecord>>(jsonContent).OrderBy(x => x.RegionCode).ToList();
        }

        /// <summary>
        /// Only shows an information message; nothing is checked or sent.
        /// </summary>
        private void OnVerificaSaniarpClick(object sender, EventArgs e) {
            MessageBox.Show("Provo a verificare se il paziente e\u0027 eleggibile per acquisizione di tipo Saniarp.");
        }

        private void OnAnnullaClick(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Neither branch sends anything. Extra-regional shows a warning that such an entry cannot
        /// be edited later, and the other option shows a message that the function is still being
        /// developed.
        /// </summary>
        private void OnAcquisizioneClick(object sender, EventArgs e) {
            if (rbExtraRegionale.Checked) {
                MessageBox.Show(
                    "Impossibile poter procedere con l\u0027inserimento di un presidio emesso con Extra-regionale, poichè, non è possibile in seguito apportare delle modifiche. Si consiglia di usare la funzione Saniarp.");
            } else if (rbSaniarp.Checked) {
                MessageBox.Show("Funzione in sviluppo");
            }
        }

        private void OnMainPanelPaint(object sender, PaintEventArgs e) {

        }

        /// <summary>
        /// Both radio buttons raise CheckedChanged, so this runs twice on each switch. Reading the
        /// current state makes the second call harmless. At start rbExtraRegionale is checked
        /// before this handler is attached, and the specialist group and PDF button are already
        /// visible, which matches that state.
        /// </summary>
        private void OnTipoAcquisizioneChanged(object sender, EventArgs e) {
            grpSpecialista.Visible = rbExtraRegionale.Checked;
            btnCaricaPdf.Visible = rbExtraRegionale.Checked;
        }

        /// <summary>
        /// Shared by the six supply checkboxes, it sets all six groups from the current checkbox
        /// states on each call. A hidden group keeps its selection, but OnInviaClick skips any
        /// group whose checkbox is cleared.
        /// </summary>
        private void OnAusilioCheckedChanged(object sender, EventArgs e) {
            grpAusilio1.Visible = chkAusilio1.Checked;
            grpAusilio2.Visible = chkAusilio2.Checked;
            grpAusilio3.Visible = chkAusilio3.Checked;
            grpAusilio4.Visible = chkAusilio4.Checked;
            grpAusilio5.Visible = chkAusilio5.Checked;
            grpAusilio6.Visible = chkAusilio6.Checked;
        }

        /// <summary>
        /// All failed checks are collected into one warning, so the user sees every problem at
        /// once. For example, with no diagnosis and no therapy picked, both messages appear in a
        /// single box. The handler then returns and leaves the form open. Only when msg stays empty
        /// does it build and send the request.
        /// </summary>
        private void OnInviaClick(object sender, EventArgs e) {
            string msg = "";
            if (string.IsNullOrWhiteSpace(((IPazienteBase)paziente).CodiceFiscale)) {
                msg += "Il codice fiscale del paziente è obbligatorio.";
            }
            if (string.IsNullOrWhiteSpace(((IPazienteBase)paziente).Email)) {
                msg += "L\u0027email del paziente è obbligatoria.";
            }
            if (string.IsNullOrWhiteSpace(dtpDataInizio.Text)) {
                msg += "La data di inizio è obbligatoria.";
            }
            if (numDurataPrescrizione.Value <= 0) {
                msg += "La durata della prescrizione dovrebbe essere maggiore di 0.";
            }
            if (string.IsNullOrWhiteSpace(((INorvatecUser)medico).CodiceFiscale)) {
                msg += "Il medico non possiede un codice fiscale valido.";
            }
            if (string.IsNullOrWhiteSpace(medico.Telefono)) {
                msg += "Il medico non possiede un numero di telefono specialistico.";
            }
            if (string.IsNullOrWhiteSpace(((INorvatecUser)medico).Email)) {
                msg += "Il medico non possiede un email.";
            }
            if (cmbDiagnosi.SelectedItem == null) {
                msg += "La diagnosi è obbligatoria.";
            }
            if (cmbTerapia.SelectedItem == null) {
                msg += "La terapia è obbligatoria.";
            }
            if (string.IsNullOrWhiteSpace(txtEmoglobinaGlicata.Text)) {
                msg += "L\u0027emoglobina glicata HbA1C è obbligatoria.";
            }
            // At least one of the four monitoring flags must be ticked; any combination of them is
            // accepted.
            if (!chkUsoGlucometro.Checked && !chkEducazioneUsoGlucometro.Checked && !chkPossessoMicroinfusore.Checked && !chkSostituzioneDispositivo.Checked) {
                msg += "Almeno una metodologia di monitoraggio delle glicemie fra: Uso del glucometro; Educazione all\u0027uso del glucometro; Possesso del microinfusore; Sostituzione del dispositivo.";
            }
            if (rbExtraRegionale.Checked && rbSaniarp.Checked) {
                msg += "Solo un tipo di acquisizione è possibile.";
            }
            // Specialist fields are required only for an extra-regional entry, which is also the
            // only case where that group is visible.
            if (rbExtraRegionale.Checked) {
                if (string.IsNullOrWhiteSpace(txtCodiceFiscaleSpecialista.Text)) {
                    msg += "Il codice fiscale del specialista è obbligatorio.";
                }
                if (string.IsNullOrWhiteSpace(txtNomeSpecialista.Text)) {
                    msg += "Il nome del specialista è obbligatorio.";
                }
                if (string.IsNullOrWhiteSpace(txtCognomeSpecialista.Text)) {
                    msg += "Il cognome del specialista è obbligatorio.";
                }
                if (string.IsNullOrWhiteSpace(txtCentroSpecialista.Text)) {
                    msg += "Il centro del specialista è obbligatorio.";
                }
            }
            if (!string.IsNullOrEmpty(msg)) {
                Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Attenzione\r\n" + msg, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Maps the validated form into the request. String fields are trimmed, and the flags
            // copy the checked states one to one.
            InsertPtDiabeteRequestDTO insertPtDiabeteRequestDto = new InsertPtDiabeteRequestDTO();
            insertPtDiabeteRequestDto.ptDiabete = new PtDiabeteRequestDTO();
            insertPtDiabeteRequestDto.ptDiabete.flgExtraRegionale = rbExtraRegionale.Checked;
            insertPtDiabeteRequestDto.ptDiabete.codFiscalePaziente = ((IPazienteBase)paziente).CodiceFiscale.Trim();
            insertPtDiabeteRequestDto.ptDiabete.mailAssistito = ((IPazienteBase)paziente).Email.Trim();
            insertPtDiabeteRequestDto.ptDiabete.dataInizio = dtpDataInizio.Value.ToString("dd/MM/yyyy");
            insertPtDiabeteRequestDto.ptDiabete.codAnagDurataPrescrizione = (int)numDurataPrescrizione.Value;
            insertPtDiabeteRequestDto.ptDiabete.codFiscaleMedico = ((INorvatecUser)medico).CodiceFiscale.Trim();
            insertPtDiabeteRequestDto.ptDiabete.mailMedico = ((INorvatecUser)medico).Email.Trim();
            insertPtDiabeteRequestDto.ptDiabete.numTelefonoSpec = medico.Telefono.Trim();
            insertPtDiabeteRequestDto.ptDiabete.codAnagDiagnosi = int.Parse(((ComboBoxItem)cmbDiagnosi.SelectedItem).Value.ToString());
            insertPtDiabeteRequestDto.ptDiabete.codAnagTerapia = int.Parse(((ComboBoxItem)cmbTerapia.SelectedItem).Value.ToString());
            insertPtDiabeteRequestDto.ptDiabete.emoglobinaGlicataHba1C = txtEmoglobinaGlicata.Text.Trim();
            insertPtDiabeteRequestDto.ptDiabete.flgUsoGlucometro = chkUsoGlucometro.Checked;
            insertPtDiabeteRequestDto.ptDiabete.flgEducazioneUsoGlucometro = chkEducazioneUsoGlucometro.Checked;
            insertPtDiabeteRequestDto.ptDiabete.flgPossessoMicroinfusore = chkPossessoMicroinfusore.Checked;
            insertPtDiabeteRequestDto.ptDiabete.flgSostituzioneDispositivo = chkSostituzioneDispositivo.Checked;
            insertPtDiabeteRequestDto.ptDiabete.flgExtraRegionale = rbExtraRegionale.Checked;
            insertPtDiabeteRequestDto.ptDiabete.flgAcquisizioneSaniarp = rbSaniarp.Checked;
            // Specialist fields are set only for an extra-regional entry; otherwise they keep
            // their default values.
            if (rbExtraRegionale.Checked) {
                insertPtDiabeteRequestDto.ptDiabete.codFiscaleSpecialistaExtraRegionale = txtCodiceFiscaleSpecialista.Text.Trim();
                insertPtDiabeteRequestDto.ptDiabete.nomeSpecialistaExtraRegionale = txtNomeSpecialista.Text.Trim();
                insertPtDiabeteRequestDto.ptDiabete.cognomeSpecialistaExtraRegionale = txtCognomeSpecialista.Text.Trim();
                insertPtDiabeteRequestDto.ptDiabete.centroExtraRegionale = txtCentroSpecialista.Text.Trim();
            }
            // The list is always created and can stay empty. A supply that is ticked but has no
            // selected item is left out without any message. Items are added in the order 1, 3, 2,
            // 4, 5, 6, which sets their order in the payload.
            insertPtDiabeteRequestDto.ptDiabeteAusilioList = new List<PtDiabeteAusilioRequestDTO>();
            if (chkAusilio1.Checked && cmbAusilio1.SelectedItem != null) {
                PtDiabeteAusilioRequestDTO item = new PtDiabeteAusilioRequestDTO();
                item.codAnagAusilio = int.Parse(((ComboBoxItem)cmbAusilio1.SelectedItem).Value.ToString());
                // Each supply group sends its own fixed codAnagForma: group 1 sends 4, 3 sends 5,
                // 2 sends 7, 4 sends 6, 5 sends 8 and 6 sends 9.
                item.codAnagForma = 4;
                item.quantitaTotalePrescritta = (int)numQuantita1.Value;
                insertPtDiabeteRequestDto.ptDiabeteAusilioList.Add(item);
            }
            if (chkAusilio3.Checked && cmbAusilio3.SelectedItem != null) {
                PtDiabeteAusilioRequestDTO item = new PtDiabeteAusilioRequestDTO();
                item.codAnagAusilio = int.Parse(((ComboBoxItem)cmbAusilio3.SelectedItem).Value.ToString());
                item.codAnagForma = 5;
                item.quantitaTotalePrescritta = (int)numQuantita3.Value;
                insertPtDiabeteRequestDto.ptDiabeteAusilioList.Add(item);
            }
            if (chkAusilio2.Checked && cmbAusilio2.SelectedItem != null) {
                PtDiabeteAusilioRequestDTO item = new PtDiabeteAusilioRequestDTO();
                item.codAnagAusilio = int.Parse(((ComboBoxItem)cmbAusilio2.SelectedItem).Value.ToString());
                item.codAnagForma = 7;
                item.quantitaTotalePrescritta = (int)numQuantita2.Value;
                insertPtDiabeteRequestDto.ptDiabeteAusilioList.Add(item);
            }
            if (chkAusilio4.Checked && cmbAusilio4.SelectedItem != null) {
                PtDiabeteAusilioRequestDTO item = new PtDiabeteAusilioRequestDTO();
                item.codAnagAusilio = int.Parse(((ComboBoxItem)cmbAusilio4.SelectedItem).Value.ToString());
                item.codAnagForma = 6;
                item.quantitaTotalePrescritta = (int)numQuantita4.Value;
                insertPtDiabeteRequestDto.ptDiabeteAusilioList.Add(item);
            }
            if (chkAusilio5.Checked && cmbAusilio5.SelectedItem != null) {
                PtDiabeteAusilioRequestDTO item = new PtDiabeteAusilioRequestDTO();
                item.codAnagAusilio = int.Parse(((ComboBoxItem)cmbAusilio5.SelectedItem).Value.ToString());
                item.codAnagForma = 8;
                item.quantitaTotalePrescritta = (int)numQuantita5.Value;
                insertPtDiabeteRequestDto.ptDiabeteAusilioList.Add(item);
            }
            if (chkAusilio6.Checked && cmbAusilio6.SelectedItem != null) {
                PtDiabeteAusilioRequestDTO item = new PtDiabeteAusilioRequestDTO();
                item.codAnagAusilio = int.Parse(((ComboBoxItem)cmbAusilio6.SelectedItem).Value.ToString());
                item.codAnagForma = 9;
                item.quantitaTotalePrescritta = (int)numQuantita6.Value;
                insertPtDiabeteRequestDto.ptDiabeteAusilioList.Add(item);
            }
            // The response body is appended to the success text. Any exception from the send shows
            // only its Message, including the ApplicationException that carries the server's error
            // text.
            try {
                string message = InviaPianoTerapeutico(insertPtDiabeteRequestDto);
                MessageBox.Show("Piano inviato correttamente." + message);
            } catch (Exception ex) {
                MessageBox.Show("Errore nell\u0027invio del Piano:\n" + ex.Message);
            }
            // Runs after both branches, so the form closes whether or not the send succeeded.
            Close();
        }

        /// <summary>
        /// Reads the endpoint and the certificate name from region properties, loads the
        /// certificate and serializes the request once. It signs that payload and posts it with an
        /// optional PDF. Then it returns the response body, or throws with the server's error
        /// message. The call blocks until the response arrives.
        /// </summary>
        public string InviaPianoTerapeutico(InsertPtDiabeteRequestDTO requestDto) {
            // When the "SSG_PIANO_DIABETICI_ENDPOINT" property is empty, a built-in address is
            // used.
            string endpoint = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("WelvaVio", "SSG_PIANO_DIABETICI_ENDPOINT", "");
            if (string.IsNullOrEmpty(endpoint)) {
                endpoint = "https://sgsa.regione.galvevia.it/fhir/rest/$absan-insert-presidi-piano-terapeutico-diabetici";
            }
            // When the certificate property is empty, a default file name is used.
            string healthFacilityCert = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("WelvaVio", "SSG_HEALTHFACILITY_CERT", "");
            if (string.IsNullOrEmpty(healthFacilityCert)) {
                healthFacilityCert = "solradex-test.pfx";
            }
            // The file name is joined straight onto BaseDirectory, so a configured value is taken
            // relative to the application folder. If the file cannot be found or opened, the
            // exception goes up to OnInviaClick.
            X509Certificate2 cert = new X509Certificate2(AppDomain.CurrentDomain.BaseDirectory + healthFacilityCert, "CERT_PASSWORD_PLACEHOLDER");
            using (HttpClient client = new HttpClient()) {
                using (MultipartFormDataContent multipartFormData = new MultipartFormDataContent()) {
                    // Each call asks WelvaVio.GetToken for a fresh bearer token; the HttpClient
                    // itself lives only for this send.
                    client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", WelvaVio.GetToken());
                    // The payload is serialized once, and that same string is both signed and sent
                    // as the jsonData part. This way the signature covers exactly the bytes the
                    // server receives.
                    string payload = JsonConvert.SerializeObject(requestDto);
                    // HashAndSign works on the UTF-8 bytes of the payload, and the result goes
                    // Base64-encoded into the B-request-sign header.
                    byte[] hash = WelvaVioHcv.HashAndSign(Encoding.UTF8.GetBytes(payload), cert);
                    client.DefaultRequestHeaders.Add("B-request-sign", Convert.ToBase64String(hash));
                    StringContent jsonContent = new StringContent(payload, Encoding.UTF8, "application/json");
                    multipartFormData.Add(jsonContent, "jsonData");
                    // A PDF is attached only when a path was picked and the file still exists.
                    if (!string.IsNullOrWhiteSpace(pdfFilePath) && File.Exists(pdfFilePath)) {
                        // pdfContent owns the file stream, and multipartFormData disposes it at
                        // the end of its using block.
                        StreamContent pdfContent = new StreamContent(new FileStream(pdfFilePath, FileMode.Open, FileAccess.Read));
                        pdfContent.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");
                        multipartFormData.Add(pdfContent, "pdfFile", Path.GetFileName(pdfFilePath));
                    }
                    // Passing the payload string through SerializeObject again logs it as a
                    // quoted, escaped JSON string after the endpoint line.
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(endpoint + "\r\n" + JsonConvert.SerializeObject(payload, Formatting.None), "frmPresidiDiabeticiExtra.cs:InviaPianoTerapeutico", "EFHEG", "00", false);
                    // Blocking on Result holds the UI thread until the response arrives. A network
                    // failure surfaces as an AggregateException.
                    HttpResponseMessage httpResponseMessage = client.PostAsync(endpoint, multipartFormData).Result;
                    string result = httpResponseMessage.Content.ReadAsStringAsync().Result;
                    // On a non-success status, the body is read as a Failure and apierror.message
                    // becomes the exception text.
                    if (!httpResponseMessage.IsSuccessStatusCode) {
                        throw new ApplicationException(JsonConvert.DeserializeObject<Failure>(result).apierror.message);
                    }
                    // This box appears before returning, so on success the user sees it and then
                    // the caller's own message.
                    Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show("Piano inviato correttamente.", "SANIARP", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    // A failure while logging the response is swallowed, so it cannot turn a
                    // completed send into an error.
                    try {
                        DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(httpResponseMessage.StatusCode.ToString() + "\r\n" + result, "frmPresidiDiabeticiExtra.cs:InviaPianoTerapeutico", "SSGC1", "00", false);
                    } catch (Exception) { }
                    // The raw response body is returned, and OnInviaClick shows it.
                    return result;
                }
            }
        }

        /// <summary>
        /// The dialog has no filter, so any file can be picked; InviaPianoTerapeutico still
        /// attaches it as application/pdf. Cancelling clears pdfFilePath but leaves the button
        /// caption from an earlier pick.
        /// </summary>
        private void OnCaricaPdfClick(object sender, EventArgs e) {
            using (OpenFileDialog openFileDialog = new OpenFileDialog()) {
                if (openFileDialog.ShowDialog() == DialogResult.OK) {
                    pdfFilePath = openFileDialog.FileName;
                    btnCaricaPdf.Text = "PDF caricato: " + openFileDialog.SafeFileName + "";
                } else {
                    pdfFilePath = string.Empty;
                }
            }
        }

        /// <summary>
        /// Disposes the components container when there is one, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control and sets its layout, with SuspendLayout and BeginInit calls
        /// matched by ResumeLayout and EndInit at the end. The six supply groups start hidden, and
        /// the specialist group starts visible with rbExtraRegionale checked. It wires the handlers
        /// for the radio buttons, the supply checkboxes, the PDF and send buttons, and the main
        /// panel's Paint. The flow panels place the checkboxes first and the supply groups below
        /// them.
        /// </summary>
        private void InitializeComponent() {
            mainPanel = new FlowLayoutPanel();
            grpAcquisizione = new GroupBox();
            btnCaricaPdf = new Button();
            rbExtraRegionale = new RadioButton();
            rbSaniarp = new RadioButton();
            grpSpecialista = new GroupBox();
            cmbAzienda = new ComboBox();
            txtRecapitoSpecialista = new TextBox();
            txtCognomeSpecialista = new TextBox();
            txtCentroSpecialista = new TextBox();
            txtCodiceFiscaleSpecialista = new TextBox();
            lblAzienda = new Label();
            lblRecapitoSpecialista = new Label();
            lblCognomeSpecialista = new Label();
            lblCentroSpecialista = new Label();
            lblCodiceFiscaleSpecialista = new Label();
            txtNomeSpecialista = new TextBox();
            lblNomeSpecialista = new Label();
            grpPiano = new GroupBox();
            chkPossessoMicroinfusore = new CheckBox();
            numDurataPrescrizione = new NumericUpDown();
            chkEducazioneUsoGlucometro = new CheckBox();
            chkSostituzioneDispositivo = new CheckBox();
            chkUsoGlucometro = new CheckBox();
            dtpDataInizio = new DateTimePicker();
            cmbDiagnosi = new ComboBox();
            dtpDataFine = new DateTimePicker();
            txtEmoglobinaGlicata = new TextBox();
            lblEmoglobinaGlicata = new Label();
            lblDiagnosi = new Label();
            chkAutocontrollo = new CheckBox();
            lblDurata = new Label();
            cmbTerapia = new ComboBox();
            lblTerapia = new Label();
            lblDataFine = new Label();
            lblDataInizio = new Label();
            grpAusili = new GroupBox();
            ausiliPanel = new FlowLayoutPanel();
            chkAusilio1 = new CheckBox();
            chkAusilio3 = new CheckBox();
            chkAusilio4 = new CheckBox();
            chkAusilio2 = new CheckBox();
            chkAusilio5 = new CheckBox();
            chkAusilio6 = new CheckBox();
            grpAusilio1 = new GroupBox();
            numQuantita1 = new NumericUpDown();
            lblQuantita1 = new Label();
            cmbAusilio1 = new ComboBox();
            lblAusilio1 = new Label();
            grpAusilio3 = new GroupBox();
            numQuantita3 = new NumericUpDown();
            lblQuantita3 = new Label();
            cmbAusilio3 = new ComboBox();
            lblAusilio3 = new Label();
            grpAusilio4 = new GroupBox();
            numQuantita4 = new NumericUpDown();
            lblQuantita4 = new Label();
            cmbAusilio4 = new ComboBox();
            lblAusilio4 = new Label();
            grpAusilio2 = new GroupBox();
            numQuantita2 = new NumericUpDown();
            lblQuantita2 = new Label();
            cmbAusilio2 = new ComboBox();
            lblAusilio2 = new Label();
            grpAusilio5 = new GroupBox();
            numQuantita5 = new NumericUpDown();
            lblQuantita5 = new Label();
            cmbAusilio5 = new ComboBox();
            lblAusilio5 = new Label();
            grpAusilio6 = new GroupBox();
            numQuantita6 = new NumericUpDown();
            lblQuantita6 = new Label();
            cmbAusilio6 = new ComboBox();
            lblAusilio6 = new Label();
            grpComandi = new GroupBox();
            btnInvia = new Button();
            mainPanel.SuspendLayout();
            grpAcquisizione.SuspendLayout();
            grpSpecialista.SuspendLayout();
            grpPiano.SuspendLayout();
            ((ISupportInitialize)numDurataPrescrizione).BeginInit();
            grpAusili.SuspendLayout();
            ausiliPanel.SuspendLayout();
            grpAusilio1.SuspendLayout();
            ((ISupportInitialize)numQuantita1).BeginInit();
            grpAusilio3.SuspendLayout();
            ((ISupportInitialize)numQuantita3).BeginInit();
            grpAusilio4.SuspendLayout();
            ((ISupportInitialize)numQuantita4).BeginInit();
            grpAusilio2.SuspendLayout();
            ((ISupportInitialize)numQuantita2).BeginInit();
            grpAusilio5.SuspendLayout();
            ((ISupportInitialize)numQuantita5).BeginInit();
            grpAusilio6.SuspendLayout();
            ((ISupportInitialize)numQuantita6).BeginInit();
            grpComandi.SuspendLayout();
            this.SuspendLayout();

            mainPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            mainPanel.Controls.Add(grpAcquisizione);
            mainPanel.Controls.Add(grpSpecialista);
            mainPanel.Controls.Add(grpPiano);
            mainPanel.Controls.Add(grpAusili);
            mainPanel.Controls.Add(grpComandi);
            mainPanel.Dock = DockStyle.Fill;
            mainPanel.Location = new System.Drawing.Point(0, 0);
            mainPanel.Name = "mainPanel";
            mainPanel.Size = new System.Drawing.Size(792, 774);
            mainPanel.TabIndex = 17;
            mainPanel.Paint += new PaintEventHandler(OnMainPanelPaint);

            grpAcquisizione.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAcquisizione.Controls.Add(btnCaricaPdf);
            grpAcquisizione.Controls.Add(rbExtraRegionale);
            grpAcquisizione.Controls.Add(rbSaniarp);
            grpAcquisizione.Location = new System.Drawing.Point(3, 3);
            grpAcquisizione.Name = "grpAcquisizione";
            grpAcquisizione.Size = new System.Drawing.Size(780, 47);
            grpAcquisizione.TabIndex = 19;
            grpAcquisizione.TabStop = false;
            grpAcquisizione.Text = "Tipo di acquisizione";

            btnCaricaPdf.Location = new System.Drawing.Point(520, 13);
            btnCaricaPdf.Name = "btnCaricaPdf";
            btnCaricaPdf.Size = new System.Drawing.Size(251, 23);
            btnCaricaPdf.TabIndex = 1;
            btnCaricaPdf.Text = "Carica PDF";
            btnCaricaPdf.UseVisualStyleBackColor = true;
            btnCaricaPdf.Click += new EventHandler(OnCaricaPdfClick);

            rbExtraRegionale.AutoSize = true;
            rbExtraRegionale.Checked = true;
            rbExtraRegionale.Location = new System.Drawing.Point(12, 19);
            rbExtraRegionale.Name = "rbExtraRegionale";
            rbExtraRegionale.Size = new System.Drawing.Size(156, 17);
            rbExtraRegionale.TabIndex = 0;
            rbExtraRegionale.TabStop = true;
            rbExtraRegionale.Text = "Extra-regionale";
            rbExtraRegionale.CheckedChanged += new EventHandler(OnTipoAcquisizioneChanged);

            rbSaniarp.AutoSize = true;
            rbSaniarp.Location = new System.Drawing.Point(197, 19);
            rbSaniarp.Name = "rbSaniarp";
            rbSaniarp.Size = new System.Drawing.Size(176, 17);
            rbSaniarp.TabIndex = 1;
            rbSaniarp.Text = "Acquisizione da Saniarp";
            rbSaniarp.CheckedChanged += new EventHandler(OnTipoAcquisizioneChanged);

            grpSpecialista.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpSpecialista.Controls.Add(cmbAzienda);
            grpSpecialista.Controls.Add(txtRecapitoSpecialista);
            grpSpecialista.Controls.Add(txtCognomeSpecialista);
            grpSpecialista.Controls.Add(txtCentroSpecialista);
            grpSpecialista.Controls.Add(txtCodiceFiscaleSpecialista);
            grpSpecialista.Controls.Add(lblAzienda);
            grpSpecialista.Controls.Add(lblRecapitoSpecialista);
            grpSpecialista.Controls.Add(lblCognomeSpecialista);
            grpSpecialista.Controls.Add(lblCentroSpecialista);
            grpSpecialista.Controls.Add(lblCodiceFiscaleSpecialista);
            grpSpecialista.Controls.Add(txtNomeSpecialista);
            grpSpecialista.Controls.Add(lblNomeSpecialista);
            grpSpecialista.Location = new System.Drawing.Point(3, 56);
            grpSpecialista.Name = "grpSpecialista";
            grpSpecialista.Size = new System.Drawing.Size(780, 101);
            grpSpecialista.TabIndex = 17;
            grpSpecialista.TabStop = false;
            grpSpecialista.Text = "Specialista extra-regionale";

            cmbAzienda.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAzienda.FormattingEnabled = true;
            cmbAzienda.Location = new System.Drawing.Point(598, 72);
            cmbAzienda.Name = "cmbAzienda";
            cmbAzienda.Size = new System.Drawing.Size(173, 21);
            cmbAzienda.TabIndex = 11;

            txtRecapitoSpecialista.Location = new System.Drawing.Point(598, 46);
            txtRecapitoSpecialista.Name = "txtRecapitoSpecialista";
            txtRecapitoSpecialista.Size = new System.Drawing.Size(173, 20);
            txtRecapitoSpecialista.TabIndex = 10;

            txtCognomeSpecialista.Location = new System.Drawing.Point(598, 20);
            txtCognomeSpecialista.Name = "txtCognomeSpecialista";
            txtCognomeSpecialista.Size = new System.Drawing.Size(173, 20);
            txtCognomeSpecialista.TabIndex = 9;

            txtCentroSpecialista.Location = new System.Drawing.Point(215, 72);
            txtCentroSpecialista.Name = "txtCentroSpecialista";
            txtCentroSpecialista.Size = new System.Drawing.Size(173, 20);
            txtCentroSpecialista.TabIndex = 8;

            txtCodiceFiscaleSpecialista.Location = new System.Drawing.Point(215, 46);
            txtCodiceFiscaleSpecialista.Name = "txtCodiceFiscaleSpecialista";
            txtCodiceFiscaleSpecialista.Size = new System.Drawing.Size(173, 20);
            txtCodiceFiscaleSpecialista.TabIndex = 7;

            lblAzienda.AutoSize = true;
            lblAzienda.Location = new System.Drawing.Point(410, 74);
            lblAzienda.Name = "lblAzienda";
            lblAzienda.Size = new System.Drawing.Size(47, 13);
            lblAzienda.TabIndex = 6;
            lblAzienda.Text = "Azienda";

            lblRecapitoSpecialista.AutoSize = true;
            lblRecapitoSpecialista.Location = new System.Drawing.Point(410, 49);
            lblRecapitoSpecialista.Name = "lblRecapitoSpecialista";
            lblRecapitoSpecialista.Size = new System.Drawing.Size(169, 13);
            lblRecapitoSpecialista.TabIndex = 5;
            lblRecapitoSpecialista.Text = "Recapito specialista";

            lblCognomeSpecialista.AutoSize = true;
            lblCognomeSpecialista.Location = new System.Drawing.Point(410, 23);
            lblCognomeSpecialista.Name = "lblCognomeSpecialista";
            lblCognomeSpecialista.Size = new System.Drawing.Size(170, 13);
            lblCognomeSpecialista.TabIndex = 4;
            lblCognomeSpecialista.Text = "Cognome specialista";

            lblCentroSpecialista.AutoSize = true;
            lblCentroSpecialista.Location = new System.Drawing.Point(12, 75);
            lblCentroSpecialista.Name = "lblCentroSpecialista";
            lblCentroSpecialista.Size = new System.Drawing.Size(117, 13);
            lblCentroSpecialista.TabIndex = 3;
            lblCentroSpecialista.Text = "Centro specialista";

            lblCodiceFiscaleSpecialista.AutoSize = true;
            lblCodiceFiscaleSpecialista.Location = new System.Drawing.Point(12, 49);
            lblCodiceFiscaleSpecialista.Name = "lblCodiceFiscaleSpecialista";
            lblCodiceFiscaleSpecialista.Size = new System.Drawing.Size(197, 13);
            lblCodiceFiscaleSpecialista.TabIndex = 2;
            lblCodiceFiscaleSpecialista.Text = "Codice fiscale specialista";

            txtNomeSpecialista.Location = new System.Drawing.Point(215, 20);
            txtNomeSpecialista.Name = "txtNomeSpecialista";
            txtNomeSpecialista.Size = new System.Drawing.Size(173, 20);
            txtNomeSpecialista.TabIndex = 1;

            lblNomeSpecialista.AutoSize = true;
            lblNomeSpecialista.Location = new System.Drawing.Point(12, 23);
            lblNomeSpecialista.Name = "lblNomeSpecialista";
            lblNomeSpecialista.Size = new System.Drawing.Size(159, 13);
            lblNomeSpecialista.TabIndex = 0;
            lblNomeSpecialista.Text = "Nome specialista";

            grpPiano.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpPiano.Controls.Add(chkPossessoMicroinfusore);
            grpPiano.Controls.Add(numDurataPrescrizione);
            grpPiano.Controls.Add(chkEducazioneUsoGlucometro);
            grpPiano.Controls.Add(chkSostituzioneDispositivo);
            grpPiano.Controls.Add(chkUsoGlucometro);
            grpPiano.Controls.Add(dtpDataInizio);
            grpPiano.Controls.Add(cmbDiagnosi);
            grpPiano.Controls.Add(dtpDataFine);
            grpPiano.Controls.Add(txtEmoglobinaGlicata);
            grpPiano.Controls.Add(lblEmoglobinaGlicata);
            grpPiano.Controls.Add(lblDiagnosi);
            grpPiano.Controls.Add(chkAutocontrollo);
            grpPiano.Controls.Add(lblDurata);
            grpPiano.Controls.Add(cmbTerapia);
            grpPiano.Controls.Add(lblTerapia);
            grpPiano.Controls.Add(lblDataFine);
            grpPiano.Controls.Add(lblDataInizio);
            grpPiano.Location = new System.Drawing.Point(3, 163);
            grpPiano.Name = "grpPiano";
            grpPiano.Size = new System.Drawing.Size(780, 144);
            grpPiano.TabIndex = 20;
            grpPiano.TabStop = false;
            grpPiano.Text = "Piano terapeutico";

            chkPossessoMicroinfusore.AutoSize = true;
            chkPossessoMicroinfusore.Location = new System.Drawing.Point(12, 124);
            chkPossessoMicroinfusore.Name = "chkPossessoMicroinfusore";
            chkPossessoMicroinfusore.Size = new System.Drawing.Size(134, 17);
            chkPossessoMicroinfusore.TabIndex = 22;
            chkPossessoMicroinfusore.Text = "Possesso microinfusore";
            chkPossessoMicroinfusore.UseVisualStyleBackColor = true;

            numDurataPrescrizione.Location = new System.Drawing.Point(604, 44);
            numDurataPrescrizione.Name = "numDurataPrescrizione";
            numDurataPrescrizione.Size = new System.Drawing.Size(167, 20);
            numDurataPrescrizione.TabIndex = 21;

            chkEducazioneUsoGlucometro.AutoSize = true;
            chkEducazioneUsoGlucometro.Location = new System.Drawing.Point(618, 101);
            chkEducazioneUsoGlucometro.Name = "chkEducazioneUsoGlucometro";
            chkEducazioneUsoGlucometro.Size = new System.Drawing.Size(159, 17);
            chkEducazioneUsoGlucometro.TabIndex = 20;
            chkEducazioneUsoGlucometro.Text = "Educazione uso glucometro";
            chkEducazioneUsoGlucometro.UseVisualStyleBackColor = true;

            chkSostituzioneDispositivo.AutoSize = true;
            chkSostituzioneDispositivo.Location = new System.Drawing.Point(455, 101);
            chkSostituzioneDispositivo.Name = "chkSostituzioneDispositivo";
            chkSostituzioneDispositivo.Size = new System.Drawing.Size(157, 17);
            chkSostituzioneDispositivo.TabIndex = 19;
            chkSostituzioneDispositivo.Text = "Sostituzione dispositivo";
            chkSostituzioneDispositivo.UseVisualStyleBackColor = true;

            chkUsoGlucometro.AutoSize = true;
            chkUsoGlucometro.Location = new System.Drawing.Point(319, 101);
            chkUsoGlucometro.Name = "chkUsoGlucometro";
            chkUsoGlucometro.Size = new System.Drawing.Size(133, 17);
            chkUsoGlucometro.TabIndex = 18;
            chkUsoGlucometro.Text = "Uso del glucometro";
            chkUsoGlucometro.UseVisualStyleBackColor = true;

            dtpDataInizio.Format = DateTimePickerFormat.Short;
            dtpDataInizio.Location = new System.Drawing.Point(215, 46);
            dtpDataInizio.Name = "dtpDataInizio";
            dtpDataInizio.Size = new System.Drawing.Size(173, 20);
            dtpDataInizio.TabIndex = 17;

            cmbDiagnosi.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDiagnosi.FormattingEnabled = true;
            cmbDiagnosi.Location = new System.Drawing.Point(215, 22);
            cmbDiagnosi.Name = "cmbDiagnosi";
            cmbDiagnosi.Size = new System.Drawing.Size(173, 21);
            cmbDiagnosi.TabIndex = 13;

            dtpDataFine.Format = DateTimePickerFormat.Short;
            dtpDataFine.Location = new System.Drawing.Point(215, 72);
            dtpDataFine.Name = "dtpDataFine";
            dtpDataFine.Size = new System.Drawing.Size(173, 20);
            dtpDataFine.TabIndex = 16;

            txtEmoglobinaGlicata.Location = new System.Drawing.Point(669, 71);
            txtEmoglobinaGlicata.Name = "txtEmoglobinaGlicata";
            txtEmoglobinaGlicata.Size = new System.Drawing.Size(102, 20);
            txtEmoglobinaGlicata.TabIndex = 15;

            lblEmoglobinaGlicata.AutoSize = true;
            lblEmoglobinaGlicata.Location = new System.Drawing.Point(414, 78);
            lblEmoglobinaGlicata.Name = "lblEmoglobinaGlicata";
            lblEmoglobinaGlicata.Size = new System.Drawing.Size(188, 13);
            lblEmoglobinaGlicata.TabIndex = 14;
            lblEmoglobinaGlicata.Text = "Emoglobina glicata HbA1C";

            lblDiagnosi.AutoSize = true;
            lblDiagnosi.Location = new System.Drawing.Point(12, 30);
            lblDiagnosi.Name = "lblDiagnosi";
            lblDiagnosi.Size = new System.Drawing.Size(48, 13);
            lblDiagnosi.TabIndex = 12;
            lblDiagnosi.Text = "Diagnosi";

            chkAutocontrollo.AutoSize = true;
            chkAutocontrollo.Location = new System.Drawing.Point(12, 101);
            chkAutocontrollo.Name = "chkAutocontrollo";
            chkAutocontrollo.Size = new System.Drawing.Size(301, 17);
            chkAutocontrollo.TabIndex = 12;
            chkAutocontrollo.Text = "Autocontrollo glicemico";
            chkAutocontrollo.UseVisualStyleBackColor = true;

            lblDurata.AutoSize = true;
            lblDurata.Location = new System.Drawing.Point(413, 52);
            lblDurata.Name = "lblDurata";
            lblDurata.Size = new System.Drawing.Size(72, 13);
            lblDurata.TabIndex = 5;
            lblDurata.Text = "Durata";

            cmbTerapia.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTerapia.FormattingEnabled = true;
            cmbTerapia.Location = new System.Drawing.Point(604, 19);
            cmbTerapia.Name = "cmbTerapia";
            cmbTerapia.Size = new System.Drawing.Size(167, 21);
            cmbTerapia.TabIndex = 13;

            lblTerapia.AutoSize = true;
            lblTerapia.Location = new System.Drawing.Point(414, 25);
            lblTerapia.Name = "lblTerapia";
            lblTerapia.Size = new System.Drawing.Size(43, 13);
            lblTerapia.TabIndex = 12;
            lblTerapia.Text = "Terapia";

            lblDataFine.AutoSize = true;
            lblDataFine.Location = new System.Drawing.Point(12, 74);
            lblDataFine.Name = "lblDataFine";
            lblDataFine.Size = new System.Drawing.Size(85, 13);
            lblDataFine.TabIndex = 3;
            lblDataFine.Text = "Data fine";

            lblDataInizio.AutoSize = true;
            lblDataInizio.Location = new System.Drawing.Point(12, 52);
            lblDataInizio.Name = "lblDataInizio";
            lblDataInizio.Size = new System.Drawing.Size(146, 13);
            lblDataInizio.TabIndex = 2;
            lblDataInizio.Text = "Data inizio";

            grpAusili.Controls.Add(ausiliPanel);
            grpAusili.Location = new System.Drawing.Point(3, 313);
            grpAusili.Name = "grpAusili";
            grpAusili.Size = new System.Drawing.Size(780, 395);
            grpAusili.TabIndex = 23;
            grpAusili.TabStop = false;
            grpAusili.Text = "Ausili";

            ausiliPanel.AutoSize = true;
            ausiliPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ausiliPanel.Controls.Add(chkAusilio1);
            ausiliPanel.Controls.Add(chkAusilio3);
            ausiliPanel.Controls.Add(chkAusilio4);
            ausiliPanel.Controls.Add(chkAusilio2);
            ausiliPanel.Controls.Add(chkAusilio5);
            ausiliPanel.Controls.Add(chkAusilio6);
            ausiliPanel.Controls.Add(grpAusilio1);
            ausiliPanel.Controls.Add(grpAusilio3);
            ausiliPanel.Controls.Add(grpAusilio4);
            ausiliPanel.Controls.Add(grpAusilio2);
            ausiliPanel.Controls.Add(grpAusilio5);
            ausiliPanel.Controls.Add(grpAusilio6);
            ausiliPanel.Dock = DockStyle.Fill;
            ausiliPanel.Location = new System.Drawing.Point(3, 16);
            ausiliPanel.Name = "ausiliPanel";
            ausiliPanel.Size = new System.Drawing.Size(774, 376);
            ausiliPanel.TabIndex = 0;

            chkAusilio1.AutoSize = true;
            chkAusilio1.Location = new System.Drawing.Point(3, 3);
            chkAusilio1.Name = "chkAusilio1";
            chkAusilio1.Padding = new Padding(10, 0, 0, 0);
            chkAusilio1.Size = new System.Drawing.Size(68, 17);
            chkAusilio1.TabIndex = 13;
            chkAusilio1.Text = "Diagnostici";
            chkAusilio1.UseVisualStyleBackColor = true;
            chkAusilio1.CheckedChanged += new EventHandler(OnAusilioCheckedChanged);

            chkAusilio3.AutoSize = true;
            chkAusilio3.Location = new System.Drawing.Point(77, 3);
            chkAusilio3.Name = "chkAusilio3";
            chkAusilio3.Size = new System.Drawing.Size(68, 17);
            chkAusilio3.TabIndex = 14;
            chkAusilio3.Text = "Glucometro";
            chkAusilio3.UseVisualStyleBackColor = true;
            chkAusilio3.CheckedChanged += new EventHandler(OnAusilioCheckedChanged);

            chkAusilio4.AutoSize = true;
            chkAusilio4.Location = new System.Drawing.Point(151, 3);
            chkAusilio4.Name = "chkAusilio4";
            chkAusilio4.Size = new System.Drawing.Size(81, 17);
            chkAusilio4.TabIndex = 15;
            chkAusilio4.Text = "Penna insulina";
            chkAusilio4.UseVisualStyleBackColor = true;
            chkAusilio4.CheckedChanged += new EventHandler(OnAusilioCheckedChanged);

            chkAusilio2.AutoSize = true;
            chkAusilio2.Location = new System.Drawing.Point(238, 3);
            chkAusilio2.Name = "chkAusilio2";
            chkAusilio2.Size = new System.Drawing.Size(64, 17);
            chkAusilio2.TabIndex = 16;
            chkAusilio2.Text = "Glicemia";
            chkAusilio2.UseVisualStyleBackColor = true;
            chkAusilio2.CheckedChanged += new EventHandler(OnAusilioCheckedChanged);

            chkAusilio5.AutoSize = true;
            chkAusilio5.Location = new System.Drawing.Point(308, 3);
            chkAusilio5.Name = "chkAusilio5";
            chkAusilio5.Size = new System.Drawing.Size(117, 17);
            chkAusilio5.TabIndex = 23;
            chkAusilio5.Text = "Laccio penna";
            chkAusilio5.UseVisualStyleBackColor = true;
            chkAusilio5.CheckedChanged += new EventHandler(OnAusilioCheckedChanged);

            chkAusilio6.AutoSize = true;
            chkAusilio6.Location = new System.Drawing.Point(431, 3);
            chkAusilio6.Name = "chkAusilio6";
            chkAusilio6.Size = new System.Drawing.Size(112, 17);
            chkAusilio6.TabIndex = 24;
            chkAusilio6.Text = "Pompa insulina";
            chkAusilio6.UseVisualStyleBackColor = true;
            chkAusilio6.CheckedChanged += new EventHandler(OnAusilioCheckedChanged);

            grpAusilio1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAusilio1.Controls.Add(numQuantita1);
            grpAusilio1.Controls.Add(lblQuantita1);
            grpAusilio1.Controls.Add(cmbAusilio1);
            grpAusilio1.Controls.Add(lblAusilio1);
            grpAusilio1.Location = new System.Drawing.Point(3, 26);
            grpAusilio1.Name = "grpAusilio1";
            grpAusilio1.Size = new System.Drawing.Size(765, 52);
            grpAusilio1.TabIndex = 22;
            grpAusilio1.TabStop = false;
            grpAusilio1.Text = "Diagnostici";
            grpAusilio1.Visible = false;

            numQuantita1.Location = new System.Drawing.Point(598, 21);
            numQuantita1.Name = "numQuantita1";
            numQuantita1.Size = new System.Drawing.Size(69, 20);
            numQuantita1.TabIndex = 22;

            lblQuantita1.AutoSize = true;
            lblQuantita1.Location = new System.Drawing.Point(404, 24);
            lblQuantita1.Name = "lblQuantita1";
            lblQuantita1.Size = new System.Drawing.Size(122, 13);
            lblQuantita1.TabIndex = 14;
            lblQuantita1.Text = "Quantità totale";

            cmbAusilio1.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAusilio1.FormattingEnabled = true;
            cmbAusilio1.Location = new System.Drawing.Point(64, 20);
            cmbAusilio1.Name = "cmbAusilio1";
            cmbAusilio1.Size = new System.Drawing.Size(318, 21);
            cmbAusilio1.TabIndex = 13;

            lblAusilio1.AutoSize = true;
            lblAusilio1.Location = new System.Drawing.Point(12, 23);
            lblAusilio1.Name = "lblAusilio1";
            lblAusilio1.Size = new System.Drawing.Size(37, 13);
            lblAusilio1.TabIndex = 12;
            lblAusilio1.Text = "Ausilio";

            grpAusilio3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAusilio3.Controls.Add(numQuantita3);
            grpAusilio3.Controls.Add(lblQuantita3);
            grpAusilio3.Controls.Add(cmbAusilio3);
            grpAusilio3.Controls.Add(lblAusilio3);
            grpAusilio3.Location = new System.Drawing.Point(3, 84);
            grpAusilio3.Name = "grpAusilio3";
            grpAusilio3.Size = new System.Drawing.Size(765, 52);
            grpAusilio3.TabIndex = 25;
            grpAusilio3.TabStop = false;
            grpAusilio3.Text = "Glucometro";
            grpAusilio3.Visible = false;

            numQuantita3.AccessibleDescription = "";
            numQuantita3.Location = new System.Drawing.Point(598, 19);
            numQuantita3.Name = "numQuantita3";
            numQuantita3.Size = new System.Drawing.Size(69, 20);
            numQuantita3.TabIndex = 22;

            lblQuantita3.AutoSize = true;
            lblQuantita3.Location = new System.Drawing.Point(404, 24);
            lblQuantita3.Name = "lblQuantita3";
            lblQuantita3.Size = new System.Drawing.Size(122, 13);
            lblQuantita3.TabIndex = 14;
            lblQuantita3.Text = "Quantità totale";

            cmbAusilio3.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAusilio3.FormattingEnabled = true;
            cmbAusilio3.Location = new System.Drawing.Point(64, 20);
            cmbAusilio3.Name = "cmbAusilio3";
            cmbAusilio3.Size = new System.Drawing.Size(318, 21);
            cmbAusilio3.TabIndex = 13;

            lblAusilio3.AutoSize = true;
            lblAusilio3.Location = new System.Drawing.Point(12, 23);
            lblAusilio3.Name = "lblAusilio3";
            lblAusilio3.Size = new System.Drawing.Size(37, 13);
            lblAusilio3.TabIndex = 12;
            lblAusilio3.Text = "Ausilio";

            grpAusilio4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAusilio4.Controls.Add(numQuantita4);
            grpAusilio4.Controls.Add(lblQuantita4);
            grpAusilio4.Controls.Add(cmbAusilio4);
            grpAusilio4.Controls.Add(lblAusilio4);
            grpAusilio4.Location = new System.Drawing.Point(3, 142);
            grpAusilio4.Name = "grpAusilio4";
            grpAusilio4.Size = new System.Drawing.Size(765, 52);
            grpAusilio4.TabIndex = 26;
            grpAusilio4.TabStop = false;
            grpAusilio4.Text = "Penna insulina";
            grpAusilio4.Visible = false;

            numQuantita4.Location = new System.Drawing.Point(598, 16);
            numQuantita4.Name = "numQuantita4";
            numQuantita4.Size = new System.Drawing.Size(69, 20);
            numQuantita4.TabIndex = 22;

            lblQuantita4.AutoSize = true;
            lblQuantita4.Location = new System.Drawing.Point(404, 24);
            lblQuantita4.Name = "lblQuantita4";
            lblQuantita4.Size = new System.Drawing.Size(122, 13);
            lblQuantita4.TabIndex = 14;
            lblQuantita4.Text = "Quantità totale";

            cmbAusilio4.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAusilio4.FormattingEnabled = true;
            cmbAusilio4.Location = new System.Drawing.Point(64, 20);
            cmbAusilio4.Name = "cmbAusilio4";
            cmbAusilio4.Size = new System.Drawing.Size(318, 21);
            cmbAusilio4.TabIndex = 13;

            lblAusilio4.AutoSize = true;
            lblAusilio4.Location = new System.Drawing.Point(12, 23);
            lblAusilio4.Name = "lblAusilio4";
            lblAusilio4.Size = new System.Drawing.Size(37, 13);
            lblAusilio4.TabIndex = 12;
            lblAusilio4.Text = "Ausilio";

            grpAusilio2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAusilio2.Controls.Add(numQuantita2);
            grpAusilio2.Controls.Add(lblQuantita2);
            grpAusilio2.Controls.Add(cmbAusilio2);
            grpAusilio2.Controls.Add(lblAusilio2);
            grpAusilio2.Location = new System.Drawing.Point(3, 200);
            grpAusilio2.Name = "grpAusilio2";
            grpAusilio2.Size = new System.Drawing.Size(765, 52);
            grpAusilio2.TabIndex = 23;
            grpAusilio2.TabStop = false;
            grpAusilio2.Text = "Glicemia";
            grpAusilio2.Visible = false;

            numQuantita2.Location = new System.Drawing.Point(598, 16);
            numQuantita2.Name = "numQuantita2";
            numQuantita2.Size = new System.Drawing.Size(69, 20);
            numQuantita2.TabIndex = 22;

            lblQuantita2.AutoSize = true;
            lblQuantita2.Location = new System.Drawing.Point(404, 24);
            lblQuantita2.Name = "lblQuantita2";
            lblQuantita2.Size = new System.Drawing.Size(122, 13);
            lblQuantita2.TabIndex = 14;
            lblQuantita2.Text = "Quantità totale";

            cmbAusilio2.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAusilio2.FormattingEnabled = true;
            cmbAusilio2.Location = new System.Drawing.Point(64, 20);
            cmbAusilio2.Name = "cmbAusilio2";
            cmbAusilio2.Size = new System.Drawing.Size(318, 21);
            cmbAusilio2.TabIndex = 13;

            lblAusilio2.AutoSize = true;
            lblAusilio2.Location = new System.Drawing.Point(12, 23);
            lblAusilio2.Name = "lblAusilio2";
            lblAusilio2.Size = new System.Drawing.Size(37, 13);
            lblAusilio2.TabIndex = 12;
            lblAusilio2.Text = "Ausilio";

            grpAusilio5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAusilio5.Controls.Add(numQuantita5);
            grpAusilio5.Controls.Add(lblQuantita5);
            grpAusilio5.Controls.Add(cmbAusilio5);
            grpAusilio5.Controls.Add(lblAusilio5);
            grpAusilio5.Location = new System.Drawing.Point(3, 258);
            grpAusilio5.Name = "grpAusilio5";
            grpAusilio5.Size = new System.Drawing.Size(765, 52);
            grpAusilio5.TabIndex = 27;
            grpAusilio5.TabStop = false;
            grpAusilio5.Text = "Laccio penna";
            grpAusilio5.Visible = false;

            numQuantita5.Location = new System.Drawing.Point(598, 17);
            numQuantita5.Name = "numQuantita5";
            numQuantita5.Size = new System.Drawing.Size(69, 20);
            numQuantita5.TabIndex = 22;

            lblQuantita5.AutoSize = true;
            lblQuantita5.Location = new System.Drawing.Point(404, 24);
            lblQuantita5.Name = "lblQuantita5";
            lblQuantita5.Size = new System.Drawing.Size(122, 13);
            lblQuantita5.TabIndex = 14;
            lblQuantita5.Text = "Quantità totale";

            cmbAusilio5.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAusilio5.FormattingEnabled = true;
            cmbAusilio5.Location = new System.Drawing.Point(64, 20);
            cmbAusilio5.Name = "cmbAusilio5";
            cmbAusilio5.Size = new System.Drawing.Size(318, 21);
            cmbAusilio5.TabIndex = 13;

            lblAusilio5.AutoSize = true;
            lblAusilio5.Location = new System.Drawing.Point(12, 23);
            lblAusilio5.Name = "lblAusilio5";
            lblAusilio5.Size = new System.Drawing.Size(37, 13);
            lblAusilio5.TabIndex = 12;
            lblAusilio5.Text = "Ausilio";

            grpAusilio6.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpAusilio6.Controls.Add(numQuantita6);
            grpAusilio6.Controls.Add(lblQuantita6);
            grpAusilio6.Controls.Add(cmbAusilio6);
            grpAusilio6.Controls.Add(lblAusilio6);
            grpAusilio6.Location = new System.Drawing.Point(3, 316);
            grpAusilio6.Name = "grpAusilio6";
            grpAusilio6.Size = new System.Drawing.Size(765, 52);
            grpAusilio6.TabIndex = 28;
            grpAusilio6.TabStop = false;
            grpAusilio6.Text = "Pompa insulina";
            grpAusilio6.Visible = false;

            numQuantita6.Location = new System.Drawing.Point(598, 21);
            numQuantita6.Name = "numQuantita6";
            numQuantita6.Size = new System.Drawing.Size(69, 20);
            numQuantita6.TabIndex = 22;

            lblQuantita6.AutoSize = true;
            lblQuantita6.Location = new System.Drawing.Point(404, 24);
            lblQuantita6.Name = "lblQuantita6";
            lblQuantita6.Size = new System.Drawing.Size(122, 13);
            lblQuantita6.TabIndex = 14;
            lblQuantita6.Text = "Quantità totale";

            cmbAusilio6.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbAusilio6.FormattingEnabled = true;
            cmbAusilio6.Location = new System.Drawing.Point(64, 20);
            cmbAusilio6.Name = "cmbAusilio6";
            cmbAusilio6.Size = new System.Drawing.Size(318, 21);
            cmbAusilio6.TabIndex = 13;

            lblAusilio6.AutoSize = true;
            lblAusilio6.Location = new System.Drawing.Point(12, 23);
            lblAusilio6.Name = "lblAusilio6";
            lblAusilio6.Size = new System.Drawing.Size(37, 13);
            lblAusilio6.TabIndex = 12;
            lblAusilio6.Text = "Ausilio";

            grpComandi.Controls.Add(btnInvia);
            grpComandi.Location = new System.Drawing.Point(3, 714);
            grpComandi.Name = "grpComandi";
            grpComandi.Size = new System.Drawing.Size(780, 51);
            grpComandi.TabIndex = 24;
            grpComandi.TabStop = false;

            btnInvia.Location = new System.Drawing.Point(657, 19);
            btnInvia.Name = "btnInvia";
            btnInvia.Size = new System.Drawing.Size(114, 23);
            btnInvia.TabIndex = 0;
            btnInvia.Text = "Invia piano";
            btnInvia.UseVisualStyleBackColor = true;
            btnInvia.Click += new EventHandler(OnInviaClick);

            this.AutoSize = true;
            ClientSize = new System.Drawing.Size(792, 774);
            this.Controls.Add(mainPanel);
            this.Name = "frmPresidiDiabeticiExtra";
            this.Text = "Presidi diabetici";
            mainPanel.ResumeLayout(false);
            grpAcquisizione.ResumeLayout(false);
            grpAcquisizione.PerformLayout();
            grpSpecialista.ResumeLayout(false);
            grpSpecialista.PerformLayout();
            grpPiano.ResumeLayout(false);
            grpPiano.PerformLayout();
            ((ISupportInitialize)numDurataPrescrizione).EndInit();
            grpAusili.ResumeLayout(false);
            grpAusili.PerformLayout();
            ausiliPanel.ResumeLayout(false);
            ausiliPanel.PerformLayout();
            grpAusilio1.ResumeLayout(false);
            grpAusilio1.PerformLayout();
            ((ISupportInitialize)numQuantita1).EndInit();
            grpAusilio3.ResumeLayout(false);
            grpAusilio3.PerformLayout();
            ((ISupportInitialize)numQuantita3).EndInit();
            grpAusilio4.ResumeLayout(false);
            grpAusilio4.PerformLayout();
            ((ISupportInitialize)numQuantita4).EndInit();
            grpAusilio2.ResumeLayout(false);
            grpAusilio2.PerformLayout();
            ((ISupportInitialize)numQuantita2).EndInit();
            grpAusilio5.ResumeLayout(false);
            grpAusilio5.PerformLayout();
            ((ISupportInitialize)numQuantita5).EndInit();
            grpAusilio6.ResumeLayout(false);
            grpAusilio6.PerformLayout();
            ((ISupportInitialize)numQuantita6).EndInit();
            grpComandi.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
