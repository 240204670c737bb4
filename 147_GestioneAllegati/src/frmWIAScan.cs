// Added: the WIA scanning dialog, written from its caller (IdeScannerizzaAllegati.wiaScan); the
// same plain stand-in as frmScan, since WIA scanners are devices not available here.
using GestioneAllegatiLib.Tipi;

namespace GestioneAllegati
{
    public class frmWIAScan : frmScan
    {
        public frmWIAScan(ScanProperties scanProperties) : base(scanProperties, false)
        {
        }
    }
}
