// Namespaces DEMAT_TOSCANA imports that no part declares and from which it uses no type; declared
// empty so the imports resolve. Logger<T> is named only by an unused alias (DEMATLogger).
namespace Eu.Teltaza.MilleCommons.Beans.Demat.mGPAsyncResponse { }
namespace Eu.Teltaza.MilleCommons.Beans.WS { }
namespace Eu.Teltaza.MilleCommons.Beans.Security { }
namespace Eu.Teltaza.MilleCommons.Beans.Clinical { }
namespace Eu.Teltaza.MilleCommons.Beans.Prescrizione { }
namespace Eu.Teltaza.MilleCommons.Utils { }
namespace Eu.Teltaza.MilleCommons.Utility.MultiThreading { }
namespace Eu.Teltaza.MilleCommons.Utility { internal class Logger<T> { } }
namespace Eu.Teltaza.MilleDemat.Dematica { }
namespace Eu.Teltaza.MilleDemat.Encryption { }
namespace Eu.Teltaza.MilleDemat.SecurityContext { }
namespace Eu.Teltaza.MilleDemat.BaseOLDService { }
namespace Eu.Teltaza.MilleDemat.ePrescriptionService115 { }
