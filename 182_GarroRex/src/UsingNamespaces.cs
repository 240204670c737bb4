// Added: these namespaces are named by using directives in the GarroRex pieces, which use no type
// from them; the declarations alone let those lines compile.
namespace Eu.Teltaza.MilleCommons.Utility.BasicUtilityInterfaces
{
}

namespace Eu.Teltaza.MilleDemat.EmettiOTPServiceReference
{
}

namespace Eu.Teltaza.MilleDemat.VisualizzaDematNonSsnOTPServiceReference
{
}

namespace Eu.Teltaza.MilleCommons.Beans.IntegrazioneStruttura
{
}

namespace Eu.Teltaza.MilleDemat.Beans
{
}

namespace DAO.Millewin.Beans
{
}

namespace Eu.Teltaza.MilleDemat.BusinessLayer
{
}

namespace Eu.Teltaza.MilleDemat.DataLayer
{
}

namespace Utility.Configurations
{
}

namespace Millewin.Contract.Pharmaceutical
{
}

namespace Eu.Teltaza.MilleCommons.Session
{
}

namespace GarroRex.AdempimentiAmministrativiServiceReference
{
}
