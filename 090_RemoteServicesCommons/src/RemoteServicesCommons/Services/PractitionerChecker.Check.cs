using RemoteServicesCommons.Checks;
using RemoteServicesCommons.Exceptions;
using RemoteServicesCommons.Models;

namespace RemoteServicesCommons.Services
{
    public partial class PractitionerChecker
    {
        /// <summary>
        /// A practitioner passes when its credentials pass the check chosen by their type.
        /// </summary>
        public void Check(Practitioner data)
        {
            if (data == null || !CredentialsCheckHelperFactory.Instance(data.Credentials).CheckCredentials(data.Credentials))
            {
                throw new InvalidParameterException("Invalid practitioner credentials");
            }
        }
    }
}
