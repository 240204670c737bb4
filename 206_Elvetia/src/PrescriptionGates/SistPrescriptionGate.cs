/*
 * Sends a queued prescription through a signing component, gets an IUP for it, and then hands the
 * row to the base gate. Start loads NORVATEC.Sist.dll and creates its Sist.EmiErog type.
 * SendPrescription then asks that instance about the smart card, the publication XML and the IUP.
 * An absence counter, a start time and a PRINTCLIENT_ASSENTE flag are kept in gateParam.Parameter,
 * so they carry over to later calls that get the same gateParam. Outcomes are written back to the
 * stored queue row through AdoQueueDao. Start must run before SendPrescription, because _pdssist
 * is assigned only there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elvetia.Common.Utilities;
using System.Xml;
using Elvetia.Millewin.Contract;
using System.Windows.Forms;
using Utility;
using Eu.Teltaza.MilleCommons.Utility;
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.IO;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Gate;
using System.Reflection;

namespace PrescriptionGates
{
    class SistPrescriptionGate : Elvetia.NORVATEC.Gate.NorvatecGate
    {
        private static log4net.ILog _logger = log4net.LogManager.GetLogger(typeof(SistPrescriptionGate));
        /// <summary>
        /// Assigned only by Sist_CreateIstance during Start; SendPrescription dereferences it
        /// without a check.
        /// </summary>
        private INorvatecSist _pdssist;

        public SistPrescriptionGate()
            : base()
        {
        }

        /// <summary>
        /// If loading the signing component fails, the rethrown exception propagates and base.Start
        /// is never reached.
        /// </summary>
        public override bool Start()
        {
            _logger.Debug("Start : BEGIN");
            this.Sist_CreateIstance();
            _logger.Debug("Start : END");
            return base.Start();

        }

        /// <summary>
        /// Loads the DLL from the application folder by file path, looks up the type Sist.EmiErog
        /// and casts a new instance of it to INorvatecSist. A missing file, an unresolved type (a
        /// null type makes CreateInstance throw) or a failed cast all end in the catch block. That
        /// block logs, shows a message box and rethrows a wrapped exception, so startup stops.
        /// </summary>
        private void Sist_CreateIstance()
        {
            _logger.Debug("Sist_CreateIstance : BEGIN");
            try
            {
                if (!File.Exists(Path.Combine(Application.StartupPath, "NORVATEC.Sist.dll")))
                    throw new Exception("File non presente : ");

                Type type = Assembly.LoadFile(Path.Combine(Application.StartupPath, "NORVATEC.Sist.dll")).GetType("Sist.EmiErog");
                // The as cast yields null instead of throwing when the type does not implement
                // INorvatecSist, which is why null is checked next.
                _pdssist = Activator.CreateInstance(type) as INorvatecSist;
                if (_pdssist == null)
                    throw new Exception("Errore in caricamento dll di Sist");
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("NorvatecGenerico", ex.Message);
                _logger.Error("Sist_CreateIstance", ex);
                MessageBox.Show("E' stato rilevato un errore nell'interazione con la procedura di firma" + Environment.NewLine + "L'applicazione verra' chiusa, contattare il supporto tecnico ", "Informazione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new Exception("Sist_CreateIstance", ex);
            }
            _logger.Debug("Sist_CreateIstance : END");

        }

        /// <summary>
        /// Returns the IUP set on the row, or an empty string when none was obtained or when an
        /// exception reaches the outer catch. Signing errors are recorded on the queue row and not
        /// thrown.
        /// </summary>
        public override string SendPrescription(QueueRow row, ref GateParameters gateParam, bool printDelayed = false, params string[] paramenters)
        {
            _logger.Debug("SendPrescription : BEGIN");

            string codFiscale = string.Empty;
            string codRegione = string.Empty;
            string strruolo = string.Empty;
            string numEsenzione = string.Empty;
            string codAsl = string.Empty;
            string strIup = string.Empty;
            bool smartCardAssente = false;
            bool ricovero = false;
            bool printClientFromSMSServer = false;
            // Minutes after which an active PRINTCLIENT_ASSENTE state expires. The default is 15,
            // which a text file can replace; content that is not numeric makes Convert.ToInt16
            // throw, and the method then returns empty.
            int minGestioneAssenza = 15;
            bool printedBySmsServer = row.PrintedBySender;
            try
            {
                BackEndConnectionsParams mainConn = (BackEndConnectionsParams)gateParam.Parameter["BackEndConnectionsParams"];

                // Each entry is added only when missing, so state from earlier calls survives.
                // PRINTCLIENT_ASSENTE is the absence flag, START_ASSENTE is when it was last
                // switched on, and CONT_ASSENTE counts consecutive IUPs starting with A.
                if (!gateParam.Parameter.ContainsKey("PRINTCLIENT_ASSENTE"))
                    gateParam.Parameter.Add("PRINTCLIENT_ASSENTE", false);
                if (!gateParam.Parameter.ContainsKey("START_ASSENTE"))
                    gateParam.Parameter.Add("START_ASSENTE", DateTime.Now);

                if (!gateParam.Parameter.ContainsKey("CONT_ASSENTE"))
                    gateParam.Parameter.Add("CONT_ASSENTE", 0);

                if (File.Exists(@"c:\temp\Config\minutiGestioneAssenza.txt"))
                    minGestioneAssenza = Convert.ToInt16(File.ReadAllText(@"c:\temp\Config\minutiGestioneAssenza.txt"));

                IMillewin itf = (IMillewin)gateParam.Parameter["WINMED"];
                codFiscale = ((INorvatecUser)itf.User).CodiceFiscale;
                codRegione = ((INorvatecUser)itf.User).CodiceRegionale;
                codAsl = ((INorvatecUser)itf.User).CodiceAsl;
                Dictionary<string, QueueParameter> parameters = row.DataExt.DecodeParameters();
                numEsenzione = parameters.GetParameter("Numero Esenzione");
                strruolo = parameters.GetParameter("Ruolo Utente");

                // With the card absent, the signing block below is skipped and strIup stays empty.
                if (_pdssist.SmartCardAssente())
                    smartCardAssente = true;

                string errore = string.Empty;
                try
                {
                    if (strIup == string.Empty && !smartCardAssente)
                    {
                        string strIupPub = string.Empty;

                        if ((bool)gateParam.Parameter["PRINTCLIENT_ASSENTE"])
                        {
                            // Expiry check. For example, if the flag was set at 10:00 and the
                            // default of 15 applies, a call at 10:16 clears it; the counter is not
                            // reset here.
                            if ((DateTime.Now - (DateTime)gateParam.Parameter["START_ASSENTE"]).TotalMinutes > minGestioneAssenza)
                            {
                                gateParam.Parameter["PRINTCLIENT_ASSENTE"] = false;
                            }
                        }

                        // A publication already carried in the row parameters is preferred,
                        // converted with esa2string; otherwise the component builds one.
                        if (parameters.ContainsKey("Impegnativa"))
                            strIupPub = parameters.GetParameter("Impegnativa").esa2string();
                        else
                            strIupPub = _pdssist.GetPublImpegnativa(numEsenzione, strruolo, gateParam.Parameter["WINMED"]);

                        XmlDocument xmlpub = new XmlDocument();
                        xmlpub.LoadXml(strIupPub);

                        // The publication must contain Impt/PI/IUP/CodiceIup; the throw lands in
                        // the inner catch and becomes the error text.
                        if (xmlpub.SelectSingleNode("Impt/PI/IUP/CodiceIup") == null)
                            throw new Exception("L'operazione di firma non è andata a buon fine");

                        //Vefica se la ricetta e' di tipo ricovero
                        if (!string.IsNullOrEmpty(row.Iup) && row.Iup.Length == 13)
                        {
                            strIup = row.Iup;
                            ricovero = true;

                            if (string.IsNullOrEmpty(_pdssist.GetIupFromSist(strIupPub, string.Empty, codFiscale, codRegione, codAsl, true, ricovero)))
                            {
                                printClientFromSMSServer = true;
                            }
                        }
                        else
                        {
                            _logger.Debug("SEgnarsi tempo");
                            // The current absence flag is passed through to the component.
                            strIup = _pdssist.GetIupFromSist(strIupPub, string.Empty, codFiscale, codRegione, codAsl, (bool)gateParam.Parameter["PRINTCLIENT_ASSENTE"], ricovero);
                            _logger.Debug("GetIupFromSist dopo il tempo");
                        }

                    }
                }
                catch (Exception ex)
                {
                    // There are four outcomes. A SecurityException deletes the two files named
                    // from the fiscal code and keeps the error. The known service-unavailable
                    // message is replaced with a shorter text. Any other error asks the user: Yes
                    // clears the error and marks the card absent, so the row proceeds without an
                    // IUP, while No keeps the error.
                    errore = ex.Message;
                    if (ex is System.Security.SecurityException)
                    {
                        File.Delete(@"c:/temp/Config/CodFiscaleMedico.inf" + codFiscale + ".iup");
                        File.Delete(@"c:/temp/Config/CodFiscaleMedico.inf" + codFiscale + ".psf");
                    }
                    else if (ex.Message == "ERRORE NEL COMPONENTE DI COMUNICAZIONE: SERVIZIO NON DISPONIBILE - ERRORE NEL COMPONENTE DI COMUNICAZIONE: SERVIZIO NON DISPONIBILE")
                    {
                        errore = "Servizio Server IUP non disponibile";
                    }
                    else if (Eu.Teltaza.MilleCommons.Utility.TopMostMessageBox.Show(string.Format("L'operazione di firma non è andata a buon fine e ha generato il seguente messaggio:\n {0}\nVuoi continuare lo stesso a generare la ricetta?", ex.Message), "Informazione", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        errore = string.Empty;
                        smartCardAssente = true;
                    }
                }
                if (errore.Equals(string.Empty))
                {
                    // Ricovero rows leave the absence counter and flag untouched.
                    if (!ricovero)
                    {
                        // An IUP starting with A increments the counter, and the third in a row (3
                        // > 2) turns absence mode on. START_ASSENTE is stamped only on the
                        // transition from off, so the expiry window runs from the first switch.
                        // Any other result, including an empty IUP, resets both flag and counter.
                        if (!string.IsNullOrEmpty(strIup) && strIup.Substring(0, 1).Equals("A"))
                        {
                            errore = string.Empty;
                            gateParam.Parameter["CONT_ASSENTE"] = (int)gateParam.Parameter["CONT_ASSENTE"] + 1;

                            if ((int)gateParam.Parameter["CONT_ASSENTE"] > 2)
                            {
                                if (!(bool)gateParam.Parameter["PRINTCLIENT_ASSENTE"])
                                    gateParam.Parameter["START_ASSENTE"] = DateTime.Now;

                                gateParam.Parameter["PRINTCLIENT_ASSENTE"] = true;
                            }
                        }
                        else
                        {
                            gateParam.Parameter["PRINTCLIENT_ASSENTE"] = false;
                            gateParam.Parameter["CONT_ASSENTE"] = 0;
                        }
                    }
                    // The row is reloaded by Id so that the note and IUP are written to the stored
                    // record; the in-memory row gets the same IUP for the base call.
                    using (var adoDao = new MilleBridge.Queue.AdoQueueDao(mainConn.CloneToDbConnectionParams()))
                    {
                        QueueRow tmpRow = adoDao.FindById(row.Id);
                        tmpRow.Iup = strIup;
                        row.Iup = strIup;
                        //Scrive su note la ricetta
                        if (strIup == string.Empty && !(bool)gateParam.Parameter["PRINTCLIENT_ASSENTE"])
                        {
                            tmpRow.Note = "IUP NON ASSEGNATA";
                        }
                        else
                        {
                            // In absence mode the marker is appended to the existing note, even
                            // when strIup is empty.
                            if ((bool)gateParam.Parameter["PRINTCLIENT_ASSENTE"])
                                tmpRow.Note = tmpRow.Note + "/Impegnativa";
                            else
                                tmpRow.Note = "IUP: " + strIup;
                        }
                        adoDao.Push(tmpRow);
                    }

                    // Without an IUP the base gate is told to print through the SMS server. With
                    // one, the IUP is put into the print buffer, the buffer is converted by
                    // GetPrintStreamValue, and the IUP is added to DataExt.
                    if (string.IsNullOrEmpty(strIup))
                    {
                        printClientFromSMSServer = true;
                    }
                    else
                    {
                        row.PrintBuffer = MilleUtils.SetIupPrintBuffer(strIup, row.PrintBuffer);
                        row.PrintBuffer = MwPrint.GetPrintStreamValue(row.PrintBuffer);
                        row.DataExt = SetImpegnativaDataExt(strIup, row.DataExt);
                    }
                    // printClientFromSMSServer fills the base printDelayed argument; the user's
                    // fiscal, regional and ASL codes follow an empty first extra parameter.
                    base.SendPrescription(row, ref gateParam, printClientFromSMSServer, "", codFiscale, codRegione, codAsl);
                }
                else
                {
                    // On error the stored row gets status Error, a note and TimeLast, and
                    // QueueCallback is raised with its Id. The base gate is not called, and strIup
                    // is still returned.
                    using (var adoDao = new MilleBridge.Queue.AdoQueueDao(mainConn.CloneToDbConnectionParams()))
                    {
                        QueueRow tmpRow = adoDao.FindById(row.Id);
                        // Error text containing Tessera non presente gets a fixed note instead of
                        // the raw message.
                        if (errore.Contains("Tessera non presente"))
                        {
                            tmpRow.Note = "Tessera non valida";
                            tmpRow.Status = PrescriptionStatus.Error;
                        }
                        else
                        {
                            tmpRow.Status = PrescriptionStatus.Error;
                            tmpRow.Note = "L'operazione di firma non e' andata a buon fine : " + errore;
                        }
                        tmpRow.TimeLast = DateTime.Now;
                        adoDao.Push(tmpRow);
                        this.QueueCallback(tmpRow.Id);
                    }
                }
                return strIup;
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("NorvatecGenerico", ex.Message);
                _logger.Error(ex);
                return string.Empty;
            }
            finally
            {
                _logger.Debug("SendPrescription : END");
            }

        }


        /// <summary>
        /// Appends an Impegnativa element with Tipo="Regionale" and the IUP as text, as the last
        /// child of the root, and returns the reserialised XML. For example,
        /// &lt;prescrizione&gt;&lt;a/&gt;&lt;/prescrizione&gt; with IUP X becomes
        /// &lt;prescrizione&gt;&lt;a/&gt;&lt;Impegnativa
        /// Tipo="Regionale"&gt;X&lt;/Impegnativa&gt;&lt;/prescrizione&gt;. DataExt without a
        /// closing prescrizione tag, or that fails to parse, comes back unchanged.
        /// </summary>
        private string SetImpegnativaDataExt(string iup, string dataExt)
        {
            _logger.Debug("SetImpegnativaDataExt : BEGIN");

            try
            {
                if (!dataExt.Contains("</prescrizione>"))
                {
                    return dataExt;
                }
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(dataExt);

                XmlElement newElem = doc.CreateElement("Impegnativa");
                newElem.InnerText = iup;
                XmlAttribute newAttr = doc.CreateAttribute("Tipo");
                newAttr.Value = "Regionale";
                newElem.Attributes.Append(newAttr);
                doc.DocumentElement.AppendChild(newElem);

                return doc.InnerXml;
            }
            catch (Exception e)
            {
                return dataExt;
            }
            finally
            {
                _logger.Debug("SetImpegnativaDataExt : END");
            }
        }


    }
}
