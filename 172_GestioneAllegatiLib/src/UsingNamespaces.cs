// Added: these namespaces are named by using directives in ImporterLib.cs, LogicAggiunta.cs and
// OfficeConversionClass.cs, which use no type from them; the declarations alone let those lines compile.
namespace Millewin.Bean.HPlus
{
}

namespace Logger
{
}

namespace Training
{
}

namespace GestioneAllegatiLib.Properties
{
}
