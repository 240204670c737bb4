// Namespaces that the FSEINI files import (using lines of FSEINIDaoImpl.cs, SoapManager.cs,
// MilleFSE.cs) but whose assemblies are not in the repo; no type of theirs is used by the
// built files, so they are declared empty to let those using lines resolve.
namespace TeltazaConverter { }
namespace TSRemoteServiceFSE { }
namespace Teltaza.Cryptography { }
namespace FSEINI.Managers { }
namespace FSEINI.Access.Utility { }
namespace X509CertificatesValidation { }
namespace Eu.Teltaza.MilleCommons.Business.CDA { }
namespace Millewin.Contract.Resources { }
namespace FseGateway { }
