using System.Text;
using System.IO;

namespace Elvetia.NORVATEC.Contract
{
    public class Utf8StringWriter : StringWriter
    {
        // Report UTF8 as the writer's encoding
        public override Encoding Encoding
        {
            // An XmlWriter over this writer declares utf-8 instead of StringWriter's default
            // utf-16.
            get { return Encoding.UTF8; }
        }
    }
}
