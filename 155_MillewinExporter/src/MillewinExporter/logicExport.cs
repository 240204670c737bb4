/*
 * Exports one patient's data from the Millewin database to disk. Adapters built from the
 * connection parameters load the patient list and a full patient record; that record is written as
 * indented JSON and its attachments and signed certificates are unpacked into an ALLEGATI folder,
 * which is then zipped. Two lookup tables, exemptions and transcoded exams, are exported as
 * separate JSON files. The constructor reads the region code and prefix once. The exam export and
 * the transcode lookup depend on those values, so the constructor has to run first. Most export
 * steps log their errors instead of throwing them.
 */
using System;
using System.Collections.Generic;
using log4net;
using Utility;
using MilleBridge.Adapter.Interface;
using MilleBridge.Adapter;
using Beans.Interface;
using Beans;
using System.IO;
using Newtonsoft.Json;
using Utility.ZipUtility;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;
using MilleBridge;

namespace MillewinExporter
{
    class logicExport
    {
        private ILog logger = LogManager.GetLogger(typeof(logicExport));

        DBConnectionParams parametriDb;

        IPatientAdapter<IPazienteBase> patientBaseAdapter;
        IPatientAdapter<PazienteMW> patientMWAdapter;
        IEsenzioniAdapter<IEsenzioneBase> esenzioniAdapter;
        IAccertamentoAdapter<Accertamento> accertamentoAdapter;

        CryptoAttachment cryptoAttachment;
        LzoWrapper lzoWrapper = new LzoWrapper();
        /// <summary>
        /// Both are set by the constructor from the database's region code. If that lookup fails
        /// they stay null.
        /// </summary>
        string prefisso, codeRegione;
        IAllegatiAdapter<Allegato> allegatiAdapter;
        
        internal logicExport(DBConnectionParams pars)
        {
            parametriDb = pars;
            patientBaseAdapter = new PazienteBaseAdapter(pars);
            patientMWAdapter = new PazienteMwAdapter(pars);
            
            cryptoAttachment = new CryptoAttachment();

            esenzioniAdapter = new EsenzioniAdapter(pars);
            accertamentoAdapter = new AccertamentoAdapter(pars);

            allegatiAdapter = new AllegatiAdapter(pars);

            // A failed region lookup is only logged, so construction still succeeds but leaves
            // codeRegione and prefisso null.
            try
            {
                using (MilleDbStorage dbAdapter = new MilleDbStorage(pars))
                {
                    codeRegione = dbAdapter.GetRecuperaCodiceRegione();
                    prefisso = Utils.GetPrefissoRegione(codeRegione);
                }
            }
            catch(Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the patients belonging to the given user, looked up by the string form of the
        /// user's IdMw.
        /// </summary>
        internal List<IPazienteBase> GetListaPazienti(IUser medico)
        {
            return patientBaseAdapter.GetPatientFromIdUser(medico.IdMw.IdStr);
        }

        /// <summary>
        /// Rejects a missing patient or one without an IdMw before asking the adapter for the
        /// complete record. Callers therefore see a plain Exception with the message.
        /// </summary>
        internal PazienteMW GetPazienteCompleto(IPazienteBase pazienteBase)
        {
            if(pazienteBase == null)
            {
                throw new Exception("Nessun paziente selezionato");
            }
            if(pazienteBase.IdMw == null)
            {
                throw new Exception("Paziente con id non valido");
            }
            return patientMWAdapter.GetPatientFromId(pazienteBase.IdMw.IdStr);
        }

        /// <summary>
        /// Writes one JSON file per patient and creates the output folder if needed. A patient with
        /// the same CodiceFiscale overwrites the earlier file. For example, "ABC" always becomes
        /// outPath\_export_ABC.json.
        /// </summary>
        internal void Serializza(PazienteMW pazienteMW, string outPath)
        {
            if (!Directory.Exists(outPath))
            {
                Directory.CreateDirectory(outPath);
            }



            string outFullPath = null;
            if (!string.IsNullOrWhiteSpace(pazienteMW.CodiceFiscale))
            {
                outFullPath = Path.Combine(outPath, "_export_" + pazienteMW.CodiceFiscale + ".json");
            }
            else
            {
                // With no CodiceFiscale a fresh GUID names the file, so such patients never
                // collide with each other.
                outFullPath = Path.Combine(outPath, "_export_" + Guid.NewGuid().ToString() + ".json");
            }


            //Costruzione del dataset.
            var json = JsonConvert.SerializeObject(pazienteMW, Newtonsoft.Json.Formatting.Indented);
            File.WriteAllText(outFullPath, json.ToString());
            
            
        }

        /// <summary>
        /// Builds outDefaultPath\ALLEGATI in two phases. First, attachments found on disk are
        /// decrypted into it. Second, each certificate's signed parts are fetched, rebuilt into a
        /// PDF, XML or RTF file and written to ALLEGATI\CERTIFICATI with a CSV index. If anything
        /// was written, the folder is zipped to ALLEGATI.zip and then removed. gotStuff records
        /// whether either phase produced a file.
        /// </summary>
        internal void EsportaAllegati(PazienteMW pazienteMW, string outDefaultPath)
        {
            string tmp = Path.Combine(outDefaultPath, "ALLEGATI");
            bool gotStuff = false;
            if (pazienteMW.Allegati != null && pazienteMW.Allegati.Count > 0)
            {
                if (!Directory.Exists(tmp))
                {
                    Directory.CreateDirectory(tmp);
                }

                // The registry supplies the main image folder and any extra folders. Every
                // attachment is searched for in these folders.
                string mainPath = RegistryUtility.GetMainImagePathFromRegistry();
                List<string> altPaths = RegistryUtility.ImageAdditionalPaths();

                foreach (Allegato all in pazienteMW.Allegati)
                {
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(all.NomeFile))
                        {
                            // TrovaAllegato returns the first folder that contains the file, or
                            // null when no folder does.
                            all.NomeDirectory = this.TrovaAllegato(all.NomeFile, mainPath, altPaths);

                            if (!string.IsNullOrWhiteSpace(all.NomeDirectory))
                            {
                                all.FullPathName = Path.Combine(all.NomeDirectory, all.NomeFile);
                            }

                            // When no folder was found, FullPathName keeps whatever value it
                            // already had, so a path that was set earlier is still used.
                            if (!string.IsNullOrWhiteSpace(all.FullPathName))
                            {
                                gotStuff = true;
                                string tmp2 = Path.Combine(tmp, all.NomeFile);
                                // Name clashes get a numeric prefix. If "a.pdf" already exists,
                                // the next candidates are "0_a.pdf", then "1_a.pdf", and so on.
                                int i = 0;
                                while (File.Exists(tmp2))
                                {
                                    tmp2 = Path.Combine(tmp, i.ToString() + "_" + all.NomeFile);
                                    i++;
                                }
                                cryptoAttachment.DecryptFile(all.FullPathName, tmp2);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one attachment is logged and the loop continues with the
                        // next one.
                        logger.Error(ex);
                    }
                }
            }

            Dictionary<string, string> dictCertificati = new Dictionary<string, string>();
            // This first pair becomes the CSV header row. That is why the index is written only
            // when the count exceeds 1, meaning at least one certificate was saved.
            dictCertificati.Add("id", "nome");
            if (pazienteMW.Certificati != null && pazienteMW.Certificati.Count > 0)
            {
                if (!Directory.Exists(tmp))
                {
                    Directory.CreateDirectory(tmp);
                }

                string tmpCert = Path.Combine(tmp, "CERTIFICATI");
                if(!Directory.Exists(tmpCert))
                {
                Directory.CreateDirectory(tmpCert);
                }
                
                foreach (Certificato cert in pazienteMW.Certificati)
                {
                    // The stored parts of each certificate are loaded by patient id and
                    // certificate id.
                    List<Allegato> allegati = allegatiAdapter.GetAllegatiByIdCertificato(cert.IdPazienteMw.IdStr, cert.Id);
                    string certSignedBlob = null;

                    // The text of every PDF_SIGNED part is concatenated in the order the adapter
                    // returns them. Appending to the null start value simply yields the text.
                    foreach (Allegato all in allegati)
                    {
                        if (all.Tipo != null)
                            if (all.Tipo == TipoAllegato.PDF_SIGNED) 
                        {
                            certSignedBlob += all.Testo;
                        }
                    }

                    if (!string.IsNullOrWhiteSpace(certSignedBlob))
                    {
                        string certType = "pdf";
                        byte[] cleanCert = null;
                        // Text that already starts with a PDF or XML header is saved as UTF-8
                        // bytes. Anything else is treated as a base64 Millewin LZO blob.
                        if(certSignedBlob.StartsWith("%PDF"))
                        {
                            cleanCert = Encoding.UTF8.GetBytes(certSignedBlob);
                            certType = "pdf";
                        }
                        else if (certSignedBlob.StartsWith("<?xml"))
                        {
                            cleanCert = Encoding.UTF8.GetBytes(certSignedBlob);
                            certType = "xml";
                        }
                        else
                        {
                            byte[] certSignedByArray = null;
                            try
                            {
                                // Invalid base64 raises FormatException, which is logged and
                                // leaves the certificate unsaved. Other exceptions are not caught
                                // here.
                                certSignedByArray = uncompressMillewinLzo(certSignedBlob);
                            }
                            catch (FormatException ex)
                            {
                                logger.Error(ex);
                            }

                            if (certSignedByArray != null)
                            {
                                // Detects the real format of the decompressed bytes. A null result
                                // means the format is unknown, and the certificate is skipped.
                                KeyValuePair<byte[], string>? cleaned = getCleanByteArray(certSignedByArray);
                                if (cleaned != null)
                                {
                                    cleanCert = cleaned.Value.Key;
                                    certType = cleaned.Value.Value;
                                }
                                else
                                {
                                    cleanCert = null;
                                    certType = null;
                                }

                            }
                        }

                        if (cleanCert != null)
                        {
                            gotStuff = true;
                            string tmp2 = cert.Id;
                            // The certificate id, with invalid file-name characters replaced, plus
                            // the detected extension becomes the file name, for example "C/1" with
                            // pdf gives "C_1.pdf".
                            tmp2 = this.makeValidFileName(tmp2) + "." + certType;
                            string fullPath = Path.Combine(tmpCert, tmp2);
                            int i = 0;
                            while (File.Exists(fullPath))
                            {
                                tmp2 = i.ToString() + "_" + tmp2;
                                fullPath = Path.Combine(tmpCert, tmp2);
                            }

                            // Dictionary.Add throws on a repeated certificate id, and that
                            // exception leaves this method uncaught.
                            dictCertificati.Add(cert.Id, tmp2);
                            File.WriteAllBytes(fullPath, cleanCert);
                        }
                    }
                }

                if (dictCertificati.Count > 1)
                {
                    StringBuilder stringCertificati = new StringBuilder();
                    foreach (var certCouple in dictCertificati)
                    {
                        // Each row has the form "id,filename," with a trailing comma, for example
                        // "C_1,C_1.pdf,".
                        stringCertificati.AppendLine(certCouple.Key + "," + certCouple.Value + ",");
                    }
                    File.WriteAllText(Path.Combine(tmpCert, "certificati.csv"), stringCertificati.ToString());
                }
            }

            if (gotStuff)
            {
                //Faccio la compressione.
                try
                {
                    // Files inside tmp and its subfolders are counted. If there are none, the folder is
                    // neither zipped nor deleted.
                    string[] files = Directory.GetFiles(tmp, "*", SearchOption.AllDirectories);
                    // The zip is created only when the folder tree actually contains files, and
                    // the folder is deleted only after zipping.
                    string outZip = Path.Combine(outDefaultPath, "ALLEGATI.zip");
                    if(files != null && files.Length > 0)
                    {
                        Utility.Zip.ZipFolder(tmp, null, outZip, null);
                        DirectoryInfo dirInfos = new DirectoryInfo(tmp);
                        // Attributes are reset to Normal on the folder and on everything inside
                        // it. Directory.Delete refuses to remove read-only entries.
                        dirInfos.Attributes = FileAttributes.Normal;
                        foreach (FileSystemInfo fsi in dirInfos.GetFileSystemInfos("*", SearchOption.AllDirectories))
                        {
                            fsi.Attributes = FileAttributes.Normal;
                        }
                        Directory.Delete(tmp, true);
                    }
                }
                catch (Exception ex)
                {
                    // A failure while zipping or deleting is only logged. In that case the
                    // ALLEGATI folder may be left on disk.
                    logger.Error(ex);
                }
            }
            
        }

        /// <summary>
        /// Base64-decodes the blob, drops its first 4 bytes as the Millewin header, re-encodes the
        /// rest to base64 and hands that to LzoWrapper for decompression. For example, 10 decoded
        /// bytes leave 6 for LZO. Input shorter than 4 bytes returns null.
        /// </summary>
        private byte[] uncompressMillewinLzo(string blob)
        {
            //controllo header MilleWin

            byte[] inputArray = Convert.FromBase64String(blob);

            if (inputArray == null)
            {
                return null;
            }
            if (inputArray.Length < 4)
            {
                return null;
            }
            byte[] millewinLzoCleanArray = new byte[inputArray.Length - 4];
            Array.Copy(inputArray, 4, millewinLzoCleanArray, 0, inputArray.Length - 4);

            string millewinLzoCleanBlob = Convert.ToBase64String(millewinLzoCleanArray);

            return lzoWrapper.DecryptLzoString(millewinLzoCleanBlob, true); 
            


        }

        /// <summary>
        /// Each signature check compares the leading bytes with a fixed byte array. Null input, or
        /// input shorter than the length tested, returns false.
        /// </summary>
        private bool isPdf(byte[] bArr)
        {
            if (bArr == null || bArr.Length < 4)
            {
                return false;
            }
            byte[] pdf = { 0x25, 0x50, 0x44, 0x46 };
            if(bArr[0] == pdf[0] && bArr[1] == pdf[1] && bArr[2] == pdf[2] && bArr[3] == pdf[3])
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Needs at least 5 bytes because its signature is five bytes long.
        /// </summary>
        private bool isRtf(byte[] bArr)
        {
            if (bArr == null || bArr.Length < 5)
            {
                return false;
            }
            byte[] rtf = { 0x7b, 0x5c, 0x72, 0x74, 0x66 };
            if (bArr[0] == rtf[0] && bArr[1] == rtf[1] && bArr[2] == rtf[2] && bArr[3] == rtf[3] && bArr[4] == rtf[4])
            {
                return true;
            }
            return false;
        }
        private bool isMime(byte[] bArr)
        {
            if (bArr == null || bArr.Length < 4)
            {
                return false;
            }
            byte[] mime = { 0x4D, 0x49, 0x4D, 0x45 };
            if (bArr[0] == mime[0] && bArr[1] == mime[1] && bArr[2] == mime[2] && bArr[3] == mime[3])
            {
                return true;
            }
            return false;
        }

        private bool isXml(byte[] bArr)
        {
            if (bArr == null || bArr.Length < 4)
            {
                return false;
            }
            byte[] mime = { 0x3c, 0x3f, 0x78, 0x6d, 0x6c };
            if (bArr[0] == mime[0] && bArr[1] == mime[1] && bArr[2] == mime[2] && bArr[3] == mime[3])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Identifies the certificate format from its leading bytes and checks in this order: PDF,
        /// MIME, RTF, XML. It returns the bytes to save together with the file extension. Only MIME
        /// content is transformed; the other formats return the input array unchanged. Null or
        /// fewer than 4 bytes gives null.
        /// </summary>
        private KeyValuePair<byte[], string>? getCleanByteArray(byte[] bArr)
        {
            if(bArr == null || bArr.Length < 4)
            {
                return null;
            }
            if(isPdf(bArr))
            {
                return new KeyValuePair<byte[], string>(bArr, "pdf");
            }

            if (isMime(bArr))
            {
                // Every MIME part is decoded and its text is concatenated into one string using
                // code page 1252. Any part declared as text/xml marks the whole result as xml;
                // otherwise the result defaults to pdf.
                var bodyPart = Eu.Teltaza.MilleCommons.Utility.MIME.MimeManager.GetMimePartList(bArr);
                System.Text.Encoding enc = Encoding.GetEncoding(1252);
                string xmlContent = string.Empty;
                string certificateType = null;
                foreach (var part in bodyPart)
                {
                    if (part.ContentType != null && part.ContentType.MimeType == "text/xml")
                    {
                        certificateType = "xml";
                    }
                    if (part is MimeKit.TextPart textPart)
                    {
                        
                        // Text parts are tried as base64 first. If decoding fails, the raw text is
                        // appended instead.
                        string enc64 = textPart.GetText(enc);
                        try
                        {
                            byte[] dec64 = Convert.FromBase64String(enc64);
                            xmlContent += enc.GetString(dec64);
                        }
                        catch
                        {
                            xmlContent += enc64;
                        }
                    }
                    else if (part != null)
                    {
                        byte[] mimeBytes = null;
                        using (MemoryStream ms = new MemoryStream())
                        {
                            // Non-text parts are decoded from their transfer encoding into a
                            // memory buffer before being converted to text.
                            part.Content.DecodeTo(ms);
                            mimeBytes = ms.ToArray();
                        }
                        xmlContent += enc.GetString(mimeBytes);
                    }
                    else if (part.ContentType != null)
                    {
                        logger.Debug(part.ContentType.ToString());
                    }
                }

                if(string.IsNullOrWhiteSpace(certificateType))
                {
                    certificateType = "pdf";
                }
                // The combined string is re-encoded with code page 1252, so byte values survive
                // the round trip through string.
                return new KeyValuePair<byte[], string>(enc.GetBytes(xmlContent), certificateType);
            }
            if (isRtf(bArr))
            {
                return new KeyValuePair<byte[], string>(bArr, "rtf");
            }
            if(isXml(bArr))
            {
                return new KeyValuePair<byte[], string>(bArr, "xml");
            }
            // The "X4" format pads each byte to four hex digits, for example a byte 0xAB is logged
            // as 0x00AB.
            logger.Warn("Certificato di formato sconosciuto. Primi 4 byte di signature: 0x" + bArr[0].ToString("X4") + " " + 
                                              "0x" + bArr[1].ToString("X4") + " " + 
                                              "0x" + bArr[2].ToString("X4") + " " + 
                                              "0x" + bArr[3].ToString("X4") );
            return null;
        }

        /// <summary>
        /// Looks for the file in path1 first, then in each extra path in list order, and returns
        /// the first folder that contains it. On any exception, such as a null folder passed to
        /// Path.Combine, it logs the error and returns null.
        /// </summary>
        private string TrovaAllegato(string nome, string path1, List<string> paths)
        {
            if(logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.AllegatiUtils.TrovaAllegato");
            }
            string ret = null;
            try
            {
                if (File.Exists(Path.Combine(path1, nome)))
                {
                    ret = path1;
                }
                else if (paths != null)
                {
                    foreach (string path2 in paths)
                    {
                        if (File.Exists(Path.Combine(path2, nome)))
                        {
                            ret = path2;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return ret;
        }

        /// <summary>
        /// Writes the exemption catalogue to anag_esenzioni.json. Any failure is logged rather than
        /// thrown.
        /// </summary>
        internal void EsportaAnagraficaEsenzioni(string outPath)
        {
            try
            {
                List<IEsenzioneBase> esenzioni = esenzioniAdapter.GetAnagraficaEsenzioni();

                if (!Directory.Exists(outPath))
                {
                    Directory.CreateDirectory(outPath);
                }

                string outFullPath = Path.Combine(outPath, "anag_esenzioni.json");


                //Costruzione del dataset.
                var json = JsonConvert.SerializeObject(esenzioni, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(outFullPath, json.ToString());
            }
            catch(Exception ex)
            {
                logger.Error(ex);
            }
        }
        
        /// <summary>
        /// Writes anag_accertamenti.json as a list of code pairs. Pairs from GetTranscode come
        /// first. After them, each exam not yet transcoded is paired with its own id minus the
        /// region prefix. For example, with prefix "XY" the id "XY123" maps to "123".
        /// </summary>
        internal void EsportaAnagraficaAccertamenti(string outPath)
        {
            try
            {
                List<KeyValuePair<string, string>> tmpTransCod = GetTranscode(parametriDb);
                if (tmpTransCod == null)
                {
                    tmpTransCod = new List<KeyValuePair<string, string>>();
                }
                List<Accertamento> accertamenti = accertamentoAdapter.GetAccertamentiNonTranscodificati(prefisso);
                if(accertamenti != null)
                {
                    foreach(Accertamento acc in accertamenti)
                    {
                        // An id shorter than the prefix, or a null prefix, throws here. The catch
                        // below then logs the error and no file is written.
                        tmpTransCod.Add(new KeyValuePair<string, string>(acc.Id, acc.Id.Substring(prefisso.Length)));
                    }
                }
                if (!Directory.Exists(outPath))
                {
                    Directory.CreateDirectory(outPath);
                }

                string outFullPath = Path.Combine(outPath, "anag_accertamenti.json");


                //Costruzione del dataset.
                var json = JsonConvert.SerializeObject(tmpTransCod, Newtonsoft.Json.Formatting.Indented);
                File.WriteAllText(outFullPath, json.ToString());
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        /// <summary>
        /// Returns the exam code pairs for codeRegione from the database. TRANSCOD.dbf in the
        /// application folder is read only when the database returns no rows. Errors are logged,
        /// and the pairs collected so far are returned, possibly none.
        /// </summary>
        private List<KeyValuePair<string, string>> GetTranscode(DBConnectionParams pars)
        {
            // The application path comes from the registry and is read outside the try block, so a
            // failure there reaches the caller.
            string appPath = RegistryUtility.GetAppPath();
            List<KeyValuePair<string, string>> transCod = new List<KeyValuePair<string, string>>();
            try
            {
                using (MilleDbStorage dbAdapter = new MilleDbStorage(pars))
                {

                    List<MilleBridge.DBModel.transcod> tmp = dbAdapter.GetTranscode(codeRegione);
                    if (tmp != null && tmp.Count > 0)
                    {
                        foreach (MilleBridge.DBModel.transcod trans in tmp)
                        {
                            transCod.Add(new KeyValuePair<string, string>(trans.codice_mw, trans.codice_es));
                        }
                    }
                    else
                    {
                        string tmpPath = Path.Combine(appPath, "TRANSCOD.dbf");
                        if (File.Exists(tmpPath))
                        {
                            DataTable dt = ParseDBF.ReadDBF(tmpPath, false);
                            foreach (DataRow row in dt.Rows)
                            {
                                transCod.Add(new KeyValuePair<string, string>(row["codice_mw"].ToString(),
                                                                              row["codice_es"].ToString()));

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }

            return transCod;
        }

        /// <summary>
        /// Replaces invalid file-name characters with "_". The regex has two alternatives. The
        /// first matches trailing dots, together with any invalid characters just before them. The
        /// second matches each run of invalid characters. For example, "a/b." becomes "a_b_". If
        /// the replacement throws, the name is returned unchanged.
        /// </summary>
        private string makeValidFileName(string name)
        {
            //Potenzialmente potrebbero trovarsi caratteri anomali nei nomi degli allegati/certificati
            //che vengono concatenati alla serializzazione.
            try
            {
                string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                string invalidRegStr = string.Format("([{0}]*\\.+$)|([{0}]+)", invalidChars);

                return Regex.Replace(name, invalidRegStr, "_");
            }
            catch
            {
                return name;
            }
        }

    }
}
