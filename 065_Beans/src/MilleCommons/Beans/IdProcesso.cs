namespace Eu.Teltaza.MilleCommons.Beans.Beans
{
    /// <summary>
    /// Names of the processes that claim the attachments' upload queue (IdeUploadManager's
    /// nameCaller), so that one caller's queue is not taken over by another.
    /// </summary>
    public static class IdProcesso
    {
        public const string Invio3Pagamento = "Invio3Pagamento";
    }
}
