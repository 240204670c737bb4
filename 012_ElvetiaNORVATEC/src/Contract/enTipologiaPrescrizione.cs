namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// The types start at 1; default(enTipologiaPrescrizione), which is 0, is noPriorita.
    /// </summary>
    public enum enTipologiaPrescrizione : byte
    {
        /// <summary>
        /// No type given (0, the default): 128 PridaLixCom then reads no services.
        /// </summary>
        noPriorita = 0,
        /// <summary>
        /// Prescrizione farmaceutica / specialistica ambulatoriale
        /// </summary>
        Farmaceutica = 1,
        /// <summary>
        /// prescrizione di ricovero
        /// </summary>
        Ricovero = 2,
        /// <summary>
        /// prescrizione non farmaceutica
        /// </summary>
        Specialistica = 3,
    }
}
