/*
 * Forwards a request to a BarcodeWrapper and returns its string answer wrapped in a one-element
 * XML document. Process matches the third URI segment, reads one query-string value and one form
 * value, and passes them to RequestResponse. RequestResponse takes a function name from the form
 * XML and calls BarcodeFunction under a lock. BuildResponseXml and ResultMessage then write the
 * reply to the response body.
 */
using System;
using System.Text;
using log4net;
using log4net.Config;
using HttpServer;
using HttpServer.HttpModules;
using HttpServer.Sessions;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft;
using Utility;
using System.Reflection;
using System.Net.Mail;
using Newtonsoft.Json;
using Barcode.Client;

namespace BarcodeHttp
{
	class BarcodeModule : HttpModule
    {
        private static ILog log;
        private BarcodeWrapper barcodeWrapper;
        /// <summary>
        /// Serializes calls into barcodeWrapper, so concurrent requests through one module instance
        /// never run FUNC at the same time.
        /// </summary>
        private object syncRoot;

        public BarcodeModule()
        {
            syncRoot = new object();
            
            // Loads log4net settings from an XML file under the application base directory and
            // reloads them when that file changes.
            XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,

                Obfuscation.LCYFrizwaufHEle8SQ(@"!lAxJEDPLg'zxXNZpaw?+")),
                Obfuscation.LCYFrizwaufHEle8SQ(@"|x;wFOP`mtgcts}=,hOu{oHw`GQ9euhzkUS`R}IKgKiFLFd.kPDml.zlMjpznFp|nOd9wsG'R_X~6JZv@|[rhAJ.|X4{L*q~zANefnDYw")
            )));

            log = LogManager.GetLogger(typeof(BarcodeModule));

            String basePath = System.AppDomain.CurrentDomain.BaseDirectory;

            barcodeWrapper = new BarcodeWrapper();
            barcodeWrapper.Path = basePath;
        }
        
        ~BarcodeModule()
        {
        }

        private String BuildResponseXml(String value) 
        {
	        XmlDocument document = new XmlDocument();
	
	        // Setting InnerText below escapes markup, so a value of a<b is stored as a&lt;b; the
	        // returned InnerXml also includes this declaration.
	        XmlDeclaration declaration = document.CreateXmlDeclaration(Obfuscation.LCYFrizwaufHEle8SQ(@"neWTYVFzm6l{ck,LHr:gzJGFk;}DiH:B8VM{o,8<"), Encoding.UTF8.WebName, null);
            document.AppendChild(declaration);

            XmlElement element = document.CreateElement(
                "",
                Obfuscation.LCYFrizwaufHEle8SQ(@"neWTYVFzm6l{ck,LHr:glTp;|Y7woEN`B8VM{o,8<"),
                ""
            );

            element.InnerText = value;
            document.AppendChild(element);

            return document.InnerXml;
        }

        public override bool Process(IHttpRequest request, IHttpResponse response, IHttpSession session)
        {
            // Handles only requests whose third URI segment matches; the method returns true
            // whether or not the request was handled.
            if(request.UriParts.Length > 2 && request.UriParts[2] == Obfuscation.LCYFrizwaufHEle8SQ(@"k<BoD:<enX4}6"))
            {
                string invokeParam = request.QueryString[Obfuscation.LCYFrizwaufHEle8SQ(@"qoVIlXo6pWzqSwHK[MH{cR{-4R\z6yDF{")].Value;
                string requestParam = request.Form[Obfuscation.LCYFrizwaufHEle8SQ(@"qoVIlXo6pWzqSwHK[MH{cR{")].LastValue;

                string requestFunc = RequestResponse(invokeParam, requestParam);
                ResultMessage(response, BuildResponseXml(requestFunc));               
            }

            return true;
        }
        
        /// <summary>
        /// The function name is the trimmed name of the second parsed node, and it is used only
        /// when the parser yields exactly two nodes. Any other count, or a blank name, returns an
        /// empty string without calling the wrapper.
        /// </summary>
        private string RequestResponse(string invokeParam, string requestParam)
        {
            string rFunction = string.Empty;
            string barcodeFunc = string.Empty;

            List<VisualNode> requestValue = new XmlParser(requestParam).GetVisualNodeList();
            if (requestValue.Count == 2)
            {
                barcodeFunc = requestValue[1].NodeName.Trim();
            }

            if (!string.IsNullOrEmpty(barcodeFunc))
            {
                try
                {
                    // Failures are logged in BarcodeFunction and swallowed here, so the client
                    // still receives well-formed XML with an empty element.
                    rFunction = BarcodeFunction(invokeParam, barcodeFunc);  
                }
                catch (Exception)
                {
                }
            }

            return rFunction;
        }
        
        private string BarcodeFunction(string invokeParam, string barcodeFunc)
        {
            try
            {
                string rFunction = string.Empty;

                lock (syncRoot)
                {
                    rFunction = barcodeWrapper.FUNC(invokeParam, barcodeFunc);
                }

                return rFunction;
            }
            catch (Exception ex)
            {
                log.Error(this, ex);
                throw (ex);
            }
        }

        private void ResultMessage(IHttpResponse response, string responseMsg)
        {
            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // the underlying response.Body stream.
            StreamWriter responseXml = new StreamWriter(response.Body);
            responseXml.WriteLine(responseMsg);
            responseXml.Flush();
            responseMsg = string.Empty;
            GC.Collect();
        }
    }
}
