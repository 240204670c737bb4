namespace Elvetia.NORVATEC.Contract
{
    /// <summary>
    /// The values start at 1, so default(enTipologiaPrescrizione), which is 0, matches no named
    /// member.
    /// </summary>
    public enum enTipologiaPrescrizione : byte
    {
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
