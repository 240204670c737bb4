// Added: the reply and completion types of the NORLEBEX view service client (Reference.cs) that the
// generated file names but does not hold.
namespace PianiTerapeutici_NORLEBEX.pteServiceVisualizza {

    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class VisualizzazionePianoTerapeuticoAifaRicevuta {
        public string protocolloTransazione { get; set; }
        public string timestamp { get; set; }
        public string codEsito { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] documento { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoComunicazioni")]
        public comunicazioneType[] elencoComunicazioni { get; set; }
        [System.Xml.Serialization.XmlElementAttribute("elencoErrori")]
        public erroreType[] elencoErrori { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class comunicazioneType {
        public string codice { get; set; }
        public string messaggio { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-v1.0")]
    public class erroreType {
        public string codEsito { get; set; }
        public string esito { get; set; }
        public string tipoErrore { get; set; }
    }

    public delegate void visualizzazionePianoTerapeuticoAifaCompletedEventHandler(object sender, visualizzazionePianoTerapeuticoAifaCompletedEventArgs e);

    public class visualizzazionePianoTerapeuticoAifaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal visualizzazionePianoTerapeuticoAifaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public VisualizzazionePianoTerapeuticoAifaRicevuta Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((VisualizzazionePianoTerapeuticoAifaRicevuta)(this.results[0]));
            }
        }
    }
}
