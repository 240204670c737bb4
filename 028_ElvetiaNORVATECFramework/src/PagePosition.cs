/*
 * Defines four named page positions, valued zero through three in order.
 */
namespace Elvetia.NORVATEC.Framework
{
    public enum PagePosition
    {
        // Fields
        First,
        Prev,
        Next,
        Last,
    }
}
