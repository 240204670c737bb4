// Pieces of the NORLEBEX send proxies that the generated files use but do not hold (written from
// their callers, in the generated files' form).
namespace Elvetia.NORVATEC.Gate.demInvioPrescrittoWebReference {

    public delegate void InvioPrescrittoCompletedEventHandler(object sender, InvioPrescrittoCompletedEventArgs e);
}
namespace Elvetia.NORVATEC.Gate.demInvioPrescrittoNSSNWebReference {
    using System.Xml.Serialization;

    public delegate void CallinvioPrescrittoRicettaBiancaCompletedEventHandler(object sender, CallinvioPrescrittoRicettaBiancaCompletedEventArgs e);

    public class CallinvioPrescrittoRicettaBiancaCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {

        private object[] results;

        internal CallinvioPrescrittoRicettaBiancaCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState) {
            this.results = results;
        }

        public InvioPrescrittoRicettaBiancaRicevuta Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((InvioPrescrittoRicettaBiancaRicevuta)(this.results[0]));
            }
        }
    }

    [XmlType(Namespace="http://tipodatiinvioprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public enum codMotivazNonSostType {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
        [XmlEnum("4")] Item4,
    }

    [XmlType(Namespace="http://tipodatiinvioprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public enum tdlType {
        S,
        N,
    }

    [XmlType(AnonymousType=true, Namespace="http://invioprescrittoricettabiancaricevuta.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public class InvioPrescrittoRicettaBiancaRicevuta {
        public string nrbe { get; set; }
        public string pinNrbe { get; set; }
        public string protocolloTransazione { get; set; }
        public string dataInserimento { get; set; }
        public string codEsitoInserimento { get; set; }
        public string cognomeMedico { get; set; }
        public string nomeMedico { get; set; }
        [XmlElement(DataType="base64Binary")]
        public byte[] pdfPromemoria { get; set; }
        [XmlElement("comunicazione")]
        public comunicazioneType[] comunicazione { get; set; }
        [XmlElement("erroreRicetta")]
        public erroreRicettaType[] erroreRicetta { get; set; }
    }
}
