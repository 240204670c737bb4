// Added: these namespaces are named by using directives in frmGestioneAllegati*.cs, which use no
// type from them; the declarations alone let those lines compile.
namespace GestioneTask
{
}

namespace Dedalus.MilleBridge.ScanningManager
{
}

namespace Beans.Vaccinazioni
{
}

namespace GestioneAllegati.Tool
{
}

namespace GestioneAllegatiLib.BE
{
}

namespace GestioneAllegatiLib.Allegati
{
}
