// Added: frmCompilaInps opens the town search as MilleACN's frmRicercaComune without arguments; the dialog stands in
// 041 as Inail.frmRicercaComune, joined here with the host's towns (Inail.MillebridgeLogic over Globals.Millewin).
using Elvetia.Millewin.Contract;

namespace MilleACN
{
    public class frmRicercaComune : Inail.frmRicercaComune
    {
        public frmRicercaComune() : base(new Inail.MillebridgeLogic(Globals.Millewin))
        {
        }
    }
}
