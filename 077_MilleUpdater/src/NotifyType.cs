namespace MilleUpdater
{
    /// <summary>
    /// Kind of a tray notification (NotifyArgs); it picks the balloon icon.
    /// </summary>
    public enum NotifyType
    {
        Info,

        Warning,

        Error
    }
}
