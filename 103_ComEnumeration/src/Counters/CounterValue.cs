/*
 * Holds one unsigned 16-bit counter reading, limited to 0 through 65535.
 */
namespace Counters
{
    internal struct CounterValue
    {
        public ushort Value;
    }
}
