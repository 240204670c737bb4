/*
 * Sends one email with a single file attachment over SMTP and records the attempt in two log files
 * under the given directory. SendMail opens both logs, then works out port, SSL, timeout and
 * credentials from its arguments. It writes each setting to the per-call log, builds the message
 * and sends it. Only after a successful send does it add a record to the appending log. WriteLog
 * and WriteCsvLog go through writer fields that SendMail opens and closes, so they only work
 * during a SendMail call.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace GestoreInvioXDE {

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("ECFB0F5A-CA5C-48F6-B3A6-D3ABCD18A0E7")]
    public class MailClientLPD {

        /// <summary>
        /// Per-call log; FileMode.Create replaces its contents on every SendMail call.
        /// </summary>
        private FileStream logfs;
        private StreamWriter logsw;
        private FileStream lettura;
        private StreamWriter swLettura;

        public string SendMail(string _logdir,
                          string _server,
                          string _port,
                          string _to,
                          string _subject,
                          string _body,
                          string _filenamepath,
                          string _userid,
                          string _codicefiscale,
                          string _username,
                          string _password,
                          int _timeout) {
            // Stays empty unless an exception is caught, so an empty return string means the mail
            // was sent.
            StringBuilder result = new StringBuilder();
            SmtpClient sc = null;
            MailMessage mm = null;
            this.logfs = null;
            this.logsw = null;
            this.lettura = null;
            this.swLettura = null;
            try {
                this.logfs = new FileStream(_logdir + StringLookup.Entries.Get(6552), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                string logsubdir = _logdir + StringLookup.Entries.Get(6592);
                DirectoryInfo logsubdirinfo = Directory.CreateDirectory(logsubdir);
                string myLogFileName = logsubdir + StringLookup.Entries.Get(6636);
                FileInfo myLogFileInfo = new FileInfo(myLogFileName);
                long size = 0;
                if ((myLogFileInfo.Exists == true)) {
                    size = myLogFileInfo.Length;
                }
                else {
                    size = 0;
                }
                // Rotation: once the appending log passes 409600 bytes (400 KiB), it is renamed to
                // a backup name made by a string replace on its path. Any older backup is deleted
                // first because MoveTo throws when the target exists. A 500000-byte log is moved
                // aside and Append below starts a new file.
                if ((size > 409600)) {
                    FileInfo backupLogFileInfo = new FileInfo(myLogFileName.Replace(StringLookup.Entries.Get(6676), StringLookup.Entries.Get(6688)));
                    if ((backupLogFileInfo.Exists == true)) {
                        backupLogFileInfo.Delete();
                    }
                    myLogFileInfo.MoveTo(backupLogFileInfo.FullName);
                }
                this.lettura = new FileStream(myLogFileName, System.IO.FileMode.Append, System.IO.FileAccess.Write);
                this.logsw = new System.IO.StreamWriter(this.logfs);
                this.swLettura = new System.IO.StreamWriter(this.lettura);
                Version myOwnVersion = Assembly.GetExecutingAssembly().GetName().Version;
                int porta = 0;
                // A non-numeric _port leaves porta at 0, which is used only when _port matches
                // none of the named cases below.
                int.TryParse(_port, out porta);
                // Port choice: the default is 465 with SSL. Two recognised values select 25, one
                // keeping SSL and one turning it off. A third selects 587 without SSL. Any other
                // value is parsed as the port with SSL on, so "2525" gives 2525 with SSL.
                bool ssl = true;
                int myPort = 465;
                if ((_port.Equals(StringLookup.Entries.Get(6700)) == true)) {
                    myPort = 25;
                }
                else {
                    if ((_port.Equals(StringLookup.Entries.Get(6710)) == true)) {
                        myPort = 25;
                        ssl = false;
                    }
                    else {
                        if ((_port.Equals(StringLookup.Entries.Get(6718)) == true)) {
                            myPort = 587;
                            ssl = false;
                        }
                        else {
                            myPort = porta;
                        }
                    }
                }
                int major = myOwnVersion.Major;
                int minor = myOwnVersion.Minor;
                int build = myOwnVersion.Build;
                int revision = myOwnVersion.Revision;
                StringBuilder sbVer = new global::System.Text.StringBuilder(StringLookup.Entries.Get(6728));
                sbVer.Append(major);
                sbVer.Append(StringLookup.Entries.Get(6770));
                sbVer.Append(minor);
                sbVer.Append(StringLookup.Entries.Get(6770));
                sbVer.Append(build);
                sbVer.Append(StringLookup.Entries.Get(6770));
                sbVer.Append(revision);
                this.WriteLog(sbVer.ToString());
                this.WriteLog(StringLookup.Entries.Get(6776) + _server);
                this.WriteLog(StringLookup.Entries.Get(6800) + myPort.ToString());
                this.WriteLog(StringLookup.Entries.Get(6820) + _to);
                this.WriteLog(StringLookup.Entries.Get(6836) + _subject);
                if ((_body.Equals(StringLookup.Entries.Get(6862)) == false)) {
                    this.WriteLog(StringLookup.Entries.Get(6902) + _body);
                }
                this.WriteLog(StringLookup.Entries.Get(6922) + _filenamepath);
                this.WriteLog(StringLookup.Entries.Get(6958) + _userid);
                this.WriteLog(StringLookup.Entries.Get(6982) + _codicefiscale);
                this.WriteLog(StringLookup.Entries.Get(7020) + _username);
                this.WriteLog(StringLookup.Entries.Get(7064) + ssl.ToString());
                // Timeout is in seconds with a floor of 100, so 30 gives 100 and 300 gives 300. It
                // is logged in seconds, then multiplied by 1000 because SmtpClient.Timeout is in
                // milliseconds.
                int to = 100;
                if ((_timeout > to)) {
                    to = _timeout;
                }
                this.WriteLog(StringLookup.Entries.Get(7082) + to.ToString());
                to = (to * 1000);
                string username = null;
                string password = null;
                string USN_DEFAULT_SUFFIX_USERNAME = StringLookup.Entries.Get(7130);
                // With no usable username, credentials are derived. The password comes from
                // GeneratorMD5, and the username is the codice fiscale plus a separator and the
                // fixed suffix.
                if (((string.IsNullOrEmpty(_username) == true) 
                            || (_username.Equals(StringLookup.Entries.Get(2652)) == true))) {
                    this.GeneratorMD5(_userid, _codicefiscale, out username, out password);
                    username = (_codicefiscale + (StringLookup.Entries.Get(7158) + USN_DEFAULT_SUFFIX_USERNAME));
                }
                else {
                    username = _username;
                    // The suffix is added only when the separator is absent, so a username that
                    // already carries one is kept unchanged.
                    if ((username.Contains(StringLookup.Entries.Get(7158)) == false)) {
                        username = (username + (StringLookup.Entries.Get(7158) + USN_DEFAULT_SUFFIX_USERNAME));
                    }
                    password = _password;
                }
                this.WriteLog(StringLookup.Entries.Get(7164) + username);
                string body = _body;
                if ((_body.Equals(StringLookup.Entries.Get(6862)) == true)) {
                    this.WriteLog(StringLookup.Entries.Get(7184) + "********");
                    body = "";
                }
                string destination = _to;
                // The resolved username is also the sender address; if it is not a valid address
                // MailMessage throws, and the catch below handles it.
                mm = new System.Net.Mail.MailMessage(username, destination);
                mm.Subject = _subject;
                mm.Body = body;
                Attachment myattachment = new System.Net.Mail.Attachment(_filenamepath);
                mm.Attachments.Add(myattachment);
                sc = new System.Net.Mail.SmtpClient(_server);
                sc.Port = myPort;
                sc.Timeout = to;
                sc.Credentials = new System.Net.NetworkCredential(username, password);
                sc.EnableSsl = ssl;
                // This callback is a static, process-wide setting, so it applies to every later
                // SSL connection in the process.
                System.Net.ServicePointManager.ServerCertificateValidationCallback = IgnoreCertificateErrorHandler;
                sc.Send(mm);
                this.WriteCsvLog(System.DateTime.Now.ToString() + StringLookup.Entries.Get(7212) + _server);
                this.WriteCsvLog(StringLookup.Entries.Get(6922) + _filenamepath);
                this.WriteCsvLog(StringLookup.Entries.Get(7276) + username + StringLookup.Entries.Get(7304));
            }
            catch (Exception ex) {
                // The returned error joins the exception message with the inner message, if there
                // is one. The log entry adds the stack trace, but WriteLog skips it when the
                // failure came before logsw existed.
                StringBuilder sb1 = new global::System.Text.StringBuilder();
                sb1.AppendFormat(StringLookup.Entries.Get(7310), ex.Message, ((ex.InnerException == null) 
                                    ? "" : ex.InnerException.Message));
                result.AppendFormat(StringLookup.Entries.Get(7328), sb1.ToString(), 
                        StringLookup.Entries.Get(7348));
                StringBuilder sb2 = new global::System.Text.StringBuilder();
                sb2.AppendFormat(StringLookup.Entries.Get(7448), sb1.ToString(), ex.StackTrace);
                this.WriteLog(sb2.ToString());
            }
            finally {
                if ((sc != null)) {
                    sc.Dispose();
                }
                if ((mm != null)) {
                    mm.Dispose();
                }
                // Writers close before their streams so buffered lines reach the files. Each is
                // null-checked because the exception may have come before it was created.
                if ((this.logsw != null)) {
                    this.logsw.Close();
                }
                if ((this.swLettura != null)) {
                    this.swLettura.Close();
                }
                if ((this.logfs != null)) {
                    this.logfs.Close();
                }
                if ((this.lettura != null)) {
                    this.lettura.Close();
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Accepts the server certificate only when there are no policy errors; otherwise the SSL
        /// handshake fails and Send throws.
        /// </summary>
        public bool IgnoreCertificateErrorHandler(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
            return (sslPolicyErrors == SslPolicyErrors.None);
        }

        private void WriteLog(string message) {
            if ((this.logsw == null)) {
                return;
            }
            this.logsw.WriteLine(System.DateTime.Now.ToString() + StringLookup.Entries.Get(7514) + message);
        }

        private void WriteCsvLog(string message) {
            this.swLettura.WriteLine(message);
        }

        /// <summary>
        /// The password is the MD5 of the codice fiscale followed by the user id, encoded with
        /// Encoding.Default. Each digest byte is formatted with a looked-up format string and the
        /// result is lowercased. The username output is only the codice fiscale, and the caller
        /// overwrites it.
        /// </summary>
        private void GeneratorMD5(string _userid, string _codicefiscale, out string username, out string password) {
            username = _codicefiscale;
            password = (_codicefiscale + _userid);
            MD5 md5Hash = MD5.Create();
            byte[] data = Encoding.Default.GetBytes(password);
            byte[] hash = md5Hash.ComputeHash(data);
            StringBuilder sb = new StringBuilder();
            for (int count = 0; (count < hash.Length); count++) {
                sb.Append(hash[count].ToString(StringLookup.Entries.Get(7524)));
            }
            password = sb.ToString().ToLower();
        }
    }
}
