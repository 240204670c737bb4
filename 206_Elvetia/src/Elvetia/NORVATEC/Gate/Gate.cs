/*
 * Declares the contract for a prescription gate and the two delegate types its events use. An
 * IGate is disposable and can be started and stopped. It sends a prescription or a raw request
 * through an ISissBridge and reports a row's status changes and the IUP/NRE values to store
 * through its two events.
 */
using System;
using System.Windows.Forms;
using Beans.Commons;
using log4net;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.DematClient;
using Utility;
using Beans;

namespace Elvetia.NORVATEC.Gate
{
    public delegate void PrescriptionStatusChangedEventHandler(string rowId, string note);
    public delegate void PrescriptionStoreIupNreEventHandler(string idPaziente, string idImpegnativa, string iup, string nre);
    public interface IGate : IDisposable
    {
        /// <summary>
        /// Event raised when the status of a prescription changes.
        /// </summary>
        event PrescriptionStatusChangedEventHandler PrescriptionStatusChanged;

        event PrescriptionStoreIupNreEventHandler PrescriptionStoreIupNre;
        /// <summary>
        /// glb_params is passed by ref, so an implementation may replace the caller's
        /// GateParameters instance, not just change its fields.
        /// </summary>
        string SendPrescription(QueueRow prescription, ref GateParameters glb_params, bool printOnly, params string[] paramenters);
        bool Start();
        bool Stop();

        string SendData(string request, ISissBridge sissShell);
    }
}
