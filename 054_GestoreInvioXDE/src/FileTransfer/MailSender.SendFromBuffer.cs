namespace FileTransfer
{
    internal partial class MailSender
    {
        // Added: Send calls it in buffer mode; it sends what waits in the buffers, as InvioBuffers does.
        private void SendFromBuffer()
        {
            CheckPendingBuffers(this.registro);
        }
    }
}
