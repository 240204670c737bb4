/*
 * Forwards "FuncNrc.do" requests to a `LocalWrapper` client set up with the application directory
 * and the name "LottiNRC.db3". The `__xml__` form field is passed through unparsed, unlike in the
 * barcode module. The client's answer is written back as-is, with no XML wrapping. A lock
 * serializes calls to the one client. Empty input or a client exception gives an empty response.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using TeldeMex.Client;
using System;
using System.IO;

namespace NorvatecChatBachendServer.Engine
{

	class NorvatecNrcModule : HttpModule
	{
		public override bool AllowSecondaryProcessing
		{ get {return true;}}

		LocalWrapper client;
		private object m_Lock = new object();

		public NorvatecNrcModule()
		{
			var root = AppDomain.CurrentDomain.BaseDirectory;

			client = new LocalWrapper("NorvatecNrcServer_log.xml");
			client.Path = root;
			client.Name = "LottiNRC.db3";
		}

		~NorvatecNrcModule()
		{
		}

		public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
		{
			if (request.UriParts.Length > 2 && request.UriParts[2] == "FuncNrc.do")
			{
				var func_res = string.Empty;
				var func_name = request.QueryString["func_name"].Value;
				var message_xml = ((HttpInput)request.Form)["__xml__"].LastValue;
				var func_response = FuncManager(func_name, message_xml);

				response_out(response, func_response);
			}
			return true;
		}

		private string FuncManager(string func_name, string message_xml)
		{
			var return_message_xml = string.Empty;
			var message_xml_interno = string.Empty;
			// The raw field is the payload; an empty or absent value skips the client call.
			message_xml_interno = message_xml;
			
			if (!string.IsNullOrEmpty(message_xml_interno))
			{
				// Client exceptions are discarded here, and the caller writes an empty line.
				try
				{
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
			var retvalue = string.Empty;
			// Only one request at a time may use the shared client.
			lock (m_Lock)
			{
				retvalue = client.FUNC(name, param);
			}
			return retvalue;
		}

		private void response_out(IHttpResponse response, string response_msg)
		{
			var writer = new StreamWriter(response.Body);
			// `WriteLine` appends a line break after the result; `Flush` sends it without closing
			// the body stream.
			writer.WriteLine(response_msg);
			writer.Flush();
			response_msg = string.Empty;
			GC.Collect();
		}

	}
}
