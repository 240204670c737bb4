/*
 * Converts exemption data from the commons bean and from BRINORIA records into the shared
 * Exemption model. It also translates Norneza two-letter exemption types into ExemptionType
 * values. The methods are static and independent of each other.
 */
using Eu.Teltaza.MilleCommons.Beans;
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Models.Anag;
using System;

namespace PatientServer.Utils
{
    public class ExemptionUtils
    {
        public static RemoteServicesCommons.Models.Exemption MapFromCommons(ExemptionOnPatient exemptionOnPatient)
        {
            return new RemoteServicesCommons.Models.Exemption
            {
                NationalCode = exemptionOnPatient.Codice_nazionale_esenzione,
                CountyCode = exemptionOnPatient.Codice_regionale_esenzione,
                ReleaseDate = exemptionOnPatient.Data_inizio_esenzione,
                ExpireDate = exemptionOnPatient.Data_scadenza_esenzione
            };

        }

        /// <summary>
        /// MotivoIstat is split at its first dot: the part before the dot becomes NationalCode, and
        /// everything after it is added as one condition code. For example, "AB.CD" gives
        /// NationalCode "AB" with condition "CD", a value without a dot gives no condition, and a
        /// trailing dot adds an empty condition. MotivoIstat must be non-null.
        /// </summary>
        public static RemoteServicesCommons.Models.Exemption MapFromBRINORIAExemption(BRINORIAExemption exemption)
        {
            var result =  new RemoteServicesCommons.Models.Exemption();
            int indexOfPoint = exemption.MotivoIstat.IndexOf(".");
            if (indexOfPoint >= 0)
            {
                result.NationalCode = exemption.MotivoIstat.Substring(0, indexOfPoint);
                result.ConditionCodes.Add(exemption.MotivoIstat.Substring(indexOfPoint+1));
            } else
            {
                result.NationalCode = exemption.MotivoIstat;
            }

            result.Description = exemption.MotivoDescrizione;
            result.ReleaseDate = exemption.RilascioData;
            result.ExpireDate = exemption.ScadenzaData;
            return result;
        }

        /// <summary>
        /// Matching is case-sensitive, so "pa", null and unknown codes all fall to Other.
        /// </summary>
        public static ExemptionType MapFromNornezaTypeToMWEBType(string type)
        {
            switch (type)
            {
                case "PA":
                    return ExemptionType.Patology;
                case "RA":
                    return ExemptionType.IncomeAndAge;
                case "RE":
                    return ExemptionType.Income;
                case "IN":
                    return ExemptionType.Population;
                default:
                    return ExemptionType.Other;
            }
        }



    }
}
