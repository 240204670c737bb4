// Added: these namespaces are named by using directives in CorePCS.CarePlanSerialization,
// .CarePlanSync, .DoNotPerformAndQuestionnaire and GpcProxy, which use no type from them; the
// declarations alone let those lines compile.
namespace PCS.Config
{
}

namespace PCS.Helper
{
}

namespace PCS.Services.PDF
{
}

namespace RestSharp.Validation
{
}

namespace Logger
{
}

namespace DAO.DBManager.port
{
}

namespace ResourceStrings
{
}

namespace Millewin.Contract
{
}
