using System;
using System.Collections.Generic;
using Eu.Teltaza.MilleCommons.Beans;

namespace Eu.Teltaza.MilleCommons.Contract
{
    /// <summary>
    /// Plug-in contract of a dematerialisation project (DEMAT_&lt;REGION&gt;.dll), in the form the demat
    /// client uses: the instance is kept while the row's project matches projectId, initialised with
    /// the session parameters, given the host's log delegates, and handed each prescription. The older
    /// form with Init(GateParameters) and Main(QueueRow) is Elvetia.NORVATEC.Contract.IDemat.
    /// </summary>
    public interface IDemat
    {
        string projectId { get; }

        void Init(string projectId, Dictionary<string, object> sessionParameters);

        LogExFunction DelegateLogFunction { get; set; }

        LogFileFunction DelegateLogFileFunction { get; set; }

        PrescriptionResponse Main(PrescriptionDemat prescription);

        /// <summary>Compiled stylesheet that turns the host's prescription into the region's one.</summary>
        Type GetXslForExternalPrescription();

        /// <summary>Compiled stylesheet that prints the reminder for the given prescription type.</summary>
        Type GetXslForMemo(string prescriptionType);

        void Close();
    }
}
