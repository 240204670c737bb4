/*
 * Enumerates sixteen MethodClass members, each with an explicit integer value from 0 through 15,
 * so each member's number stays fixed even if the declarations are reordered or new ones are
 * inserted.
 */
namespace SyncMLContract
{
    public enum MethodClass
    {
        PATIENT = 0,
        USER = 1,
        TOKENS = 2,
        DELSTORY = 3,
        DELSTORYPATIENT = 4,
        PRESCRIPTIONS = 5,
        AGENDAE = 6,
        DELSTORYTABLE = 7,
        Mk = 8,
        RegistrazioneMedico = 9,
        Rustatus = 10,
        AssistenzaSanitariaTemporanea = 11,
        AssistenzaSocioEducativa = 12,
        CittadiniTimbrati = 13,
        CittadiniUe = 14,
        AssistenzaFarmaceutica = 15,
    }
}
