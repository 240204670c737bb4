/*
 * Sends mail through the Email class, with the SMTP port read from a property on every send. The
 * older overloads pass a null proxy. The overloads that take proxy server and credential strings
 * build a WebProxy, set it as the process-wide default and pass it on. Plain and SSL sends follow
 * the same pattern.
 */
using Utility.SMTPEmail;
using DAO.Millewin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace DAO_BASE
{
    public class MailManager
    {
        static string GetSmtpPortByRegistry()
        {
            // The port comes back as a string from the "smtpMailServerPort" key with an empty
            // section name; it is not parsed, and a missing value goes to Email as null.
            return (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "smtpMailServerPort");
        }

        #region send mail normal
        /// <summary>
        /// Send mail with attach a memory stream and files
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strSubject"></param>
        /// <param name="stream_to_attach"></param>
        /// <param name="stream_attach_name"></param>
        /// <param name="strBody"></param>
        [Obsolete("Utilizzare sendEmail(string strFrom, string strTo, string strSubject, MemoryStream stream_to_attach, string stream_attach_name, string strBody, MailProperties mailProp, WebProxy proxy)")]
        public static void sendEmail(string strFrom, string strTo, string strSubject, MemoryStream stream_to_attach, string stream_attach_name, string strBody, MailProperties mailProp)
        {
            // Forwards with a null proxy.
            MailManager.sendEmail(strFrom, strTo, strSubject, stream_to_attach, stream_attach_name, strBody, mailProp, null);
        }

        /// <summary>
        /// Send mail with attach a memory stream and files
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strSubject"></param>
        /// <param name="stream_to_attach"></param>
        /// <param name="stream_attach_name"></param>
        /// <param name="strBody"></param>
        /// <param name="mailProp"></param>
        /// <param name="proxy"></param>
        public static void sendEmail(string strFrom, string strTo, string strSubject, MemoryStream stream_to_attach, string stream_attach_name, string strBody, MailProperties mailProp, WebProxy proxy)
        {
            string smtpMailServerPort = GetSmtpPortByRegistry();
            Email mail = new Email();

            mail.sendEmail(strFrom, strTo, strSubject, stream_to_attach, stream_attach_name, strBody, smtpMailServerPort, mailProp, proxy);
        }

        /// <summary>
        /// Send mail with attach a list of PDFMemoryItem
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strSubject"></param>
        /// <param name="stream_list_to_attach"></param>
        /// <param name="strBody"></param>
        [Obsolete("Utilizzare sendEmail(string strFrom, string strTo, string strSubject, List < PDFMemoryItem > stream_list_to_attach, string strBody, MailProperties mailProp, WebProxy proxy")]
        public static void sendEmail(string strFrom, string strTo, string strSubject, List<PDFMemoryItem> stream_list_to_attach, string strBody, MailProperties mailProp)
        {
            MailManager.sendEmail(strFrom, strTo, strSubject, stream_list_to_attach, strBody, mailProp, null);
        }

        /// <summary>
        /// Send mail with attach a list of PDFMemoryItem
        /// </summary>
        /// <param name="strFrom"></param>
        /// <param name="strTo"></param>
        /// <param name="strSubject"></param>
        /// <param name="stream_list_to_attach"></param>
        /// <param name="strBody"></param>
        /// <param name="mailProp"></param>
        public static void sendEmail(string strFrom, string strTo, string strSubject, List<PDFMemoryItem> stream_list_to_attach, string strBody, MailProperties mailProp, string proxySrv, string proxyUsr, string proxyPwd)
        {
            WebProxy proxy = null;
            if(!string.IsNullOrEmpty(proxySrv))
            {
                // The second argument makes requests to local addresses bypass the proxy.
                proxy = new WebProxy(proxySrv, true);
                // Explicit credentials are used only when both user and password are given;
                // otherwise the proxy uses the current user's default credentials.
                if (!string.IsNullOrEmpty(proxyUsr) && !string.IsNullOrEmpty(proxyPwd))
                {
                    proxy.Credentials = new NetworkCredential(proxyUsr, proxyPwd);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
                // This changes WebRequest.DefaultWebProxy for the whole process, so every later
                // WebRequest uses this proxy, not just this mail.
                WebRequest.DefaultWebProxy = proxy;
            }

            MailManager.sendEmail(strFrom, strTo, strSubject, stream_list_to_attach, strBody, mailProp, proxy);
        }


        public static void sendEmail(string strFrom, string strTo, string strSubject, List<PDFMemoryItem> stream_list_to_attach, string strBody, MailProperties mailProp, WebProxy proxy)
        {
            // The port is read again on each send, so a changed property takes effect without a
            // restart.
            string smtpMailServerPort = GetSmtpPortByRegistry();
            Email mail = new Email();

            mail.sendEmail(strFrom, strTo, strSubject, stream_list_to_attach, strBody, smtpMailServerPort, mailProp, proxy);
        }
        #endregion

        #region send mail SSL
        /// <summary>
        /// Invia non crittografata solo email senza allegati su socket sicura
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="subject"></param>
        /// <param name="file_to_attach"></param>
        /// <param name="body"></param>
        [Obsolete("Utilizzare SendEmailSSL(string from, string to, string subject, string file_to_attach, string body, string displayname, MailProperties mailProp, WebProxy proxy)")]
        public static void SendEmailSSL(string from, string to, string subject, string file_to_attach, string body)
        {
            // Forwards with an empty display name, a null mailProp and a null proxy.
            MailManager.SendEmailSSL(from, to, subject, file_to_attach, body, string.Empty, null, null);
        }

        /// <summary>
        /// Invia non crittografata solo email senza allegati su socket sicura
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="subject"></param>
        /// <param name="file_to_attach"></param>
        /// <param name="body"></param>
        [Obsolete("Utilizzare SendEmailSSL(string from, string to, string subject, string file_to_attach, string body, string displayname, MailProperties mailProp, WebProxy proxy)")]
        public static void SendEmailSSL(string from, string to, string subject, string file_to_attach, string body, string displayname, MailProperties mailProp)
        {
            // Forwards with a null proxy.
            MailManager.SendEmailSSL(from, to, subject, file_to_attach, body, displayname, mailProp, null);
        }

        public static void SendEmailSSL(string from, string to, string subject, string file_to_attach, string body, string displayname, MailProperties mailProp, string proxySrv, string proxyUsr, string proxyPwd)
        {
            string smtpMailServerPort = GetSmtpPortByRegistry();
            WebProxy proxy = null;
            if (!string.IsNullOrEmpty(proxySrv))
            {
                // The proxy is built the same way as in the plain sendEmail overload that takes a
                // proxy server string, including the process-wide default.
                proxy = new WebProxy(proxySrv, true);
                if (!string.IsNullOrEmpty(proxyUsr) && !string.IsNullOrEmpty(proxyPwd))
                {
                    proxy.Credentials = new NetworkCredential(proxyUsr, proxyPwd);
                }
                else
                {
                    proxy.UseDefaultCredentials = true;
                }
                WebRequest.DefaultWebProxy = proxy;
            }

            MailManager.SendEmailSSL(from, to, subject, file_to_attach, body, displayname, mailProp, proxy);
        }

        public static void SendEmailSSL(string from, string to, string subject, string file_to_attach, string body, string displayname, MailProperties mailProp, WebProxy proxy)
        {
            string smtpMailServerPort = GetSmtpPortByRegistry();
            Email mail = new Email();

            // The port, display name, mail properties and proxy are passed to Email.SendEmailSSL
            // unchanged.
            mail.SendEmailSSL(from, to, subject, file_to_attach, body, smtpMailServerPort, displayname, mailProp, proxy);
        }
        #endregion
    }
}
