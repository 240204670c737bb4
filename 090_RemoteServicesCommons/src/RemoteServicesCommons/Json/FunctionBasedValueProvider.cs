/*
 * Wraps a Json.NET value provider so that values read for serialization pass through a string
 * function, while values written during deserialization reach the inner provider untouched.
 * PropertyValueChangerContractResolver installs it on properties that have a registered changer.
 */
using Newtonsoft.Json.Serialization;
using System;

namespace RemoteServicesCommons.Json
{
    public class FunctionBasedValueProvider : IValueProvider
    {
        private IValueProvider provider;
        private Func<string, string> valueGetterFunction;

        public FunctionBasedValueProvider(IValueProvider provider, Func<string, string> valueGetterFunction)
        {
            this.provider = provider;
            this.valueGetterFunction = valueGetterFunction;
        }

        public object GetValue(object target)
        {
            // Always outputs a string, even for numeric or date values; a null property value
            // is returned as null.
            object rawValue = provider.GetValue(target);
            if (rawValue == null)
            {
                return null;
            }
            return valueGetterFunction(rawValue.ToString());
        }

        public void SetValue(object target, object value)
        {
            // The function is not applied here, so reading JSON back stores the incoming value as
            // it is.
            provider.SetValue(target, value);
        }
    }
}
