/*
 * Builds a multi-section PDF report from a list of patient records and saves it where the user
 * chooses. PrintReport loads and unlocks the PDF library, then writes the title, the user line and
 * the period. It then calls the section writers picked by the OpzioniPDF value; each writer walks
 * the whole patient list, draws its own headings and rows, and returns the vertical position top
 * for the next writer to continue from. The writers share one layout rule: top grows down the
 * page, a page breaks once top passes height minus a margin, the page being left gets a footer
 * line and page number, and NewPage resets top to 20. The static _opzioniDiStampa holds the print
 * options, so PrintReport must set it before the PPIP writer or its header reads it.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Flussi59BisCom
{
    /// <summary>
    /// Every member is static, so the class keeps no per-report instance state; the only state
    /// shared between calls is the print-option list stored by PrintReport.
    /// </summary>
    public class PrintFlussi
    {
        /// <summary>
        /// Shared logger; each failure path below writes an error here just before throwing an
        /// exception with the same message.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(PrintFlussi));
        /// <summary>
        /// Print options from the last PrintReport call, read by DrawPPIPS and PPIPsHeader through
        /// Contains; it stays null until PrintReport runs, and Contains on a null list would throw.
        /// </summary>
        private static List<string> _opzioniDiStampa;

        /// <summary>
        /// Entry point: fills one PDF document in memory, asks for a target file, saves it and
        /// opens it; it throws an Exception on library, unlock or missing-path failure, so no file
        /// is written in those cases.
        /// </summary>
        public static void PrintReport(List<Beans.Assistito59Bis> assistiti, string title, string dataDa, string dataA, Beans.IUser user, List<String> requiredPpip, OpzioniPDF sezioniDaStampare, string codiceAslVenetoPreAccorpamento,
            List<string> opzioniDiStampa)
        {
            // Stored first because DrawPPIPS and PPIPsHeader read the options through the static
            // field instead of a parameter.
            _opzioniDiStampa = opzioniDiStampa;
            // The native PDF library is loaded from a file placed in the application's startup
            // folder, so the report fails when that file is missing there.
            Eu.Teltaza.MilleCommons.Utility.PDFLibrary l = new Eu.Teltaza.MilleCommons.Utility.PDFLibrary(Path.Combine(Application.StartupPath, "FS_100.dll"));
            // Unlocking is attempted only after a successful load; the two failures get different
            // messages ("Library Error" for load, "Unlock Error" for unlock) so the log shows
            // which step broke.
            if (l.LibraryLoaded())
            {
                l.UnlockKey("MILLENIUM");
                // Unlocked() returning 0 means the key was refused; the later check wants exactly
                // 1, so any other value also ends in the "Library Error" branch.
                if (l.Unlocked() == 0)
                {
                    log.Error("Unlock Error");
                    throw new Exception("Unlock Error");
                }
            }
            else
            {
                log.Error("Library Error");
                throw new Exception("Library Error");
            }
            // pdf creation
            if (l.Unlocked() == 1)
            {
                // Page size and origin are set once here, and NewPage sets the origin again on
                // every page it adds.
                l.SetPageSize("A4");
                l.SetOrigin(1);


                // Both dimensions are read once from the first page and passed to every writer,
                // which uses them for centring, line ends and the break thresholds such as height
                // - 20.
                double width = l.PageWidth();
                double height = l.PageHeight();

                // top is the running vertical cursor for the whole document: 20 on the first page
                // and the same value NewPage returns for later pages; sx is the left margin for
                // headings and lines.
                double top = 20.0;
                double sx = 10.0;


                // text is passed through to every helper, but DrawHeader, DrawPeriod and
                // DrawPageHeader replace its value before drawing, so only the title call here
                // draws it as given.
                string text = title;
                // title
                l.DrawText((width - l.GetTextWidth(text)) / 2, top, text);
                // Traced from top = 20: the title sits at 20, the user line at 35 (top becomes 50
                // after DrawHeader), and the period line at 50 (top becomes 60), where the first
                // section starts.
                top += 15;
                DrawHeader(l, ref top, sx, text, user);
                DrawPeriod(l, ref top, sx, text, dataDa, dataA);

                // SoloADI prints only the outpatient-appointment section and SoloPPIP only the
                // PPIP section; any other value prints every section in the fixed order errors,
                // hospital visits, outpatient appointments, admissions, PPIP and, conditionally,
                // PDTA.
                if (sezioniDaStampare == OpzioniPDF.SoloADI)
                {
                    top = DrawAppuntamenti(assistiti, l, width, height, ref top, sx, text);
                }
                else if (sezioniDaStampare == OpzioniPDF.SoloPPIP)
                {
                    top = DrawPPIPS(assistiti, l, width, height, ref top, sx, text, requiredPpip, sezioniDaStampare);
                }
                else
                {
                    // Each writer both updates top through ref and returns it; the assignment
                    // keeps the two in step.
                    top = DrawErrori(assistiti, l, width, height, ref top, sx, text);
                    top = DrawVisiteOspedaliere(assistiti, l, width, height, ref top, sx, text, user);
                    top = DrawAppuntamenti(assistiti, l, width, height, ref top, sx, text);
                    top = DrawRicoveri(assistiti, l, width, height, ref top, sx, text);
                    top = DrawPPIPS(assistiti, l, width, height, ref top, sx, text, requiredPpip, sezioniDaStampare);
                    // The PDTA section is added only when the ASL code passed in equals "120", and
                    // only in the all-sections branch.
                    if (codiceAslVenetoPreAccorpamento == "120")
                        top = DrawPDTA(assistiti, l, width, height, ref top, sx, text);
                }

                // An empty filename after the dialog means the user cancelled or gave no name;
                // that is treated as an error below, and the built document is dropped.
                string filename = string.Empty;
                // The dialog opens in a "Millewin" folder under the user's personal documents
                // folder, which is created first if it does not exist.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Millewin");
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Title = "Salva Report";
                // The suggested name carries today's date as day_month_year, for example
                // Report_05_03_2024; underscores keep the name free of path separators.
                saveDialog.FileName = "Report_" + DateTime.Now.ToString("dd_MM_yyyy");
                saveDialog.Filter = "PDF (*.pdf)|*.pdf";
                saveDialog.InitialDirectory = path;
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(saveDialog.FileName))
                        filename = saveDialog.FileName;
                }
                // Reached both on Cancel and on an OK that returned an empty name.
                if (string.IsNullOrEmpty(filename))
                {
                    log.Error("No Path");
                    throw new Exception("No Path");
                }
                // Saving comes before Process.Start so the file exists on disk when the system is
                // asked to open it.
                l.SaveToFile(filename);
                System.Diagnostics.Process.Start(filename);
            }
            else
            {
                log.Error("Library Error");
                throw new Exception("Library Error");
            }
        }

        /// <summary>
        /// Lists patients whose Errore flag is set, one row each with identity and an error
        /// message. Unlike most writers it opens no new page, so the rows follow the period line on
        /// the current page. It returns the cursor below the last row.
        /// </summary>
        private static double DrawErrori(List<Beans.Assistito59Bis> assistiti, Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            // first stays true until an error row is drawn; it decides both whether the column
            // header is drawn and whether a footer is added at the end.
            bool first = true;
            foreach (Beans.Assistito59Bis a in assistiti)
            {
                if (a.Errore)
                {
                    // The overflow check runs before the row is drawn, so a row is never placed
                    // below height - 20; after the break the rows restart under a fresh column
                    // header, for example at 20 + 45 = 65.
                    if (top > height - 20)
                    {
                        DrawPageHeader(l, width, height, sx, text);
                        top = NewPage(l, top);
                        top = AppuntamentiHeader(l, width, height, ref top, sx, text);
                    }
                    if (first)
                    {
                        // The column headings come from AppuntamentiHeader, so this section shows
                        // the "APPUNTAMENTI" title, and its last heading column is "Data
                        // Appuntamento" over the message text.
                        top = AppuntamentiHeader(l, width, height, ref top, sx, text);
                        first = false;
                    }
                    // Text size is set on each row because the header helpers leave it at 8.
                    l.SetTextSize(7.0);
                    l.DrawText(15, top, a.Cognome);
                    l.DrawText(95, top, a.Nome);
                    if (a.DataNascita.HasValue)
                        l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                    l.DrawText(235, top, a.CodiceFiscale);
                    string s = string.Empty;
                    // Known error types get fixed Italian messages; incompleto prefers the
                    // record's own DescErrore when it is not empty, and any other type shows
                    // DescErrore as is, even when it is empty.
                    switch (a.TipoErrore)
                    {
                        case Beans.tipoErrore.multiploCF:
                            s = "Trovati assistiti con codice fiscale uguale/med person";
                            break;
                        case Beans.tipoErrore.incompleto:
                            if (string.IsNullOrEmpty(a.DescErrore))
                            {
                                s = "Anagrafica incompleta/Non trovata";
                            }
                            else
                            {
                                s = a.DescErrore;
                            }
                                break;
                        case Beans.tipoErrore.struttValida:
                            s = "Prestazione con struttura non valida/Non trovata";
                            break;
                        case Beans.tipoErrore.prescrittoreValido:
                            s = "Prestazione con prescrittore non valido";
                            break;
                        case Beans.tipoErrore.prestazioneValida:
                            s = "Prestazione erogata non valida";
                            break;
                        default:
                            s = a.DescErrore;
                            break;
                    }

                    l.DrawText(320, top, s);
                    top += 10;
                }
            }
            // A footer is added only if at least one error row was printed; otherwise the page
            // stays open without a footer for the next section.
            if (!first)
            {
                DrawPageHeader(l, width, height, sx, text);
            }
            return top;

        }
        /// <summary>
        /// Lists hospital admissions on a new page: the patient identity goes once on the first
        /// row, then one row per admission with date, service name, type and an ICD9/hypothesis
        /// cell. Patients with no admissions are skipped.
        /// </summary>
        private static double DrawRicoveri(List<Beans.Assistito59Bis> assistiti, Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            // first controls the new page, the section header and the final footer; firstInCicle
            // controls the separator line drawn above each patient after the first.
            bool first = true;
            bool firstInCicle = true;
            foreach (Beans.Assistito59Bis a in assistiti)
            {
                if (a.Ricoveri.Count > 0)
                {
                    if (first)
                    {
                        // The section always starts on a fresh page, and only when at least one
                        // patient has admissions.
                        top = NewPage(l, top);
                        top = RicoveriHeader(l, width, height, ref top, sx, text);
                        l.SetTextSize(7.0);
                        first = false;
                    }
                    if (!firstInCicle)
                        l.DrawLine(sx, top - 7, width - (sx * 2), top - 7);
                    l.DrawText(15, top, a.Cognome);
                    l.DrawText(95, top, a.Nome);
                    if (a.DataNascita.HasValue)
                        l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                    l.DrawText(235, top, a.CodiceFiscale);
                    firstInCicle = false;
                    // Counts the admissions not yet drawn, so a page break knows whether this
                    // patient still has rows and needs the identity repeated.
                    int righeRimaste = a.Ricoveri.Count;
                    foreach (Beans.Ricovero r in a.Ricoveri)
                    {
                        righeRimaste--;
                        l.DrawText(320, top, r.DataEffettuazione.ToString("dd-MM-yyyy"));
                        l.DrawText(375, top, r.NomePrestazione.ToString());

                        l.DrawText(500, top, r.Tipo.ToString());
                        // The cell joins the code and the hypothesis with "//" only when the code
                        // is not empty, for example "A" and "B" give "A//B", while an empty code
                        // gives just "B".
                        l.DrawText(550, top, r.Motivo.CodiceICD9 + (String.IsNullOrEmpty(r.Motivo.CodiceICD9) ? string.Empty : "//") + r.Motivo.Ipotesi);

                        top += 10;
                        // Here the check runs after the row, so a break follows the row that
                        // crossed height - 20 and the next row starts under a fresh header.
                        if (top > height - 20)
                        {
                            DrawPageHeader(l, width, height, sx, text);
                            top = NewPage(l, top);
                            top = RicoveriHeader(l, width, height, ref top, sx, text);
                            l.SetTextSize(7.0);
                            // Example: with three admissions and a break after the first,
                            // righeRimaste is 2, so the name is drawn again at the top of the new
                            // page; after the last row it is 0 and nothing is repeated.
                            if (righeRimaste > 0)
                            {
                                l.DrawText(15, top, a.Cognome);
                                l.DrawText(95, top, a.Nome);
                                if (a.DataNascita.HasValue)
                                    l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                                l.DrawText(235, top, a.CodiceFiscale);
                            }
                        }
                    }
                }
            }
            if (!first)
            {
                DrawPageHeader(l, width, height, sx, text);
            }
            return top;
        }
        /// <summary>
        /// Lists hospital visits, meaning every visit whose Tipologia is neither of the two
        /// outpatient types that DrawAppuntamenti prints. It continues on the current page and,
        /// like the other row writers, repeats the patient identity after a break. The user
        /// argument is needed for the region check inside the loop.
        /// </summary>
        private static double DrawVisiteOspedaliere(List<Beans.Assistito59Bis> assistiti, Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text, Beans.IUser user)
        {
            bool first = true;
            bool firstInCicle = true;
            foreach (Beans.Assistito59Bis a in assistiti)
            {
                List<Beans.Visita> visite = new List<Beans.Visita>();
                // A new filtered list is built for each patient, so the visits are split between
                // this section and DrawAppuntamenti by Tipologia alone.
                visite.AddRange(a.Visite.FindAll(x => x.Tipologia != Beans.Tipologia.VisitaAmbulCorrElenc && x.Tipologia != Beans.Tipologia.PrestazioneAmbulCorrElenc));

                if (visite.Count > 0)
                {
                    if (first)
                    {
                        // The section header is drawn where the cursor already is, with no page
                        // break first.
                        top = VisiteHeader(l, width, height, ref top, sx, text);
                        l.SetTextSize(7.0);
                        first = false;
                    }
                    if (!firstInCicle)
                        l.DrawLine(sx, top - 7, width - (sx * 2), top - 7);
                    l.DrawText(15, top, a.Cognome);
                    l.DrawText(95, top, a.Nome);
                    if (a.DataNascita.HasValue)
                        l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                    l.DrawText(235, top, a.CodiceFiscale);
                    firstInCicle = false;
                    // Same remaining-row counter as in DrawRicoveri, counting only the filtered
                    // visits.
                    int righeRimaste = visite.Count;
                    foreach (Beans.Visita v in visite)
                    {
                        righeRimaste--;
                        l.DrawText(320, top, v.DataEffettuazione.ToString("dd-MM-yyyy"));

                        // The user must be an INorvatecUser, or the cast throws InvalidCastException.
                        // For region "06" the service name is shown, falling back to the type name
                        // when it is empty.
                        if ("06".Equals(((Beans.INorvatecUser)user).CodiceRegione))
                        {
                            string nomePrestazione = !string.IsNullOrEmpty(v.NomePrestazione) ? v.NomePrestazione : v.Tipologia.ToString();
                            l.DrawText(375, top, nomePrestazione);
                        }
                        else
                        { 
                            l.DrawText(375, top, v.Tipologia.ToString()); 
                        }

                        // An empty or null note is drawn as an empty string.
                        l.DrawText(480, top, (String.IsNullOrEmpty(v.Nota) ? string.Empty : v.Nota));

                        top += 10;
                        // After a break the header is redrawn and the text size reset to 7,
                        // because VisiteHeader leaves it at 8.
                        if (top > height - 20)
                        {
                            DrawPageHeader(l, width, height, sx, text);
                            top = NewPage(l, top);
                            top = VisiteHeader(l, width, height, ref top, sx, text);
                            l.SetTextSize(7.0);
                            if (righeRimaste > 0)
                            {
                                l.DrawText(15, top, a.Cognome);
                                l.DrawText(95, top, a.Nome);
                                if (a.DataNascita.HasValue)
                                    l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                                l.DrawText(235, top, a.CodiceFiscale);
                            }

                        }
                    }
                }
            }
            // firstInCicle and first change together in this method, so this adds the closing
            // footer only when at least one visit row was printed.
            if (!firstInCicle)
            {
                DrawPageHeader(l, width, height, sx, text);
            }
            return top;
        }

        /// <summary>
        /// Prints the outpatient visits (the two types this filter keeps) with the same layout as
        /// the hospital-visit section: date, Tipologia name and note. It draws no new page at the
        /// start. In SoloADI mode it is the only section drawn after the period line.
        /// </summary>
        private static double DrawAppuntamenti(List<Beans.Assistito59Bis> assistiti, Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            bool first = true;
            bool firstInCicle = true;
            foreach (Beans.Assistito59Bis a in assistiti)
            {
                List<Beans.Visita> visite = new List<Beans.Visita>();
                // This filter keeps exactly the visits that DrawVisiteOspedaliere drops, so no
                // visit appears in both sections.
                visite.AddRange(a.Visite.FindAll(x => x.Tipologia == Beans.Tipologia.VisitaAmbulCorrElenc || x.Tipologia == Beans.Tipologia.PrestazioneAmbulCorrElenc));
                if (visite.Count > 0)
                {
                    if (first)
                    {
                        top = AppuntamentiAmbulatorialiHeader(l, width, height, ref top, sx, text);
                        l.SetTextSize(7.0);
                        first = false;
                    }
                    if (!firstInCicle)
                        l.DrawLine(sx, top - 7, width - (sx * 2), top - 7);
                    l.DrawText(15, top, a.Cognome);
                    l.DrawText(95, top, a.Nome);
                    if (a.DataNascita.HasValue)
                        l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                    l.DrawText(235, top, a.CodiceFiscale);
                    firstInCicle = false;
                    int righeRimaste = visite.Count;
                    foreach (Beans.Visita v in visite)
                    {
                        righeRimaste--;
                        l.DrawText(320, top, v.DataEffettuazione.ToString("dd-MM-yyyy"));
                        // Unlike the hospital-visit section, there is no region check here: the
                        // Tipologia name is always printed.
                        l.DrawText(375, top, v.Tipologia.ToString());
                        l.DrawText(480, top, (String.IsNullOrEmpty(v.Nota) ? string.Empty : v.Nota));
                        top += 10;
                        if (top > height - 20)
                        {
                            DrawPageHeader(l, width, height, sx, text);
                            top = NewPage(l, top);
                            top = AppuntamentiAmbulatorialiHeader(l, width, height, ref top, sx, text);
                            l.SetTextSize(7.0);
                            if (righeRimaste > 0)
                            {
                                l.DrawText(15, top, a.Cognome);
                                l.DrawText(95, top, a.Nome);
                                if (a.DataNascita.HasValue)
                                    l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                                l.DrawText(235, top, a.CodiceFiscale);
                            }
                        }
                    }
                }
            }
            // Footer only when something was printed; in SoloADI mode with no matching visits the
            // document gets no footer at all.
            if (!first)
            {
                DrawPageHeader(l, width, height, sx, text);
            }
            return top;
        }

        /// <summary>
        /// Lists each patient's PPIP entries: the date, the code unless hidden, the description, an
        /// "NP" flag and an optional price. It opens a new page first unless PPIP is the only
        /// section. It reads the static print options, so it must run after PrintReport has stored
        /// them.
        /// </summary>
        private static double DrawPPIPS(List<Beans.Assistito59Bis> assistiti, Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text, List<string> requiredPpip, OpzioniPDF sezioniDaStampare)
        {
            bool firstInCicle = true;
            bool first = true;
            foreach (Beans.Assistito59Bis a in assistiti)
            {
                if (a.Ppips.Count > 0)
                {
                    if (first)
                    {
                        if(sezioniDaStampare != OpzioniPDF.SoloPPIP)
                        {
                            // In SoloPPIP mode the section follows the period line on the first
                            // page; otherwise it starts on a fresh page.
                            top = NewPage(l, top);
                        }
                        top = PPIPsHeader(l, width, height, ref top, sx, text);
                        l.SetTextSize(7.0);
                        first = false;
                    }
                    if (!firstInCicle)
                        l.DrawLine(sx, top - 7, width - (sx * 2), top - 7);
                    l.DrawText(15, top, a.Cognome);
                    l.DrawText(95, top, a.Nome);
                    if (a.DataNascita.HasValue)
                        l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                    l.DrawText(235, top, a.CodiceFiscale);
                    firstInCicle = false;
                    int righeRimaste = a.Ppips.Count;
                    foreach (Beans.PPIP p in a.Ppips)
                    {
                        righeRimaste--;
                        l.DrawText(320, top, p.DataEffettuazione.ToString("dd-MM-yyyy"));
                        // The option string must match "NASCONDI CODPDST" exactly, since
                        // List.Contains compares whole strings case-sensitively; when present, the
                        // code column and its header are both left out.
                        if (!_opzioniDiStampa.Contains("NASCONDI CODPDST"))
                        {
                            l.DrawText(375, top, p.Codice.ToString());
                        }
                        l.DrawText(430, top, p.Descrizione);
                        // "NP" is drawn only when codes are shown, requiredPpip does not contain
                        // "CEU", and requiredPpip does not contain this entry's code; for example,
                        // with requiredPpip {"X"}, an entry coded "Y" gets "NP" and one coded "X"
                        // does not.
                        if(!_opzioniDiStampa.Contains("NASCONDI CODPDST") && !requiredPpip.Contains("CEU") && !requiredPpip.Contains(p.Codice))
                            l.DrawText(550, top, "NP");
                        // The price column at x 700 shows only with the "MOSTRA PRICE" option, the
                        // same test PPIPsHeader uses for the "Prezzo" heading.
                        if(_opzioniDiStampa.Contains("MOSTRA PRICE"))
                            l.DrawText(700, top, p.Prezzo);


                        top += 10;
                        // The same break-and-repeat pattern as the other row writers, with
                        // PPIPsHeader reading the same options so the redrawn columns match.
                        if (top > height - 20)
                        {
                            DrawPageHeader(l, width, height, sx, text);
                            top = NewPage(l, top);
                            top = PPIPsHeader(l, width, height, ref top, sx, text);
                            l.SetTextSize(7.0);
                            if (righeRimaste > 0)
                            {
                                l.DrawText(15, top, a.Cognome);
                                l.DrawText(95, top, a.Nome);
                                if (a.DataNascita.HasValue)
                                    l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                                l.DrawText(235, top, a.CodiceFiscale);
                            }

                        }
                    }
                }
            }
            if (!first)
            {
                DrawPageHeader(l, width, height, sx, text);
            }
            return top;
        }

        /// <summary>
        /// Prints a PDTA block for each patient that has PDTA data and a CodicePaziente: an
        /// identity row, a lifestyle row, then optional diabetes and BPCO tables. Each part has its
        /// own room check before it is drawn. The section always starts on a new page and always
        /// ends with a footer.
        /// </summary>
        private static double DrawPDTA(List<Beans.Assistito59Bis> assistiti, Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            bool firstPage = true;
            bool firstPDTA = true;
            foreach (Beans.Assistito59Bis a in assistiti)
            {
                // Patients without a PDTA object, or with a null CodicePaziente, are skipped
                // completely and do not affect the separator flag.
                if (a.PDTA != null && a.PDTA.CodicePaziente != null)
                {
                    // Between patients a double rule is drawn: the cursor moves down 2, lines are
                    // drawn at top - 7 and top - 3, then the cursor moves down another 8, 10 in
                    // total.
                    if (!firstPDTA)
                    {
                        top = top + 2;
                        l.DrawLine(sx, top - 7, width - (sx * 2), top - 7);
                        l.DrawLine(sx, top - 3, width - (sx * 2), top - 3);
                        top = top + 8;
                    }

                    if (firstPage)
                    {
                        top = NewPage(l, top);
                        top = PDTAHeader(l, width, height, ref top, sx);
                        firstPage = false;
                    }

                    // A patient block needs more than one row, so the page is changed here before
                    // the identity header if the cursor is already past height - 20.
                    if(top > height - 20)
                    {
                        DrawPageHeader(l, width, height, sx, text);
                        top = NewPage(l, top);
                        top = PDTAHeader(l, width, height, ref top, sx);
                    }

                    // The identity header leaves the text size at 10, so it is set to 7 before the
                    // identity values are drawn.
                    top = PDTAAssistiti(l, width, height, ref top, sx);
                    l.SetTextSize(7.0);
                    l.DrawText(15, top, a.Cognome);
                    l.DrawText(95, top, a.Nome);
                    if (a.DataNascita.HasValue)
                        l.DrawText(175, top, a.DataNascita.Value.ToString("dd-MM-yyyy"));
                    // Here the fiscal code goes at x 280, matching PDTAAssistiti's "C.F." heading,
                    // not the 235 used in the other sections.
                    l.DrawText(280, top, a.CodiceFiscale);
                    firstPDTA = false;

                    // The lifestyle header and row need 33 + 10 units, so a stricter height - 40
                    // margin is used; this break adds no PDTA title, only a fresh page.
                    if (top > height - 40) 
                    {
                        DrawPageHeader(l, width, height, sx, text);
                        top = NewPage(l, top);
                    }

                    top = PDTAParziale(l, width, height, ref top, sx);

                    l.SetTextSize(7.0);
                    l.DrawText(25, top, a.PDTA.Bmi);
                    l.DrawText(60, top, a.PDTA.DateBmi != null ? a.PDTA.DateBmi.Value.ToString("dd-MM-yyyy") : string.Empty);
                    l.DrawText(115, top, a.PDTA.RegAbitudineFumo? "SI" : "NO");
                    l.DrawText(195, top, a.PDTA.DateFumo != null ? a.PDTA.DateFumo.Value.ToString("dd-MM-yyyy") : string.Empty);
                    l.DrawText(250, top, a.PDTA.RegConsumoAlcool ? "SI" : "NO");
                    l.DrawText(310, top, a.PDTA.DateAlcool != null ? a.PDTA.DateAlcool.Value.ToString("dd-MM-yyyy") : string.Empty);
                    l.DrawText(365, top, a.PDTA.RegAttivitaFisica ? "SI" : "NO");
                    l.DrawText(430, top, a.PDTA.DateAttivitaFisica != null ? a.PDTA.DateAttivitaFisica.Value.ToString("dd-MM-yyyy") : string.Empty);
                    // The counselling codes "5" and "4" print as "NO" and "SI"; any other value,
                    // including null or empty, is printed unchanged.
                    string regCounselling = (a.PDTA.RegCounsellingTabagismo == "5") ? "NO" : ((a.PDTA.RegCounsellingTabagismo == "4") ? "SI" : a.PDTA.RegCounsellingTabagismo);
                    l.DrawText(485, top, regCounselling);
                    string regCounselAlcool = (a.PDTA.RegCounsellingAlcool == "5") ? "NO" : ((a.PDTA.RegCounsellingAlcool == "4") ? "SI" : a.PDTA.RegCounsellingAlcool);
                    l.DrawText(585, top, regCounselAlcool);

                    l.DrawText(685, top, a.PDTA.RegMCV10Anni);
                    l.DrawText(770, top, a.PDTA.DateMCV10Anni != null ? a.PDTA.DateMCV10Anni.Value.ToString("dd-MM-yyyy") : string.Empty);
                    top = top + 10;

                    // After the lifestyle row, a page with less than 30 units of room left is
                    // broken and the PDTA title is repeated before the disease tables.
                    if (top > height - 30)
                    {
                        DrawPageHeader(l, width, height, sx, text);
                        top = NewPage(l, top);
                        top = PDTAHeader(l, width, height, ref top, sx);
                    }

                    if (a.PDTA.ListDiabete != null && a.PDTA.ListDiabete.Count > 0)
                    {
                        // The diabetes sub-header (39 units tall) is drawn only when the patient
                        // has at least one diabetes entry; it leaves the text size at 8, so it is
                        // reset to 7.
                        top = PDTADiabete(l, width, height, ref top, sx);
                        l.SetTextSize(7.0);

                        foreach (Beans.DiabetePDTA diabete in a.PDTA.ListDiabete)
                        {
                            // The check comes before each row; after a break both the PDTA title
                            // and the diabetes headings are redrawn, so rows start at 20 + 22 + 39
                            // = 81.
                            if (top > height - 20)
                            {
                                DrawPageHeader(l, width, height, sx, text);
                                top = NewPage(l, top);
                                top = PDTAHeader(l, width, height, ref top, sx);
                                top = PDTADiabete(l, width, height, ref top, sx);
                            }

                            l.DrawText(25, top, diabete.RegICDIXdiabete);
                            l.DrawText(65, top, diabete.DataDiagnosi != null ? diabete.DataDiagnosi.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(110, top, diabete.RegGlicata);
                            l.DrawText(155, top, diabete.DataRegGlicata != null ? diabete.DataRegGlicata.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(200, top, diabete.RegPao? "SI" : "NO");
                            l.DrawText(235, top, diabete.DataRegPao != null ? diabete.DataRegPao.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(290, top, diabete.RegCreatinina);
                            l.DrawText(340, top, diabete.DataRegCreatinina != null ? diabete.DataRegCreatinina.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(390, top, diabete.RegMicroAlbuminuria);
                            l.DrawText(460, top, diabete.DataRegMicroAlbuminuria != null ? diabete.DataRegMicroAlbuminuria.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(505, top, diabete.RegColesteroloLDL);
                            l.DrawText(570, top, diabete.DataRegColesteroloLDL != null ? diabete.DataRegColesteroloLDL.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(615, top, diabete.RegFundus);
                            l.DrawText(770, top, diabete.DataFundus != null ? diabete.DataFundus.Value.ToString("dd-MM-yyyy") : string.Empty);

                            top = top + 10;
                        }
                    }

                    // The BPCO sub-header is 45 units tall, so a break is forced when less than 50
                    // units remain, even when the patient has no BPCO entries.
                    if (top > height - 50)
                    {
                        DrawPageHeader(l, width, height, sx, text);
                        top = NewPage(l, top);
                        top = PDTAHeader(l, width, height, ref top, sx);
                    }

                    if (a.PDTA.ListBPCO != null && a.PDTA.ListBPCO.Count > 0) 
                    { 
                        top = PDTABPCO(l, width, height, ref top, sx);
                        l.SetTextSize(7.0);
                        foreach (Beans.BPCOpdta bpco in a.PDTA.ListBPCO)
                        {
                            // Same per-row check as the diabetes table, redrawing the PDTA title
                            // and the BPCO headings on the new page.
                            if (top > height - 20)
                            {
                                DrawPageHeader(l, width, height, sx, text);
                                top = NewPage(l, top);
                                top = PDTAHeader(l, width, height, ref top, sx);
                                top = PDTABPCO(l, width, height, ref top, sx);
                            }

                            l.DrawText(25, top, bpco.RegICDIXbpco);
                            l.DrawText(85, top, bpco.DataDiagnosi != null ? bpco.DataDiagnosi.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(140, top, bpco.Per100FEV1);
                            l.DrawText(210, top, bpco.DataSpirometria != null ? bpco.DataSpirometria.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(265, top, bpco.RegStadioAgenas);
                            l.DrawText(360, top, bpco.DataRegStadio != null ? bpco.DataRegStadio.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(415, top, bpco.VaccInfluenza? "SI" : "NO");
                            l.DrawText(470, top, bpco.DataVaccinoInfluenza != null ? bpco.DataVaccinoInfluenza.Value.ToString("dd-MM-yyyy") : string.Empty);
                            l.DrawText(525, top, bpco.BroncoDilatatoreATCR03? "SI" : "NO");
                            l.DrawText(625, top, bpco.DataATCR03 != null ? bpco.DataATCR03.Value.ToString("dd-MM-yyyy") : string.Empty);


                            top = top + 10;
                        }
                    }

                    // A break here leaves room for the next patient's separator and identity
                    // header; a patient's block can therefore end with an empty page that then
                    // gets the next patient or the final footer.
                    if (top > height - 50)
                    {
                        DrawPageHeader(l, width, height, sx, text);
                        top = NewPage(l, top);
                    }

                }
            }

            // Drawn unconditionally: when no patient qualified, the footer lands on whatever page
            // is current.
            DrawPageHeader(l, width, height, sx, text);
            return top;
        }

        /// <summary>
        /// Adds a page, makes it the drawing target and sets the origin again as on the first page;
        /// the incoming top is ignored and 20 is always returned.
        /// </summary>
        private static double NewPage(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double top)
        {
            l.SelectPage(l.NewPage());
            l.SetOrigin(1);
            top = 20;
            return top;
        }

        /// <summary>
        /// Footer writer, called on the page being left just before NewPage and once at the end of
        /// a section. It draws a rule at height - 20 and centres "pag. N" at height - 10, where N
        /// is the current page count. That count equals the current page number only because pages
        /// are always appended and the newest one selected.
        /// </summary>
        private static void DrawPageHeader(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, double sx, string text)
        {
            l.DrawLine(sx, height - 20, width - (sx * 2), height - 20);
            // The caller's text is overwritten, so whatever title is passed in is never printed in
            // the footer.
            text = "pag. " + l.PageCount().ToString();
            l.DrawText((width - l.GetTextWidth(text)) / 2, height - 10, text);
        }

        /// <summary>
        /// The first date argument is printed after "Dal" and the second after "al"; PrintReport
        /// passes dataDa first and dataA second.
        /// </summary>
        private static void DrawPeriod(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, ref double top, double sx, string text, string dataA, string dataDa)
        {
            // The period line always ends with "per tutte le strutture", whatever data was passed.
            text = "Dal " + dataA + " al " + dataDa + " per tutte le strutture" ;
            l.DrawText(sx, top, text);
            top = top + 10;
        }

        /// <summary>
        /// The user must be an INorvatecUser, or the cast throws. The line shows the name, the regional
        /// code and the ASL code.
        /// </summary>
        private static void DrawHeader(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, ref double top, double sx, string text, Beans.IUser user)
        {
            text = "Utente: " + ((Beans.INorvatecUser)user).Cognome + " " + ((Beans.INorvatecUser)user).Nome + " CF:" + ((Beans.INorvatecUser)user).CodiceRegionale + " ASL:" + ((Beans.INorvatecUser)user).CodiceAsl;
            l.DrawText(sx, top, text);
            // Adds 15 to leave a larger gap than the 10 added after the period line.
            top = top + 15;
        }

        /// <summary>
        /// Shared header layout: a 15-size title, then 8-size column names with a rule 10 units
        /// below them. The cursor moves 10 + 12 + 8 + 15 = 45 in total, so from top = 20 the first
        /// row lands at 65. The text size is left at 8.
        /// </summary>
        private static double AppuntamentiHeader(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            top = top + 10;
            l.SetTextSize(15.0);
            l.DrawText(sx, top, "APPUNTAMENTI");
            top = top + 12;
            l.SetTextSize(8.0);
            // The rule is drawn before the cursor moves the last 8, so it falls 2 units below the
            // column names, which are drawn at the new top.
            l.DrawLine(sx, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(15, top, "Cognome");
            l.DrawText(95, top, "Nome");
            l.DrawText(175, top, "Data Nascita");
            l.DrawText(235, top, "C.F.");
            l.DrawText(320, top, "Data Appuntamento");
            top = top + 15;
            return top;
        }

        /// <summary>
        /// Same 45-unit layout as AppuntamentiHeader, with a "Prestazione" column at 375 where the
        /// visit name or type is printed.
        /// </summary>
        private static double VisiteHeader(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            top = top + 10;
            l.SetTextSize(15.0);
            l.DrawText(sx, top, "VISITE PRESSO GLI OSPEDALI");
            top = top + 12;
            l.SetTextSize(8.0);
            l.DrawLine(sx, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(15, top, "Cognome");
            l.DrawText(95, top, "Nome");
            l.DrawText(175, top, "Data Nascita");
            l.DrawText(235, top, "C.F.");
            l.DrawText(320, top, "Data Registrazione");
            l.DrawText(375, top, "Prestazione");
            top = top + 15;
            return top;
        }

        /// <summary>
        /// Same 45-unit layout and columns as VisiteHeader, under an outpatient-appointments title;
        /// used by DrawAppuntamenti on its first row and after each page break.
        /// </summary>
        private static double AppuntamentiAmbulatorialiHeader(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            top = top + 10;
            l.SetTextSize(15.0);
            l.DrawText(sx, top, "APPUNTAMENTI AMBULATORIALI");
            top = top + 12;
            l.SetTextSize(8.0);
            l.DrawLine(sx, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(15, top, "Cognome");
            l.DrawText(95, top, "Nome");
            l.DrawText(175, top, "Data Nascita");
            l.DrawText(235, top, "C.F.");
            l.DrawText(320, top, "Data Registrazione");
            l.DrawText(375, top, "Prestazione");
            top = top + 15;
            return top;
        }

        /// <summary>
        /// Same 45-unit layout, adding "Codice", "Tipo" and "ICD9/Ipotesi" headings at the x
        /// positions DrawRicoveri uses for the service name, type and code/hypothesis cell.
        /// </summary>
        private static double RicoveriHeader(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {
            top = top + 10;
            l.SetTextSize(15.0);
            l.DrawText(sx, top, "RICOVERI");
            top = top + 12;
            l.SetTextSize(8.0);
            l.DrawLine(sx, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(15, top, "Cognome");
            l.DrawText(95, top, "Nome");
            l.DrawText(175, top, "Data Nascita");
            l.DrawText(235, top, "C.F.");
            l.DrawText(320, top, "Data accesso");
            l.DrawText(375, top, "Codice");
            l.DrawText(500, top, "Tipo");
            l.DrawText(550, top, "ICD9/Ipotesi");
            top = top + 15;
            return top;
        }

        /// <summary>
        /// Same 45-unit layout; it reads the static print options, so the "Codice" and "Prezzo"
        /// headings appear or disappear together with their values in DrawPPIPS.
        /// </summary>
        private static double PPIPsHeader (Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx, string text)
        {

            top = top + 10;
            l.SetTextSize(15.0);
            l.DrawText(sx, top, "PPIP");
            top = top + 12;
            l.SetTextSize(8.0);
            l.DrawLine(sx, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(15, top, "Cognome");
            l.DrawText(95, top, "Nome");
            l.DrawText(175, top, "Data Nascita");
            l.DrawText(235, top, "C.F.");
            l.DrawText(320, top, "Data registrazione");
            if(!_opzioniDiStampa.Contains("NASCONDI CODPDST"))
            {
                l.DrawText(375, top, "Codice");
            }
            l.DrawText(430, top, "Descrizione");
            if (_opzioniDiStampa.Contains("MOSTRA PRICE"))
            {
                l.DrawText(700, top, "Prezzo");
            }
            top = top + 15;
            return top;
        }

        /// <summary>
        /// Draws only the 15-size "PDTA" title and advances 22; it leaves the text size at 15, so
        /// callers draw a sub-header or reset the size before any row.
        /// </summary>
        private static double PDTAHeader(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx)
        {
            top = top + 10;
            l.SetTextSize(15.0);
            l.DrawText(sx, top, "PDTA");
            top = top + 12;
            return top;
        }

        /// <summary>
        /// Identity sub-header: sets size 10, draws a rule and the four identity headings, and
        /// advances 8 + 15 = 23 without the leading 10 the other headers add.
        /// </summary>
        private static double PDTAAssistiti(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx)
        {
            l.SetTextSize(10.0);
            l.DrawLine(sx, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(15, top, "Cognome");
            l.DrawText(95, top, "Nome");
            l.DrawText(175, top, "Data Nascita");
            l.DrawText(280, top, "C.F.");
            top = top + 15;
            return top;
        }

        /// <summary>
        /// Lifestyle sub-header: the rule starts 15 units right of the margin to indent it under
        /// the patient, and the block advances 10 + 8 + 15 = 33.
        /// </summary>
        private static double PDTAParziale(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx)
        {
            top = top + 10;
            l.SetTextSize(8.0);
            l.DrawLine(sx + 15, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(25, top, "BMI");
            l.DrawText(60, top, "Data");
            l.DrawText(115, top, "Fumo G");
            l.DrawText(195, top, "Data");
            l.DrawText(250, top, "Alcol");
            l.DrawText(310, top, "Data");
            l.DrawText(365, top, "Attivita Fisica");
            l.DrawText(430, top, "Data");
            l.DrawText(485, top, "Cons tabagismo");
            l.DrawText(585, top, "Cons Alcol");
            l.DrawText(685, top, "Mcv 10 anni");
            l.DrawText(770, top, "Data");
            top = top + 15;
            return top;
        }

        /// <summary>
        /// Diabetes sub-header: the title at size 10, then the columns at size 8 under an indented
        /// rule; it advances 8 + 8 + 8 + 15 = 39.
        /// </summary>
        private static double PDTADiabete(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx)
        {
            top = top + 8;
            l.SetTextSize(10.0);
            l.DrawText(sx + 15, top, "Diabete");
            top = top + 8;
            l.SetTextSize(8.0);
            l.DrawLine(sx + 15, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(25, top, "ICDIX");
            l.DrawText(65, top, "Data");
            l.DrawText(110, top, "Esame HB");
            l.DrawText(155, top, "Data");
            l.DrawText(200, top, "Rilevazione PaO");
            l.DrawText(235, top, "Data");
            l.DrawText(290, top, "Creatinina");
            l.DrawText(340, top, "Data");
            l.DrawText(390, top, "Micro albuminuria");
            l.DrawText(460, top, "Data");
            l.DrawText(505, top, "Colesterolo LDL");
            l.DrawText(570, top, "Data");
            l.DrawText(615, top, "Fundus esame");
            l.DrawText(770, top, "Data");
            top = top + 15;
            return top;
        }

        /// <summary>
        /// BPCO sub-header, laid out like PDTADiabete but advancing 10 + 12 + 8 + 15 = 45, which is
        /// why DrawPDTA demands 50 units of room before it.
        /// </summary>
        private static double PDTABPCO(Eu.Teltaza.MilleCommons.Utility.PDFLibrary l, double width, double height, ref double top, double sx)
        {
            top = top + 10;
            l.SetTextSize(10.0);
            l.DrawText(sx + 15, top, "Broncopneumopatia cronico ostruttiva");
            top = top + 12;
            l.SetTextSize(8.0);
            l.DrawLine(sx + 15, top + 10, width - (sx * 2), top + 10);
            top = top + 8;
            l.DrawText(25, top, "ICD IX");
            l.DrawText(85, top, "Data");
            l.DrawText(140, top, "Spirometria %");
            l.DrawText(210, top, "Data");
            l.DrawText(265, top, "Registrazione Agenas");
            l.DrawText(360, top, "Data");
            l.DrawText(415, top, "Vacc. Influenza");
            l.DrawText(470, top, "Data");
            l.DrawText(525, top, "Broncodilatatore Atc R03A");
            l.DrawText(625, top, "Data");
            top = top + 15;
            return top;
        }
    }
}
