/*
 * Adapts two exemption sources to the shared exemption model. A library bean has its national and
 * regional codes and its start and expiry dates copied as they are. A deserialized Esenzione has
 * its MotivoIstat split into a national code and an optional condition code.
 */
using System;
using Eu.Teltaza.MilleCommons.Beans;
using PatientServer.Entities.BRINORIA;

namespace PatientServer.Entities
{
    public class Exemption : RemoteServicesCommons.Models.Exemption
    {
        public Exemption(ExemptionOnPatient exemptionOnPatient)
        {
            NationalCode = exemptionOnPatient.Codice_nazionale_esenzione;
            CountyCode = exemptionOnPatient.Codice_regionale_esenzione;
            ReleaseDate = exemptionOnPatient.Data_inizio_esenzione;
            ExpireDate = exemptionOnPatient.Data_scadenza_esenzione;
        }

        public Exemption(Esenzione exemption)
        {
            // Splits at the first dot: "X12.3" gives NationalCode "X12" and condition "3"; with no
            // dot the whole text is the national code and no condition is added.
            int index = exemption.MotivoIstat.IndexOf(".");
            if (index >= 0)
            {
                NationalCode = exemption.MotivoIstat.Substring(0, index);
                ConditionCodes.Add(exemption.MotivoIstat.Substring(index + 1));
            }
            else
            {
                NationalCode = exemption.MotivoIstat;
            }
            Description = exemption.MotivoDescrizione;
            ReleaseDate = exemption.RilascioData;
            ExpireDate = exemption.ScadenzaData;
        }
    }
}
