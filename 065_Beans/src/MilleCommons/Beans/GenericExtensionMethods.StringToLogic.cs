namespace Eu.Teltaza.MilleCommons.Beans.Beans
{
    public static partial class GenericExtensionMethods
    {
        /// <summary>
        /// A setting's text as a flag: "1", "true", "s", "si", "y" and "yes" (any case, spaces trimmed) are true; anything
        /// else, null and empty included, is false.
        /// </summary>
        public static bool StringToLogic(this string value)
        {
            switch ((value ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "1":
                case "true":
                case "s":
                case "si":
                case "y":
                case "yes":
                    return true;
                default:
                    return false;
            }
        }
    }
}
