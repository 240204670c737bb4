using System;

namespace Eu.Teltaza.MillePatients
{
    /// <summary>
    /// Hands out the patient-list client of a project. No project's handler is in the repo, so
    /// every project is refused (the GARROVO_FSE lists go through PatientServer instead).
    /// </summary>
    public static class PatientsFactory
    {
        public static PatientsHandler GetInstance(string projectId)
        {
            throw new NotSupportedException("No patients handler for project " + projectId);
        }
    }
}
