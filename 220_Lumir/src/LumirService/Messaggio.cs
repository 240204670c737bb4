// The message types of the LUMIR datatypes schema (http://www.intemaweb.com/lumir/datatypes) that the proxy
// (Service.cs) and Servizi use; the generated types file is not in the part. Only the members the callers set
// and the reply carries.
namespace Lumir
{
    using System;
    using System.Xml.Serialization;

    [XmlType(Namespace = Messaggio.Ns)]
    public class Messaggio
    {
        public const string Ns = "http://www.intemaweb.com/lumir/datatypes";

        public Intestazione_Type Intestazione { get; set; }

        [XmlElement("Pubblicazione", typeof(Pubblicazione_Type))]
        public object Item { get; set; }

        public string CodiceEsito { get; set; }

        public string MessaggioEsito { get; set; }

        [XmlAttribute]
        public string version { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class Intestazione_Type
    {
        public InfoNodo_Type InfoMittente { get; set; }
        public DateTime DataOraInvio { get; set; }
        public string Assistito { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class InfoNodo_Type
    {
        public Autore_Type Autore { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class Autore_Type
    {
        public string CodiceFiscale { get; set; }
        public string Nome { get; set; }
        public string Cognome { get; set; }
        public string CodiceRegionale { get; set; }
        public TipoMedico_Type TipoMedico { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public enum TipoMedico_Type
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class Pubblicazione_Type
    {
        public DocumentoDiContesto_Type DocumentoDiContesto { get; set; }

        [XmlElement("AllegatoHL7")]
        public AllegatoHL7_Type[] AllegatiHL7 { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class DocumentoDiContesto_Type
    {
        [XmlElement("SceltaEventi", typeof(SceltaEventi_Type))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class SceltaEventi_Type
    {
        [XmlElement("Evento", typeof(Evento_Type))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class Evento_Type
    {
        public string IdContatto { get; set; }
        public TipoEvento_Type TipoEvento { get; set; }
        public DateTime DataOraEvento { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public enum TipoEvento_Type
    {
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class AllegatoHL7_Type
    {
        public HL7ID_Type HL7ID { get; set; }
        public HL7Code_Type HL7Code { get; set; }
        [XmlElement(DataType = "base64Binary")]
        public byte[] HL7CDADoc { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class HL7ID_Type
    {
        [XmlAttribute] public string root { get; set; }
        [XmlAttribute] public string extension { get; set; }
    }

    [XmlType(Namespace = Messaggio.Ns)]
    public class HL7Code_Type
    {
        [XmlAttribute] public string code { get; set; }
        [XmlAttribute] public string description { get; set; }
    }
}

namespace Lumir.LumirService
{
    using System.Xml.Serialization;

    // The rest of the proxy that the generated file leaves to its kin: the password of the UsernameToken header
    // and the completion types of SetEventAsync.
    [XmlRoot("Password", Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd")]
    public class PasswordHeaderElement
    {
        [XmlAttribute]
        public string Type = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText";

        [XmlText]
        public string Password { get; set; }
    }

    public delegate void SetEventCompletedEventHandler(object sender, SetEventCompletedEventArgs e);

    public class SetEventCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal SetEventCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Messaggio Messaggio
        {
            get { RaiseExceptionIfNecessary(); return (Messaggio)results[0]; }
        }
    }
}
