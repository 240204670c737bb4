using System.Xml.Linq;

namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// The host program's patient document (Publ_Paziente) built from the gate beans, as 032 (SOLE
    /// therapy plans) sends it to its request XSLT. Node names are the ones the DAO and the gates
    /// read (Elenco_pazienti/PAZIENTE/PERSONA/..., Intestazione/MEDICO_INVIANTE/MMG/PERSONA/...).
    /// </summary>
    public static class PazienteDematExtensionMethods
    {
        public static string GetXmlMw_Publ_Paziente_TRUE(this Patient paziente, Practitioner medico)
        {
            return new XDocument(new XElement("Publ_Paziente",
                new XElement("Intestazione",
                    new XElement("MEDICO_INVIANTE", new XElement("MMG", new XElement("PERSONA",
                        new XElement("codice_fiscale", medico?.CodiceFiscale),
                        new XElement("cognome", medico?.Cognome),
                        new XElement("nome_persona", medico?.Nome),
                        new XElement("codice_regionale", medico?.CodiceRegionale)))),
                    new XElement("SOFTWARE_INVIANTE")),
                new XElement("Elenco_pazienti", new XElement("PAZIENTE", new XElement("PERSONA",
                    new XElement("codice_fiscale", paziente?.CodiceFiscale),
                    new XElement("cognome", paziente?.Cognome),
                    new XElement("nome_persona", paziente?.Nome),
                    new XElement("sesso", paziente?.Sesso?.ToString()),
                    new XElement("NASCITA", new XElement("data_evento", paziente?.NascitaData?.ToString("yyyy-MM-dd")),
                        new XElement("comune", paziente?.NascitaComune?.Nome)),
                    new XElement("RESIDENZA", new XElement("indirizzo", paziente?.Residenza?.Via),
                        new XElement("cap", paziente?.Residenza?.Cap), new XElement("comune", paziente?.Residenza?.Comune?.Nome)),
                    new XElement("e-mail", paziente?.Email),
                    new XElement("telefono_cellulare", paziente?.Cellulare),
                    new XElement("numero_telefono", paziente?.Telefono)))))).ToString();
        }
    }
}
