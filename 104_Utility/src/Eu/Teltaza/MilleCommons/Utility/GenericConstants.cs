namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Keys and values shared by the regional clients. Written from its callers: the values are
    /// the literals the same code compares against elsewhere ("optional" for the AUTH_2F_attiva
    /// setting, project "VENETO", the host option "codice_asl_pre_accorpamento").
    /// </summary>
    public static class GenericConstants
    {
        public const string OPTIONAL_ON = "optional";
        public const string PROJECTID_VENETO = "VENETO";
        public const string CODICE_ASL_PRE_ACCORPAMENTO_KEY = "codice_asl_pre_accorpamento";
    }
}
