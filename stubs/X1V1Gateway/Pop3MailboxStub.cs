// Stand-in for the regional POP3 mailbox the gateway SDK's notification manager (198 X1V1NAVManager, through the
// OpenPop stand-in) reads: loopback POP3 (RFC 1939: USER/PASS, STAT, LIST, UIDL, RETR, TOP, DELE, NOOP, RSET, QUIT)
// for one account, serving the messages it is given; messages deleted in a session are gone after its QUIT.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace X1V1GatewayServer
{
    public class Pop3MailboxStub : IDisposable
    {
        private readonly TcpListener listener;
        private readonly string user, password;
        private readonly List<string> messages;
        private readonly object sync = new object();

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        /// <summary>The messages still in the mailbox (raw RFC 822 text).</summary>
        public List<string> Messages { get { lock (sync) return messages.ToList(); } }

        public Pop3MailboxStub(string user, string password, IEnumerable<string> messages)
        {
            this.user = user;
            this.password = password;
            this.messages = messages.ToList();
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        private void Loop()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { return; }
                new Thread(() => Session(client)) { IsBackground = true }.Start();
            }
        }

        private void Session(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.ASCII))
            using (var writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true })
            {
                writer.WriteLine("+OK POP3 stand-in ready");
                string given = null;
                bool authenticated = false;
                var deleted = new HashSet<int>();
                List<string> box = null;
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] parts = line.Split(new[] { ' ' }, 2);
                    string cmd = parts[0].ToUpperInvariant();
                    string arg = parts.Length > 1 ? parts[1] : string.Empty;
                    if (cmd == "QUIT")
                    {
                        if (authenticated)
                            lock (sync) foreach (int n in deleted.OrderByDescending(n => n)) messages.Remove(box[n - 1]);
                        writer.WriteLine("+OK bye");
                        return;
                    }
                    if (cmd == "CAPA") { writer.WriteLine("+OK"); writer.WriteLine("USER"); writer.WriteLine("UIDL"); writer.WriteLine("TOP"); writer.WriteLine("."); continue; }
                    if (!authenticated)
                    {
                        if (cmd == "USER") { given = arg; writer.WriteLine("+OK"); }
                        else if (cmd == "PASS" && given == user && arg == password)
                        {
                            authenticated = true;
                            lock (sync) box = messages.ToList();
                            writer.WriteLine("+OK mailbox open");
                        }
                        else writer.WriteLine("-ERR [AUTH] invalid credentials");
                        continue;
                    }
                    int number;
                    bool valid = int.TryParse(arg.Split(' ')[0], out number) && number >= 1 && number <= box.Count && !deleted.Contains(number);
                    switch (cmd)
                    {
                        case "STAT":
                            var live = Enumerable.Range(1, box.Count).Where(n => !deleted.Contains(n)).ToList();
                            writer.WriteLine("+OK " + live.Count + " " + live.Sum(n => Size(box[n - 1])));
                            break;
                        case "LIST":
                        case "UIDL":
                            if (arg.Length > 0)
                            {
                                if (!valid) { writer.WriteLine("-ERR no such message"); break; }
                                writer.WriteLine("+OK " + number + " " + (cmd == "LIST" ? Size(box[number - 1]).ToString() : Uid(box[number - 1])));
                                break;
                            }
                            writer.WriteLine("+OK");
                            for (int n = 1; n <= box.Count; n++)
                                if (!deleted.Contains(n)) writer.WriteLine(n + " " + (cmd == "LIST" ? Size(box[n - 1]).ToString() : Uid(box[n - 1])));
                            writer.WriteLine(".");
                            break;
                        case "RETR":
                        case "TOP":
                            if (!valid) { writer.WriteLine("-ERR no such message"); break; }
                            string text = box[number - 1];
                            if (cmd == "TOP")
                            {
                                int end = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                                text = end < 0 ? text : text.Substring(0, end + 2);
                            }
                            writer.WriteLine("+OK");
                            foreach (string l in text.Replace("\r\n", "\n").Split('\n'))
                                writer.WriteLine(l.StartsWith(".") ? "." + l : l);
                            writer.WriteLine(".");
                            break;
                        case "DELE":
                            if (!valid) { writer.WriteLine("-ERR no such message"); break; }
                            deleted.Add(number);
                            writer.WriteLine("+OK deleted");
                            break;
                        case "RSET": deleted.Clear(); writer.WriteLine("+OK"); break;
                        case "NOOP": writer.WriteLine("+OK"); break;
                        default: writer.WriteLine("-ERR unknown command"); break;
                    }
                }
            }
        }

        private static int Size(string message) { return Encoding.ASCII.GetByteCount(message.Replace("\r\n", "\n").Replace("\n", "\r\n")); }

        private static string Uid(string message) { return Math.Abs(message.GetHashCode()).ToString(); }

        public void Dispose() { listener.Stop(); }
    }
}
