namespace X1V1
{
    /// <summary>
    /// The name the queue plug-ins (003 PluginBaseX1V1) create the COM document sender by: X1V1.X1V1 is its ProgId.
    /// </summary>
    public class X1V1 : DocumentSender
    {
    }
}
