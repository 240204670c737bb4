namespace ControlManager
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.miConfigurazione = new System.Windows.Forms.ToolStripMenuItem();
            this.miConnettivita = new System.Windows.Forms.ToolStripMenuItem();
            this.miAccessoRemoto = new System.Windows.Forms.ToolStripMenuItem();
            this.miModalitaPortatile = new System.Windows.Forms.ToolStripMenuItem();
            this.miRemoteReplicationSystem = new System.Windows.Forms.ToolStripMenuItem();
            this.rRSLocaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miManutenzione = new System.Windows.Forms.ToolStripMenuItem();
            this.miUtilita = new System.Windows.Forms.ToolStripMenuItem();
            this.miAdminTools = new System.Windows.Forms.ToolStripMenuItem();
            this.miWindowsFirewall = new System.Windows.Forms.ToolStripMenuItem();
            this.miNetworkConnections = new System.Windows.Forms.ToolStripMenuItem();
            this.miOdbcAd32 = new System.Windows.Forms.ToolStripMenuItem();
            this.miRegedit = new System.Windows.Forms.ToolStripMenuItem();
            this.miStampanti = new System.Windows.Forms.ToolStripMenuItem();
            this.miUtentiWindows = new System.Windows.Forms.ToolStripMenuItem();
            this.miVerificaEsclusioniAntivirus = new System.Windows.Forms.ToolStripMenuItem();
            this.gestioneLogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miInformazioni = new System.Windows.Forms.ToolStripMenuItem();
            this.visioneErrorelogToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.informazioniInstallazioneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miVersioneSchemaPostgresql = new System.Windows.Forms.ToolStripMenuItem();
            this.miInfoSchemaPostgresql = new System.Windows.Forms.ToolStripMenuItem();
            this.miAggiornamentoDisponibile = new System.Windows.Forms.ToolStripMenuItem();
            this.miAggiornaSchemaPosgresql = new System.Windows.Forms.ToolStripMenuItem();
            this.miGestioneArchivi = new System.Windows.Forms.ToolStripMenuItem();
            this.miBackupPstgres = new System.Windows.Forms.ToolStripMenuItem();
            this.miBackupScheduler = new System.Windows.Forms.ToolStripMenuItem();
            this.miBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.miRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.miBackupMillewin = new System.Windows.Forms.ToolStripMenuItem();
            this.miSalvataggioSenzaAllegati = new System.Windows.Forms.ToolStripMenuItem();
            this.salvataggioCompletoConAllegatiToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.salvataggioDeiTestiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.salvataggioPazientiDiUnUtenteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ripristinoToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ripristinoAllegatiToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.miProntuario = new System.Windows.Forms.ToolStripMenuItem();
            this.miAggiornaDaInternet = new System.Windows.Forms.ToolStripMenuItem();
            this.miAggiornaTabDaInternet = new System.Windows.Forms.ToolStripMenuItem();
            this.miImpostaRegistryKey = new System.Windows.Forms.ToolStripMenuItem();
            this.sincronizzazioneCloudToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ConfiguraCloudToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.miInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.miAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mainMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miConfigurazione,
            this.miManutenzione,
            this.miGestioneArchivi,
            this.sincronizzazioneCloudToolStripMenuItem,
            this.miInfo});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.mainMenu.Size = new System.Drawing.Size(784, 24);
            this.mainMenu.TabIndex = 1;
            this.mainMenu.Text = "menuStrip1";
            // 
            // miConfigurazione
            // 
            this.miConfigurazione.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miConnettivita,
            this.miRemoteReplicationSystem});
            this.miConfigurazione.Name = "miConfigurazione";
            this.miConfigurazione.Size = new System.Drawing.Size(100, 20);
            this.miConfigurazione.Text = "Configurazione";
            // 
            // miConnettivita
            // 
            this.miConnettivita.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAccessoRemoto,
            this.miModalitaPortatile});
            this.miConnettivita.Name = "miConnettivita";
            this.miConnettivita.Size = new System.Drawing.Size(218, 22);
            this.miConnettivita.Text = "Connettività";
            // 
            // miAccessoRemoto
            // 
            this.miAccessoRemoto.Name = "miAccessoRemoto";
            this.miAccessoRemoto.Size = new System.Drawing.Size(168, 22);
            this.miAccessoRemoto.Text = "Accesso Remoto";
            this.miAccessoRemoto.Click += new System.EventHandler(this.miAccessoRemoto_Click);
            // 
            // miModalitaPortatile
            // 
            this.miModalitaPortatile.Name = "miModalitaPortatile";
            this.miModalitaPortatile.Size = new System.Drawing.Size(168, 22);
            this.miModalitaPortatile.Text = "Modalità Portatile";
            this.miModalitaPortatile.Click += new System.EventHandler(this.miModalitaPortatile_Click);
            // 
            // miRemoteReplicationSystem
            // 
            this.miRemoteReplicationSystem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rRSLocaleToolStripMenuItem});
            this.miRemoteReplicationSystem.Name = "miRemoteReplicationSystem";
            this.miRemoteReplicationSystem.Size = new System.Drawing.Size(218, 22);
            this.miRemoteReplicationSystem.Text = "Remote Replication System";
            // 
            // rRSLocaleToolStripMenuItem
            // 
            this.rRSLocaleToolStripMenuItem.Name = "rRSLocaleToolStripMenuItem";
            this.rRSLocaleToolStripMenuItem.Size = new System.Drawing.Size(131, 22);
            this.rRSLocaleToolStripMenuItem.Text = "RRS Locale";
            this.rRSLocaleToolStripMenuItem.Click += new System.EventHandler(this.rRSLocaleToolStripMenuItem_Click);
            // 
            // miManutenzione
            // 
            this.miManutenzione.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miUtilita,
            this.miInformazioni,
            this.miVersioneSchemaPostgresql});
            this.miManutenzione.Name = "miManutenzione";
            this.miManutenzione.Size = new System.Drawing.Size(95, 20);
            this.miManutenzione.Text = "Manutenzione";
            // 
            // miUtilita
            // 
            this.miUtilita.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAdminTools,
            this.miWindowsFirewall,
            this.miNetworkConnections,
            this.miOdbcAd32,
            this.miRegedit,
            this.miStampanti,
            this.miUtentiWindows,
            this.miVerificaEsclusioniAntivirus,
            this.gestioneLogToolStripMenuItem});
            this.miUtilita.Name = "miUtilita";
            this.miUtilita.Size = new System.Drawing.Size(174, 22);
            this.miUtilita.Text = "Utilità";
            // 
            // miAdminTools
            // 
            this.miAdminTools.Name = "miAdminTools";
            this.miAdminTools.Size = new System.Drawing.Size(217, 22);
            this.miAdminTools.Text = "Admin Tools";
            this.miAdminTools.Click += new System.EventHandler(this.miAdminTools_Click);
            // 
            // miWindowsFirewall
            // 
            this.miWindowsFirewall.Name = "miWindowsFirewall";
            this.miWindowsFirewall.Size = new System.Drawing.Size(217, 22);
            this.miWindowsFirewall.Text = "Windows Firewall";
            this.miWindowsFirewall.Click += new System.EventHandler(this.miWindowsFirewall_Click);
            // 
            // miNetworkConnections
            // 
            this.miNetworkConnections.Name = "miNetworkConnections";
            this.miNetworkConnections.Size = new System.Drawing.Size(217, 22);
            this.miNetworkConnections.Text = "Network connections";
            this.miNetworkConnections.Click += new System.EventHandler(this.miNetworkConnections_Click);
            // 
            // miOdbcAd32
            // 
            this.miOdbcAd32.Name = "miOdbcAd32";
            this.miOdbcAd32.Size = new System.Drawing.Size(217, 22);
            this.miOdbcAd32.Text = "OdbcAd32";
            this.miOdbcAd32.Click += new System.EventHandler(this.miOdbcAd32_Click);
            // 
            // miRegedit
            // 
            this.miRegedit.Name = "miRegedit";
            this.miRegedit.Size = new System.Drawing.Size(217, 22);
            this.miRegedit.Text = "Regedit";
            this.miRegedit.Click += new System.EventHandler(this.miRegedit_Click);
            // 
            // miStampanti
            // 
            this.miStampanti.Name = "miStampanti";
            this.miStampanti.Size = new System.Drawing.Size(217, 22);
            this.miStampanti.Text = "Stampanti";
            this.miStampanti.Click += new System.EventHandler(this.miStampanti_Click);
            // 
            // miUtentiWindows
            // 
            this.miUtentiWindows.Name = "miUtentiWindows";
            this.miUtentiWindows.Size = new System.Drawing.Size(217, 22);
            this.miUtentiWindows.Text = "Utenti Windows";
            this.miUtentiWindows.Click += new System.EventHandler(this.miUtentiWindows_Click);
            // 
            // miVerificaEsclusioniAntivirus
            // 
            this.miVerificaEsclusioniAntivirus.Name = "miVerificaEsclusioniAntivirus";
            this.miVerificaEsclusioniAntivirus.Size = new System.Drawing.Size(217, 22);
            this.miVerificaEsclusioniAntivirus.Text = "Verifica Esclusioni Antivirus";
            this.miVerificaEsclusioniAntivirus.Click += new System.EventHandler(this.verificaEsclusioniAntivirusToolStripMenuItem_Click);
            // 
            // gestioneLogToolStripMenuItem
            // 
            this.gestioneLogToolStripMenuItem.Name = "gestioneLogToolStripMenuItem";
            this.gestioneLogToolStripMenuItem.Size = new System.Drawing.Size(217, 22);
            this.gestioneLogToolStripMenuItem.Text = "Gestione Log";
            this.gestioneLogToolStripMenuItem.Click += new System.EventHandler(this.gestioneLogToolStripMenuItem_Click);
            // 
            // miInformazioni
            // 
            this.miInformazioni.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.visioneErrorelogToolStripMenuItem,
            this.informazioniInstallazioneToolStripMenuItem});
            this.miInformazioni.Name = "miInformazioni";
            this.miInformazioni.Size = new System.Drawing.Size(174, 22);
            this.miInformazioni.Text = "Informazioni";
            // 
            // visioneErrorelogToolStripMenuItem
            // 
            this.visioneErrorelogToolStripMenuItem.Name = "visioneErrorelogToolStripMenuItem";
            this.visioneErrorelogToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.visioneErrorelogToolStripMenuItem.Text = "Visione Errore.log";
            this.visioneErrorelogToolStripMenuItem.Click += new System.EventHandler(this.visioneErrorelogToolStripMenuItem_Click);
            // 
            // informazioniInstallazioneToolStripMenuItem
            // 
            this.informazioniInstallazioneToolStripMenuItem.Name = "informazioniInstallazioneToolStripMenuItem";
            this.informazioniInstallazioneToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
            this.informazioniInstallazioneToolStripMenuItem.Text = "Informazioni Installazione";
            this.informazioniInstallazioneToolStripMenuItem.Click += new System.EventHandler(this.informazioniInstallazioneToolStripMenuItem_Click);
            // 
            // miVersioneSchemaPostgresql
            // 
            this.miVersioneSchemaPostgresql.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miInfoSchemaPostgresql,
            this.miAggiornamentoDisponibile});
            this.miVersioneSchemaPostgresql.Name = "miVersioneSchemaPostgresql";
            this.miVersioneSchemaPostgresql.Size = new System.Drawing.Size(174, 22);
            this.miVersioneSchemaPostgresql.Text = "Schema Postgresql";
            // 
            // miInfoSchemaPostgresql
            // 
            this.miInfoSchemaPostgresql.Name = "miInfoSchemaPostgresql";
            this.miInfoSchemaPostgresql.Size = new System.Drawing.Size(243, 22);
            this.miInfoSchemaPostgresql.Text = "Versione";
            // 
            // miAggiornamentoDisponibile
            // 
            this.miAggiornamentoDisponibile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAggiornaSchemaPosgresql});
            this.miAggiornamentoDisponibile.Name = "miAggiornamentoDisponibile";
            this.miAggiornamentoDisponibile.Size = new System.Drawing.Size(243, 22);
            this.miAggiornamentoDisponibile.Text = "Aggiornamento non disponibile";
            // 
            // miAggiornaSchemaPosgresql
            // 
            this.miAggiornaSchemaPosgresql.Name = "miAggiornaSchemaPosgresql";
            this.miAggiornaSchemaPosgresql.Size = new System.Drawing.Size(168, 22);
            this.miAggiornaSchemaPosgresql.Text = "Aggiorna Schema";
            this.miAggiornaSchemaPosgresql.Click += new System.EventHandler(this.miAggiornaSchemaPosgresql_Click);
            // 
            // miGestioneArchivi
            // 
            this.miGestioneArchivi.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miBackupPstgres,
            this.miBackupMillewin,
            this.miProntuario,
            this.miImpostaRegistryKey});
            this.miGestioneArchivi.Name = "miGestioneArchivi";
            this.miGestioneArchivi.Size = new System.Drawing.Size(105, 20);
            this.miGestioneArchivi.Text = "Gestione Archivi";
            // 
            // miBackupPstgres
            // 
            this.miBackupPstgres.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miBackupScheduler,
            this.miBackup,
            this.miRestore});
            this.miBackupPstgres.Name = "miBackupPstgres";
            this.miBackupPstgres.Size = new System.Drawing.Size(196, 22);
            this.miBackupPstgres.Text = "Backup Postgresql";
            // 
            // miBackupScheduler
            // 
            this.miBackupScheduler.Name = "miBackupScheduler";
            this.miBackupScheduler.Size = new System.Drawing.Size(168, 22);
            this.miBackupScheduler.Text = "Backup Scheduler";
            this.miBackupScheduler.Click += new System.EventHandler(this.miBackupScheduler_Click);
            // 
            // miBackup
            // 
            this.miBackup.Name = "miBackup";
            this.miBackup.Size = new System.Drawing.Size(168, 22);
            this.miBackup.Text = "Backup";
            this.miBackup.Click += new System.EventHandler(this.miBackup_Click);
            // 
            // miRestore
            // 
            this.miRestore.Name = "miRestore";
            this.miRestore.Size = new System.Drawing.Size(168, 22);
            this.miRestore.Text = "Restore";
            this.miRestore.Click += new System.EventHandler(this.miRestore_Click);
            // 
            // miBackupMillewin
            // 
            this.miBackupMillewin.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSalvataggioSenzaAllegati,
            this.salvataggioCompletoConAllegatiToolStripMenuItem2,
            this.salvataggioDeiTestiToolStripMenuItem1,
            this.salvataggioPazientiDiUnUtenteToolStripMenuItem1,
            this.ripristinoToolStripMenuItem1,
            this.ripristinoAllegatiToolStripMenuItem1});
            this.miBackupMillewin.Name = "miBackupMillewin";
            this.miBackupMillewin.Size = new System.Drawing.Size(196, 22);
            this.miBackupMillewin.Text = "Backup Millewin";
            // 
            // miSalvataggioSenzaAllegati
            // 
            this.miSalvataggioSenzaAllegati.Name = "miSalvataggioSenzaAllegati";
            this.miSalvataggioSenzaAllegati.Size = new System.Drawing.Size(262, 22);
            this.miSalvataggioSenzaAllegati.Text = "Salvataggio completo senza allegati";
            this.miSalvataggioSenzaAllegati.Click += new System.EventHandler(this.miSalvataggioSenzaAllegati_Click);
            // 
            // salvataggioCompletoConAllegatiToolStripMenuItem2
            // 
            this.salvataggioCompletoConAllegatiToolStripMenuItem2.Name = "salvataggioCompletoConAllegatiToolStripMenuItem2";
            this.salvataggioCompletoConAllegatiToolStripMenuItem2.Size = new System.Drawing.Size(262, 22);
            this.salvataggioCompletoConAllegatiToolStripMenuItem2.Text = "Salvataggio completo con allegati";
            this.salvataggioCompletoConAllegatiToolStripMenuItem2.Click += new System.EventHandler(this.salvataggioCompletoConAllegatiToolStripMenuItem2_Click);
            // 
            // salvataggioDeiTestiToolStripMenuItem1
            // 
            this.salvataggioDeiTestiToolStripMenuItem1.Name = "salvataggioDeiTestiToolStripMenuItem1";
            this.salvataggioDeiTestiToolStripMenuItem1.Size = new System.Drawing.Size(262, 22);
            this.salvataggioDeiTestiToolStripMenuItem1.Text = "Salvataggio dei testi";
            this.salvataggioDeiTestiToolStripMenuItem1.Click += new System.EventHandler(this.salvataggioDeiTestiToolStripMenuItem1_Click);
            // 
            // salvataggioPazientiDiUnUtenteToolStripMenuItem1
            // 
            this.salvataggioPazientiDiUnUtenteToolStripMenuItem1.Name = "salvataggioPazientiDiUnUtenteToolStripMenuItem1";
            this.salvataggioPazientiDiUnUtenteToolStripMenuItem1.Size = new System.Drawing.Size(262, 22);
            this.salvataggioPazientiDiUnUtenteToolStripMenuItem1.Text = "Salvataggio pazienti di un utente";
            this.salvataggioPazientiDiUnUtenteToolStripMenuItem1.Click += new System.EventHandler(this.salvataggioPazientiDiUnUtenteToolStripMenuItem1_Click);
            // 
            // ripristinoToolStripMenuItem1
            // 
            this.ripristinoToolStripMenuItem1.Name = "ripristinoToolStripMenuItem1";
            this.ripristinoToolStripMenuItem1.Size = new System.Drawing.Size(262, 22);
            this.ripristinoToolStripMenuItem1.Text = "Ripristino";
            this.ripristinoToolStripMenuItem1.Click += new System.EventHandler(this.ripristinoToolStripMenuItem1_Click);
            // 
            // ripristinoAllegatiToolStripMenuItem1
            // 
            this.ripristinoAllegatiToolStripMenuItem1.Name = "ripristinoAllegatiToolStripMenuItem1";
            this.ripristinoAllegatiToolStripMenuItem1.Size = new System.Drawing.Size(262, 22);
            this.ripristinoAllegatiToolStripMenuItem1.Text = "Ripristino allegati";
            this.ripristinoAllegatiToolStripMenuItem1.Click += new System.EventHandler(this.ripristinoAllegatiToolStripMenuItem1_Click);
            // 
            // miProntuario
            // 
            this.miProntuario.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAggiornaDaInternet,
            this.miAggiornaTabDaInternet});
            this.miProntuario.Name = "miProntuario";
            this.miProntuario.Size = new System.Drawing.Size(196, 22);
            this.miProntuario.Text = "Prontuario";
            // 
            // miAggiornaDaInternet
            // 
            this.miAggiornaDaInternet.Name = "miAggiornaDaInternet";
            this.miAggiornaDaInternet.Size = new System.Drawing.Size(255, 22);
            this.miAggiornaDaInternet.Text = "Aggiornamento da Internet";
            this.miAggiornaDaInternet.Click += new System.EventHandler(this.miAggiornaDaInternet_Click);
            // 
            // miAggiornaTabDaInternet
            // 
            this.miAggiornaTabDaInternet.Name = "miAggiornaTabDaInternet";
            this.miAggiornaTabDaInternet.Size = new System.Drawing.Size(255, 22);
            this.miAggiornaTabDaInternet.Text = "Tabelle aggiornamento da Internet";
            this.miAggiornaTabDaInternet.Click += new System.EventHandler(this.miAggiornaTabDaInternet_Click);
            // 
            // miImpostaRegistryKey
            // 
            this.miImpostaRegistryKey.Name = "miImpostaRegistryKey";
            this.miImpostaRegistryKey.Size = new System.Drawing.Size(196, 22);
            this.miImpostaRegistryKey.Text = "Postgresql Registry Key";
            this.miImpostaRegistryKey.Click += new System.EventHandler(this.miImpostaRegistryKey_Click);
            // 
            // sincronizzazioneCloudToolStripMenuItem
            // 
            this.sincronizzazioneCloudToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ConfiguraCloudToolStripMenuItem});
            this.sincronizzazioneCloudToolStripMenuItem.Name = "sincronizzazioneCloudToolStripMenuItem";
            this.sincronizzazioneCloudToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.sincronizzazioneCloudToolStripMenuItem.Text = "Millecloud";
            // 
            // ConfiguraCloudToolStripMenuItem
            // 
            this.ConfiguraCloudToolStripMenuItem.Name = "ConfiguraCloudToolStripMenuItem";
            this.ConfiguraCloudToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this.ConfiguraCloudToolStripMenuItem.Text = "Configura Millecloud";
            this.ConfiguraCloudToolStripMenuItem.Click += new System.EventHandler(this.ConfiguraCloudToolStripMenuItem_Click);
            // 
            // miInfo
            // 
            this.miInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAbout});
            this.miInfo.Name = "miInfo";
            this.miInfo.Size = new System.Drawing.Size(24, 20);
            this.miInfo.Text = "?";
            // 
            // miAbout
            // 
            this.miAbout.Name = "miAbout";
            this.miAbout.Size = new System.Drawing.Size(150, 22);
            this.miAbout.Text = "Informazioni...";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenu;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Centrale di Controllo";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.MdiChildActivate += new System.EventHandler(this.frmMain_MdiChildActivate);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem miConfigurazione;
        private System.Windows.Forms.ToolStripMenuItem miConnettivita;
        private System.Windows.Forms.ToolStripMenuItem miAccessoRemoto;
        private System.Windows.Forms.ToolStripMenuItem miModalitaPortatile;
        private System.Windows.Forms.ToolStripMenuItem miRemoteReplicationSystem;
        private System.Windows.Forms.ToolStripMenuItem rRSLocaleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miManutenzione;
        private System.Windows.Forms.ToolStripMenuItem miUtilita;
        private System.Windows.Forms.ToolStripMenuItem miAdminTools;
        private System.Windows.Forms.ToolStripMenuItem miWindowsFirewall;
        private System.Windows.Forms.ToolStripMenuItem miNetworkConnections;
        private System.Windows.Forms.ToolStripMenuItem miOdbcAd32;
        private System.Windows.Forms.ToolStripMenuItem miRegedit;
        private System.Windows.Forms.ToolStripMenuItem miStampanti;
        private System.Windows.Forms.ToolStripMenuItem miUtentiWindows;
        private System.Windows.Forms.ToolStripMenuItem miInformazioni;
        private System.Windows.Forms.ToolStripMenuItem visioneErrorelogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miGestioneArchivi;
        private System.Windows.Forms.ToolStripMenuItem miBackupPstgres;
        private System.Windows.Forms.ToolStripMenuItem miBackupMillewin;
        private System.Windows.Forms.ToolStripMenuItem miProntuario;
        private System.Windows.Forms.ToolStripMenuItem miBackupScheduler;
        private System.Windows.Forms.ToolStripMenuItem miBackup;
        private System.Windows.Forms.ToolStripMenuItem miRestore;
        private System.Windows.Forms.ToolStripMenuItem miSalvataggioSenzaAllegati;
        private System.Windows.Forms.ToolStripMenuItem salvataggioCompletoConAllegatiToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem salvataggioDeiTestiToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem salvataggioPazientiDiUnUtenteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ripristinoToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem ripristinoAllegatiToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miAggiornaDaInternet;
        private System.Windows.Forms.ToolStripMenuItem miAggiornaTabDaInternet;
        private System.Windows.Forms.ToolStripMenuItem miInfo;
        private System.Windows.Forms.ToolStripMenuItem miAbout;
        private System.Windows.Forms.ToolStripMenuItem miVerificaEsclusioniAntivirus;
        private System.Windows.Forms.ToolStripMenuItem miImpostaRegistryKey;
        private System.Windows.Forms.ToolStripMenuItem informazioniInstallazioneToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miVersioneSchemaPostgresql;
        private System.Windows.Forms.ToolStripMenuItem miInfoSchemaPostgresql;
        private System.Windows.Forms.ToolStripMenuItem miAggiornamentoDisponibile;
        private System.Windows.Forms.ToolStripMenuItem miAggiornaSchemaPosgresql;
        private System.Windows.Forms.ToolStripMenuItem gestioneLogToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sincronizzazioneCloudToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ConfiguraCloudToolStripMenuItem;
    }
}
