// Added: these namespaces are named by using directives (and aliases) in PianiTerapeutici.ElencoPT.cs and
// PianiTerapeutici.VisualizzaPT.cs, which use no type from them; the declarations alone let those lines compile.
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
