/*
 * COM entry point for the GIMA device flows. AvviaFlussoECG and MostraReferto are interactive.
 * Each one resets the shared static logger and proxy, checks the credentials and, for project
 * "GIMA", either starts a new exam or shows a finished report. GimaNotificationSrv runs without a
 * UI: it reads the notifications, maps each one to an exam code and patient, saves any attachment,
 * and builds an XML document from the notification and database data. It then transforms that
 * document with an XSLT and writes it to the doctor's download folder. The static LogHelper and
 * WebProxy are set only by these public methods, so the private helpers rely on one of them having
 * run first.
 */
using Beans;
using Beans.Interface;
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using GestioneAllegatiLib;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using MilleECG.GIMA;
using Microsoft.Win32;
using Newtonsoft.Json;
using QRCoder;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Utility;

namespace MilleECG
{
    /// <summary>
    /// COM clients create the class through the ProgId "MilleECG". ClassInterfaceType.None exposes
    /// only the members of IMilleECG, so a public method missing from that interface cannot be
    /// reached through COM.
    /// </summary>
    [ComVisible(true)]    
    [ProgId("MilleECG")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MilleECG : IMilleECG
    {
        /// <summary>
        /// Reassigned at the start of every public entry point. All calls go through ?., so logging
        /// is silently skipped if no helper is returned.
        /// </summary>
        public static DelegateLogHelper LogHelper { get; set; }

        /// <summary>
        /// The connection string is parsed once, on first access, and shared by every instance. A
        /// default Lazy caches an exception from its factory, so a failed first parse makes every
        /// later access throw the same error.
        /// </summary>
        private static Lazy<DBConnectionParams> _connectionParams = new Lazy<DBConnectionParams>(() => 
            GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()));
        public static DBConnectionParams ConnectionParams => _connectionParams.Value;

        /// <summary>
        /// Set by each entry point, then handed to GIMAServices and frmGIMA for their web calls.
        /// </summary>
        public static WebProxy WebProxy { get; private set; }
        /// <summary>
        /// Shape of the entries in AccertamentiDisponibili.json and of the selection combo items.
        /// The property names must match that file's keys and the DisplayMember and ValueMember
        /// strings.
        /// </summary>
        public class AccDisponibile
        {
            public string Nome { get; set; }
            public string Codice { get; set; }
        }

        public MilleECG()
        {

        }        
        /// <summary>
        /// Returns false only when an exception escapes, after showing it and logging it. It
        /// returns true when projectID is not "GIMA", when the user cancels, or when a pending
        /// measurement stops the flow.
        /// </summary>
        public bool AvviaFlussoECG(string userIdEsa, string password, string pazienteId, string projectID, string rowIdAccertamento)
        {
            bool retVal = true;

            LogHelper = DaoTools.GetLogHelper("MilleDevice");
            LogHelper?.LogDebug("AvviaFlusso MilleDevice ");

            WebProxy = DAO.Millewin.DaoTools.GetProxy(ConnectionParams);

            IUser practitioner = null;
            try
            {
                practitioner = VerifyCredential(userIdEsa, password);


                
                // Exact, case-sensitive match; any other project ID does nothing after a
                // successful login.
                if (projectID == "GIMA")
                {
                    doEcgGIMA(pazienteId, practitioner, rowIdAccertamento, ConnectionParams);
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                
                    MessageBox.Show(ex.Message, "MilleDevice");
                
                LogHelper?.LogError(ex.Message, ex);
            }
            return retVal;
        }        

        /// <summary>
        /// Returns what showRefertoGIMA returns for "GIMA", true for any other project, and false
        /// when login or setup throws.
        /// </summary>
        public bool MostraReferto(string userIdEsa, string password, string pazienteId, string projectID, string rowIdAccertamento)
        {
            bool retVal = true;
            LogHelper = DAO.Millewin.DaoTools.GetLogHelper("MilleDevice");
            LogHelper?.LogDebug("AvviaFlusso MilleDevice ");

            WebProxy = DAO.Millewin.DaoTools.GetProxy(ConnectionParams);

            IUser practitioner = null;
            try
            {
                practitioner = VerifyCredential(userIdEsa, password);
                
                if (projectID == "GIMA")
                {
                    retVal = showRefertoGIMA(pazienteId, practitioner, rowIdAccertamento, ConnectionParams);
                }
            }
            catch (Exception ex)
            {
                retVal = false;
                MessageBox.Show(ex.Message, "MilleDevice");
                LogHelper?.LogError(ex.Message, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Acts only when rowIdAccertamento is null or empty; with an existing row ID, or when the
        /// JSON file is missing, it returns without doing anything.
        /// </summary>
        private void doEcgGIMA(string pazienteId
            , IUser practitioner
            , string rowIdAccertamento
            , DBConnectionParams cnnPar)
        {
            IAccertamentoPrescrAdapter<Accertamento> accertamentoAdapter = new AccertamentoPrescrAdapter(cnnPar);

            if (string.IsNullOrEmpty(rowIdAccertamento))
            {

                string filePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GIMA"), "AccertamentiDisponibili.json");
                if (File.Exists(filePath))
                {

                    var accDisponibili = JsonConvert.DeserializeObject<List<AccDisponibile>>(File.ReadAllText(filePath));

                    var frmScelta = new GIMA.frmSceltaAccertamento(accDisponibili);
                    frmScelta.StartPosition = FormStartPosition.CenterScreen;

                    if (frmScelta.ShowDialog() == DialogResult.OK)
                    {
                        var ac = frmScelta.SelectedAccertamento;
                        List<string> acCodes = new List<string>();
                        // The chosen code is turned into the code searched for pending results:
                        // 7166 is looked up as 7167 and 7275 as 7276.
                        if (ac.Codice == "7166") //ECG
                        {
                            acCodes = new List<string> { "7167" };
                        }
                        else if (ac.Codice == "7275") // HOMTER PRESSORIO
                        {
                            acCodes = new List<string> { "7276" };
                        }
                        else
                        {
                            acCodes = new List<string> { "" };
                        }
                        // Takes the patient's exams from the last day (DateTime.Now minus one day)
                        // with those codes, and the first whose Risultato contains
                        // "refertazione_in_corso". A null list from the adapter yields null, which
                        // is treated as nothing pending.
                        Accertamento acPrevio = accertamentoAdapter.GetAccertamenti(new IdMwPatient(pazienteId).IdStr, DateTime.Now.AddDays(-1), null, acCodes, true)?.Where(a => a.Risultato != null && a.Risultato.Contains("refertazione_in_corso")).FirstOrDefault();
                        if (acPrevio != null)
                        {
                            // OK goes on and creates a new exam beside the pending one; Cancel
                            // returns without creating anything.
                            var ricominciare = MessageBox.Show($"Risulta una misurazione in attesa di refertazione.{Environment.NewLine}Ti invitiamo ad aspettare una risposta.{Environment.NewLine}Clicca su 'Ok' solo se vuoi ripetere la misurazione con il dispositivo.", "MilleDevice", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                            if (ricominciare == DialogResult.Cancel)
                            {
                                return;
                            }
                        }


                        // rowIdAccertamento is passed by ref, so the value CreaAccertamento leaves
                        // in it is the row ID frmGIMA receives on the next line.
                        GIMAMethods.CreaAccertamento(null, String.Empty, practitioner, new IdMwPatient(pazienteId), ref rowIdAccertamento, cnnPar, false, string.Empty, string.Empty, string.Empty, ac.Codice);

                        var frmOut = new frmGIMA(pazienteId, practitioner, rowIdAccertamento, cnnPar, LogHelper, WebProxy, ac.Codice);
                        frmOut.StartPosition = FormStartPosition.CenterScreen;

                        frmOut.ShowDialog();
                    }
                }
            }


        }

        /// <summary>
        /// Returns nothing and never shows a message box; all errors are only logged. Each
        /// notification has its own try block, so one that fails is logged and the loop goes on to
        /// the next.
        /// </summary>
        public void GimaNotificationSrv(string userId, string password, string gimaUserId)
        {
            // Look-back window in days, added to DateTime.Now when searching the doctor's earlier
            // exams; -4 means four days back.
            int giorniDaLeggere = -4;
            List<string> acCodes = new List<string>();

            LogHelper = DAO.Millewin.DaoTools.GetLogHelper("MilleDevice");
            LogHelper?.LogDebug("AvviaFlusso MilleDevice ");

            WebProxy = DAO.Millewin.DaoTools.GetProxy(ConnectionParams);

            try
            {
                string GIMA_day_To_Retrieve_Accertamento = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "GIMA_day_To_Retrieve_Accertamento", "") as string;
                // The configured value replaces -4 only if it is non-empty, numeric and not "0".
                // It is used as written, so "-10" reads ten days back. Any error while reading the
                // setting is swallowed and keeps the default.
                if (!string.IsNullOrEmpty(GIMA_day_To_Retrieve_Accertamento) && GIMA_day_To_Retrieve_Accertamento != "0" && GenericUtils.IsNumeric(GIMA_day_To_Retrieve_Accertamento))
                {
                    giorniDaLeggere = Convert.ToInt32(GIMA_day_To_Retrieve_Accertamento);
                }
            }
            catch (Exception)
            {

            }


            try
            {

                // userId is first turned into its IdEsa form, the form VerifyCredential expects. A
                // failed login throws to the outer catch, so no notification is processed.
                IUser practitioner = VerifyCredential(new IdMwUser(userId).IdEsa, password);
                GIMAServices gimaService = new GIMAServices(LogHelper);
                foreach (var referto in gimaService.GetNotifiche(gimaUserId, MilleECG.WebProxy))
                {
                    try
                    {
                        string acCode = string.Empty; string acDes = string.Empty;
                        // Each notification is handled as either RefertoDaCentraleDiRefertazione
                        // or RefertoDaCentraleConErrore; any other type makes the cast throw, and
                        // that notification is logged and skipped.
                        string measureType = referto is RefertoDaCentraleDiRefertazione ? ((RefertoDaCentraleDiRefertazione)referto).Measure_Type : ((RefertoDaCentraleConErrore)referto).Measure_Type;
                        // "ecg12" maps to 7167 and "abpm" to 7276. Any other type is logged and
                        // continue moves on to the next notification with nothing written.
                        switch (measureType)
                        {
                            case "ecg12":
                                acCode = "7167";
                                acDes = "ECG - da centrale di refertazione";
                                break;
                            case "abpm":
                                acCode = "7276";
                                acDes = "Holter pressorio - da centrale di refertazione";
                                break;
                            default:
                                LogHelper?.LogError("Tipo misuratore non gestito: " + measureType);
                                continue;
                        }


                        // Output goes to <Millewin dir>\Temp\Download\<doctor's codice
                        // fiscale>\gima_sarr; attachments go into its allegati subfolder.
                        string refertoDir = System.IO.Path.Combine(Utility.Tools.GetMillewinDir(), @"Temp\Download");
                        refertoDir = System.IO.Path.Combine(refertoDir, practitioner.CodiceFiscale + @"\gima_sarr");

                        if (referto is RefertoDaCentraleDiRefertazione)
                        {
                            // Only successful reports carry a file. GetFullPath resolves any ".."
                            // in Filename, and the prefix ends with a separator so a sibling such
                            // as "allegati2" does not match. For example "..\x.pdf" resolves to
                            // gima_sarr\x.pdf, fails the check, throws, and the notification is
                            // logged and skipped.
                            string allegatiDir = System.IO.Path.GetFullPath(System.IO.Path.Combine(refertoDir, @"allegati"));
                            string certificatoPathFilename = System.IO.Path.GetFullPath(System.IO.Path.Combine(allegatiDir, ((RefertoDaCentraleDiRefertazione)referto).Filename));
                            string allegatiDirPrefix = allegatiDir.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
                            if (!certificatoPathFilename.StartsWith(allegatiDirPrefix, StringComparison.OrdinalIgnoreCase))
                            {
                                throw new InvalidOperationException("Nome file allegato non valido: " + ((RefertoDaCentraleDiRefertazione)referto).Filename);
                            }
                            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(certificatoPathFilename));
                            // Invalid Base64 throws FormatException, which the per-notification
                            // catch logs.
                            System.IO.File.WriteAllBytes(certificatoPathFilename, Convert.FromBase64String(((RefertoDaCentraleDiRefertazione)referto).Content_Base64));
                        }

                        // The notification is turned into JSON and then into XML with root
                        // "Referto". The elements appended below become extra children of that
                        // root for the XSLT to read.
                        XmlDocument refertoXML = JsonConvert.DeserializeXmlNode(JsonConvert.SerializeObject(referto), "Referto");

                        IAccertamentoPrescrAdapter<Accertamento> accertamentoAdapter = new AccertamentoPrescrAdapter(ConnectionParams);

                        var newXMLElement = refertoXML.CreateElement("acCode");
                        newXMLElement.InnerText = acCode;
                        refertoXML.DocumentElement.AppendChild(newXMLElement);

                        newXMLElement = refertoXML.CreateElement("acDes");
                        newXMLElement.InnerText = acDes;
                        refertoXML.DocumentElement.AppendChild(newXMLElement);


                        // An earlier exam matches when its Risultato contains the notification's
                        // file ID: Parent_File_Id for reports and File_Id for errors. The first
                        // match wins.
                        List<Accertamento> acPrecedenti = accertamentoAdapter.GetAccertamentiEseguitiDalMedico(practitioner.IdMw.IdStr, new List<string> { acCode }, DateTime.Now.AddDays(giorniDaLeggere));
                        string fileId = referto is RefertoDaCentraleDiRefertazione ? ((RefertoDaCentraleDiRefertazione)referto).Parent_File_Id : ((RefertoDaCentraleConErrore)referto).File_Id;
                        Accertamento acCorrente = acPrecedenti?.Where(a => a.Risultato != null && a.Risultato.Contains(fileId)).FirstOrDefault();

                        string acId = string.Empty;

                        // With a matching exam, the row ID, patient ID and patient names come from
                        // the database.
                        if (acCorrente != null)
                        {
                            // The same IdMwUser(...).IdStr conversion is applied to row IDs in
                            // showRefertoGIMA; its result replaces #ID_REFERTO_MW later.
                            acId = new IdMwUser(acCorrente.Id).IdStr;
                            var newXMLElement1 = refertoXML.CreateElement("rowIdAccertamento");
                            newXMLElement1.InnerText = acId;
                            refertoXML.DocumentElement.AppendChild(newXMLElement1);

                            var newXMLElement2 = refertoXML.CreateElement("rowIdPaziente");
                            newXMLElement2.InnerText = acCorrente.IdPazienteMw.IdEsa;
                            refertoXML.DocumentElement.AppendChild(newXMLElement2);

                            IPatientAdapter<IPaziente> IpaAdap = new PazienteAdapter(ConnectionParams);
                            IPaziente paz = IpaAdap.GetPatientFromId(acCorrente.IdPazienteMw.IdStr);

                            var newXMLElement3 = refertoXML.CreateElement("nomePaziente");
                            newXMLElement3.InnerText = paz.Nome;
                            refertoXML.DocumentElement.AppendChild(newXMLElement3);

                            var newXMLElement4 = refertoXML.CreateElement("cognomePaziente");
                            newXMLElement4.InnerText = paz.Cognome;
                            refertoXML.DocumentElement.AppendChild(newXMLElement4);
                        }
                        else
                        {
                            // With no matching exam the patient comes from the notification. A
                            // 16-character Patient_Id is looked up as a codice fiscale; if none is
                            // found, idPat and both names become empty. Any other length is used
                            // directly as a patient ID.
                            string idPat = referto is RefertoDaCentraleDiRefertazione ? ((RefertoDaCentraleDiRefertazione)referto).Patient_Id : ((RefertoDaCentraleConErrore)referto).Patient_Id;
                            if (idPat.Length == 16)
                            {
                                IPatientAdapter<IPaziente> paAdapt = new PazienteAdapter(ConnectionParams);
                                // sappiamo che è un codice fiscale
                                var lstCF = new List<string> { idPat };
                                var lstPat = paAdapt.GetPatientFromCFLst(lstCF);
                                idPat = lstPat.Count > 0 ? lstPat[0].IdMw.IdEsa : string.Empty;
                                var newXMLElement3 = refertoXML.CreateElement("nomePaziente");
                                newXMLElement3.InnerText = lstPat.Count > 0 ? lstPat[0].Nome : string.Empty;
                                refertoXML.DocumentElement.AppendChild(newXMLElement3);

                                var newXMLElement4 = refertoXML.CreateElement("cognomePaziente");
                                newXMLElement4.InnerText = lstPat.Count > 0 ? lstPat[0].Cognome : string.Empty;
                                refertoXML.DocumentElement.AppendChild(newXMLElement4);
                            }
                            else
                            {
                                IPatientAdapter<IPaziente> paAdapt = new PazienteAdapter(ConnectionParams);
                                IPaziente paz = paAdapt.GetPatientFromId(new IdMwPatient(idPat).IdStr);
                                var newXMLElement3 = refertoXML.CreateElement("nomePaziente");
                                newXMLElement3.InnerText = paz.Nome;
                                refertoXML.DocumentElement.AppendChild(newXMLElement3);

                                var newXMLElement4 = refertoXML.CreateElement("cognomePaziente");
                                newXMLElement4.InnerText = paz.Cognome;
                                refertoXML.DocumentElement.AppendChild(newXMLElement4);

                            }
                            // On the codice fiscale path idPat now holds the found patient's
                            // IdEsa, or empty when none was found.
                            var newXMLElement5 = refertoXML.CreateElement("rowIdPaziente");
                            newXMLElement5.InnerText = new IdMwPatient(idPat).IdStr;
                            refertoXML.DocumentElement.AppendChild(newXMLElement5);

                        }

                        var newXMLElementABC = refertoXML.CreateElement("rowCFMedico");
                        newXMLElementABC.InnerText = practitioner.CodiceFiscale;
                        refertoXML.DocumentElement.AppendChild(newXMLElementABC);

                        // Parsing into XDocument and calling ToString rewrites the XML as indented
                        // text; invalid XML characters are then stripped before the transform.
                        string inputXML = XDocument.Parse(refertoXML.OuterXml).ToString();

                        inputXML = MilleUtils.RemoveXmlInvalidChar(inputXML);

                        var refXSLT = ManagerProxy.getInstance().XsltManager.getResource("TODO_GIMA_SARR_to_MW.xsl");
                        XmlDocument xmlOutDoc = new XmlDocument();

                        xmlOutDoc.LoadXml(MilleUtils.TransformXml(inputXML, refXSLT, ManagerProxy.getInstance().XmlResolver));

                        // The XSLT output may contain the placeholder #ID_REFERTO_MW; it becomes
                        // the matched row ID, or empty when no earlier exam matched. Assigning
                        // InnerXml re-parses the document.
                        xmlOutDoc.InnerXml = xmlOutDoc.InnerXml.Replace("#ID_REFERTO_MW", acId);

                        // The timestamp has one-second resolution, so the name goes through
                        // Tools.GetUniqueFilename before writing.
                        System.IO.File.WriteAllText(Tools.GetUniqueFilename(System.IO.Path.Combine(refertoDir, "GIMA_(" + DateTime.Now.ToString("ddMMyyyyhhmmss") + ").xml")), xmlOutDoc.InnerXml);

                        LogHelper?.LogResponse(xmlOutDoc.InnerXml, "GIMA_notifica", ".xml");

                    }
                    catch (Exception ex)
                    {
                        LogHelper?.LogError(ex.Message, ex);
                    }
                } 
            }
            catch (Exception ex)
            {
                LogHelper?.LogError(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns false when the result is empty or exactly "refertazione_in_corso", or when the
        /// exam does not have exactly one attachment. An exception is shown and logged but leaves
        /// the returned value as it was.
        /// </summary>
        private bool showRefertoGIMA(string pazienteId
            , IUser practitioner
            , string rowIdAccertamento
            , DBConnectionParams cnnPar)
        {
            bool retValue = true;

            try
            {
                IAccertamentoPrescrAdapter<Accertamento> accertamentoAdapter = new AccertamentoPrescrAdapter(cnnPar);
                Accertamento acc = accertamentoAdapter.GetAccertamentoByID(new IdMwUser(rowIdAccertamento).IdStr, new IdMwPatient(pazienteId).IdStr);

                // Here only an exact "refertazione_in_corso" counts as pending, while doEcgGIMA
                // uses Contains for the same text.
                if (string.IsNullOrEmpty(acc.Risultato) || acc.Risultato.Equals("refertazione_in_corso"))
                {
                    retValue = false;
                }
                else
                {
                    AllegatiAdapter allAdapter = new AllegatiAdapter(cnnPar);
                    List<Allegato> allegati = allAdapter.GetAllegatiByIDAccertamento(new IdMwPatient(pazienteId).IdStr, new IdMwUser(rowIdAccertamento).IdStr);
                    if (allegati.Count == 1)
                    {
                        // visualizzare le note
                        if (acc.Risultato.Contains("NOTA_MW"))
                        {
                            // The match is lazy and finds the first note only. '.' does not match
                            // line breaks, so a note spanning lines is not shown. For example
                            // "<!-- NOTA_MW:ok NOTA_MW -->" shows "ok ".
                            Match match1 = Regex.Match(acc.Risultato, @"<!-- NOTA_MW:(.*?)NOTA_MW -->");
                            if (match1.Success)
                            {
                                TopMostMessageBox.Show(match1.Groups[1].Value, "Nota sulla misurazione da dispositivo");
                            }

                        }

                        allegati[0].NomeDirectory = ".find.";
                        string pdfBase64 = LogicExtractor.GetAllegatoBase64(cnnPar, allegati[0]);



                        // Buttons default to Annulla alone. For 7166 and 7275, a Medico or
                        // Specialista also gets "Invia a Centrale" and "Crea certificato"; for
                        // 7274 they get "Crea certificato" only. For 7167 and 7276 they get "Crea
                        // certificato". Any other user type keeps only Annulla.
                        var buttonsToShow = new string[] { "Annulla" };
                        string pdfBase64Unsigned = string.Empty;
                        string file_id = string.Empty;
                        string note = string.Empty;
                        string xmlData = string.Empty;
                        if (acc.CodiceAccertamento.Equals("7166") || acc.CodiceAccertamento.Equals("7275") || acc.CodiceAccertamento.Equals("7274"))
                        {
                            if ((practitioner.Tipo == TipoUtente.Medico) || (practitioner.Tipo == TipoUtente.Specialista))
                            {
                                if (!acc.CodiceAccertamento.Equals("7274"))
                                {
                                    buttonsToShow = new string[] { "Invia a Centrale", "Crea certificato", "Annulla" };
                                }
                            }
                            if ((practitioner.Tipo == TipoUtente.Medico) || (practitioner.Tipo == TipoUtente.Specialista))
                            {
                                if (acc.CodiceAccertamento.Equals("7274"))
                                {
                                    buttonsToShow = new string[] { "Crea certificato", "Annulla" };
                                }
                            }
                            // For these codes the unsigned PDF, note, file ID and XML data are
                            // taken from the HTML in Risultato.
                            GIMAMethods.getDataFromHtml(acc.Risultato, out pdfBase64Unsigned, out note, out file_id, out xmlData);
                        }
                        else if (acc.CodiceAccertamento.Equals("7167") || acc.CodiceAccertamento.Equals("7276"))
                        {
                            if ((practitioner.Tipo == TipoUtente.Medico) || (practitioner.Tipo == TipoUtente.Specialista))
                            {
                                buttonsToShow = new string[] { "Crea certificato", "Annulla" };
                            }
                            // For 7167 and 7276 the XML data comes from the first stored value
                            // keyed by transaction_id for this exam, or stays empty when there is
                            // none.
                            var lstCartVirtual = new CartVirtualAdapter(cnnPar).GetValoreFromId(new MilleDbStorage(cnnPar), "prescrizione_accertamento", "transaction_id", acc.IdPazienteMw.IdStr, acc.Id, "");
                            if (lstCartVirtual.Count > 0)
                            {
                                xmlData = lstCartVirtual[0].valore;
                            }
                        }

                        // For codes outside both groups, the unsigned PDF, file ID, note and XML
                        // data are passed as empty strings.
                        GIMAMethods.showRefertoAndDoOperations(pdfBase64, file_id, pdfBase64Unsigned, xmlData, buttonsToShow, note, practitioner, new IdMwPatient(pazienteId), rowIdAccertamento, cnnPar, acc.CodiceAccertamento);

                    }
                    else
                    {
                        retValue = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "MilleDevice");
                LogHelper?.LogError(ex.Message, ex);
            }
            return retValue;
        }





        /// <summary>
        /// Returns the user only when it exists and the local password check passes; otherwise it
        /// throws, and the callers show and log that message. The check receives an empty IP
        /// address, and its errorMessage is not used.
        /// </summary>
        private static IUser VerifyCredential(string userIdEsa, string password)
        {
            IUser user;

            // Verifico le credenziali
            IdMwUser idUser = new IdMwUser(userIdEsa);

            // Creo l'istanza del lavoratore
            user = ((IUserAdapter<IUser>)new UserAdapter(ConnectionParams)).GetUserFromId(idUser.IdStr);
            if (user != null)
            {
                string ipAddress = string.Empty;
                bool mwPassword = DradeVia.DradeVia.VerifyPassword_LOCAL(user, ipAddress, password, out string errorMessage);

                if (!mwPassword)
                {
                    throw new Exception("Impossibile collegarsi alla base dati. Credenziali non valide.");
                }
            }
            else { throw new Exception("Attenzione: impossibile accedere ai dati."); }

            return user;
        }

    }
}
