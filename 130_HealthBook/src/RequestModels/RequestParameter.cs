/*
 * Groups one request parameter's name, value and RestSharp parameter type.
 */
namespace RequestModels {
    internal struct RequestParameter {
        public string Name;
        public string Value;
        public RestSharp.ParameterType Type;
    }
}
