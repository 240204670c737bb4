// Stand-in for the SendGrid mail API (POST v3/mail/send) that Elvetia.SendGrid's MailUtility
// calls: loopback HTTP on the address it is given. A request with a Bearer key is kept in Messages
// (sender, recipients, subject, text, attachment names and contents) and answered 202; one without
// a key is answered 401. Nothing is delivered.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace SendGridApi
{
    public class SendGridApiStub : IDisposable
    {
        public class Message
        {
            public string ApiKey, From, Subject, Text;
            public List<string> To = new List<string>();
            public Dictionary<string, byte[]> Attachments = new Dictionary<string, byte[]>();
        }

        private readonly HttpListener listener = new HttpListener();

        public ConcurrentQueue<Message> Messages { get; } = new ConcurrentQueue<Message>();

        /// <param name="prefix">e.g. http://127.0.0.1:8097/</param>
        public SendGridApiStub(string prefix)
        {
            listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                string auth = ctx.Request.Headers["Authorization"] ?? string.Empty;
                if (!auth.StartsWith("Bearer ") || auth.Length == "Bearer ".Length)
                {
                    ctx.Response.StatusCode = 401;
                }
                else
                {
                    JObject mail = JObject.Parse(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                    Messages.Enqueue(new Message
                    {
                        ApiKey = auth.Substring("Bearer ".Length),
                        From = (string)mail["from"]?["email"],
                        Subject = (string)mail["subject"] ?? (string)mail["personalizations"]?.First?["subject"],
                        Text = (string)mail["content"]?.First?["value"],
                        To = mail["personalizations"].SelectMany(p => p["to"]).Select(t => (string)t["email"]).ToList(),
                        Attachments = (mail["attachments"] ?? new JArray()).ToDictionary(a => (string)a["filename"], a => Convert.FromBase64String((string)a["content"])),
                    });
                    ctx.Response.StatusCode = 202;
                }
                ctx.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        private static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8097/";
            using (new SendGridApiStub(prefix))
            {
                Console.WriteLine("SendGridApi listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
