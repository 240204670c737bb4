// Missing from the part: the gateway's constants that X1V1GatewayUtils reads as X1V1.X1V1Gateway.* (region codes,
// MIME types of the attachments, the names of the gateway's web services). Internal, so that inside the
// X1V1 assembly the name X1V1Gateway still means the namespace of the connection gateway.
namespace X1V1
{
    internal static class X1V1Gateway
    {
        // Region codes as the host passes them (e.g. "EMILIA-ROMAGNA")
        internal const string RegionCodeCalabria = "CALABRIA";
        internal const string RegionCodeLazio = "LAZIO";
        internal const string RegionCodeCyvinia = "CYVINIA";

        // MIME types of the document attachment
        internal const string PdfMimeType = "application/pdf";
        internal const string XmlMimeType = "text/xml";
        internal const string TxtMimeType = "text/plain";
        internal const string SvrMimeType = "application/x-svr";

        // Web services of the gateway, appended to the web-service endpoint base
        internal const string XDsbRepositoryService = "XdsbRepository";
        internal const string XDSRegistryService = "XdsbRegistry";
        internal const string XdsbImagingDocumentSourceService = "XdsbImagingDocumentSource";
        internal const string XdsbDsubBrokerServices = "DsubBroker";
        internal const string XdsbDsubConsumerServices = "DsubConsumer";
        internal const string XdsbDsubConsumerService = "DsubConsumerService";
        // Call code of the retrieve through the initiating gateway
        internal const string XDSRetrieveInitiatingGatewaySetService = "XDSRetrieveInitiatingGatewaySet";
    }
}
