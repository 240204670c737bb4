// Stand-in for the third-party "HttpServer" library (C# WebServer): the module base classes
// (HttpModule, FileModule). Only the members 214_NorvatecChatBachendServer calls.
using System;
using System.IO;
using HttpServer.Sessions;

namespace HttpServer.HttpModules
{
    public abstract class HttpModule
    {
        /// <summary>Returns true when the module has handled the request.</summary>
        public abstract bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session);

        /// <summary>When true, the modules after this one still see a request it handled.</summary>
        public virtual bool AllowSecondaryProcessing => false;
    }

    /// <summary>Serves the files under basePath for request paths that start with baseUri.</summary>
    public class FileModule : HttpModule
    {
        private readonly string _baseUri;
        private readonly string _basePath;

        public FileModule(string baseUri, string basePath)
        {
            _baseUri = baseUri;
            _basePath = basePath;
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            string path = Uri.UnescapeDataString(request.Uri.AbsolutePath);
            if (!path.StartsWith(_baseUri, StringComparison.OrdinalIgnoreCase))
                return false;
            string root = Path.GetFullPath(_basePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string file = Path.GetFullPath(Path.Combine(root, path.Substring(_baseUri.Length).TrimStart('/')));
            if (!file.StartsWith(root, StringComparison.Ordinal) || !File.Exists(file))
                return false;
            byte[] data = File.ReadAllBytes(file);
            response.Body.Write(data, 0, data.Length);
            return true;
        }
    }
}
