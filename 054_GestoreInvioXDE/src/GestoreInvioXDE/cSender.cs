/*
 * Sends a prepared data package according to the mode read into a Registro, dispatching among
 * direct HTTP sending, a batch dialog, an SMTP mail client, and a job queued for SFTP upload.
 * Invio is the entry point: it stores the Registro and caller in fields that the helper methods
 * read afterwards, so it must run before them (lookforbuffers sets the Registro itself). Packaging
 * methods encrypt each input file with JamSecurityV04, write ".001" copies into the work folder,
 * zip them, and return the zip path in a SendInfo. Stored passwords marked with the "@#!" prefix
 * are decoded with crypt before use.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using log4net;
using QueueConsumerClient;
using Utility;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System.Net;
using System.IO.Compression;
using System.Net.Security;
using System.Runtime.Remoting.Contexts;
using GestoreInvioXDE.Resources;
using System.Text;
using mwJamSecurityV04;

namespace GestoreInvioXDE
{
    partial class cSender
    {
        /// <summary>
        /// Key that crypt uses to decode stored passwords carrying the "@#!" prefix.
        /// </summary>
        private const String C_CRYPT_KEY = "CRYPT_KEY_PLACEHOLDER";

        /// <summary>
        /// Set by Invio; used to report send failures through setlasterror.
        /// </summary>
        private cMain caller_obj;


        [DllImport("Millezip.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        unsafe private static extern int MZipFolder(string strFoldername, byte* strFolderZip);

        [DllImport("Millezip.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        unsafe private static extern int MZipFile(string strFilename, byte* strFileZip);


        /// <summary>
        /// Shared state for every helper; Invio and lookforbuffers assign it.
        /// </summary>
        private Registro registro;

        /// <summary>
        /// Static, so each new cSender replaces the logger used by all instances.
        /// </summary>
        private static ILog logger;

        public cSender()
        {
            // The log4net configuration is read from logCfg\GestoreInvioXDE.log.xml under the
            // application base directory.
            String logconf = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), "GestoreInvioXDE.log.xml");
            Elvetia.Log.LoggerManager.AddToLogger("GestoreInvioXDE.Logger", new FileInfo(logconf));
            logger = LogManager.GetLogger("GestoreInvioXDE.Logger", "GestoreInvioXDE.Logger");
            logger.Info("Init");
            // Process-wide setting: from here on every HTTPS connection in the process accepts a
            // server certificate only when there are no SSL policy errors.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((obj, certificate, chain, errors) => errors == SslPolicyErrors.None);
            logger.Info("fine");
        }
        internal bool Invio(Registro _reg, cMain _caller_obj)
        {
            logger.Debug("inizio");
            bool result = false;

            registro = _reg;

            // HTTP and HTTPS take the buffer-based paths; every other mode is handled only when
            // the project id is "10".
            Boolean x = (registro.strModalita.Equals("HTTP") || registro.strModalita.Equals("HTTPS"));
            Boolean flagSmtp = (registro.strModalita.Equals("SMTP"));

            caller_obj = _caller_obj;

            if (x)
            {
                // "-1" sends directly, "1" or "2" opens the batch dialog, and any other value
                // sends nothing. On these paths result stays false.
                if (registro.m_sUseBuffer.Equals("-1"))
                {
                    InvioDiretto();
                }
                else if ((registro.m_sUseBuffer.Equals("1")) || (registro.m_sUseBuffer.Equals("2")))
                {
                    InvioBatch();
                }
            }
            else if (registro.str_id_progetto=="10")
            {
                // For project "10", SMTP is refused with a message, INTERFACCIA mails the packaged
                // zip, and every other mode is handled by SendForDORDENEX.
                if (registro.strModalita == "SMTP")
                {
                    MessageBox.Show("Tipo invio non ammesso : intervenire nel GestoreProgetti/Avanzate e cambiarlo");
                }
                else if (registro.strModalita == "INTERFACCIA")
                {
                    result = SendViaSmtp(ProcessFileToSendThales());
                    if (result==false)
                    { caller_obj.setlasterror(Settings.Risultato.ErroreInvioEmail); }
                }
                else
                {
                    // For a JSON source the path is passed unchanged as the file name, with no
                    // packaging step.
                    if (Registro.TypeFileFolder.adJson == registro.tipofile) // in tal caso nei registry path e' stato mantenuto il file json
                    {
                       SendInfo sendInfo=new SendInfo();
                        sendInfo.filename = registro.path;
                        result = SendForDORDENEX(sendInfo);
                    }
                    else
                    {
                        result = SendForDORDENEX(ProcessFileToSendThales());
                    }
                    if (result==false)
                    { caller_obj.setlasterror(Settings.Risultato.ErroreInvioEmail); }
                }
            }
            logger.Debug("fine");
            return result;
        }

        /// <summary>
        /// Handles only project "10" in the TRANSITORIO_DORDENEX or SFTP modes; any other
        /// combination returns false without acting. Both modes queue an SFTP job, and
        /// TRANSITORIO_DORDENEX also sends an email, whose outcome decides the final return value.
        /// Exceptions are logged as fatal and rethrown.
        /// </summary>
        private bool SendForDORDENEX(SendInfo sendInfo)
        {
            bool retval = false;
            try
            {
                if (registro.str_id_progetto.Equals("10"))
                {
                    if (registro.strModalita.Equals("TRANSITORIO_DORDENEX") || registro.strModalita.Equals("SFTP")  )
                    {
                        logger.Debug("Inizio invio email con mailclientpd");

                        String passtobeused = registro.m_fpt_pw;

                        // se passtobeused = "-1" non c'era la voce nei registri -> password vuota
                        if (passtobeused.Equals("-1"))
                        {
                            passtobeused = "";
                        }
                        else if (!String.IsNullOrEmpty(passtobeused) && passtobeused.Length >= 3 && passtobeused.Substring(0, 3).Equals("@#!"))
                        {
                            passtobeused = crypt(passtobeused.Substring(3), C_CRYPT_KEY);
                        }
                        else
                        {
                            passtobeused = "";
                        }
                        String userfptvalue=registro.m_fpt_user;// deve esserci un utente
                        // "-1" marks a missing registry entry and becomes an empty user for the
                        // mail client; InsertJobQueue still reads the raw registro.m_fpt_user.
                        if (userfptvalue.Equals("-1"))
                        {
                            userfptvalue = "";
                        }
                        // The queue job is inserted before any email attempt, so retval is already
                        // true here and turns false only if the mail client reports an error.
                        InsertJobQueue(passtobeused, sendInfo.filename);
                        MessageBox.Show("Attività di invio con protocollo Sftp inserita in coda", "Invio dati a Thales");
                        retval = true;
                        if (registro.strModalita.Equals("TRANSITORIO_DORDENEX"))
                        {
                            MailClientLPD m = new MailClientLPD();
                            String err = m.run(
                                registro.millexdefolder,
                                registro.m_UPLOADIPAddress,
                                registro.m_UPLOADPort,
                                registro.m_EmailTo,
                                registro.m_EmailSUBJECT,
                                registro.m_EmailBody,
                                sendInfo.filename,
                                registro.userid,
                                registro.codicefiscale,
                                userfptvalue,
                                passtobeused,
                                Convert.ToInt32(registro.m_UPLOADIPTransferTimeout)
                                );
                            logger.Debug("fine invio email con mailclientpd");
                            // The mail client signals success with a null or empty error string;
                            // any other text is logged and reported to the caller as
                            // ErroreInvioEmail.
                            if (string.IsNullOrEmpty(err))
                            {
                                MessageBox.Show("Invio dati Thales via Email eseguito con successo", "Invio dati a Thales");
                                retval = true;
                            }
                            else
                            {
                                logger.Error("SendViaSmtp :" + err);
                                MessageBox.Show("Errore nell'invio della email." + Environment.NewLine + Environment.NewLine + "Al prossimo avvio di Sylenor l'invio sarà ritentato." + Environment.NewLine + Environment.NewLine + "Informazioni di dettaglio sull'errore sono nel file MailClientLPD.log." + Environment.NewLine + Environment.NewLine, "Invio dati a Thales", MessageBoxButtons.OK);
                                caller_obj.setlasterror(Settings.Risultato.ErroreInvioEmail);
                                retval = false;
                            }
                        }
                    }
                }
                logger.Debug("fine SendForDORDENEX");

            }
            catch (Exception ex)
            {
                logger.Fatal("Errore :" + ex.Message);
                throw;
            }
            return retval;
        }
        /// <summary>
        /// Builds an XML block of named parameters (user, tax code, SFTP server and port, file
        /// path, credentials, log folder, mode, extraction date) and stores it with a new queue
        /// entry. It returns whatever the queue client's InsertQueue returns.
        /// </summary>
        private string InsertJobQueue(String fixedpassword,String filenamepath)
        {
            // TrovaDre may throw, for example when info.txt is missing, and that exception
            // propagates before anything is queued.
            String dre = TrovaDre(filenamepath);
            logger.Debug(" InsertJobQueue :  dre =" + dre);
            System.Text.StringBuilder sb_additionalparameters = new System.Text.StringBuilder("<parameters>");
            // Every value goes through XmlEscape, so characters such as <, & or quotes cannot
            // break the XML structure.
            sb_additionalparameters.AppendFormat(" <parameter name = \"Userid\">{0}</parameter>", XmlEscape(registro.userid));
            sb_additionalparameters.AppendFormat(" <parameter name = \"CodiceFiscale\">{0}</parameter>", XmlEscape(registro.codicefiscale));
            sb_additionalparameters.AppendFormat(" <parameter name = \"Nominativo\">{0}</parameter>", XmlEscape(registro.nominativo));
            
            sb_additionalparameters.AppendFormat(" <parameter name = \"Server\">{0}</parameter>", XmlEscape(registro.m_SFTP_server_address));
            sb_additionalparameters.AppendFormat(" <parameter name = \"Port\">{0}</parameter>", XmlEscape(registro.m_SFTP_server_port));
            sb_additionalparameters.AppendFormat(" <parameter name = \"Filenamepath\">{0}</parameter>", XmlEscape(filenamepath));
            sb_additionalparameters.AppendFormat(" <parameter name = \"Username\">{0}</parameter>", XmlEscape(registro.m_fpt_user));
            sb_additionalparameters.AppendFormat(" <parameter name = \"Password\">{0}</parameter>", XmlEscape(fixedpassword));
            sb_additionalparameters.AppendFormat(" <parameter name = \"Logdir\">{0}</parameter>", XmlEscape(registro.millexdefolder));
            sb_additionalparameters.AppendFormat(" <parameter name = \"modo\">{0}</parameter>", XmlEscape(registro.strModalita)); //  per transitorio_DORDENEX e sftp l'invio effettivo e' lo stesso
            sb_additionalparameters.AppendFormat(" <parameter name = \"DataEstrazione\">{0}</parameter>", XmlEscape(dre));
            sb_additionalparameters.Append("</parameters>");
            QueueConsumerClient.QueueConsumerClient qch = new QueueConsumerClient.QueueConsumerClient();
            // The log copy replaces the exact escaped password fragment with ***, so the logged
            // text matches the stored one except for the password.
            logger.Debug(" prima della scrittura nel db la stringa par =" + sb_additionalparameters.ToString().Replace(String.Format(" <parameter name = \"Password\">{0}</parameter>", XmlEscape(fixedpassword)), " <parameter name = \"Password\">***</parameter>"));
            return qch.InsertQueue("", "", "", "", "",
                    registro.useridInviante,
                    registro.path,
                    registro.m_Tipo_Trasmissione,
                    sb_additionalparameters.ToString());
        }
        private static string XmlEscape(object value)
        {
            // SecurityElement.Escape replaces <, >, &, " and ' with XML entities; a null value
            // stays null, and AppendFormat writes it as an empty string.
            return value == null ? null : System.Security.SecurityElement.Escape(value.ToString());
        }
        /// <summary>
        /// Returns the extraction date text, or null when none is found. For a folder source it
        /// reads the first line of info.txt in registro.path and keeps the trimmed text after the
        /// first ": ", so "Estrazione: abc" gives "abc". Otherwise the argument is parsed as JSON
        /// text and its "datetimeestrazione" property is read. Every exception is rethrown.
        /// </summary>
        private string TrovaDre(string pathOrjson)
        {
            string value = null;
            try
            {
                if (Registro.TypeFileFolder.adJson != registro.tipofile)        // in tal caso registro.path e' la cartella che contiene il file info.txt
                {
                    string[] infolines = System.IO.File.ReadAllLines(registro.path + "\\info.txt");
                    int x = infolines[0].IndexOf(": ");
                    // x > 0 requires the label to come before the separator; a first line that has
                    // no ": ", or starts with it, leaves value null. An empty file makes
                    // infolines[0] throw.
                    if(x > 0 )
                    {
                        value = infolines[0].Substring(x + 2).Trim();
                    }
                }
                else   // in tal caso  registro.path e' il percorso a file json
                {
                    JObject o = JObject.Parse(pathOrjson);
                    value = (string)o["datetimeestrazione"];
                }
                return value;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Opens the batch dialog modally and blocks until it closes; frominviobuffersonly false
        /// tells the form this is a fresh send rather than a buffer retry.
        /// </summary>
        public void InvioBatch()
        {
            logger.Debug("InvioBatch");
            FormInvioBatch d = new FormInvioBatch(registro, logger);
            d.objmain = this;
            d.frominviobuffersonly = false;
            d.ShowDialog();
            logger.Debug("InvioBatch");
        }
        /// <summary>
        /// Encrypts the source named by registro.path and zips it into registro.workfolder,
        /// returning the zip path and the GUID used in names. The work folder path is concatenated
        /// directly, so it must end with a separator. A source that is neither file nor folder
        /// gives an empty file name.
        /// </summary>
        public SendInfo ProcessFileToSend()
        {
            try
            {
                SendInfo sendInfo = new SendInfo();
                string path_file_zip = "";

                logger.Debug("inizio ProcessFileToSend"); 

                
                if (registro.tipofile == Registro.TypeFileFolder.adFile)
                {
                    logger.Debug("tipo file = file");
                    System.IO.FileInfo fileinput = new FileInfo(registro.path);

                    MemoryStream f;
                    f = new MemoryStream();
                    f = new JamSecurityV04(registro.path, f).cipher();

                    // Create a GUID (string based)
                    String guidname = Guid.NewGuid().ToString("N").ToUpper();
                    sendInfo.guid = guidname;
                    // Example: workfolder C:\w\, input a.xml and GUID G give C:\w\G.xml.001, which
                    // ZipFileB is expected to turn into C:\w\G.xml.001.zip and which is then moved
                    // to C:\w\G.zip.
                    string path_filecifrato = String.Format("{0}{1}{2}.001", registro.workfolder, guidname, fileinput.Extension); 
                    logger.Debug("settings.workfolder =" + registro.workfolder);
                    logger.Debug("guidname =" + guidname);
                    logger.Debug("fileinput.Extension =" + fileinput.Extension);
                    FileStream fl = new System.IO.FileStream(path_filecifrato, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                    Byte[] b = f.ToArray();
                    fl.Write(b, 0, b.Length);
                    fl.Close();

                    Zip.ZipFileB(path_filecifrato);
                    // The unzipped encrypted copy is deleted as soon as the zip exists, so only
                    // the zip stays in the work folder.
                    new FileInfo(path_filecifrato).Delete();

                    string zipname2 = path_filecifrato + ".zip";
                    path_file_zip = String.Format("{0}{1}.zip", registro.workfolder, guidname); 
                    System.IO.FileInfo fzipped = new FileInfo(zipname2.ToString());
                    fzipped.MoveTo(path_file_zip);
                }
                else 
                 if (registro.tipofile == Registro.TypeFileFolder.adFolder)
                {
                    logger.Debug("tipo file =folder");
                    System.IO.DirectoryInfo folderinput = new System.IO.DirectoryInfo(registro.path);

                    // The encrypted copies are first collected in a subfolder named after the
                    // input folder, then renamed to the GUID so the zip gets a GUID name.
                    string path_guid_folder = registro.workfolder + folderinput.Name;
                    System.IO.DirectoryInfo _inputfolderguid = System.IO.Directory.CreateDirectory(path_guid_folder);
                    String guidname = Guid.NewGuid().ToString("N").ToUpper();;

                    FileInfo[] Files = folderinput.GetFiles();
                    if (Files.Length > 0)
                    {
                        foreach (FileInfo filein in Files)
                        {
                            MemoryStream f;
                            f = new MemoryStream();
                            f = new JamSecurityV04(filein.FullName, f).cipher();

                            string localfilename;
                            // A file whose base name equals the folder name is renamed to GUID
                            // plus its extension plus .001, so for folder X, X.xml becomes
                            // G.xml.001. Every other file keeps its name and gets .001 added.
                            if (System.IO.Path.GetFileNameWithoutExtension(filein.Name).Equals(folderinput.Name))
                            {
                                localfilename = String.Format("{0}\\{1}{2}.001", path_guid_folder, guidname, System.IO.Path.GetExtension(filein.Name),"001");
                            }
                            else
                            {
                                localfilename = path_guid_folder + "\\" + filein.Name + ".001";
                            }
                            FileStream fl = new FileStream(localfilename, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                            Byte[] b = f.ToArray();
                            fl.Write(b, 0, b.Length);
                            fl.Close(); 
                        }
                    }
                    sendInfo.guid = guidname;
                    path_guid_folder = _inputfolderguid.Parent.FullName + "\\" + guidname;
                    _inputfolderguid.MoveTo(path_guid_folder);

                    path_file_zip = path_guid_folder + ".zip";
                    Zip.ZipFolder(path_guid_folder, "", path_file_zip, "");
                    // cancello la cartella di lavoro
                    DirectoryInfo _workingsubfolder = new DirectoryInfo(path_guid_folder);
                    // Read-only flags are cleared first because FileInfo.Delete fails on read-only
                    // files; the folder can then be deleted, since it is emptied first.
                    if (_workingsubfolder.Exists)
                    {
                        System.IO.FileInfo[] Files1 = _workingsubfolder.GetFiles();
                        foreach (FileInfo _file in Files1)
                        {
                            FileAttributes attributes = File.GetAttributes(_file.FullName);
                            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                File.SetAttributes(_file.FullName, FileAttributes.Normal);
                            }
                            _file.Delete();
                        }
                        _workingsubfolder.Delete();
                    }

                    // A zip path that begins with "Errore" is raised as an exception carrying that
                    // text.
                    if (path_file_zip.Substring(0, 6).Equals("Errore"))
                    { throw new Exception(path_file_zip); } 
                }

                sendInfo.filename = path_file_zip;
                logger.Debug("fine ProcessFileToSend");
                return sendInfo;

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Handles project "10" in INTERFACCIA mode by passing the zip to the mail client; the
        /// Outlook branch only logs. Any other case returns false.
        /// </summary>
        private bool SendViaSmtp(SendInfo sendInfo)
        {
            logger.Debug("inizio SendViaSmtp");
            bool retval = false;
            try
            {
                if (registro.str_id_progetto.Equals("10") && registro.strModalita.Equals("INTERFACCIA"))
                {
                    logger.Debug("Inizio invio email con mailclientpd");

                    String param2 = registro.m_fpt_pw;
                    // Unlike SendForDORDENEX, a password without the prefix is passed unchanged,
                    // and a value made only of the three prefix characters is kept as is because
                    // the length must exceed 3.
                    if (!String.IsNullOrEmpty(param2) && param2.Length > 3 && param2.Substring(0, 3).Equals("@#!"))
                    {
                        param2 = crypt(param2.Substring(3), C_CRYPT_KEY);
                    }
                    MailClientLPD m = new MailClientLPD();
                    String err = m.run(
                        registro.millexdefolder,
                        registro.m_UPLOADIPAddress,
                        registro.m_UPLOADPort,
                        registro.m_EmailTo,
                        registro.m_EmailSUBJECT,
                        registro.m_EmailBody,
                        sendInfo.filename,
                        registro.userid,
                        registro.codicefiscale,
                        registro.m_fpt_user,
                        param2,
                        Convert.ToInt32(registro.m_UPLOADIPTransferTimeout)
                        );
                    logger.Debug("fine invio email con mailclientpd");
                    // On an error the user is told the send will be retried, and the caller
                    // records ErroreInvioEmail.
                    if (string.IsNullOrEmpty(err))
                    {
                        MessageBox.Show("Invio dati Thales eseguito con successo", "Invio dati a Thales");
                        retval = true;
                    }
                    else
                    {
                        logger.Error("SendViaSmtp :" + err);
                        MessageBox.Show("Errore nell'invio della email." + Environment.NewLine + Environment.NewLine + "Al prossimo avvio di Sylenor l'invio sarà ritentato." + Environment.NewLine + Environment.NewLine + "Informazioni di dettaglio sull'errore sono nel file MailClientLPD.log." + Environment.NewLine + Environment.NewLine, "Invio dati a Thales", MessageBoxButtons.OK);
                        caller_obj.setlasterror(Settings.Risultato.ErroreInvioEmail);
                        retval = false;
                    }
                }
                else if ("1" == registro.m_mstrOutlook)
                {
                    logger.Debug("Invio email con Outlook");
                }

                logger.Debug("fine SendViaSmtp");
            }
            catch (Exception ex)
            {
                logger.Debug("Errore :" + ex.Message);
                throw;
            }
            return retval;
        }


        // Encodes a message with a provided password. The same function can be used to encode or decode a message. For example. If you are encoding a message, 
        //pass the real message for first parameter and some password to be used for encoding. If for instance you want to decrypt this message, no
        //pass the encoded message for first parameter and as param2 use the password that was used for encoding the message.
        private string crypt(string ToCrypt, string CryptString)
        {
            // The buffer of spaces only sizes arrayToFill to the input length; every slot is
            // overwritten in the loop below.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < ToCrypt.Length; i++)
            {
                sb.Append(' ');
            }
            Char[] arrayToFill = sb.ToString().ToCharArray();
            int y = 0;


            for (int x = 0; x < ToCrypt.Length; x++)
            {
                // The key is reused cyclically: with a 3-character key, input positions 0, 1, 2, 3
                // use key positions 0, 1, 2, 0.
                if (y > CryptString.Length - 1)
                {
                    y = 0;
                }
                char a = CryptString.ToCharArray()[y];
                char b = ToCrypt.ToCharArray()[x];
                int c = (int)b;  //L uso di una variabile intera inserita i quanto il cast diretto utilizzando char piu unchecked per l overflow non funziona a tempo di esucuzione
                char d = Convert.ToChar(a ^ c);
                arrayToFill[x] = d;
                // A zero result, which occurs when the input character equals the key character,
                // keeps the original character instead. With key "AB", input "AC" gives 'A' (since
                // 'A'^'A' is 0) followed by the character with code 1.
                if (arrayToFill[x] == 0)
                    arrayToFill[x] = b;
                y++;
            }
            sb.Remove(0, sb.Length);
            for (int x = 0; x < ToCrypt.Length; x++)
            {
                sb.Append(arrayToFill[x]);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Counts pending messages as the subfolders of each PRJ* folder under millexdefolder +
        /// "BufferXDE" + the user name, and if there are any, offers to send them through the batch
        /// dialog in buffer-only mode. A missing parent folder or zero messages shows nothing.
        /// </summary>
        public void lookforbuffers(Registro _reg)
        {
            logger.Debug("inizio lookforbuffers");
            registro = _reg;
            List<System.IO.DirectoryInfo> bufferstocheck = new List<DirectoryInfo>();
            string parentbufferfoldername = String.Format("{0}BufferXDE{1}", registro.millexdefolder, registro.m_sSylenorUser);
            logger.Debug("parentbufferfoldername = "+parentbufferfoldername);
            DirectoryInfo b = new DirectoryInfo(parentbufferfoldername);
            if (b.Exists)
            {
                int m = 0;
                foreach (DirectoryInfo dir in b.GetDirectories())
                {
                    // A PRJ folder counts only if it holds subfolders; each subfolder adds one to
                    // m, and only these folders are handed to the dialog.
                    if ((dir.Name.StartsWith("PRJ")) && (dir.GetDirectories().Length > 0))
                    {
                        m = m + dir.GetDirectories().Length;
                        bufferstocheck.Add(dir);
                    }

                }
                if (m > 0)
                {
                    string phrase1; 
                    string ending;
                    // Picks the Italian singular or plural wording: with PRJ folders holding 1 and
                    // 2 subfolders, m is 3 and the text reads "Ci sono 3 nel buffer : vuoi
                    // inviarli adesso ?".
                    if (m == 1)
                    {
                        phrase1 = " C'è un messaggio ";
                        ending = "o";
                    }
                    else
                    {
                        phrase1 = "Ci sono " + m.ToString();
                        ending = "i";
                    }
                    DialogResult dr = MessageBox.Show(phrase1 + " nel buffer : vuoi inviarl" + ending + " adesso ? ", "Avviso", MessageBoxButtons.YesNo);
                    if (dr == DialogResult.Yes)
                    {
                        FormInvioBatch d = new FormInvioBatch(registro,logger);
                        d.objmain = this;
                        d.frominviobuffersonly = true;
                        d.buffers = bufferstocheck;
                        d.ShowDialog();
                    }
                }
            }
            logger.Debug("fine lookforbuffers");
        }
        public SendInfo ProcessFileToSendThales()
        {
            SendInfo sendInfo = new SendInfo();
            try
            {
                logger.Debug("inizio ProcessFileToSendThales");
                string path_file_zip = "";

                // folder temporanea per i file cifrati. Lo creo ovviamente anche se non esiste
                DirectoryInfo foldertomovedate = new DirectoryInfo(registro.workfolder);
                if (!foldertomovedate.Exists) { Directory.CreateDirectory(registro.workfolder); }


                // prima cancello i vecchi file
                foreach (FileInfo fi in foldertomovedate.GetFiles("*.zip"))
                {
                    // Zip files created more than 20 days ago are purged on each call, so earlier
                    // packages do not pile up in the work folder.
                    if (fi.CreationTime < DateTime.Now.AddDays(-20))
                    {
                        fi.Delete();
                    }
                }

                if (registro.tipofile == Registro.TypeFileFolder.adFolder)
                {

                    System.IO.DirectoryInfo folderinput = new System.IO.DirectoryInfo(registro.path);
                    string path_guid_folder = registro.workfolder + folderinput.Name;
                    if (!new System.IO.DirectoryInfo(registro.workfolder).Exists)
                    {
                        Directory.CreateDirectory(registro.workfolder);
                    }
                    System.IO.DirectoryInfo _inputfolderguid = Directory.CreateDirectory(path_guid_folder);


                    FileInfo[] Files = folderinput.GetFiles();
                    if (Files.Length > 0)
                    {
                        foreach (FileInfo filein in Files)
                        {
                            logger.Debug("cifratura " + filein.Name);

                            MemoryStream f;
                            f = new MemoryStream();
                            f = new JamSecurityV04(filein.FullName, f).cipher();


                            FileStream fl = new System.IO.FileStream(path_guid_folder + "\\" + filein.Name + ".001", System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite);
                            Byte[] b = f.ToArray();
                            fl.Write(b, 0, b.Length);
                            fl.Close();

                        }
                    }

                    // The zip is named after the input folder, so a later run on the same folder
                    // produces the same path.
                    path_file_zip = path_guid_folder + ".zip";

                    Zip.ZipFolder(path_guid_folder, "", path_file_zip, "");

                    //prima di cancellare devo tener presente che i file possono avere ReadOnly
                    logger.Debug("cancellazione  " + path_guid_folder);

                    // Read-only flags are cleared on the top-level entries only, then the folder
                    // is removed recursively.
                    if (System.IO.Directory.Exists(path_guid_folder))
                    {
                        string[] entries = System.IO.Directory.GetFileSystemEntries(path_guid_folder);

                        foreach (string entry in entries)
                        {
                            FileAttributes attributes = File.GetAttributes(entry);
                            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                File.SetAttributes(entry, FileAttributes.Normal);
                            }
                        }

                        System.IO.Directory.Delete(path_guid_folder, true);
                    }



                    if (path_file_zip.Substring(0, 6).Equals("Errore"))
                    { throw new Exception(path_file_zip); }


                }

                sendInfo.filename = path_file_zip;
                logger.Debug("fine");
                return sendInfo;

            }

            catch (Exception ex)
            {
                logger.Fatal("Errore :" + ex.Message);
                throw;
            }

        }


    }
}
