// Namespaces VaccinazioniAVACS.cs imports but from which it uses no type; no part declares them
// (MilleExtractor is missing from the repo, Millewin.Contract is the old name of
// Elvetia.Millewin.Contract), so they are declared empty to let the using lines resolve.
namespace MilleExtractor { }
namespace Millewin.Contract { }
