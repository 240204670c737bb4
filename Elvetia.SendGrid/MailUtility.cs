using System;
using System.Collections.Generic;
using System.Configuration;
using SendGrid;
using SendGrid.Helpers.Mail;

namespace Elvetia.SendGrid.Utility
{
    /// <summary>
    /// One mail through the SendGrid mail API (the NORVATEC server's reminders and passwords). The
    /// API address is the appSettings value "SendGridHost" (SendGrid's own when not set).
    /// </summary>
    public static class MailUtility
    {
        /// <summary>Sends the text (plain or HTML) with the attachments (file name, content); true when SendGrid accepts it.</summary>
        public static bool SendSingleMail(string subject, string body, string toAddress, string fromAddress, string toName, string fromName, string apiKey, bool plainText, Dictionary<string, byte[]> attachments = null)
        {
            var options = new SendGridClientOptions { ApiKey = apiKey };
            if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["SendGridHost"]))
                options.Host = ConfigurationManager.AppSettings["SendGridHost"];
            var message = MailHelper.CreateSingleEmail(new EmailAddress(fromAddress, fromName), new EmailAddress(toAddress, toName), subject, plainText ? body : null, plainText ? null : body);
            foreach (var attachment in attachments ?? new Dictionary<string, byte[]>())
                message.AddAttachment(attachment.Key, Convert.ToBase64String(attachment.Value));
            return new SendGridClient(options).SendEmailAsync(message).GetAwaiter().GetResult().IsSuccessStatusCode;
        }
    }
}
