namespace Elvetia.Queueconsumer.Plugins.Plugin_Basilicata_LUMIR
{
    /// <summary>The plug-in's project values (not in the part): its queue project, its name in the logs, and the
    /// region (Basilicata, 170) whose stored credentials sign the LUMIR requests.</summary>
    public static class PluginSettings
    {
        public const string ProjectId = "LUMIR";
        public const string ServerName = "LUMIR";
        public const string RegionCode = "170";
    }

    /// <summary>The queue parameters the host writes for a LUMIR row (not in the part); XML_IMPEGNATIVA is the one
    /// Lumir.Servizi.CreaMessaggio reads back.</summary>
    public static class QueueParameterName
    {
        public const string IDMWEB = "IDMWEB";
        public const string IDMEDICO = "IDMEDICO";
        public const string NRICETTA = "NRICETTA";
        public const string PAZIENTE = "PAZIENTE";
        public const string XML_IMPEGNATIVA = global::Lumir.Servizi.Lumir.PUBLIC_IMPEGNATIVA_PARAMETRO_NAME;
    }

    /// <summary>The queue states the plug-in sets (not in the part): sent, or failed for good (GetEntries picks
    /// only "N" and "E").</summary>
    public static class QueueStatusName
    {
        public const string PROCESSED = "S";
        public const string ERROR = "W";
    }
}
