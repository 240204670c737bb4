using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Eu.Teltaza.MilleCommons.Beans;
using Hl7.Fhir.Model;
using Hl7.Fhir.Serialization;
using FhirManager = Eu.Teltaza.MilleCommons.FhirManager.FhirManager;
using Patient = Hl7.Fhir.Model.Patient;
using Practitioner = Eu.Teltaza.MilleCommons.Beans.Practitioner;

namespace Eu.Teltaza.MillePatients
{
    /// <summary>
    /// The VENETO list of the doctor's patients (GetMyPatients, GetMyNewPatients): a FHIR search of
    /// the Patients whose general practitioner is the doctor, made with the SAML token the caller got
    /// for the address (through FhirManager, as Selrivo's FhirService asks it for the regional ids).
    /// </summary>
    public class VenetoPatientsHandler : PatientsHandler
    {
        private const string CodiceFiscaleSystem = "urn:oid:2.16.840.1.113883.2.9.4.3.2";
        private const string IdRegionaleSystem = "urn:oid:2.16.840.1.113883.2.9.2.50.4.1.2";

        public override List<PatientFull> GetPatientList(Practitioner practitioner, ICredentials cred, X509Certificate2 authCert, int timeout, string forcedEndpoint, string forcedResponseForDebug, string tokenSAML)
        {
            Bundle bundle = !string.IsNullOrEmpty(forcedResponseForDebug) ? new FhirJsonParser().Parse<Bundle>(forcedResponseForDebug)
                : FhirManager.FhirServiceSearchCore(string.IsNullOrEmpty(forcedEndpoint) ? "https://fhir-gateway.example/getMyPatients" : forcedEndpoint, typeof(Patient),
                    new[] { "general-practitioner.identifier=" + CodiceFiscaleSystem + "|" + practitioner.CodiceFiscale }, tokenSAML, authCert, timeout > 0 ? timeout : 30000,
                    (s, l, n) => DelegateLogFunction?.Invoke(s, l, n, null), DelegateLogFileFunction);
            return bundle.Entry.Select(e => e.Resource).OfType<Patient>().Select(p =>
            {
                var name = p.Name.FirstOrDefault();
                var address = p.Address.FirstOrDefault(a => a.Use == Address.AddressUse.Home) ?? p.Address.FirstOrDefault();
                string idRegionale = p.Identifier.FirstOrDefault(i => i.System == IdRegionaleSystem)?.Value;
                return new PatientFull
                {
                    AssistitoSsn = "true",
                    CodiceFiscale = p.Identifier.FirstOrDefault(i => i.System == CodiceFiscaleSystem)?.Value,
                    Cognome = name?.Family?.ToUpper(),
                    Nome = name?.Given.FirstOrDefault()?.ToUpper(),
                    Sesso = p.Gender == AdministrativeGender.Male ? Sesso.M : p.Gender == AdministrativeGender.Female ? Sesso.F : (Sesso?)null,
                    NascitaData = Day(p.BirthDate),
                    DecessoData = Day((p.Deceased as FhirDateTime)?.Value),
                    Residenza = address == null ? null : new Indirizzo
                    {
                        Comune = new Comune { Nome = address.City, Cap = address.PostalCode, Provincia = address.District },
                        Via = address.Line.FirstOrDefault(), Cap = address.PostalCode, Provincia = address.District
                    },
                    Telefono = p.Telecom.FirstOrDefault(t => t.System == ContactPoint.ContactPointSystem.Phone)?.Value,
                    Email = p.Telecom.FirstOrDefault(t => t.System == ContactPoint.ContactPointSystem.Email)?.Value,
                    // The regional id, kept as Selrivo keeps it (identificativo_privato "VENETO").
                    IdAnagraficoDiProgetto = idRegionale == null ? (KeyValuePair<string, string>?)null : new KeyValuePair<string, string>("VENETO", idRegionale)
                };
            }).ToList();
        }

        private static DateTime? Day(string value)
        {
            DateTime day;
            return value != null && value.Length >= 10 && DateTime.TryParseExact(value.Substring(0, 10), "yyyy-MM-dd", null, System.Globalization.DateTimeStyles.None, out day) ? day : (DateTime?)null;
        }

        /// <summary>No VENETO exemption list is in the code (nothing asks for one).</summary>
        public override List<ExemptionOnPatient> GetExemptionList(Practitioner practitioner, ICredentials cred, X509Certificate2 authCert, int timeout, string forcedEndpoint, string forcedResponseForDebug, string tokenSAML)
        {
            throw new NotSupportedException("Nessun servizio regionale VENETO per l'elenco delle esenzioni");
        }
    }
}
