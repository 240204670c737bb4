/*
 * Writes web-service request and response payloads to timestamped XML files under the
 * application's temp\log folder, and does so only when Utility.IsGateDebugging() returns true.
 * LogRequest and LogResponse differ only in the log type they pass to LogToFile. LogToFile reads
 * Utility.IsGateDevelopLogging() once: when it is true, it writes the plain content into a
 * DEVELOP_LOG subfolder; otherwise it writes the Base64 output of EncryptText. Any failure while
 * writing is printed to standard error and never reaches the caller.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace PridaLix.ServiceConnector
{
    class Logger
    {
        public static void LogRequest(string content, string serviceName)
        {
            LogToFile(content, serviceName, "request");
        }

        public static void LogResponse(string content, string serviceName)
        {
            LogToFile(content, serviceName, "response");
        }

        /// <summary>
        /// Salvataggio dei dati di richiamo del web service per analizzare eventuali errore.
        /// </summary>
        private static void LogToFile(string content, string serviceName, string logType)
        {
            if (Utility.IsGateDebugging())
            {
                try
                {
                    var developLog = Utility.IsGateDevelopLogging();
                    // Millisecond resolution separates calls made within the same second. Two
                    // writes in the same millisecond for the same service and log type get the
                    // same name, and WriteAllText replaces the earlier file.
                    string date = DateTime.Now.ToString("yyyyMMdd_HHmmss,fff");
                    string fileName = serviceName + "_" + logType + "_" + date + ".xml";
                    string path = string.Empty;
                    // Path.Combine skips empty segments, so outside develop mode the folder is
                    // temp\log\TELBELIA_<logType> with no extra level.
                    string developPath = developLog ? "DEVELOP_LOG" : string.Empty;
                    path = Path.Combine(Utility.AppPath(), "temp", "log", developPath, "TELBELIA_" + logType, fileName);

                    // File.WriteAllText does not create missing folders, so the folder must exist
                    // before the write.
                    if (!Directory.Exists(Path.Combine(Utility.AppPath(), "temp", "log", developPath, "TELBELIA_" + logType)))
                    {
                        Directory.CreateDirectory(Path.Combine(Utility.AppPath(), "temp", "log", developPath, "TELBELIA_" + logType));
                    }
                   
                    File.WriteAllText(path, developLog? content: EncryptText(content));
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Errore nel log " + logType + " per il servizio " + serviceName + ": " + ex.Message);
                }
            }
        }

        #region CRYPT
        public static string EncryptText(string strText)
        {
            return Encrypt(strText, "LOG_ENCRYPTION_KEY_PLACEHOLDER");
        }

        /// <summary>
        /// DES uses an 8-byte key, taken here from the UTF-8 bytes of the first 8 key characters.
        /// If the key is shorter than 8 characters, or its first 8 characters encode to more than 8
        /// bytes, an exception is thrown. The method then returns the exception message in place of
        /// the Base64 ciphertext.
        /// </summary>
        public static string Encrypt(string strText, string strEncrKey)
        {
            byte[] byKey = new byte[] { };
            byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

            try
            {
                byKey = System.Text.Encoding.UTF8.GetBytes(strEncrKey.Substring(0, 8));
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                // Each character becomes one byte: codes up to 255 keep their value and higher
                // codes become '?'. For example, 'é' (233) stays 233, while '€' (8364) becomes 63.
                byte[] inputByteArray = Enumerable.ToArray(Enumerable.Select<char, byte>(strText, (c => (c > 255) ? System.Convert.ToByte('?') : System.Convert.ToByte(c))));
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(byKey, IV), CryptoStreamMode.Write);
                cs.Write(inputByteArray, 0, inputByteArray.Length);
                // This writes the padded final block into ms; reading ms before this call would
                // miss the last bytes.
                cs.FlushFinalBlock();
                return Convert.ToBase64String(ms.ToArray());
            }
            catch (Exception e)
            {
                return e.Message;
            }

        }
        #endregion
    }
}
