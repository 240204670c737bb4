/*
 * Sends a prepared product according to the settings held in a Registro object. SendRequest reads
 * the mode, buffer and project fields and routes to a conceptual send, a modal batch form, an
 * email send through MailClientLPD or a queue insertion. PrepareFile and PrepareAttachment encrypt
 * the source with JamSecurityV04, zip it into the work folder and return the zip name in a
 * SendInfo, which SendEmail and SendToQueue then hand on. Most methods read the registro field
 * without checks, so SendRequest or CheckPendingBatches must assign it first. Stored passwords
 * with an "@%%" prefix are turned back into text by a repeating-key XOR before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using log4net;
using mwJamSecurityV04;
using Utility;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Net;

namespace FileSending
{
    //--------------------------------------------------------
    // Gestore invio per il concettuale
    //--------------------------------------------------------

    internal partial class FileSender
    {
        /// <summary>
        /// Static, so all instances share one logger; each constructor call fetches it again and
        /// reassigns it.
        /// </summary>
        private static ILog log;

        /// <summary>
        /// Native entry points called with stdcall and ANSI strings; the zip-file argument is a raw
        /// byte pointer, so a caller needs an unsafe context and a pinned buffer.
        /// </summary>
        [DllImport("Millezip.dll", EntryPoint = "MZipFolder", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern unsafe int MZipFolder(string pszFolder, byte* pszZipFile);

        [DllImport("Millezip.dll", EntryPoint = "MZipFile", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        static extern unsafe int MZipFile(string pszFile, byte* pszZipFile);

        /// <summary>
        /// Settings of the current send, assigned by SendRequest or CheckPendingBatches and then
        /// read by the sending and preparing methods.
        /// </summary>
        private GestoreInvioXDE.Registro registro;
        /// <summary>
        /// Used only to record a failure code through setlasterror; it is assigned only in
        /// SendRequest.
        /// </summary>
        private GestoreInvioXDE.cMain main;

        public FileSender()
        {
            // The config sits in a "Cons" subfolder of the application base, e.g. base C:\App\
            // gives C:\App\Cons\log4net.config.
            string logFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Cons"), "log4net.config");
            Elvetia.Log.LoggerManager.AddToLogger("MillewinTBLog", new FileInfo(logFile));

            // The repository name must match the one registered just above, or the logger does not
            // pick up that configuration.
            log = LogManager.GetLogger("MillewinTBLog", "GestoreInvioXDE (ConcettualeScript)");
            log.Info("===========================================================================");

            // Process-wide setting: from now on every HTTPS connection in the app domain accepts a
            // server certificate only when there are no SSL policy errors, and it replaces any
            // callback set earlier.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object obj, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors) { return errors == System.Net.Security.SslPolicyErrors.None; };
            log.Info("===========================================================================");
        }

        //----------------------------
        // Main
        //----------------------------
        internal bool SendRequest(GestoreInvioXDE.Registro reg, GestoreInvioXDE.cMain cmain)
        {
            // Returns true only from the EM and queue branches; the A/C modes, the postal output
            // and projects other than SINTESTO1 all return false, since isSuccess is never set on
            // those paths.
            log.Debug("SendRequest.Begin");

            bool isSuccess = false;
            registro = reg;
            // "A" and "C" are tested before the project id, so these modes take the active path
            // for any project; a null strModalita throws here.
            bool modalitaAttiva = registro.strModalita.Equals("A") || registro.strModalita.Equals("C");

            main = cmain;

            //-----------------------------
            // modalità attiva o concettuale
            //-----------------------------
            if (modalitaAttiva)
            {
                // "None" selects the conceptual send, "U" or "B" opens the batch form, and any
                // other buffer value does nothing.
                if (registro.m_sUseBuffer.Equals("None"))
                {
                    SendConceptual();
                }
                else if (registro.m_sUseBuffer.Equals("U") || registro.m_sUseBuffer.Equals("B"))
                {
                    InvioBatch();
                }
            }
            else if (registro.str_id_progetto == "SINTESTO1")
            {
                // For SINTESTO1, "PO" only shows a message, "EM" emails the prepared file, and
                // every other mode (such as S1 or SA) goes to the queue.
                if (registro.strModalita == "PO")
                {
                    MessageBox.Show("Output Postale");
                }
                else if (registro.strModalita == "EM")
                {
                    isSuccess = SendEmail(PrepareFile());
                    if (!isSuccess)
                    {
                        main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
                    }
                }
                else
                {
                    // For JSON input, registro.path itself is passed as the file name without
                    // preparation, because ReadInfoFile later parses that value as JSON text.
                    if (GestoreInvioXDE.Registro.TypeFileFolder.adJson == registro.tipofile)
                    {
                        GestoreInvioXDE.SendInfo sendInfo = new GestoreInvioXDE.SendInfo();
                        sendInfo.filename = registro.path;
                        isSuccess = SendToQueue(sendInfo);
                    }
                    else
                    {
                        // PrepareFile fills filename only for folder input; for other file types
                        // SendToQueue receives an empty file name.
                        isSuccess = SendToQueue(PrepareFile());
                    }
                    if (!isSuccess)
                    {
                        main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
                    }
                }
            }

            log.Debug("SendRequest.End");
            return isSuccess;
        }

        //-----------------------------------------------------------
        // INVIO QUEUE
        //-----------------------------------------------------------
        private bool SendToQueue(GestoreInvioXDE.SendInfo sendInfo)
        {
            // Acts only for project SINTESTO1 in mode S1 or SA; otherwise it just logs and returns
            // false. SA succeeds once the enqueue returns, while S1 succeeds only when
            // MailClientLPD.run returns an empty message.
            bool ritornaSuccess = false;

            try
            {
                if (registro.str_id_progetto.Equals("SINTESTO1"))
                {
                    if (registro.strModalita.Equals("S1") || registro.strModalita.Equals("SA"))
                    {
                        log.Debug("SendToQueue.Begin");

                        // "None" becomes empty, a value starting with "@%%" is decoded from the
                        // text after the prefix, and any other value is dropped, so a plain stored
                        // password is not used. A null value throws at the Equals call.
                        string fpt_password = registro.m_fpt_pw;
                        if (fpt_password.Equals("None"))
                        {
                            fpt_password = "";
                        }
                        else if (!String.IsNullOrEmpty(fpt_password)
                            && fpt_password.Length >= 3 && fpt_password.Substring(0, 3).Equals("@%%"))
                        {
                            fpt_password = DecodePassword(fpt_password.Substring(3), "<password-key>");
                        }
                        else
                        {
                            fpt_password = "";
                        }

                        // Only the literal "None" is cleared; any other value, including an empty
                        // one, is passed on as it is.
                        string fpt_user = registro.m_fpt_user;
                        if (fpt_user.Equals("None"))
                            fpt_user = "";

                        //elabora il file di uscita
                        EnqueueUploadInfo(fpt_password, sendInfo.filename);
                        // SA counts as success right after EnqueueUploadInfo; its returned string
                        // is not examined, and an exception from it propagates instead.
                        ritornaSuccess = registro.strModalita.Equals("SA");

                        // This modal box appears for both S1 and SA and blocks until the user
                        // closes it.
                        MessageBox.Show("Prima della chiamata DLL", "Attenzione");
                        if (registro.strModalita.Equals("S1"))
                        {
                            GestoreInvioXDE.MailClientLPD _mailclientLPD = new GestoreInvioXDE.MailClientLPD();

                            // An empty or null return means the upload went through; any other
                            // text is the error message shown to the user.
                            string sMsg = _mailclientLPD.run(
                                registro.millexdefolder
                                , registro.m_UPLOADIPAddress
                                , registro.m_UPLOADPort
                                , registro.m_EmailTo
                                , registro.m_EmailSUBJECT
                                , registro.m_EmailBody
                                , sendInfo.filename
                                , registro.userid
                                , registro.codicefiscale
                                , fpt_user
                                , fpt_password
                                , Convert.ToInt32(registro.m_UPLOADIPTransferTimeout) );

                            log.Debug("Dopo la chiamata DLL");

                            if (String.IsNullOrEmpty(sMsg))
                            {
                                MessageBox.Show("Il prodotto e' stato correttamente inviato", "Invio LPD eseguito");
                                ritornaSuccess = true;
                            }
                            else
                            {
                                log.Error("Il prodotto non è stato correttamente inviato "+sMsg);
                                MessageBox.Show(
                                              "Il prodotto non è stato correttamente inviato"
                                                + System.Environment.NewLine + System.Environment.NewLine
                                                + "Errore Ritornato "
                                                + System.Environment.NewLine + System.Environment.NewLine
                                                + sMsg
                                                + System.Environment.NewLine + System.Environment.NewLine,
                                                "Invio LPD"
                                             , MessageBoxButtons.OK);
                                // The failure is recorded on main here, and SendRequest records
                                // the same code again when this method returns false.
                                main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
                                ritornaSuccess = false;
                            }
                        }
                    }
                }
                log.Debug("SendToQueue.End");
            }
            catch (Exception ex)
            {
                // The error is logged at Fatal level and rethrown; `throw ex` makes the stack
                // trace start from this method.
                log.Fatal("SendToQueue.Exception " + ex.Message);
                throw ex;
            }
            return ritornaSuccess;
        }

        //-----------------------------------------------------------
        // Metodo invio del messaggio accodandolo all'interno di un file
        //-----------------------------------------------------------
        private string EnqueueUploadInfo(string sFPTPWD, string path)
        {
            // The target name comes from the info file or from the JSON, not from the path
            // argument's own file name.
            string newfilename = ReadInfoFile(path);
            log.Debug("Nuovo nomefile " + newfilename);

            // The XML is built by string concatenation with every value passed through EscapeXml.
            // User, Account and Subject each appear twice, the second time carrying
            // millexdefolder, the mode and the sftp name, so a reader must tell them apart by
            // order.
            StringBuilder _filecon = new StringBuilder("<UploadInfo>");

            _filecon.AppendFormat("    <User>{0}</User>", EscapeXml(registro.userid));
            _filecon.AppendFormat("    <Account>{0}</Account>", EscapeXml(registro.codicefiscale));
            _filecon.AppendFormat("    <Subject>{0}</Subject>", EscapeXml(registro.nominativo));
            _filecon.AppendFormat("    <UploadIPAddress>{0}</UploadIPAddress>", EscapeXml(registro.m_SFTP_server_address));
            _filecon.AppendFormat("   <UploadIPPort>{0}</UploadIPPort>", EscapeXml(registro.m_SFTP_server_port));
            _filecon.AppendFormat("    <Allegato>{0}</Allegato>", EscapeXml(path));
            _filecon.AppendFormat("    <SftpUser>{0}</SftpUser>", EscapeXml(registro.m_fpt_user));
            // The password passed in, already decoded by the caller, goes into the Allegato64
            // element.
            _filecon.AppendFormat("    <Allegato64>{0}</Allegato64>", EscapeXml(sFPTPWD));
            _filecon.AppendFormat("    <User>{0}</User>", EscapeXml(registro.millexdefolder));
            _filecon.AppendFormat("    <Account>{0}</Account>", EscapeXml(registro.strModalita));
            _filecon.AppendFormat("    <Subject>{0}</Subject>", EscapeXml(newfilename));
            _filecon.Append("</UploadInfo>");

            QueueConsumerClient.QueueConsumerClient _mws = new QueueConsumerClient.QueueConsumerClient();

            log.Debug("EnqueueUploadInfo.Begin Send");

            // The five leading arguments are empty strings; the sender id, registro.path, the
            // transmission type and the XML follow, and the queue's reply string is returned to
            // the caller.
            return _mws.InsertQueue("", "", "", "", "", registro.useridInviante, registro.path, registro.m_Tipo_Trasmissione, _filecon.ToString());
        }

        private static string EscapeXml(object value)
        {
            // Convert.ToString turns null into an empty string, and Escape replaces the XML
            // special characters, e.g. "a&b<c" becomes "a&amp;b&lt;c".
            return System.Security.SecurityElement.Escape(Convert.ToString(value));
        }

        private string ReadInfoFile(string path)
        {
            // Two formats are handled. For non-JSON input it reads registro.path + ".xml" rather
            // than the argument; for JSON input it parses the argument string itself as JSON text.
            string _newvalue = null;
            try
            {
                if (GestoreInvioXDE.Registro.TypeFileFolder.adJson != registro.tipofile)
                {
                    // Only the first line is searched. An empty file makes alllines[0] throw, and
                    // a marker at position 0 is ignored because the test is "> 0", which leaves
                    // the result null.
                    string[] alllines = File.ReadAllLines(registro.path + ".xml");
                    int iposax = alllines[0].IndexOf("*<sftpfile>");
                    if (iposax > 0)
                        _newvalue = alllines[0].Substring(iposax + "*<sftpfile>".Length).Trim();
                }
                else
                {
                    // A missing "sftpfile" key yields null; text that is not valid JSON throws,
                    // and the exception is rethrown below.
                    _newvalue = (String)JObject.Parse(path)["sftpfile"];
                }
                return _newvalue;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void InvioBatch()
        {
            // Opens the batch form modally with the current settings and this sender;
            // frominviobuffersonly is false here, unlike CheckPendingBatches, which sets it to
            // true and supplies a list of buffers.
            log.Debug("InvioBatch.Begin");

            GestoreInvioXDE.FormInvioBatch _remFrm = new GestoreInvioXDE.FormInvioBatch(registro, log);
            _remFrm.lQoag9pdO(this);
            _remFrm.frominviobuffersonly = false;
            _remFrm.ShowDialog();

            log.Debug("InvioBatch.End");
        }

        // Ritorna un name file Criptato
        public GestoreInvioXDE.SendInfo PrepareAttachment()
        {
            try
            {
                // Handles adFile and adFolder input; for any other type it returns an empty
                // filename and a null guid. In both handled cases the zip and its guid share one
                // upper-case GUID name.
                GestoreInvioXDE.SendInfo sendInfo = new GestoreInvioXDE.SendInfo();
                string tempFilename = "";

                log.Debug("SendMSG.Begin");
                if (registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFile)
                {
                    log.Debug("SendMSG.adFile");

                    FileInfo m = new FileInfo(registro.path);

                    MemoryStream encrypted = new MemoryStream();
                    // cipher() returns the stream that is used from here on, replacing the empty
                    // MemoryStream created just above.
                    encrypted = new JamSecurityV04(registro.path, encrypted).cipher();

                    string tempName = System.Guid.NewGuid().ToString("D").ToUpper();
                    sendInfo.guid = tempName;

                    // workfolder is concatenated directly, so it must end with a separator; e.g.
                    // doc.pdf becomes workfolder + "<GUID>.pdf".
                    string tempPath = string.Format("{0}{1}{2}", registro.workfolder, tempName, m.Extension);

                    log.Debug("SendMSG.workfolder " + registro.workfolder);
                    log.Debug("SendMSG.tempName " + tempName);
                    log.Debug("SendMSG.m.Extension " + m.Extension);

                    FileStream _ofs = new FileStream(tempPath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    byte[] outResult = encrypted.ToArray();
                    _ofs.Write(outResult, 0, outResult.Length);
                    _ofs.Close();

                    // The steps below expect the archive at tempPath + ".zip"; the unzipped
                    // encrypted file is deleted once it has been zipped.
                    Utility.Zip.ZipFileB(tempPath);
                    // Cancello il file in ingresso
                    new FileInfo(tempPath).Delete();

                    string tempPath_z = tempPath + ".zip";
                    // Renames "<GUID>.pdf.zip" to "<GUID>.zip", so the file extension of the
                    // source is dropped from the final name.
                    tempFilename = string.Format("{0}{1}.zip", registro.workfolder, tempName);

                    FileInfo _fsx = new FileInfo(tempPath_z.ToString());
                    _fsx.MoveTo(tempFilename);
                }
                else if (registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFolder)
                {
                    log.Debug("SendMSG.adFolder");

                    DirectoryInfo m = new DirectoryInfo(registro.path);
                    // If a folder with this name already exists in workfolder, CreateDirectory
                    // returns it, and any files already in it are zipped too.
                    string tempFolderName = registro.workfolder + m.Name;

                    DirectoryInfo tempFolder = Directory.CreateDirectory(tempFolderName);

                    string tempId = System.Guid.NewGuid().ToString("D").ToUpper();

                    FileInfo[] filesToEncdypt = m.GetFiles();

                    if (filesToEncdypt.Length > 0)
                    {
                        foreach (FileInfo f in filesToEncdypt)
                        {
                            MemoryStream encryptedStream = new MemoryStream();

                            encryptedStream = new JamSecurityV04(f.FullName, encryptedStream).cipher();

                            string NamefileName;

                            // A file whose base name equals the folder name is renamed to the
                            // GUID, e.g. folder INV01 with INV01.xml gives
                            // "<GUID>.xml.DGScriptEncrypt", while a.txt gives
                            // "a.txt.DGScriptEncrypt".
                            if (Path.GetFileNameWithoutExtension(f.Name).Equals(m.Name))
                            {
                                NamefileName = string.Format("{0}\\{1}{2}.{3}", tempFolderName, tempId, Path.GetExtension(f.Name), "DGScriptEncrypt");
                            }
                            else
                            {
                                NamefileName = tempFolderName + "\\" + f.Name + ".DGScriptEncrypt";
                            }

                            FileStream _ofs = new FileStream(NamefileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                            byte[] outResult = encryptedStream.ToArray();
                            _ofs.Write(outResult, 0, outResult.Length);
                            _ofs.Close();
                        }
                    }
                    sendInfo.guid = tempId;

                    // The temp folder is renamed to the GUID inside the same parent, so the zip
                    // below is named "<GUID>.zip" and matches sendInfo.guid.
                    tempFolderName = tempFolder.Parent.FullName + "\\" + tempId;
                    tempFolder.MoveTo(tempFolderName);

                    tempFilename = tempFolderName + ".zip";

                    Utility.Zip.ZipFolder(tempFolderName, "", tempFilename, "");

                    DirectoryInfo tempDirInfo = new DirectoryInfo(tempFolderName);
                    if (tempDirInfo.Exists)
                    {
                        foreach (FileInfo f in tempDirInfo.GetFiles())
                        {
                            // The read-only flag is cleared first because deleting a read-only
                            // file throws. Only files are removed, which suffices because this
                            // method writes no subfolders, and the non-recursive Delete needs the
                            // folder to be empty.
                            if ((File.GetAttributes(f.FullName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                File.SetAttributes(f.FullName, FileAttributes.Normal);
                            }
                            f.Delete();
                        }
                        tempDirInfo.Delete();
                    }

                    // A file name starting with "Errore" is treated as a failure and thrown as an
                    // exception carrying that text.
                    if (tempFilename.Substring(0, 6).Equals("Errore"))
                        throw new Exception(tempFilename);
                }

                sendInfo.filename = tempFilename;

                log.Debug("SendMSG.End");

                return sendInfo;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private bool SendEmail(GestoreInvioXDE.SendInfo sendInfo)
        {
            log.Debug("EMBuSend.Begin");

            // Sends only for SINTESTO1 in mode EM. Otherwise, if m_mstrOutlook is "CD" it throws
            // NotSupportedException, and in any other case it returns false.
            bool isSuccess = false;

            try
            {
                if (registro.str_id_progetto.Equals("SINTESTO1") && registro.strModalita.Equals("EM"))
                {
                    log.Debug("EMBuSend.HascUsLpD");

                    string fpt_password = registro.m_fpt_pw;

                    // Unlike SendToQueue, this needs more than three characters and keeps any
                    // other value unchanged, so "None" or a plain password is passed as stored;
                    // null is also tolerated here.
                    if (!String.IsNullOrEmpty(fpt_password)
                        && fpt_password.Length > 3 && fpt_password.Substring(0, 3).Equals("@%%"))
                    {
                        fpt_password = DecodePassword(fpt_password.Substring(3), "<password-key>");
                    }

                    GestoreInvioXDE.MailClientLPD _mailclientLPD = new GestoreInvioXDE.MailClientLPD();

                    // m_fpt_user is passed raw, without the "None" check that SendToQueue applies.
                    string sMsg = _mailclientLPD.run(
                                    registro.millexdefolder
                                    , registro.m_UPLOADIPAddress
                                    , registro.m_UPLOADPort
                                    , registro.m_EmailTo
                                    , registro.m_EmailSUBJECT
                                    , registro.m_EmailBody
                                    , sendInfo.filename
                                    , registro.userid
                                    , registro.codicefiscale
                                    , registro.m_fpt_user
                                    , fpt_password
                                    , Convert.ToInt32(registro.m_UPLOADIPTransferTimeout));

                    log.Debug("EMBuSend.PostResult");

                    if (String.IsNullOrEmpty(sMsg))
                    {
                        MessageBox.Show("Il prodotto è stato correttamente inviato", "Invio");
                        isSuccess = true;
                    }
                    else
                    {
                        log.Error("Il prodotto non è stato correttamente inviato " + sMsg);
                        MessageBox.Show(
                                      "Il prodotto non è stato correttamente inviato"
                                        + System.Environment.NewLine + System.Environment.NewLine
                                        + "Errore Ritornato "
                                        + System.Environment.NewLine + System.Environment.NewLine
                                        + sMsg
                                        + System.Environment.NewLine + System.Environment.NewLine,
                                        "Invio"
                                     , MessageBoxButtons.OK);
                        main.setlasterror(GestoreInvioXDE.Settings.Risultato.ErroreInvioEmail);
                        isSuccess = false;
                    }
                }
                else if ("CD" == registro.m_mstrOutlook)
                {
                    log.Debug("EMBuSend.HascUsCd");
                    throw new NotSupportedException();
                }
                log.Debug("EMBuSend.End");
            }
            catch (Exception ex)
            {
                // Logged only at Debug level before rethrowing to the caller.
                log.Debug("EMBuSend.Exception " + ex.Message);
                throw ex;
            }

            return isSuccess;
        }

        private string DecodePassword(string inValue, string password)
        {
            // XORs each input character with the key character at the same position, cycling
            // through the key. With a key of 3 characters and an input of 5, the key positions
            // used are 0,1,2,0,1.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < inValue.Length; i++)
            {
                sb.Append(' ');
            }
            char[] result = sb.ToString().ToCharArray();
            int currentPasswordPos = 0;
            for (int i = 0; i < inValue.Length; i++)
            {
                if (currentPasswordPos > password.Length - 1)
                {
                    currentPasswordPos = 0;
                }
                char c1 = password.ToCharArray()[currentPasswordPos];
                char c2 = inValue.ToCharArray()[i];
                int c22 = c2;
                char finalc = Convert.ToChar(c1 ^ c22);
                result[i] = finalc;
                // When the XOR gives 0 (the input character equals the key character, e.g. 65 ^
                // 65), the input character is kept instead of a NUL.
                if (result[i] == 0)
                {
                    result[i] = c2;
                }
                currentPasswordPos++;
            }
            sb.Remove(0, sb.Length);
            for (int i = 0; i < inValue.Length; i++)
            {
                sb.Append(result[i]);
            }
            return sb.ToString();
        }

        public void CheckPendingBatches(GestoreInvioXDE.Registro reg)
        {
            log.Debug("checkifBatchExecution");

            // Assigns registro but not main, so only the settings are updated before the batch
            // form runs.
            registro = reg;

            // devdir now contains a list of the buffer subdirectories in workfolder
            List<DirectoryInfo> devdir = new List<DirectoryInfo>();

            // Builds millexdefolder + user + "\Buffer" by plain concatenation, e.g. "C:\X\" and
            // "U1" give "C:\X\U1\Buffer", so millexdefolder must end with a separator.
            string sMainFolder = string.Format(@"{0}{1}\Buffer", registro.millexdefolder, registro.m_sMillewinUser);
            log.Debug("Checkif su " + sMainFolder);

            DirectoryInfo worksubdir = new DirectoryInfo(sMainFolder);

            if (worksubdir.Exists)
            {
                int index = 0;
                foreach (DirectoryInfo di in worksubdir.GetDirectories())
                {
                    // e.g folder "ZKHZAHHH" excluding the special folders that starts with "ERRORI " or "WORKING " etc 
                    // and excluding all empty folders
                    if (di.Name.StartsWith("INV", StringComparison.Ordinal) && di.GetDirectories().Length > 0)
                    {
                        // Counts pending batches as the subfolders of each qualifying folder. For
                        // INV1 with 2 subfolders, INV2 with none and INV3 with 1, index is 3 and
                        // devdir holds INV1 and INV3.
                        index += di.GetDirectories().Length;
                        devdir.Add(di);
                    }
                }
                if (index > 0)
                {
                    string sMsg = "";
                    string sMsg2 = "";
                    // A single batch gets its own wording; otherwise the message reads "Ci sono 3"
                    // for the example above.
                    if (index == 1)
                    {
                        sMsg = "Esiste un batch in attesa di esecuzione";
                        sMsg2 = "vuoi eseguirlo?";
                    }
                    else
                    {
                        sMsg = "Ci sono " + index.ToString();
                        sMsg2 = "li vuoi eseguire?";
                    }

                    if (System.Windows.Forms.MessageBox.Show(sMsg + Environment.NewLine + sMsg2 + Environment.NewLine, "Esecuzione Batch"
                                                             , MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Only on Yes is the form opened, in buffers-only mode with the collected
                        // folders.
                        GestoreInvioXDE.FormInvioBatch _remFrm = new GestoreInvioXDE.FormInvioBatch(registro, log);
                        _remFrm.lQoag9pdO(this);
                        _remFrm.frominviobuffersonly = true;
                        _remFrm.buffers = devdir;
                        _remFrm.ShowDialog();
                    }
                }
            }
            log.Debug("checkifBatchExecution.End");
        }

        public GestoreInvioXDE.SendInfo PrepareFile()
        {
            // Creates the work folder if needed and prunes old zips. It prepares only adFolder
            // input, without the GUID renaming of PrepareAttachment and without setting guid;
            // other types return an empty filename.
            GestoreInvioXDE.SendInfo sendInfo = new GestoreInvioXDE.SendInfo();

            try
            {
                log.Debug("SendTrasm.Begin");

                string tempFilename = "";

                DirectoryInfo _work = new DirectoryInfo(registro.workfolder);

                if (!_work.Exists)
                {
                    Directory.CreateDirectory(registro.workfolder);
                }

                FileInfo[] _fifil = _work.GetFiles(@"*.zip");

                foreach (FileInfo tfil in _fifil)
                {
                    // Compares creation times: a zip created 21 days ago is deleted, one from 19
                    // days ago is kept. Only top-level *.zip files are checked.
                    if (tfil.CreationTime < DateTime.Now.AddDays(-20d))
                        tfil.Delete();
                }

                if (registro.tipofile == GestoreInvioXDE.Registro.TypeFileFolder.adFolder)
                {
                    DirectoryInfo m = new DirectoryInfo(registro.path);
                    // For example, path C:\in\INV01 and workfolder C:\w\ give the folder
                    // C:\w\INV01 and the archive C:\w\INV01.zip.
                    string tempFolderName = registro.workfolder + m.Name;

                    if (!new DirectoryInfo(registro.workfolder).Exists)
                    {
                        Directory.CreateDirectory(registro.workfolder);
                    }
                    Directory.CreateDirectory(tempFolderName);


                    FileInfo[] filesToEncdypt = m.GetFiles();
                    if (filesToEncdypt.Length > 0)
                    {
                        foreach (FileInfo f in filesToEncdypt)
                        {
                            log.Debug("SendTrasm  " + f.Name);

                            MemoryStream encryptedStream = new MemoryStream();

                            encryptedStream = new JamSecurityV04(f.FullName, encryptedStream).cipher();
                            // Every file keeps its name with ".DGScriptEncrypt" appended; only
                            // top-level files of the source folder are encrypted.
                            FileStream _ofs = new FileStream(tempFolderName + "\\" + f.Name + ".DGScriptEncrypt", FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                            byte[] outResult = encryptedStream.ToArray();
                            _ofs.Write(outResult, 0, outResult.Length);
                            _ofs.Close();
                        }
                    }

                    tempFilename = tempFolderName + ".zip";

                    Utility.Zip.ZipFolder(tempFolderName, "", tempFilename, "");

                    log.Debug("SendTrasm.tempFolderName " + tempFolderName);

                    if (System.IO.Directory.Exists(tempFolderName))
                    {
                        // GetFileSystemEntries also lists folders. Read-only flags are cleared on
                        // these top-level entries so the recursive delete that follows does not
                        // throw on them.
                        foreach (string fileName in System.IO.Directory.GetFileSystemEntries(tempFolderName))
                        {
                            if ((File.GetAttributes(fileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                File.SetAttributes(fileName, FileAttributes.Normal);
                            }
                        }
                        System.IO.Directory.Delete(tempFolderName, true);
                    }

                    // A result starting with "Errore" is raised as an exception carrying that
                    // text.
                    if (tempFilename.Substring(0, 6).Equals("Errore"))
                        throw new Exception(tempFilename);
                }

                sendInfo.filename = tempFilename;

                log.Debug("SendTrasm.End");

                return sendInfo;
            }
            catch (Exception e)
            {
                // Logged at Fatal level and rethrown, so callers such as SendRequest receive the
                // exception instead of a SendInfo.
                log.Fatal("SendTrasm.Exception " + e.Message);
                throw e;
            }
        }
    }
}
