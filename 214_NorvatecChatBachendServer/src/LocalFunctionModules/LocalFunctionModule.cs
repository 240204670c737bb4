/*
 * Forwards requests on one URI route to a LocalWrapper: the function name comes from the query
 * string and the argument from a posted form field. The wrapper's string result is written to the
 * response body unchanged. Calls are made one at a time under syncRoot, and wrapper exceptions
 * become an empty result. Requests on other routes return false.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using TeldeMex.Client;
using System;
using System.IO;

namespace LocalFunctionModules
{
	internal class LocalFunctionModule : HttpModule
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

		public LocalFunctionModule()
		{
			syncRoot = new object();
			string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
			// The wrapper is built with a fixed string argument and given the base directory as
			// Path before any request arrives.
			localWrapper = new LocalWrapper(StringDecoding.StringDecryptor.vJFIhuoeUE(unchecked(-(227856115)) ^ -227855765));
			localWrapper.Path = baseDirectory;
		}

		~LocalFunctionModule()
		{
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			if (request.UriParts.Length > 2 && request.UriParts[2] == StringDecoding.StringDecryptor.vJFIhuoeUE(270361900 ^ 270361970))
			{
				string function = request.QueryString[StringDecoding.StringDecryptor.vJFIhuoeUE(1899969394 ^ 1899969282)].Value;
				string result = HandleRequest(function, ((HttpInput)request.Form)[StringDecoding.StringDecryptor.vJFIhuoeUE(~-1837380864 ^ 1837380729)].LastValue);
				WriteResponse(response, result);
				return true;
			}
			return false;
		}

		private string HandleRequest(string function, string data)
		{
			string result = string.Empty;
			string value = string.Empty;
			value = data;
			// A null or empty form value skips the call; WriteLine still writes a newline, so the
			// body is one empty line.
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
			// Only one thread at a time runs localWrapper.FUNC for this module instance.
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
