/*
 * Exports a patient's data to a folder on disk. A caller lists a user's patients with GetPazienti,
 * loads each full record with GetPaziente, writes its JSON with Paziente, then writes its files
 * with PazienteAllegati. PazienteAllegati copies attachment files found in the image directories
 * named in the registry, rebuilds certificate documents from stored text by checking their leading
 * bytes, writes a map from certificate Id to file name, then zips the allegati folder and deletes
 * it. CreaRiferimentoTecainiCoM and CreaRiferimentoAccertamenti write reference JSON files of
 * exemptions and exam code mappings. The region code and prefix read once in the constructor feed
 * the exam mapping.
 */
namespace PatientExport
{
    using Beans;
    using Beans.Interface;
    using MilleBridge;
    using MilleBridge.Adapter.Interface;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using Utility;

    internal class PatientExporter
    {
        // Logger per i messaggi di log
        private log4net.ILog m_log;
        private DBConnectionParams m_paramsDb;
        private IPatientAdapter<IPazienteBase> m_GetPazientiAdapter;
        private IPatientAdapter<PazienteMW> m_GetPazienteAdapter;
        private IEsenzioniAdapter<IEsenzioneBase> m_GetEsenzioniAdapter;
        private IAccertamentoAdapter<Accertamento> m_GetAccertamentoAdapter;
        private CryptoAttachment m_CryptoAttachment;
        /// <summary>
        /// Derived from m_codRegione in the constructor; CreaRiferimentoAccertamenti strips this
        /// many leading characters from each untranscoded exam Id.
        /// </summary>
        private string m_PrefissoRegione;
        /// <summary>
        /// Read once from the database in the constructor and passed to GetTranscode; it stays null
        /// if that lookup threw.
        /// </summary>
        private string m_codRegione;
        private IAllegatiAdapter<Allegato> m_AllegatiAdapter;
        /// <summary>
        /// Used only by DecodeBase64 to turn the stripped certificate payload into bytes.
        /// </summary>
        private LzoWrapper m_lzoWrapper;

        // Classe costruttore
        internal PatientExporter(DBConnectionParams paramsDb)
        {
            m_log = log4net.LogManager.GetLogger(typeof(PatientExporter));
            this.m_lzoWrapper = new LzoWrapper();
            this.m_paramsDb = paramsDb;                                    
            this.m_GetPazientiAdapter = new MilleBridge.Adapter.PazienteBaseAdapter(paramsDb);
            this.m_GetPazienteAdapter = new MilleBridge.Adapter.PazienteMwAdapter(paramsDb);
            this.m_CryptoAttachment = new CryptoAttachment();
            this.m_GetEsenzioniAdapter = new MilleBridge.Adapter.EsenzioniAdapter(paramsDb);
            this.m_GetAccertamentoAdapter = new MilleBridge.Adapter.AccertamentoAdapter(paramsDb);
            this.m_AllegatiAdapter = new MilleBridge.Adapter.AllegatiAdapter(paramsDb);

            // A failing region lookup is only logged, so the exporter is still built, and the
            // region fields are left null.
            try
            {
                using (var theDb = new MilleDbStorage( paramsDb))
                {
                    m_codRegione = theDb.GetRecuperaCodiceRegione();
                    this.m_PrefissoRegione = Utils.GetPrefissoRegione(m_codRegione);
                }
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
            }
        }

        internal List<IPazienteBase> GetPazienti(IUser user)
        {
            // Patients are looked up by the string form of the user's IdMw, so user and user.IdMw
            // must be non-null.
            return this.m_GetPazientiAdapter.GetPatientFromIdUser(user.IdMw.IdStr);
        }

        internal PazienteMW GetPaziente(IPazienteBase patient)
        {

            // Both checks run before the adapter call, so a missing patient or Id fails with a
            // plain Exception rather than a failed database lookup.
            if (patient == null)
            {
                throw new Exception("Patient non valorizzato;");
            }
            if (patient.IdMw == null)
            {
                throw new Exception("IDMW nullo");
            }

            return m_GetPazienteAdapter.GetPatientFromId(patient.IdMw.IdStr);
        }

        internal void Paziente(PazienteMW patient, string sFolder)
        {
            // Creo cartella paziente
            if (!Directory.Exists(sFolder))
            {
                Directory.CreateDirectory(sFolder);
            }
            // The codice fiscale names the file when present; otherwise a new GUID is used, so
            // patients without one never share a file name. WriteAllText replaces an existing file
            // of the same name.
            string sFileAnagrafica = null;
            if (!string.IsNullOrWhiteSpace(patient.CodiceFiscale))
            {
                sFileAnagrafica = Path.Combine(sFolder, "anagrafica_" + patient.CodiceFiscale + ".json");
            }
            else
            {
                sFileAnagrafica = Path.Combine(sFolder, "anagrafica_" + Guid.NewGuid().ToString() + ".json");
            }
            string sSerialize = JsonConvert.SerializeObject(patient, Formatting.Indented);
            File.WriteAllText(sFileAnagrafica, sSerialize.ToString());
        }

        internal void PazienteAllegati(PazienteMW patient, string sFolder)
        {
            string sAllegatiFolder = Path.Combine(sFolder, "allegati");
            // Set when an attachment path was resolved or a certificate was written; only then is
            // the allegati folder zipped and removed.
            bool bHasToExport = false;

            if (patient.Allegati != null && patient.Allegati.Count > 0)
            {
                // Creo cartella allegati paziente

                if (!Directory.Exists(sAllegatiFolder))
                {
                    Directory.CreateDirectory(sAllegatiFolder);
                }
                // The main image path is searched first and the additional paths after it, in list
                // order, by FindMyImageDirectory.
                string sMainImagePath = Utility.RegistryUtility.GetMainImagePathFromRegistry();
                List<string> aAdditionalImagePath = Utility.RegistryUtility.ImageAdditionalPaths();

                foreach (Allegato allegato in patient.Allegati)
                {
                    // Errors are caught per attachment, so one unreadable file is logged and the
                    // loop moves on to the next.
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(allegato.NomeFile))
                        {
                            allegato.NomeDirectory = FindMyImageDirectory(allegato.NomeFile, sMainImagePath, aAdditionalImagePath);
                            if (!string.IsNullOrWhiteSpace(allegato.NomeDirectory))
                            {
                                allegato.FullPathName = Path.Combine(allegato.NomeDirectory, allegato.NomeFile);
                            }

                            // FullPathName is only set when a directory was found, so attachments
                            // absent from every searched directory are skipped.
                            if (!string.IsNullOrWhiteSpace(allegato.FullPathName))
                            {
                                bHasToExport = true;
                                string sFileToCopy = Path.Combine(sAllegatiFolder, allegato.NomeFile);
                                // Avoids overwriting a same-named attachment: if "a.jpg" exists,
                                // the loop tries "0_a.jpg", then "1_a.jpg", and so on until a free
                                // name is found.
                                int count = 0;
                                while (File.Exists(sFileToCopy))
                                {
                                    sFileToCopy = Path.Combine(sAllegatiFolder, count + "_" + allegato.NomeFile);
                                    count++;
                                }

                                // Reads the source file and writes the result into the allegati
                                // folder under the chosen name.
                                m_CryptoAttachment.DecryptFile(
                                    allegato.FullPathName,
                                    sFileToCopy);
                            }
                        }

                    }

                    catch (Exception ex)
                    {
                        m_log.Error(ex);
                    }
                }
            }

            Dictionary<string, string> keyValuePairs = new Dictionary<string, string>();

            // The map starts with one fixed entry, so a count above one means at least one
            // certificate file was written.
            keyValuePairs.Add("tipo_allegato_2", "transcodifica_certificati");
            // Verifico se ci sono certificati del paziente da tracciare verifico se ci sono allegati 
            if (patient.Certificati != null && patient.Certificati.Count > 0)
            {
                // Creo cartella allegati paziente
                if (!Directory.Exists(sAllegatiFolder))
                {
                    Directory.CreateDirectory(sAllegatiFolder);
                }

                string sCertiFolder = Path.Combine(sAllegatiFolder, "certificati");

                if (!Directory.Exists(sCertiFolder))
                {
                    Directory.CreateDirectory(sCertiFolder);
                }

                foreach (Certificato certificato in patient.Certificati)
                {
                    // Attachments are fetched per certificate using the patient Id and the
                    // certificate Id together.
                    List<Beans.Allegato> allegati = this.m_AllegatiAdapter.GetAllegatiByIdCertificato(certificato.IdPazienteMw.IdStr, certificato.Id);

                    // Starts null so that a certificate with no text parts stays null and is
                    // skipped by the whitespace check; += on null concatenates to the first text.
                    string sTesto = null;

                    foreach (var allegato in allegati)
                    {
                        if (allegato.Tipo.HasValue)
                        {
                            if (allegato.Tipo.Value == TipoAllegato.TestoCertificato)
                            {
                                // Text parts are joined in the order the adapter returned them,
                                // forming one payload.
                                sTesto += allegato.Testo;

                            }

                        }

                    }

                    if (!string.IsNullOrWhiteSpace(sTesto))
                    {
                        // "data" is the extension left when no branch below names one.
                        string ext = "data";
                        byte[] certi = null;
                        // Payloads that are already plain PDF or XML text are written as their
                        // UTF-8 bytes without decoding.
                        if (sTesto.StartsWith("%PDF"))
                        {
                            certi = Encoding.UTF8.GetBytes(sTesto);
                            ext = "pdf";
                        }
                        else if (sTesto.StartsWith("<Document"))
                        {
                            certi = Encoding.UTF8.GetBytes(sTesto);
                            ext = "xml";
                        }
                        else
                        {
                            // Encodo da lzo a stream linee testo
                            var aArray = this.DecodeBase64(sTesto);

                            if (aArray != null)
                            {
                                var fileTypeAndBuffer = GetCertificatoContent(aArray);
                                if (fileTypeAndBuffer != null)
                                {
                                    certi = fileTypeAndBuffer.Value.Key;
                                    ext = fileTypeAndBuffer.Value.Value;
                                }
                                else
                                {
                                    certi = null;
                                    // A null result from GetCertificatoContent means the decoded
                                    // bytes matched no known signature, so the certificate is
                                    // skipped.
                                    ext = null; ;
                                }

                            }
                        }

                        if (certi != null)
                        {
                            bHasToExport = true;
                            // (certificato.Id ID CERTIFICATO sul DB) deve finire per X.ext
                            string sFileCertificato = certificato.Id;
                            sFileCertificato = CleanFileName(sFileCertificato) + "." + ext;
                            string sFileDestination = Path.Combine(sCertiFolder, sFileCertificato);
                            int count = 0;
                            while (File.Exists(sFileDestination))
                            {
                                sFileCertificato = count + "_" + sFileCertificato;
                                sFileDestination = Path.Combine(sCertiFolder, sFileCertificato);
                            }

                            // Dictionary.Add throws on a repeated key, so each certificate Id must
                            // appear once per patient; the value is the file name actually
                            // written.
                            keyValuePairs.Add(certificato.Id, sFileCertificato);

                            File.WriteAllBytes(
                                sFileDestination,
                                certi);
                        }
                    }
                }
                // Writing the map inside the certificati folder means it is included in the zip
                // built below.
                if (keyValuePairs.Count > 1)

                {
                    StringBuilder builder = new StringBuilder();
                    foreach (KeyValuePair<string, string> certificato in keyValuePairs)
                    {
                        // Each line has the form "Id:fileName;", for example "12/34:1234.pdf;",
                        // and the first line is the fixed tipo_allegato_2 entry.
                        builder.AppendLine(certificato.Key + ":" + certificato.Value + ";");
                    }
                    File.WriteAllText(Path.Combine(sCertiFolder, "transcodifica_certificati.txt"), builder.ToString());

                }

            }

            if (bHasToExport)
            {
                try
                {
                    // The zip is built only if at least one file exists under the folder, since
                    // bHasToExport can be true even when a copy failed.
                    string[] csOperazioni = System.IO.Directory.GetFiles(sAllegatiFolder, "*", SearchOption.AllDirectories);

                    string sFileZip = Path.Combine(sFolder, "allegati.zip");

                    if (csOperazioni != null && csOperazioni.Length > 0)
                    {
                        Zip.ZipFolder(sAllegatiFolder, null, sFileZip, null);
                        // Dopo lo zip cancello la cartella allegati
                        DirectoryInfo dInfo = new DirectoryInfo(sAllegatiFolder);
                        // Attributes are reset to Normal on the folder and everything under it so
                        // that read-only entries do not block the recursive delete.
                        dInfo.Attributes = FileAttributes.Normal;
                        foreach (FileSystemInfo fInfo in dInfo.GetFileSystemInfos("*", SearchOption.AllDirectories))
                        {
                            fInfo.Attributes = FileAttributes.Normal;
                        }
                        // Only the zip remains in the patient folder; a failure in zipping or
                        // deleting is logged and the folder may stay.
                        Directory.Delete(sAllegatiFolder, true);
                    }

                }
                catch (Exception ex)
                {
                    m_log.Error(ex);
                }

            }
        }

        private byte[] DecodeBase64(string sIn)
        {
            // FromBase64String throws FormatException on text that is not valid Base64. Such
            // text returns null, so that certificate is skipped.
            byte[] arrayIn;
            try
            {
                arrayIn = System.Convert.FromBase64String(sIn);
            }
            catch (FormatException)
            {
                return null;
            }

            if (arrayIn == null)
            {
                return null;
            }

            if (arrayIn.Length < 4)
            {
                return null;
            }

            // The first four decoded bytes are dropped and the rest re-encoded as Base64 for the
            // wrapper; for example, 10 decoded bytes leave 6 bytes passed on. Inputs shorter than
            // four bytes return null.
            byte[] cs = new byte[arrayIn.Length - 4];

            Array.Copy(arrayIn, 4, cs, 0, arrayIn.Length - 4);

            string s = System.Convert.ToBase64String(cs);

            // The wrapper receives the Base64 string of the remaining bytes; its result is what
            // GetCertificatoContent inspects.
            return this.m_lzoWrapper.DecryptLzoString(s, true);
        }
        /// <summary>
        /// Controllo il content del Blob per vedere se è PDF
        /// </summary>
        /// <param name="decodeBuffer"></param>
        /// <returns>True se PDF</returns>
        private bool CheckPDFContent(byte[] decodeBuffer)
        {
            // Buffers shorter than the four-byte signature cannot match and return false instead
            // of indexing past the end.
            if (decodeBuffer == null || decodeBuffer.Length < 4)
            {
                return false;
            }
            byte[] pdf = new byte[4] { 37, 80, 68, 70 };
            if (decodeBuffer[0] == pdf[0] && decodeBuffer[1] == pdf[1] && decodeBuffer[2] == pdf[2] && decodeBuffer[3] == pdf[3])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Controllo il content del Blob per vedere se è RTF
        /// </summary>
        /// <param name="decodeBuffer"></param>
        /// <returns></returns>
        private bool CheckRTFContent(byte[] decodeBuffer)
        {
            // This signature is five bytes long, so buffers shorter than five return false.
            if (decodeBuffer == null || decodeBuffer.Length < 5)
            {
                return false;
            }
            byte[] rtf = new byte[5] { 123, 92, 114, 116, 102 };
            if (decodeBuffer[0] == rtf[0] && decodeBuffer[1] == rtf[1] && decodeBuffer[2] == rtf[2] && decodeBuffer[3] == rtf[3] && decodeBuffer[4] == rtf[4])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Controllo il content del Blob per vedere se è MIME
        /// </summary>
        /// <param name="decodeBuffer"></param>
        /// <returns></returns>
        private bool CheckMimeContent(byte[] decodeBuffer)
        {
            // Compares the first four bytes with a fixed signature; a match sends the buffer to
            // the MIME splitting branch.
            if (decodeBuffer == null || decodeBuffer.Length < 4)
            {
                return false;
            }

            byte[] mime = new byte[4] { 77, 73, 77, 69 };
            if (decodeBuffer[0] == mime[0] && decodeBuffer[1] == mime[1] && decodeBuffer[2] == mime[2] && decodeBuffer[3] == mime[3])
            {
                return true;
            }
            return false;
        }

        private bool CheckDocumentXMLContent(byte[] decodeBuffer)
        {
            // The guard requires four bytes and the comparison uses the first four entries of the
            // five-byte table.
            if (decodeBuffer == null || decodeBuffer.Length < 4)
            {
                return false;
            }
            byte[] pdf = new byte[5] { 60, 63, 120, 109, 108 };
            if (decodeBuffer[0] == pdf[0] && decodeBuffer[1] == pdf[1] && decodeBuffer[2] == pdf[2] && decodeBuffer[3] == pdf[3])
            {
                return true;
            }
            return false;
        }

        private KeyValuePair<byte[], string>? GetCertificatoContent(byte[] decodeBuffer)
        {

            // Short buffers return null, which the caller treats as "no certificate"; this also
            // keeps the warning below from indexing past the end.
            if (decodeBuffer == null || decodeBuffer.Length < 4)
            {
                return null;
            }

            // Controllo PDF
            if (CheckPDFContent(decodeBuffer))
            {
                return new KeyValuePair<byte[], string>(decodeBuffer, "pdf");
            }
            else if (CheckRTFContent(decodeBuffer)) // Controllo RTF
            {
                return new KeyValuePair<byte[], string>(decodeBuffer, "rtf");

            }
            else if (CheckMimeContent(decodeBuffer)) // Controllo MIME
            {
                // Scomposizione unico file in file singoli
                // 	1 PDF 
                //  2 ZIP
                // 3 Certificazione in XML (PDF applicato come estensione - Testo Base64)
                // 4 Certificazione in XML (ZIP applicato come estensione - Testo Base64 e crittografato con Cipher)				
                var csImagesData = Eu.Teltaza.MilleCommons.Utility.MIME.MimeManager.GetMimePartList(decodeBuffer);
                // Code page 1252 is used both to read the parts into one string and to turn that
                // string back into bytes at the end.
                Encoding encAscII = Encoding.GetEncoding(1252);

                string tempString = string.Empty;
                string theContentType = null;

                foreach (MimeKit.MimePart theImageData in csImagesData)
                {
                    // Any part declared as application/zip makes the whole result use the zip
                    // extension, whatever order the parts come in.
                    if (theImageData.ContentType != null && theImageData.ContentType.MimeType == "application/zip")
                    {
                        theContentType = "zip";
                    }

                    if (theImageData is MimeKit.TextPart)
                    {
                        // Text parts are tried as Base64 first; if decoding throws, the raw text
                        // is appended instead.
                        var textData = ((MimeKit.TextPart)theImageData).GetText(encAscII);
                        try
                        {
                            var decImgArrUtf8 = System.Convert.FromBase64String(textData);
                            tempString += encAscII.GetString(decImgArrUtf8);
                        }
                        catch
                        {
                            tempString += textData;
                            continue;
                        }
                    }
                    else if (theImageData != null)
                    {
                        byte[] abyte = null;
                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            // Non-text parts are decoded from their transfer encoding into memory
                            // and appended as 1252 text.
                            theImageData.Content.DecodeTo(memoryStream);
                            // ToArray returns only the bytes written to the stream.
                            abyte = memoryStream.ToArray();
                        }
                        tempString += encAscII.GetString(abyte);
                    }
                    else if (theImageData.ContentType != null)
                    {
                        m_log.Debug(theImageData.ContentType.ToString());
                    }
                }

                // With no zip part found, the combined MIME content is saved with the xml
                // extension.
                if (string.IsNullOrWhiteSpace(theContentType))
                {
                    theContentType = "xml";
                }

                return new KeyValuePair<byte[], string>(encAscII.GetBytes(tempString), theContentType);
            }
            else if (CheckDocumentXMLContent(decodeBuffer)) // Controllo XML
            {
                return new KeyValuePair<byte[], string>(decodeBuffer, "xml");
            }
            else
            {
                // Logs the first four bytes as hex, for example bytes 1F 8B 08 00 log as
                // "1F8B0800", to identify payloads that matched no signature.
                m_log.Warn("Decode certificazione =>" + decodeBuffer[0].ToString("X2") + decodeBuffer[1].ToString("X2") + decodeBuffer[2].ToString("X2") + decodeBuffer[3].ToString("X2"));
                return null;
            }
        }

        /// <summary>
        /// Cerca di intuire la dir nella quale è contenuto il file passato.
        /// </summary>
        /// <param name="sFilename"></param>
        /// <param name="sBasePath"></param>
        /// <param name="csAdditionalDir"></param>
        /// <returns></returns>
        private string FindMyImageDirectory(string sFilename, string sBasePath, List<string> csAdditionalDir)
        {
            if (m_log.IsDebugEnabled)
            {
                m_log.Debug("Utils.FindMyImageDirectory");
            }
            // Returns the first directory, main path first, where the file exists, or null when
            // none holds it.
            string sReturn = null;
            try
            {
                if (File.Exists(Path.Combine(sBasePath, sFilename)))
                {
                    sReturn = sBasePath;
                }
                else if (csAdditionalDir != null)
                {
                    foreach (string sPath in csAdditionalDir)
                    {
                        if (File.Exists(Path.Combine(sPath, sFilename)))
                        {
                            sReturn = sPath;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception, for example from a null base path, is logged and null is returned
                // without trying the additional directories.
                m_log.Error(ex);
            }
            return sReturn;
        }

        internal void CreaRiferimentoTecainiCoM(string sFolder)
        {
            try
            {
                // Exemptions are read from the database and written as one esenzioni.json; any
                // error is logged and no file is written.
                List<IEsenzioneBase> esenzioni = m_GetEsenzioniAdapter.GetAnagraficaEsenzioni();
                // Creo cartella paziente
                if (!Directory.Exists(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }
                string sFileEsenzioni = Path.Combine(sFolder, "esenzioni.json");
                string sSerialize = JsonConvert.SerializeObject(esenzioni, Formatting.Indented);
                File.WriteAllText(sFileEsenzioni, sSerialize.ToString());
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
            }
        }

        internal void CreaRiferimentoAccertamenti(string sFolder)
        {


            try
            {
                // Starts from the known code mappings, then appends exams that have no mapping.
                List<KeyValuePair<string, string>> accertamenti = this.GetListaTranscodificheAccertamenti(this.m_paramsDb);

                if (accertamenti == null)
                {
                    accertamenti = new List<KeyValuePair<string, string>>();
                }

                List<Accertamento> accertamentiMw = this.m_GetAccertamentoAdapter.GetAccertamentiNonTranscodificati(this.m_PrefissoRegione);
                if (accertamentiMw != null)
                {
                    foreach (var accertamento in accertamentiMw)
                    {
                        // Each untranscoded exam maps to its own Id minus the region prefix; for
                        // example, with a two-character prefix, Id "XY0101" maps to "0101".
                        accertamenti.Add(new KeyValuePair<string, string>(accertamento.Id, accertamento.Id.Substring(this.m_PrefissoRegione.Length)));
                    }
                }

                // Creo cartella paziente
                if (!Directory.Exists(sFolder))
                {
                    Directory.CreateDirectory(sFolder);
                }
                string sFileAccertamenti = Path.Combine(sFolder, "accertamenti.json");
                // The list of key/value pairs is serialized as JSON objects with Key and Value
                // fields into accertamenti.json, replacing any existing file.
                string sSerialize = JsonConvert.SerializeObject(accertamenti, Formatting.Indented);
                File.WriteAllText(sFileAccertamenti, sSerialize.ToString());
            }
            catch (Exception ex)
            {
                m_log.Error(ex);
            }

        }

        private List<KeyValuePair<string, string>> GetListaTranscodificheAccertamenti(DBConnectionParams paramsDb)
        {

            string sAppPath = Utility.RegistryUtility.GetAppPath();

            List<KeyValuePair<string, string>> csTransCodif = new List<KeyValuePair<string, string>>();

            try
            {
                using (var db = new MilleDbStorage(paramsDb))
                {
                    // Database rows are preferred; the DBF file in the application folder is read
                    // only when the database returns no rows.
                    var rows = db.GetTranscode(this.m_codRegione);

                    if (rows != null && rows.Count > 0)
                    {
                        foreach (var transcode in rows)
                        {
                            csTransCodif.Add(new KeyValuePair<string, string>(
                                        transcode.codice_mw,
                                        transcode.codice_es));
                        }
                    }
                    else
                    {
                        string sFileDBFCodTraAcc = Path.Combine(sAppPath, "TABACCE.DBF");
                        if (File.Exists(sFileDBFCodTraAcc))
                        {
                            var csPaziente = Utility.ParseDBF.ReadDBF(sFileDBFCodTraAcc, false);
                            // Each DBF row maps its IDMW column to its ADG column.
                            foreach (DataRow row in csPaziente.Rows)
                            {
                                csTransCodif.Add(new KeyValuePair<string, string>(
                                    row["IDMW"].ToString(),
                                    row["ADG"].ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and whatever pairs were collected so far are returned, so the
                // caller always receives a list.
                m_log.Error(ex);
            }

            return csTransCodif;
        }

        private string CleanFileName(string fileName)
        {
            try
            {
                // Builds a regex character class of every invalid file-name character plus a
                // closing square bracket, and removes each match from the name.
                string escapedOfStarIllegalChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                string escapedOfSetAndClosingSquareBrackets = string.Format(@"[{0}\]]", escapedOfStarIllegalChars);
                string result = Regex.Replace(fileName, escapedOfSetAndClosingSquareBrackets, "");
                return result;
            }
            catch
            {

                // If building or applying the pattern throws, the name is returned unchanged.
                return fileName;
            }
        }
    }
}
