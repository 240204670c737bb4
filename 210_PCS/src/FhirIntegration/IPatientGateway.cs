/*
 * Declares an internal contract whose members take and return Hl7.Fhir model types such as Bundle,
 * CarePlan and ProcedureRequest, with generic Read, Update and Search members constrained to
 * Resource; it holds no state and fixes no order of calls.
 */
using Hl7.Fhir.Model;
using Hl7.Fhir.Rest;
using System;
using System.Collections.Generic;
using PCS.JSON;
using PCS.Interfaces;

namespace FhirIntegration
{
	internal interface IPatientGateway
	{
		void OpenBrowserContext(string p0, bool p1, bool p2);
		bool SendPatient(string patientId);
		Bundle PullFromServer(string p0);
		string Subscribe(Subscribe p0, string p1);
		TResource Read<TResource>(string location, Bundle bundle, string endpointFHIR) where TResource : Resource;
		TResource Update<TResource>(TResource resource, Bundle bundle) where TResource : Resource;

		bool DoNotPerform(ProcedureRequest p0, Bundle p1, bool p2, string p3);
		/// <summary>
		/// Search is generic in TResource yet returns a plain Bundle, so callers must pick the
		/// matching entries out of it themselves.
		/// </summary>
		Bundle Search<TResource>(SearchParams criteria, string endpointFHIR) where TResource : Resource;
		Dictionary<string, string> GetPatientsFiscalCode(List<CarePlan> p0);
		void SendQuestionnaire(string p0, string p1, List<Tuple<string, string>> p2, List<Tuple<string, string>> p3, bool? p4, int? p5, int? p6, int? p7);
        
        bool SendPrescription(Dictionary<string, ReturningValues> p0);
	}
}
