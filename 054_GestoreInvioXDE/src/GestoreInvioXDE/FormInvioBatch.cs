/*
 * Runs a send of files to an upload URL in a background worker and shows progress in a small
 * dialog. The host builds the form with a Registro that holds folder, project, upload and
 * credential settings. It then chooses one of two modes through frominviobuffersonly: either the
 * current MailSender file plus leftover folders of the current project, or a list of buffer
 * folders. Each file goes through SendFile, AppendParameters and UploadFiles, and those methods
 * report back by ReportProgress and by counting failures in nOkCnt. When the worker completes, the
 * form closes on its own only if no failure was counted.
 */
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using FileTransfer;
using ResourceAccess;

namespace GestoreInvioXDE
{
    /// <summary>
    /// The form owns its worker, and all UI updates reach it through ReportProgress or Invoke. So
    /// the send logic runs off the UI thread, but progress, the failure count and HTML error
    /// dialogs are applied on the UI thread.
    /// </summary>
    public class FormInvioBatch : Form
    {
        private IContainer components = null;
        private BackgroundWorker backgroundWorker1;
        private ProgressBar progressBarBatch;
        private RichTextBox richTextBoxLog;
        private Button buttonOk;
        private Cursor _oldCursor;
        /// <summary>
        /// A format string loaded once by the static constructor. InvioFile fills it with ten
        /// values (indexes 0 to 9) to write a per-upload log record.
        /// </summary>
        private static string GUILOG;
        private Registro _reg;
        /// <summary>
        /// Counts failed sends despite its name. SendFile adds 1 when an upload returns false or
        /// throws. Any non-zero value keeps the form open after the worker completes.
        /// </summary>
        private int nOkCnt;
        private ILog _logger;
        private MailSender _mailSender;
        /// <summary>
        /// Read only in buffer mode. If it is null when the worker starts, the foreach throws, and
        /// DoWork reports that as a progress message.
        /// </summary>
        private List<DirectoryInfo> _buffers;
        private bool _frominviobuffersonly;

        /// <summary>
        /// Starts the background send when the form loads, so frominviobuffersonly and buffers
        /// assigned after construction are read when DoWork runs. The close box is hidden until
        /// the work ends.
        /// </summary>
        public FormInvioBatch(Registro reg, ILog _logger)
        {
            this.InitializeComponent();
            this._reg = reg;
            this._logger = _logger;
            this._oldCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            this.buttonOk.Text = StringLookup.Entries.GetString(-1065870530 >> 2 ^ -266468153);
            this.ControlBox = false;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
        }

        /// <summary>
        /// Starting the worker here rather than in the constructor lets the caller set buffers,
        /// frominviobuffersonly and the current file between construction and Show. RunWorkerAsync
        /// throws if the worker is already busy, and the catch shows that message instead of
        /// failing the load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                this.backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                int num = (int)MessageBox.Show(ex.Message, StringLookup.Entries.GetString(1459772644 ^ 1459773124));
            }
        }

        private delegate void ProgressDelegate(int val);

        /// <summary>
        /// Marshals the increment to the UI thread, so nOkCnt is only written there. Invoke blocks
        /// the worker until the add has run.
        /// </summary>
        private void UpdatenOkCnt(int e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FormInvioBatch.ProgressDelegate(this.UpdatenOkCnt), new object[] { e });
            }
            else
            {
                this.nOkCnt += e;
            }
        }

        private delegate void MessageDelegate(string message);

        /// <summary>
        /// Shows the HTML dialog on the UI thread. Because Invoke is synchronous, the worker waits
        /// until the user closes the dialog before the send goes on.
        /// </summary>
        private void MessageBoxHtml(string data)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new FormInvioBatch.MessageDelegate(this.MessageBoxHtml), new object[] { data });
            }
            else
            {
                new MessageBoxHtml().ShowDialog(data);
            }
        }

        /// <summary>
        /// Any exception from either mode is turned into a 0% progress message, so the worker
        /// always ends normally. Then _RunWorkerCompleted decides on closing only from nOkCnt.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (this.frominviobuffersonly)
                    this.InvioFilesBufferizzati(sender, e);
                else
                    this.InvioFile(sender, e);
            }
            catch (Exception ex)
            {
                (sender as BackgroundWorker).ReportProgress(0, ex.Message);
            }
        }

        /// <summary>
        /// Sends the host's current file first, then retries every upload folder left in the
        /// project folder from earlier runs. The progress denominator is the number of leftover
        /// folders plus one when a current file exists. Example: 3 leftovers and a new file give
        /// length 4, so a successful new send shows 25%, and four successes show 100%.
        /// </summary>
        private void InvioFile(object sender, DoWorkEventArgs e)
        {
            try
            {
                this._logger.Debug("InvioFile");
                BackgroundWorker backgroundWorker = sender as BackgroundWorker;
                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                }
                else
                {
                    // The user folder comes from the looked-up format with the configured base
                    // folder and user, and it is created on demand. The project folder under it is
                    // built the same way from the project id.
                    DirectoryInfo directoryInfo1 = new DirectoryInfo(string.Format(StringLookup.Entries.GetString(unchecked(-(-957118360)) ^ 957117916), (object)this._reg.millexdefolder, (object)this._reg.m_sMillewinUser));
                    if (!directoryInfo1.Exists)
                        directoryInfo1.Create();
                    string projectFolder = string.Format(StringLookup.Entries.GetString(-1497423086 ^ -1497423500), (object)directoryInfo1.FullName, (object)this._reg.str_id_progetto);
                    DirectoryInfo directoryInfo2 = new DirectoryInfo(projectFolder);
                    if (!directoryInfo2.Exists)
                        directoryInfo2.Create();
                    // Taken before the new upload folder is created, so the file being sent now is
                    // not picked up again by the leftover loop below.
                    DirectoryInfo[] directories = directoryInfo2.GetDirectories();
                    int length = directories.Length;
                    string replyMessage = "";
                    int sentCount = 0;
                    // A current file is prepared only when _reg.path is set. Otherwise only
                    // leftover folders are sent. In that case the progress denominator stays equal
                    // to directories.Length.
                    if (!string.IsNullOrEmpty(this._reg.path))
                    {
                        Directory.CreateDirectory(projectFolder);
                        // Relies on SetCurrentFile having been called before the form loaded.
                        // PrepareFileForSending supplies the file name and a guid that names the
                        // upload folder.
                        SendInfo sendInfo = this.GetCurrentFile().PrepareFileForSending();
                        FileInfo fileInfo1 = new FileInfo(sendInfo.filename);
                        // The path is joined by plain concatenation, not Path.Combine, so any
                        // separator must come from the looked-up format and suffix.
                        string uploadFolder = projectFolder + sendInfo.guid + StringLookup.Entries.GetString(~-78836078 ^ 78836719);
                        Directory.CreateDirectory(uploadFolder);
                        // Moving the file, rather than copying it, means the upload folder is its
                        // only copy from here on. If the send fails, the folder stays and becomes
                        // a leftover for the next run.
                        fileInfo1.MoveTo(uploadFolder + fileInfo1.Name);
                        if (backgroundWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        else
                        {
                            int tipofile = (int)this._reg.tipofile;
                            int traceForPracticeId = 0;
                            string format = GestoreInvioXDE.FormInvioBatch.GUILOG;
                            DateTime now = DateTime.Now;
                            string timeStr = now.ToString(StringLookup.Entries.GetString(-610617421 << 6 ^ -424808888));
                            string sylenorUser = this._reg.m_sMillewinUser;
                            string projectDescription = this._reg.projectDescription;
                            string str3 = StringLookup.Entries.GetString(-1497423086 ^ -1497423438);
                            string str4 = StringLookup.Entries.GetString(1028589212 ^ 1028588592);
                            // The trace id is fixed at 0, and the two trailing values are
                            // looked-up constants. The time uses a looked-up format.
                            string fileLog = string.Format(format, sendInfo.guid, timeStr, this._reg.str_id_progetto, fileInfo1.FullName, tipofile, traceForPracticeId, sylenorUser, projectDescription, str3, str4);
                            // FileMode.Create overwrites any earlier record with the same name.
                            // This log file sits next to the data file, so the later pattern
                            // filter must tell the two apart.
                            StreamWriter streamWriter = new StreamWriter((Stream)File.Open(uploadFolder + StringLookup.Entries.GetString(1239564323 ^ 1239564951), FileMode.Create), Encoding.Default);
                            streamWriter.WriteLine(fileLog.ToString());
                            streamWriter.Close();
                            this.backgroundWorker1.ReportProgress(0, (object)(StringLookup.Entries.GetString(-1714596213 << 6 ^ 1934991372) + sendInfo.guid));
                            if (backgroundWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            else
                            {
                                int val2;
                                bool sent = this.SendFile(uploadFolder, fileInfo1, ref replyMessage);
                                // Counts the new file in the denominator. This also keeps length
                                // at 1 or more for the division on the next lines.
                                ++length;
                                string resultMsg;
                                if (sent)
                                {
                                    val2 = 1;
                                    resultMsg = StringLookup.Entries.GetString(unchecked(1092913019 + -1462376471) ^ -369463908) + sendInfo.guid;
                                }
                                else
                                {
                                    val2 = 0;
                                    resultMsg = replyMessage;
                                }
                                // Set to 0 or 1 here, and the leftover loop then adds to it. The
                                // percentage reflects successes, not attempts.
                                sentCount = val2;
                                int percentage = sentCount * 100 / length;
                                this.backgroundWorker1.ReportProgress(percentage, resultMsg);
                            }
                        }
                    }
                    // Guarded by directories.Length, so the division only runs when length is at
                    // least 1.
                    if (directories.Length != 0)
                    {
                        int percentage = sentCount * 100 / length;
                        BackgroundWorker backgroundWorker2 = this.backgroundWorker1;
                        int ProgressPercentage = percentage;
                        string prefix = StringLookup.Entries.GetString(2011614661 ^ -1082737714 ^ -930056917);
                        int leftoverCount = directories.Length;
                        string leftoverCountText = leftoverCount.ToString();
                        string str6 = StringLookup.Entries.GetString(-1907579339 ^ -1907579529);
                        string progressMessage = prefix + leftoverCountText + str6;
                        backgroundWorker2.ReportProgress(ProgressPercentage, progressMessage);
                    }
                    foreach (DirectoryInfo directoryInfo3 in directories)
                    {
                        // Only a folder where exactly one file matches the looked-up pattern is
                        // sent. Folders with none or several matches are skipped and stay on disk.
                        FileInfo[] files = directoryInfo3.GetFiles(StringLookup.Entries.GetString(-2089032683 << 4 ^ 935215678));
                        if (files.Length == 1)
                        {
                            if (backgroundWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            int val2;
                            string resultMsg;
                            if (this.SendFile(directoryInfo3.FullName, files[0], ref replyMessage))
                            {
                                val2 = 1;
                                resultMsg = StringLookup.Entries.GetString(879276712 ^ 879276112) + directoryInfo3.Name;
                            }
                            else
                            {
                                val2 = 0;
                                resultMsg = replyMessage;
                            }
                            // sentCount keeps adding sends, so the percentage keeps rising. It reaches
                            // 100 only when every send, including the new file, succeeded.
                            sentCount += val2;
                            int percentage = sentCount * 100 / length;
                            this.backgroundWorker1.ReportProgress(percentage, resultMsg);
                        }
                    }
                    Thread.Sleep(500);
                    this._logger.Debug("InvioFile END");
                }
            }
            catch (Exception ex)
            {
                // Logs the full exception and rethrows it. DoWork then reports the message, so a
                // failure in the middle of a run stops the remaining folders.
                this._logger.Error((object)(StringLookup.Entries.GetString(1714105861 ^ 1714105763) + (ex == null ? (string)null : ex.ToString())));
                throw ex;
            }
        }

        /// <summary>
        /// Sends every pending folder of each buffer folder. It switches project settings per
        /// buffer before sending, because SendFile reads subject, fiscal code, user and upload
        /// address from _reg.
        /// </summary>
        private void InvioFilesBufferizzati(object sender, DoWorkEventArgs e)
        {
            this._logger.Debug("InvioFileBuffers");
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            foreach (DirectoryInfo buffer in this._buffers)
            {
                if (buffer.Name.Length > 4)
                {
                    // The project id is the buffer name after its first four characters. For
                    // example, a buffer named "buf_42" loads project "42". Names of four
                    // characters or fewer are skipped, because Substring(4) would leave nothing.
                    this._reg.leggiConfigurazioneProgetto(buffer.Name.Substring(4));
                    DirectoryInfo[] directories = buffer.GetDirectories();
                    int directoryCount = directories.Length;
                    int attemptCount = 0;
                    foreach (DirectoryInfo directoryInfo in directories)
                    {
                        FileInfo[] files = directoryInfo.GetFiles(StringLookup.Entries.GetString(-407319614 << 1 ^ -814639894));
                        if (files.Length == 1)
                        {
                            if (backgroundWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            string replyMessage = "";
                            // The result is ignored here. A failure still counts in nOkCnt inside
                            // SendFile, and the failure text from replyMessage is shown as the
                            // progress message.
                            this.SendFile(directoryInfo.FullName, files[0], ref replyMessage);
                            ++attemptCount;
                            // The percentage counts attempts, not successes, because attemptCount rises
                            // whether or not SendFile returned true. directoryCount is non-zero here because
                            // the loop body runs only when directories exist.
                            int percentage = attemptCount * 100 / directoryCount;
                            this.backgroundWorker1.ReportProgress(percentage, replyMessage);
                        }
                    }
                }
                // The pause runs once per buffer, including skipped buffers.
                Thread.Sleep(500);
            }
            this._logger.Debug("InvioFileBuffers END");
        }

        /// <summary>
        /// Uploads one file and, on success, deletes its whole upload folder so that it won't be
        /// resent. On failure the folder is kept and the counter is raised. repMsg returns a
        /// message built for display. It says success with the file name, or failure with the file
        /// name and the server or exception text.
        /// </summary>
        private bool SendFile(string path, FileInfo fi, ref string repMsg)
        {
            try
            {
                this._logger.Debug("SendFile " + fi.Name);
                // Four name and value pairs are sent before the file data: the subject, the file
                // size in bytes, the fiscal code and the user.
                string[,] strArray = new string[4, 2]
                {
          {
            StringLookup.Entries.GetString(1718504806 ^ 1718503680),
            this._reg.m_EmailSUBJECT
          },
          {
            StringLookup.Entries.GetString(-733871615 ^ -733870457),
            fi.Length.ToString()
          },
          {
            StringLookup.Entries.GetString(448748311 ^ 448749503),
            this._reg.codicefiscale
          },
          {
            StringLookup.Entries.GetString(1604354676 ^ 1604355772),
            this._reg.m_sMillewinUser
          }
                };

                byte[] bytes = this.AppendParameters(fi.FullName, strArray);
                string UPLOADScriptPage = this._reg.m_UPLOADScriptPage;
                string uploadIpAddress = this._reg.m_UPLOADIPAddress;
                string UploadPort = this._reg.m_UPLOADPort;
                // The URL scheme depends only on whether the configured port equals one looked-up
                // value.
                string urlScheme = this._reg.m_UPLOADPort.Equals(StringLookup.Entries.GetString(448748311 ^ 448749559)) ? StringLookup.Entries.GetString(315772505 ^ 315771557) : StringLookup.Entries.GetString(unchecked(-(-957118360)) ^ 957117298);
                // The URL is the scheme, the address, a separator, the port, then the script page
                // path, all concatenated as they are stored.
                string strSite = urlScheme + uploadIpAddress + StringLookup.Entries.GetString(-1046840678 << 3 ^ 215208384) + UploadPort + UPLOADScriptPage;
                repMsg = string.Empty;
                bool uploaded = this.UploadFiles(strSite, bytes, ref repMsg);
                // Files are deleted first because DirectoryInfo.Delete without recursion throws on
                // a non-empty folder. A subfolder inside would still make it throw, and that lands
                // in the catch below as a failure.
                if (uploaded)
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(path);
                    foreach (FileInfo file in directoryInfo.GetFiles())
                        file.Delete();
                    directoryInfo.Delete();
                    repMsg = StringLookup.Entries.GetString(1028589212 ^ 1028588644) + fi.Name;
                }
                else
                {
                    repMsg = StringLookup.Entries.GetString(-1714596213 << 6 ^ 1934993366) + fi.Name + StringLookup.Entries.GetString(-1007531649 ^ -1007530935) + repMsg;
                    // Counted once here for a false return. Exceptions are counted in the catch
                    // instead, so one failed send adds 1 either way.
                    this.UpdatenOkCnt(1);
                }
                Thread.Sleep(500);
                this._logger.Debug("SendFile END");
                return uploaded;
            }
            catch (Exception ex)
            {
                // Covers errors UploadFiles doesn't turn into false, such as missing credentials
                // or an unexpected server reply. The rethrow ends the whole run through the
                // caller.
                this.UpdatenOkCnt(1);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the request body as an ASCII text prefix, then the raw file bytes, then an ASCII
        /// trailer, all in one array. The prefix has one block per row of InfoStatus, followed by a
        /// file header that carries the path after a looked-up replacement.
        /// </summary>
        private byte[] AppendParameters(string filePath, string[,] InfoStatus)
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int index = 0; index < InfoStatus.GetLength(0); ++index)
            {
                stringBuilder.Append(StringLookup.Entries.GetString(-366545656 ^ -366546824));
                stringBuilder.Append(StringLookup.Entries.GetString(138354087 ^ 138352687) + InfoStatus[index, 0].ToString() + StringLookup.Entries.GetString(-1598503277 ^ -1598504117));
                stringBuilder.Append(InfoStatus[index, 1].ToString() + StringLookup.Entries.GetString(-923905658 ^ -923904928));
            }
            string fileName = filePath.ToString().Replace(StringLookup.Entries.GetString(1463061057 ^ 1463062391), StringLookup.Entries.GetString(-758634019 ^ -758633421));
            stringBuilder.Append(StringLookup.Entries.GetString(1028589212 ^ 1028588524));
            stringBuilder.Append(StringLookup.Entries.GetString(-610617421 << 6 ^ -424810184) + fileName + StringLookup.Entries.GetString(-758634019 ^ -758632521));
            stringBuilder.Append(StringLookup.Entries.GetString(unchecked(-2041091559 + -637630456) ^ 1616245845));
            // Only the text parts go through ASCII encoding. The file bytes are copied unchanged,
            // so binary content is sent as it is.
            byte[] bytes1 = Encoding.ASCII.GetBytes(stringBuilder.ToString());
            byte[] fileBytes = this.ReadFile(filePath);
            StringBuilder sb = new StringBuilder(StringLookup.Entries.GetString(1722924184 ^ 1722923390));
            sb.Append(StringLookup.Entries.GetString(1227267318 >> 4 ^ 76705539));
            byte[] bytes2 = Encoding.ASCII.GetBytes(sb.ToString());
            // Sized exactly as prefix, file and trailer, which are then copied back to back at
            // offsets 0, bytes1.Length and bytes1.Length + fileBytes.Length.
            byte[] dest = new byte[bytes1.Length + fileBytes.Length + bytes2.Length];
            bytes1.CopyTo((Array)dest, 0);
            fileBytes.CopyTo((Array)dest, bytes1.Length);
            bytes2.CopyTo((Array)dest, bytes1.Length + fileBytes.Length);
            return dest;
        }

        /// <summary>
        /// Loads the whole file into memory, with the buffer sized by the stream length.
        /// </summary>
        private byte[] ReadFile(string filePath)
        {
            FileStream fileStream = File.OpenRead(filePath);
            byte[] buffer = new byte[fileStream.Length];
            fileStream.Read(buffer, 0, buffer.Length);
            fileStream.Close();
            return buffer;
        }

        /// <summary>
        /// Works in two phases. It writes the body, then it reads and checks the reply. A
        /// WebException in either phase shows the error text, sets sResponse and returns false.
        /// Missing credentials, or a reply other than the expected looked-up text, throw a plain
        /// Exception. That exception is not caught here and goes up to SendFile.
        /// </summary>
        private bool UploadFiles(string strSite, byte[] b, ref string sResponse)
        {
            this._logger.Debug("UploadFiles");
            bool res = true;
            WebRequest request = WebRequest.Create(strSite);
            request.ContentType = StringLookup.Entries.GetString(2064954835 ^ 2064954079);
            request.Method = StringLookup.Entries.GetString(unchecked(-(250823586)) ^ -250823874);
            Stream stream = (Stream)null;
            try
            {
                // When the settings require authentication, an empty user name or password is
                // shown in a message box and then thrown. The request is never sent in that case.
                if (this._reg.get_auth())
                {
                    if (string.IsNullOrEmpty(this._reg.mstrUsername_Millecloud))
                    {
                        string errorMessage = StringLookup.Entries.GetString(1673725949 ^ 1673724049);
                        int num = (int)MessageBox.Show(errorMessage, StringLookup.Entries.GetString(642116276 ^ 642116874), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        throw new Exception(errorMessage);
                    }
                    if (string.IsNullOrEmpty(this._reg.mstrPassword_Millecloud))
                    {
                        string errorMessage = StringLookup.Entries.GetString(-486809727 ^ -486811569);
                        int num = (int)MessageBox.Show(errorMessage, StringLookup.Entries.GetString(2064954835 ^ 2064953965), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        throw new Exception(errorMessage);
                    }
                    request.PreAuthenticate = true;
                    this.SetBasicAuthHeader(request, this._reg.mstrUsername_Millecloud, this._reg.mstrPassword_Millecloud);
                }
                request.ContentLength = (long)b.Length;
                // Opening the request stream is where connection errors surface as WebException.
                // ContentLength must be set before this call.
                stream = request.GetRequestStream();
                stream.Write(b, 0, b.Length);
            }
            catch (WebException ex)
            {
                // Prefers the server's response body over the exception message for the dialog.
                // sResponse keeps the shorter exception message for the progress log.
                this._logger.Error((object)(StringLookup.Entries.GetString(1663194010 ^ 1663196094) + ex.Message));
                sResponse = ex.Message;
                res = false;
                string message = ex.Message;
                if (ex.Response != null)
                {
                    using (Stream responseStream = ex.Response.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(responseStream))
                        {
                            message = streamReader.ReadToEnd();
                        }
                    }
                }
                int num = (int)MessageBox.Show(message, StringLookup.Entries.GetString(794704484 >> 6 ^ 12418903), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                // Closing the request stream here ends the body before GetResponse is called
                // below.
                stream?.Close();
            }
            if (res)
            {
                try
                {
                    WebResponse response = request.GetResponse();
                    if (response == null)
                        return res;
                    // The reply is trimmed before the comparison, so surrounding whitespace or
                    // line breaks don't make an accepted upload fail.
                    string responseText = new StreamReader(response.GetResponseStream()).ReadToEnd().Trim();
                    response.Close();
                    if (!responseText.Equals(StringLookup.Entries.GetString(-1308554086 ^ 1732843132 ^ -716696868)))
                        throw new Exception(StringLookup.Entries.GetString(unchecked(1092913019 + -1462376471) ^ -369465590));
                }
                catch (WebException ex)
                {
                    this._logger.Error((object)(StringLookup.Entries.GetString(1523488188 ^ 1523490200) + ex.Message));
                    sResponse = ex.Message;
                    res = false;
                    string message = ex.Message;
                    if (ex.Response != null)
                    {
                        using (Stream responseStream = ex.Response.GetResponseStream())
                        {
                            using (StreamReader streamReader = new StreamReader(responseStream))
                            {
                                message = streamReader.ReadToEnd();
                            }
                        }
                        // Replies that contain the looked-up head marker are treated as HTML and
                        // rendered in a dialog. Any other reply is shown as plain text.
                        if (this.ContainsHTMLHeadElement(message))
                        {
                            this.MessageBoxHtml(message);
                        }
                        else
                        {
                            int num = (int)MessageBox.Show(message, StringLookup.Entries.GetString(-1668509638 ^ -1668507772), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    return false;
                }
            }
            this._logger.Debug("UploadFiles END");
            return res;
        }

        /// <summary>
        /// Sets the header value to a looked-up prefix plus the Base64 of user, separator and
        /// password, encoded with Encoding.Default. It returns without touching the request when
        /// either credential is empty.
        /// </summary>
        public void SetBasicAuthHeader(
          WebRequest req,
          string userName,
          string userPassword)
        {
            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(userPassword))
                return;
            string s = userName + StringLookup.Entries.GetString(unchecked(758066904 + -936215044) ^ -178148924) + userPassword;
            string encodedCredentials = Convert.ToBase64String(Encoding.Default.GetBytes(s));
            req.Headers[StringLookup.Entries.GetString(-1427694876 ^ -1427697102)] = StringLookup.Entries.GetString(-1007531649 ^ -1007533685) + encodedCredentials;
        }

        /// <summary>
        /// Runs on the UI thread. Every ReportProgress call in this form passes a string and a
        /// percentage from 0 to 100, which matches the bar's default range.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBarBatch.Value = e.ProgressPercentage;
            this.richTextBoxLog.AppendText((string)e.UserState + Environment.NewLine);
        }

        /// <summary>
        /// Added in the constructor after the handler from InitializeComponent, so the button text
        /// has already changed when this runs. The 2-second sleep blocks the UI thread so the last
        /// log lines stay visible. The form closes itself only when no send failed. Otherwise it
        /// stays open, and with ControlBox off, the button is the way out.
        /// </summary>
        protected void _RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = this._oldCursor;
            Thread.Sleep(2000);
            if (this.nOkCnt != 0)
                return;
            this.Close();
            int num = (int)MessageBox.Show(StringLookup.Entries.GetString(1604354676 ^ 1604356976));
        }

        internal MailSender GetCurrentFile()
        {
            return this._mailSender;
        }

        internal void SetCurrentFile(MailSender value)
        {
            this._mailSender = value;
        }

        public List<DirectoryInfo> buffers
        {
            get
            {
                return this._buffers;
            }
            set
            {
                this._buffers = value;
            }
        }

        public bool frominviobuffersonly
        {
            get
            {
                return this._frominviobuffersonly;
            }
            set
            {
                this._frominviobuffersonly = value;
            }
        }

        /// <summary>
        /// Swaps the button caption when the worker ends. buttonOK_Click uses that caption to
        /// decide between closing and cancelling.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.buttonOk.Text = StringLookup.Entries.GetString(-2089032683 << 4 ^ 935217168);
        }

        /// <summary>
        /// Behaviour depends on the caption matching one of two looked-up strings. The cancel
        /// branch needs WorkerSupportsCancellation, which InitializeComponent turns on. The send
        /// loops only stop at their next CancellationPending check.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (this.buttonOk.Text.Equals(StringLookup.Entries.GetString(-942259536 ^ -942257168)))
                this.Close();
            else if (this.buttonOk.Text.Equals(StringLookup.Entries.GetString(1028589212 ^ 1028588692)) && this.backgroundWorker1.WorkerSupportsCancellation)
                this.backgroundWorker1.CancelAsync();
        }

        /// <summary>
        /// A plain substring test against one looked-up marker. A null text would throw here.
        /// </summary>
        public bool ContainsHTMLHeadElement(string text)
        {
            return text.Contains(StringLookup.Entries.GetString(-758634019 ^ -758636403));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Enables progress reporting and cancellation on the worker and lays out the fixed-size
        /// dialog. It also subscribes the first completion handler, before the constructor adds the
        /// second.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorker1 = new BackgroundWorker();
            this.progressBarBatch = new ProgressBar();
            this.richTextBoxLog = new RichTextBox();
            this.buttonOk = new Button();
            this.SuspendLayout();
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.progressBarBatch.Location = new Point(1, 1);
            this.progressBarBatch.Name = StringLookup.Entries.GetString(unchecked(74918773 + -1996297104) ^ -1921376635);
            this.progressBarBatch.Size = new Size(436, 30);
            this.progressBarBatch.TabIndex = 1;
            this.richTextBoxLog.Font = new Font(StringLookup.Entries.GetString(-566005698 ^ -566003390), 9.267326f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.richTextBoxLog.Location = new Point(12, 37);
            this.richTextBoxLog.Name = StringLookup.Entries.GetString(1673725949 ^ 1673727573);
            this.richTextBoxLog.Size = new Size(416, 222);
            this.richTextBoxLog.TabIndex = 2;
            this.richTextBoxLog.Text = "";
            this.buttonOk.Font = new Font(StringLookup.Entries.GetString(unchecked(-564244459 + 1128887446) ^ 564645335), 9.267326f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            this.buttonOk.Location = new Point(154, 278);
            this.buttonOk.Name = StringLookup.Entries.GetString(-1497423086 ^ -1497421098);
            this.buttonOk.Size = new Size(106, 30);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = StringLookup.Entries.GetString(728305289 ^ 728303455);
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.buttonOK_Click);
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(437, 329);
            this.ControlBox = false;
            this.Controls.Add((Control)this.buttonOk);
            this.Controls.Add((Control)this.richTextBoxLog);
            this.Controls.Add((Control)this.progressBarBatch);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringLookup.Entries.GetString(-942259536 ^ -942257324);
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = StringLookup.Entries.GetString(-1373860773 ^ -1373862305);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Loads the log format once per process, before any instance uses it in InvioFile.
        /// </summary>
        static FormInvioBatch()
        {
            GestoreInvioXDE.FormInvioBatch.GUILOG = ResourceStrings.GetString2(StringLookup.Entries.GetString(1148581306 ^ 1148583838));
        }
    }
}
