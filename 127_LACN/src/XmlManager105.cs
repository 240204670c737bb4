/*
 * Uses XmlManagerBase with CustomDecodePpip overridden to return null.
 */
using Beans;

namespace LACN
{
  public class XmlManager105 : XmlManagerBase
  {
    protected override string CustomDecodePpip() {
      return null;
    }
  }
}
