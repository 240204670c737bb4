/*
 * Sends a prescription through the base project with DataExt cleared and the original DataExt
 * passed as the only extra parameter. It then restores DataExt and saves the row to the queue
 * backend.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.DematClient;
using MilleBridge.Queue;
using Beans;
using Beans.Commons;
using Utility;
using log4net;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Elvetia.NORVATEC.Gate
{
    class GenericProjectNew : GenericProject
    {
        public override string SendPrescription(QueueRow prescription, ref GateParameters glb_params, bool printOnly = false, params string[] paramenters)
        {
            string prescriptionParameters = prescription.DataExt;
            prescription.DataExt = string.Empty;
            // Print-only mode comes from the row, true when Iup is null or empty, not from the
            // printOnly argument.
            var result = base.SendPrescription(prescription, ref glb_params, string.IsNullOrEmpty(prescription.Iup), new string[]  {prescriptionParameters });
            // Restored before the update so the stored row keeps its parameters, although the base
            // call saw an empty DataExt.
            prescription.DataExt = prescriptionParameters;
            using (var dao = new AdoQueueDao(((BackEndConnectionsParams)glb_params.Parameter["backEnd"]).CloneToDbConnectionParams()))
            {
                dao.Update(prescription);
            }
            return result;
        }
    }
}
