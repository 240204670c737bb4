namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// Status of a prescription in the queue (QueueRow.Status, stored as its integer). The first ten
    /// are the one-letter states of Elvetia.NORVATEC.Model.PrescriptionStatus in the same order, so
    /// their stored numbers agree; the named states follow.
    /// </summary>
    public enum PrescriptionStatus
    {
        N,
        S,
        P,
        D,
        E,
        I,
        W,
        O,
        U,
        L,
        SENT,
        Error,
        RECEIVED,
        DELETED,
        Deleted,
        Loaded,
        PrescriptionDownloadSuccess,
        SENDING,
        Accodata,
        BILLET_DELETE_ERROR,
        Paused,
        ReadyToDownload,
        Sent,
        Sospesa,
        Stored,
        ToCreate,
        Warning,
        Abortita,
        BLOCKED,
        Completed,
        DEMATERIALIZED,
        DEMO,
        DaAnnullare,
        DaInviareAutomatico,
        ERROR,
        ERRORE_BLOCCANTE,
        ERRORE_RIPRISTINABILE,
        Faild,
        Generated,
        InsertionCanceled,
        OK,
        Obsolete,
        PrescriptionDownloadFail,
        PrescriptionDownloadNotDoneOffline,
        PrescriptionInsertionError,
        Printed,
        RaiseError,
        Saved,
        SendingTooMany,
        ToCreateAsynch_wait,
        ToReload,
        Unknown,
        Uploaded,
        not_printed,
        printed
    }

    public static class PrescriptionStatusExtensionMethods
    {
        /// <summary>
        /// Italian text shown to users for a status: the texts of StatusPrescriptionDecoder for the
        /// letter states, the same text for the named state of the same meaning, and an empty string
        /// (never null) for any other.
        /// </summary>
        public static string Decode(this PrescriptionStatus status)
        {
            switch (status)
            {
                case PrescriptionStatus.D:
                case PrescriptionStatus.DELETED:
                case PrescriptionStatus.Deleted:
                    return "Prescrizione cancellata";
                case PrescriptionStatus.E:
                case PrescriptionStatus.Error:
                case PrescriptionStatus.ERROR:
                    return "Operazione fallita";
                case PrescriptionStatus.I:
                    return "Operazione non valida";
                case PrescriptionStatus.L:
                case PrescriptionStatus.BLOCKED:
                    return "Prescrizione bloccata dal titolare";
                case PrescriptionStatus.N:
                    return "Prescrizione predisposta dalla segretaria in attesa di validazione";
                case PrescriptionStatus.O:
                    return "Notifica";
                case PrescriptionStatus.P:
                    return "Operazione completata";
                case PrescriptionStatus.S:
                case PrescriptionStatus.SENT:
                case PrescriptionStatus.Sent:
                    return "Prescrizione in attesa di validazione";
                case PrescriptionStatus.U:
                    return "Operazione in attesa di validazione";
                case PrescriptionStatus.W:
                case PrescriptionStatus.Warning:
                    return "Warning di stampa";
            }
            return string.Empty;
        }
    }
}
