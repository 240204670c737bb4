using Eu.Teltaza.MilleCommons.Beans;

namespace Elvetia.NORVATEC.Gate
{
    // Added: the two steps Eu.Teltaza.MilleDemat.DEMAT_BASE asks for. The gate reads the service's
    // replies inside the GarroRex send and cancel calls, so a reply passes through as MELSARIX's does.
    public partial class DEMAT_DOGE
    {
        protected override ServerResponseStatusType ProcessPrescriptionResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = xmlServerResponse;
            notifyMessage = internalMessage = string.Empty;
            return ServerResponseStatusType.OK;
        }

        protected override ServerResponseStatusType ProcessCancellationResponse(string xmlServerResponse, out string xmlInternalResponse, out string notifyMessage, out string internalMessage)
        {
            xmlInternalResponse = xmlServerResponse;
            notifyMessage = internalMessage = string.Empty;
            return ServerResponseStatusType.OK;
        }
    }
}
