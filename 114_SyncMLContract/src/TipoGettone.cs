/*
 * Enumerates ten TipoGettone values, numbered implicitly from PazienteCancellato as 0; inserting a
 * member shifts every later value.
 */
namespace SyncMLContract
{
    public enum TipoGettone
    {
        PazienteCancellato,
        Titolare,
        Paziente,
        Tabella,
        Agenda,
        Rubrica,
        Opzioni,
        SendDischargePatients,
        Prescriptions,
        LAST_SYNCING,
    }
}
