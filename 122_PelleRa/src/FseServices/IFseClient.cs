/*
 * Declares a contract for COM clients, dispatched through IDispatch so callers bind late by name.
 * Members take positional arguments, and all but one return a string.
 */
using System;
using System.Web.Services;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;


namespace FseServices
{
    /// <summary>
    /// With IDispatch only, COM callers look up members by name at run time rather than through a
    /// vtable, so renaming a member breaks existing callers.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible (true) ]
    interface IFseClient
    {
        string AcquisizioneLotti(string p0, string p1, string p2, string p3, string p4, string p5);
        string ElencoAnaliticoEsitoRicette(string p0, string p1, string p2, string p3, string p4, string p5);
        string ElencoSintenticoStatoInvii(string p0, string p1, string p2, string p3, string p4, string p5);
        string Login(string p0, string p1);
        /// <summary>
        /// The Int32 fifth argument is the only non-string parameter in the interface.
        /// </summary>
        string AnagraficheService(string p0, string p1, string p2, string p3, Int32 p4, string p5, string p6, string p7, string p8);
        string InvioPatientSummary(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8);
        /// <summary>
        /// Unlike every other member, this one returns no value to the caller.
        /// </summary>
        void VerificaSostituto(string p0, string p1, string p2, string p3);
        string FSE_GetEntry(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7);
        string FSE_GetContenutoDocumento(string p0, string p1, string p2, string p3, string p4, string p5, string p6, string p7, string p8, string p9, string p10);
    }

}
