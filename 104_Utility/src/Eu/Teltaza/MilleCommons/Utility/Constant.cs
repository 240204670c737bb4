namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// XPath of the error text in a regional service's SOAP answer (prefix MessaggioErrore bound by the caller to the
    /// service namespace). Written from its caller (167 Calsavio.FSE Security).
    /// </summary>
    public static class Constant
    {
        public const string STR_NODE_PARAMETERVALUE = "//MessaggioErrore:ParameterValue";
    }
}
