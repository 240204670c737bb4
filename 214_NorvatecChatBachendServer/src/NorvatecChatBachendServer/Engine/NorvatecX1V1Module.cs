/*
 * Handles HTTP requests whose third URI segment is "Func.do" by taking a function name from the
 * query string and one parameter from the "__xml__" form field. It passes both to one shared
 * X1V1.LocalWrapper, one request at a time under a lock. It then writes the result, wrapped in
 * XML, to the response body.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using HttpServer;
using HttpServer.HttpModules;
using log4net;
using Utility;

namespace NorvatecChatBachendServer.Engine
{
    internal class NorvatecX1V1Module
        : HttpServer.HttpModules.HttpModule
    {
        /// <summary>
        /// Created once per module and shared by every request; FUNC reads it only while holding
        /// m_Lock.
        /// </summary>
        private X1V1.LocalWrapper client;
        private Object m_Lock = new Object();

        public NorvatecX1V1Module()
        {
            client = new X1V1.LocalWrapper("VelnoLin_log.xml");
        }

        ~NorvatecX1V1Module()
        {
        }

        /// <summary>
        /// For example "42" gives &lt;?xml version="1.0"
        /// encoding="utf-8"?&gt;&lt;valore&gt;42&lt;/valore&gt;, since InnerXml includes the
        /// declaration.
        /// </summary>
        private String _get_func_manager_response(String valore)
        {
            XmlDocument xdoc = new XmlDocument();
            XmlDeclaration xmlDeclaration = xdoc.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
            xdoc.AppendChild(xmlDeclaration);

            XmlElement root = xdoc.CreateElement("", "valore", "");
            root.InnerText = valore;
            xdoc.AppendChild(root);

            return xdoc.InnerXml;
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, HttpServer.Sessions.IHttpSession session)
        {
            // Func.do
            if (request.UriParts.Length > 2 && request.UriParts[2] == "Func.do")
            {
                String response_msg = string.Empty;


                String func_name = request.QueryString["func_name"].Value;

                String message_xml = request.Form["__xml__"].LastValue;

                String result = FuncManager(func_name, message_xml);

                response_out(response, _get_func_manager_response(result));

            }
            // Returns true whether or not the path matched.
            return true;
        }

        private String FuncManager(String func_name, String message_xml)
        {
            String response_xml = String.Empty;
            String param = String.Empty;

            XmlParser xlmParser = new XmlParser(message_xml);
            List<VisualNode> visualNodes = xlmParser.GetVisualNodeList();
            // A parameter is taken only when exactly two nodes are parsed, from the second node's
            // trimmed name; otherwise FUNC is skipped and the result stays empty.
            if (2 == visualNodes.Count)
            {
                param = visualNodes[1].NodeName.Trim();
            }

            if (String.IsNullOrEmpty(param) == false)
            {
                // If the call throws, the exception is discarded and an empty value is sent back.
                try
                {
                    response_xml = this.FUNC(func_name, param);
                }
                catch
                {
                }
            }

            return response_xml;
        }

        private String FUNC(String name, String param)
        {
            String value = String.Empty;

            lock (m_Lock)
            {
                value = client.FUNC(name, param);
            }

            return value;
        }

        private void response_out(IHttpResponse response, String response_msg)
        {
            StreamWriter writer = new StreamWriter(response.Body);
            writer.WriteLine(response_msg);
            // Flush pushes the buffered text into response.Body before returning.
            writer.Flush();

            response_msg = String.Empty;
            System.GC.Collect();           
        }
    }
}
