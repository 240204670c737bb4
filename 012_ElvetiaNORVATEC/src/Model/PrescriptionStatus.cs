using System.Linq;

namespace Elvetia.NORVATEC.Model
{    
    /// <summary>
    /// Represents all the statuses that a prescription can assume.
    /// </summary>
    public enum PrescriptionStatus
    {
        /// <summary>
        /// Represents a prescription that is predisposed by secretery and wait validation by doctor.
        /// </summary>
        N,

        /// <summary>
        /// Represents a prescription sent by doctor.
        /// </summary>
        S,

        /// <summary>
        /// Represents a prescription printed.
        /// </summary>
        P,

        /// <summary>
        /// Represents a prescription deleted.
        /// </summary>
        D,

        /// <summary>
        /// Represents a prescription with error.
        /// </summary>
        E,

        /// <summary>
        /// I = Invalid operation
        /// </summary>
        I,

        /// <summary>
        /// W = warning (like if prescription exists yet from queue data base)
        /// </summary>
        W,

        /// <summary>
        /// O = notify
        /// </summary>
        O,

        /// <summary>
        /// U =  Operation waiting for validation.
        /// </summary>
        U,

        /// <summary>
        /// L =  Locked
        /// </summary>

        L,
        /// <summary>
        /// The name the queue gives a cancelled (deleted) prescription.
        /// </summary>
        CANCELLATA = D,
        /// <summary>The names the gate base (DEMAT_BASE) gives: a row taken in (sent), a row cancelled by another way or already cancelled after print and send.</summary>
        INSERITA = S,
        ANNULLATA_ALTRO_METODO = D,
        ANNULLATA_STAMPATA_INVIATA = D

    }
}
