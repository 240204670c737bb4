namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.MetadataReportOutcome(Requests.MetadataReportOutcomeRequestData)" />
    /// </summary>
    public class MetadataReportOutcomeResponseData : BaseResponseData
    {
    }
}
