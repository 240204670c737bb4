/*
 * Sends a plain-text email with an optional file attachment over SMTP. One overload takes a single
 * recipient plus the host, port, credentials and default-credentials flag from the caller. The
 * other takes a list of recipients and uses a host and account fixed in the code, with
 * SmtpClient's default port. Both let any failure reach the caller. Each disposes the attachment
 * in finally, and the using block disposes the message.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Net.Configuration;
using System.Windows.Forms;

namespace MilleUpdater.SMTPEmail
{
    public class Email
    {
        /// <summary>
        /// file_to_attach is compared only with string.Empty: an empty path adds no attachment,
        /// while a null path reaches the Attachment constructor, which throws.
        /// </summary>
        public void sendEmail(string strFrom, 
                              string strTo, 
                              string strSubject, 
                              string file_to_attach,
                              string strBody, 
                              string smtpHost, 
                              string username, 
                              string password, 
                              int port,
                              bool bUseDefaultCredentials)
        {
            using (MailMessage mailMsg = new MailMessage())
            {
                NetworkCredential SMTPUseInfo = new NetworkCredential();
                SmtpClient smtpClient = new SmtpClient();
                Attachment attach = null;
                // Errors from parsing an address, opening the attachment file or sending are
                // rethrown to the caller after the finally block runs.
                try
                {
                    mailMsg.From = new MailAddress(strFrom);
                    mailMsg.To.Add(new MailAddress(strTo));
                    mailMsg.Subject = strSubject;
                    mailMsg.Body = strBody;

                    if (file_to_attach != string.Empty)
                    {
                        attach = new Attachment(file_to_attach);
                        mailMsg.Attachments.Add(attach);
                    }

                    smtpClient = new SmtpClient(smtpHost);
                    smtpClient.Port = port;
                    SMTPUseInfo = new NetworkCredential(username, password);
                    smtpClient.Credentials = SMTPUseInfo;
                    // UseDefaultCredentials is assigned after Credentials; SmtpClient's setter for
                    // it replaces the Credentials value, so keep this order in mind when changing
                    // either line.
                    smtpClient.UseDefaultCredentials = bUseDefaultCredentials;
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                    smtpClient.Send(mailMsg);

                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    SMTPUseInfo = null;
                    smtpClient = null;

                    if (attach != null)
                        attach.Dispose();
                    attach = null;
                }
            }
        }

        /// <summary>
        /// Each address in tos is added to To. A null list throws at the foreach. An empty list
        /// leaves no recipients, and SmtpClient.Send throws InvalidOperationException.
        /// </summary>
        public void sendEmail(
                                string strFrom,
                                List<string> tos,
                                string strSubject,
                                string file_to_attach,
                                string strBody
                              )
        {
            using (MailMessage mailMsg = new MailMessage())
            {
                NetworkCredential SMTPUseInfo = new NetworkCredential();
                SmtpClient smtpClient = new SmtpClient();
                Attachment attach = null;
                try
                {
                    mailMsg.From = new MailAddress(strFrom);
                    
                    // aggiungo i destinatari
                    foreach (string addr in tos)
                    {
                        mailMsg.To.Add(new MailAddress(addr));
                    }

                    mailMsg.Subject = strSubject;
                    mailMsg.Body = strBody;

                    if (file_to_attach != string.Empty)
                    {
                        attach = new Attachment(file_to_attach);
                        mailMsg.Attachments.Add(attach);
                    }

                    // Host and account are fixed here rather than passed in; no Port is set, so
                    // SmtpClient's default port applies.
                    smtpClient = new SmtpClient("smtp.mailhost.example");

                    SMTPUseInfo = new NetworkCredential("updater@mailhost.example", "<SMTP_PASSWORD>");
                    
                    smtpClient.Credentials = SMTPUseInfo;
                    smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;

                    smtpClient.Send(mailMsg);

                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    SMTPUseInfo = null;
                    smtpClient = null;

                    if (attach != null)
                        attach.Dispose();
                    attach = null;
                }
            }
        }
    }
}
