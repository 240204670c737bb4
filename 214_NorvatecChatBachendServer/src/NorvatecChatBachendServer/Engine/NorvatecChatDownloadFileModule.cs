/*
 * Serves files from a base directory for any request whose URI contains the base URI. `GetPath`
 * maps the URI's local path to a file under `_basePath` and rejects paths that resolve outside it
 * by throwing `FileNotFoundException`. `Process` sends headers with the file length, then streams
 * the file in 8 KB chunks. A missing or rejected file sets 404. Other errors are only logged.
 * Requests outside the base URI return false so other modules can take them.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Net;

namespace NorvatecChatBachendServer.Engine
{
    class NorvatecChatDownloadFileModule : FileModule
	{
        static ILog Logger;

        private string _basePath;
        private string _baseUri;

        public NorvatecChatDownloadFileModule(string baseUri, string basePath) : base(baseUri, basePath)
        {
            _basePath = basePath;
            _baseUri = baseUri;
            try
            {
                InitLog();
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }
        }

        private void InitLog()
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine((Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg")), "NorvatecChatServer_log.xml")));
            // This shares its configuration file with the message and upload modules.
            Logger = LogManager.GetLogger(typeof(NorvatecChatMessageModule));
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            // The test is a substring match on the whole URI string, not a prefix match on the
            // path.
            if (!request.Uri.ToString().Contains(_baseUri))
            {
                return false;
            }
            try
            {
                // `FileShare.ReadWrite` lets the file be read while another process still has it
                // open for writing.
                using (FileStream file = new FileStream(GetPath(request.Uri), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The length must be set before `SendHeaders`, because headers cannot change
                    // once sent.
                    response.ContentLength = file.Length;
                    response.SendHeaders();

                    // The body is skipped for method "Headers" or a NotModified status; the
                    // headers alone answer those.
                    if (request.Method != "Headers" && response.Status != HttpStatusCode.NotModified)
                    {
                        byte[] buffer = new byte[8192];
                        int read = file.Read(buffer, 0, buffer.Length);
                        // The loop ends when `Read` returns 0 at end of file; the last chunk may
                        // be shorter than 8192.
                        while (read > 0)
                        {
                            response.SendBody(buffer, 0, read);
                            read = file.Read(buffer, 0, buffer.Length);
                        }
                    }
                }
            }
            catch (FileNotFoundException ex)
			{
                // This is reached both for a missing file and for a path that `GetPath` rejected.
                Logger.Error(this, ex);
                Logger.Error("Upload richiesto per file: " + request.Uri);
                response.Status = HttpStatusCode.NotFound;
            }
            catch (Exception ex)
            {
                // By this point headers may already be sent, so the status is left unchanged.
                Logger.Error(this, ex);
                Logger.Error("Upload richiesto per file: " + request.Uri);
            }
            return true;
        }

        private string GetPath(Uri uri)
        {
            // `Substring` below drops as many leading characters as `_baseUri` has, which assumes
            // the unescaped local path begins with it. Example: base URI "/dl/", base path
            // "files", and path "/dl/a%20b.txt" give "a b.txt", combined into "files/a b.txt".
            string path = Uri.UnescapeDataString(uri.LocalPath);
            // If the remainder is rooted, `Path.Combine` returns it alone; the containment check
            // below catches that.
            path = Path.Combine(_basePath, path.Substring(_baseUri.Length));
            path = path.Replace('/', Path.DirectorySeparatorChar);

            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(_basePath) ? "." : _basePath);
            // The trailing separator keeps a base of "C:\files" from accepting "C:\files2\x.txt".
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            // `fullPath` resolves ".." segments, so "../secret" escapes the base here and is
            // reported as not found.
            if (!fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new FileNotFoundException("File not found.", uri.LocalPath);
            }
            return path;
        }

        ~NorvatecChatDownloadFileModule()
        {
        }

    }
}
