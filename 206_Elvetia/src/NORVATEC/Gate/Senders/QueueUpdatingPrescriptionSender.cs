/*
 * Sends a prescription through the base gate with the row's DataExt moved into the extra
 * parameters, then restores it and saves the row to the queue database.
 */
using System.Collections.Generic;
using MilleBridge.Queue;
using NORVATEC.Gate.Core;
using NORVATEC.Gate.Resources;

namespace NORVATEC.Gate.Senders
{
    class QueueUpdatingPrescriptionSender:PrescriptionGateBase
    {
        public override string SendPrescription(Beans.QueueRow row, ref Utility.GateParameters gateParameters, bool flag = false, params string[] paramenters)
        {
            string tempExt = row.DataExt;
            row.DataExt = string.Empty;
            // The flag is true only when Iup is empty; the caller's flag and parameters are not
            // passed on.
            string result = base.SendPrescription(row, ref gateParameters, string.IsNullOrEmpty(row.Iup), tempExt);
            // Restored before the update so the saved row keeps its DataExt.
            row.DataExt = tempExt;
            using (AdoQueueDao queueDao = new AdoQueueDao(((Elvetia.NORVATEC.Contract.BackEndConnectionsParams)((Dictionary<string, object>)gateParameters.Parameter)[StringTable.Get(244648070 ^ 244649358)]).CloneToDbConnectionParams()))
            {
                queueDao.Update(row);
            }

            return result;
        }
    }
}
