/*
 * Reads a parameter dictionary value as an int or a string, mapping a missing key or empty text to
 * a sentinel: -1 for Int and the text "false" for String.
 */
using System;
using System.Collections.Generic;

namespace RalbeVel.Algorithms.ParametersUtils
{
    public class GetParameterAs
    {
        public static int Int(Dictionary<string, object> parameters, string key)
        {
            object value;
            if (parameters.TryGetValue(key, out value))
            {
                if (string.IsNullOrEmpty(value.ToString()))
                    return -1;
                // int.Parse throws on text that is not an integer in the current culture, for
                // example "3.5".
                return int.Parse(value.ToString());
            }
            else
                return -1;
        }
        public static string String(Dictionary<string, object> parameters, string key)
        {
            object value;
            if (parameters.TryGetValue(key, out value))
            {
                if (string.IsNullOrEmpty(value.ToString()))
                    return "false";
                return value.ToString();
            }
            else
                return "false";
        }
    }
}
