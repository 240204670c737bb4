namespace Eu.Teltaza.MilleCommons.Utility
{
    // PluginBASE.ModifyMwPrescription: the software identifier in the prescription XML.
    public static partial class MilleUtils
    {
        /// <summary>
        /// Writes the sending software's identifier under Intestazione/SOFTWARE_INVIANTE/mcchn_idntfctr.
        /// "_NOT_SAFE": a malformed document throws to the caller.
        /// </summary>
        public static string AddSoftwareInvianteToMwPrescriptionXml_NOT_SAFE(string xml, string softwareIdentifier)
        {
            return SetValue(xml, DocumentElement(xml) + "/Intestazione/SOFTWARE_INVIANTE/mcchn_idntfctr", softwareIdentifier);
        }

        /// <summary>The same on a document (032's SOLE requests).</summary>
        public static System.Xml.XmlDocument AddSoftwareInvianteToMwPrescriptionXd_NOT_SAFE(System.Xml.XmlDocument xmlDocument, string softwareIdentifier)
        {
            return SetValue(xmlDocument, DocumentElement(xmlDocument) + "/Intestazione/SOFTWARE_INVIANTE/mcchn_idntfctr", softwareIdentifier);
        }
    }
}
