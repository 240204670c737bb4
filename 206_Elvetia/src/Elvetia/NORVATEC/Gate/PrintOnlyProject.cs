/*
 * Sends every prescription through the base project in print-only mode, ignoring the caller's
 * printOnly flag and extra parameters.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleCommons.Utility;
using Utility;
using Beans;
using Beans.Commons;

namespace Elvetia.NORVATEC.Gate
{
    class PrintOnlyProject : GenericProject
    {
        public override string SendPrescription(QueueRow prescription, ref GateParameters glb_params, bool printOnly = false, params string[] paramenters)
        {
            return base.SendPrescription(prescription, ref glb_params, true);
        }
    }
}
