/*
 * Declares a COM-visible contract for late-bound callers. Every member takes positional
 * parameters, almost all of them strings, and returns a string, except VerificaSostituto, which
 * returns nothing.
 */
namespace FseServiceContracts {
    using System.Runtime.InteropServices;

    /// <summary>
    /// With IDispatch, COM clients look up members by name at run time, so renaming a member breaks
    /// existing callers.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    internal interface IFseService
    {
        string AcquisizioneLotti(string p0, string p1, string p2, string p3, string p4, string p5);

        string ElencoAnaliticoEsitoRicette(string p0, string p1, string p2, string p3, string p4, string p5);

        string ElencoSintenticoStatoInvii(string p0, string p1, string p2, string p3, string p4, string p5);

        string Login(string p0, string p1);

        /// <summary>
        /// This is the only member with a non-string parameter: p4 is an int.
        /// </summary>
        string AnagraficheService(string p0, string p1, string p2, string p3, int p4, string p5, string p6, string p7, string p8);

        string InvioPatientSummary(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8);

        /// <summary>
        /// This member returns void, so callers get no result string back.
        /// </summary>
        void VerificaSostituto(string p0, string p1, string p2, string p3);

        string FSE_GetEntry(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7);

        string FSE_GetContenutoDocumento(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10);
    }
}
