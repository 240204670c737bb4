/*
 * Lists the operations a ctrlMainArgs can carry to ActionFired subscribers.
 */
namespace Plugin_PAI
{
    public enum ControlAction
    {
        update,
        disable,
        enable,
        force
    }
}
