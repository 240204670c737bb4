/*
 * Picks which printer, and which source, orientation and paper size, each kind of output uses for
 * one queue row. The constructor reads the row's sender, receiver and dataset version, plus the
 * red, white and Demat printer settings, into four Printer snapshots. GetRedPrinter,
 * GetWhitePrinter and GetPromPrinter then layer lookups over those snapshots in a fixed order:
 * first the settings of the patient's titolare for PLS_MMG users, then the sender/receiver pair
 * settings, then local overrides. The prom getter falls back to white, and white falls back to
 * red, when their own default name is empty. Margins read from an impegnativa XML are written back
 * to the shared printer info store.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.NORVATEC.Contract;
using MilleBridge.Queue;
using Elvetia.Millewin.Contract;
using Beans;
using Utility.Converter;

namespace Elvetia.NORVATEC.Gate
{
    public class PrintersLogic
    {
        /// <summary>
        /// Static, so every instance shares it: each constructor call replaces it, and the margin
        /// writer stores through whichever store was passed in last.
        /// </summary>
        static PrintersInfo _printersInfos;
        /// <summary>
        /// True when the row's DataSetVersion starts with "2."; only GetWhitePrinter reads it, to
        /// send white output to the Demat printer.
        /// </summary>
        readonly bool _isPromemoria;
        /// <summary>
        /// True when receiver and sender differ and the current Millewin user is not
        /// ServiziSociali; it switches every getter to the pair lookup and to collaborator names.
        /// </summary>
        readonly bool _printCollaborator;
        readonly Printer _promPrinter;
        readonly IdMwUser _receiverId;
        readonly Printer _redPrinter;
        readonly IdMwUser _senderId;
        /// <summary>
        /// Holds the name chosen before printing, or an empty name when that choice is off; only
        /// GetRedPrinter reads it, and only for rows that are not for a collaborator.
        /// </summary>
        readonly Printer _sspsPrinter;
        readonly Printer _whitePrinter;
        private IMillewin _millewin;

        public PrintersLogic(QueueRow row, PrintersInfo printersInfos, string mwRedPrinter, string mwWhitePrinter,
            bool isSelezionaStampantePrimaDiStampare, IMillewin millewin, IdMwUser idMwUserPrinterSEttings, string sspsPrinter = "")
        {
            _printersInfos = printersInfos;
            _senderId = IdMwUser.GetIdMw(row.SenderId);
            _receiverId = IdMwUser.GetIdMw(row.ReceiverId);
            _isPromemoria = row.DataSetVersion.StartsWith("2.");

            _millewin = millewin;
            _printCollaborator = row.ReceiverId != row.SenderId && (_millewin.User.Tipo != TipoUtente.ServiziSociali);

            // Settings are read for idMwUserPrinterSEttings, which need not be the sender or the
            // receiver of the row.
            NorvatecUserPrinterSettings norvatecUserPrinterSettings = _printersInfos.UserSelectedPrinter_get(idMwUserPrinterSEttings);

            // Each value becomes an empty string when its Red, White or Demat section is missing,
            // so the Printer objects below never get null from an absent section. For red and
            // white, only the collaborator name comes from these settings; the default name is the
            // Millewin printer passed in.
            string name_RED = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Collaboratore.Name;
            string SourceName_RED = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Default.SourceName;
            string SourceName_RED_collab = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Collaboratore.SourceName;
            string Orientamento_RED = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Default.Orientamento;
            string Orientamento_RED_collab = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Collaboratore.Orientamento;
            string PaperSize_RED = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Default.PaperSize;
            string PaperSize_RED_collab = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Collaboratore.PaperSize;
            string stampaNomeBasso_RED = norvatecUserPrinterSettings.Red == null ? string.Empty : norvatecUserPrinterSettings.Red.Default.StampaNomeBasso;

            string name_WHITE = norvatecUserPrinterSettings.White == null ? string.Empty : norvatecUserPrinterSettings.White.Collaboratore.Name;
            string SourceName_WHITE = norvatecUserPrinterSettings.White == null ? string.Empty : norvatecUserPrinterSettings.White.Default.SourceName;
            string SourceName_WHITE_collab = norvatecUserPrinterSettings.White == null ? string.Empty : norvatecUserPrinterSettings.White.Collaboratore.SourceName;
            string Orientamento_WHITE = norvatecUserPrinterSettings.White == null ? string.Empty : norvatecUserPrinterSettings.White.Default.Orientamento;
            string Orientamento_WHITE_collab = norvatecUserPrinterSettings.White == null ? string.Empty : norvatecUserPrinterSettings.White.Collaboratore.Orientamento;
            string PaperSize_WHITE = norvatecUserPrinterSettings.White == null ? string.Empty : norvatecUserPrinterSettings.White.Default.PaperSize;
            string PaperSize_WHITE_collab = norvatecUserPrinterSettings.White == null ? string.Empty : norvatecUserPrinterSettings.White.Collaboratore.PaperSize;

            // Unlike red and white, both Demat names come from the settings, so the Demat printer
            // has no default name when that section is absent.
            string name_PROM = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Default.Name;
            string name_PROM_collab = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Collaboratore.Name;
            string SourceName_PROM = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Default.SourceName;
            string SourceName_PROM_collab = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Collaboratore.SourceName;
            string Orientamento_PROM = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Default.Orientamento;
            string Orientamento_PROM_collab = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Collaboratore.Orientamento;
            string PaperSize_PROM = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Default.PaperSize;
            string PaperSize_PROM_collab = norvatecUserPrinterSettings.Demat == null ? string.Empty : norvatecUserPrinterSettings.Demat.Collaboratore.PaperSize;

            // Stays empty unless selection before printing is enabled, which leaves _sspsPrinter
            // without a name and its override in GetRedPrinter inactive.
            var sspsPrinterName = "";
            if (isSelezionaStampantePrimaDiStampare == true)
            {
                //Verifica se è stato settato a priori il nome della stampante da utilizzare
                sspsPrinterName = sspsPrinter;
            }

            // Only the red printer carries StampaNomeBasso; the other three get an empty string.
            _redPrinter = new Printer(mwRedPrinter, name_RED, SourceName_RED, Orientamento_RED, PaperSize_RED,
                    SourceName_RED_collab, Orientamento_RED_collab, PaperSize_RED_collab, stampaNomeBasso_RED);
            _whitePrinter = new Printer(mwWhitePrinter, name_WHITE, SourceName_WHITE,
                Orientamento_WHITE, PaperSize_WHITE, SourceName_WHITE_collab, Orientamento_WHITE_collab,
                PaperSize_WHITE_collab, "");
            // The chosen name fills both name slots and every layout value is empty, so only the
            // name is ever taken from this printer.
            _sspsPrinter = new Printer(sspsPrinterName, sspsPrinterName, "", "", "", "", "", "", "");
            _promPrinter = new Printer(name_PROM, name_PROM_collab, SourceName_PROM,
                Orientamento_PROM, PaperSize_PROM, SourceName_PROM_collab, Orientamento_PROM_collab,
                PaperSize_PROM_collab, "");
        }

        /// <summary>
        /// Resolves the red printer in this order: the titolare of the row's patient, for a PLS_MMG
        /// user with no red default; then the receiver/sender pair, for collaborator rows; then the
        /// preselected printer for own rows, or the collaborator name for collaborator rows. The
        /// first two steps return as soon as they match; the later steps overwrite ret, so the last
        /// match wins. This method never calls the other getters, which ends the fallback chain
        /// coming from prom and white.
        /// </summary>
        internal Printer GetRedPrinter(QueueRow row)
        {
            var ret = new Printer();

            if (_millewin.User.Tipo == TipoUtente.PLS_MMG && String.IsNullOrEmpty(_redPrinter.Default.Name))
            {
                // The titolare's CF is resolved to a professional; only a professional with an
                // IdMw has settings to look up.
                var caPazSel = _millewin.GetPaziente(row.PatientId);
                var ps = _millewin.GetProfessionistaByCf(caPazSel.CFTitolare);

                if (ps.IdMw != null)
                {


                    var norvatecUserPrinterSettings = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(ps.IdMw);

                    if (norvatecUserPrinterSettings != null && norvatecUserPrinterSettings.Red != null)
                    {

                        if (!String.IsNullOrEmpty(norvatecUserPrinterSettings.Red.Default.Name))
                        {
                            // StampaNomeBasso always comes from this instance's red printer, even
                            // when the name and layout come from another user's settings.
                            ret.Set(norvatecUserPrinterSettings.Red.Default.Name, "", norvatecUserPrinterSettings.Red.Default.SourceName, norvatecUserPrinterSettings.Red.Default.Orientamento, norvatecUserPrinterSettings.Red.Default.PaperSize, "", "", "", _redPrinter.Default.StampaNomeBasso);
                            return ret;
                        }
                    }
                }
            }

            // This instance's own red default is the baseline that the remaining steps may
            // replace.
            ret.Set(_redPrinter.Default.Name, "", _redPrinter.Default.SourceName,
                _redPrinter.Default.Orientamento, _redPrinter.Default.PaperSize,"","","", _redPrinter.Default.StampaNomeBasso);
            if (_printCollaborator)
            {

                // The pair lookup takes the receiver first, then the sender; a section without a
                // default name falls through to the steps below.
                var norvatecUserPrinterSettings = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(_receiverId, _senderId);
                if (norvatecUserPrinterSettings != null && norvatecUserPrinterSettings.Red != null)
                {

                    if (!String.IsNullOrEmpty(norvatecUserPrinterSettings.Red.Default.Name))
                    {
                        ret.Set(norvatecUserPrinterSettings.Red.Default.Name, "", norvatecUserPrinterSettings.Red.Default.SourceName, norvatecUserPrinterSettings.Red.Default.Orientamento, norvatecUserPrinterSettings.Red.Default.PaperSize, "", "", "", _redPrinter.Default.StampaNomeBasso);
                        return ret;
                    }
                }
            }
            // The preselected printer replaces only the name and blanks the source, orientation
            // and paper size.
            if (!string.IsNullOrEmpty(_sspsPrinter.Default.Name) && !_printCollaborator)
            {
                ret.Set(_sspsPrinter.Default.Name, "", "", "", "","","","","");
            }
            // Reached only when the pair lookup found no name; the collaborator layout replaces
            // the default layout as a whole.
            if (_printCollaborator && !string.IsNullOrEmpty(_redPrinter.Collaboratore.Name))
            {
                ret.Set(_redPrinter.Collaboratore.Name, "", _redPrinter.Collaboratore.SourceName,
                _redPrinter.Collaboratore.Orientamento, _redPrinter.Collaboratore.PaperSize, "", "", "", ""); 
            }
            return ret;
        }

        /// <summary>
        /// Resolves the Demat printer with the same titolare and pair lookups as GetRedPrinter,
        /// then uses the Demat collaborator name for collaborator rows. If none of these returns
        /// and the own Demat default name is empty, it hands over to GetWhitePrinter, which can in
        /// turn hand over to GetRedPrinter.
        /// </summary>
        public Printer GetPromPrinter(QueueRow row)
        {
            var ret = new Printer();

            ret.Set(_promPrinter.Default.Name, "",  _promPrinter.Default.SourceName,
                _promPrinter.Default.Orientamento, _promPrinter.Default.PaperSize,
                "",
                "",
                "",
                "");

            if (_millewin.User.Tipo == TipoUtente.PLS_MMG && String.IsNullOrEmpty(_promPrinter.Default.Name))
            {
                var caPazSel = _millewin.GetPaziente(row.PatientId);
                var ps = _millewin.GetProfessionistaByCf(caPazSel.CFTitolare);

                if (ps.IdMw != null)
                {
                    var norvatecUserPrinterSettings = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(ps.IdMw);
                    if (norvatecUserPrinterSettings != null && norvatecUserPrinterSettings.Demat != null)
                    {
                        if (!String.IsNullOrEmpty(norvatecUserPrinterSettings.Demat.Default.Name))
                        {
                            ret.Set(norvatecUserPrinterSettings.Demat.Default.Name, "", norvatecUserPrinterSettings.Demat.Default.SourceName, norvatecUserPrinterSettings.Demat.Default.Orientamento, norvatecUserPrinterSettings.Demat.Default.PaperSize, "", "", "", "");
                            return ret;
                        }
                    }
                }
            }

            if (_printCollaborator)
            {
                // The DAO is opened from a clone of the backend connection parameters and is
                // disposed when the block ends, whether or not the lookup returns.
                using (var queueDao = new AdoFiguraDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                {
                    var norvatecUserPrinterSettings = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(_receiverId, _senderId);

                    if (norvatecUserPrinterSettings != null && norvatecUserPrinterSettings.Demat != null)
                    {
                        if (!String.IsNullOrEmpty(norvatecUserPrinterSettings.Demat.Default.Name))
                        {
                            ret.Set(norvatecUserPrinterSettings.Demat.Default.Name, "", norvatecUserPrinterSettings.Demat.Default.SourceName, norvatecUserPrinterSettings.Demat.Default.Orientamento, norvatecUserPrinterSettings.Demat.Default.PaperSize, "", "", "", "");
                            return ret;
                        }
                    }
                }
            }

            if (_printCollaborator && !string.IsNullOrEmpty(_promPrinter.Collaboratore.Name))
            {
                ret.Set(_promPrinter.Collaboratore.Name,"", _promPrinter.Collaboratore.SourceName,
                    _promPrinter.Collaboratore.Orientamento, _promPrinter.Collaboratore.PaperSize, "", "", "", "");
                return ret;
            }
            // Example: when the own Demat default name is empty and no earlier step matched, this
            // returns whatever GetWhitePrinter resolves for the same row.
            return String.IsNullOrEmpty(_promPrinter.Default.Name) ? GetWhitePrinter(row) : ret;
        }

        /// <summary>
        /// Resolves the white printer: the titolare lookup for PLS_MMG users without a white
        /// default, then the pair lookup, then three override steps where the later one wins, and
        /// finally a hand-over to GetRedPrinter when the own white default name is empty.
        /// </summary>
        internal Printer GetWhitePrinter(QueueRow row)
        {
            var ret = new Printer();

            ret.Set(  _whitePrinter.Default.Name,"", _whitePrinter.Default.SourceName,
                _whitePrinter.Default.Orientamento, _whitePrinter.Default.PaperSize, "","","","");

            if (_millewin.User.Tipo == TipoUtente.PLS_MMG && String.IsNullOrEmpty(_whitePrinter.Default.Name))
            {
                var caPazSel = _millewin.GetPaziente(row.PatientId);
                var ps = _millewin.GetProfessionistaByCf(caPazSel.CFTitolare);

                if (ps.IdMw != null)
                {
                    var norvatecUserPrinterSettings = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(ps.IdMw);
                    if (norvatecUserPrinterSettings != null && norvatecUserPrinterSettings.White != null)
                    {

                        if (!String.IsNullOrEmpty(norvatecUserPrinterSettings.White.Default.Name))
                        {
                            ret.Set(norvatecUserPrinterSettings.White.Default.Name, "", norvatecUserPrinterSettings.White.Default.SourceName, norvatecUserPrinterSettings.White.Default.Orientamento, norvatecUserPrinterSettings.White.Default.PaperSize, "", "", "", "");
                            return ret;
                        }
                    }
                }
            }

            if (_printCollaborator)
            {
                var norvatecUserPrinterSettings = GlobalsNorvatec.PrinterSettings.UserSelectedPrinter_get(_receiverId, _senderId);
                if (norvatecUserPrinterSettings!=null && norvatecUserPrinterSettings.White != null)
                {
                    if (!String.IsNullOrEmpty(norvatecUserPrinterSettings.White.Default.Name))
                    {
                        ret.Set(norvatecUserPrinterSettings.White.Default.Name, "", norvatecUserPrinterSettings.White.Default.SourceName, norvatecUserPrinterSettings.White.Default.Orientamento, norvatecUserPrinterSettings.White.Default.PaperSize ,"","","","");
                        return ret;
                    }
                }
            }

            // For dataset version 2.x rows printed for oneself, the Demat default replaces the
            // white default.
            if (_isPromemoria && !_printCollaborator && !string.IsNullOrEmpty(_promPrinter.Default.Name))
            {
                ret.Set(_promPrinter.Default.Name, "", _promPrinter.Default.SourceName,
                _promPrinter.Default.Orientamento, _promPrinter.Default.PaperSize ,"","","","");
            }

            // For collaborator rows, the Demat collaborator name is used, but the source,
            // orientation and paper size stay those of the Demat default.
            if (_isPromemoria && _printCollaborator && !string.IsNullOrEmpty(_promPrinter.Collaboratore.Name))
            {
                ret.Set(_promPrinter.Collaboratore.Name, "", _promPrinter.Default.SourceName,
                _promPrinter.Default.Orientamento, _promPrinter.Default.PaperSize,"","","","");
            }

            // Runs after the Demat steps, so a white collaborator name overrides a Demat
            // collaborator name on the same row.
            if (_printCollaborator && !string.IsNullOrEmpty(_whitePrinter.Collaboratore.Name))
            {
                ret.Set(_whitePrinter.Collaboratore.Name, "", _whitePrinter.Collaboratore.SourceName,
                _whitePrinter.Collaboratore.Orientamento, _whitePrinter.Collaboratore.PaperSize,"","","","");
            }

            // The hand-over depends only on the own white default name: when it is empty, any name
            // chosen by the three steps above is dropped and the red resolution is returned
            // instead.
            return String.IsNullOrEmpty(_whitePrinter.Default.Name) ? GetRedPrinter(row) : ret;
        }

        /// <summary>
        /// Returns the sspsPrinter parameter value, or an empty string when the key is missing or
        /// the lookup throws for any other reason.
        /// </summary>
        string GetStampanteDaParametri(Dictionary<string, Beans.Commons.QueueParameter> parametri)
        {
            string ret = string.Empty;

            try
            {
                ret = parametri["sspsPrinter"].Value;
            }
            catch (Exception) { }// va bene così

            return ret;
        }

        /// <summary>
        /// Reads the MT and ML margins from the first IMPEGNATIVA of an Elenco_impegnative
        /// document, converts them to millimetre strings with comma decimals, and stores them for
        /// the current Millewin user and device. Nothing is stored for a null document, an empty
        /// device name, or when either margin is absent.
        /// </summary>
        void GetAndSetStampanteMarginiDaXmlImp(XmlDocument root, string mwDevice)
        {
            // -1000 marks a margin as not found, so a document whose margin text is literally
            // -1000 is treated as having no margin.
            string _altezza_dalla_baselineMargineT = "-1000";
            string _larghezzaMargineL = "-1000";

            if (root == null)
                return;

            if (String.IsNullOrEmpty(mwDevice))
                return;

            // This text check skips the XPath queries when either tag is missing from the whole
            // document.
            if (root.InnerXml.Contains("<ML>") && root.InnerXml.Contains("<MT>"))
            {
                XmlNode node = root.SelectSingleNode("//Elenco_impegnative/IMPEGNATIVA/MT");
                if (node != null)
                    _altezza_dalla_baselineMargineT = node.InnerText;

                node = root.SelectSingleNode("//Elenco_impegnative/IMPEGNATIVA/ML");
                if (node != null)
                    _larghezzaMargineL = node.InnerText;
            }

            if (_altezza_dalla_baselineMargineT != "-1000" && _larghezzaMargineL != "-1000")
            {
                string altezza_dalla_baselineMargineT = _altezza_dalla_baselineMargineT;
                string larghezzaMargineL = _larghezzaMargineL;

                int key = 0;
                int value = 0;

                // Text that is not an integer parses as 0 and is still stored after the offsets
                // below are applied.
                int.TryParse(altezza_dalla_baselineMargineT, out key);
                int.TryParse(larghezzaMargineL, out value);

                Unit unitKey = new Unit(key, UnitTypes.Content);
                Unit unitValue = new Unit(value, UnitTypes.Content);

                // After conversion, top gets +0.4 mm and left gets -0.6 mm; "00.00" pads to two
                // integer digits and two decimals. Example: a top of 12.3 mm gives "12.70", then
                // "12,70"; a left of 12.3 mm gives "11.70", then "11,70". The Replace makes the
                // separator a comma even when the current culture formats with a dot.
                altezza_dalla_baselineMargineT = ((unitKey.To(UnitTypes.Millimeters)).Value * 1 + 0.4).ToString("00.00");
                altezza_dalla_baselineMargineT = altezza_dalla_baselineMargineT.Replace(".", ",");

                larghezzaMargineL = ((unitValue.To(UnitTypes.Millimeters)).Value * 1 - 0.6).ToString("00.00");
                larghezzaMargineL = larghezzaMargineL.Replace(".", ",");

                // Every doubled backslash is collapsed to one, so \\srv\\red becomes \srv\red.
                mwDevice = mwDevice.Replace(@"\\", @"\");

                // The left margin is passed before the top margin; the last argument is empty.
                _printersInfos.Printer_set(_millewin.User.IdMw, mwDevice, larghezzaMargineL, altezza_dalla_baselineMargineT, "");
            }
        }
    }
}
