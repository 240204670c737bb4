/*
 * Plain data holder for one certificate file: its name, folder, date string and two update flags.
 */
using MilleMessage.Content;

namespace MilleUpdater.Services
{
    public class Certificate
    {
        public string name { get; set; }

        public string folder { get; set; }

        public string date { get; set; }

        public bool forceUpdate { get; set; }

        public bool toBeDeleted { get; set; }
    }
}
