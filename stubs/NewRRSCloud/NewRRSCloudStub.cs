// Stand-in for the NewRRS cloud (the outside gRPC service RemoteClientNewRRS.ServiceRRS that
// ClientNewRRS calls): loopback gRPC-Web (HTTP/1.1) on the address it is given. Each
// make_job_protobuf call names an RRS method; the stand-in runs that method of the project's own
// MilleRRS on the cloud-side PostgreSQL database it is given (db/99_newrrs_cloud.sql) and answers
// with the resulting Box, so what it answers comes from what it was sent and stored.
// It also stands in for the cloud's sign-in that 115 SyncMLUtility.GetTokenJWT calls
// (https://<ElsaVel CLOUD_Endpoint>/SyncML/tokenjwt/GetJwtToken.do): over HTTPS with its own
// certificate (NewRRSCloud.pfx, public part NewRRSCloud.cer), a known Basic account
// "user:password:codice fiscale" gets an unsigned one-hour JWT carrying the doctor's codice
// fiscale (certserialnumber), any other a 401.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using NewRRS;
using Npgsql;

namespace NewRRSCloud
{
    public class NewRRSCloudStub : IDisposable
    {
        private const string Path = "/RemoteClientNewRRS.ServiceRRS/make_job_protobuf";
        private const string TokenPath = "/SyncML/tokenjwt/GetJwtToken.do";
        private readonly string[] accounts;
        private readonly HttpListener listener = new HttpListener();
        private readonly string connectionString;
        private readonly ILogger logger;
        private readonly object sync = new object();

        /// <param name="prefix">e.g. http://127.0.0.1:5080/ (the NewRRS_Endpoint the client reads).</param>
        /// <param name="connectionString">The cloud-side database.</param>
        /// <param name="tokenPrefix">e.g. https://127.0.0.1:5443/ (CLOUD_Endpoint 127.0.0.1:5443); none: no sign-in.</param>
        /// <param name="accounts">"user:password:codice fiscale;..." that the sign-in accepts.</param>
        public NewRRSCloudStub(string prefix, string connectionString, ILogger logger = null, string tokenPrefix = null, string accounts = null)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            this.connectionString = connectionString;
            this.logger = logger;
            this.accounts = (accounts ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            listener.Prefixes.Add(BaseUrl);
            if (!string.IsNullOrEmpty(tokenPrefix))
            {
                listener.Prefixes.Add(tokenPrefix);
                // Mono's HttpListener serves HTTPS with the certificate in this field.
                typeof(HttpListener).GetField("certificate", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(listener,
                    new X509Certificate2(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewRRSCloud.pfx"), ""));
            }
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(ctx));
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                if (ctx.Request.HttpMethod == "POST" && ctx.Request.Url.AbsolutePath == TokenPath)
                {
                    Token(ctx);
                    return;
                }
                if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath != Path)
                {
                    Reply(ctx, null, 12, "unimplemented " + ctx.Request.Url.AbsolutePath);
                    return;
                }
                string auth = ctx.Request.Headers["Authorization"] ?? "";
                if (!auth.StartsWith("Bearer ") || auth.Length <= 7)
                {
                    Reply(ctx, null, 16, "missing bearer token");
                    return;
                }
                var body = new MemoryStream();
                ctx.Request.InputStream.CopyTo(body);
                byte[] frame = body.ToArray();
                if (frame.Length < 5 || (frame[0] & 0x80) != 0)
                {
                    Reply(ctx, null, 3, "expected one gRPC-Web message");
                    return;
                }
                int length = (frame[1] << 24) | (frame[2] << 16) | (frame[3] << 8) | frame[4];
                byte[] payload = new byte[length];
                Array.Copy(frame, 5, payload, 0, length);
                // Flag bit 0: the message is compressed with the request's grpc-encoding (the
                // client asks for gzip).
                if ((frame[0] & 1) != 0)
                {
                    if ((ctx.Request.Headers["grpc-encoding"] ?? "gzip") != "gzip")
                    {
                        Reply(ctx, null, 12, "unsupported grpc-encoding " + ctx.Request.Headers["grpc-encoding"]);
                        return;
                    }
                    var plain = new MemoryStream();
                    using (var gz = new GZipStream(new MemoryStream(payload), CompressionMode.Decompress))
                        gz.CopyTo(plain);
                    payload = plain.ToArray();
                }
                var message = RemoteClientNewRRS.Message.Parser.ParseFrom(payload);
                Box answer = Run(message, ctx.Request.RemoteEndPoint?.Address.ToString() ?? "");
                Reply(ctx, answer, 0, "");
            }
            catch (Exception ex)
            {
                Exception inner = ex is TargetInvocationException || ex is AggregateException ? ex.GetBaseException() : ex;
                logger?.LogError(inner, "NewRRSCloud");
                Reply(ctx, null, 13, inner.Message);
            }
        }

        private void Token(HttpListenerContext ctx)
        {
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            string pair = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))) : "";
            string account = accounts.FirstOrDefault(a => a.StartsWith(pair + ":") && pair.Contains(":"));
            byte[] bytes = new byte[0];
            ctx.Response.StatusCode = account == null ? 401 : 200;
            if (account != null)
            {
                Func<string, string> b64 = j => Convert.ToBase64String(Encoding.UTF8.GetBytes(j)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                string jwt = b64("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." + b64("{\"certserialnumber\":\"" + account.Substring(pair.Length + 1) +
                    "\",\"exp\":" + DateTimeOffset.UtcNow.AddHours(1).ToUnixTimeSeconds() + "}") + ".";
                bytes = Encoding.UTF8.GetBytes("{\"TokenJwt\":\"" + jwt + "\"}");
                ctx.Response.ContentType = "application/json";
            }
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>Runs the named RRS method of a MilleRRS on its own connection to the cloud database.</summary>
        private Box Run(RemoteClientNewRRS.Message message, string ip)
        {
            MethodInfo method = typeof(MilleRRS).GetMethod(message.Method, new[] { typeof(Box) });
            if (method == null || method.ReturnType != typeof(Task<Box>))
                throw new InvalidOperationException("unknown RRS method " + message.Method);
            using (var connection = new NpgsqlConnection(connectionString))
            {
                connection.Open();
                lock (sync)
                    MillewinDB.GetIstance(connection, null, logger);
                var rrs = new MilleRRS(connection, true, logger, RRS.type.BACKEND) { UserId = message.Userid, IP = ip };
                Box box = message.Box ?? new Box();
                return ((Task<Box>)method.Invoke(rrs, new object[] { box })).Result;
            }
        }

        private static void Reply(HttpListenerContext ctx, Box answer, int status, string detail)
        {
            var output = new MemoryStream();
            if (answer != null)
                WriteFrame(output, 0x00, answer.ToByteArray());
            string trailers = "grpc-status:" + status + "\r\ngrpc-message:" + Uri.EscapeDataString(detail ?? "") + "\r\n";
            WriteFrame(output, 0x80, Encoding.ASCII.GetBytes(trailers));
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "application/grpc-web+proto";
            byte[] bytes = output.ToArray();
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static void WriteFrame(Stream s, byte flag, byte[] payload)
        {
            s.WriteByte(flag);
            s.WriteByte((byte)(payload.Length >> 24));
            s.WriteByte((byte)(payload.Length >> 16));
            s.WriteByte((byte)(payload.Length >> 8));
            s.WriteByte((byte)payload.Length);
            s.Write(payload, 0, payload.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
