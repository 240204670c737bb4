/*
 * Holds one name, one value and a RestSharp ParameterType as public fields.
 */
using RestSharp;

namespace ParameterModels
{
    internal struct NamedValueRecord
    {
        public string ParamName;
        public string ParamValue;
        public ParameterType ParamKind;
    }
}
