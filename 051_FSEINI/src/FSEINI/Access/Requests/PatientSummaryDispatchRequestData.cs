using FSEINI.PatientSummaryGenerator.Models;
using RemoteServicesCommons.Models;

namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta atti a preparare l'anteprima del Profilo Sanitario Sintetico 2
    /// </summary>
    public class PatientSummaryDispatchRequestData : PatientSummaryPreviewRequestData
    {
    }
}
