using PatientServer.Entities;
using RemoteServicesCommons.Models.Anag;
using RemoteServicesCommons.Models;
using static Eu.Teltaza.MilleCommons.Beans.Logic.MpiLogic;

namespace PatientServer.Core
{
    public partial class ToscanaCore : AbstractCore
    {
    }
}
