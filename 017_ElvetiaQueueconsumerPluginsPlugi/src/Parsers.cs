// Elvetia.Selrivo.Parsers: Plugin.cs imports this namespace but calls nothing from it (all its
// types resolve elsewhere), so it is declared empty here.
namespace Elvetia.Selrivo.Parsers
{
}
