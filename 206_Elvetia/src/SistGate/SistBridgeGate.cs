/*
 * Sends prescriptions through a back end that is loaded by reflection from an assembly beside the
 * executable and must implement INorvatecSist. Start creates that back end before calling
 * GateBase.Start, and SendPrescription relies on it being set. SendPrescription reads the user
 * codes and queue-row parameters and, unless the smart card is absent or the user opts out, asks
 * the back end for an IUP. It then records the outcome on the stored queue row through AdoQueueDao
 * and, on success, hands the row to the base sender. The emergency flag, its timestamp and the
 * failure counter are kept in param.Parameter, so a caller that reuses the same GateParameters
 * carries them from one call to the next.
 */
#region Usings

using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;
using System.Windows.Forms;
using System.Xml;
using Beans;
using Beans.Commons;
using MilleBridge.Queue;
using Utility;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Elvetia.NORVATEC.Contract;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Reflection;
using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Gate;

#endregion

namespace SistGate
{
    [ExcludeFromCodeCoverage]
	internal class SistBridgeGate : GateBase, IGate
    {
        #region private static fileds

        /// <summary>
        /// Logger shared by all instances; it is assigned once, in the static constructor at the
        /// end of the class.
        /// </summary>
        private static readonly ILog Log;

        #endregion

        #region private fields

        /// <summary>
        /// Set by Sist_CreateIstance during Start; SendPrescription calls it directly, so Start
        /// must have run first.
        /// </summary>
        private INorvatecSist _backEnd;

        #endregion

        #region overrides

        /// <summary>
        /// Avvio.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public override bool Start()
        {
            Log.Debug(REDCDI);
            // The back end is created before base.Start; if loading fails, the exception
            // propagates and base.Start is not reached.
            Sist_CreateIstance();
            Log.Debug(DOBXDH);
            return base.Start();
        }

        /// <summary>
        ///    Crea l'istanza SIST.
        /// </summary>
        private void Sist_CreateIstance()
        {
            Log.Debug(JMWUNA);
            try
            {
                // Checking the file first makes a missing assembly raise GDDHKK rather than a load
                // error; both end in the catch below.
                if (!File.Exists(Path.Combine(Application.StartupPath, THCYRR)))
                    throw new Exception(GDDHKK);

                var asembly = Assembly.LoadFile(Path.Combine(Application.StartupPath, THCYRR));
                // GetType returns null when NIVPWI is not in the assembly;
                // Activator.CreateInstance then throws, which also lands in the catch.
                var clientType = asembly.GetType(NIVPWI);
                // The "as" cast yields null when the loaded type does not implement INorvatecSist,
                // which is turned into an exception below.
                _backEnd = Activator.CreateInstance(clientType) as INorvatecSist;
                if (_backEnd == null)
                    throw new Exception(QPPRGZ);
            }
            catch (Exception ex)
            {
                // Each failure is reported to the debug message manager, to the log and in a modal
                // box, then rethrown wrapped with TAWWCQ, so Start fails as well.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(ZFSWTF, ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR);
                Log.Error(TAWWCQ, ex);
                MessageBox.Show(TAWWCQ, WPYKUD, MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new Exception(TAWWCQ, ex);
            }

            Log.Debug(YKXZDW);
        }

        /// <summary>
        /// Invio prescrizione.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public override string SendPrescription(QueueRow row, ref GateParameters param,
            bool invokeSendPresc = false, params String[] paramenters)
        {

            Log.Debug(YBUQTA);
            string medic = string.Empty;
            string cF = string.Empty;
            string cReg = string.Empty;
            string asl = string.Empty;
            string publNumber = string.Empty;
            string autForceSending = string.Empty;
            // sbloccaEmergenza skips the back-end request, sendToMWOnly is forwarded to the base
            // send, and sistResult marks a row whose existing IUP is reused.
            bool sbloccaEmergenza = false;
            bool sendToMWOnly = false;
            bool sistResult = false;
            // Expiry window for emergency mode in minutes; when file PKFLDR exists, its number
            // replaces the default 15.
            int tempoScadenzaCartaInMinuti = 15;

            try
            {
                // A value of the wrong type makes this cast throw, which ends in the outer catch
                // and an empty return.
                BackEndConnectionsParams backEndConnectionsParams =
                    (BackEndConnectionsParams)param.Parameter[PC_SA_BE_PARAMS];
                // Seeds the emergency flag, its timestamp and the consecutive-failure counter
                // under KCEXAE on first use; later calls keep the values already stored.
                if (!param.Parameter.ContainsKey(PC_SA_SMART_CARD))
                    param.Parameter.Add(PC_SA_SMART_CARD, false);
                if (!param.Parameter.ContainsKey(PC_SA_TIME_STAMP))
                    param.Parameter.Add(PC_SA_TIME_STAMP, DateTime.Now);
                if (!param.Parameter.ContainsKey(KCEXAE))
                    param.Parameter.Add(KCEXAE, 0);
                // Convert.ToInt16 throws on text that is not a whole number in the Int16 range, so
                // a bad file aborts the whole send through the outer catch.
                if (File.Exists(PKFLDR))
                    tempoScadenzaCartaInMinuti = Convert.ToInt16(File.ReadAllText(PKFLDR));
                // Current User
                var millewin = (IMillewin)param.Parameter[GEZKCK];
                // The current user must be an INorvatecUser, otherwise the cast throws.
                medic = ((INorvatecUser)millewin.User).CodiceFiscale;
                cReg = ((INorvatecUser)millewin.User).CodiceRegionale;
                asl = ((INorvatecUser)millewin.User).CodiceAsl;
                // The publication number and CODICE_FISCALE_PZ come from the encoded parameters in
                // the row's DataExt.
                var parameters = QueueParameterExtensionMethods.DecodeParameters(row.DataExt);
                publNumber = QueueParameterExtensionMethods.GetParameter(parameters, Beans.Common.NORVATEC.NorvatecImpegnativa.PUBL_NUMBER);
                cF = QueueParameterExtensionMethods.GetParameter(parameters, Beans.Common.NORVATEC.NorvatecImpegnativa.CODICE_FISCALE_PZ);
                //smart card assente
                if (_backEnd.SmartCardAssente())
                {
                    sbloccaEmergenza = true; // la prescrizione andrà su Millewin, senza confermarla su Tessera Sanitaria
                }
                // result stays empty on success; any text in it sends the row down the failure
                // branch further on.
                string result = string.Empty;
                try
                {
                    // Skipped when the smart card is absent, so no IUP is requested and the row
                    // continues with an empty IUP.
                    if (autForceSending == string.Empty && !sbloccaEmergenza)
                    {
                        string impegnativa = string.Empty;
                        //ricerca della impenativa
                        if ((bool)param.Parameter[PC_SA_SMART_CARD])
                        {
                            // Emergency mode lapses after the expiry window: with the default 15,
                            // a flag set 20 minutes ago is reset before the back end is called.
                            if ((DateTime.Now - (DateTime)param.Parameter[PC_SA_TIME_STAMP]).TotalMinutes > tempoScadenzaCartaInMinuti)
                                param.Parameter[PC_SA_SMART_CARD] = false;
                        }
                        // An impegnativa carried in the row under IMPEGNATIVA_BASE64, converted
                        // with esa2string, is used in preference to fetching one from the back end
                        // by publication number and patient code.
                        if (parameters.ContainsKey(Beans.Common.NORVATEC.NorvatecImpegnativa.IMPEGNATIVA_BASE64))
                            impegnativa =
                                QueueParameterExtensionMethods.GetParameter(parameters,
                                        Beans.Common.NORVATEC.NorvatecImpegnativa.IMPEGNATIVA_BASE64)
                                    .esa2string();
                        else
                            impegnativa = _backEnd.GetPublImpegnativa(publNumber, cF, param.Parameter[GEZKCK]);

                        var xmlResult = new XmlDocument();
                        // With no resolver, external entities and DTDs are not fetched while
                        // parsing.
                        xmlResult.XmlResolver = null;
                        xmlResult.LoadXml(impegnativa);
                        // A document without the ERZLYT node throws FZSXSH, which the inner catch
                        // recognises by its message and later records as Uploaded.
                        if (xmlResult.SelectSingleNode(ERZLYT) == null)
                            throw new Exception(FZSXSH);

                        // A row that already holds a 13-character IUP keeps it; the back end is
                        // still called with sistResult true, and an empty reply sets sendToMWOnly.
                        if (!String.IsNullOrEmpty(row.Iup) && row.Iup.Length == 13)
                        {
                            autForceSending = row.Iup;
                            sistResult = true;
                            if (string.IsNullOrEmpty(_backEnd.GetIupFromSist(impegnativa, String.Empty, medic, cReg, asl, true, sistResult)))
                            {
                                sendToMWOnly = true;
                            }
                        }
                        else
                        {
                            Log.Debug("confirm prescription on backend");
                            // Otherwise the IUP comes from the back end, which is given the
                            // current emergency flag.
                            autForceSending = _backEnd.GetIupFromSist(impegnativa, String.Empty, medic, cReg, asl,
                                        (bool)param.Parameter[PC_SA_SMART_CARD], sistResult);
                            Log.Debug("result confirm prescription on backend");
                        }

                    }
                }
                catch ( Exception ex)
                {
                    // Inner failures become result text instead of propagating; only the branches
                    // below change that text.
                    result = ex.Message;
                    // A SecurityException deletes the two files named from LYLZLD, the doctor's
                    // code and a suffix, and keeps the message as failure text.
                    if (ex is SecurityException)
                    {
                        // il certificato può aver subito delle variazioni: solo in questo caso lo cancello
                        File.Delete(LYLZLD + medic + PYZVIH);
                        File.Delete(LYLZLD + medic + DRSSBI);
                    }
                    else if (ex.Message == FZSXSH)
                    {
                        result = FZSXSH;
                    }
                    else if (
                        DialogResult.Yes == TopMostMessageBox.Show(
                            String.Format(HQVCOR, ex.Message, ZMBHGB),
                            HJWKNE, MessageBoxButtons.YesNo))
                    {
                        // Reached when the user answers Yes to the HQVCOR prompt for any other
                        // error: clearing result lets the send continue without an IUP, whereas No
                        // keeps the message as failure text.
                        result = String.Empty;
                        sbloccaEmergenza = true;
                    }
                }
                if (result.Equals(String.Empty))
                {
                    // Failure counting applies only when no existing IUP was reused.
                    if (!sistResult)
                    {
                        // A reply starting with UGQVGB counts as a failed attempt: the counter
                        // rises, and on the third consecutive one (3 > 2) the emergency flag is
                        // set, keeping the earlier timestamp if the flag was already on.
                        if (!String.IsNullOrEmpty(autForceSending) && autForceSending.Substring(0, 1).Equals(UGQVGB))
                        {
                            result = string.Empty;                                                 // in questo caso non devo sbloccare l'emergenza
                            param.Parameter[KCEXAE] = ((int)param.Parameter[KCEXAE]) + 1;          // aggiorno il numero di tentativi falliti
                            if ((int)param.Parameter[KCEXAE] > 2)                                  // dopo 3 tentativi consecutivi falliti, sblocco l'emergenza
                            {
                                if (!(bool)param.Parameter[PC_SA_SMART_CARD])
                                    param.Parameter[PC_SA_TIME_STAMP] = DateTime.Now;
                                param.Parameter[PC_SA_SMART_CARD] = true;                            // loc. emergenza
                            }
                        }
                        else
                        {
                            // Any other reply, including an empty one, ends emergency mode and
                            // resets the counter to 0.
                            param.Parameter[PC_SA_SMART_CARD] = false;
                            param.Parameter[KCEXAE] = 0;
                        }
                    }
                    using (var queueDao =
                        new AdoQueueDao(backEndConnectionsParams.CloneToDbConnectionParams()))
                    {
                        // The stored row is reloaded by Id, updated with the IUP and note, and
                        // written back with Push.
                        var qRows = queueDao.FindById(row.Id);

                        qRows.Iup = autForceSending;

                        // Note choice: an empty IUP outside emergency gives
                        // Note_CONNESSIONE_PERSA, emergency appends DCOFYU to the existing note,
                        // and otherwise the note is FJVIWM followed by the IUP.
                        if (autForceSending == string.Empty && !(bool)param.Parameter[PC_SA_SMART_CARD])   //loc. emergenza
                            qRows.Note = Note_CONNESSIONE_PERSA;
                        else if ((bool)param.Parameter[PC_SA_SMART_CARD])
                            qRows.Note = qRows.Note + DCOFYU;
                        else qRows.Note = FJVIWM + autForceSending;

                        queueDao.Push(qRows);
                        row.Iup = autForceSending; // Fast IUP

                    }
                    // An empty IUP only sets sendToMWOnly; a non-empty one is written into the
                    // print buffer and, through AddIupToDataExt, into DataExt before the base
                    // send.
                    if (String.IsNullOrEmpty(autForceSending))
                        sendToMWOnly = true; // loc.emergenza or CONNESSIONE PERSA
                    else
                    {

                        row.PrintBuffer = MilleUtils.SetIupPrintBuffer(autForceSending, row.PrintBuffer);
                        row.PrintBuffer = MwPrint.GetPrintStreamValue(row.PrintBuffer);
                        row.DataExt = AddIupToDataExt(autForceSending, row.DataExt);
                    }
                    // The base implementation performs the send and receives medic, cReg and asl
                    // as extra parameters.
                    base.SendPrescription(row, ref param, sendToMWOnly, "", medic, cReg, asl);
                }
                else
                {
                    using (var queueDao =
                        new AdoQueueDao(backEndConnectionsParams.CloneToDbConnectionParams()))
                    {
                        var qRows = queueDao.FindById(row.Id);
                        // FZSXSH failures are marked Uploaded with note NEJKAP; any other failure
                        // is marked Faild with EILATE plus the error text.
                        if (result.Contains(FZSXSH))
                        {
                            qRows.Note = NEJKAP;
                            qRows.Status = PrescriptionStatus.Uploaded;
                        }
                        else
                        {
                            qRows.Status = PrescriptionStatus.Faild;
                            qRows.Note = EILATE + result;
                        }

                        qRows.TimeLast = DateTime.Now;
                        queueDao.Push(qRows);
                        SetStatusOrder(qRows.Id, string.Empty);
                        
                    }
                }
                // Returns whatever IUP was obtained or reused, possibly empty; errors caught by
                // the outer handler return an empty string.
                return autForceSending;

            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(OVUYKI, ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.ERROR);
                Log.Error(ex);
                return String.Empty;
            }
            finally
            {
                Log.Debug(ETOSXH);
            }
        }

        /// <summary>
        /// Appends an element ZGPQFE holding the IUP, with attribute PYBUSI set to IVYTAK, to the
        /// root of DataExt; text lacking SSMDTT, or text that fails to parse as XML, is returned
        /// unchanged.
        /// </summary>
        private string AddIupToDataExt(string result, string DataExt)
        {
            Log.Debug(DXVYQI);
            try
            {
                if (!DataExt.Contains(SSMDTT))
                    return DataExt;

                XmlDocument dataExtDoc = new XmlDocument();
                dataExtDoc.XmlResolver = null;
                dataExtDoc.LoadXml(DataExt);
                XmlElement el = dataExtDoc.CreateElement(ZGPQFE);
                el.InnerText = result;
                XmlAttribute atr = dataExtDoc.CreateAttribute(PYBUSI);
                atr.Value = IVYTAK;
                el.Attributes.Append(atr);
                dataExtDoc.DocumentElement.AppendChild(el);
                return dataExtDoc.InnerXml;
            }
            catch (Exception)
            {
                return DataExt;
            }
            finally
            {
                Log.Debug(RWVZQX);
            }
        }
        #endregion
        /// <summary>
        /// Runs once before the class is first used, so Log is ready for Start and for every later
        /// call.
        /// </summary>
        static SistBridgeGate()
        {
            Log = LogManager.GetLogger(typeof(SistBridgeGate));
        }
    }
    
}
