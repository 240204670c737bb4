/*
 * Holds a practitioner's credentials and validates them through the helper that
 * CredentialsCheckHelperFactory picks for them. It throws InvalidParameterException when the check
 * returns false. The two county-specific subclasses add no behavior, and the null variant skips
 * the check entirely.
 */
using RemoteServicesCommons.Models;
using RemoteServicesCommons.Checks;
using RemoteServicesCommons.Exceptions;

namespace CommonUtils.Utils
{
    internal class PractitionerInfoManager
    {
        protected Credentials Credentials;

        internal PractitionerInfoManager(Practitioner practitioner)
        {
            // A null practitioner leaves Credentials null, and that null is then passed both to
            // the helper factory and to the check itself.
            if (practitioner != null)
                Credentials = practitioner.Credentials;
        }

        internal virtual void CheckCredentials()
        {
            if (!CredentialsCheckHelperFactory.Instance(Credentials).CheckCredentials(Credentials))
                throw new InvalidParameterException("Invalid practitioner credentials");
        }
    }

    internal class SARPractitionerInfoManager : PractitionerInfoManager
    {
        internal SARPractitionerInfoManager(Practitioner practitioner) : base(practitioner)
        {

        }
    }

    internal class MELSARIXPractitionerInfoManager : PractitionerInfoManager
    {
        internal MELSARIXPractitionerInfoManager(Practitioner practitioner) : base(practitioner)
        {

        }
    }

    internal class NullPractitionerInfoManager : PractitionerInfoManager
    {
        public NullPractitionerInfoManager() : base(null)
        {
        }

        internal override void CheckCredentials()
        {
            // DO NOTHING
        }
    }
}
