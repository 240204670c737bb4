/*
 * Helpers for attachment files: they map extensions and leading bytes to an attachment kind, find
 * a file across folders, turn TIFF and BMP files into JPEG copies in the temporary folder, build
 * display titles, and translate between reference kinds and table names. ConvertIfNeeded is the
 * main pipeline. It checks whether the file exists and is encrypted, then reads it either from
 * disk or through a decrypted stream. TIFFs go through the frame splitter and BMPs through the
 * JPEG re-encoder, and every produced path is handed to the encryption object, which decides which
 * paths are kept. Settings such as the scanner choice and whether authorizations are shown are
 * read and written through the shared ManagerProxy instance. Many public methods log failures and
 * return a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing;
using DAO.Millewin;
using Utility;
using DAO;
using System.IO;
using System.Configuration;
using log4net;
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegatiLib
{
    public static class AllegatiUtils
    {
        /// <summary>
        /// Single logger shared by every static method; the debug entry messages are only sent when
        /// debug level is enabled.
        /// </summary>
        private static ILog logger = log4net.LogManager.GetLogger(typeof(AllegatiUtils));

        /// <summary>
        /// Maps a file extension, given without the leading dot and compared case-insensitively, to
        /// an attachment kind. For example, "JPEG" lowers to "jpeg" and yields immagine, while
        /// ".pdf" matches no case and falls to altro. Every branch assigns a value, so the nullable
        /// result is never null; a null extension throws on ToLowerInvariant.
        /// </summary>
        public static TipiDiAllegato? ClassificaAllegato(String extension)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.ClassificaAllegato");

            TipiDiAllegato? altro = null;

            switch (extension.ToLowerInvariant())
            {
                case "pdf":
                    altro = TipiDiAllegato.pdf;
                    break;
                case "doc":
                    altro = TipiDiAllegato.documento;
                    break;
                case "docx":
                    altro = TipiDiAllegato.documento;
                    break;
                case "xls":
                    altro = TipiDiAllegato.excel;
                    break;
                case "csv":
                    altro = TipiDiAllegato.excel;
                    break;
                case "xlsx":
                    altro = TipiDiAllegato.excel;
                    break;
                case "jpg":
                    altro = TipiDiAllegato.immagine;
                    break;
                case "jpeg":
                    altro = TipiDiAllegato.immagine;
                    break;
                case "png":
                    altro = TipiDiAllegato.immagine;
                    break;
                case "bmp":
                    altro = TipiDiAllegato.immagine;
                    break;
                case "tif":
                    altro = TipiDiAllegato.immagine;
                    break;
                case "tiff":
                    altro = TipiDiAllegato.immagine;
                    break;
                case "html":
                    altro = TipiDiAllegato.html;
                    break;
                case "htm":
                    altro = TipiDiAllegato.html;
                    break;
                case "txt":
                    altro = TipiDiAllegato.testo;
                    break;
                case "rtf":
                    altro = TipiDiAllegato.rtf;
                    break;
                case "odt":
                    altro = TipiDiAllegato.odt;
                    break;
                default:
                    altro = TipiDiAllegato.altro;
                    break;
            }
            return altro;
        }

        /// <summary>
        /// Returns the folder that holds nome, not the full file path. It searches path1 and its
        /// immediate subfolders first, then each folder in paths the same way. An empty string
        /// means the file was not found; any exception, such as a folder that does not exist, is
        /// logged and also ends with an empty string.
        /// </summary>
        public static string TrovaAllegato(string nome, string path1, List<string> paths)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.TrovaAllegato");

            string path = String.Empty;
            try
            {
                path = SeekInFolders(path1, nome);
                if (String.IsNullOrEmpty(path))
                {
                    if (paths != null)
                    {
                        foreach (string p in paths)
                        {
                            // Entries equal to path1 ignoring case are skipped, so the first
                            // folder is not scanned twice.
                            if (!p.ToLower().Equals(path1.ToLower()))
                            {
                                path = SeekInFolders(p, nome);
                                if (!String.IsNullOrEmpty(path))
                                    return path;
                            }

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return path;
        }

        /// <summary>
        /// Checks folderpath itself, then only its direct subdirectories with no deeper recursion.
        /// It returns the first folder, in the order GetDirectories gives them, in which the file
        /// exists, or an empty string.
        /// </summary>
        private static string SeekInFolders(string folderpath, string nome)
        {
            string path = String.Empty;
            if (File.Exists(Path.Combine(folderpath, nome)))
                path = folderpath;
            else
            {
                DirectoryInfo di = new DirectoryInfo(folderpath);
                foreach (DirectoryInfo subdir in di.GetDirectories())
                {
                    if (File.Exists(Path.Combine(subdir.FullName, nome)))
                    {
                        path = subdir.FullName;
                        break;

                    }
                }

            }
            return path;

        }

        /// <summary>
        /// True only when the application setting isAdmin is exactly "1" and the debug message
        /// manager reports debugging. A missing setting makes the indexer return null, so ToString
        /// throws and the catch turns that into false.
        /// </summary>
        public static bool IsMwDebugging()
        {
            try
            {
                if (ConfigurationManager.AppSettings["isAdmin"].ToString() != "1")
                    return false;

            }
            catch
            {
                return false;
            }

            return ManagerProxy.getInstance().DebugMessageManager.IsMwDebugging();
        }

        /// <summary>
        /// Re-encodes the image at bmpPath as a JPEG at filenameOut with the quality parameter set
        /// to 75. Exceptions are logged and rethrown, so the caller decides how to react;
        /// ConvertIfNeeded catches them and produces no output for that file.
        /// </summary>
        private static void SaveJPG100(String bmpPath, string filenameOut)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.SaveJPG100");

            try
            {
                Bitmap bmpFirst = LoadImageSafe(bmpPath);

                System.Drawing.Imaging.EncoderParameters encParams = new EncoderParameters(1);
                encParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 75L);
                ImageCodecInfo imageCodecInfo = null;

                // The loop keeps the last listed entry whose format id matches JPEG, and Save then
                // uses it together with encParams.
                foreach (ImageCodecInfo encDecInfo in ImageCodecInfo.GetImageDecoders())
                    if (encDecInfo.FormatID == ImageFormat.Jpeg.Guid)
                        imageCodecInfo = encDecInfo;

                bmpFirst.Save(filenameOut, imageCodecInfo, encParams);
                bmpFirst.Dispose();

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }


        }

        /// <summary>
        /// Builds a bitmap from the file, clones it and disposes the instance opened from the path,
        /// so the caller owns and must dispose the returned copy.
        /// </summary>
        private static Bitmap LoadImageSafe(string path)
        {
            using (Bitmap temp = new Bitmap(path))
            {
                return (Bitmap)temp.Clone();
            }
        }

        /// <summary>
        /// Stream variant used for decrypted input. The bitmap is read from fileStream, which the
        /// caller keeps owning and closes, and the same quality-75 JPEG encoding applies.
        /// </summary>
        private static void SaveJPG100(System.IO.Stream fileStream, string filenameOut)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.SaveJPG1002");

            try
            {
                Bitmap bmpRes = new Bitmap(fileStream);

                System.Drawing.Imaging.EncoderParameters encParams = new EncoderParameters(1);
                encParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 75L);
                ImageCodecInfo imageCodecInfo = null;

                foreach (ImageCodecInfo encDecInfo in ImageCodecInfo.GetImageDecoders())
                    if (encDecInfo.FormatID == ImageFormat.Jpeg.Guid)
                        imageCodecInfo = encDecInfo;

                bmpRes.Save(filenameOut, imageCodecInfo, encParams);

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Splits a TIFF into one JPEG per frame in the temporary folder and returns the paths in
        /// frame order. For "scan.tif" with three frames, the outputs are named scan0.jpg,
        /// scan1.jpg and scan2.jpg. On an exception the error is logged; the result is null if the
        /// failure came before frames were counted, otherwise the array with any unwritten later
        /// slots still null.
        /// </summary>
        private static String[] ConvertTiffToJpeg(String fileName)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.ConvertTiffToJpeg1");

            String[] outfile = null;
            try
            {
                // save each frame to a file
                using (System.Drawing.Image bmp = System.Drawing.Image.FromFile(fileName))
                {
                    // Frames are counted and selected along the first frame dimension the image
                    // reports.
                    FrameDimension fd = new FrameDimension(bmp.FrameDimensionsList[0]);
                    int frames = bmp.GetFrameCount(fd);
                    outfile = new String[frames];
                    for (int i = 0; i < frames; i++)
                    {
                        // SelectActiveFrame changes which frame bmp exposes, and new Bitmap(bmp)
                        // copies just that frame, so each frame is saved separately.
                        bmp.SelectActiveFrame(fd, i);
                        using (Bitmap page = new Bitmap(bmp))
                        {
                            outfile[i] = Path.GetTempPath() + "\\" + Path.GetFileNameWithoutExtension(fileName) + i.ToString()
                                + ".jpg";
                            page.Save(outfile[i], ImageFormat.Jpeg);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return outfile;
        }
        
        /// <summary>
        /// Same per-frame split for decrypted data read from a stream. originalName supplies the
        /// base name because the stream has none, so the output names match those of the file-based
        /// overload.
        /// </summary>
        private static String[] ConvertTiffToJpeg(System.IO.Stream fileStream, string originalName)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.ConvertTiffToJpeg2");

            String[] outfile = null;
            try
            {
                // save each frame to a file
                using (System.Drawing.Image bmp = System.Drawing.Image.FromStream(fileStream))
                {
                    FrameDimension fd = new FrameDimension(bmp.FrameDimensionsList[0]);
                    int frames = bmp.GetFrameCount(fd);
                    outfile = new String[frames];
                    for (int i = 0; i < frames; i++)
                    {
                        bmp.SelectActiveFrame(fd, i);
                        using (Bitmap page = new Bitmap(bmp))
                        {
                            outfile[i] = Path.GetTempPath() + "\\" + Path.GetFileNameWithoutExtension(originalName)
                                + i.ToString() + ".jpg";
                            page.Save(outfile[i], ImageFormat.Jpeg);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return outfile;
        }

        /// <summary>
        /// Returns the files to show for an attachment; a null, empty or missing fileName gives an
        /// empty array. TIFFs become one JPEG per frame, BMPs one JPEG in the temporary folder, and
        /// anything else keeps the original path. Encrypted files are read through a decrypted
        /// stream instead of from disk. Each resulting path is passed to CriptaESostituisciFile and
        /// kept only when it returns true, so a failed conversion or a false return also shrinks
        /// the result, down to an empty array.
        /// </summary>
        public static String[] ConvertIfNeeded(String fileName, LogicEncryption enc)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.ConvertIfNeeded");

            String[] risultato = null;

            Boolean fileEsistente = false;
            if (!String.IsNullOrEmpty(fileName) && File.Exists(fileName))
                fileEsistente = true;

            bool isEncrypted = false;
            if (fileEsistente)
            {
                // The stream is closed as soon as the check ends, before any conversion opens the
                // same file again.
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    isEncrypted = enc.IsEncrypted(fs);
            }

            if (fileEsistente && !isEncrypted)
            {
                // The test is on the lowercase suffix without a dot, so "a.TIFF" and "a.tif" both
                // take the TIFF path.
                if (fileName.ToLowerInvariant().EndsWith("tif") ||
                    fileName.ToLowerInvariant().EndsWith("tiff"))
                {
                    risultato = ConvertTiffToJpeg(fileName);
                }
                else if (fileName.ToLowerInvariant().EndsWith("bmp"))
                {
                    // For a source named foto.bmp in any folder, the output is foto.jpg directly
                    // in the temporary folder.
                    string jpgName = Path.GetFileNameWithoutExtension(fileName) + ".jpg";
                    string pathOut = Path.Combine(Path.GetTempPath(), jpgName);
                    try
                    {
                        SaveJPG100(fileName, pathOut);
                        risultato = new String[] { pathOut };
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                }
                else
                {
                    risultato = new String[] { fileName };
                }
            }
            else if (fileEsistente && isEncrypted)
            {
                if (fileName.ToLowerInvariant().EndsWith("tif") ||
                    fileName.ToLowerInvariant().EndsWith("tiff"))
                {
                    // The decrypted stream is disposed after the split, and the output names still
                    // come from fileName.
                    using (Stream inStream = enc.GetDecryptedStream(fileName))
                        risultato = ConvertTiffToJpeg(inStream, fileName);
                }
                else if (fileName.ToLowerInvariant().EndsWith("bmp"))
                {
                    string jpgName = Path.GetFileNameWithoutExtension(fileName) + ".jpg";
                    String pathOut = Path.Combine(Path.GetTempPath(), jpgName);
                    try
                    {
                        using (Stream inStream = enc.GetDecryptedStream(fileName))
                            SaveJPG100(inStream, pathOut);
                        risultato = new String[] { pathOut };
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex);
                    }
                }
                else
                {
                    // Other kinds are returned as the original path, the same file that
                    // IsEncrypted reported as encrypted.
                    risultato = new String[] { fileName };
                }
            }

            List<string> ris = new List<string>();
            if (risultato != null)
            {
                // CriptaESostituisciFile is called on every produced path, including the original
                // file when no conversion happened; paths for which it returns false are dropped.
                foreach (string fileCkeck in risultato)
                {
                    if (enc.CriptaESostituisciFile(fileCkeck))
                        ris.Add(fileCkeck);
                }
            }

            return ris.ToArray();
        }

        /// <summary>
        /// Picks a display title from the first non-null linked record, in the order accertamento,
        /// certificato, descrizione, problema, piano terapeutico, concessione. With none of them
        /// given, it falls back to the attachment's own note, then its insertion date, then a fixed
        /// text. allegato is only read in those last branches, so it is not touched when a linked
        /// record is given.
        /// </summary>
        public static String CercaTitolo(
            Beans.Allegato allegato,
            Beans.Accertamento acc,
            Beans.Certificato cert,
            Beans.SOVP desc,
            Beans.Problema probl,
            Beans.PianoTerapeutico piate,
            Beans.Concessione con,
            String idFascicolo = null)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.CercaTitolo");

            String titolo = null;

            if (acc != null)
            {
                titolo = "Accertamento: " + acc.Nome;
            }
            else if (cert != null)
            {
                // This branch reads DataRegistrazione.Value, so a certificate passed here needs a
                // registration date.
                titolo = "Certificato del " + cert.DataRegistrazione.Value.ToString("dd-MM-yyyy");
            }
            else if (desc != null)
            {
                titolo = "Descrizione: " + desc.Descrizione;
            }
            else if (probl != null)
            {
                titolo = "Problema: " + probl.Descrizione;
            }
            else if (piate != null)
            {
                titolo = "Piano Terapeutico: " + piate.Nome;
            }
            else if (con != null)
            {
                // For an authorization, the linked plan name takes priority over the authorization
                // date. The date is formatted with slashes, unlike the dash format used for the
                // other dates.
                if (con.Ppip != null)
                {
                    titolo = "Autorizzazione: " + con.Ppip.Nome;

                }
                else if (con.DataAutorizzazione.HasValue)
                {
                    titolo = "Autorizzazione: " + con.DataAutorizzazione.Value.ToString("dd/MM/yyyy");
                }
                else
                    titolo = "Autorizzazione";
            }
            else if (!String.IsNullOrWhiteSpace(allegato.Annotazione) && !String.IsNullOrWhiteSpace(idFascicolo) && idFascicolo != allegato.Annotazione)
            {
                titolo = "Nota:" + allegato.Annotazione;
            }
            else if (allegato.DataInserimento.HasValue)
            {
                titolo = "Allegato del " + allegato.DataInserimento.Value.ToString("dd-MM-yyyy");
            }
            else
                titolo = "Allegato al paziente";
            return titolo;
        }

        /// <summary>
        /// Maps a reference kind to its table name. pianiterapeutici and concessioni share one
        /// table, and any other value, including allegati, gives cart_immagini.
        /// </summary>
        public static String GetRiferimentoTestuale(RiferimentoAllegato rifAll)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.GetRiferimentoTestuale");

            String rifTab = null;
            if (rifAll == RiferimentoAllegato.accertamenti)
                rifTab = "cart_accert";
            else if (rifAll == RiferimentoAllegato.certificati)
                rifTab = "cart_certif";
            else if (rifAll == RiferimentoAllegato.descrizioniProblemi)
                rifTab = "cart_descriz";
            else if (rifAll == RiferimentoAllegato.pianiterapeutici)
                rifTab = "cart_concessioni_pip";
            else if (rifAll == RiferimentoAllegato.problemi)
                rifTab = "cart_problemi";
            else if (rifAll == RiferimentoAllegato.concessioni)
                rifTab = "cart_concessioni_pip";
            else
                rifTab = "cart_immagini";

            return rifTab;
        }

        /// <summary>
        /// Reverse lookup, trimmed and case-insensitive; null, empty or unknown names,
        /// cart_immagini among them, give allegati. The shared table name always reads back as
        /// pianiterapeutici, including when it was produced from concessioni.
        /// </summary>
        public static RiferimentoAllegato GetRiferimento(string rifTabella)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.GetRiferimento");

            RiferimentoAllegato rif = RiferimentoAllegato.allegati;
            if (!string.IsNullOrEmpty(rifTabella))
            {
                string trimmed = rifTabella.ToLowerInvariant().Trim();

                if (trimmed == "cart_accert")
                {
                    rif = RiferimentoAllegato.accertamenti;
                }
                else if (trimmed == "cart_certif")
                {
                    rif = RiferimentoAllegato.certificati;
                }
                else if (trimmed == "cart_descriz")
                {
                    rif = RiferimentoAllegato.descrizioniProblemi;
                }
                else if (trimmed == "cart_problemi")
                {
                    rif = RiferimentoAllegato.problemi;
                }
                else if (trimmed == "cart_concessioni_pip")
                {
                    rif = RiferimentoAllegato.pianiterapeutici;
                }
            }
            return rif;
        }

        /// <summary>
        /// True only when the returned resource has allegati_autorizzazioni equal to "1"; a missing
        /// key, any other value or any error gives false.
        /// </summary>
        public static Boolean VisualizzaConcessioni()
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.VisualizzaConcessioni");

            Boolean conc = false;
            try
            {
                Dictionary<string, Object> valOutput = ManagerProxy.getInstance().PropertiesManager.getResource("", null, "Elvetia-Teltaza");
                if (valOutput.ContainsKey("allegati_autorizzazioni") &&
                    valOutput["allegati_autorizzazioni"].ToString() == "1")
                    conc = true;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return conc;
        }

        /// <summary>
        /// Returns the stored scanner name from the OPZIONI resource, or null when the key is
        /// absent or the read fails.
        /// </summary>
        public static string GetScannerDeviceName()
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.GetScannerDeviceName");

            String name = null;
            try
            {
                Dictionary<string, Object> valOutput = ManagerProxy.getInstance().PropertiesManager.getResource("OPZIONI", null, "Elvetia-Teltaza");
                if (valOutput.ContainsKey("ScannerDeviceName"))
                    name = valOutput["ScannerDeviceName"].ToString();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return name;
        }

        /// <summary>
        /// The number comes back as the stored text without parsing; it is null when the key is
        /// missing or the read fails.
        /// </summary>
        public static string GetScannerDeviceNumber()
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.GetScannerDeviceNumber");

            String number = null;
            try
            {
                Dictionary<string, Object> valOutput = ManagerProxy.getInstance().PropertiesManager.getResource("OPZIONI", null, "Elvetia-Teltaza");
                if (valOutput.ContainsKey("ScannerDeviceNumber"))
                    number = valOutput["ScannerDeviceNumber"].ToString();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return number;
        }

        /// <summary>
        /// Stores both scanner settings; a negative number or a null or empty name is saved as an
        /// empty string. The name is written first, so if that write throws, the number is not
        /// written. The result is true only when both writes report success.
        /// </summary>
        public static Boolean SetDefaultScanner(int scannerNumber, string scannerName)
        {
            if (logger.IsDebugEnabled) logger.Debug("GestioneAllegati.AllegatiUtils.SetDefaultScanner");

            String devnum = "";
            if (scannerNumber >= 0)
                devnum = scannerNumber.ToString();
            String devname = "";
            if (!String.IsNullOrEmpty(scannerName))
                devname = scannerName;

            Boolean name = false;
            Boolean number = false;
            try
            {
                name = ManagerProxy.getInstance().PropertiesManager.setResourceForNation("OPZIONI", "ScannerDeviceName", devname);
                number = ManagerProxy.getInstance().PropertiesManager.setResourceForNation("OPZIONI", "ScannerDeviceNumber", devnum);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return name && number;
        }


        /// <summary>
        /// Recognizes content by its first five bytes. A null array or one shorter than five bytes
        /// gives null, a match with the fixed sequence gives rtf, and anything else gives null,
        /// since no other signature is checked.
        /// </summary>
        public static TipiDiAllegato? CheckSignature(byte[] byteArr)
        {
            TipiDiAllegato? altro = null;

            if (byteArr != null
                && byteArr.Length >=5
                && byteArr[0] == 123
                && byteArr[1] == 92
                && byteArr[2] == 114
                && byteArr[3] == 116
                && byteArr[4] == 102
                )
            {
                altro = TipiDiAllegato.rtf;
            }


            return altro;
        }
    }
}
