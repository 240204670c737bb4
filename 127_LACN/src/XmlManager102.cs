/*
 * Same as XmlManagerBase except CustomDecodePpip, which returns null.
 */
using Beans;
using System.Windows.Forms;

namespace LACN
{
  public class XmlManager102 : XmlManagerBase
  {
    protected override string CustomDecodePpip()
    {
      return null;
    }
  }
}
