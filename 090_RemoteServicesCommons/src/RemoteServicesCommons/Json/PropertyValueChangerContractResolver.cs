/*
 * Json.NET contract resolver that renames chosen properties and rewrites their serialized values.
 * Callers register entries per declaring type and original property name through the two Set
 * methods. CreateProperty, which Json.NET calls while building a type's contract, looks the
 * entries up, replaces the output name and wraps the value provider in FunctionBasedValueProvider.
 * Registrations must come before a type is first serialized with this instance, since
 * DefaultContractResolver caches the contracts it builds.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace RemoteServicesCommons.Json
{
    public class PropertyValueChangerContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Keyed first by declaring type, then by property name as the base resolver produces it.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<string, Func<string, string>>> valueChangerFunctions
            = new Dictionary<Type, Dictionary<string, Func<string, string>>>();

        private readonly Dictionary<Type, Dictionary<string, string>> newPropertyNames =
            new Dictionary<Type, Dictionary<string, string>>();

        /// <summary>
        /// Registering the same property name twice for one type throws ArgumentException from
        /// Dictionary.Add; the same holds for value changers.
        /// </summary>
        public void SetNewNameForProperty(Type objectType, string propertyName, string newPropertyName)
        {
            if (!newPropertyNames.ContainsKey(objectType))
            {
                newPropertyNames.Add(objectType, new Dictionary<string, string>());
            }
            newPropertyNames[objectType].Add(propertyName, newPropertyName);
        }

        public void SetValueChangerFunctionForProperty(Type objectType, string propertyName, Func<string, string> valueChangerFunction)
        {
            if (!valueChangerFunctions.ContainsKey(objectType))
            {
                valueChangerFunctions.Add(objectType, new Dictionary<string, Func<string, string>>());
            }
            valueChangerFunctions[objectType].Add(propertyName, valueChangerFunction);
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var jsonProperty = base.CreateProperty(member, memberSerialization);
            // Lookups use the declaring type, so a property inherited from a base class must be
            // registered under that base: Name on a Patient instance is found only under
            // typeof(Person).
            var declaringType = jsonProperty.DeclaringType;
            // Captured before the rename below, so the value changer is also looked up by the
            // original name, not the new one; it may already reflect a [JsonProperty] name.
            var propertyName = jsonProperty.PropertyName;

            if (newPropertyNames.ContainsKey(declaringType))
            {
                Dictionary<string, string> newNames = newPropertyNames[declaringType];
                if (newNames.ContainsKey(propertyName))
                {
                    jsonProperty.PropertyName = newNames[propertyName];
                }
            }

            if (valueChangerFunctions.ContainsKey(declaringType))
            {
                Dictionary<string, Func<string, string>> changers = valueChangerFunctions[declaringType];

                if (changers.ContainsKey(propertyName))
                {
                    jsonProperty.ValueProvider = new FunctionBasedValueProvider(jsonProperty.ValueProvider, changers[propertyName]);
                }
            }

            return jsonProperty;
        }
    }
}
