using System.IO;
using log4net;
using System;
using Utility;

namespace ExportPatient
{
    /// <summary>
    /// Classe di utilità per la gestione della crittografia dei file
    /// </summary>
    public class LogicEncryption
    {

        private static readonly ILog logger = LogManager.GetLogger("ExportPatient", "ExportPatientLogger");

        /// <summary>
        /// One CryptoAttachment instance serves every call on this object.
        /// </summary>
        private CryptoAttachment cryptoAttachment;

        /// <summary>
        /// Costruttore
        /// </summary>
        public LogicEncryption()
        {
            this.cryptoAttachment = new CryptoAttachment();
        }

        /// <summary>
        /// Cripta il file in ingresso e copia il file criptato nel percorso di output
        /// </summary>
        public void EncryptFile(String inputFile, String outputFile)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ExportPatient.LogicEncryption.EncryptFile");
            }
            // Errors are logged rather than raised, so callers cannot tell whether the output file
            // was written.
            try
            {
                cryptoAttachment.EncryptFile(inputFile, outputFile);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Cripta il file in ingresso come stream e copia il file criptato nel percorso di output
        /// </summary>
        public void EncryptFile(System.IO.Stream fsIn, String outputFile)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ExportPatient.LogicEncryption.EncryptFile");
            }
            try
            {
                cryptoAttachment.EncryptFile(fsIn, outputFile);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Cripta il file in ingresso
        /// </summary>
        public void EncryptFile(String inputFile)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ExportPatient.LogicEncryption.EncryptFile");
            }
            try
            {
                cryptoAttachment.EncryptFile(inputFile);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Decripta il file in ingresso in percorso di output
        /// </summary>
        public void DecryptFile(String inputFile, String outputFile)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ExportPatient.LogicEncryption.EncryptFile");
            }
            try
            {
                cryptoAttachment.DecryptFile(inputFile, outputFile);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Ritorna il file in uno stream decriptato pronto per essere utilizzato.
        /// </summary>
        public Stream GetDecryptedStream(string inputFile)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ExportPatient.LogicEncryption.GetDecryptedStream");
            }
            // On failure the caller gets this empty MemoryStream instead of an exception.
            Stream cryptostream = new MemoryStream();
            try
            {
                cryptostream = cryptoAttachment.GetDecryptedStream(inputFile);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
            }
            return cryptostream;

        }

        /// <summary>
        /// Controlla se lo stream in ingresso è stato criptato.
        /// </summary>
        public bool IsEncrypted(Stream cs)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ExportPatient.LogicEncryption.GetDecryptedStream");
            }
            // A stream that cannot be checked is reported as not encrypted.
            bool ret = false;
            try
            {
                ret = cryptoAttachment.IsEncrypted(cs);
            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
            }
            return ret;
        }

        /// <summary>
        /// Metodo che controlla se il file nel percorso di input [fullPath] è già criptato;
        /// se è ancora in chiaro lo cripta e lo sostituisce nel percorso originale.
        /// </summary>
        /// <param name="fullPath">path.</param>
        public bool CriptaESostituisciFile(string fullPath)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GestioneAllegati.LogicEncryption.CriptaESostituisciFile");
            }
            bool cInvioOk = false;
            string strFileCriptato = null;
            try
            {

                string strFileName = Path.GetFileName(fullPath);
                // The temporary copy takes the source name with a "ces_" prefix and a fresh GUID,
                // so each call gets its own path.
                strFileCriptato = Path.Combine(Path.GetTempPath(), "ces_" + Guid.NewGuid().ToString() + "_" + strFileName);

                bool cPath = false;

                using (FileStream fsIn = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
                {
                    if (!IsEncrypted(fsIn))
                    {
                        cPath = true;
                    }
                    else
                    {
                        // An already encrypted file counts as success and is left untouched.
                        cInvioOk = true;
                    }
                }

                // The read stream is closed by now, so EncryptFile can reopen the same path
                // without a sharing conflict.
                if (cPath)
                {
                    cryptoAttachment.EncryptFile(fullPath, strFileCriptato);
                }

                // Encryption errors reach the catch below, so the temporary copy is used only
                // when it was written completely; without it the original is left untouched.
                if (File.Exists(strFileCriptato) & cPath)
                {
                    // File.Copy cannot overwrite a read-only target, so the ReadOnly flag is
                    // cleared first and the other attributes are kept.
                    File.SetAttributes(fullPath, File.GetAttributes(fullPath) & ~FileAttributes.ReadOnly);
                    File.Copy(strFileCriptato, fullPath, true);
                    cInvioOk = true;
                    File.Delete(strFileCriptato);
                }
            }
            catch (Exception oErr)
            {
                logger.Error(oErr);
                // Removes a leftover temporary copy so a failed run does not leave plain or
                // partial data in the temp folder.
                if (!string.IsNullOrEmpty(strFileCriptato) && File.Exists(strFileCriptato))
                {
                    File.Delete(strFileCriptato);
                }
            }
            // True only when the file was already encrypted or was replaced by its encrypted copy.
            return cInvioOk;
        }

        /// <summary>
        /// Restituisce una copia temporanea decriptata del file, oppure il file originale se non è criptato.
        /// </summary>
        public string GetDecryptedTempFile(String originalFile)
        {
            String outputDecryptedFile = null;
            try
            {
                using (FileStream fsIn = new FileStream(originalFile, FileMode.Open, FileAccess.Read))
                {
                    if (IsEncrypted(fsIn))
                    {
                        String extension = Path.GetExtension(originalFile);
                        // A fresh GUID name keeps the extension so the copy opens with the same
                        // program; the loop retries on the unlikely clash.
                        outputDecryptedFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + extension);

                        while (File.Exists(outputDecryptedFile))
                        {
                            outputDecryptedFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + extension);
                        }

                        // DecryptFile swallows its errors, so the returned path may point to a
                        // missing or incomplete file.
                        DecryptFile(originalFile, outputDecryptedFile);

                    }
                    else
                    {
                        // A plain file is returned as is, so callers get either a temporary copy
                        // or the original path and must not treat both alike when cleaning up.
                        outputDecryptedFile = originalFile;
                    }
                }

            }
            catch (System.Exception ex)
            {
                logger.Error(ex);
            }
            // Null when the original file cannot be opened.
            return outputDecryptedFile;
        }
    }
}
