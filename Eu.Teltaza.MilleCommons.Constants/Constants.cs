namespace Eu.Teltaza.MilleCommons.Constants
{
    // The shared names of the gates (namespace Eu.Teltaza.MilleCommons.Constants, which only
    // 200's DEMAT_NORNEZA imports), written from that gate's use of them: keys of the regional
    // parameters the client hands over, names of the compiled stylesheets MilleUtils.GetXsl finds,
    // names of the SISS services (used in the request/response log file names) and the gate's
    // fixed reply texts. Where the twin gate in 170 spells a key out, the same text is used.

    /// <summary>Keys of the options among the regional parameters.</summary>
    public static class ConstKeyParam
    {
        public const string PrintTemplate = "PrintTemplate";
    }

    /// <summary>Keys of the regional parameters.</summary>
    public static class ConstKeyParamRegional
    {
        public const string AccessMode = "AccessMode";
        public const string CallTimeout = "CallTimeout";
        public const string ConfirmMessage = "promemiaRE";
        public const string DateFormat = "DateFormat";
        public const string PrintTemplateBarcodeTwoD = "flagSegnalazioneOttica";
        public const string SSN = "SSN";
        public const string UniqueIdentificationString = "aziendaCodicePuntamentoReturned";
        public const string UserFiscalCode = "ident_utente_codfisc";
        public const string XmlExternalIupCodiceAsl = "XmlExternalIupCodiceAsl";
        public const string XmlExternalIupDataGenerazioneMELSARIX = "XmlExternalIupDataGenerazioneMELSARIX";
        public const string XmlExternalIupDataProtocollo = "XmlExternalIupDataProtocollo";
        public const string XmlExternalIupDataProtocolloProva = "XmlExternalIupDataProtocolloProva";
        public const string XmlExternalIupNumeroProtocollo = "XmlExternalIupNumeroProtocollo";
    }

    /// <summary>Names of the gate's compiled stylesheets (host prescription to the SISS message).</summary>
    public static class MilleTransformValues
    {
        public const string MilleToPolaris = "MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_2019";
        public const string MilleToPolarisOld = "MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA";
        public const string MilleToPolarisTRBR = "MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_TRBR";
        public const string MilleToPolarisAnnullamento = "MW_PUBL_IMPEGNATIVA_to_DEMAT_NORNEZA_ANNULLAMENTO";
    }

    /// <summary>The SISS services the gate calls.</summary>
    public static class ServicesNames
    {
        public const string MDemat_SaveUpdate = "MDemat_SaveUpdate";
        public const string MDemat_CancelATerMessagePrescrizione = "MDemat_CancelATerMessagePrescrizione";
    }

    /// <summary>The gate's fixed texts for a call that fails and for a reply it cannot read.</summary>
    public static class MilleKeysValues
    {
        public const string ERROR_TIMEOUT_MESSAGE = "Timeout exception";
        public const string ERROR_WEB_EXCEPTION_MESSAGE = "Communication exception";
        public const string XMLERRORFORMAT = "Formato della risposta del server non riconosciuto";
    }
}
