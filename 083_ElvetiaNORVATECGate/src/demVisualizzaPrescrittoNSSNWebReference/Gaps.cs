// Pieces of the NORLEBEX white-prescription view proxy that the generated files use but do not
// hold (written from their callers, in the generated files' form).
namespace Elvetia.NORVATEC.Gate.demVisualizzaPrescrittoNSSNWebReference {
    using System.Xml.Serialization;

    public delegate void CallvisualizzaPrescrittoRicettaBiancaCompletedEventHandler(object sender, CallvisualizzaPrescrittoRicettaBiancaCompletedEventArgs e);

    [XmlType(Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public enum nonSostType {
        [XmlEnum("0")] Item0,
        [XmlEnum("1")] Item1,
    }

    [XmlType(Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public enum codMotivazNonSostType {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
        [XmlEnum("4")] Item4,
    }

    [XmlType(Namespace="http://tipodativisualizzaprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    public enum tdlType {
        S,
        N,
    }
}
namespace Elvetia.NORVATEC.Gate.demVisualizzaPrescrittoWebReference {

    public delegate void VisualizzaPrescrittoCompletedEventHandler(object sender, VisualizzaPrescrittoCompletedEventArgs e);
}
