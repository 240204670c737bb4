/*
 * Holds an Impegnativa, a SessionContext and two flags as plain read-write properties; each setter
 * stores the value as given, with no checks, so null references are kept as they are.
 */
using Beans;
using Sessions;

namespace Referrals
{
    internal class ReferralRecord
    {
        private Impegnativa prescription;
        private SessionContext session;
        private bool isActive;
        private bool isEnabled;

        public Impegnativa Prescription
        {
            get { return prescription; }
            set { prescription = value; }
        }

        public SessionContext Session
        {
            get { return session; }
            set { session = value; }
        }

        /// <summary>
        /// IsActive and IsEnabled are independent: nothing here ties one flag to the other.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }
}
