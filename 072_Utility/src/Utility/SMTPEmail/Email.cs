using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using Microsoft.Win32;

namespace Utility.SMTPEmail
{
    /// <summary>
    /// What a mail is about: the practitioner and region it is sent for and the values of the
    /// mail template ("{{NAME}}" keys replace that text in subject and body, the others travel
    /// as X- headers, as mail_type does).
    /// </summary>
    public class MailProperties
    {
        public string Practitioner { get; set; }
        public string Country { get; set; }
        public Dictionary<string, string> KeyValues { get; set; }
    }

    /// <summary>An attachment held in memory.</summary>
    public class PDFMemoryItem
    {
        public string PDFName { get; set; }
        public MemoryStream PDFStream { get; set; }
    }

    public class MailException : Exception
    {
        public MailException(string message) : base(message) { }
    }

    public class EmailAddress
    {
        /// <summary>True when the text is one well-formed address (with or without display name).</summary>
        public bool Parse(string address)
        {
            if (string.IsNullOrWhiteSpace(address)) return false;
            try { return new MailAddress(address).Host.Contains("."); }
            catch (FormatException) { return false; }
        }
    }

    /// <summary>
    /// Composes mail with System.Net.Mail and sends it with MailKit. The server is the host program's setting
    /// HKLM\SOFTWARE\Elvetia-Teltaza "smtpMailServer" (with smtpMailServerUser,
    /// smtpMailServerPassword and smtpMailFrom, the sender used when none is given).
    /// </summary>
    public class Email
    {
        private const string Key = @"SOFTWARE\Elvetia-Teltaza";

        private static string Setting(string name)
        {
            using (var k = Registry.LocalMachine.OpenSubKey(Key))
                return k?.GetValue(name)?.ToString() ?? string.Empty;
        }

        public void sendEmail(string strFrom, string strTo, string strSubject, MemoryStream stream_to_attach, string stream_attach_name,
            string strBody, string smtpMailServerPort, MailProperties mailProp, WebProxy proxy)
        {
            var items = stream_to_attach == null ? new List<PDFMemoryItem>() : new List<PDFMemoryItem> { new PDFMemoryItem { PDFName = stream_attach_name, PDFStream = stream_to_attach } };
            sendEmail(strFrom, strTo, strSubject, items, strBody, smtpMailServerPort, mailProp, proxy);
        }

        public void sendEmail(string strFrom, string strTo, string strSubject, List<PDFMemoryItem> stream_list_to_attach,
            string strBody, string smtpMailServerPort, MailProperties mailProp, WebProxy proxy)
        {
            using (var msg = Compose(strFrom, string.Empty, strTo, strSubject, strBody, mailProp))
            {
                foreach (var item in stream_list_to_attach ?? new List<PDFMemoryItem>())
                    msg.Attachments.Add(new Attachment(new MemoryStream(item.PDFStream.ToArray()), item.PDFName));
                Send(msg, smtpMailServerPort, false);
            }
        }

        public void SendEmailSSL(string from, string to, string subject, string file_to_attach, string body,
            string smtpMailServerPort, string displayname, MailProperties mailProp, WebProxy proxy)
        {
            using (var msg = Compose(from, displayname, to, subject, body, mailProp))
            {
                if (!string.IsNullOrEmpty(file_to_attach)) msg.Attachments.Add(new Attachment(file_to_attach));
                Send(msg, smtpMailServerPort, true);
            }
        }

        private static MailMessage Compose(string from, string displayName, string to, string subject, string body, MailProperties props)
        {
            if (string.IsNullOrEmpty(from)) from = Setting("smtpMailFrom");
            // A sender that is no address (069 passes the doctor's description) names the configured sender.
            if (!new EmailAddress().Parse(from))
            {
                displayName = string.IsNullOrEmpty(displayName) ? from : displayName;
                from = Setting("smtpMailFrom");
            }
            var msg = new MailMessage { From = string.IsNullOrEmpty(displayName) ? new MailAddress(from) : new MailAddress(from, displayName), Subject = subject, Body = body };
            foreach (var a in (to ?? string.Empty).Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
                msg.To.Add(a.Trim());
            if (props != null)
            {
                if (!string.IsNullOrEmpty(props.Practitioner)) msg.Headers.Add("X-Practitioner", props.Practitioner);
                if (!string.IsNullOrEmpty(props.Country)) msg.Headers.Add("X-Country", props.Country);
                foreach (var kv in props.KeyValues ?? new Dictionary<string, string>())
                {
                    if (kv.Key.StartsWith("{{")) { msg.Subject = msg.Subject?.Replace(kv.Key, kv.Value); msg.Body = msg.Body?.Replace(kv.Key, kv.Value); }
                    else msg.Headers.Add("X-" + kv.Key, kv.Value);
                }
            }
            return msg;
        }

        /// <summary>With ssl, SSL on connect on port 465, else STARTTLS; a server without it is refused, and
        /// neither mail nor password goes in clear.</summary>
        private static void Send(MailMessage msg, string port, bool ssl)
        {
            using (var client = new MailKit.Net.Smtp.SmtpClient())
            {
                client.Connect(Setting("smtpMailServer"), int.TryParse(port, out int p) && p > 0 ? p : 25, !ssl ? MailKit.Security.SecureSocketOptions.None : p == 465 ? MailKit.Security.SecureSocketOptions.SslOnConnect : MailKit.Security.SecureSocketOptions.StartTls);
                string user = Setting("smtpMailServerUser");
                if (!string.IsNullOrEmpty(user)) client.Authenticate(user, Setting("smtpMailServerPassword"));
                client.Send(MimeKit.MimeMessage.CreateFromMailMessage(msg));
                client.Disconnect(true);
            }
        }
    }
}
