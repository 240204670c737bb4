/*
 * Groups three unsigned 16-bit fields; nothing here enforces any ordering among them.
 */
namespace Metrics
{
    internal struct MetricSample
    {
        public ushort Low;
        public ushort Middle;
        public ushort High;
    }
}
