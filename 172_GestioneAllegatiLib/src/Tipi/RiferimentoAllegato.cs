/*
 * Kinds of record an attachment refers to, as mapped by AllegatiUtils.GetRiferimento.
 */
namespace GestioneAllegatiLib.Tipi
{
    public enum RiferimentoAllegato
    {
        allegati,
        accertamenti,
        certificati,
        descrizioniProblemi,
        problemi,
        pianiterapeutici,
        concessioni
    }
}
