/*
 * Downloads a list of documents over HTTP, stores each as a .7z file, then unpacks and decodes its
 * contents, and can confirm each document back to a server. DownloadManager runs these as stages
 * joined by Queue<QueueMessage> objects: download_files fills the decrypt queue, decrypt_files
 * drains it, and, when skipdecrypt is true, forwards successful items to the confirm queue that
 * confirm_files drains. Each queue ends with a message whose filenamepath is "END". The stages
 * share listaErrori, Settings.Instance state and the UI delegates. MessageBoxHtml is a small modal
 * form that shows an HTML string in a WebBrowser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Security.Cryptography;
using Utility;
using log4net;
using System.Threading;
using GestoreRicezioneXDE;
using RegistryAccess;

namespace GestoreRicezioneXDE
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Modal dialog that renders caller-supplied HTML in a WebBrowser that fills the whole form.
    /// </summary>
    public class MessageBoxHtml : System.Windows.Forms.Form
    {
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.ComponentModel.IContainer components;

        public MessageBoxHtml()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the HTML before showing the form, then blocks until the dialog closes and returns
        /// its DialogResult; the error icon and title are set on every call.
        /// </summary>
        public DialogResult ShowDialog(String htmltext)
        {
            webBrowser1.DocumentText = htmltext;

            this.Icon = System.Drawing.SystemIcons.Error;
            this.Text = "Avviso";
            return(base.ShowDialog());
        }

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // webBrowser1
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser1.Location = new System.Drawing.Point(0, 0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(389, 328);
            this.webBrowser1.TabIndex = 0;
            // MessageBoxHtml
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(389, 328);
            this.Controls.Add(this.webBrowser1);
            this.Name = "MessageBoxHtml";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MessageBoxHtml";
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Runs the download, decode and confirm stages for one batch of records and reports progress
    /// and messages through delegates the caller assigns.
    /// </summary>
    public class DownloadManager
    {
        /// <summary>
        /// Records to process; their dimensioni_file values also drive the progress bar.
        /// </summary>
        private List<Structs> allrecords;
        private ProgressBarIncrementFunc progressBarMaxValue;
        private ProgressBarIncrementFunc progressBarValue;
        private ProgressBarSetLabelFunc progressBarLabel;
        private WriteRtTesto   rtTestoWriter;
        private string destination_folder;
        private static string uuid = ReceptionMessages.MessageResources.GetString2("MilleProntoAlfa");
        private setFineThread fineThread;
        private log4net.ILog logger;

        /// <summary>
        /// Short error lines appended by all three stages; the detailed exception text goes only to
        /// the log and the text writer.
        /// </summary>
        public List<string> listaErrori;

        /// <summary>
        /// The delegate properties are invoked without null checks, so they must be assigned before
        /// the stage methods run.
        /// </summary>
        public ProgressBarIncrementFunc maxValueProgressBar
        {
            get
            {
                return progressBarMaxValue;
            }
            set
            {
                progressBarMaxValue = value;
            }
        }        
        public ProgressBarIncrementFunc valueProgressBar
        {
            get
            {
                return progressBarValue;
            }
            set
            {
                progressBarValue = value;
            }
        }
        public ProgressBarSetLabelFunc textProgressBar
        {
            get
            {
                return progressBarLabel;
            }
            set
            {
                progressBarLabel = value;
            }
        }
        public WriteRtTesto writeRtTesto
        {
            get
            {
                return rtTestoWriter;
            }
            set
            {
               rtTestoWriter = value;
            }
        }
        public setFineThread setFinehead
        {
            get
            {
                return fineThread;
            }
            set
            {
                fineThread = value;
            }
        }

        /// <summary>
        /// Read from RegistryReader.GetDebugLevelText(); when true, decoded items go on to
        /// confirmation and decrypt_files forwards the END marker; when false, the confirm queue
        /// receives nothing from decrypt_files.
        /// </summary>
        bool skipdecrypt;
        /// <summary>
        /// Ensures the destination folder exists, then builds a FormDownload that gets this
        /// instance and blocks in ShowDialog until that form closes, so the constructor returns
        /// only after the form is done.
        /// </summary>
        public DownloadManager(List<Structs> dascaricare, ILog _logger)
        {
            listaErrori = new List<string>();
            skipdecrypt = Utility.GenericUtils.string2logic(RegistryReader.GetInstance().GetDebugLevelText());
            logger = _logger;
            destination_folder = Settings.Instance.strDestinationFolder;
            System.IO.Directory.CreateDirectory(destination_folder);
            allrecords = dascaricare;

            FormDownload frmDownload = new FormDownload();
            frmDownload.Downloader = this;
            frmDownload.tipojob = GestoreRicezioneXDE.Functions.DEFINIZIONE_LETTERA_DIMISSIONI;
            frmDownload.ShowDialog();
        }

        /// <summary>
        /// Producer stage: fetches each record in order, writes it to disk and queues it for
        /// decoding, then always queues the END marker, even after failures.
        /// </summary>
        public void download_files(Queue<QueueMessage> decryptQueue)
        {
            long totalsizefile = 0;
            long sizefile = 0;

            foreach (Structs item in allrecords)
            {
                totalsizefile += item.dimensioni_file;
            }
            // A total of 0 is raised to 1 so the percentage division cannot divide by zero; every
            // step is then 0.
            if (totalsizefile == 0)
                totalsizefile = 1;

            maxValueProgressBar(100);
            RegistryReader par = RegistryReader.GetInstance();
            valueProgressBar(0);

            Settings.Instance.risultato = Settings.Risultato.Ok;
            Settings.Instance.stato = Settings.Stato.DownloadInCorso;
            foreach (Structs item in allrecords)
            {
                logger.Debug("************ provo a ricevere il documento " + item.id_documento);
                sizefile += item.dimensioni_file;
                // Progress is cumulative and updated before the request. For example, sizes 30 and
                // 70 give a total of 100 and steps of 30 and then 100.
                int step = (int)((sizefile * 100) / totalsizefile);
                valueProgressBar(step);

                // The scheme is HTTPS only when GetEdition() equals PROTOCOLLO_HTTPS; the same
                // edition string is also placed in the path.
                string url = par.GetEdition().Equals(Functions.PROTOCOLLO_HTTPS) ? Functions.PROTOCOLLO_HTTPS : Functions.PROTOCOLLO_HTTP; 

                WebRequest webRequest = WebRequest.Create(url +
                    par.GetBasePath() + Functions.DIR_SEP + 
                    par.GetEdition() + Functions.URI_SEP +
                    par.GetVersion() + Functions.URI_GETSEQUENCE +
                    Uri.EscapeDataString(item.id_documento) + Functions.URI_DOCLETT_DEFINEVERSION);
                webRequest.Method = Functions.POST;

                // Basic authentication is added only when IsDebugEnabled() is true; otherwise the
                // request is sent without credentials.
                if (par.IsDebugEnabled())
                {
                    webRequest.PreAuthenticate = true;
                    Functions.SetBasicAuthHeader(webRequest, RegistryReader.GetInstance().GetLicense(), RegistryReader.GetInstance().GetSignature());
                }
                int timeout_seconds;
                // The timeout in seconds comes from GetUserCode(); if it does not parse, TryParse
                // leaves 0, so Timeout is set to 0 ms.
                Int32.TryParse(
                    RegistryReader.GetInstance().GetUserCode(),
                    out timeout_seconds);
                webRequest.Timeout = 1000 * timeout_seconds;

                try
                {
                    WebResponse webResponse = webRequest.GetResponse();
                    var responseBytes = Functions.ReadFully(webResponse.GetResponseStream());
                    webResponse.Close();

                    // The file is named after the document id with a .7z extension, and
                    // FileMode.Create overwrites a file from an earlier run.
                    string filename = item.id_documento + ".7z";
                    string filenamepath = destination_folder + @"\" + filename;
                    FileStream fs = new FileStream(
                        filenamepath,
                        FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                    fs.Write(responseBytes, 0, responseBytes.Length);
                    fs.Close();
                    QueueMessage message = new QueueMessage()
                    {
                        infopaziente = item,
                        filenamepath = filenamepath
                    };

                    // Items are queued only after the file is fully written and closed, so the
                    // decoding thread never reads a partial file.
                    EnqueueFile(decryptQueue, message);

                    logger.Debug("************ ho ricevuto il documento " + filename);
                }
                catch (Exception webex)
                {
                    String cosa_fare = "impossibile ricevere il documento: " + item.id_documento + "";
                    listaErrori.Add(cosa_fare);
                    cosa_fare += Environment.NewLine + webex.Message;
                    writeRtTesto(cosa_fare);
                    Settings.Instance.risultato = Settings.Risultato.ErroreRicezioneDatiServer;
                    logger.Error(cosa_fare);
                }
            }

            Settings.Instance.stato = Settings.Stato.DownloadTerminato;
            QueueMessage msg = new QueueMessage() { filenamepath = "END" };
            EnqueueFile(decryptQueue, msg);
        }

        /// <summary>
        /// Enqueues and pulses while holding the queue's lock, because Monitor.Pulse requires the
        /// lock and consumers wait on the same object.
        /// </summary>
        void EnqueueFile(Queue<QueueMessage> e, QueueMessage value)
        {
            lock (e)
            {
                e.Enqueue(value);
                Monitor.Pulse(e);
            }
        }

        /// <summary>
        /// Consumer stage: waits for items and decodes them one at a time until the END marker
        /// arrives, reporting each result through writeRtTesto.
        /// </summary>
        public void decrypt_files(Queue<QueueMessage> decryptQueue, Queue<QueueMessage> confirmQueue)
        {
            while (true)
            {
                QueueMessage item;

                lock (decryptQueue)
                {
                    while (decryptQueue.Count == 0) Monitor.Wait(decryptQueue);
                    item = decryptQueue.Dequeue();
                }
                if (item.filenamepath.Equals("END"))
                {
                    // END is passed on only when confirmation is active, which lets confirm_files
                    // stop.
                    if (skipdecrypt)
                    {
                        QueueMessage msg = new QueueMessage() { filenamepath = "END" };
                        EnqueueFile(confirmQueue, msg);
                    }
                    break;
                }

                bool confirmStatus = false;
                string returnmsg = decrypt_file(item, out confirmStatus);
                writeRtTesto(returnmsg);
                // A failed decode is not confirmed; its error has already been recorded in
                // decrypt_file.
                if (skipdecrypt)
                {
                    if (confirmStatus)
                    {
                        EnqueueFile(confirmQueue, item);
                    }
                }
            }
            Settings.Instance.stato = Settings.Stato.DecifraturaTerminata;
            // Without confirmation this stage is the last one, so it signals the end here;
            // otherwise confirm_files does it.
            if (!skipdecrypt)
            {
                setFinehead();
            }            
        }

        /// <summary>
        /// Last stage when confirmation is active: posts a confirmation for each decoded item until
        /// END, then signals the end.
        /// </summary>
        public void confirm_files(Queue<QueueMessage> confirmQueue)
        {
            while (true)
            {
                QueueMessage item;

                lock (confirmQueue)
                {
                    while (confirmQueue.Count == 0) Monitor.Wait(confirmQueue);
                    item = confirmQueue.Dequeue();
                }
                if (item.filenamepath.Equals("END"))
                {
                    break;
                }
                string returnmsg = confirm_file(item);
                writeRtTesto(returnmsg);
            }
            Settings.Instance.stato = Settings.Stato.DecifraturaTerminata;
            setFinehead();
        }

        /// <summary>
        /// Sends a POST to the tertiary path naming the .7z file and the user's codice fiscale. The
        /// response body is read but not used. It returns a status line for the text writer.
        /// </summary>
        private string confirm_file(QueueMessage message)
        {
            string retval = "";
            Structs paziente = message.infopaziente;
            RegistryReader par = RegistryReader.GetInstance();
            logger.Debug("************ provo a confermare il documento " + paziente.id_documento);
            string file2confirm = paziente.id_documento + ".7z";

            WebRequest webRequest = WebRequest.Create(
                RegistryReader.GetInstance().GetTertiaryPath() +  Functions.URI_CONFIRM +
                Uri.EscapeDataString(file2confirm) + Functions.URI_FARMACIA + Settings.Instance.utente_codicefiscale);
            webRequest.Method = Functions.POST;
            if (par.IsDebugEnabled())
            {
                webRequest.PreAuthenticate = true;
                Functions.SetBasicAuthHeader(webRequest, RegistryReader.GetInstance().GetLicense(), RegistryReader.GetInstance().GetSignature());
            }
            int timeout_seconds;
            Int32.TryParse(
                RegistryReader.GetInstance().GetUserCode(),
                out timeout_seconds);
            webRequest.Timeout = 1000 * timeout_seconds;

            // Only WebException is caught here; any other exception leaves confirm_files without
            // reaching setFinehead.
            try
            {
                WebResponse webResponse = webRequest.GetResponse();
                Functions.ReadFully(webResponse.GetResponseStream());
                webResponse.Close();
                retval = "************ ho confermato il documento " + file2confirm;
                logger.Debug(retval);
            }
            catch (WebException webex)
            {
                string cosa_fare = "impossibile confermare il documento: " + paziente.id_documento + "";
                retval = cosa_fare;
                listaErrori.Add(cosa_fare);
                cosa_fare += Environment.NewLine + webex.Message;
                writeRtTesto(cosa_fare);
                Settings.Instance.risultato = Settings.Risultato.ErroreRicezioneDatiServer;
                logger.Error(cosa_fare);
            }
            return retval;
        }

        /// <summary>
        /// Unpacks the .7z file into a sibling folder, writes a decoded copy of each extracted
        /// file, then deletes the encoded files and the archive. status is false after any failure.
        /// </summary>
        public string decrypt_file(QueueMessage message,out bool status)
        {
            string retval = string.Empty;

            FileInfo fileInZip = null;
            status = true;
            try
            {
                string filenamepath = message.filenamepath;
                logger.Debug("************ provo a decifrare il documento " + message.infopaziente.b_id_mess + "");
                fileInZip = new FileInfo(filenamepath);
                string uncompressed_directory = fileInZip.FullName;
                // Cuts the path at the last dot and appends "__", so C:\dest\ABC.7z becomes the
                // folder C:\dest\ABC__.
                int firstAbsoluteSlash = uncompressed_directory.LastIndexOf('.');
                uncompressed_directory = uncompressed_directory.Substring(0,firstAbsoluteSlash) + "__";

                // Leftovers from an earlier run are removed first. Read-only flags are cleared on
                // top-level entries because Directory.Delete fails on read-only files; nested
                // entries are not touched.
                if (System.IO.Directory.Exists(uncompressed_directory))
                {
                    foreach (string file in System.IO.Directory.GetFileSystemEntries(uncompressed_directory))
                    {
                        if ((System.IO.File.GetAttributes(file) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
                        {
                            System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
                        }
                    }
                    System.IO.Directory.Delete(uncompressed_directory,true);
                }
                DirectoryInfo di = System.IO.Directory.CreateDirectory(uncompressed_directory);
                Utility.Zip.Unzip(filenamepath, uncompressed_directory);
                // Only files directly in the folder are processed; subfolders from the archive are
                // left as they are.
                foreach (FileInfo jammedfile in di.GetFiles())
                {
                    string jammedfileJ = uncompressed_directory + @"\" + jammedfile.Name;
                    System.IO.MemoryStream jammedstream = new System.IO.MemoryStream();
                    mwJamSecurityV04.JamSecurityV04 jam = new mwJamSecurityV04.JamSecurityV04(jammedfileJ, jammedstream);
                    jammedstream = jam.cipher();
                    // The output name is the path cut at the first occurrence of Functions.J46590;
                    // if that text is missing, IndexOf returns -1 and Substring throws, which the
                    // catch below turns into a failure.
                    int pos = jammedfileJ.IndexOf(Functions.J46590);
                    FileStream fs = new FileStream(
                        jammedfileJ.Substring(0, pos),
                        FileMode.Create, FileAccess.Write, FileShare.ReadWrite);

                    byte[] decriptedByte = jammedstream.ToArray();
                    fs.Write(decriptedByte, 0, decriptedByte.Length);
                    fs.Close();
                    jammedfile.Delete();
                }
                // The archive is deleted only after every extracted file has been handled, so a
                // failure leaves the archive on disk.
                fileInZip.Delete();
                retval = message.infopaziente.b_id_mess + " fase completata ";
                logger.Debug(retval);
            }
            catch (Exception ex)
            {
                status = false;
                retval = "Decifratura Fallita del file:" + fileInZip.Name + ">" + ex.Message;
                listaErrori.Add(retval);
                retval += Environment.NewLine + Environment.NewLine + ex.StackTrace;
                logger.Error(retval);
                Settings.Instance.risultato = Settings.Risultato.DecifraturaFallita;
            }
            return retval;
        }
    }
}
