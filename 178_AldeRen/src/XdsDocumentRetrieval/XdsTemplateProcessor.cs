/*
 * Builds an XML response string by filling placeholders in a stored template, one at a time.
 * RenderXdsTemplate stamps the template with the current time and a new GUID. It then reads a
 * pipe-separated record and a purpose-of-use from the request XML, asks the document retrieval
 * manager for a document, and places the returned bytes, read as UTF-8 text, into the template.
 * Two StringBuilders take turns: each step replaces one placeholder in one builder and writes the
 * result into the other. If any step throws, the error and status placeholders are filled from the
 * exception instead.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Xml;
using Leypinx2Prpc31W93yB;
using a975entRsqfXQMg4oZ;
using log4net;
using log4net.Repository.Hierarchy;


// ReSharper disable once CheckNamespace
namespace XdsDocumentRetrieval
{
    // ReSharper disable once RedundantNameQualifier
    internal class XdsTemplateProcessor
    {
        /// <summary>
        /// One logger shared by every instance, for the start notice and the debug traces.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(XdsTemplateProcessor));

        public string RenderXdsTemplate(string requestXml)
        {
            Log.Warn("Processing/" + "DalbenoCore-Clinical+App" + "...");
            // The template text is looked up by key; every later Replace works on a copy of it.
            var template = new StringBuilder(BufferSizes.p61oRRxuB("AldeRen_Dedalus_request_template"));
            var buffer = new StringBuilder();
            // The format gives an eight-digit date, a literal T, then a six-digit time, all in
            // local time.
            buffer.Append(template.ToString().Replace("[$$DATETIME$$]", DateTime.Now.ToString("yyyyMMdd'" + "T'" + "HHmmss")));
            template.Remove(0, template.Length);
            // The GUID uses its default hyphenated form, so each call gets a new request id.
            template.Append(buffer.ToString().Replace("[$$REQUEST-ID$$]", Guid.NewGuid().ToString()));
            var result = "";
            try
            {
                var data = new XmlDocument();//Create an XmlDocument object.
                data.LoadXml(requestXml);
                var nsuri = new XmlNamespaceManager(data.NameTable);
                nsuri.AddNamespace("pr", "http://www.valleza.fi/pdfrequest");
                // If the node is missing, SelectSingleNode returns null and reading InnerText
                // throws, which sends control to the catch block.
                var metadataRecord = data.SelectSingleNode("//pr:pdfrequest/pr:request", nsuri).InnerText.Trim();
                var separator = new[] { '|' };
                var strTemp = metadataRecord.Split(separator);
                
                // For example, "a|b" gives two fields and throws here, while "a|b|c|d" passes and
                // the fourth field is ignored.
                if (strTemp.Length < 3) 
                    throw new Exception("Dalbeno metadatarecord ('" + metadataRecord + @"') virheellisessä formaatissa...");
                // Only the first two fields go to the retrieval call; the third is used later in
                // the template.
                var resp_home = strTemp[0];  
                var resp_repository = strTemp[1];
                var resp_uniqueid = strTemp[2];
                Log.Debug("\t\tdalbeno home " + resp_home + " and repository " + resp_repository);
                var purposeOfUse = data.SelectSingleNode("//pr:pdfrequest/pr:purpose-of-use", nsuri).InnerText.Trim();
                data.SelectSingleNode("//pr:pdfrequest/pr:organization-oid", nsuri).InnerText.Trim();
                
                
                data.SelectSingleNode("//pr:pdfrequest/pr:organization-assigning-authority", nsuri).InnerText.Trim();
                buffer.Remove(0, buffer.Length);
                // Escaping turns characters such as & and < into entities so the value cannot
                // break the XML.
                buffer.Append(template.ToString().Replace("[$$PURPOSEOFUSE$$]", SecurityElement.Escape(purposeOfUse)));


                // Luo dalbeno objekti
                var requester = new Eu.Teltaza.BrisaRex.DalbenoXDSbManager();
                requester.LogLevel_File = AldeRen.DalbenoSettings.Instance.pluginloglevel;
                requester.LogLevel_Database = Eu.Teltaza.BrisaRex.LoggingLevel.LogNone;


                // Asetetaan parametrit
                // Funktiossa ENDPOINT2 ei ole itseasiassa pakollinen, sillä jos lukitusta sertifikaattia ei käytetä, se jätetään tyhjäksi
                requester.WebServiceEndpoint.Url = AldeRen.DalbenoSettings.Instance.ipaddress;
                requester.WebServiceEndpoint.Version = Eu.Teltaza.BrisaRex.SoapVersion.SOAP_1_2;
                requester.WebServiceEndpoint.SendTimeout = 10000;
                requester.SecurityEndpoint.Url = "";
                requester.SecurityEndpoint.Version = Eu.Teltaza.BrisaRex.SoapVersion.SOAP_1_1;
                requester.SecurityEndpoint.SendTimeout = 10000;
                requester.LogLevel_File = Eu.Teltaza.BrisaRex.LoggingLevel.LogAll;


                // Metodin kutsu
                var res = requester.RetrieveDocumentSet(resp_home, resp_repository);


                var rname = string.Format("RetrieveDocumentSetResult.{0}", res.mimeType); 
				// Document bytes are decoded as UTF-8.
				var encoding = Encoding.UTF8; var content = "";
                // A null byte stream throws, which leads to the error response.
                if (res.FileByteStream != null)
                {
                    rname += encoding.GetString(res.FileByteStream);
                    content = encoding.GetString(res.FileByteStream);
                }
                else throw new Exception("Response from DalbenoCore-Clinical-App failed: " + metadataRecord); 

				template.Remove(0, template.Length);
				// The decoded document text goes in without escaping, unlike the other values.
				template.Append(buffer.ToString().Replace("[$$METADATA-RESPONSE-ID$$]", content));
				buffer.Remove(0, buffer.Length);
				buffer.Append(template.ToString().Replace("[$$INSIELSAYSERROR$$]", "<!-- DalbenoCore-Clinical-App say all is fine -->"));
				template.Remove(0, template.Length);
				template.Append(buffer.ToString().Replace("[$$STATUS$$]", "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success"));
				buffer.Remove(0, buffer.Length);
				// The third record field is escaped before it replaces this placeholder.
				buffer.Append(template.ToString().Replace(StringLookup.mPHxZkeV1h(2218), SecurityElement.Escape(resp_uniqueid)));
				template.Remove(0, template.Length);
				template.Append(buffer.ToString().Replace(StringLookup.mPHxZkeV1h(2276), StringLookup.mPHxZkeV1h(3752)));

                result = template.ToString();

            }
            catch (Exception e)
            {
                // The exception message is escaped because it becomes the status value in the XML.
                var message = SecurityElement.Escape(e.Message);
                buffer.Remove(0, buffer.Length);
				// This builds on the template's current contents, so any placeholders already
				// filled stay filled.
				buffer.Append(template.ToString().Replace("[$$INSIELSAYSERROR$$]", StringLookup.mPHxZkeV1h(2420)));
				template.Remove(0, template.Length);
				template.Append(buffer.ToString().Replace("[$$STATUS$$]", message));

				buffer.Remove(0, buffer.Length);
				buffer.Append(template);

				result = buffer.ToString();
            }

            // The full response, success or error, is logged at debug level before it is returned.
            Log.Debug("Dalbeno response;" + Environment.NewLine + result + Environment.NewLine);
            return result;
        }
    }
}
