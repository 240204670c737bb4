/*
 * Extends the shared patient model with ASL assignments, practitioner and assistance dates, and
 * central and local identifiers. Five constructors build it: two from explicit values, one from a
 * library patient bean, one from a movement entry and one from a full XML patient record. Fields a
 * constructor does not set stay at their defaults. Exemptions, addresses and contact points go
 * into collections inherited from the base model. Equality covers names, fiscal code, both ASLs
 * and the three dates, but not identifiers, addresses or exemptions.
 */
using System;
using Eu.Teltaza.MilleCommons.Beans;
using PatientServer.Entities.BRINORIA;

namespace PatientServer.Entities
{
    public class Patient : RemoteServicesCommons.Models.Patient
    {

        public Asl BelongingAsl { get; private set; }
        public Asl AssistanceAsl { get; private set; }
        public DateTime? PractitionerChoiceDate { get; set; }
        public DateTime? PractitionerRevocationDate { get; set; }
        /// <summary>
        /// Central identifier, set from AssistitoCentraleId by the XML-based constructors or from
        /// the first argument of the two-string constructor.
        /// </summary>
        public string Mpi { get; private set; }
        /// <summary>
        /// Set only from Movimento.AssistitoId; null for every other constructor.
        /// </summary>
        public string Mba { get; private set; }
        public DateTime? SSNAssistanceEndDate { get; set; }
        /// <summary>
        /// Set only from the full record's MedicoBaseCodiceRegionale.
        /// </summary>
        public string PractitionerCode { get; private set; }
        /// <summary>
        /// Set only from the full record's DocumentoSanitario.
        /// </summary>
        public string HealthCode { get; private set; }

        /// <summary>
        /// Minimal patient carrying only an Mpi and a fiscal code; the ASLs and dates stay null.
        /// </summary>
        internal Patient(string mpi, string fiscalCode)
        {
            this.Mpi = mpi;
            this.FiscalCode = fiscalCode;
        }

        public Patient(string surname, string name, string fiscalCode, Asl belongingAsl, Asl assistanceAsl,
                       DateTime? practitionerChoiceDate, DateTime? practitionerRevocationDate, DateTime? ssnAssistanceEndDate)
        {
            Surname = surname;
            Name = name;
            FiscalCode = fiscalCode;
            BelongingAsl = belongingAsl;
            AssistanceAsl = assistanceAsl;
            PractitionerChoiceDate = practitionerChoiceDate;
            PractitionerRevocationDate = practitionerRevocationDate;
            SSNAssistanceEndDate = ssnAssistanceEndDate;
        }

        /// <summary>
        /// Each Asl is created only when its bean is present. The three dates are copied only when
        /// the object also implements IPatientFull; otherwise they stay null.
        /// </summary>
        internal Patient(IPatient patient)
        {
            Surname = patient.Cognome;
            Name = patient.Nome;
            FiscalCode = patient.CodiceFiscale;
            BelongingAsl = (patient.AslAppartenenza == null) ? null : new Asl(patient.AslAppartenenza);
            AssistanceAsl = (patient.AslAssistenza == null) ? null : new Asl(patient.AslAssistenza);

            if (patient is IPatientFull)
            {
                var patientFull = patient as IPatientFull;
                PractitionerChoiceDate = patientFull.DataSceltaMMG;
                PractitionerRevocationDate = patientFull.DataRevocaMMG;
                SSNAssistanceEndDate = patientFull.DataFineAssistenzaSSN;
            }
        }

        /// <summary>
        /// Appends to the inherited Exemptions collection without checking for duplicates, so the
        /// same exemption added twice appears twice.
        /// </summary>
        internal void AddExemption(Exemption exemption)
        {
            Exemptions.Add(exemption);
        }

        internal Patient(Movimento movimento)
        {
            Mpi = movimento.AssistitoCentraleId;
            Mba = movimento.AssistitoId;
            Name = movimento.Nome;
            Surname = movimento.Cognome;
            BirthDate = movimento.NascitaData;
            FiscalCode = movimento.CodiceFiscale;
            // Every movement gets the same fixed Code and RegionCode, with county, district and
            // ASL district left null.
            AssistanceAsl = new Asl("101", "020", null, null, null);
            PractitionerChoiceDate = movimento.DataScelta;
            PractitionerRevocationDate = movimento.DataRevoca;
            SSNAssistanceEndDate = movimento.DataScadenza;
            // A case-insensitive "decesso" reason makes the revocation date the decease date;
            // reading DataRevoca.Value requires such a movement to carry a revocation date.
            if (movimento.Motivo.Equals("decesso", StringComparison.OrdinalIgnoreCase))
            {
                DeceaseDate = movimento.DataRevoca.Value;
            }
        }

        internal Patient(AssistitoResponse assistitoResponse)
        {
            Mpi = assistitoResponse.AssistitoCentraleId;
            Name = assistitoResponse.Nome;
            Surname = assistitoResponse.Cognome;
            Gender = assistitoResponse.Sesso;
            FiscalCode = assistitoResponse.CodiceFiscale;
            PractitionerCode = assistitoResponse.MedicoBaseCodiceRegionale;
            HealthCode = assistitoResponse.DocumentoSanitario;
            // Same fixed Code and RegionCode as the Movimento path, but the ASL district comes
            // from the domicile territory.
            AssistanceAsl = new Asl("101", "020", null, null, assistitoResponse.DomicilioTerritorio);
            // Domicile fields become the Working address and residence fields the Home one, in
            // that order; both addresses are added even when their fields are empty.
            Addresses.Add(new RemoteServicesCommons.Models.Address {
                AddressType = RemoteServicesCommons.Models.AddressType.Working,
                IstatCode = assistitoResponse.DomicilioIstat,
                City = assistitoResponse.DomicilioDescrizione,
                District = assistitoResponse.DomicilioProvinciaSigla,
                DisplayName = assistitoResponse.DomicilioDescrizione,
                PostalCode = assistitoResponse.DomicilioCap,
                Street = assistitoResponse.DomicilioIndirizzo
            });
            Addresses.Add(new RemoteServicesCommons.Models.Address {
                AddressType = RemoteServicesCommons.Models.AddressType.Home,
                IstatCode = assistitoResponse.ResidenzaIstat,
                City = assistitoResponse.ResidenzaDescrizione,
                District = assistitoResponse.ResidenzaProvinciaSigla,
                DisplayName = assistitoResponse.ResidenzaDescrizione,
                PostalCode = assistitoResponse.ResidenzaCap,
                Street = assistitoResponse.ResidenzaIndirizzo
            });
            BirthDate = assistitoResponse.NascitaData;
            BirthCity = assistitoResponse.NascitaDescrizione;
            BirthCityCode = assistitoResponse.NascitaIstat;
            BirthDistrict = assistitoResponse.NascitaProvinciaSigla;
            // Phone numbers are added only when non-empty: the primary as a Home phone and the
            // secondary as a Mobile one.
            if(!string.IsNullOrEmpty(assistitoResponse.RecapitoTelefonico))
            {
                ContactPoints.Add(new CommonUtils.Models.ContactPoint
                {
                    Value = assistitoResponse.RecapitoTelefonico,
                    Type = CommonUtils.Models.ContactPointType.Phone,
                    Use = CommonUtils.Models.ContactPointUse.Home
                });
            }
            if (!string.IsNullOrEmpty(assistitoResponse.RecapitoTelefonicoSecondario))
            {
                ContactPoints.Add(new CommonUtils.Models.ContactPoint
                {
                    Value = assistitoResponse.RecapitoTelefonicoSecondario,
                    Type = CommonUtils.Models.ContactPointType.Phone,
                    Use = CommonUtils.Models.ContactPointUse.Mobile
                });
            }
            // Each Esenzione becomes an Exemption split from its MotivoIstat; with no Esenzioni
            // element no exemptions are added.
            if (assistitoResponse.Esenzioni != null)
            {
                foreach (var item in assistitoResponse.Esenzioni.Esenzione)
                {
                    AddExemption(new Exemption(item));
                }
            }
        }


        public override bool Equals(object obj)
        {
            // Only an object of exactly the same runtime type can match.
            if(obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            Patient objp = obj as Patient;
            // The ASLs go through the null-aware Asl.Equals and the nullable dates through
            // object.Equals, so two missing dates count as equal while a missing and a present
            // date do not.
            return string.Equals(Surname, objp.Surname) && string.Equals(Name, objp.Name) &&
                   string.Equals(FiscalCode, objp.FiscalCode) && Asl.Equals(BelongingAsl, objp.BelongingAsl) &&
                   Asl.Equals(AssistanceAsl, objp.AssistanceAsl) &&
                   Equals(PractitionerChoiceDate, objp.PractitionerChoiceDate) &&
                   Equals(PractitionerRevocationDate, objp.PractitionerRevocationDate) &&
                   Equals(SSNAssistanceEndDate, objp.SSNAssistanceEndDate);
        }
    }
}
