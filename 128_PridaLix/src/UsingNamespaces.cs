// Namespaces PridaLixCom.cs imports that no code in the repo declares and from which it uses
// nothing: declared empty so the using lines resolve.
namespace Logger
{
}

namespace MilleExtractor
{
}
