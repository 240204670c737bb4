/*
 * Serves one HTTP route that takes a function name from the query string and a value from posted
 * XML, runs them through a shared BarcodeWrapper and returns the result wrapped in a one-element
 * XML document. Process checks the third URI segment, HandleRequest pulls the value out of the
 * XML, and CallBarcodeFunction lets only one thread into the wrapper at a time by locking
 * syncRoot. WriteResponse then writes the text to the response body. Wrapper failures are logged
 * and become an empty result, not an error status.
 */
using Barcode.Client;
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Text;
using System.Xml;
using Utility;

namespace BarcodeModules
{
	internal class BarcodeModule : HttpModule
	{
		private static ILog log;
		private BarcodeWrapper barcodeWrapper;
		/// <summary>
		/// Lock object held around every barcodeWrapper.FUNC call, so concurrent requests on this
		/// module instance reach the wrapper one at a time.
		/// </summary>
		private object syncRoot;

		public BarcodeModule()
		{
			syncRoot = new object();
			// Loads log4net settings from a file under the application base directory and keeps
			// watching it for changes; log is assigned only after this, so logging must not be
			// used earlier in the constructor.
			XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringDecoding.StringDecryptor.vJFIhuoeUE(1369286727 ^ 1369286727)), StringDecoding.StringDecryptor.vJFIhuoeUE(719754616 ^ 719754600))));
			log = LogManager.GetLogger(typeof(BarcodeModule));
			string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
			barcodeWrapper = new BarcodeWrapper();
			barcodeWrapper.Path = baseDirectory;
		}

		~BarcodeModule()
		{
		}

		private string WrapInXml(string text)
		{
			XmlDocument document = new XmlDocument();
			XmlDeclaration declaration = document.CreateXmlDeclaration(StringDecoding.StringDecryptor.vJFIhuoeUE(-1156463504 ^ -1156463564), Encoding.UTF8.WebName, null);
			document.AppendChild(declaration);
			// The text is set as InnerText, so XmlDocument escapes characters such as < and & and
			// the output stays well-formed whatever the wrapper returned.
			XmlElement element = document.CreateElement("", StringDecoding.StringDecryptor.vJFIhuoeUE(-1720411699 >> 1 ^ -860205912), "");
			element.InnerText = text;
			document.AppendChild(element);
			return document.InnerXml;
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			if (request.UriParts.Length > 2 && request.UriParts[2] == StringDecoding.StringDecryptor.vJFIhuoeUE(563756173 ^ 563756243))
			{
				string function = request.QueryString[StringDecoding.StringDecryptor.vJFIhuoeUE(-1103192852 << 3 ^ -235608304)].Value;
				string result = HandleRequest(function, ((HttpInput)request.Form)[StringDecoding.StringDecryptor.vJFIhuoeUE(~-276593522 ^ 276593655)].LastValue);
				WriteResponse(response, WrapInXml(result));
			}
			// Returns true even when the route does not match, so this module claims every request
			// it is offered.
			return true;
		}

		private string HandleRequest(string function, string xml)
		{
			string result = string.Empty;
			string value = string.Empty;
			var visualNodes = new XmlParser(xml).GetVisualNodeList();
			// A value is taken only when the parser yields exactly two visual nodes, from the
			// second node's name; any other count leaves value empty and FUNC is never called.
			if (visualNodes.Count == 2)
			{
				value = visualNodes[1].NodeName.Trim();
			}
			if (!string.IsNullOrEmpty(value))
			{
				try
				{
					result = CallBarcodeFunction(function, value);
				}
				catch (Exception)
				{
				}
			}
			return result;
		}

		private string CallBarcodeFunction(string function, string value)
		{
			try
			{
				string result = string.Empty;
				lock (syncRoot)
				{
					result = barcodeWrapper.FUNC(function, value);
				}
				return result;
			}
			catch (Exception ex)
			{
				log.Error(this, ex);
				// Rethrown to HandleRequest, which swallows it and returns an empty string, so the
				// client gets an XML element with no text.
				throw ex;
			}
		}

		private void WriteResponse(IHttpResponse response, string text)
		{
			StreamWriter writer = new StreamWriter(response.Body);
			writer.WriteLine(text);
			writer.Flush();
			// Forces a full garbage collection after every response is written.
			GC.Collect();
		}
	}
}
