/*
 * Declares a COM-callable interface whose members use only string parameters and string results:
 * one void method taking six strings, and seven methods returning a string.
 */
using System.Runtime.InteropServices;

namespace HealthRecords.Client
{
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    internal interface IHealthRecordService
    {
        void Inizializza(string p0, string p1, string p2, string p3, string p4, string p5);
        string OpenFSE();
        string OpenSIAVR();
        string GetAnagrafica(string p0, string p1, string p2, string p3, string p4, string p5, string p6);
        string GetListaAnagrafiche(string p0, string p1, string p2, string p3, string p4, string p5);
        string GetListaScelteERevocheEAssenti(string p0, string p1, string p2, string p3, string p4, string p5);
        /// <summary>
        /// Takes ten positional strings, the most of any member.
        /// </summary>
        string GetEsenzione(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9);
        string GetListaEsenzioni(string p0, string p1, string p2, string p3, string p4, string p5);
    }
}
