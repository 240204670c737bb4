/*
 * Care plan view response holding the document as an XML string and as a PDF string.
 */
namespace RemoteServicesCommons.Responses.CarePlan
{
    public class CarePlanViewResponseData : BaseResponseData
    {
        public string XmlDocument { get; set; }
        public string PdfDocument { get; set; }
    }
}
