/*
 * Builds AnagPatient models from several sources: commons IPatient beans, BRINORIA assistito
 * responses, movement records or plain values. It also compares two patients field by field. Every
 * mapper creates a fresh AnagPatient, hands ASL construction to AslUtils and hands exemption
 * conversion to ExemptionUtils. All methods are static and share no state, so they can be called
 * in any order. AreEqual uses AslUtils.AreEqual for the two ASL fields and value equality for the
 * nullable dates.
 */
using Eu.Teltaza.MilleCommons.Beans;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Responses.Anag;
using System;
using Asl = RemoteServicesCommons.Models.Asl;

namespace PatientServer.Utils
{
    public class AnagPatientUtils
    {
        

        /// <summary>
        /// Copies names, fiscal code and both ASLs. A null ASL on the source stays null and is
        /// never passed to AslUtils.MapFromCommos, which reads its properties. The three
        /// practitioner and SSN dates are copied only when the patient also implements
        /// IPatientFull; otherwise they keep AnagPatient's defaults.
        /// </summary>
        public static AnagPatient MapFromCommons(IPatient patient)
        {
            var result = new AnagPatient
            {
                Surname = patient.Cognome,
                Name = patient.Nome,
                FiscalCode = patient.CodiceFiscale,
                BelongingAsl = patient.AslAppartenenza == null ? null : AslUtils.MapFromCommos(patient.AslAppartenenza),
                AssistanceAsl = patient.AslAssistenza == null ? null : AslUtils.MapFromCommos(patient.AslAssistenza),
            };
            if (patient is IPatientFull)
            {
                var full = patient as IPatientFull;
                result.PractitionerChoiceDate = full.DataSceltaMMG;
                result.PractitionerRevocationDate = full.DataRevocaMMG;
                result.SSNAssistanceEndDate = full.DataFineAssistenzaSSN;
            }
            return result;
        }

        /// <summary>
        /// The assistance ASL always gets the fixed code and region "020", matching the key under
        /// which BRINORIAErrorMapper is registered. Only the domicile territory comes from the response.
        /// </summary>
        public static AnagPatient MapFromAssistitoResponse(AssistitoResponseData assistitoResponse)
        {
            var result = new AnagPatient
            {
                Mpi = assistitoResponse.AssistitoCentraleId,
                Name = assistitoResponse.Nome,
                Surname = assistitoResponse.Cognome,
                Gender = assistitoResponse.Sesso,
                FiscalCode = assistitoResponse.CodiceFiscale,
                PractitionerCode = assistitoResponse.MedicoBaseCodiceRegionale,
                HealthCode = assistitoResponse.DocumentoSanitario,
                AssistanceAsl = AslUtils.BuildAsl("101", "020", null, null, assistitoResponse.DomicilioTerritorio),
                BirthDate = assistitoResponse.NascitaData,
                BirthCity = assistitoResponse.NascitaDescrizione,
                BirthCityCode = assistitoResponse.NascitaIstat,
                BirthDistrict = assistitoResponse.NascitaProvinciaSigla
            };

            // Both addresses are added even when every domicile or residence field in the response
            // is null, and DisplayName repeats the city description.
            Address domicile = new Address
            {
                AddressType= AddressType.DOMICILE,
                IstatCode = assistitoResponse.DomicilioIstat,
                City = assistitoResponse.DomicilioDescrizione,
                District= assistitoResponse.DomicilioProvinciaSigla,
                DisplayName= assistitoResponse.DomicilioDescrizione,
                PostalCode= assistitoResponse.DomicilioCap,
                Street= assistitoResponse.DomicilioIndirizzo
            };

            Address residence = new Address
            {
                AddressType = AddressType.RESIDENCE,
                IstatCode = assistitoResponse.ResidenzaIstat,
                City = assistitoResponse.ResidenzaDescrizione,
                District = assistitoResponse.ResidenzaProvinciaSigla,
                DisplayName = assistitoResponse.ResidenzaDescrizione,
                PostalCode = assistitoResponse.ResidenzaCap,
                Street = assistitoResponse.ResidenzaIndirizzo
            };

            // Addresses, ContactPoints and Exemptions are used without being created here, so a
            // new AnagPatient must already hold non-null collections.
            result.Addresses.Add(domicile);
            result.Addresses.Add(residence);

            // The primary number is tagged MOBILE and the secondary one HOME. Each is added only
            // when non-empty, so the result has zero, one or two contact points.
            if (!string.IsNullOrEmpty(assistitoResponse.RecapitoTelefonico))
            {
                var contactPoint = new ContactPoint
                {
                    Value = assistitoResponse.RecapitoTelefonico,
                    Type = ContactPointType.TELEPHONE,
                    Use = ContactPointUse.MOBILE
                };
                result.ContactPoints.Add(contactPoint);
            }

            if (!string.IsNullOrEmpty(assistitoResponse.RecapitoTelefonicoSecondario))
            {
                var contactPoint = new ContactPoint
                {
                    Value = assistitoResponse.RecapitoTelefonicoSecondario,
                    Type = ContactPointType.TELEPHONE,
                    Use = ContactPointUse.HOME
                };
                result.ContactPoints.Add(contactPoint);
            }
            // Only the Esenzioni container is null-checked, and its Esenzione collection is
            // iterated directly. Each entry is split by ExemptionUtils.MapFromBRINORIAExemption
            // into a national code and condition codes.
            if (assistitoResponse.Esenzioni != null)
            {
                foreach (var exemption in assistitoResponse.Esenzioni.Esenzione)
                {
                    result.Exemptions.Add(ExemptionUtils.MapFromBRINORIAExemption(exemption));
                }
            }

            return result;
        }

        public static AnagPatient MapFromMovimento(Movimento movimento)
        {
            // Mpi takes the central id and Mba the local AssistitoId. The assistance ASL has the
            // fixed code and region but a null district, whereas the assistito mapping fills the
            // district from DomicilioTerritorio.
            var result = new AnagPatient
            {
                Mpi = movimento.AssistitoCentraleId,
                Mba = movimento.AssistitoId,
                Name = movimento.Nome,
                Surname = movimento.Cognome,
                BirthDate = movimento.NascitaData,
                FiscalCode = movimento.CodiceFiscale,
                AssistanceAsl = AslUtils.BuildAsl("101", "020", null, null, null),
                PractitionerChoiceDate = movimento.DataScelta,
                PractitionerRevocationDate = movimento.DataRevoca,
                SSNAssistanceEndDate = movimento.DataScadenza
            };

            // A Motivo of "decesso" in any letter case marks a death, and the revocation date
            // becomes the decease date. Motivo must be non-null here, and in the death case
            // DataRevoca must have a value, or Value throws InvalidOperationException.
            if (movimento.Motivo.Equals("decesso", StringComparison.OrdinalIgnoreCase))
            {
                result.DeceaseDate = movimento.DataRevoca.Value;
            }
            return result;
        }

        /// <summary>
        /// Minimal patient carrying only the two identity keys; every other field keeps its
        /// default.
        /// </summary>
        public static AnagPatient BuildAnagPatient(string mpi, string fiscalCode)
        {
            var result = new AnagPatient
            {
                Mpi = mpi,
                FiscalCode = fiscalCode,
            };
            return result;
        }

        /// <summary>
        /// Fills exactly the fields MapFromCommons sets, from explicit values instead of a bean,
        /// and leaves Mpi unset.
        /// </summary>
        public static AnagPatient BuildAnagPatient(string surname, string name, string fiscalCode, Asl belongingAsl, Asl assistanceAsl, DateTime? practitionerChoiceDate, DateTime? practitionerRevocationDate, DateTime? ssnAssistanceEndDate)
        {
            var result = new AnagPatient
            {
                Surname = surname,
                Name = name,
                FiscalCode = fiscalCode,
                BelongingAsl = belongingAsl,
                AssistanceAsl = assistanceAsl,
                PractitionerChoiceDate = practitionerChoiceDate,
                PractitionerRevocationDate = practitionerRevocationDate,
                SSNAssistanceEndDate = ssnAssistanceEndDate
            };
            return result;
        }


        /// <summary>
        /// Compares only the eight fields that MapFromCommons and the eight-argument
        /// BuildAnagPatient fill. Mpi, gender, addresses, contacts and exemptions are ignored, so
        /// two patients that differ only in those fields count as equal. String comparison is
        /// ordinal and case-sensitive, two nulls match, and neither argument may be null.
        /// </summary>
        public static bool AreEqual(AnagPatient obj1, AnagPatient obj2)
        {
            return string.Equals(obj1.Surname, obj2.Surname) &&
                    string.Equals(obj1.Name, obj2.Name) &&
                    string.Equals(obj1.FiscalCode, obj2.FiscalCode) &&
                    AslUtils.AreEqual(obj1.BelongingAsl, obj2.BelongingAsl) &&
                    AslUtils.AreEqual(obj1.AssistanceAsl, obj2.AssistanceAsl) &&
                    Equals(obj1.PractitionerChoiceDate, obj2.PractitionerChoiceDate) &&
                    Equals(obj1.PractitionerRevocationDate, obj2.PractitionerRevocationDate) &&
                    Equals(obj1.SSNAssistanceEndDate, obj2.SSNAssistanceEndDate);
        }
    }
}
