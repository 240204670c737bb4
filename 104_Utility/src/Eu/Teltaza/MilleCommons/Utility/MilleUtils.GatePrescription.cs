namespace Eu.Teltaza.MilleCommons.Utility
{
    // For the gate client 137, the gate host 206, the framework 143 and DEMAT_BASE.
    public static partial class MilleUtils
    {
        /// <summary>Placeholder the host program leaves in the print buffer (and in DataExt) where the IUP goes.</summary>
        public const string IupPlaceholder = "ID_IMP_SIST_MW";

        /// <summary>
        /// Writes the IUP/NRE over the placeholder of the print buffer, as plain text and as the hex
        /// text of the TESTO records. An empty IUP or buffer leaves the buffer as it is.
        /// </summary>
        public static string SetIupPrintBuffer(string iup, string printBuffer)
        {
            if (string.IsNullOrEmpty(iup) || string.IsNullOrEmpty(printBuffer))
                return printBuffer;
            return printBuffer.Replace(IupPlaceholder, iup).Replace(Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(IupPlaceholder), Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(iup));
        }

        /// <summary>
        /// Writes a professional of the prescription under Intestazione/&lt;funzione&gt; (e.g.
        /// MEDICO_INVIANTE), in the layout of the MEDICO_* blocks, with the role's description.
        /// A missing professional leaves the document as it is.
        /// </summary>
        public static void AddProfessionistaToMwPrescriptionXd(System.Xml.XmlDocument xmlDocument, Eu.Teltaza.MilleCommons.Beans.Practitioner medico, string funzione, string descrizione)
        {
            if (medico == null)
                return;
            string path = DocumentElement(xmlDocument) + "/Intestazione/" + funzione;
            SetMedico(xmlDocument, path, medico);
            SetValue(xmlDocument, path + "/descrizione", descrizione);
        }

        /// <summary>Project code saved in the prescription's PROGETTO attribute: the project id itself; empty when there is none.</summary>
        public static string GetShortProjectIdByProjectId(string projectId)
        {
            return string.IsNullOrWhiteSpace(projectId) ? string.Empty : projectId.Trim().ToUpper();
        }
    }
}
