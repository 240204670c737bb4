/*
 * Renders a disability medical certificate from an InvaliditaCertificateData object into an A4
 * portrait PDF, written either to a file or to a string. Both Print overloads set the
 * introductory/integrative flag from TipoCertificato. CreaPagSingola then opens the first page
 * through CreaPage and passes the running Y position to InternalCreaPrimaPagina, which writes the
 * sections from top to bottom. Every row advance goes through addRow, which starts a new page,
 * with the title repeated, when the next row would pass the bottom margin. Because the current
 * page and fonts are instance fields, writes after an advance land on the new page. Free text is
 * wrapped by character count in DividiInRighe, and tick boxes are drawn by CheckBox on top of
 * Rectangle.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;

using pdflib;
using Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Eu.Teltaza.MilleCommons.Beans;

namespace MilleACN
{
    /// <summary>
    /// Keeps the PDF, current page, fonts and layout flag in instance fields that each Print call
    /// replaces, so two Print calls running at once on one instance would share and overwrite them.
    /// </summary>
    public class InvaliditaCertificatePrinter
    {
        private const float ColoreGrigioMedio = 1F;
        private const float ColoreGrigioChiaro = 1F;
        private const float ColoreGrigioChiarissimo = 1F;
        private const float ColoreGrigioIlPiuChiaro = 1F;

        private const float ColoreScritta = 0F;

        private PDF pdf;

        /// <summary>
        /// Row advances passed to addRow, in the same units as the Y coordinates: a section title
        /// takes AltezzaTitolo, a field row AltezzaRiga and a wrapped text line AltezzaRigaLista.
        /// </summary>
        private const float AltezzaTitolo = 22F;
        private const float AltezzaRiga = 18F;
        private const float AltezzaRigaLista = 14F;
        /// <summary>
        /// Serves as the left margin for all text, as the Y where each page's layout starts, and as
        /// part of the bottom reserve checked in addRow.
        /// </summary>
        private const float HorBorder = 30F;
        private const float VertBorder = 15F;
        /// <summary>
        /// Used only by CheckBox, where Y + AltezzaRiga - (H + 1) sets the vertical position of the
        /// X mark inside the box.
        /// </summary>
        private const float H = 9F;

        /// <summary>
        /// Replaced by CreaPage whenever addRow opens a new page; drawing calls read this field at
        /// call time, so they always target the latest page.
        /// </summary>
        private Page page;
        private Font font;
        private Font fontBold;
        /// <summary>
        /// Page height less HorBorder, set by CreaPage; addRow compares against it, so CreaPage
        /// must run before the first addRow.
        /// </summary>
        private float areaHeight;

        private float pagHeight = (float)A4.PORTRAIT[1];
        private float pagWidth = (float)A4.PORTRAIT[0];        

        /// <summary>
        /// True only when TipoCertificato is "0"; any other value, null included, selects the
        /// shorter integrative layout.
        /// </summary>
        private bool isCertificatoIntroduttivo;

        public void Print(InvaliditaCertificateData data, string Filename)
        {
            // FileMode.Create replaces any existing file at Filename.
            var byteStream = new BufferedStream(new FileStream(Filename, FileMode.Create));
            
            pdf = new PDF(byteStream);
            // Must be set before CreaPagSingola, because CreaPage reads it to choose the title and
            // InternalCreaPrimaPagina reads it to choose the sections.
            isCertificatoIntroduttivo = data.TipoCertificato == "0";
            
            CreaPagSingola(data);

            // Flush writes the finished document into the stream; closing the BufferedStream then
            // pushes the buffered bytes to the file.
            pdf.Flush();
            byteStream.Close();
        }

        /// <summary>
        /// Returns the PDF as a string built with Encoding.Default, so a caller must encode it back
        /// with the same code page to recover the original bytes. An exception thrown while laying
        /// out reaches the caller, and no partial PDF is returned.
        /// </summary>
        public string Print(InvaliditaCertificateData data)
        {
            string theString = string.Empty;
            using (var stream = new MemoryStream())
            {
                pdf = new PDF(stream);
                try
                {
                    // Set inside the same call, so a value left by an earlier Print on this
                    // instance never leaks into this layout.
                    isCertificatoIntroduttivo = data.TipoCertificato == "0";
                    CreaPagSingola(data);
                }
                catch
                {
                    throw;
                }
                pdf.Flush();
                // ToArray runs after Flush, so the bytes are the complete document.
                theString = Encoding.Default.GetString(stream.ToArray());
                pdf = null;
            }
            return theString;
        }

        #region Private Methods MILLESCRIPT

        /// <summary>
        /// Starts a new A4 portrait page, recreates both fonts, draws the certificate title and
        /// returns the Y where content starts. Trace: init is 30, the title is drawn at X 32 and Y
        /// 55 in bold size 16, and addRow(30, 22 + 18) returns 70. That result is far from the
        /// bottom limit, so CreaPage never re-enters itself through addRow.
        /// </summary>
        private float CreaPage()
        {
            page = new Page(pdf, A4.PORTRAIT);
            font = new Font(pdf, CoreFont.TIMES_ROMAN);
            fontBold = new Font(pdf, CoreFont.TIMES_BOLD);

            pagHeight = (float)A4.PORTRAIT[1];
            pagWidth = (float)A4.PORTRAIT[0];

            // Leaves room at the bottom; together with the extra reserve in addRow this decides
            // when a page break happens.
            areaHeight = pagHeight - HorBorder;
            float init = HorBorder;
            string txtTitolo = string.Empty;
            

            if (isCertificatoIntroduttivo)
                txtTitolo = TEXT_CERT_INTRODUTTIVO;                
            else
                txtTitolo = TEXT_CERT_INTEGRATIVO;

            // Runs on every page CreaPage creates, so each continuation page repeats the same
            // title.
            WriteText(page, txtTitolo, fontBold, 16, ColoreScritta, ColoreScritta, ColoreScritta, HorBorder + 2, init + 25);
            init = addRow(init, AltezzaTitolo + AltezzaRiga);

            return init;
        }

        private const string FORMATO_DATA = "dd/MM/yyyy";

        const string TEXT_CERT_INTRODUTTIVO = "Certificato medico introduttivo";
        const string TEXT_CERT_INTEGRATIVO = "Certificato medico integrativo";        

        private const string TEXT_ANAGRAFICI_PAZIENTE = "Dati anagrafici del paziente";
        private const string TEXT_COGNOME = "Cognome";
        private const string TEXT_NOME = "Nome";
        private const string TEXT_CF = "C.F.";
        private const string TEXT_SESSO = "Sesso";
        private const string TEXT_TESSERA_SANITARIA = "Tessera Sanitaria";
        private const string TEXT_ASL_APPARTENENZA = "ASL Appartenenza";
        private const string TEXT_NATO_IL = "Nato/a il";
        private const string TEXT_NATO_A = "a";
        private const string TEXT_PROVINCIA = "Prov.";
        private const string TEXT_ANAMNESI = "Anamnesi";
        private const string TEXT_OBIETTIVITA = "Obiettività";
        private const string TEXT_DIAGNOSI = "Diagnosi";
        private const string TEXT_ALTRO = "Altro";
        private const string TEXT_CODICI_ICD9 = "Codici ICD9";
        private const string TEXT_CODICE = "Codice";
        private const string TEXT_TERAPIA = "Terapia";
        private const string TEXT_CERTIFICO_CHE_LA_PERSONA = "Certifico che la persona è:";
        private const string TEXT_IMPOSSIBILITATA_DEAMBULARE = "Impossibilitata a deambulare senza l'aiuto permanente di un accompagnatore:";
        private const string TEXT_ASSISTENZA = "Non in grado di compiere gli atti quotidiani della vita senza assistenza continua:";
        private const string TEXT_MALATTIA_NEOPLASTICA = "Affetta da malattia neoplastica in atto";
        private const string TEXT_PATOLOGIA_ANFFAS = "Affetta da patologia di competenza ANFFAS";
        private const string TEXT_CODICE_PATOLOGIA_PSICHIATRICA = "Codice Patologia Psichiatrica";
        private const string TEXT_PATOLOGIA_GRAVITA = "Affetta da patologia in situazione di gravità ai sensi del D.M. 2 agosto 2007";
        private const string TEXT_CONTROINDICAZIONI = "Sussistono in atto controindicazioni mediche che rendono rischioso o pericoloso per sé o per gli altri lo spostamento del soggetto dal suo domicilio";
        private const string TEXT_RILASCIATO_AI_FINI = "Il presente certificato è rilasciato ai fini della domanda di:";
        private const string TEXT_INVALIDITA = "Invalidità";
        private const string TEXT_HANDICAP = "Handicap";
        private const string TEXT_DISABILITA = "Disalibità";
        private const string TEXT_CECITA = "Cecità";
        private const string TEXT_SORDITA = "Sordità";
        private const string TEXT_SORDOCECITA = "Sordocecità";
        private const string TEXT_SEGNALO_CHE = "Segnalo che:";
        private const string TEXT_ART_41 = "Per gli effetti di cui all’art. 41 Legge n. 183/2010, una o più infermità, per le quali si chiede il riconoscimento dello stato invalidante, potrebbero dipendere da fatto illecito di terzi";
        private const string TEXT_LUOGO_DATA = "Luogo e data";
        private const string TEXT_LUOGO = "Luogo";
        private const string TEXT_DATA = "Data";
        private const string TEXT_DATI_MEDICO = "Dati del medico";
        private const string TEXT_COGNOME_MEDICO = "Cognome";
        private const string TEXT_NOME_MEDICO = "Nome";
        private const string TEXT_NUMERO_ALBO = "N° Iscrizione all'ordine provinciale dei medici";
        private const string TEXT_PROVINCIA_ISCRIZIONE = "Provincia di Iscrizione all'albo";
        private const string TEXT_SPECIALIZZAZIONE = "Specializzazione";

        /// <summary>
        /// Returns Y advanced by altezza, unless the result leaves less than HorBorder + 40 = 70
        /// units before areaHeight. In that case it opens a new page through CreaPage and returns
        /// that page's start Y of 70. Since areaHeight is pagHeight - 30, a break happens once r
        /// exceeds pagHeight - 100. The height of the row that caused the break is dropped rather
        /// than carried over to the new page.
        /// </summary>
        private float addRow(float Y, float altezza)
        {
            float r = Y + altezza;
            if (areaHeight - (r + HorBorder + 40) < 0)
            {
                r = CreaPage();
                return r;
            }
            else
                return r;                
        }

        private void CreaPagSingola(InvaliditaCertificateData Data)
        {
            // The layout starts from the Y below the title that CreaPage returns, which is 70.
            float init = CreaPage();
            InternalCreaPrimaPagina(init, pagWidth, 0, font, fontBold, Data);            
        }

        /// <summary>
        /// Null or empty text draws nothing, which lets callers turn the blank entries from
        /// DividiInRighe into pure spacing. The size is set on the shared Font object, so every
        /// call passes its own size rather than relying on the previous one.
        /// </summary>
        private void WriteText(Page page, String Testo, Font font, float FontSize, float R, float G, float B, float X, float Y)
        {
            if (!string.IsNullOrEmpty(Testo))
            {
                font.SetSize(FontSize);

                TextLine textline = new TextLine(font);
                textline = new TextLine(font, Testo);
                textline.SetPosition(X, Y);
                textline.DrawOn(page);
            }
        }

        #region Metodi di stampa

        /// <summary>
        /// Wraps text into lines of fewer than lunghezzaRiga characters, breaking at the last space
        /// inside each chunk. Trace with "abc def ghi" and length 5: chunk "abc d" breaks at index
        /// 3 and gives "abc"; the rest " def ghi" is trimmed and gives "def"; then "ghi" is shorter
        /// than 5 and is taken whole. An empty entry closes the paragraph, so the result is ["abc",
        /// "def", "ghi", ""]. A null origine fails at Split; the callers here pass only checked or
        /// constant text.
        /// </summary>
        private List<string> DividiInRighe(string origine, int lunghezzaRiga)
        {
            // A zero or negative length could never shorten the text, so it is rejected up front.
            if (lunghezzaRiga <= 0)
                throw new ArgumentException("La lunghezza deve essere maggiore di zero");

            List<string> righe = new List<string>();

            // Each '\n'-separated paragraph is wrapped on its own; a paragraph with no characters
            // adds only the closing empty entry.
            foreach (var rigaDivisa in origine.Split('\n'))
            {
                string restante = rigaDivisa;
                while (!string.IsNullOrEmpty(restante))
                {
                    // Trimming removes the leading space left by the previous cut and a trailing
                    // '\r' from CRLF text. It also guarantees the chunk never starts with a space,
                    // so LastIndexOf never returns 0 and each pass makes restante shorter.
                    restante = restante.Trim();

                    // The strict < means a piece exactly lunghezzaRiga long still goes through the
                    // split below: with a space it is broken there, without one it is taken whole.
                    if (restante.Length < lunghezzaRiga)
                    {
                        righe.Add(restante);
                        break;
                    }

                    string temp = restante.Substring(0, lunghezzaRiga);

                    // No space within the chunk means one word is longer than the limit, so it is
                    // cut hard at lunghezzaRiga characters.
                    int indice = temp.LastIndexOf(' ');
                    if (indice == -1)
                    {
                        righe.Add(temp);
                        restante = restante.Substring(lunghezzaRiga);
                    }
                    else
                    {
                        righe.Add(temp.Substring(0, indice).Trim());
                        // The remainder keeps its leading space; the Trim at the top of the loop
                        // drops it.
                        restante = restante.Substring(indice);
                    }
                }
                // Every paragraph ends with an empty entry; WriteText skips it but the caller's
                // addRow still runs, adding one blank list row after each paragraph.
                righe.Add("");
            }

            return righe;
        }
                
        /// <summary>
        /// Writes every section starting at Y pHeight and returns the final Y. init is the left
        /// margin; each row's text is drawn at pHeight + 25, and each row ends with addRow, which
        /// may switch to a new page. The page width is split into three columns of width w for the
        /// patient rows and the request types, and into two columns of width h for the place/date
        /// and doctor rows.
        /// </summary>
        private float InternalCreaPrimaPagina(float pHeight, float pWidth, float pInit, Font font, Font fontBold, InvaliditaCertificateData data)
        {
            try
            {
                float init = HorBorder;
                // For A4 portrait at 595 points wide, w = (595 - 60) / 3 ≈ 178.3, so the three
                // columns start at X 40, about 208.3 and about 386.7.
                var w = (pWidth - HorBorder * 2) / 3;

                // Inizio della stampa

                #region Dati anagrafici

                WriteText(page, TEXT_ANAGRAFICI_PAZIENTE, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                pHeight = addRow(pHeight, AltezzaTitolo);

                WriteText(page, TEXT_COGNOME + " " + data.PazienteCognome, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                WriteText(page, TEXT_NOME + " " + data.PazienteNome, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + w, pHeight + 25);
                WriteText(page, TEXT_CF + " " + data.PazienteCodicefiscale, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + (w * 2f), pHeight + 25);

                pHeight = addRow(pHeight, AltezzaRiga);

                WriteText(page, TEXT_SESSO + " " + data.PazienteSesso.ToString(), font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                WriteText(page, TEXT_TESSERA_SANITARIA + " " + data.PazienteTesserasanitaria, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + w, pHeight + 25);
                WriteText(page, TEXT_ASL_APPARTENENZA + " " + data.PazienteAslappartenenza, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + (w * 2f), pHeight + 25);

                pHeight = addRow(pHeight, AltezzaRiga);

                // A null birth date adds nothing after the label, so the row reads "Nato/a il"
                // followed directly by the place.
                WriteText(page, TEXT_NATO_IL + " " + data.PazienteDatanascita?.ToString(FORMATO_DATA) + " " + TEXT_NATO_A + " " + data.PazienteLuogonascita, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                WriteText(page, TEXT_PROVINCIA + " " + data.PazienteProvincianascita.ToUpper(), font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + (w * 2f), pHeight + 25);

                // A title-plus-row advance leaves a visible gap before the next section heading.
                pHeight = addRow(pHeight, AltezzaTitolo + AltezzaRigaLista);

                // Anamnesis and objectivity appear only on the introductory certificate.
                if (isCertificatoIntroduttivo)
                {
                    WriteText(page, TEXT_ANAMNESI, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRiga);

                    // When the text is empty, one list row is still added so the gap under the
                    // heading matches the filled case.
                    if (!string.IsNullOrEmpty(data.Anamnesi))
                    {
                        foreach (var riga in DividiInRighe(data.Anamnesi, 100))
                        {
                            WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                            pHeight = addRow(pHeight, AltezzaRigaLista);
                        }
                    }
                    else
                        pHeight = addRow(pHeight, AltezzaRigaLista);

                    pHeight = addRow(pHeight, AltezzaTitolo);
                    WriteText(page, TEXT_OBIETTIVITA, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRiga);

                    if (!string.IsNullOrEmpty(data.Obiettivita))
                    {
                        foreach (var riga in DividiInRighe(data.Obiettivita, 100))
                        {
                            WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                            pHeight = addRow(pHeight, AltezzaRigaLista);
                        }
                    }
                    else
                        pHeight = addRow(pHeight, AltezzaRigaLista);
                }

                // The diagnosis section is printed for both certificate types and is wrapped at 80
                // characters, narrower than the 100 used for the other free text.
                pHeight = addRow(pHeight, AltezzaTitolo);
                WriteText(page, TEXT_DIAGNOSI, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                pHeight = addRow(pHeight, AltezzaRiga);

                if (!string.IsNullOrEmpty(data.Diagnosi))
                {
                    foreach (var riga in DividiInRighe(data.Diagnosi, 80))
                    {
                        WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                        pHeight = addRow(pHeight, AltezzaRigaLista);
                    }
                }
                else
                    pHeight = addRow(pHeight, AltezzaRigaLista);

                pHeight = addRow(pHeight, AltezzaTitolo);

                // Other notes, ICD9 codes and therapy appear only on the introductory certificate.
                if (isCertificatoIntroduttivo)
                {
                    WriteText(page, TEXT_ALTRO, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRiga);

                    if (!string.IsNullOrEmpty(data.Altro))
                    {
                        foreach (var riga in DividiInRighe(data.Altro, 100))
                        {
                            WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                            pHeight = addRow(pHeight, AltezzaRigaLista);
                        }
                    }
                    else
                        pHeight = addRow(pHeight, AltezzaRigaLista);

                    pHeight = addRow(pHeight, AltezzaTitolo);
                    WriteText(page, TEXT_CODICI_ICD9, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRiga);

                    // Codes and descriptions are paired by index. A code with no description at
                    // its index, or with an empty one, gets a plain AltezzaRiga row.
                    if (data.CodiciICD9.Count > 0)
                    {

                        for (int i = 0; i < data.CodiciICD9.Count; i++)
                        {
                            WriteText(page, TEXT_CODICE + " " + data.CodiciICD9[i], font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                            if (data.DescrizioneICD9.Count > 0 && i < data.DescrizioneICD9.Count)
                            {
                                if (!string.IsNullOrEmpty(data.DescrizioneICD9[i]))
                                {
                                    foreach (var riga in DividiInRighe(data.DescrizioneICD9[i], 70))
                                    {
                                        // Descriptions are drawn at X init + 80 = 110, beside the
                                        // code, so their first wrapped line shares the code's row.
                                        // The trailing empty entry from DividiInRighe separates
                                        // one code from the next.
                                        WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 80, pHeight + 25);
                                        pHeight = addRow(pHeight, AltezzaRigaLista);
                                    }
                                }
                                else
                                    pHeight = addRow(pHeight, AltezzaRiga);
                            }
                            else
                            {
                                pHeight = addRow(pHeight, AltezzaRiga);
                            }
                        }
                    }
                    else
                        pHeight = addRow(pHeight, AltezzaRigaLista);

                    pHeight = addRow(pHeight, AltezzaTitolo);
                    WriteText(page, TEXT_TERAPIA, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRiga);

                    if (!string.IsNullOrEmpty(data.Terapia))
                    {
                        foreach (var riga in DividiInRighe(data.Terapia, 100))
                        {
                            WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                            pHeight = addRow(pHeight, AltezzaRigaLista);
                        }
                    }
                    else
                        pHeight = addRow(pHeight, AltezzaRigaLista);
                }

                #endregion Dati anagrafici

                // Half of the usable width: for a width of 595, h = 267.5, so the second column
                // starts at X 297.5.
                var h = (pWidth - HorBorder * 2) / 2;

                pHeight = addRow(pHeight, AltezzaTitolo);

                #region Dichiarazioni

                WriteText(page, TEXT_CERTIFICO_CHE_LA_PERSONA, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                pHeight = addRow(pHeight, AltezzaRiga);

                WriteText(page, TEXT_IMPOSSIBILITATA_DEAMBULARE, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                // Answers are string codes: "1" ticks Si and "0" ticks No. Any other value leaves
                // both boxes empty.
                CheckBox(page, init + 365F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.NonDeambulante == "1");
                WriteText(page, "Si", font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 380F, pHeight + 25);
                CheckBox(page, init + 405F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.NonDeambulante == "0");
                WriteText(page, "No", font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 420F, pHeight + 25);

                // The third choice, "Non mi esprimo", matched by "2", is offered only on the
                // introductory certificate; on the integrative one "2" leaves every box empty.
                if (isCertificatoIntroduttivo)
                {
                    CheckBox(page, init + 445F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.NonDeambulante == "2");
                    WriteText(page, "Non mi esprimo", font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 460F, pHeight + 25);
                }

                pHeight = addRow(pHeight, AltezzaRiga);

                WriteText(page, TEXT_ASSISTENZA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10F, pHeight + 25);
                CheckBox(page, init + 365F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.Assistenza == "1");
                WriteText(page, "Si", font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 380F, pHeight + 25);
                CheckBox(page, init + 405F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.Assistenza == "0");
                WriteText(page, "No", font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 420F, pHeight + 25);

                if (isCertificatoIntroduttivo)
                {
                    CheckBox(page, init + 445F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.Assistenza == "2");
                    WriteText(page, "Non mi esprimo", font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 460F, pHeight + 25);
                }

                pHeight = addRow(pHeight, AltezzaRiga);

                if (isCertificatoIntroduttivo)
                {
                    CheckBox(page, init + 10F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.Neoplastica);
                    WriteText(page, TEXT_MALATTIA_NEOPLASTICA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 25, pHeight + 25);

                    pHeight = addRow(pHeight, AltezzaRiga);

                    CheckBox(page, init + 10F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.IsPatologiaANFFAS);
                    string cb = TEXT_PATOLOGIA_ANFFAS;
                    WriteText(page, cb, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 25F, pHeight + 25);

                    // The psychiatric code is written on the ANFFAS row at X 395. It depends on
                    // its own flag, not on the ANFFAS box.
                    if (data.IsPatologiaPsichiatrica)
                    {
                        cb = TEXT_CODICE_PATOLOGIA_PSICHIATRICA + " " + data.CodicePatologiaPsichiatrica;
                        WriteText(page, cb, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 365, pHeight + 25);
                    }

                    pHeight = addRow(pHeight, AltezzaRiga);

                    CheckBox(page, init + 10F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.Gravita);
                    WriteText(page, TEXT_PATOLOGIA_GRAVITA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 25F, pHeight + 25);

                    pHeight = addRow(pHeight, AltezzaRiga);
                }

                // The box sits on the first of the wrapped lines, because pHeight only advances
                // inside the loop that follows. This declaration is printed for both certificate
                // types.
                CheckBox(page, init + 10F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.IsIntrasportabilita);
                foreach (var riga in DividiInRighe(TEXT_CONTROINDICAZIONI, 105))
                {
                    WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 25, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRigaLista);
                }
                pHeight = addRow(pHeight, AltezzaTitolo);

                if (isCertificatoIntroduttivo)
                {
                    WriteText(page, TEXT_RILASCIATO_AI_FINI, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRiga);

                    // The six request types form a 2 x 3 grid using the same column starts as the
                    // patient rows, with each label 15 units right of its box.
                    CheckBox(page, init + 10F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.TipiDomanda.Contains(TipoDomanda.Invalidita));
                    WriteText(page, TEXT_INVALIDITA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 25, pHeight + 25);

                    CheckBox(page, init + w, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.TipiDomanda.Contains(TipoDomanda.Handicap));
                    WriteText(page, TEXT_HANDICAP, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + w + 15, pHeight + 25);

                    CheckBox(page, init + (w * 2f), (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.TipiDomanda.Contains(TipoDomanda.Disabilita));
                    WriteText(page, TEXT_DISABILITA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + (w * 2f) + 15, pHeight + 25);

                    pHeight = addRow(pHeight, AltezzaRiga);

                    CheckBox(page, init + 10F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.TipiDomanda.Contains(TipoDomanda.Cecita));
                    WriteText(page, TEXT_CECITA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 25, pHeight + 25);

                    CheckBox(page, init + w, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.TipiDomanda.Contains(TipoDomanda.Sordita));
                    WriteText(page, TEXT_SORDITA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + w + 15, pHeight + 25);

                    CheckBox(page, init + (w * 2f), (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.TipiDomanda.Contains(TipoDomanda.Sordocecita));
                    WriteText(page, TEXT_SORDOCECITA, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + (w * 2f) + 15, pHeight + 25);

                    pHeight = addRow(pHeight, AltezzaTitolo + AltezzaRigaLista);

                    WriteText(page, TEXT_SEGNALO_CHE, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                    pHeight = addRow(pHeight, AltezzaRiga);

                    CheckBox(page, init + 10F, (pHeight + AltezzaRiga) - 2, AltezzaRiga, font, data.IsArt41);
                    // Wrapped at 110 characters, the widest limit in the layout.
                    foreach (var riga in DividiInRighe(TEXT_ART_41, 110))
                    {
                        WriteText(page, riga, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 25, pHeight + 25);
                        pHeight = addRow(pHeight, AltezzaRigaLista);
                    }
                }
                #endregion Dichiarazioni

                #region Dati del medico

                // The place/date and doctor sections are printed for both certificate types.
                pHeight = addRow(pHeight, AltezzaTitolo);

                WriteText(page, TEXT_LUOGO_DATA, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                pHeight = addRow(pHeight, AltezzaRiga);

                WriteText(page, TEXT_LUOGO + " " + data.Luogo, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                // A null acquisition date leaves only the "Data" label.
                WriteText(page, TEXT_DATA + " " + data.DataAcquisizione?.ToString(FORMATO_DATA), font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + h, pHeight + 25);

                pHeight = addRow(pHeight, AltezzaTitolo + AltezzaRigaLista);

                WriteText(page, TEXT_DATI_MEDICO, fontBold, 12, ColoreScritta, ColoreScritta, ColoreScritta, init + 2, pHeight + 25);
                pHeight = addRow(pHeight, AltezzaRiga);

                WriteText(page, TEXT_COGNOME_MEDICO + " " + data.MedicoCognome, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                WriteText(page, TEXT_NOME_MEDICO + " " + data.MedicoNome, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + h, pHeight + 25);

                pHeight = addRow(pHeight, AltezzaRiga);

                WriteText(page, TEXT_NUMERO_ALBO + " " + data.MedicoIscrizionealbonumero, font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);

                pHeight = addRow(pHeight, AltezzaRiga);

                WriteText(page, TEXT_PROVINCIA_ISCRIZIONE + " " + data.MedicoIscrizionealboprovincia.ToUpper(), font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + 10, pHeight + 25);
                WriteText(page, TEXT_SPECIALIZZAZIONE + " " + data.MedicoSpecializzazione?.ToString(), font, 11, ColoreScritta, ColoreScritta, ColoreScritta, init + h, pHeight + 25);

                #endregion Dati del medico

                return pHeight;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        /// <summary>
        /// Draws an outlined Box with its top-left corner at Left/Top and the given size, in gray
        /// with a 0.75 line width.
        /// </summary>
        private void Rectangle(Page page, float c0, float c1, float c2, float Left, float Top, float Width, float Height)
        {
            double[] c = new double[] { c0, c1, c2 };
            Box box = new Box();
            box.SetPosition(Left, Top);
            box.SetSize(Width, Height);
            box.SetColor(c);
            box.SetColor(RGB.GRAY);
            box.SetLineWidth(0.75);
            box.DrawOn(page);
        }

        /// <summary>
        /// Draws a 10-unit-wide box, AltezzaRiga - 8 high, with an X inside when isChecked is true.
        /// Callers pass Y = row Y + 16, so for a row at Y 100 the box spans 116 to 126. The size 8
        /// X mark is placed at X + 2 and Y 116 + 18 - 10 = 124, close to the row's text position of
        /// 125.
        /// </summary>
        private void CheckBox(Page Page, float X, float Y, float AltezzaRiga, Font font, Boolean isChecked)
        {
            Rectangle(page, ColoreGrigioChiaro, ColoreGrigioChiaro, ColoreGrigioChiaro, X, Y, 10, AltezzaRiga - 8);

            if (isChecked)
                WriteText(page, "X", font, 8, ColoreScritta, ColoreScritta, ColoreScritta, X + 2, Y + AltezzaRiga - (H + 1));
        }

        #endregion Metodi di stampa

        #endregion Private Methods MILLESCRIPT
    }
}
