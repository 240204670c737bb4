/*
 * Fse status response with a read-consent flag and the DocumentIDPSS and RepositoryIDPSS strings.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class FseStatusResponseData : BaseResponseData
    {
        public bool ReadConsent { get; set; }
        public string DocumentIDPSS { get; set; }
        public string RepositoryIDPSS { get; set; }
    }
}
