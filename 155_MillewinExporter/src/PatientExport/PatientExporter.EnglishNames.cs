/*
 * Exports one practice database's data to folders on disk through adapters that all share one set
 * of connection parameters. A patient list is read per user, each patient is reloaded in full by
 * its IdMw and saved as indented JSON. The patient's stored attachments are then decrypted and
 * certificate text is decoded, all into an Attachments folder that is zipped and deleted.
 * Exemption records and assessment code transcodes go to their own JSON files. The region code and
 * prefix read in the constructor are shared state: LoadTranscodes uses the code and
 * ExportAssessments uses the prefix.
 */
using log4net;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using MilleBridge.DBModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Utility;

namespace PatientExport
{
    /// <summary>
    /// Holds one adapter per data area, all built on the same connection, plus the helpers for
    /// decrypting and decompressing attachments.
    /// </summary>
    class PatientExporter
    {
        ILog log;

        DBConnectionParams connectionParams;
        IPatientAdapter<Beans.Interface.IPazienteBase> patientBaseAdapter;
        IPatientAdapter<Beans.PazienteMW> patientMwAdapter;
        IEsenzioniAdapter<Beans.IEsenzioneBase> exemptionsAdapter;
        IAccertamentoAdapter<Beans.Accertamento> assessmentAdapter;

        /// <summary>
        /// The region fields stay null when the constructor's database lookup fails, and later
        /// calls receive those nulls.
        /// </summary>
        CryptoAttachment cryptoAttachment = null;
        string regionPrefix = null;
        string regionCode = null;

        IAllegatiAdapter<Beans.Allegato> attachmentsAdapter;

        /// <summary>
        /// Used only by DecodeCertificateText to expand compressed certificate payloads.
        /// </summary>
        LzoWrapper lzoWrapper = new LzoWrapper();

        internal PatientExporter(DBConnectionParams connection)       
        {
            log = LogManager.GetLogger(typeof(PatientExporter));

            connectionParams = connection;
            patientBaseAdapter = new PazienteBaseAdapter(connection);
            patientMwAdapter = new PazienteMwAdapter(connection);
            cryptoAttachment = new CryptoAttachment();
            exemptionsAdapter = new EsenzioniAdapter(connection);
            assessmentAdapter = new AccertamentoAdapter(connection);
            attachmentsAdapter = new AllegatiAdapter(connection);
            // The region lookup is wrapped so the exporter is still constructed when it fails; the
            // error is only logged.
            try
            {
                using (MilleDbStorage storage = new MilleDbStorage(connection))
                {
                    regionCode = storage.GetRecuperaCodiceRegione();
                    regionPrefix = Beans.Utils.GetPrefissoRegione(regionCode);
                }
            }
            catch(Exception ex) {
                log.Error(ex);
            }            
        }

        /// <summary>
        /// Reads user.IdMw.IdStr directly, so a null user or IdMw raises NullReferenceException
        /// here.
        /// </summary>
        internal List<Beans.Interface.IPazienteBase> GetPatientsByUser(Beans.IUser user)
        {
            return patientBaseAdapter.GetPatientFromIdUser(user.IdMw.IdStr);
        }
        /// <summary>
        /// A list entry from GetPatientsByUser only carries base fields; this reloads the full
        /// record by its IdMw, throwing a plain Exception if the patient or its IdMw is missing.
        /// </summary>
        internal Beans.PazienteMW GetPatientById(Beans.Interface.IPazienteBase patient)
        {
            if (patient == null)
                throw new Exception("Missing parameter Paziente");
            if (patient.IdMw == null)
                throw new Exception("Missing IdMw field in Paziente");
            return patientMwAdapter.GetPatientFromId(patient.IdMw.IdStr);
        }
        /// <summary>
        /// The file is named after CodiceFiscale, so exporting the same patient again overwrites
        /// the earlier file; a blank code gets a fresh GUID name, which gives a new file on every
        /// call.
        /// </summary>
        internal void SavePatientJson(Beans.PazienteMW patient,string folder)
        {
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            string fileName = null;
            if (!String.IsNullOrWhiteSpace(((Beans.Beans.PazienteBase)patient).CodiceFiscale))
                fileName = Path.Combine(folder, "Paziente_" + ((Beans.Beans.PazienteBase)patient).CodiceFiscale + ".json");
            else
                fileName = Path.Combine(folder, "Paziente_" + Guid.NewGuid().ToString() + ".json");
            string json = JsonConvert.SerializeObject(patient, Formatting.Indented);
            File.WriteAllText(fileName, json.ToString());
        }

        /// <summary>
        /// Stored attachments are decrypted into folder\Attachments, and certificate texts are
        /// decoded into its Certificates subfolder. If anything was produced, the whole tree is
        /// zipped to folder\Attachments.zip and the working folder is removed.
        /// </summary>
        internal void ExportPatientAttachments(Beans.PazienteMW patient, string folder) {
            string nomeCartellaAllegati = Path.Combine(folder, "Attachments");
            bool hasFiles = false;
            Dictionary<string, string> certificateMap = null;

            if ((patient.Allegati != null) && (patient.Allegati.Count > 0))
            {
                if (!Directory.Exists(nomeCartellaAllegati))
                {
                    Directory.CreateDirectory(nomeCartellaAllegati);
                }
                // The image directories are read from the registry once per patient, before the
                // loop, and not once per attachment.
                string mainImagePath = Utility.RegistryUtility.GetMainImagePathFromRegistry();
                List<string> additionalPaths = Utility.RegistryUtility.ImageAdditionalPaths();
                foreach (Beans.Allegato allegato in patient.Allegati)
                {
                    // Each attachment has its own try, so one failure is logged and the remaining
                    // attachments are still processed.
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(allegato.NomeFile))
                        {
                            // The found directory is written back onto the attachment object
                            // itself, and null is written when no search path holds the file.
                            allegato.NomeDirectory = FindImageDirectory(allegato.NomeFile, mainImagePath, additionalPaths);
                            if (!string.IsNullOrWhiteSpace(allegato.NomeDirectory))
                            {
                                allegato.FullPathName = Path.Combine(allegato.NomeDirectory, allegato.NomeFile);
                            }
                            // The check is on FullPathName and not on the directory, so a path
                            // already set on the attachment is also used when the search found
                            // nothing.
                            if (!string.IsNullOrWhiteSpace(allegato.FullPathName))
                            {
                                // The flag is set before decryption is attempted; the zip step
                                // later checks for real files, so a failed decryption does not
                                // produce an empty archive.
                                hasFiles = true;
                                string targetPath = Path.Combine(nomeCartellaAllegati, allegato.NomeFile);
                                int counter = 0;
                                while (File.Exists(targetPath))
                                {
                                    targetPath = Path.Combine(nomeCartellaAllegati, counter.ToString() + "_" + Path.GetFileName(targetPath));
                                }
                                cryptoAttachment.DecryptFile(allegato.FullPathName, targetPath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                    }
                }
            }
            // The map is seeded with one fixed pair, so at least one certificate file has been
            // written when its count exceeds one.
            certificateMap = new Dictionary<string, string>();
            certificateMap.Add("CodiceFiscale", "numero_provvisorio");
            if ((patient.Certificati != null) && (patient.Certificati.Count > 0))
            {
                if (!Directory.Exists(nomeCartellaAllegati))
                {
                    Directory.CreateDirectory(nomeCartellaAllegati);
                }
                string cartellaCertificati = Path.Combine(nomeCartellaAllegati, "Certificates");
                if (!Directory.Exists(cartellaCertificati))
                {
                    Directory.CreateDirectory(cartellaCertificati);
                }
                foreach (Beans.Certificato certificato in patient.Certificati)
                {
                    // Certificate parts are fetched by the certificate's patient id and
                    // certificate id.
                    List<Beans.Allegato> lista = attachmentsAdapter.GetAllegatiByIdCertificato(certificato.IdPazienteMw.IdStr, certificato.Id);
                    string nomeTextFile = null;
                    // nomeTextFile starts as null; C# concatenation treats null as empty, so the
                    // first text part becomes the whole string and later ones are appended in list
                    // order. Parts with no Tipo or another type are ignored.
                    foreach (Beans.Allegato textPart in lista)
                    {
                        if (textPart.Tipo.HasValue)
                        {
                            if (textPart.Tipo.Value == Beans.TipoAllegato.Testo)
                            {
                                nomeTextFile += textPart.Testo;
                            }
                        }
                    }
                    if (!string.IsNullOrWhiteSpace(nomeTextFile))
                    {
                        string extension = "_file_not_recognized";
                        byte[] content = null;
                        // Text with either literal prefix is saved as UTF-8 exactly as stored.
                        // Anything else is treated as a Base64 compressed payload and sniffed
                        // after decoding.
                        if (nomeTextFile.StartsWith(@"<?xml"))
                        {
                            content = Encoding.UTF8.GetBytes(nomeTextFile);
                            extension = ".xml";
                        }
                        else if (nomeTextFile.StartsWith("{\"sere"))
                        {
                            content = Encoding.UTF8.GetBytes(nomeTextFile);
                            extension = "_sere.txt";
                        }
                        else
                        {
                            // Null means the text was not valid Base64, was shorter than four
                            // bytes, or came back null from the LZO wrapper.
                            byte[] ajbyte = DecodeCertificateText(nomeTextFile);
                            if (ajbyte != null)
                            {
                                var tmp = DetectFileType(ajbyte);
                                if (tmp.HasValue)
                                {
                                    content = tmp.Value.Key;
                                    extension = tmp.Value.Value;
                                }
                                else
                                {
                                    // An unrecognised decoded type leaves content null, so no file
                                    // is written for this certificate.
                                    content = null;
                                    extension = null;
                                }
                            }
                        }
                        if (content != null)
                        {
                            hasFiles = true;
                            string nomeFile = certificato.Id;
                            // For example, certificate Id "A/1", patient id "42" and extension
                            // ".pdf" give "A.1_42.pdf", because the sanitizer turns each invalid
                            // character into a dot.
                            nomeFile = SanitizeFileName(nomeFile) + "_"+certificato.IdPazienteMw.IdStr+extension;
                            string nomeTmpFile = Path.Combine(cartellaCertificati, nomeFile);

                            int fileCounter = 0;
                            while (File.Exists(nomeTmpFile))
                            {
                                nomeFile = fileCounter.ToString() + "_" + nomeFile;
                                nomeTmpFile = Path.Combine(cartellaCertificati, nomeFile);
                            }
                            // Dictionary.Add throws ArgumentException if two certificates share an
                            // Id. There is no try in this loop, so that exception leaves the
                            // method.
                            certificateMap.Add(certificato.Id, nomeFile);
                            File.WriteAllBytes(nomeTmpFile, content);
                        }
                    }
                }

                if(certificateMap.Count>1)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach(var pair in certificateMap)
                    {
                        // One line per map entry in the form key=value, with a trailing comma, and
                        // the seeded pair is included.
                        sb.AppendLine(pair.Key+"="+ pair.Value+",");
                    }
                    File.WriteAllText(Path.Combine(cartellaCertificati, "Certificates.txt"), sb.ToString());
                }
                
            }
            // Runs only if an attachment path was resolved or a certificate was written.
            if (hasFiles)
            {
                try
                {
                    // Files in the Attachments folder and in its subfolders are counted here, so
                    // certificates in their subfolder are included.
                    string[] files = Directory.GetFiles(nomeCartellaAllegati, "*", SearchOption.AllDirectories);
                    string zipPath = Path.Combine(folder, "Attachments.zip");

                    if (files != null && files.Length > 0)
                    {
                        // The archive is written next to the Attachments folder, in the export
                        // folder itself.
                        Zip.ZipFolder(nomeCartellaAllegati, null, zipPath, null);

                        // Attributes are reset to Normal on the folder and on every entry below
                        // it, because Directory.Delete throws on read-only files.
                        DirectoryInfo di = new DirectoryInfo(nomeCartellaAllegati);
                        di.Attributes = FileAttributes.Normal;
                        foreach (FileSystemInfo fsi in di.GetFileSystemInfos("*", SearchOption.AllDirectories))
                        {
                            fsi.Attributes = FileAttributes.Normal;
                        }
                        Directory.Delete(nomeCartellaAllegati, true);
                    }

                }
                catch (Exception ex)
                {
                    // A zip or delete failure is only logged, and the Attachments folder may be
                    // left on disk.
                    log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Strips a four-byte header from the Base64-decoded text and passes the rest, re-encoded
        /// as Base64, to the LZO wrapper. An invalid Base64 string returns null, so that certificate
        /// is skipped.
        /// </summary>
        private byte[] DecodeCertificateText(string text)
        {
            byte[] decoded;
            try
            {
                decoded = System.Convert.FromBase64String(text);
            }
            catch (FormatException)
            {
                return null;
            }
            if (decoded == null)
            {
                return null;
            }
            if (decoded.Length < 4)
            {
                return null;
            }
            // For example, 10 decoded bytes give a 6-byte payload made of bytes 4 through 9.
            byte[] payload = new byte[decoded.Length - 4];
            System.Array.Copy(decoded, 4, payload, 0, decoded.Length - 4);
            string payloadBase64 = System.Convert.ToBase64String(payload);
            // The payload is passed back to the wrapper as Base64 text, and its result is returned
            // unchanged.
            return lzoWrapper.DecryptLzoString(payloadBase64, true);
        }

        /// <summary>
        /// Compares the first four bytes with the fixed signature array; null or fewer than four
        /// bytes gives false.
        /// </summary>
        private bool IsPdf(byte[] data)
        {
            if (data == null || data.Length < 4)
            {
                return false;
            }
            byte[] signature = new byte[4]
            {
                37,
                80,
                68,
                70
            };
            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same test as IsPdf, but over five bytes, so the input must hold at least five.
        /// </summary>
        private bool IsRtf(byte[] data)
        {
            if (data == null || data.Length < 5)
            {
                return false;
            }
            byte[] signature = new byte[5]
            {
                123,
                92,
                114,
                116,
                102
            };
            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3] && data[4] == signature[4])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Four-byte signature test like IsPdf; a match sends DetectFileType into MIME reassembly.
        /// </summary>
        private bool IsMime(byte[] data)
        {
            if (data == null || data.Length < 4)
            {
                return false;
            }
            byte[] signature = new byte[4]
            {
                77,
                73,
                77,
                69
            };
            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3])
            {
                return true;
            }
            return false;
        }

		/// <summary>
		/// The match is made on the first four bytes, and the length check requires only four.
		/// </summary>
		private bool IsXml(byte[] data)
		{
            if (data == null || data.Length < 4)
            {
                return false;
            }
            byte[] signature = new byte[5] {
                60,
                63,
                120,
                109,
                108
            };

            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins: PDF, MIME, RTF, XML. Only the
        /// MIME branch rebuilds the bytes; the other branches return the input with an extension.
        /// Null comes back for input under four bytes and for unrecognised data.
        /// </summary>
        private KeyValuePair<byte[],string>? DetectFileType(byte[] data)
        {
            if (data == null || data.Length < 4)
            {
                return null;
            }

            if (IsPdf(data))
            {
                return new KeyValuePair<byte[], string>(data, ".pdf");
            }
            else if (IsMime(data))
            {
                // The MIME data is split into parts, which are then joined in list order into one
                // buffer.
                List<MimeKit.MimePart> mimePartList = Eu.Teltaza.MilleCommons.Utility.MIME.MimeManager.GetMimePartList(data);
                /*
                 * Siccome alcune strutture devono essere utilizzate con codifiche
                 * a 8 bit e non potendo utilizzare stringhe unicode si devono convertire
                 * 
                 */
                Encoding encoding = Encoding.GetEncoding(1252);

                string sbffer = String.Empty;
                string postfix = null;
                foreach (MimeKit.MimePart mimepart in mimePartList)
                {
                    if (mimepart.ContentType != null)
                    {
                        // Any part typed application/pdf sets the extension, even if other parts
                        // are also written to the same output.
                        if (mimepart.ContentType.MimeType == "application/pdf")
                        {
                            postfix = ".pdf";
                        }
                    }
                    if (mimepart is MimeKit.TextPart)
                    {
                        // Text parts are read as text and Base64-decoded if that succeeds.
                        // Otherwise the raw text is appended as it stands.
                        string textBase64Encoded = ((MimeKit.TextPart)mimepart).GetText(encoding);
                        try
                        {
                            byte[] segment = System.Convert.FromBase64String(textBase64Encoded);
                            sbffer += encoding.GetString(segment);
                        }
                        catch
                        {
                            sbffer += textBase64Encoded;
                        }
                    }
                    else if (mimepart != null)
                    {
                        /* Scaricamento allegato non testuale come flussp di bytes*/
                        byte[] allegato = null;
                        // Non-text parts are decoded from their transfer encoding into memory
                        // before being appended.
                        using (MemoryStream stream = new MemoryStream())
                        {
                            mimepart.Content.DecodeTo(stream);
                            allegato = stream.ToArray();
                        }
                        sbffer += encoding.GetString(allegato);
                    }
                    else if (mimepart.ContentType != null)
                    {
                        log.Debug(mimepart.ContentType.ToString());
                    }
                }
                if (string.IsNullOrWhiteSpace(postfix))
                {
                    postfix = ".eml";
                }

                // The result is every part's content joined together, so a message with a PDF part
                // and a text part yields one file ending in ".pdf" that holds both.
                return new KeyValuePair<byte[], string>(encoding.GetBytes(sbffer), postfix);
            }
            else if(IsRtf(data))
            {
                return new KeyValuePair<byte[], string>(data, ".txt");
            }
            else if (IsXml(data))
            {
                return new KeyValuePair<byte[], string>(data, ".xml");
            }
            else
            {
                // The first four byte values are logged, and the method falls through to return
                // null.
                log.Warn("Missing file type ["+data[0].ToString() + " " + data[1].ToString() + " " + data[2].ToString() + " " + data[3].ToString());
            }

            return null;
        }

        /// <summary>
        /// Looks in mainPath first, then in additionalPaths in order, and returns the first
        /// directory that holds the file. The result is null when no directory matches or when an
        /// error occurs. A null mainPath makes Path.Combine throw, which is caught, logged and
        /// gives null.
        /// </summary>
        private string FindImageDirectory(string fileName, string mainPath, List<string> additionalPaths)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("ImageRetrieve: inizio");
            }
            string directory = null;
            try
            {
                if (File.Exists(Path.Combine(mainPath, fileName)))
                {
                    directory = mainPath;
                }
                else if (additionalPaths != null)
                {
                    foreach (string path in additionalPaths)
                    {
                        if (File.Exists(Path.Combine(path, fileName)))
                        {
                            directory = path;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return directory;
        }
        /// <summary>
        /// Writes every exemption record to Esenzioni.json, overwriting any earlier file; any
        /// failure is logged and nothing is rethrown.
        /// </summary>
        internal void ExportExemptions(string folder)
        {
            try
            {
                List<Beans.IEsenzioneBase> exemptions = exemptionsAdapter.GetAnagraficaEsenzioni();

                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string nomeFile = Path.Combine(folder, "Esenzioni.json");
                string json = JsonConvert.SerializeObject(exemptions, Formatting.Indented);
                File.WriteAllText(nomeFile, json.ToString());
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Writes a list of code pairs to Accertamenti.json. Json.NET serialises each pair as an
        /// object with Key and Value fields.
        /// </summary>
        internal void ExportAssessments(string folder)
        {
            try
            {
                List<KeyValuePair<string, string>> transcodes = LoadTranscodes(connectionParams);
                if (transcodes == null)
                {
                    transcodes = new List<KeyValuePair<string, string>>();
                }

                List<Beans.Accertamento> lista = assessmentAdapter.GetAccertamentiNonTranscodificati(regionPrefix);

                if (lista != null)
                {
                    foreach (Beans.Accertamento accertamento in lista)
                    {
                        // Untranscoded assessments map to their own Id with the region prefix cut
                        // off, so prefix "AB" and Id "AB123" give ("AB123", "123"). An Id shorter
                        // than the prefix, or a null prefix, throws here, and the catch below logs
                        // it with no file written.
                        transcodes.Add(new KeyValuePair<string, string>(accertamento.Id, accertamento.Id.Substring(regionPrefix.Length)));
                    }
                }
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string nomeFile = Path.Combine(folder, "Accertamenti.json");
                string json = JsonConvert.SerializeObject(transcodes, Formatting.Indented);
                File.WriteAllText(nomeFile, json.ToString());
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// Uses the database transcode table for the region and falls back to transcod.ndx in the
        /// application path only when that table returns nothing. On error the pairs collected so
        /// far are returned after logging.
        /// </summary>
        private List<KeyValuePair<string, string>> LoadTranscodes(DBConnectionParams connection)
        {
            string appPath = Utility.RegistryUtility.GetAppPath();
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();
            try
            {
                using (MilleDbStorage storage = new MilleDbStorage(connection))
                {
                    List<transcod> lista = storage.GetTranscode(regionCode);
                    if (lista != null && lista.Count > 0)
                    {
                        foreach (transcod item in lista)
                        {
                            result.Add(new KeyValuePair<string, string>(item.codice_mw, item.codice_es));
                        }
                    }
                    else
                    {
                        string transcodFile = Path.Combine(appPath, "transcod.ndx");
                        if (File.Exists(transcodFile))
                        {
                            DataTable table = ParseDBF.ReadDBF(transcodFile, false);
                            foreach (DataRow row in table.Rows)
                            {
                                // The first column is taken as the source code and the second as
                                // the target code, both converted to strings.
                                result.Add(new KeyValuePair<string, string>(row[0].ToString(), row[1].ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
            return result;
        }

        /// <summary>
        /// Replaces illegal characters in a filename.
        /// </summary>
        /// <param name="name">The filename to santize</param>
        /// <returns></returns>
        private string SanitizeFileName(string name)
        {
            try
            {
                // The invalid characters are regex-escaped so they act literally inside the
                // character class; each one, such as ':' or '*', becomes '.'. On any exception,
                // including a null name, the name is returned unchanged.
                string invalidChars = System.Text.RegularExpressions.Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                string pattern = string.Format("[{0}]", invalidChars);
                return System.Text.RegularExpressions.Regex.Replace(name, pattern, ".");;
            }catch
            {

            }
            return name;
        }

    }
}
