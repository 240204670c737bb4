// Added: the report sections the user can choose to print (PrintFlussi.PrintReport, frmOpzioniPDF).
// Tutto prints every section; SoloADI only the outpatient appointments, SoloPPIP only the PPIP list.
namespace Flussi59BisCom
{
    public enum OpzioniPDF
    {
        Tutto,
        SoloADI,
        SoloPPIP
    }
}
