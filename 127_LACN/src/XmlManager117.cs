/*
 * Defines the 117 flow as an XmlManagerBase whose CustomDecodePpip override returns null.
 */
using System.Windows.Forms;


using Elvetia.Millewin.Contract;

using Elvetia.Queue.Consumer;
using Elvetia.Queue.Consumer.Dao;

namespace LACN
{
    public class XmlManager117: XmlManagerBase
    {
        protected override string CustomDecodePpip()
        {
            return null;
        }
    }
}
