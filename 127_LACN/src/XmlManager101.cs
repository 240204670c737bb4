/*
 * Reuses XmlManagerBase, overriding only CustomDecodePpip to return null.
 */
using Beans;

namespace LACN
{
  public class XmlManager101 : XmlManagerBase
  {
    protected override string CustomDecodePpip()
    { return null; }
  }
}
