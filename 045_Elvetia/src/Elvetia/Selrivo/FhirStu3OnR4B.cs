// The flows were written for the FHIR STU3 SDK; only the R4B SDK is served. These members give the
// STU3 names the code uses over R4B: fields R4B dropped go into the R3-in-R4 cross-version
// extensions (http://hl7.org/fhir/3.0/StructureDefinition/extension-<path>), the others map to
// their R4B successors.
global using SimpleQuantity = Hl7.Fhir.Model.Quantity;
using System;
using System.Collections.Generic;
using System.Linq;
using Hl7.Fhir.Model;

namespace Elvetia.Selrivo
{
    public class ExplanationComponent
    {
        public List<CodeableConcept> Reason { get; set; }
        public List<CodeableConcept> ReasonNotGiven { get; set; }
    }

    public class PractitionerComponent
    {
        public ResourceReference Actor { get; set; }
        public CodeableConcept Role { get; set; }
    }

    public class VaccinationProtocolComponent
    {
        public List<CodeableConcept> TargetDisease { get; set; }
        public CodeableConcept DoseStatus { get; set; }
    }

    public static class FhirStu3OnR4B
    {
        private const string R3 = "http://hl7.org/fhir/3.0/StructureDefinition/extension-";

        extension(CarePlan.DetailComponent detail)
        {
            public CodeableConcept Category
            {
                get => detail.GetExtensionValue<CodeableConcept>(R3 + "CarePlan.activity.detail.category");
                set => detail.SetExtension(R3 + "CarePlan.activity.detail.category", value);
            }
        }

        extension(MessageHeader header)
        {
            public DateTimeOffset? Timestamp
            {
                get => header.GetExtensionValue<Instant>(R3 + "MessageHeader.timestamp")?.Value;
                set => header.SetExtension(R3 + "MessageHeader.timestamp", new Instant(value));
            }
        }

        extension(Observation observation)
        {
            public string Comment
            {
                get => observation.Note.FirstOrDefault()?.Text;
                set => observation.Note = value == null ? new List<Annotation>() : new List<Annotation> { new Annotation { Text = value } };
            }
        }

        extension(Immunization immunization)
        {
            public bool? NotGiven
            {
                get => immunization.Status == Immunization.ImmunizationStatusCodes.NotDone;
                set => immunization.Status = value == true ? Immunization.ImmunizationStatusCodes.NotDone : immunization.Status;
            }

            public string Date
            {
                get => immunization.DateElement?.Value;
                set => immunization.Occurrence = new FhirDateTime(value);
            }

            public FhirDateTime DateElement => immunization.Occurrence as FhirDateTime;

            public ExplanationComponent Explanation
            {
                get => new ExplanationComponent { Reason = immunization.ReasonCode, ReasonNotGiven = immunization.StatusReason == null ? new List<CodeableConcept>() : new List<CodeableConcept> { immunization.StatusReason } };
                set
                {
                    immunization.ReasonCode = value.Reason ?? new List<CodeableConcept>();
                    immunization.StatusReason = value.ReasonNotGiven?.FirstOrDefault();
                }
            }

            public List<PractitionerComponent> Practitioner
            {
                get => immunization.Performer.Select(p => new PractitionerComponent { Actor = p.Actor, Role = p.Function }).ToList();
                set => immunization.Performer = value.Select(p => new Immunization.PerformerComponent { Actor = p.Actor, Function = p.Role }).ToList();
            }

            public List<VaccinationProtocolComponent> VaccinationProtocol
            {
                get => immunization.ProtocolApplied.Select(p => new VaccinationProtocolComponent { TargetDisease = p.TargetDisease, DoseStatus = p.GetExtensionValue<CodeableConcept>(R3 + "Immunization.vaccinationProtocol.doseStatus") }).ToList();
                set => immunization.ProtocolApplied = value.Select(p =>
                {
                    var applied = new Immunization.ProtocolAppliedComponent { TargetDisease = p.TargetDisease };
                    applied.SetExtension(R3 + "Immunization.vaccinationProtocol.doseStatus", p.DoseStatus);
                    return applied;
                }).ToList();
            }
        }

        /// <summary>STU3's ToDateTimeOffset(): a value without an offset is read as local time.</summary>
        public static DateTimeOffset ToDateTimeOffset(this FhirDateTime value)
        {
            return value.ToDateTimeOffset(TimeZoneInfo.Local.GetUtcOffset(DateTime.Now));
        }
    }
}
