/*
 * Declares three enums. Their members are numbered from zero, so the defaults are Maschio, MMG and
 * Amministratore.
 */
namespace Beans
{
    public enum Sesso
    {
        Maschio,
        Femmina
    }
    public enum TipoContratto
    {
        MMG,
        PLS,
        MCA,
        MSP,
        MSA,
        MTI
    }
    public enum TipoUtente
    {
        Amministratore,
        Titolare,
        Sostituto,
        Collaboratore,
        TitolareOspite,
        CLM,
        Infermiere
    }
}
