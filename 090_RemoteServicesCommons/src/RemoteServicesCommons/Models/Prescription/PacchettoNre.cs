/*
 * Package descriptor held as plain strings; with no XML attributes, XmlSerializer would map each
 * property to an element of the same name.
 */
using System.Xml.Serialization;

namespace RemoteServicesCommons.Models.Prescription
{
    public class PacchettoNre
    {
        public string CodRegione { get; set; }
        public string CodRagPacchetto { get; set; }
        public string IdentificativoPacchetto { get; set; }
        public string CodPacchetto { get; set; }
        public string PrimoNrePacchetto { get; set; }
        public string UltimoNrePacchetto { get; set; }
    }
}
