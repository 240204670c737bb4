/*
 * Default settings kept as constants: a relative path to the XSLT stylesheet that turns CDA into
 * HTML, and for MELSARIX and EVRALIA each a base URL, an audience and a resource path, where each
 * audience is its base URL followed by its resource path.
 */
namespace CommonUtils.Utils.FSEINI
{
    public static class DEFAULT
    {
       
        public const string XSLT_CDA_TO_HTML = @"xslt\CDAit.xsl";

        public const string URL_BASE_MELSARIX = @"https://modipa-val.fse.salute.gov.it";
        public const string AUDIENCE_MELSARIX = @"https://modipa-val.fse.salute.gov.it/govway/rest/in/FSE/gateway/v1";
        public const string RESOURCE_BASE_MELSARIX = @"/govway/rest/in/FSE/gateway/v1";

        public const string URL_BASE_EVRALIA = @"https://mtlscoopapp.prov.bz.it";
        public const string AUDIENCE_EVRALIA = @"https://mtlscoopapp.prov.bz.it/govway/rest/out/ProvinciaAutonomaEvralia/MinisteroSalute/FSEGateway/v1";
        public const string RESOURCE_BASE_EVRALIA = @"/govway/rest/out/ProvinciaAutonomaEvralia/MinisteroSalute/FSEGateway/v1";


        /// <summary>
        /// Default timeout value, kept as a plain int with no unit attached.
        /// </summary>
        public const int TIMEOUT = 10000;
    }
}
