namespace QuavoLio.WsInvioSms {
    // The rest of the InvioSms web reference that InvioSmsService.cs uses and does not hold.

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.regione.lazio.it/inviosms")]
    public enum tipoPrescrizione {
        F,
        P,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.laitspa.it/sanita/dto")]
    public enum messageLevel {
        INFO,
        WARNING,
        ERROR,
    }

    public delegate void invioNRECompletedEventHandler(object sender, invioNRECompletedEventArgs e);
}
