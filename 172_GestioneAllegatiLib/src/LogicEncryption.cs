using System;
using GestioneAllegatiLib.Tipi;
using log4net;
using System.IO;
using Utility;

namespace GestioneAllegatiLib
{
    /// <summary>
    /// Wraps CryptoAttachment so that every failure is logged and swallowed. Callers get no
    /// exception and must check the result or the output file instead.
    /// </summary>
    public class LogicEncryption
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(LogicEncryption));
        // Instanzio un oggetto della libreria che mi permette di decriptare o criptare una stringa
        CryptoAttachment cryptoAttachment;

        /// <summary>
        /// Costruttore della classe che istanzia un oggetto di tipo CryptoAttachment
        /// </summary>
        public LogicEncryption()
        {
            cryptoAttachment = new CryptoAttachment();
        }
        /// <summary>
        /// Cripta un file
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        public void EncryptFile(string inputFile, string outputFile)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.EncryptFile");
            try { cryptoAttachment.EncryptFile(inputFile, outputFile); } catch (Exception ex) { logger.Error(ex); }
        }

        /// <summary>
        /// Cifra i bytes di un file e li salva di nuovo nel file originale. Sporca invece il valore di un file aperto in memoria
        /// </summary>
        /// <param name="fsIn">Lo stream del file di input</param>
        /// <param name="outputFile">Il file di destinazione</param>
        public void EncryptFile(Stream fsIn, string outputFile)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.EncryptFile");
            try { cryptoAttachment.EncryptFile(fsIn, outputFile); } catch (Exception ex) { logger.Error(ex); }
        }
        public void EncryptFile(string inputFile)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.EncryptFile");
            try { cryptoAttachment.EncryptFile(inputFile); } catch (Exception ex) { logger.Error(ex); };
        }
        /// <summary>
        /// Decifra il file viene richiamata dalla open api
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        public void DecryptFile(string inputFile, string outputFile)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.DecryptFile");
            try { cryptoAttachment.DecryptFile(inputFile, outputFile); } catch (Exception ex) { logger.Error(ex); }
        }

        /// <summary>
        /// Restituisce uno stream decriptato di un file criptato
        /// </summary>
        /// <param name="inputFile"></param>
        /// <returns></returns>
        public Stream GetDecryptedStream(string inputFile)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.GetDecryptedStream");
            // On failure an empty MemoryStream comes back instead of null. On success the stream
            // type is whatever CryptoAttachment returns.
            Stream ms = new MemoryStream();
            try{ ms = cryptoAttachment.GetDecryptedStream(inputFile);}catch (Exception ex) {logger.Error(ex);}
            return ms;
        }

        /// <summary>
        /// Controlla se lo stream ricevuto in input appartiene ad un file criptato
        /// </summary>
        /// <param name="cs"></param>
        /// <returns></returns>
        public Boolean IsEncrypted(Stream cs)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.IsEncrypted");
            Boolean ryn = false;
            try{
            
                ryn = cryptoAttachment.IsEncrypted(cs);
            }catch (Exception ex) {logger.Error(ex);}
            return ryn;
        }

        /// <summary>
        /// Richiama l'EncryptFile della logicLib
        /// </summary>
        /// <param name="allegato"></param>
        public Boolean EncryptFile(ExtendedAttachment allegato)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.EncryptFile");
            if (allegato == null)
            {
                logger.Error("Trovato allegato null");
                return false;
            }
            if (string.IsNullOrEmpty(allegato.AllegatoOriginario.FullPathName))
            {
                logger.Warn("Allegato non trovato su disco: "+ allegato.AllegatoOriginario.NomeFile);
                return false;
            }
            if(!File.Exists(allegato.AllegatoOriginario.FullPathName))
            {
                logger.Warn("Allegato non trovato su disco: " + allegato.AllegatoOriginario.NomeFile);
                return false;
            }

            return CriptaESostituisciFile(allegato.AllegatoOriginario.FullPathName);
        }

        /// <summary>
        /// Si occupa di criptare un singolo file all'interno del programma
        /// </summary>
        /// <param name="fullPath"></param>
        /// <returns></returns>
        public Boolean CriptaESostituisciFile(string fullPath)
        {
            logger.Debug("GestioneAllegati.LogicEncryption.CriptaESostituisciFile");
            Boolean esito = false;
            string newpath = null;
            try
            {
                var filename = Path.GetFileName(fullPath);
                newpath = Path.Combine(Path.GetTempPath(), "ces_" + Guid.NewGuid().ToString() + "_" + filename);
                Boolean criptaFile = false;
                // The read handle is closed before the file is overwritten, which is why the check
                // and the replace are split.
                using (var fs = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
                {
                    if (!IsEncrypted(fs))
                    {
                        criptaFile = true;
                    }
                    else
                    {
                        esito = true;
                    }
                }

                if (criptaFile)
                {
                    // se non è criptato richiamo la cripto del file
                    EncryptFile(fullPath, newpath);
                }
                
                // The encryptor swallows its own errors, so the temp file existing is the only
                // proof that encryption worked.
                if (File.Exists(newpath) && criptaFile)
                {
                    // rimuovo l'attributo ReadOnly se presente
                    File.SetAttributes(fullPath, File.GetAttributes(fullPath) & ~FileAttributes.ReadOnly);
                    File.Copy(newpath, fullPath, true);
                    esito = true;
                    File.Delete(newpath);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                if (!string.IsNullOrEmpty(newpath) && File.Exists(newpath))
                {
                    File.Delete(newpath);
                }
            }
            return esito;
        }

        /// <summary>
        /// Prende in input il percorso di un file e restituisce il percorso di un file temporaneo
        /// </summary>
        /// <param name="originalFile">Il file da ricriptare</param>
        /// <returns>Il file decriptato nella Temp Folder del sistema operativo</returns>
        public string GetDecryptedTempFile(string originalFile)
        {
            string decryptedFile = null;
            try
            {
                using (var fs = new FileStream(originalFile, FileMode.Open, FileAccess.Read))
                {
                    if (IsEncrypted(fs))
                    {
                        string estensioneOriginale = Path.GetExtension(originalFile);
                        decryptedFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + estensioneOriginale);
                        // New GUID names are drawn until one is free, so an existing temp file is
                        // never overwritten.
                        while (File.Exists(decryptedFile))
                        {
                            decryptedFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + estensioneOriginale);
                        }
                        DecryptFile(originalFile, decryptedFile);
                    }
                    else
                    {
                        decryptedFile = originalFile;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
            return decryptedFile;
        }
    }
}
