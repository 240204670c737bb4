namespace CommonLib
{
    /// <summary>
    /// Names shared by the document-store client: where its log configuration lives and the
    /// logger/appender it writes to (read by SharpDocumentalAuthClientLib.Service).
    /// </summary>
    public static class StringConstants
    {
        public const string CONFIGURATION_FOLDER = "Config";
        public const string LOG_CONFIGURATION_FILE = "log4net.config";
        public const string LOG_APPENDER_NAME = "SharpDocumentalAppender";
        public const string DOCUMENTAL_SERVICE_LOGGER_NAME = "SharpDocumentalService";
        public const string SharpDocumentalAuthClientLib_LOG_NAME = "SharpDocumentalAuthClientLib";
    }
}
