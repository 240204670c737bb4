namespace Eu.Teltaza.MilleDemat
{
    /// <summary>The members the X1V1 gate (015, DEMAT_X1V1.dll) takes from the national gate.</summary>
    public partial class DEMAT_MELSARIX
    {
        /// <summary>The IUP of a dematerialised prescription: the NRE the host assigned to it from its lots.</summary>
        protected string GetIupForDematPrescriptionCore(out string notifyMessage, out string internalMessage)
        {
            notifyMessage = internalMessage = string.Empty;
            if (string.IsNullOrEmpty(readOnlyMetadata.NreForDemat))
            {
                notifyMessage = "NRE per la ricetta dematerializzata non disponibile";
                internalMessage = "iup per demat: NreForDemat non assegnato";
            }
            return readOnlyMetadata.NreForDemat;
        }
    }
}
