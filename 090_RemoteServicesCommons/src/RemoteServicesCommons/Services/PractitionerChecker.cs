using RemoteServicesCommons.Models;

namespace RemoteServicesCommons.Services
{
    /// <summary>
    /// This DataChecker is designed to run checks on Practitioner data
    /// </summary>
    public partial class PractitionerChecker : DataChecker<Practitioner>, DataChecker
    {
    }
}
