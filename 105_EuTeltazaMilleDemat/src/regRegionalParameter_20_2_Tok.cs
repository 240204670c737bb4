namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// The resource strings of DEMAT_GALVEVIA (its resource table is not in the repo), written from
    /// their names and use: JSON/HTTP labels and formats, the key of the regional parameter holding
    /// the service token, the resource names of the two embedded signing certificates.
    /// Not in the code and left empty: the production addresses of the region's services (the
    /// gate reaches the service only through the OPZIONE_GALVEVIA_urltest_* / view URL it is
    /// given) and the password of the embedded certificates, which are not in the repo either.
    /// </summary>
    internal static class regRegionalParameter_20_2_Tok
    {
        internal const string invio_demat_non_ssn_new = "";
        internal const string AnnullaNrbeSSN = "";
        internal const string postUrlSsn = "";
        internal const string ca_emulato_dc3DBNh2jHDCTTqD3 = "";

        internal const string DemNrbe_GetToken_Url = "DemNrbe_GetToken_Url";
        internal const string token_jwt = "Bearer";
        internal const string Signature = "Signature";
        internal const string application_json = "application/json";
        internal const string SHA256 = "SHA256";
        internal const string apierror = "apierror";
        internal const string E = "E";
        internal const string C = "C";
        internal const string L = "L";
        // codASLAo in the national form: region code (150) followed by the ASL code.
        internal const string asl = "150";
        internal const string yyyyMMdd = "yyyyMMdd";
        internal const string trattino = "-";
        internal const string Virgola = ",";
        internal const string Duepunti_carattere_spazio = ": ";
        internal const string Corpo = "Body:";
        internal const string InvoiceTypologyRequestExt = "Request:";
        internal const string InvoiceTypologyResponseExt = "Response:";
        internal const string Method_0_2 = "{0} {1}";
        internal const string StatusCode_0 = "StatusCode: {0}";
        internal const string DemPrescrittoRicettaBianca = "DemPrescrittoRicettaBianca";
        internal const string Eu_Teltaza_MilleDemat_DEMAT_ = "Eu.Teltaza.MilleDemat.DEMAT_";
        internal const string ca_emulato_dc3DBNh2jHDCTTqD3__pfx = "ca_emulato_dc3DBNh2jHDCTTqD3.pfx";
        internal const string ca_emulato_dQwzOmEWLjK2JwN__pfx = "ca_emulato_dQwzOmEWLjK2JwN.pfx";
        internal const string Non_e_stato_possibile_estrarre_il_certificato_per_la_firma_dell_header = "Non è stato possibile estrarre il certificato per la firma dell'header";
        internal const string Non_e_stato_possibile_estrarre_la_chiave_privata_del_certificato = "Non è stato possibile estrarre la chiave privata del certificato";
    }
}
