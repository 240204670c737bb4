/*
 * Stores one posted file in the base directory for requests whose URI contains the base URI. The
 * server's temporary copy of the first uploaded file is copied to `_basePath` under the file-name
 * part of the client-supplied name. Any failure is logged and answered with status 500. Requests
 * outside the base URI return false.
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
    class NorvatecChatUploadFileModule : FileModule
	{
        static ILog Logger;

        private string _basePath;
        private string _baseUri;

        public NorvatecChatUploadFileModule(string baseUri, string basePath) : base(baseUri, basePath)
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
            Logger = LogManager.GetLogger(typeof(NorvatecChatMessageModule));
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            if (!request.Uri.ToString().Contains(_baseUri))
            {
                return false;
            }
			try
			{
                // `GetFileName` drops directory parts, so "../../a.txt" is stored as "a.txt"
                // inside `_basePath`.
                var fileFullPath = Path.Combine(_basePath, Path.GetFileName(request.Form.Files[0].UploadFilename));
                // `File.Copy` without overwrite throws when the target exists, so a second upload
                // with the same name gets 500.
                File.Copy(request.Form.Files[0].Filename, fileFullPath);

            }
			catch (Exception ex)
			{
                Logger.Error(this, ex);
                Logger.Error("Upload richiesto per file: " + request.Form.Files[0].UploadFilename);
                response.Status = HttpStatusCode.InternalServerError;
			}
            return true;
        }

        ~NorvatecChatUploadFileModule()
        {
        }

    }
}
