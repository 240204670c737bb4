/*
 * Encrypts and zips a file or folder, then hands the result to a queue service or a mail client,
 * choosing the route from the project and mode settings in a Registro. Send is the main entry
 * point: it stores the Registro and cMain, then routes to buffer sending, a batch dialog, mail
 * sending or queued transmission. PackageSendInfo and PrepareFileForSending build the zip in the
 * work folder and return a SendInfo naming it, and SendTransmission and SendByMail consume that
 * SendInfo. CheckPendingBuffers scans the user folder for pending EXP subfolders and opens the
 * batch dialog limited to them. The registro field is shared state, so Send or CheckPendingBuffers
 * must set it before the other methods read it.
 */
using log4net;
using Newtonsoft.Json.Linq;
using QueueConsumerClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GestoreInvioXDE;
using mwJamSecurityV04;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Runtime.InteropServices;
using Utility;

namespace FileTransfer
{
    internal partial class MailSender
    {
        /// <summary>
        /// Holds the settings every method reads; only Send and CheckPendingBuffers assign it.
        /// </summary>
        private Registro registro;
        /// <summary>
        /// Assigned only in Send and used to record ErroreInvioEmail, so the sending methods that
        /// call setlasterror rely on Send having run first.
        /// </summary>
        private cMain main;
        /// <summary>
        /// Static, so all instances share one logger, and it is reassigned each time the
        /// constructor runs.
        /// </summary>
        private static log4net.ILog logger;

        [DllImport("Millezip.dll", EntryPoint = "MZipFolder", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        unsafe private static extern int ZipFolderNative(string path, byte* buffer);

        [DllImport("Millezip.dll", EntryPoint = "MZipFile", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        unsafe private static extern int ZipFileNative(string path, byte* buffer);

        /// <summary>
        /// Registers a file log under the application base directory and then reads the logger back
        /// by the same "LOG" name, so AddToLogger must run before GetLogger.
        /// </summary>
        public MailSender()
        {
            // Log Start
            string sLogFilePath = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "log"), "Download.Log");

            Elvetia.Log.LoggerManager.AddToLogger("LOG", new System.IO.FileInfo(sLogFilePath));
            logger = log4net.LogManager.GetLogger("LOG", "LOG");
            //modifica validazione certificati
            logger.Info("------------------------------- APERTURA -------------------------------");

            // Sets a process-wide callback that accepts a server certificate only when there are
            // no SSL policy errors, which affects every ServicePointManager connection in the
            // process.
            ServicePointManager.ServerCertificateValidationCallback = (obj, certificate, chain, errors) => { return errors == SslPolicyErrors.None; };
            logger.Info("Fine Inizializzazione");
        }

        /// <summary>
        /// Returns true only when the LIBRETTO mail or a transmission reports success; the MX
        /// branches leave the result false.
        /// </summary>
        internal bool Send(Registro reg, cMain mainInstance)
        {
            logger.Debug("In Function Send");

            bool retSend = false;

            this.registro = reg;

            //modifica per MilleXDELite 19.0.18

            var lIsMX = this.registro.strModalita.Equals("MILLEXDE") || this.registro.strModalita.Equals("MX");

            this.main = mainInstance;

            if (lIsMX)
            {
                // The buffer flag is compared with fixed codes: the first selects sending from the
                // buffer, the other two open the batch dialog, and any other value does nothing.
                if (  this.registro.m_sUseBuffer.Equals("BCAEGFJ"))
                    SendFromBuffer();

                else if (this.registro.m_sUseBuffer.Equals("PQYVLYQUBLG5") || this.registro.m_sUseBuffer.Equals("PQYVLYQUBLG board"))
                    InvioBatch();
            }
            //fine modifica per MilleXDELite 19.0.18
            else if (this.registro.str_id_progetto == "LIBRETTOB")
            {
                if (this.registro.strModalita == "MILLEXDE")
                    MessageBox.Show("Modalità Librettto non ancora disponibile");
                else if (this.registro.strModalita == "LIBRETTO")
                {
                    // PackageSendInfo builds a zip only when tipofile is adFolder; for other types
                    // the filename comes back empty.
                    var tblSendInfo = PackageSendInfo();

                    // On failure SendByMail has already shown a message box; the error is recorded
                    // again here.
                    retSend = SendByMail(tblSendInfo);

                    if (!retSend)
                        this.main.setlasterror(Settings.Risultato.ErroreInvioEmail);

                }
                else
                {
                    SendInfo sendInfo;

                    // For JSON input, the path string itself travels as the filename, and
                    // ReadJobNumber later parses that same string as a JSON object, so in this
                    // mode path must hold JSON text with a numerojob field.
                    if (Registro.TypeFileFolder.adJson == this.registro.tipofile)
                    {
                        sendInfo = new SendInfo();
                        sendInfo.filename = this.registro.path;
                        retSend = SendTransmission(sendInfo);
                    }
                    else
                    {
                        sendInfo = PackageSendInfo();

                        retSend = SendTransmission(sendInfo);
                    }

                    if (!retSend)
                        this.main.setlasterror(Settings.Risultato.ErroreInvioEmail);

                }
            }
            logger.Debug("Out Function Send");

            return retSend;
        }


        /// <summary>
        /// Acts only for project LIBRETTOB in mode LIBRETTO or LIBRETTORED: it queues the
        /// transmission, then in LIBRETTORED also mails the file, and it returns true only when
        /// that mail call reports no error.
        /// </summary>
        private bool SendTransmission(SendInfo sendInfo)
        {
            bool functreturnvalue = false;
            try
            {
                if (this.registro.str_id_progetto.Equals("LIBRETTOB"))
                {
                    if (this.registro.strModalita.Equals("LIBRETTO") || this.registro.strModalita.Equals("LIBRETTORED"))
                    {
                        logger.Debug("sono in invio Trasmissione");

                        string m_fpt_pw = this.registro.m_fpt_pw;
                        // NOPSW means no password, and a ZSW prefix marks an encoded value whose
                        // remainder goes to DecryptPassword; any other value is blanked. For
                        // example, "ZSWabc" decodes "abc", and "ZSW" alone decodes an empty
                        // string. A null password throws at Equals.
                        if (m_fpt_pw.Equals("NOPSW"))
                        {
                            m_fpt_pw = "";
                        }
                        else if (!string.IsNullOrEmpty(m_fpt_pw) && (m_fpt_pw.Length >= 3 && m_fpt_pw.Substring(0, 3).Equals("ZSW")))
                        {
                            m_fpt_pw = this.DecryptPassword(m_fpt_pw.Substring(3), "<PASSWORD_KEY>");
                        }
                        else
                        {
                            m_fpt_pw = "";
                        }

                        string m_fpt_user = this.registro.m_fpt_user;
                        // The blanked user reaches only the mail call; QueueTransmission reads
                        // registro.m_fpt_user directly.
                        if (m_fpt_user.Equals("NOUSER"))
                        {
                            m_fpt_user = "";
                        }

                        // The queue entry is created before the mail step, so it exists even when
                        // the mail later fails.
                        this.QueueTransmission(m_fpt_pw, sendInfo.filename);

                        MessageBox.Show("Spedizione Effettuata con successo", "Spedizione");

                        if (this.registro.strModalita.Equals("LIBRETTORED"))
                        {
                            MailClientLPD mailClientLPD = new MailClientLPD();

                            // The timeout text is converted with Convert.ToInt32, and a
                            // non-numeric value throws a FormatException that the catch below logs
                            // and rethrows.
                            var ret = mailClientLPD.SendMail(this.registro.millexdefolder,
                                                                    this.registro.m_UPLOADIPAddress,
                                                                    this.registro.m_UPLOADPort,
                                                                    this.registro.m_EmailTo,
                                                                    this.registro.m_EmailSUBJECT,
                                                                    this.registro.m_EmailBody,
                                                                    sendInfo.filename,
                                                                    this.registro.userid,
                                                                    this.registro.codicefiscale,
                                                                    m_fpt_user,
                                                                    m_fpt_pw,
                                                                    Convert.ToInt32(this.registro.m_UPLOADIPTransferTimeout));

                            logger.Debug("effettuata Trasmissione");

                            // A null or empty reply means success; any text is treated as an error
                            // description and goes only to the log.
                            if (string.IsNullOrEmpty(ret))
                            {
                                MessageBox.Show("Trasmissione Effettuata con successo", "Trasmissione");
                                functreturnvalue = true;
                            }
                            else
                            {
                                logger.Error("Probabili Errori: " + ret);

                                MessageBox.Show("E' apparso il seguente errore: " + Environment.NewLine +
                                        Environment.NewLine + "TRASMISSIONE NON INVIATA" + Environment.NewLine +
                                        Environment.NewLine + "Probabili Errori: " + Environment.NewLine +
                                        Environment.NewLine, "TRASMISSIONE NON INVIATA", MessageBoxButtons.OK);

                                this.main.setlasterror(Settings.Risultato.ErroreInvioEmail);

                                functreturnvalue = false;
                            }

                        }
                    }
                }

                logger.Debug("Out Function SendTransmission");

            }
            catch (Exception ex)
            {
                // Logs and rethrows; Send has no handler, so the exception leaves Send.
                logger.Fatal("Errore = : " + ex.Message);

                throw ex;
            }
            return functreturnvalue;
        }
        /// <summary>
        /// Builds a key=value payload in which every pair ends with "&amp;" and no value is
        /// URL-encoded, for example "userid=U1&amp;codicefiscale=X&amp;...&amp;fpt_port=22&amp;",
        /// then passes it to InsertQueue and returns the queue client's reply.
        /// </summary>
        private string QueueTransmission(string psw, string zipfile)
        {
            // The job number read here is sent under the codice_errore_sftp key.
            string codErrorSFTP = ReadJobNumber(zipfile);
          
            logger.Debug("Messaggio Json: " + codErrorSFTP);

            StringBuilder stringBuilder = new StringBuilder("");

            stringBuilder.AppendFormat("userid={0}&", this.registro.userid);
            stringBuilder.AppendFormat("codicefiscale={0}&", this.registro.codicefiscale);
            stringBuilder.AppendFormat("nominativo={0}&", this.registro.nominativo);
            stringBuilder.AppendFormat("fpt_server_address={0}&", this.registro.m_SFTP_server_address);
            stringBuilder.AppendFormat("fpt_server_port={0}&", this.registro.m_SFTP_server_port);
            stringBuilder.AppendFormat("codice_errore_sftp={0}&", codErrorSFTP);
            stringBuilder.AppendFormat("fpt_user={0}&", this.registro.m_fpt_user);
            stringBuilder.AppendFormat("name_zip_trasmissione={0}&", zipfile);
            stringBuilder.AppendFormat("millexdefolder={0}&", this.registro.millexdefolder);
            stringBuilder.AppendFormat("strmodalitaRed={0}&", this.registro.strModalita);
            stringBuilder.AppendFormat("fpt_pw={0}&", psw);
            // fpt_port is fixed at 22, while fpt_server_port carries the configured value.
            stringBuilder.Append("fpt_port=22&");

            QueueConsumerClient.QueueConsumerClient queueConsumerClient = new QueueConsumerClient.QueueConsumerClient();

            string logMessage = stringBuilder.ToString();
            // Masks only the logged copy, and the queued payload still carries the password.
            // Replace masks every occurrence, so a one-letter password "a" would turn every "a" in
            // the logged text into "***".
            if (!string.IsNullOrEmpty(psw))
                logMessage = logMessage.Replace(psw, "***");

            logger.Debug("Messaggio QueueConsumer: " + logMessage);

            var ret = queueConsumerClient.InsertQueue("", "", "", "", "", this.registro.useridInviante, this.registro.path, this.registro.m_Tipo_Trasmissione, stringBuilder.ToString());

            return ret;
        }

        /// <summary>
        /// For JSON input, the argument is parsed and its numerojob value is returned, or null if
        /// that key is absent. Otherwise the first line of a companion file named path +
        /// "_utentemillewin.dat" is read, and the trimmed text after its first ";;" is returned.
        /// </summary>
        private string ReadJobNumber(string jsonMessage)
        {
            string numeroJob = null;
 
            try
            {
                if (Registro.TypeFileFolder.adJson != this.registro.tipofile)
                {
                    string[] single = File.ReadAllLines(this.registro.path + "_utentemillewin.dat");

                    // For "ROSSI;; 1234 " the index is 5 and the result is "1234"; when ";;" is
                    // missing or starts the line, the result stays null. An empty file makes
                    // single[0] throw.
                    int separatorIndex = single[0].IndexOf(";;");

                    if (separatorIndex > 0)
                        numeroJob = single[0].Substring(separatorIndex + 2).Trim();
                    
                }
                else
                {
                    numeroJob = (string)JObject.Parse(jsonMessage)["numerojob"];
                }
                return numeroJob;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Opens the batch form modally in full mode (frominviobuffersonly false) and passes this
        /// instance so the form can call back into it; the method returns only after the dialog
        /// closes.
        /// </summary>
        public void InvioBatch()
        {
            logger.Debug("In Function Libretto: InvioMultiplo");

            FormInvioBatch formInvioLibrettoBatch = new FormInvioBatch(this.registro, logger);

            formInvioLibrettoBatch.SetCurrentFile(this);
            formInvioLibrettoBatch.frominviobuffersonly = false;
            formInvioLibrettoBatch.ShowDialog();

            logger.Debug("Out Function Libretto: InvioMultiplo");

        }


        /// <summary>
        /// A single file is encrypted, zipped and renamed to workfolder\GUID.zip. A folder has its
        /// files encrypted into a staging folder, which is renamed to the GUID and zipped beside
        /// it, and the staging folder is then removed. The GUID is returned in the SendInfo with
        /// the zip path; for any other tipofile the filename stays empty and no GUID is set.
        /// </summary>
        public SendInfo PrepareFileForSending()
        {
            try
            {
                SendInfo result = new SendInfo();

                string zipfile = "";

                logger.Debug("In Function Libretto: Crea Zip");

                if (this.registro.tipofile == Registro.TypeFileFolder.adFile)
                {
                    logger.Debug("Trasferimento File");

                    FileInfo FileInfo = new FileInfo(this.registro.path);

                    MemoryStream memoryStream = new MemoryStream();
                    // cipher returns the stream that holds the encrypted bytes, and that returned
                    // stream replaces the empty one passed in.
                    memoryStream = new JamSecurityV04(this.registro.path, memoryStream).cipher();

                    var guid = Guid.NewGuid().ToString().ToUpper();

                    result.guid = guid;

                    // The name is joined with a backslash, so workfolder is expected without a
                    // trailing separator. With workfolder C:\w, GUID ABC and file a.xml, the name
                    // is C:\w\ABC.xml.
                    string cipheredFilePath = string.Format("{0}\\{1}{2}", this.registro.workfolder, guid, FileInfo.Extension);
                 
                    logger.Debug("Percorso Working Folder: " + this.registro.workfolder);
                    logger.Debug("Guid Generato: " + guid);
                    logger.Debug("FileInfo.Extension : " + FileInfo.Extension);

                    FileStream fileStream = new FileStream(cipheredFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    byte[] fileBytes = memoryStream.ToArray();
                    fileStream.Write(fileBytes, 0, fileBytes.Length);
                    fileStream.Close();
                    
                    // The next steps expect the archive at the same path with ".zip" appended, for
                    // example C:\w\ABC.xml.zip, which is then renamed to C:\w\ABC.zip.
                    Utility.Zip.ZipFileB(cipheredFilePath);
                                
                    new FileInfo(cipheredFilePath).Delete();
                    string sourceFileName = cipheredFilePath + ".zip";

                    zipfile = string.Format("{0}\\{1}.zip", this.registro.workfolder, guid);
                    FileInfo fileInfo = new FileInfo(sourceFileName.ToString());
                    fileInfo.MoveTo(zipfile);
                }
                else if (this.registro.tipofile == Registro.TypeFileFolder.adFolder)
                {
                    logger.Debug("Trasferimento cartella");
                    DirectoryInfo sourceDirectoryName = new DirectoryInfo(this.registro.path);
                    // The folder name is appended to workfolder with no separator, so the staging
                    // folder lands wherever that plain concatenation points.
                    string folderPath = this.registro.workfolder + sourceDirectoryName.Name;
                    DirectoryInfo parent = Directory.CreateDirectory(folderPath);
                    var guid = Guid.NewGuid().ToString().ToUpper();
                    FileInfo[] searchPattern = sourceDirectoryName.GetFiles();
                    if (searchPattern.Length != 0)
                    {
                        string encryptedFilePath = "";
                        foreach (FileInfo fileInfo2 in searchPattern)
                        {
                            MemoryStream memoryStream2 = new MemoryStream();
                            memoryStream2 = new JamSecurityV04(fileInfo2.FullName, memoryStream2).cipher();

                            // A file whose base name equals the folder name is renamed to the GUID
                            // and keeps its extension, so folder PRJ with PRJ.xml gives
                            // GUID.xml.enc. Every other file keeps its name with ".enc" appended.
                            if (Path.GetFileNameWithoutExtension(fileInfo2.Name).Equals(sourceDirectoryName.Name))
                            {
                                encryptedFilePath = string.Format("{0}\\{1}{2}.{3}", new object[]
                                {
                                    folderPath,
                                    guid,
                                    Path.GetExtension(fileInfo2.Name),
                                    "enc"
                                });
                            }
                            else
                            {
                                encryptedFilePath = folderPath + "\\" + fileInfo2.Name + ".enc";
                            }
                            FileStream fileStream2 = new FileStream(encryptedFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                            byte[] encryptedBytes = memoryStream2.ToArray();
                            fileStream2.Write(encryptedBytes, 0, encryptedBytes.Length);
                            fileStream2.Close();
                        }
                    }


                    result.guid = guid;

                    // Renames the staging folder to the GUID in the same parent, so the zip
                    // becomes parent\GUID.zip and matches the GUID returned.
                    folderPath = parent.Parent.FullName + "\\" + guid;
                    parent.MoveTo(folderPath);
                    zipfile = folderPath + ".zip";
                    
                    Utility.Zip.ZipFolder(folderPath, "", zipfile, "");
 
                    DirectoryInfo directoryInfo = new DirectoryInfo(folderPath);
                    // Only top-level files are removed because no subfolders are created here.
                    // Read-only is cleared first so Delete does not fail, and the then-empty
                    // directory is deleted.
                    if (directoryInfo.Exists)
                    {
                        FileInfo[] folderFiles = directoryInfo.GetFiles();
                        foreach (FileInfo fileInfo3 in folderFiles)
                        {
                            if ((File.GetAttributes(fileInfo3.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                File.SetAttributes(fileInfo3.FullName, FileAttributes.Normal);
                            }
                            fileInfo3.Delete();
                        }
                        directoryInfo.Delete();
                    }
                    if (zipfile.Substring(0, 6).Equals("ERRORE"))
                    {
                        throw new Exception(zipfile);
                    }
                }

                result.filename = zipfile;

                logger.Debug("Out Function Libretto: Crea Zip");

                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Sends only for project LIBRETTOB in mode LIBRETTO. The MAIL setting only logs, and every
        /// other case returns false without sending.
        /// </summary>
        private bool SendByMail(SendInfo sendInfo)
        {
            logger.Debug("In Function SendByMail");

            bool functreturnvalue = false;
            try
            {
                if (this.registro.str_id_progetto.Equals("LIBRETTOB") && this.registro.strModalita.Equals("LIBRETTO"))
                {
                    logger.Debug("sono in invio Trasmissione");

                    var m_fpt_pw = this.registro.m_fpt_pw;

                    // Needs more than three characters, so a bare "ZSW" is passed through
                    // unchanged. Any value without the prefix, including NOPSW, is also passed as
                    // is, and the user is sent without the NOUSER check.
                    if (!string.IsNullOrEmpty(m_fpt_pw) && m_fpt_pw.Length > 3 && m_fpt_pw.Substring(0, 3).Equals("ZSW"))
                    {
                        m_fpt_pw = this.DecryptPassword(m_fpt_pw.Substring(3), "<PASSWORD_KEY>");
                    }

                    MailClientLPD MailClientLPD = new MailClientLPD();

                    var ret = MailClientLPD.SendMail(this.registro.millexdefolder,
                                                            this.registro.m_UPLOADIPAddress,
                                                            this.registro.m_UPLOADPort,
                                                            this.registro.m_EmailTo,
                                                            this.registro.m_EmailSUBJECT,
                                                            this.registro.m_EmailBody,
                                                            sendInfo.filename,
                                                            this.registro.userid,
                                                            this.registro.codicefiscale,
                                                            this.registro.m_fpt_user,
                                                            m_fpt_pw,
                                                            Convert.ToInt32(this.registro.m_UPLOADIPTransferTimeout));

                    logger.Debug("effettuata Trasmissione");

                    // A null or empty reply from the mail client counts as success.
                    if (string.IsNullOrEmpty(ret))
                    {
                        MessageBox.Show("Spedizione Effettuata con successo", "Spedizione");
                        functreturnvalue = true;
                    }
                    else
                    {
                        logger.Error("Probabili Errori: " + ret);

                        MessageBox.Show("E' apparso il seguente errore: " + Environment.NewLine +
                                Environment.NewLine + "TRASMISSIONE NON INVIATA" + Environment.NewLine +
                                Environment.NewLine + "Probabili Errori: " + Environment.NewLine +
                                Environment.NewLine, "TRASMISSIONE NON INVIATA", MessageBoxButtons.OK);

                        this.main.setlasterror(Settings.Risultato.ErroreInvioEmail);

                        functreturnvalue = false;
                    }

                }
                else if (this.registro.m_mstrOutlook == "MAIL")
                {
                    logger.Debug("declinata la versione MAIL");
                }

                logger.Debug("Out Function SendByMail");
            }
            catch (Exception ex)
            {
                // Logged at debug level and rethrown to Send, which does not catch it.
                logger.Debug("Eccezione: " + ex.Message);
                throw ex;
            }
            return functreturnvalue;
        }
        /// <summary>
        /// Decodes with a repeating-key XOR: each character is XORed with the key character at j
        /// modulo the key length, and a result of '\0' keeps the original character. With key "AB"
        /// and input "Ab", 'A'^'A' is 0 so 'A' stays, and 'b'^'B' is 0x20, giving "A ". An empty
        /// input returns "", and an empty key throws on the first character.
        /// </summary>
        private string DecryptPassword(string sStringa, string key)
        {
            //Fa il decrypt di un messaggio passato come parametro
            StringBuilder stringBuilder = new StringBuilder();

            // Padding with spaces only sizes the character array to the input length.
            for (int i = 0; i < sStringa.Length; i++)
            {
                stringBuilder.Append(' ');
            }

            char[] decryptedChars = stringBuilder.ToString().ToCharArray();

            int keyIndex = 0;

            for (int j = 0; j < sStringa.Length; j++)
            {
                // Wraps the key index back to the start once it passes the last key character.
                if (keyIndex > key.Length - 1)
                {
                    keyIndex = 0;
                }
                char c = key.ToCharArray()[keyIndex];
                char c2 = sStringa.ToCharArray()[j];
                int charCode = (int)c2;
                // XOR of two 16-bit characters stays within 0 to 65535, so Convert.ToChar accepts
                // it.
                char c3 = Convert.ToChar(c ^ charCode);
                decryptedChars[j] = c3;
                if (decryptedChars[j] == '\0')
                {
                    decryptedChars[j] = c2;
                }
                keyIndex++;
            }

            // Rebuilds the output from the decoded array, reusing the same builder.
            stringBuilder.Remove(0, stringBuilder.Length);
            for (int k = 0; k < sStringa.Length; k++)
            {
                stringBuilder.Append(decryptedChars[k]);
            }

            return stringBuilder.ToString();
        }


        /// <summary>
        /// Looks in millexdefolder\m_sMillewinUser and counts the subfolders inside each direct
        /// child whose name starts with "EXP" (case-sensitive ordinal). For example, EXP1 with 2
        /// subfolders, EXP2 with 1 and TMP with 5 give a count of 3 and the list EXP1, EXP2. If the
        /// user confirms, the batch form opens restricted to those folders. A missing user folder
        /// does nothing, and main is not set here.
        /// </summary>
        public void CheckPendingBuffers(Registro regg)
        {
            logger.Debug("Getione Libretto Completo");
            this.registro = regg;
            List<DirectoryInfo> pendingBuffers = new List<DirectoryInfo>();
            string userFolder = string.Format("{0}\\{1}", this.registro.millexdefolder, this.registro.m_sMillewinUser);

            logger.Debug("Percorso: " + userFolder);

            DirectoryInfo directoryInfo = new DirectoryInfo(userFolder);

            if (directoryInfo.Exists)
            {
                int pendingCount = 0;
                DirectoryInfo[] directories = directoryInfo.GetDirectories();

                foreach (DirectoryInfo directoryInfo2 in directories)
                {
                    if (directoryInfo2.Name.StartsWith("EXP", StringComparison.Ordinal) && directoryInfo2.GetDirectories().Length != 0)
                    {
                        pendingCount += directoryInfo2.GetDirectories().Length;
                        pendingBuffers.Add(directoryInfo2);
                    }
                }
                if (pendingCount > 0)
                {
                    string messagePrefix = "";
                    string messageSuffix = "";
                    // The singular message carries no number, and the plural one embeds the count,
                    // as in "SONO PRESENTI 3 cliccare su si per procedere alla spedizione da
                    // inviare".
                    if (pendingCount == 1)
                    {
                        messagePrefix = "E' PRESENTE ";
                        messageSuffix = " da inviare";
                    }
                    else
                    {
                        messagePrefix = "SONO PRESENTI " + pendingCount.ToString();
                        messageSuffix = " da inviare";
                    }
                    if (MessageBox.Show(messagePrefix + " cliccare su si per procedere alla spedizione" + messageSuffix, "INVIO", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        FormInvioBatch libretto = new FormInvioBatch(this.registro, logger);

                        libretto.SetCurrentFile(this);
                        libretto.frominviobuffersonly = true;
                        libretto.buffers = pendingBuffers;
                        libretto.ShowDialog();
                    }
                }
            }

            logger.Debug("Out Function Libretto Completo");
        }

        /// <summary>
        /// Makes sure workfolder exists and prunes old .enc files there. For a folder, it then
        /// encrypts each top-level file into workfolder plus the folder name, zips that staging
        /// folder to the same path plus ".zip", and deletes the staging folder. The zip is kept
        /// under the folder's own name, not a GUID, and for other tipofile values the filename is
        /// empty.
        /// </summary>
        public SendInfo PackageSendInfo()
        {
            SendInfo result = new SendInfo();

            try
            {
                logger.Debug("In Function PackageSendInfo");

                string zipPath = "";

                DirectoryInfo directoryInfo = new DirectoryInfo(this.registro.workfolder);
                if (!directoryInfo.Exists)
                {
                    Directory.CreateDirectory(this.registro.workfolder);
                }
                // The DirectoryInfo was built before the folder was created, but GetFiles reads
                // the disk at call time, so it sees the newly created folder.
                FileInfo[] files = directoryInfo.GetFiles("*.enc");

                foreach (FileInfo fileInfo in files)
                {
                    // Removes top-level .enc files created more than 20 days before now; zips left
                    // by earlier runs are not matched by this pattern.
                    if (fileInfo.CreationTime < DateTime.Now.AddDays(-20.0))
                    {
                        fileInfo.Delete();
                    }
                }
                if (this.registro.tipofile == Registro.TypeFileFolder.adFolder)
                {
                    DirectoryInfo directoryInfo2 = new DirectoryInfo(this.registro.path);
                    string path = this.registro.workfolder + directoryInfo2.Name;
                    if (!new DirectoryInfo(this.registro.workfolder).Exists)
                    {
                        Directory.CreateDirectory(this.registro.workfolder);
                    }
                    Directory.CreateDirectory(path);
                    FileInfo[] files2 = directoryInfo2.GetFiles();
                    if (files2.Length != 0)
                    {
                        foreach (FileInfo fileInfo2 in files2)
                        {
                            logger.Debug("file da cifrare: " + fileInfo2.Name);
                            MemoryStream memoryStream = new MemoryStream();

                            memoryStream = new JamSecurityV04(fileInfo2.FullName, memoryStream).cipher();

                            // Each file becomes name.enc inside the staging folder, so folder
                            // input a.xml is written as a.xml.enc.
                            FileStream fileStream = new FileStream(path + "\\" + fileInfo2.Name + ".enc", FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                            byte[] fileBytes = memoryStream.ToArray();
                            fileStream.Write(fileBytes, 0, fileBytes.Length);
                            fileStream.Close();
                        }
                    }
                    zipPath = path + ".zip";
                    Utility.Zip.ZipFolder(path, "", zipPath, "");

                    logger.Debug("cartella da spedire: " + path);

                    if (Directory.Exists(path))
                    {
                        // Clears read-only on the direct entries so the recursive Directory.Delete
                        // does not fail on them; only files are written into this staging folder.
                        string[] fileSystemEntries = Directory.GetFileSystemEntries(path);
                        foreach (string entryPath in fileSystemEntries)
                        {
                            if ((File.GetAttributes(entryPath) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                File.SetAttributes(entryPath, FileAttributes.Normal);
                            }
                        }
                        //usa Directory.Delete
                        Directory.Delete(path, true);

                    }
                    if (zipPath.Substring(0, 6).Equals("ERRORE"))
                    {
                        throw new Exception(zipPath);
                    }
                }

                result.filename = zipPath;

                logger.Debug("Out Function PackageSendInfo");
                return result;
            }
            catch (Exception ex)
            {
                // Logs at fatal level and rethrows to the caller.
                logger.Fatal("Errore = : " + ex.Message);
                throw ex;
            }
        }
    }
}
