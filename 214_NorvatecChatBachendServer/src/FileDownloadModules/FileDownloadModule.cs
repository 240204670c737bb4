/*
 * Streams files from a directory on disk for requests whose URI contains a configured prefix,
 * mapping the rest of the path below that directory. Process opens the file that GetFilePath
 * resolves, sends Content-Length and the headers, then copies the body in 8 KB chunks.
 * IsInsideDirectory rejects any path that resolves outside the root. Exceptions are logged and
 * turned into 404 or 403 statuses where they match.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Net;

namespace FileDownloadModules
{
	internal class FileDownloadModule : FileModule
	{
		private static ILog log;
		private string rootDirectory;
		private string uriPrefix;

		public FileDownloadModule(string baseUri, string basePath)
			: base(baseUri, basePath)
		{
			rootDirectory = basePath;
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
			XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringDecoding.StringDecryptor.vJFIhuoeUE(~-1503056560 ^ 1503056559)), StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-(-1382119980)) ^ 1382120254))));
			log = LogManager.GetLogger(typeof(JsonFunctionModules.JsonFunctionModule));
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			// Contains matches the prefix anywhere in the full URI string, not only at its start;
			// requests without it return false so other modules can take them.
			if (!request.Uri.ToString().Contains(uriPrefix))
			{
				return false;
			}
			try
			{
				// FileShare.ReadWrite lets the file be read even while another process has it open
				// for writing.
				using (FileStream stream = new FileStream(GetFilePath(request.Uri), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					response.ContentLength = stream.Length;
					response.SendHeaders();
					// The body is skipped for the one method named by this string and when the
					// status is already NotModified; the headers and Content-Length are still
					// sent.
					if (request.Method != StringDecoding.StringDecryptor.vJFIhuoeUE(1690300830 ^ 1690300644) && response.Status != HttpStatusCode.NotModified)
					{
						byte[] buffer = new byte[8192];
						// Reads until Read returns 0; the last chunk can be shorter than 8192, so
						// only bytesRead bytes are sent each time.
						int bytesRead = stream.Read(buffer, 0, 8192);
						while (bytesRead > 0)
						{
							response.SendBody(buffer, 0, bytesRead);
							bytesRead = stream.Read(buffer, 0, 8192);
						}
					}
				}
			}
			catch (FileNotFoundException ex)
			{
				log.Error(this, ex);
				log.Error(StringDecoding.StringDecryptor.vJFIhuoeUE(1083022329 ^ 1083022009) + request.Uri.LocalPath);
				response.Status = HttpStatusCode.NotFound;
			}
			catch (Exception ex)
			{
				log.Error(this, ex);
				log.Error(StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-(871249753)) ^ -871249433) + request.Uri.LocalPath);
				// Only UnauthorizedAccessException, which GetFilePath raises for paths outside the
				// root, and DirectoryNotFoundException set a status here; other errors leave the
				// status as it was.
				if (ex is UnauthorizedAccessException)
				{
					response.Status = HttpStatusCode.Forbidden;
				}
				else if (ex is DirectoryNotFoundException)
				{
					response.Status = HttpStatusCode.NotFound;
				}
			}
			return true;
		}

		private string GetFilePath(Uri uri)
		{
			// Unescaping comes first, so %2e%2e becomes .. and is seen by the containment check
			// below.
			string filePath = Uri.UnescapeDataString(uri.LocalPath);
			// Example: prefix "/files/" and local path "/files/a/b.txt" leave "a/b.txt", which is
			// joined to rootDirectory; this assumes the local path starts with the prefix.
			filePath = Path.Combine(rootDirectory, filePath.Substring(uriPrefix.Length));
			filePath = filePath.Replace('/', Path.DirectorySeparatorChar);
			if (!IsInsideDirectory(filePath, rootDirectory))
			{
				throw new UnauthorizedAccessException(uri.LocalPath);
			}
			return filePath;
		}

		private static bool IsInsideDirectory(string path, string directory)
		{
			// GetFullPath resolves ".." segments before the comparison; an empty directory means
			// the current directory.
			string root = Path.GetFullPath(string.IsNullOrEmpty(directory) ? "." : directory);
			if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				// The trailing separator stops a root such as C:\data from also matching
				// C:\data2\x.
				root += Path.DirectorySeparatorChar;
			}
			return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
		}
		~FileDownloadModule()
		{
		}
	}
}
