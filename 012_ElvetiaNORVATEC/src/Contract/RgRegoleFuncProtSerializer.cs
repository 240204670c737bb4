/*
 * Converts an RGRegoleFuncProt to and from JSON with Json.NET; object-typed values such as
 * RetValue and ParametersByRef items come back as Json.NET tokens or primitives, not their
 * original types.
 */
using System.Xml.Serialization;
using Beans;

namespace Elvetia.NORVATEC.Contract
{
    public class RGRegoleFuncProtSerializer
    {
        public string Serialize(RGRegoleFuncProt prot)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(prot);
        }
        public RGRegoleFuncProt Deserialize(string buffer)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RGRegoleFuncProt>(buffer);
        }
    }
}
