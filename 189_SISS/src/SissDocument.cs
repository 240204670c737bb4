/*
 * Parses JSON replies into lists of SissDocument and SissDocumentLink objects and renders those
 * lists as XML strings or as rows of a DataGridView. Both FromJSON methods clear the target list
 * first, so earlier content is replaced rather than merged. The XML and grid output take their
 * element or column names from GetFields and each value from GetFieldValue. The field list is read
 * once per call, so every entry gets the same fields in the same order.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace SISS
{
    public static class SissDocumentExtensions
    {
        /// <summary>
        /// Reads the single "documento" object and adds exactly one entry, so a successful call
        /// returns 1. Any missing property becomes an empty string rather than null.
        /// </summary>
        public static int FromJSON(this List<SissDocument> lSissDocuments, string sJSON)
        {
            int i = 0;
            lSissDocuments.Clear();

            dynamic jsonResult = JsonConvert.DeserializeObject<JObject>(sJSON);
            var jsonData = jsonResult.GetValue("documento");

            string sIdDocumento = jsonData.SelectToken("idDocumento")?.ToString() ?? string.Empty;
            string sTestoDocumento = jsonData.SelectToken("testoDocumento")?.ToString() ?? string.Empty;
            string sFormato = jsonData.SelectToken("formato")?.ToString() ?? string.Empty;
            string sRda = jsonData.SelectToken("rda")?.ToString() ?? string.Empty;
            SissDocument sissDocument = new SissDocument(sIdDocumento, sTestoDocumento, sFormato, sRda);
            lSissDocuments.Add(sissDocument);
            i += 1;

            return i;
        }

        public static string ToXML(this List<SissDocument> lSissDocuments)
        {
            XmlDocument xDoc = new XmlDocument();

            // The root is created here but only attached after the loop, so an empty list yields
            // just an empty "referto" element.
            XmlElement root = xDoc.CreateElement("referto");

            var lColumns = SissDocument.GetFields();
            foreach (var sissDocument in lSissDocuments)
            {
                XmlElement fascicolo = xDoc.CreateElement("Document");
                foreach (var sColumn in lColumns)
                {
                    XmlElement el = xDoc.CreateElement(sColumn);
                    // Setting InnerText escapes markup characters, so field values cannot inject
                    // XML elements.
                    el.InnerText = sissDocument.GetFieldValue(sColumn);
                    fascicolo.AppendChild(el);
                }

                root.AppendChild(fascicolo);
            }
            xDoc.AppendChild(root);

            // InnerXml is returned without an XML declaration, because none is added to the
            // document.
            return xDoc.InnerXml;
        }
    }

    public static class SissDocumentLinkExtensions
    {
        /// <summary>
        /// Rebuilds the grid from scratch: it clears the rows, resizes the columns to the field
        /// count and adds one row per link. The returned Rows.Count includes the blank new-row
        /// placeholder when the grid allows user-added rows.
        /// </summary>
        public static int FillDG(this List<SissDocumentLink> lSissDocumentLinks, DataGridView oDG)
        {
            oDG.Rows.Clear();

            var lColumns = SissDocumentLink.GetFields();
            oDG.ColumnCount = lColumns.Count;
            int i = 0;
            foreach (var sColumnName in lColumns)
            {

                // The columns must be named here, because the cell assignment below looks up each
                // cell by this name.
                oDG.Columns[i].Name = sColumnName;

                i++;
            }
            foreach (var sissDocumentLink in lSissDocumentLinks)
            {
                int index = oDG.Rows.Add();

                foreach (var sColumnName in lColumns)
                {
                    oDG.Rows[index].Cells[sColumnName].Value = sissDocumentLink.GetFieldValue(sColumnName);
                }
            }

            return oDG.Rows.Count;
        }

        /// <summary>
        /// Same shape as the document ToXML, but with a "Lista_Documenti" root and one "Doc"
        /// element per link.
        /// </summary>
        public static string ToXML(this List<SissDocumentLink> lSissDocumentLinks)
        {
            XmlDocument xDoc = new XmlDocument();

            XmlElement root = xDoc.CreateElement("Lista_Documenti");

            var lColumns = SissDocumentLink.GetFields();
            foreach (var sissDocumentLink in lSissDocumentLinks)
            {
                XmlElement fascicolo = xDoc.CreateElement("Doc");
                foreach (var sColumn in lColumns)
                {
                    XmlElement el = xDoc.CreateElement(sColumn);
                    el.InnerText = sissDocumentLink.GetFieldValue(sColumn);
                    fascicolo.AppendChild(el);
                }

                root.AppendChild(fascicolo);
            }
            xDoc.AppendChild(root);

            return xDoc.InnerXml;
        }

        /// <summary>
        /// Builds one link per child of "fascicolo", plus a second link when that child has a
        /// secondary document. For example, two children where only one has a secondary document
        /// give three links and a return value of 3.
        /// </summary>
        public static int FromJSON(this List<SissDocumentLink> lSissDocumentLinks, string sJSON)
        {
            int nResult = 0;
            lSissDocumentLinks.Clear();

            dynamic jsonResult = JsonConvert.DeserializeObject<JObject>(sJSON);
            JToken jsonFascicolo = jsonResult.GetValue("fascicolo");

            foreach (JToken jFascicolo in jsonFascicolo.Children())
            {
                string sIdDocumento = jFascicolo.SelectToken("documento.docPrincipale.idDocumento")?.ToString() ?? string.Empty;
                string sDataRiferimento = jFascicolo.SelectToken("documento.dataRedazioneDocumento")?.ToString() ?? string.Empty;
                // Converted only when the date has at least 12 characters; otherwise it is kept
                // as read.
                if (sDataRiferimento.Length >= 12)
                    sDataRiferimento = SissTools.SissDateTimeString2DateTimeString(sDataRiferimento);
                string sCodiceTipoDocumento = jFascicolo.SelectToken("documento.codTipoDocumento")?.ToString() ?? string.Empty;
                string sFormato = jFascicolo.SelectToken("documento.docPrincipale.formato")?.ToString() ?? string.Empty;
                // Only the first entry of the "prestazioni" array is read; an absent array gives
                // an empty code.
                string sCodicePrestazione = jFascicolo.SelectToken("documento.prestazioni[0].codPrestazione")?.ToString() ?? string.Empty;
                string sCodiceAutorizzazione = jFascicolo.SelectToken("documento.codRicetta")?.ToString() ?? string.Empty;
                string sDescrizione = jFascicolo.SelectToken("documento.descTipoDocumento")?.ToString() ?? string.Empty;
                string sDescrizioneSede = jFascicolo.SelectToken("documento.descPresidio")?.ToString() ?? string.Empty;
                SissDocumentLink sissDocumentLink = new SissDocumentLink(sIdDocumento, sDataRiferimento, sCodiceTipoDocumento, sFormato, sCodicePrestazione, sCodiceAutorizzazione, sDescrizione, sDescrizioneSede);
                lSissDocumentLinks.Add(sissDocumentLink);
                nResult++;

                // A secondary document is recognised only by the presence of its idDocumento
                // token.
                JToken jsonSecDoc = jFascicolo.SelectToken("documento.docSecondario.idDocumento");
                if (jsonSecDoc != null)
                {
                    sIdDocumento = jsonSecDoc != null ? jsonSecDoc.ToString() : string.Empty;
                    sFormato = jFascicolo.SelectToken("documento.docSecondario.formato")?.ToString() ?? string.Empty;
                    // The secondary link reuses the parent's date, type, service code,
                    // prescription code and descriptions; only the id and format differ.
                    sissDocumentLink = new SissDocumentLink(sIdDocumento, sDataRiferimento, sCodiceTipoDocumento, sFormato, sCodicePrestazione, sCodiceAutorizzazione, sDescrizione, sDescrizioneSede);
                    lSissDocumentLinks.Add(sissDocumentLink);
                    nResult++;
                }
            }

            return nResult;
        }
    }
    /// <summary>
    /// Holds a fixed pairing of a numeric SISS id and description with a string MW id and
    /// description, plus a boolean RefType. All values are set once in the constructor.
    /// </summary>
    public class aSISSDocumentType
    {
        // Proprietà pubbliche di sola lettura
        public int SISSId { get; private set; }
        public string SISSDescription { get; private set; }
        public string MWId { get; private set; }
        public string MWDescription { get; private set; }
        public bool RefType { get; private set; }

        // Costruttore
        public aSISSDocumentType(int nSISSId, string sSISSDescription, string sMWId, string sMWDescription, bool bRefType)
        {
            SISSId = nSISSId;
            SISSDescription = sSISSDescription;
            MWId = sMWId;
            MWDescription = sMWDescription;
            RefType = bRefType;
        }
    }

}
