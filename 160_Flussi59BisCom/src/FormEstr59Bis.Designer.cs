// Added: the view of the form, written from the pieces' uses because the designer file is not in
// the repo. One control per thing; names that other pieces (versions) give to the same control are
// thin aliases at the end.
using System.Windows.Forms;

namespace Flussi59BisCom
{
    partial class FormEstr59Bis
    {
        private System.ComponentModel.IContainer components = null;

        private FlowLayoutPanel pnlPrincipale;
        private GroupBox daDate;
        private DateTimePicker dTStartExtraction, dTEndExtraction;
        private ComboBox cmbUser;
        private CheckBox chN59Bis, chPrelieviEsterni, chSoloDaTrasferire, chkExportMiWe, checkExportMonitoring, checkCestinati,
            Gr3eZLyqJc, APtehe96Ol, wiG7olHcDM, chkSoloSelezionati, chkOpzioni;
        private Panel pnlOpzioni;
        private RadioButton rbtnSpontanei, rbntSimulati;
        private Button ExtractButton, AnnullaButton, btnVerifica, btnEsegui, btnDecifraCf, btnEsitoFlussi, syntheticOutcomeButton,
            infoBtnB, jNU7LwUKQS, VaGeJWEq0g, ACfet65bNH;
        private Label pkNHfnNRC5;
        private TabControl tabControl1;
        private TabPage tabAssistiti, tabRicoveri, tabPrelievi59Bis, tabPrelievi59Bis2, tabPPIP, tabPDTA59Bis, tabIntegrazioni,
            tabCestinati59Bis, tabTrasInvio, tabPdta3, tabPdta15;
        private DataGridView TNptlR35X5, CFTt5DFofA, YEKtDSeMZX, XUHtXDX6b4, NNmtzoOxML, dgvVisite, infoBtnA,
            dataGridView1, dgvVerifiche, dgvSegnalazioni, dgvPdta, dgvDiabetePdta, dgvBpcoPdta, dgvTaoNao, dgvScompensi,
            dgvPdta15, dgvDiabete15, dgvBpco15, dgvTao15, dgvScompenso15;
        private BindingSource oPgeskxgqh, UPttuw2QJu, iuAtAOuE9X, P0lexho5o4, chOtx7NAqO, ojaeKUXbdZ, CexH3PZU3b, oypHvArELM,
            HKkHrNyclP, H2CHooV4S9, HNkJVkaAx0, QubJQE9I5R, iEhHaDbmWU, sfKJccGpYl, JTYJFQM5ZZ, TW3JrLgbPT,
            bndPresenti, bndVerifiche, bsPdta3, bsDiabetePdta, bsBpcoPdta, bsTaoNao, bsScompensi,
            bsPdta15, bsDiabete15, bsBpco15, bsTao15, bsScompenso15;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            BindingSource Bs() => new BindingSource(this.components);
            oPgeskxgqh = Bs(); UPttuw2QJu = Bs(); iuAtAOuE9X = Bs(); P0lexho5o4 = Bs(); chOtx7NAqO = Bs(); ojaeKUXbdZ = Bs();
            CexH3PZU3b = Bs(); oypHvArELM = Bs(); HKkHrNyclP = Bs(); H2CHooV4S9 = Bs(); HNkJVkaAx0 = Bs(); QubJQE9I5R = Bs();
            iEhHaDbmWU = Bs(); sfKJccGpYl = Bs(); JTYJFQM5ZZ = Bs(); TW3JrLgbPT = Bs();
            bndPresenti = Bs(); bndVerifiche = Bs(); bsPdta3 = Bs(); bsDiabetePdta = Bs(); bsBpcoPdta = Bs(); bsTaoNao = Bs();
            bsScompensi = Bs(); bsPdta15 = Bs(); bsDiabete15 = Bs(); bsBpco15 = Bs(); bsTao15 = Bs(); bsScompenso15 = Bs();

            // Top panel: period, user, options and buttons.
            this.pnlPrincipale = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            this.dTStartExtraction = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
            this.dTEndExtraction = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 110 };
            this.daDate = new GroupBox { Text = "Periodo", Width = 250, Height = 50 };
            this.dTStartExtraction.Location = new System.Drawing.Point(6, 19);
            this.dTEndExtraction.Location = new System.Drawing.Point(126, 19);
            this.daDate.Controls.AddRange(new Control[] { this.dTStartExtraction, this.dTEndExtraction });
            this.cmbUser = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
            CheckBox Chk(string text) => new CheckBox { Text = text, AutoSize = true };
            this.chN59Bis = Chk("N59Bis"); this.chPrelieviEsterni = Chk("Prelievi esterni"); this.chSoloDaTrasferire = Chk("Solo da trasferire");
            this.chkExportMiWe = Chk("Export"); this.checkExportMonitoring = Chk("Monitoraggio"); this.checkCestinati = Chk("Cestinati");
            this.Gr3eZLyqJc = Chk("Curante"); this.APtehe96Ol = Chk("Curante 2"); this.wiG7olHcDM = Chk("Filtra esportati");
            this.chkSoloSelezionati = Chk("Solo selezionati"); this.chkOpzioni = Chk("Opzioni");
            this.rbtnSpontanei = new RadioButton { Text = "Spontanei", AutoSize = true, Checked = true, Location = new System.Drawing.Point(3, 3) };
            this.rbntSimulati = new RadioButton { Text = "Simulati", AutoSize = true, Location = new System.Drawing.Point(100, 3) };
            this.pnlOpzioni = new Panel { Width = 190, Height = 26, Enabled = false };
            this.pnlOpzioni.Controls.AddRange(new Control[] { this.rbtnSpontanei, this.rbntSimulati });
            Button Btn(string text) => new Button { Text = text, AutoSize = true };
            this.ExtractButton = Btn("Estrai"); this.AnnullaButton = Btn("Esci"); this.btnVerifica = Btn("Verifica");
            this.btnEsegui = Btn("Esegui"); this.btnDecifraCf = Btn("Decifra CF"); this.btnEsitoFlussi = Btn("Esito flussi");
            this.syntheticOutcomeButton = Btn("Esito"); this.infoBtnB = Btn("Info"); this.jNU7LwUKQS = Btn("Stampa");
            this.VaGeJWEq0g = Btn("Invia"); this.ACfet65bNH = Btn("Salva");
            this.pkNHfnNRC5 = new Label { AutoSize = true, Visible = false };
            this.pnlPrincipale.Controls.AddRange(new Control[] { this.daDate, this.cmbUser, this.chN59Bis, this.chPrelieviEsterni,
                this.chSoloDaTrasferire, this.chkExportMiWe, this.checkExportMonitoring, this.checkCestinati, this.Gr3eZLyqJc,
                this.APtehe96Ol, this.wiG7olHcDM, this.chkSoloSelezionati, this.chkOpzioni, this.pnlOpzioni, this.ExtractButton,
                this.btnVerifica, this.btnEsegui, this.jNU7LwUKQS, this.VaGeJWEq0g, this.ACfet65bNH, this.btnDecifraCf,
                this.btnEsitoFlussi, this.syntheticOutcomeButton, this.infoBtnB, this.AnnullaButton, this.pkNHfnNRC5 });

            // One page per tab the code names, each with its grid docked.
            this.tabControl1 = new TabControl { Dock = DockStyle.Fill };
            TabPage Page(string text) { TabPage p = new TabPage(text); this.tabControl1.TabPages.Add(p); return p; }
            this.tabAssistiti = Page("Assistiti"); this.tabRicoveri = Page("Ricoveri"); this.tabPrelievi59Bis = Page("Prelievi");
            this.tabPrelievi59Bis2 = Page("Prelievi 2"); this.tabPPIP = Page("PPIP"); this.tabPDTA59Bis = Page("PDTA");
            this.tabIntegrazioni = Page("Integrazioni"); this.tabCestinati59Bis = Page("Cestinati"); this.tabTrasInvio = Page("Invio");
            this.tabPdta3 = Page("PDTA3"); this.tabPdta15 = Page("PDTA15");
            DataGridView Grid(Control parent, BindingSource source, DockStyle dock = DockStyle.Fill)
            {
                DataGridView g = new DataGridView { Dock = dock, ReadOnly = true, AllowUserToAddRows = false, Height = 150,
                    SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false, DataSource = source };
                parent.Controls.Add(g);
                g.BringToFront();
                return g;
            }
            this.TNptlR35X5 = Grid(this.tabAssistiti, this.oPgeskxgqh);
            this.YEKtDSeMZX = Grid(this.tabRicoveri, this.UPttuw2QJu);
            this.CFTt5DFofA = Grid(this.tabPrelievi59Bis, this.iuAtAOuE9X);
            this.dgvVisite = Grid(this.tabPrelievi59Bis2, this.P0lexho5o4);
            this.XUHtXDX6b4 = Grid(this.tabPPIP, this.chOtx7NAqO);
            // The detail grids of a pathway row sit side by side under it.
            TableLayoutPanel Strip(TabPage page, int n)
            {
                TableLayoutPanel t = new TableLayoutPanel { Dock = DockStyle.Bottom, Height = 160, ColumnCount = n };
                for (int i = 0; i < n; i++) t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / n));
                page.Controls.Add(t);
                return t;
            }
            this.NNmtzoOxML = Grid(this.tabPDTA59Bis, this.ojaeKUXbdZ);
            this.infoBtnA = Grid(this.tabIntegrazioni, null);
            this.dgvVerifiche = Grid(this.tabTrasInvio, this.bndVerifiche, DockStyle.Bottom);
            this.dgvSegnalazioni = Grid(this.tabTrasInvio, null, DockStyle.Bottom);
            this.dataGridView1 = Grid(this.tabTrasInvio, this.bndPresenti);
            TableLayoutPanel strip = Strip(this.tabPdta3, 4);
            this.dgvDiabetePdta = Grid(strip, this.bsDiabetePdta);
            this.dgvBpcoPdta = Grid(strip, this.bsBpcoPdta);
            this.dgvTaoNao = Grid(strip, this.bsTaoNao);
            this.dgvScompensi = Grid(strip, this.bsScompensi);
            this.dgvPdta = Grid(this.tabPdta3, this.bsPdta3);
            strip = Strip(this.tabPdta15, 4);
            this.dgvDiabete15 = Grid(strip, this.bsDiabete15);
            this.dgvBpco15 = Grid(strip, this.bsBpco15);
            this.dgvTao15 = Grid(strip, this.bsTao15);
            this.dgvScompenso15 = Grid(strip, this.bsScompenso15);
            this.dgvPdta15 = Grid(this.tabPdta15, this.bsPdta15);
            // Columns the handlers read by name; the other columns are generated from the bound items.
            void Col(DataGridView g, string name, string property, bool visible = true) =>
                g.Columns.Add(new DataGridViewTextBoxColumn { Name = name, DataPropertyName = property, HeaderText = property, Visible = visible });
            Col(this.dataGridView1, "colErrore", "Errore"); Col(this.dataGridView1, "colTipoErrore", "TipoErrore");
            Col(this.dataGridView1, "colDescErrore", "DescErrore");
            Col(this.YEKtDSeMZX, "IdEsa", "IdPaziente", false);
            Col(this.dgvPdta, "IdEsaPdta", "CodicePaziente", false); Col(this.dgvPdta15, "IdEsaPdta15", "CodicePaziente", false);

            // Handlers the pieces define and do not wire themselves.
            this.Load += this.FormEstr59Bis_Load;
            this.FormClosing += this.FormEstr59Bis_FormClosing;
            this.FormClosed += this.FormEstr59Bis_FormClosed;
            this.pnlPrincipale.Paint += this.pnlPrincipale_Paint;
            this.dTStartExtraction.ValueChanged += this.Controllo_Changed;
            this.dTEndExtraction.ValueChanged += this.Controllo_Changed;
            // Load leaves extraction disabled "until a period is chosen": choosing a date enables it.
            this.dTStartExtraction.ValueChanged += (s, e) => this.ExtractButton.Enabled = true;
            this.dTEndExtraction.ValueChanged += (s, e) => this.ExtractButton.Enabled = true;
            this.chkOpzioni.CheckedChanged += this.chkOpzioni_CheckedChanged;
            this.chkSoloSelezionati.CheckedChanged += this.CheckUncChanged;
            this.ExtractButton.Click += this.BtnX5OK_Click;
            this.AnnullaButton.Click += this.BtnEsciClicked;
            this.btnVerifica.Click += this.BtnVerificaClicked;
            this.btnEsegui.Click += this.btnEsegui_Click;
            this.btnDecifraCf.Click += this.btnDecifraCf_Click;
            this.btnEsitoFlussi.Click += this.btnEsitoFlussi_Click;
            this.infoBtnB.Click += this.Pulsante_Click;
            this.YEKtDSeMZX.SelectionChanged += this.dgvRicoveri_SelectionChanged;
            this.YEKtDSeMZX.CellContentClick += this.dgvRicoveri_CellContentClick;
            this.dataGridView1.Paint += this.m_dgv_Paint;
            this.dataGridView1.CellFormatting += this.m_dgv_CellFormatting;
            this.dgvVerifiche.CellFormatting += this.DataGridView1_CellFormattingVerificheSimulazioneInvio;
            this.dgvSegnalazioni.CellClick += this.dgvSegnalazioni_CellClick;
            this.dgvPdta.SelectionChanged += this.dgvPdta_SelectionChanged;
            this.dgvPdta.CellContentClick += this.dgvPdta_CellContentClick;
            this.dgvPdta.CellFormatting += this.dgvList_CellFormatting;
            this.dgvPdta15.SelectionChanged += this.dgvPdta15_SelectionChanged;
            this.dgvPdta15.CellContentClick += this.dgvPdta15_CellContentClick;
            this.dgvPdta15.CellFormatting += this.dgvList_CellFormattingPdta15;

            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.pnlPrincipale);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Estrazione 59 bis";
        }

        // The same controls under the names other pieces give them.
        private ComboBox Qr5ebjLJIm => cmbUser;
        private TabControl DIBtgU3xMY => tabControl1;
        private TabPage qmOtokDNPG => tabPDTA59Bis;
        private DateTimePicker dtpDataInizio => dTStartExtraction;
        private DateTimePicker dtp_inizioPeriodo => dTStartExtraction;
        private DateTimePicker SCBeNOFIPQ => dTStartExtraction;
        private DateTimePicker dtpDataFine => dTEndExtraction;
        private DateTimePicker dtp_finePeriodo => dTEndExtraction;
        private DateTimePicker g9DemLeo8X => dTEndExtraction;
        private DataGridView dgvRicoveri => YEKtDSeMZX;
        private BindingSource bsAssistiti => oPgeskxgqh;
        private BindingSource bsVisite => P0lexho5o4;
        private BindingSource bsRicoveri => UPttuw2QJu;
        private BindingSource bsPpip => chOtx7NAqO;
        private BindingSource bsPdta => ojaeKUXbdZ;
    }
}
