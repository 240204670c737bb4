using System.Collections.Generic;
using global::Beans.Commons;

namespace Eu.Teltaza.MilleCommons.Beans.Beans
{
    public static partial class GenericExtensionMethods
    {
        /// <summary>
        /// The values of the queue's parameters XML (&lt;parameters&gt;&lt;parameter name="..."&gt;) by name;
        /// the same reading as QueueParameterExtensionMethods.DecodeParameters, as plain strings.
        /// </summary>
        public static Dictionary<string, string> DecodeFromParamsXml(this string xml)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (QueueParameter parameter in xml.DecodeParameters().Values)
                values.Add(parameter.Name, parameter.Value);
            return values;
        }
    }
}
