namespace Inail {
    public class Page1 : System.Windows.Forms.UserControl {
        private Beans.Inail_CertificatoMedico certificato;
        private MillebridgeLogic logic;
        private static log4net.ILog log;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpLavoratore;
        private System.Windows.Forms.Label lblComuneNascita;
        private System.Windows.Forms.Label lblNazioneNascita;
        private System.Windows.Forms.ComboBox cmbNazioneNascita;
        private System.Windows.Forms.ComboBox cmbSesso;
        private System.Windows.Forms.Label lblSesso;
        private System.Windows.Forms.TextBox txtCodiceFiscale;
        private System.Windows.Forms.Label lblCodiceFiscale;
        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.TextBox txtCognome;
        private System.Windows.Forms.Label lblCognome;
        private System.Windows.Forms.Label lblDataNascita;
        private System.Windows.Forms.GroupBox grpDomicilio;
        private System.Windows.Forms.CheckBox chkNessunRecapito;
        private System.Windows.Forms.TextBox txtCellulare;
        private System.Windows.Forms.TextBox txtPrefissoCellulare;
        private System.Windows.Forms.Label lblCellulare;
        private System.Windows.Forms.TextBox txtTelefono;
        private System.Windows.Forms.TextBox txtPrefissoTelefono;
        private System.Windows.Forms.Label lblTelefono;
        private System.Windows.Forms.TextBox txtAsl;
        private System.Windows.Forms.Label lblAsl;
        private System.Windows.Forms.Label lblCap;
        private System.Windows.Forms.Label lblComuneDomicilio;
        private System.Windows.Forms.TextBox txtCivico;
        private System.Windows.Forms.Label lblCivico;
        private System.Windows.Forms.TextBox txtIndirizzo;
        private System.Windows.Forms.Label lblIndirizzo;
        private System.Windows.Forms.RadioButton rbEstero;
        private System.Windows.Forms.RadioButton rbItalia;
        private System.Windows.Forms.TextBox txtTitolo;
        private System.Windows.Forms.Label lblNazioneDomicilio;
        private System.Windows.Forms.GroupBox grpMedico;
        private System.Windows.Forms.Label lblFornitore;
        private System.Windows.Forms.TextBox txtCodiceFiscaleMedico;
        private System.Windows.Forms.Label lblCodiceFiscaleMedico;
        private System.Windows.Forms.TextBox txtNomeMedico;
        private System.Windows.Forms.Label lblNomeMedico;
        private System.Windows.Forms.TextBox txtCognomeMedico;
        private System.Windows.Forms.Label lblCognomeMedico;
        private System.Windows.Forms.TextBox txtFornitore;
        private System.Windows.Forms.TextBox txtComuneNascita;
        private System.Windows.Forms.Button btnCercaComuneNascita;
        private System.Windows.Forms.ComboBox cmbCap;
        private System.Windows.Forms.TextBox txtComuneDomicilio;
        private System.Windows.Forms.Button btnCercaComuneDomicilio;
        private System.Windows.Forms.TextBox txtNote;
        private System.Windows.Forms.ComboBox cmbNazioneDomicilio;
        private Inail.Controls.MyDateTimePicker dtpDataNascita;
        private System.Windows.Forms.TextBox txtIstatDomicilio;
        private System.Windows.Forms.Label lblIstatDomicilio;
        private System.Windows.Forms.TextBox txtIstatNascita;
        private System.Windows.Forms.Label lblIstatNascita;

        public Page1(System.Collections.Generic.List<Beans.NazioneCittadinanza> liNazioni, MillebridgeLogic l) {
            TmfXGblMHYafl1PQ0SI.mCANLHlsQ6nH9k51OGA.LIwI0yEHW9();
            InitializeComponent();
            logic = l;
            if (liNazioni.Count > 0) {
                cmbNazioneNascita.DataSource = new System.Windows.Forms.BindingSource(liNazioni, null);
                cmbNazioneNascita.DisplayMember = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(2072714780 ^ 1915288766 ^ 161738752);
                cmbNazioneNascita.ValueMember = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-183032076 + -64322498) ^ -247350910);
                cmbNazioneDomicilio.DataSource = new System.Windows.Forms.BindingSource(liNazioni, null);
                cmbNazioneDomicilio.DisplayMember = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~-1694562425 ^ 1694558938);
                cmbNazioneDomicilio.ValueMember = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1705606134 ^ -1742272613 ^ -40997155);
            }
        }

        public void SetCertificato(Beans.Inail_CertificatoMedico c) {
            certificato = c;
            txtCognome.Text = certificato.Lavoratore.Anagrafica.Cognome;
            txtNome.Text = certificato.Lavoratore.Anagrafica.Nome;
            txtCodiceFiscale.Text = certificato.Lavoratore.Anagrafica.CodiceFiscale;
            if (certificato.Lavoratore.Anagrafica.DataNascita.HasValue) {
                dtpDataNascita.Value = certificato.Lavoratore.Anagrafica.DataNascita.Value;
            }

            if (certificato.Lavoratore.Anagrafica.Sesso.HasValue) {
                if (certificato.Lavoratore.Anagrafica.Sesso.Value == Beans.FMType.F) {
                    cmbSesso.SelectedIndex = 1;
                } else if (certificato.Lavoratore.Anagrafica.Sesso.Value == Beans.FMType.M) {
                    cmbSesso.SelectedIndex = 0;
                }
            }

            if (!string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.DatiComunali.Nazione)) {
                try {
                    cmbNazioneNascita.SelectedValue = certificato.Lavoratore.Anagrafica.DatiComunali.Nazione;
                } catch (System.Exception ex) {
                    log.Warn(this, ex);
                }
            }

            if (!string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT)) {
                txtIstatNascita.Text = certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT;
                if (!string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.DatiComunali.NomeComune)) {
                    txtComuneNascita.Text = certificato.Lavoratore.Anagrafica.DatiComunali.NomeComune;
                } else {
                    try {
                        Eu.Teltaza.MilleCommons.Beans.ICity comune = logic.GetComuneFromIstat(certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT);
                        if (comune != null) {
                            txtComuneNascita.Text = comune.Nome;
                        }
                    } catch (System.Exception ex) {
                        log.Debug(this, ex);
                        txtComuneNascita.Text = certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT;
                    }
                }
            }

            if (certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione == WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1408488287 ^ -1408483813)) {
                rbItalia.Checked = true;
            } else if (!string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione)) {
                rbEstero.Checked = true;
                try {
                    cmbNazioneDomicilio.SelectedValue = certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione;
                } catch (System.Exception ex) {
                    log.Warn(this, ex);
                }
            }

            txtIndirizzo.Text = certificato.Lavoratore.DomicilioLavoratore.Indirizzo;
            txtCivico.Text = certificato.Lavoratore.DomicilioLavoratore.Civico;
            if (!string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune)) {
                txtComuneDomicilio.Text = certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune;
                if (!string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT)) {
                    txtIstatDomicilio.Text = certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT;
                }
            } else if (!string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT)) {
                if (certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT != WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(997819960 ^ 997823738)) {
                    txtIstatDomicilio.Text = certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT;
                    try {
                        string nomeComune = null;
                        Eu.Teltaza.MilleCommons.Beans.ICity comune = logic.GetComuneFromIstat(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT);
                        if (comune != null) {
                            nomeComune = comune.Nome;
                        }

                        if (!string.IsNullOrEmpty(nomeComune)) {
                            txtComuneDomicilio.Text = nomeComune;
                        } else {
                            txtComuneDomicilio.Text = certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT;
                        }
                    } catch (System.Exception ex) {
                        txtComuneDomicilio.Text = certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT;
                        txtIstatDomicilio.Text = certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT;
                        log.Debug(this, ex);
                    }
                } else {
                    txtComuneDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~1585148448 ^ -1585144051);
                    certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1629368717 >> 6 ^ 25455124);
                    txtIstatDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(2072714780 ^ 1915288766 ^ 161738834);
                }
            }

            if (!string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.CAP)) {
                cmbCap.Enabled = true;
                if (certificato.Lavoratore.DomicilioLavoratore.CAP != WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1558643142 ^ 1558647494)) {
                    cmbCap.Items.Clear();
                    cmbCap.Items.Add(certificato.Lavoratore.DomicilioLavoratore.CAP);
                    cmbCap.SelectedIndex = 0;
                } else {
                    cmbCap.Items.Clear();
                    cmbCap.Items.Add(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-72191757 ^ -72195075));
                    cmbCap.SelectedIndex = 0;
                }
            }

            if (certificato.Lavoratore.ResidenzaLavoratore.ASL != WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1551132392 ^ 1551136242)) {
                txtAsl.Text = certificato.Lavoratore.ResidenzaLavoratore.ASL;
            } else {
                txtAsl.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(-1533707134)) ^ 1533710448);
            }

            if (certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico != null) {
                Beans.RecapitiTelefoniciType rec = certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico;
                txtPrefissoTelefono.Text = rec.Telefono.PrefissoInternazionale;
                txtTelefono.Text = rec.Telefono.Numero;
                txtPrefissoCellulare.Text = rec.Cellulare.PrefissoInternazionale;
                txtCellulare.Text = rec.Cellulare.Numero;
            }

            txtCognomeMedico.Text = certificato.Medico.Cognome;
            txtNomeMedico.Text = certificato.Medico.Nome;
            txtCodiceFiscaleMedico.Text = certificato.Medico.CodiceFiscale;
        }

        private bool CheckMandatory() {
            bool c = true;
            if (string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.CodiceFiscale)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-49577663 ^ -49573271));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.Cognome)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(659192659 ^ 659187755));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.Nome)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(695208806 ^ 695212252));
                return false;
            }

            if (!certificato.Lavoratore.Anagrafica.Sesso.HasValue) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(552240331 ^ 552245053));
                return false;
            }

            if (!certificato.Lavoratore.Anagrafica.DataNascita.HasValue) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(912315131 - 1681561111) ^ -769251120));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(543223609 ^ 115639980 ^ 646216979));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.DatiComunali.Nazione)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-89733017 ^ -89727867));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.CAP)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1010979640 ^ 1010976352));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.Civico)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(119521782 ^ 119526510));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.Indirizzo)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1567082978 ^ 1567088612));
                return false;
            }

            if (certificato.Lavoratore.DomicilioLavoratore.Indirizzo.Length < 2) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-599437093 ^ -599439695));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(653556921 ^ 653552231));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-254756342 ^ -254759628));
                return false;
            }

            if (certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico == null) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(680308901 ^ 680306437));
                return false;
            }

            if (certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico.GetType() == typeof(Beans.RecapitiTelefoniciType)) {
                Beans.RecapitiTelefoniciType recapiti = certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico;
                if (string.IsNullOrEmpty(recapiti.Telefono.Numero) && string.IsNullOrEmpty(recapiti.Cellulare.Numero)) {
                    System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(681725482 ^ -276870076 ^ -941811090));
                    return false;
                }

                if (!string.IsNullOrEmpty(recapiti.Telefono.Numero) && !string.IsNullOrEmpty(recapiti.Cellulare.Numero)) {
                    if (string.IsNullOrEmpty(recapiti.Cellulare.PrefissoInternazionale)) {
                        System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1477068453 ^ -1477074635));
                        return false;
                    }

                    if (string.IsNullOrEmpty(recapiti.Telefono.PrefissoInternazionale)) {
                        System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-174853308 ^ -174855242));
                        return false;
                    }
                } else if (!string.IsNullOrEmpty(recapiti.Telefono.Numero) && string.IsNullOrEmpty(recapiti.Cellulare.Numero)) {
                    if (string.IsNullOrEmpty(recapiti.Telefono.PrefissoInternazionale)) {
                        System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-743866486 >> 5 ^ -23244018));
                        return false;
                    }
                } else if (string.IsNullOrEmpty(recapiti.Telefono.Numero) && !string.IsNullOrEmpty(recapiti.Cellulare.Numero) && string.IsNullOrEmpty(recapiti.Cellulare.PrefissoInternazionale)) {
                    System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1384921609 ^ 1384915559));
                    return false;
                }
            }

            if (string.IsNullOrEmpty(certificato.Medico.Cognome)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1010979640 ^ 1010977356));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Medico.Nome)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1705606134 ^ -1742272613 ^ -40999463));
                return false;
            }

            if (string.IsNullOrEmpty(certificato.Medico.CodiceFiscale)) {
                System.Windows.Forms.MessageBox.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-912645868 >> 3 ^ -114074164));
                return false;
            }

            return c;
        }

        public bool Save(bool boCheckMandatory) {
            certificato.Lavoratore.Anagrafica.Cognome = txtCognome.Text;
            certificato.Lavoratore.Anagrafica.Nome = txtNome.Text;
            certificato.Lavoratore.Anagrafica.CodiceFiscale = txtCodiceFiscale.Text;
            certificato.Lavoratore.Anagrafica.DataNascita = dtpDataNascita.Value;
            if (cmbSesso.SelectedIndex == 1) {
                certificato.Lavoratore.Anagrafica.Sesso = Beans.FMType.F;
            } else if (cmbSesso.SelectedIndex == 0) {
                certificato.Lavoratore.Anagrafica.Sesso = Beans.FMType.M;
            }

            if (cmbNazioneNascita.SelectedIndex > 0) {
                Beans.NazioneCittadinanza kvp = (Beans.NazioneCittadinanza)cmbNazioneNascita.SelectedItem;
                certificato.Lavoratore.Anagrafica.DatiComunali.Nazione = kvp.CodiceBelfiore;
            }

            if (rbItalia.Checked) {
                certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(2009225707 ^ 2009221969);
            } else if (rbEstero.Checked && cmbNazioneDomicilio.SelectedIndex > 0) {
                Beans.NazioneCittadinanza kvp = (Beans.NazioneCittadinanza)cmbNazioneDomicilio.SelectedItem;
                certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione = kvp.CodiceBelfiore;
            }

            if (txtAsl.Text != WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1477068453 ^ -1477072299)) {
                certificato.Lavoratore.ResidenzaLavoratore.ASL = txtAsl.Text;
            } else {
                certificato.Lavoratore.ResidenzaLavoratore.ASL = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1006940451 << 4 ^ 1068826314);
            }

            certificato.Lavoratore.DomicilioLavoratore.Indirizzo = txtIndirizzo.Text;
            certificato.Lavoratore.DomicilioLavoratore.Civico = txtCivico.Text;
            if (certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico == null && (!string.IsNullOrEmpty(txtTelefono.Text) || !string.IsNullOrEmpty(txtCellulare.Text))) {
                certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico = new Beans.RecapitiTelefoniciType();
            }

            if (certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico != null) {
                Beans.RecapitiTelefoniciType rec = certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico;
                rec.Telefono.PrefissoInternazionale = txtPrefissoTelefono.Text;
                rec.Telefono.Numero = txtTelefono.Text;
                rec.Cellulare.PrefissoInternazionale = txtPrefissoCellulare.Text;
                rec.Cellulare.Numero = txtCellulare.Text;
            }

            if (!string.IsNullOrEmpty(cmbCap.Text)) {
                if ((string)cmbCap.SelectedItem != WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-541366530 >> 2 ^ -135345487)) {
                    certificato.Lavoratore.DomicilioLavoratore.CAP = cmbCap.Text;
                } else {
                    certificato.Lavoratore.DomicilioLavoratore.CAP = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1567082978 ^ 1567087330);
                }
            }

            certificato.Medico.Cognome = txtCognomeMedico.Text;
            certificato.Medico.Nome = txtNomeMedico.Text;
            certificato.Medico.CodiceFiscale = txtCodiceFiscaleMedico.Text;
            logic.SetFornitoreInail(txtFornitore.Text);
            return !boCheckMandatory || CheckMandatory();
        }

        private void chkNessunRecapito_CheckedChanged(object sender, System.EventArgs e) {
            if (chkNessunRecapito.Checked) {
                txtCellulare.Text = "";
                txtCellulare.BackColor = System.Drawing.SystemColors.Control;
                txtCellulare.Enabled = false;
                txtTelefono.Text = "";
                txtTelefono.BackColor = System.Drawing.SystemColors.Control;
                txtTelefono.Enabled = false;
                txtPrefissoCellulare.Text = "";
                txtPrefissoCellulare.BackColor = System.Drawing.SystemColors.Control;
                txtPrefissoCellulare.Enabled = false;
                txtPrefissoTelefono.Text = "";
                txtPrefissoTelefono.BackColor = System.Drawing.SystemColors.Control;
                txtPrefissoTelefono.Enabled = false;
            } else {
                txtCellulare.Enabled = true;
                txtCellulare.BackColor = System.Drawing.Color.Aquamarine;
                txtTelefono.Enabled = true;
                txtTelefono.BackColor = System.Drawing.Color.Aquamarine;
                txtPrefissoCellulare.Enabled = true;
                txtPrefissoCellulare.BackColor = System.Drawing.Color.Aquamarine;
                txtPrefissoCellulare.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1624798170 ^ 1624797790);
                txtPrefissoTelefono.Enabled = true;
                txtPrefissoTelefono.BackColor = System.Drawing.Color.Aquamarine;
                txtPrefissoTelefono.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~-1557822604 ^ 1557822735);
            }
        }

        private void rbEstero_CheckedChanged(object sender, System.EventArgs e) {
            if (rbEstero.Checked) {
                btnCercaComuneDomicilio.Enabled = false;
                certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1477068453 ^ -1477071975);
                certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(680308901 ^ 680305271);
                certificato.Lavoratore.DomicilioLavoratore.CAP = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-912645868 >> 3 ^ -114075870);
                txtComuneDomicilio.ReadOnly = false;
                txtComuneDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1408488287 ^ -1408483725);
                cmbCap.Enabled = true;
                cmbCap.Items.Clear();
                cmbCap.Items.Add(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-541366530 >> 2 ^ -135345487));
                cmbCap.SelectedIndex = 0;
                txtAsl.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-601248622 ^ -601243748);
                txtComuneDomicilio.ReadOnly = true;
                cmbCap.Enabled = false;
                txtAsl.ReadOnly = true;
                txtIstatDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-95642728 ^ -95647414);
                cmbNazioneDomicilio.Visible = true;
            }
        }

        private void rbItalia_CheckedChanged(object sender, System.EventArgs e) {
            if (rbItalia.Checked) {
                btnCercaComuneDomicilio.Enabled = true;
                certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT = "";
                certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune = "";
                certificato.Lavoratore.DomicilioLavoratore.CAP = "";
                txtComuneDomicilio.ReadOnly = false;
                txtComuneDomicilio.Text = "";
                txtAsl.Text = "";
                txtComuneDomicilio.ReadOnly = true;
                cmbCap.Enabled = true;
                cmbCap.Items.Clear();
                cmbCap.Text = "";
                cmbCap.Enabled = false;
                txtAsl.ReadOnly = false;
                txtIstatDomicilio.Text = "";
                cmbNazioneDomicilio.Visible = false;
            }
        }

        private void btnCercaComuneNascita_Click(object sender, System.EventArgs e) {
            Eu.Teltaza.MilleCommons.Beans.Comune cm = null;
            using (frmRicercaComune f = new frmRicercaComune(logic)) {
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    cm = f.Comune;
                    txtComuneNascita.Text = cm.Nome;
                    certificato.Lavoratore.Anagrafica.DatiComunali.NomeComune = cm.Nome;
                    certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT = cm.CodiceIstat;
                    certificato.Lavoratore.Anagrafica.DatiComunali.SiglaProvincia = cm.Provincia;
                    txtIstatNascita.Text = cm.CodiceIstat;
                }
            }
        }

        private void btnCercaComuneDomicilio_Click(object sender, System.EventArgs e) {
            Eu.Teltaza.MilleCommons.Beans.Comune cm = null;
            using (frmRicercaComune f = new frmRicercaComune(logic)) {
                if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    cm = f.Comune;
                    txtComuneDomicilio.ReadOnly = false;
                    txtComuneDomicilio.Text = cm.Nome;
                    txtComuneDomicilio.ReadOnly = true;
                    certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT = cm.CodiceIstat;
                    certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune = cm.Nome;
                    txtIstatDomicilio.Text = cm.CodiceIstat;
                    using (MilleBridge.CapManager m = new MilleBridge.CapManager(logic.Pars)) {
                        System.Collections.Generic.List<Beans.Cap> list = m.GetCapList(cm.Nome.ToUpper());
                        cmbCap.Enabled = true;
                        cmbCap.Items.Clear();
                        foreach (Beans.Cap cp in list) {
                            cmbCap.Items.Add(cp.Id);
                        }

                        if (list.Count == 1) {
                            cmbCap.SelectedIndex = 0;
                        } else {
                            cmbCap.Text = "";
                        }
                    }
                }
            }
        }

        private void txtFornitore_MouseHover(object sender, System.EventArgs e) {
        }

        private void txtFornitore_Enter(object sender, System.EventArgs e) {
            System.Windows.Forms.ToolTip t = new System.Windows.Forms.ToolTip();
            t.Show(WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~-617551440 ^ 617548915), txtFornitore, 0, 20, 5000);
        }

        private void cmbNazioneNascita_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (certificato != null) {
                if (cmbNazioneNascita.SelectedValue.ToString() == WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(695208806 ^ 695212508)) {
                    btnCercaComuneNascita.Enabled = true;
                    if (txtComuneNascita.Text == WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1415238604 ^ 1415233822) || certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT == WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-43692779 - -1675675885) ^ 1631978688)) {
                        certificato.Lavoratore.Anagrafica.DatiComunali.NomeComune = "";
                        txtComuneNascita.Text = "";
                        certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT = "";
                        txtIstatNascita.Text = "";
                    }
                } else {
                    btnCercaComuneNascita.Enabled = false;
                    certificato.Lavoratore.Anagrafica.DatiComunali.NomeComune = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1162359344 ^ 1162354914);
                    txtComuneNascita.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(410954474 ^ 410957880);
                    certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(-1804305395)) ^ 1804308785);
                    txtIstatNascita.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1767488263 ^ 261282928 ^ -1724609927);
                }
            }
        }

        private bool IsNumeric(string c) {
            try {
                int.Parse(c);
                return true;
            } catch (System.FormatException) {
                return false;
            }
        }

        private void txtTelefono_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if (!IsNumeric(e.KeyChar.ToString()) && e.KeyChar != 8) {
                e.Handled = true;
            }
        }

        private void txtCellulare_TextChanged(object sender, System.EventArgs e) {
            if (txtCellulare.Text.Length > 0 && txtTelefono.Text.Length == 0) {
                txtTelefono.BackColor = System.Drawing.SystemColors.Window;
                txtPrefissoTelefono.BackColor = System.Drawing.SystemColors.Window;
            } else {
                txtTelefono.BackColor = System.Drawing.Color.Aquamarine;
                txtPrefissoTelefono.BackColor = System.Drawing.Color.Aquamarine;
                txtCellulare.BackColor = System.Drawing.Color.Aquamarine;
                txtPrefissoCellulare.BackColor = System.Drawing.Color.Aquamarine;
            }
        }

        private void txtTelefono_TextChanged(object sender, System.EventArgs e) {
            if (txtCellulare.Text.Length == 0 && txtTelefono.Text.Length > 0) {
                txtCellulare.BackColor = System.Drawing.SystemColors.Window;
                txtPrefissoCellulare.BackColor = System.Drawing.SystemColors.Window;
            } else {
                txtTelefono.BackColor = System.Drawing.Color.Aquamarine;
                txtPrefissoTelefono.BackColor = System.Drawing.Color.Aquamarine;
                txtCellulare.BackColor = System.Drawing.Color.Aquamarine;
                txtPrefissoCellulare.BackColor = System.Drawing.Color.Aquamarine;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            grpLavoratore = new System.Windows.Forms.GroupBox();
            dtpDataNascita = new Inail.Controls.MyDateTimePicker();
            txtComuneNascita = new System.Windows.Forms.TextBox();
            btnCercaComuneNascita = new System.Windows.Forms.Button();
            lblComuneNascita = new System.Windows.Forms.Label();
            lblNazioneNascita = new System.Windows.Forms.Label();
            cmbNazioneNascita = new System.Windows.Forms.ComboBox();
            cmbSesso = new System.Windows.Forms.ComboBox();
            lblSesso = new System.Windows.Forms.Label();
            txtCodiceFiscale = new System.Windows.Forms.TextBox();
            lblCodiceFiscale = new System.Windows.Forms.Label();
            txtNome = new System.Windows.Forms.TextBox();
            lblNome = new System.Windows.Forms.Label();
            txtCognome = new System.Windows.Forms.TextBox();
            lblCognome = new System.Windows.Forms.Label();
            lblDataNascita = new System.Windows.Forms.Label();
            grpDomicilio = new System.Windows.Forms.GroupBox();
            cmbNazioneDomicilio = new System.Windows.Forms.ComboBox();
            txtNote = new System.Windows.Forms.TextBox();
            cmbCap = new System.Windows.Forms.ComboBox();
            txtComuneDomicilio = new System.Windows.Forms.TextBox();
            btnCercaComuneDomicilio = new System.Windows.Forms.Button();
            lblNazioneDomicilio = new System.Windows.Forms.Label();
            chkNessunRecapito = new System.Windows.Forms.CheckBox();
            txtCellulare = new System.Windows.Forms.TextBox();
            txtPrefissoCellulare = new System.Windows.Forms.TextBox();
            lblCellulare = new System.Windows.Forms.Label();
            txtTelefono = new System.Windows.Forms.TextBox();
            txtPrefissoTelefono = new System.Windows.Forms.TextBox();
            lblTelefono = new System.Windows.Forms.Label();
            txtAsl = new System.Windows.Forms.TextBox();
            lblAsl = new System.Windows.Forms.Label();
            lblCap = new System.Windows.Forms.Label();
            lblComuneDomicilio = new System.Windows.Forms.Label();
            txtCivico = new System.Windows.Forms.TextBox();
            lblCivico = new System.Windows.Forms.Label();
            txtIndirizzo = new System.Windows.Forms.TextBox();
            lblIndirizzo = new System.Windows.Forms.Label();
            rbEstero = new System.Windows.Forms.RadioButton();
            rbItalia = new System.Windows.Forms.RadioButton();
            txtTitolo = new System.Windows.Forms.TextBox();
            grpMedico = new System.Windows.Forms.GroupBox();
            txtFornitore = new System.Windows.Forms.TextBox();
            lblFornitore = new System.Windows.Forms.Label();
            txtCodiceFiscaleMedico = new System.Windows.Forms.TextBox();
            lblCodiceFiscaleMedico = new System.Windows.Forms.Label();
            txtNomeMedico = new System.Windows.Forms.TextBox();
            lblNomeMedico = new System.Windows.Forms.Label();
            txtCognomeMedico = new System.Windows.Forms.TextBox();
            lblCognomeMedico = new System.Windows.Forms.Label();
            txtIstatDomicilio = new System.Windows.Forms.TextBox();
            lblIstatDomicilio = new System.Windows.Forms.Label();
            lblIstatNascita = new System.Windows.Forms.Label();
            txtIstatNascita = new System.Windows.Forms.TextBox();
            grpLavoratore.SuspendLayout();
            grpDomicilio.SuspendLayout();
            grpMedico.SuspendLayout();
            this.SuspendLayout();
            grpLavoratore.Controls.Add(txtIstatNascita);
            grpLavoratore.Controls.Add(lblIstatNascita);
            grpLavoratore.Controls.Add(dtpDataNascita);
            grpLavoratore.Controls.Add(txtComuneNascita);
            grpLavoratore.Controls.Add(btnCercaComuneNascita);
            grpLavoratore.Controls.Add(lblComuneNascita);
            grpLavoratore.Controls.Add(lblNazioneNascita);
            grpLavoratore.Controls.Add(cmbNazioneNascita);
            grpLavoratore.Controls.Add(cmbSesso);
            grpLavoratore.Controls.Add(lblSesso);
            grpLavoratore.Controls.Add(txtCodiceFiscale);
            grpLavoratore.Controls.Add(lblCodiceFiscale);
            grpLavoratore.Controls.Add(txtNome);
            grpLavoratore.Controls.Add(lblNome);
            grpLavoratore.Controls.Add(txtCognome);
            grpLavoratore.Controls.Add(lblCognome);
            grpLavoratore.Controls.Add(lblDataNascita);
            grpLavoratore.Dock = System.Windows.Forms.DockStyle.Top;
            grpLavoratore.Location = new System.Drawing.Point(0, 20);
            grpLavoratore.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(-1533707134)) ^ 1533712824);
            grpLavoratore.Size = new System.Drawing.Size(735, 125);
            grpLavoratore.TabIndex = 2;
            grpLavoratore.TabStop = false;
            grpLavoratore.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(997819960 ^ 997825754);
            dtpDataNascita.BackColor = System.Drawing.Color.Aquamarine;
            dtpDataNascita.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            dtpDataNascita.Location = new System.Drawing.Point(370, 48);
            dtpDataNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(-1804305395)) ^ 1804310793);
            dtpDataNascita.Size = new System.Drawing.Size(93, 20);
            dtpDataNascita.TabIndex = 17;
            txtComuneNascita.BackColor = System.Drawing.Color.Aquamarine;
            txtComuneNascita.Location = new System.Drawing.Point(514, 77);
            txtComuneNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-608673014 >> 4 ^ -38036180);
            txtComuneNascita.ReadOnly = true;
            txtComuneNascita.Size = new System.Drawing.Size(205, 20);
            txtComuneNascita.TabIndex = 16;
            btnCercaComuneNascita.Location = new System.Drawing.Point(341, 87);
            btnCercaComuneNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-183032076 + -64322498) ^ -247353336);
            btnCercaComuneNascita.Size = new System.Drawing.Size(89, 23);
            btnCercaComuneNascita.TabIndex = 15;
            btnCercaComuneNascita.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1227345593 ^ 1227347439);
            btnCercaComuneNascita.UseVisualStyleBackColor = true;
            btnCercaComuneNascita.Click += new System.EventHandler(btnCercaComuneNascita_Click);
            lblComuneNascita.AutoSize = true;
            lblComuneNascita.BackColor = System.Drawing.SystemColors.Control;
            lblComuneNascita.Location = new System.Drawing.Point(445, 80);
            lblComuneNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-2140501319 ^ -2140499509);
            lblComuneNascita.Size = new System.Drawing.Size(46, 13);
            lblComuneNascita.TabIndex = 14;
            lblComuneNascita.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-417279406 >> 4 ^ -26077527);
            lblNazioneNascita.AutoSize = true;
            lblNazioneNascita.BackColor = System.Drawing.SystemColors.Control;
            lblNazioneNascita.Location = new System.Drawing.Point(6, 90);
            lblNazioneNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(997819960 ^ 997825956);
            lblNazioneNascita.Size = new System.Drawing.Size(46, 13);
            lblNazioneNascita.TabIndex = 11;
            lblNazioneNascita.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-182632265 ^ -182625521);
            cmbNazioneNascita.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            cmbNazioneNascita.BackColor = System.Drawing.Color.Aquamarine;
            cmbNazioneNascita.FormattingEnabled = true;
            cmbNazioneNascita.Location = new System.Drawing.Point(88, 87);
            cmbNazioneNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1558643142 ^ 1558649356);
            cmbNazioneNascita.Size = new System.Drawing.Size(200, 21);
            cmbNazioneNascita.TabIndex = 10;
            cmbNazioneNascita.SelectedIndexChanged += new System.EventHandler(cmbNazioneNascita_SelectedIndexChanged);
            cmbSesso.BackColor = System.Drawing.Color.Aquamarine;
            cmbSesso.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbSesso.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            cmbSesso.FormattingEnabled = true;
            cmbSesso.Items.AddRange(new object[] {
                    WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(2129524853 - -1493265807) ^ -672170520),
                    WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(482107260 << 6 ^ 790086910)});
            cmbSesso.Location = new System.Drawing.Point(568, 47);
            cmbSesso.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(1114459722)) ^ -1114460762);
            cmbSesso.Size = new System.Drawing.Size(121, 21);
            cmbSesso.TabIndex = 9;
            lblSesso.AutoSize = true;
            lblSesso.BackColor = System.Drawing.SystemColors.Control;
            lblSesso.Location = new System.Drawing.Point(526, 51);
            lblSesso.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(590511547)) ^ -590504341);
            lblSesso.Size = new System.Drawing.Size(36, 13);
            lblSesso.TabIndex = 8;
            lblSesso.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(308249526 ^ 308256752);
            txtCodiceFiscale.BackColor = System.Drawing.Color.Aquamarine;
            txtCodiceFiscale.Location = new System.Drawing.Point(88, 48);
            txtCodiceFiscale.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(111712644 << 2 ^ 446855748);
            txtCodiceFiscale.Size = new System.Drawing.Size(158, 20);
            txtCodiceFiscale.TabIndex = 7;
            lblCodiceFiscale.AutoSize = true;
            lblCodiceFiscale.BackColor = System.Drawing.SystemColors.Control;
            lblCodiceFiscale.Location = new System.Drawing.Point(6, 51);
            lblCodiceFiscale.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(653556921 ^ 653549625);
            lblCodiceFiscale.Size = new System.Drawing.Size(76, 13);
            lblCodiceFiscale.TabIndex = 6;
            lblCodiceFiscale.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1624798170 ^ 1624797042);
            txtNome.BackColor = System.Drawing.Color.Aquamarine;
            txtNome.Location = new System.Drawing.Point(448, 17);
            txtNome.MaxLength = 30;
            txtNome.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(1032852240)) ^ -1032851400);
            txtNome.Size = new System.Drawing.Size(256, 20);
            txtNome.TabIndex = 5;
            lblNome.AutoSize = true;
            lblNome.BackColor = System.Drawing.SystemColors.Control;
            lblNome.Location = new System.Drawing.Point(405, 20);
            lblNome.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1481114851 ^ 1481119745);
            lblNome.Size = new System.Drawing.Size(35, 13);
            lblNome.TabIndex = 4;
            lblNome.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1579778894 >> 1 ^ -789896543);
            txtCognome.BackColor = System.Drawing.Color.Aquamarine;
            txtCognome.Location = new System.Drawing.Point(88, 19);
            txtCognome.MaxLength = 30;
            txtCognome.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1006940451 << 4 ^ 1068822740);
            txtCognome.Size = new System.Drawing.Size(250, 20);
            txtCognome.TabIndex = 3;
            lblCognome.AutoSize = true;
            lblCognome.BackColor = System.Drawing.SystemColors.Control;
            lblCognome.Location = new System.Drawing.Point(6, 22);
            lblCognome.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1797605726 >> 3 ^ -224703504);
            lblCognome.Size = new System.Drawing.Size(52, 13);
            lblCognome.TabIndex = 2;
            lblCognome.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~303642119 ^ -303639368);
            lblDataNascita.AutoSize = true;
            lblDataNascita.BackColor = System.Drawing.SystemColors.Control;
            lblDataNascita.Location = new System.Drawing.Point(265, 51);
            lblDataNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1567082978 ^ 1567085744);
            lblDataNascita.Size = new System.Drawing.Size(80, 13);
            lblDataNascita.TabIndex = 1;
            lblDataNascita.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1822829822 ^ 1822830984);
            grpDomicilio.Controls.Add(lblIstatDomicilio);
            grpDomicilio.Controls.Add(txtIstatDomicilio);
            grpDomicilio.Controls.Add(cmbNazioneDomicilio);
            grpDomicilio.Controls.Add(txtNote);
            grpDomicilio.Controls.Add(cmbCap);
            grpDomicilio.Controls.Add(txtComuneDomicilio);
            grpDomicilio.Controls.Add(btnCercaComuneDomicilio);
            grpDomicilio.Controls.Add(lblNazioneDomicilio);
            grpDomicilio.Controls.Add(chkNessunRecapito);
            grpDomicilio.Controls.Add(txtCellulare);
            grpDomicilio.Controls.Add(txtPrefissoCellulare);
            grpDomicilio.Controls.Add(lblCellulare);
            grpDomicilio.Controls.Add(txtTelefono);
            grpDomicilio.Controls.Add(txtPrefissoTelefono);
            grpDomicilio.Controls.Add(lblTelefono);
            grpDomicilio.Controls.Add(txtAsl);
            grpDomicilio.Controls.Add(lblAsl);
            grpDomicilio.Controls.Add(lblCap);
            grpDomicilio.Controls.Add(lblComuneDomicilio);
            grpDomicilio.Controls.Add(txtCivico);
            grpDomicilio.Controls.Add(lblCivico);
            grpDomicilio.Controls.Add(txtIndirizzo);
            grpDomicilio.Controls.Add(lblIndirizzo);
            grpDomicilio.Controls.Add(rbEstero);
            grpDomicilio.Controls.Add(rbItalia);
            grpDomicilio.Dock = System.Windows.Forms.DockStyle.Top;
            grpDomicilio.Location = new System.Drawing.Point(0, 145);
            grpDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(461383028 ^ 461388012);
            grpDomicilio.Size = new System.Drawing.Size(735, 217);
            grpDomicilio.TabIndex = 2;
            grpDomicilio.TabStop = false;
            grpDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1227345593 ^ 1227346695);
            cmbNazioneDomicilio.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Append;
            cmbNazioneDomicilio.BackColor = System.Drawing.Color.Aquamarine;
            cmbNazioneDomicilio.FormattingEnabled = true;
            cmbNazioneDomicilio.Location = new System.Drawing.Point(129, 43);
            cmbNazioneDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-2136926750 + 998014727) ^ -1138915045);
            cmbNazioneDomicilio.Size = new System.Drawing.Size(200, 21);
            cmbNazioneDomicilio.TabIndex = 33;
            cmbNazioneDomicilio.Visible = false;
            txtNote.Location = new System.Drawing.Point(20, 174);
            txtNote.Multiline = true;
            txtNote.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(912315131 - 1681561111) ^ -769252670);
            txtNote.ReadOnly = true;
            txtNote.Size = new System.Drawing.Size(701, 37);
            txtNote.TabIndex = 32;
            txtNote.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-473183189 - -1537041050) ^ 1063858431);
            cmbCap.BackColor = System.Drawing.Color.Aquamarine;
            cmbCap.Enabled = false;
            cmbCap.FormattingEnabled = true;
            cmbCap.Location = new System.Drawing.Point(497, 51);
            cmbCap.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-93604333 ^ -93607575);
            cmbCap.Size = new System.Drawing.Size(207, 21);
            cmbCap.TabIndex = 31;
            txtComuneDomicilio.BackColor = System.Drawing.Color.Aquamarine;
            txtComuneDomicilio.Location = new System.Drawing.Point(497, 18);
            txtComuneDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~-1021553701 ^ 1021555632);
            txtComuneDomicilio.ReadOnly = true;
            txtComuneDomicilio.Size = new System.Drawing.Size(207, 20);
            txtComuneDomicilio.TabIndex = 30;
            btnCercaComuneDomicilio.Location = new System.Drawing.Point(341, 14);
            btnCercaComuneDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(1114459722)) ^ -1114460558);
            btnCercaComuneDomicilio.Size = new System.Drawing.Size(89, 23);
            btnCercaComuneDomicilio.TabIndex = 17;
            btnCercaComuneDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-417279406 >> 4 ^ -26077581);
            btnCercaComuneDomicilio.UseVisualStyleBackColor = true;
            btnCercaComuneDomicilio.Click += new System.EventHandler(btnCercaComuneDomicilio_Click);
            lblNazioneDomicilio.AutoSize = true;
            lblNazioneDomicilio.BackColor = System.Drawing.SystemColors.Control;
            lblNazioneDomicilio.Location = new System.Drawing.Point(6, 25);
            lblNazioneDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(654827970 - 1188211867) ^ -533386541);
            lblNazioneDomicilio.Size = new System.Drawing.Size(52, 13);
            lblNazioneDomicilio.TabIndex = 29;
            lblNazioneDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-740377404 ^ -740385584);
            chkNessunRecapito.AutoSize = true;
            chkNessunRecapito.Location = new System.Drawing.Point(548, 151);
            chkNessunRecapito.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1477068453 ^ -1477076617);
            chkNessunRecapito.Size = new System.Drawing.Size(179, 17);
            chkNessunRecapito.TabIndex = 28;
            chkNessunRecapito.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~1236788116 ^ -1236780023);
            chkNessunRecapito.UseVisualStyleBackColor = true;
            chkNessunRecapito.CheckedChanged += new System.EventHandler(chkNessunRecapito_CheckedChanged);
            txtCellulare.BackColor = System.Drawing.Color.Aquamarine;
            txtCellulare.Location = new System.Drawing.Point(407, 149);
            txtCellulare.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1457427711 ^ 1457435731);
            txtCellulare.Size = new System.Drawing.Size(133, 20);
            txtCellulare.TabIndex = 27;
            txtCellulare.TextChanged += new System.EventHandler(txtCellulare_TextChanged);
            txtPrefissoCellulare.BackColor = System.Drawing.Color.Aquamarine;
            txtPrefissoCellulare.Location = new System.Drawing.Point(333, 149);
            txtPrefissoCellulare.MaxLength = 5;
            txtPrefissoCellulare.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-89733017 ^ -89724745);
            txtPrefissoCellulare.Size = new System.Drawing.Size(70, 20);
            txtPrefissoCellulare.TabIndex = 26;
            txtPrefissoCellulare.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(2094085652 ^ 2094086032);
            lblCellulare.AutoSize = true;
            lblCellulare.BackColor = System.Drawing.SystemColors.Control;
            lblCellulare.Location = new System.Drawing.Point(283, 152);
            lblCellulare.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(461383028 ^ 461374850);
            lblCellulare.Size = new System.Drawing.Size(47, 13);
            lblCellulare.TabIndex = 25;
            lblCellulare.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1555026003 ^ -1555034437);
            txtTelefono.BackColor = System.Drawing.Color.Aquamarine;
            txtTelefono.Location = new System.Drawing.Point(142, 149);
            txtTelefono.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(234793031 ^ 234785131);
            txtTelefono.Size = new System.Drawing.Size(133, 20);
            txtTelefono.TabIndex = 24;
            txtTelefono.TextChanged += new System.EventHandler(txtTelefono_TextChanged);
            txtTelefono.KeyPress += new System.Windows.Forms.KeyPressEventHandler(txtTelefono_KeyPress);
            txtPrefissoTelefono.BackColor = System.Drawing.Color.Aquamarine;
            txtPrefissoTelefono.Location = new System.Drawing.Point(68, 149);
            txtPrefissoTelefono.MaxLength = 5;
            txtPrefissoTelefono.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1162359344 ^ 1162351486);
            txtPrefissoTelefono.Size = new System.Drawing.Size(70, 20);
            txtPrefissoTelefono.TabIndex = 23;
            txtPrefissoTelefono.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1006940451 << 4 ^ 1068821588);
            lblTelefono.AutoSize = true;
            lblTelefono.BackColor = System.Drawing.SystemColors.Control;
            lblTelefono.Location = new System.Drawing.Point(15, 152);
            lblTelefono.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(2143154655 ^ 2143146155);
            lblTelefono.Size = new System.Drawing.Size(49, 13);
            lblTelefono.TabIndex = 22;
            lblTelefono.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-601248622 ^ -601256704);
            txtAsl.Location = new System.Drawing.Point(69, 120);
            txtAsl.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-183032076 + -64322498) ^ -247362924);
            txtAsl.Size = new System.Drawing.Size(130, 20);
            txtAsl.TabIndex = 21;
            lblAsl.AutoSize = true;
            lblAsl.Location = new System.Drawing.Point(36, 124);
            lblAsl.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(-1575270557)) ^ 1575262499);
            lblAsl.Size = new System.Drawing.Size(27, 13);
            lblAsl.TabIndex = 20;
            lblAsl.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(190676409 ^ 190667883);
            lblCap.AutoSize = true;
            lblCap.BackColor = System.Drawing.SystemColors.Control;
            lblCap.Location = new System.Drawing.Point(445, 54);
            lblCap.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1010979640 ^ 1010987748);
            lblCap.Size = new System.Drawing.Size(37, 13);
            lblCap.TabIndex = 18;
            lblCap.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1481114851 ^ 1481123091);
            lblComuneDomicilio.AutoSize = true;
            lblComuneDomicilio.BackColor = System.Drawing.SystemColors.Control;
            lblComuneDomicilio.Location = new System.Drawing.Point(445, 20);
            lblComuneDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(482107260 << 6 ^ 790101248);
            lblComuneDomicilio.Size = new System.Drawing.Size(46, 13);
            lblComuneDomicilio.TabIndex = 16;
            lblComuneDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1624798170 ^ 1624795222);
            txtCivico.BackColor = System.Drawing.Color.Aquamarine;
            txtCivico.Location = new System.Drawing.Point(333, 121);
            txtCivico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-49577663 ^ -49568915);
            txtCivico.Size = new System.Drawing.Size(95, 20);
            txtCivico.TabIndex = 5;
            lblCivico.AutoSize = true;
            lblCivico.BackColor = System.Drawing.SystemColors.Control;
            lblCivico.Location = new System.Drawing.Point(265, 124);
            lblCivico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1521928498 ^ -1521937276);
            lblCivico.Size = new System.Drawing.Size(51, 13);
            lblCivico.TabIndex = 4;
            lblCivico.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(~1236788116 ^ -1236779505);
            txtIndirizzo.BackColor = System.Drawing.Color.Aquamarine;
            txtIndirizzo.Location = new System.Drawing.Point(57, 78);
            txtIndirizzo.MaxLength = 50;
            txtIndirizzo.Multiline = true;
            txtIndirizzo.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1652057388 >> 5 ^ 51634515);
            txtIndirizzo.Size = new System.Drawing.Size(664, 34);
            txtIndirizzo.TabIndex = 3;
            lblIndirizzo.AutoSize = true;
            lblIndirizzo.BackColor = System.Drawing.SystemColors.Control;
            lblIndirizzo.Location = new System.Drawing.Point(6, 78);
            lblIndirizzo.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1396013622 ^ -1396005036);
            lblIndirizzo.Size = new System.Drawing.Size(45, 13);
            lblIndirizzo.TabIndex = 2;
            lblIndirizzo.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-1557612946 - 1965070319) ^ 772291777);
            rbEstero.AutoSize = true;
            rbEstero.BackColor = System.Drawing.Color.Aquamarine;
            rbEstero.Location = new System.Drawing.Point(68, 44);
            rbEstero.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(876735184 ^ 876726276);
            rbEstero.Size = new System.Drawing.Size(55, 17);
            rbEstero.TabIndex = 1;
            rbEstero.TabStop = true;
            rbEstero.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-43692779 - -1675675885) ^ 1631991032);
            rbEstero.UseVisualStyleBackColor = false;
            rbEstero.CheckedChanged += new System.EventHandler(rbEstero_CheckedChanged);
            rbItalia.AutoSize = true;
            rbItalia.BackColor = System.Drawing.Color.Aquamarine;
            rbItalia.Checked = true;
            rbItalia.Location = new System.Drawing.Point(68, 23);
            rbItalia.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1624798170 ^ 1624789200);
            rbItalia.Size = new System.Drawing.Size(47, 17);
            rbItalia.TabIndex = 0;
            rbItalia.TabStop = true;
            rbItalia.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-1846814123 ^ -1846806171);
            rbItalia.UseVisualStyleBackColor = false;
            rbItalia.CheckedChanged += new System.EventHandler(rbItalia_CheckedChanged);
            txtTitolo.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            txtTitolo.Dock = System.Windows.Forms.DockStyle.Top;
            txtTitolo.Location = new System.Drawing.Point(0, 0);
            txtTitolo.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-945209833 ^ -945218217);
            txtTitolo.ReadOnly = true;
            txtTitolo.Size = new System.Drawing.Size(735, 20);
            txtTitolo.TabIndex = 1;
            txtTitolo.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-49577663 ^ -49569251);
            txtTitolo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            grpMedico.Controls.Add(txtFornitore);
            grpMedico.Controls.Add(lblFornitore);
            grpMedico.Controls.Add(txtCodiceFiscaleMedico);
            grpMedico.Controls.Add(lblCodiceFiscaleMedico);
            grpMedico.Controls.Add(txtNomeMedico);
            grpMedico.Controls.Add(lblNomeMedico);
            grpMedico.Controls.Add(txtCognomeMedico);
            grpMedico.Controls.Add(lblCognomeMedico);
            grpMedico.Dock = System.Windows.Forms.DockStyle.Top;
            grpMedico.Location = new System.Drawing.Point(0, 362);
            grpMedico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-788815932 ^ -788808638);
            grpMedico.Size = new System.Drawing.Size(735, 96);
            grpMedico.TabIndex = 4;
            grpMedico.TabStop = false;
            grpMedico.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1551132392 ^ 1551123790);
            txtFornitore.BackColor = System.Drawing.Color.Aquamarine;
            txtFornitore.Location = new System.Drawing.Point(433, 57);
            txtFornitore.MaxLength = 9;
            txtFornitore.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-837842899 ^ -837833747);
            txtFornitore.Size = new System.Drawing.Size(256, 20);
            txtFornitore.TabIndex = 15;
            txtFornitore.Enter += new System.EventHandler(txtFornitore_Enter);
            txtFornitore.MouseHover += new System.EventHandler(txtFornitore_MouseHover);
            lblFornitore.AutoSize = true;
            lblFornitore.BackColor = System.Drawing.SystemColors.Control;
            lblFornitore.Location = new System.Drawing.Point(303, 60);
            lblFornitore.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-743866486 >> 5 ^ -23238644);
            lblFornitore.Size = new System.Drawing.Size(122, 13);
            lblFornitore.TabIndex = 14;
            lblFornitore.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-514985563 ^ -514992711);
            txtCodiceFiscaleMedico.BackColor = System.Drawing.Color.Aquamarine;
            txtCodiceFiscaleMedico.Location = new System.Drawing.Point(87, 57);
            txtCodiceFiscaleMedico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(2006187060 >> 2 ^ 501537603);
            txtCodiceFiscaleMedico.Size = new System.Drawing.Size(158, 20);
            txtCodiceFiscaleMedico.TabIndex = 13;
            lblCodiceFiscaleMedico.AutoSize = true;
            lblCodiceFiscaleMedico.BackColor = System.Drawing.SystemColors.Control;
            lblCodiceFiscaleMedico.Location = new System.Drawing.Point(5, 60);
            lblCodiceFiscaleMedico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1705606134 ^ -1742272613 ^ -41002979);
            lblCodiceFiscaleMedico.Size = new System.Drawing.Size(76, 13);
            lblCodiceFiscaleMedico.TabIndex = 12;
            lblCodiceFiscaleMedico.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-89733017 ^ -89729841);
            txtNomeMedico.BackColor = System.Drawing.Color.Aquamarine;
            txtNomeMedico.Location = new System.Drawing.Point(433, 22);
            txtNomeMedico.MaxLength = 30;
            txtNomeMedico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-573378265 ^ -573385303);
            txtNomeMedico.Size = new System.Drawing.Size(256, 20);
            txtNomeMedico.TabIndex = 11;
            lblNomeMedico.AutoSize = true;
            lblNomeMedico.BackColor = System.Drawing.SystemColors.Control;
            lblNomeMedico.Location = new System.Drawing.Point(390, 25);
            lblNomeMedico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(680241301 ^ 680234017);
            lblNomeMedico.Size = new System.Drawing.Size(35, 13);
            lblNomeMedico.TabIndex = 10;
            lblNomeMedico.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-417279406 >> 4 ^ -26078755);
            txtCognomeMedico.BackColor = System.Drawing.Color.Aquamarine;
            txtCognomeMedico.Location = new System.Drawing.Point(88, 22);
            txtCognomeMedico.MaxLength = 30;
            txtCognomeMedico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(552240331 ^ 552247325);
            txtCognomeMedico.Size = new System.Drawing.Size(250, 20);
            txtCognomeMedico.TabIndex = 9;
            lblCognomeMedico.AutoSize = true;
            lblCognomeMedico.BackColor = System.Drawing.SystemColors.Control;
            lblCognomeMedico.Location = new System.Drawing.Point(4, 25);
            lblCognomeMedico.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-527118821 ^ -527111399);
            lblCognomeMedico.Size = new System.Drawing.Size(52, 13);
            lblCognomeMedico.TabIndex = 8;
            lblCognomeMedico.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(11287335 ^ 11282023);
            txtIstatDomicilio.Location = new System.Drawing.Point(529, 121);
            txtIstatDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(680241301 ^ 680234431);
            txtIstatDomicilio.ReadOnly = true;
            txtIstatDomicilio.Size = new System.Drawing.Size(192, 20);
            txtIstatDomicilio.TabIndex = 34;
            lblIstatDomicilio.AutoSize = true;
            lblIstatDomicilio.Location = new System.Drawing.Point(451, 123);
            lblIstatDomicilio.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(1551132392 ^ 1551123340);
            lblIstatDomicilio.Size = new System.Drawing.Size(63, 13);
            lblIstatDomicilio.TabIndex = 35;
            lblIstatDomicilio.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(-(1032852240)) ^ -1032861334);
            lblIstatNascita.AutoSize = true;
            lblIstatNascita.Location = new System.Drawing.Point(445, 106);
            lblIstatNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(11287335 ^ 11280017);
            lblIstatNascita.Size = new System.Drawing.Size(63, 13);
            lblIstatNascita.TabIndex = 36;
            lblIstatNascita.Text = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(unchecked(806933040 - -546467871) ^ 1353410517);
            txtIstatNascita.Location = new System.Drawing.Point(514, 102);
            txtIstatNascita.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(308249526 ^ 308258412);
            txtIstatNascita.ReadOnly = true;
            txtIstatNascita.Size = new System.Drawing.Size(205, 20);
            txtIstatNascita.TabIndex = 37;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(grpMedico);
            this.Controls.Add(grpDomicilio);
            this.Controls.Add(grpLavoratore);
            this.Controls.Add(txtTitolo);
            this.Name = WKr2KUMuK1RDjDX0sGf.a3HDsrMCdpBbMOVGOsq.tPTMgKDdjM(-788815932 ^ -788809274);
            this.Size = new System.Drawing.Size(735, 475);
            grpLavoratore.ResumeLayout(false);
            grpLavoratore.PerformLayout();
            grpDomicilio.ResumeLayout(false);
            grpDomicilio.PerformLayout();
            grpMedico.ResumeLayout(false);
            grpMedico.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        static Page1() {
            TmfXGblMHYafl1PQ0SI.mCANLHlsQ6nH9k51OGA.LIwI0yEHW9();
            log = log4net.LogManager.GetLogger(typeof(Page1));
        }
    }
}
