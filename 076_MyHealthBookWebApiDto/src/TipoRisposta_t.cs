namespace jalmeBex.Web.Api.Dto
{
    /// <summary>
    /// Kind of a reply, as carried in TipoRisposta. Message sets 1 and AppointmentRequest 2 as
    /// literals; PrescriptionRequest takes its code from here.
    /// </summary>
    public enum TipoRisposta_t
    {
        PRESCRIZIONE = 3
    }
}
