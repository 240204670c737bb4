/*
 * Serves barcode operations over HTTP. Process picks requests by their third URI segment and reads
 * one query value and one XML form field. HandleRequest takes the function name from the parsed
 * XML, and ExecuteBarcode runs it on the shared wrapper under a lock. The result, or an empty
 * string on any failure, is wrapped in a one-element XML document and written to the response
 * body.
 */
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using Utility;
using Barcode.Client;

namespace BarcodeHttp
{
    class BarcodeHttpModule : HttpModule
    {
        private static ILog _log;

        /// <summary>
        /// One wrapper instance serves every request this module handles, and _syncRoot guards each
        /// call into it.
        /// </summary>
        private BarcodeWrapper _barcodeWrapper;
        private object _syncRoot;

        public BarcodeHttpModule()
        {
            _syncRoot = new object();
            // log4net is configured from a file under the application base directory and reloaded
            // whenever that file changes; the logger is fetched only after this step.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new System.IO.FileInfo(System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, TEAytkSh1eCx8tVfiQI.CyignUSeM3pySRDsdKh.FoQSEmTX3Z(68401188 - 1125613205 ^ -1057212017)), TEAytkSh1eCx8tVfiQI.CyignUSeM3pySRDsdKh.FoQSEmTX3Z(-513565829 ^ -513565845))));
            // The logger field is static, so each new instance replaces it.
            _log = LogManager.GetLogger(typeof(BarcodeHttpModule));

            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            _barcodeWrapper = new BarcodeWrapper();
            _barcodeWrapper.Path = baseDirectory;
        }

        ~BarcodeHttpModule()
        {
        }

        /// <summary>
        /// Builds a document holding only the declaration and one root element whose text is value,
        /// so characters such as &lt; or &amp; come out escaped in the returned string; an empty
        /// value yields an empty element.
        /// </summary>
        private string WrapInXml(string value)
        {
            XmlDocument document = new XmlDocument();
            XmlDeclaration declaration = document.CreateXmlDeclaration(TEAytkSh1eCx8tVfiQI.CyignUSeM3pySRDsdKh.FoQSEmTX3Z(1417627713 + 342920733 ^ 1760548378), Encoding.UTF8.WebName, null);
            document.AppendChild(declaration);
            XmlElement element = document.CreateElement("", TEAytkSh1eCx8tVfiQI.CyignUSeM3pySRDsdKh.FoQSEmTX3Z(621022707 << 4 ^ 1346428798), "");
            element.InnerText = value;
            document.AppendChild(element);
            return document.InnerXml;
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            string responseData = string.Empty;
            // Requests whose third URI part differs get no body written, yet true is still
            // returned below.
            if (request.UriParts.Length > 2 && request.UriParts[2] == TEAytkSh1eCx8tVfiQI.CyignUSeM3pySRDsdKh.FoQSEmTX3Z(-(-296914499) ^ 296914461))
            {
                string requestData = request.QueryString[TEAytkSh1eCx8tVfiQI.CyignUSeM3pySRDsdKh.FoQSEmTX3Z(-588052186 ^ -588052138)].Value;
                string xmlInputData = ((HttpInput)request.Form)[TEAytkSh1eCx8tVfiQI.CyignUSeM3pySRDsdKh.FoQSEmTX3Z(-1175761748 ^ -1175761878)].LastValue;
                responseData = HandleRequest(requestData, xmlInputData);

                WriteResponse(response, WrapInXml(responseData));
            }

            return true;
        }

        private string HandleRequest(string requestData, string xmlInputData)
        {
            string result = string.Empty;
            string nodeName = string.Empty;

            List<VisualNode> nodeList = new XmlParser(xmlInputData).GetVisualNodeList();

            // Only a parse yielding exactly two nodes names a function: for nodes [root, " A "]
            // the name becomes "A", while one or three nodes leave it empty and the result stays
            // empty.
            if (nodeList.Count == 2)
            {
                nodeName = nodeList[1].NodeName.Trim();
            }

            if (!string.IsNullOrEmpty(nodeName))
            {
                // Exceptions are dropped here, so a failed call returns an empty string to
                // Process.
                try
                {
                    result = ExecuteBarcode(requestData, nodeName);
                }
                catch (Exception)
                {
                }
            }

            return result;
        }

        private string ExecuteBarcode(string requestData, string functionName)
        {
            try
            {
                string result = string.Empty;
                // Calls are serialized because the wrapper instance is shared across concurrent
                // requests.
                lock (_syncRoot)
                {
                    result =  this._barcodeWrapper.FUNC(requestData, functionName);
                }
                return result;
            }
            catch (Exception ex)
            {
                // The exception is logged with this module as the message, then rethrown to
                // HandleRequest.
                _log.Error(this, ex);
                throw ex;
            }
        }

        private void WriteResponse(IHttpResponse response, string responseResult)
        {
            // The text goes out in the StreamWriter's default encoding, followed by a line break.
            StreamWriter streamWriter = new StreamWriter(response.Body);
            streamWriter.WriteLine(responseResult);
            streamWriter.Flush();
            responseResult = string.Empty;
            GC.Collect();
        }
    }
}
