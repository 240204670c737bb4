// Added: frmGIMA.cs names this namespace in a using directive and uses no type from it; the
// declaration alone lets that line compile.
namespace Utility.Entities
{
}
