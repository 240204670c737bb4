namespace GarroRex
{
    /// <summary>
    /// Added: the kind of Veneto prescription the DOGE gate (207) sets from the prescription and
    /// hands to CallPrescriptionService; the members are the ones its callers name.
    /// </summary>
    public enum VenetoPrescriptionType
    {
        UNKNOWN,
        DEMATERIALIZZATA,
        GENERICA,
        IPP,
        IPR,
        IPS,
        IPV
    }
}
