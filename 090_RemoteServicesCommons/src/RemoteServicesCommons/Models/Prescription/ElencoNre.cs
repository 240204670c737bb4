/*
 * Holds a single NRE string and a PacchettoNre package descriptor.
 */
using System.Xml.Serialization;

namespace RemoteServicesCommons.Models.Prescription
{
    public class ElencoNre
    {
        public string SingoloNre { get; set; }

        public PacchettoNre PacchettoNre { get; set; }
    }
}
