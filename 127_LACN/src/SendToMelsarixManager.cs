using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using System.IO;
using System.Xml;
using System.Xml.Xsl;

using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

using System.Security.Cryptography;


using LACN.InvioMelsarixServiceReference;
using LACN.BRINORIASendToMelsarixServiceReference;

using Elvetia.Log;
using Elvetia.Millewin.Contract;
using Elvetia.Security;

using Beans;

using Utility;
using Utility.Behavior;


namespace LACN
{
    public partial class SendToMelsarixManager : IDisposable
    {
        #region const

        /// <summary>
        /// Wraps a barcode inside a prescription comment as "@#Bar1/Bar2@#". getBarcode reads this
        /// form back, and SaveProtocollo and SaveScan write it.
        /// </summary>
        static string BARCODE_DELIMITER = "@#";
        static string PROTOCOL_DELIMITER = "#@";

        /// <summary>
        /// Zip file name, used both as the file written in the SOGEI folder and as nomeFileAllegato
        /// in the SendToMelsarix request.
        /// </summary>
        static string NOME_FILE_ALLEGATO = "SOGEI_MW.zip";
        /// <summary>
        /// Zip file name used on the Regione.VALDAOSTA path, both on disk and as nomeFileAllegato
        /// for SendToBRINORIA.
        /// </summary>
        static string NOME_FILE_ALLEGATO_BRINORIA = "SOGEI.zip";

        #endregion

        #region ClassMemember

        /// <summary>
        /// Sole source of prescriptions, patients, options, transcoding tables and comment storage.
        /// Every method reads or writes through it.
        /// </summary>
        private IMillewin millewin;

        #endregion
          
        #region Messages

        /// <summary>
        /// User-facing texts placed after "KO|" by SendToMelsarixDirect. This one is the fallback
        /// for any FaultException whose message matches none of the known phrases.
        /// </summary>
        private string MSG_SERV_NON_RAGG = "Servizio Invio MELSARIX non raggiungibile." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        private string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Invio Certificato INPS non raggiungibile per Timeout." + Environment.NewLine + "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";
        private string MSG_SERV_CRED_NOT_VALID = "Problemi con il certificato SOGEI o con le credenziali (utente errato, password errata, utente inesistente)" + Environment.NewLine + "Controllare e rinnovare la password collegandosi al portale www.sistemats.it";
        private string MSG_SERV_AUTHENTICATION_ERROR = "Errore nella modalità di autenticazione";
        private string MSG_SERV_PASSW_EXPIRED = "Password scaduta" + Environment.NewLine + "Controllare e rinnovare la password collegandosi al portale www.sistemats.it";
        private string MSG_SERV_USER_DISABLED = "Utente disabilitato" + Environment.NewLine + "Contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema";

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the given IMillewin as it is. No method here checks it for null, so a null
        /// argument fails on first use.
        /// </summary>
        public SendToMelsarixManager(IMillewin Millewin)
        {
            this.millewin = Millewin;
        }

        /// <summary>
        /// Empty body: disposing an instance releases nothing of its own.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Impegnative

        /// <summary>
        /// Lists the prescriptions in a date range for display. Each row gets hex ids, the
        /// patient's fiscal code, a barcode and the protocol already stored in its comment. Unlike
        /// the send methods, it never touches the per-year counter: a computed Bar2 ends in seven
        /// zeros, so displayed barcodes are provisional.
        /// </summary>
        public List<Beans.ImpegnativaMelsarix> GetImpegnative(DateTime DataInizio, DateTime DataFine, bool NonVisPrescrInviate, bool SoloPrescrScan)
        {
            List<Beans.Impegnativa> imps_tmp = millewin.GetImpegnative(DataInizio, DataFine, SoloPrescrScan);
            List<Beans.ImpegnativaMelsarix> imps = new List<ImpegnativaMelsarix>();
            Regex nonNumericRegex = new Regex("[^0-9]");

            foreach (Beans.Impegnativa imp_tmp in imps_tmp)
            {
                // Rows whose Id reads "delete", in any letter case, are treated as removed and
                // never shown.
                if ("delete".Equals(imp_tmp.Id.ToLower()))
                    continue;

                Beans.ImpegnativaMelsarix imp = new ImpegnativaMelsarix();
                // Ids are converted with ConvertToHex before use, and GetPaziente receives the
                // converted patient id.
                imp.Id = GenericUtils.ConvertToHex(imp_tmp.Id);

                imp.IdPaziente = GenericUtils.ConvertToHex(imp_tmp.IdPaziente);
                Paziente p = millewin.GetPaziente(imp.IdPaziente);
                imp.CfPaziente = p.CodiceFiscale;
                imp.Data = imp_tmp.Data;

                // A printed barcode is stored in IdAggiuntivo as exactly 15 characters: the first
                // 5 become Bar1 and the remaining 10 become Bar2. Any other length falls back to
                // the regional code.
                if (!string.IsNullOrEmpty(imp_tmp.IdAggiuntivo) && imp_tmp.IdAggiuntivo.Length == 15)
                {
                    imp.Bar1 = imp_tmp.IdAggiuntivo.Substring(0, 5);
                    imp.Bar2 = imp_tmp.IdAggiuntivo.Substring(5);
                }
                else
                {
                    //calcoliamo il barcode dal codice regionale
                    String s = "00000" + nonNumericRegex.Replace(Globals.User.CodiceRegionale, "");
                    s = s.Replace("/", ""); //fix per problemi in emilia
                    // Worked example: CodiceRegionale "12/3456" loses its non-digits to give
                    // "123456", is padded to "00000123456" and cut to its last 5 digits, "23456".
                    // An empty code leaves "00000", so the following Substring calls always have 5
                    // characters.
                    if (s.Length > 5)
                        s = s.Substring(s.Length - 5);
                    // From "23456", bar1 is "23" and bar2 is "456".
                    String bar1 = s.Substring(0, 2);
                    String bar2 = s.Substring(2, 3);

                    // Bar1 is the region code followed by the first two digits, for example
                    // CodiceRegione followed by "23".
                    imp.Bar1 = Globals.User.CodiceRegione + bar1;
                    // "456" becomes "4560000000", a 10-character Bar2 with the seven progressive
                    // digits left at zero.
                    imp.Bar2 = bar2 + "0000000";
                }
                if (!string.IsNullOrEmpty(imp_tmp.Commento))
                {
                    // A comment without the protocol delimiter yields null, so the row counts as
                    // not yet sent.
                    imp.Protocollo = getProtocolloSAC(imp_tmp.Commento);
                }

                // With NonVisPrescrInviate set, any row with a stored protocol is hidden. This
                // includes discarded rows marked "XXX" by SaveProtocollo.
                if (NonVisPrescrInviate && !string.IsNullOrEmpty(imp.Protocollo))
                    continue;

                imps.Add(imp);
            }

            return imps;

        }
        /// <summary>
        /// Reads the barcode stored between the first two BARCODE_DELIMITER occurrences in a
        /// comment. Example: "note@#12345/0000000001@#" gives Bar1 "12345" and Bar2 "0000000001".
        /// It returns null for an empty comment or one without the delimiter.
        /// </summary>
        private Barcode getBarcode(string commento)
        {
            Barcode b = null;
            if (string.IsNullOrEmpty(commento))
                return null;

            int indexBarcode = commento.IndexOf(BARCODE_DELIMITER);
            if (indexBarcode >= 0)
            {
                String barcode = commento.Substring(indexBarcode + 2);
                int nextIndexBarcode = barcode.IndexOf(BARCODE_DELIMITER);
                // A comment with an opening delimiter but no closing one gives nextIndexBarcode
                // -1, and Substring then throws ArgumentOutOfRangeException.
                barcode = barcode.Substring(0, nextIndexBarcode);

                b = new Barcode();

                // With a slash, the parts on either side become Bar1 and Bar2, and anything after
                // a second slash is ignored. Without a slash, the text is split after its fifth
                // character, as a printed 15-character barcode is.
                if (barcode.IndexOf("/") >= 0)
                {
                    String[] bar12 = barcode.Split('/');
                    b.Bar1 = bar12[0];
                    b.Bar2 = bar12[1];
                }
                else
                {
                    b.Bar1 = barcode.Substring(0, 5);
                    b.Bar2 = barcode.Substring(5);
                }
            }
            return b;
        }
        private String getProtocolloSAC(String commento)
        {
            if (string.IsNullOrEmpty(commento))
                return null;

            String protocolloSac = null;

            int index = commento.IndexOf(PROTOCOL_DELIMITER);
            if (index >= 0)
            {
                protocolloSac = commento.Substring(index + 2);
                int indexNext = protocolloSac.IndexOf(PROTOCOL_DELIMITER);
                protocolloSac = protocolloSac.Substring(0, indexNext);
            }
            return protocolloSac;
        }


        #endregion

        #region Invio Telematico


        /// <summary>
        /// Sends an already built XML string (EP.Data) for one prescription and returns
        /// "OK|protocol" on success. Known service faults become a thrown ePrescriptionException.
        /// Other failures mostly come back as a "KO|message" string instead of an exception.
        /// </summary>
        public string SendToMelsarixDirect(ePrescription EP)
        {
            string retv = string.Empty;
            string filename = null;
            string protocolloSac = null;

            try
            {
                // The region decides both the zip name (through the CreaAttachFile overload) and
                // the service that receives it.
                if (Globals.User.CodiceRegione.Equals(Regione.VALDAOSTA))
                {
                    filename = CreaAttachFileValDGarrovo(EP.Data);
                    protocolloSac = SendToBRINORIA(filename);
                }
                else
                {
                    filename = CreaAttachFileNormal(EP.Data);
                    protocolloSac = SendToMelsarix(filename);
                }

                // The protocol is written into the prescription comment only after the send has
                // returned one. A failed send leaves the comment untouched, so the prescription
                // stays pending.
                retv = "OK|" + protocolloSac;
                SaveProtocollo2(protocolloSac, EP.IdPaziente, EP.IdPrescription);
            }
            catch (FaultException fex)
            {
                Logger.Error(this, fex.StackTrace);
                Logger.Error(this, fex.InnerException);
                Logger.Error(this, fex);
                // Clearing the cached certificates makes the next certificate-mode send in
                // SendToMelsarix pick a certificate again instead of reusing one that may have
                // been refused.
                CertificateManager.PersonalCertStore.Clear();

                if (fex.Message != null)
                {
                    // The lower-cased fault message is tested phrase by phrase in this order, and
                    // the first match decides the error type. Anything unmatched is reported as
                    // the service being unreachable.
                    if (fex.Message.ToLower().Contains("rejected by policy"))
                    {
                        retv = "KO|" + MSG_SERV_AUTHENTICATION_ERROR;
                        // An exception thrown inside this catch is not caught by the catch
                        // (Exception) below it, so each ePrescriptionException here reaches the
                        // caller.
                        throw new ePrescriptionException(ePrescriptionErrorType.ClientCertificateAutenticationFailed, retv);                        
                    }
                    else if (fex.Message.ToLower().Contains("password scaduta"))
                    {
                        retv = "KO|" + MSG_SERV_PASSW_EXPIRED;
                        throw new ePrescriptionException(ePrescriptionErrorType.PasswordExpired, retv);
                    }
                    else if (fex.Message.ToLower().Contains("utente scaduto"))
                    {
                        retv = "KO|" + MSG_SERV_USER_DISABLED;
                        throw new ePrescriptionException(ePrescriptionErrorType.UserExpired, retv);
                    }
                    else if (fex.Message.ToLower().Contains("credenziali invalide"))
                    {
                        Logger.Error(this, " --------------------- credenziali invalide ----------------- ");
                        retv = "KO|" + MSG_SERV_CRED_NOT_VALID;
                        throw new ePrescriptionException(ePrescriptionErrorType.UserNameOrPasswordNotValid, retv);
                    }
                    else
                    {
                        retv = "KO|" + MSG_SERV_NON_RAGG;
                        throw new ePrescriptionException(ePrescriptionErrorType.ServerNotResponding, retv);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex.StackTrace);
                Logger.Error(this, ex.InnerException);
                // Any non-fault failure, including the one SendToMelsarix throws for a non-"000"
                // outcome, is returned as "KO|" plus its message rather than rethrown.
                retv = "KO|" + ex.Message;

                // A message about an empty user name is replaced by a request to enter
                // credentials.
                if (ex.Message.ToLower().Contains("nome utente non può essere vuoto"))
                    retv = "KO|" + "Inserire le credenziali.";

                // An inner message holding "(401)" anywhere after its first character is treated
                // as refused credentials and thrown instead of returned.
                if (ex.InnerException != null && ex.InnerException.Message.IndexOf("(401)") > 0)
                {
                    retv = "KO|" + MSG_SERV_CRED_NOT_VALID;
                    throw new ePrescriptionException(ePrescriptionErrorType.UserNameOrPasswordNotValid, retv);
                }
            }
            return retv;
        }


        /// <summary>
        /// Sends every pending prescription in the date range as one file and one protocol. It
        /// returns the barcodes, as "Bar1/Bar2", of the prescriptions that were discarded because
        /// they held no prescription lines.
        /// </summary>
        public List<string> SendToMelsarix(DateTime DataInizio, DateTime DataFine, bool SoloPrescrScan)
        {
            // When this global option is on, a printed barcode from IdAggiuntivo is also written
            // into the comment on save. When it is off, only computed barcodes are saved.
            bool skip_zero_barcode = GenericUtils.StrToYesNo(millewin.GetOpzione(TipoOpzione.Global, "OPZIONI\\sogei_stpbarcode"), false);
            List<Impegnativa> imps_tmp = millewin.GetImpegnative(DataInizio, DataFine, SoloPrescrScan);
            List<ImpToSend> impts_s = new List<ImpToSend>();   
            Regex nonNumericRegex = new Regex("[^0-9]");

            foreach (Impegnativa imp_tmp in imps_tmp)
            {
                // Deleted rows are dropped before any barcode work, so they never advance the
                // counter.
                if ("delete".Equals(imp_tmp.Id.ToLower()))
                    continue;

                String protocolloSac = null;
                Barcode barcodeOb = null;

                // Both values come from the same comment. A stored protocol, including the "XXX"
                // discard marker, means the prescription is skipped for good.
                protocolloSac = getProtocolloSAC(imp_tmp.Commento);
                barcodeOb = getBarcode(imp_tmp.Commento);

                if (!string.IsNullOrEmpty(protocolloSac))
                    continue;

                ImpToSend impt_s = new ImpToSend();
                impt_s.Impegnativa = imp_tmp;

                bool mustSaveBarcode = false;
                // A barcode already in the comment wins over both other sources, and
                // MustSaveBarcode stays false, so SaveProtocollo does not write it a second time.
                if (barcodeOb == null)
                {
                    // A printed 15-character barcode is split 5 and 10, as in GetImpegnative.
                    if (!string.IsNullOrEmpty(imp_tmp.IdAggiuntivo) && imp_tmp.IdAggiuntivo.Length == 15)
                    { // barcode di stampa presente
                        barcodeOb = new Barcode();
                        barcodeOb.Bar1 = imp_tmp.IdAggiuntivo.Substring(0, 5);
                        barcodeOb.Bar2 = imp_tmp.IdAggiuntivo.Substring(5);
                        // Printed barcodes are written back only when the option read above is
                        // set.
                        if (skip_zero_barcode)
                            mustSaveBarcode = true;
                    }
                    else
                    {
                        // calcoliamo il barcode dal codice regionale
                        String s = "00000" + nonNumericRegex.Replace(Globals.User.CodiceRegionale, "");
                        s = s.Replace("/", ""); //fix per problemi in emilia
                        if (s.Length > 5)
                            s = s.Substring(s.Length - 5);
                        String bar1 = s.Substring(0, 2);
                        String bar2 = s.Substring(2, 3);

                        barcodeOb = new Barcode();
                        barcodeOb.Bar1 = Globals.User.CodiceRegione + bar1;

                        // Worked example: a date with Millisecond 347 gives ms 34. If the stored
                        // counter for that year is 40, ms becomes 41, the option is set to "41",
                        // and Bar2 is "456" followed by "0000041".
                        int ms = imp_tmp.Data.Millisecond;
                        ms = ms / 10;
                        // The counter option is keyed by the prescription's year, for example
                        // "sogei_cpu_progressivo_2" followed by the rest of the year digits, and a
                        // missing or non-numeric value reads as 0.
                        int msc = Utility.GenericUtils.StrToInt(millewin.GetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString()), 0);
                        if (ms <= msc)
                            ms = msc + 1;
                        // The counter is stored before the file is built or sent, so it moves
                        // forward even when the send later fails. Every method computing a barcode
                        // here shares this option.
                        millewin.SetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString(), ms.ToString());
                        // The "0000000" format pads the counter to seven digits, so Bar2 stays 10
                        // characters until the counter passes 9999999.
                        barcodeOb.Bar2 = bar2 + ms.ToString("0000000");
                        mustSaveBarcode = true;
                    }
                }

                impt_s.Barcode = barcodeOb;
                impt_s.MustSaveBarcode = mustSaveBarcode;

                impts_s.Add(impt_s);
            }

            string filename = null;
            string protocolloInvio = null;
            // The XML builders mark annulled prescriptions as Scartata while building. They return
            // null when nothing is left, and both senders then return a null protocol without
            // contacting the service.
            if (Globals.User.CodiceRegione.Equals(Regione.VALDAOSTA))
            {
                filename = CreaAttachFileValDGarrovo(impts_s, false);
                protocolloInvio = SendToBRINORIA(filename);
            }
            else
            {
                filename = CreaAttachFileNormal(impts_s, false);
                protocolloInvio = SendToMelsarix(filename);
            }

            // SaveProtocollo writes a comment for every collected prescription, discarded ones
            // included, so a discarded one is never picked up again.
            SaveProtocollo(protocolloInvio, impts_s);
            
            // ritorno le ricette scartate
            List<string> scartati = new List<string>();
            // The Scartata flags read here were set by the XML builder called above.
            foreach (ImpToSend impt_s in impts_s)
            {
                if (impt_s.Scartata)
                    scartati.Add(impt_s.Barcode.Bar1 + "/" + impt_s.Barcode.Bar2);
            }

            return scartati;
        }


        /// <summary>
        /// Same flow as the date-range batch, but over prescriptions chosen by the caller. It reads
        /// the underlying record through each item's Impegnativa property, while the progressive
        /// counter uses the item's own Data.
        /// </summary>
        public List<string> SendToMelsarix(List<ImpegnativaMelsarix> impegnative)
        {
            bool skip_zero_barcode = GenericUtils.StrToYesNo(millewin.GetOpzione(TipoOpzione.Global, "OPZIONI\\sogei_stpbarcode"), false);
            List<ImpToSend> impts_s = new List<ImpToSend>();
            Regex nonNumericRegex = new Regex("[^0-9]");

            foreach(ImpegnativaMelsarix imp_melsarix in impegnative)
            {   
                // Deleted rows are recognised on the wrapped Impegnativa's Id, not on the item's
                // converted Id.
                if ("delete".Equals(imp_melsarix.Impegnativa.Id.ToLower()))
                    continue;

                String protocolloSac = null;
                Barcode barcodeOb = null;

                protocolloSac = getProtocolloSAC(imp_melsarix.Impegnativa.Commento);
                barcodeOb = getBarcode(imp_melsarix.Impegnativa.Commento);

                if (!string.IsNullOrEmpty(protocolloSac))
                    continue;

                ImpToSend impt_s = new ImpToSend();
                impt_s.Impegnativa = imp_melsarix.Impegnativa;

                bool mustSaveBarcode = false;
                if (barcodeOb == null)
                {
                    if (!string.IsNullOrEmpty(imp_melsarix.Impegnativa.IdAggiuntivo) && imp_melsarix.Impegnativa.IdAggiuntivo.Length == 15)
                    { // barcode di stampa presente
                        barcodeOb = new Barcode();
                        barcodeOb.Bar1 = imp_melsarix.Impegnativa.IdAggiuntivo.Substring(0, 5);
                        barcodeOb.Bar2 = imp_melsarix.Impegnativa.IdAggiuntivo.Substring(5);
                        if (skip_zero_barcode)
                            mustSaveBarcode = true;
                    }
                    else
                    {
                        //calcoliamo il barcode dal codice regionale
                        String s = "00000" + nonNumericRegex.Replace(Globals.User.CodiceRegionale, "");
                        s = s.Replace("/", ""); //fix per problemi in emilia
                        if (s.Length > 5)
                            s = s.Substring(s.Length - 5);
                        String bar1 = s.Substring(0, 2);
                        String bar2 = s.Substring(2, 3);

                        barcodeOb = new Barcode();
                        barcodeOb.Bar1 = Globals.User.CodiceRegione + bar1;

                        // The millisecond and year come from imp_melsarix.Data, not from the
                        // wrapped Impegnativa.
                        int ms = imp_melsarix.Data.Millisecond;
                        ms = ms / 10;
                        int msc = Utility.GenericUtils.StrToInt(millewin.GetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_melsarix.Data.Year.ToString()), 0);
                        if (ms <= msc)
                            ms = msc + 1;
                        millewin.SetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_melsarix.Data.Year.ToString(), ms.ToString());
                        barcodeOb.Bar2 = bar2 + ms.ToString("0000000");
                        mustSaveBarcode = true;
                    }
                }

                impt_s.Barcode = barcodeOb;
                impt_s.MustSaveBarcode = mustSaveBarcode;

                impts_s.Add(impt_s);
            }

            // With nothing pending, no file is built and no service is called, and the returned
            // list is empty.
            if (impts_s.Count > 0)
            {
                string filename = null;
                string protocolloSac = null;
                if (Globals.User.CodiceRegione.Equals(Regione.VALDAOSTA))
                {
                    filename = CreaAttachFileValDGarrovo(impts_s, false);
                    protocolloSac = SendToBRINORIA(filename);
                }
                else
                {
                    filename = CreaAttachFileNormal(impts_s, false);
                    protocolloSac = SendToMelsarix(filename);
                }
                SaveProtocollo(protocolloSac, impts_s);
            }
            // ritorno le ricette scartate
            List<string> scartati = new List<string>();
            foreach (ImpToSend impt_s in impts_s)
            {
                if (impt_s.Scartata)
                    scartati.Add(impt_s.Barcode.Bar1 + "/" + impt_s.Barcode.Bar2);
            }

            return scartati;
        }



        /// <summary>
        /// Sends each pending prescription in the range as its own file, so each one receives its
        /// own protocol. This overload always asks GetImpegnative for all prescriptions, not only
        /// scanned ones, and returns early with an empty list when the range holds none.
        /// </summary>
        public List<string> SendToMelsarix(DateTime DataInizio, DateTime DataFine)
        {
            bool skip_zero_barcode = GenericUtils.StrToYesNo(millewin.GetOpzione(TipoOpzione.Global, "OPZIONI\\sogei_stpbarcode"), false);
            List<Impegnativa> imps_tmp = millewin.GetImpegnative(DataInizio, DataFine, false);
            List<string> scartatati = new List<string>();
            if (imps_tmp.Count == 0)
                return scartatati;

            Regex nonNumericRegex = new Regex("[^0-9]");

            foreach (Impegnativa imp_tmp in imps_tmp)
            {
                // The list is recreated for each prescription, so every attachment and every
                // SaveProtocollo call covers exactly one prescription.
                List<ImpToSend> impts_s = new List<ImpToSend>();   
                if ("delete".Equals(imp_tmp.Id.ToLower()))
                    continue;

                String protocolloSac = null;
                Barcode barcodeOb = null;

                protocolloSac = getProtocolloSAC(imp_tmp.Commento);
                barcodeOb = getBarcode(imp_tmp.Commento);

                if (!string.IsNullOrEmpty(protocolloSac))
                    continue;

                ImpToSend impt_s = new ImpToSend();
                impt_s.Impegnativa = imp_tmp;

                bool mustSaveBarcode = false;
                if (barcodeOb == null)
                {
                    if (!string.IsNullOrEmpty(imp_tmp.IdAggiuntivo) && imp_tmp.IdAggiuntivo.Length == 15)
                    { // barcode di stampa presente
                        barcodeOb = new Barcode();
                        barcodeOb.Bar1 = imp_tmp.IdAggiuntivo.Substring(0, 5);
                        barcodeOb.Bar2 = imp_tmp.IdAggiuntivo.Substring(5);
                        if (skip_zero_barcode)
                            mustSaveBarcode = true;
                    }
                    else
                    {
                        // calcoliamo il barcode dal codice regionale
                        String s = "00000" + nonNumericRegex.Replace(Globals.User.CodiceRegionale, "");
                        s = s.Replace("/", ""); //fix per problemi in emilia
                        if (s.Length > 5)
                            s = s.Substring(s.Length - 5);
                        String bar1 = s.Substring(0, 2);
                        String bar2 = s.Substring(2, 3);

                        barcodeOb = new Barcode();
                        barcodeOb.Bar1 = Globals.User.CodiceRegione + bar1;

                        int ms = imp_tmp.Data.Millisecond;
                        ms = ms / 10;
                        int msc = Utility.GenericUtils.StrToInt(millewin.GetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString()), 0);
                        if (ms <= msc)
                            ms = msc + 1;
                        millewin.SetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString(), ms.ToString());
                        barcodeOb.Bar2 = bar2 + ms.ToString("0000000");
                        mustSaveBarcode = true;
                    }
                }

                impt_s.Barcode = barcodeOb;
                impt_s.MustSaveBarcode = mustSaveBarcode;

                impts_s.Add(impt_s);

                string filename = null;
                string protocolloInvio = null;

                if (Globals.User.CodiceRegione.Equals(Regione.VALDAOSTA))
                {

                    //local valdaosta send
                    filename = CreaAttachFileValDGarrovo(impts_s, false);
                    protocolloInvio = SendToBRINORIA(filename);
                }
                else
                {
                    //local send
                    filename = CreaAttachFileNormal(impts_s, false);
                    protocolloInvio = SendToMelsarix(filename);
                }
                // Each prescription's protocol is saved right after its own send. If a later send
                // throws, the earlier ones are already recorded.
                SaveProtocollo(protocolloInvio, impts_s);


                // ritorno le ricette scartate

                foreach (ImpToSend s in impts_s)
                {
                    if (s.Scartata)
                        scartatati.Add(s.Barcode.Bar1 + "/" + s.Barcode.Bar2);
                }
            }
            return scartatati;
        }


        /// <summary>
        /// Builds the outgoing XML for one prescription and returns it as a string, without
        /// sending. It returns an empty string when the prescription is not found, is deleted or
        /// already holds a protocol. On the default path the given certificate path supplies the
        /// encryption key.
        /// </summary>
        public string PrepareForSendToMelsarix(string IdPaziente, string IdImpegnativa, string certificate)
        {
            bool skip_zero_barcode = GenericUtils.StrToYesNo(millewin.GetOpzione(TipoOpzione.Global, "OPZIONI\\sogei_stpbarcode"), false);
            List<Impegnativa> imps_tmp = millewin.GetImpegnative(IdPaziente, IdImpegnativa);

            // Only the first match is used, so an id returning several rows sends just one.
            if (imps_tmp.Count == 0)
                return string.Empty;

            Regex nonNumericRegex = new Regex("[^0-9]");

            // Only the first row returned for the patient and prescription ids is used.
            Beans.Impegnativa imp_tmp = imps_tmp[0];

            List<ImpToSend> impts_s = new List<ImpToSend>();

            if ("delete".Equals(imp_tmp.Id.ToLower()))
                return string.Empty;

            String protocolloSac = null;
            Barcode barcodeOb = null;

            protocolloSac = getProtocolloSAC(imp_tmp.Commento);
            barcodeOb = getBarcode(imp_tmp.Commento);

            // A prescription that already has a protocol, including the "XXX" marker, yields an
            // empty string.
            if (!string.IsNullOrEmpty(protocolloSac))
                return string.Empty;

            ImpToSend impt_s = new ImpToSend();
            impt_s.Impegnativa = imp_tmp;

            bool mustSaveBarcode = false;
            if (barcodeOb == null)
            {
                if (!string.IsNullOrEmpty(imp_tmp.IdAggiuntivo) && imp_tmp.IdAggiuntivo.Length == 15)
                { // barcode di stampa presente
                    barcodeOb = new Barcode();
                    barcodeOb.Bar1 = imp_tmp.IdAggiuntivo.Substring(0, 5);
                    barcodeOb.Bar2 = imp_tmp.IdAggiuntivo.Substring(5);
                    if (skip_zero_barcode)
                        mustSaveBarcode = true;
                }
                else
                {
                    // calcoliamo il barcode dal codice regionale
                    String s = "00000" + nonNumericRegex.Replace(Globals.User.CodiceRegionale, "");
                    s = s.Replace("/", ""); //fix per problemi in emilia
                    if (s.Length > 5)
                        s = s.Substring(s.Length - 5);
                    String bar1 = s.Substring(0, 2);
                    String bar2 = s.Substring(2, 3);

                    barcodeOb = new Barcode();
                    barcodeOb.Bar1 = Globals.User.CodiceRegione + bar1;

                    int ms = imp_tmp.Data.Millisecond;
                    ms = ms / 10;
                    int msc = Utility.GenericUtils.StrToInt(millewin.GetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString()), 0);
                    if (ms <= msc)
                        ms = msc + 1;
                    // Building the XML advances the shared counter even though nothing is sent
                    // here.
                    millewin.SetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString(), ms.ToString());
                    barcodeOb.Bar2 = bar2 + ms.ToString("0000000");
                    mustSaveBarcode = true;
                }
            }

            impt_s.Barcode = barcodeOb;
            impt_s.MustSaveBarcode = mustSaveBarcode;

            impts_s.Add(impt_s);

            string filePath = null;

            // The Regione.VALDAOSTA builder takes no certificate, so the certificate argument is
            // used only on the other path.
            if (Globals.User.CodiceRegione.Equals(Regione.VALDAOSTA))
            {               
                //local valdaosta send
                filePath = CreaAttachFileValDGarrovo(impts_s, true);
            }
            else
            {                
                //local send
                filePath = CreaAttachFileNormal(impts_s, certificate, true);
            }

            // With generate_stream true, the builders return XML text, so the value here is the
            // document, not a file path.
            return filePath;
        }

        /// <summary>
        /// Same as the overload above, except the default path reads the key from the SanitelCF.cer
        /// file in the SOGEI folder instead of a caller-given certificate.
        /// </summary>
        public string PrepareForSendToMelsarix(string IdPaziente, string IdImpegnativa)
        {
            bool skip_zero_barcode = GenericUtils.StrToYesNo(millewin.GetOpzione(TipoOpzione.Global, "OPZIONI\\sogei_stpbarcode"), false);
            List<Impegnativa> imps_tmp = millewin.GetImpegnative(IdPaziente, IdImpegnativa);

            if (imps_tmp.Count == 0)
                return string.Empty;

            Regex nonNumericRegex = new Regex("[^0-9]");

            Beans.Impegnativa imp_tmp = imps_tmp[0];

            List<ImpToSend> impts_s = new List<ImpToSend>();

            if ("delete".Equals(imp_tmp.Id.ToLower()))
                return string.Empty;

            String protocolloSac = null;
            Barcode barcodeOb = null;

            protocolloSac = getProtocolloSAC(imp_tmp.Commento);
            barcodeOb = getBarcode(imp_tmp.Commento);

            if (!string.IsNullOrEmpty(protocolloSac))
                return string.Empty;

            ImpToSend impt_s = new ImpToSend();
            impt_s.Impegnativa = imp_tmp;

            bool mustSaveBarcode = false;
            if (barcodeOb == null)
            {
                if (!string.IsNullOrEmpty(imp_tmp.IdAggiuntivo) && imp_tmp.IdAggiuntivo.Length == 15)
                { // barcode di stampa presente
                    barcodeOb = new Barcode();
                    barcodeOb.Bar1 = imp_tmp.IdAggiuntivo.Substring(0, 5);
                    barcodeOb.Bar2 = imp_tmp.IdAggiuntivo.Substring(5);
                    if (skip_zero_barcode)
                        mustSaveBarcode = true;
                }
                else
                {
                    // calcoliamo il barcode dal codice regionale
                    String s = "00000" + nonNumericRegex.Replace(Globals.User.CodiceRegionale, "");
                    s = s.Replace("/", ""); //fix per problemi in emilia
                    if (s.Length > 5)
                        s = s.Substring(s.Length - 5);
                    String bar1 = s.Substring(0, 2);
                    String bar2 = s.Substring(2, 3);

                    barcodeOb = new Barcode();
                    barcodeOb.Bar1 = Globals.User.CodiceRegione + bar1;

                    int ms = imp_tmp.Data.Millisecond;
                    ms = ms / 10;
                    int msc = Utility.GenericUtils.StrToInt(millewin.GetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString()), 0);
                    if (ms <= msc)
                        ms = msc + 1;
                    millewin.SetOpzione(TipoOpzione.Local, "sogei_cpu_progressivo_" + imp_tmp.Data.Year.ToString(), ms.ToString());
                    barcodeOb.Bar2 = bar2 + ms.ToString("0000000");
                    mustSaveBarcode = true;
                }
            }

            impt_s.Barcode = barcodeOb;
            impt_s.MustSaveBarcode = mustSaveBarcode;

            impts_s.Add(impt_s);

            string filePath = null;
            if (Globals.User.CodiceRegione.Equals(Regione.VALDAOSTA))
            {

                //local valdaosta send
                filePath = CreaAttachFileValDGarrovo(impts_s, true);
            }
            else
            {
                //local send
                filePath = CreaAttachFileNormal(impts_s, true);
            }

            // As above, this is the XML text produced with generate_stream true.
            return filePath;
        }

        /// <summary>
        /// Uses the PIN code from the stored credentials.
        /// </summary>
        public string PrepareForSendDeleteToMelsarix(string IdAggiuntivo, string ProtocolloSAC)
        {
            return PrepareForSendDeleteToMelsarix(IdAggiuntivo, ProtocolloSAC, new CredenzialiManager(millewin).GetCredenziali().Pincode);
        }

        /// <summary>
        /// Builds the XML for a cancellation (TipoInvio RPS) of an already sent prescription
        /// identified by its protocol and 15-character barcode. The XML is assembled by string
        /// concatenation and returned without being sent.
        /// </summary>
        public string PrepareForSendDeleteToMelsarix(string IdAggiuntivo, string ProtocolloSAC, string Pincode)
        {
            Barcode barcodeOb = null;
            barcodeOb = new Barcode();
            // IdAggiuntivo is split like a printed barcode, so it needs at least 5 characters or
            // Substring throws.
            barcodeOb.Bar1 = IdAggiuntivo.Substring(0, 5);
            barcodeOb.Bar2 = IdAggiuntivo.Substring(5);           

            String stringaDiInvio;
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_sogei = Path.Combine(currDir, "SOGEI");
            String certPath = Path.Combine(dir_sogei, "SanitelCF.cer");

            RSACryptoServiceProvider myKey = GenericUtils.GetCryptoProvider(certPath);

            // The PIN code is encrypted with the key from the certificate file and Base64 encoded,
            // as in the other request builders.
            string pincodeCifrato = GenericUtils.EncryptBase64(myKey, Pincode);

            stringaDiInvio = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            stringaDiInvio += "<RicetteMIR xmlns=\"http://ricettamir.xsd.mirsac.sanita.finanze.it\">";
            //
            // testata
            //
            stringaDiInvio += "<Testata>";
            stringaDiInvio += "<PinCode>" + pincodeCifrato + "</PinCode>";
            stringaDiInvio += "<TipoInvio>RPS</TipoInvio>";
            stringaDiInvio += "<Testata1></Testata1>";
            stringaDiInvio += "<Testata2></Testata2>";
            stringaDiInvio += "</Testata>";
            //
            // ricette elettroniche
            //
            stringaDiInvio += "<RicettaC>";
            // Values are inserted as they are, so the protocol and barcode become element text
            // directly.
            stringaDiInvio += "<ProtocolloSAC>" + ProtocolloSAC + "</ProtocolloSAC>";
            stringaDiInvio += "<Bar1>" + barcodeOb.Bar1 + "</Bar1>";
            stringaDiInvio += "<Bar2>" + barcodeOb.Bar2 + "</Bar2>";
            stringaDiInvio += "<Ricetta1></Ricetta1>";
            // Ricetta2 carries the logged-in user's fiscal code, as in the send XML.
            stringaDiInvio += "<Ricetta2>" + Globals.User.CodiceFiscale + "</Ricetta2>";
            stringaDiInvio += "</RicettaC>";

            stringaDiInvio += "</RicetteMIR>";

            return stringaDiInvio;
        }

        private void SaveProtocollo2(String protocolloSac, string idPaziente, string idImpegnativa)
        {
            String commento = "*" + PROTOCOL_DELIMITER + protocolloSac + PROTOCOL_DELIMITER;
            millewin.SalvaCommentoImpegnativa(GenericUtils.ConvertToHex(idPaziente), GenericUtils.ConvertToHex(idImpegnativa), commento);
        }

        /// <summary>
        /// Writes one comment per collected prescription after a batch send. A discarded one gets
        /// the "XXX" marker. Any other gets an optional "@#Bar1/Bar2@#" and then the protocol. The
        /// comment is built here from scratch.
        /// </summary>
        private void SaveProtocollo(String protocolloSac, List<ImpToSend> impts_s)
        {
            foreach (ImpToSend impt_s in impts_s)
            {
                String commento = "";
                if (impt_s.Scartata)
                {
                    // "XXX" is a non-empty protocol, so getProtocolloSAC treats the prescription
                    // as already sent and later runs skip it.
                    commento += "*" + PROTOCOL_DELIMITER + "XXX" + PROTOCOL_DELIMITER;
                }
                else
                {
                    // The barcode goes before the protocol. Example:
                    // "@#12345/4560000041@#*#@P1#@".
                    if (impt_s.MustSaveBarcode)
                        commento += BARCODE_DELIMITER + impt_s.Barcode.Bar1 + "/" + impt_s.Barcode.Bar2 + BARCODE_DELIMITER;
                    commento += "*" + PROTOCOL_DELIMITER + protocolloSac + PROTOCOL_DELIMITER;
                }
                // Patient and prescription ids are converted with ConvertToHex before saving, as
                // in SaveProtocollo2.
                millewin.SalvaCommentoImpegnativa(GenericUtils.ConvertToHex(impt_s.Impegnativa.IdPaziente), GenericUtils.ConvertToHex(impt_s.Impegnativa.Id), commento);
            }
        }

        /// <summary>
        /// Sends one zip file through the generated WCF client and returns the protocol from the
        /// receipt. It throws with the service's description when codiceEsito is not "000". A null
        /// filename returns null without any call.
        /// </summary>
        private string SendToMelsarix(string filename)
        {
            // The XML builders return null when nothing is left to send, so this guard keeps empty
            // batches off the network.
            if (filename == null)
                return null;
            // prelevo l'url del server da usare
            string endpointAddress = millewin.GetOpzione(TipoOpzione.Global, "mw_gate\\SOGEI_urltest_invio_telematico");

            if (string.IsNullOrEmpty(endpointAddress))
            {
                endpointAddress = "https://mirsac.sanita.finanze.it/invioTelematicoSwaWeb/services/invioTelematicoSanita";
            }

            Logger.Debug(this, "url di chiamata: " + endpointAddress);        

            CredenzialiManager cM = new CredenzialiManager(millewin);
            // Credentials handed to the instance win over the stored ones, through the ??
            // operator.
            Credenziali cred = handedCredenziali ?? cM.GetCredenziali();

            InvioMelsarixServiceReference.invioTelematicoSanitaClient clientInvioMelsarix = new InvioMelsarixServiceReference.invioTelematicoSanitaClient();
            clientInvioMelsarix.Endpoint.Address = new EndpointAddress(endpointAddress);
            Logger.Debug(this, "Client inizializzato con url: " + clientInvioMelsarix.Endpoint.Address);

            if (clientInvioMelsarix.Endpoint.Address.Uri.IsWellFormedOriginalString())
            {
                Logger.Debug(this, "uri corretto");
            }
            else
            {
                Logger.Debug(this, "uri non corretto");
            }

            Logger.Debug(this, "Client inizializzato con URI: " + clientInvioMelsarix.Endpoint.Address.Uri);
            Logger.Debug(this, "Client inizializzato con Host: " + clientInvioMelsarix.Endpoint.Address.Uri.Host);


            Logger.Debug(this, "cred.ProxyServer " + cred.ProxyServer);
            Logger.Debug(this, "cred.ProxyUsername " + cred.ProxyUsername);

            if (cred.ProxyEnabled)
            {
                Logger.Debug(this, "cred.ProxyEnabled TRUE");
            }
            else
            {
                Logger.Debug(this, "cred.ProxyEnabled FALSE");
            }

            // Proxy settings are applied from the credentials before the client makes its call.
            ProxyUtils.SetCredentials(cred);

            // A password of "cns_mode", in any case, switches from user name and password to a
            // client certificate.
            if (cred.Password.ToLower() == "cns_mode")
            {
                CustomBinding b = (CustomBinding)clientInvioMelsarix.Endpoint.Binding;
                SecurityBindingElement s = SecurityBindingElement.CreateCertificateSignatureBindingElement();

                // The signature element goes just before the last element, because in a WCF
                // CustomBinding the transport element has to stay last.
                b.Elements.Insert(b.Elements.Count - 1, s);
                clientInvioMelsarix.Endpoint.Binding = b;

                System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
                // The certificate comes from the handed one first. Otherwise it comes from the
                // cache keyed by the user's fiscal code, and on a cache miss from a selection
                // dialog whose result is then cached.
                if (handedCertificate != null)
                {
                    certificate = handedCertificate;
                }
                else if (!CertificateManager.PersonalCertStore.ContainsKey(millewin.User.CodiceFiscale))
                {
                    certificate = CertificateManager.GetCertificateWithGui(null);
                    CertificateManager.PersonalCertStore.Add(millewin.User.CodiceFiscale, certificate);
                }
                else
                {
                    certificate = CertificateManager.PersonalCertStore[millewin.User.CodiceFiscale];
                }

                clientInvioMelsarix.ClientCredentials.ClientCertificate.Certificate = certificate;
            }
            else
            {
                // In password mode, user name and password are set both on the client credentials
                // and, below, in an explicit Basic header.
                clientInvioMelsarix.ClientCredentials.UserName.UserName = cred.Username;
                clientInvioMelsarix.ClientCredentials.UserName.Password = cred.Password;
            }

            Logger.Debug(this, "Credenziali utilizzate: " + clientInvioMelsarix.ClientCredentials.UserName.UserName);

            // serve per la visualizzazione della request e response
            clientInvioMelsarix.Endpoint.Behaviors.Add(new ClientTraceBehavior());

            // The parameters carry only the attachment name. The file content travels as a message
            // property.
            InvioMelsarixServiceReference.ParametriInvio parametriInvio = new InvioMelsarixServiceReference.ParametriInvio();
            parametriInvio.nomeFileAllegato = NOME_FILE_ALLEGATO;

            InvioMelsarixServiceReference.RicevutaSAC ricevutaInvio = null;
            // Outgoing message properties apply only to calls made while this scope is active, so
            // the header, the attachment and the call all have to stay inside it.
            using (OperationContextScope scope = new OperationContextScope(clientInvioMelsarix.InnerChannel))
            {
                // The Basic header is Base64 of UTF-8 "user:password". For example "u:p" gives
                // "Basic dTpw".
                if (cred.Password.ToLower() != "cns_mode")
                {
                    // se uso le credenziali uso l'autenticazione base e imposto l'header
                    string svcCredentials = "Basic " + System.Convert.ToBase64String(
                          new System.Text.UTF8Encoding().GetBytes(cred.Username + ":" + cred.Password), System.Base64FormattingOptions.None);
                    HttpRequestMessageProperty httpRequestProperty = new HttpRequestMessageProperty();
                    httpRequestProperty.Headers[System.Net.HttpRequestHeader.Authorization] = svcCredentials;
                    OperationContext.Current.OutgoingMessageProperties.Add(HttpRequestMessageProperty.Name, httpRequestProperty);
                }

                // The zip bytes are attached under the "swa_encoder_soap_attachment" property key,
                // and the call itself passes null as the file argument.
                OperationContext.Current.OutgoingMessageProperties.Add("swa_encoder_soap_attachment", Utility.GenericUtils.EncodeAsBinary(filename));

                Logger.Debug(this, "tentativo invio prescrizione");

                // ClientTraceExtension holds the request and response XML of this call, which is
                // why they are logged right after it.
                ricevutaInvio = clientInvioMelsarix.inviaFileSanita(parametriInvio, null);
                Logger.Debug(this, "richiestaLotto - Request: " + ClientTraceExtension.XmlRequest);
                Logger.Debug(this, "richiestaLotto - Response: " + ClientTraceExtension.XmlResponse);
            }

            // "000" is the only outcome code taken as success, and any other code turns
            // descrizioneEsito into the exception message.
            if (!"000".Equals(ricevutaInvio.codiceEsito))
            {
                String exceptionMessage = ricevutaInvio.descrizioneEsito;
                throw new Exception(exceptionMessage);
            }
            return ricevutaInvio.protocolloSAC;
        }
        /// <summary>
        /// Regione.VALDAOSTA sender: posts the zip bytes directly as a call argument to a fixed
        /// endpoint and returns the receipt's protocol. It does not check an outcome code, unlike
        /// SendToMelsarix.
        /// </summary>
        private string SendToBRINORIA(string filename)
        {            
            if (filename == null)
                return null;
            string endpointAddress = "http://203.0.113.10:12345/SogeiToMMG.asmx";

            SogeiToMMGSoapClient clientInvioMelsarix = new SogeiToMMGSoapClient();
            clientInvioMelsarix.Endpoint.Address = new EndpointAddress(endpointAddress);

            BRINORIASendToMelsarixServiceReference.ParametriInvio parametriInvio = new BRINORIASendToMelsarixServiceReference.ParametriInvio();
            parametriInvio.nomeFileAllegato = NOME_FILE_ALLEGATO_BRINORIA;
            // The file on disk is read into bytes before the call.
            byte[] fileBytes = Utility.GenericUtils.EncodeAsBinary(filename);

            BRINORIASendToMelsarixServiceReference.RicevutaSAC ricevutaInvio = clientInvioMelsarix.InvioPrescrittoMMG(parametriInvio, fileBytes);

            return ricevutaInvio.protocolloSAC;        
        }

        /// <summary>
        /// Builds the merged send XML for the given prescriptions. For each one it generates the
        /// XML from storage, skips and flags annulled ones, fills in equivalence codes, encrypts
        /// the patient's fiscal code, transforms it with XSLT and sets the barcode. It saves and
        /// zips the result and returns the zip path, or returns the XML text when generate_stream
        /// is set.
        /// </summary>
        private string CreaAttachFileNormal(List<ImpToSend> impts_s, bool generate_stream=false)
        {
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_xslt = Path.Combine(currDir, "XSLT");
            String xsltPath = Path.Combine(dir_xslt, "TODO_SOGEI_Ana_to_sogei.xsl");
            String dir_sogei = Path.Combine(currDir, "SOGEI");
            String certPath = Path.Combine(dir_sogei, "SanitelCF.cer");
            
            // The RSA key from SanitelCF.cer encrypts both the PIN code and each patient's fiscal
            // code.
            RSACryptoServiceProvider myKey = GenericUtils.GetCryptoProvider(certPath);

            CredenzialiManager cM = new CredenzialiManager(millewin);
            // Handed credentials take precedence here too, so the PIN code matches the account
            // used by SendToMelsarix.
            Credenziali cred = handedCredenziali ?? cM.GetCredenziali();
            
            string pincodeCifrato = GenericUtils.EncryptBase64(myKey, cred.Pincode);

            XmlDocument docTot = new XmlDocument();
            Boolean first = true;


            XmlNode codFisc;

            foreach (ImpToSend impt_s in impts_s)
            {
                // generaImpegnativa reuses one XML_MW.xml file, so each iteration overwrites the
                // previous prescription's source file.
                XmlDocument doc = generaImpegnativa(GenericUtils.ConvertToHex(impt_s.Impegnativa.IdPaziente), GenericUtils.ConvertToHex(impt_s.Impegnativa.Id), dir_sogei);

                // Setting Scartata here is what SaveProtocollo and the senders later read to mark
                // and report discarded prescriptions.
                if (PrestazioneAnnullata(doc))
                {
                    impt_s.Scartata = true;
                    continue;
                }

                // Equivalence handling runs only when the prescription has a drug list.
                if (doc.SelectSingleNode("//Publ_Impegnativa//Elenco_prescrizioni_farmaci") != null)
                {
                    GestionePrincipioAttivo(doc);
                }

                codFisc = doc.SelectSingleNode("//Publ_Impegnativa/Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale");
                if (codFisc != null)
                {
                    // The fiscal code is replaced with its encrypted Base64 form before the
                    // transform, so the clear value never reaches the output XML.
                    codFisc.InnerText = GenericUtils.EncryptBase64(myKey, codFisc.InnerText);
                }

                // The stylesheet is loaded again for every prescription.
                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(xsltPath);

                XmlDocument docTrans = new XmlDocument();
                StringWriter writeBuffer = new StringWriter();

                XmlNodeReader myReader = new XmlNodeReader(doc);
                xslt.Transform(myReader, null, writeBuffer);
                docTrans.LoadXml(writeBuffer.ToString());
                
                XmlNamespaceManager nameSpaceManger = new XmlNamespaceManager(docTrans.NameTable);
                nameSpaceManger.AddNamespace("ricetta", "http://ricettamir.xsd.mirsac.sanita.finanze.it");

                // Barcode and prescriber code are written over whatever the stylesheet produced,
                // so the XML carries the barcode chosen by the caller.
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar1").InnerText = impt_s.Barcode.Bar1;
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar2").InnerText = impt_s.Barcode.Bar2;
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Ricetta2").InnerText = Globals.User.CodiceFiscale;

                // The first kept prescription supplies the whole document, including the header
                // with the encrypted PIN code. Only its RicettaI element is imported from later
                // ones.
                if (first)
                {
                    docTrans.DocumentElement.SelectSingleNode("Testata/PinCode").InnerText = pincodeCifrato;                    
                    StringWriter sw = new StringWriter();
                    docTrans.Save(sw);
                    docTot.LoadXml(sw.ToString());
                    first = false;                    
                }
                else
                {
                    // Later prescriptions contribute only their first RicettaI element, appended
                    // under the first document's root after the header.
                    XmlNode node = docTrans.DocumentElement.SelectSingleNode("RicettaI");
                    XmlNode imported = docTot.ImportNode(node, true);
                    docTot.DocumentElement.AppendChild(imported);                    
                }
            }
            if (first && !generate_stream)
                return null; // nothing left to send (none pending, or all annulled): no file, and the send skips it
            // Saving through a StringWriter writes an encoding="utf-16" declaration, and this
            // removes that attribute so the output no longer declares UTF-16.
            docTot.InnerXml = docTot.InnerXml.Replace("encoding=\"utf-16\"", "");

            // In stream mode the XML text is returned and no file is written or zipped.
            if (generate_stream)
            {
                using (StringWriter sw = new StringWriter())
                using (XmlWriter xw = XmlWriter.Create(sw))
                {
                    docTot.WriteTo(xw);
                    xw.Flush();

                    return sw.GetStringBuilder().ToString();
                }
            }

            // The merged XML is saved to the SOGEI folder and zipped under NOME_FILE_ALLEGATO,
            // overwriting earlier runs.
            String outFilePath = Path.Combine(dir_sogei, "XML_SOGEI.xml");
            docTot.Save(outFilePath);

            // COMPRIMO IL FILE
            String destinationPath = Path.Combine(dir_sogei, NOME_FILE_ALLEGATO);
            Zip.ZipFile(outFilePath, destinationPath, false);

            return destinationPath;
        }
        /// <summary>
        /// For each drug line that has a codice_minsan, adds a codice_equivalenza looked up from
        /// that code when one is missing. For lines whose modo_farmaco_stampato is "A", it then
        /// clears the codice_minsan.
        /// </summary>
        private void GestionePrincipioAttivo(XmlDocument doc)
        {
            foreach (XmlNode node in doc.SelectSingleNode("//Publ_Impegnativa//Elenco_prescrizioni_farmaci").ChildNodes)
            {
                if (node.SelectSingleNode("codice_minsan") != null)
                {
                    // The equivalence code is taken from codice_minsan before that code may be
                    // cleared below, so the order of these two steps matters.
                    if (node.SelectSingleNode("codice_equivalenza") == null)
                    {
                        String codFarmacoAssociato = node.SelectSingleNode("codice_minsan").InnerText;
                        String codEquiv = millewin.GetGruppoFarmacoSostituibile(codFarmacoAssociato);
                        XmlElement newElem = doc.CreateElement("codice_equivalenza");
                        newElem.InnerText = codEquiv;
                        node.AppendChild(newElem);
                    }

                    // Only the text "A" clears the code, and a missing modo_farmaco_stampato
                    // leaves it as it is.
                    if ((node.SelectSingleNode("modo_farmaco_stampato") != null) && (node.SelectSingleNode("modo_farmaco_stampato").InnerText == "A"))
                    {
                        node.SelectSingleNode("codice_minsan").InnerText = string.Empty;
                    }
                }

            }
        }

        /// <summary>
        /// Same as the other list builder, except the RSA key is read from the caller-given
        /// certificate path and the PIN code is encrypted only when present. With no PIN code, the
        /// header holds an empty PinCode.
        /// </summary>
        private string CreaAttachFileNormal(List<ImpToSend> impts_s, string certificate, bool generate_stream = false)
        {
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_xslt = Path.Combine(currDir, "XSLT");
            String xsltPath = Path.Combine(dir_xslt, "TODO_SOGEI_Ana_to_sogei.xsl");
            String dir_sogei = Path.Combine(currDir, "SOGEI");

            // The certificate string is passed as the path to GetCryptoProvider, the same way
            // SanitelCF.cer is in the other overload.
            RSACryptoServiceProvider myKey = GenericUtils.GetCryptoProvider(certificate);

            CredenzialiManager cM = new CredenzialiManager(millewin);
            Credenziali cred = handedCredenziali ?? cM.GetCredenziali();
            string pincodeCifrato = string.Empty;

            if (!string.IsNullOrEmpty(cred.Pincode))
            {
                pincodeCifrato = GenericUtils.EncryptBase64(myKey, cred.Pincode);
            }

            XmlDocument docTot = new XmlDocument();
            Boolean first = true;


            XmlNode codFisc;

            foreach (ImpToSend impt_s in impts_s)
            {
                XmlDocument doc = generaImpegnativa(GenericUtils.ConvertToHex(impt_s.Impegnativa.IdPaziente), GenericUtils.ConvertToHex(impt_s.Impegnativa.Id), dir_sogei);

                if (PrestazioneAnnullata(doc))
                {
                    impt_s.Scartata = true;
                    continue;
                }

                if (doc.SelectSingleNode("//Publ_Impegnativa//Elenco_prescrizioni_farmaci") != null)
                {
                    GestionePrincipioAttivo(doc);
                }

                codFisc = doc.SelectSingleNode("//Publ_Impegnativa/Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale");
                if (codFisc != null)
                {
                    codFisc.InnerText = GenericUtils.EncryptBase64(myKey, codFisc.InnerText);
                }

                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(xsltPath);

                XmlDocument docTrans = new XmlDocument();
                StringWriter writeBuffer = new StringWriter();

                XmlNodeReader myReader = new XmlNodeReader(doc);
                xslt.Transform(myReader, null, writeBuffer);
                docTrans.LoadXml(writeBuffer.ToString());


                XmlNamespaceManager nameSpaceManger = new XmlNamespaceManager(docTrans.NameTable);
                nameSpaceManger.AddNamespace("ricetta", "http://ricettamir.xsd.mirsac.sanita.finanze.it");

                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar1").InnerText = impt_s.Barcode.Bar1;
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar2").InnerText = impt_s.Barcode.Bar2;
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Ricetta2").InnerText = Globals.User.CodiceFiscale;

                if (first)
                {
                    docTrans.DocumentElement.SelectSingleNode("Testata/PinCode").InnerText = pincodeCifrato;
                    StringWriter sw = new StringWriter();
                    docTrans.Save(sw);
                    docTot.LoadXml(sw.ToString());
                    first = false;
                }
                else
                {
                    XmlNode node = docTrans.DocumentElement.SelectSingleNode("RicettaI");
                    XmlNode imported = docTot.ImportNode(node, true);
                    docTot.DocumentElement.AppendChild(imported);
                }
            }
            // This overload has no null return for an empty result, so it always goes on to
            // serialise whatever docTot holds.
            docTot.InnerXml = docTot.InnerXml.Replace("encoding=\"utf-16\"", "");

            if (generate_stream)
            {
                using (StringWriter sw = new StringWriter())
                using (XmlWriter xw = XmlWriter.Create(sw))
                {
                    docTot.WriteTo(xw);
                    xw.Flush();

                    return sw.GetStringBuilder().ToString();
                }
            }

            String outFilePath = Path.Combine(dir_sogei, "XML_SOGEI.xml");
            docTot.Save(outFilePath);

            // COMPRIMO IL FILE
            String destinationPath = Path.Combine(dir_sogei, NOME_FILE_ALLEGATO);
            Zip.ZipFile(outFilePath, destinationPath, false);

            return destinationPath;
        }

        /// <summary>
        /// Variant of the certificate-taking builder that puts the user's fiscal code, unencrypted,
        /// in the PinCode header. It also rewrites the encoding text to "utf-8" instead of removing
        /// it.
        /// </summary>
        private string CreaAttachFileNORLEBEX(List<ImpToSend> impts_s, string certificate, bool generate_stream = false)
        {
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_xslt = Path.Combine(currDir, "XSLT");
            String xsltPath = Path.Combine(dir_xslt, "TODO_SOGEI_Ana_to_sogei.xsl");
            String dir_sogei = Path.Combine(currDir, "SOGEI");

            RSACryptoServiceProvider myKey = GenericUtils.GetCryptoProvider(certificate);

            CredenzialiManager cM = new CredenzialiManager(millewin);
            Credenziali cred = handedCredenziali ?? cM.GetCredenziali();
            // The PinCode header gets Globals.User.CodiceFiscale as plain text, without
            // encryption.
            string pincodeCifrato = Globals.User.CodiceFiscale;

            XmlDocument docTot = new XmlDocument();
            Boolean first = true;


            XmlNode codFisc;

            foreach (ImpToSend impt_s in impts_s)
            {
                XmlDocument doc = generaImpegnativa(GenericUtils.ConvertToHex(impt_s.Impegnativa.IdPaziente), GenericUtils.ConvertToHex(impt_s.Impegnativa.Id), dir_sogei);

                if (PrestazioneAnnullata(doc))
                {
                    impt_s.Scartata = true;
                    continue;
                }

                if (doc.SelectSingleNode("//Publ_Impegnativa//Elenco_prescrizioni_farmaci") != null)
                {
                    GestionePrincipioAttivo(doc);
                }

                codFisc = doc.SelectSingleNode("//Publ_Impegnativa/Elenco_pazienti/PAZIENTE/PERSONA/codice_fiscale");
                if (codFisc != null)
                {
                    codFisc.InnerText = GenericUtils.EncryptBase64(myKey, codFisc.InnerText);
                }

                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(xsltPath);

                XmlDocument docTrans = new XmlDocument();
                StringWriter writeBuffer = new StringWriter();

                XmlNodeReader myReader = new XmlNodeReader(doc);
                xslt.Transform(myReader, null, writeBuffer);
                docTrans.LoadXml(writeBuffer.ToString());


                XmlNamespaceManager nameSpaceManger = new XmlNamespaceManager(docTrans.NameTable);
                nameSpaceManger.AddNamespace("ricetta", "http://ricettamir.xsd.mirsac.sanita.finanze.it");

                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar1").InnerText = impt_s.Barcode.Bar1;
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar2").InnerText = impt_s.Barcode.Bar2;
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Ricetta2").InnerText = Globals.User.CodiceFiscale;

                if (first)
                {
                    docTrans.DocumentElement.SelectSingleNode("Testata/PinCode").InnerText = pincodeCifrato;
                    StringWriter sw = new StringWriter();
                    docTrans.Save(sw);
                    docTot.LoadXml(sw.ToString());
                    first = false;
                }
                else
                {
                    XmlNode node = docTrans.DocumentElement.SelectSingleNode("RicettaI");
                    XmlNode imported = docTot.ImportNode(node, true);
                    docTot.DocumentElement.AppendChild(imported);
                }
            }

            // The replacement applies to the whole document text, so any "utf-16" in element
            // content is rewritten as well as the declaration.
            docTot.InnerXml = docTot.InnerXml.Replace("utf-16", "utf-8");

            if (generate_stream)
            {
                using (StringWriter sw = new StringWriter())
                using (XmlWriter xw = XmlWriter.Create(sw))
                {
                    docTot.WriteTo(xw);
                    xw.Flush();

                    return sw.GetStringBuilder().ToString();
                }
            }


            String outFilePath = Path.Combine(dir_sogei, "XML_SOGEI.xml");
            docTot.Save(outFilePath);

            // COMPRIMO IL FILE
            String destinationPath = Path.Combine(dir_sogei, NOME_FILE_ALLEGATO);
            Zip.ZipFile(outFilePath, destinationPath, false);

            return destinationPath;
        }

        /// <summary>
        /// Treats a prescription as annulled when none of its drug, test or other-service lines has
        /// a nome_prescrizione. Counting across all three lists means one named line of any kind
        /// keeps it.
        /// </summary>
        private Boolean PrestazioneAnnullata(XmlDocument doc)
        {
            int nFarmaci = doc.SelectNodes(
                "//Publ_Impegnativa/Elenco_prescrizioni_farmaci/PRESCRIZIONE_FARMACO/nome_prescrizione").Count;
            int nAccertamenti = doc.SelectNodes(
                "//Publ_Impegnativa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO/nome_prescrizione").Count;
            int nVarie = doc.SelectNodes(
                "//Publ_Impegnativa/Elenco_prescrizioni_varie/PRESCRIZIONE_VARIA/nome_prescrizione").Count;

            if (nFarmaci == 0 && nAccertamenti == 0 && nVarie == 0)
                return true;

            return false;
        }


        /// <summary>
        /// Asks the field to write the prescription's XML to XML_MW.xml in baseDir, reads it back,
        /// strips invalid XML characters and parses it. The file is shared, so calls must not
        /// overlap.
        /// </summary>
        private XmlDocument generaImpegnativa(String IdPaziente, String IdImpegnativa, String baseDir)
        {
            // XML MILLEWIN
            String destinationPath = Path.Combine(baseDir, "XML_MW.xml");
            millewin.GeneraXmlImpegnativa(IdPaziente, IdImpegnativa, destinationPath);

            // Characters that are invalid in XML are removed before LoadXml, which would otherwise
            // throw on them.
            string doc_stream = GenericUtils.RemoveXMLInvalidChar(File.ReadAllText(destinationPath));

            XmlDocument retv = new XmlDocument();
            retv.LoadXml(doc_stream);

            return retv;
        }


        /// <summary>
        /// Writes a ready XML string to XML_SOGEI.xml and zips it under NOME_FILE_ALLEGATO.
        /// SendToMelsarixDirect uses it for the default path.
        /// </summary>
        private string CreaAttachFileNormal(String imp_stream)
        {
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_sogei = Path.Combine(currDir, "SOGEI");

            String outFilePath = Path.Combine(dir_sogei, "XML_SOGEI.xml");

            // Encoding.Default is the system's ANSI code page, so characters outside it are
            // changed on write.
            using (StreamWriter outfile = new StreamWriter(outFilePath, false, Encoding.Default))
            {
                outfile.Write(imp_stream);
            }
            // COMPRIMO IL FILE
            String destinationPath = Path.Combine(dir_sogei,NOME_FILE_ALLEGATO );
            Zip.ZipFile(outFilePath, destinationPath, false);

            return destinationPath;
        }

        /// <summary>
        /// Same as the string overload above, except the zip name is NOME_FILE_ALLEGATO_BRINORIA.
        /// </summary>
        private string CreaAttachFileValDGarrovo(String imp_stream)
        {
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_sogei = Path.Combine(currDir, "SOGEI");

            String outFilePath = Path.Combine(dir_sogei, "XML_SOGEI.xml");

            using (StreamWriter outfile = new StreamWriter(outFilePath, false, Encoding.Default))
            {
                outfile.Write(imp_stream);
            }
            // COMPRIMO IL FILE
            String destinationPath = Path.Combine(dir_sogei,NOME_FILE_ALLEGATO_BRINORIA );
            Zip.ZipFile(outFilePath, destinationPath, false);

            return destinationPath;
        }

        /// <summary>
        /// Regione.VALDAOSTA builder. It uses its own stylesheet, recodes each test through a
        /// transcoding table and adds an id_medtrack to the patient. Fiscal code encryption, the
        /// PinCode header and Ricetta2 are left out. It otherwise merges, saves and zips as
        /// CreaAttachFileNormal does.
        /// </summary>
        private string CreaAttachFileValDGarrovo(List<ImpToSend> impts_s, bool generate_stream=false)
        {
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_xslt = Path.Combine(currDir, "XSLT");
            String xsltPath = Path.Combine(dir_xslt, "TODO_SOGEI_Ana_to_sogei_BRINORIA.xsl");
            String dir_sogei = Path.Combine(currDir, "SOGEI");

            String dirTransCod = Path.Combine(currDir, "TRANSCOD.dbf");
            // The table key prefix is 16 characters: "REF_020101" plus six spaces.
            String keyTransCod = "REF_020101      ";


            // The transcoding table is opened once for the whole batch and disposed after the
            // loop.
            ITransCod transCod = millewin.GetTransCod(dirTransCod);
            XmlDocument docTot = new XmlDocument();
            Boolean first = true;

            foreach (ImpToSend impt_s in impts_s)
            {
                XmlDocument doc = generaImpegnativa(GenericUtils.ConvertToHex(impt_s.Impegnativa.IdPaziente), GenericUtils.ConvertToHex(impt_s.Impegnativa.Id), dir_sogei);

                if (PrestazioneAnnullata(doc))
                {
                    impt_s.Scartata = true;
                    continue;
                }

                if (doc.SelectSingleNode("//Publ_Impegnativa//Elenco_prescrizioni_farmaci") != null)
                {
                    GestionePrincipioAttivo(doc);
                }

                XmlNodeList accertamenti = doc.SelectNodes("//Publ_Impegnativa/Elenco_prescrizioni_accertamenti/PRESCRIZIONE_ACCERTAMENTO");
                foreach (XmlNode accertamento in accertamenti)
                {
                    // Only tests that carry a codice_mw_prescrizione are recoded.
                    if (accertamento.SelectSingleNode("codice_mw_prescrizione") != null)
                    {
                        //ricerco per trascodifica da carotabella ad alt. microarea
                        String codProto = accertamento.SelectSingleNode("codice_mw_prescrizione").InnerText;
                        String codEsito17 = "";
                        String tipPrescr = "";

                        //account for zero-anticipated values
                        codProto = "    " + codProto;
                        // Left-pads to exactly 4 characters, keeping the last four: "12" becomes "
                        // 12", and "12345" becomes "2345".
                        codProto = codProto.Substring(codProto.Length - 4);
                        codProto += "            "; // A.O. codproto deve essere di 16 car.

                        // The key is the 16-character prefix, the 4-character code plus 12 spaces,
                        // and 3 more spaces, so 35 characters in all.
                        String key = keyTransCod + codProto + "   ";
                        // When Seek finds no row, both fields are written as empty strings,
                        // replacing the original code.
                        if (transCod.Seek(key))
                        {
                            codEsito17 = transCod.Get("CODICE_ES");
                            tipPrescr = transCod.Get("BRANCA_ES");
                        }

                        accertamento.SelectSingleNode("codice_mw_prescrizione").InnerText = codEsito17;
                        accertamento.SelectSingleNode("codice_mw_tipo_prescrizione").InnerText = tipPrescr;
                    }
                }

                //chiave id medtrack CFAzienda_CF
                string intervallo = "020101";
                // The same id_medtrack, fetched with "020101" and null, is added to every
                // prescription in the batch.
                string id_med_track = millewin.GetIdPrivatoMedTrackPaziente(intervallo, null);
                doc.SelectSingleNode("//Publ_Impegnativa/Elenco_pazienti/PAZIENTE").AppendChild(doc.CreateElement("id_medtrack")).InnerText = id_med_track;

                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(xsltPath);

                XmlDocument docTrans = new XmlDocument();
                StringWriter writeBuffer = new StringWriter();

                XmlNodeReader myReader = new XmlNodeReader(doc);
                xslt.Transform(myReader, null, writeBuffer);
                
                docTrans.LoadXml(writeBuffer.ToString());
                
                XmlNamespaceManager nameSpaceManger = new XmlNamespaceManager(docTrans.NameTable);
                nameSpaceManger.AddNamespace("ricetta", "http://ricettamir.xsd.mirsac.sanita.finanze.it");

                // Only the barcode is set on the transformed XML. No PinCode or prescriber code is
                // filled in on this path.
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar1").InnerText = impt_s.Barcode.Bar1;
                docTrans.DocumentElement.SelectSingleNode("RicettaI/Bar2").InnerText = impt_s.Barcode.Bar2;


                if (first)
                {
                    StringWriter sw = new StringWriter();
                    docTrans.Save(sw);
                    docTot.LoadXml(sw.ToString());
                    first = false;
                }
                else
                {
                    XmlNode node = docTrans.DocumentElement.SelectSingleNode("RicettaI");
                    XmlNode imported = docTot.ImportNode(node, true);
                    docTot.DocumentElement.AppendChild(imported);
                }
            }

            // The table is released before the empty check, so it is closed on both return paths.
            transCod.Dispose();
            if (first && !generate_stream)
                return null; // nothing left to send (none pending, or all annulled): no file, and the send skips it
            docTot.InnerXml = docTot.InnerXml.Replace("encoding=\"utf-16\"", "");

            if (generate_stream)
            {
                using (StringWriter sw = new StringWriter())
                using (XmlWriter xw = XmlWriter.Create(sw))
                {
                    docTot.WriteTo(xw);
                    xw.Flush();

                    return sw.GetStringBuilder().ToString();
                }
            }

            String outFilePath = Path.Combine(dir_sogei, "XML_SOGEI.xml");
            docTot.Save(outFilePath);

            // COMPRIMO IL FILE
            String destinationPath = Path.Combine(dir_sogei, NOME_FILE_ALLEGATO_BRINORIA);
            Zip.ZipFile(outFilePath, destinationPath, false);

            return destinationPath;
        }



        /// <summary>
        /// Asks the outcome service for the per-prescription results of past sends, filtered either
        /// by date range or, when ProtocolloSac is given, by that protocol alone. It saves the raw
        /// response to log/ElencoStatoRicette.xml and returns the parsed records.
        /// </summary>
        public List<EsitoRicetta> GetEsitoInvii(DateTime DataDa, DateTime DataA, string ProtocolloSac = null)
        {
            // Equal dates are widened to a one-day range. For example, a query from a date to the
            // same date ends on the following day.
            if (DataDa.Equals(DataA))
                DataA = DataA.AddDays(1.0);

            // The endpoint comes from a global option and falls back to the built-in address when
            // the option is empty.
            string endpointAddress = millewin.GetOpzione(TipoOpzione.Global, "mw_acn\\SOGEI_urltest_riepilogo_invio");

            if (string.IsNullOrEmpty(endpointAddress))
            {
                endpointAddress = "https://mirsac2.sanita.finanze.it/MediciInReteAuxServicesWeb/services/ElencoAnaliticoEsitoRicette";
            }

            //init variables
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_sogei = Path.Combine(currDir, "SOGEI");
            String certPath = Path.Combine(dir_sogei, "SanitelCF.cer");                        
            RSACryptoServiceProvider myKey = GenericUtils.GetCryptoProvider(certPath);
            CredenzialiManager credenzialiManager = new CredenzialiManager(millewin);
            // This query uses the stored credentials only, not any handed ones.
            Credenziali cred = credenzialiManager.GetCredenziali();

            string pincodeCifrato = GenericUtils.EncryptBase64(myKey, cred.Pincode);
            string proxyAddress = null;
            string proxyUsername = null;
            string proxyPassword = null;
            
            // The proxy values are passed on only when the proxy is enabled, and otherwise stay
            // null.
            if (cred.ProxyEnabled)
            {
                proxyAddress = cred.ProxyServer;
                proxyUsername = cred.ProxyUsername;
                proxyPassword = cred.ProxyPassword;
            }
            //soap request body
            String request = "";

            // A protocol and the dates are exclusive: with a protocol, the date elements are sent
            // empty. Without one, the protocol element is nil. In "dd/MM/yyyy", the "/" is the
            // current culture's date separator.
            request += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
               "<soapenv:Body>" +
                  "<visualizzaElencoStatoRicette xmlns=\"http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it\">" +
                     "<elencoAnaliticoEsitoRicetteDTO xmlns=\"\">" +
                        "<pwd xsi:nil=\"true\"/>" +
                        "<username xsi:nil=\"true\"/>" +
                        "<codiceAslUtente xsi:nil=\"true\"/>" +
                        "<codiceRegioneUtente xsi:nil=\"true\"/>" +
                        "<idUtenteRichiedente xsi:nil=\"true\"/>" +
                        "<elencoEsitoRicetteRecords xsi:nil=\"true\"/>" +
                        "<dataFineRange>" + (string.IsNullOrEmpty(ProtocolloSac) ? DataA.ToString("dd/MM/yyyy") : string.Empty) + "</dataFineRange>" +
                        "<dataIniRange>" + (string.IsNullOrEmpty(ProtocolloSac) ? DataDa.ToString("dd/MM/yyyy") : string.Empty) + "</dataIniRange>" +
                        "<isOperazioneValida xsi:nil=\"true\"/>" +
                        "<listaMessaggi xsi:nil=\"true\"/>" +
                        "<operazione xsi:nil=\"true\"/>" +
                        "<pinCodeIn>" + pincodeCifrato + "</pinCodeIn>" +
                        "<protocolloSac" + (string.IsNullOrEmpty(ProtocolloSac) ? " xsi:nil=\"true\"/>" : ">" + ProtocolloSac + "</protocolloSac>") +
                     "</elencoAnaliticoEsitoRicetteDTO>" +
                  "</visualizzaElencoStatoRicette>" +
               "</soapenv:Body>" +
            "</soapenv:Envelope>";


            //
            // dati per basic autentication HTTP (port 80)
            //
            List<Utility.Header> headers = new List<Header>();
            // The Basic header is built as in SendToMelsarix and passed together with the plain
            // user name and password to HttpSendHelper.
            Header header = new Header();
            header.Name = "Authorization";
            string authenticationData = "Basic " + Convert.ToBase64String(
                  new System.Text.UTF8Encoding().GetBytes(cred.Username + ":" + cred.Password), System.Base64FormattingOptions.None);
            header.Value = authenticationData;
            headers.Add(header);


            // Any failure of the HTTP call propagates to the caller, because nothing here catches
            // it.
            string response = HttpSendHelper.Send(endpointAddress, cred.Username, cred.Password, proxyAddress, proxyUsername, proxyPassword,
                "text/xml; charset=utf-8", "visualizzaElencoStatoRicette", headers, request, 120000);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(response);

            // The response is parsed once to save it to the log folder and again in the parser.
            string logFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log", "ElencoStatoRicette.xml");
            xmlDoc.Save(logFilePath);

            return ParseElencoAnaliticoEsitoRicetteResponse(response);
        }

        /// <summary>
        /// Like GetEsitoInvii, but queries the summary service, which returns one status per sent
        /// file instead of per prescription. It does not log the response.
        /// </summary>
        public List<EsitoRicetta> GetElencoSinteticoStatoInvii(DateTime DataDa, DateTime DataA, string ProtocolloSac = null)
        {
            if (DataDa.Equals(DataA))
                DataA = DataA.AddDays(1.0);

            // Uses its own option and fallback endpoint, separate from the outcome query's.
            string endpointAddress = millewin.GetOpzione(TipoOpzione.Global, "mw_acn\\SOGEI_urltest_stato_invii");

            if (string.IsNullOrEmpty(endpointAddress))
            {
                endpointAddress = "https://mirsac2.sanita.finanze.it/MediciInReteAuxServicesWeb/services/ElencoSinteticoStatoInvii";
            }

            //init variables
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_sogei = Path.Combine(currDir, "SOGEI");
            String certPath = Path.Combine(dir_sogei, "SanitelCF.cer");

            RSACryptoServiceProvider myKey = GenericUtils.GetCryptoProvider(certPath);
            CredenzialiManager credenzialiManager = new CredenzialiManager(millewin);
            Credenziali cred = credenzialiManager.GetCredenziali();

            string pincodeCifrato = GenericUtils.EncryptBase64(myKey, cred.Pincode);
            
            string proxyAddress = null;
            string proxyUsername = null;
            string proxyPassword = null;

            if (cred.ProxyEnabled)
            {
                proxyAddress = cred.ProxyServer;
                proxyUsername = cred.ProxyUsername;
                proxyPassword = cred.ProxyPassword;
            }
            //soap request body
            String request = "";

            // Same date and protocol exclusivity as in GetEsitoInvii, with the summary DTO's
            // element set.
            request += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\">" +
                   "<s:Body xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">" +
                      "<visualizzaElencoStatoInvii xmlns=\"http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it\">" +
                         "<elencoSinteticoStatoInviiDTO xmlns=\"\">" +
                            "<pwd xsi:nil=\"true\" /> " +
                            "<username xsi:nil=\"true\" /> " +
                            "<codiceAslUtente xsi:nil=\"true\" /> " +
                            "<codiceRegioneUtente xsi:nil=\"true\" /> " +
                            "<idUtenteRichiedente xsi:nil=\"true\" /> " +
                            "<dataFineRange>" + (string.IsNullOrEmpty(ProtocolloSac) ? DataA.ToString("dd/MM/yyyy") : string.Empty) + "</dataFineRange>" +
                            "<dataIniRange>" + (string.IsNullOrEmpty(ProtocolloSac) ? DataDa.ToString("dd/MM/yyyy") : string.Empty) + "</dataIniRange>" +
                            "<isOperazioneValida xsi:nil=\"true\" /> " +
                            "<listaMessaggi xsi:nil=\"true\" /> " +
                            "<operazione xsi:nil=\"true\" /> " +
                            "<pinCodeIn>" + pincodeCifrato + "</pinCodeIn> " +
                            "<protocolloSac" + (string.IsNullOrEmpty(ProtocolloSac) ? " xsi:nil=\"true\"/>" : ">" + ProtocolloSac + "</protocolloSac>") +
                            "<arrayRecordStatoInvii xsi:nil=\"true\" /> " +
                         "</elencoSinteticoStatoInviiDTO>" +
                      "</visualizzaElencoStatoInvii>" +
                   "</s:Body>" +
                "</s:Envelope>";
            //
            // dati per basic autentication HTTP (port 80)
            //
            List<Utility.Header> headers = new List<Header>();
            Header header = new Header();
            header.Name = "Authorization";
            string authenticationData = "Basic " + Convert.ToBase64String(
                  new System.Text.UTF8Encoding().GetBytes(cred.Username + ":" + cred.Password), System.Base64FormattingOptions.None);
            header.Value = authenticationData;
            headers.Add(header);


            string response = HttpSendHelper.Send(endpointAddress, cred.Username, cred.Password, proxyAddress, proxyUsername, proxyPassword,
                "text/xml; charset=utf-8", "visualizzaElencoStatoInvii", headers, request, 120000);

            // Parsing throws when the response holds no records.
            return ParseElencoSinteticoStatoInviiResponse(response);
        }

        /// <summary>
        /// Turns the outcome response into EsitoRicetta items. It throws an exception made of the
        /// service messages when no record is present.
        /// </summary>
        private List<EsitoRicetta> ParseElencoAnaliticoEsitoRicetteResponse(String res)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(res);
            
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("soapenc", "http://schemas.xmlsoap.org/soap/encoding/");
            nsmgr.AddNamespace("p771", "http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it");

            // The DTO content is in no namespace, so its steps stay unprefixed: in XPath an
            // unprefixed name matches only elements without a namespace.
            XmlNodeList messages = xmlDoc.SelectNodes("//soapenv:Envelope/soapenv:Body/p771:visualizzaElencoStatoRicetteResponse/visualizzaElencoStatoRicetteReturn/listaMessaggi/MessageObj", nsmgr);
            XmlNodeList xnList = xmlDoc.SelectNodes("//soapenv:Envelope/soapenv:Body/p771:visualizzaElencoStatoRicetteResponse/visualizzaElencoStatoRicetteReturn/elencoEsitoRicetteRecords/ElencoEsitoRicetteRecord", nsmgr);

            // An empty result is always an error here. If the service sent no messages either, the
            // exception text is empty.
            if (xnList.Count == 0)
            {
                string text = "";
                foreach (XmlNode message in messages)
                {
                    text += message.SelectSingleNode("descrizioneMessaggio", nsmgr).InnerText + "\n";
                }

                throw new Exception(text);
            }

            List<EsitoRicetta> retv = new List<EsitoRicetta>();
            foreach (XmlNode xnItem in xnList)
            {
                EsitoRicetta item = new EsitoRicetta();
                item.Ricetta = xnItem.SelectSingleNode("codRicetta", nsmgr).InnerText;
                
                // The acceptance date is parsed with Convert.ToDateTime, which uses the current
                // culture, and it is left unset when empty.
                String DataAccoglienza = xnItem.SelectSingleNode("dataAccoglienza", nsmgr).InnerText;
                if (!string.IsNullOrEmpty(DataAccoglienza))
                    item.DataAccoglienza = Convert.ToDateTime(DataAccoglienza);
                
                item.ProtocolloSac = xnItem.SelectSingleNode("protocolloSac", nsmgr).InnerText;

                XmlNode errNodes = xnItem.SelectSingleNode("errori", nsmgr);
                // Each child of the errori element becomes one ErroreEsito with its code and
                // description.
                foreach (XmlNode node in errNodes)
                {
                    ErroreEsito err = new ErroreEsito();
                    err.Codice = node.SelectSingleNode("codice").InnerText;
                    err.Descrizione = node.SelectSingleNode("descrizione").InnerText;
                    item.Errori.Add(err);
                }

                retv.Add(item);
            }

            return retv;
        }

        /// <summary>
        /// Turns the summary response into EsitoRicetta items with an empty Ricetta. The file's
        /// status code and a fixed description go into a single ErroreEsito.
        /// </summary>
        private List<EsitoRicetta> ParseElencoSinteticoStatoInviiResponse(String res)
        {            
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(res);
            
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("soapenc", "http://schemas.xmlsoap.org/soap/encoding/");
            nsmgr.AddNamespace("p771", "http://elencosinteticostatoinvii.ejb.auxservices.mir.sanita.finanze.it");

            XmlNodeList messages = xmlDoc.SelectNodes("//soapenv:Envelope/soapenv:Body/p771:visualizzaElencoStatoInviiResponse/visualizzaElencoStatoInviiReturn/listaMessaggi/MessageObj", nsmgr);
            XmlNodeList xnList = xmlDoc.SelectNodes("//soapenv:Envelope/soapenv:Body/p771:visualizzaElencoStatoInviiResponse/visualizzaElencoStatoInviiReturn/arrayRecordStatoInvii/ElencoStatoInviiRecord", nsmgr);

            if (xnList.Count == 0)
            {
                String text = "";
                foreach(XmlNode message in messages)
                {
                    text += message.SelectSingleNode("descrizioneMessaggio", nsmgr).InnerText + "\n";
                }

                throw new Exception(text);
            }

            List<EsitoRicetta> retv = new List<EsitoRicetta>();
            foreach (XmlNode xnItem in xnList)
            {
                EsitoRicetta item = new EsitoRicetta();
                item.Ricetta = string.Empty;

                // For the summary, the send date fills DataAccoglienza.
                String DataAccoglienza = xnItem.SelectSingleNode("dataInvio", nsmgr).InnerText;
                if (!string.IsNullOrEmpty(DataAccoglienza))
                    item.DataAccoglienza = Convert.ToDateTime(DataAccoglienza);

                item.ProtocolloSac = xnItem.SelectSingleNode("protocolloSac", nsmgr).InnerText;

                ErroreEsito err = new ErroreEsito();
                err.Codice = xnItem.SelectSingleNode("statoInvio", nsmgr).InnerText;
                // Status codes "1" to "5" get a fixed description, from waiting for processing up
                // to fully rejected.
                switch (err.Codice)
                {
                    case "1":
                        err.Descrizione = "File in attesa di elaborazione";
                        break;
                    case "2":
                        err.Descrizione = "File elaborato correttamente e privo di errori";
                        break;
                    case "3":
                        err.Descrizione = "File elaborato correttamente con presenza di warning";
                        break;
                    case "4":
                        err.Descrizione = "File elaborato correttamente con presenza di errori scartanti";
                        break;
                    case "5":
                        err.Descrizione = "File completamente scartato";
                        break;
                    // Any other code keeps its value in Codice but gets no description.
                    default:
                        break;
                }
                item.Errori.Add(err);


                retv.Add(item);
            }

            return retv;
        }

        #endregion

        #region Scansione

        /// <summary>
        /// Attaches a scanned barcode to a prescription by appending "@#Bar1/Bar2@#" to its
        /// comment. It refuses, with an exception, when the comment already holds a barcode.
        /// </summary>
        public void SaveScan(string Bar1, string Bar2, string CodiceFiscale, string IdRicetta)
        {
            // The patient is found by fiscal code, and the prescription id is used as given, with
            // no hex conversion.
            string IdPaziente = millewin.GetIdPazienteByCodiceFiscale(CodiceFiscale);

            string Commento = millewin.GetCommentoImpegnativaById(IdPaziente, IdRicetta);

            Barcode b = getBarcode(Commento);
            // A second barcode is rejected because getBarcode and the send flow use only the first
            // one in a comment.
            if (b != null)
            {
                throw new Exception("Impegnativa già associata al barcode " + b.Bar1 + "/" + b.Bar2);
            }

            // Appending keeps any existing text, protocol included. A null comment concatenates as
            // empty.
            Commento += BARCODE_DELIMITER + Bar1 + "/" + Bar2 + BARCODE_DELIMITER;
            millewin.SalvaCommentoImpegnativaById(IdPaziente, IdRicetta, Commento);
        }

        
        #endregion

        #region Flussi Dal Basso

        /// <summary>
        /// Same listing as GetImpegnative, but prescriptions come from
        /// GetImpegnativeByPrescriptorId and patients from GetPazientePerFlussi. It also keeps the
        /// source record on each item, which the list overload of SendToMelsarix reads.
        /// </summary>
        public List<ImpegnativaMelsarix> GetImpegnativeByPresciptorId(DateTime DataInizio, DateTime DataFine, bool NonVisPrescrInviate, bool SoloPrescrScan)
        {
            // Caches fiscal codes by hex patient id, so each patient is loaded once however many
            // prescriptions they have.
            Dictionary<String, String> codiciFiscaliPazienti = new Dictionary<string, string>();

            List<Beans.Impegnativa> imps_tmp = millewin.GetImpegnativeByPrescriptorId(DataInizio, DataFine, SoloPrescrScan);
            List<ImpegnativaMelsarix> imps = new List<ImpegnativaMelsarix>();
            Regex nonNumericRegex = new Regex("[^0-9]");
            foreach (Beans.Impegnativa imp_tmp in imps_tmp)
            {
                if ("delete".Equals(imp_tmp.Id.ToLower()))
                    continue;

                ImpegnativaMelsarix imp = new ImpegnativaMelsarix();
                imp.Impegnativa = imp_tmp;
                imp.Id = GenericUtils.ConvertToHex(imp_tmp.Id);
                imp.IdPaziente = GenericUtils.ConvertToHex(imp_tmp.IdPaziente);

                imp.Data = imp_tmp.Data;

                if (!string.IsNullOrEmpty(imp_tmp.IdAggiuntivo) && imp_tmp.IdAggiuntivo.Length == 15)
                {
                    imp.Bar1 = imp_tmp.IdAggiuntivo.Substring(0, 5);
                    imp.Bar2 = imp_tmp.IdAggiuntivo.Substring(5);
                }
                else
                {
                    //calcoliamo il barcode dal codice regionale
                    String s = "00000" + nonNumericRegex.Replace(Globals.User.CodiceRegionale, "");
                    s = s.Replace("/", ""); //fix per problemi in emilia
                    if (s.Length > 5)
                        s = s.Substring(s.Length - 5);
                    String bar1 = s.Substring(0, 2);
                    String bar2 = s.Substring(2, 3);

                    imp.Bar1 = Globals.User.CodiceRegione + bar1;
                    imp.Bar2 = bar2 + "0000000";
                }
                if (!string.IsNullOrEmpty(imp_tmp.Commento))
                {
                    imp.Protocollo = getProtocolloSAC(imp_tmp.Commento);
                }

                // Hidden rows are filtered before the patient lookup, so they cost no patient
                // load.
                if (NonVisPrescrInviate && !string.IsNullOrEmpty(imp.Protocollo))
                    continue;

                // prelevo il paziente
                if (!codiciFiscaliPazienti.ContainsKey(imp.IdPaziente))
                {
                    Paziente p = millewin.GetPazientePerFlussi(imp.IdPaziente);
                    codiciFiscaliPazienti.Add(imp.IdPaziente, p.CodiceFiscale);
                }

                imp.CfPaziente = codiciFiscaliPazienti[imp.IdPaziente];

                imps.Add(imp);
            }

            return imps;
        }

        #endregion

        #region Funzioni di Utilità

        /// <summary>
        /// Checks a set of credentials by sending an outcome query with them for protocol "1" and
        /// no dates. It throws with the collected service messages as soon as one mentions
        /// "pincode", in any case, and otherwise returns true.
        /// </summary>
        public bool VerificaCredenziali(string userName, string password, string pinCode, bool proxyEnabled, string proxyServer, string proxyUserName, string proxyPassword)
        {
            string endpointAddress = millewin.GetOpzione(TipoOpzione.Global, "mw_acn\\SOGEI_urltest_riepilogo_invio");

            if (string.IsNullOrEmpty(endpointAddress))
            {
                endpointAddress = "https://mirsac2.sanita.finanze.it/MediciInReteAuxServicesWeb/services/ElencoAnaliticoEsitoRicette";
            }
            //
            // init variables
            //
            String currDir = AppDomain.CurrentDomain.BaseDirectory;
            String dir_sogei = Path.Combine(currDir, "SOGEI");
            String certPath = Path.Combine(dir_sogei, "SanitelCF.cer");
            RSACryptoServiceProvider myKey = GenericUtils.GetCryptoProvider(certPath);
            // The PIN code to check is encrypted with the same certificate key the real queries
            // use.
            string pincodeCifrato = GenericUtils.EncryptBase64(myKey, pinCode);
            string proxyAddress = null;
            string proxyUsr = null;
            string proxyPwd = null;

            if (proxyEnabled)
            {
                proxyAddress = proxyServer;
                proxyUsr = proxyUserName;
                proxyPwd = proxyPassword;
            }
            // 
            // soap request body
            //
            String request = "";

            // The dates are left empty and protocol "1" is fixed, so the query only has to pass
            // authentication and PIN checks.
            request += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
               "<soapenv:Body>" +
                  "<visualizzaElencoStatoRicette xmlns=\"http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it\">" +
                     "<elencoAnaliticoEsitoRicetteDTO xmlns=\"\">" +
                        "<pwd xsi:nil=\"true\"/>" +
                        "<username xsi:nil=\"true\"/>" +
                        "<codiceAslUtente xsi:nil=\"true\"/>" +
                        "<codiceRegioneUtente xsi:nil=\"true\"/>" +
                        "<idUtenteRichiedente xsi:nil=\"true\"/>" +
                        "<elencoEsitoRicetteRecords xsi:nil=\"true\"/>" +
                        "<dataFineRange></dataFineRange>" +
                        "<dataIniRange></dataIniRange>" +
                        "<isOperazioneValida xsi:nil=\"true\"/>" +
                        "<listaMessaggi xsi:nil=\"true\"/>" +
                        "<operazione xsi:nil=\"true\"/>" +
                        "<pinCodeIn>" + pincodeCifrato + "</pinCodeIn>" +
                        "<protocolloSac>1</protocolloSac>" +
                     "</elencoAnaliticoEsitoRicetteDTO>" +
                  "</visualizzaElencoStatoRicette>" +
               "</soapenv:Body>" +
            "</soapenv:Envelope>";
            //
            // dati per basic autentication HTTP (port 80)
            //
            List<Utility.Header> headers = new List<Header>();
            Header header = new Header();
            header.Name = "Authorization";
            // The credentials being checked, not the stored ones, are used for the Basic header
            // and the HTTP call.
            string authenticationData = "Basic " + Convert.ToBase64String(
                  new System.Text.UTF8Encoding().GetBytes(userName + ":" + password), System.Base64FormattingOptions.None);
            header.Value = authenticationData;
            headers.Add(header);


            // Failures of the HTTP call itself propagate from here rather than returning false.
            string response = HttpSendHelper.Send(endpointAddress, userName, password, proxyAddress, proxyUsr, proxyPwd,
                "text/xml; charset=utf-8", "visualizzaElencoStatoRicette", headers, request, 120000);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(response);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("soapenc", "http://schemas.xmlsoap.org/soap/encoding/");
            nsmgr.AddNamespace("p771", "http://elencoanaliticoesitoricette.ejb.auxservices.mir.sanita.finanze.it");

            // Only the message list is read here, and records in the response are ignored.
            XmlNodeList messages = xmlDoc.SelectNodes("//soapenv:Envelope/soapenv:Body/p771:visualizzaElencoStatoRicetteResponse/visualizzaElencoStatoRicetteReturn/listaMessaggi/MessageObj", nsmgr);

            string text = "";
            foreach (XmlNode message in messages)
            {
                text += message.SelectSingleNode("descrizioneMessaggio", nsmgr).InnerText + "\n";
                // The test runs on all text collected so far, so the exception carries every
                // message up to the first one that mentions the PIN code.
                if (text.ToLower().Contains("pincode"))
                {
                    throw new Exception(text);
                }
            }
            // Messages that never mention the PIN code do not count as failure.
            return true;
        }
        
        #endregion

    }
}
