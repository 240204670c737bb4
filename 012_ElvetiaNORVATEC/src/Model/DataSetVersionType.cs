/*
 * Holds dataset version labels as string constants, so versions compare as text, not as numbers.
 */
using System;

namespace Elvetia.NORVATEC.Model
{
    public static class DataSetVersionType
    {
        public const String DS00 = "0.0";
        public const String DS01 = "0.1";
        public const String DS02 = "0.2";
        public const String DS03 = "0.3";
        public const String DS10 = "1.0";
        public const String DS11 = "1.1";
        public const String DS12 = "1.2";
        /// <summary>
        /// DS2_ is only the prefix "2." that every 2.x label here starts with, so a prefix test
        /// such as StartsWith matches all of them.
        /// </summary>
        public const String DS2_ = "2.";
        public const String DS20 = "2.0";
        public const String DS21 = "2.1";
        public const String DS22 = "2.2";
        public const String DS23 = "2.3";
        public const String DS24 = "2.4";
        public const String DS25 = "2.5";


    }
}
