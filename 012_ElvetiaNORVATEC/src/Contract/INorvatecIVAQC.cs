/*
 * Init hands in the IMillewin host; Manager takes nothing and returns nothing.
 */
using Elvetia.Millewin.Contract;

namespace Elvetia.NORVATEC.Contract
{
    public interface INorvatecIVAQC
    {
        void Init(IMillewin millewin);
        void Manager();
    }
}
