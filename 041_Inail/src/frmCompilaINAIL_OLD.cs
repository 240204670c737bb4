/*
 * Runs a three-step Windows Forms wizard that builds a medical certificate object from the current
 * user and a patient record, lets three pages edit it, and outputs it either as an XML file or as
 * text stamped onto a template PDF. The constructor sets up logging and reads a base path from the
 * registry. CreatePages must then be called with a patient id: it fills the certificate through
 * the bridge and passes the same object to all three pages. Avanti and Indietro move between
 * pages, and each saves the current page before it moves. SalvaPdf, Scansiona and Carica all work
 * on the shared _certificato, and Print2 renders it by stamping a generated XML description onto
 * the template.
 */
using Inail.Resources;
using log4net;
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace Inail
{
    /// <summary>
    /// The wizard state lives in the instance fields below; the form is only usable after
    /// CreatePages has returned true.
    /// </summary>
    public class frmCompilaINAIL_OLD : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so every instance shares it; each constructor reassigns it after the optional
        /// log configuration has been registered.
        /// </summary>
        private static ILog m_logger;

        /// <summary>
        /// The three pages are added to panel1 in CreatePages; their Visible flags are the only
        /// record of the current step, and Avanti and Indietro read them in page order.
        /// </summary>
        Page1 tabPage1;
        Inail.Page2 tabPage2;
        Page3 tabPage3;
        /// <summary>
        /// The single certificate being edited. FillMedici and FillPazienti fill it, Carica
        /// replaces it wholesale, and SalvaPdf and Print2 read it.
        /// </summary>
        CertificatoMedicoType _certificato;
        Elvetia.Millewin.Contract.IMillewin _millewin;
        MillebridgeLogic _millebridge;
        /// <summary>
        /// Used only to resolve a birth country from the birth-place description when the birth
        /// comune's province is "EE".
        /// </summary>
        SqliteExtractor _sqliteExtractor;
        /// <summary>
        /// Wraps the patient id given to CreatePages; it is null until then, and FillPazienti reads
        /// it, so CreatePages must assign it first.
        /// </summary>
        Beans.Interface.IIdMw _idmw;
        /// <summary>
        /// Registry-derived value passed to the XML serializer and the print document builder; it
        /// stays null if the registry step in the constructor throws.
        /// </summary>
        string _baseDir;

        private bool log = false;

        /// <summary>
        /// Write-only switch; the value is stored in log and there is no getter.
        /// </summary>
        public bool Log
        {
            set
            {
                this.log = value;
            }
        }

        private string logDir;

        /// <summary>
        /// Write-only; the value is stored in logDir and there is no getter.
        /// </summary>
        public string LogDir
        {
            set
            {
                this.logDir = value;
            }
        }

        /// <summary>
        /// Designer container released in Dispose; it stays null unless components are added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonAvanti;
        private System.Windows.Forms.Button buttonIndietro;
        private System.Windows.Forms.Button buttonSalvaPdf;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonCarica;
        private System.Windows.Forms.Button buttonScansiona;

        /// <summary>
        /// InitializeComponent runs first so the buttons and panel exist before anything else
        /// touches them. The bridge wraps the supplied Millewin instance, and the logging
        /// configuration is registered before m_logger is fetched. Registry failures are logged and
        /// swallowed, so construction always completes, possibly with _baseDir null.
        /// </summary>
        public frmCompilaINAIL_OLD(Elvetia.Millewin.Contract.IMillewin m)
        {
            InitializeComponent();

            _sqliteExtractor = new SqliteExtractor();

            _millewin = m;
            _millebridge = new MillebridgeLogic(_millewin);
            _certificato = new CertificatoMedicoType();

            // Resolves BaseDirectory/FOLDER_EXTERNAL_FILES/FILE_LOGCONFIGURATION; when the file is
            // missing, registration is skipped without an error and the logger is still fetched by
            // name.
            string LogConfigurationFile = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Costanti.FOLDER_EXTERNAL_FILES), Costanti.FILE_LOGCONFIGURATION);
            if (System.IO.File.Exists(LogConfigurationFile))
            {
                Elvetia.Log.LoggerManager.AddToLogger(Costanti.LOGGER_NAME, new System.IO.FileInfo(LogConfigurationFile));
            }

            m_logger = LogManager.GetLogger(Costanti.LOGGER_NAME, Costanti.LOGGER_NAME);

            try
            {
                // Keys under LocalMachine are opened writable. Any exception from opening,
                // creating or writing goes to the catch below.
                var key = Registry.LocalMachine;
                var software = key.OpenSubKey(@"Software", true);
                var elvetia = key.OpenSubKey(@"Software\Elvetia", true);

                // Creates Software\Elvetia on first run so the ApplicationData value can be
                // read or written below.
                if (elvetia == null)
                {
                    software.CreateSubKey("Elvetia");
                    elvetia = key.OpenSubKey(@"Software\Elvetia", true);
                }
                // If ApplicationData is absent, a fixed default path is both used and written
                // back, so later runs take the else branch. An existing non-string value makes the
                // cast throw; the catch logs it and _baseDir stays null.
                var LocalKey = elvetia.GetValue("ApplicationData");
                if (LocalKey == null)
                {
                    _baseDir = @"Software\Elvetia\MYACCESS" + @"\10.600";
                    elvetia.SetValue("ApplicationData", @"Software\Elvetia\MYACCESS" + @"\10.600", RegistryValueKind.String);
                }
                else
                {
                    string regBaseDir = (string)LocalKey;
                    _baseDir = regBaseDir;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(this, ex);
            }
        }
        /// <summary>
        /// Returns true only when patient_id is non-empty and nothing throws while the pages are
        /// added. A null or empty id shows an error and returns false. FillMedici, FillPazienti and
        /// SetAndShowPage catch their own exceptions, so a failure inside them still yields true
        /// with a partly filled certificate.
        /// </summary>
        public bool CreatePages(string patient_id)
        {
            bool res = false;
            try
            {
                if (!string.IsNullOrEmpty(patient_id))
                {
                    _idmw = new Beans.IdMwPatient(patient_id);

                    // The pages become children of panel1 here, so SetAndShowPage can bring page 1
                    // to the front within that panel.
                    this.panel1.Controls.Add(tabPage1);
                    this.panel1.Controls.Add(tabPage2);
                    this.panel1.Controls.Add(tabPage3);
                    // The doctor is filled before the patient; both write into _certificato, which
                    // SetAndShowPage then hands to the pages.
                    FillMedici();
                    FillPazienti(null);
                    SetAndShowPage();
                    res = true;
                }
                else
                {
                    res = false;
                    MessageBox.Show("Non è stata selezionata una scheda paziente valida. Cliccare sulla scheda paziente e ricominciare.", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            catch (Exception ex)
            {
                m_logger.Error(this, ex);
            }

            return res;
        }

        /// <summary>
        /// Copies the current user's name, surname and fiscal code into Medico. A null user leaves
        /// Medico untouched, and exceptions are logged without being reported to the user.
        /// </summary>
        private void FillMedici()
        {
            try
            {
                Beans.IUser u = _millebridge.GetUser();
                if (u != null)
                {
                    _certificato.Medico.Nome = u.Nome;
                    _certificato.Medico.Cognome = u.Cognome;
                    _certificato.Medico.CodiceFiscale = u.CodiceFiscale;
                    _millebridge.GetFornitoreInail();
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Maps the patient for _idmw onto Lavoratore. A null patient returns with the certificate
        /// unchanged. An exception in the outer body is logged and stops the fill, but fields
        /// already set are kept.
        /// </summary>
        private void FillPazienti(System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> lstNazioni)
        {
            try
            {
                Beans.IPaziente p = _millebridge.GetPaziente(_idmw);
                if (p == null)
                {
                    return;
                }

                _certificato.Lavoratore.Anagrafica.Nome = p.Nome;
                _certificato.Lavoratore.Anagrafica.Cognome = p.Cognome;
                _certificato.Lavoratore.Anagrafica.CodiceFiscale = p.CodiceFiscale;

                // ASL is set only when both parts are present, e.g. Provincia "rm" and Codice
                // "201" give "RM201".
                if (!string.IsNullOrEmpty(p.Assistenza.Provincia)
                    && !string.IsNullOrEmpty(p.Assistenza.Codice))
                {
                    _certificato.Lavoratore.ResidenzaLavoratore.ASL = p.Assistenza.Provincia.ToUpper() + p.Assistenza.Codice;
                }

                _certificato.Lavoratore.Anagrafica.DataNascita = p.DataNascita;

                // Decides whether the birth comune name, ISTAT code and province are copied
                // further down; it starts true and only the "EE" branch can clear it.
                bool getDataFromNascita = true;
                // The length check guards the index: an empty code or one of 12 characters or
                // fewer skips this step. Otherwise, when the character at index 12 is not 'Z',
                // Nazione is set to a fixed code.
                if (!string.IsNullOrEmpty(p.CodiceFiscale)
                    && p.CodiceFiscale.Length > 12
                    && p.CodiceFiscale[12] != 'Z')
                {
                    _certificato.Lavoratore.Anagrafica.DatiComunali.Nazione = "100000219";
                }
                // A failure in the lookup is logged and the fill continues. If GetComuneFromIstat
                // throws, getDataFromNascita is still true, so the comune fields are copied as
                // usual.
                try
                {
                    if (!string.IsNullOrEmpty(p.CodiceComuneNascita))
                    {
                        Eu.Teltaza.MilleCommons.Beans.ICity c = _millebridge.GetComuneFromIstat(p.CodiceComuneNascita);
                        // For a comune in province "EE", Nazione is first set from a default pair
                        // whose Key is null, so the description lookup runs whenever ComuneNascita
                        // is set. If that also yields no key, getDataFromNascita goes back to true
                        // and the comune fields are filled instead of a country.
                        if (c != null && c.Provincia == "EE")
                        {
                            getDataFromNascita = false;
                            System.Collections.Generic.KeyValuePair<string, string> nazione;
                            nazione = new System.Collections.Generic.KeyValuePair<string, string>();
                            _certificato.Lavoratore.Anagrafica.DatiComunali.Nazione = nazione.Key;
                            if (string.IsNullOrEmpty(_certificato.Lavoratore.Anagrafica.DatiComunali.Nazione)
                                && !string.IsNullOrEmpty(p.ComuneNascita))
                            {
                                nazione = _sqliteExtractor.GetNazioneFromDescrizione(p.ComuneNascita);
                                _certificato.Lavoratore.Anagrafica.DatiComunali.Nazione = nazione.Key;
                            }
                            if (string.IsNullOrEmpty(_certificato.Lavoratore.Anagrafica.DatiComunali.Nazione))
                            {
                                getDataFromNascita = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_logger.Error(this, ex);
                }

                if (getDataFromNascita)
                {
                    _certificato.Lavoratore.Anagrafica.DatiComunali.NomeComune = p.ComuneNascita;
                    _certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT = p.CodiceComuneNascita;
                    _certificato.Lavoratore.Anagrafica.DatiComunali.SiglaProvincia = p.ProvinciaNascita;
                }

                // Any value other than Sesso.M, including an unset one, maps to FMType.F.
                _certificato.Lavoratore.Anagrafica.Sesso = (p.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.M) ? FMType.M : FMType.F;

                _certificato.Lavoratore.Anagrafica.Email = p.Email;

                // Domicilio is used only when it has a comune, CAP, ISTAT code and street.
                // Otherwise the else branch fills the same DomicilioLavoratore target from
                // Residenza.
                if (p.Domicilio != null && p.Domicilio.Comune != null && !string.IsNullOrEmpty(p.Domicilio.Cap)
                    && !string.IsNullOrEmpty(p.Domicilio.Comune.CodiceIstat) && !string.IsNullOrEmpty(p.Domicilio.Via))
                {
                    if (!string.IsNullOrEmpty(p.Domicilio.Cap))
                    {
                        _certificato.Lavoratore.DomicilioLavoratore.CAP = p.Domicilio.Cap;
                    }
                    if (!string.IsNullOrEmpty(p.Domicilio.Numero))
                    {
                        _certificato.Lavoratore.DomicilioLavoratore.Civico = p.Domicilio.Numero;
                    }
                    if (p.Domicilio.Comune != null)
                    {
                        if (!string.IsNullOrEmpty(p.Domicilio.Comune.CodiceIstat))
                        {
                            _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune = p.Domicilio.Comune.Nome;
                            _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT = p.Domicilio.Comune.CodiceIstat;
                            // The province comes from the comune when it has one, otherwise from
                            // the domicile record itself.
                            if (!string.IsNullOrEmpty(p.Domicilio.Comune.Provincia))
                            {
                                _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia = p.Domicilio.Comune.Provincia;
                            }
                            else
                            {
                                _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia = p.Domicilio.Provincia;
                            }
                        }
                    }
                    else
                    {
                        _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia = p.Domicilio.Provincia;
                    }

                    if (!string.IsNullOrEmpty(p.Domicilio.Via))
                    {
                        try
                        {
                            // A street ending in " SNC" with no house number is split, e.g. "VIA
                            // ROMA SNC" gives Indirizzo "VIA ROMA" and Civico " SNC", leading
                            // space kept. If the split throws, the whole street is used.
                            if (p.Domicilio.Via.EndsWith(" SNC") && string.IsNullOrEmpty(p.Domicilio.Numero))
                            {
                                _certificato.Lavoratore.DomicilioLavoratore.Indirizzo = p.Domicilio.Via.Substring(0, p.Domicilio.Via.LastIndexOf(" SNC"));
                                _certificato.Lavoratore.DomicilioLavoratore.Civico = " SNC";
                            }
                            else
                            {
                                _certificato.Lavoratore.DomicilioLavoratore.Indirizzo = p.Domicilio.Via;
                            }
                        }
                        catch
                        {
                            _certificato.Lavoratore.DomicilioLavoratore.Indirizzo = p.Domicilio.Via;
                        }
                    }
                }
                else
                {
                    // This is the fallback when Domicilio is incomplete; a null Residenza leaves
                    // the address empty. Each field is copied only when non-empty, and the
                    // province is taken only from the comune.
                    if (p.Residenza != null)
                    {
                        if (!string.IsNullOrEmpty(p.Residenza.Cap))
                        {
                            _certificato.Lavoratore.DomicilioLavoratore.CAP = p.Residenza.Cap;
                        }
                        if (!string.IsNullOrEmpty(p.Residenza.Numero))
                        {
                            _certificato.Lavoratore.DomicilioLavoratore.Civico = p.Residenza.Numero;
                        }
                        if (p.Residenza.Comune != null)
                        {
                            if (!string.IsNullOrEmpty(p.Residenza.Comune.CodiceIstat))
                            {
                                _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune = p.Residenza.Comune.Nome;
                                _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT = p.Residenza.Comune.CodiceIstat;
                                _certificato.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia = p.Residenza.Comune.Provincia;
                            }
                        }
                        if (!string.IsNullOrEmpty(p.Residenza.Via))
                        {
                            try
                            {
                                // This uses the same " SNC" split as the domicile branch, applied
                                // to the residence street and number.
                                if (p.Residenza.Via.EndsWith(" SNC") && string.IsNullOrEmpty(p.Residenza.Numero))
                                {
                                    _certificato.Lavoratore.DomicilioLavoratore.Indirizzo = p.Residenza.Via.Substring(0, p.Residenza.Via.LastIndexOf(" SNC"));
                                    _certificato.Lavoratore.DomicilioLavoratore.Civico = " SNC";
                                }
                                else
                                {
                                    _certificato.Lavoratore.DomicilioLavoratore.Indirizzo = p.Residenza.Via;
                                }
                            }
                            catch
                            {
                                _certificato.Lavoratore.DomicilioLavoratore.Indirizzo = p.Residenza.Via;
                            }
                        }
                    }
                }

                // A phone record is created when either number is present. Both numbers are
                // assigned even if one is empty, and each gets the same fixed international
                // prefix.
                if (!string.IsNullOrEmpty(p.Telefono) || !string.IsNullOrEmpty(p.Cellulare))
                {

                    RecapitiTelefoniciType rt = new RecapitiTelefoniciType();
                    rt.Telefono.PrefissoInternazionale = @"0039";
                    rt.Telefono.Numero = p.Telefono;
                    rt.Cellulare.PrefissoInternazionale = @"0039";
                    rt.Cellulare.Numero = p.Cellulare;
                    _certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico = rt;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Passes the same certificate object to all three pages, then shows page 1 and Avanti.
        /// CreatePages and Carica both call it, so after a load the pages point at the newly loaded
        /// certificate. Exceptions show a generic message and are logged.
        /// </summary>
        private void SetAndShowPage()
        {
            try
            {
                tabPage1.SetCertificato(_certificato);
                tabPage1.Update();
                tabPage2.SetCertificato(_certificato);
                tabPage3.SetCertificato(_certificato);

                tabPage1.Visible = true;
                tabPage1.BringToFront();
                buttonAvanti.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore NON GESTITO.");
                m_logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Checks the pages in order 1, 2, 3 and acts on the first visible one; it moves forward
        /// only if that page's Save(true) returns true. After page 3, every page is hidden and
        /// Salva and Scansiona appear; Indietro's last branch relies on that state.
        /// </summary>
        private void Avanti(object sender, EventArgs e)
        {
            try
            {
                if (tabPage1.Visible)
                {
                    //Prima pagina
                    if (tabPage1.Save(true))
                    {
                        tabPage2.Visible = true;
                        tabPage2.BringToFront();
                        tabPage1.Visible = false;
                        buttonIndietro.Visible = true;
                        buttonAvanti.Visible = true;
                        buttonSalvaPdf.Visible = false;
                        buttonScansiona.Visible = false;
                    }
                }
                else if (tabPage2.Visible)
                {
                    //Seconda pagina
                    if (tabPage2.Save(true))
                    {
                        tabPage3.Visible = true;
                        tabPage3.BringToFront();
                        tabPage2.Visible = false;
                        buttonIndietro.Visible = true;
                        buttonAvanti.Visible = true;
                        buttonSalvaPdf.Visible = false;
                        buttonScansiona.Visible = false;
                    }
                }
                else if (tabPage3.Visible)
                {
                    //Terza pagina
                    if (tabPage3.Save(true))
                    {
                        tabPage3.Visible = false;
                        buttonIndietro.Visible = true;
                        buttonAvanti.Visible = false;
                        buttonSalvaPdf.Visible = true;
                        buttonScansiona.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Saves the current page with false before stepping back, and stays put if that save
        /// fails. When page 1 is visible, no branch matches and nothing happens.
        /// </summary>
        private void Indietro(object sender, EventArgs e)
        {
            try
            {
                if (tabPage2.Visible)
                {
                    //Se sono nella seconda pagina ritorno alla prima
                    if (tabPage2.Save(false))
                    {
                        tabPage1.Visible = true;
                        tabPage1.BringToFront();
                        tabPage2.Visible = false;
                        buttonIndietro.Visible = false;
                        buttonAvanti.Visible = true;
                        buttonSalvaPdf.Visible = false;
                        buttonScansiona.Visible = false;
                    }
                }
                else if (tabPage3.Visible)
                {
                    //Se sono nella terza pagina ritorno alla seconda
                    if (tabPage3.Save(false))
                    {
                        tabPage2.Visible = true;
                        tabPage2.BringToFront();
                        tabPage3.Visible = false;
                        buttonIndietro.Visible = true;
                        buttonAvanti.Visible = true;
                        buttonSalvaPdf.Visible = false;
                        buttonScansiona.Visible = false;
                    }
                }
                else if (!tabPage1.Visible)
                {
                    //Dopo la terza pagina ritorno alla terza
                    tabPage3.Visible = true;
                    tabPage3.BringToFront();
                    buttonIndietro.Visible = true;
                    buttonAvanti.Visible = true;
                    buttonSalvaPdf.Visible = false;
                    buttonScansiona.Visible = false;
                }
            }
            catch (Exception ex)
            {
                m_logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Saves page 3 again, builds the certificate XML and asks for a target file on the desktop
        /// named Cognome+Nome+"_stampa". The XML is written there indented in UTF-8. Cancelling the
        /// dialog leaves the form open and writes nothing.
        /// </summary>
        private void SalvaPdf(object sender, EventArgs e)
        {
            try
            {
                if (tabPage3.Save(true))
                {
                    Inail.Serializzazione.CertificatoXml obj_XML = new Inail.Serializzazione.CertificatoXml(_baseDir);
                    System.Xml.XmlDocument certificato_xml = obj_XML.CreaXmlCertificato(_certificato);

                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    try
                    {
                        saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        saveFileDialog.FileName = _certificato.Lavoratore.Anagrafica.Cognome + _certificato.Lavoratore.Anagrafica.Nome + "_stampa";
                        saveFileDialog.DefaultExt = ".pdf";
                        saveFileDialog.Filter = "Pdf Files|*.pdf";

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            var settings = new System.Xml.XmlWriterSettings();
                            settings.Indent = true;
                            settings.Encoding = System.Text.Encoding.UTF8;
                            using (var xmlWriter = System.Xml.XmlWriter.Create(saveFileDialog.FileName, settings))
                            {
                                certificato_xml.Save(xmlWriter);
                            }

                            // Choosing Yes also runs Print2 to a temporary file and closes only if
                            // it succeeds. Choosing No closes at once, after the XML has already
                            // been written.
                            if (MessageBox.Show("Il certificato verrà salvato nella car cartella 'Documenti' di Millewin con il tipo documento indicato nella configurazione.\r\nOppure è possibile salvarlo come 'Allegato' scegliendo Sì.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                // Fixed name in the temp folder. The file is deleted right after
                                // Print2 whether or not Print2 succeeded.
                                string pdf_Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "tmp.pdf");

                                bool res = Print2(pdf_Path, false);

                                if (System.IO.File.Exists(pdf_Path))
                                {
                                    System.IO.File.Delete(pdf_Path);
                                }

                                if (res)
                                {
                                    MessageBox.Show("Documento salvato correttamente!", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    this.Close();
                                }
                                else
                                {
                                    if (MessageBox.Show("Non è stato possibile salvare il documento. Chiudere la pagina senza salvare?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                    {
                                        this.Close();
                                    }
                                }
                            }
                            else
                            {
                                this.Close();
                            }
                        }
                    }
                    catch (AccessViolationException exAccessVio)
                    {
                        MessageBox.Show("ATTENZIONE!!! non è stato possibile accedere alla cartella: Documenti\\Inail, del proprio Profilo Utente. Verificare i Permessi riscontrati e/o contattare l'assistenza per risolvere il problema.", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_logger.Error(this, exAccessVio);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Non è stato possibile salvare il certificato.", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                m_logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Reads certificates from the chosen file, and a read failure is treated as an empty list.
        /// Only the first certificate is used: it replaces _certificato and the pages are rebound
        /// to it. If LeggiCertificati returns null, Count throws and the outer catch reports the
        /// error.
        /// </summary>
        private void Carica(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    Inail.Serializzazione.CertificatoXml obj_XML = new Inail.Serializzazione.CertificatoXml(_baseDir);
                    System.Collections.Generic.List<CertificatoMedicoType> LstCertificato = null;
                    try
                    {
                        LstCertificato = obj_XML.LeggiCertificati(openFileDialog1.FileName);
                    }
                    catch
                    {
                        LstCertificato = new System.Collections.Generic.List<CertificatoMedicoType>();
                    }
                    if (LstCertificato.Count > 0)
                    {
                        _certificato = LstCertificato[0];
                        SetAndShowPage();
                    }
                    else
                    {
                        MessageBox.Show("Il file selezionato non contiene informazioni valide.");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore caricamento pdf");
                m_logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Runs only if page 3 saves and the user confirms. The certificate goes through Print2
        /// with scanning enabled, and any exception inside the dialog block is reported with the
        /// desktop-access message.
        /// </summary>
        private void Scansiona(object sender, EventArgs e)
        {
            if (tabPage3.Save(true))
            {
                if (MessageBox.Show("Verranno stampate 2 copie del documento: 1 per il Lavoratore e 1 Uso interno.\r\n\r\nProcedere?", "Messaggio", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    try
                    {
                        saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        saveFileDialog.FileName = _certificato.Lavoratore.Anagrafica.Cognome + _certificato.Lavoratore.Anagrafica.Nome + "_stampa";
                        saveFileDialog.DefaultExt = ".pdf";
                        saveFileDialog.Filter = "Pdf Files|*.pdf";

                        if (saveFileDialog.ShowDialog() == DialogResult.OK)
                        {
                            // Print2 gets the chosen name with ".pdf" appended and true as its
                            // scan flag.
                            if (!Print2(saveFileDialog.FileName + ".pdf", true))
                            {
                                if (MessageBox.Show("Non è stato possibile salvare il documento. Chiudere la pagina senza salvare?", "Errore", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                                {
                                    this.Close();
                                }
                            }
                            else
                            {
                                if (MessageBox.Show("Documento Salvato con successo! Premere 'si' per chiudere la pagina oppure 'no' per uscire senza chiudere la pagina senza salvare.", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                                {
                                    this.Close();
                                }
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Non è stato possibile accedere al desktop. Verificare le autorizzazioni necessarie e riprovare.", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_logger.Error(this, ex);
                    }
                }
            }
        }
        /// <summary>
        /// Builds the print XML from _certificato with _baseDir and the Millewin instance. It
        /// returns false when that XML is null and true only when stamping onto the template and
        /// PrintServer both finish without throwing. Every exception is swallowed without logging
        /// and turns into false.
        /// </summary>
        private bool Print2(string path, bool eseguiScansione)
        {
            bool res = false;
            try
            {
                Inail.Stampa.DocumentoStampaXml obj_XML = new Inail.Stampa.DocumentoStampaXml(_baseDir, _millewin);
                System.Xml.XmlDocument documentoInail = obj_XML.CreaXmlStampa(_certificato);
                if (documentoInail != null)
                {
                    Elvetia.PdfStamperXml.iPdfStamper obj = new Elvetia.PdfStamperXml.PdfStamperXml();
                    // The template is read from the same external-files folder as the log
                    // configuration, so it must be deployed there.
                    string templatePath = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Costanti.FOLDER_EXTERNAL_FILES), "INAIL_2_2_2023.pdf");
                    // The page XML is passed as a string, and the stamped result is written to
                    // path; eseguiScansione is passed through unchanged.
                    obj.StampTextFromXml(documentoInail.InnerXml, templatePath, path, eseguiScansione);

                    PrintServer(path);

                    res = true;
                }
                else
                {
                    res = false;
                }
            }
            catch
            {
                res = false;
            }
            return res;
        }
        private void PrintServer(string scanPath)
        {

        }

        /// <summary>
        /// Standard designer disposal: the component container is released first, then the base
        /// form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed-size layout. panel1 is docked at the top and holds the pages, and the
        /// buttons sit in a row below it. Only Carica starts visible; the others are shown by
        /// SetAndShowPage, Avanti and Indietro. Each button's Click handler is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAvanti = new System.Windows.Forms.Button();
            this.buttonIndietro = new System.Windows.Forms.Button();
            this.buttonSalvaPdf = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCarica = new System.Windows.Forms.Button();
            this.buttonScansiona = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonAvanti
            // 
            this.buttonAvanti.Location = new System.Drawing.Point(657, 481);
            this.buttonAvanti.Name = "buttonAvanti";
            this.buttonAvanti.Size = new System.Drawing.Size(75, 23);
            this.buttonAvanti.TabIndex = 4;
            this.buttonAvanti.Text = "Avanti";
            this.buttonAvanti.UseVisualStyleBackColor = true;
            this.buttonAvanti.Visible = false;
            this.buttonAvanti.Click += new System.EventHandler(this.Avanti);
            // 
            // buttonIndietro
            // 
            this.buttonIndietro.Location = new System.Drawing.Point(576, 481);
            this.buttonIndietro.Name = "buttonIndietro";
            this.buttonIndietro.Size = new System.Drawing.Size(75, 23);
            this.buttonIndietro.TabIndex = 7;
            this.buttonIndietro.Text = "Indietro";
            this.buttonIndietro.UseVisualStyleBackColor = true;
            this.buttonIndietro.Visible = false;
            this.buttonIndietro.Click += new System.EventHandler(this.Indietro);
            // 
            // buttonSalvaPdf
            // 
            this.buttonSalvaPdf.Location = new System.Drawing.Point(296, 481);
            this.buttonSalvaPdf.Name = "buttonSalvaPdf";
            this.buttonSalvaPdf.Size = new System.Drawing.Size(75, 23);
            this.buttonSalvaPdf.TabIndex = 8;
            this.buttonSalvaPdf.Text = "Salva";
            this.buttonSalvaPdf.UseVisualStyleBackColor = true;
            this.buttonSalvaPdf.Visible = false;
            this.buttonSalvaPdf.Click += new System.EventHandler(this.SalvaPdf);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Pdf Files|*.pdf|All Files|*.*";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 475);
            this.panel1.TabIndex = 10;
            // 
            // buttonCarica
            // 
            this.buttonCarica.Location = new System.Drawing.Point(12, 481);
            this.buttonCarica.Name = "buttonCarica";
            this.buttonCarica.Size = new System.Drawing.Size(75, 23);
            this.buttonCarica.TabIndex = 11;
            this.buttonCarica.Text = "Carica";
            this.buttonCarica.UseVisualStyleBackColor = true;
            this.buttonCarica.Click += new System.EventHandler(this.Carica);
            // 
            // buttonScansiona
            // 
            this.buttonScansiona.Location = new System.Drawing.Point(377, 481);
            this.buttonScansiona.Name = "buttonScansiona";
            this.buttonScansiona.Size = new System.Drawing.Size(75, 23);
            this.buttonScansiona.TabIndex = 12;
            this.buttonScansiona.Text = "Scansiona";
            this.buttonScansiona.UseVisualStyleBackColor = true;
            this.buttonScansiona.Visible = false;
            this.buttonScansiona.Click += new System.EventHandler(this.Scansiona);
            // 
            // frmCompilaINAIL_OLD
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 507);
            this.Controls.Add(this.buttonScansiona);
            this.Controls.Add(this.buttonCarica);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonSalvaPdf);
            this.Controls.Add(this.buttonIndietro);
            this.Controls.Add(this.buttonAvanti);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompilaINAIL_OLD";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Certificato medico INAIL";
            this.ResumeLayout(false);
        }
    }
}
