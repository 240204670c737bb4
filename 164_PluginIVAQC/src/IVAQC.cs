/*
 * Keeps the host interface given to Init and, in Manager, hands it to a modal preview dialog that
 * is disposed on close.
 */
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.Contract;

namespace Plugin_IVAQC
{
  public class IVAQC : INorvatecIVAQC
  {

    IMillewin _millewin;

    public void Init(IMillewin millewin)
    {
      _millewin = millewin;
    }

    public void Manager()
    {
      using (var wnew = new IVAQC_Preview())
      {
        wnew.Millewin = _millewin;
        wnew.ShowDialog();
      }
    }
  }
}
