using System.Collections.Generic;
using global::Beans.Commons;

namespace Eu.Teltaza.MilleCommons.Beans.Beans
{
    public static partial class GenericExtensionMethods
    {
        /// <summary>The queue's parameters XML with the parameter set (added, or its value replaced).</summary>
        public static string AddToParamsXml(this string xml, string name, string value)
        {
            var parameters = string.IsNullOrEmpty(xml) ? new Dictionary<string, QueueParameter>() : xml.DecodeParameters();
            return parameters.AddParameter(name, value).EncodeParameters();
        }

        /// <summary>The values as the queue's parameters XML (the inverse of DecodeFromParamsXml).</summary>
        public static string EncodeToParamsXml(this Dictionary<string, string> values)
        {
            var parameters = new Dictionary<string, QueueParameter>();
            foreach (var value in values)
                parameters.AddParameter(value.Key, value.Value);
            return parameters.EncodeParameters();
        }

        /// <summary>Sets a session parameter (added, or its value replaced).</summary>
        public static Dictionary<string, object> AddParameter(this Dictionary<string, object> parameters, string name, object value)
        {
            parameters[name] = value;
            return parameters;
        }

        /// <summary>A session parameter, null when absent.</summary>
        public static object GetParameter(this Dictionary<string, object> parameters, string name)
        {
            object value;
            return parameters.TryGetValue(name, out value) ? value : null;
        }
    }
}
