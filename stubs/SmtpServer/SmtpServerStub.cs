// Stand-in for the SMTP server the mail senders (Utility.SMTPEmail.Email, DAO_BASE.MailManager)
// deliver to: a loopback SMTP receiver without authentication that offers STARTTLS with its own
// certificate (SmtpServer.pfx beside it; none with startTls false) and keeps every message it accepts
// (envelope sender, recipients, the raw DATA text and whether it came over TLS) in Messages. Nothing is relayed.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace SmtpServer
{
    public class SmtpServerStub : IDisposable
    {
        public class Message
        {
            public string From;
            public List<string> To = new List<string>();
            public string Data;
            public bool Secure;
        }

        private readonly TcpListener listener;
        private readonly X509Certificate2 certificate;

        public SmtpServerStub(int port, bool startTls = true)
        {
            if (startTls) certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmtpServer.pfx"), "");
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public int Port { get; }

        public ConcurrentQueue<Message> Messages { get; } = new ConcurrentQueue<Message>();

        private void Loop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); } catch { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            try
            {
                Stream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                writer.WriteLine("220 localhost SMTP stand-in");
                var current = new Message();
                bool secure = false;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                    switch (command)
                    {
                        case "EHLO":
                            if (certificate != null && !secure) writer.WriteLine("250-localhost");
                            writer.WriteLine(certificate != null && !secure ? "250 STARTTLS" : "250 localhost");
                            break;
                        case "HELO":
                            writer.WriteLine("250 localhost");
                            break;
                        case "STAR":
                            if (certificate == null || secure) goto default;
                            writer.WriteLine("220 Ready to start TLS");
                            var ssl = new SslStream(stream);
                            ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12, false);
                            reader = new StreamReader(ssl, Encoding.ASCII);
                            writer = new StreamWriter(ssl, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
                            secure = true;
                            break;
                        case "MAIL":
                            current = new Message { From = Address(line), Secure = secure };
                            writer.WriteLine("250 OK");
                            break;
                        case "RCPT":
                            current.To.Add(Address(line));
                            writer.WriteLine("250 OK");
                            break;
                        case "DATA":
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            var data = new StringBuilder();
                            while ((line = reader.ReadLine()) != null && line != ".")
                            {
                                data.AppendLine(line.StartsWith("..") ? line.Substring(1) : line);
                            }
                            current.Data = data.ToString();
                            Messages.Enqueue(current);
                            Console.WriteLine("Mail from " + current.From + " to " + string.Join(", ", current.To) + ", " + current.Data.Length + " characters" + (current.Secure ? ", over TLS" : ""));
                            writer.WriteLine("250 OK queued");
                            break;
                        case "QUIT":
                            writer.WriteLine("221 Bye");
                            return;
                        case "RSET":
                        case "NOOP":
                            writer.WriteLine("250 OK");
                            break;
                        default:
                            writer.WriteLine("502 Command not implemented");
                            break;
                    }
                }
            }
            catch (IOException) { }
            catch (AuthenticationException) { }
        }

        private static string Address(string line)
        {
            int start = line.IndexOf('<');
            int end = line.IndexOf('>');
            return start >= 0 && end > start ? line.Substring(start + 1, end - start - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        public static void Main(string[] args)
        {
            using (var stub = new SmtpServerStub(args.Length > 0 ? int.Parse(args[0]) : 2525))
            {
                Console.WriteLine("SMTP stand-in on 127.0.0.1:" + stub.Port);
                Console.ReadLine();
            }
        }
    }
}
