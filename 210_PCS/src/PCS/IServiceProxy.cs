/*
 * Declares the calls made to a FHIR server through the Hl7.Fhir model types: opening a browser
 * context, sending patients, questionnaires and prescriptions, subscribing, and reading, updating
 * and searching resources.
 */
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using PCS.Interfaces;
using PCS.JSON;
using System.Collections.Generic;

namespace PCS
{
    interface IServiceProxy
    {
        void OpenBrowserContext(string documento, bool base64Token, bool dfour);
        bool SendPatient(string patientId);
        Bundle PullFromServer(string parameters);
        string Subscribe(Subscribe subscribe, string senderId);
        /// <summary>
        /// Read, Update and Search are generic over any FHIR Resource type, so one member serves
        /// every resource kind.
        /// </summary>
        TResource Read<TResource>(string location, Bundle bundle, string endpointFHIR) where TResource : Resource;
        TResource Update<TResource>(TResource resource, Bundle bundle) where TResource : Resource;
        bool DoNotPerform(ProcedureRequest resource, Bundle bundle, bool doNotPerform, string annotation);
        Bundle Search<TResource>(SearchParams criteria, string endpointFHIR) where TResource : Resource;
        Dictionary<string, string> GetPatientsFiscalCode(List<Hl7.Fhir.Model.CarePlan> carePlans);
        /// <summary>
        /// Nullable values let alcohol, BMI, weight and height be left unset rather than sent as
        /// zero.
        /// </summary>
        void SendQuestionnaire(string cfMedico, string cfPaziente, List<System.Tuple<string, string>> bisogni, List<System.Tuple<string, string>> icd9, bool? alcohol, int? bmi, int? peso, int? altezza);
        bool SendPrescription(Dictionary<string, ReturningValues> procedures);
    }
}
