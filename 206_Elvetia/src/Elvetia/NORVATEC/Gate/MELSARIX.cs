/*
 * Sends a prescription through the base project, never in print-only mode, with DataExt cleared
 * and passed as the single extra parameter. DataExt is then restored and the row saved to the
 * queue backend.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using MilleBridge.Queue;
using Beans;
using Beans.Commons;
using Utility;
using log4net;
using Elvetia.NORVATEC.DematClient;

namespace Elvetia.NORVATEC.Gate
{
    class MELSARIX : GenericProject
    {
        public override string SendPrescription(QueueRow prescription, ref GateParameters glb_params, bool printOnly = false, params string[] paramenters)
        {

            // Always false, so the printOnly argument has no effect.
            bool isPrint = false;

            string prescriptionParameters = prescription.DataExt;
            prescription.DataExt = string.Empty;

            string result = base.SendPrescription(prescription, ref glb_params, isPrint, new string[] { prescriptionParameters });
            // Restored before saving so the queue row keeps its original parameters.
            prescription.DataExt = prescriptionParameters;
            using (var dao = new AdoQueueDao(((BackEndConnectionsParams)glb_params.Parameter["backEnd"]).CloneToDbConnectionParams()))
            {
                dao.Update(prescription);
            }
            return result;
        }

        
    }
}
