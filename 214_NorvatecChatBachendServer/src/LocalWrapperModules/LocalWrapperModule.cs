/*
 * Forwards requests on one URI route to a LocalWrapper, passing a query-string function name and a
 * posted form value and writing the wrapper's string result to the response body. It works like
 * LocalFunctionModule, but also sets the wrapper's Name and returns true from Process for every
 * request, handled or not. Calls are made one at a time under syncRoot, and wrapper exceptions
 * become an empty result.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using TeldeMex.Client;
using System;
using System.IO;

namespace LocalWrapperModules
{
	internal class LocalWrapperModule : HttpModule
	{
		private LocalWrapper localWrapper;
		private object syncRoot;

		public override bool AllowSecondaryProcessing
		{
			get
			{
				return true;
			}
		}

		public LocalWrapperModule()
		{
			syncRoot = new object();
			string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
			localWrapper = new LocalWrapper(StringDecoding.StringDecryptor.vJFIhuoeUE(431699340 ^ 431699594));
			localWrapper.Path = baseDirectory;
			// Path and Name are both set before the module is added to a server, so every request
			// sees a configured wrapper.
			localWrapper.Name = StringDecoding.StringDecryptor.vJFIhuoeUE(-1395954084 ^ -1395954322);
		}

		~LocalWrapperModule()
		{
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			if (request.UriParts.Length > 2 && request.UriParts[2] == StringDecoding.StringDecryptor.vJFIhuoeUE(526621052 ^ 526621234))
			{
				string function = request.QueryString[StringDecoding.StringDecryptor.vJFIhuoeUE(204397418 ^ 204397338)].Value;
				string result = HandleRequest(function, ((HttpInput)request.Form)[StringDecoding.StringDecryptor.vJFIhuoeUE(1925706624 >> 3 ^ 240713462)].LastValue);
				WriteResponse(response, result);
			}
			// True even for requests on other routes, so this module claims everything it is
			// offered.
			return true;
		}

		private string HandleRequest(string function, string data)
		{
			string result = string.Empty;
			string value = string.Empty;
			value = data;
			// A null or empty value skips the wrapper call and yields an empty result.
			if (!string.IsNullOrEmpty(value))
			{
				try
				{
					result = CallFunction(function, value);
				}
				catch (Exception)
				{
				}
			}
			return result;
		}

		private string CallFunction(string function, string value)
		{
			string result = string.Empty;
			// Calls into localWrapper.FUNC on this instance run one at a time.
			lock (syncRoot)
			{
				result = localWrapper.FUNC(function, value);
			}
			return result;
		}

		private void WriteResponse(IHttpResponse response, string text)
		{
			StreamWriter writer = new StreamWriter(response.Body);
			writer.WriteLine(text);
			writer.Flush();
			GC.Collect();
		}
	}
}
