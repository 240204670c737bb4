/*
 * Bundles a patient manager and a practitioner manager behind three public calls, with a builder
 * that fills them in. Both start as the null variants, so a manager built with only one side set
 * treats the other side's checks as no-ops.
 */
namespace CommonUtils.Utils
{
    public class ServiceInfoManager
    {
        internal PatientInfoManager patientInfoManager { get; set; }
        internal PractitionerInfoManager practitionerInfoManager { get; set; }

        internal ServiceInfoManager()
        {
            patientInfoManager = new NullPatientInfoManager();
            practitionerInfoManager = new NullPractitionerInfoManager();
        }

        public void CheckCredentials()
        {
            practitionerInfoManager.CheckCredentials();
        }

        public void CheckIdentifier()
        {
            patientInfoManager.CheckIdentifier();
        }

        public string GetIdentifier()
        {
            return patientInfoManager.GetIdentifier();
        }
    }

    internal class ServiceInfoManagerBuilder
    {
        /// <summary>
        /// Build returns this same instance, so Set calls made after Build change the manager that
        /// was already returned.
        /// </summary>
        private ServiceInfoManager serviceInfoManager = new ServiceInfoManager();

        internal ServiceInfoManagerBuilder SetPatientInfoManager(PatientInfoManager patientInfoManager)
        {
            serviceInfoManager.patientInfoManager = patientInfoManager;
            return this;
        }

        internal ServiceInfoManagerBuilder SetPractitionerInfoManager(PractitionerInfoManager practitionerInfoManager)
        {
            serviceInfoManager.practitionerInfoManager = practitionerInfoManager;
            return this;
        }

        internal ServiceInfoManager Build()
        {
            return serviceInfoManager;
        }
    }
}
