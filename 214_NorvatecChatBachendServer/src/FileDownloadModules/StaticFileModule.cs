/*
 * Serves files from a folder on disk for request URIs that contain a configured prefix. Process
 * resolves the URI through GetFilePath, which maps the part after the prefix into the root folder
 * and refuses anything that resolves outside it. It then sends the file length as a header,
 * followed by the content in 8192-byte chunks. A missing file or directory sets a 404 status.
 */
using System;
using System.Net;
using System.IO;
using log4net;
using log4net.Config;
using HttpServer;
using HttpServer.Sessions;
using HttpServer.HttpModules;
using HttpServer.Authentication;
using System.Xml.Serialization;
using Utility;
using csC2X2CstF5dMJLjyc;

namespace FileDownloadModules
{
	class StaticFileModule : FileModule
    {
        private static ILog log;
        private string basePath;
        private string baseUri;

        public StaticFileModule(string uriPath, string realPath) : base(uriPath, realPath)
        {
            basePath = realPath;
            baseUri = uriPath;

            try
            {
                InitializeLogging();
            }
            catch (Exception ex)
            {
                log.Error(this, ex);
            }
        }

        private void InitializeLogging()
        {
            XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,

                Obfuscation.LCYFrizwaufHEle8SQ(@"N?5F^I.HB7V]@RT")),
                Obfuscation.LCYFrizwaufHEle8SQ(@"Dg`O+q|EEJSnXsh^\@y\s&:))FF4^,vcTxJ\H:n+/A6SMHYxXZg[E?Lc85\?5)P{BUxST[TXQ%KCe7d-s@ in\N%r6O.6эёE")
            )));

            log = log4net.LogManager.GetLogger(typeof(HuFZOByD3KdPBy5c4e));
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            // Returning false leaves requests outside this prefix to other modules; past this
            // check the method ends by returning true.
            if (!request.Uri.ToString().Contains(baseUri))
            {
                return false;
            }

            try
            {
                // FileShare.ReadWrite lets the file be opened even while another process has it
                // open for writing.
                using (FileStream fileStream = new FileStream(GetFilePath(request.Uri), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    response.ContentLength = fileStream.Length;
                    response.SendHeaders();

                    // Headers are already sent at this point, so the body is skipped when the
                    // request method matches the string compared here or the status is
                    // NotModified.
                    if (request.Method != Obfuscation.LCYFrizwaufHEle8SQ(@"xOl`aKvz}m") && response.Status != System.Net.HttpStatusCode.NotModified)
                    {
                        byte[] buffer = new byte[8192];
                        int bytesRead = fileStream.Read(buffer, 0, 8192);

                        while (bytesRead > 0)
                        {
                            response.SendBody(buffer, 0, bytesRead);
                            bytesRead = fileStream.Read(buffer, 0, 8192);
                        }
                    }
                }
            }
            catch (FileNotFoundException ex)
            {
                log.Error(this, ex);
                log.Error(Obfuscation.LCYFrizwaufHEle8SQ(@"RE}AOWVACxctxE$&~% ) TX") + request.Uri.LocalPath);
                response.Status = HttpStatusCode.NotFound;
            }
            catch (Exception ex)
            {
                log.Error(this, ex);
                log.Error(Obfuscation.LCYFrizwaufHEle8SQ(@"3K[IoptctM!neT") + request.Uri.LocalPath);
                // Other errors are only logged. A DirectoryNotFoundException, raised when a folder
                // in the path is missing, also becomes 404.
                if (ex is DirectoryNotFoundException)
                {
                    response.Status = HttpStatusCode.NotFound;
                }
            }

            return true;
        }

        private string GetFilePath(Uri uri)
        {
            // Strips the first baseUri.Length characters and any leading separators, so
            // Path.Combine treats the rest as relative. With baseUri /files/ and root /srv/data,
            // /files/a/b.txt becomes /srv/data/a/b.txt.
            string relativePath = Uri.UnescapeDataString(uri.LocalPath);
            relativePath = relativePath.Substring(baseUri.Length).Replace('/', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            string rootPath = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            // The trailing separator keeps the prefix check from accepting a sibling folder such
            // as /srv/data2 under root /srv/data.
            if (!rootPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                rootPath += Path.DirectorySeparatorChar;
            }

            string fullPath = Path.GetFullPath(Path.Combine(rootPath, relativePath));
            // A path such as ../x resolves to /srv/x and fails this check. It is reported as a
            // FileNotFoundException, which Process turns into 404.
            if (!fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new FileNotFoundException("File not found", relativePath);
            }

            return fullPath;
        }
        
        ~StaticFileModule()
        {
        }
    }
}
