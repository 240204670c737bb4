/*
 * Sends prescription print jobs from queue rows to the printers configured for the current user.
 * Print routes a row to Print_Stream when its buffer holds a print stream, and otherwise to
 * Print_Buffer. Print_Stream decodes PDF or FO content and prints it through the PDF print engine,
 * or hands red and white content back to Print_Buffer. Print_Buffer picks and checks a printer,
 * translates the buffer or prints RTF text, and can fetch a barcode and check the paper in
 * between. The instance shares the data manager, a lazily created barcode client and the last
 * printer picked from the selection menu. Static helpers read pipe-delimited TESTO records and
 * look up printer trays and paper sizes by name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Elvetia.NORVATEC.Contract;
using Elvetia.Millewin;

namespace Elvetia.NORVATEC.Gate
{
    /// <summary>
    /// Every printing path reads the user identity, printer settings and database access from the
    /// data manager. That means a non-null one must be set, through the constructor or
    /// SetDataManager, before Print, Print_Stream or Print_Buffer runs.
    /// </summary>
    public class MwPrint : IDisposable
    {
        /// <summary>
        /// Stays null until a Print_Buffer call asks for a barcode, then is reused by later calls
        /// on the same instance.
        /// </summary>
        private Barcode.Client.IBarcodeClient _barClient;
        private IMillewin _millewin;

        /// <summary>
        /// Written only by tspPrinter_Click. Print_Buffer copies it into the chosen printer once
        /// the selection form closes, and it keeps its value from one call to the next.
        /// </summary>
        private string sspsNorvatecPrinter = string.Empty;

        public MwPrint(IMillewin millewin)
        {
            _millewin = millewin;
        }

        public void Dispose()
        {
            
        }

        /// <summary>
        /// Replaces the data manager used by later calls, so user identity and database queries
        /// switch with it.
        /// </summary>
        public IMillewin SetDataManager { set { _millewin = value; } }

        /// <summary>
        /// Assigns the name to a throwaway PrintDocument and reads IsValid. An unknown name gives
        /// false, and any exception raised on the way is also turned into false instead of being
        /// passed on.
        /// </summary>
        public static bool CheckPrinter(string printerName)
        {
            logger.Debug("Pre CheckPrinter");
            bool test;
            try
            {
                using (System.Drawing.Printing.PrintDocument docPro = new System.Drawing.Printing.PrintDocument())
                {
                    docPro.PrinterSettings.PrinterName = printerName;
                    test = docPro.PrinterSettings.IsValid;
                }
            }
            catch
            {
                test = false;
            }
            logger.Debug("Post CheckPrinter");
            return test;
        }

        /// <summary>
        /// Walks the installed printers with one shared PrinterSettings object and returns the
        /// first one flagged as the system default. It returns an empty string when no installed
        /// printer is the default.
        /// </summary>
        private string GetDefaultPrinter()
        {
            System.Drawing.Printing.PrinterSettings settings = new System.Drawing.Printing.PrinterSettings();

            foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                settings.PrinterName = printer;
                if (settings.IsDefaultPrinter)
                {
                    return printer;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Entry point for one queue row. It returns the status text from the main job only; a CUP
        /// document printed afterwards does not change the result.
        /// </summary>
        public string Print(Beans.QueueRow row,
            bool isFasciaC = false,
            bool barcodeRequired = false,
            bool forceToUseLoggedUserPrinters = false, string sspsPrinter = "")
        {
            /*
             * I parametri sono cercati in qry_SE_norvatec_out_queue_where_numrow(in fase di send) e in norvatec.Gate(In fase di stampa).
             * Di default viene adottato il central server, se iL parametro non è configurato viene cercato il setting sul GL_REGISTRY
             * 
             * FORCE_USER_PRINTER
             * Force Print Receipt On User Printer (Stampa ricetta su stampante scelta dall'utente)
             * 
             */

            logger.Debug("Pre Print");
            string ret = string.Empty;
            // Extended data is decoded up front but is read only by the CUP check after the main
            // print.
            Dictionary<string, Beans.Commons.QueueParameter> dctExtendedData = Beans.Commons.QueueParameterExtensionMethods.DecodeParameters(row.DataExt);

            // The tag may appear anywhere in the buffer, not only at its start, to route the row
            // to stream handling.
            if (row.PrintBuffer.Contains("<printStream>"))
                ret = Print_Stream(row, row.PrintBuffer, isFasciaC, barcodeRequired, forceToUseLoggedUserPrinters, sspsPrinter);
            else
            {
                // On the plain buffer path the paper check is turned on only when the user's red
                // and white default printer names are equal. The settings come from the logged
                // user here, not from the UserIdPrinterSettings override that Print_Stream
                // applies.
                string sPrinterRedSelected = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(_millewin.User.IdMw).Red.Default.Name;
                bool verificaCarta = string.Equals(GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(_millewin.User.IdMw).White.Default.Name, sPrinterRedSelected);
 
                // Passing a null printer makes Print_Buffer resolve the printer itself from the
                // user's settings.
                ret = Print_Buffer(row, null, verificaCarta, isFasciaC, barcodeRequired, sspsPrinter);
            }

            // Both keys must be present. The CUP document goes through Print_Stream with an empty
            // sspsPrinter, and its return value is discarded.
            if (dctExtendedData.ContainsKey("CupReservation") &&
                dctExtendedData.ContainsKey("CupDocument"))
            {
                Print_Stream(row, dctExtendedData["CupDocument"].Value, isFasciaC, barcodeRequired, forceToUseLoggedUserPrinters, "");
            }

            logger.Debug("Post Print");
            return ret;
        }

        /// <summary>
        /// Prints one printStream payload. The payload key chooses the handler and the value
        /// carries the content. Exceptions are logged and thrown again, while an unknown key only
        /// produces a warning text as the result.
        /// </summary>
        private string Print_Stream(Beans.QueueRow row_,
            string printStream,
            bool isFasciaC = false,
            bool barcodeRequired = false,
            bool forceToUseLoggedUserPrinters = false, string sspsPrinter = "")
        {
            logger.Debug("Pre Print_Stream");

            logger.Debug("stampo ricetta con dataset: " + row_.DataSetVersion + " - " + (isFasciaC ? "nrbe: " + row_.Nrbe : "nre: " + row_.Nre));

            // When GlobalsNorvatec.UserIdPrinterSettings is set, its printer configuration is used
            // in place of the logged user's for every lookup below.
            Beans.IdMwUser idMwUser = _millewin.User.IdMw;
            if (!string.IsNullOrEmpty(GlobalsNorvatec.UserIdPrinterSettings))
            {
                idMwUser = new Beans.IdMwUser(GlobalsNorvatec.UserIdPrinterSettings);
            }

            string ret = string.Empty;
            bool selectBeforePrint = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(idMwUser).SelezionaStampantePrimaDiStampare;

            // Forcing the logged user's printers works on a deep clone, so setting SenderId and
            // ReceiverId never changes the caller's row. Without forcing, later writes to
            // row.PrintBuffer land on the caller's object.
            Beans.QueueRow row = null;
            if (forceToUseLoggedUserPrinters)
            {
                row = Utility.GenericUtils.DeepClone(row_);
                row.SenderId = _millewin.User.IdMw.IdStr; 
                row.ReceiverId = _millewin.User.IdMw.IdStr;
            }
            else
                row = row_;

            string sPrinterRedSelected = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(idMwUser).Red.Default.Name;
            string sPrinterWhiteSelected = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(idMwUser).White.Default.Name;
            int pageScaling = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(idMwUser).PageScaling;

            PrintersLogic pl = new PrintersLogic(row, GlobalsNorvatec.PrinterSettings, sPrinterRedSelected, sPrinterWhiteSelected, selectBeforePrint, _millewin, idMwUser, sspsPrinter);
            Printer printerWhite = pl.GetWhitePrinter(row);
            Printer printerRed = pl.GetRedPrinter(row);
            Printer printerProm = pl.GetPromPrinter(row);

            // For dataset versions beginning with "2." (for example "2.1"), the reminder printer
            // takes the white printer's place. After this, printerWhite and printerProm refer to
            // the same object.
            if (row.DataSetVersion.StartsWith("2."))
                printerWhite = printerProm;


            // A printer with an empty name falls back to the system default. The name is written
            // into the Printer objects that PrintersLogic returned, and if no default exists the
            // name stays empty.
            string sDefaultPrinterName = GetDefaultPrinter();

            if (printerRed.Default.Name == string.Empty)
                printerRed.Default.Name = sDefaultPrinterName;

            if (printerWhite.Default.Name == string.Empty)
                printerWhite.Default.Name = sDefaultPrinterName;

            if (printerProm.Default.Name == string.Empty)
                printerProm.Default.Name = sDefaultPrinterName;

            //Verifica carta
            // Risoluzione baco in doppia stampa
            // la stampa in MM di Bianca e Rosso vengono ricevute come istruzioni distinte, è quindi necessario tenerne traccia per evitare il doppio prelievo

            try
            {
                // GetPrintStream splits the stream into a type key (compared in lower case below)
                // and its content.
                System.Collections.Generic.KeyValuePair<string, string> kvpPStream = Utility.GenericUtils.GetPrintStream(printStream);
                string key = kvpPStream.Key.ToLower();

                bool verificaCarta = false;
                // For "bianca" the check compares the white and red printer names. For other keys
                // a non-Medico user also compares white with red, while a Medico compares the
                // reminder printer with red. The check becomes true only when the two names are
                // identical strings.
                switch (key)
                {
                    case "bianca":
                        verificaCarta = printerWhite.Default.Name.Equals(printerRed.Default.Name);
                        break;
                    default:
                        // nel caso di promemoria come stampante rossa ed di ricetta rossa su stampante promemoria
                        // la carta non va verificata. la verifica è sbagliata, va eseguita solo se sono uguali le stampanti e non solo il nome
                        if (_millewin.User.Tipo != TipoUtente.Medico)
                        {
                            verificaCarta = printerWhite.Default.Name.Equals(printerRed.Default.Name);
                        }
                        else // NORVATEC2014
                        {
                            verificaCarta = printerProm.Default.Name.Equals(printerRed.Default.Name);
                        }
                        break;
                }

                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(
                    "NORVATEC.Gate.Print_Stream",
                    string.Format("STAMPANTI\n- Rossa: {0}\n- Bianca: {1}\n- Promemoria: {2}",
                        printerRed.Default.Name,
                        printerWhite.Default.Name,
                        printerProm.Default.Name),
                    LogLevel.Verbose);

                // "pdf" and "fop" print through the PDF engine on the white printer, "rossa" and
                // "bianca" go back into Print_Buffer, and any other key is reported as unhandled.
                switch (key)
                {
                    case "pdf":
                        if (verificaCarta)
                        {
                            // The paper check runs before decoding and printing and receives the
                            // white printer's name and tray joined by a space.
                            Utils.VerificaUltimaStampa(printerWhite.Default.Name + " " + printerWhite.Default.SourceName, false);
                        }

                        byte[] psPDF = Utility.GenericUtils.base64Decode(kvpPStream.Value);

                        // When printing is disabled from the registry, nothing is sent. A topmost
                        // warning box shows the printer, tray and orientation, and the result text
                        // says that printing was disabled.
                        if (!GlobalsNorvatec.DisablePrinting)
                        {
                            PrintWithPelvaFen(printerWhite.Default, psPDF, "", pageScaling);
                            ret = string.Format("STAMPA effettuata sulla stampante: {0} Vassoio: {1} Orientamento: {2}",
                                printerWhite.Default.Name, printerWhite.Default.SourceName, printerWhite.Default.Orientamento);
                        }
                        else
                        {
                            string strStampaDiDeclaratoria = string.Format("STAMPA DISABILITATA DA REGISTRO\n\nNome stampante: {0}\nVassoio: {1}\nOrientamento: {2}",
                                printerWhite.Default.Name, printerWhite.Default.SourceName, printerWhite.Default.Orientamento);
                            ret = string.Format("STAMPA DISABILITATA DA REGISTRO per la stampante: {0} Vassoio: {1} Orientamento: {2}",
                                printerWhite.Default.Name, printerWhite.Default.SourceName, printerWhite.Default.Orientamento);
                            Elvetia.Security.TopMostMessageBox.Show(
                                strStampaDiDeclaratoria, "STAMPA DISABILITATA DA REGISTRO",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        break;
                    case "fop":
                        if (verificaCarta)
                        {
                            Utils.VerificaUltimaStampa(printerWhite.Default.Name + " " + printerWhite.Default.SourceName, false);
                        }

                        byte[] ps = Utility.GenericUtils.base64Decode(kvpPStream.Value);        // Base 64 Binary
                        ElveTia.Fo.FOEngine foEngine = new ElveTia.Fo.FOEngine();
                        byte[] msPDF = foEngine.RenderToStream("xslt\\XML_COPY.xsl", ps);     // FO XSL PDF

                        if (!GlobalsNorvatec.DisablePrinting)
                        {
                            // The job name joins the row id with NRBE for fascia C or NRE
                            // otherwise; for example, id 15 with NRE "ABC" gives "15_ABC.pdf".
                            string pdfFileName = row.Id + "_" + (isFasciaC ? row.Nrbe : row.Nre) + ".pdf";
                            PrintWithPelvaFen(printerWhite.Default, msPDF, pdfFileName, pageScaling);
                            ret = string.Format("STAMPA effettuata sulla stampante: {0} Vassoio: {1} Orientamento: {2}",
                                printerWhite.Default.Name, printerWhite.Default.SourceName, printerWhite.Default.Orientamento);
                        }
                        else
                        {
                            ret = string.Format("STAMPA DISABILITATA DA REGISTRO per la stampante: {0} Vassoio: {1} Orientamento: {2}",
                                printerWhite.Default.Name, printerWhite.Default.SourceName, printerWhite.Default.Orientamento);
                            Elvetia.Security.TopMostMessageBox.Show(
                                string.Format("STAMPA DISABILITATA DA REGISTRO\n\nNome stampante: {0}\nVassoio: {1}\nOrientamento: {2}",
                                printerWhite.Default.Name, printerWhite.Default.SourceName, printerWhite.Default.Orientamento), "STAMPA DISABILITATA DA REGISTRO",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }

                        break;
                    case "rossa":
                        // The red content replaces row.PrintBuffer and is not put back, so the row
                        // keeps the stream value after this call.
                        row.PrintBuffer = kvpPStream.Value;
                        ret = Print_Buffer(row, printerRed, verificaCarta, isFasciaC, barcodeRequired);

                        break;
                    case "bianca":
                        string pbBianca = row.PrintBuffer; // la getPrintBuffer è globale, quindi devo salvare il Buffer altrimenti la whiteRequest non funziona non funziona!
                        row.PrintBuffer = kvpPStream.Value;
                        // White content is printed with no preset printer and isFasciaC set to
                        // true, which leads Print_Buffer to the white printer unless the registry
                        // flag turns that branch off. The saved buffer is restored only if
                        // Print_Buffer returns normally.
                        ret = Print_Buffer(row, null, verificaCarta, true);
                        row.PrintBuffer = pbBianca;
                        break;
                    // An unknown key is logged as a warning and returned as the result text; no
                    // exception is thrown.
                    default:
                        DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Print_Stream(QueueRow row)", "Stampa " + kvpPStream.Key + " non gestita!", LogLevel.Warning);
                        ret = "Stampa " + kvpPStream.Key + " non gestita!";
                        break;
                }

            }
            catch (Exception eex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Print_Stream", eex.Message, LogLevel.Critical);
                logger.Error(eex);
                // The error is written both to the debug message manager and to the log before it
                // is thrown again to the caller.
                throw eex;
            }
            finally
            {
                logger.Debug("Post Print_Stream");
            }
            return ret;
        }

        private void PrintWithPelvaFen(NorvatecPrinterSettings printer, string fileName, int pageScaling)
        {
            // Prints a PDF file by path. Only the engine's own exception type is caught and
            // logged, so a failed engine print does not reach the caller.
            try
            {
                using (PelvaFen.PdfPrintEngine printEngine = new PelvaFen.PdfPrintEngine())
                {
                    PelvaFen.PageOrientation pagOrientation = PelvaFen.PageOrientation.Default;
                    // Only the exact strings "Orizzontale" and "Verticale" map to landscape and
                    // portrait. Any other value, including a different case, keeps the engine
                    // default. Paper size follows the same rule with "A5" and "A4".
                    if (printer.Orientamento == "Orizzontale")
                        pagOrientation = PelvaFen.PageOrientation.Landscape;
                    if (printer.Orientamento == "Verticale")
                        pagOrientation = PelvaFen.PageOrientation.Portrait;

                    PelvaFen.PaperSize paperSize = PelvaFen.PaperSize.Default;
                    if (printer.PaperSize == "A5")
                        paperSize = PelvaFen.PaperSize.A5;
                    if (printer.PaperSize == "A4")
                        paperSize = PelvaFen.PaperSize.A4;

                    // -1 is passed when no tray name is configured. With a name, the tray's
                    // RawKind is looked up on that printer.
                    int iPaperSourceKind = -1;
                    if (!string.IsNullOrEmpty(printer.SourceName))
                        iPaperSourceKind = GetPaperSourceFromName(printer.Name, printer.SourceName).RawKind;

                    logger.Info("PRINT_JOB: inviato promemoria alla stampante " + printer.Name);
                    printEngine.Print(printer.Name, fileName, "",
                        paperSize, pagOrientation, iPaperSourceKind, pageScaling);
                }
            }
            catch (PelvaFen.PdfPrintEngineException pee)
            {
                logger.Error(pee);
            }
        }

        private void PrintWithPelvaFen(NorvatecPrinterSettings printer, byte[] pdfStream, string pdfFileName, int pageScaling)
        {
            // Same settings mapping as the file overload, but the PDF is passed as bytes under the
            // job title "Ricetta", along with the global A4toA5 setting. Engine exceptions are
            // logged here and not rethrown.
            try
            {
                using (PelvaFen.PdfPrintEngine printEngine = new PelvaFen.PdfPrintEngine())
                {
                    PelvaFen.PageOrientation pagOrientation = PelvaFen.PageOrientation.Default;
                    if (printer.Orientamento == "Orizzontale")
                        pagOrientation = PelvaFen.PageOrientation.Landscape;
                    if (printer.Orientamento == "Verticale")
                        pagOrientation = PelvaFen.PageOrientation.Portrait;

                    PelvaFen.PaperSize paperSize = PelvaFen.PaperSize.Default;
                    if (printer.PaperSize == "A5")
                        paperSize = PelvaFen.PaperSize.A5;
                    if (printer.PaperSize == "A4")
                        paperSize = PelvaFen.PaperSize.A4;


                    int iPaperSourceKind = -1;
                    if (!string.IsNullOrEmpty(printer.SourceName))
                        iPaperSourceKind = GetPaperSourceFromName(printer.Name, printer.SourceName).RawKind;

                    printEngine.Print(printer.Name, "Ricetta", pdfStream, "",
                        paperSize, pagOrientation, iPaperSourceKind, 1, 1, pageScaling, GlobalsNorvatec.A4toA5);
                }
            }
            catch (PelvaFen.PdfPrintEngineException pee)
            {
                logger.Error(pee);
            }

        }

        /// <summary>
        /// Shows a one-pixel modal form whose context menu lists the installed printers. The choice
        /// lands in sspsNorvatecPrinter, and closing the form ends ShowDialog.
        /// </summary>
        private void SelezionaStampante()
        {
            // Using a temporary unseen Form to be able to perform InvokeRequired
            using (Form topmostForm = new Form())
            {
                // The form is kept at one pixel so that only its context menu is seen while it
                // provides the modal owner window.
                topmostForm.Size = new System.Drawing.Size(1, 1);

                // 2008-02-19; DO NOT CHANGE
                // Set Location to unvisible part of the desktop (necessary to avoid the form visibility ie behind Taskbar when disable ASync_PRINTING_QUEUES)
                topmostForm.StartPosition = FormStartPosition.Manual;
                System.Drawing.Rectangle r = SystemInformation.VirtualScreen;
                topmostForm.Location = new System.Drawing.Point(r.Bottom + 10, r.Right + 10);

                // The menu pops up only once the form is shown, since Shown is what opens it at
                // the cursor.
                topmostForm.Shown += new System.EventHandler(topmostForm_Shown);

                ContextMenuStrip ctxMnu = new ContextMenuStrip();
                // Each installed printer becomes one menu item, labelled with the printer name.
                foreach (object item in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                {
                    ToolStripMenuItem mnuTsp1 = new ToolStripMenuItem((string)item);
                    mnuTsp1.Click += new EventHandler(tspPrinter_Click);
                    // The item carries its form in Tag, which lets the shared click handler close
                    // the right form without holding a field for it.
                    mnuTsp1.Tag = topmostForm;
                    ctxMnu.Items.Add(mnuTsp1);
                }
                       
                topmostForm.ContextMenuStrip = ctxMnu;

                // ShowDialog blocks here until a menu click closes the form. The chosen name is
                // then already stored in sspsNorvatecPrinter.
                topmostForm.ShowDialog();
            }
        }

        private void topmostForm_Shown(object sender, EventArgs e)
        {
            // Focus, bring to front and TopMost are set before the menu opens, so the menu shows
            // above other windows at the mouse position.
            Form frm = (Form)sender;
            frm.Focus();
            frm.BringToFront();
            frm.TopMost = true;

            frm.ContextMenuStrip.Show(Cursor.Position.X, Cursor.Position.Y); 
        }

        private void tspPrinter_Click(object sender, EventArgs e)
        {
            // The item text is the printer name itself. Closing the owner form ends the modal loop
            // in SelezionaStampante.
            sspsNorvatecPrinter = ((System.Windows.Forms.ToolStripMenuItem)sender).Text;
            ((System.Windows.Forms.Form)((ToolStripMenuItem)sender).Tag).Close();
        }

        /// <summary>
        /// True only when HKLM SOFTWARE\Elvetia-Teltaza holds
        /// GestioneStudio_FasciacSspsDisabled equal to "yes". A missing key or any error reads as
        /// false.
        /// </summary>
        private static bool isFasciacSspsDisabled()
        {
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine;
            try
            {
                // A missing value yields null through the null-conditional operator and reads as
                // false. A missing subkey throws, and the empty catch turns that into false too.
                // Equals compares the stored object, so only the string "yes" in that exact case
                // counts.
                if ((regKey.OpenSubKey("SOFTWARE\\Elvetia-Teltaza").GetValue("GestioneStudio_FasciacSspsDisabled")?.Equals("yes")).GetValueOrDefault())
                { return true; }
            }
            catch (Exception) { }

            return false;
        }
        /// <summary>
        /// Stampa volando il ttyOut e restituisce l'esito della stampa
        /// </summary>
        /// <param name="row_">riga di coda contenente le informazioni di stampa</param>
        /// <param name="printer">puntatore a stampante già istanziato (può essere null)</param>
        /// <param name="verificaCarta">flag di verifica carta attiva</param>
        /// <returns></returns>
        public string Print_Buffer(Beans.QueueRow row,
            Printer printer,
            bool verificaCarta,
            bool isFasciaC = false,
            bool barcodeRequired = false,
            string sspsPrinter = "")
        {
            // Result text for the caller. It is set only by the branches that print or report that
            // printing is disabled.
            string ret = string.Empty;
            string printerModuloC = string.Empty;

            logger.Debug("Pre Print_Buffer");
            // The barcode client is created on first demand against the server address from
            // GetMillewinServerIp and then kept for later calls.
            if (_barClient == null && barcodeRequired)
            {
                _barClient = new Barcode.Client.BarcodeClient();
                _barClient.Init(Utility.GenericUtils.GetMillewinServerIp(), 10084);
            }

            Printer selectedPrinter;
            // With no printer supplied, the user's settings (or the UserIdPrinterSettings
            // override) decide between the white and red printer. A printer passed in is used as
            // is.
            if (printer == null)
            {
                Beans.IdMwUser idMwUser = _millewin.User.IdMw;
                if (!string.IsNullOrEmpty(GlobalsNorvatec.UserIdPrinterSettings))
                {
                    idMwUser = new Beans.IdMwUser(GlobalsNorvatec.UserIdPrinterSettings);
                }
                NorvatecUserPrinterSettings logUserPrinters = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(idMwUser);

                bool selectBeforePrint = logUserPrinters.SelezionaStampantePrimaDiStampare;
                // ModuloC is read only on this path. With a preset printer it stays empty, so the
                // RTF print uses the device margins and not the fascia C module margins.
                printerModuloC = logUserPrinters.ModuloC;

                string sPrinterRedSelected = logUserPrinters.Red.Default.Name;
                string sPrinterWhiteSelected = logUserPrinters.White.Default.Name;

                PrintersLogic pl = new PrintersLogic(row, GlobalsNorvatec.PrinterSettings, sPrinterRedSelected, sPrinterWhiteSelected, selectBeforePrint,
                    _millewin, idMwUser, sspsPrinter);
                Printer printerWhite = pl.GetWhitePrinter(row);
                Printer printerRed = pl.GetRedPrinter(row);

                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(
                    "NORVATEC.Gate.Print_Stream",
                    string.Format("STAMPANTI\n- Rossa: {0}\n- Bianca: {1}\n", printerRed.Default.Name, printerWhite.Default.Name),
                    LogLevel.Verbose);

                // Fascia C prints on the white printer unless the registry flag turns this off, in
                // which case it falls through to red like every other job.
                if (isFasciaC && !isFasciacSspsDisabled())
                {
                    selectedPrinter = printerWhite;

                    if (logUserPrinters.SelezionaStampantePrimaDiStampare)
                    {
                        // The selection menu blocks until the user picks a printer, and the pick
                        // overwrites the white printer's name on the Printer object returned by
                        // PrintersLogic.
                        SelezionaStampante();

                        selectedPrinter.Default.Name = sspsNorvatecPrinter;
                    }

                }
                else
                    selectedPrinter = printerRed;
            }
            else
                selectedPrinter = printer;

            try
            {
                // Controllo sulla validità della stampa
                if (!CheckPrinter(selectedPrinter.Default.Name))
                {
                    // A printer that fails CheckPrinter is dropped here. Further down it is
                    // replaced by an entry that holds only the system default name, with empty
                    // tray and orientation.
                    logger.Info(string.Format("PRINT: stampante ({0}) NON ATTIVA", selectedPrinter));
                    selectedPrinter = null;
                }
                else
                    logger.Info(string.Format("PRINT: stampante scelta ({0})", selectedPrinter));

                // Creazione del processore e ritorno dell'id del log
                ProcessoreInformazioniStampaBase processoreInformazioniStampa = new ProcessoreInformazioniStampaBase();
                // SetIupPrintBuffer combines the row's Iup with the buffer. The result is then
                // stripped of any printStream wrapper, so a wrapped buffer is handled like a plain
                // one.
                string printBuffer = Eu.Teltaza.MilleCommons.Utility.MilleUtils.SetIupPrintBuffer(row.Iup, row.PrintBuffer);

                printBuffer = GetPrintStreamValue(printBuffer);

                if (selectedPrinter == null)
                    selectedPrinter = new Printer { Default = new NorvatecPrinterSettings(null, GetDefaultPrinter(), "", "", "", "", "", "") };
                // nel caso di non sia presente la modalità di Stampa RTF
                if (!printBuffer.StartsWith("RTF"))
                {
                    // For non-RTF buffers the translation starts here with the device's margin
                    // settings. Its output is collected only after the barcode and paper steps,
                    // right before Stampa.
                    processoreInformazioniStampa.avviaTraduzione(selectedPrinter.Default.Name, printBuffer,
                        _printers_settings_get(selectedPrinter.Default.Name, ""));
                    ret = string.Format("STAMPA effettuata sulla stampante: {0} Vassoio: {1} Orientamento: {2}",
                        selectedPrinter.Default.Name, selectedPrinter.Default.SourceName, 
                        selectedPrinter.Default.Orientamento);
                }
                    

                logger.Debug("PRINT: PRE STAMPA");

                if (barcodeRequired)
                {
                    try
                    {
                        // The barcode is asked for by printer name. An empty result or "-1" marks
                        // the prescription as dataset "0.0" in both the row and the extended data.
                        // Any other value is stored under "BAR1BAR2".
                        string barcodeString = _barClient.DammiBarcode(selectedPrinter.Default.Name, _millewin);

                        if (string.IsNullOrEmpty(barcodeString) || barcodeString == "-1")
                        {
                            row.DataSetVersion = "0.0";
                            if (_millewin != null)
                                _millewin.SetExtendedImpegnativa(Utility.Tools.ConvertToHexIfNeeded(row.PatientId, 22),
                                    Utility.Tools.ConvertToHexIfNeeded(row.PrescriptionId, 7), "TIPO", "0.0");
                        }
                        else
                        {
                            DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Print_Buffer",
                                "Barcode stampante " + selectedPrinter + ": " + barcodeString,
                                LogLevel.Verbose);
                            if (_millewin != null)
                                _millewin.SetExtendedImpegnativa(
                                    Utility.Tools.ConvertToHexIfNeeded(row.PatientId, 22),
                                    Utility.Tools.ConvertToHexIfNeeded(row.PrescriptionId, 7), "BAR1BAR2", barcodeString);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Barcode failures are rethrown with a "Barcode: " prefix and the original
                        // exception kept as inner exception. The outer catch logs them again and
                        // lets them propagate.
                        throw new Exception("Barcode: " + ex.Message, ex);
                    }
                }

                if (verificaCarta)
                {
                    // The paper check gets the printer name and tray joined by a space. Its second
                    // argument is true for non-fascia-C jobs.
                    Utils.VerificaUltimaStampa(selectedPrinter.Default.Name + " " + selectedPrinter.Default.SourceName, !isFasciaC);
                }

                // nel caso di non sia presente la modalità di Stampa RTF
                // fa la stampa dopo le operazioni di verifica carta e di barcode
                if (!printBuffer.StartsWith("RTF"))
                {
                    // closeAndGetOutput ends the translation begun above and hands its XML to
                    // Stampa together with the printer's tray, orientation and paper size. The
                    // bool that Stampa returns is not checked.
                    Stampa(processoreInformazioniStampa.closeAndGetOutput(), 
                           selectedPrinter.Default.SourceName, 
                           selectedPrinter.Default.Orientamento,
                           selectedPrinter.Default.PaperSize);
                    ret = string.Format("STAMPA effettuata sulla stampante: {0} Vassoio: {1} Orientamento: {2}",
                        selectedPrinter.Default.Name, selectedPrinter.Default.SourceName,
                        selectedPrinter.Default.Orientamento);
                }
                else
                {
                    // fa la semplice stampa del contenuto RTF all'interno di printbuffer
                    try
                    {
                        if (!GlobalsNorvatec.DisablePrinting)
                        {
                            logger.Debug("Pronto per la stampa su: " + selectedPrinter.Default.Name);
                            // Substring(3) removes the "RTF" marker, so "RTF{\rtf1 ...}" is
                            // printed as "{\rtf1 ...}". With a ModuloC, margins come from the
                            // fascia C module; otherwise they come from the device settings.
                            RichTextBoxExtensions.Print(printBuffer.Substring(3),
                                                                                                  selectedPrinter.Default.Name,
                                                                                                  _printers_settings_get(selectedPrinter.Default.Name, printerModuloC), 
                                                                                                  selectedPrinter.Default.SourceName, 
                                                                                                  selectedPrinter.Default.Orientamento,
                                                                                                  selectedPrinter.Default.PaperSize);

                            ret = string.Format("STAMPA effettuata sulla stampante: {0} Vassoio: {1} Orientamento: {2}",
                                selectedPrinter.Default.Name, selectedPrinter.Default.SourceName,
                                selectedPrinter.Default.Orientamento);
                        }
                        else
                        {
                            ret = string.Format("STAMPA DISABILITATA DA REGISTRO per la stampante: {0} Vassoio: {1} Orientamento: {2}",
                                selectedPrinter.Default.Name, selectedPrinter.Default.SourceName,
                                selectedPrinter.Default.Orientamento);
                            Elvetia.Security.TopMostMessageBox.Show(
                                string.Format("STAMPA DISABILITATA DA REGISTRO\n\nNome stampante: {0}\nVassoio: {1}\nOrientamento: {2}",
                                selectedPrinter.Default.Name, selectedPrinter.Default.SourceName,
                                selectedPrinter.Default.Orientamento), "STAMPA DISABILITATA DA REGISTRO",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                        throw;
                    }
                    
                }
                return ret;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw;
            }
            finally
            {
                logger.Debug("Post Print_Buffer");
            }
        }

        /// <summary>
        /// The check only looks for the text "printStream" anywhere in the input. When it is found,
        /// the content value of the stream is returned without its type key; otherwise the input
        /// comes back unchanged.
        /// </summary>
        public static string GetPrintStreamValue(string printStreamXml)
        {
            if (printStreamXml.Contains("printStream"))
                printStreamXml = Utility.GenericUtils.GetPrintStream(printStreamXml).Value;

            return printStreamXml;
        }

        /// <summary>
        /// Looks for the first TESTO record whose third field is a number above 8000 and whose
        /// eighth field decodes to a ddMMyy date. That field is replaced with the current clock
        /// date encoded back with InterspaceAll and StringToHex. An empty or null buffer, or any
        /// other error, is logged and the buffer is returned unchanged.
        /// </summary>
        public static string ReplaceDateInPrintBuffer(string printBuffer, DateTime dateTime)
        {
            try
            {
                if (string.IsNullOrEmpty(printBuffer))
                    throw new ArgumentNullException("printBuffer");

                string dateFormat = "ddMMyy";
                string tempText = string.Empty;
                string newRow = string.Empty;
                string found = string.Empty;
                string repl = string.Empty;

                // The row count is recomputed on each pass. This stays consistent because the loop
                // breaks right after the only point where the buffer changes.
                for (int i = 0; i < GetNumRowsFromPrintBuffer(printBuffer); i++)
                {
                    tempText = GetTextRecordFromPrintBuffer(printBuffer, i);
                    string[] fields = tempText.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                    // avendo gia verificato la lunghezza in GetTextRecordFromPrintBuffer 
                    // posso considerare la riga valida come testo numerabile a partire da colonna 1 posiziona 2
                    // e verificare il field[7] che rappresenta la codifica testo di una data ricetta

                    if (fields.Length >= 7 && Utility.GenericUtils.string2integer(fields[2]) > 8000)
                    {
                        // GetTextRecordFromPrintBuffer returns only records with exactly eight
                        // non-empty fields, so index 7 exists whenever the record is not empty.
                        // Non-TESTO lines come back empty and are skipped.
                        found = fields[7];

                        if (found != string.Empty &&
                            DateTime.TryParseExact(Utility.Tools.SuperTrim(found.esa2string()), dateFormat, null, System.Globalization.DateTimeStyles.None, out DateTime ret))
                        {
                            repl = Utility.Tools.InterspaceAll(DateTime.Now.ToString(dateFormat)).StringToHex();
                            // Replace swaps every copy of the old field text within the line. The
                            // next step swaps every copy of the whole old line in the buffer, not
                            // only the one at index i.
                            newRow = tempText.Replace(found, repl);

                            printBuffer = printBuffer.Replace(tempText, newRow);

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("ReplaceDateInPrintBuffer()" + ex.Message, ex);
            }

            return printBuffer;
        }


        /// <summary>
        /// Counts the lines split on "\n" with blank lines dropped; for example, "A\n\nB\n" gives
        /// 2. A null buffer is logged and counts as 0.
        /// </summary>
        public static int GetNumRowsFromPrintBuffer(string printBuffer)
        {
            int numRows = 0;

            try
            {
                numRows = printBuffer.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).Length;
            }
            catch (Exception ex)
            {
                logger.Error("GetNumRowsFromPrintBuffer()" + ex.Message, ex);
            }

            return numRows;
        }


        /// <summary>
        /// Indexes lines the same way GetNumRowsFromPrintBuffer counts them, so indexes from that
        /// count line up. It returns the whole line, minus any trailing carriage return, only for a
        /// TESTO record with exactly eight non-empty fields; anything else gives an empty string.
        /// Because empty fields are dropped, "TESTO||b|c|d|e|f|g|h" counts as 8 fields.
        /// </summary>
        public static string GetTextRecordFromPrintBuffer(string printBuffer, int index)
        {
            string found = string.Empty;
            try
            {
                string[] fLines = printBuffer.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (index < fLines.Length)
                {
                    string line = fLines[index].TrimEnd('\r', '\n');
                    string[] fields = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                    if (fields.Length > 0)
                    {
                        if (fields[0].Equals("TESTO"))
                        {
                            if (fields.Length != 8)
                                logger.Error("GetHexField() record testo di lunghezza errata: \"" + line + "\"");
                            else
                                found = line;
                        }
                    }
                    else
                        logger.Error("GetHexField() trovato record vuoto");
                }
            }
            catch (Exception ex)
            {
                logger.Error("GetTextRecordFromPrintBuffer()" + ex.Message, ex);
            }

            return found;
        }


        /// <summary>
        /// Applies the same line and field rules as GetTextRecordFromPrintBuffer but returns only
        /// the eighth field. Malformed records are logged as warnings here, not as errors.
        /// </summary>
        public static string GetHexFieldFromPrintBuffer(string printBuffer, int index)
        {
            string found = string.Empty;

            try
            {
                string[] fLines = printBuffer.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);

                if (index < fLines.Length)
                {
                    string line = fLines[index].TrimEnd('\r', '\n');
                    string[] fields = line.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length > 0)
                    {
                        if (fields[0].Equals("TESTO"))
                        {
                            if (fields.Length != 8)
                                logger.Warn("GetHexField() record testo di lunghezza errata: \"" + line + "\"");
                            else
                                found = fields[7];
                        }
                    }
                    else
                        logger.Warn("GetHexField() trovato record vuoto");
                }
            }
            catch (Exception ex)
            {
                logger.Error("GetHexFieldFromPrintBuffer()" + ex.Message, ex);
            }

            return found;
        }

        /// <summary>
        /// Looks up a tray by exact, case-sensitive name on the named printer. It returns null when
        /// no tray matches, and callers that read RawKind rely on the name being present.
        /// </summary>
        public static System.Drawing.Printing.PaperSource GetPaperSourceFromName(string printerName, string sourceName)
        {
            using (System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument())
            {
                doc.PrinterSettings.PrinterName = printerName;
                System.Drawing.Printing.PrinterSettings.PaperSourceCollection paperSourceCol = doc.PrinterSettings.PaperSources;
                foreach (System.Drawing.Printing.PaperSource ps in paperSourceCol)
                {
                    if (ps.SourceName == sourceName)
                        return ps;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up a paper size by exact PaperName on the named printer, and returns null when
        /// nothing matches.
        /// </summary>
        internal static System.Drawing.Printing.PaperSize GetPaperSizeFromName(string printerName, string papersize)
        {
            using (System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument())
            {
                doc.PrinterSettings.PrinterName = printerName;
                System.Drawing.Printing.PrinterSettings.PaperSizeCollection paperSizes = doc.PrinterSettings.PaperSizes;
                foreach (System.Drawing.Printing.PaperSize ps in paperSizes)
                {
                    if (ps.PaperName == papersize)
                        return ps;
                }
            }
            return null;
        }

        /// <summary>
        /// Effettua la stampa con i dati passati
        /// </summary>
        /// <param name="ricetta"></param>
        /// <param name="source"></param>
        /// <param name="orientamento">Verticale o Orizzontale</param>
        /// <returns></returns>

        private bool Stampa(XmlElement ricetta, string source, string orientamento, string papersize)
        {
            // Deserializes the translated XML and prints each stampa entry as its own document.
            // The first failure returns false and skips the rest. Cancelled entries are skipped
            // silently, and an empty or missing list returns true.
            logger.Debug("Pre Stampa");

            XmlReader xmlReader = new XmlNodeReader(ricetta);
            System.Xml.Serialization.XmlSerializer serial = new System.Xml.Serialization.XmlSerializer(typeof(informazioniStampa));
            informazioniStampa infoStampe = (informazioniStampa)serial.Deserialize(xmlReader);
            if (infoStampe.stampa != null && infoStampe.stampa.Length > 0)
            {
                foreach (stampa infoStampa in infoStampe.stampa)
                {
                    // Each document is built from the shared font list plus one entry, and
                    // disposed after its print.
                    using (RicettaPrintingDocument printDoc = new RicettaPrintingDocument(infoStampe.listaFont, infoStampa))
                    {
                        if (!printDoc.StampaAnnullata)
                        {
                            try
                            {
                                // With printing disabled, a warning box is shown for each entry in
                                // place of the print, and the method still returns true.
                                if (!GlobalsNorvatec.DisablePrinting)
                                {
                                    // Tray and paper size are looked up on the printer that the
                                    // document already targets. An empty name leaves the driver
                                    // default in place.
                                    if (!string.IsNullOrEmpty(source))
                                        printDoc.DefaultPageSettings.PaperSource = GetPaperSourceFromName(printDoc.PrinterSettings.PrinterName, source);


                                    if (!string.IsNullOrEmpty(papersize))
                                        printDoc.DefaultPageSettings.PaperSize = GetPaperSizeFromName(printDoc.PrinterSettings.PrinterName, papersize);


                                    // Only "orizzontale" and "verticale", in any case, change the
                                    // orientation; other values keep the document default. A null
                                    // orientation throws here and ends in the false return.
                                    switch (orientamento.ToLower())
                                    {
                                        case "orizzontale":
                                            printDoc.DefaultPageSettings.Landscape = true;
                                            break;
                                        case "verticale":
                                            printDoc.DefaultPageSettings.Landscape = false;
                                            break;
                                    }
                                    // StandardPrintController prints without the progress dialog
                                    // that PrintDocument shows by default.
                                    printDoc.PrintController = new System.Drawing.Printing.StandardPrintController();

                                    logger.Info("PRINT_JOB: inviata ricetta rossa alla stampante " + printDoc.PrinterSettings.PrinterName);
                                    printDoc.Print();
                                }
                                else
                                {
                                    Elvetia.Security.TopMostMessageBox.Show(
                                        string.Format("Nome stampante: {0}\nVassoio: {1}\nOrientamento: {2}", 
                                                        printDoc.PrinterSettings.PrinterName, source, orientamento), "STAMPA DISABILITATA DA REGISTRO",
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                }
                            }
                            catch (Exception ex)
                            {
                                logger.Error(ex);
                                return false;
                            }
                        }
                    }
                }
                logger.Debug("Stampa su device POST");

            }
            logger.Debug("Post Stampa");
            return true;
        }


        /// <summary>
        /// Builds the margin settings handed to the translator and the RTF printer. Without a
        /// module id, they come from the device's ML, MT and StampaNomeBasso settings for the
        /// logged user, and an unknown device gives an empty array. With a module id, they come
        /// from the module's stored margins. Any exception gives null.
        /// </summary>
        private PrintersSettings[] _printers_settings_get(string sDeviceCorrente, string moduloFasciaC) 
        {
            List<PrintersSettings> printerSettings = null;

            try
            {


                if (string.IsNullOrEmpty(moduloFasciaC))
                {
                    printerSettings = new List<PrintersSettings>();
                    logger.Debug("PRINT DEVICE CORRENTE: " + sDeviceCorrente);

                    // The lookup uses the logged user's id, not the UserIdPrinterSettings override
                    // that the print methods apply.
                    NorvatecPrinterSettings config = GlobalsNorvatec.PrinterSettings.Printer_get(sDeviceCorrente, _millewin.User.IdMw);
                    if (config != null)
                    {
                        logger.Debug(sDeviceCorrente + " ML: " + config.ML);
                        logger.Debug(sDeviceCorrente + " MT: " + config.MT);
                        PrintersSettings printerSetting = new PrintersSettings("formato_interno_ML", config.ML);
                        printerSettings.Add(printerSetting);
                        printerSetting = new PrintersSettings("formato_interno_MT", config.MT);
                        printerSettings.Add(printerSetting);
                        printerSetting = new PrintersSettings("stampa_nome_basso", config.StampaNomeBasso);
                        printerSettings.Add(printerSetting);
                    }

                    return printerSettings.ToArray();
                }
                else
                {
                    printerSettings = new List<PrintersSettings>();
                    GetMarginiPerFasciaC(printerSettings, moduloFasciaC);
                    return printerSettings.ToArray();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Reads the module's ini lines and turns its TOP and LEFT entries into formato_interno_MT
        /// and formato_interno_ML. A margin missing from the lines stays "0".
        /// </summary>
        private void GetMarginiPerFasciaC(List<PrintersSettings> retPs, string moduloFasciaC)
        {
            String hMargin = "LEFT", vMargin = "TOP";

            //
            // TOP t1072156890; 28350; 
            // LEFT t1072156890; 28350; 
            //

            String strQuery = @"SELECT ini FROM mille_testi WHERE rowid = '" + moduloFasciaC.Replace("'", "''") + "'";
            List<string> retValue = _millewin.ExecuteSelect(strQuery);

            string sHoriz = "0";
            string sVert = "0";

            // A line that contains TOP is never treated as LEFT, and later matches overwrite
            // earlier ones. Matching is by substring on the upper-cased line.
            foreach (string ret in retValue)
            {
                if (ret.ToUpper().Contains(vMargin))
                {
                    string marginDigits = System.Text.RegularExpressions.Regex.Replace(ret, "[^0-9]", "");
                    double a = Convert.ToDouble(marginDigits);
                    sVert = (a / 566.7).ToString();
                }
                else
                    if (ret.ToUpper().Contains(hMargin))
                    {
                        string marginDigits = System.Text.RegularExpressions.Regex.Replace(ret, "[^0-9]", "");
                        double a = Convert.ToDouble(marginDigits);
                        sHoriz = (a / 566.7).ToString();
                    }
            }

            PrintersSettings printerSetting = new PrintersSettings("formato_interno_ML", sHoriz);
            retPs.Add(printerSetting);

            printerSetting = new PrintersSettings("formato_interno_MT", sVert);
            retPs.Add(printerSetting);
        }

        /// <summary>
        /// A single static logger is shared by all instances, and the static helpers use it as
        /// well.
        /// </summary>
        private static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(MwPrint));

    }
}
