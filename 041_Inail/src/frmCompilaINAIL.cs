/*
 * Builds a three-page wizard that fills in a workplace-accident medical certificate for one
 * patient and saves it as XML. The constructor reads the certificate schema version from the
 * registry, writing "2.0" as the default when it is missing. CreatePages then builds the three
 * pages and fills one shared certificate object with the doctor's and patient's data.
 * SetCertificato hands that same object to every page and shows the first one. The Avanti/Indietro
 * handlers save the visible page before switching, and buttonInvia_Click saves the last page,
 * serializes the certificate and optionally validates the file against an XSD.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using DAO.Millewin;
using Elvetia.PdfStamperXml;
using System.Xml.Linq;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.Log;

namespace Inail
{
    /// <summary>
    /// Hosts the three certificate pages inside panel1 and shows one page at a time. The visible
    /// page decides what the navigation buttons do, and the bottom buttons are shown or hidden to
    /// match that page.
    /// </summary>
    public class frmCompilaINAIL : Form
    {
        /// <summary>
        /// Static, so every instance shares it; each constructor call reassigns it to the
        /// "AcnDialog" logger.
        /// </summary>
        static log4net.ILog Logger;
        /// <summary>
        /// Wizard pages in display order; they are created in CreatePages, so the handlers that use
        /// them assume CreatePages has already succeeded.
        /// </summary>
        Page1 prima;
        Page2 seconda;
        Page3 terza;
        /// <summary>
        /// The single certificate object every page edits; importing a file replaces it, and
        /// SetCertificato must then be called so the pages point at the new instance.
        /// </summary>
        Beans.Inail_CertificatoMedico certificato;
        Elvetia.Millewin.Contract.IMillewin mille;
        MillebridgeLogic logica;
        /// <summary>
        /// Supplies the nation list used for every nation lookup in this form; it is built from the
        /// parameters of the logic object.
        /// </summary>
        MilleBridge.InailDataManager exSqlite;

        /// <summary>
        /// Set only by CreatePages from a non-empty id; it is used for the patient lookup.
        /// </summary>
        Beans.Interface.IIdMw _patient_id;

        /// <summary>
        /// Schema version passed to the pages and parsers; it stays null if reading the registry in
        /// the constructor throws.
        /// </summary>
        string versione;

        public bool Log { set { this.log = value; } }
        public string LogDir { set { this.logdir = value; } }
        bool log;
        string logdir;

        /// <summary>
        /// Order matters: the logic object must exist before the data manager, which is built from
        /// its parameters. The certificate starts empty and is filled later by CreatePages.
        /// </summary>
        public frmCompilaINAIL(Elvetia.Millewin.Contract.IMillewin m)
        {
            InitializeComponent();
            mille = m;
            logica = new MillebridgeLogic(mille);
            exSqlite = new MilleBridge.InailDataManager(logica.Pars);
            certificato = new Beans.Inail_CertificatoMedico();

            // Uses the logging configuration file in the logCfg folder under the application
            // directory only if it exists; the logger is requested either way.
            string strPathFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "acn.2.0.log.xml");
            if (File.Exists(strPathFile))
                LoggerManager.AddToLogger("AcnDialog", new FileInfo(strPathFile));

            Logger = log4net.LogManager.GetLogger("AcnDialog", "AcnDialog");
            // Any registry failure, such as missing rights to open the key for writing, is logged
            // and leaves versione null.
            try
            {
                Microsoft.Win32.RegistryKey HKLM = Microsoft.Win32.Registry.LocalMachine;
                // Both keys are opened with write access, because the subkey may need creating and
                // the default value may need writing.
                Microsoft.Win32.RegistryKey MWD = HKLM.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza", true);
                Microsoft.Win32.RegistryKey ACN = HKLM.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_acn", true);
                // If the subkey is missing it is created under the parent and reopened, so ACN is
                // non-null below unless the parent key itself is absent.
                if (ACN == null)
                {
                    MWD.CreateSubKey("mw_acn");
                    ACN = HKLM.OpenSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_acn", true);
                }

                // A stored value that is not a string makes the cast throw, and the catch below
                // then leaves versione null.
                object val = ACN.GetValue("versione_certificati_inail");
                if (val == null)
                {
                    versione = "2.0";
                    ACN.SetValue("versione_certificati_inail", "2.0", Microsoft.Win32.RegistryValueKind.String);
                }
                else
                {
                    versione = (string)val;
                }
            }
            catch(Exception ex)
            {
                Logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Returns true only when the id is non-empty and nothing in the setup throws; an empty id
        /// shows an error box and returns false. The three Set* helpers catch and log their own
        /// exceptions, so missing doctor or patient data still returns true with partly empty
        /// fields.
        /// </summary>
        public bool CreatePages(string patient_id)
        {
            bool bOk = false;
            try
            {
                if (!String.IsNullOrEmpty(patient_id))
                {
                    _patient_id = new Beans.IdMwPatient(patient_id);

                    // The same list, including the blank entry appended next, is given to all
                    // three pages and used for every nation lookup in SetDatiPaziente.
                    List<Beans.NazioneCittadinanza> liNazioni = exSqlite.GetListNazioni();
                    liNazioni.Add(new Beans.NazioneCittadinanza());

                    // Pages start hidden; SetCertificato makes only the first one visible.
                    prima = new Page1(liNazioni, logica);
                    prima.Visible = false;

                    seconda = new Page2(versione, logica, liNazioni,  _patient_id);
                    seconda.Visible = false;

                    terza = new Page3(logica, liNazioni);
                    terza.Visible = false;



                    panel1.Controls.Add(prima);
                    panel1.Controls.Add(seconda);
                    panel1.Controls.Add(terza);
                    prima.Anchor = AnchorStyles.Top;
                    seconda.Anchor = AnchorStyles.Top;
                    terza.Anchor = AnchorStyles.Top;

                    // The certificate is filled before SetCertificato hands it to the pages, so
                    // the pages see the prefilled values.
                    SetDatiMedico();
                    SetDatiPaziente(liNazioni);
                    SetCertificato();

                    bOk = true;
                }
                else
                {
                    bOk = false;
                    MessageBox.Show("Nessun paziente selezionato", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
            return bOk;
        }


        /// <summary>
        /// Copies the current user's name and fiscal code into the doctor section; if there is no
        /// user, the section keeps its defaults.
        /// </summary>
        private void SetDatiMedico()
        {
            try
            {
                Beans.IUser med = logica.GetUser();
                if (med != null)
                {
                    certificato.Medico.Nome = med.Nome;
                    certificato.Medico.Cognome = med.Cognome;
                    certificato.Medico.CodiceFiscale = med.CodiceFiscale;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Fills the worker's personal data, birth place, residence, domicile and phone numbers
        /// from the patient record. Nation fields are resolved the same way each time: for a place
        /// whose province is "EE", match its cadastral code against the list's CodiceBelfiore, then
        /// match its name against Denominazione, then fall back to W001. Any other place gets W001
        /// directly.
        /// </summary>
        private void SetDatiPaziente(List<Beans.NazioneCittadinanza> liNazioni)
        {
            try
            {
                var pz = logica.GetPaziente(_patient_id);
                // With no patient record the whole section is left at its defaults.
                if (pz == null)
                    return;

                certificato.Lavoratore.Anagrafica.Nome = pz.Nome;
                certificato.Lavoratore.Anagrafica.Cognome = pz.Cognome;
                certificato.Lavoratore.Anagrafica.CodiceFiscale = pz.CodiceFiscale;
                certificato.Lavoratore.Anagrafica.DataNascita = pz.DataNascita;
                // Decides whether the Italian birth-town fields are copied later; it becomes false
                // only when the birth town is in province "EE" and a nation code was found for it.
                bool italia = true;
                // If the fiscal code has more than 12 characters and its character at index 12 is
                // not 'Z', the birth nation is set to W001 here. The birth-town lookup below may
                // overwrite it.
                if (!string.IsNullOrEmpty(pz.CodiceFiscale) && pz.CodiceFiscale.Length > 12)
                {
                    if (pz.CodiceFiscale[12] != 'Z')
                        certificato.Lavoratore.Anagrafica.DatiComunali.Nazione = "W001";
                }

                // Has its own catch, so a failing town lookup only skips the birth-nation logic,
                // and the rest of the patient data is still filled.
                try
                {
                    if (!String.IsNullOrEmpty(pz.CodiceComuneNascita))
                    {
                        var comune = logica.GetComuneFromIstat(pz.CodiceComuneNascita);
                        if (comune != null && comune.Provincia == "EE")
                        {
                            italia = false;
                            // The code is taken from the list entry only to confirm it exists; if
                            // nothing matches, the result is null and the name lookup is tried
                            // next.
                            certificato.Lavoratore.Anagrafica.DatiComunali.Nazione = 
                                liNazioni.FirstOrDefault(n => n.CodiceBelfiore.Equals(comune.CodiceCatastale))?.CodiceBelfiore;

                            if (string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.DatiComunali.Nazione))
                            {
                                if (!String.IsNullOrEmpty(pz.ComuneNascita))
                                {
                                    certificato.Lavoratore.Anagrafica.DatiComunali.Nazione =
                                        liNazioni.FirstOrDefault(n => n.Denominazione.Equals(pz.ComuneNascita))?.CodiceBelfiore;
                                }
                            }
                            // If neither lookup matched, the birth place is treated as Italian
                            // again. The birth nation becomes W001 and the town fields are copied
                            // below.
                            if (string.IsNullOrEmpty(certificato.Lavoratore.Anagrafica.DatiComunali.Nazione))
                            {
                                italia = true;
                                certificato.Lavoratore.Anagrafica.DatiComunali.Nazione = "W001";
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex);
                }

                // For a foreign birth with a resolved nation, these town fields stay empty. For
                // example, an "EE" town whose cadastral code is in the list only sets Nazione.
                if (italia)
                {
                    certificato.Lavoratore.Anagrafica.DatiComunali.NomeComune = pz.ComuneNascita;
                    certificato.Lavoratore.Anagrafica.DatiComunali.CodiceISTAT = pz.CodiceComuneNascita;
                    certificato.Lavoratore.Anagrafica.DatiComunali.SiglaProvincia = pz.ProvinciaNascita;
                }
                
                    

                // Any value other than MALE maps to F.
                certificato.Lavoratore.Anagrafica.Sesso = pz.Sesso == Eu.Teltaza.MilleCommons.Beans.Sesso.MALE ? Beans.FMType.M : Beans.FMType.F;
                certificato.Lavoratore.Anagrafica.Email = pz.Email;
               
                // Residence data is filled only when a residence exists; without one, the
                // residence nation stays unset and citizenship falls back to W001 below.
                if (pz.Residenza != null)
                {
                    if (pz.Residenza.Comune?.Provincia == "EE")
                    {
                        certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione =
                            liNazioni.FirstOrDefault(n => n.CodiceBelfiore.Equals(pz.Residenza.Comune?.CodiceCatastale))?.CodiceBelfiore;

                        if (string.IsNullOrEmpty(certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione))
                        {
                            if (!String.IsNullOrEmpty(pz.Residenza.Comune?.Nome))
                            {
                                certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione =
                                    liNazioni.FirstOrDefault(n => n.Denominazione.Equals(pz.Residenza.Comune?.Nome))?.CodiceBelfiore;
                            }
                        }
                        
                        if (string.IsNullOrEmpty(certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione))
                        {
                            certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione = "W001";
                        }
                    }
                    else
                    {
                        certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione = "W001";
                    }


                    // CAP and house number are copied only when non-empty, so defaults in the
                    // certificate are not overwritten with blanks.
                    if (!string.IsNullOrEmpty(pz.Residenza.Cap))
                    {
                        certificato.Lavoratore.ResidenzaLavoratore.CAP = pz.Residenza.Cap;
                    }
                    if (!string.IsNullOrEmpty(pz.Residenza.Numero))
                    {
                        certificato.Lavoratore.ResidenzaLavoratore.Civico = pz.Residenza.Numero;
                    }
                    if (pz.Residenza.Comune != null)
                    {
                        // The town name, ISTAT code and province are copied together, and only
                        // when the ISTAT code is present.
                        if (!string.IsNullOrEmpty(pz.Residenza.Comune?.CodiceIstat))
                        {
                            certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.NomeComune = pz.Residenza.Comune?.Nome;
                            certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.CodiceISTAT = pz.Residenza.Comune?.CodiceIstat;
                            certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.SiglaProvincia = pz.Residenza.Comune?.Provincia;
                        }
                    }
                    if (!string.IsNullOrEmpty(pz.Residenza.Via))
                    {
                        try
                        {
                            // A street ending in "SNC" with no house number is split. For example,
                            // "Via Roma SNC" gives Indirizzo "Via Roma " (the trailing space is
                            // kept) and Civico "SNC". If the split throws, the catch stores the
                            // full street.
                            if(pz.Residenza.Via.EndsWith("SNC") && string.IsNullOrEmpty(pz.Residenza.Numero))
                            {
                                certificato.Lavoratore.ResidenzaLavoratore.Indirizzo = pz.Residenza.Via.Substring(0, pz.Residenza.Via.LastIndexOf("SNC"));
                                certificato.Lavoratore.ResidenzaLavoratore.Civico = "SNC";
                            }
                            else
                            {
                                certificato.Lavoratore.ResidenzaLavoratore.Indirizzo = pz.Residenza.Via;
                            }
                        }
                        catch
                        {
                            certificato.Lavoratore.ResidenzaLavoratore.Indirizzo = pz.Residenza.Via;
                        }
                    }
                    if (!string.IsNullOrEmpty(pz.Appartenenza.Provincia) && !string.IsNullOrEmpty(pz.Appartenenza.Codice))
                    {
                        // Joins the upper-cased province and the code, for example "rm" and "101"
                        // give "RM101".
                        certificato.Lavoratore.ResidenzaLavoratore.ASL = pz.Appartenenza.Provincia.ToUpper() + pz.Appartenenza.Codice;
                    }
                }
                // Citizenship is derived from the residence nation, not the birth nation. It comes
                // out null if that code is not in the list, and W001 when the residence nation is
                // empty.
                if (!string.IsNullOrEmpty(certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione))
                {
                    certificato.Lavoratore.Anagrafica.Cittadinanza = 
                        liNazioni.FirstOrDefault(n => n.CodiceBelfiore.Equals(certificato.Lavoratore.ResidenzaLavoratore.DatiComunali.Nazione))?.CodiceBelfiore;
                }
                else
                {
                    certificato.Lavoratore.Anagrafica.Cittadinanza = "W001";
                }

                // The domicile is filled only when its town, CAP, ISTAT code and street are all
                // present.
                if (pz.Domicilio != null && pz.Domicilio.Comune != null && 
                    !string.IsNullOrEmpty(pz.Domicilio.Cap)&& 
                    !string.IsNullOrEmpty(pz.Domicilio.Comune?.CodiceIstat) &&
                    !string.IsNullOrEmpty(pz.Domicilio.Via))
                {
                    // The domicile is also skipped when its street and number match the residence,
                    // so the certificate carries a domicile only when it differs.
                    if (pz.Residenza == null || pz.Domicilio.Via != pz.Residenza.Via || pz.Domicilio.Numero != pz.Residenza.Numero)
                    {
                        if (pz.Domicilio.Comune?.Provincia == "EE")
                        {
                            certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione =
                                liNazioni.FirstOrDefault(n => n.CodiceBelfiore.Equals(pz.Domicilio.Comune?.CodiceCatastale))?.CodiceBelfiore;

                            if (string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione))
                            {
                                if (!String.IsNullOrEmpty(pz.Domicilio.Comune?.Nome))
                                {
                                    certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione =
                                        liNazioni.FirstOrDefault(n => n.Denominazione.Equals(pz.Domicilio.Comune?.Nome))?.CodiceBelfiore;
                                }
                            }

                            if (string.IsNullOrEmpty(certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione))
                            {
                                certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione = "W001";
                            }
                        }
                        else
                        {
                            certificato.Lavoratore.DomicilioLavoratore.DatiComunali.Nazione = "W001";
                        }
					
						if (!string.IsNullOrEmpty(pz.Domicilio.Cap))
						{
							certificato.Lavoratore.DomicilioLavoratore.CAP = pz.Domicilio.Cap;
						}
						if (!string.IsNullOrEmpty(pz.Domicilio.Numero))
						{
							certificato.Lavoratore.DomicilioLavoratore.Civico = pz.Domicilio.Numero;
						}
						if (pz.Domicilio.Comune != null)
						{
							if (!string.IsNullOrEmpty(pz.Domicilio.Comune.CodiceIstat))
							{
								certificato.Lavoratore.DomicilioLavoratore.DatiComunali.NomeComune = pz.Domicilio.Comune.Nome;
								certificato.Lavoratore.DomicilioLavoratore.DatiComunali.CodiceISTAT = pz.Domicilio.Comune.CodiceIstat;
							    // When the town has no province, the province stored on the
							    // domicile record is used.
							    if (!string.IsNullOrEmpty(pz.Domicilio.Comune.Provincia))
							    {
							        certificato.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia = pz.Domicilio.Comune.Provincia;
							    }
							    else
							    {
							        certificato.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia = pz.Domicilio.Provincia;
							    }
							}
						}
						else
						{
							certificato.Lavoratore.DomicilioLavoratore.DatiComunali.SiglaProvincia = pz.Domicilio.Provincia;
						}
						if (!string.IsNullOrEmpty(pz.Domicilio.Via))
						{
                            try
                            {
                                // Same "SNC" split as for the residence street, for example "Via
                                // Roma SNC" with no number gives Civico "SNC".
                                if (pz.Domicilio.Via.EndsWith("SNC") && string.IsNullOrEmpty(pz.Domicilio.Numero))
                                {
                                    certificato.Lavoratore.DomicilioLavoratore.Indirizzo = pz.Domicilio.Via.Substring(0, pz.Domicilio.Via.LastIndexOf("SNC"));
                                    certificato.Lavoratore.DomicilioLavoratore.Civico = "SNC";
                                }
                                else
                                {
                                    certificato.Lavoratore.DomicilioLavoratore.Indirizzo = pz.Domicilio.Via;
                                }
                            }
                            catch
                            {
                                certificato.Lavoratore.DomicilioLavoratore.Indirizzo = pz.Domicilio.Via;
                            }
						}
						if (!string.IsNullOrEmpty(pz.Assistenza.Provincia) && !string.IsNullOrEmpty(pz.Assistenza.Codice))
						{
							certificato.Lavoratore.DomicilioLavoratore.ASL = pz.Assistenza.Provincia.ToUpper() + pz.Assistenza.Codice;
						}
					}
                }
                // The phone block is attached to the domicile section even when the domicile
                // itself was skipped. Both numbers get prefix 39, even when only one of them is
                // set.
                if (!string.IsNullOrEmpty(pz.Telefono) || !string.IsNullOrEmpty(pz.Cellulare))
                {
                    Beans.RecapitiTelefoniciType r = new Beans.RecapitiTelefoniciType();
                    r.Telefono.PrefissoInternazionale = "39";
                    r.Telefono.Numero = pz.Telefono;
                    r.Cellulare.PrefissoInternazionale = "39";
                    r.Cellulare.Numero = pz.Cellulare;
                    certificato.Lavoratore.DomicilioLavoratore.RecapitoTelefonico = r;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Binds the current certificate to all three pages and resets the wizard to page one, with
        /// only Avanti visible. It runs after CreatePages and after every import. Any exception
        /// shows an import error box.
        /// </summary>
        private void SetCertificato()
        {
            try
            {
                prima.SetCertificato(certificato);
                // Update forces a repaint of the first page after it receives the data.
                prima.Update();
                seconda.SetCertificato(certificato);
                terza.SetCertificato(certificato);
                prima.Visible = true;
                prima.BringToFront();
                seconda.Visible = false;
                terza.Visible = false;
                buttonIndietro.Visible = false;
                buttonInvia.Visible = false;
                buttonPdf.Visible = false;
                buttonAvanti.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nell'importazione del certificato");
                Logger.Error(this, ex);
            }
        }
        /// <summary>
        /// Moves forward one page, but only if the visible page's Save(true) returns true;
        /// otherwise that page stays shown. Reaching the third page hides Avanti and shows the XML
        /// and PDF buttons.
        /// </summary>
        private void buttonAvanti_Click(object sender, EventArgs e)
        {
            try
            {
                if (prima.Visible)
                {
                    if (prima.Save(true))
                    {
                        seconda.Visible = true;
                        seconda.BringToFront();
                        prima.Visible = false;
                        buttonIndietro.Visible = true;
                        buttonAvanti.Visible = true;
                        buttonInvia.Visible = false;
                        buttonPdf.Visible = false;
                    }
                }
                else if (seconda.Visible)
                {
                    if (seconda.Save(true))
                    {
                        terza.Visible = true;
                        terza.BringToFront();
                        seconda.Visible = false;
                        buttonIndietro.Visible = true;
                        buttonAvanti.Visible = false;
                        buttonInvia.Visible = true;
                        buttonPdf.Visible = true;
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Moves back one page after the visible page's Save(false) returns true. Forward moves
        /// pass true and back moves pass false.
        /// </summary>
        private void buttonIndietro_Click(object sender, EventArgs e)
        {
            try
            {
                if (seconda.Visible)
                {
                    if (seconda.Save(false))
                    {
                        prima.Visible = true;
                        prima.BringToFront();
                        seconda.Visible = false;
                        buttonIndietro.Visible = false;
                        buttonAvanti.Visible = true;
                        buttonInvia.Visible = false;
                        buttonPdf.Visible = false;
                    }
                }
                else if (terza.Visible)
                {
                    if (terza.Save(false))
                    {
                        seconda.Visible = true;
                        seconda.BringToFront();
                        terza.Visible = false;
                        buttonIndietro.Visible = true;
                        buttonAvanti.Visible = true;
                        buttonInvia.Visible = false;
                        buttonPdf.Visible = false;
                    }
                }
            }
            catch(Exception ex)
            {
                Logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Saves the last page and builds the XML for the configured version before asking for a
        /// file name, so a page that fails to save never opens the dialog. Cancelling the dialog
        /// keeps the form open.
        /// </summary>
        private void buttonInvia_Click(object sender, EventArgs e)
        {
            try
            {
                if (terza.Save(true))
                {
                    XMLparser p = new XMLparser(versione);
                    XmlDocument xmlDoc = p.GetXML(certificato);

                    SaveFileDialog saveFile1 = new SaveFileDialog();
                    try
                    {

                        saveFile1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                        // The default file name is the surname followed by the given name with no
                        // separator, then "certmed_INAIL".
                        saveFile1.FileName = certificato.Lavoratore.Anagrafica.Cognome + certificato.Lavoratore.Anagrafica.Nome + "certmed_INAIL";
                        saveFile1.DefaultExt = ".xml";
                        saveFile1.Filter = "xml files (*.xml)|*.xml";

                        if (saveFile1.ShowDialog() == DialogResult.OK)
                        {
                            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
                            xmlWriterSettings.Indent = true;
                            xmlWriterSettings.Encoding = Encoding.UTF8;
                            // Writes the document as indented UTF-8, overwriting the chosen file.
                            using (XmlWriter xmlWriter = XmlWriter.Create(saveFile1.FileName, xmlWriterSettings))
                            {
                                xmlDoc.Save(xmlWriter);
                            }

                            // Only in debugging mode is the written file read back and validated
                            // against the XSD in the application directory. Outside that mode the
                            // form closes right after saving.
                            if (ManagerProxy.getInstance().DebugMessageManager.IsMwDebugging())
                            {
                                XmlSchemaSet schema = new XmlSchemaSet();
                                schema.Add("", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CertificatiInfortunioOffLineV2_0.xsd"));
                                XmlReader rdr = XmlReader.Create(saveFile1.FileName);

                                XDocument inail = XDocument.Load(rdr);

                                try
                                {
                                    // ValidationEventHandler turns a reported problem into an
                                    // exception, so the catch below shows its message and the form
                                    // stays open. Only a clean validation closes the form.
                                    inail.Validate(schema, ValidationEventHandler);
                                    MessageBox.Show("Certificato validato con successo", "INAIL", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    this.Close();
                                }
                                catch (Exception validationException)
                                {
                                    MessageBox.Show("Il file non risulta formalmente corretto: " + Environment.NewLine + validationException.Message, "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                rdr.Dispose();
                            }
                            else
                            {
                                this.Close();
                            }
                        }
                    }
                    catch (AccessViolationException ex)
                    {
                        MessageBox.Show("Errore nel salvataggio del file xml", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Logger.Error(this, ex);
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Errore nel salvataggio del file", "Errore", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(this, ex);
            }
        }

        /// <summary>
        /// Reports a validation event by throwing an exception that carries the event's message.
        /// Inside Validate this aborts the check, and the caller shows the message.
        /// </summary>
        private static void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            XmlSeverityType type = XmlSeverityType.Warning;
            // The severity is parsed from a fixed literal, not taken from the event arguments.
            if (Enum.TryParse<XmlSeverityType>("Error", out type))
            {
                if (type == XmlSeverityType.Error) throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Loads certificates from an XML file and shows the first one. A parse failure is turned
        /// into an empty list, which shows the "cannot import" message. The patient id and the
        /// pages are kept; only the certificate object is replaced.
        /// </summary>
        private void butImporta_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    XMLparser p = new XMLparser(versione);
                    List<Beans.Inail_CertificatoMedico> li = null;
                    try
                    {
                        li = p.Deserialize(openFileDialog1.FileName);
                    }
                    catch
                    {
                        li = new List<Beans.Inail_CertificatoMedico>();
                    }
                    if (li.Count > 0)
                    {
                        // Any further certificates in the file are ignored.
                        certificato = li[0];
                        SetCertificato();
                    }
                    else
                    {
                        MessageBox.Show("Impossibile importare il certificato");
                    }
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show("Impossibile importare il certificato");
                Logger.Error(this,ex);
            }
        }

        /// <summary>
        /// Saving as PDF only shows a notice that the feature is unavailable, with the alternatives
        /// and a pointer to the Importa button.
        /// </summary>
        private void buttonPdf_Click(object sender, EventArgs e)
        {
            MessageBox.Show("ATTENZIONE: dal 28/04/2022 non è più disponibile la funzionalità per il salvataggio del certificato in formato PDF." + Environment.NewLine +
                            "In alternativa è sempre possibile compilare il vecchio Modello 1 SS presente nella sezione Certificati di Millewin e denominato Infortunio_lavorativo." + Environment.NewLine +
                            "Si ricorda che è anche possibile utilizzare il pulsante 'Importa' per poter visualizzare i dati di un certificato precedentemente compilato.",
                            "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Stamps the certificate data onto the ucm_inail.pdf template in the Dati folder and then
        /// records the certificate. It returns false when the PDF XML cannot be prepared or when
        /// any step throws. Because stamping runs first, a failure while recording can leave the
        /// stamped file on disk with false returned.
        /// </summary>
        private bool PreparaSalvaPDF(string nomeCertificato, bool openFile)
        {
            bool bOk = false;
            try
            {
                PdfParser p = new PdfParser(versione, mille);
                XmlDocument xmlDoc = p.PrepareXMLForPdf(certificato);
                if (xmlDoc != null)
                {
                    iPdfStamper stamper = new PdfStamperXml();
                    string pdfTemplate = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dati"), "ucm_inail.pdf");

                    stamper.StampTextFromXml(xmlDoc.InnerXml, pdfTemplate, nomeCertificato, openFile);
                    SalvaCertificato(nomeCertificato);
                    bOk = true;
                }
                else
                {
                    bOk = false;
                }
            }
            catch
            {
                bOk = false;
            }
            return bOk;
        }

        /// <summary>
        /// Chooses the certificate date in this order: prognosis start (normal or reserved), then
        /// visit date, then now. A duration is computed only for a normal prognosis with both
        /// dates. The exception is rethrown after logging, so PreparaSalvaPDF returns false.
        /// </summary>
        private void SalvaCertificato(string nomeCertificato)
        {
            try
            {
                DateTime? dataCert = null;
                int? diffDate = null;
                if (certificato.DatiCertificato != null)
                {
                    if (certificato.DatiCertificato.Prognosi != null)
                    {
                        if (certificato.DatiCertificato.Prognosi is Beans.PrognosiNormale)
                        {
                            Beans.PrognosiNormale Prognosi = (Beans.PrognosiNormale)certificato.DatiCertificato.Prognosi;
                            dataCert = Prognosi.DataInizioPrognosi;
                            if (Prognosi.DataInizioPrognosi != null && Prognosi.DataFinePrognosi != null)
                            {
                                // Counts calendar days with the time of day ignored, and the call
                                // below adds one to make the count inclusive. For example, a
                                // prognosis from the 10th to the 12th gives 2 and is passed as 3.
                                diffDate = (Prognosi.DataFinePrognosi.Value.Date - Prognosi.DataInizioPrognosi.Value.Date).Days;
                            }
                        }
                        else if (certificato.DatiCertificato.Prognosi is Beans.PrognosiRiservata)
                        {
                            dataCert = ((Beans.PrognosiRiservata)certificato.DatiCertificato.Prognosi).DataInizioPrognosi;
                        }
                    }
                    if (!dataCert.HasValue)
                    {
                        if (certificato.DatiCertificato.DataVisita.HasValue)
                        {
                            dataCert = certificato.DatiCertificato.DataVisita;
                        }
                    }
                }
                if (!dataCert.HasValue)
                {
                    dataCert = DateTime.Now;
                }
                logica.InserisciCertificatoConAllegato(_patient_id, nomeCertificato, dataCert, diffDate.HasValue ? diffDate + 1 : null);
            }
            catch(Exception ex)
            {
                Logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Shows the same PDF notice once, when the form first appears.
        /// </summary>
        private void frmCompilaINAIL_Shown(object sender, EventArgs e)
        {
            MessageBox.Show("ATTENZIONE: dal 28/04/2022 non è più disponibile la funzionalità per il salvataggio del certificato in formato PDF." + Environment.NewLine +
                            "In alternativa è sempre possibile compilare il vecchio Modello 1 SS presente nella sezione Certificati di Millewin e denominato Infortunio_lavorativo." + Environment.NewLine +
                            "Si ricorda che è anche possibile utilizzare il pulsante 'Importa' per poter visualizzare i dati di un certificato precedentemente compilato.",
                            "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        /// <summary>
        /// Fits the form on screens shorter than its height. For example, a 768-pixel screen and an
        /// 800-pixel form give a new height of 683, and the panel shrinks by the 117-pixel
        /// difference and starts scrolling.
        /// </summary>
        private void frmCompilaINAIL_Load(object sender, EventArgs e)
        {
            if (Screen.FromControl(this).Bounds.Height < this.Height)
            {
                int newHeight = Screen.FromControl(this).Bounds.Height - 85;
                int diff = this.Height - newHeight;
                this.Height = newHeight;
                panel1.Height = panel1.Height - diff;
                panel1.AutoScroll = true;
                // Widens the form by 20 pixels alongside the now-scrolling panel.
                this.Width = this.Width + 20;
                // The bottom buttons are brought above the panel so the resized panel cannot cover
                // them. DoEvents then processes the pending layout and paint messages.
                butImporta.BringToFront();
                buttonInvia.BringToFront();
                buttonPdf.BringToFront();
                buttonIndietro.BringToFront();
                buttonAvanti.BringToFront();
                Application.DoEvents();
            }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonAvanti;
        private System.Windows.Forms.Button buttonIndietro;
        private System.Windows.Forms.Button buttonInvia;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button butImporta;
        private System.Windows.Forms.Button buttonPdf;

        /// <summary>
        /// Designer dispose pattern; the components container is disposed only when disposing is
        /// true.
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
        /// Designer-generated layout. The panel is docked at the top above the buttons, and every
        /// button except Importa starts hidden until a page is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAvanti = new System.Windows.Forms.Button();
            this.buttonIndietro = new System.Windows.Forms.Button();
            this.buttonInvia = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.butImporta = new System.Windows.Forms.Button();
            this.buttonPdf = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonAvanti
            // 
            this.buttonAvanti.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAvanti.Location = new System.Drawing.Point(657, 733);
            this.buttonAvanti.Name = "buttonAvanti";
            this.buttonAvanti.Size = new System.Drawing.Size(75, 23);
            this.buttonAvanti.TabIndex = 4;
            this.buttonAvanti.Text = "Avanti ->";
            this.buttonAvanti.UseVisualStyleBackColor = true;
            this.buttonAvanti.Visible = false;
            this.buttonAvanti.Click += new System.EventHandler(this.buttonAvanti_Click);
            // 
            // buttonIndietro
            // 
            this.buttonIndietro.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonIndietro.Location = new System.Drawing.Point(576, 733);
            this.buttonIndietro.Name = "buttonIndietro";
            this.buttonIndietro.Size = new System.Drawing.Size(75, 23);
            this.buttonIndietro.TabIndex = 7;
            this.buttonIndietro.Text = "<- Indietro";
            this.buttonIndietro.UseVisualStyleBackColor = true;
            this.buttonIndietro.Visible = false;
            this.buttonIndietro.Click += new System.EventHandler(this.buttonIndietro_Click);
            // 
            // buttonInvia
            // 
            this.buttonInvia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonInvia.Location = new System.Drawing.Point(296, 733);
            this.buttonInvia.Name = "buttonInvia";
            this.buttonInvia.Size = new System.Drawing.Size(75, 23);
            this.buttonInvia.TabIndex = 8;
            this.buttonInvia.Text = "Salva XML";
            this.buttonInvia.UseVisualStyleBackColor = true;
            this.buttonInvia.Visible = false;
            this.buttonInvia.Click += new System.EventHandler(this.buttonInvia_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "xml Files (*.xml)|*.xml|All Files (*.*)|*.*";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(744, 730);
            this.panel1.TabIndex = 10;
            // 
            // butImporta
            // 
            this.butImporta.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butImporta.Location = new System.Drawing.Point(12, 733);
            this.butImporta.Name = "butImporta";
            this.butImporta.Size = new System.Drawing.Size(75, 23);
            this.butImporta.TabIndex = 11;
            this.butImporta.Text = "Importa";
            this.butImporta.UseVisualStyleBackColor = true;
            this.butImporta.Click += new System.EventHandler(this.butImporta_Click);
            // 
            // buttonPdf
            // 
            this.buttonPdf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonPdf.Location = new System.Drawing.Point(377, 733);
            this.buttonPdf.Name = "buttonPdf";
            this.buttonPdf.Size = new System.Drawing.Size(75, 23);
            this.buttonPdf.TabIndex = 12;
            this.buttonPdf.Text = "Salva Pdf";
            this.buttonPdf.UseVisualStyleBackColor = true;
            this.buttonPdf.Visible = false;
            this.buttonPdf.Click += new System.EventHandler(this.buttonPdf_Click);
            // 
            // frmCompilaINAIL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(744, 759);
            this.Controls.Add(this.buttonPdf);
            this.Controls.Add(this.butImporta);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonInvia);
            this.Controls.Add(this.buttonIndietro);
            this.Controls.Add(this.buttonAvanti);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCompilaINAIL";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Compilazione Certificato di Infortunio INAIL";
            this.Load += new System.EventHandler(this.frmCompilaINAIL_Load);
            this.Shown += new System.EventHandler(this.frmCompilaINAIL_Shown);
            this.ResumeLayout(false);

        }
    }
}
