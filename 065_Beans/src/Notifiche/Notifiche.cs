// Request/response items of the host program's patient-notification calls (IMillewin.IdentificaPazienti,
// AggiungiPazienti, IdentificaPaziente). No part reads or fills a member of them, so they hold none.
namespace Beans.Notifiche
{
    public class PazienteIdentificaPazientiRequest
    {
    }

    public class PazienteIdentificaPazientiResponse
    {
    }

    public class PazienteAggiungiPazientiRequest
    {
    }

    public class PazienteAggiungiPazientiResponse
    {
    }
}
