/*
 * Internal contract for a gateway to a FHIR server, built on Hl7.Fhir model types. Callers read,
 * update and search typed resources, pull Bundles, subscribe, and send patient, questionnaire and
 * prescription data through one implementation.
 */
using Hl7.Fhir.Model;
using PCS.Interfaces;
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace FhirIntegration
{
    internal interface IFhirGateway
    {
        void OpenBrowserContext(string patientId, bool openNewTab, bool closeCurrDocument);

        bool SendPatient(string patientId);

        Bundle PullFromServer(string location);

        string Subscribe(PCS.JSON.Subscribe subscribe, string endpointFHIR);

        /// <summary>
        /// Works for any Resource subtype; the Bundle and endpoint arguments default to null, so a
        /// caller may pass only a location.
        /// </summary>
        TResource Read<TResource>(string location, Bundle bundle = null, string endpointFHIR = null) where TResource : Resource;

        TResource Update<TResource>(TResource resource, Bundle bundle)
        where TResource : Resource;

        bool DoNotPerform(ServiceRequest request, Bundle bundle, bool microEpr, string endpointFHIR);

        /// <summary>
        /// Returns the matches as a Bundle rather than as a typed list.
        /// </summary>
        Bundle Search<TResource>(Hl7.Fhir.Rest.SearchParams criteria, string endpointFHIR = null) where TResource : Resource;

        Dictionary<string, string> GetPatientsFiscalCode(List<CarePlan> carePlans);

        void SendQuestionnaire(string patientId, string questionnaireResponse, List<Tuple<string, string>> fatfata, List<Tuple<string, string>> rifvar, bool? senzausc, int? ingresso, int? dimissione, int? destDimissione);

        bool SendPrescription(Dictionary<string, ReturningValues> recipeDic);
}
}
