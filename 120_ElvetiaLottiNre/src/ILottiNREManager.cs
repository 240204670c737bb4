namespace Elvetia.LottiNre
{
    /// <summary>
    /// The lots manager's contract, as LottiNreManager declares it; no caller goes through it.
    /// </summary>
    public interface ILottiNREManager
    {
    }
}
