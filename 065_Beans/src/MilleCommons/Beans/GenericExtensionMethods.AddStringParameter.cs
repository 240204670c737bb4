using System.Collections.Generic;

namespace Eu.Teltaza.MilleCommons.Beans.Beans
{
    public static partial class GenericExtensionMethods
    {
        /// <summary>Stores the value under key, replacing any value already there.</summary>
        public static void AddParameter(this IDictionary<string, string> parameters, string key, string value)
        {
            parameters[key] = value;
        }
    }
}
