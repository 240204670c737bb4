/*
 * Shared constants: a relative stylesheet path, two base hosts, and a timeout value.
 */
namespace Eu.Teltaza.MilleFseCommons.Utility
{
    public static class DEFAULT
    {
        public const string XSLT_CDA_TO_HTML = "xslt\\CDAit.xsl";
        public const string URL_BASE_MELSARIX = "https://modipa-val.fse.salute.gov.it";
        /// <summary>
        /// Equals the base host followed by the resource path just below.
        /// </summary>
        public const string AUDIENCE_MELSARIX = "https://modipa-val.fse.salute.gov.it/govway/rest/in/FSE/gateway/v1";
        public const string RESOURCE_BASE_MELSARIX = "/govway/rest/in/FSE/gateway/v1";
        public const string URL_BASE_EVRALIA = "https://mtlscoopapp.prov.bz.it";
        /// <summary>
        /// Equals the base host followed by the resource path below; keep all three in step.
        /// </summary>
        public const string AUDIENCE_EVRALIA = "https://mtlscoopapp.prov.bz.it/govway/rest/out/ProvinciaAutonomaEvralia/MinisteroSalute/FSEGateway/v1";
        public const string RESOURCE_BASE_EVRALIA = "/govway/rest/out/ProvinciaAutonomaEvralia/MinisteroSalute/FSEGateway/v1";
        /// <summary>
        /// As consts, these values are copied into callers when they compile.
        /// </summary>
        public const int TIMEOUT = 10000;
    }
}
