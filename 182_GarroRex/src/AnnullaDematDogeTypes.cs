using System.Xml.Serialization;

// Added: the DOGE cancellation request and receipt that ArsenalAnnullaPrescritto sends and reads
// and CallCancellationService fills and checks, declared nowhere in the repo (the generated
// AnnullaDematDogeServiceReference is left out); only the members the callers use.
namespace GarroRex.AnnullaDematDogeServiceReference
{
    public class AnnullaPrescrittoRichiesta
    {
        public string pinCode { get; set; }
        public string cfMedico { get; set; }
        public string nre { get; set; }
    }

    [XmlRoot("annullaPrescrittoResponse", Namespace = "http://dogeweb.services.untRgNonRgMMG.teltaza.eu")]
    public class AnnullaPrescrittoRicevuta
    {
        public string nre { get; set; }
        public string codEsitoAnnullamento { get; set; }

        [XmlArrayItem("erroreRicetta")]
        public erroreRicettaType[] ElencoErroriRicette { get; set; }
    }

    public class erroreRicettaType
    {
        public string codEsito { get; set; }
        public string esito { get; set; }
    }
}
