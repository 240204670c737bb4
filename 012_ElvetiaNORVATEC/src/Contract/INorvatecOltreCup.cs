/*
 * Init takes an IMillewin; Manager handles one QueueRow and returns a print flag and a message
 * through out parameters.
 */
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Model;

namespace Elvetia.NORVATEC.Contract
{
    public interface INorvatecOltreCup
    {
        void Init (IMillewin millewin);
        void Manager (QueueRow prescription_row, out bool print_promemoria, out string app_msg);
    }
}
