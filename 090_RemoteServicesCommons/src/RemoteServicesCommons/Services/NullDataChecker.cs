/*
 * A data checker whose Check accepts any object and does nothing.
 */
using RemoteServicesCommons.Models;

namespace RemoteServicesCommons.Services
{
    public class NullDataChecker : DataChecker<object>, DataChecker
    {
        public void Check(object data)
        {

        }
    }
}
