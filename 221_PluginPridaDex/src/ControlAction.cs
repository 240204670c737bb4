/*
 * Declares an enum of four control actions, implicitly valued 0 through 3 in declaration order.
 */
namespace Plugin_PridaDex
{
    public enum ControlAction
    {
        update,
        disable,
        enable,
        force        
    }
}
