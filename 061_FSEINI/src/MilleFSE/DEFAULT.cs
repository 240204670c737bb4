/*
 * Groups compile-time constants for the XSLT path, service address, resource path and timeout.
 */
namespace MilleFSE
{
    public static class DEFAULT
    {
        #region Public Fields

        public const string XSLT_CDA_TO_HTML = @"xslt\CDAit.xsl";
        public const string URL_BASE = @"https://modipa-val.fse.salute.gov.it";
        /// <summary>
        /// Joins URL_BASE and RESOURCE_BASE at compile time, so it can sit before RESOURCE_BASE.
        /// </summary>
        public const string AUDIENCE = URL_BASE + RESOURCE_BASE;
        public const string RESOURCE_BASE = "/govway/rest/in/FSE/gateway/v1";
        public const int TIMEOUT = 10000;

        #endregion Public Fields
    }
}
