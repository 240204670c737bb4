/*
 * Shows a document in a modal window and returns a string result. For type "P7M" the Base64 text
 * is decoded to bytes and passed to WMain, and for "B64" the raw string is passed to WMain; both
 * paths return an empty string. Any other type goes to PelvaFenPreview, which turns XML into HTML
 * with an XSL stylesheet (unless the data contains "B64") and shows it in a Preview dialog with
 * optional buttons. The result stays empty unless that dialog ends with Abort or sets
 * customResult.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Net;
using System.Xml;
using System.IO;
using Elvetia.NORVATEC.PelvaFen;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.NORVATEC.Contract;

namespace Elvetia.NORVATEC.Framework
{
    public class NorvatecViewer : INorvatecViewer
    {
        public string NorvatecPreview(string data, string type, bool deleteButton = false, string xsl = "", bool printButton = false, string customButton1 = "", string customButton2 = "", string customButton3 = "")
        {
            var returnStr = "";
            
            if (type == "P7M")
            {

                // Convert.FromBase64String throws a FormatException when data is not valid Base64.
                WMain f = new WMain(Convert.FromBase64String(data));
                f.ShowDialog();
                return returnStr;

            }
            if (type == "B64")
            {

                WMain f = new WMain(data);
                f.ShowDialog();
                return returnStr;

            }
            PelvaFenPreview(data, deleteButton, ref xsl, printButton, customButton1, customButton2, customButton3, ref returnStr);
            return returnStr;
        }

        /// <summary>
        /// The caller's xsl wins; otherwise it is taken from the document's xml-stylesheet
        /// instruction. The resolved path only changes NorvatecPreview's own parameter, so its
        /// caller never sees it.
        /// </summary>
        private static void PelvaFenPreview(string data, bool deleteButton, ref string xsl, bool printButton, string customButton1, string customButton2, string customButton3, ref string result)
        {
            string html;
            Preview preview;
            // LoadXml throws on input that is not well-formed XML, so this step needs real XML
            // whenever no stylesheet is given.
            if (!data.Contains("B64") && string.IsNullOrEmpty(xsl))
            {
                XmlDocument d = new XmlDocument();
                d.LoadXml(data);
                XmlNode stylesheetNode = d.SelectSingleNode("//processing-instruction('xml-stylesheet')");
                if (stylesheetNode != null)
                {

                    // The instruction's value holds pseudo-attributes such as type="text/xsl"
                    // href="style.xsl", and wrapping them in a dummy element lets the XML reader
                    // parse them as real attributes, giving href = "style.xsl".
                    var href = ((XmlElement)d.ReadNode(XmlReader.Create(new StringReader($"<root {stylesheetNode.Value}></root>")))).GetAttribute("href");
                    // A relative href gives a relative Uri, so the block below is skipped, xsl
                    // stays empty, and the exception further down is thrown.
                    Uri uriResult = new Uri(href, Uri.IsWellFormedUriString(href, UriKind.Absolute) ? UriKind.Absolute : UriKind.Relative);
                    if (uriResult.IsAbsoluteUri)
                    {
                        // Only the file name is kept, so a stylesheet at any remote path is looked
                        // up by name alone in the local folders.
                        var fn = Path.GetFileName(uriResult.LocalPath);  
                        var baseDir = AppDomain.CurrentDomain.BaseDirectory;
                        var xslFolder = Path.Combine(baseDir, "XSL");
                        if (uriResult.AbsoluteUri.StartsWith("http"))
                        {
                            using (WebClient wc = new WebClient())
                            {
                                try
                                {
                                    // If the download fails, the error is ignored and a copy
                                    // already in the XSL folder can still be used.
                                    wc.DownloadFile(uriResult.AbsoluteUri, Path.Combine(xslFolder, fn));
                                }
                                catch (Exception)
                                { }
                            }
                        }
                        var resourcePath = Path.Combine(Path.Combine(baseDir, "resources"), fn);
                        if (File.Exists(resourcePath))
                        {
                            xsl = resourcePath;
                        }
                        // This check comes after the resources folder, so a file in the XSL folder
                        // overrides one in resources.
                        var xslPath = Path.Combine(xslFolder, fn);
                        if (File.Exists(xslPath))
                        {
                            xsl = xslPath;
                        }

                    }
                }
            }
            if (xsl == "" && !data.Contains("B64"))
            {
                throw new Exception("Xsl Mancante");

            }

            html = string.Empty;
            // Any data that contains "B64" anywhere is shown as it is, without a transform.
            if (!data.Contains("B64"))
            {
                string s = File.ReadAllText(xsl);
                html = MilleUtils.TransformXml(data, s, null);
            }
            else
                html = data;

            preview = new Preview(html, data);
            preview.btnDelete.Visible = deleteButton;
            preview.btnPrint.Visible = printButton;
            if (!String.IsNullOrEmpty(customButton1))
            {
                preview.CustomButton1.Visible = true;
                preview.CustomButton1.Text = customButton1;
            }
            if (!String.IsNullOrEmpty(customButton2))
            {
                preview.CustomButton2.Visible = true;
                preview.CustomButton2.Text = customButton2;
            }
            if (!String.IsNullOrEmpty(customButton3))
            {
                preview.CustomButton3.Visible = true;
                preview.CustomButton3.Text = customButton3;
            }
            if (preview.ShowDialog() == DialogResult.Abort)
                result = "CANCEL";
            // A non-empty customResult replaces "CANCEL" even when the dialog ended with Abort.
            if (!string.IsNullOrEmpty(preview.customResult))
                result = preview.customResult;
        }
    }
}
