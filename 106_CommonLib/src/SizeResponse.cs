/*
 * Two long counters, SpazioComprato and SpazioUsato, with a parameterless constructor.
 */
namespace CommonLib
{
    public class SizeResponse
    {
        public long SpazioComprato { get; set; }

        public long SpazioUsato { get; set; }   

        public SizeResponse()
        {
        }
    }
}
