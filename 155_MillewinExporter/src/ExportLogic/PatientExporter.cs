/*
 * Exports one patient's data from the database into a folder: the full record as indented JSON,
 * the attachment files, and the certificates, plus two shared lists of exemptions and assessment
 * code pairs. A PatientExporter is built from connection parameters. It creates one adapter per
 * kind of record and reads the region code and its prefix once; ExportAssessments later depends on
 * these. GetPatientMw turns a base patient from GetPatientsByUser into the full record that
 * SavePatientJson and ExportPatientFiles take. Attachments are decrypted into a working subfolder,
 * certificate text is decoded and typed by its leading bytes, and that subfolder is zipped next to
 * it and deleted when it holds any files.
 */
namespace ExportLogic
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using Beans;
    using Eu.Teltaza.MilleCommons.Utility.MIME;
    using log4net;
    using MilleBridge;
    using MilleBridge.Adapter;
    using MilleBridge.Adapter.Interface;
    using MilleBridge.DBModel;
    using MimeKit;
    using Newtonsoft.Json;
    using Q6XOiN2rVubXeNV7vGR;
    using Utility;

    /// <summary>
    /// Holds the adapters and region data that all export methods share, so one instance serves
    /// many patients on the same connection.
    /// </summary>
    internal class PatientExporter
    {
        private ILog log;
        private DBConnectionParams connectionParams;
        private IPatientAdapter<Beans.Interface.IPazienteBase> patientBaseAdapter;
        private IPatientAdapter<PazienteMW> patientMwAdapter;
        private IEsenzioniAdapter<IEsenzioneBase> exemptionsAdapter;
        private IAccertamentoAdapter<Accertamento> assessmentsAdapter;
        private CryptoAttachment cryptoAttachment;
        /// <summary>
        /// Set only by the constructor from regionCode. It stays null if the region lookup throws,
        /// and then the Substring call in ExportAssessments fails inside that method's catch.
        /// </summary>
        private string regionPrefix;
        /// <summary>
        /// Passed to the transcode lookup in GetTranscodeList; null when the constructor's lookup
        /// failed.
        /// </summary>
        private string regionCode;
        private IAllegatiAdapter<Allegato> attachmentsAdapter;
        /// <summary>
        /// Used only by DecodeCertificateText to unpack certificate payloads.
        /// </summary>
        private LzoWrapper lzoWrapper;

        internal PatientExporter(DBConnectionParams connection)
        {
            this.log = LogManager.GetLogger(typeof(PatientExporter));
            this.lzoWrapper = new LzoWrapper();
            this.connectionParams = connection;
            this.patientBaseAdapter = new PazienteBaseAdapter(connection);
            this.patientMwAdapter = new PazienteMwAdapter(connection);
            this.cryptoAttachment = new CryptoAttachment();
            this.exemptionsAdapter = new EsenzioniAdapter(connection);
            this.assessmentsAdapter = new AccertamentoAdapter(connection);
            this.attachmentsAdapter = new AllegatiAdapter(connection);

            // A failed region lookup is only logged, so construction still succeeds with
            // regionCode and regionPrefix left null.
            try
            {
                using (MilleDbStorage milledbstorage = new MilleDbStorage(connection))
                {
                    this.regionCode = milledbstorage.GetRecuperaCodiceRegione();
                    // The prefix is derived from the code just read, so both come from the same
                    // storage call.
                    this.regionPrefix = Utils.GetPrefissoRegione(this.regionCode);
                }
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }
        }

        internal List<Beans.Interface.IPazienteBase> GetPatientsByUser(Beans.IUser user)
        {
            List<Beans.Interface.IPazienteBase> patients = this.patientBaseAdapter.GetPatientFromIdUser(user.IdMw.IdStr);
            return patients;
        }

        internal PazienteMW GetPatientMw(Beans.Interface.IPazienteBase patientBase)
        {
            // Both guards throw a plain Exception before the adapter is reached, so a base patient
            // without an IdMw never triggers a lookup with a null id.
            if (patientBase == null)
                throw new Exception(StringLookup.IQ3HpMXntM(-345883144 ^ -345886340));

            if (patientBase.IdMw == null)
                throw new Exception(StringLookup.IQ3HpMXntM(-624816357 ^ -624819291));

            PazienteMW p = this.patientMwAdapter.GetPatientFromId(patientBase.IdMw.IdStr);

            return p;
        }

        internal void SavePatientJson(PazienteMW patient, string folder)
        {
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            string filePath = null;

            // The fiscal code names the file when present. Otherwise a fresh GUID is used, so
            // patients without one never overwrite each other, though re-exporting such a patient
            // adds a new file each time. The cast requires the record to be a PazienteBase and
            // throws InvalidCastException if it is not.
            if (!string.IsNullOrWhiteSpace(((Beans.Beans.PazienteBase)patient).CodiceFiscale))
                filePath = Path.Combine(folder, StringLookup.IQ3HpMXntM(-598419790 ^ -598418876) + ((Beans.Beans.PazienteBase)patient).CodiceFiscale + StringLookup.IQ3HpMXntM(-652978489 ^ -652977203));
            else
                filePath = Path.Combine(folder, StringLookup.IQ3HpMXntM(~-1667742419 ^ 1667741220) + Guid.NewGuid().ToString() + StringLookup.IQ3HpMXntM(~-1667742419 ^ 1667741656));

            // The whole record is serialized, including its attachment and certificate lists as
            // loaded by the adapter.
            var json = JsonConvert.SerializeObject(patient, Formatting.Indented);
            File.WriteAllText(filePath, json.ToString());
        }

        internal void ExportPatientFiles(PazienteMW patient, string folder)
        {
            // Working subfolder that collects decrypted attachments and certificates; it is zipped
            // and removed at the end when anything was written.
            string exportFolder = Path.Combine(folder, StringLookup.IQ3HpMXntM(~-1786466317 ^ 1786469652));
            // Gates the zip step. It is set just before DecryptFile runs, so an attachment whose
            // decryption then throws still counts.
            bool anyFileWritten = false;

            if (patient.Allegati != null && patient.Allegati.Count > 0)
            {
                if (!Directory.Exists(exportFolder))
                    Directory.CreateDirectory(exportFolder);

                // Attachments are looked up first in the main image folder, then in each
                // additional folder in list order.
                string path = RegistryUtility.GetMainImagePathFromRegistry();
                List<string> additionalPaths = RegistryUtility.ImageAdditionalPaths();

                foreach (Allegato current in patient.Allegati)
                {
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(current.NomeFile))
                        {
                            // FindImageDirectory returns the first folder that holds the file, or
                            // null when none does.
                            current.NomeDirectory = this.FindImageDirectory(current.NomeFile, path, additionalPaths);

                            // When no folder matches, any FullPathName already on the attachment
                            // is left as it was, and the decrypt below still runs from that path.
                            if (!string.IsNullOrWhiteSpace(current.NomeDirectory))
                                current.FullPathName = Path.Combine(current.NomeDirectory, current.NomeFile);

                            if (!string.IsNullOrWhiteSpace(current.FullPathName))
                            {
                                anyFileWritten = true;

                                string destinationName = current.NomeFile;
                                string destinationPath = Path.Combine(exportFolder, destinationName);
                                int counter = 0;
                                // Each pass prepends counter and a separator to the current name.
                                // One clash gives a single prefix and two clashes give two stacked
                                // prefixes; counter itself stays 0, so the name only grows until
                                // it is free.
                                while (File.Exists(destinationPath))
                                {
                                    destinationName = counter.ToString() + StringLookup.IQ3HpMXntM(-558073586 << 1 ^ -1116147090) + destinationName;
                                    destinationPath = Path.Combine(exportFolder, destinationName);
                                }

                                this.cryptoAttachment.DecryptFile(current.FullPathName, destinationPath);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing attachment is logged and skipped; the remaining attachments
                        // are still processed.
                        this.log.Error(ex);
                    }
                }
            }

            // Seeded with one header pair, so a count above one later means at least one
            // certificate file was written.
            Dictionary<string, string> idsPath = new Dictionary<string, string>
            {
                {
                    StringLookup.IQ3HpMXntM(398503872 - -43257235 ^ 441757823), StringLookup.IQ3HpMXntM(-646048030 - 428180156 ^ -1074226926)
                }
            };

            if (patient.Certificati != null && patient.Certificati.Count > 0)
            {
                if (!Directory.Exists(exportFolder))
                    Directory.CreateDirectory(exportFolder);

                // Placed inside the working folder so the certificates end up in the same zip.
                string certificatesFolder = Path.Combine(exportFolder, StringLookup.IQ3HpMXntM(-1251456818 + -327495284 ^ -1578952934));

                if (!Directory.Exists(certificatesFolder))
                    Directory.CreateDirectory(certificatesFolder);

                foreach (Certificato current2 in patient.Certificati)
                {
                    // Certificate attachments are fetched per certificate by patient id and
                    // certificate id.
                    List<Allegato> allegatiByIdCertificato = this.attachmentsAdapter.GetAllegatiByIdCertificato(current2.IdPazienteMw.IdStr, current2.Id);

                    string certificateText = null;

                    foreach (Allegato current3 in allegatiByIdCertificato)
                    {
                        if (current3.Tipo != null)
                        {
                            if (current3.Tipo == TipoAllegato.XMLCert)
                            {
                                // All XMLCert texts of one certificate are joined in adapter
                                // order. Appending to a null string in C# yields just the appended
                                // text, so the first match needs no special case.
                                certificateText += current3.Testo;
                            }
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(certificateText))
                    {
                        // Default name; every branch that produces bytes below replaces it.
                        string fileName = StringLookup.IQ3HpMXntM(-2087445553 ^ -2087446891);
                        byte[] certificateBytes = null;

                        // Texts starting with either of the two recognised prefixes are written as
                        // UTF-8 text without decoding.
                        if (certificateText.StartsWith(StringLookup.IQ3HpMXntM(117981249 ^ 117984549)))
                        {
                            certificateBytes = System.Text.Encoding.UTF8.GetBytes(certificateText);
                            fileName = StringLookup.IQ3HpMXntM(-1304489618 ^ -1304486860);
                        }
                        else if (certificateText.StartsWith(StringLookup.IQ3HpMXntM(-2119592416 ^ -2119591088)))
                        {
                            certificateBytes = System.Text.Encoding.UTF8.GetBytes(certificateText);
                            fileName = StringLookup.IQ3HpMXntM(-1551310780 ^ -1551307462);
                        }
                        else
                        {
                            // Any other text is treated as a base64 packed payload. A null result,
                            // from bad base64 or too few bytes, leaves certificateBytes null and
                            // skips the write.
                            byte[] decodedBytes = this.DecodeCertificateText(certificateText);

                            if (decodedBytes != null)
                            {
                                // Null when the decoded bytes match no known signature; nothing is
                                // then written for this certificate.
                                KeyValuePair<byte[], string>? keyValuePair = this.DetectContent(decodedBytes);

                                if (keyValuePair != null)
                                {
                                    certificateBytes = keyValuePair.Value.Key;
                                    fileName = keyValuePair.Value.Value;
                                }
                                else
                                {
                                    certificateBytes = null;
                                    fileName = null;
                                }
                            }
                        }

                        if (certificateBytes != null)
                        {
                            anyFileWritten = true;

                            string id = current2.Id;
                            // The file name is the sanitized certificate id, a separator, then the
                            // type-specific name chosen above.
                            id = this.SanitizeFileName(id) + StringLookup.IQ3HpMXntM(unchecked(-1217969418 + -1175400638) ^ 1901600688) + fileName;

                            string certificatePath = Path.Combine(certificatesFolder, id);
                            int num2 = 0;
                            // Same collision scheme as for attachments: counter stays 0, and each
                            // clash stacks another prefix.
                            while (File.Exists(certificatePath))
                            {
                                id = num2.ToString() + StringLookup.IQ3HpMXntM(445165102 ^ 445165148) + id;
                                certificatePath = Path.Combine(certificatesFolder, id);
                            }

                            // The raw Id is the key. A second certificate with the same Id makes
                            // Add throw, which leaves ExportPatientFiles because no catch
                            // surrounds this loop.
                            idsPath.Add(current2.Id, id);

                            File.WriteAllBytes(certificatePath, certificateBytes);
                        }
                    }
                }

                // Writes the id-to-file index only when a certificate was written, beyond the
                // seeded header pair.
                if (idsPath.Count > 1)
                {
                    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();

                    // One line per pair: the key, a separator, the value, then a fixed terminator.
                    foreach (KeyValuePair<string, string> current4 in idsPath)
                        stringBuilder.AppendLine(current4.Key + StringLookup.IQ3HpMXntM(398503872 - -43257235 ^ 441757917) + current4.Value + StringLookup.IQ3HpMXntM(-981795611 ^ -981798549));

                    File.WriteAllText(Path.Combine(certificatesFolder, StringLookup.IQ3HpMXntM(2112404010 ^ -1698731523 ^ -413671869)), stringBuilder.ToString());
                }
            }

            if (anyFileWritten)
            {
                try
                {
                    // Files in the export folder and in its subfolders, such as the certificates
                    // subfolder, are counted.
                    string[] files = Directory.GetFiles(exportFolder, "*", SearchOption.AllDirectories);
                    // The zip lands in the parent folder, outside the folder being zipped, so it
                    // does not include itself.
                    string zipPath = Path.Combine(folder, StringLookup.IQ3HpMXntM(160313569 + -1101551600 ^ -941238969));

                    if (files != null && files.Length != 0)
                    {
                        Zip.ZipFolder(exportFolder, null, zipPath, null);

                        DirectoryInfo directoryInfo = new DirectoryInfo(exportFolder);
                        // Attributes on the folder and every entry are reset to Normal because a
                        // recursive Directory.Delete throws on read-only entries.
                        directoryInfo.Attributes = FileAttributes.Normal;

                        foreach (FileSystemInfo current5 in directoryInfo.GetFileSystemInfos(StringLookup.IQ3HpMXntM(~260953552 ^ -260954115), SearchOption.AllDirectories))
                            current5.Attributes = FileAttributes.Normal;

                        Directory.Delete(exportFolder, true);
                    }
                }
                catch (Exception ex)
                {
                    // A zip or delete failure is only logged; the working folder may then remain
                    // on disk.
                    this.log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Base64-decodes the text, drops its first four bytes, re-encodes the rest as base64, and
        /// hands that to the wrapper. For example, 10 decoded bytes leave a 6-byte payload. Returns
        /// null on malformed base64 or fewer than four bytes.
        /// </summary>
        private byte[] DecodeCertificateText(string text)
        {
            byte[] decodedBytes;

            try
            {
                decodedBytes = Convert.FromBase64String(text);
            }
            catch (FormatException ex)
            {
                this.log.Error(ex);
                // Malformed base64 is logged and reported as null, so the caller writes no file.
                return null;
            }

            if (decodedBytes == null)
                return null;

            // Exactly four bytes passes this check and gives the wrapper an empty payload.
            if (decodedBytes.Length < 4)
                return null;

            byte[] payload = new byte[decodedBytes.Length - 4];
            Array.Copy(decodedBytes, 4, payload, 0, decodedBytes.Length - 4);

            string payloadBase64 = Convert.ToBase64String(payload);
            return this.lzoWrapper.DecryptLzoString(payloadBase64, true);
        }

        /// <summary>
        /// True when the data starts with the fixed four-byte signature; null or shorter input is
        /// false.
        /// </summary>
        private bool IsPdf(byte[] data)
        {
            if (data == null || data.Length < 4)
                return false;

            byte[] signature = new byte[]
            {
                37,
                80,
                68,
                70
            };

            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3])
                return true;

            return false;
        }

        /// <summary>
        /// Needs at least five bytes and compares all five with the signature.
        /// </summary>
        private bool IsRtf(byte[] data)
        {
            if (data == null || data.Length < 5)
                return false;

            byte[] signature = new byte[]
            {
                123,
                92,
                114,
                116,
                102
            };

            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3] && data[4] == signature[4])
                return true;

            return false;
        }

        /// <summary>
        /// Same four-byte prefix test as IsPdf, with its own signature.
        /// </summary>
        private bool IsMime(byte[] data)
        {
            if (data == null || data.Length < 4)
                return false;

            byte[] signature = new byte[]
            {
                77,
                73,
                77,
                69
            };

            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3])
                return true;

            return false;
        }

        /// <summary>
        /// Requires four bytes and compares the first four bytes against the start of the
        /// signature.
        /// </summary>
        private bool IsXml(byte[] data)
        {
            if (data == null || data.Length < 4)
                return false;

            byte[] signature = new byte[]
            {
                60,
                63,
                120,
                109,
                108
            };

            if (data[0] == signature[0] && data[1] == signature[1] && data[2] == signature[2] && data[3] == signature[3])
                return true;

            return false;
        }

        /// <summary>
        /// Chooses a file name and the bytes to write by testing signatures in a fixed order:
        /// IsPdf, IsMime, IsRtf, IsXml. The first match wins. Data that is not MIME is returned
        /// unchanged; MIME data is rebuilt as text. Unknown data logs its first four bytes, each
        /// formatted, and returns null.
        /// </summary>
        private KeyValuePair<byte[], string>? DetectContent(byte[] data)
        {
            if (data == null || data.Length < 4)
                return null;

            if (this.IsPdf(data))
                return new KeyValuePair<byte[], string>(data, StringLookup.IQ3HpMXntM(1032659975 - 1264464573 ^ -231801840));

            if (this.IsMime(data))
            {
                // Parses the MIME data into parts; the parts are then flattened into one text in
                // code page 1252.
                List<MimePart> mimePartList = MimeManager.GetMimePartList(data);

                System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1252);

                string text = string.Empty;
                string fileName = null;

                foreach (MimePart mimePart in mimePartList)
                {
                    // The type name is set by the first part with the matching MIME type and never
                    // reset, so later parts cannot change it.
                    if (mimePart.ContentType != null && mimePart.ContentType.MimeType == StringLookup.IQ3HpMXntM(-1269425994 ^ -1269426834))
                    {
                        fileName = StringLookup.IQ3HpMXntM(-1551310780 ^ -1551307462);
                    }

                    if (mimePart is TextPart)
                    {
                        // Text parts are read in code page 1252 and then tried as base64; text
                        // that is not valid base64 is appended as it is.
                        string partText = ((TextPart)mimePart).GetText(encoding);

                        try
                        {
                            byte[] bytes = Convert.FromBase64String(partText);
                            text += encoding.GetString(bytes);
                        }
                        catch
                        {
                            text += partText;
                        }
                    }
                    else if (mimePart != null)
                    {
                        byte[] partBytes = null;

                        using (MemoryStream memoryStream = new MemoryStream())
                        {
                            // Non-text parts are decoded from their transfer encoding into memory,
                            // then read as code page 1252 text.
                            mimePart.Content.DecodeTo(memoryStream);
                            partBytes = memoryStream.ToArray();
                        }

                        text += encoding.GetString(partBytes);
                    }
                    else if (mimePart.ContentType != null)
                    {
                        this.log.Debug(mimePart.ContentType.ToString());
                    }
                }

                // With no matching part, a default name is used for the flattened MIME text.
                if (string.IsNullOrWhiteSpace(fileName))
                    fileName = StringLookup.IQ3HpMXntM(160313569 + -1101551600 ^ -941238869);

                // The joined text is re-encoded in the same code page, so the bytes match the
                // decoded content one character per byte.
                return new KeyValuePair<byte[], string>(encoding.GetBytes(text), fileName);
            }

            if (this.IsRtf(data))
                return new KeyValuePair<byte[], string>(data, StringLookup.IQ3HpMXntM(-1572989828 ^ -1572988528));

            if (this.IsXml(data))
                return new KeyValuePair<byte[], string>(data, StringLookup.IQ3HpMXntM(-165844933 >> 4 ^ -10363907));

            this.log.Warn((object)(StringLookup.IQ3HpMXntM(14938071 ^ 14934561) + data[0].ToString(StringLookup.IQ3HpMXntM(-519978110 ^ -519975426)) + StringLookup.IQ3HpMXntM(-558073586 << 1 ^ -1116144488) + data[1].ToString(StringLookup.IQ3HpMXntM(~-1395719860 ^ 1395716303)) + StringLookup.IQ3HpMXntM(1697696346 ^ 1697694942) + data[2].ToString(StringLookup.IQ3HpMXntM(1520184461 ^ 1520182001)) + StringLookup.IQ3HpMXntM(-392421651 ^ -392425367) + data[3].ToString(StringLookup.IQ3HpMXntM(-346077441 ^ -346077053))));
            return null;
        }

        /// <summary>
        /// Returns the first folder that contains fileName, searching mainPath before
        /// additionalPaths in order, or null when none does. Any exception, such as a null mainPath
        /// passed to Path.Combine, is logged and ends the search with null, and then no additional
        /// path is tried.
        /// </summary>
        private string FindImageDirectory(string fileName, string mainPath, List<string> additionalPaths)
        {
            if (this.log.IsDebugEnabled)
            {
                this.log.Debug((object)StringLookup.IQ3HpMXntM(-165844933 >> 4 ^ -10364915));
            }

            string result = null;

            try
            {
                if (File.Exists(Path.Combine(mainPath, fileName)))
                {
                    result = mainPath;
                }
                else if (additionalPaths != null)
                {
                    foreach (string current in additionalPaths)
                    {
                        if (File.Exists(Path.Combine(current, fileName)))
                        {
                            result = current;
                            // Stops at the first hit, so a file present in several additional
                            // folders resolves to the earliest one in the list.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Writes the whole exemption list as indented JSON under a fixed name. Any failure,
        /// including the fetch, is logged and leaves no file.
        /// </summary>
        internal void ExportExemptions(string folder)
        {
            try
            {
                List<IEsenzioneBase> anagraficaEsenzioni = this.exemptionsAdapter.GetAnagraficaEsenzioni();

                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                var filePath = Path.Combine(folder, StringLookup.IQ3HpMXntM(-1223756036 ^ -1223755754));
                var json = JsonConvert.SerializeObject(anagraficaEsenzioni, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(filePath, json.ToString());
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }
        }

        /// <summary>
        /// Writes code pairs as JSON. The pairs are the transcode table followed by each
        /// untranscoded assessment mapped to its Id with the region prefix cut off. With a
        /// three-character prefix, an eight-character Id maps to its last five characters. An Id
        /// shorter than the prefix, or a null prefix, throws and is logged, and then no file is
        /// written.
        /// </summary>
        internal void ExportAssessments(string folder)
        {
            try
            {
                List<KeyValuePair<string, string>> transcodePresidi = this.GetTranscodeList(this.connectionParams);

                if (transcodePresidi == null)
                    transcodePresidi = new List<KeyValuePair<string, string>>();

                // The prefix is passed so the adapter can select assessments by region; the same
                // prefix length is stripped below.
                List<Accertamento> accertamentiBranche = this.assessmentsAdapter.GetAccertamentiNonTranscodificati(this.regionPrefix);

                if (accertamentiBranche != null)
                {
                    foreach (Accertamento a in accertamentiBranche)
                    {
                        transcodePresidi.Add(new KeyValuePair<string, string>(a.Id, a.Id.Substring(this.regionPrefix.Length)));
                    }
                }

                if (!Directory.Exists(folder))
                    Directory.CreateDirectory(folder);

                var filePath = Path.Combine(folder, StringLookup.IQ3HpMXntM(117981249 ^ 117985109));
                var json = JsonConvert.SerializeObject(transcodePresidi, Formatting.Indented);
                File.WriteAllText(filePath, json.ToString());
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }
        }

        /// <summary>
        /// Reads code pairs for the region from the database table. When that table yields nothing,
        /// it falls back to a DBF file in the application folder and reads two named columns per
        /// row. An exception is logged and returns whatever pairs were collected before it.
        /// </summary>
        private List<KeyValuePair<string, string>> GetTranscodeList(DBConnectionParams connection)
        {
            // Read outside the try, so a failure here is not caught in this method; it propagates
            // to ExportAssessments, which logs it.
            string appPath = RegistryUtility.GetAppPath();
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();

            try
            {
                using (MilleDbStorage milleDbStorage = new MilleDbStorage(connection))
                {
                    List<MilleBridge.DBModel.transcod> transcode = milleDbStorage.GetTranscode(this.regionCode);

                    if (transcode != null && transcode.Count > 0)
                    {
                        foreach (transcod current in transcode)
                        {
                            // Each pair maps codice_mw to codice_es; duplicate codes are kept
                            // since a list, not a dictionary, is built.
                            list.Add(new KeyValuePair<string, string>(current.codice_mw, current.codice_es));
                        }
                    }
                    else
                    {
                        string text = Path.Combine(appPath, StringLookup.IQ3HpMXntM(1892124971 + -2042899994 ^ -150776747));

                        // A missing fallback file simply returns an empty list.
                        if (File.Exists(text))
                        {
                            DataTable dataTable = ParseDBF.ReadDBF(text, false);
                            DataRowCollection rows = dataTable.Rows;

                            foreach (DataRow dataRow in rows)
                            {
                                list.Add(new KeyValuePair<string, string>(dataRow[StringLookup.IQ3HpMXntM(-519978110 ^ -519975710)].ToString(), dataRow[StringLookup.IQ3HpMXntM(-652978489 ^ -652977743)].ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
            }

            return list;
        }

        /// <summary>
        /// Escapes the platform's invalid file-name characters into a pattern and replaces every
        /// match with a fixed replacement. Any exception, such as a null name, returns the input
        /// unchanged.
        /// </summary>
        private string SanitizeFileName(string name)
        {
            try
            {
                string arg = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                // The escaped characters are inserted into a fixed format to form the regex
                // pattern.
                string pattern = string.Format(StringLookup.IQ3HpMXntM(171513259 ^ 171513327), arg);

                return Regex.Replace(name, pattern, StringLookup.IQ3HpMXntM(644867956 << 1 ^ 1289735834));
            }
            catch
            {
                return name;
            }
        }
    }
}
