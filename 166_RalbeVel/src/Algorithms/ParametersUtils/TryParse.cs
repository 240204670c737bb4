/*
 * Parses numbers written with either comma or dot decimals and returns 0 when parsing fails; for
 * example, "72,5" becomes 72.5.
 */
using System;
using System.Globalization;
using System.Linq;

namespace RalbeVel.Algorithms.ParametersUtils
{
    public class TryParse
    {
        public static double Double(string input)
        {
            input = input.Replace(',', '.');

            if (double.TryParse(input, NumberStyles.Any, CultureInfo.InvariantCulture, out double res))
                return res;
            else
                return 0;
        }
    }
}
