namespace MilleUpdater
{
    /// <summary>
    /// What TranscodeMgr.TranscodeContent_must_update tells to do with the transcod table.
    /// </summary>
    public enum TranscodeMustUpdateAction
    {
        None,

        UpdateFromServer,

        UpdateServer
    }
}
