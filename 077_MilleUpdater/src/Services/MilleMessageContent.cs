// Certificate.cs and Certificates.cs import MilleMessage.Content but use nothing from it (136
// MilleMessage declares no such namespace): it is declared here so that import resolves.
namespace MilleMessage.Content
{
}
