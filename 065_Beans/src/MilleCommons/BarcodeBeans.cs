namespace Eu.Teltaza.MilleCommons.Beans
{
    /// <summary>
    /// Constants of the prescription-pad barcode client and store (Barcode.Client): the
    /// address parts of the server's Func.do call, its session cookie, and the provider and
    /// connection-string parts of the local SQLite store (the provider name is mapped to
    /// Mono.Data.Sqlite by the program's app.config).
    /// </summary>
    public static class BarcodeBeans
    {
        public const string HTTP_PATH = "http://";
        public const string HTTP_PORT_SEPARATOR = ":";
        public const string HTTP_PATH_SEPARATOR = "/";
        public const string HTTP_PATH_SUB_BARCODE = "bs/osm/Func.do?func_name=";
        public const string HTTP_COOKIE_SHARED_SECRET_KEY = "__tiny_sessid";
        public const string DB_DRIVER_JET = "System.Data.SQLite";
        public const string DATASOURCE = "Data Source=";
        public const string DATASOURCEEND = ";Version=3;";
    }
}
