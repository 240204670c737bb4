// Namespaces the form's files import that no code in the repo declares and from which they use
// nothing: declared empty so the using lines resolve.
namespace Logger
{
}

namespace Millewin.Cookie
{
}

namespace CodaMinsanCommon
{
}

namespace Elvetia.Millewin.Common.DAO
{
}

namespace MilleBridge.FileManager
{
}

namespace MilleBridge.ViaggioNelTempo.PRVT
{
}

namespace LACN.MyBridge.Business.Services.Exceptions
{
}
