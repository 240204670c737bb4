/*
 * Shows, in a dialog, the outcome of earlier data flows of one type (grezzo or riforniture) sent
 * for the current user. The constructor reads card data from a cached XML file and sets up a Main
 * service object. Without that object, Load closes the form. Load fills the combo from
 * user_opzioni rows whose key starts with a type prefix. Shown, or a later selection change, asks
 * the service for the outcome XML, which becomes a summary box and a grid of anomaly rows. The
 * same text builds up in flussoVisibile so Salva can write it to a .txt file.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using MilleBridge.DBModel;
using Elvetia.Millewin.Contract;
using static PelleRa.Servizi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Utility;

namespace PelleRa
{
    public class frmEsitoFlussi : Form
    {
        /// <summary>
        /// Host application object; supplies the user's fiscal code, ASL code, internal id and
        /// personal options used throughout the form.
        /// </summary>
        private IMillewin millewin = null;
        /// <summary>
        /// Connection settings handed to MilleDbStorage when the list of sent flows is read.
        /// </summary>
        private DBConnectionParams cnxpars = null;
        /// <summary>
        /// Chooses the option-key prefix, the service call variant, the local file names and the
        /// XML segment names; GREZZO_ART50 and MMG_ART59BIS are the two values tested here.
        /// </summary>
        private TipoFlusso tipoFlusso;
        /// <summary>
        /// Stays null when no card file is found; Load treats null as "cannot continue" and closes
        /// the dialog.
        /// </summary>
        Main MainNorlebex = null;
        /// <summary>
        /// Filled from the card file together with serialnumber; once set, LeggiDatiCardAccesso
        /// skips the file read.
        /// </summary>
        string pin = null;
        string serialnumber = null;
        /// <summary>
        /// Plain-text copy of everything shown for the selected flow, rebuilt by VisualizzaFlusso
        /// and CaricaEsitoFlussi and written to disk by Btn_Salva_Click.
        /// </summary>
        string flussoVisibile = string.Empty;
        /// <summary>
        /// Set only after the combo is bound, so the SelectedIndexChanged events raised while
        /// binding do not start a service call; the first display comes from the Shown handler
        /// instead.
        /// </summary>
        bool FlussiCaricatiAutomaticamente = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cbx_FlussoInviato;
        private System.Windows.Forms.Label lblFlussoInviato;
        private System.Windows.Forms.TextBox webEsito;
        private System.Windows.Forms.Label lblAnomalie;
        private System.Windows.Forms.DataGridView dgvAnomalieFlusso;
        private System.Windows.Forms.Label lblErroreMessaggio;
        private System.Windows.Forms.Button btnSalva;

        public frmEsitoFlussi(IMillewin _millewin, DBConnectionParams _connectionParams, TipoFlusso _tipoFlusso)
        {
            // Controls must exist before the fields are used by the Load and Shown handlers that
            // InitializeComponent wires up.
            InitializeComponent();
            millewin = _millewin;
            cnxpars = _connectionParams;
            tipoFlusso = _tipoFlusso;

            // The user's fiscal code names the card file and, with the ASL code, is passed to the
            // service setup.
            InizializzaEsitoFlussi(millewin.User.CodiceFiscale, millewin.User.CodiceAsl);
        }

        private void InizializzaEsitoFlussi(string codiceFiscale, string codiceAsl)
        {
            // Without card data the service is not set up and the dialog is closed when it loads.
            if (!LeggiDatiCardAccesso(codiceFiscale))
            {
                MessageBox.Show("Non è stata trovata la SmartCard di accesso per il Genio SARC/NORLEBEX", "Errore");
                return;
            }

            // Created only after the card data has been read, so a non-null MainNorlebex means
            // SetCardData has already received the pin and serial number.
            MainNorlebex = new Main();
            MainNorlebex.SetCardData(pin, serialnumber);
            // The string returned by the setup call is not examined further in this method.
            string esito = MainNorlebex.InizializzaNORLEBEXServices(codiceFiscale, codiceAsl);
        }

        /// <summary>
        /// Returns true when a pin is already held or can be loaded from
        /// Cache\card_&lt;user_id&gt;.bkp, a path relative to the process's current directory; a
        /// missing or empty file gives false and leaves pin and serialnumber unchanged.
        /// </summary>
        private bool LeggiDatiCardAccesso(string user_id)
        {
            if (string.IsNullOrEmpty(pin))
            {
                string cardPath = @"Cache\card_" + user_id + ".bkp";
                string cardFileName = File.Exists(cardPath) ? File.ReadAllText(cardPath) : string.Empty;
                if (!string.IsNullOrEmpty(cardFileName))
                {
                    CardData cd = DeserializeXml(cardFileName);
                    // The stored Pin goes through the esa2string extension before use; serial
                    // number is taken as stored.
                    pin = cd.Pin.esa2string();
                    serialnumber = cd.SerialNumber;
                    return true;
                }
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Turns the text of the card file into a CardData object: the string is encoded as ASCII
        /// bytes and XmlSerializer reads them back; malformed XML makes Deserialize throw, and
        /// nothing here catches it.
        /// </summary>
        private CardData DeserializeXml(string xmlString)
        {
            byte[] byteArray = Encoding.ASCII.GetBytes(xmlString);
            MemoryStream stream = new MemoryStream(byteArray);

            XmlSerializer srcXml = new XmlSerializer(typeof(CardData));
            return (CardData)srcXml.Deserialize(stream);
        }

        private void frmEsitoFlussi_Load(object sender, EventArgs e)
        {
            // Null here means InizializzaEsitoFlussi found no card and already showed its message.
            if (MainNorlebex == null)
            {
                this.Close();
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                // An exception from the database read, for example a malformed option key or a
                // duplicate value, lands in the catch below and is only shown as a message.
                CaricaDatiFlussi();

                // No stored flow of this type means nothing can be displayed, so the dialog is
                // closed right after the message.
                if (cbx_FlussoInviato.Items.Count == 0)
                {
                    MessageBox.Show("Non è presente alcun flusso precedentemente inviato");
                    Close();
                }

                //Flussi grezzo o riforniture
                this.Text = "Flussi inviati - " + (tipoFlusso == TipoFlusso.GREZZO_ART50 ? "Grezzo" : "Riforniture");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            finally
            {
                this.Cursor = Cursors.Default;
            }

        }

        /// <summary>
        /// Runs after the window is first painted; the wait cursor is raised and DoEvents lets it
        /// appear before the service call in VisualizzaFlusso, which catches its own errors so the
        /// cursor flag is always reset.
        /// </summary>
        private void frmEsitoFlussi_Shown(object sender, EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            System.Windows.Forms.Application.UseWaitCursor = true;
            System.Windows.Forms.Application.DoEvents();
            VisualizzaFlusso();
            System.Windows.Forms.Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Builds the combo list from user options whose key starts with the type prefix. Each key,
        /// after the prefix, must start with a two-digit month. Example: the key suffix "03ABC"
        /// becomes the display text "MAR ABC", with the row's valore as the combo value.
        /// </summary>
        private void CaricaDatiFlussi()
        {
            cbx_FlussoInviato.Items.Clear();

            using (MilleDbStorage ms = new MilleDbStorage(cnxpars))
            {
                // Estraggo la struttura da tabella user_opzioni
                string segmentoOpz = (tipoFlusso == TipoFlusso.GREZZO_ART50) ? "PelleRa_Flussi_grezzo_" : "PelleRa_Flussi_riforniture_";
                // Elaboro i dati depurati dalla prima parte
                List<user_opzioni> filtroOpz = ms.GetGenericUserOpzioni(millewin.User.IdMw.IdStr,
                                               "WHERE fkuser_idUser_mw LIKE '" + segmentoOpz + "%'");

                // Sorting by the full option key orders the entries by month digits first, then by
                // the rest of the key.
                filtroOpz.Sort(delegate (user_opzioni user1, user_opzioni user2)
                { return user1.opzione.CompareTo(user2.opzione); });

                Dictionary<string, string> dataSource = new Dictionary<string, string>();
                foreach (user_opzioni uopz in filtroOpz)
                {
                    string kk = uopz.opzione.Replace(segmentoOpz, string.Empty);
                    // int.Parse throws on non-numeric characters; a number outside 1..12 gives an
                    // empty month name, so the display text starts with a space.
                    int mese = int.Parse(kk.Substring(0, 2));

                    kk = DecodificaMese(mese) + " " + kk.Substring(2);
                    // The stored value is the key, so two rows with the same valore make
                    // Dictionary.Add throw.
                    dataSource.Add(uopz.valore, kk);
                }

                if (dataSource.Count > 0)
                {
                    // Binding a Dictionary through BindingSource exposes KeyValuePair items, which
                    // is why Value is shown and Key is read back in VisualizzaFlusso.
                    cbx_FlussoInviato.DataSource = new BindingSource(dataSource, null);

                    cbx_FlussoInviato.DisplayMember = "Value";
                    cbx_FlussoInviato.ValueMember = "Key";
                }
            }

            FlussiCaricatiAutomaticamente = true;
        }

        private void cbx_FlussoInviato_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (FlussiCaricatiAutomaticamente)
                VisualizzaFlusso();
        }

        /// <summary>
        /// Fetches and shows the outcome of the flow selected in the combo. The combo key must have
        /// the form "partuser|filename"; a key without '|' throws on the [1] index and ends in the
        /// error message below, as does any failure in the service call or in CaricaEsitoFlussi.
        /// </summary>
        private void VisualizzaFlusso()
        {
            try
            {
                lblErroreMessaggio.Text = "Caricamento in corso...";

                // Clearing the grid and pumping messages shows the "loading" label while the
                // service call runs.
                dgvAnomalieFlusso.DataSource = null;
                System.Windows.Forms.Application.DoEvents();

                object itemCorrente = cbx_FlussoInviato.SelectedItem;
                string itemCorrValue = ((KeyValuePair<string, string>)itemCorrente).Key;

                flussoVisibile = string.Empty;
                string partuser = itemCorrValue.Split('|')[0];
                string filename = itemCorrValue.Split('|')[1];

                // The three option lists are read fresh on each call and passed unchanged to the
                // service, together with the flow type.
                string elenco50Art = millewin.GetOpzione(TipoOpzione.Personale, Costanti.CHIAVE_OPZ_FLUSSO50ART);
                string elenco59Art = millewin.GetOpzione(TipoOpzione.Personale, Costanti.CHIAVE_OPZ_FLUSSO59ART);
                string elencoDispensazione = millewin.GetOpzione(TipoOpzione.Personale, Costanti.CHIAVE_OPZ_FLUSSO_RIFORNITURE);

                string esito = MainNorlebex.PelleRaServices.GetEsitoFlussi59Bis(filename, partuser, millewin.User.CodiceFiscale, false,
                                         elenco50Art, elenco59Art, elencoDispensazione, tipoFlusso);

                CaricaEsitoFlussi(esito);

            }
            catch (Exception err)
            {
                lblErroreMessaggio.Text = "Caricamento KO";
                MessageBox.Show(err.Message, tipoFlusso == TipoFlusso.GREZZO_ART50 ? "Errore Flusso Grezzo" : "Errore Flusso Riforniture",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        } 

        /// <summary>
        /// Parses the service answer. It narrows to SEGMENT_ESITO, then to the type segment, and
        /// reads DATA, OUTCOME, LOGDATE and SERIAL into the summary box. It then turns the DETAILS
        /// entries into grid rows. LOGDATE and SERIAL must parse as dates, or DateTime.Parse
        /// throws.
        /// </summary>
        private void CaricaEsitoFlussi(string esito)
        {
            lblErroreMessaggio.Text = string.Empty;

            // Segment names must match the type: grezzo answers are read from SEGMENT_GREZZO, all
            // others from SEGMENT_RIFORNITURE.
            string label = (tipoFlusso == TipoFlusso.GREZZO_ART50) ? "SEGMENT_GREZZO" : "SEGMENT_RIFORNITURE";
            esito = XmlParser.GetXml_SEGMENT(esito, "SEGMENT_ESITO", false);
            esito = XmlParser.GetXml_SEGMENT(esito, label, false);

            XmlDocument xdoc = new XmlDocument();
            XmlDocument _documentoCifrato = null;

            string _esito = XmlParser.GetXml_SEGMENT(esito, "DATA", false);
            // Each fragment is loaded as XML and only its inner text is kept, so the value without
            // its tags reaches the summary.
            xdoc.LoadXml(_esito);
            _esito = xdoc.InnerText;

            string outcome = XmlParser.GetXml_SEGMENT(esito, "OUTCOME", false);
            xdoc.LoadXml(outcome);
            outcome = xdoc.InnerText;

            xdoc.LoadXml(XmlParser.GetXml_SEGMENT(esito, "LOGDATE", false));
            string dtFlusso = "Data di preparazione flusso: " + DateTime.Parse(xdoc.InnerText).ToString();

            xdoc.LoadXml(XmlParser.GetXml_SEGMENT(esito, "SERIAL", false));
            dtFlusso += Environment.NewLine + "Data di invio flusso: " + DateTime.Parse(xdoc.InnerText).ToString();
            dtFlusso += Environment.NewLine;

            dtFlusso += Environment.NewLine + "Esito invio flusso: ";
            dtFlusso += Environment.NewLine + _esito + " - " + outcome;

            webEsito.Text = dtFlusso;
            flussoVisibile = (dtFlusso + Environment.NewLine);

            List<Anomalia> anomalie = new List<Anomalia>();
            Anomalia anomalia;

            string _testoMessaggio = string.Empty;
            // A "ko" outcome, in any letter case, gives a single warning row and skips the detail
            // lookup.
            if (_esito.ToLower() == "ko")
            {
                anomalia = new Anomalia();
                anomalia.Messaggio = "Esito flusso negativo.";
                anomalia.IdAssistito = string.Empty;
                anomalia.IdArt = string.Empty;
                anomalie.Add(anomalia);

                flussoVisibile += Environment.NewLine + anomalia.Messaggio;
            }
            else
            {
                // The local file name is rebuilt from the combo text by the reverse of
                // CaricaDatiFlussi: "MAR ABC" gives month "03" and rest "ABC", so the file is
                // 03ABC-Riforniture.xml or 03ABC-Grezzo.xml under the user's folder next to the
                // executable.
                string filename = cbx_FlussoInviato.Text.Substring(0, cbx_FlussoInviato.Text.IndexOf(" "));
                string codIstituto = ConvertMese(filename);
                string f = cbx_FlussoInviato.Text.Substring(cbx_FlussoInviato.Text.IndexOf(" ") + 1);
                string filePath = string.Empty;

                // Only MMG_ART59BIS uses the dispensazione folder; every other type uses the
                // ambulatoriale folder.
                if (tipoFlusso == TipoFlusso.MMG_ART59BIS)
                    filePath = Path.Combine(Application.StartupPath,
                        @"Flussi_dispensazione_" + millewin.User.CodiceFiscale + @"\" + codIstituto + f + "-Riforniture.xml");
                else
                    filePath = Path.Combine(Application.StartupPath,
                        "Flussi_ambulatoriale_" + millewin.User.CodiceFiscale + @"\" + codIstituto + f + "-Grezzo.xml");

                // Without the local file no detail rows are produced; the label explains that the
                // checks ran only on the server.
                if (File.Exists(@filePath))
                {
                    // Lettura file XML criptato
                    string testoFlussoCifrato = Crypto.DecryptText(File.ReadAllText(@filePath), true);

                    _documentoCifrato = new XmlDocument();
                    _documentoCifrato.LoadXml(testoFlussoCifrato);

                    lblErroreMessaggio.Text = string.Empty;
                    xdoc.LoadXml(XmlParser.GetXml_SEGMENT(esito, "DETAILS", false));
                    // Detail elements are in the namespace "datiFlusso", bound to prefix n for the
                    // XPath queries below.
                    XmlNamespaceManager ns = new XmlNamespaceManager(xdoc.NameTable);
                    ns.AddNamespace("n", "datiFlusso");
                    // The number of nodes matched by n:A sets how many numbered children A1, A2, …
                    // are queried; each query goes by name, so a gap in the numbering yields empty
                    // values rather than skipping.
                    int deepCount = xdoc.SelectNodes("n:A", ns).Count;
                    for (int i = 1; i <= deepCount; i++)
                    {
                        string tipoAnomalia = MilleUtils.GetValue(xdoc, ns, "n:A" + i.ToString() + "/n:R");
                        _testoMessaggio = string.Empty;

                        string idassistito = string.Empty;
                        if (tipoFlusso == TipoFlusso.MMG_ART59BIS)
                            idassistito = MilleUtils.GetValue(xdoc, ns, "n:A" + i.ToString() + "/n:I");
                        else
                            idassistito = MilleUtils.GetValue(xdoc, ns, "n:A" + i.ToString() + "/n:T");

                        // A code of "000" or an empty value adds no text, so the first row may be
                        // blank or carry only the patient part.
                        if (!string.IsNullOrEmpty(tipoAnomalia) && tipoAnomalia != "000")
                            _testoMessaggio = "Segnalato errore tipo " + tipoAnomalia;


                        if (!string.IsNullOrEmpty(idassistito) && idassistito != "000")
                        {
                            _testoMessaggio = _testoMessaggio + " Assistito codice " + idassistito;
                        }

                        // Each anomaly produces up to four rows: the message, the
                        // anagraphic/progressive line, the patient type/exemption line and an
                        // empty separator. The second row keeps the code and id in the hidden grid
                        // columns.
                        anomalia = new Anomalia();
                        anomalia.Messaggio = _testoMessaggio;
                        anomalia.IdAssistito = string.Empty;
                        anomalia.IdArt = string.Empty;
                        anomalie.Add(anomalia);

                        flussoVisibile += Environment.NewLine + anomalia.Messaggio;

                        string strAnagrafica = MilleUtils.GetValue(xdoc, ns, "n:A" + i.ToString() + "/n:C");
                        string strProgressivo = MilleUtils.GetValue(xdoc, ns, "n:A" + i.ToString() + "/n:P");

                        _testoMessaggio = strAnagrafica + " Progressivo " + strProgressivo;
                        anomalia = new Anomalia();
                        anomalia.Messaggio = _testoMessaggio;
                        anomalia.IdAssistito = tipoAnomalia;
                        anomalia.IdArt = idassistito;
                        anomalie.Add(anomalia);

                        flussoVisibile += Environment.NewLine + anomalia.Messaggio;

                        if (_documentoCifrato != null)
                        {
                            // The anomaly code and the patient id are passed as the lookup keys
                            // into the decrypted flow; an empty result adds no row.
                            string infoSarc = getAnagraficaAssistitoFromFlusso(_documentoCifrato, tipoAnomalia, idassistito);

                            if (!string.IsNullOrEmpty(infoSarc))
                            {
                                anomalia = new Anomalia();
                                anomalia.Messaggio = "Tipo Assistito - Esenzione " + infoSarc;
                                anomalia.IdAssistito = string.Empty;
                                anomalia.IdArt = string.Empty;
                                anomalie.Add(anomalia);

                                flussoVisibile += Environment.NewLine + anomalia.Messaggio;
                            }

                        }
                        else
                        {
                            anomalia = new Anomalia();
                            anomalia.Messaggio = "Tipo Assistito - Esenzione non pervenuti";
                            anomalia.IdAssistito = string.Empty;
                            anomalia.IdArt = string.Empty;
                            anomalie.Add(anomalia);

                            flussoVisibile += Environment.NewLine + anomalia.Messaggio;
                        }

                        anomalia = new Anomalia();
                        anomalia.Messaggio = string.Empty;
                        anomalia.IdAssistito = string.Empty;
                        anomalia.IdArt = string.Empty;
                        anomalie.Add(anomalia);

                        flussoVisibile += Environment.NewLine + anomalia.Messaggio;
                    }
                }
                else
                {
                    lblErroreMessaggio.Text = "Nessuna informazione diagnostica per l'invio effettuato via H24" +
                        Environment.NewLine + "File Flusso non trovato" +
                        Environment.NewLine + Environment.NewLine + "I controlli sono eseguiti direttamente sul server" +
                        Environment.NewLine + "completo di informazioni arricchite";
                }
            }

            // Binding the list generates the grid columns from Anomalia's properties;
            // InizializzaGriglia then hides two of them by index.
            dgvAnomalieFlusso.DataSource = anomalie;
            dgvAnomalieFlusso.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            // Row heights are fitted to content just before each row is painted.
            dgvAnomalieFlusso.RowPrePaint += DataGridView1_RowPrePaint;

            dgvAnomalieFlusso.RowHeadersVisible = false;
            dgvAnomalieFlusso.ColumnHeadersVisible = false;

            InizializzaGriglia();

            dgvAnomalieFlusso.Refresh();
        }
        
        /// <summary>
        /// Searches SEGMENT_ANAGRAFICA of the decrypted flow for the first DATI node whose IA
        /// equals the first key. It returns CA, CE and CD joined by spaces, followed by item
        /// details whose IN equals the second key, if one is found. It stops after the first
        /// matching patient and returns an empty string when none matches. A missing child element
        /// makes SelectSingleNode return null and the InnerText access throw.
        /// </summary>
        private string getAnagraficaAssistitoFromFlusso(XmlDocument xDocFlusso, string idAssistito, string IdArticolo)
        {
            string esitoTestoQuery = string.Empty;

            XmlDocument xdoc = new XmlDocument();
            String datiAnagrafici = XmlParser.GetXml_SEGMENT(xDocFlusso.InnerXml, "SEGMENT_ANAGRAFICA", false);
            xdoc.LoadXml(datiAnagrafici);
            XmlNamespaceManager ns = new XmlNamespaceManager(xdoc.NameTable);
            ns.AddNamespace("n", "datiFlussoAnagrafica");
            XmlNodeList anagrafica = xdoc.SelectNodes("n:ANAGRAFICA/n:DATI", ns);

            foreach (XmlNode node in anagrafica)
            {
                string id = node.SelectSingleNode("n:IA", ns).InnerText;

                if (idAssistito == id)
                {
                    esitoTestoQuery = node.SelectSingleNode("n:CA", ns).InnerText + " " +
                        node.SelectSingleNode("n:CE", ns).InnerText + " " +
                        node.SelectSingleNode("n:CD", ns).InnerText + " ";

                    if (!string.IsNullOrEmpty(IdArticolo))
                    {
                        // The first search uses the type's own segment; for grezzo only
                        // SEGMENT_ART50 is searched, and its match adds the decoded TB, PT and QA.
                        string segmentoIstrumenti = (tipoFlusso == TipoFlusso.GREZZO_ART50) ? "SEGMENT_ART50" : "SEGMENT_ART59BIS";

                        bool trovatoArt = false;
                        XmlNodeList listArtAssistito = node.SelectNodes("n:" + segmentoIstrumenti + "/n:DATI", ns);
                        foreach (XmlNode nodeArt in listArtAssistito)
                        {
                            if (tipoFlusso == TipoFlusso.MMG_ART59BIS)
                            {
                                string id_Art = nodeArt.SelectSingleNode("n:IN", ns).InnerText;

                                if (IdArticolo == id_Art)
                                {
                                    esitoTestoQuery = esitoTestoQuery + " " + nodeArt.SelectSingleNode("n:CE", ns).InnerText;
                                    esitoTestoQuery = esitoTestoQuery + " - " + DecodificaParamEsenzione(nodeArt.SelectSingleNode("n:TB", ns).InnerText) + " ";

                                    trovatoArt = true;
                                    break;
                                }
                            }
                            else
                            {
                                string id_Art = nodeArt.SelectSingleNode("n:IN", ns).InnerText;

                                if (IdArticolo == id_Art)
                                {
                                    esitoTestoQuery = esitoTestoQuery + " " + nodeArt.SelectSingleNode("n:CE", ns).InnerText;
                                    esitoTestoQuery = esitoTestoQuery + " - " + DecodificaTipoAssistito(nodeArt.SelectSingleNode("n:TB", ns).InnerText) + " ";
                                    esitoTestoQuery = esitoTestoQuery + " - " + nodeArt.SelectSingleNode("n:PT", ns).InnerText + " ";
                                    esitoTestoQuery = esitoTestoQuery + " - " + nodeArt.SelectSingleNode("n:QA", ns).InnerText + " ";

                                    trovatoArt = true;
                                    break;
                                }
                            }
                        }

                        // Breaking here leaves the patient loop as soon as an item was found.
                        if (trovatoArt)
                            break;

                        // For riforniture, a miss in SEGMENT_ART59BIS falls back to SEGMENT_ART50
                        // (CE and raw TB), then to SEGMENT_ART59BIS again, adding only CE.
                        if (tipoFlusso == TipoFlusso.MMG_ART59BIS)
                        {
                            XmlNodeList listArtAssistito59 = node.SelectNodes("n:SEGMENT_ART50/n:DATI", ns);
                            foreach (XmlNode nodeArt59 in listArtAssistito59)
                            {
                                string id_Art = nodeArt59.SelectSingleNode("n:IN", ns).InnerText;

                                if (IdArticolo == id_Art)
                                {
                                    esitoTestoQuery = esitoTestoQuery + " " + nodeArt59.SelectSingleNode("n:CE", ns).InnerText;
                                    esitoTestoQuery = esitoTestoQuery + " - " + nodeArt59.SelectSingleNode("n:TB", ns).InnerText + " ";
                                    trovatoArt = true;
                                    break;
                                }
                            }

                            if (trovatoArt)
                                break;

                            XmlNodeList listArtAssistitoAltri = node.SelectNodes("n:SEGMENT_ART59BIS/n:DATI", ns);
                            foreach (XmlNode nodeArtAltro in listArtAssistitoAltri)
                            {
                                string id_Art = nodeArtAltro.SelectSingleNode("n:IN", ns).InnerText;

                                if (IdArticolo == id_Art)
                                {
                                    esitoTestoQuery = esitoTestoQuery + " " + nodeArtAltro.SelectSingleNode("n:CE", ns).InnerText;
                                    trovatoArt = true;
                                    break;
                                }
                            }
                        }
                    }
                    // Whether or not an item matched, the first patient with a matching IA ends
                    // the search.
                    break;
                }
            }

            return esitoTestoQuery;
        }

        /// <summary>
        /// Maps the codes "0" to "5" to labelled exemption texts; any other value is returned
        /// unchanged.
        /// </summary>
        private string DecodificaParamEsenzione(string valoreKey)
        {
            string tipoEsenzione = valoreKey;
            switch (valoreKey)
            {
                case "0":
                    tipoEsenzione = "N - Nessuna"; ;
                    break;

                case "1":
                    tipoEsenzione = "A - Anzianità (+65)"; ;
                    break;

                case "2":
                    tipoEsenzione = "C - Cronici (Patologie)"; ;
                    break;

                case "3":
                    tipoEsenzione = "D - Rare e/o dip. S.N.P."; ;
                    break;

                case "4":
                    tipoEsenzione = "E - Reddito"; ;
                    break;

                case "5":
                    tipoEsenzione = "F - Infortunio sul Lavoro/Malattia Prof."; ;
                    break;

                default:
                    break;
            }

            return tipoEsenzione;
        }

        /// <summary>
        /// Maps "49", "50" and "52" to their short labels; any other value, including empty, is
        /// returned as given.
        /// </summary>
        private string DecodificaTipoAssistito(string valoreKey)
        {
            string tipoAssistito = valoreKey;

            switch (valoreKey)
            {
                case "49":
                    tipoAssistito = "SSN";
                    break;

                case "50":
                    tipoAssistito = "STP";
                    break;

                case "52":
                    tipoAssistito = "ENI";
                    break;

                default:
                    break;
            }

            return tipoAssistito;
        }

        private void DataGridView1_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Adjust row height based on content
            dgvAnomalieFlusso.AutoResizeRow(e.RowIndex);
        }

        /// <summary>
        /// Hides the grid's columns 1 and 2 and sets column 0 as the only visible, read-only
        /// column, 520 pixels wide. The indices assume that Anomalia's properties generate the
        /// message column first. Fewer than three columns make the indexer throw, which the catch
        /// shows as a formatting error.
        /// </summary>
        private void InizializzaGriglia()
        {
            try
            {
                dgvAnomalieFlusso.ContextMenuStrip = null;
                dgvAnomalieFlusso.AutoGenerateColumns = false;

                // idAssistito
                dgvAnomalieFlusso.Columns[1].Visible = false;

                // IdArt
                dgvAnomalieFlusso.Columns[2].Visible = false;

                // descrizione
                int col = -1;

                col = 0;

                dgvAnomalieFlusso.Columns[col].Visible = true;
                dgvAnomalieFlusso.Columns[col].Width = 520;
                dgvAnomalieFlusso.Columns[col].HeaderText = "";
                dgvAnomalieFlusso.Columns[col].ReadOnly = true;
                dgvAnomalieFlusso.Columns[col].DisplayIndex = col;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante la formattazione della griglia dell'Esito Flusso: " + ex.Message,
                    tipoFlusso == TipoFlusso.GREZZO_ART50 ? "Errore Flusso Grezzo" : "Errore Flusso Riforniture",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Turns a month number 1..12 into the three-letter Italian abbreviation shown in the
        /// combo; other numbers give an empty string.
        /// </summary>
        private string DecodificaMese(int mese)
        {
            /*FILENAME FLUSSO PRECEDENTEMENTE INVIATO*/
            string m = string.Empty;
            switch (mese)
            {
                case 1:
                    m = "GEN";
                    break;
                case 2:
                    m = "FEB";
                    break;
                case 3:
                    m = "MAR";
                    break;

                case 4:
                    m = "APR";
                    break;

                case 5:
                    m = "MAG";
                    break;

                case 6:
                    m = "GIU";
                    break;

                case 7:
                    m = "LUG";
                    break;

                case 8:
                    m = "AGO";
                    break;

                case 9:
                    m = "SET";
                    break;

                case 10:
                    m = "OTT";
                    break;

                case 11:
                    m = "NOV";
                    break;

                case 12:
                    m = "DIC";
                    break;

                default:
                    break;
            }

            return m;
        }

        /// <summary>
        /// Reverse of DecodificaMese: turns the three-letter abbreviation back into a two-digit
        /// month so the local file name can be rebuilt; an unknown text gives an empty string.
        /// </summary>
        private string ConvertMese(string cbxValue)
        {
            /* Inserito per compatibilità con errori diagnostici risposta istituzionale */
            string idMeseEstratto = string.Empty;

            switch (cbxValue)
            {
                case "GEN":
                    idMeseEstratto = "01";
                    break;

                case "FEB":
                    idMeseEstratto = "02";
                    break;

                case "MAR":
                    idMeseEstratto = "03";
                    break;

                case "APR":
                    idMeseEstratto = "04";
                    break;

                case "MAG":
                    idMeseEstratto = "05";
                    break;

                case "GIU":
                    idMeseEstratto = "06";
                    break;

                case "LUG":
                    idMeseEstratto = "07";
                    break;

                case "AGO":
                    idMeseEstratto = "08";
                    break;

                case "SET":
                    idMeseEstratto = "09";
                    break;

                case "OTT":
                    idMeseEstratto = "10";
                    break;

                case "NOV":
                    idMeseEstratto = "11";
                    break;

                case "DIC":
                    idMeseEstratto = "12";
                    break;

                default:
                    break;
            }

            return idMeseEstratto;

        }

        private void DataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
        }

        /// <summary>
        /// Writes flussoVisibile to a .txt file with the same name as the local flow XML,
        /// overwriting any earlier copy. It then opens the file through the shell. The combo text
        /// must contain a space, or the Substring call throws.
        /// </summary>
        private void Btn_Salva_Click(object sender, EventArgs e)
        {
            string mese = cbx_FlussoInviato.Text.Substring(0, cbx_FlussoInviato.Text.IndexOf(" "));

            string codIstituto = ConvertMese(mese);
            string f = cbx_FlussoInviato.Text.Substring(cbx_FlussoInviato.Text.IndexOf(" ") + 1);

            string savePath = string.Empty;

            if (tipoFlusso == TipoFlusso.MMG_ART59BIS)
                savePath = Path.Combine(Application.StartupPath,
                   @"Flussi_dispensazione_" + millewin.User.CodiceFiscale + @"\" + codIstituto + f + "-Riforniture.txt");
            else
                savePath = Path.Combine(Application.StartupPath,
                    "Flussi_ambulatoriale_" + millewin.User.CodiceFiscale + @"\" + codIstituto + f + "-Grezzo.txt");

            File.WriteAllText(savePath, flussoVisibile);

            // Apro in visualizzatore nativo testo
            System.Diagnostics.Process.Start(savePath);
        }

        /// <summary>
        /// Releases the designer container's components before the base Form cleanup.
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
        /// Creates and lays out the combo, summary box, grid, status label and Salva button, and
        /// wires the Load, Shown, selection-change, cell-painting and click handlers used above.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbx_FlussoInviato = new System.Windows.Forms.ComboBox();
            this.lblFlussoInviato = new System.Windows.Forms.Label();
            this.webEsito = new System.Windows.Forms.TextBox();
            this.lblAnomalie = new System.Windows.Forms.Label();
            this.dgvAnomalieFlusso = new System.Windows.Forms.DataGridView();
            this.lblErroreMessaggio = new System.Windows.Forms.Label();
            this.btnSalva = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAnomalieFlusso)).BeginInit();
            this.SuspendLayout();
            // 
            // cbx_FlussoInviato
            // 
            this.cbx_FlussoInviato.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbx_FlussoInviato.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbx_FlussoInviato.FormattingEnabled = true;
            this.cbx_FlussoInviato.Location = new System.Drawing.Point(270, 17);
            this.cbx_FlussoInviato.Name = "cbx_FlussoInviato";
            this.cbx_FlussoInviato.Size = new System.Drawing.Size(299, 21);
            this.cbx_FlussoInviato.TabIndex = 43;
            this.cbx_FlussoInviato.SelectedIndexChanged += new System.EventHandler(this.cbx_FlussoInviato_SelectedIndexChanged);
            // 
            // lblFlussoInviato
            // 
            this.lblFlussoInviato.AutoSize = true;
            this.lblFlussoInviato.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFlussoInviato.Location = new System.Drawing.Point(12, 20);
            this.lblFlussoInviato.Name = "lblFlussoInviato";
            this.lblFlussoInviato.Size = new System.Drawing.Size(252, 13);
            this.lblFlussoInviato.TabIndex = 44;
            this.lblFlussoInviato.Text = "";
            // 
            // webEsito
            // 
            this.webEsito.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.webEsito.Location = new System.Drawing.Point(15, 44);
            this.webEsito.Multiline = true;
            this.webEsito.Name = "webEsito";
            this.webEsito.ReadOnly = true;
            this.webEsito.Size = new System.Drawing.Size(557, 86);
            this.webEsito.TabIndex = 45;
            // 
            // lblAnomalie
            // 
            this.lblAnomalie.AutoSize = true;
            this.lblAnomalie.Location = new System.Drawing.Point(12, 146);
            this.lblAnomalie.Name = "lblAnomalie";
            this.lblAnomalie.Size = new System.Drawing.Size(89, 13);
            this.lblAnomalie.TabIndex = 46;
            this.lblAnomalie.Text = "";
            // 
            // dgvAnomalieFlusso
            // 
            this.dgvAnomalieFlusso.AllowUserToAddRows = false;
            this.dgvAnomalieFlusso.AllowUserToDeleteRows = false;
            this.dgvAnomalieFlusso.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvAnomalieFlusso.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAnomalieFlusso.Location = new System.Drawing.Point(15, 162);
            this.dgvAnomalieFlusso.Name = "dgvAnomalieFlusso";
            this.dgvAnomalieFlusso.Size = new System.Drawing.Size(554, 293);
            this.dgvAnomalieFlusso.TabIndex = 47;
            this.dgvAnomalieFlusso.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.DataGridView1_CellPainting);
            // 
            // lblErroreMessaggio
            // 
            this.lblErroreMessaggio.AutoSize = true;
            this.lblErroreMessaggio.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblErroreMessaggio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblErroreMessaggio.Location = new System.Drawing.Point(21, 171);
            this.lblErroreMessaggio.Name = "lblErroreMessaggio";
            this.lblErroreMessaggio.Size = new System.Drawing.Size(71, 13);
            this.lblErroreMessaggio.TabIndex = 48;
            this.lblErroreMessaggio.Text = "";
            // 
            // btnSalva
            // 
            this.btnSalva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSalva.Location = new System.Drawing.Point(494, 461);
            this.btnSalva.Name = "btnSalva";
            this.btnSalva.Size = new System.Drawing.Size(75, 23);
            this.btnSalva.TabIndex = 49;
            this.btnSalva.Text = "Salva";
            this.btnSalva.UseVisualStyleBackColor = true;
            this.btnSalva.Click += new System.EventHandler(this.Btn_Salva_Click);
            // 
            // frmEsitoFlussi
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 494);
            this.Controls.Add(this.btnSalva);
            this.Controls.Add(this.lblErroreMessaggio);
            this.Controls.Add(this.dgvAnomalieFlusso);
            this.Controls.Add(this.lblAnomalie);
            this.Controls.Add(this.webEsito);
            this.Controls.Add(this.lblFlussoInviato);
            this.Controls.Add(this.cbx_FlussoInviato);
            this.Name = "frmEsitoFlussi";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Flussi inviati";
            this.Load += new System.EventHandler(this.frmEsitoFlussi_Load);
            this.Shown += new System.EventHandler(this.frmEsitoFlussi_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAnomalieFlusso)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
