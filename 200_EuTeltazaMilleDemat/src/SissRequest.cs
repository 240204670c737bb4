namespace Eu.Teltaza.MilleDemat
{
    /// <summary>
    /// The local SISS send DEMAT_NORNEZA uses outside the cooperation mode: 072's
    /// Utility.SissRequest (which the gate's file does not import), under the name the gate calls.
    /// </summary>
    public static class SissRequest
    {
        public static string SendData(string param, int iGuiTimeout, int iPrescriptionTimeout)
        {
            return global::Utility.SissRequest.SendData(param, iGuiTimeout, iPrescriptionTimeout);
        }
    }
}
