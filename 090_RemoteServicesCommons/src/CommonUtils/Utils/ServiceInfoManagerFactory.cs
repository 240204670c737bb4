/*
 * Builds a ServiceInfoManager for a county, choosing how the patient is identified and which
 * practitioner manager checks credentials. The first overload sets both sides. The other two set
 * only the patient or only the practitioner, leaving the other side as a no-op. Example: county
 * "020" with an empty Mpi makes CheckIdentifier throw "99992"; any other county with an empty
 * fiscal code throws "99991".
 */
using RemoteServicesCommons.Models;
using System;

namespace CommonUtils.Utils
{
    public class ServiceInfoManagerFactory
    {
        public static ServiceInfoManager getInstance(Practitioner practitioner, Patient patient)
        {
            // A null or empty county code throws Exception("99993"); a null practitioner throws
            // NullReferenceException before that.
            if (String.IsNullOrEmpty(practitioner.CountyCode))
                throw new Exception("99993");

            switch (practitioner.CountyCode)
            {
                // County "020" identifies patients by Mpi and uses the SAR practitioner manager.
                // Every other non-empty code uses the fiscal code and the MELSARIX manager.
                case "020":
                    // Manager constructors read the patient at once, so a null patient throws
                    // here.
                    return new ServiceInfoManagerBuilder().SetPatientInfoManager(new MpiPatientInfoManager(patient))
                                      .SetPractitionerInfoManager(new SARPractitionerInfoManager(practitioner))
                                      .Build();
                default:
                    return new ServiceInfoManagerBuilder().SetPatientInfoManager(new FiscalCodePatientInfoManager(patient))
                                      .SetPractitionerInfoManager(new MELSARIXPractitionerInfoManager(practitioner))
                                      .Build();
            }
        }

        public static ServiceInfoManager getInstance(String countyCode, Patient patient)
        {
            // No empty check here: a null or empty code falls to the default branch and uses the
            // fiscal code.
            switch (countyCode)
            {
                case "020":
                    return new ServiceInfoManagerBuilder().SetPatientInfoManager(new MpiPatientInfoManager(patient))
                                      .Build();
                default:
                    return new ServiceInfoManagerBuilder().SetPatientInfoManager(new FiscalCodePatientInfoManager(patient))
                                      .Build();
            }
        }

        public static ServiceInfoManager getInstance(Practitioner practitioner)
        {
            // Same county rule as the first overload, checked before any manager is built.
            if (String.IsNullOrEmpty(practitioner.CountyCode))
                throw new Exception("99993");

            switch (practitioner.CountyCode)
            {
                case "020":
                    return new ServiceInfoManagerBuilder()
                                      .SetPractitionerInfoManager(new SARPractitionerInfoManager(practitioner))
                                      .Build();
                default:
                    return new ServiceInfoManagerBuilder()
                                      .SetPractitionerInfoManager(new MELSARIXPractitionerInfoManager(practitioner))
                                      .Build();
            }
        }
    }
}
