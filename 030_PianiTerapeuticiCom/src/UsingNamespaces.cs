// Added: these namespaces are named by using directives (and aliases) in PianiTerapeutici.3.cs and
// PianiTerapeutici.5.cs, which use no type from them; the declarations alone let those lines compile.
namespace AssemblyUtility
{
}

namespace PianiTerapeuticiBean_NS
{
}

namespace Eu.Teltaza.MilleCommons.CodeTables
{
}

namespace Beans.Constants
{
}

namespace Beans.ParametriRicerca
{
}
