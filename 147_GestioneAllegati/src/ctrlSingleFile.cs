/*
 * Builds one clickable tile for an ExtendedAttachment, showing a type icon, a title, a date, a
 * cloud state icon, a checkbox and connector images that join grouped attachments. The constructor
 * does all the setup in a fixed order: setImg picks the type icon, the title and the date go into
 * the labels, setCloudStatus picks the cloud icon, then the parent/child flags set the connectors,
 * and getNomiAllegati builds the group detail for labelInfo. setCloudStatus stores a Tag string
 * that pictureBoxCloud_MouseHover later reads to pick its tooltip text. Clicks raise ReadAllegato
 * and checkbox changes raise SingleFileCheckedChanged. NascondiFiglio and VisualizzaFiglio share
 * one flag so that a show call restores only connectors that a hide call removed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Beans;

using GestioneAllegati.Tipi;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    public partial class ctrlSingleFile : UserControl, ICtrlFile
    {
        /// <summary>
        /// Set only by setImg, when Tipo has a value that matches a case, or by
        /// ChangeTipoDiAllegato; otherwise it keeps the enum's default value.
        /// </summary>
        private TipiDiAllegato tipoAllegato;
        private ExtendedAttachment allegatoEsteso;
        /// <summary>
        /// Copies the status argument of setCloudStatus; it stays false when AllegatoOriginario is
        /// null, because the constructor then never calls setCloudStatus.
        /// </summary>
        private bool isOnCloud;
        private bool hasChild;
        private bool controlloTipoEseguito;

        /// <summary>
        /// One ToolTip serves both labelNome and labelInfo, so they share the AutoPopDelay set in
        /// the constructor.
        /// </summary>
        private ToolTip ttLabel = null;

        /// <summary>
        /// Decided once in the constructor from page, group position and annotation; nothing else
        /// changes it.
        /// </summary>
        private bool haPadre;

        private string dettaglioDuplicati;

        public TipiDiAllegato TipoAllegato
        {
            get
            {
                return tipoAllegato;
            }
        }

        public Allegato Attachment
        {
            get
            {
                return allegatoEsteso.AllegatoOriginario;
            }
            set
            {
                allegatoEsteso.AllegatoOriginario = value;
            }
        }

        public ExtendedAttachment AllegatoEsteso
        {
            get
            {
                return allegatoEsteso;
            }
        }

        public bool IsChecked
        {
            get
            {
                return checkBoxAllegato.Checked;
            }
            set
            {
                checkBoxAllegato.Checked = value;
            }
        }

        public bool IsOnCloud
        {
            get
            {
                return isOnCloud;
            }
        }

        public bool HasChild
        {
            get
            {
                return hasChild;
            }
            // With true, both panelChild and the bottom connector become visible; with false, only
            // the bottom image is hidden, and panelChild and the top connector stay as they were.
            set
            {
                hasChild = value;
                if (hasChild)
                {
                    panelChild.Visible = true;
                    pictureBoxBottom.Visible = true;
                }
                else
                {
                    pictureBoxBottom.Visible = false;
                }
            }
        }

        public bool ControlloTipoEseguito
        {
            get
            {
                return controlloTipoEseguito;
            }
            set
            {
                controlloTipoEseguito = value;
            }
        }
        public bool HasFather
        {
            get
            {
                return haPadre;
            }
        }

        /// <summary>
        /// ReadAllegato is raised with this control as sender; SingleFileCheckedChanged is raised
        /// with the checkbox as sender.
        /// </summary>
        public event EventHandler ReadAllegato;
        public event EventHandler SingleFileCheckedChanged;

        /// <summary>
        /// Returns the label text, which for a group includes the "Gruppo di allegati: " prefix
        /// added in the constructor.
        /// </summary>
        public string NomeVisualizzato
        {
            get
            {
                return labelNome.Text;
            }
        }

        /// <summary>
        /// Threshold used by setCloudStatus; the constructor overwrites it before its first call to
        /// setCloudStatus.
        /// </summary>
        int maxsize = 524288;
        /// <summary>
        /// esiste becomes the cloud status, visualizzaCloud decides whether the cloud icon is shown
        /// at all, and maxSize sets the size limit.
        /// </summary>
        public ctrlSingleFile(ExtendedAttachment allegato, bool esiste, bool visualizzaCloud, int maxSize)
        {
            InitializeComponent();
            // Has to be set before setCloudStatus runs below, because the size comparison there
            // reads maxsize.
            maxsize = maxSize;

            // One pixel of padding is the resting state; MouseEnter swaps it for zero padding and
            // a 3D border, and MouseLeave brings it back.
            Padding = new Padding(1);

            allegatoEsteso = allegato;

            ttLabel = new ToolTip();

            // Without a Tipo, setImg is skipped, so the icon stays the designer's help image and
            // tipoAllegato keeps its default.
            if (allegato.Tipo.HasValue)
            {
                setImg(allegato.Tipo.Value);
            }


            #region imposta descrizione/titolo allegato
            // A non-empty Duplicati list marks the tile as a group, and its title gets a prefix
            // before the title that CercaTitolo returns.
            if (allegato.Duplicati.Count > 0)
            {
                labelNome.Text = "Gruppo di allegati: ";
            }
            else
            {
                labelNome.Text = "";
            }

            labelNome.Text += GestioneAllegatiLib.AllegatiUtils.CercaTitolo(allegato.AllegatoOriginario, allegato.AccRelativo, allegato.CertificatoRelativo, allegato.ProblemaRelativo, allegato.Problema, allegato.PianoTerapeuticoRelativo, allegato.ConcessioneRelativa, allegato.IdFascicolo);

            // The date is computed only if it is missing; if it is still missing after the
            // calculation, the date label is hidden.
            if (!allegatoEsteso.DataVisualizzata.HasValue)
            {
                allegatoEsteso.CalcolaDataVisualizzata();
            }

            if (AllegatoEsteso.DataVisualizzata.HasValue)
            {
                labelData.Text = AllegatoEsteso.DataVisualizzata.Value.ToString("dd-MM-yyyy");
            }
            else
            {
                labelData.Visible = false;
            }

            ttLabel.AutoPopDelay = 10000;
            // The tooltip is set after the title is complete, so it shows the full text, prefix
            // included, for 10000 milliseconds even when the label truncates it.
            ttLabel.SetToolTip(labelNome, labelNome.Text);
            #endregion
            #region alberarura allegati
            if (allegato.AllegatoOriginario != null)
            {
                // Writes the displayed title back into the shared Allegato object, so any code
                // that reads Titolo later sees this text.
                allegato.AllegatoOriginario.Titolo = labelNome.Text;

                setCloudStatus(esiste, allegato.FileSize, visualizzaCloud);

                // All three conditions are needed to treat the item as a child: page above zero,
                // not first of its group, and a non-empty annotation.
                if (allegato.AllegatoOriginario.Pagina > 0 && !allegato.FirstOfTheGroup && !string.IsNullOrEmpty(allegato.AllegatoOriginario.Annotazione))
                {
                    //sono un figlio
                    haPadre = true;
                }

                if (!haPadre)
                {
                    panelChild.Visible = false;
                    pictureBoxTop.Visible = false;
                    pictureBoxBottom.Visible = false;
                }
                else
                {
                    panelChild.Visible = true;
                    pictureBoxTop.Visible = true;
                    pictureBoxBottom.Visible = false;
                }
            }
            // This runs after the haPadre block, so an item that is both child and parent ends
            // with the top connector from that block plus the bottom one from the HasChild setter.
            if (allegato.HasFiglio)
            {
                HasChild = true;
            }
            #endregion

            // When there are no duplicates, the string is empty and labelInfo keeps its designer
            // default, hidden.
            dettaglioDuplicati = getNomiAllegati();

            if (!string.IsNullOrWhiteSpace(dettaglioDuplicati))
            {
                #region mostra dettaglio gruppo
                ttLabel.SetToolTip(labelInfo, labelNome.Text + Environment.NewLine + dettaglioDuplicati);
                labelInfo.Visible = true;
            }
                #endregion
            }

        /// <summary>
        /// Values with no case leave both the icon and tipoAllegato unchanged; rtf and testo share
        /// one text icon, and DavinatiPDF reuses the Word icon.
        /// </summary>
        private void setImg(TipiDiAllegato tipofile)
        {
            switch (tipofile)
            {
                case TipiDiAllegato.documento:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docWord;
                    this.tipoAllegato = TipiDiAllegato.documento;
                    break;
                case TipiDiAllegato.excel:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docExcel;
                    this.tipoAllegato = TipiDiAllegato.excel;
                    break;
                case TipiDiAllegato.immagine:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docImage;
                    this.tipoAllegato = TipiDiAllegato.immagine;
                    break;
                case TipiDiAllegato.pdf:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docPdf;
                    tipoAllegato = TipiDiAllegato.pdf;
                    break;
                case TipiDiAllegato.rtf:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docText;
                    tipoAllegato = TipiDiAllegato.rtf;
                    break;
                case TipiDiAllegato.testo:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docText;
                    this.tipoAllegato = TipiDiAllegato.testo;
                    break;
                case TipiDiAllegato.html:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docHtml;
                    this.tipoAllegato = TipiDiAllegato.html;
                    break;
                case TipiDiAllegato.Link:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.external_link_24;
                    this.tipoAllegato = TipiDiAllegato.Link;
                    break;
                case TipiDiAllegato.DavinatiPDF:
                    pictureBoxTipo.Image = GestioneAllegati.Properties.Resources.docWord;
                    this.tipoAllegato = TipiDiAllegato.DavinatiPDF;
                    break;
                default:
                    break;
            }

            pictureBoxTipo.Refresh();
        }

        /// <summary>
        /// The checks run in a fixed order: status wins first, then size &gt;= maxsize, then size
        /// &lt;= 0. With maxsize 1000, a size of 1000 gives cloundNo, 0 gives notFound and 500
        /// gives cloudOff. The Tag strings must match the literals compared in
        /// pictureBoxCloud_MouseHover character for character.
        /// </summary>
        public void setCloudStatus(bool status, long size, bool cloudStatus)
        {
            isOnCloud = status;
            if (status)
            {
                pictureBoxCloud.Image = GestioneAllegati.Properties.Resources.cloudOn;
                pictureBoxCloud.Tag = "cloudOn";
            }
            else
            {
                if (size >= maxsize)
                {
                    pictureBoxCloud.Image = GestioneAllegati.Properties.Resources.cloundNo;
                    pictureBoxCloud.Tag = "cloundNo";
                }
                else if (size <= 0)
                {
                    pictureBoxCloud.Image = GestioneAllegati.Properties.Resources.cloundNo;
                    pictureBoxCloud.Tag = "notFound";
                }
                else
                {
                    pictureBoxCloud.Image = GestioneAllegati.Properties.Resources.cloudOff;
                    pictureBoxCloud.Tag = "cloudOff";
                }
            }
            // A false value hides and disables the icon; a later call with true only refreshes it
            // and does not make it visible again.
            if (!cloudStatus)
            {
                pictureBoxCloud.Visible = false;
                pictureBoxCloud.Enabled = false;
            }
            else
            {
                pictureBoxCloud.Refresh();
            }
        }

        /// <summary>
        /// Restores GhostWhite, the designer's background; the Click handler and Highlight both set
        /// LightGreen.
        /// </summary>
        public void UnHighlight()
        {
            BackColor = Color.GhostWhite;
        }

        public void Highlight()
        {
            BackColor = Color.LightGreen;
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value actually changes, which in
        /// turn raises SingleFileCheckedChanged; the IsChecked setter behaves the same way.
        /// </summary>
        public void Checked(bool check)
        {
            checkBoxAllegato.Checked = check;
        }

        /// <summary>
        /// MouseEnter and MouseLeave are wired on the control and most of its children, so moving
        /// between children fires many enter/leave pairs; this flag keeps the style from being
        /// applied again on each one.
        /// </summary>
        bool entered = false;


        /// <summary>
        /// Shared by the control, labelNome and both icons; whichever of them is clicked, the event
        /// is raised with this control as sender. It highlights the tile but never removes the
        /// highlight.
        /// </summary>
        private void ctrlSingleFile_Click(object sender, EventArgs e)
        {
            BackColor = Color.LightGreen;

            if (ReadAllegato != null)
            {
                ReadAllegato(this, e);
            }
        }

        private void pictureBoxCloud_MouseHover(object sender, EventArgs e)
        {
            // Tag is always set in setCloudStatus, and the constructor calls it only when
            // AllegatoOriginario is not null. Before that, Tag is null and no tooltip is shown.
            // Each hover also creates a new ToolTip.
            if (pictureBoxCloud.Tag == null)
            {
                return;
            }

            if (pictureBoxCloud.Tag.ToString() == "cloudOn")
            {
                ToolTip ttOn = new ToolTip();
                ttOn.SetToolTip(pictureBoxCloud, "Allegato su cloud");
            }
            else if (pictureBoxCloud.Tag.ToString() == "cloudOff")
            {
                ToolTip ttOff = new ToolTip();
                ttOff.SetToolTip(pictureBoxCloud, "Allegato non presente su cloud");
            }
            else if (pictureBoxCloud.Tag.ToString() == "cloundNo")
            {
                ToolTip ttdim = new ToolTip();
                ttdim.SetToolTip(pictureBoxCloud, "Allegato troppo grande per l'invio su cloud");
            }
            else if (pictureBoxCloud.Tag.ToString() == "notFound")
            {
                ToolTip nFound = new ToolTip();
                nFound.SetToolTip(pictureBoxCloud, "Allegato non esistente");
            }
        }

        /// <summary>
        /// Focus plus a border and padding change made between SuspendLayout and ResumeLayout, so
        /// the tile relays out once.
        /// </summary>
        private void ctrlSingleFile_MouseEnter(object sender, EventArgs e)
        {
            if (!entered)
            {
                Focus();
                SuspendLayout();
                BorderStyle = BorderStyle.Fixed3D;
                Padding = new Padding(0);
                Cursor = Cursors.Hand;
                ResumeLayout();
                entered = true;
            }
        }

        private void ctrlSingleFile_MouseLeave(object sender, EventArgs e)
        {
            // MousePosition is in screen coordinates and is converted to client coordinates; the
            // style is reset only when the cursor has truly left the tile, not when it only moves
            // from the control onto a child.
            if (entered && !ClientRectangle.Contains(PointToClient(MousePosition)))
            {
                SuspendLayout();
                BorderStyle = BorderStyle.FixedSingle;
                Padding = new Padding(1);
                Cursor = Cursors.Hand;
                entered = false;
                ResumeLayout();
            }
        }

        private void checkBoxAllegato_CheckedChanged(object sender, EventArgs e)
        {
            if (SingleFileCheckedChanged != null)
            {
                SingleFileCheckedChanged(sender, e);
            }
        }

        private void labelNome_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Set by NascondiFiglio only when it hides a panel that was visible, so VisualizzaFiglio
        /// shows panels again only where they had been shown; tiles without connectors stay hidden.
        /// A second hide call leaves the flag true from the first call.
        /// </summary>
        bool collegamentiNascostiDaFiltri = false;
        public void NascondiFiglio()
        {
            if (panelChild.Visible)
            {
                collegamentiNascostiDaFiltri = true;
            }

            panelChild.Visible = false;
        }

        public void VisualizzaFiglio()
        {
            if (collegamentiNascostiDaFiltri)
            {
                panelChild.Visible = true;
                collegamentiNascostiDaFiltri = false;
            }
        }

        /// <summary>
        /// Builds one line per duplicate, as an optional "date - " prefix followed by a name. The
        /// branch is chosen by the Riferimento of the outer attachment, not by each duplicate's
        /// own. An exception inside the loop is swallowed, and the text built up to that point is
        /// returned.
        /// </summary>
        internal string getNomiAllegati()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            try
            {
                foreach (ExtendedAttachment ea in allegatoEsteso.Duplicati)
                {
                    if (allegatoEsteso.Riferimento == RiferimentoAllegato.accertamenti)
                    {
                        Accertamento accRelativo = ea.AccRelativo;
                        if (accRelativo != null)
                        {
                            if (accRelativo.DataRegistrazione.HasValue)
                            {
                                // The dates here use dd/MM/yyyy, unlike the dd-MM-yyyy format on
                                // labelData.
                                _ = sb.Append(accRelativo.DataRegistrazione.Value.ToString("dd/MM/yyyy"));
                                _ = sb.Append(" - ");
                            }

                            _ = sb.AppendLine(accRelativo.Nome);
                        }
                    }
                    else if (allegatoEsteso.Riferimento == RiferimentoAllegato.descrizioniProblemi)
                    {
                        SOVP proRelativo = ea.ProblemaRelativo;
                        if (proRelativo.DataOpen.HasValue)
                        {
                            _ = sb.Append(proRelativo.DataOpen.Value.ToString("dd/MM/yyyy"));
                            _ = sb.Append(" - ");
                        }

                        _ = sb.AppendLine(proRelativo.Descrizione);
                    }
                    else if (allegatoEsteso.Riferimento == RiferimentoAllegato.problemi)
                    {
                        Problema problRelativo = ea.Problema;
                        if (problRelativo.DataInizio.HasValue)
                        {
                            _ = sb.Append(problRelativo.DataInizio.Value.ToString("dd/MM/yyyy"));
                            _ = sb.Append(" - ");
                        }

                        _ = sb.AppendLine(problRelativo.Descrizione);
                    }
                    else if (allegatoEsteso.Riferimento == RiferimentoAllegato.certificati)
                    {
                        Certificato certRelativo = ea.CertificatoRelativo;
                        if (certRelativo.DataRegistrazione.HasValue)
                        {
                            _ = sb.Append(certRelativo.DataRegistrazione.Value.ToString("dd/MM/yyyy"));
                            _ = sb.Append(" - ");
                        }

                        _ = sb.AppendLine(certRelativo.Nome);
                    }
                    else if (allegatoEsteso.Riferimento == RiferimentoAllegato.pianiterapeutici)
                    {
                        PianoTerapeutico ptRelativo = ea.PianoTerapeuticoRelativo;
                        if (ptRelativo.DataAutorizzazione.HasValue)
                        {
                            _ = sb.Append(ptRelativo.DataAutorizzazione.Value.ToString("dd/MM/yyyy"));
                            _ = sb.Append(" - ");
                        }

                        _ = sb.AppendLine(ptRelativo.Nome);
                    }
                    else if (allegatoEsteso.Riferimento == RiferimentoAllegato.concessioni)
                    {
                        Concessione conRelativo = ea.ConcessioneRelativa;
                        if (conRelativo.DataAutorizzazione.HasValue)
                        {
                            _ = sb.Append(conRelativo.DataAutorizzazione.Value.ToString("dd/MM/yyyy"));
                            _ = sb.Append(" - ");
                        }

                        // For concessioni, the line text comes from Note, not from a name field.
                        _ = sb.AppendLine(conRelativo.Note);
                    }
                }
            }
            catch
            {
            }
            return sb.ToString();
        }

        /// <summary>
        /// Updates the stored type and marks the check as done, but does not call setImg, so
        /// pictureBoxTipo keeps its earlier icon.
        /// </summary>
        public void ChangeTipoDiAllegato(TipiDiAllegato nuovoTipo)
        {
            tipoAllegato = nuovoTipo;
            controlloTipoEseguito = true;
        }
    }
}
