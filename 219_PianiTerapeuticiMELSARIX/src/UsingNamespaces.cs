// Added: these namespaces are named by using directives in PTServiceManager.cs, which uses no type
// from them; the declarations alone let those lines compile.
namespace Beans.Session
{
}

namespace Eu.Teltaza.MilleCommons.Core
{
}
