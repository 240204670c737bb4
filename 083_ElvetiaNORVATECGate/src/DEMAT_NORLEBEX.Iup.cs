namespace Elvetia.NORVATEC.Gate
{
    public partial class DEMAT_NORLEBEX
    {
        /// <summary>
        /// The IUP of an SSN prescription is the NRE the host pre-assigned to it from the region's lot.
        /// </summary>
        protected override string GetIupForDematPrescription(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.IsNullOrEmpty(readOnlyMetadata.NreForDemat) ? "NRE preassegnato assente" : string.Empty;
            return readOnlyMetadata.NreForDemat;
        }
    }
}
