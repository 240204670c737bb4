using System;

namespace Eu.Teltaza.MillePatients
{
    /// <summary>
    /// Hands out the patient-list client of a project: MELSARIX (the national SAC's list of the
    /// doctor's patients and of those exempt for income) and VENETO (the regional FHIR service of the
    /// doctor's patients). No other project's service is in the code, so any other project is
    /// refused (the GARROVO_FSE lists go through PatientServer instead).
    /// </summary>
    public static class PatientsFactory
    {
        public static PatientsHandler GetInstance(string projectId)
        {
            switch (projectId)
            {
                case "MELSARIX":
                    return new MelsarixPatientsHandler();
                case "VENETO":
                    return new VenetoPatientsHandler();
                default:
                    throw new NotSupportedException("No patients handler for project " + projectId);
            }
        }
    }
}
