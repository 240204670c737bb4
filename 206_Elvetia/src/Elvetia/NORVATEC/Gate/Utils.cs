/*
 * Static helpers for the prescription gate. The main path builds a print preview for a queued
 * prescription: XML is run through two XSL transforms, and the result is wrapped as base64 in a
 * printStream element. That element is saved back into the row's DataExt parameters and the
 * database. Other helpers warn the user about the paper type using the last printer recorded in
 * GlobalsNorvatec.UltimaStampa, read a registry flag, probe a web service URL and insert a new
 * queue entry through GlobalsNorvatec.BackEnd.
 */
using System;
using System.Collections.Generic;
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Microsoft.Win32;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.DematClient;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Diagnostics;

namespace Elvetia.NORVATEC.Gate
{
    public static class Utils
    {
        /// <summary>
        /// Gets the source XML from millewin for the row's patient and prescription, then delegates
        /// to the string overload; any exception, including one from the generation step, yields an
        /// empty string.
        /// </summary>
        public static string GetMemoPreview(QueueRow rowRicetta, string projectName, Elvetia.Millewin.Contract.IMillewin millewin)
        {
            try
            {
                string impegnativa = string.Empty;

                impegnativa = millewin.GeneraPublImpegnativaString(rowRicetta.PatientId, rowRicetta.PrescriptionId);
                return GetMemoPreview(rowRicetta, projectName, impegnativa);
            }
            catch (Exception) { return string.Empty; }

        }
        /// <summary>
        /// Runs two transforms in order: the input XML is first converted to an intermediate
        /// format, then to a fop document. Any failure at any step returns an empty string, so the
        /// caller cannot tell which step failed.
        /// </summary>
        public static string GetMemoPreview(QueueRow rowRicetta, string projectName, string impegnativa)
        {
            try
            {
                string anteprima = string.Empty;
                // Default stylesheets, looked up by name; projectName becomes part of the second
                // name.
                Type xslTypeImpegnativa = MilleUtils.GetXsl("MW_PUBL_IMPEGNATIVA_to_DEMAT_MELSARIX");
                Type xslTypeDemat = MilleUtils.GetXsl("DEMAT_" + projectName + "_to_PROMEMORIA");

                Eu.Teltaza.MilleCommons.Contract.IDemat demat = Demat_GetIstance(rowRicetta);
                // When a plugin instance is found, its stylesheets replace both defaults; the memo
                // stylesheet is chosen by the row's TipoImpegnativa parameter.
                if (demat != null)
                {
                    xslTypeImpegnativa = demat.GetXslForExternalPrescription();
                    xslTypeDemat = demat.GetXslForMemo(rowRicetta.DataExt.DecodeFromParamsXml().GetParameter("TipoImpegnativa"));
                }
                impegnativa = MilleUtils.TransformXml(impegnativa, xslTypeImpegnativa, ManagerProxy.getInstance().XmlResolver);
                ManagerProxy.getInstance().DebugLogManager.LogFile(impegnativa, "GestioneStudioPreview_xmlExternalPrescription.xml", true);

                // xslTypeDemat can be null here, whether it came from the plugin or from the name
                // lookup, and then a fixed fallback stylesheet is used.
                if (xslTypeDemat == null)
                {
                    xslTypeDemat = MilleUtils.GetXsl("DEMAT_MELSARIX_to_PROMEMORIA");
                }
                impegnativa = MilleUtils.TransformXml(impegnativa, xslTypeDemat, ManagerProxy.getInstance().XmlResolver);
                ManagerProxy.getInstance().DebugLogManager.LogFile(impegnativa, "GestioneStudioPreview_fop.xml", true);

                // The fop text is UTF-8 encoded and then base64 encoded, e.g. "<a/>" becomes
                // "PGEvPg==", so it can sit inside the value element without escaping.
                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(impegnativa);
                impegnativa = Convert.ToBase64String(buffer, 0, buffer.Length);
                anteprima = "<printStream><type>fop</type><value>" + impegnativa + "</value></printStream>";

                // DataExt is decoded, given the Anteprima parameter and re-encoded onto the row
                // object before the database write.
                Dictionary<string, Beans.Commons.QueueParameter> parameters = QueueParameterExtensionMethods.DecodeParameters(rowRicetta.DataExt);
                parameters.AddParameter("Anteprima", anteprima);
                rowRicetta.DataExt = parameters.EncodeParameters();

                // Only the DataExt column is updated. If this throws, the in-memory row already
                // holds the preview, but the method still returns an empty string.
                using (MilleBridge.Queue.AdoQueueDao dao = new MilleBridge.Queue.AdoQueueDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                {
                    dao.Update(rowRicetta, "DataExt");
                }
                return anteprima;
            }
            catch (Exception) { return string.Empty; }
        }
        /// <summary>
        /// Reads the plugin file name, assembly name and region from the row's DataExt and asks
        /// DEMAT_client for an instance from GlobalsNorvatec.PluginPathDir. Any exception is
        /// swallowed and null is returned, which makes GetMemoPreview use its default stylesheets.
        /// </summary>
        private static Eu.Teltaza.MilleCommons.Contract.IDemat Demat_GetIstance(QueueRow prescription)
        {
            Dictionary<string, Beans.Commons.QueueParameter> parameters = prescription.DataExt.DecodeParameters();
            string nomeFile = parameters.GetParameter("Progetto_filename");
            string percorsoDll = parameters.GetParameter("Progetto_assembly_name");
            string regione = parameters.GetParameter("Regione");
            Eu.Teltaza.MilleCommons.Contract.IDemat demat = null;
            try
            {
                demat = DEMAT_client.GetDematInstance(percorsoDll, nomeFile, GlobalsNorvatec.PluginPathDir, regione);

            }
            catch (Exception) { }
            return demat;
        }
        /// <summary>
        /// Shows the paper warning when no printer has been recorded yet, or when the same printer
        /// is used with a different paper type. Changing to another printer shows nothing. Example:
        /// last ("P1", false) then ("P1", true) warns about the red form, while ("P2", true) does
        /// not warn. In every case the current pair is recorded afterwards.
        /// </summary>
        internal static void VerificaUltimaStampa(string printer, bool isRicettaRossa)
        {
            if (GlobalsNorvatec.UltimaStampa.Key == printer || string.IsNullOrEmpty(GlobalsNorvatec.UltimaStampa.Key))
            {
                // The second empty-key test makes the very first print warn even when the default
                // stored Value already equals isRicettaRossa.
                if (GlobalsNorvatec.UltimaStampa.Value != isRicettaRossa || string.IsNullOrEmpty(GlobalsNorvatec.UltimaStampa.Key))
                {
                    string message = "Verificare che il tipo di carta nella stampante sia corretto.";
                    if (isRicettaRossa)
                    {
                        message = string.Format("Attenzione! {0}\r\n" + message, "Verrà effettuata una stampa su modulo ricetta rossa.");
                    }
                    else
                    {
                        message = string.Format("Attenzione! {0}\r\n" + message, "Verrà effettuata una stampa su carta bianca.");
                    }
                    TopMostMessageBox.Show(message, "Stampa ricetta", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            // Aggiorno le variabili relative all'ultima stampa
            GlobalsNorvatec.UltimaStampa = new KeyValuePair<string, bool>(printer, isRicettaRossa);
        }

        /// <summary>
        /// Plain UTF-8 encoding; GetBytes does not emit a byte order mark.
        /// </summary>
        public static byte[] ToBytesArray(string stringToConvert)
        {
            return new UTF8Encoding().GetBytes(stringToConvert);
        }

        /// <summary>
        /// Copies the list into an array and joins it, e.g. ["a","b"] with ";" gives "a;b". An
        /// empty list gives an empty string, while a null list or an empty separator throws
        /// ArgumentException.
        /// </summary>
        internal static string ToString(List<string> listOfStrings, string separator)
        {
            if (listOfStrings == null)
            {
                throw new ArgumentException("listOfString non può essere null.");
            }
            if (string.IsNullOrEmpty(separator))
            {
                throw new ArgumentException("Il parametro separator non può essere vuoto.");
            }
            string[] temp = new string[listOfStrings.Count];
            int i = 0;
            foreach (string item in listOfStrings)
            {
                temp[i] = item;
                i++;
            }
            return string.Join(separator, temp);
        }

        /// <summary>
        /// Returns an empty string only for a missing node; for element nodes XmlNode.Value is
        /// null, so that null is passed through.
        /// </summary>
        internal static string ValueNull(XmlNode xelement)
        {
            if (xelement == null)
                return string.Empty;
            return xelement.Value;
        }

        /// <summary>
        /// Opens the key under HKLM as writable. If the key is missing, appReg is null, the
        /// GetValue call throws inside the try, and false is returned without writing. If the value
        /// is missing, ToString throws, and the catch creates it as an empty string.
        /// </summary>
        internal static bool GestioneStudio_CollaboratoreStampaNonConcessi()
        {
            bool result = false;
            string appoggio = string.Empty;
            RegistryKey appReg = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza", true);
            try
            {
                appoggio = appReg.GetValue("GestioneStudio_CollaboratoreStampaNonConcessi").ToString();
                if (!string.IsNullOrEmpty(appoggio))
                {
                    // This is a substring test against the literal, so any lowercased value
                    // contained in "yes|si|1|true" counts as true.
                    result = "yes|si|1|true".Contains(appoggio.ToLower());
                }
            }
            catch (Exception)
            {
                if (appReg != null)
                {
                    appReg.SetValue("GestioneStudio_CollaboratoreStampaNonConcessi", "");
                }
            }
            return result;
        }

        /// <summary>
        /// When the requested family is not installed, GDI+ builds the Font with a substitute
        /// family, so a case-insensitive name match means the font exists.
        /// </summary>
        public static bool IsFontInstalled(string fontName)
        {
            using (Font testFont = new Font(fontName, 8))
                return 0 == string.Compare(
                    fontName,
                    testFont.Name,
                    StringComparison.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// Returns null for a null sequence. Items are appended through their string form, and a
        /// separator goes before an item only if the builder is non-empty. So ["", "b"] with ","
        /// gives "b", and [1,2,3] gives "1,2,3".
        /// </summary>
        public static String Flatten(System.Collections.IEnumerable elems, string separator)
        {
            if (elems == null)
                return null;
            StringBuilder sb = new StringBuilder();
            foreach (object o in elems)
            {
                if (sb.Length > 0)
                    sb.Append(separator);
                sb.Append(o);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Issues a request with a 30 second timeout and returns true only when the response status
        /// is OK. A non-OK status is thrown inside the try and handled by the general catch. Both
        /// catch branches fill errorMessage and trace it, then either wrap and rethrow or return
        /// false.
        /// </summary>
        public static bool ServiceExists(string url, bool throwExceptions, out string errorMessage)
        {
            try
            {
                errorMessage = string.Empty;
                HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;
                webRequest.Timeout = 30000; // 30 seconds
                using (HttpWebResponse response = webRequest.GetResponse() as HttpWebResponse)
                {
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        throw new Exception("Error locating web service");
                    }
                }
            }
            catch (WebException ex)
            {
                errorMessage = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex);
                Trace.TraceError(errorMessage);
                if (throwExceptions)
                {
                    throw new Exception(errorMessage, ex);
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("Error testing connection to web service at \"{0}\":\r\n{1}", url, ex);
                Trace.TraceError(errorMessage);
                if (throwExceptions)
                {
                    throw new Exception(errorMessage, ex);
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates a queue entry with fixed record type, status and subtype codes. PatientId goes
        /// into CertificateName and param into DataSend, and the blob is set only when one is
        /// given. Exceptions propagate unchanged to the caller.
        /// </summary>
        internal static void insert_prescription(string urData, byte[] blobData, IdMwUser UserId, string projectName, string PatientId, string PrescriptionId,
                    string param)
        {
            try
            {
                using (MilleBridge.Queue.QueueConsumerDao dao = new MilleBridge.Queue.QueueConsumerDao(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams()))
                {
                    QueueEntry entry = new QueueEntry();
                    entry.RecordType = "X";
                    entry.Status = "N";
                    entry.Subtype = "I";
                    entry.UserIdMw = UserId;
                    entry.Data = urData;
                    if (blobData != null)
                    {
                        entry.Blob = blobData;
                    }
                    entry.ProjectName = projectName;
                    entry.DataSend = param;
                    entry.CertificateName = PatientId;
                    entry.PrescriptionId = PrescriptionId;
                    entry = dao.Create(entry);
                }
            }
            catch (Exception) { throw; }
        }
    }
}
