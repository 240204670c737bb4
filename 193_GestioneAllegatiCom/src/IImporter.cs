/*
 * Declares the COM-visible contract that outside clients call to send an attachment and to check
 * Cloud_enabled for an IdMedico.
 */
using System;
using System.Runtime.InteropServices;
namespace GestioneAllegatiCom
{
    /// <summary>
    /// Dual lets COM clients bind either late through IDispatch or early through the vtable.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IImporter
    {
        string InviaAllegato(bool showMessagebox, string IdMedico, string codicePaziente, string rowid, string tipo, int numero);
        /// <summary>
        /// This overload reports success as a bool and passes its text back through message.
        /// </summary>
        bool InviaAllegato(bool showMessagebox, string IdMedicoLoggato, string IdMedicoTitolare, string _codicepaziente,
        string _rowid, string tipo, int numero, out string message);


        [Obsolete("InviaAllegatoByRowid is deprecated, please use InviaAllegato instead.")]
        string InviaAllegatoByRowid(bool showMessagebox, string IdMedico, string codicePaziente, string rowid);

        bool Cloud_enabled(string IdMedico);
    }
}
