using System.Collections.Generic;

namespace Utility
{
    /// <summary>The installation parameters a gate receives and updates while sending prescriptions.</summary>
    public class GateParameters
    {
        public Dictionary<string, object> Parameter { get; } = new Dictionary<string, object>();

        /// <summary>Adds the parameter, or replaces its value when already present.</summary>
        public void AddParameter(string name, object value) => Parameter[name] = value;
    }

    public static class GateParametersExtension
    {
        /// <summary>The parameter's value; null when absent.</summary>
        public static object GetParameter(this GateParameters parameters, string name) =>
            parameters.Parameter.TryGetValue(name, out var value) ? value : null;
    }
}
