/*
 * Builds a text result from a starting text by substituting placeholders one after another, using
 * a time stamp, a new GUID, identifiers read from the caller's XML metadata and the bytes of a
 * document fetched through a DalbenoXDSbManager. The two StringBuilders take turns: each step
 * reads one, clears the other and writes the replaced text into it, so the latest stage sits in
 * whichever builder was written last. Any exception on the way is caught, and the stage reached so
 * far is filled with error values and the exception message instead. The static logger must exist
 * before the method runs, which the static constructor ensures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using log4net;
using System.Xml;
using Eu.Teltaza.BrisaRex;

namespace AldeRen
{
    class DocumentRetriever
    {
        /// <summary>
        /// Shared by every instance and assigned once in the static constructor.
        /// </summary>
        private static ILog log;
        
        public String RetrieveDocument(String metadata)
        {
            log.Warn(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("B4052D15B"));

            // DocTemplate and CurrentResult hold successive stages of the same text. Each Replace
            // works on a fresh copy and never on the builder in place.
            StringBuilder DocTemplate = new StringBuilder(S4btIJXA5FqhbU9UGr.Ov9D8oK7g4ariQ4xaA.eZ0eq9PFF(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("1933177576590725ABADC4")));
            StringBuilder CurrentResult = new StringBuilder();
            // Captured once, so the time stamp in the text is the moment processing started.
            DateTime now = DateTime.Now;
            CurrentResult.Append(DocTemplate.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("7C51EF225"), now.ToString(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("CD26E9872"))));
            DocTemplate.Remove(0, DocTemplate.Length);
            DocTemplate.Append(CurrentResult.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("BE1EAAF7E"), Guid.NewGuid().ToString()));

            String res = "";

            try
            {
                XmlDocument docMeta = new XmlDocument();
                docMeta.LoadXml(metadata);
                XmlNamespaceManager ns = new XmlNamespaceManager(docMeta.NameTable);
                ns.AddNamespace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("1C493AADD"), qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("12F3E5DB8"));
                // SelectSingleNode returns null when no node matches, so a missing node throws
                // here and ends in the catch block.
                string uid = docMeta.SelectSingleNode(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("D7F7066C5"), ns).InnerText.Trim();

                // The identifier is expected to be three '|'-separated parts. For "a|b|c" they
                // become repository "a", document "b" and community "c". Any parts after the third
                // are ignored.
                string[] xids = uid.Split('|');
                // For "a|b" Split gives two parts, so this throws and the caught message is
                // written into the error result.
                if (xids.Length < 3)
                {
                    throw new Exception(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("6E9BBEAC1") + uid + WenkltIKaNsmpGpi13R.byQZUvIWDmP4StQUTOJ.jiJIVlbZ1w(3204));
                }

                string repositoryId = xids[0];
                string documentId = xids[1];
                string ihe_home_community_id = xids[2];

                log.Debug(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("0FBCBEB9E") + repositoryId + qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("DBA37A677") + documentId);

                string XDSDocEntry_homeCommunityId = docMeta.SelectSingleNode(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("954F2A37D"), ns).InnerText.Trim();

                docMeta.SelectSingleNode(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("D0214D2AB"), ns).InnerText.Trim();
                docMeta.SelectSingleNode(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("A91EC75A9"), ns).InnerText.Trim();


                CurrentResult.Remove(0, CurrentResult.Length);
                CurrentResult.Append(DocTemplate.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("F2EA109C9"), XDSDocEntry_homeCommunityId));
                

                #region retrieveDocument
                DalbenoXDSbManager xdsManager = new DalbenoXDSbManager();
                xdsManager.LogLevel_File = GalbeNo.Instance.pluginloglevel;
                xdsManager.LogLevel_Database = (LoggingLevel)60;
                xdsManager.WebServiceEndpoint.Url = GalbeNo.Instance.ipaddress;
                xdsManager.WebServiceEndpoint.Version = (SoapVersion)1;
                xdsManager.WebServiceEndpoint.SendTimeout = 10000;
                xdsManager.SecurityEndpoint.Url = "";
                xdsManager.SecurityEndpoint.Version = (SoapVersion)0;
                xdsManager.SecurityEndpoint.SendTimeout = 10000;

                xdsManager.LogLevel_File = (LoggingLevel)10;

                // Fetches the document with the repository and document ids taken from the
                // metadata.
                XDSbDocument document = xdsManager.RetrieveDocumentSet(repositoryId, documentId);

                // ISO-8859-1 maps each byte to exactly one character, so the decoded text does not
                // depend on the host's regional settings.
                Encoding latin_1 = Encoding.GetEncoding(28591);
                String StringBase64 = "";
                // A null byte stream counts as a failure and goes through the same catch path as
                // other errors.
                if (document.FileByteStream != null)
                {
                    StringBase64 = latin_1.GetString(document.FileByteStream);
                }
                else
                {
                    throw new Exception(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("19E40B437") + uid);
                }

                #endregion

                DocTemplate.Remove(0, DocTemplate.Length);
                // The decoded document text is put into the result here, once the fetch has
                // succeeded.
                DocTemplate.Append(CurrentResult.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("496E4BD07"), StringBase64));
                CurrentResult.Remove(0, CurrentResult.Length);
                CurrentResult.Append(DocTemplate.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("CF3E4FE70"), qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("7ED5A0E67")));

                DocTemplate.Remove(0, DocTemplate.Length);
                DocTemplate.Append(CurrentResult.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("6E8B17187"), WenkltIKaNsmpGpi13R.byQZUvIWDmP4StQUTOJ.jiJIVlbZ1w(1994)));

                CurrentResult.Remove(0, CurrentResult.Length);
                CurrentResult.Append(DocTemplate.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("0C64A6263"), ihe_home_community_id));
                DocTemplate.Remove(0, DocTemplate.Length);
                DocTemplate.Append(CurrentResult.ToString().Replace(WenkltIKaNsmpGpi13R.byQZUvIWDmP4StQUTOJ.jiJIVlbZ1w(2276), WenkltIKaNsmpGpi13R.byQZUvIWDmP4StQUTOJ.jiJIVlbZ1w(3752)));
                
                // Only reached when every step above has succeeded.
                res = DocTemplate.ToString();

            }
            catch (Exception ex)
            {
                // Only the message is kept and written into the result. The exception itself is
                // not rethrown.
                string mex = ex.Message;

                CurrentResult.Remove(0, CurrentResult.Length);
                CurrentResult.Append(DocTemplate.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("0739B834"), qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("AAEDF1374")));
                DocTemplate.Remove(0, DocTemplate.Length);
                DocTemplate.Append(CurrentResult.ToString().Replace(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("35370D544"), mex));

                CurrentResult.Remove(0, CurrentResult.Length);
                CurrentResult.Append(DocTemplate);

                res = CurrentResult.ToString();


            }

            // Both the success and the error result are logged at debug level before being
            // returned.
            log.Debug(qU338390BFHPJSr9vrG.d6AJZYxurWiw855bZuau.qyWmVFwhp("D51839FD9") + Environment.NewLine + res + Environment.NewLine);

            return res;
        }

        /// <summary>
        /// Runs before the first use of the class, so log is set before RetrieveDocument first
        /// calls it.
        /// </summary>
        static DocumentRetriever()
        {
            log = log4net.LogManager.GetLogger(typeof(DocumentRetriever));
        }
    }
}
