/*
 * Accepts uploads on URIs that contain a configured prefix and copies the first posted file from
 * its temporary location into the upload directory under the name the client sent. The target path
 * is checked with IsInsideDirectory before copying. Failures are logged and reported as 403 for
 * paths outside the directory or 500 for anything else.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using log4net.Config;
using JsonFunctionModules;
using System;
using System.IO;
using System.Net;

namespace FileUploadModules
{
	internal class FileUploadModule : FileModule
	{
		private static ILog log;
		private string uploadDirectory;
		private string uriPrefix;

		public FileUploadModule(string baseUri, string basePath)
			: base(baseUri, basePath)
		{
			uploadDirectory = basePath;
			uriPrefix = baseUri;
			try
			{
				ConfigureLogging();
			}
			catch (Exception ex)
			{
				log.Error(this, ex);
			}
		}

		private void ConfigureLogging()
		{
			XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringDecoding.StringDecryptor.vJFIhuoeUE(-1137554444 ^ -1137554444)), StringDecoding.StringDecryptor.vJFIhuoeUE(1690300830 ^ 1690300556))));
			log = LogManager.GetLogger(typeof(JsonFunctionModule));
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			if (!request.Uri.ToString().Contains(uriPrefix))
			{
				return false;
			}
			try
			{
				// Only Files[0] is used; further files are ignored. If the client name is rooted,
				// Path.Combine returns it alone, and the check below then rejects it.
				string toValue = Path.Combine(uploadDirectory, request.Form.Files[0].UploadFilename);
				if (!IsInsideDirectory(toValue, uploadDirectory))
				{
					throw new UnauthorizedAccessException(request.Form.Files[0].UploadFilename);
				}
				// File.Copy without overwrite throws when the target already exists, which the
				// catch reports as 500.
				File.Copy(request.Form.Files[0].Filename, toValue);
			}
			catch (Exception ex)
			{
				log.Error(this, ex);
				log.Error(StringDecoding.StringDecryptor.vJFIhuoeUE(1575938808 << 5 ^ -1109565888) + request.Form.Files[0].UploadFilename);
				response.Status = ex is UnauthorizedAccessException ? HttpStatusCode.Forbidden : HttpStatusCode.InternalServerError;
			}
			return true;
		}

		private static bool IsInsideDirectory(string path, string directory)
		{
			// Full paths are compared case-insensitively against the root with a trailing
			// separator, so sibling folders sharing a name prefix do not match.
			string root = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				root += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}

		~FileUploadModule()
		{
		}
	}
}
