/*
 * Defines a four-valued enumeration of control actions.
 */
namespace Plugin_SyncML
{
    /// <summary>
    /// Values are numbered from zero in order, so an unset field defaults to update.
    /// </summary>
    public enum ControlAction { update, disable, enable, force };

    
}
