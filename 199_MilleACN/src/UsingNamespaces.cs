// Added: namespaces named by using directives in frmRettificaINPS.cs, frmCompilaInps.cs, frmListaInps.cs, AcnUtils.cs, frmProprieta.cs, frmEsentiPerReddito.cs, frmCredenziali.cs and frmListaMelsarix.cs that no
// code in the repo declares and from which they use no type; the declarations alone let those lines compile.
namespace LACN_20.Common { }
namespace LACN_20.Acn { }
namespace MilleCommons.Utility { }
namespace MilleACN.Configuration { }
namespace Logger { }
namespace DAO.Config { }
namespace Beans.TrackingRecord.Service.Operation { }
namespace Utility.Integrazioni { }
namespace IllnessCertificate.Beans { }
namespace LACN.Contracts { }
namespace LACN.Contract.Beans { }
namespace Beans.Custom { }
namespace MilleBridge.Dto { }
namespace Eu.Teltaza.MilleCommons.Logger { }
namespace pdflib { }
namespace Elvetia.Millewin.Contract.Security { }
namespace Elvetia.Millewin.Contract.Security.General { }
namespace MilleBridge.Invii { }
