namespace Plugin_Invio_DORDENEX.Properties
{
    /// <summary>
    /// The plug-in's text resources (not in the repo), written from doEstraiDatiThales: InvioFiles is the
    /// send description ({0} sender, {1} recipient, {2}/{3} creation date, {4} region, {5} doctor, {6} tax code,
    /// {7} e-mail, {8} the attachment list), Allegato one attachment entry ({0} file name).
    /// </summary>
    internal static class Resources
    {
        internal static string InvioFiles
        {
            get
            {
                return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<Invio>\r\n  <Mittente>{0}</Mittente>\r\n  <Destinatario>{1}</Destinatario>\r\n"
                    + "  <DataCreazione>{2}</DataCreazione>\r\n  <DataInvio>{3}</DataInvio>\r\n  <Regione>{4}</Regione>\r\n  <Medico>{5}</Medico>\r\n"
                    + "  <CodiceFiscale>{6}</CodiceFiscale>\r\n  <Email>{7}</Email>\r\n  <Allegati>\r\n{8}  </Allegati>\r\n</Invio>\r\n";
            }
        }

        internal static string Allegato
        {
            get { return "    <Allegato>{0}</Allegato>\r\n"; }
        }
    }
}
