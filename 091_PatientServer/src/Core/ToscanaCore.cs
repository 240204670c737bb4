using PatientServer.Entities;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Models;

namespace PatientServer.Core
{
    public partial class ToscanaCore : AbstractCore
    {
    }
}
