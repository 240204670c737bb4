/*
 * Loads a service client from a separate assembly at start-up and uses it to request an IUP code
 * for each queued prescription. The result is written back to the queue store, and the code is
 * stamped into the print buffer and the parameter XML before the prescription goes to the base
 * class. Start must run before SendPrescription, because SendPrescription calls the client object
 * that Start creates. Three entries in the shared glb_params dictionary carry an offline state
 * from one call to the next. The RichTextBox helpers load RTF from a control, a stream or base64
 * text, and print it page by page through the rich edit EM_FORMATRANGE message.
 */
namespace Elvetia.NORVATEC.Gate
{
	using System;
	using System.Text;
	using System.IO;
	using System.Linq;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Reflection;
	using System.Drawing.Printing;
	using System.Runtime.InteropServices;
	using log4net;
	using Utility;
	using Beans;
	using Beans.Commons;
	using System.Windows.Forms;
	using System.Xml;
	using Elvetia.NORVATEC.Contract;
    using System.Xml.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using Eu.Teltaza.MilleCommons.Beans;
    using Eu.Teltaza.MilleCommons.Beans.Beans;
    using Eu.Teltaza.MilleCommons.Utility;
    using MilleBridge.Queue;
    using PrescriptionStatus = Eu.Teltaza.MilleCommons.Beans.PrescriptionStatus;
    using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;

    class SIST : GenericProject, IGate, IDisposable
    {
        // the application's log
        private static readonly ILog logger = LogManager.GetLogger(typeof(SIST));

        /// <summary>
        /// Set only by Sist_CreateIstance, which Start calls; every service request in
        /// SendPrescription goes through this reference.
        /// </summary>
        private INorvatecSist SIST_P;

        public SIST()
        {
        }

        /// <summary>
        /// The client is created before base.Start runs; if creation throws, the exception
        /// propagates and base.Start is never reached.
        /// </summary>
        public override bool Start()
        {
            logger.Debug("Pre Start");
            Sist_CreateIstance();
            logger.Debug("Post Start");
            return base.Start();
        }

        private void Sist_CreateIstance()
        {
            logger.Debug("Pre Sist_CreateIstance");
            try
            {

                // The service client is loaded at run time from the application folder and must
                // implement INorvatecSist. Any failure is shown to the user and thrown again, so Start
                // does not complete.
                if (!File.Exists(Path.Combine(Application.StartupPath, "PridaLix.dll")))
                    throw new Exception("Missing PridaLix.dll file in working directory");

                // If the type name is not found, GetType returns null and CreateInstance throws;
                // the catch below handles that like any other failure. The "as" cast yields null
                // when the type does not implement INorvatecSist, which leads to the "Broken Sist
                // interface" exception.
                Assembly ass = Assembly.LoadFile(Path.Combine(Application.StartupPath, "PridaLix.dll"));
                Type type = ass.GetType("PridaLix.SistNorvatec");
                SIST_P = Activator.CreateInstance(type) as INorvatecSist;

                if (SIST_P == null)
                    throw new Exception("Broken Sist interface");
            }
            catch (Exception ex)
            {
                // The failure is sent to the debug message manager and the log, and shown in a
                // message box. It is then thrown again wrapped in a new exception, with the
                // original as the inner exception.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Sist_CreateIstance", ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.Error);

                logger.Error("Errore nell'attivazione dell'interfaccia PridaLix.Main", ex);
                MessageBox.Show("Errore nell'attivazione dell'interfaccia PridaLix.Main", "Contattare il Servizio di Help Desk della Elvetia s.r.l", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new Exception("Errore nell'attivazione dell'interfaccia PridaLix.Main", ex);
            }
            logger.Debug("Post Sist_CreateIstance");
        }

        /// <summary>
        /// Returns the IUP obtained for the prescription, or an empty string when no code was
        /// obtained or any step failed. The queue row is updated in both cases.
        /// </summary>
        public override string SendPrescription(QueueRow prescription, ref Utility.GateParameters glb_params, bool printOnly = false, params string[] paramenters)
        {
            logger.Debug("Pre SendPrescription");
            string codiceFiscaleMedico = string.Empty;
            string codiceRegionaleMedico = string.Empty;
            string nrImpegnativa = string.Empty;
            string codiceFiscalePaziente = string.Empty;
            string codiceASLProprietario = string.Empty;
            string sistRes = string.Empty;
            bool NewMode = false;
            bool attivaSist = false;
            bool esitoAnnulla = false;
            // Minutes the offline state lasts before it is cleared. The default is 15, overridden
            // by the file's text when the file exists; text that is not a number throws, and the
            // outer catch returns an empty string.
            int offline_mode = 15;
            try
            {
                // The three offline keys are added only when missing, so their values persist in
                // the dictionary passed by ref and carry the offline state across calls. A missing
                // "backEnd" or "datamanager" entry throws and ends in the outer catch.
                BackEndConnectionsParams mw_params = ((BackEndConnectionsParams)glb_params.Parameter["backEnd"]);
                if (!glb_params.Parameter.ContainsKey("offline"))
                    glb_params.Parameter.Add("offline", false);
                if (!glb_params.Parameter.ContainsKey("offline_occurred"))
                    glb_params.Parameter.Add("offline_occurred", DateTime.Now);
                if (!glb_params.Parameter.ContainsKey("offline_count"))
                    glb_params.Parameter.Add("offline_count", 0);
                if (File.Exists("sist_offline_mode.txt"))
                    offline_mode = Convert.ToInt16(File.ReadAllText("Sist_offline_mode.txt"));

                Elvetia.Millewin.Contract.IMillewin manager = (Elvetia.Millewin.Contract.IMillewin)glb_params.Parameter["datamanager"];
                codiceFiscaleMedico = manager.User.CodiceFiscale;
                codiceRegionaleMedico = manager.User.CodiceRegionale;
                codiceASLProprietario = manager.User.CodiceAsl;

                Dictionary<string, QueueParameter> queueparameters = prescription.DataExt.DecodeParameters();
                codiceFiscalePaziente = queueparameters.GetParameter("PAZIENTE");
                nrImpegnativa = queueparameters.GetParameter("IMPEGNATIVA");
                // When SmartCardAssente returns true, the service block is skipped and sistRes
                // stays empty. Tracing on: the offline counters reset, the note becomes
                // "STAMPATA." and the base class is called with esitoAnnulla true.
                attivaSist = SIST_P.SmartCardAssente();
                string errorMessage = string.Empty;

                try
                {
                    if (sistRes == string.Empty && !attivaSist)
                    {
                        string publImpegnativa = string.Empty;
                        // The offline state expires after offline_mode minutes. For example, with
                        // offline_occurred at 10:00 and the default 15, a call at 10:16 measures
                        // 16 minutes, which is more than 15, so the flag is cleared before this
                        // request.
                        if ((bool)glb_params.Parameter["offline"])
                        {
                            if ((DateTime.Now - ((DateTime)glb_params.Parameter["offline_occurred"])).TotalMinutes > offline_mode)
                                glb_params.Parameter["offline"] = false;
                        }
                        // Uses the PUBL_IMP value carried in the queue parameters when present;
                        // otherwise the client fetches it from the patient code, the prescription
                        // number and the data manager.
                        if (queueparameters.ContainsKey("PUBL_IMP"))
                            publImpegnativa = queueparameters.GetParameter("PUBL_IMP").esa2string();
                        else
                            publImpegnativa = SIST_P.GetPublImpegnativa(codiceFiscalePaziente, nrImpegnativa, glb_params.Parameter["datamanager"]);

                        XmlDocument doc = new XmlDocument();

                        doc.LoadXml(publImpegnativa);

                        // A document without this node raises a marker exception whose message is
                        // matched in the catch and in the failure branch below, so the row is
                        // marked Completed instead of Error. XML that does not parse throws
                        // XmlException, which is handled like a service error.
                        if (doc.SelectSingleNode("Publ_Impegnativa/Elenco_impegnative") == null)
                            throw new Exception("EMPTY_PUBL_IMP");

                        // A 13-character IUP already on the row is reused, and NewMode is set so
                        // the offline counters below stay untouched. The client is still called
                        // with the offline argument true, and an empty answer sets esitoAnnulla.
                        if (!string.IsNullOrEmpty(prescription.Iup) && (prescription.Iup.Length == 13))
                        {
                            sistRes = prescription.Iup;
                            NewMode = true;
                            if (string.IsNullOrEmpty(SIST_P.GetIupFromSist(publImpegnativa, string.Empty, codiceFiscaleMedico, codiceRegionaleMedico, codiceASLProprietario, true, NewMode)))
                                esitoAnnulla = true;
                        }
                        else
                        {
                            logger.Debug("GetIupFromSist PRE");
                            // Normal request, which passes the current offline flag; the returned
                            // string becomes the IUP.
                            sistRes = SIST_P.GetIupFromSist(publImpegnativa, string.Empty, codiceFiscaleMedico, codiceRegionaleMedico, codiceASLProprietario, (bool)glb_params.Parameter["offline"], NewMode);
                            logger.Debug("GetIupFromSist Post");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A SecurityException deletes this doctor's two temp files under NORVATEC\SIST
                    // relative to the working directory and keeps the error. For any other error
                    // except the empty-document marker, the user is asked whether to print anyway.
                    // Yes clears the error, so the success path runs with whatever sistRes holds;
                    // No keeps the error.
                    errorMessage = ex.Message;
                    if (ex is System.Security.SecurityException)
                    {
                        File.Delete("NORVATEC\\SIST\\" + codiceFiscaleMedico + "_aut.tmp");
                        File.Delete("NORVATEC\\SIST\\" + codiceFiscaleMedico + "_firma.tmp");
                    }
                    else if (ex.Message == "EMPTY_PUBL_IMP")
                        errorMessage = "EMPTY_PUBL_IMP";
                    else if (TopMostMessageBox.Show($"{ex.Message}\n" + $"{"Stampare comunque ?"}", $"{"Millewin"}", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        errorMessage = string.Empty;
                        attivaSist = true;
                    }
                }

                if (errorMessage.Equals(string.Empty))
                {
                    if (!NewMode)
                    {
                        // A response starting with "O" counts as an offline answer. For example,
                        // the first and second such answers only raise the count to 1 and 2; the
                        // third sets offline and stamps the time, and later ones keep the first
                        // time. Any other response, including an empty one, resets both values.
                        if (!string.IsNullOrEmpty(sistRes) && (sistRes.Substring(0, 1)).Equals("O"))
                        {
                            errorMessage = string.Empty;
                            glb_params.Parameter["offline_count"] = ((int)glb_params.Parameter["offline_count"]) + 1;
                            if (((int)glb_params.Parameter["offline_count"]) > 2)
                            {
                                if (!(bool)glb_params.Parameter["offline"])
                                    glb_params.Parameter["offline_occurred"] = DateTime.Now;
                                glb_params.Parameter["offline"] = true;
                            }
                        }
                        else
                        {
                            glb_params.Parameter["offline"] = false;
                            glb_params.Parameter["offline_count"] = 0;
                        }
                    }
                    // The row is reloaded by Id from the store before it is changed. The note is
                    // "STAMPATA." when there is no code and the state is online. " (OFFLINE)" is
                    // appended to the existing note whenever the state is offline. Otherwise the
                    // note records the code.
                    using (AdoQueueDao queueMilleBridge = new AdoQueueDao(mw_params.CloneToDbConnectionParams()))
                    {
                        var queueRow = queueMilleBridge.FindById(prescription.Id);
                        queueRow.Iup = sistRes;
                        prescription.Iup = sistRes;
                        if (sistRes == string.Empty && !(bool)glb_params.Parameter["offline"])
                            queueRow.Note = "STAMPATA.";
                        else if ((bool)glb_params.Parameter["offline"])
                            queueRow.Note += " (OFFLINE)";
                        else
                            queueRow.Note = "RISPOSTA OK - IUP : " + sistRes;

                        queueMilleBridge.Push(queueRow);
                    }

                    // With a code, the IUP is put into the print buffer, the buffer is passed
                    // through GetPrintStreamValue, and the code is added to DataExt as a
                    // parameter. Without a code, esitoAnnulla is set.
                    if (string.IsNullOrEmpty(sistRes))
                        esitoAnnulla = true;
                    else
                    {
                        prescription.PrintBuffer = MilleUtils.SetIupPrintBuffer(sistRes, prescription.PrintBuffer);
                        prescription.PrintBuffer = MwPrint.GetPrintStreamValue(prescription.PrintBuffer);
                        prescription.DataExt = AggiungiIupParametri(sistRes, prescription.DataExt);
                    }

                    // esitoAnnulla is passed in the base method's printOnly position, followed by
                    // an empty first element and the doctor's three codes.
                    base.SendPrescription(prescription, ref glb_params, esitoAnnulla, new string[] { "", codiceFiscaleMedico, codiceRegionaleMedico, codiceASLProprietario });
                }
                else
                {
                    // Failure path: the base send is not called. The row gets Completed for the
                    // empty-document marker and Error with the message otherwise, is timestamped
                    // and pushed, and listeners are notified.
                    using (AdoQueueDao Qd = new AdoQueueDao(mw_params.CloneToDbConnectionParams()))
                    {
                        QueueRow queueRow = Qd.FindById(prescription.Id);

                        if (errorMessage.Contains("EMPTY_PUBL_IMP"))
                        {
                            queueRow.Note = "NON INVIATA: Prescrizione non presente in Cartella Clinica.";
                            queueRow.Status = PrescriptionStatus.Completed;
                        }
                        else
                        {
                            queueRow.Status = PrescriptionStatus.Error;
                            queueRow.Note = "Invio fallito - Messaggio : " + errorMessage;
                        }
                        queueRow.TimeLast = DateTime.Now;

                        Qd.Push(queueRow);
                        base.OnPrescriptionChanged(queueRow.Id, string.Empty);
                    }
                }
                return sistRes;
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Telbelia.SIST.SendPrescription", ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.Error);
                logger.Error(ex);
                return string.Empty;
            }
            finally { logger.Debug("Post SendPrescription"); }
        }

        private string AggiungiIupParametri(string iup, string xmlPar)
        {
            logger.Debug($"Pre AggiungiIupParametri");
            try
            {
                if (!xmlPar.Contains("<parameters>"))
                {
                    return xmlPar;
                }

                XmlDocument document = new XmlDocument();
                document.LoadXml(xmlPar);

                XmlElement xe = document.CreateElement("parameter");
                xe.InnerText = iup;

                XmlAttribute attr = document.CreateAttribute("name");
                attr.Value = "IUP";
                xe.Attributes.Append(attr);

                document.DocumentElement.AppendChild(xe);
                return document.InnerXml;
            }
            catch (Exception)
            {
                return xmlPar;
            }
            finally { logger.Debug($"Post AggiungiIupParametri"); }
        }
    }
    
    /// <summary>
    /// Plain static methods with no "this" parameter. Each Print overload builds a
    /// RichTextBoxPrintHelper from a control, base64 RTF or a stream, then prints it on the named
    /// printer with the given settings.
    /// </summary>
    public static class RichTextBoxExtensions
    {

        public static void Print(RichTextBox control, string printerName, PrintersSettings[] ps)
        {
            var helper = new RichTextBoxPrintHelper(control);
            helper.PrintRTF(printerName, ps, "", "", "");
        }

        public static void Print(string rtf_base64_text, string printerName, PrintersSettings[] ps, string sourceName, string orientamento, string paperSize)
        {
            // The decoded text goes to the helper's string constructor, which loads it as RTF.
            var helper = new RichTextBoxPrintHelper(DecodeFrom64(rtf_base64_text));
            helper.PrintRTF(printerName, ps, sourceName, orientamento, paperSize);
        }

        /// <summary>
        /// Writes with Encoding.Default and rewinds to position 0 so the reader starts at the
        /// beginning. The writer is flushed but not disposed, because disposing it would close the
        /// returned stream.
        /// </summary>
        public static Stream ToStream(string str)
        {
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream, Encoding.Default);
            writer.Write(str);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Invalid base64 throws FormatException. The bytes are decoded with Encoding.Default, the
        /// same encoding ToStream uses to write them back.
        /// </summary>
        public static string DecodeFrom64(string encodedData)
        {
            System.Text.Encoding encoder = System.Text.Encoding.GetEncoding("iso-8859-1");
            byte[] todecode_byte = Convert.FromBase64String(encodedData);
            return System.Text.Encoding.Default.GetString(todecode_byte);
        }

        public static void Print(Stream rtf_stream, string printerName, PrintersSettings[] ps)
        {
            var helper = new RichTextBoxPrintHelper(rtf_stream);
            helper.PrintRTF(printerName, ps, "", "", "");
        }
    }

    /// <summary>
    /// Prints a RichTextBox through PrintDocument events. Each page is rendered by EM_FORMATRANGE
    /// starting from the character where the previous page stopped.
    /// </summary>
    public class RichTextBoxPrintHelper
    {

        RichTextBox control;
        PrintersSettings[] _printer_settings;
        /// <summary>
        /// Index of the first character of the next page; reset in BeginPrint and advanced in
        /// PrintPage.
        /// </summary>
        int m_nFirstCharOnPage=0;

        public RichTextBoxPrintHelper(RichTextBox controlToPrint)
        {
            control = controlToPrint;
        }
        
        /// <summary>
        /// The string is loaded as RTF, not as plain text, and LoadFile throws when it is not valid
        /// RTF.
        /// </summary>
        public RichTextBoxPrintHelper(string plain_tetx)
        {
            RichTextBox ctrl = new RichTextBox();
            Stream s = RichTextBoxExtensions.ToStream(plain_tetx);
            s.Position = 0;
            ctrl.LoadFile(s, RichTextBoxStreamType.RichText);
            control = ctrl;
        }

        public RichTextBoxPrintHelper(Stream rtf_stream)
        {
            RichTextBox ctrl = new RichTextBox();
            rtf_stream.Position = 0;
            ctrl.LoadFile(rtf_stream, RichTextBoxStreamType.RichText);
            control = ctrl;
        }

        /// <summary>
        /// The settings are kept for FormatRange, which reads the offsets from them. Printing
        /// happens only when the printer name is valid; otherwise the method returns without
        /// printing.
        /// </summary>
        public void PrintRTF(string printerName, PrintersSettings[] ps, string sourceName, string orientamento, string paperSize)
        {
            _printer_settings = ps;
            PrintDocument printDocument = new PrintDocument();
            printDocument.PrinterSettings.PrinterName = printerName;
            if (printDocument.PrinterSettings.IsValid)
            {
                this.PrintRTF(printDocument, sourceName, orientamento, paperSize);
            }
        }

        /// <summary>
        /// Prints to the default printer without source, size or orientation. _printer_settings is
        /// left as it is, so with no settings the offsets fall back to zero.
        /// </summary>
        public void PrintRTF()
        {
            this.PrintRTF(new PrintDocument(), "", "", "");
        }

        /// <summary>
        /// Print runs the BeginPrint, PrintPage and EndPrint handlers. "orizzontale" selects
        /// landscape, "verticale" selects portrait, and any other value keeps the printer default.
        /// Every exception, including one from a null orientation, is only written to the trace.
        /// </summary>
        public void PrintRTF(PrintDocument printDocument, string sourceName, string orientamento, string paperSize)
        {
            try
            {
                printDocument.BeginPrint += new PrintEventHandler(printDocument_BeginPrint);
                printDocument.EndPrint += new PrintEventHandler(printDocument_EndPrint);
                printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

                if (!string.IsNullOrEmpty(sourceName))
                    printDocument.DefaultPageSettings.PaperSource = MwPrint.GetPaperSourceFromName(printDocument.PrinterSettings.PrinterName, sourceName);
                if (!string.IsNullOrEmpty(paperSize))
                    printDocument.DefaultPageSettings.PaperSize = MwPrint.GetPaperSizeFromName(printDocument.PrinterSettings.PrinterName, paperSize);

                switch (orientamento.ToLower())
                {
                    case "orizzontale":
                        printDocument.DefaultPageSettings.Landscape = true;
                        break;
                    case "verticale":
                        printDocument.DefaultPageSettings.Landscape = false;
                        break;
                }
                
                printDocument.Print();
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }

        private void printDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            m_nFirstCharOnPage = 0;
        }

        /// <summary>
        /// FormatRange returns the index of the first character that did not fit. For example, with
        /// 5000 characters of which 2100 fit on page one, it returns 2100, so another page starts
        /// at 2100.
        /// </summary>
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            m_nFirstCharOnPage = FormatRange(false, e, m_nFirstCharOnPage, control.TextLength);
            if (m_nFirstCharOnPage < control.TextLength)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Releases the formatting data the control cached during page rendering.
        /// </summary>
        private void printDocument_EndPrint(object sender, PrintEventArgs e)
        {
            this.FormatRangeDone();
        }

        /// <summary>
        /// The first culture that parses the text wins, so later cultures are tried only when
        /// earlier ones fail. Text that no culture parses, such as an empty string, returns
        /// defaultValue.
        /// </summary>
        private double GetDouble(string value, double defaultValue)
        {
            double result;

            //Try parsing in the current culture
            if (!double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out result) &&
                //Then try in US english
                !double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.GetCultureInfo("en-US"), out result) &&
                //Then in neutral language
                !double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out result))
            {
                result = defaultValue;
            }

            return result;
        }


        /// <summary>
        /// Sequential layouts mirror the Win32 CHARRANGE, FORMATRANGE and RECT structures. Field
        /// order must match them, because they are copied into unmanaged memory for SendMessage.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct STRUCT_CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        };

        [StructLayout(LayoutKind.Sequential)]
        struct STRUCT_FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public STRUCT_RECT rc;
            public STRUCT_RECT rcPage;
            public STRUCT_CHARRANGE chrg;
        };

        [StructLayout(LayoutKind.Sequential)]
        struct STRUCT_RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        static extern int SendMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Rich edit message codes, as offsets from WM_USER, and format flags. EM_FORMATRANGE is
        /// used for printing and EM_SETCHARFORMAT for the selection setters.
        /// </summary>
        const int WM_USER = 0x0400;
        const int EM_FORMATRANGE = WM_USER + 57;
        const int EM_GETCHARFORMAT = WM_USER + 58;
        const int EM_SETCHARFORMAT = WM_USER + 68;
        const int SCF_SELECTION = 0x0001;
        const int SCF_WORD = 0x0002;
        const int SCF_ALL = 0x0004;
        const UInt32 CFM_BOLD = 0x00000001;
        const UInt32 CFM_ITALIC = 0x00000002;
        const UInt32 CFM_UNDERLINE = 0x00000004;
        const UInt32 CFM_STRIKEOUT = 0x00000008;
        const UInt32 CFM_PROTECTED = 0x00000010;
        const UInt32 CFM_LINK = 0x00000020;
        const UInt32 CFM_SIZE = 0x80000000;
        const UInt32 CFM_COLOR = 0x40000000;
        const UInt32 CFM_FACE = 0x20000000;
        const UInt32 CFM_OFFSET = 0x10000000;
        const UInt32 CFM_CHARSET = 0x08000000;
        const UInt32 CFE_BOLD = 0x00000001;
        const UInt32 CFE_ITALIC = 0x00000002;
        const UInt32 CFE_UNDERLINE = 0x00000004;
        const UInt32 CFE_STRIKEOUT = 0x00000008;
        const UInt32 CFE_PROTECTED = 0x00000010;
        const UInt32 CFE_LINK = 0x00000020;
        const UInt32 CFE_AUTOCOLOR = 0x40000000;

        /// <summary>
        /// Mirrors Win32 CHARFORMAT, with the face name marshalled inline as 32 characters. cbSize
        /// must hold the marshalled size.
        /// </summary>
        private struct CHARFORMATSTRUCT
        {
            public Int32 cbSize;
            public UInt32 dwMask;
            public UInt32 dwEffects;
            public Int32 yHeight;
            public Int32 yOffset;
            public Int32 crTextColor;
            public byte bCharSet;
            public byte bPitchAndFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szFaceName;
        }
        /// <summary>
        /// Reads a top and a left offset in millimetres from the printer settings, builds the
        /// target and page rectangles in twips, and asks the control to render or measure from
        /// charFrom. Returns the control's answer.
        /// </summary>
        public int FormatRange(bool measureOnly, PrintPageEventArgs e, int charFrom, int charTo)
        {
            //Calculate the area to render and print
            STRUCT_CHARRANGE charRange;
            charRange.cpMin = charFrom;
            charRange.cpMax = charTo;

            STRUCT_RECT rectPage;
            string sleft = string.Empty;
            string stop = string.Empty;

            try
            {
                // Index 0 is the top offset and index 1 the left offset. A null or short array
                // throws here; the exception is swallowed, so the unread value stays empty and
                // parses to 0.
                stop = _printer_settings[0].Value;
                sleft = _printer_settings[1].Value;

            }
            catch (Exception) { }

            double dleft = GetDouble(sleft, 0);
            double dtop = GetDouble(stop, 0);

            Utility.Converter.Unit um_left = new Utility.Converter.Unit(dleft, Utility.Converter.UnitTypes.mm);
            Utility.Converter.Unit um_top = new Utility.Converter.Unit(dtop, Utility.Converter.UnitTypes.mm);

            // The offsets are converted from millimetres to hundredths of an inch and then
            // truncated to int. For example, 25.4 mm becomes 1.0 inch, then 100, then 1440 twips.
            dleft = um_left.To(Utility.Converter.UnitTypes.inch).Value * 100;
            dtop = um_top.To(Utility.Converter.UnitTypes.inch).Value * 100;

            STRUCT_RECT rect;
            rect.top = HundredthInchToTwips((int)dleft);
            // The bottom and right edges come from the margin bounds, in hundredths of an inch.
            rect.bottom = HundredthInchToTwips(e.MarginBounds.Bottom);
            rect.left = HundredthInchToTwips((int)dtop);
            rect.right = HundredthInchToTwips(e.MarginBounds.Right);

            // The page rectangle covers the whole physical page.
            rectPage.top = HundredthInchToTwips(e.PageBounds.Top);
            rectPage.bottom = HundredthInchToTwips(e.PageBounds.Bottom);
            rectPage.left = HundredthInchToTwips(e.PageBounds.Left);
            rectPage.right = HundredthInchToTwips(e.PageBounds.Right);


            // The same device context is used for rendering and as the measuring target. It must
            // be released before the Graphics object is used again.
            IntPtr hdc = e.Graphics.GetHdc();
            STRUCT_FORMATRANGE fmtRange;

            fmtRange.chrg = charRange;
            fmtRange.hdc = hdc;
            fmtRange.hdcTarget = hdc;

            fmtRange.rc = rect;
            fmtRange.rcPage = rectPage;
            // 1 renders the range, 0 only measures it; PrintPage always passes false, so it
            // renders.
            int wParam = (!measureOnly ? 1 : 0);


            // The struct is copied into unmanaged memory for the message and freed right after the
            // call.
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(fmtRange));
            Marshal.StructureToPtr(fmtRange, lParam, false);


            int res = SendMessage(control.Handle, EM_FORMATRANGE, wParam, lParam);


            Marshal.FreeCoTaskMem(lParam);
            e.Graphics.ReleaseHdc(hdc);
            return res;
        }

        /// <summary>
        /// 1440 twips per inch divided by 100 gives 14.4. For example, 100 becomes 1440, and 33
        /// becomes 475.2, truncated to 475.
        /// </summary>
        private int HundredthInchToTwips(int n)
        {
            return (int)(n * 14.4);
        }

        /// <summary>
        /// EM_FORMATRANGE with a null lParam releases the cached formatting data.
        /// </summary>
        public void FormatRangeDone()
        {
            IntPtr lParam = new IntPtr(0);
            SendMessage(control.Handle, EM_FORMATRANGE, 0, lParam);
        }

        /// <summary>
        /// At most 31 characters are copied, so the last slot stays '\0' as a terminator. The mask
        /// limits the change to the face name, and the method returns true only when SendMessage
        /// returns 0.
        /// </summary>
        public static bool SetSelectionFont(RichTextBox control, string face)
        {
            CHARFORMATSTRUCT cf = new CHARFORMATSTRUCT();
            cf.cbSize = Marshal.SizeOf(cf);
            cf.szFaceName = new char[32];
            cf.dwMask = CFM_FACE;
            face.CopyTo(0, cf.szFaceName, 0, Math.Min(31, face.Length));

            IntPtr wParam = (IntPtr)SCF_SELECTION;
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(cf));
            Marshal.StructureToPtr(cf, lParam, false);

            return SendMessage(control.Handle, EM_SETCHARFORMAT, (int)wParam, lParam) == 0;
        }
        /// <summary>
        /// Converts points to twips; for example, 12 becomes 240.
        /// </summary>
        public static bool SetSelectionSize(RichTextBox control, int size)
        {
            CHARFORMATSTRUCT cf = new CHARFORMATSTRUCT();
            cf.cbSize = Marshal.SizeOf(cf);
            cf.dwMask = CFM_SIZE;
            cf.yHeight = size * 20;

            IntPtr wParam = (IntPtr)SCF_SELECTION;
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(cf));
            Marshal.StructureToPtr(cf, lParam, false);

            return SendMessage(control.Handle, EM_SETCHARFORMAT, (int)wParam, lParam) == 0;
        }
        /// <summary>
        /// The mask selects which effect changes, and the effect bit sets or clears it. For
        /// example, SetSelectionBold(false) sends CFM_BOLD with effects 0, which removes bold and
        /// leaves italic and underline as they are.
        /// </summary>
        public bool SetSelectionBold(bool bold)
        {
            return SetSelectionStyle(CFM_BOLD, bold ? CFE_BOLD : 0);
        }

        public bool SetSelectionItalic(bool italic)
        {
            return SetSelectionStyle(CFM_ITALIC, italic ? CFE_ITALIC : 0);
        }

        public bool SetSelectionUnderlined(bool underlined)
        {
            return SetSelectionStyle(CFM_UNDERLINE, underlined ? CFE_UNDERLINE : 0);
        }

        private bool SetSelectionStyle(UInt32 mask, UInt32 effect)
        {
            CHARFORMATSTRUCT cf = new CHARFORMATSTRUCT();
            cf.cbSize = Marshal.SizeOf(cf);
            cf.dwMask = mask;
            cf.dwEffects = effect;

            IntPtr wParam = (IntPtr)SCF_SELECTION;
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(cf));
            Marshal.StructureToPtr(cf, lParam, false);

            return SendMessage(control.Handle, EM_SETCHARFORMAT, (int)wParam, lParam) == 0;
        }

    }
}
