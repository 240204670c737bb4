using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleDemat.ePrescriptionService;

namespace Eu.Teltaza.MilleDemat
{
    // What DEMAT_TOSCANA's pieces call under names none of them declares, joined to the piece that
    // does the work (the pieces come from different versions of the gate).
    public partial class DEMAT_TOSCANA : DEMAT_BASE
    {
        // The client certificate the calls attach.
        private X509Certificate clientCertificateForWS => certificatoMdWebService;

        // Obfuscated member (a text put in the sender's software name): decoded nowhere, empty.
        private static string YMN6EAQB4 => string.Empty;

        private bool LoadClientCertificate() => find_certificate_from_fiscal_code();
        private bool BoolDemat() => find_certificate_from_fiscal_code();
        private bool IsRemoteSignatureEnabled() => find_certificate_from_fiscal_code();

        private RCMR_IN000002UV02 CreateERicetta(string xmlExternalPrescription, out string subject) => createMessageQueryHeader(xmlExternalPrescription, out subject);
        private RCMR_IN000002UV02 ParseExternalXMLPrescription(string xmlExternalPrescription, out string subject) => createMessageQueryHeader(xmlExternalPrescription, out subject);

        private RCMR_IN000023UV02 getXmlAnnullamentoPrescrizione(string cfmedico, string nre, string utente, bool test) => generateMDRequest(nre, utente, cfmedico, test);

        private List<ErroreInvio> EstraiErroriInvio(string response) => GetMessaggiDiErrore(response);

        /// <summary>Posts the salvaAnnullamentoCitt request to the cancellation-PDF service.</summary>
        private ServerResponseStatusType SaveAnnullamentoLocal(string accountId, string annullamentoId, string tipoAnnullamento, int timeout,
            out string printOutputPostValue, out string pdfLink, out string error, string printUrl)
        {
            pdfLink = string.Empty;
            return Send_STANDARD(printUrl, SaveAnnullamentoTOS(annullamentoId, tipoAnnullamento, accountId), "text/xml; charset=utf-8", timeout,
                out printOutputPostValue, out _, out error, null);
        }

        /// <summary>OK when the service's reply carries no svr:Messaggio; else the first message's text.</summary>
        private ServerResponseStatusType BuildRisposteSvr(string printOutputPostValue, out string pdfLink, out string error)
        {
            pdfLink = string.Empty;
            List<ErroreInvio> errors = GetMessaggiDiErrore(printOutputPostValue);
            error = errors.Count == 0 ? string.Empty : errors[0].Codice + " - " + errors[0].Descrizione;
            return errors.Count == 0 ? ServerResponseStatusType.OK : ServerResponseStatusType.ERROR;
        }

        // The two steps DEMAT_BASE asks for. The gate reads its replies inside the send and cancel
        // calls; a prescription reply in text form goes through the string-based HL7v3 parser, a
        // cancellation reply passes through as MELSARIX's does.
        protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = xmlServerResponse;
            return ParseResponseMessageElettronico(xmlServerResponse, out notifyMessage, out internalMessage);
        }

        protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = xmlServerResponse;
            notifyMessage = internalMessage = string.Empty;
            return ServerResponseStatusType.OK;
        }
    }

    /// <summary>Texts and switches the Tuscany gate logs with.</summary>
    internal static class MilleBase
    {
        public const string SI = "S";
        public const string OK = "OK";
        public const string ERROR = "ERROR";
        public const string TEXT_XML = "text/xml";
        public const string WS_DEMAT_REQUEST = "WS DEMAT REQUEST";
        public const string TRANSMISSION_ERROR = "TRANSMISSION_ERROR";
        public const string UNSECURE_TRANSMISSION_ERROR = "UNSECURE_TRANSMISSION";
        public const string UNSECURE_TRANSMISSION_ERROR_MESSAGE = "Trasmissione non sicura: manca il token o il certificato client.";
    }

    /// <summary>Test switch: "S" lets a recorded reply stand in for the service (none is recorded).</summary>
    internal static class MilleFactory
    {
        public static string INJECT_RESPONSE_DEMAT = string.Empty;
    }

    internal static class EsitoTrasmissione
    {
        public const string TRASMISSIONE_CONCLUSA = "TRASMISSIONE_CONCLUSA";
    }

    internal static class ErrorCode
    {
        public const string E_GENERICERROR = "E_GENERICERROR";
    }

    internal static class ErrorMessage
    {
        public const string E_CLIENT_CERTIFICATE_MANDATORY_INTERNAL = "Certificato client obbligatorio in assenza di token.";
    }

    /// <summary>The namespace of the cancellation-PDF service's replies (svr:Messaggio).</summary>
    internal static class NS_SVR
    {
        public const string prefix = "svr";
        public const string xmlns = "http://cxf.ws.web.asip.it/";
    }

    internal static class STATUS
    {
        public const ServerResponseStatusType OK = ServerResponseStatusType.OK;
        public const ServerResponseStatusType PENDING = ServerResponseStatusType.Pending;
    }
}
