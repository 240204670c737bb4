/*
 * Response wrapping a single DocumentInfo model for digital document info.
 */
using RemoteServicesCommons.Models.FSEINI;

namespace RemoteServicesCommons.Responses.FSEINI
{
    public class DigitalDocumentInfoResponseData : BaseResponseData
    {
        public DocumentInfo DocumentInfo { get; set; }
    }
}
