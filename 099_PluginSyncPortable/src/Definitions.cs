/*
 * Two enumerations: the kinds of sync task and the control actions.
 */
namespace Plugin_SyncPortable
{
    public enum SyncTaskType
    {
        PushQueueElement,
        ProcessQueueElement,
        Nothing
    }

    public enum ControlAction
    {
        update,
        disable,
        enable,
        force
    }
}
