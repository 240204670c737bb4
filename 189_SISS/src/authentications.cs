/*
 * Declares an authentication mode enum and a struct holding one RestSharp request parameter.
 */
using System;
using System.Net.Http.Headers;
using RestSharp;
using static RestSharp.Method;

namespace SISS
{
    public enum authenticationType
    {
        none = 0,
        basic = 1,
        jwt = 2
    }
    public struct restsharpParameter
    {
        public string Name;
        public string Value;
        /// <summary>
        /// RestSharp's ParameterType decides where in the request the value goes.
        /// </summary>
        public ParameterType Type;
    }
  

}
