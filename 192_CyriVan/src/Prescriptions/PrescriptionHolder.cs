namespace Prescriptions
{
    /// <summary>
    /// Plain holder with no validation: every setter stores its argument as given, so a null
    /// prescription is kept and returned unchanged. The two flags are independent; nothing here
    /// stops a locked holder from being active.
    /// </summary>
    internal class PrescriptionHolder
    {
        private Beans.Impegnativa prescription;

        private Exemptions.ExemptionLevel exemption;

        /// <summary>
        /// Both flags start false until set.
        /// </summary>
        private bool isActive;

        private bool isLocked;

        public Beans.Impegnativa GetPrescription()
        {
            return prescription;
        }

        public void SetPrescription(Beans.Impegnativa value)
        {
            prescription = value;
        }

        public Exemptions.ExemptionLevel GetExemption()
        {
            return exemption;
        }

        public void SetExemption(Exemptions.ExemptionLevel value)
        {
            exemption = value;
        }

        public bool GetIsActive()
        {
            return isActive;
        }

        public void SetIsActive(bool value)
        {
            isActive = value;
        }

        public bool GetIsLocked()
        {
            return isLocked;
        }
        
        public void SetIsLocked(bool value)
        {
            isLocked = value;
        }
    }
}
