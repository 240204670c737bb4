namespace PCS
{
    /// <summary>Added: the debug-log transaction kinds PcsDedalusProxy names its PCS exchanges with.</summary>
    internal enum TransactionType
    {
        K_TX_PCS,
        K_TX_HEDI_GET
    }
}
