/*
 * Builds an HttpServer and starts it on all IPv4 interfaces at a given port, with one of four
 * module sets: JSON functions plus file upload and download, barcode, the two local-wrapper
 * modules, or a single X1V1 module. Each Start method replaces the server field, so ClearSession,
 * EndEngine and Name act only on the server started last. ShowLog must be set before a Start call
 * for server logging to go to the console. Exceptions raised inside the server are printed by
 * OnExceptionThrown.
 */
using FileDownloadModules;
using HttpServer;
using LocalWrapperModules;
using FileUploadModules;
using JsonFunctionModules;
using LocalFunctionModules;
using System;
using System.IO;
using System.Net;

namespace NorvatecChatBachendServer.Engine
{
	public class Engine
	{
		private HttpServer.HttpServer server;
		private int listeningPort;
		/// <summary>
		/// Read only when a Start method runs; changing it later has no effect on a running server.
		/// </summary>
		private bool showLog;

		public int ListeningPort
		{
			get
			{
				return listeningPort;
			}
		}

		public bool ShowLog
		{
			get
			{
				return showLog;
			}
			set
			{
				showLog = value;
			}
		}

		public void StartEngine(int port)
		{
			try
			{
				listeningPort = port;
				server = new HttpServer.HttpServer();
				server.Add(new JsonFunctionModule());
				// Upload and download each get a URI prefix and a folder under the base directory,
				// and each returns false for URIs that lack its own prefix.
				server.Add(new FileUploadModule(StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(77156312 + 1100367818) ^ 1177524026), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringDecoding.StringDecryptor.vJFIhuoeUE(576077895 << 3 ^ 313655950))));
				server.Add(new FileDownloadModule(StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-861993171 + -994933257) ^ -1856926214), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringDecoding.StringDecryptor.vJFIhuoeUE(1589187089 ^ 1589187239))));
				server.ExceptionThrown += OnExceptionThrown;
				if (ShowLog)
				{
					server.LogWriter = ConsoleLogWriter.Instance;
				}
				// Binding happens here; if the port is taken, the exception reaches the caller,
				// and server and listeningPort already hold the new values.
				server.Start(IPAddress.Any, port);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public void StartBarcodeEngine(int port)
		{
			try
			{
				listeningPort = port;
				server = new HttpServer.HttpServer();
				server.Add(new BarcodeModules.BarcodeModule());
				server.ExceptionThrown += OnExceptionThrown;
				if (ShowLog)
				{
					server.LogWriter = ConsoleLogWriter.Instance;
				}
				server.Start(IPAddress.Any, port);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		public void StartNreEngine(int port)
		{
			try
			{
				listeningPort = port;
				server = new HttpServer.HttpServer();
				server.Add(new LocalFunctionModule());
				server.Add(new LocalWrapperModule());
				server.ExceptionThrown += OnExceptionThrown;
				if (ShowLog)
				{
					server.LogWriter = ConsoleLogWriter.Instance;
				}
				server.Start(IPAddress.Any, port);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Unlike the other Start methods this has no try/catch, but exceptions reach the caller
		/// the same way.
		/// </summary>
		public void StartX1V1Engine(int port)
		{
			listeningPort = port;
			server = new HttpServer.HttpServer();
			server.Add(new NorvatecX1V1Module());
			server.ExceptionThrown += OnExceptionThrown;
			if (ShowLog)
			{
				server.LogWriter = ConsoleLogWriter.Instance;
			}
			server.Start(IPAddress.Any, port);
		}

		private void OnExceptionThrown(object source, Exception exception)
		{
			Console.WriteLine();
			Console.WriteLine(StringDecoding.StringDecryptor.vJFIhuoeUE(1852705013 ^ 1852705269) + exception.Message);
			Console.WriteLine();
		}

		public void ClearSession()
		{
			if (server != null)
			{
				// Only runs once a server exists; before any Start call this does nothing.
				server.SessionStore.Cleanup();
			}
		}

		public void EndEngine()
		{
			// Needs a prior Start call; with server still null this throws NullReferenceException.
			server.Stop();
		}

		public string Name
		{
			get
			{
				// Also needs a started server, and reads the name from whichever server was
				// created last.
				return server.ServerName;
			}
		}
	}
}
