using Beans;

namespace LACN
{
	public class XmlManager121 : XmlManagerBase
	{
        /// <summary>
        /// Returns null, so this format supplies no PPIP decoding of its own.
        /// </summary>
        protected override string CustomDecodePpip()
        {
            return null;
        }
	}
}
