/*
 * Inherits XmlManagerBase as is, with CustomDecodePpip returning null.
 */
using Beans;

namespace LACN
{
  public class XmlManager104 : XmlManagerBase
  {
    protected override string CustomDecodePpip()
    { return null; }
  }
}
