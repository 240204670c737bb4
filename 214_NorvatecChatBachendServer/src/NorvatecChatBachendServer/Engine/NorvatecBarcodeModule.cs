/*
 * Handles requests whose third URI segment is "Func.do" by reading `func_name` from the query
 * string and the `__xml__` form field. From that XML it takes the name of the second of exactly
 * two top-level nodes as the payload. It passes the function name and payload to a single barcode
 * client under a lock and writes the answer back wrapped in a one-element XML document. An empty
 * payload, or any client failure, yields an empty result instead of an error. `Process` returns
 * true for every request, matching or not.
 */
using Barcode.Client;
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using log4net.Config;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Text;
using System.Xml;
using Utility;

namespace NorvatecChatBachendServer.Engine
{
	class NorvatecBarcodeModule: HttpModule
	{
		static ILog Logger;
		Barcode.Client.BarcodeWrapper client;
		private object m_Lock = new object();

		public NorvatecBarcodeModule()
		{
			// `ConfigureAndWatch` reloads the log settings when the file under logCfg changes;
			// `Logger` is static, so each new instance reassigns it.
			XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine((Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg")), "NorvatecBarcodeServer_log.xml")));
			Logger = LogManager.GetLogger(typeof(NorvatecBarcodeModule));
			var root = AppDomain.CurrentDomain.BaseDirectory;

			client = new Barcode.Client.BarcodeWrapper();
			client.Path = root;
		}

		~NorvatecBarcodeModule()
		{
		}

		/// <summary>
		/// For valore "OK" this returns `&lt;?xml version="1.0"
		/// encoding="utf-8"?&gt;&lt;valore&gt;OK&lt;/valore&gt;`; `InnerText` escapes markup
		/// characters, and an empty valore gives an empty element.
		/// </summary>
		private string _get_func_manager_response(string valore)
		{
			var doc = new XmlDocument();
			var xmldecl = doc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
			doc.AppendChild(xmldecl);
			var root = doc.CreateElement("", "valore", "");
			root.InnerText = valore;
			doc.AppendChild(root);
			return doc.InnerXml;
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			// The length check guards the index-2 access for short paths.
			if (request.UriParts.Length > 2 && request.UriParts[2] == "Func.do")
			{
				var func_res = string.Empty;
				var func_name = request.QueryString["func_name"].Value;
				var message_xml = ((HttpInput)request.Form)["__xml__"].LastValue;
				var func_response = FuncManager(func_name, message_xml);
				response_out(response, _get_func_manager_response(func_response));
			}
			return true;
		}

		private string FuncManager(string func_name, string message_xml)
		{
			var return_message_xml = string.Empty;
			var message_xml_interno = string.Empty;
			var parser = new XmlParser(message_xml);
			var topLevelNodes = parser.GetVisualNodeList();
			// Any other node count leaves the payload empty, so the client is not called and an
			// empty string comes back.
			if (topLevelNodes.Count == 2) { message_xml_interno = topLevelNodes[1].NodeName.Trim(); }
			if (!string.IsNullOrEmpty(message_xml_interno))
			{
				try
				{
					// Failures are already logged inside FUNC; here they are discarded and the
					// empty result stands.
					return_message_xml = FUNC(func_name, message_xml_interno);

				}
				catch (Exception)
				{
				}
			}

			return return_message_xml;
		}

		private string FUNC(string name, string param)
		{
			try
			{
				var retvalue = string.Empty;
				// The lock lets only one request at a time reach the shared client.
				lock (m_Lock)
				{
					retvalue = client.FUNC(name, param);
				}
				return retvalue;
			}
			catch (Exception ex)
			{
				Logger.Error(this, ex);
				throw ex;
			}
		}

		private void response_out(IHttpResponse response, string response_msg)
		{
			// `Flush` pushes the buffered text into `response.Body`. The writer is not disposed,
			// so the body stream stays open for the server.
			var writer = new StreamWriter(response.Body);
			writer.WriteLine(response_msg);
			writer.Flush();
			response_msg = string.Empty;
			GC.Collect();
		}

	}
}
