// Stand-in for the third-party "HttpServer" library (C# WebServer), which no package registry
// serves. Written from its callers in 214_NorvatecChatBachendServer: only the members they use,
// serving real HTTP over System.Net.HttpListener and handing each request to the added modules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using HttpServer.HttpModules;
using HttpServer.Sessions;

namespace HttpServer
{
    public delegate void ExceptionHandler(object source, Exception exception);

    public enum LogPrio { Trace, Debug, Info, Warning, Error, Fatal }

    public interface ILogWriter
    {
        void Write(object source, LogPrio priority, string message);
    }

    /// <summary>Writes the server's log lines on the console.</summary>
    public sealed class ConsoleLogWriter : ILogWriter
    {
        public static readonly ConsoleLogWriter Instance = new ConsoleLogWriter();

        public void Write(object source, LogPrio priority, string message)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + priority + " " + message);
        }
    }

    /// <summary>
    /// Listens on an address and port; each request goes to the modules in the order they were added
    /// until one reports it handled (returns true and does not allow secondary processing).
    /// A request nobody handles gets 404; a module exception raises ExceptionThrown and gets 500.
    /// </summary>
    public class HttpServer
    {
        private readonly List<HttpModule> _modules = new List<HttpModule>();
        private HttpListener _listener;
        private Thread _thread;

        public event ExceptionHandler ExceptionThrown;
        public ILogWriter LogWriter { get; set; }
        public string ServerName { get; set; } = "Tiny WebServer";
        public IHttpSessionStore SessionStore { get; } = new MemorySessionStore();

        public void Add(HttpModule module)
        {
            _modules.Add(module);
        }

        public void Start(IPAddress address, int port)
        {
            string host = address.Equals(IPAddress.Any) ? "*" : address.ToString();
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://" + host + ":" + port + "/");
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = ServerName };
            _thread.Start();
            Log(LogPrio.Info, "listening on " + host + ":" + port);
        }

        public void Stop()
        {
            if (_listener == null)
                return;
            _listener.Stop();
            _listener.Close();
            _listener = null;
        }

        private void Listen()
        {
            HttpListener listener = _listener;
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var request = new HttpRequest(context.Request);
            var response = new HttpResponse(context.Response);
            Log(LogPrio.Debug, request.Method + " " + request.Uri);
            try
            {
                IHttpSession session = SessionStore.Get(context.Request.Cookies[MemorySessionStore.CookieName]?.Value);
                context.Response.SetCookie(new Cookie(MemorySessionStore.CookieName, session.Id));
                bool handled = false;
                foreach (HttpModule module in _modules)
                {
                    if (module.Process(request, response, session) && !module.AllowSecondaryProcessing)
                    {
                        handled = true;
                        break;
                    }
                }
                if (!handled && !response.HeadersSent && response.Body.Length == 0)
                    response.Status = HttpStatusCode.NotFound;
                response.Send();
            }
            catch (Exception ex)
            {
                Log(LogPrio.Error, ex.Message);
                ExceptionThrown?.Invoke(this, ex);
                response.SendError(ex);
            }
            finally
            {
                request.DeleteFiles();
            }
        }

        private void Log(LogPrio priority, string message)
        {
            LogWriter?.Write(this, priority, message);
        }
    }
}
